using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題10（アプリケーションの設定画面）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// バージョン情報画面（アプリケーションと受信器のバージョン）
    /// </summary>
    public class frmVersion : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        #endregion

        public frmVersion()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // frmVersion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 250);
            this.Name = "frmVersion";
            this.Text = "バージョン情報";
            this.ResumeLayout(false);

        }
    }
}
