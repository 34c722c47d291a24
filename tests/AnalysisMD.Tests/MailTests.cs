/*
 * Drives the program's mail sending and SNTP clock sync against local mail and time servers
 * started by a shell script, checking what the mail server stored. MailStandInFixture runs
 * start.sh once for the test class, parses its KEY=VALUE output into Settings, sends received mail
 * into a unique temp folder, and runs stop.sh on dispose. Each test builds the menu form with
 * Menu, points PCData at the servers with Pc and Address, and snapshots the mail folder. It then
 * calls the menu or form methods through Call and reads the new .eml files with NewMails. History
 * and Detail check rows in 操作履歴 through Md8TestEnv. The class shares the MD8 database collection,
 * so it does not run alongside the database tests.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AnalysisMD;
using Xunit;
using static AnalysisMD.Tests.TestSupport;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// stubs/mail/start.sh でメールサーバー (SMTP/POP3) と時刻サーバー (chrony, UDP 123 番) を起動し、
    /// テストの後に stop.sh で止める。受け取ったメールはこのフィクスチャ専用のフォルダに入る。
    /// </summary>
    public class MailStandInFixture : IDisposable
    {
        /// <summary>
        /// Filled from start.sh output. Indexing a key the script did not print throws
        /// KeyNotFoundException.
        /// </summary>
        public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
        /// <summary>
        /// Unique per fixture and passed to both scripts as MAIL_DIR, so mail from other runs never
        /// mixes in.
        /// </summary>
        public readonly string MailDir = Path.Combine(Path.GetTempPath(), "analysismd-mailtests-" + Guid.NewGuid().ToString("N"));
        private readonly string m_dir;

        public MailStandInFixture()
        {
            m_dir = Path.Combine(TestSupport.RepoRoot(), "stubs", "mail");
            string output;
            try
            {
                // Allows up to 600000 ms for the servers to come up.
                output = Run("start.sh", 600000);
            }
            catch (InvalidOperationException)
            {
                // 途中まで起動した分 (時刻サーバーが起動できない時のメールサーバーなど) を残さない
                Run("stop.sh", 60000);
                // The original exception is rethrown so the fixture failure, with the script
                // output, is what gets reported.
                throw;
            }
            foreach (string line in output.Split('\n'))
            {
                // Splits at the first '=' only, so values may contain '='. Lines with no '=' or a
                // leading '=' are skipped, and a repeated key keeps its last value.
                int i = line.IndexOf('=');
                if (i > 0) { Settings[line.Substring(0, i)] = line.Substring(i + 1).Trim(); }
            }
            // SSL/TSL 設定 1, 2 の証明書は start.sh が作った Mono の証明書ストアにある (最初の TLS 接続の前に設定する)
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Settings["TLS_XDG_CONFIG_HOME"]);
        }

        /// <summary>
        /// Throws FormatException if the script printed a non-numeric port.
        /// </summary>
        public int Port(string key) { return int.Parse(Settings[key]); }

        public void Dispose()
        {
            // Stops the servers before deleting their mail folder.
            Run("stop.sh", 60000);
            if (Directory.Exists(MailDir)) { Directory.Delete(MailDir, true); }
        }

        /// <summary>
        /// Runs a script from the mail folder and returns its standard output; any timeout or
        /// nonzero exit throws InvalidOperationException with both outputs.
        /// </summary>
        private string Run(string script, int timeout)
        {
            // The script path is quoted so a repository path with spaces survives.
            ProcessStartInfo psi = new ProcessStartInfo("sh", "\"" + Path.Combine(m_dir, script) + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.EnvironmentVariables["MAIL_DIR"] = MailDir;
            using (Process p = Process.Start(psi))
            {
                // Standard error is drained asynchronously while standard output is read, so
                // neither pipe can fill and block the script.
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                // The constructor's catch depends on this being InvalidOperationException.
                if (!p.WaitForExit(timeout) || p.ExitCode != 0)
                {
                    throw new InvalidOperationException(script + " failed: " + output + err.Result);
                }
                return output;
            }
        }    }

    /// <summary>
    /// 警報メール・データ欠損メール・テストメールと SNTP の時計同期を、プログラムの呼び方のままスタンドインに対して動かす。
    /// メニュー画面は DataScreensTests と同じく コンストラクタ → InitData で作り (ポート・タイマは開かない)、
    /// frmMenu.SendWarningMail / SendDataLoss / SendMailData、PC設定のテストメール一斉送信、ComMD.GetDateTime / frmMenu.GetDateTime を呼ぶ。
    /// テストメール連続送信 (frmMailTest) は DebugScreensTests.cs の DebugMailTests にある。
    /// </summary>
    [Collection("MD8 database")]
    public class MailTests : IClassFixture<MailStandInFixture>
    {
        /// <summary>
        /// Shared by every test in the class, so all tests see the same servers and mail folder.
        /// </summary>
        private readonly MailStandInFixture m_f;

        public MailTests(MailStandInFixture f)
        {
            m_f = f;
        }

        #region 準備
        /// <summary>
        /// PC設定をスタンドインに向ける (SMTP 認証あり、全方式オン、全行受信。POP も同じ利用者)
        /// </summary>
        private PCData Pc(PCData pc, string portKey)
        {
            pc.FromAddress = "md8@example.com";
            pc.SmtpServer = m_f.Settings["SMTP_SERVER"];
            pc.SmtpPort = m_f.Port(portKey);
            pc.SmtpEnable = true;
            // 0 is the setting used against the plain ports; tests that need the others set SSLTSL
            // themselves.
            pc.SSLTSL = 0;
            pc.SmtpUserName = m_f.Settings["MAIL_USER"];
            pc.SmtpPassward = m_f.Settings["MAIL_PASS"];
            pc.IsSmtpAuthLogin = true;
            pc.IsSmtpAuthPlain = true;
            pc.IsSmtpAuthCramMd5 = true;
            // All three SMTP auth methods and pop-before-smtp use the same user, so a test can
            // switch method by changing flags alone.
            pc.IsAllLine = true;
            pc.PopServer = m_f.Settings["POP3_SERVER"];
            pc.PopPort = m_f.Port("POP3_PORT");
            pc.PopUserID = m_f.Settings["MAIL_USER"];
            pc.PopPassword = m_f.Settings["MAIL_PASS"];
            pc.IsWarningMail = true;
            return pc;
        }

        /// <summary>送信先 (番号 0〜4) を有効にしてグループを選ぶ</summary>
        private static MailSetting Address(PCData pc, int no, string address, int group)
        {
            // Mails has five entries, numbered 0 to 4. Group 1 or 2 sets exactly one group flag,
            // and any other value clears both.
            MailSetting m = pc.Mails[no];
            m.IsSendAddress = true;
            m.SendAddress = address;
            m.IsGroup1 = group == 1;
            m.IsGroup2 = group == 2;
            return m;
        }

        /// <summary>受信器ノード (名称は受信器設定の表から)</summary>
        private static ExTreeNode Receiver(PCData pc)
        {
            ExTreeNode node = new ExTreeNode();
            node.Receiver.ID = 1;
            // Adds a row with ID 1 named 倉庫; the expected subject 「倉庫」からの警報 takes the name from
            // this table. Each call adds another row.
            System.Data.DataRow row = pc.TbRcv.NewRow();
            row["受信器ID"] = 1;
            row["受信器名称"] = "倉庫";
            pc.TbRcv.Rows.Add(row);
            return node;
        }

        private static ExTreeNode Transmitter(int id, int group)
        {
            ExTreeNode node = new ExTreeNode();
            node.Transmitter.ID = id;
            node.Transmitter.GroupNo = group;
            return node;
        }

        private static string History(string content)
        {
            // Returns the count as a string. content is spliced into the SQL text, so it must not
            // contain a single quote.
            return Convert.ToString(Md8TestEnv.Execute("MD8", "SELECT COUNT(*) FROM 操作履歴 WHERE 操作内容 = '" + content + "'"));
        }

        /// <summary>操作履歴の詳細情報</summary>
        private static string Detail(string content)
        {
            // Returns the first matching row only. With no match, ExecuteScalar gives null and
            // Convert.ToString returns an empty string.
            return Convert.ToString(Md8TestEnv.Execute("MD8", "SELECT 詳細情報 FROM 操作履歴 WHERE 操作内容 = '" + content + "'"));
        }

        private class Mail
        {
            public string Head;
            public string Subject;
            public string Body;
        }

        private string[] Files()
        {
            // A missing folder gives an empty array, so a snapshot can be taken before the first
            // mail arrives.
            return Directory.Exists(m_f.MailDir) ? Directory.GetFiles(m_f.MailDir, "*.eml") : new string[0];
        }

        /// <summary>
        /// before の後にスタンドインが保存したメールを、受け取った順に読む (件名と本文は ISO-2022-JP)
        /// </summary>
        private Mail[] NewMails(string[] before)
        {
            Encoding jis = Encoding.GetEncoding("ISO-2022-JP");
            List<Mail> mails = new List<Mail>();
            // Only files absent from the snapshot count, ordered by write time with the name
            // breaking ties.
            foreach (string file in Files().Except(before).OrderBy(f => File.GetLastWriteTimeUtc(f)).ThenBy(f => f))
            {
                byte[] raw = File.ReadAllBytes(file);
                // ASCII gives one char per byte, so the index of the blank line in the string is
                // also its byte offset in raw.
                string all = Encoding.ASCII.GetString(raw);
                int split = all.IndexOf("\r\n\r\n");
                Mail m = new Mail();
                // A file with no blank line makes split -1, and Substring then throws.
                m.Head = all.Substring(0, split);
                // Expects the subject as a single base64 encoded-word; otherwise the group is
                // empty and Subject decodes to an empty string.
                Match sm = Regex.Match(m.Head, @"Subject:=\?ISO-2022-JP\?B\?([^?]*)\?=");
                m.Subject = jis.GetString(Convert.FromBase64String(sm.Groups[1].Value));
                // The body is decoded from the bytes after the blank line, skipping its 4 bytes.
                m.Body = jis.GetString(raw, split + 4, raw.Length - split - 4);
                mails.Add(m);
            }
            return mails.ToArray();
        }
        #endregion

        #region 警報メール・データ欠損メール・テストメール一斉送信
        [Fact]
        public void AlarmMail_GoesToTheAddressesOfTheAlarmingGroup()
        {
            using (new Md8TestEnv())
            {
                GlobalData data = new GlobalData();
                frmMenu menu = Menu(data);
                try
                {
                    PCData pc = Pc(data.PC, "SMTP_PORT");
                    // Slots 1, 3 and 4 are in group 1, and slot 3 has a malformed address; slot 2
                    // is in group 2.
                    Address(pc, 0, "group1@example.com", 1);
                    Address(pc, 1, "group2@example.com", 2);
                    Address(pc, 2, "bad-address", 1);
                    Address(pc, 3, "other1@example.com", 1);
                    // 警報はグループ1の送信器だけ (WarnngMessage が作った本文)
                    ExTreeNode alarm = Transmitter(0x10001, 1);
                    alarm.Warning.WarningAbnormal = "電池電圧低下";
                    alarm.Warning.Message = "「倉庫」で警報を更新しました。\r\n送信器名称\r\n「冷蔵庫」\r\n";
                    ExTreeNode quiet = Transmitter(0x10002, 2);
                    quiet.Warning.Message = "出ない本文\r\n";

                    string[] before = Files();
                    Call(menu, "SendWarningMail", pc, Receiver(pc), new[] { alarm, quiet });

                    Mail[] mails = NewMails(before);
                    // Two mails result: slots 1 and 4. Slot 2 is in the quiet group and slot 3
                    // fails the format check.
                    Assert.Equal(2, mails.Length);
                    // A CRLF is appended so the match also works when this is the last header
                    // line.
                    Assert.Contains("X-Stand-In-Rcpt-To: group1@example.com\r\n", mails[0].Head + "\r\n");
                    Assert.Contains("X-Stand-In-Rcpt-To: other1@example.com\r\n", mails[1].Head + "\r\n");
                    Assert.Contains("X-Stand-In-Auth: LOGIN md8user", mails[0].Head);
                    Assert.Equal("「倉庫」からの警報", mails[0].Subject);
                    // The body is a timestamp line ending in 送信, then the transmitter's message,
                    // then a blank line.
                    Assert.Matches(@"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d 送信\r\n「倉庫」で警報を更新しました。\r\n送信器名称\r\n「冷蔵庫」\r\n\r\n$", mails[0].Body);
                    Assert.DoesNotContain("出ない本文", mails[1].Body);
                    // The history entry lists the slot numbers that were actually sent, here 1 and
                    // 4.
                    Assert.Equal("1", History("警報メール送信 送信先1,4"));
                    // 形式の正しくない送信先は詳細に残る
                    Assert.Equal("送信先3：bad-address\r\n", Detail("送信先電子メールアドレスの入力形式が正しくない"));
                }
                finally
                {
                    menu.Dispose();
                }
            }
        }

        [Fact]
        public void DataLossMail_GoesToTheAddressesWithLossMailOn()
        {
            using (new Md8TestEnv())
            {
                GlobalData data = new GlobalData();
                frmMenu menu = Menu(data);
                try
                {
                    PCData pc = Pc(data.PC, "SMTP_PORT");
                    // With DataLoss at 2, the expected body shows 「残り2」.
                    pc.DataLoss = 2;
                    // Only slots with loss mail turned on are candidates; slot 3 then fails the
                    // format check.
                    Address(pc, 0, "loss@example.com", 1).IsLossLogDataMail = true;
                    Address(pc, 1, "noloss@example.com", 1).IsLossLogDataMail = false;
                    Address(pc, 2, "bad-address", 1).IsLossLogDataMail = true;
                    ExTreeNode t = Transmitter(0x10001, 1);
                    t.Transmitter.TotalFlag.IsLossLogDataMail = true;
                    t.Transmitter.TotalFlag.IsLossLogData = true;
                    t.Transmitter.TotalFlag.LogDataElapsedNum = 3;
                    t.LogData.LastSampling.Text = "10min";

                    string[] before = Files();
                    Call(menu, "SendDataLoss", pc, Receiver(pc), new[] { t });

                    Mail m = Assert.Single(NewMails(before));
                    Assert.Contains("X-Stand-In-Rcpt-To: loss@example.com", m.Head);
                    Assert.Equal("「倉庫」からの警報", m.Subject);
                    // With no transmitter name set, the body shows the ID as 「ID:10001」, the hex
                    // digits of 0x10001.
                    Assert.Matches(@"^\d{4}/\d\d/\d\d \d\d:\d\d:\d\d送信\r\n「倉庫」でデータ欠損警報が発生しました。\r\n送信器名称\r\n「ID:10001」\r\n"
                        + @"警報発生数\r\n「残り2」\r\n収録間隔\r\n「10min」\r\n欠損からの経過測定数\r\n「3」\r\n\r\n\r\n$", m.Body);
                    Assert.Equal("1", History("データ欠損警報メール送信"));
                    // 送った送信先と形式の正しくない送信先は詳細に残る
                    Assert.Equal("送信先1：loss@example.com\r\n", Detail("データ欠損警報メール送信"));
                    Assert.Equal("送信先3：bad-address\r\n", Detail("送信先電子メールアドレスの入力形式が正しくない"));
                }
                finally
                {
                    menu.Dispose();
                }
            }
        }

        [Fact]
        public void AlarmAndDataLossMail_ARejectedAddress_DoesNotStopTheLaterAddresses()
        {
            using (new Md8TestEnv())
            using (ModalCloser closer = new ModalCloser())
            {
                GlobalData data = new GlobalData();
                frmMenu menu = Menu(data);
                try
                {
                    PCData pc = Pc(data.PC, "SMTP_PORT");
                    // 書式の確認は通るが、サーバーが RCPT TO で断る送信先 (空白入り)
                    Address(pc, 0, "no one@example.com", 1).IsLossLogDataMail = true;
                    Address(pc, 1, "later@example.com", 1).IsLossLogDataMail = true;
                    ExTreeNode t = Transmitter(0x10001, 1);
                    t.Warning.WarningAbnormal = "電池電圧低下";
                    t.Warning.Message = "警報\r\n";
                    t.Transmitter.TotalFlag.IsLossLogDataMail = true;
                    t.Transmitter.TotalFlag.IsLossLogData = true;
                    ExTreeNode receiver = Receiver(pc);

                    string[] before = Files();
                    // Both calls use the same address list, so each sends one mail to later and
                    // logs one failure.
                    Call(menu, "SendWarningMail", pc, receiver, new[] { t });
                    Call(menu, "SendDataLoss", pc, receiver, new[] { t });

                    Mail[] mails = NewMails(before);
                    Assert.Equal(2, mails.Length);
                    Assert.All(mails, m => Assert.Contains("X-Stand-In-Rcpt-To: later@example.com", m.Head));
                    // Only slot 2 appears in the success history; the 501 reply is kept in the
                    // failure detail.
                    Assert.Equal("1", History("警報メール送信 送信先2"));
                    Assert.Contains("501", Detail("警報メール送信失敗"));
                    Assert.Equal("送信先2：later@example.com\r\n", Detail("データ欠損警報メール送信"));
                    Assert.Contains("501", Detail("データ欠損警報メール送信失敗"));
                }
                finally
                {
                    menu.Dispose();
                }
            }
        }

        [Fact]
        public void PCSetting_TestMail_SendsOneMailToEveryTickedAddress()
        {
            using (new Md8TestEnv())
            using (ModalCloser closer = new ModalCloser())
            {
                GlobalData data = new GlobalData();
                frmMenu menu = Menu(data);
                try
                {
                    // 認証を出さないサーバー、送信先1と3 (2は外す)
                    PCData pc = Pc(data.PC, "SMTP_OPEN_PORT");
                    Address(pc, 0, "a@example.com", 1);
                    // Slot 2 is unticked, so only slots 1 and 3 are addressed.
                    Address(pc, 1, "b@example.com", 1).IsSendAddress = false;
                    Address(pc, 2, "c@example.com", 1);

                    // PC設定を開く (frmMenu の PC設定 と同じ設定)
                    using (frmPCSetting form = new frmPCSetting())
                    {
                        form.p_MenuForm = menu;
                        // The form works on a clone of the settings, but the addresses set above
                        // are already in data before it is cloned.
                        form.p_data = data.Clone();
                        form.p_MDBopr = menu.p_MDBopr;
                        form.p_Com = (ComMD)Field(menu, "m_com");
                        form.TotalFlag = (TotalFlag)Field(menu, "m_flag");
                        form.Show();
                        Application.DoEvents();
                        // Opening the form must not raise any dialog.
                        Assert.Equal(0, closer.Closed);

                        string[] before = Files();
                        Call(form, "btnTestMail_Click", form, EventArgs.Empty);

                        Mail m = Assert.Single(NewMails(before));
                        Assert.Contains("X-Stand-In-Auth: none", m.Head);
                        // One mail carries both recipients in a single envelope, not one mail per
                        // address.
                        Assert.Contains("X-Stand-In-Rcpt-To: a@example.com, c@example.com", m.Head);
                        Assert.Equal("ワイヤレスウォッチャテストメール", m.Subject);
                        Assert.Equal("このメールはテストメールです。\r\n", m.Body);
                        // 「送信先1、3へテストメールを送信しました。」を閉じた (閉じ終わる前に数え直すことがある)
                        Assert.True(closer.Closed > 0);
                        Assert.True(form.Enabled);
                        form.Close();
                    }
                }
                finally
                {
                    menu.Dispose();
                }
            }
        }
        #endregion

        #region 認証方式とパスワード違い (frmMenu.SendMailData)
        /// <summary>
        /// Columns: port key, SmtpEnable, SSLTSL, LOGIN, PLAIN, CRAM-MD5, expected auth header. The
        /// rows show LOGIN is used when enabled, PLAIN when LOGIN is off, CRAM-MD5 when only it is
        /// on, and pop-before-smtp when SMTP auth is off.
        /// </summary>
        [Theory]
        [InlineData("SMTP_OPEN_PORT", true, 0, true, true, true, "none")]
        [InlineData("SMTP_PORT", true, 0, true, true, true, "LOGIN md8user")]
        [InlineData("SMTP_PORT", true, 0, false, true, true, "PLAIN md8user")]
        [InlineData("SMTP_PORT", true, 0, false, false, true, "CRAM-MD5 md8user")]
        [InlineData("SMTP_POP_PORT", false, 0, false, false, false, "pop-before-smtp")]
        [InlineData("SMTPS_PORT", true, 1, true, true, true, "LOGIN md8user")]
        [InlineData("SMTP_PORT", true, 2, true, true, true, "LOGIN md8user")]
        public void SendMailData_EachAuthentication(string portKey, bool smtpauth, int ssltsl, bool login, bool plain, bool cram, string auth)
        {
            GlobalData data = new GlobalData();
            frmMenu menu = Menu(data);
            try
            {
                PCData pc = Pc(data.PC, portKey);
                pc.SmtpEnable = smtpauth;
                pc.SSLTSL = ssltsl;
                pc.IsSmtpAuthLogin = login;
                pc.IsSmtpAuthPlain = plain;
                pc.IsSmtpAuthCramMd5 = cram;

                string[] before = Files();
                string echo = string.Empty;
                // A body line holding only "." checks dot handling. echo collects the server
                // replies, and an empty return means success.
                Assert.Equal(string.Empty, menu.SendMailData(pc, pc.FromAddress, new[] { "to@example.com" }, "件名", "本文です。\r\n.\r\n終わり", ref echo));

                Mail m = Assert.Single(NewMails(before));
                Assert.Contains("X-Stand-In-Auth: " + auth, m.Head);
                Assert.Equal("件名", m.Subject);
                // "." だけの行は ".." で送られ、サーバーが元に戻す
                Assert.Equal("本文です。\r\n.\r\n終わり\r\n", m.Body);
                Assert.Contains("250", echo);
            }
            finally
            {
                menu.Dispose();
            }
        }

        [Fact]
        public void WrongPassword_GivesTheConnectErrorAndSendsNothing()
        {
            GlobalData data = new GlobalData();
            frmMenu menu = Menu(data);
            try
            {
                string[] before = Files();

                // SMTP 認証: サーバーの 535 応答が接続失敗の文言の後に返る (3 方式とも)
                foreach (bool[] flags in new[] { new[] { true, true, true }, new[] { false, true, true }, new[] { false, false, true } })
                {
                    PCData pc = Pc(data.PC, "SMTP_PORT");
                    pc.SmtpPassward = "wrong";
                    pc.IsSmtpAuthLogin = flags[0];
                    pc.IsSmtpAuthPlain = flags[1];
                    pc.IsSmtpAuthCramMd5 = flags[2];
                    // This overload takes no echo argument; the returned text alone carries the
                    // failure.
                    string msg = menu.SendMailData(pc, pc.FromAddress, new[] { "x@example.com" }, "件名", "本文");
                    Assert.StartsWith("SMTPサーバへの接続に失敗しました。\r\n\r\n535 ", msg);
                }

                // POP before SMTP: POP のパスワード違い
                PCData pop = Pc(data.PC, "SMTP_POP_PORT");
                pop.SmtpEnable = false;
                pop.PopPassword = "wrong";
                string popmsg = menu.SendMailData(pop, pop.FromAddress, new[] { "x@example.com" }, "件名", "本文");
                Assert.StartsWith("SMTPサーバへの接続に失敗しました。\r\n\r\nPOPサーバーのユーザ名またはパスワードが違います。\r\n-ERR", popmsg);

                // None of the four failed attempts may deliver a mail.
                Assert.Empty(NewMails(before));
            }
            finally
            {
                menu.Dispose();
            }
        }
        #endregion

        #region 時計同期
        [Fact]
        public void ClockSync_ReadsTheSntpTime_AndFallsBackToThePcClock()
        {
            using (ModalCloser closer = new ModalCloser())
            {
                GlobalData data = new GlobalData();
                frmMenu menu = Menu(data);
                try
                {
                    // 監視中の補正 (ComMD.GetDateTime): chrony (このマシンの時計を配る) から読む
                    ComMD com = (ComMD)Field(menu, "m_com");
                    PCData pc = new PCData();
                    pc.ClockSync = true;
                    pc.SntpCompensation = true;
                    pc.SntpPrimary = m_f.Settings["SNTP_SERVER"];
                    // Clock starts far in the past, so a value near now shows it was set by the
                    // call.
                    pc.Clock = new DateTime(2000, 1, 1);
                    Assert.True(com.GetDateTime(pc));
                    // A successful read lands within 2 seconds of the local clock, with no dialog
                    // shown.
                    Assert.InRange((pc.Clock - DateTime.Now).TotalSeconds, -2.0, 2.0);
                    Assert.Equal(0, closer.Closed);

                    // 1次も2次も答えない: メッセージを出して PC の時計
                    pc.SntpPrimary = "127.0.0.2";
                    pc.SntpSecondary = string.Empty;
                    pc.Clock = new DateTime(2000, 1, 1);
                    Assert.False(com.GetDateTime(pc));
                    // The clock is set before this line reads DateTime.Now, so the window allows
                    // more negative drift.
                    Assert.InRange((pc.Clock - DateTime.Now).TotalSeconds, -5.0, 1.0);
                    // Remembers the dialog count so the start-up path below can be checked against
                    // it.
                    int shown = closer.Closed;
                    Assert.True(shown > 0);

                    // 起動時 (frmMenu.GetDateTime) も同じ。データベースから読んだ設定は既定の SNTP サーバー名
                    // (time.nist.gov / time.windows.com、このマシンでは /etc/hosts で chrony に向く) を持つ
                    data.PC = new LogDataDb().Data.PC;
                    data.PC.ClockSync = true;
                    data.PC.Clock = new DateTime(2000, 1, 1);
                    menu.GetDateTime();
                    Assert.InRange((data.PC.Clock - DateTime.Now).TotalSeconds, -2.0, 2.0);
                    // A successful start-up sync adds no dialog.
                    Assert.Equal(shown, closer.Closed);

                    data.PC.SntpPrimary = "127.0.0.2";
                    data.PC.SntpSecondary = "127.0.0.2";
                    data.PC.Clock = new DateTime(2000, 1, 1);
                    menu.GetDateTime();
                    Assert.InRange((data.PC.Clock - DateTime.Now).TotalSeconds, -5.0, 1.0);
                    // When both servers fail at start-up, at least one more dialog is shown.
                    Assert.True(closer.Closed > shown);
                }
                finally
                {
                    menu.Dispose();
                }
            }
        }
        #endregion
    }
}
