/*
 * A TextBox that lets through only typed digits, plus one current-culture decimal separator and a
 * leading minus when those are enabled, and reformats its text on Leave. FormatMaxMin clamps the
 * parsed value to pMinNum..pMaxNum and prints it with pDecimalLength decimals, while
 * FormatPrepares only reformats. Blank text stays blank through both, but dValue reads blank or
 * unparsable text as 0.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace AnalysisMD {
	/// <summary>
	/// 数値入力テキストボックス
	/// 数字（pDecimal で小数点、pMinus でマイナス）だけを受け付け、
	/// FormatPrepares で小数点以下 pDecimalLength 桁に整え、FormatMaxMin で pMinNum～pMaxNum に収める。
	/// 空欄は空欄のまま（警報値が無効であることを表す）
	/// </summary>
	public class NumTextBox : TextBox {

		#region ( member変数 )
		private bool mDecimal = false;
		private int mDecimalLength = 0;
		private double mMaxNum = 9999999;
		private double mMinNum = -9999999;
		private bool mMinus = false;
		#endregion

		#region ( Property )
		[Description("小数点の入力を許可するか"), Category("オリジナル"), DefaultValue(false)]
		public bool pDecimal {
			get { return mDecimal; }
			set { mDecimal = value; }
		}

		[Description("小数点以下の桁数"), Category("オリジナル"), DefaultValue(0)]
		public int pDecimalLength {
			get { return mDecimalLength; }
			// Negative lengths are stored as 0, so the "F" format string always gets a valid digit
			// count.
			set { mDecimalLength = Math.Max(0, value); }
		}

		[Description("最大値"), Category("オリジナル"), DefaultValue(9999999.0)]
		public double pMaxNum {
			get { return mMaxNum; }
			set { mMaxNum = value; }
		}

		[Description("最小値"), Category("オリジナル"), DefaultValue(-9999999.0)]
		public double pMinNum {
			get { return mMinNum; }
			set { mMinNum = value; }
		}

		[Description("マイナスの入力を許可するか"), Category("オリジナル"), DefaultValue(false)]
		public bool pMinus {
			get { return mMinus; }
			set { mMinus = value; }
		}

		/// <summary>
		/// 入力値（空欄・数値でない時は 0）
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public double dValue {
			get {
				decimal value;
				// NumberStyles.Float with the current culture also accepts surrounding spaces, a
				// leading sign and exponent forms such as 1e3, which pasted text can contain.
				if (TryParse(this.Text, out value)) {
					return (double)value;
				}
				return 0.0;
			}
		}
		#endregion

		#region ( 書式 )
		/// <summary>
		/// 小数点以下 pDecimalLength 桁の表示に整える（空欄はそのまま、数値でない時は 0）
		/// </summary>
		public void FormatPrepares() {
			if (this.Text.Trim() == string.Empty) {
				this.Text = string.Empty;
				return;
			}
			decimal value;
			if (!TryParse(this.Text, out value)) {
				value = 0M;
			}
			// Example: with pDecimalLength 2, "3.14159" becomes "3.14", and text that does not
			// parse becomes "0.00".
			this.Text = Format(value);
		}

		/// <summary>
		/// pMinNum～pMaxNum に収めてから書式を整える（空欄はそのまま）
		/// </summary>
		public void FormatMaxMin() {
			if (this.Text.Trim() == string.Empty) {
				this.Text = string.Empty;
				return;
			}
			decimal value;
			if (!TryParse(this.Text, out value)) {
				value = 0M;
			}
			// The bounds are compared as double and the maximum is tested first, so if pMinNum
			// exceeds pMaxNum the maximum wins. Example: pMaxNum 100, pDecimalLength 1, text "250"
			// becomes "100.0".
			double d = (double)value;
			if (d > mMaxNum) {
				value = ToDecimal(mMaxNum);
			} else if (d < mMinNum) {
				value = ToDecimal(mMinNum);
			}
			this.Text = Format(value);
		}

		private string Format(decimal value) {
			return value.ToString("F" + mDecimalLength.ToString());
		}

		private static decimal ToDecimal(double value) {
			// A direct cast throws OverflowException for doubles outside decimal's range, so very
			// large bounds are saturated to decimal.MaxValue or MinValue instead.
			if (value >= (double)decimal.MaxValue) {
				return decimal.MaxValue;
			}
			if (value <= (double)decimal.MinValue) {
				return decimal.MinValue;
			}
			return (decimal)value;
		}

		private static bool TryParse(string text, out decimal value) {
			return decimal.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out value);
		}
		#endregion

		#region ( Event )
		//キーが押された時のイベント（数字・小数点・マイナス以外を弾く）
		protected override void OnKeyPress(KeyPressEventArgs e) {
			// Base handlers run first and may already have rejected the key; control characters
			// such as Backspace pass untouched.
			base.OnKeyPress(e);
			if (e.Handled || char.IsControl(e.KeyChar)) {
				return;
			}
			if (e.KeyChar >= '0' && e.KeyChar <= '9') {
				return;
			}
			//選択範囲は置き換わるので除いて判定する
			string rest = this.Text.Remove(this.SelectionStart, this.SelectionLength);
			string point = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			// The check uses the text with the selection removed, because typing replaces the
			// selection; selecting all of "1.5" and typing the separator is therefore allowed.
			if (mDecimal && e.KeyChar.ToString() == point && !rest.Contains(point)) {
				return;
			}
			// A minus is accepted only at position 0 and only when the rest has none, so with "-5"
			// and the caret at 0 a second minus is refused.
			if (mMinus && e.KeyChar == '-' && this.SelectionStart == 0 && !rest.Contains("-")) {
				return;
			}
			e.Handled = true;
		}

		//フォーカスが離れる時は範囲に収めてから Leave を通知する
		protected override void OnLeave(EventArgs e) {
			// Clamping runs before the base call, so Leave handlers already see the formatted
			// value.
			FormatMaxMin();
			base.OnLeave(e);
		}
		#endregion
	}
}

namespace AnalysisMD.ctl {
	/// <summary>
	/// 数値入力テキストボックス（ctl 名前空間）
	/// </summary>
	public class NumTextBox : AnalysisMD.NumTextBox {
	}
}
