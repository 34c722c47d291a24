// SQL Server の代用品（スタンドイン）：T-SQL の文を SQLite の文に直す規則と、SQLite にない
// サーバー向けの文（@@VERSION、sp_spaceused、sysdatabases、CREATE/DROP/BACKUP/RESTORE DATABASE など）の処理。
// 規則は文字列リテラルの外側だけに当てる。変換で加える値はパラメータで渡す。
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.SqlClient
{
    #region TsqlPlan
    /// <summary>
    /// 1 つの CommandText の実行方法：SQLite の文（と追加のパラメータ）か、サーバー処理
    /// </summary>
    internal sealed class TsqlPlan
    {
        /// <summary>SQLite に渡す文</summary>
        public string Sql;
        /// <summary>変換で加えたパラメータ</summary>
        public Dictionary<string, object> Parameters;
        /// <summary>サーバー処理（結果表を返す。結果のない処理は null を返す）</summary>
        public Func<SqlConnection, SqlCommand, DataTable> Server;
    }
    #endregion

    /// <summary>
    /// T-SQL → SQLite の変換
    /// </summary>
    internal static class TsqlTranslator
    {
        private const RegexOptions OPT = RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant;
        private const string LITERAL = @"N?'((?:[^']|'')*)'";
        private const string NAME = @"\[?(\w+)\]?";

        private static readonly ConcurrentDictionary<string, TsqlPlan> s_cache = new ConcurrentDictionary<string, TsqlPlan>();

        #region 規則
        // サーバー向けの文（文全体に一致させる）
        private static readonly Regex s_version = new Regex(@"^SELECT\s+@@VERSION$", OPT);
        private static readonly Regex s_spaceused = new Regex(@"^EXEC(?:UTE)?\s+sp_spaceused$", OPT);
        private static readonly Regex s_sysprocesses = new Regex(@"\bsysprocesses\b", OPT);
        private static readonly Regex s_sysdatabases = new Regex(@"^SELECT\s+\*\s+FROM\s+(?:master\.(?:dbo)?\.)?sysdatabases\s+WHERE\s+name\s*=\s*" + LITERAL + "$", OPT);
        private static readonly Regex s_createDb = new Regex(@"^CREATE\s+DATABASE\s+" + NAME + @"(?:\s+ON\b.*)?$", OPT);
        private static readonly Regex s_dropDb = new Regex(@"^DROP\s+DATABASE\s+" + NAME + "$", OPT);
        private static readonly Regex s_backup = new Regex(@"^BACKUP\s+DATABASE\s+" + NAME + @"\s+TO\s+DISK\s*=\s*" + LITERAL + @"(?:\s+WITH\b.*)?$", OPT);
        private static readonly Regex s_restore = new Regex(@"^RESTORE\s+DATABASE\s+" + NAME + @"\s+FROM\s+DISK\s*=\s*" + LITERAL + @"(?:\s+WITH\b.*)?$", OPT);
        private static readonly Regex s_detach = new Regex(@"^EXEC(?:UTE)?\s+sp_detach_db\s+(?:@dbname\s*=\s*)?N?'?\[?(\w+)\]?'?(?:\s*,.*)?$", OPT);
        private static readonly Regex s_noop = new Regex(@"^(?:EXEC(?:UTE)?\s+sp_configure\b.*|RECONFIGURE\b.*|DROP\s+LOGIN\b.*|KILL\s+\d+)$", OPT);
        private static readonly Regex s_shrink = new Regex(@"^DBCC\s+SHRINKFILE\s*\((.*)\)$", OPT);
        private static readonly Regex s_checkident = new Regex(@"^DBCC\s+CHECKIDENT\s*\(\s*'?\[?([^\s,'\]]+)\]?'?\s*,\s*RESEED\s*,\s*(\d+)\s*\)$", OPT);
        private static readonly Regex s_indexStats = new Regex(@"\bsys\.dm_db_index_physical_stats\b", OPT);
        private static readonly Regex s_alterIndex = new Regex(@"^ALTER\s+INDEX\s+(?:\[[^\]]+\]|\w+)\s+ON\s+(?:\[?dbo\]?\.)?(\[[^\]]+\]|\w+)\s+(?:REBUILD|REORGANIZE)\b.*$", OPT);
        private static readonly Regex s_objectCount = new Regex(@"^SELECT\s+COUNT\s*\(\s*\*\s*\)\s+FROM\s+sys\.objects\s+WHERE\s+object_id\s*=\s*OBJECT_ID\s*\(\s*" + LITERAL + @"\s*\)$", OPT);
        private static readonly Regex s_partitions = new Regex(@"^SELECT\s+object_name\s*\(\s*object_id\s*\)\s+AS\s+(\S+)\s*,\s*rows\s+FROM\s+sys\.partitions\s+WHERE\s+object_name\s*\(\s*object_id\s*\)\s*=\s*" + LITERAL + @"(?:\s+ORDER\s+BY\b.*)?$", OPT);
        private static readonly Regex s_rowcountDelete = new Regex(@"^SET\s+ROWCOUNT\s+(\d+)\s+DELETE\s+FROM\s+((?:\[?dbo\]?\.)?(?:\[[^\]]+\]|\w+))\s*WHERE\s+(.+?)\s+SET\s+ROWCOUNT\s+0$", OPT);
        private static readonly Regex s_addPrimaryKey = new Regex(@"^ALTER\s+TABLE\s+((?:\[?dbo\]?\.)?(?:\[[^\]]+\]|\w+))\s+ADD\s+(?:CONSTRAINT\s+\S+\s+)?PRIMARY\s+KEY\s*(?:CLUSTERED\s*|NONCLUSTERED\s*)?\((.+)\)$", OPT);

        // 文字列リテラルの外側に当てる置き換え
        private static readonly Regex s_literal = new Regex(@"'(?:[^']|'')*'", OPT);
        private static readonly Regex s_dbo = new Regex(@"(?:\[dbo\]|\bdbo)\s*\.\s*(?=[\[\w])", OPT);
        private static readonly Regex s_truncate = new Regex(@"^\s*TRUNCATE\s+TABLE\s+", OPT);
        private static readonly Regex s_datetime2 = new Regex(@"\bdatetime2\b(?:\s*\(\s*\d+\s*\))?", OPT);
        private static readonly Regex s_varcharMax = new Regex(@"\bn?varchar\s*\(\s*max\s*\)", OPT);
        private static readonly Regex s_collate = new Regex(@"\s+COLLATE\s+\w+", OPT);
        private static readonly Regex s_identity = new Regex(@"\b(?:int|bigint)\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)(?:\s+NOT\s+NULL)?", OPT);
        private static readonly Regex s_clustered = new Regex(@"\b(?:NON)?CLUSTERED\s+(?=INDEX\b)", OPT);
        private static readonly Regex s_dropIndexOn = new Regex(@"^\s*DROP\s+INDEX\s+(\[[^\]]+\]|\w+)\s+ON\s+\S+\s*$", OPT);
        private static readonly Regex s_top = new Regex(@"^(\s*SELECT\s+(?:DISTINCT\s+)?)TOP\s*(?:\(\s*(\d+|@\w+)\s*\)|(\d+|@\w+))\s+(.*)$", OPT);
        private static readonly Regex s_identityValue = new Regex(@"\bSCOPE_IDENTITY\s*\(\s*\)|@@IDENTITY\b", OPT);
        private static readonly Regex s_nPrefix = new Regex(@"(?<![\w\]])N$", RegexOptions.Singleline);
        private static readonly Regex s_schema = new Regex(@"^(?:\[dbo\]|dbo)\s*\.\s*", OPT);
        #endregion

        #region 変換
        /// <summary>
        /// CommandText の実行方法を求める（同じ文は覚えておく）
        /// </summary>
        public static TsqlPlan Translate(string commandText)
        {
            TsqlPlan plan;
            if (s_cache.TryGetValue(commandText, out plan))
            {
                return plan;
            }
            plan = Build(commandText.Trim().TrimEnd(';').Trim());
            if (s_cache.Count < 4096)
            {
                s_cache[commandText] = plan;
            }
            return plan;
        }

        private static TsqlPlan Build(string text)
        {
            Match m;
            if (s_version.IsMatch(text))
            {
                return ServerPlan((c, cmd) => Version());
            }
            if (s_spaceused.IsMatch(text))
            {
                return ServerPlan((c, cmd) => SpaceUsed(c));
            }
            if (s_sysprocesses.IsMatch(text))
            {
                return ServerPlan((c, cmd) => Sysprocesses());
            }
            if ((m = s_sysdatabases.Match(text)).Success)
            {
                string name = Unquote(m.Groups[1].Value);
                return ServerPlan((c, cmd) => Sysdatabases(c, name));
            }
            if ((m = s_createDb.Match(text)).Success)
            {
                string name = m.Groups[1].Value;
                return ServerPlan((c, cmd) => CreateDatabase(c, name));
            }
            if ((m = s_dropDb.Match(text)).Success)
            {
                string name = m.Groups[1].Value;
                return ServerPlan((c, cmd) => DropDatabase(c, name));
            }
            if ((m = s_backup.Match(text)).Success)
            {
                string name = m.Groups[1].Value;
                string path = Unquote(m.Groups[2].Value);
                return ServerPlan((c, cmd) => Backup(c, cmd, name, path));
            }
            if ((m = s_restore.Match(text)).Success)
            {
                string name = m.Groups[1].Value;
                string path = Unquote(m.Groups[2].Value);
                return ServerPlan((c, cmd) => Restore(c, name, path));
            }
            if ((m = s_detach.Match(text)).Success)
            {
                string name = m.Groups[1].Value;
                return ServerPlan((c, cmd) => Detach(c, name));
            }
            if (s_noop.IsMatch(text))
            {
                // サーバーの設定・ログイン・セッション操作：SQLite には当たるものがない
                return ServerPlan((c, cmd) => null);
            }
            if ((m = s_shrink.Match(text)).Success)
            {
                // ログファイルの切り詰め → WAL のチェックポイント、データファイルの圧縮 → VACUUM
                bool logOnly = m.Groups[1].Value.IndexOf("TRUNCATEONLY", StringComparison.OrdinalIgnoreCase) >= 0;
                // The arguments inside the parentheses are only searched for TRUNCATEONLY, and no
                // target size is kept, whereas SQL Server shrinks the named file toward the given
                // size.
                return new TsqlPlan { Sql = logOnly ? "PRAGMA wal_checkpoint(TRUNCATE)" : "VACUUM" };
            }
            if ((m = s_checkident.Match(text)).Success)
            {
                // If the table has no sqlite_sequence row, this UPDATE matches nothing and raises
                // no error, whereas SQL Server rejects RESEED on a table without an identity
                // column.
                TsqlPlan p = new TsqlPlan { Sql = "UPDATE sqlite_sequence SET seq = @__seq WHERE name = @__name" };
                p.Parameters = new Dictionary<string, object>();
                p.Parameters["@__seq"] = long.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
                p.Parameters["@__name"] = m.Groups[1].Value;
                return p;
            }
            if (s_indexStats.IsMatch(text))
            {
                // SQLite には索引の断片化率がない：再構築の候補はなし
                return ServerPlan((c, cmd) => Table(new string[] { "SchemaName", "ObjectName", "IndexName", "flag" }, new Type[] { typeof(string), typeof(string), typeof(string), typeof(double) }));
            }
            if ((m = s_alterIndex.Match(text)).Success)
            {
                // Group 1 is the table, so every index of that table is rebuilt, whereas SQL
                // Server's ALTER INDEX with a name rebuilds only the named index.
                return new TsqlPlan { Sql = "REINDEX " + m.Groups[1].Value };
            }
            if ((m = s_objectCount.Match(text)).Success)
            {
                // Only tables are counted, so the name of a view, procedure or other object gives
                // 0 here, while SQL Server's sys.objects would find it.
                TsqlPlan p = new TsqlPlan { Sql = "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @__name" };
                p.Parameters = new Dictionary<string, object>();
                p.Parameters["@__name"] = ObjectName(Unquote(m.Groups[1].Value));
                return p;
            }
            if ((m = s_partitions.Match(text)).Success)
            {
                string alias = m.Groups[1].Value;
                string table = ObjectName(Unquote(m.Groups[2].Value));
                return ServerPlan((c, cmd) => Partitions(c, cmd, alias, table));
            }
            if ((m = s_rowcountDelete.Match(text)).Success)
            {
                // SET ROWCOUNT n の DELETE → rowid を n 件に限った DELETE
                string table = Rewrite(m.Groups[2].Value);
                string where = Rewrite(m.Groups[3].Value);
                return new TsqlPlan { Sql = "DELETE FROM " + table + " WHERE rowid IN (SELECT rowid FROM " + table + " WHERE " + where + " LIMIT " + m.Groups[1].Value + ")" };
            }
            if ((m = s_addPrimaryKey.Match(text)).Success)
            {
                string table = ObjectName(m.Groups[1].Value);
                List<string> columns = new List<string>();
                foreach (string col in m.Groups[2].Value.Split(','))
                {
                    columns.Add(ObjectName(Regex.Replace(col.Trim(), @"\s+(ASC|DESC)$", string.Empty, OPT)));
                }
                return ServerPlan((c, cmd) => AddPrimaryKey(c, cmd, table, columns));
            }
            return new TsqlPlan { Sql = Rewrite(text) };
        }

        private static TsqlPlan ServerPlan(Func<SqlConnection, SqlCommand, DataTable> server)
        {
            return new TsqlPlan { Server = server };
        }

        /// <summary>
        /// 通常の文の書き換え（文字列リテラルの外側だけ）
        /// </summary>
        private static string Rewrite(string text)
        {
            StringBuilder sb = new StringBuilder();
            int pos = 0;
            foreach (Match lit in s_literal.Matches(text))
            {
                string outside = RewriteOutside(text.Substring(pos, lit.Index - pos));
                // N'...' の N を取る
                outside = s_nPrefix.Replace(outside, string.Empty);
                sb.Append(outside);
                sb.Append(lit.Value);
                pos = lit.Index + lit.Length;
            }
            sb.Append(RewriteOutside(text.Substring(pos)));
            string sql = sb.ToString();

            // DELETE FROM leaves sqlite_sequence untouched, so AUTOINCREMENT keeps counting
            // afterwards, whereas SQL Server's TRUNCATE TABLE resets the identity to its seed.
            sql = s_truncate.Replace(sql, "DELETE FROM ");
            sql = s_dropIndexOn.Replace(sql, "DROP INDEX $1");

            // TOP n → LIMIT n（先頭の SELECT のみ）
            Match m = s_top.Match(sql);
            if (m.Success)
            {
                string n = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
                sql = m.Groups[1].Value + m.Groups[4].Value + " LIMIT " + n;
            }
            return sql;
        }

        private static string RewriteOutside(string part)
        {
            part = s_dbo.Replace(part, string.Empty);
            part = s_identity.Replace(part, "INTEGER PRIMARY KEY AUTOINCREMENT");
            part = s_datetime2.Replace(part, "datetime");
            part = s_varcharMax.Replace(part, "text");
            // Dropping COLLATE leaves text comparisons on SQLite's default BINARY collation rather
            // than the named collation.
            part = s_collate.Replace(part, string.Empty);
            part = s_clustered.Replace(part, string.Empty);
            part = s_identityValue.Replace(part, "last_insert_rowid()");
            return part;
        }

        /// <summary>'' を ' に戻す</summary>
        private static string Unquote(string literalBody)
        {
            return literalBody.Replace("''", "'");
        }

        /// <summary>"dbo.名前" "[dbo].[名前]" → 名前</summary>
        private static string ObjectName(string name)
        {
            string n = s_schema.Replace(name.Trim(), string.Empty);
            if (n.StartsWith("[", StringComparison.Ordinal) && n.EndsWith("]", StringComparison.Ordinal))
            {
                n = n.Substring(1, n.Length - 2).Replace("]]", "]");
            }
            return n;
        }

        /// <summary>SQLite の識別子として囲む</summary>
        private static string Quote(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
        #endregion

        #region サーバー処理
        private static DataTable Table(string[] names, Type[] types)
        {
            DataTable t = new DataTable();
            for (int i = 0; i < names.Length; i++)
            {
                t.Columns.Add(names[i], types[i]);
            }
            return t;
        }

        /// <summary>
        /// SELECT @@VERSION：SQL Server 2012 Express として答える（容量上限 10GB と合わせる）
        /// </summary>
        private static DataTable Version()
        {
            DataTable t = Table(new string[] { "Column1" }, new Type[] { typeof(string) });
            t.Rows.Add("Microsoft SQL Server 2012 - 11.0.3000.0 (X64) Express Edition (64-bit) (stand-in over SQLite " + SqliteConnection.SQLiteVersion + ")");
            return t;
        }

        /// <summary>
        /// exec sp_spaceused：データベースの大きさ（ファイル＋WAL）と未割り当て領域（空きページ）
        /// </summary>
        private static DataTable SpaceUsed(SqlConnection c)
        {
            // SQL Server's sp_spaceused without arguments returns two result sets, but only the
            // first one, with these three columns, is built here.
            DataTable t = Table(new string[] { "database_name", "database_size", "unallocated space" }, new Type[] { typeof(string), typeof(string), typeof(string) });
            double size = 0;
            double free = 0;
            if (c.DatabaseFile != null)
            {
                size = new FileInfo(c.DatabaseFile).Length;
                if (File.Exists(c.DatabaseFile + "-wal"))
                {
                    size += new FileInfo(c.DatabaseFile + "-wal").Length;
                }
                free = Convert.ToDouble(SqlServerHome.Pragma(c.Inner, "PRAGMA freelist_count")) * Convert.ToDouble(SqlServerHome.Pragma(c.Inner, "PRAGMA page_size"));
            }
            const double MB = 1024.0 * 1024.0;
            t.Rows.Add(c.Database, (size / MB).ToString("0.00", CultureInfo.InvariantCulture) + " MB", (free / MB).ToString("0.00", CultureInfo.InvariantCulture) + " MB");
            return t;
        }

        /// <summary>
        /// master..sysprocesses：ほかのプロセスの接続は見えないので、切断する相手はない
        /// </summary>
        private static DataTable Sysprocesses()
        {
            // This table is always empty, whatever the query asks for, whereas SQL Server lists
            // its current sessions.
            return Table(new string[] { "spid" }, new Type[] { typeof(short) });
        }

        /// <summary>
        /// sysdatabases：データベースファイルがあれば 1 行
        /// </summary>
        private static DataTable Sysdatabases(SqlConnection c, string name)
        {
            DataTable t = Table(new string[] { "name", "dbid", "filename" }, new Type[] { typeof(string), typeof(short), typeof(string) });
            string file = SqlServerHome.DatabaseFile(c.InstanceFolder, name);
            if (file != null)
            {
                // Every database gets dbid 5 here, whereas SQL Server gives each database its own
                // id.
                t.Rows.Add(Path.GetFileNameWithoutExtension(file), (short)5, file);
            }
            return t;
        }

        /// <summary>
        /// CREATE DATABASE：空のデータベースファイルを作る（ファイル指定 ON/LOG ON は使わない）
        /// </summary>
        private static DataTable CreateDatabase(SqlConnection c, string name)
        {
            if (SqlServerHome.DatabaseFile(c.InstanceFolder, name) != null)
            {
                throw new SqlException(1801, "Database '" + name + "' already exists. Choose a different database name.");
            }
            using (SqliteConnection con = SqlServerHome.OpenSqlite(SqlServerHome.NewDatabaseFile(c.InstanceFolder, name), true))
            {
                SqlServerHome.Pragma(con, "PRAGMA user_version = 1");
            }
            return null;
        }

        /// <summary>
        /// DROP DATABASE：データベースファイルを削除
        /// </summary>
        private static DataTable DropDatabase(SqlConnection c, string name)
        {
            string file = SqlServerHome.DatabaseFile(c.InstanceFolder, name);
            if (file == null)
            {
                throw new SqlException(3701, "Cannot drop the database '" + name + "', because it does not exist or you do not have permission.");
            }
            if (string.Equals(c.Database, name, StringComparison.OrdinalIgnoreCase))
            {
                // Only this connection's current database is compared, and other open connections
                // to the same file are not checked, whereas SQL Server refuses the drop while any
                // session uses the database.
                throw new SqlException(3702, "Cannot drop database \"" + name + "\" because it is currently in use.");
            }
            SqlServerHome.DeleteDatabaseFiles(file);
            return null;
        }

        /// <summary>
        /// BACKUP DATABASE：VACUUM INTO でバックアップファイルを書く（既存のファイルは置き換える）
        /// </summary>
        private static DataTable Backup(SqlConnection c, SqlCommand cmd, string name, string path)
        {
            string file = SqlServerHome.DatabaseFile(c.InstanceFolder, name);
            if (file == null)
            {
                throw new SqlException(911, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
            }
            string target = SqlServerHome.LocalPath(path);
            string dir = Path.GetDirectoryName(Path.GetFullPath(target));
            if (!Directory.Exists(dir))
            {
                throw new SqlException(3201, "Cannot open backup device '" + path + "'. Operating system error 3(The system cannot find the path specified.).\r\nBACKUP DATABASE is terminating abnormally.");
            }
            try
            {
                // The existing file is always replaced and any WITH options are ignored, whereas
                // SQL Server by default (NOINIT) appends a new backup set to an existing media
                // file.
                if (File.Exists(target))
                {
                    File.Delete(target);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                throw new SqlException(3201, "Cannot open backup device '" + path + "'. Operating system error (" + ex.Message + ").\r\nBACKUP DATABASE is terminating abnormally.");
            }
            bool own = string.Equals(c.DatabaseFile, file, StringComparison.Ordinal);
            SqliteConnection con = own ? c.Inner : SqlServerHome.OpenSqlite(file, false);
            try
            {
                using (SqliteCommand vac = con.CreateCommand())
                {
                    vac.CommandText = "VACUUM INTO @__path";
                    // SqlCommand treats a timeout of 0 as no limit, but here it becomes 86400
                    // seconds, and the same holds for the other SQLite commands in this class.
                    vac.CommandTimeout = cmd.CommandTimeout == 0 ? 86400 : cmd.CommandTimeout;
                    vac.Parameters.Add(new SqliteParameter("@__path", Path.GetFullPath(target)));
                    vac.ExecuteNonQuery();
                }
            }
            catch (SqliteException ex)
            {
                throw SqlServerHome.FromSqlite(ex, name);
            }
            finally
            {
                if (!own)
                {
                    con.Dispose();
                }
            }
            return null;
        }

        /// <summary>
        /// RESTORE DATABASE：バックアップファイルを確かめてデータベースファイルと置き換える（MOVE は使わない）
        /// </summary>
        private static DataTable Restore(SqlConnection c, string name, string path)
        {
            string source = SqlServerHome.LocalPath(path);
            if (!File.Exists(source))
            {
                throw new SqlException(3201, "Cannot open backup device '" + path + "'. Operating system error 2(The system cannot find the file specified.).\r\nRESTORE DATABASE is terminating abnormally.");
            }
            byte[] header = new byte[16];
            int read;
            using (FileStream fs = File.OpenRead(source))
            {
                read = fs.Read(header, 0, header.Length);
            }
            // Only files that begin with the SQLite database header pass this check, so a backup
            // written by SQL Server itself fails here with error 3241.
            if (read < 16 || Encoding.ASCII.GetString(header) != "SQLite format 3\0")
            {
                throw new SqlException(3241, "The media family on device '" + path + "' is incorrectly formed. SQL Server cannot process this media family.\r\nRESTORE DATABASE is terminating abnormally.");
            }
            if (string.Equals(c.Database, name, StringComparison.OrdinalIgnoreCase))
            {
                // As with DROP DATABASE, only this connection's current database is checked, not
                // other sessions.
                throw new SqlException(3101, "Exclusive access could not be obtained because the database is in use.\r\nRESTORE DATABASE is terminating abnormally.");
            }
            string file = SqlServerHome.DatabaseFile(c.InstanceFolder, name) ?? SqlServerHome.NewDatabaseFile(c.InstanceFolder, name);
            try
            {
                if (File.Exists(file))
                {
                    SqlServerHome.DeleteDatabaseFiles(file);
                }
                File.Copy(source, file);
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                throw new SqlException(3201, "Cannot open backup device '" + path + "'. Operating system error (" + ex.Message + ").\r\nRESTORE DATABASE is terminating abnormally.");
            }
            return null;
        }

        /// <summary>
        /// sp_detach_db：データベースがあることだけ確かめる（ファイルはインスタンスのフォルダに残す）
        /// </summary>
        private static DataTable Detach(SqlConnection c, string name)
        {
            if (SqlServerHome.DatabaseFile(c.InstanceFolder, name) == null)
            {
                throw new SqlException(15010, "The database '" + name + "' does not exist. Supply a valid database name. To see available databases, use sys.databases.");
            }
            // Nothing is detached, because the file stays in place and the database still shows in
            // sysdatabases, whereas in SQL Server a detached database disappears from the
            // instance.
            return null;
        }

        /// <summary>
        /// sys.partitions：テーブルの行数（テーブルがなければ行なし）
        /// </summary>
        private static DataTable Partitions(SqlConnection c, SqlCommand cmd, string alias, string table)
        {
            DataTable t = Table(new string[] { alias, "rows" }, new Type[] { typeof(string), typeof(long) });
            using (SqliteCommand q = c.Inner.CreateCommand())
            {
                q.CommandTimeout = cmd.CommandTimeout == 0 ? 86400 : cmd.CommandTimeout;
                q.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @__name";
                q.Parameters.Add(new SqliteParameter("@__name", table));
                if (Convert.ToInt64(q.ExecuteScalar()) > 0)
                {
                    q.CommandText = "SELECT COUNT(*) FROM " + Quote(table);
                    t.Rows.Add(table, Convert.ToInt64(q.ExecuteScalar()));
                }
            }
            return t;
        }

        /// <summary>
        /// ALTER TABLE … add primary key (…)：主キー付きでテーブルを作り直す
        /// </summary>
        private static DataTable AddPrimaryKey(SqlConnection c, SqlCommand cmd, string table, List<string> columns)
        {
            SqliteConnection con = c.Inner;
            string createSql = null;
            List<string> indexSql = new List<string>();
            List<string> existingKey = new List<string>();
            Dictionary<string, bool> notNull = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            using (SqliteCommand q = con.CreateCommand())
            {
                q.CommandText = "SELECT type, sql FROM sqlite_master WHERE tbl_name = @__name AND sql IS NOT NULL";
                q.Parameters.Add(new SqliteParameter("@__name", table));
                using (SqliteDataReader r = q.ExecuteReader())
                {
                    while (r.Read())
                    {
                        if (r.GetString(0) == "table")
                        {
                            createSql = r.GetString(1);
                        }
                        else if (r.GetString(0) == "index")
                        {
                            indexSql.Add(r.GetString(1));
                        }
                    }
                }
                if (createSql == null)
                {
                    throw new SqlException(4902, "Cannot find the object \"" + table + "\" because it does not exist or you do not have permissions.");
                }
                q.CommandText = "PRAGMA table_info(" + Quote(table) + ")";
                q.Parameters.Clear();
                using (SqliteDataReader r = q.ExecuteReader())
                {
                    while (r.Read())
                    {
                        string col = Convert.ToString(r["name"]);
                        bool pk = Convert.ToInt64(r["pk"]) > 0;
                        notNull[col] = Convert.ToInt64(r["notnull"]) != 0 || pk;
                        if (pk)
                        {
                            existingKey.Add(col);
                        }
                    }
                }
            }

            foreach (string col in columns)
            {
                bool nn;
                if (!notNull.TryGetValue(col, out nn))
                {
                    throw new SqlException(1911, "Column name '" + col + "' does not exist in the target table or view.");
                }
                if (!nn)
                {
                    throw new SqlException(8111, "Cannot define PRIMARY KEY constraint on nullable column in table '" + table + "'.\r\nCould not create constraint or index. See previous errors.");
                }
            }
            if (existingKey.Count > 0)
            {
                // IDENTITY 列は作成時に INTEGER PRIMARY KEY にしてある：同じ列への主キー追加はそのまま
                if (existingKey.Count == columns.Count && existingKey.TrueForAll(k => columns.Exists(x => string.Equals(x, k, StringComparison.OrdinalIgnoreCase)))
                    && createSql.IndexOf("AUTOINCREMENT", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return null;
                }
                throw new SqlException(1779, "Table '" + table + "' already has a primary key defined on it.\r\nCould not create constraint or index. See previous errors.");
            }

            // CREATE TABLE 名前 (列…) の最後の ) の前に主キーを加え、一時名で作ってデータを移す
            string temp = "__md8_rebuild_" + table;
            int open = createSql.IndexOf('(');
            int close = createSql.LastIndexOf(')');
            List<string> quoted = columns.ConvertAll(Quote);
            string newSql = "CREATE TABLE " + Quote(temp) + " " + createSql.Substring(open, close - open) + ", PRIMARY KEY (" + string.Join(", ", quoted.ToArray()) + "))";

            SqliteTransaction own = cmd.Transaction == null ? con.BeginTransaction() : null;
            try
            {
                using (SqliteCommand q = con.CreateCommand())
                {
                    q.CommandTimeout = cmd.CommandTimeout == 0 ? 86400 : cmd.CommandTimeout;
                    foreach (string sql in new string[] { newSql, "INSERT INTO " + Quote(temp) + " SELECT * FROM " + Quote(table), "DROP TABLE " + Quote(table), "ALTER TABLE " + Quote(temp) + " RENAME TO " + Quote(table) })
                    {
                        q.CommandText = sql;
                        q.ExecuteNonQuery();
                    }
                    foreach (string sql in indexSql)
                    {
                        q.CommandText = sql;
                        q.ExecuteNonQuery();
                    }
                }
                if (own != null)
                {
                    own.Commit();
                }
            }
            catch (SqliteException ex)
            {
                if (own != null)
                {
                    own.Rollback();
                }
                throw SqlServerHome.FromSqlite(ex, c.Database);
            }
            finally
            {
                if (own != null)
                {
                    own.Dispose();
                }
            }
            return null;
        }
        #endregion
    }
}
