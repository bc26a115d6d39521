using System;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace ixderia
{
    /// <summary>
    /// Where blom writes the sheets: folder, file base name, first number and insert mode.
    /// ReturnValue1 is "1;folder;name;number;mode".
    /// </summary>
    public class FormSelBlock : OkCancelForm
    {
        TextBox eFolder = new TextBox { Left = 100, Top = 12, Width = 210 };
        Button btnFolder = new Button { Left = 316, Top = 11, Width = 30, Text = "..." };
        TextBox eFile = new TextBox { Left = 100, Top = 40, Width = 210 };
        NumericUpDown eStart = new NumericUpDown { Left = 100, Top = 68, Width = 80, Maximum = 100000, Value = 1 };
        ComboBox eMode = new ComboBox { Left = 100, Top = 96, Width = 80, DropDownStyle = ComboBoxStyle.DropDownList };

        public FormSelBlock() : base("Block", 358, 164)
        {
            eMode.Items.AddRange(new object[] { "0", "1" });
            eMode.SelectedIndex = 0;
            btnFolder.Click += btnFolder_Click;
            Controls.AddRange(new Control[] { new Label { Left = 12, Top = 15, Text = "폴더" }, eFolder, btnFolder,
                new Label { Left = 12, Top = 43, Text = "파일명" }, eFile, new Label { Left = 12, Top = 71, Text = "시작번호" }, eStart,
                new Label { Left = 12, Top = 99, Text = "삽입방법" }, eMode });
            Load += (s, e) =>
            {
                eFolder.Text = UtilWF.Get_ReadText(dbconn.ExePath + "folder2.txt");
                eFile.Text = UtilP.GetFileName_Current("name");
            };
        }

        private void btnFolder_Click(object sender, EventArgs e)
        {
            CommonOpenFileDialog dialog = new CommonOpenFileDialog { InitialDirectory = eFolder.Text, IsFolderPicker = true };
            if (dialog.ShowDialog() == CommonFileDialogResult.Ok) eFolder.Text = dialog.FileName;
        }

        public override void btnOk_Click(object sender, EventArgs e)
        {
            Util.CreateDirM(eFolder.Text);
            UtilWF.Add_Text2(dbconn.ExePath + "folder2.txt", eFolder.Text);
            Reply("1;" + eFolder.Text + ";" + eFile.Text + ";" + eStart.Value + ";" + eMode.SelectedItem);
        }
    }
}
