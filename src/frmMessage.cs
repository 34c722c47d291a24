/*
 * Shows a modeless message window that sizes itself to its text and returns to the caller at once.
 * ErrorMessageShow sets the caption, text and icon, measures the text, lays out the label and a
 * centred OK button, and then shows or brings the window forward. Calling it again on an instance
 * that is still open updates that same window instead of opening another.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AnalysisMD
{
    /// <summary>
    /// 処理を止めずに表示するエラーメッセージ画面（通信エラー等）
    /// 表示後すぐに戻り、OKで閉じると破棄される
    /// </summary>
    public class frmMessage : Form
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox picIcon;
        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.Button btnOK;
        #endregion

        public frmMessage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// エラーメッセージを表示する（表示したまま呼出し元に戻る）
        /// </summary>
        /// <param name="message">本文</param>
        /// <param name="caption">タイトル</param>
        /// <param name="icon">アイコン</param>
        public void ErrorMessageShow(string message, string caption, MessageBoxIcon icon)
        {
            this.Text = caption;
            this.lblMessage.Text = message;

            // When there is no matching system icon, the picture box is hidden, but the label
            // keeps its designed left offset.
            Icon img = GetIcon(icon);
            if (img != null)
            {
                this.picIcon.Image = img.ToBitmap();
                this.picIcon.Visible = true;
            }
            else
            {
                this.picIcon.Visible = false;
            }

            // 本文の大きさに合わせて画面の大きさを決める（自動拡大縮小はしない）
            Size size = TextRenderer.MeasureText(message, this.lblMessage.Font);
            // Example: text measuring 180×15 with the label at left 60 and top 16 gives width
            // max(264, 300) = 300 and height max(15, 32) + 16 + 70 = 118; the OK button then goes
            // to x = (300 − 80) / 2 = 110 and y = 118 − 28 − 12 = 78.
            int width = Math.Max(size.Width + this.lblMessage.Left + 24, 300);
            int height = Math.Max(size.Height, this.picIcon.Height) + this.lblMessage.Top + 70;
            this.ClientSize = new Size(width, height);
            this.lblMessage.Size = new Size(size.Width + 4, Math.Max(size.Height, this.picIcon.Height));
            this.btnOK.Location = new Point((width - this.btnOK.Width) / 2, height - this.btnOK.Height - 12);

            // Once OK closes a window opened with Show, the form is disposed, so a later message
            // needs a new frmMessage.
            if (!this.Visible)
            {
                this.Show();
            }
            this.Activate();
        }

        /// <summary>
        /// MessageBoxIcon に対応するアイコン
        /// </summary>
        private static Icon GetIcon(MessageBoxIcon icon)
        {
            // Hand and Stop share Error's enum value, and Asterisk and Exclamation share
            // Information's and Warning's, so they map to the same icons; None falls to default
            // and gets no icon.
            switch (icon)
            {
                case MessageBoxIcon.Error:
                    return SystemIcons.Error;
                case MessageBoxIcon.Warning:
                    return SystemIcons.Warning;
                case MessageBoxIcon.Information:
                    return SystemIcons.Information;
                case MessageBoxIcon.Question:
                    return SystemIcons.Question;
                default:
                    return null;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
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
            this.components = new System.ComponentModel.Container();
            this.picIcon = new System.Windows.Forms.PictureBox();
            this.lblMessage = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // picIcon
            // 
            this.picIcon.Location = new System.Drawing.Point(16, 16);
            this.picIcon.Name = "picIcon";
            this.picIcon.Size = new System.Drawing.Size(32, 32);
            this.picIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picIcon.TabIndex = 0;
            this.picIcon.TabStop = false;
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMessage.Location = new System.Drawing.Point(60, 16);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(220, 32);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnOK
            // 
            this.btnOK.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnOK.Location = new System.Drawing.Point(110, 68);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 28);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmMessage
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(300, 108);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.picIcon);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmMessage";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
