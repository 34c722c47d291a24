using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using AnalysisMD;
using Xunit;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// stubs/mail/start.sh でメールサーバー (SMTP/POP3) と時刻サーバー (chrony, UDP 123 番) を起動し、
    /// テストの後に stop.sh で止める。受け取ったメールはこのフィクスチャ専用のフォルダに入る。
    /// </summary>
    public class MailStandInFixture : IDisposable
    {
        public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
        public readonly string MailDir = Path.Combine(Path.GetTempPath(), "analysismd-mailtests-" + Guid.NewGuid().ToString("N"));
        private readonly string m_dir;

        public MailStandInFixture()
        {
            m_dir = Path.Combine(RepoRoot(), "stubs", "mail");
            string output = Run("start.sh", 600000);
            foreach (string line in output.Split('\n'))
            {
                int i = line.IndexOf('=');
                if (i > 0) { Settings[line.Substring(0, i)] = line.Substring(i + 1).Trim(); }
            }
            // SSL/TSL 設定 1, 2 の証明書は start.sh が作った Mono の証明書ストアにある (最初の TLS 接続の前に設定する)
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Settings["TLS_XDG_CONFIG_HOME"]);
        }

        public int Port(string key) { return int.Parse(Settings[key]); }

        public void Dispose()
        {
            Run("stop.sh", 60000);
            if (Directory.Exists(MailDir)) { Directory.Delete(MailDir, true); }
        }

        private string Run(string script, int timeout)
        {
            ProcessStartInfo psi = new ProcessStartInfo("sh", "\"" + Path.Combine(m_dir, script) + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardOutput = true;
            psi.RedirectStandardError = true;
            psi.EnvironmentVariables["MAIL_DIR"] = MailDir;
            using (Process p = Process.Start(psi))
            {
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                if (!p.WaitForExit(timeout) || p.ExitCode != 0)
                {
                    throw new InvalidOperationException(script + " failed: " + output + err.Result);
                }
                return output;
            }
        }

        private static string RepoRoot([CallerFilePath] string path = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(path), "..", ".."));
        }
    }

    /// <summary>
    /// 警報メール・データ欠損メール・テストメール (frmMenu.SendMailData が clsMailClient で送る) と
    /// SNTP の時刻取得 (clsSntpClient) をスタンドインに対して動かす。
    /// </summary>
    public class MailTests : IClassFixture<MailStandInFixture>
    {
        private readonly MailStandInFixture m_f;

        public MailTests(MailStandInFixture f)
        {
            m_f = f;
        }

        #region 手順
        /// <summary>
        /// frmMenu.SendMailData (frmMenu.3.cs) が PC設定 から clsMailClient を組み立てて送る手順 (再試行は除く)
        /// </summary>
        private static string SendMailData(PCData pc, string senderaddr, string[] recipientaddr, string subject, string body)
        {
            clsMailClient smtp = new clsMailClient();
            smtp.SmtpUserID = pc.SmtpUserName;
            smtp.SmtpPassward = pc.SmtpPassward;
            smtp.PopUserID = pc.PopUserID;
            smtp.PopPassward = pc.PopPassword;
            smtp.SmtpServer = pc.SmtpServer;
            smtp.SmtpPort = pc.SmtpPort;
            smtp.IsSsl = pc.SSLTSL;
            smtp.IsLogin = pc.IsSmtpAuthLogin;
            smtp.IsPlain = pc.IsSmtpAuthPlain;
            smtp.IsCramMd5 = pc.IsSmtpAuthCramMd5;
            smtp.SmtpWaitTime = pc.SmtpWaitTime;
            smtp.SmtpTimeOut = pc.SmtpTimeOut;
            smtp.IsAllLine = pc.IsAllLine;
            smtp.PopServer = pc.PopServer;
            smtp.PopPort = pc.PopPort;

            string echo = string.Empty;
            long conntime = 0;
            string message = smtp.SmtpConnect(pc.SmtpEnable, ref echo, ref conntime);
            if (message != "")
            {
                return "SMTPサーバへの接続に失敗しました。\r\n\r\n" + message;
            }
            message = smtp.SendMail(senderaddr, recipientaddr, subject, body, string.Empty, string.Empty, pc.SmtpEnable, ref echo);
            if (message != "")
            {
                return message;
            }
            return smtp.SmtpClose();
        }

        /// <summary>
        /// スタンドインに向けた PC設定 (SMTP 認証あり、全方式オン、全行受信)
        /// </summary>
        private PCData Pc(string portKey)
        {
            PCData pc = new PCData();
            pc.FromAddress = "md8@example.com";
            pc.SmtpServer = m_f.Settings["SMTP_SERVER"];
            pc.SmtpPort = m_f.Port(portKey);
            pc.SmtpEnable = true;
            pc.SmtpUserName = m_f.Settings["MAIL_USER"];
            pc.SmtpPassward = m_f.Settings["MAIL_PASS"];
            pc.IsSmtpAuthLogin = true;
            pc.IsSmtpAuthPlain = true;
            pc.IsSmtpAuthCramMd5 = true;
            pc.IsAllLine = true;
            pc.PopServer = m_f.Settings["POP3_SERVER"];
            pc.PopPort = m_f.Port("POP3_PORT");
            pc.PopUserID = m_f.Settings["MAIL_USER"];
            pc.PopPassword = m_f.Settings["MAIL_PASS"];
            return pc;
        }

        private class Mail
        {
            public string Head;
            public string Subject;
            public string Body;
        }

        private string[] Files()
        {
            return Directory.Exists(m_f.MailDir) ? Directory.GetFiles(m_f.MailDir, "*.eml") : new string[0];
        }

        /// <summary>
        /// 送信して、スタンドインが保存したメールを読む (件名と本文は ISO-2022-JP)
        /// </summary>
        private Mail SendAndRead(PCData pc, string[] to, string subject, string body)
        {
            string[] before = Files();
            Assert.Equal(string.Empty, SendMailData(pc, pc.FromAddress, to, subject, body));
            string file = Assert.Single(Files().Except(before));
            byte[] raw = File.ReadAllBytes(file);
            Encoding jis = Encoding.GetEncoding("ISO-2022-JP");
            string all = Encoding.ASCII.GetString(raw);
            int split = all.IndexOf("\r\n\r\n");
            Mail m = new Mail();
            m.Head = all.Substring(0, split);
            Match sm = Regex.Match(m.Head, @"Subject:=\?ISO-2022-JP\?B\?([^?]*)\?=");
            m.Subject = jis.GetString(Convert.FromBase64String(sm.Groups[1].Value));
            m.Body = jis.GetString(raw, split + 4, raw.Length - split - 4);
            return m;
        }
        #endregion

        [Fact]
        public void TestMail_WithoutAuthentication_ReachesEveryAddress()
        {
            // PC設定のテストメール一斉送信: 認証を出さないサーバーへ、選んだ送信先すべてに 1 通
            string[] to = { "a@example.com", "b@example.com" };
            Mail m = SendAndRead(Pc("SMTP_OPEN_PORT"), to, "ワイヤレスウォッチャテストメール", "テストメールです。\r\n.\r\n終わり");

            Assert.Contains("X-Stand-In-Auth: none", m.Head);
            Assert.Contains("X-Stand-In-Rcpt-To: a@example.com, b@example.com", m.Head);
            Assert.Contains("To:<b@example.com>", m.Head);
            Assert.Equal("ワイヤレスウォッチャテストメール", m.Subject);
            // "." だけの行は ".." で送られ、サーバーが元に戻す
            Assert.Equal("テストメールです。\r\n.\r\n終わり\r\n", m.Body);
        }

        [Theory]
        [InlineData(true, true, true, "LOGIN")]
        [InlineData(false, true, true, "PLAIN")]
        [InlineData(false, false, true, "CRAM-MD5")]
        public void AlarmMail_SmtpAuth_UsesTheFirstMethodTheSettingsAllow(bool login, bool plain, bool cram, string method)
        {
            PCData pc = Pc("SMTP_PORT");
            pc.IsSmtpAuthLogin = login;
            pc.IsSmtpAuthPlain = plain;
            pc.IsSmtpAuthCramMd5 = cram;
            Mail m = SendAndRead(pc, new[] { "alarm@example.com" }, "「受信器1」からの警報", "2026/01/01 00:00:00 送信\r\n上限警報\r\n");

            Assert.Contains("X-Stand-In-Auth: " + method + " " + pc.SmtpUserName, m.Head);
            Assert.Equal("「受信器1」からの警報", m.Subject);
            Assert.Equal("2026/01/01 00:00:00 送信\r\n上限警報\r\n\r\n", m.Body);
        }

        [Fact]
        public void DataLossMail_PopBeforeSmtp()
        {
            // SMTP 認証オフ: 先に POP3 でログインし、その後で同じ SMTP 接続で送る
            PCData pc = Pc("SMTP_POP_PORT");
            pc.SmtpEnable = false;
            Mail m = SendAndRead(pc, new[] { "loss@example.com" }, "「受信器1」からの警報", "データ欠損警報が発生しました。");

            Assert.Contains("X-Stand-In-Auth: pop-before-smtp", m.Head);
            Assert.Equal("データ欠損警報が発生しました。\r\n", m.Body);
        }

        [Theory]
        [InlineData(1, "SMTPS_PORT")]
        [InlineData(2, "SMTP_PORT")]
        public void Mail_OverSslOrStartTls(int ssltsl, string portKey)
        {
            PCData pc = Pc(portKey);
            pc.SSLTSL = ssltsl;
            Mail m = SendAndRead(pc, new[] { "tls@example.com" }, "TLS", "暗号化");

            Assert.Contains("X-Stand-In-Auth: LOGIN", m.Head);
        }

        [Fact]
        public void WrongPassword_GivesTheErrorAndSendsNothing()
        {
            string[] before = Files();

            // SMTP 認証: サーバーの 535 応答が接続失敗の文言の後に返る (3 方式とも)
            foreach (bool[] flags in new[] { new[] { true, true, true }, new[] { false, true, true }, new[] { false, false, true } })
            {
                PCData pc = Pc("SMTP_PORT");
                pc.SmtpPassward = "wrong";
                pc.IsSmtpAuthLogin = flags[0];
                pc.IsSmtpAuthPlain = flags[1];
                pc.IsSmtpAuthCramMd5 = flags[2];
                string msg = SendMailData(pc, pc.FromAddress, new[] { "x@example.com" }, "件名", "本文");
                Assert.StartsWith("SMTPサーバへの接続に失敗しました。\r\n\r\n535 ", msg);
            }

            // POP before SMTP: POP のパスワード違い
            PCData pop = Pc("SMTP_POP_PORT");
            pop.SmtpEnable = false;
            pop.PopPassword = "wrong";
            string popmsg = SendMailData(pop, pop.FromAddress, new[] { "x@example.com" }, "件名", "本文");
            Assert.StartsWith("SMTPサーバへの接続に失敗しました。\r\n\r\nPOPサーバーのユーザ名またはパスワードが違います。\r\n-ERR", popmsg);

            Assert.Empty(Files().Except(before));
        }

        [Fact]
        public void Sntp_ReadsTheServerTime_AndFailsWhenNoServerAnswers()
        {
            // 時計同期: chrony (このマシンの時計を配る) から読む
            clsSntpClient sntp = new clsSntpClient(m_f.Settings["SNTP_SERVER"]);
            DateTime dt = new DateTime();
            Assert.True(sntp.GetCurrentTime(ref dt));
            Assert.Equal(DateTimeKind.Local, dt.Kind);
            Assert.InRange((dt - DateTime.Now).TotalSeconds, -2.0, 2.0);

            // 答えるサーバーが無いときは false (呼び出し側が PC の時計に切り替える)
            DateTime none = new DateTime(2000, 1, 1);
            sntp.Server = "127.0.0.2";
            Assert.False(sntp.GetCurrentTime(ref none));
            Assert.Equal(new DateTime(2000, 1, 1), none);
            sntp.Server = string.Empty;
            Assert.False(sntp.GetCurrentTime(ref none));
        }
    }
}
