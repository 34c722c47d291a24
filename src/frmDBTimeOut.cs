/*
 * Dialog for editing five database timeouts, in seconds. On load it copies the current values from
 * m_data.PC.DBTimeOut into five spinners. OK builds a new DBTimeOut from the spinners and saves it
 * through LogDataDb when IsAppMode is true, or through SettingData otherwise. The in-memory value
 * is replaced only after that save succeeds. IsAppMode is read only when OK is clicked, so callers
 * must set it before then.
 */
using AnalysisMD.ctl;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnalysisMD
{
    /// <summary>
    /// DBタイムアウト設定画面
    /// </summary>
    /// <remarks>
    /// 5種類のDBタイムアウト（秒）を編集する。
    /// ビューアー（IsAppMode=false）は設定ファイルに保存し、アプリケーションはデータベースの設定データに保存する。
    /// どちらも保存できた時だけ p_data.PC.DBTimeOut を置き換える。
    /// </remarks>
    public class frmDBTimeOut : ChildForm
    {
        #region 定数
        /// <summary>
        /// タイムアウトの最小値（秒）
        /// </summary>
        private const int TIMEOUT_MIN = 1;
        /// <summary>
        /// タイムアウトの最大値（秒）
        /// </summary>
        private const int TIMEOUT_MAX = 99999;
        #endregion

        #region member変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblSetting;
        private System.Windows.Forms.Label lblLogRead;
        private System.Windows.Forms.Label lblLogWrite;
        private System.Windows.Forms.Label lblLogExtraction;
        private System.Windows.Forms.Label lblSummary;
        private System.Windows.Forms.NumericUpDown numSetting;
        private System.Windows.Forms.NumericUpDown numLogRead;
        private System.Windows.Forms.NumericUpDown numLogWrite;
        private System.Windows.Forms.NumericUpDown numLogExtraction;
        private System.Windows.Forms.NumericUpDown numSummary;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// Defaults to true, so a caller that never sets IsAppMode saves to the database.
        /// </summary>
        private bool m_isappmode = true;
        #endregion

        #region プロパティ
        /// <summary>
        /// アプリモード（false：ビューアー）
        /// </summary>
        public bool IsAppMode
        {
            get
            {
                return m_isappmode;
            }
            set
            {
                m_isappmode = value;
            }
        }
        #endregion

        public frmDBTimeOut()
        {
            InitializeComponent();
        }

        private void frmDBTimeOut_Load(object sender, EventArgs e)
        {
            // This replaces the designer's initial spinner values on every load, so the user never
            // sees those defaults.
            DBTimeOut timeout = m_data.PC.DBTimeOut;

            SetValue(numSetting, timeout.ndbSettingTimeOut);
            SetValue(numLogRead, timeout.ndbLogReadTimeOut);
            SetValue(numLogWrite, timeout.ndbLogWriteTimeOut);
            SetValue(numLogExtraction, timeout.ndbLogExtractionTimeOut);
            SetValue(numSummary, timeout.ndbSummaryTimeOut);
        }

        /// <summary>
        /// 範囲外の保存値は範囲内に収めて表示する
        /// </summary>
        private void SetValue(NumericUpDown num, int value)
        {
            // NumericUpDown.Value throws if it is given a value outside Minimum..Maximum, so the
            // value is clamped first; for example, a stored 0 shows as 1 and 120000 shows as
            // 99999, and pressing OK then saves the clamped value.
            num.Value = Math.Min(Math.Max(value, TIMEOUT_MIN), TIMEOUT_MAX);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // A fresh object is built so m_data.PC.DBTimeOut stays untouched if the save fails;
            // the spinner range 1..99999 always fits in an int.
            DBTimeOut timeout = new DBTimeOut();
            timeout.ndbSettingTimeOut = Convert.ToInt32(numSetting.Value);
            timeout.ndbLogReadTimeOut = Convert.ToInt32(numLogRead.Value);
            timeout.ndbLogWriteTimeOut = Convert.ToInt32(numLogWrite.Value);
            timeout.ndbLogExtractionTimeOut = Convert.ToInt32(numLogExtraction.Value);
            timeout.ndbSummaryTimeOut = Convert.ToInt32(numSummary.Value);

            // An empty string means success; the database path reports failure through
            // UpdateDBTimeOut's return value, while the file path can fail only by throwing.
            string errmsg = string.Empty;
            try
            {
                if (m_isappmode)
                {
                    //データベースの設定データに保存
                    using (LogDataDb logdb = new LogDataDb())
                    {
                        logdb.InstanceName = m_data.Instance;
                        logdb.DBTimeOut = timeout;
                        errmsg = logdb.UpdateDBTimeOut();
                    }
                }
                else
                {
                    //設定ファイルに保存
                    SettingData setting = new SettingData();
                    setting.WriteDBTimeOut(timeout);
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("frmDBTimeOut", ex);
                // A thrown exception is turned into the same error string, so both save paths
                // reach the one message branch below.
                errmsg = ex.Message;
            }

            if (errmsg != string.Empty)
            {
                m_msg.MessageShowDefault1(this, "DBタイムアウトを保存できませんでした。\r\n" + errmsg, "DBタイムアウト設定",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // The dialog stays open with the entered values, so the user can retry or cancel
                // without changing the in-memory settings.
                return;
            }

            // This is reached only after a successful save, so the in-memory value matches what
            // was stored.
            m_data.PC.DBTimeOut = timeout;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Nothing is saved and m_data.PC.DBTimeOut is unchanged; because this button is also
            // the form's CancelButton, pressing Esc runs this handler too.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every spinner's Minimum and Maximum come from TIMEOUT_MIN and TIMEOUT_MAX, the same
        /// bounds SetValue clamps to; AcceptButton and CancelButton send Enter and Esc to the OK
        /// and Cancel handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblSetting = new System.Windows.Forms.Label();
            this.lblLogRead = new System.Windows.Forms.Label();
            this.lblLogWrite = new System.Windows.Forms.Label();
            this.lblLogExtraction = new System.Windows.Forms.Label();
            this.lblSummary = new System.Windows.Forms.Label();
            this.numSetting = new System.Windows.Forms.NumericUpDown();
            this.numLogRead = new System.Windows.Forms.NumericUpDown();
            this.numLogWrite = new System.Windows.Forms.NumericUpDown();
            this.numLogExtraction = new System.Windows.Forms.NumericUpDown();
            this.numSummary = new System.Windows.Forms.NumericUpDown();
            this.lblUnit = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.numSetting)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLogRead)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLogWrite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLogExtraction)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSummary)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSetting
            // 
            this.lblSetting.Location = new System.Drawing.Point(16, 22);
            this.lblSetting.Name = "lblSetting";
            this.lblSetting.Size = new System.Drawing.Size(200, 16);
            this.lblSetting.TabIndex = 0;
            this.lblSetting.Text = "設定データ";
            // 
            // numSetting
            // 
            this.numSetting.Location = new System.Drawing.Point(222, 18);
            this.numSetting.Maximum = new decimal(new int[] { TIMEOUT_MAX, 0, 0, 0 });
            this.numSetting.Minimum = new decimal(new int[] { TIMEOUT_MIN, 0, 0, 0 });
            this.numSetting.Name = "numSetting";
            this.numSetting.Size = new System.Drawing.Size(90, 23);
            this.numSetting.TabIndex = 1;
            this.numSetting.Value = new decimal(new int[] { 30, 0, 0, 0 });
            // 
            // lblLogRead
            // 
            this.lblLogRead.Location = new System.Drawing.Point(16, 56);
            this.lblLogRead.Name = "lblLogRead";
            this.lblLogRead.Size = new System.Drawing.Size(200, 16);
            this.lblLogRead.TabIndex = 2;
            this.lblLogRead.Text = "収録データ読み込み";
            // 
            // numLogRead
            // 
            this.numLogRead.Location = new System.Drawing.Point(222, 52);
            this.numLogRead.Maximum = new decimal(new int[] { TIMEOUT_MAX, 0, 0, 0 });
            this.numLogRead.Minimum = new decimal(new int[] { TIMEOUT_MIN, 0, 0, 0 });
            this.numLogRead.Name = "numLogRead";
            this.numLogRead.Size = new System.Drawing.Size(90, 23);
            this.numLogRead.TabIndex = 3;
            this.numLogRead.Value = new decimal(new int[] { 300, 0, 0, 0 });
            // 
            // lblLogWrite
            // 
            this.lblLogWrite.Location = new System.Drawing.Point(16, 90);
            this.lblLogWrite.Name = "lblLogWrite";
            this.lblLogWrite.Size = new System.Drawing.Size(200, 16);
            this.lblLogWrite.TabIndex = 4;
            this.lblLogWrite.Text = "収録データ書き込み";
            // 
            // numLogWrite
            // 
            this.numLogWrite.Location = new System.Drawing.Point(222, 86);
            this.numLogWrite.Maximum = new decimal(new int[] { TIMEOUT_MAX, 0, 0, 0 });
            this.numLogWrite.Minimum = new decimal(new int[] { TIMEOUT_MIN, 0, 0, 0 });
            this.numLogWrite.Name = "numLogWrite";
            this.numLogWrite.Size = new System.Drawing.Size(90, 23);
            this.numLogWrite.TabIndex = 5;
            this.numLogWrite.Value = new decimal(new int[] { 1000, 0, 0, 0 });
            // 
            // lblLogExtraction
            // 
            this.lblLogExtraction.Location = new System.Drawing.Point(16, 124);
            this.lblLogExtraction.Name = "lblLogExtraction";
            this.lblLogExtraction.Size = new System.Drawing.Size(200, 16);
            this.lblLogExtraction.TabIndex = 6;
            this.lblLogExtraction.Text = "収録データ抽出";
            // 
            // numLogExtraction
            // 
            this.numLogExtraction.Location = new System.Drawing.Point(222, 120);
            this.numLogExtraction.Maximum = new decimal(new int[] { TIMEOUT_MAX, 0, 0, 0 });
            this.numLogExtraction.Minimum = new decimal(new int[] { TIMEOUT_MIN, 0, 0, 0 });
            this.numLogExtraction.Name = "numLogExtraction";
            this.numLogExtraction.Size = new System.Drawing.Size(90, 23);
            this.numLogExtraction.TabIndex = 7;
            this.numLogExtraction.Value = new decimal(new int[] { 30, 0, 0, 0 });
            // 
            // lblSummary
            // 
            this.lblSummary.Location = new System.Drawing.Point(16, 158);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(200, 16);
            this.lblSummary.TabIndex = 8;
            this.lblSummary.Text = "履歴";
            // 
            // numSummary
            // 
            this.numSummary.Location = new System.Drawing.Point(222, 154);
            this.numSummary.Maximum = new decimal(new int[] { TIMEOUT_MAX, 0, 0, 0 });
            this.numSummary.Minimum = new decimal(new int[] { TIMEOUT_MIN, 0, 0, 0 });
            this.numSummary.Name = "numSummary";
            this.numSummary.Size = new System.Drawing.Size(90, 23);
            this.numSummary.TabIndex = 9;
            this.numSummary.Value = new decimal(new int[] { 30, 0, 0, 0 });
            // 
            // lblUnit
            // 
            this.lblUnit.Location = new System.Drawing.Point(219, 186);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(93, 16);
            this.lblUnit.TabIndex = 10;
            this.lblUnit.Text = "（単位：秒）";
            this.lblUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(106, 216);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 32);
            this.btnOk.TabIndex = 11;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(212, 216);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 32);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmDBTimeOut
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(330, 264);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblUnit);
            this.Controls.Add(this.numSummary);
            this.Controls.Add(this.lblSummary);
            this.Controls.Add(this.numLogExtraction);
            this.Controls.Add(this.lblLogExtraction);
            this.Controls.Add(this.numLogWrite);
            this.Controls.Add(this.lblLogWrite);
            this.Controls.Add(this.numLogRead);
            this.Controls.Add(this.lblLogRead);
            this.Controls.Add(this.numSetting);
            this.Controls.Add(this.lblSetting);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDBTimeOut";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DBタイムアウト設定";
            this.Load += new System.EventHandler(this.frmDBTimeOut_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numSetting)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLogRead)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLogWrite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLogExtraction)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numSummary)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
