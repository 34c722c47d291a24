/*
 * Drives the DB time-out dialog the way the viewer does: the form is shown modelessly, its
 * NumericUpDown controls are set by name through FormDriver, and OK is clicked. The test then
 * checks that the new read time-out reached the shared GlobalData and that a fresh SettingData
 * reads all five values back from the settings file.
 */
using System;
using System.IO;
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
            // Searches nested children too; Assert.Single fails the test when the name matches no
            // control or more than one, and the cast throws if the control is not a T.
            Control[] found = form.Controls.Find(name, true);
            Assert.Single(found);
            return (T)found[0];
        }

        /// <summary>条件が成り立つまでメッセージを処理する (Shown などは後から届く)</summary>
        public static void PumpUntil(Func<bool> condition, int timeoutMs = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            // The condition is checked before each pump, so an already-true condition returns at
            // once; on timeout the loop just ends without failing, leaving the caller's next
            // assertion to report it.
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }

    /// <summary>
    /// ビューワーのDBタイムアウト設定 (frmDBTimeOut, IsAppMode=false) は設定ファイルに保存し、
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
            // Deleting the file first keeps a previous run's values from satisfying the read-back
            // check.
            if (File.Exists(file)) { File.Delete(file); }

            GlobalData data = new GlobalData();
            using (frmDBTimeOut form = new frmDBTimeOut())
            {
                form.p_data = data;
                form.IsAppMode = false;
                form.Show();

                // 表示時は現在の値
                Assert.Equal(300m, FormDriver.Find<NumericUpDown>(form, "numLogRead").Value);

                // The five values differ from one another, so the ordered array comparison below
                // would catch two fields saved into each other's slots.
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
    }
}
