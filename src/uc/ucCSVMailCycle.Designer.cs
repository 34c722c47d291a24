namespace AnalysisMD.uc
{
    partial class ucCSVMailCycle
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.rdoTime = new System.Windows.Forms.RadioButton();
            this.cmbTime = new AnalysisMD.ctl.ExComboBox();
            this.rdoDay = new System.Windows.Forms.RadioButton();
            this.cmbHour = new AnalysisMD.ctl.ExComboBox();
            this.lblHour = new System.Windows.Forms.Label();
            this.cmbMin = new AnalysisMD.ctl.ExComboBox();
            this.lblMin = new System.Windows.Forms.Label();
            this.rdoNone = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // rdoTime
            // 
            this.rdoTime.AutoSize = true;
            this.rdoTime.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.rdoTime.Location = new System.Drawing.Point(3, 6);
            this.rdoTime.Name = "rdoTime";
            this.rdoTime.Size = new System.Drawing.Size(89, 20);
            this.rdoTime.TabIndex = 0;
            this.rdoTime.Text = "送信周期";
            this.rdoTime.UseVisualStyleBackColor = true;
            this.rdoTime.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // cmbTime
            // 
            this.cmbTime.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.cmbTime.FormattingEnabled = true;
            this.cmbTime.Location = new System.Drawing.Point(100, 3);
            this.cmbTime.Name = "cmbTime";
            this.cmbTime.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbTime.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbTime.pCheckValue = null;
            this.cmbTime.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbTime.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbTime.pMaxByteLength = 8;
            this.cmbTime.Size = new System.Drawing.Size(90, 24);
            this.cmbTime.TabIndex = 1;
            this.cmbTime.Enter += new System.EventHandler(this.cmbTime_Enter);
            this.cmbTime.Leave += new System.EventHandler(this.cmbTime_Leave);
            // 
            // rdoDay
            // 
            this.rdoDay.AutoSize = true;
            this.rdoDay.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.rdoDay.Location = new System.Drawing.Point(3, 38);
            this.rdoDay.Name = "rdoDay";
            this.rdoDay.Size = new System.Drawing.Size(52, 20);
            this.rdoDay.TabIndex = 2;
            this.rdoDay.Text = "1日";
            this.rdoDay.UseVisualStyleBackColor = true;
            this.rdoDay.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // cmbHour
            // 
            this.cmbHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHour.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.cmbHour.FormattingEnabled = true;
            this.cmbHour.Location = new System.Drawing.Point(100, 35);
            this.cmbHour.Name = "cmbHour";
            this.cmbHour.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbHour.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbHour.pCheckValue = null;
            this.cmbHour.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbHour.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbHour.Size = new System.Drawing.Size(42, 24);
            this.cmbHour.TabIndex = 3;
            // 
            // lblHour
            // 
            this.lblHour.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblHour.Location = new System.Drawing.Point(144, 38);
            this.lblHour.Name = "lblHour";
            this.lblHour.Size = new System.Drawing.Size(23, 19);
            this.lblHour.TabIndex = 4;
            this.lblHour.Text = "時";
            this.lblHour.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbMin
            // 
            this.cmbMin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMin.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.cmbMin.FormattingEnabled = true;
            this.cmbMin.Location = new System.Drawing.Point(172, 35);
            this.cmbMin.Name = "cmbMin";
            this.cmbMin.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbMin.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbMin.pCheckValue = null;
            this.cmbMin.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbMin.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbMin.Size = new System.Drawing.Size(42, 24);
            this.cmbMin.TabIndex = 5;
            // 
            // lblMin
            // 
            this.lblMin.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblMin.Location = new System.Drawing.Point(216, 38);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(23, 19);
            this.lblMin.TabIndex = 6;
            this.lblMin.Text = "分";
            this.lblMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rdoNone
            // 
            this.rdoNone.AutoSize = true;
            this.rdoNone.Checked = true;
            this.rdoNone.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.rdoNone.Location = new System.Drawing.Point(3, 70);
            this.rdoNone.Name = "rdoNone";
            this.rdoNone.Size = new System.Drawing.Size(89, 20);
            this.rdoNone.TabIndex = 7;
            this.rdoNone.TabStop = true;
            this.rdoNone.Text = "送信しない";
            this.rdoNone.UseVisualStyleBackColor = true;
            this.rdoNone.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // ucCSVMailCycle
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.rdoNone);
            this.Controls.Add(this.lblMin);
            this.Controls.Add(this.cmbMin);
            this.Controls.Add(this.lblHour);
            this.Controls.Add(this.cmbHour);
            this.Controls.Add(this.rdoDay);
            this.Controls.Add(this.cmbTime);
            this.Controls.Add(this.rdoTime);
            this.Name = "ucCSVMailCycle";
            this.Size = new System.Drawing.Size(301, 114);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.RadioButton rdoTime;
        public AnalysisMD.ctl.ExComboBox cmbTime;
        public System.Windows.Forms.RadioButton rdoDay;
        public AnalysisMD.ctl.ExComboBox cmbHour;
        private System.Windows.Forms.Label lblHour;
        public AnalysisMD.ctl.ExComboBox cmbMin;
        private System.Windows.Forms.Label lblMin;
        public System.Windows.Forms.RadioButton rdoNone;
    }
}
