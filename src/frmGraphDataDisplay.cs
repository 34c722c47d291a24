/*
 * Lists each transmitter's two-channel logs side by side in a grid after the form is shown. The
 * Shown handler starts a background thread that reads the GraphData set through p_Graph. For each
 * transmitter, that thread pairs the two channels by exact timestamp into LogMatrix rows, then
 * marshals back to the UI thread and waits while that transmitter's columns are added. When every
 * transmitter is done, one queued UI call adds the rows, fills the cells, drives the progress bar
 * and hides the status strip. Closing the form disposes the grid, and each UI callback checks for
 * that before touching it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;

namespace AnalysisMD
{
    /// <summary>
    /// トレンドグラフデータ表示フォーム
    /// </summary>
    public partial class frmGraphDataDisplay : ctl.ChildForm
    {

        #region "クラス"

        /// <summary>
        /// トレンドグラフデータ構造体
        /// </summary>
        private class LogMatrix
        {

            #region "プロパティ"

            /// <summary>
            /// グラフ用データログ１
            /// </summary>
            /// <value>テキスト</value>
            /// <returns>テキスト</returns>
            public string CH1LogData
            {
                get { return m_ch1logdata; }
                set { m_ch1logdata = value; }
            }

            /// <summary>
            /// グラフ用データログ２
            /// </summary>
            /// <value>テキスト</value>
            /// <returns>テキスト</returns>
            public string CH2LogData
            {
                get { return m_ch2logdata; }
                set { m_ch2logdata = value; }
            }

            /// <summary>
            /// 日付
            /// </summary>
            /// <value>日付</value>
            /// <returns>日付</returns>
            public DateTime LogDate
            {
                get { return m_date; }
                set { m_date = value; }
            }

            #endregion

            #region "フィールド"

            /// <summary>
            /// Both channel strings start empty, so a row whose timestamp has no match in the other
            /// channel shows a blank cell for that channel.
            /// </summary>
            private string m_ch1logdata = string.Empty;
            private string m_ch2logdata = string.Empty;
            /// <summary>
            /// LogDate is always overwritten from the primary channel's entry before the row is
            /// displayed.
            /// </summary>
            private DateTime m_date = DateTime.MinValue;

            #endregion

            /// <summary>
            /// クラスnew時実行イベント
            /// </summary>
            public LogMatrix()
            {

            }
        }

        #endregion

        #region "プロパティ"

        /// <summary>
        /// グラフ用データ
        /// </summary>
        /// <value>グラフ用データログ</value>
        /// <returns>グラフ用データログ</returns>
        public GraphData p_Graph
        {
            // Must be assigned before the form is shown, because DataDisplay reads m_graph on the
            // worker thread as soon as Shown fires; otherwise the GraphData created by the field
            // initializer is read.
            set { m_graph = value; }
            get { return m_graph; }
        }

        #endregion

        #region "フィールド"

        private GraphData m_graph = new GraphData();

        #endregion

        /// <summary>
        /// 子フォームのnew実行イベント
        /// </summary>
        public frmGraphDataDisplay()
        {
            InitializeComponent();
        }

        #region "内部処理"

        #region "フォームイベント処理"

        /// <summary>
        /// 子フォームLoad実行イベント
        /// </summary>
        private void frmGraphDataDisplay_Load(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Form.Shown実行イベント
        /// </summary>
        /// <remarks>
        /// データグリッド明細作成
        /// </remarks>
        private void frmGraphDataDisplay_Shown(object sender, System.EventArgs e)
        {
            // The strip stays visible while the worker runs and is hidden again by the final UI
            // callback once every row is filled.
            statusStrip1.Visible = true;
            Thread th = new Thread(new ThreadStart(DataDisplay));
            // A background thread does not keep the process alive, so exiting while the grid is
            // still loading does not wait for this thread.
            th.IsBackground = true;
            th.Start();
        }

        /// <summary>
        /// Form.FormClosing発生イベント
        /// </summary>
        /// <remarks>
        /// データグリッド初期化
        /// </remarks>
        private void frmGraphDataDisplay_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Disposing the grid here makes the IsDisposed checks in DataDisplay's UI callbacks
            // return early if the window closes while data is still loading.
            this.dgvGraphData.Rows.Clear();
            this.dgvGraphData.Dispose();
        }

        #endregion

        /// <summary>
        /// データグリッド明細作成
        /// </summary>
        private void DataDisplay() {
            //グラフインスタンス
            GraphData.LogValue[] lGraphData;
            GraphData.LogValue[] rGraphData;

            //データ編集用インスタンス
            LogMatrix[] LogData;
            ArrayList TransmitterArray;
            ArrayList LogArray;

            // This form instance is used only for DBParametersChange, which turns each float
            // reading into display text.
            frmCsvExport lf = new frmCsvExport();

            //数値判定インスタンス
            clsCulc mc = new clsCulc();

            //引数
            int lNum;
            int rNum;
            int n;
            int m;
            int i;
            int j;
            int max;

            //汎用変数
            bool blankflg;          //データログ同一日時検査

            DateTime logtime;    //受信測定値日時
            string logdata = string.Empty;      //受信測定値
            float buf;
            int matchlog;
            string matchdata = string.Empty;    //同一日時受信測定値
            float buf2;

            //クラス
            TransmitterData[] Transmitter = m_graph.GetTransmitterData();
            // LogArray gets one LogMatrix array per transmitter, in transmitter order; that
            // position j later selects cell columns j*3 to j*3+2.
            TransmitterArray = new ArrayList();
            LogArray = new ArrayList();

            // Ends as the largest row count of any transmitter and becomes both the grid's row
            // count and the progress bar maximum.
            max = 0;

            for (i = 0; i <= Transmitter.Length - 1; i++)
            {
                CHData[] CH = Transmitter[i].GetChs();
                lNum = CH[0].Graph.GetLogData().Length;
                rNum = CH[1].Graph.GetLogData().Length;
                blankflg = false;

                // The channel with more entries becomes primary (lGraphData) and sets the row
                // count, with ties going to CH[0]; blankflg records whether CH[0] is primary so
                // values land in the right column. For example, 3 entries in CH[0] and 5 in CH[1]
                // give 5 rows and blankflg false, with CH[1] values in CH2LogData and CH[0] values
                // only where dates match.
                if (lNum >= rNum)
                {
                    LogData = new LogMatrix[lNum];
                    lGraphData = CH[0].Graph.GetLogData();
                    rGraphData = CH[1].Graph.GetLogData();
                    blankflg = true;
                }
                else
                {
                    LogData = new LogMatrix[rNum];
                    lGraphData = CH[1].Graph.GetLogData();
                    rGraphData = CH[0].Graph.GetLogData();
                    blankflg = false;
                }

                if (LogData.Length > max) {
                    max = LogData.Length;
                }

                // The secondary channel's dates are copied into a plain array so that
                // Array.IndexOf can look up each primary timestamp.
                DateTime[] lDate = new DateTime[rGraphData.Length];

                for (n = 0; n <= rGraphData.Length - 1; n++)
                {
                    lDate[n] = rGraphData[n].LogDate;
                }

                //データログ編集
                //メインデータ生成
                for (m = 0; m <= lGraphData.Length - 1; m++)
                {
                    logtime = DateTime.MinValue;
                    logdata = string.Empty;

                    logtime = lGraphData[m].LogDate;
                    // The reading is converted to float and reformatted; the unit is appended only
                    // when the formatted text is numeric, so non-numeric text is shown without a
                    // unit.
                    buf = Convert.ToSingle(lGraphData[m].LogData);
                    logdata = lf.DBParametersChange(buf);
                    if (mc.IsNumeric(logdata))
                    {
                        logdata += lGraphData[m].Unit;
                    }
                    LogData[m] = new LogMatrix();
                    LogData[m].LogDate = logtime;
                    if (blankflg)
                    {
                        LogData[m].CH1LogData = logdata;
                    }
                    else
                    {
                        LogData[m].CH2LogData = logdata;
                    }

                    //子データ生成
                    matchlog = Array.IndexOf(lDate, logtime);
                    // IndexOf needs an exact DateTime match and returns the first one, so
                    // duplicate secondary timestamps only contribute their first entry, and
                    // secondary entries with no equal primary timestamp never appear.
                    if (matchlog >= 0)
                    {
                        matchdata = string.Empty;
                        buf2 = Convert.ToSingle(rGraphData[matchlog].LogData);
                        matchdata = lf.DBParametersChange(buf2);
                        if (mc.IsNumeric(matchdata))
                        {
                            matchdata += rGraphData[matchlog].Unit;
                        }

                        // The matched value goes into whichever column the primary value did not
                        // fill.
                        if (blankflg)
                        {
                            LogData[m].CH2LogData = matchdata;
                        }
                        else
                        {
                            LogData[m].CH1LogData = matchdata;
                        }

                    }
                    Application.DoEvents();
                }

                TransmitterArray.Add(Transmitter[i].ID);
                // Kept in the same transmitter order in which columns are added below, which the
                // cell offsets in the fill step depend on.
                LogArray.Add(LogData);

                //表示

                try
                {
                    // Invoke blocks the worker until the columns exist, so the delegate reads this
                    // iteration's i, Transmitter and CH, which it shares with the worker loop.
                    // Each transmitter adds a date column headed by its Name and then one CHn
                    // column per channel, giving three columns for two channels. If the form's
                    // handle is gone, the InvalidOperationException ends the worker.
                    this.Invoke(new MethodInvoker(
                        delegate()
                        {
                            // FormClosing disposes the grid, so after the window closes this
                            // callback returns without adding columns.
                            if (this.dgvGraphData.IsDisposed) return;
                            //データグリッド列追加
                            for (j = 0; j < CH.Length; j++)
                            {
                                DataGridViewTextBoxColumn colbox = new DataGridViewTextBoxColumn();
                                string header = string.Empty;
                                if (j == 0)
                                {
                                    colbox.Name = "coldate" + j.ToString();
                                    header = Transmitter[i].Name;
                                    colbox.HeaderText = header;
                                    colbox.SortMode = DataGridViewColumnSortMode.NotSortable;
                                    colbox.ReadOnly = true;
                                    colbox.Width = 120;
                                    this.dgvGraphData.Columns.Add(colbox);
                                }
                                colbox = new DataGridViewTextBoxColumn();
                                colbox.Name = "coltransmitter" + j.ToString();
                                colbox.HeaderText = "CH" + (j + 1).ToString();
                                colbox.SortMode = DataGridViewColumnSortMode.NotSortable;
                                colbox.ReadOnly = true;
                                colbox.Width = 70;
                                this.dgvGraphData.Columns.Add(colbox);
                            }
                        })
                    );
                }
                catch (InvalidOperationException) { return; }
            }

            // The fill is queued with BeginInvoke only after every transmitter's columns exist,
            // and the worker loop has already finished when the callback reuses the captured i and
            // j. If the form's handle is gone, the exception is swallowed and nothing is drawn.
            try
            {
                BeginInvoke(
                    new MethodInvoker(
                        delegate()
                        {
                            if (this.dgvGraphData.IsDisposed) return;
                            //データグリッド初期設定
                            progGraphData.Minimum = 0;
                            // Progress counts rows rather than cells: Maximum is the largest
                            // transmitter's row count, and Value becomes i + 1 after each row.
                            progGraphData.Maximum = max;

                            //グリッドに表示
                            for (i = 0; i < max; i++)
                            {
                                dgvGraphData.Rows.Add();
                                dgvGraphData.Rows[i].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                // Row headers are numbered from 1, so grid row 0 shows "1".
                                dgvGraphData.Rows[i].HeaderCell.Value = (i + 1).ToString();
                                for (j = 0; j < LogArray.Count; j++)
                                {
                                    LogMatrix[] lia = (LogMatrix[])LogArray[j];
                                    // The offsets j*3, j*3+1 and j*3+2 assume that each
                                    // transmitter added exactly three columns (date, CH1, CH2). A
                                    // transmitter with fewer entries than max leaves its later
                                    // rows empty; with max 5 and a 3-entry transmitter, its cells
                                    // in rows 4 and 5 stay blank.
                                    if (i < lia.Length)
                                    {
                                        dgvGraphData.Rows[i].Cells[j * 3].Value = lia[i].LogDate.ToString("yyyy/MM/dd HH:mm:ss");
                                        dgvGraphData.Rows[i].Cells[j * 3 + 1].Value = lia[i].CH1LogData;
                                        dgvGraphData.Rows[i].Cells[j * 3 + 2].Value = lia[i].CH2LogData;
                                    }
                                }
                                progGraphData.Value = i + 1;
                            }
                            if (dgvGraphData.Rows.Count > 0)
                            {
                                // Scrolls so the last row is in view; the check avoids setting
                                // index -1 when no transmitter had any data.
                                dgvGraphData.FirstDisplayedScrollingRowIndex = (dgvGraphData.Rows.Count - 1);
                            }
                            this.statusStrip1.Visible = false;
                            this.Focus();
                        })
                    );
            }
            catch (InvalidOperationException) { }
        }
        #endregion
    }
}
