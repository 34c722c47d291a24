using System;
using System.Threading;
using System.Windows.Forms;

namespace AnalysisMD.ctl {
	/// <summary>
	/// 全画面の基底フォーム（エラーログ・DB操作・排他制御・閉じるボタンの制御）
	/// </summary>
	public class BaseForm : Form {

		#region ( 定数 )
		/// <summary>
		/// ウィンドウクラススタイル：閉じるボタン無効
		/// </summary>
		private const int CS_NOCLOSE = 0x200;
		/// <summary>
		/// 排他制御の待ち時間（ミリ秒）
		/// </summary>
		private const int MONITOR_TIMEOUT = 80000;
		#endregion

		#region ( member変数 )
		/// <summary>
		/// エラーログ
		/// </summary>
		protected clsDebugLog m_debug = new clsDebugLog();
		/// <summary>
		/// DB操作（初めて使う時に作成する）
		/// </summary>
		private DataBaseOperations m_dboperations;
		/// <summary>
		/// 閉じるボタンの有効/無効
		/// </summary>
		private bool m_isclose = true;
		#endregion

		#region ( プロパティ )
		/// <summary>
		/// DB操作
		/// </summary>
		protected DataBaseOperations m_mdbopr {
			get {
				if (m_dboperations == null) {
					m_dboperations = new DataBaseOperations();
				}
				return m_dboperations;
			}
			set { m_dboperations = value; }
		}

		/// <summary>
		/// DB操作（子画面がメニュー画面の物を共有する）
		/// </summary>
		public DataBaseOperations p_MDBopr {
			get { return m_mdbopr; }
			set { m_mdbopr = value; }
		}

		/// <summary>
		/// 閉じるボタン（×）を有効にするか
		/// </summary>
		public bool p_IsClose {
			get { return m_isclose; }
			set {
				if (m_isclose != value) {
					m_isclose = value;
					// 作成済みのウィンドウはスタイルを作り直す
					if (IsHandleCreated) {
						RecreateHandle();
					}
				}
			}
		}

		/// <summary>
		/// 閉じるボタンの無効はクラススタイルで指定する
		/// </summary>
		protected override CreateParams CreateParams {
			get {
				CreateParams cp = base.CreateParams;
				if (!m_isclose) {
					cp.ClassStyle |= CS_NOCLOSE;
				}
				return cp;
			}
		}
		#endregion

		#region ( 排他制御 )
		/// <summary>
		/// 排他制御開始（フォーム自身をロックする）
		/// </summary>
		public void ThreadingMonitorEnter() {
			Monitor.TryEnter(this, MONITOR_TIMEOUT);
		}

		/// <summary>
		/// 排他制御終了
		/// </summary>
		public void ThreadingMonitorExit() {
			Monitor.Exit(this);
		}
		#endregion
	}
}
