/*
 * Paints tree nodes itself when DrawMode is OwnerDrawAll and uses the stock drawing in any other
 * mode. OnDrawNode clears the whole row, draws dotted connectors through DrawLines, then the
 * node's image, then one or two text lines from NodeText inside a padded box that turns to
 * highlight colors when the node is selected. For ExTreeNode items the text depends on ImageIndex.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AnalysisMD {
	/// <summary>
	/// 無線経路ツリー（DrawMode が OwnerDrawAll の時、ノードを自分で描く）
	/// PC・受信器・送信器のアイコン（ImageIndex）、名称・ID、送信器の中継器設定・電波強度・電池を表示する
	/// </summary>
	public class ExTreeView : TreeView {

		#region ( Init )
		public ExTreeView() {
		}

		public ExTreeView(IContainer container) : this() {
			container.Add(this);
		}
		#endregion

		#region ( 描画 )
		/// <summary>
		/// After its own painting the method still calls the base, so DrawNode handlers can draw on
		/// top; DrawDefault stays false on that path.
		/// </summary>
		protected override void OnDrawNode(DrawTreeNodeEventArgs e) {
			// ノードが見えていない時は描かない
			if (e.Bounds.Width <= 0 || e.Bounds.Height <= 0) {
				return;
			}
			if (this.DrawMode != TreeViewDrawMode.OwnerDrawAll) {
				e.DrawDefault = true;
				base.OnDrawNode(e);
				return;
			}

			Graphics g = e.Graphics;
			// The fill runs from x = 0 to the wider of the client width and the node's right edge,
			// so the full row is cleared.
			Rectangle row = new Rectangle(0, e.Bounds.Top, Math.Max(this.ClientSize.Width, e.Bounds.Right), e.Bounds.Height);
			using (SolidBrush back = new SolidBrush(this.BackColor)) {
				g.FillRectangle(back, row);
			}

			int indent = this.Indent;
			// Example: Level 2 with Indent 19 gives left = 38 + 9 = 47, the x of this node's
			// vertical connector; the icon then starts at 47 + 9 = 56, where the horizontal stub
			// ends.
			int left = e.Node.Level * indent + indent / 2;
			int middle = row.Top + row.Height / 2;

			// 罫線
			if (this.ShowLines) {
				using (Pen pen = new Pen(Color.DimGray)) {
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					DrawLines(g, pen, e.Node, row, indent, middle);
				}
			}

			// アイコン
			int x = left + indent / 2;
			ImageList images = this.ImageList;
			int index = e.Node.ImageIndex;
			if ((e.State & TreeNodeStates.Selected) != 0 && e.Node.SelectedImageIndex >= 0) {
				index = e.Node.SelectedImageIndex;
			}
			// With no ImageList or an out-of-range index no icon is drawn and the text begins at
			// the stub end; an icon shifts the text right by its width plus 4 px.
			if (images != null && index >= 0 && index < images.Images.Count) {
				Image img = images.Images[index];
				g.DrawImage(img, x, middle - img.Height / 2, img.Width, img.Height);
				x += img.Width + 4;
			}

			// 文字
			string[] lines = NodeText(e.Node);
			Font font = (e.Node.NodeFont != null) ? e.Node.NodeFont : this.Font;
			int width = 0;
			int height = 0;
			foreach (string line in lines) {
				Size size = TextRenderer.MeasureText(g, line, font);
				width = Math.Max(width, size.Width);
				height += size.Height;
			}
			// Width is the widest line and height is the sum of the lines; the box adds 3 px on
			// each side and 2 px above and below, centred on the row middle.
			Rectangle textrect = new Rectangle(x, middle - height / 2 - 2, width + 6, height + 4);

			bool selected = (e.State & TreeNodeStates.Selected) != 0;
			Color fore = (e.Node.ForeColor != Color.Empty) ? e.Node.ForeColor : this.ForeColor;
			Color fill = e.Node.BackColor;
			// Selection overrides the node's colors; an unselected node with an empty BackColor
			// gets no box fill.
			if (selected) {
				fill = SystemColors.Highlight;
				fore = SystemColors.HighlightText;
			}
			if (fill != Color.Empty) {
				using (SolidBrush brush = new SolidBrush(fill)) {
					g.FillRectangle(brush, textrect);
				}
			}
			int y = textrect.Top + 2;
			foreach (string line in lines) {
				TextRenderer.DrawText(g, line, font, new Point(textrect.Left + 3, y), fore);
				y += TextRenderer.MeasureText(g, line, font).Height;
			}
			if ((e.State & TreeNodeStates.Focused) != 0) {
				ControlPaint.DrawFocusRectangle(g, textrect);
			}

			// 呼出し元の描画があれば上に重ねる
			base.OnDrawNode(e);
		}

		/// <summary>
		/// 罫線（親へ繋がる線と、下に兄弟がある祖先の縦線）
		/// </summary>
		private static void DrawLines(Graphics g, Pen pen, TreeNode node, Rectangle row, int indent, int middle) {
			int level = node.Level;
			int x = level * indent + indent / 2;
			// A root with no siblings gets no connector; any other node gets a stub from its
			// column to the icon start.
			if (node.Parent != null || node.PrevNode != null || node.NextNode != null) {
				g.DrawLine(pen, x, middle, x + indent / 2, middle);
				// The vertical part starts mid-row only for the first root and reaches the row
				// bottom only when a next sibling follows; otherwise it stops mid-row as an elbow.
				int top = (node.Parent == null && node.PrevNode == null) ? middle : row.Top;
				int bottom = (node.NextNode != null) ? row.Bottom : middle;
				g.DrawLine(pen, x, top, x, bottom);
			}
			TreeNode parent = node.Parent;
			// Each ancestor with a later sibling gets a full-height line in this row, so its
			// branch continues past this node.
			while (parent != null) {
				if (parent.NextNode != null) {
					int px = parent.Level * indent + indent / 2;
					g.DrawLine(pen, px, row.Top, px, row.Bottom);
				}
				parent = parent.Parent;
			}
		}

		/// <summary>
		/// ノードに表示する文字（ImageIndex 0:PC 1:受信器 2:送信器）
		/// </summary>
		private static string[] NodeText(TreeNode node) {
			ExTreeNode exnode = node as ExTreeNode;
			if (exnode == null) {
				return new string[] { node.Text };
			}
			switch (node.ImageIndex) {
				case 0:
					return new string[] { "パソコン" };
				case 1:
					if (exnode.Receiver == null) {
						return new string[] { "受信器" };
					}
					// IDs print as six uppercase hex digits, so 0x1A2B shows as 001A2B.
					return new string[] { "受信器 ID:" + exnode.Receiver.ID.ToString("X6") + "  " + exnode.Receiver.Name };
				case 2:
					if (exnode.Transmitter == null) {
						return new string[] { node.Text };
					}
					string line1 = "ID:" + exnode.Transmitter.ID.ToString("X6") + "  " + exnode.Transmitter.Name;
					if (!exnode.Transmitter.Terminal) {
						line1 += "  [中継器]";
					}
					string line2 = string.Empty;
					if (exnode.Info != null) {
						line2 = "電波:" + LevelText(exnode.Info.Denpa);
						line2 += "  電池:" + (exnode.Info.IsACConn ? "AC" : LevelText(exnode.Info.Battery));
					}
					return new string[] { line1, line2 };
				default:
					return new string[] { node.Text };
			}
		}

		private static string LevelText(int level) {
			return (level < 0) ? "--" : level.ToString();
		}
		#endregion
	}
}
