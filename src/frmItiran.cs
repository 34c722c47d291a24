/*
 * Shows one row per transmitter in m_data.Terminals with its latest values, totals, radio level,
 * power, recording state, alarms, data loss and time. UpdateDateData rebuilds or refills every row
 * and, in application mode, writes the same terminals to the database through LogDataDb.
 * UpdateDateFlag refreshes only the status columns and falls back to a full update when the row
 * count no longer matches. ItiranAnime shows an orange status label and starts its timer while no
 * transmitters are available, and hides the label once they are. Column positions are fixed by
 * constants that follow the order of the columns added in InitializeComponent.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// 一覧画面（送信器ごとの最新値・警報・電波・電池の一覧）
    /// アプリケーションでは監視処理が UpdateDateData / UpdateDateFlag / ItiranAnime を呼び、
    /// 一覧データテーブルに書込む。ビューアーは一覧データテーブルから作った p_data.Terminals を表示する。
    /// </summary>
    public class frmItiran : ChildForm
    {
        #region 定数
        //列番号
        private const int COL_NO = 0;
        private const int COL_ID = 1;
        private const int COL_NAME = 2;
        private const int COL_GROUP = 3;
        /// <summary>
        /// CH1 and CH2 occupy columns 4 and 5, and their totals occupy 6 and 7; the code reaches
        /// the second of each pair as COL_CH1 + 1 and COL_ADD1 + 1.
        /// </summary>
        private const int COL_CH1 = 4;
        private const int COL_ADD1 = 6;
        private const int COL_DENPA = 8;
        private const int COL_BATTERY = 9;
        private const int COL_RECORDING = 10;
        private const int COL_WARNING1 = 11;
        private const int COL_WARNING2 = 12;
        private const int COL_ABNORMAL = 13;
        private const int COL_LOSS = 14;
        /// <summary>
        /// These indexes follow the NewColumn order in InitializeComponent, so inserting a column
        /// there shifts every later index.
        /// </summary>
        private const int COL_DATE = 15;
        #endregion

        #region member変数
        private System.ComponentModel.IContainer components;
        private DispDataGridView dgvItiran;
        private System.Windows.Forms.Label lblUpdate;
        private global::AnalysisMD.ExLabel lblStatus;
        private System.Windows.Forms.Button btnClose;

        /// <summary>
        /// When false, the form neither writes the list table nor re-enables the menu on close.
        /// </summary>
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

        #region フォームイベント
        private void frmItiran_Load(object sender, EventArgs e)
        {
            // Passing true builds the rows from scratch on first display, and ItiranAnime then
            // shows or hides the status label.
            UpdateDateData(true);
            ItiranAnime();
        }

        private void frmItiran_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops the timer that ItiranAnime may have started on the status label.
            lblStatus.StopWatch();
            //アプリケーションのメニューを戻す
            if (m_isappmode && p_MenuForm != null)
            {
                p_MenuForm.ItiranMenuEnable();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 一覧表示
        /// <summary>
        /// 一覧データの更新
        /// </summary>
        /// <param name="isterminalcount">true：送信器の台数・並びが変わったので行を作り直す</param>
        public void UpdateDateData(bool isterminalcount)
        {
            // Without shared data, nothing is updated and the rows stay as they were.
            if (m_data == null)
            {
                return;
            }

            try
            {
                ExTreeNode[] terminals = m_data.Terminals;
                if (terminals == null)
                {
                    // A null list is treated as empty, which clears the grid and skips the
                    // database write.
                    terminals = new ExTreeNode[0];
                }

                //行数が違えば作り直す
                if (isterminalcount || dgvItiran.Rows.Count != terminals.Length)
                {
                    // Rows are recreated when asked or when the counts differ, so row i always
                    // belongs to terminals[i]; otherwise existing cells are overwritten in place.
                    // Rows.Add(count) needs at least one row, hence the length check.
                    dgvItiran.Rows.Clear();
                    if (terminals.Length > 0)
                    {
                        dgvItiran.Rows.Add(terminals.Length);
                    }
                }

                for (int i = 0; i < terminals.Length; i++)
                {
                    DataGridViewRow row = dgvItiran.Rows[i];
                    // The No column uses the transmitter's own number when it is positive, and
                    // otherwise the position; for example, the third row with number 0 shows 3.
                    ExTreeNode node = terminals[i];

                    //送信器番号・ID・名称・グループ
                    row.Cells[COL_NO].Value = (node.Transmitter.TerminalNo > 0) ? node.Transmitter.TerminalNo : i + 1;
                    row.Cells[COL_ID].Value = node.Transmitter.ID.ToString("X");
                    row.Cells[COL_NAME].Value = TransmitterName(node);
                    // Without group settings, the group column is left blank.
                    row.Cells[COL_GROUP].Value = (m_data.Group != null) ? m_data.Group.GetGroupName(node.Transmitter.GroupNo) : string.Empty;

                    //最新値と積算値
                    CHData[] chs = node.Monitor.GetChs();
                    // Only two channels are shown, and a missing or disabled channel leaves both
                    // its value and its total blank.
                    for (int j = 0; j < 2; j++)
                    {
                        string value = string.Empty;
                        string addvalue = string.Empty;
                        if (j < chs.Length && chs[j].Enabled)
                        {
                            value = ValueText(chs[j]);
                            // 積算値は値があるCHだけ表示する
                            if (chs[j].AdditionValue != 0 && p_MenuForm != null)
                            {
                                // Totals are formatted by the menu form, so without one the total
                                // stays blank while the value falls back to ValueText's plain
                                // form.
                                addvalue = p_MenuForm.ParametersChangeAdd(chs[j].AdditionValue, chs[j].Decimal, chs[j].Unit);
                            }
                        }
                        row.Cells[COL_CH1 + j].Value = value;
                        row.Cells[COL_ADD1 + j].Value = addvalue;
                    }

                    //日時
                    if (node.Monitor.EndDate.Year > 1)
                    {
                        // Reached only when the year is after 1, so an unset DateTime.MinValue
                        // leaves the cell blank.
                        row.Cells[COL_DATE].Value = node.Monitor.EndDate.ToString("yyyy/MM/dd HH:mm:ss");
                    }
                    else
                    {
                        row.Cells[COL_DATE].Value = string.Empty;
                    }

                    FlagSetting(row, node);
                }

                // The time shown is the local clock at update, not the transmitters' data time.
                lblUpdate.Text = "更新日時：" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "　送信器数：" + terminals.Length.ToString() + "台";

                //アプリケーションはビューアー用に一覧データテーブルへ書込む
                if (m_isappmode && terminals.Length > 0)
                {
                    // The alarm flag passed is the menu form's p_IsWarningStart, or true when
                    // there is no menu form.
                    using (LogDataDb logdb = new LogDataDb())
                    {
                        logdb.InstanceName = m_data.Instance;
                        logdb.DBTimeOut = m_data.PC.DBTimeOut;
                        logdb.UpdateItiranData(terminals, (p_MenuForm != null) ? p_MenuForm.p_IsWarningStart : true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one in the database write, is logged and swallowed, so
                // rows filled before the error stay on screen.
                m_debug.DebugLog("UpdateDateData", ex);
            }
        }

        /// <summary>
        /// 一覧の状態（フラグ）の更新
        /// </summary>
        public void UpdateDateFlag()
        {
            if (m_data == null || m_data.Terminals == null)
            {
                return;
            }

            // 行と送信器の数が合わない時は全体を更新する
            if (dgvItiran.Rows.Count != m_data.Terminals.Length)
            {
                // A mismatch means the terminal list changed size, so a full rebuild replaces the
                // status-only update.
                UpdateDateData(true);
                return;
            }

            try
            {
                for (int i = 0; i < m_data.Terminals.Length; i++)
                {
                    // Rows and terminals are paired by index, relying on UpdateDateData having
                    // built the rows in the same order.
                    FlagSetting(dgvItiran.Rows[i], m_data.Terminals[i]);
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("UpdateDateFlag", ex);
            }
        }

        /// <summary>
        /// 接続中・通信エラーの表示
        /// 送信器が1台もない間（通信エラー・ツリー作成中）は点滅表示、送信器が揃えば消す
        /// </summary>
        public void ItiranAnime()
        {
            // No data, no terminal list and an empty list are treated alike; only the text differs
            // between the application and the viewer.
            if (m_data == null || m_data.Terminals == null || m_data.Terminals.Length <= 0)
            {
                if (m_isappmode)
                {
                    lblStatus.ProgressText = "受信器と接続中";
                }
                else
                {
                    lblStatus.ProgressText = "一覧データ待ち";
                }
                lblStatus.BackColor = Color.Orange;
                lblStatus.Visible = true;
                lblStatus.StartWatch(500);
            }
            else
            {
                // Once terminals exist, the timer is stopped and the label is cleared and hidden.
                lblStatus.StopWatch();
                lblStatus.Text = string.Empty;
                lblStatus.Visible = false;
            }
        }

        /// <summary>
        /// 電波・電源・収録・警報・欠損の表示
        /// </summary>
        private void FlagSetting(DataGridViewRow row, ExTreeNode node)
        {
            TransmitterInfo info = node.Info;

            //電波強度（-1：不明）
            if (info.DispDenpa < 0)
            {
                // A negative level means unknown and is shown as a dash.
                row.Cells[COL_DENPA].Value = "－";
            }
            else
            {
                row.Cells[COL_DENPA].Value = info.DispDenpa.ToString();
            }

            //電源
            if (info.IsACConn)
            {
                row.Cells[COL_BATTERY].Value = "AC";
            }
            else
            {
                // The raw Battery value is appended; for example, 3 gives "電池3".
                row.Cells[COL_BATTERY].Value = "電池" + info.Battery.ToString();
            }

            //収録状態
            row.Cells[COL_RECORDING].Value = (info.Recording != 0) ? "収録中" : "停止中";

            //警報
            SetWarningCell(row.Cells[COL_WARNING1], info.WarningTypeCH1);
            SetWarningCell(row.Cells[COL_WARNING2], info.WarningTypeCH2);
            SetWarningCell(row.Cells[COL_ABNORMAL], info.WarningAbnormal);

            //データ欠損
            if (node.Transmitter.TotalFlag.IsLossLogData)
            {
                // The loss cell turns red with the count; for example, 5 entries show "欠損5件",
                // while an empty string restores the normal colours.
                SetWarningCell(row.Cells[COL_LOSS], "欠損" + node.Transmitter.TotalFlag.LogDataElapsedNum.ToString() + "件");
            }
            else
            {
                SetWarningCell(row.Cells[COL_LOSS], string.Empty);
            }
        }

        /// <summary>
        /// 警報の文字と色（警報ありは赤）
        /// </summary>
        private void SetWarningCell(DataGridViewCell cell, string text)
        {
            if (text == null)
            {
                // null is treated as no alarm.
                text = string.Empty;
            }
            cell.Value = text;
            // Selection colours are set as well, so a selected row still shows red. The else
            // branch restores white and black because cells keep their style between updates.
            if (text != string.Empty)
            {
                cell.Style.BackColor = Color.Red;
                cell.Style.ForeColor = Color.White;
                cell.Style.SelectionBackColor = Color.Red;
                cell.Style.SelectionForeColor = Color.White;
            }
            else
            {
                cell.Style.BackColor = Color.White;
                cell.Style.ForeColor = Color.Black;
                cell.Style.SelectionBackColor = Color.White;
                cell.Style.SelectionForeColor = Color.Black;
            }
        }

        /// <summary>
        /// 最新値の文字列（メニュー画面の ParametersChange と同じ表記）
        /// </summary>
        private string ValueText(CHData ch)
        {
            if (p_MenuForm != null)
            {
                return p_MenuForm.ParametersChange(ch.NearValue, ch.Decimal, ch.Unit);
            }
            // Without a menu form, the value and unit are joined without applying Decimal.
            return ch.NearValue.ToString() + ch.Unit;
        }

        /// <summary>
        /// 送信器名称（送信器設定テーブル、無ければ送信器の名称）
        /// </summary>
        private string TransmitterName(ExTreeNode node)
        {
            if (m_data.PC != null && m_data.PC.TbTrn != null)
            {
                // The filter uses the decimal ID; for example, ID 255 gives "送信器ID = 255". The
                // first matching row with a non-null name wins, and otherwise the transmitter's
                // own name is used.
                DataRow[] rows = m_data.PC.TbTrn.Select("送信器ID = " + node.Transmitter.ID.ToString());
                if (rows.Length > 0 && rows[0]["送信器名称"] != DBNull.Value)
                {
                    return rows[0]["送信器名称"].ToString();
                }
            }
            return node.Transmitter.Name;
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
        /// Every column is read-only and cannot be sorted, so the display keeps the terminal order
        /// that the row indexes depend on.
        /// </summary>
        private DataGridViewTextBoxColumn NewColumn(string name, string header, int width)
        {
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.Name = name;
            col.HeaderText = header;
            col.Width = width;
            col.ReadOnly = true;
            col.SortMode = DataGridViewColumnSortMode.NotSortable;
            return col;
        }

        /// <summary>
        /// Columns are added in the order that the COL_ constants assume.
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvItiran = new DispDataGridView();
            this.lblUpdate = new System.Windows.Forms.Label();
            this.lblStatus = new global::AnalysisMD.ExLabel();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvItiran)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvItiran
            // 
            this.dgvItiran.AllowUserToAddRows = false;
            this.dgvItiran.AllowUserToDeleteRows = false;
            this.dgvItiran.AllowUserToResizeRows = false;
            this.dgvItiran.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvItiran.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.dgvItiran.ColumnHeadersHeight = 35;
            this.dgvItiran.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvItiran.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                NewColumn("colNo", "No", 36),
                NewColumn("colID", "送信器ID", 70),
                NewColumn("colName", "送信器名称", 110),
                NewColumn("colGroup", "グループ", 70),
                NewColumn("colCH1", "CH1", 80),
                NewColumn("colCH2", "CH2", 80),
                NewColumn("colAdd1", "CH1積算", 100),
                NewColumn("colAdd2", "CH2積算", 100),
                NewColumn("colDenpa", "電波", 40),
                NewColumn("colBattery", "電源", 50),
                NewColumn("colRecording", "収録", 50),
                NewColumn("colWarning1", "CH1警報", 80),
                NewColumn("colWarning2", "CH2警報", 80),
                NewColumn("colAbnormal", "機器異常", 90),
                NewColumn("colLoss", "データ欠損", 70),
                NewColumn("colDate", "日時", 150)});
            this.dgvItiran.DefaultCellStyle.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.dgvItiran.EnableHeadersVisualStyles = false;
            this.dgvItiran.Location = new System.Drawing.Point(0, 40);
            this.dgvItiran.MultiSelect = false;
            this.dgvItiran.Name = "dgvItiran";
            this.dgvItiran.ReadOnly = true;
            this.dgvItiran.RowHeadersVisible = false;
            this.dgvItiran.RowTemplate.Height = 26;
            this.dgvItiran.Size = new System.Drawing.Size(1080, 500);
            this.dgvItiran.TabIndex = 0;
            // 
            // lblUpdate
            // 
            this.lblUpdate.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblUpdate.Location = new System.Drawing.Point(12, 12);
            this.lblUpdate.Name = "lblUpdate";
            this.lblUpdate.Size = new System.Drawing.Size(420, 20);
            this.lblUpdate.TabIndex = 1;
            this.lblUpdate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.Orange;
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStatus.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblStatus.Location = new System.Drawing.Point(450, 8);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.ProgressNum = 6;
            this.lblStatus.Size = new System.Drawing.Size(240, 26);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblStatus.Visible = false;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(957, 548);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(111, 39);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmItiran
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1080, 600);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.lblUpdate);
            this.Controls.Add(this.dgvItiran);
            this.Name = "frmItiran";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "一覧";
            this.Load += new System.EventHandler(this.frmItiran_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmItiran_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dgvItiran)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
