/*
 * Lets the user pick a recorded-data CSV file when the form loads, then imports it into the
 * database through the menu form once the form is on screen. Load stores the chosen path in
 * m_transferpath, and Shown runs Transfer only when that path is not empty. Transfer copies the
 * file to temp.csv in the settings folder, then calls ImportDataBase and UpdateTerminalsData while
 * p_IsImport is raised. Afterwards it writes an operation-history row for success or failure and
 * refreshes the menu form's data and CSV views.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// データ転送画面（収録データの転送を行う）
    /// </summary>
    /// <remarks>
    /// 他のPCなどから転送された収録データのCSVファイル（分割と同じ列：日付,送信器ID,CH1,単位1,CH2,単位2,収録間隔）を
    /// 設定フォルダの temp.csv にして、メニュー画面の ImportDataBase でデータベースに取り込み、
    /// UpdateTerminalsData で送信器の収録データ情報と欠測判定を更新する。
    /// </remarks>
    public class frmDataTransfer : ChildForm
    {
        #region enum定義
        /// <summary>
        /// States shown by TransferStatus; a value with no case of its own, such as No, blanks the
        /// label and turns it white.
        /// </summary>
        private enum enTransferStatus
        {
            No,
            Transfer,
            Completion,
            Failure
        }
        #endregion

        #region member変数
        private System.ComponentModel.IContainer components;
        private ExLabel lblStatus;
        private System.Windows.Forms.Button btnClose;

        /// <summary>
        /// Path chosen in Load; an empty value makes Shown skip the transfer.
        /// </summary>
        private string m_transferpath = string.Empty;
        #endregion

        #region プロパティ
        /// <summary>
        /// 転送する収録データファイル
        /// </summary>
        public string p_TransferPath
        {
            get
            {
                return m_transferpath;
            }
            set
            {
                m_transferpath = value;
            }
        }
        #endregion

        public frmDataTransfer()
        {
            InitializeComponent();
        }

        #region フォームイベント
        private void frmDataTransfer_Load(object sender, EventArgs e)
        {
            clsFileDialog dialog = new clsFileDialog();

            dialog.p_InitialDirectory = "C:\\";
            dialog.p_Filter = "収録データ(CSV)ファイル|*.csv";
            dialog.p_CheckFileExists = true;
            dialog.p_Title = "転送する収録データファイルを選択してください";
            // fnc_strOpenFile returns the selected path; an empty result closes the form from
            // inside Load.
            m_transferpath = dialog.fnc_strOpenFile(this);

            // ファイルが選択されなかった時は閉じる
            if (m_transferpath == string.Empty)
            {
                this.Close();
                return;
            }
        }

        /// <summary>
        /// Shown runs after the form is first displayed, so the status label can appear before the
        /// import starts on the UI thread.
        /// </summary>
        private void frmDataTransfer_Shown(object sender, EventArgs e)
        {
            if (m_transferpath == string.Empty)
            {
                return;
            }
            Transfer();
        }
        #endregion

        #region メソッド
        /// <summary>
        /// 収録データの転送（取込）
        /// </summary>
        /// <returns>転送した</returns>
        private bool Transfer()
        {
            // result turns true only when the copy, the import and the terminal update all finish
            // without throwing; any exception leaves it false.
            bool result = false;
            string tmpdir = m_data.PC.DEFAULT_SETTINGPATH;

            // Disabling the button and pumping messages with DoEvents lets the orange status
            // repaint before the long import blocks the UI thread.
            btnClose.Enabled = false;
            TransferStatus(enTransferStatus.Transfer);
            Application.DoEvents();
            // The flag stays raised for the whole import and is lowered in finally, so an
            // exception cannot leave it set.
            p_MenuForm.p_IsImport = true;
            try
            {
                // 取込は設定フォルダの temp.csv から（取込後に消される）
                File.Copy(m_transferpath, tmpdir + "\\temp.csv", true);
                // The copy above overwrites any leftover temp.csv and must finish first, because
                // ImportDataBase is given only the folder.
                p_MenuForm.ImportDataBase(tmpdir);

                // 送信器の収録データ情報・欠測判定の更新
                p_MenuForm.UpdateTerminalsData(m_data.Terminals);
                result = true;
            }
            catch (Exception ex)
            {
                m_debug.DebugLog(ex);
            }
            finally
            {
                p_MenuForm.p_IsImport = false;
            }

            // The history row is written whatever the outcome; result selects the message, and the
            // source path goes into the details.
            using (LogDataDb db = new LogDataDb())
            {
                // オペレーション履歴追加
                db.InsertOperationHistory(m_data.User.UserID, m_data.User.FullName, "データ転送", result ? "収録データの転送" : "収録データの転送失敗", m_data.User.Comment, "[ファイルパス]" + "\r\n" + m_transferpath);
            }
            TransferStatus(result ? enTransferStatus.Completion : enTransferStatus.Failure);

            // Both views are refreshed after a failure as well as after a success.
            p_MenuForm.UpdateDataRead(true);
            p_MenuForm.UpdateCSV(true);
            btnClose.Enabled = true;
            return result;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Only the Transfer state starts the label's watch; Completion, Failure and the default
        /// case stop it.
        /// </summary>
        private void TransferStatus(enTransferStatus index)
        {
            switch (index)
            {
                case enTransferStatus.Transfer:
                    lblStatus.Text = "データ転送中";
                    lblStatus.TextAlign = ContentAlignment.MiddleLeft;
                    lblStatus.BackColor = Color.Orange;
                    lblStatus.StartWatch(500);
                    break;
                case enTransferStatus.Completion:
                    lblStatus.Text = "データ転送を完了しました";
                    lblStatus.TextAlign = ContentAlignment.MiddleCenter;
                    lblStatus.BackColor = Color.DodgerBlue;
                    lblStatus.StopWatch();
                    break;
                case enTransferStatus.Failure:
                    lblStatus.Text = "データ転送に失敗しました";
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
        /// ControlBox is false, so the title bar has no close button and btnClose is the visible
        /// way out.
        /// </summary>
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
            this.lblStatus.ProgressText = "データ転送中";
            this.lblStatus.Size = new System.Drawing.Size(324, 44);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnClose.Location = new System.Drawing.Point(141, 172);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(111, 39);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmDataTransfer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(391, 253);
            this.ControlBox = false;
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.lblStatus);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDataTransfer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "データ転送";
            this.Load += new System.EventHandler(this.frmDataTransfer_Load);
            this.Shown += new System.EventHandler(this.frmDataTransfer_Shown);
            this.ResumeLayout(false);

        }
    }
}
