namespace AnalysisMD
{
    partial class ucCH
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
            this.chkHiHi = new System.Windows.Forms.CheckBox();
            this.txtHiHi = new AnalysisMD.NumTextBox();
            this.lblunit1 = new System.Windows.Forms.Label();
            this.chkHi = new System.Windows.Forms.CheckBox();
            this.txtHi = new AnalysisMD.NumTextBox();
            this.lblunit2 = new System.Windows.Forms.Label();
            this.chkLow = new System.Windows.Forms.CheckBox();
            this.txtLow = new AnalysisMD.NumTextBox();
            this.lblunit3 = new System.Windows.Forms.Label();
            this.chkLowLow = new System.Windows.Forms.CheckBox();
            this.txtLowLow = new AnalysisMD.NumTextBox();
            this.lblunit4 = new System.Windows.Forms.Label();
            this.chkUpDev = new System.Windows.Forms.CheckBox();
            this.txtUpDev = new AnalysisMD.NumTextBox();
            this.lblunit5 = new System.Windows.Forms.Label();
            this.chkDownDev = new System.Windows.Forms.CheckBox();
            this.txtDownDev = new AnalysisMD.NumTextBox();
            this.lblunit6 = new System.Windows.Forms.Label();
            this.lblUpDownNum = new System.Windows.Forms.Label();
            this.numUpDown = new AnalysisMD.ExNumericUpDown();
            this.lblUpDownUnit = new System.Windows.Forms.Label();
            this.chkAddition = new System.Windows.Forms.CheckBox();
            this.cmbAddition = new AnalysisMD.ctl.ExComboBox();
            this.txtAddition = new AnalysisMD.NumTextBox();
            this.lblAddLow = new System.Windows.Forms.Label();
            this.lblAdd = new System.Windows.Forms.Label();
            this.txtAdditiondf = new AnalysisMD.NumTextBox();
            this.lblAdddf = new System.Windows.Forms.Label();
            this.lblOffset = new System.Windows.Forms.Label();
            this.txtOffset = new AnalysisMD.NumTextBox();
            this.lblOffsetunit = new System.Windows.Forms.Label();
            this.lblWarningNum = new System.Windows.Forms.Label();
            this.numWarningNum = new AnalysisMD.ExNumericUpDown();
            this.lblWarningNumUnit = new System.Windows.Forms.Label();
            this.lblPulseValue = new System.Windows.Forms.Label();
            this.txtPulseValue = new System.Windows.Forms.TextBox();
            this.lblPulseUnit = new System.Windows.Forms.Label();
            this.cmbPulseUnit = new AnalysisMD.ctl.ExComboBox();
            this.pnPulus = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.numUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWarningNum)).BeginInit();
            this.pnPulus.SuspendLayout();
            this.SuspendLayout();
            // 
            // chkHiHi
            // 
            this.chkHiHi.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.chkHiHi.Location = new System.Drawing.Point(6, 7);
            this.chkHiHi.Name = "chkHiHi";
            this.chkHiHi.Size = new System.Drawing.Size(150, 22);
            this.chkHiHi.TabIndex = 0;
            this.chkHiHi.Text = "上上限警報";
            this.chkHiHi.UseVisualStyleBackColor = true;
            this.chkHiHi.CheckedChanged += new System.EventHandler(this.chkHiHi_CheckedChanged);
            // 
            // txtHiHi
            // 
            this.txtHiHi.Enabled = false;
            this.txtHiHi.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.txtHiHi.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtHiHi.Location = new System.Drawing.Point(164, 6);
            this.txtHiHi.MaxLength = 7;
            this.txtHiHi.Name = "txtHiHi";
            this.txtHiHi.pDecimal = true;
            this.txtHiHi.pDecimalLength = 1;
            this.txtHiHi.pMinus = true;
            this.txtHiHi.Size = new System.Drawing.Size(90, 23);
            this.txtHiHi.TabIndex = 1;
            this.txtHiHi.Text = "";
            this.txtHiHi.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblunit1
            // 
            this.lblunit1.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblunit1.Location = new System.Drawing.Point(258, 7);
            this.lblunit1.Name = "lblunit1";
            this.lblunit1.Size = new System.Drawing.Size(60, 22);
            this.lblunit1.TabIndex = 2;
            this.lblunit1.Text = "";
            this.lblunit1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblunit1.UseMnemonic = false;
            // 
            // chkHi
            // 
            this.chkHi.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.chkHi.Location = new System.Drawing.Point(6, 37);
            this.chkHi.Name = "chkHi";
            this.chkHi.Size = new System.Drawing.Size(150, 22);
            this.chkHi.TabIndex = 3;
            this.chkHi.Text = "上限警報";
            this.chkHi.UseVisualStyleBackColor = true;
            this.chkHi.CheckedChanged += new System.EventHandler(this.chkHi_CheckedChanged);
            // 
            // txtHi
            // 
            this.txtHi.Enabled = false;
            this.txtHi.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.txtHi.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtHi.Location = new System.Drawing.Point(164, 36);
            this.txtHi.MaxLength = 7;
            this.txtHi.Name = "txtHi";
            this.txtHi.pDecimal = true;
            this.txtHi.pDecimalLength = 1;
            this.txtHi.pMinus = true;
            this.txtHi.Size = new System.Drawing.Size(90, 23);
            this.txtHi.TabIndex = 4;
            this.txtHi.Text = "";
            this.txtHi.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblunit2
            // 
            this.lblunit2.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblunit2.Location = new System.Drawing.Point(258, 37);
            this.lblunit2.Name = "lblunit2";
            this.lblunit2.Size = new System.Drawing.Size(60, 22);
            this.lblunit2.TabIndex = 5;
            this.lblunit2.Text = "";
            this.lblunit2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblunit2.UseMnemonic = false;
            // 
            // chkLow
            // 
            this.chkLow.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.chkLow.Location = new System.Drawing.Point(6, 67);
            this.chkLow.Name = "chkLow";
            this.chkLow.Size = new System.Drawing.Size(150, 22);
            this.chkLow.TabIndex = 6;
            this.chkLow.Text = "下限警報";
            this.chkLow.UseVisualStyleBackColor = true;
            this.chkLow.CheckedChanged += new System.EventHandler(this.chkLow_CheckedChanged);
            // 
            // txtLow
            // 
            this.txtLow.Enabled = false;
            this.txtLow.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.txtLow.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtLow.Location = new System.Drawing.Point(164, 66);
            this.txtLow.MaxLength = 7;
            this.txtLow.Name = "txtLow";
            this.txtLow.pDecimal = true;
            this.txtLow.pDecimalLength = 1;
            this.txtLow.pMinus = true;
            this.txtLow.Size = new System.Drawing.Size(90, 23);
            this.txtLow.TabIndex = 7;
            this.txtLow.Text = "";
            this.txtLow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblunit3
            // 
            this.lblunit3.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblunit3.Location = new System.Drawing.Point(258, 67);
            this.lblunit3.Name = "lblunit3";
            this.lblunit3.Size = new System.Drawing.Size(60, 22);
            this.lblunit3.TabIndex = 8;
            this.lblunit3.Text = "";
            this.lblunit3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblunit3.UseMnemonic = false;
            // 
            // chkLowLow
            // 
            this.chkLowLow.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.chkLowLow.Location = new System.Drawing.Point(6, 97);
            this.chkLowLow.Name = "chkLowLow";
            this.chkLowLow.Size = new System.Drawing.Size(150, 22);
            this.chkLowLow.TabIndex = 9;
            this.chkLowLow.Text = "下下限警報";
            this.chkLowLow.UseVisualStyleBackColor = true;
            this.chkLowLow.CheckedChanged += new System.EventHandler(this.chkLowLow_CheckedChanged);
            // 
            // txtLowLow
            // 
            this.txtLowLow.Enabled = false;
            this.txtLowLow.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.txtLowLow.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtLowLow.Location = new System.Drawing.Point(164, 96);
            this.txtLowLow.MaxLength = 7;
            this.txtLowLow.Name = "txtLowLow";
            this.txtLowLow.pDecimal = true;
            this.txtLowLow.pDecimalLength = 1;
            this.txtLowLow.pMinus = true;
            this.txtLowLow.Size = new System.Drawing.Size(90, 23);
            this.txtLowLow.TabIndex = 10;
            this.txtLowLow.Text = "";
            this.txtLowLow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblunit4
            // 
            this.lblunit4.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblunit4.Location = new System.Drawing.Point(258, 97);
            this.lblunit4.Name = "lblunit4";
            this.lblunit4.Size = new System.Drawing.Size(60, 22);
            this.lblunit4.TabIndex = 11;
            this.lblunit4.Text = "";
            this.lblunit4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblunit4.UseMnemonic = false;
            // 
            // chkUpDev
            // 
            this.chkUpDev.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.chkUpDev.Location = new System.Drawing.Point(6, 127);
            this.chkUpDev.Name = "chkUpDev";
            this.chkUpDev.Size = new System.Drawing.Size(150, 22);
            this.chkUpDev.TabIndex = 12;
            this.chkUpDev.Text = "上昇変化率警報";
            this.chkUpDev.UseVisualStyleBackColor = true;
            this.chkUpDev.CheckedChanged += new System.EventHandler(this.chkUpDev_CheckedChanged);
            // 
            // txtUpDev
            // 
            this.txtUpDev.Enabled = false;
            this.txtUpDev.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.txtUpDev.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtUpDev.Location = new System.Drawing.Point(164, 126);
            this.txtUpDev.MaxLength = 7;
            this.txtUpDev.Name = "txtUpDev";
            this.txtUpDev.pDecimal = true;
            this.txtUpDev.pDecimalLength = 1;
            this.txtUpDev.Size = new System.Drawing.Size(90, 23);
            this.txtUpDev.TabIndex = 13;
            this.txtUpDev.Text = "";
            this.txtUpDev.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblunit5
            // 
            this.lblunit5.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblunit5.Location = new System.Drawing.Point(258, 127);
            this.lblunit5.Name = "lblunit5";
            this.lblunit5.Size = new System.Drawing.Size(60, 22);
            this.lblunit5.TabIndex = 14;
            this.lblunit5.Text = "";
            this.lblunit5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblunit5.UseMnemonic = false;
            // 
            // chkDownDev
            // 
            this.chkDownDev.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.chkDownDev.Location = new System.Drawing.Point(6, 157);
            this.chkDownDev.Name = "chkDownDev";
            this.chkDownDev.Size = new System.Drawing.Size(150, 22);
            this.chkDownDev.TabIndex = 15;
            this.chkDownDev.Text = "下降変化率警報";
            this.chkDownDev.UseVisualStyleBackColor = true;
            this.chkDownDev.CheckedChanged += new System.EventHandler(this.chkDownDev_CheckedChanged);
            // 
            // txtDownDev
            // 
            this.txtDownDev.Enabled = false;
            this.txtDownDev.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.txtDownDev.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtDownDev.Location = new System.Drawing.Point(164, 156);
            this.txtDownDev.MaxLength = 7;
            this.txtDownDev.Name = "txtDownDev";
            this.txtDownDev.pDecimal = true;
            this.txtDownDev.pDecimalLength = 1;
            this.txtDownDev.Size = new System.Drawing.Size(90, 23);
            this.txtDownDev.TabIndex = 16;
            this.txtDownDev.Text = "";
            this.txtDownDev.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblunit6
            // 
            this.lblunit6.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblunit6.Location = new System.Drawing.Point(258, 157);
            this.lblunit6.Name = "lblunit6";
            this.lblunit6.Size = new System.Drawing.Size(60, 22);
            this.lblunit6.TabIndex = 17;
            this.lblunit6.Text = "";
            this.lblunit6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblunit6.UseMnemonic = false;
            // 
            // lblUpDownNum
            // 
            this.lblUpDownNum.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblUpDownNum.Location = new System.Drawing.Point(6, 187);
            this.lblUpDownNum.Name = "lblUpDownNum";
            this.lblUpDownNum.Size = new System.Drawing.Size(156, 22);
            this.lblUpDownNum.TabIndex = 18;
            this.lblUpDownNum.Text = "変化率警報成立条件";
            this.lblUpDownNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblUpDownNum.UseMnemonic = false;
            // 
            // numUpDown
            // 
            this.numUpDown.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.numUpDown.Location = new System.Drawing.Point(164, 186);
            this.numUpDown.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
            this.numUpDown.Name = "numUpDown";
            this.numUpDown.Size = new System.Drawing.Size(60, 23);
            this.numUpDown.TabIndex = 19;
            // 
            // lblUpDownUnit
            // 
            this.lblUpDownUnit.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblUpDownUnit.Location = new System.Drawing.Point(228, 187);
            this.lblUpDownUnit.Name = "lblUpDownUnit";
            this.lblUpDownUnit.Size = new System.Drawing.Size(30, 22);
            this.lblUpDownUnit.TabIndex = 20;
            this.lblUpDownUnit.Text = "回";
            this.lblUpDownUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblUpDownUnit.UseMnemonic = false;
            // 
            // chkAddition
            // 
            this.chkAddition.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.chkAddition.Location = new System.Drawing.Point(6, 217);
            this.chkAddition.Name = "chkAddition";
            this.chkAddition.Size = new System.Drawing.Size(92, 22);
            this.chkAddition.TabIndex = 21;
            this.chkAddition.Text = "積算警報";
            this.chkAddition.UseVisualStyleBackColor = true;
            this.chkAddition.CheckedChanged += new System.EventHandler(this.chkAddition_CheckedChanged);
            // 
            // cmbAddition
            // 
            this.cmbAddition.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAddition.Enabled = false;
            this.cmbAddition.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.cmbAddition.FormattingEnabled = true;
            this.cmbAddition.Items.AddRange(new object[] { "下限", "上限" });
            this.cmbAddition.Location = new System.Drawing.Point(100, 216);
            this.cmbAddition.Name = "cmbAddition";
            this.cmbAddition.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbAddition.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbAddition.pCheckValue = null;
            this.cmbAddition.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbAddition.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbAddition.Size = new System.Drawing.Size(60, 24);
            this.cmbAddition.TabIndex = 22;
            // 
            // txtAddition
            // 
            this.txtAddition.Enabled = false;
            this.txtAddition.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.txtAddition.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtAddition.Location = new System.Drawing.Point(164, 216);
            this.txtAddition.MaxLength = 7;
            this.txtAddition.Name = "txtAddition";
            this.txtAddition.pDecimal = true;
            this.txtAddition.pDecimalLength = 1;
            this.txtAddition.Size = new System.Drawing.Size(90, 23);
            this.txtAddition.TabIndex = 23;
            this.txtAddition.Text = "";
            this.txtAddition.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblAddLow
            // 
            this.lblAddLow.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblAddLow.Location = new System.Drawing.Point(258, 217);
            this.lblAddLow.Name = "lblAddLow";
            this.lblAddLow.Size = new System.Drawing.Size(80, 22);
            this.lblAddLow.TabIndex = 24;
            this.lblAddLow.Text = "・Day";
            this.lblAddLow.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAddLow.UseMnemonic = false;
            // 
            // lblAdd
            // 
            this.lblAdd.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblAdd.Location = new System.Drawing.Point(24, 247);
            this.lblAdd.Name = "lblAdd";
            this.lblAdd.Size = new System.Drawing.Size(136, 22);
            this.lblAdd.TabIndex = 25;
            this.lblAdd.Text = "積算基準値";
            this.lblAdd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAdd.UseMnemonic = false;
            // 
            // txtAdditiondf
            // 
            this.txtAdditiondf.Enabled = false;
            this.txtAdditiondf.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.txtAdditiondf.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtAdditiondf.Location = new System.Drawing.Point(164, 246);
            this.txtAdditiondf.MaxLength = 7;
            this.txtAdditiondf.Name = "txtAdditiondf";
            this.txtAdditiondf.pDecimal = true;
            this.txtAdditiondf.pDecimalLength = 1;
            this.txtAdditiondf.pMinus = true;
            this.txtAdditiondf.Size = new System.Drawing.Size(90, 23);
            this.txtAdditiondf.TabIndex = 26;
            this.txtAdditiondf.Text = "";
            this.txtAdditiondf.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblAdddf
            // 
            this.lblAdddf.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblAdddf.Location = new System.Drawing.Point(258, 247);
            this.lblAdddf.Name = "lblAdddf";
            this.lblAdddf.Size = new System.Drawing.Size(60, 22);
            this.lblAdddf.TabIndex = 27;
            this.lblAdddf.Text = "";
            this.lblAdddf.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAdddf.UseMnemonic = false;
            // 
            // lblOffset
            // 
            this.lblOffset.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblOffset.Location = new System.Drawing.Point(340, 7);
            this.lblOffset.Name = "lblOffset";
            this.lblOffset.Size = new System.Drawing.Size(100, 22);
            this.lblOffset.TabIndex = 28;
            this.lblOffset.Text = "オフセット";
            this.lblOffset.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblOffset.UseMnemonic = false;
            // 
            // txtOffset
            // 
            this.txtOffset.Enabled = true;
            this.txtOffset.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.txtOffset.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtOffset.Location = new System.Drawing.Point(444, 6);
            this.txtOffset.MaxLength = 7;
            this.txtOffset.Name = "txtOffset";
            this.txtOffset.pDecimal = true;
            this.txtOffset.pDecimalLength = 1;
            this.txtOffset.pMinus = true;
            this.txtOffset.Size = new System.Drawing.Size(56, 23);
            this.txtOffset.TabIndex = 29;
            this.txtOffset.Text = "0.0";
            this.txtOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lblOffsetunit
            // 
            this.lblOffsetunit.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblOffsetunit.Location = new System.Drawing.Point(502, 7);
            this.lblOffsetunit.Name = "lblOffsetunit";
            this.lblOffsetunit.Size = new System.Drawing.Size(34, 22);
            this.lblOffsetunit.TabIndex = 30;
            this.lblOffsetunit.Text = "";
            this.lblOffsetunit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblOffsetunit.UseMnemonic = false;
            // 
            // lblWarningNum
            // 
            this.lblWarningNum.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblWarningNum.Location = new System.Drawing.Point(340, 37);
            this.lblWarningNum.Name = "lblWarningNum";
            this.lblWarningNum.Size = new System.Drawing.Size(100, 22);
            this.lblWarningNum.TabIndex = 31;
            this.lblWarningNum.Text = "警報遅延回数";
            this.lblWarningNum.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWarningNum.UseMnemonic = false;
            // 
            // numWarningNum
            // 
            this.numWarningNum.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.numWarningNum.Location = new System.Drawing.Point(444, 36);
            this.numWarningNum.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numWarningNum.Name = "numWarningNum";
            this.numWarningNum.Size = new System.Drawing.Size(56, 23);
            this.numWarningNum.TabIndex = 32;
            // 
            // lblWarningNumUnit
            // 
            this.lblWarningNumUnit.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblWarningNumUnit.Location = new System.Drawing.Point(502, 37);
            this.lblWarningNumUnit.Name = "lblWarningNumUnit";
            this.lblWarningNumUnit.Size = new System.Drawing.Size(34, 22);
            this.lblWarningNumUnit.TabIndex = 33;
            this.lblWarningNumUnit.Text = "回";
            this.lblWarningNumUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblWarningNumUnit.UseMnemonic = false;
            // 
            // lblPulseValue
            // 
            this.lblPulseValue.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblPulseValue.Location = new System.Drawing.Point(0, 4);
            this.lblPulseValue.Name = "lblPulseValue";
            this.lblPulseValue.Size = new System.Drawing.Size(100, 22);
            this.lblPulseValue.TabIndex = 34;
            this.lblPulseValue.Text = "パルス値";
            this.lblPulseValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPulseValue.UseMnemonic = false;
            // 
            // txtPulseValue
            // 
            this.txtPulseValue.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.txtPulseValue.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtPulseValue.Location = new System.Drawing.Point(104, 3);
            this.txtPulseValue.MaxLength = 5;
            this.txtPulseValue.Name = "txtPulseValue";
            this.txtPulseValue.Size = new System.Drawing.Size(80, 23);
            this.txtPulseValue.TabIndex = 35;
            this.txtPulseValue.Text = "---";
            this.txtPulseValue.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtPulseValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPulseValue_KeyPress);
            this.txtPulseValue.Leave += new System.EventHandler(this.txtPulseValue_Leave);
            // 
            // lblPulseUnit
            // 
            this.lblPulseUnit.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.lblPulseUnit.Location = new System.Drawing.Point(0, 34);
            this.lblPulseUnit.Name = "lblPulseUnit";
            this.lblPulseUnit.Size = new System.Drawing.Size(100, 22);
            this.lblPulseUnit.TabIndex = 36;
            this.lblPulseUnit.Text = "パルス単位";
            this.lblPulseUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPulseUnit.UseMnemonic = false;
            // 
            // cmbPulseUnit
            // 
            this.cmbPulseUnit.Font = new System.Drawing.Font("MS UI Gothic", 12F);
            this.cmbPulseUnit.FormattingEnabled = true;
            this.cmbPulseUnit.Location = new System.Drawing.Point(104, 33);
            this.cmbPulseUnit.MaxLength = 4;
            this.cmbPulseUnit.Name = "cmbPulseUnit";
            this.cmbPulseUnit.pCangingBackColor = System.Drawing.Color.Yellow;
            this.cmbPulseUnit.pCangingForeColor = System.Drawing.Color.Black;
            this.cmbPulseUnit.pCheckValue = null;
            this.cmbPulseUnit.pDefaultBackColor = System.Drawing.Color.Empty;
            this.cmbPulseUnit.pDefaultForeColor = System.Drawing.Color.Empty;
            this.cmbPulseUnit.pMaxByteLength = 4;
            this.cmbPulseUnit.Size = new System.Drawing.Size(80, 24);
            this.cmbPulseUnit.TabIndex = 37;
            // 
            // pnPulus
            // 
            this.pnPulus.Controls.Add(this.lblPulseValue);
            this.pnPulus.Controls.Add(this.txtPulseValue);
            this.pnPulus.Controls.Add(this.lblPulseUnit);
            this.pnPulus.Controls.Add(this.cmbPulseUnit);
            this.pnPulus.Enabled = false;
            this.pnPulus.Location = new System.Drawing.Point(340, 70);
            this.pnPulus.Name = "pnPulus";
            this.pnPulus.Size = new System.Drawing.Size(192, 62);
            this.pnPulus.TabIndex = 38;
            // 
            // ucCH
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pnPulus);
            this.Controls.Add(this.lblWarningNumUnit);
            this.Controls.Add(this.numWarningNum);
            this.Controls.Add(this.lblWarningNum);
            this.Controls.Add(this.lblOffsetunit);
            this.Controls.Add(this.txtOffset);
            this.Controls.Add(this.lblOffset);
            this.Controls.Add(this.lblAdddf);
            this.Controls.Add(this.txtAdditiondf);
            this.Controls.Add(this.lblAdd);
            this.Controls.Add(this.lblAddLow);
            this.Controls.Add(this.txtAddition);
            this.Controls.Add(this.cmbAddition);
            this.Controls.Add(this.chkAddition);
            this.Controls.Add(this.lblUpDownUnit);
            this.Controls.Add(this.numUpDown);
            this.Controls.Add(this.lblUpDownNum);
            this.Controls.Add(this.lblunit6);
            this.Controls.Add(this.txtDownDev);
            this.Controls.Add(this.chkDownDev);
            this.Controls.Add(this.lblunit5);
            this.Controls.Add(this.txtUpDev);
            this.Controls.Add(this.chkUpDev);
            this.Controls.Add(this.lblunit4);
            this.Controls.Add(this.txtLowLow);
            this.Controls.Add(this.chkLowLow);
            this.Controls.Add(this.lblunit3);
            this.Controls.Add(this.txtLow);
            this.Controls.Add(this.chkLow);
            this.Controls.Add(this.lblunit2);
            this.Controls.Add(this.txtHi);
            this.Controls.Add(this.chkHi);
            this.Controls.Add(this.lblunit1);
            this.Controls.Add(this.txtHiHi);
            this.Controls.Add(this.chkHiHi);
            this.Name = "ucCH";
            this.Size = new System.Drawing.Size(537, 318);
            ((System.ComponentModel.ISupportInitialize)(this.numUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numWarningNum)).EndInit();
            this.pnPulus.ResumeLayout(false);
            this.pnPulus.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        public System.Windows.Forms.CheckBox chkHiHi;
        public AnalysisMD.NumTextBox txtHiHi;
        public System.Windows.Forms.Label lblunit1;
        public System.Windows.Forms.CheckBox chkHi;
        public AnalysisMD.NumTextBox txtHi;
        private System.Windows.Forms.Label lblunit2;
        public System.Windows.Forms.CheckBox chkLow;
        public AnalysisMD.NumTextBox txtLow;
        private System.Windows.Forms.Label lblunit3;
        public System.Windows.Forms.CheckBox chkLowLow;
        public AnalysisMD.NumTextBox txtLowLow;
        private System.Windows.Forms.Label lblunit4;
        public System.Windows.Forms.CheckBox chkUpDev;
        public AnalysisMD.NumTextBox txtUpDev;
        private System.Windows.Forms.Label lblunit5;
        public System.Windows.Forms.CheckBox chkDownDev;
        public AnalysisMD.NumTextBox txtDownDev;
        private System.Windows.Forms.Label lblunit6;
        public System.Windows.Forms.Label lblUpDownNum;
        public AnalysisMD.ExNumericUpDown numUpDown;
        public System.Windows.Forms.Label lblUpDownUnit;
        public System.Windows.Forms.CheckBox chkAddition;
        public AnalysisMD.ctl.ExComboBox cmbAddition;
        public AnalysisMD.NumTextBox txtAddition;
        public System.Windows.Forms.Label lblAddLow;
        public System.Windows.Forms.Label lblAdd;
        public AnalysisMD.NumTextBox txtAdditiondf;
        public System.Windows.Forms.Label lblAdddf;
        public System.Windows.Forms.Label lblOffset;
        public AnalysisMD.NumTextBox txtOffset;
        public System.Windows.Forms.Label lblOffsetunit;
        private System.Windows.Forms.Label lblWarningNum;
        public AnalysisMD.ExNumericUpDown numWarningNum;
        private System.Windows.Forms.Label lblWarningNumUnit;
        private System.Windows.Forms.Label lblPulseValue;
        public System.Windows.Forms.TextBox txtPulseValue;
        private System.Windows.Forms.Label lblPulseUnit;
        public AnalysisMD.ctl.ExComboBox cmbPulseUnit;
        public System.Windows.Forms.Panel pnPulus;
    }
}
