using System;
using System.Data;

namespace AnalysisMD.ds
{
    /// <summary>
    /// 型指定データセット dsLogData
    /// 機能：収録データベース(MD8)と収録ファイル(m8lg.mdb)の各テーブルを型指定の DataTable/DataRow で扱う。
    /// </summary>
    public partial class dsLogData : DataSet
    {
        #region 共通基底クラス

        /// <summary>
        /// 型指定 DataTable の共通部分
        /// </summary>
        /// <typeparam name="TRow">行の型</typeparam>
        public abstract class dsLogDataTableBase<TRow> : DataTable where TRow : DataRow
        {
            /// <summary>
            /// コンストラクタ(テーブル名を設定して列を作成)
            /// </summary>
            protected dsLogDataTableBase(string tableName)
            {
                this.TableName = tableName;
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// 指定位置の行
            /// </summary>
            public TRow this[int index]
            {
                get { return (TRow)this.Rows[index]; }
            }

            /// <summary>
            /// 列の作成(各テーブルで定義)
            /// </summary>
            protected abstract void InitClass();

            /// <summary>
            /// 列を追加します。
            /// </summary>
            /// <param name="name">列名</param>
            /// <param name="type">型</param>
            /// <param name="allowNull">NULL 許可</param>
            /// <param name="defaultValue">既定値(データベースの DEFAULT)</param>
            protected DataColumn AddColumn(string name, Type type, bool allowNull = true, object defaultValue = null)
            {
                DataColumn column = new DataColumn(name, type, null, MappingType.Element);
                column.AllowDBNull = allowNull;
                if (defaultValue != null)
                {
                    column.DefaultValue = defaultValue;
                }
                this.Columns.Add(column);
                return column;
            }

            /// <summary>
            /// IDENTITY 列を追加します。(新しい行は負の仮番号、INSERT には含めない)
            /// </summary>
            protected DataColumn AddIdentityColumn(string name)
            {
                DataColumn column = AddColumn(name, typeof(int), false);
                column.AutoIncrement = true;
                column.AutoIncrementSeed = -1;
                column.AutoIncrementStep = -1;
                column.ReadOnly = true;
                column.Unique = true;
                return column;
            }

            /// <summary>
            /// 主キーを設定します。
            /// </summary>
            protected void SetPrimaryKey(params string[] names)
            {
                DataColumn[] keys = new DataColumn[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    keys[i] = this.Columns[names[i]];
                }
                this.PrimaryKey = keys;
            }

            protected override Type GetRowType()
            {
                return typeof(TRow);
            }
        }

        /// <summary>
        /// 型指定 DataRow の共通部分
        /// </summary>
        public abstract class dsLogDataRowBase : DataRow
        {
            protected dsLogDataRowBase(DataRowBuilder rb)
                : base(rb)
            {
            }

            /// <summary>
            /// 文字列列の値(DBNull のときは空文字)
            /// </summary>
            protected string GetString(string column)
            {
                object value = this[column];
                if (value == DBNull.Value)
                {
                    return string.Empty;
                }
                return (string)value;
            }

            /// <summary>
            /// 値型列の値(DBNull のときは StrongTypingException)
            /// </summary>
            protected T GetValue<T>(string column)
            {
                try
                {
                    return (T)this[column];
                }
                catch (InvalidCastException e)
                {
                    throw new StrongTypingException("テーブル '" + this.Table.TableName + "' にある列 '" + column + "' の値は DBNull です。", e);
                }
            }
        }

        #endregion

        #region 収録データ(MDB)

        public partial class 収録データDataTable : dsLogDataTableBase<収録データRow>
        {
            public 収録データDataTable() : base("収録データ") { }

            protected override void InitClass()
            {
                AddColumn("日付", typeof(DateTime), false);
                AddColumn("送信器ID", typeof(int), false);
                AddColumn("CH1", typeof(float));
                AddColumn("単位1", typeof(string));
                AddColumn("CH2", typeof(float));
                AddColumn("単位2", typeof(string));
                AddColumn("収録間隔", typeof(int));
                SetPrimaryKey("日付", "送信器ID");
            }

            protected override DataTable CreateInstance() { return new 収録データDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new 収録データRow(builder); }
        }

        public partial class 収録データRow : dsLogDataRowBase
        {
            internal 収録データRow(DataRowBuilder rb) : base(rb) { }
        }

        #endregion

        #region 収録データ_SQLServer(SQL Server の 収録データ)

        public partial class 収録データ_SQLServerDataTable : dsLogDataTableBase<収録データ_SQLServerRow>
        {
            public 収録データ_SQLServerDataTable() : base("収録データ_SQLServer") { }

            protected override void InitClass()
            {
                AddColumn("日付", typeof(DateTime), false);
                AddColumn("送信器ID", typeof(int), false);
                AddColumn("CH1", typeof(float));
                AddColumn("単位1", typeof(string));
                AddColumn("CH2", typeof(float));
                AddColumn("単位2", typeof(string));
                AddColumn("収録間隔", typeof(int));
                AddColumn("警報", typeof(bool), true, false);
                // 集計クエリだけが返す列
                AddColumn("最古日付", typeof(DateTime));
                AddColumn("総データ数", typeof(int));
                AddColumn("データ数", typeof(int));
                SetPrimaryKey("日付", "送信器ID");
            }

            public 収録データ_SQLServerRow New収録データ_SQLServerRow() { return (収録データ_SQLServerRow)this.NewRow(); }
            public void Add収録データ_SQLServerRow(収録データ_SQLServerRow row) { this.Rows.Add(row); }
            protected override DataTable CreateInstance() { return new 収録データ_SQLServerDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new 収録データ_SQLServerRow(builder); }
        }

        public partial class 収録データ_SQLServerRow : dsLogDataRowBase
        {
            internal 収録データ_SQLServerRow(DataRowBuilder rb) : base(rb) { }

            public DateTime 日付 { get { return GetValue<DateTime>("日付"); } set { this["日付"] = value; } }
            public int 送信器ID { get { return GetValue<int>("送信器ID"); } set { this["送信器ID"] = value; } }
            public float CH1 { get { return GetValue<float>("CH1"); } set { this["CH1"] = value; } }
            public string 単位1 { get { return GetString("単位1"); } set { this["単位1"] = value; } }
            public float CH2 { get { return GetValue<float>("CH2"); } set { this["CH2"] = value; } }
            public string 単位2 { get { return GetString("単位2"); } set { this["単位2"] = value; } }
            public int 収録間隔 { get { return GetValue<int>("収録間隔"); } set { this["収録間隔"] = value; } }
            public bool 警報 { get { return GetValue<bool>("警報"); } set { this["警報"] = value; } }
        }

        #endregion

        #region 結合データ

        public partial class 結合データDataTable : dsLogDataTableBase<結合データRow>
        {
            public 結合データDataTable() : base("結合データ") { }

            protected override void InitClass()
            {
                AddColumn("日付", typeof(DateTime), false);
                AddColumn("送信器ID", typeof(int), false);
                AddColumn("CH1", typeof(float));
                AddColumn("単位1", typeof(string));
                AddColumn("CH2", typeof(float));
                AddColumn("単位2", typeof(string));
                AddColumn("収録間隔", typeof(int));
                AddColumn("警報", typeof(bool), true, false);
                SetPrimaryKey("日付", "送信器ID");
            }

            public 結合データRow New結合データRow() { return (結合データRow)this.NewRow(); }
            public void Add結合データRow(結合データRow row) { this.Rows.Add(row); }
            protected override DataTable CreateInstance() { return new 結合データDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new 結合データRow(builder); }
        }

        public partial class 結合データRow : dsLogDataRowBase
        {
            internal 結合データRow(DataRowBuilder rb) : base(rb) { }

            public DateTime 日付 { get { return GetValue<DateTime>("日付"); } set { this["日付"] = value; } }
            public int 送信器ID { get { return GetValue<int>("送信器ID"); } set { this["送信器ID"] = value; } }
            public float CH1 { get { return GetValue<float>("CH1"); } set { this["CH1"] = value; } }
            public string 単位1 { get { return GetString("単位1"); } set { this["単位1"] = value; } }
            public float CH2 { get { return GetValue<float>("CH2"); } set { this["CH2"] = value; } }
            public string 単位2 { get { return GetString("単位2"); } set { this["単位2"] = value; } }
            public int 収録間隔 { get { return GetValue<int>("収録間隔"); } set { this["収録間隔"] = value; } }
            public bool 警報 { get { return GetValue<bool>("警報"); } set { this["警報"] = value; } }
        }

        #endregion

        #region 設定データ

        public partial class 設定データDataTable : dsLogDataTableBase<設定データRow>
        {
            public 設定データDataTable() : base("設定データ") { }

            protected override void InitClass()
            {
                AddColumn("項目名称", typeof(string));
                AddColumn("設定値string", typeof(string));
                AddColumn("設定値int", typeof(int));
                AddColumn("設定値bool", typeof(bool));
                AddColumn("設定値DateTime", typeof(DateTime));
            }

            public 設定データRow New設定データRow() { return (設定データRow)this.NewRow(); }
            public void Add設定データRow(設定データRow row) { this.Rows.Add(row); }
            protected override DataTable CreateInstance() { return new 設定データDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new 設定データRow(builder); }
        }

        public partial class 設定データRow : dsLogDataRowBase
        {
            internal 設定データRow(DataRowBuilder rb) : base(rb) { }

            public string 項目名称 { get { return GetString("項目名称"); } set { this["項目名称"] = value; } }
            public string 設定値string { get { return GetString("設定値string"); } set { this["設定値string"] = value; } }
            public int 設定値int { get { return GetValue<int>("設定値int"); } set { this["設定値int"] = value; } }
            public bool 設定値bool { get { return GetValue<bool>("設定値bool"); } set { this["設定値bool"] = value; } }
            public DateTime 設定値DateTime { get { return GetValue<DateTime>("設定値DateTime"); } set { this["設定値DateTime"] = value; } }
        }

        #endregion

        #region 受信器設定

        public partial class 受信器設定DataTable : dsLogDataTableBase<受信器設定Row>
        {
            public 受信器設定DataTable() : base("受信器設定") { }

            protected override void InitClass()
            {
                AddColumn("受信器ID", typeof(int), false);
                AddColumn("受信器名称", typeof(string));
                SetPrimaryKey("受信器ID");
            }

            public 受信器設定Row New受信器設定Row() { return (受信器設定Row)this.NewRow(); }
            public void Add受信器設定Row(受信器設定Row row) { this.Rows.Add(row); }
            protected override DataTable CreateInstance() { return new 受信器設定DataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new 受信器設定Row(builder); }
        }

        public partial class 受信器設定Row : dsLogDataRowBase
        {
            internal 受信器設定Row(DataRowBuilder rb) : base(rb) { }

            public int 受信器ID { get { return GetValue<int>("受信器ID"); } set { this["受信器ID"] = value; } }
            public string 受信器名称 { get { return GetString("受信器名称"); } set { this["受信器名称"] = value; } }
        }

        #endregion

        #region 送信器設定

        public partial class 送信器設定DataTable : dsLogDataTableBase<送信器設定Row>
        {
            public 送信器設定DataTable() : base("送信器設定") { }

            protected override void InitClass()
            {
                AddColumn("送信器ID", typeof(int), false);
                AddColumn("送信器名称", typeof(string));
                AddColumn("グループ番号", typeof(byte), true, (byte)1);
                AddColumn("単位1", typeof(string));
                AddColumn("単位2", typeof(string));
                AddColumn("最新日付", typeof(DateTime));
                AddColumn("最古日付", typeof(DateTime));
                AddColumn("収録間隔", typeof(int));
                AddColumn("収録データ数", typeof(int), true, 0);
                SetPrimaryKey("送信器ID");
            }

            public 送信器設定Row New送信器設定Row() { return (送信器設定Row)this.NewRow(); }
            public void Add送信器設定Row(送信器設定Row row) { this.Rows.Add(row); }
            protected override DataTable CreateInstance() { return new 送信器設定DataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new 送信器設定Row(builder); }
        }

        public partial class 送信器設定Row : dsLogDataRowBase
        {
            internal 送信器設定Row(DataRowBuilder rb) : base(rb) { }

            public int 送信器ID { get { return GetValue<int>("送信器ID"); } set { this["送信器ID"] = value; } }
            public string 送信器名称 { get { return GetString("送信器名称"); } set { this["送信器名称"] = value; } }
            public byte グループ番号 { get { return GetValue<byte>("グループ番号"); } set { this["グループ番号"] = value; } }
            public string 単位1 { get { return GetString("単位1"); } set { this["単位1"] = value; } }
            public string 単位2 { get { return GetString("単位2"); } set { this["単位2"] = value; } }
            public DateTime 最新日付 { get { return GetValue<DateTime>("最新日付"); } set { this["最新日付"] = value; } }
            public DateTime 最古日付 { get { return GetValue<DateTime>("最古日付"); } set { this["最古日付"] = value; } }
            public int 収録間隔 { get { return GetValue<int>("収録間隔"); } set { this["収録間隔"] = value; } }
            public int 収録データ数 { get { return GetValue<int>("収録データ数"); } set { this["収録データ数"] = value; } }
        }

        #endregion

        #region グループ設定

        public partial class グループ設定DataTable : dsLogDataTableBase<グループ設定Row>
        {
            public グループ設定DataTable() : base("グループ設定") { }

            protected override void InitClass()
            {
                AddColumn("グループ番号", typeof(byte), false);
                AddColumn("グループ名称", typeof(string));
                AddColumn("グループColor", typeof(int));
                SetPrimaryKey("グループ番号");
            }

            public グループ設定Row Newグループ設定Row() { return (グループ設定Row)this.NewRow(); }
            public void Addグループ設定Row(グループ設定Row row) { this.Rows.Add(row); }
            protected override DataTable CreateInstance() { return new グループ設定DataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new グループ設定Row(builder); }
        }

        public partial class グループ設定Row : dsLogDataRowBase
        {
            internal グループ設定Row(DataRowBuilder rb) : base(rb) { }

            public byte グループ番号 { get { return GetValue<byte>("グループ番号"); } set { this["グループ番号"] = value; } }
            public string グループ名称 { get { return GetString("グループ名称"); } set { this["グループ名称"] = value; } }
            public int グループColor { get { return GetValue<int>("グループColor"); } set { this["グループColor"] = value; } }
        }

        #endregion

        #region メールアドレス設定

        public partial class メールアドレス設定DataTable : dsLogDataTableBase<メールアドレス設定Row>
        {
            public メールアドレス設定DataTable() : base("メールアドレス設定") { }

            protected override void InitClass()
            {
                AddIdentityColumn("No");
                AddColumn("送信先アドレス送信可否", typeof(bool));
                AddColumn("送信先アドレス", typeof(string));
                AddColumn("送信先グループ1", typeof(bool), true, true);
                AddColumn("送信先グループ2", typeof(bool), true, true);
                AddColumn("送信先グループ3", typeof(bool), true, true);
                AddColumn("送信先グループ4", typeof(bool), true, true);
                AddColumn("送信先グループ5", typeof(bool), true, true);
                AddColumn("送信先グループ6", typeof(bool), true, true);
                AddColumn("収録データ欠損時", typeof(bool), true, false);
                SetPrimaryKey("No");
            }

            public メールアドレス設定Row Newメールアドレス設定Row() { return (メールアドレス設定Row)this.NewRow(); }
            public void Addメールアドレス設定Row(メールアドレス設定Row row) { this.Rows.Add(row); }
            protected override DataTable CreateInstance() { return new メールアドレス設定DataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new メールアドレス設定Row(builder); }
        }

        public partial class メールアドレス設定Row : dsLogDataRowBase
        {
            internal メールアドレス設定Row(DataRowBuilder rb) : base(rb) { }

            public int No { get { return GetValue<int>("No"); } set { this["No"] = value; } }
            public bool 送信先アドレス送信可否 { get { return GetValue<bool>("送信先アドレス送信可否"); } set { this["送信先アドレス送信可否"] = value; } }
            public string 送信先アドレス { get { return GetString("送信先アドレス"); } set { this["送信先アドレス"] = value; } }
            public bool 送信先グループ1 { get { return GetValue<bool>("送信先グループ1"); } set { this["送信先グループ1"] = value; } }
            public bool 送信先グループ2 { get { return GetValue<bool>("送信先グループ2"); } set { this["送信先グループ2"] = value; } }
            public bool 送信先グループ3 { get { return GetValue<bool>("送信先グループ3"); } set { this["送信先グループ3"] = value; } }
            public bool 送信先グループ4 { get { return GetValue<bool>("送信先グループ4"); } set { this["送信先グループ4"] = value; } }
            public bool 送信先グループ5 { get { return GetValue<bool>("送信先グループ5"); } set { this["送信先グループ5"] = value; } }
            public bool 送信先グループ6 { get { return GetValue<bool>("送信先グループ6"); } set { this["送信先グループ6"] = value; } }
            public bool 収録データ欠損時 { get { return GetValue<bool>("収録データ欠損時"); } set { this["収録データ欠損時"] = value; } }
        }

        #endregion

        #region ユーザー一覧

        public partial class ユーザー一覧DataTable : dsLogDataTableBase<ユーザー一覧Row>
        {
            public ユーザー一覧DataTable() : base("ユーザー一覧") { }

            protected override void InitClass()
            {
                AddColumn("ユーザーID", typeof(string), false);
                AddColumn("フルネーム", typeof(string));
                AddColumn("パスワード", typeof(string));
                AddColumn("権限", typeof(string), true, "管理者");
                AddColumn("画像番号", typeof(byte), true, (byte)1);
                AddColumn("電子署名権限", typeof(byte), true, (byte)15);
                AddColumn("入力失敗回数", typeof(byte), true, (byte)0);
                AddColumn("パスワード作成日時", typeof(DateTime));
                AddColumn("ロックアウト日時", typeof(DateTime));
                SetPrimaryKey("ユーザーID");
                // SQL Server の照合順序 Japanese_CS_AS_KS_WS(大文字小文字・全角半角を区別)に合わせる
                this.CaseSensitive = true;
            }

            public ユーザー一覧Row Newユーザー一覧Row() { return (ユーザー一覧Row)this.NewRow(); }
            public void Addユーザー一覧Row(ユーザー一覧Row row) { this.Rows.Add(row); }
            protected override DataTable CreateInstance() { return new ユーザー一覧DataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ユーザー一覧Row(builder); }
        }

        public partial class ユーザー一覧Row : dsLogDataRowBase
        {
            internal ユーザー一覧Row(DataRowBuilder rb) : base(rb) { }

            public string ユーザーID { get { return GetString("ユーザーID"); } set { this["ユーザーID"] = value; } }
            public string フルネーム { get { return GetString("フルネーム"); } set { this["フルネーム"] = value; } }
            public string パスワード { get { return GetString("パスワード"); } set { this["パスワード"] = value; } }
            public string 権限 { get { return GetString("権限"); } set { this["権限"] = value; } }
            public byte 画像番号 { get { return GetValue<byte>("画像番号"); } set { this["画像番号"] = value; } }
            public byte 電子署名権限 { get { return GetValue<byte>("電子署名権限"); } set { this["電子署名権限"] = value; } }
            public byte 入力失敗回数 { get { return GetValue<byte>("入力失敗回数"); } set { this["入力失敗回数"] = value; } }
            public DateTime パスワード作成日時 { get { return GetValue<DateTime>("パスワード作成日時"); } set { this["パスワード作成日時"] = value; } }
            public DateTime ロックアウト日時 { get { return GetValue<DateTime>("ロックアウト日時"); } set { this["ロックアウト日時"] = value; } }
        }

        #endregion

        #region パスワード履歴

        public partial class パスワード履歴DataTable : dsLogDataTableBase<パスワード履歴Row>
        {
            public パスワード履歴DataTable() : base("パスワード履歴") { }

            protected override void InitClass()
            {
                AddColumn("ユーザーID", typeof(string), false);
                AddColumn("No", typeof(int), false);
                AddColumn("パスワード", typeof(string));
                SetPrimaryKey("ユーザーID", "No");
                this.CaseSensitive = true;
            }

            public パスワード履歴Row Newパスワード履歴Row() { return (パスワード履歴Row)this.NewRow(); }
            public void Addパスワード履歴Row(パスワード履歴Row row) { this.Rows.Add(row); }
            protected override DataTable CreateInstance() { return new パスワード履歴DataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new パスワード履歴Row(builder); }
        }

        public partial class パスワード履歴Row : dsLogDataRowBase
        {
            internal パスワード履歴Row(DataRowBuilder rb) : base(rb) { }

            public string ユーザーID { get { return GetString("ユーザーID"); } set { this["ユーザーID"] = value; } }
            public int No { get { return GetValue<int>("No"); } set { this["No"] = value; } }
            public string パスワード { get { return GetString("パスワード"); } set { this["パスワード"] = value; } }
        }

        #endregion

        #region ユーザーID履歴

        public partial class ユーザーID履歴DataTable : dsLogDataTableBase<ユーザーID履歴Row>
        {
            public ユーザーID履歴DataTable() : base("ユーザーID履歴") { }

            protected override void InitClass()
            {
                AddColumn("No", typeof(int), false);
                AddColumn("ユーザーID", typeof(string));
                SetPrimaryKey("No");
                this.CaseSensitive = true;
            }

            public ユーザーID履歴Row NewユーザーID履歴Row() { return (ユーザーID履歴Row)this.NewRow(); }
            public void AddユーザーID履歴Row(ユーザーID履歴Row row) { this.Rows.Add(row); }
            protected override DataTable CreateInstance() { return new ユーザーID履歴DataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ユーザーID履歴Row(builder); }
        }

        public partial class ユーザーID履歴Row : dsLogDataRowBase
        {
            internal ユーザーID履歴Row(DataRowBuilder rb) : base(rb) { }

            public int No { get { return GetValue<int>("No"); } set { this["No"] = value; } }
            public string ユーザーID { get { return GetString("ユーザーID"); } set { this["ユーザーID"] = value; } }
        }

        #endregion

        #region スケーリング設定

        public partial class スケーリング設定DataTable : dsLogDataTableBase<スケーリング設定Row>
        {
            public スケーリング設定DataTable() : base("スケーリング設定") { }

            protected override void InitClass()
            {
                AddColumn("送信器ID", typeof(int), false);
                AddColumn("x1", typeof(float), true, 0f);
                AddColumn("x2", typeof(float), true, 1f);
                SetPrimaryKey("送信器ID");
            }

            public スケーリング設定Row Newスケーリング設定Row() { return (スケーリング設定Row)this.NewRow(); }
            public void Addスケーリング設定Row(スケーリング設定Row row) { this.Rows.Add(row); }
            protected override DataTable CreateInstance() { return new スケーリング設定DataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new スケーリング設定Row(builder); }
        }

        public partial class スケーリング設定Row : dsLogDataRowBase
        {
            internal スケーリング設定Row(DataRowBuilder rb) : base(rb) { }

            public int 送信器ID { get { return GetValue<int>("送信器ID"); } set { this["送信器ID"] = value; } }
            public float x1 { get { return GetValue<float>("x1"); } set { this["x1"] = value; } }
            public float x2 { get { return GetValue<float>("x2"); } set { this["x2"] = value; } }
        }

        #endregion

        #region トレンドグラフ単位一覧

        public partial class トレンドグラフ単位一覧DataTable : dsLogDataTableBase<トレンドグラフ単位一覧Row>
        {
            public トレンドグラフ単位一覧DataTable() : base("トレンドグラフ単位一覧") { }

            protected override void InitClass()
            {
                AddColumn("ID", typeof(int), false);
                AddColumn("NO", typeof(int), true, 1);
                AddColumn("単位", typeof(string));
                AddColumn("少数点位置", typeof(int), true, 0);
                SetPrimaryKey("ID");
            }

            public トレンドグラフ単位一覧Row Newトレンドグラフ単位一覧Row() { return (トレンドグラフ単位一覧Row)this.NewRow(); }
            public void Addトレンドグラフ単位一覧Row(トレンドグラフ単位一覧Row row) { this.Rows.Add(row); }
            protected override DataTable CreateInstance() { return new トレンドグラフ単位一覧DataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new トレンドグラフ単位一覧Row(builder); }
        }

        public partial class トレンドグラフ単位一覧Row : dsLogDataRowBase
        {
            internal トレンドグラフ単位一覧Row(DataRowBuilder rb) : base(rb) { }

            public int ID { get { return GetValue<int>("ID"); } set { this["ID"] = value; } }
            public int NO { get { return GetValue<int>("NO"); } set { this["NO"] = value; } }
            public string 単位 { get { return GetString("単位"); } set { this["単位"] = value; } }
            public int 少数点位置 { get { return GetValue<int>("少数点位置"); } set { this["少数点位置"] = value; } }
        }

        #endregion

        #region 送信器単位一覧

        public partial class 送信器単位一覧DataTable : dsLogDataTableBase<送信器単位一覧Row>
        {
            public 送信器単位一覧DataTable() : base("送信器単位一覧") { }

            protected override void InitClass()
            {
                AddColumn("送信器ID", typeof(int), false);
                AddColumn("単位", typeof(string), false);
                SetPrimaryKey("送信器ID", "単位");
            }

            public 送信器単位一覧Row New送信器単位一覧Row() { return (送信器単位一覧Row)this.NewRow(); }
            public void Add送信器単位一覧Row(送信器単位一覧Row row) { this.Rows.Add(row); }
            protected override DataTable CreateInstance() { return new 送信器単位一覧DataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new 送信器単位一覧Row(builder); }
        }

        public partial class 送信器単位一覧Row : dsLogDataRowBase
        {
            internal 送信器単位一覧Row(DataRowBuilder rb) : base(rb) { }

            public int 送信器ID { get { return GetValue<int>("送信器ID"); } set { this["送信器ID"] = value; } }
            public string 単位 { get { return GetString("単位"); } set { this["単位"] = value; } }
        }

        #endregion

        #region 一覧データ

        public partial class 一覧データDataTable : dsLogDataTableBase<一覧データRow>
        {
            public 一覧データDataTable() : base("一覧データ") { }

            protected override void InitClass()
            {
                AddColumn("送信器ID", typeof(int), false);
                AddColumn("日付", typeof(DateTime), false);
                AddColumn("端末番号", typeof(byte), true, (byte)0);
                AddColumn("CH1", typeof(float));
                AddColumn("単位1", typeof(string));
                AddColumn("CH1少数点位置", typeof(byte), true, (byte)0);
                AddColumn("CH2", typeof(float));
                AddColumn("単位2", typeof(string));
                AddColumn("CH2少数点位置", typeof(byte), true, (byte)0);
                AddColumn("CH1測定警報", typeof(string));
                AddColumn("CH2測定警報", typeof(string));
                AddColumn("CH1積算データ", typeof(float));
                AddColumn("CH2積算データ", typeof(float));
                AddColumn("機器異常警報", typeof(string));
                AddColumn("データ欠損警報", typeof(short));
                AddColumn("収録状態", typeof(short), true, (short)0);
                AddColumn("電波強度", typeof(short), true, (short)0);
                AddColumn("電池", typeof(short), true, (short)0);
                AddColumn("グループ", typeof(byte), true, (byte)1);
                AddColumn("バージョン", typeof(byte), true, (byte)0);
                SetPrimaryKey("送信器ID");
            }

            public 一覧データRow New一覧データRow() { return (一覧データRow)this.NewRow(); }
            public void Add一覧データRow(一覧データRow row) { this.Rows.Add(row); }
            protected override DataTable CreateInstance() { return new 一覧データDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new 一覧データRow(builder); }
        }

        public partial class 一覧データRow : dsLogDataRowBase
        {
            internal 一覧データRow(DataRowBuilder rb) : base(rb) { }

            public int 送信器ID { get { return GetValue<int>("送信器ID"); } set { this["送信器ID"] = value; } }
            public DateTime 日付 { get { return GetValue<DateTime>("日付"); } set { this["日付"] = value; } }
            public byte 端末番号 { get { return GetValue<byte>("端末番号"); } set { this["端末番号"] = value; } }
            public float CH1 { get { return GetValue<float>("CH1"); } set { this["CH1"] = value; } }
            public string 単位1 { get { return GetString("単位1"); } set { this["単位1"] = value; } }
            public byte CH1少数点位置 { get { return GetValue<byte>("CH1少数点位置"); } set { this["CH1少数点位置"] = value; } }
            public float CH2 { get { return GetValue<float>("CH2"); } set { this["CH2"] = value; } }
            public string 単位2 { get { return GetString("単位2"); } set { this["単位2"] = value; } }
            public byte CH2少数点位置 { get { return GetValue<byte>("CH2少数点位置"); } set { this["CH2少数点位置"] = value; } }
            public string CH1測定警報 { get { return GetString("CH1測定警報"); } set { this["CH1測定警報"] = value; } }
            public string CH2測定警報 { get { return GetString("CH2測定警報"); } set { this["CH2測定警報"] = value; } }
            public float CH1積算データ { get { return GetValue<float>("CH1積算データ"); } set { this["CH1積算データ"] = value; } }
            public float CH2積算データ { get { return GetValue<float>("CH2積算データ"); } set { this["CH2積算データ"] = value; } }
            public string 機器異常警報 { get { return GetString("機器異常警報"); } set { this["機器異常警報"] = value; } }
            public short データ欠損警報 { get { return GetValue<short>("データ欠損警報"); } set { this["データ欠損警報"] = value; } }
            public short 収録状態 { get { return GetValue<short>("収録状態"); } set { this["収録状態"] = value; } }
            public short 電波強度 { get { return GetValue<short>("電波強度"); } set { this["電波強度"] = value; } }
            public short 電池 { get { return GetValue<short>("電池"); } set { this["電池"] = value; } }
            public byte グループ { get { return GetValue<byte>("グループ"); } set { this["グループ"] = value; } }
            public byte バージョン { get { return GetValue<byte>("バージョン"); } set { this["バージョン"] = value; } }
        }

        #endregion

        #region 警報履歴

        public partial class 警報履歴DataTable : dsLogDataTableBase<警報履歴Row>
        {
            public 警報履歴DataTable() : base("警報履歴") { }

            protected override void InitClass()
            {
                AddColumn("発生日時", typeof(DateTime), false);
                AddColumn("送信器ID", typeof(int), false);
                AddColumn("送信器名", typeof(string));
                AddColumn("警報内容", typeof(string));
                AddColumn("機器異常警報", typeof(int));
                AddColumn("データ欠損警報", typeof(int));
                AddColumn("CH1測定警報", typeof(int));
                AddColumn("CH1", typeof(float));
                AddColumn("単位1", typeof(string));
                AddColumn("CH2測定警報", typeof(int));
                AddColumn("CH2", typeof(float));
                AddColumn("単位2", typeof(string));
                SetPrimaryKey("発生日時", "送信器ID");
            }

            public 警報履歴Row New警報履歴Row() { return (警報履歴Row)this.NewRow(); }
            public void Add警報履歴Row(警報履歴Row row) { this.Rows.Add(row); }
            protected override DataTable CreateInstance() { return new 警報履歴DataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new 警報履歴Row(builder); }
        }

        public partial class 警報履歴Row : dsLogDataRowBase
        {
            internal 警報履歴Row(DataRowBuilder rb) : base(rb) { }

            public DateTime 発生日時 { get { return GetValue<DateTime>("発生日時"); } set { this["発生日時"] = value; } }
            public int 送信器ID { get { return GetValue<int>("送信器ID"); } set { this["送信器ID"] = value; } }
            public string 送信器名 { get { return GetString("送信器名"); } set { this["送信器名"] = value; } }
            public int 機器異常警報 { get { return GetValue<int>("機器異常警報"); } set { this["機器異常警報"] = value; } }
            public int データ欠損警報 { get { return GetValue<int>("データ欠損警報"); } set { this["データ欠損警報"] = value; } }
            public int CH1測定警報 { get { return GetValue<int>("CH1測定警報"); } set { this["CH1測定警報"] = value; } }
            public float CH1 { get { return GetValue<float>("CH1"); } set { this["CH1"] = value; } }
            public string 単位1 { get { return GetString("単位1"); } set { this["単位1"] = value; } }
            public int CH2測定警報 { get { return GetValue<int>("CH2測定警報"); } set { this["CH2測定警報"] = value; } }
            public float CH2 { get { return GetValue<float>("CH2"); } set { this["CH2"] = value; } }
            public string 単位2 { get { return GetString("単位2"); } set { this["単位2"] = value; } }
        }

        #endregion

        #region 操作履歴

        public partial class 操作履歴DataTable : dsLogDataTableBase<操作履歴Row>
        {
            public 操作履歴DataTable() : base("操作履歴") { }

            protected override void InitClass()
            {
                AddIdentityColumn("No");
                AddColumn("日時", typeof(DateTime));
                AddColumn("ユーザーID", typeof(string));
                AddColumn("フルネーム", typeof(string));
                AddColumn("分類", typeof(string));
                AddColumn("操作内容", typeof(string));
                AddColumn("コメント", typeof(string));
                AddColumn("詳細情報", typeof(string));
                SetPrimaryKey("No");
            }

            protected override DataTable CreateInstance() { return new 操作履歴DataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new 操作履歴Row(builder); }
        }

        public partial class 操作履歴Row : dsLogDataRowBase
        {
            internal 操作履歴Row(DataRowBuilder rb) : base(rb) { }
        }

        #endregion
    }
}
