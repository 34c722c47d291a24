using System;
using System.Windows.Forms;
using AnalysisMD.ds;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題7（ビューアーの画面）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// トレンドグラフ軸ラベル（単位一覧）設定画面
    /// </summary>
    public class frmGraphUnit : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private dsLogData.トレンドグラフ単位一覧DataTable m_tbunit;
        private bool m_ischange;
        #endregion

        #region プロパティ
        /// <summary>
        /// トレンドグラフ単位一覧
        /// </summary>
        public dsLogData.トレンドグラフ単位一覧DataTable tbUnit
        {
            get
            {
                return m_tbunit;
            }
            set
            {
                m_tbunit = value;
            }
        }
        /// <summary>
        /// 単位一覧を変更した
        /// </summary>
        public bool IsChange
        {
            get
            {
                return m_ischange;
            }
        }
        #endregion

        public frmGraphUnit()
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
            // frmGraphUnit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 450);
            this.Name = "frmGraphUnit";
            this.Text = "トレンドグラフ軸ラベル設定";
            this.ResumeLayout(false);

        }
    }
}
