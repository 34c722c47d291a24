/*
 * Holds the security options as plain fields behind pass-through properties. These cover password
 * period, history, count and complexity; a timeout; user lock-out count and period; user history;
 * whether the user ID is shown; and four on/off flags with four matching string fields. Clone
 * returns a member-wise copy.
 */
namespace AnalysisMD
{
    /// <summary>
    /// セキュリティ設定 (パスワード・ユーザーロック・電子署名)
    /// </summary>
    public class Security
    {
        #region "メンバー変数"
        /// <summary>
        /// All eight int settings default to 0 and all five bool settings to false. No setter
        /// validates a range, so whatever value the caller assigns is kept.
        /// </summary>
        private int m_passPeriod;
        private int m_passHistory;
        private int m_timeOut;
        private int m_userLockNum;
        private int m_userLockPeriod;
        private int m_userHistory;
        private int m_passNum;
        private int m_passComplexity;
        private bool m_isUserIDView;
        private bool m_isHighLevel;
        private bool m_isMiddleLevel;
        private bool m_isLowLevel;
        private bool m_isAuthor;
        /// <summary>
        /// The four strings start empty rather than null, so a fresh Security object can be read or
        /// compared without a null check.
        /// </summary>
        private string m_highLevel = string.Empty;
        private string m_middleLevel = string.Empty;
        private string m_lowLevel = string.Empty;
        private string m_author = string.Empty;
        #endregion

        #region "プロパティ"
        public int PassPeriod { get { return m_passPeriod; } set { m_passPeriod = value; } }
        public int PassHistory { get { return m_passHistory; } set { m_passHistory = value; } }
        public int TimeOut { get { return m_timeOut; } set { m_timeOut = value; } }
        public int UserLockNum { get { return m_userLockNum; } set { m_userLockNum = value; } }
        public int UserLockPeriod { get { return m_userLockPeriod; } set { m_userLockPeriod = value; } }
        public int UserHistory { get { return m_userHistory; } set { m_userHistory = value; } }
        public int PassNum { get { return m_passNum; } set { m_passNum = value; } }
        public int PassComplexity { get { return m_passComplexity; } set { m_passComplexity = value; } }
        public bool IsUserIDView { get { return m_isUserIDView; } set { m_isUserIDView = value; } }
        public bool IsHighLevel { get { return m_isHighLevel; } set { m_isHighLevel = value; } }
        public bool IsMiddleLevel { get { return m_isMiddleLevel; } set { m_isMiddleLevel = value; } }
        public bool IsLowLevel { get { return m_isLowLevel; } set { m_isLowLevel = value; } }
        public bool IsAuthor { get { return m_isAuthor; } set { m_isAuthor = value; } }
        public string HighLevel { get { return m_highLevel; } set { m_highLevel = value; } }
        public string MiddleLevel { get { return m_middleLevel; } set { m_middleLevel = value; } }
        public string LowLevel { get { return m_lowLevel; } set { m_lowLevel = value; } }
        public string Author { get { return m_author; } set { m_author = value; } }
        #endregion

        /// <summary>
        /// 複製
        /// </summary>
        public Security Clone()
        {
            // MemberwiseClone yields an independent copy here because each of the seventeen fields
            // is a value type or an immutable string.
            return (Security)this.MemberwiseClone();
        }
    }
}
