using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題11（デバッグメニュー）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// 通信トリガ監視画面（トリガと送信器の状態）
    /// </summary>
    public class frmTriggerWatch : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        #endregion

        public frmTriggerWatch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// フラグの表示更新
        /// </summary>
        public void FlagWatch()
        {
        }

        /// <summary>
        /// トリガの記録を追加
        /// </summary>
        public void TriggerText(string text)
        {
        }

        /// <summary>
        /// 送信器の状態を表示
        /// </summary>
        public void TerminalStatusText(string text)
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
            // frmTriggerWatch
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 500);
            this.Name = "frmTriggerWatch";
            this.Text = "通信トリガ監視";
            this.ResumeLayout(false);

        }
    }
}
