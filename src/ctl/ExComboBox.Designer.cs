using System.Diagnostics;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.VisualBasic.CompilerServices;

namespace AnalysisMD.ctl {
	[DesignerGenerated()]
	public partial class ExComboBox : ComboBox
	{

		//Dispose は、コンポーネント一覧に後処理を行うために、
		//人によって上書きされました。
		[DebuggerNonUserCode()]
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Windows フォーム デザイナで必要です。
		private IContainer components;

		//メモ: 以下のプロシージャは Windows フォーム デザイナで必要です。
		//Windows フォーム デザイナを使用して変更できます。  
		//コード エディタは使用しないでください。
        [DebuggerStepThrough()]
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}
}
