namespace AnalysisMD
{
    #region "端末状態"
    /// <summary>
    /// 受信器が通知する端末状態コード (0xFF = 状態なし)
    /// </summary>
    public enum TerminalStatus
    {
        /// <summary>
        /// 0xFF (no status) is not a member. Casting it gives an undefined value, for which
        /// Enum.IsDefined returns false.
        /// </summary>
        Normal = 0,                         //通常
        Registration = 1,                   //登録
        SettingWriteRequest = 2,            //端末設定値書き込み要求
        SettingWriteResponse = 3,           //端末設定値書き込み応答
        SettingReadRequest = 4,             //端末設定値読み出し要求
        SettingReadResponse = 5,            //端末設定値読み出し応答
        RouteReadRequest = 6,               //経路情報読み出し要求
        RouteReadResponse = 7,              //経路情報読み出し応答
        MonitoringDataRequest = 8,          //モニタリング用データ要求
        MonitoringDataResponse = 9,         //モニタリング用データ応答
        AlarmIssue = 10,                    //警報発報/解除
        LogDataCollectionRequest = 11,      //収録データ収集要求
        LogDataCollectionResponse = 12,     //収録データ収集応答
        LatestDataCollectionRequest = 13,   //直近データ収集要求
        LatestDataCollectionResponse = 14,  //直近データ収集応答
        RadioCommError = 15,                //無線通信エラー応答
        RegistrationEnd = 16,               //登録応答
        ManualRequest = 17,                 //マニュアル通信要求
        ManualResponse = 18,                //マニュアル通信応答
        ProcessModeRequest = 19,            //工程モード要求
        ProcessModeResponse = 20            //工程モード応答
    }
    #endregion

    #region "収録データの特殊値"
    /// <summary>
    /// 収録データ (CH1/CH2) に入る特殊コード
    /// </summary>
    public enum ExLogdataFormat : int
    {
        /// <summary>
        /// Backed by int because 32771 and 65536 do not fit in a 16-bit signed value. These values
        /// appear in stored data, so changing any of them breaks matching.
        /// </summary>
        SenserError = 32764,                //測定エラー (表示は "ERR")
        DisplayError = 32765,               //表示エラー (表示は "ERR")
        TrunsmitterUseCH2Default = 32771,   //CH2未使用 (通信エラー/データなしと同じ "---")
        TimeMisdirectValue = 65536          //時刻飛び (欠測 "***")
    }
    #endregion

    #region "ユーザー情報の更新項目"
    /// <summary>
    /// ユーザー情報の更新項目 (ビットフラグ)
    /// </summary>
    public enum UserUpdateNo
    {
        /// <summary>
        /// Values are powers of two so they can be OR-combined. There is no Flags attribute, so
        /// ToString on a combination prints the number.
        /// </summary>
        ユーザID = 1,
        パスワード = 2,
        フルネーム = 4,
        画像番号 = 8,
        権限 = 16,
        ユーザロック = 32,
        ユーザロック解除 = 64,
        パスワード作成日 = 128,
        電子署名権限 = 256
    }
    #endregion
}
