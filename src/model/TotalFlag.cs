/*
 * Holds counters and on/off flags for terminals, log-data loss, equipment state, warnings, manual,
 * setting and log collection, triggers and monitoring. All are pass-through properties with no
 * logic of their own. TransmitterData owns one instance per transmitter and clones it along with
 * itself. Because every field is an int or a bool, Clone gives a fully independent copy.
 */
namespace AnalysisMD
{
    /// <summary>
    /// 受信器から読んだフラグと処理状態 (全体用と送信器ごと)
    /// </summary>
    public class TotalFlag
    {
        #region "メンバー変数"
        /// <summary>
        /// Every counter except TerminalStatus starts at 0, and every bool starts false. A fresh
        /// object therefore shows nothing counted and no condition raised.
        /// </summary>
        private int m_terminalCount;
        private int m_noTerminalCount;
        /// <summary>
        /// Because 255 rather than 0 marks "no state", a new TotalFlag reports no state until
        /// TerminalStatus is assigned. Resetting the field to 0 would not restore that marker.
        /// </summary>
        private int m_terminalStatus = 255;     //255 = 状態なし
        private int m_terminalStatusNo;
        private int m_logDataElapsedNum;
        private int m_logStep;

        private bool m_isLossLogData;
        /// <summary>
        /// This IsLossLogDataMail is a separate field from MailSetting.IsLossLogDataMail. The
        /// classes shown here do not link the two.
        /// </summary>
        private bool m_isLossLogDataMail;
        private bool m_isUnusualEquipment;
        private bool m_isWarning;
        private bool m_isWarningBefore;
        private bool m_isWarningUpdate;
        private bool m_isReceiverWarning;
        private bool m_isNewWarning;
        private bool m_isManualCollect;
        private bool m_isManualTimeout;
        private bool m_isSetCollect;
        private bool m_isSetTimeout;
        private bool m_isLogCollect;
        private bool m_isLogTimeout;
        private bool m_isLogTrigger;
        private bool m_isLogEnd;
        private bool m_isMonitorrStart;
        private bool m_isMonitor;
        private bool m_isMonitorTimeout;
        #endregion

        #region "プロパティ"
        public int TerminalCount { get { return m_terminalCount; } set { m_terminalCount = value; } }
        public int NoTerminalCount { get { return m_noTerminalCount; } set { m_noTerminalCount = value; } }
        public int TerminalStatus { get { return m_terminalStatus; } set { m_terminalStatus = value; } }
        public int TerminalStatusNo { get { return m_terminalStatusNo; } set { m_terminalStatusNo = value; } }
        public int LogDataElapsedNum { get { return m_logDataElapsedNum; } set { m_logDataElapsedNum = value; } }
        public int LogStep { get { return m_logStep; } set { m_logStep = value; } }

        public bool IsLossLogData { get { return m_isLossLogData; } set { m_isLossLogData = value; } }
        public bool IsLossLogDataMail { get { return m_isLossLogDataMail; } set { m_isLossLogDataMail = value; } }
        public bool IsUnusualEquipment { get { return m_isUnusualEquipment; } set { m_isUnusualEquipment = value; } }
        public bool IsWarning { get { return m_isWarning; } set { m_isWarning = value; } }
        public bool IsWarningBefore { get { return m_isWarningBefore; } set { m_isWarningBefore = value; } }
        public bool IsWarningUpdate { get { return m_isWarningUpdate; } set { m_isWarningUpdate = value; } }
        public bool IsReceiverWarning { get { return m_isReceiverWarning; } set { m_isReceiverWarning = value; } }
        public bool IsNewWarning { get { return m_isNewWarning; } set { m_isNewWarning = value; } }
        public bool IsManualCollect { get { return m_isManualCollect; } set { m_isManualCollect = value; } }
        public bool IsManualTimeout { get { return m_isManualTimeout; } set { m_isManualTimeout = value; } }
        public bool IsSetCollect { get { return m_isSetCollect; } set { m_isSetCollect = value; } }
        public bool IsSetTimeout { get { return m_isSetTimeout; } set { m_isSetTimeout = value; } }
        public bool IsLogCollect { get { return m_isLogCollect; } set { m_isLogCollect = value; } }
        public bool IsLogTimeout { get { return m_isLogTimeout; } set { m_isLogTimeout = value; } }
        public bool IsLogTrigger { get { return m_isLogTrigger; } set { m_isLogTrigger = value; } }
        public bool IsLogEnd { get { return m_isLogEnd; } set { m_isLogEnd = value; } }
        public bool IsMonitorrStart { get { return m_isMonitorrStart; } set { m_isMonitorrStart = value; } }
        public bool IsMonitor { get { return m_isMonitor; } set { m_isMonitor = value; } }
        public bool IsMonitorTimeout { get { return m_isMonitorTimeout; } set { m_isMonitorTimeout = value; } }
        #endregion

        /// <summary>
        /// 複製 (TransmitterData.Clone 用)
        /// </summary>
        internal TotalFlag Clone()
        {
            // Changing a flag on a cloned transmitter's TotalFlag leaves the source transmitter's
            // flags untouched, since nothing is shared by reference.
            return (TotalFlag)this.MemberwiseClone();
        }
    }
}
