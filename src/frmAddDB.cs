using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題11（デバッグメニュー）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// 履歴一括追加画面
    /// </summary>
    public class frmAddDB : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        #endregion

        public frmAddDB()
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
            // frmAddDB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(450, 300);
            this.Name = "frmAddDB";
            this.Text = "履歴一括追加";
            this.ResumeLayout(false);

        }
    }
}
