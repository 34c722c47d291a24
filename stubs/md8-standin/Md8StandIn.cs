// 受信器(MD8)の代用品（スタンドイン）: 実機の受信器の代わりに、擬似端末(pty)の一端で Modbus RTU 要求に答える。
// 受信器と数台の送信器(ID・経路・設定・CH・収録バッファ・フラグ・時計・警報)を模擬し、
// 応答はすべてその状態から作る。レジスタ配置は src/ModbusCommand.cs と同じ。
// 使い方: mono Md8StandIn.exe <ptyのパス> [--job-seconds N] [--version N] [--timeout] [--monitor-seconds N]
// 動作中の状態変更: <ptyのフォルダ>/cmd にコマンドを書く (route ID / unreg ID / alarm ID on|off / clock 秒 / ignore|answer アドレス、Receiver.Command)
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;

namespace Md8StandIn
{
    public class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: Md8StandIn.exe <pty> [--job-seconds N] [--version N] [--timeout] [--monitor-seconds N]");
                return 2;
            }
            Receiver rcv = new Receiver();
            for (int i = 1; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--job-seconds": rcv.JobSeconds = double.Parse(args[++i]); break;
                    case "--version": rcv.FirmVersion = int.Parse(args[++i]); break;
                    case "--timeout": rcv.ForceTimeout = true; break;
                    case "--monitor-seconds": rcv.SetMonitor(int.Parse(args[++i])); break;
                }
            }
            //動作中の状態変更: <ptyのフォルダ>/cmd に書いたコマンドを読んで消す (Receiver.Command)
            string cmdfile = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(args[0])), "cmd");
            Thread tick = new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(500);
                    rcv.Tick();
                    if (!File.Exists(cmdfile)) continue;
                    string[] lines = File.ReadAllLines(cmdfile);
                    File.Delete(cmdfile);
                    foreach (string line in lines) Console.WriteLine("md8-standin: " + line + " -> " + rcv.Command(line));
                }
            });
            tick.IsBackground = true;
            tick.Start();
            new Link(args[0], rcv).Run();
            return 0;
        }
    }

    /// <summary>
    /// ptyとのフレーム送受信 (読み出しと書き込みは別のストリーム: Mono は読んだバイトを書き込み時に返してしまうため)
    /// </summary>
    public class Link
    {
        private readonly string m_path;
        private readonly Receiver m_rcv;

        public Link(string path, Receiver rcv)
        {
            m_path = path;
            m_rcv = rcv;
        }

        public void Run()
        {
            FileStream rd = new FileStream(m_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            FileStream wr = new FileStream(m_path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            Console.WriteLine("md8-standin: listening on " + m_path);
            List<byte> buf = new List<byte>();
            byte[] chunk = new byte[512];
            DateTime last = DateTime.Now;
            while (true)
            {
                int n = rd.Read(chunk, 0, chunk.Length);
                if (n <= 0)
                {
                    Thread.Sleep(10);
                    continue;
                }
                //間が空いたら前の断片は捨てる
                if ((DateTime.Now - last).TotalMilliseconds > 300)
                {
                    buf.Clear();
                }
                last = DateTime.Now;
                for (int i = 0; i < n; i++) buf.Add(chunk[i]);
                while (buf.Count >= 2)
                {
                    int fc = buf[1];
                    int need;
                    // Function codes 1, 2, 4, 5 and 15 are framed here, but Handle answers them
                    // with exception 01, so only 3, 6, 16, 66 and 8 get a normal reply.
                    if (fc == 1 || fc == 2 || fc == 3 || fc == 4 || fc == 5 || fc == 6 || fc == 8)
                    {
                        need = 8;
                    }
                    else if (fc == 15 || fc == 16 || fc == 66)
                    {
                        if (buf.Count < 7) break;
                        need = 9 + buf[6];
                    }
                    else
                    {
                        //不明なファンクション: 例外01
                        byte addr = buf[0];
                        buf.Clear();
                        if (addr == Receiver.Slave)
                        {
                            Write(wr, Receiver.Exception(addr, fc, 1));
                        }
                        break;
                    }
                    if (buf.Count < need) break;
                    byte[] frame = buf.GetRange(0, need).ToArray();
                    if (!Receiver.CrcOk(frame))
                    {
                        //CRC不一致: 1バイト捨てて同期を取り直す
                        buf.RemoveAt(0);
                        continue;
                    }
                    buf.RemoveRange(0, need);
                    // Frames for any other address are dropped, including broadcast address 0.
                    // Under the Modbus RTU standard, a slave carries out a broadcast write without
                    // replying; this stub does not carry it out.
                    if (frame[0] != Receiver.Slave) continue;
                    byte[] reply = m_rcv.Handle(frame);
                    if (reply != null) Write(wr, reply);
                }
            }
        }

        private static void Write(FileStream wr, byte[] data)
        {
            wr.Write(data, 0, data.Length);
            wr.Flush();
        }
    }

    /// <summary>
    /// 模擬送信器
    /// </summary>
    public class Transmitter
    {
        public int ID;
        public byte Version = 3;
        public int ChNum = 1;
        public ushort[] Info2 = new ushort[6];
        public ushort[][] Ch = { new ushort[32], new ushort[32] };
        public DateTime RecordStart;
        public int Battery = 4;
        public bool AC = false;
        public int Denpa = 4;
        public int Abnormal = 0;
        public int[] WarnBits = new int[2];

        public int Sampling { get { return Math.Max(1, (int)Info2[1]); } }
        public int Decimal(int c) { return Ch[c][4]; }

        /// <summary>
        /// 時刻tの計測値(生値) IDとCHで決まる正弦波
        /// </summary>
        public ushort Raw(int c, DateTime t)
        {
            double sec = (t - new DateTime(2000, 1, 1)).TotalSeconds;
            double phase = sec / 3600.0 * 2 * Math.PI + (ID & 0xFF);
            double v = c == 0 ? 20.0 + 5.0 * Math.Sin(phase) : 50.0 + 10.0 * Math.Cos(phase);
            return (ushort)(short)Math.Round(v * Math.Pow(10, Decimal(c)));
        }

        public double Real(int c, ushort raw)
        {
            return ((short)raw) / Math.Pow(10, Decimal(c));
        }

        /// <summary>
        /// 直近のサンプリング時刻
        /// </summary>
        public DateTime LastSample(DateTime now)
        {
            long s = (long)(now - new DateTime(2000, 1, 1)).TotalSeconds;
            s -= s % Sampling;
            return new DateTime(2000, 1, 1).AddSeconds(s);
        }
    }

    /// <summary>
    /// 収録バッファ
    /// </summary>
    public class LogBuffer
    {
        public int ID;
        public int ChNum;
        public DateTime Start;
        public int Sampling;
        public int UniqueID;
        public int LossStart;
        public ushort[][] Data = { new ushort[0], new ushort[0] };
        public ushort[][] ChInfo = { new ushort[5], new ushort[5] };
        public int DataNum { get { return Data[0].Length; } }
    }

    /// <summary>
    /// 無線通信コマンドの実行
    /// </summary>
    public class Job
    {
        public int Code;
        public int ID;
        public DateTime From;
        public int Num;
        public DateTime End;
    }

    /// <summary>
    /// 模擬受信器 (Modbusスレーブ1)
    /// </summary>
    public class Receiver
    {
        public const byte Slave = 1;
        private const int NoID = 0x8003;
        private static readonly Encoding Sjis = Encoding.GetEncoding(932);

        public double JobSeconds = 3;
        public int FirmVersion = 0x0216;
        public bool ForceTimeout = false;

        private readonly object m_lock = new object();
        private readonly ushort[] m_reg = new ushort[0x10000];
        private readonly Dictionary<int, Transmitter> m_tx = new Dictionary<int, Transmitter>();
        private readonly int[] m_termFlags = new int[62];
        private readonly int[] m_noRegFlags = new int[10];
        private readonly LogBuffer[] m_buffers = { new LogBuffer(), new LogBuffer(), new LogBuffer() };
        private int m_current = 0;
        private int m_uniqueID = 0;
        private readonly List<Job> m_jobs = new List<Job>();
        private readonly HashSet<int> m_ignored = new HashSet<int>();
        private readonly Queue<int[]> m_status = new Queue<int[]>();
        private TimeSpan m_clockOffset = TimeSpan.Zero;
        private bool m_processMode = false;
        private int m_manualFlags = 0;
        private bool m_warning = false;
        private bool m_warningUpdate = false;
        private bool m_contact = false;
        private DateTime m_lastMonitor = DateTime.Now;

        public Receiver()
        {
            DateTime start = DateTime.Now.AddHours(-2);
            Transmitter t1 = NewTransmitter(0x00010001, 1);
            Transmitter t2 = NewTransmitter(0x00010002, 2);
            Transmitter t3 = NewTransmitter(0x00010003, 1);
            Transmitter t4 = NewTransmitter(0x00010004, 1);
            //T1 CH1 は上限10.0℃ (計測値は15～25℃なので警報中)
            t1.Ch[0][5] = 0x02;
            t1.Ch[0][7] = 100;
            t2.AC = true;
            t3.Denpa = 3;
            t3.Battery = 2;
            foreach (Transmitter t in new[] { t1, t2, t3, t4 }) t.RecordStart = start;
            //経路 1:[T1] 2:[T2] 3:[T2(中継),T3]
            SetRoute(1, new[] { t1.ID }, new[] { false }, new[] { 1 });
            SetRoute(2, new[] { t2.ID }, new[] { true }, new[] { 2 });
            SetRoute(3, new[] { t2.ID, t3.ID }, new[] { true, false }, new[] { 2, 3 });
            //経路未登録
            for (int s = 0; s < 10; s++) SetID(0x1E00 + s * 2, NoID);
            SetID(0x1E00, t4.ID);
            //受信器設定
            m_reg[0x1100] = 60;
            m_reg[0x1200] = 1;
            m_reg[0x1201] = 1;
            m_reg[0x1202] = 2;
            PutString(0x1400, "admin", 8);
            PutString(0x1500, "md8", 8);
            m_reg[0x1700] = 0;
            m_reg[0x1701] = 1;
            m_reg[0x1800] = Slave;
            m_reg[0x07D8] = 3;
            UpdateWarnings();
            m_warningUpdate = m_warning;
            m_contact = m_warning;
        }

        /// <summary>
        /// 動作中の状態変更
        ///   route ID   : 送信器IDを新しい経路(受信器直下の端末)として登録する (検出数が増える)
        ///   unreg ID   : 送信器IDを経路未登録の一覧に加える
        ///   alarm ID on|off : 送信器のCH1上限警報(10.0)を設定/解除する
        ///   clock 秒   : 受信器の時計をPCの時計からずらす
        ///   ignore アドレス / answer アドレス : そのアドレスからの書き込みに答えない / 答える
        /// IDとアドレスは16進。結果の文字列を返す
        /// </summary>
        public string Command(string line)
        {
            string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length < 2) return "?";
            if (w[0] == "clock")
            {
                lock (m_lock) { m_clockOffset = TimeSpan.FromSeconds(double.Parse(w[1])); }
                return "ok";
            }
            int id;
            try { id = Convert.ToInt32(w[1], 16); } catch (FormatException) { return "bad id"; }
            lock (m_lock)
            {
                switch (w[0])
                {
                    case "route":
                        for (int k = 1; k <= 60; k++)
                        {
                            if (m_reg[0x3000 + (k - 1) * 0x20] != 0) continue;
                            Transmitter t = Tx(id);
                            t.RecordStart = DateTime.Now.AddHours(-2);
                            SetRoute(k, new[] { id }, new[] { false }, new[] { k });
                            for (int s = 0; s < 10; s++) if (GetID(0x1E00 + s * 2) == id) SetID(0x1E00 + s * 2, NoID);
                            return "terminal " + k;
                        }
                        return "full";
                    case "unreg":
                        for (int s = 0; s < 10; s++)
                        {
                            if (GetID(0x1E00 + s * 2) != NoID) continue;
                            Tx(id);
                            SetID(0x1E00 + s * 2, id);
                            return "slot " + s;
                        }
                        return "full";
                    case "ignore":
                        m_ignored.Add(id);
                        return "ok";
                    case "answer":
                        m_ignored.Remove(id);
                        return "ok";
                    case "alarm":
                        Transmitter a;
                        if (!m_tx.TryGetValue(id, out a)) return "unknown";
                        if (w.Length > 2 && w[2] == "off")
                        {
                            a.Ch[0][5] &= unchecked((ushort)~0x02);
                        }
                        else
                        {
                            a.Ch[0][5] |= 0x02;
                            a.Ch[0][7] = 100;
                        }
                        UpdateWarnings();
                        return "ok";
                }
            }
            return "?";
        }

        public void SetMonitor(int seconds)
        {
            lock (m_lock) { m_reg[0x1100] = (ushort)seconds; }
        }

        #region 初期状態
        private Transmitter NewTransmitter(int id, int chnum)
        {
            Transmitter t = new Transmitter();
            t.ID = id;
            t.ChNum = chnum;
            t.RecordStart = DateTime.Now.AddHours(-2);
            t.Info2[0] = 1;     //エンドレス
            t.Info2[1] = 60;    //1min
            t.Info2[3] = 8 << 8;
            t.Info2[4] = 17 << 8;
            t.Info2[5] = 0x3E;  //月～金
            for (int c = 0; c < 2; c++)
            {
                ushort[] ch = t.Ch[c];
                byte[] unit = Sjis.GetBytes(c == 0 ? "℃" : "%RH");
                byte[] u = new byte[8];
                Array.Copy(unit, u, unit.Length);
                for (int i = 0; i < 4; i++) ch[i] = (ushort)((u[i * 2] << 8) | u[i * 2 + 1]);
                ch[4] = 1;
                for (int i = 6; i <= 11; i++) ch[i] = NoID;
                ch[12] = 0; ch[13] = NoID;
                ch[14] = 0; ch[15] = NoID;
                ch[16] = NoID;
                ch[17] = 1;
                ch[18] = 1;
                ch[19] = 0;
                ch[20] = 0; ch[21] = NoID;
                ch[22] = 0; ch[23] = NoID;
                ch[27] = NoID;
            }
            m_tx[id] = t;
            return t;
        }

        private void SetRoute(int k, int[] ids, bool[] relay, int[] order)
        {
            int a = 0x3000 + (k - 1) * 0x20;
            m_reg[a] = (ushort)ids.Length;
            for (int i = 0; i < ids.Length; i++)
            {
                SetID(a + 1 + i * 3, ids[i]);
                m_reg[a + 3 + i * 3] = (ushort)((relay[i] ? 1 : 0) | (order[i] << 8));
            }
        }

        private void SetID(int a, int id)
        {
            m_reg[a] = (ushort)((id >> 16) & 0xFFFF);
            m_reg[a + 1] = (ushort)(id & 0xFFFF);
        }

        private int GetID(int a)
        {
            return (m_reg[a] << 16) | m_reg[a + 1];
        }

        private void PutString(int a, string s, int regs)
        {
            byte[] b = new byte[regs * 2];
            byte[] src = Sjis.GetBytes(s);
            Array.Copy(src, b, Math.Min(src.Length, b.Length));
            for (int i = 0; i < regs; i++) m_reg[a + i] = (ushort)((b[i * 2] << 8) | b[i * 2 + 1]);
        }
        #endregion

        #region 状態の参照
        private DateTime Now { get { return DateTime.Now + m_clockOffset; } }

        //経路kの端末(最後のノード)
        private Transmitter TerminalTx(int k)
        {
            int a = 0x3000 + (k - 1) * 0x20;
            int n = m_reg[a];
            if (n == 0 || n > 7) return null;
            return Tx(GetID(a + 1 + (n - 1) * 3));
        }

        //IDの送信器 (知らないIDは新しい送信器として扱う)
        private Transmitter Tx(int id)
        {
            Transmitter t;
            if (!m_tx.TryGetValue(id, out t))
            {
                t = NewTransmitter(id, 1);
            }
            return t;
        }

        private int TerminalOf(int id)
        {
            for (int k = 1; k <= 60; k++)
            {
                Transmitter t = TerminalTx(k);
                if (t != null && t.ID == id) return k;
            }
            return 0;
        }

        private int TerminalCount()
        {
            int n = 0;
            for (int k = 1; k <= 60; k++) if (m_reg[0x3000 + (k - 1) * 0x20] > 0) n++;
            return n;
        }

        private int NoRegCount()
        {
            int n = 0;
            for (int s = 0; s < 10; s++) if (GetID(0x1E00 + s * 2) != NoID) n++;
            return n;
        }

        //計測値と警報設定から警報種別ビット (上限,下限,上上限,下下限,上昇,下降,積算)
        private int WarningBits(Transmitter t, int c)
        {
            if (c >= t.ChNum) return 0;
            ushort[] ch = t.Ch[c];
            double v = t.Real(c, t.Raw(c, t.LastSample(Now)));
            int chk = ch[5];
            int bits = 0;
            if ((chk & 0x02) != 0 && ch[7] != NoID && v > t.Real(c, ch[7])) bits |= 0x01;
            if ((chk & 0x04) != 0 && ch[8] != NoID && v < t.Real(c, ch[8])) bits |= 0x02;
            if ((chk & 0x01) != 0 && ch[6] != NoID && v > t.Real(c, ch[6])) bits |= 0x04;
            if ((chk & 0x08) != 0 && ch[9] != NoID && v < t.Real(c, ch[9])) bits |= 0x08;
            return bits;
        }

        private void UpdateWarnings()
        {
            bool any = false;
            for (int k = 1; k <= 60; k++)
            {
                Transmitter t = TerminalTx(k);
                if (t == null) continue;
                for (int c = 0; c < 2; c++)
                {
                    int bits = WarningBits(t, c);
                    if (bits != t.WarnBits[c])
                    {
                        t.WarnBits[c] = bits;
                        m_termFlags[k] |= 0x80;
                        m_warningUpdate = true;
                        m_status.Enqueue(new[] { 10, k });
                        if (bits != 0) m_contact = true;
                    }
                    if (bits != 0) any = true;
                }
                if (t.Abnormal != 0) any = true;
            }
            m_warning = any;
        }
        #endregion

        #region 周期処理
        public void Tick()
        {
            lock (m_lock)
            {
                DateTime now = DateTime.Now;
                foreach (Job j in m_jobs.ToArray())
                {
                    if (now >= j.End) Finish(j, ForceTimeout);
                }
                int period = Math.Max(5, (int)m_reg[0x1100]);
                if ((now - m_lastMonitor).TotalSeconds >= period)
                {
                    m_lastMonitor = now;
                    for (int k = 1; k <= 60; k++)
                    {
                        if (TerminalTx(k) != null) m_termFlags[k] |= 0x10;
                    }
                }
                UpdateWarnings();
                //読まれない端末状態は古いものから捨てる
                while (m_status.Count > 50) m_status.Dequeue();
            }
        }
        #endregion

        #region 無線通信コマンド
        private static int CollectBit(int code)
        {
            switch (code)
            {
                case 1: case 2: return 0x001;
                case 3: case 4: return 0x020;
                case 5: return 0x200;
                case 6: case 7: return 0x004;
                default: return 0;
            }
        }

        private static int CancelMask(int code)
        {
            switch (code)
            {
                case 1: case 2: return 0x03;
                case 3: case 4: return 0x04;
                case 5: return 0x08;
                case 6: case 7: return 0x10;
                case 8: return 0x40;
                default: return 0;
            }
        }

        //トリガ受け付け可否 (同じ送信器へ実行中、または同時トリガ数を超えるとビジー)
        private bool Busy(int id)
        {
            if (m_jobs.Count >= Math.Max(1, (int)m_reg[0x07D8])) return true;
            foreach (Job j in m_jobs) if (j.ID == id) return true;
            return false;
        }

        private void StartJob()
        {
            Job j = new Job();
            j.Code = m_reg[0xF003];
            j.ID = GetID(0xF000);
            j.Num = m_reg[0xF007];
            int y = m_reg[0xF004] >> 8, mo = m_reg[0xF004] & 0xFF, d = m_reg[0xF005] >> 8, h = m_reg[0xF005] & 0xFF,
                mi = m_reg[0xF006] >> 8, s = m_reg[0xF006] & 0xFF;
            try { j.From = new DateTime(2000 + y, mo, d, h, mi, s); } catch (ArgumentException) { j.From = DateTime.MinValue; }
            int hops = 1;
            int k = j.Code == 8 ? 61 : TerminalOf(j.ID);
            if (k > 0) hops = Math.Max(1, (int)m_reg[0x3000 + (k - 1) * 0x20]);
            j.End = DateTime.Now.AddSeconds(JobSeconds * hops);
            m_jobs.Add(j);
            if (j.Code == 8)
            {
                m_manualFlags = 0x01;
                m_status.Enqueue(new[] { 17, 61 });
            }
            else if (k > 0)
            {
                m_termFlags[k] &= ~(CollectBit(j.Code) << 1);
                m_termFlags[k] |= CollectBit(j.Code);
                m_status.Enqueue(new[] { RequestStatus(j.Code), k });
            }
        }

        private static int RequestStatus(int code)
        {
            switch (code)
            {
                case 1: return 4;
                case 2: return 2;
                case 3: case 4: return 8;
                case 5: return 13;
                default: return 11;
            }
        }

        private void Finish(Job j, bool timeout)
        {
            m_jobs.Remove(j);
            int k = j.Code == 8 ? 61 : TerminalOf(j.ID);
            Transmitter t = Tx(j.ID);
            if (j.Code == 8)
            {
                m_manualFlags = timeout ? 0x02 : 0;
                m_status.Enqueue(new[] { timeout ? 15 : 18, 61 });
                return;
            }
            if (k > 0)
            {
                m_termFlags[k] &= ~CollectBit(j.Code);
                if (timeout) m_termFlags[k] |= CollectBit(j.Code) << 1;
                m_status.Enqueue(new[] { timeout ? 15 : RequestStatus(j.Code) + 1, k });
            }
            if (timeout) return;
            switch (j.Code)
            {
                case 1:
                    //設定値読み出し: 送信器の設定を設定値バッファへ
                    SetID(0x2000, t.ID);
                    m_reg[0x2002] = t.Version;
                    m_reg[0x2003] = (ushort)t.ChNum;
                    Array.Copy(t.Info2, 0, m_reg, 0x2100, 6);
                    Array.Copy(t.Ch[0], 0, m_reg, 0x2200, 32);
                    Array.Copy(t.Ch[1], 0, m_reg, 0x2300, 32);
                    break;
                case 2:
                    //設定値書き込み: 設定値バッファを送信器へ
                    Array.Copy(m_reg, 0x2100, t.Info2, 0, 6);
                    Array.Copy(m_reg, 0x2200, t.Ch[0], 0, 32);
                    Array.Copy(m_reg, 0x2300, t.Ch[1], 0, 32);
                    break;
                case 3:
                    if (k > 0) m_termFlags[k] |= 0x10;
                    break;
                case 6:
                case 7:
                    FillBuffer(t, j.Code == 6 ? j.From : t.RecordStart, j.Num);
                    break;
            }
        }

        //収録データを空きバッファ(無ければ現在の次)へ
        private void FillBuffer(Transmitter t, DateTime from, int num)
        {
            DateTime first = from < t.RecordStart ? t.RecordStart : from;
            first = t.LastSample(first);
            if (first < from) first = first.AddSeconds(t.Sampling);
            DateTime last = t.LastSample(Now);
            int count = last < first ? 0 : (int)((last - first).TotalSeconds / t.Sampling) + 1;
            if (num > 0 && count > num) count = num;
            if (count > 2000) count = 2000;
            int index = -1;
            for (int i = 0; i < 3; i++)
            {
                int b = (m_current + i) % 3;
                if (m_buffers[b].ID == 0) { index = b; break; }
            }
            if (index < 0) index = (m_current + 1) % 3;
            LogBuffer buf = new LogBuffer();
            buf.ID = t.ID;
            buf.ChNum = t.ChNum;
            buf.Start = first;
            buf.Sampling = t.Sampling;
            m_uniqueID = m_uniqueID % 100 + 1;
            buf.UniqueID = m_uniqueID;
            for (int c = 0; c < 2; c++)
            {
                Array.Copy(t.Ch[c], 0, buf.ChInfo[c], 0, 5);
                buf.Data[c] = new ushort[count];
                for (int i = 0; i < count; i++)
                {
                    buf.Data[c][i] = c < t.ChNum ? t.Raw(c, first.AddSeconds(i * t.Sampling)) : (ushort)NoID;
                }
            }
            m_buffers[index] = buf;
        }
        #endregion

        #region フレーム処理
        public static ushort Crc(byte[] d, int len)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < len; i++)
            {
                crc ^= d[i];
                for (int b = 0; b < 8; b++) crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        public static bool CrcOk(byte[] f)
        {
            ushort c = Crc(f, f.Length - 2);
            return f[f.Length - 2] == (byte)c && f[f.Length - 1] == (byte)(c >> 8);
        }

        private static byte[] Seal(List<byte> b)
        {
            ushort c = Crc(b.ToArray(), b.Count);
            b.Add((byte)c);
            b.Add((byte)(c >> 8));
            return b.ToArray();
        }

        public static byte[] Exception(byte addr, int fc, int code)
        {
            return Seal(new List<byte> { addr, (byte)(fc | 0x80), (byte)code });
        }

        private class ModbusException : System.Exception
        {
            public readonly int Code;
            public ModbusException(int code) { Code = code; }
        }

        /// <summary>
        /// 要求1フレームを処理して応答を返す
        /// </summary>
        public byte[] Handle(byte[] f)
        {
            int fc = f[1];
            lock (m_lock)
            {
                try
                {
                    switch (fc)
                    {
                        case 3:
                            {
                                int addr = (f[2] << 8) | f[3];
                                int qty = (f[4] << 8) | f[5];
                                if (qty < 1 || qty > 125) throw new ModbusException(3);
                                ushort[] v = Read(addr, qty);
                                List<byte> b = new List<byte> { f[0], 3, (byte)(qty * 2) };
                                foreach (ushort x in v) { b.Add((byte)(x >> 8)); b.Add((byte)x); }
                                return Seal(b);
                            }
                        case 6:
                            {
                                int addr = (f[2] << 8) | f[3];
                                if (m_ignored.Contains(addr)) return null;
                                Write(addr, new[] { (ushort)((f[4] << 8) | f[5]) }, false);
                                return (byte[])f.Clone();
                            }
                        case 16:
                        case 66:
                            {
                                int addr = (f[2] << 8) | f[3];
                                int qty = (f[4] << 8) | f[5];
                                if (qty < 1 || qty > 123 || f[6] != qty * 2) throw new ModbusException(3);
                                if (m_ignored.Contains(addr)) return null;
                                ushort[] v = new ushort[qty];
                                for (int i = 0; i < qty; i++) v[i] = (ushort)((f[7 + i * 2] << 8) | f[8 + i * 2]);
                                Write(addr, v, fc == 66);
                                List<byte> b = new List<byte>();
                                for (int i = 0; i < 6; i++) b.Add(f[i]);
                                return Seal(b);
                            }
                        case 8:
                            // Every diagnostics request is echoed back unchanged, whatever its
                            // sub-function. In Modbus, a plain echo is defined only for
                            // sub-function 0 (return query data).
                            return (byte[])f.Clone();
                        default:
                            throw new ModbusException(1);
                    }
                }
                catch (ModbusException ex)
                {
                    return Exception(f[0], fc, ex.Code);
                }
            }
        }
        #endregion

        #region 読み込み
        private ushort[] Read(int addr, int qty)
        {
            Dictionary<int, ushort[]> blocks = new Dictionary<int, ushort[]>();
            ushort[] v = new ushort[qty];
            for (int i = 0; i < qty; i++) v[i] = Get(addr + i, blocks);
            //読み込みで解除するフラグ
            for (int a = addr; a < addr + qty; a++)
            {
                if (a == 0x1901 || (a == 0x1900 && qty == 1)) { if (m_status.Count > 0) m_status.Dequeue(); }
                if (a == 0x1930) m_warningUpdate = false;
                if (a >= 0x1960 && a < 0x1960 + 60) m_termFlags[a - 0x1960 + 1] &= ~0x10;
                if (a >= 0x6000 && a < 0x6000 + 60 * 0x40 && (a & 0x3F) == 0) m_termFlags[((a - 0x6000) >> 6) + 1] &= ~0x80;
            }
            return v;
        }

        private ushort Get(int a, Dictionary<int, ushort[]> blocks)
        {
            //受信器
            if (a == 0x1000) return 0x00FE;
            if (a == 0x1001) return 0x0001;
            if (a == 0x1100 || (a >= 0x1200 && a <= 0x1202) || (a >= 0x1400 && a <= 0x1407) || (a >= 0x1500 && a <= 0x1507)
                || a == 0x1700 || a == 0x1701 || a == 0x1800 || a == 0x1A00 || a == 0x1B00 || a == 0x1B01 || a == 0x1C00)
                return m_reg[a];
            if (a >= 0x1300 && a <= 0x1302)
            {
                DateTime n = Now;
                if (a == 0x1300) return (ushort)(((n.Year - 2000) << 8) | n.Month);
                if (a == 0x1301) return (ushort)((n.Day << 8) | n.Hour);
                return (ushort)((n.Minute << 8) | n.Second);
            }
            if (a == 0x1600) return (ushort)FirmVersion;
            if (a == 0x07D8)
            {
                if (!m_processMode) throw new ModbusException(4);
                return m_reg[a];
            }
            //フラグ
            if (a == 0x1900) return (ushort)(m_status.Count > 0 ? m_status.Peek()[0] : 0xFF);
            if (a == 0x1901) return (ushort)(m_status.Count > 0 ? m_status.Peek()[1] : 0);
            if (a == 0x1910) return (ushort)TerminalCount();
            if (a == 0x1920) return (ushort)NoRegCount();
            if (a == 0x1930)
            {
                int bits = (m_warning ? 1 : 0) | (m_warningUpdate ? 2 : 0) | (m_contact ? 4 : 0) | (m_reg[0x1A00] != 0 ? 8 : 0);
                return (ushort)bits;
            }
            if (a == 0x1950) return (ushort)m_manualFlags;
            if (a >= 0x1960 && a < 0x1960 + 60)
            {
                int k = a - 0x1960 + 1;
                Transmitter t = TerminalTx(k);
                int bits = m_termFlags[k];
                if (t != null && t.Abnormal != 0) bits |= 0x100;
                return (ushort)bits;
            }
            if (a >= 0x19A0 && a < 0x19AA) return (ushort)m_noRegFlags[a - 0x19A0];
            //収録データ
            if (a >= 0x1D00 && a <= 0x1D09) return LogInfo()[a - 0x1D00];
            if (a == 0x1D0F) return (ushort)m_buffers[m_current].UniqueID;
            if (a >= 0x1D40 && a < 0x1D60 && (a & 0x0F) < 5) return m_buffers[m_current].ChInfo[(a - 0x1D40) >> 4][a & 0x0F];
            if (a >= 0x8000 && a < 0xA000)
            {
                LogBuffer b = m_buffers[m_current];
                int c = (a - 0x8000) >> 12;
                int no = a & 0xFFF;
                return no < b.Data[c].Length ? b.Data[c][no] : (ushort)NoID;
            }
            //経路未登録
            if ((a >= 0x1E00 && a < 0x1E14) || a == 0x1E20) return m_reg[a];
            //設定値バッファ
            if ((a >= 0x2000 && a <= 0x2003) || (a >= 0x2100 && a <= 0x2105) || (a >= 0x2200 && a < 0x2220) || (a >= 0x2300 && a < 0x2320))
                return m_reg[a];
            //経路
            if ((a >= 0x3000 && a < 0x3000 + 61 * 0x20) || a == 0x3FF0 || a == 0x3FF1) return m_reg[a];
            //機器情報・モニタリング・警報・直近
            if (a >= 0x4000 && a < 0x4000 + 61 * 0x20) return Block(blocks, a & ~0x1F, () => Equipment(((a - 0x4000) >> 5) + 1))[a & 0x1F];
            if (a >= 0x5000 && a < 0x5000 + 60 * 0x40) return Block(blocks, a & ~0x3F, () => Monitoring(((a - 0x5000) >> 6) + 1))[a & 0x3F];
            if (a >= 0x6000 && a < 0x6000 + 60 * 0x40) return Block(blocks, a & ~0x3F, () => Warning(((a - 0x6000) >> 6) + 1))[a & 0x3F];
            if (a >= 0x7000 && a < 0x7000 + 60 * 0x40) return Block(blocks, a & ~0x3F, () => Monitoring(((a - 0x7000) >> 6) + 1))[a & 0x3F];
            //トリガ
            if (a >= 0xF000 && a <= 0xF00F) return m_reg[a];
            throw new ModbusException(2);
        }

        private static ushort[] Block(Dictionary<int, ushort[]> blocks, int key, Func<ushort[]> make)
        {
            ushort[] b;
            if (!blocks.TryGetValue(key, out b))
            {
                b = make();
                blocks[key] = b;
            }
            return b;
        }

        private ushort[] LogInfo()
        {
            LogBuffer b = m_buffers[m_current];
            ushort[] v = new ushort[10];
            v[0] = (ushort)((b.ID >> 16) & 0xFFFF);
            v[1] = (ushort)(b.ID & 0xFFFF);
            v[2] = (ushort)(m_current + 1);
            v[3] = (ushort)b.DataNum;
            v[4] = (ushort)b.ChNum;
            if (b.ID != 0)
            {
                v[5] = (ushort)(((b.Start.Year - 2000) << 8) | b.Start.Month);
                v[6] = (ushort)((b.Start.Day << 8) | b.Start.Hour);
                v[7] = (ushort)((b.Start.Minute << 8) | b.Start.Second);
            }
            v[8] = (ushort)b.Sampling;
            v[9] = (ushort)b.LossStart;
            return v;
        }

        //機器情報 [n, n×(電波, 電源, 異常, 警報種別)]
        private ushort[] Equipment(int k)
        {
            ushort[] v = new ushort[0x20];
            int a = 0x3000 + (k - 1) * 0x20;
            int n = Math.Min(7, (int)m_reg[a]);
            v[0] = (ushort)n;
            for (int i = 0; i < n; i++)
            {
                Transmitter t = Tx(GetID(a + 1 + i * 3));
                int denpa = Math.Max(1, t.Denpa - i);
                v[1 + i * 4] = (ushort)((denpa << 8) | denpa);
                v[2 + i * 4] = (ushort)((t.AC ? 0x8000 : 0) | (1 << 8) | t.Battery);
                v[3 + i * 4] = (ushort)t.Abnormal;
                v[4 + i * 4] = (ushort)(WarningBits(t, 0) | (WarningBits(t, 1) << 8));
            }
            return v;
        }

        private void PutDate(ushort[] v, int p, DateTime d)
        {
            v[p] = (ushort)(((d.Year - 2000) << 8) | d.Month);
            v[p + 1] = (ushort)((d.Day << 8) | d.Hour);
            v[p + 2] = (ushort)((d.Minute << 8) | d.Second);
        }

        //モニタリング・直近 [IDhi, IDlo, Ver, CH数, 日時×3, サンプリング] CH毎 +0x10+c×0x18: 単位(4),小数点,直近値,積算(2),データ(6)
        private ushort[] Monitoring(int k)
        {
            ushort[] v = new ushort[0x40];
            Transmitter t = TerminalTx(k);
            if (t == null)
            {
                v[2] = 0xFF;
                return v;
            }
            DateTime last = t.LastSample(Now);
            DateTime start = last.AddSeconds(-5 * t.Sampling);
            v[0] = (ushort)((t.ID >> 16) & 0xFFFF);
            v[1] = (ushort)(t.ID & 0xFFFF);
            v[2] = t.Version;
            v[3] = (ushort)t.ChNum;
            PutDate(v, 4, start);
            v[7] = (ushort)t.Sampling;
            for (int c = 0; c < 2; c++)
            {
                int p = 0x10 + c * 0x18;
                Array.Copy(t.Ch[c], 0, v, p, 5);
                v[p + 5] = c < t.ChNum ? t.Raw(c, last) : (ushort)NoID;
                v[p + 6] = 0;
                v[p + 7] = 0;
                for (int i = 0; i < 6; i++) v[p + 8 + i] = c < t.ChNum ? t.Raw(c, start.AddSeconds(i * t.Sampling)) : (ushort)NoID;
            }
            return v;
        }

        //警報情報1 [IDhi, IDlo, Ver, CH数, 日時×3, サンプリング, 収録方法, 機器異常] CH毎 +0x0A+c×0x1A
        private ushort[] Warning(int k)
        {
            ushort[] v = new ushort[0x40];
            Transmitter t = TerminalTx(k);
            if (t == null)
            {
                v[2] = 0xFF;
                return v;
            }
            DateTime last = t.LastSample(Now);
            DateTime start = last.AddSeconds(-5 * t.Sampling);
            v[0] = (ushort)((t.ID >> 16) & 0xFFFF);
            v[1] = (ushort)(t.ID & 0xFFFF);
            v[2] = t.Version;
            v[3] = (ushort)t.ChNum;
            PutDate(v, 4, start);
            v[7] = (ushort)t.Sampling;
            v[8] = t.Info2[0];
            v[9] = (ushort)t.Abnormal;
            for (int c = 0; c < 2; c++)
            {
                int p = 0x0A + c * 0x1A;
                ushort[] ch = t.Ch[c];
                Array.Copy(ch, 0, v, p, 5);
                v[p + 5] = (ushort)(ch[5] & 0xFF);
                Array.Copy(ch, 6, v, p + 6, 6);
                Array.Copy(ch, 12, v, p + 12, 4);
                v[p + 16] = (ushort)WarningBits(t, c);
                for (int i = 0; i < 6; i++) v[p + 17 + i] = c < t.ChNum ? t.Raw(c, start.AddSeconds(i * t.Sampling)) : (ushort)NoID;
                v[p + 23] = c < t.ChNum ? t.Raw(c, last) : (ushort)NoID;
            }
            return v;
        }
        #endregion

        #region 書き込み
        private static bool Writable(int a)
        {
            return a == 0x1100 || (a >= 0x1200 && a <= 0x1202) || (a >= 0x1300 && a <= 0x1302) || (a >= 0x1400 && a <= 0x1407)
                || (a >= 0x1500 && a <= 0x1507) || a == 0x1700 || a == 0x1701 || a == 0x1800 || a == 0x1A00 || a == 0x1B00
                || a == 0x1B01 || a == 0x1C00 || a == 0x1D20 || a == 0x1D21 || (a >= 0x1E00 && a < 0x1E14) || a == 0x1E20
                || a == 0x1F00 || a == 0x1F01 || (a >= 0x2100 && a <= 0x2105) || (a >= 0x2200 && a < 0x2220) || (a >= 0x2300 && a < 0x2320)
                || (a >= 0x3000 && a < 0x3000 + 61 * 0x20) || a == 0x3FF0 || a == 0x3FF1 || a == 0x4FF0 || a == 0x4FF1
                || (a >= 0xF000 && a <= 0xF00F) || a == 0xF0F0 || a == 0xF0F1 || a == 2001 || a == 2002 || a == 0x07D8;
        }

        private void Write(int addr, ushort[] v, bool eeprom)
        {
            int end = addr + v.Length;
            for (int a = addr; a < end; a++)
            {
                if (!Writable(a)) throw new ModbusException(2);
            }
            if (addr <= 0x07D8 && 0x07D8 < end && !m_processMode) throw new ModbusException(4);
            bool trigger = addr <= 0xF003 && 0xF003 < end;
            if (trigger)
            {
                int id = addr <= 0xF000 ? (v[0xF000 - addr] << 16) | v[0xF001 - addr] : GetID(0xF000);
                int code = v[0xF003 - addr];
                if (code < 1 || code > 8) throw new ModbusException(3);
                if (Busy(code == 8 ? -1 : id)) throw new ModbusException(6);
            }
            for (int i = 0; i < v.Length; i++) m_reg[addr + i] = v[i];

            //書き込みに伴う動作
            if (addr <= 0x1302 && 0x1300 < end)
            {
                int y = m_reg[0x1300] >> 8, mo = m_reg[0x1300] & 0xFF, d = m_reg[0x1301] >> 8, h = m_reg[0x1301] & 0xFF,
                    mi = m_reg[0x1302] >> 8, s = m_reg[0x1302] & 0xFF;
                try { m_clockOffset = new DateTime(2000 + y, mo, d, h, mi, s) - DateTime.Now; }
                catch (ArgumentException) { throw new ModbusException(3); }
            }
            if (addr == 0x1C00 && v[0] == 1) m_contact = false;
            if (addr == 0x1B00 && v.Length >= 2)
            {
                int k = v[0];
                if (k >= 1 && k <= 60) m_termFlags[k] |= 0x80;
                m_warningUpdate = true;
                m_contact = true;
                m_status.Enqueue(new[] { 10, k });
            }
            if (addr == 0x1D20 && v[0] == 1) m_buffers[m_current] = new LogBuffer();
            if (addr <= 0x1D21 && 0x1D21 < end && m_reg[0x1D21] == 1) m_current = (m_current + 1) % 3;
            if (addr == 0x1F00 && v.Length >= 2)
            {
                int id = (v[0] << 16) | v[1];
                for (int s = 0; s < 10; s++)
                {
                    if (GetID(0x1E00 + s * 2) == NoID) { SetID(0x1E00 + s * 2, id); Tx(id); break; }
                }
                m_status.Enqueue(new[] { 16, 0 });
            }
            if (addr == 2001) m_processMode = true;
            if (addr == 2002) m_processMode = false;
            if (addr <= 0xF00F && 0xF00F < end)
            {
                int mask = m_reg[0xF00F];
                foreach (Job j in m_jobs.ToArray())
                {
                    if ((CancelMask(j.Code) & mask) != 0)
                    {
                        m_jobs.Remove(j);
                        int k = j.Code == 8 ? 0 : TerminalOf(j.ID);
                        if (k > 0) m_termFlags[k] &= ~CollectBit(j.Code);
                        if (j.Code == 8) m_manualFlags = 0;
                    }
                }
            }
            if (addr == 0xF0F0 && v[0] == 1)
            {
                foreach (Job j in m_jobs.ToArray()) Finish(j, true);
            }
            if (addr == 0xF0F1 && v[0] == 1)
            {
                m_jobs.Clear();
                Array.Clear(m_termFlags, 0, m_termFlags.Length);
                m_manualFlags = 0;
                m_status.Clear();
            }
            if (trigger) StartJob();
        }
        #endregion
    }
}
