/*
 * The form's partial class with an empty Load handler and a Paint handler. On each paint, the
 * handler covers the top 260 pixels across the form's width with a gray-on-white horizontal hatch,
 * then disposes the brush.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AnalysisMD.ctl;

namespace AnalysisMD.ctl {
	public partial class LoginBaseForm : ChildForm {

		#region ( FormLoad / ListBox  )

		//起動時初期化
		private void frmLoginBase_Load(System.Object sender, System.EventArgs e)
		{
		}

		#endregion
		#region ( ウィンドウ背景描画 )

		//背景描画
		private void frmLoginBase_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
		{
			HatchBrush Pointwork = new HatchBrush(HatchStyle.LightHorizontal, Color.Gray, Color.White);

			//ウィンドウ上部塗りつぶし
			e.Graphics.FillRectangle(Pointwork, 0, 0, this.Width, 260);
			//Brush解放
			Pointwork.Dispose();
		}

		#endregion
	}

}
