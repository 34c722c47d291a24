/*
 * A borderless splash window with no control box that shows the application title and a status
 * line while startup runs. Callers update the status line through p_Message.
 */
using AnalysisMD.ctl;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnalysisMD
{
    /// <summary>
    /// 起動中画面
    /// </summary>
    /// <remarks>
    /// アプリケーションの起動処理中に表示し、処理の状態をp_Messageで表示する。
    /// 起動処理はUIスレッドで行うので、メッセージを変えた時にすぐ再描画する。
    /// </remarks>
    public class frmStartWait : BaseForm
    {
        #region member変数
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblMessage;
        #endregion

        #region プロパティ
        /// <summary>
        /// 表示するメッセージ
        /// </summary>
        public string p_Message
        {
            get
            {
                // Reads the label directly, so until the first set it returns the initial text
                // assigned in InitializeComponent.
                return lblMessage.Text;
            }
            set
            {
                lblMessage.Text = value;
                // Only the message label is repainted, not the whole form.
                lblMessage.Refresh();
            }
        }
        #endregion

        public frmStartWait()
        {
            InitializeComponent();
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
            this.lblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("MS UI Gothic", 18F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblTitle.ForeColor = System.Drawing.Color.White;
            this.lblTitle.Location = new System.Drawing.Point(12, 30);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(436, 32);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "ワイヤレスウォッチャ";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMessage
            // 
            this.lblMessage.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMessage.ForeColor = System.Drawing.Color.White;
            this.lblMessage.Location = new System.Drawing.Point(12, 84);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(436, 24);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "アプリケーションソフトを起動しています";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmStartWait
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.CornflowerBlue;
            this.ClientSize = new System.Drawing.Size(460, 140);
            this.ControlBox = false;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.lblTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmStartWait";
            this.p_IsClose = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "";
            this.ResumeLayout(false);

        }
    }
}
