/*
 * Holds one transmitter's battery level, radio strength as raw and display values, AC power flag,
 * recording state and three warning texts as plain get/set properties over private fields, and can
 * make a copy of itself through Clone.
 */
namespace AnalysisMD
{
    /// <summary>
    /// 経路上の送信器の機器情報 (電波・電池・警報状態)
    /// </summary>
    public class TransmitterInfo
    {
        #region "メンバー変数"
        private int m_battery;
        private int m_denpa;
        private int m_dispDenpa;
        private bool m_isACConn;
        private short m_recording;
        /// <summary>
        /// The three warning strings start out empty rather than null, so callers can compare or
        /// join them without a null check until someone assigns null.
        /// </summary>
        private string m_warningAbnormal = string.Empty;
        private string m_warningTypeCH1 = string.Empty;
        private string m_warningTypeCH2 = string.Empty;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 電池残量
        /// </summary>
        public int Battery { get { return m_battery; } set { m_battery = value; } }
        /// <summary>
        /// 電波強度
        /// </summary>
        public int Denpa { get { return m_denpa; } set { m_denpa = value; } }
        /// <summary>
        /// 表示用電波強度
        /// </summary>
        public int DispDenpa { get { return m_dispDenpa; } set { m_dispDenpa = value; } }
        /// <summary>
        /// AC電源接続
        /// </summary>
        public bool IsACConn { get { return m_isACConn; } set { m_isACConn = value; } }
        /// <summary>
        /// 収録状態
        /// </summary>
        public short Recording { get { return m_recording; } set { m_recording = value; } }
        public string WarningAbnormal { get { return m_warningAbnormal; } set { m_warningAbnormal = value; } }
        public string WarningTypeCH1 { get { return m_warningTypeCH1; } set { m_warningTypeCH1 = value; } }
        public string WarningTypeCH2 { get { return m_warningTypeCH2; } set { m_warningTypeCH2 = value; } }
        #endregion

        /// <summary>
        /// 複製
        /// </summary>
        public TransmitterInfo Clone()
        {
            // MemberwiseClone makes a shallow copy; every field is a value type or an immutable
            // string, so the copy shares no mutable state with the original.
            return (TransmitterInfo)this.MemberwiseClone();
        }
    }
}
