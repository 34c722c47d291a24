/*
 * Reads and writes SQL Server settings tables through typed TableAdapters: 送信器設定 per transmitter,
 * トレンドグラフ単位一覧 and 送信器単位一覧 for units, グループ設定 for six group names and colors, and スケーリング設定. Most
 * methods build a fresh SqlConnection from ConnectionSQLServer with the settings timeout, attach
 * it to an adapter, run GetData, Update or raw SqlCommands, and close it in finally if a failure
 * left it open. Errors are mostly logged through m_debug.DebugLog and swallowed, so callers see
 * failure only as a false return, a filled ref error string or an empty table. Shared state lives
 * in m_data: CheckTransmitterData replaces m_data.PC.TbTrn, and the group methods move names and
 * colors between m_data.Group and グループ設定. UpdateTransmitterDataNumUnit fills the caller's table
 * and then hands it to the private UpdateTransmitterData, which recomputes dates, units and counts
 * from 収録データ.
 */
using System;
using System.Collections;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using AnalysisMD.ds;
using AnalysisMD.ds.dsLogDataTableAdapters;


namespace AnalysisMD
{
    /// <summary>
    /// ログデータへのアクセス用クラス
    /// </summary>
    public partial class LogDataDb : IDisposable
    {
        #region 送信器設定テーブル

        /// <summary>
        /// 送信器設定テーブルの値を反映
        /// </summary>
        /// <param name="_tbtrn">書き込む送信器設定テーブル</param>
        /// <param name="id">MDLog設置時に全て削除する機器のID</param>
        /// <returns>処理が成功したかどうか</returns>
        public bool UpdateTransmitterData(AnalysisMD.ds.dsLogData.送信器設定DataTable _tbtrn, ArrayList id)
        {
            // Created before the try so finally can reach it; its Connection is set to the same
            // SqlCnn used by the raw commands below, so the finally block also closes a connection
            // left open by a failed lookup or delete.
            ds.dsLogDataTableAdapters.送信器設定TableAdapter BBaTran = new ds.dsLogDataTableAdapters.送信器設定TableAdapter();
            try
            {
                System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
                // One connection serves every command in this method, and it is opened and closed
                // around each command rather than held open for the whole run.
                SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                BBaTran.Connection = SqlCnn;

                ds.dsLogDataTableAdapters.収録データ_SQLServerTableAdapter BBaLog = new ds.dsLogDataTableAdapters.収録データ_SQLServerTableAdapter();
                BBaLog.Connection = SqlCnn;

                ///120だと10分だとオーバーフロー
                ///さらに　タイムアウト時間を変更
                BBaLog.ChangeTimeout(1500);

                // Set once any batch DELETE has run, and checked after the loop so the compression
                // steps run only when rows were actually removed.
                bool isDeleted = false;

                // Each listed ID is handled on its own: read its stored count, then delete its
                // 収録データ rows in batches. An ID with no 送信器設定 row leaves num at 0, so nothing is
                // deleted for it.
                for (int i = 0; i < id.Count; ++i)
                {
                    /// <summary>
                    ///:　書き込む送信器配列の送信器ID
                    /// </summary>
                    int _tran = Convert.ToInt32(id[i]);

                    /// <summary>
                    ///: 収録データ数 num_records 
                    /// </summary>
                    int num=0;

                    // Opened only for this lookup and closed again before the delete loop, which
                    // opens the connection itself for every batch.
                    SqlCnn.Open();
                    string sqldate = "SELECT * FROM dbo.送信器設定 WHERE 送信器ID = '" + _tran.ToString() + "'";

                    SqlCommand SqlComm = new SqlCommand(sqldate, SqlCnn);
                    SqlComm.CommandTimeout = m_dbtimeout.ndbSettingTimeOut;

                    // Only the first returned row is read. Its 収録データ数 is the stored count, not a
                    // live count of 収録データ, and it alone decides how many batches run.
                    SqlDataReader SqlDataReader = SqlComm.ExecuteReader();

                    ///送信器設定テーブルを読む
                    if (SqlDataReader.Read() && SqlDataReader["収録データ数"] != null)
                    {
                        num = Convert.ToInt32(SqlDataReader["収録データ数"]);
                    }

                    SqlCnn.Close();

                    // Batch size for each DELETE, and also the amount subtracted from num per
                    // pass.
                    int DELNUM = 500000;

                    // Runs ceil(num / 500000) times. With num = 1,200,000 the passes see
                    // 1,200,000, 700,000 and 200,000, then num drops to -300,000 and the loop ends
                    // after three batches. With num = 0 no batch runs.
                    while (num > 0)
                    {
                        SqlCnn.Open();

                        // SET ROWCOUNT limits the DELETE to DELNUM rows. The trailing SET ROWCOUNT
                        // 0 in the same batch lifts that limit, so later statements on this
                        // connection are not capped.
                        sqldate = "SET ROWCOUNT " + DELNUM.ToString() + " ";
                        sqldate = sqldate + "DELETE FROM [dbo].[収録データ]WHERE 送信器ID = '" + _tran.ToString() + "' SET ROWCOUNT 0";

                        SqlCommand SqlComminit = new SqlCommand(sqldate, SqlCnn);
                        // Each batch uses ndbLogReadTimeOut, while the lookup above uses
                        // ndbSettingTimeOut.
                        SqlComminit.CommandTimeout = m_dbtimeout.ndbLogReadTimeOut;
                        SqlComminit.ExecuteNonQuery();

                        // No transaction wraps the batches, so each one commits by itself, and
                        // rows already deleted stay deleted if a later batch, the compression or
                        // the Update throws.
                        SqlCnn.Close();

                        isDeleted = true;

                        num -= DELNUM;
                    }

                }
                // Runs once after all IDs are processed, never once per ID, and is skipped
                // entirely when no batch ran.
                if (isDeleted)
                {
                    SqlServerCompressionLogFile();
                    SqlServerCompression();
                }
                // Writes the added, modified and deleted rows of _tbtrn only after the log
                // deletions and compression. If any earlier step throws, _tbtrn is not saved.
                BBaTran.Update(_tbtrn);

            }
            catch (Exception Err)
            {
                // The method reports false, but deletions that were already committed are not
                // undone here.
                m_debug.DebugLog("UpdateTransmitterData", Err);
                return false;
            }
            finally
            {
                // Closes the connection only when a failure left it open between an Open and its
                // matching Close.
                if (BBaTran.Connection.State == ConnectionState.Open)
                {
                    BBaTran.Connection.Close();

                }

                BBaTran.Dispose();
            }
            return true;
        }

        /// <summary>
        ///  送信器グラフ設定テーブルデータセットの値を送信器設定テーブルに反映
        /// </summary>
        ///  <param name="_tbtrn">送信器設定テーブルデータセット</param>
        private void UpdateTransmitterData(AnalysisMD.ds.dsLogData.送信器設定DataTable _tbtrn)
        {
            ds.dsLogDataTableAdapters.送信器設定TableAdapter BBaTran = new ds.dsLogDataTableAdapters.送信器設定TableAdapter();
            try
            {
                ds.dsLogDataTableAdapters.収録データ_SQLServerTableAdapter BBaLog = new ds.dsLogDataTableAdapters.収録データ_SQLServerTableAdapter();
                ds.dsLogData.収録データ_SQLServerDataTable SSD = new ds.dsLogData.収録データ_SQLServerDataTable();

                AnalysisMD.ds.dsLogData.送信器設定Row[] 送信器Row;

                System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
                SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);

                BBaLog.Connection = SqlCnn;
                // The log adapter runs its aggregate queries with the log-read timeout instead of
                // the settings timeout.
                BBaLog.ChangeTimeout(m_dbtimeout.ndbLogReadTimeOut);

                // Each returned row is treated as one transmitter and read through 送信器ID, 日付, 最古日付
                // and 総データ数. This row set, not _tbtrn, drives the loop.
                SSD = BBaLog.GetDataByTotalDataNum();

                BBaTran.Connection = SqlCnn;

                for (int i = 0; i < SSD.Rows.Count; i++)
                {
                    int ccd = SSD[i].送信器ID;
                    // DataTable.Select filters the in-memory _tbtrn, not the database. A
                    // transmitter found only in the aggregate gets a new row.
                    送信器Row = (AnalysisMD.ds.dsLogData.送信器設定Row[])(_tbtrn.Select("送信器ID = '" + ccd.ToString() + "'"));

                    ds.dsLogData.送信器設定Row SR;

                    if (送信器Row.Length > 0)
                    {
                        SR = 送信器Row[0];
                    }
                    else
                    {
                        // A new row defaults to group 1. It is attached to the table only after
                        // all its fields are filled below.
                        SR = _tbtrn.New送信器設定Row();
                        SR.送信器ID = ccd;
                        SR.グループ番号 = 1;
                    }

                    // With a DBNull 日付, both 最新日付 and the copy of units and interval are skipped,
                    // so those fields keep their current values.
                    if (SSD[i]["日付"] != DBNull.Value)
                    {
                        ds.dsLogData.収録データ_SQLServerDataTable SD = new ds.dsLogData.収録データ_SQLServerDataTable();

                        SR.最新日付 = Convert.ToDateTime(SSD[i]["日付"]);

                        // Looks up a record for this transmitter at its newest date. Only the
                        // first returned row is used, and each column is copied only when it is
                        // not DBNull, so null values never overwrite stored settings.
                        SD = BBaLog.GetDataByOneData(ccd, SR.最新日付);

                        if (SD.Rows.Count > 0)
                        {
                            if (SD[0]["単位1"] != DBNull.Value)
                                SR.単位1 = SD[0].単位1;

                            if (SD[0]["単位2"] != DBNull.Value)
                                SR.単位2 = SD[0].単位2;

                            if (SD[0]["収録間隔"] != DBNull.Value)
                                SR.収録間隔 = Convert.ToInt32(SD[0]["収録間隔"]);
                        }
                    }

                    // Each aggregate column is copied only when present; a DBNull leaves the
                    // existing field alone.
                    if (SSD[i]["最古日付"] != DBNull.Value)
                        SR.最古日付 = Convert.ToDateTime(SSD[i]["最古日付"]);

                    if (SSD[i]["総データ数"] != DBNull.Value)
                        SR.収録データ数 = Convert.ToInt32(SSD[i]["総データ数"]);

                    // Only new rows need adding. Rows found by Select were edited in place and are
                    // already marked modified.
                    if (送信器Row.Length <= 0)
                    {
                        _tbtrn.Add送信器設定Row(SR);
                    }
                }
                // A single Update writes every insert and change gathered in the loop.
                BBaTran.Update(_tbtrn);
            }
            catch (Exception Err)
            {
                // Errors are only logged. Edits made so far stay in the caller's _tbtrn in memory,
                // even though they were not saved.
                m_debug.DebugLog("UpdateTransmitterData", Err);
            }
            finally
            {
                if (BBaTran.Connection.State == ConnectionState.Open)
                {
                    BBaTran.Connection.Close();
                }
            }
        }

        /// <summary>
        /// 単位を変更している送信器設定テーブルを検索し、指定の単位に変更する
        /// </summary>
        /// <param name="id">送信器ID</param>
        /// <param name="unit">単位</param>
        public void UpdateTransmitterUnit(int id, string unit)
        {
            ds.dsLogDataTableAdapters.送信器設定TableAdapter BBaTran = new ds.dsLogDataTableAdapters.送信器設定TableAdapter();
            try
            {
                ds.dsLogData.送信器設定DataTable _tb;
                ds.dsLogData.送信器設定Row _trn;

                System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
                SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                BBaTran.Connection = SqlCnn;

                // Only the first row returned for this ID is edited.
                _tb = BBaTran.GetDataByID(id);

                if (_tb.Rows.Count > 0)
                {

                    _trn = (AnalysisMD.ds.dsLogData.送信器設定Row)_tb.Rows[0];
                }
                else
                {

                    // A missing transmitter gets a new row with group 1, the same default the
                    // private UpdateTransmitterData uses.
                    _trn = _tb.New送信器設定Row();
                    _trn.送信器ID = id;
                    _trn.グループ番号 = 1;

                    _tb.Add送信器設定Row(_trn);

                }

                // Only 単位2 is written. 単位1 and every other column keep their stored values.
                _trn.単位2 = unit;

                BBaTran.Update(_tb);
            }
            catch (Exception Err)
            {
                m_debug.DebugLog("UpdateTransmitterData", Err);
            }
            finally
            {
                if (BBaTran.Connection.State == ConnectionState.Open)
                {
                    BBaTran.Connection.Close();

                }
            }
        }

        /// <summary>
        /// 設置されているメーターを送信器設定テーブルで検索する。
        /// テーブルになかった場合、新規に作成する
        /// </summary>
        /// <param name="terminals">現在の端子一覧(ツリービューより取得)</param>
        public void CheckTransmitterData(ExTreeNode[] terminals)
        {
            ds.dsLogDataTableAdapters.送信器設定TableAdapter BBaTran = new ds.dsLogDataTableAdapters.送信器設定TableAdapter();
            AnalysisMD.ds.dsLogData.送信器設定Row[] _Row = null;
            ds.dsLogData.送信器設定Row _送信器row;

            try
            {
                System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
                SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                BBaTran.Connection = SqlCnn;

                // Replaces the shared m_data.PC.TbTrn with a fresh copy from the database. This
                // happens before the write, so the replacement stands even if Update fails.
                m_data.PC.TbTrn = BBaTran.GetData();
                // An empty terminals array adds nothing. Duplicate IDs add only one row, because
                // the second Select finds the row added for the first.
                for (int i = 0; i < terminals.Length; ++i)

            {
                    // >送信器設定テーブルに。一覧の端子が書かれているか検索する。
                    _Row = (ds.dsLogData.送信器設定Row[])(m_data.PC.TbTrn.Select("送信器ID = '" + terminals[i].Transmitter.ID.ToString() + "'"));

                    // > 存在しない場合、新規レコード追加。
                    if (_Row.Length <= 0)
                    {

                        // New rows get only an ID and an empty name. Unlike UpdateTransmitterUnit,
                        // グループ番号 is not set here, so it takes whatever default the typed table
                        // gives it.
                        _送信器row = m_data.PC.TbTrn.New送信器設定Row();
                        _送信器row.送信器ID = terminals[i].Transmitter.ID;
                        _送信器row.送信器名称 = string.Empty;
                        m_data.PC.TbTrn.Add送信器設定Row(_送信器row);
                    }
                }

                // Inserts only the rows added above. Existing rows were not changed, so Update
                // leaves them as they are.
                BBaTran.Update(m_data.PC.TbTrn);
            }
            catch (Exception Err)
            {
                m_debug.DebugLog("CheckTransmitterData", Err);
            }
            finally
            {
                if (BBaTran.Connection.State == ConnectionState.Open)
                {

                    BBaTran.Connection.Close();
                }
            }
        }

        /// <summary>
        /// 送信器設定テーブルを読み込む
        /// </summary>
        /// <returns>読み込んだテーブル</returns>
        public ds.dsLogData.送信器設定DataTable ReadTransmitterData()
        {

            // The error text is thrown away, so this overload shows failure only through an empty
            // table.
            string stringerror = string.Empty;
            return ReadTransmitterData(ref stringerror);

        }

        /// <summary>
        /// 送信器設定テーブルを読み込む
        /// </summary>
        /// <param name="strerror">エラー文を返す引数</param>
        /// <returns>読み込んだテーブル</returns>
        public ds.dsLogData.送信器設定DataTable ReadTransmitterData(ref string strerror)
        {

            ds.dsLogDataTableAdapters.送信器設定TableAdapter BBaTran = new ds.dsLogDataTableAdapters.送信器設定TableAdapter();
            // This empty table is what gets returned when GetData throws, because the assignment
            // inside the try never happens.
            AnalysisMD.ds.dsLogData.送信器設定DataTable _tbtrn = new AnalysisMD.ds.dsLogData.送信器設定DataTable();

            try
            {
                System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
                SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                BBaTran.Connection = SqlCnn;
                _tbtrn = BBaTran.GetData();
            }
            catch (Exception Err)
            {
                m_debug.DebugLog("ReadTransmitterData", Err);
                // strerror is set only on failure and keeps the caller's value on success, so a
                // caller that passes string.Empty sees text only after an error.
                strerror = Err.Message;
            }
            finally
            {
                if (BBaTran.Connection.State == ConnectionState.Open)
                {

                    BBaTran.Connection.Close();

                }


                BBaTran.Dispose();
            }
            return _tbtrn;


        }

        /// <summary>
        /// 送信器設定テーブルに収録データ数を 更新
        /// </summary>
        /// <param name="pc">PCData</param>
        public void UpdateTransmitterDataNumUnit(PCData pc)
        {
            // The refresh runs only when UseDB is 0; any other value makes the call do nothing.
            if (m_data.UseDB == 0)
            {
                ds.dsLogDataTableAdapters.送信器設定TableAdapter BBaTran = new ds.dsLogDataTableAdapters.送信器設定TableAdapter();

                System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
                SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                BBaTran.Connection = SqlCnn;

                // Fill loads the database rows into the caller's pc.TbTrn. It sits outside any
                // try, so exceptions from the connection or Fill reach the caller instead of being
                // logged.
                BBaTran.Fill(pc.TbTrn);

                // Disposed before the refresh, because the private UpdateTransmitterData creates
                // its own adapters.
                BBaTran.Dispose();

                // Recomputes dates, units and counts into pc.TbTrn and saves them. Its own errors
                // are logged and not rethrown.
                UpdateTransmitterData(pc.TbTrn);
            }
        }
        #endregion


        #region  単位テーブル

        /// <summary>
        /// 単位一覧テーブルを読み込む
        /// </summary>
        /// <returns>読み込んだテーブル</returns>
        public ds.dsLogData.トレンドグラフ単位一覧DataTable ReadUnitListData()
        {
            string strerror = string.Empty;
            // The message is dropped; failure looks the same as an empty unit list.
            return ReadUnitListData(ref strerror);
        }

        /// <summary>
        /// 単位一覧テーブルを読み込む
        /// </summary>
        /// <param name="strerror">エラー文を返す引数</param>
        /// <returns>読み込んだテーブル</returns>
        public ds.dsLogData.トレンドグラフ単位一覧DataTable ReadUnitListData(ref string strerror)
        {
            ds.dsLogDataTableAdapters.トレンドグラフ単位一覧TableAdapter BBaTran = new ds.dsLogDataTableAdapters.トレンドグラフ単位一覧TableAdapter();
            ds.dsLogData.トレンドグラフ単位一覧DataTable _tbitan = new ds.dsLogData.トレンドグラフ単位一覧DataTable();

            try
            {
                System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
                SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                BBaTran.Connection = SqlCnn;

                // On failure _tbitan stays the empty table created above, and that empty table is
                // returned.
                _tbitan = BBaTran.GetData();
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("ReadUnitListData", ex);
                strerror = ex.Message;
            }
            finally
            {
                if (BBaTran.Connection.State == ConnectionState.Open)
                {
                    BBaTran.Connection.Close();
                }

                BBaTran.Dispose();
            }

            return _tbitan;
        }
        /// <summary>
        /// 単位一覧テーブルの値を反映
        /// </summary>
        /// <param name="tb">単位一覧テーブル</param>
        /// <param name="arunit">修正で使用するIDリスト</param>
        /// <returns>処理が成功したかどうか</returns>
        public bool UpdateALLUnitList(ds.dsLogData.トレンドグラフ単位一覧DataTable tb, System.Collections.ArrayList arunit)
        {
            // In this method and the other unit-list writers, the connection is built outside the
            // try, so an exception from ConnectionSQLServer reaches the caller instead of
            // producing false.
            ds.dsLogDataTableAdapters.トレンドグラフ単位一覧TableAdapter BBaTran = new ds.dsLogDataTableAdapters.トレンドグラフ単位一覧TableAdapter();

            System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
            SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
            BBaTran.Connection = SqlCnn;

            try
            {
                // Saves the edits in tb first, then deletes. An ID that is both edited in tb and
                // listed in arunit therefore ends up deleted.
                BBaTran.Update(tb);

                for (int i = 0; i < arunit.Count; i++)
                {
                    // Each element is converted with Convert.ToInt32. The DeleteQuery count is
                    // ignored here, so an ID that matches nothing is not treated as a failure.
                    BBaTran.DeleteQuery(Convert.ToInt32(arunit[i]));
                }
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("UpdateALLUnitList", ex);
                // Returns false, but anything already written or deleted before the exception
                // stays.
                return false;
            }
            finally
            {
                if (BBaTran.Connection.State == ConnectionState.Open)
                {
                    BBaTran.Connection.Close();
                }
            }

            return true;
        }


        /// <summary>
        /// 単位一覧テーブルを検索し、該当する行の値を更新
        /// </summary>
        /// <param name="_beforeunit">現在の単位</param>
        /// <param name="_afterunit">変える単位</param>
        /// <param name="_decimal">少数点位置</param>
        public void UpdateUnitList(string _beforeunit, string _afterunit, int _decimal)
        {
            ds.dsLogDataTableAdapters.トレンドグラフ単位一覧TableAdapter BBaTran = new ds.dsLogDataTableAdapters.トレンドグラフ単位一覧TableAdapter();
            AnalysisMD.ds.dsLogData.トレンドグラフ単位一覧Row[] _Row = null;

            System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
            SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
            BBaTran.Connection = SqlCnn;

            try
            {
                AnalysisMD.ds.dsLogData.トレンドグラフ単位一覧DataTable _tbitan;
                _tbitan = BBaTran.GetDataByUnit(_beforeunit);

                // Only the first matching row is changed. When none match, nothing is written and
                // no error is reported.
                _Row = (AnalysisMD.ds.dsLogData.トレンドグラフ単位一覧Row[])(_tbitan.Select());
                if (_Row.Length > 0)
                {
                    _Row[0].単位 = _afterunit;
                    _Row[0].少数点位置 = _decimal;


                    // Writes the new unit text and decimal position in one update.
                    BBaTran.Update(_tbitan);
                }
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("UpdateUnitList", ex);
            }
            finally
            {
                if (BBaTran.Connection.State == ConnectionState.Open)
                {
                    BBaTran.Connection.Close();
                }
            }
        }

        /// <summary>
        /// 単位一覧テーブルを検索し、該当する行の値を更新
        /// </summary>
        /// <param name="_unit">検索する単位</param>
        /// <param name="no">単位ナンバー</param>
        public void UpdateUnitNO(string _unit, int no)
        {
            ds.dsLogDataTableAdapters.トレンドグラフ単位一覧TableAdapter BBaTran = new ds.dsLogDataTableAdapters.トレンドグラフ単位一覧TableAdapter();
            AnalysisMD.ds.dsLogData.トレンドグラフ単位一覧Row[] _Row = null;

            System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
            SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
            BBaTran.Connection = SqlCnn;

            try
            {
                AnalysisMD.ds.dsLogData.トレンドグラフ単位一覧DataTable _tbitan;
                _tbitan = BBaTran.GetDataByUnit(_unit);

                // As in UpdateUnitList, only the first match is edited, and no match means no
                // write.
                _Row = (AnalysisMD.ds.dsLogData.トレンドグラフ単位一覧Row[])(_tbitan.Select());
                if (_Row.Length > 0)
                {
                    // 単位 is set to the same value that was searched for, so the row's unit text
                    // stays effectively the same; NO is the real change.
                    _Row[0].単位 = _unit;
                    _Row[0].NO = no;

                    BBaTran.Update(_tbitan);
                }
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("UpdateUnitList", ex);
            }
            finally
            {
                if (BBaTran.Connection.State == ConnectionState.Open)
                {
                    BBaTran.Connection.Close();
                }
            }
        }
        /// <summary>
        /// 単位一覧テーブルに同じ単位がなければ、 新規に行を追加し値を更新
        /// </summary>
        /// <param name="_unit">登録したい単位</param>
        ///  <param name="_decimal">登録したい小数点の位置</param>
        public bool InsertUnitList(string _unit, int _decimal)
        {
            ds.dsLogDataTableAdapters.トレンドグラフ単位一覧TableAdapter BBaTran = new ds.dsLogDataTableAdapters.トレンドグラフ単位一覧TableAdapter();
            AnalysisMD.ds.dsLogData.トレンドグラフ単位一覧Row[] _Row = null;

            System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
            SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
            BBaTran.Connection = SqlCnn;

            try
            {

                ds.dsLogData.トレンドグラフ単位一覧DataTable _tblitan;
                // Checks first whether this unit text already exists.
                _tblitan = BBaTran.GetDataByUnit(_unit);

                _Row = (AnalysisMD.ds.dsLogData.トレンドグラフ単位一覧Row[])(_tblitan.Select());

                // An existing unit writes nothing, yet the method still returns true.
                if (_Row.Length <= 0)
                {

                    // Start value kept when IDs 0 through 29 are all taken.
                    int ID = 30;

                    // Probes IDs 0 to 29 in order, each on its own open and close, and takes the
                    // first free one. With rows at IDs 0, 1 and 3, the probe for 2 finds no row
                    // and ID becomes 2.
                    for (int i = 0; i < 30; i++)
                    {
                        SqlCnn.Open();
                        string sqldate;

                        sqldate = "SELECT ID FROM トレンドグラフ単位一覧 WHERE id = " + i.ToString();

                        SqlCommand SqlComm = new SqlCommand(sqldate, SqlCnn);

                        SqlDataReader SqlDataReader = SqlComm.ExecuteReader();

                        if (!SqlDataReader.Read())
                        {
                            ID = i;
                            SqlCnn.Close();
                            break;
                        }

                        SqlCnn.Close();
                    }

                    // ID is between 0 and 30 at this point, so this block runs whenever the unit
                    // was not found.
                    if (ID <= 30)
                    {
                        int nMax = 0;
                        SqlCnn.Open();
                        string sqldate;

                        // MAX(NO) is NULL on an empty table. That leaves nMax at 0, so the first
                        // unit gets NO 1. With existing NOs 1, 2 and 5, the new row gets 6.
                        sqldate = "SELECT MAX(NO) AS NO FROM トレンドグラフ単位一覧";

                        SqlCommand SqlComm = new SqlCommand(sqldate, SqlCnn);

                        SqlDataReader SqlDataReader = SqlComm.ExecuteReader();
                        if (SqlDataReader.Read() && SqlDataReader.GetValue(0) != DBNull.Value)
                        {
                            nMax = Convert.ToInt32(SqlDataReader.GetValue(0));
                        }

                        SqlCnn.Close();

                        AnalysisMD.ds.dsLogData.トレンドグラフ単位一覧Row _TRow = null;
                        _TRow = _tblitan.Newトレンドグラフ単位一覧Row();
                        _TRow.ID = ID;
                        _TRow.単位 = _unit;
                        _TRow.NO = nMax + 1;
                        _TRow.少数点位置 = _decimal;

                        _tblitan.Addトレンドグラフ単位一覧Row(_TRow);

                        // The new row is in the added state, so Update issues a single insert.
                        BBaTran.Update(_tblitan);
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("InsertUnitList", ex);
                // false covers only exceptions. true means the unit was inserted or already
                // existed.
                return false;
            }
            finally
            {
                if (BBaTran.Connection.State == ConnectionState.Open)
                {
                    BBaTran.Connection.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// 単位一覧テーブルから指定行削除
        /// </summary>
        /// <param name="id">削除する行のID</param>
        /// <returns>削除出来たかどうか</returns>
        public bool DeleteUnitList(int id)
        {
            ds.dsLogDataTableAdapters.トレンドグラフ単位一覧TableAdapter BBaTran = new ds.dsLogDataTableAdapters.トレンドグラフ単位一覧TableAdapter();

            try
            {
                System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
                SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                BBaTran.Connection = SqlCnn;

                // A DeleteQuery result of 0 is reported as false. The finally block still runs on
                // that early return.
                int num = BBaTran.DeleteQuery(id);
                if (num == 0)
                    return false;
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("DeleteUnitList", ex);
                return false;
            }
            finally
            {
                if (BBaTran.Connection.State == ConnectionState.Open)
                {
                    BBaTran.Connection.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// 送信器単位一覧テーブルを読み込む
        /// </summary>
        /// <returns>読み込んだテーブル</returns>
        public ds.dsLogData.送信器単位一覧DataTable ReadUnit()
        {
            string strerror = string.Empty;
            // Drops the message, as the other parameterless readers do.
            return ReadUnit(ref strerror);
        }

        /// <summary>
        /// 送信器単位一覧テーブルを読み込む
        /// </summary>
        /// <param name="strerror">エラー文を返す引数</param>
        /// <returns>読み込んだテーブル</returns>
        public ds.dsLogData.送信器単位一覧DataTable ReadUnit(ref string strerror)
        {
            ds.dsLogDataTableAdapters.送信器単位一覧TableAdapter BBaTran = new ds.dsLogDataTableAdapters.送信器単位一覧TableAdapter();
            ds.dsLogData.送信器単位一覧DataTable _tbitan = new ds.dsLogData.送信器単位一覧DataTable();

            try
            {
                System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
                SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                BBaTran.Connection = SqlCnn;

                // On failure the empty table created above is returned.
                _tbitan = BBaTran.GetData();
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("ReadUnit", ex);
                strerror = ex.Message;
            }
            finally
            {
                if (BBaTran.Connection.State == ConnectionState.Open)
                {
                    BBaTran.Connection.Close();
                }

                BBaTran.Dispose();
            }

            return _tbitan;
        }

        /// <summary>
        /// 送信器単位一覧テーブルを検索し、該当する行の値を更新
        /// </summary>
        /// <param name="id">検索するID</param>
        /// <param name="_unit">登録したい単位</param>
        public void InsertUnit(int id, string _unit)
        {
            ds.dsLogDataTableAdapters.送信器単位一覧TableAdapter BBaTran = new ds.dsLogDataTableAdapters.送信器単位一覧TableAdapter();
            AnalysisMD.ds.dsLogData.送信器単位一覧Row[] _Row = null;

            System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
            SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
            BBaTran.Connection = SqlCnn;

            try
            {
                AnalysisMD.ds.dsLogData.送信器単位一覧DataTable _tblitan;
                // Looks up the pair of transmitter ID and unit, not the unit alone.
                _tblitan = BBaTran.GetDataByUnit(id, _unit);

                _Row = (AnalysisMD.ds.dsLogData.送信器単位一覧Row[])(_tblitan.Select());
                // A row is added only when the pair is absent. Existing rows are never modified by
                // this method.
                if (_Row.Length <= 0)
                {
                    AnalysisMD.ds.dsLogData.送信器単位一覧Row _TRow = null;
                    _TRow = _tblitan.New送信器単位一覧Row();
                    _TRow.送信器ID = id;
                    _TRow.単位 = _unit;

                    _tblitan.Add送信器単位一覧Row(_TRow);

                    BBaTran.Update(_tblitan);
                }
            }
            catch (System.Exception ex)
            {
                // A void method: errors are only logged, and the caller gets no signal.
                m_debug.DebugLog("InsertUnit", ex);
            }
            finally
            {
                if (BBaTran.Connection.State == ConnectionState.Open)
                {
                    BBaTran.Connection.Close();
                }
            }
        }
        #endregion

        #region グループ設定テーブル

        /// <summary>
        /// グループ設定テーブルにグループデータを書き込む
        /// </summary>
        public void InsertGroupData()
        {
            ds.dsLogDataTableAdapters.グループ設定TableAdapter BBaTran = new ds.dsLogDataTableAdapters.グループ設定TableAdapter();
            ds.dsLogData.グループ設定DataTable _tbgp = new AnalysisMD.ds.dsLogData.グループ設定DataTable();
            AnalysisMD.ds.dsLogData.グループ設定Row _gp = null;

            try
            {
                System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
                SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                BBaTran.Connection = SqlCnn;

                // Builds six new rows numbered 1 to 6, each taking GroupNameN and GroupColorN from
                // m_data.Group.
                for (int i = 0; i < 6; i++)
                {
                    _gp = _tbgp.Newグループ設定Row();
                    // Group numbers are stored as bytes; i + 1 spans 1 to 6.
                    _gp.グループ番号 = Convert.ToByte(i + 1);

                    switch (i)
                    {
                        case 0:
                            _gp.グループ名称 = m_data.Group.GroupName1;
                            // ToArgb packs alpha and RGB into one int, and ReadGroupData reverses
                            // it with Color.FromArgb. Opaque red, 0xFFFF0000, is stored as -65536.
                            _gp.グループColor = m_data.Group.GroupColor1.ToArgb();
                            break;
                        case 1:
                            _gp.グループ名称 = m_data.Group.GroupName2;
                            _gp.グループColor = m_data.Group.GroupColor2.ToArgb();
                            break;
                        case 2:
                            _gp.グループ名称 = m_data.Group.GroupName3;
                            _gp.グループColor = m_data.Group.GroupColor3.ToArgb();
                            break;
                        case 3:
                            _gp.グループ名称 = m_data.Group.GroupName4;
                            _gp.グループColor = m_data.Group.GroupColor4.ToArgb();
                            break;
                        case 4:
                            _gp.グループ名称 = m_data.Group.GroupName5;
                            _gp.グループColor = m_data.Group.GroupColor5.ToArgb();
                            break;
                        case 5:
                            _gp.グループ名称 = m_data.Group.GroupName6;
                            _gp.グループColor = m_data.Group.GroupColor6.ToArgb();
                            break;
                        default:
                            _gp.グループ名称 = m_data.Group.GroupName1;
                            _gp.グループColor = m_data.Group.GroupColor1.ToArgb();
                            break;
                    }

                    _tbgp.Addグループ設定Row(_gp);
                }

                // No existing rows are read first. Every row is in the added state, so Update
                // issues six inserts.
                BBaTran.Update(_tbgp);
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("InsertGroupName", ex);
            }
            finally
            {
                if (BBaTran.Connection.State == ConnectionState.Open)
                {
                    BBaTran.Connection.Close();
                }
            }
        }

        /// <summary>
        /// グループ設定テーブルにグループデータを書き込む
        /// </summary>
        /// <param name="group">グループデータ</param>
        public void UpdateGroupData(GroupData group)
        {
            ds.dsLogDataTableAdapters.グループ設定TableAdapter BBaTran = new ds.dsLogDataTableAdapters.グループ設定TableAdapter();
            ds.dsLogData.グループ設定DataTable _tbgp = new AnalysisMD.ds.dsLogData.グループ設定DataTable();
            ds.dsLogData.グループ設定Row[] _gprow = null;

            try
            {
                System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
                SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                BBaTran.Connection = SqlCnn;

                // Only rows already in グループ設定 are edited; missing group numbers are not created.
                _tbgp = BBaTran.GetData();

                _gprow = (ds.dsLogData.グループ設定Row[])(_tbgp.Select());

                for (int i = 0; i < _gprow.Length; i++)
                {
                    // Numbers 1 to 6 map to their matching GroupData fields. Any other number
                    // takes group 1's name and color.
                    switch (_gprow[i].グループ番号)
                    {
                        case 1:
                            _gprow[i].グループ名称 = group.GroupName1;
                            _gprow[i].グループColor = group.GroupColor1.ToArgb();
                            break;
                        case 2:
                            _gprow[i].グループ名称 = group.GroupName2;
                            _gprow[i].グループColor = group.GroupColor2.ToArgb();
                            break;
                        case 3:
                            _gprow[i].グループ名称 = group.GroupName3;
                            _gprow[i].グループColor = group.GroupColor3.ToArgb();
                            break;
                        case 4:
                            _gprow[i].グループ名称 = group.GroupName4;
                            _gprow[i].グループColor = group.GroupColor4.ToArgb();
                            break;
                        case 5:
                            _gprow[i].グループ名称 = group.GroupName5;
                            _gprow[i].グループColor = group.GroupColor5.ToArgb();
                            break;
                        case 6:
                            _gprow[i].グループ名称 = group.GroupName6;
                            _gprow[i].グループColor = group.GroupColor6.ToArgb();
                            break;
                        default:
                            _gprow[i].グループ名称 = group.GroupName1;
                            _gprow[i].グループColor = group.GroupColor1.ToArgb();
                            break;

                    }
                }

                // Writes only the rows whose values changed.
                BBaTran.Update(_tbgp);

            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("UpdateGroupData", ex);
            }
            finally
            {
                if (BBaTran.Connection.State == ConnectionState.Open)
                {
                    BBaTran.Connection.Close();
                }
            }
        }

        /// <summary>
        /// グループ設定テーブルからグループデータを読み込む
        /// </summary>
        public void ReadGroupData()
        {
            string strerror = string.Empty;
            ReadGroupData(ref strerror);
        }

        /// <summary>
        /// グループ設定テーブルからグループデータを読み込む
        /// </summary>
        /// <param name="strerror">エラー文を返す引数</param>
        public void ReadGroupData(ref string strerror)
        {
            ds.dsLogDataTableAdapters.グループ設定TableAdapter BBaTran = new ds.dsLogDataTableAdapters.グループ設定TableAdapter();
            ds.dsLogData.グループ設定DataTable _tbgp = new AnalysisMD.ds.dsLogData.グループ設定DataTable();
            ds.dsLogData.グループ設定Row[] _gprow = null;

            try
            {
                System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
                SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                BBaTran.Connection = SqlCnn;

                // Loads the stored rows, which are then copied into the shared m_data.Group.
                _tbgp = BBaTran.GetData();
                _gprow = (ds.dsLogData.グループ設定Row[])(_tbgp.Select());

                for (int i = 0; i < _gprow.Length; i++)
                {
                    // Rows numbered outside 1 to 6 are ignored. A group with no row keeps its
                    // current name and color in m_data.Group.
                    switch (_gprow[i].グループ番号)
                    {
                        case 1:
                            m_data.Group.GroupName1 = _gprow[i].グループ名称;
                            // FromArgb restores the alpha channel as well, so stored transparency
                            // comes back unchanged.
                            m_data.Group.GroupColor1 = Color.FromArgb(_gprow[i].グループColor);
                            break;
                        case 2:
                            m_data.Group.GroupName2 = _gprow[i].グループ名称;
                            m_data.Group.GroupColor2 = Color.FromArgb(_gprow[i].グループColor);
                            break;
                        case 3:
                            m_data.Group.GroupName3 = _gprow[i].グループ名称;
                            m_data.Group.GroupColor3 = Color.FromArgb(_gprow[i].グループColor);
                            break;
                        case 4:
                            m_data.Group.GroupName4 = _gprow[i].グループ名称;
                            m_data.Group.GroupColor4 = Color.FromArgb(_gprow[i].グループColor);
                            break;
                        case 5:
                            m_data.Group.GroupName5 = _gprow[i].グループ名称;
                            m_data.Group.GroupColor5 = Color.FromArgb(_gprow[i].グループColor);
                            break;
                        case 6:
                            m_data.Group.GroupName6 = _gprow[i].グループ名称;
                            m_data.Group.GroupColor6 = Color.FromArgb(_gprow[i].グループColor);
                            break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("ReadGroupData", ex);
                // Fields assigned before the failure stay changed in m_data.Group.
                strerror = ex.Message;
            }
            finally
            {
                if (BBaTran.Connection.State == ConnectionState.Open)
                {
                    BBaTran.Connection.Close();
                }
            }
        }
        #endregion

        #region スケーリング設定テーブル

        /// <summary>
        /// スケーリングテーブルを検索し、該当する行の値を更新
        /// </summary>
        /// <param name="id">送信器ID</param>
        public void UpdateScaring(int id, float x1, float x2)
        {
            ds.dsLogDataTableAdapters.スケーリング設定TableAdapter BBaTran = new ds.dsLogDataTableAdapters.スケーリング設定TableAdapter();

            try
            {
                System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
                SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                BBaTran.Connection = SqlCnn;

                ds.dsLogData.スケーリング設定DataTable _tbscr = new ds.dsLogData.スケーリング設定DataTable();
                ds.dsLogData.スケーリング設定Row _scrrow;

                // Only the first row for this ID is updated; with no row, a new one is built
                // below.
                _tbscr = BBaTran.GetDataByID(id);

                if (_tbscr.Rows.Count > 0)
                {

                    _scrrow = (ds.dsLogData.スケーリング設定Row)_tbscr.Rows[0];

                    _scrrow.x1 = x1;
                    _scrrow.x2 = x2;
                }
                else
                {

                    // A new row sets only 送信器ID, x1 and x2; other columns keep the typed table's
                    // defaults.
                    _scrrow = _tbscr.Newスケーリング設定Row();

                    _scrrow.送信器ID = id;
                    _scrrow.x1 = x1;
                    _scrrow.x2 = x2;

                    _tbscr.Addスケーリング設定Row(_scrrow);

                }
                // Depending on the row's state, Update issues an UPDATE for an edited row or an
                // INSERT for the new one.
                BBaTran.Update(_tbscr);
            }
            catch (System.Exception ex)
            {
                m_debug.DebugLog("UpdateScaring", ex);
            }
            finally
            {
                if (BBaTran.Connection.State == ConnectionState.Open)
                {

                    BBaTran.Connection.Close();
                }
            }
        }

        /// <summary>
        /// スケーリング設定テーブルを読み込む
        /// </summary>
        /// <returns>読み込んだテーブル</returns>
        public ds.dsLogData.スケーリング設定DataTable ReadScaringData()
        {
            ds.dsLogDataTableAdapters.スケーリング設定TableAdapter BBaTran = new ds.dsLogDataTableAdapters.スケーリング設定TableAdapter();
            ds.dsLogData.スケーリング設定DataTable _tbscr = new ds.dsLogData.スケーリング設定DataTable();


            try
            {
                System.Data.SqlClient.SqlConnection SqlCnn = new System.Data.SqlClient.SqlConnection();
                SqlCnn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                BBaTran.Connection = SqlCnn;

                // On failure the empty table created above is returned.
                _tbscr = BBaTran.GetData();
            }
            catch (System.Exception ex)
            {
                // This reader has no error-out parameter, so a failure looks the same as an empty
                // スケーリング設定 table.
                m_debug.DebugLog("ReadScaringData", ex);
            }
            finally
            {
                if (BBaTran.Connection.State == ConnectionState.Open)
                {
                    BBaTran.Connection.Close();
                }
            }
            return _tbscr;
        }

        #endregion

    }
}
