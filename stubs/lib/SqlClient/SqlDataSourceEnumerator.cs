// SQL Server の代用品（スタンドイン）：System.Data.Sql.SqlDataSourceEnumerator の代わり。
// ネットワーク上の SQL Server を探す代わりに、MD8_SQL_ROOT の下のインスタンスのフォルダを
// このマシンのインスタンスとして一覧にする（ServerName = マシン名、InstanceName = フォルダ名）。
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;

namespace System.Data.Sql
{
    /// <summary>
    /// SQL Server インスタンスの列挙（代用品）
    /// </summary>
    public sealed class SqlDataSourceEnumerator : DbDataSourceEnumerator
    {
        private static readonly SqlDataSourceEnumerator s_instance = new SqlDataSourceEnumerator();

        private SqlDataSourceEnumerator()
        {
        }

        public static SqlDataSourceEnumerator Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// 見つかったインスタンスの表（列 ServerName, InstanceName, IsClustered, Version）
        /// </summary>
        public override DataTable GetDataSources()
        {
            DataTable table = new DataTable("SqlDataSources");
            table.Columns.Add("ServerName", typeof(string));
            table.Columns.Add("InstanceName", typeof(string));
            table.Columns.Add("IsClustered", typeof(string));
            table.Columns.Add("Version", typeof(string));
            foreach (string dir in SqlServerHome.InstanceFolders())
            {
                // Every row gets the same fixed IsClustered and Version values, whereas the real
                // enumerator reports what each responding server returns.
                table.Rows.Add(Environment.MachineName, Path.GetFileName(dir), "No", "11.0.3000.0");
            }
            return table;
        }
    }
}
