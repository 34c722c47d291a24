// Stand-in for a third-party control: BarSoft.Controls.ExControls.ExLabel (commercial WinForms
// label library, not available as a package). Written from its callers (frmWaitForm): a Label
// with ProgressNum, ProgressText, StartWatch(ms) and StopWatch(), the same surface as the
// project's own AnalysisMD.ExLabel, which does the work.
namespace BarSoft.Controls.ExControls
{
    /// <summary>
    /// 処理中表示ラベル（外部コントロールの代替）
    /// </summary>
    public class ExLabel : AnalysisMD.ExLabel
    {
    }
}
