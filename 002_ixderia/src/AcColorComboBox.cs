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

        /// <summary>The colour AutoCAD shows for the index.</summary>
        public static Color ColorOf(short index)
        {
            return Autodesk.AutoCAD.Colors.Color.FromColorIndex(Autodesk.AutoCAD.Colors.ColorMethod.ByAci, index).ColorValue;
        }
    }
}
