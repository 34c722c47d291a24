// 代用品（スタンドイン）: clsAccessMdb が呼ぶ Marshal.ReleaseComObject。ADOX/ADODB の代替型 (Adox.cs) は COM オブジェクトでは
// ないため、Mono の System.Runtime.InteropServices.Marshal.ReleaseComObject は ArgumentException を投げる。
// 名前空間 AnalysisMD にこの型を置くと、AnalysisMD 内の "Marshal" はこちらに解決される (using より優先)。
// 代替型は参照カウント 0 (解放済み) を返し、それ以外は本物の Marshal に渡す。
using System;

namespace AnalysisMD
{
    /// <summary>
    /// COM オブジェクトの解放 (ADOX/ADODB の代替型は解放済みとして扱う)
    /// </summary>
    public static class Marshal
    {
        /// <summary>
        /// 参照カウントを 1 減らし、残りのカウントを返す
        /// </summary>
        public static int ReleaseComObject(object o)
        {
            if (o is ADODB.Connection || o is ADOX.CatalogClass || o is ADOX.TableClass)
            {
                return 0;
            }
            return System.Runtime.InteropServices.Marshal.ReleaseComObject(o);
        }
    }
}
