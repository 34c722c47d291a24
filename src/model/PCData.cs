/*
 * Gathers the terminal PC's settings into one object: login, serial communication, warning, log
 * creation, SMTP/POP mail, CSV auto-save and monitor mail, clock and SNTP. Each setting is a field
 * with a default value and a pass-through property. The constructor fills Mails with five fresh
 * MailSetting objects. Four typed DataTables from ds.dsLogData are created lazily on the first
 * get. Clone makes a member-wise copy, then replaces the mail array, the two name Hashtables and
 * the DBTimeOut with new instances, while the DataTables stay shared between the original and the
 * copy.
 */
using System;
using System.Collections;
using System.IO;

namespace AnalysisMD
{
    /// <summary>
    /// 端末 (PC) の設定情報
    /// </summary>
    public class PCData
    {
        #region "定数"
        /// <summary>
        /// メールの送信先件数
        /// </summary>
        private const int MAILCOUNT = 5;

        /// <summary>
        /// 設定ファイル・バックアップ・一時ファイルのフォルダ (プログラムのフォルダの下)
        /// </summary>
        private static readonly string m_defaultSettingPath =
            Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Vendor");

        /// <summary>
        /// 既定のデータ保存フォルダ
        /// </summary>
        private static readonly string m_defaultSavePath = Path.Combine(m_defaultSettingPath, "Data");
        #endregion

        #region "メンバー変数"
        /// <summary>
        /// DBTimeOut is created eagerly, so a new PCData has a non-null timeout object. Clone
        /// copies its five timeout fields into a new object instead of sharing the reference.
        /// </summary>
        private DBTimeOut m_dbTimeOut = new DBTimeOut();
        private bool m_isWizard;
        private string m_userName = string.Empty;
        private string m_passward = string.Empty;

        //通信
        private string m_interface = string.Empty;
        private bool m_autoPort;
        private string m_serialPort = "COM1";
        private int m_baudRate = 115200;

        //警報
        private bool m_isWarningFlush;
        private bool m_isWarningMail;
        private int m_mailInterval;
        private int m_dataLoss;

        //ログ作成
        private string m_logCycle = string.Empty;
        private int m_logDay;
        private DateTime m_logTime;
        private bool m_clockSync;

        //メール
        private string m_smtpServer = string.Empty;
        private string m_smtpUserName = string.Empty;
        private string m_smtpPassward = string.Empty;
        private string m_fromAddress = string.Empty;
        /// <summary>
        /// The defaults 25 and 110 are the standard SMTP and POP3 ports.
        /// </summary>
        private int m_smtpPort = 25;
        private int m_popPort = 110;
        private bool m_smtpEnable;
        private bool m_popbeforeSmtp;
        private bool m_isAllLine;
        private bool m_isSmtpAuthLogin;
        private bool m_isSmtpAuthPlain;
        private bool m_isSmtpAuthCramMd5;
        private string m_popServer = string.Empty;
        private string m_popUserID = string.Empty;
        private string m_popPassword = string.Empty;
        private int m_ssltsl;
        /// <summary>
        /// The defaults 300 and 5000 fall inside the ranges documented on SmtpWaitTime and
        /// SmtpTimeOut. The setters store any int as given, with no clamping.
        /// </summary>
        private int m_smtpWaitTime = 300;
        private int m_smtpTimeOut = 5000;

        //CSV自動保存・監視メール
        private string m_csvAutoPath = string.Empty;
        private bool m_isCSVAuto;
        private DateTime m_csvAutoSaveTime;
        private DateTime m_dtCSVEnd;
        private DateTime m_dtLogAutoTime;
        private DateTime m_dtMonitorMailTime;
        private string m_monitorMail = string.Empty;
        private int m_monitorMailTime = 1;
        private bool m_isSqlCheck;

        //時刻
        private DateTime m_baseTime;
        private DateTime m_clock;
        private bool m_sntpCompensation;
        /// <summary>
        /// The primary and secondary SNTP host names default to two public time servers. Both can
        /// be overwritten through the properties.
        /// </summary>
        private string m_sntpPrimary = "time.nist.gov";
        private string m_sntpSecondary = "time.windows.com";

        //一覧
        private MailSetting[] m_mails;
        /// <summary>
        /// Both name tables start empty rather than null. A Hashtable indexer returns null for a
        /// missing key, so a lookup on a fresh object yields null instead of throwing.
        /// </summary>
        private Hashtable m_receiverName = new Hashtable();
        private Hashtable m_transmitterName = new Hashtable();

        //データベースのテーブル (最初に使うときに作る)
        private ds.dsLogData.受信器設定DataTable m_tbRcv;
        private ds.dsLogData.送信器設定DataTable m_tbTrn;
        private ds.dsLogData.送信器単位一覧DataTable m_tbTrUnit;
        private ds.dsLogData.トレンドグラフ単位一覧DataTable m_tbUnit;
        #endregion

        /// <summary>
        /// The constructor fills all MAILCOUNT (5) slots, so Mails[0] through Mails[4] are non-null
        /// on a new object. Each entry starts enabled with an empty address.
        /// </summary>
        public PCData()
        {
            m_mails = new MailSetting[MAILCOUNT];
            for (int i = 0; i < MAILCOUNT; i++)
            {
                m_mails[i] = new MailSetting();
            }
        }

        #region "プロパティ"
        /// <summary>
        /// These instance properties expose the static paths, so every PCData reports the same
        /// Vendor and Vendor\Data folders under the program's base directory.
        /// </summary>
        public string DEFAULT_SETTINGPATH { get { return m_defaultSettingPath; } }
        public string DEFAULT_SAVEPATH { get { return m_defaultSavePath; } }

        /// <summary>
        /// The setter can replace the timeout object or set it to null. If it is null, Clone skips
        /// the copy step and the clone also holds null.
        /// </summary>
        public DBTimeOut DBTimeOut { get { return m_dbTimeOut; } set { m_dbTimeOut = value; } }
        public bool IsWizard { get { return m_isWizard; } set { m_isWizard = value; } }
        public string UserName { get { return m_userName; } set { m_userName = value; } }
        public string Passward { get { return m_passward; } set { m_passward = value; } }

        public string Interface { get { return m_interface; } set { m_interface = value; } }
        public bool AutoPort { get { return m_autoPort; } set { m_autoPort = value; } }
        public string SerialPort { get { return m_serialPort; } set { m_serialPort = value; } }
        public int BaudRate { get { return m_baudRate; } set { m_baudRate = value; } }

        public bool IsWarningFlush { get { return m_isWarningFlush; } set { m_isWarningFlush = value; } }
        public bool IsWarningMail { get { return m_isWarningMail; } set { m_isWarningMail = value; } }
        public int MailInterval { get { return m_mailInterval; } set { m_mailInterval = value; } }
        public int DataLoss { get { return m_dataLoss; } set { m_dataLoss = value; } }

        public string LogCycle { get { return m_logCycle; } set { m_logCycle = value; } }
        public int LogDay { get { return m_logDay; } set { m_logDay = value; } }
        public DateTime LogTime { get { return m_logTime; } set { m_logTime = value; } }
        public bool ClockSync { get { return m_clockSync; } set { m_clockSync = value; } }

        public string SmtpServer { get { return m_smtpServer; } set { m_smtpServer = value; } }
        public string SmtpUserName { get { return m_smtpUserName; } set { m_smtpUserName = value; } }
        public string SmtpPassward { get { return m_smtpPassward; } set { m_smtpPassward = value; } }
        public string FromAddress { get { return m_fromAddress; } set { m_fromAddress = value; } }
        public int SmtpPort { get { return m_smtpPort; } set { m_smtpPort = value; } }
        public int PopPort { get { return m_popPort; } set { m_popPort = value; } }
        public bool SmtpEnable { get { return m_smtpEnable; } set { m_smtpEnable = value; } }
        public bool PopbeforeSmtp { get { return m_popbeforeSmtp; } set { m_popbeforeSmtp = value; } }
        public bool IsAllLine { get { return m_isAllLine; } set { m_isAllLine = value; } }
        public bool IsSmtpAuthLogin { get { return m_isSmtpAuthLogin; } set { m_isSmtpAuthLogin = value; } }
        public bool IsSmtpAuthPlain { get { return m_isSmtpAuthPlain; } set { m_isSmtpAuthPlain = value; } }
        public bool IsSmtpAuthCramMd5 { get { return m_isSmtpAuthCramMd5; } set { m_isSmtpAuthCramMd5 = value; } }
        public string PopServer { get { return m_popServer; } set { m_popServer = value; } }
        public string PopUserID { get { return m_popUserID; } set { m_popUserID = value; } }
        public string PopPassword { get { return m_popPassword; } set { m_popPassword = value; } }
        public int SSLTSL { get { return m_ssltsl; } set { m_ssltsl = value; } }
        /// <summary>
        /// SMTP送信待ち時間 (100～1000)
        /// </summary>
        public int SmtpWaitTime { get { return m_smtpWaitTime; } set { m_smtpWaitTime = value; } }
        /// <summary>
        /// SMTPタイムアウト (1000～30000)
        /// </summary>
        public int SmtpTimeOut { get { return m_smtpTimeOut; } set { m_smtpTimeOut = value; } }

        public string CsvAutoPath { get { return m_csvAutoPath; } set { m_csvAutoPath = value; } }
        public bool IsCSVAuto { get { return m_isCSVAuto; } set { m_isCSVAuto = value; } }
        public DateTime CSVAutoSaveTime { get { return m_csvAutoSaveTime; } set { m_csvAutoSaveTime = value; } }
        public DateTime dtCSVEnd { get { return m_dtCSVEnd; } set { m_dtCSVEnd = value; } }
        public DateTime dtLogAutoTime { get { return m_dtLogAutoTime; } set { m_dtLogAutoTime = value; } }
        public DateTime dtMonitorMailTime { get { return m_dtMonitorMailTime; } set { m_dtMonitorMailTime = value; } }
        public string MonitorMail { get { return m_monitorMail; } set { m_monitorMail = value; } }
        public int MonitorMailTime { get { return m_monitorMailTime; } set { m_monitorMailTime = value; } }
        public bool IsSqlCheck { get { return m_isSqlCheck; } set { m_isSqlCheck = value; } }

        public DateTime BaseTime { get { return m_baseTime; } set { m_baseTime = value; } }
        public DateTime Clock { get { return m_clock; } set { m_clock = value; } }
        public bool SntpCompensation { get { return m_sntpCompensation; } set { m_sntpCompensation = value; } }
        public string SntpPrimary { get { return m_sntpPrimary; } set { m_sntpPrimary = value; } }
        public string SntpSecondary { get { return m_sntpSecondary; } set { m_sntpSecondary = value; } }

        /// <summary>
        /// メール送信先 (常に5件)
        /// </summary>
        public MailSetting[] Mails { get { return m_mails; } set { m_mails = value; } }
        /// <summary>
        /// 受信器名 (キー:受信器ID(10進文字列), 値:名称)
        /// </summary>
        public Hashtable ReceiverName { get { return m_receiverName; } set { m_receiverName = value; } }
        /// <summary>
        /// 送信器名 (キー:送信器ID(10進文字列), 値:名称)
        /// </summary>
        public Hashtable TransmitterName { get { return m_transmitterName; } set { m_transmitterName = value; } }

        public ds.dsLogData.受信器設定DataTable TbRcv
        {
            // The first get builds an empty typed table and later gets return that same instance.
            // Assigning null through the setter makes the next get build a fresh empty table. The
            // other three Tb properties follow the same pattern.
            get { if (m_tbRcv == null) { m_tbRcv = new ds.dsLogData.受信器設定DataTable(); } return m_tbRcv; }
            set { m_tbRcv = value; }
        }
        public ds.dsLogData.送信器設定DataTable TbTrn
        {
            get { if (m_tbTrn == null) { m_tbTrn = new ds.dsLogData.送信器設定DataTable(); } return m_tbTrn; }
            set { m_tbTrn = value; }
        }
        public ds.dsLogData.送信器単位一覧DataTable TbTrUnit
        {
            get { if (m_tbTrUnit == null) { m_tbTrUnit = new ds.dsLogData.送信器単位一覧DataTable(); } return m_tbTrUnit; }
            set { m_tbTrUnit = value; }
        }
        public ds.dsLogData.トレンドグラフ単位一覧DataTable TbUnit
        {
            get { if (m_tbUnit == null) { m_tbUnit = new ds.dsLogData.トレンドグラフ単位一覧DataTable(); } return m_tbUnit; }
            set { m_tbUnit = value; }
        }
        #endregion

        /// <summary>
        /// 複製 (メール送信先・名称一覧・タイムアウトは独立したコピー、テーブルは共有)
        /// </summary>
        public PCData Clone()
        {
            // MemberwiseClone first copies every field, references included. The steps below then
            // replace the references that must not be shared.
            PCData pc = (PCData)this.MemberwiseClone();

            if (m_mails != null)
            {
                pc.m_mails = new MailSetting[m_mails.Length];
                for (int i = 0; i < m_mails.Length; i++)
                {
                    // A null slot stays null in the copy, and each non-null slot gets its own
                    // MailSetting. Editing pc.Mails[i] therefore leaves this object's recipient
                    // unchanged, and the copy keeps whatever array length is current.
                    pc.m_mails[i] = (m_mails[i] != null) ? m_mails[i].Clone() : null;
                }
            }
            // Hashtable.Clone is shallow: it makes a new table holding the same key and value
            // objects. Adding or removing names in the copy does not affect this object's table.
            if (m_receiverName != null) { pc.m_receiverName = (Hashtable)m_receiverName.Clone(); }
            if (m_transmitterName != null) { pc.m_transmitterName = (Hashtable)m_transmitterName.Clone(); }
            if (m_dbTimeOut != null)
            {
                // Only these five timeout values are carried over into the new DBTimeOut. After
                // this step, changing a timeout on the copy leaves the original's settings as they
                // were.
                pc.m_dbTimeOut = new DBTimeOut();
                pc.m_dbTimeOut.ndbSettingTimeOut = m_dbTimeOut.ndbSettingTimeOut;
                pc.m_dbTimeOut.ndbLogReadTimeOut = m_dbTimeOut.ndbLogReadTimeOut;
                pc.m_dbTimeOut.ndbLogWriteTimeOut = m_dbTimeOut.ndbLogWriteTimeOut;
                pc.m_dbTimeOut.ndbLogExtractionTimeOut = m_dbTimeOut.ndbLogExtractionTimeOut;
                pc.m_dbTimeOut.ndbSummaryTimeOut = m_dbTimeOut.ndbSummaryTimeOut;
            }
            return pc;
        }
    }
}
