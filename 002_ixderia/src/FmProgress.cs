/*
 * Shows an always-on-top progress window with a bar and a status label. Callers set the title
 * through SetProgressValue_title and move the bar through InitProgressBar or InitProgressBar1.
 * Both of those go through one private setter that takes the bar maximum from maxr.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ixderia {
    public partial class FmProgress : Form {
        public string message { get; set; }

        /// <summary>
        /// Read on every update, so a change takes effect on the next value set; a value above it
        /// makes ProgressBar.Value throw.
        /// </summary>
        public int maxr = 100;

        public FmProgress() {
            InitializeComponent();

            this.Load += FmProgress_Load;
        }
        /// <summary>
        /// フォームロード.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FmProgress_Load(object sender, EventArgs e) {
            this.BackColor = Color.AliceBlue;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
        }

        public void SetProgressValue_title(string str) {
            Text = str;
            // Update repaints at once, so the new title shows even while the UI thread stays busy.
            Update();
        }
        /// <summary>
        /// progressbarの値を設定する.
        /// </summary>
        /// <param name="value"></param>
        private void SetProgressValue(int value, string str) {
            // Invoke is synchronous, so a worker thread waits until the bar and label have
            // changed.
            if (this.progressBar1.InvokeRequired) {
                this.progressBar1.Invoke((Action)(() => {
                    // Maximum is set before Value so that any value up to maxr is accepted.
                    progressBar1.Maximum = maxr;// progressBar1.Value の取る最大値
                    this.progressBar1.Value = value;
                    this.lMes.Text = str;
                    this.lMes.Update();
                }));
            } else {
                progressBar1.Maximum = maxr;
                this.progressBar1.Value = value;
                this.lMes.Text = str;
                this.lMes.Update();
            }
        }
             
 

        /// <summary>
        /// ProgressBarを初期化する.
        /// </summary>
        /// <param name="value"></param>
        public void InitProgressBar(int value) {
            // Passes an empty message, which clears the label.
            SetProgressValue(value, "");
        }
        public void InitProgressBar1(int value, string str) {
            SetProgressValue(value, str);
        }
    }
}
