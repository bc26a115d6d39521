using System;

namespace ixderia
{
    /// <summary>
    /// The PDF export's choices: the sheet frame (a block name, or the layer of frame polylines),
    /// the folder, the scale ("FIT" or "1=n") and the orientation ("L" or "P").
    /// ReturnValue1 is "frame;folder;scale;orientation".
    /// </summary>
    public class FormSelExport_pdf : OkCancelForm
    {
        public string paramtag { get; set; } = "";

        protected readonly System.Windows.Forms.TextBox eFrame, eFolder, eScale, eOrient;

        public FormSelExport_pdf() : this("PDF", true) { }

        protected FormSelExport_pdf(string title, bool withFolder) : base(title, 340, 160)
        {
            eFrame = AddField("도면틀(블록/레이어)", "*");
            eFolder = withFolder ? AddField("폴더", UtilWF.Get_ReadText(dbconn.ExePath + "folder.txt")) : null;
            eScale = AddField("축척(FIT, 1=n)", "FIT");
            eOrient = AddField("방향(L/P)", "L");
        }

        public override void btnOk_Click(object sender, EventArgs e)
        {
            if (eFolder != null)
            {
                Util.CreateDirM(eFolder.Text);
                UtilWF.Add_Text2(dbconn.ExePath + "folder.txt", eFolder.Text);
            }
            Reply(eFrame.Text + ";" + (eFolder?.Text ?? "") + ";" + eScale.Text + ";" + eOrient.Text);
        }
    }
}
