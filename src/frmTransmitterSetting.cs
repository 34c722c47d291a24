namespace AnalysisMD
{
    using Microsoft.VisualBasic;
    using AnalysisMD.clsCom;
    using AnalysisMD.clsData;
    using AnalysisMD.ctl;
    using AnalysisMD.ds;
    using AnalysisMD.Properties;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Diagnostics;
    using System.Drawing;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using AnalysisMD.uc;

    /// <summary>
    /// Members used here but not declared in the class, such as m_msg, p_Com, m_com, m_data,
    /// m_debug and p_MenuForm, are inherited from ChildForm. Load reads ReadNod, SetControl reads
    /// Group and PC, and the write path logs through User, so those properties need values before
    /// the form is shown. TerminalLevel only sizes the progress bar in FlagWait.
    /// </summary>
    public class frmTransmitterSetting : AnalysisMD.ctl.ChildForm
    {
        /// <summary>
        /// Bit weights of the weekly alarm-watch mask, from Sunday in bit 0 to Saturday in bit 6.
        /// SetControl tests exactly these values, SetTransmitter adds them, and
        /// WarningWatchChangeCheck is called once with each, so a mask of 0x41 means Sunday and
        /// Saturday only.
        /// </summary>
        private const int SUNDAY = 1;
        private const int MONDAY = 2;
        private const int TUESDAY = 4;
        private const int WEDNESDAY = 8;
        private const int THURSDAY = 0x10;
        private const int FRIDAY = 0x20;
        private const int SATURDAY = 0x40;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox3;
        private AnalysisMD.ctl.ExComboBox cmbSyuroku;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label17;
        private AnalysisMD.ctl.ExComboBox cmbSampling;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnWrite;
        public System.Windows.Forms.Label lblGroup;
        private ucCH ucCH1;
        private AnalysisMD.uc.ucTransmitterCheck ucTransmitterCheck1;
        public System.Windows.Forms.Label lblName;
        public System.Windows.Forms.Label lblID;
        private System.Windows.Forms.ProgressBar progSetting;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.CheckBox chkSunday;
        private System.Windows.Forms.CheckBox chkMonday;
        private System.Windows.Forms.CheckBox chkTuesday;
        private System.Windows.Forms.CheckBox chkSaturday;
        private System.Windows.Forms.CheckBox chkWednesday;
        private System.Windows.Forms.CheckBox chkFriday;
        private System.Windows.Forms.CheckBox chkThursday;
        private System.Windows.Forms.Button btnnowatch;
        private System.Windows.Forms.Button btneveryday;
        private System.Windows.Forms.DateTimePicker dtKansiEnd;
        private System.Windows.Forms.DateTimePicker dtKansiStart;
        private System.Windows.Forms.Label label23;
        private AnalysisMD.uc.ucTransmitterCheck ucTransmitterCheck3;
        private System.Windows.Forms.Panel pnSetting;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabCH1;
        private System.Windows.Forms.TabPage tabCH2;
        private ucCH ucCH2;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Panel pnCH1;
        private System.Windows.Forms.Panel pnCH2;
        private System.Windows.Forms.Panel pnWarning;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.Panel pnLog;
        private System.Windows.Forms.Panel pnALL;
        private System.Windows.Forms.GroupBox gpWarningWeek;
        private System.Windows.Forms.GroupBox gpWarningMonitor;
        private System.Windows.Forms.DataGridView dgvSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn colItem;
        private AnalysisMD.ctl.ExComboBox cmbKeyLock;
        private System.Windows.Forms.Label lblKeyLock;
        private System.Windows.Forms.RadioButton rdoWatchAlways;
        private System.Windows.Forms.RadioButton rdoPeriod;
        private System.Windows.Forms.Panel pnPeriod;
        private System.Windows.Forms.RadioButton rdoOutWarning;
        private System.Windows.Forms.RadioButton rdoTerminalBlock;
        private System.Windows.Forms.GroupBox gpOutWrning;
        private ExLabel lblTimeOut;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.GroupBox gpConversion;
        public System.Windows.Forms.Label lblPreheat;
        private AnalysisMD.ctl.ExComboBox cmbPreheat;
        public System.Windows.Forms.Panel pnScaling2;
        public NumTextBox txtB;
        public System.Windows.Forms.Label label9;
        public NumTextBox txtA;
        public System.Windows.Forms.Label label11;
        public System.Windows.Forms.Panel pnZeroSpan;
        public System.Windows.Forms.Label label3;
        public NumTextBox txty2;
        public System.Windows.Forms.Label lblspanunit;
        public NumTextBox txtx2;
        public System.Windows.Forms.Label label20;
        public NumTextBox txty1;
        public System.Windows.Forms.Label lblzerounit;
        public NumTextBox txtx1;
        private AnalysisMD.ctl.ExComboBox cmbScalingDecimal;
        public System.Windows.Forms.Label label5;
        private ExTextBox txtScalingUnit;
        public System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox chkLowLimit;
        private System.Windows.Forms.TabPage tabScaling;
        private System.Windows.Forms.Panel pnScaling;
        private System.Windows.Forms.GroupBox gpScalingDirect;
        private System.Windows.Forms.CheckBox chkScaling;
        private System.Windows.Forms.GroupBox gpScaling;
        public System.Windows.Forms.Label lblScalingUnit1;
        public System.Windows.Forms.Label lblScalingUnit2;
        public System.Windows.Forms.Label label8;
        public System.Windows.Forms.Label label10;
        public System.Windows.Forms.Label label12;
        public System.Windows.Forms.Label label6;
        public System.Windows.Forms.Label label7;
        public ExNumLabel lblSpan;
        public ExNumLabel lblZero;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.Label label15;
        public System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox chkDirect;
        private GroupData m_group;
        /// <summary>
        /// Set after a completed read, after a write that passed FlagWait, or after a test-mode
        /// pass. FormClosing turns it into DialogResult.OK, otherwise the dialog returns Cancel.
        /// The owner can read or set it through p_isTreeupdate.
        /// </summary>
        private bool m_isTreeupdate;
        private PCData m_PC;
        /// <summary>
        /// Flag set held by the form and exposed through TotalFlag. TransmitterSettingRead does not
        /// start while its IsSetCollect is true. FlagWait and the write path instead poll the
        /// TotalFlag of the transmitter object they are given.
        /// </summary>
        private TotalFlag m_totalflag = new TotalFlag();
        private UserData m_user;
        /// <summary>
        /// Terminal level passed in through TerminalLevel. FlagWait maps values 1 to 7 to the
        /// progress bar's maximum in seconds and uses 3 for any other value.
        /// </summary>
        private int m_terminallevel;
        /// <summary>
        /// Transmitter being edited. Load replaces this initial instance with the tree node's
        /// transmitter, TransmitterDataRead fills it from the device, SetControl copies it into the
        /// controls, and SetTransmitter copies the controls back before writing.
        /// </summary>
        private TransmitterData m_transmitter = new TransmitterData();
        /// <summary>
        /// Tree node the form was opened for. Load takes its Transmitter and passes the node to
        /// p_MenuForm.RootVersionCheck, and every Read button click passes it again.
        /// </summary>
        private ExTreeNode m_readnod = new ExTreeNode();
        private string m_chkusername = string.Empty;
        private string m_chkupassward = string.Empty;
        /// <summary>
        /// Gate for FormClosing: while it is false, every close request is cancelled. It becomes
        /// true only through the Cancel button once its caption reads ツリーに戻る, or through the
        /// IsCloseForm setter.
        /// </summary>
        private bool m_closeform;
        /// <summary>
        /// Result of RootVersionCheck. At 2 or more, SetControl shows the key lock, accumulation
        /// and rate-count controls, SetTransmitter writes them, and the change log compares them.
        /// </summary>
        private int m_RootVersion;
        /// <summary>
        /// Cancel request polled by ComWait, FlagWait and the loops that wait before a read or
        /// write. The Cancel button and FormClosing set it, and ComStatus(CANCEL) clears it again
        /// so a later Read can run.
        /// </summary>
        private bool m_cancel = false;
        /// <summary>
        /// Sampling text as last loaded by SetControl or last written. SamplingCheck compares the
        /// combo box with it to choose between the sampling-change prompt and the plain
        /// confirmation prompt.
        /// </summary>
        private string m_initsmapling = string.Empty;
        /// <summary>
        /// Status codes passed to ComStatus. Each value matches one case there; 0 or any other
        /// value blanks the status label.
        /// </summary>
        private const int COMMUNICATION = 1;
        private const int COMTIMEOUT = 2;
        private const int WAIT = 3;
        private const int READ = 4;
        private const int WRITE = 5;
        private const int COMERROR = 6;
        private const int CANCEL = 7;
        /// <summary>
        /// True after a write timed out in FlagWait. While it is set, the next write keeps
        /// m_backTransmitter instead of cloning again, so the change log still compares against the
        /// settings as they were before the failed attempt. A successful read or write clears it.
        /// </summary>
        private bool m_iswritetimeout = false;
        /// <summary>
        /// Snapshot of m_transmitter taken just before SetTransmitter overwrites it.
        /// TransmitterSettingChangeCheck uses it as the before side of the change log.
        /// </summary>
        private TransmitterData m_backTransmitter = new TransmitterData();
        /// <summary>
        /// Transmitter ID captured at Load. After a read, a device reply whose ID differs from it
        /// is not accepted: the ID is restored and the status shows a timeout.
        /// </summary>
        private int m_backTransmitterID;
        /// <summary>
        /// Last accepted two-point scaling pair, voltage x against scaled value y. SetControl seeds
        /// these fields. ZeroSpanCulc updates them when a new pair gives a non-zero coefficient A,
        /// and writes them back into the text boxes when the pair would give zero.
        /// </summary>
        private decimal x1;
        private decimal x2;
        private decimal y1;
        private decimal y2;

        public frmTransmitterSetting()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs before the first read. It moves the five setting panels from the tab pages into
        /// pnSetting and hides tabControl1, so dgvSelect becomes the only page switcher. It also
        /// points the shared message and communication objects at this form with IsMessageType off;
        /// FormClosing restores both.
        /// </summary>
        private void frmTransmitterSetting_Load(object sender, EventArgs e)
        {
            base.m_msg.p_Ownerform = this;
            base.p_Com.p_owner = this;
            base.p_Com.IsMessageType = false;
            Panel[] panelArray = new Panel[] { this.pnLog, this.pnScaling, this.pnCH1, this.pnCH2, this.pnWarning };
            for (int i = 0; i < panelArray.Length; i++)
            {
                panelArray[i].Parent = this.pnSetting;
                panelArray[i].Visible = false;
            }
            // Only the basic-settings panel, index 0, starts visible, matching dgvSelect row 0.
            panelArray[0].Visible = true;
            this.tabControl1.Visible = false;
            this.dgvSelect.ColumnHeadersVisible = false;
            // Row order must stay in step with the switch in dgvSelect_SelectionChanged: 0 basic,
            // 1 scaling, 2 CH1, 3 CH2, 4 other settings.
            this.dgvSelect.Rows.Add(new object[] { "基本設定" });
            this.dgvSelect.Rows.Add(new object[] { "スケーリング設定" });
            this.dgvSelect.Rows.Add(new object[] { "CH1" });
            this.dgvSelect.Rows.Add(new object[] { "CH2" });
            this.dgvSelect.Rows.Add(new object[] { "その他設定" });
            // The scaling row stays hidden unless SetControl finds a scaled channel on a type 5 or
            // 0x15 transmitter.
            this.dgvSelect.Rows[1].Visible = false;
            // Index 0 is not a named status, so this call blanks lblStatus and sets its background
            // to white.
            this.ComStatus(0);
            this.m_RootVersion = this.p_MenuForm.RootVersionCheck(this.m_readnod);
            // Stores the node's ID before any device read can change m_transmitter.ID.
            // TransmitterSettingRead compares the reply against this value.
            this.m_backTransmitterID = this.m_readnod.Transmitter.ID;
            this.m_transmitter = this.m_readnod.Transmitter;
            base.m_msg.p_Ownerform = this;
        }

        /// <summary>
        /// The first read starts in Shown rather than in Load, so the form is already on screen
        /// while the status label and progress bar update during the wait loops.
        /// </summary>
        private void frmTransmitterSetting_Shown(object sender, EventArgs e)
        {
            this.TransmitterSettingRead();
        }

        /// <summary>
        /// Closing is refused until m_closeform is set. Once closing is allowed, m_cancel stops any
        /// wait loop still running, and the communication object goes back to the menu form with
        /// IsMessageType on. The dialog result then reports whether the tree needs refreshing.
        /// </summary>
        private void frmTransmitterSetting_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.m_closeform)
            {
                e.Cancel = true;
                return;
            }
            this.m_cancel = true;
            base.p_Com.p_owner = this.p_MenuForm;
            base.p_Com.IsMessageType = true;
            if (this.m_isTreeupdate)
            {
                base.DialogResult = DialogResult.OK;
                return;
            }
            base.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// The time-window pickers can be edited only when 24-hour watching is off. rdoPeriod's
        /// handler does nothing, so this handler alone enables and disables pnPeriod.
        /// </summary>
        private void rdoWatchAlways_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdoWatchAlways.Checked)
            {
                this.pnPeriod.Enabled = false;
                return;
            }
            this.pnPeriod.Enabled = true;
        }

        private void rdoPeriod_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Re-reads the device settings, then refreshes m_RootVersion from the tree node.
        /// SetControl has already run inside the read with the earlier value, so the refreshed
        /// value takes effect in later writes, change logs and reads.
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            this.TransmitterSettingRead();
            this.m_RootVersion = this.p_MenuForm.RootVersionCheck(this.m_readnod);
        }

        private void btnWrite_Click(object sender, EventArgs e)
        {
            this.TransmitterSettingWrite();
        }

        /// <summary>
        /// Sets m_cancel so the current wait loop exits on its next pass, and keeps the button
        /// disabled while the request is made. If the caption already reads ツリーに戻る, which happens
        /// after a finished, failed or cancelled exchange, the click also allows the close and
        /// performs it.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.m_cancel = true;
            this.btnCancel.Enabled = false;
            // When the communication object reports version 2, the device-side trigger is
            // cancelled as well, inside the menu form's monitor like the other communication calls
            // in this form.
            if (base.m_com.Version == 2)
            {
                this.p_MenuForm.ThreadingMonitorEnter();
                try
                {
                    base.m_com.CancelTrigger(3);
                }
                finally
                {
                    this.p_MenuForm.ThreadingMonitorExit();
                }
            }
            if (this.btnCancel.Text == "ツリーに戻る")
            {
                this.m_closeform = true;
                base.Close();
            }
            this.btnCancel.Enabled = true;
        }

        /// <summary>
        /// Checks all seven weekday boxes; btnnowatch clears the same seven. Neither button changes
        /// the watch time or the watch mode.
        /// </summary>
        private void btneveryday_Click(object sender, EventArgs e)
        {
            this.chkSunday.Checked = true;
            this.chkMonday.Checked = true;
            this.chkTuesday.Checked = true;
            this.chkWednesday.Checked = true;
            this.chkThursday.Checked = true;
            this.chkFriday.Checked = true;
            this.chkSaturday.Checked = true;
        }

        private void btnnowatch_Click(object sender, EventArgs e)
        {
            this.chkSunday.Checked = false;
            this.chkMonday.Checked = false;
            this.chkTuesday.Checked = false;
            this.chkWednesday.Checked = false;
            this.chkThursday.Checked = false;
            this.chkFriday.Checked = false;
            this.chkSaturday.Checked = false;
        }

        private void lstSelect_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            if (e.Item.Selected)
            {
                e.Graphics.FillRectangle(Brushes.Pink, e.Bounds);
            }
            else
            {
                e.Graphics.FillRectangle(Brushes.LightBlue, e.Bounds);
            }
            e.DrawText();
        }

        /// <summary>
        /// Before a character reaches the scaling unit box, this rejects a typed comma and any
        /// character for which IsShiftJis returns true, meaning it does not survive a Shift_JIS
        /// round trip.
        /// </summary>
        private void txtScalingUnit_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ',')
            {
                e.Handled = true;
                return;
            }
            if (this.IsShiftJis(e.KeyChar.ToString()))
            {
                e.Handled = true;
            }
        }

        private void chkScaling_CheckedChanged(object sender, EventArgs e)
        {
            this.ScalingSelect();
        }

        /// <summary>
        /// Applies a new number of scaled decimals (the list offers 0 to 3) to every box that holds
        /// scaled values. The ranges are narrowed first, so the current y values are clamped before
        /// being rounded to the new length. ZeroSpanCulc then recomputes A and B, and
        /// AlarmMaxMinSetting derives CH2's alarm limits before those boxes are reformatted.
        /// </summary>
        private void cmbScalingDecimal_SelectedIndexChanged(object sender, EventArgs e)
        {
            int decimals = Convert.ToInt32(this.cmbScalingDecimal.Text);
            // A decimal count of 0 turns off decimal entry in the y boxes and in CH2's six alarm
            // boxes; any other count turns it on.
            if (this.cmbScalingDecimal.Text == "0")
            {
                this.txty1.pDecimal = false;
                this.txty2.pDecimal = false;
                this.ucCH2.txtHiHi.pDecimal = false;
                this.ucCH2.txtHi.pDecimal = false;
                this.ucCH2.txtLow.pDecimal = false;
                this.ucCH2.txtLowLow.pDecimal = false;
                this.ucCH2.txtUpDev.pDecimal = false;
                this.ucCH2.txtDownDev.pDecimal = false;
            }
            else
            {
                this.txty1.pDecimal = true;
                this.txty2.pDecimal = true;
                this.ucCH2.txtHiHi.pDecimal = true;
                this.ucCH2.txtHi.pDecimal = true;
                this.ucCH2.txtLow.pDecimal = true;
                this.ucCH2.txtLowLow.pDecimal = true;
                this.ucCH2.txtUpDev.pDecimal = true;
                this.ucCH2.txtDownDev.pDecimal = true;
            }
            clsCulc culc = new clsCulc();
            this.ScalingMaxMinSsetting(decimals);
            this.txty1.pDecimalLength = decimals;
            this.txty1.Text = culc.ToRoundUp(Convert.ToDouble(this.txty1.Text.ToString()), decimals).ToString();
            this.txty1.FormatPrepares();
            this.txty2.pDecimalLength = decimals;
            this.txty2.Text = culc.ToRoundUp(Convert.ToDouble(this.txty2.Text.ToString()), decimals).ToString();
            this.txty2.FormatPrepares();
            // Coefficients carry one extra digit: with 2 scaled decimals the A and B labels show
            // 3. ZeroSpanCulc rounds A and B to the same decimals + 1.
            this.lblSpan.pDecimalLength = decimals + 1;
            this.lblSpan.FormatPrepares();
            this.lblZero.pDecimalLength = decimals + 1;
            this.lblZero.FormatPrepares();
            this.ZeroSpanCulc();
            // Called explicitly because ZeroSpanCulc only refreshes the alarm limits when the new
            // coefficient A is non-zero.
            this.AlarmMaxMinSetting();
            this.ucCH2.txtHiHi.pDecimalLength = decimals;
            this.ucCH2.txtHiHi.FormatPrepares();
            this.ucCH2.txtHi.pDecimalLength = decimals;
            this.ucCH2.txtHi.FormatPrepares();
            this.ucCH2.txtLow.pDecimalLength = decimals;
            this.ucCH2.txtLow.FormatPrepares();
            this.ucCH2.txtLowLow.pDecimalLength = decimals;
            this.ucCH2.txtLowLow.FormatPrepares();
            this.ucCH2.txtUpDev.pDecimalLength = decimals;
            this.ucCH2.txtUpDev.FormatPrepares();
            this.ucCH2.txtDownDev.pDecimalLength = decimals;
            this.ucCH2.txtDownDev.FormatPrepares();
        }

        /// <summary>
        /// Runs when focus leaves the first voltage box. If both voltages are equal, the second one
        /// moves by 0.001, downward when it already sits at or above its maximum: 9.999 and 9.999
        /// become 9.999 and 9.998, while 2.000 and 2.000 become 2.000 and 2.001. This keeps x2 − x1
        /// non-zero before ZeroSpanCulc divides by it.
        /// </summary>
        private void txtZeroVolt_Leave(object sender, EventArgs e)
        {
            if (this.txtx1.dValue == this.txtx2.dValue)
            {
                if (this.txtx2.dValue >= this.txtx2.pMaxNum)
                {
                    this.txtx2.Text = (this.txtx2.dValue - 0.001).ToString();
                }
                else
                {
                    this.txtx2.Text = (this.txtx2.dValue + 0.001).ToString();
                }
                this.txtx2.FormatPrepares();
            }
            this.ZeroSpanCulc();
        }

        private void txtZeroValue_Leave(object sender, EventArgs e)
        {
        }

        private void txty1_Validating(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Recomputing after validation makes A and B follow each committed edit of a scaled value;
        /// txty2_Validated does the same.
        /// </summary>
        private void txty1_Validated(object sender, EventArgs e)
        {
            this.ZeroSpanCulc();
        }

        /// <summary>
        /// Runs when focus leaves the second voltage box. Equal voltages are separated by moving
        /// the first one instead: up by 0.001 when x2 is at or below its minimum, otherwise down.
        /// So −9.999 and −9.999 give x1 = −9.998, and 3.000 and 3.000 give x1 = 2.999.
        /// </summary>
        private void txtSpanVolt_Leave(object sender, EventArgs e)
        {
            if (this.txtx1.dValue == this.txtx2.dValue)
            {
                if (this.txtx2.dValue <= this.txtx2.pMinNum)
                {
                    this.txtx1.Text = (this.txtx2.dValue + 0.001).ToString();
                }
                else
                {
                    this.txtx1.Text = (this.txtx2.dValue - 0.001).ToString();
                }
                this.txtx1.FormatPrepares();
            }
            this.ZeroSpanCulc();
        }

        private void txty2_Validating(object sender, CancelEventArgs e)
        {
        }

        private void txty2_Validated(object sender, EventArgs e)
        {
            this.ZeroSpanCulc();
        }

        private void txtSpanValue_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// With 下限をゼロにする checked, the scaled y boxes accept nothing below 0; unchecked, they accept
        /// values down to −9999999. If the clamp leaves both values equal, y2 is set to 1 so the
        /// two points still differ, and A and B are recomputed.
        /// </summary>
        private void chkLowLimit_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkLowLimit.Checked)
            {
                this.txty1.pMinNum = 0.0;
                this.txty2.pMinNum = 0.0;
            }
            else
            {
                this.txty1.pMinNum = -9999999.0;
                this.txty2.pMinNum = -9999999.0;
            }
            this.txty1.FormatMaxMin();
            this.txty2.FormatMaxMin();
            if (this.txty1.dValue == this.txty2.dValue)
            {
                this.txty2.Text = "1";
                this.txty2.FormatPrepares();
            }
            this.ZeroSpanCulc();
        }

        private void txtA_Validated(object sender, EventArgs e)
        {
        }

        private void txtB_Validated(object sender, EventArgs e)
        {
        }

        private void frmTransmitterSetting_MouseEnter(object sender, EventArgs e)
        {
        }

        private void btnRead_MouseEnter(object sender, EventArgs e)
        {
        }

        private void btnWrite_MouseEnter(object sender, EventArgs e)
        {
        }

        private void btnCancel_MouseEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Keeps both unit labels on the conversion panel and CH2's unit display in step with every
        /// keystroke in the scaling unit box.
        /// </summary>
        private void txtScalingUnit_TextChanged(object sender, EventArgs e)
        {
            this.lblScalingUnit1.Text = this.txtScalingUnit.Text;
            this.lblScalingUnit2.Text = this.txtScalingUnit.Text;
            this.ucCH2.Unit(this.txtScalingUnit.Text);
        }

        /// <summary>
        /// Direct entry and two-point conversion exclude each other. Checking 直接入力 enables the A
        /// and B boxes and disables the conversion group; unchecking it reverses both.
        /// </summary>
        private void chkDirect_CheckedChanged(object sender, EventArgs e)
        {
            if (this.chkDirect.Checked)
            {
                this.gpConversion.Enabled = false;
                this.pnScaling2.Enabled = true;
                return;
            }
            this.gpConversion.Enabled = true;
            this.pnScaling2.Enabled = false;
        }

        /// <summary>
        /// Reads the current coefficients back from the A and B labels and applies
        /// ScalingAlarmLimit's result to CH2 only. Elements 0 and 1 bound the four level alarms,
        /// and elements 2 and 3 bound the two rate alarms. It uses txty1's decimal length, so
        /// callers update that first, as cmbScalingDecimal_SelectedIndexChanged does.
        /// </summary>
        private void AlarmMaxMinSetting()
        {
            decimal coefA = Convert.ToDecimal(this.lblSpan.Text);
            decimal coefB = Convert.ToDecimal(this.lblZero.Text);
            double[] limits = this.ScalingAlarmLimit(coefA, coefB, (int) this.txty1.pDecimalLength);
            this.ucCH2.txtHiHi.pMinNum = limits[0];
            this.ucCH2.txtHiHi.pMaxNum = limits[1];
            this.ucCH2.txtHiHi.FormatMaxMin();
            this.ucCH2.txtHi.pMinNum = limits[0];
            this.ucCH2.txtHi.pMaxNum = limits[1];
            this.ucCH2.txtHi.FormatMaxMin();
            this.ucCH2.txtLow.pMinNum = limits[0];
            this.ucCH2.txtLow.pMaxNum = limits[1];
            this.ucCH2.txtLow.FormatMaxMin();
            this.ucCH2.txtLowLow.pMinNum = limits[0];
            this.ucCH2.txtLowLow.pMaxNum = limits[1];
            this.ucCH2.txtLowLow.FormatMaxMin();
            this.ucCH2.txtUpDev.pMinNum = limits[2];
            this.ucCH2.txtUpDev.pMaxNum = limits[3];
            this.ucCH2.txtUpDev.FormatMaxMin();
            this.ucCH2.txtDownDev.pMinNum = limits[2];
            this.ucCH2.txtDownDev.pMaxNum = limits[3];
            this.ucCH2.txtDownDev.FormatMaxMin();
        }

        /// <summary>
        /// Blocks while the menu form's p_IsWatch is true, pumping messages every 10 ms and keeping
        /// dtUserTimeOut at the current time. Returns true as soon as watching stops, or false at
        /// once if m_cancel is set while it waits.
        /// </summary>
        private bool ComWait()
        {
            while (true)
            {
                if (this.p_MenuForm.p_IsWatch)
                {
                    if (this.m_cancel)
                    {
                        return false;
                    }
                    this.p_MenuForm.dtUserTimeOut = DateTime.Now;
                    Application.DoEvents();
                    Thread.Sleep(10);
                    continue;
                }
                return true;
            }
        }

        /// <summary>
        /// Maps the status codes to label text and colour. COMTIMEOUT also disables pnALL. CANCEL
        /// clears m_cancel, re-enables Read, resets the progress bar and changes the Cancel caption
        /// to ツリーに戻る, so the next click closes the form.
        /// </summary>
        private void ComStatus(int index)
        {
            switch (index)
            {
                case 1:
                    this.lblStatus.Text = "通信中";
                    this.lblStatus.BackColor = Color.Orange;
                    return;

                case 2:
                    this.lblStatus.Text = "通信タイムアウト";
                    this.lblStatus.BackColor = Color.Yellow;
                    this.pnALL.Enabled = false;
                    return;

                case 3:
                    this.lblStatus.Text = "通信待機中";
                    this.lblStatus.BackColor = Color.White;
                    return;

                case 4:
                    this.lblStatus.Text = "読込完了";
                    this.lblStatus.BackColor = Color.DodgerBlue;
                    return;

                case 5:
                    this.lblStatus.Text = "書込完了";
                    this.lblStatus.BackColor = Color.DodgerBlue;
                    return;

                case 6:
                    this.lblStatus.Text = "通信エラー";
                    this.lblStatus.BackColor = Color.Red;
                    return;

                case 7:
                    this.m_cancel = false;
                    this.btnRead.Enabled = true;
                    this.btnCancel.Text = "ツリーに戻る";
                    this.lblStatus.Text = "キャンセル";
                    this.progSetting.Value = 0;
                    this.lblStatus.BackColor = Color.Yellow;
                    return;
            }
            this.lblStatus.Text = string.Empty;
            this.lblStatus.BackColor = Color.White;
        }

        /// <summary>
        /// Range check of the alarm, offset and delay-count entries on both channels before
        /// writing. It returns false without a message, and TransmitterSettingWrite then shows one
        /// generic error. On types 5 and 0x15, the scaled channel's limits come from
        /// ScalingAlarmLimit with the current A and B labels. Other types use fixed ranges per
        /// unit; for example, ℃ allows −200 to 2000 and rates of 0.2 to 20.
        /// </summary>
        private bool DataCheck()
        {
            double absMax = 0.0;
            double absMin = 0.0;
            double rateMax = 0.0;
            double rateMin = 0.0;
            ucCH[] chArray = new ucCH[] { this.ucCH1, this.ucCH2 };
            bool checkOffset = true;
            for (int i = 0; i < chArray.Length; i++)
            {
                if ((this.m_transmitter.Type == 5) || (this.m_transmitter.Type == 0x15))
                {
                    if ((chArray[i].lblunit1.Text == "V") && (i == 0))
                    {
                        absMax = 9.999;
                        absMin = -9.999;
                        rateMax = 2.0;
                        rateMin = 0.002;
                        checkOffset = false;
                        break;
                    }
                    decimal coefA = Convert.ToDecimal(this.lblSpan.Text);
                    decimal coefB = Convert.ToDecimal(this.lblZero.Text);
                    double[] limits = this.ScalingAlarmLimit(coefA, coefB, (int) this.txty1.pDecimalLength);
                    absMin = limits[0];
                    absMax = limits[1];
                    rateMin = limits[2];
                    rateMax = limits[3];
                }
                else
                {
                    string unit = chArray[i].lblunit1.Text;
                    if (unit == "℃")
                    {
                        absMax = 2000.0;
                        absMin = -200.0;
                        rateMax = 20.0;
                        rateMin = 0.2;
                    }
                    else if (unit == "%RH")
                    {
                        absMax = 100.0;
                        absMin = 0.0;
                        rateMax = 20.0;
                        rateMin = 2.0;
                    }
                    else
                    {
                        absMax = 30000.0;
                        absMin = -30000.0;
                        rateMax = 20.0;
                        rateMin = 0.2;
                    }
                }
                // Only checked alarms are parsed and compared, so an unchecked alarm may hold any
                // text. A checked alarm outside absMin..absMax fails the whole check.
                if (chArray[i].chkHiHi.Checked && ((Convert.ToDouble(chArray[i].txtHiHi.Text) > absMax) || (Convert.ToDouble(chArray[i].txtHiHi.Text) < absMin)))
                {
                    return false;
                }
                if (chArray[i].chkHi.Checked && ((Convert.ToDouble(chArray[i].txtHi.Text) > absMax) || (Convert.ToDouble(chArray[i].txtHi.Text) < absMin)))
                {
                    return false;
                }
                if (chArray[i].chkLow.Checked && ((Convert.ToDouble(chArray[i].txtLow.Text) > absMax) || (Convert.ToDouble(chArray[i].txtLow.Text) < absMin)))
                {
                    return false;
                }
                if (chArray[i].chkLowLow.Checked && ((Convert.ToDouble(chArray[i].txtLowLow.Text) > absMax) || (Convert.ToDouble(chArray[i].txtLowLow.Text) < absMin)))
                {
                    return false;
                }
                // Rate-of-change alarms are checked against rateMin..rateMax, not against the absolute
                // range.
                if (chArray[i].chkUpDev.Checked && ((Convert.ToDouble(chArray[i].txtUpDev.Text) > rateMax) || (Convert.ToDouble(chArray[i].txtUpDev.Text) < rateMin)))
                {
                    return false;
                }
                if (chArray[i].chkDownDev.Checked && ((Convert.ToDouble(chArray[i].txtDownDev.Text) > rateMax) || (Convert.ToDouble(chArray[i].txtDownDev.Text) < rateMin)))
                {
                    return false;
                }
                // Offsets are limited to ±10 whenever checkOffset stays true.
                if (checkOffset)
                {
                    if ((Convert.ToDouble(chArray[i].txtOffset.Text) > 10.0) || (Convert.ToDouble(chArray[i].txtOffset.Text) < -10.0))
                    {
                        return false;
                    }
                }
                // An alarm delay count above 10 is rejected.
                if (chArray[i].numWarningNum.Value > 10M)
                {
                    return false;
                }
            }
            return true;
        }

        private void dgvSelect_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            switch (e.RowIndex)
            {
                case 0:
                    this.pnLog.Visible = true;
                    this.pnCH1.Visible = false;
                    this.pnCH2.Visible = false;
                    this.pnWarning.Visible = false;
                    break;

                case 1:
                    this.pnLog.Visible = false;
                    this.pnCH1.Visible = true;
                    this.pnCH2.Visible = false;
                    this.pnWarning.Visible = false;
                    break;

                case 2:
                    this.pnLog.Visible = false;
                    this.pnCH1.Visible = false;
                    this.pnCH2.Visible = true;
                    this.pnWarning.Visible = false;
                    break;

                case 3:
                    this.pnLog.Visible = false;
                    this.pnCH1.Visible = false;
                    this.pnCH2.Visible = false;
                    this.pnWarning.Visible = true;
                    break;
            }
        }

        private void dgvSelect_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (this.dgvSelect.IsCurrentCellDirty)
            {
                this.dgvSelect.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void dgvSelect_MouseEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shows the panel that matches the selected row, taken as the last cell in SelectedCells.
        /// With MultiSelect off and a single column, that collection holds at most one cell. With
        /// no selection, rowIndex stays −1 and the visible panel is left as it was.
        /// </summary>
        private void dgvSelect_SelectionChanged(object sender, EventArgs e)
        {
            int rowIndex = -1;
            foreach (DataGridViewCell cell in this.dgvSelect.SelectedCells)
            {
                rowIndex = cell.RowIndex;
            }
            switch (rowIndex)
            {
                case 0:
                    this.pnLog.Visible = true;
                    this.pnScaling.Visible = false;
                    this.pnCH1.Visible = false;
                    this.pnCH2.Visible = false;
                    this.pnWarning.Visible = false;
                    return;

                case 1:
                    this.pnLog.Visible = false;
                    this.pnScaling.Visible = true;
                    this.pnCH1.Visible = false;
                    this.pnCH2.Visible = false;
                    this.pnWarning.Visible = false;
                    return;

                case 2:
                    this.pnLog.Visible = false;
                    this.pnScaling.Visible = false;
                    this.pnCH1.Visible = true;
                    this.pnCH2.Visible = false;
                    this.pnWarning.Visible = false;
                    return;

                case 3:
                    this.pnLog.Visible = false;
                    this.pnScaling.Visible = false;
                    this.pnCH1.Visible = false;
                    this.pnCH2.Visible = true;
                    this.pnWarning.Visible = false;
                    return;

                case 4:
                    this.pnLog.Visible = false;
                    this.pnScaling.Visible = false;
                    this.pnCH1.Visible = false;
                    this.pnCH2.Visible = false;
                    this.pnWarning.Visible = true;
                    return;

                default:
                    return;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The start and end of the watch window may not share the same hour and minute. If they
        /// do, the end moves one minute later, so 08:00 to 08:00 becomes 08:00 to 08:01. Both
        /// pickers' LostFocus handlers adjust the end, and SetControl subscribes them.
        /// </summary>
        private void dtKansiEnd_LostFocus(object sender, EventArgs e)
        {
            if (this.dtKansiStart.Value.Hour == this.dtKansiEnd.Value.Hour)
            {
                if (this.dtKansiStart.Value.Minute == this.dtKansiEnd.Value.Minute)
                {
                    this.dtKansiEnd.Value = this.dtKansiEnd.Value.AddMinutes(1.0);
                }
            }
        }

        private void dtKansiStart_LostFocus(object sender, EventArgs e)
        {
            if (this.dtKansiStart.Value.Hour == this.dtKansiEnd.Value.Hour)
            {
                if (this.dtKansiStart.Value.Minute == this.dtKansiEnd.Value.Minute)
                {
                    this.dtKansiEnd.Value = this.dtKansiEnd.Value.AddMinutes(1.0);
                }
            }
        }

        /// <summary>
        /// Waits for the device to finish the exchange started by a trigger, in states. State 0
        /// lasts until _transmitter.TotalFlag.IsSetCollect turns true, which starts the progress
        /// timer. State 1 lasts until IsSetTimeout reports failure, or until both flags are clear,
        /// which is success. Each pass pumps messages and sleeps 10 ms. It returns false on a
        /// device timeout, after an hour in total, or on cancel, and the button states it leaves
        /// depend on isread.
        /// </summary>
        private bool FlagWait(TransmitterData _transmitter, bool isread)
        {
            // Progress maximum in seconds by terminal level: the default is 3, level 1 gives 3 +
            // 110 = 113, and level 2 gives 363. Levels 3 to 7 set 504, 589, 730, 815 and 900
            // directly.
            int progressMax = 3;
            switch (this.m_terminallevel)
            {
                case 1:
                    progressMax += 110;
                    break;

                case 2:
                    progressMax += 360;
                    break;

                case 3:
                    progressMax = 504;
                    break;

                case 4:
                    progressMax = 589;
                    break;

                case 5:
                    progressMax = 730;
                    break;

                case 6:
                    progressMax = 815;
                    break;

                case 7:
                    progressMax = 900;
                    break;
            }
            // Overall guard in seconds, counted from entry by timerWatch in every state.
            const int maxWaitSeconds = 3600;
            int waitState = 0;
            progSetting.Maximum = progressMax;
            progSetting.Minimum = 0;
            progSetting.Value = 0;
            progSetting.Step = 1;
            Stopwatch timerCom = new Stopwatch();
            Stopwatch timerWatch = new Stopwatch();
            timerWatch.Start();
            while (true)
            {
                p_MenuForm.dtUserTimeOut = DateTime.Now;
                // timerCom only runs from state 1 on, so the bar stays at 0 until collection
                // starts. Once the elapsed seconds exceed the maximum, the bar stops advancing.
                int comElapsedSec = ((int) timerCom.ElapsedMilliseconds) / 1000;
                if ((comElapsedSec <= progressMax) && (comElapsedSec >= 0))
                {
                    progSetting.Value = comElapsedSec;
                }
                int waitElapsedSec = ((int) timerWatch.ElapsedMilliseconds) / 1000;
                // Passing an hour is handled like a device timeout, with a debug line added.
                if (waitElapsedSec > maxWaitSeconds)
                {
                    p_Com.DebugText("\r\n---設定PCTimeOut---\r\n");
                    ComStatus(2);
                    progSetting.Value = 0;
                    btnCancel.Enabled = true;
                    btnCancel.Text = "ツリーに戻る";
                    // After a failed read the controls hold no fresh data, so the panel and Write
                    // stay disabled and only Read is offered. After a failed write, the user's
                    // edits stay editable and Write can be retried.
                    if (isread)
                    {
                        pnALL.Enabled = false;
                        btnWrite.Enabled = false;
                        btnRead.Enabled = true;
                    }
                    else
                    {
                        pnALL.Enabled = true;
                        btnWrite.Enabled = true;
                        btnRead.Enabled = true;
                    }
                    return false;
                }
                switch (waitState)
                {
                    // State 0: the device has not yet picked up the request.
                    case 0:
                        if (_transmitter.TotalFlag.IsSetCollect)
                        {
                            timerCom.Start();
                            ComStatus(1);
                            waitState = 1;
                        }
                        break;

                    // State 1: collection is running. A set timeout flag ends the wait with the
                    // same button handling as the one-hour guard.
                    case 1:
                        if (_transmitter.TotalFlag.IsSetTimeout)
                        {
                            ComStatus(2);
                            progSetting.Value = 0;
                            btnCancel.Enabled = true;
                            btnCancel.Text = "ツリーに戻る";
                            if (isread)
                            {
                                pnALL.Enabled = false;
                                btnWrite.Enabled = false;
                                btnRead.Enabled = true;
                            }
                            else
                            {
                                pnALL.Enabled = true;
                                btnWrite.Enabled = true;
                                btnRead.Enabled = true;
                            }
                            return false;
                        }
                        // When both flags are clear the exchange has finished: the status shows
                        // READ or WRITE complete and the loop exits below.
                        if (!_transmitter.TotalFlag.IsSetCollect && !_transmitter.TotalFlag.IsSetTimeout)
                        {
                            if (isread)
                            {
                                ComStatus(4);
                            }
                            else
                            {
                                ComStatus(5);
                            }
                            waitState = 2;
                        }
                        break;
                }
                if (waitState == 2)
                {
                    break;
                }
                // Cancel is checked only after the state step. It clears IsSetCollect on the
                // transmitter, the flag the write path's pre-write loop waits on.
                if (this.m_cancel)
                {
                    timerCom.Stop();
                    _transmitter.TotalFlag.IsSetCollect = false;
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // On success the bar fills to its maximum and Cancel becomes ツリーに戻る, ready to close
            // the form.
            timerCom.Stop();
            progSetting.Value = progressMax;
            btnCancel.Text = "ツリーに戻る";
            btnCancel.Enabled = true;
            return true;
        }

        /// <summary>
        /// Derives alarm limits from the scaling y = voltage × a + b over the full input range of
        /// −9.999 to 9.999 V. Elements 0 and 1 are the lower and upper value limits, and elements 2
        /// and 3 are the rate limits |a| × 0.002 and |a| × 2. All are rounded with ToHalfAdjust to
        /// decimalLength digits and clamped to ±30000 / 10^decimalLength. Example with a = 2, b =
        /// 10 and one decimal: values −9.998 and 29.998 round to −10.0 and 30.0, and rates 0.004
        /// and 4 round to 0.0 and 4.0, giving {−10.0, 30.0, 0.0, 4.0}.
        /// </summary>
        private double[] ScalingAlarmLimit(decimal a, decimal b, int decimalLength)
        {
            clsCulc culc = new clsCulc();
            decimal valueAtMinVolt = 0M;
            decimal valueAtMaxVolt = 0M;
            decimal rateSmall = 0M;
            decimal rateLarge = 0M;
            double lower = 0.0;
            double upper = 0.0;
            double[] limits = new double[4];
            valueAtMinVolt = (a * -9.999M) + b;
            valueAtMaxVolt = (a * 9.999M) + b;
            rateSmall = a * 0.002M;
            rateLarge = a * 2.000M;
            // The clamp is a ±30000 span at the chosen precision: 0 decimals allow ±30000, 2 allow
            // ±300, and 3 allow ±30.
            double scale = Math.Pow(10.0, decimalLength);
            double max = 30000.0 / scale;
            double min = -30000.0 / scale;
            // A negative a maps −9.999 V to the larger value, so the two ends are swapped to keep
            // lower ≤ upper.
            if (valueAtMinVolt > valueAtMaxVolt)
            {
                lower = culc.ToHalfAdjust((double) valueAtMaxVolt, (int) decimalLength);
                upper = culc.ToHalfAdjust((double) valueAtMinVolt, (int) decimalLength);
            }
            else
            {
                lower = culc.ToHalfAdjust((double) valueAtMinVolt, (int) decimalLength);
                upper = culc.ToHalfAdjust((double) valueAtMaxVolt, (int) decimalLength);
            }
            if (lower < min)
            {
                lower = min;
            }
            if (upper > max)
            {
                upper = max;
            }
            // With the lower limit at zero, both ends are raised to at least 0, so a fully
            // negative range collapses to 0..0.
            if (this.chkLowLimit.Checked)
            {
                if (upper < 0.0)
                {
                    upper = 0.0;
                }
                if (lower < 0.0)
                {
                    lower = 0.0;
                }
            }
            limits[0] = lower;
            limits[1] = upper;
            // Rate limits use the magnitude of a, so a negative coefficient still gives positive
            // rate bounds.
            rateSmall = Math.Abs(rateSmall);
            rateLarge = Math.Abs(rateLarge);
            if (rateSmall > rateLarge)
            {
                lower = culc.ToHalfAdjust((double) rateSmall, (int) decimalLength);
                upper = culc.ToHalfAdjust((double) rateLarge, (int) decimalLength);
            }
            else
            {
                lower = culc.ToHalfAdjust((double) rateSmall, (int) decimalLength);
                upper = culc.ToHalfAdjust((double) rateLarge, (int) decimalLength);
            }
            if (lower < min)
            {
                lower = min;
            }
            else if (lower > max)
            {
                lower = max;
            }
            if (upper > max)
            {
                upper = max;
            }
            else if (upper < min)
            {
                upper = min;
            }
            limits[2] = lower;
            limits[3] = upper;
            return limits;
        }

        /// <summary>
        /// Checks the entered coefficients against ±30000 / 10^(decimals + 1), the range allowed by
        /// the coefficients' extra digit, and shows a message naming the first one out of range.
        /// With 1 scaled decimal the limit is 30000 / 100 = 300, so A = 350 is refused; with 3
        /// decimals the limit is 3. The message prints the limit with decimals + 1 digits.
        /// </summary>
        private bool ABlimit()
        {
            float coefA = Convert.ToSingle(this.txtA.Text);
            float coefB = Convert.ToSingle(this.txtB.Text);
            int decimals = Convert.ToInt32(this.cmbScalingDecimal.Text);
            int coefDecimals = decimals + 1;
            int scale = (int) Math.Pow(10.0, (double) coefDecimals);
            double upperLimit = 30000 / scale;
            double lowerLimit = -30000 / scale;
            if (coefA > upperLimit)
            {
                base.m_msg.MessageShowDefault1(this, "係数Aが最大値" + upperLimit.ToString("F" + coefDecimals.ToString()) + "を超えています。", "スケーリング設定", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (coefA < lowerLimit)
            {
                base.m_msg.MessageShowDefault1(this, "係数Aが最小値" + lowerLimit.ToString("F" + coefDecimals.ToString()) + "を超えています。", "スケーリング設定", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (coefB > upperLimit)
            {
                base.m_msg.MessageShowDefault1(this, "係数Bが最大値" + upperLimit.ToString("F" + coefDecimals.ToString()) + "を超えています。", "スケーリング設定", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            if (coefB < lowerLimit)
            {
                base.m_msg.MessageShowDefault1(this, "係数Bが最小値" + lowerLimit.ToString("F" + coefDecimals.ToString()) + "を超えています。", "スケーリング設定", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks that the scaled value at both ends of the voltage range, rounded to the scaled
        /// decimals, stays within ±30000 / 10^decimals. With a positive A the maximum is at +9.999
        /// V and the minimum at −9.999 V; a negative A swaps the ends, and A = 0 skips both checks
        /// and passes. Example: 1 decimal gives ±3000, and A = 400 with B = 0 reaches 3999.6 at
        /// 9.999 V, so the write is refused with a message.
        /// </summary>
        private bool ScalingDatalimit()
        {
            clsCulc culc = new clsCulc();
            decimal coefA = Convert.ToDecimal(this.txtA.Text);
            decimal coefB = Convert.ToDecimal(this.txtB.Text);
            int decimals = Convert.ToInt32(this.cmbScalingDecimal.Text);
            double scale = Math.Pow(10.0, (double) decimals);
            double upperLimit = 30000.0 / scale;
            double lowerLimit = -30000.0 / scale;
            if (coefA > 0M)
            {
                decimal scaledValue = (coefA * 9.999M) + coefB;
                scaledValue = (decimal) culc.ToHalfAdjust((double) scaledValue, decimals);
                if (scaledValue > ((decimal) upperLimit))
                {
                    base.m_msg.MessageShowDefault1(this, "設定した係数では電圧が最大値9.999Vになった時、\r\nスケーリング値が上限値" + upperLimit.ToString("F" + decimals.ToString()) + "を超えてしまいます。\r\n再度係数を設定して下さい。", "スケーリング設定", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                scaledValue = (coefA * -9.999M) + coefB;
                scaledValue = (decimal) culc.ToHalfAdjust((double) scaledValue, decimals);
                if (scaledValue < ((decimal) lowerLimit))
                {
                    base.m_msg.MessageShowDefault1(this, "設定した係数では電圧が最小値-9.999Vになった時、\r\nスケーリング値が下限値" + lowerLimit.ToString("F" + decimals.ToString()) + "を超えてしまいます。\r\n再度係数を設定して下さい。", "スケーリング設定", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            else if (coefA < 0M)
            {
                decimal scaledValue = (coefA * -9.999M) + coefB;
                scaledValue = (decimal) culc.ToHalfAdjust((double) scaledValue, decimals);
                if (scaledValue > ((decimal) upperLimit))
                {
                    base.m_msg.MessageShowDefault1(this, "設定した係数では電圧が最小値-9.999Vになった時、\r\nスケーリング値が上限値" + upperLimit.ToString("F" + decimals.ToString()) + "を超えてしまいます。\r\n再度係数を設定して下さい。", "スケーリング設定", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                scaledValue = (coefA * 9.999M) + coefB;
                scaledValue = (decimal) culc.ToHalfAdjust((double) scaledValue, decimals);
                if (scaledValue < ((decimal) lowerLimit))
                {
                    base.m_msg.MessageShowDefault1(this, "設定した係数では電圧が最大値9.999Vになった時、\r\nスケーリング値が下限値" + lowerLimit.ToString("F" + decimals.ToString()) + "を超えてしまいます。\r\n再度係数を設定して下さい。", "スケーリング設定", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sets both scaled y boxes to the range ±30000 / 10^_decimal (±30 at 3 decimals) and moves
        /// an out-of-range value onto the nearer bound before reformatting.
        /// </summary>
        private void ScalingMaxMinSsetting(int _decimal)
        {
            double scale = Math.Pow(10.0, (double) _decimal);
            double upperLimit = 30000.0 / scale;
            double lowerLimit = -30000.0 / scale;
            this.txty1.pMaxNum = upperLimit;
            this.txty1.pMinNum = lowerLimit;
            this.txty2.pMaxNum = upperLimit;
            this.txty2.pMinNum = lowerLimit;
            if (this.txty1.dValue > upperLimit)
            {
                this.txty1.Text = upperLimit.ToString();
            }
            else if (this.txty1.dValue < lowerLimit)
            {
                this.txty1.Text = lowerLimit.ToString();
            }
            if (this.txty2.dValue > upperLimit)
            {
                this.txty2.Text = upperLimit.ToString();
            }
            else if (this.txty2.dValue < lowerLimit)
            {
                this.txty2.Text = lowerLimit.ToString();
            }
            this.txty1.FormatPrepares();
            this.txty2.FormatPrepares();
        }

        /// <summary>
        /// Applies the scaling checkbox on type 5 and 0x15 transmitters and leaves other types
        /// untouched. Turning scaling off hides the CH2 row, disables the scaling group and blanks
        /// A and B. Turning it on shows the row and loads A and B from the second channel. When the
        /// first channel's A holds 32771, the value SetTransmitter writes for scaling off, both
        /// boxes show 0 instead.
        /// </summary>
        private void ScalingSelect()
        {
            if ((this.m_transmitter.Type == 5) || (this.m_transmitter.Type == 0x15))
            {
                CHData[] chArr;
                if (!this.chkScaling.Checked)
                {
                    // The current row moves to row 1 first, because a DataGridView refuses to hide
                    // the row that holds the current cell.
                    DataGridViewCell currentCell = this.dgvSelect.CurrentCell;
                    if (currentCell.RowIndex == 3)
                    {
                        this.dgvSelect.CurrentCell = this.dgvSelect.Rows[1].Cells[0];
                    }
                    this.dgvSelect.Rows[3].Visible = false;
                    this.gpScaling.Enabled = false;
                    this.txtA.Text = string.Empty;
                    this.txtB.Text = string.Empty;
                    return;
                }
                chArr = this.m_transmitter.GetChs();
                this.dgvSelect.Rows[3].Visible = true;
                this.gpScaling.Enabled = true;
                if (chArr[0].CoefficientA != 32771f)
                {
                    this.txtA.Text = chArr[1].CoefficientA.ToString();
                    this.txtA.FormatPrepares();
                    this.txtB.Text = chArr[1].CoefficientB.ToString();
                    this.txtB.FormatPrepares();
                }
                else
                {
                    this.txtA.Text = "0";
                    this.txtB.Text = "0";
                }
            }
        }

        /// <summary>
        /// Reads the transmitter settings from the device and shows them. With the UI locked, it
        /// waits for any running collection and for the menu form's watch to stop, then sends the
        /// read trigger. FlagWait then waits until the device has answered. The data is then loaded
        /// with TransmitterDataRead and copied into the controls by SetControl. In test mode,
        /// SampleData is used in place of the device.
        /// </summary>
        private void TransmitterSettingRead()
        {
            if (!this.m_data.IsTestMode)
            {
                this.btnCancel.Text = "キャンセル";
                this.pnALL.Enabled = false;
                this.btnRead.Enabled = false;
                this.btnWrite.Enabled = false;
                this.p_Com.IsErrorMessage = true;
                this.p_MenuForm.m_isFlagCheck = true;
                this.ComStatus(3);
                // Waits while the form's own flag set reports a collection in progress. A cancel
                // here shows the CANCEL status and re-enables Read.
                while (this.m_totalflag.IsSetCollect)
                {
                    if (this.m_cancel)
                    {
                        this.ComStatus(7);
                        return;
                    }
                    Thread.Sleep(10);
                    Application.DoEvents();
                }
                // ComWait returns false only when cancel was requested while the menu form was
                // watching.
                bool success = this.ComWait();
                if (!success)
                {
                    return;
                }
                this.p_MenuForm.ThreadingMonitorEnter();
                string str = string.Empty;
                try
                {
                    // AllVersion1IDCheck on the type picks the trigger. When it returns false, a
                    // single SettingTriggerWrite with code 1 is sent; when it returns true, EEPROM
                    // blocks 1 and 2 are requested in turn. Either way, a non-empty reply in str
                    // is reported as a trigger error.
                    if (!this.p_MenuForm.AllVersion1IDCheck(this.m_transmitter.Type))
                    {
                        success = this.p_Com.SettingTriggerWrite(this.m_transmitter.ID, this.m_transmitter.Version, 1, ref str);
                        if (!success)
                        {
                            this.p_MenuForm.WatchComError();
                            return;
                        }
                    }
                    else
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            success = this.p_Com.SettingTriggerReadEEPROM(this.m_transmitter.ID, i + 1, ref str);
                            if (!success)
                            {
                                this.p_MenuForm.WatchComError();
                                return;
                            }
                        }
                    }
                    if (str != string.Empty)
                    {
                        base.m_msg.MessageShow(Message.Select.ComTrigger, "", "送信器設定");
                        this.p_MenuForm.WatchComError();
                        return;
                    }
                    // Asks the menu form to start flag checking and terminal flag reads before
                    // FlagWait polls the transmitter's TotalFlag. p_IsTerminalFlagRead is cleared
                    // again whichever way FlagWait ends.
                    this.p_MenuForm.m_isFlagCheck = true;
                    this.p_MenuForm.p_IsTerminalFlagRead = true;
                }
                catch (Exception ex)
                {
                    // An exception is logged under the method name, and the read carries on to
                    // FlagWait.
                    this.m_debug.DebugLog("TransmitterSettingRead", ex);
                }
                finally
                {
                    this.p_MenuForm.ThreadingMonitorExit();
                }
                if (!this.FlagWait(this.m_transmitter, true))
                {
                    this.p_MenuForm.p_IsTerminalFlagRead = false;
                    if (this.m_cancel)
                    {
                        this.ComStatus(7);
                    }
                    return;
                }
                // With a fresh, empty backup and a cleared timeout flag, the next write clones the
                // settings just read as its before state.
                this.m_backTransmitter = new TransmitterData();
                this.m_iswritetimeout = false;
                this.p_MenuForm.p_IsTerminalFlagRead = false;
                this.p_MenuForm.ThreadingMonitorEnter();
                try
                {
                    // TransmitterDataRead fills m_transmitter in place; a false result goes to the
                    // menu form's WatchComError.
                    success = this.p_Com.TransmitterDataRead(this.m_transmitter);
                    if (!success)
                    {
                        this.p_MenuForm.WatchComError();
                        return;
                    }
                }
                catch (Exception ex)
                {
                    this.m_debug.DebugLog("TransmitterSettingRead", ex);
                }
                finally
                {
                    this.p_MenuForm.ThreadingMonitorExit();
                }
                this.SetControl(this.m_transmitter);
                // A reply carrying an ID other than the one the node was opened with is not
                // accepted. The ID is restored and the status shows COMTIMEOUT, which also
                // disables pnALL. Only Cancel, now captioned ツリーに戻る, is left enabled for returning
                // to the tree.
                if (this.m_transmitter.ID != this.m_backTransmitterID)
                {
                    this.btnCancel.Enabled = true;
                    this.m_transmitter.ID = this.m_backTransmitterID;
                    this.ComStatus(2);
                    return;
                }
            }
            else
            {
                this.SampleData(this.m_transmitter);
            }
            // Reached on success or in test mode: editing, Read and Write are enabled, and the
            // owner will be told to refresh the tree.
            this.btnRead.Enabled = true;
            this.btnWrite.Enabled = true;
            this.pnALL.Enabled = true;
            this.m_isTreeupdate = true;
        }

        /// <summary>
        /// Copies a transmitter into the controls. This covers the header (name, group, ID), the
        /// recording settings, the per-channel alarm boxes and their ranges, the version-dependent
        /// extras, the alarm output mode, the watch window and the weekday mask. Several
        /// assignments raise CheckedChanged or SelectedIndexChanged handlers along the way.
        /// ScalingSelect runs last, so the CH2 row and the coefficient boxes match the final state
        /// of the scaling checkbox.
        /// </summary>
        private void SetControl(TransmitterData transmitter)
        {
            // Removing each handler before adding it keeps exactly one subscription per picker,
            // even though SetControl runs on every read.
            this.dtKansiStart.LostFocus -= new EventHandler(this.dtKansiStart_LostFocus);
            this.dtKansiStart.LostFocus += new EventHandler(this.dtKansiStart_LostFocus);
            this.dtKansiEnd.LostFocus -= new EventHandler(this.dtKansiEnd_LostFocus);
            this.dtKansiEnd.LostFocus += new EventHandler(this.dtKansiEnd_LostFocus);
            int transmitterId = transmitter.ID;
            // Name and group come from the PC's transmitter table, looked up by the decimal ID.
            // Without a matching row both labels keep their text, and a group number outside 1 to
            // 6 leaves the group label as it was.
            AnalysisMD.ds.dsLogData.送信器設定Row[] rowArray = (AnalysisMD.ds.dsLogData.送信器設定Row[]) this.m_PC.TbTrn.Select("送信器ID  = '" + transmitterId.ToString() + "'");
            if (rowArray.Length > 0)
            {
                this.pName = rowArray[0].送信器名称;
                byte groupNo = rowArray[0].グループ番号;
                switch (groupNo)
                {
                    case 1:
                        this.pGroup = this.m_group.GroupName1;
                        this.lblGroup.BackColor = this.m_group.GroupColor1;
                        break;

                    case 2:
                        this.pGroup = this.m_group.GroupName2;
                        this.lblGroup.BackColor = this.m_group.GroupColor2;
                        break;

                    case 3:
                        this.pGroup = this.m_group.GroupName3;
                        this.lblGroup.BackColor = this.m_group.GroupColor3;
                        break;

                    case 4:
                        this.pGroup = this.m_group.GroupName4;
                        this.lblGroup.BackColor = this.m_group.GroupColor4;
                        break;

                    case 5:
                        this.pGroup = this.m_group.GroupName5;
                        this.lblGroup.BackColor = this.m_group.GroupColor5;
                        break;

                    case 6:
                        this.pGroup = this.m_group.GroupName6;
                        this.lblGroup.BackColor = this.m_group.GroupColor6;
                        break;
                }
            }
            this.pID = transmitter.ID;
            this.cmbSyuroku.Text = transmitter.Syuroku;
            // The loaded sampling text becomes the baseline that SamplingCheck compares against.
            this.m_transmitter.Sampling = transmitter.Sampling;
            this.cmbSampling.Text = transmitter.Sampling.Text;
            this.m_initsmapling = transmitter.Sampling.Text;
            this.ucTransmitterCheck1.chkAllTransmitter.Checked = true;
            this.ucTransmitterCheck1.GroupAdd(this.m_group);
            ucCH[] chArray = new ucCH[] { this.ucCH1, this.ucCH2 };
            CHData[] chArr = transmitter.GetChs();
            // A single-channel transmitter has its CH2 row hidden, and the loop below only fills
            // channels below ChNum.
            if (transmitter.ChNum < 2)
            {
                this.dgvSelect.Rows[3].Visible = false;
            }
            // absMax/absMin are the absolute alarm max/min, rateMax/rateMin the rate max/min and
            // offsetMax/offsetMin the offset max/min. Branches that do not set one leave it at 0.
            for (short i = 0; i < transmitter.ChNum; i = (short) (i + 1))
            {
                double absMax = 0.0;
                double absMin = 0.0;
                double rateMax = 0.0;
                double rateMin = 0.0;
                double offsetMax = 0.0;
                double offsetMin = 0.0;
                // 10^Decimal for this channel, used for the generic ±30000 / scale range; 1
                // decimal gives ±3000.
                double scale = Math.Pow(10.0, (double) chArr[i].Decimal);
                if ((transmitter.Type == 5) || (transmitter.Type == 0x15))
                {
                    // On types 5 and 0x15, the first channel in volts keeps fixed ranges: ±9.999
                    // V, rates 0.002 to 2, offset ±1. Every other channel is treated as the scaled
                    // one and fills the scaling page.
                    if ((chArr[i].Unit == "V") && (i == 0))
                    {
                        absMax = 9.999;
                        absMin = -9.999;
                        rateMax = 2.0;
                        rateMin = 0.002;
                        offsetMax = 1.0;
                        offsetMin = -1.0;
                        // Below DetailedVersion 0x214 the lower-limit-zero option is hidden.
                        if (this.m_com.DetailedVersion < 0x214)
                        {
                            this.chkLowLimit.Visible = false;
                        }
                    }
                    else
                    {
                        this.dgvSelect.Rows[1].Visible = true;
                        // The preheat index comes from the first channel, and a stored index
                        // beyond the list falls back to 0.
                        if (chArr[0].Preheat < this.cmbPreheat.Items.Count)
                        {
                            this.cmbPreheat.SelectedIndex = chArr[0].Preheat;
                        }
                        else
                        {
                            this.cmbPreheat.SelectedIndex = 0;
                        }
                        // Setting these raises cmbScalingDecimal_SelectedIndexChanged and
                        // chkLowLimit_CheckedChanged when the value changes. Those handlers
                        // reformat and recompute from the boxes' current contents, and the x and y
                        // texts assigned below then overwrite the result.
                        this.cmbScalingDecimal.SelectedIndex = chArr[i].Decimal;
                        this.chkLowLimit.Checked = chArr[0].LowerLimitZero;
                        this.ucCH2.lblOffset.Visible = false;
                        this.ucCH2.txtOffset.Visible = false;
                        this.ucCH2.lblOffsetunit.Visible = false;
                        this.txtScalingUnit.Text = chArr[i].Unit;
                        this.lblScalingUnit1.Text = this.txtScalingUnit.Text;
                        this.lblScalingUnit2.Text = this.txtScalingUnit.Text;
                        // The voltage points are not part of the device data. They come from the
                        // local scaling table by transmitter ID and default to 0 V and 1 V when no
                        // row exists.
                        dsLogData.スケーリング設定DataTable table = new dsLogData.スケーリング設定DataTable();
                        LogDataDb db = new LogDataDb();
                        table = db.ReadScaringData();
                        AnalysisMD.ds.dsLogData.スケーリング設定Row[] scalingRows = (AnalysisMD.ds.dsLogData.スケーリング設定Row[]) table.Select("送信器ID  = '" + transmitter.ID.ToString() + "'");
                        if (scalingRows.Length > 0)
                        {
                            chArr[i].x1 = scalingRows[0].x1;
                            chArr[i].x2 = scalingRows[0].x2;
                        }
                        else
                        {
                            chArr[i].x1 = 0f;
                            chArr[i].x2 = 1f;
                        }
                        this.txtx1.Text = chArr[i].x1.ToString();
                        this.txtx1.FormatPrepares();
                        this.txtx2.Text = chArr[i].x2.ToString();
                        this.txtx2.FormatPrepares();
                        decimal coefA = new decimal();
                        decimal coefB = new decimal();
                        // A coefficient A of 32771 is the value SetTransmitter writes when scaling
                        // is off. It loads as scaling unchecked with the identity A = 1, B = 0.
                        // Setting chkScaling runs ScalingSelect through its handler when the state
                        // changes.
                        if (chArr[i].CoefficientA != 32771f)
                        {
                            this.chkScaling.Checked = true;
                            this.lblSpan.Text = chArr[i].CoefficientA.ToString();
                            this.lblSpan.FormatPrepares();
                            this.lblZero.Text = chArr[i].CoefficientB.ToString();
                            this.lblZero.FormatPrepares();
                            coefA = (decimal) chArr[i].CoefficientA;
                            coefB = (decimal) chArr[i].CoefficientB;
                        }
                        else
                        {
                            this.chkScaling.Checked = false;
                            this.lblSpan.Text = "1";
                            this.lblSpan.FormatPrepares();
                            this.lblZero.Text = "0";
                            this.lblZero.FormatPrepares();
                            coefA = 1M;
                            coefB = 0M;
                        }
                        clsCulc culc = new clsCulc();
                        // The y values are derived from the stored points, not read from the
                        // device. With x1 = 0, x2 = 4, A = 2.5 and B = −1 this gives y1 = −1 and
                        // y2 = 9, each rounded to the channel's decimals.
                        double scaledY1 = (double) (((decimal) chArr[i].x1 * coefA) + coefB);
                        double scaledY2 = (double) (((decimal) chArr[i].x2 * coefA) + coefB);
                        scaledY1 = culc.ToHalfAdjust(scaledY1, chArr[i].Decimal);
                        scaledY2 = culc.ToHalfAdjust(scaledY2, chArr[i].Decimal);
                        this.txty1.Text = scaledY1.ToString();
                        this.txty1.FormatPrepares();
                        this.txty2.Text = scaledY2.ToString();
                        this.txty2.FormatPrepares();
                        // Seeds the accepted pair that ZeroSpanCulc restores when an edit would
                        // make A zero.
                        this.x1 = (decimal) chArr[i].x1;
                        this.y1 = (decimal) scaledY1;
                        this.x2 = (decimal) chArr[i].x2;
                        this.y2 = (decimal) scaledY2;
                        // The limits use txty1's current decimal length. With chkLowLimit checked,
                        // the absolute minimum becomes 0.
                        double[] limits = this.ScalingAlarmLimit(coefA, coefB, (int) this.txty1.pDecimalLength);
                        absMin = limits[0];
                        absMax = limits[1];
                        rateMin = limits[2];
                        rateMax = limits[3];
                        if (this.chkLowLimit.Checked)
                        {
                            absMin = 0.0;
                        }
                        this.gpConversion.Visible = true;
                    }
                }
                else
                {
                    // Other types use fixed ranges by unit. ℃ ranges depend on the type, and %RH
                    // allows 0 to 100 with rates of 2 to 20. Any other unit gets ±30000 / scale
                    // and leaves the rate and offset limits at 0.
                    string unit = chArr[i].Unit;
                    if (unit == "℃")
                    {
                        switch (transmitter.Type)
                        {
                            case 0:
                                {
                                    // Type 0 picks its ℃ range from the low 16 bits of the ID.
                                    // 0x6000 (24576) falls in 22000..39999 and gets −30 to 60.
                                    // 0x5000 (20480) and 0xABCD (43981) get −10 to 50. Values
                                    // below 33 or above 65500 get −200 to 800.
                                    int idLow = transmitter.ID & 0xffff;
                                    if (((idLow >= 33) && (idLow < 22000)) || ((idLow >= 40000) && (idLow <= 65500)))
                                    {
                                        absMax = 50.0;
                                        absMin = -10.0;
                                    }
                                    else if ((idLow >= 22000) && (idLow < 40000))
                                    {
                                        absMax = 60.0;
                                        absMin = -30.0;
                                    }
                                    else
                                    {
                                        absMax = 800.0;
                                        absMin = -200.0;
                                    }
                                    break;
                                }

                            case 0x10:
                                absMax = 50.0;
                                absMin = -10.0;
                                break;

                            case 1:
                            case 0x11:
                                absMax = 80.0;
                                absMin = -40.0;
                                break;

                            case 2:
                            case 0x12:
                                absMax = 60.0;
                                absMin = -20.0;
                                break;

                            case 4:
                            case 20:
                                absMax = 400.0;
                                absMin = -200.0;
                                break;

                            default:
                                absMax = 800.0;
                                absMin = -200.0;
                                break;
                        }
                        rateMax = 20.0;
                        rateMin = 0.2;
                        offsetMax = 10.0;
                        offsetMin = -10.0;
                    }
                    else if (unit == "%RH")
                    {
                        absMax = 100.0;
                        absMin = 0.0;
                        rateMax = 20.0;
                        rateMin = 2.0;
                        offsetMax = 10.0;
                        offsetMin = -10.0;
                    }
                    else
                    {
                        absMax = 30000.0 / scale;
                        absMin = -30000.0 / scale;
                    }
                }
                // Pulse settings can be edited only on a channel whose unit is cnt.
                if (chArr[i].Unit == "cnt")
                {
                    chArray[i].pnPulus.Enabled = true;
                }
                else
                {
                    chArray[i].pnPulus.Enabled = false;
                }
                chArray[i].Unit(chArr[i].Unit);
                chArray[i].txtHiHi.pMaxNum = (double) absMax;
                chArray[i].txtHiHi.pMinNum = (double) absMin;
                chArray[i].txtHiHi.MaxLength += chArr[i].Decimal;
                chArray[i].txtHiHi.pDecimalLength = (int) chArr[i].Decimal;
                chArray[i].chkHiHi.Checked = chArr[i].HiHiChk;
                // Warningtext returns an empty string for an unchecked alarm, so unchecked alarm
                // boxes appear blank; checked ones show the value with the channel's decimals.
                chArray[i].txtHiHi.Text = this.Warningtext(chArr[i].HiHiChk, chArr[i].HiHiValue, chArr[i].Decimal);
                chArray[i].txtHiHi.FormatPrepares();
                chArray[i].txtHi.pMaxNum = (double) absMax;
                chArray[i].txtHi.pMinNum = (double) absMin;
                chArray[i].txtHi.MaxLength += chArr[i].Decimal;
                chArray[i].txtHi.pDecimalLength = (int) chArr[i].Decimal;
                chArray[i].chkHi.Checked = chArr[i].HiChk;
                chArray[i].txtHi.Text = this.Warningtext(chArr[i].HiChk, chArr[i].HiValue, chArr[i].Decimal);
                chArray[i].txtHi.FormatPrepares();
                chArray[i].txtLowLow.pMaxNum = (double) absMax;
                chArray[i].txtLowLow.pMinNum = (double) absMin;
                chArray[i].txtLowLow.MaxLength += chArr[i].Decimal;
                chArray[i].txtLowLow.pDecimalLength = (int) chArr[i].Decimal;
                chArray[i].chkLowLow.Checked = chArr[i].LowLowChk;
                chArray[i].txtLowLow.Text = this.Warningtext(chArr[i].LowLowChk, chArr[i].LowLowValue, chArr[i].Decimal);
                chArray[i].txtLowLow.FormatPrepares();
                chArray[i].txtLow.pMaxNum = (double) absMax;
                chArray[i].txtLow.pMinNum = (double) absMin;
                chArray[i].txtLow.MaxLength += chArr[i].Decimal;
                chArray[i].txtLow.pDecimalLength = (int) chArr[i].Decimal;
                chArray[i].chkLow.Checked = chArr[i].LowChk;
                chArray[i].txtLow.Text = this.Warningtext(chArr[i].LowChk, chArr[i].LowValue, chArr[i].Decimal);
                chArray[i].txtLow.FormatPrepares();
                chArray[i].txtUpDev.pMaxNum = rateMax;
                chArray[i].txtUpDev.pMinNum = rateMin;
                chArray[i].txtUpDev.MaxLength += chArr[i].Decimal;
                chArray[i].txtUpDev.pDecimalLength = (int) chArr[i].Decimal;
                chArray[i].chkUpDev.Checked = chArr[i].UpDevChk;
                chArray[i].txtUpDev.Text = this.Warningtext(chArr[i].UpDevChk, chArr[i].UpDevValue, chArr[i].Decimal);
                chArray[i].txtUpDev.FormatPrepares();
                chArray[i].txtDownDev.pMaxNum = rateMax;
                chArray[i].txtDownDev.pMinNum = rateMin;
                chArray[i].txtDownDev.MaxLength += chArr[i].Decimal;
                chArray[i].txtDownDev.pDecimalLength = (int) chArr[i].Decimal;
                chArray[i].chkDownDev.Checked = chArr[i].DownDevChk;
                // Falling-rate values are stored negative and shown positive, and SetTransmitter
                // negates them back. A stored −1.5 appears as 1.5 and is written as −1.5 again.
                chArray[i].txtDownDev.Text = this.Warningtext(chArr[i].DownDevChk, -chArr[i].DownDevValue, chArr[i].Decimal);
                chArray[i].txtDownDev.FormatPrepares();
                if (this.m_RootVersion >= 2)
                {
                    // Accumulation alarms appear only for ℃ channels, and only when the first
                    // channel is not in volts. The device keeps separate low and high settings,
                    // but the form shows a single control: cmbAddition index 0 is low and 1 is
                    // high, and a set low flag takes precedence.
                    if ((chArr[i].Unit == "℃") && (chArr[0].Unit != "V"))
                    {
                        chArray[i].chkAddition.Visible = true;
                        chArray[i].cmbAddition.Visible = true;
                        chArray[i].txtAddition.Visible = true;
                        chArray[i].lblAdddf.Visible = true;
                        chArray[i].txtAdditiondf.Visible = true;
                        chArray[i].lblAddLow.Visible = true;
                        chArray[i].lblAdd.Visible = true;
                        chArray[i].txtAddition.pMaxNum = 5000.0;
                        chArray[i].txtAddition.pMinNum = 0.0;
                        chArray[i].txtAddition.MaxLength += chArr[i].Decimal;
                        chArray[i].txtAddition.pDecimalLength = (int) chArr[i].Decimal;
                        chArray[i].chkAddition.Checked = chArr[i].AdditionLowChk || chArr[i].AdditionHighChk;
                        if (chArr[i].AdditionLowChk)
                        {
                            chArray[i].cmbAddition.SelectedIndex = 0;
                            chArray[i].txtAddition.Text = this.Warningtext(chArr[i].AdditionLowChk, chArr[i].AdditionLowValue, chArr[i].Decimal);
                        }
                        else
                        {
                            chArray[i].cmbAddition.SelectedIndex = 1;
                            chArray[i].txtAddition.Text = this.Warningtext(chArr[i].AdditionHighChk, chArr[i].AdditionHighValue, chArr[i].Decimal);
                        }
                        chArray[i].txtAddition.FormatPrepares();
                        chArray[i].lblAddLow.Text = chArr[i].Unit + "・Day";
                        if (chArr[i].AdditionLowChk || chArr[i].AdditionHighChk)
                        {
                            chArray[i].txtAdditiondf.Enabled = true;
                        }
                        chArray[i].txtAdditiondf.pMaxNum = absMax;
                        chArray[i].txtAdditiondf.pMinNum = absMin;
                        chArray[i].txtAdditiondf.MaxLength += chArr[i].Decimal;
                        chArray[i].txtAdditiondf.pDecimalLength = (int) chArr[i].Decimal;
                        // The reference value is shown only when either accumulation alarm is on;
                        // otherwise Warningtext leaves it blank. Its range is the channel's
                        // absolute alarm range.
                        chArray[i].txtAdditiondf.Text = this.Warningtext(chArr[i].AdditionLowChk || chArr[i].AdditionHighChk, chArr[i].AdditionRefValue, chArr[i].Decimal);
                        chArray[i].txtAdditiondf.FormatPrepares();
                        chArray[i].lblAdddf.Text = chArr[i].Unit;
                    }
                    else
                    {
                        chArray[i].chkAddition.Visible = false;
                        chArray[i].cmbAddition.Visible = false;
                        chArray[i].txtAddition.Visible = false;
                        chArray[i].lblAdddf.Visible = false;
                        chArray[i].txtAdditiondf.Visible = false;
                        chArray[i].lblAddLow.Visible = false;
                        chArray[i].lblAdd.Visible = false;
                        chArray[i].lblUpDownNum.Visible = false;
                        chArray[i].lblAddLow.Text = string.Empty;
                        chArray[i].lblAdddf.Text = string.Empty;
                    }
                    // At version 2 or later the rate-alarm count control is shown for every
                    // channel, including channels without accumulation controls.
                    chArray[i].lblUpDownNum.Visible = true;
                    chArray[i].numUpDown.Visible = true;
                    chArray[i].lblUpDownUnit.Visible = true;
                    chArray[i].lblUpDownUnit.Visible = true;
                    chArray[i].numUpDown.Text = chArr[i].UpandDownNum.ToString();
                }
                else
                {
                    chArray[i].chkAddition.Visible = false;
                    chArray[i].cmbAddition.Visible = false;
                    chArray[i].txtAddition.Visible = false;
                    chArray[i].lblAdddf.Visible = false;
                    chArray[i].txtAdditiondf.Visible = false;
                    chArray[i].lblAddLow.Visible = false;
                    chArray[i].lblAdd.Visible = false;
                    chArray[i].lblUpDownNum.Visible = false;
                    chArray[i].numUpDown.Visible = false;
                    chArray[i].lblUpDownUnit.Visible = false;
                    chArray[i].lblUpDownUnit.Visible = false;
                }
                chArray[i].txtOffset.pMaxNum = offsetMax;
                chArray[i].txtOffset.pMinNum = offsetMin;
                chArray[i].txtOffset.MaxLength += chArr[i].Decimal;
                chArray[i].txtOffset.pDecimalLength = (int) chArr[i].Decimal;
                // The offset is always formatted as if checked, so it never appears blank.
                chArray[i].txtOffset.Text = this.Warningtext(true, chArr[i].Offset, chArr[i].Decimal);
                chArray[i].txtOffset.FormatPrepares();
                chArray[i].numWarningNum.Text = chArr[i].WarningNum.ToString();
            }
            // Key lock index 0 means locked and 1 means unlocked; SetTransmitter reads the index
            // back the same way.
            if (this.m_RootVersion >= 2)
            {
                this.lblKeyLock.Visible = true;
                this.cmbKeyLock.Visible = true;
                if (transmitter.KeyLock)
                {
                    this.cmbKeyLock.SelectedIndex = 0;
                }
                else
                {
                    this.cmbKeyLock.SelectedIndex = 1;
                }
                // Terminal block output takes precedence over external trigger input, and with
                // neither flag both radios are cleared. The group is shown only for types with bit
                // 0x10 set.
                if (transmitter.TerminalBlock)
                {
                    this.rdoTerminalBlock.Checked = true;
                }
                else if (transmitter.OutWarning)
                {
                    this.rdoOutWarning.Checked = true;
                }
                else
                {
                    this.rdoTerminalBlock.Checked = false;
                    this.rdoOutWarning.Checked = false;
                }
                if ((transmitter.Type & 0x10) == 0x10)
                {
                    this.gpOutWrning.Visible = true;
                }
            }
            else
            {
                this.lblKeyLock.Visible = false;
                this.cmbKeyLock.Visible = false;
                this.gpOutWrning.Visible = false;
            }
            this.ucTransmitterCheck3.chkAllTransmitter.Checked = true;
            this.ucTransmitterCheck3.GroupAdd(this.m_group);
            // Stored watch times outside the start picker's range are replaced by a fixed midnight
            // value, which the HH:mm pickers show as 00:00. Both times are checked against
            // dtKansiStart's range.
            if ((transmitter.WarninWatchTime1 >= this.dtKansiStart.MinDate) && (transmitter.WarninWatchTime1 <= this.dtKansiStart.MaxDate))
            {
                this.dtKansiStart.Value = transmitter.WarninWatchTime1;
            }
            else
            {
                this.dtKansiStart.Value = DateTime.Parse("1753/01/01 00:00:00");
            }
            if ((transmitter.WarninWatchTime2 >= this.dtKansiStart.MinDate) && (transmitter.WarninWatchTime2 <= this.dtKansiStart.MaxDate))
            {
                this.dtKansiEnd.Value = transmitter.WarninWatchTime2;
            }
            else
            {
                this.dtKansiEnd.Value = DateTime.Parse("1753/01/01 00:00:00");
            }
            // Decodes the weekday mask bit by bit. A mask of 0x3E (2 + 4 + 8 + 16 + 32) checks
            // Monday to Friday and clears Sunday and Saturday.
            if ((transmitter.WarninWatchWeek & 1) != 0)
            {
                this.chkSunday.Checked = true;
            }
            else
            {
                this.chkSunday.Checked = false;
            }
            if ((transmitter.WarninWatchWeek & 2) != 0)
            {
                this.chkMonday.Checked = true;
            }
            else
            {
                this.chkMonday.Checked = false;
            }
            if ((transmitter.WarninWatchWeek & 4) != 0)
            {
                this.chkTuesday.Checked = true;
            }
            else
            {
                this.chkTuesday.Checked = false;
            }
            if ((transmitter.WarninWatchWeek & 8) != 0)
            {
                this.chkWednesday.Checked = true;
            }
            else
            {
                this.chkWednesday.Checked = false;
            }
            if ((transmitter.WarninWatchWeek & 0x10) != 0)
            {
                this.chkThursday.Checked = true;
            }
            else
            {
                this.chkThursday.Checked = false;
            }
            if ((transmitter.WarninWatchWeek & 0x20) != 0)
            {
                this.chkFriday.Checked = true;
            }
            else
            {
                this.chkFriday.Checked = false;
            }
            if ((transmitter.WarninWatchWeek & 0x40) != 0)
            {
                this.chkSaturday.Checked = true;
            }
            else
            {
                this.chkSaturday.Checked = false;
            }
            // The two mode radios are set to opposite values from WatchAlways, and
            // rdoWatchAlways_CheckedChanged then enables or disables the time pickers to match.
            this.rdoWatchAlways.Checked = transmitter.WatchAlways;
            this.rdoPeriod.Checked = !transmitter.WatchAlways;
            this.ScalingSelect();
        }

        /// <summary>
        /// Encodes the text to Shift_JIS and decodes it again. With the default replacement
        /// fallback, an unmappable character comes back changed, so true means the text cannot be
        /// stored in Shift_JIS. txtScalingUnit_KeyPress blocks such keys.
        /// </summary>
        private bool IsShiftJis(string checkString)
        {
            byte[] bytes = Encoding.GetEncoding("shift_jis").GetBytes(checkString);
            string roundTrip = Encoding.GetEncoding("shift_jis").GetString(bytes);
            return (checkString != roundTrip);
        }

        /// <summary>
        /// Counts the digits after the decimal point once trailing zeros are trimmed. 1.2500 gives
        /// 2 and 0.5 gives 1, while 100 and 3 give 0 because no point remains. SetTransmitter
        /// stores the result as each coefficient's decimal count.
        /// </summary>
        private short GetPrecision(decimal price)
        {
            string trimmed = price.ToString().TrimEnd(new char[] { '0' });
            int index = trimmed.IndexOf('.');
            if (index == -1)
            {
                return 0;
            }
            return (short) trimmed.Substring(index + 1).Length;
        }

        /// <summary>
        /// Builds every control with its layout, ranges and captions, and subscribes the event
        /// handlers above. The voltage boxes accept ±9.999 with 3 decimals, the direct A and B
        /// boxes accept ±30000 with 4, and the y boxes start at ±30. The scaling conversion group,
        /// the preheat controls and the alarm output group start hidden, and SetControl reveals
        /// them.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.ucTransmitterCheck3 = new AnalysisMD.uc.ucTransmitterCheck();
            this.chkSunday = new System.Windows.Forms.CheckBox();
            this.chkMonday = new System.Windows.Forms.CheckBox();
            this.chkTuesday = new System.Windows.Forms.CheckBox();
            this.chkSaturday = new System.Windows.Forms.CheckBox();
            this.chkWednesday = new System.Windows.Forms.CheckBox();
            this.chkFriday = new System.Windows.Forms.CheckBox();
            this.chkThursday = new System.Windows.Forms.CheckBox();
            this.btnnowatch = new System.Windows.Forms.Button();
            this.btneveryday = new System.Windows.Forms.Button();
            this.dtKansiEnd = new System.Windows.Forms.DateTimePicker();
            this.dtKansiStart = new System.Windows.Forms.DateTimePicker();
            this.label23 = new System.Windows.Forms.Label();
            this.ucCH1 = new AnalysisMD.ucCH();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label17 = new System.Windows.Forms.Label();
            this.cmbSampling = new AnalysisMD.ctl.ExComboBox();
            this.label14 = new System.Windows.Forms.Label();
            this.cmbSyuroku = new AnalysisMD.ctl.ExComboBox();
            this.ucTransmitterCheck1 = new AnalysisMD.uc.ucTransmitterCheck();
            this.lblName = new System.Windows.Forms.Label();
            this.lblGroup = new System.Windows.Forms.Label();
            this.lblID = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnWrite = new System.Windows.Forms.Button();
            this.progSetting = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.pnSetting = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.pnLog = new System.Windows.Forms.Panel();
            this.cmbPreheat = new AnalysisMD.ctl.ExComboBox();
            this.lblPreheat = new System.Windows.Forms.Label();
            this.cmbKeyLock = new AnalysisMD.ctl.ExComboBox();
            this.lblKeyLock = new System.Windows.Forms.Label();
            this.tabScaling = new System.Windows.Forms.TabPage();
            this.pnScaling = new System.Windows.Forms.Panel();
            this.chkScaling = new System.Windows.Forms.CheckBox();
            this.gpScaling = new System.Windows.Forms.GroupBox();
            this.gpConversion = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.pnZeroSpan = new System.Windows.Forms.Panel();
            this.lblZero = new AnalysisMD.ctl.ExNumLabel();
            this.lblSpan = new AnalysisMD.ctl.ExNumLabel();
            this.label12 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.lblScalingUnit2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblScalingUnit1 = new System.Windows.Forms.Label();
            this.txty2 = new AnalysisMD.NumTextBox();
            this.lblspanunit = new System.Windows.Forms.Label();
            this.txtx2 = new AnalysisMD.NumTextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.txty1 = new AnalysisMD.NumTextBox();
            this.lblzerounit = new System.Windows.Forms.Label();
            this.txtx1 = new AnalysisMD.NumTextBox();
            this.gpScalingDirect = new System.Windows.Forms.GroupBox();
            this.chkDirect = new System.Windows.Forms.CheckBox();
            this.pnScaling2 = new System.Windows.Forms.Panel();
            this.txtB = new AnalysisMD.NumTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtA = new AnalysisMD.NumTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.chkLowLimit = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtScalingUnit = new AnalysisMD.ctl.ExTextBox();
            this.cmbScalingDecimal = new AnalysisMD.ctl.ExComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.tabCH1 = new System.Windows.Forms.TabPage();
            this.pnCH1 = new System.Windows.Forms.Panel();
            this.tabCH2 = new System.Windows.Forms.TabPage();
            this.pnCH2 = new System.Windows.Forms.Panel();
            this.ucCH2 = new AnalysisMD.ucCH();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.pnWarning = new System.Windows.Forms.Panel();
            this.gpOutWrning = new System.Windows.Forms.GroupBox();
            this.rdoTerminalBlock = new System.Windows.Forms.RadioButton();
            this.rdoOutWarning = new System.Windows.Forms.RadioButton();
            this.gpWarningMonitor = new System.Windows.Forms.GroupBox();
            this.pnPeriod = new System.Windows.Forms.Panel();
            this.rdoPeriod = new System.Windows.Forms.RadioButton();
            this.rdoWatchAlways = new System.Windows.Forms.RadioButton();
            this.gpWarningWeek = new System.Windows.Forms.GroupBox();
            this.btnRead = new System.Windows.Forms.Button();
            this.pnALL = new System.Windows.Forms.Panel();
            this.dgvSelect = new System.Windows.Forms.DataGridView();
            this.colItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblTimeOut = new AnalysisMD.ctl.ExLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label lbl1 = new System.Windows.Forms.Label();
            this.groupBox3.SuspendLayout();
            this.pnSetting.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.pnLog.SuspendLayout();
            this.tabScaling.SuspendLayout();
            this.pnScaling.SuspendLayout();
            this.gpScaling.SuspendLayout();
            this.gpConversion.SuspendLayout();
            this.pnZeroSpan.SuspendLayout();
            this.gpScalingDirect.SuspendLayout();
            this.pnScaling2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tabCH1.SuspendLayout();
            this.pnCH1.SuspendLayout();
            this.tabCH2.SuspendLayout();
            this.pnCH2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.pnWarning.SuspendLayout();
            this.gpOutWrning.SuspendLayout();
            this.gpWarningMonitor.SuspendLayout();
            this.pnPeriod.SuspendLayout();
            this.gpWarningWeek.SuspendLayout();
            this.pnALL.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) this.dgvSelect).BeginInit();
            this.panel1.SuspendLayout();
            base.SuspendLayout();
            lbl1.AutoSize = true;
            lbl1.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            lbl1.Location = new Point(0x1b, 0x12);
            lbl1.Name = "lbl1";
            lbl1.Size = new Size(40, 0x10);
            lbl1.TabIndex = 1;
            lbl1.Text = "名称";
            this.tabPage1.Location = new Point(4, 0x19);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new Size(0x3d1, 0x25f);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "送信器基本設定";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.ucTransmitterCheck3.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.ucTransmitterCheck3.Location = new Point(0x134, 0x106);
            this.ucTransmitterCheck3.Margin = new System.Windows.Forms.Padding(4);
            this.ucTransmitterCheck3.Name = "ucTransmitterCheck3";
            this.ucTransmitterCheck3.Size = new Size(240, 0x40);
            this.ucTransmitterCheck3.TabIndex = 0x8b;
            this.ucTransmitterCheck3.Visible = false;
            this.chkSunday.AutoSize = true;
            this.chkSunday.Location = new Point(0x13, 40);
            this.chkSunday.Name = "chkSunday";
            this.chkSunday.Size = new Size(0x3b, 20);
            this.chkSunday.TabIndex = 0xa7;
            this.chkSunday.Text = "日曜";
            this.chkSunday.UseVisualStyleBackColor = true;
            this.chkMonday.AutoSize = true;
            this.chkMonday.Location = new Point(0x54, 40);
            this.chkMonday.Name = "chkMonday";
            this.chkMonday.Size = new Size(0x3b, 20);
            this.chkMonday.TabIndex = 160;
            this.chkMonday.Text = "月曜";
            this.chkMonday.UseVisualStyleBackColor = true;
            this.chkTuesday.AutoSize = true;
            this.chkTuesday.Location = new Point(0x95, 40);
            this.chkTuesday.Name = "chkTuesday";
            this.chkTuesday.Size = new Size(0x3b, 20);
            this.chkTuesday.TabIndex = 0xa1;
            this.chkTuesday.Text = "火曜";
            this.chkTuesday.UseVisualStyleBackColor = true;
            this.chkSaturday.AutoSize = true;
            this.chkSaturday.Location = new Point(0x95, 0x4b);
            this.chkSaturday.Name = "chkSaturday";
            this.chkSaturday.Size = new Size(0x3b, 20);
            this.chkSaturday.TabIndex = 0xa5;
            this.chkSaturday.Text = "土曜";
            this.chkSaturday.UseVisualStyleBackColor = true;
            this.chkWednesday.AutoSize = true;
            this.chkWednesday.Location = new Point(0xd5, 40);
            this.chkWednesday.Name = "chkWednesday";
            this.chkWednesday.Size = new Size(0x3b, 20);
            this.chkWednesday.TabIndex = 0xa2;
            this.chkWednesday.Text = "水曜";
            this.chkWednesday.UseVisualStyleBackColor = true;
            this.chkFriday.AutoSize = true;
            this.chkFriday.Location = new Point(0x54, 0x4b);
            this.chkFriday.Name = "chkFriday";
            this.chkFriday.Size = new Size(0x3b, 20);
            this.chkFriday.TabIndex = 0xa4;
            this.chkFriday.Text = "金曜";
            this.chkFriday.UseVisualStyleBackColor = true;
            this.chkThursday.AutoSize = true;
            this.chkThursday.Location = new Point(0x13, 0x4b);
            this.chkThursday.Name = "chkThursday";
            this.chkThursday.Size = new Size(0x3b, 20);
            this.chkThursday.TabIndex = 0xa3;
            this.chkThursday.Text = "木曜";
            this.chkThursday.UseVisualStyleBackColor = true;
            this.btnnowatch.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.btnnowatch.Location = new Point(0x11e, 0x47);
            this.btnnowatch.Name = "btnnowatch";
            this.btnnowatch.Size = new Size(100, 0x1d);
            this.btnnowatch.TabIndex = 0x8b;
            this.btnnowatch.Text = "監視しない";
            this.btnnowatch.UseVisualStyleBackColor = true;
            this.btnnowatch.Click += new EventHandler(this.btnnowatch_Click);
            this.btneveryday.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.btneveryday.Location = new Point(0x11e, 0x22);
            this.btneveryday.Name = "btneveryday";
            this.btneveryday.Size = new Size(100, 0x1f);
            this.btneveryday.TabIndex = 0x8a;
            this.btneveryday.Text = "毎日";
            this.btneveryday.UseVisualStyleBackColor = true;
            this.btneveryday.Click += new EventHandler(this.btneveryday_Click);
            this.dtKansiEnd.CustomFormat = "HH:mm";
            this.dtKansiEnd.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.dtKansiEnd.Format = DateTimePickerFormat.Custom;
            this.dtKansiEnd.Location = new Point(0x85, 4);
            this.dtKansiEnd.Name = "dtKansiEnd";
            this.dtKansiEnd.ShowUpDown = true;
            this.dtKansiEnd.Size = new Size(0x60, 0x17);
            this.dtKansiEnd.TabIndex = 152;
            this.dtKansiStart.CustomFormat = "HH:mm";
            this.dtKansiStart.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.dtKansiStart.Format = DateTimePickerFormat.Custom;
            this.dtKansiStart.Location = new Point(1, 4);
            this.dtKansiStart.Name = "dtKansiStart";
            this.dtKansiStart.ShowUpDown = true;
            this.dtKansiStart.Size = new Size(0x60, 0x17);
            this.dtKansiStart.TabIndex = 151;
            this.label23.AutoSize = true;
            this.label23.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label23.Location = new Point(0x67, 7);
            this.label23.Name = "label23";
            this.label23.Size = new Size(0x18, 0x10);
            this.label23.TabIndex = 150;
            this.label23.Text = "～";
            this.ucCH1.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.ucCH1.Font = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.ucCH1.Location = new Point(6, 13);
            this.ucCH1.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.ucCH1.Name = "ucCH1";
            this.ucCH1.Size = new Size(0x219, 0x13e);
            this.ucCH1.TabIndex = 0x86;
            this.groupBox3.Controls.Add(this.label17);
            this.groupBox3.Controls.Add(this.cmbSampling);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.cmbSyuroku);
            this.groupBox3.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.groupBox3.Location = new Point(13, 0x11);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(0x120, 0x72);
            this.groupBox3.TabIndex = 0x17;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "収録設定";
            this.label17.AutoSize = true;
            this.label17.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label17.Location = new Point(0x2e, 0x44);
            this.label17.Name = "label17";
            this.label17.Size = new Size(0x48, 0x10);
            this.label17.TabIndex = 0x59;
            this.label17.Text = "収録間隔";
            this.cmbSampling.AutoCompleteCustomSource.AddRange(new string[] { "5sec", "10sec", "30sec", "1min", "5min", "10min", "15min", "30min", "1hour", "2hour", "3hour" });
            this.cmbSampling.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSampling.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.cmbSampling.FormattingEnabled = true;
            this.cmbSampling.Items.AddRange(new object[] { "5sec", "10sec", "30sec", "1min", "5min", "10min", "15min", "30min", "1hour", "2hour", "3hour" });
            this.cmbSampling.Location = new Point(0x77, 0x41);
            this.cmbSampling.Name = "cmbSampling";
            this.cmbSampling.pCangingBackColor = Color.Yellow;
            this.cmbSampling.pCangingForeColor = Color.Black;
            this.cmbSampling.pCheckValue = null;
            this.cmbSampling.pDefaultBackColor = Color.Empty;
            this.cmbSampling.pDefaultForeColor = Color.Empty;
            this.cmbSampling.Size = new Size(0x45, 0x18);
            this.cmbSampling.TabIndex = 0x5c;
            this.label14.AutoSize = true;
            this.label14.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label14.Location = new Point(9, 0x21);
            this.label14.Name = "label14";
            this.label14.Size = new Size(0x6d, 0x10);
            this.label14.TabIndex = 0x1b;
            this.label14.Text = "収録モード設定";
            this.cmbSyuroku.AutoCompleteCustomSource.AddRange(new string[] { "エンドレス収録", "ワンタイム収録" });
            this.cmbSyuroku.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSyuroku.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.cmbSyuroku.FormattingEnabled = true;
            this.cmbSyuroku.Items.AddRange(new object[] { "ワンタイム収録", "エンドレス収録" });
            this.cmbSyuroku.Location = new Point(0x77, 30);
            this.cmbSyuroku.Name = "cmbSyuroku";
            this.cmbSyuroku.pCangingBackColor = Color.Yellow;
            this.cmbSyuroku.pCangingForeColor = Color.Black;
            this.cmbSyuroku.pCheckValue = null;
            this.cmbSyuroku.pDefaultBackColor = Color.Empty;
            this.cmbSyuroku.pDefaultForeColor = Color.Empty;
            this.cmbSyuroku.Size = new Size(0x8f, 0x18);
            this.cmbSyuroku.TabIndex = 0x17;
            this.ucTransmitterCheck1.Font = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.ucTransmitterCheck1.Location = new Point(0x144, 0x1a);
            this.ucTransmitterCheck1.Margin = new System.Windows.Forms.Padding(4);
            this.ucTransmitterCheck1.Name = "ucTransmitterCheck1";
            this.ucTransmitterCheck1.Size = new Size(0xcb, 0x3b);
            this.ucTransmitterCheck1.TabIndex = 0x8d;
            this.ucTransmitterCheck1.Visible = false;
            this.lblName.BackColor = Color.White;
            this.lblName.BorderStyle = BorderStyle.FixedSingle;
            this.lblName.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.lblName.Location = new Point(70, 14);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(0xd6, 0x17);
            this.lblName.TabIndex = 0xd1;
            this.lblName.TextAlign = ContentAlignment.MiddleLeft;
            this.lblGroup.BackColor = Color.White;
            this.lblGroup.BorderStyle = BorderStyle.FixedSingle;
            this.lblGroup.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.lblGroup.Location = new Point(70, 0x54);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new Size(0xd6, 0x17);
            this.lblGroup.TabIndex = 0xce;
            this.lblGroup.TextAlign = ContentAlignment.MiddleLeft;
            this.lblID.BackColor = Color.White;
            this.lblID.BorderStyle = BorderStyle.FixedSingle;
            this.lblID.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.lblID.Location = new Point(70, 0x2f);
            this.lblID.Name = "lblID";
            this.lblID.Size = new Size(0xd6, 0x17);
            this.lblID.TabIndex = 0xcd;
            this.lblID.TextAlign = ContentAlignment.MiddleLeft;
            this.label1.AutoSize = true;
            this.label1.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label1.Location = new Point(0x27, 50);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x16, 0x10);
            this.label1.TabIndex = 3;
            this.label1.Text = "ID";
            this.label2.AutoSize = true;
            this.label2.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label2.Location = new Point(5, 0x57);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x3a, 0x10);
            this.label2.TabIndex = 5;
            this.label2.Text = "グループ";
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnCancel.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.btnCancel.Location = new Point(0x25e, 0x23b);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(0x77, 0x21);
            this.btnCancel.TabIndex = 0x39;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnCancel.MouseEnter += new EventHandler(this.btnCancel_MouseEnter);
            this.btnWrite.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnWrite.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.btnWrite.Location = new Point(0x1d3, 0x23b);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new Size(0x77, 0x21);
            this.btnWrite.TabIndex = 0x38;
            this.btnWrite.Text = "設定適用";
            this.btnWrite.UseVisualStyleBackColor = true;
            this.btnWrite.Click += new EventHandler(this.btnWrite_Click);
            this.btnWrite.MouseEnter += new EventHandler(this.btnWrite_MouseEnter);
            this.progSetting.Location = new Point(0x16e, 0x41);
            this.progSetting.Name = "progSetting";
            this.progSetting.Size = new Size(0xe4, 0x1d);
            this.progSetting.TabIndex = 0x3a;
            this.lblStatus.BackColor = Color.White;
            this.lblStatus.BorderStyle = BorderStyle.FixedSingle;
            this.lblStatus.Font = new Font("MS UI Gothic", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0x80);
            this.lblStatus.Location = new Point(0x16e, 0x1d);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new Size(0xe4, 0x1d);
            this.lblStatus.TabIndex = 0x3b;
            this.lblStatus.Text = "通信待機中";
            this.lblStatus.TextAlign = ContentAlignment.MiddleCenter;
            this.pnSetting.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Top;
            this.pnSetting.BackColor = Color.White;
            this.pnSetting.BorderStyle = BorderStyle.FixedSingle;
            this.pnSetting.Controls.Add(this.tabControl1);
            this.pnSetting.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.pnSetting.Location = new Point(0x93, 0);
            this.pnSetting.Name = "pnSetting";
            this.pnSetting.Size = new Size(0x235, 0x1a9);
            this.pnSetting.TabIndex = 0x8a;
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabScaling);
            this.tabControl1.Controls.Add(this.tabCH1);
            this.tabControl1.Controls.Add(this.tabCH2);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(0x233, 0x1a7);
            this.tabControl1.TabIndex = 0x8d;
            this.tabPage4.Controls.Add(this.pnLog);
            this.tabPage4.Location = new Point(4, 0x1a);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new Size(0x22b, 0x189);
            this.tabPage4.TabIndex = 4;
            this.tabPage4.Text = "基本設定";
            this.tabPage4.UseVisualStyleBackColor = true;
            this.pnLog.Controls.Add(this.cmbPreheat);
            this.pnLog.Controls.Add(this.lblPreheat);
            this.pnLog.Controls.Add(this.ucTransmitterCheck1);
            this.pnLog.Controls.Add(this.cmbKeyLock);
            this.pnLog.Controls.Add(this.lblKeyLock);
            this.pnLog.Controls.Add(this.groupBox3);
            this.pnLog.Dock = DockStyle.Fill;
            this.pnLog.Location = new Point(0, 0);
            this.pnLog.Name = "pnLog";
            this.pnLog.Size = new Size(0x22b, 0x189);
            this.pnLog.TabIndex = 0;
            this.cmbPreheat.AutoCompleteCustomSource.AddRange(new string[] { "5sec", "10sec", "30sec", "1min", "5min", "10min", "15min", "30min", "1hour", "2hour", "3hour" });
            this.cmbPreheat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPreheat.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.cmbPreheat.FormattingEnabled = true;
            this.cmbPreheat.Items.AddRange(new object[] { "off", "1sec", "2sec", "5sec", "10sec", "30sec", "1min" });
            this.cmbPreheat.Location = new Point(0x75, 0xc7);
            this.cmbPreheat.Name = "cmbPreheat";
            this.cmbPreheat.pCangingBackColor = Color.Yellow;
            this.cmbPreheat.pCangingForeColor = Color.Black;
            this.cmbPreheat.pCheckValue = null;
            this.cmbPreheat.pDefaultBackColor = Color.Empty;
            this.cmbPreheat.pDefaultForeColor = Color.Empty;
            this.cmbPreheat.Size = new Size(0x45, 0x18);
            this.cmbPreheat.TabIndex = 0x5d;
            this.cmbPreheat.Visible = false;
            this.lblPreheat.AutoSize = true;
            this.lblPreheat.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.lblPreheat.Location = new Point(13, 0xca);
            this.lblPreheat.Name = "lblPreheat";
            this.lblPreheat.Size = new Size(0x62, 0x10);
            this.lblPreheat.TabIndex = 0xe3;
            this.lblPreheat.Text = "プレヒート設定";
            this.lblPreheat.Visible = false;
            this.cmbKeyLock.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbKeyLock.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.cmbKeyLock.FormattingEnabled = true;
            this.cmbKeyLock.Items.AddRange(new object[] { "キーロック設定", "キーロック解除" });
            this.cmbKeyLock.Location = new Point(0x75, 0x9f);
            this.cmbKeyLock.Name = "cmbKeyLock";
            this.cmbKeyLock.pCangingBackColor = Color.Yellow;
            this.cmbKeyLock.pCangingForeColor = Color.Black;
            this.cmbKeyLock.pCheckValue = null;
            this.cmbKeyLock.pDefaultBackColor = Color.Empty;
            this.cmbKeyLock.pDefaultForeColor = Color.Empty;
            this.cmbKeyLock.Size = new Size(0x95, 0x18);
            this.cmbKeyLock.TabIndex = 0x8f;
            this.lblKeyLock.AutoSize = true;
            this.lblKeyLock.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.lblKeyLock.Location = new Point(13, 0xa2);
            this.lblKeyLock.Name = "lblKeyLock";
            this.lblKeyLock.Size = new Size(0x62, 0x10);
            this.lblKeyLock.TabIndex = 0x8e;
            this.lblKeyLock.Text = "キーロック設定";
            this.tabScaling.Controls.Add(this.pnScaling);
            this.tabScaling.Location = new Point(4, 0x1a);
            this.tabScaling.Name = "tabScaling";
            this.tabScaling.Size = new Size(0x22b, 0x189);
            this.tabScaling.TabIndex = 5;
            this.tabScaling.Text = "スケーリング設定";
            this.tabScaling.UseVisualStyleBackColor = true;
            this.pnScaling.Controls.Add(this.chkScaling);
            this.pnScaling.Controls.Add(this.gpScaling);
            this.pnScaling.Dock = DockStyle.Fill;
            this.pnScaling.Location = new Point(0, 0);
            this.pnScaling.Name = "pnScaling";
            this.pnScaling.Size = new Size(0x22b, 0x189);
            this.pnScaling.TabIndex = 1;
            this.chkScaling.AutoSize = true;
            this.chkScaling.Location = new Point(0x17, 0x10);
            this.chkScaling.Name = "chkScaling";
            this.chkScaling.Size = new Size(200, 20);
            this.chkScaling.TabIndex = 244;
            this.chkScaling.Text = "スケーリング機能を使用する";
            this.chkScaling.UseVisualStyleBackColor = true;
            this.chkScaling.CheckedChanged += new EventHandler(this.chkScaling_CheckedChanged);
            this.gpScaling.Controls.Add(this.gpConversion);
            this.gpScaling.Controls.Add(this.gpScalingDirect);
            this.gpScaling.Controls.Add(this.chkLowLimit);
            this.gpScaling.Controls.Add(this.groupBox1);
            this.gpScaling.Location = new Point(12, 0x10);
            this.gpScaling.Name = "gpScaling";
            this.gpScaling.Size = new Size(0x213, 0x16b);
            this.gpScaling.TabIndex = 245;
            this.gpScaling.TabStop = false;
            this.gpConversion.Controls.Add(this.label15);
            this.gpConversion.Controls.Add(this.label13);
            this.gpConversion.Controls.Add(this.label10);
            this.gpConversion.Controls.Add(this.label8);
            this.gpConversion.Controls.Add(this.pnZeroSpan);
            this.gpConversion.Location = new Point(11, 0x61);
            this.gpConversion.Name = "gpConversion";
            this.gpConversion.Size = new Size(0x1d4, 0xaf);
            this.gpConversion.TabIndex = 0xa4;
            this.gpConversion.TabStop = false;
            this.gpConversion.Text = "変換設定";
            this.gpConversion.Visible = false;
            this.label15.AutoSize = true;
            this.label15.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label15.Location = new Point(15, 0x19);
            this.label15.Name = "label15";
            this.label15.Size = new Size(0x14e, 0x10);
            this.label15.TabIndex = 0xf5;
            this.label15.Text = "スケーリング機能は次の演算式でデータを変換します\r\n";
            this.label13.AutoSize = true;
            this.label13.Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0x80);
            this.label13.Location = new Point(0x45, 0x31);
            this.label13.Name = "label13";
            this.label13.Size = new Size(0x12f, 0x10);
            this.label13.TabIndex = 0xf4;
            this.label13.Text = "スケーリング結果=電圧値×係数A＋係数B";
            this.label10.AutoSize = true;
            this.label10.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label10.Location = new Point(0x8b, 0x51);
            this.label10.Name = "label10";
            this.label10.Size = new Size(0x6f, 0x10);
            this.label10.TabIndex = 0xf3;
            this.label10.Text = "スケーリング結果";
            this.label8.AutoSize = true;
            this.label8.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label8.Location = new Point(0x13, 0x51);
            this.label8.Name = "label8";
            this.label8.Size = new Size(0x38, 0x10);
            this.label8.TabIndex = 0xf2;
            this.label8.Text = "電圧値";
            this.pnZeroSpan.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.pnZeroSpan.Controls.Add(this.lblZero);
            this.pnZeroSpan.Controls.Add(this.lblSpan);
            this.pnZeroSpan.Controls.Add(this.label12);
            this.pnZeroSpan.Controls.Add(this.label6);
            this.pnZeroSpan.Controls.Add(this.label7);
            this.pnZeroSpan.Controls.Add(this.lblScalingUnit2);
            this.pnZeroSpan.Controls.Add(this.label3);
            this.pnZeroSpan.Controls.Add(this.lblScalingUnit1);
            this.pnZeroSpan.Controls.Add(this.txty2);
            this.pnZeroSpan.Controls.Add(this.lblspanunit);
            this.pnZeroSpan.Controls.Add(this.txtx2);
            this.pnZeroSpan.Controls.Add(this.label20);
            this.pnZeroSpan.Controls.Add(this.txty1);
            this.pnZeroSpan.Controls.Add(this.lblzerounit);
            this.pnZeroSpan.Controls.Add(this.txtx1);
            this.pnZeroSpan.Location = new Point(12, 100);
            this.pnZeroSpan.Name = "pnZeroSpan";
            this.pnZeroSpan.Size = new Size(450, 0x3f);
            this.pnZeroSpan.TabIndex = 0xe3;
            this.lblZero.BorderStyle = BorderStyle.FixedSingle;
            this.lblZero.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.lblZero.Location = new Point(0x15f, 0x25);
            this.lblZero.Name = "lblZero";
            this.lblZero.pDecimal = true;
            this.lblZero.pDecimalLength = 3;
            this.lblZero.Size = new Size(0x5f, 0x17);
            this.lblZero.TabIndex = 0xe7;
            this.lblZero.Text = "1.1";
            this.lblZero.TextAlign = ContentAlignment.MiddleRight;
            this.lblSpan.BorderStyle = BorderStyle.FixedSingle;
            this.lblSpan.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.lblSpan.Location = new Point(0x15f, 4);
            this.lblSpan.Name = "lblSpan";
            this.lblSpan.pDecimal = true;
            this.lblSpan.pDecimalLength = 4;
            this.lblSpan.Size = new Size(0x5f, 0x17);
            this.lblSpan.TabIndex = 230;
            this.lblSpan.Text = "1.0";
            this.lblSpan.TextAlign = ContentAlignment.MiddleRight;
            this.label12.AutoSize = true;
            this.label12.Font = new Font("MS UI Gothic", 15.75f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label12.Location = new Point(0x110, 0x15);
            this.label12.Name = "label12";
            this.label12.Size = new Size(0x1f, 0x15);
            this.label12.TabIndex = 0xe5;
            this.label12.Text = "⇒";
            this.label6.AutoSize = true;
            this.label6.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label6.Location = new Point(300, 40);
            this.label6.Name = "label6";
            this.label6.Size = new Size(50, 0x10);
            this.label6.TabIndex = 0xe4;
            this.label6.Text = "係数B";
            this.label7.AutoSize = true;
            this.label7.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label7.Location = new Point(300, 7);
            this.label7.Name = "label7";
            this.label7.Size = new Size(50, 0x10);
            this.label7.TabIndex = 0xe3;
            this.label7.Text = "係数A";
            this.lblScalingUnit2.AutoSize = true;
            this.lblScalingUnit2.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.lblScalingUnit2.Location = new Point(0xe3, 40);
            this.lblScalingUnit2.Name = "lblScalingUnit2";
            this.lblScalingUnit2.Size = new Size(0x27, 0x10);
            this.lblScalingUnit2.TabIndex = 0xe2;
            this.lblScalingUnit2.Text = "ABC";
            this.lblScalingUnit2.UseMnemonic = false;
            this.label3.AutoSize = true;
            this.label3.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label3.Location = new Point(0x69, 40);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0x18, 0x10);
            this.label3.TabIndex = 0xe1;
            this.label3.Text = "→";
            this.lblScalingUnit1.AutoSize = true;
            this.lblScalingUnit1.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.lblScalingUnit1.Location = new Point(0xe3, 7);
            this.lblScalingUnit1.Name = "lblScalingUnit1";
            this.lblScalingUnit1.Size = new Size(0x27, 0x10);
            this.lblScalingUnit1.TabIndex = 0xe2;
            this.lblScalingUnit1.Text = "ABC";
            this.lblScalingUnit1.UseMnemonic = false;
            this.txty2.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.txty2.ImeMode = ImeMode.Off;
            this.txty2.Location = new Point(0x81, 0x25);
            this.txty2.Name = "txty2";
            this.txty2.pDecimal = true;
            this.txty2.pDecimalLength = 3;
            this.txty2.pMaxNum = 30.0;
            this.txty2.pMinNum = -30.0;
            this.txty2.pMinus = true;
            this.txty2.Size = new Size(0x5f, 0x17);
            this.txty2.TabIndex = 10;
            this.txty2.Text = "1.000";
            this.txty2.TextAlign = HorizontalAlignment.Right;
            this.txty2.Validated += new EventHandler(this.txty2_Validated);
            this.lblspanunit.AutoSize = true;
            this.lblspanunit.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.lblspanunit.Location = new Point(0x53, 40);
            this.lblspanunit.Name = "lblspanunit";
            this.lblspanunit.Size = new Size(0x13, 0x10);
            this.lblspanunit.TabIndex = 0xe0;
            this.lblspanunit.Text = "Ｖ";
            this.txtx2.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.txtx2.ImeMode = ImeMode.Off;
            this.txtx2.Location = new Point(7, 0x25);
            this.txtx2.Name = "txtx2";
            this.txtx2.pDecimal = true;
            this.txtx2.pDecimalLength = 3;
            this.txtx2.pMaxNum = 9.999;
            this.txtx2.pMinNum = -9.999;
            this.txtx2.pMinus = true;
            this.txtx2.Size = new Size(0x49, 0x17);
            this.txtx2.TabIndex = 9;
            this.txtx2.Text = "1.00";
            this.txtx2.TextAlign = HorizontalAlignment.Right;
            this.txtx2.Leave += new EventHandler(this.txtSpanVolt_Leave);
            this.label20.AutoSize = true;
            this.label20.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label20.Location = new Point(0x69, 7);
            this.label20.Name = "label20";
            this.label20.Size = new Size(0x18, 0x10);
            this.label20.TabIndex = 0xdf;
            this.label20.Text = "→";
            this.txty1.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.txty1.ImeMode = ImeMode.Off;
            this.txty1.Location = new Point(0x81, 4);
            this.txty1.Name = "txty1";
            this.txty1.pDecimal = true;
            this.txty1.pDecimalLength = 3;
            this.txty1.pMaxNum = 30.0;
            this.txty1.pMinNum = -30.0;
            this.txty1.pMinus = true;
            this.txty1.Size = new Size(0x5f, 0x17);
            this.txty1.TabIndex = 8;
            this.txty1.Text = "0.000";
            this.txty1.TextAlign = HorizontalAlignment.Right;
            this.txty1.Validated += new EventHandler(this.txty1_Validated);
            this.lblzerounit.AutoSize = true;
            this.lblzerounit.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.lblzerounit.Location = new Point(0x53, 7);
            this.lblzerounit.Name = "lblzerounit";
            this.lblzerounit.Size = new Size(0x13, 0x10);
            this.lblzerounit.TabIndex = 220;
            this.lblzerounit.Text = "Ｖ";
            this.txtx1.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.txtx1.ImeMode = ImeMode.Off;
            this.txtx1.Location = new Point(7, 4);
            this.txtx1.Name = "txtx1";
            this.txtx1.pDecimal = true;
            this.txtx1.pDecimalLength = 3;
            this.txtx1.pMaxNum = 9.999;
            this.txtx1.pMinNum = -9.999;
            this.txtx1.pMinus = true;
            this.txtx1.Size = new Size(0x49, 0x17);
            this.txtx1.TabIndex = 7;
            this.txtx1.Text = "0.00";
            this.txtx1.TextAlign = HorizontalAlignment.Right;
            this.txtx1.Leave += new EventHandler(this.txtZeroVolt_Leave);
            this.gpScalingDirect.BackColor = Color.FromArgb(0xff, 0xe0, 0xc0);
            this.gpScalingDirect.Controls.Add(this.chkDirect);
            this.gpScalingDirect.Controls.Add(this.pnScaling2);
            this.gpScalingDirect.Location = new Point(0x11, 270);
            this.gpScalingDirect.Name = "gpScalingDirect";
            this.gpScalingDirect.Size = new Size(0x110, 0x58);
            this.gpScalingDirect.TabIndex = 228;
            this.gpScalingDirect.TabStop = false;
            this.gpScalingDirect.Visible = false;
            this.chkDirect.Location = new Point(9, 0x1b);
            this.chkDirect.Name = "chkDirect";
            this.chkDirect.Size = new Size(0x5e, 20);
            this.chkDirect.TabIndex = 0xf4;
            this.chkDirect.Text = "直接入力";
            this.chkDirect.UseVisualStyleBackColor = true;
            this.chkDirect.CheckedChanged += new EventHandler(this.chkDirect_CheckedChanged);
            this.pnScaling2.Controls.Add(this.txtB);
            this.pnScaling2.Controls.Add(this.label9);
            this.pnScaling2.Controls.Add(this.txtA);
            this.pnScaling2.Controls.Add(this.label11);
            this.pnScaling2.Location = new Point(110, 0x16);
            this.pnScaling2.Name = "pnScaling2";
            this.pnScaling2.Size = new Size(0x98, 0x3f);
            this.pnScaling2.TabIndex = 228;
            this.txtB.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.txtB.ImeMode = ImeMode.Off;
            this.txtB.Location = new Point(0x31, 0x24);
            this.txtB.Name = "txtB";
            this.txtB.pDecimal = true;
            this.txtB.pDecimalLength = 4;
            this.txtB.pMaxNum = 30000.0;
            this.txtB.pMinNum = -30000.0;
            this.txtB.pMinus = true;
            this.txtB.Size = new Size(90, 0x17);
            this.txtB.TabIndex = 9;
            this.txtB.Text = "1";
            this.txtB.TextAlign = HorizontalAlignment.Right;
            this.txtB.Validated += new EventHandler(this.txtB_Validated);
            this.label9.AutoSize = true;
            this.label9.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label9.Location = new Point(4, 0x27);
            this.label9.Name = "label9";
            this.label9.Size = new Size(50, 0x10);
            this.label9.TabIndex = 0xde;
            this.label9.Text = "係数B";
            this.txtA.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.txtA.ImeMode = ImeMode.Off;
            this.txtA.Location = new Point(0x31, 3);
            this.txtA.Name = "txtA";
            this.txtA.pDecimal = true;
            this.txtA.pDecimalLength = 4;
            this.txtA.pMaxNum = 30000.0;
            this.txtA.pMinNum = -30000.0;
            this.txtA.pMinus = true;
            this.txtA.Size = new Size(90, 0x17);
            this.txtA.TabIndex = 7;
            this.txtA.Text = "1";
            this.txtA.TextAlign = HorizontalAlignment.Right;
            this.txtA.Validated += new EventHandler(this.txtA_Validated);
            this.label11.AutoSize = true;
            this.label11.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label11.Location = new Point(2, 6);
            this.label11.Name = "label11";
            this.label11.Size = new Size(50, 0x10);
            this.label11.TabIndex = 0xdd;
            this.label11.Text = "係数A";
            this.chkLowLimit.Location = new Point(0x153, 0x32);
            this.chkLowLimit.Name = "chkLowLimit";
            this.chkLowLimit.Size = new Size(140, 20);
            this.chkLowLimit.TabIndex = 0xf2;
            this.chkLowLimit.Text = "下限をゼロにする";
            this.chkLowLimit.UseVisualStyleBackColor = true;
            this.chkLowLimit.CheckedChanged += new EventHandler(this.chkLowLimit_CheckedChanged);
            this.groupBox1.Controls.Add(this.txtScalingUnit);
            this.groupBox1.Controls.Add(this.cmbScalingDecimal);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Location = new Point(11, 0x1c);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(0x135, 0x3a);
            this.groupBox1.TabIndex = 0xf3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "小数点位置単位設定";
            this.txtScalingUnit.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.txtScalingUnit.ImeMode = ImeMode.Off;
            this.txtScalingUnit.Location = new Point(0xd7, 0x17);
            this.txtScalingUnit.MaxLength = 3;
            this.txtScalingUnit.Name = "txtScalingUnit";
            this.txtScalingUnit.pIsUpper = false;
            this.txtScalingUnit.pMaxByteLength = 4;
            this.txtScalingUnit.Size = new Size(0x49, 0x17);
            this.txtScalingUnit.TabIndex = 0xee;
            this.txtScalingUnit.TextChanged += new EventHandler(this.txtScalingUnit_TextChanged);
            this.txtScalingUnit.KeyPress += new KeyPressEventHandler(this.txtScalingUnit_KeyPress);
            this.cmbScalingDecimal.AutoCompleteCustomSource.AddRange(new string[] { "0", "1", "2", "3" });
            this.cmbScalingDecimal.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbScalingDecimal.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.cmbScalingDecimal.FormattingEnabled = true;
            this.cmbScalingDecimal.Items.AddRange(new object[] { "0", "1", "2", "3" });
            this.cmbScalingDecimal.Location = new Point(0x6f, 0x16);
            this.cmbScalingDecimal.Name = "cmbScalingDecimal";
            this.cmbScalingDecimal.pCangingBackColor = Color.Yellow;
            this.cmbScalingDecimal.pCangingForeColor = Color.Black;
            this.cmbScalingDecimal.pCheckValue = null;
            this.cmbScalingDecimal.pDefaultBackColor = Color.Empty;
            this.cmbScalingDecimal.pDefaultForeColor = Color.Empty;
            this.cmbScalingDecimal.Size = new Size(0x2a, 0x18);
            this.cmbScalingDecimal.TabIndex = 0xef;
            this.cmbScalingDecimal.SelectedIndexChanged += new EventHandler(this.cmbScalingDecimal_SelectedIndexChanged);
            this.label4.AutoSize = true;
            this.label4.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label4.Location = new Point(0xa9, 0x1a);
            this.label4.Name = "label4";
            this.label4.Size = new Size(40, 0x10);
            this.label4.TabIndex = 0xed;
            this.label4.Text = "単位";
            this.label5.AutoSize = true;
            this.label5.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.label5.Location = new Point(0x15, 0x1a);
            this.label5.Name = "label5";
            this.label5.Size = new Size(0x58, 0x10);
            this.label5.TabIndex = 0xf1;
            this.label5.Text = "小数点位置";
            this.tabCH1.Controls.Add(this.pnCH1);
            this.tabCH1.Location = new Point(4, 0x1a);
            this.tabCH1.Name = "tabCH1";
            this.tabCH1.Padding = new System.Windows.Forms.Padding(3);
            this.tabCH1.Size = new Size(0x22b, 0x189);
            this.tabCH1.TabIndex = 0;
            this.tabCH1.Text = "CH1設定";
            this.tabCH1.UseVisualStyleBackColor = true;
            this.pnCH1.Controls.Add(this.ucCH1);
            this.pnCH1.Dock = DockStyle.Fill;
            this.pnCH1.Location = new Point(3, 3);
            this.pnCH1.Name = "pnCH1";
            this.pnCH1.Size = new Size(0x225, 0x183);
            this.pnCH1.TabIndex = 0;
            this.tabCH2.Controls.Add(this.pnCH2);
            this.tabCH2.Location = new Point(4, 0x1a);
            this.tabCH2.Name = "tabCH2";
            this.tabCH2.Padding = new System.Windows.Forms.Padding(3);
            this.tabCH2.Size = new Size(0x22b, 0x189);
            this.tabCH2.TabIndex = 1;
            this.tabCH2.Text = "CH2設定";
            this.tabCH2.UseVisualStyleBackColor = true;
            this.pnCH2.Controls.Add(this.ucCH2);
            this.pnCH2.Dock = DockStyle.Fill;
            this.pnCH2.Location = new Point(3, 3);
            this.pnCH2.Name = "pnCH2";
            this.pnCH2.Size = new Size(0x225, 0x183);
            this.pnCH2.TabIndex = 0;
            this.ucCH2.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.ucCH2.Font = new Font("MS UI Gothic", 9f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.ucCH2.Location = new Point(6, 13);
            this.ucCH2.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.ucCH2.Name = "ucCH2";
            this.ucCH2.Size = new Size(0x219, 0x111);
            this.ucCH2.TabIndex = 135;
            this.tabPage2.Controls.Add(this.pnWarning);
            this.tabPage2.Location = new Point(4, 0x1a);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new Size(0x22b, 0x189);
            this.tabPage2.TabIndex = 3;
            this.tabPage2.Text = "警報手段の設定";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.pnWarning.Controls.Add(this.gpOutWrning);
            this.pnWarning.Controls.Add(this.gpWarningMonitor);
            this.pnWarning.Controls.Add(this.gpWarningWeek);
            this.pnWarning.Controls.Add(this.ucTransmitterCheck3);
            this.pnWarning.Dock = DockStyle.Fill;
            this.pnWarning.Location = new Point(0, 0);
            this.pnWarning.Name = "pnWarning";
            this.pnWarning.Size = new Size(0x22b, 0x189);
            this.pnWarning.TabIndex = 0;
            this.gpOutWrning.Controls.Add(this.rdoTerminalBlock);
            this.gpOutWrning.Controls.Add(this.rdoOutWarning);
            this.gpOutWrning.Location = new Point(0x10, 260);
            this.gpOutWrning.Name = "gpOutWrning";
            this.gpOutWrning.Size = new Size(0xc6, 0x6c);
            this.gpOutWrning.TabIndex = 0xa6;
            this.gpOutWrning.TabStop = false;
            this.gpOutWrning.Text = "警報端子台設定";
            this.gpOutWrning.Visible = false;
            this.rdoTerminalBlock.AutoSize = true;
            this.rdoTerminalBlock.Location = new Point(0x12, 0x22);
            this.rdoTerminalBlock.Name = "rdoTerminalBlock";
            this.rdoTerminalBlock.Size = new Size(0x7a, 20);
            this.rdoTerminalBlock.TabIndex = 0xa5;
            this.rdoTerminalBlock.TabStop = true;
            this.rdoTerminalBlock.Text = "警報接点出力";
            this.rdoTerminalBlock.UseVisualStyleBackColor = true;
            this.rdoOutWarning.AutoSize = true;
            this.rdoOutWarning.Location = new Point(0x12, 0x47);
            this.rdoOutWarning.Name = "rdoOutWarning";
            this.rdoOutWarning.Size = new Size(0x9b, 20);
            this.rdoOutWarning.TabIndex = 0xa4;
            this.rdoOutWarning.TabStop = true;
            this.rdoOutWarning.Text = "警報外部トリガ入力";
            this.rdoOutWarning.UseVisualStyleBackColor = true;
            this.gpWarningMonitor.Controls.Add(this.pnPeriod);
            this.gpWarningMonitor.Controls.Add(this.rdoPeriod);
            this.gpWarningMonitor.Controls.Add(this.rdoWatchAlways);
            this.gpWarningMonitor.Location = new Point(0x10, 20);
            this.gpWarningMonitor.Name = "gpWarningMonitor";
            this.gpWarningMonitor.Size = new Size(0x19d, 100);
            this.gpWarningMonitor.TabIndex = 0xa3;
            this.gpWarningMonitor.TabStop = false;
            this.gpWarningMonitor.Text = "警報監視時間";
            this.pnPeriod.Controls.Add(this.dtKansiStart);
            this.pnPeriod.Controls.Add(this.label23);
            this.pnPeriod.Controls.Add(this.dtKansiEnd);
            this.pnPeriod.Location = new Point(0xa1, 0x37);
            this.pnPeriod.Name = "pnPeriod";
            this.pnPeriod.Size = new Size(0xe8, 0x21);
            this.pnPeriod.TabIndex = 0xa4;
            this.rdoPeriod.AutoSize = true;
            this.rdoPeriod.Location = new Point(0x12, 60);
            this.rdoPeriod.Name = "rdoPeriod";
            this.rdoPeriod.Size = new Size(90, 20);
            this.rdoPeriod.TabIndex = 0xa3;
            this.rdoPeriod.TabStop = true;
            this.rdoPeriod.Text = "時間指定";
            this.rdoPeriod.UseVisualStyleBackColor = true;
            this.rdoPeriod.CheckedChanged += new EventHandler(this.rdoPeriod_CheckedChanged);
            this.rdoWatchAlways.AutoSize = true;
            this.rdoWatchAlways.Location = new Point(0x12, 0x16);
            this.rdoWatchAlways.Name = "rdoWatchAlways";
            this.rdoWatchAlways.Size = new Size(0x8a, 20);
            this.rdoWatchAlways.TabIndex = 0xa2;
            this.rdoWatchAlways.TabStop = true;
            this.rdoWatchAlways.Text = "24時間監視設定";
            this.rdoWatchAlways.UseVisualStyleBackColor = true;
            this.rdoWatchAlways.CheckedChanged += new EventHandler(this.rdoWatchAlways_CheckedChanged);
            this.gpWarningWeek.Controls.Add(this.chkSunday);
            this.gpWarningWeek.Controls.Add(this.chkMonday);
            this.gpWarningWeek.Controls.Add(this.btnnowatch);
            this.gpWarningWeek.Controls.Add(this.chkTuesday);
            this.gpWarningWeek.Controls.Add(this.chkSaturday);
            this.gpWarningWeek.Controls.Add(this.chkThursday);
            this.gpWarningWeek.Controls.Add(this.btneveryday);
            this.gpWarningWeek.Controls.Add(this.chkWednesday);
            this.gpWarningWeek.Controls.Add(this.chkFriday);
            this.gpWarningWeek.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.gpWarningWeek.Location = new Point(0x10, 0x89);
            this.gpWarningWeek.Name = "gpWarningWeek";
            this.gpWarningWeek.Size = new Size(0x19d, 0x75);
            this.gpWarningWeek.TabIndex = 0xa2;
            this.gpWarningWeek.TabStop = false;
            this.gpWarningWeek.Text = "警報監視曜日";
            this.btnRead.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.btnRead.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.btnRead.Location = new Point(0x147, 0x23b);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new Size(0x77, 0x21);
            this.btnRead.TabIndex = 0x8b;
            this.btnRead.Text = "設定読み込み";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new EventHandler(this.btnRead_Click);
            this.btnRead.MouseEnter += new EventHandler(this.btnRead_MouseEnter);
            this.pnALL.Controls.Add(this.dgvSelect);
            this.pnALL.Controls.Add(this.pnSetting);
            this.pnALL.Location = new Point(13, 0x8b);
            this.pnALL.Name = "pnALL";
            this.pnALL.Size = new Size(0x2c9, 0x1a9);
            this.pnALL.TabIndex = 140;
            this.dgvSelect.AllowUserToAddRows = false;
            this.dgvSelect.AllowUserToDeleteRows = false;
            this.dgvSelect.AllowUserToResizeColumns = false;
            this.dgvSelect.AllowUserToResizeRows = false;
            this.dgvSelect.Anchor = AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Top;
            this.dgvSelect.BackgroundColor = Color.White;
            this.dgvSelect.BorderStyle = BorderStyle.Fixed3D;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("MS UI Gothic", 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            this.dgvSelect.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvSelect.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSelect.Columns.AddRange(new DataGridViewColumn[] { this.colItem });
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 0x80);
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlDarkDark;
            dataGridViewCellStyle2.SelectionBackColor = Color.LightSteelBlue;
            dataGridViewCellStyle2.SelectionForeColor = Color.Black;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dgvSelect.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvSelect.GridColor = Color.White;
            this.dgvSelect.Location = new Point(0, 0);
            this.dgvSelect.MultiSelect = false;
            this.dgvSelect.Name = "dgvSelect";
            this.dgvSelect.ReadOnly = true;
            this.dgvSelect.RowHeadersVisible = false;
            this.dgvSelect.RowTemplate.Height = 0x2d;
            this.dgvSelect.ScrollBars = ScrollBars.None;
            this.dgvSelect.Size = new Size(0x95, 0x1a9);
            this.dgvSelect.TabIndex = 141;
            this.dgvSelect.SelectionChanged += new EventHandler(this.dgvSelect_SelectionChanged);
            this.dgvSelect.MouseEnter += new EventHandler(this.dgvSelect_MouseEnter);
            this.colItem.HeaderText = "項目";
            this.colItem.Name = "colItem";
            this.colItem.ReadOnly = true;
            this.colItem.Width = 0x92;
            this.lblTimeOut.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.lblTimeOut.Location = new Point(600, 0x43);
            this.lblTimeOut.Name = "lblTimeOut";
            this.lblTimeOut.ProgressNum = 6;
            this.lblTimeOut.ProgressText = "";
            this.lblTimeOut.Size = new Size(0x38, 0x1d);
            this.lblTimeOut.TabIndex = 141;
            this.lblTimeOut.Text = "00秒";
            this.lblTimeOut.TextAlign = ContentAlignment.MiddleCenter;
            this.lblTimeOut.Visible = false;
            this.panel1.BackColor = Color.CornflowerBlue;
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lblName);
            this.panel1.Controls.Add(this.lblGroup);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.lblID);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(lbl1);
            this.panel1.Location = new Point(13, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0x12b, 0x78);
            this.panel1.TabIndex = 0x8e;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScroll = false;
            base.ClientSize = new Size(0x2e1, 0x268);
            base.Controls.Add(this.panel1);
            base.Controls.Add(this.lblTimeOut);
            base.Controls.Add(this.btnRead);
            base.Controls.Add(this.lblStatus);
            base.Controls.Add(this.progSetting);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnWrite);
            base.Controls.Add(this.pnALL);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
            base.MaximizeBox = false;
            base.Name = "frmTransmitterSetting";
            this.p_IsClose = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "送信器設定";
            base.FormClosing += new FormClosingEventHandler(this.frmTransmitterSetting_FormClosing);
            base.Load += new EventHandler(this.frmTransmitterSetting_Load);
            base.Shown += new EventHandler(this.frmTransmitterSetting_Shown);
            base.MouseEnter += new EventHandler(this.frmTransmitterSetting_MouseEnter);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.pnSetting.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.pnLog.ResumeLayout(false);
            this.pnLog.PerformLayout();
            this.tabScaling.ResumeLayout(false);
            this.pnScaling.ResumeLayout(false);
            this.pnScaling.PerformLayout();
            this.gpScaling.ResumeLayout(false);
            this.gpConversion.ResumeLayout(false);
            this.gpConversion.PerformLayout();
            this.pnZeroSpan.ResumeLayout(false);
            this.pnZeroSpan.PerformLayout();
            this.gpScalingDirect.ResumeLayout(false);
            this.pnScaling2.ResumeLayout(false);
            this.pnScaling2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabCH1.ResumeLayout(false);
            this.pnCH1.ResumeLayout(false);
            this.tabCH2.ResumeLayout(false);
            this.pnCH2.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.pnWarning.ResumeLayout(false);
            this.gpOutWrning.ResumeLayout(false);
            this.gpOutWrning.PerformLayout();
            this.gpWarningMonitor.ResumeLayout(false);
            this.gpWarningMonitor.PerformLayout();
            this.pnPeriod.ResumeLayout(false);
            this.pnPeriod.PerformLayout();
            this.gpWarningWeek.ResumeLayout(false);
            this.gpWarningWeek.PerformLayout();
            this.pnALL.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) this.dgvSelect).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Copies the controls back into m_transmitter and its channel data before a write. It
        /// mirrors SetControl and uses the same encodings: 32771 for an empty or disabled value,
        /// negated falling rates, key lock index 0 as locked, and the weekday bit weights.
        /// </summary>
        private void SetTransmitter()
        {
            this.m_transmitter.Type = this.m_transmitter.Type;
            this.m_transmitter.ID = this.pID;
            this.m_transmitter.GroupName = this.pGroup;
            this.m_transmitter.Syuroku = this.cmbSyuroku.Text;
            // The sampling text becomes seconds according to its suffix: 5sec gives 5, 10min gives
            // 600, and 2hour gives 2 × 3600 = 7200. Text without a known suffix gives 0.
            this.m_transmitter.Sampling.Text = this.cmbSampling.Text;
            if (this.m_transmitter.Sampling.Text.IndexOf("sec") != -1)
            {
                this.m_transmitter.Sampling.TotalSec = Convert.ToInt32(this.m_transmitter.Sampling.Text.Replace("sec", ""));
            }
            else if (this.m_transmitter.Sampling.Text.IndexOf("min") != -1)
            {
                this.m_transmitter.Sampling.TotalSec = Convert.ToInt32(this.m_transmitter.Sampling.Text.Replace("min", "")) * 60;
            }
            else if (this.m_transmitter.Sampling.Text.IndexOf("hour") != -1)
            {
                this.m_transmitter.Sampling.TotalSec = Convert.ToInt32(this.m_transmitter.Sampling.Text.Replace("hour", "")) * 0xe10;
            }
            else
            {
                this.m_transmitter.Sampling.TotalSec = 0;
            }
            ucCH[] chArray = new ucCH[] { this.ucCH1, this.ucCH2 };
            CHData[] chArr = this.m_transmitter.GetChs();
            for (short i = 0; i < chArr.Length; i = (short) (i + 1))
            {
                chArr[i].Unit = chArray[i].lblunit1.Text;
                // On types 5 and 0x15, every channel gets the same preheat index, and only the
                // second channel takes its decimal count from the scaling combo.
                if ((this.m_transmitter.Type == 5) || (this.m_transmitter.Type == 0x15))
                {
                    chArr[i].Preheat = this.cmbPreheat.SelectedIndex;
                    if (i == 1)
                    {
                        chArr[i].Decimal = Convert.ToInt16(this.cmbScalingDecimal.Text);
                    }
                    // A and B are taken from the labels that ZeroSpanCulc keeps current, not from
                    // the direct-entry boxes. GetPrecision records how many decimals each one
                    // carries.
                    if (this.chkScaling.Checked)
                    {
                        chArr[i].CoefficientA = Convert.ToSingle(this.lblSpan.Text);
                        chArr[i].CoefficientB = Convert.ToSingle(this.lblZero.Text);
                        chArr[i].CoefficientADecimal = this.GetPrecision((decimal) chArr[i].CoefficientA);
                        chArr[i].CoefficientBDecimal = this.GetPrecision((decimal) chArr[i].CoefficientB);
                        chArr[i].LowerLimitZero = this.chkLowLimit.Checked;
                    }
                    else
                    {
                        // With scaling off, both coefficients are stored as 32771. On the second
                        // channel, all six alarm checkboxes are cleared before the flags below are
                        // read from them, so that channel is written with every alarm off.
                        chArr[i].CoefficientA = 32771f;
                        chArr[i].CoefficientB = 32771f;
                        if (i == 1)
                        {
                            chArray[i].chkHiHi.Checked = false;
                            chArray[i].chkHi.Checked = false;
                            chArray[i].chkLowLow.Checked = false;
                            chArray[i].chkLow.Checked = false;
                            chArray[i].chkUpDev.Checked = false;
                            chArray[i].chkDownDev.Checked = false;
                        }
                    }
                }
                else
                {
                    // Other types keep the decimal count that SetControl gave the HiHi box.
                    chArr[i].Decimal = (short) chArray[i].txtHiHi.pDecimalLength;
                }
                // A pulse text of --- stores 0x8003, numerically the same 32771 used for the other
                // empty values. Any other text must parse as an integer.
                if (chArray[i].txtPulseValue.Text != "---")
                {
                    chArr[i].PulseValue = Convert.ToInt32(chArray[i].txtPulseValue.Text);
                }
                else
                {
                    chArr[i].PulseValue = 0x8003;
                }
                chArr[i].PulseUnit = chArray[i].cmbPulseUnit.Text;
                chArr[i].Offset = Convert.ToSingle(chArray[i].txtOffset.Text);
                chArr[i].HiHiChk = chArray[i].chkHiHi.Checked;
                chArr[i].HiHiValue = this.TextWarning(chArray[i].txtHiHi.Text);
                chArr[i].HiChk = chArray[i].chkHi.Checked;
                chArr[i].HiValue = this.TextWarning(chArray[i].txtHi.Text);
                chArr[i].LowLowChk = chArray[i].chkLowLow.Checked;
                chArr[i].LowLowValue = this.TextWarning(chArray[i].txtLowLow.Text);
                chArr[i].LowChk = chArray[i].chkLow.Checked;
                chArr[i].LowValue = this.TextWarning(chArray[i].txtLow.Text);
                chArr[i].UpDevChk = chArray[i].chkUpDev.Checked;
                chArr[i].UpDevValue = this.TextWarning(chArray[i].txtUpDev.Text);
                chArr[i].DownDevChk = chArray[i].chkDownDev.Checked;
                if (this.m_RootVersion >= 2)
                {
                    // The single accumulation control is split back into low and high, and the
                    // unselected side is written as disabled with 32771.
                    if (chArray[i].cmbAddition.SelectedIndex == 0)
                    {
                        chArr[i].AdditionLowChk = chArray[i].chkAddition.Checked;
                        chArr[i].AdditionLowValue = this.TextWarning(chArray[i].txtAddition.Text);
                        chArr[i].AdditionHighChk = false;
                        chArr[i].AdditionHighValue = 32771f;
                    }
                    else
                    {
                        chArr[i].AdditionHighChk = chArray[i].chkAddition.Checked;
                        chArr[i].AdditionHighValue = this.TextWarning(chArray[i].txtAddition.Text);
                        chArr[i].AdditionLowChk = false;
                        chArr[i].AdditionLowValue = 32771f;
                    }
                    chArr[i].AdditionRefValue = this.TextWarning(chArray[i].txtAdditiondf.Text);
                    chArr[i].UpandDownNum = Convert.ToInt16(chArray[i].numUpDown.Value);
                }
                // The falling rate is stored negative unless it is the 32771 empty value: 1.5
                // becomes −1.5, while a blank box stays 32771.
                float downDev = this.TextWarning(chArray[i].txtDownDev.Text);
                if (downDev != 32771f)
                {
                    chArr[i].DownDevValue = -downDev;
                }
                else
                {
                    chArr[i].DownDevValue = downDev;
                }
                chArr[i].WarningNum = Convert.ToInt16(chArray[i].numWarningNum.Value);
            }
            if (this.m_RootVersion >= 2)
            {
                if ((this.m_transmitter.Type & 0x10) == 0x10)
                {
                    if (this.rdoTerminalBlock.Checked)
                    {
                        this.m_transmitter.TerminalBlock = true;
                        this.m_transmitter.OutWarning = false;
                    }
                    else
                    {
                        this.m_transmitter.TerminalBlock = false;
                        this.m_transmitter.OutWarning = true;
                    }
                }
                else
                {
                    this.m_transmitter.TerminalBlock = false;
                    this.m_transmitter.OutWarning = false;
                }
                this.lblKeyLock.Enabled = true;
                this.cmbKeyLock.Enabled = true;
                if (this.cmbKeyLock.SelectedIndex == 0)
                {
                    this.m_transmitter.KeyLock = true;
                }
                else
                {
                    this.m_transmitter.KeyLock = false;
                }
            }
            this.m_transmitter.WarninWatchTime1 = this.dtKansiStart.Value;
            this.m_transmitter.WarninWatchTime2 = this.dtKansiEnd.Value;
            // Builds the weekday mask from the checkboxes using the same weights SetControl tests;
            // Sunday plus Saturday gives 1 + 0x40 = 65.
            short weekMask = 0;
            if (this.chkSunday.Checked)
            {
                weekMask = (short) (weekMask + 1);
            }
            if (this.chkMonday.Checked)
            {
                weekMask = (short) (weekMask + 2);
            }
            if (this.chkTuesday.Checked)
            {
                weekMask = (short) (weekMask + 4);
            }
            if (this.chkWednesday.Checked)
            {
                weekMask = (short) (weekMask + 8);
            }
            if (this.chkThursday.Checked)
            {
                weekMask = (short) (weekMask + 0x10);
            }
            if (this.chkFriday.Checked)
            {
                weekMask = (short) (weekMask + 0x20);
            }
            if (this.chkSaturday.Checked)
            {
                weekMask = (short) (weekMask + 0x40);
            }
            this.m_transmitter.WarninWatchWeek = weekMask;
            this.m_transmitter.WatchAlways = this.rdoWatchAlways.Checked;
        }

        /// <summary>
        /// Empty text maps to 32771, the value used throughout for an alarm value with nothing
        /// entered. Any other text must parse as a number.
        /// </summary>
        private float TextWarning(string text)
        {
            if (text == string.Empty)
            {
                return 32771f;
            }
            return Convert.ToSingle(text);
        }

        /// <summary>
        /// Final confirmation before a write. An empty sampling selection is refused with a
        /// message. A sampling value that differs from the last one loaded or written asks the
        /// ChangeSampling question; otherwise the plain TransmitterSetting question is asked. Only
        /// Yes lets the write continue.
        /// </summary>
        private bool SamplingCheck()
        {
            if (this.cmbSampling.Text != string.Empty)
            {
                if (this.cmbSampling.Text != this.m_initsmapling)
                {
                    if (base.m_msg.MessageShow(Message.Select.ChangeSampling) != DialogResult.Yes)
                    {
                        return false;
                    }
                }
                else if (base.m_msg.MessageShow(Message.Select.TransmitterSetting) != DialogResult.Yes)
                {
                    return false;
                }
            }
            else
            {
                base.m_msg.MessageShowDefault1(this, "収録間隔が選択されていません。", "送信器設定", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Marks a failed write with COMERROR and re-enables Write and Cancel; Read and pnALL keep
        /// their current state.
        /// </summary>
        private void WriteComError()
        {
            this.ComStatus(6);
            this.btnWrite.Enabled = true;
            this.btnCancel.Enabled = true;
        }

        /// <summary>
        /// Used in test mode in place of a device read. It fills the given transmitter with fixed
        /// recording, watch-window and alarm values for two channels and keeps the form's
        /// transmitter ID.
        /// </summary>
        private void SampleData(TransmitterData _transmitter)
        {
            CHData[] chArr = _transmitter.GetChs();
            _transmitter.ID = this.m_transmitter.ID;
            _transmitter.Sampling.Text = "10min";
            _transmitter.Syuroku = "ワンタイム収録";
            _transmitter.WarninWatchTime1 = DateTime.Parse("2011/10/5 8:00:00");
            _transmitter.WarninWatchTime2 = DateTime.Parse("2011/10/5 18:00:00");
            chArr[0].Unit = "℃";
            chArr[0].HiHiValue = 40f;
            chArr[0].HiValue = 35f;
            chArr[0].LowValue = 5f;
            chArr[0].LowLowValue = 2f;
            chArr[0].UpDevChk = false;
            chArr[0].DownDevChk = false;
            chArr[0].WarningNum = 5;
            chArr[0].Offset = 0.1f;
            chArr[1].Unit = "%RH";
            chArr[1].Unit = "℃";
            chArr[1].HiHiValue = 30f;
            chArr[1].HiValue = 25f;
            chArr[1].LowValue = 3f;
            chArr[1].LowLowValue = 0f;
            chArr[1].UpDevChk = false;
            chArr[1].DownDevChk = false;
            chArr[1].WarningNum = 7;
            chArr[1].Offset = 0.3f;
        }

        private bool InvalidData(double data)
        {
            int invalidValue = -32765;
            if (data == invalidValue)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the readable change log for the operation history, with one line per difference
        /// between transmitter (before) and transmittertarget (after). Recording mode, sampling,
        /// key lock, watch mode, window, weekdays and terminal mode come from the two parameters.
        /// The per-channel part reads its after values from m_transmitter, the same object
        /// TransmitterSettingWrite passes as the target. An empty result means nothing changed, and
        /// then no history entry is written.
        /// </summary>
        private string TransmitterSettingChangeCheck(TransmitterData transmitter, TransmitterData transmittertarget)
        {
            object[] objArray;
            string str = string.Empty;
            if (transmitter.Syuroku != transmittertarget.Syuroku)
            {
                str = str + "収録モード設定：";
                string prefix = str;
                objArray = new object[] { prefix, transmitter.Syuroku, " → ", transmittertarget.Syuroku, "\r\n" };
                str = string.Concat(objArray);
            }
            if (transmitter.Sampling.Text != transmittertarget.Sampling.Text)
            {
                str = str + "収録間隔：";
                object prefix = str;
                str = string.Concat(new object[] { prefix, transmitter.Sampling.Text, " → ", transmittertarget.Sampling.Text, "\r\n" });
            }
            if (transmitter.KeyLock != transmittertarget.KeyLock)
            {
                str = str + "キーロック：";
                if (transmitter.KeyLock)
                {
                    str = str + "有効 → 無効\r\n";
                }
                else
                {
                    str = str + "無効 → 有効\r\n";
                }
            }
            CHData[] beforeChs = transmitter.GetChs();
            CHData[] afterChs = this.m_transmitter.GetChs();
            // Channels are compared only up to the before transmitter's ChNum.
            for (short i = 0; i < beforeChs.Length; i = (short) (i + 1))
            {
                if ((i + 1) > transmitter.ChNum)
                {
                    break;
                }
                string beforeText = string.Empty;
                string afterText = string.Empty;
                // The six arrays run parallel to alarmNames. Falling rates are compared by
                // magnitude, so their negative storage does not show in the log.
                float[] beforeValues = new float[] { beforeChs[i].HiHiValue, beforeChs[i].HiValue, beforeChs[i].LowValue, beforeChs[i].LowLowValue, beforeChs[i].UpDevValue, Math.Abs(beforeChs[i].DownDevValue) };
                float[] afterValues = new float[] { afterChs[i].HiHiValue, afterChs[i].HiValue, afterChs[i].LowValue, afterChs[i].LowLowValue, afterChs[i].UpDevValue, Math.Abs(afterChs[i].DownDevValue) };
                bool[] beforeChecks = new bool[] { beforeChs[i].HiHiChk, beforeChs[i].HiChk, beforeChs[i].LowChk, beforeChs[i].LowLowChk, beforeChs[i].UpDevChk, beforeChs[i].DownDevChk };
                bool[] afterChecks = new bool[] { afterChs[i].HiHiChk, afterChs[i].HiChk, afterChs[i].LowChk, afterChs[i].LowLowChk, afterChs[i].UpDevChk, afterChs[i].DownDevChk };
                string[] alarmNames = new string[] { "上上限警報", "上限警報", "下限警報", "下下限警報", "上昇変化率", "下降変化率" };
                for (int j = 0; j < beforeValues.Length; j++)
                {
                    // Both sides are formatted with the before channel's decimals, and an
                    // unchecked alarm formats as empty.
                    beforeText = this.Warningtext(beforeChecks[j], beforeValues[j], beforeChs[i].Decimal);
                    afterText = this.Warningtext(afterChecks[j], afterValues[j], beforeChs[i].Decimal);
                    // A switched alarm gives one line: either enabled with its value → disabled,
                    // or disabled → enabled with the new value.
                    if (beforeChecks[j] != afterChecks[j])
                    {
                        if (i == 0)
                        {
                            str = str + "CH1";
                        }
                        else
                        {
                            str = str + "CH2";
                        }
                        str = str + alarmNames[j] + "：";
                        if (beforeChecks[j])
                        {
                            string prefix = str;
                            str = prefix + "有効 警報値[" + beforeText + beforeChs[i].Unit + "]";
                            str = str + " → 無効\r\n";
                        }
                        else
                        {
                            str = str + "無効 → ";
                            string prefix = str;
                            str = prefix + "有効 警報値[" + afterText + afterChs[i].Unit + "]\r\n";
                        }
                    }
                    // A value line needs both sides enabled (both texts non-empty) and different
                    // values. HiHi 40 → 45 at one decimal on CH1 logs CH1上上限警報値： [40.0℃] →
                    // [45.0℃].
                    if (((beforeText != string.Empty) && (afterText != string.Empty)) && (beforeValues[j] != afterValues[j]))
                    {
                        if (i == 0)
                        {
                            str = str + "CH1";
                        }
                        else
                        {
                            str = str + "CH2";
                        }
                        str = str + alarmNames[j] + "値：";
                        object prefix = str;
                        str = string.Concat(new object[] { prefix, " [", beforeText, beforeChs[i].Unit, "] → [", afterText, afterChs[i].Unit, "]\r\n" });
                    }
                }
                // Accumulation alarms are logged only at version 2 or later, low and high
                // separately. Each gets an on/off line and, when it stays on, a value line with
                // units per day.
                if (this.m_RootVersion >= 2)
                {
                    beforeText = this.Warningtext(beforeChs[i].AdditionLowChk, beforeChs[i].AdditionLowValue, beforeChs[i].Decimal);
                    afterText = this.Warningtext(afterChs[i].AdditionLowChk, afterChs[i].AdditionLowValue, beforeChs[i].Decimal);
                    if (beforeChs[i].AdditionLowChk != afterChs[i].AdditionLowChk)
                    {
                        if (i == 0)
                        {
                            str = str + "CH1";
                        }
                        else
                        {
                            str = str + "CH2";
                        }
                        str = str + "積算警報Low：";
                        if (!afterChs[i].AdditionLowChk)
                        {
                            string prefix = str;
                            str = prefix + "有効 警報値[" + beforeText + beforeChs[i].Unit + "・Day]";
                            str = str + " → 無効\r\n";
                        }
                        else
                        {
                            str = str + "無効 → ";
                            string prefix = str;
                            str = prefix + "有効 警報値[" + afterText + afterChs[i].Unit + "・Day]\r\n";
                        }
                    }
                    if (((beforeChs[i].AdditionLowChk == afterChs[i].AdditionLowChk) && (beforeChs[i].AdditionLowValue != afterChs[i].AdditionLowValue)) && afterChs[i].AdditionLowChk)
                    {
                        if (i == 0)
                        {
                            str = str + "CH1";
                        }
                        else
                        {
                            str = str + "CH2";
                        }
                        str = str + "積算警報値Low：";
                        str = str + "[" + beforeText + beforeChs[i].Unit + "・Day]";
                        string prefix = str;
                        str = prefix + " → [" + afterText + afterChs[i].Unit + "・Day]\r\n";
                    }
                    beforeText = this.Warningtext(beforeChs[i].AdditionHighChk, beforeChs[i].AdditionHighValue, beforeChs[i].Decimal);
                    afterText = this.Warningtext(afterChs[i].AdditionHighChk, afterChs[i].AdditionHighValue, beforeChs[i].Decimal);
                    if (beforeChs[i].AdditionHighChk != afterChs[i].AdditionHighChk)
                    {
                        if (i == 0)
                        {
                            str = str + "CH1";
                        }
                        else
                        {
                            str = str + "CH2";
                        }
                        str = str + "積算警報High：";
                        if (!afterChs[i].AdditionHighChk)
                        {
                            string prefix = str;
                            str = prefix + "有効 警報値[" + beforeText + beforeChs[i].Unit + "・Day]";
                            str = str + " → 無効\r\n";
                        }
                        else
                        {
                            str = str + "無効 → ";
                            string prefix = str;
                            str = prefix + "有効 警報値[" + afterText + afterChs[i].Unit + "・Day]\r\n";
                        }
                    }
                    if (((beforeChs[i].AdditionHighChk == afterChs[i].AdditionHighChk) && (beforeChs[i].AdditionHighValue != afterChs[i].AdditionHighValue)) && afterChs[i].AdditionHighChk)
                    {
                        if (i == 0)
                        {
                            str = str + "CH1";
                        }
                        else
                        {
                            str = str + "CH2";
                        }
                        str = str + "積算警報値High：";
                        str = str + "[" + beforeText + beforeChs[i].Unit + "・Day]";
                        string prefix = str;
                        str = prefix + " → [" + afterText + afterChs[i].Unit + "・Day]\r\n";
                    }
                    // The reference value is logged only when an accumulation alarm is on
                    // afterwards.
                    if (afterChs[i].AdditionLowChk || afterChs[i].AdditionHighChk)
                    {
                        beforeText = this.Warningtext(beforeChs[i].AdditionLowChk || beforeChs[i].AdditionHighChk, beforeChs[i].AdditionRefValue, beforeChs[i].Decimal);
                        afterText = this.Warningtext(afterChs[i].AdditionLowChk || afterChs[i].AdditionHighChk, afterChs[i].AdditionRefValue, beforeChs[i].Decimal);
                        if (beforeChs[i].AdditionRefValue != afterChs[i].AdditionRefValue)
                        {
                            if (i == 0)
                            {
                                str = str + "CH1";
                            }
                            else
                            {
                                str = str + "CH2";
                            }
                            str = str + "積算基準値：";
                            if (beforeChs[i].AdditionLowChk && beforeChs[i].AdditionHighChk)
                            {
                                string prefix = str;
                                str = prefix + " [無効] → [" + afterText + afterChs[i].Unit + "]\r\n";
                            }
                            else
                            {
                                string prefix = str;
                                str = prefix + " [" + beforeText + beforeChs[i].Unit + "] → [" + afterText + afterChs[i].Unit + "]\r\n";
                            }
                        }
                    }
                    // Scaling changes are logged for the second channel of type 5 and 0x15
                    // transmitters. A change in A also logs the on/off switch (32771 on either
                    // side) and both coefficients, followed by any changes to the decimal count,
                    // the unit and lower-limit-zero.
                    if ((transmitter.Type == 5) || (transmitter.Type == 0x15))
                    {
                        if (i == 1)
                        {
                            if (beforeChs[i].CoefficientA != afterChs[i].CoefficientA)
                            {
                                str = str + "スケーリング機能：";
                                if (beforeChs[i].CoefficientA == 32771f)
                                {
                                    str = str + "スケーリング機能を使用しない → スケーリング機能を使用する\r\n";
                                }
                                else if (afterChs[i].CoefficientA == 32771f)
                                {
                                    str = str + "スケーリング機能を使用する → スケーリング機能を使用しない\r\n";
                                }
                                str = str + "係数A：";
                                if (beforeChs[i].CoefficientA == 32771f)
                                {
                                    str = str + " [" + afterChs[i].CoefficientA.ToString() + "]\r\n";
                                }
                                else
                                {
                                    str = str + " [" + beforeChs[i].CoefficientA.ToString() + "] → ";
                                    str = str + " [" + afterChs[i].CoefficientA.ToString() + "]\r\n";
                                }
                                str = str + "係数B：";
                                if (beforeChs[i].CoefficientB == 32771f)
                                {
                                    str = str + " [" + afterChs[i].CoefficientB.ToString() + "]\r\n";
                                }
                                else
                                {
                                    str = str + " [" + beforeChs[i].CoefficientB.ToString() + "] → ";
                                    str = str + " [" + afterChs[i].CoefficientB.ToString() + "]\r\n";
                                }
                            }
                            if (beforeChs[i].Decimal != afterChs[i].Decimal)
                            {
                                str = str + "スケーリング変換値小数点位置：";
                                object prefix = str;
                                str = string.Concat(new object[] { prefix, " [", beforeChs[i].Decimal, "] →  [", afterChs[i].Decimal, "]\r\n" });
                            }
                            if (beforeChs[i].Unit != afterChs[i].Unit)
                            {
                                str = str + "スケーリング変換値単位：";
                                string prefix = str;
                                str = prefix + " [" + beforeChs[i].Unit + "] →  [" + afterChs[i].Unit + "]\r\n";
                            }
                            if (beforeChs[i].LowerLimitZero != afterChs[i].LowerLimitZero)
                            {
                                str = str + "下限をゼロにする：";
                                if (beforeChs[i].LowerLimitZero)
                                {
                                    str = str + "有効 → 無効\r\n";
                                }
                                else
                                {
                                    str = str + "無効 → 有効\r\n";
                                }
                            }
                        }
                    }
                }
                // Offsets are always formatted as enabled, so any difference in value is logged.
                beforeText = this.Warningtext(true, beforeChs[i].Offset, beforeChs[i].Decimal);
                afterText = this.Warningtext(true, afterChs[i].Offset, beforeChs[i].Decimal);
                if (beforeChs[i].Offset != afterChs[i].Offset)
                {
                    if (i == 0)
                    {
                        str = str + "CH1";
                    }
                    else
                    {
                        str = str + "CH2";
                    }
                    str = str + "オフセット：";
                    object prefix = str;
                    str = string.Concat(new object[] { prefix, "[", beforeText, beforeChs[i].Unit, "]" });
                    object prefixWithBefore = str;
                    str = string.Concat(new object[] { prefixWithBefore, " → [", afterText, afterChs[i].Unit, "]\r\n" });
                }
                // Alarm delay count, logged with the 回 suffix.
                beforeText = beforeChs[i].WarningNum.ToString();
                afterText = afterChs[i].WarningNum.ToString();
                if (beforeChs[i].WarningNum != afterChs[i].WarningNum)
                {
                    if (i == 0)
                    {
                        str = str + "CH1";
                    }
                    else
                    {
                        str = str + "CH2";
                    }
                    str = str + "警報遅延回数：";
                    str = str + "[" + beforeText + "回]";
                    str = str + " → [" + afterText + "回]\r\n";
                }
                // Rate-alarm count, compared only at version 2 or later.
                if (this.m_RootVersion >= 2)
                {
                    beforeText = beforeChs[i].UpandDownNum.ToString();
                    afterText = afterChs[i].UpandDownNum.ToString();
                    if (beforeChs[i].UpandDownNum != afterChs[i].UpandDownNum)
                    {
                        if (i == 0)
                        {
                            str = str + "CH1";
                        }
                        else
                        {
                            str = str + "CH2";
                        }
                        str = str + "変化率警報成立条件：";
                        str = str + "[" + beforeText + "回]";
                        str = str + " → [" + afterText + "回]\r\n";
                    }
                }
            }
            // watchModeChanged records that the watch mode switched, so a newly entered time window is logged
            // in full rather than as a diff.
            bool watchModeChanged = false;
            if (transmitter.WatchAlways != transmittertarget.WatchAlways)
            {
                str = str + "警報監視時間：";
                if (transmitter.WatchAlways)
                {
                    str = str + "24時間監視設定 → 時間指定\r\n";
                }
                else
                {
                    str = str + "時間指定 → 24時間監視設定\r\n";
                }
                watchModeChanged = true;
            }
            // Time lines are written only when the new mode is a time window. After a mode switch
            // the window is written in full; otherwise it is logged as before → after when an hour
            // or minute differs, and the date parts are ignored.
            if (!transmittertarget.WatchAlways)
            {
                if (watchModeChanged)
                {
                    str = str + "警報監視時間指定：";
                    object prefix = str;
                    objArray = new object[] { prefix, transmittertarget.WarninWatchTime1.ToString("HH:mm"), "～", transmittertarget.WarninWatchTime2.ToString("HH:mm"), "\r\n" };
                    str = string.Concat(objArray);
                }
                else if ((((transmitter.WarninWatchTime1.Hour != transmittertarget.WarninWatchTime1.Hour) || (transmitter.WarninWatchTime1.Minute != transmittertarget.WarninWatchTime1.Minute)) || (transmitter.WarninWatchTime2.Hour != transmittertarget.WarninWatchTime2.Hour)) || (transmitter.WarninWatchTime2.Minute != transmittertarget.WarninWatchTime2.Minute))
                {
                    str = str + "警報監視時間指定：";
                    object prefix = str;
                    objArray = new object[] { prefix, transmitter.WarninWatchTime1.ToString("HH:mm"), "～", transmitter.WarninWatchTime2.ToString("HH:mm"), " → ", transmittertarget.WarninWatchTime1.ToString("HH:mm"), "～", transmittertarget.WarninWatchTime2.ToString("HH:mm"), "\r\n" };
                    str = string.Concat(objArray);
                }
            }
            // Any weekday change lists all seven days, unchanged ones included, through
            // WarningWatchChangeCheck.
            if (transmitter.WarninWatchWeek != transmittertarget.WarninWatchWeek)
            {
                str = str + "警報監視曜日：\r\n";
                str = str + this.WarningWatchChangeCheck(1, transmitter.WarninWatchWeek, transmittertarget.WarninWatchWeek);
                str = str + this.WarningWatchChangeCheck(2, transmitter.WarninWatchWeek, transmittertarget.WarninWatchWeek);
                str = str + this.WarningWatchChangeCheck(4, transmitter.WarninWatchWeek, transmittertarget.WarninWatchWeek);
                str = str + this.WarningWatchChangeCheck(8, transmitter.WarninWatchWeek, transmittertarget.WarninWatchWeek);
                str = str + this.WarningWatchChangeCheck(0x10, transmitter.WarninWatchWeek, transmittertarget.WarninWatchWeek);
                str = str + this.WarningWatchChangeCheck(0x20, transmitter.WarninWatchWeek, transmittertarget.WarninWatchWeek);
                str = str + this.WarningWatchChangeCheck(0x40, transmitter.WarninWatchWeek, transmittertarget.WarninWatchWeek);
            }
            // Terminal mode is compared only at version 2 or later and only for types with bit
            // 0x10.
            if (((this.m_RootVersion >= 2) && ((transmitter.Type & 0x10) == 0x10)) && (transmitter.TerminalBlock != transmittertarget.TerminalBlock))
            {
                str = str + "警報接点出力：";
                if (transmitter.TerminalBlock)
                {
                    str = str + "警報接点出力 → 警報外部トリガ入力\r\n";
                }
                else
                {
                    str = str + "警報外部トリガ入力 → 警報接点出力\r\n";
                }
            }
            return str;
        }

        /// <summary>
        /// Validates, writes and logs the edited settings. The checks run in order: scaling
        /// coefficients when scaling is on, alarm ordering, sampling confirmation, then ranges. The
        /// controls are then copied into m_transmitter and the change log is built against the
        /// backup. Outside test mode, the data is written, a trigger is sent and FlagWait is waited
        /// on. On success or in test mode, types 5 and 0x15 save the scaling unit and voltage
        /// points to the local database, and the change log goes to the operation history.
        /// </summary>
        private void TransmitterSettingWrite()
        {
            // ABlimit runs first, and ScalingDatalimit runs only if it passes. Each shows its own
            // message, so at most one appears.
            if (this.chkScaling.Checked && (!this.ABlimit() || !this.ScalingDatalimit()))
            {
                return;
            }
            // Alarm ordering is checked before the sampling prompt, so the user is only asked to
            // confirm values that passed it.
            if (!this.WarningDataCheck() || !this.SamplingCheck())
            {
                return;
            }
            if (!this.DataCheck())
            {
                base.m_msg.MessageShowDefault1(this, "設定するパラメーターに矛盾があります。\r\nパラメーターを確認してください。", "送信器設定", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // After a timed-out write the older backup is kept, so the change log is still
            // relative to the last known device state.
            if (!this.m_iswritetimeout)
            {
                this.m_backTransmitter = this.m_transmitter.Clone();
            }
            this.SetTransmitter();
            string changeText = string.Empty;
            // Test mode skips all device communication but still updates the database and the
            // history below.
            if (!this.m_data.IsTestMode)
            {
                changeText = this.TransmitterSettingChangeCheck(this.m_backTransmitter, this.m_transmitter);
                this.pnALL.Enabled = false;
                this.btnRead.Enabled = false;
                this.btnWrite.Enabled = false;
                this.btnCancel.Enabled = false;
                this.progSetting.Value = 0;
                this.ComStatus(3);
                // Unlike the read path, this loop waits on the transmitter's own IsSetCollect
                // rather than on m_totalflag.
                while (this.m_transmitter.TotalFlag.IsSetCollect)
                {
                    if (this.m_cancel)
                    {
                        return;
                    }
                    this.p_MenuForm.dtUserTimeOut = DateTime.Now;
                    Thread.Sleep(10);
                    Application.DoEvents();
                }
                this.p_MenuForm.ThreadingMonitorEnter();
                try
                {
                    string triggerReply = string.Empty;
                    // The data is sent before the trigger: TransmitterDataWrite runs first, then
                    // either SettingTriggerWrite with code 2 or the two EEPROM write blocks,
                    // chosen by AllVersion1IDCheck as in the read path. Any failure reports
                    // COMERROR and calls the menu form's WatchComError.
                    bool success = this.p_Com.TransmitterDataWrite(this.m_transmitter);
                    if (!success)
                    {
                        this.WriteComError();
                        this.p_MenuForm.WatchComError();
                        return;
                    }
                    if (!this.p_MenuForm.AllVersion1IDCheck(this.m_transmitter.Type))
                    {
                        success = this.p_Com.SettingTriggerWrite(this.m_transmitter.ID, this.m_transmitter.Version, 2, ref triggerReply);
                        if (!success)
                        {
                            this.WriteComError();
                            this.p_MenuForm.WatchComError();
                            return;
                        }
                    }
                    else
                    {
                        for (int block = 0; block < 2; block++)
                        {
                            success = this.p_Com.SettingTriggerWriteEEPROM(this.m_transmitter.ID, this.m_transmitter.Version, block + 1, ref triggerReply);
                            if (!success)
                            {
                                this.WriteComError();
                                this.p_MenuForm.WatchComError();
                                return;
                            }
                        }
                    }
                    if (triggerReply != string.Empty)
                    {
                        base.m_msg.MessageShow(Message.Select.ComTrigger, "", "送信器設定");
                        this.WriteComError();
                        this.p_MenuForm.WatchComError();
                        return;
                    }
                    this.p_MenuForm.m_isFlagCheck = true;
                    this.p_MenuForm.p_IsTerminalFlagRead = true;
                }
                catch (Exception ex)
                {
                    this.m_debug.DebugLog("送信器データ書き込み", ex);
                }
                finally
                {
                    this.p_MenuForm.ThreadingMonitorExit();
                }
                // A failed wait is either a cancel, shown as CANCEL, or a timeout. A timeout is
                // recorded in the operation history with the ID in hex, the SetTimeOut message is
                // shown, and m_iswritetimeout keeps the current backup for the next attempt.
                if (!this.FlagWait(this.m_transmitter, false))
                {
                    this.p_MenuForm.p_IsTerminalFlagRead = false;
                    if (this.m_cancel)
                    {
                        this.ComStatus(7);
                        return;
                    }
                    using (LogDataDb db = new LogDataDb())
                    {
                        db.InsertOperationHistory(this.m_user.UserID, this.m_user.FullName, "送信器設定", "送信器ID：「" + this.m_transmitter.ID.ToString("X") + "」 設定変更 タイムアウト", string.Empty, string.Empty);
                    }
                    base.m_msg.MessageShow(Message.Select.SetTimeOut);
                    this.p_MenuForm.p_IsTerminalFlagRead = false;
                    this.m_iswritetimeout = true;
                    return;
                }
                this.p_MenuForm.p_IsTerminalFlagRead = false;
                this.m_iswritetimeout = false;
            }
            // For types 5 and 0x15 the unit and voltage points are stored in the local database as
            // well as on the device. TbTrn is reloaded so later lookups in SetControl see the new
            // data.
            using (LogDataDb db = new LogDataDb())
            {
                if ((this.m_transmitter.Type == 5) || (this.m_transmitter.Type == 0x15))
                {
                    db.UpdateTransmitterUnit(this.m_transmitter.ID, this.txtScalingUnit.Text);
                    db.UpdateScaring(this.m_transmitter.ID, Convert.ToSingle(this.txtx1.Text), Convert.ToSingle(this.txtx2.Text));
                    this.m_PC.TbTrn = db.ReadTransmitterData();
                }
                // A history entry is written only when TransmitterSettingChangeCheck found a
                // difference. It carries the user's comment and the transmitter name above the
                // change lines.
                if (changeText != string.Empty)
                {
                    db.InsertOperationHistory(this.m_user.UserID, this.m_user.FullName, "送信器設定", "送信器ID：「" + this.m_transmitter.ID.ToString("X") + "」 設定変更", this.m_data.User.Comment, "送信器名称：" + this.pName + "\r\n" + changeText);
                }
            }
            // The written sampling becomes the new baseline, so repeating the same write asks the
            // plain confirmation, not the sampling-change one.
            this.m_initsmapling = this.m_transmitter.Sampling.Text;
            this.pnALL.Enabled = true;
            this.btnRead.Enabled = true;
            this.btnWrite.Enabled = true;
            this.btnCancel.Enabled = true;
            this.m_isTreeupdate = true;
        }

        /// <summary>
        /// Checks the ordering of the four level alarms on each enabled channel. Among the checked
        /// alarms, HiHi must be above Hi, Low and LowLow; Hi must be above Low and LowLow; and Low
        /// must be above LowLow. Equal values count as a conflict, so HiHi 40 with Hi 40 fails.
        /// Every conflicting channel is named in one message.
        /// </summary>
        private bool WarningDataCheck()
        {
            ucCH[] chArray = new ucCH[] { this.ucCH1, this.ucCH2 };
            string str = string.Empty;
            for (int i = 0; i < chArray.Length; i++)
            {
                if (chArray[i].Enabled)
                {
                    bool conflict = false;
                    if ((chArray[i].chkHiHi.Checked && chArray[i].chkHi.Checked) && (Convert.ToDouble(chArray[i].txtHiHi.Text) <= Convert.ToDouble(chArray[i].txtHi.Text)))
                    {
                        conflict = true;
                    }
                    if ((chArray[i].chkLow.Checked && chArray[i].chkLowLow.Checked) && (Convert.ToDouble(chArray[i].txtLow.Text) <= Convert.ToDouble(chArray[i].txtLowLow.Text)))
                    {
                        conflict = true;
                    }
                    if ((chArray[i].chkHiHi.Checked && chArray[i].chkLow.Checked) && (Convert.ToDouble(chArray[i].txtHiHi.Text) <= Convert.ToDouble(chArray[i].txtLow.Text)))
                    {
                        conflict = true;
                    }
                    if ((chArray[i].chkHiHi.Checked && chArray[i].chkLowLow.Checked) && (Convert.ToDouble(chArray[i].txtHiHi.Text) <= Convert.ToDouble(chArray[i].txtLowLow.Text)))
                    {
                        conflict = true;
                    }
                    if ((chArray[i].chkHi.Checked && chArray[i].chkLow.Checked) && (Convert.ToDouble(chArray[i].txtHi.Text) <= Convert.ToDouble(chArray[i].txtLow.Text)))
                    {
                        conflict = true;
                    }
                    if ((chArray[i].chkHi.Checked && chArray[i].chkLowLow.Checked) && (Convert.ToDouble(chArray[i].txtHi.Text) <= Convert.ToDouble(chArray[i].txtLowLow.Text)))
                    {
                        conflict = true;
                    }
                    if (conflict)
                    {
                        str = str + "CH" + (i + 1).ToString() + "の設定警報値に矛盾があります\n";
                    }
                }
            }
            if (str != string.Empty)
            {
                base.m_msg.MessageShow(Message.Select.Exception, str, "送信器設定");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Formats an alarm value for display and for the log: empty when unchecked, otherwise
        /// fixed to dec decimals. 3.5 with dec 2 gives 3.50. With dec 0 or less the default float
        /// text is used, so 3.5 stays 3.5.
        /// </summary>
        private string Warningtext(bool chk, float data, int dec)
        {
            if (chk)
            {
                if (dec > 0)
                {
                    string format = string.Empty;
                    for (int i = 0; i < dec; i++)
                    {
                        format = format + "0";
                    }
                    return data.ToString("0." + format);
                }
                return data.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Returns one log line for a single weekday bit from 1 to 0x40, showing its state before
        /// and after; any other week value returns an empty string. Week 2 with before 0x03 and
        /// after 0x01 gives 月曜:監視 → 監視しない. Unchanged days still produce a line.
        /// </summary>
        private string WarningWatchChangeCheck(int week, int before, int after)
        {
            string str = string.Empty;
            int beforeBit = before & week;
            int afterBit = after & week;
            switch (week)
            {
                case 1:
                    str = "日曜:";
                    break;

                case 2:
                    str = "月曜:";
                    break;

                case 4:
                    str = "火曜:";
                    break;

                case 8:
                    str = "水曜:";
                    break;

                case 0x10:
                    str = "木曜:";
                    break;

                case 0x20:
                    str = "金曜:";
                    break;

                case 0x40:
                    str = "土曜:";
                    break;

                default:
                    return str;
            }
            if ((beforeBit == week) && (afterBit != week))
            {
                str = str + "監視 → 監視しない\r\n";
            }
            else if ((beforeBit != week) && (afterBit == week))
            {
                str = str + "監視しない → 監視\r\n";
            }
            else if ((beforeBit == week) && (afterBit == week))
            {
                str = str + "監視 → 監視\r\n";
            }
            else
            {
                str = str + "監視しない → 監視しない\r\n";
            }
            return str;
        }

        private void YCulc(decimal a, decimal b, decimal x1, decimal x2)
        {
            decimal newY1 = (a * x1) + b;
            decimal newY2 = (a * x2) + b;
            clsCulc culc = new clsCulc();
            this.txty1.Text = culc.ToHalfAdjust((double) newY1, (int) this.txty1.pDecimalLength).ToString();
            this.txty1.FormatPrepares();
            this.txty2.Text = culc.ToHalfAdjust((double) newY2, (int) this.txty1.pDecimalLength).ToString();
            this.txty2.FormatPrepares();
        }

        /// <summary>
        /// Recomputes A and B from the two points: A = (y2 − y1) / (x2 − x1) and B = y1 − A × x1,
        /// both rounded to the scaled decimals + 1. With 1 decimal, x1 = 1, y1 = 10, x2 = 5 and y2
        /// = 30 give A = 5.00 and B = 5.00. A non-zero A is accepted: the points are stored, the A
        /// and B labels and the direct-entry boxes are updated, and CH2's alarm limits are
        /// refreshed.
        /// </summary>
        private void ZeroSpanCulc()
        {
            // スケーリングを読み込んでいない送信器（電圧入力以外）は計算しない
            if (this.cmbScalingDecimal.SelectedIndex < 0)
            {
                return;
            }
            decimal newX1 = (decimal) this.txtx1.dValue;
            decimal newY1 = (decimal) this.txty1.dValue;
            decimal newX2 = (decimal) this.txtx2.dValue;
            decimal newY2 = (decimal) this.txty2.dValue;
            decimal ceofa = new decimal(0);
            decimal ceofb = new decimal(0);
            clsCulc culc = new clsCulc();
            int coefDecimals = Convert.ToInt32(this.cmbScalingDecimal.Text) + 1;
            if ((newX2 - newX1) == 0M)
            {
                this.x2 += 1M;
                this.txtx2.Text = newX2.ToString();
            }
            ceofa = (newY2 - newY1) / (newX2 - newX1);
            ceofa = (decimal) culc.ToHalfAdjust((double) ((newY2 - newY1) / (newX2 - newX1)), coefDecimals);
            ceofb = (decimal) culc.ToHalfAdjust((double) (newY1 - (ceofa * newX1)), coefDecimals);
            // A zero coefficient is not accepted. The four boxes are reset to the last accepted
            // pair, for example after y2 has been edited to equal y1.
            if (ceofa == 0M)
            {
                this.txtx1.Text = this.x1.ToString();
                this.txtx1.FormatPrepares();
                this.txty1.Text = this.y1.ToString();
                this.txty1.FormatPrepares();
                this.txtx2.Text = this.x2.ToString();
                this.txtx2.FormatPrepares();
                this.txty2.Text = this.y2.ToString();
                this.txty2.FormatPrepares();
            }
            else
            {
                this.x1 = newX1;
                this.y1 = newY1;
                this.x2 = newX2;
                this.y2 = newY2;
                this.lblSpan.Text = culc.ToHalfAdjust((double) ceofa, (int) this.lblSpan.pDecimalLength).ToString();
                this.lblSpan.FormatPrepares();
                this.lblZero.Text = culc.ToHalfAdjust((double) ceofb, (int) this.lblZero.pDecimalLength).ToString();
                this.lblZero.FormatPrepares();
                this.txtB.Text = culc.ToHalfAdjust((double) ceofb, (int) this.txtB.pDecimalLength).ToString();
                this.txtB.FormatPrepares();
                this.txtA.Text = culc.ToHalfAdjust((double) ceofa, (int) this.txtA.pDecimalLength).ToString();
                this.txtA.FormatPrepares();
                this.AlarmMaxMinSetting();
            }
        }

        /// <summary>
        /// Group label text. SetControl sets it from the group table, and SetTransmitter copies it
        /// into GroupName.
        /// </summary>
        public string pGroup
        {
            get
            {
                return this.lblGroup.Text;
            }
            set
            {
                this.lblGroup.Text = value;
            }
        }

        /// <summary>
        /// Name label text, set from the transmitter table and included in the history entry.
        /// </summary>
        public string pName
        {
            get
            {
                return this.lblName.Text;
            }
            set
            {
                this.lblName.Text = value;
            }
        }

        public string pSampling
        {
            get
            {
                return this.cmbSampling.Text;
            }
            set
            {
                this.cmbSampling.Text = value;
            }
        }

        /// <summary>
        /// The ID label holds hexadecimal text: 0x1A2B is shown as 1A2B and parsed back with base
        /// 16 when SetTransmitter reads pID.
        /// </summary>
        public int pID
        {
            get
            {
                return Convert.ToInt32(this.lblID.Text, 0x10);
            }
            set
            {
                this.lblID.Text = value.ToString("X");
            }
        }

        public string pSyuroku
        {
            get
            {
                return this.cmbSyuroku.Text;
            }
            set
            {
                this.cmbSyuroku.Text = value;
            }
        }

        /// <summary>
        /// Group names and colours that SetControl uses for the group label and for the two
        /// transmitter-check controls.
        /// </summary>
        public GroupData Group
        {
            set
            {
                this.m_group = value;
            }
        }

        public bool p_isTreeupdate
        {
            get
            {
                return this.m_isTreeupdate;
            }
            set
            {
                this.m_isTreeupdate = value;
            }
        }

        /// <summary>
        /// The setter stores the result of value.Clone(); TransmitterSettingWrite later replaces
        /// that object's TbTrn.
        /// </summary>
        public PCData PC
        {
            get
            {
                return this.m_PC;
            }
            set
            {
                this.m_PC = value.Clone();
            }
        }

        public UserData User
        {
            get
            {
                return this.m_user;
            }
            set
            {
                this.m_user = value;
            }
        }

        public TotalFlag TotalFlag
        {
            get
            {
                return this.m_totalflag;
            }
            set
            {
                this.m_totalflag = value;
            }
        }

        public int TerminalLevel
        {
            get
            {
                return this.m_terminallevel;
            }
            set
            {
                this.m_terminallevel = value;
            }
        }

        public ExTreeNode ReadNod
        {
            get
            {
                return this.m_readnod;
            }
            set
            {
                this.m_readnod = value;
            }
        }

        /// <summary>
        /// Lets the owner allow closing without going through the Cancel button, since FormClosing
        /// checks this flag.
        /// </summary>
        public bool IsCloseForm
        {
            get
            {
                return this.m_closeform;
            }
            set
            {
                this.m_closeform = value;
            }
        }

        public int RootVersion
        {
            get
            {
                return this.m_RootVersion;
            }
            set
            {
                this.m_RootVersion = value;
            }
        }
    }
}
