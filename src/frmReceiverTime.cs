/*
 * Lets the user read the receiver's version and clock and write a chosen date and time to it. Each
 * button builds a new ReceiverData and hands one communication call, as a ComFunc delegate, to
 * ComProcess. ComProcess shows a progress text, holds the menu form's threading monitor around the
 * call, passes false results to WatchComError, and shows the outcome. A button's result reaches
 * its text box only when ComProcess returns true.
 */
using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// 受信器バージョン・時計の読み書き画面
    /// </summary>
    public class frmReceiverTime : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblVersionTitle;
        private System.Windows.Forms.TextBox txtVersion;
        private System.Windows.Forms.Button btnVersionRead;
        private System.Windows.Forms.Label lblClockTitle;
        private System.Windows.Forms.TextBox txtClock;
        private System.Windows.Forms.Button btnClockRead;
        private System.Windows.Forms.Label lblWriteTitle;
        private System.Windows.Forms.DateTimePicker dtpClock;
        private System.Windows.Forms.Button btnClockWrite;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnClose;
        #endregion

        public frmReceiverTime()
        {
            InitializeComponent();
        }

        private void frmReceiverTime_Load(object sender, EventArgs e)
        {
            // The picker is preset to the PC's time at opening and does not keep ticking, so
            // writing without editing sends the opening time.
            dtpClock.Value = DateTime.Now;
        }

        #region ボタン
        /// <summary>
        /// 受信器バージョン読込
        /// </summary>
        private void btnVersionRead_Click(object sender, EventArgs e)
        {
            ReceiverData receiver = new ReceiverData();
            if (ComProcess("バージョン読込", delegate { return m_com.ReceiverVersionRead(receiver); }))
            {
                // Shows the version in decimal and as four hex digits; 4660 appears as "4660
                // (0x1234)".
                txtVersion.Text = receiver.Version.ToString() + " (0x" + receiver.Version.ToString("X4") + ")";
            }
        }

        /// <summary>
        /// 受信器時計読込
        /// </summary>
        private void btnClockRead_Click(object sender, EventArgs e)
        {
            ReceiverData receiver = new ReceiverData();
            if (ComProcess("時計読込", delegate { return m_com.ClockRead(receiver); }))
            {
                txtClock.Text = receiver.Clock.ToString("yyyy/MM/dd HH:mm:ss");
            }
        }

        /// <summary>
        /// 受信器時計書込（入力した日時）
        /// </summary>
        private void btnClockWrite_Click(object sender, EventArgs e)
        {
            ReceiverData receiver = new ReceiverData();
            // Only Clock is set on this new object, and that value is what ClockWrite sends.
            receiver.Clock = dtpClock.Value;
            ComProcess("時計書込", delegate { return m_com.ClockWrite(receiver); });
        }

        /// <summary>
        /// 閉じるボタン
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region 通信
        private delegate bool ComFunc();

        /// <summary>
        /// 通信処理（監視と重ならないよう排他制御、失敗はメニュー画面の通信エラー処理）
        /// </summary>
        private bool ComProcess(string title, ComFunc func)
        {
            bool result = false;
            lblStatus.Text = title + "中";
            // Refresh repaints the status text at once, because the call that follows blocks the
            // UI thread.
            lblStatus.Refresh();
            p_MenuForm.ThreadingMonitorEnter();
            try
            {
                result = func();
                if (!result)
                {
                    // WatchComError is called here while the monitor is still held.
                    p_MenuForm.WatchComError();
                }
            }
            catch (Exception ex)
            {
                // An exception skips WatchComError and leaves result false, so the status reads as
                // a communication error.
                m_debug.DebugLog(ex);
            }
            finally
            {
                p_MenuForm.ThreadingMonitorExit();
            }
            // The status text becomes the title followed by either "：完了" or "：通信エラー", e.g.
            // "時計読込：完了".
            lblStatus.Text = title + (result ? "：完了" : "：通信エラー");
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

        private void InitializeComponent()
        {
            this.lblVersionTitle = new System.Windows.Forms.Label();
            this.txtVersion = new System.Windows.Forms.TextBox();
            this.btnVersionRead = new System.Windows.Forms.Button();
            this.lblClockTitle = new System.Windows.Forms.Label();
            this.txtClock = new System.Windows.Forms.TextBox();
            this.btnClockRead = new System.Windows.Forms.Button();
            this.lblWriteTitle = new System.Windows.Forms.Label();
            this.dtpClock = new System.Windows.Forms.DateTimePicker();
            this.btnClockWrite = new System.Windows.Forms.Button();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblVersionTitle
            // 
            this.lblVersionTitle.Location = new System.Drawing.Point(20, 24);
            this.lblVersionTitle.Name = "lblVersionTitle";
            this.lblVersionTitle.Size = new System.Drawing.Size(110, 16);
            this.lblVersionTitle.TabIndex = 0;
            this.lblVersionTitle.Text = "受信器バージョン";
            // 
            // txtVersion
            // 
            this.txtVersion.Location = new System.Drawing.Point(136, 21);
            this.txtVersion.Name = "txtVersion";
            this.txtVersion.ReadOnly = true;
            this.txtVersion.Size = new System.Drawing.Size(160, 19);
            this.txtVersion.TabIndex = 1;
            // 
            // btnVersionRead
            // 
            this.btnVersionRead.Location = new System.Drawing.Point(310, 16);
            this.btnVersionRead.Name = "btnVersionRead";
            this.btnVersionRead.Size = new System.Drawing.Size(110, 28);
            this.btnVersionRead.TabIndex = 2;
            this.btnVersionRead.Text = "読込";
            this.btnVersionRead.UseVisualStyleBackColor = true;
            this.btnVersionRead.Click += new System.EventHandler(this.btnVersionRead_Click);
            // 
            // lblClockTitle
            // 
            this.lblClockTitle.Location = new System.Drawing.Point(20, 66);
            this.lblClockTitle.Name = "lblClockTitle";
            this.lblClockTitle.Size = new System.Drawing.Size(110, 16);
            this.lblClockTitle.TabIndex = 3;
            this.lblClockTitle.Text = "受信器時計";
            // 
            // txtClock
            // 
            this.txtClock.Location = new System.Drawing.Point(136, 63);
            this.txtClock.Name = "txtClock";
            this.txtClock.ReadOnly = true;
            this.txtClock.Size = new System.Drawing.Size(160, 19);
            this.txtClock.TabIndex = 4;
            // 
            // btnClockRead
            // 
            this.btnClockRead.Location = new System.Drawing.Point(310, 58);
            this.btnClockRead.Name = "btnClockRead";
            this.btnClockRead.Size = new System.Drawing.Size(110, 28);
            this.btnClockRead.TabIndex = 5;
            this.btnClockRead.Text = "読込";
            this.btnClockRead.UseVisualStyleBackColor = true;
            this.btnClockRead.Click += new System.EventHandler(this.btnClockRead_Click);
            // 
            // lblWriteTitle
            // 
            this.lblWriteTitle.Location = new System.Drawing.Point(20, 108);
            this.lblWriteTitle.Name = "lblWriteTitle";
            this.lblWriteTitle.Size = new System.Drawing.Size(110, 16);
            this.lblWriteTitle.TabIndex = 6;
            this.lblWriteTitle.Text = "書き込む日時";
            // 
            // dtpClock
            // 
            this.dtpClock.CustomFormat = "yyyy/MM/dd HH:mm:ss";
            this.dtpClock.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpClock.Location = new System.Drawing.Point(136, 105);
            this.dtpClock.Name = "dtpClock";
            this.dtpClock.ShowUpDown = true;
            this.dtpClock.Size = new System.Drawing.Size(160, 19);
            this.dtpClock.TabIndex = 7;
            // 
            // btnClockWrite
            // 
            this.btnClockWrite.Location = new System.Drawing.Point(310, 100);
            this.btnClockWrite.Name = "btnClockWrite";
            this.btnClockWrite.Size = new System.Drawing.Size(110, 28);
            this.btnClockWrite.TabIndex = 8;
            this.btnClockWrite.Text = "書込";
            this.btnClockWrite.UseVisualStyleBackColor = true;
            this.btnClockWrite.Click += new System.EventHandler(this.btnClockWrite_Click);
            // 
            // lblStatus
            // 
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStatus.Location = new System.Drawing.Point(20, 150);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(400, 20);
            this.lblStatus.TabIndex = 9;
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(309, 190);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(111, 36);
            this.btnClose.TabIndex = 10;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmReceiverTime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 242);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnClockWrite);
            this.Controls.Add(this.dtpClock);
            this.Controls.Add(this.lblWriteTitle);
            this.Controls.Add(this.btnClockRead);
            this.Controls.Add(this.txtClock);
            this.Controls.Add(this.lblClockTitle);
            this.Controls.Add(this.btnVersionRead);
            this.Controls.Add(this.txtVersion);
            this.Controls.Add(this.lblVersionTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmReceiverTime";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "受信器バージョン 時計";
            this.Load += new System.EventHandler(this.frmReceiverTime_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
