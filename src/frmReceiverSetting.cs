/*
 * Shows a receiver's settings read over m_com, lets the user edit them, and applies them back.
 * Load and the read button fill m_receiver through ReadReceiver, which chains three reads under
 * the menu form's threading monitor. SetControl then copies the values to the controls, clamping
 * each number into its control's range. Applying fills a clone of m_receiver from the controls,
 * writes it, and reads the receiver again. It then stores the trimmed name in PC.TbRcv, and in the
 * database when UseDB is 0, before exposing the result through WriteReadReceiver. In test mode
 * nothing is sent: Load shows a clone of the first entry in m_data.Receivers, and applying keeps
 * the edited values.
 */
using System;
using System.Windows.Forms;
using AnalysisMD.ctl;
using AnalysisMD.ds;

namespace AnalysisMD
{
    /// <summary>
    /// 受信器設定画面
    /// </summary>
    /// <remarks>
    /// 開いた時に受信器から設定（ID・モニタリング周期・警報接点・時計・ログインユーザー・キーロック・
    /// 警報接点出力論理）を読む。「設定適用」で受信器に書き込んで読み直し、受信器名称をデータベース
    /// （受信器設定テーブル）に保存して OK で閉じる。メニュー画面は OK の時 WriteReadReceiver を
    /// ツリーの受信器ノードに入れ、名称を PC.TbRcv から読む。
    /// 同時送信トリガ数は frmTriggerNum で設定する。
    /// </remarks>
    public class frmReceiverSetting : ChildForm
    {
        #region 定数
        /// <summary>
        /// Caption for this form's message boxes and tag for its debug log entries.
        /// </summary>
        private const string TITLE = "受信器設定";
        #endregion

        #region member変数
        private System.ComponentModel.IContainer components;
        private TotalFlag m_totalflag;
        /// <summary>
        /// PC settings passed to ReceiverDataRead; its TbRcv table holds receiver names keyed by
        /// ID. Load falls back to m_data.PC when the caller has set none.
        /// </summary>
        private PCData m_pc;
        /// <summary>
        /// Set only when ApplySetting succeeds, so it stays null unless the form closed with OK.
        /// </summary>
        private ReceiverData m_writereadreceiver;
        /// <summary>
        /// 画面に表示している受信器設定
        /// </summary>
        private ReceiverData m_receiver = new ReceiverData();

        private Label lblIDTitle;
        private Label lblID;
        private Label lblName;
        private ExTextBox txtName;
        private Label lblClockTitle;
        private Label lblClock;
        private Label lblMonitor;
        private NumericUpDown numMonitor;
        private GroupBox gpPoint;
        private Label lblPointAction;
        private NumericUpDown numPointAction;
        private Label lblPoint1;
        private NumericUpDown numPoint1;
        private Label lblPoint2;
        private NumericUpDown numPoint2;
        private CheckBox chkPolarity;
        private CheckBox chkKeyLock;
        private GroupBox gpLogin;
        private Label lblUserName;
        private ExTextBox txtUserName;
        private Label lblPassward;
        private ExTextBox txtPassward;
        private Button btnTrigger;
        private Button btnRead;
        private Button btnOk;
        private Button btnCancel;
        #endregion

        #region プロパティ
        /// <summary>
        /// 受信器のフラグ
        /// </summary>
        public TotalFlag TotalFlag
        {
            set
            {
                m_totalflag = value;
            }
        }
        /// <summary>
        /// PC設定
        /// </summary>
        public PCData PC
        {
            set
            {
                m_pc = value;
            }
        }
        /// <summary>
        /// 書き込み・読み込みした受信器設定
        /// </summary>
        public ReceiverData WriteReadReceiver
        {
            get
            {
                return m_writereadreceiver;
            }
        }
        #endregion

        public frmReceiverSetting()
        {
            InitializeComponent();
        }

        #region イベント
        private void frmReceiverSetting_Load(object sender, EventArgs e)
        {
            if (m_pc == null)
            {
                m_pc = m_data.PC;
            }
            // Outside test mode the receiver must be readable, or the form does not stay open.
            if (!IsTestMode())
            {
                ReceiverData receiver = new ReceiverData();
                // The close is posted with BeginInvoke so it runs after Load returns. DialogResult
                // is never set to OK on this path, so the caller does not take the apply path.
                if (!ReadReceiver(receiver))
                {
                    // 読めない時は画面を閉じる（通信エラーの処理はメニュー画面）
                    this.BeginInvoke((MethodInvoker)delegate { this.Close(); });
                    return;
                }
                m_receiver = receiver;
            }
            else if (m_data.Receivers.Length > 0)
            {
                // In test mode with no receivers, the empty ReceiverData from the field
                // initializer is shown.
                m_receiver = m_data.Receivers[0].Receiver.Clone();
            }
            // The name comes from PC.TbRcv, not from the receiver; an ID with no row shows an
            // empty name.
            m_receiver.Name = ReceiverName(m_receiver.ID);
            SetControl(m_receiver);
        }

        /// <summary>
        /// 設定読み込み
        /// </summary>
        private void btnRead_Click(object sender, EventArgs e)
        {
            if (IsTestMode())
            {
                return;
            }
            ReceiverData receiver = new ReceiverData();
            if (ReadReceiver(receiver))
            {
                // Keeps the name currently in the box, so re-reading settings does not replace
                // what the user typed.
                receiver.Name = txtName.Text;
                m_receiver = receiver;
                SetControl(m_receiver);
            }
        }

        /// <summary>
        /// 同時送信トリガ数
        /// </summary>
        private void btnTrigger_Click(object sender, EventArgs e)
        {
            if (IsTestMode())
            {
                return;
            }
            // The trigger-count dialog shares the menu form, the communication object and the
            // data, and is disposed when it closes.
            using (frmTriggerNum frm = new frmTriggerNum())
            {
                frm.p_MenuForm = p_MenuForm;
                frm.p_Com = m_com;
                frm.p_data = m_data;
                frm.ShowDialog(this);
            }
        }

        /// <summary>
        /// 設定適用
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only the name is validated here, and whitespace alone counts as empty. The numeric
            // fields are already bounded by their controls.
            if (txtName.Text.Trim() == string.Empty)
            {
                m_msg.MessageShowDefault1(this, "受信器名称を入力してください。", TITLE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtName.Focus();
                return;
            }
            // On failure the dialog stays open; ApplySetting has already passed communication
            // failures to the menu form.
            if (ApplySetting())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region Private メソッド
        private bool IsTestMode()
        {
            // With no m_data this returns false, so normal mode is assumed.
            return m_data != null && m_data.IsTestMode;
        }

        /// <summary>
        /// 受信器から設定を読む
        /// </summary>
        private bool ReadReceiver(ReceiverData receiver)
        {
            bool result = false;
            Cursor.Current = Cursors.WaitCursor;
            // Holding the menu form's monitor keeps this exchange from interleaving with other
            // traffic on m_com. The finally block releases it even when an exception is thrown.
            p_MenuForm.ThreadingMonitorEnter();
            try
            {
                // The && chain stops at the first false, so a failed call can leave receiver
                // partly filled. Every caller drops the object when the result is false.
                result = m_com.ReceiverDataRead(m_pc, receiver)
                    && m_com.ReceiverLoginRead(receiver)
                    && m_com.ReceiverKeyLockPolarityRead(receiver);
            }
            catch (Exception ex)
            {
                // An exception leaves result false, so it is handled like a communication failure
                // below.
                m_debug.DebugLog(TITLE, ex);
            }
            finally
            {
                p_MenuForm.ThreadingMonitorExit();
                Cursor.Current = Cursors.Default;
            }
            if (!result)
            {
                // Runs after the monitor has been released, for both false returns and exceptions.
                p_MenuForm.WatchComError();
            }
            return result;
        }

        /// <summary>
        /// 受信器に書き込み、読み直して名称を保存する
        /// </summary>
        private bool ApplySetting()
        {
            // Fields that have no control, such as ID, come from the clone of the last read.
            // GetControl overwrites only the editable ones.
            ReceiverData receiver = m_receiver.Clone();
            GetControl(receiver);

            if (!IsTestMode())
            {
                bool result = false;
                // Disabling the form blocks repeated clicks while writing; the finally block
                // enables it again.
                this.Enabled = false;
                Cursor.Current = Cursors.WaitCursor;
                p_MenuForm.ThreadingMonitorEnter();
                try
                {
                    // The key lock and polarity write runs only if the main settings write
                    // succeeded.
                    result = m_com.ReceiverDataWrite(receiver)
                        && m_com.ReceivertKeyLockPolarityWrite(receiver);
                }
                catch (Exception ex)
                {
                    m_debug.DebugLog(TITLE, ex);
                }
                finally
                {
                    p_MenuForm.ThreadingMonitorExit();
                    Cursor.Current = Cursors.Default;
                    this.Enabled = true;
                }
                if (!result)
                {
                    p_MenuForm.WatchComError();
                    return false;
                }
                // 書き込んだ値を受信器から読み直す
                ReceiverData readreceiver = new ReceiverData();
                // A failed re-read returns false before the name is saved; ReadReceiver has
                // already called WatchComError.
                if (!ReadReceiver(readreceiver))
                {
                    return false;
                }
                // The caller receives the values read back from the receiver, not the ones that
                // were requested.
                receiver = readreceiver;
            }
            // In both modes the name is set from the trimmed box, replacing whatever the re-read
            // held.
            receiver.Name = txtName.Text.Trim();
            // Runs in test mode too, so the name table changes even when nothing is sent to the
            // receiver.
            SaveReceiverName(receiver.ID, receiver.Name);
            m_writereadreceiver = receiver;
            return true;
        }

        /// <summary>
        /// 受信器名称（受信器設定テーブル）
        /// </summary>
        private string ReceiverName(int id)
        {
            // Rows.Find looks the ID up by TbRcv's primary key and needs one to be defined on the
            // table.
            dsLogData.受信器設定Row row = (dsLogData.受信器設定Row)m_pc.TbRcv.Rows.Find(id);
            return (row != null) ? row.受信器名称 : string.Empty;
        }

        /// <summary>
        /// 受信器名称をテーブルとデータベースに保存する
        /// </summary>
        private void SaveReceiverName(int id, string name)
        {
            dsLogData.受信器設定Row row = (dsLogData.受信器設定Row)m_pc.TbRcv.Rows.Find(id);
            if (row == null)
            {
                // An unknown ID gets a new row, so the name is saved for receivers that have no
                // row yet.
                row = m_pc.TbRcv.New受信器設定Row();
                row.受信器ID = id;
                row.受信器名称 = name;
                m_pc.TbRcv.Add受信器設定Row(row);
            }
            else if (row.受信器名称 != name)
            {
                row.受信器名称 = name;
            }
            // Only UseDB 0 writes here, passing the whole TbRcv table to the database; with other
            // values the change stays in the in-memory table.
            if (m_data.UseDB == 0)
            {
                using (LogDataDb db = new LogDataDb())
                {
                    db.UpdateReciverData(m_pc.TbRcv);
                }
            }
        }

        /// <summary>
        /// 受信器設定を画面に表示する
        /// </summary>
        private void SetControl(ReceiverData receiver)
        {
            // The ID is shown as uppercase hexadecimal, so 26 appears as 1A.
            lblID.Text = receiver.ID.ToString("X");
            txtName.Text = receiver.Name;
            lblClock.Text = receiver.Clock.ToString("yyyy/MM/dd HH:mm:ss");
            // Assigning a value outside Minimum and Maximum to Value would throw, so every numeric
            // field goes through Limit.
            numMonitor.Value = Limit(numMonitor, receiver.Monitor);
            numPointAction.Value = Limit(numPointAction, receiver.PointAction);
            numPoint1.Value = Limit(numPoint1, receiver.Point1);
            numPoint2.Value = Limit(numPoint2, receiver.Point2);
            chkKeyLock.Checked = receiver.KeyLock;
            chkPolarity.Checked = receiver.Polarity;
            txtUserName.Text = receiver.UserName;
            txtPassward.Text = receiver.Password;
        }

        /// <summary>
        /// 画面の値を受信器設定に入れる
        /// </summary>
        private void GetControl(ReceiverData receiver)
        {
            receiver.Name = txtName.Text.Trim();
            // The casts drop no fraction, because these controls are created with integer bounds
            // and no decimal places.
            receiver.Monitor = (int)numMonitor.Value;
            receiver.PointAction = (int)numPointAction.Value;
            receiver.Point1 = (int)numPoint1.Value;
            receiver.Point2 = (int)numPoint2.Value;
            receiver.KeyLock = chkKeyLock.Checked;
            receiver.Polarity = chkPolarity.Checked;
            // The user name and password are taken untrimmed, unlike the receiver name.
            receiver.UserName = txtUserName.Text;
            receiver.Password = txtPassward.Text;
        }

        private static decimal Limit(NumericUpDown num, int value)
        {
            // Clamps value into the range from Minimum to Maximum. For numMonitor (5 to 3600), a
            // receiver value of 2 shows as 5 and 4000 shows as 3600, and applying then writes the
            // clamped number.
            return Math.Max(num.Minimum, Math.Min(num.Maximum, value));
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
        /// Right-aligned caption of fixed height 20, placed to the left of its input.
        /// </summary>
        private static Label NewLabel(string name, string text, int x, int y, int width)
        {
            Label lbl = new Label();
            lbl.Location = new System.Drawing.Point(x, y);
            lbl.Name = name;
            lbl.Size = new System.Drawing.Size(width, 20);
            lbl.Text = text;
            lbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            return lbl;
        }

        /// <summary>
        /// The min and max given here are the bounds that Limit clamps to: 5 to 3600 for the
        /// monitoring period and 0 to 255 for each alarm-contact field.
        /// </summary>
        private static NumericUpDown NewNumeric(string name, int x, int y, int min, int max, int tabindex)
        {
            NumericUpDown num = new NumericUpDown();
            num.Location = new System.Drawing.Point(x, y);
            num.Minimum = min;
            num.Maximum = max;
            num.Name = name;
            num.Size = new System.Drawing.Size(90, 20);
            num.TabIndex = tabindex;
            return num;
        }

        /// <summary>
        /// Every button is created 110 wide; btnTrigger is widened to 160 later in
        /// InitializeComponent.
        /// </summary>
        private static Button NewButton(string name, string text, int x, int y, int tabindex)
        {
            Button btn = new Button();
            btn.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            btn.Location = new System.Drawing.Point(x, y);
            btn.Name = name;
            btn.Size = new System.Drawing.Size(110, 30);
            btn.TabIndex = tabindex;
            btn.Text = text;
            btn.UseVisualStyleBackColor = true;
            return btn;
        }

        private void InitializeComponent()
        {
            this.lblIDTitle = NewLabel("lblIDTitle", "受信器ID", 12, 14, 150);
            this.lblID = new System.Windows.Forms.Label();
            this.lblName = NewLabel("lblName", "受信器名称", 12, 42, 150);
            this.txtName = new AnalysisMD.ctl.ExTextBox();
            this.lblClockTitle = NewLabel("lblClockTitle", "受信器の時計", 12, 70, 150);
            this.lblClock = new System.Windows.Forms.Label();
            this.lblMonitor = NewLabel("lblMonitor", "モニタリング周期(秒)", 12, 98, 150);
            this.numMonitor = NewNumeric("numMonitor", 168, 98, 5, 3600, 1);
            this.chkKeyLock = new System.Windows.Forms.CheckBox();
            this.gpPoint = new System.Windows.Forms.GroupBox();
            this.lblPointAction = NewLabel("lblPointAction", "警報接点動作", 6, 20, 150);
            this.numPointAction = NewNumeric("numPointAction", 162, 20, 0, 255, 0);
            this.lblPoint1 = NewLabel("lblPoint1", "警報接点1", 6, 46, 150);
            this.numPoint1 = NewNumeric("numPoint1", 162, 46, 0, 255, 1);
            this.lblPoint2 = NewLabel("lblPoint2", "警報接点2", 6, 72, 150);
            this.numPoint2 = NewNumeric("numPoint2", 162, 72, 0, 255, 2);
            this.chkPolarity = new System.Windows.Forms.CheckBox();
            this.gpLogin = new System.Windows.Forms.GroupBox();
            this.lblUserName = NewLabel("lblUserName", "ユーザーID", 6, 20, 150);
            this.txtUserName = new AnalysisMD.ctl.ExTextBox();
            this.lblPassward = NewLabel("lblPassward", "パスワード", 6, 46, 150);
            this.txtPassward = new AnalysisMD.ctl.ExTextBox();
            this.btnTrigger = NewButton("btnTrigger", "同時送信トリガ数", 12, 398, 7);
            this.btnRead = NewButton("btnRead", "設定読み込み", 12, 438, 8);
            this.btnOk = NewButton("btnOk", "設定適用", 236, 438, 9);
            this.btnCancel = NewButton("btnCancel", "キャンセル", 356, 438, 10);
            this.gpPoint.SuspendLayout();
            this.gpLogin.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblID
            // 
            this.lblID.Location = new System.Drawing.Point(168, 14);
            this.lblID.Name = "lblID";
            this.lblID.Size = new System.Drawing.Size(200, 20);
            this.lblID.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtName
            // 
            this.txtName.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtName.Location = new System.Drawing.Point(168, 42);
            this.txtName.MaxLength = 12;
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(200, 20);
            this.txtName.TabIndex = 0;
            // 
            // lblClock
            // 
            this.lblClock.Location = new System.Drawing.Point(168, 70);
            this.lblClock.Name = "lblClock";
            this.lblClock.Size = new System.Drawing.Size(200, 20);
            this.lblClock.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // chkKeyLock
            // 
            this.chkKeyLock.Location = new System.Drawing.Point(168, 126);
            this.chkKeyLock.Name = "chkKeyLock";
            this.chkKeyLock.Size = new System.Drawing.Size(280, 20);
            this.chkKeyLock.TabIndex = 2;
            this.chkKeyLock.Text = "受信器のキー操作をロックする";
            this.chkKeyLock.UseVisualStyleBackColor = true;
            // 
            // gpPoint
            // 
            this.gpPoint.Controls.Add(this.lblPointAction);
            this.gpPoint.Controls.Add(this.numPointAction);
            this.gpPoint.Controls.Add(this.lblPoint1);
            this.gpPoint.Controls.Add(this.numPoint1);
            this.gpPoint.Controls.Add(this.lblPoint2);
            this.gpPoint.Controls.Add(this.numPoint2);
            this.gpPoint.Controls.Add(this.chkPolarity);
            this.gpPoint.Location = new System.Drawing.Point(6, 154);
            this.gpPoint.Name = "gpPoint";
            this.gpPoint.Size = new System.Drawing.Size(460, 128);
            this.gpPoint.TabIndex = 3;
            this.gpPoint.TabStop = false;
            this.gpPoint.Text = "警報接点";
            // 
            // chkPolarity
            // 
            this.chkPolarity.Location = new System.Drawing.Point(162, 100);
            this.chkPolarity.Name = "chkPolarity";
            this.chkPolarity.Size = new System.Drawing.Size(280, 20);
            this.chkPolarity.TabIndex = 3;
            this.chkPolarity.Text = "警報接点出力論理を反転する";
            this.chkPolarity.UseVisualStyleBackColor = true;
            // 
            // gpLogin
            // 
            this.gpLogin.Controls.Add(this.lblUserName);
            this.gpLogin.Controls.Add(this.txtUserName);
            this.gpLogin.Controls.Add(this.lblPassward);
            this.gpLogin.Controls.Add(this.txtPassward);
            this.gpLogin.Location = new System.Drawing.Point(6, 290);
            this.gpLogin.Name = "gpLogin";
            this.gpLogin.Size = new System.Drawing.Size(460, 78);
            this.gpLogin.TabIndex = 4;
            this.gpLogin.TabStop = false;
            this.gpLogin.Text = "受信器ログイン";
            // 
            // txtUserName
            // 
            this.txtUserName.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtUserName.Location = new System.Drawing.Point(162, 20);
            this.txtUserName.MaxLength = 16;
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.pMaxByteLength = 16;
            this.txtUserName.Size = new System.Drawing.Size(200, 20);
            this.txtUserName.TabIndex = 0;
            // 
            // txtPassward
            // 
            this.txtPassward.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtPassward.Location = new System.Drawing.Point(162, 46);
            this.txtPassward.MaxLength = 16;
            this.txtPassward.Name = "txtPassward";
            this.txtPassward.PasswordChar = '*';
            this.txtPassward.pMaxByteLength = 16;
            this.txtPassward.Size = new System.Drawing.Size(200, 20);
            this.txtPassward.TabIndex = 1;
            // 
            // btnTrigger / btnRead / btnOk / btnCancel
            // 
            this.btnTrigger.Size = new System.Drawing.Size(160, 30);
            this.btnTrigger.Click += new System.EventHandler(this.btnTrigger_Click);
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmReceiverSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(478, 480);
            this.Controls.Add(this.lblIDTitle);
            this.Controls.Add(this.lblID);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblClockTitle);
            this.Controls.Add(this.lblClock);
            this.Controls.Add(this.lblMonitor);
            this.Controls.Add(this.numMonitor);
            this.Controls.Add(this.chkKeyLock);
            this.Controls.Add(this.gpPoint);
            this.Controls.Add(this.gpLogin);
            this.Controls.Add(this.btnTrigger);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReceiverSetting";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "受信器設定";
            this.Load += new System.EventHandler(this.frmReceiverSetting_Load);
            this.gpPoint.ResumeLayout(false);
            this.gpLogin.ResumeLayout(false);
            this.gpLogin.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
