// SQL Server の代用品（スタンドイン）：インスタンスとデータベースの置き場所、エラー番号の対応。
// 本物の SQL Server（System.Data.SqlClient の接続先）の代わりに、環境変数 MD8_SQL_ROOT が指す
// フォルダの直下のフォルダ 1 つを 1 インスタンス、その中の「<データベース名>.sqlite」を
// SQLite（Mono.Data.Sqlite）のデータベースファイルとして扱う。
using System;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    /// <summary>
    /// インスタンス・データベースの場所を決め、SQLite の接続を開く
    /// </summary>
    internal static class SqlServerHome
    {
        #region 定数
        /// <summary>インスタンスのフォルダを置くフォルダを指す環境変数</summary>
        public const string ROOT_ENV = "MD8_SQL_ROOT";
        /// <summary>データベース容量の上限(MB)を変える環境変数（試験用。なければ Express の 10GB）</summary>
        public const string MAXSIZE_ENV = "MD8_SQL_MAXSIZE_MB";
        /// <summary>データベースファイルの拡張子</summary>
        public const string DB_EXTENSION = ".sqlite";
        /// <summary>既定インスタンス名</summary>
        public const string DEFAULT_INSTANCE = "MSSQLSERVER";
        /// <summary>SQL Server 2012 Express のデータベース容量上限 10GB</summary>
        public const long EXPRESS_MAX_BYTES = 10L * 1024 * 1024 * 1024;
        #endregion

        #region サーバー名・インスタンス
        /// <summary>
        /// サーバー名がこのマシンを指すかどうか
        /// </summary>
        public static bool IsLocalServer(string server)
        {
            string s = server.Trim();
            if (s.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase) || s.StartsWith("np:", StringComparison.OrdinalIgnoreCase))
            {
                s = s.Substring(s.IndexOf(':') + 1);
            }
            int comma = s.IndexOf(',');
            if (comma >= 0)
            {
                s = s.Substring(0, comma);
            }
            return s == "." || string.Equals(s, "(local)", StringComparison.OrdinalIgnoreCase)
                || string.Equals(s, "localhost", StringComparison.OrdinalIgnoreCase)
                || s == "127.0.0.1"
                || string.Equals(s, Environment.MachineName, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Data Source（サーバー名\インスタンス名）からインスタンスのフォルダを求める。
        /// 見つからなければ SQL Server と同じく接続エラーの SqlException を投げる。
        /// </summary>
        public static string InstanceFolder(string dataSource)
        {
            string server = dataSource ?? string.Empty;
            string instance = DEFAULT_INSTANCE;
            int sep = server.IndexOf('\\');
            if (sep >= 0)
            {
                instance = server.Substring(sep + 1).Trim();
                server = server.Substring(0, sep);
            }

            // Any host other than this machine fails at once with error 53, while the real client
            // tries to reach it over the network.
            if (server.Trim().Length == 0 || !IsLocalServer(server))
            {
                // 他のマシンのサーバーには届かない
                throw new SqlException(53, "A network-related or instance-specific error occurred while establishing a connection to SQL Server. The server was not found or was not accessible. Verify that the instance name is correct and that SQL Server is configured to allow remote connections. (provider: Named Pipes Provider, error: 40 - Could not open a connection to SQL Server)");
            }

            string root = Environment.GetEnvironmentVariable(ROOT_ENV);
            string folder = null;
            if (!string.IsNullOrEmpty(root) && Directory.Exists(root))
            {
                foreach (string dir in Directory.GetDirectories(root))
                {
                    if (string.Equals(Path.GetFileName(dir), instance, StringComparison.OrdinalIgnoreCase))
                    {
                        folder = dir;
                        break;
                    }
                }
            }
            if (folder == null)
            {
                // インスタンスがない
                throw new SqlException(-1, "A network-related or instance-specific error occurred while establishing a connection to SQL Server. The server was not found or was not accessible. Verify that the instance name is correct and that SQL Server is configured to allow remote connections. (provider: SQL Network Interfaces, error: 26 - Error Locating Server/Instance Specified)");
            }
            return folder;
        }

        /// <summary>
        /// インスタンスのフォルダ一覧（列挙用）
        /// </summary>
        public static string[] InstanceFolders()
        {
            string root = Environment.GetEnvironmentVariable(ROOT_ENV);
            if (string.IsNullOrEmpty(root) || !Directory.Exists(root))
            {
                return new string[0];
            }
            string[] dirs = Directory.GetDirectories(root);
            Array.Sort(dirs, StringComparer.Ordinal);
            return dirs;
        }
        #endregion

        #region データベースファイル
        /// <summary>
        /// データベースのファイル。存在しなければ null
        /// </summary>
        public static string DatabaseFile(string instanceFolder, string database)
        {
            foreach (string file in Directory.GetFiles(instanceFolder, "*" + DB_EXTENSION))
            {
                if (string.Equals(Path.GetExtension(file), DB_EXTENSION, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(Path.GetFileNameWithoutExtension(file), database, StringComparison.OrdinalIgnoreCase))
                {
                    return file;
                }
            }
            return null;
        }

        /// <summary>
        /// 新しく作るデータベースのファイル名
        /// </summary>
        public static string NewDatabaseFile(string instanceFolder, string database)
        {
            return Path.Combine(instanceFolder, database + DB_EXTENSION);
        }

        /// <summary>
        /// データベースファイルと WAL の付属ファイルを削除
        /// </summary>
        public static void DeleteDatabaseFiles(string file)
        {
            File.Delete(file + "-wal");
            File.Delete(file + "-shm");
            File.Delete(file);
        }

        /// <summary>
        /// Windows 形式のパス（\ 区切り）をこのマシンのパスに直す
        /// </summary>
        public static string LocalPath(string path)
        {
            return path.Replace('\\', '/');
        }

        /// <summary>
        /// SQLite の接続を開く。すべての接続を WAL にし、容量上限をページ数で設定する。
        /// </summary>
        public static SqliteConnection OpenSqlite(string file, bool create)
        {
            string cs = "Data Source=" + file + ";Journal Mode=WAL;Synchronous=Normal;Pooling=False;FailIfMissing=" + (create ? "False" : "True");
            SqliteConnection con = new SqliteConnection(cs);
            try
            {
                con.Open();
                long pageSize = Convert.ToInt64(Pragma(con, "PRAGMA page_size"));
                long maxPages = MaxBytes() / pageSize;
                Pragma(con, "PRAGMA max_page_count = " + maxPages.ToString(CultureInfo.InvariantCulture));
            }
            catch (SqliteException ex)
            {
                con.Dispose();
                throw FromSqlite(ex, Path.GetFileNameWithoutExtension(file));
            }
            return con;
        }

        /// <summary>
        /// インメモリの SQLite 接続（master データベースの代わり：ユーザーテーブルを持たない）
        /// </summary>
        public static SqliteConnection OpenMaster()
        {
            SqliteConnection con = new SqliteConnection("Data Source=:memory:;Pooling=False");
            con.Open();
            return con;
        }

        /// <summary>
        /// データベース容量の上限（バイト）
        /// </summary>
        private static long MaxBytes()
        {
            string mb = Environment.GetEnvironmentVariable(MAXSIZE_ENV);
            long n;
            if (!string.IsNullOrEmpty(mb) && long.TryParse(mb, NumberStyles.Integer, CultureInfo.InvariantCulture, out n) && n > 0)
            {
                return n * 1024 * 1024;
            }
            return EXPRESS_MAX_BYTES;
        }

        /// <summary>
        /// PRAGMA を 1 つ実行して最初の値を返す
        /// </summary>
        public static object Pragma(SqliteConnection con, string sql)
        {
            using (SqliteCommand cmd = con.CreateCommand())
            {
                cmd.CommandText = sql;
                return cmd.ExecuteScalar();
            }
        }
        #endregion

        #region エラー番号の対応
        /// <summary>
        /// SQLite のエラーを SQL Server のエラー番号・文言の SqlException に直す
        /// </summary>
        public static SqlException FromSqlite(SqliteException ex, string database)
        {
            // メッセージは "SQLite error\r\n<詳細>" の形。詳細の行を取り出す
            string detail = ex.Message;
            int nl = detail.LastIndexOf('\n');
            if (nl >= 0)
            {
                detail = detail.Substring(nl + 1).Trim();
            }

            switch (ex.ErrorCode)
            {
                case SQLiteErrorCode.Busy:
                case SQLiteErrorCode.Locked:
                    return new SqlException(-2, "Timeout expired.  The timeout period elapsed prior to completion of the operation or the server is not responding.", ex);
                case SQLiteErrorCode.Full:
                    return new SqlException(1105, "Could not allocate space for object in database '" + database + "' because the 'PRIMARY' filegroup is full. Create disk space by deleting unneeded files, dropping objects in the filegroup, adding additional files to the filegroup, or setting autogrowth on for existing files in the filegroup.", ex);
                // Every constraint failure except NOT NULL becomes primary-key error 2627 under a
                // made-up PK_ name. SQL Server instead uses 2601 for a unique index, 547 for CHECK
                // and foreign keys, and the constraint's own name.
                case SQLiteErrorCode.Constraint:
                    {
                        string target = After(detail, "failed:");
                        string table = target;
                        string column = string.Empty;
                        int dot = target.IndexOf('.');
                        if (dot >= 0)
                        {
                            table = target.Substring(0, dot);
                            column = target.Substring(dot + 1);
                            int comma = column.IndexOf(',');
                            if (comma >= 0)
                            {
                                column = column.Substring(0, comma);
                            }
                        }
                        if (detail.StartsWith("NOT NULL", StringComparison.OrdinalIgnoreCase))
                        {
                            return new SqlException(515, "Cannot insert the value NULL into column '" + column + "', table '" + database + ".dbo." + table + "'; column does not allow nulls. INSERT fails.\r\nThe statement has been terminated.", ex);
                        }
                        return new SqlException(2627, "Violation of PRIMARY KEY constraint 'PK_" + table + "'. Cannot insert duplicate key in object 'dbo." + table + "'.\r\nThe statement has been terminated.", ex);
                    }
            }

            if (detail.StartsWith("no such table:", StringComparison.OrdinalIgnoreCase))
            {
                return new SqlException(208, "Invalid object name '" + After(detail, ":") + "'.", ex);
            }
            if (detail.StartsWith("no such column:", StringComparison.OrdinalIgnoreCase))
            {
                return new SqlException(207, "Invalid column name '" + After(detail, ":") + "'.", ex);
            }
            if (detail.EndsWith("already exists", StringComparison.OrdinalIgnoreCase))
            {
                return new SqlException(2714, "There is already an object named '" + detail.Replace("already exists", string.Empty).Replace("table", string.Empty).Replace("index", string.Empty).Trim() + "' in the database.", ex);
            }
            if (detail.IndexOf("syntax error", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // Error 102 here wraps the SQLite detail instead of SQL Server's "Incorrect syntax
                // near" wording, so code that reads the message sees different text.
                return new SqlException(102, "Incorrect syntax (" + detail + ").", ex);
            }
            // Any other SQLite failure becomes number 50000, which SQL Server uses for RAISERROR
            // calls that pass a message string.
            return new SqlException(50000, detail, ex);
        }

        private static string After(string s, string mark)
        {
            int i = s.IndexOf(mark, StringComparison.Ordinal);
            return i < 0 ? s : s.Substring(i + mark.Length).Trim();
        }
        #endregion
    }
}
