/*
 * Collects alarm-history search conditions, runs the matching query and hands the result back to
 * the caller. The caller may set StartDate and EndDate before showing the form. The load handler
 * fills the transmitter list from the database, restores checkbox and selection state from saved
 * settings, and shows the period. On search, the two checkboxes pick one of three queries and the
 * result replaces tbwa. Settings are saved and DialogResult set to OK only when no error message
 * came back.
 */
using System;
using System.Windows.Forms;
using AnalysisMD.Properties;

namespace AnalysisMD
{
	public partial class frmArarmSearch : AnalysisMD.ctl.ChildForm
	{
		#region "メンバー変数・プロパティ"
		private DateTime m_dtstart = default(DateTime);
		public DateTime StartDate {
			get { return this.m_dtstart; }
			set { this.m_dtstart = value; }
		}

		private DateTime m_dtend = default(DateTime);
		public DateTime EndDate {
			get { return this.m_dtend; }
			set { this.m_dtend = value; }
		}

		/// <summary>
		/// Holds the search result that the caller reads back. When neither checkbox is ticked at
		/// search time, no query runs and this keeps its previous table.
		/// </summary>
		private AnalysisMD.ds.dsLogData.警報履歴DataTable m_tbwa = new AnalysisMD.ds.dsLogData.警報履歴DataTable();
		public AnalysisMD.ds.dsLogData.警報履歴DataTable tbwa {
			get { return this.m_tbwa; }
			set { this.m_tbwa = value; }
		}
		#endregion



		#region "コンストラクタ"
		public frmArarmSearch()
		{
			this.InitializeComponent();
			// Both dates start at the same value the load handler uses as the picker minimum. Any
			// earlier value is raised to that minimum before it is shown.
			this.m_dtstart = DateTime.Parse("2000/01/01 00:00:00");
			this.m_dtend = DateTime.Parse("2000/01/01 00:00:00");
		}
		#endregion



		#region "フォームイベント"
		/// <summary>
		/// ロードイベント
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmArarmSerach_Load(object sender, EventArgs e)
		{
			//***** 送信器名挿入
			string[] tbName = new LogDataDb() { InstanceName = this.m_data.Instance }.ReadWarningHistoryGroupName();
			foreach (string item in tbName)
				this.cmbTransmitter.Items.Add(item);

			// 値がなければ設定値で表示
			if (tbName.Length > 0) {
				// The saved index is used only if it lies inside the list, so with three names a
				// saved 5 falls back to 0.
				int idx = Settings.Default.WarningTName;
				if (tbName.Length - 1 >= idx)
					this.cmbTransmitter.SelectedIndex = idx;
				else
					this.cmbTransmitter.SelectedIndex = 0;

				this.chkTransmitter.Checked = Settings.Default.IsWarningTName;
				if (this.chkTransmitter.Checked == false)
					this.cmbTransmitter.Enabled = false;
			} else {
				// With no transmitter names, name search is unticked and disabled so it cannot be
				// chosen.
				this.chkTransmitter.Checked = false;
				this.chkTransmitter.Enabled = false;
				this.cmbTransmitter.Enabled = false;
			}

			//***** 日時 的設定
			this.ucPeriod1.dtStart.MinDate = DateTime.Parse("2000/01/01 00:00:00");
			// Clamping here also changes StartDate, so the caller reads the raised value
			// afterwards.
			if (this.m_dtstart < this.ucPeriod1.dtStart.MinDate)
				this.m_dtstart = this.ucPeriod1.dtStart.MinDate; //＜＝最小日
			this.ucPeriod1.dtStart.Value = this.m_dtstart;
			this.ucPeriod1.ucStartTime.cmbHour.Text = this.m_dtstart.Hour.ToString("00");
			this.ucPeriod1.ucStartTime.cmbMin.Text = this.m_dtstart.Minute.ToString("00");

			this.ucPeriod1.dtEnd.MinDate = DateTime.Parse("2000/01/01 00:00:00");
			if (this.m_dtend < this.ucPeriod1.dtEnd.MinDate)
				this.m_dtend = this.ucPeriod1.dtEnd.MinDate; //＜＝最小日
			DateTime dtEndShown = this.m_dtend.AddMinutes(1);
			this.ucPeriod1.dtEnd.Value = dtEndShown;
			this.ucPeriod1.ucEndTime.cmbHour.Text = dtEndShown.Hour.ToString("00");
			// The end time is shown one minute past the stored time, so an EndDate of 10:30 puts 31
			// in the minute box.
			this.ucPeriod1.ucEndTime.cmbMin.Text = dtEndShown.Minute.ToString("00");

			// The period group starts in step with the saved checkbox, and the CheckedChanged
			// handler keeps it in step afterwards.
			this.chkPeriod.Checked = Settings.Default.IsWarningPeriod;
			if (this.chkPeriod.Checked == false)
				this.gpPeriod.Enabled = false;
		}

		/// <summary>
		/// 送信器チェック状態
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkTransmitter_CheckedChanged(object sender, EventArgs e)
		{
			if (this.chkTransmitter.Checked)
				this.cmbTransmitter.Enabled = true;
			else
				this.cmbTransmitter.Enabled = false;
		}

		/// <summary>
		/// 日時チェック状態
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void chkPeriod_CheckedChanged(object sender, EventArgs e)
		{
			if (this.chkPeriod.Checked)
				this.gpPeriod.Enabled = true;
			else
				this.gpPeriod.Enabled = false;
		}
		#endregion



		#region "ボタンイベント"
		/// <summary>
		/// 検索クリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSearch_Click(object sender, EventArgs e)
		{
			string TName = this.cmbTransmitter.Text;
			// Rebuilds each bound from the picker's date plus the hour and minute box text, so
			// picking 09 and 05 gives that day at 09:05:00. Seconds are always zero.
			DateTime st = DateTime.Parse(this.ucPeriod1.dtStart.Value.Date.ToString("yyyy/MM/dd ") + this.ucPeriod1.ucStartTime.cmbHour.Text + ":" + this.ucPeriod1.ucStartTime.cmbMin.Text + ":00");
			DateTime ed = DateTime.Parse(this.ucPeriod1.dtEnd.Value.Date.ToString("yyyy/MM/dd ") + this.ucPeriod1.ucEndTime.cmbHour.Text + ":" + this.ucPeriod1.ucEndTime.cmbMin.Text + ":00");

			// The form stays disabled while the query runs, which blocks repeated clicks until a
			// result or an error message returns.
			this.Enabled = false;
			string msg = string.Empty;

			// Because == binds tighter than &, the first test reads as transmitter ticked and
			// period not ticked, and likewise below. With both unticked no branch runs.
			using (LogDataDb logdb = new LogDataDb()) {
				logdb.InstanceName = this.m_data.Instance;
				logdb.DBTimeOut = m_data.PC.DBTimeOut;
				 
				//送信器検索
				if (this.chkTransmitter.Checked & this.chkPeriod.Checked == false)
					this.m_tbwa = logdb.ReadWarningHistoryName(TName, ref msg);
				//日時検索
				else if (this.chkTransmitter.Checked == false & this.chkPeriod.Checked)
					this.m_tbwa = logdb.ReadWarningHistoryPeriod(st, ed, ref msg);
				//送信器＆日時検索
				else if (this.chkTransmitter.Checked & this.chkPeriod.Checked)
					this.m_tbwa = logdb.ReadWarningHistoryNamePeriod(TName, st, ed, ref msg);
			}
			// Any non-empty message from the query counts as failure: the form re-enables and
			// stays open without saving settings.
			if (msg != string.Empty) {
				MessageBox.Show("警報履歴データがサーバーから取得できませんでした。\r\n" + msg, "警報履歴", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.Enabled = true;
				return;
			}

			// These choices are saved only after a successful search, so the next load restores
			// them.
			Settings.Default.IsWarningTName = this.chkTransmitter.Checked;
			Settings.Default.WarningTName = this.cmbTransmitter.SelectedIndex;
			Settings.Default.IsWarningPeriod = this.chkPeriod.Checked;
			Settings.Default.Save();

			this.Enabled = true;
			// Setting DialogResult closes a form shown with ShowDialog and tells the caller that
			// tbwa holds the new result.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// 終了クリック
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnClose_Click(object sender, EventArgs e)
		{
			// Cancel leaves tbwa and the saved settings unchanged.
			this.DialogResult = DialogResult.Cancel;
		}
		#endregion
	}
}
