/*
 * Drives the viewer's menu form to check how the reachable local instance and an unreachable one
 * set its title and its five function buttons. Open shows the form so that Load runs, and the
 * local Dispose helper tears the form down without the exit prompt. A server chosen on the search
 * or manual-input screen is passed to the private ConnectSuccessSQLServer by reflection, then read
 * back from the setting file with SettingData. SavedViewerFile restores that file afterwards.
 * Message boxes are read and answered by Answer, which polls for a visible modal form from a
 * WinForms timer while the triggering call runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AnalysisMD;
using Xunit;
using static AnalysisMD.Tests.TestSupport;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// ビューワーのメニュー画面 (frmMenuViwer): 起動時のサーバー確認、サーバー接続、
    /// インスタンスの手入力、取扱い説明書、バージョン情報、終了。Program.Main と同じく GlobalData を渡して表示する。
    /// サーバー選択は設定ファイル MD8Viwer.enc (テストの出力フォルダの Vendor) に書かれるので、
    /// 各テストは元のファイルを戻して終わる。
    /// </summary>
    [Collection("MD8 database")]
    public class ViewerTests
    {
        /// <summary>
        /// Setting file that holds the chosen instance; SavedViewerFile keeps its bytes and
        /// restores them around the tests that change it.
        /// </summary>
        private static readonly string ViewerFile = Path.Combine(new PCData().DEFAULT_SETTINGPATH, "MD8Viwer.enc");
        private static readonly string Local = Environment.MachineName + @"\MD8DATA";
        /// <summary>
        /// Instance the tests expect to fail the server check; its server part, PC99, becomes the
        /// title.
        /// </summary>
        private const string Unreachable = @"PC99\MD8DATA";
        /// <summary>
        /// The five buttons whose Enabled state follows the server check; ButtonStates and All both
        /// use this order.
        /// </summary>
        private static readonly string[] Buttons = { "btnItiran", "btnCSV", "btnGraph", "btnOpSummary", "btnAlarmSummary" };

        #region 補助
        /// <summary>Program.Main と同じ渡し方でメニュー画面を開く (Load でサーバー確認とデータ読込)</summary>
        private static frmMenuViwer Open(string instance)
        {
            GlobalData data = new GlobalData();
            data.Instance = instance;
            data.PC.DBTimeOut = new DBTimeOut();
            frmMenuViwer form = new frmMenuViwer(data);
            form.Show();
            // Show raises Load, which runs the server check; DoEvents lets messages queued during
            // Load run before the caller asserts.
            Application.DoEvents();
            return form;
        }

        /// <summary>終了確認を出さずに閉じる (監視タイマーも止める)</summary>
        private static void Dispose(frmMenuViwer form)
        {
            // m_tmr is a System.Threading.Timer, which fires apart from the form's message loop,
            // so it is disposed first; the null-conditional skips a timer that was never created.
            FieldInfo tmr = typeof(frmMenuViwer).GetField("m_tmr", BindingFlags.Instance | BindingFlags.NonPublic);
            ((System.Threading.Timer)tmr.GetValue(form))?.Dispose();
            form.Dispose();
        }

        /// <summary>サーバー選択の後の処理 (サーバー接続・手入力の両方が呼ぶ)</summary>
        private static void ConnectSuccessSQLServer(frmMenuViwer form, string instance)
        {
            // The method is private, so it is reached by reflection; any exception it throws
            // arrives wrapped in a TargetInvocationException.
            typeof(frmMenuViwer).GetMethod("ConnectSuccessSQLServer", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(form, new object[] { instance });
        }

        /// <summary>action の中で開くモーダル画面を read で読み、answer で閉じる</summary>
        private static string Answer(DialogResult answer, Func<Form, string> read, Action action)
        {
            string text = null;
            // A call that opens a modal form does not return until that form closes, so the timer
            // is started before action and answers the form from Tick every 100 ms.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form modal = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
                if (modal == null) { return; }
                // Stopping first means only the first modal form found is answered; setting
                // DialogResult on a modal form closes it and becomes its result.
                timer.Stop();
                text = read(modal);
                modal.DialogResult = answer;
            };
            timer.Start();
            action();
            timer.Dispose();
            // text stays null if no modal form appeared during action.
            return text;
        }

        /// <summary>メッセージボックスの文 (Mono の MessageBoxForm)</summary>
        private static string MessageText(Form box)
        {
            // Reads the private field msgbox_text by reflection, so this works only on a message
            // box form that has that field.
            return (string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
        }

        private static bool[] ButtonStates(frmMenuViwer form)
        {
            // Returns Enabled in the order of Buttons, so the result compares element by element
            // with All.
            return Array.ConvertAll(Buttons, name => FormDriver.Find<Button>(form, name).Enabled);
        }

        private static bool[] All(bool value)
        {
            return Array.ConvertAll(Buttons, name => value);
        }

        /// <summary>設定ファイルを退避し、終わったら戻す</summary>
        private sealed class SavedViewerFile : IDisposable
        {
            private readonly byte[] m_saved;

            public SavedViewerFile()
            {
                Directory.CreateDirectory(Path.GetDirectoryName(ViewerFile));
                // The original bytes are kept, or null when the file did not exist yet.
                m_saved = File.Exists(ViewerFile) ? File.ReadAllBytes(ViewerFile) : null;
            }

            public void Dispose()
            {
                // A file that did not exist before the test is deleted, leaving the folder as it
                // was.
                if (m_saved != null) { File.WriteAllBytes(ViewerFile, m_saved); }
                else if (File.Exists(ViewerFile)) { File.Delete(ViewerFile); }
            }
        }
        #endregion

        /// <summary>
        /// 接続できるインスタンスなら、タイトルはサーバー名 (\MD8DATA を除く) でボタンは使える。
        /// 接続できなければサーバーエラーを出し、5つのボタンを使えなくする。
        /// </summary>
        [Fact]
        public void Start_ChecksTheServer_ErrorDisablesTheButtons()
        {
            using (new Md8TestEnv())
            using (ModalCloser closer = new ModalCloser())
            {
                frmMenuViwer form = Open(Local);
                try
                {
                    // The title is the instance without \MD8DATA, here the machine name, and no
                    // message box was closed, so the check passed without showing one.
                    Assert.Equal(Environment.MachineName, form.Text);
                    Assert.Equal(All(true), ButtonStates(form));
                    Assert.Equal(0, closer.Closed);
                }
                finally
                {
                    Dispose(form);
                }

                // Load の中のメッセージ (サーバーエラー) は ModalCloser が閉じる
                form = Open(Unreachable);
                try
                {
                    Assert.True(closer.Closed >= 1);
                    // Even though the connection failed, the title still comes from the instance
                    // name.
                    Assert.Equal("PC99", form.Text);
                    Assert.Equal(All(false), ButtonStates(form));
                }
                finally
                {
                    Dispose(form);
                }
            }
        }

        /// <summary>
        /// サーバー検索で選んだインスタンスを保存し、そのインスタンスを確かめてボタンを使えるようにする
        /// </summary>
        [Fact]
        public void ServerSearch_SavesTheChosenInstanceAndEnablesTheButtons()
        {
            using (new SavedViewerFile())
            using (new Md8TestEnv())
            using (ModalCloser closer = new ModalCloser())
            {
                frmMenuViwer form = Open(Unreachable);
                try
                {
                    Assert.Equal(All(false), ButtonStates(form));

                    // サーバー選択OToolStripMenuItem_Click と同じく前回値を渡して検索画面を開く
                    using (frmSQLServerSearch search = new frmSQLServerSearch())
                    {
                        search.pInstanceName = Unreachable;
                        search.Show();
                        ListBox list = FormDriver.Find<ListBox>(search, "lstInstance");
                        // Messages are pumped until the instance list has entries, and only then
                        // is OK pressed.
                        FormDriver.PumpUntil(() => list.Items.Count > 0);
                        FormDriver.Find<Button>(search, "btnOk").PerformClick();
                        Assert.Equal(DialogResult.OK, search.DialogResult);
                        // The assertions below expect the instance returned by the search screen
                        // to be the local one, although the search started from the unreachable
                        // instance.
                        ConnectSuccessSQLServer(form, search.pInstanceName);
                    }

                    // The chosen instance is written to the setting file, and the new check
                    // enables all five buttons again.
                    Assert.Equal(Local, new SettingData().ReadSettingData());
                    Assert.Equal(Environment.MachineName, form.Text);
                    Assert.Equal(All(true), ButtonStates(form));
                }
                finally
                {
                    Dispose(form);
                }
            }
        }

        /// <summary>
        /// 手入力したインスタンスを保存し、確認はそのインスタンスに対して行う
        /// (既定のインスタンスは接続できるので、確認が既定のインスタンスを見るとボタンが使えるままになる)
        /// </summary>
        [Fact]
        public void ManualInstance_SavesItAndChecksThatInstance()
        {
            using (new SavedViewerFile())
            using (new Md8TestEnv())
            using (ModalCloser closer = new ModalCloser())
            {
                frmMenuViwer form = Open(Local);
                try
                {
                    Assert.Equal(All(true), ButtonStates(form));

                    // frmMenuViwer_KeyDown (Shift+Alt+M) と同じ流れ
                    using (frmSQLServerInput input = new frmSQLServerInput())
                    {
                        input.Show();
                        Button ok = FormDriver.Find<Button>(input, "btnOk");
                        // OK starts disabled while the text box is empty.
                        Assert.False(ok.Enabled);
                        // The padded text must come back trimmed, exactly PC99\MD8DATA.
                        FormDriver.Find<TextBox>(input, "txtInstance").Text = "  " + Unreachable + " ";
                        ok.PerformClick();
                        Assert.Equal(DialogResult.OK, input.DialogResult);
                        Assert.Equal(Unreachable, input.pInstanceName);
                        ConnectSuccessSQLServer(form, input.pInstanceName);
                    }

                    // Both saving and checking use the typed instance, so a form that started
                    // connected now shows PC99 and has all five buttons disabled.
                    Assert.Equal(Unreachable, new SettingData().ReadSettingData());
                    Assert.Equal("PC99", form.Text);
                    Assert.Equal(All(false), ButtonStates(form));
                }
                finally
                {
                    Dispose(form);
                }
            }
        }

        /// <summary>取扱い説明書の表示: PDF が無い時はプログラムのメッセージを出す</summary>
        [Fact]
        public void Manual_MissingPdf_ShowsTheMessage()
        {
            const string message = "取扱い説明書が開けません!\r\nファイルが既定の場所に存在しないか,\r\nAcrobatReaderのインストールが必要です。";
            using (new Md8TestEnv())
            {
                frmMenuViwer form = Open(Local);
                try
                {
                    // MessageText reads the box and OK closes it; the same message is expected
                    // from the viewer menu and from frmMenu below.
                    Assert.Equal(message, Answer(DialogResult.OK, MessageText, () => Call(form, "取扱い説明書の表示ToolStripMenuItem_Click")));
                }
                finally
                {
                    Dispose(form);
                }
            }
            // frmMenu is never shown here; its handler is called directly.
            using (frmMenu menu = new frmMenu(new GlobalData(), 1, string.Empty))
            {
                Assert.Equal(message, Answer(DialogResult.OK, MessageText, () => Call(menu, "取扱い説明書の表示ToolStripMenuItem_Click")));
            }
        }

        /// <summary>バージョン情報: ビューワーのバージョン</summary>
        [Fact]
        public void Version_ShowsTheViewerVersion()
        {
            using (new Md8TestEnv())
            {
                frmMenuViwer form = Open(Local);
                try
                {
                    // The version label is read from the modal dialog before OK closes it.
                    string version = Answer(DialogResult.OK, f => FormDriver.Find<Label>(f, "lblVersion").Text, () => Call(form, "バージョン情報AToolStripMenuItem_Click"));
                    Assert.Equal("Version 1.0.0.0", version);
                }
                finally
                {
                    Dispose(form);
                }
            }
        }

        /// <summary>終了: 「いいえ」なら開いたまま、「はい」なら開いている画面ごと閉じる</summary>
        [Fact]
        public void Exit_NoKeepsTheWindow_YesClosesItWithItsScreens()
        {
            using (new Md8TestEnv())
            {
                frmMenuViwer form = Open(Local);
                // The operation-history screen is opened from the menu so that the exit check can
                // see it close along with the menu.
                Call(form, "btnOpSummary_Click");
                Form summary = Application.OpenForms.OfType<frmOpSummary>().Single();
                // Answering No leaves both the menu and the opened summary screen in place.
                Assert.Equal("アプリケーションを終了してよろしいですか？", Answer(DialogResult.No, MessageText, () => Call(form, "終了XToolStripMenuItem_Click")));
                Assert.False(form.IsDisposed);
                Assert.True(summary.Visible);
                // After Yes both forms are disposed, so this test has no Dispose call in a finally
                // block.
                Answer(DialogResult.Yes, MessageText, () => Call(form, "終了XToolStripMenuItem_Click"));
                Assert.True(form.IsDisposed);
                Assert.True(summary.IsDisposed);
            }
        }
    }
}
