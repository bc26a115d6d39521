namespace CAD_Setup
{
    partial class FormInsUsers
    {
        /// <summary>
        /// 필수 디자이너 변수입니다.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 사용 중인 모든 리소스를 정리합니다.
        /// </summary>
        /// <param name="disposing">관리되는 리소스를 삭제해야 하면 true이고, 그렇지 않으면 false입니다.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마십시오.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.pn_div = new System.Windows.Forms.Panel();
            this.div = new System.Windows.Forms.TextBox();
            this.lb_div = new System.Windows.Forms.Label();
            this.pn_project = new System.Windows.Forms.Panel();
            this.project = new System.Windows.Forms.TextBox();
            this.lb_project = new System.Windows.Forms.Label();
            this.pn_userid = new System.Windows.Forms.Panel();
            this.userid = new System.Windows.Forms.TextBox();
            this.lb_userid = new System.Windows.Forms.Label();
            this.pn_etc = new System.Windows.Forms.Panel();
            this.etc = new System.Windows.Forms.TextBox();
            this.lb_etc = new System.Windows.Forms.Label();
            this.pn_regid = new System.Windows.Forms.Panel();
            this.regid = new System.Windows.Forms.TextBox();
            this.lb_regid = new System.Windows.Forms.Label();
            this.pn_profileImageUrl = new System.Windows.Forms.Panel();
            this.profileImageUrl = new System.Windows.Forms.TextBox();
            this.lb_profileImageUrl = new System.Windows.Forms.Label();
            this.pn_gr_cd = new System.Windows.Forms.Panel();
            this.gr_cd = new System.Windows.Forms.TextBox();
            this.lb_gr_cd = new System.Windows.Forms.Label();
            this.pn_div_use = new System.Windows.Forms.Panel();
            this.div_use = new System.Windows.Forms.TextBox();
            this.lb_div_use = new System.Windows.Forms.Label();
            this.pn_uuid = new System.Windows.Forms.Panel();
            this.uuid = new System.Windows.Forms.TextBox();
            this.lb_uuid = new System.Windows.Forms.Label();
            this.pn_opt1 = new System.Windows.Forms.Panel();
            this.opt1 = new System.Windows.Forms.TextBox();
            this.lb_opt1 = new System.Windows.Forms.Label();
            this.pn_opt2 = new System.Windows.Forms.Panel();
            this.opt2 = new System.Windows.Forms.TextBox();
            this.lb_opt2 = new System.Windows.Forms.Label();
            this.pn_opt3 = new System.Windows.Forms.Panel();
            this.opt3 = new System.Windows.Forms.TextBox();
            this.lb_opt3 = new System.Windows.Forms.Label();
            this.pn_desc1 = new System.Windows.Forms.Panel();
            this.desc1 = new System.Windows.Forms.TextBox();
            this.lb_desc1 = new System.Windows.Forms.Label();
            this.pn_desc2 = new System.Windows.Forms.Panel();
            this.desc2 = new System.Windows.Forms.TextBox();
            this.lb_desc2 = new System.Windows.Forms.Label();
            this.pn_desc3 = new System.Windows.Forms.Panel();
            this.desc3 = new System.Windows.Forms.TextBox();
            this.lb_desc3 = new System.Windows.Forms.Label();
            this.pn_desc4 = new System.Windows.Forms.Panel();
            this.desc4 = new System.Windows.Forms.TextBox();
            this.lb_desc4 = new System.Windows.Forms.Label();
            this.pn_desc5 = new System.Windows.Forms.Panel();
            this.desc5 = new System.Windows.Forms.TextBox();
            this.lb_desc5 = new System.Windows.Forms.Label();
            this.email = new System.Windows.Forms.TextBox();
            this.lb_email = new System.Windows.Forms.Label();
            this.password = new System.Windows.Forms.TextBox();
            this.lb_password = new System.Windows.Forms.Label();
            this.name = new System.Windows.Forms.TextBox();
            this.lb_name = new System.Windows.Forms.Label();
            this.tel = new System.Windows.Forms.TextBox();
            this.lb_tel = new System.Windows.Forms.Label();
            this.centerid = new System.Windows.Forms.TextBox();
            this.lb_centerid = new System.Windows.Forms.Label();
            this.hpmodel = new System.Windows.Forms.TextBox();
            this.lb_hpmodel = new System.Windows.Forms.Label();
            this.dae = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rb2 = new System.Windows.Forms.RadioButton();
            this.rb1 = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.pn_div.SuspendLayout();
            this.pn_project.SuspendLayout();
            this.pn_userid.SuspendLayout();
            this.pn_etc.SuspendLayout();
            this.pn_regid.SuspendLayout();
            this.pn_profileImageUrl.SuspendLayout();
            this.pn_gr_cd.SuspendLayout();
            this.pn_div_use.SuspendLayout();
            this.pn_uuid.SuspendLayout();
            this.pn_opt1.SuspendLayout();
            this.pn_opt2.SuspendLayout();
            this.pn_opt3.SuspendLayout();
            this.pn_desc1.SuspendLayout();
            this.pn_desc2.SuspendLayout();
            this.pn_desc3.SuspendLayout();
            this.pn_desc4.SuspendLayout();
            this.pn_desc5.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnClose);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(362, 43);
            this.panel1.TabIndex = 19;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(271, 4);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(77, 34);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "닫기";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(14, 4);
            this.button1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(77, 34);
            this.button1.TabIndex = 0;
            this.button1.Text = "신규생성";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // pn_div
            // 
            this.pn_div.Controls.Add(this.div);
            this.pn_div.Controls.Add(this.lb_div);
            this.pn_div.Location = new System.Drawing.Point(401, 230);
            this.pn_div.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_div.Name = "pn_div";
            this.pn_div.Size = new System.Drawing.Size(262, 21);
            this.pn_div.TabIndex = 26;
            this.pn_div.Visible = false;
            // 
            // div
            // 
            this.div.Location = new System.Drawing.Point(98, 1);
            this.div.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.div.Name = "div";
            this.div.Size = new System.Drawing.Size(158, 21);
            this.div.TabIndex = 7;
            // 
            // lb_div
            // 
            this.lb_div.AutoSize = true;
            this.lb_div.Location = new System.Drawing.Point(10, 3);
            this.lb_div.Name = "lb_div";
            this.lb_div.Size = new System.Drawing.Size(41, 12);
            this.lb_div.TabIndex = 8;
            this.lb_div.Text = "소지역";
            // 
            // pn_project
            // 
            this.pn_project.Controls.Add(this.project);
            this.pn_project.Controls.Add(this.lb_project);
            this.pn_project.Location = new System.Drawing.Point(401, 194);
            this.pn_project.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_project.Name = "pn_project";
            this.pn_project.Size = new System.Drawing.Size(262, 21);
            this.pn_project.TabIndex = 27;
            this.pn_project.Visible = false;
            // 
            // project
            // 
            this.project.Location = new System.Drawing.Point(98, 1);
            this.project.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.project.Name = "project";
            this.project.Size = new System.Drawing.Size(158, 21);
            this.project.TabIndex = 8;
            this.project.Text = "kb054";
            // 
            // lb_project
            // 
            this.lb_project.AutoSize = true;
            this.lb_project.Location = new System.Drawing.Point(10, 3);
            this.lb_project.Name = "lb_project";
            this.lb_project.Size = new System.Drawing.Size(43, 12);
            this.lb_project.TabIndex = 9;
            this.lb_project.Text = "db코드";
            // 
            // pn_userid
            // 
            this.pn_userid.Controls.Add(this.userid);
            this.pn_userid.Controls.Add(this.lb_userid);
            this.pn_userid.Location = new System.Drawing.Point(401, 250);
            this.pn_userid.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_userid.Name = "pn_userid";
            this.pn_userid.Size = new System.Drawing.Size(262, 21);
            this.pn_userid.TabIndex = 28;
            this.pn_userid.Visible = false;
            // 
            // userid
            // 
            this.userid.Location = new System.Drawing.Point(98, 1);
            this.userid.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.userid.Name = "userid";
            this.userid.Size = new System.Drawing.Size(158, 21);
            this.userid.TabIndex = 9;
            // 
            // lb_userid
            // 
            this.lb_userid.AutoSize = true;
            this.lb_userid.Location = new System.Drawing.Point(10, 3);
            this.lb_userid.Name = "lb_userid";
            this.lb_userid.Size = new System.Drawing.Size(52, 12);
            this.lb_userid.TabIndex = 10;
            this.lb_userid.Text = "사용자ID";
            // 
            // pn_etc
            // 
            this.pn_etc.Controls.Add(this.etc);
            this.pn_etc.Controls.Add(this.lb_etc);
            this.pn_etc.Location = new System.Drawing.Point(401, 270);
            this.pn_etc.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_etc.Name = "pn_etc";
            this.pn_etc.Size = new System.Drawing.Size(262, 21);
            this.pn_etc.TabIndex = 29;
            this.pn_etc.Visible = false;
            // 
            // etc
            // 
            this.etc.Location = new System.Drawing.Point(98, 1);
            this.etc.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.etc.Name = "etc";
            this.etc.Size = new System.Drawing.Size(158, 21);
            this.etc.TabIndex = 10;
            // 
            // lb_etc
            // 
            this.lb_etc.AutoSize = true;
            this.lb_etc.Location = new System.Drawing.Point(10, 3);
            this.lb_etc.Name = "lb_etc";
            this.lb_etc.Size = new System.Drawing.Size(29, 12);
            this.lb_etc.TabIndex = 11;
            this.lb_etc.Text = "등급";
            // 
            // pn_regid
            // 
            this.pn_regid.Controls.Add(this.regid);
            this.pn_regid.Controls.Add(this.lb_regid);
            this.pn_regid.Location = new System.Drawing.Point(401, 291);
            this.pn_regid.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_regid.Name = "pn_regid";
            this.pn_regid.Size = new System.Drawing.Size(262, 21);
            this.pn_regid.TabIndex = 30;
            this.pn_regid.Visible = false;
            // 
            // regid
            // 
            this.regid.Location = new System.Drawing.Point(98, 1);
            this.regid.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.regid.Name = "regid";
            this.regid.Size = new System.Drawing.Size(158, 21);
            this.regid.TabIndex = 11;
            // 
            // lb_regid
            // 
            this.lb_regid.AutoSize = true;
            this.lb_regid.Location = new System.Drawing.Point(10, 3);
            this.lb_regid.Name = "lb_regid";
            this.lb_regid.Size = new System.Drawing.Size(53, 12);
            this.lb_regid.TabIndex = 12;
            this.lb_regid.Text = "레지스터";
            // 
            // pn_profileImageUrl
            // 
            this.pn_profileImageUrl.Controls.Add(this.profileImageUrl);
            this.pn_profileImageUrl.Controls.Add(this.lb_profileImageUrl);
            this.pn_profileImageUrl.Location = new System.Drawing.Point(401, 312);
            this.pn_profileImageUrl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_profileImageUrl.Name = "pn_profileImageUrl";
            this.pn_profileImageUrl.Size = new System.Drawing.Size(262, 21);
            this.pn_profileImageUrl.TabIndex = 31;
            this.pn_profileImageUrl.Visible = false;
            // 
            // profileImageUrl
            // 
            this.profileImageUrl.Location = new System.Drawing.Point(98, 1);
            this.profileImageUrl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.profileImageUrl.Name = "profileImageUrl";
            this.profileImageUrl.Size = new System.Drawing.Size(158, 21);
            this.profileImageUrl.TabIndex = 12;
            // 
            // lb_profileImageUrl
            // 
            this.lb_profileImageUrl.AutoSize = true;
            this.lb_profileImageUrl.Location = new System.Drawing.Point(10, 3);
            this.lb_profileImageUrl.Name = "lb_profileImageUrl";
            this.lb_profileImageUrl.Size = new System.Drawing.Size(41, 12);
            this.lb_profileImageUrl.TabIndex = 13;
            this.lb_profileImageUrl.Text = "이미지";
            // 
            // pn_gr_cd
            // 
            this.pn_gr_cd.Controls.Add(this.gr_cd);
            this.pn_gr_cd.Controls.Add(this.lb_gr_cd);
            this.pn_gr_cd.Location = new System.Drawing.Point(401, 333);
            this.pn_gr_cd.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_gr_cd.Name = "pn_gr_cd";
            this.pn_gr_cd.Size = new System.Drawing.Size(262, 21);
            this.pn_gr_cd.TabIndex = 32;
            this.pn_gr_cd.Visible = false;
            // 
            // gr_cd
            // 
            this.gr_cd.Location = new System.Drawing.Point(98, 1);
            this.gr_cd.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.gr_cd.Name = "gr_cd";
            this.gr_cd.Size = new System.Drawing.Size(158, 21);
            this.gr_cd.TabIndex = 13;
            // 
            // lb_gr_cd
            // 
            this.lb_gr_cd.AutoSize = true;
            this.lb_gr_cd.Location = new System.Drawing.Point(10, 3);
            this.lb_gr_cd.Name = "lb_gr_cd";
            this.lb_gr_cd.Size = new System.Drawing.Size(53, 12);
            this.lb_gr_cd.TabIndex = 14;
            this.lb_gr_cd.Text = "그룹코드";
            // 
            // pn_div_use
            // 
            this.pn_div_use.Controls.Add(this.div_use);
            this.pn_div_use.Controls.Add(this.lb_div_use);
            this.pn_div_use.Location = new System.Drawing.Point(401, 354);
            this.pn_div_use.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_div_use.Name = "pn_div_use";
            this.pn_div_use.Size = new System.Drawing.Size(262, 21);
            this.pn_div_use.TabIndex = 33;
            this.pn_div_use.Visible = false;
            // 
            // div_use
            // 
            this.div_use.Location = new System.Drawing.Point(98, 1);
            this.div_use.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.div_use.Name = "div_use";
            this.div_use.Size = new System.Drawing.Size(158, 21);
            this.div_use.TabIndex = 14;
            // 
            // lb_div_use
            // 
            this.lb_div_use.AutoSize = true;
            this.lb_div_use.Location = new System.Drawing.Point(10, 3);
            this.lb_div_use.Name = "lb_div_use";
            this.lb_div_use.Size = new System.Drawing.Size(53, 12);
            this.lb_div_use.TabIndex = 15;
            this.lb_div_use.Text = "사용여부";
            // 
            // pn_uuid
            // 
            this.pn_uuid.Controls.Add(this.uuid);
            this.pn_uuid.Controls.Add(this.lb_uuid);
            this.pn_uuid.Location = new System.Drawing.Point(401, 374);
            this.pn_uuid.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_uuid.Name = "pn_uuid";
            this.pn_uuid.Size = new System.Drawing.Size(262, 21);
            this.pn_uuid.TabIndex = 34;
            this.pn_uuid.Visible = false;
            // 
            // uuid
            // 
            this.uuid.Location = new System.Drawing.Point(98, 1);
            this.uuid.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.uuid.Name = "uuid";
            this.uuid.Size = new System.Drawing.Size(158, 21);
            this.uuid.TabIndex = 15;
            // 
            // lb_uuid
            // 
            this.lb_uuid.AutoSize = true;
            this.lb_uuid.Location = new System.Drawing.Point(10, 3);
            this.lb_uuid.Name = "lb_uuid";
            this.lb_uuid.Size = new System.Drawing.Size(41, 12);
            this.lb_uuid.TabIndex = 16;
            this.lb_uuid.Text = "시작일";
            // 
            // pn_opt1
            // 
            this.pn_opt1.Controls.Add(this.opt1);
            this.pn_opt1.Controls.Add(this.lb_opt1);
            this.pn_opt1.Location = new System.Drawing.Point(401, 395);
            this.pn_opt1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_opt1.Name = "pn_opt1";
            this.pn_opt1.Size = new System.Drawing.Size(262, 21);
            this.pn_opt1.TabIndex = 35;
            this.pn_opt1.Visible = false;
            // 
            // opt1
            // 
            this.opt1.Location = new System.Drawing.Point(98, 1);
            this.opt1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.opt1.Name = "opt1";
            this.opt1.Size = new System.Drawing.Size(158, 21);
            this.opt1.TabIndex = 16;
            // 
            // lb_opt1
            // 
            this.lb_opt1.AutoSize = true;
            this.lb_opt1.Location = new System.Drawing.Point(10, 3);
            this.lb_opt1.Name = "lb_opt1";
            this.lb_opt1.Size = new System.Drawing.Size(65, 12);
            this.lb_opt1.TabIndex = 17;
            this.lb_opt1.Text = "최근접속일";
            // 
            // pn_opt2
            // 
            this.pn_opt2.Controls.Add(this.opt2);
            this.pn_opt2.Controls.Add(this.lb_opt2);
            this.pn_opt2.Location = new System.Drawing.Point(401, 416);
            this.pn_opt2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_opt2.Name = "pn_opt2";
            this.pn_opt2.Size = new System.Drawing.Size(262, 21);
            this.pn_opt2.TabIndex = 36;
            this.pn_opt2.Visible = false;
            // 
            // opt2
            // 
            this.opt2.Location = new System.Drawing.Point(98, 1);
            this.opt2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.opt2.Name = "opt2";
            this.opt2.Size = new System.Drawing.Size(158, 21);
            this.opt2.TabIndex = 17;
            // 
            // lb_opt2
            // 
            this.lb_opt2.AutoSize = true;
            this.lb_opt2.Location = new System.Drawing.Point(10, 3);
            this.lb_opt2.Name = "lb_opt2";
            this.lb_opt2.Size = new System.Drawing.Size(53, 12);
            this.lb_opt2.TabIndex = 18;
            this.lb_opt2.Text = "대소지역";
            // 
            // pn_opt3
            // 
            this.pn_opt3.Controls.Add(this.opt3);
            this.pn_opt3.Controls.Add(this.lb_opt3);
            this.pn_opt3.Location = new System.Drawing.Point(401, 437);
            this.pn_opt3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_opt3.Name = "pn_opt3";
            this.pn_opt3.Size = new System.Drawing.Size(262, 21);
            this.pn_opt3.TabIndex = 37;
            this.pn_opt3.Visible = false;
            // 
            // opt3
            // 
            this.opt3.Location = new System.Drawing.Point(98, 1);
            this.opt3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.opt3.Name = "opt3";
            this.opt3.Size = new System.Drawing.Size(158, 21);
            this.opt3.TabIndex = 18;
            // 
            // lb_opt3
            // 
            this.lb_opt3.AutoSize = true;
            this.lb_opt3.Location = new System.Drawing.Point(10, 3);
            this.lb_opt3.Name = "lb_opt3";
            this.lb_opt3.Size = new System.Drawing.Size(29, 12);
            this.lb_opt3.TabIndex = 19;
            this.lb_opt3.Text = "기타";
            // 
            // pn_desc1
            // 
            this.pn_desc1.Controls.Add(this.desc1);
            this.pn_desc1.Controls.Add(this.lb_desc1);
            this.pn_desc1.Location = new System.Drawing.Point(401, 458);
            this.pn_desc1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_desc1.Name = "pn_desc1";
            this.pn_desc1.Size = new System.Drawing.Size(262, 21);
            this.pn_desc1.TabIndex = 38;
            this.pn_desc1.Visible = false;
            // 
            // desc1
            // 
            this.desc1.Location = new System.Drawing.Point(98, 1);
            this.desc1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.desc1.Name = "desc1";
            this.desc1.Size = new System.Drawing.Size(158, 21);
            this.desc1.TabIndex = 19;
            // 
            // lb_desc1
            // 
            this.lb_desc1.AutoSize = true;
            this.lb_desc1.Location = new System.Drawing.Point(10, 3);
            this.lb_desc1.Name = "lb_desc1";
            this.lb_desc1.Size = new System.Drawing.Size(35, 12);
            this.lb_desc1.TabIndex = 20;
            this.lb_desc1.Text = "기타1";
            // 
            // pn_desc2
            // 
            this.pn_desc2.Controls.Add(this.desc2);
            this.pn_desc2.Controls.Add(this.lb_desc2);
            this.pn_desc2.Location = new System.Drawing.Point(401, 478);
            this.pn_desc2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_desc2.Name = "pn_desc2";
            this.pn_desc2.Size = new System.Drawing.Size(262, 21);
            this.pn_desc2.TabIndex = 39;
            this.pn_desc2.Visible = false;
            // 
            // desc2
            // 
            this.desc2.Location = new System.Drawing.Point(98, 1);
            this.desc2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.desc2.Name = "desc2";
            this.desc2.Size = new System.Drawing.Size(158, 21);
            this.desc2.TabIndex = 20;
            // 
            // lb_desc2
            // 
            this.lb_desc2.AutoSize = true;
            this.lb_desc2.Location = new System.Drawing.Point(10, 3);
            this.lb_desc2.Name = "lb_desc2";
            this.lb_desc2.Size = new System.Drawing.Size(35, 12);
            this.lb_desc2.TabIndex = 21;
            this.lb_desc2.Text = "기타2";
            // 
            // pn_desc3
            // 
            this.pn_desc3.Controls.Add(this.desc3);
            this.pn_desc3.Controls.Add(this.lb_desc3);
            this.pn_desc3.Location = new System.Drawing.Point(401, 499);
            this.pn_desc3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_desc3.Name = "pn_desc3";
            this.pn_desc3.Size = new System.Drawing.Size(262, 21);
            this.pn_desc3.TabIndex = 40;
            this.pn_desc3.Visible = false;
            // 
            // desc3
            // 
            this.desc3.Location = new System.Drawing.Point(98, 1);
            this.desc3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.desc3.Name = "desc3";
            this.desc3.Size = new System.Drawing.Size(158, 21);
            this.desc3.TabIndex = 21;
            // 
            // lb_desc3
            // 
            this.lb_desc3.AutoSize = true;
            this.lb_desc3.Location = new System.Drawing.Point(10, 3);
            this.lb_desc3.Name = "lb_desc3";
            this.lb_desc3.Size = new System.Drawing.Size(35, 12);
            this.lb_desc3.TabIndex = 22;
            this.lb_desc3.Text = "기타3";
            // 
            // pn_desc4
            // 
            this.pn_desc4.Controls.Add(this.desc4);
            this.pn_desc4.Controls.Add(this.lb_desc4);
            this.pn_desc4.Location = new System.Drawing.Point(401, 520);
            this.pn_desc4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_desc4.Name = "pn_desc4";
            this.pn_desc4.Size = new System.Drawing.Size(262, 21);
            this.pn_desc4.TabIndex = 41;
            this.pn_desc4.Visible = false;
            // 
            // desc4
            // 
            this.desc4.Location = new System.Drawing.Point(98, 1);
            this.desc4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.desc4.Name = "desc4";
            this.desc4.Size = new System.Drawing.Size(158, 21);
            this.desc4.TabIndex = 22;
            // 
            // lb_desc4
            // 
            this.lb_desc4.AutoSize = true;
            this.lb_desc4.Location = new System.Drawing.Point(10, 3);
            this.lb_desc4.Name = "lb_desc4";
            this.lb_desc4.Size = new System.Drawing.Size(35, 12);
            this.lb_desc4.TabIndex = 23;
            this.lb_desc4.Text = "기타4";
            // 
            // pn_desc5
            // 
            this.pn_desc5.Controls.Add(this.desc5);
            this.pn_desc5.Controls.Add(this.lb_desc5);
            this.pn_desc5.Location = new System.Drawing.Point(401, 541);
            this.pn_desc5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pn_desc5.Name = "pn_desc5";
            this.pn_desc5.Size = new System.Drawing.Size(262, 21);
            this.pn_desc5.TabIndex = 42;
            this.pn_desc5.Visible = false;
            // 
            // desc5
            // 
            this.desc5.Location = new System.Drawing.Point(98, 1);
            this.desc5.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.desc5.Name = "desc5";
            this.desc5.Size = new System.Drawing.Size(158, 21);
            this.desc5.TabIndex = 23;
            // 
            // lb_desc5
            // 
            this.lb_desc5.AutoSize = true;
            this.lb_desc5.Location = new System.Drawing.Point(10, 3);
            this.lb_desc5.Name = "lb_desc5";
            this.lb_desc5.Size = new System.Drawing.Size(35, 12);
            this.lb_desc5.TabIndex = 24;
            this.lb_desc5.Text = "기타5";
            // 
            // email
            // 
            this.email.Location = new System.Drawing.Point(111, 104);
            this.email.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.email.Name = "email";
            this.email.Size = new System.Drawing.Size(237, 21);
            this.email.TabIndex = 0;
            // 
            // lb_email
            // 
            this.lb_email.AutoSize = true;
            this.lb_email.Location = new System.Drawing.Point(20, 108);
            this.lb_email.Name = "lb_email";
            this.lb_email.Size = new System.Drawing.Size(65, 12);
            this.lb_email.TabIndex = 44;
            this.lb_email.Text = "이   메   일";
            this.lb_email.Click += new System.EventHandler(this.lb_email_Click);
            // 
            // password
            // 
            this.password.Location = new System.Drawing.Point(111, 131);
            this.password.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.password.Name = "password";
            this.password.Size = new System.Drawing.Size(237, 21);
            this.password.TabIndex = 1;
            // 
            // lb_password
            // 
            this.lb_password.AutoSize = true;
            this.lb_password.Location = new System.Drawing.Point(20, 135);
            this.lb_password.Name = "lb_password";
            this.lb_password.Size = new System.Drawing.Size(65, 12);
            this.lb_password.TabIndex = 46;
            this.lb_password.Text = "비 밀 번 호";
            // 
            // name
            // 
            this.name.Location = new System.Drawing.Point(111, 185);
            this.name.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.name.Name = "name";
            this.name.Size = new System.Drawing.Size(237, 21);
            this.name.TabIndex = 2;
            // 
            // lb_name
            // 
            this.lb_name.AutoSize = true;
            this.lb_name.Location = new System.Drawing.Point(20, 162);
            this.lb_name.Name = "lb_name";
            this.lb_name.Size = new System.Drawing.Size(65, 12);
            this.lb_name.TabIndex = 48;
            this.lb_name.Text = "회   사   명";
            // 
            // tel
            // 
            this.tel.Location = new System.Drawing.Point(111, 212);
            this.tel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tel.Name = "tel";
            this.tel.Size = new System.Drawing.Size(237, 21);
            this.tel.TabIndex = 4;
            // 
            // lb_tel
            // 
            this.lb_tel.AutoSize = true;
            this.lb_tel.Location = new System.Drawing.Point(20, 217);
            this.lb_tel.Name = "lb_tel";
            this.lb_tel.Size = new System.Drawing.Size(65, 12);
            this.lb_tel.TabIndex = 50;
            this.lb_tel.Text = "전 화 번 호";
            // 
            // centerid
            // 
            this.centerid.Location = new System.Drawing.Point(437, 567);
            this.centerid.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.centerid.Name = "centerid";
            this.centerid.Size = new System.Drawing.Size(226, 21);
            this.centerid.TabIndex = 51;
            this.centerid.Text = "대구";
            // 
            // lb_centerid
            // 
            this.lb_centerid.AutoSize = true;
            this.lb_centerid.Location = new System.Drawing.Point(386, 570);
            this.lb_centerid.Name = "lb_centerid";
            this.lb_centerid.Size = new System.Drawing.Size(41, 12);
            this.lb_centerid.TabIndex = 52;
            this.lb_centerid.Text = "회사명";
            // 
            // hpmodel
            // 
            this.hpmodel.Location = new System.Drawing.Point(437, 592);
            this.hpmodel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.hpmodel.Name = "hpmodel";
            this.hpmodel.Size = new System.Drawing.Size(226, 21);
            this.hpmodel.TabIndex = 53;
            // 
            // lb_hpmodel
            // 
            this.lb_hpmodel.AutoSize = true;
            this.lb_hpmodel.Location = new System.Drawing.Point(386, 594);
            this.lb_hpmodel.Name = "lb_hpmodel";
            this.lb_hpmodel.Size = new System.Drawing.Size(29, 12);
            this.lb_hpmodel.TabIndex = 54;
            this.lb_hpmodel.Text = "번호";
            // 
            // dae
            // 
            this.dae.Location = new System.Drawing.Point(111, 158);
            this.dae.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dae.Name = "dae";
            this.dae.Size = new System.Drawing.Size(237, 21);
            this.dae.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 189);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 56;
            this.label1.Text = "사 용 자 명";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rb2);
            this.groupBox1.Controls.Add(this.rb1);
            this.groupBox1.Location = new System.Drawing.Point(379, 65);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Size = new System.Drawing.Size(152, 22);
            this.groupBox1.TabIndex = 58;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "월급구분";
            this.groupBox1.Visible = false;
            // 
            // rb2
            // 
            this.rb2.AutoSize = true;
            this.rb2.Location = new System.Drawing.Point(152, 19);
            this.rb2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rb2.Name = "rb2";
            this.rb2.Size = new System.Drawing.Size(59, 16);
            this.rb2.TabIndex = 1;
            this.rb2.Text = "월급직";
            this.rb2.UseVisualStyleBackColor = true;
            // 
            // rb1
            // 
            this.rb1.AutoSize = true;
            this.rb1.Checked = true;
            this.rb1.Location = new System.Drawing.Point(16, 19);
            this.rb1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rb1.Name = "rb1";
            this.rb1.Size = new System.Drawing.Size(59, 16);
            this.rb1.TabIndex = 0;
            this.rb1.TabStop = true;
            this.rb1.Text = "일용직";
            this.rb1.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(109, 240);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(147, 12);
            this.label2.TabIndex = 59;
            this.label2.Text = "- 없이 숫자만 입력하세요!";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Blue;
            this.label3.Location = new System.Drawing.Point(24, 53);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(193, 12);
            this.label3.TabIndex = 60;
            this.label3.Text = "이메일인증을 해야 사용가능합니다";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Blue;
            this.label4.Location = new System.Drawing.Point(19, 75);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(293, 12);
            this.label4.TabIndex = 61;
            this.label4.Text = " 반드시 이메일을 받을수 있는 이메일로 기입바랍니다";
            // 
            // FormInsUsers
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(362, 272);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.dae);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.hpmodel);
            this.Controls.Add(this.lb_hpmodel);
            this.Controls.Add(this.centerid);
            this.Controls.Add(this.lb_centerid);
            this.Controls.Add(this.tel);
            this.Controls.Add(this.lb_tel);
            this.Controls.Add(this.name);
            this.Controls.Add(this.lb_name);
            this.Controls.Add(this.password);
            this.Controls.Add(this.lb_password);
            this.Controls.Add(this.email);
            this.Controls.Add(this.lb_email);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pn_div);
            this.Controls.Add(this.pn_project);
            this.Controls.Add(this.pn_userid);
            this.Controls.Add(this.pn_etc);
            this.Controls.Add(this.pn_regid);
            this.Controls.Add(this.pn_profileImageUrl);
            this.Controls.Add(this.pn_gr_cd);
            this.Controls.Add(this.pn_div_use);
            this.Controls.Add(this.pn_uuid);
            this.Controls.Add(this.pn_opt1);
            this.Controls.Add(this.pn_opt2);
            this.Controls.Add(this.pn_opt3);
            this.Controls.Add(this.pn_desc1);
            this.Controls.Add(this.pn_desc2);
            this.Controls.Add(this.pn_desc3);
            this.Controls.Add(this.pn_desc4);
            this.Controls.Add(this.pn_desc5);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "FormInsUsers";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "가입화면";
            this.Load += new System.EventHandler(this.FormInsUsers_Load);
            this.panel1.ResumeLayout(false);
            this.pn_div.ResumeLayout(false);
            this.pn_div.PerformLayout();
            this.pn_project.ResumeLayout(false);
            this.pn_project.PerformLayout();
            this.pn_userid.ResumeLayout(false);
            this.pn_userid.PerformLayout();
            this.pn_etc.ResumeLayout(false);
            this.pn_etc.PerformLayout();
            this.pn_regid.ResumeLayout(false);
            this.pn_regid.PerformLayout();
            this.pn_profileImageUrl.ResumeLayout(false);
            this.pn_profileImageUrl.PerformLayout();
            this.pn_gr_cd.ResumeLayout(false);
            this.pn_gr_cd.PerformLayout();
            this.pn_div_use.ResumeLayout(false);
            this.pn_div_use.PerformLayout();
            this.pn_uuid.ResumeLayout(false);
            this.pn_uuid.PerformLayout();
            this.pn_opt1.ResumeLayout(false);
            this.pn_opt1.PerformLayout();
            this.pn_opt2.ResumeLayout(false);
            this.pn_opt2.PerformLayout();
            this.pn_opt3.ResumeLayout(false);
            this.pn_opt3.PerformLayout();
            this.pn_desc1.ResumeLayout(false);
            this.pn_desc1.PerformLayout();
            this.pn_desc2.ResumeLayout(false);
            this.pn_desc2.PerformLayout();
            this.pn_desc3.ResumeLayout(false);
            this.pn_desc3.PerformLayout();
            this.pn_desc4.ResumeLayout(false);
            this.pn_desc4.PerformLayout();
            this.pn_desc5.ResumeLayout(false);
            this.pn_desc5.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Panel pn_div;
        private System.Windows.Forms.Label lb_div;
        private System.Windows.Forms.TextBox div;
        private System.Windows.Forms.Panel pn_project;
        private System.Windows.Forms.Label lb_project;
        private System.Windows.Forms.TextBox project;
        private System.Windows.Forms.Panel pn_userid;
        private System.Windows.Forms.Label lb_userid;
        private System.Windows.Forms.TextBox userid;
        private System.Windows.Forms.Panel pn_etc;
        private System.Windows.Forms.Label lb_etc;
        private System.Windows.Forms.TextBox etc;
        private System.Windows.Forms.Panel pn_regid;
        private System.Windows.Forms.Label lb_regid;
        private System.Windows.Forms.TextBox regid;
        private System.Windows.Forms.Panel pn_profileImageUrl;
        private System.Windows.Forms.Label lb_profileImageUrl;
        private System.Windows.Forms.TextBox profileImageUrl;
        private System.Windows.Forms.Panel pn_gr_cd;
        private System.Windows.Forms.Label lb_gr_cd;
        private System.Windows.Forms.TextBox gr_cd;
        private System.Windows.Forms.Panel pn_div_use;
        private System.Windows.Forms.Label lb_div_use;
        private System.Windows.Forms.TextBox div_use;
        private System.Windows.Forms.Panel pn_uuid;
        private System.Windows.Forms.Label lb_uuid;
        private System.Windows.Forms.TextBox uuid;
        private System.Windows.Forms.Panel pn_opt1;
        private System.Windows.Forms.Label lb_opt1;
        private System.Windows.Forms.TextBox opt1;
        private System.Windows.Forms.Panel pn_opt2;
        private System.Windows.Forms.Label lb_opt2;
        private System.Windows.Forms.TextBox opt2;
        private System.Windows.Forms.Panel pn_opt3;
        private System.Windows.Forms.Label lb_opt3;
        private System.Windows.Forms.TextBox opt3;
        private System.Windows.Forms.Panel pn_desc1;
        private System.Windows.Forms.Label lb_desc1;
        private System.Windows.Forms.TextBox desc1;
        private System.Windows.Forms.Panel pn_desc2;
        private System.Windows.Forms.Label lb_desc2;
        private System.Windows.Forms.TextBox desc2;
        private System.Windows.Forms.Panel pn_desc3;
        private System.Windows.Forms.Label lb_desc3;
        private System.Windows.Forms.TextBox desc3;
        private System.Windows.Forms.Panel pn_desc4;
        private System.Windows.Forms.Label lb_desc4;
        private System.Windows.Forms.TextBox desc4;
        private System.Windows.Forms.Panel pn_desc5;
        private System.Windows.Forms.Label lb_desc5;
        private System.Windows.Forms.TextBox desc5;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.TextBox email;
        private System.Windows.Forms.Label lb_email;
        private System.Windows.Forms.TextBox password;
        private System.Windows.Forms.Label lb_password;
        private System.Windows.Forms.TextBox name;
        private System.Windows.Forms.Label lb_name;
        private System.Windows.Forms.TextBox tel;
        private System.Windows.Forms.Label lb_tel;
        private System.Windows.Forms.TextBox centerid;
        private System.Windows.Forms.Label lb_centerid;
        private System.Windows.Forms.TextBox hpmodel;
        private System.Windows.Forms.Label lb_hpmodel;
        private System.Windows.Forms.TextBox dae;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rb2;
        private System.Windows.Forms.RadioButton rb1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
    }
}
