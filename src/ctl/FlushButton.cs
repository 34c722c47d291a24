using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;

namespace AnalysisMD.ctl {
	/// <summary>
	/// FlushButton
	/// 点滅するボタンです
	/// 
	/// </summary>
	/// <remarks></remarks>
	public partial class FlushButton : Button {

		//-------------------------
		//コンストラクタ
		public FlushButton() {
			//デザイナで必要です。
			InitializeComponent();
			//点滅管理用タイマー
			TimerCallback ProcdCb = new TimerCallback(OnTimer);
			// Due time 0 and period 0 run OnTimer once right away and never repeat; the repeating
			// timer is set up only by FlushStart.
			m_tmrWatch = new System.Threading.Timer(ProcdCb, null, 0, 0);										
		}


		//--------------------------
		//公開プロパティ

		#region ( Blink )
		//点滅するかどうか
		[Category("Flush"), Description("点滅するかどうか")]
		[DefaultValue(false)]
		private bool m_Blink;

		public bool Blink {
			get { return m_Blink; }
			set{ m_Blink = value;
			    if (IsHandleCreated && Visible) {
			        Invalidate();
			    }
			}
		}
		#endregion
		#region ( FlushColor )
		//点滅色の設定を行う
		[Category("Flush"), Description("点滅時の色")]
		[DefaultValue(typeof(Color), "GreenYellow")]
		private Color m_FlushColor = Color.GreenYellow;
 		public Color FlushColor{
		    get { return m_FlushColor; }
			set { m_FlushColor = value; }
		}
		#endregion
		#region ( offColor )
		//Offの場合の色が規定
		[Category("Flush"), Description("点滅Offの色")]
		[DefaultValue(typeof(Color), "Black")]
		private Color m_offColor = Color.Black;
 		public Color OffColor{
		    get { return m_offColor; }
		    set { m_offColor = value; }
		}
		#endregion
		#region ( TextColor )
		//文字の色の設定
		[Category("Flush"), Description("点滅時の色")]
		[DefaultValue(typeof(Color), "Black")]
		private Color m_TextColor = Color.Black;
		//文字の色の設定
		public Color TextColor{
		    get { return m_TextColor; }
		    set { m_TextColor = value; }
		}

		#endregion
		#region ( TextOffColor )
		//文字の色の設定
		[Category("Flush"), Description("点滅Offの色")]
		[DefaultValue(typeof(Color), "Black")]
		private Color m_TextOffColor = Color.Black;
		//文字の色の設定
		public Color TextOffColor{
		    get { return m_TextOffColor; }
		    set { m_TextOffColor = value; }
		}
		#endregion
		#region ( interval )

		/// <summary>
		/// The interval starts at 0 whatever DefaultValue says, so FlushStart must come after
		/// Interval is set for the button to repeat.
		/// </summary>
		[Category("Flush"), Description("時間間隔(mSec)"), DefaultValue(100)]
		private int m_interval;

	    public int Interval {
	        get { return m_interval; }
	        set { m_interval = value; }
	    }

		#endregion

		//指定した間隔でボタンを点滅させることができます
		private System.Threading.Timer m_tmrWatch;	//点滅タイマ
		private bool m_FlushMode;		//点滅のOnOff切り替えを行う
		private bool m_Flushing;		//点滅中かどうか
		private Color m_BaseBackColor;	//点滅前の背景色

		//点滅スタート
		public void FlushStart() {
			//タイマーを起動する
			TimerCallback ProcdCb = new TimerCallback(OnTimer);
			// The timer held in m_tmrWatch is disposed before it is replaced. A
			// period of 0 gives a single tick, not blinking.
			m_tmrWatch.Dispose();
			if (!m_Flushing) {
				m_BaseBackColor = this.BackColor;
				m_Flushing = true;
			}
			m_tmrWatch = new System.Threading.Timer(ProcdCb, null, 0, m_interval);			
		}

		//点滅STOP
		public void FlushStop() {
			//タイマーを破棄
			m_tmrWatch.Dispose();

			//Color戻す
			if (m_Flushing) {
				this.BackColor = m_BaseBackColor;
				m_Flushing = false;
			}
			this.ForeColor = TextColor;
		}

		//点滅処理
		//インターバルは変更可能
		private void OnTimer(Object StateObj) {

			// This runs on a thread-pool thread, not the UI thread, so the color change is
			// passed to the UI thread. A handle destroyed meanwhile ends the tick.
			try {
				if (IsHandleCreated) {
					BeginInvoke(new MethodInvoker(FlushTick));
				}
			} catch (InvalidOperationException) {
			}
			System.Threading.Thread.Sleep(10);
		}

		//UIスレッドで色を切り替える
		private void FlushTick() {

			// When Blink is false the colors stay as they are, but the DoEvents below still runs.
			if (!m_Flushing) {
				return;
			}
			if (Blink) {
				//ブリンクモードの場合
				if (m_FlushMode) {
					// m_FlushMode records which phase showed last, so each tick swaps between the
					// Off colors and the Flush colors.
					this.BackColor = OffColor;
					this.ForeColor = TextOffColor;
					m_FlushMode = false;
				} else {
					this.BackColor = FlushColor;
					this.ForeColor = TextColor;
					m_FlushMode = true;
				}
			}

			Application.DoEvents();
		}

	}

}
