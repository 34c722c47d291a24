/*
 * Reads and writes a name/value settings table, plus receiver and transmitter tables, through
 * typed dataset table adapters on SQL Server connections whose connection strings come from
 * ConnectionSQLServer with m_dbtimeout.ndbSettingTimeOut. Each settings row is keyed by 項目名称 and
 * holds its value in one of four typed columns (string, int, bool, DateTime). The
 * SettingUpdateData overloads change the first row with a given name or append a new one, and
 * ReadSettingData returns the first row with that name or null. Update methods load the whole
 * settings table, change items in memory and push the table back with one adapter Update call.
 * Read methods copy values into m_data, m_dbtimeout or m_graph and leave a field untouched when
 * its item row is missing. Errors are logged through m_debug and reported to the caller as false,
 * as an exception message, or not at all.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Text.RegularExpressions;
using AnalysisMD.ds;

namespace AnalysisMD
{
    /// <summary>
    /// LogDataDBクラス
    /// 機能：LogDataDataBaseに接続し、SQLクエリを発行する。
    /// </summary>
    public partial class LogDataDb : IDisposable
    {
        #region Update Setting Information

        /// <summary>
        /// Updateパスワード処理        
        /// </summary>
        /// <param name="passward"></param>
        /// <returns></returns>
        public bool UpdatePassward(string passward)
        {
            // The connection is created but never opened here; the adapter's GetData and Update
            // open a closed connection for the call and close it again afterwards.
            SqlConnection sqlcon = new SqlConnection();
            sqlcon.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);

            dsLogDataTableAdapters.設定データTableAdapter tbsetting = new dsLogDataTableAdapters.設定データTableAdapter();
            dsLogData.設定データDataTable tb設定データ = new dsLogData.設定データDataTable();

            try
            {
                tbsetting.Connection = sqlcon;
                // The whole settings table is loaded so the password item can be found by name,
                // and so the later Update has rows whose change state it can act on.
                tb設定データ = tbsetting.GetData();

                // The string overload is chosen, so the value lands in 設定値string, either on the
                // existing 標準品パスワード row or on a newly added one.
                SettingUpdateData(tb設定データ, "標準品パスワード", passward);

                // A modified row is written as an UPDATE and a newly added row as an INSERT; any
                // exception from loading, changing or saving ends in the catch and gives false.
                tbsetting.Update(tb設定データ);
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("UpdatePassward", ex);
                return false;
            }

            return true;
        }

        /// <summary>        
        /// Update収録データ自動収集時間処理        
        /// </summary>
        /// <param name="dtLogAutoTime">時間</param>
        /// <returns></returns>
        public bool UpdateAutoTime(DateTime dtLogAutoTime)
        {
            // Same load, change and save sequence as UpdatePassward, but both the read and the
            // write are retried on SqlException.
            dsLogDataTableAdapters.設定データTableAdapter tbsetting = new dsLogDataTableAdapters.設定データTableAdapter();
            dsLogData.設定データDataTable tb設定データ = new dsLogData.設定データDataTable();
            try
            {
                SqlConnection sqlcon = new SqlConnection();
                sqlcon.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                tbsetting.Connection = sqlcon;

                // Up to five GetData attempts; a SqlException waits 500 ms and prints its error
                // number and message to the console. tb設定データ keeps the table from the last
                // successful call, or the empty table created above if every attempt failed.
                for (int i = 0; i < 5; i++)
                {
                    try
                    {
                        tb設定データ = tbsetting.GetData();
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        System.Threading.Thread.Sleep(500);
                        System.Console.WriteLine("[{0}] {1}", ex.Number, ex.Message);
                    }
                }
                // The DateTime overload stores the time in 設定値DateTime under 収録データ自動収集時間, the item
                // that ReadSettingData later copies into m_data.PC.dtLogAutoTime.
                SettingUpdateData(tb設定データ, "収録データ自動収集時間", dtLogAutoTime);

                // The save is retried the same way, but the loop leaves on the first success. A
                // SqlException on the fifth try is rethrown to the outer catch, which logs it and
                // returns false. Exceptions of any other type skip the retries and go straight to
                // the outer catch.
                for (int i = 0; i < 5; i++)
                {
                    try
                    {
                        tbsetting.Update(tb設定データ);
                        break;
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        System.Threading.Thread.Sleep(500);
                        System.Console.WriteLine("[{0}] {1}", ex.Number, ex.Message);
                        // i == 4 is the last of the five passes, so only the final failure escapes
                        // the loop.
                        if (i == 4)
                            throw;
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("UpdateAutoTime", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Updateパスワード制限データ処理        
        /// </summary>
        /// <param name="security"></param>
        /// <returns></returns>
        public bool UpdatePasswardLimitData(Security security)
        {
            // Uses the same single-read, single-write pattern as UpdatePassward, with two items
            // changed before saving.
            SqlConnection sqlcon = new SqlConnection();
            sqlcon.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);

            dsLogDataTableAdapters.設定データTableAdapter tbsetting = new dsLogDataTableAdapters.設定データTableAdapter();
            dsLogData.設定データDataTable tb設定データ = new dsLogData.設定データDataTable();

            try
            {
                tbsetting.Connection = sqlcon;
                tb設定データ = tbsetting.GetData();

                // Both items are changed in memory first and then sent in one Update call. They
                // are stored as int values under the names that ReadSettingData copies back into
                // m_data.Security.PassNum and PassComplexity.
                SettingUpdateData(tb設定データ, "パスワードの長さ", security.PassNum);
                SettingUpdateData(tb設定データ, "パスワードの複雑さ", security.PassComplexity);

                tbsetting.Update(tb設定データ);
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("UpdatePasswardLimitData", ex);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Changes or adds a row in memory only; nothing reaches the database until the caller
        /// passes the table to the adapter's Update. Example: name "パスワードの長さ" with a matching row
        /// overwrites its 設定値string; with no match, a new row (name, value) is appended and marked
        /// Added, so Update inserts it. When several rows share the name, only the first one
        /// returned by Select is changed.
        /// </summary>
        private void SettingUpdateData(dsLogData.設定データDataTable tbsetting, string name, string data)
        {
            dsLogData.設定データRow[] rows = null;
            // The filter compares 項目名称 with the quoted name. The cast works because the typed
            // table builds its Select result as an array of its own row type.
            rows = (dsLogData.設定データRow[])tbsetting.Select("項目名称 = '" + name + "'");
            if (rows.Length > 0)
            {
                rows[0].設定値string = data;
            }
            else
            {
                dsLogData.設定データRow row設定データ = null;
                row設定データ = tbsetting.New設定データRow();
                row設定データ.項目名称 = name;
                row設定データ.設定値string = data;
                tbsetting.Add設定データRow(row設定データ);
            }
        }

        /// <summary>
        /// Int variant of the same rule: it writes 設定値int only, and the caller's adapter Update
        /// saves it. The DB timeout, password limit and graph range items all go through this
        /// overload.
        /// </summary>
        private void SettingUpdateData(dsLogData.設定データDataTable tbsetting, string name, int data)
        {
            dsLogData.設定データRow[] rows = null;
            rows = (dsLogData.設定データRow[])tbsetting.Select("項目名称 = '" + name + "'");
            if (rows.Length > 0)
            {
                rows[0].設定値int = data;
            }
            else
            {
                dsLogData.設定データRow row設定データ = null;
                row設定データ = tbsetting.New設定データRow();
                row設定データ.項目名称 = name;
                row設定データ.設定値int = data;
                tbsetting.Add設定データRow(row設定データ);
            }
        }

        /// <summary>
        /// Bool variant of the same change-or-add rule; it writes 設定値bool only. None of the update
        /// methods shown here call it.
        /// </summary>
        private void SettingUpdateData(dsLogData.設定データDataTable tbsetting, string name, bool data)
        {
            dsLogData.設定データRow[] rows = null;
            rows = (dsLogData.設定データRow[])tbsetting.Select("項目名称 = '" + name + "'");
            if (rows.Length > 0)
            {
                rows[0].設定値bool = data;
            }
            else
            {
                dsLogData.設定データRow row設定データ = null;
                row設定データ = tbsetting.New設定データRow();
                row設定データ.項目名称 = name;
                row設定データ.設定値bool = data;
                tbsetting.Add設定データRow(row設定データ);
            }
        }

        /// <summary>
        /// DateTime variant of the same rule, writing 設定値DateTime; UpdateAutoTime uses it for the
        /// automatic collection time.
        /// </summary>
        private void SettingUpdateData(dsLogData.設定データDataTable tbsetting, string name, DateTime data)
        {
            dsLogData.設定データRow[] rows = null;
            rows = (dsLogData.設定データRow[])tbsetting.Select("項目名称 = '" + name + "'");
            if (rows.Length > 0)
            {
                rows[0].設定値DateTime = data;
            }
            else
            {
                dsLogData.設定データRow row設定データ = null;
                row設定データ = tbsetting.New設定データRow();
                row設定データ.項目名称 = name;
                row設定データ.設定値DateTime = data;
                tbsetting.Add設定データRow(row設定データ);
            }
        }
        #endregion

        #region Read Setting Information
        /// <summary>
        /// 設定値を取得し、メモリー内に保存
        /// </summary>
        public void ReadSettingData()
        {
            // Loads the settings table once and copies each named item into m_data.PC or
            // m_data.Security. A missing item leaves the field at its previous value. An
            // exception, including one thrown while reading a typed value column, stops the
            // remaining assignments: items read before it stay applied, later ones do not, and the
            // error is only logged.
            dsLogDataTableAdapters.設定データTableAdapter tbsetting = new dsLogDataTableAdapters.設定データTableAdapter();
            dsLogData.設定データDataTable tb設定データ = new dsLogData.設定データDataTable();
            dsLogData.設定データRow row = null;

            try
            {
                SqlConnection sqlcon = new SqlConnection();
                sqlcon.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                tbsetting.Connection = sqlcon;

                // One query feeds every lookup below, so all values come from the same snapshot of
                // the table.
                tb設定データ = tbsetting.GetData();

                #region PC DATA
                // Every block follows the same pattern: look up the first row with the name, and
                // copy its typed column only when a row was found.
                row = ReadSettingData(tb設定データ, "インターフェース");
                if (row != null)
                    m_data.PC.Interface = row.設定値string;

                row = ReadSettingData(tb設定データ, "ポート自動設定");
                if (row != null)
                    m_data.PC.AutoPort = row.設定値bool;

                row = ReadSettingData(tb設定データ, "シリアルポート");
                if (row != null)
                    m_data.PC.SerialPort = row.設定値string;

                row = ReadSettingData(tb設定データ, "ボーレート");
                if (row != null)
                    m_data.PC.BaudRate = row.設定値int;

                row = ReadSettingData(tb設定データ, "警報フラッシング");
                if (row != null)
                    m_data.PC.IsWarningFlush = row.設定値bool;

                row = ReadSettingData(tb設定データ, "警報メール");
                if (row != null)
                    m_data.PC.IsWarningMail = row.設定値bool;

                row = ReadSettingData(tb設定データ, "メールインターバル");
                if (row != null)
                    m_data.PC.MailInterval = row.設定値int;

                row = ReadSettingData(tb設定データ, "収録データ欠損警報数");
                if (row != null)
                    m_data.PC.DataLoss = row.設定値int;

                row = ReadSettingData(tb設定データ, "収録データ収集周期");
                if (row != null)
                    m_data.PC.LogCycle = row.設定値string;

                row = ReadSettingData(tb設定データ, "収録データ収集日付");
                if (row != null)
                    m_data.PC.LogDay = row.設定値int;

                row = ReadSettingData(tb設定データ, "収録データ収集時間");
                if (row != null)
                    m_data.PC.LogTime = row.設定値DateTime;

                row = ReadSettingData(tb設定データ, "時計同期設定");
                if (row != null)
                    m_data.PC.ClockSync = row.設定値bool;

                row = ReadSettingData(tb設定データ, "SMTPサーバー名");
                if (row != null)
                    m_data.PC.SmtpServer = row.設定値string;

                row = ReadSettingData(tb設定データ, "SMTPポート番号");
                if (row != null)
                    m_data.PC.SmtpPort = row.設定値int;

                row = ReadSettingData(tb設定データ, "SMTP送信時認証");
                if (row != null)
                    m_data.PC.SmtpEnable = row.設定値bool;

                row = ReadSettingData(tb設定データ, "SMTP認証ユーザーID");
                if (row != null)
                    m_data.PC.SmtpUserName = row.設定値string;

                row = ReadSettingData(tb設定データ, "SMTP認証パスワード");
                if (row != null)
                    m_data.PC.SmtpPassward = row.設定値string;

                row = ReadSettingData(tb設定データ, "POP beore SMTP有無");
                if (row != null)
                    m_data.PC.PopbeforeSmtp = row.設定値bool;

                row = ReadSettingData(tb設定データ, "POPサーバー名");
                if (row != null)
                    m_data.PC.PopServer = row.設定値string;

                row = ReadSettingData(tb設定データ, "POPユーザーID");
                if (row != null)
                    m_data.PC.PopUserID = row.設定値string;

                row = ReadSettingData(tb設定データ, "POPパスワード");
                if (row != null)
                    m_data.PC.PopPassword = row.設定値string;

                row = ReadSettingData(tb設定データ, "POPポート番号");
                if (row != null)
                    m_data.PC.PopPort = row.設定値int;

                row = ReadSettingData(tb設定データ, "SSL/TSL");
                if (row != null)
                    m_data.PC.SSLTSL = row.設定値int;

                row = ReadSettingData(tb設定データ, "SMTP-AUTH LOGIN");
                if (row != null)
                    m_data.PC.IsSmtpAuthLogin = row.設定値bool;

                row = ReadSettingData(tb設定データ, "SMTP-AUTH PLAIN");
                if (row != null)
                    m_data.PC.IsSmtpAuthPlain = row.設定値bool;

                row = ReadSettingData(tb設定データ, "SMTP-AUTH CRAM-MD5");
                if (row != null)
                    m_data.PC.IsSmtpAuthCramMd5 = row.設定値bool;

                row = ReadSettingData(tb設定データ, "SMTPWaitTime");
                if (row != null)
                    m_data.PC.SmtpWaitTime = row.設定値int;

                row = ReadSettingData(tb設定データ, "SMTPTimeOut");
                if (row != null)
                    m_data.PC.SmtpTimeOut = row.設定値int;

                row = ReadSettingData(tb設定データ, "SMTPAllLine");
                if (row != null)
                    m_data.PC.IsAllLine = row.設定値bool;

                row = ReadSettingData(tb設定データ, "送信電子メールアドレス");
                if (row != null)
                    m_data.PC.FromAddress = row.設定値string;

                row = ReadSettingData(tb設定データ, "CSV自動保存の可否");
                if (row != null)
                    m_data.PC.IsCSVAuto = row.設定値bool;

                row = ReadSettingData(tb設定データ, "CSV自動保存パス");
                if (row != null)
                    m_data.PC.CsvAutoPath = row.設定値string;

                row = ReadSettingData(tb設定データ, "CSV自動保存時間");
                if (row != null)
                    m_data.PC.CSVAutoSaveTime = row.設定値DateTime;

                row = ReadSettingData(tb設定データ, "CSV自動保存範囲時間");
                if (row != null)
                    m_data.PC.dtCSVEnd = row.設定値DateTime;

                // This is the item written by UpdateAutoTime, so a successful UpdateAutoTime
                // followed by this read returns the saved time here.
                row = ReadSettingData(tb設定データ, "収録データ自動収集時間");
                if (row != null)
                    m_data.PC.dtLogAutoTime = row.設定値DateTime;

                row = ReadSettingData(tb設定データ, "モニタリングデータメール送信");
                if (row != null)
                    m_data.PC.MonitorMail = row.設定値string;

                row = ReadSettingData(tb設定データ, "モニタリングデータメール送信周期");
                if (row != null)
                    m_data.PC.MonitorMailTime = row.設定値int;

                row = ReadSettingData(tb設定データ, "モニタリングデータメール送信時間");
                if (row != null)
                    m_data.PC.dtMonitorMailTime = row.設定値DateTime;

                // This is the item written by UpdatePassward.
                row = ReadSettingData(tb設定データ, "標準品パスワード");
                if (row != null)
                    m_data.PC.Passward = row.設定値string;

                row = ReadSettingData(tb設定データ, "SQLデータ量管理");
                if (row != null)
                    m_data.PC.IsSqlCheck = row.設定値bool;

                #endregion

                #region Security DATA
                // The security items come from the same table and snapshot, but their values go
                // into m_data.Security.
                row = ReadSettingData(tb設定データ, "パスワード有効期間");
                if (row != null)
                    m_data.Security.PassPeriod = row.設定値int;

                row = ReadSettingData(tb設定データ, "パスワード履歴");
                if (row != null)
                    m_data.Security.PassHistory = row.設定値int;

                row = ReadSettingData(tb設定データ, "操作タイムアウト");
                if (row != null)
                    m_data.Security.TimeOut = row.設定値int;

                row = ReadSettingData(tb設定データ, "ユーザーロック回数");
                if (row != null)
                    m_data.Security.UserLockNum = row.設定値int;

                row = ReadSettingData(tb設定データ, "ユーザーロック期間");
                if (row != null)
                    m_data.Security.UserLockPeriod = row.設定値int;

                row = ReadSettingData(tb設定データ, "ユーザー履歴");
                if (row != null)
                    m_data.Security.UserHistory = row.設定値int;

                // パスワードの長さ and パスワードの複雑さ are the two items written by UpdatePasswardLimitData.
                row = ReadSettingData(tb設定データ, "パスワードの長さ");
                if (row != null)
                    m_data.Security.PassNum = row.設定値int;

                row = ReadSettingData(tb設定データ, "パスワードの複雑さ");
                if (row != null)
                    m_data.Security.PassComplexity = row.設定値int;

                row = ReadSettingData(tb設定データ, "電子署名の表示");
                if (row != null)
                    m_data.Security.IsUserIDView = row.設定値bool;

                row = ReadSettingData(tb設定データ, "レベル高名称");
                if (row != null)
                    m_data.Security.HighLevel = row.設定値string;

                row = ReadSettingData(tb設定データ, "レベル高有無");
                if (row != null)
                    m_data.Security.IsHighLevel = row.設定値bool;

                row = ReadSettingData(tb設定データ, "レベル中名称");
                if (row != null)
                    m_data.Security.MiddleLevel = row.設定値string;

                row = ReadSettingData(tb設定データ, "レベル中有無");
                if (row != null)
                    m_data.Security.IsMiddleLevel = row.設定値bool;

                row = ReadSettingData(tb設定データ, "レベル低名称");
                if (row != null)
                    m_data.Security.LowLevel = row.設定値string;

                row = ReadSettingData(tb設定データ, "レベル低有無");
                if (row != null)
                    m_data.Security.IsLowLevel = row.設定値bool;

                row = ReadSettingData(tb設定データ, "作成者名称");
                if (row != null)
                    m_data.Security.Author = row.設定値string;

                row = ReadSettingData(tb設定データ, "作成者有無");
                if (row != null)
                    m_data.Security.IsAuthor = row.設定値bool;
                #endregion
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("ReadSettingData", ex);
            }
            finally
            {
                // The adapter normally closes the connection itself after GetData, so this only
                // closes a connection that is still open when the method leaves.
                if (tbsetting.Connection.State == ConnectionState.Open)
                    tbsetting.Connection.Close();
            }
        }


        /// <summary>
        /// DBタイムアウトの設定値を取得し、メモリー内に保存
        /// </summary>
        public void ReadDBTimeOutData()
        {
            // Loads the five DB timeout items into m_dbtimeout. The connection here uses the
            // current ndbSettingTimeOut, and every method in this file builds its connection
            // string from that field, so the value loaded here applies to all connections made
            // afterwards.
            dsLogDataTableAdapters.設定データTableAdapter tbsetting = new dsLogDataTableAdapters.設定データTableAdapter();
            dsLogData.設定データDataTable tb設定データ = new dsLogData.設定データDataTable();
            dsLogData.設定データRow row = null;

            try
            {
                SqlConnection sqlcon = new SqlConnection();
                sqlcon.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                tbsetting.Connection = sqlcon;

                tb設定データ = tbsetting.GetData();

                #region PC DATA
                // Overwrites the value that was just used to build this method's own connection.
                row = ReadSettingData(tb設定データ, "設定データDBタイムアウト");
                if (row != null)
                    m_dbtimeout.ndbSettingTimeOut = row.設定値int;

                row = ReadSettingData(tb設定データ, "収録データ読み込みDBタイムアウト");
                if (row != null)
                    m_dbtimeout.ndbLogReadTimeOut = row.設定値int;

                row = ReadSettingData(tb設定データ, "収録データ書き込みDBタイムアウト");
                if (row != null)
                    m_dbtimeout.ndbLogWriteTimeOut = row.設定値int;

                row = ReadSettingData(tb設定データ, "収録データ抽出DBタイムアウト");
                if (row != null)
                    m_dbtimeout.ndbLogExtractionTimeOut = row.設定値int;

                row = ReadSettingData(tb設定データ, "履歴DBタイムアウト");
                if (row != null)
                    m_dbtimeout.ndbSummaryTimeOut = row.設定値int;
                #endregion
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("ReadDBTimeOutData", ex);
            }
            finally
            {
                if (tbsetting.Connection.State == ConnectionState.Open)
                    tbsetting.Connection.Close();
            }
        }

        public string UpdateDBTimeOut()
        {
            // Writes all five current m_dbtimeout values back under the same item names that
            // ReadDBTimeOutData reads, so a read after a successful write returns the same
            // numbers. Returns an empty string on success or the exception message on failure.
            dsLogDataTableAdapters.設定データTableAdapter tbsetting = new
                dsLogDataTableAdapters.設定データTableAdapter();
            dsLogData.設定データDataTable tb設定データ = new dsLogData.設定データDataTable();

            SqlConnection sqlcon = new SqlConnection();
            sqlcon.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
            try
            {
                tbsetting.Connection = sqlcon;
                tb設定データ = tbsetting.GetData();

                // Every item goes through the int overload, and items missing from the table are
                // added as new rows.
                SettingUpdateData(tb設定データ, "設定データDBタイムアウト", m_dbtimeout.ndbSettingTimeOut);
                SettingUpdateData(tb設定データ, "収録データ読み込みDBタイムアウト", m_dbtimeout.ndbLogReadTimeOut);
                SettingUpdateData(tb設定データ, "収録データ書き込みDBタイムアウト", m_dbtimeout.ndbLogWriteTimeOut);
                SettingUpdateData(tb設定データ, "収録データ抽出DBタイムアウト", m_dbtimeout.ndbLogExtractionTimeOut);
                SettingUpdateData(tb設定データ, "履歴DBタイムアウト", m_dbtimeout.ndbSummaryTimeOut);

                tbsetting.Update(tb設定データ);
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("UpdateGraphData", ex);
                return ex.Message;
            }
            return string.Empty;
        }

        public string UpdateGraphData()
        {
            // Stores m_graph.Range as the int item トレンドグラフ基本範囲 and returns an empty string on
            // success or the exception message on failure.
            SqlConnection sqlcon = new SqlConnection();
            sqlcon.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);

            dsLogDataTableAdapters.設定データTableAdapter tbsetting = new
                dsLogDataTableAdapters.設定データTableAdapter();
            dsLogData.設定データDataTable tb設定データ = new dsLogData.設定データDataTable();

            try
            {
                tbsetting.Connection = sqlcon;
                tb設定データ = tbsetting.GetData();

                SettingUpdateData(tb設定データ, "トレンドグラフ基本範囲", m_graph.Range);

                tbsetting.Update(tb設定データ);
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("UpdateGraphData", ex);
                return ex.Message;
            }
            return string.Empty;
        }

        /// <summary>
        /// トレンドグラフ関係の設定値を取得し、メモリー内に保存
        /// </summary>
        public string ReadGraphData()
        {
            // Reads the single trend graph range item into m_graph.Range; a missing row leaves the
            // range unchanged and still returns an empty string.
            dsLogDataTableAdapters.設定データTableAdapter tbsetting = new dsLogDataTableAdapters.設定データTableAdapter();
            dsLogData.設定データDataTable tb設定データ = new dsLogData.設定データDataTable();
            dsLogData.設定データRow row = null;

            try
            {
                SqlConnection sqlcon = new SqlConnection();
                sqlcon.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                tbsetting.Connection = sqlcon;

                tb設定データ = tbsetting.GetData();

                row = ReadSettingData(tb設定データ, "トレンドグラフ基本範囲");
                if (row != null)
                    m_graph.Range = row.設定値int;
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("ReadGraphData", ex);
                return ex.Message;
            }
            finally
            {
                if (tbsetting.Connection.State == ConnectionState.Open)
                    tbsetting.Connection.Close();
            }
            return string.Empty;
        }

        /// <summary>
        /// Exact-match lookup on 項目名称. Example: for "ボーレート" it returns the first row with that
        /// name, and any later duplicates are ignored; with no match it returns null, which every
        /// caller checks before reading a value column.
        /// </summary>
        private dsLogData.設定データRow ReadSettingData(dsLogData.設定データDataTable tbsetting, string filter)
        {
            dsLogData.設定データRow[] rows = null;
            rows = (dsLogData.設定データRow[])tbsetting.Select("項目名称 = '" + filter + "'");
            if (rows.Length > 0)
            {
                return rows[0];
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region Insert Reciver Information
        /// <summary>
        /// 受信器情報をデーターベースに挿入する
        /// </summary>
        public void InsertReciverData()
        {
            // Adds one row to the shared m_data.PC.TbRcv for each key in m_data.PC.ReceiverName
            // and saves that table. The key is converted to the receiver ID, and the trimmed name
            // is taken from the map. A key that does not convert to an int throws FormatException;
            // the exception is logged, Update is not reached, and rows already added stay in
            // TbRcv.
            dsLogDataTableAdapters.受信器設定TableAdapter tbrcv = new dsLogDataTableAdapters.受信器設定TableAdapter();
            dsLogData.受信器設定Row rowrcv = null;

            SqlConnection sqlcon = new SqlConnection();
            sqlcon.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);

            try
            {
                tbrcv.Connection = sqlcon;

                string strname = string.Empty;

                foreach (string id in m_data.PC.ReceiverName.Keys)
                {
                    // Convert.ToString turns a null entry into an empty string, so the Trim below
                    // still works and the name is stored as empty.
                    strname = Convert.ToString(m_data.PC.ReceiverName[id]);

                    rowrcv = m_data.PC.TbRcv.New受信器設定Row();

                    rowrcv.受信器ID = Convert.ToInt32(id);
                    rowrcv.受信器名称 = strname.Trim();
                    m_data.PC.TbRcv.Add受信器設定Row(rowrcv);
                }
                // Update sends every pending change in TbRcv, not only the rows added by this
                // loop, and afterwards marks them as unchanged.
                tbrcv.Update(m_data.PC.TbRcv);
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("InsertReciverData", ex);
            }
            finally
            {
                if (tbrcv.Connection.State == ConnectionState.Open)
                    tbrcv.Connection.Close();
            }
        }

        /// <summary>
        /// 受信器情報をデーターベースに挿入する
        /// </summary>
        public void InsertReciverData(int id)
        {
            // Ensures a row exists for one receiver ID. If GetDataByID finds none, a row carrying
            // only the ID is inserted; an existing receiver is left as it is.
            dsLogDataTableAdapters.受信器設定TableAdapter tbrcv = new dsLogDataTableAdapters.受信器設定TableAdapter();
            dsLogData.受信器設定DataTable tb = new dsLogData.受信器設定DataTable();

            try
            {
                SqlConnection sqlcon = new SqlConnection();
                sqlcon.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                tbrcv.Connection = sqlcon;

                // 無かったら行追加する
                dsLogData.受信器設定DataTable tbget = tbrcv.GetDataByID(id);

                if (tbget.Rows.Count <= 0)
                {
                    dsLogData.受信器設定Row row = tb.New受信器設定Row();
                    row.受信器ID = id;
                    tb.Add受信器設定Row(row);
                }
                // tb has a row only when the ID was missing, so no database write happens for an
                // ID that already exists.
                if (tb.Rows.Count > 0)
                    tbrcv.Update(tb);
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("InsertReciverData", ex);
            }
            finally
            {
                if (tbrcv.Connection.State == ConnectionState.Open)
                    tbrcv.Connection.Close();
            }
        }

        /// <summary>
        /// 受信器情報をデータベースに更新する
        /// </summary>
        public void UpdateReciverData(dsLogData.受信器設定DataTable tbrcv)
        {
            // Saves whatever changes the caller's table holds (added, modified or deleted rows)
            // with one Update. Errors are only logged, so the caller gets no signal of failure.
            dsLogDataTableAdapters.受信器設定TableAdapter tb = new
                dsLogDataTableAdapters.受信器設定TableAdapter();
            try
            {
                SqlConnection sqlcon = new SqlConnection();
                sqlcon.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                tb.Connection = sqlcon;

                tb.Update(tbrcv);
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("UpdateReciverData", ex);
            }
            finally
            {
                if (tb.Connection.State == ConnectionState.Open)
                    tb.Connection.Close();
            }
        }

        /// <summary>
        /// 受信器情報DataTableをデーターベースから取得する
        /// </summary>
        public dsLogData.受信器設定DataTable ReadReciverData()
        {
            // Returns the full receiver table. If the query fails, the empty table created above
            // is returned rather than null, so callers can iterate it without a null check.
            dsLogDataTableAdapters.受信器設定TableAdapter tb = new dsLogDataTableAdapters.受信器設定TableAdapter();
            dsLogData.受信器設定DataTable tbrcv = new dsLogData.受信器設定DataTable();

            try
            {
                SqlConnection sqlcon = new SqlConnection();
                sqlcon.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                tb.Connection = sqlcon;

                tbrcv = tb.GetData();
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("ReadReciverData", ex);
            }
            finally
            {
                if (tb.Connection.State == ConnectionState.Open)
                    tb.Connection.Close();
            }
            return tbrcv;
        }
        #endregion

        #region Insert Tramitter Information
        /// <summary>
        /// 送信器情報をデーターベースに挿入する
        /// </summary>
        public void InsertTransmitterData()
        {
            // Rebuilds m_data.PC.TbTrn from scratch. First it adds one row per transmitter ID in
            // the per-transmitter summary from GetDataByTotalDataNum, then one row for each name
            // in TransmitterName that has no summary row, and finally saves them all with one
            // Update.
            dsLogDataTableAdapters.送信器設定TableAdapter tbtrn = new dsLogDataTableAdapters.送信器設定TableAdapter();
            dsLogData.収録データ_SQLServerDataTable tb = new dsLogData.収録データ_SQLServerDataTable();
            dsLogDataTableAdapters.収録データ_SQLServerTableAdapter tblog = new
                dsLogDataTableAdapters.収録データ_SQLServerTableAdapter();

            SqlConnection sqlcon = new SqlConnection();
            sqlcon.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
            // Both adapters share this one connection. The log adapter is given the log-read
            // timeout through ChangeTimeout, while the connection string is still built from the
            // setting timeout.
            tblog.Connection = sqlcon;
            tblog.ChangeTimeout(m_dbtimeout.ndbLogReadTimeOut);

            tbtrn.Connection = sqlcon;

            try
            {
                tb = tblog.GetDataByTotalDataNum();

                // The new table replaces the previous TbTrn, so every row built below is marked
                // Added and Update issues an INSERT for each of them.
                m_data.PC.TbTrn = new dsLogData.送信器設定DataTable();

                string id = string.Empty;

                // The summary rows come first, so transmitters with data get their units, dates,
                // interval and count copied from the same table tb.
                for (int j = 0; j < tb.Rows.Count; j++)
                {
                    id = Convert.ToString(tb[j].送信器ID);
                    InsertTransmitterDataRow(id, tb);
                }

                DataRow[] rows = null;
                string strtmp;
                // Each key with no matching summary row still gets a row with zero data. Example:
                // key "12" absent from tb gives a row with ID 12, its mapped name and group, and
                // 収録データ数 0.
                foreach (string id1 in m_data.PC.TransmitterName.Keys)
                {
                    rows = tb.Select("送信器ID = '" + id1 + "'");
                    if (rows.Length <= 0)
                    {
                        strtmp = id1;
                        InsertTransmitterDataRow(strtmp, tb);
                    }
                }

                tbtrn.Update(m_data.PC.TbTrn);
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("InsertTransmitterData", ex);
            }
            finally
            {
                // Runs on both the success and the failure path: it closes the shared connection
                // and disposes both adapters.
                sqlcon.Close();
                tblog.Dispose();
                if (tbtrn.Connection.State == ConnectionState.Open)
                    tbtrn.Connection.Close();
                tbtrn.Dispose();
            }
        }


        /// <summary>
        /// 送信器情報データーベースに行追加
        /// </summary>
        private void InsertTransmitterDataRow(string _id, dsLogData.収録データ_SQLServerDataTable tb)
        {
            // Builds one TbTrn row for _id and adds it to the table. The name comes from
            // TransmitterName and the group number from m_data.Group.GroupID; the unit, date,
            // interval and count columns come from tb when it has a row for this ID. A non-numeric
            // _id throws FormatException in Convert.ToInt32, which propagates to the caller's
            // catch.
            dsLogData.送信器設定Row rowtrn = null;
            string strname = string.Empty;

            // A null lookup result leaves the name as an empty string.
            object ostname = m_data.PC.TransmitterName[_id];
            if (ostname != null)
                strname = ostname.ToString();

            object objgroup = m_data.Group.GroupID[_id];

            rowtrn = m_data.PC.TbTrn.New送信器設定Row();
            rowtrn.送信器ID = Convert.ToInt32(_id);
            rowtrn.送信器名称 = strname;
            // The group number defaults to 1 when no group is mapped. Example: a mapped value of
            // "3" stores 3. Convert.ToByte throws OverflowException for values outside 0 to 255.
            if (objgroup != null)
                rowtrn.グループ番号 = Convert.ToByte(objgroup);
            else
                rowtrn.グループ番号 = 1;
            DataRow[] rows = null;
            rows = tb.Select("送信器ID = '" + _id + "'");

            if (rows.Length > 0)
            {
                // Columns holding DBNull are skipped, so those row fields stay unset. Note that
                // the summary column 日付 is stored as 最新日付.
                if (rows[0]["単位1"] != System.DBNull.Value)
                    rowtrn.単位1 = Convert.ToString(rows[0]["単位1"]).Trim();

                if (rows[0]["単位2"] != System.DBNull.Value)
                    rowtrn.単位2 = Convert.ToString(rows[0]["単位2"]).Trim();

                if (rows[0]["日付"] != System.DBNull.Value)
                    rowtrn.最新日付 = Convert.ToDateTime(rows[0]["日付"]);
                if (rows[0]["最古日付"] != System.DBNull.Value)
                    rowtrn.最古日付 = Convert.ToDateTime(rows[0]["最古日付"]);
                if (rows[0]["収録間隔"] != System.DBNull.Value)
                    rowtrn.収録間隔 = Convert.ToInt32(rows[0]["収録間隔"]);
                // 総データ数 is copied without a DBNull check, unlike the columns above.
                rowtrn.収録データ数 = Convert.ToInt32(rows[0]["総データ数"]);
            }
            else
            {
                // With no summary row, only the ID, name, group and a count of 0 are set.
                rowtrn.収録データ数 = 0;
            }
            m_data.PC.TbTrn.Add送信器設定Row(rowtrn);
        }


        /// <summary>
        /// 送信器情報をデーターベースに挿入する
        /// </summary>        
        public void InsertTransmitterData(int[] id)
        {
            // For each requested ID, queries the transmitter table and queues a row holding only
            // that ID when none exists; all queued rows are inserted with one Update. An empty
            // array makes no queries and no write. A null array fails inside the try and is logged
            // like any other error.
            dsLogDataTableAdapters.送信器設定TableAdapter tbtrn = new dsLogDataTableAdapters.送信器設定TableAdapter();
            dsLogData.送信器設定DataTable tb = new dsLogData.送信器設定DataTable();
            try
            {
                SqlConnection sqlcon = new SqlConnection();
                sqlcon.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                tbtrn.Connection = sqlcon;

                for (int i = 0; i < id.Length; i++)
                {
                    // 無かったら行追加する
                    dsLogData.送信器設定DataTable tbget = tbtrn.GetDataByID(id[i]);

                    if (tbget.Rows.Count <= 0)
                    {
                        dsLogData.送信器設定Row row = tb.New送信器設定Row();
                        row.送信器ID = id[i];
                        tb.Add送信器設定Row(row);
                    }
                }
                // Skips the write when every ID already existed.
                if (tb.Rows.Count > 0)
                    tbtrn.Update(tb);
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("InsertTransmitterData", ex);
            }
            finally
            {
                if (tbtrn.Connection.State == ConnectionState.Open)
                    tbtrn.Connection.Close();
                // The adapter is disposed on both paths, after its connection has been closed when
                // still open.
                tbtrn.Dispose();
            }
        }

        #endregion
    }
}
