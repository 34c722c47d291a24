// 代用品（スタンドイン）：他社製コントロール BarSoft.Controls.ExControls.ExLabel（市販の WinForms ラベル）の代わり。
// frmWaitForm が使う ProgressNum、ProgressText、StartWatch(ミリ秒)、StopWatch() を持つ Label で、
// 処理はプロジェクトの AnalysisMD.ExLabel が行う。
namespace BarSoft.Controls.ExControls
{
    /// <summary>
    /// 処理中表示ラベル（外部コントロールの代替）
    /// </summary>
    public class ExLabel : AnalysisMD.ExLabel
    {
    }
}
