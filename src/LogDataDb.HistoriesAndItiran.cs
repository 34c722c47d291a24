/*
 * Reads and writes the alarm history, operation history and list tables of the log database in SQL
 * Server through typed TableAdapters, and creates Access database files through clsAccessMdb. Each
 * method builds its own SqlConnection from ConnectionSQLServer with a timeout from m_dbtimeout,
 * runs one query or write, and closes the connection in its finally block. Read methods return the
 * filled table and report failure by returning the empty table and putting the exception message
 * in a ref string. Write methods retry SqlExceptions up to five times with 500 ms pauses and
 * return true or false. All failures are sent to m_debug rather than thrown to the caller.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using static AnalysisMD.ds.dsLogData;
using AnalysisMD.ds.dsLogDataTableAdapters;

namespace AnalysisMD
{
    /// <summary>
    /// ログデータの読み書き
    /// </summary>
    public partial class LogDataDb : IDisposable
    {
        #region 警報履歴
        /// <summary>
        /// 名称を指定して警報履歴テーブルをDBから取得
        /// </summary>
        /// <param name="name"></param>
        /// <param name="strerrormsg"></param>
        /// <returns></returns>
        public 警報履歴DataTable ReadWarningHistoryName(string name, ref string strerrormsg)
        {
            // The table starts empty, so if the query throws, the caller gets an empty table and
            // the message in strerrormsg. A success leaves strerrormsg as string.Empty, so callers
            // can test for an empty string to detect an error.
            警報履歴DataTable dttemp = new 警報履歴DataTable();
            AnalysisMD.ds.dsLogDataTableAdapters.警報履歴TableAdapter dptemp = new AnalysisMD.ds.dsLogDataTableAdapters.警報履歴TableAdapter();
            SqlConnection accountTemp = new SqlConnection();
            accountTemp.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSummaryTimeOut);
            strerrormsg = string.Empty;

            try
            {
                dptemp.Connection = accountTemp;
                dptemp.ChangeTimeout(m_dbtimeout.ndbSummaryTimeOut);
                // The adapter opens the closed connection for the fill and closes it again, so the
                // state check in finally only matters if something left the connection open.
                dttemp = dptemp.GetDataByTransmitterName(name);

                警報履歴Row[] dsrow = (警報履歴Row[])dttemp.Select();
                return dttemp;
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("ReadWarningHistoryName", ex);
                strerrormsg = ex.Message;
                // The table returned here is the one created before the query, so it has no rows
                // unless the fill had already filled it.
                return dttemp;
            }
            finally
            {
                // Closing is done before Dispose so the pooled connection is released even when
                // the fill left it open. Dispose then frees the connection object itself.
                if (dptemp.Connection.State == ConnectionState.Open)
                {
                    dptemp.Connection.Close();
                }
                accountTemp.Dispose();
            }
        }

        /// <summary>
        /// 名称と期間を指定して警報履歴テーブルをDBから取得
        /// </summary>
        /// <param name="name"></param>
        /// <param name="startdate"></param>
        /// <param name="enddate"></param>
        /// <param name="strerrormsg"></param>
        /// <returns></returns>
        public 警報履歴DataTable ReadWarningHistoryNamePeriod(string name, DateTime startdate, DateTime enddate, ref string strerrormsg)
        {
            // Works like ReadWarningHistoryName, but narrows the query by both the name and the
            // start and end dates. On failure it returns the empty table and the message.
            警報履歴DataTable dttemp = new 警報履歴DataTable();
            AnalysisMD.ds.dsLogDataTableAdapters.警報履歴TableAdapter dptemp = new AnalysisMD.ds.dsLogDataTableAdapters.警報履歴TableAdapter();
            SqlConnection accountTemp = new SqlConnection();
            accountTemp.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSummaryTimeOut);
            strerrormsg = string.Empty;

            try
            {
                dptemp.Connection = accountTemp;
                dptemp.ChangeTimeout(m_dbtimeout.ndbSummaryTimeOut);
                // Both dates and the name are passed as given. No check is made here that
                // startdate comes before enddate, so a reversed range goes to the query unchanged.
                dttemp = dptemp.GetDataByKeyPeriod(name, startdate, enddate);

                警報履歴Row[] dsrow = (警報履歴Row[])dttemp.Select();
                return dttemp;
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("ReadWarningHistoryNamePeriod", ex);
                strerrormsg = ex.Message;
                return dttemp;
            }
            finally
            {
                if (dptemp.Connection.State == ConnectionState.Open)
                {
                    dptemp.Connection.Close();
                }
                accountTemp.Dispose();
            }
        }

        /// <summary>
        /// 期間を指定して警報履歴テーブルをDBから取得
        /// </summary>
        /// <param name="startdate"></param>
        /// <param name="enddate"></param>
        /// <param name="strerrormsg"></param>
        /// <returns></returns>
        public 警報履歴DataTable ReadWarningHistoryPeriod(DateTime startdate, DateTime enddate, ref string strerrormsg)
        {
            // Same pattern as the other alarm history reads, filtered only by the date range, for
            // all transmitters.
            警報履歴DataTable dttemp = new 警報履歴DataTable();
            AnalysisMD.ds.dsLogDataTableAdapters.警報履歴TableAdapter dptemp = new AnalysisMD.ds.dsLogDataTableAdapters.警報履歴TableAdapter();
            SqlConnection accountTemp = new SqlConnection();
            accountTemp.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSummaryTimeOut);
            strerrormsg = string.Empty;

            try
            {
                dptemp.Connection = accountTemp;
                dptemp.ChangeTimeout(m_dbtimeout.ndbSummaryTimeOut);
                // The whole range is loaded into one DataTable, so a wide range returns every
                // matching row at once.
                dttemp = dptemp.GetDataByPeriod(startdate, enddate);

                警報履歴Row[] dsrow = (警報履歴Row[])dttemp.Select();
                return dttemp;
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("ReadWarningHistoryPeriod", ex);
                strerrormsg = ex.Message;
                return dttemp;
            }
            finally
            {
                if (dptemp.Connection.State == ConnectionState.Open)
                {
                    dptemp.Connection.Close();
                }
                accountTemp.Dispose();
            }
        }

        /// <summary>
        /// DBの警報履歴テーブルにルデータ欠損警報を書込む
        /// </summary>
        /// <param name="tbtrn"></param>
        /// <param name="_dt"></param>
        /// <param name="_transmitter"></param>
        /// <param name="iswarning"></param>
        /// <returns></returns>
        public bool InsertDataLossHistory(送信器設定DataTable tbtrn, DateTime _dt, TransmitterData _transmitter, bool iswarning)
        {
            DataRow[] drTrns;
            警報履歴DataTable dttemp = new 警報履歴DataTable();
            AnalysisMD.ds.dsLogDataTableAdapters.警報履歴TableAdapter dptemp = new AnalysisMD.ds.dsLogDataTableAdapters.警報履歴TableAdapter();
            SqlConnection accountTemp = new SqlConnection();
            accountTemp.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSummaryTimeOut);

            try
            {
                dptemp.Connection = accountTemp;
                dptemp.ChangeTimeout(m_dbtimeout.ndbSummaryTimeOut);
                // The key is the occurrence time plus the transmitter ID. This lookup is made only
                // once, so a SqlException here goes straight to the outer catch and the method
                // returns false.
                dttemp = dptemp.GetDataByKey(_dt, _transmitter.ID);

                // If a row already exists for this time and transmitter, only its loss flag is
                // changed and written back.
                if (dttemp.Rows.Count > 0)
                {
                    // Only the first matching row is changed. The flag is stored as 1 when
                    // iswarning is true and 0 otherwise, and this update is made only once.
                    警報履歴Row[] dsrows = (警報履歴Row[])dttemp.Select();
                    //データ欠損警報更新
                    if (iswarning)
                    {
                        dsrows[0].データ欠損警報 = 1;
                    }
                    else
                    {
                        dsrows[0].データ欠損警報 = 0;
                    }
                    dptemp.Update(dsrows[0]);
                }
                else
                {
                    警報履歴Row dsrow = dttemp.New警報履歴Row();
                    dsrow.発生日時 = _dt;
                    dsrow.送信器ID = _transmitter.ID;
                    // The filter string compares 送信器ID as a quoted string, so the column's type
                    // decides how the match is made. With no match, or with an empty name, the
                    // fallback below is used.
                    drTrns = tbtrn.Select("送信器ID = '" + _transmitter.ID.ToString() + "'");
                    if (drTrns.Length > 0)
                    {
                        // The fallback name is "ID:" plus the ID in upper-case hex, for example ID
                        // 255 becomes "ID:FF".
                        if (drTrns[0]["送信器名称"].ToString() != string.Empty)
                            dsrow.送信器名 = drTrns[0]["送信器名称"].ToString();
                        else
                            dsrow.送信器名 = "ID:" + _transmitter.ID.ToString("X");
                    }
                    else
                        dsrow.送信器名 = "ID:" + _transmitter.ID.ToString("X");
                    // A new row gets the loss flag and only the columns set above. Its other
                    // columns keep the defaults of the typed row.
                    if (iswarning)
                        dsrow.データ欠損警報 = 1;
                    else
                        dsrow.データ欠損警報 = 0;
                    // The row must be added to the table before Update, because the adapter writes
                    // only rows that belong to a table and are in the Added state.
                    dttemp.Add警報履歴Row(dsrow);
                    // The new row is written with up to five attempts, 500 ms apart. The fifth
                    // SqlException goes to the outer catch, and the method returns false.
                    for (int i = 0; i < 5; i++)
                    { 
                        try
                        {
                            dptemp.Update(dsrow);
                            break;
                        }
                        catch (SqlException sex)
                        {
                            Thread.Sleep(500);
                            Console.WriteLine("[{0}] {1}", sex.Number, sex.Message);
                            // On attempts 0 to 3 the exception is swallowed after the pause. Only
                            // attempt index 4 rethrows.
                            if (i == 4)
                                throw;
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                // Failures are logged under the name "InsertWarningHistory" even though they come
                // from the data-loss method, so log entries from both methods share that label.
                m_debug.DebugLog("InsertWarningHistory", ex);
                return false;
            }
            finally
            {
                if (dptemp.Connection.State == ConnectionState.Open)
                {
                    dptemp.Connection.Close();
                }
                accountTemp.Dispose();
            }
        }

        /// <summary>
        /// DBの警報履歴テーブルに警報系を書込む
        /// </summary>
        /// <param name="warning"></param>
        /// <returns></returns>
        public bool InsertWarningHistory(BufferData.WarningData warning)
        {
            警報履歴DataTable dttemp = new 警報履歴DataTable();
            AnalysisMD.ds.dsLogDataTableAdapters.警報履歴TableAdapter dptemp = new AnalysisMD.ds.dsLogDataTableAdapters.警報履歴TableAdapter();
            SqlConnection accountTemp = new SqlConnection();
            accountTemp.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSummaryTimeOut);

            try
            {
                dptemp.Connection = accountTemp;
                dptemp.ChangeTimeout(m_dbtimeout.ndbSummaryTimeOut);
                // The lookup is retried up to five times, 500 ms apart, but with no rethrow. If
                // all five attempts fail, dttemp stays the empty table and the method goes on to
                // build and insert a new row.
                for (int i = 0; i < 5; i++)
                {
                    try
                    {
                        dttemp = dptemp.GetDataByKey(warning.EndDate, warning.ID);
                        break;
                    }
                    catch (SqlException sex)
                    {
                        Thread.Sleep(500);
                        Console.WriteLine("[{0}] {1}", sex.Number, sex.Message);
                    }
                }

                // A row is inserted only when no row exists for this end date and transmitter ID.
                // An existing row is left unchanged, and the method still returns true.
                if (dttemp.Rows.Count <= 0)
                {
                    警報履歴Row dsrow = dttemp.New警報履歴Row();
                    
                    // An end date before the year 2000 is replaced by 2000-01-01 00:00:00 before
                    // it is used as the key. For example, a default DateTime, which has year 1, is
                    // stored as 2000-01-01.
                    if(warning.EndDate.Year < 2000)
                    {
                        warning.EndDate = DateTime.Parse("2000/01/01 00:00:00");
                    }
                    
                    dsrow.発生日時 = warning.EndDate;
                    dsrow.送信器ID = warning.ID;
                    dsrow.送信器名 = warning.Name;
                    // Index 0 fills the CH1 columns, and every higher index fills the CH2 columns.
                    // A channel beyond the second would therefore overwrite CH2.
                    CHData[] ch = warning.GetChs();
                    string strwarn = string.Empty;
                    for (int i = 0; i < ch.Length; i++)
                    {
                        if (i == 0)
                        {
                            // Channels at or beyond warning.ChNum get DBNull in their value
                            // column. Their unit and alarm columns are left untouched.
                            if (i < warning.ChNum)
                            {
                                if (ch[i].Data.Count > 0)
                                {
                                    // The value stored is the last element of the channel's data
                                    // list, that is, the newest sample.
                                    dsrow.CH1 = Convert.ToSingle(ch[i].Data[ch[i].Data.Count - 1]);
                                }
                                else
                                {
                                    // A channel with no samples gets the fixed value 32771f in
                                    // place of a reading.
                                    dsrow.CH1 = 32771f;
                                }
                                dsrow.単位1 = ch[i].Unit;
                                dsrow.CH1測定警報 = ch[i].WarningMea;
                            }
                            else
                                dsrow["CH1"] = DBNull.Value;
                        }
                        else
                        {
                            // Same rule as for CH1: an index below ChNum copies the newest sample,
                            // the unit and the measurement alarm, and an index at or above ChNum
                            // gets DBNull.
                            if (i < warning.ChNum)
                            {
                                if (ch[i].Data.Count > 0)
                                {
                                    dsrow.CH2 = Convert.ToSingle(ch[i].Data[ch[i].Data.Count - 1]);
                                }
                                else
                                {
                                    dsrow.CH2 = 32771f;
                                }
                                dsrow.単位2 = ch[i].Unit;
                                dsrow.CH2測定警報 = ch[i].WarningMea;
                            }
                            else
                                dsrow["CH2"] = DBNull.Value;
                        }
                        // Each channel adds one line: its WarningType followed by "更新", or
                        // "測定警報無し" when the type is empty.
                        if (ch[i].WarningType != string.Empty)
                        {
                            strwarn += ch[i].WarningType + "更新\r\n";
                        }
                        else
                        {
                            strwarn += "測定警報無し\r\n";
                        }
                    }
                    // The equipment alarm is copied once per row, whatever the channels are.
                    dsrow.機器異常警報 = warning.WarningEqu;

                    dttemp.Add警報履歴Row(dsrow);
                    // Same retry rule as the lookup: five attempts, 500 ms apart. The fifth
                    // SqlException goes to the outer catch, and the method returns false.
                    for (int i = 0; i < 5; i++)
                    {
                        try
                        {
                            dptemp.Update(dsrow);
                            break;
                        }
                        catch (SqlException sex)
                        {
                            Thread.Sleep(500);
                            Console.WriteLine("[{0}] {1}", sex.Number, sex.Message);
                            if (i == 4)
                                throw;
                        }
                    }
                }
                else
                {
                    // A duplicate key is only written to the log, with the ID in hex and the date
                    // to the second. It is not treated as a failure.
                    m_debug.LogWrite("InsertWarningHistory", "警報履歴日付がなぜか同じ\r\n送信器ID：" + warning.ID.ToString("X") + "\r\n日付：" + warning.EndDate.ToString("yyyy/MM/dd HH:mm:ss"));
                }

                return true;
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("InsertWarningHistory", ex);
                return false;
            }
            finally
            {
                // This finally block disposes the adapter's connection. That is the same object as
                // accountTemp, because it was assigned to dptemp.Connection above.
                if (dptemp.Connection.State == ConnectionState.Open)
                {
                    dptemp.Connection.Close();
                }
                dptemp.Connection.Dispose();
            }
        }
        #endregion

        #region 操作履歴
        /// <summary>
        /// 操作者を取得する
        /// </summary>
        /// <returns></returns>
        public string[] ReadOpHistoryGroupUserID()
        {
            // The array starts empty, so any failure, including one partway through the read,
            // returns a zero-length array.
            string[] strOpGroup = new string[0];
            SqlCommand accountTemp = new SqlCommand();

            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSummaryTimeOut);

            try
            {
                sqlConnection.Open();

                // GROUP BY on a single column gives each user ID once, so the result is the
                // distinct set of IDs.
                string strsql = "SELECT ユーザーID FROM 操作履歴 GROUP BY ユーザーID";
                accountTemp = new SqlCommand(strsql, sqlConnection);
                // A fixed 60-second timeout is used here instead of the configured summary
                // timeout.
                accountTemp.CommandTimeout = 60;
                
                SqlDataReader resultTemp = accountTemp.ExecuteReader();
                ArrayList arr = new ArrayList();
                if (resultTemp.HasRows)
                {
                    while (resultTemp.Read())
                    {
                        // GetString throws on a NULL ID. The catch then returns the empty array,
                        // and the IDs already read are dropped.
                        arr.Add(resultTemp.GetString(0));
                    }
                }
                resultTemp.Close();
                // ToArray with typeof(string) builds a typed string array. The cast would fail if
                // the ArrayList were converted to object[] instead.
                if (arr.Count > 0)
                {
                    strOpGroup = (string[])arr.ToArray(typeof(string));
                }

                return strOpGroup;
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("ReadOpHistoryGroupName", ex);
                return strOpGroup;
            }
            finally
            {
                if (sqlConnection.State == ConnectionState.Open)
                {
                    sqlConnection.Close();
                }
            }
        }

        /// <summary>
        /// 操作履歴をDBから取得
        /// </summary>
        /// <returns></returns>
        public 操作履歴DataTable ReadOpHistory()
        {
            string strerror = string.Empty;
            // The error text is thrown away, so this overload can't tell an empty result from a
            // failed read.
            操作履歴DataTable opdatatemp = ReadOpHistory(ref strerror);
            return opdatatemp;
        }

        /// <summary>
        /// 操作履歴をDBから取得
        /// </summary>
        /// <returns></returns>
        public 操作履歴DataTable ReadOpHistory(ref string strerrormsg)
        {
            操作履歴DataTable dttemp = new 操作履歴DataTable();
            AnalysisMD.ds.dsLogDataTableAdapters.操作履歴TableAdapter dptemp = new AnalysisMD.ds.dsLogDataTableAdapters.操作履歴TableAdapter();
            SqlConnection accountTemp = new SqlConnection();
            accountTemp.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSummaryTimeOut);
            strerrormsg = string.Empty;

            try
            {
                dptemp.Connection = accountTemp;
                dptemp.ChangeTimeout(m_dbtimeout.ndbSummaryTimeOut);
                // The adapter's GetDataBy2000 query decides which rows are returned. Like the
                // other reads, this method returns an empty table on failure.
                dttemp = dptemp.GetDataBy2000();

                操作履歴Row[] dsrow = (操作履歴Row[])dttemp.Select();
                return dttemp;
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("ReadOpHistory", ex);
                strerrormsg = ex.Message;
                return dttemp;
            }
            finally
            {
                if (dptemp.Connection.State == ConnectionState.Open)
                {
                    dptemp.Connection.Close();
                }
            }
        }

        /// <summary>
        /// ユーザーIDを指定して操作履歴テーブルをDBから取得
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="strerrormsg"></param>
        /// <returns></returns>
        public 操作履歴DataTable ReadOpHistoryUserID(string userid, ref string strerrormsg)
        {
            操作履歴DataTable dttemp = new 操作履歴DataTable();
            AnalysisMD.ds.dsLogDataTableAdapters.操作履歴TableAdapter dptemp = new AnalysisMD.ds.dsLogDataTableAdapters.操作履歴TableAdapter();
            SqlConnection accountTemp = new SqlConnection();
            strerrormsg = string.Empty;

            try
            {
                accountTemp.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSummaryTimeOut);
                dptemp.Connection = accountTemp;
                dptemp.ChangeTimeout(m_dbtimeout.ndbSummaryTimeOut);
                // The connection string is set inside the try here, so an exception from
                // ConnectionSQLServer is also caught and reported through strerrormsg.
                dttemp = dptemp.GetDataByUserID(userid);

                操作履歴Row[] dsrow = (操作履歴Row[])dttemp.Select();
                return dttemp;
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("ReadOpHistoryUserID", ex);
                strerrormsg = ex.Message;
                return dttemp;
            }
            finally
            {
                if (dptemp.Connection.State == ConnectionState.Open)
                {
                    dptemp.Connection.Close();
                }
            }
        }

        /// <summary>
        /// 期間を指定して操作履歴テーブルをDBから取得
        /// </summary>
        /// <param name="startdate"></param>
        /// <param name="enddate"></param>
        /// <param name="strerrormsg"></param>
        /// <returns></returns>
        public 操作履歴DataTable ReadOpHistoryPeriod(DateTime startdate, DateTime enddate, ref string strerrormsg)
        {
            操作履歴DataTable dttemp = new 操作履歴DataTable();
            AnalysisMD.ds.dsLogDataTableAdapters.操作履歴TableAdapter dptemp = new AnalysisMD.ds.dsLogDataTableAdapters.操作履歴TableAdapter();
            SqlConnection accountTemp = new SqlConnection();
            strerrormsg = string.Empty;

            try
            {
                accountTemp.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSummaryTimeOut);
                dptemp.Connection = accountTemp;
                dptemp.ChangeTimeout(m_dbtimeout.ndbSummaryTimeOut);
                // Filters by date range only. The dates are passed to the adapter unchecked.
                dttemp = dptemp.GetDataByPeriod(startdate, enddate);

                操作履歴Row[] dsrow = (操作履歴Row[])dttemp.Select();
                return dttemp;
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("ReadOpHistoryPeriod", ex);
                strerrormsg = ex.Message;
                return dttemp;
            }
            finally
            {
                if (dptemp.Connection.State == ConnectionState.Open)
                {
                    dptemp.Connection.Close();
                }
            }
        }

        /// <summary>
        /// ユーザーIDと期間を指定して操作履歴テーブルをDBから取得
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="startdate"></param>
        /// <param name="enddate"></param>
        /// <param name="strerrormsg"></param>
        /// <returns></returns>
        public 操作履歴DataTable ReadOpHistoryUserIDPeriod(string userid, DateTime startdate, DateTime enddate, ref string strerrormsg)
        {
            操作履歴DataTable dttemp = new 操作履歴DataTable();
            AnalysisMD.ds.dsLogDataTableAdapters.操作履歴TableAdapter dptemp = new AnalysisMD.ds.dsLogDataTableAdapters.操作履歴TableAdapter();
            SqlConnection accountTemp = new SqlConnection();
            strerrormsg = string.Empty;

            try
            {
                accountTemp.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSummaryTimeOut);
                dptemp.Connection = accountTemp;
                dptemp.ChangeTimeout(m_dbtimeout.ndbSummaryTimeOut);
                // Combines the user ID filter and the date range in one query. Failures are logged
                // under "ReadOpHistoryPeriod", the same label as the period-only read.
                dttemp = dptemp.GetDataByUserIDPeriod(userid, startdate, enddate);

                操作履歴Row[] dsrow = (操作履歴Row[])dttemp.Select();
                return dttemp;
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("ReadOpHistoryPeriod", ex);
                strerrormsg = ex.Message;
                return dttemp;
            }
            finally
            {
                if (dptemp.Connection.State == ConnectionState.Open)
                {
                    dptemp.Connection.Close();
                }
            }
        }

        /// <summary>
        /// DBの操作履歴テーブルに書込む
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="fullname"></param>
        /// <param name="classification"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public bool InsertOperationHistory(string userid, string fullname, string classification, string content)
        {
            // The shortest overload passes empty strings for both comment and detail.
            return InsertOperationHistory(userid, fullname, classification, content, string.Empty, string.Empty);
        }
        public bool InsertOperationHistory(string userid, string fullname, string classification, string content, string detail)
        {
            // Here the detail is kept and only the comment is left empty.
            return InsertOperationHistory(userid, fullname, classification, content, string.Empty, detail);
        }
        public bool InsertOperationHistory(string userid, string fullname, string classification, string content, string comment, string detail)
        {
            操作履歴DataTable dttemp = new 操作履歴DataTable();
            AnalysisMD.ds.dsLogDataTableAdapters.操作履歴TableAdapter dptemp = new AnalysisMD.ds.dsLogDataTableAdapters.操作履歴TableAdapter();
            SqlConnection accountTemp = new SqlConnection();
            accountTemp.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSummaryTimeOut);

            try
            {
                dptemp.Connection = accountTemp;
                dptemp.ChangeTimeout(m_dbtimeout.ndbSummaryTimeOut);
                // Up to five attempts are made, 500 ms apart. Only a SqlException leads to another
                // attempt. Any other exception, or the fifth SqlException, goes to the outer catch
                // and the method returns false.
                for (int i = 0; i < 5; i++)
                {
                    try
                    {
                        // Formatting the current time to whole seconds and parsing it back drops
                        // the fraction. For example, 12:34:56.789 is stored as 12:34:56. The time
                        // is taken again on each attempt, so a retried insert carries the later
                        // time.
                        DateTime dt = Convert.ToDateTime(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                        dptemp.Insert(dt, userid, fullname, classification, content, comment, detail);
                        break;
                    }
                    catch (SqlException sex)
                    {
                        Thread.Sleep(500);
                        Console.WriteLine("[{0}] {1}", sex.Number, sex.Message);
                        if (i == 4)
                            throw;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("InsertOperationHistory", ex);
                return false;
            }
            finally
            {
                if (dptemp.Connection.State == ConnectionState.Open)
                {
                    dptemp.Connection.Close();
                }
            }

        }
        #endregion

        #region 一覧データ
        /// <summary>
        /// 一覧データが作られている?
        /// </summary>
        /// <returns></returns>
        public bool ItiranTableCheck(ref string strerror)
        {
            string strsql = string.Empty;
            // Starts as true, so if the existence query fails, the method reports the table as
            // present and puts the message in strerror.
            bool isitiran = true;

            SqlConnection accountTemp = new SqlConnection();
            accountTemp.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);

            strerror = string.Empty;

            try
            {
                // OBJECT_ID returns NULL when dbo.一覧データ does not exist, so the count is 1 when the
                // table exists and 0 when it does not.
                strsql = "SELECT COUNT(*) FROM sys.objects WHERE object_id = OBJECT_ID('dbo.一覧データ')";
                accountTemp.Open();
                SqlCommand cmd = new SqlCommand(strsql, accountTemp);
                SqlDataReader dr = cmd.ExecuteReader();
                int count = 0;
                if(dr.Read())
                    count = Convert.ToInt32(dr[0].ToString());
                // A count of zero, or no row read at all, gives false.
                if (count <= 0)
                {
                    isitiran = false;
                }

                return isitiran;
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("ItiranTableCheck", ex);
                strerror = ex.Message;
                return isitiran;
            }
            finally
            {
                if (accountTemp.State == ConnectionState.Open)
                {
                    accountTemp.Close();
                }
                accountTemp.Dispose();
            }
        }

        /// <summary>
        /// 一覧データをDBから取得
        /// </summary>
        /// <returns></returns>
        public 一覧データDataTable ReaditiranData()
        {
            一覧データDataTable dttemp = new 一覧データDataTable();
            AnalysisMD.ds.dsLogDataTableAdapters.一覧データTableAdapter adp = new AnalysisMD.ds.dsLogDataTableAdapters.一覧データTableAdapter();
            SqlConnection accountTemp = new SqlConnection();
            accountTemp.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);

            try
            {
                adp.Connection = accountTemp;
                // The command timeout is a fixed 10 here, not the configured setting timeout that
                // was used for the connection string.
                adp.ChangeTimeout(10);
                dttemp = adp.GetData();
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("ReaditiranData", ex);
            }
            finally
            {
                if (adp.Connection.State == ConnectionState.Open)
                {
                    adp.Connection.Close();
                }
                accountTemp.Dispose();
            }

            // On failure the error is only logged, and the empty table is returned with no message
            // for the caller.
            return dttemp;
        }

        /// <summary>
        /// 一覧データ保存
        /// </summary>
        /// <param name="terminals"></param>
        /// <param name="iswarningStart"></param>
        public void UpdateItiranData(ExTreeNode[] terminals, bool iswarningStart)
        {
            AnalysisMD.ds.dsLogDataTableAdapters.一覧データTableAdapter dp = new AnalysisMD.ds.dsLogDataTableAdapters.一覧データTableAdapter();
            一覧データDataTable dt = new 一覧データDataTable();

            try
            {
                SqlConnection accountTemp = new SqlConnection();
                accountTemp.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                // The whole list table is read, changed in memory and written back with a single
                // Update call. Rows for terminals not in the array are kept as they are.
                dp.Connection = accountTemp;

                //一覧データ読込
                dt = dp.GetData();

                //返信機毎に情報更新
                for (int i = 0; i < terminals.Length; i++)
                {
                    //登録してあるか
                    DataRow[] drs = dt.Select("送信器ID = '" + terminals[i].Transmitter.ID + "'");
                    // Each terminal is matched by transmitter ID. Rows added earlier in this loop
                    // are also found by Select, so a repeated ID updates the row just added
                    // instead of adding a second one.
                    一覧データRow row = null;
                    if (drs.Length > 0) //あったら更新
                    {
                        // The existing row is changed in place, which marks it Modified so that
                        // Update writes it.
                        ItiranDataSetting((一覧データRow)drs[0], terminals[i], iswarningStart);
                    }
                    else //なかったら追加
                    {
                        row = dt.New一覧データRow();
                        ItiranDataSetting(row, terminals[i], iswarningStart);
                        // New rows must be added to the table so that the final Update inserts
                        // them.
                        dt.Add一覧データRow(row);
                    }
                }

                //DBに書込み
                dp.Update(dt);
            }
            catch (Exception ex)
            {
                // Exceptions are only logged, so the caller can't tell whether the list was saved.
                m_debug.DebugLog("InsertItiranData", ex);
            }
        }

        /// <summary>
        /// 一覧データ格納
        /// </summary>
        private void ItiranDataSetting(一覧データRow _rowitiran, ExTreeNode terminal, bool iswarningStart)
        {
            DateTime lastdt, dt;
            CHData[] ch;
            // The row takes its date and channel data from whichever of Monitor and Warning has
            // the later EndDate. When the two are equal, Warning is used.
            lastdt = new DateTime();

            //データの日付情報をセット
            if (terminal.Monitor.EndDate > terminal.Warning.EndDate)
            {
                lastdt = terminal.Monitor.EndDate;
                ch = terminal.Monitor.GetChs();
            }
            else
            {
                lastdt = terminal.Warning.EndDate;
                ch = terminal.Warning.GetChs();
            }
            _rowitiran.日付 = lastdt;
            _rowitiran.送信器ID = terminal.Transmitter.ID;
            _rowitiran.端末番号 = Convert.ToByte(terminal.Transmitter.TerminalNo);

            //異常警報種類をセット
            if (terminal.Transmitter.TotalFlag.IsLossLogData && iswarningStart != false)
                _rowitiran.データ欠損警報 = Convert.ToInt16(terminal.Transmitter.TotalFlag.LogDataElapsedNum);
            else
                _rowitiran.データ欠損警報 = -1;
            // The data-loss column holds LogDataElapsedNum only when the loss flag is set and
            // iswarningStart is true, and -1 otherwise. In the same way, the equipment alarm text
            // is cleared to empty when warnings have not started.
            if (terminal.Transmitter.TotalFlag.IsUnusualEquipment && iswarningStart != false)
                _rowitiran.機器異常警報 = terminal.Info.WarningAbnormal;
            else
                _rowitiran.機器異常警報 = string.Empty;

            // When warnings have not started, both channel alarm types are written as empty
            // strings, whatever terminal.Info holds.
            if (iswarningStart)
            {
                //CH1，CH2異常警報種類をセット
                _rowitiran.CH1測定警報 = terminal.Info.WarningTypeCH1;
                _rowitiran.CH2測定警報 = terminal.Info.WarningTypeCH2;

            }
            else
            {
                //CH1，CH2異常警報種類をセット
                _rowitiran.CH1測定警報 = string.Empty;
                _rowitiran.CH2測定警報 = string.Empty;
            }

            // CH1,2データをセット
            int i;
            // Disabled channels are skipped and keep their previous column values. Index 0 maps to
            // CH1 and every other index maps to CH2.
            for (i = 0; i < ch.Length; i++)
            {
                if (ch[i].Enabled)
                {
                    if (i == 0)
                    {
                        _rowitiran.単位1 = ch[i].Unit;
                        // NearValue, the decimal point position and AdditionValue are copied.
                        // Convert.ToByte throws if Decimal falls outside 0 to 255.
                        _rowitiran.CH1 = ch[i].NearValue;
                        _rowitiran.CH1少数点位置 = Convert.ToByte(ch[i].Decimal);
                        _rowitiran.CH1積算データ = ch[i].AdditionValue;
                    }
                    else
                    {
                        _rowitiran.単位2 = ch[i].Unit;
                        _rowitiran.CH2 = ch[i].NearValue;
                        _rowitiran.CH2少数点位置 = Convert.ToByte(ch[i].Decimal);
                        _rowitiran.CH2積算データ = ch[i].AdditionValue;
                    }
                }
            }

            //端末情報
            _rowitiran.収録状態 = terminal.Info.Recording;
            // Two values are packed into one short: DispDenpa in the upper bits and Denpa in the
            // low four bits. For example, DispDenpa 2 and Denpa 3 give (2 << 4) + 3 = 35.
            _rowitiran.電波強度 = Convert.ToInt16((terminal.Info.DispDenpa << 4) + terminal.Info.Denpa);
            short intTemp = Convert.ToInt16(terminal.Info.IsACConn);
            // The AC connection value, converted to a short, goes above the low four bits and
            // Battery goes below. For example, 1 and Battery 5 give (1 << 4) + 5 = 21.
            _rowitiran.電池 = Convert.ToInt16((intTemp << 4) + terminal.Info.Battery);
            // Convert.ToByte throws for group numbers outside 0 to 255. That exception reaches
            // UpdateItiranData's catch, and the batch is not written.
            _rowitiran.グループ = Convert.ToByte(terminal.Transmitter.GroupNo);
            _rowitiran.バージョン = terminal.Transmitter.Version;
        }

        /// <summary>
        /// 一覧データ全て削除
        /// </summary>
        public void AllDeleteItiranData()
        {
            AnalysisMD.ds.dsLogDataTableAdapters.一覧データTableAdapter dp = new AnalysisMD.ds.dsLogDataTableAdapters.一覧データTableAdapter();
            一覧データDataTable dt = new 一覧データDataTable();

            try
            {
                SqlCommand cmd = new SqlCommand();

                SqlConnection accountTemp = new SqlConnection();
                // This uses the parameterless ConnectionSQLServer overload, unlike the other
                // methods, which pass a configured timeout.
                accountTemp.ConnectionString = ConnectionSQLServer();
                dp.Connection = accountTemp;

                //一覧データ削除
                string strsql = "TRUNCATE TABLE 一覧データ";
                cmd.CommandText = strsql;
                cmd.CommandTimeout = 60 * 5;

                cmd = new SqlCommand(strsql, accountTemp);
                accountTemp.Open();
                // TRUNCATE TABLE removes every row of 一覧データ in one statement. Errors are only
                // logged.
                cmd.ExecuteNonQuery(); 
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("AllDeleteItiranData", ex);
            }
        }
        #endregion

        #region LogData.mdb
        /// <summary>
        /// 指定したファイル名でデータベースを作成する
        /// </summary>
        /// <param name="filepath">フルパスでのデータベース名称</param>
        /// <param name="ispassward"></param>
        public void NewMdbFileCreate(string filepath, bool ispassward)
        {
            // The file and the 収録データ table are created first. The password and the primary key are
            // then set only when ispassward is true.
            CreateTable(filepath, ispassward);
            // The old password is passed as empty, which ChangedPassward turns into the literal
            // NULL that the statement needs for a database without a password.
            if (ispassward)
                ChangedPassward(filepath, string.Empty, Passward);
        }

        /// <summary>
        /// データベースにテーブルを作成する
        /// </summary>
        /// <param name="filepath">データベースのファイルパス</param>
        /// <param name="ispassward"></param>
        private void CreateTable(string filepath, bool ispassward)
        {
            clsAccessMdb clsAMdb = new clsAccessMdb();
            try
            {
                // Create makes the file before Connect opens it, so a failure in Create skips the
                // table creation. The failure is logged and not thrown.
                clsAMdb.Create(filepath);
                clsAMdb.Connect(filepath, Passward, -1, ispassward);

                clsAMdb.BeginTransaction();
                // 収録データ is created here without a key. Its primary key on (日付, 送信器ID) is added
                // only later by ChangedPassward.
                String strsql = "CREATE TABLE 収録データ (日付 datetime, 送信器ID long, CH1 single, 単位1 char(4), CH2 single, 単位2 char(4), 収録間隔 int)";
                clsAMdb.SelectSql(strsql, -1);
                clsAMdb.CommitTransaction();

                clsAMdb.Disconnect();
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("CreateTable", ex);
            }

        }

        /// <summary>
        /// 送信器テーブンを作成する
        /// </summary>
        /// <param name="filepath"></param>
        /// <param name="ispassward"></param>
        private void CreateTableTransmitter(string filepath, bool ispassward)
        {
            clsAccessMdb clsAMdb = new clsAccessMdb();
            try
            {
                // This method assumes the file already exists. Unlike CreateTable, it does not
                // call Create.
                clsAMdb.Connect(filepath, Passward, -1, ispassward);

                clsAMdb.BeginTransaction();
                String strsql = "CREATE TABLE 送信器一覧 (送信器ID long, 送信器名称 char(20), グループID byte)";
                clsAMdb.SelectSql(strsql, -1);
                clsAMdb.CommitTransaction();

                clsAMdb.BeginTransaction();
                // Adding the primary key on 送信器ID runs in its own transaction after the table has
                // been committed, so the table exists when the key is added.
                strsql = "ALTER TABLE 送信器一覧 add primary key (送信器ID)";
                clsAMdb.SelectSql(strsql, -1);
                clsAMdb.CommitTransaction();

                clsAMdb.Disconnect();
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("CreateTableTransmitter", ex);
            }
        }

        /// <summary>
        /// パスワードを変更
        /// </summary>
        /// <param name="filepath"></param>
        /// <param name="oldpass"></param>
        /// <param name="newpass"></param>
        public void ChangedPassward(string filepath, string oldpass, string newpass)
        {
            try
            {
                // An empty password is replaced by the word NULL, because the statement below
                // takes the new password and then the old one, separated by spaces.
                if (oldpass == string.Empty) oldpass = "NULL";
                if (newpass == string.Empty) newpass = "NULL";

                clsAccessMdb clsAMdb = new clsAccessMdb();
                clsAMdb.Connect(filepath, oldpass, -1, true);

                clsAMdb.BeginTransaction();
                // The connection was opened with the old password. After this commit the file
                // needs the new one.
                String strsql = "ALTER DATABASE PASSWORD " + newpass + " " + oldpass;
                clsAMdb.SelectSql(strsql, -1);
                clsAMdb.CommitTransaction();

                clsAMdb.BeginTransaction();
                // Adding the primary key on 収録データ is done here, so it happens only when this
                // method runs. All exceptions are swallowed silently, so neither step reports a
                // failure.
                strsql = "ALTER TABLE 収録データ add primary key (日付, 送信器ID)";
                clsAMdb.SelectSql(strsql, -1);
                clsAMdb.CommitTransaction();

                clsAMdb.Disconnect();
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// ログデータ欠損警報発令とログデータ1件を書込む
        /// </summary>
        /// <param name="terminals"></param>
        /// <param name="_pc"></param>
        /// <returns></returns>
        public string LogDataUpdateAndInsert(ExTreeNode[] terminals, PCData _pc)
        {
            GlobalData _data = new GlobalData();
            string ErrorMessage;
            for (int i = 0; i < terminals.Length; i++)
            {
                BufferData.LogData Ldata = terminals[i].LogData;
                // Terminals with no buffered rows are skipped entirely. Their units are not
                // recorded.
                if (Ldata.DataNum > 0)
                {
                    // Every buffered row is marked for insert before the update step. The update
                    // and insert calls receive these flags through Ldata.
                    Ldata.IsInsert = new bool[Ldata.DataNum];

                    for (int j = 0; j < Ldata.DataNum; j++)
                    {
                        Ldata.IsInsert[j] = true;
                    }

                    //更新
                    ErrorMessage = LogDataUpdateSQLServer(Ldata, terminals[i].IsCollection);
                    // The first non-empty error message ends the whole run. Later terminals are
                    // not processed, and earlier ones have already been written.
                    if (ErrorMessage != string.Empty)
                    {
                        return ErrorMessage;
                    }

                    //登録
                    ErrorMessage = LogDataInsertSQLServer(Ldata, terminals[i].IsCollection);
                    if (ErrorMessage != string.Empty)
                    {
                        return ErrorMessage;
                    }

                    //単位を挿入
                    CHData[] chs = Ldata.GetChs();
                    for (int j = 0; j < chs.Length; j++)
                    {
                        // Units are recorded only for channels that carry data in this batch.
                        if (chs[j].Data.Count > 0)
                        {
                            InsertUnit(Ldata.ID, chs[j].Unit);
                            // A unit is added to the unit list only while _pc.TbUnit holds fewer
                            // than 15 rows. The count is checked again for each channel.
                            if (_pc.TbUnit.Rows.Count < 15)
                            {
                                InsertUnitList(chs[j].Unit, chs[j].Decimal);
                            }
                        }
                    }
                    Ldata = new BufferData.LogData();
                }
            }

            // 正常終了
            return string.Empty;
        }
    }
}
