// 各ファイルが using で参照するだけの名前空間 (型は持たない)
namespace DataBaseUtilityLI { }

namespace DebugLog { }

namespace Declarations { }

namespace AnalysisMD.util.Log { }

namespace AnalysisMD.lib { }

namespace AnalysisMD.clsCom { }

namespace AnalysisMD.clsData { }
