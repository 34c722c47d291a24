using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題10（アプリケーションの設定画面）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// 送信器手動登録画面
    /// </summary>
    public class frmManualRegTrn : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private ExTreeNode[] m_notransmitternode;
        private TotalFlag m_flag;
        private bool m_isdebug;
        #endregion

        #region プロパティ
        /// <summary>
        /// 未登録送信器
        /// </summary>
        public ExTreeNode[] p_NoTransmitterNode
        {
            set
            {
                m_notransmitternode = value;
            }
        }
        /// <summary>
        /// 受信器のフラグ
        /// </summary>
        public TotalFlag Flag
        {
            set
            {
                m_flag = value;
            }
        }
        /// <summary>
        /// デバッグメニューから開いた
        /// </summary>
        public bool IsDebug
        {
            set
            {
                m_isdebug = value;
            }
        }
        #endregion

        public frmManualRegTrn()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 検出した送信器数が変わった時の登録可否
        /// </summary>
        public void RegEnable(int terminalcount)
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
            // frmManualRegTrn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 400);
            this.Name = "frmManualRegTrn";
            this.Text = "送信器手動登録";
            this.ResumeLayout(false);

        }
    }
}
