/*
 * Keeps the main form's routing tree, alarm display, alarm mail and automatic log collection in
 * step with the communication layer. Most methods here return a bool that is false when a
 * communication step failed. TreeRegProcess compares the registered transmitters in
 * m_data.Terminals with the count reported in m_flag, and then rebuilds the tree, adds single
 * nodes or refreshes the unconnected list. WatchComError empties the data and marks the error
 * state, and WatchComUsual sets m_isReconnection so that the next tree update rebuilds everything.
 * Alarm ticks run WarningWatch, then FlushWarning, then MailWarning, and these share m_oneflush,
 * m_iswarningMail and m_onemail across calls. LogStartWatch combines LogAutoCollectionTrigger with
 * the m_islogDataAuto/m_logonecollect pair so that LogDataAutoRead runs once per scheduled minute.
 */
using System;
using System.Windows.Forms;

namespace AnalysisMD
{
    public partial class frmMenu : ctl.BaseForm
    {
        #region ツリー更新

        /// <summary>
        /// ツリーの更新処理
        /// </summary>
        private bool TreeRegProcess()
        {
            // Takes one of three branches. If fewer terminals are registered than reported, or a
            // reconnection is pending, it adds nodes or rebuilds. If more are registered than
            // reported, it rebuilds the whole tree. Otherwise it refreshes only an
            // unconnected-node list that is longer than reported. A failing step returns false; an
            // exception is logged and the method returns true.
            bool blnRet;
            // Only the call that set the busy flag clears it.
            bool isregowner = false;

            // ツリー更新処理
            try
            {
                // 登録済み送信器数に実送信器数満たなければ →　ツリー更新
                if ((m_data.Terminals.Length < m_flag.TerminalCount) || m_isReconnection)
                {
                    // 更新中なら処理しない
                    if (m_isregduring)
                    {
                        // Another update is in progress. The flag counter is reset and the call
                        // reports success without touching the busy flag, which belongs to the
                        // running update.
                        m_counter.flagCount = 0;
                        return true;
                    }

                    // Claims the busy flag; isregowner records the claim for the finally block at
                    // the end.
                    m_isregduring = isregowner = true;

                    // 送受信接続
                    if (m_isReconnection)
                    {
                        // Cleared before the rebuild, so the next call chooses its branch by the
                        // counts alone, whatever this rebuild returns.
                        m_isReconnection = false;
                        // The wait form is created here but shown and set up on the UI thread. The
                        // tree and both menus stay disabled while the receiver connection runs.
                        var _frm = new frmWaitForm();
                        BeginInvoke(new MethodInvoker(() =>
                        {
                            treeNetwork.Enabled = false;
                            無線経路ツリーToolStripMenuItem.Enabled = false;
                            ヘルプToolStripMenuItem.Enabled = false;
                            _frm.Show();
                            _frm.TopMost = true;
                            _frm.Message = "受信器接続中";
                        }));
                        try
                        {
                            // 未接続送信器のリスト
                            blnRet = this.ChangeNoneTransmitter();
                            // The finally below still closes the wait form and re-enables the
                            // controls after these early returns.
                            if (!blnRet) return false;

                            // ルーティングツリー作成
                            blnRet = InitRootingTree();
                            if (!blnRet) return false;
                        }
                        finally
                        {
                            // Queued after the work, so the wait form closes and the controls come
                            // back on every exit from the try, including exceptions.
                            BeginInvoke(new MethodInvoker(() =>
                            {
                                _frm.Close();
                                treeNetwork.Enabled = true;
                                ヘルプToolStripMenuItem.Enabled = true;
                                無線経路ツリーToolStripMenuItem.Enabled = true;
                                UpdateItiranAnime();
                            }));
                        }
                    }
                    else
                    {
                        // When m_tree reports a change, ReturnTree runs on the UI thread through
                        // Invoke and finishes before any node is added.
                        if (m_tree.p_ChangeCheck)
                            Invoke(new MethodInvoker(() => { this.ReturnTree(); }));
                        MenuUpdate(UpdateType.Tree);

                        // 登録済み送信器数を確認する
                        var n = m_data.Terminals.Length;

                        // 登録された送信器のノードを取得する
                        for (var i = 0; i < ((m_flag.TerminalCount - n)); i++)
                        {
                            // Terminal IDs are 1-based and continue after the registered ones.
                            // With 2 registered and 5 reported, the loop adds IDs 3, 4 and 5.
                            var j = n + i + 1;

                            // 送信器登録処理
                            blnRet = AddRootingTreeNode(n + i + 1);
                            if (!blnRet) return false;
                            // Stops when adding did not raise the registered count to j. For
                            // example, if the list still holds 2 entries after ID 3 was added, the
                            // remaining IDs are left for a later call.
                            if (m_data.Terminals.Length < j) break;
                        }


                        // データ取得日時が変更されたら表示する
                        UpdateDataRead(true);
                    }

                    // Reached only when every step of the branch succeeded; the early returns skip
                    // this status clear.
                    BeginInvoke(new MethodInvoker(() => { this.Status2Clear(); }));
                }
                    // 送信器登録を解除する（送信IDを変えた場合）
                else if ((m_data.Terminals.Length > m_flag.TerminalCount))
                {
                    // 未接続送信器のリスト
                    blnRet = this.ChangeNoneTransmitter();
                    // Applies when more terminals are registered than reported, for instance after
                    // a transmitter ID change. The unconnected list is rebuilt first, then the
                    // whole tree.
                    if (!blnRet) return false;

                    // ルーティングツリー作成
                    blnRet = this.InitRootingTree();
                    if (!blnRet) return false;
                    BeginInvoke(new MethodInvoker(() => { this.Status2Clear(); }));
                }
                  // 未接続送信器をツリーから削除する
                else if (m_nodNoneTransmitter.Length > m_flag.NoTerminalCount)
                {
                    // 未接続送信器のリスト
                    blnRet = ChangeNoneTransmitter();
                    // The counts match, but the unconnected list holds more nodes than m_flag
                    // reports, so only that list is rebuilt.
                    if (!blnRet) return false;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from any branch end here; the method then returns true after logging.
                m_debug.DebugLog("TreeRegProcess", ex);
            }
            finally
            {
                // The finally clears the busy flag on every exit of the call that set it, including
                // the early returns and the nested branch, so a failed update never blocks later
                // ones, and a call that returned because an update runs leaves it set.
                if (isregowner) m_isregduring = false;
            }
            return true;
        }
        #region 未接続送信器のリスト

        /// <summary>
        /// 未接続送信器表示
        /// </summary>
        private bool ChangeNoneTransmitter()
        {
            // 未登録送信器を作る
            bool blnRet = CreateNoneTransmitterList(m_flag.NoTerminalCount);
            // CreateNoneTransmitterList builds m_nodNoneTransmitter from the reported count. On
            // failure WatchComError runs, and on the first error it clears the terminal and
            // receiver data.
            if (!blnRet)
            {
                WatchComError();
                return false;
            }
            // The tree gets the new node array first; UpdateList is then queued on the UI thread
            // without waiting.
            m_tree.p_NoTransmitterNode = m_nodNoneTransmitter;
            BeginInvoke(new MethodInvoker(this.UpdateList));
            return true;
        }
        #endregion

        /// <summary>
        /// ルーティングツリー作成
        /// </summary>
        private bool InitRootingTree()
        {
            // Rebuilds the tree from scratch and then refreshes state in a fixed order: nodes, UI
            // tree, COM status of all transmitters, monitor data, and finally the list, data-read
            // and log-loss displays. A failing communication step runs WatchComError and returns
            // false, and the later steps are not done.
            bool blnRet;

            // ツリーの作成
            try
            {
                // ツリーを作成する
                blnRet = CreateTreeNode(m_flag.TerminalCount);
                if (!blnRet)
                {
                    WatchComError();
                    return false;
                }

                // 送信器データが消えるため登録途中の画面を閉じる
                if (m_data.Terminals.Length > m_flag.TerminalCount)
                    Invoke(new MethodInvoker(CloseSettingForm));

                // UpdateTree runs through Invoke, so it finishes on the UI thread before the COM
                // status queries below start.
                MenuUpdate(UpdateType.Tree);
                m_tree.p_PCNode = m_nodPC;

                //　ツリー更新
                Invoke(new MethodInvoker(this.UpdateTree));

                // 送信器のCOMポート設定
                blnRet = ComStatusAll(m_flag.TerminalCount);
                if (!blnRet)
                {
                    WatchComError();
                    return false;
                }

                // 電池電圧取得
                blnRet = ComAllMonitorData(m_data.Terminals);
                if (!blnRet)
                {
                    WatchComError();
                    return false;
                }

                // The list and data-read views are refreshed only after both COM passes succeeded.
                UpdateItiran(true);

                // データ取得日時が変更されたら表示する
                UpdateDataRead(true);

                // ログデータ欠落警報確認
                LogDataLossWarningAll(m_data.Terminals, m_data.PC);

                // The registration menu item is hidden for communication version 1 and shown for
                // any other version.
                BeginInvoke(new MethodInvoker(() =>
                {
                    if (m_com.Version == 1)
                    {
                        送信器登録NToolStripMenuItem.Visible = false;
                    }
                    else
                    {
                        送信器登録NToolStripMenuItem.Visible = true;
                    }
                }));
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("InitRootingTree", ex);
            }
            return true;
        }

        /// <summary>
        /// 送信器ノードの追加（送信器が追加された時）
        /// </summary>
        /// <param name="startterminal">送信器ID</param>
        private bool AddRootingTreeNode(int startterminal)
        {
            // Registers one new transmitter, waits for it to appear in m_data.Terminals and then
            // queries it. The new terminal is taken to be the last array element. Any exception is
            // logged and reported as false.
            try
            {
                bool blnRet;
                var addData = new ExTreeNode();

                // 送信器が増えたときの情報登録
                blnRet = CreateAddTreeNode(startterminal, addData);
                if (!blnRet)
                {
                    WatchComError();
                    return false;
                }

                // Count before polling; the loop below watches for the array to grow past it.
                var terminalcount2 = m_data.Terminals.Length;

                // Polls at most 30 times. Each round calls MenuUpdate and pumps the message queue
                // with Application.DoEvents, with no other delay between rounds.
                for (var i = 0; i < 30; i++)
                {
                    MenuUpdate(UpdateType.Tree);

                    if (terminalcount2 < m_data.Terminals.Length) break;
                    Application.DoEvents();
                }

                var newterminals = m_data.Terminals;
                // If the terminal still has not appeared, for example startterminal 4 with only 3
                // entries, the method returns true without further work. TreeRegProcess's length
                // check then ends its loop.
                if (newterminals.Length < startterminal) return true;

                // From here the last array entry stands for the new transmitter, and startterminal
                // is its ID in every call.
                UpdateItiran(true);

                // 監視データがあればメッセージを表示する
                blnRet = ComMonitorData(startterminal, newterminals[newterminals.Length - 1]);
                if (!blnRet) return false;

                // バージョン2対応
                blnRet = ComTerminalWarningData(startterminal, newterminals[newterminals.Length - 1]);
                // The warning messages below run only after both reads succeeded. WarnngMessage
                // takes Receivers[0], so an empty receiver array throws and the catch returns
                // false.
                if (!blnRet) return false;

                //警報メッセージ
                WarnngMessage(m_data.PC, m_data.Receivers[0], newterminals[newterminals.Length - 1], false);

                // ログ欠落警報
                LogDataLossWarning(newterminals[newterminals.Length - 1], m_data.PC, true);

                // COMポート設定
                blnRet = ComStatusOne(startterminal, newterminals[newterminals.Length - 1]);
                if (!blnRet) return false;
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("AddRootingTreeNode", ex);
                return false;
            }
            return true;
        }
        #endregion

        #region watch

        /// <summary>
        /// 監視データの監視
        /// </summary>
        private bool WatchMonitorData()
        {
            // Snapshot of the terminal array; index i maps to transmitter ID i+1 in the COM calls.
            var terminals = m_data.Terminals;

            try
            {
                for (var i = 0; i < terminals.Length; i++)
                {
                    // Only terminals with a pending monitor request are handled, and a request
                    // gets one attempt before its flag is cleared.
                    if (terminals[i].Transmitter.TotalFlag.IsMonitorrStart)
                    {
                        // When IsMonitor is already set, the request stays pending unless the
                        // timeout check below clears it.
                        if (!terminals[i].Transmitter.TotalFlag.IsMonitor)
                        {
                            try
                            {
                                // 監視データ読取りタイムアウトでなければ
                                if (!terminals[i].Transmitter.TotalFlag.IsMonitorTimeout)
                                {
                                    // Skipped after a read timeout, but the status query below
                                    // still runs.
                                    var blnRet = ComMonitorData(i + 1, terminals[i]);
                                    if (!blnRet)
                                    {
                                        WatchComError();
                                        return false;
                                    }
                                }

                                // 通信状態を確認
                                var blnRetresult = ComStatusOne(i + 1, m_data.Terminals[i]);
                                if (!blnRetresult)
                                {
                                    WatchComError();
                                    return false;
                                }
                            }
                            finally
                            {
                                // Runs even on the false returns above, so a failed request is not
                                // repeated on the next call.
                                terminals[i].Transmitter.TotalFlag.IsMonitorrStart = false;
                            }
                        }
                        // 監視コマンド読み取りがタイムアウトなら
                        if (terminals[i].Transmitter.TotalFlag.IsMonitorTimeout)
                            terminals[i].Transmitter.TotalFlag.IsMonitorrStart = false;
                    }
                }
            }
            catch (Exception ex)
            {
                // On an exception every pending request is dropped, not only the one that failed.
                for (var i = 0; i < terminals.Length; i++)
                {
                    if (terminals[i].Transmitter.TotalFlag.IsMonitorrStart)
                    {
                        terminals[i].Transmitter.TotalFlag.IsMonitorrStart = false;
                    }
                }
                m_debug.DebugLog(ex);
            }
            finally
            {
                // This finally runs on every exit, including the false returns and the logged
                // exception, so neardataCount is reset each time.
                terminals = new ExTreeNode[0];
                // 近傍監視は停止
                m_counter.neardataCount = 0;
            }
            return true;
        }

        /// <summary>
        /// 警報監視
        /// </summary>
        private bool WarningWatch()
        {
            // Runs only while alarm monitoring is on, which WarningState's Start and Release cases
            // set. In test mode the call returns at once and warningCount is not reset.
            if (m_iswarningStart)
            {
                // テスト警報でないならば
                if (m_data.IsTestMode)
                {
                    return true;
                }

                try
                {
                    // 送受信器データの取得
                    var terminals = m_data.Terminals;

                    // 警報クリアボタンの更新
                    FlushWarning();

                    // 登録された送信器があれば
                    if (terminals.Length != 0)
                    {
                        // 警報情報が変わったら
                        if (m_flag.IsWarningUpdate || m_flag.IsWarning != m_flag.IsWarningBefore)
                        {
                            try
                            {
                                // Cleared before ComWarningData, so the check after the call sees
                                // only a value set during it. If it is set, both mail flags are
                                // raised, and MailWarning below then sends at once.
                                m_isGetWarningData = false;
                                // 警報状態の取得
                                var blnRet = ComWarningData(terminals);
                                if (!blnRet)
                                {
                                    WatchComError();
                                    return false;
                                }
                                if (m_isGetWarningData)
                                {
                                    m_iswarningMail = true;
                                    m_onemail = true;
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failed query is logged, and the mail handling below still
                                // runs.
                                m_debug.DebugLog(ex);
                            }
                        }

                        // メール送信は
                        MailWarning(terminals);
                    }
                }
                catch (Exception ex)
                {
                    m_debug.DebugLog(ex);
                }
                finally
                {
                    // warningCount restarts on every exit of the monitored path, including the
                    // false return.
                    m_counter.warningCount = 0;
                }
            }
            return true;
        }

        /// <summary>
        /// 警報クリアの更新
        /// </summary>
        private void FlushWarning()
        {
            // 受信器にて警報確認している警報があれば
            if (m_iswarningStart && m_flag.IsReceiverWarning)
            {
                // The contact-clear menu follows the receiver warning flag on every call and is
                // enabled only while monitoring is on.
                BeginInvoke(new MethodInvoker(() =>
                {
                    受信器接点警報クリアToolStripMenuItem.Enabled = true;
                }));
            }
            else
            {
                BeginInvoke(new MethodInvoker(() =>
                {
                    受信器接点警報クリアToolStripMenuItem.Enabled = false;
                }));
            }

            // 警報メッセージフラッシュが「あり」の時
            if (m_data.PC.IsWarningFlush)
            {
                // 警報情報なら
                if (m_flag.IsWarning || m_flag.IsUnusualEquipment || m_flag.IsLossLogData)
                {
                    // 一回だけｗボタンの色を入れ替える
                    if (!m_oneflush)
                    {
                        // m_oneflush makes the switch to Report happen once per alarm episode; it
                        // is reset when the button is returned to normal.
                        BeginInvoke(new Action<Alarm>(WarningState), Alarm.Report);
                        m_oneflush = true;
                    }
                }
                else
                {
                    // 警報発報中の時には　ボタンをもとに戻す
                    if (btnWarning.Text == "警報発生中")
                    {
                        // The button text doubles as state: Release is queued only while the
                        // button shows the alarm text that Report set.
                        BeginInvoke(new Action<Alarm>(WarningState), Alarm.Release);
                        m_oneflush = false;
                    }
                }
            }
            else
            {
                // 警報発報中の時には　ボタンをもとに戻す
                if (btnWarning.Text == "警報発生中")
                {
                    // With flashing turned off in the PC settings, an alarm button is also
                    // returned to normal.
                    BeginInvoke(new Action<Alarm>(WarningState), Alarm.Release);
                    m_oneflush = false;
                }
            }
        }

        /// <summary>
        /// メール送信
        /// </summary>
        private void MailWarning(ExTreeNode[] terminals)
        {
            // 基準時刻取得（WPPC基準）
            DateTime bDate = m_data.PC.BaseTime;

            // 欠落警報メール
            if (m_iswarningMail && m_onemail)
            {
                // メール送信は１回のみ許可する場合
                m_iswarningMail = false;
                // Both flags set means send now. Both are cleared first, so one arming gives one
                // mail. SendWarningMail receives the first child of the PC node, cast to
                // ExTreeNode.
                m_onemail = false;
                SendWarningMail(m_data.PC, (ExTreeNode)(m_nodPC.Nodes[0]), terminals);
            }
            else
            {
                // 警報メールが有りの時
                if (m_flag.IsWarning || m_flag.IsUnusualEquipment)
                {
                    // Only the minute of the base time counts. With MailInterval 10 a mail is
                    // armed at minutes 0, 10, 20 and so on; with 25 it is armed at 0, 25 and 50.
                    // An interval of 0 skips the block and leaves both flags as they are.
                    TimeSpan tMail = new TimeSpan(bDate.Hour, bDate.Minute, bDate.Second);
                    //メール送信間隔（分）の時にメール送信
                    if (m_data.PC.MailInterval != 0)
                    {
                        // Trace with interval 10. At minute 9, m_onemail is set. At minute 10,
                        // m_iswarningMail is set, and the next call sends. Later calls within
                        // minute 10 set m_iswarningMail again, but m_onemail stays false, so no
                        // second mail goes out until a non-matching minute re-arms it.
                        if (tMail.Minutes % m_data.PC.MailInterval == 0)
                        {
                            // メール送信
                            m_iswarningMail = true;
                        }
                        else
                        {
                            m_iswarningMail = false;
                            m_onemail = true;
                        }
                    }
                }
                else
                {
                    // 警報が無いときは、フラグクリア
                    m_iswarningMail = false;
                    // With no active warning or equipment alarm, any pending mail is dropped.
                    m_onemail = false;
                }
            }
        }

        /// <summary>
        /// 警報確認中時
        /// </summary>
        /// <param name="state">警報状態を示すパラメータ</param>
        private void WarningState(Alarm state)
        {
            // Callers in this file reach it through BeginInvoke. Stop clears m_iswarningStart,
            // Start and Release set it, and Report leaves it alone and only starts the button
            // flashing.
            switch (state)
            {
                case Alarm.Stop: // 警報監視停止
                    警報監視ToolStripMenuItem.Text = "警報監視開始";
                    btnWarning.Text = "警報監視停止中";
                    btnWarning.Blink = false;
                    btnWarning.FlushStop();
                    受信器接点警報クリアToolStripMenuItem.Enabled = false;
                    btnWarning.BackColor = System.Drawing.Color.Bisque;
                    m_iswarningStart = false;
                    break;
                case Alarm.Start: // 警報監視開始
                    警報監視ToolStripMenuItem.Text = "警報監視停止";
                    btnWarning.Text = "警報監視中";
                    btnWarning.BackColor = System.Drawing.Color.Cyan;
                    m_iswarningStart = true;
                    break;
                case Alarm.Report: // 警報発生中
                    btnWarning.Text = "警報発生中";
                    btnWarning.Blink = true;
                    btnWarning.FlushStart();
                    break;
                case Alarm.Release: // 状態正常
                    btnWarning.Text = "警報監視中";
                    btnWarning.Blink = false;
                    btnWarning.FlushStop();
                    btnWarning.BackColor = System.Drawing.Color.Cyan;
                    m_iswarningStart = true;
                    受信器接点警報クリアToolStripMenuItem.Enabled = false;
                    toolTip1.SetToolTip(btnWarning, "");
                    break;
            }
        }


        /// <summary>
        /// ログデータ自動収集起動確認
        /// </summary>
        private bool LogStartWatch()
        {
            // Works as a two-flag latch with LogAutoCollectionTrigger. The else branch arms
            // m_islogDataAuto during a matching minute and re-arms m_logonecollect only after a
            // non-matching call. Example: a 03:00 trigger runs one collection and clears both
            // flags; further calls at 03:00 set only m_islogDataAuto, and a call at 03:01 sets
            // m_logonecollect again.
            try
            {
                if (m_islogDataAuto && m_logonecollect && !m_isWatchError)
                {
                    // Returns with both flags still set, so the collection waits rather than being
                    // dropped.
                    if (m_isnotlogcollected) return true;
                    if (m_isautologcollected || m_isharddisk || m_issqldbsize || (m_data.Terminals.Length <= 0))
                    {
                        // Collection is already running, a disk or database flag is set, or there
                        // are no terminals: this trigger is dropped by clearing both flags.
                        m_islogDataAuto = false;
                        m_logonecollect = false;
                        return true;
                    }
                    else
                    {
                        // Busy with manual collection, tree edits, import or export: the method
                        // returns with the flags still set, so the next call tries again.
                        if (m_ismanuallogcollected || m_tree.p_ChangeCheck || p_IsImport || p_IsExport) return true;
                        // The flags are cleared before the checks, so a failed disk or database
                        // check also drops this trigger.
                        m_islogDataAuto = false;
                        m_logonecollect = false;

                        bool _size = true;
                        // Both checks run on the UI thread and are waited for; either one failing
                        // stops the collection.
                        Invoke(new MethodInvoker(() =>
                        {
                            _size = HardDiskCheck(this);
                            _size &= SQLDBCheck(this, false);
                        }));
                        if (!_size)
                            return true;

                        // The flag and the status text bracket the read so import and export stay
                        // disabled while collection runs, and are restored even when it throws.
                        p_IsAutoLogCollected = true;
                        LogAutoStatus(false);
                        try
                        {
                            LogDataAutoRead(m_data.Terminals);
                        }
                        finally
                        {
                            p_IsAutoLogCollected = false;
                            LogAutoStatus(true);
                        }
                        // The completion time is taken from the base time after the read, kept in
                        // PC and written to LogDataDb. If the read throws, this is skipped and the
                        // exception reaches the outer catch after the finally runs.
                        m_data.PC.dtLogAutoTime = m_data.PC.BaseTime;
                        using (var logdb = new LogDataDb())
                        {
                            logdb.UpdateAutoTime(m_data.PC.dtLogAutoTime);
                        }
                    }
                }
                else
                {
                    // The trigger result is stored as it is. m_logonecollect is set here only when
                    // both flags ended up false.
                    m_islogDataAuto = LogAutoCollectionTrigger();
                    if (m_islogDataAuto == false && m_logonecollect == false)
                    {
                        m_islogDataAuto = false;
                        m_logonecollect = true;
                    }
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog(ex);
            }
            return true;
        }

        /// <summary>
        /// 自動取込み機能の状態確認
        /// </summary>
        private void LogAutoStatus(bool enable)
        {
            // Queued on the UI thread. false shows the busy text, closes an open export form and
            // disables the import/export menus. true clears the text and calls
            // ImportExportMenuEnable, which checks the busy flags again itself.
            BeginInvoke(new MethodInvoker(() =>
            {
                var logauto = "収録データ自動収集中";

                if (enable)
                    statuslabel3.Text = string.Empty;
                else
                    statuslabel3.Text = logauto;

                if (enable)
                    ImportExportMenuEnable();
                else
                {
                    if (m_frm.Export.Visible)
                        m_frm.Export.Close();
                    ImportExportMenuDisable();
                }
            }));
        }

        /// <summary>
        /// ｼｽﾃﾑ基準時系列からログデータの自動再設定
        /// </summary>
        private void LogAutoCollectionRestart()
        {
            // Decides whether a scheduled collection was missed and, if so, sets both latch flags
            // so that LogStartWatch collects on its next call. Only the 1日 and 1ヶ月 cycles are
            // checked; other cycles leave the flags unchanged.
            var pc = m_data.PC;
            var txtTime = pc.BaseTime;
            DateTime bCmpTime = default(DateTime);

            if (pc.LogCycle == "1日")
            {
                bCmpTime =
                    Convert.ToDateTime(txtTime.Date.ToString("yyyy/MM/dd ") + pc.LogTime.Hour.ToString("00") + ":" +
                                       pc.LogTime.Minute.ToString("00") + ":" + pc.LogTime.Second.ToString("00"));

                // 現在の年月日
                var tp = new DateTime(txtTime.Year, txtTime.Month, txtTime.Day);

                // 前回の収録データ自動取込み年月日
                var tb = new DateTime(pc.dtLogAutoTime.AddDays(1).Year,
                                      pc.dtLogAutoTime.AddDays(1).Month,
                                      pc.dtLogAutoTime.AddDays(1).Day);

                // First rule: today is later than the day after the last run. Example: a last run
                // three days ago gives tb two days ago, and today is later, so a run is due.
                if (tp > tb)
                {
                    m_islogDataAuto = true;
                    m_logonecollect = true;
                }
                // システム時刻、前回の自動取込み時刻の中間で、収録データ自動取込み時間
                else if (txtTime > bCmpTime && bCmpTime > pc.dtLogAutoTime)
                {
                    // Second rule: today's scheduled time lies between the last run and now.
                    // Example: schedule 06:00, last run yesterday at 06:00, now 07:00. tb is
                    // today, so the first rule fails, but today's 06:00 has passed and is after
                    // the last run.
                    m_islogDataAuto = true;
                    m_logonecollect = true;
                }
            }
            else if (pc.LogCycle == "1ヶ月")
            {
                // The configured day of the month. A setting of 29 or more is clamped to the
                // length of the current month.
                var iCnt = pc.LogDay;

                // 月の最終日を調べる
                if (iCnt >= 29)
                {
                    // The month and year both come from the base time, the date that is parsed
                    // below.
                    var t = txtTime;
                    var noM = t.Month;

                    // Worked cases: March, May and October keep the setting. February becomes 29
                    // in a leap year and 28 otherwise, for any setting of 29 or more.
                    switch (noM)
                    {
                        case 3:
                        case 5:
                        case 10:
                            break;
                        case 2:
                            if (DateTime.IsLeapYear(txtTime.Year))
                                iCnt = 29;
                            else
                                iCnt = 28;
                            break;
                        case 4:
                        case 6:
                        case 9:
                        case 11:
                            // Example: a setting of 31 becomes 30 in April and 28 or 29 in
                            // February; 29 and 30 stay.
                            iCnt = Math.Min(iCnt, 30);
                            break;
                    }
                }
                bCmpTime =
                    Convert.ToDateTime(txtTime.Date.ToString("yyyy/MM") + "/" + iCnt.ToString("00") + " " +
                                       pc.LogTime.Hour.ToString("00") + ":" + pc.LogTime.Minute.ToString("00") + ":" +
                                       pc.LogTime.Second.ToString("00"));

                // 現在の年月日
                var tp = new DateTime(txtTime.Year, txtTime.Month, txtTime.Day);

                // 前回の収録データ自動取込み年月日
                var tb = new DateTime(pc.dtLogAutoTime.AddMonths(1).Year,
                                      pc.dtLogAutoTime.AddMonths(1).Month,
                                      pc.dtLogAutoTime.AddMonths(1).Day);

                // The same two rules as the daily cycle, with a one-month step. A run is due when
                // today is after one month past the last run, or when this month's scheduled
                // moment lies between the last run and now.
                if (tp > tb)
                {
                    m_islogDataAuto = true;
                    m_logonecollect = true;
                }
                else if (txtTime > bCmpTime && bCmpTime > pc.dtLogAutoTime)
                {
                    m_islogDataAuto = true;
                    m_logonecollect = true;
                }
            }
        }

        /// <summary>
        /// ログデータ自動取込み条件確認
        /// </summary>
        private bool LogAutoCollectionTrigger()
        {
            // Returns true only during the scheduled minute. Seconds are ignored, so every call
            // within that minute returns true, and LogStartWatch's latch limits this to one
            // collection.
            var pc = m_data.PC;
            var txtTime = pc.BaseTime;

            var blnRet = false;
            if (pc.LogCycle == "収集無し")
            {
                blnRet = false;
            }
            else if (pc.LogCycle == "3時間")
            {
                // Matches 00:00, 03:00, 06:00 and so on up to 21:00.
                if ((txtTime.Hour % 3 == 0) && (txtTime.Minute == 0))
                {
                    blnRet = true;
                }
            }
            else if (pc.LogCycle == "1日")
            {
                if (txtTime.Hour == pc.LogTime.Hour)
                {
                    if (txtTime.Minute == pc.LogTime.Minute)
                    {
                        blnRet = true;
                    }
                }
            }
            else if (pc.LogCycle == "1ヶ月")
            {
                // Clamped the same way as in LogAutoCollectionRestart; the trigger and the
                // catch-up check stay on the same day only while both copies match.
                var iCnt = pc.LogDay;

                // 月の最終日を調べる
                if (iCnt >= 29)
                {
                    var t = txtTime;
                    var noM = t.Month;

                    switch (noM)
                    {
                        case 3:
                        case 5:
                        case 10:
                            break;
                        case 2:
                            if (DateTime.IsLeapYear(txtTime.Year))
                                iCnt = 29;
                            else
                                iCnt = 28;
                            break;
                        case 4:
                        case 6:
                        case 9:
                        case 11:
                            iCnt = Math.Min(iCnt, 30);
                            break;
                    }
                }

                if (txtTime.Day == iCnt)
                {
                    if (txtTime.Hour == pc.LogTime.Hour)
                    {
                        if (txtTime.Minute == pc.LogTime.Minute)
                        {
                            blnRet = true;
                        }
                    }
                }
            }
            else
            {
                // Any unrecognised cycle text returns false.
                blnRet = false;
            }

            return blnRet;
        }

        /// <summary>
        /// 収録データ自動取込み
        /// </summary>
        /// <param name="_terminals">送信器の情報</param>
        private void LogDataAutoRead(ExTreeNode[] _terminals)
        {
            // 送信器管理変数
            var terminals = _terminals;

            // 送信器数が31台以上で収録データ取込み周期が3時間の場合はメッセージを表示する。
            if ((m_data.PC.LogCycle == "3時間") && (_terminals.Length > 30))
            {
                // Only a warning: the collection still goes ahead with more than 30 terminals on
                // the 3-hour cycle.
                BeginInvoke(new MethodInvoker(() =>
                {
                    m_msg.MessageShowDefault1(null,
                                              "送信器の台数が31台以上で、収録データ収集周期が「3時間」の場合、" + "\r\n" +
                                              "次回の自動収集が行われない可能性があります。" + "\r\n" + "収録データ収集周期を" +
                                              "「１日」または「１ヶ月」にして下さい。", "収録データ自動収集", MessageBoxButtons.OK,
                                              MessageBoxIcon.Warning);
                }));
            }

            LogTotalCount = 0;

            // 収録データ数の設定
            for (var i = 0; i < terminals.Length; i++)
            {
                // Each terminal is reset to expect 16000 records, with its step and its trigger
                // and end flags cleared. LogTotalCount sums these, so 5 terminals give 80000.
                terminals[i].LogData.TotalNum = 16000;
                terminals[i].Transmitter.TotalFlag.IsLogTrigger = false;
                terminals[i].Transmitter.TotalFlag.IsLogEnd = false;
                terminals[i].Transmitter.TotalFlag.LogStep = 0;

                LogTotalCount = LogTotalCount + 16000;
            }

            // 収録データ取得日時
            DateTime enableLogDate = default(DateTime);
            var summary = new SummaryData();
            var logdb = new LogDataDb();

            using (var dbdata = new DataBaseData())
            {
                // Operation log entries under an automatic user ID bracket the run. The end entry
                // is written only when LogDataReadStart returns true.
                dbdata.p_User.UserID = "自動動作";
                dbdata.p_User.FullName = string.Empty;
                dbdata.p_Class = "収録データ自動収集";
                dbdata.p_Content = "収録データ自動収集開始";
                dbdata.p_Comment = string.Empty;
                dbdata.p_Detail = string.Empty;

                m_mdbopr.OperationDataBase(dbdata);
            }
            // 収録データ取り込み
            var blnRet = LogDataReadStart(terminals, enableLogDate);
            // enableLogDate is still default(DateTime) when it is passed as the start date.
            if (!blnRet) return;

            using (var dbdata2 = new DataBaseData())
            {
                dbdata2.p_User.UserID = "自動動作";
                dbdata2.p_User.FullName = string.Empty;
                dbdata2.p_Class = "収録データ自動収集";
                dbdata2.p_Content = "収録データ自動収集終了";
                dbdata2.p_Comment = string.Empty;
                dbdata2.p_Detail = string.Empty;

                m_mdbopr.OperationDataBase(dbdata2);
            }
        }

        /// <summary>
        /// ログ読取りトリガー設定
        /// </summary>
        /// <param name="_terminal">送信器の情報</param>
        private bool LogTriggerProcess(ExTreeNode _terminal)
        {
            bool blnRet;
            // Returns true without triggering when the terminal has no remaining records, when it
            // is already ended, collecting, timed out or triggered, or once m_logtriggercnt
            // reaches 3.
            var iLogCount = _terminal.LogData.TotalNum;

            if (iLogCount > 0)
            {
                if (_terminal.Transmitter.TotalFlag.IsLogEnd || _terminal.Transmitter.TotalFlag.IsLogCollect ||
                     _terminal.Transmitter.TotalFlag.IsLogTimeout || _terminal.Transmitter.TotalFlag.IsLogTrigger || (m_logtriggercnt >= 3))
                {
                    return true;
                }
                // LogTrigger runs between ThreadingMonitorEnter and ThreadingMonitorExit, and the
                // finally releases it on the false return and on exceptions.
                ThreadingMonitorEnter();
                try
                {
                    // ログ読取りトリガ設定
                    blnRet = LogTrigger(_terminal);
                    if (!blnRet) return false;
                }
                finally
                {
                    ThreadingMonitorExit();
                }
            }
            return true;
        }

        /// <summary>
        /// ログデータ欠落自動警報
        /// </summary>
        private bool LogDataLossWarningWatch()
        {
            // 監視中は処理をブロック
            if (m_counter.isWatch == false)
            {
                // m_counter.isWatch is shared with CSVAutoSaveWatch, so while either job holds it
                // the other skips its turn. This job runs once logwarningCount exceeds 3000.
                if (m_counter.logwarningCount > 3000)
                {
                    m_counter.isWatch = true;
                    // During import or export the guard is released but the counter is kept, so
                    // the check retries on the next call.
                    if (p_IsImport || p_IsExport)
                    {
                        m_counter.isWatch = false;
                        return true;
                    }
                    m_counter.logwarningCount = 0;
                    // ログ欠落警報
                    var blnRet = LogDataLossWarningAlarm(false);
                    if (!blnRet)
                    {
                        m_counter.isWatch = false;
                        m_counter.logwarningCount = 0;
                        return false;
                    }
                    // The guard and the counter are reset on both the success and the failure
                    // path.
                    m_counter.isWatch = false;
                    m_counter.logwarningCount = 0;
                }
            }
            return true;
        }

        /// <summary>
        /// csv自動出力作成
        /// </summary>
        private bool CSVAutoSaveWatch()
        {
            // 監視中は処理をブロック
            if (m_counter.isWatch == false)
            {
                // Runs once the count exceeds 30. The counter is reset before the IsCSVAuto check,
                // so a disabled setting also restarts the count instead of being checked on every
                // call.
                if (m_counter.csvautocount > 30)
                {
                    m_counter.isWatch = true;
                    m_counter.csvautocount = 0;
                    if (!m_data.PC.IsCSVAuto)
                    {
                        m_counter.isWatch = false;
                        m_counter.csvautocount = 0;
                        return true;
                    }
                    var blnRet = CSVAutoSave();
                    if (!blnRet)
                    {
                        m_counter.isWatch = false;
                        m_counter.csvautocount = 0;
                        return false;
                    }
                    m_counter.isWatch = false;
                    m_counter.csvautocount = 0;
                }
            }
            return true;
        }
        #endregion


        /// <summary>
        /// ComMDの通信設定エラーによる処置
        /// </summary>
        public void WatchComError()
        {
            // 通信エラー
            if (m_frmTransmitter.Visible)
            {
                // The transmitter form is closed asynchronously. IsErrorMessage is set here and
                // again by each later block that acts.
                BeginInvoke(new MethodInvoker(m_frmTransmitter.Close));
                m_com.IsErrorMessage = true;
            }

            // Data and tree are cleared only on the first error. Further calls while
            // m_isWatchError is set only refresh the open views and reset the counters.
            if (m_isWatchError == false)
            {
                // Empty arrays rather than null, so the Length checks elsewhere in this file see
                // zero terminals and receivers.
                m_data.Receivers = new ExTreeNode[0];
                m_data.Terminals = new ExTreeNode[0];
                BeginInvoke(new MethodInvoker(() =>
                {
                    m_nodPC.Nodes.Clear();
                    lstRooting.Clear();
                    CloseSettingForm();
                    m_tree.CompleteSetting();
                    Status2Clear();
                    送信器登録NToolStripMenuItem.Enabled = false;
                    警報監視ToolStripMenuItem.Enabled = false;
                    // Release also sets m_iswarningStart to true, so the monitoring state is kept
                    // while the alarm display returns to normal.
                    WarningState(Alarm.Release);
                    m_oneflush = false;
                }));

                m_com.IsErrorMessage = true;
            }

            if (m_frm.Itiran.Visible)
            {
                UpdateItiran(true);
                UpdateItiranAnime();
                m_com.IsErrorMessage = true;
            }

            if (m_frm.DataRead.Visible)
            {
                UpdateDataRead(true);
                m_com.IsErrorMessage = true;
            }

            // m_isWatchError blocks LogStartWatch's collection branch until WatchComUsual clears
            // it.
            m_logcancel = true;
            m_isWatchError = true;

            // カウンター初期化
            m_counter.CountZero();
        }

        /// <summary>
        /// ComMDの通信設定OKによる処置
        /// </summary>
        public void WatchComUsual()
        {
            // Clears the error and requests a reconnection, so the next TreeRegProcess takes its
            // reconnection path and rebuilds the tree.
            m_isWatchError = false;
            m_isReconnection = true;
            BeginInvoke(new MethodInvoker(() =>
            {
                警報監視ToolStripMenuItem.Enabled = true;
                // The registration menu is enabled only for communication version 2; for other
                // versions its enabled state is left unchanged.
                if (m_com.Version == 2)
                {
                    送信器登録NToolStripMenuItem.Enabled = true;
                }
            }));
        }

        /// <summary>
        /// Menu helpers: each Enable restores the item's plain caption, and each Disable greys the
        /// item out and appends the given reason to its caption.
        /// </summary>
        public void ItiranMenuEnable()
        {
            一覧ToolStripMenuItem.Enabled = true;
            一覧ToolStripMenuItem.Text = "一覧(I)";
        }

        public void TrendGraphMenuEnable()
        {
            トレンドグラフToolStripMenuItem.Enabled = true;
            トレンドグラフToolStripMenuItem.Text = "トレンドグラフ(G)";
        }

        public void TrendGraphMenuDisable(string text)
        {
            トレンドグラフToolStripMenuItem.Enabled = false;
            トレンドグラフToolStripMenuItem.Text = "トレンドグラフ(G)：" + text + "は表示できません。";
        }

        public void CsvExportMenuEnable()
        {
            CSV出力ToolStripMenuItem.Enabled = true;
            CSV出力ToolStripMenuItem.Text = "CSV出力(C)";
        }

        public void CsvExportMenuDisable(string text)
        {
            CSV出力ToolStripMenuItem.Enabled = false;
            CSV出力ToolStripMenuItem.Text = "CSV出力(C)：" + text + "は表示できません。";
        }

        public void DataReadMenuEnable()
        {
            収録データ収集DToolStripMenuItem.Enabled = true;
            収録データ収集DToolStripMenuItem.Text = "収録データ収集(D)";
        }

        public void DataReadMenuDisable(string text)
        {
            収録データ収集DToolStripMenuItem.Enabled = false;
            収録データ収集DToolStripMenuItem.Text = "収録データ収集(D)：" + text + "はを表示できません。";
        }

        public void ImportExportMenuEnable()
        {
            // Re-enabling requires that no manual or automatic collection, CSV write or graph
            // printing is in progress and that the login was not cancelled. Otherwise it falls
            // back to the disable path, so the captions show the reason.
            if (!m_ismanuallogcollected && !m_isautologcollected &&
                !m_iscsvwrite && !m_isgraphprint && !m_data.IsCancelLogin)
            {
                // Only the administrator role gets the items enabled. Other users get the plain
                // captions, and the items' enabled state is left as it was.
                if (m_data.User.Auth == "管理者")
                {
                    収録データファイルの分割ToolStripMenuItem.Enabled = true;
                    収録データファイルの結合ToolStripMenuItem.Enabled = true;
                    データ転送ToolStripMenuItem.Enabled = true;
                    システムバックアップToolStripMenuItem.Enabled = true;
                }
                収録データファイルの分割ToolStripMenuItem.Text = "収録データファイルの分割(E)";
                収録データファイルの結合ToolStripMenuItem.Text = "収録データファイルの結合(P)";
                データ転送ToolStripMenuItem.Text = "データ転送(Y)";
                システムバックアップToolStripMenuItem.Text = "システムバックアップ(B)";
            }
            else
            {
                ImportExportMenuDisable();
            }
        }

        public void ImportExportMenuDisable()
        {
            var state = string.Empty;
            // The reason is the first busy flag found in this order; if none is set, it stays
            // empty.
            if (m_ismanuallogcollected)
            {
                state = "収録データ収集中";
            }
            else if (m_isautologcollected)
            {
                state = "収録データ自動収集中";
            }
            else if (m_iscsvwrite)
            {
                state = "CSV出力中";
            }
            else if (m_isgraphprint)
            {
                state = "トレンドグラフ表示中";
            }

            // When the login was cancelled, only the captions are reset and the enabled state is
            // left unchanged.
            if (!m_data.IsCancelLogin)
            {
                収録データファイルの分割ToolStripMenuItem.Enabled = false;
                収録データファイルの分割ToolStripMenuItem.Text = "収録データファイルの分割(E)：" + state + "はできません。";
                収録データファイルの結合ToolStripMenuItem.Enabled = false;
                収録データファイルの結合ToolStripMenuItem.Text = "収録データファイルの結合(P)：" + state + "はできません。";
                データ転送ToolStripMenuItem.Enabled = false;
                データ転送ToolStripMenuItem.Text = "データ転送(Y)：" + state + "はできません。";
                システムバックアップToolStripMenuItem.Enabled = false;
                システムバックアップToolStripMenuItem.Text = "システムバックアップ(B)：" + state + "はできません。";
            }
            else
            {
                収録データファイルの分割ToolStripMenuItem.Text = "収録データファイルの分割(E)";
                収録データファイルの結合ToolStripMenuItem.Text = "収録データファイルの結合(P)";
                データ転送ToolStripMenuItem.Text = "データ転送(Y)";
                システムバックアップToolStripMenuItem.Text = "システムバックアップ(B)";
            }
        }

        public void GetDateTime()
        {
            // ＰＣ管理クラス
            var pc = m_data.PC;

            // SNTPサーバーから現在時刻を取得する
            if (pc.ClockSync)
            {
                // Tries the primary SNTP server, then the secondary, then falls back to the local
                // clock with a warning. pc.Clock ends up with the first time that was obtained.
                var dt = new DateTime();
                var stm = new clsSntpClient(pc.SntpPrimary);
                if (stm.GetCurrentTime(ref dt))
                {
                    pc.Clock = dt;
                }
                else
                {
                    stm.Server = pc.SntpSecondary;
                    if (stm.GetCurrentTime(ref dt))
                    {
                        pc.Clock = dt;
                        // When the secondary server answers, its time is also written to the
                        // machine's time of day and date through the Visual Basic DateAndTime
                        // properties.
                        Microsoft.VisualBasic.DateAndTime.TimeOfDay = dt;
                        Microsoft.VisualBasic.DateAndTime.Today = dt;
                    }
                    else
                    {
                        m_msg.MessageShowDefault1(null, "Sntpサーバーから時刻が取得できませんでした。" + "\n" + "PCの時刻を設定します。",
                                                  "日付取得", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        pc.Clock = DateTime.Now;
                    }
                }
            }
            else
            {
                // Without clock sync the local time is used directly.
                pc.Clock = DateTime.Now;
            }
        }

        /// <summary>
        /// 送受信器設定での収録データ読み取り
        /// </summary>
        /// <param name="_logterminals">送信器情報</param>
        /// <param name="startdate">収録データ読み取り開始日時</param>
        /// <returns></returns>
        public bool LogDataReadStart(ExTreeNode[] _logterminals, DateTime startdate)
        {
            // Convenience overload that passes new, unattached progress bar and label controls,
            // together with this form, to the full overload, so a caller without a progress
            // display can start a read.
            var progress = new ProgressBar();
            var processtext = new Label();
            return LogDataReadStart(_logterminals, startdate, progress, processtext, this);
        }
    }
}
