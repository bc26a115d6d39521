using System.Windows.Forms;

namespace ixderia
{
    /// <summary>LED's settings ([FormLED]).</summary>
    public class FormLED : IniOptionsForm
    {
        public FormLED() : base("LED", "FormLED", new[,] {
            { "dds_block", "지시선블록", "sadot" }, { "dds_dec", "방향", "X1" }, { "dds_gap1", "간격", "5" },
            { "dds_textheight", "문자높이", "3" }, { "dds_textstyle", "문자스타일", "standard" } })
        { }
    }
}
