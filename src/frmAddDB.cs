/*
 * A form that adds a chosen number of test rows to either the operation history or the warning
 * history through LogDataDb. The user picks the kind, a count from 1 to 100000 (default 100) and,
 * for warnings, a start time. One click runs the whole insert loop synchronously, updating a
 * progress bar and a status label as it goes. Warning rows cycle through m_data.Terminals and take
 * their times from the picker. The buttons stay disabled until the run ends or fails.
 */
using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// 履歴一括追加画面
    /// 操作履歴（InsertOperationHistory）または警報履歴（InsertWarningHistory）へ指定した件数の行を追加する。
    /// </summary>
    public class frmAddDB : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton rdoOperation;
        private System.Windows.Forms.RadioButton rdoWarning;
        private System.Windows.Forms.Label lblCount;
        private System.Windows.Forms.NumericUpDown nudCount;
        private System.Windows.Forms.Label lblStart;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ProgressBar progAdd;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Button btnClose;
        #endregion

        public frmAddDB()
        {
            InitializeComponent();
        }

        private void frmAddDB_Load(object sender, EventArgs e)
        {
            dtpStart.Value = DateTime.Now;
        }

        #region ボタン
        /// <summary>
        /// 追加ボタン
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The control's range is 1 to 100000, so the cast fits and the loop runs at least
            // once.
            int total = (int)nudCount.Value;
            ExTreeNode[] terminals = m_data.Terminals;
            // Only warning mode indexes terminals with i % terminals.Length, so an empty array
            // must be rejected there before any division by its length.
            if (rdoWarning.Checked && terminals.Length == 0)
            {
                lblStatus.Text = "警報履歴を追加する送信器がありません";
                return;
            }

            btnAdd.Enabled = false;
            btnClose.Enabled = false;
            progAdd.Minimum = 0;
            progAdd.Maximum = total;
            progAdd.Value = 0;
            // This counts only inserts that returned true. A false result is counted as a miss and
            // the loop carries on.
            int okcount = 0;
            try
            {
                // One connection object serves every row and is disposed before the final count is
                // shown.
                using (LogDataDb db = new LogDataDb())
                {
                    for (int i = 0; i < total; i++)
                    {
                        bool result;
                        if (rdoOperation.Checked)
                        {
                            result = db.InsertOperationHistory(m_data.User.UserID, m_data.User.FullName, "デバッグ", "履歴一括追加 " + (i + 1).ToString() + "/" + total.ToString(), string.Empty, string.Empty);
                        }
                        else
                        {
                            //★送信器を順に使い、一巡ごとに1分ずらす（発生日時と送信器IDの組が重ならない）
                            ExTreeNode terminal = terminals[i % terminals.Length];
                            BufferData.WarningData warning = (BufferData.WarningData)terminal.Warning.Clone();
                            warning.ID = terminal.Transmitter.ID;
                            if (warning.Name == string.Empty)
                            {
                                warning.Name = terminal.Transmitter.Name;
                            }
                            // Integer division moves the time one minute per full cycle. With 3
                            // terminals, i = 0..2 get start+0 min and i = 3..5 get start+1 min.
                            warning.EndDate = dtpStart.Value.AddMinutes(i / terminals.Length);
                            result = db.InsertWarningHistory(warning);
                        }
                        if (result)
                        {
                            okcount++;
                        }
                        progAdd.Value = i + 1;
                        // Because the loop holds the UI thread, Refresh forces a repaint. With
                        // total 25, the label updates at 10, 20 and 25.
                        if ((i + 1) % 10 == 0 || i + 1 == total)
                        {
                            lblStatus.Text = "追加中 " + (i + 1).ToString() + "/" + total.ToString();
                            lblStatus.Refresh();
                        }
                    }
                }
                lblStatus.Text = "追加しました " + okcount.ToString() + "/" + total.ToString() + "件";
            }
            catch (Exception ex)
            {
                // The first exception ends the loop. The status then shows the error message
                // instead of the success count.
                m_debug.DebugLog(ex);
                lblStatus.Text = "追加に失敗しました：" + ex.Message;
            }
            finally
            {
                // This runs in finally, so both buttons come back whether the loop finished or
                // threw.
                btnAdd.Enabled = true;
                btnClose.Enabled = true;
            }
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
            this.rdoOperation = new System.Windows.Forms.RadioButton();
            this.rdoWarning = new System.Windows.Forms.RadioButton();
            this.lblCount = new System.Windows.Forms.Label();
            this.nudCount = new System.Windows.Forms.NumericUpDown();
            this.lblStart = new System.Windows.Forms.Label();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.btnAdd = new System.Windows.Forms.Button();
            this.progAdd = new System.Windows.Forms.ProgressBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudCount)).BeginInit();
            this.SuspendLayout();
            // 
            // rdoOperation
            // 
            this.rdoOperation.AutoSize = true;
            this.rdoOperation.Checked = true;
            this.rdoOperation.Location = new System.Drawing.Point(20, 16);
            this.rdoOperation.Name = "rdoOperation";
            this.rdoOperation.Size = new System.Drawing.Size(71, 16);
            this.rdoOperation.TabIndex = 0;
            this.rdoOperation.TabStop = true;
            this.rdoOperation.Text = "操作履歴";
            this.rdoOperation.UseVisualStyleBackColor = true;
            // 
            // rdoWarning
            // 
            this.rdoWarning.AutoSize = true;
            this.rdoWarning.Location = new System.Drawing.Point(130, 16);
            this.rdoWarning.Name = "rdoWarning";
            this.rdoWarning.Size = new System.Drawing.Size(71, 16);
            this.rdoWarning.TabIndex = 1;
            this.rdoWarning.Text = "警報履歴";
            this.rdoWarning.UseVisualStyleBackColor = true;
            // 
            // lblCount
            // 
            this.lblCount.Location = new System.Drawing.Point(20, 50);
            this.lblCount.Name = "lblCount";
            this.lblCount.Size = new System.Drawing.Size(100, 16);
            this.lblCount.TabIndex = 2;
            this.lblCount.Text = "追加件数";
            // 
            // nudCount
            // 
            this.nudCount.Location = new System.Drawing.Point(130, 47);
            this.nudCount.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudCount.Name = "nudCount";
            this.nudCount.Size = new System.Drawing.Size(100, 19);
            this.nudCount.TabIndex = 3;
            this.nudCount.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // lblStart
            // 
            this.lblStart.Location = new System.Drawing.Point(20, 82);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(100, 16);
            this.lblStart.TabIndex = 4;
            this.lblStart.Text = "警報発生日時";
            // 
            // dtpStart
            // 
            this.dtpStart.CustomFormat = "yyyy/MM/dd HH:mm:ss";
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStart.Location = new System.Drawing.Point(130, 79);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.ShowUpDown = true;
            this.dtpStart.Size = new System.Drawing.Size(160, 19);
            this.dtpStart.TabIndex = 5;
            // 
            // btnAdd
            // 
            this.btnAdd.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnAdd.Location = new System.Drawing.Point(20, 196);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(111, 36);
            this.btnAdd.TabIndex = 8;
            this.btnAdd.Text = "追加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // progAdd
            // 
            this.progAdd.Location = new System.Drawing.Point(20, 116);
            this.progAdd.Name = "progAdd";
            this.progAdd.Size = new System.Drawing.Size(400, 20);
            this.progAdd.TabIndex = 6;
            // 
            // lblStatus
            // 
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStatus.Location = new System.Drawing.Point(20, 148);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(400, 24);
            this.lblStatus.TabIndex = 7;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(309, 196);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(111, 36);
            this.btnClose.TabIndex = 9;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmAddDB
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(444, 248);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.progAdd);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.dtpStart);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.nudCount);
            this.Controls.Add(this.lblCount);
            this.Controls.Add(this.rdoWarning);
            this.Controls.Add(this.rdoOperation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmAddDB";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "履歴一括追加";
            this.Load += new System.EventHandler(this.frmAddDB_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
