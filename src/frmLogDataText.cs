using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// 収録データテキスト画面（収集した収録データの出力）
    /// 収録データ収集で送信器1台分の収集が終わると frmMenu.DebugLogData がその収録データを渡す。
    /// </summary>
    public class frmLogDataText : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.Label lblStatus;
        public System.Windows.Forms.ProgressBar proglog;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnClose;

        /// <summary>
        /// 最後に出力した送信器ID
        /// </summary>
        private int m_id;
        #endregion

        public frmLogDataText()
        {
            InitializeComponent();
        }

        #region 収録データ
        /// <summary>
        /// 画面の状態の切り替え（3:出力中 4:出力完了）
        /// </summary>
        public void ControlStatus(int index)
        {
            // Any index other than 3 or 4 leaves the screen unchanged.
            switch (index)
            {
                case 3:
                    lblStatus.Text = "収録データ出力中";
                    lblStatus.BackColor = System.Drawing.Color.Orange;
                    btnSave.Enabled = false;
                    btnClear.Enabled = false;
                    break;
                case 4:
                    lblStatus.Text = "収録データ出力完了 ID:" + m_id.ToString("X");
                    lblStatus.BackColor = System.Drawing.Color.DodgerBlue;
                    btnSave.Enabled = true;
                    btnClear.Enabled = true;
                    break;
            }
        }

        /// <summary>
        /// 収録データのテキスト出力
        /// </summary>
        /// <param name="logdata">収集した収録データ（複製）</param>
        /// <param name="prog">進捗（最大値は呼び出し側がデータ数にする）</param>
        public void LogDataTextWrite(BufferData.LogData logdata, ProgressBar prog)
        {
            // The ID is kept so that ControlStatus(4) can show which transmitter finished last.
            m_id = logdata.ID;
            StringBuilder sb = new StringBuilder();
            sb.Append("[収録データ]\r\n");
            sb.Append("出力日時:" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\r\n");
            sb.Append("ID:" + logdata.ID.ToString("X") + "\r\n");
            sb.Append("受信器ID:" + logdata.ReceiverID.ToString("X") + "\r\n");
            sb.Append("バッファ番号:" + logdata.BufferNum.ToString() + "\r\n");
            sb.Append("バッファユニークID:" + logdata.BufferUniqueID.ToString() + "\r\n");
            sb.Append("CH数:" + logdata.ChNum.ToString() + "\r\n");
            sb.Append("データ数:" + logdata.DataNum.ToString() + "\r\n");
            sb.Append("開始日時:" + logdata.StartDate.ToString("yyyy/MM/dd HH:mm:ss") + "\r\n");
            sb.Append("収録間隔:" + logdata.Sampling.Text + "\r\n");
            sb.Append("欠損開始番号:" + logdata.LossStartNum.ToString() + "\r\n");
            sb.Append("収集状態:" + logdata.LogStatus.ToString() + "\r\n");

            CHData[] chs = logdata.GetChs();
            // The row count is the longest of the date list and every channel's data. For example,
            // 10 dates and a channel with 12 values give 12 rows.
            int count = logdata.LogRecordDate.Count;
            for (int i = 0; i < chs.Length; i++)
            {
                if (chs[i].Data.Count > count)
                {
                    count = chs[i].Data.Count;
                }
            }
            sb.Append("No：「日時」");
            // A channel with no data gets neither a header nor row cells, so the header and rows
            // skip the same channels.
            for (int i = 0; i < chs.Length; i++)
            {
                if (chs[i].Data.Count > 0)
                {
                    sb.Append(", 「CH" + (i + 1).ToString() + "(" + chs[i].Unit + ")」");
                }
            }
            sb.Append("\r\n");

            for (int j = 0; j < count; j++)
            {
                string date = string.Empty;
                // The date comes from LogRecordDate first, then RecordDate at the same index, and
                // is blank past both.
                if (j < logdata.LogRecordDate.Count)
                {
                    date = ((DateTime)logdata.LogRecordDate[j]).ToString("yyyy/MM/dd HH:mm:ss");
                }
                else if (j < logdata.RecordDate.Length)
                {
                    date = logdata.RecordDate[j].ToString("yyyy/MM/dd HH:mm:ss");
                }
                // No is right-aligned to width 5, so the first row starts with "    1".
                sb.Append((j + 1).ToString().PadLeft(5) + "：「" + date + "」");
                for (int i = 0; i < chs.Length; i++)
                {
                    if (chs[i].Data.Count > 0)
                    {
                        string val = string.Empty;
                        // A channel shorter than count writes empty brackets, which keeps later
                        // columns aligned.
                        if (j < chs[i].Data.Count)
                        {
                            val = ValueText(Convert.ToSingle(chs[i].Data[j]), chs[i]);
                        }
                        sb.Append(", 「" + val + "」");
                    }
                }
                sb.Append("\r\n");
                // The bar is advanced only while j is below Maximum, so a count larger than the
                // caller's maximum cannot set Value out of range.
                if (j < prog.Maximum)
                {
                    prog.Value = j + 1;
                }
            }
            sb.Append("\r\n");
            // Text is appended, so several transmitters build up until Clear is pressed.
            txtLog.AppendText(sb.ToString());
        }

        /// <summary>
        /// 測定値の表示文字（異常値の記号はメニュー画面と同じ変換）
        /// </summary>
        private string ValueText(float value, CHData ch)
        {
            if (p_MenuForm != null)
            {
                return p_MenuForm.ParametersChange(value, ch.Decimal, ch.Unit);
            }
            return value.ToString() + ch.Unit;
        }
        #endregion

        #region ボタン
        /// <summary>
        /// 保存ボタン
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            clsFileDialog dialog = new clsFileDialog();
            dialog.p_Filter = "テキストファイル|*.txt";
            dialog.p_Title = "収録データテキストの保存";
            dialog.p_FileName = "logdata_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
            dialog.p_CheckFileExists = false;
            string path = dialog.fnc_strSaveFile(this);
            // An empty path ends the save without writing.
            if (path == string.Empty)
            {
                return;
            }
            try
            {
                // This overwrites an existing file. A write failure is only logged and nothing is
                // shown to the user.
                File.WriteAllText(path, txtLog.Text, Encoding.GetEncoding("Shift_JIS"));
            }
            catch (Exception ex)
            {
                m_debug.DebugLog(ex);
            }
        }

        /// <summary>
        /// クリアボタン
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            txtLog.Clear();
            lblStatus.Text = string.Empty;
            lblStatus.BackColor = System.Drawing.SystemColors.Control;
            // The bar goes back to Minimum so the next output starts from empty.
            proglog.Value = proglog.Minimum;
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
            this.lblStatus = new System.Windows.Forms.Label();
            this.proglog = new System.Windows.Forms.ProgressBar();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStatus.Location = new System.Drawing.Point(12, 12);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(676, 20);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // proglog
            // 
            this.proglog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.proglog.Location = new System.Drawing.Point(12, 40);
            this.proglog.Name = "proglog";
            this.proglog.Size = new System.Drawing.Size(676, 20);
            this.proglog.TabIndex = 1;
            // 
            // txtLog
            // 
            this.txtLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLog.BackColor = System.Drawing.Color.White;
            this.txtLog.Font = new System.Drawing.Font("MS Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtLog.Location = new System.Drawing.Point(12, 68);
            this.txtLog.MaxLength = 0;
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtLog.Size = new System.Drawing.Size(676, 374);
            this.txtLog.TabIndex = 2;
            this.txtLog.WordWrap = false;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSave.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSave.Location = new System.Drawing.Point(12, 452);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(111, 36);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClear
            // 
            this.btnClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClear.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClear.Location = new System.Drawing.Point(129, 452);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(111, 36);
            this.btnClear.TabIndex = 4;
            this.btnClear.Text = "クリア";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(577, 452);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(111, 36);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmLogDataText
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 500);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.proglog);
            this.Controls.Add(this.lblStatus);
            this.Name = "frmLogDataText";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "収録データテキスト";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
