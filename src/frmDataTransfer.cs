using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題9（アプリケーションのデータ画面）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// データ転送画面（収録データの転送を行う）
    /// </summary>
    public class frmDataTransfer : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        #endregion

        public frmDataTransfer()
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
            // frmDataTransfer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 350);
            this.Name = "frmDataTransfer";
            this.Text = "データ転送";
            this.ResumeLayout(false);

        }
    }
}
