// Stand-in for the Android host (Mono.Android): Android.Graphics.Paint and the colour filters, held as SkiaSharp paint and font.
using SkiaSharp;

namespace Android.Graphics
{
    public class Paint : Java.Lang.Object
    {
        internal readonly SKPaint Sk = new SKPaint();
        internal readonly SKFont Font = new SKFont();
        Color color = Color.Black;

        public Color Color
        {
            get => color;
            set { color = value; Sk.Color = new SKColor((uint)value.ToArgb()); }
        }

        public float TextSize { get => Font.Size; set => Font.Size = value; }
        public float StrokeWidth { get => Sk.StrokeWidth; set => Sk.StrokeWidth = value; }
        public bool FilterBitmap { get; set; }
        public Align TextAlign { get; set; } = Align.Left;

        public void SetStyle(Style style) => Sk.Style = style.Sk;

        public ColorFilter SetColorFilter(ColorFilter filter)
        {
            Sk.ColorFilter = filter?.Sk;
            return filter;
        }

        public float Ascent() => Font.Metrics.Ascent;
        public float Descent() => Font.Metrics.Descent;
        public float MeasureText(string text) => Font.MeasureText(text);

        internal static SKSamplingOptions Sampling(Paint paint) =>
            paint != null && paint.FilterBitmap ? new SKSamplingOptions(SKFilterMode.Linear) : SKSamplingOptions.Default;

        public sealed class Align : Java.Lang.Object
        {
            internal readonly SKTextAlign Sk;
            Align(SKTextAlign sk) { Sk = sk; }
            /// <summary>
            /// Only Left exists in this stub; Android's Paint.Align also has Center and Right.
            /// </summary>
            public static Align Left { get; } = new Align(SKTextAlign.Left);
        }

        public sealed class Style : Java.Lang.Object
        {
            internal readonly SKPaintStyle Sk;
            Style(SKPaintStyle sk) { Sk = sk; }
            public static Style Fill { get; } = new Style(SKPaintStyle.Fill);
            /// <summary>
            /// Android also has FillAndStroke, which this stub lacks.
            /// </summary>
            public static Style Stroke { get; } = new Style(SKPaintStyle.Stroke);
        }
    }

    public class ColorFilter : Java.Lang.Object
    {
        internal SKColorFilter Sk;
    }

    public class ColorMatrixColorFilter : ColorFilter
    {
        public ColorMatrixColorFilter(ColorMatrix matrix)
        {
            // Android's offsets are 0..255, Skia's 0..1.
            var m = (float[])matrix.Values.Clone();
            for (int i = 4; i < 20; i += 5) m[i] /= 255f;
            Sk = SKColorFilter.CreateColorMatrix(m);
        }
    }

    public class ColorMatrix : Java.Lang.Object
    {
        internal readonly float[] Values = { 1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 1, 0 };

        public void SetSaturation(float sat)
        {
            float inv = 1 - sat, r = 0.213f * inv, g = 0.715f * inv, b = 0.072f * inv;
            float[] m = { r + sat, g, b, 0, 0, r, g + sat, b, 0, 0, r, g, b + sat, 0, 0, 0, 0, 0, 1, 0 };
            m.CopyTo(Values, 0);
        }
    }
}
