/*
 * Reads and writes the mail recipient settings, the user list, the user ID history, the password
 * history and the alarm history through typed TableAdapters and plain SqlCommands, as one part of
 * LogDataDb. Most methods build a fresh SqlConnection from ConnectionSQLServer, hand it to an
 * adapter, and close it in finally. Failures are logged through m_debug and turned into false, an
 * empty result or a message rather than rethrown. Mail settings move between the m_data.PC.Mails
 * array and table rows keyed by a 1-based No. Single-field user changes all funnel into
 * UpdateUserData through flag bits. The two history tables keep a gap-free No sequence by
 * renumbering after every trim.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using AnalysisMD.ds;
using AnalysisMD.ds.dsLogDataTableAdapters;

namespace AnalysisMD
{
    /// <summary>
    /// SQLServerアクセスクラス
    /// </summary>
    public partial class LogDataDb : IDisposable
    {
        #region メールアドレス
        /// <summary>
        /// メールアドレス設定内容を追加します。
        /// </summary>
        public void InsertMailAddress()
        {
            //サーバー接続の準備
            メールアドレス設定TableAdapter taMail = new メールアドレス設定TableAdapter();
            // Builds one new row per entry of m_data.PC.Mails and writes them with a single
            // Update. Every row is new, so Update only inserts; rows already in the table stay,
            // and a second call adds rows instead of replacing them. Errors are logged and
            // swallowed, so the caller cannot tell whether anything was written.
            ds.dsLogData.メールアドレス設定DataTable mailtable = new ds.dsLogData.メールアドレス設定DataTable();
            AnalysisMD.ds.dsLogData.メールアドレス設定Row mailrow = null;
            try
            {
                SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
                // All mail and user methods use the settings timeout from m_dbtimeout; the
                // alarm-history methods further down use the summary timeout instead.
                myConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                taMail.Connection = myConnection;

                //メールアドレス設定を登録(設定部から)
                MailSetting[] mails = m_data.PC.Mails;
                for (int i = 0; i < mails.Length; i++)
                {
                    // The row is detached until Addメールアドレス設定Row marks it Added. No is not assigned
                    // here, although ReadMailAddress relies on it to put each row back into the
                    // array.
                    mailrow = mailtable.Newメールアドレス設定Row();

                    mailrow.送信先アドレス送信可否 = mails[i].IsSendAddress;
                    mailrow.送信先アドレス = mails[i].SendAddress;
                    mailrow.送信先グループ1 = mails[i].IsGroup1;
                    mailrow.送信先グループ2 = mails[i].IsGroup2;
                    mailrow.送信先グループ3 = mails[i].IsGroup3;
                    mailrow.送信先グループ4 = mails[i].IsGroup4;
                    mailrow.送信先グループ5 = mails[i].IsGroup5;
                    mailrow.送信先グループ6 = mails[i].IsGroup6;
                    mailrow.収録データ欠損時 = mails[i].IsLossLogDataMail;//収録データ欠損時

                    mailtable.Addメールアドレス設定Row(mailrow);
                }
                // The adapter opens the connection if it is closed and closes it again afterwards,
                // so the connection is normally already closed when finally runs.
                taMail.Update(mailtable);
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("InsertMailAddress", ex);
            }
            finally
            {
                // Covers the case where an exception leaves the connection open; if it is already
                // closed, nothing is done.
                if (taMail.Connection.State == System.Data.ConnectionState.Open)
                {
                    taMail.Connection.Close();
                }
            }
        }
        /// <summary>
        /// メールアドレス設定内容を読み込みます。
        /// </summary>
        public void ReadMailAddress()
        {
            //サーバー接続の準備
            メールアドレス設定TableAdapter taMail = new メールアドレス設定TableAdapter();
            // Copies every stored row into the in-memory mail array in m_data.PC.Mails, using the
            // row's No to choose the slot. Array entries with no matching row keep their current
            // values.
            ds.dsLogData.メールアドレス設定DataTable mailtable = new ds.dsLogData.メールアドレス設定DataTable();
            AnalysisMD.ds.dsLogData.メールアドレス設定Row[] mailrow = null;
            try
            {
                SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
                myConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                taMail.Connection = myConnection;

                //LogDataデータベースからDataTableにメールアドレス設定を読み込む。
                mailtable = taMail.GetData();
                // Select() with no filter returns all rows, cast to the typed row array so the
                // named columns can be read.
                mailrow = (AnalysisMD.ds.dsLogData.メールアドレス設定Row[])mailtable.Select();

                //メールアドレス設定へ読み込んだDataTableを反映する。
                MailSetting[] mails = m_data.PC.Mails;
                for (int i = 0; i < mailrow.Length; i++)
                {
                    // No is 1-based, so a row with No 3 fills mails[2]. A No of 0 or one above
                    // mails.Length throws IndexOutOfRangeException. That exception is logged, and
                    // any rows already copied stay applied.
                    int nNo = mailrow[i].No - 1;
                    mails[nNo].IsSendAddress = mailrow[i].送信先アドレス送信可否;
                    mails[nNo].SendAddress = mailrow[i].送信先アドレス;
                    mails[nNo].IsGroup1 = mailrow[i].送信先グループ1;
                    mails[nNo].IsGroup2 = mailrow[i].送信先グループ2;
                    mails[nNo].IsGroup3 = mailrow[i].送信先グループ3;
                    mails[nNo].IsGroup4 = mailrow[i].送信先グループ4;
                    mails[nNo].IsGroup5 = mailrow[i].送信先グループ5;
                    mails[nNo].IsGroup6 = mailrow[i].送信先グループ6;
                    mails[nNo].IsLossLogDataMail = mailrow[i].収録データ欠損時;//収録データ欠損時
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("ReadMailAddress", ex);
            }
            finally
            {
                if (taMail.Connection.State == System.Data.ConnectionState.Open)
                {
                    taMail.Connection.Close();
                }
            }
        }
        /// <summary>
        /// メールアドレス設定内容を上書きします。
        /// </summary>
        /// <param name="pc">設定部情報</param>
        public void UpdateMailAddress(PCData pc)
        {
            //サーバー接続の準備
            メールアドレス設定TableAdapter taMail = new メールアドレス設定TableAdapter();
            // Writes the pc settings over the stored rows and appends rows for entries the table
            // does not yet hold. Existing rows get UPDATEs and new ones get INSERTs, all in one
            // Update call.
            ds.dsLogData.メールアドレス設定DataTable mailtable = new ds.dsLogData.メールアドレス設定DataTable();
            AnalysisMD.ds.dsLogData.メールアドレス設定Row[] mailrow = null;
            SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();

            try
            {
                myConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                taMail.Connection = myConnection;

                //LogDataデータベースからDataTableにメールアドレス設定を読み込む。
                mailtable = taMail.GetData();

                //メールアドレス設定へ読み込んだDataTableを反映する。
                MailSetting[] mails = pc.Mails;
                int nNo = 0;
                // Rows are paired with array positions by their order in this result, but their
                // contents come from mails[No - 1], not mails[i].
                mailrow = (AnalysisMD.ds.dsLogData.メールアドレス設定Row[])mailtable.Select();
                for (int i = 0; i < mails.Length; i++)
                {
                    // Example: with 3 stored rows and 5 mails, positions 0 to 2 update the stored
                    // rows from the slots their No names, and mails[3] and mails[4] become new
                    // rows. Stored rows beyond mails.Length are never touched.
                    if (i < mailrow.Length)
                    {
                        // The same 1-based No rule applies as in ReadMailAddress. A No above
                        // pc.Mails.Length throws inside the try, and nothing is written because
                        // Update has not run yet.
                        nNo = mailrow[i].No - 1;
                        mailrow[i].送信先アドレス送信可否 = mails[nNo].IsSendAddress;
                        mailrow[i].送信先アドレス = mails[nNo].SendAddress;
                        mailrow[i].送信先グループ1 = mails[nNo].IsGroup1;
                        mailrow[i].送信先グループ2 = mails[nNo].IsGroup2;
                        mailrow[i].送信先グループ3 = mails[nNo].IsGroup3;
                        mailrow[i].送信先グループ4 = mails[nNo].IsGroup4;
                        mailrow[i].送信先グループ5 = mails[nNo].IsGroup5;
                        mailrow[i].送信先グループ6 = mails[nNo].IsGroup6;
                        mailrow[i].収録データ欠損時 = mails[nNo].IsLossLogDataMail;//収録データ欠損時
                    }
                    else
                    {

                        // New rows take their values from mails[i] directly, since they have no No
                        // to look up.
                        ds.dsLogData.メールアドレス設定Row mailTorow = mailtable.Newメールアドレス設定Row();
                        mailTorow.送信先アドレス送信可否 = mails[i].IsSendAddress;
                        mailTorow.送信先アドレス = mails[i].SendAddress;
                        mailTorow.送信先グループ1 = mails[i].IsGroup1;
                        mailTorow.送信先グループ2 = mails[i].IsGroup2;
                        mailTorow.送信先グループ3 = mails[i].IsGroup3;
                        mailTorow.送信先グループ4 = mails[i].IsGroup4;
                        mailTorow.送信先グループ5 = mails[i].IsGroup5;
                        mailTorow.送信先グループ6 = mails[i].IsGroup6;
                        mailTorow.収録データ欠損時 = mails[i].IsLossLogDataMail;//収録データ欠損時

                        mailtable.Addメールアドレス設定Row(mailTorow);
                    }
                }
                // Only rows changed or added above are sent; untouched rows produce no statement.
                taMail.Update(mailtable);
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("UpdateMailAddress", ex);
            }
            finally
            {
                if (taMail.Connection.State == System.Data.ConnectionState.Open)
                {
                    taMail.Connection.Close();
                }
            }
        }
        #endregion
        
        #region ユーザー一覧
        /// <summary>
        /// ユーザー一覧を読込します。
        /// </summary>
        public ds.dsLogData.ユーザー一覧DataTable ReadUserData()
        {
            //サーバー接続の準備
            ユーザー一覧TableAdapter taPortNum = new ユーザー一覧TableAdapter();
            // Returns the whole user table. On failure it returns this empty table, because the
            // assignment from GetData never happens.
            ds.dsLogData.ユーザー一覧DataTable tablePortNum = new ds.dsLogData.ユーザー一覧DataTable();

            SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
            // The connection string is built outside the try, so an exception from
            // ConnectionSQLServer reaches the caller instead of being logged.
            myConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);

            try
            {
                taPortNum.Connection = myConnection;
                tablePortNum = taPortNum.GetData();
                 ds.dsLogData.ユーザー一覧Row[] rowview = (ds.dsLogData.ユーザー一覧Row[])tablePortNum.Select();
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("ReadUserData", ex);
            }
            finally
            {
                if (taPortNum.Connection.State == System.Data.ConnectionState.Open)
                {
                    taPortNum.Connection.Close();
                }
            }
            return tablePortNum;
        }
        /// <summary>
        /// ユーザー一覧へユーザー情報を登録します。
        /// </summary>
        /// <param name="user">ユーザー情報</param>
        /// <returns>結果。True:正常終了 False:異常終了</returns>
        public bool InsertUserData(UserData user)
        {
            //サーバー接続の準備
            ユーザー一覧TableAdapter taPortNum = new ユーザー一覧TableAdapter();
            // Adds the user only when no row with the same ID exists. It returns true both when a
            // row was inserted and when the ID already existed, and returns false only on an
            // exception.
            ds.dsLogData.ユーザー一覧DataTable tablePortNum = new ds.dsLogData.ユーザー一覧DataTable();

            try
            {
                string strmsg = string.Empty;

                SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
                myConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                taPortNum.Connection = myConnection;
                // GetDataByUserData is the same lookup that UserIDCheck and UpdateUserData use to
                // find a user by ID.
                tablePortNum = taPortNum.GetDataByUserData(user.UserID);

                //同じユーザーIDが存在しない場合、新規追加を行う
                if (tablePortNum.Rows.Count <= 0)
                {
                    AnalysisMD.ds.dsLogData.ユーザー一覧Row rowPortNum;
                    rowPortNum = tablePortNum.Newユーザー一覧Row();
                    rowPortNum.ユーザーID = user.UserID;
                    rowPortNum.フルネーム = user.FullName;
                    rowPortNum.パスワード = user.Passward;
                    // New users start with picture number 1, zero failed logins and the current
                    // local time as their password creation time. The lockout time is left unset.
                    rowPortNum.画像番号 = 1;
                    rowPortNum.権限 = user.Auth;
                    rowPortNum.入力失敗回数 = 0;
                    rowPortNum.パスワード作成日時 = DateTime.Now;

                    // Packs four flags into one byte: IsHighLevel at bit 3 (8), IsMiddleLevel at
                    // bit 2 (4), IsLowLevel at bit 1 (2), IsAuthor at bit 0 (1). Example: High and
                    // Low set gives 8 + 2 = 10, and all four set gives 15. UpdateUserData uses the
                    // same packing.
                    byte eAuth = Convert.ToByte((Convert.ToByte(user.IsHighLevel) << 3) + (Convert.ToByte(user.IsMiddleLevel) << 2)
                                        + (Convert.ToByte(user.IsLowLevel) << 1) + Convert.ToByte(user.IsAuthor));
                                rowPortNum.電子署名権限 = eAuth;
                    
                    tablePortNum.Addユーザー一覧Row(rowPortNum);
                    // The typed table was filled through this adapter, so Update turns the single
                    // Added row into one INSERT.
                    taPortNum.Update(tablePortNum);
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("InsertUserData", ex);
                return false;
            }
            finally
            {
                if (taPortNum.Connection.State == System.Data.ConnectionState.Open)
                {
                    taPortNum.Connection.Close();
                }
            }
            return true;
        }
        /// <summary>
        /// ユーザー一覧を参照して、ユーザーIDの重複チェックを行います。
        /// </summary>
        /// <param name="userid">チェックユーザーID</param>
        /// <returns></returns>
        public bool UserIDCheck(string userid)
        {
            //サーバー接続の準備
            ユーザー一覧TableAdapter taPortNum = new ユーザー一覧TableAdapter();
            // Returns true when the ID is free. It returns false both when the ID exists and when
            // the query fails, so callers cannot tell the two apart.
            ds.dsLogData.ユーザー一覧DataTable tablePortNum = new ds.dsLogData.ユーザー一覧DataTable();

            try
            {
                string strmsg = string.Empty;

                SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
                myConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                taPortNum.Connection = myConnection;

                tablePortNum = taPortNum.GetDataByUserData(userid);

                //ユーザーIDの重複チェック
                if (tablePortNum.Rows.Count > 0)
                {
                    // Returning from inside try still runs finally, so the connection is closed on
                    // this path too.
                    return false;
                }

            }
            catch (Exception ex)
            {
                m_debug.DebugLog("UserIDCheck", ex);
                return false;
            }
            finally
            {
                if (taPortNum.Connection.State == System.Data.ConnectionState.Open)
                {
                    taPortNum.Connection.Close();
                }
            }
            return true;
        }
        /// <summary>
        /// ユーザー一覧のユーザーIDを更新します。
        /// </summary>
        /// <param name="chuserid">変更ユーザーID</param>
        /// <param name="userid">検索元ユーザーID</param>
        /// <returns></returns>
        public bool UpdateUserDataID(string chuserid, string userid)
        {
            UserData user = new UserData();
            user.UserID = chuserid;
            // Each wrapper fills only the one UserData field its flag selects. The other fields
            // stay at their defaults, and UpdateUserData ignores them because it copies only
            // flagged fields.
            return UpdateUserData(user, userid, (int)UserUpdateNo.ユーザID, 0);
        }
        /// <summary>
        /// ユーザー一覧のパスワードを更新します。
        /// </summary>
        /// <param name="passward">変更パスワード</param>
        /// <param name="userid">ユーザーID</param>
        /// <returns></returns>
        public bool UpdateUserDataPassward(string passward, string userid)
        {
            UserData user = new UserData();
            user.Passward = passward;
            return UpdateUserData(user, userid, (int)UserUpdateNo.パスワード, 0);
        }
        /// <summary>
        /// ユーザー一覧のフルネームを更新します。
        /// </summary>
        /// <param name="fullname"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        public bool UpdateUserDataFullName(string fullname, string userid)
        {
            UserData user = new UserData();
            user.FullName = fullname;
            return UpdateUserData(user, userid, (int)UserUpdateNo.フルネーム, 0);
        }
        /// <summary>
        /// ユーザー一覧の画像番号を更新します。
        /// </summary>
        /// <param name="picture"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        public bool UpdateUserDataPicture(byte picture, string userid)
        {
            UserData user = new UserData();
            user.Picture = picture;
            return UpdateUserData(user, userid, (int)UserUpdateNo.画像番号, 0);
        }
        /// <summary>
        /// ユーザー一覧の権限を更新します。
        /// </summary>
        /// <param name="auth"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        public bool UpdateUserDataAuth(string auth, string userid)
        {
            UserData user = new UserData();
            user.Auth = auth;
            return UpdateUserData(user, userid, (int)UserUpdateNo.権限, 0);
        }
        /// <summary>
        /// ユーザー一覧のユーザーロックを更新します。
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public bool UpdateUserDataLock(string userid, int num)
        {
            UserData user = new UserData();
            // num is the failed-login threshold. UpdateUserData adds one to the counter and sets
            // the lockout time once the counter reaches num.
            return UpdateUserData(user, userid, (int)UserUpdateNo.ユーザロック, num);
        }
        /// <summary>
        /// ユーザー一覧のユーザーロックを解除します。
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public bool UpdateUserDataLockRelease(string userid)
        {
            UserData user = new UserData();
            // Clears the failed-login counter and the lockout time of one user;
            // UpdateUserDataALLLockRelease covers all users.
            return UpdateUserData(user, userid, (int)UserUpdateNo.ユーザロック解除, 0);
        }
        /// <summary>
        /// ユーザー一覧のユーザーロックを解除します。
        /// </summary>
        /// <returns>返り値。True:正常 False:異常</returns>
        public bool UpdateUserDataALLLockRelease()
        {
            // Passes 0 to the adapter's UpdateLockNum query, retrying on SQL errors. It returns
            // false only after the fifth failure or on a non-SQL exception.
            ユーザー一覧TableAdapter taPortNum = new ユーザー一覧TableAdapter();

            try
            {
                string strmsg = string.Empty;

                SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
                myConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                taPortNum.Connection = myConnection;
                // Up to 5 attempts with a 500 ms pause after each SqlException. The pause also
                // runs before the final rethrow, so a full failure takes about 2.5 seconds of
                // sleeping plus the query time.
                for (int count = 0; count < 5; count++)
                {
                    try
                    {
                        // break ends the loop on the first success, so later attempts only run
                        // after a failure.
                        taPortNum.UpdateLockNum(0);
                        break;
                    }
                    catch (SqlException ex)
                    {
                        System.Threading.Thread.Sleep(500);
                        System.Console.WriteLine("[{0}] {1}", ex.Number, ex.Message);
                        // The fifth failure is rethrown to the outer catch, which logs it and
                        // returns false. Earlier failures are only printed to the console.
                        if (count == 4)
                            throw;
                    }
                }         
}
            catch (Exception ex)
            {
                m_debug.DebugLog("UpdateUserDataALLLockRelease", ex);
                return false;
            }
            finally
            {
                if (taPortNum.Connection.State == System.Data.ConnectionState.Open)
                {
                    taPortNum.Connection.Close();
                }
            }
            return true;
        }
        /// <summary>
        /// ユーザー一覧を更新する。
        /// </summary>
        /// <param name="user"></param>
        /// <param name="username"></param>
        /// <param name="updateno"></param>
        /// <param name="locknum"></param>
        /// <returns></returns>
        public bool UpdateUserData(UserData user, string username, int updateno, int locknum)
        {
            //サーバー接続の準備
            ユーザー一覧TableAdapter taPortNum = new ユーザー一覧TableAdapter();
            // updateno is a bit mask of UserUpdateNo values, so several fields can change in one
            // call. For example, 2 | 128 = 130 updates the password and its creation date
            // together. An unknown user makes no change and still returns true.
            ds.dsLogData.ユーザー一覧DataTable tablePortNum = new ds.dsLogData.ユーザー一覧DataTable();

            try
            {
                string strmsg = string.Empty;

                SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
                myConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                taPortNum.Connection = myConnection;
                // The lookup uses the current ID in username, which lets an ID change find the row
                // by its old value.
                tablePortNum = taPortNum.GetDataByUserData(username);
                //ユーザーIDの重複チェック
                if (tablePortNum.Rows.Count > 0)
                {
                    // Only the first matching row is changed.
                    AnalysisMD.ds.dsLogData.ユーザー一覧Row[] rowPortNum = (AnalysisMD.ds.dsLogData.ユーザー一覧Row[])tablePortNum.Select();

                    // Each test compares the masked value with a literal, so it fires only while
                    // that UserUpdateNo member equals the literal (1, 2, 4 … 256). If a member's
                    // value changes, its field is silently skipped.
                    if ((updateno & (int)UserUpdateNo.ユーザID) == 1)
                    {
                        rowPortNum[0].ユーザーID = user.UserID;
                    }
                    if ((updateno & (int)UserUpdateNo.パスワード) == 2)
                    {
                        rowPortNum[0].パスワード = user.Passward;
                    }
                    if ((updateno & (int)UserUpdateNo.フルネーム) == 4)
                    {
                        rowPortNum[0].フルネーム = user.FullName;
                    }
                    if ((updateno & (int)UserUpdateNo.画像番号) == 8)
                    {
                        rowPortNum[0].画像番号 = user.Picture;
                    }
                    if ((updateno & (int)UserUpdateNo.権限) == 16)
                    {
                        rowPortNum[0].権限 = user.Auth;
                    }
                    if ((updateno & (int)UserUpdateNo.ユーザロック) == 32)
                    {
                        // Each lock call adds one failure. With locknum 3, the first two calls
                        // only count, and the third sets the lockout time. Later calls keep
                        // counting and overwrite the lockout time with the newer time. A locknum
                        // of 0 or 1 locks on the first call.
                        rowPortNum[0].入力失敗回数 += 1;
                        if (rowPortNum[0].入力失敗回数 >= locknum)
                        {
                            rowPortNum[0].ロックアウト日時 = System.DateTime.Now;
                        }
                    }
                    if ((updateno & (int)UserUpdateNo.ユーザロック解除) == 64)
                    {
                        rowPortNum[0].入力失敗回数 = 0;
                        // The column is cleared through the untyped indexer with DBNull, because
                        // the typed DateTime property cannot hold null.
                        rowPortNum[0]["ロックアウト日時"] = System.DBNull.Value;
                    }
                    if ((updateno & (int)UserUpdateNo.パスワード作成日) == 128)
                    {
                        rowPortNum[0].パスワード作成日時 = user.DtCreatePass;
                    }
                    //電子署名権限
                    if ((updateno & (int)UserUpdateNo.電子署名権限) == 256)
                    {
                        // Same packing as in InsertUserData, so both paths store the same bit
                        // layout.
                        byte eAuth = Convert.ToByte((Convert.ToByte(user.IsHighLevel) << 3) + (Convert.ToByte(user.IsMiddleLevel) << 2)
                                        + (Convert.ToByte(user.IsLowLevel) << 1) + Convert.ToByte(user.IsAuthor));
                                rowPortNum[0].電子署名権限 = eAuth;
                    }

                    // Same 5-try, 500 ms retry as in UpdateUserDataALLLockRelease, here around
                    // writing the edited row.
                    for (int count = 0; count < 5; count++)
                    {
                        try
                        {
                            taPortNum.Update(tablePortNum);
                            break;
                        }
                        catch (SqlException ex)
                        {
                            System.Threading.Thread.Sleep(500);
                            System.Console.WriteLine("[{0}] {1}", ex.Number, ex.Message);
                            if (count == 4)
                                throw;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("UpdateUserData", ex);
                return false;
            }
            finally
            {
                if (taPortNum.Connection.State == System.Data.ConnectionState.Open)
                {
                    taPortNum.Connection.Close();
                }
            }
            // Also reached when the user was not found, since that branch skips the update without
            // failing.
            return true;
        }
        /// <summary>
        /// ユーザー一覧の該当ユーザー情報を削除します。
        /// </summary>
        /// <param name="userid">ユーザーID</param>
        /// <returns></returns>
        public bool DeleteUserData(string userid)
        {
            //サーバー接続の準備
            ユーザー一覧TableAdapter taPortNum = new ユーザー一覧TableAdapter();
            // Deletes the user row, then the user's password history. It returns false if the user
            // did not exist, if either delete fails, or if the password history was left in place.
            int row;

            try
            {
                string strmsg = string.Empty;

                SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
                myConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                taPortNum.Connection = myConnection;
                // DeleteUserID returns the number of rows deleted; 0 means the ID matched nothing.
                row = taPortNum.DeleteUserID(userid);

                //該当ユーザーが存在しない場合
                if (row == 0)
                {
                    // Returning here skips DeletePasswardHistory, so history for an unknown ID is
                    // not touched.
                    return false;
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("UserIDCheck", ex);
                return false;
            }
            finally
            {
                if (taPortNum.Connection.State == System.Data.ConnectionState.Open)
                {
                    taPortNum.Connection.Close();
                }
            }
            // Runs after the user connection is closed in finally. DeletePasswardHistory opens its
            // own connection, so a failure there leaves the user row already deleted.
            if (!DeletePasswardHistory(userid))
            {
                return false;
            }
            return true;
        }
        #region 初回起動時のみ実行
        /// <summary>
        /// ユーザー一覧の電子署名権限カラム追加(初回のみ実行)
        /// </summary>
        /// <returns></returns>
        private void UserEsignatureColumun()
        {
            // Adds the electronic-signature column to the user table when the column is missing.
            // There is no try block, so any SQL error reaches the caller.
            SqlCommand sqlCom = new SqlCommand();
            string sqlText = String.Empty;

            SqlConnection sqlConn = new SqlConnection();
            sqlConn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
            // The connection is opened by hand because the reader below needs an open connection.
            sqlConn.Open();

            //ユーザーテーブルのカラムスキーマ取得
            sqlText = "SELECT * FROM ユーザー一覧";
            sqlCom = new SqlCommand(sqlText, sqlConn);
            SqlDataReader reader = sqlCom.ExecuteReader();

            DataTable schemaTable = reader.GetSchemaTable();
            // GetSchemaTable has one row per result column, and its ColumnName field is filtered
            // for the column name.
            DataRow[] rowUpdate = schemaTable.Select("ColumnName = '電子署名権限'");

            //存在しない場合
            if (rowUpdate.Length <= 0)
            {
                // Closing the connection also closes the open reader. Without that, the ALTER
                // command would fail on a connection that still has an active reader.
                if (sqlConn.State == System.Data.ConnectionState.Open)
                {
                    sqlConn.Close();
                }
                sqlConn.Open();
                // The default of 15 equals the packing in InsertUserData with all four flags set.
                sqlText = "ALTER TABLE ユーザー一覧 add 電子署名権限 tinyint DEFAULT '15'";
                sqlCom = new SqlCommand(sqlText, sqlConn);
                sqlCom.ExecuteNonQuery();
                if (sqlConn.State == System.Data.ConnectionState.Open)
                {
                    sqlConn.Close();
                }
            }
            // On the path where the column already exists, the reader is closed here, but the
            // connection stays open.
            reader.Close();
        }

        #endregion
        #endregion

        #region ユーザーID履歴
        /// <summary>
        /// ユーザーID履歴を確認する。
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public bool UserIDHistoryCheck(string userid)
        {
            //サーバー接続の準備
            ユーザーID履歴TableAdapter taPortNum = new ユーザーID履歴TableAdapter();
            // Returns true when the ID has never appeared in the ID history. It returns false when
            // it has appeared or when the query fails.
            ds.dsLogData.ユーザーID履歴DataTable tablePortNum = new ds.dsLogData.ユーザーID履歴DataTable();

            try
            {
                string strmsg = string.Empty;

                SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
                myConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                taPortNum.Connection = myConnection;

                tablePortNum = taPortNum.GetDataByUserHistory(userid);

                //ユーザー履歴チェック
                if (tablePortNum.Rows.Count > 0)
                {
                    // Like UserIDCheck, this false covers both a match and an error.
                    return false;
                }

            }
            catch (Exception ex)
            {
                m_debug.DebugLog("UserIDHistoryCheck", ex);
                return false;
            }
            finally
            {
                if (taPortNum.Connection.State == System.Data.ConnectionState.Open)
                {
                    taPortNum.Connection.Close();
                }
            }
            return true;
        }
        /// <summary>
        /// ユーザーID履歴を登録する。
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="savenum"></param>
        /// <returns></returns>
        public bool InsertUserIDHistory(string userID, int savenum)
        {
            //サーバー接続の準備
            ユーザーID履歴TableAdapter taPortNum = new ユーザーID履歴TableAdapter();

            // A savenum of 0 disables the history, so nothing is read or written and the call
            // counts as success.
            if (savenum == 0)
            {
                return true;
            }
            try
            {
                string strmsg = string.Empty;

                SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
                myConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                taPortNum.Connection = myConnection;

                ds.dsLogData.ユーザーID履歴DataTable tablePortNum =new ds.dsLogData.ユーザーID履歴DataTable();

                // The size check below uses every row in the table, since this history is not
                // split by user.
                tablePortNum = taPortNum.GetData();

                //登録可数以上の場合は
                if (tablePortNum.Rows.Count > savenum)
                {
                    // Trimming starts only when the row count exceeds savenum. With savenum 3 and
                    // 3 rows, no row is deleted and the new row makes 4.
                    taPortNum.DeleteNo(1);
                    // The rows are reloaded in order so the loop can renumber them from 1. For
                    // example, remaining Nos 2, 3, 4 become 1, 2, 3.
                    tablePortNum = taPortNum.GetDataByOrder();
                    for (int i = 0; i < tablePortNum.Rows.Count; i++)
                    {
                        // Renumbering only edits the rows in memory; the Update below writes it
                        // together with the new row.
                        tablePortNum[i].No = i + 1;
                    }
                }

                ds.dsLogData.ユーザーID履歴Row rowPortNum;
                rowPortNum = tablePortNum.NewユーザーID履歴Row();

                // The new row takes count + 1, so renumbering has to happen first to keep the
                // sequence without gaps or duplicates.
                rowPortNum.No = tablePortNum.Rows.Count + 1;
                rowPortNum.ユーザーID = userID;
                tablePortNum.AddユーザーID履歴Row(rowPortNum);
                // One Update sends the renumbered rows as UPDATEs and the new row as an INSERT.
                taPortNum.Update(tablePortNum);

            }
            catch (Exception ex)
            {
                m_debug.DebugLog("InsertUserIDHistory", ex);
                return false;
            }
            finally
            {
                if (taPortNum.Connection.State == System.Data.ConnectionState.Open)
                {
                    taPortNum.Connection.Close();
                }
            }
            return true;
        }
        /// <summary>
        /// ユーザーID履歴を指定数残して削除する。
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public bool DeleteBeginNumUserIDHistory(int num)
        {
            //サーバー接続の準備
            ユーザーID履歴TableAdapter taPortNum = new ユーザーID履歴TableAdapter();
            // Shrinks the ID history toward num + 1 entries by passing the excess to DeleteNo,
            // then renumbers what remains.
            ds.dsLogData.ユーザーID履歴DataTable tablePortNum = new ds.dsLogData.ユーザーID履歴DataTable();

            try
            {
                SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
                myConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                taPortNum.Connection = myConnection;

                tablePortNum = taPortNum.GetDataByOrder();

                //登録可数以上の場合は古いものを消す
                if (tablePortNum.Rows.Count > num + 1)
                {
                    // The argument is the excess over num + 1; with 7 rows and num 3 it is 7 - 4 =
                    // 3.
                    taPortNum.DeleteNo(tablePortNum.Rows.Count - (num + 1));
                    tablePortNum = taPortNum.GetDataByOrder();
                    for (int i = 0; i < tablePortNum.Rows.Count; i++)
                    {
                        tablePortNum[i].No = i + 1;
                    }
                    // Update runs only when a trim happened, because the renumbering exists only
                    // in that branch.
                    taPortNum.Update(tablePortNum);
                }

            }
            catch (Exception ex)
            {
                m_debug.DebugLog("DeleteBeginNumUserIDHistory", ex);
                return false;
            }
            finally
            {
                if (taPortNum.Connection.State == System.Data.ConnectionState.Open)
                {
                    taPortNum.Connection.Close();
                }
            }
            return true;
        }
        /// <summary>
        /// ユーザーID履歴を削除する。
        /// </summary>
        /// <returns></returns>
        public bool DeleteAllUserIDHistory()
        {
            //サーバー接続の準備
            ユーザーID履歴TableAdapter taPortNum = new ユーザーID履歴TableAdapter();

            try
            {
                SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
                myConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                taPortNum.Connection = myConnection;

                // The adapter's parameterless Delete query; no rows are loaded first.
                taPortNum.Delete();
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("DeleteUserIDHistory", ex);
                return false;
            }
            finally
            {
                if (taPortNum.Connection.State == System.Data.ConnectionState.Open)
                {
                    taPortNum.Connection.Close();
                }
            }
            return true;
        }
        #endregion
        #region パスワード履歴
        /// <summary>
        /// パスワード履歴を確認する。
        /// </summary>
        /// <param name="userid"></param>
        /// <param name="passward"></param>
        /// <returns></returns>
        public bool PasswardHistoryCheck(string userid, string passward)
        {
            //サーバー接続の準備
            パスワード履歴TableAdapter taPortNum = new パスワード履歴TableAdapter();
            // Returns true when this user has not used this password before. It returns false on a
            // match or on a query failure.
            ds.dsLogData.パスワード履歴DataTable tablePortNum = new ds.dsLogData.パスワード履歴DataTable();

            try
            {
                string strmsg = string.Empty;

                SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
                myConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                taPortNum.Connection = myConnection;

                // Matching is done by the adapter query on both the user ID and the stored
                // password value as passed in.
                tablePortNum = taPortNum.GetDataByPassward(userid, passward);

                //ユーザー履歴チェック
                if (tablePortNum.Rows.Count > 0)
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                m_debug.DebugLog("PasswardHistoryCheck", ex);
                return false;
            }
            finally
            {
                if (taPortNum.Connection.State == System.Data.ConnectionState.Open)
                {
                    taPortNum.Connection.Close();
                }
            }
            return true;
        }
        /// <summary>
        /// パスワード履歴を登録する。
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="passward"></param>
        /// <param name="savenum"></param>
        /// <returns></returns>
        public bool InsertPasswardHistory(string userID, string passward, int savenum)
        {
            //サーバー接続の準備
            パスワード履歴TableAdapter taPortNum = new パスワード履歴TableAdapter();

            // As with the ID history, savenum 0 turns the password history off and reports
            // success.
            if (savenum == 0)
            {
                return true;
            }
            try
            {
                string strmsg = string.Empty;

                SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
                myConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                taPortNum.Connection = myConnection;

                ds.dsLogData.パスワード履歴DataTable tablePortNum =new ds.dsLogData.パスワード履歴DataTable();

                // This history is per user, so only this user's rows are counted and renumbered.
                tablePortNum = taPortNum.GetDataByOrderBy(userID);

                //登録可数以上の場合は
                if (tablePortNum.Rows.Count >= savenum)
                {
                    // Unlike the ID history, trimming starts at count >= savenum. With savenum 3
                    // and 3 rows, the oldest is dropped before the new one is added, so a user
                    // ends up with savenum entries rather than savenum + 1.
                    taPortNum.DeleteUserNo(userID, 1);
                    tablePortNum = taPortNum.GetDataByOrderBy(userID);
                    for (int i = 0; i < tablePortNum.Rows.Count; i++)
                    {
                        tablePortNum[i].No = i + 1;
                    }
                }

                ds.dsLogData.パスワード履歴Row rowPortNum;
                rowPortNum = tablePortNum.Newパスワード履歴Row();

                rowPortNum.ユーザーID = userID;
                // No is counted per user, so different users each have their own 1-based sequence.
                rowPortNum.No = tablePortNum.Rows.Count + 1;
                rowPortNum.パスワード = passward;
                tablePortNum.Addパスワード履歴Row(rowPortNum);
                taPortNum.Update(tablePortNum);

            }
            catch (Exception ex)
            {
                m_debug.DebugLog("InsertPasswardHistory", ex);
                return false;
            }
            finally
            {
                if (taPortNum.Connection.State == System.Data.ConnectionState.Open)
                {
                    taPortNum.Connection.Close();
                }
            }
            return true;
        }
        /// <summary>
        /// パスワード履歴を指定数残して削除する。
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public bool DeleteBeginNumPasswardHistory(int num)
        {
            //サーバー接続の準備
            パスワード履歴TableAdapter taPortNum = new パスワード履歴TableAdapter();

            try
            {
                SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
                myConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);
                taPortNum.Connection = myConnection;

                ds.dsLogData.パスワード履歴DataTable tablePortNumGroup = new ds.dsLogData.パスワード履歴DataTable();

                // One row per user ID that has history; each of those users is then trimmed
                // separately.
                tablePortNumGroup = taPortNum.GetDataByUseIDGroup();

                for (int i = 0; i < tablePortNumGroup.Rows.Count; i++)
                {
                    ds.dsLogData.パスワード履歴DataTable tablePortNum = new ds.dsLogData.パスワード履歴DataTable();
                    tablePortNum = taPortNum.GetDataByOrderBy(tablePortNumGroup[i].ユーザーID);
                    //登録可数以上の場合は古いものを消す
                    if (tablePortNum.Rows.Count > num + 1)
                    {
                        // Same excess calculation as for the ID history, limited to one user. For
                        // example, 6 rows with num 2 passes 6 - 3 = 3.
                        taPortNum.DeleteNo(tablePortNumGroup[i].ユーザーID, tablePortNum.Rows.Count - (num + 1));
                        tablePortNum = taPortNum.GetDataByOrderBy(tablePortNumGroup[i].ユーザーID);
                        for (int ii = 0; ii < tablePortNum.Rows.Count; ii++)
                        {
                            tablePortNum[ii].No = ii + 1;
                        }
                        // Each user is written separately. An exception partway through leaves
                        // earlier users trimmed and returns false.
                        taPortNum.Update(tablePortNum);
                    }
                }



            }
            catch (Exception ex)
            {
                m_debug.DebugLog("DeleteBeginNumPasswardHistory", ex);
                return false;
            }
            finally
            {
                if (taPortNum.Connection.State == System.Data.ConnectionState.Open)
                {
                    taPortNum.Connection.Close();
                }
            }
            return true;
        }
        /// <summary>
        /// パスワード履歴から該当ユーザー情報を削除
        /// </summary>
        /// <param name="userid"></param>
        /// <returns></returns>
        public bool DeletePasswardHistory(string userid)
        {
            //サーバー接続の準備
            パスワード履歴TableAdapter taPortNum = new パスワード履歴TableAdapter();
            // Built outside the try, so a failure in ConnectionSQLServer reaches the caller
            // instead of returning false.
            SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
            myConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);

            try
            {
                string strmsg = string.Empty;
                taPortNum.Connection = myConnection;

                // Deleting zero rows is not an error, so a user with no history still returns
                // true.
                taPortNum.DeleteUserID(userid);

            }
            catch (Exception ex)
            {
                m_debug.DebugLog("DeletePasswardHistory", ex);
                return false;
            }
            finally
            {
                if (taPortNum.Connection.State == System.Data.ConnectionState.Open)
                {
                    taPortNum.Connection.Close();
                }
            }
            return true;
        }
        /// <summary>
        /// パスワード履歴を削除する。
        /// </summary>
        /// <returns></returns>
        public bool DeleteAllPasswardHistory()
        {
            //サーバー接続の準備
            パスワード履歴TableAdapter taPortNum = new パスワード履歴TableAdapter();
            SqlConnection myConnection = new System.Data.SqlClient.SqlConnection();
            myConnection.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSettingTimeOut);

            try
            {
                string strmsg = string.Empty;
                taPortNum.Connection = myConnection;

                taPortNum.Delete();

            }
            catch (Exception ex)
            {
                m_debug.DebugLog("DeleteAllPasswardHistory", ex);
                return false;
            }
            finally
            {
                if (taPortNum.Connection.State == System.Data.ConnectionState.Open)
                {
                    taPortNum.Connection.Close();
                }
            }
            return true;
        }
        #endregion

        #region 警報履歴からグループ名
        /// <summary>
        /// 警報履歴からグループ名を取得します・
        /// </summary>
        /// <returns>返り値。グループ名</returns>
        public string[] ReadWarningHistoryGroupName()
        {
            // Starts as an empty array, so both no rows and a failure return zero names rather
            // than null.
            string[] strGroupNames = new string[] { };
            SqlCommand sqlCom = new SqlCommand();

            SqlConnection sqlConn = new SqlConnection();
            // The alarm-history methods use the summary timeout for the connection.
            sqlConn.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSummaryTimeOut);
            try
            {
                sqlConn.Open();

                // GROUP BY on a single column yields each sender name once.
                string sqlText = "SELECT 送信器名 FROM 警報履歴 GROUP BY 送信器名";
                sqlCom = new SqlCommand(sqlText, sqlConn);
                // A 180-second limit on the command itself, separate from the connection's
                // timeout.
                sqlCom.CommandTimeout = 180;
                SqlDataReader reader = sqlCom.ExecuteReader();
                ArrayList strGroupnameArray = new ArrayList();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // GetString throws on a NULL name. That exception goes to the catch, so
                        // the whole call then returns the empty array.
                        strGroupnameArray.Add(reader.GetString(0));
                    }
                }
                reader.Close();
                if (strGroupnameArray.Count>0)
                {
                    // The collected names are copied only after reading finishes, so a failure
                    // while reading leaves the result empty.
                    strGroupNames = (string[])strGroupnameArray.ToArray(typeof(string));
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("ReadWarningHistoryGroupName", ex);
            }
            finally
            {
                if (sqlConn.State == System.Data.ConnectionState.Open)
                {
                    sqlConn.Close();
                }
                // Dispose runs after Close so the connection object is released on every path.
                sqlConn.Dispose();
            }
            return strGroupNames;
        }
        #endregion

        #region 警報履歴
        /// <summary>
        /// 警報履歴のデータを取得します。
        /// </summary>
        /// <returns>警報履歴一覧データテーブル</returns>
        public AnalysisMD.ds.dsLogData.警報履歴DataTable ReadWarningHistory(ref string strerrormsg)
        {
            // Returns the alarm rows from GetDataBy2000. On failure it returns this empty table
            // and puts the exception message in strerrormsg.
            AnalysisMD.ds.dsLogData.警報履歴DataTable dtKeiho = new AnalysisMD.ds.dsLogData.警報履歴DataTable();
            警報履歴TableAdapter taKeiho = new 警報履歴TableAdapter();
            SqlConnection take = new System.Data.SqlClient.SqlConnection();
            take.ConnectionString = ConnectionSQLServer(m_dbtimeout.ndbSummaryTimeOut);
            // Reset first, so an empty message after the call means the query succeeded.
            strerrormsg = string.Empty;
            try
            {
                taKeiho.Connection = take;

                //検索処理時間の上限を60秒にする。
                taKeiho.ChangeTimeout(60);
                // The limit is raised to 60 seconds before the query, because the adapter's own
                // timeout applies otherwise.
                dtKeiho = taKeiho.GetDataBy2000();

                AnalysisMD.ds.dsLogData.警報履歴Row[] rowKeiho = (AnalysisMD.ds.dsLogData.警報履歴Row[])dtKeiho.Select();
            }
            catch(Exception ex)
            {
                m_debug.DebugLog("ReadWarningHistory", ex);
                // The message is handed back to the caller as well as logged, so it can be shown
                // to the user.
                strerrormsg = ex.Message;
            }
            finally
            {
                if (taKeiho.Connection.State == System.Data.ConnectionState.Open)
                {
                    taKeiho.Connection.Close();
                }
                take.Dispose();
            }
            // take is disposed in finally, but the returned table is already filled and does not
            // need the connection.
            return dtKeiho;
        }
        #endregion
    }
}
