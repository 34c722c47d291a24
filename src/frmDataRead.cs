/*
 * Lets the user tick transmitters in a grid, choose a period, a data count or all data, and
 * collect their logged data on a background thread. btnRead_Click checks the menu form's state and
 * starts ManualDataRead. That method reads the ticked rows, locks the form inside a synchronous
 * Invoke, sizes each terminal's request through InitDataSetting and passes the terminals to
 * p_MenuForm.LogDataReadStart. Grid row i stands for m_data.Terminals[i]; UpdateDataGridView
 * builds the rows in that order. ComStatus, UpdateStatus and ControlEnable report progress back
 * through BeginInvoke, and the finally block in ManualDataRead restores the controls and menus.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
	public partial class frmDataRead : ChildForm
	{
		/// <summary>
		/// Status codes for ComStatus: each value matches one case of its switch, and any other
		/// value, such as the 0 sent on load, goes to the default case, which blanks the label.
		/// </summary>
		public const int DATAREADSTART = 1;

		public const int DATAREADSUCCESSFUL = 2;

		public const int DATAREADSOMELOSS = 3;

		public const int DATAREADFAILED = 4;

		public const int DATASAVE = 5;

		public const int END = 6;

		public const int TIMEOUT = 10;

		public const int CANCEL = 11;

		/// <summary>
		/// InitializeComponent also uses this as the form caption.
		/// </summary>
		private const string MESSAGE_TITLE = "収録データ収集";

		private frmLogDataText m_frmlogdatatext;

		private RoutingTree m_tree;

		public frmLogDataText p_frmlogdatatext
		{
			get
			{
				return m_frmlogdatatext;
			}
			set
			{
				m_frmlogdatatext = value;
			}
		}

		/// <summary>
		/// Write-only; btnRead_Click reads m_tree.p_ChangeCheck, so this must be set before the
		/// read button can be clicked or that read throws a NullReferenceException.
		/// </summary>
		public RoutingTree p_Tree
		{
			set
			{
				m_tree = value;
			}
		}

		/// <summary>
		/// These setters touch controls directly, so call them on the UI thread.
		/// </summary>
		public bool p_DataRead
		{
			set
			{
				btnRead.Enabled = value;
			}
		}

		public bool p_CancelButton
		{
			set
			{
				btnCancel.Enabled = value;
			}
		}

		public frmDataRead()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Checking rdoPeriod and then rdoAll runs both CheckedChanged handlers in turn, so the
		/// form opens in all-data mode with the period groups disabled.
		/// </summary>
		private void frmDataRead_Load(object sender, EventArgs e)
		{
			DateTime baseTime = m_data.PC.BaseTime;
			rdoPeriod.Checked = true;
			rdoAll.Checked = true;
			// BaseTime is held to this upper bound: at or past it, the start date falls one day
			// before the bound and the end date is the bound itself. Only dates and hours are set
			// here; the minute combos keep their current values.
			DateTime dateTime = Convert.ToDateTime("2050/12/31 00:00:00");
			if (baseTime < dateTime)
			{
				ucPeriod.dtStart.Value = baseTime.AddHours(-1.0);
			}
			else
			{
				ucPeriod.dtStart.Value = dateTime.AddDays(-1.0);
			}
			// The start is one hour before BaseTime, on the previous day when BaseTime is in hour 0,
			// so the default period covers the last hour. cmbHour is set after dtStart.
			ucPeriod.ucStartTime.cmbHour.Text = baseTime.AddHours(-1.0).Hour.ToString("00");
			if (Convert.ToDateTime("2050/12/31 00:00:00") > baseTime)
			{
				ucPeriod.dtEnd.Value = baseTime;
			}
			else
			{
				ucPeriod.dtEnd.Value = dateTime;
			}
			cmbSec.Visible = false;
			lblsec.Visible = false;
			ucPeriod.ucEndTime.cmbHour.Text = baseTime.Hour.ToString("00");
			// ComStatus(0) reaches the default case, which stops this watch again and blanks the
			// label, but only if Visible is already true.
			lblStatus.StartWatch(500);
			UpdateDataGridView(true);
			ComStatus(0);
			// InitDataSetting adds each selected terminal's TotalNum to this total, so it starts
			// from zero for each opening of the form.
			p_MenuForm.LogTotalCount = 0;
			btnCancel.Text = "閉じる";
		}

		/// <summary>
		/// Every close is refused while p_IsManualLogCollected is set, so the form stays alive for
		/// the worker's Invoke and BeginInvoke calls. The flag is set in ManualDataRead's first
		/// Invoke and cleared in its finally block.
		/// </summary>
		private void frmDataRead_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (p_MenuForm.p_IsManualLogCollected)
			{
				e.Cancel = true;
			}
		}

		private void frmDataRead_FormClosed(object sender, FormClosedEventArgs e)
		{
		}

		/// <summary>
		/// The three refusals come first and in this order: a route change, then automatic
		/// collection, then the disk check. The worker is a background thread, so it does not keep
		/// the process running on exit.
		/// </summary>
		private void btnRead_Click(object sender, EventArgs e)
		{
			if (m_tree.p_ChangeCheck)
			{
				m_msg.MessageShowDefault1(this, "無線経路変更中のため、データ収集できません。", "収録データ収集", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (p_MenuForm.p_IsAutoLogCollected)
			{
				m_msg.MessageShowDefault1(this, "収録データ自動収集中のため、データ収集できません。", "収録データ収集", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (!p_MenuForm.HardDiskCheck(this))
			{
				return;
			}
			dgvTransmitterItiran.ClearSelection();
			new Thread(ManualDataRead) { IsBackground = true }.Start();
		}

		/// <summary>
		/// The button acts as Close or Cancel depending on its Text. ManualDataRead sets "キャンセル"
		/// when collection starts and its finally block puts back "閉じる". Cancelling only sets
		/// p_IsLogCancel and disables the button; ManualDataRead clears that flag again at the next
		/// start.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			if (btnCancel.Text == "キャンセル")
			{
				DialogResult dialogResult = m_msg.MessageShowDefault1(this, "次回収集時に指定時刻のデータを取得できないことがありますがよろしいですか？", "収録データ収集", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dialogResult != DialogResult.Yes)
				{
					return;
				}
				if (p_MenuForm.p_IsManualLogCollected)
				{
					btnCancel.Enabled = false;
					p_MenuForm.p_IsLogCancel = true;
				}
			}
			else
			{
				Close();
			}
		}

		/// <summary>
		/// Column 0 is the check column. An empty grid gives num = -1, so the loop does not run.
		/// </summary>
		private void btnAlltransmitter_Click(object sender, EventArgs e)
		{
			int num = dgvTransmitterItiran.RowCount - 1;
			for (int i = 0; i <= num; i++)
			{
				dgvTransmitterItiran.Rows[i].Cells[0].Value = true;
			}
		}

		private void btnNottransmitter_Click(object sender, EventArgs e)
		{
			int num = dgvTransmitterItiran.RowCount - 1;
			for (int i = 0; i <= num; i++)
			{
				dgvTransmitterItiran.Rows[i].Cells[0].Value = false;
			}
		}

		/// <summary>
		/// Period mode enables both start and end pickers and disables the count box.
		/// </summary>
		private void rdoPeriod_CheckedChanged(object sender, EventArgs e)
		{
			if (rdoPeriod.Checked)
			{
				LogNums.Enabled = false;
				ucPeriod.gpStart.Enabled = true;
				ucPeriod.gpEnd.Enabled = true;
			}
		}

		/// <summary>
		/// All-data mode disables every period input; InitDataSetting then requests 16000 records
		/// per terminal.
		/// </summary>
		private void rdoAll_CheckedChanged(object sender, EventArgs e)
		{
			if (rdoAll.Checked)
			{
				LogNums.Enabled = false;
				ucPeriod.gpStart.Enabled = false;
				ucPeriod.gpEnd.Enabled = false;
				LogNums.Enabled = false;
			}
		}

		/// <summary>
		/// Count mode uses only the start time and LogNums. The end group is disabled because the
		/// count, not the end time, sets TotalNum.
		/// </summary>
		private void rdoDataNum_CheckedChanged(object sender, EventArgs e)
		{
			if (rdoDataNum.Checked)
			{
				LogNums.Enabled = true;
				ucPeriod.gpStart.Enabled = true;
				ucPeriod.gpEnd.Enabled = false;
			}
		}

		/// <summary>
		/// Clicking a time cell copies it into the period: column 3 (latest data) or 4 (oldest
		/// loss) sets the start, and column 5 sets the end. Header clicks (RowIndex -1), blank
		/// cells and clicks during a manual collection are ignored.
		/// </summary>
		private void dgvTransmitterItiran_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if ((e.ColumnIndex != 3 && e.ColumnIndex != 4 && e.ColumnIndex != 5) || e.RowIndex < 0)
			{
				return;
			}
			object value = dgvTransmitterItiran.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
			if (value == null || p_MenuForm.p_IsManualLogCollected || Convert.ToString(value) == string.Empty)
			{
				return;
			}
			DateTime dateTime = Convert.ToDateTime(value);
			switch (e.ColumnIndex)
			{
			case 3:
			case 4:
				ucPeriod.dtStart.Value = dateTime;
				ucPeriod.ucStartTime.cmbHour.Text = dateTime.Hour.ToString("00");
				ucPeriod.ucStartTime.cmbMin.Text = dateTime.Minute.ToString("00");
				break;
			case 5:
				// The pickers hold only hour and minute, so an end with seconds is rounded up to
				// the next minute and still covers that record. For example, 12:34:20 becomes
				// 12:35.
				if (dateTime.Second > 0)
				{
					dateTime = dateTime.AddMinutes(1.0);
				}
				ucPeriod.dtEnd.Value = dateTime;
				ucPeriod.ucEndTime.cmbHour.Text = dateTime.Hour.ToString("00");
				ucPeriod.ucEndTime.cmbMin.Text = dateTime.Minute.ToString("00");
				break;
			}
		}

		private void dgvTransmitterItiran_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
		{
		}

		/// <summary>
		/// Runs on the worker thread. A row is taken only when it is ticked and its hex ID text in
		/// column 2 parses back to the ID of the terminal at the same index. For example, "1A2B"
		/// parses to 6699.
		/// </summary>
		private void ManualDataRead()
		{
			new DataTable();
			ArrayList arrayList = new ArrayList();
			ExTreeNode[] terminals = m_data.Terminals;
			string text = string.Empty;
			for (int i = 0; i < dgvTransmitterItiran.RowCount; i++)
			{
				if (Convert.ToBoolean(dgvTransmitterItiran.Rows[i].Cells[0].Value) && terminals[i].Transmitter.ID == Convert.ToInt32(dgvTransmitterItiran.Rows[i].Cells[2].Value.ToString(), 16))
				{
					arrayList.Add(terminals[i]);
					string prevText = text;
					int iD = terminals[i].Transmitter.ID;
					text = prevText + "送信器ID：" + iD.ToString("X").PadRight(8) + "　送信器名称：" + terminals[i].Transmitter.Name + "\r\n";
				}
			}
			ExTreeNode[] array = (ExTreeNode[])arrayList.ToArray(typeof(ExTreeNode));
			// Nothing has been locked yet, so this returns before the try and the finally block
			// does not run; the menu is re-enabled here instead.
			if (array.Length < 1)
			{
				object value = (MethodInvoker)delegate
				{
					m_msg.MessageShowDefault1(this, "送信器が選択されていません。", "収録データ収集", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					p_MenuForm.ImportExportMenuEnable();
				};
				BeginInvoke((Delegate)value);
				return;
			}
			bool flag = false;
			// These hold the save and undo menu states from before the collection, so the finally
			// block can restore them exactly.
			int saveEnabled = 0;
			int undoEnabled = 0;
			try
			{
				DateTime dt = default(DateTime);
				DateTime dt2 = default(DateTime);
				// Invoke is synchronous, so dt, dt2, saveEnabled, undoEnabled and flag are set before the worker
				// reads them. Seconds are always forced to "00".
				Invoke((Delegate)(MethodInvoker)delegate
				{
					string seconds = "00";
					string[] obj = new string[6];
					DateTime value2 = ucPeriod.dtStart.Value;
					obj[0] = value2.Date.ToString("yyyy/MM/dd ");
					obj[1] = ucPeriod.ucStartTime.cmbHour.Text;
					obj[2] = ":";
					obj[3] = ucPeriod.ucStartTime.cmbMin.Text;
					obj[4] = ":";
					obj[5] = seconds;
					dt = DateTime.Parse(string.Concat(obj));
					dt2 = DateTime.Parse(ucPeriod.dtEnd.Value.Date.ToString("yyyy/MM/dd ") + ucPeriod.ucEndTime.cmbHour.Text + ":" + ucPeriod.ucEndTime.cmbMin.Text + ":" + seconds);
					undoEnabled = (p_MenuForm.元に戻すToolStripMenuItem.Enabled ? 1 : 0);
					saveEnabled = (p_MenuForm.保存ToolStripMenuItem.Enabled ? 1 : 0);
					btnRead.Enabled = false;
					dgvTransmitterItiran.Columns[0].ReadOnly = true;
					dgvTransmitterItiran.DefaultCellStyle.SelectionBackColor = Color.Transparent;
					gpSelect.Enabled = false;
					gpperiod.Enabled = false;
					p_MenuForm.p_IsManualLogCollected = true;
					p_MenuForm.保存ToolStripMenuItem.Enabled = false;
					p_MenuForm.元に戻すToolStripMenuItem.Enabled = false;
					p_MenuForm.p_IsLogCancel = false;
					btnCancel.Text = "キャンセル";
					p_MenuForm.ImportExportMenuDisable();
					flag = InitDataSetting(array, dt, dt2);
				});
				// A return here still runs the finally block, which unlocks the form.
				if (!flag)
				{
					return;
				}
				// Writes a record of the collection start to the operations database before any
				// data is requested.
				using (DataBaseData dataBaseData = new DataBaseData())
				{
					dataBaseData.p_pc = m_data.PC;
					dataBaseData.p_User.UserID = m_data.User.UserID;
					dataBaseData.p_User.FullName = m_data.User.FullName;
					dataBaseData.p_Class = "収録データ収集";
					dataBaseData.p_Content = "収録データ収集開始";
					dataBaseData.p_Comment = m_data.User.Comment;
					m_mdbopr.OperationDataBase(dataBaseData);
				}
				// LogDataReadStart receives only the start time dt. The terminals carry their
				// record counts in LogData.TotalNum, which InitDataSetting has set.
				flag = p_MenuForm.LogDataReadStart(array, dt, proglog, lblStatus, this);
				if (flag)
				{
					return;
				}
			}
			finally
			{
				// The finally block runs on every exit from the try and queues the restore of the
				// controls and menus on the UI thread.
				object value = (MethodInvoker)delegate
				{
					btnCancel.Enabled = true;
					btnCancel.Text = "閉じる";
					btnRead.Enabled = true;
					dgvTransmitterItiran.Columns[0].ReadOnly = false;
					dgvTransmitterItiran.DefaultCellStyle.SelectionBackColor = Color.LightSkyBlue;
					gpSelect.Enabled = true;
					gpperiod.Enabled = true;
					p_MenuForm.p_IsManualLogCollected = false;
					p_MenuForm.保存ToolStripMenuItem.Enabled = ((saveEnabled != 0) ? true : false);
					p_MenuForm.元に戻すToolStripMenuItem.Enabled = ((undoEnabled != 0) ? true : false);
					p_MenuForm.ImportExportMenuEnable();
					// A LossStartDate other than default(DateTime), which is DateTime.MinValue,
					// means that terminal has lost data. The loop stops at the first such
					// terminal, so at most one warning is shown.
					int lastIndex = array.Length - 1;
					for (int j = 0; j <= lastIndex; j++)
					{
						DateTime dateTime = default(DateTime);
						if (dateTime.CompareTo(array[j].LogData.LossStartDate) != 0)
						{
							m_msg.MessageShowDefault1(this, "無線通信エラーによるデータ欠損があります。\r\n「最古欠損時刻」を開始日時に指定して収集して下さい。", "収録データ収集", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
							break;
						}
					}
				};
				BeginInvoke((Delegate)value);
			}
		}

		/// <summary>
		/// Runs on the UI thread inside ManualDataRead's Invoke, so the worker waits for it and for
		/// any message boxes it shows. In period and count modes it loads the PC's records between
		/// _dt1 and _dt2 once for all terminals. Per terminal it sets TotalNum and Is00Data
		/// according to the selected mode.
		/// </summary>
		private bool InitDataSetting(ExTreeNode[] _logterminals, DateTime _dt1, DateTime _dt2)
		{
			DataTable dataTable = new DataTable();
			DataRow[] _logs = new DataRow[0];
			string text = string.Empty;
			string tooOldList = string.Empty;
			string overMaxList = string.Empty;
			if (rdoPeriod.Checked || rdoDataNum.Checked)
			{
				DataBaseData dataBaseData = new DataBaseData();
				dataBaseData.p_Terminals = _logterminals;
				dataBaseData.p_dtStart = _dt1;
				dataBaseData.p_dtEnd = _dt2;
				p_MenuForm.p_MDBopr.PeriodAllData(dataBaseData);
				dataTable = dataBaseData.p_TableSQL;
			}
			int num = _logterminals.Length - 1;
			for (int i = 0; i <= num; i++)
			{
				if (rdoPeriod.Checked)
				{
					if (dataTable.Rows.Count > 0)
					{
						// Rows are filtered by the decimal transmitter ID and sorted newest first,
						// so _logs[0] gives the latest recording interval for the span.
						_logs = dataTable.Select("送信器ID = '" + _logterminals[i].Transmitter.ID + "'", "日付 DESC");
					}
					if (_logs.Length >= 1)
					{
						Convert.ToDateTime(_logs[0]["日付"].ToString());
						short interval = Convert.ToInt16(_logs[0]["収録間隔"].ToString());
						// The count is span / interval + 1, rounded by Convert.ToInt32. For
						// example, a 3600 s span at 10 s gives 361, and at 7 s gives 514.29,
						// rounded to 514, plus 1 = 515.
						int totalSec = Convert.ToInt32((_dt2 - _dt1).TotalSeconds / (double)interval) + 1;
						_logterminals[i].LogData.TotalNum = totalSec;
						_logterminals[i].LogData.Is00Data = false;
						overMaxList += MaxDataCheck(_logterminals[i]);
					}
					else if (_logterminals[i].LogData.LastDate.CompareTo(DateTime.MinValue) != 0)
					{
						double totalSec = (_dt2 - _dt1).TotalSeconds;
						// With no stored rows in the range, an end after LastDate takes the
						// interval from LastSampling. Otherwise the interval comes from the stored
						// data before _dt1. If there is none, the terminal falls back to 2000
						// records with Is00Data set and is listed as too old.
						if (_dt2 > _logterminals[i].LogData.LastDate)
						{
							_logterminals[i].LogData.TotalNum = Convert.ToInt32(totalSec / (double)_logterminals[i].LogData.LastSampling.TotalSec) + 1;
							_logterminals[i].LogData.Is00Data = false;
							overMaxList += MaxDataCheck(_logterminals[i]);
						}
						else
						{
							DataBaseData dataBaseData2 = new DataBaseData();
							dataBaseData2.p_dtStart = _dt1;
							dataBaseData2.p_ID = _logterminals[i].Transmitter.ID;
							p_MenuForm.p_MDBopr.LogBeforeData(dataBaseData2);
							DataTable beforeTable = dataBaseData2.p_TableSQL;
							if (beforeTable.Rows.Count > 0)
							{
								short interval = Convert.ToInt16(beforeTable.Rows[0]["収録間隔"].ToString());
								_logterminals[i].LogData.TotalNum = Convert.ToInt32(totalSec / (double)interval) + 1;
								_logterminals[i].LogData.Is00Data = false;
								overMaxList += MaxDataCheck(_logterminals[i]);
							}
							else if (_logterminals[i].Transmitter.Name != string.Empty)
							{
								tooOldList = tooOldList + "送信器名称:" + _logterminals[i].Transmitter.Name + "\r\n";
								_logterminals[i].LogData.TotalNum = 2000;
								_logterminals[i].LogData.Is00Data = true;
							}
							else
							{
								tooOldList = tooOldList + "送信器ID:" + _logterminals[i].Transmitter.ID.ToString("X") + "\r\n";
								_logterminals[i].LogData.TotalNum = 2000;
								_logterminals[i].LogData.Is00Data = true;
							}
						}
					}
					else if (_logterminals[i].Transmitter.Name != string.Empty)
					{
						text = text + "送信器名称:" + _logterminals[i].Transmitter.Name + "\r\n";
						_logterminals[i].LogData.TotalNum = 2000;
						_logterminals[i].LogData.Is00Data = true;
					}
					else
					{
						text = text + "送信器ID:" + _logterminals[i].Transmitter.ID.ToString("X") + "\r\n";
						_logterminals[i].LogData.TotalNum = 2000;
						_logterminals[i].LogData.Is00Data = true;
					}
				}
				else if (rdoDataNum.Checked)
				{
					_logterminals[i].LogData.TotalNum = Convert.ToInt32(LogNums.Value);
					_logterminals[i].LogData.Is00Data = false;
				}
				else
				{
					_logterminals[i].LogData.TotalNum = 16000;
					_logterminals[i].LogData.Is00Data = true;
				}
				// MaxDataCheck has already capped the value, so the running total counts at most
				// 16000 per terminal.
				p_MenuForm.LogTotalCount += _logterminals[i].LogData.TotalNum;
			}
			// Up to three messages are shown after the loop, one for each non-empty list, and each
			// names every terminal affected.
			if (tooOldList != string.Empty)
			{
				m_msg.MessageShowDefault1(this, "PC内の一番古い収録データより過去の範囲が指定されました。\r\n送信器に保存されているデータの先頭から2,000データを収集します。\r\n" + tooOldList, "収録データ収集", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			if (overMaxList != string.Empty)
			{
				m_msg.MessageShowDefault1(this, "範囲が送信器記憶容量16,000データを超えました。\r\n期間範囲の先頭から16,000データを収集します。\r\n" + overMaxList, "収録データ収集", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			if (text != string.Empty)
			{
				m_msg.MessageShowDefault1(this, "新規の収録データ取得になります。\r\n送信器に保存されているデータの先頭から2,000データを収集します。\r\n" + text, "収録データ収集", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			return true;
		}

		/// <summary>
		/// Caps TotalNum at 16000 and returns one line naming the terminal, by name or else by hex
		/// ID. It returns an empty string when no cap was needed, so callers can simply append the
		/// result.
		/// </summary>
		private string MaxDataCheck(ExTreeNode _terminal)
		{
			string result = string.Empty;
			if (_terminal.LogData.TotalNum > 16000)
			{
				if (_terminal.Transmitter.Name != string.Empty)
				{
					result = result + "送信器名称:" + _terminal.Transmitter.Name + "\r\n";
				}
				else
				{
					result = result + "送信器ID:" + _terminal.Transmitter.ID.ToString("X") + "\r\n";
				}
				_terminal.LogData.TotalNum = 16000;
			}
			return result;
		}

		/// <summary>
		/// Colours the name cell of idle terminals: orange when IsLogCollect is set, white
		/// otherwise. For other terminals the cell turns white only during automatic collection and
		/// is otherwise left as it is. It has no BeginInvoke, so call it on the UI thread.
		/// </summary>
		public void UpdateDateFlag()
		{
			ExTreeNode[] terminals = m_data.Terminals;
			int num = terminals.Length - 1;
			for (int i = 0; i <= num; i++)
			{
				if (terminals[i].LogData.LogStatus == BufferData.LogData.LogStatusIndex.None)
				{
					if (terminals[i].Transmitter.TotalFlag.IsLogCollect)
					{
						dgvTransmitterItiran.Rows[i].Cells[1].Style.BackColor = Color.Orange;
					}
					else
					{
						dgvTransmitterItiran.Rows[i].Cells[1].Style.BackColor = Color.White;
					}
				}
				else if (p_MenuForm.p_IsAutoLogCollected)
				{
					dgvTransmitterItiran.Rows[i].Cells[1].Style.BackColor = Color.White;
				}
			}
		}

		/// <summary>
		/// Queued to the UI thread. It colours the name cell by result and always clears the row's
		/// tick, which leaves that terminal out of the next ManualDataRead selection. Statuses
		/// other than the three listed keep their colour.
		/// </summary>
		public void UpdateStatus(int index, ExTreeNode terminal)
		{
			BeginInvoke((MethodInvoker)delegate
			{
				switch (terminal.LogData.LogStatus)
				{
				case BufferData.LogData.LogStatusIndex.Success:
					dgvTransmitterItiran.Rows[index].Cells[1].Style.BackColor = Color.DodgerBlue;
					break;
				case BufferData.LogData.LogStatusIndex.Deficit:
					dgvTransmitterItiran.Rows[index].Cells[1].Style.BackColor = Color.Yellow;
					break;
				case BufferData.LogData.LogStatusIndex.Failure:
					dgvTransmitterItiran.Rows[index].Cells[1].Style.BackColor = Color.Red;
					break;
				}
				dgvTransmitterItiran.Rows[index].Cells[0].Value = false;
			});
		}

		public void UpdateDataGridView(bool isterminalcount)
		{
			ExTreeNode[] receivers = m_data.Receivers;
			if (receivers.Length > 0)
			{
				cmbReceiver.Items.Clear();
				int num = receivers.Length - 1;
				for (int i = 0; i <= num; i++)
				{
					// Receiver IDs are listed in hex, while the TbRcv lookup below uses the
					// decimal ID.
					cmbReceiver.Items.Add(receivers[i].Receiver.ID.ToString("X"));
					string text = string.Empty;
					DataRow[] array = m_data.PC.TbRcv.Select("受信器ID = '" + receivers[i].Receiver.ID + "'");
					if (array.Length > 0)
					{
						object obj = array[0]["受信器名称"];
						if (obj != null && Convert.ToString(obj) != string.Empty)
						{
							text = Convert.ToString(array[0]["受信器名称"]);
						}
					}
					lblName.Text = text;
				}
				cmbReceiver.SelectedIndex = 0;
			}
			else
			{
				cmbReceiver.Items.Clear();
				lblName.Text = string.Empty;
			}
			ExTreeNode[] terminals = m_data.Terminals;
			if (terminals.Length > 0)
			{
				// Tick states and check-cell colours are saved before the rows are rebuilt, so
				// clearing the rows does not lose them. Terminals beyond the current row count
				// start unticked and white.
				bool[] array2 = new bool[terminals.Length - 1 + 1];
				Color[] array3 = new Color[terminals.Length - 1 + 1];
				int num = terminals.Length - 1;
				for (int i = 0; i <= num; i++)
				{
					if (i < dgvTransmitterItiran.Rows.Count)
					{
						array2[i] = Convert.ToBoolean(dgvTransmitterItiran.Rows[i].Cells[0].Value);
						array3[i] = dgvTransmitterItiran.Rows[i].Cells[0].Style.BackColor;
					}
					else
					{
						array2[i] = false;
						array3[i] = Color.White;
					}
				}
				// With isterminalcount false the rows are reused, so the grid must already have a
				// row for every terminal.
				if (isterminalcount)
				{
					dgvTransmitterItiran.Rows.Clear();
				}
				int lastIndex = terminals.Length - 1;
				for (int i = 0; i <= lastIndex; i++)
				{
					if (isterminalcount)
					{
						dgvTransmitterItiran.Rows.Add();
					}
					dgvTransmitterItiran.Rows[i].Cells[0].Style.BackColor = array3[i];
					dgvTransmitterItiran.Rows[i].Cells[0].Value = array2[i];
					DataRow[] array4 = m_data.PC.TbTrn.Select("送信器ID = '" + terminals[i].Transmitter.ID + "'");
					// If TbTrn has no matching row, the name cell keeps its previous value.
					if (array4.Length > 0)
					{
						dgvTransmitterItiran.Rows[i].Cells[1].Value = array4[0]["送信器名称"].ToString();
					}
					dgvTransmitterItiran.Rows[i].Cells[2].Value = terminals[i].Transmitter.ID.ToString("X");
					// DateTime.MinValue means no date and gives a blank cell, which CellMouseClick
					// skips.
					if (DateTime.MinValue.CompareTo(terminals[i].LogData.LastDate) != 0)
					{
						dgvTransmitterItiran.Rows[i].Cells[3].Value = terminals[i].LogData.LastDate.ToString("yyyy/MM/dd HH:mm:ss");
					}
					else
					{
						dgvTransmitterItiran.Rows[i].Cells[3].Value = string.Empty;
					}
					if (DateTime.MinValue.CompareTo(terminals[i].LogData.LossStartDate) != 0)
					{
						dgvTransmitterItiran.Rows[i].Cells[4].Value = terminals[i].LogData.LossStartDate.ToString("yyyy/MM/dd HH:mm:ss");
					}
					else
					{
						dgvTransmitterItiran.Rows[i].Cells[4].Value = string.Empty;
					}
					if (DateTime.MinValue.CompareTo(terminals[i].LogData.LossEnddate) != 0)
					{
						dgvTransmitterItiran.Rows[i].Cells[5].Value = terminals[i].LogData.LossEnddate.ToString("yyyy/MM/dd HH:mm:ss");
					}
					else
					{
						dgvTransmitterItiran.Rows[i].Cells[5].Value = string.Empty;
					}
				}
			}
			else
			{
				dgvTransmitterItiran.Rows.Clear();
			}
		}

		public void ComStatus(int index)
		{
			string text = string.Empty;
			ComStatus(index, text);
		}

		/// <summary>
		/// Does nothing while the form is hidden; otherwise it queues the update on the UI thread.
		/// The index values match the constants above, and codes 2 to 4 put text in front of the
		/// result. Code 5 disables Cancel while data is saved, and codes 10 and 11 also reset the
		/// progress bar.
		/// </summary>
		public void ComStatus(int index, string text)
		{
			if (Visible)
			{
				BeginInvoke((MethodInvoker)delegate
				{
					lblStatus.TextAlign = ContentAlignment.MiddleCenter;
					switch (index)
					{
					case 1:
						lblStatus.TextAlign = ContentAlignment.MiddleLeft;
						lblStatus.Text = "収録データ収集中";
						lblStatus.ProgressText = "収録データ収集中";
						lblStatus.BackColor = Color.Orange;
						lblStatus.StartWatch(500);
						break;
					case 2:
						lblStatus.StopWatch();
						lblStatus.Text = text + "収録データ収集成功";
						lblStatus.BackColor = Color.DodgerBlue;
						btnCancel.Enabled = true;
						break;
					case 3:
						lblStatus.StopWatch();
						lblStatus.Text = text + "収録データ収集一部欠損";
						lblStatus.BackColor = Color.Yellow;
						btnCancel.Enabled = true;
						break;
					case 4:
						lblStatus.StopWatch();
						lblStatus.Text = text + "収録データ収集失敗";
						lblStatus.BackColor = Color.Yellow;
						btnCancel.Enabled = true;
						break;
					case 5:
						lblStatus.TextAlign = ContentAlignment.MiddleLeft;
						lblStatus.Text = "収録データ保存中";
						lblStatus.ProgressText = "収録データ保存中";
						lblStatus.BackColor = Color.Orange;
						lblStatus.StartWatch(500);
						btnCancel.Enabled = false;
						break;
					case 6:
						lblStatus.StopWatch();
						lblStatus.Text = "完了";
						lblStatus.BackColor = Color.DodgerBlue;
						btnCancel.Enabled = true;
						break;
					case 10:
						lblStatus.StopWatch();
						lblStatus.Text = "タイムアウト";
						lblStatus.BackColor = Color.Yellow;
						proglog.Value = 0;
						ControlEnable(true);
						break;
					case 11:
						lblStatus.StopWatch();
						lblStatus.Text = "キャンセル";
						lblStatus.BackColor = Color.Yellow;
						proglog.Value = 0;
						ControlEnable(true);
						break;
					default:
						lblStatus.StopWatch();
						lblStatus.Text = string.Empty;
						lblStatus.BackColor = Color.White;
						break;
					}
				});
			}
		}

		/// <summary>
		/// Queued to the UI thread, so when it is called from ComStatus it runs after that update.
		/// It changes these five controls only, not gpSelect or the grid's check column.
		/// </summary>
		public void ControlEnable(bool enable)
		{
			BeginInvoke((MethodInvoker)delegate
			{
				btnRead.Enabled = enable;
				btnCancel.Enabled = enable;
				gpperiod.Enabled = enable;
				btnAlltransmitter.Enabled = enable;
				btnNottransmitter.Enabled = enable;
			});
		}
	}
}
