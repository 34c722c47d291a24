/*
 * Holds one receiver's ID, name, clock, version, trigger count, key lock, alarm-contact output
 * logic and action, monitoring cycle, two point values and login credentials. Each is a plain
 * field behind a read/write property. Clone returns a member-wise copy.
 */
using System;

namespace AnalysisMD
{
    /// <summary>
    /// 受信器の情報・設定
    /// </summary>
    public class ReceiverData
    {
        #region "メンバー変数"
        /// <summary>
        /// The model byte is not split out here, so callers must extract it from the full ID. It is
        /// read as (ID &gt;&gt; 16) &amp; 0xFF; for example, ID 0x00120005 gives 0x12.
        /// </summary>
        private int m_id;
        private string m_name = string.Empty;
        private DateTime m_clock;
        private int m_version;
        /// <summary>
        /// TriggerNum starts at 1, the lower end of its documented 1～5 range. The setter stores any
        /// int without checking it.
        /// </summary>
        private int m_triggerNum = 1;
        private bool m_keyLock;
        private bool m_polarity;
        private int m_monitor;
        private int m_pointAction;
        private int m_point1;
        private int m_point2;
        /// <summary>
        /// The credential strings start empty rather than null, so a fresh receiver can be compared
        /// or measured without a null check.
        /// </summary>
        private string m_userName = string.Empty;
        private string m_password = string.Empty;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 受信器ID (ビット16～23 = 機種)
        /// </summary>
        public int ID { get { return m_id; } set { m_id = value; } }
        public string Name { get { return m_name; } set { m_name = value; } }
        /// <summary>
        /// 受信器の時計
        /// </summary>
        public DateTime Clock { get { return m_clock; } set { m_clock = value; } }
        public int Version { get { return m_version; } set { m_version = value; } }
        /// <summary>
        /// トリガー回数 (1～5)
        /// </summary>
        public int TriggerNum { get { return m_triggerNum; } set { m_triggerNum = value; } }
        public bool KeyLock { get { return m_keyLock; } set { m_keyLock = value; } }
        /// <summary>
        /// 警報接点出力論理
        /// </summary>
        public bool Polarity { get { return m_polarity; } set { m_polarity = value; } }
        /// <summary>
        /// モニタリング周期
        /// </summary>
        public int Monitor { get { return m_monitor; } set { m_monitor = value; } }
        /// <summary>
        /// 警報接点動作
        /// </summary>
        public int PointAction { get { return m_pointAction; } set { m_pointAction = value; } }
        public int Point1 { get { return m_point1; } set { m_point1 = value; } }
        public int Point2 { get { return m_point2; } set { m_point2 = value; } }
        public string UserName { get { return m_userName; } set { m_userName = value; } }
        public string Password { get { return m_password; } set { m_password = value; } }
        #endregion

        /// <summary>
        /// 複製
        /// </summary>
        public ReceiverData Clone()
        {
            // A shallow copy is enough because every field is an int, bool, DateTime or immutable
            // string. No mutable object is shared between the original and the copy.
            return (ReceiverData)this.MemberwiseClone();
        }
    }
}
