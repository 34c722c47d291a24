using AnalysisMD;
using Xunit;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// 送信器設定・PC設定の画面が頼る入力コントロールの決まり:
    /// 空欄（警報無効）は空欄のまま、値は桁数に整えて範囲に収める、チェックで入力欄を切り替える
    /// </summary>
    public class ControlsTests
    {
        private static NumTextBox Box(double min, double max, int decimals, string text)
        {
            NumTextBox box = new NumTextBox();
            box.pMinNum = min;
            box.pMaxNum = max;
            box.pDecimalLength = decimals;
            box.Text = text;
            return box;
        }

        [Fact]
        public void NumTextBox_FormatsClampsAndKeepsEmpty()
        {
            // 警報値は桁数に整え、範囲外は範囲の端にする
            NumTextBox hihi = Box(-10, 50, 1, "35.5");
            hihi.FormatPrepares();
            Assert.Equal("35.5", hihi.Text);
            hihi.Text = "80";
            hihi.FormatPrepares();
            Assert.Equal("80.0", hihi.Text);     // FormatPrepares は範囲に収めない
            hihi.FormatMaxMin();
            Assert.Equal("50.0", hihi.Text);
            Assert.Equal(50.0, hihi.dValue);

            NumTextBox scaled = Box(-30, 30, 3, "-3");
            scaled.FormatMaxMin();
            Assert.Equal("-3.000", scaled.Text);

            // 変化率の下限 0.2 より小さい値は 0.2 になる
            NumTextBox rate = Box(0.2, 20, 1, "0");
            rate.FormatMaxMin();
            Assert.Equal("0.2", rate.Text);

            // 無効な警報は空欄のまま（保存時に 32771 の印になる）
            NumTextBox off = Box(-10, 50, 1, "");
            off.FormatPrepares();
            off.FormatMaxMin();
            Assert.Equal(string.Empty, off.Text);
            Assert.Equal(0.0, off.dValue);

            // ポート番号は整数のまま（Convert.ToInt32 で読まれる）
            NumTextBox port = Box(0, 65535, 0, "25");
            port.FormatMaxMin();
            Assert.Equal(25, System.Convert.ToInt32(port.Text));
        }

        [Fact]
        public void ucCH_CheckEnablesValueAndUncheckClearsIt()
        {
            using (ucCH ch = new ucCH())
            {
                ch.txtUpDev.pMinNum = 0.2;
                ch.txtUpDev.pMaxNum = 20;
                ch.txtUpDev.pDecimalLength = 1;

                // チェックすると入力でき、空なら範囲内の値が入る（保存時に数値として読める）
                ch.chkUpDev.Checked = true;
                Assert.True(ch.txtUpDev.Enabled);
                Assert.Equal("0.2", ch.txtUpDev.Text);

                // 外すと値を消して入力不可
                ch.chkUpDev.Checked = false;
                Assert.False(ch.txtUpDev.Enabled);
                Assert.Equal(string.Empty, ch.txtUpDev.Text);

                // 積算警報は 下限/上限 と基準値もまとめて切り替える
                ch.chkAddition.Checked = true;
                Assert.True(ch.cmbAddition.Enabled && ch.txtAddition.Enabled && ch.txtAdditiondf.Enabled);
                ch.chkAddition.Checked = false;
                Assert.Equal(string.Empty, ch.txtAdditiondf.Text);

                // 一度も設定しない欄も保存で読める値を持つ
                Assert.Equal("---", ch.txtPulseValue.Text);
                System.Convert.ToSingle(ch.txtOffset.Text);

                // 回数は Text で設定して Value で読まれる（最大値で止まる）
                ch.numWarningNum.Text = "3";
                Assert.Equal(3M, ch.numWarningNum.Value);
                ch.numWarningNum.Text = "15";
                Assert.Equal(10M, ch.numWarningNum.Value);
            }
        }
    }
}
