namespace AnalysisMD
{
    partial class frmPCSetting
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

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.gpWatch = new System.Windows.Forms.GroupBox();
            this.ucClock = new AnalysisMD.uc.ucClockSetup();
            this.gpDataRead = new System.Windows.Forms.GroupBox();
            this.ucLogCycle2 = new AnalysisMD.uc.ucLogCycle();
            this.gpWarning = new System.Windows.Forms.GroupBox();
            this.cmbDataLoss = new AnalysisMD.ctl.ExComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.cmbMailInterval = new AnalysisMD.ctl.ExComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbWarningMail = new AnalysisMD.ctl.ExComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.cmbWarningFlush = new AnalysisMD.ctl.ExComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.rdoLan = new System.Windows.Forms.RadioButton();
            this.rdoUsb = new System.Windows.Forms.RadioButton();
            this.groupUsb = new System.Windows.Forms.GroupBox();
            this.ucUsb = new AnalysisMD.uc.ucUsb();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.btnTestMail = new System.Windows.Forms.Button();
            this.gpMail5 = new System.Windows.Forms.GroupBox();
            this.ucSendAddress5 = new AnalysisMD.ucSendAddress();
            this.gpMail4 = new System.Windows.Forms.GroupBox();
            this.ucSendAddress4 = new AnalysisMD.ucSendAddress();
            this.gpMail3 = new System.Windows.Forms.GroupBox();
            this.ucSendAddress3 = new AnalysisMD.ucSendAddress();
            this.gpMail2 = new System.Windows.Forms.GroupBox();
            this.ucSendAddress2 = new AnalysisMD.ucSendAddress();
            this.gpMail1 = new System.Windows.Forms.GroupBox();
            this.ucSendAddress1 = new AnalysisMD.ucSendAddress();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbSSLTLS = new AnalysisMD.ctl.ExComboBox();
            this.gpSmtpServer = new System.Windows.Forms.GroupBox();
            this.rdosmtp = new System.Windows.Forms.RadioButton();
            this.rdopop = new System.Windows.Forms.RadioButton();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.txtSmtpServer = new AnalysisMD.ctl.ExTextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.txtSmtpPort = new AnalysisMD.ctl.NumTextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label32 = new System.Windows.Forms.Label();
            this.txtFromAddress = new AnalysisMD.ctl.ExTextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gpsmtp = new System.Windows.Forms.GroupBox();
            this.txtSmtpUser = new AnalysisMD.ctl.ExTextBox();
            this.txtSmtpPass = new AnalysisMD.ctl.ExTextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.gpPop = new System.Windows.Forms.GroupBox();
            this.txtPopPort = new AnalysisMD.ctl.NumTextBox();
            this.txtPopServer = new AnalysisMD.ctl.ExTextBox();
            this.txtPopPassword = new AnalysisMD.ctl.ExTextBox();
            this.txtPopAccount = new AnalysisMD.ctl.ExTextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.label24 = new System.Windows.Forms.Label();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSansyou1 = new System.Windows.Forms.Button();
            this.btnDefault = new System.Windows.Forms.Button();
            this.ucEnd = new AnalysisMD.uc.ucTime();
            this.label7 = new System.Windows.Forms.Label();
            this.lblpath = new System.Windows.Forms.Label();
            this.ucBackup = new AnalysisMD.uc.ucTime();
            this.txtSaveFolder1 = new AnalysisMD.ctl.ExTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.gpReceiver = new System.Windows.Forms.GroupBox();
            this.btnDeleteRcv = new System.Windows.Forms.Button();
            this.dgvReceiver = new System.Windows.Forms.DataGridView();
            this.colChkRcv = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col受信器ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col受信器名称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gpTransmitter = new System.Windows.Forms.GroupBox();
            this.btnGroup = new System.Windows.Forms.Button();
            this.btnDeleteTrn = new System.Windows.Forms.Button();
            this.dgvTransmitter = new System.Windows.Forms.DataGridView();
            this.colChkTrn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.col送信器ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col送信器名称 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colグループ番号 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col収録データ数 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colReg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnALL = new System.Windows.Forms.Panel();
            this.dgvSelect = new System.Windows.Forms.DataGridView();
            this.colItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnSetting = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabdefault = new System.Windows.Forms.TabPage();
            this.pndefault = new System.Windows.Forms.Panel();
            this.gpItiranMail = new System.Windows.Forms.GroupBox();
            this.ucCSVMailCycle1 = new AnalysisMD.uc.ucCSVMailCycle();
            this.tabRcvName = new System.Windows.Forms.TabPage();
            this.pnRcvName = new System.Windows.Forms.Panel();
            this.tabTrnName = new System.Windows.Forms.TabPage();
            this.pnTrnName = new System.Windows.Forms.Panel();
            this.tabCom = new System.Windows.Forms.TabPage();
            this.pnCom = new System.Windows.Forms.Panel();
            this.tabMail1 = new System.Windows.Forms.TabPage();
            this.pnMail1 = new System.Windows.Forms.Panel();
            this.tabMail2 = new System.Windows.Forms.TabPage();
            this.pnMail2 = new System.Windows.Forms.Panel();
            this.tabCsv = new System.Windows.Forms.TabPage();
            this.pnCSV = new System.Windows.Forms.Panel();
            this.rdoCSVPath = new System.Windows.Forms.RadioButton();
            this.rdoNotCSVPath = new System.Windows.Forms.RadioButton();
            this.gpCSV = new System.Windows.Forms.GroupBox();
            this.gpWatch.SuspendLayout();
            this.gpDataRead.SuspendLayout();
            this.gpWarning.SuspendLayout();
            this.groupBox18.SuspendLayout();
            this.groupUsb.SuspendLayout();
            this.gpMail5.SuspendLayout();
            this.gpMail4.SuspendLayout();
            this.gpMail3.SuspendLayout();
            this.gpMail2.SuspendLayout();
            this.gpMail1.SuspendLayout();
            this.gpSmtpServer.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.gpsmtp.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.gpPop.SuspendLayout();
            this.gpReceiver.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvReceiver)).BeginInit();
            this.gpTransmitter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvTransmitter)).BeginInit();
            this.pnALL.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelect)).BeginInit();
            this.pnSetting.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabdefault.SuspendLayout();
            this.pndefault.SuspendLayout();
            this.gpItiranMail.SuspendLayout();
            this.tabRcvName.SuspendLayout();
            this.pnRcvName.SuspendLayout();
            this.tabTrnName.SuspendLayout();
            this.pnTrnName.SuspendLayout();
            this.tabCom.SuspendLayout();
            this.pnCom.SuspendLayout();
            this.tabMail1.SuspendLayout();
            this.pnMail1.SuspendLayout();
            this.tabMail2.SuspendLayout();
            this.pnMail2.SuspendLayout();
            this.tabCsv.SuspendLayout();
            this.pnCSV.SuspendLayout();
            this.gpCSV.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(623, 341);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "基本設定";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // gpWatch
            // 
            this.gpWatch.Controls.Add(this.ucClock);
            this.gpWatch.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gpWatch.Location = new System.Drawing.Point(12, 199);
            this.gpWatch.Name = "gpWatch";
            this.gpWatch.Size = new System.Drawing.Size(295, 99);
            this.gpWatch.TabIndex = 103;
            this.gpWatch.TabStop = false;
            this.gpWatch.Text = "時計設定";
            // 
            // ucClock
            // 
            this.ucClock.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ucClock.Location = new System.Drawing.Point(7, 23);
            this.ucClock.Margin = new System.Windows.Forms.Padding(4);
            this.ucClock.Name = "ucClock";
            this.ucClock.Size = new System.Drawing.Size(245, 65);
            this.ucClock.TabIndex = 0;
            // 
            // gpDataRead
            // 
            this.gpDataRead.Controls.Add(this.ucLogCycle2);
            this.gpDataRead.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gpDataRead.Location = new System.Drawing.Point(12, 13);
            this.gpDataRead.Name = "gpDataRead";
            this.gpDataRead.Size = new System.Drawing.Size(295, 102);
            this.gpDataRead.TabIndex = 57;
            this.gpDataRead.TabStop = false;
            this.gpDataRead.Text = "収録データ収集周期";
            // 
            // ucLogCycle2
            // 
            this.ucLogCycle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ucLogCycle2.Location = new System.Drawing.Point(9, 19);
            this.ucLogCycle2.Margin = new System.Windows.Forms.Padding(4);
            this.ucLogCycle2.Name = "ucLogCycle2";
            this.ucLogCycle2.Size = new System.Drawing.Size(279, 73);
            this.ucLogCycle2.TabIndex = 1;
            // 
            // gpWarning
            // 
            this.gpWarning.Controls.Add(this.cmbDataLoss);
            this.gpWarning.Controls.Add(this.label6);
            this.gpWarning.Controls.Add(this.cmbMailInterval);
            this.gpWarning.Controls.Add(this.label4);
            this.gpWarning.Controls.Add(this.cmbWarningMail);
            this.gpWarning.Controls.Add(this.label20);
            this.gpWarning.Controls.Add(this.cmbWarningFlush);
            this.gpWarning.Controls.Add(this.label18);
            this.gpWarning.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gpWarning.Location = new System.Drawing.Point(324, 13);
            this.gpWarning.Name = "gpWarning";
            this.gpWarning.Size = new System.Drawing.Size(270, 169);
            this.gpWarning.TabIndex = 56;
            this.gpWarning.TabStop = false;
            this.gpWarning.Text = "警報設定";
            // 
            // cmbDataLoss
            // 
            this.cmbDataLoss.AutoCompleteCustomSource.AddRange(new string[] {
            "設定無し",
            "残り1000",
            "残り2000",
            "残り4000"});
            this.cmbDataLoss.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDataLoss.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmbDataLoss.FormattingEnabled = true;
            this.cmbDataLoss.Items.AddRange(new object[] {
            "設定無し",
            "残り1000",
            "残り2000",
            "残り4000"});
            this.cmbDataLoss.Location = new System.Drawing.Point(132, 130);
            this.cmbDataLoss.Name = "cmbDataLoss";
            this.cmbDataLoss.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbDataLoss.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbDataLoss.pCheckValue = null;
            this.cmbDataLoss.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbDataLoss.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbDataLoss.Size = new System.Drawing.Size(111, 24);
            this.cmbDataLoss.TabIndex = 148;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label6.Location = new System.Drawing.Point(17, 133);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(109, 16);
            this.label6.TabIndex = 147;
            this.label6.Text = "データ欠損警報";
            // 
            // cmbMailInterval
            // 
            this.cmbMailInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMailInterval.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmbMailInterval.FormattingEnabled = true;
            this.cmbMailInterval.Items.AddRange(new object[] {
            "1回",
            "10分",
            "30分",
            "60分"});
            this.cmbMailInterval.Location = new System.Drawing.Point(132, 95);
            this.cmbMailInterval.Name = "cmbMailInterval";
            this.cmbMailInterval.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbMailInterval.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbMailInterval.pCheckValue = null;
            this.cmbMailInterval.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbMailInterval.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbMailInterval.Size = new System.Drawing.Size(57, 24);
            this.cmbMailInterval.TabIndex = 58;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label4.Location = new System.Drawing.Point(18, 98);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(109, 16);
            this.label4.TabIndex = 57;
            this.label4.Text = "メール再送間隔";
            // 
            // cmbWarningMail
            // 
            this.cmbWarningMail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWarningMail.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmbWarningMail.FormattingEnabled = true;
            this.cmbWarningMail.Items.AddRange(new object[] {
            "ON",
            "OFF"});
            this.cmbWarningMail.Location = new System.Drawing.Point(132, 62);
            this.cmbWarningMail.Name = "cmbWarningMail";
            this.cmbWarningMail.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbWarningMail.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbWarningMail.pCheckValue = null;
            this.cmbWarningMail.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbWarningMail.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbWarningMail.Size = new System.Drawing.Size(57, 24);
            this.cmbWarningMail.TabIndex = 52;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label20.Location = new System.Drawing.Point(50, 65);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(77, 16);
            this.label20.TabIndex = 51;
            this.label20.Text = "警報メール";
            // 
            // cmbWarningFlush
            // 
            this.cmbWarningFlush.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWarningFlush.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.cmbWarningFlush.FormattingEnabled = true;
            this.cmbWarningFlush.Items.AddRange(new object[] {
            "ON",
            "OFF"});
            this.cmbWarningFlush.Location = new System.Drawing.Point(132, 27);
            this.cmbWarningFlush.Name = "cmbWarningFlush";
            this.cmbWarningFlush.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbWarningFlush.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbWarningFlush.pCheckValue = null;
            this.cmbWarningFlush.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbWarningFlush.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbWarningFlush.Size = new System.Drawing.Size(57, 24);
            this.cmbWarningFlush.TabIndex = 50;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label18.Location = new System.Drawing.Point(19, 30);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(108, 16);
            this.label18.TabIndex = 49;
            this.label18.Text = "警報フラッシング";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnOk.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnOk.Location = new System.Drawing.Point(601, 613);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(119, 33);
            this.btnOk.TabIndex = 102;
            this.btnOk.Text = "設定適用";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnCancel.Location = new System.Drawing.Point(739, 613);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(119, 33);
            this.btnCancel.TabIndex = 103;
            this.btnCancel.Text = "ツリーに戻る";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 26);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(752, 582);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "通信設定";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBox18
            // 
            this.groupBox18.Controls.Add(this.rdoLan);
            this.groupBox18.Controls.Add(this.rdoUsb);
            this.groupBox18.Location = new System.Drawing.Point(299, 13);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size(112, 118);
            this.groupBox18.TabIndex = 97;
            this.groupBox18.TabStop = false;
            this.groupBox18.Text = "通信方法";
            this.groupBox18.Visible = false;
            // 
            // rdoLan
            // 
            this.rdoLan.AutoSize = true;
            this.rdoLan.Enabled = false;
            this.rdoLan.Location = new System.Drawing.Point(23, 76);
            this.rdoLan.Name = "rdoLan";
            this.rdoLan.Size = new System.Drawing.Size(55, 20);
            this.rdoLan.TabIndex = 94;
            this.rdoLan.Text = "LAN";
            this.rdoLan.UseVisualStyleBackColor = true;
            // 
            // rdoUsb
            // 
            this.rdoUsb.AutoSize = true;
            this.rdoUsb.Checked = true;
            this.rdoUsb.Enabled = false;
            this.rdoUsb.Location = new System.Drawing.Point(22, 30);
            this.rdoUsb.Name = "rdoUsb";
            this.rdoUsb.Size = new System.Drawing.Size(56, 20);
            this.rdoUsb.TabIndex = 93;
            this.rdoUsb.TabStop = true;
            this.rdoUsb.Text = "USB";
            this.rdoUsb.UseVisualStyleBackColor = true;
            // 
            // groupUsb
            // 
            this.groupUsb.Controls.Add(this.ucUsb);
            this.groupUsb.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.groupUsb.Location = new System.Drawing.Point(16, 13);
            this.groupUsb.Name = "groupUsb";
            this.groupUsb.Size = new System.Drawing.Size(262, 183);
            this.groupUsb.TabIndex = 92;
            this.groupUsb.TabStop = false;
            this.groupUsb.Text = "USB設定";
            // 
            // ucUsb
            // 
            this.ucUsb.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ucUsb.Location = new System.Drawing.Point(2, 19);
            this.ucUsb.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.ucUsb.Name = "ucUsb";
            this.ucUsb.Size = new System.Drawing.Size(256, 156);
            this.ucUsb.TabIndex = 100;
            // 
            // tabPage4
            // 
            this.tabPage4.Location = new System.Drawing.Point(4, 26);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(752, 582);
            this.tabPage4.TabIndex = 2;
            this.tabPage4.Text = "メール設定2";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // btnTestMail
            // 
            this.btnTestMail.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnTestMail.Location = new System.Drawing.Point(19, 544);
            this.btnTestMail.Name = "btnTestMail";
            this.btnTestMail.Size = new System.Drawing.Size(165, 33);
            this.btnTestMail.TabIndex = 105;
            this.btnTestMail.Text = "テストメール一斉送信";
            this.btnTestMail.UseVisualStyleBackColor = true;
            this.btnTestMail.Click += new System.EventHandler(this.btnTestMail_Click);
            // 
            // gpMail5
            // 
            this.gpMail5.Controls.Add(this.ucSendAddress5);
            this.gpMail5.Location = new System.Drawing.Point(5, 432);
            this.gpMail5.Name = "gpMail5";
            this.gpMail5.Size = new System.Drawing.Size(708, 100);
            this.gpMail5.TabIndex = 35;
            this.gpMail5.TabStop = false;
            this.gpMail5.Text = "送信先5";
            // 
            // ucSendAddress5
            // 
            this.ucSendAddress5.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ucSendAddress5.Location = new System.Drawing.Point(7, 15);
            this.ucSendAddress5.Margin = new System.Windows.Forms.Padding(4);
            this.ucSendAddress5.Name = "ucSendAddress5";
            this.ucSendAddress5.Size = new System.Drawing.Size(700, 83);
            this.ucSendAddress5.TabIndex = 0;
            // 
            // gpMail4
            // 
            this.gpMail4.Controls.Add(this.ucSendAddress4);
            this.gpMail4.Location = new System.Drawing.Point(5, 325);
            this.gpMail4.Name = "gpMail4";
            this.gpMail4.Size = new System.Drawing.Size(708, 100);
            this.gpMail4.TabIndex = 34;
            this.gpMail4.TabStop = false;
            this.gpMail4.Text = "送信先4";
            // 
            // ucSendAddress4
            // 
            this.ucSendAddress4.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ucSendAddress4.Location = new System.Drawing.Point(7, 15);
            this.ucSendAddress4.Margin = new System.Windows.Forms.Padding(4);
            this.ucSendAddress4.Name = "ucSendAddress4";
            this.ucSendAddress4.Size = new System.Drawing.Size(700, 83);
            this.ucSendAddress4.TabIndex = 0;
            // 
            // gpMail3
            // 
            this.gpMail3.Controls.Add(this.ucSendAddress3);
            this.gpMail3.Location = new System.Drawing.Point(5, 219);
            this.gpMail3.Name = "gpMail3";
            this.gpMail3.Size = new System.Drawing.Size(708, 100);
            this.gpMail3.TabIndex = 33;
            this.gpMail3.TabStop = false;
            this.gpMail3.Text = "送信先3";
            // 
            // ucSendAddress3
            // 
            this.ucSendAddress3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ucSendAddress3.Location = new System.Drawing.Point(7, 15);
            this.ucSendAddress3.Margin = new System.Windows.Forms.Padding(4);
            this.ucSendAddress3.Name = "ucSendAddress3";
            this.ucSendAddress3.Size = new System.Drawing.Size(700, 83);
            this.ucSendAddress3.TabIndex = 0;
            // 
            // gpMail2
            // 
            this.gpMail2.Controls.Add(this.ucSendAddress2);
            this.gpMail2.Location = new System.Drawing.Point(5, 112);
            this.gpMail2.Name = "gpMail2";
            this.gpMail2.Size = new System.Drawing.Size(708, 100);
            this.gpMail2.TabIndex = 32;
            this.gpMail2.TabStop = false;
            this.gpMail2.Text = "送信先2";
            // 
            // ucSendAddress2
            // 
            this.ucSendAddress2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ucSendAddress2.Location = new System.Drawing.Point(7, 15);
            this.ucSendAddress2.Margin = new System.Windows.Forms.Padding(4);
            this.ucSendAddress2.Name = "ucSendAddress2";
            this.ucSendAddress2.Size = new System.Drawing.Size(700, 83);
            this.ucSendAddress2.TabIndex = 0;
            // 
            // gpMail1
            // 
            this.gpMail1.Controls.Add(this.ucSendAddress1);
            this.gpMail1.Location = new System.Drawing.Point(5, 6);
            this.gpMail1.Name = "gpMail1";
            this.gpMail1.Size = new System.Drawing.Size(708, 100);
            this.gpMail1.TabIndex = 31;
            this.gpMail1.TabStop = false;
            this.gpMail1.Text = "送信先1";
            // 
            // ucSendAddress1
            // 
            this.ucSendAddress1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ucSendAddress1.Location = new System.Drawing.Point(7, 15);
            this.ucSendAddress1.Margin = new System.Windows.Forms.Padding(4);
            this.ucSendAddress1.Name = "ucSendAddress1";
            this.ucSendAddress1.Size = new System.Drawing.Size(700, 83);
            this.ucSendAddress1.TabIndex = 0;
            // 
            // tabPage3
            // 
            this.tabPage3.Location = new System.Drawing.Point(4, 26);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(752, 582);
            this.tabPage3.TabIndex = 3;
            this.tabPage3.Text = "メール設定1";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label5.Location = new System.Drawing.Point(6, 108);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(88, 23);
            this.label5.TabIndex = 95;
            this.label5.Text = "接続の保護";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbSSLTLS
            // 
            this.cmbSSLTLS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSSLTLS.FormattingEnabled = true;
            this.cmbSSLTLS.Items.AddRange(new object[] {
            "無し",
            "SSL/TLS",
            "STARTTLS"});
            this.cmbSSLTLS.Location = new System.Drawing.Point(97, 107);
            this.cmbSSLTLS.Name = "cmbSSLTLS";
            this.cmbSSLTLS.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbSSLTLS.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbSSLTLS.pCheckValue = null;
            this.cmbSSLTLS.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbSSLTLS.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbSSLTLS.Size = new System.Drawing.Size(126, 24);
            this.cmbSSLTLS.TabIndex = 94;
            this.cmbSSLTLS.SelectedIndexChanged += new System.EventHandler(this.cmbSSLTLS_SelectedIndexChanged);
            // 
            // gpSmtpServer
            // 
            this.gpSmtpServer.Controls.Add(this.rdosmtp);
            this.gpSmtpServer.Controls.Add(this.rdopop);
            this.gpSmtpServer.Controls.Add(this.groupBox4);
            this.gpSmtpServer.Controls.Add(this.groupBox1);
            this.gpSmtpServer.Controls.Add(this.groupBox9);
            this.gpSmtpServer.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gpSmtpServer.Location = new System.Drawing.Point(14, 12);
            this.gpSmtpServer.Name = "gpSmtpServer";
            this.gpSmtpServer.Size = new System.Drawing.Size(678, 515);
            this.gpSmtpServer.TabIndex = 93;
            this.gpSmtpServer.TabStop = false;
            this.gpSmtpServer.Text = "メール設定";
            // 
            // rdosmtp
            // 
            this.rdosmtp.AutoSize = true;
            this.rdosmtp.BackColor = System.Drawing.Color.White;
            this.rdosmtp.Location = new System.Drawing.Point(35, 179);
            this.rdosmtp.Name = "rdosmtp";
            this.rdosmtp.Size = new System.Drawing.Size(147, 20);
            this.rdosmtp.TabIndex = 100;
            this.rdosmtp.Text = "SMTP送信時認証";
            this.rdosmtp.UseVisualStyleBackColor = false;
            this.rdosmtp.CheckedChanged += new System.EventHandler(this.rdosmtp1_CheckedChanged);
            // 
            // rdopop
            // 
            this.rdopop.AutoSize = true;
            this.rdopop.BackColor = System.Drawing.Color.White;
            this.rdopop.Location = new System.Drawing.Point(338, 179);
            this.rdopop.Name = "rdopop";
            this.rdopop.Size = new System.Drawing.Size(183, 20);
            this.rdopop.TabIndex = 102;
            this.rdopop.Text = "POP before SMTP設定";
            this.rdopop.UseVisualStyleBackColor = false;
            this.rdopop.CheckedChanged += new System.EventHandler(this.rdopop1_CheckedChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.txtSmtpServer);
            this.groupBox4.Controls.Add(this.label28);
            this.groupBox4.Controls.Add(this.txtSmtpPort);
            this.groupBox4.Controls.Add(this.label21);
            this.groupBox4.Controls.Add(this.label32);
            this.groupBox4.Controls.Add(this.txtFromAddress);
            this.groupBox4.Location = new System.Drawing.Point(16, 22);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(556, 142);
            this.groupBox4.TabIndex = 96;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "基本設定";
            // 
            // txtSmtpServer
            // 
            this.txtSmtpServer.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtSmtpServer.Location = new System.Drawing.Point(171, 27);
            this.txtSmtpServer.MaxLength = 256;
            this.txtSmtpServer.Name = "txtSmtpServer";
            this.txtSmtpServer.pIsPaste = true;
            this.txtSmtpServer.Size = new System.Drawing.Size(175, 23);
            this.txtSmtpServer.TabIndex = 1;
            // 
            // label28
            // 
            this.label28.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label28.Location = new System.Drawing.Point(4, 27);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(161, 23);
            this.label28.TabIndex = 3;
            this.label28.Text = "SMTPサーバー";
            this.label28.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSmtpPort
            // 
            this.txtSmtpPort.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtSmtpPort.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtSmtpPort.Location = new System.Drawing.Point(171, 61);
            this.txtSmtpPort.MaxLength = 7;
            this.txtSmtpPort.Name = "txtSmtpPort";
            this.txtSmtpPort.pDecimalLength = 0;
            this.txtSmtpPort.pMaxNum = 65535;
            this.txtSmtpPort.pMinNum = 0;
            this.txtSmtpPort.Size = new System.Drawing.Size(175, 23);
            this.txtSmtpPort.TabIndex = 2;
            this.txtSmtpPort.Text = "25";
            // 
            // label21
            // 
            this.label21.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label21.Location = new System.Drawing.Point(4, 61);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(161, 23);
            this.label21.TabIndex = 30;
            this.label21.Text = "SMTPポート番号";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label32
            // 
            this.label32.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label32.Location = new System.Drawing.Point(30, 96);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(135, 23);
            this.label32.TabIndex = 32;
            this.label32.Text = "電子メールアドレス";
            this.label32.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtFromAddress
            // 
            this.txtFromAddress.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtFromAddress.Location = new System.Drawing.Point(171, 96);
            this.txtFromAddress.MaxLength = 256;
            this.txtFromAddress.Name = "txtFromAddress";
            this.txtFromAddress.pIsPaste = true;
            this.txtFromAddress.pMaxByteLength = 256;
            this.txtFromAddress.Size = new System.Drawing.Size(361, 23);
            this.txtFromAddress.TabIndex = 11;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gpsmtp);
            this.groupBox1.Location = new System.Drawing.Point(16, 182);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(290, 174);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // gpsmtp
            // 
            this.gpsmtp.Controls.Add(this.label5);
            this.gpsmtp.Controls.Add(this.txtSmtpUser);
            this.gpsmtp.Controls.Add(this.cmbSSLTLS);
            this.gpsmtp.Controls.Add(this.txtSmtpPass);
            this.gpsmtp.Controls.Add(this.label19);
            this.gpsmtp.Controls.Add(this.label3);
            this.gpsmtp.Location = new System.Drawing.Point(11, 18);
            this.gpsmtp.Name = "gpsmtp";
            this.gpsmtp.Size = new System.Drawing.Size(270, 145);
            this.gpsmtp.TabIndex = 33;
            this.gpsmtp.TabStop = false;
            // 
            // txtSmtpUser
            // 
            this.txtSmtpUser.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtSmtpUser.Location = new System.Drawing.Point(97, 24);
            this.txtSmtpUser.MaxLength = 256;
            this.txtSmtpUser.Name = "txtSmtpUser";
            this.txtSmtpUser.pIsPaste = true;
            this.txtSmtpUser.Size = new System.Drawing.Size(164, 23);
            this.txtSmtpUser.TabIndex = 4;
            // 
            // txtSmtpPass
            // 
            this.txtSmtpPass.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtSmtpPass.Location = new System.Drawing.Point(97, 60);
            this.txtSmtpPass.MaxLength = 256;
            this.txtSmtpPass.Name = "txtSmtpPass";
            this.txtSmtpPass.PasswordChar = '*';
            this.txtSmtpPass.pIsPaste = true;
            this.txtSmtpPass.Size = new System.Drawing.Size(164, 23);
            this.txtSmtpPass.TabIndex = 5;
            // 
            // label19
            // 
            this.label19.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label19.Location = new System.Drawing.Point(8, 24);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(86, 23);
            this.label19.TabIndex = 28;
            this.label19.Text = "ユーザーID";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label3.Location = new System.Drawing.Point(11, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 23);
            this.label3.TabIndex = 30;
            this.label3.Text = "パスワード";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.gpPop);
            this.groupBox9.Location = new System.Drawing.Point(312, 182);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(348, 192);
            this.groupBox9.TabIndex = 6;
            this.groupBox9.TabStop = false;
            // 
            // gpPop
            // 
            this.gpPop.Controls.Add(this.txtPopPort);
            this.gpPop.Controls.Add(this.txtPopServer);
            this.gpPop.Controls.Add(this.txtPopPassword);
            this.gpPop.Controls.Add(this.txtPopAccount);
            this.gpPop.Controls.Add(this.label26);
            this.gpPop.Controls.Add(this.label23);
            this.gpPop.Controls.Add(this.label25);
            this.gpPop.Controls.Add(this.label24);
            this.gpPop.Location = new System.Drawing.Point(20, 18);
            this.gpPop.Name = "gpPop";
            this.gpPop.Size = new System.Drawing.Size(322, 165);
            this.gpPop.TabIndex = 34;
            this.gpPop.TabStop = false;
            // 
            // txtPopPort
            // 
            this.txtPopPort.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtPopPort.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtPopPort.Location = new System.Drawing.Point(133, 59);
            this.txtPopPort.MaxLength = 7;
            this.txtPopPort.Name = "txtPopPort";
            this.txtPopPort.pDecimalLength = 0;
            this.txtPopPort.pMaxNum = 65535;
            this.txtPopPort.pMinNum = 0;
            this.txtPopPort.Size = new System.Drawing.Size(175, 23);
            this.txtPopPort.TabIndex = 8;
            this.txtPopPort.Text = "110";
            // 
            // txtPopServer
            // 
            this.txtPopServer.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtPopServer.Location = new System.Drawing.Point(133, 24);
            this.txtPopServer.MaxLength = 256;
            this.txtPopServer.Name = "txtPopServer";
            this.txtPopServer.pIsPaste = true;
            this.txtPopServer.Size = new System.Drawing.Size(175, 23);
            this.txtPopServer.TabIndex = 7;
            // 
            // txtPopPassword
            // 
            this.txtPopPassword.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtPopPassword.Location = new System.Drawing.Point(133, 128);
            this.txtPopPassword.MaxLength = 256;
            this.txtPopPassword.Name = "txtPopPassword";
            this.txtPopPassword.PasswordChar = '*';
            this.txtPopPassword.pIsPaste = true;
            this.txtPopPassword.Size = new System.Drawing.Size(164, 23);
            this.txtPopPassword.TabIndex = 10;
            // 
            // txtPopAccount
            // 
            this.txtPopAccount.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtPopAccount.Location = new System.Drawing.Point(133, 93);
            this.txtPopAccount.MaxLength = 256;
            this.txtPopAccount.Name = "txtPopAccount";
            this.txtPopAccount.pIsPaste = true;
            this.txtPopAccount.Size = new System.Drawing.Size(164, 23);
            this.txtPopAccount.TabIndex = 9;
            // 
            // label26
            // 
            this.label26.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label26.Location = new System.Drawing.Point(15, 24);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(112, 23);
            this.label26.TabIndex = 11;
            this.label26.Text = "POPサーバー";
            this.label26.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label23
            // 
            this.label23.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label23.Location = new System.Drawing.Point(10, 59);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(117, 23);
            this.label23.TabIndex = 18;
            this.label23.Text = "POPポート番号";
            this.label23.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label25
            // 
            this.label25.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label25.Location = new System.Drawing.Point(19, 93);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(108, 23);
            this.label25.TabIndex = 20;
            this.label25.Text = "ユーザーID";
            this.label25.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label24
            // 
            this.label24.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label24.Location = new System.Drawing.Point(16, 128);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(111, 23);
            this.label24.TabIndex = 22;
            this.label24.Text = "パスワード";
            this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabPage5
            // 
            this.tabPage5.Location = new System.Drawing.Point(4, 26);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(752, 582);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "CSV自動出力設定";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(392, 162);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(153, 18);
            this.label1.TabIndex = 72;
            this.label1.Text = "までの１日分データ";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnSansyou1
            // 
            this.btnSansyou1.Location = new System.Drawing.Point(551, 34);
            this.btnSansyou1.Name = "btnSansyou1";
            this.btnSansyou1.Size = new System.Drawing.Size(58, 23);
            this.btnSansyou1.TabIndex = 79;
            this.btnSansyou1.Text = "参照";
            this.btnSansyou1.UseVisualStyleBackColor = true;
            this.btnSansyou1.Click += new System.EventHandler(this.btnSansyou1_Click);
            // 
            // btnDefault
            // 
            this.btnDefault.Location = new System.Drawing.Point(470, 75);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(139, 27);
            this.btnDefault.TabIndex = 57;
            this.btnDefault.Text = "初期設定に戻す";
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // ucEnd
            // 
            this.ucEnd.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ucEnd.Location = new System.Drawing.Point(217, 155);
            this.ucEnd.Margin = new System.Windows.Forms.Padding(14, 9, 14, 9);
            this.ucEnd.Name = "ucEnd";
            this.ucEnd.Size = new System.Drawing.Size(194, 34);
            this.ucEnd.TabIndex = 82;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label7.Location = new System.Drawing.Point(57, 163);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(149, 18);
            this.label7.TabIndex = 69;
            this.label7.Text = "保存収録データ範囲";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblpath
            // 
            this.lblpath.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblpath.Location = new System.Drawing.Point(22, 36);
            this.lblpath.Name = "lblpath";
            this.lblpath.Size = new System.Drawing.Size(111, 18);
            this.lblpath.TabIndex = 54;
            this.lblpath.Text = "保存先フォルダ";
            this.lblpath.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ucBackup
            // 
            this.ucBackup.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ucBackup.Location = new System.Drawing.Point(217, 103);
            this.ucBackup.Margin = new System.Windows.Forms.Padding(14, 9, 14, 9);
            this.ucBackup.Name = "ucBackup";
            this.ucBackup.Size = new System.Drawing.Size(194, 34);
            this.ucBackup.TabIndex = 81;
            // 
            // txtSaveFolder1
            // 
            this.txtSaveFolder1.Location = new System.Drawing.Point(139, 34);
            this.txtSaveFolder1.MaxLength = 260;
            this.txtSaveFolder1.Name = "txtSaveFolder1";
            this.txtSaveFolder1.pIsPaste = true;
            this.txtSaveFolder1.pMaxByteLength = 1000;
            this.txtSaveFolder1.Size = new System.Drawing.Size(406, 23);
            this.txtSaveFolder1.TabIndex = 80;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label2.Location = new System.Drawing.Point(79, 110);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(121, 18);
            this.label2.TabIndex = 68;
            this.label2.Text = "自動保存時間";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tabPage6
            // 
            this.tabPage6.Location = new System.Drawing.Point(4, 26);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size(752, 582);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "機器名称";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // gpReceiver
            // 
            this.gpReceiver.Controls.Add(this.btnDeleteRcv);
            this.gpReceiver.Controls.Add(this.dgvReceiver);
            this.gpReceiver.Location = new System.Drawing.Point(9, 12);
            this.gpReceiver.Name = "gpReceiver";
            this.gpReceiver.Size = new System.Drawing.Size(460, 480);
            this.gpReceiver.TabIndex = 105;
            this.gpReceiver.TabStop = false;
            this.gpReceiver.Text = "受信器";
            // 
            // btnDeleteRcv
            // 
            this.btnDeleteRcv.Enabled = false;
            this.btnDeleteRcv.Location = new System.Drawing.Point(312, 424);
            this.btnDeleteRcv.Name = "btnDeleteRcv";
            this.btnDeleteRcv.Size = new System.Drawing.Size(119, 33);
            this.btnDeleteRcv.TabIndex = 106;
            this.btnDeleteRcv.Text = "削除";
            this.btnDeleteRcv.UseVisualStyleBackColor = true;
            this.btnDeleteRcv.Click += new System.EventHandler(this.btnDeleteRcv_Click);
            // 
            // dgvReceiver
            // 
            this.dgvReceiver.AllowUserToAddRows = false;
            this.dgvReceiver.AllowUserToDeleteRows = false;
            this.dgvReceiver.AllowUserToResizeColumns = false;
            this.dgvReceiver.AllowUserToResizeRows = false;
            this.dgvReceiver.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvReceiver.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvReceiver.ColumnHeadersHeight = 25;
            this.dgvReceiver.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvReceiver.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colChkRcv,
            this.col受信器ID,
            this.col受信器名称});
            this.dgvReceiver.EnableHeadersVisualStyles = false;
            this.dgvReceiver.Location = new System.Drawing.Point(17, 22);
            this.dgvReceiver.MultiSelect = false;
            this.dgvReceiver.Name = "dgvReceiver";
            this.dgvReceiver.RowHeadersVisible = false;
            this.dgvReceiver.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvReceiver.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvReceiver.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.dgvReceiver.RowTemplate.Height = 23;
            this.dgvReceiver.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvReceiver.Size = new System.Drawing.Size(414, 391);
            this.dgvReceiver.TabIndex = 103;
            this.dgvReceiver.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvReceiver_CellValidating);
            this.dgvReceiver.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvReceiver_CellValueChanged);
            this.dgvReceiver.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvReceiver_CurrentCellDirtyStateChanged);
            this.dgvReceiver.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvReceiver_EditingControlShowing);
            // 
            // colChkRcv
            // 
            this.colChkRcv.HeaderText = "";
            this.colChkRcv.Name = "colChkRcv";
            this.colChkRcv.Width = 30;
            // 
            // col受信器ID
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.col受信器ID.DefaultCellStyle = dataGridViewCellStyle3;
            this.col受信器ID.HeaderText = "受信器ID";
            this.col受信器ID.MinimumWidth = 2;
            this.col受信器ID.Name = "col受信器ID";
            this.col受信器ID.ReadOnly = true;
            this.col受信器ID.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.col受信器ID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // col受信器名称
            // 
            this.col受信器名称.HeaderText = "受信器名称";
            this.col受信器名称.MaxInputLength = 12;
            this.col受信器名称.Name = "col受信器名称";
            this.col受信器名称.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.col受信器名称.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.col受信器名称.Width = 255;
            // 
            // gpTransmitter
            // 
            this.gpTransmitter.Controls.Add(this.btnGroup);
            this.gpTransmitter.Controls.Add(this.btnDeleteTrn);
            this.gpTransmitter.Controls.Add(this.dgvTransmitter);
            this.gpTransmitter.Location = new System.Drawing.Point(9, 12);
            this.gpTransmitter.Name = "gpTransmitter";
            this.gpTransmitter.Size = new System.Drawing.Size(648, 495);
            this.gpTransmitter.TabIndex = 104;
            this.gpTransmitter.TabStop = false;
            this.gpTransmitter.Text = "送信器";
            // 
            // btnGroup
            // 
            this.btnGroup.Location = new System.Drawing.Point(17, 426);
            this.btnGroup.Name = "btnGroup";
            this.btnGroup.Size = new System.Drawing.Size(119, 33);
            this.btnGroup.TabIndex = 104;
            this.btnGroup.Text = "グループ設定";
            this.btnGroup.UseVisualStyleBackColor = true;
            this.btnGroup.Click += new System.EventHandler(this.btnGroup_Click);
            // 
            // btnDeleteTrn
            // 
            this.btnDeleteTrn.Enabled = false;
            this.btnDeleteTrn.Location = new System.Drawing.Point(514, 426);
            this.btnDeleteTrn.Name = "btnDeleteTrn";
            this.btnDeleteTrn.Size = new System.Drawing.Size(119, 33);
            this.btnDeleteTrn.TabIndex = 103;
            this.btnDeleteTrn.Text = "削除";
            this.btnDeleteTrn.UseVisualStyleBackColor = true;
            this.btnDeleteTrn.Click += new System.EventHandler(this.btnDeleteTrn_Click);
            // 
            // dgvTransmitter
            // 
            this.dgvTransmitter.AllowUserToAddRows = false;
            this.dgvTransmitter.AllowUserToDeleteRows = false;
            this.dgvTransmitter.AllowUserToResizeColumns = false;
            this.dgvTransmitter.AllowUserToResizeRows = false;
            this.dgvTransmitter.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvTransmitter.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvTransmitter.ColumnHeadersHeight = 25;
            this.dgvTransmitter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvTransmitter.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colChkTrn,
            this.col送信器ID,
            this.col送信器名称,
            this.colグループ番号,
            this.col収録データ数,
            this.colReg});
            this.dgvTransmitter.EnableHeadersVisualStyles = false;
            this.dgvTransmitter.Location = new System.Drawing.Point(17, 22);
            this.dgvTransmitter.MultiSelect = false;
            this.dgvTransmitter.Name = "dgvTransmitter";
            this.dgvTransmitter.RowHeadersVisible = false;
            this.dgvTransmitter.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dgvTransmitter.RowsDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvTransmitter.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.dgvTransmitter.RowTemplate.Height = 23;
            this.dgvTransmitter.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvTransmitter.Size = new System.Drawing.Size(613, 391);
            this.dgvTransmitter.TabIndex = 102;
            this.dgvTransmitter.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvTransmitter_CellValueChanged);
            this.dgvTransmitter.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvTransmitter_CurrentCellDirtyStateChanged);
            this.dgvTransmitter.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dgvTransmitter_EditingControlShowing);
            // 
            // colChkTrn
            // 
            this.colChkTrn.HeaderText = "";
            this.colChkTrn.Name = "colChkTrn";
            this.colChkTrn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.colChkTrn.Width = 30;
            // 
            // col送信器ID
            // 
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.col送信器ID.DefaultCellStyle = dataGridViewCellStyle6;
            this.col送信器ID.HeaderText = "送信器ID";
            this.col送信器ID.MinimumWidth = 2;
            this.col送信器ID.Name = "col送信器ID";
            this.col送信器ID.ReadOnly = true;
            this.col送信器ID.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.col送信器ID.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // col送信器名称
            // 
            this.col送信器名称.HeaderText = "送信器名称";
            this.col送信器名称.MaxInputLength = 12;
            this.col送信器名称.Name = "col送信器名称";
            this.col送信器名称.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.col送信器名称.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.col送信器名称.Width = 255;
            // 
            // colグループ番号
            // 
            this.colグループ番号.HeaderText = "グループ番号";
            this.colグループ番号.Name = "colグループ番号";
            this.colグループ番号.ReadOnly = true;
            this.colグループ番号.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // col収録データ数
            // 
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.col収録データ数.DefaultCellStyle = dataGridViewCellStyle7;
            this.col収録データ数.HeaderText = "収録データ数";
            this.col収録データ数.Name = "col収録データ数";
            this.col収録データ数.ReadOnly = true;
            this.col収録データ数.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // colReg
            // 
            this.colReg.HeaderText = "登録";
            this.colReg.Name = "colReg";
            this.colReg.Visible = false;
            // 
            // pnALL
            // 
            this.pnALL.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnALL.Controls.Add(this.dgvSelect);
            this.pnALL.Controls.Add(this.pnSetting);
            this.pnALL.Location = new System.Drawing.Point(0, 0);
            this.pnALL.Name = "pnALL";
            this.pnALL.Size = new System.Drawing.Size(878, 605);
            this.pnALL.TabIndex = 141;
            // 
            // dgvSelect
            // 
            this.dgvSelect.AllowUserToAddRows = false;
            this.dgvSelect.AllowUserToDeleteRows = false;
            this.dgvSelect.AllowUserToResizeColumns = false;
            this.dgvSelect.AllowUserToResizeRows = false;
            this.dgvSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.dgvSelect.BackgroundColor = System.Drawing.Color.White;
            this.dgvSelect.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.Color.LightSteelBlue;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvSelect.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.dgvSelect.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSelect.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colItem});
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.Color.LightSteelBlue;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvSelect.DefaultCellStyle = dataGridViewCellStyle9;
            this.dgvSelect.GridColor = System.Drawing.Color.White;
            this.dgvSelect.Location = new System.Drawing.Point(0, 0);
            this.dgvSelect.MultiSelect = false;
            this.dgvSelect.Name = "dgvSelect";
            this.dgvSelect.ReadOnly = true;
            this.dgvSelect.RowHeadersVisible = false;
            this.dgvSelect.RowTemplate.Height = 45;
            this.dgvSelect.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dgvSelect.Size = new System.Drawing.Size(149, 605);
            this.dgvSelect.TabIndex = 141;
            this.dgvSelect.SelectionChanged += new System.EventHandler(this.dgvSelect_SelectionChanged);
            // 
            // colItem
            // 
            this.colItem.HeaderText = "項目";
            this.colItem.Name = "colItem";
            this.colItem.ReadOnly = true;
            this.colItem.Width = 146;
            // 
            // pnSetting
            // 
            this.pnSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnSetting.BackColor = System.Drawing.Color.White;
            this.pnSetting.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnSetting.Controls.Add(this.tabControl1);
            this.pnSetting.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.pnSetting.Location = new System.Drawing.Point(148, 0);
            this.pnSetting.Name = "pnSetting";
            this.pnSetting.Size = new System.Drawing.Size(731, 605);
            this.pnSetting.TabIndex = 138;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabdefault);
            this.tabControl1.Controls.Add(this.tabRcvName);
            this.tabControl1.Controls.Add(this.tabTrnName);
            this.tabControl1.Controls.Add(this.tabCom);
            this.tabControl1.Controls.Add(this.tabMail1);
            this.tabControl1.Controls.Add(this.tabMail2);
            this.tabControl1.Controls.Add(this.tabCsv);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(729, 603);
            this.tabControl1.TabIndex = 141;
            // 
            // tabdefault
            // 
            this.tabdefault.Controls.Add(this.pndefault);
            this.tabdefault.Location = new System.Drawing.Point(4, 26);
            this.tabdefault.Name = "tabdefault";
            this.tabdefault.Size = new System.Drawing.Size(721, 573);
            this.tabdefault.TabIndex = 4;
            this.tabdefault.Text = "基本設定";
            this.tabdefault.UseVisualStyleBackColor = true;
            // 
            // pndefault
            // 
            this.pndefault.Controls.Add(this.gpItiranMail);
            this.pndefault.Controls.Add(this.gpWatch);
            this.pndefault.Controls.Add(this.gpDataRead);
            this.pndefault.Controls.Add(this.gpWarning);
            this.pndefault.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pndefault.Location = new System.Drawing.Point(0, 0);
            this.pndefault.Name = "pndefault";
            this.pndefault.Size = new System.Drawing.Size(721, 573);
            this.pndefault.TabIndex = 0;
            // 
            // gpItiranMail
            // 
            this.gpItiranMail.Controls.Add(this.ucCSVMailCycle1);
            this.gpItiranMail.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.gpItiranMail.Location = new System.Drawing.Point(324, 199);
            this.gpItiranMail.Name = "gpItiranMail";
            this.gpItiranMail.Size = new System.Drawing.Size(333, 144);
            this.gpItiranMail.TabIndex = 104;
            this.gpItiranMail.TabStop = false;
            this.gpItiranMail.Text = "一覧画面データ  メール送信";
            // 
            // ucCSVMailCycle1
            // 
            this.ucCSVMailCycle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ucCSVMailCycle1.Location = new System.Drawing.Point(7, 23);
            this.ucCSVMailCycle1.Margin = new System.Windows.Forms.Padding(4);
            this.ucCSVMailCycle1.Name = "ucCSVMailCycle1";
            this.ucCSVMailCycle1.Size = new System.Drawing.Size(301, 114);
            this.ucCSVMailCycle1.TabIndex = 0;
            // 
            // tabRcvName
            // 
            this.tabRcvName.Controls.Add(this.pnRcvName);
            this.tabRcvName.Location = new System.Drawing.Point(4, 26);
            this.tabRcvName.Name = "tabRcvName";
            this.tabRcvName.Padding = new System.Windows.Forms.Padding(3);
            this.tabRcvName.Size = new System.Drawing.Size(721, 573);
            this.tabRcvName.TabIndex = 0;
            this.tabRcvName.Text = "受信器名称";
            this.tabRcvName.UseVisualStyleBackColor = true;
            // 
            // pnRcvName
            // 
            this.pnRcvName.Controls.Add(this.gpReceiver);
            this.pnRcvName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnRcvName.Location = new System.Drawing.Point(3, 3);
            this.pnRcvName.Name = "pnRcvName";
            this.pnRcvName.Size = new System.Drawing.Size(715, 567);
            this.pnRcvName.TabIndex = 0;
            // 
            // tabTrnName
            // 
            this.tabTrnName.Controls.Add(this.pnTrnName);
            this.tabTrnName.Location = new System.Drawing.Point(4, 26);
            this.tabTrnName.Name = "tabTrnName";
            this.tabTrnName.Size = new System.Drawing.Size(721, 573);
            this.tabTrnName.TabIndex = 7;
            this.tabTrnName.Text = "送信器名称";
            this.tabTrnName.UseVisualStyleBackColor = true;
            // 
            // pnTrnName
            // 
            this.pnTrnName.Controls.Add(this.gpTransmitter);
            this.pnTrnName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnTrnName.Location = new System.Drawing.Point(0, 0);
            this.pnTrnName.Name = "pnTrnName";
            this.pnTrnName.Size = new System.Drawing.Size(721, 573);
            this.pnTrnName.TabIndex = 0;
            // 
            // tabCom
            // 
            this.tabCom.Controls.Add(this.pnCom);
            this.tabCom.Location = new System.Drawing.Point(4, 26);
            this.tabCom.Name = "tabCom";
            this.tabCom.Padding = new System.Windows.Forms.Padding(3);
            this.tabCom.Size = new System.Drawing.Size(721, 573);
            this.tabCom.TabIndex = 1;
            this.tabCom.Text = "通信設定";
            this.tabCom.UseVisualStyleBackColor = true;
            // 
            // pnCom
            // 
            this.pnCom.Controls.Add(this.groupBox18);
            this.pnCom.Controls.Add(this.groupUsb);
            this.pnCom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnCom.Location = new System.Drawing.Point(3, 3);
            this.pnCom.Name = "pnCom";
            this.pnCom.Size = new System.Drawing.Size(715, 567);
            this.pnCom.TabIndex = 0;
            // 
            // tabMail1
            // 
            this.tabMail1.Controls.Add(this.pnMail1);
            this.tabMail1.Location = new System.Drawing.Point(4, 26);
            this.tabMail1.Name = "tabMail1";
            this.tabMail1.Size = new System.Drawing.Size(721, 573);
            this.tabMail1.TabIndex = 3;
            this.tabMail1.Text = "メール設定1";
            this.tabMail1.UseVisualStyleBackColor = true;
            // 
            // pnMail1
            // 
            this.pnMail1.Controls.Add(this.gpSmtpServer);
            this.pnMail1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnMail1.Location = new System.Drawing.Point(0, 0);
            this.pnMail1.Name = "pnMail1";
            this.pnMail1.Size = new System.Drawing.Size(721, 573);
            this.pnMail1.TabIndex = 0;
            // 
            // tabMail2
            // 
            this.tabMail2.Controls.Add(this.pnMail2);
            this.tabMail2.Location = new System.Drawing.Point(4, 26);
            this.tabMail2.Name = "tabMail2";
            this.tabMail2.Size = new System.Drawing.Size(721, 573);
            this.tabMail2.TabIndex = 5;
            this.tabMail2.Text = "メール設定2";
            this.tabMail2.UseVisualStyleBackColor = true;
            // 
            // pnMail2
            // 
            this.pnMail2.Controls.Add(this.gpMail1);
            this.pnMail2.Controls.Add(this.gpMail5);
            this.pnMail2.Controls.Add(this.gpMail4);
            this.pnMail2.Controls.Add(this.gpMail3);
            this.pnMail2.Controls.Add(this.gpMail2);
            this.pnMail2.Controls.Add(this.btnTestMail);
            this.pnMail2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnMail2.Location = new System.Drawing.Point(0, 0);
            this.pnMail2.Name = "pnMail2";
            this.pnMail2.Size = new System.Drawing.Size(721, 573);
            this.pnMail2.TabIndex = 106;
            // 
            // tabCsv
            // 
            this.tabCsv.Controls.Add(this.pnCSV);
            this.tabCsv.Location = new System.Drawing.Point(4, 26);
            this.tabCsv.Name = "tabCsv";
            this.tabCsv.Size = new System.Drawing.Size(721, 573);
            this.tabCsv.TabIndex = 6;
            this.tabCsv.Text = "CSV出力設定";
            this.tabCsv.UseVisualStyleBackColor = true;
            // 
            // pnCSV
            // 
            this.pnCSV.Controls.Add(this.rdoCSVPath);
            this.pnCSV.Controls.Add(this.rdoNotCSVPath);
            this.pnCSV.Controls.Add(this.gpCSV);
            this.pnCSV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnCSV.Location = new System.Drawing.Point(0, 0);
            this.pnCSV.Name = "pnCSV";
            this.pnCSV.Size = new System.Drawing.Size(721, 573);
            this.pnCSV.TabIndex = 4;
            // 
            // rdoCSVPath
            // 
            this.rdoCSVPath.AutoSize = true;
            this.rdoCSVPath.BackColor = System.Drawing.Color.White;
            this.rdoCSVPath.Location = new System.Drawing.Point(26, 61);
            this.rdoCSVPath.Name = "rdoCSVPath";
            this.rdoCSVPath.Size = new System.Drawing.Size(204, 20);
            this.rdoCSVPath.TabIndex = 77;
            this.rdoCSVPath.TabStop = true;
            this.rdoCSVPath.Text = "CSVファイルを自動出力する";
            this.rdoCSVPath.UseVisualStyleBackColor = false;
            this.rdoCSVPath.CheckedChanged += new System.EventHandler(this.rdoCSVPath_CheckedChanged);
            // 
            // rdoNotCSVPath
            // 
            this.rdoNotCSVPath.AutoSize = true;
            this.rdoNotCSVPath.BackColor = System.Drawing.Color.White;
            this.rdoNotCSVPath.Location = new System.Drawing.Point(26, 22);
            this.rdoNotCSVPath.Name = "rdoNotCSVPath";
            this.rdoNotCSVPath.Size = new System.Drawing.Size(217, 20);
            this.rdoNotCSVPath.TabIndex = 76;
            this.rdoNotCSVPath.TabStop = true;
            this.rdoNotCSVPath.Text = "CSVファイルを自動出力しない";
            this.rdoNotCSVPath.UseVisualStyleBackColor = false;
            // 
            // gpCSV
            // 
            this.gpCSV.Controls.Add(this.lblpath);
            this.gpCSV.Controls.Add(this.label1);
            this.gpCSV.Controls.Add(this.label7);
            this.gpCSV.Controls.Add(this.btnSansyou1);
            this.gpCSV.Controls.Add(this.ucBackup);
            this.gpCSV.Controls.Add(this.label2);
            this.gpCSV.Controls.Add(this.ucEnd);
            this.gpCSV.Controls.Add(this.btnDefault);
            this.gpCSV.Controls.Add(this.txtSaveFolder1);
            this.gpCSV.Location = new System.Drawing.Point(18, 66);
            this.gpCSV.Name = "gpCSV";
            this.gpCSV.Size = new System.Drawing.Size(635, 206);
            this.gpCSV.TabIndex = 78;
            this.gpCSV.TabStop = false;
            // 
            // frmPCSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(878, 657);
            this.Controls.Add(this.pnALL);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "frmPCSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PC設定";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmPCSetting_FormClosing);
            this.Load += new System.EventHandler(this.frmPCSetting_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmPCSetting_KeyDown);
            this.gpWatch.ResumeLayout(false);
            this.gpDataRead.ResumeLayout(false);
            this.gpWarning.ResumeLayout(false);
            this.gpWarning.PerformLayout();
            this.groupBox18.ResumeLayout(false);
            this.groupBox18.PerformLayout();
            this.groupUsb.ResumeLayout(false);
            this.gpMail5.ResumeLayout(false);
            this.gpMail4.ResumeLayout(false);
            this.gpMail3.ResumeLayout(false);
            this.gpMail2.ResumeLayout(false);
            this.gpMail1.ResumeLayout(false);
            this.gpSmtpServer.ResumeLayout(false);
            this.gpSmtpServer.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.gpsmtp.ResumeLayout(false);
            this.gpsmtp.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.gpPop.ResumeLayout(false);
            this.gpPop.PerformLayout();
            this.gpReceiver.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvReceiver)).EndInit();
            this.gpTransmitter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvTransmitter)).EndInit();
            this.pnALL.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvSelect)).EndInit();
            this.pnSetting.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabdefault.ResumeLayout(false);
            this.pndefault.ResumeLayout(false);
            this.gpItiranMail.ResumeLayout(false);
            this.tabRcvName.ResumeLayout(false);
            this.pnRcvName.ResumeLayout(false);
            this.tabTrnName.ResumeLayout(false);
            this.pnTrnName.ResumeLayout(false);
            this.tabCom.ResumeLayout(false);
            this.pnCom.ResumeLayout(false);
            this.tabMail1.ResumeLayout(false);
            this.pnMail1.ResumeLayout(false);
            this.tabMail2.ResumeLayout(false);
            this.pnMail2.ResumeLayout(false);
            this.tabCsv.ResumeLayout(false);
            this.pnCSV.ResumeLayout(false);
            this.pnCSV.PerformLayout();
            this.gpCSV.ResumeLayout(false);
            this.gpCSV.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox gpWarning;
        private System.Windows.Forms.GroupBox gpWatch;
        private AnalysisMD.ctl.ExComboBox cmbMailInterval;
        private System.Windows.Forms.Label label4;
        private AnalysisMD.ctl.ExComboBox cmbWarningMail;
        private System.Windows.Forms.Label label20;
        private AnalysisMD.ctl.ExComboBox cmbWarningFlush;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.GroupBox gpDataRead;
        private AnalysisMD.uc.ucLogCycle ucLogCycle2;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox groupUsb;
        private System.Windows.Forms.GroupBox groupBox18;
        private System.Windows.Forms.RadioButton rdoLan;
        private System.Windows.Forms.RadioButton rdoUsb;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.GroupBox gpMail5;
        private ucSendAddress ucSendAddress5;
        private System.Windows.Forms.GroupBox gpMail4;
        private ucSendAddress ucSendAddress4;
        private System.Windows.Forms.GroupBox gpMail3;
        private ucSendAddress ucSendAddress3;
        private System.Windows.Forms.GroupBox gpMail2;
        private ucSendAddress ucSendAddress2;
        private System.Windows.Forms.GroupBox gpMail1;
        private ucSendAddress ucSendAddress1;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.GroupBox gpSmtpServer;
        private System.Windows.Forms.Label label32;
        private AnalysisMD.ctl.ExTextBox txtFromAddress;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.GroupBox groupBox1;
        private AnalysisMD.ctl.ExTextBox txtSmtpPass;
        private System.Windows.Forms.Label label3;
        private AnalysisMD.ctl.ExTextBox txtSmtpUser;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.GroupBox groupBox9;
        private AnalysisMD.ctl.ExTextBox txtPopPassword;
        private System.Windows.Forms.Label label24;
        private AnalysisMD.ctl.ExTextBox txtPopAccount;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.RadioButton rdopop;
        private AnalysisMD.ctl.ExTextBox txtPopServer;
        private System.Windows.Forms.Label label26;
        private AnalysisMD.ctl.ExTextBox txtSmtpServer;
        private System.Windows.Forms.Label label28;
        private AnalysisMD.uc.ucClockSetup ucClock;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.RadioButton rdosmtp;
        private System.Windows.Forms.Button btnSansyou1;
        private System.Windows.Forms.Label lblpath;
        private AnalysisMD.ctl.ExTextBox txtSaveFolder1;
        private AnalysisMD.ctl.ExComboBox cmbDataLoss;
        private System.Windows.Forms.Label label6;
        private AnalysisMD.uc.ucUsb ucUsb;
        public AnalysisMD.ctl.NumTextBox txtSmtpPort;
        public AnalysisMD.ctl.NumTextBox txtPopPort;
        private System.Windows.Forms.Button btnDefault;
        private AnalysisMD.uc.ucTime ucBackup;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label7;
        private AnalysisMD.uc.ucTime ucEnd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnTestMail;
        private AnalysisMD.ctl.ExComboBox cmbSSLTLS;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TabPage tabPage6;
        public System.Windows.Forms.DataGridView dgvReceiver;
        public System.Windows.Forms.DataGridView dgvTransmitter;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colChkRcv;
        private System.Windows.Forms.DataGridViewTextBoxColumn col受信器ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn col受信器名称;
        private System.Windows.Forms.GroupBox gpTransmitter;
        private System.Windows.Forms.Button btnDeleteTrn;
        private System.Windows.Forms.GroupBox gpReceiver;
        private System.Windows.Forms.Button btnDeleteRcv;
        private System.Windows.Forms.Button btnGroup;
        private System.Windows.Forms.Panel pnALL;
        private System.Windows.Forms.DataGridView dgvSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn colItem;
        private System.Windows.Forms.Panel pnSetting;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabdefault;
        private System.Windows.Forms.Panel pndefault;
        private System.Windows.Forms.TabPage tabRcvName;
        private System.Windows.Forms.Panel pnRcvName;
        private System.Windows.Forms.TabPage tabCom;
        private System.Windows.Forms.Panel pnCom;
        private System.Windows.Forms.TabPage tabMail1;
        private System.Windows.Forms.Panel pnMail1;
        private System.Windows.Forms.TabPage tabMail2;
        private System.Windows.Forms.TabPage tabCsv;
        private System.Windows.Forms.Panel pnMail2;
        private System.Windows.Forms.Panel pnCSV;
        private System.Windows.Forms.TabPage tabTrnName;
        private System.Windows.Forms.Panel pnTrnName;
        private System.Windows.Forms.GroupBox gpCSV;
        private System.Windows.Forms.RadioButton rdoNotCSVPath;
        private System.Windows.Forms.RadioButton rdoCSVPath;
        private System.Windows.Forms.GroupBox gpsmtp;
        private System.Windows.Forms.GroupBox gpPop;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox gpItiranMail;
        private AnalysisMD.uc.ucCSVMailCycle ucCSVMailCycle1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colChkTrn;
        private System.Windows.Forms.DataGridViewTextBoxColumn col送信器ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn col送信器名称;
        private System.Windows.Forms.DataGridViewTextBoxColumn colグループ番号;
        private System.Windows.Forms.DataGridViewTextBoxColumn col収録データ数;
        private System.Windows.Forms.DataGridViewTextBoxColumn colReg;
    }
}
