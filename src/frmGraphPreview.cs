using System;
using System.Windows.Forms;
using System.Drawing.Printing;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題7（ビューアーの画面）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// トレンドグラフの印刷プレビュー・印刷画面
    /// </summary>
    public class frmGraphPreview : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private PrintDocument m_pd;
        private DateTime m_dtstart;
        private DateTime m_dtend;
        private GraphData m_graph;
        private bool m_isviewmode;
        private Security m_security;
        private frmGraphDataDisplay m_frmgraphdatadisplay;
        #endregion

        #region プロパティ
        /// <summary>
        /// 印刷ドキュメント
        /// </summary>
        public PrintDocument Pd
        {
            get
            {
                return m_pd;
            }
            set
            {
                m_pd = value;
            }
        }
        /// <summary>
        /// 表示開始日時
        /// </summary>
        public DateTime dtStart
        {
            get
            {
                return m_dtstart;
            }
            set
            {
                m_dtstart = value;
            }
        }
        /// <summary>
        /// 表示終了日時
        /// </summary>
        public DateTime dtEnd
        {
            get
            {
                return m_dtend;
            }
            set
            {
                m_dtend = value;
            }
        }
        /// <summary>
        /// グラフデータ
        /// </summary>
        public GraphData Graph
        {
            get
            {
                return m_graph;
            }
            set
            {
                m_graph = value;
            }
        }
        /// <summary>
        /// ビューモード
        /// </summary>
        public bool p_IsViewMode
        {
            get
            {
                return m_isviewmode;
            }
            set
            {
                m_isviewmode = value;
            }
        }
        /// <summary>
        /// セキュリティ
        /// </summary>
        public Security p_Security
        {
            get
            {
                return m_security;
            }
            set
            {
                m_security = value;
            }
        }
        /// <summary>
        /// データの表示画面
        /// </summary>
        public frmGraphDataDisplay p_GraphDataDisplayForm
        {
            get
            {
                return m_frmgraphdatadisplay;
            }
            set
            {
                m_frmgraphdatadisplay = value;
            }
        }
        #endregion

        public frmGraphPreview()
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
            // frmGraphPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 650);
            this.Name = "frmGraphPreview";
            this.Text = "印刷プレビュー";
            this.ResumeLayout(false);

        }
    }
}
