/*
 * Provides one row of send-address settings: an enable check box, an address box of up to 256
 * characters, and check boxes for groups 1–6 plus the data-loss option. Whenever chkEnable is
 * unchecked, every other control is disabled. That rule is applied in both Load and
 * CheckedChanged.
 */
namespace AnalysisMD
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class ucSendAddress : UserControl
    {
        public ucSendAddress()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// chkEnable starts unchecked and no CheckedChanged fires for that initial state. Without
        /// this step, the address box and group check boxes would start enabled.
        /// </summary>
        private void ucSendAddress_Load(object sender, EventArgs e)
        {
            this.txtaddress.Enabled = this.chkEnable.Checked;
            this.chkGroup1.Enabled = this.chkEnable.Checked;
            this.chkGroup2.Enabled = this.chkEnable.Checked;
            this.chkGroup3.Enabled = this.chkEnable.Checked;
            this.chkGroup4.Enabled = this.chkEnable.Checked;
            this.chkGroup5.Enabled = this.chkEnable.Checked;
            this.chkGroup6.Enabled = this.chkEnable.Checked;
            this.chkLossLogData.Enabled = this.chkEnable.Checked;
        }

        public CheckBox chkGroup6;
        public CheckBox chkGroup5;
        public CheckBox chkGroup4;
        public CheckBox chkGroup3;
        public CheckBox chkGroup2;
        public CheckBox chkGroup1;
        public ExTextBox txtaddress;
        public CheckBox chkLossLogData;
        public CheckBox chkEnable;

        /// <summary>
        /// This list must stay in step with Load. A control added to one but not the other gets an
        /// enabled state that depends on the path taken. Disabling keeps each box's Checked value
        /// and the address text; it only blocks editing.
        /// </summary>
        private void chkEnable_CheckedChanged(object sender, EventArgs e)
        {
            this.txtaddress.Enabled = this.chkEnable.Checked;
            this.chkGroup1.Enabled = this.chkEnable.Checked;
            this.chkGroup2.Enabled = this.chkEnable.Checked;
            this.chkGroup3.Enabled = this.chkEnable.Checked;
            this.chkGroup4.Enabled = this.chkEnable.Checked;
            this.chkGroup5.Enabled = this.chkEnable.Checked;
            this.chkGroup6.Enabled = this.chkEnable.Checked;
            this.chkLossLogData.Enabled = this.chkEnable.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.chkGroup6 = new System.Windows.Forms.CheckBox();
            this.chkGroup5 = new System.Windows.Forms.CheckBox();
            this.chkGroup4 = new System.Windows.Forms.CheckBox();
            this.chkGroup3 = new System.Windows.Forms.CheckBox();
            this.chkGroup2 = new System.Windows.Forms.CheckBox();
            this.chkGroup1 = new System.Windows.Forms.CheckBox();
            this.chkLossLogData = new System.Windows.Forms.CheckBox();
            this.chkEnable = new System.Windows.Forms.CheckBox();
            this.txtaddress = new AnalysisMD.ExTextBox();
            base.SuspendLayout();
            this.chkGroup6.AutoSize = true;
            this.chkGroup6.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.chkGroup6.Location = new Point(390, 0x3f);
            this.chkGroup6.Name = "chkGroup6";
            this.chkGroup6.Size = new Size(0x4b, 0x11);
            this.chkGroup6.TabIndex = 40;
            this.chkGroup6.Text = "グループ6";
            this.chkGroup6.UseVisualStyleBackColor = true;
            this.chkGroup5.AutoSize = true;
            this.chkGroup5.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.chkGroup5.Location = new Point(0xce, 0x3f);
            this.chkGroup5.Name = "chkGroup5";
            this.chkGroup5.Size = new Size(0x4b, 0x11);
            this.chkGroup5.TabIndex = 0x27;
            this.chkGroup5.Text = "グループ5";
            this.chkGroup5.UseVisualStyleBackColor = true;
            this.chkGroup4.AutoSize = true;
            this.chkGroup4.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.chkGroup4.Location = new Point(0x16, 0x3f);
            this.chkGroup4.Name = "chkGroup4";
            this.chkGroup4.Size = new Size(0x4b, 0x11);
            this.chkGroup4.TabIndex = 0x26;
            this.chkGroup4.Text = "グループ4";
            this.chkGroup4.UseVisualStyleBackColor = true;
            this.chkGroup3.AutoSize = true;
            this.chkGroup3.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.chkGroup3.Location = new Point(390, 0x23);
            this.chkGroup3.Name = "chkGroup3";
            this.chkGroup3.Size = new Size(0x4b, 0x11);
            this.chkGroup3.TabIndex = 0x25;
            this.chkGroup3.Text = "グループ3";
            this.chkGroup3.UseVisualStyleBackColor = true;
            this.chkGroup2.AutoSize = true;
            this.chkGroup2.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.chkGroup2.Location = new Point(0xce, 0x23);
            this.chkGroup2.Name = "chkGroup2";
            this.chkGroup2.Size = new Size(0x4b, 0x11);
            this.chkGroup2.TabIndex = 0x24;
            this.chkGroup2.Text = "グループ2";
            this.chkGroup2.UseVisualStyleBackColor = true;
            this.chkGroup1.AutoSize = true;
            this.chkGroup1.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.chkGroup1.Location = new Point(0x16, 0x23);
            this.chkGroup1.Name = "chkGroup1";
            this.chkGroup1.Size = new Size(0x4b, 0x11);
            this.chkGroup1.TabIndex = 0x23;
            this.chkGroup1.Text = "グループ1";
            this.chkGroup1.UseVisualStyleBackColor = true;
            this.chkLossLogData.AutoSize = true;
            this.chkLossLogData.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.chkLossLogData.Location = new Point(0x23f, 0x23);
            this.chkLossLogData.Name = "chkLossLogData";
            this.chkLossLogData.Size = new Size(0x7a, 0x11);
            this.chkLossLogData.TabIndex = 0x29;
            this.chkLossLogData.Text = "収録データ欠損時";
            this.chkLossLogData.UseVisualStyleBackColor = true;
            this.chkEnable.AutoSize = true;
            this.chkEnable.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.chkEnable.Location = new Point(15, 9);
            this.chkEnable.Name = "chkEnable";
            this.chkEnable.Size = new Size(15, 14);
            this.chkEnable.TabIndex = 0x2a;
            this.chkEnable.UseVisualStyleBackColor = true;
            this.chkEnable.CheckedChanged += new EventHandler(this.chkEnable_CheckedChanged);
            this.txtaddress.Font = new Font("MS UI Gothic", 12F, FontStyle.Regular, GraphicsUnit.Point, 0x80);
            this.txtaddress.Location = new Point(40, 4);
            this.txtaddress.MaxLength = 0x100;
            this.txtaddress.Name = "txtaddress";
            this.txtaddress.pIsPaste = true;
            this.txtaddress.pMaxByteLength = 0x100;
            this.txtaddress.Size = new Size(0x21d, 0x17);
            this.txtaddress.TabIndex = 0x22;
            base.AutoScaleDimensions = new SizeF(6F, 12F);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.chkEnable);
            base.Controls.Add(this.chkLossLogData);
            base.Controls.Add(this.chkGroup6);
            base.Controls.Add(this.chkGroup5);
            base.Controls.Add(this.chkGroup4);
            base.Controls.Add(this.chkGroup3);
            base.Controls.Add(this.chkGroup2);
            base.Controls.Add(this.chkGroup1);
            base.Controls.Add(this.txtaddress);
            base.Name = "ucSendAddress";
            base.Size = new Size(720, 0x54);
            base.Load += new EventHandler(this.ucSendAddress_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private IContainer components;
    }
}
