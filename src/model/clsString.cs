using System.Text;

namespace AnalysisMD.lib
{
    /// <summary>
    /// 文字列の判定
    /// </summary>
    public class clsString
    {
        /// <summary>
        /// Shift JIS で表せない文字を含むか (含むとき true、呼び出し側は true を入力エラーとする)
        /// </summary>
        public bool IsShiftJis(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }
            Encoding sjis = Encoding.GetEncoding(932);
            return sjis.GetString(sjis.GetBytes(s)) != s;
        }
    }
}
