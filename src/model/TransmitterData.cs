/*
 * Holds one transmitter's identity, group, terminal and routing numbers, and alarm-watch schedule.
 * It also owns three sub-objects: a SamplingData, a TotalFlag and a CHData array. GetChs and
 * SetChs pass the array reference straight through. Clone starts from MemberwiseClone and then
 * swaps in copies of the channels, sampling and flags, so the copy can be edited without touching
 * the original.
 */
using System;

namespace AnalysisMD
{
    /// <summary>
    /// 送信器の情報・設定 (チャンネルは CH1, CH2 の2つ)
    /// </summary>
    public class TransmitterData
    {
        #region "メンバー変数"
        /// <summary>
        /// The empty-slot value 0x8003 has 0 in bits 16～23, so (ID &gt;&gt; 16) &amp; 0xFF yields
        /// model 0 for it.
        /// </summary>
        private int m_id;
        private string m_name = string.Empty;
        private string m_groupName = string.Empty;
        private string m_syuroku = string.Empty;
        private byte m_type;
        private byte m_version;
        private int m_chNum;
        /// <summary>
        /// GroupNo defaults to 1, the bottom of its documented 1～6 range, while TerminalNo stays 0
        /// until it is assigned.
        /// </summary>
        private int m_groupNo = 1;
        private int m_terminalNo;
        private int m_parentsRouteNo;
        private short m_polingOrder;
        private bool m_terminal;
        private bool m_keyLock;
        private bool m_outWarning;
        private bool m_terminalBlock;
        private bool m_watchAlways;
        private DateTime m_warninWatchTime1;
        private DateTime m_warninWatchTime2;
        /// <summary>
        /// The day values read as one bit per day, from Sunday 0x01 up to Saturday 0x40. For
        /// example, Monday plus Friday is 0x02 | 0x20 = 0x22, and all seven days together are 0x7F.
        /// </summary>
        private short m_warninWatchWeek;
        /// <summary>
        /// Sampling and TotalFlag start as new objects, so a fresh transmitter returns non-null for
        /// both unless a setter assigns null.
        /// </summary>
        private SamplingData m_sampling = new SamplingData();
        private TotalFlag m_totalFlag = new TotalFlag();
        private CHData[] m_chs = CHData.NewArray();
        #endregion

        #region "プロパティ"
        /// <summary>
        /// 送信器ID (ビット16～23 = 機種, 0x8003 = 空き)
        /// </summary>
        public int ID { get { return m_id; } set { m_id = value; } }
        public string Name { get { return m_name; } set { m_name = value; } }
        public string GroupName { get { return m_groupName; } set { m_groupName = value; } }
        /// <summary>
        /// 収録方法 ("ワンタイム収録" など)
        /// </summary>
        public string Syuroku { get { return m_syuroku; } set { m_syuroku = value; } }
        /// <summary>
        /// 機種
        /// </summary>
        public byte Type { get { return m_type; } set { m_type = value; } }
        public byte Version { get { return m_version; } set { m_version = value; } }
        /// <summary>
        /// 使用チャンネル数
        /// </summary>
        public int ChNum { get { return m_chNum; } set { m_chNum = value; } }
        /// <summary>
        /// グループ番号 (1～6)
        /// </summary>
        public int GroupNo { get { return m_groupNo; } set { m_groupNo = value; } }
        /// <summary>
        /// 端末番号 (1～, GlobalData.AllTerminal が振る)
        /// </summary>
        public int TerminalNo { get { return m_terminalNo; } set { m_terminalNo = value; } }
        public int ParentsRouteNo { get { return m_parentsRouteNo; } set { m_parentsRouteNo = value; } }
        public short PolingOrder { get { return m_polingOrder; } set { m_polingOrder = value; } }
        /// <summary>
        /// 中継器フラグ
        /// </summary>
        public bool Terminal { get { return m_terminal; } set { m_terminal = value; } }
        public bool KeyLock { get { return m_keyLock; } set { m_keyLock = value; } }
        public bool OutWarning { get { return m_outWarning; } set { m_outWarning = value; } }
        public bool TerminalBlock { get { return m_terminalBlock; } set { m_terminalBlock = value; } }
        public bool WatchAlways { get { return m_watchAlways; } set { m_watchAlways = value; } }
        public DateTime WarninWatchTime1 { get { return m_warninWatchTime1; } set { m_warninWatchTime1 = value; } }
        public DateTime WarninWatchTime2 { get { return m_warninWatchTime2; } set { m_warninWatchTime2 = value; } }
        /// <summary>
        /// 監視する曜日 (日=1 … 土=0x40)
        /// </summary>
        public short WarninWatchWeek { get { return m_warninWatchWeek; } set { m_warninWatchWeek = value; } }
        public SamplingData Sampling { get { return m_sampling; } set { m_sampling = value; } }
        /// <summary>
        /// 送信器ごとのフラグ
        /// </summary>
        public TotalFlag TotalFlag { get { return m_totalFlag; } set { m_totalFlag = value; } }
        #endregion

        #region "チャンネル"
        /// <summary>
        /// チャンネル配列 (この送信器が持つ配列そのもの)
        /// </summary>
        public CHData[] GetChs()
        {
            // This returns the live array, not a copy, so replacing chs[0] or editing its CHData
            // changes this transmitter directly.
            return m_chs;
        }

        public void SetChs(CHData[] chs)
        {
            // The caller's array itself is stored, not a copy. Later edits through either
            // reference affect this transmitter, and Clone copies whatever array is current.
            m_chs = chs;
        }
        #endregion

        /// <summary>
        /// 複製 (チャンネル・収録間隔・フラグも独立したコピー)
        /// </summary>
        public TransmitterData Clone()
        {
            TransmitterData td = (TransmitterData)this.MemberwiseClone();
            // The channel array is replaced unconditionally through CHData.CloneArray. Sampling
            // and flags are copied only when non-null; a null field stays null in the copy through
            // MemberwiseClone.
            td.m_chs = CHData.CloneArray(m_chs);
            if (m_sampling != null) { td.m_sampling = m_sampling.Clone(); }
            if (m_totalFlag != null) { td.m_totalFlag = m_totalFlag.Clone(); }
            return td;
        }
    }
}
