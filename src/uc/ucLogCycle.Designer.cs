namespace AnalysisMD.uc
{
    partial class ucLogCycle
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
            this.rdo3Hour = new System.Windows.Forms.RadioButton();
            this.rdoDay = new System.Windows.Forms.RadioButton();
            this.rdoMonth = new System.Windows.Forms.RadioButton();
            this.rdoNone = new System.Windows.Forms.RadioButton();
            this.cmbDay = new AnalysisMD.ctl.ExComboBox();
            this.lblDay = new System.Windows.Forms.Label();
            this.cmbHour = new AnalysisMD.ctl.ExComboBox();
            this.lblHour = new System.Windows.Forms.Label();
            this.cmbMin = new AnalysisMD.ctl.ExComboBox();
            this.lblMin = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // rdo3Hour
            // 
            this.rdo3Hour.AutoSize = true;
            this.rdo3Hour.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.rdo3Hour.Location = new System.Drawing.Point(0, 5);
            this.rdo3Hour.Name = "rdo3Hour";
            this.rdo3Hour.Size = new System.Drawing.Size(68, 20);
            this.rdo3Hour.TabIndex = 0;
            this.rdo3Hour.Text = "3時間";
            this.rdo3Hour.UseVisualStyleBackColor = true;
            this.rdo3Hour.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // rdoDay
            // 
            this.rdoDay.AutoSize = true;
            this.rdoDay.Checked = true;
            this.rdoDay.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.rdoDay.Location = new System.Drawing.Point(62, 5);
            this.rdoDay.Name = "rdoDay";
            this.rdoDay.Size = new System.Drawing.Size(52, 20);
            this.rdoDay.TabIndex = 1;
            this.rdoDay.TabStop = true;
            this.rdoDay.Text = "1日";
            this.rdoDay.UseVisualStyleBackColor = true;
            this.rdoDay.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // rdoMonth
            // 
            this.rdoMonth.AutoSize = true;
            this.rdoMonth.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.rdoMonth.Location = new System.Drawing.Point(108, 5);
            this.rdoMonth.Name = "rdoMonth";
            this.rdoMonth.Size = new System.Drawing.Size(68, 20);
            this.rdoMonth.TabIndex = 2;
            this.rdoMonth.Text = "1ヶ月";
            this.rdoMonth.UseVisualStyleBackColor = true;
            this.rdoMonth.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // rdoNone
            // 
            this.rdoNone.AutoSize = true;
            this.rdoNone.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.rdoNone.Location = new System.Drawing.Point(170, 5);
            this.rdoNone.Name = "rdoNone";
            this.rdoNone.Size = new System.Drawing.Size(84, 20);
            this.rdoNone.TabIndex = 3;
            this.rdoNone.Text = "収集なし";
            this.rdoNone.UseVisualStyleBackColor = true;
            this.rdoNone.CheckedChanged += new System.EventHandler(this.rdo_CheckedChanged);
            // 
            // cmbDay
            // 
            this.cmbDay.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDay.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.cmbDay.FormattingEnabled = true;
            this.cmbDay.Location = new System.Drawing.Point(20, 38);
            this.cmbDay.Name = "cmbDay";
            this.cmbDay.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbDay.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbDay.pCheckValue = null;
            this.cmbDay.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbDay.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbDay.Size = new System.Drawing.Size(42, 24);
            this.cmbDay.TabIndex = 4;
            // 
            // lblDay
            // 
            this.lblDay.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblDay.Location = new System.Drawing.Point(64, 41);
            this.lblDay.Name = "lblDay";
            this.lblDay.Size = new System.Drawing.Size(23, 19);
            this.lblDay.TabIndex = 5;
            this.lblDay.Text = "日";
            this.lblDay.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbHour
            // 
            this.cmbHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHour.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.cmbHour.FormattingEnabled = true;
            this.cmbHour.Location = new System.Drawing.Point(100, 38);
            this.cmbHour.Name = "cmbHour";
            this.cmbHour.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbHour.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbHour.pCheckValue = null;
            this.cmbHour.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbHour.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbHour.Size = new System.Drawing.Size(42, 24);
            this.cmbHour.TabIndex = 6;
            // 
            // lblHour
            // 
            this.lblHour.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblHour.Location = new System.Drawing.Point(144, 41);
            this.lblHour.Name = "lblHour";
            this.lblHour.Size = new System.Drawing.Size(23, 19);
            this.lblHour.TabIndex = 7;
            this.lblHour.Text = "時";
            this.lblHour.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbMin
            // 
            this.cmbMin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMin.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.cmbMin.FormattingEnabled = true;
            this.cmbMin.Location = new System.Drawing.Point(172, 38);
            this.cmbMin.Name = "cmbMin";
            this.cmbMin.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbMin.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbMin.pCheckValue = null;
            this.cmbMin.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbMin.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbMin.Size = new System.Drawing.Size(42, 24);
            this.cmbMin.TabIndex = 8;
            // 
            // lblMin
            // 
            this.lblMin.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblMin.Location = new System.Drawing.Point(216, 41);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(23, 19);
            this.lblMin.TabIndex = 9;
            this.lblMin.Text = "分";
            this.lblMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucLogCycle
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.lblMin);
            this.Controls.Add(this.cmbMin);
            this.Controls.Add(this.lblHour);
            this.Controls.Add(this.cmbHour);
            this.Controls.Add(this.lblDay);
            this.Controls.Add(this.cmbDay);
            this.Controls.Add(this.rdoNone);
            this.Controls.Add(this.rdoMonth);
            this.Controls.Add(this.rdoDay);
            this.Controls.Add(this.rdo3Hour);
            this.Name = "ucLogCycle";
            this.Size = new System.Drawing.Size(279, 73);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.RadioButton rdo3Hour;
        public System.Windows.Forms.RadioButton rdoDay;
        public System.Windows.Forms.RadioButton rdoMonth;
        public System.Windows.Forms.RadioButton rdoNone;
        public AnalysisMD.ctl.ExComboBox cmbDay;
        private System.Windows.Forms.Label lblDay;
        public AnalysisMD.ctl.ExComboBox cmbHour;
        private System.Windows.Forms.Label lblHour;
        public AnalysisMD.ctl.ExComboBox cmbMin;
        private System.Windows.Forms.Label lblMin;
    }
}
