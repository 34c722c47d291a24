/*
 * A user control with a message label and four radio buttons for choosing a user's permission
 * level, from administrator down to level 1. It holds no selection logic: the buttons are public
 * fields, so the hosting form reads and sets their Checked state. Because all four share this
 * control as parent, checking one clears the others. Administrator is the button checked when the
 * control is created.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AnalysisMD.uc
{
    /// <summary>
    /// 概  要: 権限設定
    /// </summary>
    public class ucAuth : UserControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// 管理者
        /// </summary>
        public System.Windows.Forms.RadioButton rdoAdmin;
        /// <summary>
        /// ユーザーレベル3
        /// </summary>
        public System.Windows.Forms.RadioButton rdoLevel3;
        /// <summary>
        /// ユーザーレベル2
        /// </summary>
        public System.Windows.Forms.RadioButton rdoLevel2;
        /// <summary>
        /// ユーザーレベル1
        /// </summary>
        public System.Windows.Forms.RadioButton rdoLevel1;
        /// <summary>
        /// メッセージ
        /// </summary>
        public System.Windows.Forms.Label lblMessage;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// initialize component
        /// </summary>
        /// <param></param>
        /// <returns></returns>
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.rdoAdmin = new System.Windows.Forms.RadioButton();
            this.rdoLevel1 = new System.Windows.Forms.RadioButton();
            this.rdoLevel3 = new System.Windows.Forms.RadioButton();
            this.rdoLevel2 = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            //
            // lblMessage
            //
            this.lblMessage.AutoSize = true;
            this.lblMessage.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblMessage.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblMessage.Location = new System.Drawing.Point(13, 6);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(413, 39);
            this.lblMessage.TabIndex = 42;
            this.lblMessage.Text = "このユーザーの種類を変更する前に、\r\n別のユーザーに管理者権限を割り当ててください。\r\n少なくとも１人のユーザーが管理者権限を持つことが必要です。";
            //
            // rdoAdmin
            //
            this.rdoAdmin.AutoSize = true;
            this.rdoAdmin.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.rdoAdmin.Checked = true;
            this.rdoAdmin.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoAdmin.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoAdmin.Location = new System.Drawing.Point(22, 51);
            this.rdoAdmin.Name = "rdoAdmin";
            this.rdoAdmin.Size = new System.Drawing.Size(291, 43);
            this.rdoAdmin.TabIndex = 41;
            this.rdoAdmin.TabStop = true;
            this.rdoAdmin.Text = "管理者\r\n完全なアクセス件を持ち、\r\n必要な変更をすべて行うことができます。";
            this.rdoAdmin.UseVisualStyleBackColor = true;
            //
            // rdoLevel1
            //
            this.rdoLevel1.AutoSize = true;
            this.rdoLevel1.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.rdoLevel1.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoLevel1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoLevel1.Location = new System.Drawing.Point(22, 203);
            this.rdoLevel1.Name = "rdoLevel1";
            this.rdoLevel1.Size = new System.Drawing.Size(277, 30);
            this.rdoLevel1.TabIndex = 40;
            this.rdoLevel1.Text = "ユーザーレベル1\r\nデータの閲覧のみ行うことができます。";
            this.rdoLevel1.UseVisualStyleBackColor = true;
            //
            // rdoLevel3
            //
            this.rdoLevel3.AutoSize = true;
            this.rdoLevel3.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.rdoLevel3.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoLevel3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoLevel3.Location = new System.Drawing.Point(21, 101);
            this.rdoLevel3.Name = "rdoLevel3";
            this.rdoLevel3.Size = new System.Drawing.Size(277, 43);
            this.rdoLevel3.TabIndex = 45;
            this.rdoLevel3.Text = "ユーザーレベル3\r\nデータの出力、閲覧と\r\n警報の設定変更を行うことができます。";
            this.rdoLevel3.UseVisualStyleBackColor = true;
            //
            // rdoLevel2
            //
            this.rdoLevel2.AutoSize = true;
            this.rdoLevel2.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.rdoLevel2.Font = new System.Drawing.Font("ＭＳ ゴシック", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoLevel2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.rdoLevel2.Location = new System.Drawing.Point(22, 152);
            this.rdoLevel2.Name = "rdoLevel2";
            this.rdoLevel2.Size = new System.Drawing.Size(165, 43);
            this.rdoLevel2.TabIndex = 47;
            this.rdoLevel2.Text = "ユーザーレベル2\r\nデータの出力、閲覧を\r\n行うことができます。";
            this.rdoLevel2.UseVisualStyleBackColor = true;
            //
            // ucAuth
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rdoAdmin);
            this.Controls.Add(this.rdoLevel1);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.rdoLevel2);
            this.Controls.Add(this.rdoLevel3);
            this.Name = "ucAuth";
            this.Size = new System.Drawing.Size(431, 244);
            this.Load += new System.EventHandler(this.ucAuth_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// ucAuth Constructor.
        /// </summary>
        /// <param></param>
        /// <returns>none</returns>
        public ucAuth()
        {
            // Builds the child controls; the public radio button fields are null until this runs.
            InitializeComponent();
        }

        /// <summary>
        /// label1_Click
        /// </summary>
        /// <param></param>
        /// <returns></returns>
        private void label1_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// form load
        /// </summary>
        /// <param></param>
        /// <returns></returns>
        private void ucAuth_Load(object sender, EventArgs e)
        {

        }
    }
}
