// 代用品（スタンドイン）: Microsoft Jet 4.0 データベースエンジン (Access の .mdb と テキストドライバ) の内部処理。
// OleDb.cs / Adox.cs から使う。.mdb のパスには SQLite ファイルを置き、Mono.Data.Sqlite で読み書きする。
// Jet の SQL (long, single, byte, add primary key, ALTER DATABASE PASSWORD) を SQLite の SQL に直し、
// データベースパスワードはファイル内のシステムテーブル MSysDbPassword に与えられたとおりに保存して照合する。
// テキストドライバ (Extended Properties "text;HDR=Yes;FMT=Delimited") はフォルダ内の CSV を読む。
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Jet エンジンの代替処理
    /// </summary>
    internal static class JetEngine
    {
        #region 定数
        /// <summary>
        /// パスワードを保存するシステムテーブル (Jet の MSys* と同じくユーザーテーブルには数えない)
        /// </summary>
        internal const string PASSWORDTABLE = "MSysDbPassword";
        /// <summary>
        /// E_FAIL
        /// </summary>
        internal const int E_FAIL = unchecked((int)0x80004005);
        /// <summary>
        /// DB_SEC_E_AUTH_FAILED (パスワード違い)
        /// </summary>
        internal const int DB_SEC_E_AUTH_FAILED = unchecked((int)0x80040E4D);
        /// <summary>
        /// DB_E_ERRORSINCOMMAND
        /// </summary>
        internal const int DB_E_ERRORSINCOMMAND = unchecked((int)0x80040E14);
        #endregion

        #region 正規表現
        private static readonly Regex m_rxAlterPassword = new Regex(
            @"^\s*ALTER\s+DATABASE\s+PASSWORD\s+(?<new>\S+)\s+(?<old>\S+)\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex m_rxAddPrimaryKey = new Regex(
            @"^\s*ALTER\s+TABLE\s+(?<t>\[[^\]]+\]|\S+)\s+ADD\s+PRIMARY\s+KEY\s*(?<c>\(.*\))\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex m_rxCreateTable = new Regex(
            @"^\s*CREATE\s+TABLE\s", RegexOptions.IgnoreCase);
        private static readonly Regex m_rxJetTypes = new Regex(
            @"\b(?<ty>long|single|byte)\b", RegexOptions.IgnoreCase);
        private static readonly Regex m_rxTextSelect = new Regex(
            @"^\s*SELECT\s+\*\s+FROM\s+(\[(?<n>[^\]]+)\]|(?<n>[^\s;]+))\s*;?\s*$",
            RegexOptions.IgnoreCase);
        #endregion

        #region 接続文字列
        /// <summary>
        /// OLE DB の接続文字列を読む (キーは大文字小文字を区別しない、"…" で囲んだ値も可)
        /// </summary>
        internal static DbConnectionStringBuilder ParseConnectionString(string cs)
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder();
            b.ConnectionString = cs ?? string.Empty;
            return b;
        }

        /// <summary>
        /// 接続文字列の値 (無いときは空文字)
        /// </summary>
        internal static string GetValue(DbConnectionStringBuilder b, string key)
        {
            object o;
            if (b.TryGetValue(key, out o) && o != null)
            {
                return o.ToString();
            }
            return string.Empty;
        }

        /// <summary>
        /// Windows 形式のパス (\ 区切り) をこの OS のパスにする
        /// </summary>
        internal static string NormalizePath(string path)
        {
            if (Path.DirectorySeparatorChar == '/')
            {
                path = path.Replace('\\', '/');
            }
            return path;
        }
        #endregion

        #region SQLite ファイル
        /// <summary>
        /// .mdb の位置にある SQLite ファイルへの接続を作る (開かない)
        /// </summary>
        internal static SqliteConnection NewSqlite(string path, bool create)
        {
            return new SqliteConnection("Data Source=" + path + ";Journal Mode=WAL;FailIfMissing=" + (create ? "False" : "True"));
        }

        /// <summary>
        /// 保存されているパスワード (無いときは空文字)
        /// </summary>
        internal static string ReadPassword(SqliteConnection con, SqliteTransaction trn)
        {
            using (SqliteCommand cmd = con.CreateCommand())
            {
                cmd.Transaction = trn;
                cmd.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @name";
                cmd.Parameters.AddWithValue("@name", PASSWORDTABLE);
                if (Convert.ToInt64(cmd.ExecuteScalar()) == 0)
                {
                    return string.Empty;
                }
                cmd.Parameters.Clear();
                cmd.CommandText = "SELECT Pwd FROM [" + PASSWORDTABLE + "]";
                object o = cmd.ExecuteScalar();
                return (o == null || o == DBNull.Value) ? string.Empty : o.ToString();
            }
        }

        /// <summary>
        /// パスワードを保存する (空文字 = パスワードなし)
        /// </summary>
        internal static void WritePassword(SqliteConnection con, SqliteTransaction trn, string password)
        {
            using (SqliteCommand cmd = con.CreateCommand())
            {
                cmd.Transaction = trn;
                cmd.CommandText = "CREATE TABLE IF NOT EXISTS [" + PASSWORDTABLE + "] (Pwd text)";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "DELETE FROM [" + PASSWORDTABLE + "]";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "INSERT INTO [" + PASSWORDTABLE + "] (Pwd) VALUES (@pwd)";
                cmd.Parameters.AddWithValue("@pwd", password);
                // The password is kept as given in an ordinary table inside the file, unlike Jet,
                // which keeps it encoded in the file header rather than in a table.
                cmd.ExecuteNonQuery();
            }
        }
        #endregion

        #region 例外
        /// <summary>
        /// ファイルが見つからない
        /// </summary>
        internal static OleDbException FileNotFound(string path)
        {
            return new OleDbException("ファイル '" + path + "' が見つかりませんでした。", E_FAIL);
        }

        /// <summary>
        /// パスワード違い
        /// </summary>
        internal static OleDbException InvalidPassword()
        {
            return new OleDbException("パスワードが正しくありません。", DB_SEC_E_AUTH_FAILED);
        }

        /// <summary>
        /// SQLite の例外を OleDbException にする
        /// </summary>
        internal static OleDbException FromSqlite(SqliteException ex, string path)
        {
            if (ex.ErrorCode == SQLiteErrorCode.NotADatabase)
            {
                return new OleDbException("データベースの形式 '" + path + "' を認識できません。", E_FAIL, ex);
            }
            return new OleDbException(ex.Message, E_FAIL, ex);
        }
        #endregion

        #region Jet SQL
        /// <summary>
        /// Jet の文の種類
        /// </summary>
        internal enum StatementKind
        {
            /// <summary>そのまま SQLite に渡す</summary>
            Plain,
            /// <summary>ALTER DATABASE PASSWORD 新 旧</summary>
            AlterPassword,
            /// <summary>ALTER TABLE t ADD PRIMARY KEY (…)</summary>
            AddPrimaryKey
        }

        /// <summary>
        /// Jet の SQL を調べ、SQLite で実行する SQL を返す
        /// </summary>
        internal static StatementKind Translate(string sql, out string sqlite, out Match m)
        {
            m = m_rxAlterPassword.Match(sql);
            if (m.Success)
            {
                sqlite = null;
                return StatementKind.AlterPassword;
            }
            m = m_rxAddPrimaryKey.Match(sql);
            if (m.Success)
            {
                string table = m.Groups["t"].Value.Trim('[', ']');
                // Unlike a Jet primary key, this unique index does not make the key columns
                // required, so rows with NULL keys are still accepted.
                sqlite = "CREATE UNIQUE INDEX [" + PrimaryKeyName(table) + "] ON [" + table + "] " + m.Groups["c"].Value;
                return StatementKind.AddPrimaryKey;
            }
            if (m_rxCreateTable.IsMatch(sql))
            {
                // long → int (Int32), single → real (Single), byte → tinyint (Byte)
                sqlite = m_rxJetTypes.Replace(sql, delegate (Match t)
                {
                    // SQLite treats these type names only as affinity, so unlike Jet, a single
                    // column stores 8-byte floating values, and long and byte columns accept any
                    // integer rather than only 32-bit values or 0 to 255.
                    switch (t.Groups["ty"].Value.ToLowerInvariant())
                    {
                        case "long": return "int";
                        case "single": return "real";
                        default: return "tinyint";
                    }
                });
                return StatementKind.Plain;
            }
            sqlite = sql;
            return StatementKind.Plain;
        }

        /// <summary>
        /// 主キーのインデックス名
        /// </summary>
        internal static string PrimaryKeyName(string table)
        {
            return "PrimaryKey_" + table;
        }

        /// <summary>
        /// ALTER DATABASE PASSWORD の値 (NULL = パスワードなし)
        /// </summary>
        internal static string PasswordToken(string token)
        {
            return string.Equals(token, "NULL", StringComparison.OrdinalIgnoreCase) ? string.Empty : token;
        }

        /// <summary>
        /// 主キーが既にあるか
        /// </summary>
        internal static bool IndexExists(SqliteConnection con, SqliteTransaction trn, string name)
        {
            using (SqliteCommand cmd = con.CreateCommand())
            {
                cmd.Transaction = trn;
                cmd.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE type = 'index' AND name = @name";
                cmd.Parameters.AddWithValue("@name", name);
                return Convert.ToInt64(cmd.ExecuteScalar()) > 0;
            }
        }
        #endregion

        #region テキストドライバ
        /// <summary>
        /// テキストドライバの SELECT * FROM [ファイル] からファイル名を取り出す
        /// </summary>
        internal static string TextFileName(string sql)
        {
            Match m = m_rxTextSelect.Match(sql ?? string.Empty);
            if (!m.Success)
            {
                throw new OleDbException("テキストドライバで実行できない SQL です: " + sql, DB_E_ERRORSINCOMMAND);
            }
            string name = m.Groups["n"].Value;
            if (!m.Groups[1].Value.StartsWith("["))
            {
                // 角かっこなしでは拡張子の . を # と書く (temp#csv)
                name = name.Replace('#', '.');
            }
            return name;
        }

        /// <summary>
        /// 区切り文字 (カンマ) のテキストファイルを読み、列の型をデータから決めた DataTable にする
        /// </summary>
        /// <param name="path">ファイルのパス</param>
        /// <param name="hdr">1 行目を列名とする場合は True</param>
        internal static DataTable ReadDelimited(string path, bool hdr)
        {
            if (!File.Exists(path))
            {
                throw new OleDbException("Microsoft Jet データベース エンジンはオブジェクト '" + Path.GetFileName(path)
                    + "' を見つけることができませんでした。", E_FAIL);
            }

            // Jet は ANSI (日本語 Windows では Shift_JIS) で読む
            List<string[]> lines = new List<string[]>();
            using (StreamReader sr = new StreamReader(path, Encoding.GetEncoding("Shift_JIS"), false))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Length == 0)
                    {
                        continue;
                    }
                    lines.Add(SplitLine(line));
                }
            }

            DataTable dt = new DataTable(Path.GetFileName(path));
            if (lines.Count == 0)
            {
                return dt;
            }

            // 列名
            string[] head = lines[0];
            int first = hdr ? 1 : 0;
            int ncol = head.Length;
            string[] names = new string[ncol];
            for (int i = 0; i < ncol; i++)
            {
                string n = hdr ? head[i].Trim() : string.Empty;
                if (n.Length == 0 || Array.IndexOf(names, n, 0, i) >= 0)
                {
                    n = "F" + (i + 1).ToString();
                }
                names[i] = n;
            }

            // 列の型: 空でない値がすべて整数なら Int32、数値なら Double、日付なら DateTime、それ以外は String
            Type[] types = new Type[ncol];
            for (int i = 0; i < ncol; i++)
            {
                bool isInt = true, isDbl = true, isDate = true, any = false;
                // Every data row is scanned here to choose the column type, while Jet's text
                // driver by default looks only at the first rows.
                for (int r = first; r < lines.Count; r++)
                {
                    string v = (i < lines[r].Length) ? lines[r][i] : string.Empty;
                    if (v.Length == 0) continue;
                    any = true;
                    int iv; double dv; DateTime tv;
                    if (isInt && !int.TryParse(v, NumberStyles.Integer, CultureInfo.CurrentCulture, out iv)) isInt = false;
                    if (isDbl && !double.TryParse(v, NumberStyles.Float, CultureInfo.CurrentCulture, out dv)) isDbl = false;
                    if (isDate && !DateTime.TryParse(v, CultureInfo.CurrentCulture, DateTimeStyles.None, out tv)) isDate = false;
                    if (!isInt && !isDbl && !isDate) break;
                }
                if (!any) types[i] = typeof(string);
                else if (isInt) types[i] = typeof(int);
                else if (isDbl) types[i] = typeof(double);
                else if (isDate) types[i] = typeof(DateTime);
                else types[i] = typeof(string);
                dt.Columns.Add(names[i], types[i]);
            }

            // 行: 足りない列と空の値は DBNull
            dt.BeginLoadData();
            for (int r = first; r < lines.Count; r++)
            {
                object[] vals = new object[ncol];
                for (int i = 0; i < ncol; i++)
                {
                    string v = (i < lines[r].Length) ? lines[r][i] : string.Empty;
                    if (v.Length == 0)
                    {
                        vals[i] = DBNull.Value;
                    }
                    else if (types[i] == typeof(int))
                    {
                        vals[i] = int.Parse(v, NumberStyles.Integer, CultureInfo.CurrentCulture);
                    }
                    else if (types[i] == typeof(double))
                    {
                        vals[i] = double.Parse(v, NumberStyles.Float, CultureInfo.CurrentCulture);
                    }
                    else if (types[i] == typeof(DateTime))
                    {
                        vals[i] = DateTime.Parse(v, CultureInfo.CurrentCulture, DateTimeStyles.None);
                    }
                    else
                    {
                        vals[i] = v;
                    }
                }
                dt.Rows.Add(vals);
            }
            dt.EndLoadData();
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// 1 行をカンマで分ける ("…" で囲んだ値の中のカンマと "" を扱う)
        /// </summary>
        private static string[] SplitLine(string line)
        {
            List<string> fields = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"')
                    {
                        if (i + 1 < line.Length && line[i + 1] == '"')
                        {
                            sb.Append('"');
                            i++;
                        }
                        else
                        {
                            quoted = false;
                        }
                    }
                    else
                    {
                        sb.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == ',')
                {
                    fields.Add(sb.ToString());
                    sb.Length = 0;
                }
                else
                {
                    sb.Append(c);
                }
            }
            fields.Add(sb.ToString());
            return fields.ToArray();
        }
        #endregion
    }
}
