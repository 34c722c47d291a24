using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
	public partial class frmDataRead
	{
		private IContainer components;

		private Button btnRead;

		private ProgressBar proglog;

		private Button btnCancel;

		private GroupBox gpSelect;

		private Button btnNottransmitter;

		private Button btnAlltransmitter;

		public DataGridView dgvTransmitterItiran;

		private GroupBox gpperiod;

		private AnalysisMD.uc.ucPeriod ucPeriod;

		private ExLabel lblStatus;

		public RadioButton rdoPeriod;

		public RadioButton rdoAll;

		private NumericUpDown LogNums;

		public RadioButton rdoDataNum;

		private Label lblName;

		private Label lbl1;

		private Label label1;

		private ExComboBox cmbReceiver;

		private DataGridViewCheckBoxColumn colCheck;

		private DataGridViewTextBoxColumn col送信器名;

		private DataGridViewTextBoxColumn col送信器ID;

		private DataGridViewTextBoxColumn col最新データ時刻;

		private DataGridViewTextBoxColumn col最古欠損時刻;

		private DataGridViewTextBoxColumn col欠損データ数;

		public Label lblsec;

		public ExComboBox cmbSec;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
			btnRead = new Button();
			proglog = new ProgressBar();
			btnCancel = new Button();
			gpSelect = new GroupBox();
			btnNottransmitter = new Button();
			btnAlltransmitter = new Button();
			dgvTransmitterItiran = new DataGridView();
			colCheck = new DataGridViewCheckBoxColumn();
			col送信器名 = new DataGridViewTextBoxColumn();
			col送信器ID = new DataGridViewTextBoxColumn();
			col最新データ時刻 = new DataGridViewTextBoxColumn();
			col最古欠損時刻 = new DataGridViewTextBoxColumn();
			col欠損データ数 = new DataGridViewTextBoxColumn();
			gpperiod = new GroupBox();
			rdoDataNum = new RadioButton();
			ucPeriod = new AnalysisMD.uc.ucPeriod();
			LogNums = new NumericUpDown();
			rdoAll = new RadioButton();
			rdoPeriod = new RadioButton();
			lblStatus = new ExLabel();
			lblName = new Label();
			lbl1 = new Label();
			label1 = new Label();
			cmbReceiver = new ExComboBox();
			lblsec = new Label();
			cmbSec = new ExComboBox();
			gpSelect.SuspendLayout();
			((ISupportInitialize)dgvTransmitterItiran).BeginInit();
			gpperiod.SuspendLayout();
			((ISupportInitialize)LogNums).BeginInit();
			SuspendLayout();
			// 
			// btnRead
			// 
			btnRead.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnRead.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
			btnRead.Location = new Point(12, 592);
			btnRead.Name = "btnRead";
			btnRead.Size = new Size(111, 39);
			btnRead.TabIndex = 7;
			btnRead.Text = "データ収集";
			btnRead.UseVisualStyleBackColor = true;
			btnRead.Click += btnRead_Click;
			// 
			// proglog
			// 
			proglog.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			proglog.Location = new Point(12, 561);
			proglog.Name = "proglog";
			proglog.Size = new Size(266, 25);
			proglog.TabIndex = 6;
			// 
			// btnCancel
			// 
			btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			btnCancel.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
			btnCancel.Location = new Point(172, 592);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(106, 39);
			btnCancel.TabIndex = 9;
			btnCancel.Text = "閉じる";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += btnCancel_Click;
			// 
			// gpSelect
			// 
			gpSelect.Controls.Add(btnNottransmitter);
			gpSelect.Controls.Add(btnAlltransmitter);
			gpSelect.Location = new Point(9, 72);
			gpSelect.Name = "gpSelect";
			gpSelect.Size = new Size(278, 81);
			gpSelect.TabIndex = 13;
			gpSelect.TabStop = false;
			gpSelect.Text = "送信器選択";
			// 
			// btnNottransmitter
			// 
			btnNottransmitter.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
			btnNottransmitter.Location = new Point(142, 24);
			btnNottransmitter.Name = "btnNottransmitter";
			btnNottransmitter.Size = new Size(130, 39);
			btnNottransmitter.TabIndex = 13;
			btnNottransmitter.Text = "全送信器選択解除";
			btnNottransmitter.UseVisualStyleBackColor = true;
			btnNottransmitter.Click += btnNottransmitter_Click;
			// 
			// btnAlltransmitter
			// 
			btnAlltransmitter.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
			btnAlltransmitter.Location = new Point(6, 24);
			btnAlltransmitter.Name = "btnAlltransmitter";
			btnAlltransmitter.Size = new Size(130, 39);
			btnAlltransmitter.TabIndex = 12;
			btnAlltransmitter.Text = "全送信器選択";
			btnAlltransmitter.UseVisualStyleBackColor = true;
			btnAlltransmitter.Click += btnAlltransmitter_Click;
			// 
			// dgvTransmitterItiran
			// 
			dgvTransmitterItiran.AllowUserToAddRows = false;
			dgvTransmitterItiran.AllowUserToDeleteRows = false;
			dgvTransmitterItiran.AllowUserToResizeColumns = false;
			dgvTransmitterItiran.AllowUserToResizeRows = false;
			dgvTransmitterItiran.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			dgvTransmitterItiran.BackgroundColor = SystemColors.ControlLight;
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = Color.LightSteelBlue;
			dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25f);
			dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
			dgvTransmitterItiran.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			dgvTransmitterItiran.ColumnHeadersHeight = 35;
			dgvTransmitterItiran.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			dgvTransmitterItiran.Columns.AddRange(new DataGridViewColumn[] { colCheck, col送信器名, col送信器ID, col最新データ時刻, col最古欠損時刻, col欠損データ数 });
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = SystemColors.Window;
			dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25f);
			dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = Color.LightSkyBlue;
			dataGridViewCellStyle2.SelectionForeColor = Color.Black;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
			dgvTransmitterItiran.DefaultCellStyle = dataGridViewCellStyle2;
			dgvTransmitterItiran.EnableHeadersVisualStyles = false;
			dgvTransmitterItiran.Location = new Point(294, 0);
			dgvTransmitterItiran.Name = "dgvTransmitterItiran";
			dgvTransmitterItiran.RowHeadersVisible = false;
			dgvTransmitterItiran.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
			dgvTransmitterItiran.RowsDefaultCellStyle = dataGridViewCellStyle3;
			dgvTransmitterItiran.RowTemplate.DefaultCellStyle.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
			dgvTransmitterItiran.RowTemplate.Height = 26;
			dgvTransmitterItiran.Size = new Size(677, 645);
			dgvTransmitterItiran.TabIndex = 16;
			dgvTransmitterItiran.CellMouseClick += dgvTransmitterItiran_CellMouseClick;
			dgvTransmitterItiran.CellMouseDoubleClick += dgvTransmitterItiran_CellMouseDoubleClick;
			// 
			// colCheck
			// 
			colCheck.HeaderText = "";
			colCheck.Name = "colCheck";
			colCheck.Resizable = DataGridViewTriState.False;
			colCheck.Width = 30;
			// 
			// col送信器名
			// 
			col送信器名.HeaderText = "送信器名";
			col送信器名.Name = "col送信器名";
			col送信器名.ReadOnly = true;
			col送信器名.Resizable = DataGridViewTriState.True;
			col送信器名.SortMode = DataGridViewColumnSortMode.NotSortable;
			col送信器名.Width = 155;
			// 
			// col送信器ID
			// 
			dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleRight;
			col送信器ID.DefaultCellStyle = dataGridViewCellStyle4;
			col送信器ID.HeaderText = "送信器ID";
			col送信器ID.Name = "col送信器ID";
			col送信器ID.ReadOnly = true;
			col送信器ID.Resizable = DataGridViewTriState.True;
			col送信器ID.SortMode = DataGridViewColumnSortMode.NotSortable;
			col送信器ID.Width = 80;
			// 
			// col最新データ時刻
			// 
			col最新データ時刻.HeaderText = "最新データ時刻";
			col最新データ時刻.Name = "col最新データ時刻";
			col最新データ時刻.ReadOnly = true;
			col最新データ時刻.Resizable = DataGridViewTriState.True;
			col最新データ時刻.SortMode = DataGridViewColumnSortMode.NotSortable;
			col最新データ時刻.Width = 130;
			// 
			// col最古欠損時刻
			// 
			dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
			col最古欠損時刻.DefaultCellStyle = dataGridViewCellStyle5;
			col最古欠損時刻.HeaderText = "    最古欠損時刻       (PC内16000データ以内)";
			col最古欠損時刻.Name = "col最古欠損時刻";
			col最古欠損時刻.ReadOnly = true;
			col最古欠損時刻.SortMode = DataGridViewColumnSortMode.NotSortable;
			col最古欠損時刻.Width = 130;
			// 
			// col欠損データ数
			// 
			dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
			col欠損データ数.DefaultCellStyle = dataGridViewCellStyle6;
			col欠損データ数.HeaderText = "    最新欠損時刻       (PC内16000データ以内)";
			col欠損データ数.Name = "col欠損データ数";
			col欠損データ数.ReadOnly = true;
			col欠損データ数.Resizable = DataGridViewTriState.True;
			col欠損データ数.SortMode = DataGridViewColumnSortMode.NotSortable;
			col欠損データ数.Width = 130;
			// 
			// gpperiod
			// 
			gpperiod.Controls.Add(lblsec);
			gpperiod.Controls.Add(rdoDataNum);
			gpperiod.Controls.Add(cmbSec);
			gpperiod.Controls.Add(ucPeriod);
			gpperiod.Controls.Add(LogNums);
			gpperiod.Controls.Add(rdoAll);
			gpperiod.Controls.Add(rdoPeriod);
			gpperiod.Location = new Point(9, 159);
			gpperiod.Name = "gpperiod";
			gpperiod.Size = new Size(278, 318);
			gpperiod.TabIndex = 23;
			gpperiod.TabStop = false;
			gpperiod.Text = "期間指定";
			// 
			// rdoDataNum
			// 
			rdoDataNum.AutoSize = true;
			rdoDataNum.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			rdoDataNum.Location = new Point(17, 52);
			rdoDataNum.Name = "rdoDataNum";
			rdoDataNum.Size = new Size(140, 20);
			rdoDataNum.TabIndex = 67;
			rdoDataNum.TabStop = true;
			rdoDataNum.Text = "データ数を指定する";
			rdoDataNum.UseVisualStyleBackColor = true;
			rdoDataNum.CheckedChanged += rdoDataNum_CheckedChanged;
			// 
			// ucPeriod
			// 
			ucPeriod.EndGroupName = "収集終了日時";
			ucPeriod.EndGroupNameSize = 9f;
			ucPeriod.Location = new Point(4, 79);
			ucPeriod.Name = "ucPeriod";
			ucPeriod.Size = new Size(268, 216);
			ucPeriod.StartGroupName = "収集開始日時";
			ucPeriod.StartGroupNameSize = 9f;
			ucPeriod.TabIndex = 63;
			// 
			// LogNums
			// 
			LogNums.Font = new Font("Microsoft Sans Serif", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
			LogNums.Location = new Point(163, 50);
			LogNums.Maximum = new decimal(new int[] { 16000, 0, 0, 0 });
			LogNums.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			LogNums.Name = "LogNums";
			LogNums.Size = new Size(80, 24);
			LogNums.TabIndex = 25;
			LogNums.Value = new decimal(new int[] { 2000, 0, 0, 0 });
			// 
			// rdoAll
			// 
			rdoAll.AutoSize = true;
			rdoAll.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			rdoAll.Location = new Point(157, 19);
			rdoAll.Name = "rdoAll";
			rdoAll.Size = new Size(75, 20);
			rdoAll.TabIndex = 62;
			rdoAll.TabStop = true;
			rdoAll.Text = "全データ";
			rdoAll.UseVisualStyleBackColor = true;
			rdoAll.CheckedChanged += rdoAll_CheckedChanged;
			// 
			// rdoPeriod
			// 
			rdoPeriod.AutoSize = true;
			rdoPeriod.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			rdoPeriod.Location = new Point(17, 19);
			rdoPeriod.Name = "rdoPeriod";
			rdoPeriod.Size = new Size(121, 20);
			rdoPeriod.TabIndex = 61;
			rdoPeriod.TabStop = true;
			rdoPeriod.Text = "期間を指定する";
			rdoPeriod.UseVisualStyleBackColor = true;
			rdoPeriod.CheckedChanged += rdoPeriod_CheckedChanged;
			// 
			// lblStatus
			// 
			lblStatus.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			lblStatus.BackColor = Color.White;
			lblStatus.BorderStyle = BorderStyle.FixedSingle;
			lblStatus.Font = new Font("MS UI Gothic", 14.25f, FontStyle.Bold, GraphicsUnit.Point, 128);
			lblStatus.Location = new Point(13, 511);
			lblStatus.Name = "lblStatus";
			lblStatus.ProgressNum = 5;
			lblStatus.ProgressText = "収録データ収集中";
			lblStatus.Size = new Size(266, 44);
			lblStatus.TabIndex = 60;
			lblStatus.Text = "通信待機中";
			lblStatus.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// lblName
			// 
			lblName.BackColor = Color.White;
			lblName.BorderStyle = BorderStyle.FixedSingle;
			lblName.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
			lblName.Location = new Point(73, 40);
			lblName.Name = "lblName";
			lblName.Size = new Size(175, 21);
			lblName.TabIndex = 95;
			lblName.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// lbl1
			// 
			lbl1.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
			lbl1.Location = new Point(12, 40);
			lbl1.Name = "lbl1";
			lbl1.Size = new Size(54, 23);
			lbl1.TabIndex = 94;
			lbl1.Text = "名称：";
			lbl1.TextAlign = ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
			label1.Location = new Point(2, 15);
			label1.Name = "label1";
			label1.Size = new Size(64, 13);
			label1.TabIndex = 93;
			label1.Text = "受信器ID：";
			// 
			// cmbReceiver
			// 
			cmbReceiver.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbReceiver.Enabled = false;
			cmbReceiver.Font = new Font("MS UI Gothic", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 128);
			cmbReceiver.FormattingEnabled = true;
			cmbReceiver.Location = new Point(72, 12);
			cmbReceiver.Name = "cmbReceiver";
			cmbReceiver.pCangingBackColor = Color.Yellow;
			cmbReceiver.pCangingForeColor = Color.Black;
			cmbReceiver.pCheckValue = null;
			cmbReceiver.pDefaultBackColor = Color.Empty;
			cmbReceiver.pDefaultForeColor = Color.Empty;
			cmbReceiver.Size = new Size(176, 21);
			cmbReceiver.TabIndex = 92;
			// 
			// lblsec
			// 
			lblsec.Font = new Font("MS UI Gothic", 12f);
			lblsec.ImeMode = ImeMode.NoControl;
			lblsec.Location = new Point(235, 144);
			lblsec.Name = "lblsec";
			lblsec.Size = new Size(23, 19);
			lblsec.TabIndex = 97;
			lblsec.Text = "時";
			lblsec.TextAlign = ContentAlignment.MiddleLeft;
			lblsec.Visible = false;
			// 
			// cmbSec
			// 
			cmbSec.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbSec.Font = new Font("MS UI Gothic", 12f);
			cmbSec.FormattingEnabled = true;
			cmbSec.Location = new Point(190, 141);
			cmbSec.Name = "cmbSec";
			cmbSec.pCangingBackColor = Color.Yellow;
			cmbSec.pCangingForeColor = Color.Black;
			cmbSec.pCheckValue = null;
			cmbSec.pDefaultBackColor = Color.Empty;
			cmbSec.pDefaultForeColor = Color.Empty;
			cmbSec.Size = new Size(42, 24);
			cmbSec.TabIndex = 96;
			cmbSec.Visible = false;
			// 
			// frmDataRead
			// 
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			AutoScroll = false;
			ClientSize = new Size(972, 646);
			Controls.Add(lblName);
			Controls.Add(lbl1);
			Controls.Add(label1);
			Controls.Add(cmbReceiver);
			Controls.Add(lblStatus);
			Controls.Add(gpperiod);
			Controls.Add(dgvTransmitterItiran);
			Controls.Add(gpSelect);
			Controls.Add(btnCancel);
			Controls.Add(btnRead);
			Controls.Add(proglog);
			Font = new Font("Microsoft Sans Serif", 8.25f);
			MinimumSize = new Size(530, 645);
			Name = "frmDataRead";
			StartPosition = FormStartPosition.CenterScreen;
			Text = MESSAGE_TITLE;
			Load += frmDataRead_Load;
			FormClosed += frmDataRead_FormClosed;
			FormClosing += frmDataRead_FormClosing;
			gpSelect.ResumeLayout(false);
			((ISupportInitialize)dgvTransmitterItiran).EndInit();
			gpperiod.ResumeLayout(false);
			gpperiod.PerformLayout();
			((ISupportInitialize)LogNums).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
