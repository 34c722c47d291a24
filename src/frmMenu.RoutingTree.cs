/*
 * Drives the wireless routing screen of frmMenu: a tree with the PC at the root (image 0), the
 * receiver below it (image 1) and transmitters below that (image 2), plus the lstRooting list of
 * transmitters that are in no route. RootingTreeInit reads the unregistered list and the routes
 * from the receiver through m_com and builds the nodes. The cut, delete, relay-toggle and add
 * handlers first ask m_tree.IsChangeRooting before changing anything. Saving writes the routes and
 * ten unregistered slots back, logs added and removed transmitters to the operation history and
 * rebuilds m_data.Terminals; undo restores the tree through m_tree. The reads and writes in the
 * init, save and transmitter-setting paths run between ThreadingMonitorEnter and
 * ThreadingMonitorExit, and a failed transfer there leads to WatchComError.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Data;
using AnalysisMD.ds;
using AnalysisMD.ctl;

namespace AnalysisMD
{
    public partial class frmMenu : ctl.BaseForm
    {
        #region private メンバ
        /// <summary>
        /// When true, the save handler first asks the user to confirm, because saving cancels
        /// automatic log collection.
        /// </summary>
        private bool m_isautologcollected;
        /// <summary>
        /// When true, the delete items in both context menus are disabled each time a menu opens.
        /// </summary>
        private bool m_ismanuallogcollected;
        /// <summary>
        /// Set to true when a route save begins.
        /// </summary>
        private bool m_logcancel;
        /// <summary>
        /// Set to true by CreateTreeNode when the routes read from the receiver cannot be built
        /// into a tree. It is a separate field from the p_IsWatchStop auto-property.
        /// </summary>
        private bool m_isWatchStop;
        /// <summary>
        /// When true, PCComSetting runs a port search even if the port settings did not change, and
        /// CreateNoneTransmitterList and CreateTreeNode skip their receiver reads.
        /// </summary>
        private bool m_isWatchError;

        /// <summary>
        /// 未登録送信器
        /// </summary>
        private ExTreeNode[] m_nodNoneTransmitter;
        /// <summary>
        /// 経路ツリー
        /// </summary>
        private RoutingTree m_tree;
        /// <summary>
        /// 共通データ
        /// </summary>
        private GlobalData m_data;
        /// <summary>
        /// メッセージクラス
        /// </summary>
        private Message m_msg;
        /// <summary>
        /// 通信クラス
        /// </summary>
        private ComMD m_com;
        /// <summary>
        /// Modbus通信中
        /// </summary>
        private bool m_isModbusRead;
        /// <summary>
        /// 送信器詳細情報
        /// </summary>
        private ExTreeNode m_nodeCopy;


        /// <summary>
        /// Re-enabled after every save and undo.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem 送信器設定ToolStripMenuItem;

        /// <summary>
        /// Disabled for user levels 1 to 3 when the transmitter context menu opens.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem 中継器に設定ToolStripMenuItem;
        /// <summary>
        /// Its drop-down is rebuilt by MenuListAdd with one entry per unregistered transmitter.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem 追加ToolStripMenuItem;
        /// <summary>
        /// Tree-side delete item; cmsTransmitterMenu_Opened decides whether it is enabled.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem 削除ToolStripMenuItem1;
        /// <summary>
        /// Tree context copy of the add list, rebuilt together with 追加ToolStripMenuItem.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem 追加toolStripMenuItem1;
        /// <summary>
        /// List-side delete item; cmsList_Opened decides whether it is enabled.
        /// </summary>
        private System.Windows.Forms.ToolStripMenuItem 削除ToolStripMenuItem2;

        /// <summary>
        /// Unregistered transmitters. A save is refused while it holds more than 10 items, matching
        /// the 10 slots written by SaveNotransmitter.
        /// </summary>
        public System.Windows.Forms.ListView lstRooting;
        /// <summary>
        /// Holds m_nodPC as its single root after UpdateTree, so Nodes[0] is the PC and
        /// Nodes[0].Nodes[0] is the receiver.
        /// </summary>
        public ExTreeView treeNetwork;
        /// <summary>
        /// Hover help text for the menu items; cleared by Status1Clear.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel statuslabel1;
        /// <summary>
        /// Shows the ongoing state, such as editing or saving; cleared by Status2Clear.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel statuslabel2;

        /// <summary>
        /// Enabled by tree_ChangeRooting and disabled again after a save, an undo or UpdateTree.
        /// </summary>
        public System.Windows.Forms.ToolStripMenuItem 保存ToolStripMenuItem;
        public System.Windows.Forms.ToolStripMenuItem 元に戻すToolStripMenuItem;
        public System.Windows.Forms.ContextMenuStrip cmsTransmitterMenu;
        public System.Windows.Forms.ContextMenuStrip cmsList;
        /// <summary>
        /// Disabled while the tree has unsaved changes and re-enabled after a save or undo.
        /// </summary>
        public System.Windows.Forms.ToolStripMenuItem 送信器登録NToolStripMenuItem;

        /// <summary>
        /// 下部選択フラグ
        /// </summary>
        private TotalFlag m_flag;
        /// <summary>
        /// PCノードデータ
        /// </summary>
        private ExTreeNode m_nodPC;

        /// <summary>
        /// 登録前のPCバックアップ
        /// </summary>
        private PCData m_PCBackup;

        private frmReceiverSetting m_frmReceiverSetting;
        private frmTransmitterSetting m_frmTransmitter;
        private frmManualCom m_frmManual;
        /// <summary>
        /// While false, lstRooting_ItemSelectionChanged cancels every new selection, so the list
        /// can't be selected during a save or undo.
        /// </summary>
        private bool m_isListEnable;
        /// <summary>
        /// The registration handler disposes the previous instance before creating a new one, so
        /// this field must already hold a form before the first click.
        /// </summary>
        private frmManualRegTrn m_frmMannualTrn;

        #endregion

        #region プロパティ
        /// <summary>
        /// Set to true while PCComSetting runs its port search and set back to false in its finally
        /// block.
        /// </summary>
        public Boolean p_IsWatchStop { get; set; }
        /// <summary>
        /// Read-only view of m_isWatchError.
        /// </summary>
        public Boolean p_IsWatchError { get { return m_isWatchError; } }

        #endregion

        /// <summary>
        /// Acts only on a receiver node. On OK it stores the receiver returned by the dialog in the
        /// node and rebuilds the node's Tag as hex ID, newline, name from TbRcv; for example, ID
        /// 255 with name "A" gives "FF\nA".
        /// </summary>
        private void 受信器設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //ツリーの取得
            ExTreeNode nodeSelect = (ExTreeNode)treeNetwork.SelectedNode;
            if (nodeSelect.ImageIndex == 1)//受信器
            {
                m_frmReceiverSetting = new frmReceiverSetting();
                m_frmReceiverSetting.TotalFlag = m_flag;
                m_frmReceiverSetting.PC = m_data.PC;
                m_frmReceiverSetting.p_MenuForm = this;
                m_frmReceiverSetting.p_Com = m_com;
                m_frmReceiverSetting.p_data = m_data;

                DialogResult ret = m_frmReceiverSetting.ShowDialog();
                if (ret == DialogResult.OK)
                {
                    //変更データ保存
                    nodeSelect.Receiver = m_frmReceiverSetting.WriteReadReceiver;
                    //PCデータ更改
                    dsLogData.受信器設定Row[] rows = (dsLogData.受信器設定Row[])m_data.PC.TbRcv.Select("受信器ID = '" + nodeSelect.Receiver.ID.ToString() + "'");
                    // The Tag is replaced only when a row exists and its name is not DBNull;
                    // otherwise the node keeps its old Tag.
                    if (rows.Length > 0 && rows[0]["受信器名称"] != DBNull.Value)
                    {
                        nodeSelect.Tag = nodeSelect.Receiver.ID.ToString("X") + "\n" + rows[0].受信器名称;
                    }
                }
            }
            m_frmReceiverSetting.Dispose();
        }

        /// <summary>
        /// Paste from the main menu goes through the same handler as the tree context paste.
        /// </summary>
        private void 貼り付けPToolStripMenuItem_Click(object sender, EventArgs e)
        {
            貼り付けToolStripMenuItem_Click(sender, e);
        }

        /// <summary>
        /// Opens the settings dialog for a transmitter node and then, outside test mode, reads that
        /// transmitter's data again so the node reflects what was written.
        /// </summary>
        private void 送信器設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //ツリーの取得
            ExTreeNode nodeSelect = (ExTreeNode)treeNetwork.SelectedNode;
            if (nodeSelect.ImageIndex != 2)//送信器
            {
                return;
            }
            ThreadingMonitorEnter();
            ThreadingMonitorExit();

            m_frmTransmitter = new frmTransmitterSetting();
            m_frmTransmitter.ReadNod = nodeSelect;
            m_frmTransmitter.PC = m_data.PC;
            m_frmTransmitter.User = m_data.User;
            m_frmTransmitter.Group = m_data.Group;
            // Relay depth from TreeNode.Level: PC is 0 and the receiver is 1, so a transmitter
            // directly under the receiver (Level 2) gives 1, and one under that transmitter gives
            // 2.
            m_frmTransmitter.TerminalLevel = nodeSelect.Level - 1;
            m_frmTransmitter.p_MenuForm = this;
            m_frmTransmitter.p_Com = m_com;
            m_frmTransmitter.p_data = m_data;
            m_frmTransmitter.TotalFlag = m_flag;
            m_frmTransmitter.ShowDialog();
            m_frmTransmitter.Dispose();

            if (!m_data.IsTestMode)
            {
                // Marks a Modbus read in progress until the finally block clears it.
                m_isModbusRead = true;
                ThreadingMonitorEnter();
                try
                {
                    // The transmitter menu stays disabled during the reads so no other action on
                    // the node can start; the finally block enables it again even after an early
                    // return.
                    cmsTransmitterMenu.Enabled = false;
                    // Takes over the transmitter table edited in the dialog before the node is
                    // read again.
                    m_data.PC.TbTrn = m_frmTransmitter.PC.TbTrn;

                    Boolean ret;
                    // Protocol version 2 also reads monitor and warning data before the status.
                    // Any failed read calls WatchComError and returns, and the finally block still
                    // restores the menu and the monitor.
                    if (m_com.Version == 2)
                    {
                        ret = ComMonitorData(nodeSelect.Transmitter.TerminalNo, nodeSelect);
                        if (!ret)
                        {
                            WatchComError();
                            return;
                        }
                        ret = ComTerminalWarningData(nodeSelect.Transmitter.TerminalNo, nodeSelect);
                        if (!ret)
                        {
                            WatchComError();
                            return;
                        }
                    }
                    ret = ComStatusOne(nodeSelect.Transmitter.TerminalNo, nodeSelect);
                    if (!ret)
                    {
                        WatchComError();
                        return;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are only logged; the finally block still releases the monitor and
                    // clears m_isModbusRead.
                    m_debug.DebugLog("送信器設定", ex);
                }
                finally
                {
                    cmsTransmitterMenu.Enabled = true;
                    ThreadingMonitorExit();
                    m_isModbusRead = false;
                }
            }
        }
        /// <summary>
        /// Flips the selected transmitter's Terminal flag only when rerouting is allowed; Refresh
        /// redraws the tree so the change shows.
        /// </summary>
        private void 中継器に設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //経路の再設定が可能かチェック
            if (m_tree.IsChangeRooting() == true)
            {
                //ツリーの取得
                ExTreeNode nodeSelect = (ExTreeNode)treeNetwork.SelectedNode;
                //送信器の中継器フラグを反転
                nodeSelect.Transmitter.Terminal = !nodeSelect.Transmitter.Terminal;
                treeNetwork.Refresh();
            }
        }

        /// <summary>
        /// Acts only on a transmitter node; it passes the node and its relay depth (Level - 1, as
        /// in the settings dialog) to the test dialog.
        /// </summary>
        private void 無線テスト通信ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            //ツリーの取得
            ExTreeNode nodeSelect = (ExTreeNode)treeNetwork.SelectedNode;
            if (nodeSelect.ImageIndex != 2)//送信器
            {
                return;
            }
            m_frmManual = new frmManualCom();
            m_frmManual.Terminal = nodeSelect;              //無線テスト対象の送信器ノード
            m_frmManual.Flag = m_flag;                      //共通フラグの構造体
            m_frmManual.p_MenuForm = this;                  //メニューフォーム
            m_frmManual.p_Com = m_com;                      //通信クラス
            m_frmManual.p_data = m_data;                    //共通データ
            m_frmManual.TerminalLevel = nodeSelect.Level - 1;    //選択送信器の通信中継数
            m_frmManual.ShowDialog();
            m_frmManual.Dispose();
            return;
        }

        private void 切り取りToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //ツリーの切り取り
            m_nodeCopy = new ExTreeNode();
            //経路の再設定が可能かチェック
            if (m_tree.IsChangeRooting() == true)
            {
                // The subtree is cloned before DeleteTransmitterNode removes it, so the cut
                // transmitter and its children survive in m_nodeCopy until they are pasted.
                m_nodeCopy = (ExTreeNode)treeNetwork.SelectedNode.Clone();
                m_tree.DeleteTransmitterNode((ExTreeNode)treeNetwork.SelectedNode);
            }
        }

        /// <summary>
        /// Pasting is allowed under any node except the PC root (image 0). m_nodeCopy is cleared
        /// afterwards, so each cut can be pasted only once.
        /// </summary>
        private void 貼り付けToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //コピーされているか
            if ((m_nodeCopy != null) && (treeNetwork.SelectedNode.ImageIndex != 0))
            {
                treeNetwork.SelectedNode.Nodes.Add(m_nodeCopy);
                treeNetwork.SelectedNode.Expand();
                m_nodeCopy = null;
            }
        }

        /// <summary>
        /// Only a transmitter node is deleted. It moves to the unregistered list, then the add
        /// menus are rebuilt from the updated list and focus goes to the list.
        /// </summary>
        private void 削除ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (treeNetwork.SelectedNode != null)
            {
                ExTreeNode nodeSelect = (ExTreeNode)treeNetwork.SelectedNode;
                //送信器か
                if (nodeSelect.SelectedImageIndex == 2)
                {
                    if (m_tree.IsChangeRooting())
                    {
                        m_tree.DeleteTransmitterNode(nodeSelect);
                        m_tree.AddNoRegList(lstRooting, nodeSelect);
                        MenuListAdd();
                        lstRooting.Select();
                    }
                }
            }
        }

        /// <summary>
        /// cmsList is attached on a right-click only when the list has items; cmsList_Closed
        /// detaches it again, so an empty list shows no menu.
        /// </summary>
        private void lstRooting_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (lstRooting.Items.Count > 0)
                {
                    lstRooting.ContextMenuStrip = cmsList;
                }
                else
                {
                    lstRooting.ContextMenuStrip = null;
                }
            }
        }

        /// <summary>
        /// Removes only the first selected list item, and only when rerouting is allowed;
        /// exceptions are logged and swallowed.
        /// </summary>
        private void 削除ToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            try
            {
                if ((lstRooting.SelectedItems.Count > 0))
                {
                    if (m_tree.IsChangeRooting())
                    {
                        ExListViewItem ltvSelect = (ExListViewItem)lstRooting.SelectedItems[0];
                        ltvSelect.Remove();
                        lstRooting.Select();
                    }
                }
            }
            catch (Exception ex)
            {
                m_debug.DebugLog("削除コンテキストメニュー", ex);
            }
        }

        /// <summary>
        /// Deselects any item the moment it becomes selected while m_isListEnable is false.
        /// </summary>
        private void lstRooting_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (!m_isListEnable && e.IsSelected)
            {
                e.Item.Selected = false;
            }
            return;
        }

        /// <summary>
        /// Manual log collection disables delete. The user-level check runs last, so levels 1 to 3
        /// are always denied, even when no collection is running.
        /// </summary>
        private void cmsList_Opened(object sender, EventArgs e)
        {
            if (m_ismanuallogcollected)
            {
                this.削除ToolStripMenuItem2.Enabled = false;
            }
            else
            {
                this.削除ToolStripMenuItem2.Enabled = true;
            }
            if (m_data.User.Auth == "ユーザーレベル3" || m_data.User.Auth == "ユーザーレベル2" || m_data.User.Auth == "ユーザーレベル1")
            {
                this.削除ToolStripMenuItem2.Enabled = false;
            }
        }

        private void cmsList_Closed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            lstRooting.ContextMenuStrip = null;
        }

        /// <summary>
        /// Same rule as cmsList_Opened for the tree's delete item; for levels 1 to 3 the relay
        /// toggle is disabled as well.
        /// </summary>
        private void cmsTransmitterMenu_Opened(object sender, EventArgs e)
        {
            if (m_ismanuallogcollected)
            {
                this.削除ToolStripMenuItem1.Enabled = false;
            }
            else
            {
                this.削除ToolStripMenuItem1.Enabled = true;
            }
            if (m_data.User.Auth == "ユーザーレベル3" || m_data.User.Auth == "ユーザーレベル2" || m_data.User.Auth == "ユーザーレベル1")
            {
                this.中継器に設定ToolStripMenuItem.Enabled = false;
                this.削除ToolStripMenuItem1.Enabled = false;
            }
        }

        /// <summary>
        /// Runs three checks in order: at most 10 unregistered transmitters, a confirmation when
        /// automatic collection would be cancelled, and a final confirmation. Then it writes the
        /// routes and the unregistered list, resets the per-transmitter buffers and refreshes the
        /// screens.
        /// </summary>
        private void 保存ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //保存ボタンを押下した時点で収録データ自動収集が動作するか、その可能性があるときは問い合わせ
            if (lstRooting.Items.Count > 10)
            {
                // For example, 11 list items stop the save here, before any confirmation or
                // communication.
                m_msg.MessageShowDefault1(this, "未登録送信器が11台以上登録されています。\r\n未登録送信器を10台以下にして保存して下さい。", "無線経路保存確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (m_isautologcollected)
            {
                DialogResult dr;
                dr = m_msg.MessageShowDefault1(this, "無線経路を保存時、収録データ自動収集をキャンセルされます。\r\n次回収集時に指定時刻のデータを取得できないことがありますがよろしいですか？", "無線経路保存確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (dr != DialogResult.OK)
                {
                    return;
                }
            }

            DialogResult diaresult = m_msg.MessageShowDefault1(this, "無線経路を保存します。\nよろしいですか？", "無線経路保存時確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (diaresult == DialogResult.OK)
            {
                // The wait form is closed and disposed in the finally block on every path out of
                // the try.
                frmWaitForm frmwait = new frmWaitForm();
                frmwait.Show();

                Cursor.Current = Cursors.WaitCursor;
                m_logcancel = true;
                statuslabel2.Text = "無線経路保存中";
                // The monitor is held for the whole save, and the form and list are disabled so no
                // other action can interleave with it.
                ThreadingMonitorEnter();
                try
                {
                    this.Enabled = false;
                    m_isListEnable = false;

                    Boolean ret = false;

                    // SaveTree writes the routes before SaveNotransmitter writes the unregistered
                    // list. A failure calls WatchComError and returns; the finally block still
                    // runs, but the success message at the end is skipped.
                    ret = SaveTree();
                    if (!ret)
                    {
                        WatchComError();
                        return;
                    }

                    ret = SaveNotransmitter();
                    if (!ret)
                    {
                        WatchComError();
                        return;
                    }

                    // SaveTree has just rebuilt m_data.Terminals, so these are the new nodes; each
                    // gets empty info, monitor, warning and flag objects.
                    ExTreeNode[] tarminals = m_data.Terminals;
                    //インフォの初期化
                    for (int i = 0; i < m_data.Terminals.Length; i++)
                    {
                        tarminals[i].Info = new TransmitterInfo();
                        tarminals[i].Monitor = new BufferData.MonitorData();
                        tarminals[i].Warning = new BufferData.WarningData();
                        tarminals[i].Transmitter.TotalFlag = new TotalFlag();
                    }

                    //親ノードを更新
                    m_tree.CompleteSetting();
                    // The parent nodes are settled by CompleteSetting before the tree-dependent
                    // menus are updated.
                    MenuUpdate(UpdateType.Tree);

                    //データベースへの登録
                    InsertData();

                    //ツリー描画
                    UpdateItiran(true);
                    UpdateDataRead(true);
                    //送信器ロスト
                    this.LogDataLossWarningAll(tarminals, m_data.PC);
                }
                catch (Exception ex)
                {
                    // The exception is logged and the method returns, so the success message is
                    // not shown; the finally block still restores the UI.
                    m_debug.DebugLog(ex);
                    return;
                }
                finally
                {
                    // Restores the UI and leaves save and undo disabled, because the tree now
                    // matches what was written.
                    ThreadingMonitorExit();
                    Cursor.Current = Cursors.Default;
                    this.Enabled = true;
                    m_isListEnable = true;
                    送信器設定ToolStripMenuItem.Enabled = true;
                    保存ToolStripMenuItem.Enabled = false;
                    元に戻すToolStripMenuItem.Enabled = false;
                    送信器登録NToolStripMenuItem.Enabled = true;
                    Status2Clear();
                    frmwait.Close();
                    frmwait.Dispose();
                }

                // Reached only when every step in the try block completed.
                m_msg.MessageShow(Message.Select.SaveOK, "無線経路設定");
            }
        }

        private void 保存ToolStripMenuItem_MouseEnter(object sender, EventArgs e)
         {
            // Hover help for the save item; the matching MouseLeave clears it.
            statuslabel1.Text = "無線経路を保存する";
        }

        private void 保存ToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            Status1Clear();
        }

        /// <summary>
        /// Restores the last saved route only after the user confirms.
        /// </summary>
        private void 元に戻すToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult diaresult = MessageBox.Show("経路を元に戻します。\nよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

            if (diaresult == DialogResult.OK)
            {
                this.ReturnTree();
            }
        }

        /// <summary>
        /// Keeps a copy of the current Terminals array, restores the tree through m_tree, and then
        /// gives each new terminal clones of the log, warning and monitor buffers from the same
        /// index. The buffers are paired by position, not by ID, so the old and restored arrays
        /// must list the same transmitters in the same order.
        /// </summary>
        private void ReturnTree()
        {
            this.Enabled = false;
            m_isListEnable = false;
            // Array.Clone copies only the array, so the copy still points at the current node
            // objects and their buffers.
            ExTreeNode[] oldterminals = (ExTreeNode[])m_data.Terminals.Clone();
            m_tree.UndoSetting();
            m_tree.CompleteSetting();
            // UndoSetting can replace the PC node, so the form takes it back from m_tree before
            // updating the menus.
            m_nodPC = m_tree.p_PCNode;
            MenuUpdate(UpdateType.Tree);

            ExTreeNode[] tarminals = m_data.Terminals;
            for (int i = 0; i < tarminals.Length; i++)
            {
                tarminals[i].LogData = (BufferData.LogData)oldterminals[i].LogData.Clone();
                tarminals[i].Warning = (BufferData.WarningData)oldterminals[i].Warning.Clone();
                tarminals[i].Monitor = (BufferData.MonitorData)oldterminals[i].Monitor.Clone();
            }

            // Called with false, unlike the save path, which passes true.
            UpdateItiran(false);
            UpdateDataRead(false);
            Status2Clear();
            m_isListEnable = true;
            this.Enabled = true;
            送信器設定ToolStripMenuItem.Enabled = true;
            保存ToolStripMenuItem.Enabled = false;
            元に戻すToolStripMenuItem.Enabled = false;
            送信器登録NToolStripMenuItem.Enabled = true;
        }

        private void 元に戻すToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            statuslabel1.Text = "無線経路を元に戻す";
        }

        private void 元に戻すToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            Status1Clear();
        }

        /// <summary>
        /// Shows the manual registration dialog modally with the current unregistered array. The
        /// form is not disposed afterwards; it stays in m_frmMannualTrn until the next click
        /// disposes it.
        /// </summary>
        private void 送信器登録NToolStripMenuItem_Click(object sender, EventArgs e)
        {
            m_frmMannualTrn.Dispose();
            m_frmMannualTrn = new frmManualRegTrn();
            m_frmMannualTrn.p_data = m_data;
            m_frmMannualTrn.p_Com = m_com;
            m_frmMannualTrn.p_MenuForm = this;
            m_frmMannualTrn.p_NoTransmitterNode = m_nodNoneTransmitter;
            m_frmMannualTrn.Flag = m_flag;
            m_frmMannualTrn.ShowDialog();
        }        

        private void 送信器登録NToolStripMenuItem_MouseEnter(object sender, EventArgs e)
        {
            statuslabel1.Text = "送信器を手動登録する";
        }

        private void 送信器登録NToolStripMenuItem_MouseLeave(object sender, EventArgs e)
        {
            Status1Clear();
        }
        #region Private メソッド

        /// <summary>
        /// ポートの切断を検知またはクロックが変更されたら、
        /// ポートの検索・時刻の合わせ込みを行う。
        /// </summary>
        /// <param name="pc"></param>
        /// <returns></returns>
        public Boolean PCComSetting(PCData pc)
        {
            Boolean ret = false;
            if (!m_data.IsTestMode)
            {
                // A port search runs when the auto-port or serial-port setting differs from
                // m_PCBackup, or while communication is in the error state.
                if (m_PCBackup.AutoPort != pc.AutoPort || m_PCBackup.SerialPort != pc.SerialPort || m_isWatchError)
                {
                    //定期的なポート検索を止める。
                    this.ThreadingMonitorEnter();
                    try
                    {
                        // p_IsWatchStop stays true for the whole search and is cleared in the
                        // finally block, even on the early return.
                        p_IsWatchStop = true;
                        m_com.PC = pc;
                        // An empty string from PortAutoSerach means no port was found; that path
                        // shows an error and returns before the clock check.
                        if (m_com.PortAutoSerach() != string.Empty)
                        {
                            if (p_IsWatchError)
                            {
                                //定期的なポート検索を再開する
                                WatchComUsual();
                                ret = true;
                            }
                        }
                        else
                        {
                            //定期的なポート検索を再開する
                            WatchComError();
                            m_msg.MessageShow(Message.Select.PortSearchError, "ポート自動検索");
                            return false;
                        }
                    }
                    finally
                    {
                        p_IsWatchStop = false;
                        ThreadingMonitorExit();
                    }
                }
                // The clock is read again only when the clock-sync setting changed, and only if
                // the port search, when it ran, found a port.
                if (m_PCBackup.ClockSync != pc.ClockSync)
                {
                    this.GetClock(pc);
                }
                if (ret)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 未接続送信器リストの初期化
        /// </summary>
        private void UpdateList()
        {
            // Loads the unregistered transmitters into the list through m_tree.
            m_tree.ListViewAdd(m_nodNoneTransmitter);
        }

        /// <summary>
        /// ツリーの更新
        /// </summary>
        private void UpdateTree()
        {
            // BeginUpdate and EndUpdate suppress redrawing while the root is replaced; the PC node
            // becomes the only root, is expanded and is selected.
            treeNetwork.BeginUpdate();
            treeNetwork.Nodes.Clear();
            treeNetwork.Nodes.Add(m_nodPC);
            treeNetwork.TopNode.ExpandAll();
            treeNetwork.SelectedNode = treeNetwork.Nodes[0];
            treeNetwork.EndUpdate();
            treeNetwork.Refresh();
            // After the view is rebuilt it matches the stored tree, so save and undo are disabled.
            m_tree.CompleteSetting();
            保存ToolStripMenuItem.Enabled = false;
            元に戻すToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// ツリーの保存
        /// </summary>
        private Boolean SaveTree()
        {
            if (treeNetwork.Nodes.Count < 1)
            {
                return false;
            }
            // The root is the PC and its first child is the receiver, so the routes are collected
            // from the receiver down.
            ExTreeNode node = (ExTreeNode)treeNetwork.Nodes[0].Nodes[0];
            //通信で送る経路情報
            List<ExTreeNode[]> rootings = m_data.GetPcRootNode(node);

            Boolean ret;
            // The write count is the larger of the route count and m_flag.TerminalCount; for
            // example, 5 routes with TerminalCount 8 gives 8, so the write covers at least as many
            // entries as TerminalCount.
            int terminalcount = m_flag.TerminalCount;
            int writecount = 0;
            if (rootings.Count > terminalcount)
            {
                writecount = rootings.Count;
            }
            else
            {
                writecount = terminalcount;
            }
            ret = m_com.RootingAllWrite(writecount, rootings);
            if (!ret)
            {
                treeNetwork.Visible = true;
                return false;
            }


            //送信が完了していたら実ツリーを更新
            treeNetwork.TopNode.ExpandAll();
            treeNetwork.Select();

            //保存する前のデータにIDの一致する送信器が存在するか
            ExTreeNode[] oldterminals = (ExTreeNode[])m_data.Terminals.Clone();

            //リストを初期化してから追加
            m_data.Terminals = new ExTreeNode[0];
            // Rebuilds the transmitter list from the receiver node after the write succeeded.
            m_data.Terminals = m_data.AllTerminal((ExTreeNode)m_nodPC.Nodes[0], 1);
            ExTreeNode[] newterminal = (ExTreeNode[])m_data.Terminals.Clone();


            string addtransmitter = string.Empty;
            // isalivetransmitter[j] becomes true when new transmitter j also existed before;
            // entries left false are the additions.
            bool[] isalivetransmitter = new bool[newterminal.Length];
            for (int j = 0; j < isalivetransmitter.Length; j++)
            {
                isalivetransmitter[j] = false;
            }

            // For example, old {A, B} and new {B, C} record A as deleted and C as added. Each old
            // ID is searched linearly in the new list, stopping at the first match.
            for (int i = 0; i < oldterminals.Length; i++)
            {
                Boolean isalive = false;
                for (int j = 0; j < newterminal.Length; j++)
                {
                    if (oldterminals[i].Transmitter.ID == newterminal[j].Transmitter.ID)
                    {
                        isalive = true;
                        isalivetransmitter[j] = true;
                        break;
                    }
                }

                if (!isalive)
                {
                    // Each line is the hex ID padded to 8 characters followed by the name.
                    addtransmitter += ("送信器ID：" + oldterminals[i].Transmitter.ID.ToString("X").PadRight(8) + "　送信器名称：" + oldterminals[i].Transmitter.Name + "\r\n");
                }
            }

            using (LogDataDb db = new LogDataDb())
            {
                // Each history entry is written only when its list is non-empty, and both use the
                // same database instance.
                if (addtransmitter != string.Empty)
                {
                    db.InsertOperationHistory(m_data.User.UserID, m_data.User.FullName, "無線経路ツリーの変更", "無線経路ツリーから送信器を削除", ("[削除した送信器]\r\n" + addtransmitter));
                }

                addtransmitter = string.Empty;

                for (int j = 0; j < isalivetransmitter.Length; j++)
                {
                    if (!isalivetransmitter[j])
                    {
                        addtransmitter += ("送信器ID：" + newterminal[j].Transmitter.ID.ToString("X").PadRight(8) + "　送信器名称：" + newterminal[j].Transmitter.Name + "\r\n");
                    }
                }

                if (addtransmitter != string.Empty)
                {
                    db.InsertOperationHistory(m_data.User.UserID, m_data.User.FullName, "無線経路ツリーの変更", "無線経路ツリーに送信器を追加", ("[追加した送信器]\r\n" + addtransmitter));
                }
            }
            return true;
        }

        /// <summary>
        /// 未登録送信器情報の保存
        /// </summary>
        private Boolean SaveNotransmitter()
        {
            //送信器データの作成
            TransmitterData[] transmitters = new TransmitterData[10];
            // Sized to the list count; the save handler has already limited the list to 10, so
            // every item gets a slot.
            m_nodNoneTransmitter = new ExTreeNode[lstRooting.Items.Count];
            int i;
            for (i = 0; i < 10; i++)
            {
                if (i < lstRooting.Items.Count)
                {
                    ExListViewItem item = (ExListViewItem)lstRooting.Items[i];

                    // Saved items are recolored, and their nodes get fresh TransmitterInfo
                    // objects.
                    item.BackColor = Color.Bisque;
                    transmitters[i] = item.TerminalTreeNode.Transmitter;
                    m_nodNoneTransmitter[i] = item.TerminalTreeNode;
                    m_nodNoneTransmitter[i].Info = new AnalysisMD.TransmitterInfo();
                }
                else
                {
                    transmitters[i] = new TransmitterData();
                    transmitters[i].ID = 0x8003;
                }
            }

            Boolean ret = m_com.NoRootingWrite(transmitters);
            if (!ret)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// グループの色取得
        /// </summary>
        /// <param name="_terminal"></param>
        /// <returns></returns>
        private Color GroupColor(ExTreeNode _terminal)
        {
            Object grpno = m_data.Group.GroupID[_terminal.Transmitter.ID.ToString()];
            Color groupcolor = m_data.Group.GroupColor1;

            if (grpno != null)
            {
                // A value that is not a decimal number makes Convert.ToInt32 throw
                // FormatException.
                _terminal.Transmitter.GroupNo = Convert.ToInt32(grpno.ToString());
            }
            else
            {
                _terminal.Transmitter.GroupNo = 1;
            }

            switch (_terminal.Transmitter.GroupNo)
            {
                //グループNoで子Node,孫Nodeの色も判断
                case 1:
                    groupcolor = m_data.Group.GroupColor1;
                    break;
                case 2:
                    groupcolor = m_data.Group.GroupColor2;
                    break;
                case 3:
                    groupcolor = m_data.Group.GroupColor3;
                    break;
                case 4:
                    groupcolor = m_data.Group.GroupColor4;
                    break;
                case 5:
                    groupcolor = m_data.Group.GroupColor5;
                    break;
                case 6:
                    groupcolor = m_data.Group.GroupColor6;
                    break;
                default:
                    groupcolor = m_data.Group.GroupColor1;
                    break;
            }

            return groupcolor;
        }

        /// <summary>
        /// ツリーの変更を検知して
        /// 保存ボタン、元に戻すボタン、未接続一覧を変更する
        /// </summary>
        private void tree_ChangeRooting(object sender, EventArgs e)
        {
            保存ToolStripMenuItem.Enabled = true;
            元に戻すToolStripMenuItem.Enabled = true;
            送信器登録NToolStripMenuItem.Enabled = false;
            statuslabel2.Text = "無線経路変更中";
        }

        /// <summary>
        /// 無線経路画面初期化メソッド
        /// </summary>
        private void RootingTreeInit()
        {

            MenuListAdd();
            //ツリーの作成
            Boolean ret;

            if (!m_data.IsTestMode)
            {
                ThreadingMonitorEnter();
                try
                {
                    // A failed unregistered-list read only calls WatchComError; building the tree
                    // still goes ahead.
                    ret = this.CreateNoneTransmitterList(m_flag.NoTerminalCount);
                    if (!ret)
                    {
                        WatchComError();
                        //通信エラー
                    }
                    // A failed tree read returns here, and the finally block still releases the
                    // monitor.
                    ret = this.CreateTreeNode(m_flag.TerminalCount);
                    if (!ret)
                    {
                        WatchComError();
                        //通信エラー
                        return;
                    }
                }
                finally
                {
                    ThreadingMonitorExit();
                }
            }
            else
            {
                m_nodPC = new ExTreeNode();
                TestDataSet(m_nodPC);
            }
                        
            try
            {
                ThreadingMonitorEnter();
                m_tree.p_PCNode = m_nodPC;
                m_tree.p_NoTransmitterNode = m_nodNoneTransmitter;
                // m_tree gets the result of m_data.Clone() rather than m_data itself.
                m_tree.p_data = m_data.Clone();
                m_tree.RootingTreeView();

                int terminalcount = m_flag.TerminalCount;
                // Status and monitor data are read only after the tree has been drawn, so
                // m_data.Terminals holds the transmitters being read.
                ret = this.ComStatusAll(terminalcount);
                if (!ret)
                {
                    //通信エラー
                    WatchComError();
                    return;
                }
                //アラーム情報の登録
                ExTreeNode[] terminals = m_data.Terminals;
                ret = this.ComAllMonitorData(terminals);
                if (!ret)
                {
                    WatchComError();
                    return;
                }
            }
            catch (Exception ex)
            {
                //未登録送信器にデータを作りなおしても読み込めないときと
                //送信器のデータが壊れているとき
                //IOexceptionが発生する。その時は初期化を促す。
                m_msg.MessageShowDefault1(this, "受信器のデータが正しくない可能性があります。\n受信器を初期化して下さい。", "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Any exception in this block shows the message asking the user to initialize the
                // receiver, and is then logged.
                m_debug.DebugLog(ex);
            }
            finally
            {
                ThreadingMonitorExit();
            }
        }

        /// <summary>
        /// 送信器追加コンテキストメニューのメニューリスト初期化処理
        /// </summary>
        private void MenuListAdd()
        {
            //送信器追加コンテキストメニューの送信器リストを初期化
            追加ToolStripMenuItem.DropDownItems.Clear();
            追加toolStripMenuItem1.DropDownItems.Clear();
            for (int i = 0; i < lstRooting.Items.Count; i++)
            {
                //***メインメニューの送信器追加リスト処理***
                System.Windows.Forms.ToolStripMenuItem addMenu = new System.Windows.Forms.ToolStripMenuItem();
                addMenu.Text = lstRooting.Items[i].Text;
                addMenu.Name = lstRooting.Items[i].Name;
                addMenu.Click += new EventHandler(AddListMenu_Click);
                //送信器追加メニューへコンテキストメニュー内容を追加
                追加ToolStripMenuItem.DropDownItems.Add(addMenu);

                //***ツリーコンテキスト処理***
                System.Windows.Forms.ToolStripMenuItem menu2 = new System.Windows.Forms.ToolStripMenuItem();
                menu2.Text = lstRooting.Items[i].Text;
                menu2.Name = lstRooting.Items[i].Name;
                menu2.Click += new EventHandler(AddListMenu_Click);
                追加toolStripMenuItem1.DropDownItems.Add(menu2);
            }
        }
        /// <summary>
        /// 新規送信器登録コンテキストメニュー選択時に新規選択された送信器をツリーに追加する。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddListMenu_Click(object sender, EventArgs e)
        {
            //変更したメニューアイテム
            System.Windows.Forms.ToolStripMenuItem targetMenuItem = (System.Windows.Forms.ToolStripMenuItem)sender;

            ExTreeNode nodeCopy = new ExTreeNode();

            foreach (ExListViewItem item in lstRooting.Items)
            {
                if (item.Name == targetMenuItem.Name)
                {
                    //経路の再設定が可能かチェック
                    if (m_tree.IsChangeRooting())
                    {
                        m_tree.ListToNodeAdd(treeNetwork, item, (ExTreeNode)treeNetwork.SelectedNode);
                        //元リストの当該ListViewItem削除
                        item.Remove();
                        MenuListAdd();
                    }
                    // The loop ends here after the first match, whether or not the node was added.
                    // Because it never moves on after Remove, the foreach does not continue over
                    // the changed collection.
                    break;
                }
            }
        }

        /// <summary>
        /// 未登録送信器の初期化処理
        /// </summary>
        private Boolean CreateNoneTransmitterList(int noregterminal)
        {
            Message msg = new Message();

            //リストの初期化
            m_nodNoneTransmitter = new ExTreeNode[noregterminal];
            if (m_isWatchError)
            {
                return false;
            }

            if (!m_data.IsTestMode)
            {
                //未登録送信器ID一覧取得
                Boolean ret = m_com.NoneRootingRead(m_nodNoneTransmitter);
                if (!ret)
                {
                    return false;
                }
            }

            for (int i = 0; i < m_nodNoneTransmitter.Length; i++)
            {
                if (m_nodNoneTransmitter[i] != null)
                {
                    // 送信器IDの取得
                    int transmitterid = m_nodNoneTransmitter[i].Transmitter.ID;
                    //送信器登録時にデータがなければ
                    if (transmitterid != 0x8003)
                    {
                        //送信器の色番号初期化
                        m_nodNoneTransmitter[i].Transmitter.Terminal = true;
                        // Convert.ToInt32 returns 0 when GroupID has no entry for this ID, so an
                        // unknown transmitter gets group 0.
                        m_nodNoneTransmitter[i].Transmitter.GroupNo = Convert.ToInt32(m_data.Group.GroupID[transmitterid.ToString()]);
                        m_nodNoneTransmitter[i].Text = "0123456789012345678901234567";

                        String ret = string.Empty;
                        // The name comes from TbTrn by decimal ID and stays empty when no row
                        // matches. Tag holds hex ID, newline, name; for example, ID 4096 gives
                        // "1000\n" followed by the name.
                        DataRow[] rows = m_data.PC.TbTrn.Select("送信器ID = '" + transmitterid.ToString() + "'");
                        if (rows.Length > 0)
                        {
                            ret = rows[0]["送信器名称"].ToString();
                        }
                        m_nodNoneTransmitter[i].Transmitter.Name = ret.ToString();
                        m_nodNoneTransmitter[i].Tag = transmitterid.ToString("X") + "\n" + ret.ToString();
                        m_nodNoneTransmitter[i].SelectedImageIndex = 2;
                        m_nodNoneTransmitter[i].ImageIndex = 2;
                    }
                    else
                    {
                        m_nodNoneTransmitter[i] = null;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// PCノードの作成
        /// </summary>
        private void CreatePCNode()
        {
            // Root node of the tree; it carries m_data.PC, which CreateTreeNode uses to look up
            // the receiver name.
            m_nodPC = new ExTreeNode();
            m_nodPC.Name = "PC";
            m_nodPC.Tag = "PC";
            m_nodPC.Text = "0123456789012345678901234567";
            m_nodPC.ImageIndex = 0;
            m_nodPC.SelectedImageIndex = 0;
            m_nodPC.PC = m_data.PC;
        }

        /// <summary>
        /// 無線経路ツリーの作成
        /// </summary>
        private Boolean CreateTreeNode(int _terminalcount)
        {
            if (!m_data.IsTestMode)
            {
                CreatePCNode();
                if (m_isWatchError)
                {
                    return true;
                }

                ExTreeNode node = new ExTreeNode();
                ReceiverData rcv = new ReceiverData();

                try
                {
                    // Any failed read or exception while adding the receiver returns false before
                    // any route is read.
                    Boolean ret = m_com.ReceiverIDRead(rcv);
                    if (!ret)
                    {
                        return false;
                    }


                    node.Name = "Receiver";
                    node.Receiver.ID = rcv.ID;
                    String recevername = string.Empty;
                    // Receiver name from the PC's TbRcv by decimal ID, left empty when no row
                    // matches.
                    dsLogData.受信器設定Row[] rows = (dsLogData.受信器設定Row[])m_nodPC.PC.TbRcv.Select("受信器ID = '" + node.Receiver.ID.ToString() + "'");
                    if (rows.Length > 0)
                    {
                        recevername = rows[0].受信器名称;
                    }
                    node.Tag =  rcv.ID.ToString("X") + "\n" + recevername;
                    node.Text = "0123456789012345678901234567";
                    node.SelectedImageIndex = 1;
                    node.ImageIndex = 1;
                    // Layout is suspended while the receiver node is attached to the PC node.
                    treeNetwork.SuspendLayout();
                    m_nodPC.Nodes.Add(node);
                    treeNetwork.ResumeLayout(false);
                }
                catch (Exception)
                {
                    return false;
                }

                // 送信器数が0以下の場合、処理しない。
                if (_terminalcount <= 0)
                {
                    return true;
                }

                List<ExTreeNode[]> rootings = new List<ExTreeNode[]>();
                try
                {
                    //経路取得
                    Boolean ret = m_com.RootingAllRead(_terminalcount, rootings);
                    if (!ret)
                    {
                        return false;
                    }

                    //経路ツリー作成
                    ret = AllRootingTreeCreate(node, rootings);
                    if (!ret)
                    {
                        // Invalid route data sets m_isWatchStop. The warning is posted with
                        // BeginInvoke, so it is shown on the UI thread after this method has
                        // returned false.
                        this.m_isWatchStop = true;
                        this.BeginInvoke(
                            (MethodInvoker)(() =>
                            {
                                m_msg.MessageShowDefault1(null, "受信器のデータが正しくありません。\n受信器をリセットし、ソフトを再起動して下さい。", "受信器エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                Focus();
                            })
                        );

                        return false;
                    }
                }
                catch (Exception)
                {
                    // An exception while reading or building the routes posts the same warning
                    // without setting m_isWatchStop.
                    this.BeginInvoke(
                        (MethodInvoker)(() =>
                        {
                            m_msg.MessageShowDefault1(null, "受信器のデータが正しくありません。\n受信器をリセットし、ソフトを再起動して下さい。", "受信器エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        })
                    );

                    return false;
                }

                //送信器名称取得
                System.Collections.ArrayList nodelist = m_data.GetAllNodes(node.Nodes);
                for (int i = 0; i < nodelist.Count; i++)
                {
                    ExTreeNode nod = nodelist[i] as ExTreeNode;
                    string name = string.Empty;

                    int transmittergroup = 1;
                    DataRow[] rows = m_data.PC.TbTrn.Select("送信器ID = '" + nod.Transmitter.ID.ToString() + "'");
                    if (rows.Length > 0)
                    {
                        name = rows[0]["送信器名称"].ToString();
                    }
                    nod.Transmitter.Name = name;
                    nod.Transmitter.GroupNo = transmittergroup;
                    nod.Tag = nod.Transmitter.ID.ToString("X") + "\n" + name;
                }
            }
            return true;
        }
        #endregion
    }
}
