/*
 * A wait window with an animated label: the caller sets Message before Show, Load starts the
 * label's progress animation at a 500 ms interval, and Close also disposes the window.
 */
using System;
using System.Windows.Forms;
using BarSoft.Controls.ExControls;

namespace AnalysisMD
{
  public partial class frmWaitForm : AnalysisMD.ctl.BaseForm
  {
    /// <summary>
    /// Sets both the label text and its progress text so the animation shows the same message; the
    /// getter returns the label text.
    /// </summary>
    public string Message
    {
      set
      {
        lblWait.Text = value;
        lblWait.ProgressText = value;
      }
      get { return lblWait.Text; }
    }

    /// <summary>
    /// Only copied to the label in Load, so a change after Show does not reach the label.
    /// </summary>
    public int ProgressNum
    {
      get { return m_ProgressNum; }
      set { m_ProgressNum = value; }
    }
    private int m_ProgressNum = 4;

    public frmWaitForm()
    {
      InitializeComponent();
      // ウィンドウ作成前に設定する（Load で初めて変えると Mono はウィンドウを作り直し、古い窓が残る）
      this.ShowInTaskbar = false;
      m_ProgressNum = 4;
    }

    private void frmWaitForm_Load( object sender , EventArgs e )
    {
      this.ShowInTaskbar = false;

      lblWait.ProgressText = this.lblWait.Text;
      lblWait.ProgressNum = m_ProgressNum;
      lblWait.StartWatch( 500 );
    }

    /// <summary>
    /// 閉じる（閉じられなかった時は破棄して消す）
    /// </summary>
    /// <remarks>
    /// Mono は別のモーダル画面（ShowDialog で開いたビューアーのメニュー、設定画面など）がアクティブな間、
    /// モードレス画面の Close を無視するので、待ち画面が残らないように破棄する。
    /// </remarks>
    public new void Close()
    {
      base.Close();
      // The check keeps Dispose from running on a window that Close already disposed.
      if ( !this.IsDisposed )
      {
        this.Dispose();
      }
    }
  }
}
