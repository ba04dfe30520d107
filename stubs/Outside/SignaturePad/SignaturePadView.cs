// Stand-in for Xamarin.Controls.SignaturePad: a view that keeps the strokes drawn on it and renders them to a PNG (or JPEG) stream.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Util;
using Android.Views;
using SkiaSharp;
using Color = Android.Graphics.Color;

namespace Xamarin.Controls
{
    public enum SignatureImageFormat { Png, Jpeg }

    /// <summary>
    /// Nothing is drawn on screen because there is no OnDraw, so strokes are only kept for the
    /// image, unlike the library view, which shows each stroke as it is drawn.
    /// </summary>
    public class SignaturePadView : View
    {
        /// <summary>
        /// The stroke width is fixed here, unlike the library view, whose StrokeWidth property can
        /// be set.
        /// </summary>
        const float StrokeWidth = 2f;
        readonly List<PointF[]> strokes = new List<PointF[]>();

        List<PointF> stroke;

        public SignaturePadView(Context context) : base(context) { Touch += Draw; }
        public SignaturePadView(Context context, IAttributeSet attrs) : base(context, attrs) { Touch += Draw; }

        // A touch draws: Down starts a stroke, Move extends it, Up ends it and keeps it.
        void Draw(object sender, TouchEventArgs e)
        {
            var point = new PointF(e.Event.GetX(0), e.Event.GetY(0));
            if (e.Event.Action == MotionEventActions.Down) stroke = new List<PointF>();
            stroke?.Add(point);
            if (e.Event.Action == MotionEventActions.Up && stroke != null)
            {
                strokes.Add(stroke.ToArray());
                stroke = null;
            }
        }

        public void LoadStrokes(PointF[][] loadedStrokes)
        {
            strokes.Clear();
            strokes.AddRange(loadedStrokes.Where(s => s != null && s.Length > 0));
        }

        // A blank pad gives no image (null).
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format, Color strokeColor, Color fillColor,
            float scale, bool shouldCrop = true, bool keepAspectRatio = true)
        {
            if (strokes.Count == 0) return Task.FromResult<Stream>(null);
            var points = strokes.SelectMany(s => s).ToList();
            float pad = StrokeWidth;
            float left = shouldCrop ? points.Min(p => p.X) - pad : 0, top = shouldCrop ? points.Min(p => p.Y) - pad : 0;
            float right = points.Max(p => p.X) + pad, bottom = points.Max(p => p.Y) + pad;
            if (!shouldCrop)
            {
                right = Math.Max(right, Right - Left);
                bottom = Math.Max(bottom, Bottom - Top);
            }
            int width = Math.Max(1, (int)Math.Ceiling((right - left) * scale));
            int height = Math.Max(1, (int)Math.Ceiling((bottom - top) * scale));

            using var surface = SKSurface.Create(new SKImageInfo(width, height));
            var canvas = surface.Canvas;
            canvas.Clear(Sk(fillColor));
            canvas.Scale(scale);
            canvas.Translate(-left, -top);
            using var paint = new SKPaint
            {
                Color = Sk(strokeColor), StrokeWidth = StrokeWidth, IsAntialias = true,
                Style = SKPaintStyle.Stroke, StrokeCap = SKStrokeCap.Round, StrokeJoin = SKStrokeJoin.Round,
            };
            foreach (var stroke in strokes)
            {
                using var path = new SKPath();
                path.MoveTo(stroke[0].X, stroke[0].Y);
                foreach (var p in stroke.Skip(1)) path.LineTo(p.X, p.Y);
                if (stroke.Length == 1) path.LineTo(stroke[0].X, stroke[0].Y);
                canvas.DrawPath(path, paint);
            }
            using var image = surface.Snapshot();
            using var data = image.Encode(format == SignatureImageFormat.Png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, 100);
            return Task.FromResult<Stream>(new MemoryStream(data.ToArray()));
        }

        static SKColor Sk(Color c) => new SKColor(c.R, c.G, c.B, c.A);
    }
}
