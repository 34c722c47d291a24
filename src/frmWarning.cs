/*
 * Shows a window with two read-only text boxes. The upper box is rebuilt from m_data.Terminals on
 * load and on each 更新 click. The lower box grows by one timestamped line on each call to the
 * public Inflow. WarningText replaces the whole upper text, so it is a snapshot that changes only
 * when refreshed. Inflow only appends, so its lines build up for as long as this form instance
 * lives.
 */
using System;
using System.Text;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// 警報データテキスト画面（警報の内容とメール送信の流れ）
    /// 警報の内容は送信器ごとの警報メール本文（WarnngMessage が作る Warning.Message）を表示する。
    /// メール送信の流れはデータ欠損警報メールの送信時に Inflow で通知される。
    /// </summary>
    public class frmWarning : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblWarningTitle;
        private System.Windows.Forms.TextBox txtWarning;
        private System.Windows.Forms.Label lblMailTitle;
        private System.Windows.Forms.TextBox txtMail;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnClose;
        #endregion

        public frmWarning()
        {
            InitializeComponent();
        }

        private void frmWarning_Load(object sender, EventArgs e)
        {
            WarningText();
            // Initial focus goes to 更新 rather than to the first read-only text box, so Enter or
            // Space refreshes the list at once.
            this.ActiveControl = btnUpdate;
        }

        #region 表示
        /// <summary>
        /// データ欠損メールの送信（true）・送信失敗（false）
        /// </summary>
        public void Inflow(bool isinflow)
        {
            // The prefix is local time to the second plus a space. In the custom format, "/" is
            // the current culture's date separator.
            string text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + " ";
            if (isinflow)
            {
                text += "データ欠損警報メール送信";
            }
            else
            {
                text += "データ欠損警報メール送信失敗";
            }
            // AppendText keeps the earlier lines and moves to the end. The CRLF makes the next
            // call start on a new line.
            txtMail.AppendText(text + "\r\n");
        }

        /// <summary>
        /// 送信器ごとの警報の内容を表示
        /// </summary>
        private void WarningText()
        {
            StringBuilder sb = new StringBuilder();
            // Each terminal gets a block: a header with the transmitter ID in hex (26 → "1A") and
            // its name, then its message or 「無し」, then a blank line. An empty Terminals array
            // leaves the box empty.
            ExTreeNode[] terminals = m_data.Terminals;
            for (int i = 0; i < terminals.Length; i++)
            {
                sb.Append("[ID:" + terminals[i].Transmitter.ID.ToString("X") + "  " + terminals[i].Transmitter.Name + "]\r\n");
                // Only string.Empty counts as no warning. The message is appended unchanged, so it
                // must carry its own line endings, while the 「無し」 branch adds one.
                if (terminals[i].Warning.Message != string.Empty)
                {
                    sb.Append(terminals[i].Warning.Message);
                }
                else
                {
                    sb.Append("「無し」\r\n");
                }
                sb.Append("\r\n");
            }
            txtWarning.Text = sb.ToString();
        }
        #endregion

        #region ボタン
        /// <summary>
        /// 更新ボタン
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Warning messages are re-read from m_data only here and on load.
            WarningText();
        }

        /// <summary>
        /// 閉じるボタン
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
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
            this.lblWarningTitle = new System.Windows.Forms.Label();
            this.txtWarning = new System.Windows.Forms.TextBox();
            this.lblMailTitle = new System.Windows.Forms.Label();
            this.txtMail = new System.Windows.Forms.TextBox();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblWarningTitle
            // 
            this.lblWarningTitle.AutoSize = true;
            this.lblWarningTitle.Location = new System.Drawing.Point(12, 9);
            this.lblWarningTitle.Name = "lblWarningTitle";
            this.lblWarningTitle.Size = new System.Drawing.Size(53, 12);
            this.lblWarningTitle.TabIndex = 0;
            this.lblWarningTitle.Text = "警報内容";
            // 
            // txtWarning
            // 
            this.txtWarning.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtWarning.BackColor = System.Drawing.Color.White;
            this.txtWarning.Location = new System.Drawing.Point(12, 26);
            this.txtWarning.MaxLength = 0;
            this.txtWarning.Multiline = true;
            this.txtWarning.Name = "txtWarning";
            this.txtWarning.ReadOnly = true;
            this.txtWarning.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtWarning.Size = new System.Drawing.Size(576, 270);
            this.txtWarning.TabIndex = 1;
            // 
            // lblMailTitle
            // 
            this.lblMailTitle.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblMailTitle.AutoSize = true;
            this.lblMailTitle.Location = new System.Drawing.Point(12, 304);
            this.lblMailTitle.Name = "lblMailTitle";
            this.lblMailTitle.Size = new System.Drawing.Size(89, 12);
            this.lblMailTitle.TabIndex = 2;
            this.lblMailTitle.Text = "メール送信の流れ";
            // 
            // txtMail
            // 
            this.txtMail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtMail.BackColor = System.Drawing.Color.White;
            this.txtMail.Location = new System.Drawing.Point(12, 320);
            this.txtMail.Multiline = true;
            this.txtMail.Name = "txtMail";
            this.txtMail.ReadOnly = true;
            this.txtMail.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMail.Size = new System.Drawing.Size(576, 76);
            this.txtMail.TabIndex = 3;
            // 
            // btnUpdate
            // 
            this.btnUpdate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUpdate.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnUpdate.Location = new System.Drawing.Point(12, 404);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(111, 36);
            this.btnUpdate.TabIndex = 4;
            this.btnUpdate.Text = "更新";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(477, 404);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(111, 36);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmWarning
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 450);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.txtMail);
            this.Controls.Add(this.lblMailTitle);
            this.Controls.Add(this.txtWarning);
            this.Controls.Add(this.lblWarningTitle);
            this.Name = "frmWarning";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "警報データテキスト";
            this.Load += new System.EventHandler(this.frmWarning_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
