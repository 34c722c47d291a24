/*
 * Shows a fixed-size settings dialog for SMTP authentication mechanisms (LOGIN, PLAIN, CRAM-MD5),
 * a wait time, a timeout and how command replies are received (all lines or one line). The
 * caller's values are held in private fields behind the public properties. The Load handler copies
 * those fields into the controls, clamping the two numbers to their spinner ranges. Only the OK
 * handler copies the controls back into the fields and sets DialogResult.OK. Cancel leaves the
 * fields exactly as the caller set them, so properties must be set before the form loads and read
 * after it returns OK.
 */
namespace AnalysisMD
{
    using AnalysisMD.ctl;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmSmtp_Auth : ChildForm
    {
        /// <summary>
        /// The controls see a new value only if it is set before Load. Reading a property returns
        /// the value last saved by OK, not what is currently shown in the dialog.
        /// </summary>
        public bool IsLogin
        {
            get
            {
                return this.m_isLogin;
            }
            set
            {
                this.m_isLogin = value;
            }
        }
        public bool IsPlain
        {
            get
            {
                return this.m_isPlain;
            }
            set
            {
                this.m_isPlain = value;
            }
        }
        public bool IsCRAMMD5
        {
            get
            {
                return this.m_isCRAMMD5;
            }
            set
            {
                this.m_isCRAMMD5 = value;
            }
        }
        public int WaitTime
        {
            get
            {
                return this.m_waittime;
            }
            set
            {
                this.m_waittime = value;
            }
        }
        public int TimeOut
        {
            get
            {
                return this.m_timeout;
            }
            set
            {
                this.m_timeout = value;
            }
        }
        public bool IsAllLine
        {
            get
            {
                return this.m_isAllLine;
            }
            set
            {
                this.m_isAllLine = value;
            }
        }
        /// <summary>
        /// These defaults match the designer's initial control values (all three checked, 300 and
        /// 5000). A dialog shown without setting any property therefore displays, and on OK stores,
        /// the same settings.
        /// </summary>
        private bool m_isLogin = true;
        private bool m_isPlain = true;
        private bool m_isCRAMMD5 = true;
        private int m_waittime = 300;
        private int m_timeout = 5000;
        private bool m_isAllLine = true;

        public frmSmtp_Auth()
        {
            this.InitializeComponent();
        }

        private void frmSmtp_Auth_Load(object sender, EventArgs e)
        {
            // This is the only place the fields reach the controls, and it runs once when the form
            // first loads.
            this.chkLogin.Checked = this.m_isLogin;
            this.chkPlain.Checked = this.m_isPlain;
            this.chkCramMD5.Checked = this.m_isCRAMMD5;

            // Setting NumericUpDown.Value outside Minimum..Maximum throws, so values are clamped. For
            // example, 0 shows as 100 and 1500 as 1000, and pressing OK then stores what is shown.
            if (this.m_waittime < numWaitTime.Minimum)
            {
                this.numWaitTime.Value = this.numWaitTime.Minimum;
            }
            else if (this.m_waittime <= numWaitTime.Maximum)
            {
                this.numWaitTime.Value = this.m_waittime;
            }
            else
            {
                this.numWaitTime.Value = this.numWaitTime.Maximum;
            }

            // Same clamp against the 1000–30000 ms range. For example, 60000 shows as 30000.
            if (this.m_timeout < numTimeOut.Minimum)
            {
                this.numTimeOut.Value = this.numTimeOut.Minimum;
            }
            else if (this.m_timeout <= numTimeOut.Maximum)
            {
                this.numTimeOut.Value = this.m_timeout;
            }
            else
            {
                this.numTimeOut.Value = this.numTimeOut.Maximum;
            }

            // Both radio buttons are set explicitly because the designer leaves both unchecked.
            if (this.m_isAllLine == true)
            {
                this.rdoAllLine.Checked = true;
                this.rdoOneLine.Checked = false;
            }
            else
            {
                this.rdoAllLine.Checked = false;
                this.rdoOneLine.Checked = true;
            }
        }

        /// <summary>
        /// No other method writes to the fields. Closing through Cancel or the title bar therefore
        /// keeps the caller's original values.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            this.m_isLogin = this.chkLogin.Checked;
            this.m_isPlain = this.chkPlain.Checked;
            this.m_isCRAMMD5 = this.chkCramMD5.Checked;
            this.m_waittime = Convert.ToInt32(this.numWaitTime.Value);
            this.m_timeout = Convert.ToInt32(this.numTimeOut.Value);
            // Both radio buttons sit in groupBox1, so only one can be checked. False here means
            // "1行のみ受信" was chosen.
            this.m_isAllLine = this.rdoAllLine.Checked;

            // Setting DialogResult on a modal form closes it and returns this value to the caller.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// btnCancel's designer DialogResult is already Cancel, so this assignment gives the same
        /// outcome.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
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
            this.chkLogin = new System.Windows.Forms.CheckBox();
            this.chkPlain = new System.Windows.Forms.CheckBox();
            this.chkCramMD5 = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.numWaitTime = new AnalysisMD.ExNumericUpDown();
            this.numTimeOut = new AnalysisMD.ExNumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdoAllLine = new System.Windows.Forms.RadioButton();
            this.rdoOneLine = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.numWaitTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeOut)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // chkLogin
            this.chkLogin.AutoSize = true;
            this.chkLogin.Checked = true;
            this.chkLogin.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLogin.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkLogin.Location = new System.Drawing.Point(26, 31);
            this.chkLogin.Name = "chkLogin";
            this.chkLogin.Size = new System.Drawing.Size(72, 20);
            this.chkLogin.TabIndex = 1;
            this.chkLogin.Text = "LOGIN";
            this.chkLogin.UseVisualStyleBackColor = true;
            // chkPlain
            this.chkPlain.AutoSize = true;
            this.chkPlain.Checked = true;
            this.chkPlain.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPlain.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkPlain.Location = new System.Drawing.Point(104, 31);
            this.chkPlain.Name = "chkPlain";
            this.chkPlain.Size = new System.Drawing.Size(70, 20);
            this.chkPlain.TabIndex = 2;
            this.chkPlain.Text = "PLAIN";
            this.chkPlain.UseVisualStyleBackColor = true;
            // chkCramMD5
            this.chkCramMD5.AutoSize = true;
            this.chkCramMD5.Checked = true;
            this.chkCramMD5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCramMD5.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.chkCramMD5.Location = new System.Drawing.Point(180, 31);
            this.chkCramMD5.Name = "chkCramMD5";
            this.chkCramMD5.Size = new System.Drawing.Size(108, 20);
            this.chkCramMD5.TabIndex = 3;
            this.chkCramMD5.Text = "CRAM-MD5";
            this.chkCramMD5.UseVisualStyleBackColor = true;
            // btnCancel
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnCancel.Location = new System.Drawing.Point(199, 219);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(89, 27);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // btnOk
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnOk.Location = new System.Drawing.Point(104, 219);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(89, 27);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // label1
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(21, 74);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 16);
            this.label1.TabIndex = 106;
            this.label1.Text = "待機時間";
            // label2
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(21, 107);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(111, 16);
            this.label2.TabIndex = 108;
            this.label2.Text = "タイムアウト時間";
            // label3
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.Location = new System.Drawing.Point(223, 74);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 16);
            this.label3.TabIndex = 110;
            this.label3.Text = "msec";
            // label4
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label4.Location = new System.Drawing.Point(223, 107);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(43, 16);
            this.label4.TabIndex = 111;
            this.label4.Text = "msec";
            // numWaitTime
            this.numWaitTime.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.numWaitTime.Location = new System.Drawing.Point(138, 72);
            this.numWaitTime.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numWaitTime.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numWaitTime.Name = "numWaitTime";
            this.numWaitTime.Size = new System.Drawing.Size(79, 23);
            this.numWaitTime.TabIndex = 112;
            this.numWaitTime.Value = new decimal(new int[] {
            300,
            0,
            0,
            0});
            // numTimeOut
            this.numTimeOut.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.numTimeOut.Location = new System.Drawing.Point(138, 105);
            this.numTimeOut.Maximum = new decimal(new int[] {
            30000,
            0,
            0,
            0});
            this.numTimeOut.Minimum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numTimeOut.Name = "numTimeOut";
            this.numTimeOut.Size = new System.Drawing.Size(79, 23);
            this.numTimeOut.TabIndex = 113;
            this.numTimeOut.Value = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            // groupBox1
            this.groupBox1.Controls.Add(this.rdoAllLine);
            this.groupBox1.Controls.Add(this.rdoOneLine);
            this.groupBox1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupBox1.Location = new System.Drawing.Point(12, 148);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(284, 53);
            this.groupBox1.TabIndex = 114;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "コマンド受信方法";
            // rdoAllLine
            this.rdoAllLine.AutoSize = true;
            this.rdoAllLine.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoAllLine.Location = new System.Drawing.Point(12, 23);
            this.rdoAllLine.Name = "rdoAllLine";
            this.rdoAllLine.Size = new System.Drawing.Size(102, 20);
            this.rdoAllLine.TabIndex = 1;
            this.rdoAllLine.TabStop = true;
            this.rdoAllLine.Text = "全行を受信";
            this.rdoAllLine.UseVisualStyleBackColor = true;
            // rdoOneLine
            this.rdoOneLine.AutoSize = true;
            this.rdoOneLine.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.rdoOneLine.Location = new System.Drawing.Point(154, 23);
            this.rdoOneLine.Name = "rdoOneLine";
            this.rdoOneLine.Size = new System.Drawing.Size(109, 20);
            this.rdoOneLine.TabIndex = 0;
            this.rdoOneLine.TabStop = true;
            this.rdoOneLine.Text = "1行のみ受信";
            this.rdoOneLine.UseVisualStyleBackColor = true;
            // frmSmtp_Auth
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.ClientSize = new System.Drawing.Size(308, 264);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.numTimeOut);
            this.Controls.Add(this.numWaitTime);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.chkCramMD5);
            this.Controls.Add(this.chkPlain);
            this.Controls.Add(this.chkLogin);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSmtp_Auth";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "メール詳細設定";
            this.Load += new System.EventHandler(this.frmSmtp_Auth_Load);
            ((System.ComponentModel.ISupportInitialize)(this.numWaitTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numTimeOut)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components;
        private CheckBox chkLogin;
        private CheckBox chkPlain;
        private CheckBox chkCramMD5;
        private Button btnCancel;
        private Button btnOk;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private ExNumericUpDown numWaitTime;
        private ExNumericUpDown numTimeOut;
        private GroupBox groupBox1;
        private RadioButton rdoAllLine;
        private RadioButton rdoOneLine;
    }
}
