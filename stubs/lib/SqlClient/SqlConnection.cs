// SQL Server の代用品（スタンドイン）：System.Data.SqlClient.SqlConnection / SqlTransaction / SqlException の代わり。
// 接続文字列の Data Source（サーバー名\インスタンス名）と Database から SqlServerHome が示す
// SQLite ファイルを Mono.Data.Sqlite で開く。Database の指定がない（master）接続は
// ユーザーテーブルを持たないインメモリの SQLite で、サーバー向けの文（CREATE DATABASE など）を受ける。
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    #region SqlConnection
    /// <summary>
    /// SQL Server への接続（代用品）
    /// </summary>
    public sealed class SqlConnection : DbConnection
    {
        private string m_connectionString = string.Empty;
        private string m_dataSource = string.Empty;
        private string m_database = string.Empty;
        private int m_timeout = 15;
        private ConnectionState m_state = ConnectionState.Closed;
        private SqliteConnection m_sqlite;
        private string m_instanceFolder;
        private string m_databaseFile;
        private SqlDataReader m_openReader;

        public SqlConnection()
        {
        }

        public SqlConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        #region 接続文字列
        public override string ConnectionString
        {
            get { return m_connectionString; }
            // Setting this while the connection is open is allowed here and only takes effect on
            // the next Open; the real SqlConnection throws InvalidOperationException in that
            // state.
            set
            {
                m_connectionString = value ?? string.Empty;
                m_dataSource = string.Empty;
                m_database = string.Empty;
                m_timeout = 15;
                // "キー = 値" を ; で区切った形。空の区切り（;;）やキー前後の空白は読み飛ばす
                foreach (string part in m_connectionString.Split(';'))
                {
                    int eq = part.IndexOf('=');
                    if (eq < 0)
                    {
                        continue;
                    }
                    string key = part.Substring(0, eq).Trim().ToLowerInvariant();
                    string val = part.Substring(eq + 1).Trim();
                    // Unknown keywords and parts without an equals sign are skipped silently,
                    // whereas the real class throws ArgumentException for them.
                    switch (key)
                    {
                        case "data source":
                        case "server":
                        case "address":
                        case "addr":
                            m_dataSource = val;
                            break;
                        case "database":
                        case "initial catalog":
                            m_database = val;
                            break;
                        case "connection timeout":
                        case "connect timeout":
                        case "timeout":
                            // A value that is not a number leaves the timeout at 0 here, instead
                            // of raising ArgumentException as the real class does.
                            int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out m_timeout);
                            break;
                    }
                }
            }
        }

        public override int ConnectionTimeout
        {
            get { return m_timeout; }
        }

        public override string Database
        {
            get { return IsMaster ? "master" : m_database; }
        }

        public override string DataSource
        {
            get { return m_dataSource; }
        }

        public override string ServerVersion
        {
            // A fixed version string is returned even while closed, whereas the real property asks
            // the server and throws InvalidOperationException on a closed connection.
            get { return "11.00.3000"; }
        }

        public override ConnectionState State
        {
            get { return m_state; }
        }
        #endregion

        #region 代用品の内部で使うもの
        /// <summary>master（データベース指定なし）への接続か</summary>
        internal bool IsMaster
        {
            get { return m_database.Length == 0 || string.Equals(m_database, "master", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>開いている SQLite 接続</summary>
        internal SqliteConnection Inner
        {
            get { return m_sqlite; }
        }

        /// <summary>インスタンスのフォルダ</summary>
        internal string InstanceFolder
        {
            get { return m_instanceFolder; }
        }

        /// <summary>データベースのファイル（master は null）</summary>
        internal string DatabaseFile
        {
            get { return m_databaseFile; }
        }

        /// <summary>
        /// 実行できる状態か確認（開いていること、読み取り中のリーダーがないこと）
        /// </summary>
        internal void CheckExecutable(string method)
        {
            if (m_state != ConnectionState.Open)
            {
                throw new InvalidOperationException(method + " requires an open and available Connection. The connection's current state is closed.");
            }
            if (m_openReader != null && !m_openReader.IsClosed)
            {
                throw new InvalidOperationException("There is already an open DataReader associated with this Command which must be closed first.");
            }
        }

        internal void ReaderOpened(SqlDataReader reader)
        {
            m_openReader = reader;
        }

        internal void ReaderClosed(SqlDataReader reader)
        {
            if (m_openReader == reader)
            {
                m_openReader = null;
            }
        }
        #endregion

        #region 開く・閉じる
        public override void Open()
        {
            if (m_state == ConnectionState.Open)
            {
                throw new InvalidOperationException("The connection was not closed. The connection's current state is open.");
            }
            string folder = SqlServerHome.InstanceFolder(m_dataSource);
            if (IsMaster)
            {
                m_sqlite = SqlServerHome.OpenMaster();
                m_databaseFile = null;
            }
            else
            {
                string file = SqlServerHome.DatabaseFile(folder, m_database);
                if (file == null)
                {
                    throw new SqlException(4060, "Cannot open database \"" + m_database + "\" requested by the login. The login failed.\r\nLogin failed for user 'sa'.");
                }
                m_sqlite = SqlServerHome.OpenSqlite(file, false);
                m_databaseFile = file;
            }
            m_instanceFolder = folder;
            m_state = ConnectionState.Open;
        }

        public override void Close()
        {
            if (m_openReader != null)
            {
                m_openReader.Close();
                m_openReader = null;
            }
            if (m_sqlite != null)
            {
                // 終わっていないトランザクションは SQLite が閉じるときに取り消す
                m_sqlite.Dispose();
                m_sqlite = null;
            }
            m_state = ConnectionState.Closed;
        }

        /// <summary>
        /// The real class throws InvalidOperationException on a closed connection. Here a closed
        /// connection just keeps the new name for the next Open, and a null or empty name switches
        /// it to master.
        /// </summary>
        public override void ChangeDatabase(string databaseName)
        {
            bool open = m_state == ConnectionState.Open;
            if (open)
            {
                Close();
            }
            m_database = databaseName ?? string.Empty;
            if (open)
            {
                Open();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region コマンド・トランザクション
        public new SqlCommand CreateCommand()
        {
            return new SqlCommand(string.Empty, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        public new SqlTransaction BeginTransaction()
        {
            return (SqlTransaction)BeginDbTransaction(IsolationLevel.Unspecified);
        }

        public SqlTransaction BeginTransaction(string transactionName)
        {
            // The transaction name is ignored here, while the real class starts a named
            // transaction.
            return BeginTransaction();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            CheckExecutable("BeginTransaction");
            try
            {
                // The isolation level is only kept for the IsolationLevel property and is never
                // applied to the SQLite transaction, unlike the real class, which sets it on the
                // server.
                return new SqlTransaction(this, m_sqlite.BeginTransaction(), isolationLevel);
            }
            catch (SqliteException ex)
            {
                throw SqlServerHome.FromSqlite(ex, Database);
            }
        }
        #endregion
    }
    #endregion

    #region SqlTransaction
    /// <summary>
    /// トランザクション（代用品）：SQLite のトランザクションに渡す
    /// </summary>
    public sealed class SqlTransaction : DbTransaction
    {
        private SqlConnection m_connection;
        private SqliteTransaction m_inner;
        private IsolationLevel m_level;

        internal SqlTransaction(SqlConnection connection, SqliteTransaction inner, IsolationLevel level)
        {
            m_connection = connection;
            m_inner = inner;
            m_level = level == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : level;
        }

        internal SqliteTransaction Inner
        {
            get { return m_inner; }
        }

        public new SqlConnection Connection
        {
            get { return m_connection; }
        }

        protected override DbConnection DbConnection
        {
            get { return m_connection; }
        }

        public override IsolationLevel IsolationLevel
        {
            get { return m_level; }
        }

        public override void Commit()
        {
            try
            {
                m_inner.Commit();
            }
            catch (SqliteException ex)
            {
                throw SqlServerHome.FromSqlite(ex, m_connection.Database);
            }
            m_connection = null;
        }

        public override void Rollback()
        {
            try
            {
                m_inner.Rollback();
            }
            catch (SqliteException ex)
            {
                throw SqlServerHome.FromSqlite(ex, m_connection.Database);
            }
            m_connection = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_inner.Dispose();
            }
            base.Dispose(disposing);
        }
    }
    #endregion

    #region SqlException
    /// <summary>
    /// SQL Server のエラー（代用品）：Number に SQL Server のエラー番号を持つ
    /// </summary>
    [Serializable]
    public sealed class SqlException : DbException
    {
        private readonly int m_number;

        internal SqlException(int number, string message)
            : this(number, message, null)
        {
        }

        internal SqlException(int number, string message, Exception inner)
            : base(message, inner)
        {
            m_number = number;
        }

        /// <summary>エラー番号</summary>
        public int Number
        {
            get { return m_number; }
        }
    }
    #endregion
}
