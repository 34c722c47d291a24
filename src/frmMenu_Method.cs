/*
 * Builds the wireless routing tree shown in treeNetwork and writes the warning text and alarm mail
 * for the main menu form. Route data from m_com.RootingRead comes as arrays of ExTreeNode, one
 * array per route. CreateAddTreeNode, AllRootingTreeCreate and OneRootingTreeAdd link the nodes of
 * each array into a parent-child chain and hang it under the PC or a receiver node.
 * CreateErrorTreeNode and TestDataSet fill the shared fields m_nodPC, m_nodNoneTransmitter and
 * m_tree with an empty tree or a fixed sample tree. WarnngMessage stores each terminal's warning
 * text in Warning.Message, SendWarningMail puts those texts into mail bodies, and ChDataCheck
 * formats the threshold values quoted in the text.
 */
#region using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using System.IO.Ports;
using System.Windows.Forms;
using ADOX;
using ADODB;

using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Data.SqlClient;
#endregion
namespace AnalysisMD
{
    public partial class frmMenu : AnalysisMD.ctl.BaseForm
    {
        /// <summary>
        /// 符号化ツリー生成
        /// </summary>
        /// <returns>符号化ツリー生成結果</returns>
        private bool CreateAddTreeNode(int startterminal, ExTreeNode addnode)
        {
            // RootingRead fills this list, one ExTreeNode array per route; only the first route is
            // used below.
            List<ExTreeNode[]> _lstroot = new List<ExTreeNode[]>();

            // 経路情報取得
            bool ret = m_com.RootingRead(startterminal, _lstroot);
            // If the route read fails, nothing is added and the caller gets false; an empty route
            // list, by contrast, still ends with true.
            if (ret == false)
            {
                return false;
            }
            // 最初のルートツリー生成
            if (_lstroot.Count > 0)
            {
                // Only element 0 of the first route is attached to the tree and recorded in the
                // database.
                ExTreeNode[] _nodroots = _lstroot[0];
                // ノードが作成できた場合、符号化ツリーとして表示する。
                if (_nodroots.Length > 0)
                {
                    string tansin = string.Empty;
                    // The DataTable.Select filter compares the 送信器ID column with the decimal text
                    // of the ID, while the Tag and the history text below use hexadecimal.
                    DataRow[] drs = m_data.PC.TbTrn.Select("送信器ID = '" + _nodroots[0].Transmitter.ID + "'");
                    if (drs.Length > 0)
                    {
                        // When no row matches, the name stays empty, and the empty name is still
                        // written to the node and the history record.
                        tansin = drs[0]["送信器名称"].ToString();
                    }
                    _nodroots[0].Transmitter.Name = tansin;
                    // Tag is the hex ID, a newline, then the name; for example ID 355 with name
                    // "A" gives "163\nA".
                    _nodroots[0].Tag = _nodroots[0].Transmitter.ID.ToString("X") + "\n" + tansin;
                    try
                    {
                        // BeginInvoke queues the tree change on the UI thread and returns at once,
                        // so the database steps after it can run before the node appears;
                        // SuspendLayout and ResumeLayout(false) wrap the change so the tree is not
                        // laid out halfway through.
                        treeNetwork.BeginInvoke(new MethodInvoker(delegate()
                        {
                            treeNetwork.SuspendLayout();
                            m_nodPC.Nodes[0].Nodes.Add(_nodroots[0]);
                            treeNetwork.TopNode.ExpandAll();
                            treeNetwork.SelectedNode = _nodroots[0];
                            m_tree.p_PCNode = m_nodPC;
                            _nodroots[0].EnsureVisible();
                            treeNetwork.ResumeLayout(false);
                        }));
                        addnode = _nodroots[0];
                        // DoEvents handles the window messages already queued for the calling
                        // thread before the database work starts.
                        Application.DoEvents();
                        using (LogDataDb db = new LogDataDb())
                        {
                            string tosin1 = string.Empty;
                            tosin1 = "送信器ID：" + _nodroots[0].Transmitter.ID.ToString("X").PadRight(8) + "　送信器名称：" + tansin + "\r\n";
                            db.InsertOperationHistory(m_data.User.UserID, m_data.User.FullName, "無線経路ツリーの変更", "無線経路ツリーに送信器を追加", "[追加した送信器]\r\n" + tosin1);
                            int[] _adval = new int[1];
                            _adval[0] = _nodroots[0].Transmitter.ID;
                            // InsertTransmitterData takes an array of IDs, here with one element;
                            // TbTrn is then replaced by a fresh read so later Select lookups see
                            // the new row.
                            db.InsertTransmitterData(_adval);
                            m_data.PC.TbTrn = db.ReadTransmitterData();
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception from the queued UI call setup or from the database work is
                        // only logged, and the method still returns true.
                        m_debug.DebugLog(ex);
                    }
                }
            }
            return true;
        }
        /// <summary>
        ///  経路情報が取得できない場合の表示データを作成
        /// </summary>
        private void CreateErrorTreeNode()
        {
            // The PC node is rebuilt first because m_tree.p_PCNode is taken from m_nodPC right
            // after. The list of transmitters with no route is reset to an empty array.
            CreatePCNode();
            m_nodNoneTransmitter = new ExTreeNode[0];
            m_tree.p_PCNode = m_nodPC;
            m_tree.p_NoTransmitterNode = m_nodNoneTransmitter;
            m_tree.p_data = m_data;
            // The tree is cleared before RootingTreeView, so that call draws from the fields set
            // above into an empty control.
            treeNetwork.Nodes.Clear();
            m_tree.RootingTreeView();
        }
        /// <summary>
        /// 全ての受信器設定フォームを閉じる
        /// </summary>
        private void CloseSettingForm()
        {
            // A form is closed only when it is visible, so calling this when no setting form is
            // open does nothing.
            if (m_frmReceiverSetting.Visible)
            {
                m_frmReceiverSetting.Close();
            }
            if (m_frmTransmitter.Visible)
            {
                // Both flags are set before Close, so any code that runs while the transmitter
                // form closes already sees them.
                m_frmTransmitter.p_isTreeupdate = false;
                m_frmTransmitter.IsCloseForm = true;
                m_frmTransmitter.Close();
            }
            if (m_frmMannualTrn.Visible)
            {
                m_frmMannualTrn.Close();
            }
        }
        /// <summary>
        /// ツリーを受信器の子要素に表示する
        /// 全てのルーティング情報を考慮して表示する。
        /// </summary>
        /// <param name="_nodReceiver">受信器ノード</param>
        /// <param name="_lstroot">ルーティング情報</param>
        /// <returns>成功(true)失敗(false)</returns>
        private bool AllRootingTreeCreate(ExTreeNode _nodReceiver, List<ExTreeNode[]> _lstroot)
        {
            // tmpnod[i] ends up holding the head node of route i, or null when route i is empty.
            int cnt1, cnt2, cnt3;
            ExTreeNode[] tmpnod = new ExTreeNode[_lstroot.Count];
            try
            {
                #region ルーティング情報を分解し、ひとつでもツリー構造になるように表示

                // Each route is linked in place: node k gets node k+1 as its child, so the route
                // [A, B, C] becomes A→B→C with A as its head. This changes the caller's node
                // objects.
                for (cnt1 = 0; cnt1 < _lstroot.Count; cnt1++)
                {
                    ExTreeNode[] _nodroots = _lstroot[cnt1];
                    for (cnt2 = 0; cnt2 < _nodroots.Length - 1; cnt2++)
                    {
                        ExTreeNode tmp = _nodroots[cnt2];
                        tmp.Nodes.Add(_nodroots[cnt2 + 1]);
                    }
                    if (_nodroots.Length > 0)
                    {
                        tmpnod[cnt1] = _nodroots[0];
                    }

                }
                #endregion
                #region 親ルートのツリーを表示
                // With no routes, tmpnod is empty, nothing is added and the method returns true.
                if (tmpnod.Length > 0)
                {
                    // An empty first route makes the method return false before anything is added
                    // to the receiver.
                    if (tmpnod[0] == null)
                    {
                        return false;
                    }
                    else
                    {
                        // The first route is attached as a clone, so the chain built above stays
                        // separate from the receiver's subtree.
                        _nodReceiver.Nodes.Add((ExTreeNode)tmpnod[0].Clone());
                    }
                    #region 2つ以上のルーティング情報を分解し、ひとつでもツリー構造になるように表示

                    // Each later route is merged in turn. Its head is put under a temporary node,
                    // the receiver's subtree and the new route are both flattened by GetAllNodes,
                    // and both lists are scanned from the end.
                    for (cnt1 = 0; cnt1 < tmpnod.Length - 1; cnt1++)
                    {
                        GlobalData gd = new GlobalData();
                        if (tmpnod[cnt1 + 1] != null)
                        {
                            ExTreeNode tmp1 = new ExTreeNode();
                            tmp1.Nodes.Add(tmpnod[cnt1 + 1]);
                            ArrayList list1 = gd.GetAllNodes(_nodReceiver.Nodes);
                            ArrayList list2 = gd.GetAllNodes(tmp1.Nodes);
                            int cnt4 = 0;
                            for (cnt2 = 0; cnt2 < list1.Count; cnt2++)
                            {
                                // For each existing node, the new route is searched for a node
                                // whose parent has the same Transmitter.ID. At the first hit, a
                                // clone of that new-route node is added under the existing node,
                                // cnt4 records the hit and both loops stop, so each route is
                                // attached at one point at most.
                                ExTreeNode nod1 = (ExTreeNode)list1[list1.Count - cnt2 - 1];
                                for (cnt3 = 0; cnt3 < list2.Count; cnt3++)
                                {
                                    ExTreeNode nod2 = (ExTreeNode)list2[list2.Count - cnt3 - 1];
                                    // The Parent null check skips a node with no parent. Nodes
                                    // match by Transmitter.ID, not by object identity, so a
                                    // transmitter shared by two routes joins them.
                                    if (nod2.Parent != null && nod1.Transmitter.ID == ((ExTreeNode)nod2.Parent).Transmitter.ID)
                                    {
                                        nod1.Nodes.Add((ExTreeNode)nod2.Clone());
                                        cnt4++;
                                        break;
                                    }
                                }
                                if (cnt4 > 0)
                                {
                                    break;
                                }
                                // This runs only after the last existing node has been tried with
                                // no hit; the whole new route is then cloned as a separate branch
                                // directly under the receiver.
                                if (cnt2 == list1.Count - 1 && cnt4 <= 0)
                                {
                                    _nodReceiver.Nodes.Add((ExTreeNode)tmp1.Nodes[0].Clone());
                                }
                            }

                        }
                        else
                        {
                            // A null head in any later route (an empty route) returns false, and
                            // routes merged before it stay under the receiver.
                            return false;
                        }
                    }
                    #endregion
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Exceptions are logged and the method still returns true.
                m_debug.DebugLog("AllRootingTreeCreate", ex);
            }
            return true;
        }
        /// <summary>
        /// ツリーを受信器の子要素に表示する
        /// 1つ目のルーティング情報を表示する
        /// </summary>
        /// <param name="_nodReceiver"></param>
        /// <param name="_lstroot"></param>
        private void OneRootingTreeAdd(ExTreeNode _nodReceiver, ExTreeNode[] _lstroot)
        {
            int cnt = 0;
            ExTreeNode[] _nodroots = _lstroot;
            // This stays a blank node when the route is empty, and that blank node is then cloned
            // under the receiver, so the receiver always gains exactly one child.
            ExTreeNode tmpnod = new ExTreeNode();
            // This links the route in place the same way AllRootingTreeCreate does: each node gets
            // the next one as its child, and element 0 is the head.
            for (cnt = 0; cnt < _nodroots.Length - 1; cnt++)
            {
                ExTreeNode tmp = _nodroots[cnt];
                tmp.Nodes.Add(_nodroots[cnt + 1]);
            }
            if (_nodroots.Length > 0)
            {
                tmpnod = _nodroots[0];
            }
            _nodReceiver.Nodes.Add((ExTreeNode)tmpnod.Clone());
        }
        /// <summary>
        /// 本体接続していないテストデータ生成
        /// </summary>
        /// <param name="_nodPC"></param>
        private void TestDataSet(ExTreeNode _nodPC)
        {
            #region パソコンノード情報設定
            // Builds a fixed sample tree: PC → receiver 1234 → transmitter 355 → transmitters 111
            // to 117 and 55, with 5678 under 116. Every node shows the same 28-character text.
            _nodPC.Name = "PC";
            _nodPC.Text = "0123456789012345678901234567";
            _nodPC.Tag = "PC";
            _nodPC.ImageIndex = 0;
            _nodPC.SelectedImageIndex = 0;
            _nodPC.PC = m_data.PC;
            #endregion
            #region 受信器ノード情報設定
            ExTreeNode nod = new ExTreeNode();
            nod.Receiver.ID = 1234;
            // Receiver and transmitter names come from the PC's ReceiverName and TransmitterName
            // lookups keyed by the decimal ID string; a null entry leaves the name unset.
            if (m_nodPC.PC.ReceiverName[nod.Receiver.ID.ToString()] != null)
            {
                nod.Receiver.Name = m_nodPC.PC.ReceiverName[nod.Receiver.ID.ToString()].ToString();
            }

            nod.Text = "0123456789012345678901234567";
            // The sample Tag uses the decimal ID, then a newline, then the name, unlike the hex ID
            // used in CreateAddTreeNode.
            nod.Tag = nod.Receiver.ID + "\n" + nod.Receiver.Name;
            nod.SelectedImageIndex = 1;
            nod.ImageIndex = 1;
            // 送信器ノード情報設定
            ExTreeNode[] _nodroots1 = new ExTreeNode[12];
            _nodroots1[0] = new ExTreeNode();
            _nodroots1[0].Transmitter.ID = 355;
            if (m_nodPC.PC.TransmitterName[_nodroots1[0].Transmitter.ID.ToString()] != null)
            {
                _nodroots1[0].Transmitter.Name = m_nodPC.PC.TransmitterName[_nodroots1[0].Transmitter.ID.ToString()].ToString();
            }
            // ParentsRouteNo 1234 is the receiver's ID, the node this transmitter is added under
            // on the next lines.
            _nodroots1[0].Transmitter.ParentsRouteNo = 1234;
            _nodroots1[0].Transmitter.Terminal = false;
            _nodroots1[0].Info.Denpa = 1;
            _nodroots1[0].Transmitter.PolingOrder = 2;
            _nodroots1[0].Text = "0123456789012345678901234567";
            _nodroots1[0].Tag = _nodroots1[0].Transmitter.ID + "\n" + _nodroots1[0].Transmitter.Name;
            _nodroots1[0].SelectedImageIndex = 2;
            _nodroots1[0].ImageIndex = 2;
            // The background color comes from m_data.GroupColor for this node.
            _nodroots1[0].BackColor = m_data.GroupColor(_nodroots1[0]);
            nod.Nodes.Add(_nodroots1[0]);

            // cnt 1 to 7 gives IDs 111 to 117 (110 + cnt) and polling orders 3 to 9 (2 + cnt).
            // Only cnt 6 (ID 116) is non-terminal, and it later receives transmitter 5678 as its
            // child.
            for (int cnt = 1; cnt < 8; cnt++)
            {
                _nodroots1[cnt] = new ExTreeNode();
                _nodroots1[cnt].Transmitter.ID = Convert.ToInt16(110 + cnt);
                if (m_nodPC.PC.TransmitterName[_nodroots1[cnt].Transmitter.ID.ToString()] != null)
                {
                    _nodroots1[cnt].Transmitter.Name = m_nodPC.PC.TransmitterName[_nodroots1[cnt].Transmitter.ID.ToString()].ToString();
                }
                _nodroots1[cnt].Transmitter.ParentsRouteNo = 355;
                if (cnt == 6)
                {
                    _nodroots1[cnt].Transmitter.Terminal = false;
                }
                else
                {
                    _nodroots1[cnt].Transmitter.Terminal = true;
                }
                _nodroots1[cnt].Transmitter.PolingOrder = (short)(2 + cnt);
                _nodroots1[cnt].Transmitter.Syuroku = "ワンタイム収録";
                _nodroots1[cnt].Transmitter.Sampling.Text = "30min";
                _nodroots1[cnt].Text = "0123456789012345678901234567";
                _nodroots1[cnt].Tag = _nodroots1[cnt].Transmitter.ID + "\n" + _nodroots1[cnt].Transmitter.Name;
                _nodroots1[cnt].SelectedImageIndex = 2;
                _nodroots1[cnt].ImageIndex = 2;
                _nodroots1[cnt].BackColor = m_data.GroupColor(_nodroots1[cnt]);
                // Every channel of each sample transmitter gets the same unit, scaling and alarm
                // flags; LowValue rises by channel index, 30, 31, and so on.
                CHData[] _datas = _nodroots1[cnt].Transmitter.GetChs();
                for (int num = 0; num < _datas.Length; num++)
                {
                    _datas[num].Unit = "V";
                    _datas[num].CoefficientA = 5.0f;
                    _datas[num].x1 = 30.0f;
                    _datas[num].ScalingUnit = "℃";
                    _datas[num].HiChk = true;
                    _datas[num].HiHiChk = true;
                    _datas[num].LowChk = true;
                    _datas[num].LowLowChk = false;
                    _datas[num].LowValue = 30 + num;
                }
                // cnt 3 (ID 113) gets radio and battery level 2; every other transmitter in this
                // loop gets 3.
                if (cnt == 3)
                {
                    _nodroots1[cnt].Info.Denpa = 2;
                    _nodroots1[cnt].Info.Battery = 2;
                }
                else
                {
                    _nodroots1[cnt].Info.Denpa = 3;
                    _nodroots1[cnt].Info.Battery = 3;
                }
                _nodroots1[0].Nodes.Add(_nodroots1[cnt]);
            }
            // Transmitter 5678, polling order 10, is built the same way and then added under
            // element 6 (ID 116).
            _nodroots1[8] = new ExTreeNode();
            _nodroots1[8].Transmitter.ID = 5678;
            if (m_nodPC.PC.TransmitterName[_nodroots1[8].Transmitter.ID.ToString()] != null)
            {
                _nodroots1[8].Transmitter.Name = m_nodPC.PC.TransmitterName[_nodroots1[8].Transmitter.ID.ToString()].ToString();
            }
            _nodroots1[8].Transmitter.ParentsRouteNo = 355;
            _nodroots1[8].Transmitter.Terminal = true;
            _nodroots1[8].Info.Denpa = 2;
            _nodroots1[8].Transmitter.PolingOrder = 10;
            _nodroots1[8].Transmitter.Syuroku = "ワンタイム収録";
            _nodroots1[8].Transmitter.Sampling.Text = "30min";
            _nodroots1[8].Text = "0123456789012345678901234567";
            _nodroots1[8].Tag = _nodroots1[8].Transmitter.ID + "\n" + _nodroots1[8].Transmitter.Name;
            _nodroots1[8].SelectedImageIndex = 2;
            _nodroots1[8].ImageIndex = 2;
            _nodroots1[8].BackColor = m_data.GroupColor(_nodroots1[8]);
            CHData[] _datas2 = _nodroots1[8].Transmitter.GetChs();
            for (int num = 0; num < _datas2.Length; num++)
            {
                _datas2[num].Unit = "V";
                _datas2[num].CoefficientA = 5.0f;
                _datas2[num].x1 = 50.0f;
                _datas2[num].ScalingUnit = "℃";
                _datas2[num].HiChk = true;
                _datas2[num].HiHiChk = true;
                _datas2[num].LowChk = true;
                _datas2[num].LowLowChk = false;
                _datas2[num].LowValue = 30 + num;
            }
            _nodroots1[6].Nodes.Add(_nodroots1[8]);
            // Transmitter 55, polling order 11, is added directly under transmitter 355.
            _nodroots1[9] = new ExTreeNode();
            _nodroots1[9].Transmitter.ID = 55;
            if (m_nodPC.PC.TransmitterName[_nodroots1[9].Transmitter.ID.ToString()] != null)
            {
                _nodroots1[9].Transmitter.Name = m_nodPC.PC.TransmitterName[_nodroots1[9].Transmitter.ID.ToString()].ToString();
            }
            _nodroots1[9].Transmitter.ParentsRouteNo = 355;
            _nodroots1[9].Transmitter.Terminal = true;
            _nodroots1[9].Info.Denpa = 1;
            _nodroots1[9].Transmitter.PolingOrder = 11;
            _nodroots1[9].Transmitter.Syuroku = "ワンタイム収録";
            _nodroots1[9].Transmitter.Sampling.Text = "30min";
            _nodroots1[9].Text = "0123456789012345678901234567";
            _nodroots1[9].Tag = _nodroots1[9].Transmitter.ID + "\n" + _nodroots1[9].Transmitter.Name;
            _nodroots1[9].SelectedImageIndex = 2;
            _nodroots1[9].ImageIndex = 2;
            _nodroots1[9].BackColor = m_data.GroupColor(_nodroots1[9]);
            CHData[] _datas3 = _nodroots1[9].Transmitter.GetChs();
            for (int num = 0; num < _datas3.Length; num++)
            {
                _datas3[num].Unit = "V";
                _datas3[num].CoefficientA = 5.0f;
                _datas3[num].x1 = 50.0f;
                _datas3[num].ScalingUnit = "℃";
                _datas3[num].HiChk = true;
                _datas3[num].HiHiChk = true;
                _datas3[num].LowChk = true;
                _datas3[num].LowLowChk = false;
                _datas3[num].LowValue = 30 + num;
            }
            _nodroots1[0].Nodes.Add(_nodroots1[9]);
            // single nodes
            _nodroots1[10] = new ExTreeNode();
            // Elements 10 and 11 get fixed names instead of looked-up ones.
            _nodroots1[10].Transmitter.Name = "送信器11";
            _nodroots1[10].Transmitter.ID = 333;
            _nodroots1[10].Transmitter.ParentsRouteNo = 111;
            _nodroots1[10].Info.Denpa = 0;
            _nodroots1[10].Transmitter.PolingOrder = 1;
            _nodroots1[10].Text = "0123456789012345678901234567";
            _nodroots1[10].Tag = _nodroots1[10].Transmitter.ID + "\n" + _nodroots1[10].Transmitter.Name;
            _nodroots1[10].SelectedImageIndex = 2;
            _nodroots1[10].ImageIndex = 2;
            _nodroots1[10].BackColor = m_data.GroupColor(_nodroots1[10]);
            _nodroots1[11] = new ExTreeNode();
            _nodroots1[11].Transmitter.Name = "送信器12";
            _nodroots1[11].Transmitter.ID = 555;
            _nodroots1[11].Transmitter.ParentsRouteNo = 222;
            _nodroots1[11].Info.Denpa = 500;
            _nodroots1[11].Transmitter.PolingOrder = 11;
            _nodroots1[11].Text = "0123456789012345678901234567";
            _nodroots1[11].Tag = _nodroots1[11].Transmitter.ID + "\n" + _nodroots1[11].Transmitter.Name;
            _nodroots1[11].SelectedImageIndex = 2;
            _nodroots1[11].ImageIndex = 2;
            // The receiver is added to the PC node only after its whole subtree has been built.
            _nodPC.Nodes.Add(nod);
            #endregion
            int cnt2;
            // Builds seven transmitters with no route: IDs 254 to 260, names 送信器12 to 送信器18,
            // polling orders 12 to 18, all terminal, in group 1 with GroupColor1.
            m_nodNoneTransmitter = new ExTreeNode[7];
            for (cnt2 = 0; cnt2 < 7; cnt2++)
            {
                m_nodNoneTransmitter[cnt2] = new ExTreeNode();
                m_nodNoneTransmitter[cnt2].Transmitter = new TransmitterData();
                m_nodNoneTransmitter[cnt2].Transmitter.Name = "送信器" + (12 + cnt2);
                m_nodNoneTransmitter[cnt2].Transmitter.ID = Convert.ToInt16((254 + cnt2));
                m_nodNoneTransmitter[cnt2].Transmitter.ParentsRouteNo = 1234;
                m_nodNoneTransmitter[cnt2].Transmitter.PolingOrder = Convert.ToInt16((12 + cnt2));
                m_nodNoneTransmitter[cnt2].Transmitter.Terminal = true;
                m_nodNoneTransmitter[cnt2].Info.Denpa = 1;
                m_nodNoneTransmitter[cnt2].Transmitter.Syuroku = "ワンタイム収録";
                m_nodNoneTransmitter[cnt2].Transmitter.Sampling.Text = "30min";
                m_nodNoneTransmitter[cnt2].Text = "0123456789012345678901234567";
                m_nodNoneTransmitter[cnt2].Tag = m_nodNoneTransmitter[cnt2].Transmitter.ID + "\n" + m_nodNoneTransmitter[cnt2].Transmitter.Name;
                m_nodNoneTransmitter[cnt2].SelectedImageIndex = 2;
                m_nodNoneTransmitter[cnt2].ImageIndex = 2;
                m_nodNoneTransmitter[cnt2].Transmitter.GroupNo = 1;
                m_nodNoneTransmitter[cnt2].BackColor = m_data.Group.GroupColor1;
                _datas3 = _nodroots1[cnt2].Transmitter.GetChs();
                for (int num = 0; num < _datas3.Length; num++)
                {
                    _datas3[num].Unit = "V";
                    _datas3[num].CoefficientA = 5.0f;
                    _datas3[num].x1 = 50.0f;
                    _datas3[num].ScalingUnit = "℃";
                    _datas3[num].HiChk = true;
                    _datas3[num].HiHiChk = true;
                    _datas3[num].LowChk = true;
                    _datas3[num].LowLowChk = false;
                    _datas3[num].LowValue = 30 + num;
                }
            }
        }
        /// <summary>
        /// 警報メールを送信する
        /// </summary>
        /// <param name="pc">パソコン</param>
        /// <param name="nodreceiver">受信器ノード</param>
        /// <param name="_terminals">端末ノード</param>
        private void SendWarningMail(PCData pc, ExTreeNode nodreceiver, ExTreeNode[] _terminals)
        {
            // When warning mail is off for this PC, nothing is sent or logged, and the new-warning
            // flags are not cleared.
            if (!pc.IsWarningMail)
            {
                return;
            }
            string _formaterr = string.Empty;
            string _attemptok = string.Empty;
            string _errmsg = string.Empty;

            MailSetting[] _settings = pc.Mails;
            Regex r = new Regex(@"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");
            for (int cnt1 = 0; cnt1 < _settings.Length; cnt1++)
            {
                // Disabled settings and settings with an empty address are skipped, but they still
                // count in the 1-based recipient numbers used in the logs.
                if (_settings[cnt1].IsSendAddress && _settings[cnt1].SendAddress != string.Empty)
                {
                    string _subject = string.Empty;
                    string _body = string.Empty;
                    bool isbody = false;
                    // Subject and body are rebuilt for each recipient; the body starts with the
                    // current time and " 送信".
                    _subject = "「" + ReceiverIDMessage(pc, nodreceiver.Receiver) + "」からの警報";
                    string smddate = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
                    _body = _body + smddate + " 送信\r\n";
                    for (int cnt2 = 0; cnt2 < _terminals.Length; cnt2++)
                    {
                        CHData[] _chs = _terminals[cnt2].Warning.GetChs();
                        //45307警報メールの送信条件
                        bool issendwarning = false;
                        // Two modes: while m_isGetWarningData is set, only terminals flagged
                        // IsNewWarning qualify. Otherwise a terminal qualifies if it has
                        // abnormality text or a warning type on its first or second channel, which
                        // needs at least two entries from GetChs.
                        if (m_isGetWarningData)
                        {
                            if (_terminals[cnt2].Transmitter.TotalFlag.IsNewWarning)
                            {
                                issendwarning = true;
                            }
                        }
                        else
                        {
                            if (_terminals[cnt2].Warning.WarningAbnormal != string.Empty || _chs[0].WarningType != string.Empty || _chs[1].WarningType != string.Empty)
                            {
                                issendwarning = true;
                            }
                        }
                        if (issendwarning)
                        {

                            // A qualifying terminal is included only if IsMailGroupCheck accepts
                            // its group for this recipient. Its Warning.Message, as written by
                            // WarnngMessage, is appended unchanged.
                            if (IsMailGroupCheck(_settings[cnt1], _terminals[cnt2].Transmitter.GroupNo))
                            {
                                _body += _terminals[cnt2].Warning.Message;
                                isbody = true;
                            }
                        }
                    }
                    // Mail goes out only if at least one terminal text was added; otherwise this
                    // recipient is neither sent to nor logged.
                    if (isbody)
                    {
                        Match m = r.Match(_settings[cnt1].SendAddress);
                        if (m.Success)
                        {
                            string[] toaddress = { _settings[cnt1].SendAddress };
                            m_com.DebugText("\r\n警報メールを送信\r\n");
                            // A send error is collected and the later recipients are still tried.
                            string _senderr = SendMailData(pc, pc.FromAddress, toaddress, _subject, _body);
                            if (_senderr != string.Empty)
                            {
                                // Send errors are joined with CRLF into a single message for the
                                // dialog and the log record.
                                _errmsg += (_errmsg != string.Empty ? "\r\n" : string.Empty) + _senderr;
                            }
                            else if (_attemptok != string.Empty)
                            {
                                // This builds the success list; for example, if recipients 1 and 3
                                // succeed it reads "送信先1,3".
                                _attemptok = _attemptok + "," + (cnt1 + 1);
                            }
                            else
                            {
                                _attemptok = _attemptok + "送信先" + (cnt1 + 1);
                            }
                            _body = string.Empty;
                            // There is a 500 ms pause after each send attempt, on top of the 300
                            // ms pause per setting below.
                            Thread.Sleep(500);
                        }
                        else
                        {
                            // 書式がおかしい場合は送信先を記録
                            _formaterr += "送信先" + (cnt1 + 1) + "：" + _settings[cnt1].SendAddress + "\r\n";
                        }
                    }
                }
                // The new-warning flags and m_isGetWarningData are cleared only when the loop
                // reaches the last setting, so an empty setting list leaves them set.
                if (cnt1 == _settings.Length - 1)
                {
                    for (int cnt2 = 0; cnt2 < _terminals.Length; cnt2++)
                    {
                        _terminals[cnt2].Transmitter.TotalFlag.IsNewWarning = false;
                    }
                    m_isGetWarningData = false;
                }
                Thread.Sleep(300);
            }
            // Failures are shown to the user through BeginInvoke, so the dialog does not hold up
            // this method, and are also logged under the user "自動動作".
            if (_errmsg != string.Empty)
            {
                this.BeginInvoke(new MethodInvoker(delegate()
                {
                    string _msg = DateTime.Now.ToString() + "\r\n" + _errmsg + "\r\n警報メールの送信に失敗しました";
                    m_msg.MessageShowDefault1(null, _msg, "警報メール", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }));

                using (DataBaseData _data = new DataBaseData())
                {
                    _data.p_User.UserID = "自動動作";
                    _data.p_User.FullName = string.Empty;

                    _data.p_Class = "警報メール";
                    _data.p_Content = "警報メール送信失敗";
                    _data.p_Comment = string.Empty;
                    _data.p_Detail = _errmsg;
                    m_mdbopr.OperationDataBase(_data);
                }

            }
            // Addresses that fail the pattern are logged in their own record, one line per
            // recipient with its number and address.
            if (_formaterr != string.Empty)
            {
                using (DataBaseData _data = new DataBaseData())
                {
                    _data.p_User.UserID = "自動動作";
                    _data.p_User.FullName = string.Empty;
                    _data.p_Class = "警報メール";
                    _data.p_Content = "送信先電子メールアドレスの入力形式が正しくない";
                    _data.p_Comment = string.Empty;
                    _data.p_Detail = _formaterr;
                    m_mdbopr.OperationDataBase(_data);
                }
            }
            // All successful recipients are logged together in one record.
            if (_attemptok != string.Empty)
            {
                using (DataBaseData _data = new DataBaseData())
                {
                    _data.p_User.UserID = "自動動作";
                    _data.p_User.FullName = string.Empty;
                    _data.p_Class = "警報メール";
                    _data.p_Content = "警報メール送信 " + _attemptok;
                    _data.p_Comment = string.Empty;
                    _data.p_Detail = string.Empty;
                    m_mdbopr.OperationDataBase(_data);
                }
            }
        }
        /// <summary>
        /// 警報を検索する
        /// </summary>
        /// <param name="pc">パソコン</param>
        /// <param name="receiver">受信器</param>
        /// <param name="terminal">端末</param>
        /// <param name="iswarningupdate">警報の更新フラグ</param>
        private void WarnngMessage(PCData pc, ExTreeNode receiver, ExTreeNode terminal, bool iswarningupdate)
        {
            // The text is built on a clone, so terminal.Warning gets only the new Name here and
            // the Message at the end; its other fields stay unchanged.
            BufferData.WarningData _warning = new BufferData.WarningData();
            _warning = (BufferData.WarningData)terminal.Warning.Clone();
            terminal.Warning.Name = TransmitterIDMessage(pc, terminal.Transmitter);
            _warning.Name = terminal.Warning.Name;
            CHData[] _chs = _warning.GetChs();
            _warning.Message = string.Empty;
            // Layout: receiver, transmitter name, group name, current equipment abnormality ("無し"
            // when there is none), then one block per channel.
            _warning.Message += "「" + ReceiverIDMessage(pc, receiver.Receiver) + "」";
            _warning.Message += "で警報を更新しました。\r\n";
            _warning.Message += "送信器名称\r\n";
            _warning.Message += "「" + _warning.Name + "」\r\n";
            _warning.Message += "グループ名称\r\n";
            _warning.Message += "「" + m_data.Group.GetGroupName(terminal.Transmitter.GroupNo) + "」\r\n\r\n";
            _warning.Message += "発生中の機器異常\r\n";
            if (_warning.WarningAbnormal != string.Empty)
            {
                _warning.Message += "「" + _warning.WarningAbnormal + "」\r\n\r\n";
            }
            else
            {
                _warning.Message += "「無し」\r\n\r\n";
            }
            //受信時刻が0でない場合のみ
            DateTime dt;
            dt = new DateTime();
            // A StartDate equal to default(DateTime), which is DateTime.MinValue, means no receive
            // time, and then no channel blocks are written.
            if (dt.CompareTo(_warning.StartDate) != 0) 
            {
                for (int cnt1 = 0; cnt1 < _chs.Length; cnt1++)
                {
                    // Only the first ChNum channels are described, even if GetChs returns more.
                    if (cnt1 < _warning.ChNum)
                    {
                        _warning.Message += "チャネル\r\n";
                        _warning.Message += "「" + (cnt1 + 1).ToString() + "」\r\n";
                        _warning.Message += "有効警報種:警報値\r\n";
                        CHData chdata = _chs[cnt1];
                        bool ischwarningset = false;
                        // Each enabled alarm type adds one line with its threshold formatted by
                        // ChDataCheck; if none is enabled, the line is "設定無し".
                        if (chdata.HiChk)
                        {
                            _warning.Message += "「上限:" + ChDataCheck(chdata.HiValue,chdata.Unit,chdata.Decimal) + "」\r\n";
                            ischwarningset = true;
                        }
                        if (chdata.LowChk)
                        {
                            _warning.Message += "「下限:" + ChDataCheck(chdata.LowValue, chdata.Unit, chdata.Decimal) + "」\r\n";
                            ischwarningset = true;
                        }
                        if (chdata.HiHiChk)
                        {
                            _warning.Message += "「上上限:" + ChDataCheck(chdata.HiHiValue, chdata.Unit, chdata.Decimal) + "」\r\n";
                            ischwarningset = true;
                        }
                        if (chdata.LowLowChk)
                        {
                            _warning.Message += "「下下限:" + ChDataCheck(chdata.LowLowValue, chdata.Unit, chdata.Decimal) + "」\r\n";
                            ischwarningset = true;
                        }
                        if (chdata.UpDevChk)
                        {
                            _warning.Message += "「上昇変化率:" + ChDataCheck(chdata.UpDevValue, chdata.Unit, chdata.Decimal) + "」\r\n";
                            ischwarningset = true;
                        }
                        if (chdata.DownDevChk)
                        {
                            _warning.Message += "「下降変化率:" + ChDataCheck(chdata.DownDevValue, chdata.Unit, chdata.Decimal) + "」\r\n";
                            ischwarningset = true;
                        }
                        if (chdata.AdditionHighChk)
                        {
                            _warning.Message += "「積算警報値有効(Hi)  :" + ChDataCheck(chdata.AdditionHighValue, chdata.Unit, chdata.Decimal) + "」\r\n";
                            ischwarningset = true;
                        }
                        if (chdata.AdditionLowChk)
                        {
                            _warning.Message += "「積算警報値有効(Lo)  :" + ChDataCheck(chdata.AdditionLowValue, chdata.Unit, chdata.Decimal) + "」\r\n";
                            ischwarningset = true;
                        }
                        if (!ischwarningset)
                        {
                            _warning.Message += "「設定無し」\r\n";
                        }
                        _warning.Message += "発生中の警報種\r\n";
                        if (_chs[cnt1].WarningType != string.Empty)
                        {
                            _warning.Message += "「" + chdata.WarningType + "」\r\n";
                        }
                        else
                        {
                            _warning.Message += "「無し」\r\n";
                        }
                        _warning.Message += "No：「時刻」,「計測値」\r\n";

                        int num = 0;
                        // One line per sample: a running number padded to 2 characters, the time
                        // from RecordDate at the same index in yyyy/MM/dd HH:mm:ss, and the value
                        // from ParametersChange. RecordDate needs at least Data.Count entries.
                        for (int cnt2 = 0; cnt2 < chdata.Data.Count; cnt2++)
                        {
                            /*受信器の受信時刻を追加*/
                            string _date = null;
                            if (dt.CompareTo(_warning.StartDate) != 0) 
                            {
                                _date = Convert.ToDateTime(_warning.RecordDate[cnt2]).ToString("yyyy/MM/dd HH:mm:ss");
                            }
                            else
                            {
                                _date = "---";
                            }

                            //実値にして取得
                            string _val = ParametersChange(Convert.ToSingle(chdata.Data[cnt2]), chdata.Decimal, chdata.Unit);

                            if (_warning.Syuroku == "ワンタイム収録")
                            {
                                num++;
                                _warning.Message = _warning.Message + num.ToString().PadLeft(2) + "：";
                                _warning.Message = _warning.Message + "「" + _date + "」, ";
                                _warning.Message = _warning.Message + "「" + _val + "」\r\n";
                            }
                            else 
                            {
                                num++;
                                _warning.Message = _warning.Message + num.ToString().PadLeft(2) + "：";
                                _warning.Message = _warning.Message + "「" + _date + "」, ";
                                _warning.Message = _warning.Message + "「" + _val + "」\r\n";
                            }

                        }
                        _warning.Message += "\r\n";
                    }
                }
            }
            // Only the finished Message is copied back to the terminal's warning.
            terminal.Warning.Message = _warning.Message;
        }

        /// <summary>
        /// Formats a threshold for the warning text. The exact float value 32771 gives "---".
        /// Otherwise the result is the value with dec fixed decimals followed by the unit; for
        /// example 1.5 with dec 2 and "V" gives "1.50V". When dec is 0 or less, the default float
        /// ToString is used, so 1.5 gives "1.5V".
        /// </summary>
        private string ChDataCheck(float chdata, string unit, int dec)
        {
            string _unitval = string.Empty;
            if (chdata == 32771f)
            {
                _unitval = "---";
            }
            else
            {
                string _dec = string.Empty;
                if (dec > 0)
                {
                    string sec = string.Empty;
                    // Builds the format "0." followed by dec zeros; for example dec 3 gives
                    // "0.000", which rounds to three places.
                    for (int num = 0; num < dec; num++)
                    {
                        sec += "0";
                    }
                    _dec = chdata.ToString("0." + sec);
                }
                else
                {
                    _dec = chdata.ToString();
                }
                _unitval = _dec + unit;
            }
            
            return _unitval;
        }
    }
}
