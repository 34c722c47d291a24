using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題11（デバッグメニュー）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// 警報データテキスト画面（警報の内容とメール送信の流れ）
    /// </summary>
    public class frmWarning : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        #endregion

        public frmWarning()
        {
            InitializeComponent();
        }

        /// <summary>
        /// データ欠損メールの送信（true）・送信失敗（false）
        /// </summary>
        public void Inflow(bool isinflow)
        {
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
            // frmWarning
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 450);
            this.Name = "frmWarning";
            this.Text = "警報データテキスト";
            this.ResumeLayout(false);

        }
    }
}
