namespace AnalysisMD.uc
{
    partial class ucClockSetup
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
            this.rdoSync = new System.Windows.Forms.RadioButton();
            this.rdoNotSync = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // rdoSync
            // 
            this.rdoSync.AutoSize = true;
            this.rdoSync.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.rdoSync.Location = new System.Drawing.Point(10, 8);
            this.rdoSync.Name = "rdoSync";
            this.rdoSync.Size = new System.Drawing.Size(153, 20);
            this.rdoSync.TabIndex = 0;
            this.rdoSync.Text = "時刻同期を行う";
            this.rdoSync.UseVisualStyleBackColor = true;
            // 
            // rdoNotSync
            // 
            this.rdoNotSync.AutoSize = true;
            this.rdoNotSync.Checked = true;
            this.rdoNotSync.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.rdoNotSync.Location = new System.Drawing.Point(10, 36);
            this.rdoNotSync.Name = "rdoNotSync";
            this.rdoNotSync.Size = new System.Drawing.Size(169, 20);
            this.rdoNotSync.TabIndex = 1;
            this.rdoNotSync.TabStop = true;
            this.rdoNotSync.Text = "時刻同期を行わない";
            this.rdoNotSync.UseVisualStyleBackColor = true;
            // 
            // ucClockSetup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.rdoNotSync);
            this.Controls.Add(this.rdoSync);
            this.Name = "ucClockSetup";
            this.Size = new System.Drawing.Size(245, 65);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.RadioButton rdoSync;
        public System.Windows.Forms.RadioButton rdoNotSync;
    }
}
