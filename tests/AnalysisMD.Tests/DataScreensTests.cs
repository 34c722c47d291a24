/*
 * Drives the data screens against the MD8 database by building the menu and its child forms, then
 * calling their private handlers by name instead of clicking. DataWithLogs seeds transmitter 100
 * with four readings and 101 with two, both with an interval argument of 600 from T0; the menu,
 * export and backup tests all rely on that shape. The export test writes one file that the next
 * two blocks import into fresh databases, so its three blocks must run in order. Each block makes
 * its own Md8TestEnv and disposes the menu itself. The second class starts the application twice
 * and collects logs through the fixture's port.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static AnalysisMD.Tests.TestSupport;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// アプリケーションのデータ画面 (一覧・収録データ収集・CSV出力・トレンドグラフ・分割・結合・データ転送・バックアップ)。
    /// メニュー画面は frmMenu_Load と同じく InitData で子画面を作り (ポート・タイマは開かない)、
    /// 画面はメニューと同じ設定 (p_MenuForm, p_data) で作って、ボタンが呼ぶメソッドを呼ぶ。
    /// </summary>
    [Collection("MD8 database")]
    public class DataScreensTests
    {
        /// <summary>
        /// Fixed reference time: every seeded row, period and split boundary is an offset from it,
        /// so changing it shifts all expected values together.
        /// </summary>
        static readonly DateTime T0 = new DateTime(2026, 12, 1, 10, 0, 0);

        #region 準備
        /// <summary>
        /// Reads the menu's private m_frm holder, so the tests inspect the same form instances that
        /// the menu handlers open.
        /// </summary>
        private static frmMenu.ChildForm Forms(frmMenu menu)
        {
            return (frmMenu.ChildForm)Field(menu, "m_frm");
        }

        /// <summary>2台の送信器 (100: 4件, 101: 2件) の収録データを持つ共通データ</summary>
        private static GlobalData DataWithLogs()
        {
            // The settings folder must exist before saving, and each Save is asserted to return
            // string.Empty before the test goes on. Terminals is then rebuilt without readings, so
            // the screens list both transmitters.
            GlobalData data = new GlobalData();
            Directory.CreateDirectory(data.PC.DEFAULT_SETTINGPATH);
            Assert.Equal(string.Empty, Md8TestEnv.Save(data.PC, Md8TestEnv.Terminal(100, 600, T0, 20f, 21f, 22f, 23f)));
            Assert.Equal(string.Empty, Md8TestEnv.Save(data.PC, Md8TestEnv.Terminal(101, 600, T0, 30f, 31f)));
            data.Terminals = new[] { Md8TestEnv.Terminal(100, 600, T0), Md8TestEnv.Terminal(101, 600, T0) };
            // 受信器の時刻 (アプリは起動時に GetDateTime で読む)
            data.PC.BaseTime = T0.AddHours(1);
            return data;
        }

        private static string History(string content)
        {
            // Returns 詳細情報 of the history row whose 操作内容 equals content, so tests can check that
            // an action was logged with the file path in its detail.
            return Convert.ToString(Md8TestEnv.Execute("MD8", "SELECT 詳細情報 FROM 操作履歴 WHERE 操作内容 = '" + content + "'"));
        }

        private static string StatusText(Form form)
        {
            // Export, import, transfer and backup screens report their outcome in this label, and
            // the tests compare it with exact messages.
            return ((Label)Field(form, "lblStatus")).Text;
        }
        #endregion

        #region メニュー (一覧, 収録データ収集, CSV出力, トレンドグラフ, 操作履歴, 警報履歴)
        [Fact]
        public void MenuHandlers_OpenEachScreenOnceWithStatusTexts()
        {
            using (new Md8TestEnv())
            using (new ModalCloser())
            {
                // Uses the seeded data so the collection screen has two transmitters to list and
                // the period counts below have rows to work from.
                GlobalData data = DataWithLogs();
                frmMenu menu = Menu(data);
                try
                {
                    // Each name is joined to the handler suffix, so it must match a menu item's
                    // field name exactly. This list differs from the hover list further down.
                    string[] items = { "一覧", "収録データ収集", "CSVコピー出力", "トレンドグラフ", "操作履歴", "警報履歴" };
                    foreach (string item in items)
                    {
                        Call(menu, item + "ToolStripMenuItem_Click", menu, EventArgs.Empty);
                        // Lets each shown form process its messages before the next item is
                        // clicked.
                        Application.DoEvents();
                    }
                    frmMenu.ChildForm f = Forms(menu);
                    Form[] opened = { f.Itiran, f.DataRead, f.CsvExport, f.TrendGraph, f.OperationSummary, f.ArarmSummary };
                    foreach (Form form in opened)
                    {
                        Assert.True(form.Visible, form.Name);
                    }
                    // Both screens are expected in app mode when they are opened from the menu.
                    Assert.True(f.Itiran.IsAppMode);
                    Assert.True(f.TrendGraph.IsAppMode);

                    // 表示中はもう一度選んでも同じ画面 (前面に出すだけ)
                    frmItiran itiran = f.Itiran;
                    // Clicking again while the list is shown must keep the same instance, not
                    // create a second one.
                    Call(menu, "一覧ToolStripMenuItem_Click", menu, EventArgs.Empty);
                    Assert.Same(itiran, f.Itiran);

                    // 収録データ収集画面には送信器が並ぶ
                    DataGridView grid = (DataGridView)Field(f.DataRead, "dgvTransmitterItiran");
                    // One row for each transmitter in data.Terminals.
                    Assert.Equal(2, grid.RowCount);
                    Assert.Equal("65", grid.Rows[1].Cells[2].Value);

                    // 期間指定の収集数は送信器ごとの収録間隔から (100: 期間より前の行 10分, 101: 期間内の行 5分)
                    Assert.Equal(string.Empty, Md8TestEnv.Save(data.PC, Md8TestEnv.Terminal(101, 300, T0.AddMinutes(40), 32f, 33f)));
                    // Nodes are built here rather than taken from data.Terminals, and
                    // InitDataSetting writes TotalNum into them.
                    ExTreeNode[] chosen = { Md8TestEnv.Terminal(100, 600, T0), Md8TestEnv.Terminal(101, 600, T0) };
                    chosen[0].LogData.LastDate = T0.AddDays(1);
                    // The period option is selected before InitDataSetting, so the counts asserted
                    // below are the period-based ones.
                    f.DataRead.rdoPeriod.Checked = true;
                    Assert.True((bool)Call(f.DataRead, "InitDataSetting", chosen, T0.AddMinutes(35), T0.AddMinutes(55)));
                    // With 100 at ten minutes and 101 at five, as the note above states, the
                    // 20-minute span from 35 to 55 minutes gives 20/10+1 = 3 and 20/5+1 = 5, which
                    // are the expected counts.
                    Assert.Equal(new[] { 3, 5 }, new[] { chosen[0].LogData.TotalNum, chosen[1].LogData.TotalNum });

                    // 基準時刻が0時台なら、期間の初期値は前日の23時から
                    data.PC.BaseTime = new DateTime(2026, 12, 2, 0, 30, 0);
                    // Reruns the load handler after moving the base time to half past midnight.
                    // The start picker should then fall on the previous day at hour 23, so the
                    // default period reaches back across midnight.
                    Call(f.DataRead, "frmDataRead_Load");
                    uc.ucPeriod period = (uc.ucPeriod)Field(f.DataRead, "ucPeriod");
                    Assert.Equal(new DateTime(2026, 12, 1), period.dtStart.Value.Date);
                    Assert.Equal("23", period.ucStartTime.cmbHour.Text);

                    // ステータスバー
                    ToolStripStatusLabel status = (ToolStripStatusLabel)Field(menu, "statuslabel1");
                    // The hover handlers use different names (データ収集, CSV出力, 終了). Each enter must
                    // set some text, and each leave must clear it back to empty.
                    string[] enter = { "一覧", "データ収集", "CSV出力", "トレンドグラフ", "終了" };
                    foreach (string item in enter)
                    {
                        Call(menu, item + "ToolStripMenuItem_MouseEnter", menu, EventArgs.Empty);
                        Assert.NotEqual(string.Empty, status.Text);
                        Call(menu, item + "ToolStripMenuItem_MouseLeave", menu, EventArgs.Empty);
                        Assert.Equal(string.Empty, status.Text);
                    }

                    // Closes every screen before the menu is disposed in finally.
                    foreach (Form form in opened)
                    {
                        form.Close();
                    }
                }
                finally
                {
                    // Runs even when an assertion fails, so a failed test does not leave the menu
                    // alive for the next one.
                    menu.Dispose();
                }
            }
        }
        #endregion

        #region 分割・結合
        [Fact]
        public void Export_WritesEncryptedFile_DeletesExported_AndImportJoinsIntoSecondDatabase()
        {
            // A unique folder per run means a split file from an earlier run cannot be mistaken
            // for this one. The folder is removed in finally.
            string dir = Path.Combine(Path.GetTempPath(), "md8split-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string file = Path.Combine(dir, "split.md8");
            try
            {
                using (new Md8TestEnv())
                {
                    GlobalData data = DataWithLogs();
                    frmMenu menu = Menu(data);
                    using (frmExport export = new frmExport())
                    {
                        export.p_MenuForm = menu;
                        Handle(export);
                        export.p_data = data;
                        Call(export, "frmExport_Load", export, EventArgs.Empty);
                        ((DateTimePicker)Field(export, "dtEnd")).Value = T0.AddMinutes(10);
                        // Selects every transmitter, so SelectTerminals returns both.
                        Call(export, "btnAlltransmitter_Click", export, EventArgs.Empty);
                        export.p_ExportPath = file;

                        // 件数の確認 (frmExport が分割前に呼ぶ)
                        int id = 0;
                        // Calls the same count check with the same end time and terminals. id
                        // starts at 0 and is passed by ref.
                        Assert.Equal(2, menu.ExportDataNumCheck(T0.AddMinutes(10), data.Terminals, ref id));

                        ExTreeNode[] terminals = (ExTreeNode[])Call(export, "SelectTerminals");
                        Assert.Equal(2, terminals.Length);
                        // Must return true, leave the completion message and clear p_IsExport once
                        // it has finished.
                        Assert.True((bool)Call(export, "ExportFile", terminals, true));
                        Assert.Equal("ファイル分割を完了しました", StatusText(export));
                        Assert.False(menu.p_IsExport);
                    }
                    // 暗号化されたファイル (平文のCSVではない)、作業用の temp.csv は残らない
                    Assert.True(File.Exists(file));
                    // Reading the file as Shift_JIS and not finding the header text 送信器ID shows it
                    // was not written as plain CSV.
                    Assert.DoesNotContain("送信器ID", File.ReadAllText(file, System.Text.Encoding.GetEncoding("Shift_JIS")));
                    Assert.False(File.Exists(Path.Combine(data.PC.DEFAULT_SETTINGPATH, "temp.csv")));
                    // 分割した 10:10 以前は削除
                    Assert.Equal(2, Md8TestEnv.Count("SELECT COUNT(*) FROM 収録データ WHERE 送信器ID = 100"));
                    Assert.Equal(0, Md8TestEnv.Count("SELECT COUNT(*) FROM 収録データ WHERE 送信器ID = 101"));
                    // データの無くなった送信器の単位は送信器単位一覧から消える
                    Assert.Equal(0, Md8TestEnv.Count("SELECT COUNT(*) FROM 送信器単位一覧 WHERE 送信器ID = 101"));
                    // The history detail must name the written file.
                    Assert.Contains(file, History("収録データファイルの分割（分割データ削除）"));
                    menu.Dispose();
                }

                // 2つ目のデータベースに結合する
                using (new Md8TestEnv())
                {
                    // This block has a fresh environment and an empty GlobalData, so every row
                    // counted below comes from the exported file.
                    GlobalData data = new GlobalData();
                    frmMenu menu = Menu(data);
                    using (frmImport import = new frmImport())
                    {
                        import.p_MenuForm = menu;
                        Handle(import);
                        import.p_data = data;
                        import.p_ImportPath = file;
                        // The join runs inside the Shown handler and has finished when the call
                        // returns, since the status is checked right away.
                        Call(import, "frmImport_Shown", import, EventArgs.Empty);
                        Assert.Equal("ファイル結合を完了しました", StatusText(import));
                        Assert.False(menu.p_IsImport);
                    }
                    // 送信器ごとに日付が混ざらずに入る
                    Assert.Equal(2, Md8TestEnv.Count("SELECT COUNT(*) FROM 収録データ WHERE 送信器ID = 100 AND CH1 IN (20, 21)"));
                    Assert.Equal(2, Md8TestEnv.Count("SELECT COUNT(*) FROM 収録データ WHERE 送信器ID = 101 AND CH1 IN (30, 31)"));
                    // 101's latest date is ten minutes after T0, as exported, and not shifted onto
                    // 100's later times.
                    Assert.Equal(T0.AddMinutes(10), Convert.ToDateTime(Md8TestEnv.Execute("MD8", "SELECT MAX(日付) FROM 収録データ WHERE 送信器ID = 101")));
                    Assert.NotNull(Md8TestEnv.Execute("MD8", "SELECT 詳細情報 FROM 操作履歴 WHERE 操作内容 = '収録データファイルの結合'"));

                    // 同じファイルをもう一度結合しても重複は入らない
                    using (frmImport again = new frmImport())
                    {
                        again.p_MenuForm = menu;
                        Handle(again);
                        again.p_data = data;
                        again.p_ImportPath = file;
                        Call(again, "frmImport_Shown", again, EventArgs.Empty);
                    }
                    // Joining the same file a second time leaves the total at 2+2 = 4.
                    Assert.Equal(4, Md8TestEnv.Count("SELECT COUNT(*) FROM 収録データ"));
                    menu.Dispose();
                }

                // 結合中に押せるキャンセルで、どの送信器のデータも入らずに終わる
                using (new Md8TestEnv())
                {
                    GlobalData data = new GlobalData();
                    frmMenu menu = Menu(data);
                    using (frmImport import = new frmImport())
                    {
                        import.p_MenuForm = menu;
                        Handle(import);
                        import.p_data = data;
                        import.p_ImportPath = file;
                        // 結合中の画面が最初にメッセージを処理する時に、押せればキャンセルを押す
                        Button cancel = (Button)Field(import, "btnCancel");
                        import.BeginInvoke((MethodInvoker)delegate
                        {
                            // The queued delegate runs only once the import pumps messages during
                            // the join. It clicks only if the button is enabled and labelled キャンセル
                            // at that moment.
                            if (cancel.Enabled && cancel.Text == "キャンセル")
                            {
                                Call(import, "btnCancel_Click", cancel, EventArgs.Empty);
                            }
                        });
                        // If the join ends without pumping messages, the queued click never lands
                        // and the cancel status assertion fails.
                        Call(import, "frmImport_Shown", import, EventArgs.Empty);
                        Assert.Equal("結合をキャンセルしました", StatusText(import));
                        Assert.False(menu.p_IsImport);
                    }
                    // No rows at all, even for a transmitter that may already have been read
                    // before the click.
                    Assert.Equal(0, Md8TestEnv.Count("SELECT COUNT(*) FROM 収録データ"));
                    menu.Dispose();
                }
            }
            finally
            {
                // Cleanup errors are swallowed so they cannot hide the test's own result.
                try { Directory.Delete(dir, true); } catch (Exception) { }
            }
        }

        [Fact]
        public void Export_NothingBeforeEndDate_WritesNoFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "md8split-" + Guid.NewGuid().ToString("N") + ".md8");
            using (new Md8TestEnv())
            {
                GlobalData data = DataWithLogs();
                frmMenu menu = Menu(data);
                using (frmExport export = new frmExport())
                {
                    export.p_MenuForm = menu;
                    export.p_data = data;
                    Call(export, "frmExport_Load", export, EventArgs.Empty);
                    ((DateTimePicker)Field(export, "dtEnd")).Value = T0.AddDays(-1);
                    export.p_ExportPath = file;
                    // Returns false, writes no file, and keeps all 4+2 = 6 rows below.
                    Assert.False((bool)Call(export, "ExportFile", new[] { data.Terminals[0] }, true));
                    Assert.Equal("分割可能なデータが存在しませんでした", StatusText(export));
                }
                Assert.False(File.Exists(file));
                Assert.Equal(6, Md8TestEnv.Count("SELECT COUNT(*) FROM 収録データ"));
                menu.Dispose();
            }
        }

        [Fact]
        public void Import_FileThatIsNotAnExport_GivesNoDataMessage()
        {
            string file = Path.Combine(Path.GetTempPath(), "md8bad-" + Guid.NewGuid().ToString("N") + ".md8");
            // A plain CSV in File.WriteAllText's default UTF-8, not an export file. Transmitter
            // 256 does not appear in the empty database.
            File.WriteAllText(file, "日付,送信器ID,CH1,単位1,CH2,単位2,収録間隔\r\n2026/12/01 10:00:00,256,1,℃,,,600\r\n");
            try
            {
                using (new Md8TestEnv())
                {
                    GlobalData data = new GlobalData();
                    Directory.CreateDirectory(data.PC.DEFAULT_SETTINGPATH);
                    // File.Delete does nothing if the file is absent. This removes any leftover
                    // work file so that the result depends only on the given file.
                    File.Delete(Path.Combine(data.PC.DEFAULT_SETTINGPATH, "temp.csv"));
                    frmMenu menu = Menu(data);
                    using (frmImport import = new frmImport())
                    {
                        import.p_MenuForm = menu;
                        Handle(import);
                        import.p_data = data;
                        import.p_ImportPath = file;
                        Call(import, "frmImport_Shown", import, EventArgs.Empty);
                        Assert.Equal("結合可能なデータが存在しませんでした", StatusText(import));
                    }
                    Assert.Equal(0, Md8TestEnv.Count("SELECT COUNT(*) FROM 収録データ"));
                    // The no-data case is still logged, with the file path in its detail.
                    Assert.Contains(file, History("収録データファイルに結合可能データ無し"));
                    menu.Dispose();
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
        #endregion

        #region データ転送
        [Fact]
        public void DataTransfer_TakesInCsvAndKeepsTheSourceFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "md8transfer-" + Guid.NewGuid().ToString("N") + ".csv");
            // Shift_JIS CSV with two rows for 256 and one for 257, all with the same header an
            // export's plain form would use.
            File.WriteAllText(file, "日付,送信器ID,CH1,単位1,CH2,単位2,収録間隔\r\n"
                + "2026/12/01 10:00:00,256,1.5,℃,,,600\r\n"
                + "2026/12/01 10:10:00,256,2.5,℃,,,600\r\n"
                + "2026/12/01 10:00:00,257,7,℃,,,600\r\n", System.Text.Encoding.GetEncoding("Shift_JIS"));
            try
            {
                using (new Md8TestEnv())
                {
                    GlobalData data = new GlobalData();
                    Directory.CreateDirectory(data.PC.DEFAULT_SETTINGPATH);
                    frmMenu menu = Menu(data);
                    using (frmDataTransfer transfer = new frmDataTransfer())
                    {
                        transfer.p_MenuForm = menu;
                        Handle(transfer);
                        transfer.p_data = data;
                        transfer.p_TransferPath = file;
                        // Transfer is called directly, with no dialog, and must return true.
                        Assert.True((bool)Call(transfer, "Transfer"));
                        Assert.Equal("データ転送を完了しました", StatusText(transfer));
                    }
                    Assert.Equal(2, Md8TestEnv.Count("SELECT COUNT(*) FROM 収録データ WHERE 送信器ID = 256"));
                    Assert.Equal(1, Md8TestEnv.Count("SELECT COUNT(*) FROM 収録データ WHERE 送信器ID = 257"));
                    // Unlike export, transfer must leave its source file in place.
                    Assert.True(File.Exists(file));
                    Assert.Contains(file, History("収録データの転送"));
                    menu.Dispose();
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
        #endregion

        #region システムバックアップ
        [Fact]
        public void Backup_WritesMdbakThatTheStartRestoreReads()
        {
            string file = Path.Combine(Path.GetTempPath(), "md8backup-" + Guid.NewGuid().ToString("N") + ".mdbak");
            try
            {
                using (new Md8TestEnv())
                {
                    GlobalData data = DataWithLogs();
                    frmMenu menu = Menu(data);
                    // 保存先を選んだ後のバックアップ画面 (Shown) で path へバックアップし、状態の文を返す
                    Func<string, string> backUp = path =>
                    {
                        using (frmDBBackUp backup = new frmDBBackUp())
                        {
                            backup.p_MenuForm = menu;
                            Handle(backup);
                            backup.p_data = data;
                            backup.p_BackUpPath = path;
                            Call(backup, "frmDBBackUp_Shown", backup, EventArgs.Empty);
                            return StatusText(backup);
                        }
                    };
                    Assert.Equal("システムバックアップを完了しました", backUp(file));
                    Assert.True(File.Exists(file));
                    // The detail is a header line, CRLF, then the full path.
                    Assert.Equal("[作成したファイルパス]\r\n" + file, History("システムバックアップ完了"));

                    // 書けないフォルダへのバックアップは失敗と表示し、ファイルを作らない
                    string none = Path.Combine(file + ".none", "backup.mdbak");
                    Assert.Equal("システムバックアップに失敗しました", backUp(none));
                    Assert.False(File.Exists(none));
                    // The history count stays at 1, showing a failed backup is not logged as
                    // completed.
                    Assert.Equal(1, Md8TestEnv.Count("SELECT COUNT(*) FROM 操作履歴 WHERE 操作内容 = 'システムバックアップ完了'"));

                    // 消してから起動モード2の復元 (SystemRestoreDB) で戻す
                    Md8TestEnv.Execute(null, "DROP DATABASE MD8");
                    Call(menu, "SystemRestoreDB", (object)file);
                    Assert.True((bool)Field(menu, "m_IsRestoreOK"));
                    Assert.Equal(6, Md8TestEnv.Count("SELECT COUNT(*) FROM 収録データ"));
                    menu.Dispose();
                }
            }
            finally
            {
                File.Delete(file);
            }
        }
        #endregion
    }

    /// <summary>
    /// 収録データ収集: アプリを受信器スタンドインで起動し (モード0 → ポートを設定 → モード1)、
    /// 収録データ収集画面で送信器を選んで収集する。進捗・保存・キャンセル。
    /// </summary>
    [Collection("MD8 database")]
    public class DataScreensCollectionTests : IClassFixture<Md8StandInFixture>
    {
        /// <summary>
        /// Shared by every test in the class through xUnit's class fixture; supplies the port the
        /// application connects to.
        /// </summary>
        private readonly Md8StandInFixture m_fx;

        public DataScreensCollectionTests(Md8StandInFixture fx)
        {
            m_fx = fx;
        }

        [Fact]
        public void ManualCollection_ChosenTransmitters_ProgressSaveAndCancel()
        {
            // The first start is closed before the port setting is written, so only the second
            // start, in mode 1, uses the fixture's port.
            using (new Md8TestEnv(false))
            using (new YesAnswerer())
            {
                Exit(Start(0));
                UsePort(m_fx.Port);
                frmMenu menu = Start(1);
                try
                {
                    // 画面の期間の初期値は受信器の時刻 (監視が時計を読むまで待つ)
                    GlobalData data = (GlobalData)Field(menu, "m_data");
                    // Waits up to 30 s for a base time after 2000, because the screen's default
                    // period is taken from it.
                    FormDriver.PumpUntil(() => data.PC.BaseTime.Year > 2000, 30000);
                    Call(menu, "収録データ収集ToolStripMenuItem_Click");
                    frmDataRead read = ((frmMenu.ChildForm)Field(menu, "m_frm")).DataRead;
                    FormDriver.PumpUntil(() => read.Visible, 10000);
                    DataGridView grid = (DataGridView)Field(read, "dgvTransmitterItiran");
                    // At least two rows are needed so the first two can be ticked.
                    Assert.True(grid.RowCount >= 2);

                    // データ数を指定して先頭の2台
                    ((RadioButton)Field(read, "rdoDataNum")).Checked = true;
                    ((NumericUpDown)Field(read, "LogNums")).Value = 20;
                    // Column 0 is the selection check box.
                    grid.Rows[0].Cells[0].Value = true;
                    grid.Rows[1].Cells[0].Value = true;
                    Call(read, "btnRead_Click");
                    // The flag is true while collection runs. The first wait catches the start
                    // within 10 s, and the second allows 60 s for the end. Each is asserted
                    // because PumpUntil also returns on timeout.
                    FormDriver.PumpUntil(() => menu.p_IsManualLogCollected, 10000);
                    Assert.True(menu.p_IsManualLogCollected);
                    FormDriver.PumpUntil(() => !menu.p_IsManualLogCollected, 60000);
                    Assert.False(menu.p_IsManualLogCollected);
                    // The condition never holds, so this pumps for the full 500 ms, letting
                    // updates posted after the flag drops reach the form.
                    FormDriver.PumpUntil(() => false, 500);

                    ProgressBar prog = (ProgressBar)Field(read, "proglog");
                    // A full bar, the 完了 status, exactly two transmitters stored and one
                    // collection-start history entry.
                    Assert.Equal(prog.Maximum, prog.Value);
                    Assert.Equal("完了", ((Label)Field(read, "lblStatus")).Text);
                    Assert.Equal(2, Md8TestEnv.Count("SELECT COUNT(DISTINCT 送信器ID) FROM 収録データ"));
                    Assert.Equal(1, Md8TestEnv.Count("SELECT COUNT(*) FROM 操作履歴 WHERE 操作内容 = '収録データ収集開始'"));
                    // 収集した行はチェックが外れる
                    Assert.False(Convert.ToBoolean(grid.Rows[0].Cells[0].Value));

                    // 全データの収集をキャンセルする (確認に「はい」)
                    ((RadioButton)Field(read, "rdoAll")).Checked = true;
                    // Ticks every row for the all-data collection.
                    for (int i = 0; i < grid.RowCount; i++)
                    {
                        grid.Rows[i].Cells[0].Value = true;
                    }
                    Call(read, "btnRead_Click");
                    FormDriver.PumpUntil(() => menu.p_IsManualLogCollected, 10000);
                    // Cancels only after collection has begun. YesAnswerer gives the confirmation
                    // its yes.
                    Call(read, "btnCancel_Click");
                    FormDriver.PumpUntil(() => !menu.p_IsManualLogCollected, 60000);
                    Assert.False(menu.p_IsManualLogCollected);
                    FormDriver.PumpUntil(() => false, 500);
                    // The status shows キャンセル once the flag has dropped and pending messages have
                    // been pumped.
                    Assert.Equal("キャンセル", ((Label)Field(read, "lblStatus")).Text);
                    read.Close();
                }
                finally
                {
                    // Closes the application even if an assertion failed, so the next test starts
                    // from a clean state.
                    Exit(menu);
                }
            }
        }
    }
}
