// 代用品（スタンドイン）: System.Data.OleDb (Microsoft.Jet.OLEDB.4.0 プロバイダ) のうちコードが使うメンバー。
// フレームワークの System.Data.OleDb の型をコンパイル時に置き換える (CS0436 は抑止)。
// .mdb は SQLite ファイル (Mono.Data.Sqlite, Journal Mode=WAL)、Extended Properties が text の接続は
// Data Source のフォルダにある CSV を読むテキストドライバ。Jet の処理は JetEngine.cs。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    #region OleDbType
    /// <summary>
    /// パラメータのデータ型
    /// </summary>
    public enum OleDbType
    {
        Empty = 0,
        SmallInt = 2,
        Integer = 3,
        Single = 4,
        Double = 5,
        Currency = 6,
        Date = 7,
        BSTR = 8,
        Boolean = 11,
        Variant = 12,
        Decimal = 14,
        TinyInt = 16,
        UnsignedTinyInt = 17,
        BigInt = 20,
        Char = 129,
        WChar = 130,
        Numeric = 131,
        DBDate = 133,
        DBTimeStamp = 135,
        VarChar = 200,
        LongVarChar = 201,
        VarWChar = 202,
        LongVarWChar = 203
    }
    #endregion

    #region OleDbException
    /// <summary>
    /// Jet が返すエラー
    /// </summary>
    [Serializable]
    public sealed class OleDbException : DbException
    {
        internal OleDbException(string message, int errorCode)
            : base(message, errorCode)
        {
        }

        internal OleDbException(string message, int errorCode, Exception inner)
            : base(message, inner)
        {
            HResult = errorCode;
        }
    }
    #endregion

    #region OleDbConnection
    /// <summary>
    /// Jet への接続 (.mdb = SQLite ファイル、text = CSV のフォルダ)
    /// </summary>
    public sealed class OleDbConnection : DbConnection
    {
        #region private変数
        private string m_connectionString = string.Empty;
        private ConnectionState m_state = ConnectionState.Closed;
        /// <summary>SQLite 接続 (.mdb のとき)</summary>
        private SqliteConnection m_sqlite = null;
        /// <summary>テキストドライバのフォルダ (text のとき)</summary>
        private string m_textFolder = null;
        private bool m_textHeader = true;
        private string m_dataSource = string.Empty;
        private OleDbTransaction m_trn = null;
        #endregion

        #region コンストラクタ
        public OleDbConnection()
        {
        }

        public OleDbConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }
        #endregion

        #region プロパティ
        public override string ConnectionString
        {
            get { return m_connectionString; }
            set
            {
                if (m_state != ConnectionState.Closed)
                {
                    throw new InvalidOperationException("接続が開いている間は ConnectionString を変更できません。");
                }
                m_connectionString = value ?? string.Empty;
            }
        }

        public override string Database { get { return string.Empty; } }

        public override string DataSource { get { return m_dataSource; } }

        /// <summary>
        /// Always returns this fixed text, even before Open, whereas the real class reports the
        /// provider's version and throws InvalidOperationException while the connection is closed.
        /// </summary>
        public override string ServerVersion { get { return "04.00.0000"; } }

        public override ConnectionState State { get { return m_state; } }

        /// <summary>SQLite 接続 (.mdb のとき、閉じていれば null)</summary>
        internal SqliteConnection Sqlite { get { return m_sqlite; } }

        /// <summary>テキストドライバのフォルダ (text でなければ null)</summary>
        internal string TextFolder { get { return m_textFolder; } }

        internal bool TextHeader { get { return m_textHeader; } }

        internal OleDbTransaction CurrentTransaction
        {
            get { return m_trn; }
            set { m_trn = value; }
        }
        #endregion

        #region 開く・閉じる
        public override void Open()
        {
            if (m_state != ConnectionState.Closed)
            {
                throw new InvalidOperationException("接続は既に開いています。");
            }
            DbConnectionStringBuilder b = JetEngine.ParseConnectionString(m_connectionString);
            m_dataSource = JetEngine.GetValue(b, "Data Source");
            string path = JetEngine.NormalizePath(m_dataSource);
            string ext = JetEngine.GetValue(b, "Extended Properties");

            if (Regex.IsMatch(ext, @"^\s*text\s*(;|$)", RegexOptions.IgnoreCase))
            {
                // テキストドライバ: Data Source はフォルダ
                if (!Directory.Exists(path))
                {
                    throw new OleDbException("'" + m_dataSource + "' は有効なパスではありません。", JetEngine.E_FAIL);
                }
                m_textFolder = path;
                m_textHeader = !Regex.IsMatch(ext, @"(^|;)\s*HDR\s*=\s*No\s*(;|$)", RegexOptions.IgnoreCase);
                m_state = ConnectionState.Open;
                return;
            }

            if (!File.Exists(path))
            {
                throw JetEngine.FileNotFound(m_dataSource);
            }
            SqliteConnection con = JetEngine.NewSqlite(path, false);
            try
            {
                con.Open();
                // データベースパスワードを照合する (パスワードのないファイルは何を与えても開ける)
                string stored = JetEngine.ReadPassword(con, null);
                string given = JetEngine.GetValue(b, "Jet OLEDB:Database Password");
                if (stored.Length > 0 && given != stored)
                {
                    throw JetEngine.InvalidPassword();
                }
            }
            catch (SqliteException ex)
            {
                con.Dispose();
                throw JetEngine.FromSqlite(ex, m_dataSource);
            }
            catch
            {
                con.Dispose();
                throw;
            }
            m_sqlite = con;
            m_state = ConnectionState.Open;
        }

        public override void Close()
        {
            if (m_state == ConnectionState.Closed)
            {
                return;
            }
            m_state = ConnectionState.Closed;
            m_trn = null;
            m_textFolder = null;
            if (m_sqlite != null)
            {
                SqliteConnection con = m_sqlite;
                m_sqlite = null;
                // 開いたままのトランザクションは SQLite が閉じるときにロールバックされる
                con.Dispose();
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

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }
        #endregion

        #region トランザクション・コマンド
        public new OleDbTransaction BeginTransaction()
        {
            return BeginTransaction(IsolationLevel.ReadCommitted);
        }

        public new OleDbTransaction BeginTransaction(IsolationLevel isolationLevel)
        {
            CheckOpenFile("BeginTransaction");
            // Jet の既定 (ReadCommitted): BEGIN (DEFERRED)
            SqliteTransaction trn = m_sqlite.BeginTransaction(IsolationLevel.ReadCommitted);
            m_trn = new OleDbTransaction(this, trn, isolationLevel);
            return m_trn;
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            return BeginTransaction(isolationLevel);
        }

        public new OleDbCommand CreateCommand()
        {
            return new OleDbCommand(string.Empty, this);
        }

        protected override DbCommand CreateDbCommand()
        {
            return CreateCommand();
        }

        internal void CheckOpenFile(string method)
        {
            if (m_state != ConnectionState.Open)
            {
                throw new InvalidOperationException(method + " には、開いていて使用できる接続が必要です。接続の現在の状態は Closed です。");
            }
            if (m_sqlite == null)
            {
                throw new OleDbException("テキストドライバではこの操作はできません。", JetEngine.E_FAIL);
            }
        }
        #endregion

        #region スキーマ
        public override DataTable GetSchema(string collectionName)
        {
            return GetSchema(collectionName, new string[0]);
        }

        /// <summary>
        /// "Tables" (制限: TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE)
        /// </summary>
        public override DataTable GetSchema(string collectionName, string[] restrictionValues)
        {
            // Only the Tables collection is supported here, and any other name throws
            // ArgumentException, whereas the real class also serves collections such as Columns,
            // Indexes and MetaDataCollections.
            if (!string.Equals(collectionName, "Tables", StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("要求されたコレクション (" + collectionName + ") は定義されていません。");
            }
            CheckOpenFile("GetSchema");
            // Only the TABLE_NAME and TABLE_TYPE restrictions are applied, and TABLE_CATALOG and
            // TABLE_SCHEMA are ignored.
            string rName = (restrictionValues != null && restrictionValues.Length > 2) ? restrictionValues[2] : null;
            string rType = (restrictionValues != null && restrictionValues.Length > 3) ? restrictionValues[3] : null;

            // The table has just these four columns, with catalog and schema always DBNull,
            // whereas the real Tables collection also carries columns such as TABLE_GUID,
            // DESCRIPTION, DATE_CREATED and DATE_MODIFIED.
            DataTable dt = new DataTable("Tables");
            dt.Columns.Add("TABLE_CATALOG", typeof(string));
            dt.Columns.Add("TABLE_SCHEMA", typeof(string));
            dt.Columns.Add("TABLE_NAME", typeof(string));
            dt.Columns.Add("TABLE_TYPE", typeof(string));
            using (SqliteCommand cmd = m_sqlite.CreateCommand())
            {
                cmd.CommandText = "SELECT name, type FROM sqlite_master WHERE type IN ('table', 'view') AND name NOT LIKE 'sqlite%' ORDER BY name";
                using (SqliteDataReader r = cmd.ExecuteReader())
                {
                    while (r.Read())
                    {
                        string name = r.GetString(0);
                        string type = r.GetString(1) == "view" ? "VIEW"
                            : (name.StartsWith("MSys", StringComparison.OrdinalIgnoreCase) ? "SYSTEM TABLE" : "TABLE");
                        if (rName != null && rName != name) continue;
                        if (rType != null && rType != type) continue;
                        dt.Rows.Add(DBNull.Value, DBNull.Value, name, type);
                    }
                }
            }
            return dt;
        }
        #endregion
    }
    #endregion

    #region OleDbTransaction
    /// <summary>
    /// トランザクション
    /// </summary>
    public sealed class OleDbTransaction : DbTransaction
    {
        private OleDbConnection m_con;
        private SqliteTransaction m_trn;
        private IsolationLevel m_level;

        internal OleDbTransaction(OleDbConnection con, SqliteTransaction trn, IsolationLevel level)
        {
            m_con = con;
            m_trn = trn;
            m_level = level;
        }

        internal SqliteTransaction Sqlite { get { return m_trn; } }

        public new OleDbConnection Connection { get { return m_con; } }

        protected override DbConnection DbConnection { get { return m_con; } }

        public override IsolationLevel IsolationLevel { get { return m_level; } }

        /// <summary>
        /// No Dispose override exists here, so disposing without Commit or Rollback leaves the
        /// SQLite transaction open and CurrentTransaction set until the connection closes, whereas
        /// the real class rolls back on Dispose.
        /// </summary>
        public override void Commit()
        {
            Finish().Commit();
        }

        public override void Rollback()
        {
            Finish().Rollback();
        }

        private SqliteTransaction Finish()
        {
            if (m_con == null || m_con.CurrentTransaction != this)
            {
                throw new InvalidOperationException("このトランザクションは既に完了しています。");
            }
            m_con.CurrentTransaction = null;
            m_con = null;
            return m_trn;
        }
    }
    #endregion

    #region OleDbCommand
    /// <summary>
    /// コマンド
    /// </summary>
    public sealed class OleDbCommand : DbCommand
    {
        #region private変数
        private string m_commandText = string.Empty;
        private int m_timeout = 30;
        private CommandType m_type = CommandType.Text;
        private OleDbConnection m_con;
        private OleDbTransaction m_trn;
        private OleDbParameterCollection m_params = new OleDbParameterCollection();
        private UpdateRowSource m_rowSource = UpdateRowSource.Both;
        private bool m_designTimeVisible = true;
        #endregion

        #region コンストラクタ
        public OleDbCommand()
        {
        }

        public OleDbCommand(string cmdText)
        {
            CommandText = cmdText;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            CommandText = cmdText;
            m_con = connection;
        }

        public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction)
        {
            CommandText = cmdText;
            m_con = connection;
            m_trn = transaction;
        }
        #endregion

        #region プロパティ
        public override string CommandText
        {
            get { return m_commandText; }
            set { m_commandText = value ?? string.Empty; }
        }

        public override int CommandTimeout
        {
            get { return m_timeout; }
            set
            {
                if (value < 0) throw new ArgumentException("CommandTimeout は 0 以上です。");
                m_timeout = value;
            }
        }

        public override CommandType CommandType
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public new OleDbConnection Connection
        {
            get { return m_con; }
            set { m_con = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return m_con; }
            set { m_con = (OleDbConnection)value; }
        }

        public new OleDbParameterCollection Parameters { get { return m_params; } }

        protected override DbParameterCollection DbParameterCollection { get { return m_params; } }

        public new OleDbTransaction Transaction
        {
            get { return m_trn; }
            set { m_trn = value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return m_trn; }
            set { m_trn = (OleDbTransaction)value; }
        }

        public override bool DesignTimeVisible
        {
            get { return m_designTimeVisible; }
            set { m_designTimeVisible = value; }
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return m_rowSource; }
            set { m_rowSource = value; }
        }
        #endregion

        #region 実行
        /// <summary>
        /// Empty in this stub, whereas the real class asks the provider to cancel a running
        /// command.
        /// </summary>
        public override void Cancel()
        {
        }

        /// <summary>
        /// Empty in this stub, whereas the real class prepares the statement through the provider
        /// and throws if the connection is not open.
        /// </summary>
        public override void Prepare()
        {
        }

        public new OleDbParameter CreateParameter()
        {
            return new OleDbParameter();
        }

        protected override DbParameter CreateDbParameter()
        {
            return CreateParameter();
        }

        public override int ExecuteNonQuery()
        {
            using (OleDbDataReader r = ExecuteReader(CommandBehavior.Default))
            {
                while (r.NextResult())
                {
                }
                return r.RecordsAffected;
            }
        }

        public override object ExecuteScalar()
        {
            using (OleDbDataReader r = ExecuteReader(CommandBehavior.Default))
            {
                if (r.FieldCount > 0 && r.Read())
                {
                    return r.GetValue(0);
                }
                return null;
            }
        }

        public new OleDbDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new OleDbDataReader ExecuteReader(CommandBehavior behavior)
        {
            if (m_con == null)
            {
                throw new InvalidOperationException("ExecuteReader: Connection プロパティが初期化されていません。");
            }
            if (m_con.State != ConnectionState.Open)
            {
                throw new InvalidOperationException("ExecuteReader には、開いていて使用できる接続が必要です。接続の現在の状態は Closed です。");
            }
            bool closeConnection = (behavior & CommandBehavior.CloseConnection) != 0;

            // テキストドライバ
            if (m_con.TextFolder != null)
            {
                string file = Path.Combine(m_con.TextFolder, JetEngine.TextFileName(m_commandText));
                DataTable dt = JetEngine.ReadDelimited(file, m_con.TextHeader);
                return new OleDbDataReader(dt.CreateDataReader(), null, closeConnection ? m_con : null);
            }

            SqliteConnection con = m_con.Sqlite;
            // A command with no Transaction still runs inside the connection's open SQLite
            // transaction, whereas the real class throws InvalidOperationException when the
            // connection has a pending local transaction and the command's Transaction is not set.
            SqliteTransaction trn = (m_trn != null) ? m_trn.Sqlite : null;
            string sql;
            Match m;
            JetEngine.StatementKind kind = JetEngine.Translate(m_commandText, out sql, out m);
            try
            {
                switch (kind)
                {
                    case JetEngine.StatementKind.AlterPassword:
                        {
                            // ALTER DATABASE PASSWORD 新 旧 (旧が保存されているものと違えばエラー)
                            string newpass = JetEngine.PasswordToken(m.Groups["new"].Value);
                            string oldpass = JetEngine.PasswordToken(m.Groups["old"].Value);
                            if (JetEngine.ReadPassword(con, trn) != oldpass)
                            {
                                throw JetEngine.InvalidPassword();
                            }
                            JetEngine.WritePassword(con, trn, newpass);
                            return new OleDbDataReader(new DataTable().CreateDataReader(), null, closeConnection ? m_con : null);
                        }
                    case JetEngine.StatementKind.AddPrimaryKey:
                        {
                            string table = m.Groups["t"].Value.Trim('[', ']');
                            if (JetEngine.IndexExists(con, trn, JetEngine.PrimaryKeyName(table)))
                            {
                                throw new OleDbException("主キーは既に存在します。", JetEngine.E_FAIL);
                            }
                            break;
                        }
                }

                // CommandType is never read, so StoredProcedure and TableDirect commands are sent
                // as plain SQL text, unlike the real class.
                SqliteCommand cmd = con.CreateCommand();
                cmd.CommandText = sql;
                cmd.Transaction = trn;
                cmd.CommandTimeout = m_timeout;
                // Jet の ? は位置で対応する: 名前なしのパラメータとして順に渡す
                foreach (OleDbParameter p in m_params)
                {
                    SqliteParameter sp = new SqliteParameter();
                    object v = p.Value;
                    sp.Value = (v == null) ? DBNull.Value : v;
                    cmd.Parameters.Add(sp);
                }
                SqliteDataReader reader;
                try
                {
                    reader = cmd.ExecuteReader(behavior & ~CommandBehavior.CloseConnection);
                }
                catch
                {
                    cmd.Dispose();
                    throw;
                }
                return new OleDbDataReader(reader, cmd, closeConnection ? m_con : null);
            }
            catch (SqliteException ex)
            {
                throw JetEngine.FromSqlite(ex, m_con.DataSource);
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }
        #endregion
    }
    #endregion

    #region OleDbDataReader
    /// <summary>
    /// 結果セットを読む (SQLite の読み取り、またはテキストドライバの表)
    /// </summary>
    public sealed class OleDbDataReader : DbDataReader
    {
        private DbDataReader m_inner;
        private SqliteCommand m_cmd;
        private OleDbConnection m_closeCon;

        internal OleDbDataReader(DbDataReader inner, SqliteCommand cmd, OleDbConnection closeConnection)
        {
            m_inner = inner;
            m_cmd = cmd;
            m_closeCon = closeConnection;
        }

        public override void Close()
        {
            if (m_inner.IsClosed)
            {
                return;
            }
            try
            {
                m_inner.Close();
            }
            catch (SqliteException ex)
            {
                throw JetEngine.FromSqlite(ex, string.Empty);
            }
            finally
            {
                if (m_cmd != null)
                {
                    m_cmd.Dispose();
                    m_cmd = null;
                }
                if (m_closeCon != null)
                {
                    m_closeCon.Close();
                }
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

        public override bool Read()
        {
            try
            {
                return m_inner.Read();
            }
            catch (SqliteException ex)
            {
                throw JetEngine.FromSqlite(ex, string.Empty);
            }
        }

        public override bool NextResult()
        {
            try
            {
                return m_inner.NextResult();
            }
            catch (SqliteException ex)
            {
                throw JetEngine.FromSqlite(ex, string.Empty);
            }
        }

        public override object this[int ordinal] { get { return m_inner[ordinal]; } }
        public override object this[string name] { get { return m_inner[name]; } }
        public override int Depth { get { return m_inner.Depth; } }
        public override int FieldCount { get { return m_inner.FieldCount; } }
        public override bool HasRows { get { return m_inner.HasRows; } }
        public override bool IsClosed { get { return m_inner.IsClosed; } }
        public override int RecordsAffected { get { return m_inner.RecordsAffected; } }
        public override bool GetBoolean(int ordinal) { return m_inner.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return m_inner.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return m_inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return m_inner.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return m_inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override string GetDataTypeName(int ordinal) { return m_inner.GetDataTypeName(ordinal); }
        public override DateTime GetDateTime(int ordinal) { return m_inner.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return m_inner.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return m_inner.GetDouble(ordinal); }
        public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
        public override Type GetFieldType(int ordinal) { return m_inner.GetFieldType(ordinal); }
        public override float GetFloat(int ordinal) { return m_inner.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return m_inner.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return m_inner.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return m_inner.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return m_inner.GetInt64(ordinal); }
        public override string GetName(int ordinal) { return m_inner.GetName(ordinal); }
        public override int GetOrdinal(string name) { return m_inner.GetOrdinal(name); }
        public override DataTable GetSchemaTable() { return m_inner.GetSchemaTable(); }
        public override string GetString(int ordinal) { return m_inner.GetString(ordinal); }
        public override object GetValue(int ordinal) { return m_inner.GetValue(ordinal); }
        public override int GetValues(object[] values) { return m_inner.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return m_inner.IsDBNull(ordinal); }
    }
    #endregion

    #region OleDbDataAdapter
    /// <summary>
    /// データアダプタ
    /// </summary>
    public sealed class OleDbDataAdapter : DbDataAdapter
    {
        public OleDbDataAdapter()
        {
        }

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public OleDbDataAdapter(string selectCommandText, OleDbConnection selectConnection)
        {
            SelectCommand = new OleDbCommand(selectCommandText, selectConnection);
        }

        public new OleDbCommand SelectCommand
        {
            get { return (OleDbCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }

        public new OleDbCommand InsertCommand
        {
            get { return (OleDbCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }

        public new OleDbCommand UpdateCommand
        {
            get { return (OleDbCommand)base.UpdateCommand; }
            set { base.UpdateCommand = value; }
        }

        public new OleDbCommand DeleteCommand
        {
            get { return (OleDbCommand)base.DeleteCommand; }
            set { base.DeleteCommand = value; }
        }
    }
    #endregion

    #region OleDbParameter
    /// <summary>
    /// パラメータ (Jet の ? に位置で対応する)
    /// </summary>
    public sealed class OleDbParameter : DbParameter
    {
        #region private変数
        private string m_name = string.Empty;
        private OleDbType m_type = OleDbType.VarWChar;
        private object m_value;
        private ParameterDirection m_direction = ParameterDirection.Input;
        private bool m_nullable;
        private int m_size;
        private string m_sourceColumn = string.Empty;
        private bool m_sourceColumnNullMapping;
        private DataRowVersion m_sourceVersion = DataRowVersion.Current;
        #endregion

        #region コンストラクタ
        public OleDbParameter()
        {
        }

        public OleDbParameter(string name, object value)
        {
            m_name = name ?? string.Empty;
            m_value = value;
        }

        public OleDbParameter(string name, OleDbType dataType)
        {
            m_name = name ?? string.Empty;
            OleDbType = dataType;
        }

        public OleDbParameter(string name, OleDbType dataType, int size)
            : this(name, dataType)
        {
            m_size = size;
        }

        public OleDbParameter(string name, OleDbType dataType, int size, string srcColumn)
            : this(name, dataType, size)
        {
            m_sourceColumn = srcColumn ?? string.Empty;
        }

        public OleDbParameter(string parameterName, OleDbType dbType, int size, ParameterDirection direction, bool isNullable,
            byte precision, byte scale, string srcColumn, DataRowVersion srcVersion, object value)
            : this(parameterName, dbType, size, srcColumn)
        {
            m_direction = direction;
            m_nullable = isNullable;
            Precision = precision;
            Scale = scale;
            m_sourceVersion = srcVersion;
            m_value = value;
        }

        public OleDbParameter(string parameterName, OleDbType dbType, int size, ParameterDirection direction,
            byte precision, byte scale, string sourceColumn, DataRowVersion sourceVersion, bool sourceColumnNullMapping, object value)
            : this(parameterName, dbType, size, sourceColumn)
        {
            m_direction = direction;
            Precision = precision;
            Scale = scale;
            m_sourceVersion = sourceVersion;
            m_sourceColumnNullMapping = sourceColumnNullMapping;
            m_value = value;
        }
        #endregion

        #region プロパティ
        public OleDbType OleDbType
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public override DbType DbType
        {
            get
            {
                switch (m_type)
                {
                    case OleDbType.SmallInt: return DbType.Int16;
                    case OleDbType.Integer: return DbType.Int32;
                    case OleDbType.Single: return DbType.Single;
                    case OleDbType.Double: return DbType.Double;
                    case OleDbType.Currency: return DbType.Currency;
                    case OleDbType.Date:
                    case OleDbType.DBDate:
                    case OleDbType.DBTimeStamp: return DbType.DateTime;
                    case OleDbType.Boolean: return DbType.Boolean;
                    case OleDbType.Decimal:
                    case OleDbType.Numeric: return DbType.Decimal;
                    case OleDbType.TinyInt: return DbType.SByte;
                    case OleDbType.UnsignedTinyInt: return DbType.Byte;
                    case OleDbType.BigInt: return DbType.Int64;
                    case OleDbType.Variant: return DbType.Object;
                    case OleDbType.Char:
                    case OleDbType.VarChar:
                    case OleDbType.LongVarChar: return DbType.AnsiString;
                    default: return DbType.String;
                }
            }
            set
            {
                switch (value)
                {
                    case DbType.Int16: OleDbType = OleDbType.SmallInt; break;
                    case DbType.Int32: OleDbType = OleDbType.Integer; break;
                    case DbType.Single: OleDbType = OleDbType.Single; break;
                    case DbType.Double: OleDbType = OleDbType.Double; break;
                    case DbType.Currency: OleDbType = OleDbType.Currency; break;
                    case DbType.Date:
                    case DbType.DateTime: OleDbType = OleDbType.DBTimeStamp; break;
                    case DbType.Boolean: OleDbType = OleDbType.Boolean; break;
                    case DbType.Decimal: OleDbType = OleDbType.Decimal; break;
                    case DbType.SByte: OleDbType = OleDbType.TinyInt; break;
                    case DbType.Byte: OleDbType = OleDbType.UnsignedTinyInt; break;
                    case DbType.Int64: OleDbType = OleDbType.BigInt; break;
                    case DbType.Object: OleDbType = OleDbType.Variant; break;
                    case DbType.AnsiString: OleDbType = OleDbType.VarChar; break;
                    // Any DbType not listed, such as Binary, Guid or Time, becomes VarWChar here,
                    // and DbType.Date becomes DBTimeStamp, whereas the real class maps these to
                    // VarBinary, Guid, DBTime and DBDate.
                    default: OleDbType = OleDbType.VarWChar; break;
                }
            }
        }

        public override void ResetDbType()
        {
            m_type = OleDbType.VarWChar;
        }

        public override ParameterDirection Direction
        {
            get { return m_direction; }
            set { m_direction = value; }
        }

        public override bool IsNullable
        {
            get { return m_nullable; }
            set { m_nullable = value; }
        }

        public override string ParameterName
        {
            get { return m_name; }
            set { m_name = value ?? string.Empty; }
        }

        public override int Size
        {
            get { return m_size; }
            set { m_size = value; }
        }

        public override string SourceColumn
        {
            get { return m_sourceColumn; }
            set { m_sourceColumn = value ?? string.Empty; }
        }

        public override bool SourceColumnNullMapping
        {
            get { return m_sourceColumnNullMapping; }
            set { m_sourceColumnNullMapping = value; }
        }

        public override DataRowVersion SourceVersion
        {
            get { return m_sourceVersion; }
            set { m_sourceVersion = value; }
        }

        public override object Value
        {
            get { return m_value; }
            // Setting Value leaves OleDbType unchanged, so a parameter from AddWithValue keeps
            // VarWChar, whereas the real class infers the type from the value unless one was set
            // explicitly.
            set { m_value = value; }
        }
        #endregion

        public override string ToString()
        {
            return m_name;
        }
    }
    #endregion

    #region OleDbParameterCollection
    /// <summary>
    /// パラメータの集まり (並び順が ? の順)
    /// </summary>
    public sealed class OleDbParameterCollection : DbParameterCollection
    {
        private List<OleDbParameter> m_list = new List<OleDbParameter>();
        private object m_sync = new object();

        internal OleDbParameterCollection()
        {
        }

        public new OleDbParameter this[int index]
        {
            get { return m_list[index]; }
            set { m_list[index] = value; }
        }

        public new OleDbParameter this[string parameterName]
        {
            get { return m_list[CheckedIndexOf(parameterName)]; }
            set { m_list[CheckedIndexOf(parameterName)] = value; }
        }

        public OleDbParameter Add(OleDbParameter value)
        {
            // Null is accepted and added as an entry, whereas the real collection throws
            // ArgumentNullException, and it also rejects a parameter already held by another
            // collection.
            m_list.Add(value);
            return value;
        }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType)
        {
            return Add(new OleDbParameter(parameterName, oleDbType));
        }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType, int size)
        {
            return Add(new OleDbParameter(parameterName, oleDbType, size));
        }

        public OleDbParameter Add(string parameterName, OleDbType oleDbType, int size, string sourceColumn)
        {
            return Add(new OleDbParameter(parameterName, oleDbType, size, sourceColumn));
        }

        public OleDbParameter AddWithValue(string parameterName, object value)
        {
            return Add(new OleDbParameter(parameterName, value));
        }

        public override int Add(object value)
        {
            // A null argument is cast and stored without error, unlike the real collection, which
            // throws ArgumentNullException.
            m_list.Add((OleDbParameter)value);
            return m_list.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object o in values)
            {
                Add(o);
            }
        }

        public override void Clear() { m_list.Clear(); }
        public override bool Contains(object value) { return m_list.Contains(value as OleDbParameter); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)m_list).CopyTo(array, index); }
        public override int Count { get { return m_list.Count; } }
        public override IEnumerator GetEnumerator() { return m_list.GetEnumerator(); }
        public override int IndexOf(object value) { return m_list.IndexOf(value as OleDbParameter); }

        public override int IndexOf(string parameterName)
        {
            for (int i = 0; i < m_list.Count; i++)
            {
                if (string.Equals(m_list[i].ParameterName, parameterName, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        public override void Insert(int index, object value) { m_list.Insert(index, (OleDbParameter)value); }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }
        public override void Remove(object value) { m_list.Remove((OleDbParameter)value); }
        public override void RemoveAt(int index) { m_list.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { m_list.RemoveAt(CheckedIndexOf(parameterName)); }
        public override object SyncRoot { get { return m_sync; } }
        protected override DbParameter GetParameter(int index) { return m_list[index]; }
        protected override DbParameter GetParameter(string parameterName) { return m_list[CheckedIndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { m_list[index] = (OleDbParameter)value; }
        protected override void SetParameter(string parameterName, DbParameter value) { m_list[CheckedIndexOf(parameterName)] = (OleDbParameter)value; }

        private int CheckedIndexOf(string parameterName)
        {
            int i = IndexOf(parameterName);
            if (i < 0)
            {
                throw new IndexOutOfRangeException("パラメータ '" + parameterName + "' はこの OleDbParameterCollection にありません。");
            }
            return i;
        }
    }
    #endregion
}
