using System;

namespace ixderia
{
    /// <summary>
    /// The DWG split's choices: the sheet frame (a block name, or the layer of frame polylines) and
    /// the folder the drawings go to. ReturnValue1 is "frame;folder".
    /// </summary>
    public class FormSelExport_dwgn : OkCancelForm
    {
        readonly System.Windows.Forms.TextBox eFrame, eFolder;

        public FormSelExport_dwgn() : base("DWG", 340, 104)
        {
            eFrame = AddField("도면틀(블록/레이어)", "*");
            eFolder = AddField("폴더", UtilWF.Get_ReadText(dbconn.ExePath + "folder.txt"));
        }

        public override void btnOk_Click(object sender, EventArgs e)
        {
            Util.CreateDirM(eFolder.Text);
            UtilWF.Add_Text2(dbconn.ExePath + "folder.txt", eFolder.Text);
            Reply(eFrame.Text + ";" + eFolder.Text);
        }
    }
}
