/*
 * Starts frmMenu against the Md8TestEnv database and the receiver fixture, then checks its
 * monitoring, collection, CSV output, route saving and login through private fields and handlers
 * reached by reflection (Field, Call). Tests that need the receiver go through StartOnPort, which
 * runs a first start in mode 0 to create settings and points the saved port at the fixture before
 * starting again in mode 1. Asynchronous results are polled with FormDriver.PumpUntil, which pumps
 * messages until a condition holds or a time limit passes. Tests that change the receiver's state
 * with Command or Stop call m_fx.Restart so that later tests find it running again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AnalysisMD;
using Xunit;
using static AnalysisMD.Tests.TestSupport;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// アプリケーションの起動 (AppProgram と同じく new frmMenu(data, 起動モード, パス) を表示する) と監視。
    /// SQL Server の代用品 (Md8TestEnv) と受信器スタンドイン (Md8StandInFixture) を使う。
    /// 開いたメッセージボックスは「はい」(無ければ閉じる) で答える。
    /// </summary>
    [Collection("MD8 database")]
    public class AppStartTests : IClassFixture<Md8StandInFixture>
    {
        /// <summary>
        /// One fixture instance is shared by every test in the class, so receiver state changed by
        /// one test is still there in the next unless it is restarted.
        /// </summary>
        private readonly Md8StandInFixture m_fx;

        public AppStartTests(Md8StandInFixture fx)
        {
            m_fx = fx;
        }

        #region 補助

        /// <summary>
        /// Counts the transmitter nodes under every receiver below the root node; expected counts
        /// such as 3 for 010001 and 010002 with 010003 beneath it show that nested nodes are
        /// counted.
        /// </summary>
        private static int Transmitters(frmMenu menu)
        {
            // Assumes the root node exists; an empty tree makes Nodes[0] throw.
            TreeView tree = menu.treeNetwork;
            int n = 0;
            foreach (TreeNode rcv in tree.Nodes[0].Nodes)
            {
                n += ((GlobalData)Field(menu, "m_data")).GetAllNodes(rcv.Nodes).Count;
            }
            return n;
        }

        /// <summary>保存された設定を受信器スタンドインのポートにする</summary>
        private void UsePort()
        {
            // The next Start(1) reads this port back from the saved settings.
            TestSupport.UsePort(m_fx.Port);
        }

        /// <summary>初回起動 (モード0) で設定を作り、受信器スタンドインのポートで起動し直す</summary>
        private frmMenu StartOnPort()
        {
            // Mode 0 must run and close first, so that the settings rows exist before UsePort
            // changes the port.
            Exit(Start(0));
            UsePort();
            return Start(1);
        }

        /// <summary>受信器スタンドインの状態を変える (cmd ファイル)</summary>
        private void Command(params string[] lines)
        {
            // The fixture's port is a file path, and commands go to a file named cmd in the same
            // folder; WriteAllLines replaces the file, so each call replaces the previous
            // commands.
            File.WriteAllLines(Path.Combine(Path.GetDirectoryName(m_fx.Port), "cmd"), lines);
        }

        /// <summary>action の中で開くメッセージボックスにすべて OK で答え、その文を返す</summary>
        private static List<string> AnswerOK(Action action)
        {
            // A WinForms timer ticks on the UI thread, so it keeps firing while action sits in a
            // modal message loop and can close the boxes that action opens.
            List<string> texts = new List<string>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                timer.Tick += delegate
                {
                    // Takes a copy with ToArray because closing a box changes
                    // Application.OpenForms during the loop.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToArray())
                    {
                        // Uses the private msgbox_text field when the box type has one; otherwise
                        // ?. yields null and the form caption is recorded instead.
                        texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(box) ?? box.Text);
                        // Setting DialogResult on a modal form closes it and returns that result
                        // to its ShowDialog caller.
                        box.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                action();
            }
            // The timer is disposed on leaving the using block, so only boxes opened during action
            // are answered.
            return texts;
        }

        #endregion

        /// <summary>
        /// 初回起動 (モード0) でデータベースMD8と設定を作り、2回目 (モード1) は保存された設定で受信器の経路ツリーを作る。
        /// 終了は確認して監視を止め、操作履歴に記録する
        /// </summary>
        [Fact]
        public void FirstStartCreatesDatabaseAndSecondStartReadsSettingsBack()
        {
            using (Md8TestEnv env = new Md8TestEnv(false))
            using (YesAnswerer yes = new YesAnswerer())
            {
                // Mode 0 is the first start: it must add exactly one ポート自動設定 row and five mail
                // address rows.
                frmMenu menu = Start(0);
                Assert.True(Md8TestEnv.Count("SELECT COUNT(*) FROM 設定データ WHERE 項目名称 = 'ポート自動設定'") == 1);
                Assert.Equal(5, Md8TestEnv.Count("SELECT COUNT(*) FROM メールアドレス設定"));
                // Closing the menu must log one termination row in the operation history.
                Exit(menu);
                Assert.Equal(1, Md8TestEnv.Count("SELECT COUNT(*) FROM 操作履歴 WHERE 操作内容 = 'アプリケーションの終了'"));

                UsePort();
                menu = Start(1);
                // The mode 1 start must read the port written by UsePort.
                Assert.Equal(m_fx.Port, ((GlobalData)Field(menu, "m_data")).PC.SerialPort);
                //スタンドインの経路: 受信器の下に 010001 と中継器 010002、その下に 010003
                TreeNodeCollection route = menu.treeNetwork.Nodes[0].Nodes[0].Nodes;
                // route[1] is the relay 010002; its child holds 010003, which checks that the
                // nesting is rebuilt too.
                Assert.Equal(0x010001, ((ExTreeNode)route[0]).Transmitter.ID);
                Assert.Equal(0x010002, ((ExTreeNode)route[1]).Transmitter.ID);
                Assert.Equal(0x010003, ((ExTreeNode)route[1].Nodes[0]).Transmitter.ID);
                Exit(menu);
                //2回目以降の起動は設定を登録し直さない
                Assert.Equal(1, Md8TestEnv.Count("SELECT COUNT(*) FROM 設定データ WHERE 項目名称 = 'ポート自動設定'"));
                Assert.Equal(5, Md8TestEnv.Count("SELECT COUNT(*) FROM メールアドレス設定"));
                // Two startup rows, one for each Start call.
                Assert.Equal(2, Md8TestEnv.Count("SELECT COUNT(*) FROM 操作履歴 WHERE 操作内容 = 'アプリケーションの起動'"));

                //保存された収録データの上で起動し直すと、各送信器の最新データ時刻は保存された最新の行の日時 (時計同期なし)
                DateTime first = DateTime.Today.AddHours(-3);
                // Saves transmitters 0x010001 to 0x010003 with i+1 samples 600 s apart from first;
                // the expected last times of first plus 10, 20 and 30 minutes are the last sample
                // of each, e.g. i = 3 gives samples at 0, 10, 20 and 30 minutes. Save returns an
                // empty string on success.
                for (int i = 1; i <= 3; i++)
                {
                    Assert.Equal(string.Empty, Md8TestEnv.Save(new PCData(), Md8TestEnv.Terminal(0x010000 + i, 600, first, new float[i + 1])));
                }
                // A fresh start must take each transmitter's last data time from the saved rows.
                menu = Start(1);
                Assert.Equal(new[] { first.AddMinutes(10), first.AddMinutes(20), first.AddMinutes(30) },
                    ((GlobalData)Field(menu, "m_data")).Terminals.Select(t => t.LogData.LastDate).ToArray());
                Exit(menu);
            }
        }

        /// <summary>
        /// 監視: スタンドインに現れた送信器がツリーに入る、警報が警報履歴に入りボタンが点滅する、
        /// 警報監視の停止/開始、受信器接点警報クリア、受信器の時計をPCに合わせる、無操作タイムアウトでログアウト
        /// </summary>
        [Fact]
        public void EngineFollowsTheReceiver()
        {
            using (Md8TestEnv env = new Md8TestEnv(false))
            using (YesAnswerer yes = new YesAnswerer())
            {
                // StartOnPort leaves the receiver's three transmitters in the route tree; the
                // route command adds a fourth.
                frmMenu menu = StartOnPort();
                try
                {
                    GlobalData data = (GlobalData)Field(menu, "m_data");
                    // 65539 is 0x010003, the transmitter the alarm command turns on; the wait
                    // allows up to 40 s for both the fourth node and the alarm history row.
                    Command("route 00010005", "alarm 00010003 on");
                    FormDriver.PumpUntil(() => Transmitters(menu) == 4 && Md8TestEnv.Count("SELECT COUNT(*) FROM 警報履歴 WHERE 送信器ID = 65539") > 0, 40000);
                    Assert.Equal(4, Transmitters(menu));
                    Assert.True(Md8TestEnv.Count("SELECT COUNT(*) FROM 警報履歴 WHERE 送信器ID = 65539") > 0);
                    //一覧: 警報の来た送信器も測定値 (スタンドインの CH1 は 15～25℃) を一覧データに書く
                    Call(menu, "一覧ToolStripMenuItem_Click");
                    FormDriver.PumpUntil(() => Md8TestEnv.Count("SELECT COUNT(*) FROM 一覧データ WHERE 送信器ID = 65539") == 1);
                    Assert.InRange(Convert.ToDouble(Md8TestEnv.Execute("MD8", "SELECT CH1 FROM 一覧データ WHERE 送信器ID = 65539")), 15.0, 25.0);
                    // btnWarning's text shows the alarm state: 警報発生中 while an alarm is active.
                    ctl.FlushButton button = (ctl.FlushButton)Field(menu, "btnWarning");
                    FormDriver.PumpUntil(() => button.Text == "警報発生中", 10000);
                    Assert.Equal("警報発生中", button.Text);

                    //警報監視の停止/開始
                    Call(menu, "警報監視ToolStripMenuItem_Click");
                    Assert.Equal("警報監視停止中", button.Text);
                    Call(menu, "警報監視ToolStripMenuItem_Click");
                    Assert.Equal("警報監視中", button.Text);

                    //受信器接点警報クリア (通信エラーにならない)
                    Call(menu, "警報出力クリアToolStripMenuItem_Click");
                    // Clearing the receiver's contact alarm must not put the watch into its
                    // communication-error state.
                    Assert.False(menu.p_IsWatchError);

                    //時計同期: 監視 (WatchClock) と同じく GetClock で受信器の時計にPCの時計を書く
                    Command("clock -3600");
                    Thread.Sleep(1500);
                    // GetClock is private; with ClockSync false it only reads the receiver clock,
                    // with true it writes the PC time to it, so read, sync, read again checks the
                    // written time within 10 s.
                    MethodInfo getclock = typeof(frmMenu).GetMethod("GetClock", BindingFlags.Instance | BindingFlags.NonPublic);
                    PCData read = new PCData();
                    read.ClockSync = false;
                    getclock.Invoke(menu, new object[] { read });
                    Assert.True((DateTime.Now - data.Receivers[0].Receiver.Clock).TotalSeconds > 3000);
                    PCData sync = new PCData();
                    sync.ClockSync = true;
                    getclock.Invoke(menu, new object[] { sync });
                    getclock.Invoke(menu, new object[] { read });
                    Assert.True(Math.Abs((DateTime.Now - data.Receivers[0].Receiver.Clock).TotalSeconds) < 10);

                    //無操作タイムアウトでログアウト
                    data.PC.Passward = "md8";
                    data.Security.TimeOut = 1;
                    data.IsCancelLogin = false;
                    menu.UserTimeOut = 60;
                    FormDriver.PumpUntil(() => data.IsCancelLogin, 5000);
                    Assert.True(data.IsCancelLogin);
                }
                finally
                {
                    // Closing in finally keeps a failed assertion from leaving the menu and its
                    // monitoring running for the next test.
                    Exit(menu);
                }
            }
        }

        /// <summary>
        /// 収録データ自動収集 (1日): 監視で受信器の時刻が収集時刻になると、全送信器の収録データを読んで保存し、
        /// 収集した時刻を設定データに記録する
        /// </summary>
        [Fact]
        public void AutomaticCollectionSavesTheTransmittersLogData()
        {
            using (Md8TestEnv env = new Md8TestEnv(false))
            using (YesAnswerer yes = new YesAnswerer())
            {
                frmMenu menu = StartOnPort();
                try
                {
                    GlobalData data = (GlobalData)Field(menu, "m_data");
                    //起動し直したばかりのスタンドインでも、2時間分より多く記録されてから収集させる
                    FormDriver.PumpUntil(() => DateTime.Now > m_fx.Started.AddSeconds(70), 90000);
                    //収集時刻でない確認を経て (m_logonecollect)、分が変わる前に受信器の時刻を収集時刻にする
                    FormDriver.PumpUntil(() => data.PC.BaseTime.Year > 2000 && data.PC.BaseTime.Second < 40 && data.Terminals.Length >= 3 && (bool)Field(menu, "m_logonecollect"), 60000);
                    // due is the receiver time just seen, and Second < 40 leaves at least 20 s of
                    // that minute; setting LogTime to it with a daily cycle makes the next watch
                    // pass treat now as collection time.
                    DateTime due = data.PC.BaseTime;
                    data.PC.LogCycle = "1日";
                    data.PC.LogTime = due;
                    // Reads the time stored in 設定データ for the last automatic collection; the wait
                    // below allows up to 240 s for it to reach due.
                    Func<DateTime> saved = () => Convert.ToDateTime(Md8TestEnv.Execute("MD8", "SELECT 設定値DateTime FROM 設定データ WHERE 項目名称 = '収録データ自動収集時間'"));
                    FormDriver.PumpUntil(() => saved() >= due, 240000);
                    // Exactly one collection-end history row, and the in-memory time must equal
                    // the stored one.
                    Assert.Equal(1, Md8TestEnv.Count("SELECT COUNT(*) FROM 操作履歴 WHERE 操作内容 = '収録データ自動収集終了'"));
                    Assert.True(data.PC.dtLogAutoTime >= due);
                    Assert.Equal(data.PC.dtLogAutoTime, saved());

                    //スタンドインの送信器は2時間前から1分毎に記録している (値はIDとCHで決まる正弦波、小数1桁)
                    Func<int, int, DateTime, double> value = (id, ch, t) =>
                    {
                        // One full sine cycle per hour since 2000-01-01, shifted by the low byte
                        // of the ID in radians; CH1 (ch 0) swings 20 ± 5 and CH2 50 ± 10, rounded
                        // to one decimal, e.g. phase 0 gives CH1 20.0 and CH2 60.0.
                        double phase = (t - new DateTime(2000, 1, 1)).TotalSeconds / 3600.0 * 2 * Math.PI + (id & 0xFF);
                        return Math.Round((ch == 0 ? 20.0 + 5.0 * Math.Sin(phase) : 50.0 + 10.0 * Math.Cos(phase)) * 10) / 10;
                    };
                    // Every transmitter in the tree must have saved rows, and no other ID may
                    // appear.
                    Assert.Equal(data.Terminals.Length, Md8TestEnv.Count("SELECT COUNT(DISTINCT 送信器ID) FROM 収録データ"));
                    using (LogDataDb db = new LogDataDb())
                    {
                        foreach (ExTreeNode terminal in data.Terminals)
                        {
                            int id = terminal.Transmitter.ID;
                            // Reads a window from three hours before due to one hour after, wide
                            // enough for the two hours of minute records.
                            ds.dsLogData.収録データ_SQLServerRow[] rows = db.LogDataPeriodAllExtractSQLServer(due.AddHours(-3), due.AddHours(1), new[] { terminal }).Rows.Cast<ds.dsLogData.収録データ_SQLServerRow>().ToArray();
                            Assert.True(rows.Length > 120);
                            // The data must start no later than about two hours before due and
                            // reach within two minutes of it.
                            Assert.True(rows[0].日付 <= due.AddHours(-2).AddMinutes(1) && rows[rows.Length - 1].日付 > due.AddMinutes(-2));
                            // Row count equals the minute span plus one, so the rows are one
                            // minute apart with no gaps or duplicates; e.g. a 125-minute span
                            // needs 126 rows.
                            Assert.Equal(rows.Length, (int)(rows[rows.Length - 1].日付 - rows[0].日付).TotalMinutes + 1);
                            foreach (ds.dsLogData.収録データ_SQLServerRow row in rows)
                            {
                                // Compares to 3 decimal places; CH2 is checked only for
                                // 0x00010002.
                                Assert.Equal(value(id, 0, row.日付), row.CH1, 3);
                                if (id == 0x00010002)
                                {
                                    Assert.Equal(value(id, 1, row.日付), row.CH2, 3);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    Exit(menu);
                }
            }
        }

        /// <summary>
        /// 収録データ自動収集 (1ヶ月): その月に無い収集日 (平年の2月の29日) は月の最終日に収集し、
        /// 起動時の再設定も止まらない。29日のある月は29日のまま
        /// </summary>
        [Fact]
        public void MonthlyCollectionOnADayTheMonthLacksRunsOnItsLastDay()
        {
            // Runs without the receiver or database: the form is constructed but not shown, and
            // the private handlers are called with chosen BaseTime values.
            GlobalData data = new GlobalData();
            data.PC.LogCycle = "1ヶ月";
            data.PC.LogDay = 29;
            data.PC.LogTime = new DateTime(2027, 1, 1, 9, 30, 0);
            // The last collection is January 29, so the next due day is in February 2027, which
            // has no 29th.
            data.PC.dtLogAutoTime = new DateTime(2027, 1, 29, 9, 30, 0);
            using (frmMenu menu = new frmMenu(data, 1, string.Empty))
            {
                data.PC.BaseTime = new DateTime(2027, 2, 10, 12, 0, 0);
                // Restarting on February 10 must return normally and leave m_islogDataAuto false.
                Call(menu, "LogAutoCollectionRestart");
                Assert.False((bool)Field(menu, "m_islogDataAuto"));
                // 2027 is not a leap year, so February 28 at 9:30 stands in for the 29th and must
                // trigger.
                data.PC.BaseTime = new DateTime(2027, 2, 28, 9, 30, 0);
                Assert.True((bool)Call(menu, "LogAutoCollectionTrigger"));
                // April has a 29th, so collection stays on that day.
                data.PC.BaseTime = new DateTime(2027, 4, 29, 9, 30, 0);
                Assert.True((bool)Call(menu, "LogAutoCollectionTrigger"));
            }
        }

        /// <summary>
        /// CSV自動出力: 受信器の時刻が出力時刻になると、出力範囲 (範囲終了時刻までの24時間) の
        /// 監視中の送信器の収録データを自動保存パスのCSVファイルに書く
        /// </summary>
        [Fact]
        public void AutomaticCsvWritesTheDaysLogData()
        {
            using (Md8TestEnv env = new Md8TestEnv(false))
            using (YesAnswerer yes = new YesAnswerer())
            {
                frmMenu menu = StartOnPort();
                try
                {
                    GlobalData data = (GlobalData)Field(menu, "m_data");
                    // Waits for a real receiver time with at least 20 s left in the minute and at
                    // least three transmitters.
                    FormDriver.PumpUntil(() => data.PC.BaseTime.Year > 2000 && data.PC.BaseTime.Second < 40 && data.Terminals.Length >= 3, 60000);
                    //範囲は前日0時から当日0時: 範囲の前後の行と、監視していない送信器 (100) の行は出さない
                    DateTime end = data.PC.BaseTime.Date;
                    int id = data.Terminals[0].Transmitter.ID;
                    // Hourly values at end-25h, -24h and -23h: the range starts at -24h, so 10.5
                    // is left out and 20.0 and 30.5 are written.
                    Assert.Equal(string.Empty, Md8TestEnv.Save(new PCData(), Md8TestEnv.Terminal(id, 3600, end.AddHours(-25), 10.5f, 20f, 30.5f)));
                    // Values at end and end+1h: the range end is inclusive, so 40.0 is written and
                    // 50 is not.
                    Assert.Equal(string.Empty, Md8TestEnv.Save(new PCData(), Md8TestEnv.Terminal(id, 3600, end, 40f, 50f)));
                    // ID 100 is inside the range but not in the tree, so it must not appear.
                    Assert.Equal(string.Empty, Md8TestEnv.Save(new PCData(), Md8TestEnv.Terminal(100, 600, end.AddHours(-1), 60f)));
                    string folder = Path.Combine(env.Work, "csv");
                    Directory.CreateDirectory(folder);
                    data.PC.CsvAutoPath = folder;
                    data.PC.dtCSVEnd = end;
                    // An output time an hour ahead keeps the output from starting until the menu
                    // has seen a non-due check.
                    data.PC.CSVAutoSaveTime = data.PC.BaseTime.AddHours(1);
                    data.PC.IsCSVAuto = true;
                    //出力時刻でない確認 (m_isonecsv) を経てから出力時刻にする
                    FormDriver.PumpUntil(() => (bool)Field(menu, "m_isonecsv"), 10000);
                    // Moving the output time to the current receiver time makes the next watch
                    // pass write the file.
                    data.PC.CSVAutoSaveTime = data.PC.BaseTime;

                    // Returns nothing until exactly one CSV file exists and can be read; an
                    // IOException while it is still being written just retries on the next poll.
                    Func<string[]> csv = () =>
                    {
                        string[] files = Directory.GetFiles(folder, "*.csv");
                        try { return files.Length == 1 ? File.ReadAllLines(files[0], System.Text.Encoding.GetEncoding("Shift_JIS")) : new string[0]; }
                        catch (IOException) { return new string[0]; }
                    };
                    // Six lines: the header and five data rows.
                    FormDriver.PumpUntil(() => csv().Length == 6, 20000);
                    //2回の保存の間は保存が欠測 (65536、CSVでは ***) で区切る
                    string line = "{0:yyyy/MM/dd HH:mm:ss}," + id.ToString("X") + "," + data.Terminals[0].Transmitter.Name + ",{1},℃,,";
                    Assert.Equal(new[]
                    {
                        "日時,送信器ID,送信器名称,CH1,単位1,CH2,単位2",
                        string.Format(line, end.AddHours(-24), "20.0"),
                        string.Format(line, end.AddHours(-23), "30.5"),
                        string.Format(line, end.AddHours(-22), "***"),
                        string.Format(line, end.AddHours(-1), "***"),
                        string.Format(line, end, "40.0"),
                    }, csv());
                }
                finally
                {
                    Exit(menu);
                }
            }
        }

        /// <summary>
        /// 受信器が止まると監視が通信エラーにして経路ツリーを空にし、受信器が戻るとツリーを作り直す
        /// </summary>
        [Fact]
        public void WatchRebuildsTheTreeWhenTheReceiverComesBack()
        {
            //前のテストが変えた受信器の状態を戻す
            m_fx.Restart();
            using (Md8TestEnv env = new Md8TestEnv(false))
            using (YesAnswerer yes = new YesAnswerer())
            {
                frmMenu menu = StartOnPort();
                try
                {
                    // Waits for the three transmitters the receiver starts with before stopping
                    // it.
                    FormDriver.PumpUntil(() => Transmitters(menu) == 3, 20000);
                    m_fx.Stop();
                    // Allows up to 90 s for the watch to report the error and clear the tree.
                    FormDriver.PumpUntil(() => menu.p_IsWatchError && menu.treeNetwork.Nodes[0].Nodes.Count == 0, 90000);
                    Assert.True(menu.p_IsWatchError);
                    Assert.Empty(menu.treeNetwork.Nodes[0].Nodes);
                    // The terminal list is cleared together with the tree.
                    Assert.Empty(((GlobalData)Field(menu, "m_data")).Terminals);

                    // Restarting the receiver must clear the error and rebuild all three
                    // transmitters.
                    m_fx.Restart();
                    FormDriver.PumpUntil(() => !menu.p_IsWatchError && Transmitters(menu) == 3, 90000);
                    Assert.False(menu.p_IsWatchError);
                    Assert.Equal(3, Transmitters(menu));
                }
                finally
                {
                    // Restarts the receiver here as well, so a failed assertion does not leave it
                    // stopped.
                    m_fx.Restart();
                    Exit(menu);
                }
            }
        }

        /// <summary>
        /// ツリーの更新中に届いた更新は何もせずに戻り、更新中の印を消さない
        /// </summary>
        [Fact]
        public void TreeUpdateArrivingDuringAnUpdateLeavesItMarkedBusy()
        {
            using (frmMenu menu = new frmMenu(new GlobalData(), 1, string.Empty))
            {
                // m_counter is set by reflection before the call, since the form is constructed
                // but never shown.
                typeof(frmMenu).GetField("m_counter", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(menu, new frmMenu.Counter());
                FieldInfo busy = typeof(frmMenu).GetField("m_isregduring", BindingFlags.NonPublic | BindingFlags.Instance);
                // Marks an update as already running, with one transmitter counted.
                busy.SetValue(menu, true);
                ((TotalFlag)Field(menu, "m_flag")).TerminalCount = 1;
                // The call must return true and leave the busy mark set.
                Assert.True((bool)Call(menu, "TreeRegProcess"));
                Assert.True((bool)busy.GetValue(menu));
            }
        }

        /// <summary>
        /// 点滅中の警報ボタンが破棄されると点滅タイマも止まる
        /// </summary>
        [Fact]
        public void BlinkingButtonDisposedStopsItsTimer()
        {
            ctl.FlushButton button = new ctl.FlushButton();
            button.Interval = 50;
            button.Blink = true;
            // Starts blinking every 50 ms, then disposes the button while it is blinking.
            button.FlushStart();
            button.Dispose();
            System.Threading.Timer timer = (System.Threading.Timer)Field(button, "m_tmrWatch");
            // Change throws ObjectDisposedException only on a disposed timer, so this shows
            // Dispose also disposed m_tmrWatch.
            Assert.Throws<ObjectDisposedException>(() => timer.Change(0, 50));
        }

        /// <summary>
        /// 無線経路ツリー 保存: 未登録の送信器をツリーに加えて保存すると受信器に経路が書かれ、
        /// 送信器設定と操作履歴に行が入り「保存しました。」が出る。受信器が経路の書き込みに答えなければ出ない
        /// </summary>
        [Fact]
        public void SavingTheRouteTreeWritesTheReceiver()
        {
            //前のテストが変えた受信器の状態を戻す
            m_fx.Restart();
            using (Md8TestEnv env = new Md8TestEnv(false))
            {
                frmMenu menu;
                // YesAnswerer covers only the start, so during the save AnswerOK alone answers the
                // boxes and records their text.
                using (YesAnswerer yes = new YesAnswerer())
                {
                    menu = StartOnPort();
                }
                try
                {
                    // Waits for three routed transmitters and one unregistered transmitter in
                    // lstRooting.
                    FormDriver.PumpUntil(() => Transmitters(menu) == 3 && menu.lstRooting.Items.Count == 1, 20000);
                    //未登録の 010004 を受信器の上へドラッグ
                    Assert.True(Drop(menu.treeNetwork, menu.lstRooting.Items[0], menu.treeNetwork.Nodes[0].Nodes[0]));
                    Assert.Equal(4, Transmitters(menu));
                    List<string> texts = AnswerOK(() => Call(menu, "保存ToolStripMenuItem_Click"));
                    Assert.Contains("保存しました。", texts);
                    // 65540 is 0x010004, the transmitter just added.
                    Assert.Equal(1, Md8TestEnv.Count("SELECT COUNT(*) FROM 送信器設定 WHERE 送信器ID = 65540"));
                    Assert.Equal(1, Md8TestEnv.Count("SELECT COUNT(*) FROM 操作履歴 WHERE 操作内容 = '無線経路ツリーに送信器を追加'"));
                    //受信器の経路は4つになり、監視が読み直しても4台のまま
                    FormDriver.PumpUntil(() => ((TotalFlag)Field(menu, "m_flag")).TerminalCount == 4, 10000);
                    // A condition that never holds just pumps messages for 3 s, so a later watch
                    // pass can reread the route before the count is checked.
                    FormDriver.PumpUntil(() => false, 3000);
                    Assert.Equal(4, Transmitters(menu));

                    // The receiver is told to ignore requests, and the 1.5 s sleep runs before the
                    // save is tried again.
                    Command("ignore 3000");
                    Thread.Sleep(1500);
                    ComMD com = (ComMD)Field(menu, "m_com");
                    // One retry and a timeout of 1 keep the failed route write short.
                    com.pRetryCount = 1;
                    com.pTimeOut = 1;
                    texts = AnswerOK(() => Call(menu, "保存ToolStripMenuItem_Click"));
                    // With no answer to the route write, the saved message must not appear.
                    Assert.DoesNotContain("保存しました。", texts);
                }
                finally
                {
                    // Restores the receiver and answers the exit confirmation even when an
                    // assertion failed.
                    m_fx.Restart();
                    using (YesAnswerer yes = new YesAnswerer())
                    {
                        Exit(menu);
                    }
                }
            }
        }

        /// <summary>ログイン画面は標準品パスワードだけを受け付ける</summary>
        [Fact]
        public void LoginAcceptsOnlyTheStandardPassword()
        {
            GlobalData data = new GlobalData();
            data.PC.Passward = "md8";
            using (YesAnswerer closer = new YesAnswerer())
            using (frmLoginStandard login = new frmLoginStandard())
            {
                login.p_data = data;
                login.Show();
                TextBox text = FormDriver.Find<TextBox>(login, "txtPassward");
                // A wrong password must not close the form with OK.
                text.Text = "wrong";
                login.btnOk.PerformClick();
                Assert.NotEqual(DialogResult.OK, login.DialogResult);
                // The standard password md8 must be accepted.
                text.Text = "md8";
                login.btnOk.PerformClick();
                Assert.Equal(DialogResult.OK, login.DialogResult);
            }
            data.PC.Passward = string.Empty;
            // An empty password is rejected even when the stored password is empty.
            Assert.False(new frmLoginStandard { p_data = data }.IsPassward(string.Empty));
        }
    }
}
