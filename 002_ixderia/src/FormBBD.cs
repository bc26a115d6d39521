using System.Windows.Forms;

namespace ixderia
{
    /// <summary>BBD's settings ([FormBBD]).</summary>
    public class FormBBD : IniOptionsForm
    {
        public FormBBD() : base("BBD", "FormBBD", new[,] {
            { "bbd_dec1", "시작코드", "0" }, { "bbd_dec2", "간격", "0" }, { "dds_dec", "방향", "X1" }, { "dds_gap1", "거리", "5" },
            { "dds_textheight", "문자높이", "4" }, { "dds_textstyle", "문자스타일", "standard" } })
        { }
    }
}
