/*
 * Edits PC-wide settings on a dialog whose menu grid switches among seven panels: general,
 * receiver names, transmitter names, USB, mail server, mail destinations and CSV output. Load
 * copies the shared settings from m_data into m_pc and m_group, and SetControl pushes them into
 * the controls through the p-prefixed properties. Nothing reaches the database until the apply
 * button. At that point SetPC reads the controls back into m_pc, PCSettingChangeCheck compares old
 * and new values for the operation history, and the result is saved and copied back into m_data.
 * Deleting a receiver or transmitter only hides its grid row until then.
 */
using System.Windows.Forms;
using System.Collections;
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Drawing;
using AnalysisMD.lib;
using AnalysisMD.ds;
using AnalysisMD.ctl;

namespace AnalysisMD
{
	/// <summary>
	/// PC設定画面を提供します。
	/// </summary>
	public partial class frmPCSetting : ctl.ChildForm
	{
        /// <summary>
        /// Working copy of the PC settings, cloned from m_data.PC in Load. Screen edits, the group
        /// dialog and the SMTP auth dialog all write here. m_data.PC is replaced only after a
        /// successful apply.
        /// </summary>
        private PCData m_pc = new PCData();
        /// <summary>
        /// Working copy of the group names and colours. The group dialog replaces it with its
        /// result, and apply assigns it to m_data.Group.
        /// </summary>
        private GroupData m_group = new GroupData();
        /// <summary>
        /// Decimal IDs of transmitter rows that TransmitterTableSet deleted from m_pc.TbTrn. They
        /// are handed to the save as p_DelID.
        /// </summary>
        private ArrayList m_delid = new ArrayList();
        /// <summary>
        /// Re-entry guard for frmPCSetting_KeyDown. It is true while the SMTP auth dialog is open,
        /// so repeating the key combination does not open a second dialog.
        /// </summary>
        private bool m_iskey;
        /// <summary>
        /// Backing field for TotalFlag. The caller sets it before apply, because btnOk_Click reads
        /// its TerminalCount.
        /// </summary>
        private TotalFlag m_Totalflag;

        #region プロパティ
        /// <summary>
        /// Automatic or manual COM port choice in the USB control. The setter writes both radio
        /// buttons explicitly, so the pair always ends in opposite states.
        /// </summary>
        public bool pAutoPort
        {
            get { return ucUsb.rdoAuto.Checked; }
            set
            {
                ucUsb.rdoAuto.Checked = value;
                ucUsb.rdoManual.Checked = !(value);
            }
        }

        /// <summary>
        /// Returns "USB" when the USB radio is checked and "LAN" otherwise. The setter selects LAN
        /// for any value other than "USB". Both radios sit in a group box the designer hides and
        /// disables, so this setter is the only thing that changes them.
        /// </summary>
        public string pInterface
        {
            get
            {
                string val;
                if (rdoUsb.Checked)
                {
                    val = "USB";
                }
                else
                {
                    val = "LAN";
                }
                return val;
            }
            set
            {
                if (value == "USB")
                {
                    rdoUsb.Checked = true;
                }
                else
                {
                    rdoLan.Checked = true;
                }

            }
        }

        /// <summary>
        /// Maps the collection-cycle radio buttons to the stored text values "3時間", "1日", "1ヶ月" and
        /// "収集なし". The getter returns an empty string when no radio is checked. For any other text
        /// the setter changes nothing, so an unknown stored value keeps the day option that Load
        /// pre-selects.
        /// </summary>
        public string pLogCycle
        {
            get
            {
                if (ucLogCycle2.rdo3Hour.Checked) { return "3時間"; }
                else if (ucLogCycle2.rdoDay.Checked) { return "1日"; }
                else if (ucLogCycle2.rdoMonth.Checked) { return "1ヶ月"; }
                else if (ucLogCycle2.rdoNone.Checked) { return "収集なし"; }
                else { return string.Empty; }
            }
            set
            {
                switch (value)
                {
                    case "3時間":
                        ucLogCycle2.rdo3Hour.Checked = true;
                        break;
                    case "1日":
                        ucLogCycle2.rdoDay.Checked = true;
                        break;
                    case "1ヶ月":
                        ucLogCycle2.rdoMonth.Checked = true;
                        break;
                    case "収集なし":
                        ucLogCycle2.rdoNone.Checked = true;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Day of month for the monthly cycle, held as combo text. SetControl writes it
        /// zero-padded, e.g. 5 becomes "05", and SetPC turns it back into 5 with Convert.ToInt32.
        /// </summary>
        public string pLogDay
        {
            get { return ucLogCycle2.cmbDay.Text; }
            set { ucLogCycle2.cmbDay.Text = value; }
        }

        /// <summary>
        /// Together with pLogMin, this combo text is joined in SetPC as "hh:mm:00" and parsed into
        /// LogTime. The date part of that value comes from the day of parsing.
        /// </summary>
        public string pLogHour
        {
            get {return ucLogCycle2.cmbHour.Text;}
            set {ucLogCycle2.cmbHour.Text = value;}
        }

        public string pLogMin
        {
            get {return ucLogCycle2.cmbMin.Text;}
            set {ucLogCycle2.cmbMin.Text = value;}
        }

		/// <summary>
		/// "ON" maps to true. Any other text, including an empty combo, maps to false. The setter
		/// writes only the two list entries.
		/// </summary>
		public bool pWarningFlush
		{
			get
			{
				bool val;
				if(cmbWarningFlush.Text == "ON")
				{
					val = true;
				}
				else
				{
					val = false;
				}
				return val;
			}
			set
			{
				if(value)
				{
					this.cmbWarningFlush.Text = "ON";
				}
				else
				{
					this.cmbWarningFlush.Text = "OFF";
				}
			}
		}

		/// <summary>
		/// Same ON/OFF mapping as pWarningFlush, applied to the warning-mail combo.
		/// </summary>
		public bool pWarningMail
		{
			get
			{
				bool val;
				if(cmbWarningMail.Text == "ON")
				{
					val = true;
				}
				else
				{
					val = false;
				}
				return val;
			}
			set
			{
				if(value)
				{
					this.cmbWarningMail.Text = "ON";
				}
				else
				{
					this.cmbWarningMail.Text = "OFF";
				}
			}
		}

		/// <summary>
		/// Resend interval in minutes, where 0 stands for the "1回" entry. The getter strips the "分"
		/// suffix, so "30分" gives 30. The setter rebuilds the same text. The designer list holds
		/// 1回, 10分, 30分 and 60分, so the values that round-trip are 0, 10, 30 and 60.
		/// </summary>
		public  int pMailInterval
		{
			get
			{
				if(cmbMailInterval.Text == "1回")
				{
                    return 0;
				}
				else
				{
                    return Convert.ToInt32(cmbMailInterval.Text.Replace("分", ""));
				}
			}
			set
			{
				if(value == 0)
				{
					this.cmbMailInterval.Text = "1回";
				}
				else
				{
					this.cmbMailInterval.Text = value.ToString() + "分";
				}

			}
		}

		/// <summary>
		/// Remaining-data warning threshold. "設定無し" is 0, and any other entry loses its "残り"
		/// prefix, so "残り2000" gives 2000. The designer list offers 0, 1000, 2000 and 4000.
		/// </summary>
		public int pDataLoss
		{
			get
			{
				if (cmbDataLoss.Text == "設定無し")
				{
					return 0;
				}
				else
				{

					return Convert.ToInt32(cmbDataLoss.Text.Replace("残り", ""));
				}
			}
			set
			{
				if (value == 0)
				{
					this.cmbDataLoss.Text = "設定無し";
				}
				else
				{
					this.cmbDataLoss.Text = "残り" + value.ToString();
				}

			}
		}

		/// <summary>
		/// Maps the list-screen mail radios to "送信周期", "1日" and "送信しない". Unlike pLogCycle, an
		/// unrecognised value selects the "送信しない" radio instead of leaving the radios as they were.
		/// </summary>
		public string pMonitorMail
		{
			get
			{
				if (ucCSVMailCycle1.rdoTime.Checked) { return "送信周期"; }
				else if (ucCSVMailCycle1.rdoDay.Checked) { return "1日"; }
				else if(ucCSVMailCycle1.rdoNone.Checked) { return "送信しない"; }
				else { return string.Empty; }
			}
			set
			{
				switch (value)
				{
					case "送信周期":
                        ucCSVMailCycle1.rdoTime.Checked = true;
						break;
					case "1日":
                        ucCSVMailCycle1.rdoDay.Checked = true;
						break;
					case "送信しない":
                        ucCSVMailCycle1.rdoNone.Checked = true;
						break;
					default:
                        ucCSVMailCycle1.rdoNone.Checked = true;
						break;
				}
			}
		}

		/// <summary>
		/// Send period in hours, taken from the combo text with "時間" stripped, so "6時間" gives 6.
		/// Convert.ToInt32 throws FormatException if the remaining text is empty or not a number.
		/// SetPC reads this value whichever mail option is selected.
		/// </summary>
		public int pMonitorTime
		{
			get { return Convert.ToInt32(ucCSVMailCycle1.cmbTime.Text.Replace("時間", string.Empty)); }
			set { ucCSVMailCycle1.cmbTime.Text = value.ToString() + "時間"; }
		}

		public string pMonitorHour
		{
			get { return ucCSVMailCycle1.cmbHour.Text; }
			set { ucCSVMailCycle1.cmbHour.Text = value; }
		}

		public string pMonitorMin
		{
			get { return ucCSVMailCycle1.cmbMin.Text; }
			set { ucCSVMailCycle1.cmbMin.Text = value; }
		}

		/// <summary>
		/// True when the sync radio is checked. Setting false checks the not-sync radio rather than
		/// clearing rdoSync, so one of the two always ends up selected.
		/// </summary>
		public bool pClockSync
		{
			get
			{
				return ucClock.rdoSync.Checked;
			}
			set
			{
				if (value)
				{
                    ucClock.rdoSync.Checked = true;
				}
				else
				{
					ucClock.rdoNotSync.Checked = true;
				}
			}
		}

		private string pSerialPort
		{
			get { return this.ucUsb.cmbComPort.Text; }
			set { this.ucUsb.cmbComPort.Text = value; }
		}

		/// <summary>
		/// Baud rate taken from the combo text. The getter throws FormatException when the text is
		/// not numeric.
		/// </summary>
		private int pBaudRate
		{
            get { return Convert.ToInt32(ucUsb.cmbBaudRate.Text); }
            set { this.ucUsb.cmbBaudRate.Text = value.ToString(); }
		}

		private string pSmtpServer
		{
			get {return this.txtSmtpServer.Text;}
			set {this.txtSmtpServer.Text = value;}
		}

		/// <summary>
		/// SMTP port read from the number box, which the designer limits to 0–65535 with no
		/// decimals.
		/// </summary>
		private int pSmtpPortNo
		{
			get {return Convert.ToInt32(this.txtSmtpPort.Text);}
			set {this.txtSmtpPort.Text = value.ToString();}
		}

		/// <summary>
		/// pSmtpEnable and pPopbeforeSmtp drive the same radio pair from opposite sides. Setting
		/// either one raises the radios' CheckedChanged handlers. Those handlers switch the SMTP
		/// and POP groups on or off and overwrite the SMTP port text.
		/// </summary>
		private bool pSmtpEnable
		{
			get
			{
				return this.rdosmtp.Checked;
			}
			set
			{
                this.rdosmtp.Checked = value;
                this.rdopop.Checked = !(value);
			}
		}

		private string pSmtpUserName
		{
			get {return this.txtSmtpUser.Text;}
			set {this.txtSmtpUser.Text = value;}
		}

		private string pSmtpPass
		{
			get {return this.txtSmtpPass.Text;}
			set {this.txtSmtpPass.Text = value;}
		}

		/// <summary>
		/// Index in the connection-security combo, in designer order: 0 none, 1 SSL/TLS, 2
		/// STARTTLS. Setting it raises cmbSSLTLS_SelectedIndexChanged, which may rewrite the SMTP
		/// port.
		/// </summary>
		private int pSSLTSL
		{
			get { return cmbSSLTLS.SelectedIndex; }
			set { cmbSSLTLS.SelectedIndex = value; }
		}

		private bool pPopbeforeSmtp
		{
			get
			{
				return this.rdopop.Checked;
			}
			set
			{
                this.rdopop.Checked = value;
                this.rdosmtp.Checked = !(value);
			}
		}

		private string pPopServer
		{
			get {return this.txtPopServer.Text;}
			set {this.txtPopServer.Text = value;}
		}

		public string pPopUserID
		{
			get {return this.txtPopAccount.Text;}
			set {this.txtPopAccount.Text = value;}
		}

		public string pPopPassword
		{
			get {return this.txtPopPassword.Text;}
			set {this.txtPopPassword.Text = value;}
		}

		public int pPopPortNo
		{
			get {return Convert.ToInt32(this.txtPopPort.Text);}
			set {this.txtPopPort.Text = value.ToString();}
		}

		public string pFromAddress
		{
			get {return this.txtFromAddress.Text;}
			set {this.txtFromAddress.Text = value;}
		}

		public string pCsvAutoPath
		{
			get {return this.txtSaveFolder1.Text;}
			set {this.txtSaveFolder1.Text = value;}
		}

		/// <summary>
		/// Checking either radio of the pair can raise rdoCSVPath_CheckedChanged, which switches
		/// the CSV controls on or off.
		/// </summary>
		public bool pCsvAuto
		{
			get {return this.rdoCSVPath.Checked;}
			set 
			{
				if(value)
				{
					this.rdoCSVPath.Checked = true;
				}
				else
				{
					this.rdoNotCSVPath.Checked = true;
				}
			}
		}

		//CSV自動保存時間
		public DateTime pAutoDate
		{
			// Joins today's date with the combo hour and minute; "07" and "30" give today at
			// 07:30:00. Only the hour and minute carry meaning, because the setter writes only
			// those. DateTime.Parse throws if either combo is empty.
			get
			{
				return DateTime.Parse(DateTime.Now.Date.ToString("yyyy/MM/dd ") + this.ucBackup.cmbHour.Text + ":" + this.ucBackup.cmbMin.Text + ":00");
			}
			set
			{
				this.ucBackup.cmbHour.Text = value.Hour.ToString("00");
				this.ucBackup.cmbMin.Text = value.Minute.ToString("00");
			}
		}

		/// <summary>
		/// Built the same way as pAutoDate, from the end-time combos of the stored data range.
		/// </summary>
		public DateTime pEndDate
		{
			get
			{
				return DateTime.Parse(DateTime.Now.Date.ToString("yyyy/MM/dd ") + this.ucEnd.cmbHour.Text + ":" + this.ucEnd.cmbMin.Text + ":00");
			}
			set
			{
				this.ucEnd.cmbHour.Text = value.Hour.ToString("00");
				this.ucEnd.cmbMin.Text = value.Minute.ToString("00");
			}
		}

        /// <summary>
        /// 集計情報を設定もしくは取得します。
        /// </summary>
        public TotalFlag TotalFlag
        {
            get { return m_Totalflag; }
            set { m_Totalflag = value; }
        }
        #endregion

        #region  イベント処理
		/// <summary>
        /// PC設定フォーム
		/// </summary>
        public frmPCSetting()
		{
			InitializeComponent();
		}

        private void frmPCSetting_Load(object sender, EventArgs e)
        {
            // Registers this form as the owner for messages and for p_Com while it is open.
            // FormClosing hands p_Com back to p_MenuForm and restores IsMessageType.
            this.m_msg.p_Ownerform = this; //メッセージ表示画面を登録  
            p_Com.p_owner = this;
            p_Com.IsMessageType = false;
            // Registering btnCancel as CancelButton lets the Escape key trigger it as well.
            this.CancelButton = this.btnCancel;

            //ラジオボタン初期化
            ucLogCycle2.rdoDay.Checked = true;
            btnDeleteRcv.BackColor = SystemColors.Control;
            btnGroup.BackColor = SystemColors.Control;
            btnDeleteTrn.BackColor = SystemColors.Control;
            btnTestMail.BackColor = SystemColors.Control;
            btnSansyou1.BackColor = SystemColors.Control;
            btnDefault.BackColor = SystemColors.Control;

            // The clones and DataTable.Copy calls give the form its own data. Grid edits and row
            // deletions therefore change only m_pc and m_group. m_data.PC stays as it was until
            // apply, where it serves as the "before" side of PCSettingChangeCheck.
            m_pc = m_data.PC.Clone();
            m_group= m_data.Group.Clone();
            m_pc.TbRcv = (dsLogData.受信器設定DataTable)m_data.PC.TbRcv.Copy();
            m_pc.TbTrn = (dsLogData.送信器設定DataTable)m_data.PC.TbTrn.Copy();

            // The panels are designed on tab pages. They are moved into pnSetting and the tab
            // control is hidden, so the menu grid shows one panel at a time. The array order
            // matches the menu rows added below and the cases in dgvSelect_SelectionChanged.
            Control[] ctlpn = { pndefault, pnRcvName, pnTrnName, pnCom, pnMail1, pnMail2, pnCSV };
            for (int i = 0; i < ctlpn.Length; i++)
            {
                ctlpn[i].Parent = pnSetting;
                ctlpn[i].Visible = false;
            }
            ctlpn[0].Visible = true;
            tabControl1.Visible = false;
            dgvSelect.ColumnHeadersVisible = false;
            // Row order must stay aligned with the case indices in dgvSelect_SelectionChanged: row
            // 0 shows pndefault, row 6 shows pnCSV.
            dgvSelect.Rows.Add("基本設定");
            dgvSelect.Rows.Add("受信器名称");
            dgvSelect.Rows.Add("送信器名称");
            dgvSelect.Rows.Add("通信設定");
            dgvSelect.Rows.Add("メール設定1");
            dgvSelect.Rows.Add("メール設定2");
            dgvSelect.Rows.Add("CSV出力設定");

            // SetControl runs last, so stored values override the day-cycle default checked above.
            SetControl();
        }
        #endregion
        /// <summary>
        /// 表示切替
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvSelect_SelectionChanged(object sender, EventArgs e)
        {
            // Uses the row of the last selected cell. MultiSelect is off and the grid has one
            // column, so at most one cell is selected. With no selection the index stays -1, no
            // case matches, and the current panel stays visible.
            int index = -1;
            foreach (DataGridViewCell cel in dgvSelect.SelectedCells)
            {
                index = cel.RowIndex;
            }

            switch (index)
            {
                case 0:
                    pndefault.Visible = true;
                    pnRcvName.Visible = false;
                    pnTrnName.Visible = false;
                    pnCom.Visible = false;
                    pnMail1.Visible = false;
                    pnMail2.Visible = false;
                    pnCSV.Visible = false;
                    break;

                case 1:
                    pndefault.Visible = false;
                    pnRcvName.Visible = true;
                    pnTrnName.Visible = false;
                    pnCom.Visible = false;
                    pnMail1.Visible = false;
                    pnMail2.Visible = false;
                    pnCSV.Visible = false;
                    break;
                case 2:
                    pndefault.Visible = false;
                    pnRcvName.Visible = false;
                    pnTrnName.Visible = true;
                    pnCom.Visible = false;
                    pnMail1.Visible = false;
                    pnMail2.Visible = false;
                    pnCSV.Visible = false;
                    break;
                case 3:
                    pndefault.Visible = false;
                    pnRcvName.Visible = false;
                    pnTrnName.Visible = false;
                    pnCom.Visible = true;
                    pnMail1.Visible = false;
                    pnMail2.Visible = false;
                    pnCSV.Visible = false;
                    break;
                case 4:
                    pndefault.Visible = false;
                    pnRcvName.Visible = false;
                    pnTrnName.Visible = false;
                    pnCom.Visible = false;
                    pnMail1.Visible = true;
                    pnMail2.Visible = false;
                    pnCSV.Visible = false;
                    break;
                case 5:
                    pndefault.Visible = false;
                    pnRcvName.Visible = false;
                    pnTrnName.Visible = false;
                    pnCom.Visible = false;
                    pnMail1.Visible = false;
                    pnMail2.Visible = true;
                    pnCSV.Visible = false;
                    break;
                case 6:
                    pndefault.Visible = false;
                    pnRcvName.Visible = false;
                    pnTrnName.Visible = false;
                    pnCom.Visible = false;
                    pnMail1.Visible = false;
                    pnMail2.Visible = false;
                    pnCSV.Visible = true;
                    break;
            }

        }

        /// <summary>
        /// Undoes the owner and message-type changes that Load made to p_Com.
        /// </summary>
        private void frmPCSetting_FormClosing(object sender, FormClosingEventArgs e)
        {
            p_Com.p_owner = p_MenuForm;
            p_Com.IsMessageType = true;
        }

        #region 受信器
        /// <summary>
        /// Commits a checkbox click at once, so CellValueChanged fires immediately instead of when
        /// the cell loses focus.
        /// </summary>
        private void dgvReceiver_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (dgvReceiver.IsCurrentCellDirty)
            {
                dgvReceiver.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// Column 0 is the delete checkbox. Checking any row enables the delete button. Unchecking
        /// rescans every row and disables the button only when no checked row remains.
        /// </summary>
        private void dgvReceiver_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                if (Convert.ToBoolean(dgvReceiver[e.ColumnIndex, e.RowIndex].Value))
                {
                    btnDeleteRcv.Enabled = true;
                }
                else
                {
                    bool flg = false;
                    for (int i = 0; i < dgvReceiver.Rows.Count; i++)
                    {
                        if (Convert.ToBoolean(dgvReceiver[0, i].Value))
                        {
                            flg = true;
                        }
                    }
                    if (!flg)
                    {
                        btnDeleteRcv.Enabled = false;
                    }
                }
            }

        }

        /// <summary>
        /// Attaches the comma-blocking KeyPress filter only to the editor of the name column.
        /// </summary>
        private void dgvReceiver_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewTextBoxEditingControl)
            {
                DataGridView dgv = (DataGridView)sender;
                if (dgv.CurrentCell.OwningColumn.Name == "col受信器名称")
                {
                    DataGridViewTextBoxEditingControl dtb = (DataGridViewTextBoxEditingControl)e.Control;
                    //文字の入力の制限を行う
                    dtb.KeyPress += new KeyPressEventHandler(DataGridViewTextBox_KeyPress);
                }
            }
        }

        /// <summary>
        /// Second guard behind the KeyPress filter. If the text being validated in the name column
        /// contains a comma, for example after a paste, the cell value is set to that text with
        /// every comma removed.
        /// </summary>
        private void dgvReceiver_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {

            DataGridView dgv = (DataGridView)sender;
            if (dgv.Columns[e.ColumnIndex].Name == "col受信器名称")
            {
                if (e.FormattedValue.ToString().IndexOf(',') > -1)
                {
                    dgv.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = e.FormattedValue.ToString().Replace(",", "");
                }
            }
        }

        /// <summary>
        /// 受信器削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteRcv_Click(object sender, EventArgs e)
        {
            // Deletion is only marked here: checked rows are hidden, and SetPC deletes the
            // matching rows of m_pc.TbRcv when settings are applied. Receivers currently connected
            // have read-only checkboxes, so they cannot be chosen.
            DialogResult res = m_msg.MessageShowDefault1(this,
                "選択した受信器データを全て削除しますが本当によろしいですか？", "PC設定",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res == DialogResult.Yes)
            {
                for (int i = 0; i < dgvReceiver.Rows.Count; i++)
                {
                    if (Convert.ToBoolean(dgvReceiver.Rows[i].Cells[0].Value))
                    {
                        dgvReceiver.Rows[i].Visible = false;
                    }
                }
            }
        }
        #endregion

        #region 送信器
        /// <summary>
        /// チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvTransmitter_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Same immediate commit as the receiver grid, so checkbox toggles reach
            // CellValueChanged right away.
            if (dgvTransmitter.IsCurrentCellDirty)
            {
                dgvTransmitter.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        /// <summary>
        /// 削除する送信器があるかチェックし削除ボタンを使用可態にする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvTransmitter_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Same enable and disable rule as the receiver grid. Here the rescan stops at the
            // first checked row it finds.
            if (e.ColumnIndex == 0)
            {
                dgvTransmitter[e.ColumnIndex, e.RowIndex].ReadOnly = true;
                if (Convert.ToBoolean(dgvTransmitter[e.ColumnIndex, e.RowIndex].Value))
                {
                    btnDeleteTrn.Enabled = true;
                }
                else
                {
                    bool flg = false;
                    for (int i = 0; i < dgvTransmitter.Rows.Count; i++)
                    {
                        if (Convert.ToBoolean(dgvTransmitter[0, i].Value))
                        {
                            flg = true;
                            break;
                        }
                    }
                    if (!flg)
                    {
                        btnDeleteTrn.Enabled = false;
                    }
                }
                dgvTransmitter[e.ColumnIndex, e.RowIndex].ReadOnly = false;
            }

        }

        private void dgvTransmitter_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is DataGridViewTextBoxEditingControl)
            {
                DataGridView dgv = (DataGridView)sender;
                if (dgv.CurrentCell.OwningColumn.Name == "col送信器名称")
                {
                    DataGridViewTextBoxEditingControl dtb = (DataGridViewTextBoxEditingControl)e.Control;
                    //文字の入力の制限を行う
                    dtb.KeyPress += new KeyPressEventHandler(DataGridViewTextBox_KeyPress);
                }
            }
        }

        /// <summary>
        /// Shared by both name editors; it discards typed comma characters.
        /// </summary>
        private void DataGridViewTextBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ',')
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// グループ設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnGroup_Click(object sender, EventArgs e)
        {
            // TransmitterTableSet runs before the dialog opens, so grid name edits and hidden-row
            // deletions are already in m_pc when the dialog receives its clone.
            frmGroupSetting frm = new frmGroupSetting();
            TransmitterTableSet(m_pc);
            frm.p_MenuForm = p_MenuForm;
            frm.PC = m_pc.Clone();
            frm.Group = m_group.Clone();
            frm.Terminals = m_data.Terminals;
            frm.ShowDialog();
            // m_pc and m_group are replaced with the dialog's objects whatever result it returned.
            // The transmitter grid and the mail destination controls are then rebuilt from them,
            // and rows already deleted from the table no longer appear.
            m_pc = frm.PC;
            m_group = frm.Group;
            TransmitterControl(m_pc, m_group);
            MailAddressControl(m_pc);
        }

        /// <summary>
        /// 送信器削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDeleteTrn_Click(object sender, EventArgs e)
        {
            // Checked rows are only hidden here. TransmitterTableSet later deletes them from the
            // table and records their IDs in m_delid.
            DialogResult res = m_msg.MessageShowDefault1(this, "選択した送信器のデータを全て削除しますが本当によろしいですか？", "PC設定", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res == DialogResult.Yes)
            {
                for (int i = 0; i < dgvTransmitter.Rows.Count; i++)
                {
                    if (Convert.ToBoolean(dgvTransmitter.Rows[i].Cells[0].Value))
                    {
                        dgvTransmitter.Rows[i].Visible = false;
                    }
                }
                // Every checked row is now hidden, so nothing remains for the button to act on.
                btnDeleteTrn.Enabled = false;
            }
        }
        #endregion

		/// <summary>
		/// Fills every control from m_pc and m_group. It runs from Load and again after a
		/// successful apply, so the grids show the saved state once deletions have been committed.
		/// </summary>
		private void SetControl()
		{
            PCData pc = m_pc;
            GroupData group = m_group;

			ReceiverControl(pc);
            // Re-enables the highest disabled container above the transmitter grid before the grid
            // is refilled.
            ParentControlEnableTrue(dgvTransmitter);
			TransmitterControl(pc, group);
            dgvTransmitter.VirtualMode = true;
            dgvTransmitter.VirtualMode = false;
			pInterface = pc.Interface;
			pLogCycle = pc.LogCycle;
			pLogDay = pc.LogDay.ToString("00");
			pLogHour = pc.LogTime.Hour.ToString("00");
			pLogMin = pc.LogTime.Minute.ToString("00");
			pWarningFlush = pc.IsWarningFlush;
			pWarningMail = pc.IsWarningMail;
			pMailInterval = pc.MailInterval;
			pClockSync = pc.ClockSync;
			pDataLoss = pc.DataLoss;
			pSerialPort = pc.SerialPort;
			pBaudRate = pc.BaudRate;
			pAutoPort = pc.AutoPort;
			pSmtpServer = pc.SmtpServer;
			pSmtpEnable = pc.SmtpEnable;
			pSmtpUserName = pc.SmtpUserName;
			pSmtpPass = pc.SmtpPassward;
			pSSLTSL = pc.SSLTSL;
			pPopbeforeSmtp = pc.PopbeforeSmtp;
			pPopServer = pc.PopServer;
			pPopUserID = pc.PopUserID;
			pPopPassword = pc.PopPassword;
            pPopPortNo = pc.PopPort;
            // Assigned after pSmtpEnable, pSSLTSL and pPopbeforeSmtp because their change handlers
            // overwrite the SMTP port text with 25, 465 or 587. Setting it last restores the
            // stored port.
            pSmtpPortNo = pc.SmtpPort;
			pFromAddress = pc.FromAddress;
			pCsvAutoPath = pc.CsvAutoPath;
			pCsvAuto = pc.IsCSVAuto;
			pAutoDate = pc.CSVAutoSaveTime;
			pEndDate = pc.dtCSVEnd;
			pMonitorMail = pc.MonitorMail;
			pMonitorTime = pc.MonitorMailTime;
			pMonitorHour = pc.dtMonitorMailTime.Hour.ToString("00");
			pMonitorMin = pc.dtMonitorMailTime.Minute.ToString("00");
			// Called directly because setting pCsvAuto raises no CheckedChanged when the radio is
			// already in that state.
			CsvControlEnable(pCsvAuto);
			MailAddressControl(pc);

		}

        /// <summary>
        /// Climbs while the parent is disabled and enables the highest control in that disabled
        /// chain, the one whose parent is enabled or absent. It returns that control, or null when
        /// ctl already reports Enabled. Example: grid and panel both disabled, panel's parent
        /// enabled, so the recursion reaches the panel, enables it and returns it.
        /// </summary>
        private Control ParentControlEnableTrue(Control ctl)
        {
            if (ctl.Enabled ) { return null; }
            if (ctl.Parent != null && !ctl.Parent.Enabled)
            {
                return ParentControlEnableTrue(ctl.Parent);
            }
            else
            {
                ctl.Enabled = true;
                return ctl;
            }
        }
        /// <summary>
        /// 受信器コントロール
        /// </summary>
        private void ReceiverControl(PCData pc)
        {
            // Receivers in m_data.Receivers are listed first, with an aqua ID cell and a grey,
            // read-only checkbox, so they cannot be deleted. All other receivers in the table
            // follow below them.
            ExTreeNode[] turs = m_data.Receivers;
            int i = 0;
            dgvReceiver.Rows.Clear();
            //テーブルの設定がされていた場合、今回のマシーンに通信されているデータは
            //変更不可とし行を下へもってくる
            for (int j = 0; j < 2; j++)
            {
                // Pass 0 joins the connected IDs with "=" and "or"; pass 1 builds the complement
                // with "<>" and "and". IDs 3 and 5 give "受信器ID = '3' or 受信器ID = '5'" and then
                // "受信器ID <> '3' and 受信器ID <> '5'".
                string str = string.Empty;
                for (int h = 0; h < turs.Length; h++)
                {
                    if (j == 0)
                    {
                        str += "受信器ID" + " = '" +
                        turs[h].Receiver.ID.ToString() + "'";
                        if (h != turs.Length - 1)
                        {
                            str += " or ";
                        }
                    }
                    else
                    {
                        str += "受信器ID" + " <> '" +
                        turs[h].Receiver.ID.ToString() + "'";
                        if (h != turs.Length - 1)
                        {
                            str += " and ";
                        }
                    }
                }
                // With no connected receivers the filter is empty, so Select returns every row.
                // The return below then ends the method after this single pass, so no row is
                // listed twice.
                dsLogData.受信器設定Row[] rows = (dsLogData.受信器設定Row[])pc.TbRcv.Select(str);
                for (int h = 0; h < rows.Length; h++)
                {
                    dgvReceiver.Rows.Add();
                    // IDs are shown in hexadecimal, so 255 appears as "FF". SetPC and
                    // TransmitterTableSet parse them back with base 16.
                    dgvReceiver.Rows[i].Cells["col受信器ID"].Value = rows[h].受信器ID.ToString("X");
                    dgvReceiver.Rows[i].Cells["col受信器名称"].Value = rows[h].受信器名称;
                    if (j == 0 && turs.Length != 0)
                    {
                        dgvReceiver.Rows[i].Cells["col受信器ID"].Style.BackColor = Color.Aqua;
                        dgvReceiver.Rows[i].Cells[0].ReadOnly = true;
                        dgvReceiver.Rows[i].Cells[0].Style.BackColor = Color.Gray;
                    }
                    // i counts grid rows across both passes, because the rows of the second pass
                    // are appended after those of the first.
                    i++;
                }
                if (turs.Length == 0)
                {
                    return;
                }
            }

        }

		/// <summary>
		/// 送信器コントロール
		/// </summary>
		private void TransmitterControl(PCData pc,GroupData group)
		{
			GlobalData glbdat = new GlobalData();

            dgvTransmitter.Rows.Clear();

            // Select with no filter returns all current rows; rows already marked deleted are left
            // out.
            dsLogData.送信器設定Row[] rows = (dsLogData.送信器設定Row[])pc.TbTrn.Select();
            for (int i = 0; i < rows.Length; i++)
            {
                dgvTransmitter.Rows.Add();
                dgvTransmitter.Rows[i].Cells["col送信器ID"].Value = rows[i].送信器ID.ToString("X");
                dgvTransmitter.Rows[i].Cells["col送信器名称"].Value = rows[i].送信器名称;
                dgvTransmitter.Rows[i].Cells["colグループ番号"].Value = rows[i].グループ番号;
                dgvTransmitter.Rows[i].Cells["col収録データ数"].Value = rows[i].収録データ数.ToString("N0");
				Color color = new Color();
				// Group numbers 1–6 pick that group's colour. Any other number keeps a default
				// Color, which leaves the cell colour unset.
				switch(rows[i].グループ番号)
				{
					case 1:
						color = group.GroupColor1;
						break;
					case 2:
						color = group.GroupColor2;
						break;
					case 3:
						color = group.GroupColor3;
						break;
					case 4:
						color = group.GroupColor4;
						break;
					case 5:
						color = group.GroupColor5;
						break;
					case 6:
						color = group.GroupColor6;
						break;
					default:
						break;
				}
                dgvTransmitter.Rows[i].Cells["colグループ番号"].Style.BackColor = color;
                // A transmitter found in m_data.Terminals is marked like a connected receiver. It
                // also gets a rank in the hidden colReg column (index 5) equal to Terminals.Length
                // - j. With 4 terminals, the first gets 4 and the last gets 1.
                ExTreeNode[] treTerminal = m_data.Terminals;
                for (int j = 0; j < treTerminal.Length; j++)
                {
                    // The stored ID is compared in decimal form here, not the hexadecimal text
                    // shown in the grid.
                    if (treTerminal[j].Transmitter.ID == Convert.ToInt32(rows[i]["送信器ID"].ToString()))
                    {
                        dgvTransmitter.Rows[i].Cells["col送信器ID"].Style.BackColor = Color.Aqua;
                        dgvTransmitter.Rows[i].Cells[0].ReadOnly = true;
                        dgvTransmitter.Rows[i].Cells[0].Style.BackColor = Color.Gray;
                        dgvTransmitter.Rows[i].Cells[5].Value = treTerminal.Length - j;
                        break;
                    }
                }
            }
            // Sorting colReg in descending order puts transmitters matched to a terminal first, in
            // Terminals order. Unmatched rows have no value in that column.
            dgvTransmitter.Sort(dgvTransmitter.Columns[5], System.ComponentModel.ListSortDirection.Descending);
        }

        /// <summary>
        /// 送信器名称テーブルセット
        /// </summary>
        /// <param name="pc"></param>
        private void TransmitterTableSet(PCData pc)
        {
            // Writes the grid back into pc.TbTrn. Visible rows update the name, with a null cell
            // becoming an empty string. Hidden rows are deleted and their IDs added to m_delid.
            // Grid rows with no matching table row are skipped. An exception is logged and ends
            // the loop at the failing row.
            try
            {
                for (int i = 0; i < dgvTransmitter.Rows.Count; i++)
                {
                    // Parses the hexadecimal text back to an integer, so "1A" gives 26. The lookup
                    // then uses the decimal text '26'.
                    int id = Convert.ToInt32(dgvTransmitter.Rows[i].Cells["col送信器ID"].Value.ToString(), 16);
                    dsLogData.送信器設定Row[] rows = (dsLogData.送信器設定Row[])pc.TbTrn.Select("送信器ID  = '" + id.ToString() + "'");
                    if (rows.Length > 0)
                    {
                        if (dgvTransmitter.Rows[i].Visible)
                        {
                            if (dgvTransmitter.Rows[i].Cells["col送信器名称"].Value != null)
                            {
                                rows[0].送信器名称 = dgvTransmitter.Rows[i].Cells["col送信器名称"].Value.ToString();
                            }
                            else
                            {
                                rows[0].送信器名称 = string.Empty;
                            }
                        }
                        else
                        {
                            m_delid.Add(id);
                            // Delete marks the row as deleted, and later Select calls leave it
                            // out. A second call therefore finds no row for that ID and does not
                            // add it to m_delid again.
                            rows[0].Delete();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("送信器名称",ex);
            }
        }
		/// <summary>
		/// メール送信先コントロール
		/// </summary>
		/// <param name="pc"></param>
		private void MailAddressControl(PCData pc)
		{
			// Index i addresses this five-element array, so pc.Mails must hold no more than five
			// entries. Group labels and colours come from m_group, not from pc.
			ucSendAddress[] uc = new ucSendAddress[]{this.ucSendAddress1,
														this.ucSendAddress2,
														this.ucSendAddress3,
														this.ucSendAddress4,
														this.ucSendAddress5};
			MailSetting[] mail = pc.Mails;
			for(int i = 0 ; i < mail.Length; i++)
			{
                uc[i].chkEnable.Checked = mail[i].IsSendAddress;
				uc[i].txtaddress.Text = mail[i].SendAddress;
				uc[i].chkGroup1.Text = m_group.GroupName1;
				uc[i].chkGroup2.Text = m_group.GroupName2;
				uc[i].chkGroup3.Text = m_group.GroupName3;
				uc[i].chkGroup4.Text = m_group.GroupName4;
				uc[i].chkGroup5.Text = m_group.GroupName5;
				uc[i].chkGroup6.Text = m_group.GroupName6;
				uc[i].chkGroup1.BackColor = m_group.GroupColor1;
				uc[i].chkGroup2.BackColor = m_group.GroupColor2;
				uc[i].chkGroup3.BackColor = m_group.GroupColor3;
				uc[i].chkGroup4.BackColor = m_group.GroupColor4;
				uc[i].chkGroup5.BackColor = m_group.GroupColor5;
				uc[i].chkGroup6.BackColor = m_group.GroupColor6;
                uc[i].chkGroup1.Checked = mail[i].IsGroup1;
                uc[i].chkGroup2.Checked = mail[i].IsGroup2;
                uc[i].chkGroup3.Checked = mail[i].IsGroup3;
                uc[i].chkGroup4.Checked = mail[i].IsGroup4;
                uc[i].chkGroup5.Checked = mail[i].IsGroup5;
                uc[i].chkGroup6.Checked = mail[i].IsGroup6;
                uc[i].chkLossLogData.Checked = mail[i].IsLossLogDataMail;
			}
		}
        /// <summary>
        /// 画面情報を設定データにセット
        /// </summary>
		private void SetPC()
		{
            // Reads the whole screen back into m_pc, covering the same fields that SetControl
            // writes, and leaves the SMTP auth dialog values as they are.
            PCData pc = m_pc;
            //受信機名称反映

			try{
				for(int i = 0 ; i < dgvReceiver.Rows.Count; i++)
				{
                    // Turns the hexadecimal grid text back into the numeric receiver ID used in
                    // the table filter.
                    int id = Convert.ToInt32(dgvReceiver.Rows[i].Cells["col受信器ID"].Value.ToString(),16);
                    dsLogData.受信器設定Row[] rows = (dsLogData.受信器設定Row[])pc.TbRcv.Select("受信器ID  = '" + id.ToString() + "'");
					if(rows.Length > 0)
					{
                        if (dgvReceiver.Rows[i].Visible)
						{
                            if (dgvReceiver.Rows[i].Cells["col受信器名称"].Value == null)
							{
								rows[0].受信器名称 = string.Empty;
							}
							else
							{
                                rows[0].受信器名称 = dgvReceiver.Rows[i].Cells["col受信器名称"].Value.ToString();
							}
						}
						else
						{
                            // Removes a receiver hidden by the delete button from the working
                            // table; PCSettingChangeCheck reports it as deleted.
                            rows[0].Delete();
						}
					}
				}

			}
			catch(Exception ex)
			{
				// A failure is logged and swallowed, so the remaining settings below are still
				// read from the screen.
				m_debug.DebugLog("送受信器名称",ex);
			}

            TransmitterTableSet(pc);

			//ネットワーク設定
			pc.Interface = this.pInterface;
			//収録データ収集周期設定
			pc.LogCycle = this.pLogCycle;
            // The zero-padded combo text becomes a number, so "05" gives 5.
            pc.LogDay = Convert.ToInt32(this.pLogDay);
			pc.LogTime = DateTime.Parse(pLogHour + ":" + pLogMin + ":00");
			pc.IsWarningFlush = this.pWarningFlush;
			pc.IsWarningMail = this.pWarningMail;
			pc.MailInterval = this.pMailInterval;
			pc.ClockSync = this.pClockSync;
			pc.DataLoss = this.pDataLoss;
			pc.SerialPort = this.pSerialPort;
			pc.BaudRate = this.pBaudRate;
			pc.AutoPort = this.pAutoPort;
			pc.SmtpServer = this.pSmtpServer;
            pc.SmtpPort = this.pSmtpPortNo;
			pc.SmtpEnable = this.pSmtpEnable;
			pc.SmtpUserName = this.pSmtpUserName;
			pc.SmtpPassward = this.pSmtpPass;
			pc.PopbeforeSmtp = this.pPopbeforeSmtp;
			pc.PopServer = this.pPopServer;
			pc.PopUserID = this.pPopUserID;
			pc.PopPassword = this.pPopPassword;
            pc.PopPort = this.pPopPortNo;
			pc.SSLTSL = this.pSSLTSL;
			pc.FromAddress = this.pFromAddress;
			pc.CsvAutoPath = this.pCsvAutoPath;
			pc.IsCSVAuto = this.pCsvAuto;
			pc.CSVAutoSaveTime = this.pAutoDate;
			pc.dtCSVEnd = this.pEndDate;
			pc.MonitorMail = this.pMonitorMail;
			pc.MonitorMailTime = pMonitorTime;
			// Same "hh:mm:00" pattern as LogTime, so "09" and "15" give today at 09:15:00.
			pc.dtMonitorMailTime = DateTime.Parse(pMonitorHour + ":" + pMonitorMin + ":00");

			ucSendAddress[] uc = new ucSendAddress[]{this.ucSendAddress1,
														this.ucSendAddress2,
														this.ucSendAddress3,
														this.ucSendAddress4,
														this.ucSendAddress5};

			// Entries pair with the five destination controls by index, in the same way as in
			// MailAddressControl.
			MailSetting[] mail = pc.Mails;
			for (int i = 0; i < mail.Length; i++) 
			{
				mail[i].IsSendAddress = uc[i].chkEnable.Checked;
				mail[i].SendAddress = uc[i].txtaddress.Text;
				mail[i].IsGroup1 = uc[i].chkGroup1.Checked;
				mail[i].IsGroup2 = uc[i].chkGroup2.Checked;
				mail[i].IsGroup3 = uc[i].chkGroup3.Checked;
				mail[i].IsGroup4 = uc[i].chkGroup4.Checked;
				mail[i].IsGroup5 = uc[i].chkGroup5.Checked;
				mail[i].IsGroup6 = uc[i].chkGroup6.Checked;
				mail[i].IsLossLogDataMail = uc[i].chkLossLogData.Checked;
			}
            m_pc.CsvAutoPath = this.pCsvAutoPath;
		}

        /// <summary>
        /// 適用ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		private void btnOk_Click(object sender, EventArgs e)
		{
			// Apply stops before anything is saved when more than 30 terminals are counted and the
			// cycle is "3時間". The user must choose another cycle first.
			if (m_Totalflag.TerminalCount > 30 && this.pLogCycle == "3時間")
			{
				m_msg.MessageShowDefault1(this, "送信器の台数が31台以上で、収録データ収集周期が「3時間」の場合、\r\n次回の自動収集が行われない可能性があります。\r\n収録データ収集周期を「１日」または「１ヶ月」にして下さい。", "収録データ自動収集", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Names are checked before anything changes, so a rejected name leaves m_pc and the
			// database untouched.
			if (!IsNameCheck())
			{
				return;
			}

			// Snapshot of the saved destinations, taken before SetPC and passed to
			// PCSettingChangeCheck as its mails argument. This assumes m_data.PC.Mails holds at
			// least five entries.
			MailSetting[] oldmail = new MailSetting[5];
			for (int i = 0; i < oldmail.Length; i++)
			{
				oldmail[i] = m_data.PC.Mails[i].Clone();
			}

			// The form is disabled during the save. The finally block re-enables it on every path,
			// including the early return and exceptions.
			this.Enabled = false;
			frmWaitForm frmwFait = new frmWaitForm();
			try
			{
				//テーブルを更新する
				this.SetPC();
				// Runs after SetPC, so m_pc already holds the screen values, and before m_data.PC
				// is replaced, so the old values are still available.
				string strTerm = PCSettingChangeCheck(m_data.PC, m_pc, m_data.Group, m_group, oldmail);
				DataBaseData data = new DataBaseData();
				data.p_pc = m_pc;
				data.p_TbRcv = m_pc.TbRcv;
				data.p_TbTrn = m_pc.TbTrn;
				data.p_DelID = m_delid;
				data.p_Group = m_group;

				//テーブルを保存
				m_mdbopr.UpdateSettingData(data);
				// A non-empty p_strErrMsg means the settings save failed. The transmitter table is
				// reloaded from the database and the grid state reapplied to it. m_data is left
				// unchanged, and the group, communication and history steps are skipped.
				if (data.p_strErrMsg != string.Empty)
				{
					m_msg.MessageShowDefault1(this,
						"PC設定データ保存中です。\r\nPCの設定に失敗しました。", "PC設定",
						MessageBoxButtons.OK, MessageBoxIcon.Warning);
					//取得し直し
					DataBaseData newdata = new DataBaseData();
					m_mdbopr.GetTransmitterData(newdata);
					m_pc.TbTrn = newdata.p_TbTrn;
					TransmitterTableSet(m_pc);
					return;
				}
				// Group data is written only after the settings save has succeeded.
				m_mdbopr.UpdateGroupData(data);

                p_MenuForm.PCComSetting(m_pc);
                // An operation history entry is written only when PCSettingChangeCheck produced at
                // least one change line.
                if (strTerm != string.Empty)
				{
					using (LogDataDb dbopr = new LogDataDb())
					{
						dbopr.InsertOperationHistory(m_data.User.UserID, m_data.User.FullName, "PC設定", "PC設定変更", m_data.User.Comment, strTerm);
					}
				}
				//配列に保存
				m_data.PC = m_pc.Clone();
                // The tables are copied separately, so m_data.PC and m_pc do not share DataTable
                // instances after apply.
                m_data.PC.TbRcv = (dsLogData.受信器設定DataTable)m_pc.TbRcv.Copy();
                m_data.PC.TbTrn = (dsLogData.送信器設定DataTable)m_pc.TbTrn.Copy();
                m_data.Group = m_group;

				//親画面に送る
				p_MenuForm.PCSettingComplete(m_data);
				m_msg.MessageShowDefault1(this, "PCの設定を適用しました", "PC設定",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				// Rebuilds the controls from the applied data, so rows deleted in this session
				// disappear from the grids.
				this.SetControl();
				p_MenuForm.UpdateCSV(true);
			}
			catch (Exception ex)
			{
				m_debug.DebugLog("btnOk_Click", ex);
				m_msg.MessageShowDefault1(this, "PCの設定に失敗しました。", "PC設定",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
			finally
			{
				// The wait form is closed and disposed only if it is visible.
				if(frmwFait.Visible)
				{
					frmwFait.Close();
					frmwFait.Dispose();
				}
				this.Enabled = true;
			}
		}

		/// <summary>
		/// The designer gives this button DialogResult.Cancel, and Load registers it as
		/// CancelButton.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Checks the name of each visible receiver and transmitter row, treating hidden rows and
		/// empty cells as an empty string. It returns false at the first name for which
		/// clsString.IsShiftJis returns true, after showing a message for that grid.
		/// </summary>
		private bool IsNameCheck()
		{
			clsString str = new clsString();
			for (int i = 0; i < dgvReceiver.Rows.Count; i++)
			{
				string name = string.Empty;
				if (dgvReceiver.Rows[i].Visible && dgvReceiver.Rows[i].Cells["col受信器名称"].Value != null)
				{
					name = dgvReceiver.Rows[i].Cells["col受信器名称"].Value.ToString();
				}
				if (str.IsShiftJis(name))
				{
					m_msg.MessageShowDefault1(this, "受信器名称はShift JISコードで入力してください。", "受信器名称", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}
			for (int i = 0; i < dgvTransmitter.Rows.Count; i++)
			{
				string name = string.Empty;
                if (dgvTransmitter.Rows[i].Visible && dgvTransmitter.Rows[i].Cells["col送信器名称"].Value != null)
				{
                    name = dgvTransmitter.Rows[i].Cells["col送信器名称"].Value.ToString();
				}
				if (str.IsShiftJis(name))
				{
					m_msg.MessageShowDefault1(this, "送信器名称はShift JISコードで入力してください。", "送信器名称", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return false;
				}
			}
			return true;
		}

		#region コントロールイベント
		/// <summary>
		/// The handler runs for both radios as the pair flips. Choosing SMTP auth enables its
		/// group, disables POP, and sets a default port from the security choice: index 1 gives
		/// 465, anything else 587. Leaving SMTP auth sets 25.
		/// </summary>
		private void rdosmtp1_CheckedChanged(object sender, EventArgs e)
		{
			if (rdosmtp.Checked)
			{
				gpsmtp.Enabled = true;
				gpPop.Enabled = false;
				int val = cmbSSLTLS.SelectedIndex;
				if (val == 1)
				{
					txtSmtpPort.Text = "465";
				}
				else
				{
					txtSmtpPort.Text = "587";
				}
			}
			else
			{
				gpsmtp.Enabled = false;
				gpPop.Enabled = true;
				txtSmtpPort.Text = "25";
			}
		}

		/// <summary>
		/// Acts only while SMTP auth is selected: SSL/TLS (1) gives port 465, and STARTTLS (2) or
		/// none (0) give 587.
		/// </summary>
		private void cmbSSLTLS_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(rdosmtp.Checked)
			{
				switch (cmbSSLTLS.SelectedIndex)
				{
					case 1:
						txtSmtpPort.Text = "465";
						break;
					case 2:
						txtSmtpPort.Text = "587";
						break;
					default:
						txtSmtpPort.Text = "587";
						break;
				}
			}

		}

        /// <summary>
        /// Hidden shortcut Shift+Alt+M, active only while the mail-server panel is visible. The
        /// designer sets KeyPreview, so the form receives the key before the focused control.
        /// </summary>
        private void frmPCSetting_KeyDown(object sender, KeyEventArgs e)
        {
            if (m_iskey)
            {
                return;
            }
            if (pnMail1.Visible && e.KeyCode == Keys.M && e.Shift && e.Alt)
            {
                m_iskey = true;
                frmSmtp_Auth frm = new frmSmtp_Auth();
                // The dialog starts from m_pc's auth options and writes them back only on OK.
                // These options appear nowhere else on screen. They are saved with m_pc on apply,
                // and TestMail uses them.
                frm.IsLogin = m_pc.IsSmtpAuthLogin;
                frm.IsPlain = m_pc.IsSmtpAuthPlain;
                frm.IsCRAMMD5 = m_pc.IsSmtpAuthCramMd5;
                frm.WaitTime = m_pc.SmtpWaitTime;
                frm.TimeOut = m_pc.SmtpTimeOut;
                frm.IsAllLine = m_pc.IsAllLine;
                DialogResult res = frm.ShowDialog(this);
                if (res == DialogResult.OK)
                {
                    m_pc.IsSmtpAuthLogin = frm.IsLogin;
                    m_pc.IsSmtpAuthPlain = frm.IsPlain;
                    m_pc.IsSmtpAuthCramMd5 = frm.IsCRAMMD5;
                    m_pc.SmtpWaitTime = frm.WaitTime;
                    m_pc.SmtpTimeOut = frm.TimeOut;
                    m_pc.IsAllLine = frm.IsAllLine;
                }
                // Cleared after the modal dialog returns, so the shortcut works again.
                m_iskey = false;
            }
        }


		/// <summary>
		/// Mirror of rdosmtp1_CheckedChanged. Choosing POP before SMTP enables the POP group and
		/// sets SMTP port 25.
		/// </summary>
		private void rdopop1_CheckedChanged(object sender, EventArgs e)
		{
			if (rdopop.Checked)
			{
				gpPop.Enabled = true;
				gpsmtp.Enabled = false;
				txtSmtpPort.Text = "25";
			}
			else
			{
				gpPop.Enabled = false;
				gpsmtp.Enabled = true;
			}
		}

		private void rdoCSVPath_CheckedChanged(object sender, EventArgs e)
		{
			CsvControlEnable(rdoCSVPath.Checked);
		}

		/// <summary>
		/// 参照ボタン(ファイル保存先)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSansyou1_Click(object sender, EventArgs e)
		{
			string path = string.Empty;
			// An empty result from the folder dialog leaves the current text unchanged.
			path = FileSelectDialog(txtSaveFolder1.Text);
			if (path != string.Empty)
			{
				this.txtSaveFolder1.Text = path;
			}
		}

		/// <summary>
		/// 初期設定に戻すボタン
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDefault_Click(object sender, EventArgs e)
		{
			// Restores the default folder from m_pc.DEFAULT_SAVEPATH without touching the other
			// CSV settings.
			this.txtSaveFolder1.Text = m_pc.DEFAULT_SAVEPATH;
		}

		/// <summary>
		/// ファイルフォルダー選択
		/// </summary>
		/// <returns></returns>
		private string FileSelectDialog(string InitDir)
		{
			// The folder dialog opens at InitDir and returns the path that fnc_OpenFolder reports.
			string path = string.Empty;
			clsFolderDialog clsFolder = new clsFolderDialog();
			clsFolder.p_Title = "保存先フォルダを選択して下さい。";
			clsFolder.p_SelectedPath = InitDir;
			path = clsFolder.fnc_OpenFolder();
			return path;
		}

		/// <summary>
		/// The folder, its buttons and both time pickers follow the auto-output radio together.
		/// </summary>
		private void CsvControlEnable(bool isenable)
		{
			//保存先・参照ボタン
			txtSaveFolder1.Enabled = isenable;
			btnSansyou1.Enabled = isenable;
			btnDefault.Enabled = isenable;
			//自動保存時間
			ucBackup.Enabled = isenable;
			//保存収録データ範囲
			ucEnd.Enabled = isenable;
		}

		#endregion

		/// <summary>
		/// PC設定を変更した時、変更内容を取得
		/// </summary>
		/// <param name="pc"></param>
		/// <param name="pctarget"></param>
		/// <param name="group"></param>
		/// <param name="grouptarget"></param>
		/// <param name="mails"></param>
		/// <returns></returns>
		private string PCSettingChangeCheck(PCData pc,PCData pctarget,GroupData group,GroupData grouptarget,MailSetting[] mails)
		{
			// pc is the saved state and pctarget the new state. Each changed setting adds a line
			// "label：old → new" ending in "\r\n". An empty result means nothing changed, and
			// btnOk_Click then writes no history entry.
			string str = string.Empty;
			bool isLogCycle = false;
			if (pc.LogCycle != pctarget.LogCycle)
			{
				str += "収録データ収集周期：" + pc.LogCycle + " → " + pctarget.LogCycle + "\r\n";
				isLogCycle =true;
			}

			// Time details are compared only when the new cycle is "1日" or "1ヶ月". The cycle prefix
			// is written only if the cycle-change line above was not.
			if (pctarget.LogCycle == "1日")
			{
				if (pc.LogTime.Hour != pctarget.LogTime.Hour ||
					pc.LogTime.Minute != pctarget.LogTime.Minute)
				{
					if (!isLogCycle)
					{
						str += "収録データ収集周期 ";
						str += pctarget.LogCycle + "：";
					}
					str += pc.LogTime.Hour.ToString("00") + "時" + pc.LogTime.Minute.ToString("00") + "分 → " +
						pctarget.LogTime.Hour.ToString("00") + "時" + pctarget.LogTime.Minute.ToString("00") + "分\r\n";
				}
			}
			else if (pctarget.LogCycle == "1ヶ月")
			{
				if (pc.LogDay != pctarget.LogDay ||
					pc.LogTime.Hour != pctarget.LogTime.Hour ||
					pc.LogTime.Minute != pctarget.LogTime.Minute)
				{
					if (!isLogCycle)
					{
						str += "収録データ収集周期 ";
						str += pctarget.LogCycle + "：";
					}
					str += pc.LogDay.ToString("00") + "日" + pc.LogTime.Hour.ToString("00") + "時" + pc.LogTime.Minute.ToString("00") + "分 → " +
						pctarget.LogDay.ToString("00") + "日" + pctarget.LogTime.Hour.ToString("00") + "時" + pctarget.LogTime.Minute.ToString("00") + "分\r\n";
				}
			}

			if (pc.ClockSync != pctarget.ClockSync)
			{
				str += "時計設定：";
				if (pc.ClockSync)
				{
					str += "PCの時刻と同期 → 同期しない\r\n";
				}
				else
				{
					str += "同期しない → PCの時刻と同期\r\n";
				}
			}

			if (pc.IsWarningFlush != pctarget.IsWarningFlush)
			{
				str += "警報フラッシング：";
				if (pc.IsWarningFlush)
				{
					str += "ON → OFF\r\n";
				}
				else
				{
					str += "OFF → ON\r\n";
				}
			}

			if (pc.IsWarningMail != pctarget.IsWarningMail)
			{
				str += "警報メール：";
				if (pc.IsWarningMail)
				{
					str += "ON → OFF\r\n";
				}
				else
				{
					str += "OFF → ON\r\n";
				}
			}

			// 0 is shown as "1回", so changing from 0 to 10 gives "メール再送間隔：1回 → 10分".
			if (pc.MailInterval != pctarget.MailInterval)
			{
				str += "メール再送間隔：";
				if (pc.MailInterval == 0)
				{
					str += "1回 → " + pctarget.MailInterval.ToString() + "分\r\n";
				}
				else if (pctarget.MailInterval == 0)
				{
					str += pc.MailInterval.ToString() + "分 → 1回\r\n";
				}
				else
				{
					str += pc.MailInterval.ToString() + "分 → " + pctarget.MailInterval.ToString() + "分\r\n";
				}
			}

			if (pc.DataLoss != pctarget.DataLoss)
			{
				str += "データ欠損警報：";
				if (pc.DataLoss != 0)
				{
					str += "残り" + pc.DataLoss.ToString() + " → ";
				}
				else
				{
					str += "設定無し → ";
				}

				if (pctarget.DataLoss != 0)
				{
					str += "残り" + pctarget.DataLoss.ToString() + "\r\n";
				}
				else
				{
					str += "設定無し" + "\r\n";
				}
			}
			// When the mode changed, both sides are shown with their own detail: hours for "送信周期",
			// a HH時mm分 time for "1日". When the mode is unchanged, only the detail of the current
			// mode is compared.
			if (pc.MonitorMail != pctarget.MonitorMail)
			{
				str += "一覧画面データ メール送信：";
				str += pc.MonitorMail;
				if (pc.MonitorMail == "送信周期")
				{
					str += " " + pc.MonitorMailTime.ToString() + "時間";
				}
				else if (pc.MonitorMail == "1日")
				{
					str += " " + pc.dtMonitorMailTime.ToString("HH時mm分");
				}
				str += " → " + pctarget.MonitorMail + " ";
				if (pctarget.MonitorMail == "送信周期")
				{
					str += pctarget.MonitorMailTime.ToString() + "時間\r\n";
				}
				else if (pctarget.MonitorMail == "1日")
				{
					str += pctarget.dtMonitorMailTime.ToString("HH時mm分") + "\r\n";
				}
				else
				{
					str += "\r\n";
				}
			}
			else
			{
				if (pctarget.MonitorMail == "送信周期")
				{
					if (pc.MonitorMailTime != pctarget.MonitorMailTime)
					{
						str += "一覧画面データ メール送信 送信周期：";
						str += pc.MonitorMailTime.ToString() + "時間 → " + pctarget.MonitorMailTime.ToString() + "時間\r\n";
					}
				}
				else if (pctarget.MonitorMail == "1日")
				{
					if (pc.dtMonitorMailTime.Hour != pctarget.dtMonitorMailTime.Hour ||
						pc.dtMonitorMailTime.Minute != pctarget.dtMonitorMailTime.Minute)
					{
						str += "一覧画面データ メール送信 1日：";
						str += pc.dtMonitorMailTime.ToString("HH時mm分") + " → " +
							pctarget.dtMonitorMailTime.ToString("HH時mm分") + "\r\n";
					}
				}
			}


			// Receivers are matched by ID. Rows deleted with Delete() are left out by Select, so
			// each receiver removed in this session yields a "設定データ削除" line.
			for (int i = 0; i < pc.TbRcv.Rows.Count; i++)
			{
				dsLogData.受信器設定Row[] rows = (dsLogData.受信器設定Row[])pctarget.TbRcv.Select("受信器ID = '" + pc.TbRcv[i].受信器ID + "'");
				if (rows.Length <= 0)
				{
					str += "受信器ID：" + pc.TbRcv[i].受信器ID.ToString("X").PadRight(8) + "　受信器名称：" + pc.TbRcv[i].受信器名称 + " 設定データ削除\r\n";
					continue;
				}
				if (rows[0].受信器名称 != pc.TbRcv[i].受信器名称)
				{
					str += "受信器ID:" + pc.TbRcv[i].受信器ID.ToString("X") + " 名称変更：" + pc.TbRcv[i].受信器名称 + " → " + rows[0].受信器名称 + "\r\n";
				}
			}

			if (group.GroupName1 != grouptarget.GroupName1)
			{
				str += "グループ1名称変更:" + group.GroupName1 + " → " + grouptarget.GroupName1 + "\r\n";
			}
			if (group.GroupName2 != grouptarget.GroupName2)
			{
				str += "グループ2名称変更:" + group.GroupName2 + " → " + grouptarget.GroupName2 + "\r\n";
			}
			if (group.GroupName3 != grouptarget.GroupName3)
			{
				str += "グループ3名称変更:" + group.GroupName3 + " → " + grouptarget.GroupName3 + "\r\n";
			}
			if (group.GroupName4 != grouptarget.GroupName4)
			{
				str += "グループ4名称変更:" + group.GroupName4 + " → " + grouptarget.GroupName4 + "\r\n";
			}
			if (group.GroupName5 != grouptarget.GroupName5)
			{
				str += "グループ5名称変更:" + group.GroupName5 + " → " + grouptarget.GroupName5 + "\r\n";
			}
			if (group.GroupName6 != grouptarget.GroupName6)
			{
				str += "グループ6名称変更:" + group.GroupName6 + " → " + grouptarget.GroupName6 + "\r\n";
			}

			// Transmitters are matched the same way. Group numbers are shown as names through
			// p_MenuForm.GetGroupName.
			for (int i = 0; i < pc.TbTrn.Rows.Count; i++)
			{
				//受信テーブルに存在しているかチェック
				dsLogData.送信器設定Row[] rows = (dsLogData.送信器設定Row[])pctarget.TbTrn.Select("送信器ID = '" + pc.TbTrn[i].送信器ID + "'");

				if (rows.Length <= 0)
				{
					str += "送信器ID："
						+ pc.TbTrn[i].送信器ID.ToString("X").PadRight(8)
						+ "　送信器名称：" + pc.TbTrn[i].送信器名称 + " 設定データ削除\r\n";
					continue;
				}
				if (pc.TbTrn[i].送信器名称 != rows[0].送信器名称)
				{
					str += "送信器ID:" + pc.TbTrn[i].送信器ID.ToString("X") + " 名称変更："
						+ pc.TbTrn[i].送信器名称 + " → " + rows[0].送信器名称 + "\r\n";
				}
				if (pc.TbTrn[i].グループ番号 != rows[0].グループ番号)
				{
					str += "送信器ID:" + pc.TbTrn[i].送信器ID.ToString("X") + " グループ変更：";
					byte[] val = { pc.TbTrn[i].グループ番号, rows[0].グループ番号 };
					for (int j = 0; j < 2; j++)
					{
						str += this.p_MenuForm.GetGroupName(val[j]);
						if (j == 0)
						{
							str += " → ";
						}
						else
						{
							str += "\r\n";
						}
					}
				}
			}

			// A switch between automatic and manual is reported once. A port change is reported
			// only when both sides use a manual port.
			if (pc.AutoPort != pctarget.AutoPort)
			{
				str += "USB設定：";
				if(pc.AutoPort)
				{
					str += "USB自動設定 → USB手動設定 ポート" + pctarget.SerialPort + "\r\n";
				}
				else
				{
					str += "USB手動設定 → USB自動設定\r\n";
				}
			}
			else
			{
				if (!pc.AutoPort)
				{
					if (pc.SerialPort != pctarget.SerialPort)
					{
						str += "USB設定：";
						str += "ポート" + pc.SerialPort + " → ポート" + pctarget.SerialPort + "\r\n";
					}
				}
			}

			if (pc.SmtpServer != pctarget.SmtpServer)
			{
				str += "SMTPサーバー：";
				str += pc.SmtpServer + " → " + pctarget.SmtpServer + "\r\n";
			}

			if (pc.SmtpPort != pctarget.SmtpPort)
			{
				str += "SMTPポート番号：";
				str += pc.SmtpPort.ToString() + " → " + pctarget.SmtpPort.ToString() + "\r\n";

			}
			if (pc.FromAddress != pctarget.FromAddress)
			{
				str += "電子メールアドレス：";
				str += pc.FromAddress.ToString() + " → " + pctarget.FromAddress.ToString() + "\r\n";
			}

			if (pc.SmtpEnable != pctarget.SmtpEnable)
			{
				str += "SMTP送信時認証：";
				if (pc.SmtpEnable)
				{
					str += "有効 → 無効\r\n";
				}
				else
				{
					str += "無効 → 有効\r\n";
				}
			}

			if (pc.SmtpUserName != pctarget.SmtpUserName)
			{
				str += "SMTP送信時認証 ユーザーID：";
				str += pc.SmtpUserName.ToString() + " → " + pctarget.SmtpUserName.ToString() + "\r\n";
			}
			// Passwords are masked, so the history records only that one changed, never its value.
			if (pc.SmtpPassward != pctarget.SmtpPassward)
			{
				str += "SMTP送信時認証 パスワード：";
				str += "************** → **************\r\n";
			}
			if (pc.PopbeforeSmtp != pctarget.PopbeforeSmtp)
			{
				str += "POP before SMTP設定：";
				if (pc.PopbeforeSmtp)
				{
					str += "有効 → 無効\r\n";
				}
				else
				{
					str += "無効 → 有効\r\n";
				}
			}

			if (pc.PopServer != pctarget.PopServer)
			{
				str += "POPサーバー：";
				str += pc.PopServer + " → " + pctarget.PopServer + "\r\n";
			}
			if (pc.PopPort != pctarget.PopPort)
			{
				str += "POPポート番号：";
				str += pc.PopPort.ToString() + " → " + pctarget.PopPort.ToString() + "\r\n";
			}
			if (pc.PopUserID != pctarget.PopUserID)
			{
				str += "POPユーザーID：";
				str += pc.PopUserID + " → " + pctarget.PopUserID + "\r\n";
			}
			if (pc.PopPassword != pctarget.PopPassword)
			{
				str += "POPパスワード:";
				str += "************** → **************\r\n";
			}
			// Compares pc.Mails and the mails array by destination index. Both must hold at least
			// as many entries as the array being looped over. Group labels use m_group's current
			// names.
			MailSetting[] oldmail = pc.Mails;
			MailSetting[] newmail = mails;
			for (int i = 0; i < newmail.Length; i++)
			{
				if (newmail[i].IsSendAddress != oldmail[i].IsSendAddress)
				{
					str += "送信先" + (i + 1).ToString() + "：";
                    if (newmail[i].IsSendAddress)
					{
						str += "有効 → 無効\r\n";
					}
					else
					{
						str += "無効 → 有効\r\n";
					}
				}
				if (newmail[i].SendAddress != oldmail[i].SendAddress)
				{
					str += "送信先" + (i + 1).ToString() + "： ";
					str += newmail[i].SendAddress + " → " + oldmail[i].SendAddress + "\r\n";
				}
				if (newmail[i].IsGroup1 != oldmail[i].IsGroup1)
				{
					str += "送信先" + (i + 1).ToString() + "： グループ番号1 " + m_group.GroupName1;
					if (newmail[i].IsGroup1)
					{
						str += " 有効 → 無効\r\n";
					}
					else
					{
						str += " 無効 → 有効\r\n";
					}
				}
				if (newmail[i].IsGroup2 != oldmail[i].IsGroup2)
				{
					str += "送信先" + (i + 1).ToString() + "： グループ番号2 " + m_group.GroupName2;
					if (newmail[i].IsGroup2)
					{
						str += " 有効 → 無効\r\n";
					}
					else
					{
						str += " 無効 → 有効\r\n";
					}
				}
				if (newmail[i].IsGroup3 != oldmail[i].IsGroup3)
				{
					str += "送信先" + (i + 1).ToString() + "： グループ番号3 " + m_group.GroupName3;
					if (newmail[i].IsGroup3)
					{
						str += " 有効 → 無効\r\n";
					}
					else
					{
						str += " 無効 → 有効\r\n";
					}
				}
				if (newmail[i].IsGroup4 != oldmail[i].IsGroup4)
				{
					str += "送信先" + (i + 1).ToString() + "： グループ番号4 " + m_group.GroupName4;
					if (newmail[i].IsGroup4)
					{
						str += " 有効 → 無効\r\n";
					}
					else
					{
						str += " 無効 → 有効\r\n";
					}
				}
				if (newmail[i].IsGroup5 != oldmail[i].IsGroup5)
				{
					str += "送信先" + (i + 1).ToString() + "： グループ番号5 " + m_group.GroupName5;
					if (newmail[i].IsGroup5)
					{
						str += " 有効 → 無効\r\n";
					}
					else
					{
						str += " 無効 → 有効\r\n";
					}
				}
				if (newmail[i].IsGroup6 != oldmail[i].IsGroup6)
				{
					str += "送信先" + (i + 1).ToString() + "： グループ番号6 " + m_group.GroupName6;
					if (newmail[i].IsGroup6)
					{
						str += " 有効 → 無効\r\n";
					}
					else
					{
						str += " 無効 → 有効\r\n";
					}
				}
				if (newmail[i].IsLossLogDataMail != oldmail[i].IsLossLogDataMail)
				{
					str += "送信先" + (i + 1).ToString() + "： 収録データ欠損時 ";
					if (newmail[i].IsLossLogDataMail)
					{
						str += "有効 → 無効\r\n";
					}
					else
					{
						str += "無効 → 有効\r\n";
					}
				}
			}
			if (pc.IsCSVAuto != pctarget.IsCSVAuto)
			{
				str += "CSVファイル自動出力設定：";
				if (pc.IsCSVAuto)
				{
					str += "有効 → 無効\r\n";
				}
				else
				{
					str += "無効 → 有効\r\n";
				}
			}

			if (pc.CsvAutoPath != pctarget.CsvAutoPath)
			{
				str += "CSVファイル自動出力設定 保存先フォルダ:";
				str += pc.CsvAutoPath + " → " +pctarget.CsvAutoPath + "\r\n";
			}
			
			// Only hour and minute are compared, because the stored times carry whatever date they
			// were parsed on.
			if (pc.CSVAutoSaveTime.Hour != pctarget.CSVAutoSaveTime.Hour
				|| pc.CSVAutoSaveTime.Minute != pctarget.CSVAutoSaveTime.Minute)
			{
				str += "CSVファイル自動出力設定 自動保存時間:";
				str += pc.CSVAutoSaveTime.Hour.ToString("00") + "時" 
					+ pc.CSVAutoSaveTime.Minute.ToString("00") + "分 → " 
					+ pctarget.CSVAutoSaveTime.Hour.ToString("00") + "時" 
					+ pctarget.CSVAutoSaveTime.Minute.ToString("00") + "分\r\n";
			}

			if (pc.dtCSVEnd.Hour != pctarget.dtCSVEnd.Hour
				|| pc.dtCSVEnd.Minute != pctarget.dtCSVEnd.Minute)
			{
				str += "CSVファイル自動出力設定 保存収録データ範囲:";
				str += pc.dtCSVEnd.Hour.ToString("00") + "時" 
					+ pc.dtCSVEnd.Minute.ToString("00") + "分 → " 
					+ pctarget.dtCSVEnd.Hour.ToString("00") + "時" 
					+ pctarget.dtCSVEnd.Minute.ToString("00") + "分\r\n";
			}
			return str;
		}

		private void btnTestMail_Click(object sender, EventArgs e)
		{
			TestMail();
		}

		/// <summary>
		/// Builds a temporary PCData from the current, unsaved controls plus m_pc's hidden auth
		/// options, so the server settings can be tested before apply. Nothing is written to m_pc.
		/// </summary>
		private void TestMail()
		{
			PCData pc = new PCData();
			string from = this.txtFromAddress.Text;
			string honmon = "このメールはテストメールです。";
			ArrayList tos = new ArrayList();
			ucSendAddress[] uc = new ucSendAddress[]{this.ucSendAddress1,
														this.ucSendAddress2,
														this.ucSendAddress3,
														this.ucSendAddress4,
														this.ucSendAddress5};
			// The form is disabled and a topmost wait form is shown. The finally block re-enables
			// the form on every path.
			this.Enabled = false;
			frmWaitForm frm = new frmWaitForm();
			frm.Message = "メール送信中";
			frm.ProgressNum = 4;
			frm.TopMost = true;
			frm.Show(this);
			try
			{
				pc.SmtpServer = this.pSmtpServer;
				pc.SmtpPort = Convert.ToInt32(this.txtSmtpPort.Text);
				pc.SmtpEnable = this.pSmtpEnable;
				pc.SSLTSL = this.pSSLTSL;
				pc.IsSmtpAuthLogin = m_pc.IsSmtpAuthLogin;
				pc.IsSmtpAuthPlain = m_pc.IsSmtpAuthPlain;
				pc.IsSmtpAuthCramMd5 = m_pc.IsSmtpAuthCramMd5;
				pc.SmtpUserName = this.pSmtpUserName;
				pc.SmtpPassward = this.pSmtpPass;
				pc.SmtpWaitTime = m_pc.SmtpWaitTime;
				pc.SmtpTimeOut = m_pc.SmtpTimeOut;
				pc.IsAllLine = m_pc.IsAllLine;
				pc.PopServer = this.pPopServer;
				pc.PopPort = this.pPopPortNo;
				pc.PopbeforeSmtp = this.pPopbeforeSmtp;
				pc.PopUserID = this.pPopUserID;
				pc.PopPassword = this.pPopPassword;

				string sentList = string.Empty;
				string badList = string.Empty;
				string msg = string.Empty;
				string strerr = string.Empty;
				bool isalltrue = false;
				//電子メールアドレスの正規表現での書式チェック
				Match m;
				string strRegex = @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";
				Regex re = new Regex(strRegex);
				m = re.Match(from);
				// An invalid sender address closes the wait form, shows a message and returns
				// without sending anything.
				if (!m.Success)
				{
					if(frm.Visible)
					{
						frm.Close();
						frm.Dispose();
					}
					m_msg.MessageShowDefault1(this, "送信元電子メールアドレスが正しくありません。", "電子メールアドレス", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				// Each enabled destination is checked with the same pattern. Valid addresses go to
				// tos and their numbers to sentList, so valid destinations 1 and 3 give "送信先1、3".
				// Failures are listed in badList in the same format.
				for (int i = 0; i < uc.Length; i++)
				{
					if (uc[i].chkEnable.Checked)
					{
						// isalltrue records that at least one recipient was enabled, even if its
						// address then failed the check. Invalid addresses are listed in badList and
						// are not sent to.
						isalltrue = true;
						m = re.Match(uc[i].txtaddress.Text);
						if (m.Success)
						{
							tos.Add(uc[i].txtaddress.Text);
							if (sentList == string.Empty)
							{
								sentList += "送信先" + (i + 1).ToString();
							}
							else
							{
								sentList += "、" + (i + 1).ToString();
							}
						}
						else
						{
							if (badList == string.Empty)
							{
								badList += "送信先" + (i + 1).ToString();
							}
							else
							{
								badList += "、" + (i + 1).ToString();
							}
						}
					}
				}
				// One send covers all valid recipients. With none it is skipped and msg stays
				// empty.
				if (tos.Count > 0)
				{
					string[] tos1 = (string[])tos.ToArray(typeof(string));
					msg = p_MenuForm.SendMailData(pc, from, tos1, "ワイヤレスウォッチャテストメール", honmon, ref strerr);
				}
				// The wait form closes before any result message, so the messages are not hidden
				// behind it.
				if(frm.Visible)
				{
					frm.Close();
					frm.Dispose();
				}
				if (!isalltrue)
				{
					m_msg.MessageShowDefault1(this, "送信先が選択されていません。\r\n送信先を選択してテストメール一斉送信を行って下さい。",
						"電子メールアドレス", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				if (badList != string.Empty)
				{
					m_msg.MessageShowDefault1(this, badList + "の電子メールアドレスが正しくありません。", "電子メールアドレス", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				// An empty msg counts as success. Any text left in strerr is still written to the
				// debug log.
				if (msg == string.Empty)
				{
					if (sentList != string.Empty)
					{
						m_msg.MessageShowDefault1(this, sentList + "へテストメールを送信しました。", "電子メールアドレス", MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
					if (strerr != string.Empty)
					{
						m_debug.DebugLog("btnTestMail_Click", strerr, false);
					}
				}
				else
				{
					m_msg.MessageShowDefault1(this, "テストメールの送信に失敗しました。\r\n\r\n" + msg, "テストメール一斉送信",
						MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
			}
			catch (Exception ex)
			{
				// Any exception closes the wait form, logs the error and shows a generic failure
				// message.
				if(frm.Visible)
				{
					frm.Close();
					frm.Dispose();
				}
				m_debug.DebugLog("btnTestMail_Click", ex);
				m_msg.MessageShowDefault1(this, "テストメールの送信に失敗しました。", "テストメール一斉送信",
					MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			finally
			{
				this.Enabled = true;
			}
		}
	}
}
