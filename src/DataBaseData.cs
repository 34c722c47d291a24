/*
 * Carries one database request and its outcome between a caller and DataBaseOperations. The caller
 * fills the argument properties, passes the instance to an operation, and reads results and the
 * error text back from the same object. Properties are plain get/set pairs with no checks. Strings
 * start empty, p_User starts as a new UserData, and the table and terminal references start null.
 * Which properties an operation reads or writes depends on that operation, so an instance reused
 * across calls keeps values left by earlier calls.
 */
using System;
using System.Collections;
using System.Data;

namespace AnalysisMD
{
    /// <summary>
    /// データベース操作の引数と結果をまとめるクラス
    /// (DataBaseOperations に渡し、結果とエラー文をここに受け取る)
    /// </summary>
    public class DataBaseData : IDisposable
    {
        #region 操作履歴
        /// <summary>
        /// A fresh UserData is created for each instance, so OperationDataBase can read UserID and
        /// FullName without a null check.
        /// </summary>
        private UserData m_user = new UserData();
        /// <summary>
        /// 操作したユーザー (呼び出し側は new の直後に UserID を設定する)
        /// </summary>
        public UserData p_User
        {
            get { return m_user; }
            set { m_user = value; }
        }

        private string m_class = string.Empty;
        /// <summary>
        /// 分類
        /// </summary>
        public string p_Class
        {
            get { return m_class; }
            set { m_class = value; }
        }

        private string m_content = string.Empty;
        /// <summary>
        /// 操作内容
        /// </summary>
        public string p_Content
        {
            get { return m_content; }
            set { m_content = value; }
        }

        private string m_comment = string.Empty;
        /// <summary>
        /// コメント
        /// </summary>
        public string p_Comment
        {
            get { return m_comment; }
            set { m_comment = value; }
        }

        private string m_detail = string.Empty;
        /// <summary>
        /// 詳細情報
        /// </summary>
        public string p_Detail
        {
            get { return m_detail; }
            set { m_detail = value; }
        }
        #endregion

        #region 結果
        /// <summary>
        /// DataBaseOperations assigns this in PeriodAllData, PeriodData, GetTransmitterData,
        /// GetGroupData, ReadTransmitterUnit, UpdateSettingData and, on failure, BackUpDataBase;
        /// other operations leave the previous value in place.
        /// </summary>
        private string m_strErrMsg = string.Empty;
        /// <summary>
        /// エラー文 (正常時は空文字)
        /// </summary>
        public string p_strErrMsg
        {
            get { return m_strErrMsg; }
            set { m_strErrMsg = value; }
        }

        /// <summary>
        /// Filled by PeriodAllData, PeriodData and LogBeforeData.
        /// </summary>
        private DataTable m_tableSQL;
        /// <summary>
        /// 抽出した収録データ
        /// </summary>
        public DataTable p_TableSQL
        {
            get { return m_tableSQL; }
            set { m_tableSQL = value; }
        }

        private ds.dsLogData.一覧データDataTable m_itiran;
        /// <summary>
        /// 一覧データ
        /// </summary>
        public ds.dsLogData.一覧データDataTable p_Itiran
        {
            get { return m_itiran; }
            set { m_itiran = value; }
        }

        /// <summary>
        /// Set from the return value of ExportAllDataBase, ExportDataBase, ExportDataNumCheck and
        /// ImportDataBase.
        /// </summary>
        private int m_importExportCount = 0;
        /// <summary>
        /// 入出力の件数
        /// </summary>
        public int p_ImportExportCount
        {
            get { return m_importExportCount; }
            set { m_importExportCount = value; }
        }

        /// <summary>
        /// ImportDataBase copies this into p_IsImportDis after the import call returns.
        /// </summary>
        private bool m_isOverSize = false;
        /// <summary>
        /// 結合中に容量上限を超えたかどうか (LogDataDb が設定する)
        /// </summary>
        public bool p_IsOverSize
        {
            get { return m_isOverSize; }
            set { m_isOverSize = value; }
        }

        private bool m_isImportDis = false;
        /// <summary>
        /// 結合を中断したかどうか
        /// </summary>
        public bool p_IsImportDis
        {
            get { return m_isImportDis; }
            set { m_isImportDis = value; }
        }
        #endregion

        #region 引数
        /// <summary>
        /// CreateLogDataDb takes DBTimeOut from here when this object and its DBTimeOut are both
        /// non-null; TransmitterIDMdbData and ReadTransmitterUnit assign into it, so it must be set
        /// for them.
        /// </summary>
        private PCData m_pc;
        /// <summary>
        /// PC設定
        /// </summary>
        public PCData p_pc
        {
            get { return m_pc; }
            set { m_pc = value; }
        }

        /// <summary>
        /// ExportDataNumCheck overwrites this with the matching entry of p_Terminals or with a new
        /// node holding the reported ID.
        /// </summary>
        private ExTreeNode m_terminal;
        /// <summary>
        /// 対象の送信器
        /// </summary>
        public ExTreeNode p_Terminal
        {
            get { return m_terminal; }
            set { m_terminal = value; }
        }

        /// <summary>
        /// ExportDataNumCheck loops over this array, so it must not be null for that operation.
        /// </summary>
        private ExTreeNode[] m_terminals;
        /// <summary>
        /// 対象の送信器一覧
        /// </summary>
        public ExTreeNode[] p_Terminals
        {
            get { return m_terminals; }
            set { m_terminals = value; }
        }

        private DateTime m_dtStart;
        /// <summary>
        /// 開始日時
        /// </summary>
        public DateTime p_dtStart
        {
            get { return m_dtStart; }
            set { m_dtStart = value; }
        }

        private DateTime m_dtEnd;
        /// <summary>
        /// 終了日時
        /// </summary>
        public DateTime p_dtEnd
        {
            get { return m_dtEnd; }
            set { m_dtEnd = value; }
        }

        /// <summary>
        /// Read only by LogBeforeData, together with p_dtStart.
        /// </summary>
        private int m_id = 0;
        /// <summary>
        /// 送信器ID
        /// </summary>
        public int p_ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// CreateLogDataDb sets LogDataDb.InstanceName only when this is non-empty.
        /// </summary>
        private string m_instance = string.Empty;
        /// <summary>
        /// SQL Serverのインスタンス名 (空のときは既定のインスタンス)
        /// </summary>
        public string p_Instance
        {
            get { return m_instance; }
            set { m_instance = value; }
        }

        private string m_importExportpath = string.Empty;
        /// <summary>
        /// temp.csv を置くフォルダ
        /// </summary>
        public string p_ImportExportpath
        {
            get { return m_importExportpath; }
            set { m_importExportpath = value; }
        }

        private ds.dsLogData.受信器設定DataTable m_tbRcv;
        /// <summary>
        /// 受信器設定テーブル
        /// </summary>
        public ds.dsLogData.受信器設定DataTable p_TbRcv
        {
            get { return m_tbRcv; }
            set { m_tbRcv = value; }
        }

        /// <summary>
        /// GetTransmitterData stores its result here, whereas TransmitterIDMdbData stores into
        /// p_pc.TbTrn instead.
        /// </summary>
        private ds.dsLogData.送信器設定DataTable m_tbTrn;
        /// <summary>
        /// 送信器設定テーブル
        /// </summary>
        public ds.dsLogData.送信器設定DataTable p_TbTrn
        {
            get { return m_tbTrn; }
            set { m_tbTrn = value; }
        }

        /// <summary>
        /// Passed unchanged to LogDataDb.UpdateALLSettingData by UpdateSettingData.
        /// </summary>
        private ArrayList m_delID;
        /// <summary>
        /// 収録データを削除する送信器IDの一覧
        /// </summary>
        public ArrayList p_DelID
        {
            get { return m_delID; }
            set { m_delID = value; }
        }

        private GroupData m_group;
        /// <summary>
        /// グループ設定
        /// </summary>
        public GroupData p_Group
        {
            get { return m_group; }
            set { m_group = value; }
        }

        private string m_filePath = string.Empty;
        /// <summary>
        /// バックアップの一時ファイル
        /// </summary>
        public string p_FilePath
        {
            get { return m_filePath; }
            set { m_filePath = value; }
        }

        private string m_savePath = string.Empty;
        /// <summary>
        /// 暗号化したバックアップの保存先
        /// </summary>
        public string p_SavePath
        {
            get { return m_savePath; }
            set { m_savePath = value; }
        }
        #endregion

        #region IDisposable メンバ
        /// <summary>
        /// 参照を解放する
        /// </summary>
        public void Dispose()
        {
            // Only these six references are cleared; user, group, PC settings, strings and
            // counters keep their values, and the tables are released without being disposed.
            m_tableSQL = null;
            m_itiran = null;
            m_tbRcv = null;
            m_tbTrn = null;
            m_terminal = null;
            m_terminals = null;
        }
        #endregion
    }
}
