namespace AnalysisMD.uc
{
    partial class ucUsb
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
            this.rdoAuto = new System.Windows.Forms.RadioButton();
            this.rdoManual = new System.Windows.Forms.RadioButton();
            this.lblComPort = new System.Windows.Forms.Label();
            this.cmbComPort = new AnalysisMD.ctl.ExComboBox();
            this.lblBaudRate = new System.Windows.Forms.Label();
            this.cmbBaudRate = new AnalysisMD.ctl.ExComboBox();
            this.SuspendLayout();
            // 
            // rdoAuto
            // 
            this.rdoAuto.AutoSize = true;
            this.rdoAuto.Checked = true;
            this.rdoAuto.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.rdoAuto.Location = new System.Drawing.Point(10, 8);
            this.rdoAuto.Name = "rdoAuto";
            this.rdoAuto.Size = new System.Drawing.Size(89, 20);
            this.rdoAuto.TabIndex = 0;
            this.rdoAuto.TabStop = true;
            this.rdoAuto.Text = "自動設定";
            this.rdoAuto.UseVisualStyleBackColor = true;
            this.rdoAuto.CheckedChanged += new System.EventHandler(this.rdoAuto_CheckedChanged);
            // 
            // rdoManual
            // 
            this.rdoManual.AutoSize = true;
            this.rdoManual.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.rdoManual.Location = new System.Drawing.Point(10, 38);
            this.rdoManual.Name = "rdoManual";
            this.rdoManual.Size = new System.Drawing.Size(89, 20);
            this.rdoManual.TabIndex = 1;
            this.rdoManual.Text = "手動設定";
            this.rdoManual.UseVisualStyleBackColor = true;
            this.rdoManual.CheckedChanged += new System.EventHandler(this.rdoManual_CheckedChanged);
            // 
            // lblComPort
            // 
            this.lblComPort.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblComPort.Location = new System.Drawing.Point(28, 72);
            this.lblComPort.Name = "lblComPort";
            this.lblComPort.Size = new System.Drawing.Size(80, 20);
            this.lblComPort.TabIndex = 2;
            this.lblComPort.Text = "ポート";
            this.lblComPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbComPort
            // 
            this.cmbComPort.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.cmbComPort.FormattingEnabled = true;
            this.cmbComPort.Location = new System.Drawing.Point(112, 70);
            this.cmbComPort.Name = "cmbComPort";
            this.cmbComPort.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbComPort.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbComPort.pCheckValue = null;
            this.cmbComPort.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbComPort.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbComPort.pMaxByteLength = 64;
            this.cmbComPort.Size = new System.Drawing.Size(130, 24);
            this.cmbComPort.TabIndex = 3;
            // 
            // lblBaudRate
            // 
            this.lblBaudRate.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblBaudRate.Location = new System.Drawing.Point(28, 112);
            this.lblBaudRate.Name = "lblBaudRate";
            this.lblBaudRate.Size = new System.Drawing.Size(80, 20);
            this.lblBaudRate.TabIndex = 4;
            this.lblBaudRate.Text = "通信速度";
            this.lblBaudRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbBaudRate
            // 
            this.cmbBaudRate.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.cmbBaudRate.FormattingEnabled = true;
            this.cmbBaudRate.Location = new System.Drawing.Point(112, 110);
            this.cmbBaudRate.Name = "cmbBaudRate";
            this.cmbBaudRate.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbBaudRate.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbBaudRate.pCheckValue = null;
            this.cmbBaudRate.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbBaudRate.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbBaudRate.pNumMode = true;
            this.cmbBaudRate.pMaxByteLength = 7;
            this.cmbBaudRate.Size = new System.Drawing.Size(130, 24);
            this.cmbBaudRate.TabIndex = 5;
            this.cmbBaudRate.Enter += new System.EventHandler(this.cmbBaudRate_Enter);
            this.cmbBaudRate.Leave += new System.EventHandler(this.cmbBaudRate_Leave);
            // 
            // ucUsb
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.cmbBaudRate);
            this.Controls.Add(this.lblBaudRate);
            this.Controls.Add(this.cmbComPort);
            this.Controls.Add(this.lblComPort);
            this.Controls.Add(this.rdoManual);
            this.Controls.Add(this.rdoAuto);
            this.Name = "ucUsb";
            this.Size = new System.Drawing.Size(256, 156);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.RadioButton rdoAuto;
        public System.Windows.Forms.RadioButton rdoManual;
        private System.Windows.Forms.Label lblComPort;
        public AnalysisMD.ctl.ExComboBox cmbComPort;
        private System.Windows.Forms.Label lblBaudRate;
        public AnalysisMD.ctl.ExComboBox cmbBaudRate;
    }
}
