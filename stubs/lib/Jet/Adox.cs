// 代用品（スタンドイン）: ADOX (Microsoft ADO Ext. for DDL and Security) と ADODB (Microsoft ActiveX Data Objects) の COM 相互運用型のうち
// clsAccessMdb.Create が使うメンバー。CatalogClass.Create は .mdb のパスに新しい SQLite ファイルを作り
// (接続文字列に Jet OLEDB:Database Password があればそのパスワードを保存)、開いた接続を ActiveConnection に置く。
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.IO;
using System.Runtime.InteropServices;
using Mono.Data.Sqlite;

namespace ADOX
{
    /// <summary>
    /// カタログ (データベース)
    /// </summary>
    public class CatalogClass
    {
        #region private変数
        private object m_activeConnection = null;
        #endregion

        /// <summary>
        /// カタログの接続 (Create 後は ADODB.Connection)
        /// </summary>
        public object ActiveConnection
        {
            get { return m_activeConnection; }
            set { m_activeConnection = value; }
        }

        /// <summary>
        /// 新しいデータベースファイルを作り、開いた接続を ActiveConnection に置く
        /// </summary>
        /// <param name="ConnectString">Jet の接続文字列</param>
        public object Create(string ConnectString)
        {
            DbConnectionStringBuilder b = JetEngine.ParseConnectionString(ConnectString);
            string source = JetEngine.GetValue(b, "Data Source");
            string path = JetEngine.NormalizePath(source);
            if (File.Exists(path))
            {
                throw new COMException("データベースは既に存在します。", unchecked((int)0x80040E17));
            }
            // 前の同名ファイルの WAL が残っていれば新しいファイルに混ざらないよう消す
            File.Delete(path + "-wal");
            File.Delete(path + "-shm");
            SqliteConnection con = JetEngine.NewSqlite(path, true);
            try
            {
                con.Open();
                JetEngine.WritePassword(con, null, JetEngine.GetValue(b, "Jet OLEDB:Database Password"));
            }
            catch (SqliteException ex)
            {
                con.Dispose();
                throw new COMException(ex.Message, JetEngine.E_FAIL);
            }
            m_activeConnection = new ADODB.Connection(con);
            return m_activeConnection;
        }
    }

    /// <summary>
    /// テーブル
    /// </summary>
    public class TableClass
    {
        /// <summary>
        /// 属するカタログ
        /// </summary>
        public CatalogClass ParentCatalog { get; set; }

        /// <summary>
        /// テーブル名
        /// </summary>
        public string Name { get; set; }
    }
}

namespace ADODB
{
    /// <summary>
    /// ADO の接続
    /// </summary>
    public class Connection
    {
        #region private変数
        private SqliteConnection m_con;
        #endregion

        internal Connection(SqliteConnection con)
        {
            m_con = con;
        }

        /// <summary>
        /// 接続を閉じ、ファイルを解放する
        /// </summary>
        public void Close()
        {
            if (m_con != null)
            {
                m_con.Dispose();
                m_con = null;
            }
        }
    }
}
