namespace AnalysisMD.uc
{
    partial class ucPeriod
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
            this.gpStart = new System.Windows.Forms.GroupBox();
            this.dtStart = new System.Windows.Forms.DateTimePicker();
            this.ucStartTime = new AnalysisMD.uc.ucTime();
            this.gpEnd = new System.Windows.Forms.GroupBox();
            this.dtEnd = new System.Windows.Forms.DateTimePicker();
            this.ucEndTime = new AnalysisMD.uc.ucTime();
            this.gpStart.SuspendLayout();
            this.gpEnd.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpStart
            // 
            this.gpStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpStart.Controls.Add(this.dtStart);
            this.gpStart.Controls.Add(this.ucStartTime);
            this.gpStart.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.gpStart.Location = new System.Drawing.Point(3, 3);
            this.gpStart.Name = "gpStart";
            this.gpStart.Size = new System.Drawing.Size(248, 92);
            this.gpStart.TabIndex = 0;
            this.gpStart.TabStop = false;
            this.gpStart.Text = "開始日時";
            // 
            // dtStart
            // 
            this.dtStart.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.dtStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtStart.Location = new System.Drawing.Point(12, 22);
            this.dtStart.Name = "dtStart";
            this.dtStart.Size = new System.Drawing.Size(150, 23);
            this.dtStart.TabIndex = 0;
            // 
            // ucStartTime
            // 
            this.ucStartTime.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.ucStartTime.Location = new System.Drawing.Point(3, 52);
            this.ucStartTime.Name = "ucStartTime";
            this.ucStartTime.Size = new System.Drawing.Size(163, 31);
            this.ucStartTime.TabIndex = 1;
            // 
            // gpEnd
            // 
            this.gpEnd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gpEnd.Controls.Add(this.dtEnd);
            this.gpEnd.Controls.Add(this.ucEndTime);
            this.gpEnd.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.gpEnd.Location = new System.Drawing.Point(3, 101);
            this.gpEnd.Name = "gpEnd";
            this.gpEnd.Size = new System.Drawing.Size(248, 92);
            this.gpEnd.TabIndex = 1;
            this.gpEnd.TabStop = false;
            this.gpEnd.Text = "終了日時";
            // 
            // dtEnd
            // 
            this.dtEnd.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.dtEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtEnd.Location = new System.Drawing.Point(12, 22);
            this.dtEnd.Name = "dtEnd";
            this.dtEnd.Size = new System.Drawing.Size(150, 23);
            this.dtEnd.TabIndex = 0;
            // 
            // ucEndTime
            // 
            this.ucEndTime.Font = new System.Drawing.Font("MS UI Gothic", 9F);
            this.ucEndTime.Location = new System.Drawing.Point(3, 52);
            this.ucEndTime.Name = "ucEndTime";
            this.ucEndTime.Size = new System.Drawing.Size(163, 31);
            this.ucEndTime.TabIndex = 1;
            // 
            // ucPeriod
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.gpEnd);
            this.Controls.Add(this.gpStart);
            this.Name = "ucPeriod";
            this.Size = new System.Drawing.Size(254, 198);
            this.gpStart.ResumeLayout(false);
            this.gpEnd.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        public System.Windows.Forms.GroupBox gpStart;
        public System.Windows.Forms.DateTimePicker dtStart;
        public AnalysisMD.uc.ucTime ucStartTime;
        public System.Windows.Forms.GroupBox gpEnd;
        public System.Windows.Forms.DateTimePicker dtEnd;
        public AnalysisMD.uc.ucTime ucEndTime;
    }
}
