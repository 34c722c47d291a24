/*
 * Integration tests for the log database layer. They create an Access log file in the settings
 * folder, check its tables, move its rows and the in-memory PC settings into the SQL Server log
 * table, and merge a CSV file into stored data. Tests that use the settings folder delete every
 * file matching the log file name before and after the test. A file left by one run therefore
 * cannot make a later TableCheck or LogFileCheck find existing data.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Xunit;

namespace AnalysisMD.Tests
{
    [Collection("MD8 database")]
    public class MdbTests
    {
        /// <summary>
        /// Base timestamp for expected rows. The SQL literals in the migration test are written to
        /// equal this value, so changing it means changing those strings too.
        /// </summary>
        static readonly DateTime T0 = new DateTime(2026, 12, 1, 10, 0, 0);

        /// <summary>設定フォルダ (ConnectionMDB が見る m8lg.mdb の場所) を空にする</summary>
        static string CleanSettingFolder()
        {
            string dir = new PCData().DEFAULT_SETTINGPATH;
            Directory.CreateDirectory(dir);
            // The trailing wildcard also removes companion files that start with the database
            // name, not only the database itself.
            foreach (string file in Directory.GetFiles(dir, "m8lg.mdb*"))
            {
                File.Delete(file);
            }
            return dir;
        }

        static DataTable Select(string path, string password, string sql)
        {
            // Opens its own connection for a single query and disconnects in finally, so a failing
            // SelectSql still releases the file before cleanup deletes it.
            clsAccessMdb mdb = new clsAccessMdb();
            mdb.Connect(path, password, -1, true);
            try
            {
                DataTable dt = new DataTable();
                mdb.SelectSql(sql, -1, ref dt);
                return dt;
            }
            finally
            {
                mdb.Disconnect();
            }
        }

        #region m8lg.mdb
        [Fact]
        public void LogFile_TableCheckCreatesTransmitterTable()
        {
            using (new Md8TestEnv(false))
            {
                string dir = CleanSettingFolder();
                try
                {
                    LogDataDb db = new LogDataDb();
                    db.NewMdbFileCreate(Path.Combine(dir, "m8lg.mdb"), true);
                    db.ConnectionMDB();
                    // On a newly created file the first TableCheck returns false. A second
                    // instance on the same file then returns true, and the transmitter table is
                    // present with three columns.
                    Assert.False(db.TableCheck(dir));

                    LogDataDb again = new LogDataDb();
                    again.ConnectionMDB();
                    Assert.True(again.TableCheck(dir));
                    Assert.Equal(3, Select(Path.Combine(dir, "m8lg.mdb"), LogDataDb.Passward, "SELECT * FROM 送信器一覧").Columns.Count);
                }
                finally
                {
                    CleanSettingFolder();
                }
            }
        }
        #endregion

        #region MDB → SQL Server
        [Fact]
        public void ChangeDataBase_CopiesMdbLogDataAndWritesSettings()
        {
            using (new Md8TestEnv())
            {
                string dir = CleanSettingFolder();
                try
                {
                    string path = Path.Combine(dir, "m8lg.mdb");
                    LogDataDb db = new LogDataDb();
                    db.NewMdbFileCreate(path, true);
                    clsAccessMdb mdb = new clsAccessMdb();
                    mdb.Connect(path, LogDataDb.Passward, -1, true);
                    // Both inserts share one transaction. The second row omits CH2 and 単位2, so the
                    // migration can be checked to carry missing values through as nulls.
                    mdb.BeginTransaction();
                    Assert.True(mdb.ExecuteSql("INSERT INTO 収録データ (日付, 送信器ID, CH1, 単位1, CH2, 単位2, 収録間隔) VALUES ('2026-12-01 10:00:00', 100, 20.5, '℃', 60.5, '%RH', 600)", -1));
                    Assert.True(mdb.ExecuteSql("INSERT INTO 収録データ (日付, 送信器ID, CH1, 単位1, 収録間隔) VALUES ('2026-12-01 10:10:00', 100, 21, '℃', 600)", -1));
                    mdb.CommitTransaction();
                    mdb.Disconnect();

                    // 起動時の移行 (frmMenu.DataLossAndStart.cs InitProcess と同じ呼び方)
                    db.IsMDBExist = db.LogFileCheck(dir, true);
                    Assert.True(db.IsMDBExist);
                    // These settings exist only in memory here. After ChangeDataBase they are
                    // expected to be readable by a new instance through GetALLSettingData, which
                    // shows that the migration also writes them.
                    db.Data.PC.Interface = "USB";
                    db.Data.PC.TransmitterName.Add("100", "送信器A");
                    db.IsUpdateStartStop = true;
                    db.ChangeDataBase();
                    // ChangeDataBase clears the start/stop update flag that was set to true just
                    // before the call.
                    Assert.False(db.IsUpdateStartStop);

                    ds.dsLogData.収録データ_SQLServerDataTable log = new LogDataDb().LogDataAllDataSQLServer();
                    Assert.Equal(2, log.Rows.Count);
                    Assert.Equal(T0, log[0].日付);
                    Assert.Equal(20.5f, log[0].CH1);
                    Assert.Equal("%RH", log[0].単位2);
                    // The second source row had no CH2, so the migrated cell is DBNull rather than
                    // zero.
                    Assert.Equal(DBNull.Value, log[1]["CH2"]);
                    // No alarm value was inserted, yet the migrated row reads false for 警報.
                    Assert.False(log[0].警報);

                    LogDataDb read = new LogDataDb();
                    read.GetALLSettingData();
                    Assert.Equal("USB", read.Data.PC.Interface);
                    Assert.Equal("送信器A", read.Data.PC.TbTrn[0].送信器名称);
                }
                finally
                {
                    CleanSettingFolder();
                }
            }
        }
        #endregion

        #region ファイルの結合
        [Fact]
        public void Import_GapToStoredDataGetsMarkers()
        {
            using (Md8TestEnv env = new Md8TestEnv())
            {
                PCData pc = new PCData();
                // Stored data is one reading of 30 at one hour after T0, with a 600-second
                // interval.
                Md8TestEnv.Save(pc, Md8TestEnv.Terminal(100, 600, T0.AddHours(1), 30f));
                // 10:00, 10:10 のファイルを 11:00 のデータに結合: 10:20 と 10:50 に欠測の印
                File.WriteAllText(Path.Combine(env.Work, "temp.csv"),
                    "日付,送信器ID,CH1,単位1,CH2,単位2,収録間隔,警報\r\n"
                    + T0.ToString() + ",100,20,℃,,,600\r\n"
                    + T0.AddMinutes(10).ToString() + ",100,21,℃,,,600\r\n",
                    System.Text.Encoding.GetEncoding("Shift_JIS"));
                // メニュー「ファイルの結合」(frmMenu.cs) と同じく PC設定なしで呼ぶ
                DataBaseData import = new DataBaseData();
                import.p_ImportExportpath = env.Work;
                new DataBaseOperations().ImportDataBase(import);
                // After the merge the transmitter holds five rows: one stored row, two rows from
                // the file and two gap markers.
                Assert.Equal(3, import.p_ImportExportCount);
                Assert.Equal(5, new LogDataDb().ReadTransmitterData()[0].収録データ数);

                DataRow[] rows = new LogDataDb().LogDataAllDataSQLServer().Select("", "日付");
                // With a 600-second interval, the next slot after the last file row is T0+20 min
                // and the slot before the stored row is T0+50 min. Only those two slots get marker
                // rows, not every empty slot in between.
                Assert.Equal(new[] { T0, T0.AddMinutes(10), T0.AddMinutes(20), T0.AddMinutes(50), T0.AddHours(1) }, rows.Select(r => (DateTime)r["日付"]).ToArray());
                // Marker rows carry 65536 in CH1, while the file and stored rows keep their
                // readings.
                Assert.Equal(new[] { 20f, 21f, 65536f, 65536f, 30f }, rows.Select(r => Convert.ToSingle(r["CH1"])).ToArray());
            }
        }
        #endregion
    }
}
