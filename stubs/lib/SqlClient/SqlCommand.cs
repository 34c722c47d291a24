// SQL Server の代用品（スタンドイン）：System.Data.SqlClient.SqlCommand / SqlParameter / SqlParameterCollection /
// SqlDataReader / SqlDataAdapter の代わり。T-SQL の文を TsqlTranslator で SQLite の文（またはサーバー処理）に直し、
// Mono.Data.Sqlite で実行する。値はパラメータのまま SQLite に渡す。
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    #region SqlCommand
    /// <summary>
    /// SQL 文の実行（代用品）
    /// </summary>
    public sealed class SqlCommand : DbCommand
    {
        /// <summary>CommandTimeout = 0（無制限）のときに SQLite に渡す待ち時間（秒）</summary>
        private const int UNLIMITED_TIMEOUT = 86400;

        private string m_commandText = string.Empty;
        private int m_commandTimeout = 30;
        private CommandType m_commandType = CommandType.Text;
        private SqlConnection m_connection;
        private SqlTransaction m_transaction;
        private readonly SqlParameterCollection m_parameters = new SqlParameterCollection();
        private UpdateRowSource m_updatedRowSource = UpdateRowSource.Both;
        private bool m_designTimeVisible = true;

        public SqlCommand()
        {
        }

        public SqlCommand(string cmdText)
        {
            m_commandText = cmdText ?? string.Empty;
        }

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            m_commandText = cmdText ?? string.Empty;
            m_connection = connection;
        }

        public SqlCommand(string cmdText, SqlConnection connection, SqlTransaction transaction)
        {
            m_commandText = cmdText ?? string.Empty;
            m_connection = connection;
            m_transaction = transaction;
        }

        #region プロパティ
        public override string CommandText
        {
            get { return m_commandText; }
            set { m_commandText = value ?? string.Empty; }
        }

        public override int CommandTimeout
        {
            get { return m_commandTimeout; }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentException("Invalid CommandTimeout value " + value + "; the value must be >= 0.");
                }
                m_commandTimeout = value;
            }
        }

        public override CommandType CommandType
        {
            get { return m_commandType; }
            set { m_commandType = value; }
        }

        public new SqlConnection Connection
        {
            get { return m_connection; }
            set { m_connection = value; }
        }

        protected override DbConnection DbConnection
        {
            get { return m_connection; }
            set { m_connection = (SqlConnection)value; }
        }

        public new SqlParameterCollection Parameters
        {
            get { return m_parameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return m_parameters; }
        }

        public new SqlTransaction Transaction
        {
            get { return m_transaction; }
            set { m_transaction = value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return m_transaction; }
            set { m_transaction = (SqlTransaction)value; }
        }

        public override bool DesignTimeVisible
        {
            get { return m_designTimeVisible; }
            set { m_designTimeVisible = value; }
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return m_updatedRowSource; }
            set { m_updatedRowSource = value; }
        }
        #endregion

        #region 実行
        /// <summary>
        /// Does nothing in this stub; the real SqlCommand asks the server to stop a command that is
        /// running.
        /// </summary>
        public override void Cancel()
        {
        }

        /// <summary>
        /// Does nothing in this stub, while the real SqlCommand creates a prepared version of the
        /// command on the server.
        /// </summary>
        public override void Prepare()
        {
        }

        public new SqlParameter CreateParameter()
        {
            return new SqlParameter();
        }

        protected override DbParameter CreateDbParameter()
        {
            return CreateParameter();
        }

        public override int ExecuteNonQuery()
        {
            CheckExecutable("ExecuteNonQuery");
            TsqlPlan plan = TsqlTranslator.Translate(m_commandText);
            if (plan.Server != null)
            {
                RunServer(plan);
                return -1;
            }
            using (SqliteCommand cmd = CreateSqliteCommand(plan))
            {
                try
                {
                    return cmd.ExecuteNonQuery();
                }
                catch (SqliteException ex)
                {
                    throw SqlServerHome.FromSqlite(ex, m_connection.Database);
                }
            }
        }

        public override object ExecuteScalar()
        {
            using (SqlDataReader reader = ExecuteReader())
            {
                if (reader.FieldCount > 0 && reader.Read())
                {
                    return reader.GetValue(0);
                }
                return null;
            }
        }

        public new SqlDataReader ExecuteReader()
        {
            return ExecuteReader(CommandBehavior.Default);
        }

        public new SqlDataReader ExecuteReader(CommandBehavior behavior)
        {
            CheckExecutable("ExecuteReader");
            TsqlPlan plan = TsqlTranslator.Translate(m_commandText);
            SqlDataReader reader;
            if (plan.Server != null)
            {
                // サーバー処理の結果表（結果のない処理は列のない表）
                DataTable result = RunServer(plan) ?? new DataTable();
                reader = new SqlDataReader(m_connection, result.CreateDataReader(), null, behavior);
            }
            else
            {
                SqliteCommand cmd = CreateSqliteCommand(plan);
                try
                {
                    // KeyInfo は SQLite では列が増えるため渡さない。接続を閉じるのはこちらで行う
                    CommandBehavior inner = behavior & ~(CommandBehavior.KeyInfo | CommandBehavior.CloseConnection);
                    reader = new SqlDataReader(m_connection, cmd.ExecuteReader(inner), cmd, behavior);
                }
                catch (SqliteException ex)
                {
                    cmd.Dispose();
                    throw SqlServerHome.FromSqlite(ex, m_connection.Database);
                }
            }
            m_connection.ReaderOpened(reader);
            return reader;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return ExecuteReader(behavior);
        }

        /// <summary>
        /// 実行できるか確認（接続が設定され開いていること、値のないパラメータがないこと）
        /// </summary>
        private void CheckExecutable(string method)
        {
            if (m_connection == null)
            {
                throw new InvalidOperationException(method + ": Connection property has not been initialized.");
            }
            m_connection.CheckExecutable(method);
            foreach (SqlParameter p in m_parameters)
            {
                if (p.Value == null && p.Direction == ParameterDirection.Input)
                {
                    throw new SqlException(8178, "The parameterized query expects the parameter '" + p.ParameterName + "', which was not supplied.");
                }
            }
        }

        /// <summary>
        /// サーバー処理を実行する
        /// </summary>
        private DataTable RunServer(TsqlPlan plan)
        {
            try
            {
                return plan.Server(m_connection, this);
            }
            catch (SqliteException ex)
            {
                throw SqlServerHome.FromSqlite(ex, m_connection.Database);
            }
        }

        /// <summary>
        /// 変換後の文とパラメータで SQLite のコマンドを作る
        /// </summary>
        internal SqliteCommand CreateSqliteCommand(TsqlPlan plan)
        {
            SqliteCommand cmd = m_connection.Inner.CreateCommand();
            cmd.CommandText = plan.Sql;
            // In the real SqlCommand, a timeout of 0 means wait without limit; here it becomes a
            // limit of 86400 seconds on the SQLite command.
            cmd.CommandTimeout = m_commandTimeout == 0 ? UNLIMITED_TIMEOUT : m_commandTimeout;
            if (m_transaction != null)
            {
                cmd.Transaction = m_transaction.Inner;
            }
            foreach (SqlParameter p in m_parameters)
            {
                string name = p.ParameterName.StartsWith("@") ? p.ParameterName : "@" + p.ParameterName;
                cmd.Parameters.Add(new SqliteParameter(name, p.Value));
            }
            if (plan.Parameters != null)
            {
                foreach (KeyValuePair<string, object> p in plan.Parameters)
                {
                    cmd.Parameters.Add(new SqliteParameter(p.Key, p.Value));
                }
            }
            return cmd;
        }
        #endregion
    }
    #endregion

    #region SqlParameter
    /// <summary>
    /// パラメータ（代用品）
    /// </summary>
    public sealed class SqlParameter : DbParameter
    {
        private string m_name = string.Empty;
        private object m_value;
        private SqlDbType m_sqlDbType = SqlDbType.NVarChar;
        private bool m_typeSet;
        private ParameterDirection m_direction = ParameterDirection.Input;
        private bool m_isNullable;
        private int m_size;
        private string m_sourceColumn = string.Empty;
        private bool m_sourceColumnNullMapping;
        private DataRowVersion m_sourceVersion = DataRowVersion.Current;

        public SqlParameter()
        {
        }

        public SqlParameter(string parameterName, object value)
        {
            m_name = parameterName ?? string.Empty;
            m_value = value;
        }

        public SqlParameter(string parameterName, SqlDbType dbType)
        {
            m_name = parameterName ?? string.Empty;
            SqlDbType = dbType;
        }

        public SqlParameter(string parameterName, SqlDbType dbType, int size)
            : this(parameterName, dbType)
        {
            m_size = size;
        }

        public SqlParameter(string parameterName, SqlDbType dbType, int size, string sourceColumn)
            : this(parameterName, dbType, size)
        {
            m_sourceColumn = sourceColumn ?? string.Empty;
        }

        public SqlDbType SqlDbType
        {
            // Gives NVarChar until a type is set, whereas the real SqlParameter infers the type
            // from Value (an int value reads back as Int).
            get { return m_sqlDbType; }
            set
            {
                m_sqlDbType = value;
                m_typeSet = true;
            }
        }

        public override DbType DbType
        {
            get
            {
                switch (m_sqlDbType)
                {
                    case SqlDbType.BigInt: return DbType.Int64;
                    case SqlDbType.Int: return DbType.Int32;
                    case SqlDbType.SmallInt: return DbType.Int16;
                    case SqlDbType.TinyInt: return DbType.Byte;
                    case SqlDbType.Bit: return DbType.Boolean;
                    case SqlDbType.Real: return DbType.Single;
                    case SqlDbType.Float: return DbType.Double;
                    case SqlDbType.Decimal: return DbType.Decimal;
                    case SqlDbType.DateTime: return DbType.DateTime;
                    case SqlDbType.DateTime2: return DbType.DateTime2;
                    case SqlDbType.Date: return DbType.Date;
                    case SqlDbType.VarChar: return DbType.AnsiString;
                    case SqlDbType.Char: return DbType.AnsiStringFixedLength;
                    case SqlDbType.VarBinary: return DbType.Binary;
                    // Types not listed, such as UniqueIdentifier or Money, map to String here,
                    // while the real class maps them to Guid and Currency.
                    default: return DbType.String;
                }
            }
            set
            {
                switch (value)
                {
                    case DbType.Int64: SqlDbType = SqlDbType.BigInt; break;
                    case DbType.Int32: SqlDbType = SqlDbType.Int; break;
                    case DbType.Int16: SqlDbType = SqlDbType.SmallInt; break;
                    case DbType.Byte: SqlDbType = SqlDbType.TinyInt; break;
                    case DbType.Boolean: SqlDbType = SqlDbType.Bit; break;
                    case DbType.Single: SqlDbType = SqlDbType.Real; break;
                    case DbType.Double: SqlDbType = SqlDbType.Float; break;
                    case DbType.Decimal: SqlDbType = SqlDbType.Decimal; break;
                    case DbType.DateTime: SqlDbType = SqlDbType.DateTime; break;
                    case DbType.DateTime2: SqlDbType = SqlDbType.DateTime2; break;
                    case DbType.Date: SqlDbType = SqlDbType.Date; break;
                    case DbType.AnsiString: SqlDbType = SqlDbType.VarChar; break;
                    case DbType.AnsiStringFixedLength: SqlDbType = SqlDbType.Char; break;
                    case DbType.Binary: SqlDbType = SqlDbType.VarBinary; break;
                    // DbType.Guid and DbType.Currency become NVarChar here, where the real class
                    // turns them into UniqueIdentifier and Money.
                    default: SqlDbType = SqlDbType.NVarChar; break;
                }
            }
        }

        public override void ResetDbType()
        {
            m_sqlDbType = SqlDbType.NVarChar;
            m_typeSet = false;
        }

        public override ParameterDirection Direction
        {
            get { return m_direction; }
            set { m_direction = value; }
        }

        public override bool IsNullable
        {
            get { return m_isNullable; }
            set { m_isNullable = value; }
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

        /// <summary>
        /// 値。SqlDbType が指定されていれば、その型に合わせて SQLite に渡す
        /// </summary>
        public override object Value
        {
            get
            {
                // The real SqlParameter.Value gives back the object as assigned, but this getter
                // converts it once SqlDbType was set, so a string "5" with SqlDbType.Int reads
                // back as the int 5.
                if (m_typeSet && m_value != null && !(m_value is DBNull))
                {
                    switch (m_sqlDbType)
                    {
                        case SqlDbType.Int: return Convert.ToInt32(m_value);
                        case SqlDbType.BigInt: return Convert.ToInt64(m_value);
                        case SqlDbType.SmallInt: return Convert.ToInt16(m_value);
                        case SqlDbType.TinyInt: return Convert.ToByte(m_value);
                        case SqlDbType.Bit: return Convert.ToBoolean(m_value);
                        case SqlDbType.Real: return Convert.ToSingle(m_value);
                        case SqlDbType.Float: return Convert.ToDouble(m_value);
                        case SqlDbType.DateTime:
                        case SqlDbType.DateTime2:
                        case SqlDbType.Date: return Convert.ToDateTime(m_value);
                    }
                }
                return m_value;
            }
            set { m_value = value; }
        }
    }
    #endregion

    #region SqlParameterCollection
    /// <summary>
    /// パラメータの集まり（代用品）
    /// </summary>
    public sealed class SqlParameterCollection : DbParameterCollection
    {
        private readonly List<SqlParameter> m_items = new List<SqlParameter>();

        internal SqlParameterCollection()
        {
        }

        public SqlParameter Add(SqlParameter value)
        {
            // A null parameter is stored as is, whereas the real collection throws
            // ArgumentNullException.
            m_items.Add(value);
            return value;
        }

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType)
        {
            return Add(new SqlParameter(parameterName, sqlDbType));
        }

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType, int size)
        {
            return Add(new SqlParameter(parameterName, sqlDbType, size));
        }

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType, int size, string sourceColumn)
        {
            return Add(new SqlParameter(parameterName, sqlDbType, size, sourceColumn));
        }

        public SqlParameter AddWithValue(string parameterName, object value)
        {
            return Add(new SqlParameter(parameterName, value));
        }

        public new SqlParameter this[int index]
        {
            get { return m_items[index]; }
            set { m_items[index] = value; }
        }

        public new SqlParameter this[string parameterName]
        {
            // A name that is not found makes IndexOf return -1, so the list throws
            // ArgumentOutOfRangeException, where the real collection throws
            // IndexOutOfRangeException; RemoveAt and SetParameter by name behave the same way
            // here.
            get { return m_items[IndexOf(parameterName)]; }
            set { m_items[IndexOf(parameterName)] = value; }
        }

        public override int Count
        {
            get { return m_items.Count; }
        }

        public override object SyncRoot
        {
            get { return ((ICollection)m_items).SyncRoot; }
        }

        public override bool IsFixedSize
        {
            get { return false; }
        }

        public override bool IsReadOnly
        {
            get { return false; }
        }

        public override bool IsSynchronized
        {
            get { return false; }
        }

        public override int Add(object value)
        {
            m_items.Add((SqlParameter)value);
            return m_items.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object value in values)
            {
                Add(value);
            }
        }

        public override void Clear()
        {
            m_items.Clear();
        }

        public override bool Contains(object value)
        {
            return m_items.Contains(value as SqlParameter);
        }

        public override bool Contains(string value)
        {
            return IndexOf(value) >= 0;
        }

        public override void CopyTo(Array array, int index)
        {
            ((ICollection)m_items).CopyTo(array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        protected override DbParameter GetParameter(int index)
        {
            return m_items[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            int i = IndexOf(parameterName);
            if (i < 0)
            {
                throw new IndexOutOfRangeException("An SqlParameter with ParameterName '" + parameterName + "' is not contained by this SqlParameterCollection.");
            }
            return m_items[i];
        }

        public override int IndexOf(object value)
        {
            return m_items.IndexOf(value as SqlParameter);
        }

        public override int IndexOf(string parameterName)
        {
            for (int i = 0; i < m_items.Count; i++)
            {
                if (string.Equals(m_items[i].ParameterName, parameterName, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        public override void Insert(int index, object value)
        {
            m_items.Insert(index, (SqlParameter)value);
        }

        public override void Remove(object value)
        {
            m_items.Remove(value as SqlParameter);
        }

        public override void RemoveAt(int index)
        {
            m_items.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            m_items.RemoveAt(IndexOf(parameterName));
        }

        protected override void SetParameter(int index, DbParameter value)
        {
            m_items[index] = (SqlParameter)value;
        }

        protected override void SetParameter(string parameterName, DbParameter value)
        {
            m_items[IndexOf(parameterName)] = (SqlParameter)value;
        }
    }
    #endregion

    #region SqlDataReader
    /// <summary>
    /// 結果の読み取り（代用品）：SQLite のリーダーまたはサーバー処理の結果表を読む
    /// </summary>
    public sealed class SqlDataReader : DbDataReader
    {
        private SqlConnection m_connection;
        private DbDataReader m_inner;
        private SqliteCommand m_command;
        private CommandBehavior m_behavior;
        private bool m_closed;

        internal SqlDataReader(SqlConnection connection, DbDataReader inner, SqliteCommand command, CommandBehavior behavior)
        {
            m_connection = connection;
            m_inner = inner;
            m_command = command;
            m_behavior = behavior;
        }

        private SqlException Translate(SqliteException ex)
        {
            return SqlServerHome.FromSqlite(ex, m_connection.Database);
        }

        #region 読み取り
        public override bool Read()
        {
            try
            {
                return m_inner.Read();
            }
            catch (SqliteException ex)
            {
                throw Translate(ex);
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
                throw Translate(ex);
            }
        }

        public override void Close()
        {
            if (m_closed)
            {
                return;
            }
            m_closed = true;
            m_inner.Close();
            if (m_command != null)
            {
                m_command.Dispose();
            }
            m_connection.ReaderClosed(this);
            if ((m_behavior & CommandBehavior.CloseConnection) != 0)
            {
                m_connection.Close();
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

        public override DataTable GetSchemaTable()
        {
            return m_inner.GetSchemaTable();
        }
        #endregion

        #region 状態
        public override int Depth
        {
            get { return m_inner.Depth; }
        }

        public override int FieldCount
        {
            get { return m_inner.FieldCount; }
        }

        public override bool HasRows
        {
            get { return m_inner.HasRows; }
        }

        public override bool IsClosed
        {
            get { return m_closed; }
        }

        public override int RecordsAffected
        {
            get { return m_inner.RecordsAffected; }
        }
        #endregion

        #region 列の値
        public override object this[int ordinal]
        {
            get { return GetValue(ordinal); }
        }

        public override object this[string name]
        {
            get { return GetValue(GetOrdinal(name)); }
        }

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

        public override int GetOrdinal(string name)
        {
            // 見つからない列名は SqlDataReader と同じく IndexOutOfRangeException
            for (int i = 0; i < m_inner.FieldCount; i++)
            {
                if (string.Equals(m_inner.GetName(i), name, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            throw new IndexOutOfRangeException(name);
        }

        public override string GetString(int ordinal)
        {
            if (m_inner.IsDBNull(ordinal))
            {
                throw new InvalidCastException("Data is Null. This method or property cannot be called on Null values.");
            }
            return m_inner.GetString(ordinal);
        }

        public override object GetValue(int ordinal)
        {
            try
            {
                return m_inner.GetValue(ordinal);
            }
            catch (SqliteException ex)
            {
                throw Translate(ex);
            }
        }

        public override int GetValues(object[] values) { return m_inner.GetValues(values); }
        public override bool IsDBNull(int ordinal) { return m_inner.IsDBNull(ordinal); }
        #endregion
    }
    #endregion

    #region SqlDataAdapter
    /// <summary>
    /// データアダプタ（代用品）：Fill / Update は DbDataAdapter がこの SqlCommand を通して行う
    /// </summary>
    public sealed class SqlDataAdapter : DbDataAdapter
    {
        public SqlDataAdapter()
        {
        }

        public SqlDataAdapter(SqlCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }

        public SqlDataAdapter(string selectCommandText, SqlConnection selectConnection)
        {
            SelectCommand = new SqlCommand(selectCommandText, selectConnection);
        }

        public new SqlCommand SelectCommand
        {
            get { return (SqlCommand)base.SelectCommand; }
            set { base.SelectCommand = value; }
        }

        public new SqlCommand InsertCommand
        {
            get { return (SqlCommand)base.InsertCommand; }
            set { base.InsertCommand = value; }
        }

        public new SqlCommand UpdateCommand
        {
            get { return (SqlCommand)base.UpdateCommand; }
            set { base.UpdateCommand = value; }
        }

        public new SqlCommand DeleteCommand
        {
            get { return (SqlCommand)base.DeleteCommand; }
            set { base.DeleteCommand = value; }
        }
    }
    #endregion
}
