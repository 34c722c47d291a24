using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題10（アプリケーションの設定画面）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// 受信器設定画面
    /// </summary>
    public class frmReceiverSetting : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private TotalFlag m_totalflag;
        private PCData m_pc;
        private ReceiverData m_writereadreceiver;
        #endregion

        #region プロパティ
        /// <summary>
        /// 受信器のフラグ
        /// </summary>
        public TotalFlag TotalFlag
        {
            set
            {
                m_totalflag = value;
            }
        }
        /// <summary>
        /// PC設定
        /// </summary>
        public PCData PC
        {
            set
            {
                m_pc = value;
            }
        }
        /// <summary>
        /// 書き込み・読み込みした受信器設定
        /// </summary>
        public ReceiverData WriteReadReceiver
        {
            get
            {
                return m_writereadreceiver;
            }
        }
        #endregion

        public frmReceiverSetting()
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
            // frmReceiverSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 500);
            this.Name = "frmReceiverSetting";
            this.Text = "受信器設定";
            this.ResumeLayout(false);

        }
    }
}
