namespace AnalysisMD.dsLogDataTableAdapters
{
    // LogDataDb.SettingsReceiversTransmitters.cs は using AnalysisMD.ds; だけで dsLogDataTableAdapters.XxxTableAdapter と書くため、
    // 名前空間 AnalysisMD.dsLogDataTableAdapters に同じ名前の TableAdapter を置く。(中身は AnalysisMD.ds.dsLogDataTableAdapters のもの)

    public class 設定データTableAdapter : AnalysisMD.ds.dsLogDataTableAdapters.設定データTableAdapter
    {
    }

    public class 受信器設定TableAdapter : AnalysisMD.ds.dsLogDataTableAdapters.受信器設定TableAdapter
    {
    }

    public class 送信器設定TableAdapter : AnalysisMD.ds.dsLogDataTableAdapters.送信器設定TableAdapter
    {
    }

    public class 収録データ_SQLServerTableAdapter : AnalysisMD.ds.dsLogDataTableAdapters.収録データ_SQLServerTableAdapter
    {
    }
}
