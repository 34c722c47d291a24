/*
 * Reads and writes logging, setting and user tables through one OleDb adapter and a family of SQL
 * Server adapters that share a generic base. The base builds INSERT, UPDATE and DELETE from each
 * subclass's column and key lists, and asks the subclass once for an indexed array of query
 * commands whose entry 0 serves Fill and GetData. Each SQL Server query method hands an index and
 * argument values to GetDataBy or ExecuteBy, which bind the values to that command's parameters by
 * position, open the connection only when it is not open, and close it again only in that case.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace AnalysisMD.ds.dsLogDataTableAdapters
{
    #region 共通基底クラス

    /// <summary>
    /// SQL Server(MD8)用 TableAdapter の共通部分
    /// 機能：接続の設定、タイムアウト変更、Fill/GetData/Update と名前付きクエリの実行
    /// (接続が閉じていれば開いて実行後に閉じ、開いていればそのままにする)
    /// </summary>
    /// <typeparam name="TTable">型指定 DataTable</typeparam>
    public abstract class dsLogDataTableAdapterBase<TTable> : Component where TTable : DataTable, new()
    {
        #region メンバ変数

        /// <summary>
        /// Created on first use by InitAdapter; Fill swaps in a query as its SelectCommand, while
        /// Update uses its generated insert, update and delete commands.
        /// </summary>
        private SqlDataAdapter m_adapter;
        private SqlConnection m_connection;
        /// <summary>
        /// Filled once from InitCommandCollection; the wrapper methods in each subclass address
        /// entries by fixed index, so inserting a command in the middle shifts every later index.
        /// </summary>
        private SqlCommand[] m_commandCollection;
        /// <summary>
        /// True by default, so each Fill empties the target table first; set it to false to add the
        /// query's rows to what the table already holds.
        /// </summary>
        private bool m_clearBeforeFill = true;

        /// <summary>データベースのテーブル名</summary>
        private readonly string m_dbTable;
        /// <summary>データベースの列(INSERT/UPDATE の対象)</summary>
        private readonly string[] m_dbColumns;
        /// <summary>UPDATE/DELETE の条件にする列</summary>
        private readonly string[] m_keyColumns;
        /// <summary>IDENTITY 列(INSERT/UPDATE に含めない)</summary>
        private readonly string m_identityColumn;

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="dbTable">テーブル名</param>
        /// <param name="dbColumns">列名</param>
        /// <param name="keyColumns">キー列名</param>
        /// <param name="identityColumn">IDENTITY 列名(なければ null)</param>
        protected dsLogDataTableAdapterBase(string dbTable, string[] dbColumns, string[] keyColumns, string identityColumn = null)
        {
            // The column and key lists drive the SQL generated in InitAdapter; each listed name
            // must be a column of TTable, because that step reads its DataType from a TTable
            // instance.
            m_dbTable = dbTable;
            m_dbColumns = dbColumns;
            m_keyColumns = keyColumns;
            m_identityColumn = identityColumn;
        }

        #region プロパティ

        /// <summary>
        /// 接続
        /// </summary>
        public SqlConnection Connection
        {
            // Creates a bare SqlConnection on first read if none was assigned; every command is
            // pointed at whatever this returns at call time, so assigning a new connection affects
            // all later calls.
            get
            {
                if (m_connection == null)
                {
                    m_connection = new SqlConnection();
                }
                return m_connection;
            }
            set
            {
                m_connection = value;
            }
        }

        /// <summary>
        /// Fill の前にテーブルをクリアするか
        /// </summary>
        public bool ClearBeforeFill
        {
            get { return m_clearBeforeFill; }
            set { m_clearBeforeFill = value; }
        }

        /// <summary>
        /// INSERT/UPDATE/DELETE 用のデータアダプタ
        /// </summary>
        protected SqlDataAdapter Adapter
        {
            get
            {
                if (m_adapter == null)
                {
                    // Deferred until first needed, so the generated commands exist only after
                    // Fill, Update or ChangeTimeout has read Adapter.
                    InitAdapter();
                }
                return m_adapter;
            }
        }

        /// <summary>
        /// クエリのコマンド(0 番目が GetData/Fill の SELECT)
        /// </summary>
        protected SqlCommand[] CommandCollection
        {
            get
            {
                if (m_commandCollection == null)
                {
                    m_commandCollection = InitCommandCollection();
                }
                return m_commandCollection;
            }
        }

        #endregion

        #region 初期化

        /// <summary>
        /// クエリのコマンドを作成します。(0 番目が GetData/Fill の SELECT)
        /// </summary>
        protected abstract SqlCommand[] InitCommandCollection();

        /// <summary>
        /// 列とキーから INSERT/UPDATE/DELETE コマンドを作成します。
        /// </summary>
        private void InitAdapter()
        {
            // This TTable instance only supplies column types and is not kept.
            DataTable schema = new TTable();
            m_adapter = new SqlDataAdapter();

            string insCols = string.Empty;
            string insVals = string.Empty;
            string setCols = string.Empty;
            SqlCommand insert = new SqlCommand();
            SqlCommand update = new SqlCommand();
            // Example for 受信器設定 (columns 受信器ID, 受信器名称; key 受信器ID): INSERT INTO [受信器設定] ([受信器ID],
            // [受信器名称]) VALUES (@受信器ID, @受信器名称) and UPDATE [受信器設定] SET [受信器ID] = @受信器ID, [受信器名称] =
            // @受信器名称 WHERE ([受信器ID] = @Original_受信器ID).
            foreach (string col in m_dbColumns)
            {
                // The identity column is left out of INSERT and SET so the database assigns it; it
                // can still be a key, as No is for 操作履歴, and then appears only in WHERE.
                if (col == m_identityColumn)
                {
                    continue;
                }
                Type type = schema.Columns[col].DataType;
                insCols += (insCols.Length > 0 ? ", " : string.Empty) + "[" + col + "]";
                insVals += (insVals.Length > 0 ? ", " : string.Empty) + "@" + col;
                setCols += (setCols.Length > 0 ? ", " : string.Empty) + "[" + col + "] = @" + col;
                // Insert and SET parameters take the row's Current version, while the key
                // parameters below take the Original row version, so a row whose key was edited is
                // still located by the key it was loaded with.
                insert.Parameters.Add(SourceParam("@" + col, type, col, DataRowVersion.Current));
                update.Parameters.Add(SourceParam("@" + col, type, col, DataRowVersion.Current));
            }

            string where = string.Empty;
            SqlCommand delete = new SqlCommand();
            // Key conditions are joined with AND; for 送信器単位一覧 both 送信器ID and 単位 must match for
            // UPDATE and DELETE.
            foreach (string col in m_keyColumns)
            {
                Type type = schema.Columns[col].DataType;
                where += (where.Length > 0 ? " AND " : string.Empty) + "([" + col + "] = @Original_" + col + ")";
                update.Parameters.Add(SourceParam("@Original_" + col, type, col, DataRowVersion.Original));
                delete.Parameters.Add(SourceParam("@Original_" + col, type, col, DataRowVersion.Original));
            }

            // Table and column names are wrapped in brackets so they are read as identifiers; row
            // values travel only as parameters.
            insert.CommandText = "INSERT INTO [" + m_dbTable + "] (" + insCols + ") VALUES (" + insVals + ")";
            update.CommandText = "UPDATE [" + m_dbTable + "] SET " + setCols + " WHERE " + where;
            delete.CommandText = "DELETE FROM [" + m_dbTable + "] WHERE " + where;
            m_adapter.InsertCommand = insert;
            m_adapter.UpdateCommand = update;
            m_adapter.DeleteCommand = delete;
        }

        /// <summary>
        /// 列の型に対応する SqlDbType
        /// </summary>
        private static SqlDbType ToSqlDbType(Type type)
        {
            // DateTime maps to DateTime2; any type not listed here, string included, falls through
            // to VarChar.
            if (type == typeof(DateTime)) return SqlDbType.DateTime2;
            if (type == typeof(int)) return SqlDbType.Int;
            if (type == typeof(float)) return SqlDbType.Real;
            if (type == typeof(bool)) return SqlDbType.Bit;
            if (type == typeof(byte)) return SqlDbType.TinyInt;
            if (type == typeof(short)) return SqlDbType.SmallInt;
            return SqlDbType.VarChar;
        }

        /// <summary>
        /// 行の値を受け取るパラメータを作成します。
        /// </summary>
        private static SqlParameter SourceParam(string name, Type type, string sourceColumn, DataRowVersion version)
        {
            SqlParameter param = new SqlParameter(name, ToSqlDbType(type));
            // SourceColumn and SourceVersion let the data adapter copy each row's value into the
            // parameter while Update runs.
            param.SourceColumn = sourceColumn;
            param.SourceVersion = version;
            return param;
        }

        /// <summary>
        /// クエリのコマンドを作成します。
        /// </summary>
        protected static SqlCommand NewCommand(string commandText, params SqlParameter[] parameters)
        {
            // Parameters keep the order given, which matters because PrepareCommand fills values
            // by position.
            SqlCommand command = new SqlCommand();
            command.CommandText = commandText;
            foreach (SqlParameter param in parameters)
            {
                command.Parameters.Add(param);
            }
            return command;
        }

        /// <summary>
        /// クエリのパラメータを作成します。
        /// </summary>
        protected static SqlParameter Param(string name, SqlDbType type)
        {
            return new SqlParameter(name, type);
        }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// すべてのコマンドのタイムアウト(秒)を変更します。
        /// </summary>
        public void ChangeTimeout(int timeout)
        {
            // Reading CommandCollection and Adapter here creates both if needed, so the timeout
            // also reaches commands not yet run.
            foreach (SqlCommand command in CommandCollection)
            {
                command.CommandTimeout = timeout;
            }
            Adapter.InsertCommand.CommandTimeout = timeout;
            Adapter.UpdateCommand.CommandTimeout = timeout;
            Adapter.DeleteCommand.CommandTimeout = timeout;
        }

        /// <summary>
        /// テーブルにデータを読み込みます。
        /// </summary>
        public virtual int Fill(TTable dataTable)
        {
            // Fill and GetData both run command 0, the unfiltered SELECT of the subclass.
            return FillBy(dataTable, 0);
        }

        /// <summary>
        /// データを読み込んだテーブルを返します。
        /// </summary>
        public virtual TTable GetData()
        {
            return GetDataBy(0);
        }

        /// <summary>
        /// テーブルの変更をデータベースに反映します。
        /// </summary>
        public virtual int Update(TTable dataTable)
        {
            // A whole table or a single row both go through UpdateRows; the single row is wrapped
            // in a one-element array.
            return UpdateRows(dataTable, null);
        }

        /// <summary>
        /// 行の変更をデータベースに反映します。
        /// </summary>
        public virtual int Update(DataRow dataRow)
        {
            return UpdateRows(null, new DataRow[] { dataRow });
        }

        #endregion

        #region 実行

        /// <summary>
        /// 接続が閉じていれば開きます。
        /// </summary>
        /// <returns>開く前に閉じていたか</returns>
        private bool OpenIfClosed()
        {
            // Testing the Open flag, not equality, treats any state without it as closed; the
            // return value tells the caller whether it must close afterwards.
            if ((Connection.State & ConnectionState.Open) != ConnectionState.Open)
            {
                Connection.Open();
                return true;
            }
            return false;
        }

        /// <summary>
        /// コマンドに接続と値を設定します。
        /// </summary>
        private SqlCommand PrepareCommand(int index, object[] values)
        {
            // Command objects are reused across calls, so each call overwrites the previous
            // values; values[i] goes to Parameters[i] in Param order, null becomes DBNull.Value,
            // and the SQL text then binds the parameters by name.
            SqlCommand command = CommandCollection[index];
            command.Connection = Connection;
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters[i].Value = values[i] ?? DBNull.Value;
            }
            return command;
        }

        /// <summary>
        /// 指定のクエリでテーブルにデータを読み込みます。
        /// </summary>
        protected int FillBy(TTable dataTable, int index, params object[] values)
        {
            SqlCommand command = PrepareCommand(index, values);
            // Opening happens after the command is prepared, and the finally block closes only a
            // connection this call opened, so a connection the caller opened stays open.
            bool opened = OpenIfClosed();
            try
            {
                // The one shared adapter gets the chosen query as its SelectCommand on every fill.
                Adapter.SelectCommand = command;
                if (ClearBeforeFill)
                {
                    dataTable.Clear();
                }
                return Adapter.Fill(dataTable);
            }
            finally
            {
                if (opened)
                {
                    Connection.Close();
                }
            }
        }

        /// <summary>
        /// 指定のクエリでデータを読み込んだテーブルを返します。
        /// </summary>
        protected TTable GetDataBy(int index, params object[] values)
        {
            // Each call returns a new table, so ClearBeforeFill makes no visible difference here.
            TTable dataTable = new TTable();
            FillBy(dataTable, index, values);
            return dataTable;
        }

        /// <summary>
        /// 指定のクエリ(更新・削除)を実行します。
        /// </summary>
        /// <returns>影響を受けた行数</returns>
        protected int ExecuteBy(int index, params object[] values)
        {
            SqlCommand command = PrepareCommand(index, values);
            bool opened = OpenIfClosed();
            try
            {
                // Returns the affected row count, for example 0 when DeleteQuery finds no rows at
                // or before the date.
                return command.ExecuteNonQuery();
            }
            finally
            {
                if (opened)
                {
                    Connection.Close();
                }
            }
        }

        /// <summary>
        /// テーブルまたは行の変更をデータベースに反映します。
        /// </summary>
        private int UpdateRows(TTable dataTable, DataRow[] dataRows)
        {
            SqlDataAdapter adapter = Adapter;
            // The generated commands are given the current Connection on every update, since
            // InitAdapter leaves them without one.
            adapter.InsertCommand.Connection = Connection;
            adapter.UpdateCommand.Connection = Connection;
            adapter.DeleteCommand.Connection = Connection;
            bool opened = OpenIfClosed();
            try
            {
                if (dataTable != null)
                {
                    // The data adapter runs INSERT, UPDATE or DELETE for each row according to its
                    // RowState and returns how many rows it changed.
                    return adapter.Update(dataTable);
                }
                return adapter.Update(dataRows);
            }
            finally
            {
                if (opened)
                {
                    Connection.Close();
                }
            }
        }

        #endregion
    }

    #endregion

    #region 収録データ(MDB)

    /// <summary>
    /// 収録ファイル(m8lg.mdb)の 収録データ TableAdapter (OleDb)
    /// </summary>
    public partial class 収録データTableAdapter : Component
    {
        private OleDbConnection m_connection;
        private OleDbDataAdapter m_adapter;
        /// <summary>
        /// Built on the first call together with m_adapter and then reused, with new parameter
        /// values each time.
        /// </summary>
        private OleDbCommand m_commandBeforeDate;

        /// <summary>
        /// 接続
        /// </summary>
        public OleDbConnection Connection
        {
            get
            {
                if (m_connection == null)
                {
                    m_connection = new OleDbConnection();
                }
                return m_connection;
            }
            set
            {
                m_connection = value;
            }
        }

        /// <summary>
        /// 指定日付より前で最も新しい日付のデータを取得します。
        /// </summary>
        /// <param name="送信器ID">送信器ID</param>
        /// <param name="日付">日付</param>
        /// <param name="送信器ID1">送信器ID(副問い合わせ用)</param>
        public virtual dsLogData.収録データDataTable GetDataByBeforeDate(int 送信器ID, DateTime 日付, int 送信器ID1)
        {
            if (m_commandBeforeDate == null)
            {
                m_commandBeforeDate = new OleDbCommand();
                // OleDb binds "?" placeholders by position, so the transmitter ID is passed twice,
                // for the outer filter and for the subquery; the result holds that transmitter's
                // rows at the latest date earlier than 日付, or nothing when no earlier row exists.
                m_commandBeforeDate.CommandText = "SELECT 日付, 送信器ID, CH1, 単位1, CH2, 単位2, 収録間隔 FROM 収録データ " +
                    "WHERE (送信器ID = ?) AND (日付 = (SELECT MAX(日付) FROM 収録データ WHERE (日付 < ?) AND (送信器ID = ?)))";
                m_commandBeforeDate.Parameters.Add(new OleDbParameter("送信器ID", OleDbType.Integer));
                m_commandBeforeDate.Parameters.Add(new OleDbParameter("日付", OleDbType.Date));
                m_commandBeforeDate.Parameters.Add(new OleDbParameter("送信器ID1", OleDbType.Integer));
                m_adapter = new OleDbDataAdapter();
                m_adapter.SelectCommand = m_commandBeforeDate;
            }
            m_commandBeforeDate.Connection = Connection;
            m_commandBeforeDate.Parameters[0].Value = 送信器ID;
            m_commandBeforeDate.Parameters[1].Value = 日付;
            m_commandBeforeDate.Parameters[2].Value = 送信器ID1;

            dsLogData.収録データDataTable dataTable = new dsLogData.収録データDataTable();
            // The prior state is kept so that the connection is closed afterwards only if it was
            // Closed before the call.
            ConnectionState previous = Connection.State;
            if ((previous & ConnectionState.Open) != ConnectionState.Open)
            {
                Connection.Open();
            }
            try
            {
                // Each call fills a brand-new table, so rows never pile up across calls.
                m_adapter.Fill(dataTable);
            }
            finally
            {
                if (previous == ConnectionState.Closed)
                {
                    Connection.Close();
                }
            }
            return dataTable;
        }
    }

    #endregion

    #region 収録データ_SQLServer

    /// <summary>
    /// SQL Server の 収録データ TableAdapter
    /// </summary>
    public partial class 収録データ_SQLServerTableAdapter : dsLogDataTableAdapterBase<dsLogData.収録データ_SQLServerDataTable>
    {
        /// <summary>基本の SELECT</summary>
        private const string SELECT_LOG = "SELECT 日付, 送信器ID, CH1, 単位1, CH2, 単位2, 収録間隔, 警報 FROM 収録データ";
        /// <summary>
        /// TOP 1 with an ORDER BY picks a single row in queries 7, 8 and 11.
        /// </summary>
        private const string SELECT_LOG_TOP1 = "SELECT TOP 1 日付, 送信器ID, CH1, 単位1, CH2, 単位2, 収録間隔, 警報 FROM 収録データ";

        /// <summary>
        /// 日付 plus 送信器ID is the key that locates one log row for the generated UPDATE and DELETE.
        /// </summary>
        public 収録データ_SQLServerTableAdapter()
            : base("収録データ", new string[] { "日付", "送信器ID", "CH1", "単位1", "CH2", "単位2", "収録間隔", "警報" }, new string[] { "日付", "送信器ID" })
        {
        }

        protected override SqlCommand[] InitCommandCollection()
        {
            // Query 1 groups rows per transmitter for the newest date, the oldest date and the row
            // count, then joins back to the row at the newest date to take its units and interval.
            return new SqlCommand[] {
                // 0: GetData
                NewCommand(SELECT_LOG + " ORDER BY 日付, 送信器ID"),
                // 1: GetDataByTotalDataNum 送信器ごとの最新日付・最古日付・総データ数と最新データの単位・収録間隔
                NewCommand("SELECT 集計.送信器ID, 集計.日付, 集計.最古日付, 集計.総データ数, 最新.単位1, 最新.単位2, 最新.収録間隔 " +
                    "FROM (SELECT 送信器ID, MAX(日付) AS 日付, MIN(日付) AS 最古日付, COUNT(*) AS 総データ数 FROM 収録データ GROUP BY 送信器ID) AS 集計 " +
                    "LEFT OUTER JOIN 収録データ AS 最新 ON 最新.送信器ID = 集計.送信器ID AND 最新.日付 = 集計.日付 " +
                    "ORDER BY 集計.送信器ID"),
                // 2: GetDataByOneData
                NewCommand(SELECT_LOG + " WHERE (送信器ID = @送信器ID) AND (日付 = @日付)",
                    Param("@送信器ID", SqlDbType.Int), Param("@日付", SqlDbType.DateTime2)),
                // 3: GetDataByKeySameData
                NewCommand(SELECT_LOG + " WHERE (送信器ID = @送信器ID) AND (日付 = @日付)",
                    Param("@送信器ID", SqlDbType.Int), Param("@日付", SqlDbType.DateTime2)),
                // 4: GetDataByPeriodAll
                NewCommand(SELECT_LOG + " WHERE (送信器ID = @送信器ID) AND (日付 BETWEEN @開始日付 AND @終了日付) ORDER BY 日付",
                    Param("@送信器ID", SqlDbType.Int), Param("@開始日付", SqlDbType.DateTime2), Param("@終了日付", SqlDbType.DateTime2)),
                // 5: GetDataByPeriod
                NewCommand(SELECT_LOG + " WHERE (送信器ID = @送信器ID) AND (日付 BETWEEN @開始日付 AND @終了日付) ORDER BY 日付",
                    Param("@送信器ID", SqlDbType.Int), Param("@開始日付", SqlDbType.DateTime2), Param("@終了日付", SqlDbType.DateTime2)),
                // 6: GetDataByPeriod20000
                NewCommand("SELECT TOP 20000 日付, 送信器ID, CH1, 単位1, CH2, 単位2, 収録間隔, 警報 FROM 収録データ " +
                    "WHERE (送信器ID = @送信器ID) AND (日付 BETWEEN @開始日付 AND @終了日付) ORDER BY 日付",
                    Param("@送信器ID", SqlDbType.Int), Param("@開始日付", SqlDbType.DateTime2), Param("@終了日付", SqlDbType.DateTime2)),
                // 7: GetDataByBeforeDate 指定日付より前の最新データ
                NewCommand(SELECT_LOG_TOP1 + " WHERE (送信器ID = @送信器ID) AND (日付 < @日付) ORDER BY 日付 DESC",
                    Param("@送信器ID", SqlDbType.Int), Param("@日付", SqlDbType.DateTime2)),
                // 8: GetDataByAfterDate 指定日付より後の最古データ
                NewCommand(SELECT_LOG_TOP1 + " WHERE (送信器ID = @送信器ID) AND (日付 > @日付) ORDER BY 日付",
                    Param("@送信器ID", SqlDbType.Int), Param("@日付", SqlDbType.DateTime2)),
                // 9: GetDataByGroupBeforeDaysCount 指定日付以前のデータ数
                NewCommand("SELECT 送信器ID, MAX(日付) AS 日付, COUNT(*) AS データ数 FROM 収録データ " +
                    "WHERE (送信器ID = @送信器ID) AND (日付 <= @日付) GROUP BY 送信器ID",
                    Param("@送信器ID", SqlDbType.Int), Param("@日付", SqlDbType.DateTime2)),
                // 10: GetDataByMinMaxCountData
                NewCommand("SELECT 送信器ID, MAX(日付) AS 日付, MIN(日付) AS 最古日付, COUNT(*) AS 総データ数 FROM 収録データ " +
                    "WHERE (送信器ID = @送信器ID) GROUP BY 送信器ID",
                    Param("@送信器ID", SqlDbType.Int)),
                // 11: GetDataByIDUnit 単位を使っているデータの有無
                NewCommand(SELECT_LOG_TOP1 + " WHERE (送信器ID = @送信器ID) AND ((単位1 = @単位1) OR (単位2 = @単位2))",
                    Param("@送信器ID", SqlDbType.Int), Param("@単位1", SqlDbType.VarChar), Param("@単位2", SqlDbType.VarChar)),
                // 12: GetDataByLogTopMinDataLossDate 抽出開始日付から基準日時までの欠測データ
                NewCommand(SELECT_LOG + " WHERE (送信器ID = @送信器ID) AND (日付 BETWEEN @開始日付 AND @基準日付) " +
                    "AND ((CH1 IN (65536, 32763)) OR (CH2 IN (65536, 32763))) ORDER BY 日付",
                    Param("@送信器ID", SqlDbType.Int), Param("@基準日付", SqlDbType.DateTime2), Param("@開始日付", SqlDbType.DateTime2)),
                // 13: DeleteQuery 指定日付以前を削除
                NewCommand("DELETE FROM 収録データ WHERE (送信器ID = @送信器ID) AND (日付 <= @日付)",
                    Param("@送信器ID", SqlDbType.Int), Param("@日付", SqlDbType.DateTime2)),
                // 14: DeleteQueryDataLoss 指定日付の欠測データを削除
                NewCommand("DELETE FROM 収録データ WHERE (送信器ID = @送信器ID) AND (日付 = @日付) AND ((CH1 = @CH1) OR (CH2 = @CH2))",
                    Param("@送信器ID", SqlDbType.Int), Param("@日付", SqlDbType.DateTime2), Param("@CH1", SqlDbType.Real), Param("@CH2", SqlDbType.Real)),
            };
        }

        public virtual dsLogData.収録データ_SQLServerDataTable GetDataByTotalDataNum()
        {
            return GetDataBy(1);
        }

        public virtual dsLogData.収録データ_SQLServerDataTable GetDataByOneData(int 送信器ID, DateTime 日付)
        {
            return GetDataBy(2, 送信器ID, 日付);
        }

        public virtual dsLogData.収録データ_SQLServerDataTable GetDataByKeySameData(int 送信器ID, DateTime 日付)
        {
            return GetDataBy(3, 送信器ID, 日付);
        }

        public virtual dsLogData.収録データ_SQLServerDataTable GetDataByPeriodAll(int 送信器ID, DateTime 開始日付, DateTime 終了日付)
        {
            // BETWEEN includes both ends, so rows stamped exactly at 開始日付 or 終了日付 are returned.
            return GetDataBy(4, 送信器ID, 開始日付, 終了日付);
        }

        public virtual dsLogData.収録データ_SQLServerDataTable GetDataByPeriod(int 送信器ID, DateTime 開始日付, DateTime 終了日付)
        {
            return GetDataBy(5, 送信器ID, 開始日付, 終了日付);
        }

        public virtual dsLogData.収録データ_SQLServerDataTable GetDataByPeriod20000(int 送信器ID, DateTime 開始日付, DateTime 終了日付)
        {
            // Same filter as GetDataByPeriod but capped at the first 20000 rows in date order, so
            // a long period returns only its earliest part.
            return GetDataBy(6, 送信器ID, 開始日付, 終了日付);
        }

        public virtual dsLogData.収録データ_SQLServerDataTable GetDataByBeforeDate(int 送信器ID, DateTime 日付)
        {
            // Returns at most one row, the newest row strictly before 日付; GetDataByAfterDate
            // returns the oldest row strictly after it.
            return GetDataBy(7, 送信器ID, 日付);
        }

        public virtual dsLogData.収録データ_SQLServerDataTable GetDataByAfterDate(int 送信器ID, DateTime 日付)
        {
            return GetDataBy(8, 送信器ID, 日付);
        }

        public virtual dsLogData.収録データ_SQLServerDataTable GetDataByGroupBeforeDaysCount(int 送信器ID, DateTime 日付)
        {
            // Returns at most one aggregate row: the latest date at or before 日付 and how many rows
            // lie in that range; no row when none qualify.
            return GetDataBy(9, 送信器ID, 日付);
        }

        public virtual dsLogData.収録データ_SQLServerDataTable GetDataByMinMaxCountData(int 送信器ID)
        {
            return GetDataBy(10, 送信器ID);
        }

        public virtual dsLogData.収録データ_SQLServerDataTable GetDataByIDUnit(int 送信器ID, string 単位1, string 単位2)
        {
            // Matches when either channel's unit equals the given unit; TOP 1 limits the result to
            // a single row.
            return GetDataBy(11, 送信器ID, 単位1, 単位2);
        }

        /// <summary>
        /// Keeps rows between 開始日付 and 基準日付 where either channel holds one of the two fixed values
        /// in the SQL, in date order.
        /// </summary>
        public virtual dsLogData.収録データ_SQLServerDataTable GetDataByLogTopMinDataLossDate(int 送信器ID, DateTime 基準日付, DateTime 開始日付)
        {
            // Arguments arrive as 基準日付 then 開始日付 to follow the Param order of query 12; the SQL
            // then uses them by name as BETWEEN 開始日付 AND 基準日付.
            return GetDataBy(12, 送信器ID, 基準日付, 開始日付);
        }

        public virtual int DeleteQuery(int 送信器ID, DateTime 日付)
        {
            // Removes every row of the transmitter dated at or before 日付, that date included.
            return ExecuteBy(13, 送信器ID, 日付);
        }

        public virtual int DeleteQueryDataLoss(int 送信器ID, DateTime 日付, float CH1, float CH2)
        {
            // The float channel values bind as Real; a row at that exact date is removed when
            // either channel equals its given value.
            return ExecuteBy(14, 送信器ID, 日付, CH1, CH2);
        }
    }

    #endregion

    #region 結合データ

    public partial class 結合データTableAdapter : dsLogDataTableAdapterBase<dsLogData.結合データDataTable>
    {
        public 結合データTableAdapter()
            : base("結合データ", new string[] { "日付", "送信器ID", "CH1", "単位1", "CH2", "単位2", "収録間隔", "警報" }, new string[] { "日付", "送信器ID" })
        {
        }

        protected override SqlCommand[] InitCommandCollection()
        {
            return new SqlCommand[] {
                NewCommand("SELECT 日付, 送信器ID, CH1, 単位1, CH2, 単位2, 収録間隔, 警報 FROM 結合データ ORDER BY 日付, 送信器ID"),
            };
        }
    }

    #endregion

    #region 設定データ

    public partial class 設定データTableAdapter : dsLogDataTableAdapterBase<dsLogData.設定データDataTable>
    {
        // 主キーがないため、更新・削除は項目名称で行を特定する
        public 設定データTableAdapter()
            : base("設定データ", new string[] { "項目名称", "設定値string", "設定値int", "設定値bool", "設定値DateTime" }, new string[] { "項目名称" })
        {
        }

        protected override SqlCommand[] InitCommandCollection()
        {
            return new SqlCommand[] {
                NewCommand("SELECT 項目名称, 設定値string, 設定値int, 設定値bool, 設定値DateTime FROM 設定データ"),
            };
        }
    }

    #endregion

    #region 受信器設定

    public partial class 受信器設定TableAdapter : dsLogDataTableAdapterBase<dsLogData.受信器設定DataTable>
    {
        public 受信器設定TableAdapter()
            : base("受信器設定", new string[] { "受信器ID", "受信器名称" }, new string[] { "受信器ID" })
        {
        }

        protected override SqlCommand[] InitCommandCollection()
        {
            return new SqlCommand[] {
                NewCommand("SELECT 受信器ID, 受信器名称 FROM 受信器設定 ORDER BY 受信器ID"),
                NewCommand("SELECT 受信器ID, 受信器名称 FROM 受信器設定 WHERE (受信器ID = @受信器ID)",
                    Param("@受信器ID", SqlDbType.Int)),
            };
        }

        /// <summary>
        /// Returns the rows whose 受信器ID equals the argument, or an empty table when none do.
        /// </summary>
        public virtual dsLogData.受信器設定DataTable GetDataByID(int 受信器ID)
        {
            return GetDataBy(1, 受信器ID);
        }
    }

    #endregion

    #region 送信器設定

    public partial class 送信器設定TableAdapter : dsLogDataTableAdapterBase<dsLogData.送信器設定DataTable>
    {
        /// <summary>
        /// Both queries share this column list, which matches the columns passed to the base for
        /// INSERT and UPDATE.
        /// </summary>
        private const string SELECT_TRN = "SELECT 送信器ID, 送信器名称, グループ番号, 単位1, 単位2, 最新日付, 最古日付, 収録間隔, 収録データ数 FROM 送信器設定";

        public 送信器設定TableAdapter()
            : base("送信器設定", new string[] { "送信器ID", "送信器名称", "グループ番号", "単位1", "単位2", "最新日付", "最古日付", "収録間隔", "収録データ数" }, new string[] { "送信器ID" })
        {
        }

        protected override SqlCommand[] InitCommandCollection()
        {
            return new SqlCommand[] {
                NewCommand(SELECT_TRN + " ORDER BY 送信器ID"),
                NewCommand(SELECT_TRN + " WHERE (送信器ID = @送信器ID)",
                    Param("@送信器ID", SqlDbType.Int)),
            };
        }

        public virtual dsLogData.送信器設定DataTable GetDataByID(int 送信器ID)
        {
            return GetDataBy(1, 送信器ID);
        }
    }

    #endregion

    #region グループ設定

    public partial class グループ設定TableAdapter : dsLogDataTableAdapterBase<dsLogData.グループ設定DataTable>
    {
        public グループ設定TableAdapter()
            : base("グループ設定", new string[] { "グループ番号", "グループ名称", "グループColor" }, new string[] { "グループ番号" })
        {
        }

        protected override SqlCommand[] InitCommandCollection()
        {
            return new SqlCommand[] {
                NewCommand("SELECT グループ番号, グループ名称, グループColor FROM グループ設定 ORDER BY グループ番号"),
            };
        }
    }

    #endregion

    #region メールアドレス設定

    public partial class メールアドレス設定TableAdapter : dsLogDataTableAdapterBase<dsLogData.メールアドレス設定DataTable>
    {
        /// <summary>
        /// No is both the identity column and the key, so inserts omit it while updates and deletes
        /// find rows by the No they were loaded with.
        /// </summary>
        public メールアドレス設定TableAdapter()
            : base("メールアドレス設定", new string[] { "No", "送信先アドレス送信可否", "送信先アドレス", "送信先グループ1", "送信先グループ2", "送信先グループ3",
                "送信先グループ4", "送信先グループ5", "送信先グループ6", "収録データ欠損時" }, new string[] { "No" }, "No")
        {
        }

        protected override SqlCommand[] InitCommandCollection()
        {
            return new SqlCommand[] {
                NewCommand("SELECT No, 送信先アドレス送信可否, 送信先アドレス, 送信先グループ1, 送信先グループ2, 送信先グループ3, " +
                    "送信先グループ4, 送信先グループ5, 送信先グループ6, 収録データ欠損時 FROM メールアドレス設定 ORDER BY No"),
            };
        }
    }

    #endregion

    #region ユーザー一覧

    public partial class ユーザー一覧TableAdapter : dsLogDataTableAdapterBase<dsLogData.ユーザー一覧DataTable>
    {
        private const string SELECT_USER = "SELECT ユーザーID, フルネーム, パスワード, 権限, 画像番号, 電子署名権限, 入力失敗回数, パスワード作成日時, ロックアウト日時 FROM ユーザー一覧";

        public ユーザー一覧TableAdapter()
            : base("ユーザー一覧", new string[] { "ユーザーID", "フルネーム", "パスワード", "権限", "画像番号", "電子署名権限", "入力失敗回数", "パスワード作成日時", "ロックアウト日時" },
                new string[] { "ユーザーID" })
        {
        }

        protected override SqlCommand[] InitCommandCollection()
        {
            return new SqlCommand[] {
                NewCommand(SELECT_USER + " ORDER BY ユーザーID"),
                NewCommand(SELECT_USER + " WHERE (ユーザーID = @ユーザーID)",
                    Param("@ユーザーID", SqlDbType.VarChar)),
                // 全ユーザーのロックを解除(入力失敗回数を設定し、ロックアウト日時を消す)
                NewCommand("UPDATE ユーザー一覧 SET 入力失敗回数 = @入力失敗回数, ロックアウト日時 = NULL",
                    Param("@入力失敗回数", SqlDbType.TinyInt)),
                NewCommand("DELETE FROM ユーザー一覧 WHERE (ユーザーID = @ユーザーID)",
                    Param("@ユーザーID", SqlDbType.VarChar)),
            };
        }

        public virtual dsLogData.ユーザー一覧DataTable GetDataByUserData(string ユーザーID)
        {
            return GetDataBy(1, ユーザーID);
        }

        /// <summary>
        /// The given count goes to every row, because the statement has no WHERE clause.
        /// </summary>
        public virtual int UpdateLockNum(int 入力失敗回数)
        {
            return ExecuteBy(2, 入力失敗回数);
        }

        public virtual int DeleteUserID(string ユーザーID)
        {
            // Removes only the user row; パスワード履歴 has its own DeleteUserID for that user's history.
            return ExecuteBy(3, ユーザーID);
        }
    }

    #endregion

    #region パスワード履歴

    public partial class パスワード履歴TableAdapter : dsLogDataTableAdapterBase<dsLogData.パスワード履歴DataTable>
    {
        public パスワード履歴TableAdapter()
            : base("パスワード履歴", new string[] { "ユーザーID", "No", "パスワード" }, new string[] { "ユーザーID", "No" })
        {
        }

        protected override SqlCommand[] InitCommandCollection()
        {
            return new SqlCommand[] {
                NewCommand("SELECT ユーザーID, No, パスワード FROM パスワード履歴 ORDER BY ユーザーID, No"),
                NewCommand("SELECT ユーザーID, No, パスワード FROM パスワード履歴 WHERE (ユーザーID = @ユーザーID) AND (パスワード = @パスワード)",
                    Param("@ユーザーID", SqlDbType.VarChar), Param("@パスワード", SqlDbType.VarChar)),
                NewCommand("SELECT ユーザーID, No, パスワード FROM パスワード履歴 WHERE (ユーザーID = @ユーザーID) ORDER BY No",
                    Param("@ユーザーID", SqlDbType.VarChar)),
                // ユーザーごとに 1 行
                NewCommand("SELECT ユーザーID, MIN(No) AS No FROM パスワード履歴 GROUP BY ユーザーID ORDER BY ユーザーID"),
                NewCommand("DELETE FROM パスワード履歴 WHERE (ユーザーID = @ユーザーID) AND (No = @No)",
                    Param("@ユーザーID", SqlDbType.VarChar), Param("@No", SqlDbType.Int)),
                // 古いものから指定番号までを削除
                NewCommand("DELETE FROM パスワード履歴 WHERE (ユーザーID = @ユーザーID) AND (No <= @No)",
                    Param("@ユーザーID", SqlDbType.VarChar), Param("@No", SqlDbType.Int)),
                NewCommand("DELETE FROM パスワード履歴 WHERE (ユーザーID = @ユーザーID)",
                    Param("@ユーザーID", SqlDbType.VarChar)),
                NewCommand("DELETE FROM パスワード履歴"),
            };
        }

        public virtual dsLogData.パスワード履歴DataTable GetDataByPassward(string ユーザーID, string パスワード)
        {
            return GetDataBy(1, ユーザーID, パスワード);
        }

        public virtual dsLogData.パスワード履歴DataTable GetDataByOrderBy(string ユーザーID)
        {
            return GetDataBy(2, ユーザーID);
        }

        public virtual dsLogData.パスワード履歴DataTable GetDataByUseIDGroup()
        {
            // Returns one row per user holding that user's smallest No.
            return GetDataBy(3);
        }

        public virtual int DeleteUserNo(string ユーザーID, int No)
        {
            // Removes exactly one entry, the one matching both user and No.
            return ExecuteBy(4, ユーザーID, No);
        }

        public virtual int DeleteNo(string ユーザーID, int No)
        {
            // Removes all of the user's entries with No up to and including the given No.
            return ExecuteBy(5, ユーザーID, No);
        }

        public virtual int DeleteUserID(string ユーザーID)
        {
            return ExecuteBy(6, ユーザーID);
        }

        public virtual int Delete()
        {
            // No WHERE clause: empties the whole table.
            return ExecuteBy(7);
        }
    }

    #endregion

    #region ユーザーID履歴

    public partial class ユーザーID履歴TableAdapter : dsLogDataTableAdapterBase<dsLogData.ユーザーID履歴DataTable>
    {
        public ユーザーID履歴TableAdapter()
            : base("ユーザーID履歴", new string[] { "No", "ユーザーID" }, new string[] { "No" })
        {
        }

        protected override SqlCommand[] InitCommandCollection()
        {
            return new SqlCommand[] {
                NewCommand("SELECT No, ユーザーID FROM ユーザーID履歴 ORDER BY No"),
                NewCommand("SELECT No, ユーザーID FROM ユーザーID履歴 ORDER BY No"),
                NewCommand("SELECT No, ユーザーID FROM ユーザーID履歴 WHERE (ユーザーID = @ユーザーID) ORDER BY No",
                    Param("@ユーザーID", SqlDbType.VarChar)),
                // 古いものから指定番号までを削除
                NewCommand("DELETE FROM ユーザーID履歴 WHERE (No <= @No)",
                    Param("@No", SqlDbType.Int)),
                NewCommand("DELETE FROM ユーザーID履歴"),
            };
        }

        public virtual dsLogData.ユーザーID履歴DataTable GetDataByOrder()
        {
            // Runs command 1, whose SQL is the same as command 0, so it returns all rows ordered
            // by No.
            return GetDataBy(1);
        }

        public virtual dsLogData.ユーザーID履歴DataTable GetDataByUserHistory(string ユーザーID)
        {
            return GetDataBy(2, ユーザーID);
        }

        public virtual int DeleteNo(int No)
        {
            // Removes every entry with No at or below the given value, across all users.
            return ExecuteBy(3, No);
        }

        public virtual int Delete()
        {
            return ExecuteBy(4);
        }
    }

    #endregion

    #region スケーリング設定

    public partial class スケーリング設定TableAdapter : dsLogDataTableAdapterBase<dsLogData.スケーリング設定DataTable>
    {
        public スケーリング設定TableAdapter()
            : base("スケーリング設定", new string[] { "送信器ID", "x1", "x2" }, new string[] { "送信器ID" })
        {
        }

        protected override SqlCommand[] InitCommandCollection()
        {
            return new SqlCommand[] {
                NewCommand("SELECT 送信器ID, x1, x2 FROM スケーリング設定 ORDER BY 送信器ID"),
                NewCommand("SELECT 送信器ID, x1, x2 FROM スケーリング設定 WHERE (送信器ID = @送信器ID)",
                    Param("@送信器ID", SqlDbType.Int)),
            };
        }

        public virtual dsLogData.スケーリング設定DataTable GetDataByID(int 送信器ID)
        {
            return GetDataBy(1, 送信器ID);
        }
    }

    #endregion

    #region トレンドグラフ単位一覧

    public partial class トレンドグラフ単位一覧TableAdapter : dsLogDataTableAdapterBase<dsLogData.トレンドグラフ単位一覧DataTable>
    {
        public トレンドグラフ単位一覧TableAdapter()
            : base("トレンドグラフ単位一覧", new string[] { "ID", "NO", "単位", "少数点位置" }, new string[] { "ID" })
        {
        }

        protected override SqlCommand[] InitCommandCollection()
        {
            return new SqlCommand[] {
                NewCommand("SELECT ID, NO, 単位, 少数点位置 FROM トレンドグラフ単位一覧 ORDER BY ID"),
                NewCommand("SELECT ID, NO, 単位, 少数点位置 FROM トレンドグラフ単位一覧 WHERE (単位 = @単位)",
                    Param("@単位", SqlDbType.VarChar)),
                NewCommand("DELETE FROM トレンドグラフ単位一覧 WHERE (ID = @ID)",
                    Param("@ID", SqlDbType.Int)),
            };
        }

        /// <summary>
        /// Matches the exact unit text and can return several IDs.
        /// </summary>
        public virtual dsLogData.トレンドグラフ単位一覧DataTable GetDataByUnit(string 単位)
        {
            return GetDataBy(1, 単位);
        }

        public virtual int DeleteQuery(int ID)
        {
            // Deletes by ID right away, without going through a DataTable.
            return ExecuteBy(2, ID);
        }
    }

    #endregion

    #region 送信器単位一覧

    public partial class 送信器単位一覧TableAdapter : dsLogDataTableAdapterBase<dsLogData.送信器単位一覧DataTable>
    {
        /// <summary>
        /// Both columns form the key, so an edited unit is written as an UPDATE located by the pair
        /// the row was loaded with.
        /// </summary>
        public 送信器単位一覧TableAdapter()
            : base("送信器単位一覧", new string[] { "送信器ID", "単位" }, new string[] { "送信器ID", "単位" })
        {
        }

        protected override SqlCommand[] InitCommandCollection()
        {
            return new SqlCommand[] {
                NewCommand("SELECT 送信器ID, 単位 FROM 送信器単位一覧 ORDER BY 送信器ID, 単位"),
                NewCommand("SELECT 送信器ID, 単位 FROM 送信器単位一覧 WHERE (送信器ID = @送信器ID) AND (単位 = @単位)",
                    Param("@送信器ID", SqlDbType.Int), Param("@単位", SqlDbType.VarChar)),
                NewCommand("SELECT 送信器ID, 単位 FROM 送信器単位一覧 WHERE (送信器ID = @送信器ID) ORDER BY 単位",
                    Param("@送信器ID", SqlDbType.Int)),
                NewCommand("DELETE FROM 送信器単位一覧 WHERE (送信器ID = @Original_送信器ID) AND (単位 = @Original_単位)",
                    Param("@Original_送信器ID", SqlDbType.Int), Param("@Original_単位", SqlDbType.VarChar)),
            };
        }

        public virtual dsLogData.送信器単位一覧DataTable GetDataByUnit(int 送信器ID, string 単位)
        {
            return GetDataBy(1, 送信器ID, 単位);
        }

        public virtual dsLogData.送信器単位一覧DataTable GetDataByID(int 送信器ID)
        {
            return GetDataBy(2, 送信器ID);
        }

        public virtual int Delete(int Original_送信器ID, string Original_単位)
        {
            // Same condition as the generated DELETE, but it runs at once with the given pair
            // instead of through a DataTable.
            return ExecuteBy(3, Original_送信器ID, Original_単位);
        }
    }

    #endregion

    #region 一覧データ

    public partial class 一覧データTableAdapter : dsLogDataTableAdapterBase<dsLogData.一覧データDataTable>
    {
        /// <summary>
        /// The key is 送信器ID alone, so the generated UPDATE and DELETE treat each transmitter as one
        /// row.
        /// </summary>
        public 一覧データTableAdapter()
            : base("一覧データ", new string[] { "送信器ID", "日付", "端末番号", "CH1", "単位1", "CH1少数点位置", "CH2", "単位2", "CH2少数点位置",
                "CH1測定警報", "CH2測定警報", "CH1積算データ", "CH2積算データ", "機器異常警報", "データ欠損警報", "収録状態", "電波強度", "電池", "グループ", "バージョン" },
                new string[] { "送信器ID" })
        {
        }

        protected override SqlCommand[] InitCommandCollection()
        {
            return new SqlCommand[] {
                NewCommand("SELECT 送信器ID, 日付, 端末番号, CH1, 単位1, CH1少数点位置, CH2, 単位2, CH2少数点位置, CH1測定警報, CH2測定警報, " +
                    "CH1積算データ, CH2積算データ, 機器異常警報, データ欠損警報, 収録状態, 電波強度, 電池, グループ, バージョン FROM 一覧データ ORDER BY 送信器ID"),
            };
        }
    }

    #endregion

    #region 警報履歴

    public partial class 警報履歴TableAdapter : dsLogDataTableAdapterBase<dsLogData.警報履歴DataTable>
    {
        private const string SELECT_ALARM = "SELECT 発生日時, 送信器ID, 送信器名, 警報内容, 機器異常警報, データ欠損警報, CH1測定警報, CH1, 単位1, CH2測定警報, CH2, 単位2 FROM 警報履歴";

        public 警報履歴TableAdapter()
            : base("警報履歴", new string[] { "発生日時", "送信器ID", "送信器名", "警報内容", "機器異常警報", "データ欠損警報", "CH1測定警報", "CH1", "単位1", "CH2測定警報", "CH2", "単位2" },
                new string[] { "発生日時", "送信器ID" })
        {
        }

        protected override SqlCommand[] InitCommandCollection()
        {
            // Query 1 sorts newest first and keeps 2000 rows, so older alarms are left out.
            return new SqlCommand[] {
                NewCommand(SELECT_ALARM + " ORDER BY 発生日時, 送信器ID"),
                // 新しいものから 2000 件
                NewCommand("SELECT TOP 2000 発生日時, 送信器ID, 送信器名, 警報内容, 機器異常警報, データ欠損警報, CH1測定警報, CH1, 単位1, CH2測定警報, CH2, 単位2 " +
                    "FROM 警報履歴 ORDER BY 発生日時 DESC"),
                NewCommand(SELECT_ALARM + " WHERE (送信器名 = @送信器名) ORDER BY 発生日時 DESC",
                    Param("@送信器名", SqlDbType.VarChar)),
                NewCommand(SELECT_ALARM + " WHERE (送信器名 = @送信器名) AND (発生日時 BETWEEN @開始日時 AND @終了日時) ORDER BY 発生日時 DESC",
                    Param("@送信器名", SqlDbType.VarChar), Param("@開始日時", SqlDbType.DateTime2), Param("@終了日時", SqlDbType.DateTime2)),
                NewCommand(SELECT_ALARM + " WHERE (発生日時 BETWEEN @開始日時 AND @終了日時) ORDER BY 発生日時 DESC",
                    Param("@開始日時", SqlDbType.DateTime2), Param("@終了日時", SqlDbType.DateTime2)),
                NewCommand(SELECT_ALARM + " WHERE (発生日時 = @発生日時) AND (送信器ID = @送信器ID)",
                    Param("@発生日時", SqlDbType.DateTime2), Param("@送信器ID", SqlDbType.Int)),
            };
        }

        public virtual dsLogData.警報履歴DataTable GetDataBy2000()
        {
            return GetDataBy(1);
        }

        public virtual dsLogData.警報履歴DataTable GetDataByTransmitterName(string 送信器名)
        {
            // Filters on the stored transmitter name, not the ID, and lists the newest alarms
            // first.
            return GetDataBy(2, 送信器名);
        }

        public virtual dsLogData.警報履歴DataTable GetDataByKeyPeriod(string 送信器名, DateTime 開始日時, DateTime 終了日時)
        {
            return GetDataBy(3, 送信器名, 開始日時, 終了日時);
        }

        public virtual dsLogData.警報履歴DataTable GetDataByPeriod(DateTime 開始日時, DateTime 終了日時)
        {
            return GetDataBy(4, 開始日時, 終了日時);
        }

        public virtual dsLogData.警報履歴DataTable GetDataByKey(DateTime 発生日時, int 送信器ID)
        {
            // Arguments go 発生日時 first and then 送信器ID, following the Param order of query 5.
            return GetDataBy(5, 発生日時, 送信器ID);
        }
    }

    #endregion

    #region 操作履歴

    public partial class 操作履歴TableAdapter : dsLogDataTableAdapterBase<dsLogData.操作履歴DataTable>
    {
        private const string SELECT_OP = "SELECT No, 日時, ユーザーID, フルネーム, 分類, 操作内容, コメント, 詳細情報 FROM 操作履歴";

        public 操作履歴TableAdapter()
            : base("操作履歴", new string[] { "No", "日時", "ユーザーID", "フルネーム", "分類", "操作内容", "コメント", "詳細情報" }, new string[] { "No" }, "No")
        {
        }

        protected override SqlCommand[] InitCommandCollection()
        {
            // Ties on 日時 are ordered by No DESC, so rows with the same timestamp always come out
            // in the same order.
            return new SqlCommand[] {
                NewCommand(SELECT_OP + " ORDER BY No"),
                // 新しいものから 2000 件
                NewCommand("SELECT TOP 2000 No, 日時, ユーザーID, フルネーム, 分類, 操作内容, コメント, 詳細情報 FROM 操作履歴 ORDER BY 日時 DESC, No DESC"),
                NewCommand(SELECT_OP + " WHERE (ユーザーID = @ユーザーID) ORDER BY 日時 DESC, No DESC",
                    Param("@ユーザーID", SqlDbType.VarChar)),
                NewCommand(SELECT_OP + " WHERE (日時 BETWEEN @開始日時 AND @終了日時) ORDER BY 日時 DESC, No DESC",
                    Param("@開始日時", SqlDbType.DateTime2), Param("@終了日時", SqlDbType.DateTime2)),
                NewCommand(SELECT_OP + " WHERE (ユーザーID = @ユーザーID) AND (日時 BETWEEN @開始日時 AND @終了日時) ORDER BY 日時 DESC, No DESC",
                    Param("@ユーザーID", SqlDbType.VarChar), Param("@開始日時", SqlDbType.DateTime2), Param("@終了日時", SqlDbType.DateTime2)),
                NewCommand("INSERT INTO 操作履歴 (日時, ユーザーID, フルネーム, 分類, 操作内容, コメント, 詳細情報) " +
                    "VALUES (@日時, @ユーザーID, @フルネーム, @分類, @操作内容, @コメント, @詳細情報)",
                    Param("@日時", SqlDbType.DateTime2), Param("@ユーザーID", SqlDbType.VarChar), Param("@フルネーム", SqlDbType.VarChar),
                    Param("@分類", SqlDbType.VarChar), Param("@操作内容", SqlDbType.VarChar), Param("@コメント", SqlDbType.NVarChar),
                    Param("@詳細情報", SqlDbType.VarChar)),
            };
        }

        public virtual dsLogData.操作履歴DataTable GetDataBy2000()
        {
            return GetDataBy(1);
        }

        public virtual dsLogData.操作履歴DataTable GetDataByUserID(string ユーザーID)
        {
            return GetDataBy(2, ユーザーID);
        }

        public virtual dsLogData.操作履歴DataTable GetDataByPeriod(DateTime 開始日時, DateTime 終了日時)
        {
            return GetDataBy(3, 開始日時, 終了日時);
        }

        public virtual dsLogData.操作履歴DataTable GetDataByUserIDPeriod(string ユーザーID, DateTime 開始日時, DateTime 終了日時)
        {
            return GetDataBy(4, ユーザーID, 開始日時, 終了日時);
        }

        public virtual int Insert(DateTime? 日時, string ユーザーID, string フルネーム, string 分類, string 操作内容, string コメント, string 詳細情報)
        {
            // Runs command 5 directly rather than the generated INSERT, so No is left to the
            // database; a null 日時 becomes DBNull here, and null strings become DBNull in
            // PrepareCommand. コメント binds as NVarChar while the other text binds as VarChar.
            return ExecuteBy(5, 日時.HasValue ? (object)日時.Value : DBNull.Value, ユーザーID, フルネーム, 分類, 操作内容, コメント, 詳細情報);
        }
    }

    #endregion
}
