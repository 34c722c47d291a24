/*
 * A ListViewItem that carries the transmitter tree node it stands for through TerminalTreeNode;
 * the constructors only pass through to the base item.
 */
using System.Windows.Forms;

namespace AnalysisMD {
	/// <summary>
	/// 無線経路リストの項目（対応する送信器のツリーノードを持つ）
	/// </summary>
	public class ExListViewItem : ListViewItem {

		private ExTreeNode mTerminalTreeNode;

		public ExListViewItem() : base() {
		}

		public ExListViewItem(string text) : base(text) {
		}

		public ExListViewItem(string text, int imageIndex) : base(text, imageIndex) {
		}

		/// <summary>
		/// 対応する送信器のノード
		/// </summary>
		public ExTreeNode TerminalTreeNode {
			get { return mTerminalTreeNode; }
			set { mTerminalTreeNode = value; }
		}
	}
}
