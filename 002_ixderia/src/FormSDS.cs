using System.Windows.Forms;

namespace ixderia
{
    /// <summary>sds's settings ([FormDDS]); 블록축척 saves them and asks for a block whose X scale becomes the scale (Abort).</summary>
    public class FormSDS : IniOptionsForm
    {
        public FormSDS() : base("SDS", "FormDDS", new[,] {
            { "dds_textcolor", "문자색상", "3" }, { "dds_textheight", "문자높이", "3" }, { "dds_gap1", "간격", "9" }, { "dds_block", "화살표블록", "sadot" },
            { "dds_dec", "소수점", "0" }, { "dds_bbd", "버블(1=사용)", "0" }, { "bbd_dec1", "버블시작코드", "0" }, { "bbd_dec2", "버블간격", "0" },
            { "dds_textstyle", "문자스타일", "standard" }, { "dds_sacle", "축척", "100" }, { "dds_paper", "용지", "A1" } })
        {
            Button scale = new Button { Left = 12, Top = ClientSize.Height - 34, Width = 100, Text = "블록축척" };
            scale.Click += (s, e) => { Save(); DialogResult = DialogResult.Abort; Close(); };
            Controls.Add(scale);
        }
    }
}
