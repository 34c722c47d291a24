using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// テスト共通: リポジトリの場所と、テスト中に開いたモーダル画面 (メッセージボックス等) を閉じる
    /// </summary>
    internal static class TestSupport
    {
        /// <summary>
        /// リポジトリのルート (このファイルの2つ上のフォルダ)
        /// </summary>
        public static string RepoRoot([CallerFilePath] string path = "")
        {
            return Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(path)));
        }
    }

    /// <summary>
    /// 生きている間、開いたモーダル画面を閉じ続ける (閉じた数を数える)
    /// </summary>
    internal sealed class ModalCloser : IDisposable
    {
        private readonly System.Threading.Timer m_timer;
        private int m_closed;

        public ModalCloser()
        {
            m_timer = new System.Threading.Timer(state => CloseModals(), null, 300, 300);
        }

        public int Closed
        {
            get { return m_closed; }
        }

        private void CloseModals()
        {
            Form[] forms;
            try
            {
                forms = Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (InvalidOperationException)
            {
                return;
            }
            foreach (Form form in forms.Where(f => f.Modal && f.IsHandleCreated))
            {
                Form f = form;
                f.BeginInvoke((MethodInvoker)delegate { f.Close(); });
                Interlocked.Increment(ref m_closed);
            }
        }

        public void Dispose()
        {
            m_timer.Dispose();
        }
    }
}
