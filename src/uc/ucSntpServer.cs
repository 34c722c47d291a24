/*
 * User control with two combo boxes for choosing a preferred and an alternate SNTP server.
 */
using System;
using System.Windows.Forms;

namespace AnalysisMD.uc
{
    public partial class ucSntpServer : UserControl
    {
        public ucSntpServer()
        {
            InitializeComponent();
        }

        private void ucSntpServer_Load(object sender, EventArgs e)
        {
            // Both boxes list the same two hosts, in opposite order.
            cmbSntpPrimary.Items.Add("time.nist.gov");
            cmbSntpPrimary.Items.Add("time.windows.com");
            cmbSntpSecondary.Items.Add("time.windows.com");
            cmbSntpSecondary.Items.Add("time.nist.gov");
        }
    }
}
