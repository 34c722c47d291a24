/*
 * Runs maintenance on the SQL Server database behind LogDataDb: index defragmentation, encrypted
 * backup, restore, dropping the database, identity reseeding and a FILESTREAM insert trial. Each
 * method opens its own SqlConnection from a connection string built elsewhere in the class and
 * runs T-SQL assembled by string concatenation. Each method closes its connection in finally.
 * RestoreDB and DeleteDB both call KillUser on their open connection before the statement that
 * needs the database to themselves, so sessions on 'MD8' are ended first. Errors are caught inside
 * each public or private entry method, and all but IndexRebuildReorganize log them through
 * m_debug.
 */
using System;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Data;
using System.Threading;
using System.Collections;


//------------------------------------------------------------------------------
namespace AnalysisMD
{
    // *********************************************************
    // 内容：ログファイル管理クラス
    // 作成日：2008/07/28
    // *********************************************************
    public partial class LogDataDb : IDisposable
    {

        #region リビルド
        // *********************************************************
        // 内容：リビルドを実行する処理
        // 作成日：2015/12/5
        // *********************************************************
        public bool IndexRebuildReorganize(byte fillfactor,bool isrebuild)
        {

            // Created outside the try so that finally can test its state and close it even when
            // opening or any statement throws.
            SqlConnection sqlcon = new SqlConnection();
            try
            {
                sqlcon.ConnectionString = ConnectionSQLServer();
                sqlcon.Open();
                SqlCommand sqlcom;
                // Lists every index in the current database whose average fragmentation is at
                // least 10 percent, using the LIMITED scan mode. index_id > 0 drops heaps, which
                // have no index to alter. QUOTENAME brackets each name so it can be pasted
                // straight into ALTER INDEX.
                string strsql = @"SELECT QUOTENAME(S.name) AS SchemaName, QUOTENAME(O.name) AS ObjectName, QUOTENAME(I.name) AS IndexName, PS.avg_fragmentation_in_percent AS flag FROM sys.dm_db_index_physical_stats (DB_ID(), NULL, NULL, NULL, 'LIMITED') AS PS INNER JOIN sys.objects AS O ON PS.object_id = O.object_id INNER JOIN sys.schemas AS S ON O.schema_id = S.schema_id INNER JOIN sys.indexes AS I ON PS.object_id = I.object_id AND PS.index_id = I.index_id WHERE avg_fragmentation_in_percent >= 10.0 AND PS.index_id > 0";
                sqlcom = new SqlCommand(strsql, sqlcon);
                sqlcom.CommandTimeout = 3600;
                SqlDataReader datareader = sqlcom.ExecuteReader();
                // The four lists are parallel: entry i of each describes the same index.
                ArrayList schemaname = new ArrayList();
                ArrayList objectname = new ArrayList();
                ArrayList indexname = new ArrayList();
                ArrayList indexflag = new ArrayList();
                while (datareader.Read())
                {
                    schemaname.Add(datareader["SchemaName"].ToString());
                    objectname.Add(datareader["ObjectName"].ToString());
                    indexname.Add(datareader["IndexName"].ToString());
                    indexflag.Add(datareader["flag"].ToString());
                }
                // The reader must be closed before the loop, because the loop's ALTER commands run
                // on this same connection and cannot execute while a reader is open on it.
                datareader.Close();
                sqlcom.Dispose();
                for (int i = 0; i < objectname.Count; i++)
                {
                    //断片化した割合
                    float frag = Convert.ToSingle(indexflag[i]);
                    string sname = schemaname[i].ToString();
                    string oname = objectname[i].ToString();
                    string iname = indexname[i].ToString();
                    // With isrebuild false, every listed index is reorganized, whatever its
                    // fragmentation, and fillfactor is ignored.
                    if (isrebuild == false)
                    {
                        strsql = "ALTER INDEX " + iname + " ON " + sname + "." + oname + " REORGANIZE";
                    }
                    else
                    {
                        // For example, with fillfactor 80 and fragmentation 45.5 this gives "...
                        // REBUILD WITH(FILLFACTOR = 80)". Fragmentation 25 on the same table, or
                        // any other table, gives a plain REBUILD. oname still carries its
                        // brackets, but IndexOf still finds the substring inside them.
                        if ((oname.IndexOf("収録データ") > -1) && (frag >= 30))
                        {
                            //フィルファクタを設定
                            strsql ="ALTER INDEX " + iname + " ON " + sname + "." + oname + " REBUILD WITH(FILLFACTOR = " + fillfactor + ")";
                        }
                        else
                        {
                            strsql = "ALTER INDEX " + iname + " ON " + sname + "." + oname + " REBUILD";
                        }
                    }
                    sqlcom = new SqlCommand(strsql, sqlcon);
                    // Allows 21600 seconds (six hours) per index. Statements run one at a time, so
                    // a failure stops the loop and leaves the earlier indexes already processed.
                    sqlcom.CommandTimeout = 21600;
                    sqlcom.ExecuteNonQuery();
                    sqlcom.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Any error, even partway through the loop, turns the result into false without
                // logging it.
                return false;
            }
            finally
            {
                if (sqlcon.State == System.Data.ConnectionState.Open)
                {
                    sqlcon.Close();
                }
                // Runs in every outcome, after the connection is closed, including after the catch
                // has returned false.
                SqlServerCompressionLogFile();
            }
            return true;
        }
        #endregion


        #region データベースバックアップ
        // *********************************************************
        // 内容：バックアップを実行する処理
        // 作成日：2008/07/28
        // *********************************************************
        public bool BackupDB(string filepath,string savepath)
        {
            SqlCommand sqlcom = new SqlCommand();
            SqlConnection connect = new SqlConnection();
            clsCommonKey key = new AnalysisMD.clsCommonKey();
            bool iswork = false;
            try
            {

                connect.ConnectionString = ConnectionSQLServer();

                connect.Open();

                string database = string.Empty;
                string passward = string.Empty;

                database = SQLSERVERDATABASE;
                passward = LogDataDb.PasswardSQLServer;

                // The quotes in the path are doubled by EscapeSqlLiteral, while the database name
                // is inserted as is. WITH FORMAT starts a new media set at that path, overwriting
                // any earlier backup there.
                string strsql = "BACKUP DATABASE " + database + " TO DISK = '" + EscapeSqlLiteral(filepath) + "' WITH FORMAT,NAME = 'BackupMD8';";
                sqlcom = new SqlCommand(strsql, connect);
                sqlcom.CommandTimeout = 3600;
                SqlDataAdapter sqldata = new SqlDataAdapter(sqlcom);
                DataTable datatable = new DataTable();
                // Fill executes the BACKUP and waits for it to finish. The DataTable is not read
                // afterwards.
                sqldata.Fill(datatable);

                // Encryption only starts once Fill has returned, so it always works on a complete
                // backup file. The unencrypted file at filepath is left in place. The backup has
                // worked only when the encrypted file was written.
                iswork = key.EncryptFile(filepath, savepath, passward);
                sqldata.Dispose();
                sqlcom.Dispose();
            }
            catch (Exception ex)
            {
                // A failure while opening, backing up or encrypting all count as a failed backup.
                m_debug.DebugLog("BackupDB", ex);
                iswork = false;
            }
            finally
            {
                if (connect.State == System.Data.ConnectionState.Open)
                {
                    connect.Close();
                }
            }
            return iswork;
        }
        #endregion
        #region データベースリストア
        // *********************************************************
        // 内容：リストアを実行する処理
        // 作成日：2008/07/28
        // *********************************************************
        public bool RestoreDB(string filepath)
        {
            SqlCommand sqlcom = new SqlCommand();
            SqlConnection connect = new SqlConnection();
            try
            {
                //リストア時はマスターインストール状態で行う

                string connectstr = string.Empty;
                string database = string.Empty;
                database = SQLSERVERDATABASE;
                // Logs in as sa with the stored password directly to the instance, with no
                // database in the string, instead of going through ConnectionSQLServer. The 3600
                // on the next line is the timeout in seconds for opening.
                connectstr = @"User ID=sa" + ";Password=" + LogDataDb.PasswardSQLServer + ";Data Source=" + SQLSERVERINSTANCE;
                connect.ConnectionString = @"Persist Security Info=False;Connection Timeout=3600;" + connectstr;
                connect.Open();
                //インストールフォルダ取得
                string instance = SQLSERVERINSTANCE.Replace(@".\", "");
                string datapath = @"C:\Program Files\Microsoft SQL Server\MSSQL11." + instance + @"\MSSQL\DATA\";
                if (System.IO.Directory.Exists(datapath) == false)
                {
                    datapath = @"C:\Program Files\Microsoft SQL Server\MSSQL10." + instance + @"\MSSQL\DATA\";
                }
                string mdffilename = datapath + LogDataDb.SQLSERVERMDFFILENAME;
                string ldffilename = datapath + LogDataDb.SQLSERVERLOGFILENAME;
                // MOVE maps the logical files 'MD8Database' and 'MyDatabase_Log' in the backup
                // onto the mdf and ldf paths under datapath, so the backup must use those logical
                // names. WITH RECOVERY leaves the restored database online.
                string strsql = "RESTORE DATABASE " + database + " FROM DISK = " + "'" + EscapeSqlLiteral(filepath) + "'" + " WITH RECOVERY, MOVE " + "'" + "MD8Database" + "'" + " TO " + "'" + mdffilename + "'" + ", MOVE " + "'" + "MyDatabase_Log" + "'" + " TO " + "'" + ldffilename + "'";
                sqlcom = new SqlCommand(strsql, connect);
                sqlcom.CommandTimeout = 10000;
                SqlDataAdapter sqldata = new SqlDataAdapter(sqlcom);
                //既存接続をKILLする
                KillUser(connect);
                DataTable datatable = new DataTable();
                sqldata.Fill(datatable);
                sqldata.Dispose();
                sqlcom.Dispose();
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("RestoreDB", ex);
                return false;
            }
            finally
            {
                if (connect.State == System.Data.ConnectionState.Open)
                {
                    connect.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// SQL文字列リテラル用に単一引用符をエスケープする
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so the value stays inside a '...' literal, for example a'b
            // becomes a''b. A null value yields an empty string.
            return value == null ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// KILLユーザー
        /// </summary>
        private void KillUser(SqlConnection _conn)
        {
            SqlCommand cmn = new SqlCommand();
            SqlCommand cmn2 = new SqlCommand();

            // Lists the session id (spid) of every process using the database named 'MD8', read
            // from the sysprocesses and sysdatabases views. The name is fixed in this text.
            string sql = "SELECT spid FROM master..sysprocesses,master..sysdatabases WHERE master..sysprocesses.dbid = master..sysdatabases.dbid AND name = 'MD8';";
            cmn = new SqlCommand(sql, _conn);
            SqlDataAdapter da = new SqlDataAdapter(cmn);
            DataTable dt = new DataTable();
            da.Fill(dt);
            da.Dispose();
            cmn.Dispose();
            // Kills each session in turn. There is no catch here, so a failed KILL throws to the
            // caller's catch and stops its restore or drop.
            for (int i = 0; i <= dt.Rows.Count - 1; i++)
            {
                string strsql = "KILL " + dt.Rows[i][0];
                cmn2 = new SqlCommand(strsql, _conn);
                SqlDataAdapter daadapter = new SqlDataAdapter(cmn2);
                DataTable dttable = new DataTable();
                daadapter.Fill(dttable);
                daadapter.Dispose();
                cmn2.Dispose();
            }
        }
        #endregion
        #region ファイル保存テスト

        public void FileInsertSQLServer()
        {
            string strsql = string.Empty;
            SqlCommand cmd = new SqlCommand();
            SqlConnection sqlcon = new SqlConnection();

            sqlcon.ConnectionString = ConnectionSQLServer();
            try
            {
                sqlcon.Open();
                // インスート文を作成します。()
                strsql = "INSERT INTO dbo.収録データファイル VALUES (newid(), 'test', CAST ('' as varbinary(max)))";
                cmd = new SqlCommand(strsql, sqlcon);
                cmd.ExecuteNonQuery();
                cmd.CommandText = "SELECT Chart.PathName() FROM dbo.収録データファイル WHERE filename = test";
                object obj = cmd.ExecuteScalar();

                // A DBNull path raises an exception, which the catch below logs.
                if (obj != DBNull.Value)
                {
                    string path = (string)obj;
                }
                else
                {
                    throw new Exception("Chart.PathName() failed to read the path name  for the Chart column.");
                }

                // Get a transaction context(SQLServer 2005の機能が使われています) 
                SqlTransaction trans = sqlcon.BeginTransaction("mainTranaction");
                cmd.Transaction = trans;

                // Get the filestream transaction context(SQLServer 2008の機能が使われています)  
                cmd.CommandText = "SELECT GET_FILESTREAM_TRANSACTION_CONTEXT()";
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("FileInsertSQLServer", ex);
            }
            finally
            {
                cmd.Dispose();
                if (sqlcon.State == System.Data.ConnectionState.Open)
                {
                    sqlcon.Close();
                }
            }
        }
        #endregion
        /// <summary>
        /// データベース削除
        /// </summary>
        public void DeleteDB()
        {
            SqlCommand sqlcom = new SqlCommand();
            SqlConnection connect = new SqlConnection();
            try
            {
                // Connects through ConnectionInstance rather than ConnectionSQLServer, which the
                // other methods here use.
                connect.ConnectionString = ConnectionInstance();
                connect.Open();
                // Sessions on 'MD8' are ended first because DROP DATABASE fails while the database
                // is in use. The database dropped is m_DataBaseName.
                KillUser(connect);

                string strsql = "DROP DATABASE " + this.m_DataBaseName;
                sqlcom = new SqlCommand(strsql, connect);
                sqlcom.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the caller gets no sign that the drop failed.
                m_debug.DebugLog("DeleteDB", ex);
            }
            finally
            {
                if (connect.State == System.Data.ConnectionState.Open)
                {
                    connect.Close();
                }
            }
        }

        private void AutoNumReNumbered(string tablename)
        {
            SqlConnection sqlcnn = new SqlConnection();
            sqlcnn.ConnectionString = ConnectionSQLServer();
            try
            {
                //自動採番を0番に再度設定し直す。
                SqlCommand sqlcommand = new SqlCommand();
                string strSql = string.Empty;
                sqlcnn.Open();
                // The table name is inserted as is. RESEED with 0 sets the table's current
                // identity value to 0.
                strSql = "DBCC CHECKIDENT (" + tablename + ",RESEED ,0)";
                sqlcommand = new SqlCommand(strSql, sqlcnn);
                sqlcommand.ExecuteNonQuery();
                // Closes on the success path. The finally repeats the state check to cover the
                // error path.
                if (sqlcnn.State == System.Data.ConnectionState.Open)
                {
                    sqlcnn.Close();
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("AutoNumReNumbered", ex);
            }
            finally
            {
                if (sqlcnn.State == System.Data.ConnectionState.Open)
                {
                    sqlcnn.Close();
                }
            }
        }
    }
}
