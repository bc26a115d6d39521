using System;
using System.Drawing;

namespace ixderia
{
    /// <summary>
    /// AutoCAD's colour index (ACI) for colour lists: each index with the colour it shows.
    /// </summary>
    static class AcColorComboBox
    {
        public class ColorItem
        {
            public ColorItem(short index, Color color)
            {
                Index = index;
                Color = color;
            }

            public short Index { get; }
            public Color Color { get; }

            public override string ToString() => Index.ToString();
        }

        /// <summary>
        /// 1-9 are the named colours, 10-249 go round the hues in steps of 15 degrees (even
        /// indexes full, odd ones pale, darker every two), 250-255 are greys.
        /// </summary>
        public static Color ColorOf(short index)
        {
            Color[] named = { Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Blue, Color.Magenta, Color.White, Color.FromArgb(128, 128, 128), Color.FromArgb(192, 192, 192) };
            if (index >= 1 && index <= 9) return named[index - 1];
            if (index >= 250) { int g = new[] { 51, 91, 132, 173, 214, 255 }[index - 250]; return Color.FromArgb(g, g, g); }
            double hue = (index / 10 - 1) * 15, value = new[] { 1.0, 0.8, 0.6, 0.5, 0.3 }[(index % 10) / 2], saturation = index % 2 == 0 ? 1.0 : 0.5;
            double c = value * saturation, x = c * (1 - Math.Abs(hue / 60 % 2 - 1)), m = value - c;
            double[] rgb = hue < 60 ? new[] { c, x, 0 } : hue < 120 ? new[] { x, c, 0 } : hue < 180 ? new[] { 0, c, x } : hue < 240 ? new[] { 0, x, c } : hue < 300 ? new[] { x, 0, c } : new[] { c, 0, x };
            return Color.FromArgb((int)((rgb[0] + m) * 255), (int)((rgb[1] + m) * 255), (int)((rgb[2] + m) * 255));
        }
    }
}
