using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題11（デバッグメニュー）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// 受信器モニタリングログ画面
    /// </summary>
    public class frmMonitoringLog : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        #endregion

        public frmMonitoringLog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// モニタリングデータの追加
        /// </summary>
        public void UpdateMonitor(BufferData.MonitorData monitor, int index, bool istimeout)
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
            // frmMonitoringLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 500);
            this.Name = "frmMonitoringLog";
            this.Text = "受信器モニタリングログ";
            this.ResumeLayout(false);

        }
    }
}
