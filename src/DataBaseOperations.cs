/*
 * Runs each database request on behalf of the UI. Every public method takes a DataBaseData, opens
 * its own LogDataDb through CreateLogDataDb inside a using block, forwards the relevant arguments,
 * and copies the result and error text back into the same DataBaseData. No connection is kept
 * between calls. The only state shared across calls is the save-in-progress flag and the cancel
 * flag with the currently running import, which can be touched from another thread. Cancelling an
 * import works by passing the flag on to the LogDataDb registered in m_importdb.
 */
using System;

namespace AnalysisMD
{
    /// <summary>
    /// データベース操作クラス
    /// DataBaseData の引数で LogDataDb の処理を呼び出し、結果とエラー文を DataBaseData に返す
    /// </summary>
    public class DataBaseOperations : IDisposable
    {
        #region Property
        private ComMD m_com;
        /// <summary>
        /// 通信クラス
        /// </summary>
        public ComMD p_Com
        {
            get { return m_com; }
            set { m_com = value; }
        }

        /// <summary>
        /// volatile so that a thread polling IsBackGroundSaveLogData sees the value written by the
        /// thread running SaveLogData.
        /// </summary>
        private volatile bool m_isBackGroundSaveLogData = false;
        /// <summary>
        /// 収録データを保存中かどうか
        /// </summary>
        public bool IsBackGroundSaveLogData
        {
            get { return m_isBackGroundSaveLogData; }
        }

        /// <summary>
        /// Guards m_isLogCancel and m_importdb together, so a cancel set while ImportDataBase
        /// registers its LogDataDb is neither lost nor applied to a finished import.
        /// </summary>
        private readonly object m_lock = new object();
        private bool m_isLogCancel = false;
        /// <summary>
        /// 実行中(または次)の結合処理のキャンセル
        /// </summary>
        public bool IsLogCancel
        {
            get { return m_isLogCancel; }
            set
            {
                // Setting true before an import starts is picked up when ImportDataBase registers
                // its LogDataDb, and setting it during an import is forwarded at once;
                // ImportDataBase resets it to false when the import ends, so one cancel covers one
                // import.
                lock (m_lock)
                {
                    m_isLogCancel = value;
                    if (m_importdb != null)
                    {
                        m_importdb.IsCancel = value;
                    }
                }
            }
        }

        /// <summary>
        /// 実行中の結合処理
        /// </summary>
        private LogDataDb m_importdb = null;
        #endregion

        #region 共通
        /// <summary>
        /// DataBaseData のインスタンス名とタイムアウトで LogDataDb を作成する
        /// </summary>
        private LogDataDb CreateLogDataDb(DataBaseData data)
        {
            LogDataDb db = new LogDataDb();
            // Instance name and timeout are overridden only when supplied; otherwise the defaults
            // of LogDataDb stay in effect.
            if (!string.IsNullOrEmpty(data.p_Instance))
            {
                db.InstanceName = data.p_Instance;
            }
            if (data.p_pc != null && data.p_pc.DBTimeOut != null)
            {
                db.DBTimeOut = data.p_pc.DBTimeOut;
            }
            return db;
        }
        #endregion

        #region 操作履歴
        /// <summary>
        /// 操作履歴を書込む
        /// </summary>
        public void OperationDataBase(DataBaseData data)
        {
            using (LogDataDb db = CreateLogDataDb(data))
            {
                db.InsertOperationHistory(data.p_User.UserID, data.p_User.FullName, data.p_Class, data.p_Content, data.p_Comment, data.p_Detail);
            }
        }
        #endregion

        #region 収録データ
        /// <summary>
        /// 収集した収録データを保存する
        /// </summary>
        public void SaveLogData(DataBaseData data)
        {
            // The flag is raised before the database work and cleared in finally, so it drops back
            // to false even when LogDataUpdateAndInsert throws.
            m_isBackGroundSaveLogData = true;
            try
            {
                using (LogDataDb db = CreateLogDataDb(data))
                {
                    data.p_strErrMsg = db.LogDataUpdateAndInsert(data.p_Terminals, data.p_pc);
                }
            }
            finally
            {
                m_isBackGroundSaveLogData = false;
            }
        }

        /// <summary>
        /// 送信器設定の収録データ数・単位を更新する
        /// </summary>
        public void UpdateTransmitterNumUnit(DataBaseData data)
        {
            using (LogDataDb db = CreateLogDataDb(data))
            {
                db.UpdateTransmitterDataNumUnit(data.p_pc);
            }
        }

        /// <summary>
        /// 送信器設定をデータベースから読み直す
        /// </summary>
        public void TransmitterIDMdbData(DataBaseData data)
        {
            using (LogDataDb db = CreateLogDataDb(data))
            {
                // The table goes into p_pc.TbTrn, not p_TbTrn, so p_pc must be set.
                data.p_pc.TbTrn = db.TransmitteridIdExtractSQLServer();
            }
        }

        /// <summary>
        /// 全送信器のデータ欠測を調べる
        /// </summary>
        public void DataLossAllMdbData(DataBaseData data)
        {
            using (LogDataDb db = CreateLogDataDb(data))
            {
                db.DataLossAllExtract(data.p_Terminals, data.p_pc);
            }
        }

        /// <summary>
        /// 送信器のデータ欠測を調べる
        /// </summary>
        public void DataLossMdbData(DataBaseData data)
        {
            using (LogDataDb db = CreateLogDataDb(data))
            {
                db.DataLossExtract(data.p_Terminal, data.p_pc);
            }
        }

        /// <summary>
        /// 期間内の収録データを抽出する (送信器一覧)
        /// </summary>
        public void PeriodAllData(DataBaseData data)
        {
            string errmsg = string.Empty;
            using (LogDataDb db = CreateLogDataDb(data))
            {
                data.p_TableSQL = db.LogDataPeriodAllExtractSQLServer(data.p_dtStart, data.p_dtEnd, data.p_Terminals, ref errmsg);
            }
            // Copied after the using block whatever the call left in errmsg, so an earlier message
            // on a reused DataBaseData is replaced here.
            data.p_strErrMsg = errmsg;
        }

        /// <summary>
        /// 期間内の収録データを抽出する (送信器1台)
        /// </summary>
        public void PeriodData(DataBaseData data)
        {
            string errmsg = string.Empty;
            using (LogDataDb db = CreateLogDataDb(data))
            {
                data.p_TableSQL = db.LogDataPeriodExtractSQLServer(data.p_dtStart, data.p_dtEnd, data.p_Terminal, ref errmsg);
            }
            data.p_strErrMsg = errmsg;
        }

        /// <summary>
        /// 指定日時より前の最新の収録データを抽出する
        /// </summary>
        public void LogBeforeData(DataBaseData data)
        {
            using (LogDataDb db = CreateLogDataDb(data))
            {
                data.p_TableSQL = db.LogDataBeforeDataSQLServer(data.p_ID, data.p_dtStart);
            }
        }
        #endregion

        #region 設定
        /// <summary>
        /// 送信器設定を読み込む
        /// </summary>
        public void GetTransmitterData(DataBaseData data)
        {
            string errmsg = string.Empty;
            using (LogDataDb db = CreateLogDataDb(data))
            {
                data.p_TbTrn = db.ReadTransmitterData(ref errmsg);
            }
            data.p_strErrMsg = errmsg;
        }

        /// <summary>
        /// グループ設定を読み込む
        /// </summary>
        public void GetGroupData(DataBaseData data)
        {
            string errmsg = string.Empty;
            using (LogDataDb db = CreateLogDataDb(data))
            {
                db.ReadGroupData(ref errmsg);
                // The group is copied out of db.Data before the using block disposes db.
                data.p_Group = db.Data.Group;
            }
            data.p_strErrMsg = errmsg;
        }

        /// <summary>
        /// 一覧データを読み込む
        /// </summary>
        public void ItiranReadDataBase(DataBaseData data)
        {
            using (LogDataDb db = CreateLogDataDb(data))
            {
                data.p_Itiran = db.ReaditiranData();
            }
        }

        /// <summary>
        /// 送信器単位一覧と単位一覧を読み込む
        /// </summary>
        public void ReadTransmitterUnit(DataBaseData data)
        {
            string errmsg = string.Empty;
            string errunit = string.Empty;
            using (LogDataDb db = CreateLogDataDb(data))
            {
                data.p_pc.TbTrUnit = db.ReadUnit(ref errmsg);
                data.p_pc.TbUnit = db.ReadUnitListData(ref errunit);
            }
            // Both reads always run; when both fail only the first message is kept, and the
            // unit-list message appears only when the first read reported nothing.
            data.p_strErrMsg = (errmsg != string.Empty) ? errmsg : errunit;
        }

        /// <summary>
        /// PC設定・受信器・送信器・メールアドレスを保存する
        /// </summary>
        public void UpdateSettingData(DataBaseData data)
        {
            // Cleared first so that a message from an earlier call on the same DataBaseData does
            // not survive a successful save.
            data.p_strErrMsg = string.Empty;
            using (LogDataDb db = CreateLogDataDb(data))
            {
                if (!db.UpdateALLSettingData(data.p_pc, data.p_TbRcv, data.p_TbTrn, data.p_DelID))
                {
                    data.p_strErrMsg = "送信器設定の保存に失敗しました。";
                }
            }
        }

        /// <summary>
        /// グループ設定を保存する
        /// </summary>
        public void UpdateGroupData(DataBaseData data)
        {
            using (LogDataDb db = CreateLogDataDb(data))
            {
                db.UpdateALLGroupData(data.p_Group, data.p_TbTrn);
            }
        }
        #endregion

        #region 出力・削除・結合
        /// <summary>
        /// 終了日時以前の全収録データを temp.csv に出力する
        /// </summary>
        public void ExportAllDataBase(DataBaseData data)
        {
            using (LogDataDb db = CreateLogDataDb(data))
            {
                data.p_ImportExportCount = db.ExportAllDataSQLServer(data.p_ImportExportpath, data.p_dtEnd);
            }
        }

        /// <summary>
        /// 指定送信器の終了日時以前の収録データを temp.csv に出力する
        /// </summary>
        public void ExportDataBase(DataBaseData data)
        {
            using (LogDataDb db = CreateLogDataDb(data))
            {
                data.p_ImportExportCount = db.ExportDataSQLServer(data.p_ImportExportpath, data.p_dtEnd, data.p_Terminals);
            }
        }

        /// <summary>
        /// 出力するデータ数を確認する
        /// (件数が多すぎる送信器を p_Terminal に返す)
        /// </summary>
        public void ExportDataNumCheck(DataBaseData data)
        {
            int id = 0;
            using (LogDataDb db = CreateLogDataDb(data))
            {
                data.p_ImportExportCount = db.ExportDataNumCheckSQLServer(data.p_Terminals, data.p_dtEnd, ref id);
            }

            // The reported ID is matched against Transmitter.ID of each entry in p_Terminals; e.g.
            // with IDs 5 and 9 and a reported id of 9, p_Terminal becomes the second entry.
            data.p_Terminal = null;
            for (int i = 0; i < data.p_Terminals.Length; i++)
            {
                if (data.p_Terminals[i].Transmitter.ID == id)
                {
                    data.p_Terminal = data.p_Terminals[i];
                    break;
                }
            }
            // When no entry matches, a new node carrying only the reported ID is returned, so
            // p_Terminal is never null afterwards.
            if (data.p_Terminal == null)
            {
                data.p_Terminal = new ExTreeNode();
                data.p_Terminal.Transmitter.ID = id;
            }
        }

        /// <summary>
        /// 終了日時以前の収録データを削除する
        /// </summary>
        public void DeleteDataBase(DataBaseData data)
        {
            using (LogDataDb db = CreateLogDataDb(data))
            {
                db.DeleteExportDataSQLServer(data.p_dtEnd, data.p_Terminals, data.p_pc);
            }
        }

        /// <summary>
        /// temp.csv の収録データを結合する
        /// </summary>
        public void ImportDataBase(DataBaseData data)
        {
            using (LogDataDb db = CreateLogDataDb(data))
            {
                PCData pc = data.p_pc;
                // Without PC settings, a fresh PCData is built whose only filled table is TbTrn,
                // read over the same connection.
                if (pc == null)
                {
                    // PC設定が渡されないときは送信器設定をデータベースから読む
                    pc = new PCData();
                    pc.TbTrn = db.ReadTransmitterData();
                }

                // The pending cancel is copied to the new LogDataDb and the instance is published
                // under the lock, so IsLogCancel can reach it from another thread while the import
                // runs.
                lock (m_lock)
                {
                    db.IsCancel = m_isLogCancel;
                    m_importdb = db;
                }
                try
                {
                    data.p_ImportExportCount = db.LogDataImportSQLServer(data, pc);
                    // The interrupted flag mirrors the oversize flag that LogDataDb sets on the
                    // same DataBaseData during the import; neither the count nor this flag is
                    // updated if the import throws.
                    data.p_IsImportDis = data.p_IsOverSize;
                }
                finally
                {
                    // Unregistering and resetting the cancel happen even when the import throws,
                    // so the next import starts uncancelled unless IsLogCancel is set again.
                    lock (m_lock)
                    {
                        m_importdb = null;
                        m_isLogCancel = false;
                    }
                }
            }
        }
        #endregion

        #region バックアップ
        /// <summary>
        /// データベースをバックアップし、暗号化して保存する
        /// </summary>
        public void BackUpDataBase(DataBaseData data)
        {
            using (LogDataDb db = CreateLogDataDb(data))
            {
                // On failure the text is stored and also thrown, so the caller gets both an
                // exception and p_strErrMsg.
                if (!db.BackupDB(data.p_FilePath, data.p_SavePath))
                {
                    data.p_strErrMsg = "システムバックアップに失敗しました。";
                    throw new Exception(data.p_strErrMsg);
                }
            }
        }
        #endregion

        #region IDisposable メンバ
        /// <summary>
        /// Disposeメソド
        /// </summary>
        public void Dispose()
        {
            //通信クラスの参照を解放する
            m_com = null;
        }
        #endregion
    }
}
