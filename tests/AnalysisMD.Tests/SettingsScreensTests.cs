using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AnalysisMD.ds;
using Xunit;
using static AnalysisMD.Tests.TestSupport;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// アプリケーションの設定画面 (パスワード変更, バージョン情報, 送信器手動登録,
    /// グループ設定, 受信器設定, 送信器設定)。画面はメニュー画面と同じく p_data/p_Com/p_MenuForm を渡して開き、
    /// ボタンを押す。受信器はスタンドイン、データベースは Md8TestEnv。
    /// </summary>
    [Collection("MD8 database")]
    public class SettingsScreensTests : IClassFixture<Md8StandInFixture>
    {
        private const int T1 = 0x00010001;
        private const int T2 = 0x00010002;
        private readonly Md8StandInFixture m_fx;

        public SettingsScreensTests(Md8StandInFixture fx)
        {
            m_fx = fx;
        }

        //PCComSetting と同じく、ポートを設定して自動検索で受信器を確かめた ComMD
        private ComMD Com()
        {
            ComMD com = new ComMD();
            com.PC.AutoPort = false;
            com.PC.SerialPort = m_fx.Port;
            com.PC.BaudRate = 115200;
            com.IsErrorMessage = false;
            Assert.Equal(m_fx.Port, com.PortAutoSerach());
            return com;
        }

        private static void Click(Form form, string name)
        {
            FormDriver.Find<Button>(form, name).PerformClick();
            // DoEvents runs work that the click queued on the message loop, such as BeginInvoke
            // calls, before the caller asserts.
            Application.DoEvents();
        }

        /// <summary>
        /// Covers the round trip from receiver to form to receiver, PC.TbRcv and the database. The
        /// check after the using block reads the receiver again, so the written monitor and
        /// key-lock values must persist beyond the form.
        /// </summary>
        [Fact]
        public void ReceiverSetting_ReadsWritesAndSavesTheName()
        {
            using (new Md8TestEnv())
            using (ModalCloser closer = new ModalCloser())
            {
                GlobalData data = new GlobalData();
                ComMD com = Com();
                TotalFlag flag = new TotalFlag();
                using (frmMenu menu = Menu(data))
                using (frmReceiverSetting form = new frmReceiverSetting())
                {
                    // 受信器設定ToolStripMenuItem_Click と同じ渡し方
                    form.TotalFlag = flag;
                    form.PC = data.PC;
                    form.p_MenuForm = menu;
                    form.p_Com = com;
                    form.p_data = data;
                    Label id = FormDriver.Find<Label>(form, "lblID");
                    form.Show();
                    // The ID label stays empty until the form has read the receiver, so this wait
                    // marks the end of loading.
                    FormDriver.PumpUntil(() => id.Text != string.Empty);
                    Assert.Equal("FE0001", id.Text);

                    NumericUpDown monitor = FormDriver.Find<NumericUpDown>(form, "numMonitor");
                    Assert.Equal(60, monitor.Value);
                    monitor.Value = 30;
                    FormDriver.Find<CheckBox>(form, "chkKeyLock").Checked = true;
                    FormDriver.Find<TextBox>(form, "txtName").Text = "本社受信器";
                    Click(form, "btnOk");

                    Assert.Equal(DialogResult.OK, form.DialogResult);
                    // WriteReadReceiver holds what the OK handler sent. The label text "FE0001"
                    // and the numeric ID 0x00FE0001 are the same receiver ID in two forms.
                    ReceiverData written = form.WriteReadReceiver;
                    Assert.Equal(0x00FE0001, written.ID);
                    Assert.Equal(30, written.Monitor);
                    Assert.True(written.KeyLock);
                    Assert.Equal("本社受信器", written.Name);
                    // メニュー画面が読む PC.TbRcv とデータベース
                    Assert.Equal("本社受信器", ((dsLogData.受信器設定Row)data.PC.TbRcv.Rows.Find(0x00FE0001)).受信器名称);
                    // A separate LogDataDb reads the table again, so this check proves the name
                    // was committed and did not only change the in-memory table.
                    using (LogDataDb db = new LogDataDb())
                    {
                        Assert.Equal("本社受信器", ((dsLogData.受信器設定Row)db.ReadReciverData().Rows.Find(0x00FE0001)).受信器名称);
                    }
                }
                // 受信器に残っている
                ReceiverData check = new ReceiverData();
                Assert.True(com.MonitorRead(check));
                Assert.True(com.ReceiverKeyLockPolarityRead(check));
                Assert.Equal(30, check.Monitor);
                Assert.True(check.KeyLock);
                // Zero closed dialogs means the OK path showed no message box.
                Assert.Equal(0, closer.Closed);
            }
        }

        /// <summary>
        /// Writes CH1 upper limits, then checks that a second form, built on a fresh tree node,
        /// reads them back from the receiver. The history row is expected exactly once, with the ID
        /// in its hex form "10001".
        /// </summary>
        [Fact]
        public void TransmitterSetting_AppliesCH1AlarmsAndReadsThemBack()
        {
            using (new Md8TestEnv())
            using (new YesAnswerer())
            {
                GlobalData data = new GlobalData();
                ComMD com = Com();
                ExTreeNode[] terminals = { TerminalNode(T1) };
                using (frmMenu menu = Menu(data))
                using (System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer())
                {
                    // メニュー画面と同じ ComMD。端末フラグは監視と同じく通信していない間に読む
                    // 待ちは画面の中で回るので、終わらない時はキャンセルを押して抜ける
                    typeof(frmMenu).GetField("m_com", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(menu, com);
                    // Sixty seconds after the start, the tick presses Cancel on any open
                    // transmitter-setting form. Without that, a wait loop inside the form could
                    // keep the test from ever returning.
                    DateTime deadline = DateTime.Now.AddSeconds(60);
                    watch.Interval = 200;
                    // The 200 ms tick polls terminal flags only while the menu is not watching,
                    // which mirrors the menu's own watch cycle that the form waits on.
                    watch.Tick += delegate
                    {
                        if (DateTime.Now > deadline)
                        {
                            Application.OpenForms.OfType<frmTransmitterSetting>().ToList().ForEach(f => FormDriver.Find<Button>(f, "btnCancel").PerformClick());
                        }
                        else if (!menu.p_IsWatch)
                        {
                            com.TerminalFlagAllRead(terminals, new TotalFlag());
                        }
                    };
                    watch.Start();
                    using (frmTransmitterSetting form = TransmitterSetting(menu, data, com, terminals[0]))
                    {
                        ucCH ch1 = FormDriver.Find<ucCH>(form, "ucCH1");
                        Assert.Equal("10.0", ch1.txtHi.Text);
                        Assert.False(ch1.chkHiHi.Checked);
                        ch1.txtHi.Text = "12.5";
                        ch1.chkHiHi.Checked = true;
                        ch1.txtHiHi.Text = "30.0";
                        // 「設定を適用しますか」は YesAnswerer が「はい」で答える
                        Click(form, "btnWrite");
                        Assert.Equal("書込完了", FormDriver.Find<Label>(form, "lblStatus").Text);
                    }
                    // ツリーの送信器データを持たない新しい画面で受信器から読み直す
                    terminals[0] = TerminalNode(T1);
                    // A new ExTreeNode carries no transmitter data, so the values checked below
                    // can only come from the receiver.
                    using (frmTransmitterSetting form = TransmitterSetting(menu, data, com, terminals[0]))
                    {
                        ucCH ch1 = FormDriver.Find<ucCH>(form, "ucCH1");
                        Assert.True(ch1.chkHi.Checked);
                        Assert.Equal("12.5", ch1.txtHi.Text);
                        Assert.True(ch1.chkHiHi.Checked);
                        Assert.Equal("30.0", ch1.txtHiHi.Text);
                    }
                }
                // Counts rows in the operation history for this change; one write must leave
                // exactly one entry.
                Assert.Equal(1, Md8TestEnv.Count("SELECT COUNT(*) FROM 操作履歴 WHERE 操作内容 = '送信器ID：「10001」 設定変更'"));
            }
        }

        //ツリーと同じ親子: 受信器 → 送信器 (機種はIDのビット16～23)
        private static ExTreeNode TerminalNode(int id)
        {
            // Builds a two-level chain with image index 1 for the receiver and 2 for the
            // transmitter, so the terminal's Level is 1.
            ExTreeNode receiver = new ExTreeNode();
            receiver.ImageIndex = 1;
            ExTreeNode terminal = new ExTreeNode();
            terminal.ImageIndex = 2;
            terminal.Transmitter.ID = id;
            terminal.Transmitter.Version = 3;
            // Model is taken from bits 16 to 23, for example 0x00010001 >> 16 = 0x0001, which
            // casts to 1.
            terminal.Transmitter.Type = (byte)(id >> 16);
            receiver.Nodes.Add(terminal);
            return terminal;
        }

        //送信器設定ToolStripMenuItem_Click と同じ渡し方で開き、最初の読み込みを待つ
        private static frmTransmitterSetting TransmitterSetting(frmMenu menu, GlobalData data, ComMD com, ExTreeNode node)
        {
            frmTransmitterSetting form = new frmTransmitterSetting();
            form.ReadNod = node;
            form.PC = data.PC;
            form.User = data.User;
            form.Group = data.Group;
            // For a TerminalNode chain Level is 1, so TerminalLevel is 0; for RouteOneTerminal it
            // is 2 - 1 = 1.
            form.TerminalLevel = node.Level - 1;
            form.p_MenuForm = menu;
            form.p_Com = com;
            form.p_data = data;
            form.TotalFlag = new TotalFlag();
            Label status = FormDriver.Find<Label>(form, "lblStatus");
            form.Show();
            // Waits up to 30 s for the read-complete status. The assertion after it turns a
            // timeout into a test failure instead of a form with half-loaded values.
            FormDriver.PumpUntil(() => status.Text == "読込完了", 30000);
            Assert.Equal("読込完了", status.Text);
            return form;
        }

        /// <summary>
        /// No Md8TestEnv is used here, because the trigger count is checked only on the receiver.
        /// The one closed dialog is the completion message shown after OK.
        /// </summary>
        [Fact]
        public void TriggerNum_FromReceiverSetting_IsWrittenToTheReceiver()
        {
            using (ModalCloser closer = new ModalCloser())
            {
                GlobalData data = new GlobalData();
                ComMD com = Com();
                using (frmMenu menu = Menu(data))
                using (frmTriggerNum form = new frmTriggerNum())
                {
                    form.p_MenuForm = menu;
                    form.p_Com = com;
                    form.p_data = data;
                    form.Show();
                    // An empty combo text means the current value has not yet been read from the
                    // receiver.
                    FormDriver.PumpUntil(() => form.cmbTrigger.Text != string.Empty);
                    form.cmbTrigger.Text = "4";
                    Click(form, "btnOk");
                    // 「設定を適用しました。」は ModalCloser が閉じる
                    Assert.Equal(1, closer.Closed);
                }
                ReceiverData check = new ReceiverData();
                // Reads the receiver directly after the form is disposed, so the value 4 must have
                // been sent and not only kept in the form.
                Assert.True(com.ReceiverTriggerNumProcessModeRead(check));
                Assert.Equal(4, check.TriggerNum);
            }
        }

        /// <summary>
        /// Checks that manual registration skips an ID the tree already holds, adds a new ID, and
        /// that the Reg button follows the detected count passed in by the caller.
        /// </summary>
        [Fact]
        public void ManualRegTrn_RegistersTheIDAndFollowsTheDetectedCount()
        {
            using (ModalCloser closer = new ModalCloser())
            {
                GlobalData data = new GlobalData();
                ComMD com = Com();
                TotalFlag flag = new TotalFlag();
                Assert.True(com.TerminalCountRead(flag));
                Assert.True(com.NoTerminalCountRead(flag));
                int before = flag.NoTerminalCount;
                ExTreeNode registered = new ExTreeNode();
                registered.Transmitter.ID = T1;
                // data.Terminals holds T1, so a manual registration of T1 is expected to be
                // treated as already on a route.
                data.Terminals = new[] { registered };
                using (frmMenu menu = Menu(data))
                using (frmManualRegTrn form = new frmManualRegTrn())
                {
                    form.p_data = data;
                    form.p_Com = com;
                    form.p_MenuForm = menu;
                    // An empty array means no nodes are known to be without a transmitter.
                    form.p_NoTransmitterNode = new ExTreeNode[0];
                    form.Flag = flag;
                    form.Show();
                    Application.DoEvents();
                    TextBox id = FormDriver.Find<TextBox>(form, "txtID");
                    Button reg = FormDriver.Find<Button>(form, "btnReg");

                    // 経路に登録済みの送信器は送らない
                    id.Text = T1.ToString("X");
                    // Each click ends in a message box. The wait for Closed to reach 1 (and 2
                    // later) makes sure that message was shown and closed before the count is
                    // read.
                    Click(form, "btnReg");
                    FormDriver.PumpUntil(() => closer.Closed >= 1, 3000);
                    Assert.True(com.NoTerminalCountRead(flag));
                    Assert.Equal(before, flag.NoTerminalCount);

                    // "1000A" is not in data.Terminals, so the receiver's no-terminal count should
                    // rise by exactly one, and the ID box is cleared afterwards.
                    id.Text = "1000A";
                    Click(form, "btnReg");
                    FormDriver.PumpUntil(() => closer.Closed >= 2, 3000);
                    Assert.True(com.NoTerminalCountRead(flag));
                    Assert.Equal(before + 1, flag.NoTerminalCount);
                    Assert.Equal(string.Empty, id.Text);

                    // ComFlag が検出数を渡す
                    form.RegEnable(60);
                    Assert.False(reg.Enabled);
                    form.RegEnable(flag.TerminalCount);
                    Assert.True(reg.Enabled);
                }
            }
        }

        [Fact]
        public void Version_ShowsTheApplicationAndTheReceiverVersion()
        {
            ComMD com = Com();
            using (frmMenu menu = Menu(new GlobalData()))
            using (frmVersion form = new frmVersion())
            {
                form.p_MenuForm = menu;
                form.p_Com = com;
                form.p_data = new GlobalData();
                form.Show();
                Application.DoEvents();
                Assert.Equal("Ver.2.16 (コマンド体系2)", FormDriver.Find<Label>(form, "lblReceiverVersion").Text);
                Assert.Equal("Version 1.0.0.0", FormDriver.Find<Label>(form, "lblVersion").Text);
            }
        }

        /// <summary>
        /// Sets, rejects, changes and then tries to clear the password. Each check of the saved
        /// value goes through SavedPassward, which reads the database the same way a fresh start
        /// does.
        /// </summary>
        [Fact]
        public void Passward_SetChangeAndClear_AreSavedForTheNextStart()
        {
            using (new Md8TestEnv())
            using (ModalCloser closer = new ModalCloser())
            {
                GlobalData data = new GlobalData();
                PCData pc = data.PC;

                // An empty current password is accepted while none is set. Assert.Same then proves
                // that the form changed data.PC in place and did not replace the object.
                Passward(data, string.Empty, "abc123", "abc123");
                Assert.Same(pc, data.PC);
                Assert.Equal("abc123", data.PC.Passward);
                Assert.Equal("abc123", SavedPassward());

                // 現在のパスワードが違う・確認が違う時は変えない
                Passward(data, "wrong", "xyz", "xyz");
                // A wrong current password, and a confirmation that differs ("xyz" against "xy"),
                // each show one message box and leave the stored value alone.
                Passward(data, "abc123", "xyz", "xy");
                // Two closed dialogs at this point mean the first successful set showed none.
                Assert.Equal(2, closer.Closed);
                Assert.Equal("abc123", SavedPassward());

                Passward(data, "abc123", "xyz", "xyz");
                Assert.Equal("xyz", SavedPassward());

                // 解除 (確認は ModalCloser が閉じるので「いいえ」扱い → そのまま)
                Passward(data, "xyz", string.Empty, string.Empty);
                // The third closed dialog is the clear confirmation. ModalCloser closes it without
                // pressing Yes, so the password stays "xyz".
                Assert.Equal(3, closer.Closed);
                Assert.Equal("xyz", data.PC.Passward);
            }
        }

        /// <summary>
        /// Opens a fresh menu and password form for every attempt and disposes both afterwards, so
        /// no state carries between attempts except what is in data and the database.
        /// </summary>
        private static void Passward(GlobalData data, string current, string newpassward, string check)
        {
            using (frmMenu menu = Menu(data))
            using (frmPassward form = new frmPassward())
            {
                form.p_MenuForm = menu;
                form.p_data = data;
                form.Show();
                Application.DoEvents();
                FormDriver.Find<TextBox>(form, "txtPassward").Text = current;
                FormDriver.Find<TextBox>(form, "txtNewPassward").Text = newpassward;
                FormDriver.Find<TextBox>(form, "txtChkPassward").Text = check;
                Click(form, "btnOk");
            }
        }

        //次の起動と同じく GetALLSettingData で読む
        private static string SavedPassward()
        {
            using (LogDataDb db = new LogDataDb())
            {
                // GetALLSettingData fills db.Data, so it needs a fresh GlobalData assigned first.
                // The password is then read from that copy, not from the test's own data.
                db.Data = new GlobalData();
                db.GetALLSettingData();
                return db.Data.PC.Passward;
            }
        }

        //ツリーと同じ親子: パソコン → 受信器 → 送信器T1 (経路1、中継なし)
        private static ExTreeNode RouteOneTerminal()
        {
            // Builds a three-level chain, PC to receiver to transmitter, so the terminal's Level
            // is 2 and TerminalLevel becomes 1.
            ExTreeNode pc = new ExTreeNode();
            ExTreeNode receiver = new ExTreeNode();
            receiver.ImageIndex = 1;
            ExTreeNode terminal = new ExTreeNode();
            terminal.ImageIndex = 2;
            terminal.Transmitter.ID = T1;
            pc.Nodes.Add(receiver);
            receiver.Nodes.Add(terminal);
            return terminal;
        }

        //無線テスト通信ToolStripMenuItem1_Click と同じ渡し方で開く
        private static void ShowManualCom(frmManualCom form, ExTreeNode terminal, TotalFlag flag, frmMenu menu, ComMD com, GlobalData data)
        {
            form.Terminal = terminal;
            form.Flag = flag;
            form.p_MenuForm = menu;
            form.p_Com = com;
            form.p_data = data;
            // TerminalLevel is one less than the node's depth, as on the transmitter-setting
            // screen.
            form.TerminalLevel = terminal.Level - 1;
            form.Show();
        }

        /// <summary>
        /// Runs a full manual communication to the end. The button turning into "閉じる" marks
        /// completion, and the transmitter info with battery level 4 must land on terminal.Info.
        /// </summary>
        [Fact]
        public void ManualCom_WritesTheRouteAndShowsTheTransmitterInfo()
        {
            GlobalData data = new GlobalData();
            ComMD com = Com();
            TotalFlag flag = new TotalFlag();
            ExTreeNode terminal = RouteOneTerminal();
            using (frmMenu menu = Menu(data))
            using (frmManualCom form = new frmManualCom())
            using (System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer())
            {
                // メニュー画面の監視と同じく、通信していない間にマニュアル通信フラグを読む
                // 待ちはフォームの中で回るので、終わらない時はキャンセルを押して抜ける
                DateTime deadline = DateTime.Now.AddSeconds(30);
                Button cancel = FormDriver.Find<Button>(form, "btnCancel");
                watch.Interval = 200;
                watch.Tick += delegate
                {
                    // After the 30 s deadline Cancel is pressed, but only while the button is not
                    // already "閉じる". A finished form is then left alone so its result can be
                    // checked.
                    if (DateTime.Now > deadline && cancel.Text != "閉じる")
                    {
                        cancel.PerformClick();
                    }
                    else if (!menu.p_IsWatch)
                    {
                        com.ManualFlagRead(flag);
                    }
                };
                watch.Start();
                ShowManualCom(form, terminal, flag, menu, com, data);
                // The watch timer keeps ticking during this wait. It is stopped right after so it
                // cannot poll flags once the assertions begin.
                FormDriver.PumpUntil(() => cancel.Text == "閉じる", 30000);
                watch.Stop();

                Assert.Equal("閉じる", cancel.Text);
                Assert.Equal("通信完了", FormDriver.Find<Label>(form, "lblStatus").Text);
                Assert.NotNull(terminal.Info);
                Assert.Equal(4, terminal.Info.Battery);
            }
        }

        /// <summary>
        /// Presses Cancel once the status shows "通信中" and expects the form to dispose itself. The
        /// menu must leave manual mode, and no transmitter info may be read.
        /// </summary>
        [Fact]
        public void ManualCom_CancelWhileCollecting_EndsTheManualModeAndReadsNoInfo()
        {
            GlobalData data = new GlobalData();
            ComMD com = Com();
            TotalFlag flag = new TotalFlag();
            ExTreeNode terminal = RouteOneTerminal();
            using (frmMenu menu = Menu(data))
            using (frmManualCom form = new frmManualCom())
            using (System.Windows.Forms.Timer watch = new System.Windows.Forms.Timer())
            {
                // 送信器が収集を始めて「通信中」になったら中止を押す
                Button cancel = FormDriver.Find<Button>(form, "btnCancel");
                Label status = FormDriver.Find<Label>(form, "lblStatus");
                watch.Interval = 200;
                watch.Tick += delegate
                {
                    // The IsDisposed check keeps the tick from pressing Cancel on a form that has
                    // already closed.
                    if (status.Text == "通信中" && !form.IsDisposed)
                    {
                        cancel.PerformClick();
                    }
                    else if (!menu.p_IsWatch)
                    {
                        com.ManualFlagRead(flag);
                    }
                };
                watch.Start();
                ShowManualCom(form, terminal, flag, menu, com, data);
                // Disposal of the form, not a status text, is the end condition of this test.
                FormDriver.PumpUntil(() => form.IsDisposed, 30000);
                watch.Stop();

                Assert.True(form.IsDisposed);
                // 監視がマニュアル通信フラグを読み続けることはなく、送信器情報も読まない
                Assert.False((bool)Field(menu, "m_isManual"));
                // Battery 0 means Info was never filled from the transmitter.
                Assert.Equal(0, terminal.Info.Battery);
            }
        }

        [Fact]
        public void GroupSetting_RenamesGroupsAndAssignsTransmitters()
        {
            GlobalData data = new GlobalData();
            // Two transmitter rows produce the two grid rows checked below, in the order they are
            // added (T1, then T2).
            PCData pc = new PCData();
            foreach (int id in new[] { T1, T2 })
            {
                dsLogData.送信器設定Row row = pc.TbTrn.New送信器設定Row();
                row.送信器ID = id;
                row.送信器名称 = "送信器" + id.ToString("X");
                pc.TbTrn.Add送信器設定Row(row);
            }
            GroupData group = new GroupData();
            group.GroupName1 = "グループ1";
            group.GroupName2 = "グループ2";
            group.GroupName3 = "グループ3";
            group.GroupName4 = "グループ4";
            group.GroupName5 = "グループ5";
            group.GroupName6 = "グループ6";
            using (frmMenu menu = Menu(data))
            using (frmGroupSetting form = new frmGroupSetting())
            {
                // btnGroup_Click と同じ渡し方
                form.p_MenuForm = menu;
                // The form receives clones. The check that the original group still holds "グループ3"
                // proves the edits stay in the form's own copies.
                form.PC = pc.Clone();
                form.Group = group.Clone();
                form.Terminals = new ExTreeNode[0];
                form.Show();
                Application.DoEvents();
                FormDriver.Find<TextBox>(form, "txtGroup3").Text = "冷凍庫";
                DataGridView grid = FormDriver.Find<DataGridView>(form, "dgvGroup");
                Assert.Equal(2, grid.Rows.Count);
                // The cell value is "number:name", and the leading 3 is the group number expected
                // on T2's row.
                grid.Rows[1].Cells["colグループ"].Value = "3:冷凍庫";
                Click(form, "btnOk");

                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("冷凍庫", form.Group.GroupName3);
                Assert.Equal("グループ3", group.GroupName3);
                dsLogData.送信器設定Row[] rows = (dsLogData.送信器設定Row[])form.PC.TbTrn.Select();
                Assert.Equal(1, rows[0].グループ番号);
                Assert.Equal(3, rows[1].グループ番号);
                // GroupID is keyed by the decimal text of the ID, so for T2 the key is "65538".
                Assert.Equal(3, Convert.ToInt32(form.Group.GroupID[T2.ToString()]));
                // GetData must hand back the same Group object that the form edited, not a new
                // one.
                Assert.Same(form.Group, form.GetData().Group);
            }
        }
    }
}
