// Stand-in for the Android host (Mono.Android): Android.Graphics.BitmapFactory, decoding with SkiaSharp.
using System;
using System.IO;
using System.Threading.Tasks;
using SkiaSharp;

namespace Android.Graphics
{
    /// <summary>
    /// BitmapFactory decodes through SkiaSharp. It maps file paths through the host and shrinks by
    /// powers of two when a sample size is asked for.
    /// </summary>
    public class BitmapFactory : Java.Lang.Object
    {
        public class Options : Java.Lang.Object
        {
            public bool InJustDecodeBounds { get; set; }
            public bool InPurgeable { get; set; }
            public int InSampleSize { get; set; }
            public int OutWidth { get; set; }
            public int OutHeight { get; set; }
        }

        public static Bitmap DecodeFile(string pathName) => DecodeFile(pathName, null);

        public static Bitmap DecodeFile(string pathName, Options opts)
        {
            pathName = HostRuntime.Host.MapPath(pathName);
            if (!File.Exists(pathName)) return null;
            byte[] data = File.ReadAllBytes(pathName);
            return Decode(data, 0, data.Length, opts);
        }

        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) => Decode(data, offset, length, null);

        public static Bitmap DecodeStream(Stream stream)
        {
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            return Decode(copy.GetBuffer(), 0, (int)copy.Length, null);
        }

        /// <summary>
        /// Decodes before returning, on the caller's thread.
        /// </summary>
        public static Task<Bitmap> DecodeStreamAsync(Stream stream) => Task.FromResult(DecodeStream(stream));

        // The image of a drawable resource; a blank one where the tree holds no image file for it.
        public static Bitmap DecodeResource(Content.Res.Resources res, int id)
        {
            string name = HostRuntime.AppResources.NameOf("Drawable", id);
            string resources = Path.Combine(HostRuntime.Host.AppProjectDir ?? "", "Resources");
            if (name != null && Directory.Exists(resources))
                foreach (string dir in Directory.GetDirectories(resources, "drawable*"))
                    foreach (string file in Directory.GetFiles(dir, name + ".*"))
                    {
                        Bitmap bitmap = DecodeFile(file);
                        if (bitmap != null) return bitmap;
                    }
            // Android would throw for an unknown id or give null for an undecodable image, not a
            // blank bitmap.
            return Bitmap.CreateBitmap(96, 96, Bitmap.Config.Argb8888);
        }

        static Bitmap Decode(byte[] data, int offset, int length, Options opts)
        {
            using var skData = SKData.CreateCopy(new ReadOnlySpan<byte>(data, offset, length));
            using var codec = SKCodec.Create(skData);
            if (codec == null) return null;
            int sample = 1;
            while (opts != null && sample * 2 <= opts.InSampleSize) sample *= 2;
            int width = Math.Max(1, codec.Info.Width / sample), height = Math.Max(1, codec.Info.Height / sample);
            if (opts != null)
            {
                opts.OutWidth = width;
                opts.OutHeight = height;
                if (opts.InJustDecodeBounds) return null;
            }
            var full = SKBitmap.Decode(codec, new SKImageInfo(codec.Info.Width, codec.Info.Height));
            if (full == null) return null;
            if (sample == 1) return new Bitmap(full);
            using (full) return new Bitmap(full.Resize(new SKImageInfo(width, height), new SKSamplingOptions(SKFilterMode.Linear)));
        }
    }
}
