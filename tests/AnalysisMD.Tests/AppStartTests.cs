using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AnalysisMD;
using Xunit;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// アプリケーションの起動 (AppProgram と同じく new frmMenu(data, 起動モード, パス) を表示する) と監視。
    /// SQL Server の代用品 (Md8TestEnv) と受信器スタンドイン (Md8StandInFixture) を使う。
    /// 開いたメッセージボックスは「はい」(無ければ閉じる) で答える。
    /// </summary>
    [Collection("MD8 database")]
    public class AppStartTests : IClassFixture<Md8StandInFixture>
    {
        private readonly Md8StandInFixture m_fx;

        public AppStartTests(Md8StandInFixture fx)
        {
            m_fx = fx;
        }

        #region 補助

        private static object Field(object obj, string name)
        {
            return typeof(frmMenu).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
        }

        private static void Call(frmMenu menu, string name)
        {
            typeof(frmMenu).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, new object[] { menu, EventArgs.Empty });
        }

        /// <summary>起動する (Load は Show の中、Shown は後から届く)</summary>
        private static frmMenu Start(int startmode)
        {
            //旧版の設定ファイル (MD.enc) があるとモード1はそこから移行するので消しておく
            new SettingData().EncFileDelete();
            frmMenu menu = new frmMenu(new GlobalData(), startmode, string.Empty);
            menu.Show();
            FormDriver.PumpUntil(() => Field(menu, "m_tmrWatch") != null, 30000);
            Assert.NotNull(Field(menu, "m_tmrWatch"));
            return menu;
        }

        /// <summary>終了 (FormClosing の確認に「はい」と答える)</summary>
        private static void Exit(frmMenu menu)
        {
            menu.Close();
            FormDriver.PumpUntil(() => menu.IsDisposed, 30000);
            Assert.True(menu.IsDisposed);
        }

        private static int Transmitters(frmMenu menu)
        {
            TreeView tree = menu.treeNetwork;
            int n = 0;
            foreach (TreeNode rcv in tree.Nodes[0].Nodes)
            {
                n += ((GlobalData)Field(menu, "m_data")).GetAllNodes(rcv.Nodes).Count;
            }
            return n;
        }

        /// <summary>保存された設定を受信器スタンドインのポートにする</summary>
        private void UsePort()
        {
            Md8TestEnv.Execute("MD8", "UPDATE 設定データ SET 設定値bool = 0 WHERE 項目名称 = 'ポート自動設定'");
            Md8TestEnv.Execute("MD8", "UPDATE 設定データ SET 設定値string = '" + m_fx.Port + "' WHERE 項目名称 = 'シリアルポート'");
            Md8TestEnv.Execute("MD8", "UPDATE 設定データ SET 設定値bool = 0 WHERE 項目名称 = '時計同期設定'");
        }

        #endregion

        /// <summary>
        /// A0 初回起動 (モード0) でデータベースMD8と設定を作り、2回目 (モード1) は保存された設定で受信器の経路ツリーを作る。
        /// 終了は確認して監視を止め、操作履歴に記録する
        /// </summary>
        [Fact]
        public void FirstStartCreatesDatabaseAndSecondStartReadsSettingsBack()
        {
            using (Md8TestEnv env = new Md8TestEnv(false))
            using (YesAnswerer yes = new YesAnswerer())
            {
                frmMenu menu = Start(0);
                Assert.True(Md8TestEnv.Count("SELECT COUNT(*) FROM 設定データ WHERE 項目名称 = 'ポート自動設定'") == 1);
                Assert.Equal(5, Md8TestEnv.Count("SELECT COUNT(*) FROM メールアドレス設定"));
                Exit(menu);
                Assert.Equal(1, Md8TestEnv.Count("SELECT COUNT(*) FROM 操作履歴 WHERE 操作内容 = 'アプリケーションの終了'"));

                UsePort();
                menu = Start(1);
                Assert.Equal(m_fx.Port, ((GlobalData)Field(menu, "m_data")).PC.SerialPort);
                //スタンドインの経路 (3台、同じクラスの他のテストが足した分を含む)
                Assert.True(Transmitters(menu) >= 3);
                Exit(menu);
                //2回目の起動は設定を登録し直さない
                Assert.Equal(1, Md8TestEnv.Count("SELECT COUNT(*) FROM 設定データ WHERE 項目名称 = 'ポート自動設定'"));
                Assert.Equal(5, Md8TestEnv.Count("SELECT COUNT(*) FROM メールアドレス設定"));
                Assert.Equal(2, Md8TestEnv.Count("SELECT COUNT(*) FROM 操作履歴 WHERE 操作内容 = 'アプリケーションの起動'"));
            }
        }

        /// <summary>
        /// 監視: A1 スタンドインに現れた送信器がツリーに入る、A3 警報が警報履歴に入りボタンが点滅する、
        /// A18 警報監視の停止/開始、A19 受信器接点警報クリア、A6 受信器の時計をPCに合わせる、A8 無操作タイムアウトでログアウト
        /// </summary>
        [Fact]
        public void EngineFollowsTheReceiver()
        {
            using (Md8TestEnv env = new Md8TestEnv(false))
            using (YesAnswerer yes = new YesAnswerer())
            {
                Exit(Start(0));
                UsePort();
                frmMenu menu = Start(1);
                try
                {
                    GlobalData data = (GlobalData)Field(menu, "m_data");
                    File.WriteAllLines(Path.Combine(Path.GetDirectoryName(m_fx.Port), "cmd"), new[] { "route 00010005", "alarm 00010003 on" });
                    FormDriver.PumpUntil(() => Transmitters(menu) == 4 && Md8TestEnv.Count("SELECT COUNT(*) FROM 警報履歴 WHERE 送信器ID = 65539") > 0, 40000);
                    Assert.Equal(4, Transmitters(menu));
                    Assert.True(Md8TestEnv.Count("SELECT COUNT(*) FROM 警報履歴 WHERE 送信器ID = 65539") > 0);
                    ctl.FlushButton button = (ctl.FlushButton)Field(menu, "btnWarning");
                    FormDriver.PumpUntil(() => button.Text == "警報発生中", 10000);
                    Assert.Equal("警報発生中", button.Text);

                    //A18
                    Call(menu, "警報監視ToolStripMenuItem_Click");
                    Assert.Equal("警報監視停止中", button.Text);
                    Call(menu, "警報監視ToolStripMenuItem_Click");
                    Assert.Equal("警報監視中", button.Text);

                    //A19 (通信エラーにならない)
                    Call(menu, "警報出力クリアToolStripMenuItem_Click");
                    Assert.False(menu.p_IsWatchError);

                    //A6 時計同期: 監視 (WatchClock) と同じく GetClock で受信器の時計にPCの時計を書く
                    File.WriteAllLines(Path.Combine(Path.GetDirectoryName(m_fx.Port), "cmd"), new[] { "clock -3600" });
                    Thread.Sleep(1500);
                    MethodInfo getclock = typeof(frmMenu).GetMethod("GetClock", BindingFlags.Instance | BindingFlags.NonPublic);
                    PCData read = new PCData();
                    read.ClockSync = false;
                    getclock.Invoke(menu, new object[] { read });
                    Assert.True((DateTime.Now - data.Receivers[0].Receiver.Clock).TotalSeconds > 3000);
                    PCData sync = new PCData();
                    sync.ClockSync = true;
                    getclock.Invoke(menu, new object[] { sync });
                    getclock.Invoke(menu, new object[] { read });
                    Assert.True(Math.Abs((DateTime.Now - data.Receivers[0].Receiver.Clock).TotalSeconds) < 10);

                    //A8
                    data.PC.Passward = "md8";
                    data.Security.TimeOut = 1;
                    data.IsCancelLogin = false;
                    menu.UserTimeOut = 60;
                    FormDriver.PumpUntil(() => data.IsCancelLogin, 5000);
                    Assert.True(data.IsCancelLogin);
                }
                finally
                {
                    Exit(menu);
                }
            }
        }

        /// <summary>
        /// A0 モード2: システムバックアップ (LogDataDb.BackupDB) の *.mdbak から復元して起動する
        /// </summary>
        [Fact]
        public void RestoreModeStartsFromTheBackup()
        {
            using (Md8TestEnv env = new Md8TestEnv(false))
            using (YesAnswerer yes = new YesAnswerer())
            {
                Exit(Start(0));
                UsePort();
                string bak = Path.Combine(env.Work, "md8.bak");
                string mdbak = Path.Combine(env.Work, "md8.mdbak");
                using (LogDataDb db = new LogDataDb())
                {
                    Assert.True(db.BackupDB(bak, mdbak));
                }
                //バックアップの後の変更は復元で消える
                Md8TestEnv.Execute("MD8", "UPDATE 設定データ SET 設定値string = 'COM9' WHERE 項目名称 = 'シリアルポート'");

                frmMenu menu = new frmMenu(new GlobalData(), 2, mdbak);
                menu.Show();
                FormDriver.PumpUntil(() => Field(menu, "m_tmrWatch") != null, 30000);
                Assert.Equal(m_fx.Port, ((GlobalData)Field(menu, "m_data")).PC.SerialPort);
                Exit(menu);
            }
        }

        /// <summary>A22 ログイン画面は標準品パスワードだけを受け付ける</summary>
        [Fact]
        public void LoginAcceptsOnlyTheStandardPassword()
        {
            GlobalData data = new GlobalData();
            data.PC.Passward = "md8";
            using (YesAnswerer closer = new YesAnswerer())
            using (frmLoginStandard login = new frmLoginStandard())
            {
                login.p_data = data;
                login.Show();
                TextBox text = FormDriver.Find<TextBox>(login, "txtPassward");
                text.Text = "wrong";
                login.btnOk.PerformClick();
                Assert.NotEqual(DialogResult.OK, login.DialogResult);
                text.Text = "md8";
                login.btnOk.PerformClick();
                Assert.Equal(DialogResult.OK, login.DialogResult);
            }
            data.PC.Passward = string.Empty;
            Assert.False(new frmLoginStandard { p_data = data }.IsPassward(string.Empty));
        }
    }

    /// <summary>
    /// 生きている間、開いたモーダル画面に「はい」で答える (はいのボタンが無ければ閉じる)
    /// </summary>
    internal sealed class YesAnswerer : IDisposable
    {
        private readonly System.Threading.Timer m_timer;

        public YesAnswerer()
        {
            m_timer = new System.Threading.Timer(state => Answer(), null, 300, 300);
        }

        private static void Answer()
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
                f.BeginInvoke((MethodInvoker)delegate
                {
                    Button yes = f.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.Yes || b.Text.Contains("Yes") || b.Text.Contains("はい"));
                    if (yes != null)
                    {
                        yes.PerformClick();
                    }
                    else
                    {
                        f.Close();
                    }
                });
            }
        }

        public void Dispose()
        {
            m_timer.Dispose();
        }
    }
}
