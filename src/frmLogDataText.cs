using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題11（デバッグメニュー）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// 収録データテキスト画面（収集した収録データの出力）
    /// </summary>
    public class frmLogDataText : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Label lblStatus;
        public System.Windows.Forms.ProgressBar proglog;
        #endregion

        public frmLogDataText()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 画面の状態の切り替え
        /// </summary>
        public void ControlStatus(int index)
        {
        }

        /// <summary>
        /// 収録データのテキスト出力
        /// </summary>
        public void LogDataTextWrite(BufferData.LogData logdata, ProgressBar prog)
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
            this.lblStatus = new System.Windows.Forms.Label();
            this.proglog = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(12, 12);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(676, 20);
            this.lblStatus.TabIndex = 0;
            // 
            // proglog
            // 
            this.proglog.Location = new System.Drawing.Point(12, 40);
            this.proglog.Name = "proglog";
            this.proglog.Size = new System.Drawing.Size(676, 20);
            this.proglog.TabIndex = 1;
            // 
            // frmLogDataText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 500);
            this.Controls.Add(this.proglog);
            this.Controls.Add(this.lblStatus);
            this.Name = "frmLogDataText";
            this.Text = "収録データテキスト";
            this.ResumeLayout(false);

        }
    }
}
