/*
 * Imports recorded log data from a CSV file into the SQL Server log table, merging it with
 * existing rows one transmitter at a time. Before it merges, it inserts 65536 marker rows at the
 * edges of any gap between the imported span and the nearest database rows. The other methods run
 * read-only queries. Each SQL Server query creates its own table adapter and connection, sets the
 * timeout, and returns an empty table if the call fails. The data-loss routines fill each
 * terminal's latest date, sampling interval, extraction start date and loss range from the
 * transmitter settings and the log table.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using System.Data.OleDb;
using AnalysisMD.ds;
using AnalysisMD.ds.dsLogDataTableAdapters;
using System.Data;
using dsLogDataTableAdapters = AnalysisMD.ds.dsLogDataTableAdapters;


namespace AnalysisMD
{
    /// <summary>
    /// ログデータのアクセス用クラス
    /// </summary>
    public partial class LogDataDb : IDisposable
    {
        #region "ログデータのインポート"

        /// <summary>
        /// ログデータのインポート
        /// Paramater: DataBaseData, PCData
        /// Return    : インポート件数
        /// </summary>
        public int LogDataImportSQLServer(DataBaseData db, PCData pc)
        {            
            // nModCount counts database rows changed in place and nImpCount counts rows queued in
            // addlog_tb; nImpCount is reset after each insert flush. nAddCount is increased at
            // every flush and is the value returned.
            int nModCount = 0; // 修正数    
            int nAddCount = 0; // 追加数
            int nImpCount = 0; // インポート数                  
            // This is the path that gets deleted. The text driver reads the same file as table
            // [temp.csv] from the folder in p_ImportExportpath, so the file name here and in the
            // SELECT must match.
            string strPath = db.p_ImportExportpath + "/temp.csv";
            // サイズ超過フラグを初期化する。
            db.p_IsOverSize = false;

            // TableAdapterを設定する。
            dsLogDataTableAdapters.収録データ_SQLServerTableAdapter ta = new dsLogDataTableAdapters.収録データ_SQLServerTableAdapter();
            // 接続を設定する。
            SqlConnection cn = new SqlConnection();
            // The write timeout goes both into the connection string and, through ChangeTimeout,
            // onto the adapter's commands, so long batches of updates and inserts use it.
            cn.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbLogWriteTimeOut);
            ta.Connection = cn;
            ta.ChangeTimeout(m_dbtimeout.ndbLogWriteTimeOut);
            
            
            // Every failure inside this block is only logged. The method then returns the count
            // reached so far, so a partial import gives a partial count and does not throw.
            try
            {
                // CSVから取込む場合は、インポートファイルをDBに一括格納する
                string tempconstr = "Provider=Microsoft.Jet.OLEDB.4.0;"
                                  + "Data Source=" + db.p_ImportExportpath
                                  + ";Extended Properties=\"text;HDR=Yes;FMT=Delimited\"";// Yesは１行目を列名とする               
                // Data Source names a folder, not a file. HDR=Yes takes column names from the
                // first CSV line, so that header must use the names the code looks up: 送信器ID, 日付,
                // CH1, 単位1, CH2, 単位2 and 収録間隔.
                OleDbConnection tempcon = new OleDbConnection(tempconstr);
                // 収録データ
                string tempsql = "SELECT * FROM [temp.csv]";       
                OleDbDataAdapter tempDa = new OleDbDataAdapter(tempsql, tempcon);
                DataTable tempLogTb = new DataTable();
                // The whole CSV is loaded into memory at once, and every later step works on this
                // in-memory copy.
                tempDa.Fill(tempLogTb);  // インポートデータ取得            
                // csvファイルを消去する。
                FileInfo files = new FileInfo(strPath);
                // The CSV is deleted right after it is loaded. If a later step fails, the file is
                // already gone, so a retry needs a new export.
                files.Delete();

                // An empty CSV skips all database work, so the method returns 0; only the
                // transmitter statistics step below still runs.
                if (tempLogTb.Rows.Count > 0)
                {                                        
                    ArrayList arrayTrm = new ArrayList();  //送信器グループを取得
                    DataView view = new DataView(tempLogTb);
                    // ToTable with distinct set to true gives one row per transmitter ID, and each
                    // later pass over this table handles one transmitter.
                    DataTable tempTrmTb = view.ToTable("送信器グループ", true, "送信器ID");
                    // 送信器ごとの前データの終了日付、後続データの先頭日付の取得
                    tempTrmTb.Columns.Add("先頭日付", typeof(DateTime));
                    tempTrmTb.Columns.Add("終了日付", typeof(DateTime));
                    // For each transmitter, the first and last import timestamps are stored beside
                    // its ID. These bound the database lookups for the rows before, after and
                    // inside the imported span.
                    for (int i = 0; i < tempTrmTb.Rows.Count; i++)
                    {
                        ExTreeNode node = new ExTreeNode();
                        node.Transmitter.ID = Convert.ToInt32(tempTrmTb.Rows[i]["送信器ID"]);
                        arrayTrm.Add(node);
                        tempTrmTb.Rows[i]["先頭日付"] = tempLogTb.Compute("MIN(日付)", "送信器ID = '" + tempTrmTb.Rows[i]["送信器ID"] + "'");
                        tempTrmTb.Rows[i]["終了日付"] = tempLogTb.Compute("MAX(日付)", "送信器ID = '" + tempTrmTb.Rows[i]["送信器ID"] + "'");
                    }

                    // 追加DataTable
                    dsLogData.収録データ_SQLServerDataTable addlog_tb = new dsLogData.収録データ_SQLServerDataTable();
                    //==========================================
                    // ★処理部
                    // ①送信器毎にループ
                    // ②欠測期間の始端、終端にデータ追加
                    //   Dbの終端データが65536で後続データがある場合は削除する。             
                    // ③重複有無確認し、修正とデータ追加分け
                    // ④DB接続毎にクリア
                    //==========================================
                    for (int i = 0; i < tempTrmTb.Rows.Count; i++)
                    {                        
                        // These bounds come from before the end-row check below. If that check
                        // removes the last row, tempMaxDate still holds its timestamp.
                        DateTime tempMinDate = Convert.ToDateTime(tempTrmTb.Rows[i]["先頭日付"]);   // 先頭日付
                        DateTime tempMaxDate = Convert.ToDateTime(tempTrmTb.Rows[i]["終了日付"]);   // 終了日付                        
                        // ★インポートデータの終了が65536の場合は削除する。
                        DataRow[] tempLogErrRow = tempLogTb.Select("送信器ID = '" + tempTrmTb.Rows[i]["送信器ID"] + "' AND 日付 = #" + tempTrmTb.Rows[i]["終了日付"] + "#");
                        // The code assumes the Select finds the row at the computed maximum date.
                        // If that row's CH1 is 65536, it is dropped from the import so that a
                        // marker at the very end of the imported span is not stored.
                        if (tempLogErrRow[0]["CH1"] != DBNull.Value && Convert.ToInt32(tempLogErrRow[0]["CH1"]) == 65536)
                        {
                            tempLogTb.Rows.Remove(tempLogErrRow[0]);
                        }

                        // ★ログ期間前のデータ処理(CH1,CH2に65536を挿入する)
                        int nID = Convert.ToInt32(tempTrmTb.Rows[i]["送信器ID"]);
                        // tsSTermSub holds the gap in seconds to the neighbouring database row. It
                        // is reused for the gap before the import and the gap after it.
                        TimeSpan tsSTermSub = new TimeSpan();

                        // ＤＢ→インポートデータに追加する場合
                        dsLogData.収録データ_SQLServerDataTable tempdAdd_tb = ta.GetDataByBeforeDate(nID, tempMinDate);
                        // The code uses the first row returned as the database row just before the
                        // imported span.
                        dsLogData.収録データ_SQLServerRow[] rowBef = (dsLogData.収録データ_SQLServerRow[])tempdAdd_tb.Select();
                        // ログ期間前のデータがある場合    
                        if (rowBef.Length > 0)
                        {
                            // Example: the database row is at 10:00 with a 60 s interval and the
                            // import starts at 10:05. The gap is 300 s, which is more than 60, so
                            // a marker goes in at 10:01. Then 300 − 60 = 240, which is more than
                            // 60, so a second marker goes in at 10:04. If the import started at
                            // 10:02 instead, only 10:01 would be added.
                            tsSTermSub = tempMinDate - rowBef[0].日付;
                            if (tsSTermSub.TotalSeconds > rowBef[0].収録間隔)
                            {
                                // CH2 gets the 65536 marker only when the reference row has a
                                // second unit. Otherwise CH2 is copied as it is, which may be
                                // DBNull.
                                object oUnit2Bef = rowBef[0]["単位2"];
                                object oCh2Bef = rowBef[0]["CH2"];
                                if (rowBef[0]["単位2"] != DBNull.Value)
                                {
                                    oCh2Bef = 65536;
                                }

                                // 末尾に65536を追加
                                CreateAddRowSQLServer(addlog_tb, rowBef[0].日付.AddSeconds(rowBef[0].収録間隔), rowBef[0].送信器ID, 65536, rowBef[0].単位1, oCh2Bef, oUnit2Bef,
                                                      rowBef[0].収録間隔);                                
                                // インポート期間の先頭に65536を追加                               
                                if (tsSTermSub.TotalSeconds - rowBef[0].収録間隔 > rowBef[0].収録間隔)  // 上記の間に１つデータがあるのと同値のため調整
                                {
                                    oUnit2Bef = rowBef[0]["単位2"];
                                    oCh2Bef = rowBef[0]["CH2"];
                                    if (rowBef[0]["単位2"] != DBNull.Value)
                                    {
                                        oCh2Bef = 65536;
                                    }
                                    CreateAddRowSQLServer(addlog_tb, tempMinDate.AddSeconds(-rowBef[0].収録間隔), rowBef[0].送信器ID, 65536, 
                                                          rowBef[0].単位1, oCh2Bef, oUnit2Bef, rowBef[0].収録間隔);
                                }
                                // This counts one per gap, even when two marker rows were queued.
                                // The count feeds the 65000-row flush threshold and the total that
                                // is returned.
                                nImpCount++;
                            }
                        }

                        // ＤＢ→インポートデータに追加する場合
                        dsLogData.収録データ_SQLServerDataTable tempdAdd_tbAfter = ta.GetDataByAfterDate(nID, tempMaxDate);
                        // rowBef is reused here to hold the first database row after the imported
                        // span.
                        rowBef = (dsLogData.収録データ_SQLServerRow[])tempdAdd_tbAfter.Select();
                        // ログ期間後のデータがある場合    
                        if (rowBef.Length > 0)
                        {
                            // Example: the import ends at 10:00 and the next database row is at
                            // 10:05 with a 60 s interval. The gap is 300 s, so markers go in at
                            // 10:01, one interval after the import end, and at 10:04, one interval
                            // before the database row. With a 120 s gap, only 10:01 is written, by
                            // the second call.
                            tsSTermSub = rowBef[0].日付 - tempMaxDate;
                            if (tsSTermSub.TotalSeconds > rowBef[0].収録間隔)
                            {
                                // This inner test adds the marker just after the import end. It
                                // runs only when the gap holds at least two missing slots, so it
                                // never falls on the same timestamp as the marker written before
                                // the database row.
                                if (tsSTermSub.TotalSeconds - rowBef[0].収録間隔 > rowBef[0].収録間隔) // 上記の間に１つデータがあるのと同値のため調整
                                {
                                    // 先頭に65536を追加
                                    object oUnit2BefAftFst = rowBef[0]["単位2"];
                                    object oCh2BefAftFst = rowBef[0]["CH2"];
                                    if (rowBef[0]["単位2"] != DBNull.Value)
                                    {
                                        oCh2BefAftFst = 65536;
                                    }
                                    CreateAddRowSQLServer(addlog_tb, tempMaxDate.AddSeconds(rowBef[0].収録間隔), rowBef[0].送信器ID, 65536, 
                                                          rowBef[0].単位1, oCh2BefAftFst, oUnit2BefAftFst, rowBef[0].収録間隔);
                                }
                                // 末尾に65536を追加
                                object oUnit2BefAft = rowBef[0]["単位2"];
                                object oCh2BefAft = rowBef[0]["CH2"];
                                if (rowBef[0]["単位2"] != DBNull.Value)
                                {
                                    oCh2BefAft = 65536;
                                }
                                // This marker sits one interval before the existing database row.
                                // It is written whenever the gap is longer than one interval.
                                CreateAddRowSQLServer(addlog_tb, rowBef[0].日付.AddSeconds(-rowBef[0].収録間隔), rowBef[0].送信器ID, 65536, 
                                                      rowBef[0].単位1, oCh2BefAft, oUnit2BefAft, rowBef[0].収録間隔);
                                nImpCount++;
                            }
                        }
                        // ★重複データの取得
                        dsLogData.収録データ_SQLServerDataTable tempLog_tb = ta.GetDataByPeriodAll(nID, tempMinDate, tempMaxDate);
                        // The transmitter's imported rows are taken in date order. Each one is
                        // matched by exact timestamp against tempLog_tb, the database rows inside
                        // the imported span.
                        DataRow[] tempLogTempRow = tempLogTb.Select("送信器ID = " + nID.ToString(), "日付 ASC");
                        tempLogTb.Dispose();
                        for (int j = 0; j < tempLogTempRow.Length; j++)
                        {
                            // The imported timestamp is turned into a date literal for the filter,
                            // so a match needs the database row to have exactly the same time.
                            DataRow[] tempLogRow = tempLog_tb.Select("日付 = #" + tempLogTempRow[j]["日付"].ToString() + "# ");
                            // When no database row has this timestamp, the imported row is queued
                            // as a new insert with all of its values copied unchanged.
                            if (tempLogRow.Length <= 0)
                            {
                                // 追加データ
                                CreateAddRowSQLServer(addlog_tb, Convert.ToDateTime(tempLogTempRow[j]["日付"]), Convert.ToInt32(tempLogTempRow[j]["送信器ID"])
                                                      , tempLogTempRow[j]["CH1"],tempLogTempRow[j]["単位1"], tempLogTempRow[j]["CH2"],tempLogTempRow[j]["単位2"],
                                                      tempLogTempRow[j]["収録間隔"]);
                                nImpCount++;
                            }
                            //  Null処理に対応
                            else if(tempLogRow[0]["CH1"] == DBNull.Value || tempLogTempRow[j]["CH1"] == DBNull.Value)
                            {
                            }
                            // DBが欠測Hで差分がある場合
                            else if (Convert.ToDouble(tempLogRow[0]["CH1"]) == 32763 || Convert.ToSingle(tempLogRow[0]["CH1"]) == 65536)
                            {                                
                                // The database row holds 32763 or 65536 and the imported CH1 is
                                // neither value, so the imported values replace the database row.
                                // If both sides hold a marker, the database row is left as it is.
                                if (Convert.ToDouble(tempLogTempRow[j]["CH1"]) != 32763 && Convert.ToDouble(tempLogTempRow[j]["CH1"]) != 65536) // DBがCH1、CH2とも欠測以外
                                {                                    
                                    // The row is changed in place inside tempLog_tb, which marks
                                    // it Modified. ta.Update(tempLog_tb) then writes it back as an
                                    // UPDATE.
                                    CreateUpdateRowSQLServer( (dsLogData.収録データ_SQLServerRow)tempLogRow[0], Convert.ToDateTime(tempLogTempRow[j]["日付"]), 
                                                              Convert.ToInt32(tempLogTempRow[j]["送信器ID"]), tempLogTempRow[j]["CH1"], tempLogTempRow[j]["単位1"], 
                                                              tempLogTempRow[j]["CH2"], tempLogTempRow[j]["単位2"], tempLogTempRow[j]["収録間隔"]);
                                    nModCount++;
                                }
                            }
                            // DBが通信エラーで差分がある場合
                            else if (Convert.ToDouble(tempLogRow[0]["CH1"]) == 32771 && Convert.ToDouble(tempLogTempRow[j]["CH1"]) != 32763 && 
                                     Convert.ToDouble(tempLogTempRow[j]["CH1"]) != 65536 &&  Convert.ToDouble(tempLogTempRow[j]["CH1"]) != 32771)
                            {
                                // When the database holds 32771 and the imported CH1 is none of
                                // 32763, 65536 or 32771, the imported row replaces it. In every
                                // other duplicate case the database row is kept.
                                CreateUpdateRowSQLServer((dsLogData.収録データ_SQLServerRow)tempLogRow[0], Convert.ToDateTime(tempLogTempRow[j]["日付"]), Convert.ToInt32(tempLogTempRow[j]["送信器ID"]),
                                    tempLogTempRow[j]["CH1"], tempLogTempRow[j]["単位1"], tempLogTempRow[j]["CH2"], tempLogTempRow[j]["単位2"], tempLogTempRow[j]["収録間隔"]);
                                nModCount++;
                            }
                            
                            // Changed rows are written once per transmitter, when the loop reaches
                            // that transmitter's last imported row.
                            if (j == tempLogTempRow.Length-1 && nModCount > 0) // 最後に書き込み
                            {
                                ta.Update(tempLog_tb);  // 修正行を更新
                                nAddCount += nModCount;
                                // After each write to the database the thread pauses for 100 ms
                                // before it goes on.
                                System.Threading.Thread.Sleep(100);
                            }
                            // ここでログに追加する
                            if(nImpCount >= 65000 || (j == tempLogTempRow.Length-1 && nImpCount > 0)) // 最後に書き込み
                            {
                                // Queued inserts, including this transmitter's gap markers, are
                                // written when 65000 have built up or when the transmitter's last
                                // row is reached. Clearing the table after each write keeps memory
                                // bounded. For example, 130000 new rows would be written in two
                                // batches of 65000.
                                ta.Update(addlog_tb);    // 追加行を更新
                                addlog_tb.Rows.Clear();
                                nAddCount += nImpCount;
                                nImpCount = 0;       
                                System.Threading.Thread.Sleep(100);     
                            }
                            
                            // Cancel ends the whole import and is reset, so the remaining
                            // transmitters are skipped.
                            if (m_iscancel == true) // キャンセル後はfor文から抜ける
                            {
                                // On cancel, rows still queued in addlog_tb or changed in
                                // tempLog_tb for this transmitter are not written. Batches flushed
                                // before the cancel stay in the database.
                                m_iscancel = false;
                                i = tempTrmTb.Rows.Count;
                                break;
                            }                            
                        }                        
                    }
                }
            }
            catch (Exception e)
            {
                // The exception is only logged and is not passed on to the caller.
                m_debug.DebugLog(e);
            }
            finally
            {
                // クローズ
                cn.Close();
                // The adapter is disposed after its connection is closed, on success and on
                // failure alike.
                ta.Dispose();
            }

            // 送信器の統計を行う
            if (m_data.UseDB == 0)
            {
                // The transmitter statistics are refreshed from pc.TbTrn when m_data.UseDB is 0.
                // This runs after the import block, even if that block logged an exception.
                UpdateTransmitterData(pc.TbTrn);
            }

            // The returned count includes updated rows, imported rows and gap markers as counted
            // above; this is not a raw row count.
            return nAddCount;
        }

        /// <summary>
        /// 挿入データの作成
        /// </summary> 
        private void CreateAddRowSQLServer(dsLogData.収録データ_SQLServerDataTable tb, DateTime dt, int id, object ch1, object unit1, object ch2, object unit2, object sampling )
        {
            // The values are passed as object so that DBNull can reach the CH and unit columns.
            // Adding the row leaves it in the Added state, so the next ta.Update on this table
            // inserts it.
            dsLogData.収録データ_SQLServerRow addRow = null;
            addRow = tb.New収録データ_SQLServerRow();
            addRow.日付 = dt;
            addRow.送信器ID = id;
            addRow["CH1"] = ch1;
            addRow["単位1"] = unit1;
            addRow["CH2"] = ch2;
            addRow["単位2"] = unit2;
            addRow["収録間隔"] = sampling;                                
            tb.Add収録データ_SQLServerRow(addRow);
        }
        /// <summary>
        /// 修正データの作成
        /// </summary> 
        private void CreateUpdateRowSQLServer(dsLogData.収録データ_SQLServerRow _rowLog, DateTime dt, int id, object ch1, object unit1, object ch2, object unit2, object sampling)
        {            
            // Every column of the existing row is overwritten, including the date and ID it was
            // matched on. The row state becomes Modified, which ta.Update writes as an UPDATE.
            _rowLog.日付 = dt;
            _rowLog.送信器ID = id;
            _rowLog["CH1"] = ch1;
            _rowLog["単位1"] = unit1;
            _rowLog["CH2"] = ch2;
            _rowLog["単位2"] = unit2;
            _rowLog["収録間隔"] = sampling;                        
        }
        #endregion

        #region "ログデータの抽出(SQL Server)"

        /// <summary>
        /// ログデータの全てを抽出する
        /// </summary>
        public dsLogData.収録データ_SQLServerDataTable LogDataAllDataSQLServer()
        {
            // tbLog starts as an empty typed table, so a failed query returns an empty table
            // rather than null.
            dsLogData.収録データ_SQLServerDataTable tbLog = new dsLogData.収録データ_SQLServerDataTable();

            // TableAdapterを設定する。
            dsLogDataTableAdapters.収録データ_SQLServerTableAdapter ta = new dsLogDataTableAdapters.収録データ_SQLServerTableAdapter();
            // 接続を設定する。
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbLogExtractionTimeOut);
            ta.Connection = cn;
            ta.ChangeTimeout(m_dbtimeout.ndbLogExtractionTimeOut);
            
            // 抽出処理
            try
            {
                // The query returns every row in the log table, with no period or transmitter
                // filter.
                tbLog = ta.GetData();
            }
            catch (Exception e)
            {
                m_debug.DebugLog("LogDataAllDataSQLServer", e);
            }
            finally
            {                
                ta.Dispose();
                cn.Close();
            }
            return tbLog;
        }
        
        /// <summary>
        /// ログデータの抽出
        /// Paramater: DateTime, DateTime, ExTreeNode[]
        /// Return    : dsLogData.収録データ_SQLServerDataTable
        /// </summary>
        public dsLogData.収録データ_SQLServerDataTable LogDataPeriodAllExtractSQLServer(DateTime dtstart, DateTime dtend, ExTreeNode[] terminals)
        {
            string msg = string.Empty;
            // This overload throws away the error text; a caller that needs to detect failure must
            // use the overload with errmsg.
            return LogDataPeriodAllExtractSQLServer(dtstart, dtend, terminals, ref msg);
        }

        public dsLogData.収録データ_SQLServerDataTable LogDataPeriodAllExtractSQLServer(DateTime dtstart, DateTime dtend, ExTreeNode[] terminals, ref string errmsg)
        {
            dsLogData.収録データ_SQLServerDataTable tbLog = new dsLogData.収録データ_SQLServerDataTable();

            // TableAdapterを設定する。
            dsLogDataTableAdapters.収録データ_SQLServerTableAdapter ta = new dsLogDataTableAdapters.収録データ_SQLServerTableAdapter();
            // 接続を設定する。
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbLogExtractionTimeOut);
            ta.Connection = cn;
            ta.ChangeTimeout(m_dbtimeout.ndbLogExtractionTimeOut);
            
            // 抽出処理
            try
            {
                // The WHERE clause is built with parameters @id0 to @idN-1 joined by OR inside
                // parentheses, so the OR group stays within the date BETWEEN condition. Example
                // with two terminals: "... BETWEEN @dtstart AND @dtend AND (送信器ID = @id0 OR 送信器ID
                // = @id1) ORDER BY 日付".
                SqlCommand sqlcomm = new SqlCommand();
                clsCommonKey comkey = new clsCommonKey();
                string strSql = string.Empty;
                ta.Connection = cn;
                sqlcomm.Connection = ta.Connection;                 
                strSql += "SELECT * FROM 収録データ WHERE 日付 BETWEEN @dtstart AND @dtend";
                sqlcomm.Parameters.AddWithValue("@dtstart", dtstart);
                sqlcomm.Parameters.AddWithValue("@dtend", dtend);
                // 送信器ごとのWHERE条件を追加
                if (terminals.Length > 0)
                {
                    // With an empty terminals array no ID filter is added, so all transmitters in
                    // the date range are returned.
                    strSql += " AND ";
                }
                for (int i = 0; i < terminals.Length; i++)
                {
                    if (i == 0)
                    {
                        strSql += "(送信器ID = ";
                    }
                    else
                    {
                        strSql += "送信器ID = ";
                    }
                    strSql += "@id" + i;
                    sqlcomm.Parameters.AddWithValue("@id" + i, terminals[i].Transmitter.ID);
                    if (i != terminals.Length - 1)
                    {
                        strSql += " OR ";
                    }
                    else
                    {
                        strSql += ")";
                    }
                }
                strSql += " ORDER BY 日付 ";
                sqlcomm.CommandText = strSql;
                SqlDataAdapter sqlda = new SqlDataAdapter(sqlcomm);
                // Fill opens the connection if it is closed and closes it again afterwards, so the
                // code never opens it by hand.
                sqlda.Fill(tbLog);
            }
            catch (Exception e)
            {
                // errmsg is set only on failure. This overload does not clear it first, so on
                // success it keeps whatever value the caller passed in.
                errmsg = e.Message;
                m_debug.DebugLog("LogDataPeriodAllExtractSQLServer",e);
            }
            finally
            {
                cn.Close();
                ta.Dispose();
                // A full garbage collection is forced after each call, whether it succeeded or
                // failed.
                GC.Collect();
            }

            return tbLog;
        }
        /// <summary>
        /// ログデータの抽出
        /// Paramater: DateTime, DateTime, ExTreeNode
        /// Return    : dsLogData.収録データ_SQLServerDataTable
        /// </summary>
        public dsLogData.収録データ_SQLServerDataTable LogDataPeriodExtractSQLServer(DateTime dtstart, DateTime dtend, ExTreeNode terminal)
        {
            string msg = string.Empty;
            return LogDataPeriodExtractSQLServer(dtstart, dtend, terminal, ref msg);
        }

        public dsLogData.収録データ_SQLServerDataTable LogDataPeriodExtractSQLServer(DateTime dtstart, DateTime dtend, ExTreeNode terminal,ref string errmsg)
        {
            dsLogData.収録データ_SQLServerDataTable tbLog = new dsLogData.収録データ_SQLServerDataTable();

            // TableAdapterを設定する。
            dsLogDataTableAdapters.収録データ_SQLServerTableAdapter ta = new dsLogDataTableAdapters.収録データ_SQLServerTableAdapter();
            // 接続を設定する。
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbLogExtractionTimeOut);
            ta.Connection = cn;
            ta.ChangeTimeout(m_dbtimeout.ndbLogExtractionTimeOut);
            // errmsg is cleared before the query, so an empty string after the call means it
            // succeeded.
            errmsg = string.Empty;
            // 抽出処理
            try
            {
                // This queries one transmitter over the given period through the adapter's own
                // query.
                tbLog = ta.GetDataByPeriod(terminal.Transmitter.ID, dtstart, dtend);
            }
            catch (Exception e)
            {
                errmsg = e.Message;
                m_debug.DebugLog("LogDataPeriodExtractSQLServer", e);
            }
            finally
            {
                cn.Close();
                ta.Dispose();
            }

            return tbLog;
        }

        /// <summary>
        /// ログデータの抽出
        /// Paramater: DateTime, DateTime, ExTreeNode
        /// Return    : dsLogData.収録データ_SQLServerDataTable
        /// </summary>
        public dsLogData.収録データ_SQLServerDataTable LogDataPeriod20000Extract(DateTime dtstart, DateTime dtend, ExTreeNode terminal)
        {
            dsLogData.収録データ_SQLServerDataTable tbLog = new dsLogData.収録データ_SQLServerDataTable();

            // TableAdapterを設定する。
            dsLogDataTableAdapters.収録データ_SQLServerTableAdapter ta = new dsLogDataTableAdapters.収録データ_SQLServerTableAdapter();
            // 接続を設定する。
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbLogExtractionTimeOut);
            ta.Connection = cn;
            ta.ChangeTimeout(m_dbtimeout.ndbLogExtractionTimeOut);

            // 抽出処理
            try
            {
                // Errors are only logged. This method has no error-message output, so a failure
                // looks the same to the caller as an empty result.
                tbLog = ta.GetDataByPeriod20000(terminal.Transmitter.ID, dtstart, dtend);
            }
            catch (Exception e)
            {
                m_debug.DebugLog("LogDataPeriod20000Extract", e);
            }
            finally
            {
                cn.Close();
                ta.Dispose();
            }

            return tbLog;
        }
        
        /// <summary>
        /// ログデータの抽出。(送信器IDでのオーダー)
        /// Paramater: ExTreeNode[]
        /// Return    : dsLogData.収録データ_SQLServerDataTable
        /// </summary>
        public dsLogData.収録データ_SQLServerDataTable LogDataIDExtractSQLServer(ExTreeNode[] terminals)
        {
            dsLogData.収録データ_SQLServerDataTable tbLog = new dsLogData.収録データ_SQLServerDataTable();

            // TableAdapterを設定する。
            dsLogDataTableAdapters.収録データ_SQLServerTableAdapter ta = new dsLogDataTableAdapters.収録データ_SQLServerTableAdapter();
            // 接続を設定する。
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbLogExtractionTimeOut);
            ta.Connection = cn;
            ta.ChangeTimeout(m_dbtimeout.ndbLogExtractionTimeOut);
            
            // 抽出処理
            try
            {
                SqlCommand sqlcomm = new SqlCommand();
                clsCommonKey comkey = new clsCommonKey();
                string strSql = string.Empty;
                // The same parenthesised OR list as in the period query is built here. Example
                // with three terminals: "WHERE (送信器ID = @id0 OR 送信器ID = @id1 OR 送信器ID = @id2)".
                sqlcomm.Connection = cn;
                strSql += "SELECT * FROM 収録データ ";
                // 送信器ごとのWHERE条件を追加
                if (terminals.Length > 0)
                {
                    // With no terminals no WHERE clause is added, so the whole log table is
                    // returned, newest first.
                    strSql += " WHERE ";
                }
                for (int i = 0; i < terminals.Length; i++)
                {
                    if (i == 0)
                    {
                        strSql += "(送信器ID = ";
                    }
                    else
                    {
                        strSql += "送信器ID = ";
                    }
                    strSql += "@id" + i;
                    sqlcomm.Parameters.AddWithValue("@id" + i, terminals[i].Transmitter.ID);
                    if (i != terminals.Length-1)
                    {
                        strSql += " OR ";
                    }
                    else
                    {
                        strSql += ")";
                    }
                }
                strSql += " ORDER BY 日付 DESC";
                sqlcomm.CommandText = strSql;
                SqlDataAdapter sqlda = new SqlDataAdapter(sqlcomm);
                sqlda.Fill(tbLog);
            }
            catch (Exception e)
            {
                m_debug.DebugLog("LogDataIDExtract", e);
            }
            finally
            {
                cn.Close();
                ta.Dispose();
            }

            return tbLog;
        }

        /// <summary>
        /// ログデータの抽出。(指定日付以前のデータ抽出)
        /// Paramater: int, DateTime
        /// Return    : dsLogData.収録データ_SQLServerDataTable
        /// </summary>
        public dsLogData.収録データ_SQLServerDataTable LogDataBeforeDataSQLServer(int id, DateTime dtstart)
        {
            // TableAdapterを設定する。
            dsLogDataTableAdapters.収録データ_SQLServerTableAdapter ta = new dsLogDataTableAdapters.収録データ_SQLServerTableAdapter();
            // 接続を設定する。
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbLogExtractionTimeOut);
            ta.Connection = cn;
            ta.ChangeTimeout(m_dbtimeout.ndbLogExtractionTimeOut);

            dsLogData.収録データ_SQLServerDataTable tbLog = new dsLogData.収録データ_SQLServerDataTable();

            try
            {
                // The adapter's before-date query for one transmitter; on failure the empty table
                // created above is returned.
                tbLog = ta.GetDataByBeforeDate(id, dtstart);
            }
            catch (Exception e)
            {
                m_debug.DebugLog("LogDataBeforeDataSQLServer", e);
            }
            finally
            {
                cn.Close();
                ta.Dispose();
            }

            return tbLog;
        }
        #endregion


        #region "ログデータの抽出(MDB)"
        
        /// <summary>
        /// ログデータの抽出。(指定日付以前のデータ抽出)
        /// Paramater: int, DateTime
        /// Return    : dsLogData.収録データDataTable
        /// </summary>
        public dsLogData.収録データDataTable LogDataBeforeData(int id, DateTime dtstart)
        {
            dsLogData.収録データDataTable tbLog = new dsLogData.収録データDataTable();

            try
            {
                // This uses the shared MDB adapter field m_ta収録データ instead of a new connection for
                // each call. id is passed twice because the query takes it in two parameters.
                tbLog = m_ta収録データ.GetDataByBeforeDate(id, dtstart, id);
            }
            catch (Exception e)
            {
                m_debug.DebugLog("LogDataBeforeData", e);
            }
            return tbLog;
        }

        #endregion
        

        #region "ログDBの全ての送信器設定データを取得する。"

        /// <summary>
        /// 受信器設定ステータスデータの抽出。
        /// Paramater: --
        /// Return   : dsLogData.受信器設定DataTable
        /// </summary>
        public dsLogData.受信器設定DataTable RecieverIdExtract()
        {
            // TableAdapterを設定する。
            dsLogDataTableAdapters.受信器設定TableAdapter ta = new dsLogDataTableAdapters.受信器設定TableAdapter();
            // テーブルアダプターを初期化宣言。
            dsLogData.受信器設定DataTable tb = new dsLogData.受信器設定DataTable();
            // 接続を設定する。
            SqlConnection cn = new SqlConnection();
            // The timeout reaches only the connection string; ChangeTimeout is not called on this
            // adapter. Fill opens and closes the connection itself.
            cn.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
            try
            {
                ta.Connection = cn;
                ta.Fill(tb);        // DB内の全受信器ステータスデータを取得                
            }
            catch (Exception e)
            {
                m_debug.DebugLog("TransmitteridIdExtractSQLServer", e);
            }
            return tb;
        }

        /// <summary>
        /// 送信器設定ステータスデータの抽出。
        /// Paramater: --
        /// Return   : dsLogData.送信器設定DataTable
        /// </summary>
        public dsLogData.送信器設定DataTable TransmitteridIdExtractSQLServer()
        {
            // TableAdapterを設定する。
            dsLogDataTableAdapters.送信器設定TableAdapter ta = new dsLogDataTableAdapters.送信器設定TableAdapter();
            // テーブルアダプターを初期化宣言。
            dsLogData.送信器設定DataTable tb = new dsLogData.送信器設定DataTable();
            // 接続を設定する。
            SqlConnection cn = new SqlConnection();
            // Fill loads every transmitter settings row; on failure the error is logged and an
            // empty table is returned.
            cn.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
            try
            {
                ta.Connection = cn;                
                ta.Fill(tb);        // DB内の全送信器ステータスデータを取得                
            }
            catch (Exception e)
            {
                m_debug.DebugLog("TransmitteridIdExtractSQLServer", e);
            }
            
            return tb;
        }

        #endregion
        #region "SQLServerのデータ欠測分析処理をする。"

        /// <summary>
        /// Returns false only when there are no terminals or when DataLossExtract throws. An
        /// exception stops the loop, so the remaining terminals are not processed.
        /// </summary>
        public bool DataLossAllExtract(ExTreeNode[] _terminals, PCData pc)
        {
            // 送信器がない
            if (_terminals.Length == 0)
            {
                return false;
            }
            try
            {
                // 送信器毎のデータ欠測ファイルを作成する。
                for (int i = 0; i < _terminals.Length; i++)
                {
                    DataLossExtract(_terminals[i], pc);
                }
            }
            catch (Exception e)
            {
                m_debug.DebugLog("DataLossAllExtract", e);
                return false;
            }
            return true;
        }
        /// <summary>
        /// The steps run in order: look up the settings row, read the latest date and interval,
        /// compute BeforeDate, then load the loss rows. Each step depends on the fields set by the
        /// one before it.
        /// </summary>
        public bool DataLossExtract(ExTreeNode _terminal, PCData pc)
        {
            dsLogDataTableAdapters.収録データ_SQLServerTableAdapter ta = new dsLogDataTableAdapters.収録データ_SQLServerTableAdapter();
            // 接続を設定する。
            SqlConnection cn = new SqlConnection();
            cn.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbLogExtractionTimeOut);
            ta.Connection = cn;
            ta.ChangeTimeout(m_dbtimeout.ndbLogExtractionTimeOut);

            // 送信器設定があるか調べる
            dsLogData.送信器設定Row[] trmrset = (dsLogData.送信器設定Row[])pc.TbTrn.Select("送信器ID = '" + _terminal.Transmitter.ID.ToString() + "'");
            dsLogData.収録データ_SQLServerDataTable tb_;

            // The transmitter is matched in pc.TbTrn, so that settings table must already be
            // loaded before this call.
            if (trmrset.Length > 0)
            {
                // 送信器の最新日付のみ取得する 
                tb_ = new dsLogData.収録データ_SQLServerDataTable();
                // 送信器設定からログ数が0の場合は日付をクリアして終了する。
                if (trmrset[0].収録データ数 <= 0)
                {
                    // A transmitter with no records has its dates and loss table cleared, and the
                    // method returns at once.
                    _terminal.LogData.LastDate = new DateTime();
                    _terminal.LogData.BeforeDate = new DateTime();
                    _terminal.LogData.LossTableSQL.Clear();
                    return true;
                }
                else
                {
                    // 送信器の最新日付を設定
                    _terminal.LogData.LastDate = trmrset[0].最新日付;
                }
                // 最新のログ行の抽出
                tb_ = ta.GetDataByKeySameData(_terminal.Transmitter.ID, _terminal.LogData.LastDate);
                // The row at the latest date supplies the interval used for the sampling label and
                // for BeforeDate. If no row is found, LastSampling keeps its earlier values.
                dsLogData.収録データ_SQLServerRow[] logRow = (dsLogData.収録データ_SQLServerRow[])tb_.Select();
                if (logRow.Length > 0)
                {
                    _terminal.LogData.LastSampling.TotalSec = logRow[0].収録間隔;
                    _terminal.LogData.LastSampling.Text = SamplingText(_terminal.LogData.LastSampling.TotalSec);
                }
                tb_.Clear();
                tb_.Dispose();

                // 抽出開始日付を取得
                GetBeforeDate(_terminal, pc);                
            }
            else
            {
                // With no settings row, BeforeDate stays at its default value, so the check below
                // takes the no-data branch.
                _terminal.LogData.LastDate = new DateTime();
                _terminal.Transmitter.TotalFlag.LogDataElapsedNum = 0;
                _terminal.LogData.LastSampling.TotalSec = 0;
                _terminal.LogData.BeforeDate = new DateTime();
            }
            // データがある
            if (new DateTime().CompareTo(_terminal.LogData.BeforeDate) != 0)
            {
                // 前回データ収録日付以前のHデータテーブルを抽出する。
                tb_ = ta.GetDataByLogTopMinDataLossDate(_terminal.Transmitter.ID, pc.BaseTime, _terminal.LogData.BeforeDate);
                // ★クローンする
                _terminal.LogData.LossTableSQL = (dsLogData.収録データ_SQLServerDataTable)tb_.Copy();
                // The rows were copied into LossTableSQL before tb_ is cleared and disposed.
                // GetDataLossInfo reads that copy, so it must run after the assignment.
                GetDataLossInfo(_terminal);
                tb_.Clear();
                tb_.Dispose();
            }
            // データがない
            else
            {
                // The loss range is reset to default dates, the same values GetDataLossInfo uses
                // when no row matches.
                _terminal.LogData.LossStartDate = new DateTime();
                _terminal.LogData.LossEnddate = new DateTime();
                _terminal.Transmitter.TotalFlag.LogDataElapsedNum = 0;
            }

            // 接続を閉じる
            cn.Close();
            // データベースの参照を終了する。
            ta.Dispose();
            // A full garbage collection is forced after each transmitter is processed.
            GC.Collect();
            return true;
        }

        /// <summary>
        /// 欠測の多い期間を取得する。
        /// Argument : ExTreeNode
        /// Return   : bool
        /// </summary>
        public bool GetDataLossInfo(ExTreeNode _terminal)
        {
            // ★ログ期間 = データＤＢから取得できた欠測期間。
            DataTable tb_ = _terminal.LogData.LossTableSQL;
            // The loss range is taken from the first and last matching rows after an ascending
            // date sort. The date bound is joined by AND to the 32763 group only, because AND
            // binds tighter than OR in DataTable filter syntax; rows holding 65536 match at any
            // date.
            dsLogData.収録データ_SQLServerRow[] rows_;

            //欠測指定の場合は常に欠測が多い期間を取得する
            rows_ = (dsLogData.収録データ_SQLServerRow[])tb_.Select("(CH1 = "
                + 65536 + " OR CH2 = " + 65536 + ") OR (CH1 = " + 32763 + " OR CH2 = " + 32763 + ") "
                + "AND 日付 >= #" + _terminal.LogData.BeforeDate.ToString("yyyy/MM/dd HH:mm:ss") + "#", "日付 asc");
            // Example: matches at 10:01, 10:04 and 12:00 give a LossStartDate of 10:01 and a
            // LossEnddate of 12:00.
            if (rows_.Length > 0)
            {
                _terminal.LogData.LossStartDate = rows_[0].日付;
                _terminal.LogData.LossEnddate = rows_[rows_.Length - 1].日付;
            }
            else
            {
                _terminal.LogData.LossStartDate = new DateTime();
                _terminal.LogData.LossEnddate = new DateTime();
            }
            return true;
        }

        private string SamplingText(int TotalSec)
        {
            // Maps an interval in seconds to its label. Any value not listed, such as 120, returns
            // an empty string.
            switch (TotalSec)
            {
                case 5:                
                    return "5sec";
                case 10:                
                    return "10sec";
                case 30:                
                    return "30sec";
                case 60:
                    return "1min";
                case 300:                
                    return "5min";
                case 600:
                    return "10min";
                case 900:
                    return "15min";
                case 1800:
                    return "30min";
                case 3600:
                    return "1hour";
                case 7200:
                    return "2hour";
                case 10800:
                    return "3hour";    
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// 抽出開始日付を取得する。
        /// Argument : ExTreeNode, PCData
        /// Return   : --
        /// </summary>
        public void GetBeforeDate(ExTreeNode _terminal, PCData pc)
        {
            // BeforeDate is BaseTime minus 16000 sampling intervals. With 60 s that is 960000 s,
            // about 11.1 days back; with 3600 s it is 57600000 s, about 667 days. When the
            // interval is 0 or less, BeforeDate keeps its earlier value.
            if (_terminal.LogData.LastSampling.TotalSec > 0)
            {
                //基準日時と収録間隔から抽出開始日付を出す
                long defDate = ((long)16000) * ((long)_terminal.LogData.LastSampling.TotalSec);
                _terminal.LogData.BeforeDate = pc.BaseTime.AddSeconds(-defDate);
            }
        }
        #endregion
    }
}
