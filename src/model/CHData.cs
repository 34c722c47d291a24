/*
 * Holds one measurement channel. It keeps the channel's enable flag, unit and decimal places, the
 * recorded values with a matching list of per-value units, alarm and scaling settings, and a
 * GraphData for trend display. Every member is a plain field behind a get/set property, so nothing
 * is validated or kept in sync here. Clone gives a copy whose value lists and graph settings can
 * be edited without touching the source. CloneArray copies whole channel arrays, and NewArray
 * builds a fresh pair of channels.
 */
using System.Collections;

namespace AnalysisMD
{
    /// <summary>
    /// チャンネル1つ分の設定と収録データ
    /// </summary>
    public class CHData
    {
        #region "メンバー変数"
        private bool m_enabled;
        private string m_unit = string.Empty;
        private short m_decimal;
        /// <summary>
        /// Starts as an empty list. The setter accepts any list, including null, and Clone passes a
        /// null list through as null.
        /// </summary>
        private ArrayList m_data = new ArrayList();
        /// <summary>
        /// Meant to line up by position with Data, but nothing in this class keeps the two lists
        /// the same length.
        /// </summary>
        private ArrayList m_unitList = new ArrayList();

        //警報
        private bool m_hiChk;
        /// <summary>
        /// Each *Chk flag switches one alarm kind on, and the matching *Value field holds its
        /// level. Both are stored independently, so a threshold keeps its value while its flag is
        /// off.
        /// </summary>
        private bool m_hiHiChk;
        private bool m_lowChk;
        private bool m_lowLowChk;
        private bool m_upDevChk;
        private bool m_downDevChk;
        private bool m_additionHighChk;
        private bool m_additionLowChk;
        private bool m_lowerLimitZero;
        private float m_hiValue;
        private float m_hiHiValue;
        private float m_lowValue;
        private float m_lowLowValue;
        private float m_upDevValue;
        private float m_downDevValue;
        private float m_additionHighValue;
        private float m_additionLowValue;
        private float m_additionRefValue;
        private float m_additionValue;
        private float m_nearValue;
        private short m_upandDownNum;
        private short m_warningNum;
        private string m_warningType = string.Empty;
        private int m_warningMea;

        //スケーリング
        private float m_coefficientA;
        /// <summary>
        /// Scaling settings are stored as given; no member of this class applies them to the values
        /// in Data.
        /// </summary>
        private float m_coefficientB;
        private int m_coefficientADecimal;
        private int m_coefficientBDecimal;
        private float m_x1;
        private float m_x2;
        private float m_offset;
        private int m_preheat;
        private int m_pulseValue;
        private string m_pulseUnit = string.Empty;
        private string m_scalingUnit = string.Empty;

        //グラフ
        private int m_logDataNum;
        /// <summary>
        /// These counts are only stored; nothing here recomputes them from Data.
        /// </summary>
        private int m_logErrorNum;
        /// <summary>
        /// Each new channel creates its own GraphData, so two fresh channels never start out
        /// sharing graph settings.
        /// </summary>
        private GraphData m_graph = new GraphData();
        #endregion

        #region "プロパティ"
        public bool Enabled { get { return m_enabled; } set { m_enabled = value; } }
        public string Unit { get { return m_unit; } set { m_unit = value; } }
        /// <summary>
        /// 小数点以下の桁数
        /// </summary>
        public short Decimal { get { return m_decimal; } set { m_decimal = value; } }
        /// <summary>
        /// 収録値 (float と特殊コード int)
        /// </summary>
        public ArrayList Data { get { return m_data; } set { m_data = value; } }
        /// <summary>
        /// 収録値ごとの単位
        /// </summary>
        public ArrayList UnitList { get { return m_unitList; } set { m_unitList = value; } }

        public bool HiChk { get { return m_hiChk; } set { m_hiChk = value; } }
        public bool HiHiChk { get { return m_hiHiChk; } set { m_hiHiChk = value; } }
        public bool LowChk { get { return m_lowChk; } set { m_lowChk = value; } }
        public bool LowLowChk { get { return m_lowLowChk; } set { m_lowLowChk = value; } }
        public bool UpDevChk { get { return m_upDevChk; } set { m_upDevChk = value; } }
        public bool DownDevChk { get { return m_downDevChk; } set { m_downDevChk = value; } }
        public bool AdditionHighChk { get { return m_additionHighChk; } set { m_additionHighChk = value; } }
        public bool AdditionLowChk { get { return m_additionLowChk; } set { m_additionLowChk = value; } }
        public bool LowerLimitZero { get { return m_lowerLimitZero; } set { m_lowerLimitZero = value; } }
        public float HiValue { get { return m_hiValue; } set { m_hiValue = value; } }
        public float HiHiValue { get { return m_hiHiValue; } set { m_hiHiValue = value; } }
        public float LowValue { get { return m_lowValue; } set { m_lowValue = value; } }
        public float LowLowValue { get { return m_lowLowValue; } set { m_lowLowValue = value; } }
        public float UpDevValue { get { return m_upDevValue; } set { m_upDevValue = value; } }
        public float DownDevValue { get { return m_downDevValue; } set { m_downDevValue = value; } }
        public float AdditionHighValue { get { return m_additionHighValue; } set { m_additionHighValue = value; } }
        public float AdditionLowValue { get { return m_additionLowValue; } set { m_additionLowValue = value; } }
        public float AdditionRefValue { get { return m_additionRefValue; } set { m_additionRefValue = value; } }
        public float AdditionValue { get { return m_additionValue; } set { m_additionValue = value; } }
        public float NearValue { get { return m_nearValue; } set { m_nearValue = value; } }
        public short UpandDownNum { get { return m_upandDownNum; } set { m_upandDownNum = value; } }
        public short WarningNum { get { return m_warningNum; } set { m_warningNum = value; } }
        /// <summary>
        /// 警報内容 ("" = 警報なし)
        /// </summary>
        public string WarningType { get { return m_warningType; } set { m_warningType = value; } }
        /// <summary>
        /// 測定警報コード
        /// </summary>
        public int WarningMea { get { return m_warningMea; } set { m_warningMea = value; } }

        public float CoefficientA { get { return m_coefficientA; } set { m_coefficientA = value; } }
        public float CoefficientB { get { return m_coefficientB; } set { m_coefficientB = value; } }
        public int CoefficientADecimal { get { return m_coefficientADecimal; } set { m_coefficientADecimal = value; } }
        public int CoefficientBDecimal { get { return m_coefficientBDecimal; } set { m_coefficientBDecimal = value; } }
        public float x1 { get { return m_x1; } set { m_x1 = value; } }
        public float x2 { get { return m_x2; } set { m_x2 = value; } }
        public float Offset { get { return m_offset; } set { m_offset = value; } }
        public int Preheat { get { return m_preheat; } set { m_preheat = value; } }
        public int PulseValue { get { return m_pulseValue; } set { m_pulseValue = value; } }
        public string PulseUnit { get { return m_pulseUnit; } set { m_pulseUnit = value; } }
        public string ScalingUnit { get { return m_scalingUnit; } set { m_scalingUnit = value; } }

        public int LogDataNum { get { return m_logDataNum; } set { m_logDataNum = value; } }
        public int LogErrorNum { get { return m_logErrorNum; } set { m_logErrorNum = value; } }
        public GraphData Graph { get { return m_graph; } set { m_graph = value; } }
        #endregion

        /// <summary>
        /// 複製 (収録値・単位の一覧・グラフも独立したコピー)
        /// </summary>
        internal CHData Clone()
        {
            // MemberwiseClone copies every value field and string reference. The next three lines
            // replace the reference-type fields that would otherwise be shared, so adding a value
            // to the copy's Data leaves the source's Data count unchanged.
            CHData ch = (CHData)this.MemberwiseClone();
            // ArrayList.Clone makes a new list holding the same element references. Replacing,
            // adding or removing entries in the copy leaves the source list as it was.
            if (m_data != null) { ch.m_data = (ArrayList)m_data.Clone(); }
            if (m_unitList != null) { ch.m_unitList = (ArrayList)m_unitList.Clone(); }
            // GraphData.Clone copies its settings and signature lines but keeps the same series
            // and transmitter arrays. The copied channel's graph therefore still refers to the
            // source's point arrays.
            if (m_graph != null) { ch.m_graph = m_graph.Clone(); }
            return ch;
        }

        /// <summary>
        /// チャンネル配列の複製
        /// </summary>
        internal static CHData[] CloneArray(CHData[] chs)
        {
            // A null array yields null rather than an empty array, so callers can still tell the
            // two apart.
            if (chs == null) { return null; }
            CHData[] copy = new CHData[chs.Length];
            for (int i = 0; i < chs.Length; i++)
            {
                // Null slots stay null and the length is kept, so {ch, null} becomes {copy of ch,
                // null} and positions still match the source.
                copy[i] = (chs[i] != null) ? chs[i].Clone() : null;
            }
            return copy;
        }

        /// <summary>
        /// 新しいチャンネル配列 (CH1, CH2)
        /// </summary>
        internal static CHData[] NewArray()
        {
            // Both entries are fresh non-null channels, each with its own empty lists and
            // GraphData, so indexes 0 and 1 can be used without null checks.
            return new CHData[] { new CHData(), new CHData() };
        }
    }
}
