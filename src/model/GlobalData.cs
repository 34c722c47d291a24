/*
 * Holds the state the application shares across forms: database choice, PC, group, security and
 * user data, and arrays of receiver and transmitter tree nodes. The tree helpers walk a WinForms
 * TreeView laid out as a PC root, receivers under it, and transmitters nested to any depth below
 * each receiver. AllTerminal and GetPcRootNode both traverse through CollectTerminals, so the i-th
 * terminal and the i-th route describe the same node. GroupColor writes the group number onto each
 * transmitter as it picks its colour. Clone copies the model objects but shares tree nodes, and
 * Dispose swaps in empty objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace AnalysisMD
{
    /// <summary>
    /// アプリケーション全体で共有するデータ
    /// </summary>
    public class GlobalData : IDisposable
    {
        #region "メンバー変数"
        private string m_instance = string.Empty;
        private PCData m_pc = new PCData();
        private GroupData m_group = new GroupData();
        private Security m_security = new Security();
        private UserData m_user = new UserData();
        private ExTreeNode[] m_terminals = new ExTreeNode[0];
        private ExTreeNode[] m_receivers = new ExTreeNode[0];
        private int m_receiverIndex;
        private int m_useDB = 0;
        private bool m_isTestMode;
        private bool m_isCancelLogin;
        #endregion

        #region "プロパティ"
        /// <summary>
        /// SQL Server のインスタンス名 ("ホスト\MD8DATA")
        /// </summary>
        public string Instance { get { return m_instance; } set { m_instance = value; } }
        public PCData PC { get { return m_pc; } set { m_pc = value; } }
        public GroupData Group { get { return m_group; } set { m_group = value; } }
        public Security Security { get { return m_security; } set { m_security = value; } }
        public UserData User { get { return m_user; } set { m_user = value; } }
        /// <summary>
        /// 送信器ノード (添字 i が端末番号 i+1)
        /// </summary>
        public ExTreeNode[] Terminals { get { return m_terminals; } set { m_terminals = value; } }
        /// <summary>
        /// 受信器ノード
        /// </summary>
        public ExTreeNode[] Receivers { get { return m_receivers; } set { m_receivers = value; } }
        public int ReceiverIndex { get { return m_receiverIndex; } set { m_receiverIndex = value; } }
        /// <summary>
        /// 使用するデータベース (0:SQL Server, 1:Access)
        /// </summary>
        public int UseDB { get { return m_useDB; } set { m_useDB = value; } }
        /// <summary>
        /// テストモード (機器なし)
        /// </summary>
        public bool IsTestMode { get { return m_isTestMode; } set { m_isTestMode = value; } }
        public bool IsCancelLogin { get { return m_isCancelLogin; } set { m_isCancelLogin = value; } }
        #endregion

        #region "ツリーの探索"
        /// <summary>
        /// 受信器ノード一覧 (PCノードの子)
        /// </summary>
        /// <param name="pcNodes">PCノードの子のコレクション</param>
        public ExTreeNode[] AllReceiver(TreeNodeCollection pcNodes)
        {
            // Keeps only ExTreeNode children and skips plain TreeNode ones, so an empty or mixed
            // collection yields a possibly empty array rather than an error.
            List<ExTreeNode> list = new List<ExTreeNode>();
            foreach (TreeNode nod in pcNodes)
            {
                ExTreeNode ex = nod as ExTreeNode;
                if (ex != null)
                {
                    list.Add(ex);
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// 受信器の下の全送信器 (深さ優先・行きがけ順) を返し、端末番号を振る
        /// </summary>
        /// <param name="receiverNode">受信器ノード</param>
        /// <param name="firstNo">最初の端末番号</param>
        public ExTreeNode[] AllTerminal(ExTreeNode receiverNode, int firstNo)
        {
            List<ExTreeNode> list = new List<ExTreeNode>();
            if (receiverNode != null)
            {
                CollectTerminals(receiverNode.Nodes, list);
            }
            for (int i = 0; i < list.Count; i++)
            {
                // Numbers follow preorder. With firstNo 1 and a receiver holding A (with child B)
                // then C, A gets 1, B gets 2 and C gets 3. Each node must carry a non-null
                // Transmitter, and the numbers are written onto the shared node objects
                // themselves.
                list[i].Transmitter.TerminalNo = firstNo + i;
            }
            return list.ToArray();
        }

        /// <summary>
        /// 受信器の下の全送信器の経路 (AllTerminal と同じ順)
        /// 経路は受信器の子からその送信器まで、親→子の順
        /// </summary>
        /// <param name="receiverNode">受信器ノード</param>
        public List<ExTreeNode[]> GetPcRootNode(ExTreeNode receiverNode)
        {
            List<ExTreeNode[]> routes = new List<ExTreeNode[]>();
            if (receiverNode == null)
            {
                return routes;
            }
            List<ExTreeNode> terminals = new List<ExTreeNode>();
            // Uses the same traversal as AllTerminal, so routes[i] belongs to the i-th node that
            // AllTerminal returns for this receiver.
            CollectTerminals(receiverNode.Nodes, terminals);
            foreach (ExTreeNode nod in terminals)
            {
                List<ExTreeNode> route = new List<ExTreeNode>();
                TreeNode cur = nod;
                // Climbing from the transmitter and inserting at the front gives parent-to-child
                // order. For R > A > B, B's route grows to [B], then to [A, B], and stops at R,
                // which is left out.
                while (cur != null && cur != receiverNode)
                {
                    route.Insert(0, (ExTreeNode)cur);
                    cur = cur.Parent;
                }
                routes.Add(route.ToArray());
            }
            return routes;
        }

        /// <summary>
        /// 1台の送信器の経路 (要素1つのリスト)
        /// </summary>
        /// <param name="terminal">送信器ノード</param>
        public List<ExTreeNode[]> GetTerminalRootNode(ExTreeNode terminal)
        {
            List<ExTreeNode[]> routes = new List<ExTreeNode[]>();
            // Wraps the single route in a list so callers get the same shape as GetPcRootNode.
            routes.Add(RouteOf(terminal).ToArray());
            return routes;
        }

        /// <summary>
        /// 1台の送信器の経路 (受信器の子から親→子の順)
        /// </summary>
        /// <param name="node">送信器ノード</param>
        public ArrayList GetRootNode(ExTreeNode node)
        {
            return new ArrayList(RouteOf(node));
        }

        /// <summary>
        /// コレクション以下の全ノード (行きがけ順)
        /// </summary>
        public ArrayList GetAllNodes(TreeNodeCollection nodes)
        {
            // Unlike CollectTerminals, this adds nodes without casting, so plain TreeNode items
            // are included too.
            ArrayList list = new ArrayList();
            AddAllNodes(nodes, list);
            return list;
        }

        /// <summary>
        /// 送信器のグループ番号を設定し、グループの表示色を返す
        /// </summary>
        public Color GroupColor(ExTreeNode node)
        {
            // グループIDは10進のID文字列がキー、無ければグループ1
            object grpno = m_group.GroupID[node.Transmitter.ID.ToString()];
            // A missing key makes the Hashtable return null, so the transmitter falls into group
            // 1. A stored value must be numeric text, otherwise Convert.ToInt32 throws
            // FormatException.
            if (grpno != null)
            {
                node.Transmitter.GroupNo = Convert.ToInt32(grpno.ToString());
            }
            else
            {
                node.Transmitter.GroupNo = 1;
            }

            // Numbers outside 2 to 6 get the group 1 colour but keep their stored GroupNo. For
            // example, a stored 9 leaves GroupNo at 9 and returns GroupColor1.
            switch (node.Transmitter.GroupNo)
            {
                case 2: return m_group.GroupColor2;
                case 3: return m_group.GroupColor3;
                case 4: return m_group.GroupColor4;
                case 5: return m_group.GroupColor5;
                case 6: return m_group.GroupColor6;
                default: return m_group.GroupColor1;
            }
        }

        private void CollectTerminals(TreeNodeCollection nodes, List<ExTreeNode> list)
        {
            foreach (TreeNode nod in nodes)
            {
                // The cast throws InvalidCastException if any descendant is a plain TreeNode.
                // Recursion depth equals the depth of the tree.
                list.Add((ExTreeNode)nod);
                CollectTerminals(nod.Nodes, list);
            }
        }

        private void AddAllNodes(TreeNodeCollection nodes, ArrayList list)
        {
            foreach (TreeNode nod in nodes)
            {
                list.Add(nod);
                AddAllNodes(nod.Nodes, list);
            }
        }

        /// <summary>
        /// 経路 (PCと受信器を除いた祖先と自分、親→子の順)
        /// </summary>
        private List<ExTreeNode> RouteOf(ExTreeNode node)
        {
            List<TreeNode> chain = new List<TreeNode>();
            for (TreeNode cur = node; cur != null; cur = cur.Parent)
            {
                chain.Insert(0, cur);
            }
            // chain[0] = PC, chain[1] = 受信器
            List<ExTreeNode> route = new List<ExTreeNode>();
            // Starting at index 2 drops the root and the next level. For PC > R > A > B the route
            // is [A, B]; for the PC or a receiver itself it is empty, and a null node also gives
            // an empty route.
            for (int i = 2; i < chain.Count; i++)
            {
                route.Add((ExTreeNode)chain[i]);
            }
            return route;
        }
        #endregion

        /// <summary>
        /// 複製 (PC・グループ・セキュリティ・ユーザーは独立したコピー、ノード配列は配列だけコピー)
        /// </summary>
        public GlobalData Clone()
        {
            // MemberwiseClone already copies the strings, index and flags. The model objects are
            // then replaced with their own clones, while the node arrays become new arrays holding
            // the same ExTreeNode objects.
            GlobalData gd = (GlobalData)this.MemberwiseClone();
            if (m_pc != null) { gd.m_pc = m_pc.Clone(); }
            if (m_group != null) { gd.m_group = m_group.Clone(); }
            if (m_security != null) { gd.m_security = m_security.Clone(); }
            if (m_user != null) { gd.m_user = m_user.Clone(); }
            if (m_terminals != null) { gd.m_terminals = (ExTreeNode[])m_terminals.Clone(); }
            if (m_receivers != null) { gd.m_receivers = (ExTreeNode[])m_receivers.Clone(); }
            return gd;
        }

        /// <summary>
        /// 共有データの参照を空のものに置き換える
        /// (インスタンス名・使用DB・テストモード・送信器一覧はそのまま。この後も使える)
        /// </summary>
        public void Dispose()
        {
            // ReceiverIndex and IsCancelLogin are also left as they were. Anything that kept a
            // reference to the old PCData, UserData, Security or GroupData still sees that old
            // object. The new GroupData reloads its colours from application settings and starts
            // with an empty ID map.
            m_pc = new PCData();
            m_user = new UserData();
            m_security = new Security();
            m_group = new GroupData();
            m_receivers = new ExTreeNode[0];
        }
    }
}
