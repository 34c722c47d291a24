/*
 * Backs up the system database to a file the user picks. On load it asks for a save path, offering
 * a timestamped .mdbak name. If the user cancels it closes at once; otherwise it calls StopSystem
 * on the menu form. Once shown, it passes a working path in the settings folder and the chosen
 * save path to the menu form's BackUpDataBase. It then records the operation in the history log,
 * deletes the working file if it exists, and shows running, success or failure on the status
 * label. The close button stays disabled while the backup runs.
 */
using AnalysisMD.ctl;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AnalysisMD
{
    public class frmDBBackUp : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private ExLabel lblStatus;
        private System.Windows.Forms.Button btnClose;

        private LogDataDb m_log = new LogDataDb();
        /// <summary>
        /// The chosen save path; empty means the user cancelled and Shown must skip the backup.
        /// </summary>
        private string m_backuppath = string.Empty;
        /// <summary>
        /// Set in Load and reused for both the dialog filter and the working file name.
        /// </summary>
        private string m_Extension = string.Empty;
        #endregion

        #region プロパティ
        public LogDataDb p_Log
        {
            get
            {
                return m_log;
            }
            set
            {
                m_log = value;
            }
        }
        public string p_BackUpPath
        {
            get
            {
                return m_backuppath;
            }
            set
            {
                m_backuppath = value;
            }
        }
        #endregion


        public frmDBBackUp()
        {
            InitializeComponent();
        }

        private void frmDBBackUp_Load(object sender, EventArgs e)
        {
            clsFileDialog dialog = new clsFileDialog();
            clsCommonKey key = new clsCommonKey();

            string sFileName = string.Empty;

            m_Extension = ".mdbak";
            dialog.p_InitialDirectory = "C:\\";
            dialog.p_Filter = "システムバックアップファイル|*" + m_Extension;
            dialog.p_CheckFileExists = false;
            dialog.p_Title = "システムバックアップファイル保存";

            // The default name is the current time as a 14-digit yyyyMMddHHmmss stamp followed by
            // .mdbak.
            dialog.p_FileName = System.DateTime.Now.ToString("yyyyMMddHHmmss") + m_Extension;
            m_backuppath = dialog.fnc_strSaveFile(this);

            // fnc_strSaveFile yields an empty string when no file is chosen; Shown still fires
            // after this Close, which is why Shown checks the path again.
            if (m_backuppath == string.Empty)
            {
                this.Close();
                return;
            }

            // Reached only when a path was chosen, so StopSystem runs before the form is shown and
            // the backup begins.
            p_MenuForm.StopSystem();
        }

        private void frmDBBackUp_Shown(object sender, EventArgs e)
        {
            // Load で閉じた時も Shown が来る（Mono）のでバックアップしない
            if (m_backuppath == string.Empty)
            {
                return;
            }
            BackUpStatus(0);

            string datetime = DateTime.Now.ToString("yyyyMMddHHmmss");
            string favoritesPath = "";
            // The working file name uses a fresh timestamp taken at Shown time, so it can differ
            // from the default name offered in Load.
            favoritesPath = m_data.PC.DEFAULT_SETTINGPATH + "\\" + datetime + m_Extension;

            // Starts at failure code 2 and becomes 1 only after both the backup and the history
            // insert finish, so any exception leaves the failure status.
            int status = 2;
            try
            {
                btnClose.Enabled = false;
                // The using blocks dispose DataBaseData and LogDataDb even when the backup throws.
                using (DataBaseData dbdata = new DataBaseData())
                {
                    dbdata.p_FilePath = favoritesPath;
                    dbdata.p_SavePath = m_backuppath;
                    p_MenuForm.p_MDBopr.BackUpDataBase(dbdata);

                    using (LogDataDb log = new LogDataDb())
                    {
                        log.InsertOperationHistory(m_data.User.UserID, m_data.User.FullName, "システムバックアップ", "システムバックアップ完了", m_data.User.Comment, "[作成したファイルパス]" + "\r\n" + m_backuppath);
                    }
                    status = 1;


                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so cleanup still runs and the status shows the failure.
                m_debug.DebugLog(ex);
            }
            finally
            {
                // The working file is removed whether or not the backup succeeded; the existence
                // check covers a backup that failed before creating it.
                if (System.IO.File.Exists(favoritesPath))
                {
                    System.IO.FileInfo hFI = new System.IO.FileInfo(favoritesPath);
                    hFI.Delete();
                }
                btnClose.Enabled = true;
            }
            // The result is shown after finally, so the close button is already enabled when it
            // appears.
            BackUpStatus(status);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 0 starts the blinking progress display at a 500 interval; 1 and 2 stop it with success
        /// or failure text; any other value leaves the label unchanged.
        /// </summary>
        private void BackUpStatus(int index)
        {
            switch (index)
            {
                case 0:
                    lblStatus.Text = "システムバックアップ中";
                    lblStatus.ProgressText = "システムバックアップ中";
                    lblStatus.TextAlign = ContentAlignment.MiddleLeft;
                    lblStatus.BackColor = Color.Orange;
                    lblStatus.StartWatch(500);
                    break;
                case 1:
                    lblStatus.Text = "システムバックアップを完了しました";
                    lblStatus.BackColor = Color.DodgerBlue;
                    lblStatus.StopWatch();
                    break;
                case 2:
                    lblStatus.Text = "システムバックアップに失敗しました";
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
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.White;
            this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblStatus.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblStatus.Location = new System.Drawing.Point(35, 68);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.ProgressNum = 6;
            this.lblStatus.ProgressText = "システムバックアップ中";
            this.lblStatus.Size = new System.Drawing.Size(324, 44);
            this.lblStatus.TabIndex = 65;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(141, 172);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(111, 39);
            this.btnClose.TabIndex = 66;
            this.btnClose.Text = "戻る";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmDBBackUp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScrollMinSize = new System.Drawing.Size(100, 100);
            this.ClientSize = new System.Drawing.Size(391, 253);
            this.ControlBox = false;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmDBBackUp";
            this.p_IsClose = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "システムバックアップ";
            this.Load += new System.EventHandler(this.frmDBBackUp_Load);
            this.Shown += new System.EventHandler(this.frmDBBackUp_Shown);
            this.ResumeLayout(false);

        }
    }
}
