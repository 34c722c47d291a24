using System;
using System.Windows.Forms;
using BarSoft.Controls.ExControls;

namespace AnalysisMD
{
  public partial class frmWaitForm : AnalysisMD.ctl.BaseForm
  {
    public string Message
    {
      set
      {
        lblWait.Text = value;
        // Both texts are set together so the label shows the new message.
        lblWait.ProgressText = value;
      }
      get { return lblWait.Text; }
    }

    public int ProgressNum
    {
      get { return m_ProgressNum; }
      set { m_ProgressNum = value; }
    }
    private int m_ProgressNum = 4;

    public frmWaitForm()
    {
      InitializeComponent();
      m_ProgressNum = 4;
    }

    private void frmWaitForm_Load( object sender , EventArgs e )
    {
      this.ShowInTaskbar = false;

      lblWait.ProgressText = this.lblWait.Text;
      // ProgressNum is read only here, so set it before Show; later changes have no effect.
      lblWait.ProgressNum = m_ProgressNum;
      lblWait.StartWatch( 500 );
    }
  }
}
