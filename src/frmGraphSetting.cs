using System;
using System.Windows.Forms;
using AnalysisMD.ds;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題7（ビューアーの画面）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// トレンドグラフ設定画面（送信器・チャンネル・期間・レンジ・基準線）
    /// </summary>
    public class frmGraphSetting : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private bool[] m_ischeck = new bool[0];
        private bool m_isappmode = true;
        private dsLogData.送信器設定DataTable m_table;
        private dsLogData.送信器単位一覧DataTable m_tbtrunit;
        private dsLogData.トレンドグラフ単位一覧DataTable m_tbunit;
        private GraphData m_graph;
        #endregion

        #region プロパティ
        /// <summary>
        /// 送信器の選択状態
        /// </summary>
        public bool[] IsCheck
        {
            get
            {
                return m_ischeck;
            }
            set
            {
                m_ischeck = value;
            }
        }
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
        /// <summary>
        /// 送信器設定
        /// </summary>
        public dsLogData.送信器設定DataTable table
        {
            get
            {
                return m_table;
            }
            set
            {
                m_table = value;
            }
        }
        /// <summary>
        /// 送信器単位一覧
        /// </summary>
        public dsLogData.送信器単位一覧DataTable tbtrunit
        {
            get
            {
                return m_tbtrunit;
            }
            set
            {
                m_tbtrunit = value;
            }
        }
        /// <summary>
        /// トレンドグラフ単位一覧
        /// </summary>
        public dsLogData.トレンドグラフ単位一覧DataTable tbunit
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
        #endregion

        public frmGraphSetting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 設定後の共通データ
        /// </summary>
        public GlobalData GetData()
        {
            throw new NotImplementedException("課題7（ビューアーの画面）で実装する");
        }

        /// <summary>
        /// 選択した送信器
        /// </summary>
        public ExTreeNode[] Terminals()
        {
            throw new NotImplementedException("課題7（ビューアーの画面）で実装する");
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
            // frmGraphSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Name = "frmGraphSetting";
            this.Text = "トレンドグラフ設定";
            this.ResumeLayout(false);

        }
    }
}
