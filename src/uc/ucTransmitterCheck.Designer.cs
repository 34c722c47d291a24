namespace AnalysisMD.uc
{
    partial class ucTransmitterCheck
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
            this.cmbGroup = new AnalysisMD.ctl.ExComboBox();
            this.chkGroupTransmitter = new System.Windows.Forms.CheckBox();
            this.chkAllTransmitter = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // cmbGroup
            // 
            this.cmbGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbGroup.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmbGroup.FormattingEnabled = true;
            this.cmbGroup.Location = new System.Drawing.Point(26, 30);
            this.cmbGroup.Name = "cmbGroup";
            this.cmbGroup.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbGroup.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbGroup.pCheckValue = null;
            this.cmbGroup.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbGroup.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbGroup.Size = new System.Drawing.Size(172, 24);
            this.cmbGroup.TabIndex = 139;
            // 
            // chkGroupTransmitter
            // 
            this.chkGroupTransmitter.AutoSize = true;
            this.chkGroupTransmitter.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkGroupTransmitter.Location = new System.Drawing.Point(5, 35);
            this.chkGroupTransmitter.Name = "chkGroupTransmitter";
            this.chkGroupTransmitter.Size = new System.Drawing.Size(15, 14);
            this.chkGroupTransmitter.TabIndex = 138;
            this.chkGroupTransmitter.UseVisualStyleBackColor = true;
            // 
            // chkAllTransmitter
            // 
            this.chkAllTransmitter.AutoSize = true;
            this.chkAllTransmitter.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkAllTransmitter.Location = new System.Drawing.Point(5, 4);
            this.chkAllTransmitter.Name = "chkAllTransmitter";
            this.chkAllTransmitter.Size = new System.Drawing.Size(91, 20);
            this.chkAllTransmitter.TabIndex = 137;
            this.chkAllTransmitter.Text = "全送信器";
            this.chkAllTransmitter.UseVisualStyleBackColor = true;
            // 
            // ucTransmitterCheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbGroup);
            this.Controls.Add(this.chkGroupTransmitter);
            this.Controls.Add(this.chkAllTransmitter);
            this.Name = "ucTransmitterCheck";
            this.Size = new System.Drawing.Size(203, 59);
            this.Load += new System.EventHandler(this.ucTransmitterCheck_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public AnalysisMD.ctl.ExComboBox cmbGroup;
        public System.Windows.Forms.CheckBox chkGroupTransmitter;
        public System.Windows.Forms.CheckBox chkAllTransmitter;
    }
}
