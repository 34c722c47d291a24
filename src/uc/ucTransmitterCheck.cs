/*
 * Offers a checkbox for all transmitters, plus a checkbox paired with a drop-down for choosing one
 * group, whose six names are loaded by GroupAdd.
 */
using System;
using System.Windows.Forms;

using System.Data.OleDb;

namespace AnalysisMD.uc
{
    public partial class ucTransmitterCheck : UserControl
    {
        short m_groupnum;

        short GroupNum { set { m_groupnum = value; } }

        public ucTransmitterCheck()
        {
            InitializeComponent();
        }

        private void ucTransmitterCheck_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each call appends six more names without clearing, so calling twice lists twelve.
        /// </summary>
        public void GroupAdd(GroupData group)
        {
            cmbGroup.Items.Add(group.GroupName1);
            cmbGroup.Items.Add(group.GroupName2);
            cmbGroup.Items.Add(group.GroupName3);
            cmbGroup.Items.Add(group.GroupName4);
            cmbGroup.Items.Add(group.GroupName5);
            cmbGroup.Items.Add(group.GroupName6);

            // The index comes from m_groupnum, which is 0 unless set, so the first name is
            // selected. It must lie within the list, which is 0 to 5 after one call, or the
            // assignment throws.
            cmbGroup.SelectedIndex = m_groupnum;
        }
    }
}
