/*
 * Holds one alarm-mail recipient as plain fields behind read/write properties: an address, a send
 * switch, six group flags and a data-loss flag. Clone returns a member-wise copy of the instance.
 */
namespace AnalysisMD
{
    /// <summary>
    /// 警報メールの送信先 1件分
    /// </summary>
    public class MailSetting
    {
        #region "メンバー変数"
        private bool m_isSendAddress = true;        //送信する ("ena" キーの無い古い設定も送信する)
        private string m_sendAddress = string.Empty; //送信先アドレス
        /// <summary>
        /// The six group flags are independent bools that all start false. A new recipient belongs
        /// to no group until one is set.
        /// </summary>
        private bool m_isGroup1;
        private bool m_isGroup2;
        private bool m_isGroup3;
        private bool m_isGroup4;
        private bool m_isGroup5;
        private bool m_isGroup6;
        private bool m_isLossLogDataMail;           //データ欠損時に送信する
        #endregion

        #region "プロパティ"
        /// <summary>
        /// IsSendAddress starts true through the field initializer, so a new MailSetting is enabled
        /// even while SendAddress is still empty.
        /// </summary>
        public bool IsSendAddress { get { return m_isSendAddress; } set { m_isSendAddress = value; } }
        public string SendAddress { get { return m_sendAddress; } set { m_sendAddress = value; } }
        public bool IsGroup1 { get { return m_isGroup1; } set { m_isGroup1 = value; } }
        public bool IsGroup2 { get { return m_isGroup2; } set { m_isGroup2 = value; } }
        public bool IsGroup3 { get { return m_isGroup3; } set { m_isGroup3 = value; } }
        public bool IsGroup4 { get { return m_isGroup4; } set { m_isGroup4 = value; } }
        public bool IsGroup5 { get { return m_isGroup5; } set { m_isGroup5 = value; } }
        public bool IsGroup6 { get { return m_isGroup6; } set { m_isGroup6 = value; } }
        public bool IsLossLogDataMail { get { return m_isLossLogDataMail; } set { m_isLossLogDataMail = value; } }
        #endregion

        /// <summary>
        /// 複製 (値だけのクラスなので浅いコピーで独立する)
        /// </summary>
        public MailSetting Clone()
        {
            return (MailSetting)this.MemberwiseClone();
        }
    }
}
