/*
 * Exercises the viewer's list, CSV export, operation-history and alarm-history screens end to end.
 * Each test runs inside Md8TestEnv and seeds records through LogDataDb or Md8TestEnv.Save. It then
 * opens the screen with the property settings the viewer uses and reads back the resulting grid,
 * check list or file. The preparation helpers share one fixed time T0 and two transmitters, IDs
 * 100 and 101, so expected timestamps, names and values can be written directly into the
 * assertions. Private viewer members such as ItiranWatch, m_frmItiran and tmrMonitoring_Tick are
 * reached by reflection. Modal screens are closed by ModalCloser, or driven by a WinForms timer
 * while the click that opened them is still running.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AnalysisMD;
using AnalysisMD.ds;
using Xunit;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// ビューアーの画面 (一覧・CSV出力・操作履歴・警報履歴)。
    /// 代用データベースに LogDataDb で送信器・収録データ・履歴を書き、ビューアーと同じ呼び方で画面を開く。
    /// </summary>
    [Collection("MD8 database")]
    public class ViewerScreensTests
    {
        /// <summary>
        /// Fixed base time for every record these tests write; assertions format it and its offsets
        /// as yyyy/MM/dd HH:mm:ss, so T0 itself appears as 2026/12/01 10:00:00.
        /// </summary>
        static readonly DateTime T0 = new DateTime(2026, 12, 1, 10, 0, 0);

        #region 準備
        /// <summary>ビューアーの共通データ (Program.Main と同じくインスタンス名と既定のタイムアウト)</summary>
        static GlobalData ViewerData()
        {
            GlobalData data = new GlobalData();
            // Only Instance is set: the local machine name followed by \MD8DATA, the same value
            // ViewerTests opens as its reachable instance.
            data.Instance = Environment.MachineName + @"\MD8DATA";
            return data;
        }

        /// <summary>送信器2台 (100:倉庫A, 101:倉庫B) に10分周期の収録データを保存し、名称を付ける</summary>
        static void SaveTwoTransmitters()
        {
            PCData pc = new PCData();
            // Each Save must return an empty string, which the tests treat as success. Transmitter
            // 100 gets three readings and 101 gets two, 600 apart from T0. The CSV test expects
            // them at 10:00, 10:10 and 10:20, and expects the 32767 reading to be written as ↑↑↑.
            Assert.Equal(string.Empty, Md8TestEnv.Save(pc, Md8TestEnv.Terminal(100, 600, T0, 20.5f, 21f, 32767f)));
            Assert.Equal(string.Empty, Md8TestEnv.Save(pc, Md8TestEnv.Terminal(101, 600, T0, 30f, 31f)));
            LogDataDb db = new LogDataDb();
            dsLogData.送信器設定DataTable tbtrn = db.ReadTransmitterData();
            foreach (dsLogData.送信器設定Row row in tbtrn.Rows)
            {
                // Every row other than ID 100 becomes 倉庫B, so this relies on exactly the two
                // transmitters saved above being in the table.
                row.送信器名称 = (row.送信器ID == 100) ? "倉庫A" : "倉庫B";
            }
            // The table is written back with an empty ArrayList as the second argument, and the
            // update must report true.
            Assert.True(db.UpdateTransmitterData(tbtrn, new ArrayList()));
        }

        /// <summary>アプリケーションの監視が持つ送信器 (一覧データの元)</summary>
        static ExTreeNode Monitored(int id, int no, float ch1, DateTime when)
        {
            // Only the first channel is enabled, with unit ℃ and one decimal place, so values show
            // as text like 23.4℃. ID 101 alone gets the 上限 alarm text that the list and the
            // written list table are expected to carry.
            ExTreeNode node = new ExTreeNode();
            node.Transmitter.ID = id;
            node.Transmitter.TerminalNo = no;
            node.Transmitter.GroupNo = 1;
            node.Monitor.EndDate = when;
            CHData ch = node.Monitor.GetChs()[0];
            ch.Enabled = true;
            ch.Unit = "℃";
            ch.Decimal = 1;
            ch.NearValue = ch1;
            node.Info.DispDenpa = 4;
            node.Info.Battery = 3;
            node.Info.Recording = 1;
            node.Info.WarningTypeCH1 = (id == 101) ? "上限" : string.Empty;
            return node;
        }

        /// <summary>ビューアーの一覧データ読込 (frmMenuViwer.ItiranWatch) で data.Terminals を作る</summary>
        static void ViewerItiranWatch(GlobalData data)
        {
            using (frmMenuViwer viewer = new frmMenuViwer(data))
            {
                // ItiranWatch is private, so it is found by reflection and must return an empty
                // string. The viewer is disposed right after, and callers rely only on what the
                // call left in data.
                MethodInfo watch = typeof(frmMenuViwer).GetMethod("ItiranWatch", BindingFlags.Instance | BindingFlags.NonPublic);
                Assert.Equal(string.Empty, (string)watch.Invoke(viewer, null));
            }
        }

        static DataGridView Grid(Form form, string name)
        {
            return FormDriver.Find<DataGridView>(form, name);
        }

        static string Cell(DataGridView grid, int row, int col)
        {
            object value = grid.Rows[row].Cells[col].Value;
            // An empty cell reads as an empty string rather than throwing on a null Value.
            return (value == null) ? string.Empty : value.ToString();
        }

        static void SetPeriod(uc.ucPeriod period, DateTime start, DateTime end)
        {
            // Only the date and the hour and minute are set; seconds are dropped. SelectedIndex is
            // given the hour or minute itself, so this requires the combo boxes to list 0 to 23
            // and 0 to 59 in order from index 0.
            period.dtStart.Value = start.Date;
            period.ucStartTime.cmbHour.SelectedIndex = start.Hour;
            period.ucStartTime.cmbMin.SelectedIndex = start.Minute;
            period.dtEnd.Value = end.Date;
            period.ucEndTime.cmbHour.SelectedIndex = end.Hour;
            period.ucEndTime.cmbMin.SelectedIndex = end.Minute;
        }
        #endregion

        #region 一覧
        [Fact]
        public void Itiran_ViewerShowsTheListTableAndRefreshesAfterNewData()
        {
            using (new Md8TestEnv())
            {
                SaveTwoTransmitters();
                // アプリケーションが一覧データに書いた最新値
                new LogDataDb().UpdateItiranData(new[] { Monitored(100, 1, 23.4f, T0), Monitored(101, 2, 32767f, T0) }, true);

                GlobalData data = ViewerData();
                // The transmitter table with the names given above is placed in data.PC before the
                // list is read, as the viewer holds it.
                data.PC.TbTrn = new LogDataDb().ReadTransmitterData();
                ViewerItiranWatch(data);

                using (frmMenu menu = new frmMenu(data, 1, string.Empty))
                using (frmItiran form = new frmItiran())
                {
                    // btnItiran_Click と同じ設定で開く
                    form.IsAppMode = false;
                    form.p_data = data;
                    form.p_MenuForm = menu;
                    form.Show();
                    DataGridView grid = Grid(form, "dgvItiran");
                    Assert.Equal(2, grid.Rows.Count);
                    // Column 1 shows ID 100 as 64, its hexadecimal form; column 4 is the latest
                    // first-channel value with its unit.
                    Assert.Equal(new[] { "1", "64", "倉庫A", "23.4℃" }, new[] { Cell(grid, 0, 0), Cell(grid, 0, 1), Cell(grid, 0, 2), Cell(grid, 0, 4) });
                    // 異常値は frmMenu.ParametersChange の表記、警報は文字で
                    Assert.Equal("↑↑↑", Cell(grid, 1, 4));
                    Assert.Equal("上限", Cell(grid, 1, 11));
                    Assert.Equal(T0.ToString("yyyy/MM/dd HH:mm:ss"), Cell(grid, 0, 15));

                    // 新しいデータの後、tmrMonitoring_Tick と同じく ItiranWatch → UpdateDateData(true)
                    new LogDataDb().UpdateItiranData(new[] { Monitored(100, 1, 25.1f, T0.AddMinutes(1)) }, true);
                    ViewerItiranWatch(data);
                    form.UpdateDateData(true);
                    // 一覧データは送信器ごとに1行 (更新は行を増やさない)
                    Assert.Equal(2, grid.Rows.Count);
                    // Only transmitter 100 was updated, to 25.1 at T0 plus one minute, and its
                    // existing first row now shows both the new value and the new time.
                    Assert.Equal("25.1℃", Cell(grid, 0, 4));
                    Assert.Equal(T0.AddMinutes(1).ToString("yyyy/MM/dd HH:mm:ss"), Cell(grid, 0, 15));

                    // ビューアーの周期 (tmrMonitoring_Tick): 読込に失敗した周期の後も、次の周期で一覧を更新する
                    using (frmMenuViwer viewer = new frmMenuViwer(data))
                    {
                        // The viewer is given the list form that is already open, so its tick
                        // updates the grid being asserted.
                        typeof(frmMenuViwer).GetField("m_frmItiran", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(viewer, form);
                        FieldInfo count = typeof(frmMenuViwer).GetField("m_timercount", BindingFlags.Instance | BindingFlags.NonPublic);
                        MethodInfo tick = typeof(frmMenuViwer).GetMethod("tmrMonitoring_Tick", BindingFlags.Instance | BindingFlags.NonPublic);
                        new LogDataDb().UpdateItiranData(new[] { Monitored(100, 1, 26.2f, T0.AddMinutes(2)) }, true);
                        // 接続できないサーバーで1周期
                        data.Instance = @"PC99\MD8DATA";
                        // The counter is preset to 601 before the single tick made while the
                        // instance points at the unreachable server; the grid must still show
                        // 25.1℃, not the 26.2 already written to the database.
                        count.SetValue(viewer, 601);
                        tick.Invoke(viewer, new object[] { null });
                        Assert.Equal("25.1℃", Cell(grid, 0, 4));
                        // 戻った後の約60秒 (601回) の周期
                        data.Instance = ViewerData().Instance;
                        // Then 601 further ticks run on the restored instance. DoEvents lets
                        // queued window messages run before the grid is read, and 26.2℃ shows that
                        // a later cycle reloaded the list.
                        for (int i = 0; i < 601; i++)
                        {
                            tick.Invoke(viewer, new object[] { null });
                        }
                        Application.DoEvents();
                        Assert.Equal("26.2℃", Cell(grid, 0, 4));
                    }
                }
            }
        }

        [Fact]
        public void Itiran_AppModeWritesTheListTableForTheViewer()
        {
            using (new Md8TestEnv())
            {
                GlobalData data = ViewerData();
                // The terminals are set directly, as the application's monitoring holds them; the
                // test writes no list rows itself, so the rows read back come from UpdateDateData.
                data.Terminals = new[] { Monitored(100, 1, 21.5f, T0), Monitored(101, 2, 22.5f, T0) };
                using (frmItiran form = new frmItiran())
                {
                    // frmMenu の一覧(I) と同じく IsAppMode は既定 (true)。監視が UpdateItiran で呼ぶ
                    form.p_data = data;
                    form.Show();
                    form.UpdateDateData(true);
                }

                // The table is read only after the form is disposed, so the assertions check what
                // UpdateDateData stored, not what the form displays.
                dsLogData.一覧データDataTable tb = new LogDataDb().ReaditiranData();
                Assert.Equal(2, tb.Rows.Count);
                dsLogData.一覧データRow row = (dsLogData.一覧データRow)tb.Select("送信器ID = 100")[0];
                // The values come back as stored: 21.5 for CH1 and the decimal position 1 set in
                // Monitored.
                Assert.Equal(21.5f, row.CH1);
                Assert.Equal(1, row.CH1少数点位置);
                // p_MenuForm が無い時は警報監視中として警報も書く
                Assert.Equal("上限", ((dsLogData.一覧データRow)tb.Select("送信器ID = 101")[0]).CH1測定警報);
            }
        }
        #endregion

        #region CSV出力
        [Fact]
        public void CsvExport_TwoTransmittersOverAPeriod_WritesTheirRows()
        {
            using (Md8TestEnv env = new Md8TestEnv())
            {
                SaveTwoTransmitters();
                GlobalData data = ViewerData();
                data.PC.TbTrn = new LogDataDb().ReadTransmitterData();

                using (frmCsvExport form = new frmCsvExport())
                {
                    form.p_data = data;
                    form.Show();
                    CheckedListBox list = FormDriver.Find<CheckedListBox>(form, "clbTransmitter");
                    // Each item is the name plus the ID in hexadecimal inside full-width
                    // parentheses, so 100 gives 倉庫A（64）.
                    Assert.Equal(new[] { "倉庫A（64）", "倉庫B（65）" }, list.Items.Cast<object>().Select(o => o.ToString()).ToArray());

                    // 画面と自動CSV出力が使う読込 (PeriodAllData) と書込み (WriteCSV)
                    DataBaseData dbdata = new DataBaseData();
                    dbdata.p_Instance = data.Instance;
                    dbdata.p_pc = data.PC;
                    dbdata.p_dtStart = T0;
                    dbdata.p_dtEnd = T0.AddHours(1);
                    // 送信器はビューアーの一覧 (data.Terminals) のもの: 小数点位置は最新値のCH
                    dbdata.p_Terminals = new[] { Monitored(100, 1, 0f, T0), Monitored(101, 2, 0f, T0) };
                    // PeriodAllData fills dbdata.p_TableSQL for T0 to T0 plus one hour, a range
                    // that covers all five saved readings.
                    new DataBaseOperations().PeriodAllData(dbdata);
                    string path = Path.Combine(env.Work, "out.csv");
                    // An empty returned string means the file was written; false is passed as the
                    // last argument.
                    Assert.Equal(string.Empty, form.WriteCSV(path, dbdata.p_TableSQL, dbdata.p_Terminals, data.PC, false));

                    // The file is read back as Shift_JIS. Six lines are one header plus five
                    // readings, three for 100 and two for 101. The two empty fields that end each
                    // row are the CH2 value and unit columns.
                    string[] lines = File.ReadAllLines(path, Encoding.GetEncoding("Shift_JIS"));
                    Assert.Equal("日時,送信器ID,送信器名称,CH1,単位1,CH2,単位2", lines[0]);
                    Assert.Equal(6, lines.Length);
                    Assert.Contains("2026/12/01 10:00:00,64,倉庫A,20.5,℃,,", lines);
                    Assert.Contains("2026/12/01 10:10:00,65,倉庫B,31.0,℃,,", lines);
                    // 異常値は文字に
                    Assert.Contains("2026/12/01 10:20:00,64,倉庫A,↑↑↑,℃,,", lines);

                    // 書けない場所はメッセージを返す (例外にしない)
                    Assert.NotEqual(string.Empty, form.WriteCSV(Path.Combine(env.Work, "none", "x.csv"), dbdata.p_TableSQL, dbdata.p_Terminals, data.PC, false));
                }
            }
        }

        [Fact]
        public void CsvExport_PeriodWithoutData_ShowsTheMessageAndWritesNothing()
        {
            using (Md8TestEnv env = new Md8TestEnv())
            {
                SaveTwoTransmitters();
                GlobalData data = ViewerData();
                data.PC.TbTrn = new LogDataDb().ReadTransmitterData();

                using (frmCsvExport form = new frmCsvExport())
                using (ModalCloser closer = new ModalCloser())
                {
                    form.p_data = data;
                    form.Show();
                    // Both transmitters are checked, so the only reason for no output is the
                    // period, five to four days before T0, when nothing was saved.
                    FormDriver.Find<CheckedListBox>(form, "clbTransmitter").SetItemChecked(0, true);
                    FormDriver.Find<CheckedListBox>(form, "clbTransmitter").SetItemChecked(1, true);
                    SetPeriod(FormDriver.Find<uc.ucPeriod>(form, "ucPeriod1"), T0.AddDays(-5), T0.AddDays(-4));

                    // 「指定した期間の収録データがありません。」を閉じて戻る (保存先の選択は開かない)
                    FormDriver.Find<Button>(form, "btnOutput").PerformClick();
                    // ModalCloser counted one closed box, and the output button is enabled again
                    // after the click.
                    Assert.Equal(1, closer.Closed);
                    Assert.True(FormDriver.Find<Button>(form, "btnOutput").Enabled);
                }
            }
        }
        #endregion

        #region 操作履歴
        [Fact]
        public void OpSummary_FiltersByUserPeriodAndBoth()
        {
            using (new Md8TestEnv())
            {
                LogDataDb db = new LogDataDb();
                // ユーザーIDは大文字小文字を区別する (User1 と user1 は別の利用者)
                Assert.True(db.InsertOperationHistory("User1", "管理 太郎", "ログイン", "ログイン成功"));
                // user1 gets two records and User1 gets one, which gives the counts below: three
                // in all and two for user1.
                Assert.True(db.InsertOperationHistory("user1", "利用 花子", "CSV出力", "CSV出力"));
                Assert.True(db.InsertOperationHistory("user1", "利用 花子", "ログアウト", "ログアウト"));

                using (frmOpSummary form = new frmOpSummary())
                {
                    // btnOpSummary_Click と同じく p_data だけで開く
                    form.p_data = ViewerData();
                    form.Show();
                    DataGridView grid = Grid(form, "dgvOpHistory");
                    // With no filter applied, all three records show.
                    Assert.Equal(3, grid.Rows.Count);

                    CheckBox chkUser = FormDriver.Find<CheckBox>(form, "chkUser");
                    CheckBox chkPeriod = FormDriver.Find<CheckBox>(form, "chkPeriod");
                    ComboBox cmbUser = FormDriver.Find<ComboBox>(form, "cmbUser");
                    uc.ucPeriod period = FormDriver.Find<uc.ucPeriod>(form, "ucPeriod1");
                    Button search = FormDriver.Find<Button>(form, "btnSearch");
                    // The combo box order is not asserted; the ordinal sort puts User1 before
                    // user1 because uppercase letters have lower code points.
                    Assert.Equal(new[] { "User1", "user1" }, cmbUser.Items.Cast<object>().Select(o => o.ToString()).OrderBy(s => s, StringComparer.Ordinal).ToArray());

                    chkUser.Checked = true;
                    cmbUser.SelectedItem = "user1";
                    search.PerformClick();
                    // Only the two user1 records remain.
                    Assert.Equal(2, grid.Rows.Count);

                    chkPeriod.Checked = true;
                    // The records were inserted during this test, so a period three to two days
                    // back holds none of them.
                    SetPeriod(period, DateTime.Today.AddDays(-3), DateTime.Today.AddDays(-2));
                    search.PerformClick();
                    Assert.Equal(0, grid.Rows.Count);

                    // Today from 00:00 to 23:59 covers the inserts again, leaving the two user1
                    // records.
                    SetPeriod(period, DateTime.Today, DateTime.Today.AddHours(23).AddMinutes(59));
                    search.PerformClick();
                    Assert.Equal(2, grid.Rows.Count);

                    chkUser.Checked = false;
                    search.PerformClick();
                    // With the user filter off only the period applies, so all three records
                    // match.
                    Assert.Equal(3, grid.Rows.Count);
                }
            }
        }
        #endregion

        #region 警報履歴
        [Fact]
        public void AlarmSummary_ShowsTheNewestAndSearchesByNameAndPeriod()
        {
            using (new Md8TestEnv())
            {
                LogDataDb db = new LogDataDb();
                // Three alarms one day apart from T0: 倉庫A for ID 100 on days 0 and 2, and 倉庫B for
                // ID 101 on day 1.
                string[] names = { "倉庫A", "倉庫B", "倉庫A" };
                for (int i = 0; i < 3; i++)
                {
                    BufferData.WarningData warning = new BufferData.WarningData();
                    warning.ID = (i == 1) ? 101 : 100;
                    warning.Name = names[i];
                    warning.ChNum = 1;
                    warning.EndDate = T0.AddDays(i);
                    CHData ch = warning.GetChs()[0];
                    ch.Data.Add(35.5f);
                    ch.Unit = "℃";
                    // The grid is expected to show this WarningMea value as 上限 in column 4.
                    ch.WarningMea = 1;
                    Assert.True(db.InsertWarningHistory(warning));
                    // 同じ発生日時・送信器の警報は1件のまま
                    Assert.True(db.InsertWarningHistory(warning));
                }

                using (frmMenu menu = new frmMenu(ViewerData(), 1, string.Empty))
                using (frmArarmSummary form = new frmArarmSummary())
                {
                    form.p_data = ViewerData();
                    form.p_MenuForm = menu;
                    form.Show();
                    DataGridView grid = Grid(form, "dgvAlarm");
                    // Inserting each alarm twice still gives three rows, sorted newest first, so
                    // row 0 is day 2.
                    Assert.Equal(3, grid.Rows.Count);
                    // 新しい順、測定警報は名称で
                    Assert.Equal(new[] { T0.AddDays(2).ToString("yyyy/MM/dd HH:mm:ss"), "倉庫A", "35.5℃", "上限" },
                        new[] { Cell(grid, 0, 0), Cell(grid, 0, 2), Cell(grid, 0, 3), Cell(grid, 0, 4) });

                    // 検索画面 (frmArarmSearch) で名称 倉庫A と期間 (2日目まで) を選んで検索する
                    Exception error = null;
                    int ticks = 0;
                    // A WinForms timer ticks on the UI thread, so its Tick can reach the search
                    // form while the click below is still running. It checks every 200 ms and
                    // gives up after 51 ticks without a visible search form, about 10 seconds.
                    Timer timer = new Timer();
                    timer.Interval = 200;
                    timer.Tick += delegate
                    {
                        frmArarmSearch search = Application.OpenForms.OfType<frmArarmSearch>().FirstOrDefault();
                        if (search == null || !search.Visible)
                        {
                            // 検索画面が開かない時は待ちを打ち切る
                            if (++ticks > 50)
                            {
                                timer.Stop();
                            }
                            return;
                        }
                        timer.Stop();
                        try
                        {
                            // The name 倉庫A keeps the alarms on days 0 and 2. The period from T0
                            // minus one minute to T0 plus one day and one minute then drops day 2,
                            // leaving the single alarm at T0.
                            FormDriver.Find<CheckBox>(search, "chkTransmitter").Checked = true;
                            FormDriver.Find<ComboBox>(search, "cmbTransmitter").SelectedItem = "倉庫A";
                            FormDriver.Find<CheckBox>(search, "chkPeriod").Checked = true;
                            SetPeriod(FormDriver.Find<uc.ucPeriod>(search, "ucPeriod1"), T0.AddMinutes(-1), T0.AddDays(1).AddMinutes(1));
                            FormDriver.Find<Button>(search, "btnSearch").PerformClick();
                        }
                        catch (Exception ex)
                        {
                            // The exception is stored and checked with Assert.Null once the click
                            // returns.
                            error = ex;
                        }
                        finally
                        {
                            // 検索に失敗してメッセージが出た時も画面は閉じて戻る
                            if (search.Visible)
                            {
                                search.Close();
                            }
                        }
                    };
                    timer.Start();
                    FormDriver.Find<Button>(form, "btnSearch").PerformClick();
                    // The timer is disposed whether or not it found the form, so it cannot tick
                    // during later tests.
                    timer.Dispose();
                    Assert.Null(error);
                    // A single row at T0 confirms that both filters were applied together.
                    Assert.Equal(1, grid.Rows.Count);
                    Assert.Equal(T0.ToString("yyyy/MM/dd HH:mm:ss"), Cell(grid, 0, 0));
                }
            }
        }
        #endregion
    }
}
