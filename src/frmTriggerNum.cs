/*
 * Reads the receiver's simultaneous-send trigger count when the dialog loads, shows it in the
 * drop-down, and writes the chosen value back on apply. The read and the write each run between
 * ThreadingMonitorEnter and ThreadingMonitorExit on p_MenuForm, and the exit sits in finally so it
 * runs after failures and exceptions too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AnalysisMD {
    public class frmTriggerNum : AnalysisMD.ctl.ChildForm {
        private IContainer components;
        public AnalysisMD.ctl.ExComboBox cmbTrigger;
        private Label label31;
        private Panel panel1;
        private Button btnCancel;
        private Button btnOk;

        private string m_strbackuptriggernum = String.Empty;

        public frmTriggerNum() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.cmbTrigger = new AnalysisMD.ctl.ExComboBox();
            this.label31 = new Label();
            this.panel1 = new Panel();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            // cmbTrigger
            //
            this.cmbTrigger.BackColor = SystemColors.Window;
            this.cmbTrigger.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTrigger.Font = new Font("MS UI Gothic", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.cmbTrigger.FormattingEnabled = true;
            this.cmbTrigger.ImeMode = ImeMode.Disable;
            this.cmbTrigger.Items.AddRange(new object[] {
                "1",
                "2",
                "3",
                "4",
                "5"});
            this.cmbTrigger.Location = new Point(232, 33);
            this.cmbTrigger.Name = "cmbTrigger";
            this.cmbTrigger.pCangingBackColor = Color.Yellow;
            this.cmbTrigger.pCangingForeColor = Color.Black;
            this.cmbTrigger.pCheckValue = null;
            this.cmbTrigger.pDefaultBackColor = SystemColors.Window;
            this.cmbTrigger.pDefaultForeColor = Color.Empty;
            this.cmbTrigger.Size = new Size(57, 27);
            this.cmbTrigger.TabIndex = 12;
            //
            // label31
            //
            this.label31.Font = new Font("MS UI Gothic", 14.25F, FontStyle.Bold, GraphicsUnit.Point, 128);
            this.label31.Location = new Point(65, 34);
            this.label31.Name = "label31";
            this.label31.Size = new Size(161, 23);
            this.label31.TabIndex = 13;
            this.label31.Text = "同時送信トリガ数";
            this.label31.TextAlign = ContentAlignment.MiddleRight;
            //
            // panel1
            //
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.panel1.Location = new Point(154, 80);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(218, 45);
            this.panel1.TabIndex = 14;
            //
            // btnCancel
            //
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.btnCancel.Location = new Point(118, 13);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(94, 26);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            //
            // btnOk
            //
            this.btnOk.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, 128);
            this.btnOk.Location = new Point(7, 13);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(94, 26);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "設定適用";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            //
            // frmTriggerNum
            //
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoScrollMinSize = new Size(0, 0);
            this.ClientSize = new Size(384, 137);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.cmbTrigger);
            this.Controls.Add(this.label31);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTriggerNum";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "受信器 同時送信トリガ数設定";
            this.Load += new EventHandler(this.frmTriggerNum_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void frmTriggerNum_Load(object sender, EventArgs e) {
            var recv = new ReceiverData ();

            // Selects "1" first so the list has a selection before the device value arrives.
            cmbTrigger.SelectedIndex = 0;

            p_MenuForm.ThreadingMonitorEnter();
            try {
                if (p_Com.ReceiverTriggerNumProcessModeRead (recv) == false) {
                    p_MenuForm.WatchComError();
                    return;
                }
            } catch (System.Exception ex) {
                m_debug.DebugLog(ex);
            } finally {
                p_MenuForm.ThreadingMonitorExit();
                // Runs even when the read failed or threw, so the box then shows whatever
                // TriggerNum the fresh ReceiverData holds.
                cmbTrigger.Text = recv.TriggerNum.ToString ();
                m_strbackuptriggernum = cmbTrigger.Text;
            }
        }

        private void btnOk_Click(object sender, EventArgs e) {
            bool applied = false;
            // Disabling the form blocks a second click while the write is in progress.
            this.Enabled = false;
            p_MenuForm.ThreadingMonitorEnter();
            try {
                // The selected text "3" becomes byte 3; the early return still passes through
                // finally, which re-enables the form.
                if (p_Com.ReceiverTriggerNumProcessModeWrite (Convert.ToByte (cmbTrigger.Text)) == false) {
                    p_MenuForm.WatchComError();
                    return;
                }
                applied = true;
            } catch (System.Exception ex) {
                m_debug.DebugLog(ex);
            } finally {
                p_MenuForm.ThreadingMonitorExit();
                // The confirmation shows only when the write returned true without throwing.
                if (applied) {
                    m_msg.MessageShowDefault1(this, "設定を適用しました。", "受信器 同時送信トリガ数", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                this.Enabled = true;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e) {
            Close();
        }

    }
}
