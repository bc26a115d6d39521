namespace UpdateIxderia
{
    partial class FormUpdate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUpdate));
            this.lMes = new System.Windows.Forms.Label();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.labelProgressBar1 = new GalleRex.LabelProgressBar();
            this.SuspendLayout();
            // 
            // lMes
            // 
            this.lMes.AutoSize = true;
            this.lMes.Location = new System.Drawing.Point(26, 65);
            this.lMes.Name = "lMes";
            this.lMes.Size = new System.Drawing.Size(249, 12);
            this.lMes.TabIndex = 4;
            this.lMes.Text = "업데이트 할자료가 있읍니다.업데이트하세요.";
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(590, 69);
            this.btnUpdate.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(79, 24);
            this.btnUpdate.TabIndex = 3;
            this.btnUpdate.Text = "Update";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // labelProgressBar1
            // 
            this.labelProgressBar1.CustomText = "";
            this.labelProgressBar1.Location = new System.Drawing.Point(2, 25);
            this.labelProgressBar1.Name = "labelProgressBar1";
            this.labelProgressBar1.ProgressColor = System.Drawing.Color.LightGreen;
            this.labelProgressBar1.Size = new System.Drawing.Size(667, 23);
            this.labelProgressBar1.TabIndex = 5;
            this.labelProgressBar1.TextColor = System.Drawing.Color.Black;
            this.labelProgressBar1.TextFont = new System.Drawing.Font("맑은 고딕", 9F, System.Drawing.FontStyle.Bold);
            this.labelProgressBar1.VisualMode = GalleRex.ProgressBarDisplayMode.CurrProgress;
            // 
            // FormUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(675, 104);
            this.Controls.Add(this.labelProgressBar1);
            this.Controls.Add(this.lMes);
            this.Controls.Add(this.btnUpdate);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormUpdate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Update";
            this.Load += new System.EventHandler(this.FormUpdate_Load);
            this.Shown += new System.EventHandler(this.FormUpdate_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lMes;
        private System.Windows.Forms.Button btnUpdate;
        private GalleRex.LabelProgressBar labelProgressBar1;
    }
}
