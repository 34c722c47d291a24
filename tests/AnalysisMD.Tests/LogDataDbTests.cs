/*
 * Runs the database layer (LogDataDb and DataBaseOperations) end to end against a SQL Server
 * instance folder created fresh under the temp directory for each test. Md8TestEnv makes a unique
 * root, points MD8_SQL_ROOT at it, and can create database MD8 and call NewSqlServerDBCreate; on
 * Dispose it clears the variables and deletes the folder. Each test wraps its work in a using
 * block on that environment. Terminal and Save build one-channel transmitters and store them the
 * way the menu does, while Execute and Count read rows directly to check what the program wrote.
 * The tests sit in a collection with parallelization disabled because the environment variables
 * are process-wide.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.IO;
using System.Linq;
using AnalysisMD.ds;
using Xunit;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// SQL Server の代用品を一時フォルダに置く試験環境
    /// (MD8_SQL_ROOT/MD8DATA がインスタンス .\MD8DATA、データベース MD8 は CREATE DATABASE で作る)
    /// </summary>
    internal sealed class Md8TestEnv : IDisposable
    {
        /// <summary>
        /// Unique per instance; every other path lives under it, so deleting it in Dispose removes
        /// all test data.
        /// </summary>
        public readonly string Root;
        /// <summary>
        /// Root for the instance folders. MD8_SQL_ROOT points here, and its MD8DATA subfolder backs
        /// the .\MD8DATA data source.
        /// </summary>
        public readonly string SqlRoot;
        /// <summary>
        /// Scratch folder for files a test writes, such as the backup paths.
        /// </summary>
        public readonly string Work;

        public Md8TestEnv(bool createDatabase = true)
        {
            // The GUID in "N" form keeps parallel or leftover runs from sharing a folder.
            Root = Path.Combine(Path.GetTempPath(), "md8test-" + Guid.NewGuid().ToString("N"));
            SqlRoot = Path.Combine(Root, "sql");
            Work = Path.Combine(Root, "work");
            // Removing this folder later makes the instance unreachable, which the error test
            // relies on.
            Directory.CreateDirectory(Path.Combine(SqlRoot, "MD8DATA"));
            Directory.CreateDirectory(Work);
            // Set before any connection is opened. Being process-wide, it also reaches code under
            // test, which is why these tests may not run in parallel.
            Environment.SetEnvironmentVariable("MD8_SQL_ROOT", SqlRoot);
            // Clears any size cap a previous test left behind.
            Environment.SetEnvironmentVariable("MD8_SQL_MAXSIZE_MB", null);
            if (createDatabase)
            {
                // CREATE DATABASE は CreateSqlDataBase と同じ文 (ファイル指定は代用品が使わない)
                Execute(null, "CREATE DATABASE MD8");
                // Runs only after the database exists. Tests that pass false start with a bare
                // instance and no MD8 database.
                new LogDataDb().NewSqlServerDBCreate();
            }
        }

        /// <summary>
        /// Undoes the constructor: clears both variables, then removes the whole root.
        /// </summary>
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("MD8_SQL_ROOT", null);
            Environment.SetEnvironmentVariable("MD8_SQL_MAXSIZE_MB", null);
            // The forced collection and finalizer wait release connections and file handles still
            // held by undisposed objects, so the recursive delete can succeed.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // A failed delete is ignored so cleanup cannot fail a test that already passed.
            try { Directory.Delete(Root, true); } catch (Exception) { }
        }

        /// <summary>
        /// SQL文を1つ実行する (database が null ならインスタンスに接続。SqlConnection はプログラムと同じ型を使う)
        /// </summary>
        public static object Execute(string database, string sql)
        {
            // Loads SqlConnection from the assembly that defines LogDataDb, so the tests connect
            // with the same type the program uses. Passing true throws at once if that type cannot
            // be found.
            Type type = typeof(LogDataDb).Assembly.GetType("System.Data.SqlClient.SqlConnection", true);
            // Uses the program's own sa password constant. The 5-second timeout makes a missing
            // instance fail quickly.
            string cs = "Persist Security Info=False;Connection Timeout=5;User ID=sa;Password=" + LogDataDb.PasswardSQLServer + ";Data Source=.\\MD8DATA";
            // A null database connects at instance level, which CREATE DATABASE needs because MD8
            // does not exist yet.
            if (database != null)
            {
                cs += ";Database = " + database;
            }
            using (DbConnection cn = (DbConnection)Activator.CreateInstance(type, cs))
            {
                cn.Open();
                using (DbCommand cmd = cn.CreateCommand())
                {
                    cmd.CommandText = sql;
                    // ExecuteScalar returns the first column of the first row, so COUNT(*) and
                    // single-column SELECTs come back as their value. Statements that return no
                    // rows give null.
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>データベース MD8 で件数を数える (確認用)</summary>
        public static int Count(string sql)
        {
            // Also used to read a single 0/1 flag column, since Convert.ToInt32 turns the returned
            // value into an int.
            return Convert.ToInt32(Execute("MD8", sql));
        }

        /// <summary>1チャンネルの収録データを持つ送信器</summary>
        public static ExTreeNode Terminal(int id, int intervalSec, DateTime first, params float[] ch1)
        {
            ExTreeNode node = new ExTreeNode();
            node.Transmitter.ID = id;
            node.IsCollection = true;
            BufferData.LogData log = node.LogData;
            log.ID = id;
            // The interval in seconds fixes both the time spacing of the readings and the 収録間隔
            // that is stored.
            log.Sampling.TotalSec = intervalSec;
            // DataNum is set to match the number of readings added below.
            log.DataNum = ch1.Length;
            // Only channel 1 is enabled, so CH2 and higher are read back as DBNull.
            CHData[] chs = log.GetChs();
            chs[0].Enabled = true;
            chs[0].Unit = "℃";
            chs[0].Decimal = 1;
            for (int i = 0; i < ch1.Length; i++)
            {
                // Timestamps are first + i × interval. For example, with 600 s from T0 the
                // readings fall at 10:00, 10:10 and 10:20.
                log.LogRecordDate.Add(first.AddSeconds(intervalSec * i));
                chs[0].Data.Add(ch1[i]);
            }
            return node;
        }

        /// <summary>SaveLogData で収録データを保存する (frmMenu.LogRead.cs と同じ呼び方)</summary>
        public static string Save(PCData pc, params ExTreeNode[] terminals)
        {
            // A fresh DataBaseData per call; p_strErrMsg is read back as the result.
            DataBaseData data = new DataBaseData();
            data.p_Terminals = terminals;
            data.p_pc = pc;
            using (DataBaseOperations op = new DataBaseOperations())
            {
                // Writes the log rows first; UpdateTransmitterNumUnit then updates the counts,
                // dates and units in pc.TbTrn, which the tests inspect afterwards.
                op.SaveLogData(data);
                op.UpdateTransmitterNumUnit(data);
            }
            // Empty on success. Errors come back here rather than as exceptions.
            return data.p_strErrMsg;
        }
    }

    /// <summary>
    /// MailTests joins this same collection, so nothing that sets MD8_SQL_ROOT runs concurrently.
    /// </summary>
    [CollectionDefinition("MD8 database", DisableParallelization = true)]
    public class Md8DatabaseCollection { }

    [Collection("MD8 database")]
    public class LogDataDbTests
    {
        /// <summary>
        /// Base time; every test expresses its readings as offsets from it.
        /// </summary>
        static readonly DateTime T0 = new DateTime(2026, 12, 1, 10, 0, 0);

        #region 設定
        [Fact]
        public void Settings_InsertReadAndUpdateAll()
        {
            using (new Md8TestEnv())
            {
                LogDataDb db = new LogDataDb();
                PCData pc = db.Data.PC;
                pc.Interface = "LAN";
                pc.AutoPort = true;
                pc.SerialPort = "COM3";
                pc.BaudRate = 115200;
                pc.SmtpServer = "127.0.0.1";
                pc.LogTime = new DateTime(2000, 1, 1, 8, 30, 0);
                pc.ReceiverName.Add("254", "受信器A");
                pc.TransmitterName.Add("100", "送信器A");
                pc.TransmitterName.Add("101", "送信器B");
                db.Data.Group.GroupName1 = "一階";
                db.Data.Group.GroupColor1 = Color.FromArgb(255, 10, 20, 30);
                db.Data.Group.GroupID.Add("101", 2);
                db.Data.Security.PassPeriod = 90;
                db.Data.Security.HighLevel = "承認";
                pc.Mails[0].SendAddress = "a@example.com";
                pc.Mails[0].IsGroup2 = false;
                pc.Mails[1].IsGroup2 = true;
                // Writes the whole in-memory settings object into the fresh database.
                db.InsertALLData();

                // A separate LogDataDb, so every value below must come from the database rather
                // than from the object that was written.
                LogDataDb read = new LogDataDb();
                read.GetALLSettingData();
                PCData rp = read.Data.PC;
                Assert.Equal("LAN", rp.Interface);
                Assert.True(rp.AutoPort);
                Assert.Equal("COM3", rp.SerialPort);
                Assert.Equal(115200, rp.BaudRate);
                Assert.Equal("127.0.0.1", rp.SmtpServer);
                Assert.Equal(pc.LogTime, rp.LogTime);
                Assert.Equal(90, read.Data.Security.PassPeriod);
                Assert.Equal("承認", read.Data.Security.HighLevel);
                Assert.Equal("受信器A", ((ds.dsLogData.受信器設定Row)rp.TbRcv.Select("受信器ID = 254")[0]).受信器名称);
                Assert.Equal(2, rp.TbTrn.Rows.Count);
                ds.dsLogData.送信器設定Row trnB = (ds.dsLogData.送信器設定Row)rp.TbTrn.Select("送信器ID = 101")[0];
                Assert.Equal("送信器B", trnB.送信器名称);
                Assert.Equal(2, trnB.グループ番号);
                // No log data has been saved, so the count column reads 0.
                Assert.Equal(0, trnB.収録データ数);
                Assert.Equal("一階", read.Data.Group.GroupName1);
                // Colors are compared by ToArgb because Color equality also compares name and
                // known-color state, which a round trip through storage does not keep.
                Assert.Equal(Color.FromArgb(255, 10, 20, 30).ToArgb(), read.Data.Group.GroupColor1.ToArgb());
                Assert.Equal("a@example.com", rp.Mails[0].SendAddress);
                Assert.False(rp.Mails[0].IsGroup2);
                Assert.True(rp.Mails[1].IsGroup2);

                // PC設定画面の保存 (frmPCSetting と同じ呼び方)
                rp.Interface = "USB";
                rp.Mails[1].SendAddress = "b@example.com";
                ((ds.dsLogData.受信器設定Row)rp.TbRcv.Rows[0]).受信器名称 = "受信器B";
                trnB.送信器名称 = "送信器B2";
                GroupData group = read.Data.Group.Clone();
                group.GroupName6 = "倉庫";
                DataBaseData data = new DataBaseData();
                data.p_pc = rp;
                data.p_TbRcv = rp.TbRcv;
                data.p_TbTrn = rp.TbTrn;
                // An empty delete list means no transmitter's log data is purged.
                data.p_DelID = new ArrayList();
                data.p_Group = group;
                DataBaseOperations op = new DataBaseOperations();
                op.UpdateSettingData(data);
                // UpdateSettingData reports failure through p_strErrMsg instead of throwing.
                Assert.Equal(string.Empty, data.p_strErrMsg);
                op.UpdateGroupData(data);

                LogDataDb again = new LogDataDb();
                again.GetALLSettingData();
                Assert.Equal("USB", again.Data.PC.Interface);
                Assert.Equal("b@example.com", again.Data.PC.Mails[1].SendAddress);
                Assert.Equal("受信器B", ((ds.dsLogData.受信器設定Row)again.Data.PC.TbRcv.Rows[0]).受信器名称);
                Assert.Equal("送信器B2", ((ds.dsLogData.送信器設定Row)again.Data.PC.TbTrn.Select("送信器ID = 101")[0]).送信器名称);
                Assert.Equal("倉庫", again.Data.Group.GroupName6);
                // 設定データは項目ごとに1行のまま
                Assert.Equal(1, Md8TestEnv.Count("SELECT COUNT(*) FROM 設定データ WHERE 項目名称 = 'インターフェース'"));

                // ビューワーの読み込み (frmMenuViwer と同じ呼び方)
                DataBaseData view = new DataBaseData();
                // The viewer names the instance by machine name instead of ".\MD8DATA"; both must
                // reach the same data for the counts below to match.
                view.p_Instance = Environment.MachineName + @"\MD8DATA";
                view.p_pc = new PCData();
                op.GetTransmitterData(view);
                op.GetGroupData(view);
                Assert.Equal(string.Empty, view.p_strErrMsg);
                Assert.Equal(2, view.p_TbTrn.Rows.Count);
                Assert.Equal("倉庫", view.p_Group.GroupName6);
            }
        }

        [Fact]
        public void Settings_SingleUpdates_UnitsAndScaling()
        {
            using (new Md8TestEnv())
            {
                // Seeds the default settings rows so the single-item updates below have rows to
                // overwrite.
                new LogDataDb().InsertALLData();
                LogDataDb db = new LogDataDb();
                DateTime auto = new DateTime(2026, 12, 1, 3, 0, 0);
                db.UpdateSerilPort("COM7");
                // Each update reports success either as a bool or as an empty error string.
                Assert.True(db.UpdateAutoTime(auto));
                Assert.True(db.UpdatePassward("pw1"));
                db.DBTimeOut.ndbLogReadTimeOut = 123;
                Assert.Equal(string.Empty, db.UpdateDBTimeOut());
                db.Graph.Range = 7;
                Assert.Equal(string.Empty, db.UpdateGraphData());

                LogDataDb read = new LogDataDb();
                // Reads back through a fresh object, one section at a time.
                read.ReadDBTimeOutData();
                read.ReadSettingData();
                Assert.Equal(string.Empty, read.ReadGraphData());
                Assert.Equal("COM7", read.Data.PC.SerialPort);
                Assert.Equal(auto, read.Data.PC.dtLogAutoTime);
                Assert.Equal("pw1", read.Data.PC.Passward);
                Assert.Equal(123, read.DBTimeOut.ndbLogReadTimeOut);
                Assert.Equal(7, read.Graph.Range);
                // 上書きは行を増やさない
                Assert.Equal(1, Md8TestEnv.Count("SELECT COUNT(*) FROM 設定データ WHERE 項目名称 = 'シリアルポート'"));

                // 単位一覧 (IDは空きの先頭、NOは最大+1)
                Assert.True(db.InsertUnitList("℃", 1));
                // "%RH" takes ID 1 and NO 2, as asserted below. The repeated "℃" still returns
                // true but leaves only two rows.
                Assert.True(db.InsertUnitList("%RH", 0));
                Assert.True(db.InsertUnitList("℃", 2));
                ds.dsLogData.トレンドグラフ単位一覧DataTable units = db.ReadUnitListData();
                Assert.Equal(2, units.Rows.Count);
                ds.dsLogData.トレンドグラフ単位一覧Row rh = (ds.dsLogData.トレンドグラフ単位一覧Row)units.Select("単位 = '%RH'")[0];
                Assert.Equal(1, rh.ID);
                Assert.Equal(2, rh.NO);
                // Renames %RH to V and sets its decimal position, which is then read back through
                // the new name.
                db.UpdateUnitList("%RH", "V", 3);
                Assert.Equal(3, ((ds.dsLogData.トレンドグラフ単位一覧Row)db.ReadUnitListData().Select("単位 = 'V'")[0]).少数点位置);
                Assert.True(db.DeleteUnitList(1));
                // The second delete of the same ID returns false because the row is already gone.
                Assert.False(db.DeleteUnitList(1));
                Assert.Equal(1, db.ReadUnitListData().Rows.Count);

                // 送信器単位一覧
                db.InsertUnit(100, "℃");
                // The repeated (100, ℃) pair adds no row, while (100, V) does, giving 2.
                db.InsertUnit(100, "℃");
                db.InsertUnit(100, "V");
                Assert.Equal(2, db.ReadUnit().Rows.Count);

                // スケーリング設定 (無ければ追加、あれば更新)
                db.UpdateScaring(100, 0.5f, 2f);
                // The second call updates the existing row for 100, so there is one row holding
                // 1.5 and 3.
                db.UpdateScaring(100, 1.5f, 3f);
                ds.dsLogData.スケーリング設定DataTable scr = db.ReadScaringData();
                Assert.Equal(1, scr.Rows.Count);
                Assert.Equal(1.5f, scr[0].x1);
                Assert.Equal(3f, scr[0].x2);

                // 受信器・送信器の登録 (同じIDは1行のまま)
                db.InsertReciverData(254);
                // Registering the same receiver twice keeps one row.
                db.InsertReciverData(254);
                db.InsertTransmitterData(new int[] { 100, 101 });
                // 101 already exists, so only two transmitter rows remain, and new rows start in
                // group 1.
                db.InsertTransmitterData(new int[] { 101 });
                Assert.Single(db.ReadReciverData().Rows.Cast<DataRow>());
                ds.dsLogData.送信器設定DataTable trn = db.ReadTransmitterData();
                Assert.Equal(2, trn.Rows.Count);
                Assert.Equal(1, ((ds.dsLogData.送信器設定Row)trn.Rows[0]).グループ番号);
                db.UpdateTransmitterUnit(100, "V");
                Assert.Equal("V", ((ds.dsLogData.送信器設定Row)db.ReadTransmitterData().Select("送信器ID = 100")[0]).単位2);
                // 行の無い送信器は追加される
                db.UpdateTransmitterUnit(102, "%RH");
                ds.dsLogData.送信器設定Row added = (ds.dsLogData.送信器設定Row)Assert.Single(db.ReadTransmitterData().Select("送信器ID = 102"));
                Assert.Equal("%RH", added.単位2);
                Assert.Equal(1, added.グループ番号);
            }
        }
        [Fact]
        public void Settings_SaveWithDeleteList_PurgesThatTransmittersLogData()
        {
            using (new Md8TestEnv())
            {
                PCData pc = new PCData();
                // Transmitter 100 gets three rows and 101 gets one, so the purge below can be told
                // apart per ID.
                Md8TestEnv.Save(pc, Md8TestEnv.Terminal(100, 600, T0, 20f, 21f, 22f));
                Md8TestEnv.Save(pc, Md8TestEnv.Terminal(101, 600, T0, 30f));

                // PC設定画面で送信器100を削除して保存 (frmPCSetting と同じ呼び方)
                pc.TbTrn.Select("送信器ID = 100")[0].Delete();
                DataBaseData data = new DataBaseData();
                data.p_pc = pc;
                data.p_TbRcv = pc.TbRcv;
                data.p_TbTrn = pc.TbTrn;
                data.p_DelID = new ArrayList { 100 };
                data.p_Group = new GroupData();
                new DataBaseOperations().UpdateSettingData(data);
                Assert.Equal(string.Empty, data.p_strErrMsg);

                Assert.Equal(0, Md8TestEnv.Count("SELECT COUNT(*) FROM 収録データ WHERE 送信器ID = 100"));
                Assert.Equal(1, Md8TestEnv.Count("SELECT COUNT(*) FROM 収録データ WHERE 送信器ID = 101"));
                // Only 101 is left in 送信器設定 after the save.
                Assert.Equal(new[] { 101 }, new LogDataDb().ReadTransmitterData().Rows.Cast<DataRow>().Select(r => (int)r["送信器ID"]).ToArray());
            }
        }
        #endregion

        #region 収録データ
        [Fact]
        public void LogData_StoreAndReadBack_WithGapMarkers()
        {
            using (new Md8TestEnv())
            {
                PCData pc = new PCData();
                // 10:00, 10:10, 10:20 のあと 11:00, 11:10 (10:30, 10:50 に時刻飛びの印が入る)
                Assert.Equal(string.Empty, Md8TestEnv.Save(pc, Md8TestEnv.Terminal(100, 600, T0, 20.5f, 21f, 21.5f)));
                Assert.Equal(string.Empty, Md8TestEnv.Save(pc, Md8TestEnv.Terminal(100, 600, T0.AddHours(1), 22f, 22.5f)));

                DataBaseOperations op = new DataBaseOperations();
                DataBaseData data = new DataBaseData();
                data.p_dtStart = T0;
                data.p_dtEnd = T0.AddHours(2);
                // A node with no readings; the query only needs its ID and channel setup.
                data.p_Terminals = new[] { Md8TestEnv.Terminal(100, 600, T0) };
                op.PeriodAllData(data);
                // Sorted by date because the table's row order is not relied on.
                DataRow[] rows = data.p_TableSQL.Select("", "日付");
                Assert.Equal(7, rows.Length);
                // 3 readings, then 2 markers, then 2 readings, giving 7 rows. The marker rows read
                // 65536 in CH1.
                Assert.Equal(new[] { 20.5f, 21f, 21.5f, 65536f, 65536f, 22f, 22.5f }, rows.Select(r => Convert.ToSingle(r["CH1"])).ToArray());
                Assert.Equal(T0.AddMinutes(30), (DateTime)rows[3]["日付"]);
                Assert.Equal(T0.AddMinutes(50), (DateTime)rows[4]["日付"]);
                Assert.Equal("℃", rows[0]["単位1"]);
                // CH2 is disabled in Terminal, so it is null in the result.
                Assert.Equal(DBNull.Value, rows[0]["CH2"]);

                // グラフ: 1台ずつ期間で読む
                data.p_Terminal = data.p_Terminals[0];
                data.p_dtStart = T0.AddMinutes(10);
                data.p_dtEnd = T0.AddMinutes(20);
                // The 10:10 to 10:20 window returns 2 rows, so both ends are included.
                op.PeriodData(data);
                Assert.Equal(2, data.p_TableSQL.Rows.Count);

                // 指定日時より前の最新
                data.p_ID = 100;
                data.p_dtStart = T0.AddMinutes(15);
                // With 10:15 given, the latest earlier row is 10:10.
                op.LogBeforeData(data);
                Assert.Equal(T0.AddMinutes(10), ((ds.dsLogData.収録データ_SQLServerRow)data.p_TableSQL.Rows[0]).日付);

                // 送信器設定の件数と日付、単位一覧
                Assert.Single(pc.TbTrn.Rows.Cast<DataRow>());
                ds.dsLogData.送信器設定Row trn = pc.TbTrn[0];
                // The count includes the two marker rows: 3 + 2 + 2 = 7.
                Assert.Equal(7, trn.収録データ数);
                // Newest is 11:10, which is T0 + 70 minutes, and oldest is T0.
                Assert.Equal(T0.AddMinutes(70), trn.最新日付);
                Assert.Equal(T0, trn.最古日付);
                Assert.Equal(600, trn.収録間隔);
                Assert.Equal("℃", trn.単位1);
                Assert.Equal("℃", new LogDataDb().ReadUnit()[0].単位);

                // 欠測の期間
                ExTreeNode node = Md8TestEnv.Terminal(100, 600, T0);
                // BaseTime anchors BeforeDate for the loss query below.
                pc.BaseTime = T0.AddHours(2);
                DataBaseData loss = new DataBaseData();
                loss.p_Terminal = node;
                loss.p_pc = pc;
                op.DataLossMdbData(loss);
                Assert.Equal(T0.AddMinutes(70), node.LogData.LastDate);
                Assert.Equal(600, node.LogData.LastSampling.TotalSec);
                // BeforeDate is 16000 intervals before BaseTime, here 16000 × 600 s.
                Assert.Equal(pc.BaseTime.AddSeconds(-16000L * 600), node.LogData.BeforeDate);
                // The loss span runs from the first marker to the last, 10:30 to 10:50.
                Assert.Equal(T0.AddMinutes(30), node.LogData.LossStartDate);
                Assert.Equal(T0.AddMinutes(50), node.LogData.LossEnddate);

                // 起動時の送信器設定の読み直しと全送信器の欠測 (frmMenu.DataLossAndStart.cs と同じ呼び方)
                DataBaseData ids = new DataBaseData();
                ids.p_pc = new PCData();
                // Reloads 送信器設定 into an empty PCData, as happens at start-up.
                op.TransmitterIDMdbData(ids);
                Assert.Equal(7, ids.p_pc.TbTrn[0].収録データ数);
                ExTreeNode other = Md8TestEnv.Terminal(100, 600, T0);
                loss.p_Terminals = new[] { other };
                // Reuses loss with p_Terminals set, so each node in the array gets its own loss
                // span.
                op.DataLossAllMdbData(loss);
                Assert.Equal(T0.AddMinutes(50), other.LogData.LossEnddate);

                // ビューワーの単位一覧
                DataBaseData unit = new DataBaseData();
                unit.p_pc = new PCData();
                // Fills both unit tables of a fresh PCData from the database.
                op.ReadTransmitterUnit(unit);
                Assert.Equal(string.Empty, unit.p_strErrMsg);
                Assert.Equal("℃", unit.p_pc.TbTrUnit[0].単位);
                Assert.Equal("℃", unit.p_pc.TbUnit[0].単位);
            }
        }

        [Fact]
        public void LogData_SameTimeAgain_ReplacesMarkerButKeepsReadings()
        {
            using (new Md8TestEnv())
            {
                PCData pc = new PCData();
                // 10:00 and 10:10, then 10:40, so 10:20 and 10:30 become markers.
                Md8TestEnv.Save(pc, Md8TestEnv.Terminal(100, 600, T0, 20f, 21f));
                Md8TestEnv.Save(pc, Md8TestEnv.Terminal(100, 600, T0.AddMinutes(40), 24f));
                // 10:10 と 10:40 の間の 10:20, 10:30 は時刻飛びの印
                Assert.Equal(2, Md8TestEnv.Count("SELECT COUNT(*) FROM 収録データ WHERE CH1 = 65536"));

                // 同じ時刻をもう一度: 印は値で置き換え、普通の値は残す、行は増やさない
                Md8TestEnv.Save(pc, Md8TestEnv.Terminal(100, 600, T0.AddMinutes(10), 99f, 22f));
                LogDataDb db = new LogDataDb();
                ds.dsLogData.収録データ_SQLServerDataTable tb = db.LogDataPeriodAllExtractSQLServer(T0, T0.AddHours(1), new[] { Md8TestEnv.Terminal(100, 600, T0) });
                Assert.Equal(new[] { 20f, 21f, 22f, 65536f, 24f }, tb.Select("", "日付").Select(r => Convert.ToSingle(r["CH1"])).ToArray());
            }
        }

        [Fact]
        public void SaveLogData_ErrorsComeBackAsText()
        {
            using (Md8TestEnv env = new Md8TestEnv())
            {
                PCData pc = new PCData();
                DataBaseOperations op = new DataBaseOperations();
                DataBaseData data = new DataBaseData();
                data.p_Terminals = new[] { Md8TestEnv.Terminal(100, 600, T0, 20f) };
                data.p_pc = pc;

                // データベースの容量がいっぱい (エラー番号1105): 1MBを超えてから上限を1MBにする
                DataBaseData big = new DataBaseData();
                // OperationDataBase writes one operation-history row with a 2 MB detail, so the
                // database already exceeds 1 MB when the cap is set.
                big.p_User.UserID = "test";
                big.p_Detail = new string('x', 2 * 1024 * 1024);
                op.OperationDataBase(big);
                Environment.SetEnvironmentVariable("MD8_SQL_MAXSIZE_MB", "1");
                // 500 readings ensure the insert needs more space than the cap allows.
                data.p_Terminals = new[] { Md8TestEnv.Terminal(100, 600, T0, Enumerable.Repeat(20f, 500).ToArray()) };
                op.SaveLogData(data);
                Assert.Equal("データベース容量不足", data.p_strErrMsg);
                // After a failed save, IsBackGroundSaveLogData reads false.
                Assert.False(op.IsBackGroundSaveLogData);
                // Reset at once so later steps in this test are not capped.
                Environment.SetEnvironmentVariable("MD8_SQL_MAXSIZE_MB", null);

                // インスタンスがない
                Directory.Delete(Path.Combine(env.SqlRoot, "MD8DATA"), true);
                // Cleared by hand so the NotEqual below proves this call set the message.
                data.p_strErrMsg = string.Empty;
                op.SaveLogData(data);
                Assert.NotEqual(string.Empty, data.p_strErrMsg);
                Assert.False(op.IsBackGroundSaveLogData);

                // 1つのDataBaseDataを使い回すグラフの読み込み: エラーは呼び出しごと
                data.p_Terminal = data.p_Terminals[0];
                op.PeriodData(data);
                Assert.NotEqual(string.Empty, data.p_strErrMsg);
                // Rebuilds the instance folder, the database and its tables before the second
                // read.
                Directory.CreateDirectory(Path.Combine(env.SqlRoot, "MD8DATA"));
                Md8TestEnv.Execute(null, "CREATE DATABASE MD8");
                new LogDataDb().NewSqlServerDBCreate();
                op.PeriodData(data);
                // The same DataBaseData still holds the previous error, so an empty message here
                // shows PeriodData resets it on success.
                Assert.Equal(string.Empty, data.p_strErrMsg);
                // The rebuilt database is empty, so nothing is returned.
                Assert.Equal(0, data.p_TableSQL.Rows.Count);
            }
        }
        #endregion

        #region 警報履歴
        [Fact]
        public void DataLossHistory_SameTimeAgain_RewritesTheFlag()
        {
            using (new Md8TestEnv())
            {
                LogDataDb db = new LogDataDb();
                TransmitterData t = new TransmitterData();
                t.ID = 255;
                // The first insert stores the flag false. The table passed in is an empty
                // transmitter table.
                Assert.True(db.InsertDataLossHistory(new PCData().TbTrn, T0, t, false));
                // 同じ時刻と送信器: 行は増やさず、欠損警報を書き換える
                Assert.True(db.InsertDataLossHistory(new PCData().TbTrn, T0, t, true));
                Assert.Equal(1, Md8TestEnv.Count("SELECT COUNT(*) FROM 警報履歴 WHERE 送信器ID = 255"));
                // Count reads the flag column directly, so 1 means true was stored.
                Assert.Equal(1, Md8TestEnv.Count("SELECT データ欠損警報 FROM 警報履歴 WHERE 送信器ID = 255"));
                Assert.True(db.InsertDataLossHistory(new PCData().TbTrn, T0, t, false));
                Assert.Equal(0, Md8TestEnv.Count("SELECT データ欠損警報 FROM 警報履歴 WHERE 送信器ID = 255"));
            }
        }
        #endregion

        #region バックアップ
        [Fact]
        public void Backup_FailureThrowsSoNoSuccessHistory()
        {
            // false skips creating MD8, so there is no database to back up and the call must fail.
            using (Md8TestEnv env = new Md8TestEnv(false))
            {
                DataBaseData data = new DataBaseData();
                data.p_FilePath = Path.Combine(env.Work, "tmp.bak");
                data.p_SavePath = Path.Combine(env.Work, "system.mdbak");
                Assert.ThrowsAny<Exception>(() => new DataBaseOperations().BackUpDataBase(data));
                // Because the failure throws, the final save file is never produced.
                Assert.False(File.Exists(data.p_SavePath));
            }
        }
        #endregion
    }
}
