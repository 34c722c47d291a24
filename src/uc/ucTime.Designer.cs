namespace AnalysisMD.uc
{
    partial class ucTime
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
            this.lblMin = new System.Windows.Forms.Label();
            this.lblHour = new System.Windows.Forms.Label();
            this.cmbMin = new AnalysisMD.ctl.ExComboBox();
            this.cmbHour = new AnalysisMD.ctl.ExComboBox();
            this.SuspendLayout();
            // 
            // lblMin
            // 
            this.lblMin.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblMin.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblMin.Location = new System.Drawing.Point(131, 6);
            this.lblMin.Name = "lblMin";
            this.lblMin.Size = new System.Drawing.Size(21, 19);
            this.lblMin.TabIndex = 62;
            this.lblMin.Text = "分";
            this.lblMin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblHour
            // 
            this.lblHour.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblHour.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblHour.Location = new System.Drawing.Point(54, 7);
            this.lblHour.Name = "lblHour";
            this.lblHour.Size = new System.Drawing.Size(23, 19);
            this.lblHour.TabIndex = 60;
            this.lblHour.Text = "時";
            this.lblHour.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbMin
            // 
            this.cmbMin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMin.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.cmbMin.FormattingEnabled = true;
            this.cmbMin.Location = new System.Drawing.Point(83, 3);
            this.cmbMin.Name = "cmbMin";
            this.cmbMin.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbMin.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbMin.pCheckValue = null;
            this.cmbMin.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbMin.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbMin.Size = new System.Drawing.Size(42, 24);
            this.cmbMin.TabIndex = 61;
            this.cmbMin.SelectedIndexChanged += new System.EventHandler(this.cmbMin_SelectedIndexChanged);
            // 
            // cmbHour
            // 
            this.cmbHour.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHour.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.cmbHour.FormattingEnabled = true;
            this.cmbHour.Location = new System.Drawing.Point(9, 4);
            this.cmbHour.Name = "cmbHour";
            this.cmbHour.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbHour.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbHour.pCheckValue = null;
            this.cmbHour.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbHour.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbHour.Size = new System.Drawing.Size(42, 24);
            this.cmbHour.TabIndex = 59;
            this.cmbHour.SelectedIndexChanged += new System.EventHandler(this.cmbHour_SelectedIndexChanged);
            // 
            // ucTime
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblMin);
            this.Controls.Add(this.cmbMin);
            this.Controls.Add(this.lblHour);
            this.Controls.Add(this.cmbHour);
            this.Name = "ucTime";
            this.Size = new System.Drawing.Size(163, 31);
            this.Load += new System.EventHandler(this.ucTime_Load);
            this.ResumeLayout(false);
        }

        #endregion

        public System.Windows.Forms.Label lblMin;
        public AnalysisMD.ctl.ExComboBox cmbMin;
        public System.Windows.Forms.Label lblHour;
        public AnalysisMD.ctl.ExComboBox cmbHour;
    }
}
