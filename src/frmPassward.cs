/*
 * Lets the user confirm the current password, type a new one twice and store it. The OK button
 * runs ChangePassward, which checks the three boxes against m_data.PC.Passward and asks before
 * removing an existing password. It then calls SavePassward, and only when that succeeds does it
 * copy the new value into m_data.PC.Passward and close with OK. SavePassward writes to the
 * settings file when UseDB is 1 and to the database otherwise; any exception is logged and turned
 * into false.
 */
using System;
using System.Windows.Forms;
using AnalysisMD.ctl;
using AnalysisMD.uc;

namespace AnalysisMD
{
    /// <summary>
    /// パスワード変更画面（標準品パスワードの設定・変更・解除）
    /// </summary>
    /// <remarks>
    /// 現在のパスワード（未設定なら空）を確かめ、新しいパスワードと確認が一致したら保存する。
    /// 新しいパスワードを空にするとパスワードを解除する（ログインメニューが無効になる）。
    /// 保存先は UseDB 0 ならデータベース（LogDataDb.UpdatePassward）、1 なら設定ファイル（SettingData.WritePassward）。
    /// 呼び出し側は閉じた後に p_data.PC.Passward を読むので、同じ PC の値を変える。
    /// </remarks>
    public class frmPassward : ChildForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private ucPassward ucPassward1;
        private Button btnOk;
        private Button btnCancel;
        #endregion

        public frmPassward()
        {
            InitializeComponent();
        }

        #region イベント
        private void frmPassward_Load(object sender, EventArgs e)
        {
            // Every box starts empty. When no password is stored, the current-password box is
            // disabled, so it stays empty and ChangePassward's comparison with the empty stored
            // value passes.
            ucPassward1.ClearText();
            // パスワード未設定の時は現在のパスワードは入力しない
            ucPassward1.txtPassward.Enabled = (m_data.PC.Passward != string.Empty);
        }

        /// <summary>
        /// 設定
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (ChangePassward())
            {
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region Private メソッド
        /// <summary>
        /// 入力を確かめてパスワードを保存する
        /// </summary>
        /// <returns>保存した時 true</returns>
        private bool ChangePassward()
        {
            string current = ucPassward1.txtPassward.Text;
            string newpassward = ucPassward1.txtNewPassward.Text;
            string check = ucPassward1.txtChkPassward.Text;

            // Ordinal string comparison with the value in memory. On a mismatch, ClearText resets
            // the inputs and the dialog stays open.
            if (current != m_data.PC.Passward)
            {
                m_msg.MessageShowDefault1(this, "現在のパスワードが違います。", "パスワード変更", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ucPassward1.ClearText();
                return false;
            }
            if (newpassward != check)
            {
                m_msg.MessageShowDefault1(this, "新しいパスワードと確認のパスワードが一致しません。", "パスワード変更", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ucPassward1.txtNewPassward.Clear();
                ucPassward1.txtChkPassward.Clear();
                return false;
            }
            // Confirmation is asked only when an existing password would be removed; setting a
            // first password, or leaving an empty one empty, skips it. Any answer other than Yes
            // returns false, so nothing is saved and the dialog stays open.
            if (newpassward == string.Empty && m_data.PC.Passward != string.Empty)
            {
                DialogResult res = m_msg.MessageShowDefault1(this, "パスワードを解除しますがよろしいですか？", "パスワード変更", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (res != DialogResult.Yes)
                {
                    return false;
                }
            }

            if (!SavePassward(newpassward))
            {
                m_msg.MessageShowDefault1(this, "パスワードを保存できませんでした。", "パスワード変更", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            // Memory changes only after a successful save, so a failed write leaves the stored
            // password as it was.
            m_data.PC.Passward = newpassward;
            return true;
        }

        /// <summary>
        /// パスワードの保存
        /// </summary>
        private bool SavePassward(string passward)
        {
            try
            {
                // UseDB 1 writes a clone that carries the new password to the settings file. Any
                // other UseDB value, 0 included, goes to the database and returns UpdatePassward's
                // result.
                if (m_data.UseDB == 1)
                {
                    PCData pc = m_data.PC.Clone();
                    pc.Passward = passward;
                    SettingData setting = new SettingData();
                    setting.WritePassward(pc);
                    return true;
                }
                using (LogDataDb db = new LogDataDb())
                {
                    return db.UpdatePassward(passward);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from either store become false, which makes ChangePassward show its
                // save-failure message.
                m_debug.DebugLog("パスワード変更", ex);
                return false;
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

        private void InitializeComponent()
        {
            this.ucPassward1 = new AnalysisMD.uc.ucPassward();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // ucPassward1
            // 
            this.ucPassward1.Location = new System.Drawing.Point(8, 12);
            this.ucPassward1.Name = "ucPassward1";
            this.ucPassward1.Size = new System.Drawing.Size(530, 150);
            this.ucPassward1.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnOk.Location = new System.Drawing.Point(322, 172);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 30);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "設定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnCancel.Location = new System.Drawing.Point(434, 172);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 30);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmPassward
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(550, 214);
            this.Controls.Add(this.ucPassward1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPassward";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "パスワード変更";
            this.Load += new System.EventHandler(this.frmPassward_Load);
            this.ResumeLayout(false);

        }
    }
}
