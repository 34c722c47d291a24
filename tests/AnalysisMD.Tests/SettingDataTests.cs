/*
 * Tests for reading and writing the encrypted settings file and the summary file. They cover
 * folder creation, a full round trip of PC, auto-log-time and group settings, and the fall-back to
 * the setup wizard when values cannot be decrypted. They also cover appending summary messages.
 * The shared collection name keeps these tests from running in parallel with other test classes in
 * that collection.
 */
using System;
using System.IO;
using AnalysisMD;
using Xunit;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// アプリケーションの設定ファイル (MD.enc) の読み書き。SettingData が使うフォルダは
    /// PCData.DEFAULT_SETTINGPATH (プログラムのフォルダの下の Vendor) なので、テストでは
    /// テストの出力フォルダの下になる。各テストは使うファイルを消してから始める。
    /// </summary>
    [Collection("SettingsFolder")]
    public class SettingDataTests
    {
        /// <summary>
        /// The paths are computed once. The folder test deletes Root, and Clean recreates it for
        /// the later tests.
        /// </summary>
        private static readonly string Root = new PCData().DEFAULT_SETTINGPATH;
        private static readonly string AppFile = Path.Combine(Root, "MD.enc");

        private static void Clean(string file)
        {
            Directory.CreateDirectory(Root);
            if (File.Exists(file)) { File.Delete(file); }
        }

        [Fact]
        public void FolderCheck_CreatesSettingsFolders()
        {
            PCData pc = new PCData();
            // Removing the whole folder first lets the test see FolderCheck create it.
            if (Directory.Exists(Root)) { Directory.Delete(Root, true); }

            SettingData setting = new SettingData();
            // IsDirectoryCheck is false on a new instance before FolderCheck runs.
            Assert.False(setting.IsDirectoryCheck);
            setting.FolderCheck();
            Assert.True(Directory.Exists(Root));
            setting.CreateFolder();
            Assert.True(Directory.Exists(pc.DEFAULT_SAVEPATH));
            Assert.True(Path.IsPathRooted(pc.DEFAULT_SETTINGPATH));
        }

        [Fact]
        public void ApplicationSettings_WrittenEncryptedAndReadBack()
        {
            Clean(AppFile);
            SettingData setting = new SettingData();

            PCData pc = new PCData();
            pc.IsWizard = false;
            pc.Interface = "USB";
            pc.AutoPort = true;
            pc.SerialPort = "/dev/ttyS9";
            pc.BaudRate = 115200;
            pc.IsWarningMail = true;
            pc.MailInterval = 2;
            pc.DataLoss = 3;
            pc.LogCycle = "1日";
            pc.LogDay = 5;
            // Only the time of day is compared later, so the date part does not matter.
            pc.LogTime = DateTime.Today.AddHours(7).AddMinutes(30);
            pc.ClockSync = true;
            pc.SmtpServer = "127.0.0.1";
            pc.SmtpPort = 2525;
            pc.SmtpUserName = "警報";
            pc.PopPort = 1110;
            pc.FromAddress = "md8@example.com";
            pc.CsvAutoPath = "/tmp/csv";
            pc.IsCSVAuto = true;
            pc.CSVAutoSaveTime = new DateTime(2024, 1, 5, 9, 30, 0);
            pc.dtCSVEnd = new DateTime(2024, 1, 4, 0, 0, 0);
            pc.dtLogAutoTime = new DateTime(2024, 1, 6, 1, 2, 3);
            pc.Mails[0].SendAddress = "a@example.com";
            pc.Mails[0].IsGroup2 = true;
            pc.Mails[0].IsLossLogDataMail = true;
            pc.Mails[4].IsSendAddress = false;
            pc.Mails[4].SendAddress = "e@example.com";
            pc.ReceiverName.Add("16646144", "受信器1");
            pc.TransmitterName.Add("355", "冷蔵庫");
            // A transmitter with an empty name, used to check that such entries are dropped.
            pc.TransmitterName.Add("356", "");

            setting.WritePCData(pc);
            setting.WriteAutoLogTime(pc);

            GroupData gp = new GroupData();
            gp.GroupName1 = "一階";
            gp.GroupName6 = "倉庫";
            gp.GroupID.Add("355", "6");
            setting.WriteGroupData(gp);

            // ファイルには平文が無く、各値はコードの鍵定数で復号できる
            string text = File.ReadAllText(AppFile);
            Assert.DoesNotContain("example.com", text);
            Assert.DoesNotContain("冷蔵庫", text);
            clsCommonKey key = new clsCommonKey();
            Assert.Equal("127.0.0.1", key.DecryptString(new clsIni().Read("PC", "sts", AppFile), SettingData.DECRYPTPASSWARD));

            PCData r = new SettingData().ReadPCData();
            Assert.False(r.IsWizard);
            Assert.True(r.AutoPort);
            Assert.Equal("/dev/ttyS9", r.SerialPort);
            Assert.Equal(115200, r.BaudRate);
            Assert.True(r.IsWarningMail);
            Assert.Equal(2, r.MailInterval);
            Assert.Equal(3, r.DataLoss);
            Assert.Equal("1日", r.LogCycle);
            Assert.Equal(5, r.LogDay);
            Assert.Equal(pc.LogTime.TimeOfDay, r.LogTime.TimeOfDay);
            Assert.True(r.ClockSync);
            Assert.Equal(2525, r.SmtpPort);
            Assert.Equal("警報", r.SmtpUserName);
            Assert.Equal(1110, r.PopPort);
            Assert.True(r.IsCSVAuto);
            Assert.Equal(pc.CSVAutoSaveTime, r.CSVAutoSaveTime);
            Assert.Equal(pc.dtLogAutoTime, r.dtLogAutoTime);
            Assert.Equal("a@example.com", r.Mails[0].SendAddress);
            Assert.True(r.Mails[0].IsGroup2);
            // IsGroup1 was never set and reads back false.
            Assert.False(r.Mails[0].IsGroup1);
            Assert.True(r.Mails[0].IsLossLogDataMail);
            Assert.False(r.Mails[4].IsSendAddress);
            // Mails[1] was not touched and reads back with IsSendAddress true.
            Assert.True(r.Mails[1].IsSendAddress);
            Assert.Equal("受信器1", r.ReceiverName["16646144"]);
            Assert.Equal("冷蔵庫", r.TransmitterName["355"]);
            // 名称の無い送信器はファイルからも一覧からも消える
            Assert.Null(r.TransmitterName["356"]);
            // This checks pc, the instance passed to WritePCData, so the empty-named entry is
            // removed from the caller's dictionary as well.
            Assert.False(pc.TransmitterName.ContainsKey("356"));

            GroupData g = new SettingData().ReadGroupData();
            Assert.Equal("一階", g.GroupName1);
            Assert.Equal("倉庫", g.GroupName6);
            // An unset group name reads back as an empty string, not null.
            Assert.Equal("", g.GroupName3);
            Assert.Equal("6", g.GroupID["355"]);
        }

        [Fact]
        public void ReadPCData_MissingOrForeignFile_AsksForWizard()
        {
            Clean(AppFile);
            Assert.True(new SettingData().ReadPCData().IsWizard);

            // 別の鍵で書かれた値は読めない: 初回設定扱い
            File.WriteAllText(AppFile, "[PC]\r\nwz=" + new clsCommonKey().EncryptString("False", "other key") + "\r\n");
            Assert.True(new SettingData().ReadPCData().IsWizard);

            // 途中までしか無いファイル: 読めない値で初回設定に戻し、"wz" を書き直す
            SettingData setting = new SettingData();
            PCData pc = new PCData();
            pc.IsWizard = false;
            setting.WriteWizard(pc);
            // The file holds only the wizard value. ReadPCData meets unreadable values, returns
            // IsWizard true and rewrites wz, which the direct decrypt confirms as True.
            Assert.True(setting.ReadPCData().IsWizard);
            Assert.Equal("True", new clsCommonKey().DecryptString(new clsIni().Read("PC", "wz", AppFile), SettingData.DECRYPTPASSWARD));
        }

        [Fact]
        public void SummaryMessage_AppendedToSummaryFile()
        {
            SettingData setting = new SettingData();
            string path = setting.p_summarypath;
            Directory.CreateDirectory(Root);
            if (File.Exists(path)) { File.Delete(path); }

            // Two separate instances each add a line, so messages are appended in call order
            // rather than overwriting each other.
            new SummaryData().MessageWrite("警報メールの送信に失敗しました");
            new SummaryData().MessageWrite("再送しました");

            SummaryData[] lines = setting.ReadSummaryData();
            Assert.Equal(2, lines.Length);
            Assert.Equal("警報メールの送信に失敗しました", lines[0].Contents);
            Assert.Equal("再送しました", lines[1].Contents);
            // The timestamp is the write time; five minutes allows for a slow run.
            Assert.True((DateTime.Now - lines[1].Date).TotalMinutes < 5);
        }
    }
}
