/*
 * Runs ComMD end to end against the receiver behind the fixture's Port, with one test for each
 * group of commands: port search and version, receiver settings, clock, routes and terminal flags,
 * transmitter settings through triggers, latest and monitoring data, warnings, and error handling.
 * Every test gets a connected ComMD from Com(), which fixes the port and baud rate, confirms the
 * receiver by port search and mutes error dialogs. Route-based tests then call Terminals to build
 * the terminal list that TerminalFlagAllRead fills. Trigger tests poll with WaitCollect until a
 * collect flag has risen and fallen, and several tests write original values back afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// xUnit creates one fixture instance for the whole class, so any receiver state a test leaves
    /// behind is what the next test sees; this is why the tests restore routes, clock, monitor and
    /// trigger values.
    /// </summary>
    public class ComMDTests : IClassFixture<Md8StandInFixture>
    {
        /// <summary>
        /// Transmitter IDs the receiver is expected to report: T1..T3 are the terminals of routes
        /// 1..3, and T4 has no route until the routes test adds one.
        /// </summary>
        private const int T1 = 0x00010001;
        private const int T2 = 0x00010002;
        private const int T3 = 0x00010003;
        private const int T4 = 0x00010004;
        /// <summary>
        /// Supplies Port, where a receiver answers, and SilentPort, where port search finds
        /// nothing.
        /// </summary>
        private readonly Md8StandInFixture m_fx;

        public ComMDTests(Md8StandInFixture fx)
        {
            m_fx = fx;
        }

        //PCComSetting と同じく、ポートを設定して自動検索で受信器を確かめた ComMD
        private ComMD Com()
        {
            ComMD com = new ComMD();
            // With AutoPort off and SerialPort set, PortAutoSerach must return exactly the fixture
            // port, otherwise the assertion fails the test here.
            com.PC.AutoPort = false;
            com.PC.SerialPort = m_fx.Port;
            com.PC.BaudRate = 115200;
            // Muted before the search so that a failed exchange does not open a modal message that
            // would block the test run.
            com.IsErrorMessage = false;
            Assert.Equal(m_fx.Port, com.PortAutoSerach());
            //PortAutoSerach はエラー表示を戻すので、前のテストの無線ジョブ (--job-seconds 1) が終わるまで待ってから使う
            com.IsErrorMessage = false;
            Thread.Sleep(1500);
            return com;
        }

        //CreateTreeNode と同じく、経路から端末一覧 (経路kの最後のノード = 端末k)
        private static ExTreeNode[] Terminals(ComMD com, out List<ExTreeNode[]> routes)
        {
            TotalFlag flag = new TotalFlag();
            // TerminalCountRead fills flag.TerminalCount, which tells RootingAllRead how many
            // routes to read; routes is filled in place and also handed back through out, so
            // callers can inspect relay nodes.
            Assert.True(com.TerminalCountRead(flag));
            routes = new List<ExTreeNode[]>();
            Assert.True(com.RootingAllRead(flag.TerminalCount, routes));
            // Example: routes [[T1], [T2], [T2, T3]] give terminals [T1, T2, T3], because each
            // route ends with its terminal.
            return routes.Select(r => r[r.Length - 1]).ToArray();
        }

        //FlagWait / LogFlagCheck と同じく、実行中フラグが立ってから落ちるまで待つ
        private static void WaitCollect(ComMD com, ExTreeNode[] terminals, int index, Func<TotalFlag, bool> collect)
        {
            // seen records that the flag was once observed up. Returning only on a later false
            // reading keeps the not-yet-started state from counting as finished. Example: readings
            // false, true, true, false return on the fourth, while all-false readings run out the
            // 20 s.
            bool seen = false;
            DateTime end = DateTime.Now.AddSeconds(20);
            while (DateTime.Now < end)
            {
                // Each pass re-reads the flags of all terminals and then looks only at
                // terminals[index]; passes are 200 ms apart.
                Assert.True(com.TerminalFlagAllRead(terminals, new TotalFlag()));
                bool c = collect(terminals[index].Transmitter.TotalFlag);
                if (c)
                {
                    seen = true;
                }
                else if (seen)
                {
                    return;
                }
                Thread.Sleep(200);
            }
            // Reached when, within 20 s, the flag never rose or never fell after rising.
            Assert.True(false, "collect flag did not rise and fall");
        }

        /// <summary>
        /// Joins the text of every file under the settings folder that was written no earlier than
        /// one second before since, so tests can search log messages produced during the test.
        /// Returns empty when the folder does not exist.
        /// </summary>
        private static string LogText(DateTime since)
        {
            string dir = new PCData().DEFAULT_SETTINGPATH;
            if (!Directory.Exists(dir))
            {
                return string.Empty;
            }
            return string.Concat(Directory.GetFiles(dir, "*", SearchOption.AllDirectories)
                .Where(f => File.GetLastWriteTime(f) >= since.AddSeconds(-1))
                .Select(f => File.ReadAllText(f)));
        }

        [Fact]
        public void PortAutoSerach_FindsReceiverAndOpensCloses()
        {
            ComMD com = Com();
            // Both versions are checked right after the search in Com(), with no separate version
            // read.
            Assert.Equal(2, com.Version);
            Assert.Equal(534, com.DetailedVersion);
            // After the search, the same port can still be opened and closed explicitly.
            Assert.True(com.PortOpen(com.PC));
            Assert.True(com.PortClose());

            //受信器の無いポートは空文字
            ComMD none = new ComMD();
            none.PC.AutoPort = false;
            none.PC.SerialPort = m_fx.SilentPort;
            Assert.Equal(string.Empty, none.PortAutoSerach());
        }

        [Fact]
        public void ReceiverSettings_ReadAndWriteBack()
        {
            ComMD com = Com();
            ReceiverData rd = new ReceiverData();
            // The two reads fill different fields of the same ReceiverData, so rd holds current
            // values for every field the test does not set before the write.
            Assert.True(com.ReceiverDataRead(com.PC, rd));
            Assert.True(com.ReceiverLoginRead(rd));
            Assert.Equal(0x00FE0001, rd.ID);
            // Original monitor value, written back later through MonitorWrite.
            int monitor = rd.Monitor;

            rd.Monitor = 30;
            rd.PointAction = 2;
            rd.Point1 = 3;
            rd.Point2 = 4;
            rd.UserName = "ユーザ1";
            rd.Password = "pw";
            Assert.True(com.ReceiverDataWrite(rd));
            ReceiverData back = new ReceiverData();
            Assert.True(com.ReceiverDataRead(com.PC, back));
            Assert.True(com.ReceiverLoginRead(back));
            // Comparing two object arrays checks all six fields in one assertion and shows the
            // whole set on a mismatch.
            Assert.Equal(new object[] { 30, 2, 3, 4, "ユーザ1", "pw" },
                new object[] { back.Monitor, back.PointAction, back.Point1, back.Point2, back.UserName, back.Password });

            back.Monitor = monitor;
            Assert.True(com.MonitorWrite(back));
            ReceiverData mon = new ReceiverData();
            Assert.True(com.MonitorRead(mon));
            Assert.Equal(monitor, mon.Monitor);

            ReceiverData key = new ReceiverData();
            Assert.True(com.ReceiverKeyLockPolarityRead(key));
            // Both flags are inverted, so the read-back proves that the write took effect whatever
            // state the receiver started in.
            key.KeyLock = !key.KeyLock;
            key.Polarity = !key.Polarity;
            Assert.True(com.ReceivertKeyLockPolarityWrite(key));
            ReceiverData key2 = new ReceiverData();
            Assert.True(com.ReceiverKeyLockPolarityRead(key2));
            Assert.Equal(key.KeyLock, key2.KeyLock);
            Assert.Equal(key.Polarity, key2.Polarity);

            //frmTriggerNum と同じく工程モードで読み書き
            ReceiverData trg = new ReceiverData();
            Assert.True(com.ReceiverTriggerNumProcessModeRead(trg));
            Assert.True(com.ReceiverTriggerNumProcessModeWrite(5));
            ReceiverData trg2 = new ReceiverData();
            Assert.True(com.ReceiverTriggerNumProcessModeRead(trg2));
            Assert.Equal(5, trg2.TriggerNum);
            // Writes the trigger number read at the start back; the cast to byte keeps only its
            // low 8 bits.
            Assert.True(com.ReceiverTriggerNumProcessModeWrite((byte)trg.TriggerNum));
        }

        [Fact]
        public void Clock_WriteThenRead()
        {
            ComMD com = Com();
            ReceiverData rd = new ReceiverData();
            rd.Clock = new DateTime(2024, 5, 6, 7, 8, 9);
            Assert.True(com.ClockWrite(rd));
            ReceiverData back = new ReceiverData();
            Assert.True(com.ClockRead(back));
            // The receiver clock keeps running after the write, so the read-back may be up to 3 s
            // later but not earlier.
            Assert.InRange((back.Clock - rd.Clock).TotalSeconds, 0, 3);
            // Sets the clock to the current time so later tests do not run with the fixed test
            // time.
            rd.Clock = DateTime.Now;
            Assert.True(com.ClockWrite(rd));
        }

        [Fact]
        public void TerminalFlagsAndRoutes_ReadAndWrite()
        {
            ComMD com = Com();
            TotalFlag flag = new TotalFlag();
            // At the start exactly one known transmitter (T4) has no route; once T4 is given a
            // route, the count below becomes 0.
            Assert.True(com.NoTerminalCountRead(flag));
            Assert.Equal(1, flag.NoTerminalCount);
            Assert.True(com.TerminalStatusRead(flag));
            List<ExTreeNode[]> routes;
            ExTreeNode[] terminals = Terminals(com, out routes);
            Assert.Equal(new[] { T1, T2, T3 }, terminals.Select(t => t.Transmitter.ID).ToArray());
            //経路3は T2(中継) → T3
            Assert.False(routes[2][0].Transmitter.Terminal);
            Assert.Equal(T2, routes[2][1].Transmitter.ParentsRouteNo);
            Assert.True(com.TerminalFlagAllRead(terminals, flag));

            List<TransmitterInfo[]> infos = new List<TransmitterInfo[]>();
            Assert.True(com.ComInfoReadAll(routes.Count, infos));
            // One info array per route, sized by the number of nodes: routes 1 and 2 hold only a
            // terminal, and route 3 holds relay plus terminal.
            Assert.Equal(new[] { 1, 1, 2 }, infos.Select(i => i.Length).ToArray());

            //経路未登録の T4 を T1 の下へ
            ExTreeNode[] nodes = { new ExTreeNode(), new ExTreeNode() };
            nodes[0].Transmitter.ID = T1;
            nodes[1].Transmitter.ID = T4;
            nodes[1].Transmitter.Terminal = true;
            // Appended after the existing three routes, so T4 becomes the fourth terminal in the
            // read-back.
            List<ExTreeNode[]> newroutes = new List<ExTreeNode[]>(routes) { nodes };
            Assert.True(com.RootingAllWrite(5, newroutes));
            // Filled with the unrouted transmitters; slot 0 is later checked to hold T4 and all
            // ten slots are written back to restore the unrouted list.
            ExTreeNode[] noreg = new ExTreeNode[10];
            Assert.True(com.NoneRootingRead(noreg));
            // Overwrites all ten unrouted slots with the same ID, after which the receiver is
            // expected to report no unrouted transmitter.
            TransmitterData[] none = Enumerable.Range(0, 10).Select(i => new TransmitterData { ID = 0x8003 }).ToArray();
            Assert.True(com.NoRootingWrite(none));
            List<ExTreeNode[]> back;
            Assert.Equal(new[] { T1, T2, T3, T4 }, Terminals(com, out back).Select(t => t.Transmitter.ID).ToArray());
            Assert.True(com.NoTerminalCountRead(flag));
            Assert.Equal(0, flag.NoTerminalCount);

            //元に戻す
            Assert.True(com.RootingAllWrite(5, routes));
            TransmitterData[] slots = noreg.Select(n => n.Transmitter).ToArray();
            Assert.Equal(T4, slots[0].ID);
            Assert.True(com.NoRootingWrite(slots));

            //受信器が経路1の書き込みに答えなければ、後の経路が書けても失敗
            string cmd = Path.Combine(Path.GetDirectoryName(m_fx.Port), "cmd");
            File.WriteAllLines(cmd, new[] { "ignore 3000" });
            Thread.Sleep(1500);
            // A single try with a one-unit timeout keeps the expected failure short.
            com.pRetryCount = 1;
            com.pTimeOut = 1;
            Assert.False(com.RootingAllWrite(5, routes));
            // Writes the other command so the receiver answers again for the tests that follow.
            File.WriteAllLines(cmd, new[] { "answer 3000" });
            Thread.Sleep(1500);
        }

        [Fact]
        public void TransmitterSettings_ReadWriteWithTriggers()
        {
            ComMD com = Com();
            List<ExTreeNode[]> routes;
            ExTreeNode[] terminals = Terminals(com, out routes);
            string errmsg = string.Empty;

            // Asks the receiver to fetch T2's settings. Terminal index 1 is T2, so WaitCollect
            // watches T2's collect flag before TransmitterDataRead returns what that job gathered.
            Assert.True(com.SettingTriggerWrite(T2, 3, 1, ref errmsg));
            WaitCollect(com, terminals, 1, f => f.IsSetCollect);
            TransmitterData td = new TransmitterData();
            Assert.True(com.TransmitterDataRead(td));
            Assert.Equal(T2, td.ID);
            Assert.Equal(2, td.ChNum);
            Assert.Equal(new[] { "℃", "%RH" }, td.GetChs().Select(c => c.Unit).ToArray());

            // Original sampling text, kept for the restore at the end; TotalSec is set together
            // with Text, for example 600 s for "10min".
            string sampling = td.Sampling.Text;
            td.Sampling.Text = "10min";
            td.Sampling.TotalSec = 600;
            td.GetChs()[0].HiChk = true;
            td.GetChs()[0].HiValue = 30.5f;
            td.GetChs()[1].LowLowChk = true;
            td.GetChs()[1].LowLowValue = -1.2f;
            Assert.True(com.TransmitterDataWrite(td));
            // After TransmitterDataWrite, a second trigger carrying td.Version sends the edited
            // data, and the test waits for that job before going on.
            Assert.True(com.SettingTriggerWrite(T2, td.Version, 2, ref errmsg));
            WaitCollect(com, terminals, 1, f => f.IsSetCollect);

            //コマンドセット1の EEPROM 経由の読み込み
            Assert.True(com.SettingTriggerReadEEPROM(T2, 1, ref errmsg));
            Assert.True(com.SettingTriggerReadEEPROM(T2, 2, ref errmsg));
            WaitCollect(com, terminals, 1, f => f.IsSetCollect);
            // Every edited field is checked on a fresh object, so the values must have come from
            // the receiver and not from td.
            TransmitterData back = new TransmitterData();
            Assert.True(com.TransmitterDataRead(back));
            Assert.Equal("10min", back.Sampling.Text);
            Assert.True(back.GetChs()[0].HiChk);
            Assert.Equal(30.5f, back.GetChs()[0].HiValue);
            Assert.Equal(-1.2f, back.GetChs()[1].LowLowValue);
            Assert.Equal(32771f, back.GetChs()[0].CoefficientA);

            back.Sampling.Text = sampling;
            back.Sampling.TotalSec = 60;
            Assert.True(com.TransmitterDataWrite(back));
            Assert.True(com.SettingTriggerWrite(T2, back.Version, 2, ref errmsg));
            WaitCollect(com, terminals, 1, f => f.IsSetCollect);
        }

        [Fact]
        public void LatestAndMonitoringData_Read()
        {
            ComMD com = Com();
            List<ExTreeNode[]> routes;
            ExTreeNode[] terminals = Terminals(com, out routes);
            // The read follows the trigger with no flag wait, so data for terminal number 2
            // (terminals[1]) is expected to be available at once.
            Assert.True(com.LatestDataTriggerWrite(T2));
            TransmitterData latest = new TransmitterData();
            Assert.True(com.LatestDataRead(2, latest, new BufferData.NearData()));
            Assert.Equal(6, latest.GetChs()[1].Data.Count);

            ExTreeNode node = terminals[1];
            // Takes the 1-based terminal number 2 and fills node.Monitor. The sixth of six records
            // gives EndDate, and the sixth value of a channel gives NearValue.
            Assert.True(com.MonitoringData(2, node));
            Assert.Equal(T2, node.Monitor.ID);
            Assert.Equal(6, node.Monitor.RecordDate.Length);
            Assert.Equal(node.Monitor.RecordDate[5], node.Monitor.EndDate);
            Assert.Equal(6, node.Monitor.GetChs()[0].Data.Count);
            Assert.Equal(node.Monitor.GetChs()[0].Data[5], node.Monitor.GetChs()[0].NearValue);
        }

        [Fact]
        public void Warnings_ReadAndRelease()
        {
            ComMD com = Com();
            List<ExTreeNode[]> routes;
            ExTreeNode[] terminals = Terminals(com, out routes);
            //T1 CH1 は上限 10.0℃ を超えている
            Assert.True(com.WarningData(1, terminals[0]));
            CHData ch = terminals[0].Warning.GetChs()[0];
            Assert.Equal("上限", ch.WarningType);
            Assert.True(ch.HiChk);
            Assert.Equal(6, terminals[0].Warning.RecordDate.Length);

            TotalFlag flag = new TotalFlag();
            // After WarningTest both IsWarning and IsReceiverWarning are up; flag is reused, and
            // each ReceiverWarningRead refreshes it before the next check.
            Assert.True(com.WarningTest(1, 1));
            Assert.True(com.ReceiverWarningRead(flag));
            Assert.True(flag.IsWarning && flag.IsReceiverWarning);
            Assert.True(com.WarningRelease());
            Assert.True(com.ReceiverWarningRead(flag));
            Assert.False(flag.IsReceiverWarning);

            // Same raise, read, release, read pattern for the equipment-abnormality flag.
            Assert.True(com.WarningAbnormalityOutput());
            Assert.True(com.ReceiverWarningRead(flag));
            Assert.True(flag.IsUnusualEquipment);
            Assert.True(com.WarningAbnormalityRelease());
            Assert.True(com.ReceiverWarningRead(flag));
            Assert.False(flag.IsUnusualEquipment);
        }

        [Fact]
        public void Errors_NoReceiverTimesOut_ExceptionReplyGivesMessage()
        {
            DateTime start = DateTime.Now;
            ComMD dead = new ComMD();
            dead.PC.AutoPort = false;
            dead.PC.SerialPort = m_fx.SilentPort;
            // Two retries with a one-unit timeout keep the failure short; ClockRead only returns
            // false, so the timeout reason is looked up in the log text written since start.
            dead.pRetryCount = 2;
            dead.pTimeOut = 1;
            Assert.False(dead.ClockRead(new ReceiverData()));
            Assert.Contains("通信タイムアウト", LogText(start));

            //同じ送信器へのトリガが実行中なら受信器はビジー(例外06)を返し、ComMD はそれを例外エラーとして扱う
            ComMD com = Com();
            // Errors are shown again so the busy reply raises a modal message, which closer closes
            // and counts.
            com.IsErrorMessage = true;
            string errmsg = string.Empty;
            using (ModalCloser closer = new ModalCloser())
            {
                // The first trigger starts a job on T3 and returns no error text; the identical
                // second trigger arrives while that job is still running.
                Assert.True(com.SettingTriggerWrite(T3, 3, 1, ref errmsg));
                Assert.Equal(string.Empty, errmsg);
                //SettingTriggerWrite はこのトリガへの例外応答のエラー文を返す
                Assert.True(com.SettingTriggerWrite(T3, 3, 1, ref errmsg));
                Assert.Contains("ビジー", errmsg);
                //例外応答はメッセージで知らせる
                Assert.True(closer.Closed > 0);
            }
            Assert.Contains("例外エラー", LogText(start));
            // Cancels the trigger left running on T3, so later tests do not meet a busy receiver.
            Assert.True(com.CancelTrigger(0x03));
        }
    }
}
