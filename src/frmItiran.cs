using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題7（ビューアーの画面）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// 一覧画面（送信器ごとの最新値・警報・電波・電池の一覧）
    /// </summary>
    public class frmItiran : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private bool m_isappmode = true;
        #endregion

        #region プロパティ
        /// <summary>
        /// アプリモード（false：ビューアー）
        /// </summary>
        public bool IsAppMode
        {
            get
            {
                return m_isappmode;
            }
            set
            {
                m_isappmode = value;
            }
        }
        #endregion

        public frmItiran()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 一覧データの更新
        /// </summary>
        public void UpdateDateData(bool isterminalcount)
        {
        }

        /// <summary>
        /// 一覧の状態（フラグ）の更新
        /// </summary>
        public void UpdateDateFlag()
        {
        }

        /// <summary>
        /// 接続中・通信エラーの表示
        /// </summary>
        public void ItiranAnime()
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
            // frmItiran
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 600);
            this.Name = "frmItiran";
            this.Text = "一覧";
            this.ResumeLayout(false);

        }
    }
}
