/*
 * Handles the main window's menu commands. Most click handlers either bring an already visible
 * child window forward or build a new one, give it m_data (and often this form or m_com), and show
 * it either modeless or modal. The public export, import and delete wrappers put their arguments
 * into a DataBaseData request, pass it to m_mdbopr, and log any exception through m_debug instead
 * of rethrowing it. Login and password changes switch groups of menu items through
 * UserALLLockorUnlock and UserSettingLockorUnlock, and both depend on the collection, CSV and
 * print busy flags. Drop-down handlers assign Alt shortcuts only while their menu is open. The
 * debug communication commands run inside ThreadingMonitorEnter/Exit, and the database restore
 * command always ends the process.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Data.SqlClient;
using System.Data.OleDb;
using Declarations;

namespace AnalysisMD
{
    public partial class frmMenu : AnalysisMD.ctl.BaseForm
    {

        //********************************************
        //メニューイベント
        /// <summary>
        /// 【操作メニュー】メニュー「操作履歴」クリック時の処理
        /// </summary>
        private void 操作履歴ToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {

            //★操作履歴画面が表示されていると後面になっているのでそれを前面に移動する
            if (m_frm.OperationSummary.Visible == true)
            {
                // The Visible test reads the stored form, so m_frm.OperationSummary must already
                // hold an instance before the first click. When it is showing, it is only focused
                // and no second copy is made.
                m_frm.OperationSummary.Focus();
                return;
            }

            // Reached when the stored form is not visible, for example after it was closed. A new
            // instance then replaces it in m_frm, so the field always points at the latest history
            // window.
            m_frm.OperationSummary = new frmOpSummary();
            // p_data is set before Show so the window has the data when its Load runs.
            m_frm.OperationSummary.p_data = m_data;
            // Show is modeless, so this handler returns at once and the menu form stays usable
            // while the history window is open.
            m_frm.OperationSummary.Show();

        }
        /// <summary>
        /// 【操作メニュー】メニュー「操作履歴」変更時のステータスバー表示
        /// </summary>
        private void 操作履歴ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            // Every menu item below follows the same pair: MouseEnter writes a one-line hint into
            // statuslabel1, and MouseLeave calls Status1Clear to remove it.
            this.statuslabel1.Text = "操作履歴を表示する";
        }
        /// <summary>
        /// 【操作メニュー】メニュー「操作履歴」変更時のステータスバー表示クリア
        /// </summary>
        private void 操作履歴ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            this.Status1Clear();
        }
        /// <summary>
        /// 【操作メニュー】メニュー「警報履歴」クリック時の処理
        /// </summary>
        private void 警報履歴ToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            //★警報履歴画面が表示されていると後面になっているのでそれを前面に移動する
            if (m_frm.ArarmSummary.Visible == true)
            {
                // Same single-instance rule as the operation history: a visible alarm history
                // window is only focused.
                m_frm.ArarmSummary.Focus();
                return;
            }

            // This runs only when the previous alarm window is not visible; the new instance
            // becomes m_frm.ArarmSummary.
            m_frm.ArarmSummary = new frmArarmSummary();
            m_frm.ArarmSummary.p_data = m_data;
            m_frm.ArarmSummary.p_MenuForm = this;   //★特定の操作通過アイコンを変更するため

            m_frm.ArarmSummary.Show();

        }
        /// <summary>
        /// 【操作メニュー】メニュー「警報履歴」変更時のステータスバー表示
        /// </summary>
        private void 警報履歴ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            this.statuslabel1.Text = "警報履歴を表示する";
        }
        /// <summary>
        /// 【操作メニュー】メニュー「警報履歴」変更時のステータスバー表示クリア
        /// </summary>
        private void 警報履歴ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            this.Status1Clear();
        }
        /// <summary>
        /// 【辞録データ管理メニュー】メニューCSVファイルの出力クリック時の処理
        /// </summary>
        private void 収録データファイルの分割ToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            //★CSV出力画面が表示されていると後面になっているのでそれを前面に移動する
            if (m_frm.Export.Visible == true)
            {
                // A visible split window is focused instead of opening a second one.
                m_frm.Export.Focus();
                return;
            }

            m_frm.Export = new frmExport();
            m_frm.Export.p_MenuForm=this;
            m_frm.Export.p_data = m_data;

            // ShowDialog is modal, unlike the history windows: this handler does not return until
            // the split window closes.
            m_frm.Export.ShowDialog();
        }
        /// <summary>
        /// 【辞録データ管理メニュー】メニューCSVファイルの出力変更時のステータスバー表示
        /// </summary>
        private void 収録データファイルの分割ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            this.statuslabel1.Text = "収録データファイルの分割を行う";
        }
        /// <summary>
        /// 【辞録データ管理メニュー】メニューCSVファイルの出力変更時のステータスバー表示クリア
        /// </summary>
        private void 収録データファイルの分割ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            this.Status1Clear();
        }
        /// <summary>
        /// 【辞録データ管理メニュー】全収録データの出力処理
        /// </summary>
        public int ExportAllDataBase(string exportpath,DateTime dt)
        {
            // Any exception from building the request or from m_mdbopr is written to the debug log
            // and swallowed. The method returns 0 whether the export succeeded or not.
            try
            {
                // The request carries only the end date and the export path. Its other fields keep
                // whatever defaults DataBaseData gives them.
                DataBaseData workdata = new DataBaseData();

                workdata.p_dtEnd = dt;                                             //終了日時セット
                workdata.p_ImportExportpath = exportpath;

                m_mdbopr.ExportAllDataBase(workdata);

            }
            catch (Exception e1)
            {
                m_debug.DebugLog(e1);
            }

            return 0;
        }
        /// <summary>
        /// 【辞録データ管理メニュー】出力データ件数の確認処理
        /// </summary>
        public int ExportDataNumCheck(DateTime dt, ExTreeNode[] terminals,ref int id)
        {
            // workdata is declared outside the try so the count can still be read after the catch.
            // If m_mdbopr throws, the return value is whatever p_ImportExportCount held at that
            // point.
            DataBaseData workdata = new DataBaseData();

            try
            {
                workdata.p_dtEnd = dt;                                             //終了日時セット
                workdata.p_Terminals = terminals;
                // The PC settings come from m_data here, while ExportDataBaseDelete takes its
                // PCData as a parameter.
                workdata.p_pc = this.m_data.PC;

                // Both results are read back from workdata after this call: p_Terminal supplies
                // the id and p_ImportExportCount supplies the return value.
                m_mdbopr.ExportDataNumCheck(workdata);
                // id is a ref parameter. If anything throws before this line, including a null
                // p_Terminal, id keeps the value the caller passed in.
                id = workdata.p_Terminal.Transmitter.ID;

            }
            catch (Exception e1)
            {
                m_debug.DebugLog(e1);
            }

            return (workdata.p_ImportExportCount);
        }
        /// <summary>
        /// 【辞録データ管理メニュー】指定送信器の収録データ出力処理
        /// </summary>
        public int ExportTerminalsDataBase(string exportpath, DateTime dt,ExTreeNode[] terminals)
        {
            // Same request pattern as ExportDataNumCheck, plus the export path. The count is read
            // from the same request object after m_mdbopr runs.
            DataBaseData workdata = new DataBaseData();

            try
            {
                workdata.p_dtEnd = dt;                                             //終了日時セット
                workdata.p_Terminals = terminals;
                workdata.p_ImportExportpath = exportpath;
                workdata.p_pc = m_data.PC;
                m_mdbopr.ExportDataBase(workdata);

            }
            catch (Exception e1)
            {
                m_debug.DebugLog(e1);
            }

            // On an exception the returned count is whatever the request held when the failure
            // happened.
            return (workdata.p_ImportExportCount );
        }
        /// <summary>
        /// 【辞録データ管理メニュー】収録データの削除処理
        /// </summary>
        public int ExportDataBaseDelete(DateTime dt, ExTreeNode[] terminals,PCData pc)
        {
            // Unlike the count and export methods, the PC data is passed in by the caller rather
            // than read from m_data. Failures are logged and 0 is returned in every case.
            try
            {
                DataBaseData workdata = new DataBaseData();

                workdata.p_pc = pc;
                workdata.p_dtEnd = dt;                                             //終了日時セット
                workdata.p_Terminals = terminals;

                m_mdbopr.DeleteDataBase(workdata);


            }
            catch (Exception e1)
            {
                m_debug.DebugLog(e1);
            }

            return 0;
        }
        /// <summary>
        /// 【辞録データ管理メニュー】メニューCSVファイルの結合変更時のステータスバー表示
        /// </summary>
        private void 収録データの分割結合ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            this.statuslabel1.Text = "収録データファイルの分割を行う";
        }
        /// <summary>
        /// 【辞録データ管理メニュー】メニューCSVファイルの結合変更時のステータスバー表示クリア
        /// </summary>
        private void 収録データの分割結合ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            this.Status1Clear();
        }
        /// <summary>
        /// 【辞録データ管理メニュー】メニュー「ファイルの結合」取込クリック時の処理
        /// </summary>
        private void 収録データファイルの結合IToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // Two preconditions must pass before the import window opens: HardDiskCheck and then
            // SQLDBCheck. If either returns anything other than true, nothing is shown.
            if (this.HardDiskCheck(this) != true)
            {
                return;
            }
            //SQLDB接続チェック
            if (this.SQLDBCheck(this, false) != true)
            {
                return;
            }

            // Unlike the split item, there is no Visible check here; a new frmImport is built on
            // every click and shown modally.
            m_frm.Import = new frmImport();
            
            m_frm.Import.p_MenuForm = this;
            m_frm.Import.p_data = m_data;

            m_frm.Import.ShowDialog();
        }
        /// <summary>
        /// 【辞録データ管理メニュー】メニュー「ファイルの結合」変更時のステータスバー表示
        /// </summary>
        private void 収録データファイルの結合ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            this.statuslabel1.Text = "収録データファイルの結合を行う";
        }
        /// <summary>
        /// 【辞録データ管理メニュー】メニュー「ファイルの結合」変更時のステータスバー表示クリア
        /// </summary>
        private void 収録データファイルの結合ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            this.Status1Clear();
        }
        /// <summary>
        /// 【辞録データ管理メニュー】メニュー「データ転送」取込クリック時の処理
        /// </summary>
        private void データ転送ToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {

            // Data transfer has no disk or database precondition, unlike the combine item; a new
            // modal window is built on each click.
            m_frm.Transfer = new frmDataTransfer();
            m_frm.Transfer.p_MenuForm = this;
            m_frm.Transfer.p_data = m_data;
            m_frm.Transfer.ShowDialog();



        }
        /// <summary>
        /// 【辞録データ管理メニュー】メニュー「データ転送」フォーカス時ステータスバー表示
        /// </summary>
        private void データ転送ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            this.statuslabel1.Text = "収録データの転送を行う";
        }
        /// <summary>
        /// 【辞録データ管理メニュー】メニュー「データ転送」離フォーカス時ステータスバー表示
        /// </summary>
        private void データ転送ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            this.Status1Clear();
        }

        /// <summary>
        /// 【辞録データ管理メニュー】メニュー「システムバックアップ」クリック時の処理
        /// </summary>
        private void システムバックアップToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {

            //★警告メッセージを表示
            DialogResult str = m_msg.MessageShow(this, "システムバックアップを行います。\r\nバックアップ中は、アプリケーションの全ての機能が停止しますがよろしいですか？", "システムバックアップ", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            // Only an explicit Yes goes on. The default button is Button2 (No), so pressing Enter
            // at the prompt cancels the backup.
            if (str != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            m_frm.DBBackUp = new frmDBBackUp();
            m_frm.DBBackUp.p_MenuForm = this;
            m_frm.DBBackUp.p_data = m_data;

            // Modal: the timer statements after this line run only once the backup dialog has
            // closed, whatever its result.
            m_frm.DBBackUp.ShowDialog();


            // The watch timer is made again after the backup dialog closes, and it fires every
            // 100 ms starting at once. A cancelled backup leaves the old timer running, so it is
            // disposed first.
            m_tmrWatch.Dispose();
            TimerCallback tmCallback = new TimerCallback(tmrWatch_Tick);
            m_tmrWatch = new System.Threading.Timer(tmCallback, null, 0, 100);


        }
        /// <summary>
        /// 【辞録データ管理メニュー】メニュー「システムバックアップ」フォーカス時ステータスバー表示
        /// </summary>
        private void システムバックアップToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            this.statuslabel1.Text = "システムバックアップを行う";
        }
        /// <summary>
        /// 【辞録データ管理メニュー】メニュー「システムバックアップ」離フォーカス時ステータスバー表示
        /// </summary>
        private void システムバックアップToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            this.Status1Clear();
        }

        /// <summary>
        /// 【辞録データ管理メニュー】メニュー「ファイルの結合」処理
        /// </summary>
        public int ImportDataBase(string importpath)
        {
            // Same error handling as the export wrappers: an exception is logged, and 0 is
            // returned whether or not the import worked.
            try
            {
                DataBaseData workdata = new DataBaseData();
                workdata.p_ImportExportpath = importpath;

                m_mdbopr.ImportDataBase(workdata);

            }
            catch (Exception e1)
            {
                m_debug.DebugLog(e1);
            }

            return 0;
        }

        /// <summary>
        /// 【管理メニュー】メニュー「ログアウト」クリック時の処理
        /// </summary>
        private void ログインアウトToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {


            //★ユーザー用権限設定変更時
            if (m_tree.p_ChangeCheck == true)
            {
                // When the user permission settings in the tree have been changed, ReturnTree runs
                // first, before LoginFormStandard closes windows and changes the menu locks.
                this.ReturnTree();
            }


            // One handler serves both login and logout; the menu text set in LoginFormStandard
            // decides which one the user sees.
            this.LoginFormStandard();


        }
        /// <summary>
        /// 【管理メニュー】メニュー「ログアウト」変更時のステータスバー表示
        /// </summary>
        private void ログインアウトToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            // This comparison must match exactly the text LoginFormStandard assigns, including
            // "(&L)". If one string changes without the other, the wrong hint is shown.
            if (this.ログインアウトToolStripMenuItem.Text == "ログイン(&L)")
            {
                this.statuslabel1.Text = "ログインを行う";
            }
            else
            {
                this.statuslabel1.Text = "現在のユーザーをログアウトする";
            }
        }
        /// <summary>
        /// 【管理メニュー】メニュー「ログアウト」変更時のステータスバー表示クリア
        /// </summary>
        private void ログインアウトToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            this.Status1Clear();
        }
        /// <summary>
        /// 【管理メニュー】Loginフォームの表示（最初用）
        /// </summary>
        private void LoginFormStandard()
        {

            //★パスワードの設定がない場合は何もしない
            if (m_data.PC.Passward == string.Empty)
            {
                // With no password set, the item is disabled and nothing else happens: no windows
                // are closed and the lock state is left as it is.
                this.ログインアウトToolStripMenuItem.Enabled = false;
                return;
            }

            //★画面の状態を戻す
            this.AllFormCloseStandard();


            // AllFormCloseStandard has already run, so the manual read window is closed unless a
            // manual collection is in progress.
            this.m_frm.LoginStandard = new frmLoginStandard();
            m_frm.LoginStandard.p_data = m_data;


            // Only DialogResult.OK counts as a successful login; Cancel or any other result takes
            // the failure branch below.
            DialogResult ret3 = this.m_frm.LoginStandard.ShowDialog();

            // The dialog is disposed right after its result is read. m_frm.LoginStandard still
            // refers to the disposed form afterwards.
            this.m_frm.LoginStandard.Dispose();



            //★ログインに失敗するか、キャンセルした場合は、ユーザー権限となる。
            if (ret3 != System.Windows.Forms.DialogResult.OK)
            {
                // Failure or cancel locks only the subset handled by UserSettingLockorUnlock.
                // Items outside it, such as the list, CSV, trend graph and menuStrip2, keep their
                // current state.
                this.UserSettingLockorUnlock(false);        //ロック

                // The cancel state is kept in m_data, where other code can read it; a successful
                // login sets it back to false below.
                m_data.IsCancelLogin = true;//ログインをキャンセルした場合（受信器時刻合わせ）
                // With this text the next click offers a login again, and the MouseEnter hint
                // shows the login wording.
                this.ログインアウトToolStripMenuItem.Text = "ログイン(&L)";
                return;
            }

            m_data.IsCancelLogin = false;

            // After a successful login the same item becomes logout, and the full unlock below
            // re-enables every item UserALLLockorUnlock handles.
            this.ログインアウトToolStripMenuItem.Text = "ログアウト(&L)";


            //★全ロックを解除
            this.UserALLLockorUnlock(true);
            return;
        }
        /// <summary>
        /// 【管理メニュー】開いたFormを全て閉じる:通常
        /// </summary>
        private void AllFormCloseStandard()
        {

            // The manual read window is closed only when no manual collection is running
            // (m_ismanuallogcollected false); during a collection it stays open.
            if ((m_frm.DataRead.Visible == true)&&(m_ismanuallogcollected == false))
            {
                m_frm.DataRead.Close();
            }

        }
        /// <summary>
        /// 【管理メニュー】メニュー「パスワードの変更」開いたFormを全て閉じる
        /// </summary>
        private void AllFormClose()
        {

            //★各ウィンドウが開かれている場合は、しまいます。
            if (m_frm.DataRead.Visible == true)
            {
                // Every child window that is showing is closed. Import, Export and the three
                // settings forms are also disposed; the others are only closed.
                m_frm.DataRead.Close();
            }
            if (m_frm.TrendGraph.Visible == true)
            {
                m_frm.TrendGraph.Close();
            }
            //★ビューワからプレビューを閉じる
            if (m_frm.TrendGraph.PreviewForm.Visible == true)
            {
                // The preview is reached through the trend graph window, so m_frm.TrendGraph must
                // hold an instance even when it is not showing.
                m_frm.TrendGraph.PreviewForm.Close();
            }

            if (m_frm.Import.Visible == true)
            {
                m_frm.Import.Close();
                m_frm.Import.Dispose();
            }
            if (m_frm.Export.Visible == true)
            {
                m_frm.Export.Close();
                m_frm.Export.Dispose();
            }
            if (m_frm.GroupSetting.Visible == true)
            {
                m_frm.GroupSetting.Close();
            }

            if (m_frm.CsvExport.Visible == true)
            {
                m_frm.CsvExport.Close();
            }

            if (m_frm.OperationSummary.Visible == true)
            {
                m_frm.OperationSummary.Close();
            }
            if (m_frm.ArarmSummary.Visible == true)
            {
                m_frm.ArarmSummary.Close();
            }

            // The PC, receiver and transmitter settings windows are fields of this form itself
            // rather than members of m_frm.
            if (m_frmPCSetting.Visible == true)
            {
                m_frmPCSetting.Close();
                m_frmPCSetting.Dispose();
            }
            if (m_frmReceiverSetting.Visible == true)
            {
                m_frmReceiverSetting.Close();
                m_frmReceiverSetting.Dispose();
            }
            if (m_frmTransmitter.Visible == true)
            {
                m_frmTransmitter.Close();
                m_frmTransmitter.Dispose();
            }


            //★手動取得画面が後面になっているのでそれを前面に移動しCloseする
            if ((m_frm.DataRead.Visible == true)&&(m_ismanuallogcollected==false))
            {
                m_frm.DataRead.Close();
            }

            // The list window is checked last, after the manual read window.
            if (m_frm.Itiran.Visible == true)
            {
                m_frm.Itiran.Close();
            }

            return;
        }
        /// <summary>
        /// 【管理メニュー】ユーザー権限可能
        /// </summary>
        private void UserALLLockorUnlock(bool isenable)
        {
            //************************
            //接続されていない表示用フォルダにも設定しておく。
            //************************
            //★サブツリー
            this.一覧ToolStripMenuItem.Enabled = isenable;
            // These four items follow isenable with no other condition, so they change even while
            // a collection or print is running.
            this.収録データ収集DToolStripMenuItem.Enabled = isenable;
            this.CSV出力ToolStripMenuItem.Enabled = isenable;
            this.トレンドグラフToolStripMenuItem.Enabled = isenable;

            //************************
            if ((this.m_ismanuallogcollected == false) && (this.m_isautologcollected == false)
                    && (this.m_iscsvwrite == false) && (this.m_isgraphprint == false))
            {
                //★操作：収録データ管理メニュー
                this.収録データファイルの分割ToolStripMenuItem.Enabled = isenable;
                // This group is inside the busy guard: while a manual or automatic collection, CSV
                // write or graph print is running, both locking and unlocking leave these four
                // items as they are.
                this.収録データファイルの結合ToolStripMenuItem.Enabled = isenable;
                this.データ転送ToolStripMenuItem.Enabled = isenable;
                this.システムバックアップToolStripMenuItem.Enabled = isenable;
            }

            //★操作：警報出力メニュー
            this.警報出力ToolStripMenuItem.Enabled = isenable;

            //★調査：無線経路ツリー
            this.履歴ToolStripMenuItem.Enabled = isenable;
            // The network tree and routing list are disabled together with the menus, so the tree
            // cannot be used while everything is locked.
            this.treeNetwork.Enabled = isenable;
            this.lstRooting.Enabled = isenable;
            this.無線経路ツリーToolStripMenuItem.Enabled = isenable;        //右クリックで特別オープン処理しているため広域でChangeで制御


            //★調査：監視
            this.menuStrip2.Enabled = isenable;
            // 警報監視 changes only when there is no watch error. After an error, an unlock leaves it
            // in whatever state the error handling set.
            if (m_isWatchError == false)
            {
                this.警報監視ToolStripMenuItem.Enabled = isenable;
            }
            // btnWarning follows isenable even when a watch error is set; only the menu item above
            // is guarded.
            this.btnWarning.Enabled = isenable;


            //★調査：受信器設定
            if ((m_isWatchError == false) && (m_tree.p_ChangeCheck == false))
            {
                // Transmitter registration has one more condition: p_ChangeCheck must be false, so
                // it is left alone while tree permission changes are pending.
                this.送信器登録NToolStripMenuItem.Enabled = isenable;
            }


            //★管理：パスワード変更
            this.パスワード変更PToolStripMenuItem.Enabled = isenable;
        }
        /// <summary>
        /// 【管理メニュー】一部ユーザー権限可能
        /// </summary>
        private void UserSettingLockorUnlock(bool isenable)
        {

            //************************
            //接続されていない表示用フォルダは、ユーザー時ユーザー時に表示しても意味がないので対象外。

            //************************
            //★サブツリー
            this.収録データ収集DToolStripMenuItem.Enabled = isenable;


            //★基本は、警報データの時には触らない。
            if ((this.m_ismanuallogcollected == false) && (this.m_isautologcollected == false)
                     && (this.m_iscsvwrite == false) && (this.m_isgraphprint == false))
            {
                //★操作：収録データ管理メニュー
                this.収録データファイルの分割ToolStripMenuItem.Enabled = isenable;
                // Same busy guard as in UserALLLockorUnlock: with any of the four busy flags set,
                // this data management group is not touched.
                this.収録データファイルの結合ToolStripMenuItem.Enabled = isenable;
                this.データ転送ToolStripMenuItem.Enabled = isenable;
                this.システムバックアップToolStripMenuItem.Enabled = isenable;
            }

            //★操作：警報出力メニュー
            this.警報出力ToolStripMenuItem.Enabled = isenable;


            //★調査：受信器設定
            if ((m_isWatchError == false) && (m_tree.p_ChangeCheck == false))
            {
                // Same two conditions as the transmitter registration item in UserALLLockorUnlock.
                this.送信器登録NToolStripMenuItem.Enabled = isenable;
            }

            //★調査：無線経路ツリー
            this.treeNetwork.Enabled = isenable;
            // Compared with UserALLLockorUnlock, this subset leaves out the list, CSV, trend
            // graph, history, network tree menu, menuStrip2, alarm watch and btnWarning. A failed
            // login therefore does not disable those.
            this.lstRooting.Enabled = isenable;

            //★管理：パスワード変更ユーザー
            this.パスワード変更PToolStripMenuItem.Enabled = isenable;

        }
        /// <summary>
        /// 【管理メニュー】メニュー「パスワードの変更」クリック時の処理
        /// </summary>
        private void パスワード変更PToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {


            m_frm.Passward = new frmPassward();
            m_frm.Passward.p_MenuForm = this;
            m_frm.Passward.p_data = m_data;

            // Modal: the password check below sees the value the dialog left in m_data.PC.
            m_frm.Passward.ShowDialog();


            // Matches the rule in LoginFormStandard: the login/logout item is usable only while a
            // password is set. Its text is not changed here.
            if (m_data.PC.Passward == string.Empty)
            {
                this.ログインアウトToolStripMenuItem.Enabled = false;
            }
            else
            {
                this.ログインアウトToolStripMenuItem.Enabled = true;
            }



        }
        /// <summary>
        /// 【管理メニュー】メニュー「パスワードの変更」変更時のステータスバー表示
        /// </summary>
        private void パスワード変更PToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            this.statuslabel1.Text = "ワイヤレスウォッチャ用パスワードの変更";
        }
        /// <summary>
        /// 【管理メニュー】メニュー「パスワードの変更」変更時のステータスバー表示クリア
        /// </summary>
        private void パスワード変更PToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            this.Status1Clear();
        }

 

        /// <summary>
        /// 【ヘルプメニュー】「取説表示」メニュー動作時の処理
        /// </summary>
        private void 取扱い説明書の表示ToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            //★pdfファイルを開く
            using (Process p = new Process())
            {
                //★カレントフォルダを取得
                string fileDir = Environment.CurrentDirectory;

                // The path is built from Environment.CurrentDirectory, the working directory of
                // the process. Any start failure, such as a missing file or no program to open it,
                // ends in the catch and its message box.
                p.StartInfo.FileName = fileDir + "/MD8App.pdf";
                try
                {
                    p.Start();
                }
                catch(Exception)
                {
                    MessageBox.Show("取扱い説明書が開けません!\r\nファイルが既定の場所に存在しないか,\r\nAcrobatReaderのインストールが必要です。", "ワイヤレスウォッチャ アプリケーションソフト", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }
        /// <summary>
        /// 【ヘルプメニュー】「取説表示」メニューフォーカスフォーカス時の処理
        /// </summary>
        private void 取扱い説明書の表示ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            this.statuslabel1.Text = "取扱い説明書(pdf形式)を開く";
        }
        /// <summary>
        /// 【ヘルプメニュー】「取説表示」メニュー 離フォーカス時の処理
        /// </summary>
        private void 取扱い説明書の表示ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            this.Status1Clear();
        }
        /// <summary>
        /// 【ヘルプメニュー】「バージョン情報」メニュー動作時の処理
        /// </summary>
        private void バージョン情報ToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // The version window is a local form, not stored in m_frm. It also gets m_com, and it
            // is modal, so there is no single-instance check.
            frmVersion frm10 = new frmVersion();
            frm10.p_MenuForm = this;
            frm10.p_Com = m_com;
            frm10.p_data = m_data;
            frm10.ShowDialog();
        }
        /// <summary>
        /// 【ヘルプメニュー】バージョン情報変更時のステータスバー表示
        /// </summary>
        private void バージョン情報ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            this.statuslabel1.Text = "アプリと受信器のバージョンを表示する";
        }
        /// <summary>
        /// 【ヘルプメニュー】バージョン情報変更時のステータスバー表示クリア
        /// </summary>
        private void バージョン情報ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            this.Status1Clear();
        }

        /// <summary>
        /// 【調査メニュー】Modbus出力
        /// </summary>
        private void Modbus出力ToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {

            // A visible command window is focused and restored to Normal, so a minimized window
            // comes back up instead of a duplicate being opened.
            if (m_frm.Command.Visible == true)
            {
                m_frm.Command.Focus();
                m_frm.Command.WindowState=FormWindowState.Normal;
                return;
            }

            m_frm.Command = new frmCommand();
            m_frm.Command.p_MenuForm = this;
            m_frm.Command.p_data = m_data;


            // After Show, m_com.p_frmcom is pointed at the new window, so each reopening replaces
            // the reference m_com holds.
            m_frm.Command.Show();

            //★親子関係を作ること
            m_com.p_frmcom = m_frm.Command;
        }

        /// <summary>
        /// 【調査メニュー】モニタリング
        /// </summary>
        private void モニタリングデータ取得ToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {

            //★特定の画面（データ通信ログを表示中は出さない（親子関係を作らないのとフォーカスをあてる）
            if (m_frm.Monitoring.Visible == true)
            {
                m_frm.Monitoring.Focus();
                m_frm.Monitoring.WindowState = FormWindowState.Normal;
                return;
            }
            // Built only when the previous monitoring window is not visible; it gets m_com as well
            // as m_data.
            m_frm.Monitoring = new frmMonitoring();

            m_frm.Monitoring.p_MenuForm = this;
            m_frm.Monitoring.p_Com = m_com;
            m_frm.Monitoring.p_data = m_data;

            m_frm.Monitoring.Show();            //★子画面として扱う



        }
        /// <summary>
        /// 【調査メニュー】送信器手動登録
        /// </summary>
        private void 送信器手動登録ToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // The manual registration dialog is local and modal. Besides data and m_com it
            // receives the no-transmitter node and m_flag, and IsDebug is always set to true.
            frmManualRegTrn frm = new frmManualRegTrn();

            frm.p_data = this.m_data;
            frm.p_Com = m_com;
            frm.p_MenuForm = this;
            frm.p_NoTransmitterNode = m_nodNoneTransmitter;
            frm.Flag = this.m_flag;

            frm.IsDebug = true;

            frm.ShowDialog();

        }
        /// <summary>
        /// 【調査メニュー】受信器モニタリングログ
        /// </summary>
        private void 受信器モニタリングログToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {

            //★特定の画面（データ通信ログを表示中は出さない（親子関係を作らないのとフォーカスをあてる）
            if (m_frm.MonitoringLog.Visible == true)
            {
                m_frm.MonitoringLog.Focus();
                m_frm.MonitoringLog.WindowState = FormWindowState.Normal;
                return;
            }
            // Same focus-or-create rule; the stored MonitoringLog instance is the one
            // UpdateMonitoringLog writes to.
            m_frm.MonitoringLog = new frmMonitoringLog();

            m_frm.MonitoringLog.p_MenuForm = this;
            m_frm.MonitoringLog.p_Com = m_com;
            m_frm.MonitoringLog.p_data = m_data;

            m_frm.MonitoringLog.Show();            //★子画面として扱う



        }
        /// <summary>
        /// 【調査メニュー】受信器モニタリングログ更新（invokeが必要）
        /// </summary>
        public void UpdateMonitoringLog(BufferData.MonitorData monitor,int index,Boolean istimeout)
        {


            MethodInvoker inv = null;
            // Updates are dropped silently when the log window is hidden or its handle does not
            // exist yet. p_data is assigned on the calling thread, before the UI work is posted.
            if (m_frm.MonitoringLog.Visible == true)
            {
                m_frm.MonitoringLog.p_data = m_data;
                //★フォームが生成されているかチェック
                if (m_frm.MonitoringLog.IsHandleCreated == true)
                {
                    inv = delegate
                    {
                        m_frm.MonitoringLog.UpdateMonitor(monitor, index, istimeout);
                    };
                    // BeginInvoke posts the update to the log window's UI thread and returns
                    // without waiting. monitor, index and istimeout are captured by the delegate.
                    m_frm.MonitoringLog.BeginInvoke(inv);
                }

            }
        }
        /// <summary>
        /// 【調査メニュー】受信器時計読み書き
        /// </summary>
        private void 受信器時計読み書きToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {

            //★特定の画面（データ通信ログを表示中は出さない（親子関係を作らないのとフォーカスをあてる）
            if (m_frm.ReceiverTime.Visible == true)
            {
                m_frm.ReceiverTime.Focus();
                m_frm.ReceiverTime.WindowState = FormWindowState.Normal;
                return;
            }
            // Same focus-or-create rule as the other debug windows: a visible instance is restored
            // to Normal and focused.
            m_frm.ReceiverTime = new frmReceiverTime();

            m_frm.ReceiverTime.p_MenuForm = this;
            m_frm.ReceiverTime.p_Com = m_com;
            m_frm.ReceiverTime.p_data = m_data;

            m_frm.ReceiverTime.Show();            //★子画面として扱う


        }
        /// <summary>
        /// 【調査メニュー】警報データテキスト
        /// </summary>
        private void 警報データテキストToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {

            //★特定の画面（データ通信ログを表示中は出さない（親子関係を作らないのとフォーカスをあてる）
            if (m_frm.Warning.Visible == true)
            {
                m_frm.Warning.Focus();
                m_frm.Warning.WindowState = FormWindowState.Normal;
                return;
            }
            // Built only when no alarm text window is showing; it is modeless and gets only data
            // and this form.
            m_frm.Warning = new frmWarning();

            m_frm.Warning.p_MenuForm = this;
            m_frm.Warning.p_data = m_data;

            m_frm.Warning.Show();            //★子画面として扱う


        }
        /// <summary>
        /// 【調査メニュー】収録データテキスト
        /// </summary>
        private void 収録データテキストToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {

            //★特定の画面（データ通信ログを表示中は出さない（親子関係を作らないのとフォーカスをあてる）
            if (m_frm.LogDataText.Visible == true)
            {
                m_frm.LogDataText.Focus();
                m_frm.LogDataText.WindowState = FormWindowState.Normal;
                return;
            }
            m_frm.LogDataText = new frmLogDataText();

            m_frm.LogDataText.p_MenuForm = this;
            m_frm.LogDataText.p_data = m_data;

            // After Show, the new text window is also passed to m_frm.DataRead.p_frmlogdatatext,
            // so m_frm.DataRead must already hold an instance.
            m_frm.LogDataText.Show();            //★子画面として扱う

            //★手動データ取得時画面に代入して、データ表示する（このフォームはData以外可能）
            m_frm.DataRead.p_frmlogdatatext = this.m_frm.LogDataText;
        }
        /// <summary>
        /// 【調査メニュー】デバッグメニュー：収録データテキストの更新（invokeが必要）
        /// </summary>
        public void DebugLogData(ExTreeNode terminal)
        {
            try
            {
                MethodInvoker inv = null;
                // Nothing is written unless the text window is showing. The terminal's log data is
                // only cloned in that case.
                if (m_frm.LogDataText.Visible == true)
                {
                    // The clone is taken on the calling thread, and the delegate works on _log
                    // rather than on terminal.LogData itself.
                    BufferData.LogData _log = (BufferData.LogData)terminal.LogData.Clone();

                    inv = delegate
                    {
                        m_frm.LogDataText.ControlStatus(3);                    //プログレスバー設定
                        // The id is appended in hexadecimal; for example an ID of 255 adds "
                        // ID:FF" to the existing label text.
                        m_frm.LogDataText.lblStatus.Text += " ID:" + _log.ID.ToString("X");
                        //★lastdataも参照するので取得して書き換える必要あり。
                        m_frm.LogDataText.proglog.Maximum = _log.DataNum;
                        // The progress range is 0 to DataNum and the bar starts at 0;
                        // LogDataTextWrite receives the bar so it can move it while writing.
                        m_frm.LogDataText.proglog.Minimum = 0;
                        m_frm.LogDataText.proglog.Value = 0;
                        //RTUの記録件数が10件のときは、m_logdataには12件需要あり

                        m_frm.LogDataText.LogDataTextWrite(_log, m_frm.LogDataText.proglog);
                        m_frm.LogDataText.ControlStatus(4);

                    };
                    m_frm.LogDataText.BeginInvoke(inv);
                }
            }
            catch (Exception e1)
            {
                // This catch covers the clone and BeginInvoke only. Exceptions thrown inside the
                // delegate happen later on the UI thread, outside this try.
                m_debug.DebugLog(e1);
            }

        }
        /// <summary>
        /// 【調査メニュー】デバッグメニュー：強制タイムアウト
        /// </summary>
        private void 強制タイムアウトToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            // The exit call is in the finally block, so the monitor is released on both return
            // paths and when TimeOutExe throws. An exception is not caught here and carries on to
            // the caller after the release.
            base.ThreadingMonitorEnter();               //ここから通信スレットなので、マルチスレット防止は必要

            try
            {
                //強制タイムアウト実行（画面復帰含みる）
                Boolean isok = m_com.TimeOutExe();
                // On false, WatchComError runs while the monitor is still held, because the
                // finally block runs only after the return.
                if (isok == false)
                {
                    this.WatchComError();
                    return;
                }
                return;
            }
            finally
            {
                base.ThreadingMonitorExit();
            }

        }
        /// <summary>
        /// 【調査メニュー】デバッグメニュー：リセット処理
        /// </summary>
        private void リセットToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            //★ハードリセットボタン処理
            base.ThreadingMonitorEnter();               //ここから通信なので、マルチスレット防止は必要

            try
            {
                // Same locking and error path as the forced timeout: the monitor is entered before
                // Reset and released in the finally block.
                Boolean isok = m_com.Reset();           //リセット実行（画面復帰含みる）
                if (isok == false)
                {
                    this.WatchComError();
                    return;
                }
                return;
            }
            finally
            {
                base.ThreadingMonitorExit();
            }
        }
        /// <summary>
        /// 【調査メニュー】デバッグメニュー：トリガーフラグ監視
        /// </summary>
        private void 通信トリガ監視ToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            //★特定の画面（データ通信ログを表示中は出さない（親子関係を作らないのとフォーカスをあてる）
            if (m_frm.TriggerWatch.Visible == true)
            {
                m_frm.TriggerWatch.Focus();
                m_frm.TriggerWatch.WindowState = FormWindowState.Normal;
                return;
            }
            // Built only when no trigger window is showing.
            m_frm.TriggerWatch = new frmTriggerWatch();

            m_frm.TriggerWatch.p_MenuForm = this;
            m_frm.TriggerWatch.p_data = m_data;

            // After Show, m_com.p_frmTrigger is set to this window; DebugFlagCheck then refreshes
            // it through BeginInvoke.
            m_frm.TriggerWatch.Show();            //★子画面として扱う

            m_com.p_frmTrigger = this.m_frm.TriggerWatch;     //★トリガー更新を表示用に行う

        }
        /// <summary>
        /// 【調査メニュー】デバッグメニュー：フラグ更新
        /// </summary>
        private void DebugFlagCheck()
        {
            MethodInvoker inv = null;
            // p_data is refreshed on the calling thread. The handle check happens inside the
            // posted delegate, on the UI thread, just before FlagWatch runs.
            if (m_frm.TriggerWatch.Visible == true)
            {
                m_frm.TriggerWatch.p_data = m_data;
                //★フォームが生成されているかチェック
                inv = delegate
                {
                    if (m_frm.TriggerWatch.IsHandleCreated == true)
                    {
                        m_frm.TriggerWatch.FlagWatch();
                    }
                };
                m_frm.TriggerWatch.BeginInvoke(inv);

            }
        }

        /// <summary>
        /// 【デバッグメニュー】テスト処理
        /// </summary>
        private void テストToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            int ii = 0;
            switch (ii)
            {
                case 0:
                    break;
                case 2:

                    //メール警報処理
                    this.SendWarningMail(m_data.PC, (ExTreeNode)m_nodPC.Nodes[0], m_data.Terminals);
                    this.MailTest();
                    return;
                case 3:

                    clsCommonKey key = new clsCommonKey();

                    key.EncryptFile("I:\\123.csv", "I:\\123.enc", "YOUR_FILE_KEY");

                    key.DecryptFile("I:\\123.enc", "I:\\456.csv", "YOUR_FILE_KEY");

                    break;
            }
        }
        /// <summary>
        /// 【デバッグメニュー】メールテスト
        /// </summary>
        private void テストメールToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            //★画面表示
            if (m_frm.MailTest.Visible == true)
            {
                // Mail test uses the same focus-or-create pattern and is modeless.
                m_frm.MailTest.Focus();
                m_frm.MailTest.WindowState = FormWindowState.Normal;
                return;
            }
            m_frm.MailTest = new frmMailTest();

            m_frm.MailTest.p_MenuForm = this;
            m_frm.MailTest.p_data = m_data;

            m_frm.MailTest.Show();            //★子画面として扱う
        }

        /// <summary>
        /// 【デバッグメニュー】SQLDB手動保存
        /// </summary>
        private void SQLServerDb手動保存ToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            //★画面表示
            if (m_frm.ManualSave.Visible == true)
            {
                // Manual database save uses the same focus-or-create pattern and is modeless.
                m_frm.ManualSave.Focus();
                m_frm.ManualSave.WindowState = FormWindowState.Normal;
                return;
            }
            m_frm.ManualSave = new frmManualSaveDB();

            m_frm.ManualSave.p_MenuForm = this;
            m_frm.ManualSave.p_data = m_data;

            m_frm.ManualSave.Show();            //★子画面として扱う
        }

        /// <summary>
        /// 【デバッグメニュー】ダイアログからデータベースを復元してソフトを閉じる
        /// </summary>
        private void dBを復元してソフトを閉じるToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {

            //★警告メッセージを表示
            DialogResult str = m_msg.MessageShow(this, "データベースを復元します。\r\n今までのデータは書き換わりますが、よろしいですか？", "デバッグ機能", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            // Only Yes continues; No is the default button, so pressing Enter cancels before any
            // file is chosen.
            if (str != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }

            LogDataDb db = null;

            clsFileDialog filedialog = new clsFileDialog();

            // The decrypted file goes into the settings folder under a name made of a 14-digit
            // local timestamp, with no extension.
            string DecryptFile  = m_data.PC.DEFAULT_SETTINGPATH + "/" + DateTime.Now.ToString("yyyyMMddHHmmss");

            clsCommonKey com = new clsCommonKey();

            string filepath1 = string.Empty;

            //★ファイル読み込み準備
            filedialog.p_InitialDirectory = @"C:\";
            // Only .mdbak files are listed, but the dialog does not require the file to exist.
            filedialog.p_Filter = "MD8システムデータ復元ファイル|*.mdbak";
            // CheckFileExists is false, so a typed name that does not exist comes back as a path.
            // The failure then surfaces in DecryptFile, before the database is deleted.
            filedialog.p_CheckFileExists = false;
            filedialog.p_Title = "復元するファイルを選択してください";

            FileInfo fi;

            //★単体ファイル読み込み
            filepath1 = filedialog.fnc_strOpenFile(this);

            //★Openをキャンセルしている
            if (filepath1 == string.Empty)
            {
                // An empty path means the open dialog was cancelled; nothing has changed at that
                // point and the application keeps running.
                return;
            }
            else
            {
                //★ビジー画面
                this.ThreadingMonitorEnter();


                // Everything from here on ends in the finally block below, which exits the
                // process.
                db = new LogDataDb();

                try
                {

                    //バックアップデータベース＝＞通常データベースへ戻す
                    //ここでDBを削除するからここで通信系のものの開放したい
                    m_tmrWatch.Dispose();

                    //★mdbak,mdb作成 (復号できないファイルでは今のデータベースを消さない)
                    if (!com.DecryptFile(filepath1, DecryptFile, LogDataDb.PasswardSQLServer)) return;

                    //★初期化インスタンス
                    db.DeleteDB();

                    // The restore reads the decrypted copy, after DeleteDB has removed the current
                    // database. Decryption happens first, so a file that cannot be decrypted never
                    // reaches the delete.
                    db.RestoreDB(DecryptFile);

                }
                catch (Exception e1)
                {
                    // A failed delete or restore is only logged; the finally block still runs and
                    // closes the application.
                    m_debug.DebugLog(e1);

                }
                finally
                {
                    //★ファイルを削除して終了
                    if (File.Exists(DecryptFile) == true)
                    {
                        // The decrypted copy is removed whether the restore worked or not, so the
                        // plain file is not left in the settings folder.
                        fi = new FileInfo(DecryptFile);
                        fi.Delete();
                    }

                    //★アプリ処理終了
                    db.Dispose();
                    // After the monitor is released, Environment.Exit(0) ends the process on every
                    // path: success, failed decryption through the early return, and caught
                    // exceptions. The disposed watch timer is therefore never recreated.
                    this.ThreadingMonitorExit();
                    //★強制終了
                    Environment.Exit(0);
                }
            }
        }
        /// <summary>
        /// 【デバッグメニュー】履歴一括追加Addボタン押し下げ時の処理（btn_CLICK)
        /// </summary>
        private void 履歴一括追加ToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            //★画面表示
            if (m_frm.AddDB.Visible == true)
            {
                // History bulk add uses the same focus-or-create pattern as the other debug
                // windows.
                m_frm.AddDB.Focus();
                m_frm.AddDB.WindowState = FormWindowState.Normal;
                return;
            }
            m_frm.AddDB = new frmAddDB();

            m_frm.AddDB.p_MenuForm = this;
            m_frm.AddDB.p_data = m_data;

            m_frm.AddDB.Show();            //★子画面として扱う
        }


        //********************************************
        //操作開いた時に再度表示されるニーモニック設定
        //********************************************

        /// <summary>
        /// 【操作メニュー】DropDownOpenedの処理
        /// </summary>
        private void 操作ToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            //*************************************************************
            //親のニーモニックを再度付けないと、閉じるを押しても表示されない。
            //*************************************************************
            //★操作：一覧表示・制御メニュー
            this.一覧ToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.I;
            // Shortcut keys are assigned only while this drop-down is open and reset to None when
            // it closes, so these Alt combinations act as item shortcuts only while the menu is
            // shown.
            this.収録データ収集DToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.D;  //★収録新規データ収集
            this.CSV出力ToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.C;
            this.トレンドグラフToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.G;

            //★操作：収録データ管理メニュー
            this.収録データファイルの分割ToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.E;
            this.収録データファイルの結合ToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.P;
            this.データ転送ToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.Y;
            // System backup gets Alt+B here and is cleared separately in DropDownClosed.
            this.システムバックアップToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.B;

            //★終了ToolStripMenuItem
            this.終了ToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.X;

        }
        /// <summary>
        /// 【操作メニュー】DropDownClosedの処理
        /// </summary>
        private void 操作ToolStripMenuItem_DropDownClosed(object sender, EventArgs e)
        {
            // Every key set in DropDownOpened is reset here. An item added to one handler needs a
            // matching line in the other, or its shortcut stays active after the menu closes.
            this.一覧ToolStripMenuItem.ShortcutKeys = Keys.None;
            this.収録データ収集DToolStripMenuItem.ShortcutKeys = Keys.None;  //★収録新規データ収集
            this.CSV出力ToolStripMenuItem.ShortcutKeys = Keys.None;
            this.トレンドグラフToolStripMenuItem.ShortcutKeys = Keys.None;


            this.収録データファイルの分割ToolStripMenuItem.ShortcutKeys = Keys.None;
            this.収録データファイルの結合ToolStripMenuItem.ShortcutKeys = Keys.None;
            this.データ転送ToolStripMenuItem.ShortcutKeys = Keys.None;


            //★システムバックアップToolStripMenuItem
            this.システムバックアップToolStripMenuItem.ShortcutKeys = Keys.None;

            //★終了ToolStripMenuItem
            this.終了ToolStripMenuItem.ShortcutKeys = Keys.None;
        }

        /// <summary>
        /// 【警報出力メニュー】DropDownOpenedの処理
        /// </summary>
        private void 警報出力ToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 【警報出力メニュー】DropDownClosedの処理
        /// </summary>
        private void 警報出力ToolStripMenuItem_DropDownClosed(object sender, EventArgs e)
        {

        }


        /// <summary>
        /// 【履歴メニュー】DropDownOpenedの処理
        /// </summary>
        private void 履歴ToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {

            //★操作：履歴
            this.操作履歴ToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.O;
            // Same open-only shortcut rule for the two history items, cleared again in
            // DropDownClosed.
            this.警報履歴ToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.A;
        }
        /// <summary>
        /// 【履歴メニュー】DropDownClosedの処理
        /// </summary>
        private void 履歴ToolStripMenuItem_DropDownClosed(object sender, EventArgs e)
        {

            //★操作：履歴
            this.操作履歴ToolStripMenuItem.ShortcutKeys = Keys.None;
            this.警報履歴ToolStripMenuItem.ShortcutKeys = Keys.None;

        }

        /// <summary>
        /// 【管理メニュー】DropDownOpenedの処理
        /// </summary>
        private void 管理ToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            //*************************************************************
            //親のニーモニックを再度付けないと、閉じるを押しても表示されない。
            //*************************************************************

            //★管理
            this.ログインアウトToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.L;
            // Alt+P is also given to the combine item in the operation menu. Each is assigned only
            // while its own drop-down is open.
            this.パスワード変更PToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.P;
        }
        /// <summary>
        /// 【管理メニュー】DropDownClosedの処理
        /// </summary>
        private void 管理ToolStripMenuItem_DropDownClosed(object sender, EventArgs e)
        {
            //★管理：パスワード変更
            this.ログインアウトToolStripMenuItem.ShortcutKeys = Keys.None;
            this.パスワード変更PToolStripMenuItem.ShortcutKeys = Keys.None;
        }


        /// <summary>
        /// 【ヘルプメニュー】DropDownOpenedの処理
        /// </summary>
        private void ヘルプToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            // Help shortcuts follow the same open-only rule and are cleared in DropDownClosed.
            this.取扱い説明書の表示ToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.H;
            this.バージョン情報ToolStripMenuItem.ShortcutKeys = Keys.Alt | Keys.Z;
        }
        /// <summary>
        /// 【ヘルプメニュー】DropDownClosedの処理
        /// </summary>
        private void ヘルプToolStripMenuItem_DropDownClosed(object sender, EventArgs e)
        {
            this.取扱い説明書の表示ToolStripMenuItem.ShortcutKeys = Keys.None;
            this.バージョン情報ToolStripMenuItem.ShortcutKeys = Keys.None;
        }
        /// <summary>
        /// 【共通コンボRTUメニュー】DropDownOpenedの処理
        /// </summary>
        private void 無線経路ツリーToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 【共通コンボRTUメニュー】PC設定クリック時の処理
        /// </summary>
        private void PC設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Only a selected node with ImageIndex 0 opens the PC settings; any other selection
            // does nothing.
            ExTreeNode node = (ExTreeNode)treeNetwork.SelectedNode;
            if (node.ImageIndex == 0)         //PC
            {

                InsertData();

                MailSetting[] oldMails = new MailSetting[5];

                for (int i = 0; i < oldMails.Length; i++)
                {
                    oldMails[i] = m_data.PC.Mails[i].Clone();
                }



                //表示データ作成
                m_frmPCSetting = new frmPCSetting();

                m_frmPCSetting.p_MenuForm = this;
                // The settings window gets m_data.Clone() rather than m_data itself, unlike the
                // other windows in this file.
                m_frmPCSetting.p_data = m_data.Clone();
                m_frmPCSetting.p_MDBopr = m_mdbopr;
                m_frmPCSetting.TotalFlag = this.m_flag;
                m_frmPCSetting.p_Com = m_com;

                // m_PCBackup is taken before the dialog opens, so it holds the PC settings as they
                // were before editing.
                m_PCBackup = m_data.PC.Clone();

                m_frmPCSetting.ShowDialog();

                // The modal dialog is disposed as soon as it closes. m_frmPCSetting keeps pointing
                // at the disposed form, which AllFormClose then reads as not visible.
                m_frmPCSetting.Dispose();



            }


        }

    }

}
