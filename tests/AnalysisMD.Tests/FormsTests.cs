using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AnalysisMD;
using Xunit;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// 画面の操作は、ビューワーと同じ呼び方で画面を表示し、ボタンを押して確かめる。
    /// </summary>
    internal static class FormDriver
    {
        /// <summary>名前で子コントロールを探す</summary>
        public static T Find<T>(Form form, string name) where T : Control
        {
            Control[] found = form.Controls.Find(name, true);
            Assert.Single(found);
            return (T)found[0];
        }

        /// <summary>条件が成り立つまでメッセージを処理する (Shown などは後から届く)</summary>
        public static void PumpUntil(Func<bool> condition, int timeoutMs = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }

    /// <summary>
    /// V0: 起動時のサーバー検索 (frmSQLServerSearch は LogDataDb.InstanceSearch でインスタンスを並べる)
    /// </summary>
    [Collection("MD8 database")]
    public class SQLServerSearchFormTests
    {
        [Fact]
        public void ListsTheInstancesAndReturnsTheChosenOne()
        {
            using (new Md8TestEnv(createDatabase: false))
            using (frmSQLServerSearch form = new frmSQLServerSearch())
            {
                string instance = Environment.MachineName + @"\MD8DATA";
                ListBox list = FormDriver.Find<ListBox>(form, "lstInstance");
                Button ok = FormDriver.Find<Button>(form, "btnOk");

                // Program.Main と同じく前回の値なしで開く。検索は表示した時に行う
                form.Show();
                FormDriver.PumpUntil(() => list.Items.Count > 0);

                Assert.Contains(instance, list.Items.Cast<object>().Select(o => o.ToString()));
                Assert.Equal(instance, list.SelectedItem);
                Assert.True(ok.Enabled);

                ok.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(instance, form.pInstanceName);
            }
        }

        [Fact]
        public void NoInstance_ListIsEmptyAndOkStaysDisabled()
        {
            using (Md8TestEnv env = new Md8TestEnv(createDatabase: false))
            {
                Directory.Delete(Path.Combine(env.SqlRoot, "MD8DATA"));
                using (frmSQLServerSearch form = new frmSQLServerSearch())
                {
                    Label status = FormDriver.Find<Label>(form, "lblStatus");
                    form.Show();
                    FormDriver.PumpUntil(() => status.Text == "サーバーが見つかりませんでした");

                    Assert.Equal("サーバーが見つかりませんでした", status.Text);
                    Assert.Empty(FormDriver.Find<ListBox>(form, "lstInstance").Items);
                    Assert.False(FormDriver.Find<Button>(form, "btnOk").Enabled);
                }
            }
        }
    }

    /// <summary>
    /// V8: ビューワーのDBタイムアウト設定 (frmDBTimeOut, IsAppMode=false) は設定ファイルに保存し、
    /// 次の起動で SettingData.ReadDBTimeOut が読み戻す
    /// </summary>
    [Collection("SettingsFolder")]
    public class DBTimeOutFormTests
    {
        [Fact]
        public void ViewerMode_SavesToTheSettingsFileAndToTheSharedData()
        {
            string file = Path.Combine(new PCData().DEFAULT_SETTINGPATH, "MD8Viwer.enc");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            if (File.Exists(file)) { File.Delete(file); }

            GlobalData data = new GlobalData();
            using (frmDBTimeOut form = new frmDBTimeOut())
            {
                form.p_data = data;
                form.IsAppMode = false;
                form.Show();

                // 表示時は現在の値
                Assert.Equal(300m, FormDriver.Find<NumericUpDown>(form, "numLogRead").Value);

                FormDriver.Find<NumericUpDown>(form, "numSetting").Value = 45;
                FormDriver.Find<NumericUpDown>(form, "numLogRead").Value = 600;
                FormDriver.Find<NumericUpDown>(form, "numLogWrite").Value = 1200;
                FormDriver.Find<NumericUpDown>(form, "numLogExtraction").Value = 60;
                FormDriver.Find<NumericUpDown>(form, "numSummary").Value = 90;
                FormDriver.Find<Button>(form, "btnOk").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            Assert.Equal(600, data.PC.DBTimeOut.ndbLogReadTimeOut);
            DBTimeOut read = new SettingData().ReadDBTimeOut();
            Assert.Equal(new[] { 45, 600, 1200, 60, 90 },
                new[] { read.ndbSettingTimeOut, read.ndbLogReadTimeOut, read.ndbLogWriteTimeOut, read.ndbLogExtractionTimeOut, read.ndbSummaryTimeOut });
        }

        [Fact]
        public void Cancel_KeepsTheSettingsFileAndTheSharedData()
        {
            string file = Path.Combine(new PCData().DEFAULT_SETTINGPATH, "MD8Viwer.enc");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            if (File.Exists(file)) { File.Delete(file); }

            GlobalData data = new GlobalData();
            DBTimeOut before = data.PC.DBTimeOut;
            using (frmDBTimeOut form = new frmDBTimeOut())
            {
                form.p_data = data;
                form.IsAppMode = false;
                form.Show();
                FormDriver.Find<NumericUpDown>(form, "numLogRead").Value = 600;
                FormDriver.Find<Button>(form, "btnCancel").PerformClick();
            }

            Assert.Same(before, data.PC.DBTimeOut);
            Assert.Equal(300, data.PC.DBTimeOut.ndbLogReadTimeOut);
            Assert.False(File.Exists(file));
        }
    }
}
