/*
 * Runs the menu form's lifecycle, the periodic watch and the menu commands. Load shows a splash
 * form, creates the database when it is missing, registers settings when needed, and queues Close
 * if that fails. Otherwise it builds the data, connects to the receiver, builds the route tree,
 * starts alarm watching and installs the idle message filter. Shown and FormClosing do nothing
 * when m_frm is null, which marks a failed start. Closing is refused while any collection, import,
 * export, CSV or print flag is set; after that, the timers stop and the port closes under the
 * communication lock. The watch tick counts and checks idle time, then either retries the port or
 * runs the watch steps in order. Menu items that open a window focus it when it is visible, or
 * else create and show a new one.
 */
using System;
using System.Windows.Forms;

namespace AnalysisMD
{
    /// <summary>
    /// メニュー画面（デザイナが結び付けるイベント処理・起動処理・監視処理）
    /// </summary>
    public partial class frmMenu : ctl.BaseForm
    {
        #region フォームイベント

        private void frmMenu_Load(object sender, EventArgs e)
        {
            // Refresh paints the splash before the blocking startup below; finally closes it even
            // when startup throws.
            frmStartWait frmstart = new frmStartWait();
            frmstart.Show();
            frmstart.Refresh();
            try
            {
                // 初回起動：データベースMD8がなければ作成する
                using (LogDataDb db = new LogDataDb())
                {
                    // The database is created only when the check returns false.
                    if (!db.SqlServerDBCreateCheck())
                    {
                        db.CreateSqlDataBase();
                    }
                }
                InitTableCheck();
                // 設定の登録（新規設定・旧版の設定ファイルMD.encからの移行・復元）。
                // 保存された設定から起動する時、設定はデータベースMD8にある
                bool isinit = (m_startmode != 1) || new SettingData().IsFileCheck;
                // Short-circuit: InitGetDBData runs only when InitProcess was not needed or
                // succeeded.
                if ((isinit && !InitProcess(frmstart, m_startmode, m_restorefilepath)) || !InitGetDBData())
                {
                    // 起動できない時は閉じる（m_frmがないので終了確認はしない）
                    BeginInvoke(new MethodInvoker(Close));
                    // The queued Close runs after Load returns; this return skips everything after
                    // the try, while finally still closes the splash.
                    return;
                }
                InitData();
                // 画面の状態確認用（表示前に参照されるため）
                m_frmReceiverSetting = new frmReceiverSetting();
                m_frmTransmitter = new frmTransmitterSetting();
                m_frmMannualTrn = new frmManualRegTrn();
                m_frmPCSetting = new frmPCSetting();

                frmstart.p_Message = "受信器に接続しています";
                // The result is ignored; a failed connection is handed to WatchComError inside,
                // and startup continues.
                InitPort();
                GetDateTime();
                frmstart.p_Message = "無線経路ツリーを作成しています";
                RootingTreeInit();
                // 基準時刻（受信器の時計、時刻同期時はパソコンの時計）
                bool isclock = GetClock(m_data.PC);
                LogAutoCollectionRestart();
                Title();
                WarningState(Alarm.Start);
                // 送信器の最新データ時刻・データ欠損の読み込みとデータ欠損警報確認
                if (isclock)
                {
                    LogDataLossWarningAll(m_data.Terminals, m_data.PC);
                }
                // Attached after the tree is built, so these handlers see no events from the tree
                // build above.
                lstRooting.MouseClick += lstRooting_MouseClick;
                lstRooting.ItemSelectionChanged += lstRooting_ItemSelectionChanged;
            }
            finally
            {
                frmstart.Close();
            }
            // Reached only after a successful start, because the early return skips it.
            HardDiskCheck(this);
            SQLDBCheck(this, true);

            // 無操作タイムアウトのリセット
            m_msgfilter = new MessageFilter();
            m_msgfilter.MenuForm = this;
            // Added only on a successful start; FormClosed removes it, and its null check covers a
            // failed start.
            Application.AddMessageFilter(m_msgfilter);
        }

        private void frmMenu_Shown(object sender, EventArgs e)
        {
            // m_frm stays null when Load failed, so no timer, monitoring or login is started.
            if (m_frm == null)
            {
                return;
            }
            // 監視を始めてから最初のログイン
            timer1.Start();
            StartSystem();
            LoginFormStandard();
        }

        private void frmMenu_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 起動できなかった時
            if (m_frm == null)
            {
                return;
            }
            string caption = "ワイヤレスウォッチャ";
            // Any one busy flag cancels the close and shows a message.
            if (m_ismanuallogcollected || m_isautologcollected || m_isimport || m_isexport || m_iscsvwrite || m_isgraphprint)
            {
                m_msg.MessageShowDefault1(this, "処理中のため終了できません。\r\n処理が終わってから終了して下さい。", caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
                return;
            }
            if (m_msg.MessageShowDefault1(this, "アプリケーションソフトを終了しますか？", caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                e.Cancel = true;
                return;
            }
            using (LogDataDb db = new LogDataDb())
            {
                // Logged only after the user confirms with Yes.
                db.InsertOperationHistory("N/A", string.Empty, "アプリケーションの起動/終了", "アプリケーションの終了", "");
            }
            timer1.Stop();
            // StopSystem runs only when the watch timer exists.
            if (m_tmrWatch != null)
            {
                StopSystem();
            }
            // 通信中の監視処理が終わってからポートを閉じる
            this.ThreadingMonitorEnter();
            // The lock is held only around PortClose and is released even if PortClose throws.
            try
            {
                m_com.PortClose();
            }
            finally
            {
                this.ThreadingMonitorExit();
            }
        }

        private void frmMenu_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (m_msgfilter != null)
            {
                Application.RemoveMessageFilter(m_msgfilter);
                m_msgfilter = null;
            }
        }

        #endregion

        #region 監視タイマ

        private void tmrWatch_Tick(object state)
        {
            // 100ms毎に呼ばれ、前回の処理中でも重ねて呼ばれる（収録データ収集中もカウントとフラグ読み込みを進める）。
            // 通信は各監視処理がThreadingMonitorEnterと m_counter.isWatch で重ならないようにしている
            try
            {
                // Counting and the idle check come before the stop checks, so the idle logout
                // still works while watching is stopped.
                m_counter.CountUp();
                UserTimeOutWatch();
                // Any of these three flags skips all communication in this tick.
                if (p_IsWatchStop || m_isWatchStop || m_isModbusRead)
                {
                    return;
                }
                if (m_isWatchError)
                {
                    // 通信エラー中：ポートを開き直す
                    m_counter.portopenCount++;
                    // In the error state only the port reopen runs; the watch steps below are
                    // skipped while m_isWatchError is set.
                    PortErrorWatch();
                    return;
                }
                WatchClock();
                WatchFlag();
                WatchDebug();
                DebugFlagCheck();
                LogStartWatch();
                LogDataLossWarningWatch();
                CSVAutoSaveWatch();
            }
            catch (Exception ex)
            {
                // Caught and logged, so no exception leaves the timer callback.
                m_debug.DebugLog("tmrWatch_Tick", ex);
            }
        }

        #endregion

        #region 収録データ収集の通知

        private void NotifyLogCollectTimeout()
        {
            m_debug.DebugLog("NotifyLogCollectTimeout", "収録データ収集タイムアウト");
            m_msg.MessageShowDefault1(this, "収録データ収集がタイムアウトしました。\r\n送信器の状態を確認して下さい。", "収録データ収集", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void NotifyLogEndTimeout(string text)
        {
            m_debug.DebugLog("NotifyLogEndTimeout", text);
            m_msg.MessageShowDefault1(this, "収録データ収集の完了待ちがタイムアウトしました。\r\n送信器の状態を確認して下さい。", "収録データ収集", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void UpdateLogProgress(int count)
        {
            // Ignored when no progress bar is set.
            if (m_prog == null)
            {
                return;
            }
            // The bar shows Maximum minus the remaining count, clamped to the range: with 0..100,
            // a count of 30 gives 70, 120 gives 0 and -5 gives 100.
            m_prog.Value = Math.Max(m_prog.Minimum, Math.Min(m_prog.Maximum, m_prog.Maximum - count));
        }

        #endregion

        #region メニューイベント

        private void 一覧ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //★一覧画面が表示されていると後面になっているのでそれを前面に移動する
            if (m_frm.Itiran.Visible == true)
            {
                m_frm.Itiran.Focus();
                return;
            }

            m_frm.Itiran = new frmItiran();
            m_frm.Itiran.p_data = m_data;
            m_frm.Itiran.p_MenuForm = this;
            m_frm.Itiran.Show();
        }

        private void 一覧ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            this.statuslabel1.Text = "送信器の一覧を表示する";
        }

        private void 一覧ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            this.Status1Clear();
        }

        private void 収録データ収集ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //★収録データ収集画面が表示されていると後面になっているのでそれを前面に移動する
            if (m_frm.DataRead.Visible == true)
            {
                m_frm.DataRead.Focus();
                return;
            }

            // A new form replaces the old reference and receives the shared data and this menu
            // form.
            m_frm.DataRead = new frmDataRead();
            m_frm.DataRead.p_data = m_data;
            m_frm.DataRead.p_MenuForm = this;
            m_frm.DataRead.p_Tree = m_tree;     //★無線経路変更中の確認のため
            m_frm.DataRead.p_frmlogdatatext = m_frm.LogDataText;
            m_frm.DataRead.Show();
        }

        private void データ収集ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            this.statuslabel1.Text = "送信器の収録データを収集する";
        }

        private void データ収集ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            this.Status1Clear();
        }

        private void CSVコピー出力ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //★CSV出力画面が表示されていると後面になっているのでそれを前面に移動する
            if (m_frm.CsvExport.Visible == true)
            {
                m_frm.CsvExport.Focus();
                return;
            }

            m_frm.CsvExport = new frmCsvExport();
            m_frm.CsvExport.p_data = m_data;
            m_frm.CsvExport.p_MenuForm = this;
            m_frm.CsvExport.Show();
        }

        private void CSV出力ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            this.statuslabel1.Text = "収録データをCSVファイルに出力する";
        }

        private void CSV出力ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            this.Status1Clear();
        }

        private void トレンドグラフToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //★トレンドグラフ画面が表示されていると後面になっているのでそれを前面に移動する
            if (m_frm.TrendGraph.Visible == true)
            {
                m_frm.TrendGraph.Focus();
                return;
            }

            m_frm.TrendGraph = new frmGraph();
            m_frm.TrendGraph.p_data = m_data;
            m_frm.TrendGraph.p_MenuForm = this;
            m_frm.TrendGraph.Show();
        }

        private void トレンドグラフToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            this.statuslabel1.Text = "収録データのトレンドグラフを表示する";
        }

        private void トレンドグラフToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            this.Status1Clear();
        }

        private void 終了ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void 終了ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            this.statuslabel1.Text = "アプリケーションを終了する";
        }

        private void 終了ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            this.Status1Clear();
        }

        private void 警報監視ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles: stops alarm watching when it is running and starts it otherwise.
            WarningState(m_iswarningStart ? Alarm.Stop : Alarm.Start);
        }

        private void 警報監視ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            // The hint follows the same state that the click toggles.
            statuslabel1.Text = m_iswarningStart ? "警報監視を停止する" : "警報監視を開始する";
        }

        private void 警報監視ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            Status1Clear();
        }

        private void 警報出力クリアToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool result = false;
            // Sent under the communication lock, so it does not overlap the watch tick.
            this.ThreadingMonitorEnter();
            try
            {
                result = m_com.WarningRelease();
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("警報出力クリア", ex);
            }
            finally
            {
                this.ThreadingMonitorExit();
            }
            // On failure, the menu item stays enabled and the error is handed to WatchComError
            // after the lock is released.
            if (!result)
            {
                WatchComError();
                return;
            }
            // Disabled only after the receiver accepts the release.
            受信器接点警報クリアToolStripMenuItem.Enabled = false;
        }

        private void 警報解除ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            statuslabel1.Text = "受信器の接点警報出力をクリアする";
        }

        private void 警報解除ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            Status1Clear();
        }

        #endregion
    }
}
