/*
 * A TextBox that limits input by Shift_JIS byte count and can block spaces and uppercase letters.
 * Typed characters are checked in OnKeyPress. Every paste route (Ctrl+V, Shift+Insert, and
 * WM_PASTE from menus) is diverted to PasteText, which filters the clipboard text and trims it to
 * fit before inserting it.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;

namespace AnalysisMD {
	/// <summary>
	/// 入力バイト数（Shift_JIS）の上限・貼り付け可否・空白可否・大文字変換を持つテキストボックス
	/// </summary>
	public class ExTextBox : TextBox {

		#region ( 定数 )
		private const int WM_PASTE = 0x0302;
		#endregion

		#region ( member変数 )
		private int mMaxByteLength = 65535;
		private bool mIsPaste = false;
		private bool mIsSpace = true;
		private bool mIsUpper = false;
		#endregion

		#region ( Property )
		[Description("エディット コントロールに入力できる最大文字バイト数を指定します。"), Category("オリジナル"), DefaultValue(65535)]
		public int pMaxByteLength {
			get { return mMaxByteLength; }
			set { mMaxByteLength = value; }
		}

		[Description("貼り付けを許可するか"), Category("オリジナル"), DefaultValue(false)]
		public bool pIsPaste {
			get { return mIsPaste; }
			set { mIsPaste = value; }
		}

		[Description("空白の入力を許可するか"), Category("オリジナル"), DefaultValue(true)]
		public bool pIsSpace {
			get { return mIsSpace; }
			set { mIsSpace = value; }
		}

		[Description("入力した英字を大文字にするか"), Category("オリジナル"), DefaultValue(false)]
		public bool pIsUpper {
			get { return mIsUpper; }
			set { mIsUpper = value; }
		}
		#endregion

		#region ( Event )
		//キーが押された時のイベント
		protected override void OnKeyPress(KeyPressEventArgs e) {
			base.OnKeyPress(e);
			// Input already handled, and control characters such as Backspace, skip every check.
			if (e.Handled || char.IsControl(e.KeyChar)) {
				//コントロール文字は、そのまま入力
				return;
			}

			//空白を弾く
			if (!mIsSpace && (e.KeyChar == ' ' || e.KeyChar == '　')) {
				// Both the half-width space and the full-width space are blocked.
				e.Handled = true;
				return;
			}

			//大文字に変換
			if (mIsUpper) {
				e.KeyChar = char.ToUpper(e.KeyChar);
			}

			//入力後のバイト数が上限を超える場合は入力しない
			Encoding encode = Encoding.GetEncoding("Shift_JIS");
			// The selection's bytes are subtracted because typing replaces it. Example: with a
			// limit of 10 and 8 ASCII bytes present, a full-width character (2 bytes) brings the
			// total to 10 and is accepted; another would make 12 and is dropped.
			int iNowByteLength = encode.GetByteCount(this.Text);
			int iInputByteLength = encode.GetByteCount(e.KeyChar.ToString());
			int iSelectedByteLength = encode.GetByteCount(this.SelectedText);
			if ((iNowByteLength + iInputByteLength) - iSelectedByteLength > mMaxByteLength) {
				e.Handled = true;
			}
		}

		//Ctrl+V / Shift+Insert
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData) {
			if (keyData == (Keys.Control | Keys.V) || keyData == (Keys.Shift | Keys.Insert)) {
				PasteText();
				// Returning true consumes the key, so the default paste never runs, even when
				// pasting is disallowed.
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		//メニュー等からの貼り付け
		protected override void WndProc(ref System.Windows.Forms.Message m) {
			if (m.Msg == WM_PASTE) {
				PasteText();
				// The message is not passed to the base, so the default paste cannot insert
				// unchecked text.
				return;
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// 貼り付け（許可されている時だけ、上限バイト数までを貼り付ける）
		/// </summary>
		private void PasteText() {
			if (!mIsPaste || this.ReadOnly) {
				return;
			}
			string cText = Clipboard.GetText();
			if (string.IsNullOrEmpty(cText)) {
				return;
			}
			if (this.Multiline == false) {
				//1行のテキストボックスは最初の行だけ
				int iEnd = cText.IndexOfAny(new char[] { '\r', '\n' });
				if (iEnd >= 0) {
					cText = cText.Substring(0, iEnd);
				}
			}
			if (!mIsSpace) {
				cText = cText.Replace(" ", string.Empty).Replace("　", string.Empty);
			}
			if (mIsUpper) {
				cText = cText.ToUpper();
			}

			Encoding encode = Encoding.GetEncoding("Shift_JIS");
			int iNowByteLength = encode.GetByteCount(this.Text);
			int iSelectedByteLength = encode.GetByteCount(this.SelectedText);

			//貼付け可能なバイト数を算出する
			int iPasteAvailableByteLength = mMaxByteLength - (iNowByteLength - iSelectedByteLength);
			// When the text outside the selection already fills the limit, nothing is pasted.
			if (iPasteAvailableByteLength <= 0) {
				return;
			}
			//貼付け可能なバイト数に収まるまで後ろから削る
			string pasteText = cText.Substring(0, Math.Min(cText.Length, iPasteAvailableByteLength));
			while (encode.GetByteCount(pasteText) > iPasteAvailableByteLength) {
				pasteText = pasteText.Substring(0, pasteText.Length - 1);
			}
			//MaxLength（文字数）も超えないようにする
			int iAvailableLength = this.MaxLength - (this.TextLength - this.SelectionLength);
			if (pasteText.Length > iAvailableLength) {
				pasteText = pasteText.Substring(0, Math.Max(0, iAvailableLength));
			}
			// Assigning SelectedText replaces the selection, or inserts at the caret when nothing
			// is selected.
			this.SelectedText = pasteText;
		}
		#endregion
	}
}

namespace AnalysisMD.ctl {
	/// <summary>
	/// 拡張テキストボックス（ctl 名前空間）
	/// </summary>
	public class ExTextBox : AnalysisMD.ExTextBox {
	}
}
