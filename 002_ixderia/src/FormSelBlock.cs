using System;
using System.Windows.Forms;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace ixderia
{
    /// <summary>
    /// Where blom writes the sheets: folder, file base name, first number and insert mode.
    /// ReturnValue1 is "1;folder;name;number;mode".
    /// </summary>
    public class FormSelBlock : Form
    {
        public string paramtype { get; set; } = "";
        public string ReturnValue1 { get; set; } = "";

        TextBox eFolder = new TextBox { Left = 100, Top = 12, Width = 210 };
        Button btnFolder = new Button { Left = 316, Top = 11, Width = 30, Text = "..." };
        TextBox eFile = new TextBox { Left = 100, Top = 40, Width = 210 };
        NumericUpDown eStart = new NumericUpDown { Left = 100, Top = 68, Width = 80, Maximum = 100000, Value = 1 };
        ComboBox eMode = new ComboBox { Left = 100, Top = 96, Width = 80, DropDownStyle = ComboBoxStyle.DropDownList };
        Button btnOk = new Button { Left = 190, Top = 130, Text = "확인" };
        Button btnCancel = new Button { Left = 271, Top = 130, Text = "취소" };

        public FormSelBlock()
        {
            Text = "Block";
            ClientSize = new System.Drawing.Size(358, 164);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            eMode.Items.AddRange(new object[] { "0", "1" });
            eMode.SelectedIndex = 0;
            btnOk.Click += btnOk_Click;
            btnCancel.Click += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };
            btnFolder.Click += btnFolder_Click;
            Controls.AddRange(new Control[] { new Label { Left = 12, Top = 15, Text = "폴더" }, eFolder, btnFolder,
                new Label { Left = 12, Top = 43, Text = "파일명" }, eFile, new Label { Left = 12, Top = 71, Text = "시작번호" }, eStart,
                new Label { Left = 12, Top = 99, Text = "삽입방법" }, eMode, btnOk, btnCancel });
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

        public void btnOk_Click(object sender, EventArgs e)
        {
            Util.CreateDirM(eFolder.Text);
            UtilWF.Add_Text2(dbconn.ExePath + "folder2.txt", eFolder.Text);
            ReturnValue1 = "1;" + eFolder.Text + ";" + eFile.Text + ";" + eStart.Value + ";" + eMode.SelectedItem;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
