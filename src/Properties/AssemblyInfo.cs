using System.Runtime.CompilerServices;

// テスト (tests/AnalysisMD.Tests) から内部クラス (SettingData など) を呼ぶため
[assembly: InternalsVisibleTo("AnalysisMD.Tests")]
