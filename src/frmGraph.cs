/*
 * Draws a trend graph of logged channel values for the transmitters picked in a settings dialog,
 * with a summary grid of one column per channel, plus zoom, scroll, undo, printing and an
 * encrypted export. A draw starts in GraphView, which raises p_MenuForm.p_IsGraphPrint and runs
 * GraphDisplay on a background thread. GraphDisplay reads rows through LogDataRead, fills the grid
 * with GraphDataGridViewSet and thins points into m_graphs with GraphDataSet, posting each control
 * update back to the UI thread with BeginInvoke. picTrendGraph_Paint then draws from m_graphs and
 * the range fields that GraphDataInit sets. Dragging a rectangle zooms by rerunning GraphDataSet
 * on the UI thread, and scrolling shifts the dates and rereads through GraphView; both push the
 * prior state onto the three parallel m_argraphListex stacks that undo pops. Callers that need a
 * finished draw pump messages until p_IsGraphPrint clears.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Data;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Imaging;
using AnalysisMD.ctl;
using System.Reflection;

namespace AnalysisMD
{
    public partial class frmGraph : AnalysisMD.ctl.ChildForm
    {
        #region プロパティ宣言
        /// <summary>ビューモードプロパティ</summary>
        public bool p_IsViewMode { get { return m_isViewMode; } set { m_isViewMode = value; } }
        /// <summary>アプリモードプロパティ</summary>
        public bool IsAppMode { get { return m_isappmode; } set { m_isappmode = value; } }
        /// <summary>グラフデータプロパティ</summary>
        public GraphData p_Graph { get { return m_graph; } set { m_graph = value; } }
        /// <summary>
        /// Handed to every print preview form created by the preview menu handler, so the preview
        /// gets the same security settings as this form.
        /// </summary>
        public Security p_Security { get { return m_Security; } set { m_Security = value; } }
        
        /// <summary>
        /// 各プレビュー画面
        /// </summary>
        public frmGraphPreview PreviewForm { set { m_frmpreview = value; } get { return m_frmpreview; } }
        #endregion

        #region 定数
        /// <summary>グラフ描画領域 両縦軸を考慮したグラフ領域</summary>
        private const int GRAPHOFFSET = 5;
        /// <summary>グラフ描画領域上</summary>
        private const int GRAPHTOP = 0;
        /// <summary>グラフ描画領域下</summary>
        private const int GRAPHBOTTOM = 45;
        /// <summary>グラフ描画領域左</summary>
        private const int GRAPHLEFT = 50;
        /// <summary>グラフ描画領域右</summary>
        private const int GRAPHRIGHT = 50;

        private const int MAXTRANSMITTERNUM = 10;
        /// <summary>
        /// Per-channel cap on values read from the database. When LogDataRead reaches it for a
        /// transmitter it stops reading that transmitter's rows and sets the overflow flag, and
        /// GraphDisplay then shows the 45,000-value message.
        /// </summary>
        private const int MAXDATANUM = 45000;
        private const int MAXXLINENUM = 10;
        private const int MAXYLINENUM = 5;
        #endregion

        #region グラフステータス定数
        /// <summary>データ収集中 グラフを描画ボタン押下時</summary>
        private const int DATAREAD = 3;
        /// <summary>グラフ描画中止</summary>
        private const int CANCEL = 4;
        /// <summary>グラフ描画中</summary>
        private const int GRAPH = 5;
        /// <summary>グラフ処理完了</summary>
        private const int COMPLETE = 6;
        #endregion

        #region 変数
        /// <summary>
        /// Number of vertical grid divisions across the time axis. GraphDataInit recomputes it for
        /// each range: 10 for spans of ten minutes or more, otherwise the span in whole minutes.
        /// LineGraph, XScaleText and the scroll step all divide by it.
        /// </summary>
        private int m_xlinenum = 10;
        /// <summary>
        /// Number of horizontal grid divisions, from 1 to 5. YLineJufge sets it from the axis
        /// range. A value of 1 or less also blocks starting a zoom drag in picTrendGraph_MouseDown.
        /// </summary>
        private int m_ylinenum = 5;
        /// <summary>グラフデータ</summary>
        private GraphData m_graph = new GraphData();
        /// <summary>
        /// Copy of the settings taken right after a draw started from the settings dialog. 元に戻す
        /// restores it, and 前に戻る falls back to it when the undo stack becomes empty.
        /// </summary>
        private GraphData m_graphBackUp = new GraphData();

        /// <summary>収録開始日時</summary>
        private DateTime m_dtstart;
        /// <summary>収録終了日時</summary>
        private DateTime m_dtend;

        /// <summary>
        /// Thinned drawing points indexed as [transmitter][channel][point], built by GraphDataSet
        /// and read by LineGraph. Values are stored as text, so LineGraph spots excluded codes by
        /// string comparison.
        /// </summary>
        private DrawGraphData[][][] m_graphs = new DrawGraphData[0][][];
        /// <summary>データ総数</summary>
        private int m_xmax;

        /// <summary>測定種1の最小値</summary>
        private float m_ymin1;

        /// <summary>測定種1の最大値</summary>
        private float m_ymax1;

        /// <summary>測定種2の最小値</summary>
        private float m_ymin2;

        /// <summary>測定種2の最大値</summary>
        private float m_ymax2;

        /// <summary>
        /// Per-column visibility flags taken from the check boxes in grid row 0. Column order
        /// matches the channel order LineGraph walks with its p counter, so index p of this array
        /// turns series p on or off.
        /// </summary>
        private bool[] m_displayEnable = new bool[0];
        /// <summary>LogDataDbインスタンス</summary>
        private LogDataDb m_log = new LogDataDb();

        /// <summary>
        /// Transmitters whose channels are currently graphed. GraphDisplay takes them from the
        /// graph data, and then GraphDataSet replaces them with copies whose channel statistics
        /// cover only the displayed window.
        /// </summary>
        private TransmitterData[] m_transmitter;
        /// <summary>
        /// Shallow array copy of m_transmitter taken with m_graphBackUp; 元に戻す restores
        /// m_transmitter from it.
        /// </summary>
        private TransmitterData[] m_transmitterCopy;
        /// <summary>
        /// Check state passed into the settings dialog and read back from it after OK, so the
        /// dialog reopens with the previous choices.
        /// </summary>
        private bool[] m_isCheck = new bool[0];

        /// <summary>
        /// Terminals returned by the settings dialog; LogDataRead queries the database once for
        /// each of them.
        /// </summary>
        private ExTreeNode[] m_graphterminals;

        private string m_ReciverName = string.Empty;
        
        /// <summary>
        /// When false, the axis label menu is hidden on load, and the value is passed on to the
        /// settings dialog.
        /// </summary>
        private bool m_isappmode = true;

        /// <summary>
        /// Becomes true only at the end of a complete GraphDataSet run. While false, LineGraph
        /// draws bare axes and grid, XScaleText draws no time labels, and a zoom drag cannot start.
        /// </summary>
        private bool m_isDrawGraph = false;

        /// <summary>グラフ描画終了フラグ</summary>
        private bool m_drawend = false;

        private Security m_Security = new Security();

        private frmGraphPreview m_frmpreview = new frmGraphPreview();

        private frmGraphDataDisplay m_frmGraphDataDisplay = new frmGraphDataDisplay();

        /// <summary>
        /// Date range and y limits of what is currently on screen. GraphDisplay sets it after each
        /// draw, and GraphExpansion narrows it. Scrolling shifts from its dates, and the undo stack
        /// stores snapshots of it.
        /// </summary>
        private GraphData m_graphExpansion = new GraphData();
        /// <summary>
        /// Three parallel undo stacks that are always pushed and popped together: [0] holds
        /// GraphData snapshots, [1] holds transmitter arrays, and [2] holds true for a zoom entry
        /// and false for a scroll entry. Scrolling reads the top of [2] to decide which range to
        /// save.
        /// </summary>
        private ArrayList[] m_argraphListex = new ArrayList[3];
        private ArrayList m_argraphList = new ArrayList();
        /// <summary>
        /// y division count saved before the latest zoom. 前に戻る restores it, and it holds only one
        /// level rather than one value per stack entry.
        /// </summary>
        private int m_beforeylinenum = 5;

        /// <summary>
        /// True while a zoom, undo or reset recomputes on the UI thread; FormClosing refuses to
        /// close during that time.
        /// </summary>
        private bool m_isGraphExpansion = false;
        private bool m_isViewMode = false;

        /// <summary>
        /// True between a valid left-button press inside the plot area and the mouse-up. While it
        /// is set, Paint draws the selection rectangle.
        /// </summary>
        private bool m_isMouseDown = false;
        /// <summary>
        /// Drag corners in picTrendGraph pixel coordinates. MouseMove clamps the new corner to the
        /// plot area, and GraphExpansion converts both corners to a time range and value ranges.
        /// </summary>
        private PointF m_OldPoint = new PointF();
        private PointF m_NewPoint = new PointF();

        /// <summary>
        /// Set while a scroll is reloading data. It blocks a second scroll, and it makes
        /// LogDataRead return empty transmitter columns instead of failing when the shifted period
        /// has no rows.
        /// </summary>
        private bool m_isleftright = false;
        /// <summary>
        /// One grid division of time, used as the scroll step; see RightScroll for how it is
        /// derived.
        /// </summary>
        private TimeSpan m_interval = new TimeSpan();
        #endregion 

        #region コンストラクタ
        public frmGraph()
        {
            InitializeComponent();
        }
        #endregion 

        #region イベント

        /// <summary>
        /// Prepares state before the form is shown. It turns on all group flags in m_data, creates
        /// the undo stacks, and in normal mode resets m_graph to no units, auto range and no
        /// reference lines.
        /// </summary>
        private void frmGraph_Load(object sender, EventArgs e)
        {
            // m_data is later handed to the settings dialog as p_data, so every group flag and
            // both Reg/NoReg flags are set here first.
            m_data.Group.GroupUse1 = true;
            m_data.Group.GroupUse2 = true;
            m_data.Group.GroupUse3 = true;
            m_data.Group.GroupUse4 = true;
            m_data.Group.GroupUse5 = true;
            m_data.Group.GroupUse6 = true;
            m_data.Group.Reg = true;
            m_data.Group.NoReg = true;
            // All three stacks must exist before any zoom or scroll pushes onto them, and they are
            // pushed in lockstep.
            m_argraphListex[0] = new ArrayList();
            m_argraphListex[1] = new ArrayList();
            m_argraphListex[2] = new ArrayList();

            // File and the data display menu stay disabled until a draw succeeds and
            // MenuEnable(true) runs.
            this.ファイルToolStripMenuItem.Enabled = false;
            this.トレンドグラフデータの表示ToolStripMenuItem.Enabled = false;

            // "設定無し" is the exact string that LineGraph, GraphDisplay and the grid code compare
            // against to decide that an axis has no unit, so the defaults must use it verbatim.
            if(m_isViewMode == false)
            {
                    m_graph.Measurement1 = "設定無し";
                    m_graph.Measurement2 = "設定無し";
                    m_graph.Decimal1 = 0;
                    m_graph.Decimal2 = 0;
                    m_graph.AutoRange1 = true;
                    m_graph.Max1 = 0;
                    m_graph.Min1 = 0;
                    m_graph.AutoRange2 = true;
                    m_graph.Max2 = 0;
                    m_graph.Min2 = 0;
                    m_graph.IsStandardLineStart1 = false;
                    m_graph.IsStandardLineStart2 = false;
                    m_graph.StandardLineStart1_1 = 0;
                    m_graph.StandardLineStart1_2 = 0;
                    m_graph.StandardLineStart2_1 = 0;
                    m_graph.StandardLineStart2_2 = 0;
                    m_graph.IsFirst = true;
            }
            else
            {
                // In view mode the graph data is already loaded, so only its file name is appended
                // to the title.
                this.Text = this.Text + "  " + m_graph.FileName;
            }

            if (m_isappmode == false)
            {
                トレンドグラフ軸ラベル設定EToolStripMenuItem.Visible = false;
            }
        }

        /// <summary>
        /// Normal mode opens the settings dialog at once. View mode draws the preloaded data, waits
        /// for the draw to finish, and then opens the print preview, which closes this form when it
        /// is dismissed.
        /// </summary>
        private void frmGraph_Shown(object sender, EventArgs e)
        {
            //新たに描画する前にPictureBoxの描画内容をなくす
            picTrendGraph.Refresh();
            pnGraph.Refresh();
            if (m_isViewMode == false)
            {
                トレンドグラフ設定ToolStripMenuItem_Click(sender, e);
            }
            else
            {
                GraphView();

                // GraphDisplay clears p_IsGraphPrint inside a BeginInvoke callback that runs on
                // this UI thread. Without DoEvents the callback could never run and this loop
                // would never end.
                while (p_MenuForm.p_IsGraphPrint)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                //新たに描画する前にPictureBoxの描画内容をなくす
                picTrendGraph.Refresh();
                pnGraph.Refresh();
                
                // The refreshed panels must hold the finished graph before the preview is created,
                // because printing copies pnPrint into a bitmap.
                印刷プレビューoolStripMenuItem_Click(sender, e);
                設定ToolStripMenuItem.Enabled = false;
            }
        }

        private void frmGraph_Activated(object sender, EventArgs e)
        {
            // In view mode the form is hidden whenever it activates, so only the preview window
            // opened from Shown is left on screen.
            if (m_isViewMode == true)
            {
                this.Hide();
            }        
        }

        /// <summary>
        /// Cancels closing while a background draw is running or while a zoom or undo is
        /// recomputing. Otherwise it closes a visible data display window or print preview together
        /// with this form.
        /// </summary>
        private void frmGraph_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (p_MenuForm.p_IsGraphPrint == true)
            {
                e.Cancel = true;
                return;
            }

            if (m_isGraphExpansion == true)
            {
                e.Cancel = true;
                return;
            }

            // When the data display window is open, it is closed, the preview object is disposed,
            // and the method returns without checking the preview's own visibility.
            if (m_frmGraphDataDisplay.Visible == true)
            {
                m_frmGraphDataDisplay.Close();
                m_frmpreview.Dispose();
                return;
            }

            if (m_frmpreview.Visible == true)
            {
                m_frmpreview.Close();
                m_frmpreview.Dispose();
            }
        }

        private void frmGraph_FormClosed(object sender, FormClosedEventArgs e)
        {
            // GraphDataGridViewSet and GraphDataSet check m_drawend inside their loops, so setting
            // it stops work on controls that are closing.
            m_drawend = true;
        }
        #endregion 

        #region メニューイベント

        /// <summary>
        /// Loads the stored graph settings, shows the settings dialog, and on OK takes the chosen
        /// terminals, draws synchronously by waiting on the busy flag, and snapshots the result as
        /// the reset point.
        /// </summary>
        private void トレンドグラフ設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmGraphSetting fgs = new frmGraphSetting();
            // With no transmitter rows there is nothing to pick, so the settings menu is disabled
            // for the rest of the form's life.
            if (m_data.PC.TbTrn.Rows.Count <= 0)
            {
                this.設定ToolStripMenuItem.Enabled = false;
                m_msg.MessageShow(Message.Select.GraphNg3);
                return;
            }
            string sql = string.Empty;
            LogDataDb ldd = new LogDataDb();

            ldd.InstanceName = m_data.Instance;
            ldd.DBTimeOut = m_data.PC.DBTimeOut;
            ldd.Graph = m_graph;
            sql = ldd.ReadGraphData();
            // ReadGraphData returns an empty string on success and error text on failure; on
            // failure the dialog is not shown.
            if (sql != string.Empty)
            {
                m_msg.MessageShowDefault1(this, "トレンドグラフ設定データがサーバーから取得できませんでした。\r\n" + sql, "トレンドグラフ",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            fgs.IsCheck = m_isCheck;
            fgs.IsAppMode = m_isappmode;
            fgs.table = m_data.PC.TbTrn;
            fgs.tbtrunit = m_data.PC.TbTrUnit;
            fgs.tbunit = m_data.PC.TbUnit;
            fgs.Graph = m_graph;
            fgs.p_data = m_data;
            DialogResult result = fgs.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                m_data = fgs.GetData();
                m_isCheck = fgs.IsCheck;
                m_graphterminals = fgs.Terminals();

                // With auto range on, the old limits are zeroed so that LogDataRead computes new
                // ones from the data just read; if no limits are computed, GraphDataInit treats
                // equal limits as a range starting at 0.
                if (m_graph.AutoRange1 == true)
                {
                    m_graph.Max1 = 0;
                    m_graph.Min1 = 0;
                }

                if (m_graph.AutoRange2 == true)
                {
                    m_graph.Max2 = 0;
                    m_graph.Min2 = 0;
                }

                // GraphView only starts the worker thread, so the loop below is what keeps the
                // snapshot from being taken before the draw ends.
                GraphView();

                while (p_MenuForm.p_IsGraphPrint)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }

                // m_transmitter is null only when no draw has ever reached GraphDisplay's success
                // path. The snapshot pairs the settings with the windowed transmitters that 元に戻す
                // restores.
                if (m_transmitter != null)
                {
                    m_graphBackUp = m_graph.Clone();
                    m_transmitterCopy = (TransmitterData[])m_transmitter.Clone();
                }

                // A fresh draw disables undo and reset; only a later zoom or scroll enables them
                // again.
                前に戻るToolStripMenuItem.Enabled = false;
                元に戻すToolStripMenuItem.Enabled = false;
                picTrendGraph.Refresh();
                pnGraph.Refresh();
                this.Focus();
            }
        }

        private void トレンドグラフ単位設定EToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmGraphUnit fgu = new frmGraphUnit();
            fgu.tbUnit = m_data.PC.TbUnit;
            fgu.ShowDialog();
            // The unit table is copied back only when the dialog reports a change; otherwise
            // m_data keeps its table.
            if (fgu.IsChange == true)
            {
                m_data.PC.TbUnit = fgu.tbUnit;
            }
            fgu.Dispose();
        }

        /// <summary>
        /// Brings forward whichever data display window is already open, the preview's first and
        /// then this form's. Otherwise it disposes the old window and opens a new one bound to the
        /// current m_graph.
        /// </summary>
        private void トレンドグラフデータの表示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_frmpreview.Visible == true && m_frmpreview.p_GraphDataDisplayForm.Visible == true)
            {
                m_frmpreview.p_GraphDataDisplayForm.Focus();
                m_frmpreview.p_GraphDataDisplayForm.WindowState = FormWindowState.Normal;
            }
            else if (m_frmGraphDataDisplay.Visible == true)
            {
                m_frmGraphDataDisplay.Focus();
                m_frmGraphDataDisplay.WindowState = FormWindowState.Normal;
            }
            else
            {
                this.トレンドグラフデータの表示ToolStripMenuItem.Enabled = false;
                m_frmGraphDataDisplay.Dispose();
                m_frmGraphDataDisplay = new frmGraphDataDisplay();
                m_frmGraphDataDisplay.p_Graph = this.m_graph;
                m_frmGraphDataDisplay.Show();
                this.トレンドグラフデータの表示ToolStripMenuItem.Enabled = true;
            }
            return;
        }

        #endregion 

        #region グラフの作成
        #region メインスレッド

        /// <summary>
        /// Locks the picture box, the grid, the parent's import/export menu and this form's menus,
        /// sets the shared busy flag, and starts GraphDisplay. Every exit of GraphDisplay posts a
        /// callback that clears the flag again.
        /// </summary>
        private void GraphView()
        {
            picTrendGraph.Enabled = false;
            dgvgraph.Enabled = false;
            p_MenuForm.p_IsGraphPrint = true;
            p_MenuForm.ImportExportMenuDisable();
            MenuEnable(false);
            Thread t = new Thread(GraphDisplay);
            // A background thread does not keep the process alive after the main window closes.
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// Worker-thread body of a draw. Progress runs 0 to 3 across reading, grid building and
        /// drawing. Every control change is posted with BeginInvoke, while GraphDataSet and the
        /// range fields run directly on this thread.
        /// </summary>
        private void GraphDisplay()
        {
            // The same GraphData object as m_graph, not a copy, so the transmitter data and
            // auto-range limits that LogDataRead writes land in m_graph.
            GraphData _graph = m_graph;
            // Drops the previous points before anything is read.
            m_graphs = new DrawGraphData[][][] {};

            bool _isoverflow = false;
            bool _isread = false;
            string _strErrMsg = string.Empty;

            GraphStatus(DATAREAD);
            try
            {
                //programBarに取得プロセス最大数をセット
                this.BeginInvoke((MethodInvoker)(() =>
                    {
                        progGraph.Minimum = 0;
                        progGraph.Maximum = 3;
                        progGraph.Value = 0;
                    }));

                if (!m_isViewMode)
                {
                    // While the parent is saving log data in the background, the draw is abandoned
                    // and every control and menu the draw locked is unlocked again.
                    if (p_MenuForm.p_MDBopr.IsBackGroundSaveLogData)
                    {
                        this.BeginInvoke((MethodInvoker)(() =>
                        {
                            m_msg.MessageShowDefault1(this, "収録データのデータベース使用中のためトレンドグラフ表示できません。", "トレンドグラフ設定",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            GraphStatus(CANCEL);
                            picTrendGraph.Enabled = true;
                            dgvgraph.Enabled = true;
                            p_MenuForm.p_IsGraphPrint = false;
                            p_MenuForm.ImportExportMenuEnable();
                            設定ToolStripMenuItem.Enabled = true;
                        }));
                        return;
                    }
                   _isread = LogDataRead(_graph.StartDate, _graph.EndDate, m_graphterminals, _graph, ref _isoverflow, ref _strErrMsg);
                }
                else
                {
                   // View mode does no database read, so m_graph must already hold the transmitter
                   // data that GetTransmitterData returns further down.
                   _isread = true;
                }

                this.BeginInvoke((MethodInvoker)(() =>
                {
                    progGraph.Value = 2;
                }));

                // Grid building is posted to the UI thread inside GraphDataGridViewSet, so this
                // call returns before the columns exist.
                if (_isread)
                {
                    GraphDataGridViewSet(_graph);
                
                    this.BeginInvoke((MethodInvoker)(() =>
                    {
                        progGraph.Value = 3;
                    }));
                    Application.DoEvents();
                    Thread.Sleep(700);
                }
                else
                {
                    // On a failed read the grid is emptied, the File and 表示 menus stay off, and
                    // m_isDrawGraph is cleared, so Paint shows only empty axes with the unit
                    // labels reset.
                    this.BeginInvoke((MethodInvoker)(() =>
                        {
                            GraphStatus(CANCEL);
                            dgvgraph.Columns.Clear();
                            dgvgraph.Rows.Clear();

                            // Empty error text means the read worked but no transmitter had data,
                            // which gets the generic message; otherwise the database error text is
                            // shown.
                            if (_strErrMsg == string.Empty)
                            {
                                m_msg.MessageShow(Message.Select.GraphNg3);
                            }
                            else
                            {
                                m_msg.MessageShowDefault1(this, _strErrMsg, "トレンドグラフ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }                            
                            picTrendGraph.Enabled = true;
                            dgvgraph.Enabled = true;
                            p_MenuForm.p_IsGraphPrint = false;
                            this.ファイルToolStripMenuItem.Enabled = false;
                            this.表示ToolStripMenuItem.Enabled = false;
                            if (m_isViewMode != true)
                            {
                                this.設定ToolStripMenuItem.Enabled = true;
                            }
                            p_MenuForm.ImportExportMenuEnable();
                            m_isDrawGraph = false;
                            lblUnit1.Text = "単位";
                            lblUnit2.Text = "単位";
                            pnGraph.Refresh();
                        }));
                    return;
                }

                // Only valid after LogDataRead stored the transmitters with SetTransmitterData, or
                // after view mode loaded them.
                m_transmitter = _graph.GetTransmitterData();
                this.BeginInvoke((MethodInvoker)(() =>
                {
                    // An axis with a unit shows it in brackets; an unset axis gets an empty label.
                    if (_graph.Measurement1 != "設定無し")
                    {
                        lblUnit1.Text = "[" + _graph.Measurement1 + "]";
                    }
                    else
                    {
                        lblUnit1.Text = string.Empty;
                    }

                    if (_graph.Measurement2 != "設定無し")
                    {
                        lblUnit2.Text = "[" + _graph.Measurement2 + "]";
                    }
                    else
                    {
                        lblUnit2.Text = string.Empty;
                    }
                }));
                // The division count and limits are reset here; GraphDataInit, called from
                // GraphDataSet, reloads the limits from the graph.
                m_ylinenum = 5;
                m_ymax1 = 0;
                m_ymax2 = 0;
                m_ymin1 = 0;
                m_ymin2 = 0;
                //グラフ表示データ保存
                m_graphExpansion = _graph.Clone();

                // m_graphExpansion now holds the just-read range, which zoom and scroll start
                // from. GraphDataSet then thins the points and finally sets m_isDrawGraph.
                GraphDataSet(_graph);

                float max1 = m_ymax1;
                float max2 = m_ymax2;
                float min1 = m_ymin1;
                float min2 = m_ymin2;

                short mad1 = (short)m_graph.Decimal1;
                short mad2 = (short)m_graph.Decimal2;

                // Grid divisions follow axis 1 unless its range is flat after GraphDataInit, in
                // which case axis 2 decides.
                if (max1 != min1)
                {
                    YLineJufge(max1, min1, mad1);
                }
                else
                {
                    YLineJufge(max2, min2, mad2);
                }

                Application.DoEvents();
                Thread.Sleep(700);

                GraphStatus(COMPLETE);

                this.BeginInvoke((MethodInvoker)(() =>
                    {
                        picTrendGraph.Enabled = true;
                        dgvgraph.Enabled = true;
                        pnGraph.Refresh();

                        // The overflow message waits until the graph is drawn, so the user sees
                        // the partial data behind it.
                        if (_isoverflow == true)
                        {
                            m_msg.MessageShowDefault1(this, "45,000データを超えている収録データは表示できませんでした。", "トレンドグラフ",
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        p_MenuForm.p_IsGraphPrint = false;
                        p_MenuForm.ImportExportMenuEnable();
                        // In view mode the menus stay locked, because the form exists only to feed
                        // the preview.
                        if (m_isViewMode != true)
                        {
                            MenuEnable(true);
                        }
                    }));
            }
            catch (Exception ex)
            {
                // Errors are logged and the controls are unlocked, but the status label keeps its
                // last text.
                m_debug.DebugLog(ex);
                this.BeginInvoke((MethodInvoker)(() =>
                {
                    picTrendGraph.Enabled = true;
                    dgvgraph.Enabled = true;
                    p_MenuForm.p_IsGraphPrint = false;
                    p_MenuForm.ImportExportMenuEnable();
                    if (m_isViewMode != true)
                    {
                        設定ToolStripMenuItem.Enabled = true;
                    }
                }));
            }
        }
        #endregion

        #region ProgramBar
        /// <summary>
        /// BackgroundWorker body. It sleeps the given milliseconds 100 times, reports 1 to 100
        /// percent with a message, and returns 100 times the sleep as its result. For example, an
        /// argument of 20 gives about 2 seconds and a result of 2000.
        /// </summary>
        private void ProgressDialog_DoWork(object sender, DoWorkEventArgs e)
        {
            // 引数からbackgroundWorkerRefのインスタンスが格納される
            BackgroundWorker worker = sender as BackgroundWorker;

            //Argumentにはint値が格納されているのでキャスト
            int sleeptime = (int)e.Argument;

            // Cancellation is checked before each step, so a cancel request ends within one sleep
            // interval.
            for (int i = 1; i <= 100; i++)
            {
                // キャンセルの場合
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // 指定時間停止することで時間のかかる処理を表現
                Thread.Sleep(sleeptime);

                // ここで設定した値がProgressChangedイベントのe.ProgressPercentageで受け取れる。
                worker.ReportProgress(i, i.ToString() + "% 終了しました");
            }
            e.Result = sleeptime * 100;
        }
        #endregion
        #endregion

        #region DataGridViewイベント
        /// <summary>
        /// A check box edit is otherwise committed only when the cell loses focus. Committing on
        /// the dirty-state change makes CellValueChanged fire as soon as the box is clicked.
        /// </summary>
        private void dgvgraph_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvgraph.CurrentCellAddress.X >= 0 && dgvgraph.IsCurrentCellDirty)
            {
                dgvgraph.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dgvgraph_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only row 0 holds the visibility check boxes. Its column index equals the series
            // index LineGraph uses, so toggling a box repaints without that channel.
            if (e.ColumnIndex != -1 && e.RowIndex == 0)
            {
                m_displayEnable[e.ColumnIndex] = (bool)dgvgraph[e.ColumnIndex, e.RowIndex].Value;
                picTrendGraph.Refresh();
            }
        }

        /// <summary>
        /// Paints column headers so that each transmitter's CH1 header spans its CH2 column. The
        /// transmitter name goes on the top line across both, and each CH label sits at the bottom
        /// in its line color. Data cells and the row-header column keep default painting.
        /// </summary>
        private void dgvgraph_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        { 
            if(e.RowIndex > -1)
            {
                return;
            }

            string[] value = new string[0];
            string[] valu = new string[0];
            bool isvalu = false;
            Color forecolor = new Color();
            Color forecolor1 = new Color();

            Rectangle cellBounds = e.CellBounds;
            Rectangle cellBounds1 = new Rectangle();

            DataGridView dgv = (DataGridView)sender;
            if(e.ColumnIndex >= 0)
            {
                // The last column is marked handled without drawing, because a header is drawn
                // only from a CH1 column together with its right neighbour.
                if(e.ColumnIndex +1 >= dgv.Columns.Count)
                {
                    e.Handled = true;
                    return;
                }

                // Header text is name + "\r\nCH<n>", so splitting on '\n' gives the name (with a
                // trailing '\r') and the CH label.
                value = dgv.Columns[e.ColumnIndex].HeaderText.Split('\n');
                valu = dgv.Columns[e.ColumnIndex + 1].HeaderText.Split('\n');
                forecolor = e.CellStyle.ForeColor;
                forecolor1 = dgv.Columns[e.ColumnIndex +1].HeaderCell.Style.ForeColor;
                // CH2 columns are marked handled and left blank, because the CH1 cell to their
                // left paints across them.
                if(value[1] == "CH1")
                {
                    if(dgv.Columns[e.ColumnIndex + 1].Visible == true)
                    {
                        isvalu = true;
                    }
                    else
                    {
                        isvalu = false;
                    }
                }
                else
                {
                    e.Handled = true;
                    return;
                }
            }
            else
            {
                return;
            }

            // The neighbour's displayed rectangle supplies the width added to the merged header
            // and the offset of the second CH label.
            cellBounds1 = dgvgraph.GetCellDisplayRectangle(e.ColumnIndex + 1,-1, false);

            // When CH2 is hidden, as for transmitter types whose CH1 column was doubled in width,
            // the header covers only this cell.
            if(isvalu == true)
            {
                cellBounds.Width = cellBounds.Width + cellBounds1.Width;
            }

            // The background is filled and outlined one pixel to the left and one pixel shorter
            // than the cell.
            Rectangle r1 = cellBounds;
            r1.X -= 1;
            r1.Height -= 1;
            using (SolidBrush br = new SolidBrush(dgv.ColumnHeadersDefaultCellStyle.BackColor))
            {
                e.Graphics.FillRectangle(br, r1);
                using (Pen p = new Pen(dgv.GridColor, 0.1f))
                {
                    e.Graphics.DrawRectangle(p, r1);
                }
            }

            r1 = cellBounds;
            r1.Y += 2;
            r1.Height = r1.Height - 2;
            // The trailing newline pushes the name into the upper line of the header, leaving the
            // bottom free for the CH labels.
            TextRenderer.DrawText(e.Graphics, value[0] + "\n", e.CellStyle.Font, r1, Color.Black, TextFormatFlags.HorizontalCenter);
            r1 = cellBounds;
            r1.Height -= 4; 

            // When merged, the first label is centred over the left part, then the rectangle is
            // shifted by the neighbour's width for the second label in the neighbour's header
            // color.
            if(isvalu == true)
            {
                r1.Width = r1.Width - cellBounds1.Width;
                TextRenderer.DrawText(e.Graphics, value[1], e.CellStyle.Font, r1, forecolor, TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter);
                r1.X += cellBounds1.Width;
                TextRenderer.DrawText(e.Graphics, valu[1], e.CellStyle.Font, r1, forecolor1, TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter);
            }
            else
            {
                TextRenderer.DrawText(e.Graphics, value[1],
                e.CellStyle.Font, r1, forecolor, TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter);
            }
            e.Handled = true;
        }

        private void dgvgraph_Paint(object sender, PaintEventArgs e)
        {
        }
        #endregion

        #region PictureBoxイベント
        /// <summary>
        /// Draws the graph, then the selection rectangle while a drag is in progress. The corners
        /// are ordered so that x1,y1 is top-left whatever the drag direction; for example, dragging
        /// from (300,200) to (100,50) draws from (100,50) with size 200×150.
        /// </summary>
        private void picTrendGraph_Paint(object sender, PaintEventArgs e)
        {
            //グラフの描画
            LineGraph(e.Graphics);

            if (m_isMouseDown == true)
            {
                float x1 = 0;
                float x2 = 0;
                float y1 = 0;
                float y2 = 0;

                if (m_NewPoint.X >= m_OldPoint.X)
                {
                    x1 = m_OldPoint.X;
                    x2 = m_NewPoint.X;
                }
                else
                {
                    x1 = m_NewPoint.X;
                    x2 = m_OldPoint.X;
                }

                if (m_NewPoint.Y >= m_OldPoint.Y)
                {
                    y1 = m_OldPoint.Y;
                    y2 = m_NewPoint.Y;
                }
                else
                {
                    y1 = m_NewPoint.Y;
                    y2 = m_OldPoint.Y;
                }

                float width = x2 - x1;
                float height = y2 - y1;

                if(width < 0 && height < 0)
                {
                    width = 0;
                    height = 0;
                }

                // The drag corners are raw picture-box pixels, so any transform left on the
                // Graphics object by the graph drawing is cleared before the rectangle is drawn.
                e.Graphics.ResetTransform();
                e.Graphics.DrawRectangle(System.Drawing.Pens.Blue, x1, y1, width, height);
            }
        }
        #endregion

        #region PanelGraphイベント
        /// <summary>
        /// Time labels are drawn on the panel under and around the picture box. View mode adds a
        /// border, which ends up in the printed bitmap.
        /// </summary>
        private void pnGraph_Paint(object sender, PaintEventArgs e)
        {
            if (m_isViewMode == true)
            {
                Pen p1 = new Pen(Color.Black, 0.1f);
                e.Graphics.DrawRectangle(p1, 0, 0, pnGraph.Width - 3, pnGraph.Height - 3);
            }

            XScaleText(e.Graphics);
        }
       #endregion

        #region 印刷関数
        /// <summary>
        /// Brings an open preview to the front. Otherwise it creates a preview wired to this form's
        /// PrintDocument, dates, graph and parent menu. In view mode the preview is modal and this
        /// form closes once the preview is dismissed.
        /// </summary>
        private void 印刷プレビューoolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_frmpreview.Visible == true)
            {
                m_frmpreview.Focus();
                m_frmpreview.WindowState = FormWindowState.Normal;
                return;
            }

            dgvgraph.ClearSelection();
            //印刷用のページの向きを横にする
            PrintDoc.DefaultPageSettings.Landscape = true;
            // A new preview is built each time, because a preview that was closed may already be
            // disposed.
            m_frmpreview = new frmGraphPreview();
            m_frmpreview.Pd = this.PrintDoc;
            m_frmpreview.dtStart = m_dtstart;
            m_frmpreview.dtEnd = m_dtend;
            m_frmpreview.Graph = m_graph;
            m_frmpreview.p_data = m_data;
            m_frmpreview.p_IsViewMode = m_isViewMode;
            m_frmpreview.p_Security = m_Security;
            m_frmpreview.p_MenuForm = p_MenuForm;
            m_frmpreview.p_GraphDataDisplayForm = m_frmGraphDataDisplay;

            if (m_isViewMode == false)
            {
                m_frmpreview.Show();
            }
            else
            {
                m_frmpreview.ShowDialog(this);
                this.Close();
            }
        }

        /// <summary>
        /// Shows the system print dialog for the landscape PrintDocument and prints on OK. Print
        /// errors are only logged.
        /// </summary>
        private void 印刷ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //印刷ダイアログのインスタンスを生成
            PrintDialog pd = new PrintDialog();
            //印刷用のページの向きを横にする
            PrintDoc.DefaultPageSettings.Landscape = true;

            //PrintDocumentを関連づける
            pd.Document = this.PrintDoc;

            try
            {
                //ダイアログを表示する
                pd.UseEXDialog = true;


                pd.PrintToFile = false;
                DialogResult result = pd.ShowDialog();
                if (result == DialogResult.OK)
                {
                    //印刷を開始する
                    PrintDoc.Print();
                }
            }
            catch (Exception exc)
            {
                m_debug.DebugLog("印刷ToolStripMenuItem_Click", exc);
            }
        }

        /// <summary>
        /// Prints one page: a bitmap copy of pnPrint (graph and grid) placed at 90,110 with the
        /// color remap in BmpDraw, plus electronic signature lines in view mode.
        /// </summary>
        private void PrintDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            Bitmap bmp;
            clsDrawText td = new clsDrawText();
            Pen p1 = new Pen(Brushes.Black);
            bmp = new Bitmap(pnPrint.Width, pnPrint.Height);
            try
            {
                 // The bitmap is exactly pnPrint's size, so BmpDraw can place it 1:1 with the
                 // panel's dimensions.
                 clsGraphic.DrawControlToBitmap(pnPrint, bmp, new Rectangle(0, 0, pnPrint.Width, pnPrint.Height));
                float p_Extent = 90;
                float p_Height = 110;
                BmpDraw(e, bmp, p_Extent, p_Height);

                //電子署名用
                if (m_isViewMode == true)
                {
                    int pagewidth = e.PageBounds.Width;
                    int pagenum = 0;
                    Font ft = new Font("MS UI Gothic", 12F);
                    for (int i = 0; i < m_graph.Esignature.Length; i++)
                    {
                        // Each signature entry is comma-separated; fields 0, 2 and 1 are drawn
                        // left to right with an underline beneath them.
                        string[] author = m_graph.Esignature[i].Split(',');

                        // Entries with an empty first field are skipped and do not advance the
                        // row, so the rows stay contiguous.
                        if (author[0] != string.Empty)
                        {
                            // Each further signature row sits 25 units higher: the first at y 60,
                            // the second at 35, the third at 10, with underlines at 107, 82 and
                            // 57.
                            td.DrawAlignString(e.Graphics, author[0], pagewidth - 650F, 60F - (pagenum * 25), 100F, 50F, ft, Brushes.Black, false, clsDrawText.WidthAlign.Left, clsDrawText.HeightAlign.Bottom);
                            td.DrawAlignString(e.Graphics, author[2], pagewidth - 610F, 60F - (pagenum * 25), 200F, 50F, ft, Brushes.Black, false, clsDrawText.WidthAlign.Left, clsDrawText.HeightAlign.Bottom);
                            td.DrawAlignString(e.Graphics, author[1], pagewidth - 230F, 60F - (pagenum * 25), 130F, 50F, ft, Brushes.Black, false, clsDrawText.WidthAlign.Right, clsDrawText.HeightAlign.Bottom);

                            e.Graphics.DrawLine(p1, pagewidth - 650F, 107F - (pagenum * 25), pagewidth - 102F, 107F - (pagenum * 25));
                            pagenum++;
                        }
                    }
                }

                // The whole page is one bitmap, so there is never a second page.
                e.HasMorePages = false;
            }
            catch (Exception exc)
            {
                m_debug.DebugLog("PrintDoc_PrintPage", exc);
            }
            finally
            {
                bmp.Dispose();
            }
        }

        /// <summary>
        /// Draws the captured panel bitmap at x,y at the panel's size through a color remap table.
        /// x and y must be whole numbers, because they reach the destination rectangle by int.Parse
        /// of their text.
        /// </summary>
        private void BmpDraw(PrintPageEventArgs e, Bitmap bmp, float x, float y)
        {
            // 出力先の4点（左上、右上、右下、左下）と始点を格納する配列
            PointF[] pDest;

            // 配列を初期化する
            pDest = new PointF[5];

            // 左上点
            pDest[0].X = x;
            pDest[0].Y = y;

            // 右上点
            pDest[1].X = (x + pnPrint.Width);
            pDest[1].Y = y;

            // 右下点
            pDest[2].X = (x + pnPrint.Width);
            pDest[2].Y = (y + pnPrint.Height);

            // 左下点
            pDest[3].X = x;
            pDest[3].Y = (y + pnPrint.Height);

            pDest[4].X = x;
            pDest[4].Y = y;

            //色置換用ColorMaps作成
            ColorMap[] cMaps = new ColorMap[]{
              new ColorMap(),
              new ColorMap(),
              new ColorMap(),
              new ColorMap()
            };
            // Exact-match color swaps applied while drawing: pixels of exactly (0,0,5) print
            // white, pixels of exactly (255,255,254) print black, and the two Black entries map
            // Black to itself.
            cMaps[0].OldColor = Color.FromArgb(0, 0, 5);
            cMaps[0].NewColor = Color.White;
            cMaps[1].OldColor = Color.Black;
            cMaps[1].NewColor = Color.Black;
            cMaps[2].OldColor = Color.Black;
            cMaps[2].NewColor = Color.Black;
            cMaps[3].OldColor = Color.FromArgb(255, 255, 254);
            cMaps[3].NewColor = Color.Black;

            //置換リストの作成
            ImageAttributes iAttr = new ImageAttributes();
            // The remap replaces only exact color matches; every other pixel prints unchanged.
            iAttr.SetRemapTable(cMaps);

            // 画像を描画する
            e.Graphics.DrawImage(
                   // 描画するイメージのインスタンスを指定する
                   bmp,
                   new Rectangle(
                       // int値を格納
                       int.Parse(x.ToString()),
                       // int値を格納
                       int.Parse(y.ToString()),
                       // コントロールの横幅を指定
                       pnPrint.Width,
                       // コントロールの高さを指定
                       pnPrint.Height
                   ),
                   0,
                   0,
                   bmp.Width,
                   bmp.Height,
                   GraphicsUnit.Pixel,
                   iAttr
               );
        }
        #endregion

        #region メソッド
        /// <summary>
        /// データグリッドビューの作成
        /// </summary>
        /// <param name="graph"></param>
        private void GraphDataGridViewSet(GraphData graph)
        {
            // Posts the whole grid build to the UI thread: one column per channel of each
            // transmitter and eight fixed rows (show check box, unit, count, missing count,
            // interval, max, min, average). The per-column values are gathered into parallel lists
            // in column order.
            TransmitterData[] _transmitter = graph.GetTransmitterData();
            this.BeginInvoke((MethodInvoker)(() =>
            {
                // Clearing columns also drops the row-0 check boxes, so the visibility choices
                // reset to all shown on every full draw.
                dgvgraph.Columns.Clear();
                dgvgraph.Rows.Clear();

                dgvgraph.AutoGenerateColumns = false;
                ArrayList enables = new ArrayList();
                ArrayList units = new ArrayList();
                ArrayList datenums = new ArrayList();
                ArrayList logerrornums = new ArrayList();
                ArrayList sampleintervals = new ArrayList();
                ArrayList maxs = new ArrayList();
                ArrayList mins = new ArrayList();
                ArrayList aves = new ArrayList();

                int i = 0;
                int n = 0;

                Application.DoEvents();

                // The 7-point font lets two 72-pixel channel columns fit per transmitter.
                dgvgraph.ColumnHeadersDefaultCellStyle.Font = new Font("MS UI Gothic",7, FontStyle.Regular);
                dgvgraph.DefaultCellStyle.Font = new Font("MS UI Gothic", 7, FontStyle.Regular);
                for (int t = 0; t < _transmitter.Length; t++)
                {
                    CHData[] chs = _transmitter[t].GetChs();
                    for (int j = 0; j < chs.Length; j++)
                    {
                        DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
                        string name = string.Empty;
                        // 列名
                        col.Name = "coltransmitter" + t.ToString() + j.ToString();
                        // ヘッダーの名称
                        name = _transmitter[t].Name;
                        // The "\r\nCH" layout is what dgvgraph_CellPainting splits on to find the
                        // name and the CH label.
                        col.HeaderText =  name + "\r\nCH" + (j + 1).ToString();
                        // ヘッダーのソートモード
                        col.SortMode = DataGridViewColumnSortMode.NotSortable;
                        // 編集可否
                        col.ReadOnly = true;
                        col.Width = 72;

                        // The color index wraps after 20 columns, the same way LineGraph wraps h,
                        // so a header's text color matches its line color.
                        if (n > 19)
                        {
                            n = 0;
                        }
                        col.HeaderCell.Style.ForeColor = GraphLineColor(n);

                        string logName = string.Empty;
                        // Disabled channels still get a column, filled with blanks and a read-only
                        // row-0 cell, so column indexes stay aligned with LineGraph's series
                        // order.
                        if (chs[j].Enabled == true)
                        {
                            enables.Add(chs[j].Enabled); //グラフ表示可能アイテムを格納
                            units.Add(chs[j].Unit);//使用している単位を格納
                            datenums.Add(chs[j].Graph.GetLogData().Length);
                            logerrornums.Add(chs[j].LogErrorNum);
                            sampleintervals.Add(chs[j].Graph.LogSamplingInterval.Hours.ToString("00") + ":" + chs[j].Graph.LogSamplingInterval.Minutes.ToString("00") + ":" + chs[j].Graph.LogSamplingInterval.Seconds.ToString("00"));

                            // LogDataNum is the count of valid values that LogDataRead computed; a
                            // count of zero shows "---" instead of numbers.
                            if (chs[j].LogDataNum == 0)
                            {
                                maxs.Add("---");
                                mins.Add("---");
                                aves.Add("---");
                            }
                            else
                            {
                                // Builds a format with the decimal places of whichever axis
                                // matches the channel's unit: Decimal 2 gives "0.00", and a unit
                                // matching neither axis keeps "0".
                                logName = "0";
                                //小数点以下の桁数
                                int decimalcnt = 0;
                                if (chs[j].Unit == m_graph.Measurement1)
                                {
                                    decimalcnt = m_graph.Decimal1;
                                }
                                else if (chs[j].Unit == m_graph.Measurement2)
                                {
                                    decimalcnt = m_graph.Decimal2;
                                }

                                for (int s = 0; s < decimalcnt; s++)
                                {
                                    if (s == 0)
                                    {
                                        logName += ".";
                                    }
                                    logName += "0";
                                }
                                maxs.Add(chs[j].Graph.LogMaxValue.ToString(logName));
                                mins.Add(chs[j].Graph.LogMinValue.ToString(logName));
                                aves.Add(chs[j].Graph.LogAveValue.ToString(logName));
                            }
                        }
                        else
                        {
                            enables.Add(false);
                            units.Add("");
                            datenums.Add("");
                            logerrornums.Add("");
                            sampleintervals.Add("");
                            maxs.Add("");
                            mins.Add("");
                            aves.Add("");
                        }

                        // Bits 16–23 of the transmitter ID select the layout. IDs with 0x02, 0x12,
                        // 0x22, 0x05 or 0x15 there keep both channel columns. Any other value
                        // hides CH2 and doubles CH1's width; for example, ID 0x00010000 gives
                        // 0x01, so its CH2 column is hidden.
                        switch ((_transmitter[t].ID >> 16) & 0xFF)
                        {
                            case 0x02:
                            case 0x12:
                            case 0x22:
                                break;

                            case 0x05:
                            case 0x15:
                                break;

                            default:
                                if (j > 0)
                                {
                                    col.Visible = false;
                                }
                                else
                                {
                                    col.Width = col.Width * 2;
                                }
                                break;
                        }


                        dgvgraph.Columns.Add(col);
                        n++;
                        i++;
                        Application.DoEvents();
                        // Stops mid-build if the form has closed.
                        if (m_drawend == true)
                        {
                            return;
                        }
                    }
                }

                dgvgraph.TopLeftHeaderCell.Value = "送信器名称\r\nCH番号";

                // Row labels in the order the value lists are written below: row 0 is the check
                // box, and rows 1–7 are unit, count, missing count, interval, max, min and
                // average.
                string[] name1 = { "グラフ表示", "単位", "収録データ数", "欠損データ数", "測定間隔", "最高値", "最低値", "平均値" };
                for (int j = 0; j < name1.Length; j++)
                {
                    dgvgraph.Rows.Add();
                    dgvgraph.Rows[j].HeaderCell.Value = name1[j];
                }

                dgvgraph.RowHeadersWidth = 105;
                dgvgraph.RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

                // Enabled channels get a real check box cell, initially checked and editable; the
                // other channels keep a read-only text cell that can never toggle visibility.
                for (int o = 0; o < dgvgraph.Columns.Count; o++)
                {
                    if (Convert.ToBoolean(enables[o]) == true)
                    {
                        DataGridViewCheckBoxCell dataGridViewCheckBoxCell1 = new DataGridViewCheckBoxCell();

                        dataGridViewCheckBoxCell1.Value = true;
                        dgvgraph.Rows[0].Cells[o] = dataGridViewCheckBoxCell1;
                        dgvgraph.Rows[0].Cells[o].ReadOnly = false;
                    }
                    else
                    {
                        dgvgraph.Rows[0].Cells[o].ReadOnly = true;
                    }
                }

                // Sized to the column count and set to all true, matching the freshly checked
                // boxes. Zoom and undo keep this array, because they rewrite only rows 2–7 through
                // CalcDataDisplay.
                m_displayEnable = new bool[units.Count];
                for (int h = 0; h < units.Count; h++)
                {
                    dgvgraph.Rows[1].Cells[h].Value = units[h];
                    dgvgraph.Rows[2].Cells[h].Value = datenums[h];
                    dgvgraph.Rows[3].Cells[h].Value = logerrornums[h];
                    dgvgraph.Rows[4].Cells[h].Value = sampleintervals[h];
                    dgvgraph.Rows[5].Cells[h].Value = maxs[h];
                    dgvgraph.Rows[6].Cells[h].Value = mins[h];
                    dgvgraph.Rows[7].Cells[h].Value = aves[h];
                    m_displayEnable[h] = true;
                }
            }));
        }

        /// <summary>
        /// グラフ描画
        /// </summary>
        /// <param name="g"></param>
        private void LineGraph(Graphics g)
        {
            //文字列表示方法
            StringFormat sf = new StringFormat();
            // Draws axes, dashed grid lines, value labels for both axes, reference lines, and each
            // visible channel's thinned points as connected line segments, with x in seconds from
            // m_dtstart and y in the channel's axis units.
            Font drawFont_gridY = new Font("ＭＳ ゴシック", 9);

            if (m_xmax == 0)
            {
                m_xmax = 1;//0になったら0割りになるから
            }

            float ymin = 0.0F;
            float ymax = 0.0F;
            // The grid is scaled by axis 1 when it has a unit and a non-flat range, otherwise by
            // axis 2, otherwise by 0..0.
            if (m_graph.Measurement1 != "設定無し" && m_ymax1 != m_ymin1)
            {
                ymax = m_ymax1;
                ymin = m_ymin1;
            }
            else if (m_graph.Measurement2 != "設定無し" && m_ymax2 != m_ymin2 && m_ymax2 != m_ymin2)
            {
                ymax = m_ymax2;
                ymin = m_ymin2;
            }

            // Picture-box size, x 0..m_xmax seconds, the chosen y range and 50-pixel side margins
            // with no top or bottom margin.
            clsGraphic cg = new clsGraphic(g, picTrendGraph.Width, picTrendGraph.Height, 0, m_xmax, ymin, ymax, GRAPHLEFT, GRAPHTOP, GRAPHRIGHT, 0);
            cg.AxisPixcel(0, m_xmax, Color.Black);
            int ylinenum = m_ylinenum;
            // Pixels per horizontal division, followed by value steps per division for each axis.
            // With axis 1 from -20 to 30 and 5 divisions, the step is 10, so the left labels read
            // -20, -10, 0, 10, 20 and 30 is drawn separately at the top.
            float ypix = (float)cg.DrawHeight / (float)ylinenum;

            float ygap1 = (float)(m_ymax1 - m_ymin1) / (float)ylinenum;
            float ygap2 = (float)(m_ymax2 - m_ymin2) / (float)ylinenum;

            //最初の起動時にエラーが起こるから
            if (!m_isDrawGraph)
            {
                // Before the first complete draw, no horizontal lines or value labels are drawn.
                ylinenum = 0;
            }

            int gridY_gap = 0;

            Font drawFontS_X = new Font("ＭＳ ゴシック", 9);

            for (int i = 0; i < ylinenum; i++)
            {
                // Division 0 is the bottom axis drawn by AxisPixcel, so only the divisions above
                // it get a dashed line. The bottom label is offset by 12 pixels instead.
                if (i != 0)
                {
                    //LINE線のプロット(Y L I N E) 水平線
                    cg.LinePixcel(0, ypix * i, cg.DrawWidth, ypix * i, Color.Black, 0.01F, DashStyle.Dash, LineCap.Flat, 4);
                    gridY_gap = 0;
                }
                else
                {
                    gridY_gap = 12;
                }

                if (m_isDrawGraph)
                {
                    if (m_graph.Measurement1 != "設定無し" && m_ymax1 != m_ymin1)
                    {
                        // With three decimals the left labels switch to a slightly smaller font,
                        // which then stays for the rest of this paint.
                        if (m_graph.Decimal1 == 3)
                        {
                            drawFont_gridY = new Font("ＭＳ ゴシック", 8.75f);
                        }
                        
                        float dispy_gridY = m_ymin1 + ygap1 * i;
                        String drawString_gridY = string.Empty;

                        string format = "0";
                        for (int k = 0; k < m_graph.Decimal1; k++)
                        {
                            if (k == 0)
                            {
                                format += ".";
                            }
                            format += "0";
                        }

                        drawString_gridY = Convert.ToDouble(dispy_gridY).ToString(format);
                            // Left-axis labels sit 30 pixels into the left margin; right-axis
                            // labels start 2 pixels past the plot width.
                            cg.DrawtextPixcel(drawString_gridY, -30, ypix * i + gridY_gap, Color.Black, drawFont_gridY, sf, 3);
                    }

                    if (m_graph.Measurement2 != "設定無し" && m_ymax2 != m_ymin2)
                    {
                        if (m_graph.Decimal2 == 3)
                        {
                            drawFontS_X = new Font("ＭＳ ゴシック", 8.75f);
                        }
                        
                        float dispy_gridY = m_ymin2 + ygap2 * i;
                        String drawString_gridY = string.Empty;

                        string format = "0";
                        for (int k = 0; k < m_graph.Decimal2; k++)
                        {
                            if (k == 0)
                            {
                                format += ".";
                            }
                            format += "0";
                        }

                        drawString_gridY = Convert.ToDouble(dispy_gridY).ToString(format);
                            cg.DrawtextPixcel(drawString_gridY, cg.DrawWidth + 2, ypix * i + gridY_gap, Color.Black, drawFontS_X, sf, 1);
                    }
                }
            }

            // The loop labels only the divisions from the bottom up to the one below the top, so
            // each axis's maximum is drawn here near the top edge.
            if (m_isDrawGraph)
            {
                if (m_graph.Measurement1 != "設定無し" && m_ymax1 != m_ymin1)
                {
                    string MaxString = string.Empty;
                    string format = "0";
                    for (int k = 0; k < m_graph.Decimal1; k++)
                    {
                        if (k == 0)
                        {
                            format += ".";
                        }
                        format += "0";
                    }
                    MaxString = m_ymax1.ToString(format);
                    cg.DrawtextPixcel(MaxString, -30, cg.DrawHeight - 5, Color.Black, drawFont_gridY, sf, 3);
                }

                if (m_graph.Measurement2 != "設定無し" && m_ymax2 != m_ymin2)
                {
                    string MaxString = string.Empty;
                    string format = "0";
                    for (int k = 0; k < m_graph.Decimal2; k++)
                    {
                        if (k == 0)
                        {
                            format += ".";
                        }
                        format += "0";
                    }
                    MaxString = m_ymax2.ToString(format);
                    cg.DrawtextPixcel(MaxString, cg.DrawWidth + 2, cg.DrawHeight - 5, Color.Black, drawFontS_X, sf, 1);
                }
            }

            // Vertical lines every m_xmax / m_xlinenum seconds. A 60-minute span gives m_xmax 3600
            // and 10 divisions, so lines fall every 360 seconds from ymin up to ymax.
            int xlinenum = m_xlinenum;
            float xgap = (float)m_xmax / (float)xlinenum;
            float ceny = ymax;
            if (xgap == 0)
            {
                xgap = picTrendGraph.Width / xlinenum;
            }

            for (int i = 0; i < xlinenum; i++)
            {
                if (i != 0)
                {
                    //LINE線のプロット(X L I N E)　垂直線
                    cg.Line(i * xgap, ymin, i * xgap, ceny, Color.Black, 0.01F, DashStyle.Dash, LineCap.Flat, 4);
                }
            }
            

            // Reference lines and data need the ranges and points that GraphDataSet produces.
            if (!m_isDrawGraph)
            {
                return;
            }

            Pen pen = new Pen(Color.Red, 3.0f);
            // Up to two horizontal reference lines per axis, red on axis 1 and blue on axis 2.
            // Each is drawn only when its value lies within that axis's range; for example, 35 on
            // an axis of 0–30 is not drawn.
            if (m_graph.IsStandardLineStart1 == true)
            {
                float x1 = (float)m_graph.StandardLineStart1_1;
                float x2 = (float)m_graph.StandardLineStart1_2;
                cg.SetScale1(0, m_xmax, m_ymin1, m_ymax1);
                cg.ScaleSelect = 1;
                    if (x1 <= m_ymax1 && x1 >= m_ymin1)
                    {
                        cg.Line(0, x1, m_xmax, x1, pen);
                    }
                    if (x2 <= m_ymax1 && x2 >= m_ymin1)
                    {
                        cg.Line(0, x2, m_xmax, x2, pen);
                    }
            }

            if (m_graph.IsStandardLineStart2 == true)
            {
                pen = new Pen(Color.MediumBlue, 3.0f);
                float x1 = (float)m_graph.StandardLineStart2_1;
                float x2 = (float)m_graph.StandardLineStart2_2;
                cg.SetScale2(0, m_xmax, m_ymin2, m_ymax2);
                cg.ScaleSelect = 2;
                    if (x1 <= m_ymax2 && x1 >= m_ymin2)
                    {
                        cg.Line(0, x1, m_xmax, x1, pen);
                    }
                    if (x2 <= m_ymax2 && x2 >= m_ymin2)
                    {
                        cg.Line(0, x2, m_xmax, x2, pen);
                    }
            }

            // h is the color index (wrapping at 20, as in the grid) and p is the column index into
            // m_displayEnable. Both advance for every channel, drawn or not.
            pen = new Pen(Color.Black, 1f);
            float x = 1.0F;
            int h = 0;
            int p = 0;
            for (int t = 0; t < m_graphs.Length; t++)
            {
                for (int r = 0; r < m_graphs[t].Length; r++)
                {
                    float point_X1 = 0.0F;
                    float point_X2 = 0.0F;
                    float point_Y1 = 0.0F;
                    float point_Y2 = 0.0F;

                    if (h > 19)
                    {
                        h = 0;
                    }

                    // If the grid has not built m_displayEnable yet, the array is shorter and the
                    // channel is drawn.
                    bool enable = true;
                    if (m_displayEnable.Length > p)
                    {
                        enable = m_displayEnable[p];
                    }

                    if (enable == true)
                    {
                        CHData[] chs = m_transmitter[t].GetChs();

                        pen.Color = GraphLineColor(h);
                        // The channel's unit selects axis 1 or axis 2 scaling; a unit matching
                        // neither keeps whichever scale was selected last.
                        if (chs[r].Unit == m_graph.Measurement1)
                        {
                            //No. 1
                            cg.SetScale1(0, m_xmax, m_ymin1, m_ymax1);
                            cg.ScaleSelect = 1;
                        }
                        else if (chs[r].Unit == m_graph.Measurement2)
                        {
                            //No. 2
                            cg.SetScale2(0, m_xmax, m_ymin2, m_ymax2);
                            cg.ScaleSelect = 2;
                        }

                        for (int e = 0; e < m_graphs[t][r].Length; e++)
                        {
                            // Points whose text equals one of the listed codes, or is empty, are
                            // not drawn. A segment is drawn only when the next point is also
                            // drawable, so an excluded point leaves a gap in the line.
                            if (!m_graphs[t][r][e].value.Equals(32771.ToString()) &&
                                !m_graphs[t][r][e].value.Equals(32767.ToString()) &&
                                !m_graphs[t][r][e].value.Equals(32769.ToString()) &&
                                !m_graphs[t][r][e].value.Equals(32765.ToString()) &&
                                !m_graphs[t][r][e].value.Equals(32766.ToString()) &&
                                !m_graphs[t][r][e].value.Equals(32764.ToString()) &&
                                !m_graphs[t][r][e].value.Equals(32763.ToString()) &&
                                !m_graphs[t][r][e].value.Equals((65536).ToString()) && !m_graphs[t][r][e].value.Equals(string.Empty))
                            {
                                // X is whole seconds after the start: a point at m_dtstart + 90 s
                                // plots at x 90.
                                TimeSpan ts1 = m_graphs[t][r][e].date - (m_dtstart);
                                point_X1 = x * (int)ts1.TotalSeconds;
                                point_Y1 = Convert.ToSingle(m_graphs[t][r][e].value);

                                //点をプロットするかどうか
                                if (m_graph.IsPlot == true)
                                {
                                    cg.Plot(6, point_X1, point_Y1, pen.Color, 2);
                                }

                                if (e != m_graphs[t][r].Length - 1)
                                {
                                    if (!m_graphs[t][r][e + 1].value.Equals(32771.ToString()) &&
                                        !m_graphs[t][r][e + 1].value.Equals(32767.ToString()) &&
                                        !m_graphs[t][r][e + 1].value.Equals(32769.ToString()) &&
                                        !m_graphs[t][r][e + 1].value.Equals(32765.ToString()) &&
                                        !m_graphs[t][r][e + 1].value.Equals(32766.ToString()) &&
                                        !m_graphs[t][r][e + 1].value.Equals(32764.ToString()) &&
                                        !m_graphs[t][r][e+1].value.Equals(32763.ToString()) &&
                                        !m_graphs[t][r][e+1].value.Equals(65536.ToString()) &&
                                        !m_graphs[t][r][e + 1].value.Equals(string.Empty))
                                    {
                                        TimeSpan ts2 = m_graphs[t][r][e + 1].date - (m_dtstart);
                                        point_X2 = x * (int)ts2.TotalSeconds;
                                        point_Y2 = Convert.ToSingle(m_graphs[t][r][e + 1].value);
                                        cg.Line(point_X1, point_Y1, point_X2, point_Y2, pen);
                                    }
                                }
                            }
                        }
                             
                    }

                    h++;
                    p++;
                }
            }
        }

        /// <summary>
        /// グラフ描画時間を少なくするための間引き処理をするかどうかの判定を行う
        /// </summary>
        /// <returns></returns>
        private int ThinningOutinterval(int xmax)
        {
            // Returns the bucket width in seconds used to thin points. Spans of up to 100 seconds
            // keep every second; longer spans are divided by the plot width in pixels. With the
            // default width of 975 the plot is 875 pixels, so a 24-hour span of 86400 s gives
            // ceil(98.74) = 99-second buckets.
            int kugiri = 1;
            //グラフ描画領域はフォームが変わっても変わらないので掃出し可能
            if (xmax > 100)
            {
                kugiri = Convert.ToInt32(Math.Ceiling((double)xmax / (double)((picTrendGraph.Width - GRAPHLEFT - GRAPHRIGHT))));
            }

            return kugiri;
        }

        /// <summary>
        /// 描画メソッド試験
        /// </summary>
        /// <param name="index"></param>
        private void TestDraw(int index, Graphics g)
        {
            // Times a single DrawLine (index 0) or a row of 151 SetPixel calls on a new bitmap,
            // and writes the elapsed seconds to the console. The SetPixel branch also replaces the
            // picture box image with its bitmap.
            double rct;
            Pen p = new Pen(Color.Red);

            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();

            if (index == 0)
            {
                sw.Start();
                g.DrawLine(p, 50, 80, 200, 80);
                sw.Stop();
                rct = (double)sw.ElapsedTicks / System.Diagnostics.Stopwatch.Frequency;
                Console.WriteLine("DrawLine:" + rct.ToString("0.000000000000"));
            }
            else
            {
                Bitmap b = new Bitmap(picTrendGraph.Width,picTrendGraph.Height);
                sw.Start();
                for (int i = 50; i <= 200; i++)
                {
                    b.SetPixel(i, 50, Color.PowderBlue);
                }
                sw.Stop();
                picTrendGraph.Image = b;
                rct = (double)sw.ElapsedTicks / System.Diagnostics.Stopwatch.Frequency;
                Console.WriteLine("SetPixel:" + rct.ToString("0.000000000000"));
            }
        }

        /// <summary>
        /// 時間の描画
        /// </summary>
        /// <param name="g"></param>
        private void XScaleText(Graphics g)
        {
            StringFormat sf = new StringFormat();
            Font drawFont = new Font("ＭＳ ゴシック", 9);
            // A scale over the panel's own width with a 45-pixel bottom margin, used only to place
            // text.
            clsGraphic cg = new clsGraphic(g, pnGraph.Width, pnGraph.Height, 0, pnGraph.Width, 0, 100, GRAPHLEFT, GRAPHTOP, GRAPHRIGHT, (int)GRAPHBOTTOM);
            int xlinenum = m_xlinenum;
            // Label spacing uses integer division of the panel width: 981 / 10 gives 98 pixels.
            float xgap = pnGraph.Width / xlinenum;

            // Before the first complete draw, the method returns without any time labels.
            TimeSpan ts = m_dtend - m_dtstart;
            if (!m_isDrawGraph)
            {
                return;
            }
            for (int i = 0; i < xlinenum; i++)
            {
                // Label i is i times the whole-minute step after the start. For 10:00 to 11:00
                // with 10 divisions, the step is 6 minutes, so labels read 10:00, 10:06 … 10:54,
                // and the end time is added after the loop.
                TimeSpan xgape = new TimeSpan(0, i * System.Convert.ToInt32(ts.TotalMinutes / xlinenum), 0);
                DateTime xgapv;
                // When m_xmax is still 0, every label shows the minimum date instead of a real
                // time.
                if (m_xmax == 0)
                {
                    xgapv = System.DateTime.Parse("0001/01/01");
                }
                else
                {
                    xgapv = m_dtstart + xgape;
                }

                // Each label has two lines, date and time, shifted 28 pixels left of its position.
                cg.Drawtext(xgapv.ToString("yy-MM-dd") + "\r\n " + xgapv.ToString("HH:mm"), (int)((i * xgap) - 28), -1f, Color.Black, drawFont, sf, false);
            }

            cg.Drawtext(m_dtend.ToString("yy-MM-dd") + "\r\n " + m_dtend.ToString("HH:mm"), (int)((xlinenum * xgap) - 28), -1f, Color.Black, drawFont, sf, false);
        }

        /// <summary>
        /// 項目毎にグラフの色を返す
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        private Color GraphLineColor(int index)
        {
            // Palette for series and header colors, indexed by channel position modulo 20. Indexes
            // without a case, including anything above 19, return the default.
            switch (index)
            {
                case 0:
                    return Color.Maroon;

                case 1:
                    return Color.DarkBlue;

                case 2:
                    return Color.Purple;

                case 3:
                    return Color.DarkCyan;

                case 4:
                    return Color.Green;

                case 5:
                    return Color.Orange;

                case 6:
                    return Color.Magenta;

                case 7:
                    return Color.SlateGray;

                case 8:
                    return Color.Turquoise;

                case 10:
                    return Color.Chartreuse;

                case 11:
                    return Color.Chocolate;

                case 12:
                    return Color.Coral;

                case 13:
                    return Color.CornflowerBlue;

                case 14:
                    return Color.ForestGreen;

                case 15:
                    return Color.GreenYellow;

                case 16:
                    return Color.DarkSalmon;

                case 17:
                    return Color.Firebrick;

                case 18:
                    return Color.Teal;

                case 19:
                    return Color.Sienna;

                default:
                    return Color.Maroon;
            }
        }

        /// <summary>
        /// 収録データの読み込み
        /// </summary>
        /// <param name="startdate"></param>
        /// <param name="enddate"></param>
        private bool LogDataRead(DateTime startdate, DateTime enddate, ExTreeNode[] terminals,GraphData graph, ref bool isoverflow, ref string strErrMsg)
        {
            // Reads all rows for the chosen terminals and period, then builds one TransmitterData
            // per terminal with two channels of values, counts and statistics. It stores the
            // transmitters and any auto-range limits in graph, and returns false when the database
            // fails or no transmitter has anything to show.
            DataTable dt = new DataTable();
            ArrayList tms = new ArrayList();
            ArrayList gd1 = new ArrayList();
            ArrayList gd2 = new ArrayList();
            DataBaseOperations dbopr = new DataBaseOperations();
            DataBaseData dbdata = new DataBaseData();
            dbdata.p_dtStart = startdate;
            dbdata.p_dtEnd = enddate;
            dbdata.p_Instance = m_data.Instance;
            dbdata.p_pc = m_data.PC;

            // The same DataBaseData object is reused for every terminal, and each result table is
            // merged into dt, so later selects and aggregates work over one combined table.
            for (int i = 0; i < terminals.Length; i++)
            {
                dbdata.p_Terminal = terminals[i];
                p_MenuForm.p_MDBopr.PeriodData(dbdata);
                // The first terminal that fails stops the whole read, and its error text goes back
                // to GraphDisplay for display.
                if (dbdata.p_strErrMsg != string.Empty)
                {
                    strErrMsg = dbdata.p_strErrMsg;
                    return false;
                }
                dt.Merge(dbdata.p_TableSQL);
            }
            this.BeginInvoke((MethodInvoker)(() =>
            {
                progGraph.Value = 1;
            }));

            if (dt.Rows.Count != 0)
            {
                int j = 0;

                TransmitterData td = new TransmitterData();
                // Set once for the whole read, so an overflow on any transmitter triggers the
                // final message.
                isoverflow = false;
                for (int t = 0; t < terminals.Length; t++)
                {
                    List<GraphData.LogValue>[] lv = new List<GraphData.LogValue>[2];
                    lv[0] = new List<GraphData.LogValue>();
                    lv[1] = new List<GraphData.LogValue>();
                    // Only index t is used. It ends up holding the date of the last row actually
                    // read, which bounds the aggregates below so that they cover only the rows
                    // that were loaded when reading stopped early.
                    DateTime[] tmdates = new DateTime[terminals.Length];

                    // Rows for this transmitter, in date order; the ordering matters for the gap
                    // arithmetic on missing values below.
                    DataRow[] rows = dt.Select(terminals[t].Transmitter.ID.ToString() + " = 送信器ID", "日付");

                    td = new TransmitterData();
                    td.ID = terminals[t].Transmitter.ID;
                    td.Name = p_MenuForm.TransmitterIDMessage(m_data.PC, terminals[t].Transmitter);

                    bool addflg = false;
                    bool aborted = false;
                    // Every transmitter gets exactly two channels. A channel stays disabled unless
                    // some row's unit column matches one of the two axis units.
                    CHData[] chs = new CHData[2];
                    chs[0] = new CHData();
                    chs[1] = new CHData();
                    chs[0].Enabled = false;
                    chs[1].Enabled = false;

                    for (int i = 0; i < rows.Length; i++)
                    {
                        // The row index is capped at the data limit. Once the cap is passed and
                        // something has been added, the transmitter is marked aborted.
                        if (i < MAXDATANUM && aborted == false)
                        {
                            GraphData.LogValue lvalue = new GraphData.LogValue();
                            
                            int chnum = 1;

                            for (int c = 0; c < chs.Length; c++)
                            {
                                // Unit columns are trimmed before comparing, so padded database
                                // values still match the axis units.
                                string unit = rows[i]["単位" + (c + 1).ToString()].ToString().Trim();
                                if (graph.Measurement1 == unit || graph.Measurement2 == unit)
                                {
                                    chnum = c + 1;
                                    object obj = rows[i]["CH"+(c+1).ToString()];
                                    DateTime dt1 = Convert.ToDateTime(rows[i]["日付"]);
                                    tmdates[t] = dt1;
                                    chs[c].Enabled = true;
                                    DateTime dt2 = new DateTime();
                                    // A null value enables the channel but adds no point.
                                    if (obj != System.DBNull.Value)
                                    {
                                        chs[c].Unit = unit;
                                        // A value of 65536 is replaced by entries of 32763 filling
                                        // the time until the next row, each counted as missing.
                                        // With a 60 s interval and the next row 300 s later, five
                                        // entries are added at +0, +60 … +240 s.
                                        if (Convert.ToInt32(obj) == 65536)//欠損データの補完
                                        {
                                            if (i + 1 < rows.Length)
                                            {
                                                dt2 = Convert.ToDateTime(rows[i + 1]["日付"]);
                                                // The interval always comes from the transmitter's
                                                // first row, in seconds.
                                                int inter = Convert.ToInt32(rows[0]["収録間隔"]);
                                                //欠損データ数取得
                                                TimeSpan ts = dt2 - dt1;
                                                // Convert.ToInt32 rounds to the nearest whole number
                                                // (midpoints to even), so a gap under half an
                                                // interval gives 0; that case still adds one entry.
                                                int tmdatenum = Convert.ToInt32(ts.TotalSeconds / inter);
                                                if (tmdatenum == 0)
                                                {
                                                    lvalue.LogDate = dt1;
                                                    lvalue.LogData = 32763;
                                                    lvalue.Unit = chs[c].Unit;
                                                    lv[c].Add(lvalue.Clone());
                                                    dt1 = dt1.AddSeconds(inter);
                                                    addflg = true;
                                                    tmdatenum = 1;
                                                }
                                                else
                                                {
                                                    for (int k = 0; k < tmdatenum; k++)
                                                    {
                                                        lvalue.LogDate = dt1;
                                                        lvalue.LogData = 32763;
                                                        lvalue.Unit = chs[c].Unit;
                                                        lv[c].Add(lvalue.Clone());
                                                        dt1 = dt1.AddSeconds(inter);
                                                        addflg = true;
                                                        // The cap is also checked inside the fill loop,
                                                        // because one long gap can add many entries.
                                                        if (lv[c].Count >= MAXDATANUM)
                                                        {
                                                            aborted = true;
                                                            tmdatenum = k;
                                                            break;
                                                        }
                                                    }
                                                }
                                                chs[c].LogErrorNum = chs[c].LogErrorNum + tmdatenum;
                                            }
                                            else
                                            {                                            
                                                // A 65536 value on the last row has no following
                                                // date, so exactly one entry is added.
                                                lvalue.LogDate = dt1;
                                                lvalue.LogData = 32763;
                                                lvalue.Unit = chs[c].Unit;
                                                chs[c].LogErrorNum = chs[c].LogErrorNum + 1;
                                                lv[c].Add(lvalue.Clone());
                                                addflg = true;
                                            }
                                        }
                                        else
                                        {
                                            lvalue.LogDate = dt1;
                                            lvalue.LogData = Convert.ToDouble(obj);
                                            lvalue.Unit = chs[c].Unit;
                                            lv[c].Add(lvalue.Clone());
                                            addflg = true;
                                        }
                                    }
                                }
                                // After both channels of a row are handled, reading stops when the
                                // list of the last matching channel has reached the cap.
                                if (c >= 1)
                                {
                                    if (addflg == true)
                                    {
                                        if (lv[chnum - 1].Count >= MAXDATANUM)
                                        {
                                            aborted = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        else if (addflg == true)
                        {
                            aborted = true;
                        }

                        // Ends reading for this transmitter only; the remaining terminals are
                        // still read.
                        if (aborted)
                        {
                            isoverflow = true;
                            break;
                        }
                        Application.DoEvents();
                    }

                    // Transmitters that added at least one point get their lists stored and their
                    // statistics computed from dt; those with none are handled by the else branch.
                    if (addflg == true)
                    {
                        j++;

                        for (int i = 0; i < chs.Length; i++)
                        {
                            chs[i].Graph.SetLogData(lv[i].ToArray());
                            if (lv[i].Count > 0)
                            {
                                string gchno = "CH" + (i + 1).ToString();
                                string gunit = "単位" + (i + 1).ToString();
                                // Single quotes are doubled because the unit is inserted into a
                                // quoted DataTable expression literal.
                                string gunitname = chs[i].Unit.Replace("'", "''");
                                // MAX over this transmitter's rows up to the last date read,
                                // limited to the channel's unit and leaving out every listed code;
                                // the MIN below uses the same filter.
                                object maxobj = dt.Compute("MAX(" + gchno + ")", "送信器ID = '" + terminals[t].Transmitter.ID.ToString() +
                                    "' AND 日付 <= #" + tmdates[t].ToString("yyyy/MM/dd HH:mm:ss") +
                                    "# AND (" + gunit + " = '" + gunitname + "' AND " + gchno + " <> '" + 32771 + "' AND " + gchno + " <> '" + 32767 + "' AND " + gchno + " <> '" + 32769 + "' AND " + gchno + " <> '" + 32766 + "' AND " + gchno + " <> '" + 32765 + "' AND " + gchno + 
                                    " <> '" + 32764 + "' AND " + gchno + " <> '" + 32763 + "' AND " + gchno + " <> '" + 65536 + "')");
                                if (maxobj != System.DBNull.Value)
                                    chs[i].Graph.LogMaxValue = Convert.ToDouble(maxobj);

                                object minobj = dt.Compute("MIN(" + gchno + ")", "送信器ID = '" + terminals[t].Transmitter.ID.ToString() +
                                    "' AND 日付 <= #" + tmdates[t].ToString("yyyy/MM/dd HH:mm:ss") +
                                    "# AND (" + gunit + " = '" + gunitname + "' AND " + gchno + " <> '" + 32771 + "' AND " + gchno + " <> '" + 32767 + "' AND " + gchno + " <> '" + 32769 + "' AND " + gchno + " <> '" + 32766 + "' AND " + gchno + " <> '" + 32765 + "' AND " + gchno + 
                                    " <> '" + 32764 + "' AND " + gchno + " <> '" + 32763 + "' AND " + gchno + " <> '" + 65536 + "')");
                                if (minobj != System.DBNull.Value)
                                    chs[i].Graph.LogMinValue = Convert.ToDouble(minobj);

                                // The sum is divided by the COUNT computed next to give the
                                // average. With a count of zero, the average keeps the sum.
                                object avgobj = dt.Compute("Sum(CH" + (i + 1).ToString() + ")", "送信器ID = '" + terminals[t].Transmitter.ID.ToString() +
                                    "' AND 日付 <= #" + tmdates[t].ToString("yyyy/MM/dd HH:mm:ss") +
                                    "# AND (" + gunit + " = '" + gunitname + "' AND " + gchno + " <> '" + 32771 + "' AND " + gchno + " <> '" + 32767 + "' AND " + gchno + " <> '" + 32769 + "' AND " + gchno + " <> '" + 32766 + "' AND " + gchno + " <> '" + 32765 + "' AND " + gchno + " <> '" + 32764 + "' AND " + gchno + " <> '" + 32763 + "' AND " + gchno + " <> '" + 65536 + "')");
                                if (avgobj != System.DBNull.Value)
                                    chs[i].Graph.LogAveValue = Convert.ToDouble(avgobj);

                                object cntobj = dt.Compute("COUNT(" + "CH" + (i + 1).ToString() + ")", "送信器ID = '" + terminals[t].Transmitter.ID.ToString() +
                                    "' AND 日付 <= #" + tmdates[t].ToString("yyyy/MM/dd HH:mm:ss") +
                                    "# AND (" + gunit + " = '" + gunitname + "' AND " + gchno + " <> '" + 32771 + "' AND " + gchno + " <> '" + 32767 + "' AND " + gchno + " <> '" + 32769 + "' AND " + gchno + " <> '" + 32766 + "' AND " + gchno + " <> '" + 32765 + "' AND " + gchno + " <> '" + 32764 + "' AND " + gchno + " <> '" + 32763 + "' AND " + gchno + " <> '" + 65536 + "')");
                                chs[i].LogDataNum = Convert.ToInt32(cntobj);
                                if (chs[i].LogDataNum != 0)
                                {
                                    chs[i].Graph.LogAveValue = chs[i].Graph.LogAveValue / chs[i].LogDataNum;
                                }
                                // Rows stored in the database as 32763 count as missing too, on
                                // top of the entries filled in for 65536 values.
                                chs[i].LogErrorNum = chs[i].LogErrorNum + Convert.ToInt32(dt.Compute("COUNT(" + "CH" + (i + 1).ToString() + ")", "送信器ID = '" + terminals[t].Transmitter.ID.ToString() +
                                    "' AND 日付 <= #" + tmdates[t].ToString("yyyy/MM/dd HH:mm:ss") +
                                    "# AND (" + gchno + " = '" + 32763 + "')"));

                                if (lv[i].Count > 0)
                                {
                                    chs[i].Graph.LogSamplingInterval = new TimeSpan(0, 0, Convert.ToInt32(rows[0]["収録間隔"]));
                                }
                            }

                            // Each channel's max and min go into the list for its axis, and the
                            // auto-range sort below uses those lists.
                            if (chs[i].Unit == m_graph.Measurement1)
                            {
                                gd1.Add(Convert.ToDouble(chs[i].Graph.LogMaxValue));
                                gd1.Add(Convert.ToDouble(chs[i].Graph.LogMinValue));
                            }
                            if (chs[i].Unit == m_graph.Measurement2)
                            {
                                gd2.Add(Convert.ToDouble(chs[i].Graph.LogMaxValue));
                                gd2.Add(Convert.ToDouble(chs[i].Graph.LogMinValue));
                            }
                        }
                            td.SetChs(chs);

                        tms.Add(td.Clone());
                    }
                    else
                    {
                        // No points in the period: if the transmitter table shows logged data and
                        // a unit matching an axis, the channels are still enabled with zero max
                        // and min, so the transmitter gets columns without data.
                        DataRow[] trnRows = m_data.PC.TbTrn.Select(terminals[t].Transmitter.ID.ToString() + " = 送信器ID");
                        bool flg = false;
                        for (int i = 0; i < 2; i++)
                        {
                            string unit = string.Empty;
                            chs[i].Enabled = false;
                            if (trnRows.Length > 0)
                            {
                                int cnt = Convert.ToInt32(trnRows[0]["収録データ数"]);
                                unit = trnRows[0]["単位" + (i + 1).ToString()].ToString();
                                if (cnt > 0)
                                {
                                    if (graph.Measurement1 == unit || graph.Measurement2 == unit)
                                    {
                                        flg = true;
                                        chs[i].Unit = unit;
                                        chs[i].Enabled = true;
                                    }
                                }
                            }
                            chs[i].Graph.LogMaxValue = 0;
                            chs[i].Graph.LogMinValue = 0;
                        }

                        if (flg)
                        {
                            td.SetChs(chs);
                            tms.Add(td.Clone());
                        }
                    }
                    Thread.Sleep(100);
                }
                // No transmitter at all yields false, and GraphDisplay then shows the no-data
                // message.
                if (tms.Count <= 0)
                {
                    return false;
                }
                else
                {
                    graph.SetTransmitterData((TransmitterData[])tms.ToArray(typeof(TransmitterData)));
                }
                float max = 0;
                float min = 0;
                GraphData gr = new GraphData();
                // The sorted list gives the overall minimum first and maximum last; GraphRangeMax
                // turns them into padded axis limits.
                if (graph.AutoRange1 == true && gd1.Count > 0)
                {
                    gd1.Sort();
                    max = Convert.ToSingle(gd1[gd1.Count - 1]);
                    min = Convert.ToSingle(gd1[0].ToString());
                    gr = GraphRangeMax(max, min, graph.Measurement1, graph.Decimal1);
                    graph.Max1 = gr.Max1;
                    graph.Min1 = gr.Min1;
                }

                if (m_graph.AutoRange2 == true && gd2.Count > 0)
                {
                    gd2.Sort();
                    max = Convert.ToSingle(gd2[gd2.Count - 1]);
                    min = Convert.ToSingle(gd2[0].ToString());
                    gr = GraphRangeMax(max, min, graph.Measurement2, graph.Decimal2);
                    graph.Max2 = gr.Max1;
                    graph.Min2 = gr.Min1;
                }

                return true;
            }
            else
            {
                // No rows anywhere in the period. During a scroll, empty transmitters are built
                // the same way so the graph scrolls into empty time instead of failing; outside a
                // scroll the read fails.
                if (m_isleftright == true)
                {
                    TransmitterData td = new TransmitterData();

                    for (int t = 0; t < terminals.Length; t++)
                    {
                        DataRow[] trnRows = m_data.PC.TbTrn.Select(terminals[t].Transmitter.ID.ToString() + " = 送信器ID");

                        td = new TransmitterData();
                        td.ID = terminals[t].Transmitter.ID;
                        td.Name = p_MenuForm.TransmitterIDMessage(m_data.PC, terminals[t].Transmitter);
                        CHData[] chs = new CHData[2];
                        chs[0] = new CHData();
                        chs[1] = new CHData();
                        bool flg = false;
                        for (int i = 0; i < 2; i++)
                        {
                            string unit = string.Empty;
                            chs[i].Enabled = false;
                            if (trnRows.Length > 0)
                            {
                                int cnt = Convert.ToInt32(trnRows[0]["収録データ数"]);
                                unit = trnRows[0]["単位" + (i + 1).ToString()].ToString();
                                if (cnt > 0)
                                {
                                    if (graph.Measurement1 == unit || graph.Measurement2 == unit)
                                    {
                                        flg = true;
                                        chs[i].Enabled = true;
                                        chs[i].Unit = unit;
                                    }
                                }
                            }
                            chs[i].Graph.LogMaxValue = 0;
                            chs[i].Graph.LogMinValue = 0;
                        }

                        if (flg)
                        {
                            td.SetChs(chs);
                            tms.Add(td.Clone());
                        }
                    }
                    if (tms.Count <= 0)
                    {
                        return false;
                    }
                    else
                    {
                        graph.SetTransmitterData((TransmitterData[])tms.ToArray(typeof(TransmitterData)));
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Computes auto-range axis limits. It pads the data range by a quarter on each side,
        /// rounds to the decimals, clamps to the unit's limits (℃ -300..3000, %RH 0..100, V
        /// -20..20, others ±30000), and widens the span to a multiple of five steps of the last
        /// decimal place. The result is returned in Max1/Min1 whichever axis it is for.
        /// </summary>
        private GraphData GraphRangeMax(float max, float min, string unit, int _decimal)
        {
            float side = max - min;
            GraphData g = new GraphData();
            double Max = 0;
            double Min = 0;
            int keta = 0;
            // For max 28 and min 20 with 0 decimals, the side is 8, so the padded limits are 30
            // and 18.
            g.Max1 = Math.Round(max + (side / 4), _decimal);
            g.Min1 = Math.Round(min - (side / 4), _decimal);
            // keta converts limits into integer counts of the smallest decimal step: 1 for 0
            // decimals, 100 for 2.
            keta = (int)Math.Pow(10, _decimal);

            if (unit == "℃")
            {
                Max = 3000;
                Min = -300;

                if (g.Max1 > Max)
                {
                    g.Max1 = Max;
                }

                if (g.Min1 < Min)
                {
                    g.Min1 = Min;
                }

                // ℃ limits are truncated toward zero here, while the other units round the maximum
                // up and the minimum down.
                g.Max1 = (int)(g.Max1 * keta);
                g.Min1 = (int)(g.Min1 * keta);
            }
            else if (unit == "%RH")
            {
                Max = 100;
                Min = 0;

                if (g.Max1 > Max)
                {
                    g.Max1 = Max;
                }

                if (g.Min1 < Min)
                {
                    g.Min1 = Min;
                }

                g.Max1 = (int)Math.Ceiling(g.Max1 * keta);
                g.Min1 = (int)Math.Floor(g.Min1 * keta);
            }
            else if (unit == "V")
            {
                Max = 20;
                Min = -20;

                if (g.Max1 > Max)
                {
                    g.Max1 = Max;
                }

                if (g.Min1 < Min)
                {
                    g.Min1 = Min;
                }

                g.Max1 = (int)Math.Ceiling(g.Max1 * keta);
                g.Min1 = (int)Math.Floor(g.Min1 * keta);
            }
            else
            {
                Max = 30000;
                Min = -30000;

                if (g.Max1 > Max)
                {
                    g.Max1 = Max;
                }

                if (g.Min1 < Min)
                {
                    g.Min1 = Min;
                }

                g.Max1 = (int)Math.Ceiling(g.Max1 * keta);
                g.Min1 = (int)Math.Floor(g.Min1 * keta);
            }

            // A flat result becomes five steps wide. At the upper clamp the minimum moves down 5;
            // at the lower clamp the maximum moves up 5; otherwise it becomes +3 and -2. For %RH
            // with all values at 100 the limits become 95..100.
            if (g.Max1 == g.Min1)
            {
                #region key
                if (g.Max1 >= Max * keta)
                {
                    g.Min1 -= 5;
                }
                else if (g.Min1 <= Min * keta)
                {
                    g.Max1 += 5;
                }
                else
                {
                    g.Max1 += 3;
                    g.Min1 -= 2;
                }
                #endregion
            }
            else
            {
                // Widens alternately, top first, until the span divides by 5, moving the other
                // side when one is at its clamp. With 30 and 18 the span 12 leaves 2, so three
                // steps give 31, 17, 32, and the span 15 results in 32..17.
                int amari = (int)(g.Max1 - g.Min1) % 5;
                if (amari != 0)
                {
                    int loop = 5 - amari;
                    for (int i = 0; i < loop; i++)
                    {
                        switch (i % 2)
                        {
                            case 0:
                                if (g.Max1 >= Max * keta)
                                {
                                    g.Min1--;
                                }
                                else
                                {
                                    g.Max1++;
                                }
                                break;

                            default:

                                if (g.Min1 <= Min * keta)
                                {
                                    g.Max1++;
                                }
                                else
                                {
                                    g.Min1--;
                                }
                                break;
                        }
                    }
                }
            }
            // Converts step counts back to values.
            g.Max1 /= keta;
            g.Min1 /= keta;

            return g;
        }

        /// <summary>
        /// Returns max plus the smallest step from its ladder that is at least diff, or max
        /// unchanged when diff exceeds 900. For example, a diff of 7 gives max + 10 and a diff of
        /// 230 gives max + 250.
        /// </summary>
        private float GraphRangeTemp(float max, float min, float diff)
        {
            float flg = max;

            if (diff <= 1)
            {
                flg += 1;
            }
            else if (diff <= 2)
            {
                flg += 2;
            }
            else if (diff <= 2.5)
            {
                flg += 2.5F;
            }
            else if (diff <= 5)
            {
                flg += 5;
            }
            else if (diff <= 10)
            {
                flg += 10;
            }
            else if (diff <= 20)
            {
                flg += 20;
            }
            else if (diff <= 25)
            {
                flg += 25;
            }
            else if (diff <= 50)
            {
                flg += 50;
            }
            else if (diff <= 100)
            {
                flg += 100;
            }
            else if (diff <= 200)
            {
                flg += 200;
            }
            else if (diff <= 250)
            {
                flg += 250;
            }
            else if (diff <= 300)
            {
                flg += 300;
            }
            else if (diff <= 350)
            {
                flg += 350;
            }
            else if (diff <= 400)
            {
                flg += 400;
            }
            else if (diff <= 500)
            {
                flg += 500;
            }
            else if (diff <= 600)
            {
                flg += 600;
            }
            else if (diff <= 700)
            {
                flg += 700;
            }
            else if (diff <= 800)
            {
                flg += 800;
            }
            else if (diff <= 900)
            {
                flg += 900;
            }
            else
            {
                flg = max;
            }

            return flg;
        }

        /// <summary>
        /// Same ladder as GraphRangeTemp but stopping at 100; a larger diff returns max unchanged.
        /// </summary>
        private float GraphRangeHumidity(float max, float min, float diff)
        {
            float flg = max;
            if (diff <= 1)
            {
                flg += 1;
            }
            else if (diff <= 2)
            {
                flg += 2;
            }
            else if (diff <= 2.5)
            {
                flg += 2.5F;
            }
            else if (diff <= 5)
            {
                flg += 5;
            }
            else if (diff <= 10)
            {
                flg += 10;
            }
            else if (diff <= 20)
            {
                flg += 20;
            }
            else if (diff <= 25)
            {
                flg += 25;
            }
            else if (diff <= 50)
            {
                flg += 50;
            }
            else if (diff <= 100)
            {
                flg += 100;
            }
            else
            {
                flg = max;
            }

            return flg;
        }

        /// <summary>
        /// picture box　描画データの作成
        /// </summary>
        private void GraphDataSet(GraphData _graph)
        {
            // Thins each channel into buckets of kugiri seconds and keeps per bucket the minimum,
            // the maximum and up to three excluded-code points in time order, so the line keeps
            // its peaks with few points. It also recomputes each channel's count, missing count,
            // max, min and average over the displayed window, and replaces m_transmitter with
            // those copies.
            TransmitterData[] _newtd = new TransmitterData[m_transmitter.Length];
            // Sets the start, end, m_xmax and y limits that the bucketing and LineGraph rely on.
            GraphDataInit(_graph);
            // Paint shows no data while m_graphs is being rebuilt; the flag is set again only at
            // the very end.
            m_isDrawGraph = false;
            m_graphs = new DrawGraphData[m_transmitter.Length][][];

            Application.DoEvents();

            //収録データ数が多い場合に多少間引きして表示する。
            int kugiri = ThinningOutinterval(m_xmax);
            // Bucket width comes from the span: see ThinningOutinterval.
            clsCulc cs = new clsCulc();
            //間引きした時のデータ総数を求める
            int xmax = Convert.ToInt32(cs.ToRoundUp(m_xmax / kugiri, 0));
            this.BeginInvoke((MethodInvoker)(() =>
            {
                GraphStatus(GRAPH);
                // Progress assumes two channels per transmitter. Each bucket adds kugiri, and a
                // channel with no points adds m_xmax - kugiri in one step.
                progGraph.Maximum = m_transmitter.Length * 2 * m_xmax;
                progGraph.Value = 0;
            }));


            for (int i = 0; i < m_transmitter.Length; i++)
            {
                CHData[] c = m_transmitter[i].GetChs();
                CHData[] csnew = new CHData[c.Length];
                m_graphs[i] = new DrawGraphData[c.Length][];
                for (int h = 0; h < c.Length; h++)
                {
                    // radix (running max) and coefficient (running min) start at -99999 and 99999
                    // so the first valid value replaces both. A channel with no valid value keeps
                    // them, and CalcDataDisplay shows "---" when the minimum is not below 99999.
                    double radix = -99999d;
                    double coefficient = 99999d;
                    double ave = 0;
                    int avenum = 0;
                    int logerror = 0;
                    // All points of the channel, rescanned in full for every bucket, so the work
                    // is buckets times points.
                    GraphData.LogValue[] g = c[h].Graph.GetLogData();
                    // Every in-window point, unthinned; these become the channel's log data in the
                    // replacement transmitter.
                    ArrayList gdata = new ArrayList();
                    List<GraphData.LogValue> tmgraph = new List<GraphData.LogValue>();

                    // Buckets step from 0 to m_xmax in kugiri-second steps: with kugiri 99, bucket
                    // e = 198 takes points 198 to 296 s after the start, and the last bucket also
                    // takes everything after its start.
                    for(int e = 0; e < m_xmax; e = e + kugiri)
                    {
                        GraphData.LogValue g1 = new GraphData.LogValue();
                        GraphData.LogValue g2 = new GraphData.LogValue();
                        GraphData.LogValue g3 = new GraphData.LogValue();
                        GraphData.LogValue g4 = new GraphData.LogValue();
                        GraphData.LogValue g5 = new GraphData.LogValue();
                        bool addflg = false;
                        bool addflg1 = false;
                        bool addflg2 = false;
                        bool addflg3 = false;
                        bool addflg4 = false;
                        ArrayList errors = new ArrayList();

                        // g2 tracks the bucket minimum (starting at 99999) and g3 the maximum
                        // (starting at -99999). Both carry the default date until a valid value
                        // arrives, which later decides whether either point is emitted.
                        if (g.Length > 0)
                        {
                            g2.LogData = 99999d;
                            g3.LogData = -99999d;
                            g2.LogDate = new DateTime();
                            g3.LogDate = new DateTime();
                            g1.LogDate = new DateTime();
                        }

                        for (int j = 0; j < g.Length; j++)
                        {
                            TimeSpan ts = g[j].LogDate - m_dtstart;
                            //前の表示分秒＜データ取得開始時間
                            if (e <= ts.TotalSeconds)
                            {
                                //次表示分秒＞データ日時、または終了日時
                                if (e + kugiri > ts.TotalSeconds || e + kugiri >= m_xmax)
                                {
                                    //収録開始日時　≦データ日時　≦　収録終了日時
                                    if (g[j].LogDate >= m_dtstart && g[j].LogDate <= m_dtend)
                                    {
                                        // Points outside [m_dtstart, m_dtend] are ignored;
                                        // in-window points are kept whether they are valid or
                                        // excluded.
                                        gdata.Add(g[j]);
                                        // Excluded codes go to the error list instead of the
                                        // statistics; 32763 also counts as missing.
                                        if (g[j].LogData == 32771 || g[j].LogData == 32767 || g[j].LogData == 32769 ||
                                            g[j].LogData == 32765 || g[j].LogData == 32766 || g[j].LogData == 32764 || g[j].LogData == 32763 || g[j].LogData == 65536)
                                        {
                                            errors.Add(g[j]);
                                            if (g[j].LogData == 32763)
                                            {
                                                logerror += 1;
                                            }
                                        }
                                        else
                                        {
                                            ave += g[j].LogData;
                                            avenum += 1;

                                            if (g[j].LogData > radix)
                                            {
                                                radix = g[j].LogData;
                                            }

                                            if (g[j].LogData < coefficient)
                                            {
                                                coefficient = g[j].LogData;
                                            }
                                            // Strict comparisons keep the earliest point when
                                            // several share the minimum or maximum value.
                                            if (g2.LogData > g[j].LogData)
                                            {
                                                g2.LogDate = g[j].LogDate;
                                                g2.LogData = g[j].LogData;
                                                addflg2 = true;
                                            }

                                            if (g3.LogData < g[j].LogData)
                                            {
                                                g3.LogDate = g[j].LogDate;
                                                g3.LogData = g[j].LogData;
                                                addflg3 = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // A channel with no points skips all its buckets at once and ends with no
                        // drawing points.
                        if (g.Length == 0)
                        {
                            try
                            {
                                this.BeginInvoke((MethodInvoker)(() =>
                                {
                                    if (progGraph.Value + (m_xmax - kugiri) >= progGraph.Maximum)
                                    {
                                        progGraph.Value = progGraph.Maximum;
                                    }
                                    else
                                    {
                                        progGraph.Value = progGraph.Value + (m_xmax - kugiri);
                                    }
                                }));
                            }
                            catch (Exception)
                            {
                            }
                            break;
                        }

                        // With valid values present, each error is sorted by time into one of
                        // three slots: before both extremes (g1), between them (g5) or after both
                        // (g4). A later error overwrites an earlier one in the same slot. With
                        // only errors in the bucket, just the first error is kept.
                        if (errors.Count > 0)
                        {
                            if (addflg2 == true || addflg3 == true)
                            {
                                for (int k = 0; k < errors.Count; k++)
                                {
                                    GraphData.LogValue error = errors[k] as GraphData.LogValue;
                                    //最小値・最大値より前のエラー
                                    if (g2.LogDate > error.LogDate && g3.LogDate > error.LogDate)
                                    {
                                        g1.LogDate = error.LogDate;
                                        g1.LogData = error.LogData;
                                        addflg = true;
                                    }

                                    //最小値と最大値の間のエラー
                                    if (g2.LogDate < error.LogDate && g3.LogDate > error.LogDate ||
                                        g2.LogDate > error.LogDate && g3.LogDate < error.LogDate)
                                    {
                                        g5.LogDate = error.LogDate;
                                        g5.LogData = error.LogData;
                                        addflg1 = true;
                                    }

                                    //最小値・最大値より後のエラー
                                    if (g2.LogDate < error.LogDate && g3.LogDate < error.LogDate)
                                    {
                                        g4.LogDate = error.LogDate;
                                        g4.LogData = error.LogData;
                                        addflg4 = true;
                                    }
                                }
                            }
                            else
                            {
                                g4 = errors[0] as GraphData.LogValue;
                                tmgraph.Add(g4);
                            }
                        }

                        if (addflg == true)
                        {
                            tmgraph.Add(g1);
                        }
                        // Emits points in time order: g1, then the minimum and maximum in date
                        // order with g5 between them. When the minimum and maximum are the same
                        // point it is emitted once, and a bucket with neither emits nothing here.
                        if (g2.LogDate <= g3.LogDate)
                        {
                            if (addflg2 == true)
                            {
                                tmgraph.Add(g2);
                            }
                            if (addflg1 == true)
                            {
                                tmgraph.Add(g5);
                            }
                            if (g2.LogDate != g3.LogDate)
                            {
                                tmgraph.Add(g3);
                            }
                        }
                        else
                        {
                            tmgraph.Add(g3);
                            if (addflg1 == true)
                            {
                                tmgraph.Add(g5);
                            }
                            if (addflg2 == true)
                            {
                                tmgraph.Add(g2);
                            }
                        }
                        // The after-extremes error is added last unless its value equals the
                        // bucket minimum or maximum.
                        if (addflg4 == true)
                        {
                            if (g4.LogData != g2.LogData && g4.LogData != g3.LogData)
                            {
                                tmgraph.Add(g4);
                            }
                        }

                        try
                        {
                            this.BeginInvoke((MethodInvoker)(() =>
                            {
                                if (progGraph.Value + kugiri >= progGraph.Maximum)
                                {
                                    progGraph.Value = progGraph.Maximum;
                                }
                                else
                                {
                                    progGraph.Value = progGraph.Value + kugiri;
                                }
                            }));
                        }
                        catch (Exception)
                        {
                        }
                        Application.DoEvents();
                    }

                    // The window's unthinned points become the channel's log data, so the data
                    // display and export after a zoom see only the window.
                    GraphData.LogValue[] gvalue = (GraphData.LogValue[])gdata.ToArray(typeof(GraphData.LogValue));
                    csnew[h] = new CHData();
                    csnew[h].Unit = c[h].Unit;

                    csnew[h].Graph.SetLogData(gvalue);

                    // Drawing points store the value as text, which LineGraph compares against the
                    // code strings.
                    m_graphs[i][h] = new DrawGraphData[tmgraph.Count];
                    for (int j = 0; j < tmgraph.Count; j++)
                    {
                        m_graphs[i][h][j] = new DrawGraphData();
                        m_graphs[i][h][j].date = tmgraph[j].LogDate;
                        m_graphs[i][h][j].value = tmgraph[j].LogData.ToString();
                    }
                    Application.DoEvents();
                    // A closed form stops the rebuild here and leaves m_isDrawGraph false.
                    if (m_drawend)
                    {
                        return;
                    }
                    csnew[h].LogDataNum = gdata.Count;
                    csnew[h].LogErrorNum = logerror;

                    csnew[h].Enabled = c[h].Enabled;
                    csnew[h].Graph.LogSamplingInterval = c[h].Graph.LogSamplingInterval;
                    // Window statistics: for a channel with no valid value avenum is 0 and the
                    // average is the double 0/0 result, but CalcDataDisplay hides it because the
                    // minimum stays at 99999.
                    csnew[h].Graph.LogMaxValue = Convert.ToDouble(radix);
                    csnew[h].Graph.LogMinValue = Convert.ToDouble(coefficient);
                    csnew[h].Graph.LogAveValue = Convert.ToDouble(ave / avenum);
                }

                // The replacement transmitter copies the name and channels only.
                _newtd[i] = new TransmitterData();
                _newtd[i].Name = m_transmitter[i].Name;
                _newtd[i].SetChs(csnew);
                Thread.Sleep(10);
            }

            // From here on, CalcDataDisplay, the undo snapshots and the export all see the
            // window's values.
            m_transmitter = (TransmitterData[])_newtd.Clone();
            m_isDrawGraph = true;
        }

        /// <summary>
        /// Truncates start and end to whole minutes and extends the span to a multiple of 10
        /// minutes when it is at least 10 minutes long, or to 1 minute when it is empty. It then
        /// derives m_xmax and m_xlinenum and loads the y limits.
        /// </summary>
        private void GraphDataInit(GraphData _graph)
        {
            m_dtstart = _graph.StartDate;
            m_dtend = _graph.EndDate;

            // Formatting without seconds and parsing back drops the seconds: 10:03:45 becomes
            // 10:03.
            m_dtstart = Convert.ToDateTime(m_dtstart.ToString("yyyy/MM/dd HH:mm"));
            m_dtend = Convert.ToDateTime(m_dtend.ToString("yyyy/MM/dd HH:mm"));

            TimeSpan ts2 = m_dtend - m_dtstart;
            //10分単位に切り上げ
            if (ts2.TotalMinutes >= 10)
            {
                // The end moves forward one minute at a time: 10:03 to 10:27 (24 min) becomes
                // 10:03 to 10:33 (30 min).
                while (ts2.TotalMinutes % 10 != 0)
                {
                    m_dtend = m_dtend.AddMinutes(1);
                    ts2 = m_dtend - m_dtstart;
                }
            }
            if (ts2.TotalMinutes == 0)
            {
                m_dtend = m_dtend.AddMinutes(1);
                ts2 = m_dtend - m_dtstart;
            }

            // m_xmax is the span in seconds: 30 minutes gives 1800.
            m_xmax = (int)ts2.TotalSeconds;
            int r = 0;
            // Ten divisions when the span is a multiple of 10 minutes. A shorter span of n minutes
            // gives n divisions: for 7 minutes, 7 % 10 = 7, then 7 % 7 = 0, so the value is 7.
            for (int i = 10; i != 0; i = r)
            {
                r = Convert.ToInt32(ts2.TotalMinutes) % i;
                m_xlinenum = i;
            }

                m_ymin1 = (float)_graph.Min1;
                m_ymax1 = (float)_graph.Max1;
                m_ymin2 = (float)_graph.Min2;
                m_ymax2 = (float)_graph.Max2;

                // Equal limits become 0..limit; for example, 25 and 25 give 0..25. Limits of 0 and
                // 0 stay flat, and LineGraph then falls back to the other axis.
                if (m_ymin1 == m_ymax1)
                {
                    m_ymin1 = 0;
                }

                if (m_ymin2 == m_ymax2)
                {
                    m_ymin2 = 0;
                }
        }

        /// <summary>
        /// Rounds the minute down to a multiple of 5 using its last digit, keeping hour and
        /// seconds: 10:37:12 becomes 10:35:12 and 10:34 becomes 10:30.
        /// </summary>
        private DateTime DateTimeRoundDown(DateTime dt)
        {
            DateTime datetime = new DateTime();
            string format = "yyyy/MM/dd HH:mm:ss";      // 表示形式は必要に応じて変更してください
            string hour;
            string min;
            string sec;
            string date;

            hour = dt.Hour.ToString("00");
            min = dt.Minute.ToString("00");
            sec = dt.Second.ToString("00");

            if (Convert.ToInt32(min.Substring(1, 1)) < 5)
            {
                min = min.Substring(0, 1) + "0";
            }
            else
            {
                min = min.Substring(0, 1) + "5";
            }

            date = dt.Date.ToString("yyyy/MM/dd ") + hour.ToString() + ":" + min.ToString() + ":" + sec.ToString();

            // The rebuilt text must match the format exactly, or ParseExact throws.
            datetime = DateTime.ParseExact(date, format, null);
            return datetime;
        }

        /// <summary>
        /// Rounds the minute up to a multiple of 5, keeping the seconds. For example, 10:32 becomes
        /// 10:35, 10:37 becomes 10:40, 10:35 stays, and 10:56 to 10:59 become the next hour at :00;
        /// at 23:56 the date moves to the next day at 00:00.
        /// </summary>
        private DateTime DateTimeRoundUp(DateTime dt)
        {
            DateTime datetime = new DateTime();
            string format = "yyyy/MM/dd HH:mm:ss";      // 表示形式は必要に応じて変更してください
            int bai;
            string hour;
            string min;
            string sec;
            string date;

            hour = dt.Hour.ToString("00");
            min = dt.Minute.ToString("00");
            sec = dt.Second.ToString("00");

            if (Convert.ToInt32(min.Substring(0, 2)) > 55)
            {
                if (dt.Hour < 23)
                {
                    hour = (dt.Hour + 1).ToString("00");
                }
                else
                {
                    hour = "00";
                    dt = dt.Date.AddDays(1);
                }

                min = "00";
            }
            else
            {
                // A last digit of 1–4 goes to 5; a digit of 6–9 goes to the next ten; 0 and 5
                // stay.
                bai = Convert.ToInt32(min.Substring(1, 1));
                if (bai != 0)
                {
                    if (bai > 5)
                    {
                        min = (Convert.ToInt32(min.Substring(0, 1)) + 1).ToString() + "0";
                    }
                    else
                    {
                        min = min.Substring(0, 1) + "5";
                    }
                }
            }

            date = dt.Date.ToString("yyyy/MM/dd ") + hour.ToString() + ":" + min.ToString() + ":" + sec.ToString();

            datetime = DateTime.ParseExact(date, format, null);
            return datetime;
        }

        /// <summary>
        /// Maps a unit string to a label text; any unit not listed gives "設定なし".
        /// </summary>
        private string LineTextReturn(string measument)
        {
            string logstring = string.Empty;
            if (measument == "℃")
            {
                logstring = "TEMP";
            }
            else if (measument == "%RH")
            {
                logstring = "HUME";
            }
            else if (measument == "mV")
            {
                logstring = "電圧(mv)";
            }
            else if (measument == "V")
            {
                logstring = "電圧(V)";
            }
            else if (measument == "ppm")
            {
                logstring = "濃度";
            }
            else if (measument == "%O2")
            {
                logstring = "酸素";
            }
            else if (measument == "kWh")
            {
                logstring = "電力(kWh)";
            }
            else if (measument == "Wh")
            {
                logstring = "電力(Wh)";
            }
            else
            {
                logstring = "設定なし";
            }

            return logstring;
        }

        /// <summary>
        /// Posts the status label update to the UI thread, so it may be called from the worker.
        /// Only the four status constants change anything, and CANCEL also resets the progress bar.
        /// </summary>
        private void GraphStatus(int index)
        {
            this.BeginInvoke((MethodInvoker)(() =>
                        {
                            switch (index)
                            {
                                case DATAREAD:
                                    lblStatus.Text = "データ取得中";
                                    lblStatus.ProgressText = "データ取得中";
                                    lblStatus.TextAlign = ContentAlignment.MiddleCenter;
                                    lblStatus.StopWatch();
                                    lblStatus.BackColor = Color.Orange;
                                    break;
                                case CANCEL:
                                    lblStatus.Text = "グラフ描画中止";
                                    lblStatus.TextAlign = ContentAlignment.MiddleCenter;
                                    lblStatus.StopWatch();
                                    progGraph.Value = 0;
                                    lblStatus.BackColor = Color.Yellow;
                                    break;
                                case GRAPH:
                                    lblStatus.Text = "グラフ描画中";
                                    lblStatus.ProgressText = "グラフ描画中";
                                    lblStatus.TextAlign = ContentAlignment.MiddleCenter;
                                    lblStatus.StopWatch();
                                    lblStatus.BackColor = Color.Orange;
                                    break;
                                case COMPLETE:
                                    lblStatus.StopWatch();
                                    lblStatus.Text = "グラフ描画完了";
                                    lblStatus.ProgressText = "グラフ描画完了";
                                    lblStatus.TextAlign = ContentAlignment.MiddleCenter;
                                    lblStatus.BackColor = Color.DodgerBlue;
                                    break;
                            }
                        }));
        }

        /// <summary>
        /// Writes the current settings, the security labels, each transmitter's channel summaries
        /// and dated values, and an author line as Shift_JIS text. It then encrypts the text into a
        /// timestamped .mder file in the same folder, deletes the plain text, and records the
        /// operation on success.
        /// </summary>
        private void GraphDataOutPut(String filename)
        {
            Encoding enc = Encoding.GetEncoding("Shift_JIS");
            StreamWriter sw;
            clsCommonKey cck = new clsCommonKey();
            string rfilepath = @"C:\JALVALOR\MD8";
            string fileSourcePath = rfilepath + "/" + filename;

            try
            {
                if (Directory.Exists(rfilepath) == false)
                {
                    Directory.CreateDirectory(rfilepath);
                }
                // If the folder or file cannot be created, the error is shown and nothing else
                // happens.
                sw = new StreamWriter(fileSourcePath, false, enc);
            }
            catch (Exception ex)
            {
                m_msg.MessageShowDefault1(this, ex.Message, "電子記録・署名用グラフの保存", 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            bool errflg = false;
            string newfilename = string.Empty;
            try
            {
                sw.Write("ユーザーID表記\r\n");
                sw.Write(m_data.Security.IsUserIDView + "\r\n");

                sw.Write("レベル高有無, レベル高名称, レベル中有無, レベル中名称, レベル低有無, レベル低名称, 作成有無, 作成名称\r\n");
                sw.Write(m_data.Security.IsHighLevel + "," + m_data.Security.HighLevel + "," +
                    m_data.Security.IsMiddleLevel + "," + m_data.Security.MiddleLevel + "," +
                    m_data.Security.IsLowLevel + "," + m_data.Security.LowLevel + "," +
                    m_data.Security.IsAuthor + "," + m_data.Security.Author + "\r\n");

                sw.Write("開始日時, 終了日時, プロット, 測定種1, 測定種2, 上限値1, 下限値1, 上限値2, 下限値2, 基準線1表示, 基準線1_1, 基準線1_2, 基準線2表示, 基準線2_1, 基準線2_2\r\n");
                // Dates are the truncated and extended m_dtstart/m_dtend, not the raw settings
                // dates.
                sw.Write(m_dtstart + "," + m_dtend + "," + m_graph.IsPlot + "," + m_graph.Measurement1 + "," + m_graph.Measurement2 + "," + m_graph.Max1 + "," + m_graph.Min1 + "," + m_graph.Max2 + "," + m_graph.Min2 + "," + m_graph.IsStandardLineStart1 + "," + m_graph.StandardLineStart1_1 + "," + m_graph.StandardLineStart1_2 + "," + m_graph.IsStandardLineStart2 + "," + m_graph.StandardLineStart2_1 + "," + m_graph.StandardLineStart2_2 + "\r\n");

                // After a zoom, m_graph holds the windowed transmitters, so only the points in the
                // window are exported.
                TransmitterData[] td = m_graph.GetTransmitterData();
                for (int i = 0; i < td.Length; i++)
                {
                    CHData[] c = td[i].GetChs();

                    // Exactly two channels are read per transmitter.
                    GraphData.LogValue[] mop1 = c[0].Graph.GetLogData();
                    GraphData.LogValue[] mop2 = c[1].Graph.GetLogData();

                    int max;
                    if (mop1.Length > mop2.Length)
                    {
                        max = mop1.Length;
                    }
                    else
                    {
                        max = mop2.Length;
                    }
                    sw.Write("送信器ID, 送信器名称\r\n");
                    sw.Write(td[i].ID + "," + td[i].Name + "\r\n");
                    sw.Write("CH1計測値, 単位, 収録データ数, 欠損データ数, 測定間隔, 最高値, 最低値, 平均値\r\n");
                    if (mop1.Length > 0)
                    {
                        sw.Write(string.Empty + "," + c[0].Unit + "," + c[0].LogDataNum + "," + c[0].LogErrorNum + "," + c[0].Graph.LogSamplingInterval + "," + 
                            Convert.ToSingle(c[0].Graph.LogMaxValue) + "," + Convert.ToSingle(c[0].Graph.LogMinValue) + "," + Convert.ToSingle(c[0].Graph.LogAveValue) + ",\r\n");
                    }
                    else
                    {
                        sw.Write(string.Empty + "," + string.Empty + "," + string.Empty + ","
                            + string.Empty + "," + string.Empty + "\r\n");
                    }

                    sw.Write("CH2計測値, 最大値, 最小値, 単位, 収録データ数, 欠損データ数, 測定間隔, 最高値, 最低値, 平均値\r\n");
                    if (mop2.Length > 0)
                    {
                        sw.Write(string.Empty + "," + c[1].Unit + "," + c[1].LogDataNum + "," + c[1].LogErrorNum + "," + c[1].Graph.LogSamplingInterval + "," +
                            Convert.ToSingle(c[1].Graph.LogMaxValue) + "," + Convert.ToSingle(c[1].Graph.LogMinValue) + "," + Convert.ToSingle(c[1].Graph.LogAveValue) + ",\r\n");
                    }
                    else
                    {
                        sw.Write(string.Empty + "," + string.Empty + "," + string.Empty + ","
                            + string.Empty + "," + string.Empty + "\r\n");
                    }

                    sw.Write("日時, CH1, CH2\r\n");
                    // Rows are written up to the longer channel's length. The date comes from that
                    // channel, and the shorter channel leaves its cell empty past its end.
                    for (int j = 0; j < max; j++)
                    {

                        if (mop1.Length > mop2.Length)
                        {
                            sw.Write(mop1[j].LogDate + ",");
                        }
                        else
                        {
                            sw.Write(mop2[j].LogDate + ",");
                        }

                        if (j < mop1.Length)
                        {
                            sw.Write(Convert.ToSingle(mop1[j].LogData) + ",");
                        }
                        else
                        {
                            sw.Write(string.Empty + ",");
                        }

                        if (j < mop2.Length)
                        {
                            sw.Write(Convert.ToSingle(mop2[j].LogData) + ",");
                        }
                        else
                        {
                            sw.Write(string.Empty + ",");
                        }

                        sw.Write("\r\n");
                    }

                    sw.Write("End\r\n");
                }

                string name = string.Empty;
                // The author name is the user ID or the full name, depending on the security
                // setting.
                if (m_data.Security.IsUserIDView == true)
                {
                    name = m_data.User.UserID;
                }
                else
                {
                    name = m_data.User.FullName;
                }

                sw.Write("作成者, 日付, 名前, コメント\r\n");
                sw.Write(m_data.Security.Author + "," + DateTime.Now.ToString("yyyy年MM月dd日 HH時mm分ss秒") + "," + name + "," + m_data.User.Comment + ",\r\n");
                // The writer is closed before encryption reads the source file.
                sw.Close();

                newfilename = DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".mder";
                string fileDestPath = rfilepath + "/" + newfilename;
                cck.EncryptFile(fileSourcePath, fileDestPath, "ENCRYPTION_KEY_PLACEHOLDER");

            }
            catch (Exception ex)
            {
                m_debug.DebugLog("GraphDataOutPut", ex);
                errflg = true;

            }
            finally
            {
                // The plain text file is removed whether or not encryption succeeded.
                sw.Dispose();
                if (File.Exists(fileSourcePath))
                    File.Delete(fileSourcePath);
            }
            // The history record and the success message appear only when writing and encryption
            // raised nothing.
            if (errflg != true)
            {
                using (LogDataDb ldd = new LogDataDb())
                {
                    ldd.InsertOperationHistory(m_data.User.UserID, m_data.User.FullName, "グラフデータファイルの保存", "グラフデータファイルの保存", m_data.User.Comment, "[作成したファイル名]\r\n" + newfilename);
                }
                m_msg.MessageShowDefault1(this, "グラフデータファイルを作成しました", "グラフデータ作成", 
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void dgvgraph_Scroll(object sender, ScrollEventArgs e)
        {
        }

        /// <summary>
        /// Starts a zoom drag only when no drag is active, the grid has more than one horizontal
        /// division, and a graph is drawn. The press must be a left click inside the plot area
        /// inset by 5 pixels: x from 55 to width − 55 and y from 5 to height − 5, so 55..920 across
        /// at the default width of 975.
        /// </summary>
        private void picTrendGraph_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.m_isMouseDown == true || this.m_ylinenum <= 1 || m_isDrawGraph == false)
            {
                return;
            }
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (e.X >= GRAPHLEFT + GRAPHOFFSET &&
                    e.X <= this.picTrendGraph.Width - GRAPHRIGHT - GRAPHOFFSET)
                {
                    if (e.Y >= GRAPHOFFSET &&
                        e.Y <= this.picTrendGraph.Height - GRAPHOFFSET)
                    {
                        this.picTrendGraph.Focus();

                        m_OldPoint.X = e.X;
                        m_OldPoint.Y = e.Y;
                        m_NewPoint.X = e.X;
                        m_NewPoint.Y = e.Y;
                        this.m_isMouseDown = true;
                    }
                }
            }
        }

        /// <summary>
        /// Clamps the dragged corner to the same area as MouseDown, so the rectangle never leaves
        /// the plot, and repaints to show it.
        /// </summary>
        private void picTrendGraph_MouseMove(object sender, MouseEventArgs e)
        {
            if (this.m_isMouseDown == true)
            {
                m_NewPoint.X = e.X;
                m_NewPoint.Y = e.Y;

                if (m_NewPoint.X < GRAPHLEFT + GRAPHOFFSET)
                {
                    m_NewPoint.X = GRAPHLEFT + GRAPHOFFSET;
                }
                if (m_NewPoint.X > this.picTrendGraph.Width - GRAPHRIGHT - GRAPHOFFSET)
                {
                    m_NewPoint.X = this.picTrendGraph.Width - GRAPHRIGHT - GRAPHOFFSET;
                }

                if (m_NewPoint.Y < GRAPHOFFSET)
                {
                    m_NewPoint.Y = GRAPHOFFSET;
                }
                if (m_NewPoint.Y > this.picTrendGraph.Height - GRAPHOFFSET)
                {
                    m_NewPoint.Y = this.picTrendGraph.Height - GRAPHOFFSET;
                }

                this.picTrendGraph.Refresh();
            }
        }

        /// <summary>
        /// Zooms only for a real drag whose corners differ; a plain click just ends the drag. The
        /// current range, the transmitters and a zoom marker are pushed before GraphExpansion
        /// changes them, and the recomputation runs on the UI thread without the worker.
        /// </summary>
        private void picTrendGraph_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.m_isMouseDown && m_OldPoint.X >= GRAPHLEFT && m_NewPoint.X >= GRAPHLEFT && m_OldPoint != m_NewPoint)
            {
                m_isMouseDown = false;
                // Only this single value is saved, so 前に戻る restores the division count from before
                // the latest zoom.
                m_beforeylinenum = m_ylinenum;
                前に戻るToolStripMenuItem.Enabled = false;
                元に戻すToolStripMenuItem.Enabled = false;
                m_argraphListex[0].Add(m_graphExpansion.Clone());
                m_argraphListex[1].Add(m_transmitter.Clone());
                m_argraphListex[2].Add(true);
                    MenuEnable(false);
                    m_isGraphExpansion = true;

                    GraphExpansion(m_OldPoint, m_NewPoint);
                    // Rows 2–7 of the grid are refreshed from the windowed statistics, and m_graph
                    // takes the windowed transmitters for the data display and export.
                    CalcDataDisplay();
                    m_graph.SetTransmitterData(m_transmitter);

                    picTrendGraph.Refresh();
                    pnGraph.Refresh();
                    前に戻るToolStripMenuItem.Enabled = true;
                    元に戻すToolStripMenuItem.Enabled = true;
                    MenuEnable(true);
                    m_isGraphExpansion = false;
                    GraphStatus(COMPLETE);
            }
            // Cleared on every mouse-up, so an invalid drag never leaves the rectangle on screen.
            this.m_isMouseDown = false;
        }

        /// <summary>
        /// Pops the latest zoom or scroll entry, restores its range and transmitters, and redraws
        /// it on the UI thread. When the stack becomes empty, m_graph and the visible range go back
        /// to the snapshot from the last settings draw.
        /// </summary>
        private void 前に戻るToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (m_argraphListex[0].Count > 0)
            {
                m_ylinenum = m_beforeylinenum;
                GraphData g = (GraphData)m_argraphListex[0][m_argraphListex[0].Count - 1];
                m_graphExpansion = g.Clone();
                m_transmitter = (TransmitterData[])m_argraphListex[1][m_argraphListex[1].Count - 1];
                前に戻るToolStripMenuItem.Enabled = false;
                元に戻すToolStripMenuItem.Enabled = false;
                MenuEnable(false);
                m_isGraphExpansion = true;
                // g is the range before the popped step, so GraphDataSet redraws exactly what was
                // shown before it.
                GraphDataSet(g);
                CalcDataDisplay();
                m_graph.SetTransmitterData(m_transmitter);
                // All three stacks are popped together to stay aligned.
                m_argraphListex[0].RemoveAt(m_argraphListex[0].Count - 1);
                m_argraphListex[1].RemoveAt(m_argraphListex[1].Count - 1);
                m_argraphListex[2].RemoveAt(m_argraphListex[2].Count - 1);
                if (m_argraphListex[0].Count <= 0)
                {
                    m_graph = m_graphBackUp.Clone();
                    m_graphExpansion = m_graphBackUp.Clone();
                    m_ylinenum = 5;
                    前に戻るToolStripMenuItem.Enabled = false;
                    元に戻すToolStripMenuItem.Enabled = false;
                }
                else
                {
                    前に戻るToolStripMenuItem.Enabled = true;
                    元に戻すToolStripMenuItem.Enabled = true;
                }

                picTrendGraph.Refresh();
                pnGraph.Refresh();
                MenuEnable(true);
                m_isGraphExpansion = false;
                GraphStatus(COMPLETE);
            }
        }

        /// <summary>
        /// Clears the whole history, restores the settings and transmitters saved after the last
        /// settings draw, and redraws them on the UI thread with five divisions.
        /// </summary>
        private void 元に戻すToolStripMenuItem_Click(object sender, EventArgs e)
        {
            前に戻るToolStripMenuItem.Enabled = false;
            元に戻すToolStripMenuItem.Enabled = false;
            MenuEnable(false);
            m_isGraphExpansion = true;
            m_ylinenum = 5;
            m_beforeylinenum = 5;
            m_argraphList.Clear();
            m_argraphListex[0].Clear();
            m_argraphListex[1].Clear();
            m_argraphListex[2].Clear();
            m_graphExpansion = m_graphBackUp.Clone();
            m_graph = m_graphBackUp.Clone();
            m_transmitter = (TransmitterData[])m_transmitterCopy.Clone();
            GraphDataSet(m_graphBackUp);
            CalcDataDisplay();
            m_graph.SetTransmitterData(m_transmitter);

            picTrendGraph.Refresh();
            pnGraph.Refresh();
            MenuEnable(true);
            m_isGraphExpansion = false;
            GraphStatus(COMPLETE);
        }

        private void 右にスクロールToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RightScroll();
        }

        private void 左にスクロールToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LeftScroll();
        }

        /// <summary>
        /// Shifts the visible range later by one grid division and rereads the database through
        /// GraphView, waiting for it. The y limits are kept from the current view, and the previous
        /// state is pushed for undo.
        /// </summary>
        private void RightScroll()
        {
            if (m_isleftright == true)
            {
                return;
            }
            TimeSpan ts = m_dtend - m_dtstart;
            // One division in whole minutes: a 60-minute span with 10 divisions moves by 6
            // minutes.
            m_interval = new TimeSpan(0, Convert.ToInt32(ts.TotalMinutes / m_xlinenum), 0);
            DateTime starttime = m_graphExpansion.StartDate + m_interval;
            DateTime endtime = m_graphExpansion.EndDate + m_interval;
            // Both ends of the shifted range must fall strictly between these two dates, or
            // nothing happens.
            DateTime tmdt = new DateTime(2000, 1, 1, 0, 0, 0);
            DateTime tmdt1 = new DateTime(2050, 12, 31, 23, 59, 0);

            if (starttime > tmdt && starttime < tmdt1 && endtime > tmdt && endtime < tmdt1)
            {
                m_isleftright = true;
                前に戻るToolStripMenuItem.Enabled = false;
                元に戻すToolStripMenuItem.Enabled = false;
                右にスクロールToolStripMenuItem.Enabled = false;
                左にスクロールToolStripMenuItem.Enabled = false;

                bool isex = false;
                // The top entry's marker tells whether the current view came from a zoom.
                if (m_argraphListex[2].Count > 0)
                {
                    isex = Convert.ToBoolean(m_argraphListex[2][m_argraphListex[2].Count - 1]);
                }

                // After a zoom, the zoomed range itself is saved. Otherwise m_graph first takes
                // the visible dates, then a copy of it is saved.
                if (isex == true)
                {
                    m_argraphListex[0].Add(m_graphExpansion.Clone());
                }
                else
                {
                    m_graph.StartDate = m_graphExpansion.StartDate;
                    m_graph.EndDate = m_graphExpansion.EndDate;
                    m_argraphListex[0].Add(m_graph.Clone());
                }
                m_argraphListex[1].Add(m_transmitter.Clone());
                m_argraphListex[2].Add(false);
                // Auto range is switched off during the reread so LogDataRead keeps the current y
                // limits, and restored afterwards.
                bool atorange1 = m_graph.AutoRange1;
                bool atorange2 = m_graph.AutoRange2;
                m_graph.AutoRange1 = false;
                m_graph.AutoRange2 = false;

                m_graph.StartDate = starttime;
                m_graph.EndDate = endtime;

                m_graph.Min1 = m_graphExpansion.Min1;
                m_graph.Max1 = m_graphExpansion.Max1;
                m_graph.Min2 = m_graphExpansion.Min2;
                m_graph.Max2 = m_graphExpansion.Max2;
                // GraphDisplay resets m_graphExpansion to the new range, so repeated scrolls keep
                // stepping forward from it.
                GraphView();

                // The flag is cleared in a UI-thread callback, so messages must be pumped while
                // waiting.
                while (p_MenuForm.p_IsGraphPrint)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                m_graph.AutoRange1 = atorange1;
                m_graph.AutoRange2 = atorange2;

                if (m_argraphListex[0].Count > 0)
                {
                    前に戻るToolStripMenuItem.Enabled = true;
                    元に戻すToolStripMenuItem.Enabled = true;
                }
                右にスクロールToolStripMenuItem.Enabled = true;
                左にスクロールToolStripMenuItem.Enabled = true;

                this.Focus();

                m_isleftright = false;
            }
        }

        /// <summary>
        /// Mirror of RightScroll, shifting one division earlier, with an end bound of 2051-01-01
        /// instead of 2050-12-31 23:59.
        /// </summary>
        private void LeftScroll()
        {
            if (m_isleftright == true)
            {
                return;
            }
            TimeSpan ts = m_dtend - m_dtstart;
            m_interval = new TimeSpan(0, Convert.ToInt32(ts.TotalMinutes / m_xlinenum), 0);
            DateTime starttime = m_graphExpansion.StartDate - m_interval;
            DateTime endtime = m_graphExpansion.EndDate - m_interval;
            DateTime tmdt = new DateTime(2000, 1, 1);
            DateTime tmdt1 = new DateTime(2051, 1, 1);

            if (starttime > tmdt && starttime < tmdt1 && endtime > tmdt && endtime < tmdt1)
            {
                m_isleftright = true;

                前に戻るToolStripMenuItem.Enabled = false;
                元に戻すToolStripMenuItem.Enabled = false;
                右にスクロールToolStripMenuItem.Enabled = false;
                左にスクロールToolStripMenuItem.Enabled = false;

                bool isex = false;
                if (m_argraphListex[2].Count > 0)
                {
                    isex = Convert.ToBoolean(m_argraphListex[2][m_argraphListex[2].Count - 1]);
                }

                if (isex == true)
                {
                    m_argraphListex[0].Add(m_graphExpansion.Clone());
                }
                else
                {
                    m_graph.StartDate = m_graphExpansion.StartDate;
                    m_graph.EndDate = m_graphExpansion.EndDate;
                    m_argraphListex[0].Add(m_graph.Clone());
                }
                m_argraphListex[1].Add(m_transmitter.Clone());
                m_argraphListex[2].Add(false);

                bool atorange1 = m_graph.AutoRange1;
                bool atorange2 = m_graph.AutoRange2;
                m_graph.AutoRange1 = false;
                m_graph.AutoRange2 = false;
                m_graph.StartDate = starttime;
                m_graph.EndDate = endtime;
                m_graph.Min1 = m_graphExpansion.Min1;
                m_graph.Max1 = m_graphExpansion.Max1;
                m_graph.Min2 = m_graphExpansion.Min2;
                m_graph.Max2 = m_graphExpansion.Max2;
                GraphView();

                while (p_MenuForm.p_IsGraphPrint)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
                m_graph.AutoRange1 = atorange1;
                m_graph.AutoRange2 = atorange2;

                if (m_argraphListex[0].Count > 0)
                {
                    前に戻るToolStripMenuItem.Enabled = true;
                    元に戻すToolStripMenuItem.Enabled = true;
                }
                右にスクロールToolStripMenuItem.Enabled = true;
                左にスクロールToolStripMenuItem.Enabled = true;

                this.Focus();

                m_isleftright = false;
            }
        }

        /// <summary>
        /// Converts the dragged pixel rectangle into a new time range and y limits for both axes,
        /// rounds the limits to whole decimal steps spanning a multiple of five, picks the division
        /// count, and redraws the window with GraphDataSet.
        /// </summary>
        private void GraphExpansion(PointF point1, PointF point2)
        {
            // Plot width without the two 50-pixel side margins: 975 − 100 = 875.
            int cwidth = picTrendGraph.Width - 50 - 50;
            int cheight = picTrendGraph.Height;
            TimeSpan ts = m_dtend - m_dtstart;
            float tlen1 = m_ymax1 - m_ymin1;
            float tlen2 = m_ymax2 - m_ymin2;

            // Minutes per pixel across the plot, and value per pixel over the full picture height
            // for each axis.
            double tgpp = ts.TotalMinutes / cwidth;
            double tVpp = tlen1 / cheight;
            double tVpp1 = tlen2 / cheight;

            DateTime testd = m_dtstart;
            DateTime testd1 = m_dtend;
            float testYmax1 = m_ymax1;
            float testYmax2 = m_ymax2;
            float testYmin1 = m_ymin1;
            float testYmin2 = m_ymin2;

            float x1 = 0;
            float x2 = 0;
            if (m_NewPoint.X >= m_OldPoint.X)
            {
                x1 = point1.X;
                x2 = point2.X;
            }
            else
            {
                x1 = point2.X;
                x2 = point1.X;
            }

            int ctst, cten;
            TimeSpan tsts, tsts2;
            // Spans of 5 minutes or less keep their dates, so such a zoom changes only the y
            // limits.
            if (ts.TotalMinutes > 5)
            {
                // Offsets are whole minutes from the start: with a 1750-minute span (2 min per
                // pixel), x 100 and 300 give 100 and 500 minutes.
                ctst = (int)((x1 - 50) * tgpp);
                cten = (int)((x2 - 50) * tgpp);
                tsts = new TimeSpan(0, ctst, 0);
                testd = m_dtstart + tsts;
                tsts2 = new TimeSpan(0, cten, 0);
                testd1 = m_dtstart + tsts2;
            }

            clsCulc cs = new clsCulc();
            float result;
            short decimal1 = 1;
            short decimal2 = 0;
                float y1 = 0;
                float y2 = 0;
                if (m_NewPoint.Y >= m_OldPoint.Y)
                {
                    y1 = point1.Y;
                    y2 = point2.Y;
                }
                else
                {
                    y1 = point2.Y;
                    y2 = point1.Y;
                }
                // The upper pixel gives the maximum. With height 376 and axis 0 to 37.6 (0.1 per
                // pixel), y 76 gives 30.0 and y 276 gives 10.0.
                result = (float)m_ymin1 + (float)((cheight - y1) * tVpp);
                testYmax1 = result;
                result = (float)m_ymin1 + (float)((cheight - y2) * tVpp);
                testYmin1 = result;

                result = (float)m_ymin2 + (float)((cheight - y1) * tVpp1);
                testYmax2 = result;
                result = (float)m_ymin2 + (float)((cheight - y2) * tVpp1);
                testYmin2 = result;

                decimal1 = (short)m_graph.Decimal1;
                decimal2 = (short)m_graph.Decimal2;

                // The same five-step widening as GraphRangeMax but without clamps: limits are
                // counted in steps of the axis decimals and widened top first.
                int keta = (int)Math.Pow(10, decimal1);

                testYmax1 = (int)Math.Ceiling(testYmax1 * keta);
                testYmin1 = (int)Math.Floor(testYmin1 * keta);

                //5刻みの場合　
                int amari = (int)(testYmax1 - testYmin1) % 5;
                if (amari != 0)
                {
                    int loop = 5 - amari;
                    for (int i = 0; i < loop; i++)
                    {
                        if ((i % 2) == 0)
                        {
                            testYmax1++;
                        }
                        else
                        {
                            testYmin1--;
                        }
                    }
                }

                testYmax1 = testYmax1 / keta;
                testYmin1 = testYmin1 / keta;

                keta = (int)Math.Pow(10, decimal2);

                testYmax2 = (int)Math.Ceiling(testYmax2 * keta);
                testYmin2 = (int)Math.Floor(testYmin2 * keta);

                //5刻みの場合　
                amari = (int)(testYmax2 - testYmin2) % 5;
                if (amari != 0)
                {
                    int loop = 5 - amari;
                    for (int i = 0; i < loop; i++)
                    {
                        if ((i % 2) == 0)
                        {
                            testYmax2++;
                        }
                        else
                        {
                            testYmin2--;
                        }
                    }
                }

                testYmax2 = testYmax2 / keta;
                testYmin2 = testYmin2 / keta;

            // Divisions follow axis 1 unless its new range is flat, in which case axis 2 decides.
            if (testYmax1 != testYmin1)
            {
                YLineJufge(testYmax1, testYmin1, decimal1);
            }
            else
            {
                YLineJufge(testYmax2, testYmin2, decimal2);
            }

            m_graphExpansion.StartDate = testd;
            m_graphExpansion.EndDate = testd1;
            m_graphExpansion.Min1 = testYmin1;
            m_graphExpansion.Max1 = testYmax1;
            m_graphExpansion.Min2 = testYmin2;
            m_graphExpansion.Max2 = testYmax2;
            // The new range is stored in m_graphExpansion before redrawing, so later zooms and
            // scrolls start from it.
            GraphDataSet(m_graphExpansion);

        }

        /// <summary>
        /// Sets m_ylinenum to the largest count from 5 down to 1 that fits the range in units of
        /// the last decimal place. Any range wider than five units gets 5 at once. With 0 decimals,
        /// a range of 3 tries 5 and 4, then 3 divides evenly, giving 3.
        /// </summary>
        private void YLineJufge(float _max, float _min, short _decimal)
        {
            //5で刻んでいる
            for (int i = 0; i < 5; i++)
            {
                // Candidate step: 5, 4, 3, 2 or 1 units of the last decimal; with 1 decimal, 5
                // units is 0.5.
                decimal n1 = Convert.ToDecimal(5 - i) / Convert.ToDecimal(Math.Pow(10, _decimal));
                decimal n2 = Convert.ToDecimal((float)_max) - Convert.ToDecimal((float)_min);
                decimal amari = n2 % n1;

                if (n2 > n1)
                {
                    _min -= Convert.ToSingle((float)(n1 - amari));
                    amari = 0;
                }

                // A range below one unit that no candidate divides leaves m_ylinenum unchanged.
                if (amari == 0)
                {
                    m_ylinenum = 5 - i;
                    break;
                }
            }
        }

        /// <summary>
        /// Enables or disables File, the data display item, Settings and 表示 together.
        /// </summary>
        private void MenuEnable(bool isenable)
        {
            this.ファイルToolStripMenuItem.Enabled = isenable;

            this.トレンドグラフデータの表示ToolStripMenuItem.Enabled = isenable;
            
            this.設定ToolStripMenuItem.Enabled = isenable;
            this.表示ToolStripMenuItem.Enabled = isenable;
        }

        /// <summary>
        /// Refreshes grid rows 2–7 from m_transmitter after a zoom, undo or reset. cnt advances for
        /// every channel, enabled or not, so it stays equal to the column index used when the grid
        /// was built.
        /// </summary>
        private void CalcDataDisplay()
        {
            int cnt = 0;
            int dec = 0;

            for (int j = 0; j < m_transmitter.Length; j++)
            {
                CHData[] ch = m_transmitter[j].GetChs();
                for (int i = 0; i < ch.Length; i++)
                {
                    // Disabled channels keep their blank cells.
                    if (ch[i].Enabled == true)
                    {
                        if (ch[i].Unit == m_graph.Measurement1)
                        {
                            dec = m_graph.Decimal1;
                        }
                        else if (ch[i].Unit == m_graph.Measurement2)
                        {
                            dec = m_graph.Decimal2;
                        }
                        // Same decimal format rule as the grid build; a unit matching neither axis
                        // keeps the previous channel's decimals.
                        string logname = "0";
                        for (int m = 0; m < dec; m++)
                        {
                            if (m == 0)
                            {
                                logname += ".";
                            }
                            logname += "0";
                        }
                        dgvgraph.Rows[2].Cells[cnt].Value = ch[i].LogDataNum;
                        dgvgraph.Rows[3].Cells[cnt].Value = ch[i].LogErrorNum;
                        dgvgraph.Rows[4].Cells[cnt].Value = ch[i].Graph.LogSamplingInterval.Hours.ToString("00") + ":" + ch[i].Graph.LogSamplingInterval.Minutes.ToString("00") + ":" + ch[i].Graph.LogSamplingInterval.Seconds.ToString("00");
                        if (ch[i].LogDataNum > 0)
                        {
                            // A minimum still at its 99999 start value means no valid value in the
                            // window, so "---" is shown.
                            if (ch[i].Graph.LogMinValue < 99999)
                            {
                                dgvgraph.Rows[5].Cells[cnt].Value = ch[i].Graph.LogMaxValue.ToString(logname);
                                dgvgraph.Rows[6].Cells[cnt].Value = ch[i].Graph.LogMinValue.ToString(logname);
                                dgvgraph.Rows[7].Cells[cnt].Value = ch[i].Graph.LogAveValue.ToString(logname);
                            }
                            else
                            {
                                dgvgraph.Rows[5].Cells[cnt].Value = "---";
                                dgvgraph.Rows[6].Cells[cnt].Value = "---";
                                dgvgraph.Rows[7].Cells[cnt].Value = "---";
                            }
                        }
                        else
                        {
                            dgvgraph.Rows[5].Cells[cnt].Value = "---";
                            dgvgraph.Rows[6].Cells[cnt].Value = "---";
                            dgvgraph.Rows[7].Cells[cnt].Value = "---";
                        }
                    }
                    cnt = cnt + 1;
                }
            }
        }

        /// <summary>
        /// KeyPreview is on, so the arrow keys scroll the graph even while a child control has
        /// focus.
        /// </summary>
        private void frmGraph_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Left)
            {
                LeftScroll();
            }
            if (e.KeyCode == Keys.Right)
            {
                RightScroll();
            }
        }
        #endregion

        #region デリゲートになるか次第で変更
        /// <summary>
        /// One thinned drawing point: its timestamp and its value as text.
        /// </summary>
        struct DrawGraphData
        {
            public DateTime date;
            public string value;
        }

        private delegate bool LogData(DateTime startdate, DateTime enddate, string[] filename, ExTreeNode[] terminal);
        #endregion
    }
}
