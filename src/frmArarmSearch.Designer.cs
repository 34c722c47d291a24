using System.Windows.Forms;

namespace AnalysisMD
{
	partial class frmArarmSearch
	{
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Dispose any resources being used.
		/// </summary>
		/// <param name="disposing">true if disposing resources; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.btnSearch = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.ucPeriod1 = new AnalysisMD.uc.ucPeriod();
			this.cmbTransmitter = new AnalysisMD.ctl.ExComboBox();
			this.chkTransmitter = new System.Windows.Forms.CheckBox();
			this.chkPeriod = new System.Windows.Forms.CheckBox();
			this.gpPeriod = new System.Windows.Forms.GroupBox();
			this.gpPeriod.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnSearch
			// 
			this.btnSearch.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnSearch.Location = new System.Drawing.Point(81, 352);
			this.btnSearch.Name = "btnSearch";
			this.btnSearch.Size = new System.Drawing.Size(108, 28);
			this.btnSearch.TabIndex = 65;
			this.btnSearch.Text = "検索";
			this.btnSearch.UseVisualStyleBackColor = true;
			this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
			// 
			// btnClose
			// 
			this.btnClose.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.btnClose.Location = new System.Drawing.Point(254, 352);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(108, 28);
			this.btnClose.TabIndex = 66;
			this.btnClose.Text = "閉じる";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// ucPeriod1
			// 
			this.ucPeriod1.EndGroupNameSize = 12F;
			this.ucPeriod1.Location = new System.Drawing.Point(41, 23);
			this.ucPeriod1.Name = "ucPeriod1";
			this.ucPeriod1.Size = new System.Drawing.Size(254, 198);
			this.ucPeriod1.StartGroupNameSize = 12F;
			this.ucPeriod1.TabIndex = 67;
			// 
			// cmbTransmitter
			// 
			this.cmbTransmitter.BackColor = System.Drawing.Color.White;
			this.cmbTransmitter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbTransmitter.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmbTransmitter.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.cmbTransmitter.FormattingEnabled = true;
			this.cmbTransmitter.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.cmbTransmitter.Location = new System.Drawing.Point(210, 23);
			this.cmbTransmitter.Name = "cmbTransmitter";
			this.cmbTransmitter.pCangingBackColor = System.Drawing.Color.Yellow;
			this.cmbTransmitter.pCangingForeColor = System.Drawing.Color.Black;
			this.cmbTransmitter.pCheckValue = null;
			this.cmbTransmitter.pDefaultBackColor = System.Drawing.Color.White;
			this.cmbTransmitter.pDefaultForeColor = System.Drawing.Color.Empty;
			this.cmbTransmitter.Size = new System.Drawing.Size(178, 24);
			this.cmbTransmitter.TabIndex = 68;
			// 
			// chkTransmitter
			// 
			this.chkTransmitter.AutoSize = true;
			this.chkTransmitter.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.chkTransmitter.Location = new System.Drawing.Point(52, 25);
			this.chkTransmitter.Name = "chkTransmitter";
			this.chkTransmitter.Size = new System.Drawing.Size(152, 20);
			this.chkTransmitter.TabIndex = 71;
			this.chkTransmitter.Text = "送信器名称で検索";
			this.chkTransmitter.UseVisualStyleBackColor = true;
			this.chkTransmitter.CheckedChanged += new System.EventHandler(this.chkTransmitter_CheckedChanged);
			// 
			// chkPeriod
			// 
			this.chkPeriod.AutoSize = true;
			this.chkPeriod.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			this.chkPeriod.Location = new System.Drawing.Point(52, 72);
			this.chkPeriod.Name = "chkPeriod";
			this.chkPeriod.Size = new System.Drawing.Size(104, 20);
			this.chkPeriod.TabIndex = 72;
			this.chkPeriod.Text = "日時で検索";
			this.chkPeriod.UseVisualStyleBackColor = true;
			this.chkPeriod.CheckedChanged += new System.EventHandler(this.chkPeriod_CheckedChanged);
			// 
			// gpPeriod
			// 
			this.gpPeriod.Controls.Add(this.ucPeriod1);
			this.gpPeriod.Location = new System.Drawing.Point(41, 75);
			this.gpPeriod.Name = "gpPeriod";
			this.gpPeriod.Size = new System.Drawing.Size(333, 234);
			this.gpPeriod.TabIndex = 73;
			this.gpPeriod.TabStop = false;
			// 
			// frmArarmSearch
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.ClientSize = new System.Drawing.Size(441, 413);
			this.Controls.Add(this.cmbTransmitter);
			this.Controls.Add(this.chkTransmitter);
			this.Controls.Add(this.chkPeriod);
			this.Controls.Add(this.gpPeriod);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnSearch);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmArarmSearch";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "警報履歴検索";
			this.Load += new System.EventHandler(this.frmArarmSerach_Load);
			this.gpPeriod.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button btnSearch;
		private System.Windows.Forms.Button btnClose;
		private AnalysisMD.uc.ucPeriod ucPeriod1;
		private AnalysisMD.ctl.ExComboBox cmbTransmitter;
		private System.Windows.Forms.CheckBox chkTransmitter;
		private System.Windows.Forms.CheckBox chkPeriod;
		private System.Windows.Forms.GroupBox gpPeriod;

	}
}
