/*
 * Writes transmitter log samples to the SQL Server 収録データ table, and moves that table's data to and
 * from a Shift_JIS CSV file. LogDataUpdateSQLServer repairs stored rows that hold error or
 * time-skip codes. It also clears a sample's IsInsert flag whenever a row for that time already
 * exists, so LogDataInsertSQLServer adds only the remaining samples. AddSpaceDataSQLServer marks
 * gaps between the new samples and neighbouring stored rows. ExportDataSQLServer writes rows up to
 * a date into temp.csv, ExportDataNumCheckSQLServer checks the row counts first, and
 * DeleteExportDataSQLServer removes that range and tidies the unit and transmitter records.
 * InsertImportTable reads temp.csv back and feeds each transmitter's rows through
 * LogDataUpdateAndInsert.
 */
using System;
using System.Linq;

using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;
using AnalysisMD.ds.dsLogDataTableAdapters;
using System.Windows.Forms;
using System.Collections;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using ADOX;
using ADODB;


namespace AnalysisMD
{
    public partial class LogDataDb : IDisposable
    {

        #region メソッド

        /// <summary>
        /// 送信器の値を収録データテーブルに更新します。
        /// </summary>
        public string LogDataUpdateSQLServer(BufferData.LogData log, bool isCollection)
        {
            string _insertqry = string.Empty;
            CHData[] chs = new CHData[0];
            int i = 0;

            // The adapter, table and connection are created outside the try, so the finally block
            // can close and dispose them on every path. The method returns an empty string on
            // success, and the message of any exception after logging it.
            収録データ_SQLServerTableAdapter adp = new 収録データ_SQLServerTableAdapter();
            AnalysisMD.ds.dsLogData.収録データ_SQLServerDataTable DgUpdate = new AnalysisMD.ds.dsLogData.収録データ_SQLServerDataTable();
            SqlConnection con = new SqlConnection();
            ArrayList recorddt = new ArrayList();

            try
            {
                con.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbLogWriteTimeOut);
                adp.Connection = con;
                adp.ChangeTimeout(m_dbtimeout.ndbLogWriteTimeOut);
                //取得期間設定
                recorddt = new ArrayList();
                // The dates are cloned before sorting so log.LogRecordDate keeps its own order.
                // The loop below needs that order because it indexes dates, channel data and
                // IsInsert by the same i. With no dates, recorddt[0] throws and the catch returns
                // the message.
                recorddt = (ArrayList)log.LogRecordDate.Clone();
                recorddt.Sort();
                // i is still 0 here, so fromdate is the earliest sample time and todate the
                // latest. For example, dates 10:02, 10:00 and 10:01 give the period 10:00 to
                // 10:02. All stored rows of this transmitter in that period are loaded once for
                // matching.
                DateTime fromdate = Convert.ToDateTime(recorddt[i]);
                DateTime todate = Convert.ToDateTime(recorddt[log.LogRecordDate.Count - 1]);
                DgUpdate = adp.GetDataByPeriodAll(log.ID, fromdate, todate);
                chs = log.GetChs();
                // When no stored row falls in the period, nothing is updated and every IsInsert
                // flag stays as it was.
                if (DgUpdate.Rows.Count > 0)
                {
                    //バッチ更新
                    for (i = 0; i < log.DataNum; i++)
                    {
                        // Finds the stored row for this sample by its time, formatted to whole
                        // seconds as a DataTable date literal. rows is empty when that time is not
                        // stored yet.
                        string _filt = System.Convert.ToDateTime(log.LogRecordDate[i]).ToString("yyyy/MM/dd HH:mm:ss");
                        AnalysisMD.ds.dsLogData.収録データ_SQLServerRow[] rows = (AnalysisMD.ds.dsLogData.収録データ_SQLServerRow[])DgUpdate.Select("日付 = #" + _filt + "# ");

                        // Samples without channel 1 data at this index are skipped. The switch
                        // decides by the channel 1 value, which carries the ExLogdataFormat error
                        // codes.
                        if (chs[0].Data.Count > i)
                        {
                            switch (Convert.ToInt32(chs[0].Data[i]))
                            {
                                // A new sensor error never changes a stored row. It only keeps the
                                // sample from being inserted a second time.
                                case (int)ExLogdataFormat.SenserError:
                                    //強制アラームで測定エラーだった場合、データベースにデータがあれば挿入しない。
                                    if (rows.Length > 0)
                                    {
                                        log.IsInsert[i] = false;
                                    }
                                    continue;
                                case (int)ExLogdataFormat.DisplayError:
                                    //強制アラームで表示エラーだった場合、データベースにデータがあれば挿入しない。
                                    if (rows.Length > 0)
                                    {
                                        // A new display error replaces a stored sensor error or
                                        // time-skip code in either channel. A stored real value or
                                        // display error is left as it is. A DBNull CH2 counts as
                                        // TrunsmitterUseCH2Default, so it never triggers the
                                        // update.
                                        int ch1 = System.Convert.ToInt32(rows[0].CH1);
                                        int ch2 = (int)ExLogdataFormat.TrunsmitterUseCH2Default;
                                        if (rows[0]["CH2"] != DBNull.Value)
                                        {
                                            ch2 = System.Convert.ToInt32(rows[0]["CH2"]);
                                        }
                                        //測定エラーか時刻飛びだった場合データベースを更新
                                        if (ch1 == (int)ExLogdataFormat.SenserError || ch1 == (int)ExLogdataFormat.TimeMisdirectValue ||
                                            ch2 == (int)ExLogdataFormat.SenserError || ch2 == (int)ExLogdataFormat.TimeMisdirectValue)
                                        {
                                            rows[0].CH1 = (int)ExLogdataFormat.DisplayError;
                                            // Units are copied from the per-sample unit list only
                                            // outside collection mode.
                                            if (isCollection == false)
                                            {
                                                rows[0].単位1 = chs[0].UnitList[i].ToString();
                                            }

                                            // CH2 is written only while channel 2 is enabled, so a
                                            // single-channel row keeps its stored CH2.
                                            if (chs[1].Enabled == true)
                                            {
                                                rows[0].CH2 = (int)ExLogdataFormat.DisplayError;
                                                if (isCollection == false)
                                                {
                                                    rows[0].単位2 = chs[1].UnitList[i].ToString();
                                                }
                                            }
                                        }
                                        // The flag is cleared even when the row was not changed,
                                        // because a row for this time exists either way.
                                        log.IsInsert[i] = false;
                                    }
                                    continue;
                                default:
                                    // For a normal value, a stored row holding any of the three
                                    // codes in either channel is overwritten with the real
                                    // reading. For example, stored CH1 = time-skip code and new
                                    // CH1 = 21.5 gives CH1 = 21.5. Stored real values are never
                                    // replaced here.
                                    if (rows.Length > 0)
                                    {
                                        int ch1 = System.Convert.ToInt32(rows[0].CH1);
                                        int ch2 = (int)ExLogdataFormat.TrunsmitterUseCH2Default;
                                        if (rows[0]["CH2"] != DBNull.Value)
                                        {
                                            ch2 = System.Convert.ToInt32(rows[0]["CH2"]);
                                        }
                                        //表示エラーか測定エラーか時刻飛びだったデータベースを値で更新
                                        if (ch1 == (int)ExLogdataFormat.DisplayError || ch1 == (int)ExLogdataFormat.SenserError || ch1 == (int)ExLogdataFormat.TimeMisdirectValue ||
                                            ch2 == (int)ExLogdataFormat.SenserError || ch2 == (int)ExLogdataFormat.TimeMisdirectValue || ch2 == (int)ExLogdataFormat.DisplayError)
                                        {
                                            rows[0].CH1 = System.Convert.ToSingle(chs[0].Data[i]);
                                            // CH2 is taken only when channel 2 is enabled and its
                                            // new value is not itself a sensor error or time-skip
                                            // code; otherwise the stored CH2 stays.
                                            if (chs[1].Enabled == true && System.Convert.ToInt32(chs[1].Data[i]) != (int)ExLogdataFormat.SenserError && System.Convert.ToInt32(chs[1].Data[i]) != (int)ExLogdataFormat.TimeMisdirectValue)
                                            {
                                                rows[0].CH2 = System.Convert.ToSingle(chs[1].Data[i]);
                                            }
                                        }
                                        log.IsInsert[i] = false;
                                    }
                                    break;
                            }
                        }
                    }
                    //データベースへアップデート
                    if (DgUpdate.Rows.Count > 0)
                    {
                        // Update sends only the rows whose values were changed above; unchanged
                        // rows produce no command.
                        adp.Update(DgUpdate);
                    }
                    // Lets the Windows Forms message loop process pending events after the
                    // database round trip.
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("LogDataUpdateSQLServer", ex);
                return ex.Message;
            }
            finally
            {
                con.Close();
                con.Dispose();
                adp.Dispose();
                DgUpdate.Clear();
                DgUpdate.Dispose();
                GC.Collect();
            }
            return string.Empty;
        }


        /// <summary>
        /// 送信器から受け取った値を収録データテーブルに登録します。
        /// </summary>
        /// <returns>成功ならempty、失敗なら失敗理由</returns>
        public string LogDataInsertSQLServer(BufferData.LogData log, bool isCollection)
        {

            CHData[] chs = new CHData[0];
            string _insertqry = string.Empty;
            AnalysisMD.ds.dsLogData.収録データ_SQLServerDataTable DgInsert = new AnalysisMD.ds.dsLogData.収録データ_SQLServerDataTable();
            AnalysisMD.ds.dsLogData.収録データ_SQLServerRow dr = null;
            収録データ_SQLServerTableAdapter adp = new 収録データ_SQLServerTableAdapter();
            SqlConnection con = new SqlConnection();

            try
            {

                chs = log.GetChs();

                // isInsertFirst makes the neighbour lookup below run once, at the first sample
                // still flagged for insertion.
                bool isInsertFirst = true;

                con.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbLogWriteTimeOut);
                adp.Connection = con;
                adp.ChangeTimeout(m_dbtimeout.ndbLogWriteTimeOut);

                for (int i = 0; i < log.DataNum; i++)
                {
                    // Only samples still flagged are inserted, since LogDataUpdateSQLServer clears
                    // the flag for times that already have a stored row.
                    if (log.IsInsert[i] == true)
                    {
                        //初期設定
                        if (isInsertFirst == true)
                        {
                            //逆の時刻飛び処置
                            System.DateTime dt = System.Convert.ToDateTime(log.LogRecordDate[i]);
                            // Looks up the stored row nearest before the first pending sample. If
                            // the gap to it is longer than one sampling interval,
                            // AddSpaceDataSQLServer adds time-skip marker rows to DgInsert.
                            var db = adp.GetDataByBeforeDate(log.ID, dt);
                            AnalysisMD.ds.dsLogData.収録データ_SQLServerRow[] nearRows = (AnalysisMD.ds.dsLogData.収録データ_SQLServerRow[])db.Select();
                            if (nearRows.Length > 0)
                            {
                                AddSpaceDataSQLServer((DateTime)dt, (DateTime)nearRows[0].日付, log, DgInsert);
                            }
                            // The second check uses the last entry of LogRecordDate, not the last
                            // pending sample, and compares it with the nearest stored row after
                            // it. The arguments are swapped so the later time always comes first.
                            dt = System.Convert.ToDateTime(log.LogRecordDate[log.LogRecordDate.Count - 1]);

                            db = adp.GetDataByAfterDate(log.ID, dt);
                            nearRows = (AnalysisMD.ds.dsLogData.収録データ_SQLServerRow[])db.Select();
                            if (nearRows.Length > 0)
                            {
                                AddSpaceDataSQLServer((DateTime)nearRows[0].日付, dt, log, DgInsert);
                            }

                            //初回は一件だけのため
                            isInsertFirst = false;
                        }

                        //テーブルデータの作成
                        dr = DgInsert.New収録データ_SQLServerRow();
                        // Each new row carries the sample time, transmitter ID and sampling
                        // interval in seconds. Convert.ToInt16 throws for an interval above 32767,
                        // and the outer catch reports that.
                        dr.日付 = System.Convert.ToDateTime(log.LogRecordDate[i]);
                        dr.送信器ID = log.ID;
                        dr.収録間隔 = Convert.ToInt16(log.Sampling.TotalSec);
                        // Both channels are written when both have data at this index. With only
                        // channel 1 data, CH2 and its unit are stored as DBNull. With neither, the
                        // row keeps only time, ID and interval.
                        if (chs[0].Data.Count > i && chs[1].Data.Count > i)
                        {
                            dr.CH1 = Convert.ToSingle(chs[0].Data[i]);
                            dr.CH2 = Convert.ToSingle(chs[1].Data[i]);
                            // In collection mode each channel's single Unit is used; otherwise the
                            // unit recorded for this very sample is used.
                            if (isCollection == true)
                            {
                                dr.単位1 = chs[0].Unit;
                                dr.単位2 = chs[1].Unit;
                            }
                            else
                            {
                                dr.単位1 = chs[0].UnitList[i].ToString();
                                dr.単位2 = chs[1].UnitList[i].ToString();
                            }
                        }
                        else if (chs[0].Data.Count > i)
                        {
                            dr.CH1 = Convert.ToSingle(chs[0].Data[i]);
                            if (isCollection == true)
                            {
                                dr.単位1 = chs[0].Unit;
                            }
                            else
                            {
                                dr.単位1 = chs[0].UnitList[i].ToString();
                            }
                            dr["CH2"] = DBNull.Value;
                            dr["単位2"] = DBNull.Value;
                        }
                        try
                        {
                            // An exception from adding one row is caught here, so the rest of the
                            // batch is still added and sent.
                            DgInsert.Add収録データ_SQLServerRow(dr);
                        }
                        catch(Exception ex)
                        {
                            string _err = string.Empty;
                            clsLogFile clslogfile = new clsLogFile();

                            _err = "";
                            _err += "【エラー内容】" + "\n" + ex.Message + "\r\n";
                            _err += "【スタックトレース】" + "\r\n" + ex.StackTrace + "\r\n";
                            _err += "【ソース】" + "\r\n" + ex.Source + "\r\n";

                        }
                    }
                }
                //データベースへインサート
                if (DgInsert.Rows.Count > 0)
                {
                    // Gap markers and new samples all go to the server in this one Update call.
                    adp.Update(DgInsert);
                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                string _err = string.Empty;
                // SQL Server error 1105 means no space could be allocated in a filegroup. It is
                // returned as a fixed Japanese message without being logged, while other SQL
                // errors are logged and returned as their message.
                if(ex.Number == 1105)
                {
                    _err = "データベース容量不足";
                }
                else
                {
                    m_debug.DebugLog("LogDataInsert", ex);
                    _err = ex.Message;
                }

                return _err;
               
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("LogDataInsert", ex);
                return ex.Message;//エラー理由の返却
                
            }
            finally
            {
                con.Close();
                con.Dispose();
                adp.Dispose();
                DgInsert.Clear();
                DgInsert.Dispose();
                GC.Collect();

            }

            return string.Empty;
        }

        /// <summary>
        /// 正時刻寄りのデータ挿入処理
        /// </summary>
        /// <param name="_dt1"></param>
        /// <param name="_dt2"></param>
        /// <param name="log"></param>
        private void AddSpaceDataSQLServer(DateTime _dt1, DateTime _dt2, BufferData.LogData log, AnalysisMD.ds.dsLogData.収録データ_SQLServerDataTable _tbadd)
        {
            AnalysisMD.ds.dsLogData.収録データ_SQLServerRow dr_ = null;//テーブルデータ
            CHData[] _chs = log.GetChs();//チャネル


            // _dt1 must be the later time. Nothing is added when the times are equal or reversed,
            // or when they are no more than one sampling interval apart.
            if (_dt1 > _dt2)
            {
                if ((_dt1 - _dt2).TotalSeconds > log.Sampling.TotalSec)
                {

                    int _addCount = 0;//抜けたデータの個数
                    //挿入個数が1を超えている場合、２個と判定。
                    if (log.Sampling.TotalSec > 0)
                    {
                        // Each end moves one interval inward, giving the first and last missing
                        // times. With 60 s, 10:00 and 10:05 become 10:01 and 10:04, which differ,
                        // so two rows are added. 10:00 and 10:02 both become 10:01, so one row is
                        // added. An interval of 0 or less leaves _addCount at 0.
                        _dt1 = _dt1.AddSeconds(-(log.Sampling.TotalSec));
                        _dt2 = _dt2.AddSeconds(log.Sampling.TotalSec);
                        if (_dt1 != _dt2)
                        {
                            _addCount = 2;
                        }
                        else
                        {
                            _addCount = 1;
                        }
                    }

                    // Only the two boundary times of a gap are marked, never every missing
                    // interval. j = 0 writes the earlier time and j = 1 the later one.
                    for (int j = 0; j < _addCount; j++)
                    {
                        DateTime _dt;
                        _dt = new DateTime();
                        if (j == 0)
                        {
                            _dt = _dt2;
                        }
                        else
                        {
                            _dt = _dt1;
                        }

                        //テーブルデータの作成
                        dr_ = _tbadd.New収録データ_SQLServerRow();
                        dr_.日付 = _dt;
                        dr_.送信器ID = log.ID;
                        dr_.収録間隔 = Convert.ToInt16(log.Sampling.TotalSec);
                        // Both channels get the time-skip code, with each channel's current unit,
                        // when the log has data for both. With only channel 1 data, CH2 and unit 2
                        // are DBNull. With neither, the row holds only time, ID and interval.
                        if (_chs[0].Data.Count > 0 && _chs[1].Data.Count > 0)
                        {
                            dr_.CH1 = (int)ExLogdataFormat.TimeMisdirectValue;
                            dr_.単位1 = _chs[0].Unit;
                            dr_.CH2 = (int)ExLogdataFormat.TimeMisdirectValue;
                            dr_.単位2 = _chs[1].Unit;
                        }
                        else if (_chs[0].Data.Count > 0)
                        {
                            dr_.CH1 = (int)ExLogdataFormat.TimeMisdirectValue;
                            dr_.単位1 = _chs[0].Unit;
                            dr_["CH2"] = DBNull.Value;
                            dr_["単位2"] = DBNull.Value;
                        }
                        try
                        {
                            // Any exception from adding the marker row is ignored, so the caller's
                            // batch continues.
                            _tbadd.Add収録データ_SQLServerRow(dr_);
                        }
                        catch (Exception)
                        {
                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 最新のXXXのデータを出力する。
        /// </summary>
        /// <param name="_dirpath">出力先ディレクトリ</param>
        /// <param name="_enddt">出力開始時刻</param>
        public int ExportAllDataSQLServer(string _dirpath, DateTime _enddt)
        {
            // An empty terminal array makes ExportDataSQLServer add no transmitter filter, so rows
            // of every transmitter up to _enddt are exported.
            ExTreeNode[] _node = new ExTreeNode[0];
            return this.ExportDataSQLServer(_dirpath, _enddt, _node);
        }

        /// <summary>
        /// エクスポートで出力するデータ数を確認
        /// </summary>
        public int ExportDataNumCheckSQLServer(ExTreeNode[] terminals, DateTime _enddt, ref int id)
        {
            収録データ_SQLServerTableAdapter adp = new 収録データ_SQLServerTableAdapter();
            SqlConnection con = new SqlConnection();
            con.ConnectionString = this.ConnectionSQLServer();
            adp.Connection = con;
            int _totalcnt = 0;
            try
            {
                adp.ChangeTimeout(300);
                //出力日数以前をすべて出力
                for (int i = 0; i < terminals.Length; i++)
                {
                    // Each transmitter is counted separately. _totalcnt is replaced, not summed,
                    // so it holds the count from the latest query that returned a row.
                    var dt = adp.GetDataByGroupBeforeDaysCount(terminals[i].Transmitter.ID, _enddt);
                    if (dt.Rows.Count > 0)
                    {
                        _totalcnt = Convert.ToInt32(dt.Rows[0]["データ数"]);
                    }
                    // The first transmitter with more than 300000 rows up to _enddt stops the
                    // check: its ID goes out through id and its count is returned. Otherwise the
                    // method returns the last count, 0 for an empty array, or -1 after an
                    // exception.
                    if (_totalcnt > 300000)
                    {
                        id = terminals[i].Transmitter.ID;
                        return _totalcnt;
                    }
                }

            }
            catch (Exception ex)
            {
                m_debug.DebugLog("ExportDataNumCheckSQLServer", ex);
                _totalcnt = -1;
            }
            finally
            {
                con.Close();
            }
            return _totalcnt;
        }


        /// <summary>
        /// 最新のXXXのデータを出力する。
        /// </summary>
        /// <param name="_dirpath">出力先ディレクトリ</param>
        /// <param name="_enddt">出力開始時刻</param>
        public int ExportDataSQLServer(string _dirpath, DateTime _enddt, ExTreeNode[] terminals)
        {
            収録データ_SQLServerTableAdapter adp = new 収録データ_SQLServerTableAdapter();
            SqlConnection con = new SqlConnection();
            con.ConnectionString = this.ConnectionSQLServer();
            adp.Connection = con;
            SqlCommand command = adp.Connection.CreateCommand();
            string _sqlcmd = string.Empty;
            adp.ChangeTimeout(300);

            // Any earlier temp.csv is truncated before the query runs, so the file exists even
            // when the query fails. InsertImportTable later reads the same file name with the same
            // encoding.
            Encoding enc = Encoding.GetEncoding("Shift_JIS");
            StreamWriter sw = new StreamWriter(_dirpath + "/temp.csv", false, enc);

            int _totalcnt = 0;
            try
            {
                //出力日数以前をすべて出力
                _sqlcmd = "SELECT * FROM 収録データ WHERE 日付 <= @enddt ";
                // Values are passed as parameters, and only parameter names are appended to the
                // text. For two terminals the text becomes SELECT * FROM 収録データ WHERE 日付 <= @enddt
                // AND (送信器ID = @id0 OR 送信器ID = @id1) ORDER BY 日付 ASC.
                command.Parameters.AddWithValue("@enddt", _enddt);
                if (terminals.Length > 0)
                {
                    _sqlcmd += " AND ";
                }
                for (int i = 0; i < terminals.Length; i++)
                {
                    if (i == 0)
                    {
                        _sqlcmd += "(送信器ID = ";
                    }
                    else
                    {
                        _sqlcmd += "送信器ID = ";
                    }

                    _sqlcmd += "@id" + i;
                    command.Parameters.AddWithValue("@id" + i, terminals[i].Transmitter.ID);
                    // The last ID closes the parenthesis opened before the first one; every other
                    // ID is followed by OR.
                    if (i != terminals.Length - 1)
                    {
                        _sqlcmd += " OR ";
                    }
                    else
                    {
                        _sqlcmd += ")";
                    }
                }
                // Sorting by date makes the CSV chronological across all selected transmitters.
                _sqlcmd += " ORDER BY 日付 ASC";

                command.CommandText = _sqlcmd;
                command.CommandTimeout = 300;

                adp.Connection.Open();

                SqlDataReader reader = command.ExecuteReader();
                command.Dispose();
                while (reader.Read())
                {
                    // The header line is built from the reader's column names just before the
                    // first data row, so an empty result leaves the file empty.
                    if (_totalcnt == 0)
                    {
                        for (int i = 0; i < reader.FieldCount; i++)
                        {
                            if (i == reader.FieldCount - 1)
                            {
                                sw.Write(reader.GetName(i));
                            }
                            else
                            {
                                sw.Write(reader.GetName(i) + ",");
                            }
                        }
                        sw.Write("\r\n");
                    }
                    //生データを出力
                    sw.Write(reader["日付"] + ",");
                    sw.Write(reader["送信器ID"] + ",");
                    sw.Write(reader["CH1"] + ",");
                    sw.Write(reader["単位1"] + ",");
                    sw.Write(reader["CH2"] + ",");
                    sw.Write(reader["単位2"] + ",");
                    sw.Write(reader["収録間隔"] + "\r\n");
                    _totalcnt++;
                }
                reader.Close();
                // Returns the number of data lines, excluding the header. After an exception, the
                // count written so far is returned instead.
                return _totalcnt;
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("ExportDataSQLServer", ex);
            }
            finally
            {
                sw.Close();
                adp.Connection.Close();

            }

            return _totalcnt;
        }

        /// <summary>
        /// 任意の日数より古いデータをすべて削除
        /// </summary>
        public void DeleteExportDataSQLServer(DateTime enddt, ExTreeNode[] terminals, PCData pc)
        {

            // No try block surrounds this method, so an exception from any query propagates to the
            // caller, and the remaining steps and UpdateTransmitterData do not run.
            収録データ_SQLServerTableAdapter adp = new 収録データ_SQLServerTableAdapter();
            送信器単位一覧TableAdapter drutb = new 送信器単位一覧TableAdapter();
            SqlConnection con = new SqlConnection();
            con.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbLogWriteTimeOut);
            adp.Connection = con;
            adp.ChangeTimeout(m_dbtimeout.ndbLogWriteTimeOut);
            drutb.Connection = con;


            // Each transmitter's rows dated up to enddt are deleted first, and the following steps
            // work on what remains.
            for (int i = 0; i < terminals.Length; i++)
            {
                //出力日数以前を削除
                adp.DeleteQuery(terminals[i].Transmitter.ID, enddt);

                //1日以上の連続データを残す
                var dt = adp.GetDataByMinMaxCountData(terminals[i].Transmitter.ID);
                if (dt.Rows.Count > 0)
                {
                    foreach (DataRow dr in dt.Select())
                    {
                        DateTime mindt = Convert.ToDateTime(dr["最古日付"]);
                        // For each row the min/max query returns, DeleteQueryDataLoss receives the
                        // transmitter ID, that row's oldest date and the time-skip code for both
                        // channels.
                        adp.DeleteQueryDataLoss(terminals[i].Transmitter.ID, mindt, (int)ExLogdataFormat.TimeMisdirectValue, (int)ExLogdataFormat.TimeMisdirectValue);
                    }
                }
                else
                {
                    // When nothing remains, the transmitter's in-memory 送信器設定 row in pc.TbTrn is
                    // reset to no oldest or newest date and a row count of 0.
                    var tbl = (AnalysisMD.ds.dsLogData.送信器設定Row[])pc.TbTrn.Select("送信器ID = '" + terminals[i].Transmitter.ID.ToString() + "'");
                    if (tbl.Length > 0)
                    {
                        tbl[0]["最古日付"] = DBNull.Value;
                        tbl[0]["最新日付"] = DBNull.Value;
                        tbl[0].収録データ数 = 0;
                    }
                }

                var tbTransmitter = drutb.GetDataByID(terminals[i].Transmitter.ID);

                AnalysisMD.ds.dsLogData.送信器単位一覧Row[] unitRows = (AnalysisMD.ds.dsLogData.送信器単位一覧Row[])tbTransmitter.Select();
                foreach (AnalysisMD.ds.dsLogData.送信器単位一覧Row dr in unitRows)
                {
                    string _unit = dr.単位;

                    // Each unit registered for the transmitter is searched for in the remaining
                    // rows, passed as both query arguments. A unit that no row uses any more is
                    // removed from 送信器単位一覧.
                    dt = adp.GetDataByIDUnit(terminals[i].Transmitter.ID, _unit, _unit);
                    if (dt.Rows.Count <= 0)
                    {
                        drutb.Delete(terminals[i].Transmitter.ID, _unit);
                    }
                }

            }

            con.Close();
            adp.Dispose();

            //１番ロジックが重いため最後に行う。
            this.UpdateTransmitterData(pc.TbTrn);

        }

        /// <summary>
        /// 結合データテーブルへのインサートを行います。
        /// </summary>
        /// <param name="db">データベース設定</param>
        /// <returns>インポートできた件数</returns>
        public int InsertImportTable(DataBaseData db, PCData pc)
        {
            // Empties 結合データ, reads temp.csv, groups its rows by transmitter and passes each group
            // to LogDataUpdateAndInsert. It returns the number of rows handed on, or 0 when
            // truncation, a later step or any LogDataUpdateAndInsert call fails.
            SqlCommand command = new SqlCommand();
            SqlConnection con = new SqlConnection();
            con.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbLogWriteTimeOut);
            string _filepath = db.p_ImportExportpath + "/temp.csv";
            結合データTableAdapter adp = new 結合データTableAdapter();
            AnalysisMD.ds.dsLogData.結合データDataTable dt = new AnalysisMD.ds.dsLogData.結合データDataTable();
            AnalysisMD.ds.dsLogData.結合データRow dr = null;
            // A missing file makes this constructor throw before any try block, so the exception
            // reaches the caller.
            StreamReader srtaicho = new StreamReader(_filepath, System.Text.Encoding.GetEncoding("Shift_JIS"));
            int i = 0;
            int n = 0;

            //テーブルクリア
            string _trdel = "TRUNCATE TABLE 結合データ";

            try
            {
                // If the truncation fails, the method returns 0 before reading the file.
                command = new SqlCommand(_trdel, con);
                con.Open();
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("InsertImportTable", ex);
                return 0;
            }
            finally
            {
                //コネクションクローズ
                if (con.State == ConnectionState.Open)
                {
                    con.Close();
                }
            }

            adp.Connection = con;
            bool isFirst = true;

            try
            {
                    ArrayList terminals = new ArrayList();
                    try
                    {
                        // A line that fails to parse ends reading. The exception is logged, and
                        // the rows parsed up to then are still processed.
                        while (srtaicho.EndOfStream == false)
                        {
                            string str = srtaicho.ReadLine();
                            // Fields are split on every comma and read by position: date,
                            // transmitter ID, CH1, unit 1, CH2, unit 2, interval, and an optional
                            // alarm flag.
                            string[] values = str.Split(',');

                            //初回は使わない
                            if (isFirst == false)
                            {
                                // The first line is the header, so it creates no row.
                                dr = dt.New結合データRow();

                                dr.日付 = Convert.ToDateTime(values[0]);
                                dr.送信器ID = Convert.ToInt32(values[1]);
                                // Each transmitter ID is collected once, in order of first
                                // appearance, which sets the order of processing below.
                                if (terminals.Contains(dr.送信器ID) == false)
                                {
                                    terminals.Add(dr.送信器ID);
                                }
                                // An empty field leaves its column unset, which is DBNull in the
                                // row.
                                if (values[2] != string.Empty)
                                {
                                    dr.CH1 = Convert.ToSingle(values[2]);
                                }
                                if (values[3] != string.Empty)
                                {
                                    dr.単位1 = (values[3]).Replace("\"", "").Trim();
                                }
                                if (values[4] != string.Empty)
                                {
                                    dr.CH2 = Convert.ToSingle(values[4]);
                                }
                                if (values[5] != string.Empty)
                                {
                                    dr.単位2 = (values[5]).Replace("\"", "").Trim();
                                }
                                if (values[6] != string.Empty)
                                {
                                    dr.収録間隔 = Convert.ToInt32(values[6]);
                                }
                                //強制アラームデジタル値列は
                                if (values.Length > 7)
                                {
                                    // The alarm column is optional; when present but empty, the
                                    // alarm is stored as false.
                                    if (values[7] != string.Empty)
                                    {
                                        dr.警報 = Convert.ToBoolean(values[7]);
                                    }
                                    else
                                    {
                                        dr.警報 = false;
                                    }
                                }

                                dt.Add結合データRow(dr);
                                n++;
                            }
                            isFirst = false;
                        }
                    }
                    catch (Exception ex)
                    {
                        m_debug.DebugLog(ex);
                    }
                    finally
                    {
                        //使用したﾌｧｲﾙを閉じる
                        srtaicho.Close();
                    }
                    // One node is created and reused for every transmitter. Its LogData,
                    // Transmitter and channels are filled from the selected rows before each
                    // LogDataUpdateAndInsert call.
                    ExTreeNode[] node = new ExTreeNode[1];
                    node[0] = new ExTreeNode();
                    for (int j = 0; j < terminals.Count; j++)
                    {
                        
                        AnalysisMD.ds.dsLogData.結合データRow[] drs = (AnalysisMD.ds.dsLogData.結合データRow[])dt.Select("送信器ID = '" + terminals[j].ToString() + "'");
                       
                        CHData[] chs = node[0].LogData.GetChs();
                        if (drs.Length > 0)
                        {
                            // i sums the rows of all transmitters and becomes the method's return
                            // value.
                            i += drs.Length;
                            node[0].LogData.DataNum = drs.Length;
                            node[0].Transmitter.ID = drs[0].送信器ID;
                            node[0].LogData.ID = drs[0].送信器ID;
                            node[0].LogData.Sampling.TotalSec = drs[0].収録間隔;
                            node[0].IsCollection = false;
                        }
                        bool isV = false;
                        // hasCH2 is true when any row of this transmitter has CH2. Rows without
                        // CH2 then get the TrunsmitterUseCH2Default code, so channel 2 keeps one
                        // value per date; for example, CH2 values 5, null, 6 become 5, default, 6.
                        bool hasCH2 = drs.Any(r => r["CH2"] != DBNull.Value);
                        //ロガーデータを格納
                        for (int k = 0; k < drs.Length; k++)
                        {
                            node[0].LogData.LogRecordDate.Add(drs[k].日付);
                            if(drs[k]["CH1"] != DBNull.Value)
                            {
                                chs[0].Data.Add(drs[k].CH1);
                            }
                            if(drs[k]["CH2"] != DBNull.Value)
                            {
                                chs[1].Data.Add(drs[k].CH2);
                            }
                            else if (hasCH2 == true)
                            {
                                chs[1].Data.Add((float)(int)ExLogdataFormat.TrunsmitterUseCH2Default);
                            }
                            if (drs[k]["単位1"] != DBNull.Value)
                            {
                                chs[0].UnitList.Add(drs[k].単位1);
                                // Unit always takes the first row's unit 1, while UnitList gains
                                // one entry per row that has unit 1.
                                chs[0].Unit = drs[0].単位1;
                                chs[0].Enabled = true;
                                // Once a row with unit V is seen, that row and later rows without
                                // unit 2 add an empty unit entry and enable channel 2.
                                if (drs[k].単位1 == "V")
                                {
                                    isV = true;
                                }
                            }
                            if (drs[k]["単位2"] != DBNull.Value)
                            {
                                chs[1].UnitList.Add(drs[k].単位2);
                                chs[1].Unit = drs[0].単位2;
                                chs[1].Enabled = true;
                            }
                            else if (isV == true)
                            {
                                chs[1].UnitList.Add(string.Empty);
                                chs[1].Enabled = true;
                            }

                        }

                        // A non-empty result from LogDataUpdateAndInsert counts as failure. The
                        // method returns 0 at once, and later transmitters are not processed.
                        string _str = this.LogDataUpdateAndInsert(node, pc);
                        if (_str != string.Empty)
                        {
                            return 0;
                        }
                    }

                return i;
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("InsertImportTable", ex);
                return 0;
            }
            finally
            {
                //コネクションクローズ
                if (con.State == ConnectionState.Open)
                {
                    con.Close();
                }
                con.Close();
                dt.Clear();
                dt.Dispose();
                GC.Collect();
            }
        }
        #endregion メソッド
    }
}
