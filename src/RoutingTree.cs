/*
 * Edits a wireless routing layout held in a TreeView and a ListView. The tree has the PC at the
 * root, receivers under it, and transmitters nested under receivers as relays; the list holds
 * unregistered transmitters. Node kinds are told apart by ImageIndex. The constructor hooks mouse
 * and drag events so transmitters can be moved within the tree or dragged in from the list.
 * DropTarget decides whether a drop is allowed, and IsChangeRooting marks the edit as pending
 * before anything moves. RootingTreeView shows p_PCNode and p_NoTransmitterNode, then
 * CompleteSetting snapshots both as the undo baseline, which UndoSetting later rebuilds the views
 * from.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AnalysisMD
{
    /// <summary>
    /// 無線経路の編集（経路ツリー：PC→受信器→送信器・中継、未登録送信器リスト）
    /// ノードの種類は ImageIndex で見分ける（0:PC 1:受信器 2:送信器）
    /// </summary>
    public class RoutingTree
    {
        #region 定数
        /// <summary>
        /// 1経路の最大中継段数（受信器の経路ブロックは7段まで）
        /// </summary>
        private const int MAXHOP = 7;
        #endregion

        #region private メンバ
        /// <summary>
        /// 経路ツリー
        /// </summary>
        private TreeView m_tree;
        /// <summary>
        /// 未登録送信器リスト
        /// </summary>
        private ListView m_list;

        /// <summary>
        /// The menus are assigned from outside through the p_cms properties; a menu left null means
        /// no menu is shown for that kind of node or for the list.
        /// </summary>
        private ContextMenuStrip m_cmsPC;
        private ContextMenuStrip m_cmsReceiverMenu;
        private ContextMenuStrip m_cmsTransmitterMenu;
        private ContextMenuStrip m_cmsList;

        /// <summary>
        /// 表示中のPCノード
        /// </summary>
        private ExTreeNode m_pcNode;
        /// <summary>
        /// 未登録送信器（null は空き）
        /// </summary>
        private ExTreeNode[] m_noTransmitterNode = new ExTreeNode[0];
        /// <summary>
        /// 共通データ（グループの表示色）
        /// </summary>
        private GlobalData m_data;
        /// <summary>
        /// 未保存の経路変更あり
        /// </summary>
        private bool m_changeCheck;
        /// <summary>
        /// 経路変更による収録データ収集のキャンセル
        /// </summary>
        private bool m_isLogCancel;

        /// <summary>
        /// 元に戻す時の経路ツリー（PCノードの複製）
        /// </summary>
        private ExTreeNode m_basePCNode;
        /// <summary>
        /// 元に戻す時の未登録送信器リスト（ノードの複製と項目の背景色）
        /// </summary>
        private List<ExTreeNode> m_baseListNodes = new List<ExTreeNode>();
        /// <summary>
        /// Runs parallel to m_baseListNodes: index i holds the background color of the saved item
        /// at index i, so both lists must be filled together, as SaveListBase does.
        /// </summary>
        private List<Color> m_baseListColors = new List<Color>();
        #endregion

        #region イベント
        /// <summary>
        /// 経路が変更された
        /// </summary>
        public event EventHandler ChangeRooting;
        #endregion

        #region プロパティ
        /// <summary>
        /// PCノードのメニュー
        /// </summary>
        public ContextMenuStrip p_cmsPC { get { return m_cmsPC; } set { m_cmsPC = value; } }
        /// <summary>
        /// 受信器ノードのメニュー
        /// </summary>
        public ContextMenuStrip p_cmsReceiverMenu { get { return m_cmsReceiverMenu; } set { m_cmsReceiverMenu = value; } }
        /// <summary>
        /// 送信器ノードのメニュー
        /// </summary>
        public ContextMenuStrip p_cmsTransmitterMenu { get { return m_cmsTransmitterMenu; } set { m_cmsTransmitterMenu = value; } }
        /// <summary>
        /// 未登録送信器リストのメニュー
        /// </summary>
        public ContextMenuStrip p_cmsList { get { return m_cmsList; } set { m_cmsList = value; } }

        /// <summary>
        /// PCノード
        /// </summary>
        public ExTreeNode p_PCNode { get { return m_pcNode; } set { m_pcNode = value; } }
        /// <summary>
        /// 未登録送信器（null は空き）
        /// </summary>
        public ExTreeNode[] p_NoTransmitterNode { get { return m_noTransmitterNode; } set { m_noTransmitterNode = value; } }
        /// <summary>
        /// 共通データ
        /// </summary>
        public GlobalData p_data { get { return m_data; } set { m_data = value; } }
        /// <summary>
        /// 未保存の経路変更あり（保存・元に戻すで false）
        /// </summary>
        public bool p_ChangeCheck { get { return m_changeCheck; } }
        /// <summary>
        /// 経路変更が始まったので収録データ収集を中止する
        /// </summary>
        public bool p_isLogCancel { get { return m_isLogCancel; } set { m_isLogCancel = value; } }
        #endregion

        #region Init
        /// <summary>
        /// 経路ツリーとリストのイベントを受ける
        /// </summary>
        /// <param name="tree">経路ツリー</param>
        /// <param name="list">未登録送信器リスト</param>
        /// <param name="images">アイコン（0:PC 1:受信器 2:送信器）</param>
        public RoutingTree(TreeView tree, ListView list, ImageList images)
        {
            m_tree = tree;
            m_list = list;
            m_tree.ImageList = images;

            // DragEnter and DragOver share one handler, so the drop effect is correct from the
            // moment the cursor enters the tree.
            m_tree.NodeMouseClick += new TreeNodeMouseClickEventHandler(tree_NodeMouseClick);
            m_tree.ItemDrag += new ItemDragEventHandler(tree_ItemDrag);
            m_tree.DragEnter += new DragEventHandler(tree_DragOver);
            m_tree.DragOver += new DragEventHandler(tree_DragOver);
            m_tree.DragDrop += new DragEventHandler(tree_DragDrop);

            m_list.MouseDown += new MouseEventHandler(list_MouseDown);
            m_list.ItemDrag += new ItemDragEventHandler(list_ItemDrag);
        }
        #endregion

        #region 経路の変更
        /// <summary>
        /// 経路を変更する前に呼ぶ。変更ありにして ChangeRooting を通知する
        /// </summary>
        /// <returns>true:変更できる false:受信器が無いので変更できない</returns>
        public bool IsChangeRooting()
        {
            // With no PC node or no receiver there is nowhere to route to, so the change is
            // refused without setting either flag or raising the event.
            if (m_pcNode == null || m_pcNode.Nodes.Count == 0)
            {
                return false;
            }
            // Both flags are set before the event, so they already read true when ChangeRooting
            // subscribers run.
            m_changeCheck = true;
            m_isLogCancel = true;
            if (ChangeRooting != null)
            {
                ChangeRooting(this, EventArgs.Empty);
            }
            return true;
        }

        /// <summary>
        /// 送信器ノードを（配下の中継先ごと）ツリーから外す
        /// </summary>
        public void DeleteTransmitterNode(ExTreeNode node)
        {
            // Only transmitter nodes (ImageIndex 2) are removed; PC and receiver nodes are
            // ignored, and the transmitter's whole subtree leaves with it.
            if (node == null || node.ImageIndex != 2)
            {
                return;
            }
            // Parent is read before Remove because it becomes null once the node is detached;
            // selecting it keeps the selection next to the removed spot.
            TreeNode parent = node.Parent;
            node.Remove();
            if (parent != null)
            {
                m_tree.SelectedNode = parent;
            }
        }

        /// <summary>
        /// ツリーから外した送信器を未登録送信器リストに加える
        /// 配下の送信器も1台ずつリストに加える（リストのノードは子を持たない）
        /// </summary>
        public void AddNoRegList(ListView list, ExTreeNode node)
        {
            if (node == null)
            {
                return;
            }
            // All nodes are collected in pre-order before any children are cleared, because
            // clearing during the walk would detach descendants before they were visited. Example:
            // A with child B, which has child C, yields A, B, C, each added as a separate
            // childless list item.
            List<ExTreeNode> nodes = new List<ExTreeNode>();
            CollectNodes(node, nodes);
            foreach (ExTreeNode nod in nodes)
            {
                nod.Nodes.Clear();
                list.Items.Add(CreateListItem(nod));
            }
        }

        /// <summary>
        /// 未登録送信器リストの送信器をノードの下に加える（リスト項目の削除は呼出し元）
        /// PCノードや未選択の時は受信器の下に加える
        /// </summary>
        public void ListToNodeAdd(TreeView tree, ExListViewItem item, ExTreeNode parent)
        {
            // TerminalTreeNode is the detached transmitter node the item stands for; an item
            // without one places nothing.
            ExTreeNode node = item.TerminalTreeNode;
            if (node == null)
            {
                return;
            }
            // With no target, or with the PC as target, the node falls back to the first receiver
            // (Nodes[0]); if there is no receiver, nothing is placed.
            if (parent == null || parent.ImageIndex == 0)
            {
                if (m_pcNode == null || m_pcNode.Nodes.Count == 0)
                {
                    return;
                }
                parent = (ExTreeNode)m_pcNode.Nodes[0];
            }
            // The node is recolored by its group, because a list node has no tree color of its own
            // yet.
            node.BackColor = GroupColor(node);
            parent.Nodes.Add(node);
            parent.Expand();
            tree.SelectedNode = node;
        }
        #endregion

        #region 表示
        /// <summary>
        /// 未登録送信器リストを作り直す（受信器の未登録リストの内容）
        /// </summary>
        public void ListViewAdd(ExTreeNode[] nodes)
        {
            // BeginUpdate and EndUpdate suppress repainting while the whole list is rebuilt.
            m_list.BeginUpdate();
            m_list.Items.Clear();
            if (nodes != null)
            {
                foreach (ExTreeNode nod in nodes)
                {
                    // Null entries are empty slots in the array and produce no item.
                    if (nod == null)
                    {
                        continue;
                    }
                    ExListViewItem item = CreateListItem(nod);
                    //受信器に保存済みの未登録送信器
                    item.BackColor = Color.Bisque;
                    m_list.Items.Add(item);
                }
            }
            m_list.EndUpdate();
            //元に戻す時のリストも受信器の内容にする
            SaveListBase();
        }

        /// <summary>
        /// p_PCNode をツリーに、p_NoTransmitterNode をリストに表示し、元に戻す時の経路にする
        /// </summary>
        public void RootingTreeView()
        {
            // Only transmitter nodes get a group color; the PC and receiver nodes keep their own
            // colors.
            m_tree.BeginUpdate();
            m_tree.Nodes.Clear();
            if (m_pcNode != null)
            {
                foreach (TreeNode nod in AllNodes(m_pcNode))
                {
                    if (nod.ImageIndex == 2)
                    {
                        nod.BackColor = GroupColor((ExTreeNode)nod);
                    }
                }
                // The same m_pcNode object goes into the view, so drags in the tree change
                // p_PCNode directly; the undo baseline is the separate copy taken by
                // CompleteSetting.
                m_tree.Nodes.Add(m_pcNode);
                m_pcNode.ExpandAll();
                m_tree.SelectedNode = m_pcNode;
            }
            m_tree.EndUpdate();
            // ListViewAdd already saves the list baseline; CompleteSetting then saves it again
            // together with the tree copy and clears the change flag.
            ListViewAdd(m_noTransmitterNode);
            CompleteSetting();
        }
        #endregion

        #region 保存・元に戻す
        /// <summary>
        /// 今の経路ツリーとリストを元に戻す時の経路にする（変更なしにする）
        /// </summary>
        public void CompleteSetting()
        {
            // A separate copy serves as the baseline; with no PC node the baseline is null, and
            // UndoSetting then restores only the list.
            m_basePCNode = (m_pcNode != null) ? (ExTreeNode)m_pcNode.Clone() : null;
            SaveListBase();
            m_changeCheck = false;
        }

        /// <summary>
        /// 経路ツリーとリストを CompleteSetting の時に戻す（同じ送信器が同じ順に並ぶ）
        /// PC・受信器の設定は経路ではないので今のものを使う
        /// </summary>
        public void UndoSetting()
        {
            if (m_basePCNode != null)
            {
                // The baseline is cloned again, so the stored snapshot never enters the view and
                // undo can be repeated any number of times.
                ExTreeNode pcnode = (ExTreeNode)m_basePCNode.Clone();
                if (m_pcNode != null)
                {
                    pcnode.PC = m_pcNode.PC;
                    // Receivers are matched by position and take over the current settings and Tag
                    // only when IDs agree. Example: baseline receivers 10 and 20 against current
                    // 10 and 30 update receiver 10, while position 1 keeps the baseline's receiver
                    // 20. The loop stops at the shorter count.
                    for (int i = 0; i < pcnode.Nodes.Count && i < m_pcNode.Nodes.Count; i++)
                    {
                        ExTreeNode receiver = (ExTreeNode)pcnode.Nodes[i];
                        ExTreeNode current = (ExTreeNode)m_pcNode.Nodes[i];
                        if (receiver.Receiver.ID == current.Receiver.ID)
                        {
                            receiver.Receiver = current.Receiver;
                            receiver.Tag = current.Tag;
                        }
                    }
                }
                m_pcNode = pcnode;

                m_tree.BeginUpdate();
                m_tree.Nodes.Clear();
                // Nodes.Clear drops the edited tree from the view before the restored one is
                // added.
                m_tree.Nodes.Add(m_pcNode);
                m_pcNode.ExpandAll();
                m_tree.SelectedNode = m_pcNode;
                m_tree.EndUpdate();
            }

            m_list.BeginUpdate();
            m_list.Items.Clear();
            for (int i = 0; i < m_baseListNodes.Count; i++)
            {
                // Each item gets a fresh clone and its saved color, so the distinction between
                // Bisque items (from ListViewAdd) and default-colored items moved in this session
                // comes back too.
                ExListViewItem item = CreateListItem((ExTreeNode)m_baseListNodes[i].Clone());
                item.BackColor = m_baseListColors[i];
                m_list.Items.Add(item);
            }
            m_list.EndUpdate();

            // After undo the view matches the baseline, so nothing is pending; the baseline itself
            // is not retaken.
            m_changeCheck = false;
        }
        #endregion

        #region ツリー・リストのイベント
        /// <summary>
        /// 右クリックしたノードを選び、ノードの種類のメニューを出す
        /// </summary>
        private void tree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            // The clicked node is selected first, so it, and not the previously selected node, is
            // SelectedNode while the menu is open.
            m_tree.SelectedNode = e.Node;
            ContextMenuStrip cms = null;
            // Any other ImageIndex, or a menu field left null, shows no menu.
            switch (e.Node.ImageIndex)
            {
                case 0:
                    cms = m_cmsPC;
                    break;
                case 1:
                    cms = m_cmsReceiverMenu;
                    break;
                case 2:
                    cms = m_cmsTransmitterMenu;
                    break;
            }
            if (cms != null)
            {
                cms.Show(m_tree, e.Location);
            }
        }

        /// <summary>
        /// 送信器ノードのドラッグ開始
        /// </summary>
        private void tree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ExTreeNode node = e.Item as ExTreeNode;
            // Only transmitters can be dragged; the PC and receivers stay in place.
            if (node == null || node.ImageIndex != 2)
            {
                return;
            }
            m_tree.SelectedNode = node;
            // The node itself is the drag data; DropTarget and tree_DragDrop read it back by the
            // type ExTreeNode.
            m_tree.DoDragDrop(node, DragDropEffects.Move);
        }

        private void tree_DragOver(object sender, DragEventArgs e)
        {
            // The effect is recomputed on every move, so the cursor shows Move only over a
            // position DropTarget accepts.
            e.Effect = (DropTarget(e) != null) ? DragDropEffects.Move : DragDropEffects.None;
        }

        /// <summary>
        /// 送信器（ツリーのノードかリストの項目）を受信器か送信器の下に移す
        /// </summary>
        private void tree_DragDrop(object sender, DragEventArgs e)
        {
            // The target is checked again at drop time, because the drop point can differ from the
            // last DragOver.
            ExTreeNode target = DropTarget(e);
            if (target == null)
            {
                return;
            }
            // The edit is marked pending and ChangeRooting is raised before the structure changes;
            // the drop is refused when there is no receiver.
            if (!IsChangeRooting())
            {
                return;
            }
            if (e.Data.GetDataPresent(typeof(ExTreeNode)))
            {
                ExTreeNode node = (ExTreeNode)e.Data.GetData(typeof(ExTreeNode));
                // The node is detached and re-added under the target, carrying its whole subtree
                // with it.
                node.Remove();
                target.Nodes.Add(node);
                target.Expand();
                m_tree.SelectedNode = node;
            }
            else
            {
                ExListViewItem item = (ExListViewItem)e.Data.GetData(typeof(ExListViewItem));
                // The target here is always a receiver or a transmitter, so ListToNodeAdd attaches
                // the node directly beneath it; the list item is removed only after that.
                ListToNodeAdd(m_tree, item, target);
                item.Remove();
            }
        }

        /// <summary>
        /// ドロップ先のノード（移せない時は null）
        /// 受信器か送信器の上で、自分・今の親・自分の配下でなく、中継段数が上限以内の時
        /// </summary>
        private ExTreeNode DropTarget(DragEventArgs e)
        {
            // e.X and e.Y are screen coordinates, so they are converted to client coordinates
            // before the hit test.
            Point pt = m_tree.PointToClient(new Point(e.X, e.Y));
            ExTreeNode target = m_tree.GetNodeAt(pt) as ExTreeNode;
            // Only receivers (1) and transmitters (2) accept drops; the PC or empty space is
            // rejected.
            if (target == null || (target.ImageIndex != 1 && target.ImageIndex != 2))
            {
                return null;
            }
            //移した後の段数は target.Level（受信器が1）に配下の深さを足したもの
            if (e.Data.GetDataPresent(typeof(ExTreeNode)))
            {
                ExTreeNode node = (ExTreeNode)e.Data.GetData(typeof(ExTreeNode));
                // A node from another tree is rejected, as is a drop onto itself or onto its
                // current parent, which would change nothing.
                if (node.TreeView != m_tree || node == target || node.Parent == target)
                {
                    return null;
                }
                // Walking up from the target rejects a drop into the node's own subtree, which
                // would form a cycle.
                for (TreeNode nod = target.Parent; nod != null; nod = nod.Parent)
                {
                    if (nod == node)
                    {
                        return null;
                    }
                }
                // Example: a target at Level 5 and a node with a child and a grandchild (Height 2)
                // give 7, which equals MAXHOP and is accepted; one more generation gives 8 and is
                // rejected.
                if (target.Level + Height(node) > MAXHOP)
                {
                    return null;
                }
                return target;
            }
            if (e.Data.GetDataPresent(typeof(ExListViewItem)))
            {
                ExListViewItem item = (ExListViewItem)e.Data.GetData(typeof(ExListViewItem));
                // List nodes have no children, so only the target level counts: a target at Level
                // 7 is accepted and one at 8 is rejected. Items from another list, or items with
                // no node, are refused.
                if (item.ListView != m_list || item.TerminalTreeNode == null || target.Level > MAXHOP)
                {
                    return null;
                }
                return target;
            }
            return null;
        }

        /// <summary>
        /// 右ボタンを押した項目を選び、リストのメニューを付ける（閉じた時に外すのはメニュー画面）
        /// </summary>
        private void list_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            // A right-click on empty space leaves the list menu unassigned.
            ListViewItem item = m_list.GetItemAt(e.X, e.Y);
            if (item == null)
            {
                return;
            }
            // The item under the cursor is selected, so it is the selected item when the menu
            // opens.
            item.Selected = true;
            m_list.ContextMenuStrip = m_cmsList;
        }

        /// <summary>
        /// 未登録送信器のドラッグ開始
        /// </summary>
        private void list_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ExListViewItem item = e.Item as ExListViewItem;
            if (item == null)
            {
                return;
            }
            // The item itself is the drag data, read back by the type ExListViewItem in DropTarget
            // and tree_DragDrop.
            m_list.DoDragDrop(item, DragDropEffects.Move);
        }
        #endregion

        #region Private メソッド
        /// <summary>
        /// 未登録送信器リストの項目（文字は16進ID、Name は10進ID）
        /// </summary>
        private ExListViewItem CreateListItem(ExTreeNode node)
        {
            // The text is the ID in uppercase hex with at least 6 digits, and Name is the decimal
            // ID: for example, ID 255 gives "0000FF" and "255". Image index 2 is the transmitter
            // icon.
            ExListViewItem item = new ExListViewItem(node.Transmitter.ID.ToString("X6"), 2);
            item.Name = node.Transmitter.ID.ToString();
            item.ToolTipText = node.Transmitter.Name;
            item.TerminalTreeNode = node;
            return item;
        }

        /// <summary>
        /// 今のリストを元に戻す時のリストにする
        /// </summary>
        private void SaveListBase()
        {
            // Fresh lists are built, and clones are stored, so the live nodes later placed into
            // the tree are not the saved objects.
            m_baseListNodes = new List<ExTreeNode>();
            m_baseListColors = new List<Color>();
            foreach (ListViewItem item in m_list.Items)
            {
                ExListViewItem exitem = item as ExListViewItem;
                // Items without a node are skipped in both lists, which keeps the indices aligned.
                if (exitem == null || exitem.TerminalTreeNode == null)
                {
                    continue;
                }
                m_baseListNodes.Add((ExTreeNode)exitem.TerminalTreeNode.Clone());
                m_baseListColors.Add(exitem.BackColor);
            }
        }

        /// <summary>
        /// グループ番号の表示色
        /// </summary>
        private Color GroupColor(ExTreeNode node)
        {
            if (m_data == null)
            {
                // Without common data the node keeps its current color.
                return node.BackColor;
            }
            GroupData group = m_data.Group;
            // GroupNo 2 to 6 map to their own colors; 1 and any other value, including 0, fall
            // back to GroupColor1.
            switch (node.Transmitter.GroupNo)
            {
                case 2: return group.GroupColor2;
                case 3: return group.GroupColor3;
                case 4: return group.GroupColor4;
                case 5: return group.GroupColor5;
                case 6: return group.GroupColor6;
                default: return group.GroupColor1;
            }
        }

        /// <summary>
        /// ノードと配下（行きがけ順）
        /// </summary>
        private static void CollectNodes(ExTreeNode node, List<ExTreeNode> nodes)
        {
            // The node is added before its children (pre-order), so a parent always comes before
            // its descendants.
            nodes.Add(node);
            foreach (TreeNode nod in node.Nodes)
            {
                CollectNodes((ExTreeNode)nod, nodes);
            }
        }

        private static List<ExTreeNode> AllNodes(ExTreeNode node)
        {
            List<ExTreeNode> nodes = new List<ExTreeNode>();
            CollectNodes(node, nodes);
            return nodes;
        }

        /// <summary>
        /// 配下の深さ（子が無ければ0）
        /// </summary>
        private static int Height(TreeNode node)
        {
            // Example: a leaf gives 0, a node with only leaf children gives 1, and a node with a
            // grandchild gives 2.
            int height = 0;
            foreach (TreeNode nod in node.Nodes)
            {
                height = Math.Max(height, Height(nod) + 1);
            }
            return height;
        }
        #endregion
    }
}
