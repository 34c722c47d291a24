/*
 * Exports recorded measurement data for chosen transmitters and a chosen period to a Shift_JIS CSV
 * file. On load the checked list is built from the transmitter settings table, and the period is
 * set to the span between the oldest and newest recorded dates. The output button validates the
 * selection and period, reads all rows through m_mdbopr.PeriodAllData, asks for a path and passes
 * everything to WriteCSV. WriteCSV is public with an isdialog flag: with false it leaves this
 * form's controls alone but still flags the menu form. m_ids holds the transmitter ID for each
 * list item at the same index.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AnalysisMD.ds;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// CSV出力画面（送信器と期間を選んで収録データをCSVファイルに出力）
    /// WriteCSV はアプリケーションの自動CSV出力（画面を開かずに）からも呼ばれる。
    /// </summary>
    public class frmCsvExport : ChildForm
    {
        #region 定数
        /// <summary>
        /// CSVの見出し行
        /// </summary>
        private const string CSV_HEADER = "日時,送信器ID,送信器名称,CH1,単位1,CH2,単位2";
        #endregion

        #region member変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gpTransmitter;
        private System.Windows.Forms.CheckedListBox clbTransmitter;
        private System.Windows.Forms.Button btnAllCheck;
        private System.Windows.Forms.Button btnAllClear;
        private System.Windows.Forms.GroupBox gpPeriod;
        private AnalysisMD.uc.ucPeriod ucPeriod1;
        private global::AnalysisMD.ExLabel lblStatus;
        private System.Windows.Forms.Button btnOutput;
        private System.Windows.Forms.Button btnClose;

        /// <summary>
        /// 一覧の並びの送信器ID
        /// </summary>
        private List<int> m_ids = new List<int>();
        #endregion

        public frmCsvExport()
        {
            InitializeComponent();
        }

        #region フォームイベント
        private void frmCsvExport_Load(object sender, EventArgs e)
        {
            if (m_data != null)
            {
                // Passing true also resets the period to the recorded data range each time the
                // form opens.
                TransmitterInfoSetting(m_data.PC.TbTrn, true);
            }
        }

        private void btnAllCheck_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clbTransmitter.Items.Count; i++)
            {
                clbTransmitter.SetItemChecked(i, true);
            }
        }

        private void btnAllClear_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clbTransmitter.Items.Count; i++)
            {
                clbTransmitter.SetItemChecked(i, false);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// CSV出力クリック：選択した送信器の期間内の収録データを読み、保存先を選んで書込む
        /// </summary>
        private void btnOutput_Click(object sender, EventArgs e)
        {
            //送信器
            ExTreeNode[] terminals = CheckedTerminals();
            // At least one transmitter must be checked before anything is read.
            if (terminals.Length <= 0)
            {
                MessageBox.Show(this, "送信器を選択してください。", "CSV出力", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            //期間
            DateTime dtstart = PeriodDate(ucPeriod1.dtStart, ucPeriod1.ucStartTime);
            DateTime dtend = PeriodDate(ucPeriod1.dtEnd, ucPeriod1.ucEndTime);
            // Equal start and end are allowed, e.g. both 10:00 still reads that single minute.
            if (dtstart > dtend)
            {
                MessageBox.Show(this, "開始日時が終了日時より後になっています。", "CSV出力", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            //収録データ読込
            this.Enabled = false;
            DataTable tb;
            string errmsg = string.Empty;
            // The form is disabled during the blocking read, and the finally re-enables it even if
            // PeriodAllData throws; such an exception still propagates out of this handler.
            try
            {
                using (DataBaseData dbdata = new DataBaseData())
                {
                    dbdata.p_Instance = m_data.Instance;
                    dbdata.p_pc = m_data.PC;
                    dbdata.p_dtStart = dtstart;
                    dbdata.p_dtEnd = dtend;
                    dbdata.p_Terminals = terminals;
                    // PeriodAllData fills p_TableSQL and p_strErrMsg on dbdata, and both are
                    // copied out before the using block disposes it.
                    m_mdbopr.PeriodAllData(dbdata);
                    tb = dbdata.p_TableSQL;
                    errmsg = dbdata.p_strErrMsg;
                }
            }
            finally
            {
                this.Enabled = true;
            }

            if (errmsg != string.Empty)
            {
                MessageBox.Show(this, "収録データがサーバーから取得できませんでした。\r\n" + errmsg, "CSV出力", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // A missing or empty result ends here with an information message, before any file
            // dialog is shown.
            if (tb == null || tb.Rows.Count <= 0)
            {
                MessageBox.Show(this, "指定した期間の収録データがありません。", "CSV出力", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            //保存先
            clsFileDialog dialog = new clsFileDialog();
            dialog.p_Filter = "CSVファイル|*.csv";
            dialog.p_CheckFileExists = false;
            dialog.p_Title = "CSVファイル保存";
            dialog.p_FileName = DateTime.Now.ToString("yyyyMMddHHmmss") + ".csv";
            string path = dialog.fnc_strSaveFile(this);
            if (path == string.Empty)
            {
                return;
            }

            // isdialog true makes WriteCSV show progress on lblStatus and disable this form's
            // buttons while writing.
            string message = WriteCSV(path, tb, terminals, m_data.PC, true);
            if (message != string.Empty)
            {
                MessageBox.Show(this, message, "CSV出力", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                MessageBox.Show(this, "CSVファイルを出力しました。\r\n" + path, "CSV出力", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion

        #region CSV出力
        /// <summary>
        /// CSVファイル書き込み（空文字：正常、それ以外：メッセージ）
        /// </summary>
        /// <param name="path">出力ファイル</param>
        /// <param name="tb">収録データ（PeriodAllData の結果）</param>
        /// <param name="terminals">対象の送信器（小数点位置）</param>
        /// <param name="pc">PC設定（送信器名称）</param>
        /// <param name="isdialog">true：画面から（状態表示あり）、false：自動CSV出力（画面に触れない）</param>
        public string WriteCSV(string path, DataTable tb, ExTreeNode[] terminals, PCData pc, bool isdialog)
        {
            string message = string.Empty;

            //出力中はメニューの取込み・書出しを止める
            CsvWriteState(true, isdialog);
            // CsvWriteState(true) runs before this try, and the finally always calls it with
            // false, so menu import and export are re-enabled even when writing fails.
            try
            {
                //送信器ごとの名称と小数点位置
                Dictionary<int, string> names = new Dictionary<int, string>();
                Dictionary<int, ExTreeNode> nodes = new Dictionary<int, ExTreeNode>();
                // Names come from the terminals first and are then overwritten from the settings
                // table, so the settings name wins for an ID found in both; decimal places come
                // only from the terminals.
                if (terminals != null)
                {
                    foreach (ExTreeNode node in terminals)
                    {
                        // A duplicate ID overwrites the earlier entry through the indexer instead
                        // of throwing.
                        nodes[node.Transmitter.ID] = node;
                        names[node.Transmitter.ID] = node.Transmitter.Name;
                    }
                }
                if (pc != null && pc.TbTrn != null)
                {
                    foreach (dsLogData.送信器設定Row row in pc.TbTrn.Rows)
                    {
                        names[row.送信器ID] = row.送信器名称;
                    }
                }

                // false overwrites any existing file at the path.
                using (StreamWriter sw = new StreamWriter(path, false, Encoding.GetEncoding("Shift_JIS")))
                {
                    sw.WriteLine(CSV_HEADER);
                    int count = 0;
                    foreach (DataRow row in tb.Rows)
                    {
                        int id = Convert.ToInt32(row["送信器ID"]);
                        ExTreeNode node = null;
                        nodes.TryGetValue(id, out node);
                        string name = string.Empty;
                        // TryGetValue sets name to null when the ID is unknown, and CsvText later
                        // turns that null into an empty field.
                        names.TryGetValue(id, out name);

                        StringBuilder line = new StringBuilder();
                        // Rows are written in the order PeriodAllData returned them; no sort is
                        // done here.
                        line.Append(Convert.ToDateTime(row["日付"]).ToString("yyyy/MM/dd HH:mm:ss"));
                        line.Append(",").Append(id.ToString("X"));
                        line.Append(",").Append(CsvText(name));
                        line.Append(",").Append(CsvText(ValueText(row["CH1"], node, 0)));
                        line.Append(",").Append(CsvText(row["単位1"] == DBNull.Value ? string.Empty : row["単位1"].ToString()));
                        line.Append(",").Append(CsvText(ValueText(row["CH2"], node, 1)));
                        line.Append(",").Append(CsvText(row["単位2"] == DBNull.Value ? string.Empty : row["単位2"].ToString()));
                        sw.WriteLine(line.ToString());

                        count++;
                        // Every 1000 rows the label is updated and pending UI messages are
                        // processed, e.g. the 3000th of 4500 rows shows "CSV出力中（3000/4500件）".
                        if (isdialog && count % 1000 == 0)
                        {
                            lblStatus.ProgressText = "CSV出力中（" + count.ToString() + "/" + tb.Rows.Count.ToString() + "件）";
                            Application.DoEvents();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("WriteCSV", ex);
                // The writer is disposed by its using block before this catch runs, so rows
                // written before the failure remain in the file.
                message = "CSVファイルを書き込めませんでした。\r\n" + ex.Message;
            }
            finally
            {
                CsvWriteState(false, isdialog);
            }
            // An empty string means success; any other text is the message to show.
            return message;
        }

        /// <summary>
        /// 送信器情報の設定（送信器設定テーブルから一覧を作る。選択は送信器IDで引き継ぐ）
        /// </summary>
        /// <param name="tbtrn">送信器設定</param>
        /// <param name="isperiod">true：期間を収録データの最古～最新日付にする</param>
        public void TransmitterInfoSetting(dsLogData.送信器設定DataTable tbtrn, bool isperiod)
        {
            // A null table leaves the list and period as they are.
            if (tbtrn == null)
            {
                return;
            }

            //選択中のID
            List<int> checkedids = new List<int>();
            // Checked indices are turned into IDs through m_ids before the list is cleared,
            // because the indices change once the list is rebuilt.
            foreach (int index in clbTransmitter.CheckedIndices)
            {
                checkedids.Add(m_ids[index]);
            }

            clbTransmitter.Items.Clear();
            m_ids.Clear();
            DateTime oldest = DateTime.MaxValue;
            DateTime newest = DateTime.MinValue;
            // Rows are sorted by ID, so list items and m_ids stay in ascending ID order and
            // parallel to each other.
            foreach (dsLogData.送信器設定Row row in tbtrn.Select(string.Empty, "送信器ID"))
            {
                m_ids.Add(row.送信器ID);
                // Each item reads "name（HEX）", e.g. ID 26 gives "name（1A）", and an item is checked
                // again if its ID was checked before.
                clbTransmitter.Items.Add(row.送信器名称 + "（" + row.送信器ID.ToString("X") + "）", checkedids.Contains(row.送信器ID));

                // Across all transmitters, oldest keeps the earliest 最古日付 and newest the latest
                // 最新日付; null dates are skipped.
                if (row["最古日付"] != DBNull.Value && row.最古日付 < oldest)
                {
                    oldest = row.最古日付;
                }
                if (row["最新日付"] != DBNull.Value && row.最新日付 > newest)
                {
                    newest = row.最新日付;
                }
            }

            if (isperiod)
            {
                //収録データが無ければ今日
                if (oldest == DateTime.MaxValue || newest == DateTime.MinValue)
                {
                    // If either bound is still its sentinel, both are replaced, so the period
                    // never mixes a data date with the fallback.
                    oldest = DateTime.Today;
                    newest = DateTime.Now;
                }
                // SetPeriodDate clamps dates earlier than the picker's MinDate.
                SetPeriodDate(ucPeriod1.dtStart, ucPeriod1.ucStartTime, oldest);
                SetPeriodDate(ucPeriod1.dtEnd, ucPeriod1.ucEndTime, newest);
            }
        }

        /// <summary>
        /// データベースの測定値を表示文字列に変換（異常値の符号を文字にする。それ以外は数値の文字列）
        /// </summary>
        public string DBParametersChange(float value)
        {
            // Exact float equality works here because these integer codes are exactly
            // representable as float; e.g. 32767 gives "↑↑↑", while 12.5 gives "12.5".
            string str = string.Empty;
            if (value == 32767f)
            {
                str = "↑↑↑";
            }
            else if (value == 32769f)
            {
                str = "↓↓↓";
            }
            else if (value == 32764f || value == 32765f || value == 32766f)
            {
                str = "ERR";
            }
            else if (value == 32771f)
            {
                str = "---";
            }
            else if (value == 32763f || value == 65536f)
            {
                str = "***";
            }
            else
            {
                str = value.ToString();
            }
            return str;
        }

        /// <summary>
        /// CSVに書く測定値（異常値は文字、数値は送信器のCHの小数点位置で）
        /// </summary>
        private string ValueText(object value, ExTreeNode node, int ch)
        {
            // A null value gives an empty field.
            if (value == DBNull.Value)
            {
                return string.Empty;
            }
            float fvalue = Convert.ToSingle(value);
            string str = DBParametersChange(fvalue);
            // A result that differs from the plain number means a code was turned into symbols,
            // and that result is used as is; without a node there are no decimal settings either.
            if (str != fvalue.ToString() || node == null)
            {
                return str;
            }

            CHData[] chs = node.Monitor.GetChs();
            // Only 1 to 3 decimal places are applied, with the channel index checked against the
            // array; e.g. Decimal 2 turns 12.5 into "12.50", while 0 or more than 3 keeps the
            // plain number.
            if (ch < chs.Length && chs[ch].Decimal > 0 && chs[ch].Decimal <= 3)
            {
                return fvalue.ToString("0." + new string('0', chs[ch].Decimal));
            }
            return str;
        }

        /// <summary>
        /// CSVの1項目（カンマ・引用符・改行を含む時は引用符で囲む）
        /// </summary>
        private static string CsvText(string text)
        {
            // Null becomes empty; a field containing a comma, quote, CR or LF is wrapped in quotes
            // with inner quotes doubled, e.g. a"b,c becomes "a""b,c".
            if (text == null)
            {
                return string.Empty;
            }
            if (text.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
            {
                return "\"" + text.Replace("\"", "\"\"") + "\"";
            }
            return text;
        }

        /// <summary>
        /// CSV出力中の表示とメニュー（取込み・書出し）の有効/無効
        /// </summary>
        private void CsvWriteState(bool iswrite, bool isdialog)
        {
            if (p_MenuForm != null)
            {
                // The flag is set at once, but the menu enable or disable is posted with
                // BeginInvoke to the menu form's UI thread, so it runs later rather than before
                // this method returns, and is skipped if that form has no handle yet.
                p_MenuForm.p_IsCsvWrite = iswrite;
                if (p_MenuForm.IsHandleCreated)
                {
                    p_MenuForm.BeginInvoke((MethodInvoker)delegate
                    {
                        if (iswrite)
                        {
                            p_MenuForm.ImportExportMenuDisable();
                        }
                        else
                        {
                            p_MenuForm.ImportExportMenuEnable();
                        }
                    });
                }
            }

            // Only in dialog mode are this form's label and buttons touched; the automatic export
            // leaves them alone.
            if (isdialog)
            {
                if (iswrite)
                {
                    lblStatus.ProgressText = "CSV出力中";
                    lblStatus.BackColor = Color.Orange;
                    lblStatus.Visible = true;
                    lblStatus.StartWatch(500);
                    btnOutput.Enabled = false;
                    btnClose.Enabled = false;
                }
                else
                {
                    lblStatus.StopWatch();
                    lblStatus.Visible = false;
                    btnOutput.Enabled = true;
                    btnClose.Enabled = true;
                }
            }
        }
        #endregion

        #region 送信器・期間
        /// <summary>
        /// 選択した送信器（一覧の送信器があればそれ、無ければIDだけの送信器）
        /// </summary>
        private ExTreeNode[] CheckedTerminals()
        {
            // Each checked item maps to the first terminal in m_data with the same ID; if none is
            // found, a new node carrying only that ID is used.
            List<ExTreeNode> list = new List<ExTreeNode>();
            foreach (int index in clbTransmitter.CheckedIndices)
            {
                int id = m_ids[index];
                ExTreeNode node = null;
                if (m_data != null && m_data.Terminals != null)
                {
                    node = Array.Find(m_data.Terminals, t => t.Transmitter.ID == id);
                }
                if (node == null)
                {
                    node = new ExTreeNode();
                    node.Transmitter.ID = id;
                }
                list.Add(node);
            }
            return list.ToArray();
        }

        /// <summary>
        /// 日付と時・分から日時を作る（秒は00）
        /// </summary>
        private static DateTime PeriodDate(DateTimePicker dtp, AnalysisMD.uc.ucTime time)
        {
            // Combines the picked date with the hour and minute combo texts, e.g. "9" and "30"
            // give 09:30:00 on that day; non-numeric combo text makes Convert.ToInt32 throw.
            return dtp.Value.Date.AddHours(Convert.ToInt32(time.cmbHour.Text)).AddMinutes(Convert.ToInt32(time.cmbMin.Text));
        }

        private static void SetPeriodDate(DateTimePicker dtp, AnalysisMD.uc.ucTime time, DateTime value)
        {
            // A value below the picker's MinDate is raised to it, and the hour and minute are then
            // chosen by index, which relies on the combo lists starting at 0 in order; seconds are
            // dropped.
            if (value < dtp.MinDate)
            {
                value = dtp.MinDate;
            }
            dtp.Value = value.Date;
            time.cmbHour.SelectedIndex = value.Hour;
            time.cmbMin.SelectedIndex = value.Minute;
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
        /// lblStatus starts hidden and is shown only while CsvWriteState reports writing in dialog
        /// mode.
        /// </summary>
        private void InitializeComponent()
        {
            this.gpTransmitter = new System.Windows.Forms.GroupBox();
            this.clbTransmitter = new System.Windows.Forms.CheckedListBox();
            this.btnAllCheck = new System.Windows.Forms.Button();
            this.btnAllClear = new System.Windows.Forms.Button();
            this.gpPeriod = new System.Windows.Forms.GroupBox();
            this.ucPeriod1 = new AnalysisMD.uc.ucPeriod();
            this.lblStatus = new global::AnalysisMD.ExLabel();
            this.btnOutput = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.gpTransmitter.SuspendLayout();
            this.gpPeriod.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpTransmitter
            // 
            this.gpTransmitter.Controls.Add(this.clbTransmitter);
            this.gpTransmitter.Controls.Add(this.btnAllCheck);
            this.gpTransmitter.Controls.Add(this.btnAllClear);
            this.gpTransmitter.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gpTransmitter.Location = new System.Drawing.Point(12, 12);
            this.gpTransmitter.Name = "gpTransmitter";
            this.gpTransmitter.Size = new System.Drawing.Size(330, 400);
            this.gpTransmitter.TabIndex = 0;
            this.gpTransmitter.TabStop = false;
            this.gpTransmitter.Text = "送信器";
            // 
            // clbTransmitter
            // 
            this.clbTransmitter.CheckOnClick = true;
            this.clbTransmitter.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.clbTransmitter.FormattingEnabled = true;
            this.clbTransmitter.Location = new System.Drawing.Point(12, 24);
            this.clbTransmitter.Name = "clbTransmitter";
            this.clbTransmitter.Size = new System.Drawing.Size(306, 310);
            this.clbTransmitter.TabIndex = 0;
            // 
            // btnAllCheck
            // 
            this.btnAllCheck.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnAllCheck.Location = new System.Drawing.Point(12, 350);
            this.btnAllCheck.Name = "btnAllCheck";
            this.btnAllCheck.Size = new System.Drawing.Size(100, 36);
            this.btnAllCheck.TabIndex = 1;
            this.btnAllCheck.Text = "全選択";
            this.btnAllCheck.UseVisualStyleBackColor = true;
            this.btnAllCheck.Click += new System.EventHandler(this.btnAllCheck_Click);
            // 
            // btnAllClear
            // 
            this.btnAllClear.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnAllClear.Location = new System.Drawing.Point(124, 350);
            this.btnAllClear.Name = "btnAllClear";
            this.btnAllClear.Size = new System.Drawing.Size(100, 36);
            this.btnAllClear.TabIndex = 2;
            this.btnAllClear.Text = "全解除";
            this.btnAllClear.UseVisualStyleBackColor = true;
            this.btnAllClear.Click += new System.EventHandler(this.btnAllClear_Click);
            // 
            // gpPeriod
            // 
            this.gpPeriod.Controls.Add(this.ucPeriod1);
            this.gpPeriod.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gpPeriod.Location = new System.Drawing.Point(354, 12);
            this.gpPeriod.Name = "gpPeriod";
            this.gpPeriod.Size = new System.Drawing.Size(290, 234);
            this.gpPeriod.TabIndex = 1;
            this.gpPeriod.TabStop = false;
            this.gpPeriod.Text = "期間";
            // 
            // ucPeriod1
            // 
            this.ucPeriod1.EndGroupNameSize = 12F;
            this.ucPeriod1.Location = new System.Drawing.Point(18, 24);
            this.ucPeriod1.Name = "ucPeriod1";
            this.ucPeriod1.Size = new System.Drawing.Size(254, 198);
            this.ucPeriod1.StartGroupNameSize = 12F;
            this.ucPeriod1.TabIndex = 0;
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.Orange;
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStatus.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblStatus.Location = new System.Drawing.Point(354, 262);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.ProgressNum = 6;
            this.lblStatus.ProgressText = "CSV出力中";
            this.lblStatus.Size = new System.Drawing.Size(290, 40);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblStatus.Visible = false;
            // 
            // btnOutput
            // 
            this.btnOutput.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnOutput.Location = new System.Drawing.Point(396, 362);
            this.btnOutput.Name = "btnOutput";
            this.btnOutput.Size = new System.Drawing.Size(111, 39);
            this.btnOutput.TabIndex = 3;
            this.btnOutput.Text = "CSV出力";
            this.btnOutput.UseVisualStyleBackColor = true;
            this.btnOutput.Click += new System.EventHandler(this.btnOutput_Click);
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(533, 362);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(111, 39);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmCsvExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(660, 425);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnOutput);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.gpPeriod);
            this.Controls.Add(this.gpTransmitter);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmCsvExport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CSV出力";
            this.Load += new System.EventHandler(this.frmCsvExport_Load);
            this.gpTransmitter.ResumeLayout(false);
            this.gpPeriod.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
