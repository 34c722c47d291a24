/*
 * Starts the wireless watcher. It refuses a second running copy and Guest accounts, then hooks
 * global exception logging. It picks the start mode from the command line and the database state,
 * and takes the SQL Server instance from saved settings or a search dialog. After checking free
 * disk space it runs frmMenu on the UI thread. Each failed step returns from Main before the menu
 * is created. The mutex sits in a static field, so this process keeps holding it until it exits.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Security.Principal;
using System.IO;

namespace AnalysisMD {
	/// <summary>
	/// アプリケーション（ワイヤレスウォッチャ）の起動クラス
	/// </summary>
	/// <remarks>
	/// ビューワー（Program）と同じソースから作る2つ目のプログラム（app/MD8.csproj）。
	/// 起動モード 0:新規設定（設定がまだない） 1:保存された設定から起動 2:バックアップ（*.mdbak）から復元
	/// </remarks>
	internal static class AppProgram {

		/// <summary>
		/// 多重起動防止用（終了まで保持する）
		/// </summary>
		static Mutex mutexObject;

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		/// <param name="args">復元するバックアップファイル（*.mdbak）</param>
		[STAThread]
		static void Main(string[] args) {
			//--------------------------------------------
			//初期化
			GlobalData data = new GlobalData();
			string s = "ワイヤレスウォッチャ";

			//--------------------------------------------
			//多重起動のチェック
			try {
				// The Global\ prefix shares the name across all sessions on the machine; any
				// exception while creating it is treated like an instance already running.
				mutexObject = new Mutex(false, "Global\\MD8_Application");
			} catch (Exception) {
				MessageBox.Show("多重起動はできません。", s, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// A zero timeout tests ownership without waiting; false means another process already
			// holds the mutex.
			if (mutexObject.WaitOne(0, false) == false) {
				MessageBox.Show("多重起動はできません。", s, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			//--------------------------------------------
			//Guestグループのチェック
			WindowsPrincipal wp = new WindowsPrincipal(WindowsIdentity.GetCurrent());
			if (wp.IsInRole(WindowsBuiltInRole.Guest)) {
				MessageBox.Show("このアプリケーションはGuestユーザーで実行できません。",
					s, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			//--------------------------------------------
			//未処理例外ハンドラを作成する
			Application.EnableVisualStyles();
			// These calls come after the early checks, whose message boxes appear only on paths
			// that return, and before any form exists; SetCompatibleTextRenderingDefault throws
			// once a window has been created.
			Application.SetCompatibleTextRenderingDefault(false);
			try {
				Application.ThreadException
					+= new ThreadExceptionEventHandler(Application_ThreadException);
				AppDomain.CurrentDomain.UnhandledException
					+= new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
				// CatchException sends UI-thread exceptions to Application_ThreadException instead
				// of ending the process; the empty catch lets startup go on if registering fails.
				Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			} catch { }

			//--------------------------------------------
			//起動モード（引数に *.mdbak があれば復元）
			int startmode = 1;
			string restorefilepath = string.Empty;
			// Only the first argument is examined; a name ending in .mdbak in any letter case,
			// e.g. data.MDBAK, switches to restore mode 2.
			if (args.Length > 0 && args[0].EndsWith(".mdbak", StringComparison.OrdinalIgnoreCase)) {
				startmode = 2;
				restorefilepath = args[0];
			}

			//--------------------------------------------
			//初期設定ファイルより保存されたサーバーインスタンスを取得する。
			string g = string.Empty;
			SettingData cSetting = new SettingData();
			g = cSetting.ReadSettingData();
			DBTimeOut timeOut = cSetting.ReadDBTimeOut();

			// An empty saved name means no instance was recorded, so the user chooses one; closing
			// the dialog without OK ends the program.
			if (g == string.Empty) {
				frmSQLServerSearch f = new frmSQLServerSearch();
				f.ShowDialog();
				if (f.DialogResult != DialogResult.OK) {
					return;
				}
				data.Instance = f.pInstanceName;
			} else {
				data.Instance = g;
			}

			//--------------------------------------------
			//設定（データベースMD8）がまだなければ新規設定
			if (startmode != 2) {
				// Restore mode skips this check so that a missing database does not turn a restore
				// into a new setup.
				using (LogDataDb db = new LogDataDb()) {
					if (!db.SqlServerDBCheck()) {
						startmode = 0;
					}
				}
			}

			//--------------------------------------------
			// フォルダの存在チェック・サーバー名の記録
			cSetting.FolderCheck();
			// Writing the resolved instance back lets the next start skip the search dialog.
			cSetting.WriteSettingData(data.Instance);
			data.PC.DBTimeOut = timeOut;

			//--------------------------------------------
			// 保存先ドライブの空き容量
			if (!Program.HardDiskCheck(data)) {
				return;
			}

			//--------------------------------------------
			//メイン画面を起動
			frmMenu r = new frmMenu(data, startmode, restorefilepath);
			if (r.Height > SystemInformation.WorkingArea.Height) {
				r.Height = SystemInformation.WorkingArea.Height;
			}
			Application.Run(r);
		}

		/// <summary>
		/// UIスレッドの未処理例外をログに残す
		/// </summary>
		static void Application_ThreadException(object sender, ThreadExceptionEventArgs e) {
			clsDebugLog err = new clsDebugLog();
			err.DebugLog("Application_ThreadException", e.Exception);
		}

		/// <summary>
		/// UIスレッド以外の未処理例外をログに残す
		/// </summary>
		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
			clsDebugLog err = new clsDebugLog();
			// ex is null when the thrown object is not an Exception, and that null is what gets
			// logged.
			Exception ex = e.ExceptionObject as Exception;
			err.DebugLog("UnhandledException", ex);
		}
	}
}
