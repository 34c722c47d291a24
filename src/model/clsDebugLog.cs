/*
 * Formats exceptions or messages as text and passes every entry, with its title as the heading, to
 * LogWrite on a single clsLogFile instance; none of the overloads shows anything on screen.
 */
using System;

namespace AnalysisMD
{
    /// <summary>
    /// エラーログ (ログファイルに書くだけで画面には出さない)
    /// </summary>
    public class clsDebugLog
    {
        private clsLogFile m_log = new clsLogFile();

        /// <summary>
        /// 例外を記録 (見出しは例外が起きたメソッド名)
        /// </summary>
        public void DebugLog(Exception ex)
        {
            // With no exception, or one without a TargetSite, the title is empty; a null exception
            // still writes an entry, with empty text.
            string title = (ex != null && ex.TargetSite != null) ? ex.TargetSite.Name : string.Empty;
            DebugLog(title, ex);
        }

        /// <summary>
        /// 例外を記録
        /// </summary>
        public void DebugLog(string title, Exception ex)
        {
            string str = string.Empty;
            if (ex != null)
            {
                // Each part gets a bracketed heading on its own line, followed by the message, the
                // stack trace and the source.
                str = "【エラー内容】" + "\n" + ex.Message + "\r\n";
                str += "【スタックトレース】" + "\r\n" + ex.StackTrace + "\r\n";
                str += "【ソース】" + "\r\n" + ex.Source + "\r\n";
            }
            m_log.LogWrite(title, str);
        }

        /// <summary>
        /// メッセージを記録
        /// </summary>
        public void DebugLog(string title, string message)
        {
            m_log.LogWrite(title, message);
        }

        /// <summary>
        /// メッセージを記録 (画面表示はしない。show は呼び出し側の指定をそのまま受ける)
        /// </summary>
        public void DebugLog(string title, string message, bool show)
        {
            m_log.LogWrite(title, message);
        }

        /// <summary>
        /// ログを記録
        /// </summary>
        public void LogWrite(string title, string message)
        {
            m_log.LogWrite(title, message);
        }
    }
}
