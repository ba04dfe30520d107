// Stand-in for the Android host (Mono.Android): Android.Graphics.Color, an ARGB colour value.
using System;

namespace Android.Graphics
{
    public struct Color
    {
        readonly int argb;

        public Color(int argb) { this.argb = argb; }

        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;

        public int ToArgb() => argb;

        public static implicit operator int(Color color) => color.argb;

        public override string ToString() => "#" + argb.ToString("X8");

        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color DarkGreen => new Color(unchecked((int)0xFF006400));
        public static Color DarkRed => new Color(unchecked((int)0xFF8B0000));
        public static Color Green => new Color(unchecked((int)0xFF008000));
        public static Color IndianRed => new Color(unchecked((int)0xFFCD5C5C));
        public static Color LightGray => new Color(unchecked((int)0xFFD3D3D3));
        public static Color LightGreen => new Color(unchecked((int)0xFF90EE90));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color Transparent => new Color(0x00FFFFFF);
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Yellow => new Color(unchecked((int)0xFFFFFF00));
    }
}
