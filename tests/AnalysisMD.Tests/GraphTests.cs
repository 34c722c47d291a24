/*
 * Seeds a test database with two days of samples for two transmitters, one with a single
 * temperature channel and one with an added humidity channel, then drives the graph setting form,
 * the trend graph form and the axis-unit form. Seed saves both terminals, renames them and loads
 * the transmitter, unit and unit-list tables into a GlobalData the forms share. SettingAccepter or
 * ModalCloser answer modal windows while PumpUntil processes messages, and their Closed counts
 * show whether unexpected dialogs appeared. Each test runs inside an Md8TestEnv.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AnalysisMD.ds;
using Xunit;
using static AnalysisMD.Tests.TestSupport;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// トレンドグラフ: 設定画面 → グラフ (拡大・戻る・スクロール)、データの表示、軸ラベル設定
    /// 2台の送信器 (101: CH1 ℃、0x020064: CH1 ℃ / CH2 %RH) の2日分を LogDataDb で保存して使う。
    /// </summary>
    [Collection("MD8 database")]
    public class GraphTests
    {
        static readonly DateTime T0 = new DateTime(2026, 12, 1, 0, 0, 0);
        const int ID1 = 101;
        const int ID2 = 0x020064;
        /// <summary>
        /// 288 records at 600 s span 287 × 600 = 172200 s, that is 47 h 50 min, which is why the
        /// last record falls ten minutes short of two full days.
        /// </summary>
        const int NUM = 288;   // 600秒間隔で2日分 (最後は 12/02 23:50)

        #region 準備
        /// <summary>600秒間隔の送信器 (CH2 は %RH、有れば)</summary>
        static ExTreeNode Terminal(int id, bool ch2)
        {
            ExTreeNode node = new ExTreeNode();
            node.Transmitter.ID = id;
            node.IsCollection = true;
            BufferData.LogData log = node.LogData;
            log.ID = id;
            log.Sampling.TotalSec = 600;
            log.DataNum = NUM;
            CHData[] chs = log.GetChs();
            chs[0].Enabled = true;
            chs[0].Unit = "℃";
            chs[0].Decimal = 1;
            if (ch2)
            {
                chs[1].Enabled = true;
                chs[1].Unit = "%RH";
                chs[1].Decimal = 1;
            }
            for (int i = 0; i < NUM; i++)
            {
                log.LogRecordDate.Add(T0.AddSeconds(600 * i));
                // CH1 cycles every 36 samples in 0.5 steps, from 20.0 to 37.5 for ID1 and 3
                // higher, 23.0 to 40.5, for ID2; CH2 cycles every 24 samples from 40 to 63.
                chs[0].Data.Add(20f + (i % 36) * 0.5f + (id == ID1 ? 0f : 3f));
                if (ch2)
                {
                    chs[1].Data.Add(40f + (i % 24));
                }
            }
            return node;
        }

        /// <summary>2台分を保存し、ビューアーが読むのと同じ設定 (送信器・単位一覧) を持つ共通データを返す</summary>
        static GlobalData Seed()
        {
            PCData pc = new PCData();
            // The test requires Save to return an empty string; any other returned text fails it
            // and shows in the assertion.
            Assert.Equal(string.Empty, Md8TestEnv.Save(pc, Terminal(ID1, false)));
            Assert.Equal(string.Empty, Md8TestEnv.Save(pc, Terminal(ID2, true)));
            LogDataDb db = new LogDataDb();
            dsLogData.送信器設定DataTable tb = db.ReadTransmitterData();
            foreach (dsLogData.送信器設定Row row in tb.Rows)
            {
                // Every stored transmitter row gets a name, ID1 one name and every other ID the
                // other, before the table is written back with an empty ArrayList.
                row.送信器名称 = (row.送信器ID == ID1) ? "温度B" : "温湿度A";
            }
            db.UpdateTransmitterData(tb, new ArrayList());

            GlobalData data = new GlobalData();
            data.Instance = db.InstanceName;
            // The tables are read after the update so the forms see the renamed transmitters.
            data.PC.TbTrn = db.ReadTransmitterData();
            data.PC.TbTrUnit = db.ReadUnit();
            data.PC.TbUnit = db.ReadUnitListData();
            return data;
        }

        static int CountColor(Bitmap bmp, Color color)
        {
            int n = 0;
            for (int x = 0; x < bmp.Width; x++)
            {
                for (int y = 0; y < bmp.Height; y++)
                {
                    // Only exact ARGB matches count, so pixels of any other shade, such as blended
                    // edges, are not included.
                    if (bmp.GetPixel(x, y).ToArgb() == color.ToArgb())
                    {
                        n++;
                    }
                }
            }
            return n;
        }

        /// <summary>
        /// 画面のタイマーで、開いた設定画面の送信器を全部選んで OK を押し、他のモーダル画面は閉じて数える
        /// (ModalCloser は設定画面も閉じてしまうので、グラフの試験ではこちらを使う)
        /// </summary>
        sealed class SettingAccepter : IDisposable
        {
            /// <summary>
            /// A Windows Forms timer raises Tick on the UI thread only while messages are being
            /// processed, so it acts during PumpUntil or while a modal loop runs.
            /// </summary>
            private readonly Timer m_timer = new Timer();
            public int Closed;

            public SettingAccepter()
            {
                m_timer.Interval = 100;
                m_timer.Tick += delegate
                {
                    // OpenForms is copied to an array first because closing a form during the loop
                    // would change the collection being enumerated.
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    {
                        if (f is frmGraphSetting && f.Visible)
                        {
                            DataGridView dgv = FormDriver.Find<DataGridView>(f, "dgvTransmitter");
                            foreach (DataGridViewRow row in dgv.Rows)
                            {
                                // Every transmitter row is ticked before OK so the setting form
                                // accepts; if it stays visible, the next tick repeats this 100 ms
                                // later.
                                row.Cells[0].Value = true;
                            }
                            f.AcceptButton.PerformClick();
                        }
                        else if (f.Modal && f.Visible)
                        {
                            // Closed counts only visible modal forms that are not the setting
                            // form, which lets a test assert that no other dialog appeared.
                            Closed++;
                            f.Close();
                        }
                    }
                };
                m_timer.Start();
            }

            public void Dispose()
            {
                m_timer.Dispose();
            }
        }
        #endregion

        #region 設定画面
        [Fact]
        public void Setting_NoTransmitterChosen_ShowsTheMessageAndStaysOpen()
        {
            using (new Md8TestEnv())
            using (ModalCloser closer = new ModalCloser())
            {
                GlobalData data = Seed();
                using (frmGraphSetting fgs = new frmGraphSetting())
                {
                    fgs.table = data.PC.TbTrn;
                    fgs.tbunit = data.PC.TbUnit;
                    fgs.Graph = new GraphData();
                    fgs.p_data = data;
                    fgs.Show();
                    FormDriver.PumpUntil(() => fgs.IsHandleCreated);
                    fgs.AcceptButton.PerformClick();
                    // The click with no transmitter ticked is expected to raise one modal window,
                    // which ModalCloser closes; the form must then still be visible with no
                    // terminals chosen.
                    FormDriver.PumpUntil(() => closer.Closed > 0);
                    Assert.Equal(1, closer.Closed);
                    Assert.True(fgs.Visible);
                    Assert.Empty(fgs.Terminals());
                }
            }
        }
        #endregion

        #region グラフ
        [Fact]
        public void Graph_DrawsTheStoredData_ZoomBackScroll_DataDisplay()
        {
            using (new Md8TestEnv())
            using (SettingAccepter closer = new SettingAccepter())
            {
                GlobalData data = Seed();
                // A menu form is passed as p_MenuForm; its p_IsGraphPrint flag is part of the
                // readiness condition waited on below.
                frmMenu menu = new frmMenu(data, 1, string.Empty);
                using (frmGraph graph = new frmGraph())
                {
                    // frmMenuViwer.btnGraph_Click と同じ渡し方
                    graph.p_data = data;
                    graph.IsAppMode = false;
                    graph.p_MenuForm = menu;
                    graph.Show();
                    // Readiness means the drawn flag is set, the menu's print flag is clear and
                    // the transmitter copy exists; up to 60 s is allowed while SettingAccepter
                    // answers any setting form.
                    FormDriver.PumpUntil(() => (bool)Field(graph, "m_isDrawGraph") && !menu.p_IsGraphPrint && Field(graph, "m_transmitterCopy") != null, 60000);
                    // Zero means no modal window other than the setting form appeared while the
                    // graph loaded.
                    Assert.Equal(0, closer.Closed);

                    // 2台の送信器、期間内 (1日) の 145 点ずつ
                    TransmitterData[] tds = graph.p_Graph.GetTransmitterData();
                    Assert.Equal(new[] { ID1, ID2 }, tds.Select(t => t.ID).ToArray());
                    // A one-day window at 600 s spacing has 86400 / 600 = 144 intervals, so 145
                    // samples when both ends are included.
                    Assert.Equal(145, tds[0].GetChs()[0].Graph.GetLogData().Length);
                    Assert.Equal(145, tds[1].GetChs()[1].Graph.GetLogData().Length);
                    Assert.Equal("%RH", tds[1].GetChs()[1].Unit);
                    // 初回は最新データまでの基本範囲 (1日)
                    Assert.Equal(T0.AddSeconds(600 * (NUM - 1)), graph.p_Graph.EndDate);

                    // 一覧: 収録データ数の行 (列は 101 CH1, CH2, 0x020064 CH1, CH2)
                    DataGridView dgv = (DataGridView)Field(graph, "dgvgraph");
                    Assert.Equal(4, dgv.Columns.Count);
                    // Row 2 holds the record counts and row 1 the units; column 3 is the second
                    // transmitter's CH2, per the column order noted above.
                    Assert.Equal("145", dgv.Rows[2].Cells[0].Value.ToString());
                    Assert.Equal("145", dgv.Rows[2].Cells[3].Value.ToString());
                    Assert.Equal("%RH", dgv.Rows[1].Cells[3].Value.ToString());

                    // 描画: 1本目の線の色 (Maroon) が描かれている。印刷する画像 (pnPrint、子コントロールごと) にも入る
                    PictureBox pic = (PictureBox)Field(graph, "picTrendGraph");
                    using (Bitmap bmp = new Bitmap(pic.Width, pic.Height))
                    {
                        pic.DrawToBitmap(bmp, new Rectangle(0, 0, pic.Width, pic.Height));
                        // More than 200 Maroon pixels is taken as evidence that the first line was
                        // drawn; the same threshold is applied to the print panel rendered with
                        // its child controls.
                        Assert.True(CountColor(bmp, Color.Maroon) > 200, "picture");
                    }
                    Panel pn = (Panel)Field(graph, "pnPrint");
                    using (Bitmap bmp = new Bitmap(pn.Width, pn.Height))
                    {
                        clsGraphic.DrawControlToBitmap(pn, bmp, new Rectangle(0, 0, pn.Width, pn.Height));
                        Assert.True(CountColor(bmp, Color.Maroon) > 200, "print image");
                    }

                    // 拡大: ドラッグした範囲が表示期間になり、前に戻るで元に戻る
                    GraphData full = ((GraphData)Field(graph, "m_graphExpansion")).Clone();
                    // The drag runs from (200, 60) to (400, 250) in picture coordinates, with
                    // MouseDown, MouseMove and MouseUp called in the order a real drag delivers
                    // them.
                    Call(graph, "picTrendGraph_MouseDown", pic, new MouseEventArgs(MouseButtons.Left, 1, 200, 60, 0));
                    Call(graph, "picTrendGraph_MouseMove", pic, new MouseEventArgs(MouseButtons.Left, 0, 400, 250, 0));
                    Call(graph, "picTrendGraph_MouseUp", pic, new MouseEventArgs(MouseButtons.Left, 1, 400, 250, 0));
                    GraphData zoom = (GraphData)Field(graph, "m_graphExpansion");
                    // Both bounds must move strictly inward; the message carries the actual range
                    // so a failure shows it.
                    Assert.True(zoom.StartDate > full.StartDate && zoom.EndDate < full.EndDate, "zoom " + zoom.StartDate + " - " + zoom.EndDate);
                    ToolStripMenuItem back = (ToolStripMenuItem)Field(graph, "前に戻るToolStripMenuItem");
                    Assert.True(back.Enabled, "back");
                    back.PerformClick();
                    Assert.Equal(full.StartDate, ((GraphData)Field(graph, "m_graphExpansion")).StartDate);
                    Assert.Equal(full.EndDate, ((GraphData)Field(graph, "m_graphExpansion")).EndDate);

                    // スクロール: 目盛1つ分 (1日 / 10 = 144分) 右へ、データベースから読み直す
                    ((ToolStripMenuItem)Field(graph, "右にスクロールToolStripMenuItem")).PerformClick();
                    // The shift is checked against the unzoomed start, and both transmitters must
                    // survive the reread.
                    Assert.Equal(full.StartDate.AddMinutes(144), graph.p_Graph.StartDate);
                    Assert.Equal(2, graph.p_Graph.GetTransmitterData().Length);

                    // データの表示: 表示中のデータを表にする
                    ((ToolStripMenuItem)Field(graph, "トレンドグラフデータの表示ToolStripMenuItem")).PerformClick();
                    frmGraphDataDisplay display = (frmGraphDataDisplay)Field(graph, "m_frmGraphDataDisplay");
                    DataGridView rows = FormDriver.Find<DataGridView>(display, "dgvGraphData");
                    // The table may fill after the click, so messages are pumped for up to 30 s
                    // until rows appear.
                    FormDriver.PumpUntil(() => rows.Rows.Count > 0, 30000);
                    Assert.True(display.Visible, "display");
                    Assert.Equal(6, rows.Columns.Count);
                    // The row count is only bounded from below, with the actual count in the
                    // failure message.
                    Assert.True(rows.Rows.Count > 100, "rows " + rows.Rows.Count);
                    display.Close();
                    // No stray modal window may have appeared during zooming, scrolling or the
                    // data display.
                    Assert.Equal(0, closer.Closed);
                }
            }
        }
        #endregion

        #region 軸ラベル設定
        [Fact]
        public void Unit_AddChangeAndReorder_AreSavedToTheUnitList()
        {
            using (new Md8TestEnv())
            using (ModalCloser closer = new ModalCloser())
            {
                LogDataDb db = new LogDataDb();
                // Two units are stored before the form opens, so a newly added unit should take
                // number 3.
                db.InsertUnitList("℃", 1);
                db.InsertUnitList("%RH", 1);
                using (frmGraphUnit fgu = new frmGraphUnit())
                {
                    // frmGraph と同じ渡し方 (共通データは渡さない)
                    fgu.tbUnit = db.ReadUnitListData();
                    fgu.Show();
                    FormDriver.PumpUntil(() => fgu.IsHandleCreated);
                    DataGridView dgv = FormDriver.Find<DataGridView>(fgu, "dgvUnit");
                    Assert.Equal(2, dgv.Rows.Count);
                    // IsChange starts false, so its later true value comes from the edits below.
                    Assert.False(fgu.IsChange);

                    // 追加: 最後の番号で保存
                    FormDriver.Find<TextBox>(fgu, "txtUnit").Text = "ppm";
                    FormDriver.Find<NumericUpDown>(fgu, "numDecimal").Value = 0;
                    FormDriver.Find<Button>(fgu, "btnAdd").PerformClick();
                    // Add writes to the database at once: the row is read back from a fresh
                    // ReadUnitListData, and Single fails if ppm was stored twice or not at all.
                    dsLogData.トレンドグラフ単位一覧Row ppm = (dsLogData.トレンドグラフ単位一覧Row)db.ReadUnitListData().Select("単位 = 'ppm'").Single();
                    Assert.Equal(3, ppm.NO);
                    Assert.Equal(0, ppm.少数点位置);

                    // 同じ単位は追加しない (メッセージ)
                    FormDriver.Find<TextBox>(fgu, "txtUnit").Text = "℃";
                    FormDriver.Find<Button>(fgu, "btnAdd").PerformClick();
                    // Adding ℃ again must raise exactly one message window, closed by ModalCloser,
                    // and leave the list at three rows.
                    Assert.Equal(1, closer.Closed);
                    Assert.Equal(3, db.ReadUnitListData().Rows.Count);

                    // 変更: 選んだ単位 (ppm) の名称と桁数
                    dgv.CurrentCell = dgv.Rows[2].Cells[0];
                    FormDriver.Find<TextBox>(fgu, "txtUnit").Text = "ppb";
                    FormDriver.Find<NumericUpDown>(fgu, "numDecimal").Value = 2;
                    FormDriver.Find<Button>(fgu, "btnChange").PerformClick();
                    dsLogData.トレンドグラフ単位一覧Row ppb = (dsLogData.トレンドグラフ単位一覧Row)db.ReadUnitListData().Select("単位 = 'ppb'").Single();
                    Assert.Equal(2, ppb.少数点位置);

                    // 上へ: 番号を入れ替える
                    dgv.CurrentCell = dgv.Rows[2].Cells[0];
                    FormDriver.Find<Button>(fgu, "btnUp").PerformClick();
                    // Moving row 2 up swaps its number with %RH; Select with an empty filter and
                    // "NO" sort returns the rows in number order.
                    Assert.Equal(new[] { "℃", "ppb", "%RH" }, db.ReadUnitListData().Select("", "NO").Select(r => r["単位"].ToString()).ToArray());

                    // frmGraph は IsChange なら tbUnit を受け取る
                    Assert.True(fgu.IsChange);
                    // The form's in-memory tbUnit must match the database order, not just the
                    // stored rows.
                    Assert.Equal(new[] { "℃", "ppb", "%RH" }, fgu.tbUnit.Select("", "NO").Select(r => r["単位"].ToString()).ToArray());
                }
            }
        }
        #endregion
    }
}
