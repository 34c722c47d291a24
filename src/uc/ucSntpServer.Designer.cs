namespace AnalysisMD.uc
{
    partial class ucSntpServer
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true。それ以外の場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.cmbSntpSecondary = new AnalysisMD.ctl.ExComboBox();
            this.cmbSntpPrimary = new AnalysisMD.ctl.ExComboBox();
            this.label41 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // cmbSntpSecondary
            // 
            this.cmbSntpSecondary.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmbSntpSecondary.FormattingEnabled = true;
            this.cmbSntpSecondary.Location = new System.Drawing.Point(220, 39);
            this.cmbSntpSecondary.Name = "cmbSntpSecondary";
            this.cmbSntpSecondary.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbSntpSecondary.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbSntpSecondary.pCheckValue = null;
            this.cmbSntpSecondary.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbSntpSecondary.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbSntpSecondary.Size = new System.Drawing.Size(156, 24);
            this.cmbSntpSecondary.TabIndex = 21;
            // 
            // cmbSntpPrimary
            // 
            this.cmbSntpPrimary.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmbSntpPrimary.FormattingEnabled = true;
            this.cmbSntpPrimary.Location = new System.Drawing.Point(220, 3);
            this.cmbSntpPrimary.Name = "cmbSntpPrimary";
            this.cmbSntpPrimary.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbSntpPrimary.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbSntpPrimary.pCheckValue = null;
            this.cmbSntpPrimary.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbSntpPrimary.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbSntpPrimary.Size = new System.Drawing.Size(156, 24);
            this.cmbSntpPrimary.TabIndex = 20;
            // 
            // label41
            // 
            this.label41.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label41.Location = new System.Drawing.Point(12, 39);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(202, 23);
            this.label41.TabIndex = 19;
            this.label41.Text = "SNTPサーバー(代替)";
            this.label41.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label42
            // 
            this.label42.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label42.Location = new System.Drawing.Point(9, 4);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(205, 23);
            this.label42.TabIndex = 18;
            this.label42.Text = "SNTPサーバー(優先)";
            this.label42.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ucSntpServer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cmbSntpSecondary);
            this.Controls.Add(this.cmbSntpPrimary);
            this.Controls.Add(this.label41);
            this.Controls.Add(this.label42);
            this.Name = "ucSntpServer";
            this.Size = new System.Drawing.Size(385, 68);
            this.Load += new System.EventHandler(this.ucSntpServer_Load);
            this.ResumeLayout(false);

        }

        #endregion

        public AnalysisMD.ctl.ExComboBox cmbSntpPrimary;
        public System.Windows.Forms.Label label42;
        public AnalysisMD.ctl.ExComboBox cmbSntpSecondary;
        public System.Windows.Forms.Label label41;
    }
}
