/*
 * Lets the user pick a time of day with one drop-down of hours and one of minutes. Both lists are
 * filled with two-digit text on construction and start at 00. A change in either list goes through
 * OnSelected, which raises SelectedChanged only when both lists show a value and a handler is
 * attached.
 */
using System;
using System.Windows.Forms;

namespace AnalysisMD.uc
{
    public partial class ucTime : UserControl
    {
        /// <summary>時間変更時に発生するイベント ハンドラ デリゲート</summary>
        public delegate void SelectedEventHandler(object sender, EventArgs e);

        /// <summary>時間変更時に発生するイベント</summary>
        public event SelectedEventHandler SelectedChanged;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public ucTime()
        {
            InitializeComponent();

            // ToString("00") pads single digits, so 7 becomes "07". The items run from 00 to 23,
            // and each item's index equals its hour.
            for (int i = 0; i < 24; i++)
            {
                cmbHour.Items.Add(i.ToString("00"));
            }
            for (int i = 0; i < 60; i++)
            {
                cmbMin.Items.Add(i.ToString("00"));
            }

            // These assignments fire SelectedIndexChanged, but no handler can be attached to
            // SelectedChanged inside the constructor yet, so nothing is raised.
            cmbHour.SelectedIndex = 0;
            cmbMin.SelectedIndex = 0;
        }

        private void ucTime_Load(object sender, EventArgs e)
        {
        }

        private void cmbHour_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnSelected(e);
        }

        private void cmbMin_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnSelected(e);
        }

        private void cmbSec_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnSelected(e);
        }

        /// <summary>
        /// 選択時発生イベント
        /// </summary>
        protected void OnSelected(EventArgs e)
        {
            // Both texts are tested because either list may have no selection, and the null test
            // avoids invoking an event that has no subscribers.
            if (cmbHour.Text != string.Empty && cmbMin.Text != string.Empty &&
                SelectedChanged != null)
            {
                SelectedChanged(this, e);
            }
        }
    }
}
