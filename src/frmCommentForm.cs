/*
 * Modal dialog for typing a comment to be recorded in the operation history. The caller sets the
 * title, label and maximum length through write-only properties before showing it, then reads
 * CommentValue after it closes. OK and Cancel set DialogResult and close, and the Escape key
 * triggers Cancel because it is the form's CancelButton.
 */
using AnalysisMD.ctl;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnalysisMD
{
    /// <summary>
    /// コメント入力画面
    /// </summary>
    /// <remarks>
    /// 操作履歴に記録するコメントを入力する（frmMenu.CommentForm）。
    /// OKで閉じた時、入力したコメントをCommentValueで返す。
    /// </remarks>
    public class frmCommentForm : BaseForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblComment;
        private System.Windows.Forms.TextBox txtComment;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        #endregion

        #region プロパティ
        /// <summary>
        /// 画面のタイトル
        /// </summary>
        public string CommentTitle
        {
            set
            {
                this.Text = value;
            }
        }

        /// <summary>
        /// 入力欄の説明
        /// </summary>
        public string CommentLabel
        {
            set
            {
                lblComment.Text = value;
            }
        }

        /// <summary>
        /// コメントの最大文字数
        /// </summary>
        public int CommentTextLength
        {
            set
            {
                // MaxLength only limits further typing; text already in the box is not trimmed
                // when the limit is lowered.
                txtComment.MaxLength = value;
            }
        }

        /// <summary>
        /// 入力したコメント
        /// </summary>
        public string CommentValue
        {
            get
            {
                // The box is read directly, so this still returns the typed text after Cancel;
                // callers must check the DialogResult first.
                return txtComment.Text;
            }
        }
        #endregion

        public frmCommentForm()
        {
            InitializeComponent();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // DialogResult is the value ShowDialog returns to the caller, so it has to be set
            // before closing.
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

        /// <summary>
        /// The layout makes a fixed-size dialog with no maximize or minimize box, hidden from the
        /// taskbar and centred on its parent.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblComment = new System.Windows.Forms.Label();
            this.txtComment = new System.Windows.Forms.TextBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblComment
            // 
            this.lblComment.Location = new System.Drawing.Point(16, 16);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(396, 16);
            this.lblComment.TabIndex = 0;
            // 
            // txtComment
            // 
            this.txtComment.Location = new System.Drawing.Point(19, 40);
            this.txtComment.Multiline = true;
            this.txtComment.Name = "txtComment";
            this.txtComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtComment.Size = new System.Drawing.Size(393, 90);
            this.txtComment.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(206, 144);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(100, 32);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(312, 144);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(100, 32);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // frmCommentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(430, 192);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.txtComment);
            this.Controls.Add(this.lblComment);
            this.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCommentForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "コメント";
            this.ResumeLayout(false);

        }
    }
}
