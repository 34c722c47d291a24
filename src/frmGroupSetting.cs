using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題10（アプリケーションの設定画面）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// グループ設定画面（グループ名と送信器のグループ）
    /// </summary>
    public class frmGroupSetting : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private PCData m_pc;
        private GroupData m_group;
        private ExTreeNode[] m_terminals;
        #endregion

        #region プロパティ
        /// <summary>
        /// PC設定
        /// </summary>
        public PCData PC
        {
            get
            {
                return m_pc;
            }
            set
            {
                m_pc = value;
            }
        }
        /// <summary>
        /// グループ設定
        /// </summary>
        public GroupData Group
        {
            get
            {
                return m_group;
            }
            set
            {
                m_group = value;
            }
        }
        /// <summary>
        /// 送信器
        /// </summary>
        public ExTreeNode[] Terminals
        {
            set
            {
                m_terminals = value;
            }
        }
        #endregion

        public frmGroupSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 設定後の共通データ
        /// </summary>
        public GlobalData GetData()
        {
            throw new NotImplementedException("課題10（アプリケーションの設定画面）で実装する");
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
            // frmGroupSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 500);
            this.Name = "frmGroupSetting";
            this.Text = "グループ設定";
            this.ResumeLayout(false);

        }
    }
}
