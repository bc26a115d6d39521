using ixderia.List;
namespace ixderia
{
    partial class FormAP
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAP));
            dataGridView_dt = new System.Windows.Forms.DataGridView();
            name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            treeViewImageList = new System.Windows.Forms.ImageList(components);
            pnBottom = new System.Windows.Forms.Panel();
            btn_apply = new System.Windows.Forms.Button();
            btn_close = new System.Windows.Forms.Button();
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
            contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(components);
            printpreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)dataGridView_dt).BeginInit();
            pnBottom.SuspendLayout();
            SuspendLayout();
            // 
            // dataGridView_dt
            // 
            dataGridView_dt.AllowUserToAddRows = false;
            dataGridView_dt.AllowUserToResizeRows = false;
            dataGridView_dt.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            dataGridView_dt.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridView_dt.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            dataGridView_dt.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView_dt.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { name });
            dataGridView_dt.Dock = System.Windows.Forms.DockStyle.Fill;
            dataGridView_dt.Location = new System.Drawing.Point(0, 0);
            dataGridView_dt.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            dataGridView_dt.MultiSelect = false;
            dataGridView_dt.Name = "dataGridView_dt";
            dataGridView_dt.RowHeadersVisible = false;
            dataGridView_dt.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            dataGridView_dt.Size = new System.Drawing.Size(213, 259);
            dataGridView_dt.TabIndex = 126;
            dataGridView_dt.CellMouseClick += dataGridView_dt_CellMouseClick;
            dataGridView_dt.CellValueChanged += dataGridView_dt_CellValueChanged_1;
            // 
            // name
            // 
            name.HeaderText = ".";
            name.MinimumWidth = 6;
            name.Name = "name";
            name.Width = 2400;
            // 
            // treeViewImageList
            // 
            treeViewImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            treeViewImageList.ImageSize = new System.Drawing.Size(16, 16);
            treeViewImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // pnBottom
            // 
            pnBottom.BackColor = System.Drawing.SystemColors.Control;
            pnBottom.Controls.Add(btn_apply);
            pnBottom.Controls.Add(btn_close);
            pnBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            pnBottom.Location = new System.Drawing.Point(0, 263);
            pnBottom.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            pnBottom.Name = "pnBottom";
            pnBottom.Size = new System.Drawing.Size(213, 32);
            pnBottom.TabIndex = 125;
            // 
            // btn_apply
            // 
            btn_apply.Location = new System.Drawing.Point(14, 3);
            btn_apply.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            btn_apply.Name = "btn_apply";
            btn_apply.Size = new System.Drawing.Size(83, 25);
            btn_apply.TabIndex = 2;
            btn_apply.Text = "決定";
            btn_apply.UseVisualStyleBackColor = true;
            btn_apply.Click += btn_apply_Click;
            // 
            // btn_close
            // 
            btn_close.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btn_close.Location = new System.Drawing.Point(116, 3);
            btn_close.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            btn_close.Name = "btn_close";
            btn_close.Size = new System.Drawing.Size(83, 25);
            btn_close.TabIndex = 1;
            btn_close.Text = "キャンセル";
            btn_close.UseVisualStyleBackColor = true;
            btn_close.Click += btn_close_Click;
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { printpreviewToolStripMenuItem });
            contextMenuStrip1.Name = "contextMenuStrip1";
            contextMenuStrip1.Size = new System.Drawing.Size(159, 26);
            // 
            // contextMenuStrip2
            // 
            contextMenuStrip2.Name = "contextMenuStrip2";
            contextMenuStrip2.Size = new System.Drawing.Size(61, 4);
            // 
            // printpreviewToolStripMenuItem
            // 
            printpreviewToolStripMenuItem.Name = "printpreviewToolStripMenuItem";
            printpreviewToolStripMenuItem.Size = new System.Drawing.Size(158, 22);
            printpreviewToolStripMenuItem.Text = "プリントプレビュー";
            printpreviewToolStripMenuItem.Click += printpreviewToolStripMenuItem_Click;
            // 
            // FormAP
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(213, 295);
            Controls.Add(dataGridView_dt);
            Controls.Add(pnBottom);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Margin = new System.Windows.Forms.Padding(2);
            MaximizeBox = false;
            MaximumSize = new System.Drawing.Size(231, 340);
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(231, 340);
            Name = "FormAP";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "選択";
            Shown += FormAP_Shown;
            ((System.ComponentModel.ISupportInitialize)dataGridView_dt).EndInit();
            pnBottom.ResumeLayout(false);
            ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.DataGridView dataGridView_dt;
        private System.Windows.Forms.DataGridViewTextBoxColumn name;
        private System.Windows.Forms.ImageList treeViewImageList;
        private System.Windows.Forms.Panel pnBottom;
        private System.Windows.Forms.Button btn_apply;
        private System.Windows.Forms.Button btn_close;
        private Lisp lisp = new Lisp();
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem printpreviewToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
    }
}
