using System;

namespace ixderia
{
    /// <summary>The font that replaces the fonts of the drawing's text styles; ReturnValue1 is its file name.</summary>
    public class FormSelFont : OkCancelForm
    {
        readonly System.Windows.Forms.TextBox eFont;

        public FormSelFont() : base("FONT", 340, 76)
        {
            eFont = AddField("글꼴 파일", "gulim.ttc");
        }

        public override void btnOk_Click(object sender, EventArgs e)
        {
            Reply(eFont.Text);
        }
    }
}
