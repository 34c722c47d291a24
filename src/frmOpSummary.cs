/*
 * Shows operation-history rows read from the log database in a grid, first the newest rows and
 * then rows filtered by user ID, by period or by both. Loading fills the user list, sets today as
 * the default period, matches the filter controls' enabled state to their checkboxes and runs the
 * newest query. Each query uses a fresh LogDataDb from NewLogDataDb and ends in ShowHistory, which
 * either reports the failure message or binds and formats the result.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AnalysisMD.ds;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// 操作履歴画面（最新の操作履歴と、ユーザーID・期間による絞り込み）
    /// </summary>
    public class frmOpSummary : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.CheckBox chkUser;
        private AnalysisMD.ctl.ExComboBox cmbUser;
        private System.Windows.Forms.CheckBox chkPeriod;
        private System.Windows.Forms.GroupBox gpPeriod;
        private AnalysisMD.uc.ucPeriod ucPeriod1;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.Button btnNewest;
        private System.Windows.Forms.Label lblCount;
        private DispDataGridView dgvOpHistory;
        private System.Windows.Forms.Button btnClose;
        #endregion

        public frmOpSummary()
        {
            InitializeComponent();
        }

        #region フォームイベント
        private void frmOpSummary_Load(object sender, EventArgs e)
        {
            //ユーザーID一覧
            string[] users = NewLogDataDb().ReadOpHistoryGroupUserID();
            cmbUser.Items.Clear();
            foreach (string user in users)
            {
                cmbUser.Items.Add(user);
            }
            // With no user IDs the user checkbox is disabled, so a user search cannot be chosen.
            if (users.Length > 0)
            {
                cmbUser.SelectedIndex = 0;
            }
            else
            {
                chkUser.Enabled = false;
            }

            //期間は今日
            ucPeriod1.dtStart.Value = DateTime.Today;
            ucPeriod1.dtEnd.Value = DateTime.Today;
            // Sets the end time by list position; if the hour and minute lists start at 0, the
            // default range ends at 23:59 today.
            ucPeriod1.ucEndTime.cmbHour.SelectedIndex = 23;
            ucPeriod1.ucEndTime.cmbMin.SelectedIndex = 59;

            // CheckedChanged fires only on a change, so the handlers are called directly to match
            // the combo box and period group to the initial check states.
            chkUser_CheckedChanged(this, EventArgs.Empty);
            chkPeriod_CheckedChanged(this, EventArgs.Empty);

            //最新の操作履歴
            btnNewest_Click(this, EventArgs.Empty);
        }

        private void chkUser_CheckedChanged(object sender, EventArgs e)
        {
            cmbUser.Enabled = chkUser.Checked;
        }

        private void chkPeriod_CheckedChanged(object sender, EventArgs e)
        {
            gpPeriod.Enabled = chkPeriod.Checked;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 検索
        /// <summary>
        /// 最新表示（新しい順に2000件）
        /// </summary>
        private void btnNewest_Click(object sender, EventArgs e)
        {
            string msg = string.Empty;
            dsLogData.操作履歴DataTable tb = NewLogDataDb().ReadOpHistory(ref msg);
            ShowHistory(tb, msg);
        }

        /// <summary>
        /// 検索（ユーザーID・期間・両方。どちらも選ばない時は最新表示）
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            string userid = cmbUser.Text;
            // Both bounds are built even when the period filter is off, and the hour and minute
            // texts must convert to integers; e.g. an end of 23 and 59 becomes 23:59:59 on the end
            // day, so the whole last minute is included.
            DateTime st = ucPeriod1.dtStart.Value.Date.AddHours(Convert.ToInt32(ucPeriod1.ucStartTime.cmbHour.Text)).AddMinutes(Convert.ToInt32(ucPeriod1.ucStartTime.cmbMin.Text));
            // 終了は指定した分の59秒まで
            DateTime ed = ucPeriod1.dtEnd.Value.Date.AddHours(Convert.ToInt32(ucPeriod1.ucEndTime.cmbHour.Text)).AddMinutes(Convert.ToInt32(ucPeriod1.ucEndTime.cmbMin.Text)).AddSeconds(59);

            // An equal start and end passes this check.
            if (chkPeriod.Checked && st > ed)
            {
                MessageBox.Show(this, "開始日時が終了日時より後になっています。", "操作履歴", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            string msg = string.Empty;
            dsLogData.操作履歴DataTable tb;
            LogDataDb logdb = NewLogDataDb();
            // The form is disabled during the read to block further input; finally re-enables it
            // even if the read throws, in which case ShowHistory is skipped.
            this.Enabled = false;
            try
            {
                // With neither filter checked the search runs the same query as the newest button.
                if (chkUser.Checked && chkPeriod.Checked)
                {
                    tb = logdb.ReadOpHistoryUserIDPeriod(userid, st, ed, ref msg);
                }
                else if (chkUser.Checked)
                {
                    tb = logdb.ReadOpHistoryUserID(userid, ref msg);
                }
                else if (chkPeriod.Checked)
                {
                    tb = logdb.ReadOpHistoryPeriod(st, ed, ref msg);
                }
                else
                {
                    tb = logdb.ReadOpHistory(ref msg);
                }
            }
            finally
            {
                this.Enabled = true;
            }
            ShowHistory(tb, msg);
        }

        /// <summary>
        /// 操作履歴の表示（読込めなかった時はメッセージ）
        /// </summary>
        private void ShowHistory(dsLogData.操作履歴DataTable tb, string msg)
        {
            // A non-empty msg means the read failed; returning here leaves the previous grid
            // contents and count unchanged.
            if (msg != string.Empty)
            {
                MessageBox.Show(this, "操作履歴データがサーバーから取得できませんでした。\r\n" + msg, "操作履歴", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //新しい順
            tb.DefaultView.Sort = "日時 DESC";
            // The grid displays the table's DefaultView, so the sort set just above decides the
            // on-screen order.
            dgvOpHistory.DataSource = tb;
            // Each column is adjusted only if present, so a table lacking one of these names still
            // binds.
            if (dgvOpHistory.Columns.Contains("No"))
            {
                dgvOpHistory.Columns["No"].Visible = false;
            }
            if (dgvOpHistory.Columns.Contains("日時"))
            {
                dgvOpHistory.Columns["日時"].DefaultCellStyle.Format = "yyyy/MM/dd HH:mm:ss";
                dgvOpHistory.Columns["日時"].Width = 140;
            }
            if (dgvOpHistory.Columns.Contains("操作内容"))
            {
                dgvOpHistory.Columns["操作内容"].Width = 200;
            }
            if (dgvOpHistory.Columns.Contains("詳細情報"))
            {
                dgvOpHistory.Columns["詳細情報"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            lblCount.Text = tb.Rows.Count.ToString() + "件";
        }

        private LogDataDb NewLogDataDb()
        {
            // A new instance per query, set up from m_data's instance name and database timeout.
            LogDataDb logdb = new LogDataDb();
            logdb.InstanceName = m_data.Instance;
            logdb.DBTimeOut = m_data.PC.DBTimeOut;
            return logdb;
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

        private void InitializeComponent()
        {
            this.chkUser = new System.Windows.Forms.CheckBox();
            this.cmbUser = new AnalysisMD.ctl.ExComboBox();
            this.chkPeriod = new System.Windows.Forms.CheckBox();
            this.gpPeriod = new System.Windows.Forms.GroupBox();
            this.ucPeriod1 = new AnalysisMD.uc.ucPeriod();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnNewest = new System.Windows.Forms.Button();
            this.lblCount = new System.Windows.Forms.Label();
            this.dgvOpHistory = new DispDataGridView();
            this.btnClose = new System.Windows.Forms.Button();
            this.gpPeriod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvOpHistory)).BeginInit();
            this.SuspendLayout();
            // 
            // chkUser
            // 
            this.chkUser.AutoSize = true;
            this.chkUser.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkUser.Location = new System.Drawing.Point(16, 16);
            this.chkUser.Name = "chkUser";
            this.chkUser.Size = new System.Drawing.Size(120, 20);
            this.chkUser.TabIndex = 0;
            this.chkUser.Text = "ユーザーID";
            this.chkUser.UseVisualStyleBackColor = true;
            this.chkUser.CheckedChanged += new System.EventHandler(this.chkUser_CheckedChanged);
            // 
            // cmbUser
            // 
            this.cmbUser.BackColor = System.Drawing.Color.White;
            this.cmbUser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUser.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmbUser.FormattingEnabled = true;
            this.cmbUser.Location = new System.Drawing.Point(34, 42);
            this.cmbUser.Name = "cmbUser";
            this.cmbUser.Size = new System.Drawing.Size(220, 24);
            this.cmbUser.TabIndex = 1;
            // 
            // chkPeriod
            // 
            this.chkPeriod.AutoSize = true;
            this.chkPeriod.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkPeriod.Location = new System.Drawing.Point(16, 82);
            this.chkPeriod.Name = "chkPeriod";
            this.chkPeriod.Size = new System.Drawing.Size(104, 20);
            this.chkPeriod.TabIndex = 2;
            this.chkPeriod.Text = "期間";
            this.chkPeriod.UseVisualStyleBackColor = true;
            this.chkPeriod.CheckedChanged += new System.EventHandler(this.chkPeriod_CheckedChanged);
            // 
            // gpPeriod
            // 
            this.gpPeriod.Controls.Add(this.ucPeriod1);
            this.gpPeriod.Location = new System.Drawing.Point(16, 106);
            this.gpPeriod.Name = "gpPeriod";
            this.gpPeriod.Size = new System.Drawing.Size(270, 220);
            this.gpPeriod.TabIndex = 3;
            this.gpPeriod.TabStop = false;
            // 
            // ucPeriod1
            // 
            this.ucPeriod1.EndGroupNameSize = 12F;
            this.ucPeriod1.Location = new System.Drawing.Point(8, 14);
            this.ucPeriod1.Name = "ucPeriod1";
            this.ucPeriod1.Size = new System.Drawing.Size(254, 198);
            this.ucPeriod1.StartGroupNameSize = 12F;
            this.ucPeriod1.TabIndex = 0;
            // 
            // btnSearch
            // 
            this.btnSearch.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSearch.Location = new System.Drawing.Point(16, 340);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(120, 39);
            this.btnSearch.TabIndex = 4;
            this.btnSearch.Text = "検索";
            this.btnSearch.UseVisualStyleBackColor = true;
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnNewest
            // 
            this.btnNewest.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnNewest.Location = new System.Drawing.Point(150, 340);
            this.btnNewest.Name = "btnNewest";
            this.btnNewest.Size = new System.Drawing.Size(120, 39);
            this.btnNewest.TabIndex = 5;
            this.btnNewest.Text = "最新表示";
            this.btnNewest.UseVisualStyleBackColor = true;
            this.btnNewest.Click += new System.EventHandler(this.btnNewest_Click);
            // 
            // lblCount
            // 
            this.lblCount.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCount.Location = new System.Drawing.Point(16, 392);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(254, 24);
            this.lblCount.TabIndex = 6;
            this.lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dgvOpHistory
            // 
            this.dgvOpHistory.AllowUserToAddRows = false;
            this.dgvOpHistory.AllowUserToDeleteRows = false;
            this.dgvOpHistory.AllowUserToResizeRows = false;
            this.dgvOpHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvOpHistory.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.dgvOpHistory.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvOpHistory.DefaultCellStyle.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.dgvOpHistory.Location = new System.Drawing.Point(300, 12);
            this.dgvOpHistory.Name = "dgvOpHistory";
            this.dgvOpHistory.ReadOnly = true;
            this.dgvOpHistory.RowHeadersVisible = false;
            this.dgvOpHistory.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvOpHistory.Size = new System.Drawing.Size(748, 540);
            this.dgvOpHistory.TabIndex = 7;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(937, 562);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(111, 39);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmOpSummary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1060, 613);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgvOpHistory);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.btnNewest);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.gpPeriod);
            this.Controls.Add(this.chkPeriod);
            this.Controls.Add(this.cmbUser);
            this.Controls.Add(this.chkUser);
            this.Name = "frmOpSummary";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "操作履歴";
            this.Load += new System.EventHandler(this.frmOpSummary_Load);
            this.gpPeriod.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvOpHistory)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
