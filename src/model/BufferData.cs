/*
 * Groups the per-transmitter buffer classes as nested types; the outer class has no members of its
 * own. LogData, WarningData and MonitorData each wrap private fields in get/set properties and
 * return their channel array itself from GetChs. Each has a Clone that starts from MemberwiseClone
 * and then replaces arrays and SamplingData objects with copies, so a copy can be changed without
 * changing the source. LogData also builds its loss work table lazily and leaves it out of copies.
 * NearData declares nothing.
 */
using System;
using System.Collections;

namespace AnalysisMD
{
    /// <summary>
    /// 送信器ごとのバッファ (収録・警報・モニタリング・直近データ) の入れ物
    /// </summary>
    public class BufferData
    {
        #region "収録データ"
        /// <summary>
        /// 収集した収録データのバッファ
        /// </summary>
        public class LogData
        {
            /// <summary>
            /// 収集状態
            /// </summary>
            public enum LogStatusIndex
            {
                None,       //未収集
                Com,        //通信中
                Success,    //成功
                Deficit,    //欠損
                Failure     //失敗
            }

            #region "メンバー変数"
            private int m_id;
            private int m_receiverID;
            private int m_bufferNum;
            /// <summary>
            /// Stored as given. The over-100 rule in the property summary is not checked here, so
            /// readers must test the value.
            /// </summary>
            private int m_bufferUniqueID;
            private int m_chNum;
            private int m_dataNum;
            private int m_lossNum;
            private int m_lossStartNum;
            private int m_num;
            private int m_totalNum;
            private int m_retry;
            private DateTime m_startDate;
            private DateTime m_lastDate;
            private DateTime m_beforeDate;
            private DateTime m_lossStartDate;
            private DateTime m_lossEnddate;
            private bool m_is00Data;
            private bool m_isEnableDeficit;
            private bool m_isFirstData;
            private bool m_isLogIDMiss;
            /// <summary>
            /// This starts as an empty array rather than null, so a fresh instance can be read with
            /// Length without a null check; m_recordDate does the same.
            /// </summary>
            private bool[] m_isInsert = new bool[0];
            /// <summary>
            /// Each instance creates its own SamplingData objects, and Clone copies them, so two
            /// LogData objects never start out sharing one.
            /// </summary>
            private SamplingData m_sampling = new SamplingData();
            private SamplingData m_lastSampling = new SamplingData();
            /// <summary>
            /// This is an untyped ArrayList; the property summary says it holds DateTime values, so
            /// readers cast each item.
            /// </summary>
            private ArrayList m_logRecordDate = new ArrayList();
            private DateTime[] m_recordDate = new DateTime[0];
            /// <summary>
            /// It starts at None, and nothing in this class changes it; callers move it through
            /// LogStatus.
            /// </summary>
            private LogStatusIndex m_logStatus = LogStatusIndex.None;
            /// <summary>
            /// This stays null until LossTableSQL is first read, so an instance that never touches
            /// loss data creates no DataTable.
            /// </summary>
            private ds.dsLogData.収録データ_SQLServerDataTable m_lossTableSQL;
            /// <summary>
            /// GetChs returns this very array, so changes made through it are seen by this LogData.
            /// </summary>
            private CHData[] m_chs = CHData.NewArray();
            #endregion

            #region "プロパティ"
            public int ID { get { return m_id; } set { m_id = value; } }
            public int ReceiverID { get { return m_receiverID; } set { m_receiverID = value; } }
            public int BufferNum { get { return m_bufferNum; } set { m_bufferNum = value; } }
            /// <summary>
            /// バッファユニークID (100より大きい値は無効)
            /// </summary>
            public int BufferUniqueID { get { return m_bufferUniqueID; } set { m_bufferUniqueID = value; } }
            public int ChNum { get { return m_chNum; } set { m_chNum = value; } }
            public int DataNum { get { return m_dataNum; } set { m_dataNum = value; } }
            public int LossNum { get { return m_lossNum; } set { m_lossNum = value; } }
            public int LossStartNum { get { return m_lossStartNum; } set { m_lossStartNum = value; } }
            public int Num { get { return m_num; } set { m_num = value; } }
            public int TotalNum { get { return m_totalNum; } set { m_totalNum = value; } }
            public int Retry { get { return m_retry; } set { m_retry = value; } }
            public DateTime StartDate { get { return m_startDate; } set { m_startDate = value; } }
            public DateTime LastDate { get { return m_lastDate; } set { m_lastDate = value; } }
            public DateTime BeforeDate { get { return m_beforeDate; } set { m_beforeDate = value; } }
            public DateTime LossStartDate { get { return m_lossStartDate; } set { m_lossStartDate = value; } }
            public DateTime LossEnddate { get { return m_lossEnddate; } set { m_lossEnddate = value; } }
            public bool Is00Data { get { return m_is00Data; } set { m_is00Data = value; } }
            public bool IsEnableDeficit { get { return m_isEnableDeficit; } set { m_isEnableDeficit = value; } }
            public bool IsFirstData { get { return m_isFirstData; } set { m_isFirstData = value; } }
            public bool IsLogIDMiss { get { return m_isLogIDMiss; } set { m_isLogIDMiss = value; } }
            public bool[] IsInsert { get { return m_isInsert; } set { m_isInsert = value; } }
            public SamplingData Sampling { get { return m_sampling; } set { m_sampling = value; } }
            public SamplingData LastSampling { get { return m_lastSampling; } set { m_lastSampling = value; } }
            /// <summary>
            /// 収録日時 (DateTime の一覧)
            /// </summary>
            public ArrayList LogRecordDate { get { return m_logRecordDate; } set { m_logRecordDate = value; } }
            public DateTime[] RecordDate { get { return m_recordDate; } set { m_recordDate = value; } }
            public LogStatusIndex LogStatus { get { return m_logStatus; } set { m_logStatus = value; } }
            /// <summary>
            /// 欠損データの作業用テーブル (最初に使うときに作る)
            /// </summary>
            public ds.dsLogData.収録データ_SQLServerDataTable LossTableSQL
            {
                // The getter never returns null: even after null is set, the next read creates a
                // new empty table.
                get { if (m_lossTableSQL == null) { m_lossTableSQL = new ds.dsLogData.収録データ_SQLServerDataTable(); } return m_lossTableSQL; }
                set { m_lossTableSQL = value; }
            }
            #endregion

            #region "チャンネル"
            public CHData[] GetChs()
            {
                return m_chs;
            }

            public void SetChs(CHData[] chs)
            {
                // Only the reference is stored, so later changes to the caller's array show here
                // too.
                m_chs = chs;
            }
            #endregion

            /// <summary>
            /// 複製 (チャンネル・日時の一覧・収録間隔も独立したコピー、作業用テーブルは新しく作る)
            /// </summary>
            public object Clone()
            {
                // MemberwiseClone copies every value field (counts, dates, flags, status) and
                // every reference. The following lines swap each reference field for a copy of its
                // own.
                LogData log = (LogData)this.MemberwiseClone();
                log.m_chs = CHData.CloneArray(m_chs);
                // A null field stays null in the copy, because MemberwiseClone already copied the
                // null.
                if (m_isInsert != null) { log.m_isInsert = (bool[])m_isInsert.Clone(); }
                if (m_sampling != null) { log.m_sampling = m_sampling.Clone(); }
                if (m_lastSampling != null) { log.m_lastSampling = m_lastSampling.Clone(); }
                // ArrayList.Clone copies the list but not its items. With boxed DateTime items,
                // which are not changed in place, the two lists still end up independent.
                if (m_logRecordDate != null) { log.m_logRecordDate = (ArrayList)m_logRecordDate.Clone(); }
                if (m_recordDate != null) { log.m_recordDate = (DateTime[])m_recordDate.Clone(); }
                // The copy starts with no work table, so its first LossTableSQL read makes a new
                // empty one. Rows in the source's table are neither carried over nor shared.
                log.m_lossTableSQL = null;
                return log;
            }
        }
        #endregion

        #region "警報データ"
        /// <summary>
        /// 警報情報のバッファ
        /// </summary>
        public class WarningData
        {
            #region "メンバー変数"
            private int m_id;
            private int m_chNum;
            /// <summary>
            /// The strings start as string.Empty rather than null. frmWarning compares Message with
            /// string.Empty to decide between showing the text and 「無し」.
            /// </summary>
            private string m_name = string.Empty;
            private string m_message = string.Empty;
            private string m_syuroku = string.Empty;
            private string m_warningAbnormal = string.Empty;
            private int m_warningEqu;
            private byte m_version = 255;       //255 = 値なし
            private DateTime m_startDate;
            private DateTime m_endDate;
            /// <summary>
            /// This starts empty, not null, like the RecordDate arrays in the other buffers.
            /// </summary>
            private DateTime[] m_recordDate = new DateTime[0];
            private SamplingData m_sampling = new SamplingData();
            private CHData[] m_chs = CHData.NewArray();
            #endregion

            #region "プロパティ"
            public int ID { get { return m_id; } set { m_id = value; } }
            public int ChNum { get { return m_chNum; } set { m_chNum = value; } }
            public string Name { get { return m_name; } set { m_name = value; } }
            /// <summary>
            /// 警報メール本文
            /// </summary>
            public string Message { get { return m_message; } set { m_message = value; } }
            public string Syuroku { get { return m_syuroku; } set { m_syuroku = value; } }
            public string WarningAbnormal { get { return m_warningAbnormal; } set { m_warningAbnormal = value; } }
            /// <summary>
            /// 機器異常警報コード
            /// </summary>
            public int WarningEqu { get { return m_warningEqu; } set { m_warningEqu = value; } }
            public byte Version { get { return m_version; } set { m_version = value; } }
            public DateTime StartDate { get { return m_startDate; } set { m_startDate = value; } }
            public DateTime EndDate { get { return m_endDate; } set { m_endDate = value; } }
            public DateTime[] RecordDate { get { return m_recordDate; } set { m_recordDate = value; } }
            public SamplingData Sampling { get { return m_sampling; } set { m_sampling = value; } }
            #endregion

            public CHData[] GetChs()
            {
                // There is no SetChs here, so the channel data is changed only through the array
                // this returns.
                return m_chs;
            }

            /// <summary>
            /// 複製 (チャンネル・日時・収録間隔も独立したコピー)
            /// </summary>
            public object Clone()
            {
                // The strings are shared with the copy, which leaves the two objects unlinked
                // because strings are immutable. Only the channel array, dates and sampling need
                // their own copies.
                WarningData w = (WarningData)this.MemberwiseClone();
                w.m_chs = CHData.CloneArray(m_chs);
                if (m_recordDate != null) { w.m_recordDate = (DateTime[])m_recordDate.Clone(); }
                if (m_sampling != null) { w.m_sampling = m_sampling.Clone(); }
                return w;
            }
        }
        #endregion

        #region "モニタリングデータ"
        /// <summary>
        /// 常時監視 (モニタリング) のバッファ
        /// </summary>
        public class MonitorData
        {
            #region "メンバー変数"
            private int m_id;
            private int m_chNum;
            private DateTime m_startDate;
            private DateTime m_endDate;
            /// <summary>
            /// This starts empty, not null, and Clone copies it only when it is non-null.
            /// </summary>
            private DateTime[] m_recordDate = new DateTime[0];
            private SamplingData m_sampling = new SamplingData();
            private byte m_version = 255;       //255 = 値なし
            private CHData[] m_chs = CHData.NewArray();
            #endregion

            #region "プロパティ"
            public int ID { get { return m_id; } set { m_id = value; } }
            public int ChNum { get { return m_chNum; } set { m_chNum = value; } }
            public DateTime StartDate { get { return m_startDate; } set { m_startDate = value; } }
            public DateTime EndDate { get { return m_endDate; } set { m_endDate = value; } }
            public DateTime[] RecordDate { get { return m_recordDate; } set { m_recordDate = value; } }
            public SamplingData Sampling { get { return m_sampling; } set { m_sampling = value; } }
            public byte Version { get { return m_version; } set { m_version = value; } }
            #endregion

            public CHData[] GetChs()
            {
                return m_chs;
            }

            /// <summary>
            /// 複製 (チャンネル・日時・収録間隔も独立したコピー)
            /// </summary>
            public object Clone()
            {
                // This follows the WarningData.Clone pattern: Version and the other value fields
                // are copied by MemberwiseClone, and the arrays and sampling are replaced with
                // copies.
                MonitorData m = (MonitorData)this.MemberwiseClone();
                m.m_chs = CHData.CloneArray(m_chs);
                if (m_recordDate != null) { m.m_recordDate = (DateTime[])m_recordDate.Clone(); }
                if (m_sampling != null) { m.m_sampling = m_sampling.Clone(); }
                return m;
            }
        }
        #endregion

        #region "直近データ"
        /// <summary>
        /// 直近データのバッファ (通信クラスが受信データを入れる)
        /// </summary>
        public class NearData
        {
        }
        #endregion
    }
}
