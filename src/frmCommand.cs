using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題11（デバッグメニュー）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// Modbus出力画面（通信の記録の表示と保存）
    /// </summary>
    public class frmCommand : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        #endregion

        public frmCommand()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 通信の記録を1行追加
        /// </summary>
        public void WrieLine(string text)
        {
        }

        /// <summary>
        /// 通信の記録をファイルに保存
        /// </summary>
        public void SaveText(string filepath)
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
            // frmCommand
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 500);
            this.Name = "frmCommand";
            this.Text = "Modbus出力";
            this.ResumeLayout(false);

        }
    }
}
