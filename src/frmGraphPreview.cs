/*
 * Shows a PrintDocument supplied by the caller in a preview control, and lets the user zoom, print
 * it, or open the data window for the graph. Load fills the zoom list and the period label and
 * names the document. When a printer exists, Load also saves the document's current
 * PrintController, hooks QueryPageSettings, and only then hands the document to the preview. On
 * the Mono runtime the hook swaps landscape pages to portrait-shaped paper while previewing.
 * m_isprint turns that swap off during a real print, which also puts the saved controller back.
 * FormClosed detaches the document, removes the hook and restores the controller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// トレンドグラフの印刷プレビュー・印刷画面
    /// トレンドグラフ画面の印刷ドキュメント（グラフ画面をそのまま1ページに描く）をプレビューし、印刷する。
    /// データの表示画面が開いていれば前に出し、無ければ開く。
    /// </summary>
    public class frmGraphPreview : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The print document comes in through Pd. This form attaches a handler and lets the
        /// preview change the document's controller only while the form is open, and FormClosed
        /// undoes both.
        /// </summary>
        private PrintDocument m_pd;
        private DateTime m_dtstart;
        private DateTime m_dtend;
        private GraphData m_graph;
        private bool m_isviewmode;
        private Security m_security;
        /// <summary>
        /// Holds the data window this form opened or was given, so a later click can reuse it
        /// instead of opening a second one.
        /// </summary>
        private frmGraphDataDisplay m_frmgraphdatadisplay;

        private ToolStrip tsPreview;
        private ToolStripButton tsbPrint;
        private ToolStripSeparator tssPrint;
        private ToolStripLabel tslZoom;
        private ToolStripComboBox tscZoom;
        private ToolStripSeparator tssZoom;
        private ToolStripButton tsbDataDisplay;
        private ToolStripSeparator tssClose;
        private ToolStripButton tsbClose;
        private ToolStripLabel tslPeriod;
        private PrintPreviewControl ppcGraph;
        /// <summary>プレビュー前の印刷コントローラー（プレビューが差し替えたものを印刷と閉じる時に戻す）</summary>
        private PrintController m_printcontroller;
        /// <summary>印刷中（プレビューではない）</summary>
        private bool m_isprint = false;
        #endregion

        #region 定数
        /// <summary>表示倍率の選択肢</summary>
        private static readonly string[] ZOOMNAMES = { "全体表示", "50%", "75%", "100%", "150%" };
        /// <summary>
        /// Runs parallel to ZOOMNAMES by index. Entry 0 means fit-to-window, so its value 0 is
        /// never passed to Zoom.
        /// </summary>
        private static readonly double[] ZOOMS = { 0, 0.5, 0.75, 1.0, 1.5 };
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

        #region イベント
        private void frmGraphPreview_Load(object sender, EventArgs e)
        {
            tscZoom.Items.AddRange(ZOOMNAMES);
            // Setting the index here raises tscZoom_SelectedIndexChanged, so the preview starts in
            // AutoZoom.
            tscZoom.SelectedIndex = 0;
            tslPeriod.Text = "表示期間  " + m_dtstart.ToString("yyyy/MM/dd HH:mm") + " ～ " + m_dtend.ToString("yyyy/MM/dd HH:mm");
            if (m_pd != null)
            {
                // The document name is the start and end times, each formatted yyyyMMddHHmm and
                // joined by a hyphen after a fixed prefix.
                m_pd.DocumentName = "トレンドグラフ " + m_dtstart.ToString("yyyyMMddHHmm") + "-" + m_dtend.ToString("yyyyMMddHHmm");
            }
            // プリンターが無いと用紙の大きさが決まらず、プレビューも印刷もできない
            if (PrinterSettings.InstalledPrinters.Count == 0)
            {
                // The preview is never given the document in this case, so the handler and
                // controller below are never set up, and FormClosed's restore steps find
                // m_printcontroller null.
                tsbPrint.Enabled = false;
                m_msg.MessageShowDefault1(this, "プリンターがインストールされていないため、印刷プレビューを表示できません。", "印刷プレビュー",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // This is captured before ppcGraph.Document is assigned, because the preview puts its
            // own controller on the document when it renders pages.
            m_printcontroller = m_pd.PrintController;
            // The hook is attached before the document is assigned, so the very first preview
            // render already gets the page swap.
            m_pd.QueryPageSettings += new QueryPageSettingsEventHandler(Pd_QueryPageSettings);
            ppcGraph.Document = m_pd;
        }

        /// <summary>
        /// Mono のプレビューは用紙の横向きを無視して縦の用紙に描くので、プレビューの間だけ縦横を入れ替えた用紙にする
        /// </summary>
        private void Pd_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
            // The swap applies only on the Mono runtime, only while not printing, and only to
            // landscape pages. Real prints and portrait pages pass through unchanged.
            if (Type.GetType("Mono.Runtime") != null && m_isprint == false && e.PageSettings.Landscape == true)
            {
                // The page settings are cloned so that the document's own settings keep their
                // landscape paper. Only this one page request sees the swapped size.
                PageSettings ps = (PageSettings)e.PageSettings.Clone();
                PaperSize paper = ps.PaperSize;
                // Width and height are exchanged. For example, a 850×1100 paper becomes 1100×850,
                // so a portrait page has the landscape shape.
                ps.PaperSize = new PaperSize(paper.PaperName, paper.Height, paper.Width);
                ps.Landscape = false;
                e.PageSettings = ps;
            }
        }

        /// <summary>
        /// 印刷：プリンターを選んで印刷する（グラフ作成中は印刷しない）
        /// </summary>
        private void tsbPrint_Click(object sender, EventArgs e)
        {
            if (m_pd == null)
            {
                return;
            }
            // The menu form's flag blocks printing while a trend graph is being built; it is
            // checked before any dialog is shown.
            if (p_MenuForm != null && p_MenuForm.p_IsGraphPrint == true)
            {
                m_msg.MessageShowDefault1(this, "トレンドグラフ作成中のため印刷できません。", "印刷プレビュー",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            PrintDialog pd = new PrintDialog();
            // Landscape is set before the dialog, so the dialog and the printed pages both use it.
            m_pd.DefaultPageSettings.Landscape = true;
            pd.Document = m_pd;
            pd.UseEXDialog = true;
            pd.AllowPrintToFile = true;
            try
            {
                if (pd.ShowDialog(this) == DialogResult.OK)
                {
                    // The preview may have left its own controller on the document. Putting back
                    // the one saved in Load sends output to the printer, and
                    // StandardPrintController is the fallback when nothing was saved.
                    m_pd.PrintController = (m_printcontroller != null) ? m_printcontroller : new StandardPrintController();
                    // This flag stops Pd_QueryPageSettings from swapping the paper during the real
                    // print.
                    m_isprint = true;
                    m_pd.Print();
                }
            }
            catch (Exception exc)
            {
                m_debug.DebugLog("frmGraphPreview.tsbPrint_Click", exc);
                m_msg.MessageShowDefault1(this, "印刷できませんでした。\r\n" + exc.Message, "印刷プレビュー",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            finally
            {
                // The flag is reset in finally, whether the user cancelled, printing succeeded or
                // it threw, so later preview renders swap again.
                m_isprint = false;
                pd.Dispose();
            }
        }

        private void tscZoom_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and that case also falls back to
            // fit-to-window.
            if (tscZoom.SelectedIndex <= 0)
            {
                ppcGraph.AutoZoom = true;
            }
            else
            {
                ppcGraph.AutoZoom = false;
                // For example, index 2 ("75%") gives Zoom 0.75.
                ppcGraph.Zoom = ZOOMS[tscZoom.SelectedIndex];
            }
        }

        /// <summary>
        /// データの表示：開いていれば前に出し、無ければグラフのデータで開く
        /// </summary>
        private void tsbDataDisplay_Click(object sender, EventArgs e)
        {
            // An open, visible window is restored from minimized and brought forward instead of
            // opening a duplicate.
            if (m_frmgraphdatadisplay != null && m_frmgraphdatadisplay.IsDisposed == false && m_frmgraphdatadisplay.Visible == true)
            {
                m_frmgraphdatadisplay.WindowState = FormWindowState.Normal;
                m_frmgraphdatadisplay.BringToFront();
                m_frmgraphdatadisplay.Focus();
                return;
            }
            // A window that was closed or hidden is disposed before a new one is made, so only one
            // is held at a time.
            if (m_frmgraphdatadisplay != null)
            {
                m_frmgraphdatadisplay.Dispose();
            }
            m_frmgraphdatadisplay = new frmGraphDataDisplay();
            // The new window is given this form's GraphData reference.
            m_frmgraphdatadisplay.p_Graph = m_graph;
            m_frmgraphdatadisplay.Show();
        }

        private void tsbClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 閉じたプレビューは印刷ドキュメントを外し、印刷コントローラーを戻す（ドキュメントはトレンドグラフ画面のもの）
        /// </summary>
        private void frmGraphPreview_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The document is detached first, so the preview does not render it again while the
            // handler and controller are being undone.
            ppcGraph.Document = null;
            if (m_pd != null)
            {
                // Removing a new delegate instance works because delegates compare equal by target
                // and method.
                m_pd.QueryPageSettings -= new QueryPageSettingsEventHandler(Pd_QueryPageSettings);
            }
            if (m_pd != null && m_printcontroller != null)
            {
                // The controller saved in Load goes back on the document, so the caller's later
                // prints do not go through the preview's controller.
                m_pd.PrintController = m_printcontroller;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// tscZoom is a drop-down list, so only ZOOMNAMES entries can be chosen. Load and
        /// FormClosed are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.tsPreview = new System.Windows.Forms.ToolStrip();
            this.tsbPrint = new System.Windows.Forms.ToolStripButton();
            this.tssPrint = new System.Windows.Forms.ToolStripSeparator();
            this.tslZoom = new System.Windows.Forms.ToolStripLabel();
            this.tscZoom = new System.Windows.Forms.ToolStripComboBox();
            this.tssZoom = new System.Windows.Forms.ToolStripSeparator();
            this.tsbDataDisplay = new System.Windows.Forms.ToolStripButton();
            this.tssClose = new System.Windows.Forms.ToolStripSeparator();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.tslPeriod = new System.Windows.Forms.ToolStripLabel();
            this.ppcGraph = new System.Windows.Forms.PrintPreviewControl();
            this.tsPreview.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsPreview
            // 
            this.tsPreview.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbPrint,
            this.tssPrint,
            this.tslZoom,
            this.tscZoom,
            this.tssZoom,
            this.tsbDataDisplay,
            this.tssClose,
            this.tsbClose,
            this.tslPeriod});
            this.tsPreview.Location = new System.Drawing.Point(0, 0);
            this.tsPreview.Name = "tsPreview";
            this.tsPreview.Size = new System.Drawing.Size(900, 25);
            this.tsPreview.TabIndex = 0;
            // 
            // tsbPrint
            // 
            this.tsbPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbPrint.Name = "tsbPrint";
            this.tsbPrint.Text = "印刷(&P)";
            this.tsbPrint.Click += new System.EventHandler(this.tsbPrint_Click);
            // 
            // tslZoom
            // 
            this.tslZoom.Name = "tslZoom";
            this.tslZoom.Text = "表示倍率";
            // 
            // tscZoom
            // 
            this.tscZoom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscZoom.Name = "tscZoom";
            this.tscZoom.Size = new System.Drawing.Size(90, 25);
            this.tscZoom.SelectedIndexChanged += new System.EventHandler(this.tscZoom_SelectedIndexChanged);
            // 
            // tsbDataDisplay
            // 
            this.tsbDataDisplay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbDataDisplay.Name = "tsbDataDisplay";
            this.tsbDataDisplay.Text = "データの表示(&T)";
            this.tsbDataDisplay.Click += new System.EventHandler(this.tsbDataDisplay_Click);
            // 
            // tsbClose
            // 
            this.tsbClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Text = "閉じる(&C)";
            this.tsbClose.Click += new System.EventHandler(this.tsbClose_Click);
            // 
            // tslPeriod
            // 
            this.tslPeriod.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tslPeriod.Name = "tslPeriod";
            this.tslPeriod.Text = "表示期間";
            // 
            // ppcGraph
            // 
            this.ppcGraph.AutoZoom = true;
            this.ppcGraph.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.ppcGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ppcGraph.Location = new System.Drawing.Point(0, 25);
            this.ppcGraph.Name = "ppcGraph";
            this.ppcGraph.Size = new System.Drawing.Size(900, 625);
            this.ppcGraph.TabIndex = 1;
            this.ppcGraph.UseAntiAlias = true;
            // 
            // frmGraphPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 650);
            this.Controls.Add(this.ppcGraph);
            this.Controls.Add(this.tsPreview);
            this.Name = "frmGraphPreview";
            this.Text = "印刷プレビュー";
            this.Load += new System.EventHandler(this.frmGraphPreview_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmGraphPreview_FormClosed);
            this.tsPreview.ResumeLayout(false);
            this.tsPreview.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
