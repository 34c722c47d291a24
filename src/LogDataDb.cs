/*
 * Keeps the program's log data in one of two stores: an Access .mdb file opened through Jet OLE
 * DB, or a SQL Server database named MD8 on the instance held in m_InstanceName. SQL Server
 * connection strings are joined from the private constants. ConnectionInstance reaches the server
 * with no database selected, while ConnectionSQLServer also selects MD8, and both set
 * m_DataBaseName, which later SQL text reads. The .mdb methods share the OleDbConnection that
 * ConnectionMDB hands to the table adapter. Most methods log or swallow exceptions and report
 * failure through a bool, an empty string, zero or -1 rather than throwing.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.Sql;
using System.IO;
using System.Windows.Forms;
using AnalysisMD.ds;
using AnalysisMD.ds.dsLogDataTableAdapters;
using ADOX;
using System.Security.Principal;

namespace AnalysisMD
{
    /// <summary>
    /// MD8_DATABASE 設計データ管理クラス
    /// </summary>
    public partial class LogDataDb : IDisposable
    {
        #region  Private 定数
        /// <summary>
        /// Appended as is after "Password=" for the sa login in both SQL Server connection
        /// builders, so its text becomes part of every SQL Server connection string.
        /// </summary>
        public const String PasswardSQLServer = "<SQL_SERVER_PASSWORD>";
        /// <summary>
        /// Used as the Jet database password in ConnectionMDB and as the new password that
        /// LogFileCheck applies to an existing .mdb file.
        /// </summary>
        public const String Passward = "<MDB_PASSWORD>";
        /// <summary>
        /// Combined with Extension to give the file name checked by LogFileCheck, LogFileSizeCheck
        /// and TableCheck. ConnectionMDB writes ".mdb" literally, so changing Extension alone would
        /// make the connection and the file checks point at different files.
        /// </summary>
        public const String DBNAME = "m8lg";
        public const String Extension = ".mdb";
        /// <summary>
        /// Ends with "Connection Timeout=" so the builders can append the timeout in seconds
        /// followed by a semicolon.
        /// </summary>
        private const string SQLSERVERSOURCE = "Persist Security Info=False;Connection Timeout=";
        /// <summary>
        /// ConnectionInstance appends the password right after this. The separator comes from the
        /// leading semicolon of SQLSERVERDATASOURCE.
        /// </summary>
        private const string SQLSERVERLOGIN = "User ID=sa;Password=";
        /// <summary>
        /// Starts with a semicolon so it can follow the password directly.
        /// </summary>
        private const string SQLSERVERDATASOURCE = ";Data Source=";
        /// <summary>
        /// The ".\" prefix addresses the MD8DATA instance on the local machine. The constructor
        /// copies this into m_InstanceName as the default target.
        /// </summary>
        private const string SQLSERVERINSTANCE = @".\MD8DATA";
        private const string SQLSERVERDATABASE = "MD8";
        /// <summary>
        /// Logical data-file name given as NAME in CREATE DATABASE and targeted by DBCC SHRINKFILE
        /// in SqlServerCompression. All three must stay the same.
        /// </summary>
        private const string SQLSERVERMDFNAME = "MD8Database";
        /// <summary>
        /// Logical log-file name. It must match the LOG ON NAME in CreateSqlDataBase for
        /// SqlServerCompressionLogFile to find the file.
        /// </summary>
        private const string SQLSERVERLOGNAME = "MyDatabase_Log";
        /// <summary>
        /// SqlDataBaseAttach and CreateSqlDataBase write these same file names as literals, not
        /// through these constants.
        /// </summary>
        private const string SQLSERVERMDFFILENAME = "MD8_Data.mdf";
        private const string SQLSERVERLOGFILENAME = "MD8_Data.ldf";
        #endregion

        #region Property
        private string m_filepath = string.Empty;
        /// <summary>
        /// プライマリファイルパス
        /// </summary>
        public string PrimaryFilePath
        {
            // Writes to m_primaryfilepath, which is declared further down, not to m_filepath
            // above.
            set
            {
                m_primaryfilepath = value;
            }
            get
            {
                return m_primaryfilepath;
            }
        }

        /// <summary>
        /// キャンセル実行するかどうか
        /// </summary>
        private bool m_iscancel = false;
        public bool IsCancel
        {
            get
            {
                return m_iscancel;
            }
            set
            {
                m_iscancel = value;
            }
        }

        /// <summary>
        /// ログファイルデータ
        /// </summary>
        private BufferData.LogData m_log = new BufferData.LogData();

        public BufferData.LogData Log
        {
            get
            {
                return m_log;
            }
            set
            {
                m_log = value;
            }
        }
        /// <summary>
        /// アプリケーション全体で使用する共通項目
        /// </summary>
        private GlobalData m_data = new GlobalData();

        public GlobalData Data
        {
            get
            {
                return m_data;
            }
            set
            {
                m_data = value;
            }
        }
        /// <summary>
        /// グラフデータ
        /// </summary>
        private GraphData m_graph = new GraphData();

        public GraphData Graph
        {
            get
            {
                return m_graph;
            }
            set
            {
                m_graph = value;
            }
        }

        private string m_primaryfilepath = string.Empty;

        /// <summary>
        /// MDBファイルが存在するかどうかチェック
        /// </summary>
        private bool m_isMDBExist = true;
        public bool IsMDBExist
        {
            get
            {
                return m_isMDBExist;
            }
            set
            {
                m_isMDBExist = value;
            }
        }
        /// <summary>
        /// Cleared by NewSqlServerDBCreate after the SQL tables are created.
        /// </summary>
        private bool m_isDBTableCreate = false;

        public bool IsDBTableCreate
        {
            set
            {
                m_isDBTableCreate = value;
            }
            get
            {
                return m_isDBTableCreate;
            }
        }

        private bool m_isUpdateStartStop = false;

        public bool IsUpdateStartStop
        {
            set
            {
                m_isUpdateStartStop = value;
            }
            get
            {
                return m_isUpdateStartStop;
            }
        }
        /// <summary>
        /// Holds the result of CreateSqlTable as recorded by NewSqlServerDBCreate.
        /// </summary>
        private bool m_isNewTable;
        /// <summary>
        /// テーブルが作成された
        /// </summary>
        public bool IsNewTable
        {
            set
            {
                m_isNewTable = value;
            }
            get
            {
                return m_isNewTable;
            }
        }

        /// <summary>
        /// DBの使用方法 1:DB 2;DB
        /// </summary>
        private int m_UseDb = 1;
        /// <summary>
        /// Defaults to 1. LogFileCheck decides whether to create an .mdb by testing UseDB on a new
        /// GlobalData, not this property or the Data property.
        /// </summary>
        public int UseDB
        {
            get
            {
                return m_UseDb;
            }
            set
            {
                m_UseDb = value;
            }
        }

        /// <summary>
        /// コネクションクラスを作成
        /// </summary>
        private OleDbConnection m_OleConn = new OleDbConnection();

        /// <summary>
        /// DataTableAdapterクラスを作成
        /// </summary>
        private 収録データTableAdapter m_ta収録データ = new 収録データTableAdapter();

        /// <summary>
        /// テーブルデータプロパティ
        /// </summary>
        public 収録データTableAdapter Ta収録データ
        {
            get
            {
                return m_ta収録データ;
            }
            set
            {
                m_ta収録データ = value;
            }
        }
        /// <summary>
        /// タイムアウト設定クラス
        /// </summary>
        private DBTimeOut m_dbtimeout = new DBTimeOut();

        /// <summary>
        /// DBタイムアウトセッティングプロパティ
        /// </summary>
        public DBTimeOut DBTimeOut
        {
            get
            {
                return m_dbtimeout;
            }
            set
            {
                this.m_dbtimeout = value;
            }
        }

        /// <summary>
        /// DBのインスタンス名
        /// </summary>
        private string m_InstanceName = string.Empty;

        /// <summary>
        /// DBのインスタンス名プロパティ
        /// </summary>
        public string InstanceName
        {
            get
            {
                return m_InstanceName;
            }
            // Both connection builders read this on every call, so setting it changes every
            // connection string built afterwards, including those in InstanceSearch's local check.
            set
            {
                this.m_InstanceName = value;
            }
        }


        #endregion

        clsAccessMdb m_db = new clsAccessMdb();

        /// <summary>
        /// デバッグログクラス
        /// </summary>
        clsDebugLog m_debug = new clsDebugLog();

        /// <summary>
        /// Empty until ConnectionInstance or ConnectionSQLServer runs. SqlServerDBCheck,
        /// SqlDataBaseDetach and CreateSqlDataBase call one of them before building SQL, so their
        /// statements name MD8.
        /// </summary>
        string m_DataBaseName = string.Empty;
        string m_strerror = string.Empty;

        #region LogDataDbクラスのコンストラクタ
        /// <summary>
        /// LogDataDbクラスのコンストラクタ
        /// </summary>
        public LogDataDb()
        {
            // Sets the default target to the local MD8DATA instance. Callers can redirect it
            // through InstanceName.
            m_InstanceName = SQLSERVERINSTANCE;
        }
        #endregion

        #region IDisposable メンバ

        /// <summary>
        /// Disposeメソド
        /// </summary>
        public void Dispose()
        {
        }
        #endregion

        #region インスタンス名を取得
        /// <summary>
        /// Lists reachable MD8DATA instances as "machine\instance" strings. A local instance that
        /// accepts a 5-second sa connection comes first, then MD8DATA instances on other machines
        /// found by network enumeration. An empty array means neither search found anything.
        /// </summary>
        public String[] InstanceSearch()
        {
            ArrayList array = new ArrayList();
            // Tests m_InstanceName, not necessarily the local machine. The entry added, however,
            // is always the local machine name with \MD8DATA.
            bool bft = SqlServerInstanceCheck();
            if (bft)
            {
                array.Add(Environment.MachineName + @"\MD8DATA");
            }

            //↓の方法はDBタイムアウトが効かないが、以下の方法を使えば高速での検索が使える
            SqlDataSourceEnumerator instances = SqlDataSourceEnumerator.Instance;
            // The returned table's first two columns are ServerName and InstanceName, which the
            // loop reads by index.
            DataTable datatable = instances.GetDataSources();
            // InstanceName = MD8DATA のみを検索
            DataRow[] drms = datatable.Select("InstanceName = 'MD8DATA'");
            for (int i = 0; i < drms.Length; i++)
            {
                string machinename = drms[i][0].ToString();
                // Skips entries for this machine so the local instance is not listed twice. If the
                // local check failed, the local instance is left out altogether. For example, on
                // PC1 with PC2 also advertising MD8DATA, the result is ["PC1\MD8DATA",
                // "PC2\MD8DATA"].
                if (machinename != Environment.MachineName)
                {
                    array.Add(machinename + @"\" + drms[i][1].ToString());
                }
            }
            // Converts the untyped ArrayList to string[]. This works because only strings are
            // added.
            return (string[])array.ToArray(typeof(string));
        }

        private string ConnectionInstance()
        {
            // Uses a one-hour connect timeout for the administrative calls that don't pass their
            // own value.
            return ConnectionInstance(3600);

        }

        /// <summary>
        /// Builds a server-level connection string with no database selected. With timeout 5 and
        /// the default instance it reads "Persist Security Info=False;Connection Timeout=5;User
        /// ID=sa;Password=" followed by PasswardSQLServer and ";Data Source=.\MD8DATA".
        /// </summary>
        private string ConnectionInstance(int timeout)
        {
            string ConnectionString = string.Empty;
            string Connectuid = string.Empty;
            string DataSource = string.Empty;
            Connectuid = SQLSERVERLOGIN + PasswardSQLServer;
            // This side effect is what lets SQL built later name the MD8 database.
            m_DataBaseName = SQLSERVERDATABASE;
            DataSource = SQLSERVERDATASOURCE + m_InstanceName;
            ConnectionString = SQLSERVERSOURCE + timeout.ToString() + ";" + Connectuid + DataSource;

            return ConnectionString;
        }

        private string ConnectionSQLServer()
        {
            // Uses a 300-second connect timeout for queries against the MD8 database.
            return ConnectionSQLServer(300);
        }

        private string ConnectionSQLServer(int timeout)
        {
            string ConnectionString = string.Empty;
            string Connectuid = string.Empty;
            string DataSource = string.Empty;
            Connectuid = "User ID=sa;Password=" + PasswardSQLServer + ";";
            m_DataBaseName = SQLSERVERDATABASE;
            DataSource = SQLSERVERDATASOURCE + m_InstanceName;
            // Same as ConnectionInstance but ends with ";Database = MD8". Queries on this
            // connection, such as sp_spaceused and SHRINKFILE, therefore run inside MD8.
            ConnectionString = SQLSERVERSOURCE + timeout.ToString() + ";" + Connectuid + DataSource + ";Database = " + m_DataBaseName;
            return ConnectionString;
        }
        #endregion

        #region データベースに接続

        /// <summary>
        /// MDBファイルのパスを取得し、コネクションを実行
        /// </summary>
        public void ConnectionMDB()
        {
            // The .mdb location comes from PCData.DEFAULT_SETTINGPATH, not from the dirpath that
            // LogFileCheck and TableCheck take. The two agree only when callers pass that same
            // folder.
            PCData pca = new PCData();
            string str = string.Empty;
            str = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + pca.DEFAULT_SETTINGPATH + "\\" + DBNAME + ".mdb";
            str += ";Jet OLEDB:Database Password=" + Passward;
            str += ";Mode=16;";
            m_OleConn.ConnectionString = str;
            // Only assigns the connection string and hands the connection to the adapter; nothing
            // is opened here. TableCheck later opens this same connection through the adapter.
            m_ta収録データ.Connection = m_OleConn;
        }
        #endregion

        #region ログファイルをチェック
        /// <summary>
        /// ログファイルが存在するかチェックし、なければ新規に作成
        /// </summary>
        /// <param name="dirpath">MDBファイルがあるフォルダのパス</param>
        /// <param name="ispassward">パスワードをかけるかどうか</param>
        /// <returns></returns>
        public bool LogFileCheck(string dirpath, bool ispassward)
        {
            // This runs outside the try block, so a missing or unreadable dirpath throws to the
            // caller instead of being logged.
            string[] files = Directory.GetFiles(dirpath, DBNAME + Extension, SearchOption.TopDirectoryOnly);
            bool bft = false;

            try
            {
                string path = dirpath + @"\" + DBNAME + Extension;

                //見つからなかったときは、新規にファイルを作成する
                if (files.Length == 0)
                {
                    // A new GlobalData is read here, so the decision rests on that object's UseDB
                    // value rather than this instance's settings.
                    GlobalData gd = new GlobalData();
                    if (gd.UseDB == 1)
                    {
                        // When UseDB is not 1, no file is created, but the method still returns
                        // false and still makes the backup folder.
                        NewMdbFileCreate(path, ispassward);
                    }
                    // False means the file did not exist before this call, even when
                    // NewMdbFileCreate has just created it.
                    bft = false;
                }
                else
                {
                    //存在するとき、パスワードを確認し違うときはパスワードを変更する
                    ChangedPassward(path, "<OLD_MDB_PASSWORD>", Passward);
                    // True means the file already existed and its password has been brought to
                    // Passward.
                    bft = true;
                }

                //またバックアップフォルダが存在しないときバックアップフォルダを作成する
                if (!Directory.Exists(dirpath + @"\backup"))
                {
                    // Created in both branches, beside the .mdb file.
                    Directory.CreateDirectory(dirpath + @"\backup");
                }
            }
            catch (Exception exc)
            {
                // An exception leaves bft at its last value. A failed creation returns false,
                // while an existing file whose backup folder could not be made still returns true.
                m_debug.DebugLog("LogFileCheck", exc);
            }
            return bft;
        }
        #endregion

        #region データベースファイルの容量をチェック
        /// <summary>
        /// ログファイルのサイズが、指定した上限を超えているかどうかチェック
        /// </summary>
        /// <param name="dirpath">MDBファイルパス</param>
        public bool LogFileSizeCheck(string dirpath, int index)
        {
            // FileInfo.Length below throws if this file is missing, and nothing here catches it.
            string filename = dirpath + @"\" + DBNAME + Extension;
            FileInfo info = new FileInfo(filename);
            long flen = info.Length;

            long maxsize = 0;
            // Maps index to a byte limit: 1 is 800 MiB, 2 is 1 GiB, 3 is 2 GiB. For example, a 900
            // MiB file (943,718,400 bytes) with index 1 reaches 838,860,800 and returns false.
            switch (index)
            {
                case 1:         // 800MB
                    maxsize = 838860800;
                    break;
                case 2:         // 1GB
                    maxsize = 1073741824;
                    break;
                case 3:         // 2GB
                    maxsize = 2147483648;
                    break;
                default:
                    // Any other index leaves the limit at 0, so every file, even an empty one,
                    // reports as over the limit.
                    maxsize = 0;
                    break;
            }

            //アクセスのログファイル容量が、上限を超えた場合はfalseを返す
            if (flen >= maxsize)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region テーブルを確認
        /// <summary>
        /// テーブルが存在するか確認し、なければデータベースに作成する
        /// </summary>
        /// <param name="dirpath"></param>
        public bool TableCheck(string dirpath)
        {
            // Relies on ConnectionMDB having set this adapter's connection to the m8lg.mdb
            // connection string.
            OleDbConnection con = m_ta収録データ.Connection;
            try
            {
                con.Open();
                // The fourth restriction is TABLE_TYPE. "TABLE" limits the rows to user tables and
                // leaves out views and system tables.
                DataTable dt = con.GetSchema("Tables", new string[] { null, null, null, "TABLE" });
                foreach (DataRow dr in dt.Rows)
                {
                    // Only the 送信器一覧 table is checked. Returning from inside try still runs
                    // finally, so the connection is closed.
                    if (dr["TABLE_NAME"].ToString() == "送信器一覧")
                    {
                        return true;
                    }
                }
            }
            catch (Exception exc)
            {
                // A failure to open or read the schema is only written to the console. Control
                // then falls through and attempts table creation as if the table were missing.
                System.Console.WriteLine(exc.Message);
            }
            finally
            {
                //データベースを閉じます
                if (con.State == ConnectionState.Open)
                {
                    con.Close();
                }
            }

            //テーブルが存在しない場合は作成する
            string fname = dirpath + @"\" + DBNAME + Extension;

            // Reached when the table was not found or the schema query failed. The path is built
            // from dirpath, not from the connection string.
            CreateTableTransmitter(fname, true);

            // False means the table had to be created, or creation was attempted.
            return false;
        }
        #endregion

        #region SQL Serverバージョン
        /// <summary>
        /// SQL Serverのバージョンを取得
        /// </summary>
        /// <returns></returns>
        public string SQLServerVersion()
        {
            // Stays empty when the connection fails or the version text names neither 2012 nor
            // 2008.
            string sqlversion = string.Empty;
            SqlConnection Cn = new SqlConnection();
            try
            {
                //接続文字列を構築
                Cn.ConnectionString = ConnectionSQLServer();

                //MSSQLServerに接続を開く
                Cn.Open();

                //SQL文を実行するSqlCommandオブジェクトを作成
                string com = "SELECT @@VERSION";
                SqlCommand Cmd = new SqlCommand(com, Cn);
                //レコードを取得
                SqlDataReader Dr = Cmd.ExecuteReader();

                string return_version = string.Empty;
                if (Dr.Read())
                {
                    return_version = Dr[0].ToString();
                }

                // Matches on substrings of the @@VERSION text, checking 2012 before 2008. Within
                // each, Express edition text picks the Express label.
                if (return_version.Contains("SQL Server 2012"))
                {
                    if (return_version.Contains("Express"))
                    {
                        sqlversion = "SQL Server 2012 Express";
                    }
                    else
                    {
                        sqlversion = "SQL Server 2012";
                    }
                }
                else if (return_version.Contains("SQL Server 2008"))
                {
                    if (return_version.Contains("Express"))
                    {
                        sqlversion = "SQL Server 2008 Express";
                    }
                    else
                    {
                        sqlversion = "SQL Server 2008";
                    }
                }
            }
            catch (Exception exc)
            {
                System.Console.WriteLine(exc.Message);
            }
            finally
            {
                //データベースを閉じます
                if (Cn.State == ConnectionState.Open)
                {
                    Cn.Close();
                }
            }
            return sqlversion;
        }
        #endregion

        #region SQL Serverのインスタンスの確認

        /// <summary>
        /// インスタンスが作成されているかどうか確認
        /// </summary>
        /// <returns></returns>
        public bool SqlServerInstanceCheck()
        {
            // A 5-second timeout makes an unreachable instance fail fast. InstanceSearch calls
            // this before the slower network enumeration.
            SqlConnection Cn = new SqlConnection();
            Cn.ConnectionString = ConnectionInstance(5);

            try
            {
                //MSSQLServerに接続を開く
                Cn.Open();
            }
            catch (Exception)
            {
                // Any exception, whether from a bad password, a missing instance or a timeout,
                // gives false. The finally block still runs.
                return false;
            }
            finally
            {
                //データベースを閉じます
                if (Cn.State == ConnectionState.Open)
                {
                    Cn.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Same probe as SqlServerInstanceCheck, but it returns the exception message for display.
        /// An empty string means the connection opened.
        /// </summary>
        public string SqlServerInstanceCheckString()
        {
            SqlConnection Cn = new SqlConnection();
            Cn.ConnectionString = ConnectionInstance(5);

            try
            {
                //MSSQLServerに接続を開く
                Cn.Open();
            }
            catch (Exception exc)
            {
                return exc.Message;
            }
            finally
            {
                //データベースを閉じます
                if (Cn.State == ConnectionState.Open)
                {
                    Cn.Close();
                }
                // Disposes the connection after closing it; SqlServerInstanceCheck only closes.
                Cn.Dispose();
            }
            return string.Empty;
        }

        #endregion

        #region SQL Serverデータベースを確認し作成
        /// <summary>
        /// データベースが存在するか確認し、なければアタッチする
        /// </summary>
        public bool SqlServerDBCreateCheck()
        {
            // This connection is never opened. The work happens in SqlServerDBCheck and
            // SqlDataBaseAttach, which open their own connections.
            SqlConnection Cn = new SqlConnection();
            Cn.ConnectionString = ConnectionInstance(5);

            bool bft = false;

            try
            {
                //データベースの存在を確認し、データベースがなければ、追加。
                bft = SqlServerDBCheck();
                // Checks for an existing database first, so files are only attached when MD8 is
                // not already registered on the instance.
                if (bft) return true;   //データベースが存在する
                //なければ、アタッチする
                bft = SqlDataBaseAttach();
                if (bft) return true;   //アタッチできた

            }
            catch (Exception)
            {
            }
            finally
            {
                //データベースを閉じます
                if (Cn.State == ConnectionState.Open)
                {
                    Cn.Close();
                }
            }
            return false;
        }

        /// <summary>
        /// SQLServerの追加されているUserプログラムを削除する
        /// </summary>
        /// <returns></returns>
        public bool SqlDeleteUsers()
        {
            // Uses the one-hour server-level connection, since no database is needed to drop a
            // login.
            SqlConnection Cn = new SqlConnection();
            Cn.ConnectionString = ConnectionInstance();

            try
            {
                //MSSQLServerに接続を開く
                Cn.Open();
                // Removes the server login for the Windows BUILTIN\Users group. Returns false if
                // the login does not exist or sa cannot drop it.
                string com = "DROP LOGIN [BUILTIN\\Users]";
                SqlCommand Cmd = new SqlCommand(com, Cn);
                Cmd.ExecuteNonQuery();
                Cmd.Dispose();
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                //データベースを閉じます
                if (Cn.State == ConnectionState.Open)
                {
                    Cn.Close();
                }
            }
            return true;
        }


        /// <summary>
        /// インスタンスのアロケートメモリを制限
        /// </summary>
        /// <param name="memory"></param>
        public bool SqlMemoryLimit(int memory)
        {
            // sp_configure only exposes 'max server memory' while 'show advanced options' is 1.
            // The three statements therefore enable it, set the cap and turn it off again, in that
            // order.
            try
            {
                string strSQL = string.Empty;
                using (SqlConnection pConnect = new SqlConnection())
                {
                    pConnect.ConnectionString = ConnectionInstance();
                    pConnect.Open();
                    strSQL = "EXEC sp_configure 'show advanced options', '1' RECONFIGURE WITH OVERRIDE";
                    SqlCommand pCommand = new SqlCommand(strSQL, pConnect);
                    pCommand.ExecuteNonQuery();
                    // The value is a whole number of megabytes. For example, memory 512 caps the
                    // instance's buffer memory at 512 MB.
                    strSQL = "EXEC sp_configure 'max server memory', '" + memory + "' RECONFIGURE WITH OVERRIDE";
                    pCommand = new SqlCommand(strSQL, pConnect);
                    pCommand.ExecuteNonQuery();
                    strSQL = "EXEC sp_configure 'show advanced options', '0' RECONFIGURE WITH OVERRIDE";
                    pCommand = new SqlCommand(strSQL, pConnect);
                    pCommand.ExecuteNonQuery();
                    pCommand.Dispose();
                    pConnect.Close();
                }
            }
            catch (Exception exc)
            {
                m_debug.DebugLog("SqlMemoryLimit", exc);
                // False means one of the three statements, or the connection, failed. Steps that
                // already ran stay applied.
                return false;
            }
            return true;
        }

        /// <summary>
        /// ログテーブルの行数を取得
        /// </summary>
        /// <returns></returns>
        public long SqlServerLogTableRows()
        {
            // Stays 0 when the query fails or returns no row for 収録データ.
            long rval = 0;

            try
            {
                string strSQL = string.Empty;
                using (SqlConnection pConnect = new SqlConnection())
                {
                    pConnect.ConnectionString = ConnectionSQLServer();
                    pConnect.Open();
                    string recordTableName = string.Empty;
                    recordTableName = "収録データ";
                    // sys.partitions can return several rows for one table, one per index or
                    // partition. The loop keeps the last non-null rows value rather than adding
                    // them up.
                    strSQL = "select object_name(object_id) as テーブル名, rows from sys.partitions where object_name(object_id) = '" + recordTableName + "' order by object_name(object_id)";
                    SqlCommand pCommand = new SqlCommand(strSQL, pConnect);
                    // Limits the query itself to 30 seconds, separate from the 300-second connect
                    // timeout.
                    pCommand.CommandTimeout = 30;
                    SqlDataReader dr = pCommand.ExecuteReader();

                    while (dr.Read())
                    {
                        if (dr["rows"] != System.DBNull.Value)
                        {
                            rval = Convert.ToInt64(dr["rows"]);
                        }
                    }
                    pCommand.Dispose();
                    pConnect.Close();
                }
            }
            catch (Exception exc)
            {
                m_debug.DebugLog("SqlServerLogTableRows", exc);
            }

            return rval;
        }

        /// <summary>
        /// Shrinks the MD8 data file down to the space currently in use. The used size comes from
        /// SqlGetDBSize, and errors are logged rather than thrown.
        /// </summary>
        public void SqlServerCompression()
        {
            try
            {
                string strSQL = string.Empty;
                using (SqlConnection pConnect = new SqlConnection())
                {
                    // The connect timeout comes from the DBTimeOut settings rather than the
                    // 300-second default.
                    pConnect.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbLogExtractionTimeOut);
                    pConnect.Open();
                    //圧縮するデータベース名を指定
                    string RecordFileName = SQLSERVERMDFNAME;
                    //データベースの使用サイズを取得（小数点は切り捨てで計算している)し、そのサイズまで圧縮する
                    clsCulc clsCalc = new clsCulc();
                    // Rounds the used megabytes down to an integer target. For example, 123.7 MB
                    // used gives "DBCC SHRINKFILE (MD8Database, 123)".
                    int ifreenum = Convert.ToInt32(clsCalc.ToRoundDown(this.SqlGetDBSize(), 0));
                    strSQL = "DBCC SHRINKFILE (" + RecordFileName + ", " + ifreenum + ")";
                    SqlCommand pCommand = new SqlCommand(strSQL, pConnect);
                    // One hour, because moving pages during a shrink can take far longer than the
                    // default command timeout.
                    pCommand.CommandTimeout = 3600;
                    pCommand.ExecuteNonQuery();
                    pCommand.Dispose();
                    pConnect.Close();

                }
            }
            catch (Exception exc)
            {
                m_debug.DebugLog("SqlServerCompression", exc);
            }
        }

        /// <summary>
        /// Shrinks the MD8 transaction log file. Any exception is swallowed, so callers get no sign
        /// of failure.
        /// </summary>
        public void SqlServerCompressionLogFile()
        {
            try
            {
                string strSQL = string.Empty;
                using (SqlConnection pConnect = new SqlConnection())
                {
                    pConnect.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbLogExtractionTimeOut);
                    pConnect.Open();
                    //圧縮するデータベース名を指定
                    string RecordFileName = string.Empty;
                    RecordFileName = SQLSERVERLOGNAME;
                    // TRUNCATEONLY releases only the free space at the end of the file and does
                    // not move pages.
                    strSQL = "DBCC SHRINKFILE (" + RecordFileName + ", 0, TRUNCATEONLY)";
                    SqlCommand pCommand = new SqlCommand(strSQL, pConnect);
                    pCommand.CommandTimeout = 3600;
                    pCommand.ExecuteNonQuery();
                    pCommand.Dispose();
                    pConnect.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// SQL DBのデータサイズを取得
        /// </summary>
        /// <returns>使用しているサイズを返す</returns>
        public float SqlGetDBSize()
        {
            // Calls the overload with a throwaway total and returns only the used megabytes, or -1
            // on error.
            float ffree = 0;
            return SqlGetDBSize(ref ffree);
        }

        /// <summary>
        /// SQL DBのデータサイズ、全体サイズを取得
        /// </summary>
        /// <param name="_totalsize"></param>
        /// <returns></returns>
        public float SqlGetDBSize(ref float _totalsize)
        {
            // Used megabytes equal total minus unallocated. Both come from the same sp_spaceused
            // row.
            float fuse = 0;
            float ffree = 0;
            try
            {

                string strSQL = string.Empty;
                using (SqlConnection pConnect = new SqlConnection())
                {
                    pConnect.ConnectionString = ConnectionSQLServer();
                    pConnect.Open();
                    strSQL = "exec sp_spaceused";
                    SqlCommand pCommand = new SqlCommand(strSQL, pConnect);
                    // sp_spaceused with no arguments returns the database totals first. This
                    // reader only reads that first result set.
                    SqlDataReader dr = pCommand.ExecuteReader();
                    while (dr.Read())
                    {
                        string datafree;
                        if (dr["unallocated space"] != System.DBNull.Value)
                        {
                            datafree = dr["unallocated space"].ToString();
                            // Values come back as text like "20.00 MB". Removing "MB" leaves a
                            // number with a trailing space, which Convert.ToSingle parses with the
                            // current culture.
                            ffree = Convert.ToSingle(datafree.Replace("MB", ""));
                        }
                        if (dr["database_size"] != System.DBNull.Value)
                        {
                            string datasize;
                            datasize = dr["database_size"].ToString();
                            // For example, database_size "20.00 MB" and unallocated space "5.25
                            // MB" give _totalsize 20 and a return value of 14.75. If database_size
                            // is null, _totalsize keeps the caller's value and the used size stays
                            // 0.
                            _totalsize = Convert.ToSingle(datasize.Replace("MB", ""));
                            fuse = _totalsize - ffree;
                        }
                    }
                    pCommand.Dispose();
                    pConnect.Close();
                }
            }
            catch (Exception exc)
            {
                m_debug.DebugLog("SqlGetDBSize", exc);
                // -1 marks failure. _totalsize may already have been overwritten before the
                // exception.
                return -1;
            }
            return fuse;
        }

        public bool SqlServerDBCheck()
        {
            SqlConnection Cn = new SqlConnection();
            //SQL文を保有するString型の変数
            string strSQL;
            //接続文字列を構築
            string ConnectionString = string.Empty;
            // Calling ConnectionInstance here also sets m_DataBaseName, so the query below
            // searches for MD8 even on a fresh instance.
            Cn.ConnectionString = ConnectionInstance();

            try
            {
                //MSSQLServerに接続を開く
                Cn.Open();

                //データーベースの存在チェック
                strSQL = "select * from sysdatabases where name = '" + m_DataBaseName + "'";

                //SQL文を実行するSqlCommandオブジェクトを作成
                SqlCommand checkcmd = new SqlCommand(strSQL, Cn);
                //レコードを取得
                SqlDataReader checkDr = checkcmd.ExecuteReader();
                checkcmd.Dispose();

                // Any returned row means a sysdatabases entry named MD8 exists. Returning inside
                // try still passes through finally, which closes the connection.
                if (checkDr.Read())
                {
                    //データベースが存在する
                    return true;
                }
            }
            catch (Exception exc)
            {
                // Errors are logged and end in false, which SqlServerDBCreateCheck and
                // CreateSqlDataBase treat the same as "database absent".
                m_debug.DebugLog("SqlServerDBCheck", exc);
            }
            finally
            {
                //データベースを閉じます
                if (Cn.State == ConnectionState.Open)
                {
                    Cn.Close();
                }
            }
            return false;
        }

        /// <summary>
        /// Attaches existing MD8_Data files by opening a connection with AttachDbFilename. Returns
        /// false if opening throws.
        /// </summary>
        private bool SqlDataBaseAttach()
        {
            try
            {
                //MDFのパス名
                string MDFName = string.Empty;
                //LDFのパス名
                string LDFName = string.Empty;
                //ルートパス
                string RootPath = System.IO.Path.GetPathRoot(Environment.SystemDirectory + Path.DirectorySeparatorChar);
                //DataPath
                string DataPath = string.Empty;
                // Probes instance data folders in order, and the first existing folder supplies
                // both file paths. If none exists, MDFName stays empty when building the
                // connection string.
                for (int index = 0; index < 3; index++)
                {
                    switch (index)
                    {
                        case 0:
                            DataPath = RootPath + @"Program Files\Microsoft SQL Server\MSSQL10.MD8DATA\MSSQL\DATA";
                            break;
                        case 1:
                            DataPath = RootPath + @"Program Files\Microsoft SQL Server\MSSQL10_50.MD8DATA\MSSQL\DATA";
                            break;
                        case 2:
                            DataPath = RootPath + @"Program Files\Microsoft SQL Server\MSSQL11.MD8DATA\MSSQL\DATA";
                            break;
                        case 3:
                            DataPath = RootPath + @"DATA";
                            Directory.CreateDirectory(DataPath);
                            break;
                    }

                    if (Directory.Exists(DataPath))
                    {
                        MDFName = DataPath + @"\MD8_Data.mdf";
                        LDFName = DataPath + @"\MD8_Data.ldf";
                        break;
                    }
                }
                //接続文字列を構築
                using (SqlConnection pConnect = new SqlConnection())
                {
                    // AttachDbFilename together with Database makes the server attach the file
                    // under the name MD8 when the connection opens. Pooling=False keeps this
                    // one-off connection out of the pool.
                    pConnect.ConnectionString = ConnectionInstance() + ";AttachDbFilename=" + MDFName + ";Database=" + m_DataBaseName + ";Pooling=False";
                    pConnect.Open();
                    // Opening is the whole attach step; once attached, the database stays
                    // registered after the close.
                    pConnect.Close();
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private bool SqlDataBaseDetach()
        {
            try
            {
                string strSQL = string.Empty;
                using (SqlConnection pConnect = new SqlConnection())
                {
                    pConnect.ConnectionString = ConnectionInstance();
                    pConnect.Open();

                    // m_DataBaseName was set by the ConnectionInstance call above, so the
                    // statement detaches MD8. The second argument is passed to sp_detach_db as the
                    // string 'true'.
                    strSQL = "EXEC sp_detach_db " + m_DataBaseName + ", 'true'";
                    SqlCommand pCommand = new SqlCommand(strSQL, pConnect);
                    pCommand.ExecuteNonQuery();
                    pCommand.Dispose();
                    pConnect.Close();
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        #endregion


        #region テーブルを新規に作成
        /// <summary>
        /// 新規のSQLテーブルを作成
        /// </summary>
        public void NewSqlServerDBCreate()
        {
            // Records whether CreateSqlTable reported creating tables and clears the
            // pending-create flag.
            m_isNewTable = CreateSqlTable();
            m_isDBTableCreate = false;
        }
        #endregion

        #region SQLサーバーにデータベースを作成する
        /// <summary>
        /// Creates the MD8 database when SqlServerDBCheck finds none. Its files go in the first
        /// existing instance data folder, with sizes set by the rules below. Failures are logged
        /// and not reported to the caller.
        /// </summary>
        public void CreateSqlDataBase()
        {
            //SQL文を保有するString型の変数
            String SQL = string.Empty;
            //SqlConnectionオブジェクトを作成
            SqlConnection Cn = new SqlConnection();

            //接続文字列を構築
            string ConnectionString = string.Empty;

            bool bft = false;
            // Besides checking for MD8, this call sets m_DataBaseName, which the CREATE DATABASE
            // text below uses.
            bft = SqlServerDBCheck();
            if (bft)
            {
                return;
            }

            //DBファイルの場所を指定する
            //mdfファイルのフルパスを指定する
            string MDFName = "C:\\Program Filesa\\Microsoft SQL Server\\MSSQL10.MD8DATA\\MSSQL\\DATA\\MD8_Data.mdf";
            //ldfファイルのフルパスを指定する
            string LDFName = "C:\\Program Files\\Microsoft SQL Server\\MSSQL10.MD8DATA\\MSSQL\\DATA\\MD8_Data.ldf";

            // Path of the instance's model.mdf, used below to size the new primary file.
            string sourcefile = string.Empty;

            //SQL文を実行するSqlCommandオブジェクトを作成
            SqlCommand cmd;

            //ルートパス
            string RootPath = System.IO.Path.GetPathRoot(Environment.SystemDirectory + Path.DirectorySeparatorChar);
            //DataPath
            string DataPath = string.Empty;
            // Tries the instance data folders in order. The last case creates a DATA folder at the
            // system drive root, so the loop ends with a folder unless creating it throws. That
            // exception is outside the try and reaches the caller.
            for (int index = 0; index < 4; index++)
            {
                switch (index)
                {
                    case 0:
                        DataPath = RootPath + @"Program Files\Microsoft SQL Server\MSSQL10.MD8DATA\MSSQL\DATA";
                        break;
                    case 1:
                        DataPath = RootPath + @"Program Files\Microsoft SQL Server\MSSQL10_50.MD8DATA\MSSQL\DATA";
                        break;
                    case 2:
                        DataPath = RootPath + @"Program Files\Microsoft SQL Server\MSSQL11.MD8DATA\MSSQL\DATA";
                        break;
                    case 3:
                        DataPath = RootPath + @"DATA";
                        Directory.CreateDirectory(DataPath);
                        break;
                }

                if (Directory.Exists(DataPath))
                {
                    MDFName = DataPath + @"\MD8_Data.mdf";
                    LDFName = DataPath + @"\MD8_Data.ldf";
                    sourcefile = DataPath + @"\model.mdf";
                    break;
                }
            }

            try
            {
                //データーベースファイルを作成するSQL文を作成
                String TotalSize = "6";
                // The primary file must be at least as large as the model database. For example, a
                // model.mdf of 8,388,608 bytes exceeds 6,291,456 and gives SIZE = 8MB, while
                // 7,000,000 bytes rounds up to 7. A missing or smaller model keeps 6.
                if (File.Exists(sourcefile))
                {
                    FileInfo finfo = new FileInfo(sourcefile);
                    long sourcesize = finfo.Length;
                    if (sourcesize > 6291456)
                    {
                        int isize = Convert.ToInt32(Math.Ceiling((double)sourcesize / 1024 / 1024));
                        TotalSize = isize.ToString();
                    }
                }
                //接続文字列を設定
                Cn.ConnectionString = ConnectionInstance();

                // The logical names here must match SQLSERVERMDFNAME and SQLSERVERLOGNAME, because
                // the shrink methods address the files by those names.
                SQL = "CREATE DATABASE " + m_DataBaseName + " ON PRIMARY (NAME = MD8Database, FILENAME = '" + MDFName + "', SIZE = " + TotalSize + "MB, FILEGROWTH = 1MB) LOG ON (NAME = MyDatabase_Log, FILENAME = '" + LDFName + "', SIZE = 1MB, MAXSIZE = 2097152MB, FILEGROWTH = 10%)";


                Cn.Open();

                cmd = new SqlCommand(SQL, Cn);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                // The caller cannot tell that creation failed except by calling SqlServerDBCheck
                // again.
                m_debug.DebugLog("CreateSqlDataBase", ex);
            }
            finally
            {
                // Closes only if Open succeeded; when Open threw, the connection never reached the
                // Open state.
                if (Cn.State == ConnectionState.Open)
                {
                    Cn.Close();
                }
            }
        }
        #endregion
    }
}
