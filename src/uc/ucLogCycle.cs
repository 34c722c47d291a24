/*
 * Builds the collection-cycle settings panel: the constructor fills the day, hour and minute boxes
 * with two-digit strings, selects the first item of each, then sets which boxes are enabled from
 * the cycle radio buttons. rdo_CheckedChanged reruns that same enabling step, so only the monthly
 * cycle enables the day box, and the daily or monthly cycle enables hour and minute.
 */
using System;
using System.Windows.Forms;

namespace AnalysisMD.uc
{
    /// <summary>
    /// 収録データ収集周期（3時間・1日・1ヶ月・収集なし）と収集する日・時刻の設定
    /// </summary>
    public partial class ucLogCycle : UserControl
    {
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public ucLogCycle()
        {
            InitializeComponent();

            // 項目は2桁の文字列（"01"～"31"、"00"～"23"、"00"～"59"）
            for (int i = 1; i <= 31; i++)
            {
                cmbDay.Items.Add(i.ToString("00"));
            }
            for (int i = 0; i < 24; i++)
            {
                cmbHour.Items.Add(i.ToString("00"));
            }
            for (int i = 0; i < 60; i++)
            {
                cmbMin.Items.Add(i.ToString("00"));
            }

            // 保存時に数値・時刻に変換するので空にしない
            cmbDay.SelectedIndex = 0;
            cmbHour.SelectedIndex = 0;
            cmbMin.SelectedIndex = 0;

            // Run once here so the enabled state matches whichever radio button the designer
            // leaves checked; if none is checked, all three boxes start disabled.
            CycleControlEnable();
        }

        private void rdo_CheckedChanged(object sender, EventArgs e)
        {
            CycleControlEnable();
        }

        /// <summary>
        /// 周期に応じて入力できる項目を切り替える
        /// 1日：時刻、1ヶ月：日と時刻、3時間（0時から3時間毎）と収集なし：入力なし
        /// </summary>
        private void CycleControlEnable()
        {
            bool day = rdoMonth.Checked;
            // Example: with the daily button checked, day is false and time is true, so only hour
            // and minute can be chosen.
            bool time = rdoDay.Checked || rdoMonth.Checked;

            cmbDay.Enabled = day;
            lblDay.Enabled = day;
            cmbHour.Enabled = time;
            lblHour.Enabled = time;
            cmbMin.Enabled = time;
            lblMin.Enabled = time;
        }
    }
}
