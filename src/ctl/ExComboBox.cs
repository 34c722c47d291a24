/*
 * A combo box that adds a digits-only input mode, turns Enter into a Tab key press, and caps typed
 * or pasted text at a Shift_JIS byte count. It also compares Text with pCheckValue and shows the
 * changing colors while they differ, raising pValueUpdateReq each time a check finds a difference.
 * The default colors it falls back to are kept in the design-time setters of BackColor and
 * ForeColor or in pDefaultBackColor and pDefaultForeColor.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;

namespace AnalysisMD.ctl {
	public partial class ExComboBox : ComboBox {

		//イベントハンドラ
		public event pValueUpdateReqEventHandler pValueUpdateReq;
		public delegate void pValueUpdateReqEventHandler(System.Object sender, System.EventArgs e);

		//オリジナルの変数
		private bool mNumMode = false;
		/// <summary>
		/// Restored whenever a check finds no difference or there is no check value. They are
		/// filled at design time through the BackColor/ForeColor setters, or directly through the
		/// pDefault properties.
		/// </summary>
		private Color mDefaultBackColor;
		private Color mDefaultForeColor;
        private Color mCangingBackColor = Color.Yellow;
        private Color mCangingForeColor = Color.Black;

        /// <summary>
        /// Null means no comparison is made; any other value is compared as a string with Text.
        /// </summary>
        private Object mCheckValue;
        private bool mAutoNextFocus = true;
        private int mMaxByteLength = 65535;

        #region ( Init )
        public ExComboBox() {

            //この呼び出しは、Windows フォーム デザイナで必要です。
            InitializeComponent();

            // Matches the field's starting value; the setter only assigns when the value differs.
            pMaxByteLength = 65535;
        }

		#endregion
		#region ( Property )

		/// <summary>
		/// Declared with new, so the design-time capture runs only when the property is set through
		/// an ExComboBox reference, not through a Control or ComboBox reference.
		/// </summary>
		public new Color BackColor {
			get { return base.BackColor; }
			set {
				base.BackColor = value;
				//デザイナなら、デフォルトを退避
				if (DesignMode) {
					mDefaultBackColor = base.BackColor;
				}
			}
		}

		public new Color ForeColor {
			get { return base.ForeColor; }
			set {
				base.ForeColor = value;
				//デザイナなら、デフォルトを退避
				if (DesignMode) {
					mDefaultForeColor = base.ForeColor;
				}
			}
		}

		[Description("数値入力モード"), Category("オリジナル"), DefaultValue(false)]
		public bool pNumMode {
			get { return mNumMode; }
			set { mNumMode = value; }
		}

		[Description("データ変更中のBackColor"), Category("オリジナル"), DefaultValue("Nothing")]
		public Color pCangingBackColor {
			get { return mCangingBackColor; }
			set { mCangingBackColor = value; }
		}

		[Description("データ変更中のForeColor"), Category("オリジナル"), DefaultValue("Nothing")]
		public Color pCangingForeColor {
			get { return mCangingForeColor; }
			set { mCangingForeColor = value; }
		}

		[Description("デフォルトのBackColor"), Category("オリジナル"), DefaultValue("Nothing")]
		public Color pDefaultBackColor {
			get { return mDefaultBackColor; }
			set {
				mDefaultBackColor = value;

				//デザイナ時は、このまま表示
				if (DesignMode) {
					// At run time the value is only stored, and it is applied later by a check or
					// by setting pCheckValue.
					base.BackColor = mDefaultBackColor;
				}
			}
		}

		[Description("デフォルトのForeColor"), Category("オリジナル"), DefaultValue("Nothing")]
		public Color pDefaultForeColor {
			get { return mDefaultForeColor; }
			set {
				mDefaultForeColor = value;

				//デザイナ時は、このまま表示
				if (DesignMode) {
					base.ForeColor = mDefaultForeColor;
				}
			}
		}

		[Description("デフォルト値を入力します（Textとの比較用として利用できます）"), Category("オリジナル"), DefaultValue("Nothing")]
		public Object pCheckValue {
			get { return mCheckValue; }
			set {
				mCheckValue = value;

				// DBNull is stored as an empty string, so a database null and an empty Text
				// compare as unchanged.
				if (mCheckValue == System.DBNull.Value) {
					mCheckValue = "";
				}

				if ((pCheckValue != null)) {
					// Any non-null check value resets only the back color; the fore color keeps
					// whatever it had.
					this.BackColor = mDefaultBackColor;
				}
			}
		}

		[Description("Enterキー押下時に次のコントロールへフォーカスを移すか"), Category("オリジナル"), DefaultValue(true)]
		public virtual bool pAutoNextFocus {
			get { return mAutoNextFocus; }
			set { mAutoNextFocus = value; }
		}

		[Description("エディット コントロールに入力できる最大文字バイト数を指定します。"), Category("オリジナル"), DefaultValue(65535)]
		public virtual int pMaxByteLength {
			get { return mMaxByteLength; }
			set {
				if ((mMaxByteLength != value)) {
					mMaxByteLength = value;
				}
			}
		}

		#endregion
		#region ( Event )
		//キーが押された時のイベント
		protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e) {
			//数値モードの場合は、数値以外を弾く
			if ((mNumMode)) {
				if ((e.KeyChar < '0' || e.KeyChar > '9')) {
					// Character 8 (backspace) is let through so digits can still be deleted; every
					// other non-digit is swallowed.
					if ((e.KeyChar != (Convert.ToChar(8)))) {
						e.Handled = true;
					}
				}
			}

			//セレクタ
			if (mAutoNextFocus && e.KeyChar == '\r') {
				// The Enter is consumed and a Tab is sent to move focus. Enter is a control
				// character, so the byte check below is then skipped.
				e.Handled = true;
				SendKeys.Send("{TAB}");
			}

			if (char.IsControl(e.KeyChar)) {
				//コントロール文字は、そのまま入力
				return;
			}

			// Byte counts use Shift_JIS, so for example ASCII digits count as one byte and
			// full-width characters as two. With a limit of 10, Text of 9 bytes and nothing
			// selected, typing a two-byte character gives 9+2-0=11 and is blocked. If a two-byte
			// character is selected first, the count is 9+2-2=9 and the character is allowed.
			Encoding encode = Encoding.GetEncoding("Shift_JIS");

			//文字入力前のバイト数
			int iNowByteLength = encode.GetByteCount(this.Text);

			//現在入力しようとしている文字のバイト数
			int iInputByteLength = encode.GetByteCount(e.KeyChar.ToString());

			//TextBoxで選択されている文字列のバイト数
			int iSelectedByteLength = encode.GetByteCount(this.SelectedText);

			//(入力前の総バイト数 + これから入力しようとしている文字のバイト数 - TextbBoxで選択されている文字列のバイト数)が
			//MaxByteLengthを超えているかチェックする
			if ((iNowByteLength + iInputByteLength) - iSelectedByteLength > this.pMaxByteLength) {
				//超えている場合はハンドルしない
				e.Handled = true;
				return;
			}
		}

		//ペーストされた時のイベント
		protected virtual void OnPaste(System.EventArgs e) {
			//何もしない場合の条件
			//ペーストできる形式かどうかをチェック
			object iClipText = System.Windows.Forms.Clipboard.GetDataObject().GetData(System.Windows.Forms.DataFormats.Text);
			// Clipboard content with no text format leaves the control as it is.
			if (iClipText == null) {

				//何もせず戻る
				return;
			}

			//--------------------
			//処理開始
			Encoding encode = Encoding.GetEncoding("Shift_JIS");
			string cText = iClipText.ToString();

			//文字入力前のバイト数
			int iNowByteLength = encode.GetByteCount(this.Text);

			//クリップボードのバイト数
			int iInputByteLength = encode.GetByteCount(cText);

			//TextBoxで選択されている文字列のバイト数
			int iSelectedByteLength = encode.GetByteCount(this.SelectedText);

			//貼付け可能なバイト数を算出する
			int iPasteAvailableByteLength = this.pMaxByteLength - (iNowByteLength - iSelectedByteLength);

			// The selection is about to be replaced, so its bytes are freed. With a maximum of 10,
			// Text of 8 bytes and 2 bytes selected, 10-(8-2)=4 bytes are available.
			if (iPasteAvailableByteLength <= 0) {
				//テキストボックスの文字数がMaxLengthを超えていたら、ペーストしない
				return;

			} else if (iPasteAvailableByteLength >= iInputByteLength) {
				//intL >= ClipTextである場合、合計バイト数がMaxByteLengthを超えないので
				//そのまま貼付け
				this.SelectedText = cText;
			} else {
				//貼付け可能文字数だけペーストする
				string pasteText = cText.Substring(0, Math.Min(cText.Length, iPasteAvailableByteLength));
				// The first cut keeps at most as many characters as there are free bytes. Trailing
				// characters are then dropped until the text fits. With 4 bytes free and clipboard
				// text of three two-byte characters, the cut keeps all three (6 bytes), and one is
				// dropped to leave 4.
				while (encode.GetByteCount(pasteText) > iPasteAvailableByteLength) {
					pasteText = pasteText.Substring(0, pasteText.Length - 1);
				}
				this.SelectedText = pasteText;
			}
		}


		#endregion
		#region ( ComboBoxのValueChanged・TextChangedイベント処理 )

		/// <summary>
		/// Passes null sender and null args, so pValueUpdateReq subscribers receive nulls when the
		/// change comes from this path.
		/// </summary>
		private void ComboBoxEx_SelectedValueChanged(System.Object sender, System.EventArgs e)
		{
			ComboBoxEx_Validated(null, null);
		}

		private void ComboBoxEx_TextChanged(System.Object sender, System.EventArgs e)
		{
			ComboBoxEx_Validated(sender, e);
		}

		/// <summary>
		/// Runs the comparison. With no check value it restores the default colors. If Text differs
		/// from the check value as a string, it raises pValueUpdateReq and applies the changing
		/// colors. If they are equal, it restores the defaults.
		/// </summary>
		private void ComboBoxEx_Validated(System.Object sender, System.EventArgs e)
		{
			try {
				this.Cursor = Cursors.WaitCursor;

				//チェックしていない時 or データベースと違う場合


				if (mCheckValue == null) {
					//チェックしていない場合は、調査しない
					this.BackColor = pDefaultBackColor;
					this.ForeColor = pDefaultForeColor;

				} else if (this.Text == null) {
					//入力されていない場合は、スルー
					//空っぽの場合
					if ((!mCheckValue.Equals(string.Empty) & this.Text == null)) {
						if ((pValueUpdateReq != null)) {
							pValueUpdateReq(sender, e);
						}

						this.BackColor = this.pCangingBackColor;
						this.ForeColor = this.pCangingForeColor;
					} else {
						this.BackColor = this.pDefaultBackColor;
						this.ForeColor = this.pDefaultForeColor;
					}

				} else if (mCheckValue.ToString() != this.Text.ToString()) {
					//変更された場合
					if ((pValueUpdateReq != null)) {
						// Raised on every check that still finds a difference, so each TextChanged
						// while Text differs raises it again.
						pValueUpdateReq(sender, e);
					}

					this.BackColor = this.pCangingBackColor;
					this.ForeColor = this.pCangingForeColor;

				} else {
					//チェック確認後、変更がない場合
					this.BackColor = this.pDefaultBackColor;
					this.ForeColor = this.pDefaultForeColor;

				}

			} catch (Exception ex) {
				// Exceptions, including those from pValueUpdateReq handlers, are shown in a
				// message box instead of being thrown further.
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

			} finally {
				// Runs even after an exception, so the wait cursor is always cleared.
				this.Cursor = Cursors.Default;
			}
		}

		#endregion
	}

}
