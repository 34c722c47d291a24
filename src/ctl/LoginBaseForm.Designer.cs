using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Microsoft.VisualBasic.CompilerServices;

namespace AnalysisMD.ctl {

	[DesignerGenerated()]
	public partial class LoginBaseForm : ChildForm {
		
		//Form は Dispose を上書きしてコンポーネント一覧を後始末します。
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		//Windows フォーム デザイナで必要です。
		private System.ComponentModel.IContainer components;
		
		//メモ: 以下のプロシージャは Windows フォーム デザイナで必要です。
		//Windows フォーム デザイナを使用して変更できます。  
		//コード エディタは使用しないでください。
		private System.Windows.Forms.Panel panel1;
		public System.Windows.Forms.Button btnOk;
		public System.Windows.Forms.Button btnCancel;
		public System.Windows.Forms.Panel panel3;
		public System.Windows.Forms.Panel panel2;
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			panel3 = new System.Windows.Forms.Panel();
			panel2 = new System.Windows.Forms.Panel();
			panel1 = new System.Windows.Forms.Panel();
			btnOk = new System.Windows.Forms.Button();
			btnCancel = new System.Windows.Forms.Button();
			panel3.SuspendLayout();
			panel1.SuspendLayout();
			this.SuspendLayout();
			//
			//Panel3
			//
			panel3.BackColor = Color.LightSteelBlue;
			panel3.Controls.Add(panel2);
			panel3.Location = new Point(43, 38);
			panel3.Name = "panel3";
			panel3.Size = new Size(444, 199);
			panel3.TabIndex = 2;
			//
			//Panel2
			//
			panel2.BackColor = Color.Gainsboro;
			panel2.Location = new Point(23, 15);
			panel2.Name = "panel2";
			panel2.Size = new Size(399, 172);
			panel2.TabIndex = 2;
			//
			//Panel1
			//
			panel1.Controls.Add(btnOk);
			panel1.Controls.Add(btnCancel);
			panel1.Location = new Point(43, 261);
			panel1.Name = "panel1";
			panel1.Size = new Size(452, 46);
			panel1.TabIndex = 5;
			//
			//btnOk
			//
			btnOk.BackColor = Color.CornflowerBlue;
			btnOk.Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, Convert.ToByte(128));
			btnOk.ForeColor = Color.White;
			btnOk.Location = new Point(240, 11);
			btnOk.Name = "btnOk";
			btnOk.Size = new Size(92, 27);
			btnOk.TabIndex = 5;
			btnOk.Text = "OK";
			btnOk.UseVisualStyleBackColor = false;
			//
			//btnCancel
			//
			btnCancel.BackColor = Color.CornflowerBlue;
			btnCancel.Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, Convert.ToByte(128));
			btnCancel.ForeColor = Color.White;
			btnCancel.Location = new Point(351, 11);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(92, 27);
			btnCancel.TabIndex = 6;
			btnCancel.Text = "キャンセル";
			btnCancel.UseVisualStyleBackColor = false;
			//
			//frmLoginBase
			//
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.ClientSize = new Size(533, 319);
			this.ControlBox = false;
			this.Controls.Add(panel1);
			this.Controls.Add(panel3);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximumSize = new Size(539, 347);
			this.MinimumSize = new Size(539, 347);
			this.Name = "LoginBaseForm";
			this.Text = "ワイヤレスウォッチャ ログイン";
			this.Load += frmLoginBase_Load;
			this.Paint += frmLoginBase_Paint;
			panel3.ResumeLayout(false);
			panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
        public LoginBaseForm()
        {
            //この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();
        }
	}
}
