using System.Windows.Forms;

namespace AnalysisMD.ctl {
	public partial class FlushButton : Button {

		//Dispose は、コンポーネント一覧に後処理を行うために、
		//	フォームで上書きされました。
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool disposing) {
			try {
				if (disposing && components != null) {
					components.Dispose();
				}
				//点滅タイマも止める
				if (disposing) {
					m_tmrWatch.Dispose();
				}
			} finally {
				base.Dispose(disposing);
			}
		}

		//Windows フォーム デザイナで必要です。
		private System.ComponentModel.IContainer components;

		//メモ: 以下のプロシージャは Windows フォーム デザイナで必要です。
		//Windows フォーム デザイナを使用して変更できます。  
		//コード エディタは使用しないでください。
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}

	}
}
