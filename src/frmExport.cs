/*
 * Exports the recorded data up to a chosen end time for the ticked transmitters into an encrypted
 * .md8 file, and can then delete that data from the database. Load fills the grid from
 * m_data.Terminals in array order. The export button checks the selection and data count, asks for
 * a save path and, when deletion is ticked, for confirmation, then calls ExportFile. ExportFile
 * has the menu form write temp.csv in the settings folder, encrypts it to the save path, removes
 * temp.csv, and deletes the exported rows only after encryption succeeds. p_IsExport on the menu
 * form stays true for the whole run and blocks FormClosing.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// 収録データファイルの分割画面
    /// </summary>
    /// <remarks>
    /// 終了日時以前の収録データ（選択した送信器）を temp.csv に出力し、
    /// 結合画面（frmImport）が復号するのと同じキーで暗号化して *.md8 ファイルに保存する。
    /// 指定があれば分割したデータをデータベースから削除する。
    /// </remarks>
    public class frmExport : ChildForm
    {
        #region 定数
        /// <summary>
        /// 1送信器で分割できるデータ数の上限（ExportDataNumCheckSQLServer の判定値）
        /// </summary>
        private const int MAXEXPORTNUM = 300000;
        /// <summary>
        /// Used both as the message-box caption and as the operation name in the history rows.
        /// </summary>
        private const string MESSAGE_TITLE = "収録データファイル分割";
        #endregion

        #region enum定義
        /// <summary>
        /// Without means temp.csv was missing or empty; Failure means data existed but EncryptFile
        /// returned false, or an exception was thrown.
        /// </summary>
        private enum enExportStatus
        {
            No,
            Export,
            Completion,
            Without,
            Failure
        }
        #endregion

        #region member変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gpEnd;
        private System.Windows.Forms.Label lblEnd;
        private System.Windows.Forms.DateTimePicker dtEnd;
        private System.Windows.Forms.GroupBox gpSelect;
        private System.Windows.Forms.DataGridView dgvTransmitter;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colID;
        private System.Windows.Forms.Button btnAlltransmitter;
        private System.Windows.Forms.Button btnNottransmitter;
        private System.Windows.Forms.CheckBox chkDelete;
        private ExLabel lblStatus;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.Button btnClose;

        /// <summary>
        /// Set by the save dialog in btnExport_Click; ExportFile encrypts to this path and records
        /// it in the history.
        /// </summary>
        private string m_exportpath = string.Empty;
        #endregion

        #region プロパティ
        /// <summary>
        /// 分割ファイルの保存先
        /// </summary>
        public string p_ExportPath
        {
            get
            {
                return m_exportpath;
            }
            set
            {
                m_exportpath = value;
            }
        }
        #endregion

        public frmExport()
        {
            InitializeComponent();
        }

        #region フォームイベント
        private void frmExport_Load(object sender, EventArgs e)
        {
            // 終了日時の初期値は前日の 0 時（それ以前のデータを分割する）
            dtEnd.Value = DateTime.Today.AddDays(-1);
            // Rows are added in m_data.Terminals order, which SelectTerminals relies on to map row
            // i back to terminals[i].
            UpdateDataGridView();
            // No falls to the default case, which leaves the label empty and white with its watch
            // stopped.
            ExportStatus(enExportStatus.No);
        }

        private void frmExport_FormClosing(object sender, FormClosingEventArgs e)
        {
            //分割中は閉じない
            if (p_MenuForm != null && p_MenuForm.p_IsExport)
            {
                // btnClose is disabled during the export, but the title bar can still close the
                // form, so this cancel covers that route.
                e.Cancel = true;
            }
        }
        #endregion

        #region ボタンイベント
        private void btnExport_Click(object sender, EventArgs e)
        {
            // Checks run in this order: selection, data count, save path, delete confirmation. Any
            // early return happens before ExportFile, so no file is written and no rows are
            // deleted.
            ExTreeNode[] terminals = SelectTerminals();
            if (terminals.Length < 1)
            {
                m_msg.MessageShowDefault1(this, "送信器が選択されていません。", MESSAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            //データ数の確認
            int id = 0;
            // A negative count is treated as a failed check. Above the limit, the id set by
            // reference is shown in hex: with id 0x1A2B and 300,001 rows, the message names 1A2B
            // and "300,000" from the "#,0" format.
            int count = p_MenuForm.ExportDataNumCheck(EndDate(), terminals, ref id);
            if (count < 0)
            {
                m_msg.MessageShowDefault1(this, "収録データ数の確認に失敗しました。", MESSAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (count > MAXEXPORTNUM)
            {
                m_msg.MessageShowDefault1(this, "送信器ID：" + id.ToString("X") + " の収録データが" + MAXEXPORTNUM.ToString("#,0") + "件を超えています。\r\n終了日時を変更して分割して下さい。", MESSAGE_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            //保存先
            clsFileDialog dialog = new clsFileDialog();
            dialog.p_InitialDirectory = "C:\\";
            dialog.p_Filter = "収録データファイル|*.md8";
            dialog.p_CheckFileExists = false;
            dialog.p_Title = "収録データファイル保存";
            // The default name is the end minute as twelve digits from yyyyMMddHHmm plus .md8.
            dialog.p_FileName = EndDate().ToString("yyyyMMddHHmm") + ".md8";
            m_exportpath = dialog.fnc_strSaveFile(this);
            // An empty path means the dialog was cancelled, so nothing is exported.
            if (m_exportpath == string.Empty)
            {
                return;
            }

            // 削除の確認
            if (chkDelete.Checked)
            {
                DialogResult result = m_msg.MessageShowDefault2(this, "分割したデータをデータベースから削除します。\r\n削除したデータは結合するまで表示できませんがよろしいですか？", MESSAGE_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Any answer other than Yes stops the export before temp.csv is written.
                if (result != DialogResult.Yes)
                {
                    return;
                }
            }

            ExportFile(terminals, chkDelete.Checked);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnAlltransmitter_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dgvTransmitter.RowCount; i++)
            {
                // Column 0 is the checkbox column that SelectTerminals reads.
                dgvTransmitter.Rows[i].Cells[0].Value = true;
            }
        }

        private void btnNottransmitter_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dgvTransmitter.RowCount; i++)
            {
                dgvTransmitter.Rows[i].Cells[0].Value = false;
            }
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 分割の終了日時（秒は 0）
        /// </summary>
        private DateTime EndDate()
        {
            DateTime dt = dtEnd.Value;
            // Seconds and fractions are dropped, e.g. 10:15:42.5 becomes 10:15:00, so the count
            // check, file name, export, delete and history all use the same minute.
            return new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, 0);
        }

        /// <summary>
        /// 選択された送信器（行は m_data.Terminals と同じ順）
        /// </summary>
        private ExTreeNode[] SelectTerminals()
        {
            ArrayList list = new ArrayList();
            ExTreeNode[] terminals = m_data.Terminals;
            // The loop stops at the shorter of the grid and the terminal array, so surplus entries
            // on either side are ignored.
            for (int i = 0; i < dgvTransmitter.RowCount && i < terminals.Length; i++)
            {
                // Convert.ToBoolean turns a null cell value into false, so such a row counts as
                // unselected.
                if (Convert.ToBoolean(dgvTransmitter.Rows[i].Cells[0].Value))
                {
                    list.Add(terminals[i]);
                }
            }
            return (ExTreeNode[])list.ToArray(typeof(ExTreeNode));
        }

        /// <summary>
        /// 送信器一覧の表示
        /// </summary>
        private void UpdateDataGridView()
        {
            ExTreeNode[] terminals = m_data.Terminals;
            dgvTransmitter.Rows.Clear();
            for (int i = 0; i < terminals.Length; i++)
            {
                string name = terminals[i].Transmitter.Name;
                // The name from TbTrn wins when a row with the same 送信器ID exists; otherwise the
                // transmitter's own Name is shown.
                System.Data.DataRow[] rows = m_data.PC.TbTrn.Select("送信器ID = '" + terminals[i].Transmitter.ID + "'");
                if (rows.Length > 0)
                {
                    name = rows[0]["送信器名称"].ToString();
                }
                // The ID column shows the transmitter ID in hex, as in the messages and history.
                dgvTransmitter.Rows.Add(false, name, terminals[i].Transmitter.ID.ToString("X"));
            }
        }

        /// <summary>
        /// 収録データファイルの分割
        /// </summary>
        /// <param name="terminals">分割する送信器</param>
        /// <param name="isdelete">分割したデータを削除する</param>
        /// <returns>ファイルを作成した</returns>
        private bool ExportFile(ExTreeNode[] terminals, bool isdelete)
        {
            clsCommonKey key = new clsCommonKey();
            DateTime dt = EndDate();
            string tmpdir = m_data.PC.DEFAULT_SETTINGPATH;
            string tmpfile = tmpdir + "\\temp.csv";
            // isfile becomes true only when EncryptFile returns true, and it is the method's
            // return value.
            bool isfile = false;

            // The flag is raised and both buttons disabled before DoEvents, so the form cannot
            // close and the orange status paints before the blocking work.
            p_MenuForm.p_IsExport = true;
            btnExport.Enabled = false;
            btnClose.Enabled = false;
            ExportStatus(enExportStatus.Export);
            Application.DoEvents();
            try
            {
                //temp.csv に出力（全送信器のときは登録のない送信器のデータも含める）
                if (terminals.Length == m_data.Terminals.Length)
                {
                    p_MenuForm.ExportAllDataBase(tmpdir, dt);
                }
                else
                {
                    p_MenuForm.ExportTerminalsDataBase(tmpdir, dt, terminals);
                }

                //データがない時は空のファイル
                bool isdata = File.Exists(tmpfile) && new FileInfo(tmpfile).Length > 0;
                // When temp.csv is missing or empty, no encryption is tried, isfile stays false,
                // and the run is reported as Without.
                if (isdata)
                {
                    isfile = key.EncryptFile(tmpfile, m_exportpath, "FILE_KEY_PLACEHOLDER");
                }
                // temp.csv is removed once the encryption attempt returns, so the unencrypted
                // export does not stay in the settings folder.
                if (File.Exists(tmpfile))
                {
                    File.Delete(tmpfile);
                }

                string historymessage = string.Empty;
                string ids = string.Empty;
                // ids lists every selected transmitter in hex, one per line, and goes into both
                // kinds of history row.
                for (int i = 0; i < terminals.Length; i++)
                {
                    ids += "送信器ID：" + terminals[i].Transmitter.ID.ToString("X") + "\r\n";
                }
                if (isfile)
                {
                    if (isdelete)
                    {
                        // Rows are deleted only when the encrypted file was created, so a failed
                        // encryption keeps the data in the database.
                        p_MenuForm.ExportDataBaseDelete(dt, terminals, m_data.PC);
                    }
                    ExportStatus(enExportStatus.Completion);
                    historymessage = isdelete ? "収録データファイルの分割（分割データ削除）" : "収録データファイルの分割";
                    using (LogDataDb db = new LogDataDb())
                    {
                        // オペレーション履歴追加
                        db.InsertOperationHistory(m_data.User.UserID, m_data.User.FullName, MESSAGE_TITLE, historymessage, m_data.User.Comment, "[終了日時]" + "\r\n" + dt.ToString("yyyy/MM/dd HH:mm") + "\r\n" + ids + "[作成したファイルパス]" + "\r\n" + m_exportpath);
                    }
                }
                else
                {
                    // isdata separates the two unsuccessful outcomes: data existed but encryption
                    // failed (Failure), or there was nothing to export (Without).
                    ExportStatus(isdata ? enExportStatus.Failure : enExportStatus.Without);
                    using (LogDataDb db = new LogDataDb())
                    {
                        // オペレーション履歴追加
                        historymessage = isdata ? "収録データファイルの分割失敗" : "分割可能な収録データ無し";
                        db.InsertOperationHistory(m_data.User.UserID, m_data.User.FullName, MESSAGE_TITLE, historymessage, m_data.User.Comment, "[終了日時]" + "\r\n" + dt.ToString("yyyy/MM/dd HH:mm") + "\r\n" + ids);
                    }
                }

                // The menu form's views are refreshed only when rows were actually deleted.
                if (isfile && isdelete)
                {
                    p_MenuForm.UpdateDataRead(true);
                    p_MenuForm.UpdateCSV(true);
                }
            }
            catch (Exception ex)
            {
                // An exception shows Failure without writing a history row; the method still
                // returns whatever isfile held when it was thrown.
                m_debug.DebugLog(ex);
                ExportStatus(enExportStatus.Failure);
            }
            finally
            {
                // Resetting in finally lets the form close and the buttons work again after a
                // success or an exception.
                p_MenuForm.p_IsExport = false;
                btnExport.Enabled = true;
                btnClose.Enabled = true;
            }
            return isfile;
        }

        /// <summary>
        /// Export also sets ProgressText and starts the label's watch; Completion, Without, Failure
        /// and the default case stop it.
        /// </summary>
        private void ExportStatus(enExportStatus index)
        {
            switch (index)
            {
                case enExportStatus.Export:
                    lblStatus.Text = "ファイル分割中";
                    lblStatus.ProgressText = "ファイル分割中";
                    lblStatus.TextAlign = ContentAlignment.MiddleLeft;
                    lblStatus.BackColor = Color.Orange;
                    lblStatus.StartWatch(500);
                    break;
                case enExportStatus.Completion:
                    lblStatus.Text = "ファイル分割を完了しました";
                    lblStatus.TextAlign = ContentAlignment.MiddleCenter;
                    lblStatus.BackColor = Color.DodgerBlue;
                    lblStatus.StopWatch();
                    break;
                case enExportStatus.Without:
                    lblStatus.Text = "分割可能なデータが存在しませんでした";
                    lblStatus.TextAlign = ContentAlignment.MiddleCenter;
                    lblStatus.BackColor = Color.Yellow;
                    lblStatus.StopWatch();
                    break;
                case enExportStatus.Failure:
                    lblStatus.Text = "ファイル分割に失敗しました";
                    lblStatus.TextAlign = ContentAlignment.MiddleCenter;
                    lblStatus.BackColor = Color.Yellow;
                    lblStatus.StopWatch();
                    break;
                default:
                    lblStatus.Text = string.Empty;
                    lblStatus.BackColor = Color.White;
                    lblStatus.StopWatch();
                    break;
            }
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
        /// dtEnd edits the end time to the minute within its MinDate and MaxDate, and the grid's
        /// columns are checkbox, name and hex ID in that order.
        /// </summary>
        private void InitializeComponent()
        {
            this.gpEnd = new System.Windows.Forms.GroupBox();
            this.lblEnd = new System.Windows.Forms.Label();
            this.dtEnd = new System.Windows.Forms.DateTimePicker();
            this.gpSelect = new System.Windows.Forms.GroupBox();
            this.dgvTransmitter = new System.Windows.Forms.DataGridView();
            this.colSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnAlltransmitter = new System.Windows.Forms.Button();
            this.btnNottransmitter = new System.Windows.Forms.Button();
            this.chkDelete = new System.Windows.Forms.CheckBox();
            this.lblStatus = new global::AnalysisMD.ExLabel();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.gpEnd.SuspendLayout();
            this.gpSelect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTransmitter)).BeginInit();
            this.SuspendLayout();
            // 
            // gpEnd
            // 
            this.gpEnd.Controls.Add(this.lblEnd);
            this.gpEnd.Controls.Add(this.dtEnd);
            this.gpEnd.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gpEnd.Location = new System.Drawing.Point(12, 12);
            this.gpEnd.Name = "gpEnd";
            this.gpEnd.Size = new System.Drawing.Size(456, 60);
            this.gpEnd.TabIndex = 0;
            this.gpEnd.TabStop = false;
            this.gpEnd.Text = "終了日時";
            // 
            // lblEnd
            // 
            this.lblEnd.AutoSize = true;
            this.lblEnd.Location = new System.Drawing.Point(200, 27);
            this.lblEnd.Name = "lblEnd";
            this.lblEnd.Text = "以前の収録データを分割します";
            // 
            // dtEnd
            // 
            this.dtEnd.CustomFormat = "yyyy/MM/dd HH:mm";
            this.dtEnd.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtEnd.Location = new System.Drawing.Point(16, 23);
            this.dtEnd.MaxDate = new System.DateTime(2050, 12, 31, 0, 0, 0, 0);
            this.dtEnd.MinDate = new System.DateTime(2000, 1, 1, 0, 0, 0, 0);
            this.dtEnd.Name = "dtEnd";
            this.dtEnd.Size = new System.Drawing.Size(170, 20);
            this.dtEnd.TabIndex = 0;
            // 
            // gpSelect
            // 
            this.gpSelect.Controls.Add(this.dgvTransmitter);
            this.gpSelect.Controls.Add(this.btnAlltransmitter);
            this.gpSelect.Controls.Add(this.btnNottransmitter);
            this.gpSelect.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gpSelect.Location = new System.Drawing.Point(12, 82);
            this.gpSelect.Name = "gpSelect";
            this.gpSelect.Size = new System.Drawing.Size(456, 250);
            this.gpSelect.TabIndex = 1;
            this.gpSelect.TabStop = false;
            this.gpSelect.Text = "送信器";
            // 
            // dgvTransmitter
            // 
            this.dgvTransmitter.AllowUserToAddRows = false;
            this.dgvTransmitter.AllowUserToDeleteRows = false;
            this.dgvTransmitter.AllowUserToResizeRows = false;
            this.dgvTransmitter.BackgroundColor = System.Drawing.Color.White;
            this.dgvTransmitter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvTransmitter.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSelect,
            this.colName,
            this.colID});
            this.dgvTransmitter.Location = new System.Drawing.Point(16, 22);
            this.dgvTransmitter.Name = "dgvTransmitter";
            this.dgvTransmitter.RowHeadersVisible = false;
            this.dgvTransmitter.RowTemplate.Height = 21;
            this.dgvTransmitter.Size = new System.Drawing.Size(424, 180);
            this.dgvTransmitter.TabIndex = 0;
            // 
            // colSelect
            // 
            this.colSelect.HeaderText = "選択";
            this.colSelect.Name = "colSelect";
            this.colSelect.Width = 50;
            // 
            // colName
            // 
            this.colName.HeaderText = "送信器名称";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Width = 250;
            // 
            // colID
            // 
            this.colID.HeaderText = "送信器ID";
            this.colID.Name = "colID";
            this.colID.ReadOnly = true;
            this.colID.Width = 100;
            // 
            // btnAlltransmitter
            // 
            this.btnAlltransmitter.Location = new System.Drawing.Point(16, 210);
            this.btnAlltransmitter.Name = "btnAlltransmitter";
            this.btnAlltransmitter.Size = new System.Drawing.Size(100, 28);
            this.btnAlltransmitter.TabIndex = 1;
            this.btnAlltransmitter.Text = "全選択";
            this.btnAlltransmitter.UseVisualStyleBackColor = true;
            this.btnAlltransmitter.Click += new System.EventHandler(this.btnAlltransmitter_Click);
            // 
            // btnNottransmitter
            // 
            this.btnNottransmitter.Location = new System.Drawing.Point(126, 210);
            this.btnNottransmitter.Name = "btnNottransmitter";
            this.btnNottransmitter.Size = new System.Drawing.Size(100, 28);
            this.btnNottransmitter.TabIndex = 2;
            this.btnNottransmitter.Text = "全解除";
            this.btnNottransmitter.UseVisualStyleBackColor = true;
            this.btnNottransmitter.Click += new System.EventHandler(this.btnNottransmitter_Click);
            // 
            // chkDelete
            // 
            this.chkDelete.AutoSize = true;
            this.chkDelete.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkDelete.Location = new System.Drawing.Point(28, 342);
            this.chkDelete.Name = "chkDelete";
            this.chkDelete.TabIndex = 2;
            this.chkDelete.Text = "分割したデータをデータベースから削除する";
            this.chkDelete.UseVisualStyleBackColor = true;
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.White;
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStatus.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblStatus.Location = new System.Drawing.Point(12, 372);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.ProgressNum = 8;
            this.lblStatus.ProgressText = "ファイル分割中";
            this.lblStatus.Size = new System.Drawing.Size(456, 44);
            this.lblStatus.TabIndex = 3;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnExport
            // 
            this.btnExport.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnExport.Location = new System.Drawing.Point(120, 430);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(111, 39);
            this.btnExport.TabIndex = 4;
            this.btnExport.Text = "分割";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnClose
            // 
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(250, 430);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(111, 39);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmExport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(480, 484);
            this.Controls.Add(this.gpEnd);
            this.Controls.Add(this.gpSelect);
            this.Controls.Add(this.chkDelete);
            this.Controls.Add(this.lblStatus);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExport";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "収録データファイルの分割";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmExport_FormClosing);
            this.Load += new System.EventHandler(this.frmExport_Load);
            this.gpEnd.ResumeLayout(false);
            this.gpEnd.PerformLayout();
            this.gpSelect.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTransmitter)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
