/*
 * Provides a start and end date-time input built from two group boxes, each holding a date picker
 * and a ucTime control; the constructor only lays them out. The four properties read and write the
 * group boxes directly, so the captions and caption font sizes can be set from the designer's
 * property grid under their own category.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AnalysisMD.uc
{
    /// <summary>
    /// 期間（開始日時・終了日時）の入力
    /// </summary>
    public partial class ucPeriod : UserControl
    {
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public ucPeriod()
        {
            InitializeComponent();
        }

        #region プロパティ
        /// <summary>
        /// 開始日時グループの表題
        /// </summary>
        [Description("開始日時グループの表題"), Category("オリジナル"), DefaultValue("開始日時")]
        public string StartGroupName
        {
            get { return gpStart.Text; }
            set { gpStart.Text = value; }
        }

        /// <summary>
        /// 終了日時グループの表題
        /// </summary>
        [Description("終了日時グループの表題"), Category("オリジナル"), DefaultValue("終了日時")]
        public string EndGroupName
        {
            get { return gpEnd.Text; }
            set { gpEnd.Text = value; }
        }

        /// <summary>
        /// 開始日時グループの表題の文字サイズ
        /// </summary>
        [Description("開始日時グループの表題の文字サイズ"), Category("オリジナル"), DefaultValue(12F)]
        public float StartGroupNameSize
        {
            get { return gpStart.Font.Size; }
            // Font objects cannot be changed in place, so a new Font keeps the current family,
            // style and character set and changes only the size, in points. For example, setting
            // 14 turns the 12-point caption into 14 points. The default of 12 matches the designer
            // font, so only other sizes count as changed.
            set { gpStart.Font = new Font(gpStart.Font.FontFamily, value, gpStart.Font.Style, GraphicsUnit.Point, gpStart.Font.GdiCharSet); }
        }

        /// <summary>
        /// 終了日時グループの表題の文字サイズ
        /// </summary>
        [Description("終了日時グループの表題の文字サイズ"), Category("オリジナル"), DefaultValue(12F)]
        public float EndGroupNameSize
        {
            get { return gpEnd.Font.Size; }
            // Same rebuild as the start group. The picker and time control set their own fonts in
            // the designer, so they keep their size.
            set { gpEnd.Font = new Font(gpEnd.Font.FontFamily, value, gpEnd.Font.Style, GraphicsUnit.Point, gpEnd.Font.GdiCharSet); }
        }
        #endregion
    }
}
