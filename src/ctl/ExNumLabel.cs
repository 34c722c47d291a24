/*
 * A Label whose numeric text FormatPrepares rewrites in place to a fixed number of decimals.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace AnalysisMD.ctl {
	/// <summary>
	/// 数値表示ラベル（小数点以下 pDecimalLength 桁、桁区切りなしで表示する）
	/// </summary>
	public class ExNumLabel : Label {

		#region ( member変数 )
		private bool mDecimal = false;
		private int mDecimalLength = 0;
		#endregion

		#region ( Property )
		[Description("小数を表示するか"), Category("オリジナル"), DefaultValue(false)]
		public bool pDecimal {
			get { return mDecimal; }
			set { mDecimal = value; }
		}

		[Description("小数点以下の桁数"), Category("オリジナル"), DefaultValue(0)]
		public int pDecimalLength {
			get { return mDecimalLength; }
			set { mDecimalLength = Math.Max(0, value); }
		}
		#endregion

		/// <summary>
		/// 表示を小数点以下 pDecimalLength 桁に整える（数値でない時はそのまま）
		/// </summary>
		public void FormatPrepares() {
			decimal value;
			// Float style accepts a sign, a decimal point and an exponent but not thousands
			// separators; text that fails to parse is left unchanged.
			if (!decimal.TryParse(this.Text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out value)) {
				return;
			}
			// The F format rounds to pDecimalLength places with no group separators: for example,
			// "3.14159" with 2 gives "3.14", and with 0 gives "3".
			this.Text = value.ToString("F" + mDecimalLength.ToString());
		}
	}
}
