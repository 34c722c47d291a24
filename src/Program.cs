/*
 * Starts the viewer program and refuses to run a second copy or to run as a Windows Guest user. It
 * holds a named mutex across sessions to detect another running copy, then hooks
 * unhandled-exception handlers that log through clsDebugLog. It reads the saved server instance
 * and DB timeout from settings, asks for an instance in frmSQLServerSearch when none is saved, and
 * writes the chosen instance back. It then shows frmMenuViwer modally with the shared GlobalData.
 * HardDiskCheck is a separate helper that gates on free disk space on the settings drive.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Security.Principal;
using System.IO;

namespace AnalysisMD {
	internal static class Program {

		/// <summary>
		/// Held in a static field so the mutex stays referenced for the whole life of Main, which
		/// keeps the single-instance lock in place until the process ends.
		/// </summary>
		static Mutex mutexObject;

		private static ThreadExceptionEventHandler fr;

		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main() {
			//--------------------------------------------
			//初期化
			GlobalData data = new GlobalData();

			//--------------------------------------------
			//多重起動のチェック
			try {
				// The "Global\\" prefix makes the name visible to every session on the machine, so
				// a copy in another logon session is also detected.
				mutexObject = new Mutex(false, "Global\\MD8_Viewer");
			} catch (Exception e) {
				MessageBox.Show("多重起動はできません。", "MD8ビューワー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			// A zero timeout tests the lock without blocking: false means another process already
			// owns the mutex, and this copy exits right away.
			if (mutexObject.WaitOne(0, false) == false) {
				MessageBox.Show("多重起動はできません。", "MD8ビューワー", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			//--------------------------------------------
			//Guestグループのチェック
			string s = string.Empty;
			s = "ワイヤレスウォッチャ";
			//現在のWindowsユーザーを取得
			WindowsIdentity wi = WindowsIdentity.GetCurrent();

			//WindowsPrincipalオブジェクトを作成
			WindowsPrincipal wp = new WindowsPrincipal(wi);

			//Guestグループかどうか
			if (wp.IsInRole(WindowsBuiltInRole.Guest)) {
				MessageBox.Show("このアプリケーションはGuestユーザーで実行できません。",
					s, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			//--------------------------------------------
			//~Guestグループのチェック


			//--------------------------------------------
			//未処理例外ハンドラを作成する
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Two handlers end up on ThreadException. They run in the order added, so this message
			// and Application.Exit come before the logging handler below.
			Application.ThreadException
				+= new ThreadExceptionEventHandler(
					delegate {
						MessageBox.Show("予期せぬ例外が発生しました。");
						Application.Exit();
					});
			try {
				Application.ThreadException
					+= new ThreadExceptionEventHandler(Application_ThreadException);
				AppDomain.CurrentDomain.UnhandledException
					+= new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
				// SetUnhandledExceptionMode throws if a window has already been created. The empty
				// catch lets startup continue without the mode change in that case.
				Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
			} catch { }


			//--------------------------------------------
			//初期設定ファイルより保存されたサーバーインスタンスを取得する。
			string g = string.Empty;        //インスタンスを格納する変数
			DBTimeOut timeOut = new DBTimeOut();
			SettingData cSetting = new SettingData();

			g = cSetting.ReadSettingData();
			timeOut = cSetting.ReadDBTimeOut();    //DBタイムアウト値を取得して、保存しておく
			//--------------------------------------------

			//--------------------------------------------
			//読み込んだインスタンスが取得できたか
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
			// フォルダの存在チェック
			cSetting.FolderCheck();

			//--------------------------------------------
			// 初期化ファイルにサーバー名を記録する
			cSetting.WriteSettingData(data.Instance);


			//--------------------------------------------
			// DB接続のタイムアウトを保存しておく
			data.PC.DBTimeOut = timeOut;


			//--------------------------------------------
			//メニュー画面を起動
			frmMenuViwer r = new frmMenuViwer(data);
			// Clamps the menu form to the screen's working area so it cannot be taller than the
			// usable desktop.
			if (r.Height > SystemInformation.WorkingArea.Height) {
				r.Height = SystemInformation.WorkingArea.Height;
			}
			r.ShowDialog();
			r.Dispose();
		}


		/// <summary>
		/// Windowsで捕捉できていないスレッドの
		/// 未処理例外をワイヤレスウォッチャ内で捕捉します。
		/// 
		/// <hr/>
		/// </summary>
		static void Application_ThreadException(object sender, ThreadExceptionEventArgs e) {
			clsDebugLog err = new clsDebugLog();
			err.DebugLog("Application_ThreadException", e.Exception);
		}

		/// <summary>
		/// Windowsで捕捉できていないスレッド以外の
		/// 未処理例外をワイヤレスウォッチャ内で捕捉します。
		/// 
		/// <hr/>
		/// </summary>
		static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
			clsDebugLog err = new clsDebugLog();
			Exception ex = (Exception)e.ExceptionObject;
			err.DebugLog("UnhandledException", ex);
		}

		/// <summary>
		/// 保存先ドライブの空き容量を確認する
		/// 
		/// </summary>
		/// <param name="data"></param>
		internal static bool HardDiskCheck(GlobalData data) {
			// 保存先のルートパスを取得
			string rootPath = System.IO.Path.GetPathRoot(data.PC.DEFAULT_SETTINGPATH);

			// 保存先のルートパスが存在するかチェック
			if (Directory.Exists(rootPath)) {
				DriveInfo driveInfo = new DriveInfo(rootPath);
				if (driveInfo.IsReady) {
					// The first threshold is 104,857,600 bytes (100 MB). At or below it, the
					// method warns and returns false. For example, 500 MB free skips this branch
					// and reaches the 1 GiB warning, but still returns true.
					if (driveInfo.TotalFreeSpace <= 1048576 * 100) {
						MessageBox.Show(
							null,
							"ハードディスクの空き容量が100MB以下になりました。\r\n" +
							"ワイヤレスウォッチャ" + "を起動できません。\r\nハードディスクの空き容量を確保して下さい。",
							"ワイヤレスウォッチャ",
							MessageBoxButtons.OK,
							MessageBoxIcon.Exclamation);
						return false;
					} else if (driveInfo.TotalFreeSpace <= 1048576 * 1024) {
						MessageBox.Show(
							null,
							"ハードディスクの空き容量が少なくなっています。" +
							"\r\nハードディスクの空き容量を確保して下さい。",
							"ワイヤレスウォッチャ",
							MessageBoxButtons.OK,
							MessageBoxIcon.Exclamation);
					}
				}
			}
			// A missing root path or a drive that is not ready skips every check and counts as
			// enough space.
			return true;
		}

	}
}
