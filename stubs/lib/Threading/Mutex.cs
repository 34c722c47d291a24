// 代用品（スタンドイン）：System.Threading.Mutex（名前付きミューテックス）の代わり。
// Mono 6.8 の名前付き Mutex は同じプロセスの中でしか共有されないので、多重起動のチェック
// （Program の "Global\MD8_Viewer"、AppProgram の "Global\MD8_Application"）がプロセスをまたいで働くように、
// 一時フォルダの同じ名前のロックファイルにレコードロック（FileStream.Lock、Mono では fcntl）を掛けて代わりをする。
// ロックはファイルを開いたプロセスが終わると OS が外す。呼び出し側が使うメンバーだけを持つ。
using System.IO;

namespace System.Threading
{
    /// <summary>
    /// 名前付きミューテックス（プロセス間）
    /// </summary>
    public sealed class Mutex : IDisposable
    {
        #region member変数
        /// <summary>ロックファイル</summary>
        private FileStream m_file;
        /// <summary>このオブジェクトがロックを持っているか</summary>
        private bool m_owned;
        #endregion

        /// <summary>
        /// 名前付きミューテックスを開く（なければ作る）
        /// </summary>
        /// <param name="initiallyOwned">作成と同時に所有するか</param>
        /// <param name="name">名前（"Global\" などの接頭辞を含む）</param>
        public Mutex(bool initiallyOwned, string name)
        {
            string file = name.Replace('\\', '_').Replace('/', '_') + ".mutex";
            m_file = new FileStream(Path.Combine(Path.GetTempPath(), file), FileMode.OpenOrCreate,
                                    FileAccess.ReadWrite, FileShare.ReadWrite | FileShare.Delete);
            // The real Mutex grants no ownership when a mutex with that name already exists, but
            // this constructor blocks until it gets the lock.
            if (initiallyOwned)
            {
                WaitOne(Timeout.Infinite, false);
            }
        }

        /// <summary>
        /// 所有を待つ
        /// </summary>
        /// <param name="millisecondsTimeout">待ち時間（ミリ秒、0 は待たない、-1 は無限）</param>
        /// <param name="exitContext">（使わない）</param>
        /// <returns>所有できた時 true</returns>
        public bool WaitOne(int millisecondsTimeout, bool exitContext)
        {
            // Ownership is not counted here, so a second WaitOne returns true and a single
            // ReleaseMutex frees the lock, whereas the real Mutex is recursive.
            if (m_owned)
            {
                return true;
            }
            DateTime end = DateTime.Now.AddMilliseconds(millisecondsTimeout);
            while (true)
            {
                try
                {
                    m_file.Lock(0, 1);
                    m_owned = true;
                    return true;
                }
                catch (IOException)
                {
                    // 他のプロセスが所有している
                    if (millisecondsTimeout != Timeout.Infinite && DateTime.Now >= end)
                    {
                        return false;
                    }
                    Thread.Sleep(50);
                }
            }
        }

        /// <summary>
        /// 所有を解く
        /// </summary>
        public void ReleaseMutex()
        {
            if (!m_owned)
            {
                throw new ApplicationException("Object synchronization method was called from an unsynchronized block of code.");
            }
            m_file.Unlock(0, 1);
            m_owned = false;
        }

        /// <summary>
        /// 閉じる（所有していれば解かれる）
        /// </summary>
        public void Dispose()
        {
            if (m_file != null)
            {
                m_file.Dispose();
                m_file = null;
                m_owned = false;
            }
        }
    }
}
