/*
 * Merges a chosen .md8 recorded-data file into the database. Load picks the file and asks the user
 * to confirm a merge that may be long; if m_importpath is empty after Load, Shown does nothing.
 * Shown decrypts the file on a background thread into temp.csv in the settings folder, pumping UI
 * messages while it waits. It then has the menu form's MDB helper import the data. When records
 * were merged it refreshes transmitter units and data-loss warnings. Finally it writes the outcome
 * to the operation history and refreshes the menu form's data views. The single button acts as
 * Cancel during the merge and as Close afterwards, depending on its text.
 */
using AnalysisMD.ctl;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace AnalysisMD
{
    public class frmImport : ChildForm
    {
        #region enum定義
        /// <summary>
        /// ImportStatus has no case for No, so passing it leaves the label as it is.
        /// </summary>
        private enum enImportStatus
        {
            No,
            Import,
            Completion,
            Discontinuation,
            Without,
            Canceling,
            Cancel
        }
        #endregion

        #region member変数
        private System.ComponentModel.IContainer components;
        private ExLabel lblStatus;
        private System.Windows.Forms.Button btnCancel;

        private string m_importpath = string.Empty;
        /// <summary>
        /// Set by the Cancel click; Shown checks it after the import and reports cancellation ahead
        /// of any other result.
        /// </summary>
        private bool m_isimportcancel = false;

        /// <summary>
        /// Handshake flag between Shown and the decrypting thread: Shown sets it true and polls,
        /// and CSVFileChange clears it after decryption returns.
        /// </summary>
        private bool m_iscsvchange = false;
        #endregion

        #region プロパティ
        public string p_ImportPath
        {
            get
            {
                return m_importpath;
            }
            set
            {
                m_importpath = value;
            }
        }
        #endregion

        public frmImport()
        {
            InitializeComponent();
        }

        private void frmImport_Load(object sender, EventArgs e)
        {
            clsFileDialog dialog = new clsFileDialog();
            clsCommonKey key = new clsCommonKey();

            string sFileName = string.Empty;

            dialog.p_InitialDirectory = "C:\\";
            dialog.p_Filter = "収録データファイル|*.md8";
            dialog.p_CheckFileExists = false;
            dialog.p_Title = "結合するファイルを選択してください";
            // An empty string means no file was chosen.
            m_importpath = dialog.fnc_strOpenFile(this);

            if (m_importpath == string.Empty)
            {
                this.Close();
                return;
            }

            // 確認
            DialogResult result = m_msg.MessageShowDefault2(this, "ファイルのデータ容量によっては結合に30分以上かかる場合がありますがよろしいですか？", "収録データファイル結合", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Asterisk);
            if (result != DialogResult.Yes)
            {
                // Clearing the path on any answer but Yes makes Shown, which still fires after
                // this Close, skip the merge.
                m_importpath = string.Empty;
                this.Close();
                return;
            }
        }
        private void CSVFileChange()
        {
            clsCommonKey key = new clsCommonKey();
            string tmpfile = m_data.PC.DEFAULT_SETTINGPATH + "/temp.csv";
            // Writes the decrypted contents of the chosen file to temp.csv in the settings folder.
            key.DecryptFile(m_importpath, tmpfile, "FILE_KEY_PLACEHOLDER");

            // Clearing the flag releases the wait loop in Shown.
            m_iscsvchange = false;

        }
        private void frmImport_Shown(object sender, EventArgs e)
        {
            // Load で閉じた時も Shown が来る（Mono）ので結合しない
            if (m_importpath == string.Empty)
            {
                return;
            }
            clsCommonKey key = new clsCommonKey();

            ImportStatus(enImportStatus.Import);
            btnCancel.Text = "キャンセル";
            btnCancel.Enabled = true;
            // p_IsImport stays true on the menu form for the whole merge and is reset near the end
            // of Shown.
            p_MenuForm.p_IsImport = true;

            string tmpfile = m_data.PC.DEFAULT_SETTINGPATH + "\\temp.csv";


            // Set before the thread starts so that this assignment cannot overwrite the worker's
            // clearing of the flag, which would leave the loop below waiting forever.
            m_iscsvchange = true;
            Thread ClThread = new Thread(CSVFileChange);
            ClThread.IsBackground = true;
            ClThread.Start();

            // Waits on the UI thread. Each pass runs DoEvents, so the form repaints and the Cancel
            // button can be clicked, resets UserTimeOut to 0, and sleeps 100 ms.
            while(m_iscsvchange)
            {
                Application.DoEvents();
                p_MenuForm.UserTimeOut = 0;
                System.Threading.Thread.Sleep(100);
            }

            // Points the import at the settings folder holding temp.csv; the result comes back
            // through p_ImportExportCount and p_IsImportDis.
            DataBaseData dbdata = new DataBaseData();

            dbdata.p_ImportExportpath = m_data.PC.DEFAULT_SETTINGPATH;

            dbdata.p_pc = m_data.PC;
            p_MenuForm.p_MDBopr.ImportDataBase(dbdata);

            // Units and data-loss warnings are recomputed only when at least one record was
            // merged.
            if (dbdata.p_ImportExportCount > 0)
            {
                p_MenuForm.p_MDBopr.UpdateTransmitterNumUnit(dbdata);

                // 欠測判定
                p_MenuForm.LogDataLossWarningAll(m_data.Terminals, m_data.PC);
            }

            string historymessage = string.Empty;
            // Cancellation takes priority: even if records were merged before the cancel, the
            // Cancel result is shown and no history entry is written.
            if (m_isimportcancel)
            {
                ImportStatus(enImportStatus.Cancel);
            }
            else if (dbdata.p_ImportExportCount > 0)
            {
                // When the import sets p_IsImportDis, the interrupted result replaces completion.
                // Both outcomes are logged with different messages, and only the interrupted one
                // includes the user's comment.
                if (!dbdata.p_IsImportDis)
                {
                    ImportStatus(enImportStatus.Completion);
                    using (LogDataDb db = new LogDataDb())
                    {
                        // オペレーション履歴追加
                        historymessage = "収録データファイルの結合";
                        db.InsertOperationHistory(m_data.User.UserID, m_data.User.FullName, "収録データファイル結合", historymessage, string.Empty, string.Empty);
                    }
                }
                else
                {
                    ImportStatus(enImportStatus.Discontinuation);
                    using (LogDataDb db = new LogDataDb())
                    {
                        historymessage = "収録データファイルの結合中断";
                        db.InsertOperationHistory(m_data.User.UserID, m_data.User.FullName, "収録データファイル結合", historymessage, m_data.User.Comment, string.Empty);
                    }
                }
            }
            else
            {
                // Zero merged records without a cancel logs the file path with the history entry.
                ImportStatus(enImportStatus.Without);
                using (LogDataDb db = new LogDataDb())
                {
                    // オペレーション履歴追加
                    historymessage = "収録データファイルに結合可能データ無し";
                    db.InsertOperationHistory(m_data.User.UserID, m_data.User.FullName, "収録データファイル結合", historymessage, m_data.User.Comment, "[ファイルパス]" + "\r\n" + m_importpath);
                }
            }

            // The menu form's data views are refreshed on every path, including cancel.
            p_MenuForm.UpdateDataRead(true);
            p_MenuForm.UpdateCSV(true);

            p_MenuForm.p_IsImport = false;
            // Changing the text switches btnCancel_Click to its close branch.
            btnCancel.Text = "閉じる";
            btnCancel.Enabled = true;
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            // The branch depends on the button text set in Shown, so the strings here and in Shown
            // must stay identical.
            if (btnCancel.Text == "キャンセル")
            {
                // Disabled at once so a second click cannot be queued; Shown re-enables it after
                // the import returns.
                btnCancel.Enabled = false;

                // IsLogCancel asks the MDB helper to stop, and m_isimportcancel lets Shown report
                // the cancellation afterwards.
                p_MenuForm.p_MDBopr.IsLogCancel = true;
                m_isimportcancel = true;
                ImportStatus(enImportStatus.Canceling);
            }
            else
            {
                Close();
            }
        }

        private void ImportStatus(enImportStatus index)
        {
            switch (index)
            {
                case enImportStatus.Import:
                    lblStatus.Text = "ファイル結合中";
                    lblStatus.TextAlign = ContentAlignment.MiddleLeft;
                    lblStatus.BackColor = Color.Orange;
                    lblStatus.StartWatch(500);
                    break;
                case enImportStatus.Completion:
                    lblStatus.Text = "ファイル結合を完了しました";
                    lblStatus.BackColor = Color.DodgerBlue;
                    lblStatus.StopWatch();
                    break;
                case enImportStatus.Discontinuation:
                    lblStatus.Text = "ファイルが1GBを超えたため結合を中断しました";
                    lblStatus.BackColor = Color.Yellow;
                    lblStatus.StopWatch();
                    break;
                case enImportStatus.Without:
                    lblStatus.Text = "結合可能なデータが存在しませんでした";
                    lblStatus.BackColor = Color.Yellow;
                    lblStatus.StopWatch();
                    break;
                case enImportStatus.Canceling:
                    lblStatus.Text = "キャンセルしています";
                    lblStatus.ProgressText = "キャンセルしています";
                    lblStatus.TextAlign = ContentAlignment.MiddleLeft;
                    lblStatus.BackColor = Color.Orange;
                    lblStatus.StopWatch();
                    // Stopping before starting again restarts the blinking with the new cancelling
                    // progress text.
                    lblStatus.StartWatch(500);
                    break;
                case enImportStatus.Cancel:
                    lblStatus.Text = "結合をキャンセルしました";
                    lblStatus.BackColor = Color.Yellow;
                    lblStatus.StopWatch();
                    break;
            }
        }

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
            this.lblStatus = new global::AnalysisMD.ExLabel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblStatus.BackColor = System.Drawing.Color.White;
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStatus.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblStatus.Location = new System.Drawing.Point(35, 88);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.ProgressNum = 8;
            this.lblStatus.ProgressText = "ファイル結合中";
            this.lblStatus.Size = new System.Drawing.Size(324, 44);
            this.lblStatus.TabIndex = 61;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.Enabled = false;
            this.btnCancel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnCancel.Location = new System.Drawing.Point(141, 172);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(111, 39);
            this.btnCancel.TabIndex = 64;
            this.btnCancel.Text = "閉じる";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScrollMinSize = new System.Drawing.Size(100, 100);
            this.ClientSize = new System.Drawing.Size(391, 253);
            this.ControlBox = false;
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImport";
            this.p_IsClose = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "収録データファイルの結合";
            this.Load += new System.EventHandler(this.frmImport_Load);
            this.Shown += new System.EventHandler(this.frmImport_Shown);
            this.ResumeLayout(false);

        }
    }
}
