/*
 * Holds three masked password boxes for the current password, the new password and its
 * confirmation. Each box has IME input disabled, a MaxLength of 16 and pMaxByteLength of 16. The
 * boxes and labels are public, so the hosting form reads and checks them directly.
 */
namespace AnalysisMD.uc
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ucPassward : UserControl
    {
        public ExTextBox txtPassward;
        public ExTextBox txtChkPassward;
        public ExTextBox txtNewPassward;
        public Label lblPassward2;
        public Label lblPassward1;
        public Label lblPassward;

        private void ucPassward_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lblPassward2 = new Label();
            this.lblPassward1 = new Label();
            this.lblPassward = new Label();
            this.txtPassward = new ExTextBox();
            this.txtChkPassward = new ExTextBox();
            this.txtNewPassward = new ExTextBox();
            base.SuspendLayout();
            this.lblPassward2.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.lblPassward2.Location = new Point(3, 0x59);
            this.lblPassward2.Name = "lblPassward2";
            this.lblPassward2.Size = new Size(0xa5, 20);
            this.lblPassward2.TabIndex = 0x17;
            this.lblPassward2.Text = "新しいパスワードの確認";
            this.lblPassward2.TextAlign = ContentAlignment.MiddleRight;
            this.lblPassward1.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.lblPassward1.Location = new Point(0x2f, 50);
            this.lblPassward1.Name = "lblPassward1";
            this.lblPassward1.Size = new Size(0x79, 20);
            this.lblPassward1.TabIndex = 0x15;
            this.lblPassward1.Text = "新しいパスワード";
            this.lblPassward1.TextAlign = ContentAlignment.MiddleRight;
            this.lblPassward.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.lblPassward.Location = new Point(0x2f, 15);
            this.lblPassward.Name = "lblPassward";
            this.lblPassward.Size = new Size(0x79, 20);
            this.lblPassward.TabIndex = 20;
            this.lblPassward.Text = "現在のパスワード";
            this.lblPassward.TextAlign = ContentAlignment.MiddleRight;
            this.txtPassward.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.txtPassward.ImeMode = ImeMode.Disable;
            this.txtPassward.Location = new Point(0xae, 15);
            this.txtPassward.MaxLength = 0x10;
            this.txtPassward.Name = "txtPassward";
            this.txtPassward.PasswordChar = '*';
            this.txtPassward.pIsSpace = false;
            this.txtPassward.pMaxByteLength = 0x10;
            this.txtPassward.Size = new Size(0xf7, 20);
            this.txtPassward.TabIndex = 1;
            this.txtChkPassward.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.txtChkPassward.ImeMode = ImeMode.Disable;
            this.txtChkPassward.Location = new Point(0xae, 0x56);
            this.txtChkPassward.MaxLength = 0x10;
            this.txtChkPassward.Name = "txtChkPassward";
            this.txtChkPassward.PasswordChar = '*';
            this.txtChkPassward.pIsSpace = false;
            this.txtChkPassward.pMaxByteLength = 0x10;
            this.txtChkPassward.Size = new Size(0xf7, 20);
            this.txtChkPassward.TabIndex = 3;
            this.txtNewPassward.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.txtNewPassward.ImeMode = ImeMode.Disable;
            this.txtNewPassward.Location = new Point(0xae, 0x31);
            this.txtNewPassward.MaxLength = 0x10;
            this.txtNewPassward.Name = "txtNewPassward";
            this.txtNewPassward.PasswordChar = '*';
            this.txtNewPassward.pIsSpace = false;
            this.txtNewPassward.pMaxByteLength = 0x10;
            this.txtNewPassward.Size = new Size(0xf7, 20);
            this.txtNewPassward.TabIndex = 2;
            base.AutoScaleDimensions = new SizeF(6F, 12F);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.txtPassward);
            base.Controls.Add(this.lblPassward2);
            base.Controls.Add(this.txtChkPassward);
            base.Controls.Add(this.lblPassward1);
            base.Controls.Add(this.lblPassward);
            base.Controls.Add(this.txtNewPassward);
            base.Name = "ucPassward";
            base.Size = new Size(0x1b1, 0x79);
            base.Load += new EventHandler(this.ucPassward_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        public ucPassward() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Empties all three boxes in one call. Nothing inside the control resets them on its own.
        /// </summary>
        public void ClearText() {
            this.txtPassward.Clear();
            this.txtNewPassward.Clear();
            this.txtChkPassward.Clear();
        }

        private IContainer components;
    }
}
