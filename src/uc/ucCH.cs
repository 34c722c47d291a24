/*
 * Holds one channel's alarm thresholds, offset and pulse value. Each alarm checkbox handler passes
 * its checkbox and numeric box to WarningCheck. When checked, that method enables the box, puts
 * "0" in an empty one and calls FormatMaxMin; when unchecked, it clears and disables the box. The
 * addition alarm drives its combo and two boxes from one checkbox. Unit writes one string to every
 * unit label, and the pulse value box takes digits only and is tidied on leaving.
 */
using System;
using System.Windows.Forms;

namespace AnalysisMD
{
    /// <summary>
    /// 送信器設定の1チャネル分の警報・オフセット・パルス設定
    /// 警報のチェックを入れると値を入力でき（空なら範囲内の値を入れる）、外すと値を消す
    /// （空の値は「警報無効」として扱われる）
    /// </summary>
    public partial class ucCH : UserControl
    {
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public ucCH()
        {
            InitializeComponent();
            // Starts the addition combo on its first item so it never shows no selection; the
            // designer must give it at least one item.
            cmbAddition.SelectedIndex = 0;
        }

        /// <summary>
        /// チャネルの単位を表示する（警報値・オフセットの単位）
        /// </summary>
        /// <param name="unit">単位（"℃"、"%RH"、"V" 等）</param>
        public void Unit(string unit)
        {
            lblunit1.Text = unit;
            lblunit2.Text = unit;
            lblunit3.Text = unit;
            lblunit4.Text = unit;
            lblunit5.Text = unit;
            lblunit6.Text = unit;
            lblOffsetunit.Text = unit;
        }

        #region 警報のチェック
        private void chkHiHi_CheckedChanged(object sender, EventArgs e)
        {
            WarningCheck(chkHiHi, txtHiHi);
        }

        private void chkHi_CheckedChanged(object sender, EventArgs e)
        {
            WarningCheck(chkHi, txtHi);
        }

        private void chkLow_CheckedChanged(object sender, EventArgs e)
        {
            WarningCheck(chkLow, txtLow);
        }

        private void chkLowLow_CheckedChanged(object sender, EventArgs e)
        {
            WarningCheck(chkLowLow, txtLowLow);
        }

        private void chkUpDev_CheckedChanged(object sender, EventArgs e)
        {
            WarningCheck(chkUpDev, txtUpDev);
        }

        private void chkDownDev_CheckedChanged(object sender, EventArgs e)
        {
            WarningCheck(chkDownDev, txtDownDev);
        }

        /// <summary>
        /// 積算警報は 下限/上限・積算値・基準値 をまとめて切り替える
        /// </summary>
        private void chkAddition_CheckedChanged(object sender, EventArgs e)
        {
            // Both boxes follow the same checkbox, so they are enabled, or cleared and disabled,
            // together with the combo.
            cmbAddition.Enabled = chkAddition.Checked;
            WarningCheck(chkAddition, txtAddition);
            WarningCheck(chkAddition, txtAdditiondf);
        }

        /// <summary>
        /// チェックありなら入力可能にして、空なら 0 を範囲内に収めた値を入れる
        /// チェックなしなら値を消して入力不可にする
        /// </summary>
        private static void WarningCheck(CheckBox chk, NumTextBox txt)
        {
            if (chk.Checked)
            {
                txt.Enabled = true;
                // Trim makes whitespace count as empty, so "  " also becomes "0".
                if (txt.Text.Trim() == string.Empty)
                {
                    txt.Text = "0";
                }
                // Runs for a kept value as well as the new "0", so any existing entry goes through
                // FormatMaxMin again.
                txt.FormatMaxMin();
            }
            else
            {
                txt.Text = string.Empty;
                txt.Enabled = false;
            }
        }
        #endregion

        #region パルス値
        /// <summary>
        /// パルス値は数字だけ
        /// </summary>
        private void txtPulseValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as Backspace pass, so text can still arrive by paste; the
            // Leave handler deals with that.
            if (!char.IsControl(e.KeyChar) && (e.KeyChar < '0' || e.KeyChar > '9'))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 数値でないパルス値は「---」（設定なし）にする
        /// </summary>
        private void txtPulseValue_Leave(object sender, EventArgs e)
        {
            int value;
            // For example "007" becomes "7", while empty text, "1a" or a digit run beyond int
            // range such as "9999999999" becomes "---".
            if (!int.TryParse(txtPulseValue.Text.Trim(), out value))
            {
                txtPulseValue.Text = "---";
            }
            else
            {
                txtPulseValue.Text = value.ToString();
            }
        }
        #endregion
    }
}
