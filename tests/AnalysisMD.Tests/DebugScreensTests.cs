/*
 * Opens frmMenu's debug-menu screens the way the application does, by calling the private handlers
 * the menu items use, and checks what each screen shows or stores. DebugMenu builds the menu for a
 * given port, runs InitData and passes the PC settings to the menu's ComMD; ReadTerminals then
 * confirms the receiver, resets it and builds Data.Terminals from the routes. DebugScreensComTests
 * exchange messages with the receiver fixture, DebugMailTests send through a mail server that
 * DebugMailFixture starts with shell scripts, and DebugScreensDbTests use only screens and the
 * database. All three classes share the "MD8 database" collection, so xUnit runs them one after
 * another.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AnalysisMD;
using Xunit;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// デバッグメニューの画面用の受信器スタンドイン。
    /// 作業 (トリガ) は 2 秒かかるので、強制タイムアウト・リセットが実行中の作業に届く。
    /// </summary>
    public class DebugStandInFixture : Md8StandInFixture
    {
        public DebugStandInFixture() : base(2)
        {
        }
    }

    /// <summary>
    /// メニュー画面をアプリの起動と同じ順で用意する: コンストラクタ → InitData (子画面・ComMD を作る)
    /// → ComMD にPC設定のポートを渡して受信器を確かめる (ComPortAcsess と同じ)。
    /// デバッグメニューの項目は、メニューが呼ぶハンドラをそのまま呼ぶ。
    /// </summary>
    internal sealed class DebugMenu : IDisposable
    {
        /// <summary>
        /// Settings the menu is built on; tests edit Data.PC and Data.Terminals directly, and the
        /// screens read them from here.
        /// </summary>
        public readonly GlobalData Data = new GlobalData();
        public readonly frmMenu Menu;

        public DebugMenu(string port)
        {
            // AutoPort is off so the given port is used as it is; tests that never contact a
            // receiver pass an empty port.
            Data.PC.AutoPort = false;
            Data.PC.SerialPort = port;
            Data.PC.BaudRate = 115200;
            Menu = new frmMenu(Data, 1, string.Empty);
            // InitData creates the child screens and the ComMD, so Com and Forms can only be used
            // after this call.
            Call("InitData");
            // PCData is a class, so this shares one object: later edits to Data.PC, as in the mail
            // test, reach the ComMD too.
            Com.PC = Data.PC;
            Com.IsErrorMessage = false;
        }

        public ComMD Com
        {
            // Fetches the menu's private m_com through TestSupport.Field on every access, so it
            // always reflects the current field.
            get { return (ComMD)TestSupport.Field(Menu, "m_com"); }
        }

        public frmMenu.ChildForm Forms
        {
            get { return (frmMenu.ChildForm)TestSupport.Field(Menu, "m_frm"); }
        }

        /// <summary>受信器を確かめ、経路から送信器一覧を作る (CreateTreeNode と同じく経路kの最後のノード = 端末k)</summary>
        public void ReadTerminals()
        {
            // The search must return the configured port, which confirms that a receiver answers
            // there.
            Assert.Equal(Data.PC.SerialPort, Com.PortAutoSerach());
            //ポート検索はエラーメッセージ表示に戻すので、テストでは再び止める (モーダル画面を出さない)
            Com.IsErrorMessage = false;
            //前のテストの作業 (トリガ) を残さない
            Assert.True(Com.Reset());
            TotalFlag flag = new TotalFlag();
            Assert.True(Com.TerminalCountRead(flag));
            List<ExTreeNode[]> routes = new List<ExTreeNode[]>();
            Assert.True(Com.RootingAllRead(flag.TerminalCount, routes));
            // The last node of route k becomes Data.Terminals[k], the array the flag polls and the
            // screens index.
            Data.Terminals = routes.Select(r => r[r.Length - 1]).ToArray();
        }

        /// <summary>メニュー画面の非公開メソッド (デザイナが結び付けたハンドラなど) を呼ぶ</summary>
        public object Call(string method, params object[] args)
        {
            return TestSupport.Call(Menu, method, args);
        }

        /// <summary>
        /// 画面の保存ボタンを押し、開いたファイルの保存画面 (Mono の FileDialog) に新しいファイル名 path を入れて保存する。
        /// 途中で出たメッセージは閉じ、保存画面が3回で閉じなければ取り消す
        /// </summary>
        public static void SaveAs(Form form, string path)
        {
            // tries counts the ticks that found a modal with an accept button. On the fourth such
            // tick the modal is cancelled instead, and a modal without an accept button is
            // cancelled at once, so neither a dialog that keeps reappearing nor a plain message
            // can hang the test.
            int tries = 0;
            // A WinForms timer ticks on the UI thread, so it keeps running inside the modal loop
            // that btnSave_Click enters and can reach the dialogs that loop shows.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // The last visible modal form in Application.OpenForms is the one answered; when
                // there is none, the tick does nothing.
                Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (modal == null) { return; }
                if (modal.AcceptButton == null || ++tries > 3)
                {
                    modal.DialogResult = DialogResult.Cancel;
                    return;
                }
                // The file-name box is taken to be any ComboBox, at any depth, whose text ends in
                // .txt.
                foreach (ComboBox name in All(modal).OfType<ComboBox>().Where(c => c.Text.EndsWith(".txt")))
                {
                    name.Text = path;
                }
                //押した後のメッセージにもこのタイマーで答えられるよう、押すのは Tick の外で行う
                modal.BeginInvoke((MethodInvoker)((Button)modal.AcceptButton).PerformClick);
            };
            timer.Start();
            // Returns only when the click handler returns, that is, after every dialog it opened
            // has closed; only then is the timer disposed.
            TestSupport.Call(form, "btnSave_Click");
            timer.Dispose();
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // Lists every descendant control depth first, each control before its own children.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>デバッグメニューの項目のクリック</summary>
        public void Click(string handler)
        {
            // Passes the menu as sender and empty event args, the same as a click on the menu
            // item.
            Call(handler, this.Menu, EventArgs.Empty);
        }

        public void Dispose()
        {
            // Closes and disposes each debug child screen before the menu, so screens opened by
            // one test do not outlive it.
            frmMenu.ChildForm forms = Forms;
            Form[] debug = { forms.Command, forms.Monitoring, forms.MonitoringLog, forms.ReceiverTime, forms.Warning,
                forms.LogDataText, forms.TriggerWatch, forms.ManualSave, forms.MailTest, forms.AddDB };
            foreach (Form f in debug)
            {
                f.Close();
                f.Dispose();
            }
            Menu.Dispose();
        }
    }

    /// <summary>
    /// デバッグメニューの画面 (受信器スタンドインと通信するもの): Modbus出力、モニタリングデータ取得、
    /// 受信器モニタリングログ、受信器バージョン 時計、通信トリガ監視、強制タイムアウト、リセット
    /// (画面を作るテストは Mono の WinForms が並行に耐えないので、画面テストと同じコレクションで順に動かす)
    /// </summary>
    [Collection("MD8 database")]
    public class DebugScreensComTests : IClassFixture<DebugStandInFixture>
    {
        /// <summary>
        /// Transmitter ID of terminal 2, that is Data.Terminals[1].
        /// </summary>
        private const int T2 = 0x00010002;
        private readonly DebugStandInFixture m_fx;

        public DebugScreensComTests(DebugStandInFixture fx)
        {
            m_fx = fx;
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            return FormDriver.Find<T>(form, name);
        }

        //受信器の作業 (トリガ) が終わるまで待つ (送信器の収集フラグが落ちる)
        private static void WaitJobEnd(DebugMenu m, int index, Func<TotalFlag, bool> running)
        {
            // Returns at the first reading with the flag down, so it must be called after the
            // trigger has raised the flag, or it returns at once; polls every 200 ms for up to 15
            // s.
            DateTime end = DateTime.Now.AddSeconds(15);
            while (DateTime.Now < end)
            {
                Assert.True(m.Com.TerminalFlagAllRead(m.Data.Terminals, new TotalFlag()));
                if (!running(m.Data.Terminals[index].Transmitter.TotalFlag))
                {
                    return;
                }
                Thread.Sleep(200);
            }
            Assert.Fail("job did not end");
        }

        [Fact]
        public void ModbusOutput_ShowsTheTraceAndSavesIt()
        {
            // On SilentPort nothing answers, so the request below times out and the trace records
            // that.
            using (DebugMenu m = new DebugMenu(m_fx.SilentPort))
            {
                m.Click("Modbus出力ToolStripMenuItem_Click");
                frmCommand form = m.Forms.Command;
                Assert.True(form.Visible);
                // Opening the screen attaches it to the ComMD as p_frmcom, the screen in which the
                // trace of the exchange appears.
                Assert.Same(form, m.Com.p_frmcom);

                //応答しない受信器への要求: タイムアウトの記録が画面に出る
                m.Com.pTimeOut = 1;
                m.Com.pRetryCount = 1;
                Assert.False(m.Com.ClockRead(new ReceiverData()));
                TextBox log = Find<TextBox>(form, "txtLog");
                // The trace reaches the text box through the message loop, so the loop is pumped
                // until the marker appears.
                FormDriver.PumpUntil(() => log.Text.Contains("通信タイムアウト"));
                Assert.Contains("TimeOut", log.Text);
                Assert.Contains("/* 通信タイムアウト */", log.Text);

                //保存ボタン: 新しいファイル名を選んで記録を保存する
                string path = Path.Combine(Path.GetTempPath(), "debugscreens-modbus-" + Guid.NewGuid().ToString("N") + ".txt");
                try
                {
                    DebugMenu.SaveAs(form, path);
                    FormDriver.PumpUntil(() => File.Exists(path));
                    // Read back as Shift_JIS so the Japanese marker in the file matches.
                    Assert.Contains("/* 通信タイムアウト */", File.ReadAllText(path, Encoding.GetEncoding("Shift_JIS")));
                }
                finally
                {
                    File.Delete(path);
                }
            }
        }

        [Fact]
        public void MonitoringScreen_TriggersAndReads_AndFeedsTheMonitoringLog()
        {
            using (DebugMenu m = new DebugMenu(m_fx.Port))
            {
                m.ReadTerminals();
                // The log screen is opened first, because UpdateMonitoringLog adds no rows while
                // that screen is closed.
                m.Click("受信器モニタリングログToolStripMenuItem_Click");
                m.Click("モニタリングデータ取得ToolStripMenuItem_Click");
                frmMonitoring form = m.Forms.Monitoring;
                ComboBox terminal = Find<ComboBox>(form, "cmbTerminal");
                TextBox data = Find<TextBox>(form, "txtData");
                Label status = Find<Label>(form, "lblStatus");
                Assert.Equal(m.Data.Terminals.Length, terminal.Items.Count);
                // Index 1 selects terminal 2, whose transmitter is T2.
                terminal.SelectedIndex = 1;

                Find<Button>(form, "btnMonitorTrigger").PerformClick();
                Assert.Equal("モニタリングトリガ送信：完了", status.Text);
                // The read is done only after the job has ended, shown by IsMonitor falling.
                WaitJobEnd(m, 1, f => f.IsMonitor);

                Find<Button>(form, "btnMonitorRead").PerformClick();
                Assert.Equal("モニタリングデータ読込：完了", status.Text);
                Assert.Contains("ID:" + T2.ToString("X"), data.Text);
                Assert.Equal(6, m.Data.Terminals[1].Monitor.GetChs()[0].Data.Count);
                Assert.Contains(" 6：「" + m.Data.Terminals[1].Monitor.RecordDate[5].ToString("yyyy/MM/dd HH:mm:ss") + "」", data.Text);

                //受信器モニタリングログには1行 (端末2、送信器ID)
                ListView log = Find<ListView>(m.Forms.MonitoringLog, "lvwLog");
                FormDriver.PumpUntil(() => log.Items.Count > 0);
                Assert.Single(log.Items.Cast<ListViewItem>());
                Assert.Equal("2", log.Items[0].SubItems[1].Text);
                Assert.Equal(T2.ToString("X"), log.Items[0].SubItems[2].Text);

                Find<Button>(form, "btnLatestTrigger").PerformClick();
                Assert.Equal("直近データトリガ送信：完了", status.Text);
                WaitJobEnd(m, 1, f => f.IsMonitor);
                Find<Button>(form, "btnLatestRead").PerformClick();
                Assert.Equal("直近データ読込：完了", status.Text);
                Assert.Contains("[直近データ]", data.Text);
                Assert.Contains(" 6：「", data.Text);
                // None of these exchanges raised a watch error on the menu.
                Assert.False(m.Menu.p_IsWatchError);
            }
        }

        [Fact]
        public void MonitoringLog_ShowsOnlyWhileOpen()
        {
            using (DebugMenu m = new DebugMenu(m_fx.Port))
            {
                BufferData.MonitorData monitor = new BufferData.MonitorData();
                monitor.ID = T2;
                //閉じている間は何もしない (InitData の画面は表示していない)
                m.Menu.UpdateMonitoringLog(monitor, 1, false);
                // Runs any posted update before the list is checked to be empty.
                Application.DoEvents();
                Assert.Empty(Find<ListView>(m.Forms.MonitoringLog, "lvwLog").Items);

                m.Click("受信器モニタリングログToolStripMenuItem_Click");
                ListView log = Find<ListView>(m.Forms.MonitoringLog, "lvwLog");
                m.Menu.UpdateMonitoringLog(monitor, 1, true);
                FormDriver.PumpUntil(() => log.Items.Count > 0);
                // A MonitorData that holds only an ID produces a row with タイムアウト in column 8 and
                // "-" in column 6.
                Assert.Equal("タイムアウト", log.Items[0].SubItems[8].Text);
                Assert.Equal("-", log.Items[0].SubItems[6].Text);
            }
        }

        [Fact]
        public void ReceiverTime_ReadsVersion_WritesAndReadsTheClock()
        {
            using (DebugMenu m = new DebugMenu(m_fx.Port))
            {
                m.ReadTerminals();
                m.Click("受信器時計読み書きToolStripMenuItem_Click");
                frmReceiverTime form = m.Forms.ReceiverTime;
                Label status = Find<Label>(form, "lblStatus");

                Find<Button>(form, "btnVersionRead").PerformClick();
                // The decimal version followed by its hexadecimal form with four digits in
                // parentheses; for example, 534 gives "534 (0x0216)".
                Assert.Equal(m.Com.DetailedVersion.ToString() + " (0x" + m.Com.DetailedVersion.ToString("X4") + ")", Find<TextBox>(form, "txtVersion").Text);

                DateTime clock = new DateTime(2025, 3, 4, 5, 6, 7);
                Find<DateTimePicker>(form, "dtpClock").Value = clock;
                Find<Button>(form, "btnClockWrite").PerformClick();
                Assert.Equal("時計書込：完了", status.Text);
                Find<Button>(form, "btnClockRead").PerformClick();
                Assert.Equal("時計読込：完了", status.Text);
                DateTime back = DateTime.ParseExact(Find<TextBox>(form, "txtClock").Text, "yyyy/MM/dd HH:mm:ss", null);
                // As in the clock test, the clock runs on after the write, so the read-back may be
                // up to 3 s later.
                Assert.InRange((back - clock).TotalSeconds, 0, 3);

                //時計を戻す
                ReceiverData rd = new ReceiverData();
                rd.Clock = DateTime.Now;
                Assert.True(m.Com.ClockWrite(rd));
            }
        }

        [Fact]
        public void TriggerWatch_ShowsTriggersTerminalStatusAndFlags()
        {
            using (DebugMenu m = new DebugMenu(m_fx.Port))
            {
                m.ReadTerminals();
                m.Click("通信トリガ監視ToolStripMenuItem_Click");
                frmTriggerWatch form = m.Forms.TriggerWatch;
                // Opening the screen sets p_frmTrigger on the ComMD, and the trigger sent next
                // shows up in txtTrigger.
                Assert.Same(form, m.Com.p_frmTrigger);

                Assert.True(m.Com.MonitoringDataTrigger(T2));
                TextBox trigger = Find<TextBox>(form, "txtTrigger");
                FormDriver.PumpUntil(() => trigger.Text.Contains("[モニタリングデータ読み込みトリガ]"));
                Assert.Contains("ID:" + T2.ToString("X"), trigger.Text);

                //監視タイマのフラグ表示 (DebugFlagCheck) は実行中のフラグを出す
                Assert.True(m.Com.TerminalFlagAllRead(m.Data.Terminals, new TotalFlag()));
                m.Call("DebugFlagCheck");
                ListView flags = Find<ListView>(form, "lvwFlag");
                // One row per terminal; row 1 is T2, and its column 10 shows ● while T2's job
                // runs.
                FormDriver.PumpUntil(() => flags.Items.Count == m.Data.Terminals.Length);
                Assert.Equal(m.Data.Terminals.Length, flags.Items.Count);
                Assert.Equal(T2.ToString("X"), flags.Items[1].SubItems[1].Text);
                Assert.Equal("●", flags.Items[1].SubItems[10].Text);

                //終わった作業の端末状態 (WatchDebug が読む TerminalStatusRead)
                WaitJobEnd(m, 1, f => f.IsMonitor);
                TextBox status = Find<TextBox>(form, "txtStatus");
                DateTime end = DateTime.Now.AddSeconds(10);
                // Each TerminalStatusRead can update the status box, so it is repeated with a 100
                // ms pump in between until the monitoring response appears or 10 s pass.
                while (!status.Text.Contains("モニタリング用データ応答") && DateTime.Now < end)
                {
                    Assert.True(m.Com.TerminalStatusRead(new TotalFlag()));
                    // With a condition that never holds, this only pumps messages for 100 ms.
                    FormDriver.PumpUntil(() => false, 100);
                }
                Assert.Contains("[名称:モニタリング用データ応答]", status.Text);
                m.Call("DebugFlagCheck");
                // Once the job has ended, the next flag check clears T2's running mark.
                FormDriver.PumpUntil(() => flags.Items[1].SubItems[10].Text == string.Empty);
                Assert.Equal(string.Empty, flags.Items[1].SubItems[10].Text);
            }
        }

        [Fact]
        public void ForcedTimeoutEndsTheRunningJob_ResetClearsIt()
        {
            using (DebugMenu m = new DebugMenu(m_fx.Port))
            {
                m.ReadTerminals();
                // Keeps the flag object of Data.Terminals[1]; each TerminalFlagAllRead updates it
                // in place, so f shows every new state.
                TotalFlag f = m.Data.Terminals[1].Transmitter.TotalFlag;

                Assert.True(m.Com.MonitoringDataTrigger(T2));
                Assert.True(m.Com.TerminalFlagAllRead(m.Data.Terminals, new TotalFlag()));
                Assert.True(f.IsMonitor);
                // The forced timeout ends the running job: IsMonitor falls and IsMonitorTimeout is
                // set.
                m.Click("強制タイムアウトToolStripMenuItem_Click");
                Assert.True(m.Com.TerminalFlagAllRead(m.Data.Terminals, new TotalFlag()));
                Assert.False(f.IsMonitor);
                Assert.True(f.IsMonitorTimeout);

                Assert.True(m.Com.MonitoringDataTrigger(T2));
                // A reset during a new job clears both that job and the earlier timeout flag.
                m.Click("リセットToolStripMenuItem_Click");
                Assert.True(m.Com.TerminalFlagAllRead(m.Data.Terminals, new TotalFlag()));
                Assert.False(f.IsMonitor);
                Assert.False(f.IsMonitorTimeout);
                TotalFlag status = new TotalFlag();
                Assert.True(m.Com.TerminalStatusRead(status));
                Assert.Equal(255, status.TerminalStatus);
                Assert.False(m.Menu.p_IsWatchError);
            }
        }
    }

    /// <summary>
    /// メールスタンドイン (stubs/mail/start.sh) を、MailTests と重ならない作業フォルダ・ポートで起動する (時刻サーバーなし)
    /// </summary>
    public class DebugMailFixture : IDisposable
    {
        /// <summary>
        /// Key=value pairs that start.sh prints, such as SMTP_SERVER, SMTP_PORT, MAIL_USER and
        /// MAIL_PASS.
        /// </summary>
        public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
        /// <summary>
        /// A unique folder, so the .eml count in the test sees only mails sent during this run.
        /// </summary>
        public readonly string MailDir = Path.Combine(Path.GetTempPath(), "debugscreens-mails-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Passed as MAIL_RUN to both scripts, so stop.sh gets the same run folder as start.sh.
        /// </summary>
        private readonly string m_run = Path.Combine(Path.GetTempPath(), "mail-standin-debugscreens");

        public DebugMailFixture()
        {
            // Lines with no '=' or with '=' first are skipped; the value is trimmed, which also
            // drops a trailing carriage return, and a later duplicate key overwrites an earlier
            // one.
            foreach (string line in Run("start.sh", "--no-ntp").Split('\n'))
            {
                int i = line.IndexOf('=');
                if (i > 0) { Settings[line.Substring(0, i)] = line.Substring(i + 1).Trim(); }
            }
        }

        private string Run(string script, string args)
        {
            // Runs the script under sh from stubs/mail in the repository root, with the path
            // quoted so spaces in it are kept.
            ProcessStartInfo psi = new ProcessStartInfo("sh", "\"" + Path.Combine(TestSupport.RepoRoot(), "stubs", "mail", script) + "\" " + args);
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            // The same environment goes to start.sh and stop.sh: the run and mail folders plus
            // fixed port numbers.
            psi.EnvironmentVariables["MAIL_RUN"] = m_run;
            psi.EnvironmentVariables["MAIL_DIR"] = MailDir;
            psi.EnvironmentVariables["SMTP_PORT"] = "2625";
            psi.EnvironmentVariables["SMTPS_PORT"] = "2665";
            psi.EnvironmentVariables["SMTP_OPEN_PORT"] = "2626";
            psi.EnvironmentVariables["SMTP_POP_PORT"] = "2627";
            psi.EnvironmentVariables["POP3_PORT"] = "2610";
            using (Process p = Process.Start(psi))
            {
                // stderr is read asynchronously while stdout is read to the end, so neither pipe
                // can fill up and stall the script.
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                // Waits up to 600000 ms; a timeout or a non-zero exit code throws with both
                // outputs in the message.
                if (!p.WaitForExit(600000) || p.ExitCode != 0)
                {
                    throw new InvalidOperationException(script + " failed: " + output + err.Result);
                }
                return output;
            }
        }

        public void Dispose()
        {
            // Stops the server first, then deletes the received mails.
            Run("stop.sh", string.Empty);
            if (Directory.Exists(MailDir)) { Directory.Delete(MailDir, true); }
        }
    }

    /// <summary>
    /// テストメール連続送信 (frmMailTest → frmMenu.SendMailData → メールスタンドイン)
    /// </summary>
    [Collection("MD8 database")]
    public class DebugMailTests : IClassFixture<DebugMailFixture>
    {
        private readonly DebugMailFixture m_f;

        public DebugMailTests(DebugMailFixture f)
        {
            m_f = f;
        }

        [Fact]
        public void MailTest_SendsTheGivenNumberOfMails()
        {
            // An empty port, because this test never talks to a receiver.
            using (DebugMenu m = new DebugMenu(string.Empty))
            {
                PCData pc = m.Data.PC;
                pc.FromAddress = "md8@example.com";
                pc.SmtpServer = m_f.Settings["SMTP_SERVER"];
                pc.SmtpPort = int.Parse(m_f.Settings["SMTP_PORT"]);
                pc.SmtpEnable = true;
                pc.SmtpUserName = m_f.Settings["MAIL_USER"];
                pc.SmtpPassward = m_f.Settings["MAIL_PASS"];
                pc.IsSmtpAuthLogin = true;
                pc.IsAllLine = true;
                pc.Mails[1].IsSendAddress = true;
                // The screen fills txtTo from this enabled address, as the first assertion checks.
                pc.Mails[1].SendAddress = "user1@example.com";

                m.Click("テストメールToolStripMenuItem_Click");
                frmMailTest form = m.Forms.MailTest;
                Assert.Equal("user1@example.com", FormDriver.Find<TextBox>(form, "txtTo").Text);
                FormDriver.Find<NumericUpDown>(form, "nudCount").Value = 3;
                // An interval of 0 sends the three mails back to back.
                FormDriver.Find<NumericUpDown>(form, "nudInterval").Value = 0;
                Label status = FormDriver.Find<Label>(form, "lblStatus");

                FormDriver.Find<Button>(form, "btnStart").PerformClick();
                FormDriver.PumpUntil(() => status.Text.StartsWith("送信終了"), 90000);
                // On a mismatch, the message shows the status and the result log.
                Assert.True(status.Text == "送信終了 成功:3 失敗:0", status.Text + "\n" + FormDriver.Find<TextBox>(form, "txtResult").Text);
                // Each delivered mail is expected as one .eml file in MailDir.
                Assert.Equal(3, Directory.GetFiles(m_f.MailDir, "*.eml").Length);
                Assert.True(FormDriver.Find<Button>(form, "btnStart").Enabled);

                //送信できないサーバー: 失敗を数えて終わる
                pc.SmtpPort = 1;
                pc.SmtpTimeOut = 1000;
                FormDriver.Find<NumericUpDown>(form, "nudCount").Value = 1;
                FormDriver.Find<Button>(form, "btnStart").PerformClick();
                FormDriver.PumpUntil(() => status.Text.StartsWith("送信終了"), 60000);
                Assert.Equal("送信終了 成功:0 失敗:1", status.Text);
                Assert.Contains("送信失敗", FormDriver.Find<TextBox>(form, "txtResult").Text);
            }
        }
    }

    /// <summary>
    /// データベースと画面だけのデバッグメニュー: 警報データテキスト、収録データテキスト、
    /// SQLServerDb手動保存、履歴一括追加
    /// </summary>
    [Collection("MD8 database")]
    public class DebugScreensDbTests
    {
        /// <summary>
        /// Fixed base time for the generated records, so the expected text can contain exact
        /// timestamps.
        /// </summary>
        static readonly DateTime T0 = new DateTime(2026, 12, 1, 10, 0, 0);

        [Fact]
        public void WarningText_ShowsTheAlarmTextAndTheMailFlow()
        {
            using (DebugMenu m = new DebugMenu(string.Empty))
            {
                ExTreeNode t = Md8TestEnv.Terminal(0x10001, 60, T0, 1f);
                t.Transmitter.Name = "冷蔵庫";
                t.Warning.Message = "「受信器」で警報を更新しました。\r\n";
                m.Data.Terminals = new[] { t, Md8TestEnv.Terminal(0x10002, 60, T0, 2f) };

                m.Click("警報データテキストToolStripMenuItem_Click");
                frmWarning form = m.Forms.Warning;
                TextBox text = FormDriver.Find<TextBox>(form, "txtWarning");
                Assert.Contains("[ID:10001  冷蔵庫]\r\n「受信器」で警報を更新しました。", text.Text);
                // A terminal with no name and no warning text shows an empty name and 「無し」.
                Assert.Contains("[ID:10002  ]\r\n「無し」", text.Text);

                //メール送信の流れ (frmMenu.MailAndCommunication.cs のデータ欠損メール送信 Inflow(true)、送信失敗 Inflow(false))
                form.BeginInvoke((MethodInvoker)delegate { m.Forms.Warning.Inflow(true); });
                form.BeginInvoke((MethodInvoker)delegate { m.Forms.Warning.Inflow(false); });
                TextBox mail = FormDriver.Find<TextBox>(form, "txtMail");
                FormDriver.PumpUntil(() => mail.Lines.Length >= 3);
                Assert.EndsWith("データ欠損警報メール送信", mail.Lines[0]);
                Assert.EndsWith("データ欠損警報メール送信失敗", mail.Lines[1]);

                //更新ボタンで新しい内容
                t.Warning.Message = "発生中の機器異常\r\n";
                FormDriver.Find<Button>(form, "btnUpdate").PerformClick();
                Assert.Contains("[ID:10001  冷蔵庫]\r\n発生中の機器異常", text.Text);
            }
        }

        [Fact]
        public void LogDataText_DumpsTheCollectedLogDataWithProgress()
        {
            using (DebugMenu m = new DebugMenu(string.Empty))
            {
                // Three values at 60 s spacing from T0, so record 3 is stamped 10:02:00; the third
                // value is shown as ↑↑↑ and not as a number.
                ExTreeNode t = Md8TestEnv.Terminal(0x10001, 60, T0, 20.5f, 21f, 3276.7f);
                m.Click("収録データテキストToolStripMenuItem_Click");
                frmLogDataText form = m.Forms.LogDataText;
                // Opening the screen links it to the data-read screen as p_frmlogdatatext.
                Assert.Same(form, m.Forms.DataRead.p_frmlogdatatext);
                m.Menu.DebugLogData(t);
                FormDriver.PumpUntil(() => form.lblStatus.Text.StartsWith("収録データ出力完了"));
                Assert.Equal("収録データ出力完了 ID:10001", form.lblStatus.Text);
                // When the output ends, both the maximum and the value of the progress bar equal
                // the record count, 3.
                Assert.Equal(3, form.proglog.Maximum);
                Assert.Equal(3, form.proglog.Value);
                string text = FormDriver.Find<TextBox>(form, "txtLog").Text;
                Assert.Contains("データ数:3", text);
                Assert.Contains("    1：「2026/12/01 10:00:00」, 「20.5℃」", text);
                Assert.Contains("    3：「2026/12/01 10:02:00」, 「↑↑↑」", text);

                //保存ボタン: 新しいファイル名を選んで保存する
                string path = Path.Combine(Path.GetTempPath(), "debugscreens-logdata-" + Guid.NewGuid().ToString("N") + ".txt");
                try
                {
                    DebugMenu.SaveAs(form, path);
                    // The file is read right after SaveAs and must match the shown text exactly.
                    Assert.Equal(text, File.ReadAllText(path, Encoding.GetEncoding("Shift_JIS")));
                }
                finally
                {
                    File.Delete(path);
                }
            }
        }

        [Fact]
        public void ManualSaveDB_SavesTheBufferedLogData()
        {
            using (new Md8TestEnv())
            using (DebugMenu m = new DebugMenu(string.Empty))
            {
                // Terminal 100 carries three values and 101 none, so only 100 is checked and
                // saved.
                m.Data.Terminals = new[] { Md8TestEnv.Terminal(100, 600, T0, 20f, 21f, 22f), Md8TestEnv.Terminal(101, 600, T0) };
                m.Click("SQLServerDb手動保存ToolStripMenuItem_Click");
                frmManualSaveDB form = m.Forms.ManualSave;
                CheckedListBox list = FormDriver.Find<CheckedListBox>(form, "clbTerminal");
                //データのある送信器だけ選ばれている
                Assert.Equal(new[] { 0 }, list.CheckedIndices.Cast<int>().ToArray());

                FormDriver.Find<Button>(form, "btnSave").PerformClick();
                Assert.Equal("保存しました（送信器1台）", FormDriver.Find<Label>(form, "lblStatus").Text);
                // Three rows for ID 100, one for each buffered value.
                Assert.Equal(3, Md8TestEnv.Count("SELECT COUNT(*) FROM 収録データ WHERE 送信器ID = 100"));
            }
        }

        [Fact]
        public void AddDB_AddsOperationAndWarningHistoryRows()
        {
            using (new Md8TestEnv())
            using (DebugMenu m = new DebugMenu(string.Empty))
            {
                m.Data.Terminals = new[] { Md8TestEnv.Terminal(100, 600, T0, 20f), Md8TestEnv.Terminal(101, 600, T0, 30f) };
                m.Click("履歴一括追加ToolStripMenuItem_Click");
                frmAddDB form = m.Forms.AddDB;
                Label status = FormDriver.Find<Label>(form, "lblStatus");
                // The count 5 applies to both additions below.
                FormDriver.Find<NumericUpDown>(form, "nudCount").Value = 5;

                FormDriver.Find<Button>(form, "btnAdd").PerformClick();
                Assert.Equal("追加しました 5/5件", status.Text);
                Assert.Equal(5, Md8TestEnv.Count("SELECT COUNT(*) FROM 操作履歴 WHERE 分類 = 'デバッグ'"));

                FormDriver.Find<RadioButton>(form, "rdoWarning").Checked = true;
                FormDriver.Find<DateTimePicker>(form, "dtpStart").Value = T0;
                FormDriver.Find<Button>(form, "btnAdd").PerformClick();
                Assert.Equal("追加しました 5/5件", status.Text);
                // The five warning rows are split 3 and 2 between the two terminals.
                Assert.Equal(3, Md8TestEnv.Count("SELECT COUNT(*) FROM 警報履歴 WHERE 送信器ID = 100"));
                Assert.Equal(2, Md8TestEnv.Count("SELECT COUNT(*) FROM 警報履歴 WHERE 送信器ID = 101"));
            }
        }
    }
}
