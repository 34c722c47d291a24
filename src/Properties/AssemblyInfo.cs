using System.Reflection;
using System.Runtime.CompilerServices;

// テスト (tests/AnalysisMD.Tests) から内部クラス (SettingData など) を呼ぶため
[assembly: InternalsVisibleTo("AnalysisMD.Tests")]

[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
