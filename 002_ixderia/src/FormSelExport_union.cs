/*
 * Shows a modal dialog that asks for a folder of drawings to combine and hands the choice back in
 * ReturnValue1 along with DialogResult.OK. On load it fills in the current drawing's name and the
 * last folder saved in folder2.txt next to the executable, hides the tab headers and writes
 * step-by-step instructions. OK checks that the folder exists, saves it back to folder2.txt,
 * builds a semicolon-joined string and closes. Cancel and Escape close without setting
 * ReturnValue1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;
using Microsoft.WindowsAPICodePack.Dialogs;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.ApplicationServices;

namespace ixderia
{
    public class FormSelExport_union : Form
    {
        private IContainer components = null;
        private Button btnCancel;
        private Button btnOk;
        private TabControl tc;
        private TabPage tabPage1;
        private Panel panel1;
        private TextBox eFile;
        private Label label6;
        private Button btnFile;
        private TextBox eFolder;
        private Label label4;
        private Panel panel_TOP;
        private RichTextBox richTextBox1;
        private Button button1;
        public string paramtag { get; set; }
        public string paramtype { get; set; }
        public string ReturnValue1 { get; set; }
        public string ReturnValue2 { get; set; }

        /// <summary>
        /// Instance of Draw that is created with the form.
        /// </summary>
        Draw draw = new Draw();

        public FormSelExport_union()
        {
            InitializeComponent();
        }

        private void FormSelExport_union_Load(object sender, EventArgs e)
        {

            // eFile is hidden in the layout, but its value still becomes the sixth field of
            // ReturnValue1.
            eFile.Text = UtilP.GetFileName_Current("name");
            // Reads the folder that btnOk_Click writes to the same file, so the last folder is
            // offered again next time.
            eFolder.Text = UtilWF.Get_ReadText(dbconn.ExePath + "folder2.txt");

            // Flat buttons with a fixed item height of 1 shrink the tab strip to nothing, so only
            // the page content is visible.
            tc.Appearance = TabAppearance.FlatButtons;
            tc.ItemSize = new Size(0, 1);
            tc.SizeMode = TabSizeMode.Fixed;

            rb1_display();
            this.ActiveControl = btnOk;
            btnOk.Focus();
        }


        private void btnOk_Click(object sender, EventArgs e)
        {
            var a = "1";
            var b = "0";
            var f = "0";

            var p = "1";
            var s = "0";

            // With these fixed values v is "1_0_0".
            var v = a + "_" + b + "_" + f;
           

            // Returns with the dialog still open, so neither folder2.txt nor ReturnValue1 is
            // touched for a folder that does not exist.
            if (Directory.Exists(eFolder.Text)==false)
            {
                Util.InfoMsg("알림", "폴더를 다시 선택 바랍니다.");
                return;
            }
            Util.CreateDirM(eFolder.Text);

            UtilWF.Add_Text2(dbconn.ExePath + "folder2.txt", eFolder.Text);

            string pbef = "";
            string paft = "";

           

            p = "1";
            // Builds eleven fields; for folder C:\1 and file A it yields
            // "1_0_0;0;0;0;C:\1;A;1;1;0;;", with the last two fields empty.
            ReturnValue1 = v+";0;0;0;"+eFolder.Text + ";" + eFile.Text + ";1;"+p+";"+s+";"+pbef+";"+paft;
            // On a modal form, assigning DialogResult already ends ShowDialog with OK.
            DialogResult = DialogResult.OK;
            Close();
        }
        private void btnFile_Click(object sender, EventArgs e)
        {
            using (CommonOpenFileDialog dialog = new CommonOpenFileDialog())
            {
                // The picker opens at whatever is typed in the folder box, and only a folder can
                // be chosen.
                dialog.InitialDirectory = eFolder.Text;
                dialog.IsFolderPicker = true;

                if (dialog.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    eFolder.Text = dialog.FileName;
                    Util.CreateDirM(eFolder.Text);
                }
            }
        }

        private void cStd_CheckedChanged(object sender, EventArgs e)
        {
           
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnClosePDF_Click(object sender, EventArgs e)
        {

        }

        private void rb1_CheckedChanged(object sender, EventArgs e)
        {
            rb1_display();
        }

        
        /// <summary>
        /// Selecting index 0, then removing and re-adding tabPage1, leaves it as the shown page.
        /// Clear stops repeated calls from stacking up the instruction text.
        /// </summary>
        private void rb1_display()
        {

            tc.SelectedIndex = 0;

            tc.TabPages.Remove(tabPage1);
            tc.TabPages.Add(tabPage1);
            
            richTextBox1.Clear();
            richTextBox1.AppendText("  1. 결합합 폴더를 선택한다\n");
            richTextBox1.AppendText("  2. 확인버튼 클릭\n");
            richTextBox1.AppendText("  3. 삽입할포인트를 클릭후 엔터또는 스페이스바를 클릭한다.\n");

        }
        private void tc_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {

        }

        private void btnRefreshPaper_Click(object sender, EventArgs e)
        {
            
        }

        private void btnFile2_Click(object sender, EventArgs e)
        {
        }

       

        private void button1_Click(object sender, EventArgs e)
        {
            // Opens help for the tag "DWG결합".
            Help.fileread_server_tag("DWG결합");
        }

        private void FormSelExport_union_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see Escape before the focused control does, and closing a
            // modal form this way returns Cancel.
            if (e.KeyValue == (int)Keys.Escape)
            {
                Close();
            }
        }

        /// <summary>
        /// components is only non-null when the designer added containers, hence the check.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout, with fixed pixel positions for the 545x454 client area; the Load
        /// and KeyDown handlers are attached at the end.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSelExport_union));
            btnCancel = new Button();
            btnOk = new Button();
            tc = new TabControl();
            tabPage1 = new TabPage();
            panel1 = new Panel();
            richTextBox1 = new RichTextBox();
            eFile = new TextBox();
            label6 = new Label();
            btnFile = new Button();
            eFolder = new TextBox();
            label4 = new Label();
            panel_TOP = new Panel();
            button1 = new Button();
            tc.SuspendLayout();
            tabPage1.SuspendLayout();
            panel1.SuspendLayout();
            this.SuspendLayout();

            btnCancel.Location = new System.Drawing.Point(420, 408);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 23);
            btnCancel.TabIndex = 47;
            btnCancel.Text = "취소";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);

            btnOk.Location = new System.Drawing.Point(310, 408);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(75, 23);
            btnOk.TabIndex = 46;
            btnOk.Text = "확인";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += new EventHandler(btnOk_Click);

            tc.Controls.Add(tabPage1);
            tc.Dock = DockStyle.Top;
            tc.Location = new System.Drawing.Point(0, 69);
            tc.Name = "tc";
            tc.SelectedIndex = 0;
            tc.Size = new Size(545, 327);
            tc.TabIndex = 83;
            tc.SelectedIndexChanged += new EventHandler(tc_SelectedIndexChanged);

            tabPage1.Controls.Add(panel1);
            tabPage1.Location = new System.Drawing.Point(4, 22);
            tabPage1.Name = "tabPage1";
            tabPage1.Padding = new Padding(3);
            tabPage1.Size = new Size(537, 301);
            tabPage1.TabIndex = 0;
            tabPage1.UseVisualStyleBackColor = true;

            panel1.Controls.Add(richTextBox1);
            panel1.Controls.Add(eFile);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(btnFile);
            panel1.Controls.Add(eFolder);
            panel1.Controls.Add(label4);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(3, 3);
            panel1.Name = "panel1";
            panel1.Size = new Size(531, 295);
            panel1.TabIndex = 0;

            richTextBox1.Dock = DockStyle.Bottom;
            richTextBox1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            richTextBox1.Location = new System.Drawing.Point(0, 213);
            richTextBox1.Margin = new Padding(3, 2, 3, 2);
            richTextBox1.Name = "richTextBox1";
            richTextBox1.Size = new Size(531, 82);
            richTextBox1.TabIndex = 108;
            richTextBox1.Text = "23ㄱ34534]";

            eFile.Location = new System.Drawing.Point(155, 129);
            eFile.Name = "eFile";
            eFile.Size = new Size(255, 21);
            eFile.TabIndex = 107;
            eFile.Visible = false;

            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(27, 134);
            label6.Name = "label6";
            label6.Size = new Size(81, 12);
            label6.TabIndex = 106;
            label6.Text = "결합할 파일명";
            label6.Visible = false;

            btnFile.Location = new System.Drawing.Point(419, 63);
            btnFile.Name = "btnFile";
            btnFile.Size = new Size(76, 23);
            btnFile.TabIndex = 86;
            btnFile.Text = "폴더선택";
            btnFile.UseVisualStyleBackColor = true;
            btnFile.Click += new EventHandler(btnFile_Click);

            eFolder.Location = new System.Drawing.Point(155, 64);
            eFolder.Name = "eFolder";
            eFolder.Size = new Size(258, 21);
            eFolder.TabIndex = 85;
            eFolder.Text = "C:\\1";

            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(27, 65);
            label4.Name = "label4";
            label4.Size = new Size(65, 12);
            label4.TabIndex = 84;
            label4.Text = "결합할폴더";

            panel_TOP.Dock = DockStyle.Top;
            panel_TOP.Location = new System.Drawing.Point(0, 0);
            panel_TOP.Name = "panel_TOP";
            panel_TOP.Size = new Size(545, 69);
            panel_TOP.TabIndex = 84;

            button1.Location = new System.Drawing.Point(200, 408);
            button1.Name = "button1";
            button1.Size = new Size(75, 23);
            button1.TabIndex = 85;
            button1.Text = "도움말";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);

            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(545, 454);
            this.Controls.Add(button1);
            this.Controls.Add(tc);
            this.Controls.Add(panel_TOP);
            this.Controls.Add(btnCancel);
            this.Controls.Add(btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.KeyPreview = true;
            this.Name = "FormSelExport_union";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ALNONO CAD DWG 결합";
            this.Load += new EventHandler(FormSelExport_union_Load);
            this.KeyDown += new KeyEventHandler(FormSelExport_union_KeyDown);
            tc.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
