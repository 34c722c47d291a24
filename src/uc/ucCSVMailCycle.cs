/*
 * Lets the user pick how list-screen data is mailed: every N hours, once a day at a chosen hour
 * and minute, or not at all. The constructor fills the combos, selects the first item of each and
 * syncs enabling, and each radio change then enables only the checked option's inputs. Cycle text
 * is saved on Enter and rewritten as "N時間" or restored on Leave.
 */
using System;
using System.Windows.Forms;

namespace AnalysisMD.uc
{
    /// <summary>
    /// 一覧画面データのメール送信周期（送信周期・1日・送信しない）の設定
    /// </summary>
    public partial class ucCSVMailCycle : UserControl
    {
        /// <summary>
        /// 選択できる送信周期（時間）
        /// </summary>
        private static readonly int[] MAILHOURS = new int[] { 1, 2, 3, 4, 6, 8, 12, 24 };

        /// <summary>
        /// 入力前の送信周期（数値でない入力を戻す）
        /// </summary>
        private string m_time;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public ucCSVMailCycle()
        {
            InitializeComponent();

            // 送信周期は「N時間」。保存した値が項目に無くても表示できるよう入力可能にしてある
            foreach (int hour in MAILHOURS)
            {
                cmbTime.Items.Add(hour.ToString() + "時間");
            }
            for (int i = 0; i < 24; i++)
            {
                // Hours "00" to "23" and, below, minutes "00" to "59", so each index equals its
                // value.
                cmbHour.Items.Add(i.ToString("00"));
            }
            for (int i = 0; i < 60; i++)
            {
                cmbMin.Items.Add(i.ToString("00"));
            }

            // 保存時に数値・時刻に変換するので空にしない
            cmbTime.SelectedIndex = 0;
            cmbHour.SelectedIndex = 0;
            cmbMin.SelectedIndex = 0;
            m_time = cmbTime.Text;

            // Needed because the designer checks rdoNone before wiring CheckedChanged, so no event
            // sets enabling at startup.
            CycleControlEnable();
        }

        private void rdo_CheckedChanged(object sender, EventArgs e)
        {
            CycleControlEnable();
        }

        /// <summary>
        /// 送信周期：周期、1日：時刻、送信しない：入力なし
        /// </summary>
        private void CycleControlEnable()
        {
            cmbTime.Enabled = rdoTime.Checked;
            cmbHour.Enabled = rdoDay.Checked;
            lblHour.Enabled = rdoDay.Checked;
            cmbMin.Enabled = rdoDay.Checked;
            lblMin.Enabled = rdoDay.Checked;
        }

        private void cmbTime_Enter(object sender, EventArgs e)
        {
            m_time = cmbTime.Text;
        }

        /// <summary>
        /// 入力された周期を「N時間」に整える（数値でなければ入力前に戻す）
        /// </summary>
        private void cmbTime_Leave(object sender, EventArgs e)
        {
            int hour;
            // The suffix is stripped before parsing, so "6" and " 6時間" both give "6時間"; "0", "-3"
            // or "abc" fail and restore m_time.
            if (int.TryParse(cmbTime.Text.Replace("時間", string.Empty).Trim(), out hour) && hour > 0)
            {
                cmbTime.Text = hour.ToString() + "時間";
            }
            else
            {
                cmbTime.Text = m_time;
            }
            // Saving the result makes the next failed entry fall back to the last accepted value.
            m_time = cmbTime.Text;
        }
    }
}
