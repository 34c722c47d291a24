/*
 * Wraps one Jet OLE DB connection to an Access .mdb file and an optional transaction. Callers open
 * the connection with Connect and may call BeginTransaction. They then run statements through
 * ExecuteSql or SelectSql, which bind each command to the current connection and transaction. They
 * finish with CommitTransaction or RollbackTransaction and then Disconnect. Create builds a new
 * database file through ADOX and closes the catalog's connection before returning. Errors in
 * Create, RollbackTransaction and the finalizer's Disconnect call are written to the log and shown
 * in a message box by DebugLog rather than thrown; the other methods let exceptions propagate.
 */
using ADODB;
using ADOX;
using Microsoft.VisualBasic;
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Runtime.InteropServices;

namespace AnalysisMD
{
    /// <summary>
    /// 概要:MDB接続クラス<br></br>
    /// 作成:2009/11/17<br></br>
    /// </summary>
    public class clsAccessMdb
    {
        #region 定数
        /// <summary>
        /// プロバイダー
        /// </summary>
        const string Provider = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";
        #endregion

        #region private変数
        /// <summary>
        /// コネクション
        /// </summary>
        private OleDbConnection _con = null;
        /// <summary>
        /// トランザクション
        /// </summary>
        private OleDbTransaction _trn = null;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public clsAccessMdb()
        { }
        #endregion

        /// <summary>
        /// 接続する
        /// </summary>
        /// <param name="dsn">接続文字列</param>
        /// <param name="tot">接続タイムアウト</param>
        /// <returns>OleDbConnection:DBコネクション</returns>
        public OleDbConnection Connect(string dsn, string passward, int tot)
        {
            // Passes ispassward as false, so the password argument is ignored and no exclusive
            // mode is requested; only the provider, data source and optional timeout reach the
            // connection string.
            return Connect(dsn, passward, tot, false);
        }
        /// <summary>
        /// 新規にデータベースを作る
        /// </summary>
        /// <param name="dsn"></param>
        /// <returns></returns>
        public bool Create(string dsn)
        {
            // Any exception from the catalog calls is logged, shown and turned into a false
            // result, so callers must check the return value rather than catch.
            try
            {
                //ADOXオブジェクト作成
                ADOX.CatalogClass cat = new ADOX.CatalogClass();

                // Creating the catalog writes the new database file at the path in dsn and leaves
                // the catalog holding an open connection to it.
                cat.Create(Provider + dsn + ";Jet OLEDB:Engine Type=5");

                ADOX.TableClass tbl = new ADOX.TableClass();

                tbl.ParentCatalog = cat;
                tbl.Name = "収録データ";

                // The catalog's connection is closed and its COM references released, so the
                // catalog no longer holds the new file open when the method returns.
                ADODB.Connection adcn = (ADODB.Connection)cat.ActiveConnection;
                adcn.Close();

                FinalReleaseComObject(adcn);
                cat = null;
            }
            catch (Exception ex)
            {
                DebugLog("MDB Create", ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// COMオブジェクトの参照カウントを解放する
        /// </summary>
        /// <param name="obj"></param>
        private static void FinalReleaseComObject(object obj)
        {
            // ReleaseComObject returns the remaining reference count, so the empty loop keeps
            // releasing until it reaches zero; a count of 2, for example, takes two passes.
            do
            {
            } while (Marshal.ReleaseComObject(obj) > 0);
        }
        /// <summary>
        /// 接続する
        /// </summary>
        /// <param name="dsn">接続文字列</param>
        /// <param name="tot">接続タイムアウト</param>
        /// <param name="ispassward">接続パスワード使う場合はTrue</param>
        /// <returns>データベース接続変数</returns>
        public OleDbConnection Connect(string dsn, string passward, int tot, bool ispassward)
        {
            // The same OleDbConnection instance is reused on every call, and OleDbConnection
            // throws if ConnectionString is set while the connection is open, so Disconnect must
            // come before connecting again.
            if (_con == null)
            { _con = new OleDbConnection(); }

            string sCnnStr = "";
            sCnnStr += Provider + dsn;

            // 接続DBにパスワード依存がある場合
            if (ispassward)
            {
                // An empty password adds no password option, even when ispassward is true.
                if (passward != string.Empty)
                {
                    sCnnStr += ";Jet OLEDB:Database Password=" + passward;
                }
            }
            // A value of -1 or below keeps the provider's default timeout; 0 is still written.
            if (tot > -1)
            {
                sCnnStr += ";Connect Timeout=" + tot.ToString();
            }

            // The exclusive share mode is tied to the same flag as the password, so a
            // password-mode connection also keeps other connections out of the file.
            if (ispassward)
            {
                sCnnStr += ";Mode=Share Exclusive;";
            }

            // With dsn a.mdb, passward pw, tot 30 and ispassward true, the string is the provider
            // prefix followed by a.mdb;Jet OLEDB:Database Password=pw;Connect
            // Timeout=30;Mode=Share Exclusive;.
            _con.ConnectionString = sCnnStr;
            // Open throws on failure, and nothing in this method catches it.
            _con.Open();

            return _con;
        }

        /// <summary>
        /// 切断する
        /// </summary>
        public void Disconnect()
        {
            // Does nothing if Connect was never called; the connection object is kept so that a
            // later Connect reuses it.
            if (_con != null)
            { _con.Close(); }
        }
        /// <summary>
        /// SQLを実行し上書きする
        /// </summary>
        /// <param name="sql">SQL文</param>
        /// <param name="tot">実行タイムアウト</param>
        /// <returns>bool</returns>
        public bool ExecuteSql(string sql, int tot)
        {
            bool flag = false;
            // The transaction is null outside a
            // BeginTransaction…CommitTransaction/RollbackTransaction span, so the command then
            // runs on its own.
            OleDbCommand com = new OleDbCommand(sql, this._con, this._trn);

            // A negative tot keeps the command's default timeout.
            if (tot > -1)
            {
                com.CommandTimeout = tot;
            }

            // ExecuteNonQuery returns the affected row count, and the result is true only when
            // exactly one row changed: an UPDATE touching 0 or 3 rows gives false, as does a
            // statement that reports -1.
            int a = com.ExecuteNonQuery();

            // 実行結果の戻り値が1の場合は
            if (a == 1)
            { flag = true; }
            else
            { flag = false; }

            com.Dispose();
            return flag;

        }

        /// <summary>
        /// SQLを実行する
        /// </summary>
        /// <param name="sql">SQL文</param>
        /// <param name="tot">実行タイムアウト</param>
        public void SelectSql(string sql, int tot)
        {
            // The filled table is discarded, so this overload is only useful for the command's
            // side effects or to surface errors.
            DataTable dt = new DataTable();
            SelectSql(sql, tot, ref dt);
        }

        /// <summary>
        /// SQLを実行し結果を返す
        /// </summary>
        /// <param name="sql">SQL文</param>
        /// <param name="tot">実行タイムアウト</param>
        /// <param name="dt">DataTable</param>
        public void SelectSql(string sql, int tot, ref DataTable dt)
        {
            OleDbCommand com = new OleDbCommand(sql, this._con, this._trn);
            if (tot > -1)
            {
                com.CommandTimeout = tot;
            }

            // The connection is already open, so Fill leaves it open and adds rows to whatever dt
            // already contains.
            OleDbDataAdapter ada = new OleDbDataAdapter(com);



            // データセット
            ada.Fill(dt);
            ada.Dispose();
            com.Dispose();
        }

        /// <summary>
        /// トランザクションを開始する
        /// </summary>
        public void BeginTransaction()
        {
            // Needs an open connection from Connect; the stored transaction is joined by every
            // later ExecuteSql and SelectSql call until it is committed or rolled back.
            this._trn = this._con.BeginTransaction();
        }

        /// <summary>
        /// コミットする
        /// </summary>
        public void CommitTransaction()
        {
            // Does nothing without an active transaction; the field is cleared either way so later
            // commands run outside a transaction.
            if (this._trn != null)
            {
                this._trn.Commit();
            }
            this._trn = null;
        }

        /// <summary>
        /// ロールバックする
        /// </summary>
        public void RollbackTransaction()
        {
            // Rollback errors are logged and shown instead of thrown, and finally clears the field
            // so a new transaction can begin.
            try
            {
                if (this._trn != null)
                {
                    this._trn.Rollback();
                }
            }
            catch (Exception ex)
            {
                string str;
                str = "RollbackTransaction Error";
                DebugLog(str, ex);
            }
            finally
            {
                this._trn = null;
            }
        }
        /// <summary>
        /// デストラクタ
        /// </summary>
        ~clsAccessMdb()
        {
            // Runs on the finalizer thread when the object is collected; any error from closing is
            // passed to DebugLog.
            try
            {
                this.Disconnect();
            }
            catch (Exception ex)
            {
                DebugLog("clsAccessMdb", ex);
            }
        }
        #region DebugLog
        /// <summary>
        /// LogDebug:DebugLog
        /// </summary>
        /// <param name=" title"> string</param>
        /// <param name=" ex"> Exception</param>
        /// <returns>void</returns>
        public void DebugLog(string title, Exception ex)
        {
            // Builds a three-part report of message, stack trace and source, writes it to the log
            // through clsLogFile under the title, then shows the same text in a modal message box.
            string strLog = string.Empty;
            clsLogFile log = new clsLogFile();
            strLog = "【エラー内容】" + "\n" + ex.Message + "\r\n";
            strLog += "【スタックトレース】" + "\r\n" + ex.StackTrace + "\r\n";
            strLog += "【ソース】" + "\r\n" + ex.Source + "\r\n";

            log.LogWrite(title, strLog);
            System.Windows.Forms.MessageBox.Show(title + " " + "\n――――――――" + "\n" + "\nエラーが発生しました。開発元にお知らせください" + "\n" + "\n" + strLog);
        }
        #endregion
    }
}
