using System;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    // 課題8（アプリケーションの起動）で実装する。ここは呼び出し側が使うメンバだけ。
    /// <summary>
    /// ログイン画面（標準品パスワード）
    /// </summary>
    public class frmLoginStandard : LoginBaseForm
    {
        public frmLoginStandard()
        {
        }
    }
}
