using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題10（アプリケーションの設定画面）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// パスワード変更画面（標準品パスワードの設定・変更・解除）
    /// </summary>
    public class frmPassward : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        #endregion

        public frmPassward()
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
            // frmPassward
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 350);
            this.Name = "frmPassward";
            this.Text = "パスワード変更";
            this.ResumeLayout(false);

        }
    }
}
