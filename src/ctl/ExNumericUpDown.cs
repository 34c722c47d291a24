/*
 * A NumericUpDown whose Text setter also parses the new text and pushes it into Value.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace AnalysisMD {
	/// <summary>
	/// 数値入力（上下ボタン付き）
	/// Text に数値を設定した時は、その値（最小値～最大値に収めた値）をすぐに Value にする
	/// </summary>
	public class ExNumericUpDown : NumericUpDown {

		public override string Text {
			get { return base.Text; }
			set {
				base.Text = value;
				decimal num;
				if (value != null && decimal.TryParse(value.Trim(), NumberStyles.Number, CultureInfo.CurrentCulture, out num)) {
					// Value throws outside Minimum and Maximum, hence the clamp: with a range of 0
					// to 100, "150" sets 100, while unparsable text changes only Text.
					this.Value = Math.Min(this.Maximum, Math.Max(this.Minimum, num));
				}
			}
		}
	}
}
