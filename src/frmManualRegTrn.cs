/*
 * Registers a transmitter ID, typed as hexadecimal, with the receiver. Flag and IsDebug are read
 * at Load, so they must be set before the form loads; the menu form then keeps calling RegEnable
 * as the detected count changes. A click parses and checks the ID and, unless the form was opened
 * from the debug menu, looks for duplicates in m_data.Terminals and the unregistered array.
 * Register then sends the ID while holding the menu form's communication lock. A failed send is
 * handed to the menu form's WatchComError.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// 送信器手動登録画面
    /// </summary>
    /// <remarks>
    /// 送信器ID（16進）を入力して受信器に登録する（ComMD.SendTerminalWrite 手動端末情報登録）。
    /// 登録した送信器は受信器の未登録一覧に入り、次の監視で経路未登録一覧に表示される。
    /// メニュー画面は検出数が変わる度に RegEnable を呼ぶ。検出数が上限の時は登録できない。
    /// デバッグメニューから開いた時（IsDebug）は登録済み・未登録一覧との重複を確かめない。
    /// </remarks>
    public class frmManualRegTrn : ChildForm
    {
        #region 定数
        /// <summary>
        /// 受信器に登録できる送信器数（端末番号 1～60）
        /// </summary>
        private const int MAXTERMINAL = 60;
        /// <summary>
        /// 未登録一覧の空き（送信器ID）
        /// </summary>
        private const int NOID = 0x8003;
        #endregion

        #region member変数
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Read only at click time by IsRegistered; a null array and null entries are skipped.
        /// </summary>
        private ExTreeNode[] m_notransmitternode;
        /// <summary>
        /// Only TerminalCount is read, once at Load; a null Flag counts as 0.
        /// </summary>
        private TotalFlag m_flag;
        /// <summary>
        /// When true, Load changes the caption and btnReg_Click skips the duplicate check.
        /// </summary>
        private bool m_isdebug;

        private Label lblID;
        private ExTextBox txtID;
        private Label lblCountTitle;
        private Label lblCount;
        private Button btnReg;
        private Button btnClose;
        #endregion

        #region プロパティ
        /// <summary>
        /// 未登録送信器
        /// </summary>
        public ExTreeNode[] p_NoTransmitterNode
        {
            set
            {
                m_notransmitternode = value;
            }
        }
        /// <summary>
        /// 受信器のフラグ
        /// </summary>
        public TotalFlag Flag
        {
            set
            {
                m_flag = value;
            }
        }
        /// <summary>
        /// デバッグメニューから開いた
        /// </summary>
        public bool IsDebug
        {
            set
            {
                m_isdebug = value;
            }
        }
        #endregion

        public frmManualRegTrn()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 検出した送信器数が変わった時の登録可否
        /// </summary>
        public void RegEnable(int terminalcount)
        {
            // Example: 59 shows "59 / 60" and enables the button; 60 or more disables it.
            lblCount.Text = terminalcount.ToString() + " / " + MAXTERMINAL.ToString();
            btnReg.Enabled = (terminalcount < MAXTERMINAL);
        }

        #region イベント
        private void frmManualRegTrn_Load(object sender, EventArgs e)
        {
            if (m_isdebug)
            {
                this.Text = "送信器手動登録（調査）";
            }
            // A Flag left unset gives 0, so the button starts enabled.
            RegEnable((m_flag != null) ? m_flag.TerminalCount : 0);
        }

        /// <summary>
        /// 登録
        /// </summary>
        private void btnReg_Click(object sender, EventArgs e)
        {
            int id;
            // Surrounding spaces are trimmed and only hex digits without a prefix parse, so empty
            // text or "0x1A" is rejected; "1A2B" gives 6699, and with MaxLength 8, "FFFFFFFF"
            // parses to -1. Zero and NOID are refused as well.
            if (!int.TryParse(txtID.Text.Trim(), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out id) || id == 0 || id == NOID)
            {
                m_msg.MessageShowDefault1(this, "送信器IDを16進数で入力してください。", "送信器手動登録", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                txtID.Focus();
                return;
            }
            // From the debug menu, an ID that is already present is sent again.
            if (!m_isdebug && IsRegistered(id))
            {
                // "X" prints upper-case hex without leading zeros, so the input "001A" is shown as
                // "1A".
                m_msg.MessageShowDefault1(this, "送信器ID：" + id.ToString("X") + " は既に登録されています。", "送信器手動登録", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (Register(id))
            {
                m_msg.MessageShowDefault1(this, "送信器ID：" + id.ToString("X") + " を登録しました。", "送信器手動登録", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Cleared only on success; on failure the ID stays in the box for another try.
                txtID.Clear();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Private メソッド
        /// <summary>
        /// 経路に登録済みか未登録一覧にある
        /// </summary>
        private bool IsRegistered(int id)
        {
            if (m_data != null && m_data.Terminals != null)
            {
                foreach (ExTreeNode node in m_data.Terminals)
                {
                    if (node != null && node.Transmitter.ID == id)
                    {
                        return true;
                    }
                }
            }
            if (m_notransmitternode != null)
            {
                foreach (ExTreeNode node in m_notransmitternode)
                {
                    if (node != null && node.Transmitter.ID == id)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 受信器に送信器IDを登録する
        /// </summary>
        /// <returns>登録できた時 true</returns>
        private bool Register(int id)
        {
            TransmitterData transmitter = new TransmitterData();
            transmitter.ID = id;
            bool result = false;
            // Disabling the form blocks a second click during the send; finally re-enables it even
            // if the send throws.
            this.Enabled = false;
            // This is the same lock the watch tick relies on, so this command does not overlap its
            // communication.
            p_MenuForm.ThreadingMonitorEnter();
            try
            {
                result = m_com.SendTerminalWrite(transmitter);
            }
            catch (Exception ex)
            {
                // An exception is logged and leaves result false, which leads to WatchComError
                // below after the lock is released.
                m_debug.DebugLog("送信器手動登録", ex);
            }
            finally
            {
                p_MenuForm.ThreadingMonitorExit();
                this.Enabled = true;
            }
            if (!result)
            {
                p_MenuForm.WatchComError();
            }
            return result;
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
        /// Enter presses Register through AcceptButton and Esc closes through CancelButton; input
        /// is forced to upper case with the IME off.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblID = new System.Windows.Forms.Label();
            this.txtID = new AnalysisMD.ctl.ExTextBox();
            this.lblCountTitle = new System.Windows.Forms.Label();
            this.lblCount = new System.Windows.Forms.Label();
            this.btnReg = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblCountTitle
            // 
            this.lblCountTitle.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCountTitle.Location = new System.Drawing.Point(12, 20);
            this.lblCountTitle.Name = "lblCountTitle";
            this.lblCountTitle.Size = new System.Drawing.Size(130, 22);
            this.lblCountTitle.TabIndex = 0;
            this.lblCountTitle.Text = "検出送信器数";
            this.lblCountTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCount
            // 
            this.lblCount.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCount.Location = new System.Drawing.Point(150, 20);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(120, 22);
            this.lblCount.TabIndex = 1;
            this.lblCount.Text = "0 / 60";
            this.lblCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblID
            // 
            this.lblID.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblID.Location = new System.Drawing.Point(12, 58);
            this.lblID.Name = "lblID";
            this.lblID.Size = new System.Drawing.Size(130, 22);
            this.lblID.TabIndex = 2;
            this.lblID.Text = "送信器ID(16進)";
            this.lblID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtID
            // 
            this.txtID.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtID.Font = new System.Drawing.Font("MS UI Gothic", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtID.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtID.Location = new System.Drawing.Point(150, 58);
            this.txtID.MaxLength = 8;
            this.txtID.Name = "txtID";
            this.txtID.Size = new System.Drawing.Size(120, 22);
            this.txtID.TabIndex = 3;
            // 
            // btnReg
            // 
            this.btnReg.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnReg.Location = new System.Drawing.Point(80, 104);
            this.btnReg.Name = "btnReg";
            this.btnReg.Size = new System.Drawing.Size(100, 30);
            this.btnReg.TabIndex = 4;
            this.btnReg.Text = "登録";
            this.btnReg.UseVisualStyleBackColor = true;
            this.btnReg.Click += new System.EventHandler(this.btnReg_Click);
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(192, 104);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(100, 30);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmManualRegTrn
            // 
            this.AcceptButton = this.btnReg;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(304, 150);
            this.Controls.Add(this.lblCountTitle);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.lblID);
            this.Controls.Add(this.txtID);
            this.Controls.Add(this.btnReg);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmManualRegTrn";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "送信器手動登録";
            this.Load += new System.EventHandler(this.frmManualRegTrn_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
