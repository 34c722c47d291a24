using System.Data;

namespace AnalysisMD.dsBind
{
    /// <summary>
    /// 操作履歴の表示用データセット
    /// </summary>
    public partial class dsOpRecord : DataSet
    {
    }

    /// <summary>
    /// 警報履歴の表示用データセット
    /// </summary>
    public partial class dsAlarm : DataSet
    {
    }
}

namespace AnalysisMD.dsBind.dsOpRecordTableAdapters
{
    /// <summary>
    /// 名前空間の定義用(frmMenuViwer の using が参照する)
    /// </summary>
    internal static class dsOpRecordTableAdaptersAnchor
    {
    }
}

namespace AnalysisMD.dsBind.dsAlarmTableAdapters
{
    /// <summary>
    /// 名前空間の定義用(frmMenuViwer の using が参照する)
    /// </summary>
    internal static class dsAlarmTableAdaptersAnchor
    {
    }
}
