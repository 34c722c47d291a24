/*
 * A Label that animates a busy indicator. StartWatch shows ProgressText and starts a WinForms
 * timer whose ticks append a growing and then resetting run of dots; StopWatch halts it and leaves
 * the last text showing. The timer is created on the first start and released in Dispose.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AnalysisMD {
	/// <summary>
	/// 処理中の表示に「ProgressText」の後ろに点を増やしていくラベル
	/// </summary>
	public class ExLabel : Label {

		#region ( member変数 )
		private int mProgressNum = 3;
		private string mProgressText = string.Empty;
		private int mCount = 0;
		private Timer mTimer;
		#endregion

		#region ( Property )
		[Description("処理中表示で増やす点の最大数"), Category("オリジナル"), DefaultValue(3)]
		public int ProgressNum {
			get { return mProgressNum; }
			// Negative values become 0, which shows no dots at all.
			set { mProgressNum = Math.Max(0, value); }
		}

		[Description("処理中表示の文字列"), Category("オリジナル"), DefaultValue("")]
		public string ProgressText {
			get { return mProgressText; }
			set { mProgressText = (value == null) ? string.Empty : value; }
		}
		#endregion

		#region ( 処理中表示 )
		/// <summary>
		/// 処理中表示を開始する（実行中なら最初からやり直す）
		/// </summary>
		/// <param name="interval">表示を更新する間隔（ミリ秒）</param>
		public void StartWatch(int interval) {
			if (mTimer == null) {
				mTimer = new Timer();
				// The Tick handler is attached only when the timer is created, so repeated starts
				// never add duplicate handlers.
				mTimer.Tick += new EventHandler(Timer_Tick);
			}
			mTimer.Stop();
			// Timer.Interval must be positive, so 0 or a negative interval is raised to 1 ms.
			mTimer.Interval = Math.Max(1, interval);
			mCount = 0;
			this.Text = mProgressText;
			mTimer.Start();
		}

		/// <summary>
		/// 処理中表示を止める（表示中の文字はそのまま）
		/// </summary>
		public void StopWatch() {
			if (mTimer != null) {
				mTimer.Stop();
			}
		}

		private void Timer_Tick(object sender, EventArgs e) {
			mCount++;
			// With ProgressNum 3, the count runs 1, 2, 3 and then wraps to 0, so the text shows 1,
			// 2, 3 dots and then none.
			if (mCount > mProgressNum) {
				mCount = 0;
			}
			this.Text = mProgressText + new string('.', mCount);
		}
		#endregion

		protected override void Dispose(bool disposing) {
			if (disposing && mTimer != null) {
				mTimer.Stop();
				mTimer.Dispose();
				mTimer = null;
			}
			base.Dispose(disposing);
		}
	}
}

namespace AnalysisMD.ctl {
	/// <summary>
	/// 処理中表示ラベル（ctl 名前空間）
	/// </summary>
	public class ExLabel : AnalysisMD.ExLabel {
	}
}
