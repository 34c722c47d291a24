using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題9（アプリケーションのデータ画面）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// 収録データファイルの分割画面
    /// </summary>
    public class frmExport : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        #endregion

        public frmExport()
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
            // frmExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 500);
            this.Name = "frmExport";
            this.Text = "収録データファイルの分割";
            this.ResumeLayout(false);

        }
    }
}
