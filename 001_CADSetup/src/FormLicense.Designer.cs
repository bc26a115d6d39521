namespace CAD_Setup
{
    partial class FormLicense
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.lhpmodel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.panel4 = new System.Windows.Forms.Panel();
            this.cemail = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.btnManDt = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.lMaxCnt = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.lmandt = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btninit_uuid = new System.Windows.Forms.Button();
            this.pn_dng = new System.Windows.Forms.Panel();
            this.passwd = new System.Windows.Forms.TextBox();
            this.lb_dng = new System.Windows.Forms.Label();
            this.pn_sabun = new System.Windows.Forms.Panel();
            this.email = new System.Windows.Forms.TextBox();
            this.lb_sabun = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.btnInit = new System.Windows.Forms.Button();
            this.eMyPC = new System.Windows.Forms.TextBox();
            this.btnMacAdd = new System.Windows.Forms.Button();
            this.eMacAddress = new System.Windows.Forms.TextBox();
            this.listView1 = new System.Windows.Forms.ListView();
            this.panel2.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pn_dng.SuspendLayout();
            this.pn_sabun.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel5);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.btnManDt);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Controls.Add(this.btninit_uuid);
            this.panel2.Controls.Add(this.pn_dng);
            this.panel2.Controls.Add(this.pn_sabun);
            this.panel2.Controls.Add(this.button1);
            this.panel2.Controls.Add(this.btnInit);
            this.panel2.Controls.Add(this.eMyPC);
            this.panel2.Controls.Add(this.btnMacAdd);
            this.panel2.Controls.Add(this.eMacAddress);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(723, 134);
            this.panel2.TabIndex = 4;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.lhpmodel);
            this.panel5.Controls.Add(this.label5);
            this.panel5.Location = new System.Drawing.Point(10, 104);
            this.panel5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(360, 21);
            this.panel5.TabIndex = 14;
            // 
            // lhpmodel
            // 
            this.lhpmodel.AutoSize = true;
            this.lhpmodel.ForeColor = System.Drawing.Color.Red;
            this.lhpmodel.Location = new System.Drawing.Point(93, 3);
            this.lhpmodel.Name = "lhpmodel";
            this.lhpmodel.Size = new System.Drawing.Size(11, 12);
            this.lhpmodel.TabIndex = 4;
            this.lhpmodel.Text = "0";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(10, 3);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 3;
            this.label5.Text = "라이센스번호";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.cemail);
            this.panel4.Controls.Add(this.label2);
            this.panel4.Location = new System.Drawing.Point(336, 8);
            this.panel4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(351, 24);
            this.panel4.TabIndex = 13;
            // 
            // cemail
            // 
            this.cemail.FormattingEnabled = true;
            this.cemail.Location = new System.Drawing.Point(91, 3);
            this.cemail.Name = "cemail";
            this.cemail.Size = new System.Drawing.Size(250, 20);
            this.cemail.TabIndex = 3;
            this.cemail.SelectedIndexChanged += new System.EventHandler(this.cemail_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(10, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "이메일검색";
            // 
            // btnManDt
            // 
            this.btnManDt.Location = new System.Drawing.Point(385, 73);
            this.btnManDt.Name = "btnManDt";
            this.btnManDt.Size = new System.Drawing.Size(156, 22);
            this.btnManDt.TabIndex = 10;
            this.btnManDt.Text = "사용자 만기일자수정";
            this.btnManDt.UseVisualStyleBackColor = true;
            this.btnManDt.Click += new System.EventHandler(this.btnManDt_Click);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lMaxCnt);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Location = new System.Drawing.Point(193, 75);
            this.panel3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(177, 21);
            this.panel3.TabIndex = 9;
            // 
            // lMaxCnt
            // 
            this.lMaxCnt.AutoSize = true;
            this.lMaxCnt.ForeColor = System.Drawing.Color.Red;
            this.lMaxCnt.Location = new System.Drawing.Point(103, 3);
            this.lMaxCnt.Name = "lMaxCnt";
            this.lMaxCnt.Size = new System.Drawing.Size(53, 12);
            this.lMaxCnt.TabIndex = 4;
            this.lMaxCnt.Text = "만기일자";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 3;
            this.label3.Text = "라이센스갯수";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lmandt);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Location = new System.Drawing.Point(10, 75);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(177, 21);
            this.panel1.TabIndex = 8;
            // 
            // lmandt
            // 
            this.lmandt.AutoSize = true;
            this.lmandt.ForeColor = System.Drawing.Color.Red;
            this.lmandt.Location = new System.Drawing.Point(79, 3);
            this.lmandt.Name = "lmandt";
            this.lmandt.Size = new System.Drawing.Size(53, 12);
            this.lmandt.TabIndex = 4;
            this.lmandt.Text = "만기일자";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "만기일자";
            // 
            // btninit_uuid
            // 
            this.btninit_uuid.Location = new System.Drawing.Point(562, 39);
            this.btninit_uuid.Name = "btninit_uuid";
            this.btninit_uuid.Size = new System.Drawing.Size(129, 23);
            this.btninit_uuid.TabIndex = 7;
            this.btninit_uuid.Text = "라이센스위치초기화";
            this.btninit_uuid.UseVisualStyleBackColor = true;
            this.btninit_uuid.Click += new System.EventHandler(this.btninit_uuid_Click);
            // 
            // pn_dng
            // 
            this.pn_dng.Controls.Add(this.passwd);
            this.pn_dng.Controls.Add(this.lb_dng);
            this.pn_dng.Location = new System.Drawing.Point(10, 36);
            this.pn_dng.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_dng.Name = "pn_dng";
            this.pn_dng.Size = new System.Drawing.Size(323, 24);
            this.pn_dng.TabIndex = 6;
            // 
            // passwd
            // 
            this.passwd.Location = new System.Drawing.Point(98, 1);
            this.passwd.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.passwd.Name = "passwd";
            this.passwd.Size = new System.Drawing.Size(222, 21);
            this.passwd.TabIndex = 1;
            this.passwd.Text = "123456";
            // 
            // lb_dng
            // 
            this.lb_dng.AutoSize = true;
            this.lb_dng.Location = new System.Drawing.Point(10, 3);
            this.lb_dng.Name = "lb_dng";
            this.lb_dng.Size = new System.Drawing.Size(53, 12);
            this.lb_dng.TabIndex = 3;
            this.lb_dng.Text = "비밀번호";
            // 
            // pn_sabun
            // 
            this.pn_sabun.Controls.Add(this.email);
            this.pn_sabun.Controls.Add(this.lb_sabun);
            this.pn_sabun.Location = new System.Drawing.Point(10, 9);
            this.pn_sabun.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_sabun.Name = "pn_sabun";
            this.pn_sabun.Size = new System.Drawing.Size(323, 24);
            this.pn_sabun.TabIndex = 5;
            // 
            // email
            // 
            this.email.Location = new System.Drawing.Point(98, 3);
            this.email.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.email.Name = "email";
            this.email.Size = new System.Drawing.Size(222, 21);
            this.email.TabIndex = 0;
            // 
            // lb_sabun
            // 
            this.lb_sabun.AutoSize = true;
            this.lb_sabun.Location = new System.Drawing.Point(10, 6);
            this.lb_sabun.Name = "lb_sabun";
            this.lb_sabun.Size = new System.Drawing.Size(41, 12);
            this.lb_sabun.TabIndex = 2;
            this.lb_sabun.Text = "이메일";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(385, 37);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(156, 22);
            this.button1.TabIndex = 4;
            this.button1.Text = "사용자 이메일추가";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // btnInit
            // 
            this.btnInit.BackColor = System.Drawing.Color.PeachPuff;
            this.btnInit.Location = new System.Drawing.Point(562, 73);
            this.btnInit.Name = "btnInit";
            this.btnInit.Size = new System.Drawing.Size(129, 22);
            this.btnInit.TabIndex = 3;
            this.btnInit.Text = "사용자 삭제하기";
            this.btnInit.UseVisualStyleBackColor = false;
            this.btnInit.Click += new System.EventHandler(this.btnInit_Click);
            // 
            // eMyPC
            // 
            this.eMyPC.Enabled = false;
            this.eMyPC.Location = new System.Drawing.Point(635, 34);
            this.eMyPC.Name = "eMyPC";
            this.eMyPC.Size = new System.Drawing.Size(44, 21);
            this.eMyPC.TabIndex = 2;
            this.eMyPC.Visible = false;
            // 
            // btnMacAdd
            // 
            this.btnMacAdd.Location = new System.Drawing.Point(683, 17);
            this.btnMacAdd.Name = "btnMacAdd";
            this.btnMacAdd.Size = new System.Drawing.Size(43, 23);
            this.btnMacAdd.TabIndex = 1;
            this.btnMacAdd.Text = "활성화하기";
            this.btnMacAdd.UseVisualStyleBackColor = true;
            this.btnMacAdd.Visible = false;
            this.btnMacAdd.Click += new System.EventHandler(this.btnMacAdd_Click);
            // 
            // eMacAddress
            // 
            this.eMacAddress.Enabled = false;
            this.eMacAddress.Location = new System.Drawing.Point(596, 46);
            this.eMacAddress.Name = "eMacAddress";
            this.eMacAddress.Size = new System.Drawing.Size(48, 21);
            this.eMacAddress.TabIndex = 0;
            this.eMacAddress.Visible = false;
            // 
            // listView1
            // 
            this.listView1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.listView1.FullRowSelect = true;
            this.listView1.GridLines = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(0, 140);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(723, 285);
            this.listView1.TabIndex = 10;
            this.listView1.UseCompatibleStateImageBehavior = false;
            // 
            // FormLicense
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(723, 425);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.panel2);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "FormLicense";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "라이센스관리";
            this.Load += new System.EventHandler(this.FormLicense_Load);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pn_dng.ResumeLayout(false);
            this.pn_dng.PerformLayout();
            this.pn_sabun.ResumeLayout(false);
            this.pn_sabun.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnMacAdd;
        private System.Windows.Forms.TextBox eMacAddress;
        private System.Windows.Forms.TextBox eMyPC;
        private System.Windows.Forms.Button btnInit;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel pn_dng;
        private System.Windows.Forms.TextBox passwd;
        private System.Windows.Forms.Label lb_dng;
        private System.Windows.Forms.Panel pn_sabun;
        private System.Windows.Forms.TextBox email;
        private System.Windows.Forms.Label lb_sabun;
        private System.Windows.Forms.Button btninit_uuid;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lmandt;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lMaxCnt;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Button btnManDt;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.ComboBox cemail;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label lhpmodel;
        private System.Windows.Forms.Label label5;
    }
}
