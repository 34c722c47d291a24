using System;
using System.Drawing;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// ログイン画面（標準品パスワード）
    /// </summary>
    /// <remarks>
    /// 入力したパスワードがPC設定の標準品パスワード（p_data.PC.Passward）と一致したらOKで閉じる。
    /// 一致しない時はメッセージを表示して入力をやり直す。キャンセルはCancelで閉じる。
    /// </remarks>
    public class frmLoginStandard : LoginBaseForm
    {
        #region member変数
        private System.Windows.Forms.Label lblPassward;
        private System.Windows.Forms.TextBox txtPassward;
        #endregion

        public frmLoginStandard()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lblPassward = new System.Windows.Forms.Label();
            this.txtPassward = new System.Windows.Forms.TextBox();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblPassward
            // 
            this.lblPassward.AutoSize = true;
            this.lblPassward.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblPassward.Location = new System.Drawing.Point(40, 60);
            this.lblPassward.Name = "lblPassward";
            this.lblPassward.Text = "パスワード";
            // 
            // txtPassward
            // 
            this.txtPassward.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtPassward.Location = new System.Drawing.Point(150, 56);
            this.txtPassward.MaxLength = 16;
            this.txtPassward.Name = "txtPassward";
            this.txtPassward.PasswordChar = '*';
            this.txtPassward.Size = new System.Drawing.Size(200, 24);
            this.txtPassward.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblPassward);
            this.panel2.Controls.Add(this.txtPassward);
            // 
            // btnOk / btnCancel
            // 
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmLoginStandard
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.Name = "frmLoginStandard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Shown += new System.EventHandler(this.frmLoginStandard_Shown);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);
        }

        #region イベント

        private void frmLoginStandard_Shown(object sender, EventArgs e)
        {
            txtPassward.Focus();
        }

        /// <summary>
        /// OK：標準品パスワードを確認する
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (IsPassward(txtPassward.Text))
            {
                this.DialogResult = DialogResult.OK;
                return;
            }
            MessageBox.Show(this, "パスワードが違います。", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            txtPassward.SelectAll();
            txtPassward.Focus();
        }

        /// <summary>
        /// キャンセル
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion

        /// <summary>
        /// 標準品パスワードと一致するか
        /// </summary>
        /// <param name="passward">入力されたパスワード</param>
        public bool IsPassward(string passward)
        {
            return p_data != null && p_data.PC.Passward != string.Empty && passward == p_data.PC.Passward;
        }
    }
}
