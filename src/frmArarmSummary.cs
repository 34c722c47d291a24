/*
 * Shows alarm history records in a grid, newest first, from either the latest-history read or a
 * search dialog. Loading the form runs the same path as the latest button: a LogDataDb read using
 * the instance and timeout from m_data, with a warning box and no grid change if the read reports
 * an error. A search opens frmArarmSearch modally with the period defaults and shows its tbwa
 * table when it returns OK. Both paths end in ShowHistory, which rebuilds all nine columns,
 * decodes alarm bit fields into names and paints non-empty alarm cells red.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AnalysisMD.ds;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// 警報履歴画面（最新の警報履歴と、送信器名・期間による検索）
    /// </summary>
    public class frmArarmSummary : ChildForm
    {
        #region 定数
        //測定警報ビット→文字列
        private static readonly string[] WARNING_TYPES = { "上限", "下限", "上上限", "下下限", "上昇変化率", "下降変化率", "積算" };
        //機器異常ビット→文字列
        private static readonly string[] ABNORMAL_TYPES = { "電池電圧低下", "センサ異常", "無線通信異常", "メモリ異常" };
        #endregion

        #region member変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnNewest;
        private System.Windows.Forms.Label lblCondition;
        private DispDataGridView dgvAlarm;
        private System.Windows.Forms.Button btnClose;

        /// <summary>
        /// 検索画面の期間の初期値（今日。検索画面は終了の分を1つ進めて表示するので23:58）
        /// </summary>
        private DateTime m_dtstart = DateTime.Today;
        /// <summary>
        /// Both defaults are computed once when the form is constructed, so a form left open past
        /// midnight still passes the earlier day to the search screen.
        /// </summary>
        private DateTime m_dtend = DateTime.Today.AddHours(23).AddMinutes(58);
        #endregion

        public frmArarmSummary()
        {
            InitializeComponent();
        }

        #region フォームイベント
        private void frmArarmSummary_Load(object sender, EventArgs e)
        {
            // Calling the button handler directly means the grid is already filled with the latest
            // history when the form first appears.
            btnNewest_Click(this, EventArgs.Empty);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 表示・検索
        /// <summary>
        /// 最新表示（新しい順に2000件）
        /// </summary>
        private void btnNewest_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;
            dsLogData.警報履歴DataTable tb;
            using (LogDataDb logdb = new LogDataDb())
            {
                logdb.InstanceName = m_data.Instance;
                logdb.DBTimeOut = m_data.PC.DBTimeOut;
                // Errors come back through msg rather than as an exception, and the using block
                // disposes the reader before the result is checked.
                tb = logdb.ReadWarningHistory(ref msg);
            }
            // On error the method returns before ShowHistory, so the previous grid rows and
            // condition label stay as they were.
            if (msg != string.Empty)
            {
                MessageBox.Show(this, "警報履歴データがサーバーから取得できませんでした。\r\n" + msg, "警報履歴", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            ShowHistory(tb, "最新の警報履歴");
        }

        /// <summary>
        /// 検索（送信器名・期間は検索画面で選ぶ）
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            using (frmArarmSearch frm = new frmArarmSearch())
            {
                frm.p_data = m_data;
                frm.p_MenuForm = p_MenuForm;
                frm.StartDate = m_dtstart;
                frm.EndDate = m_dtend;
                // Any result other than OK leaves the grid unchanged, and ShowHistory reads tbwa
                // while the dialog object is still inside its using block.
                if (frm.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                ShowHistory(frm.tbwa, "検索結果");
            }
        }

        /// <summary>
        /// 警報履歴の表示（新しい順）
        /// </summary>
        private void ShowHistory(dsLogData.警報履歴DataTable tb, string condition)
        {
            dgvAlarm.Rows.Clear();
            // An empty filter selects every row; sorting on 発生日時 descending fixes the newest-first
            // order whatever order the table holds.
            foreach (dsLogData.警報履歴Row row in tb.Select(string.Empty, "発生日時 DESC"))
            {
                int index = dgvAlarm.Rows.Add();
                DataGridViewRow dgvrow = dgvAlarm.Rows[index];
                dgvrow.Cells[0].Value = row.発生日時.ToString("yyyy/MM/dd HH:mm:ss");
                // The ID is shown as uppercase hex, e.g. 255 becomes "FF".
                dgvrow.Cells[1].Value = row.送信器ID.ToString("X");
                dgvrow.Cells[2].Value = row.送信器名;
                dgvrow.Cells[3].Value = ValueText(row, "CH1", "単位1");
                dgvrow.Cells[4].Value = BitsText(row, "CH1測定警報", WARNING_TYPES);
                dgvrow.Cells[5].Value = ValueText(row, "CH2", "単位2");
                dgvrow.Cells[6].Value = BitsText(row, "CH2測定警報", WARNING_TYPES);
                dgvrow.Cells[7].Value = BitsText(row, "機器異常警報", ABNORMAL_TYPES);
                // The DBNull check must come first because the typed row property throws on a null
                // column; any nonzero value shows the text.
                dgvrow.Cells[8].Value = (row["データ欠損警報"] != DBNull.Value && row.データ欠損警報 != 0) ? "データ欠損" : string.Empty;

                //警報のある項目は赤
                foreach (int col in new int[] { 4, 6, 7, 8 })
                {
                    // Columns 4, 6, 7 and 8 always hold a string set above, so ToString never
                    // meets null and only non-empty alarm texts turn red.
                    if (dgvrow.Cells[col].Value.ToString() != string.Empty)
                    {
                        dgvrow.Cells[col].Style.ForeColor = Color.Red;
                        dgvrow.Cells[col].Style.SelectionForeColor = Color.Red;
                    }
                }
            }
            // The count is every row in the table, e.g. "検索結果：12件".
            lblCondition.Text = condition + "：" + tb.Rows.Count.ToString() + "件";
        }

        /// <summary>
        /// 測定値（異常値は文字。メニュー画面と同じ表記）
        /// </summary>
        private string ValueText(dsLogData.警報履歴Row row, string col, string unitcol)
        {
            // A null measurement gives an empty cell; otherwise the menu form's ParametersChange
            // formats it when present, else the plain number and unit, e.g. 12.5 and "℃" give
            // "12.5℃".
            if (row[col] == DBNull.Value)
            {
                return string.Empty;
            }
            float value = Convert.ToSingle(row[col]);
            string unit = row[unitcol].ToString();
            if (p_MenuForm != null)
            {
                return p_MenuForm.ParametersChange(value, unit);
            }
            return value.ToString() + unit;
        }

        /// <summary>
        /// 警報のビットを名称にする（複数は「,」区切り）
        /// </summary>
        private static string BitsText(dsLogData.警報履歴Row row, string col, string[] names)
        {
            if (row[col] == DBNull.Value)
            {
                return string.Empty;
            }
            // Bit i maps to names[i], and bits beyond the array length are ignored; e.g. 5 (binary
            // 101) with WARNING_TYPES gives "上限,上上限".
            int bits = Convert.ToInt32(row[col]);
            string text = string.Empty;
            for (int i = 0; i < names.Length; i++)
            {
                if ((bits & (1 << i)) != 0)
                {
                    if (text != string.Empty)
                    {
                        text += ",";
                    }
                    text += names[i];
                }
            }
            return text;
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
        /// Builds one read-only text column; the nine columns created in InitializeComponent must
        /// stay in the order of the cell indices 0 to 8 that ShowHistory writes.
        /// </summary>
        private DataGridViewTextBoxColumn NewColumn(string name, string header, int width)
        {
            DataGridViewTextBoxColumn col = new DataGridViewTextBoxColumn();
            col.Name = name;
            col.HeaderText = header;
            col.Width = width;
            col.ReadOnly = true;
            return col;
        }

        private void InitializeComponent()
        {
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnNewest = new System.Windows.Forms.Button();
            this.lblCondition = new System.Windows.Forms.Label();
            this.dgvAlarm = new DispDataGridView();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAlarm)).BeginInit();
            this.SuspendLayout();
            // 
            // btnSearch
            // 
            this.btnSearch.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSearch.Location = new System.Drawing.Point(12, 10);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(111, 36);
            this.btnSearch.TabIndex = 0;
            this.btnSearch.Text = "検索";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnNewest
            // 
            this.btnNewest.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnNewest.Location = new System.Drawing.Point(135, 10);
            this.btnNewest.Name = "btnNewest";
            this.btnNewest.Size = new System.Drawing.Size(111, 36);
            this.btnNewest.TabIndex = 1;
            this.btnNewest.Text = "最新表示";
            this.btnNewest.UseVisualStyleBackColor = true;
            this.btnNewest.Click += new System.EventHandler(this.btnNewest_Click);
            // 
            // lblCondition
            // 
            this.lblCondition.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCondition.Location = new System.Drawing.Point(264, 16);
            this.lblCondition.Name = "lblCondition";
            this.lblCondition.Size = new System.Drawing.Size(400, 24);
            this.lblCondition.TabIndex = 2;
            this.lblCondition.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgvAlarm
            // 
            this.dgvAlarm.AllowUserToAddRows = false;
            this.dgvAlarm.AllowUserToDeleteRows = false;
            this.dgvAlarm.AllowUserToResizeRows = false;
            this.dgvAlarm.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvAlarm.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.dgvAlarm.ColumnHeadersHeight = 30;
            this.dgvAlarm.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvAlarm.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                NewColumn("col発生日時", "発生日時", 140),
                NewColumn("col送信器ID", "送信器ID", 80),
                NewColumn("col送信器名", "送信器名", 130),
                NewColumn("colCH1", "CH1", 90),
                NewColumn("colCH1警報", "CH1測定警報", 130),
                NewColumn("colCH2", "CH2", 90),
                NewColumn("colCH2警報", "CH2測定警報", 130),
                NewColumn("col機器異常", "機器異常警報", 130),
                NewColumn("colデータ欠損", "データ欠損警報", 110)});
            this.dgvAlarm.DefaultCellStyle.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.dgvAlarm.EnableHeadersVisualStyles = false;
            this.dgvAlarm.Location = new System.Drawing.Point(0, 56);
            this.dgvAlarm.Name = "dgvAlarm";
            this.dgvAlarm.ReadOnly = true;
            this.dgvAlarm.RowHeadersVisible = false;
            this.dgvAlarm.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvAlarm.Size = new System.Drawing.Size(1060, 494);
            this.dgvAlarm.TabIndex = 3;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(937, 558);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(111, 39);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmArarmSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1060, 607);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgvAlarm);
            this.Controls.Add(this.lblCondition);
            this.Controls.Add(this.btnNewest);
            this.Controls.Add(this.btnSearch);
            this.Name = "frmArarmSummary";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "警報履歴";
            this.Load += new System.EventHandler(this.frmArarmSummary_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAlarm)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
