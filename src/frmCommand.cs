/*
 * Keeps a read-only text log of Modbus traffic that other code appends to through WrieLine, and
 * writes the whole log to a Shift_JIS text file through SaveText. The save button picks a path
 * with a file dialog and then calls SaveText; the clear button empties the log.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// Modbus出力画面（通信の記録の表示と保存）
    /// ComMD.DebugText が WrieLine を、ComMD.SaveText が SaveText を呼ぶ（表示中のみ）。
    /// </summary>
    public class frmCommand : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnClose;
        #endregion

        public frmCommand()
        {
            InitializeComponent();
        }

        #region 通信の記録
        /// <summary>
        /// 通信の記録を1行追加
        /// </summary>
        public void WrieLine(string text)
        {
            // The text is appended exactly as given with no line break added, so callers must
            // supply their own line endings.
            txtLog.AppendText(text);
        }

        /// <summary>
        /// 通信の記録をファイルに保存
        /// </summary>
        public void SaveText(string filepath)
        {
            try
            {
                // An existing file at the path is overwritten; any failure is only logged through
                // m_debug and swallowed, so callers get no sign that saving failed.
                File.WriteAllText(filepath, txtLog.Text, Encoding.GetEncoding("Shift_JIS"));
            }
            catch (Exception ex)
            {
                m_debug.DebugLog(ex);
            }
        }
        #endregion

        #region ボタン
        /// <summary>
        /// 保存ボタン（保存先を選んで記録を保存）
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            clsFileDialog dialog = new clsFileDialog();
            dialog.p_Filter = "テキストファイル|*.txt";
            dialog.p_Title = "Modbus出力の保存";
            // The suggested name carries the current time to the second as a 14-digit stamp.
            dialog.p_FileName = "modbus_" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt";
            dialog.p_CheckFileExists = false;
            string path = dialog.fnc_strSaveFile(this);
            // An empty path is treated as no file chosen, and nothing is written.
            if (path == string.Empty)
            {
                return;
            }
            SaveText(path);
        }

        /// <summary>
        /// クリアボタン
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            txtLog.Clear();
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

        /// <summary>
        /// MaxLength 0 on txtLog lifts the TextBox default 32767-character limit, so long logs are
        /// not cut off.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtLog = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtLog
            // 
            this.txtLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtLog.BackColor = System.Drawing.Color.White;
            this.txtLog.Font = new System.Drawing.Font("MS Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtLog.Location = new System.Drawing.Point(12, 12);
            this.txtLog.MaxLength = 0;
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtLog.Size = new System.Drawing.Size(676, 430);
            this.txtLog.TabIndex = 0;
            this.txtLog.WordWrap = false;
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnSave.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnSave.Location = new System.Drawing.Point(12, 452);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(111, 36);
            this.btnSave.TabIndex = 1;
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
            this.btnClear.TabIndex = 2;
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
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmCommand
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(700, 500);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnClear);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtLog);
            this.Name = "frmCommand";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Modbus出力";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
