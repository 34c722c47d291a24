/*
 * Creates the SQL Server tables used by LogDataDb, copies recorded rows from an OleDb source into
 * SQL Server, and inserts, loads and updates the settings held in 設定データ. CreateSqlTable checks
 * eleven data tables and creates whichever are missing. Only when none of them existed beforehand
 * does it go on to create the five settings tables. ChangeDataBase and InsertALLData then fill
 * those tables from m_data, and ChangeDataBase first copies 収録データ rows when m_isMDBExist is set.
 * Reads and writes go through typed table adapters, each given a new SqlConnection whose string
 * comes from ConnectionSQLServer, and most methods catch exceptions and pass them to
 * m_debug.DebugLog instead of rethrowing.
 */
namespace AnalysisMD
{
  using System;
  using System.Collections;
  using System.Data;
  using System.Data.OleDb;
  using System.Data.SqlClient;
  using System.Resources;
  using System.Windows.Forms;

  /// <summary>
  /// 収録データベースを管理するクラス
  /// </summary>
  public partial class LogDataDb : IDisposable
  {
    /// <summary>
    /// Sqlサーバーにテーブルを作成する
    /// </summary>
    /// <returns>実行成否</returns>
    private bool CreateSqlTable()
    {
      // Returns true only when all eleven data tables were missing and every CREATE succeeded. If
      // any of the eleven already exists, the missing ones are still created, but the method
      // returns false before the five settings tables are made. Example: on an empty database each
      // COUNT is 0, so cases 0 to 10 all run, then 設定データ through メールアドレス設定 are created and true is
      // returned.
      string commandText;
      // A single connection and command are reused across the whole method; the finally block
      // disposes only the last command assigned and closes the connection on both success and
      // failure.
      SqlConnection connection = new SqlConnection();
      SqlCommand command = new SqlCommand();
      try
      {
        connection.ConnectionString = ConnectionSQLServer();
        bool isExecute = false;
        // Each name is wrapped in single quotes so that it is pasted into OBJECT_ID(...) as a
        // string literal. The array index also selects the switch case, so adding a table needs
        // both a name here and a case with the same index.
        string[] stbNames = { "'dbo.収録データ'", "'dbo.警報履歴'", "'dbo.操作履歴'", "'dbo.結合データ'", "'dbo.ユーザー一覧'", "'dbo.パスワード履歴'", "'dbo.ユーザーID履歴'", "'dbo.スケーリング設定'", "'dbo.トレンドグラフ単位一覧'", "'dbo.送信器単位一覧'", "'dbo.一覧データ'" };
        for (int id = 0; id < stbNames.Length; id++)
        {
          // The connection is closed and reopened for every name. This ends the previous count
          // query's reader, which is never closed, before the next command runs on the same
          // connection.
          if (connection.State == ConnectionState.Open)
          {
            connection.Close();
          }

          connection.Open();
          // COUNT(*) over sys.objects gives 1 when an object with that schema-qualified name
          // exists and 0 when it does not.
          commandText = "SELECT COUNT(*) FROM sys.objects WHERE object_id = OBJECT_ID(" + stbNames[id] + ")";
          command = new SqlCommand(commandText, connection);
          SqlDataReader dr = command.ExecuteReader();
          int tableCount = 0;
          if (dr.Read())
          {
            tableCount = Convert.ToInt32(dr[0].ToString());
          }

          // A count of 0 means the table is missing, so it is created now; any other count sets
          // isExecute, which later stops the settings tables from being created.
          if (tableCount <= 0)
          {
            if (connection.State == ConnectionState.Open)
            {
              connection.Close();
            }

            // Reopened again so that the CREATE and ALTER commands run after the count query's
            // reader has been released.
            connection.Open();
            switch (id)
            {
              case 0:
                // Each table is created first and its primary key is added by a separate ALTER.
                // Here a reading is keyed by timestamp plus transmitter ID, so a second row for
                // the same transmitter at the same instant is rejected.
                commandText = "CREATE TABLE 収録データ (日付 datetime2 NOT NULL, 送信器ID int NOT NULL, CH1 real, 単位1 varchar(4), CH2 real, 単位2 varchar(4), 収録間隔 int, 警報 bit DEFAULT 0)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                commandText = "ALTER TABLE 収録データ add primary key (日付, 送信器ID)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                break;

              case 1:
                commandText = "CREATE TABLE 警報履歴 (発生日時 datetime2 NOT NULL, 送信器ID int NOT NULL, 送信器名 varchar(256),警報内容  varchar(256), 機器異常警報 int, データ欠損警報 int, CH1測定警報 int,CH1 real, 単位1 varchar(4), CH2測定警報 int, CH2 real, 単位2 varchar(4))";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                commandText = "ALTER TABLE 警報履歴 add primary key (発生日時, 送信器ID)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                break;

              case 2:
                // IDENTITY(1,1) numbers history rows automatically from 1. The
                // Japanese_CS_AS_KS_WS collation makes user IDs compare as case-, accent-, kana-
                // and width-sensitive.
                commandText = "CREATE TABLE 操作履歴 (No int IDENTITY(1,1), 日時 datetime2, ユーザーID varchar(256) COLLATE Japanese_CS_AS_KS_WS,フルネーム varchar(256), 分類  varchar(256), 操作内容 varchar(256), コメント nvarchar(256),詳細情報 varchar(max))";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                commandText = "ALTER TABLE 操作履歴 add primary key (No)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                break;

              case 3:
                // Uses the same columns and the same two-column key as 収録データ, so rows can be moved
                // between the two tables unchanged.
                commandText = "CREATE TABLE 結合データ (日付 datetime2 NOT NULL, 送信器ID int NOT NULL, CH1 real, 単位1 varchar(4), CH2 real, 単位2 varchar(4), 収録間隔 int, 警報 bit DEFAULT 0)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                commandText = "ALTER TABLE 結合データ add primary key (日付, 送信器ID)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                break;

              case 4:
                // The defaults supply permission, image number, signature permission and
                // failed-attempt count whenever an insert leaves them out; the user ID alone is
                // the key.
                commandText = "CREATE TABLE ユーザー一覧 (ユーザーID varchar(256) COLLATE Japanese_CS_AS_KS_WS NOT NULL, フルネーム varchar(256),パスワード varchar(256) COLLATE Japanese_CS_AS_KS_WS,権限 varchar(256) DEFAULT '管理者', 画像番号 tinyint DEFAULT 1, 電子署名権限 tinyint DEFAULT 15,入力失敗回数 tinyint DEFAULT 0, パスワード作成日時 datetime2, ロックアウト日時 datetime2)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                commandText = "ALTER TABLE ユーザー一覧 add primary key (ユーザーID)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();

                break;

              case 5:
                // The key (ユーザーID, No) allows several history entries per user, each with a
                // different No.
                commandText = "CREATE TABLE パスワード履歴 (ユーザーID varchar(256) COLLATE Japanese_CS_AS_KS_WS NOT NULL, No int NOT NULL,パスワード varchar(256))";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                commandText = "ALTER TABLE パスワード履歴 add primary key (ユーザーID, No)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                break;

              case 6:
                // Here No alone is the key, so each No can appear only once across all users.
                commandText = "CREATE TABLE ユーザーID履歴 (No int NOT NULL, ユーザーID varchar(256) COLLATE Japanese_CS_AS_KS_WS)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                commandText = "ALTER TABLE ユーザーID履歴 add primary key (No)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                break;

              case 7:
                // Defaults x1 = 0 and x2 = 1 are used for a transmitter whose row is inserted
                // without values.
                commandText = "CREATE TABLE スケーリング設定 (送信器ID int NOT NULL, x1 real DEFAULT 0, x2 real DEFAULT 1)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                commandText = "ALTER TABLE スケーリング設定 add primary key (送信器ID)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                break;
              case 8:
                commandText = "CREATE TABLE トレンドグラフ単位一覧 (ID int NOT NULL, NO int DEFAULT 01, 単位 varchar(4), 少数点位置 int DEFAULT 0)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                commandText = "ALTER TABLE トレンドグラフ単位一覧 add primary key (ID)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                break;
              case 9:
                commandText = "CREATE TABLE 送信器単位一覧 (送信器ID int NOT NULL, 単位 varchar(4) NOT NULL)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                // This two-column key lets one transmitter list several units while storing each
                // unit only once for it.
                commandText = "ALTER TABLE 送信器単位一覧 add primary key (送信器ID, 単位)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                break;
              case 10:
                commandText = "CREATE TABLE 一覧データ (送信器ID int NOT NULL, 日付 datetime2 NOT NULL, 端末番号 tinyint DEFAULT 0, CH1 real, 単位1 varchar(4), CH1少数点位置 tinyint DEFAULT 0, CH2 real, 単位2 varchar(4), CH2少数点位置 tinyint DEFAULT 0, CH1測定警報 varchar(256),  CH2測定警報 varchar(256), CH1積算データ real, CH2積算データ real, 機器異常警報 varchar(256), データ欠損警報 smallint, 収録状態 smallint DEFAULT 0, 電波強度 smallint DEFAULT 0, 電池 smallint DEFAULT 0, グループ tinyint DEFAULT 1, バージョン tinyint DEFAULT 0)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                // Keyed by transmitter ID only, so this table holds at most one row per
                // transmitter.
                commandText = "ALTER TABLE 一覧データ add primary key (送信器ID)";
                command = new SqlCommand(commandText, connection);
                command.ExecuteNonQuery();
                break;
            }
          }
          else
          {
            // Set as soon as any one name already exists, and never cleared afterwards.
            isExecute = true;
          }
        }

        // Returning here skips all five settings tables whenever any of the eleven data tables
        // existed beforehand, so the settings tables are created only together with a full new set
        // of data tables.
        if (isExecute)
        {
          return false;
        }
        // ----------------------------------------------------------------------------------------------------
        // 収録データベース内テーブル作成===============================
        // ----------------------------------------------------------------------------------------------------
        // テーブル名：設定データ
        commandText = "CREATE TABLE 設定データ (項目名称 varchar(max), 設定値string varchar(max), 設定値int int, 設定値bool bit, 設定値DateTime datetime2)";
        // Runs on the connection left open by the last pass of the loop.
        command = new SqlCommand(commandText, connection);
        command.ExecuteNonQuery();

        // テーブル名：受信器設定
        commandText = "CREATE TABLE 受信器設定 (受信器ID int NOT NULL, 受信器名称 varchar(256))";
        command = new SqlCommand(commandText, connection);
        command.ExecuteNonQuery();
        // Receiver rows are keyed by receiver ID.
        commandText = "ALTER TABLE 受信器設定 add primary key (受信器ID)";
        command = new SqlCommand(commandText, connection);
        command.ExecuteNonQuery();

        // テーブル名：送信器設定
        commandText = "CREATE TABLE 送信器設定 (送信器ID int NOT NULL, 送信器名称 varchar(256), グループ番号 tinyint DEFAULT 1,単位1 varchar(4), 単位2 varchar(4), 最新日付 datetime2, 最古日付 datetime2, 収録間隔 int,収録データ数 int DEFAULT 0)";
        command = new SqlCommand(commandText, connection);
        command.ExecuteNonQuery();
        // Transmitter settings are keyed by transmitter ID; グループ番号 defaults to 1 and 収録データ数
        // defaults to 0 for new rows.
        commandText = "ALTER TABLE 送信器設定 add primary key (送信器ID)";
        command = new SqlCommand(commandText, connection);
        command.ExecuteNonQuery();

        // テーブル名：グループ設定
        commandText = "CREATE TABLE グループ設定 (グループ番号 tinyint NOT NULL, グループ名称 varchar(256), グループColor int)";
        command = new SqlCommand(commandText, connection);
        command.ExecuteNonQuery();
        // Groups are keyed by their tinyint number, so group numbers fall in the range 0 to 255.
        commandText = "ALTER TABLE グループ設定 add primary key (グループ番号)";
        command = new SqlCommand(commandText, connection);
        command.ExecuteNonQuery();

        // テーブル名：メールアドレス設定
        commandText = "CREATE TABLE メールアドレス設定 (No int IDENTITY(1,1), 送信先アドレス送信可否 bit, 送信先アドレス varchar(max)," +
          "送信先グループ1 bit DEFAULT 1, 送信先グループ2 bit DEFAULT 1," +
          "送信先グループ3 bit DEFAULT 1, 送信先グループ4 bit DEFAULT 1," +
          "送信先グループ5 bit DEFAULT 1, 送信先グループ6 bit DEFAULT 1," +
          "収録データ欠損時 bit DEFAULT 0)";
        // Each address row numbers itself through IDENTITY. The six group flags default to 1 and
        // the missing-data flag defaults to 0.
        command = new SqlCommand(commandText, connection);
        command.ExecuteNonQuery();
        commandText = "ALTER TABLE メールアドレス設定 add primary key (No)";
        command = new SqlCommand(commandText, connection);
        command.ExecuteNonQuery();

        // ----------------------------------------------------------------------------------------------------
        // End 収録データベース内テーブル作成===============================
        // ----------------------------------------------------------------------------------------------------
      }
      catch (Exception ex)
      {
        // Any failure is logged and reported to the caller as false.
        m_debug.DebugLog("CreateSqlTable", ex);
        return false;
      }
      finally
      {
        command.Dispose();
        if (connection.State == ConnectionState.Open)
        {
          connection.Close();
        }
      }

      return true;
    }

    /// <summary>
    /// SQLデータベースを再作成する
    /// </summary>
    public void ChangeDataBase()
    {
      // The string returned by ConnectionSQLServer is not used here.
      ConnectionSQLServer();
      // Recorded data is copied only when m_isMDBExist is set. ConnectionMDB is called before
      // InsertLogData, which reads its source rows through m_ta収録データ.Connection.
      if (m_isMDBExist)
      {
        ConnectionMDB();
        this.InsertLogData();
      }

      // The settings, receiver, transmitter, group and mail tables are then filled from in-memory
      // data, in this order.
      this.InsertSettingData();
      this.InsertReciverData();
      this.InsertTransmitterData();
      this.InsertGroupData();
      this.InsertMailAddress();
      m_isUpdateStartStop = false;
    }

    /// <summary>
    /// 収録データのインスートを行う（MDB ⇒　SQLに変換するときのみ使用）
    /// </summary>
    private void InsertLogData()
    {
      // Rows are staged in a local DataTable and written through a separate SQL Server adapter
      // with its own connection. The source rows are read over the OleDb connection belonging to
      // m_ta収録データ.
      ds.dsLogData.収録データ_SQLServerDataTable tb収録データ = new ds.dsLogData.収録データ_SQLServerDataTable();
      ds.dsLogData.収録データ_SQLServerRow dr収録データ = null;

      ds.dsLogDataTableAdapters.収録データ_SQLServerTableAdapter ta収録データ = new ds.dsLogDataTableAdapters.収録データ_SQLServerTableAdapter();
      SqlConnection connection = new SqlConnection();

      // コネクション文字列設定
      connection.ConnectionString = ConnectionSQLServer();

      ta収録データ.Connection = connection;
      ta収録データ.ChangeTimeout(300);
      try
      {
        OleDbCommand comm = m_ta収録データ.Connection.CreateCommand();
        // The whole source table is streamed through a forward-only reader rather than loaded into
        // memory at once.
        comm.CommandText = "SELECT * FROM 収録データ";
        m_ta収録データ.Connection.Open();
        OleDbDataReader reader = comm.ExecuteReader();
        comm.Dispose();

        int rCnt = 0;

        while (reader.Read())
        {
          dr収録データ = tb収録データ.New収録データ_SQLServerRow();

          // データベースのフィールド分繰り返し
          dr収録データ.日付 = Convert.ToDateTime(reader["日付"].ToString());
          dr収録データ.送信器ID = Convert.ToInt32(reader["送信器ID"].ToString());
          if (reader["CH1"] != System.DBNull.Value)
          {
            dr収録データ.CH1 = Convert.ToSingle(reader["CH1"].ToString());
          }

          if (reader["単位1"] != System.DBNull.Value)
          {
            dr収録データ.単位1 = reader["単位1"].ToString();
          }

          if (reader["CH2"] != System.DBNull.Value)
          {
            dr収録データ.CH2 = Convert.ToSingle(reader["CH2"].ToString());
          }

          if (reader["単位2"] != System.DBNull.Value)
          {
            dr収録データ.単位2 = reader["単位2"].ToString();
          }

          if (reader["収録間隔"] != System.DBNull.Value)
          {
            dr収録データ.収録間隔 = Convert.ToInt32(reader["収録間隔"].ToString());
          }

          // The 警報 flag is set to false on every copied row, whatever the source holds.
          dr収録データ.警報 = false;

          tb収録データ.Add収録データ_SQLServerRow(dr収録データ);
          rCnt++;
          // Every 100000 rows, the staged rows are inserted and the table is cleared to limit
          // memory use. Example: 250000 source rows are written as 100000 and 100000 inside the
          // loop, then 50000 by the Update after the loop.
          if (rCnt >= 100000)
          {
            ta収録データ.Update(tb収録データ);
            tb収録データ.Clear();
            rCnt = 0;
          }
        }

        reader.Close();

        // Writes the last partial batch; when the row count is an exact multiple of 100000,
        // nothing is left to write here.
        if (tb収録データ.Rows.Count > 0)
        {
          ta収録データ.Update(tb収録データ);
        }
      }
      catch (Exception ex)
      {
        // An exception stops the copy. Batches already written remain in SQL Server, and the error
        // is only logged.
        m_debug.DebugLog("InsertLogData", ex);
      }
      finally
      {
        // Both the OleDb source connection and the SQL Server connection are closed here, and the
        // local adapter is disposed.
        if (m_ta収録データ.Connection.State == ConnectionState.Open)
        {
          m_ta収録データ.Connection.Close();
        }

        connection.Close();
        ta収録データ.Dispose();
      }
    }

    /// <summary>
    /// 設定データのインスートを行う　（新規登録の場合のみ使用）
    /// </summary>
    public void InsertALLData()
    {
      // Runs the same fill sequence as ChangeDataBase, without copying recorded data and without
      // clearing m_isUpdateStartStop.
      ConnectionSQLServer();

      this.InsertSettingData();
      this.InsertReciverData();
      this.InsertTransmitterData();
      this.InsertGroupData();
      this.InsertMailAddress();
    }

    /// <summary>
    /// 設定変更データの更新を行う　DataSet Table Adapter
    /// </summary>
    /// <param name="pc">PCData</param>
    /// <param name="tbrcv">受信器データ</param>
    /// <param name="tbtrn">送信器データ</param>
    /// <param name="delid">削除IDリスト</param>
    /// <returns>true: 正常更新 false:更新失敗</returns>
    public bool UpdateALLSettingData(PCData pc, ds.dsLogData.受信器設定DataTable tbrcv, ds.dsLogData.送信器設定DataTable tbtrn, ArrayList delid)
    {
      // Only the result of UpdateTransmitterData reaches the caller; the other updates log their
      // own exceptions and do not change ret.
      bool ret = true;
      ConnectionSQLServer();
      this.UpdateSettingData(pc);
      this.UpdateReciverData(tbrcv);
      ret = this.UpdateTransmitterData(tbtrn, delid);
      this.UpdateMailAddress(pc);
      return ret;
    }

    /// <summary>
    /// 設定変更データの更新を行う　DataSet Table Adapter
    /// </summary>
    /// <param name="group">GroupData</param>
    /// <param name="tbtrn">送信器データ</param>
    public void UpdateALLGroupData(GroupData group, ds.dsLogData.送信器設定DataTable tbtrn)
    {
      ConnectionSQLServer();
      this.UpdateGroupData(group);
      ArrayList delid = new ArrayList();
      // An empty list is passed as the delete-ID list, so transmitter rows are updated but no IDs
      // are given for removal.
      this.UpdateTransmitterData(tbtrn, delid);
    }

    /// <summary>
    /// 設定データ・機器データの取得を行う　DataSet Table Adapter
    /// </summary>
    public void GetALLSettingData()
    {
      // ReadDBTimeOutData runs first, because the settings methods in this file build their
      // connection strings from m_dbtimeout.
      this.ReadDBTimeOutData();
      this.ReadSettingData();
      m_data.PC.TbRcv = this.ReadReciverData();
      m_data.PC.TbTrn = this.ReadTransmitterData();

      // 送信器単位を取得
      ds.dsLogData.送信器設定Row[] dr送信器 = (ds.dsLogData.送信器設定Row[])m_data.PC.TbTrn.Select();
      // For each transmitter that has recorded data, its units are registered through InsertUnit
      // before the unit tables are read back below.
      for (int i = 0; i < dr送信器.Length; i++)
      {
        if (dr送信器[i].収録データ数 > 0)
        {
          if (string.Empty != dr送信器[i].単位1)
          {
            this.InsertUnit(dr送信器[i].送信器ID, dr送信器[i].単位1);
          }

          // When 単位1 is "V", 単位2 is registered even if it is empty; otherwise 単位2 is registered
          // only when non-empty. Example: transmitter 5 with 単位1 "V" and 単位2 "" calls
          // InsertUnit(5, "V") and InsertUnit(5, ""), while 単位1 "℃" with 単位2 "" calls only
          // InsertUnit(5, "℃").
          if (dr送信器[i].単位1 != "V")
          {
            if (string.Empty != dr送信器[i].単位2)
            {
              this.InsertUnit(dr送信器[i].送信器ID, dr送信器[i].単位2);
            }
          }
          else
          {
            this.InsertUnit(dr送信器[i].送信器ID, dr送信器[i].単位2);
          }
        }
      }

      // Read only after the InsertUnit calls, so the result includes the units registered above.
      m_data.PC.TbTrUnit = this.ReadUnit();
      m_data.PC.TbUnit = this.ReadUnitListData();
      this.ReadGroupData();
      this.ReadMailAddress();
    }

    // ---------------------------------------------------
    // ※  設定情報
    // SQLException
    // ---------------------------------------------------

    /// <summary>
    /// 設定情報を初期登録をする　DataSet Table Adapter
    /// </summary>
    public void InsertSettingData()
    {
      // Every setting is staged as a new row and inserted by the single Update call at the end. If
      // building any row throws, nothing is written.
      ds.dsLogDataTableAdapters.設定データTableAdapter ta設定データ = new ds.dsLogDataTableAdapters.設定データTableAdapter();
      ds.dsLogData.設定データDataTable tb設定データ = new ds.dsLogData.設定データDataTable();
      try
      {
        SqlConnection connection = new SqlConnection();
        // Uses the ConnectionSQLServer overload that takes m_dbtimeout.ndbSettingTimeOut, as all
        // settings methods here do.
        connection.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
        ta設定データ.Connection = connection;

        // インターフェース
        SettingInsertData(tb設定データ, "インターフェース", m_data.PC.Interface);

        // シリアルポート設定を自動設定にする
        SettingInsertData(tb設定データ, "ポート自動設定", m_data.PC.AutoPort);
        SettingInsertData(tb設定データ, "シリアルポート", m_data.PC.SerialPort);

        // RS-485ボーレート
        SettingInsertData(tb設定データ, "ボーレート", m_data.PC.BaudRate);

        // 警報
        SettingInsertData(tb設定データ, "警報フラッシング", m_data.PC.IsWarningFlush);
        SettingInsertData(tb設定データ, "警報メール", m_data.PC.IsWarningMail);
        SettingInsertData(tb設定データ, "メールインターバル", m_data.PC.MailInterval);

        // データ欠損警報数
        SettingInsertData(tb設定データ, "収録データ欠損警報数", m_data.PC.DataLoss);

        // 時計
        SettingInsertData(tb設定データ, "収録データ収集周期", m_data.PC.LogCycle);
        SettingInsertData(tb設定データ, "収録データ収集日付", m_data.PC.LogDay);
        SettingInsertData(tb設定データ, "収録データ収集時間", m_data.PC.LogTime);
        SettingInsertData(tb設定データ, "時計同期設定", m_data.PC.ClockSync);

        // SMTPサーバー
        SettingInsertData(tb設定データ, "SMTPサーバー名", m_data.PC.SmtpServer);
        SettingInsertData(tb設定データ, "SMTPポート番号", m_data.PC.SmtpPort);
        SettingInsertData(tb設定データ, "SMTP送信時認証", m_data.PC.SmtpEnable);
        SettingInsertData(tb設定データ, "SMTP認証ユーザーID", m_data.PC.SmtpUserName);
        SettingInsertData(tb設定データ, "SMTP認証パスワード", m_data.PC.SmtpPassward);

        // POPサーバ…
        SettingInsertData(tb設定データ, "POP beore SMTP有無", m_data.PC.PopbeforeSmtp);
        SettingInsertData(tb設定データ, "POPサーバー名", m_data.PC.PopServer);
        SettingInsertData(tb設定データ, "POPユーザーID", m_data.PC.PopUserID);
        SettingInsertData(tb設定データ, "POPパスワード", m_data.PC.PopPassword);
        SettingInsertData(tb設定データ, "POPポート番号", m_data.PC.PopPort);
        SettingInsertData(tb設定データ, "SSL/TSL", m_data.PC.SSLTSL);

        SettingInsertData(tb設定データ, "SMTP-AUTH LOGIN", m_data.PC.IsSmtpAuthLogin);
        SettingInsertData(tb設定データ, "SMTP-AUTH PLAIN", m_data.PC.IsSmtpAuthPlain);
        SettingInsertData(tb設定データ, "SMTP-AUTH CRAM-MD5", m_data.PC.IsSmtpAuthCramMd5);

        SettingInsertData(tb設定データ, "SMTPWaitTime", m_data.PC.SmtpWaitTime);
        SettingInsertData(tb設定データ, "SMTPTimeOut", m_data.PC.SmtpTimeOut);
        SettingInsertData(tb設定データ, "SMTPAllLine", m_data.PC.IsAllLine);

        // 送信先電子メールアドレス
        SettingInsertData(tb設定データ, "送信電子メールアドレス", m_data.PC.FromAddress);

        // CSV自動保存
        SettingInsertData(tb設定データ, "CSV自動保存の可否", m_data.PC.IsCSVAuto);

        // CSV自動保存パス
        SettingInsertData(tb設定データ, "CSV自動保存パス", m_data.PC.CsvAutoPath);

        // CSV送信周期と時間
        SettingInsertData(tb設定データ, "CSV自動保存時間", m_data.PC.CSVAutoSaveTime);

        // CSV送信範囲の時間
        SettingInsertData(tb設定データ, "CSV自動保存範囲時間", m_data.PC.dtCSVEnd);

        // 収録データ自動収集
        SettingInsertData(tb設定データ, "収録データ自動収集時間", m_data.PC.dtLogAutoTime);

        // モニタリングデータ
        SettingInsertData(tb設定データ, "モニタリングデータメール送信", m_data.PC.MonitorMail);
        SettingInsertData(tb設定データ, "モニタリングデータメール送信周期", m_data.PC.MonitorMailTime);
        SettingInsertData(tb設定データ, "モニタリングデータメール送信時間", m_data.PC.dtMonitorMailTime);

        // 標準品パスワード
        SettingInsertData(tb設定データ, "標準品パスワード", m_data.PC.Passward);

        // セキュリティー設定
        SettingInsertData(tb設定データ, "パスワード有効期間", m_data.Security.PassPeriod);
        SettingInsertData(tb設定データ, "パスワード履歴", m_data.Security.PassHistory);
        SettingInsertData(tb設定データ, "操作タイムアウト", m_data.Security.TimeOut);
        SettingInsertData(tb設定データ, "ユーザーロック回数", m_data.Security.UserLockNum);
        SettingInsertData(tb設定データ, "ユーザーロック期間", m_data.Security.UserLockPeriod);
        SettingInsertData(tb設定データ, "パスワードの長さ", m_data.Security.PassNum);
        SettingInsertData(tb設定データ, "パスワードの複雑さ", m_data.Security.PassComplexity);
        SettingInsertData(tb設定データ, "ユーザー履歴", m_data.Security.UserHistory);

        // Property
        SettingInsertData(tb設定データ, "電子署名の表示", m_data.Security.IsUserIDView);
        SettingInsertData(tb設定データ, "レベル高名称", m_data.Security.HighLevel);
        SettingInsertData(tb設定データ, "レベル高有無", m_data.Security.IsHighLevel);
        SettingInsertData(tb設定データ, "レベル中名称", m_data.Security.MiddleLevel);
        SettingInsertData(tb設定データ, "レベル中有無", m_data.Security.IsMiddleLevel);
        SettingInsertData(tb設定データ, "レベル低名称", m_data.Security.LowLevel);
        SettingInsertData(tb設定データ, "レベル低有無", m_data.Security.IsLowLevel);
        SettingInsertData(tb設定データ, "作成者名称", m_data.Security.Author);
        SettingInsertData(tb設定データ, "作成者有無", m_data.Security.IsAuthor);
        // Inserts all staged rows at once; calling this on a table that already holds settings
        // adds a second row for each name, because 設定データ has no key.
        ta設定データ.Update(tb設定データ);
      }
      catch (Exception ex)
      {
        m_debug.DebugLog("InsertSettingData", ex);
      }
      finally
      {
        if (ta設定データ.Connection.State == ConnectionState.Open)
        {
          ta設定データ.Connection.Close();
        }
      }
    }

    /// <summary>
    /// 設定情報を初期登録をする　DataSet Table Adapter
    /// </summary>
    /// <param name="tbsetting">設定データ</param>
    /// <param name="name">項目名</param>
    /// <param name="data">データ</param>
    private void SettingInsertData(AnalysisMD.ds.dsLogData.設定データDataTable tbsetting, string name, string data)
    {
      // Each overload adds one row holding the item name, with the value placed in its typed
      // column and the other three value columns left unset. The compiler picks the overload from
      // the value's static type, so an int setting lands in 設定値int and a DateTime setting in
      // 設定値DateTime.
      ds.dsLogData.設定データRow dr = null;
      dr = tbsetting.New設定データRow();
      dr.項目名称 = name;
      dr.設定値string = data;
      tbsetting.Add設定データRow(dr);
    }

    /// <summary>
    /// 設定情報を初期登録をする　DataSet Table Adapter
    /// </summary>
    /// <param name="tbsetting">設定データ</param>
    /// <param name="name">項目名</param>
    /// <param name="data">データ</param>
    private void SettingInsertData(AnalysisMD.ds.dsLogData.設定データDataTable tbsetting, string name, int data)
    {
      ds.dsLogData.設定データRow dr = null;
      dr = tbsetting.New設定データRow();
      dr.項目名称 = name;
      dr.設定値int = data;
      tbsetting.Add設定データRow(dr);
    }

    /// <summary>
    /// 設定情報を初期登録をする　DataSet Table Adapter
    /// </summary>
    /// <param name="tbsetting">設定データ</param>
    /// <param name="name">項目名</param>
    /// <param name="data">データ</param>
    private void SettingInsertData(AnalysisMD.ds.dsLogData.設定データDataTable tbsetting, string name, bool data)
    {
      ds.dsLogData.設定データRow dr = null;
      dr = tbsetting.New設定データRow();
      dr.項目名称 = name;
      dr.設定値bool = data;
      tbsetting.Add設定データRow(dr);
    }

    /// <summary>
    /// 設定情報を初期登録をする　DataSet Table Adapter
    /// </summary>
    /// <param name="tbsetting">設定データ</param>
    /// <param name="name">項目名</param>
    /// <param name="data">データ</param>
    private void SettingInsertData(AnalysisMD.ds.dsLogData.設定データDataTable tbsetting, string name, DateTime data)
    {
      ds.dsLogData.設定データRow dr = null;
      dr = tbsetting.New設定データRow();
      dr.項目名称 = name;
      dr.設定値DateTime = data;
      tbsetting.Add設定データRow(dr);
    }

    /// <summary>
    /// 設定情報の更新を行う　DataSet Table Adapter
    /// </summary>
    /// <param name="name">項目名</param>
    /// <param name="data">データ</param>
    public void UpdateSettingData(string name, string data)
    {
      // 設定情報
      ds.dsLogDataTableAdapters.設定データTableAdapter ta設定データ = new ds.dsLogDataTableAdapters.設定データTableAdapter();
      ds.dsLogData.設定データDataTable tb設定データ = new ds.dsLogData.設定データDataTable();
      SqlConnection connection = new SqlConnection();

      // コネクション文字列設定
      connection.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
      try
      {
        ta設定データ.Connection = connection;
      }
      catch (Exception ex)
      {
        m_debug.DebugLog("UpdateSettingData", ex);
      }
    }

    /// <summary>
    /// 設定情報の更新を行う　セキュリティー情報変更時に使用　DataSet Table Adapter
    /// </summary>
    /// <param name="security">セキュリティー情報</param>
    public void UpdateSettingData(Security security)
    {
      // 設定情報
      new ds.dsLogDataTableAdapters.設定データTableAdapter();
      new ds.dsLogData.設定データDataTable();
    }

    /// <summary>
    /// 設定情報の更新を行う　DataSet Table Adapter
    /// </summary>
    /// <param name="pc">PC設定情報</param>
    public void UpdateSettingData(PCData pc)
    {
      // 設定情報
      ds.dsLogDataTableAdapters.設定データTableAdapter ta設定データ = new ds.dsLogDataTableAdapters.設定データTableAdapter();
      ds.dsLogData.設定データDataTable tb設定データ = new ds.dsLogData.設定データDataTable();
      try
      {
        SqlConnection connection = new SqlConnection();
        connection.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
        ta設定データ.Connection = connection;
        // GetData loads every existing setting row, so that SettingUpdateData can change rows in
        // place and Update can write back the modified rows.
        tb設定データ = ta設定データ.GetData();

        // インターフェース
        SettingUpdateData(tb設定データ, "インターフェース", pc.Interface);

        // シリアルポート設定を自動設定にする
        SettingUpdateData(tb設定データ, "ポート自動設定", pc.AutoPort);
        SettingUpdateData(tb設定データ, "シリアルポート", pc.SerialPort);

        // RS-485ボーレート
        SettingUpdateData(tb設定データ, "ボーレート", pc.BaudRate);

        // 警報
        SettingUpdateData(tb設定データ, "警報フラッシング", pc.IsWarningFlush);
        SettingUpdateData(tb設定データ, "警報メール", pc.IsWarningMail);
        SettingUpdateData(tb設定データ, "メールインターバル", pc.MailInterval);

        // データ欠損警報数
        SettingUpdateData(tb設定データ, "収録データ欠損警報数", pc.DataLoss);

        // 時計
        SettingUpdateData(tb設定データ, "収録データ収集周期", pc.LogCycle);
        SettingUpdateData(tb設定データ, "収録データ収集日付", pc.LogDay);
        SettingUpdateData(tb設定データ, "収録データ収集時間", pc.LogTime);
        SettingUpdateData(tb設定データ, "時計同期設定", pc.ClockSync);

        // SMTPサーバー
        SettingUpdateData(tb設定データ, "SMTPサーバー名", pc.SmtpServer);
        SettingUpdateData(tb設定データ, "SMTPポート番号", pc.SmtpPort);
        SettingUpdateData(tb設定データ, "SMTP送信時認証", pc.SmtpEnable);
        SettingUpdateData(tb設定データ, "SMTP認証ユーザーID", pc.SmtpUserName);
        SettingUpdateData(tb設定データ, "SMTP認証パスワード", pc.SmtpPassward);

        // POPサーバ…
        SettingUpdateData(tb設定データ, "POP beore SMTP有無", pc.PopbeforeSmtp);
        SettingUpdateData(tb設定データ, "POPサーバー名", pc.PopServer);
        SettingUpdateData(tb設定データ, "POPユーザーID", pc.PopUserID);
        SettingUpdateData(tb設定データ, "POPパスワード", pc.PopPassword);
        SettingUpdateData(tb設定データ, "POPポート番号", pc.PopPort);
        SettingUpdateData(tb設定データ, "SSL/TSL", pc.SSLTSL);

        SettingUpdateData(tb設定データ, "SMTP-AUTH LOGIN", pc.IsSmtpAuthLogin);
        SettingUpdateData(tb設定データ, "SMTP-AUTH PLAIN", pc.IsSmtpAuthPlain);
        SettingUpdateData(tb設定データ, "SMTP-AUTH CRAM-MD5", pc.IsSmtpAuthCramMd5);

        SettingUpdateData(tb設定データ, "SMTPWaitTime", pc.SmtpWaitTime);
        SettingUpdateData(tb設定データ, "SMTPTimeOut", pc.SmtpTimeOut);
        SettingUpdateData(tb設定データ, "SMTPAllLine", pc.IsAllLine);

        // 送信先電子メールアドレス
        SettingUpdateData(tb設定データ, "送信電子メールアドレス", pc.FromAddress);

        // CSV自動保存
        SettingUpdateData(tb設定データ, "CSV自動保存の可否", pc.IsCSVAuto);

        // CSV自動保存パス
        SettingUpdateData(tb設定データ, "CSV自動保存パス", pc.CsvAutoPath);

        // CSV送信周期と時間
        SettingUpdateData(tb設定データ, "CSV自動保存時間", pc.CSVAutoSaveTime);

        // CSV送信範囲の時間
        SettingUpdateData(tb設定データ, "CSV自動保存範囲時間", pc.dtCSVEnd);

        // 収録データ自動収集
        SettingUpdateData(tb設定データ, "収録データ自動収集時間", pc.dtLogAutoTime);

        // モニタリングデータ
        SettingUpdateData(tb設定データ, "モニタリングデータメール送信", pc.MonitorMail);
        SettingUpdateData(tb設定データ, "モニタリングデータメール送信周期", pc.MonitorMailTime);
        SettingUpdateData(tb設定データ, "モニタリングデータメール送信時間", pc.dtMonitorMailTime);

        // 標準品パスワード
        SettingUpdateData(tb設定データ, "標準品パスワード", pc.Passward);
        // Saves every change made by the calls above in one Update.
        ta設定データ.Update(tb設定データ);
      }
      catch (Exception ex)
      {
        m_debug.DebugLog("UpdateSettingData", ex);
      }
      finally
      {
        if (ta設定データ.Connection.State == ConnectionState.Open)
        {
          ta設定データ.Connection.Close();
        }
      }
    }

    /// <summary>
    /// シリアルポートの更新を行う　DataSet Table Adapter
    /// </summary>
    /// <param name="serialPort">シリアルポート</param>
    public void UpdateSerilPort(string serialPort)
    {
      // 設定情報
      ds.dsLogDataTableAdapters.設定データTableAdapter ta設定データ = new ds.dsLogDataTableAdapters.設定データTableAdapter();
      ds.dsLogData.設定データDataTable tb設定データ = new ds.dsLogData.設定データDataTable();
      try
      {
        SqlConnection connection = new SqlConnection();
        connection.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
        ta設定データ.Connection = connection;
        // Uses the same load, modify and save pattern as UpdateSettingData(PCData), limited to the
        // シリアルポート item.
        tb設定データ = ta設定データ.GetData();

        // シリアルポート
        SettingUpdateData(tb設定データ, "シリアルポート", serialPort);
        ta設定データ.Update(tb設定データ);
      }
      catch (Exception ex)
      {
        m_debug.DebugLog("UpdateSerilPort", ex);
      }
      finally
      {
        if (ta設定データ.Connection.State == ConnectionState.Open)
        {
          ta設定データ.Connection.Close();
        }
      }
    }

    /// <summary>
    /// セキュリティー情報の更新を行う　DataSet Table Adapter
    /// </summary>
    /// <param name="security">セキュリティー情報</param>
    public bool UpdateSecurityData(Security security)
    {
      // 設定情報
      ds.dsLogDataTableAdapters.設定データTableAdapter ta設定データ = new ds.dsLogDataTableAdapters.設定データTableAdapter();
      // Returns false when loading or saving throws and true otherwise. Unlike InsertSettingData,
      // it does not write パスワードの長さ or パスワードの複雑さ.
      ds.dsLogData.設定データDataTable tb設定データ = new ds.dsLogData.設定データDataTable();
      SqlConnection connection = new SqlConnection();
      connection.ConnectionString = this.ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
      try
      {
        ta設定データ.Connection = connection;
        // Existing rows are loaded first so that the named items are changed in place rather than
        // appended.
        tb設定データ = ta設定データ.GetData();

        // セキュリティー設定
        SettingUpdateData(tb設定データ, "パスワード有効期間", security.PassPeriod);
        SettingUpdateData(tb設定データ, "パスワード履歴", security.PassHistory);
        SettingUpdateData(tb設定データ, "操作タイムアウト", security.TimeOut);
        SettingUpdateData(tb設定データ, "ユーザーロック回数", security.UserLockNum);
        SettingUpdateData(tb設定データ, "ユーザーロック期間", security.UserLockPeriod);
        SettingUpdateData(tb設定データ, "ユーザー履歴", security.UserHistory);

        // Property
        SettingUpdateData(tb設定データ, "電子署名の表示", security.IsUserIDView);
        SettingUpdateData(tb設定データ, "レベル高名称", security.HighLevel);
        SettingUpdateData(tb設定データ, "レベル高有無", security.IsHighLevel);
        SettingUpdateData(tb設定データ, "レベル中名称", security.MiddleLevel);
        SettingUpdateData(tb設定データ, "レベル中有無", security.IsMiddleLevel);
        SettingUpdateData(tb設定データ, "レベル低名称", security.LowLevel);
        SettingUpdateData(tb設定データ, "レベル低有無", security.IsLowLevel);
        SettingUpdateData(tb設定データ, "作成者名称", security.Author);
        SettingUpdateData(tb設定データ, "作成者有無", security.IsAuthor);
        // Writes all the security changes in one call; an exception here makes the method return
        // false.
        ta設定データ.Update(tb設定データ);
      }
      catch (Exception ex)
      {
        m_debug.DebugLog("UpdateSecurityData", ex);
        return false;
      }

      return true;
    }

    // ---------------------------------------------------
    // ※  その他
    // SQLException
    // ---------------------------------------------------
  }
}
