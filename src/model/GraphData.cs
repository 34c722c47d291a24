/*
 * Carries one trend graph's settings, where fields ending in 1 and 2 form parallel pairs. It also
 * holds the graph's points as LogValue objects, a TransmitterData array, and stored max, min,
 * average and sampling-interval figures. All values are plain stored fields, and the class
 * computes none of the statistics from the points. Get and Set pass the arrays by reference. Clone
 * copies the settings and signature lines but leaves the point and transmitter arrays shared with
 * the source.
 */
using System;

namespace AnalysisMD
{
    /// <summary>
    /// トレンドグラフの設定と、チャンネルごとのグラフ系列・統計
    /// </summary>
    public class GraphData
    {
        #region "グラフの1点"
        /// <summary>
        /// グラフの1点 (日時・値・単位)
        /// </summary>
        public class LogValue
        {
            private DateTime m_logDate;
            private double m_logData;
            private string m_unit = string.Empty;

            public DateTime LogDate { get { return m_logDate; } set { m_logDate = value; } }
            public double LogData { get { return m_logData; } set { m_logData = value; } }
            public string Unit { get { return m_unit; } set { m_unit = value; } }

            /// <summary>
            /// 複製
            /// </summary>
            public LogValue Clone()
            {
                // Every field is a DateTime, double or string, so a memberwise copy is fully
                // independent of the source point.
                return (LogValue)this.MemberwiseClone();
            }
        }
        #endregion

        #region "メンバー変数"
        //設定
        private bool m_autoRange1;
        private bool m_autoRange2;
        private bool m_isFirst;
        private bool m_isPlot;
        private bool m_isStandardLineStart1;
        private bool m_isStandardLineStart2;
        private int m_decimal1;
        private int m_decimal2;
        private int m_range;
        private double m_max1;
        private double m_max2;
        private double m_min1;
        private double m_min2;
        private double m_standardLineStart1_1;
        private double m_standardLineStart1_2;
        private double m_standardLineStart2_1;
        private double m_standardLineStart2_2;
        private DateTime m_startDate;
        private DateTime m_endDate;
        private string m_measurement1 = string.Empty;
        private string m_measurement2 = string.Empty;
        private string m_fileName = string.Empty;
        /// <summary>
        /// Starts as an empty array so reading Length works on a fresh graph. The setter may still
        /// replace it with null, which Clone then passes through unchanged.
        /// </summary>
        private string[] m_esignature = new string[0];

        //系列
        private double m_logMaxValue;
        /// <summary>
        /// Stored as given. SetLogData does not refresh these, so after it they keep their previous
        /// values until set directly.
        /// </summary>
        private double m_logMinValue;
        private double m_logAveValue;
        private TimeSpan m_logSamplingInterval;
        /// <summary>
        /// Defaults to an empty array, so a fresh graph reports zero points rather than null.
        /// </summary>
        private LogValue[] m_logData = new LogValue[0];
        private TransmitterData[] m_transmitters = new TransmitterData[0];
        #endregion

        #region "プロパティ"
        public bool AutoRange1 { get { return m_autoRange1; } set { m_autoRange1 = value; } }
        public bool AutoRange2 { get { return m_autoRange2; } set { m_autoRange2 = value; } }
        public bool IsFirst { get { return m_isFirst; } set { m_isFirst = value; } }
        public bool IsPlot { get { return m_isPlot; } set { m_isPlot = value; } }
        public bool IsStandardLineStart1 { get { return m_isStandardLineStart1; } set { m_isStandardLineStart1 = value; } }
        public bool IsStandardLineStart2 { get { return m_isStandardLineStart2; } set { m_isStandardLineStart2 = value; } }
        public int Decimal1 { get { return m_decimal1; } set { m_decimal1 = value; } }
        public int Decimal2 { get { return m_decimal2; } set { m_decimal2 = value; } }
        /// <summary>
        /// トレンドグラフ基本範囲
        /// </summary>
        public int Range { get { return m_range; } set { m_range = value; } }
        public double Max1 { get { return m_max1; } set { m_max1 = value; } }
        public double Max2 { get { return m_max2; } set { m_max2 = value; } }
        public double Min1 { get { return m_min1; } set { m_min1 = value; } }
        public double Min2 { get { return m_min2; } set { m_min2 = value; } }
        public double StandardLineStart1_1 { get { return m_standardLineStart1_1; } set { m_standardLineStart1_1 = value; } }
        public double StandardLineStart1_2 { get { return m_standardLineStart1_2; } set { m_standardLineStart1_2 = value; } }
        public double StandardLineStart2_1 { get { return m_standardLineStart2_1; } set { m_standardLineStart2_1 = value; } }
        public double StandardLineStart2_2 { get { return m_standardLineStart2_2; } set { m_standardLineStart2_2 = value; } }
        public DateTime StartDate { get { return m_startDate; } set { m_startDate = value; } }
        public DateTime EndDate { get { return m_endDate; } set { m_endDate = value; } }
        /// <summary>
        /// 測定種 ("設定無し" = なし)
        /// </summary>
        public string Measurement1 { get { return m_measurement1; } set { m_measurement1 = value; } }
        public string Measurement2 { get { return m_measurement2; } set { m_measurement2 = value; } }
        public string FileName { get { return m_fileName; } set { m_fileName = value; } }
        /// <summary>
        /// 電子署名 ("作成者,日付,名前" の行)
        /// </summary>
        public string[] Esignature { get { return m_esignature; } set { m_esignature = value; } }

        public double LogMaxValue { get { return m_logMaxValue; } set { m_logMaxValue = value; } }
        public double LogMinValue { get { return m_logMinValue; } set { m_logMinValue = value; } }
        public double LogAveValue { get { return m_logAveValue; } set { m_logAveValue = value; } }
        public TimeSpan LogSamplingInterval { get { return m_logSamplingInterval; } set { m_logSamplingInterval = value; } }
        #endregion

        #region "系列の取得・設定"
        public LogValue[] GetLogData()
        {
            // Returns the stored array itself, so changing an element changes it for every holder,
            // including clones made by Clone.
            return m_logData;
        }

        public void SetLogData(LogValue[] values)
        {
            // Stores the reference without copying or checking. Null is accepted and later
            // returned by GetLogData, and the caller's later edits to the array show up here.
            m_logData = values;
        }

        public TransmitterData[] GetTransmitterData()
        {
            return m_transmitters;
        }

        public void SetTransmitterData(TransmitterData[] transmitters)
        {
            // Keeps the caller's array itself, so null or later edits by the caller pass straight
            // through to GetTransmitterData.
            m_transmitters = transmitters;
        }
        #endregion

        /// <summary>
        /// 複製 (設定値をコピー、系列と送信器の配列は共有)
        /// </summary>
        public GraphData Clone()
        {
            // MemberwiseClone copies the flags, numbers, dates and strings, and only the signature
            // array is then renewed. Changing a line in the copy's Esignature leaves the source
            // untouched, whereas editing a LogValue element is seen by both.
            GraphData gd = (GraphData)this.MemberwiseClone();
            if (m_esignature != null) { gd.m_esignature = (string[])m_esignature.Clone(); }
            return gd;
        }
    }
}
