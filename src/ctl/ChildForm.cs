using System;
using System.Windows.Forms;

namespace AnalysisMD.ctl {
	/// <summary>
	/// メニュー画面から開く子画面の基底フォーム（共通データ・通信・メッセージ・メニュー画面）
	/// </summary>
	public class ChildForm : BaseForm {

		#region ( member変数 )
		/// <summary>
		/// 共通データ
		/// </summary>
		protected GlobalData m_data;
		/// <summary>
		/// 受信器との通信
		/// </summary>
		protected ComMD m_com;
		/// <summary>
		/// メッセージ表示
		/// </summary>
		protected AnalysisMD.Message m_msg;
		/// <summary>
		/// メニュー画面
		/// </summary>
		private frmMenu m_menuform;
		#endregion

		#region ( Init )
		public ChildForm() {
			m_msg = new AnalysisMD.Message();
			m_msg.p_Ownerform = this;
		}
		#endregion

		#region ( プロパティ )
		/// <summary>
		/// 共通データ
		/// </summary>
		public GlobalData p_data {
			get { return m_data; }
			set { m_data = value; }
		}

		/// <summary>
		/// 受信器との通信
		/// </summary>
		public ComMD p_Com {
			get { return m_com; }
			set { m_com = value; }
		}

		/// <summary>
		/// 呼び出し元のメニュー画面
		/// </summary>
		public frmMenu p_MenuForm {
			get { return m_menuform; }
			set { m_menuform = value; }
		}
		#endregion
	}
}
