/*
 * Holds one summary record: start time, name, original name, value, unit and contents.
 * MessageWrite stamps the record with the current local time and the given message, then hands the
 * whole object to a new SettingData's WriteSummaryData.
 */
using System;

namespace AnalysisMD
{
    /// <summary>
    /// サマリ情報 (MD_Summary.txt の1行)
    /// </summary>
    public class SummaryData
    {
        #region "メンバー変数"
        private DateTime m_date;
        private string m_name = string.Empty;
        private string m_chName = string.Empty;
        private string m_value = string.Empty;
        private string m_unit = string.Empty;
        private string m_contents = string.Empty;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 開始時刻
        /// </summary>
        public DateTime Date { get { return m_date; } set { m_date = value; } }
        /// <summary>
        /// 計測管理名称
        /// </summary>
        public string Name { get { return m_name; } set { m_name = value; } }
        /// <summary>
        /// 計測管理名称（元データ）
        /// </summary>
        public string CHName { get { return m_chName; } set { m_chName = value; } }
        /// <summary>
        /// 計測値
        /// </summary>
        public string Value { get { return m_value; } set { m_value = value; } }
        public string Unit { get { return m_unit; } set { m_unit = value; } }
        /// <summary>
        /// 内容
        /// </summary>
        public string Contents { get { return m_contents; } set { m_contents = value; } }
        #endregion

        /// <summary>
        /// メッセージを現在時刻でサマリファイルに追記する
        /// </summary>
        /// <param name="message">内容</param>
        public void MessageWrite(string message)
        {
            // Date and Contents are overwritten on this instance before writing, so the caller's
            // object keeps the new time and message afterwards. Name, CHName, Value and Unit are
            // written exactly as they already stand.
            this.Date = DateTime.Now;
            this.Contents = message;
            new SettingData().WriteSummaryData(this);
        }
    }
}
