/*
 * Appends a timestamped entry to a file under the Log subfolder of PCData's DEFAULT_SETTINGPATH,
 * one file per local day, and creates the folder when it is missing. A static lock keeps
 * concurrent writers apart, and every exception is swallowed, so callers never see a failure.
 */
using System;
using System.IO;
using System.Text;

namespace AnalysisMD
{
    /// <summary>
    /// ログファイル出力 (設定フォルダの Log フォルダに日付ごとのファイルで追記)
    /// </summary>
    public class clsLogFile
    {
        /// <summary>
        /// 書き込みの排他 (通信スレッドなど複数スレッドから呼ばれる)
        /// </summary>
        private static readonly object m_lock = new object();

        /// <summary>
        /// ログを1件追記する
        /// </summary>
        /// <param name="title">見出し</param>
        /// <param name="text">内容</param>
        public void LogWrite(string title, string text)
        {
            try
            {
                string folder = Path.Combine(new PCData().DEFAULT_SETTINGPATH, "Log");
                // The yyyyMMdd name starts a new file each local calendar day.
                string path = Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd") + ".log");
                string entry = "[" + DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff") + "] " + title + "\r\n"
                    + text + "\r\n";

                // The lock is static, so it is shared by every instance; it covers the existence
                // check, the folder creation and the append.
                lock (m_lock)
                {
                    if (!Directory.Exists(folder)) { Directory.CreateDirectory(folder); }
                    File.AppendAllText(path, entry, Encoding.UTF8);
                }
            }
            catch (Exception)
            {
                // ログ出力の失敗で処理を止めない
            }
        }
    }
}
