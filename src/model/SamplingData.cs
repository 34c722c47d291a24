namespace AnalysisMD
{
    /// <summary>
    /// 収録間隔 (表示文字列と秒数)
    /// </summary>
    public class SamplingData
    {
        #region "メンバー変数"
        private string m_text = string.Empty;
        private int m_totalSec;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 表示文字列 ("10sec", "30min", "1hour" など)
        /// </summary>
        public string Text { get { return m_text; } set { m_text = value; } }
        /// <summary>
        /// 秒数
        /// </summary>
        public int TotalSec { get { return m_totalSec; } set { m_totalSec = value; } }
        #endregion

        /// <summary>
        /// 複製 (保持するクラスの Clone 用)
        /// </summary>
        internal SamplingData Clone()
        {
            return (SamplingData)this.MemberwiseClone();
        }
    }
}
