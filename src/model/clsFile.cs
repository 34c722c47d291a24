using System.IO;
using System.Text;

namespace AnalysisMD
{
    /// <summary>
    /// テキストファイルの読み書き
    /// </summary>
    public class clsFile
    {
        private string m_filePath = string.Empty;

        /// <summary>
        /// 対象ファイルのパス
        /// </summary>
        public string FilePath
        {
            get { return m_filePath; }
            set { m_filePath = value; }
        }

        /// <summary>
        /// 全行の読込
        /// </summary>
        public string[] FileLineRead()
        {
            return File.ReadAllLines(m_filePath, Encoding.UTF8);
        }

        /// <summary>
        /// 追記 (改行は text に含める)
        /// </summary>
        public void FileAddWrite(string text)
        {
            File.AppendAllText(m_filePath, text, Encoding.UTF8);
        }

        /// <summary>
        /// 上書き
        /// </summary>
        public void FileWrite(string text)
        {
            File.WriteAllText(m_filePath, text, Encoding.UTF8);
        }
    }
}
