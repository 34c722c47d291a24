/*
 * Tests for RoutingTree, which edits a wireless route tree (PC, receiver, transmitters) shown
 * beside a list of unregistered transmitters. RouteScreen builds the same starting route for every
 * test and counts ChangeRooting events. The tests drive the route through IsChangeRooting,
 * deletion, list-to-node adds, undo, save and drag-and-drop. After each step they compare the
 * terminal order, the list contents and node parents. Each editing test calls IsChangeRooting
 * first, because that call sets p_ChangeCheck and raises the event.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AnalysisMD;
using Xunit;
using static AnalysisMD.Tests.TestSupport;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// 無線経路ツリーの決まり（保存・元に戻す・中継・削除・未登録送信器の追加が頼るもの）:
    /// 変更は p_ChangeCheck と ChangeRooting で知らせる、元に戻すと同じ送信器が同じ順に戻る、
    /// 削除した送信器は未登録リストに入り、リストからノードの下に戻せる
    /// </summary>
    public class RoutingTreeTests
    {
        /// <summary>
        /// メニュー画面と同じ形の経路: PC → 受信器 → 送信器 0x10(→0x11 中継先), 0x12、未登録 0x20
        /// </summary>
        private class RouteScreen
        {
            public ExTreeView Tree = new ExTreeView();
            public ListView List = new ListView();
            public RoutingTree Routing;
            public ExTreeNode PC;
            public ExTreeNode Receiver;
            public GlobalData Data = new GlobalData();
            /// <summary>
            /// Number of ChangeRooting events raised, so tests can check that refused operations
            /// raise none.
            /// </summary>
            public int Changes;

            public RouteScreen()
            {
                List.View = View.List;
                Routing = new RoutingTree(Tree, List, new ImageList());
                Routing.ChangeRooting += (s, e) => Changes++;

                // Image index marks the node kind: 0 for PC, 1 for receiver, 2 for transmitter.
                // Find relies on index 2.
                PC = Node(0, 0);
                PC.PC = Data.PC;
                Receiver = Node(1, 0);
                Receiver.Receiver.ID = 0x1234;
                PC.Nodes.Add(Receiver);
                ExTreeNode relay = Transmitter(0x10);
                // Terminal false makes 0x10 a relay, and 0x11 is placed under it as its relayed
                // transmitter.
                relay.Transmitter.Terminal = false;
                relay.Nodes.Add(Transmitter(0x11));
                Receiver.Nodes.Add(relay);
                Receiver.Nodes.Add(Transmitter(0x12));

                Routing.p_PCNode = PC;
                // The null entry is an empty slot. The constructor's assertion expects only 0x20
                // to appear in the list.
                Routing.p_NoTransmitterNode = new ExTreeNode[] { Transmitter(0x20), null };
                Routing.p_data = Data;
                // Called after the PC node, unregistered nodes and data are assigned. The test
                // then expects the PC node as the tree's first root.
                Routing.RootingTreeView();
            }

            /// <summary>
            /// 端末の並び（メニュー画面の MenuUpdate と同じく受信器の下を数える）
            /// </summary>
            public int[] TerminalIDs()
            {
                ExTreeNode pc = Routing.p_PCNode;
                // Reads p_PCNode on each call because undo replaces that node. Terminals are
                // counted under its first child, the receiver, in depth-first order.
                return Data.AllTerminal((ExTreeNode)pc.Nodes[0], 1).Select(n => n.Transmitter.ID).ToArray();
            }

            public string[] ListIDs()
            {
                return List.Items.Cast<ExListViewItem>().Select(i => i.TerminalTreeNode.Transmitter.ID.ToString("X")).ToArray();
            }

            public ExTreeNode Find(int id)
            {
                // Searches the current tree on every call instead of caching nodes, because undo
                // rebuilds them. Image index 2 limits the match to transmitters, since the PC and
                // receiver nodes also carry a Transmitter.ID of 0.
                return (ExTreeNode)Data.GetAllNodes(Routing.p_PCNode.Nodes).Cast<ExTreeNode>()
                    .FirstOrDefault(n => n.ImageIndex == 2 && n.Transmitter.ID == id);
            }
        }

        private static ExTreeNode Node(int image, int id)
        {
            ExTreeNode nod = new ExTreeNode();
            nod.ImageIndex = image;
            nod.SelectedImageIndex = image;
            nod.Text = "0123456789012345678901234567";
            nod.Transmitter.ID = id;
            return nod;
        }

        private static ExTreeNode Transmitter(int id)
        {
            ExTreeNode nod = Node(2, id);
            nod.Transmitter.Terminal = true;
            nod.Tag = id.ToString("X") + "\n";
            return nod;
        }

        [Fact]
        public void Change_MarksChangeCancelsLogAndRaisesChangeRooting()
        {
            RouteScreen scr = new RouteScreen();
            Assert.False(scr.Routing.p_ChangeCheck);
            Assert.Same(scr.PC, scr.Tree.Nodes[0]);
            Assert.Equal(new[] { "20" }, scr.ListIDs());   // 空き(null)は載らない

            // 中継器に設定: 変更の印だけで保存・元に戻すが有効になる
            Assert.True(scr.Routing.IsChangeRooting());
            Assert.True(scr.Routing.p_ChangeCheck);
            Assert.True(scr.Routing.p_isLogCancel);
            Assert.Equal(1, scr.Changes);

            // 保存後は変更なし
            scr.Routing.CompleteSetting();
            Assert.False(scr.Routing.p_ChangeCheck);

            // 受信器が無い（通信エラーで空になった）ツリーは変更できない
            scr.PC.Nodes.Clear();
            // The flag is reset by hand so the next assertion shows that the refused call does not
            // set it again.
            scr.Routing.p_isLogCancel = false;
            Assert.False(scr.Routing.IsChangeRooting());
            Assert.False(scr.Routing.p_ChangeCheck);
            Assert.False(scr.Routing.p_isLogCancel);
            // Still 1, so a refused change raised no event.
            Assert.Equal(1, scr.Changes);
        }

        [Fact]
        public void Undo_RestoresBaselineWithSameTerminalsInSameOrder()
        {
            RouteScreen scr = new RouteScreen();
            // Baseline order is taken before any edit so undo can be compared against it.
            int[] before = scr.TerminalIDs();
            Assert.Equal(new[] { 0x10, 0x11, 0x12 }, before);

            // 中継の切替、削除、未登録送信器の追加
            Assert.True(scr.Routing.IsChangeRooting());
            // The relay switch is made directly on the node rather than through RoutingTree, yet
            // undo still reverts it.
            scr.Find(0x12).Transmitter.Terminal = false;
            ExTreeNode relay = scr.Find(0x10);
            scr.Routing.DeleteTransmitterNode(relay);
            scr.Routing.AddNoRegList(scr.List, relay);
            ExListViewItem added = scr.List.Items.Cast<ExListViewItem>().First(i => i.Name == 0x20.ToString());
            // ListToNodeAdd does not take the item out of the list, so the test removes it
            // afterwards.
            scr.Routing.ListToNodeAdd(scr.Tree, added, scr.Find(0x12));
            added.Remove();
            // 0x10 left the tree together with its relayed 0x11, and 0x20 went under 0x12, so the
            // depth-first order is 0x12 then 0x20.
            Assert.Equal(new[] { 0x12, 0x20 }, scr.TerminalIDs());
            Assert.Equal(new[] { "10", "11" }, scr.ListIDs());

            // 元に戻す（メニュー画面は UndoSetting の後 CompleteSetting して p_PCNode を読む）
            PCData pc = scr.PC.PC;
            scr.Routing.UndoSetting();
            scr.Routing.CompleteSetting();
            // Read again after undo, because the restored tree has a new PC node.
            ExTreeNode restored = scr.Routing.p_PCNode;
            Assert.False(scr.Routing.p_ChangeCheck);
            Assert.Same(restored, scr.Tree.Nodes[0]);
            Assert.Equal(before, scr.TerminalIDs());
            Assert.Equal(new[] { "20" }, scr.ListIDs());
            Assert.True(scr.Find(0x12).Transmitter.Terminal);     // 中継の切替も戻る
            Assert.False(scr.Find(0x10).Transmitter.Terminal);
            Assert.Same(scr.Find(0x10), scr.Find(0x11).Parent);
            Assert.Same(pc, restored.PC);                         // PC の設定は今のまま
            Assert.Equal(0x1234, ((ExTreeNode)restored.Nodes[0]).Receiver.ID);

            // 戻した経路を変えても、もう一度元に戻せる
            Assert.True(scr.Routing.IsChangeRooting());
            ExTreeNode t12 = scr.Find(0x12);
            scr.Routing.DeleteTransmitterNode(t12);
            scr.Routing.AddNoRegList(scr.List, t12);
            scr.Routing.UndoSetting();
            Assert.Equal(before, scr.TerminalIDs());
            Assert.Equal(new[] { "20" }, scr.ListIDs());
        }

        [Fact]
        public void Delete_MovesTransmitterAndItsRelayedOnesToList_AndListToNodeAddPutsItBack()
        {
            RouteScreen scr = new RouteScreen();
            ExTreeNode relay = scr.Find(0x10);

            // 削除: 中継器ごとツリーから外れ、中継先もリストに1台ずつ入る
            Assert.True(scr.Routing.IsChangeRooting());
            scr.Routing.DeleteTransmitterNode(relay);
            scr.Routing.AddNoRegList(scr.List, relay);
            Assert.Equal(new[] { 0x12 }, scr.TerminalIDs());
            // The existing entry stays first, followed by the deleted relay and then its relayed
            // transmitter.
            Assert.Equal(new[] { "20", "10", "11" }, scr.ListIDs());
            // Each transmitter moved to the list is detached from its children, so the list holds
            // one flat node per transmitter.
            Assert.All(scr.List.Items.Cast<ExListViewItem>(), i => Assert.Empty(i.TerminalTreeNode.Nodes));

            // PC・受信器は消せない
            scr.Routing.DeleteTransmitterNode(scr.Receiver);
            // The receiver is still the PC's first child, and the call raised no error.
            Assert.Same(scr.Receiver, scr.PC.Nodes[0]);

            // 追加: 選んだ送信器の下（中継）に入る
            ExListViewItem item11 = scr.List.Items.Cast<ExListViewItem>().First(i => i.Name == 0x11.ToString());
            scr.Routing.ListToNodeAdd(scr.Tree, item11, scr.Find(0x12));
            item11.Remove();
            Assert.Same(scr.Find(0x12), scr.Find(0x11).Parent);
            // The added node becomes the tree's selection.
            Assert.Same(scr.Find(0x11), scr.Tree.SelectedNode);

            // 選択が PC の時は受信器の下に入る
            ExListViewItem item10 = scr.List.Items.Cast<ExListViewItem>().First(i => i.Name == 0x10.ToString());
            scr.Routing.ListToNodeAdd(scr.Tree, item10, scr.PC);
            item10.Remove();
            Assert.Same(scr.Receiver, scr.Find(0x10).Parent);
            // 0x10 goes to the end of the receiver's children, after 0x12 and the 0x11 under it.
            Assert.Equal(new[] { 0x12, 0x11, 0x10 }, scr.TerminalIDs());
            Assert.Equal(new[] { "20" }, scr.ListIDs());
        }

        [Fact]
        public void Drop_MovesTransmitterUnderRelayOrReceiver_AndRefusesItsOwnBranch()
        {
            RouteScreen scr = new RouteScreen();
            using (Form form = new Form())
            {
                // The form is shown with fixed item heights and expanded nodes, and pending
                // messages are processed, so nodes are laid out before drops are simulated on
                // them.
                form.ClientSize = new Size(600, 600);
                scr.Tree.Dock = DockStyle.Fill;
                scr.Tree.ItemHeight = 30;
                scr.Tree.AllowDrop = true;
                form.Controls.Add(scr.Tree);
                form.Controls.Add(scr.List);
                form.Show();
                scr.Tree.ExpandAll();
                Application.DoEvents();

                // 0x12 を 0x11 の下へ（中継）
                Assert.True(Drop(scr.Tree, scr.Find(0x12), scr.Find(0x11)));
                Assert.Same(scr.Find(0x11), scr.Find(0x12).Parent);
                Assert.True(scr.Routing.p_ChangeCheck);
                Assert.Equal(1, scr.Changes);

                // 中継器を自分の中継先の下へは移せない
                Assert.False(Drop(scr.Tree, scr.Find(0x10), scr.Find(0x12)));
                Assert.Same(scr.Receiver, scr.Find(0x10).Parent);
                Assert.Equal(1, scr.Changes);

                // 0x12 を受信器の下へ戻す
                Assert.True(Drop(scr.Tree, scr.Find(0x12), scr.Receiver));
                Assert.Same(scr.Receiver, scr.Find(0x12).Parent);

                // 未登録リストの送信器を中継器の下へ
                ExListViewItem item = (ExListViewItem)scr.List.Items[0];
                Assert.True(Drop(scr.Tree, item, scr.Find(0x10)));
                Assert.Same(scr.Find(0x10), scr.Find(0x20).Parent);
                // Dropping a list item moves its transmitter into the tree and empties the list.
                Assert.Empty(scr.List.Items);
                form.Close();
            }
        }
    }
}
