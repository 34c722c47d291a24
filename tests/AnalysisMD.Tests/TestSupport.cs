using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// テスト共通: リポジトリの場所、非公開のフィールド・メソッド、メニュー画面の用意とアプリの起動・終了
    /// </summary>
    internal static class TestSupport
    {
        /// <summary>
        /// リポジトリのルート (このファイルの2つ上のフォルダ)
        /// </summary>
        public static string RepoRoot([CallerFilePath] string path = "")
        {
            // CallerFilePath fills in this source file's compile-time path. Three GetDirectoryName
            // calls strip the file name, AnalysisMD.Tests and tests, so
            // ".../repo/tests/AnalysisMD.Tests/TestSupport.cs" gives ".../repo". Callers must not
            // pass an argument.
            return Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(path)));
        }

        /// <summary>非公開を含むフィールドの値 (基底クラスのものも探す)</summary>
        public static object Field(object o, string name)
        {
            // DeclaredOnly is used on each level because GetField on a derived type does not
            // return a private field declared in a base class. The loop therefore checks each type
            // up the chain, and the most derived match wins.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    return f.GetValue(o);
                }
            }
            // Reached only after object has been checked, so a misspelled name fails loudly.
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>非公開を含むメソッドを呼ぶ。引数を省いたイベントハンドラは (o, EventArgs.Empty) で呼ぶ</summary>
        public static object Call(object o, string method, params object[] args)
        {
            // Unlike Field, only the runtime type is searched, and private methods of base classes
            // are not found. If the method is missing, m is null and the next line throws.
            MethodInfo m = o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            // A call with no arguments to any two-parameter method gets (o, EventArgs.Empty), so
            // the form itself is passed as sender.
            if (args.Length == 0 && m.GetParameters().Length == 2)
            {
                args = new object[] { o, EventArgs.Empty };
            }
            try
            {
                return m.Invoke(o, args);
            }
            catch (TargetInvocationException ex)
            {
                // Rethrows the method's own exception, so tests see the real exception type
                // instead of the reflection wrapper.
                throw ex.InnerException;
            }
        }

        /// <summary>ウィンドウハンドルを作る (表示はしない。画面の BeginInvoke のため)</summary>
        public static void Handle(Control control)
        {
            // Reading Handle creates the window without showing it, which BeginInvoke on the
            // control needs.
            Assert.NotEqual(IntPtr.Zero, control.Handle);
        }

        /// <summary>メニュー画面 (frmMenu_Load と同じく InitData で子画面と ComMD を作る。ポート・タイマは開かない)</summary>
        public static frmMenu Menu(GlobalData data)
        {
            // Mode 1 with an empty string, and no Show, so Load and the port and timers never
            // start; InitData is then called directly.
            frmMenu menu = new frmMenu(data, 1, string.Empty);
            Call(menu, "InitData");
            Handle(menu);
            return menu;
        }

        /// <summary>アプリを起動し、監視が始まるまで待つ (Load は Show の中、Shown は後から届く)</summary>
        public static frmMenu Start(int startmode)
        {
            //旧版の設定ファイル (MD.enc) があるとモード1はそこから移行するので消しておく
            new SettingData().EncFileDelete();
            //AppProgram.Main と同じく、選ばれたインスタンスを渡す
            frmMenu menu = new frmMenu(new GlobalData { Instance = Environment.MachineName + @"\MD8DATA" }, startmode, string.Empty);
            // Show runs Load at once. The watch timer field is set later, so the pump waits up to
            // 30 s for it to become non-null.
            menu.Show();
            FormDriver.PumpUntil(() => Field(menu, "m_tmrWatch") != null, 30000);
            Assert.NotNull(Field(menu, "m_tmrWatch"));
            return menu;
        }

        /// <summary>終了 (FormClosing の確認には YesAnswerer が「はい」と答える)</summary>
        public static void Exit(frmMenu menu)
        {
            // Closing raises FormClosing, whose confirmation needs a YesAnswerer alive. Without
            // one the pump waits the full 30 s and the assertion fails.
            menu.Close();
            FormDriver.PumpUntil(() => menu.IsDisposed, 30000);
            Assert.True(menu.IsDisposed);
        }

        /// <summary>
        /// ドラッグ先のノードの上でドロップしたことにする（ドラッグ中の判定とドロップ）
        /// </summary>
        public static bool Drop(TreeView tree, object data, TreeNode target)
        {
            Rectangle bounds = target.Bounds;
            // Takes the centre of the node in tree coordinates and converts it to screen
            // coordinates, because DragEventArgs X and Y are screen points. For bounds (10, 20,
            // 100, 16) the centre is (60, 28) before conversion.
            Point pt = tree.PointToScreen(new Point(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2));
            DragEventArgs over = new DragEventArgs(new DataObject(data), 0, pt.X, pt.Y, DragDropEffects.Move, DragDropEffects.None);
            Invoke(tree, "OnDragOver", over);
            // Drop is called only if the DragOver handlers set the effect to Move. Any other
            // effect returns false with no drop raised.
            if (over.Effect != DragDropEffects.Move)
            {
                return false;
            }
            // A new DataObject is used for the drop, carrying the same data as the DragOver check.
            Invoke(tree, "OnDragDrop", new DragEventArgs(new DataObject(data), 0, pt.X, pt.Y, DragDropEffects.Move, DragDropEffects.Move));
            return true;
        }

        private static void Invoke(Control ctl, string method, DragEventArgs e)
        {
            // The protected method is looked up on Control, and Invoke dispatches to any override.
            // The call raises the tree's DragOver or DragDrop handlers just as a real drag would.
            typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ctl, new object[] { e });
        }

        /// <summary>保存された設定を受信器スタンドインのポートにする (時計同期はしない)</summary>
        public static void UsePort(string port)
        {
            // The three updates switch off automatic port selection, store the given port, and
            // switch off clock sync in the MD8 settings table. The port text goes into the SQL
            // literal as is.
            Md8TestEnv.Execute("MD8", "UPDATE 設定データ SET 設定値bool = 0 WHERE 項目名称 = 'ポート自動設定'");
            Md8TestEnv.Execute("MD8", "UPDATE 設定データ SET 設定値string = '" + port + "' WHERE 項目名称 = 'シリアルポート'");
            Md8TestEnv.Execute("MD8", "UPDATE 設定データ SET 設定値bool = 0 WHERE 項目名称 = '時計同期設定'");
        }
    }

    /// <summary>
    /// 生きている間、開いたモーダル画面を閉じ続ける (閉じた数を数える)
    /// </summary>
    internal class ModalCloser : IDisposable
    {
        /// <summary>
        /// A thread-pool timer, so its callbacks never run on a UI thread and must reach forms
        /// through BeginInvoke.
        /// </summary>
        private readonly System.Threading.Timer m_timer;
        private readonly bool m_yes;
        /// <summary>
        /// Changed with Interlocked, since ticks run on pool threads while tests read Closed from
        /// the UI thread.
        /// </summary>
        private int m_closed;

        public ModalCloser() : this(false)
        {
        }

        /// <param name="yes">「はい」のボタンがあれば押す</param>
        protected ModalCloser(bool yes)
        {
            m_yes = yes;
            // First tick after 300 ms, then every 300 ms, until Dispose.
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
                // Taking a snapshot of OpenForms can throw if forms open or close at the same
                // moment. That tick is skipped and the next one tries again.
                forms = Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (InvalidOperationException)
            {
                return;
            }
            // Only modal forms with a handle are handled, since BeginInvoke needs a window handle.
            foreach (Form form in forms.Where(f => f.Modal && f.IsHandleCreated))
            {
                Form f = form;
                // The close or click runs later on the form's own thread. Closed is increased when
                // the work is queued, not when the form has actually closed.
                f.BeginInvoke((MethodInvoker)delegate
                {
                    // The Yes search looks only at buttons placed directly on the form. A Yes
                    // button is matched by DialogResult.Yes or by text containing "Yes" or "はい";
                    // if none is found, the form is closed instead.
                    Button yes = m_yes ? f.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.Yes || b.Text.Contains("Yes") || b.Text.Contains("はい")) : null;
                    if (yes != null)
                    {
                        yes.PerformClick();
                    }
                    else
                    {
                        f.Close();
                    }
                });
                Interlocked.Increment(ref m_closed);
            }
        }

        public void Dispose()
        {
            // Stops future ticks; work already queued with BeginInvoke may still run.
            m_timer.Dispose();
        }
    }

    /// <summary>
    /// 生きている間、開いたモーダル画面に「はい」で答える (はいのボタンが無ければ閉じる)
    /// </summary>
    internal sealed class YesAnswerer : ModalCloser
    {
        public YesAnswerer() : base(true)
        {
        }
    }

    /// <summary>
    /// 受信器スタンドイン (stubs/md8-standin/start.sh) を起動し、終了時に止める。
    /// Mono の SerialPort が pty を開くには、テストのプロセスに LD_PRELOAD で ptyshim.so が要る
    /// (stubs/md8-standin/start.sh --build が作ってパスを表示する)。
    /// </summary>
    public class Md8StandInFixture : IDisposable
    {
        public string Port { get; private set; }
        public string SilentPort { get; private set; }
        /// <summary>最後に起動した時刻 (送信器の記録はその2時間前から1分毎)</summary>
        public DateTime Started { get; private set; }
        private readonly string m_dir;
        private readonly string m_run;
        private readonly int m_jobSeconds;
        private Process m_silent;

        public Md8StandInFixture() : this(1)
        {
        }

        /// <param name="jobSeconds">受信器の作業 (トリガ) 1つにかかる秒数</param>
        protected Md8StandInFixture(int jobSeconds)
        {
            string preload = Environment.GetEnvironmentVariable("LD_PRELOAD") ?? string.Empty;
            if (!preload.Contains("ptyshim"))
            {
                throw new InvalidOperationException("receiver stand-in tests need LD_PRELOAD=<run dir>/ptyshim.so (build it with stubs/md8-standin/start.sh --build)");
            }
            m_dir = Path.Combine(TestSupport.RepoRoot(), "stubs", "md8-standin");
            m_run = Path.Combine(Path.GetTempPath(), "md8-standin-tests");
            m_jobSeconds = jobSeconds;
            Restart();
            //受信器の無いポート (応答しない pty の組)
            SilentPort = Path.Combine(m_run, "silent");
            // socat links two raw ptys and nothing answers on them, which gives tests a port with
            // no receiver.
            m_silent = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + SilentPort + " pty,raw,echo=0,link=" + SilentPort + "-other")
            {
                UseShellExecute = false,
            });
            // Waits at most 100 × 50 ms = 5 s for socat to create the link, without failing if it
            // never appears.
            for (int i = 0; i < 100 && !File.Exists(SilentPort); i++)
            {
                Thread.Sleep(50);
            }
        }

        /// <summary>スタンドインを止める (ポートが消える)</summary>
        public void Stop()
        {
            Script("stop.sh", string.Empty);
        }

        /// <summary>スタンドインを (止めていれば) 起動し直す。ポートのパスは変わらない</summary>
        public void Restart()
        {
            // The port path is the first line of start.sh output; any further lines are ignored.
            Port = Script("start.sh", "--job-seconds " + m_jobSeconds).Split('\n')[0].Trim();
            Started = DateTime.Now;
        }

        private string Script(string name, string args)
        {
            // The script path and arguments are joined into one argument string for /bin/sh.
            ProcessStartInfo psi = new ProcessStartInfo("/bin/sh", Path.Combine(m_dir, name) + " " + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            psi.EnvironmentVariables["MD8_RUN"] = m_run;
            using (Process p = Process.Start(psi))
            {
                // stderr is read asynchronously while stdout is read to the end, so neither pipe
                // can fill up and block the script.
                var err = p.StandardError.ReadToEndAsync();
                string output = p.StandardOutput.ReadToEnd();
                // A run longer than 300000 ms (5 minutes) or a non-zero exit code throws, with the
                // script's stderr in the message.
                if (!p.WaitForExit(300000) || p.ExitCode != 0)
                {
                    throw new InvalidOperationException(name + " failed: " + err.Result);
                }
                return output;
            }
        }

        public void Dispose()
        {
            try
            {
                if (m_silent != null && !m_silent.HasExited)
                {
                    // Kill can throw InvalidOperationException if socat exits between the check
                    // and the call; that is ignored.
                    m_silent.Kill();
                }
            }
            catch (InvalidOperationException)
            {
            }
            File.Delete(SilentPort);
            File.Delete(SilentPort + "-other");
            Script("stop.sh", string.Empty);
        }
    }
}
