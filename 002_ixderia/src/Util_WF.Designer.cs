using System.ComponentModel;
using System.Windows.Forms;

namespace ixderia
{
    public class Util_WF : Component
    {
        private System.ComponentModel.IContainer components = null;

        public Util_WF()
        {
            InitializeComponent();
        }

        public Util_WF(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        #endregion
       

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
