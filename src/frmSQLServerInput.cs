/*
 * A fixed-size dialog where the user types an instance name by hand. OK stays disabled until the
 * box holds non-blank text. Accepting stores the trimmed text, which callers read through
 * pInstanceName after DialogResult.OK. Cancel or Esc closes with DialogResult.Cancel and leaves
 * the name empty.
 */
using AnalysisMD.ctl;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnalysisMD
{
    /// <summary>
    /// サーバー入力画面
    /// </summary>
    /// <remarks>
    /// 検索で見つからないインスタンスを手入力する（ビューアーの Shift+Alt+M）。
    /// OKで閉じた時、入力したインスタンス名をpInstanceNameで返す。
    /// </remarks>
    public class frmSQLServerInput : BaseForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox txtInstance;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// Stays empty unless OK is accepted, so callers should check DialogResult before reading
        /// pInstanceName.
        /// </summary>
        private string m_instancename = string.Empty;
        #endregion

        #region プロパティ
        /// <summary>
        /// 入力したインスタンス名
        /// </summary>
        public string pInstanceName
        {
            get
            {
                return m_instancename;
            }
        }
        #endregion

        public frmSQLServerInput()
        {
            InitializeComponent();
        }

        private void txtInstance_TextChanged(object sender, EventArgs e)
        {
            // Trimming keeps OK disabled for input made only of spaces, e.g. "   " leaves the
            // button disabled.
            btnOk.Enabled = (txtInstance.Text.Trim() != string.Empty);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // Checked again here so that blank text never closes the dialog, whatever raised the
            // click.
            if (txtInstance.Text.Trim() == string.Empty)
            {
                return;
            }
            // The stored name is trimmed, e.g. " PC01\MD8DATA " is returned as "PC01\MD8DATA".
            m_instancename = txtInstance.Text.Trim();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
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

        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.txtInstance = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblTitle.Location = new System.Drawing.Point(16, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(320, 13);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "インスタンス名を入力して下さい。（例：PC01\\MD8DATA）";
            // 
            // txtInstance
            // 
            this.txtInstance.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtInstance.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtInstance.Location = new System.Drawing.Point(19, 42);
            this.txtInstance.MaxLength = 256;
            this.txtInstance.Name = "txtInstance";
            this.txtInstance.Size = new System.Drawing.Size(356, 23);
            this.txtInstance.TabIndex = 1;
            this.txtInstance.TextChanged += new System.EventHandler(this.txtInstance_TextChanged);
            // 
            // btnOk
            // 
            this.btnOk.Enabled = false;
            this.btnOk.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnOk.Location = new System.Drawing.Point(169, 84);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 32);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnCancel.Location = new System.Drawing.Point(275, 84);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 32);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmSQLServerInput
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(394, 132);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtInstance);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSQLServerInput";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "サーバー入力";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
