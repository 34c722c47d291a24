using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題7（ビューアーの画面）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// 警報履歴画面（最新の警報履歴と、送信器名・期間による検索）
    /// </summary>
    public class frmArarmSummary : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        #endregion

        public frmArarmSummary()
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
            // frmArarmSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 600);
            this.Name = "frmArarmSummary";
            this.Text = "警報履歴";
            this.ResumeLayout(false);

        }
    }
}
