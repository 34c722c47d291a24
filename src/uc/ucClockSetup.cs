/*
 * Shows a user control for choosing whether to synchronize the clock by SNTP; the constructor only
 * builds its designer-made controls.
 */
using System.Windows.Forms;

namespace AnalysisMD.uc
{
    /// <summary>
    /// 時刻同期（SNTP）する/しないの選択
    /// </summary>
    public partial class ucClockSetup : UserControl
    {
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public ucClockSetup()
        {
            InitializeComponent();
        }
    }
}
