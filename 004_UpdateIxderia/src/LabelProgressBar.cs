using System;
using System.Drawing;
using System.Windows.Forms;

namespace GalleRex
{
    public enum ProgressBarDisplayMode
    {
        CurrProgress,
        CustomText
    }

    /// <summary>
    /// A progress bar drawn in ProgressColor with a text on it: the current progress in percent,
    /// or CustomText, as VisualMode says, in TextFont and TextColor.
    /// </summary>
    public class LabelProgressBar : ProgressBar
    {
        public string CustomText { get; set; } = "";
        public Color ProgressColor { get; set; } = Color.LightGreen;
        public Color TextColor { get; set; } = Color.Black;
        public Font TextFont { get; set; } = SystemFonts.DefaultFont;
        public ProgressBarDisplayMode VisualMode { get; set; } = ProgressBarDisplayMode.CurrProgress;

        public LabelProgressBar()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public new int Value
        {
            get { return base.Value; }
            set { base.Value = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = ClientRectangle;
            e.Graphics.Clear(BackColor);
            int width = rect.Width * (Value - Minimum) / Math.Max(1, Maximum - Minimum);
            using (var brush = new SolidBrush(ProgressColor))
            {
                e.Graphics.FillRectangle(brush, 0, 0, width, rect.Height);
            }
            string text = VisualMode == ProgressBarDisplayMode.CurrProgress ? (Value * 100 / Math.Max(1, Maximum)) + "%" : CustomText;
            TextRenderer.DrawText(e.Graphics, text, TextFont, rect, TextColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
