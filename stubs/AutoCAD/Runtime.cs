// Stand-in for AutoCAD (not rebuilt here): colours, the runtime attributes and interfaces a plug-in
// uses, and AutoCAD's exception.
using System;

namespace Autodesk.AutoCAD.Colors
{
    public enum ColorMethod { ByBlock = 0xC1, ByLayer = 0xC0, ByColor = 0xC2, ByAci = 0xC3 }

    public struct Color
    {
        Color(ColorMethod method, short index) { ColorMethod = method; ColorIndex = index; }

        public ColorMethod ColorMethod { get; }

        /// <summary>The AutoCAD colour index: 0 ByBlock, 256 ByLayer, 1-255 a colour.</summary>
        public short ColorIndex { get; }

        public bool IsByLayer => ColorIndex == 256;
        public bool IsByBlock => ColorIndex == 0;
        public bool IsByAci => ColorMethod == ColorMethod.ByAci;
        public bool IsByColor => ColorMethod == ColorMethod.ByColor;
        public byte Red => ColorValue.R;
        public byte Green => ColorValue.G;
        public byte Blue => ColorValue.B;

        /// <summary>
        /// The colour an index shows: 1-9 the named colours, 10-249 round the hues in steps of 15
        /// degrees (even indexes full, odd ones pale, darker every two), 250-255 greys; white for
        /// ByLayer and ByBlock.
        /// </summary>
        public System.Drawing.Color ColorValue
        {
            get
            {
                int index = ColorIndex;
                System.Drawing.Color[] named = { System.Drawing.Color.Red, System.Drawing.Color.Yellow, System.Drawing.Color.Lime, System.Drawing.Color.Cyan,
                    System.Drawing.Color.Blue, System.Drawing.Color.Magenta, System.Drawing.Color.White, System.Drawing.Color.FromArgb(128, 128, 128), System.Drawing.Color.FromArgb(192, 192, 192) };
                if (index < 1 || index > 255) return System.Drawing.Color.White;
                if (index <= 9) return named[index - 1];
                if (index >= 250) { int g = new[] { 51, 91, 132, 173, 214, 255 }[index - 250]; return System.Drawing.Color.FromArgb(g, g, g); }
                double hue = (index / 10 - 1) * 15, value = new[] { 1.0, 0.8, 0.6, 0.5, 0.3 }[(index % 10) / 2], saturation = index % 2 == 0 ? 1.0 : 0.5;
                double c = value * saturation, x = c * (1 - Math.Abs(hue / 60 % 2 - 1)), m = value - c;
                double[] rgb = hue < 60 ? new[] { c, x, 0 } : hue < 120 ? new[] { x, c, 0 } : hue < 180 ? new[] { 0, c, x } : hue < 240 ? new[] { 0, x, c } : hue < 300 ? new[] { x, 0, c } : new[] { c, 0, x };
                return System.Drawing.Color.FromArgb((int)((rgb[0] + m) * 255), (int)((rgb[1] + m) * 255), (int)((rgb[2] + m) * 255));
            }
        }

        public static Color FromColorIndex(ColorMethod method, short index)
        {
            if (method == ColorMethod.ByLayer) index = 256;
            if (method == ColorMethod.ByBlock) index = 0;
            return new Color(index == 256 ? ColorMethod.ByLayer : index == 0 ? ColorMethod.ByBlock : ColorMethod.ByAci, index);
        }

        public override string ToString() => IsByLayer ? "BYLAYER" : IsByBlock ? "BYBLOCK" : ColorIndex.ToString();
    }
}

namespace Autodesk.AutoCAD.Runtime
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; }
    }

    /// <summary>A plug-in's start and end: the host calls Initialize on load and Terminate on exit.</summary>
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    public enum ErrorStatus { NullObjectId, WasErased, KeyNotFound, DuplicateRecordName, InvalidInput, NotApplicable, FileNotFound }

    public class Exception : System.Exception
    {
        public Exception(ErrorStatus status) : base("e" + status) { }
    }
}

namespace Autodesk.AutoCAD.Windows
{
    /// <summary>AutoCAD's colour dialog, as a small window to choose a colour index (1-255).</summary>
    public class ColorDialog
    {
        public Colors.Color Color { get; set; } = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, 7);

        public System.Windows.Forms.DialogResult ShowDialog()
        {
            using (var form = new System.Windows.Forms.Form { Name = "ColorDialog", Text = "Select Color", ClientSize = new System.Drawing.Size(220, 80) })
            {
                var index = new System.Windows.Forms.NumericUpDown { Name = "index", Left = 12, Top = 12, Minimum = 1, Maximum = 255, Value = Math.Max(1, Math.Min(255, (int)Color.ColorIndex)) };
                var ok = new System.Windows.Forms.Button { Name = "ok", Left = 52, Top = 44, Text = "OK", DialogResult = System.Windows.Forms.DialogResult.OK };
                var cancel = new System.Windows.Forms.Button { Left = 133, Top = 44, Text = "Cancel", DialogResult = System.Windows.Forms.DialogResult.Cancel };
                form.Controls.AddRange(new System.Windows.Forms.Control[] { index, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                System.Windows.Forms.DialogResult result = form.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK) Color = Colors.Color.FromColorIndex(Colors.ColorMethod.ByAci, (short)index.Value);
                return result;
            }
        }
    }
}

namespace Autodesk.AutoCAD.Internal
{
    public static class Utils
    {
        public static void SetFocusToDwgView() { }
    }
}
