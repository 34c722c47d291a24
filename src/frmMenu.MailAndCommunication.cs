/*
 * Polls the measuring devices through m_com, keeps the shared m_data snapshot and the network tree
 * in step with what is read, and sends data-loss alarm mail over SMTP. WatchFlag, WatchClock,
 * WatchDebug and PortErrorWatch each act only once their m_counter count reaches a threshold, and
 * they bracket device access with ThreadingMonitorEnter/Exit. WatchFlag calls FlagProcess, which
 * runs ComFlag, TreeRegProcess, ComTerminalAllFlag, WarningWatch and WatchMonitorData in order and
 * stops at the first one that returns false. Open child windows are updated through BeginInvoke,
 * and only when they are visible. Every SendMailData overload ends in one implementation, which
 * tries the SMTP connection up to three times and reports each failure as a returned string
 * instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    /// <summary>
    /// メインフォーム
    /// </summary>
    public partial class frmMenu : BaseForm
    {
        #region　フォームイベント


        #region　メインフォーム処理

        /// <summary>
        /// データ欠損警報メールを送信します
        /// </summary>
        /// <param name="pc"></param>
        /// <param name="nodreceiver"></param>
        /// <param name="_terminals"></param>
        private void SendDataLoss(PCData pc, ExTreeNode nodreceiver, ExTreeNode[] _terminals)
        {
            int j;
            string message = string.Empty;
            string subject = string.Empty;
            string failuremessage = string.Empty;
            // The timestamp is taken once, so every recipient's message from this call shows the
            // same send time.
            string strCon = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            // Collects the error text of every failed send, separated by CRLF. A non-empty value
            // at the end makes this method write one failure record with all of the errors in it.
            string strEhlo = string.Empty;
            // Collects addresses that the regex rejects, one line per address, numbered by the
            // setting's position.
            string notmailtext = string.Empty;
            string tel = string.Empty;
            // Reset for each mail setting. It turns true only when at least one terminal block was
            // added to that recipient's message.
            bool issend = false;
            MailSetting[] mails = pc.Mails;
            // When warning mail is off for this PC, the method returns before it builds any
            // message or writes any record.
            if (pc.IsWarningMail == false)
            {
                return;
            }
            Regex mailcheck = new Regex(@"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");
            // Each mail setting is handled on its own. i + 1 is the destination number used in the
            // log text, so skipped settings still count toward it.
            for (int i = 0; i < mails.Length; i++)
            {
                subject = string.Empty;
                issend = false;
                // Settings with sending turned off or an empty address get no message, and issend
                // stays false for them.
                if (mails[i].IsSendAddress && mails[i].SendAddress != string.Empty)
                {
                    // The subject shows the receiver's table name, or the hex fallback from
                    // ReceiverIDMessage, such as 「ID:1A」からの警報 for ID 26.
                    subject = "「" + ReceiverIDMessage(pc, nodreceiver.Receiver) + "」からの警報";
                    // The body starts over for each recipient. The terminal blocks are then added
                    // after the timestamp line.
                    message = strCon + "送信\r\n";
                    for (j = 0; j < _terminals.Length; j++)
                    {
                        // A terminal goes into this recipient's mail only when its
                        // TotalFlag.IsLossLogDataMail is set, its group number is one of the
                        // setting's enabled groups, and this setting has IsLossLogDataMail turned
                        // on.
                        if (_terminals[j].Transmitter.TotalFlag.IsLossLogDataMail
                            && IsMailGroupCheck(mails[i], _terminals[j].Transmitter.GroupNo) && mails[i].IsLossLogDataMail)
                        {
                            message = message + "「" + ReceiverIDMessage(pc, nodreceiver.Receiver) + "」";
                            // IsLossLogData decides whether this block reports that the alarm
                            // occurred or that it was cleared.
                            if (_terminals[j].Transmitter.TotalFlag.IsLossLogData)
                            {
                                message = message + "でデータ欠損警報が発生しました。\r\n";
                            }
                            else
                            {
                                message = message + "でデータ欠損警報を解除しました。\r\n";
                            }
                            object trname = TransmitterIDMessage(pc, _terminals[j].Transmitter);
                            message = message + "送信器名称\r\n";
                            message = message + "「" + trname + "」\r\n";
                            message = message + "警報発生数\r\n";
                            // The alarm-count line reads m_data.PC.DataLoss, not the pc argument.
                            // A value of 0 prints 「設定無し」, and 3 prints 「残り3」.
                            if (m_data.PC.DataLoss != 0)
                            {
                                message = message + "「残り" + m_data.PC.DataLoss.ToString() + "」\r\n";
                            }
                            else
                            {
                                message = message + "「設定無し」\r\n";
                            }
                            message = message + "収録間隔\r\n";
                            message = message + "「" + _terminals[j].LogData.LastSampling.Text + "」\r\n";
                            message = message + "欠損からの経過測定数\r\n";
                            message = message + "「" + _terminals[j].Transmitter.TotalFlag.LogDataElapsedNum.ToString() + "」\r\n";
                            // The blank line keeps one terminal's block apart from the next one in
                            // the same mail.
                            message = message + "\r\n";
                            issend = true;
                        }
                    }
                }
                if (issend)
                {
                    // If the warning window is visible, Inflow(true) is queued on that window's
                    // own thread through BeginInvoke. This happens before the address is checked.
                    if (m_frm.Warning.Visible) m_frm.Warning.BeginInvoke((MethodInvoker)delegate { m_frm.Warning.Inflow(true); });
                    //'正規表現で入力された電子メールアドレスが正しいかを判定する                               

                    //有効な電子メールアドレスかをチェック
                    Match match = mailcheck.Match(mails[i].SendAddress);
                    // An address that fails the regex is never sent to. It is logged in
                    // notmailtext instead.
                    if (match.Success)
                    {
                        // Each call carries a single recipient, so every address gets its own SMTP
                        // connect, send and close.
                        string[] to = { mails[i].SendAddress };
                        // A connect or send failure is added to strEhlo for the failure record
                        // below, and the later addresses are still tried.
                        string senderr = this.SendMailData(pc, pc.FromAddress, to, subject, message);
                        // SendMailData returns an empty string on success. Any other value is the
                        // error text.
                        if (senderr != string.Empty)
                        {
                            strEhlo += (strEhlo != string.Empty ? "\r\n" : string.Empty) + senderr;
                        }
                        else
                        {
                            failuremessage = failuremessage + "送信先" + (i + 1).ToString() + "：" + mails[i].SendAddress + "\r\n";
                        }
                        // The calling thread blocks for 500 ms after each send attempt. Three
                        // recipients with valid addresses add about 1.5 s to this call.
                        Thread.Sleep(500);
                    }
                    else
                    {
                        notmailtext = notmailtext + "送信先" + (i + 1).ToString() + "：" + mails[i].SendAddress + "\r\n";
                    }
                    message = string.Empty;
                }
            }
            //メールが送信できたかのチェック
            if (strEhlo != string.Empty)
            {
                // Inflow(false) is queued through the main form's BeginInvoke. Unlike the call
                // above, it does not check whether the warning window is visible.
                this.BeginInvoke((MethodInvoker)delegate { m_frm.Warning.Inflow(false); });

                // One record per call holds the combined errors of every failed recipient in
                // p_Detail.
                using (DataBaseData db2 = new DataBaseData())
                {
                    db2.p_User.UserID = "自動動作";
                    db2.p_User.FullName = string.Empty;
                    db2.p_Class = "データ欠損警報メール";
                    db2.p_Content = "データ欠損警報メール送信失敗";
                    db2.p_Comment = string.Empty;
                    db2.p_Detail = strEhlo;
                    m_mdbopr.OperationDataBase(db2);
                }

                //サマリに記録
                SummaryData oper = new SummaryData();
                // The same failure text is also added to the summary log through SummaryData.
                oper.MessageWrite(" データ欠損警報メールの送信に失敗しました\r\n" + strEhlo);
            }
            // notmailtext collects addresses the regex rejected; they are saved in the entry's
            // detail.
            if (notmailtext != string.Empty)
            {
                // The invalid-format record is written apart from the failure record, so one call
                // can produce both.
                using (DataBaseData db = new DataBaseData())
                {
                    db.p_User.UserID = "自動動作";
                    db.p_User.FullName = string.Empty;
                    db.p_Class = "データ欠損警報メール送信";
                    db.p_Content = "送信先電子メールアドレスの入力形式が正しくない";
                    db.p_Comment = string.Empty;
                    db.p_Detail = notmailtext;
                    m_mdbopr.OperationDataBase(db);
                }
            }

            if (failuremessage != string.Empty)
            {
                // This records the addresses the mail reached.
                using (DataBaseData db = new DataBaseData())
                {
                    db.p_User.UserID = "自動動作";
                    db.p_User.FullName = string.Empty;
                    db.p_Class = "データ欠損警報メール送信";
                    db.p_Content = "データ欠損警報メール送信";
                    db.p_Comment = string.Empty;
                    db.p_Detail = failuremessage;
                    m_mdbopr.OperationDataBase(db);
                }
            }
        }

        /// <summary>
        /// 受信器のＩＤ文字列を返します
        /// </summary>
        /// <param name="pc"></param>
        /// <param name="receiver"></param>
        /// <returns></returns>
        public string ReceiverIDMessage(PCData pc, ReceiverData receiver)
        {
            // Looks up the receiver in pc.TbRcv with a DataTable.Select filter, with the ID in
            // quotes. Any outcome other than a non-empty name returns "ID:" plus the ID in
            // uppercase hex, for example ID 255 gives "ID:FF".
            string message = string.Empty;
            DataRow[] buf = pc.TbRcv.Select("受信器ID = '" + receiver.ID + "'");
            if (buf.Length > 0)
            {
                // A database null comes back as DBNull, not null. Its ToString() is empty, so such
                // a row ends in the hex fallback at the empty-name check, not in the null branch.
                object name = buf[0]["受信器名称"];
                if (name != null)
                {
                    if (name.ToString() != string.Empty)
                    {
                        message = name.ToString();
                    }
                    else
                    {
                        message = "ID:" + receiver.ID.ToString("X");
                    }
                }
                else
                {
                    message = "ID:" + receiver.ID.ToString("X");
                }
            }
            else
            {
                message = "ID:" + receiver.ID.ToString("X");
            }
            return message;
        }

        /// <summary>
        /// 送信器のＩＤ文字列を返します
        /// </summary>
        /// <param name="pc"></param>
        /// <param name="transmitter"></param>
        /// <returns></returns>
        public string TransmitterIDMessage(PCData pc, TransmitterData transmitter)
        {
            string message = string.Empty;
            object name = string.Empty;
            // Follows the same lookup and fallback rules as ReceiverIDMessage, using pc.TbTrn and
            // the 送信器名称 column. The result is built in an object and turned into a string on
            // return.
            DataRow[] buf = pc.TbTrn.Select("送信器ID = '" + transmitter.ID + "'");
            if (buf.Length > 0)
            {
                name = buf[0]["送信器名称"];
                if (name != null)
                {
                    if (name.ToString() != string.Empty)
                    {
                        name = buf[0]["送信器名称"];
                    }
                    else
                    {
                        name = "ID:" + transmitter.ID.ToString("X");
                    }
                }
                else
                {
                    name = "ID:" + transmitter.ID.ToString("X");
                }
            }
            else
            {
                name = "ID:" + transmitter.ID.ToString("X");
            }

            return name.ToString();
        }

        /// <summary>
        /// メールグループのチェック
        /// </summary>
        /// <param name="mail"></param>
        /// <param name="groupno"></param>
        /// <returns></returns>
        private bool IsMailGroupCheck(MailSetting mail, int groupno)
        {
            // Only group numbers 1 to 6 can match. Any other number, such as 0 or 7, returns false
            // even when every group flag is set.
            if (mail.IsGroup1 && groupno == 1)
            {
                return true;
            }
            if (mail.IsGroup2 && groupno == 2)
            {
                return true;
            }
            if (mail.IsGroup3 && groupno == 3)
            {
                return true;
            }
            if (mail.IsGroup4 && groupno == 4)
            {
                return true;
            }
            if (mail.IsGroup5 && groupno == 5)
            {
                return true;
            }
            if (mail.IsGroup6 && groupno == 6)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// メール送信テスト
        /// </summary>
        private void MailTest()
        {
        }

        /// <summary>
        /// メール送信
        /// </summary>
        /// <param name="pc"></param>
        /// <param name="senderaddr"></param>
        /// <param name="recipientaddr"></param>
        /// <param name="subject"></param>
        /// <param name="body"></param>
        /// <returns></returns>
        public string SendMailData(PCData pc, string senderaddr, string[] recipientaddr, string subject, string body)
        {
            // Fills in an empty attachment path and local EHLO and connect-time values, and
            // discards them once the full overload returns.
            string m_strEHLO = string.Empty;
            long _conntime = 0;
            return this.SendMailData(pc, senderaddr, recipientaddr, subject, body, string.Empty, ref m_strEHLO, ref _conntime);
        }

        /// <summary>
        /// メール送信
        /// </summary>
        /// <param name="pc"></param>
        /// <param name="senderaddr"></param>
        /// <param name="recipientaddr"></param>
        /// <param name="subject"></param>
        /// <param name="body"></param>
        /// <param name="filepath"></param>
        /// <returns></returns>
        public string SendMailData(PCData pc, string senderaddr, string[] recipientaddr, string subject, string body, string filepath)
        {
            // Sends with an attachment, and discards the session text and connect time.
            string m_strEHLO = string.Empty;
            long _conntime = 0;
            return this.SendMailData(pc, senderaddr, recipientaddr, subject, body, filepath, ref m_strEHLO, ref _conntime);
        }

        /// <summary>
        /// メール送信
        /// </summary>
        /// <param name="pc"></param>
        /// <param name="senderaddr"></param>
        /// <param name="recipientaddr"></param>
        /// <param name="subject"></param>
        /// <param name="body"></param>
        /// <param name="_strEHLO"></param>
        /// <returns></returns>
        public string SendMailData(PCData pc, string senderaddr, string[] recipientaddr, string subject, string body, ref string _strEHLO)
        {
            // Hands the session text back to the caller by ref, sends no attachment, and discards
            // the connect time.
            long _conntime = 0;
            return this.SendMailData(pc, senderaddr, recipientaddr, subject, body, string.Empty, ref _strEHLO, ref _conntime);
        }

        /// <summary>
        /// メール送信
        /// </summary>
        /// <param name="pc"></param>
        /// <param name="senderaddr"></param>
        /// <param name="recipientaddr"></param>
        /// <param name="subject"></param>
        /// <param name="body"></param>
        /// <param name="_conntime"></param>
        /// <returns></returns>
        public string SendMailData(PCData pc, string senderaddr, string[] recipientaddr, string subject, string body, ref long _conntime)
        {
            // Hands the connect time back to the caller by ref, sends no attachment, and discards
            // the session text.
            string m_strEHLO = string.Empty;
            return this.SendMailData(pc, senderaddr, recipientaddr, subject, body, string.Empty, ref m_strEHLO, ref _conntime);
        }

        /// <summary>
        /// メール送信
        /// </summary>
        /// <param name="pc"></param>
        /// <param name="senderaddr"></param>
        /// <param name="recipientaddr"></param>
        /// <param name="subject"></param>
        /// <param name="body"></param>
        /// <param name="_strEHLO"></param>
        /// <param name="_conntime"></param>
        /// <returns></returns>
        public string SendMailData(PCData pc, string senderaddr, string[] recipientaddr, string subject, string body, ref string _strEHLO, ref long _conntime)
        {
            // Passes both ref values through, with no attachment.
            return this.SendMailData(pc, senderaddr, recipientaddr, subject, body, string.Empty, ref _strEHLO, ref _conntime);
        }

        /// <summary>
        /// メール送信
        /// </summary>
        /// <param name="pc"></param>
        /// <param name="senderaddr"></param>
        /// <param name="recipientaddr"></param>
        /// <param name="subject"></param>
        /// <param name="body"></param>
        /// <param name="filepath"></param>
        /// <param name="m_strEcho"></param>
        /// <param name="_conntime"></param>
        /// <returns></returns>
        public string SendMailData(PCData pc, string senderaddr, string[] recipientaddr, string subject, string body, string filepath, ref string m_strEcho, ref long _conntime)
        {
            // A new clsMailClient is built for each call, with every SMTP and POP setting copied
            // from pc. A change to pc therefore takes effect on the next send.
            clsMailClient smtp = new clsMailClient();

            smtp.SmtpUserID = pc.SmtpUserName;
            smtp.SmtpPassward = pc.SmtpPassward;
            smtp.PopUserID = pc.PopUserID;
            smtp.PopPassward = pc.PopPassword;
            smtp.SmtpServer = pc.SmtpServer;
            smtp.SmtpPort = pc.SmtpPort;
            smtp.IsSsl = pc.SSLTSL;
            smtp.IsLogin = pc.IsSmtpAuthLogin;
            smtp.IsPlain = pc.IsSmtpAuthPlain;
            smtp.IsCramMd5 = pc.IsSmtpAuthCramMd5;
            smtp.SmtpWaitTime = pc.SmtpWaitTime;
            smtp.SmtpTimeOut = pc.SmtpTimeOut;
            smtp.IsAllLine = pc.IsAllLine;
            smtp.PopServer = pc.PopServer;
            smtp.PopPort = pc.PopPort;


            string message = string.Empty;

            try
            {
                string filename = string.Empty;
                string base64 = string.Empty;
                //添付ファイルがあるかどうか
                if (filepath != string.Empty)
                {
                    //添付ファイル
                    filename = System.IO.Path.GetFileName(filepath);
                    // The whole file is read into memory and Base64-encoded before any connection
                    // is made. A missing file throws here and ends up as the returned message.
                    System.IO.FileStream stream1 = new System.IO.FileStream(filepath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    byte[] buff1 = new byte[stream1.Length];
                    stream1.Read(buff1, 0, buff1.Length);
                    stream1.Close();
                    base64 = Convert.ToBase64String(buff1);
                }

                // The ref text is cleared before the connection attempts. The connect and send
                // calls then receive it by ref.
                m_strEcho = string.Empty;

                // cnt counts connection attempts. The loop below ends at the first empty result or
                // after the third attempt.
                int cnt = 0;
                do
                {
                    // Each attempt waits 200 ms first, the first one included. Fail, fail, succeed
                    // leaves cnt at 3 with an empty message and goes on to send. Three failures
                    // leave the last error, which is then prefixed below.
                    System.Threading.Thread.Sleep(200);
                    cnt++;
                    m_com.DebugText("\r\nSMTPサーバーに接続" + cnt.ToString() + "\r\n");
                    message = string.Empty;
                    message = smtp.SmtpConnect(pc.SmtpEnable, ref m_strEcho, ref _conntime);
                } while (message != string.Empty && cnt < 3);

                // When all connection attempts fail, nothing is sent and the error gets a prefix
                // saying the SMTP connection failed.
                if (message != "")
                {
                    message = "SMTPサーバへの接続に失敗しました。\r\n\r\n" + message;

                    return message;
                }

                message = smtp.SendMail(senderaddr, recipientaddr, subject, body, filename, base64, pc.SmtpEnable, ref m_strEcho);
                // When the send fails, the method returns at once, and SmtpClose is not called for
                // this session.
                if (message != "")
                {
                    return message;
                }

                // The close result is also returned as an error, so a mail that was sent can still
                // be reported as a failure if the close fails.
                message = smtp.SmtpClose();

                if (message != "")
                {
                    return message;
                }

            }
            catch (Exception ex)
            {
                // Any exception, such as a missing attachment file, becomes the returned text.
                // Callers see every failure only as a non-empty string.
                message = ex.Message;
            }
            return message;
        }

        #endregion

        #region　各機器情報処理

        /// <summary>
        /// データを初期化する
        /// </summary>
        private void InitData()
        {
            // Creates the shared helpers and all child windows. The other methods here read these
            // fields, so they rely on this having run first.
            m_counter = new Counter();//フラグ読み込み用のカウント

            m_tree = new RoutingTree(treeNetwork, lstRooting, imgList);//ネットワークツリーの管理

            m_tree.p_cmsPC = cmsPC;

            m_tree.p_cmsReceiverMenu = cmsReceiverMenu;

            m_tree.p_cmsTransmitterMenu = cmsTransmitterMenu;

            m_tree.p_cmsList = cmsTransmitterMenu;

            // Made after the assignment above, this leaves p_cmsList set to cmsList.
            m_tree.p_cmsList = cmsList;

            // Route changes in the tree are handled by tree_ChangeRooting.
            m_tree.ChangeRooting += tree_ChangeRooting;

            m_setting = new SettingData();//設定ファイルの役割

            m_msg = new Message();//文字列情報

            m_msg.p_Ownerform = this;

            m_com = new ComMD();

            // The database helper is given this ComMD instance. PortErrorWatch later replaces
            // m_com without updating this reference.
            m_mdbopr.p_Com = m_com;

            m_iswarningStart = true;

            m_isReconnection = false;

            m_isWatchError = false;

            // All child windows are created here and reused. The Update* methods below check
            // Visible and IsHandleCreated before they touch one.
            m_frm = new ChildForm();//子画面の管理、初期化

            m_frm.IsClose = false;
            m_frm.Itiran = new frmItiran();
            m_frm.ArarmSummary = new frmArarmSummary();
            m_frm.OperationSummary = new frmOpSummary();
            m_frm.TrendGraph = new frmGraph();
            m_frm.DataRead = new frmDataRead();
            m_frm.Passward = new frmPassward();
            m_frm.Transfer = new frmDataTransfer();
            m_frm.DBBackUp = new frmDBBackUp();
            m_frm.CsvExport = new frmCsvExport();
            m_frm.GroupSetting = new frmGroupSetting();
            m_frm.Export = new frmExport();
            m_frm.Import = new frmImport();
            m_frm.Message = new frmMessage();
            m_frm.Command = new frmCommand();
            m_frm.Monitoring = new frmMonitoring();
            m_frm.MonitoringLog = new frmMonitoringLog();
            m_frm.ReceiverTime = new frmReceiverTime();
            m_frm.Warning = new frmWarning();
            m_frm.LogDataText = new frmLogDataText();
            m_frm.TriggerWatch = new frmTriggerWatch();
            m_frm.ManualSave = new frmManualSaveDB();
            m_frm.MailTest = new frmMailTest();
            m_frm.AddDB = new frmAddDB();
            m_frm.LoginStandard = new frmLoginStandard();

            受信器接点警報クリアToolStripMenuItem.Enabled = false;

            // Both status labels are cleared through their helpers, and the other two are cleared
            // directly.
            Status1Clear();//ステートステータスバーに送受信試行状態を表示
            Status2Clear();//ステートステータスバーにメッセージを表示
            statuslabel3.Text = string.Empty;
            statuslabel4.Text = string.Empty;
        }

        /// <summary>
        /// ステートステータスバー内容初期化
        /// </summary>
        public void Status1Clear()
        {
            statuslabel1.Text = string.Empty;
        }

        /// <summary>
        /// ステートステータスバーのメッセージ初期化
        /// </summary>
        private void Status2Clear()
        {
            statuslabel2.Text = string.Empty;
        }

        /// <summary>
        /// 一覧画面にフラグ情報通知
        /// </summary>
        public void UpdateItiranFlag()
        {
            // Hands the list window the current m_data reference and queues UpdateDateFlag on that
            // window's thread. Nothing happens if the window is hidden or has no handle yet.
            if (m_frm.Itiran.Visible)
            {
                m_frm.Itiran.p_data = m_data;
                if (m_frm.Itiran.IsHandleCreated)
                {
                    m_frm.Itiran.BeginInvoke((MethodInvoker)delegate { m_frm.Itiran.UpdateDateFlag(); });
                }
            }
        }

        /// <summary>
        /// 一覧画面にデータ情報通知
        /// </summary>
        public void UpdateItiran(bool isterminalcount)
        {
            if (m_frm.Itiran.Visible)
            {
                m_frm.Itiran.p_data = m_data;
                // Nothing between passes waits, so the 100 passes check the same flag one after
                // another. The update is queued at most once.
                for (int i = 0; i < 100; i++)
                {
                    if (m_frm.Itiran.IsHandleCreated)
                    {
                        m_frm.Itiran.BeginInvoke((MethodInvoker)delegate { m_frm.Itiran.UpdateDateData(isterminalcount); });
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 一覧画面のアニメーション表示
        /// </summary>
        public void UpdateItiranAnime()
        {
            if (m_frm.Itiran.Visible)
            {
                if (m_frm.Itiran.IsHandleCreated)
                {
                    m_frm.Itiran.BeginInvoke((MethodInvoker)delegate { m_frm.Itiran.ItiranAnime(); });
                }
            }
        }

        /// <summary>
        /// データ読取り画面にフラグ情報通知
        /// </summary>
        public void UpdateDataReadFlag()
        {
            if (m_frm.DataRead.Visible)
            {
                m_frm.DataRead.p_data = m_data;
                // Uses the same pattern as UpdateItiran: at most one queued UpdateDateFlag, with
                // no waiting between checks.
                for (int i = 0; i < 100; i++)
                {
                    if (m_frm.DataRead.IsHandleCreated)
                    {
                        m_frm.DataRead.BeginInvoke((MethodInvoker)delegate { m_frm.DataRead.UpdateDateFlag(); });
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// データ読取り画面に各情報通知
        /// </summary>
        public void UpdateDataRead(bool isterminalcount)
        {
            if (m_frm.DataRead.Visible)
            {
                m_frm.DataRead.p_data = m_data;
                // Queues at most one grid refresh. isterminalcount is passed through to
                // UpdateDataGridView.
                for (int i = 0; i < 100; i++)
                {
                    if (m_frm.DataRead.IsHandleCreated)
                    {
                        m_frm.DataRead.BeginInvoke((MethodInvoker)delegate { m_frm.DataRead.UpdateDataGridView(isterminalcount); });
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// ファイルエクスポート画面に情報通知
        /// </summary>
        public void UpdateCSV(bool isperiod)
        {
            if (m_frm.CsvExport.Visible)
            {
                m_frm.CsvExport.p_data = m_data;
                if (m_frm.CsvExport.IsHandleCreated)
                {
                    // The delegate reads m_data.PC.TbTrn when it runs on the export window's
                    // thread, not when it is queued.
                    m_frm.CsvExport.BeginInvoke((MethodInvoker)delegate { m_frm.CsvExport.TransmitterInfoSetting(m_data.PC.TbTrn, isperiod); });
                }
            }
        }

        /// <summary>
        /// 送信器情報をまとめて更新
        /// </summary>
        /// <param name="terminalcount"></param>
        /// <param name="infos"></param>
        private void UpdateTransmitterInfoAll(int terminalcount, List<TransmitterInfo[]> infos)
        {
            // In test mode the tree info is left as it is.
            if (m_data.IsTestMode) return;

            ExTreeNode nodpc = m_nodPC;
            // With no receiver node under the PC node, there is nothing to update.
            if (nodpc.Nodes.Count <= 0)
            {
                return;
            }

            // infos must line up with trees index by index, and each inner array with its node
            // array. A shorter list or array throws, the error is logged, and the tree refresh
            // still runs.
            List<ExTreeNode[]> trees = m_data.GetPcRootNode((ExTreeNode)nodpc.Nodes[0]);
            try
            {
                for (int i = 0; i < trees.Count; i++)
                {
                    ExTreeNode[] nod = trees[i];
                    TransmitterInfo[] info = infos[i];
                    for (int j = 0; j < nod.Length; j++)
                    {
                        // Each node gets its own clone, so nodes never share one TransmitterInfo
                        // instance.
                        nod[j].Info = info[j].Clone();
                    }
                    trees[i] = (ExTreeNode[])nod.Clone();
                }
                // m_data's receiver and terminal arrays are rebuilt from the changed tree.
                MenuUpdate(UpdateType.Tree);
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("SetTransmitterInfoAll",ex);
            }
            // The tree repaint is queued on the UI thread after the try block, so it runs even
            // when the update failed.
            this.BeginInvoke((MethodInvoker)treeNetwork.Refresh);
        }

        /// <summary>
        /// 送信器情報を一つ更新
        /// </summary>
        /// <param name="_terminal"></param>
        /// <param name="infos"></param>
        public void UpdateTransmitterInfoOne(ExTreeNode _terminal, List<TransmitterInfo[]> infos)
        {
            try
            {
                _terminal.Transmitter.Clone();

                // Only the first node array and the first info array are used, and they are paired
                // element by element.
                List<ExTreeNode[]> trees = m_data.GetTerminalRootNode(_terminal);
                ExTreeNode[] nod = trees[0];
                TransmitterInfo[] info = infos[0];
                for (int j = 0; j < nod.Length; j++)
                {
                    nod[j].Info = info[j].Clone();
                }
                MenuUpdate(UpdateType.Tree);
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("UpdateTransmitterInfoOne", ex);
            }
            this.BeginInvoke((MethodInvoker)treeNetwork.Refresh);
        }

        /// <summary>
        /// 情報更新
        /// </summary>
        /// <param name="mode"></param>
        public void MenuUpdate(UpdateType mode)
        {
            // Only Tree and Group are handled. Any other UpdateType leaves m_data unchanged.
            switch (mode)
            {
                case UpdateType.Tree:
                    // グローバル共有領域への上書きを避けて、準備はローカ
                    // ル変数で行う。そして最後にグローバル変数へ反映す
                    // る。
                    PCData _pc = m_data.PC.Clone();
                    UserData _user = m_data.User.Clone();
                    Security _sec = m_data.Security.Clone();
                    GroupData _gro = m_data.Group.Clone();

                    // The four clones are taken before m_data.Dispose() and put back after it, so
                    // the same m_data instance keeps copies of them after the call.
                    m_data.Dispose();
                    m_data.PC = _pc;
                    m_data.User = _user;
                    m_data.Security = _sec;
                    m_data.Group = _gro;

                    m_data.Receivers = new ExTreeNode[0];
                    // Receivers is rebuilt from the PC node's children and starts as an empty
                    // array.
                    m_data.Receivers = m_data.AllReceiver(m_nodPC.Nodes);

                    if (m_nodPC.Nodes.Count > 0)
                    {
                        // Terminals is rebuilt only when the PC node has a child and the tree's
                        // p_ChangeCheck is false. Otherwise this call does not assign Terminals.
                        if (!m_tree.p_ChangeCheck)
                        {
                            m_data.Terminals = new ExTreeNode[0];
                            // The walk starts at the first receiver node, with 1 as AllTerminal's
                            // second argument.
                            m_data.Terminals = m_data.AllTerminal((ExTreeNode)m_nodPC.Nodes[0], 1);
                        }
                    }
                    break;
                case UpdateType.Group:
                    // m_data is replaced as a whole by the data the group-setting window returns.
                    m_data = m_frm.GroupSetting.GetData();
                    break;
            }
        }

        #endregion

        #region　計測器との通信

        /// <summary>
        /// 要求メッセージがタイムアウトしたら、COMポートに接続する
        /// </summary>
        private bool ComPortAcsess()
        {
            string message = string.Empty;
            SettingData setting = new SettingData();
            // The port search uses the current PC settings. The port it finds is saved to the
            // database on both outcomes.
            m_com.PC = m_data.PC;
            using (LogDataDb m_db = new LogDataDb())
            {
                message = m_com.PortAutoSerach();
                // An empty result from PortAutoSerach resets portopenCount and isWatch and returns
                // false. A non-empty result returns true, which PortErrorWatch follows with
                // WatchComUsual.
                if (message == string.Empty)
                {
                    this.m_counter.portopenCount = 0;
                    this.m_counter.isWatch = false;
                    m_db.UpdateSerilPort(m_com.PC.SerialPort);
                    return false;
                }
                m_db.UpdateSerilPort(m_com.PC.SerialPort);
            }

            return true;
        }

        /// <summary>
        /// 検出数、未登録数を読取り
        /// </summary>
        private bool ComFlag()
        {

            // In test mode ComFlag returns true without any device read.
            if (m_data.IsTestMode)
            {
                return true;
            }
            bool result;
            // The reads run in a fixed order: terminal count, unregistered count, receiver
            // warnings, then manual flags. The first failure stops the rest.
            result = m_com.TerminalCountRead(m_flag);
            if (!result)
            {
                return false;
            }

            result = m_com.NoTerminalCountRead(m_flag);
            if (!result)
            {
                return false;
            }
            // The manual registration window is updated on the UI thread. The delegate reads
            // m_flag.TerminalCount when it runs, which may be after the later reads below.
            this.BeginInvoke((MethodInvoker)delegate
            {
                if (m_frmMannualTrn.Visible)
                {
                    m_frmMannualTrn.RegEnable(m_flag.TerminalCount);
                }
            });
            result = m_com.ReceiverWarningRead(m_flag);
            if (!result)
            {
                return false;
            }
            //手動登録判定
            if (m_isManual)
            {
                // Manual flags are read only while m_isManual is set.
                result = m_com.ManualFlagRead(m_flag);
                if (!result)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 時計を標準/同期の切替処理
        /// </summary>
        private bool GetClock(PCData _pc)
        {
            ReceiverData receiver = new ReceiverData();
            bool result;

            // With ClockSync on, the PC's time is written to the device. With it off, the device
            // time is read and copied to the first receiver.
            if (_pc.ClockSync)
            {
                ThreadingMonitorEnter();
                try
                {
                    result = ComClock(true, receiver);
                    if (!result)
                    {
                        WatchComError();
                        // The finally block still runs on this early return, so the lock is
                        // released and clockCount is reset.
                        return false;
                    }
                    receiver.Clock = DateTime.Now;
                }
                catch (Exception ex)
                {
                    m_debug.DebugLog(ex);
                }
                finally
                {
                    ThreadingMonitorExit();
                    // clockCount is reset on every path, so a failed clock access also waits a
                    // full interval before the next try.
                    m_counter.clockCount = 0;
                }
            }
            else
            {
                ThreadingMonitorEnter();
                try
                {
                    result = ComClock(false, receiver);
                    if (!result)
                    {
                        m_counter.clockCount = 0;
                        WatchComError();
                        return false;
                    }
                    if (m_data.Receivers.Length > 0)
                    {
                        // Only the first receiver gets the time that was read. Nothing is copied
                        // when no receivers are loaded.
                        m_data.Receivers[0].Receiver.Clock = receiver.Clock;
                    }
                }
                catch (Exception ex)
                {
                    m_debug.DebugLog(ex);
                }
                finally
                {
                    ThreadingMonitorExit();
                    m_counter.clockCount = 0;
                }
            }
            // BaseTime takes receiver.Clock. On the sync path that is the PC time set just after
            // the write.
            _pc.BaseTime = receiver.Clock;
            return true;
        }

        /// <summary>
        /// 子機フラグの一括処理
        /// </summary>
        private bool ComTerminalAllFlag()
        {
            if (m_data.IsTestMode)
            {
                return true;
            }
            try
            {
                bool result;
                ExTreeNode[] _terminals = m_data.Terminals;
                // Reads every terminal's flags into the node array and m_flag. A failure is
                // reported through WatchComError.
                result = m_com.TerminalFlagAllRead(_terminals, m_flag);
                if (!result)
                {
                    WatchComError();
                    return false;
                }

                //'自動収録開始中かどうかを調べる
                int i = 0;
                // While automatic or manual log collection is running, LogFlagCheck is asked only
                // for terminals whose IsLogEnd is still false. Once set, it stays set here.
                if (m_isautologcollected || m_ismanuallogcollected)
                {
                    for (i = 0; i < _terminals.Length; i++)
                    {
                        if (!_terminals[i].Transmitter.TotalFlag.IsLogEnd)
                        {
                            _terminals[i].Transmitter.TotalFlag.IsLogEnd = this.LogFlagCheck(_terminals[i]);
                        }
                    }
                }
                // The list and data-read windows get the new flags when they are visible.
                UpdateItiranFlag();//'一覧画面に通知(フラグ)
                UpdateDataReadFlag();
            }
            catch (Exception ex)
            {
                m_debug.DebugLog(ex);
                WatchComError();
                return false;
            }
            return true;
        }

        /// <summary>
        /// 計測器の日時を読み書きする
        /// </summary>
        /// <param name="iswrite"></param>
        private bool ComClock(bool iswrite, ReceiverData receiver)
        {
            if (m_data.IsTestMode)
            {
                return true;
            }
            bool result;
            if (iswrite)
            {
                // The write path stamps receiver.Clock with the PC time and writes that value to
                // the device. The read path fills receiver.Clock from the device.
                receiver.Clock = DateTime.Now;
                result = m_com.ClockWrite(receiver);
                if (!result)
                    return false;
            }
            else
            {
                result = m_com.ClockRead(receiver);
                if (!result)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// 計測現況取得
        /// </summary>
        /// <param name="terminalcount"></param>
        private bool ComStatusAll(int terminalcount)
        {
            if (m_data.IsTestMode)
            {
                return true;
            }
            // With no terminals, no device read is made. Only m_data's receiver and terminal lists
            // are rebuilt.
            if (terminalcount <= 0)
            {
                MenuUpdate(UpdateType.Tree);
                return true;
            }
            bool result;
            List<TransmitterInfo[]> infos = new List<TransmitterInfo[]>();
            infos.Clear();
            ExTreeNode nodroot = (ExTreeNode)treeNetwork.Nodes[0].Nodes[0];
            // ComInfoReadAll fills infos with one array per tree branch, and
            // UpdateTransmitterInfoAll then applies them to the nodes.
            result = m_com.ComInfoReadAll(terminalcount, infos);
            if (!result)
            {
                return false;
            }
            UpdateTransmitterInfoAll(terminalcount, infos);
            return result;
        }

        /// <summary>
        /// 計測現況を一つ取得
        /// </summary>
        /// <param name="terminalcount"></param>
        /// <param name="_terminal"></param>
        private bool ComStatusOne(int terminalcount, ExTreeNode _terminal)
        {
            if (m_data.IsTestMode)
            {
                return true;
            }
            List<TransmitterInfo[]> infos = new List<TransmitterInfo[]>();
            infos.Clear();
            // ComWarningData passes a 1-based terminal number here as terminalcount.
            bool result = m_com.ComInfoReadOne(terminalcount, infos);
            if (!result)
            {
                return false;
            }
            UpdateTransmitterInfoOne(_terminal, infos);
            // After the single-terminal update, the list window refreshes its data with false.
            UpdateItiran(false);
            return result;
        }

        /// <summary>
        /// モニタリングデータ取得
        /// </summary>
        /// <returns></returns>
        public bool ComMonitorData(int terminalno, ExTreeNode terminal)
        {
            bool result = m_com.MonitoringData(terminalno, terminal);
            if (!result)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// モニタリングデータを取得する
        /// </summary>
        /// <returns></returns>
        private bool ComAllMonitorData(ExTreeNode[] _terminals)
        {
            // Terminals are numbered from 1 in array order. For each terminal, monitoring data is
            // read, then warning data, then WarnngMessage is called with false. The first failure
            // skips all remaining terminals. In test mode the loop does nothing and returns true.
            for (int i = 0; i < _terminals.Length; i++)
            {
                if (!m_data.IsTestMode)
                {
                    //モニタリングデータの取得
                    bool result = ComMonitorData(i + 1, _terminals[i]);
                    if (!result)
                    {
                        return false;
                    }
                    result = ComTerminalWarningData(i + 1, _terminals[i]);
                    if (!result)
                    {
                        return false;
                    }
                    // Uses m_data.Receivers[0], so at least one receiver must be loaded.
                    WarnngMessage(m_data.PC, m_data.Receivers[0], _terminals[i], false);
                }
            }
            return true;
        }

        /// <summary>
        /// 警報データ取得
        /// </summary>
        /// <param name="_terminals"></param>
        /// <returns></returns>
        private bool ComWarningData(ExTreeNode[] _terminals)
        {
            bool result;
            int i;
            try
            {
                //警報アップデートがあったかどうか、
                for (i = 0; i < _terminals.Length; i++)
                {
                    // Only terminals with IsWarningUpdate set are handled. The flag is cleared and
                    // IsNewWarning is set before the read, so the update is not picked up again on
                    // the next pass.
                    if (_terminals[i].Transmitter.TotalFlag.IsWarningUpdate)
                    {
                        _terminals[i].Transmitter.TotalFlag.IsWarningUpdate = false;
                        _terminals[i].Transmitter.TotalFlag.IsNewWarning = true;
                        m_com.DebugText("\r\n発生PC時間" + DateTime.Now.ToString() + "\r\n");
                        //'警報情報を取得
                        result = ComTerminalWarningData((i + 1), _terminals[i]);
                        if (!result)
                            return false;
                        // A Warning.Version of 255 leaves Transmitter.Version unchanged.
                        if (_terminals[i].Warning.Version != 255)
                        {
                            _terminals[i].Transmitter.Version = _terminals[i].Warning.Version;
                        }
                        //'送受信器情報を再取得
                        result = ComStatusOne((i + 1), _terminals[i]);
                        if (!result)
                            return false;
                        //'警報履歴に書込む
                        DateTime start = new DateTime();
                        // A default DateTime (year 1) as EndDate returns true at once. Later
                        // terminals in this pass are not handled here and keep their
                        // IsWarningUpdate flag for a later call.
                        if (start.CompareTo(_terminals[i].Warning.EndDate) == 0)
                            return true;
                        //ここで名前を記録する
                        DataRow[] buf = m_data.PC.TbTrn.Select("送信器ID = '" + _terminals[i].Warning.ID + "'");
                        if (buf.Length > 0)
                        {
                            _terminals[i].Warning.Name = buf[0]["送信器名称"].ToString();
                        }
                        this.WarnngMessage(m_data.PC, m_data.Receivers[0], _terminals[i], true);
                        // The history database is disposed in finally. m_isGetWarningData becomes
                        // true only when the insert reports success.
                        LogDataDb mdb = new LogDataDb();//通信記録のイベント
                        try
                        {
                            bool setting = false;
                            setting = mdb.InsertWarningHistory(_terminals[i].Warning);
                            if (setting)
                            {
                                m_isGetWarningData = true;
                            }
                        }
                        finally
                        {
                            mdb.Dispose();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and the method still returns true. Callers see false only
                // when a device read returns false.
                m_debug.DebugLog(ex);
            }
            return true;
        }

        /// <summary>
        /// 計測器の警報データを読み込む
        /// </summary>
        /// <returns></returns>
        private bool ComTerminalWarningData(int terminalno, ExTreeNode terminal)
        {
            // Forwards to m_com.WarningData with the 1-based terminal number, and returns its
            // result as it is.
            bool result = m_com.WarningData(terminalno, terminal);
            if (!result)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region　監視動作処理

        /// <summary>
        /// ポートオープン失敗表示用
        /// </summary>
        private void PortErrorWatch()
        {
            if (m_data.IsTestMode)
            {
                return;
            }
            // Runs only when no watch is in progress and portopenCount has reached 50.
            if (!m_counter.isWatch && m_counter.portopenCount >= 50)//50
            {
                try
                {
                    this.ThreadingMonitorEnter();
                    // A new ComMD replaces the old one under the lock. It is connected to this
                    // form and to the command and trigger windows, and its PC is set in
                    // ComPortAcsess.
                    m_com = new ComMD();
                    m_com.p_owner = this;

                    m_com.p_frmcom = m_frm.Command;
                    m_com.p_frmTrigger = m_frm.TriggerWatch;
                    bool result = ComPortAcsess();

                    // A false result resets the counters and returns without calling
                    // WatchComUsual.
                    if (!result)
                    {
                        this.m_counter.portopenCount = 0;
                        this.m_counter.isWatch = false;
                        return;
                    }
                    WatchComUsual();

                    m_counter.portopenCount = 0;
                }
                catch (Exception ex)
                {
                    m_debug.DebugLog(ex);
                }
                finally
                {
                    this.ThreadingMonitorExit();
                }
            }
        }

        /// <summary>
        /// 時計の監視
        /// </summary>
        private bool WatchClock()
        {
            try
            {
                if (m_data.IsTestMode)
                {
                    return true;
                }
                int clockcount = 0;
                if (m_data.PC.ClockSync)
                {
                    // The threshold is 9000 counts with ClockSync on and 50 with it off. With sync
                    // on, BaseTime is also set to the PC time on every call.
                    clockcount = 9000;
                    m_data.PC.BaseTime = DateTime.Now;
                }
                else
                {
                    clockcount = 50;
                }

                if (!m_counter.isWatch && m_counter.clockCount >= clockcount)
                {
                    // GetClock's result is not checked here, and WatchClock always returns true.
                    GetClock(m_data.PC);
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog(ex);
                m_counter.clockCount = 0;
            }
            return true;
        }

        /// <summary>
        /// 子機の状態を読み込む
        /// </summary>
        /// <returns></returns>
        private bool WatchDebug()
        {
            if (m_data.IsTestMode)
            {
                return true;
            }
            // The terminal status is read only while the trigger-watch window is open.
            if (!m_frm.TriggerWatch.Visible)
                return true;
            bool result;
            int count = 50;

            if (m_isTerminalFlagRead)
            {
                // The threshold drops from 50 to 20 counts while m_isTerminalFlagRead is set.
                count = 20; //測定中の個数読み込みなどしてないので10秒ごとでよい
            }
            if (!m_counter.isWatch && m_counter.debugCount >= count)
            {
                this.ThreadingMonitorEnter();
                try
                {
                    result = m_com.TerminalStatusRead(m_flag);
                    if (!result)
                    {
                        // On this early return, finally still releases the lock and resets
                        // debugCount.
                        return false;
                    }

                }
                catch (Exception ex)
                {
                    m_debug.DebugLog(ex);
                }
                finally
                {
                    this.ThreadingMonitorExit();
                    m_counter.debugCount = 0;
                }
            }
            return true;
        }

        /// <summary>
        /// フラグ読み込みするかどうか
        /// </summary>
        public bool m_isFlagCheck   //「データ取り出し」「通信テスト」でフラグを読み込む必要があるので
        {
            get
            {
                // Setting this to true makes the next WatchFlag run no matter what the count or
                // isWatch is. WatchFlag clears the field again.
                return m_isflagcheck;
            }
            set
            {
                m_isflagcheck = value;
            }
        }

        /// <summary>
        /// フラグ数のみ読み込む
        /// </summary>
        /// <returns></returns>
        private bool WatchFlag()
        {
            bool result;
            int count = 50;

            if (m_data.IsTestMode)
            {

                return true;
            }

            if (m_isTerminalFlagRead)
            {
                // The threshold drops from 50 to 30 counts while m_isTerminalFlagRead is set.
                count = 30; //測定中の個数読み込みなどしてないので15秒ごとでよい
            }


            /////////////////////////////////////
            //□「データ取り出し」or「通信テスト」O
            //すべての子機の残りを読むとき
            //　　　count≧30
            //子機の測定中個数を読むとき
            //　　　count≧30
            //
            //□「データ取り出し」or「通信テスト」X
            //すべての子機の残りを読むとき
            //　　　count≧50
            //子機の測定中個数を読むとき
            //　　　count≧30
            /////////////////////////////////////

            if (!m_counter.isWatch && m_counter.flagCount >= count || m_isflagcheck)
            {
                // Because && binds tighter than ||, m_isflagcheck alone starts this block even
                // while isWatch is set. The counter and the force flag are cleared before the lock
                // is taken, including when the read then fails.
                m_counter.flagCount = 0;
                m_isflagcheck = false;
                this.ThreadingMonitorEnter();
                try
                {

                    // When receivers are known, the device's receiver ID must match the first
                    // loaded receiver. A device that answers with another ID is treated as a
                    // communication error.
                    if (m_data.Receivers.Length > 0)
                    {
                        ReceiverData rece = new ReceiverData();
                        result = m_com.ReceiverIDRead(rece);
                        if (!result)
                        {
                            WatchComError();
                            return false;
                        }
                        if (m_data.Receivers[0].Receiver.ID != rece.ID)
                        {
                            WatchComError();
                            return false;
                        }
                    }



                    // When FlagProcess fails, WatchComError is called both inside FlagProcess and
                    // here.
                    result = FlagProcess();
                    if (!result)
                    {
                        WatchComError();

                        return false;
                    }

                }
                catch (Exception ex)
                {
                    // Exceptions are logged, the lock is released, and WatchFlag returns true.
                    m_debug.DebugLog(ex);
                }
                finally
                {
                    this.ThreadingMonitorExit();
                }
            }
            return true;
        }

        /// <summary>
        /// フラグの一連処理
        /// </summary>
        /// <returns></returns>
        public bool FlagProcess()
        {
            // Each step runs only after every earlier step has returned true.
            bool result = ComFlag();//検出数、未登録数、警報情報を読取り
            if (!result)
            {
                WatchComError();
                return false;
            }
            //警報監視開始後以降に検出台数が増えたかどうかを比較するため
            result = TreeRegProcess();
            if (!result)
            {
                WatchComError();
                return false;
            }
            result = ComTerminalAllFlag();//子機フラグの一括処理
            if (!result)
            {
                WatchComError();
                return false;
            }
            // A failure in WarningWatch or WatchMonitorData returns false without calling
            // WatchComError here, unlike the three steps above.
            result = WarningWatch();//警報監視
            if (!result)
                return false;
            result = WatchMonitorData();//モニタリング監視
            if (!result)
                return false;
            return true;
        }

        #endregion

        #endregion


    }
}
