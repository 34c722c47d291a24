// アプリケーション設定 (ユーザーごとに保存する値と既定値)
namespace AnalysisMD.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the settings object so its properties can be read and written from
        /// several threads; Default always hands out this one instance.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        #region "グループ表示色"
        /// <summary>
        /// User-scoped, so a changed value is kept per user once Save is called; with no saved
        /// value, the default string "White" is converted to a Color.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("White")]
        public global::System.Drawing.Color グループ1Color
        {
            // The indexer key must match the property name exactly, because the settings base
            // looks each value up by that name; the cast unboxes the stored Color.
            get { return ((global::System.Drawing.Color)(this["グループ1Color"])); }
            set { this["グループ1Color"] = value; }
        }

        /// <summary>
        /// Same pattern as the first group colour, with LightPink as the default colour for group
        /// 2.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LightPink")]
        public global::System.Drawing.Color グループ2Color
        {
            get { return ((global::System.Drawing.Color)(this["グループ2Color"])); }
            set { this["グループ2Color"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("PaleGreen")]
        public global::System.Drawing.Color グループ3Color
        {
            get { return ((global::System.Drawing.Color)(this["グループ3Color"])); }
            set { this["グループ3Color"] = value; }
        }

        /// <summary>
        /// Group 4 defaults to LightSkyBlue; each group colour is stored under its own key.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LightSkyBlue")]
        public global::System.Drawing.Color グループ4Color
        {
            get { return ((global::System.Drawing.Color)(this["グループ4Color"])); }
            set { this["グループ4Color"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Khaki")]
        public global::System.Drawing.Color グループ5Color
        {
            get { return ((global::System.Drawing.Color)(this["グループ5Color"])); }
            set { this["グループ5Color"] = value; }
        }

        /// <summary>
        /// Group 6 is the last group colour, defaulting to Plum.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Plum")]
        public global::System.Drawing.Color グループ6Color
        {
            get { return ((global::System.Drawing.Color)(this["グループ6Color"])); }
            set { this["グループ6Color"] = value; }
        }
        #endregion

        #region "警報履歴検索"
        /// <summary>
        /// An integer setting for the alarm history search, stored as text and parsed, with 0 when
        /// nothing is saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int WarningTName
        {
            get { return ((int)(this["WarningTName"])); }
            set { this["WarningTName"] = value; }
        }

        /// <summary>
        /// A flag that defaults to False, kept per user alongside WarningTName.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsWarningTName
        {
            get { return ((bool)(this["IsWarningTName"])); }
            set { this["IsWarningTName"] = value; }
        }

        /// <summary>
        /// A per-user flag for the alarm history search, read and written by key like the others
        /// and false until changed.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool IsWarningPeriod
        {
            get { return ((bool)(this["IsWarningPeriod"])); }
            set { this["IsWarningPeriod"] = value; }
        }
        #endregion
    }
}
