/*
 * Holds the menu screen's constants, its state and busy flags, its designer control fields, the
 * public properties and the constructor. Most properties read and write a backing field directly,
 * so other screens can raise or test a busy state such as CSV output, graph printing, import or
 * export through the menu form. Some properties are one-way: p_IsManual and p_IsTerminalFlagRead
 * can only be set, and p_IsWarningStart and p_IsWatch can only be read. The constructor stores
 * what it is given and creates new database-operation and flag objects; it assigns nothing else.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace AnalysisMD
{
    /// <summary>
    /// メニュー画面（コンストラクタ・メンバ・定数・デザイナ変数）
    /// </summary>
    public partial class frmMenu : ctl.BaseForm
    {
        #region 定数

        /// <summary>
        /// メニュー「管理」の幅
        /// </summary>
        private const int CH1DOWN = 63;
        /// <summary>
        /// マウス座標（LParam）の上位ワードを取り出すシフト数
        /// </summary>
        private const int CH1DOWNDOWN = 16;
        /// <summary>
        /// 操作履歴コメントの最大文字数（操作履歴.コメント nvarchar(256)）
        /// </summary>
        private const int CH1UPUP = 256;
        /// <summary>
        /// データベース容量の警告サイズ（MB、上限3994MBに対して）
        /// </summary>
        private const int CH2UPDEV = 3072;

        #endregion

        #region private メンバ

        /// <summary>
        /// 起動モード（0:新規設定 1:既存設定から起動 2:バックアップから復元）
        /// </summary>
        private int m_startmode;
        /// <summary>
        /// 復元するバックアップファイル（*.mdbak）のパス
        /// </summary>
        private string m_restorefilepath = string.Empty;

        /// <summary>
        /// 子画面
        /// </summary>
        private ChildForm m_frm;
        /// <summary>
        /// 監視用カウンタ
        /// </summary>
        private Counter m_counter;
        /// <summary>
        /// 設定ファイル
        /// </summary>
        private SettingData m_setting;
        /// <summary>
        /// PC設定画面
        /// </summary>
        private frmPCSetting m_frmPCSetting;
        /// <summary>
        /// 監視タイマ
        /// </summary>
        private System.Threading.Timer m_tmrWatch;
        /// <summary>
        /// タイトルに付けるバージョン
        /// </summary>
        private string m_strversion = string.Empty;
        /// <summary>
        /// バックアップからの復元中（別スレッドが書き込む）
        /// </summary>
        private volatile bool m_IsRestore;
        /// <summary>
        /// バックアップからの復元成功（別スレッドが書き込む）
        /// </summary>
        private volatile bool m_IsRestoreOK;
        /// <summary>
        /// 無操作経過時間（秒）
        /// </summary>
        private int m_UserTimeOut;
        /// <summary>
        /// 無操作の最終リセット日時
        /// </summary>
        private DateTime m_dtUserTimeOut = DateTime.Now;
        /// <summary>
        /// 収録データの総数（進捗用）
        /// </summary>
        private int m_logtotalcount;

        /// <summary>
        /// These flags have no comment, so their meaning comes only from the code that sets and
        /// reads them; as fields they each start false until something assigns them.
        /// </summary>
        private bool m_isGetWarningData;
        private bool m_isReconnection;
        private bool m_isautocsvstart;
        private bool m_isflagcheck;
        private bool m_isharddisk;
        private bool m_islogDataAuto;
        private bool m_islogfirst;
        private bool m_isonecsv;
        private bool m_isregduring;
        private bool m_iswarningMail;
        private bool m_iswarningStart;
        private bool m_logonecollect;
        private bool m_oneflush;
        private bool m_onemail;
        private bool m_logtimeout;

        /// <summary>
        /// 無線テスト通信中
        /// </summary>
        private bool m_isManual;
        /// <summary>
        /// 送信器設定でフラグ読み込み中
        /// </summary>
        private bool m_isTerminalFlagRead;
        /// <summary>
        /// CSV出力中
        /// </summary>
        private bool m_iscsvwrite;
        /// <summary>
        /// トレンドグラフ印刷中
        /// </summary>
        private bool m_isgraphprint;
        /// <summary>
        /// 収録データ結合中
        /// </summary>
        private bool m_isimport;
        /// <summary>
        /// 収録データ分割中
        /// </summary>
        private bool m_isexport;
        /// <summary>
        /// Like the flags above, these two start false and have no getter or setter here, so only
        /// the form's own methods can change them.
        /// </summary>
        private bool m_isnotlogcollected;
        private bool m_issqldbsize;

        /// <summary>
        /// 収録データ収集の対象送信器
        /// </summary>
        private ExTreeNode[] m_logcolterminals;
        /// <summary>
        /// 収録データ収集のトリガ数
        /// </summary>
        private int m_logtriggercnt;
        /// <summary>
        /// 収録データ収集の状態表示
        /// </summary>
        private Label m_lbl;
        /// <summary>
        /// 収録データ収集の進捗表示
        /// </summary>
        private ProgressBar m_prog;
        /// <summary>
        /// 収録データ収集の経過時間
        /// </summary>
        private Stopwatch m_logsw;
        /// <summary>
        /// 収録データ収集の完了待ち時間
        /// </summary>
        private Stopwatch m_logendsw;

        #endregion

        #region デザイナ変数

        /// <summary>
        /// Designer-built menu, context-menu, status-bar and timer controls; they stay null until
        /// the constructor's InitializeComponent call has run, so nothing may touch them before
        /// that.
        /// </summary>
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem 操作ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 一覧ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 収録データ収集DToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem CSV出力ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem トレンドグラフToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem 収録データファイルの分割ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 収録データファイルの結合ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem データ転送ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem システムバックアップToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem 終了ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 警報出力ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 警報監視ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 受信器接点警報クリアToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 履歴ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 操作履歴ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 警報履歴ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 管理ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ログインアウトToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem パスワード変更PToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ヘルプToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 取扱い説明書の表示ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem バージョン情報ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem スペースToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem デバッグToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Modbus出力ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 送信器手動登録ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 受信器モニタリングログToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 受信器時計読み書きToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 警報データToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 収録データテキストToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 通信トリガ監視ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem 強制タイムアウトToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem リセットToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem テストToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem テストメールToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SQLServerDb手動保存ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dBを復元してソフトを閉じるToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 履歴一括追加ToolStripMenuItem;
        private AnalysisMD.ctl.FlushButton btnWarning;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ImageList imgList;
        private System.Windows.Forms.MenuStrip menuStrip2;
        private System.Windows.Forms.ToolStripMenuItem 無線経路ツリーToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip cmsPC;
        private System.Windows.Forms.ToolStripMenuItem PC設定ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem 無線テスト通信ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 切り取りToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 貼り付けToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip cmsReceiverMenu;
        private System.Windows.Forms.ToolStripMenuItem 受信器設定ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem 貼り付けPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statuslabel3;
        private System.Windows.Forms.ToolStripStatusLabel statuslabel4;
        private System.Windows.Forms.Label lblTimeOut;
        /// <summary>
        /// A Windows Forms timer raises Tick on the UI thread, unlike the System.Threading.Timer in
        /// m_tmrWatch, whose callback runs on a pool thread and must not touch controls directly.
        /// </summary>
        private System.Windows.Forms.Timer timer1;

        #endregion

        #region プロパティ

        /// <summary>
        /// 収録データの総数（進捗用）
        /// </summary>
        public int LogTotalCount
        {
            // Plain pass-through with no range check, so zero or a negative total is stored as
            // given; a progress calculation that divides by it has to handle zero itself.
            get { return m_logtotalcount; }
            set { m_logtotalcount = value; }
        }

        /// <summary>
        /// 無操作経過時間（秒）
        /// </summary>
        public int UserTimeOut
        {
            // No clamping: any int, including a negative one, is stored unchanged.
            get { return m_UserTimeOut; }
            set { m_UserTimeOut = value; }
        }

        /// <summary>
        /// 無操作の最終リセット日時
        /// </summary>
        public DateTime dtUserTimeOut
        {
            // The field starts as DateTime.Now when the form object is created, so before any
            // reset the elapsed idle time is measured from construction.
            get { return m_dtUserTimeOut; }
            set { m_dtUserTimeOut = value; }
        }

        /// <summary>
        /// 収録データ自動収集中
        /// </summary>
        public bool p_IsAutoLogCollected
        {
            // Reads and writes its backing field directly, with no locking or event, so a change
            // is seen only by code that polls this property.
            get { return m_isautologcollected; }
            set { m_isautologcollected = value; }
        }

        /// <summary>
        /// 収録データ手動収集中
        /// </summary>
        public bool p_IsManualLogCollected
        {
            // Like the automatic-collection flag, a direct pass-through with no side effects.
            get { return m_ismanuallogcollected; }
            set { m_ismanuallogcollected = value; }
        }

        /// <summary>
        /// 収録データ収集キャンセル
        /// </summary>
        public bool p_IsLogCancel
        {
            // Setting this only changes the field; any code that should stop has to poll it.
            get { return m_logcancel; }
            set { m_logcancel = value; }
        }

        /// <summary>
        /// 無線テスト通信中
        /// </summary>
        public bool p_IsManual
        {
            // Write-only: other screens can raise or clear the flag but cannot read it back, so
            // only this form acts on it.
            set { m_isManual = value; }
        }

        /// <summary>
        /// 送信器設定でフラグ読み込み中
        /// </summary>
        public bool p_IsTerminalFlagRead
        {
            // Write-only, like p_IsManual.
            set { m_isTerminalFlagRead = value; }
        }

        /// <summary>
        /// CSV出力中（CSV出力画面が設定する）
        /// </summary>
        public bool p_IsCsvWrite
        {
            // Read and written by the CSV output screen; nothing here clears it if that screen
            // stops without resetting it.
            get { return m_iscsvwrite; }
            set { m_iscsvwrite = value; }
        }

        /// <summary>
        /// トレンドグラフ印刷中
        /// </summary>
        public bool p_IsGraphPrint
        {
            // Direct pass-through like the other busy flags.
            get { return m_isgraphprint; }
            set { m_isgraphprint = value; }
        }

        /// <summary>
        /// 収録データ結合中
        /// </summary>
        public bool p_IsImport
        {
            // Direct pass-through like the other busy flags.
            get { return m_isimport; }
            set { m_isimport = value; }
        }

        /// <summary>
        /// 収録データ分割中
        /// </summary>
        public bool p_IsExport
        {
            // Direct pass-through like the other busy flags.
            get { return m_isexport; }
            set { m_isexport = value; }
        }

        /// <summary>
        /// 警報監視中（一覧画面が一覧データに警報を書くか）
        /// </summary>
        public bool p_IsWarningStart
        {
            // Read-only from outside; only this form can change the warning-watch state.
            get { return m_iswarningStart; }
        }

        /// <summary>
        /// 監視処理中
        /// </summary>
        public bool p_IsWatch
        {
            // Reads through m_counter, which the constructor leaves null, so this property throws
            // NullReferenceException if read before m_counter has been assigned.
            get { return m_counter.isWatch; }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="data">共通データ</param>
        /// <param name="startmode">起動モード（0:新規設定 1:既存設定から起動 2:バックアップから復元）</param>
        /// <param name="restorefilepath">復元するバックアップファイル（起動モード2）</param>
        /// <remarks>
        /// ビューアーはボタンごとに作成するので、ポート・タイマ・画面はここでは開かない。
        /// 起動処理はLoad・Shownで行う。
        /// </remarks>
        public frmMenu(GlobalData data, int startmode, string restorefilepath)
        {
            // Runs first so that every designer control exists before any field is set or any
            // later handler can run.
            InitializeComponent();

            // Stored as given, without checks: a start mode outside 0 to 2 is kept unchanged, and
            // a null restore path replaces the string.Empty initializer.
            m_data = data;
            m_startmode = startmode;
            m_restorefilepath = restorefilepath;

            // Each menu form gets its own database-operation and flag objects; they are not shared
            // through the shared data object passed in.
            m_mdbopr = new DataBaseOperations();
            m_flag = new TotalFlag();
        }

        #endregion
    }
}
