/*
 * Edits a GraphData object: which transmitters to chart (at most ten), the display period, the
 * base range, up to two measurement units with their axis limits and reference lines, and point
 * plotting. Load puts the transmitter settings rows, sorted by ID, into m_rows, mirrors them in
 * the grid with the incoming IsCheck flags, and builds the unit choices. It then restores the
 * saved period and units, or on first use derives them from the newest data and the first
 * transmitter. m_rows, m_ischeck and the grid rows share one index throughout. OK validates,
 * writes every value into the graph, calls the database update in app mode when the base range
 * changed, and closes with DialogResult.OK.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AnalysisMD.ds;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// トレンドグラフ設定画面（送信器・チャンネル・期間・レンジ・基準線）
    /// 送信器は最大10台まで選び、選んだ送信器のうち測定種1・2の単位のチャンネルがグラフになる。
    /// OKで設定をGraphに書き込み、アプリモードでは基本範囲をデータベースに保存する。
    /// </summary>
    public class frmGraphSetting : ChildForm
    {
        #region 定数
        /// <summary>選択できる送信器の最大数</summary>
        private const int MAXTRANSMITTERNUM = 10;
        /// <summary>測定種なし</summary>
        private const string NOSETTING = "設定無し";
        /// <summary>基本範囲の選択肢（時間）</summary>
        private static readonly int[] RANGEHOURS = { 1, 6, 12, 24, 48, 168, 720 };
        /// <summary>
        /// Runs parallel to RANGEHOURS by index. RangeIndex, cmbRange and btnOK all convert between
        /// the two by position, so both arrays must keep the same order and length.
        /// </summary>
        private static readonly string[] RANGENAMES = { "1時間", "6時間", "12時間", "1日", "2日", "1週間", "30日" };
        /// <summary>基本範囲の既定値（1日）</summary>
        private const int DEFAULTRANGE = 24;
        #endregion

        #region member変数
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds one flag per m_rows entry. Load resets it to all false when its length does not
        /// match the rows, and only OK replaces it with the grid's state.
        /// </summary>
        private bool[] m_ischeck = new bool[0];
        /// <summary>
        /// When false, OK still updates the graph in memory but skips the database update.
        /// </summary>
        private bool m_isappmode = true;
        private dsLogData.送信器設定DataTable m_table;
        /// <summary>
        /// Only HasUnit reads this table, matching rows by transmitter ID compared as text.
        /// </summary>
        private dsLogData.送信器単位一覧DataTable m_tbtrunit;
        /// <summary>
        /// Supplies the order of the unit choices and the decimal places for each unit.
        /// </summary>
        private dsLogData.トレンドグラフ単位一覧DataTable m_tbunit;
        /// <summary>
        /// When no graph is given, Load creates one marked IsFirst, so the defaults come from the
        /// data.
        /// </summary>
        private GraphData m_graph;
        /// <summary>一覧の行ごとの送信器設定行</summary>
        private DataRow[] m_rows = new DataRow[0];

        private GroupBox grpTransmitter;
        private DataGridView dgvTransmitter;
        private DataGridViewCheckBoxColumn colCheck;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colUnit1;
        private DataGridViewTextBoxColumn colUnit2;
        private DataGridViewTextBoxColumn colNum;
        private Label lblSelectNum;
        private GroupBox grpPeriod;
        private Label lblStart;
        private Label lblEnd;
        private Label lblRange;
        private DateTimePicker dtpStart;
        private DateTimePicker dtpEnd;
        private ComboBox cmbRange;
        private Button btnLatest;
        private GroupBox grpMeasurement1;
        private ComboBox cmbMeasurement1;
        private CheckBox chkAuto1;
        private Label lblMax1;
        private Label lblMin1;
        private NumericUpDown numMax1;
        private NumericUpDown numMin1;
        private CheckBox chkLine1;
        private NumericUpDown numLine1_1;
        private NumericUpDown numLine1_2;
        private GroupBox grpMeasurement2;
        private ComboBox cmbMeasurement2;
        private CheckBox chkAuto2;
        private Label lblMax2;
        private Label lblMin2;
        private NumericUpDown numMax2;
        private NumericUpDown numMin2;
        private CheckBox chkLine2;
        private NumericUpDown numLine2_1;
        private NumericUpDown numLine2_2;
        private CheckBox chkPlot;
        private Button btnOK;
        private Button btnCancel;
        #endregion

        #region プロパティ
        /// <summary>
        /// 送信器の選択状態（送信器設定の行順）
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
        /// グラフデータ（OKで設定値を書き込む）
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

        #region メソッド
        /// <summary>
        /// 設定後の共通データ
        /// </summary>
        public GlobalData GetData()
        {
            return m_data;
        }

        /// <summary>
        /// 選択した送信器（一覧の順）
        /// </summary>
        public ExTreeNode[] Terminals()
        {
            ArrayList nodes = new ArrayList();
            // The loop stops at the shorter of the two arrays. Before Load fills m_rows this
            // returns an empty array, and after OK it reflects the flags that OK committed.
            for (int i = 0; i < m_rows.Length && i < m_ischeck.Length; i++)
            {
                if (m_ischeck[i] == true)
                {
                    ExTreeNode node = new ExTreeNode();
                    // PC is copied only when the base form has common data; otherwise the node
                    // keeps whatever PC it starts with.
                    if (m_data != null)
                    {
                        node.PC = m_data.PC;
                    }
                    node.Transmitter.ID = Convert.ToInt32(m_rows[i]["送信器ID"]);
                    node.Transmitter.Name = m_rows[i]["送信器名称"].ToString();
                    node.Text = node.Transmitter.Name;
                    nodes.Add(node);
                }
            }
            return (ExTreeNode[])nodes.ToArray(typeof(ExTreeNode));
        }

        /// <summary>
        /// 測定種の選択肢：単位一覧の番号順、その後に単位一覧にない送信器の単位
        /// </summary>
        private string[] UnitNames()
        {
            // The choices come in order: table units sorted by NO first, then any trimmed unit
            // from the transmitter settings not already listed. Empty strings and duplicates are
            // skipped.
            ArrayList units = new ArrayList();
            if (m_tbunit != null)
            {
                // An empty filter with sort "NO" returns all current rows in NO order.
                foreach (DataRow row in m_tbunit.Select("", "NO"))
                {
                    string unit = row["単位"].ToString();
                    if (unit != string.Empty && !units.Contains(unit))
                    {
                        units.Add(unit);
                    }
                }
            }
            foreach (DataRow row in m_rows)
            {
                for (int c = 1; c <= 2; c++)
                {
                    // Only the columns 単位1 and 単位2 are read, matching the two channels shown in
                    // the grid.
                    string unit = row["単位" + c.ToString()].ToString().Trim();
                    if (unit != string.Empty && !units.Contains(unit))
                    {
                        units.Add(unit);
                    }
                }
            }
            return (string[])units.ToArray(typeof(string));
        }

        /// <summary>
        /// 単位の小数点以下の桁数（単位一覧にない単位は1桁）
        /// </summary>
        private int UnitDecimal(string unit)
        {
            if (m_tbunit != null)
            {
                foreach (DataRow row in m_tbunit.Rows)
                {
                    if (row.RowState != DataRowState.Deleted && row["単位"].ToString() == unit)
                    {
                        // The first non-deleted row whose unit matches decides the decimal places.
                        return Convert.ToInt32(row["少数点位置"]);
                    }
                }
            }
            // Units that are not in the table, including the "no setting" text, get 1 decimal
            // place.
            return 1;
        }

        /// <summary>
        /// 送信器が測定したことのある単位（送信器単位一覧と送信器設定の単位）
        /// </summary>
        private bool HasUnit(DataRow row, string unit)
        {
            // Without this check the "no setting" text could never match, but returning early also
            // keeps an unused second unit from counting in OK's channel check.
            if (unit == NOSETTING)
            {
                return false;
            }
            // A unit matches if either channel of the transmitter's settings has it after
            // trimming, or if the transmitter's unit list has a row for it.
            if (row["単位1"].ToString().Trim() == unit || row["単位2"].ToString().Trim() == unit)
            {
                return true;
            }
            if (m_tbtrunit != null)
            {
                foreach (DataRow r in m_tbtrunit.Rows)
                {
                    if (r.RowState != DataRowState.Deleted && r["送信器ID"].ToString() == row["送信器ID"].ToString() && r["単位"].ToString() == unit)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 基本範囲（時間）から選択肢の番号
        /// </summary>
        private int RangeIndex(int hours)
        {
            // Hours that are not among the choices fall back to the 24-hour entry. For example, 36
            // gives index 3 ("1日").
            int index = Array.IndexOf(RANGEHOURS, hours);
            if (index < 0)
            {
                index = Array.IndexOf(RANGEHOURS, DEFAULTRANGE);
            }
            return index;
        }

        /// <summary>
        /// 選択した送信器（無ければ全送信器）の最新日付を、分を切り上げた時刻
        /// </summary>
        private DateTime LatestDate()
        {
            // EndEdit commits a checkbox still being edited, so the cell values read below are
            // current.
            dgvTransmitter.EndEdit();
            DateTime latest = DateTime.MinValue;
            bool ischeck = false;
            // The first pass only finds out whether any transmitter is ticked. If none are, the
            // second pass considers every row.
            for (int i = 0; i < m_rows.Length; i++)
            {
                if ((bool)dgvTransmitter.Rows[i].Cells[0].Value == true)
                {
                    ischeck = true;
                }
            }
            for (int i = 0; i < m_rows.Length; i++)
            {
                if (ischeck == true && (bool)dgvTransmitter.Rows[i].Cells[0].Value == false)
                {
                    continue;
                }
                // Rows with no latest date are skipped, and the newest remaining date wins.
                if (m_rows[i]["最新日付"] != DBNull.Value && Convert.ToDateTime(m_rows[i]["最新日付"]) > latest)
                {
                    latest = Convert.ToDateTime(m_rows[i]["最新日付"]);
                }
            }
            // When no row has a date, the current time is used, so the period still ends at a real
            // time.
            if (latest == DateTime.MinValue)
            {
                latest = DateTime.Now;
            }
            // The seconds and milliseconds are cut off, then one minute is added if anything was
            // cut. For example, 10:15:30 becomes 10:16:00, while exactly 10:15:00 stays.
            DateTime end = new DateTime(latest.Year, latest.Month, latest.Day, latest.Hour, latest.Minute, 0);
            if (end < latest)
            {
                end = end.AddMinutes(1);
            }
            return end;
        }

        /// <summary>
        /// 数値入力の桁数と値を設定（範囲外の値は範囲に収める）
        /// </summary>
        private void SetNumeric(NumericUpDown num, int decimals, double value)
        {
            num.DecimalPlaces = decimals;
            // The step follows the decimal places. For example, 2 decimals give an increment of
            // 0.01 and 0 decimals give 1.
            num.Increment = (decimal)Math.Pow(10, -decimals);
            // The value is rounded to the shown precision (3.14159 with 2 decimals becomes 3.14),
            // then clamped to the control's range, which NewNumeric sets to ±99999. Assigning a
            // value outside that range would throw.
            decimal d = Convert.ToDecimal(Math.Round(value, decimals));
            if (d > num.Maximum)
            {
                d = num.Maximum;
            }
            if (d < num.Minimum)
            {
                d = num.Minimum;
            }
            num.Value = d;
        }

        private void SelectNumText()
        {
            // The count is shown against MAXTRANSMITTERNUM, for example "選択数：3 / 10".
            int cnt = 0;
            foreach (DataGridViewRow row in dgvTransmitter.Rows)
            {
                if ((bool)row.Cells[0].Value == true)
                {
                    cnt++;
                }
            }
            lblSelectNum.Text = "選択数：" + cnt.ToString() + " / " + MAXTRANSMITTERNUM.ToString();
        }
        #endregion

        #region イベント
        private void frmGraphSetting_Load(object sender, EventArgs e)
        {
            if (m_graph == null)
            {
                m_graph = new GraphData();
                m_graph.IsFirst = true;
            }

            // 送信器一覧（送信器ID順）
            if (m_table != null)
            {
                // Sorting by ID fixes the row order that IsCheck, the grid and Terminals all rely
                // on.
                m_rows = m_table.Select("", "送信器ID");
            }
            if (m_ischeck.Length != m_rows.Length)
            {
                // A flag array from a different table size cannot be matched to rows, so every
                // transmitter starts unticked.
                m_ischeck = new bool[m_rows.Length];
            }
            dgvTransmitter.Rows.Clear();
            for (int i = 0; i < m_rows.Length; i++)
            {
                string name = m_rows[i]["送信器名称"].ToString();
                if (name == string.Empty)
                {
                    // A transmitter without a name is listed as "ID:" plus its ID.
                    name = "ID:" + m_rows[i]["送信器ID"].ToString();
                }
                // The cell values are added in column order: checkbox, name, the two units and the
                // data count.
                dgvTransmitter.Rows.Add(m_ischeck[i], name, m_rows[i]["単位1"].ToString(), m_rows[i]["単位2"].ToString(), m_rows[i]["収録データ数"].ToString());
            }
            SelectNumText();

            // 測定種
            cmbMeasurement1.Items.Clear();
            cmbMeasurement2.Items.Clear();
            // "No setting" is always index 0 in both lists, which is what the Math.Max fallback
            // below selects.
            cmbMeasurement1.Items.Add(NOSETTING);
            cmbMeasurement2.Items.Add(NOSETTING);
            foreach (string unit in UnitNames())
            {
                cmbMeasurement1.Items.Add(unit);
                cmbMeasurement2.Items.Add(unit);
            }

            // 基本範囲
            cmbRange.Items.Clear();
            cmbRange.Items.AddRange(RANGENAMES);
            // Setting the index in code does not move the start date, because cmbRange's handler
            // is wired to SelectionChangeCommitted, which fires only for user picks.
            cmbRange.SelectedIndex = RangeIndex(m_graph.Range);

            string measurement1 = m_graph.Measurement1;
            string measurement2 = m_graph.Measurement2;
            // A start date before the year 2000 is treated as never set, just like a first-time
            // graph.
            if (m_graph.IsFirst == true || m_graph.StartDate.Year < 2000)
            {
                // 初回：最新データから基本範囲、測定種は先頭の送信器の単位
                dtpEnd.Value = LatestDate();
                // The default period ends at the rounded newest data time and reaches back the
                // selected base range, for example 24 hours for "1日".
                dtpStart.Value = dtpEnd.Value.AddHours(-RANGEHOURS[cmbRange.SelectedIndex]);
                measurement1 = NOSETTING;
                measurement2 = NOSETTING;
                if (m_rows.Length > 0)
                {
                    // Measurement 1 defaults to the first transmitter's channel 1 unit, or to "no
                    // setting" when that unit is blank.
                    measurement1 = m_rows[0]["単位1"].ToString().Trim();
                    measurement2 = m_rows[0]["単位2"].ToString().Trim();
                    if (measurement1 == string.Empty)
                    {
                        measurement1 = NOSETTING;
                    }
                    // 測定種2は送信器の単位のうち測定種1と違う最初の単位
                    measurement2 = NOSETTING;
                    // Rows are scanned in ID order, channel 1 before channel 2, and the first
                    // non-empty unit that differs from measurement 1 is taken. For example, with
                    // rows [A, A] and [A, B], measurement 2 becomes B.
                    foreach (DataRow row in m_rows)
                    {
                        for (int c = 1; c <= 2 && measurement2 == NOSETTING; c++)
                        {
                            string unit = row["単位" + c.ToString()].ToString().Trim();
                            if (unit != string.Empty && unit != measurement1)
                            {
                                measurement2 = unit;
                            }
                        }
                    }
                }
            }
            else
            {
                // Saved dates are restored as they are; the base range is not reapplied to them
                // here.
                dtpStart.Value = m_graph.StartDate;
                dtpEnd.Value = m_graph.EndDate;
            }
            // A saved unit that is no longer in the list gives IndexOf -1, and Math.Max turns that
            // into index 0, "no setting". Setting the index also fires the unit handler, which
            // reformats the numbers before they are loaded below.
            cmbMeasurement1.SelectedIndex = Math.Max(0, cmbMeasurement1.Items.IndexOf(measurement1));
            cmbMeasurement2.SelectedIndex = Math.Max(0, cmbMeasurement2.Items.IndexOf(measurement2));

            // A first-time graph always starts with automatic ranges, whatever values it holds.
            chkAuto1.Checked = m_graph.AutoRange1 || m_graph.IsFirst;
            chkAuto2.Checked = m_graph.AutoRange2 || m_graph.IsFirst;
            // The decimal places come from the unit actually selected, so a unit that fell back to
            // "no setting" gets 1 place.
            int dec1 = UnitDecimal(cmbMeasurement1.Text);
            int dec2 = UnitDecimal(cmbMeasurement2.Text);
            SetNumeric(numMax1, dec1, m_graph.Max1);
            SetNumeric(numMin1, dec1, m_graph.Min1);
            SetNumeric(numMax2, dec2, m_graph.Max2);
            SetNumeric(numMin2, dec2, m_graph.Min2);
            chkLine1.Checked = m_graph.IsStandardLineStart1;
            chkLine2.Checked = m_graph.IsStandardLineStart2;
            SetNumeric(numLine1_1, dec1, m_graph.StandardLineStart1_1);
            SetNumeric(numLine1_2, dec1, m_graph.StandardLineStart1_2);
            SetNumeric(numLine2_1, dec2, m_graph.StandardLineStart2_1);
            SetNumeric(numLine2_2, dec2, m_graph.StandardLineStart2_2);
            chkPlot.Checked = m_graph.IsPlot;
            // This runs last, so the enabled states match every value set above.
            ControlEnable();
        }

        /// <summary>
        /// 測定種・自動・基準線の選択に合わせて入力欄を切り替える
        /// </summary>
        private void ControlEnable()
        {
            // Each measurement's controls work only when a unit is chosen. The limit boxes also
            // need automatic range off, and the reference line boxes need the line box ticked.
            bool use1 = cmbMeasurement1.Text != NOSETTING;
            bool use2 = cmbMeasurement2.Text != NOSETTING;
            chkAuto1.Enabled = use1;
            numMax1.Enabled = use1 && !chkAuto1.Checked;
            numMin1.Enabled = use1 && !chkAuto1.Checked;
            chkLine1.Enabled = use1;
            numLine1_1.Enabled = use1 && chkLine1.Checked;
            numLine1_2.Enabled = use1 && chkLine1.Checked;
            chkAuto2.Enabled = use2;
            numMax2.Enabled = use2 && !chkAuto2.Checked;
            numMin2.Enabled = use2 && !chkAuto2.Checked;
            chkLine2.Enabled = use2;
            numLine2_1.Enabled = use2 && chkLine2.Checked;
            numLine2_2.Enabled = use2 && chkLine2.Checked;
        }

        private void cmbMeasurement1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The current values are re-formatted with the new unit's decimals. For example, 12.35
            // becomes 12.4 when the unit has 1 decimal place.
            int dec = UnitDecimal(cmbMeasurement1.Text);
            SetNumeric(numMax1, dec, (double)numMax1.Value);
            SetNumeric(numMin1, dec, (double)numMin1.Value);
            SetNumeric(numLine1_1, dec, (double)numLine1_1.Value);
            SetNumeric(numLine1_2, dec, (double)numLine1_2.Value);
            ControlEnable();
        }

        private void cmbMeasurement2_SelectedIndexChanged(object sender, EventArgs e)
        {
            int dec = UnitDecimal(cmbMeasurement2.Text);
            SetNumeric(numMax2, dec, (double)numMax2.Value);
            SetNumeric(numMin2, dec, (double)numMin2.Value);
            SetNumeric(numLine2_1, dec, (double)numLine2_1.Value);
            SetNumeric(numLine2_2, dec, (double)numLine2_2.Value);
            ControlEnable();
        }

        private void chkSetting_CheckedChanged(object sender, EventArgs e)
        {
            ControlEnable();
        }

        /// <summary>
        /// 基本範囲を変えると、終了日時から範囲を遡って開始日時にする
        /// </summary>
        private void cmbRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The end date stays fixed and the start moves back by the new range, for example to
            // 168 hours before the end for "1週間".
            if (cmbRange.SelectedIndex >= 0)
            {
                dtpStart.Value = dtpEnd.Value.AddHours(-RANGEHOURS[cmbRange.SelectedIndex]);
            }
        }

        /// <summary>
        /// 最新データ：選択した送信器の最新日付までの基本範囲
        /// </summary>
        private void btnLatest_Click(object sender, EventArgs e)
        {
            // The end moves to the newest data of the ticked transmitters, or of all of them when
            // none are ticked, and the start follows the current base range.
            dtpEnd.Value = LatestDate();
            dtpStart.Value = dtpEnd.Value.AddHours(-RANGEHOURS[cmbRange.SelectedIndex]);
        }

        private void dgvTransmitter_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvTransmitter.IsCurrentCellDirty)
            {
                // Committing on every dirty change makes a checkbox click raise CellValueChanged
                // at once, instead of only when the cell loses focus.
                dgvTransmitter.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// 11台目の選択は取り消す
        /// </summary>
        private void dgvTransmitter_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only real rows in the checkbox column are counted; header events and other columns
            // are ignored.
            if (e.RowIndex < 0 || e.ColumnIndex != 0)
            {
                return;
            }
            int cnt = 0;
            foreach (DataGridViewRow row in dgvTransmitter.Rows)
            {
                if ((bool)row.Cells[0].Value == true)
                {
                    cnt++;
                }
            }
            if (cnt > MAXTRANSMITTERNUM)
            {
                // The box just ticked is cleared again. That raises this handler once more, where
                // the count is back within the limit and the label is refreshed.
                dgvTransmitter.Rows[e.RowIndex].Cells[0].Value = false;
                m_msg.MessageShowDefault1(this, "送信器は最大" + MAXTRANSMITTERNUM.ToString() + "台まで選択できます。", "トレンドグラフ設定",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            SelectNumText();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // EndEdit commits a pending checkbox, so the values read below match what the user
            // sees.
            dgvTransmitter.EndEdit();
            string errmsg = string.Empty;
            bool[] ischeck = new bool[m_rows.Length];
            int cnt = 0;
            for (int i = 0; i < m_rows.Length; i++)
            {
                ischeck[i] = (bool)dgvTransmitter.Rows[i].Cells[0].Value;
                if (ischeck[i] == true)
                {
                    cnt++;
                }
            }
            string measurement1 = cmbMeasurement1.Text;
            string measurement2 = cmbMeasurement2.Text;

            // 入力の確認
            if (cnt == 0)
            {
                // The checks run in order and only the first failure is reported, so for example
                // an empty selection hides any date error.
                errmsg = "送信器を選択してください。";
            }
            else if (cnt > MAXTRANSMITTERNUM)
            {
                errmsg = "送信器は最大" + MAXTRANSMITTERNUM.ToString() + "台まで選択できます。";
            }
            else if (measurement1 == NOSETTING && measurement2 == NOSETTING)
            {
                errmsg = "測定種を選択してください。";
            }
            else if (measurement1 == measurement2)
            {
                // This check is reached only when at least one unit is chosen, so it catches the
                // same real unit picked twice.
                errmsg = "測定種1と測定種2に同じ単位は選択できません。";
            }
            else if (dtpStart.Value >= dtpEnd.Value)
            {
                errmsg = "終了日時は開始日時より後にしてください。";
            }
            else if (measurement1 != NOSETTING && chkAuto1.Checked == false && numMax1.Value <= numMin1.Value)
            {
                // Limits are compared only for a unit that is chosen and has a manual range; equal
                // limits are also rejected.
                errmsg = "測定種1の上限値は下限値より大きくしてください。";
            }
            else if (measurement2 != NOSETTING && chkAuto2.Checked == false && numMax2.Value <= numMin2.Value)
            {
                errmsg = "測定種2の上限値は下限値より大きくしてください。";
            }
            else
            {
                // At least one ticked transmitter must have either chosen unit. HasUnit returns
                // false for "no setting", so an unused second measurement cannot satisfy this
                // check.
                bool hasunit = false;
                for (int i = 0; i < m_rows.Length; i++)
                {
                    if (ischeck[i] == true && (HasUnit(m_rows[i], measurement1) || HasUnit(m_rows[i], measurement2)))
                    {
                        hasunit = true;
                    }
                }
                if (hasunit == false)
                {
                    errmsg = "選択した送信器に、選択した測定種のチャンネルがありません。";
                }
            }
            if (errmsg != string.Empty)
            {
                m_msg.MessageShowDefault1(this, errmsg, "トレンドグラフ設定", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // グラフ設定へ書き込む
            int range = RANGEHOURS[cmbRange.SelectedIndex];
            // This comparison is made before Range is overwritten below, because it decides
            // whether the database update runs.
            bool isrange = (range != m_graph.Range);
            // The selection is committed only after validation passes, so IsCheck and Terminals
            // reflect it only after OK succeeds.
            m_ischeck = ischeck;
            m_graph.StartDate = dtpStart.Value;
            m_graph.EndDate = dtpEnd.Value;
            m_graph.Range = range;
            m_graph.Measurement1 = measurement1;
            m_graph.Measurement2 = measurement2;
            // A measurement without a unit records 0 decimal places.
            m_graph.Decimal1 = (measurement1 != NOSETTING) ? UnitDecimal(measurement1) : 0;
            m_graph.Decimal2 = (measurement2 != NOSETTING) ? UnitDecimal(measurement2) : 0;
            m_graph.AutoRange1 = chkAuto1.Checked;
            m_graph.AutoRange2 = chkAuto2.Checked;
            m_graph.Max1 = (double)numMax1.Value;
            m_graph.Min1 = (double)numMin1.Value;
            m_graph.Max2 = (double)numMax2.Value;
            m_graph.Min2 = (double)numMin2.Value;
            // The reference line flags are forced off for a measurement without a unit, even if
            // their box is ticked. The line values themselves are still stored.
            m_graph.IsStandardLineStart1 = measurement1 != NOSETTING && chkLine1.Checked;
            m_graph.IsStandardLineStart2 = measurement2 != NOSETTING && chkLine2.Checked;
            m_graph.StandardLineStart1_1 = (double)numLine1_1.Value;
            m_graph.StandardLineStart1_2 = (double)numLine1_2.Value;
            m_graph.StandardLineStart2_1 = (double)numLine2_1.Value;
            m_graph.StandardLineStart2_2 = (double)numLine2_2.Value;
            m_graph.IsPlot = chkPlot.Checked;
            m_graph.IsFirst = false;

            // 基本範囲はアプリケーションだけが保存する（ビューアーはデータベースを読むだけ）
            if (m_isappmode == true && isrange == true && m_data != null)
            {
                // The using block disposes the database object even when the update returns an
                // error.
                using (LogDataDb ldd = new LogDataDb())
                {
                    ldd.InstanceName = m_data.Instance;
                    ldd.DBTimeOut = m_data.PC.DBTimeOut;
                    ldd.Graph = m_graph;
                    string sql = ldd.UpdateGraphData();
                    // A non-empty string returned by the update is shown as the failure reason,
                    // and the form still closes with OK, since the graph in memory is already
                    // updated.
                    if (sql != string.Empty)
                    {
                        m_msg.MessageShowDefault1(this, "トレンドグラフ設定データをサーバーに保存できませんでした。\r\n" + sql, "トレンドグラフ設定",
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }

            // The caller reads the new settings only when the result is OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // On cancel nothing is written, so the graph and IsCheck keep their earlier values.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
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
        /// The ±99999 range set here is the range that SetNumeric clamps to. The decimal places
        /// stay at the default until SetNumeric sets them.
        /// </summary>
        private NumericUpDown NewNumeric(string name, int x, int y)
        {
            NumericUpDown num = new NumericUpDown();
            num.Location = new Point(x, y);
            num.Name = name;
            num.Size = new Size(80, 19);
            num.Maximum = 99999;
            num.Minimum = -99999;
            num.TextAlign = HorizontalAlignment.Right;
            return num;
        }

        private Label NewLabel(string name, string text, int x, int y)
        {
            Label lbl = new Label();
            lbl.AutoSize = true;
            lbl.Location = new Point(x, y);
            lbl.Name = name;
            lbl.Text = text;
            return lbl;
        }

        /// <summary>
        /// cmbRange is wired to SelectionChangeCommitted, not SelectedIndexChanged, so setting its
        /// index in code leaves the dates alone. Both auto-range and reference-line checkboxes
        /// share one handler that only refreshes the enabled states.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpTransmitter = new System.Windows.Forms.GroupBox();
            this.dgvTransmitter = new System.Windows.Forms.DataGridView();
            this.colCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUnit1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colUnit2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblSelectNum = new System.Windows.Forms.Label();
            this.grpPeriod = new System.Windows.Forms.GroupBox();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.cmbRange = new System.Windows.Forms.ComboBox();
            this.btnLatest = new System.Windows.Forms.Button();
            this.grpMeasurement1 = new System.Windows.Forms.GroupBox();
            this.cmbMeasurement1 = new System.Windows.Forms.ComboBox();
            this.chkAuto1 = new System.Windows.Forms.CheckBox();
            this.chkLine1 = new System.Windows.Forms.CheckBox();
            this.grpMeasurement2 = new System.Windows.Forms.GroupBox();
            this.cmbMeasurement2 = new System.Windows.Forms.ComboBox();
            this.chkAuto2 = new System.Windows.Forms.CheckBox();
            this.chkLine2 = new System.Windows.Forms.CheckBox();
            this.chkPlot = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.numMax1 = NewNumeric("numMax1", 60, 50);
            this.numMin1 = NewNumeric("numMin1", 200, 50);
            this.numLine1_1 = NewNumeric("numLine1_1", 60, 100);
            this.numLine1_2 = NewNumeric("numLine1_2", 200, 100);
            this.numMax2 = NewNumeric("numMax2", 60, 50);
            this.numMin2 = NewNumeric("numMin2", 200, 50);
            this.numLine2_1 = NewNumeric("numLine2_1", 60, 100);
            this.numLine2_2 = NewNumeric("numLine2_2", 200, 100);
            this.lblMax1 = NewLabel("lblMax1", "上限値", 14, 53);
            this.lblMin1 = NewLabel("lblMin1", "下限値", 154, 53);
            this.lblMax2 = NewLabel("lblMax2", "上限値", 14, 53);
            this.lblMin2 = NewLabel("lblMin2", "下限値", 154, 53);
            this.lblStart = NewLabel("lblStart", "開始日時", 14, 27);
            this.lblEnd = NewLabel("lblEnd", "終了日時", 14, 57);
            this.lblRange = NewLabel("lblRange", "基本範囲", 14, 87);
            this.grpTransmitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTransmitter)).BeginInit();
            this.grpPeriod.SuspendLayout();
            this.grpMeasurement1.SuspendLayout();
            this.grpMeasurement2.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpTransmitter
            // 
            this.grpTransmitter.Controls.Add(this.dgvTransmitter);
            this.grpTransmitter.Controls.Add(this.lblSelectNum);
            this.grpTransmitter.Location = new System.Drawing.Point(12, 12);
            this.grpTransmitter.Name = "grpTransmitter";
            this.grpTransmitter.Size = new System.Drawing.Size(420, 436);
            this.grpTransmitter.TabIndex = 0;
            this.grpTransmitter.TabStop = false;
            this.grpTransmitter.Text = "送信器（最大10台）";
            // 
            // dgvTransmitter
            // 
            this.dgvTransmitter.AllowUserToAddRows = false;
            this.dgvTransmitter.AllowUserToDeleteRows = false;
            this.dgvTransmitter.AllowUserToResizeRows = false;
            this.dgvTransmitter.BackgroundColor = System.Drawing.Color.White;
            this.dgvTransmitter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTransmitter.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCheck,
            this.colName,
            this.colUnit1,
            this.colUnit2,
            this.colNum});
            this.dgvTransmitter.Location = new System.Drawing.Point(10, 20);
            this.dgvTransmitter.MultiSelect = false;
            this.dgvTransmitter.Name = "dgvTransmitter";
            this.dgvTransmitter.RowHeadersVisible = false;
            this.dgvTransmitter.RowTemplate.Height = 21;
            this.dgvTransmitter.Size = new System.Drawing.Size(400, 385);
            this.dgvTransmitter.TabIndex = 0;
            this.dgvTransmitter.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvTransmitter_CurrentCellDirtyStateChanged);
            this.dgvTransmitter.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTransmitter_CellValueChanged);
            // 
            // colCheck
            // 
            this.colCheck.HeaderText = "選択";
            this.colCheck.Name = "colCheck";
            this.colCheck.Width = 40;
            // 
            // colName
            // 
            this.colName.HeaderText = "送信器名称";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Width = 170;
            // 
            // colUnit1
            // 
            this.colUnit1.HeaderText = "CH1単位";
            this.colUnit1.Name = "colUnit1";
            this.colUnit1.ReadOnly = true;
            this.colUnit1.Width = 60;
            // 
            // colUnit2
            // 
            this.colUnit2.HeaderText = "CH2単位";
            this.colUnit2.Name = "colUnit2";
            this.colUnit2.ReadOnly = true;
            this.colUnit2.Width = 60;
            // 
            // colNum
            // 
            this.colNum.HeaderText = "データ数";
            this.colNum.Name = "colNum";
            this.colNum.ReadOnly = true;
            this.colNum.Width = 65;
            // 
            // lblSelectNum
            // 
            this.lblSelectNum.AutoSize = true;
            this.lblSelectNum.Location = new System.Drawing.Point(10, 412);
            this.lblSelectNum.Name = "lblSelectNum";
            this.lblSelectNum.Text = "選択数：0 / 10";
            // 
            // grpPeriod
            // 
            this.grpPeriod.Controls.Add(this.lblStart);
            this.grpPeriod.Controls.Add(this.dtpStart);
            this.grpPeriod.Controls.Add(this.lblEnd);
            this.grpPeriod.Controls.Add(this.dtpEnd);
            this.grpPeriod.Controls.Add(this.lblRange);
            this.grpPeriod.Controls.Add(this.cmbRange);
            this.grpPeriod.Controls.Add(this.btnLatest);
            this.grpPeriod.Location = new System.Drawing.Point(444, 12);
            this.grpPeriod.Name = "grpPeriod";
            this.grpPeriod.Size = new System.Drawing.Size(300, 118);
            this.grpPeriod.TabIndex = 1;
            this.grpPeriod.TabStop = false;
            this.grpPeriod.Text = "表示期間";
            // 
            // dtpStart
            // 
            this.dtpStart.CustomFormat = "yyyy/MM/dd HH:mm";
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStart.Location = new System.Drawing.Point(80, 23);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.ShowUpDown = true;
            this.dtpStart.Size = new System.Drawing.Size(150, 19);
            this.dtpStart.TabIndex = 0;
            // 
            // dtpEnd
            // 
            this.dtpEnd.CustomFormat = "yyyy/MM/dd HH:mm";
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEnd.Location = new System.Drawing.Point(80, 53);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.ShowUpDown = true;
            this.dtpEnd.Size = new System.Drawing.Size(150, 19);
            this.dtpEnd.TabIndex = 1;
            // 
            // cmbRange
            // 
            this.cmbRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRange.Location = new System.Drawing.Point(80, 83);
            this.cmbRange.Name = "cmbRange";
            this.cmbRange.Size = new System.Drawing.Size(80, 20);
            this.cmbRange.TabIndex = 2;
            this.cmbRange.SelectionChangeCommitted += new System.EventHandler(this.cmbRange_SelectedIndexChanged);
            // 
            // btnLatest
            // 
            this.btnLatest.Location = new System.Drawing.Point(170, 81);
            this.btnLatest.Name = "btnLatest";
            this.btnLatest.Size = new System.Drawing.Size(110, 24);
            this.btnLatest.TabIndex = 3;
            this.btnLatest.Text = "最新データまで";
            this.btnLatest.UseVisualStyleBackColor = true;
            this.btnLatest.Click += new System.EventHandler(this.btnLatest_Click);
            // 
            // grpMeasurement1
            // 
            this.grpMeasurement1.Controls.Add(this.cmbMeasurement1);
            this.grpMeasurement1.Controls.Add(this.chkAuto1);
            this.grpMeasurement1.Controls.Add(this.lblMax1);
            this.grpMeasurement1.Controls.Add(this.numMax1);
            this.grpMeasurement1.Controls.Add(this.lblMin1);
            this.grpMeasurement1.Controls.Add(this.numMin1);
            this.grpMeasurement1.Controls.Add(this.chkLine1);
            this.grpMeasurement1.Controls.Add(this.numLine1_1);
            this.grpMeasurement1.Controls.Add(this.numLine1_2);
            this.grpMeasurement1.Location = new System.Drawing.Point(444, 138);
            this.grpMeasurement1.Name = "grpMeasurement1";
            this.grpMeasurement1.Size = new System.Drawing.Size(300, 132);
            this.grpMeasurement1.TabIndex = 2;
            this.grpMeasurement1.TabStop = false;
            this.grpMeasurement1.Text = "測定種1（左軸）";
            // 
            // cmbMeasurement1
            // 
            this.cmbMeasurement1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMeasurement1.Location = new System.Drawing.Point(14, 20);
            this.cmbMeasurement1.Name = "cmbMeasurement1";
            this.cmbMeasurement1.Size = new System.Drawing.Size(120, 20);
            this.cmbMeasurement1.TabIndex = 0;
            this.cmbMeasurement1.SelectedIndexChanged += new System.EventHandler(this.cmbMeasurement1_SelectedIndexChanged);
            // 
            // chkAuto1
            // 
            this.chkAuto1.AutoSize = true;
            this.chkAuto1.Location = new System.Drawing.Point(154, 22);
            this.chkAuto1.Name = "chkAuto1";
            this.chkAuto1.Text = "自動レンジ";
            this.chkAuto1.TabIndex = 1;
            this.chkAuto1.CheckedChanged += new System.EventHandler(this.chkSetting_CheckedChanged);
            // 
            // chkLine1
            // 
            this.chkLine1.AutoSize = true;
            this.chkLine1.Location = new System.Drawing.Point(14, 78);
            this.chkLine1.Name = "chkLine1";
            this.chkLine1.Text = "基準線を表示（赤）";
            this.chkLine1.TabIndex = 4;
            this.chkLine1.CheckedChanged += new System.EventHandler(this.chkSetting_CheckedChanged);
            // 
            // grpMeasurement2
            // 
            this.grpMeasurement2.Controls.Add(this.cmbMeasurement2);
            this.grpMeasurement2.Controls.Add(this.chkAuto2);
            this.grpMeasurement2.Controls.Add(this.lblMax2);
            this.grpMeasurement2.Controls.Add(this.numMax2);
            this.grpMeasurement2.Controls.Add(this.lblMin2);
            this.grpMeasurement2.Controls.Add(this.numMin2);
            this.grpMeasurement2.Controls.Add(this.chkLine2);
            this.grpMeasurement2.Controls.Add(this.numLine2_1);
            this.grpMeasurement2.Controls.Add(this.numLine2_2);
            this.grpMeasurement2.Location = new System.Drawing.Point(444, 278);
            this.grpMeasurement2.Name = "grpMeasurement2";
            this.grpMeasurement2.Size = new System.Drawing.Size(300, 132);
            this.grpMeasurement2.TabIndex = 3;
            this.grpMeasurement2.TabStop = false;
            this.grpMeasurement2.Text = "測定種2（右軸）";
            // 
            // cmbMeasurement2
            // 
            this.cmbMeasurement2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMeasurement2.Location = new System.Drawing.Point(14, 20);
            this.cmbMeasurement2.Name = "cmbMeasurement2";
            this.cmbMeasurement2.Size = new System.Drawing.Size(120, 20);
            this.cmbMeasurement2.TabIndex = 0;
            this.cmbMeasurement2.SelectedIndexChanged += new System.EventHandler(this.cmbMeasurement2_SelectedIndexChanged);
            // 
            // chkAuto2
            // 
            this.chkAuto2.AutoSize = true;
            this.chkAuto2.Location = new System.Drawing.Point(154, 22);
            this.chkAuto2.Name = "chkAuto2";
            this.chkAuto2.Text = "自動レンジ";
            this.chkAuto2.TabIndex = 1;
            this.chkAuto2.CheckedChanged += new System.EventHandler(this.chkSetting_CheckedChanged);
            // 
            // chkLine2
            // 
            this.chkLine2.AutoSize = true;
            this.chkLine2.Location = new System.Drawing.Point(14, 78);
            this.chkLine2.Name = "chkLine2";
            this.chkLine2.Text = "基準線を表示（青）";
            this.chkLine2.TabIndex = 4;
            this.chkLine2.CheckedChanged += new System.EventHandler(this.chkSetting_CheckedChanged);
            // 
            // chkPlot
            // 
            this.chkPlot.AutoSize = true;
            this.chkPlot.Location = new System.Drawing.Point(458, 420);
            this.chkPlot.Name = "chkPlot";
            this.chkPlot.Text = "測定点をプロットする";
            this.chkPlot.TabIndex = 4;
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnOK.Location = new System.Drawing.Point(514, 456);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(111, 36);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "グラフ表示";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnCancel.Location = new System.Drawing.Point(633, 456);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(111, 36);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmGraphSetting
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(756, 504);
            this.Controls.Add(this.grpTransmitter);
            this.Controls.Add(this.grpPeriod);
            this.Controls.Add(this.grpMeasurement1);
            this.Controls.Add(this.grpMeasurement2);
            this.Controls.Add(this.chkPlot);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGraphSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "トレンドグラフ設定";
            this.Load += new System.EventHandler(this.frmGraphSetting_Load);
            this.grpTransmitter.ResumeLayout(false);
            this.grpTransmitter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTransmitter)).EndInit();
            this.grpPeriod.ResumeLayout(false);
            this.grpPeriod.PerformLayout();
            this.grpMeasurement1.ResumeLayout(false);
            this.grpMeasurement1.PerformLayout();
            this.grpMeasurement2.ResumeLayout(false);
            this.grpMeasurement2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
