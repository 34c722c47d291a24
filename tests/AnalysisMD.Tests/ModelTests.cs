using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AnalysisMD;
using Xunit;

namespace AnalysisMD.Tests
{
    /// <summary>
    /// 後の処理が頼る決まり: 端末番号と経路、深いコピー、収録データの特殊値
    /// </summary>
    public class ModelTests
    {
        private static ExTreeNode Node(int id)
        {
            ExTreeNode n = new ExTreeNode();
            n.Transmitter.ID = id;
            n.Text = id.ToString();
            return n;
        }

        /// <summary>
        /// PC - 受信器 - (101 - (102 - 103), 104), 105
        /// </summary>
        private static ExTreeNode[] BuildTree(out ExTreeNode pc, out ExTreeNode receiver)
        {
            pc = new ExTreeNode();
            receiver = new ExTreeNode();
            pc.Nodes.Add(receiver);
            ExTreeNode a = Node(101), a1 = Node(102), a1a = Node(103), a2 = Node(104), b = Node(105);
            a1.Nodes.Add(a1a);
            a.Nodes.Add(a1);
            a.Nodes.Add(a2);
            receiver.Nodes.Add(a);
            receiver.Nodes.Add(b);
            return new[] { a, a1, a1a, a2, b };
        }

        [Fact]
        public void TerminalNumbersAndRoutesFollowTheSamePreOrder()
        {
            ExTreeNode pc, receiver;
            ExTreeNode[] n = BuildTree(out pc, out receiver);
            TreeView view = new TreeView();
            view.Nodes.Add(pc);
            GlobalData data = new GlobalData();

            ExTreeNode[] terminals = data.AllTerminal(receiver, 1);
            Assert.Equal(new[] { 101, 102, 103, 104, 105 }, System.Array.ConvertAll(terminals, t => t.Transmitter.ID));
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, System.Array.ConvertAll(terminals, t => t.Transmitter.TerminalNo));

            // 経路 i は端末 i+1 のもの: 受信器の子からその送信器まで、親→子
            List<ExTreeNode[]> routes = data.GetPcRootNode(receiver);
            Assert.Equal(5, routes.Count);
            Assert.Equal(new[] { n[0] }, routes[0]);
            Assert.Equal(new[] { n[0], n[1] }, routes[1]);
            Assert.Equal(new[] { n[0], n[1], n[2] }, routes[2]);
            Assert.Equal(new[] { n[0], n[3] }, routes[3]);
            Assert.Equal(new[] { n[4] }, routes[4]);
            for (int i = 0; i < routes.Count; i++)
            {
                Assert.Same(terminals[i], routes[i][routes[i].Length - 1]);
            }

            // 1台分の経路も同じ形で、長さは Level-1
            Assert.Equal(new[] { n[0], n[1], n[2] }, data.GetTerminalRootNode(n[2])[0]);
            ArrayList root = data.GetRootNode(n[2]);
            Assert.Equal(n[2].Level - 1, root.Count);
            Assert.Same(n[0], root[0]);

            Assert.Equal(new[] { receiver }, data.AllReceiver(pc.Nodes));
            // 全ノードも行きがけ順 (受信器が先頭)
            ArrayList all = new GlobalData().GetAllNodes(pc.Nodes);
            Assert.Equal(6, all.Count);
            Assert.Same(receiver, all[0]);
            Assert.Same(n[2], all[3]);
            Assert.Same(n[4], all[5]);

            // 木を組み替えると番号も振り直される
            n[0].Nodes.Remove(n[3]);
            receiver.Nodes.Insert(0, n[3]);
            terminals = data.AllTerminal(receiver, 1);
            Assert.Equal(1, n[3].Transmitter.TerminalNo);
            Assert.Equal(new[] { n[3] }, data.GetPcRootNode(receiver)[0]);
        }

        [Fact]
        public void ClonesAreIndependentButGetChsIsLive()
        {
            TransmitterData td = new TransmitterData();
            Assert.Equal(2, td.GetChs().Length);
            td.GetChs()[0].Unit = "℃";          // 呼び出し側は配列を直接書き換える
            td.GetChs()[0].Data.Add(25.5f);
            td.Sampling.Text = "10sec";
            td.TotalFlag.IsWarning = true;

            TransmitterData copy = td.Clone();
            copy.GetChs()[0].Unit = "%RH";
            copy.GetChs()[0].Data.Add(1f);
            copy.Sampling.Text = "1hour";
            copy.TotalFlag.IsWarning = false;
            Assert.Equal("℃", td.GetChs()[0].Unit);
            Assert.Single(td.GetChs()[0].Data);
            Assert.Equal("10sec", td.Sampling.Text);
            Assert.True(td.TotalFlag.IsWarning);

            PCData pc = new PCData();
            pc.Mails[0].SendAddress = "a@example.com";
            pc.TransmitterName["355"] = "冷蔵庫";
            PCData pc2 = pc.Clone();
            pc2.Mails[0].SendAddress = "b@example.com";
            pc2.TransmitterName["355"] = "冷凍庫";
            pc2.DBTimeOut.ndbLogReadTimeOut = 1;
            Assert.Equal("a@example.com", pc.Mails[0].SendAddress);
            Assert.Equal("冷蔵庫", pc.TransmitterName["355"]);
            Assert.NotEqual(1, pc.DBTimeOut.ndbLogReadTimeOut);

            GlobalData gd = new GlobalData();
            gd.Group.GroupID["355"] = "2";
            gd.User.UserID = "admin";
            GlobalData gd2 = gd.Clone();
            gd2.Group.GroupID["355"] = "5";
            gd2.PC.SerialPort = "COM9";
            gd2.User.UserID = "other";
            Assert.Equal("2", gd.Group.GroupID["355"]);
            Assert.NotEqual("COM9", gd.PC.SerialPort);
            Assert.Equal("admin", gd.User.UserID);

            BufferData.LogData log = new BufferData.LogData();
            log.GetChs()[1].Data.Add(0x7ffb);
            log.LogRecordDate.Add(System.DateTime.Today);
            BufferData.LogData log2 = (BufferData.LogData)log.Clone();
            log2.GetChs()[1].Data.Clear();
            log2.LogRecordDate.Clear();
            log2.Sampling.TotalSec = 60;
            Assert.Single(log.GetChs()[1].Data);
            Assert.Single(log.LogRecordDate);
            Assert.Equal(0, log.Sampling.TotalSec);
        }

        [Fact]
        public void GroupColorSetsGroupNumberAndFallsBackToGroupOne()
        {
            GlobalData data = new GlobalData();
            data.Group.GroupColor1 = Color.White;
            data.Group.GroupColor3 = Color.Red;
            data.Group.GroupID["355"] = "3";
            data.Group.GroupID["356"] = "9";

            ExTreeNode n = Node(355);
            Assert.Equal(Color.Red, data.GroupColor(n));
            Assert.Equal(3, n.Transmitter.GroupNo);

            ExTreeNode missing = Node(400);
            missing.Transmitter.GroupNo = 4;
            Assert.Equal(Color.White, data.GroupColor(missing));
            Assert.Equal(1, missing.Transmitter.GroupNo);

            Assert.Equal(Color.White, data.GroupColor(Node(356)));
            Assert.Equal(data.Group.GroupName1, data.Group.GetGroupName(7));
        }

        [Fact]
        public void DefaultsTheProgramRelyOn()
        {
            GlobalData data = new GlobalData();
            Assert.Equal(0, data.UseDB);                    // 0 = SQL Server
            Assert.Empty(data.Terminals);
            Assert.Equal(5, data.PC.Mails.Length);
            Assert.All(data.PC.Mails, m => Assert.NotNull(m));
            Assert.InRange(data.PC.SmtpWaitTime, 100, 1000);
            Assert.InRange(data.PC.SmtpTimeOut, 1000, 30000);
            Assert.Equal(25, data.PC.SmtpPort);
            Assert.Equal(110, data.PC.PopPort);
            Assert.Null(data.PC.ReceiverName["1"]);
            Assert.Equal(0, data.PC.TbTrn.Rows.Count);

            // Dispose の後もインスタンス名・使用DB・テストモードは残り、使い続けられる
            data.Instance = "127.0.0.1\\MD8DATA";
            data.UseDB = 1;
            data.IsTestMode = true;
            data.Dispose();
            Assert.Equal("127.0.0.1\\MD8DATA", data.Instance);
            Assert.Equal(1, data.UseDB);
            Assert.True(data.IsTestMode);
            Assert.NotNull(data.PC);
        }

        [Fact]
        public void MeasurementSentinelCodes()
        {
            // 時刻飛び (65536) と CH2 未使用 (32771) はコードが比べる値そのもの
            Assert.Equal(65536, (int)ExLogdataFormat.TimeMisdirectValue);
            Assert.Equal(32771, (int)ExLogdataFormat.TrunsmitterUseCH2Default);
            // 測定エラーと表示エラーは別の値で、画面では "ERR" (32764～32766) になる
            int sensor = (int)ExLogdataFormat.SenserError;
            int display = (int)ExLogdataFormat.DisplayError;
            Assert.NotEqual(sensor, display);
            Assert.InRange(sensor, 32764, 32766);
            Assert.InRange(display, 32764, 32766);
            // 数値判定は特殊値の表示文字を数値にしない
            clsCulc c = new clsCulc();
            Assert.False(c.IsNumeric("ERR"));
            Assert.False(c.IsNumeric("↑↑↑"));
            Assert.True(c.IsNumeric("-12.5"));
            Assert.Equal(2.68, c.ToHalfAdjust(2.675, 2));
            Assert.Equal(-2.68, c.ToHalfAdjust(-2.675, 2));
            Assert.Equal(3.0, c.ToRoundUp(2.01, 0));
            Assert.Equal(2.0, c.ToRoundDown(2.99, 0));
        }
    }
}
