/*
 * Keeps the settings of six transmitter groups, each as its own name, colour and use-flag field.
 * It also holds a Hashtable mapping transmitter IDs to group numbers. GlobalData.GroupColor reads
 * that map and picks a colour, and GetGroupName picks a name; both go by number and fall back to
 * group 1. Colours start from application settings whenever an instance is created. Clone gives a
 * copy whose map and names array can change without affecting the source.
 */
using System.Collections;
using System.Drawing;

namespace AnalysisMD
{
    /// <summary>
    /// 送信器グループ (1～6) の名称・表示色・所属
    /// </summary>
    public class GroupData
    {
        #region "メンバー変数"
        private string m_groupName1 = string.Empty;
        private string m_groupName2 = string.Empty;
        private string m_groupName3 = string.Empty;
        private string m_groupName4 = string.Empty;
        private string m_groupName5 = string.Empty;
        private string m_groupName6 = string.Empty;
        /// <summary>
        /// Kept apart from the six name fields; GetGroupName reads only those fields, never this
        /// array.
        /// </summary>
        private string[] m_groupNames = new string[0];

        private Color m_groupColor1;
        private Color m_groupColor2;
        private Color m_groupColor3;
        private Color m_groupColor4;
        private Color m_groupColor5;
        private Color m_groupColor6;

        /// <summary>
        /// キー:送信器ID(10進文字列), 値:グループ番号
        /// </summary>
        private Hashtable m_groupID = new Hashtable();

        //トレンドグラフの表示対象
        private bool m_groupUse1;
        private bool m_groupUse2;
        private bool m_groupUse3;
        private bool m_groupUse4;
        private bool m_groupUse5;
        private bool m_groupUse6;
        private bool m_reg;
        private bool m_noReg;
        #endregion

        /// <summary>
        /// Reads the six colours from Properties.Settings.Default on every construction. Each new
        /// instance, including the one GlobalData.Dispose creates, therefore starts from the saved
        /// colours, with empty names and an empty ID map.
        /// </summary>
        public GroupData()
        {
            //表示色の初期値はアプリケーション設定の値
            m_groupColor1 = Properties.Settings.Default.グループ1Color;
            m_groupColor2 = Properties.Settings.Default.グループ2Color;
            m_groupColor3 = Properties.Settings.Default.グループ3Color;
            m_groupColor4 = Properties.Settings.Default.グループ4Color;
            m_groupColor5 = Properties.Settings.Default.グループ5Color;
            m_groupColor6 = Properties.Settings.Default.グループ6Color;
        }

        #region "プロパティ"
        public string GroupName1 { get { return m_groupName1; } set { m_groupName1 = value; } }
        public string GroupName2 { get { return m_groupName2; } set { m_groupName2 = value; } }
        public string GroupName3 { get { return m_groupName3; } set { m_groupName3 = value; } }
        public string GroupName4 { get { return m_groupName4; } set { m_groupName4 = value; } }
        public string GroupName5 { get { return m_groupName5; } set { m_groupName5 = value; } }
        public string GroupName6 { get { return m_groupName6; } set { m_groupName6 = value; } }
        public string[] GroupNames { get { return m_groupNames; } set { m_groupNames = value; } }

        public Color GroupColor1 { get { return m_groupColor1; } set { m_groupColor1 = value; } }
        public Color GroupColor2 { get { return m_groupColor2; } set { m_groupColor2 = value; } }
        public Color GroupColor3 { get { return m_groupColor3; } set { m_groupColor3 = value; } }
        public Color GroupColor4 { get { return m_groupColor4; } set { m_groupColor4 = value; } }
        public Color GroupColor5 { get { return m_groupColor5; } set { m_groupColor5 = value; } }
        public Color GroupColor6 { get { return m_groupColor6; } set { m_groupColor6 = value; } }

        /// <summary>
        /// GlobalData.GroupColor looks up keys as transmitter ID strings and converts values with
        /// ToString and Convert.ToInt32, so values may be numbers or numeric text.
        /// </summary>
        public Hashtable GroupID { get { return m_groupID; } set { m_groupID = value; } }

        public bool GroupUse1 { get { return m_groupUse1; } set { m_groupUse1 = value; } }
        public bool GroupUse2 { get { return m_groupUse2; } set { m_groupUse2 = value; } }
        public bool GroupUse3 { get { return m_groupUse3; } set { m_groupUse3 = value; } }
        public bool GroupUse4 { get { return m_groupUse4; } set { m_groupUse4 = value; } }
        public bool GroupUse5 { get { return m_groupUse5; } set { m_groupUse5 = value; } }
        public bool GroupUse6 { get { return m_groupUse6; } set { m_groupUse6 = value; } }
        public bool Reg { get { return m_reg; } set { m_reg = value; } }
        public bool NoReg { get { return m_noReg; } set { m_noReg = value; } }
        #endregion

        /// <summary>
        /// グループ名取得 (1～6以外はグループ1)
        /// </summary>
        public string GetGroupName(int groupNo)
        {
            // Any number other than 2 to 6, for example 0 or 7, returns GroupName1.
            switch (groupNo)
            {
                case 2: return m_groupName2;
                case 3: return m_groupName3;
                case 4: return m_groupName4;
                case 5: return m_groupName5;
                case 6: return m_groupName6;
                default: return m_groupName1;
            }
        }

        /// <summary>
        /// 複製 (所属一覧・名称配列も独立したコピー)
        /// </summary>
        public GroupData Clone()
        {
            // Colours, flags and name strings come across with MemberwiseClone. The map and names
            // array are then copied, so adding or removing an entry in the copy leaves the
            // source's map unchanged; the keys and values themselves are not cloned.
            GroupData gp = (GroupData)this.MemberwiseClone();
            if (m_groupID != null) { gp.m_groupID = (Hashtable)m_groupID.Clone(); }
            if (m_groupNames != null) { gp.m_groupNames = (string[])m_groupNames.Clone(); }
            return gp;
        }
    }
}
