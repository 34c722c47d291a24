/*
 * Builds Modbus RTU request frames for the receiver and turns read responses into the
 * application's data objects. Each Send method lays out registers, wraps them in a read,
 * single-write or multi-write frame and appends the CRC. Read builders also record the request
 * kind, start parameters and register count in fields. ReadComReceive validates the CRC, function
 * and length against that record and dispatches on it. A response must therefore be parsed before
 * the next frame is built, and one instance cannot serve interleaved requests. Values are scaled
 * by 10^decimals, special codes pass unchanged, and strings use Shift_JIS.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace AnalysisMD
{
    /// <summary>
    /// 受信器(MD8)向け Modbus RTU 要求フレームの組み立てと応答の解析
    /// 応答(ファンクション03)にはアドレスが含まれないため、最後に組み立てた要求の種類を
    /// 覚えておき、その種類に従って解析する
    /// </summary>
    public class ModbusCommand
    {
        #region 定数

        //受信器領域
        private const int AddrReceiverID = 0x1000;
        private const int AddrMonitor = 0x1100;
        private const int AddrPoint = 0x1200;
        private const int AddrClock = 0x1300;
        private const int AddrUserName = 0x1400;
        private const int AddrPassward = 0x1500;
        private const int AddrVersion = 0x1600;
        private const int AddrKeyLock = 0x1700;
        private const int AddrSlave = 0x1800;
        private const int AddrWarningOutput = 0x1A00;
        private const int AddrWarningTest = 0x1B00;
        private const int AddrWarningRelease = 0x1C00;
        private const int AddrLogInfo = 0x1D00;
        /// <summary>
        /// Sits inside the log information block at offset 0x0F, past the 10 registers
        /// SendReadLogDataInfo reads, so it is fetched by its own request.
        /// </summary>
        private const int AddrLogUniqueID = 0x1D0F;
        private const int AddrLogDelete = 0x1D20;
        private const int AddrLogChange = 0x1D21;
        /// <summary>
        /// Each channel has a 0x10-register slot here, and each channel's samples occupy a
        /// 0x1000-register window from AddrLogData.
        /// </summary>
        private const int AddrLogChInfo = 0x1D40;
        private const int AddrLogData = 0x8000;
        private const int AddrNoReg = 0x1E00;
        private const int AddrNoRegNum = 0x1E20;
        private const int AddrTerminal = 0x1F00;
        //フラグ
        private const int AddrFlag = 0x1900;
        /// <summary>
        /// One register per terminal number, starting with terminal 1; AddrFlagNoTerminal likewise
        /// has one register per slot.
        /// </summary>
        private const int AddrFlagTerminal = 0x1960;
        private const int AddrFlagNoTerminal = 0x19A0;
        //端末設定値バッファ
        private const int AddrTransmitter = 0x2000;
        //端末毎のテーブル
        private const int AddrRooting = 0x3000;
        private const int AddrTerminalNum = 0x3FF0;
        private const int AddrTotalTerminalNum = 0x3FF1;
        private const int AddrEquipment = 0x4000;
        private const int AddrEquipmentClear = 0x4FF0;
        private const int AddrMonitoring = 0x5000;
        private const int AddrWarningInfo = 0x6000;
        private const int AddrLatest = 0x7000;
        //無線通信コマンドトリガ
        private const int AddrTrigger = 0xF000;
        /// <summary>
        /// Equals AddrTrigger + 3, the code register inside the trigger block, so writes starting
        /// here leave the ID and version registers as they were.
        /// </summary>
        private const int AddrTriggerCode = 0xF003;
        private const int AddrTriggerCancel = 0xF00F;
        private const int AddrTimeOut = 0xF0F0;
        private const int AddrReset = 0xF0F1;
        //工程モード
        private const int AddrProcessStart = 2001;
        private const int AddrProcessEnd = 2002;
        private const int AddrTriggerNum = 0x07D8;

        //ブロックの大きさ
        private const int RootingBlock = 0x20;
        /// <summary>
        /// 22 is one count register plus 7 entries of 3 registers, matching the cap of 7 in
        /// DecodeRooting.
        /// </summary>
        private const int RootingRegs = 22;
        private const int EquipmentBlock = 0x20;
        /// <summary>
        /// 29 is one count register plus 7 entries of 4 registers as DecodeEquipment reads them;
        /// EquipmentBlock is the stride between terminals.
        /// </summary>
        private const int EquipmentRegs = 29;
        /// <summary>
        /// Stride between terminals in the monitoring, warning and latest areas, and also the
        /// number of registers read for each of them.
        /// </summary>
        private const int TerminalBlock = 0x40;
        /// <summary>
        /// Matches the 32 registers SendWriteCH writes and the indices 0 to 31 that DecodeCH reads.
        /// </summary>
        private const int ChRegs = 32;
        //マニュアル通信経路
        private const int ManualTerminal = 61;

        //トリガコマンドコード
        private const int CodeSettingRead = 1;
        private const int CodeSettingWrite = 2;
        private const int CodeMonitoringRead = 3;
        private const int CodeMonitoringWrite = 4;
        private const int CodeLatest = 5;
        private const int CodeLogData = 6;
        private const int CodeBeginLogData = 7;
        private const int CodeManual = 8;

        //未登録の端末ID
        private const int NoTransmitterID = 0x8003;

        #endregion

        #region 要求の種類
        /// <summary>
        /// Stored in m_request by every builder; ReadComReceive returns false for Write and None,
        /// which reach its default case.
        /// </summary>
        private enum Request
        {
            None,
            Write,
            ReceiverID,
            Monitor,
            Point,
            Clock,
            UserName,
            Passward,
            Version,
            Address,
            KeyLock,
            TriggerNum,
            TerminalStatus,
            TerminalCount,
            NoTerminalCount,
            ReceiverWarning,
            Manual,
            TerminalFlag,
            NoTerminalFlag,
            TransmitterInfo1,
            TransmitterInfo2,
            TransmitterCH,
            Rooting,
            NoReg,
            EquipmentInfo,
            Monitoring,
            WarningInfo,
            Latest,
            LogInfo,
            LogUniqueID,
            LogChInfo,
            LogData,
        }
        #endregion

        #region フィールド
        private int m_version = 0;
        //最後に組み立てた要求
        private Request m_request = Request.None;
        /// <summary>
        /// m_param1 holds the start terminal, slot or channel and m_param2 the count or sample
        /// number, depending on the request; m_quantity is the register count the response must
        /// carry and the number of samples LogData decodes.
        /// </summary>
        private int m_param1 = 0;
        private int m_param2 = 0;
        private int m_quantity = 0;
        /// <summary>
        /// Shared by AddString and Text, so strings are encoded and decoded with the same code
        /// page.
        /// </summary>
        private static readonly Encoding m_sjis = Encoding.GetEncoding(932);
        #endregion

        #region プロパティ
        /// <summary>
        /// コマンドセット(1:旧受信器 2:新受信器)
        /// </summary>
        public int Version
        {
            get { return m_version; }
            set { m_version = value; }
        }
        #endregion

        #region CRC・フレーム
        /// <summary>
        /// CRC-16/MODBUS (多項式0xA001、初期値0xFFFF)
        /// </summary>
        public static ushort Crc16(byte[] data, int length)
        {
            // Processes the first length bytes LSB first: each byte is XORed into the low byte,
            // then comes eight shifts, XORing 0xA001 whenever the bit shifted out is 1.
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int b = 0; b < 8; b++)
                {
                    if ((crc & 1) != 0)
                    {
                        crc = (ushort)((crc >> 1) ^ 0xA001);
                    }
                    else
                    {
                        crc = (ushort)(crc >> 1);
                    }
                }
            }
            return crc;
        }

        //CRCを付けてフレームを完成させる(下位バイトが先)
        private static byte[] AddCrc(List<byte> body)
        {
            // The CRC covers only the body bytes already copied; it is appended low byte first,
            // unlike register values, which are big-endian.
            byte[] frame = new byte[body.Count + 2];
            body.CopyTo(frame);
            ushort crc = Crc16(frame, body.Count);
            frame[body.Count] = (byte)(crc & 0xFF);
            frame[body.Count + 1] = (byte)(crc >> 8);
            return frame;
        }

        //受信フレームのCRC確認
        private static bool CrcCheck(byte[] data, int count)
        {
            // Four bytes is the shortest frame with an address, a function code and a CRC; count
            // may be smaller than the buffer, so only the first count bytes are checked.
            if (data == null || count < 4 || data.Length < count)
            {
                return false;
            }
            ushort crc = Crc16(data, count - 2);
            return data[count - 2] == (byte)(crc & 0xFF) && data[count - 1] == (byte)(crc >> 8);
        }

        //読み込み要求(ファンクション03)
        private byte[] ReadFrame(byte slave, int addr, int quantity, Request request, int param1, int param2)
        {
            // These fields describe the outstanding read; the next builder call overwrites them.
            m_request = request;
            m_param1 = param1;
            m_param2 = param2;
            m_quantity = quantity;
            List<byte> body = new List<byte>();
            // Layout: slave, function, address high/low, quantity high/low, CRC low/high; e.g.
            // SendReadReceiverID(1) gives 01, AnalogueRead, 10 00 00 02 and two CRC bytes, 8 bytes
            // in all.
            body.Add(slave);
            body.Add((byte)FuncCode.AnalogueRead);
            body.Add((byte)(addr >> 8));
            body.Add((byte)addr);
            body.Add((byte)(quantity >> 8));
            body.Add((byte)quantity);
            return AddCrc(body);
        }

        //単一書き込み要求(ファンクション06)
        private byte[] WriteSingleFrame(byte slave, int addr, int value)
        {
            // Only the request kind changes; m_quantity and the parameters keep the values of the
            // last read.
            m_request = Request.Write;
            List<byte> body = new List<byte>();
            body.Add(slave);
            body.Add((byte)FuncCode.AnalogueWrite);
            body.Add((byte)(addr >> 8));
            body.Add((byte)addr);
            body.Add((byte)(value >> 8));
            body.Add((byte)value);
            return AddCrc(body);
        }

        //複数書き込み要求(ファンクション16、EEPROMはファンクション66)
        private byte[] WriteMultiFrame(byte slave, int addr, List<ushort> values, bool eeprom)
        {
            m_request = Request.Write;
            List<byte> body = new List<byte>();
            body.Add(slave);
            // The EEPROM variant differs only in the function byte; the register layout after it
            // is the same.
            body.Add((byte)(eeprom ? FuncCode.EEPROMAcsess_R : FuncCode.MultiAnalogueWrite));
            body.Add((byte)(addr >> 8));
            body.Add((byte)addr);
            body.Add((byte)(values.Count >> 8));
            body.Add((byte)values.Count);
            // The byte count is twice the register count, held in one byte; e.g. SendWriteCH sends
            // 32 registers, so quantity 00 20, byte count 64 and a frame of 7 + 64 + 2 = 73 bytes.
            body.Add((byte)(values.Count * 2));
            foreach (ushort v in values)
            {
                body.Add((byte)(v >> 8));
                body.Add((byte)v);
            }
            return AddCrc(body);
        }
        #endregion

        #region 値の変換
        //IDは上位ワード、下位ワードの順
        private static void AddID(List<ushort> values, int id)
        {
            // e.g. 0x00123456 becomes 0x0012 then 0x3456; the masks keep each half to 16 bits for
            // negative IDs too.
            values.Add((ushort)((id >> 16) & 0xFFFF));
            values.Add((ushort)(id & 0xFFFF));
        }

        //日時は3レジスタ [年-2000,月] [日,時] [分,秒]
        private static void AddDate(List<ushort> values, DateTime dt)
        {
            // The year byte holds the offset from 2000, and years outside 2000..2255 are written
            // as offset 0 while month, day and time keep their values; each register packs two
            // fields, the first in the high byte.
            int year = dt.Year - 2000;
            if (year < 0 || year > 255)
            {
                year = 0;
            }
            values.Add((ushort)((year << 8) | dt.Month));
            values.Add((ushort)((dt.Day << 8) | dt.Hour));
            values.Add((ushort)((dt.Minute << 8) | dt.Second));
        }

        //文字列はShift_JIS、NULで埋める
        private static void AddString(List<ushort> values, string text, int regs)
        {
            // The buffer is zero-filled, so short or null text ends in NUL bytes, and longer text
            // is cut at regs × 2 bytes.
            byte[] b = new byte[regs * 2];
            if (text != null)
            {
                byte[] s = m_sjis.GetBytes(text);
                Array.Copy(s, b, Math.Min(s.Length, b.Length));
            }
            for (int i = 0; i < regs; i++)
            {
                // The first byte of each pair goes into the high byte, matching the order Text
                // reads back.
                values.Add((ushort)((b[i * 2] << 8) | b[i * 2 + 1]));
            }
        }

        //計測値・警報値(1レジスタ) 32771は0x8003(未設定)
        private static ushort EncodeValue(float value, int dec)
        {
            // Special code values are sent as that code without scaling, so Value can return them
            // unchanged on the way back.
            int code = CodeValue(value);
            if (code >= 0)
            {
                return (ushort)code;
            }
            // The value is scaled by 10^dec, rounded away from zero, clamped to the signed 16-bit
            // range and stored as two's complement; e.g. -20.0 with dec 1 gives -200 = 0xFF38,
            // 12.5 with dec 0 gives 13, and 4000 with dec 1 is clamped to 32767.
            double raw = Math.Round(value * Math.Pow(10, dec), MidpointRounding.AwayFromZero);
            if (raw > short.MaxValue) raw = short.MaxValue;
            if (raw < short.MinValue) raw = short.MinValue;
            return (ushort)(short)raw;
        }

        //積算値・係数(2レジスタ)
        private static void AddValue32(List<ushort> values, float value, int dec)
        {
            int raw;
            // Only 32771 is treated as a code here; it is written as 0x0000, 0x8003, which Value32
            // maps back to 32771.
            if (value == 32771f)
            {
                raw = NoTransmitterID;
            }
            else
            {
                // e.g. 123.45 with dec 2 gives 12345 = 0x0000, 0x3039, and -1 with dec 0 gives
                // 0xFFFF, 0xFFFF.
                raw = (int)Math.Round(value * Math.Pow(10, dec), MidpointRounding.AwayFromZero);
            }
            // High word first, in the same order as AddID.
            values.Add((ushort)((raw >> 16) & 0xFFFF));
            values.Add((ushort)(raw & 0xFFFF));
        }

        //特殊コード(0x7FFB～0x7FFF,0x8001,0x8003)の値なら、そのコード
        private static int CodeValue(float value)
        {
            // The comparison is exact, so only values that equal one of the codes exactly are
            // passed through.
            if (value == 32763f || value == 32764f || value == 32765f || value == 32766f || value == 32767f
                || value == 32769f || value == 32771f)
            {
                return (int)value;
            }
            return -1;
        }

        private static ushort Reg(byte[] data, int index)
        {
            //データ部はバイト数の次(3バイト目)から
            int p = 3 + index * 2;
            // Byte 0 is the address, byte 1 the function and byte 2 the byte count, so register
            // index i starts at byte 3 + 2i, big-endian.
            return (ushort)((data[p] << 8) | data[p + 1]);
        }

        private static int ID(byte[] data, int index)
        {
            // Combines two registers, high first, into a signed int; e.g. 0x0012 and 0x3456 give
            // 0x00123456.
            return (Reg(data, index) << 16) | Reg(data, index + 1);
        }

        private static DateTime Date(byte[] data, int index)
        {
            int r0 = Reg(data, index);
            int r1 = Reg(data, index + 1);
            int r2 = Reg(data, index + 2);
            try
            {
                // The year always falls in 2000..2255 and is valid, but an impossible month, day,
                // hour, minute or second throws and yields DateTime.MinValue; e.g. three zero
                // registers, as TriggerFrame writes when no date is sent, give month 0 and
                // therefore MinValue.
                return new DateTime(2000 + (r0 >> 8), r0 & 0xFF, r1 >> 8, r1 & 0xFF, r2 >> 8, r2 & 0xFF);
            }
            catch (ArgumentOutOfRangeException)
            {
                //日時無し
                return DateTime.MinValue;
            }
        }

        private static string Text(byte[] data, int index, int regs)
        {
            byte[] b = new byte[regs * 2];
            Array.Copy(data, 3 + index * 2, b, 0, b.Length);
            // The string ends at the first NUL byte, or at regs × 2 bytes if there is none.
            int len = Array.IndexOf(b, (byte)0);
            if (len < 0)
            {
                len = b.Length;
            }
            return m_sjis.GetString(b, 0, len);
        }

        private static float Value(ushort raw, int dec)
        {
            // Special codes come back as their numeric value, e.g. 0x8003 as 32771, so EncodeValue
            // recognizes them when writing.
            if ((raw >= 0x7FFB && raw <= 0x7FFF) || raw == 0x8001 || raw == 0x8003)
            {
                return raw;
            }
            // Other values are read as signed 16-bit and divided by 10^dec; e.g. 0xFF38 with dec 1
            // gives -20.
            return (float)(((short)raw) / Math.Pow(10, dec));
        }

        private static float Value32(byte[] data, int index, int dec)
        {
            // Reads two registers as a signed 32-bit value; e.g. 0x0000, 0x3039 with dec 2 gives
            // 123.45.
            int raw = ID(data, index);
            if (raw == NoTransmitterID)
            {
                return 32771f;
            }
            return (float)(raw / Math.Pow(10, dec));
        }

        //サンプリング周期(秒)を表示文字列へ
        private static void SetSampling(SamplingData sampling, int sec)
        {
            sampling.TotalSec = sec;
            // Whole hours win over whole minutes: 7200 gives "2hour", 300 gives "5min", 90 gives
            // "90sec", and 0 falls through to "0sec".
            if (sec > 0 && sec % 3600 == 0)
            {
                sampling.Text = (sec / 3600).ToString() + "hour";
            }
            else if (sec > 0 && sec % 60 == 0)
            {
                sampling.Text = (sec / 60).ToString() + "min";
            }
            else
            {
                sampling.Text = sec.ToString() + "sec";
            }
        }

        private static string SyurokuText(int value)
        {
            // Any value other than 1 reads as one-time recording; SendWriteTransmitterInfo writes
            // 1 only for the endless-recording text.
            return value == 1 ? "エンドレス収録" : "ワンタイム収録";
        }

        //警報種別ビット→文字列
        private static readonly string[] m_warningTypes = { "上限", "下限", "上上限", "下下限", "上昇変化率", "下降変化率", "積算" };
        //機器異常ビット→文字列
        private static readonly string[] m_abnormalTypes = { "電池電圧低下", "センサ異常", "無線通信異常", "メモリ異常" };

        private static string BitsText(int bits, string[] names)
        {
            // Names are added in bit order, comma-separated, and bits beyond the name array are
            // ignored; e.g. bits 0 and 2 give the first and third names, and 0 gives an empty
            // string.
            string text = string.Empty;
            for (int i = 0; i < names.Length; i++)
            {
                if ((bits & (1 << i)) != 0)
                {
                    if (text != string.Empty)
                    {
                        text += ",";
                    }
                    text += names[i];
                }
            }
            return text;
        }
        #endregion

        #region 要求 受信器
        public byte[] SendReadReceiverID(byte slave)
        {
            // Each simple read asks for exactly the registers its ReadComReceive case decodes,
            // e.g. 2 here for the 32-bit ID, 3 for the clock and 8 (16 bytes) for the user name.
            return ReadFrame(slave, AddrReceiverID, 2, Request.ReceiverID, 0, 0);
        }

        public byte[] SendReadMonitor(byte slave)
        {
            return ReadFrame(slave, AddrMonitor, 1, Request.Monitor, 0, 0);
        }

        public byte[] SendReadWarningPoint(byte slave)
        {
            return ReadFrame(slave, AddrPoint, 3, Request.Point, 0, 0);
        }

        public byte[] SendReadDateTime(byte slave)
        {
            return ReadFrame(slave, AddrClock, 3, Request.Clock, 0, 0);
        }

        public byte[] SendReadLoginUser(byte slave)
        {
            return ReadFrame(slave, AddrUserName, 8, Request.UserName, 0, 0);
        }

        public byte[] SendReadPassward(byte slave)
        {
            return ReadFrame(slave, AddrPassward, 8, Request.Passward, 0, 0);
        }

        public byte[] SendReadVersion(byte slave)
        {
            return ReadFrame(slave, AddrVersion, 1, Request.Version, 0, 0);
        }

        public byte[] SendReadAddress(byte slave)
        {
            return ReadFrame(slave, AddrSlave, 1, Request.Address, 0, 0);
        }

        /// <summary>
        /// ループバックテスト(サブファンクション0000、データ1000)
        /// </summary>
        public byte[] SendLoopBackTest(byte slave)
        {
            // Frame: slave, LoopBack, sub-function 00 00, data 1000 as 03 E8, then the CRC; the
            // request kind is Write, so ReadComReceive rejects the echo, which LoopBackRecive
            // checks instead.
            m_request = Request.Write;
            List<byte> body = new List<byte>();
            body.Add(slave);
            body.Add((byte)FuncCode.LoopBack);
            body.Add(0);
            body.Add(0);
            body.Add((byte)(1000 >> 8));
            body.Add((byte)(1000 & 0xFF));
            return AddCrc(body);
        }

        /// <summary>
        /// 工程モード開始/終了
        /// </summary>
        public byte[] SendReadProcess(byte slave, bool start)
        {
            return WriteSingleFrame(slave, start ? AddrProcessStart : AddrProcessEnd, 1);
        }

        public byte[] SendReadKeyLockkPolarity(byte slave)
        {
            return ReadFrame(slave, AddrKeyLock, 2, Request.KeyLock, 0, 0);
        }

        public byte[] SendReadTriggerNum(byte slave)
        {
            return ReadFrame(slave, AddrTriggerNum, 1, Request.TriggerNum, 0, 0);
        }

        public byte[] SendWriteMonitor(byte slave, int monitor)
        {
            return WriteSingleFrame(slave, AddrMonitor, monitor);
        }

        public byte[] SendWriteWarningPoint(byte slave, int pointAction, int point1, int point2)
        {
            List<ushort> values = new List<ushort>();
            values.Add((ushort)pointAction);
            values.Add((ushort)point1);
            // The same three registers, in the order the Point read decodes them.
            values.Add((ushort)point2);
            return WriteMultiFrame(slave, AddrPoint, values, false);
        }

        public byte[] SendWriteUserName(byte slave, string name)
        {
            List<ushort> values = new List<ushort>();
            AddString(values, name, 8);
            return WriteMultiFrame(slave, AddrUserName, values, false);
        }

        public byte[] SendWritePassward(byte slave, string passward)
        {
            List<ushort> values = new List<ushort>();
            AddString(values, passward, 8);
            return WriteMultiFrame(slave, AddrPassward, values, false);
        }

        public byte[] SendWriteDateTime(byte slave, DateTime dt)
        {
            List<ushort> values = new List<ushort>();
            AddDate(values, dt);
            return WriteMultiFrame(slave, AddrClock, values, false);
        }

        public byte[] SendWriteAddress(byte slave)
        {
            // The slave number is both the target of the frame and the value written to its
            // address register.
            return WriteSingleFrame(slave, AddrSlave, slave);
        }

        public byte[] SendWriteWarningRelease(byte slave)
        {
            return WriteSingleFrame(slave, AddrWarningRelease, 1);
        }

        public byte[] SendWriteKeyLockPolarity(byte slave, bool keylock, bool polarity)
        {
            List<ushort> values = new List<ushort>();
            values.Add((ushort)(keylock ? 1 : 0));
            // Two registers, 1 for true and 0 for false, in the order the KeyLock read decodes
            // them.
            values.Add((ushort)(polarity ? 1 : 0));
            return WriteMultiFrame(slave, AddrKeyLock, values, false);
        }

        public byte[] SendWriteTriggerNum(byte slave, byte num)
        {
            return WriteSingleFrame(slave, AddrTriggerNum, num);
        }

        /// <summary>
        /// 機器異常警報出力(true:出力 false:解除)
        /// </summary>
        public byte[] SendWriteWarningOutput(byte slave, bool output)
        {
            return WriteSingleFrame(slave, AddrWarningOutput, output ? 1 : 0);
        }

        public byte[] SendWarningTest(byte slave, int terminal, int warning)
        {
            List<ushort> values = new List<ushort>();
            // Two registers: the terminal number, then the warning value.
            values.Add((ushort)terminal);
            values.Add((ushort)warning);
            return WriteMultiFrame(slave, AddrWarningTest, values, false);
        }

        public byte[] SendWriteTimeOut(byte slave)
        {
            return WriteSingleFrame(slave, AddrTimeOut, 1);
        }

        public byte[] SendWriteReset(byte slave)
        {
            return WriteSingleFrame(slave, AddrReset, 1);
        }
        #endregion

        #region 要求 フラグ
        public byte[] SendReadTerminalStatus(byte slave)
        {
            // Offsets within the flag area: +0x00 status (2 registers), +0x10 and +0x20 counts,
            // +0x30 receiver warning, +0x50 manual status.
            return ReadFrame(slave, AddrFlag + 0x00, 2, Request.TerminalStatus, 0, 0);
        }

        public byte[] SendReadTermnalCount(byte slave)
        {
            return ReadFrame(slave, AddrFlag + 0x10, 1, Request.TerminalCount, 0, 0);
        }

        public byte[] SendReadNoTermnalCount(byte slave)
        {
            return ReadFrame(slave, AddrFlag + 0x20, 1, Request.NoTerminalCount, 0, 0);
        }

        public byte[] SendReadReceiverWarning(byte slave)
        {
            return ReadFrame(slave, AddrFlag + 0x30, 1, Request.ReceiverWarning, 0, 0);
        }

        public byte[] SendReadManualStatus(byte slave)
        {
            return ReadFrame(slave, AddrFlag + 0x50, 1, Request.Manual, 0, 0);
        }

        /// <summary>
        /// 端末無線通信フラグ(端末番号terminalからlength台)
        /// </summary>
        public byte[] SendReadTerminalTotalStatus(byte slave, int terminal, int length)
        {
            // Terminal n maps to AddrFlagTerminal + n - 1, e.g. terminal 1 with length 4 reads
            // 0x1960..0x1963; terminal and length are kept for DecodeTerminalFlag.
            return ReadFrame(slave, AddrFlagTerminal + terminal - 1, length, Request.TerminalFlag, terminal, length);
        }

        /// <summary>
        /// 経路未登録端末フラグ(スロットterminalからlength台)
        /// </summary>
        public byte[] SendReadEnableNoTermnal(byte slave, int terminal, int length)
        {
            return ReadFrame(slave, AddrFlagNoTerminal + terminal - 1, length, Request.NoTerminalFlag, terminal, length);
        }
        #endregion

        #region 要求 無線通信コマンドトリガ
        //トリガ一式 [IDhi, IDlo, バージョン, コード, 日時×3, データ数]
        private byte[] TriggerFrame(byte slave, int id, int version, int code, DateTime dt, bool isdate, int num)
        {
            // Eight registers from AddrTrigger: ID high/low, version, code, three date registers,
            // count; without a date the three date registers are zero.
            List<ushort> values = new List<ushort>();
            AddID(values, id);
            values.Add((ushort)version);
            values.Add((ushort)code);
            if (isdate)
            {
                AddDate(values, dt);
            }
            else
            {
                values.Add(0);
                values.Add(0);
                values.Add(0);
            }
            values.Add((ushort)num);
            return WriteMultiFrame(slave, AddrTrigger, values, false);
        }

        //IDのみEEPROMへ [IDhi, IDlo, バージョン]
        private byte[] TriggerIDEEPROMFrame(byte slave, int id, int version)
        {
            List<ushort> values = new List<ushort>();
            AddID(values, id);
            values.Add((ushort)version);
            // Uses the EEPROM function for three registers and sets only ID and version; the code
            // register is not touched.
            return WriteMultiFrame(slave, AddrTrigger, values, true);
        }

        //IDなしの実行 [コード, 日時×3, データ数]
        private byte[] TriggerCodeFrame(byte slave, int code, DateTime dt, bool isdate, int num)
        {
            List<ushort> values = new List<ushort>();
            values.Add((ushort)code);
            if (isdate)
            {
                AddDate(values, dt);
            }
            else
            {
                values.Add(0);
                values.Add(0);
                values.Add(0);
            }
            values.Add((ushort)num);
            // Starts at the code register, so the ID and version already in the trigger block are
            // reused.
            return WriteMultiFrame(slave, AddrTriggerCode, values, false);
        }

        public byte[] SendWriteManualTrigger(byte slave)
        {
            // A single write of the code alone, leaving the date and count registers as they were.
            return WriteSingleFrame(slave, AddrTriggerCode, CodeManual);
        }

        public byte[] SendWriteSettingReadTrigger(byte slave, int id, byte version)
        {
            return TriggerFrame(slave, id, version, CodeSettingRead, DateTime.MinValue, false, 0);
        }

        public byte[] SendWriteSettingWriteTrigger(byte slave, int id, byte version)
        {
            return TriggerFrame(slave, id, version, CodeSettingWrite, DateTime.MinValue, false, 0);
        }

        public byte[] SendWriteSettingWriteTrigger(byte slave)
        {
            return WriteSingleFrame(slave, AddrTriggerCode, CodeSettingWrite);
        }

        public byte[] SendWriteSettingReadTriggerIDEEPROM(byte slave, int id)
        {
            return TriggerIDEEPROMFrame(slave, id, 0);
        }

        public byte[] SendWriteSettingReadTriggerEEPROM(byte slave)
        {
            return WriteSingleFrame(slave, AddrTriggerCode, CodeSettingRead);
        }

        public byte[] SendWriteSettingWriteTriggerIDEEPROM(byte slave, int id, byte version)
        {
            return TriggerIDEEPROMFrame(slave, id, version);
        }

        public byte[] SendWriteLatestTrigger(byte slave, int id)
        {
            return TriggerFrame(slave, id, 0, CodeLatest, DateTime.MinValue, false, 0);
        }

        public byte[] SendWriteLogDataTrigger(byte slave, int id, DateTime startdt, int num)
        {
            return TriggerFrame(slave, id, 0, CodeLogData, startdt, true, num);
        }

        public byte[] SendWriteLogDataTrigger(byte slave, DateTime startdt, int num)
        {
            return TriggerCodeFrame(slave, CodeLogData, startdt, true, num);
        }

        public byte[] SendWriteLogDataTriggerIDEEPROM(byte slave, int id, int detailedVersion)
        {
            return TriggerIDEEPROMFrame(slave, id, detailedVersion);
        }

        public byte[] SendWriteBeginDateLogDataTrigger(byte slave, int id, int num)
        {
            return TriggerFrame(slave, id, 0, CodeBeginLogData, DateTime.MinValue, false, num);
        }

        public byte[] SendWriteBeginDateLogDataTrigger(byte slave, int num)
        {
            return TriggerCodeFrame(slave, CodeBeginLogData, DateTime.MinValue, false, num);
        }

        public byte[] SendWriteMonitoringReadTrigger(byte slave, int id)
        {
            return TriggerFrame(slave, id, 0, CodeMonitoringRead, DateTime.MinValue, false, 0);
        }

        public byte[] SendWriteMonitoringWriteTriggerIDEEPROM(byte slave, int id)
        {
            return TriggerIDEEPROMFrame(slave, id, 0);
        }

        public byte[] SendWriteMonitoringWriteTrigger(byte slave)
        {
            return WriteSingleFrame(slave, AddrTriggerCode, CodeMonitoringWrite);
        }

        /// <summary>
        /// トリガキャンセル(0x03:設定 0x10:収録データ 0x40:マニュアル)
        /// </summary>
        public byte[] SendWriteCancelTrigger(byte slave, byte cancel)
        {
            return WriteSingleFrame(slave, AddrTriggerCancel, cancel);
        }
        #endregion

        #region 要求 送信器設定
        public byte[] SendReadTransmitterInfo1(byte slave)
        {
            // Four registers, decoded as ID (2), version and channel count; the type is taken from
            // bits 16-23 of the ID.
            return ReadFrame(slave, AddrTransmitter, 4, Request.TransmitterInfo1, 0, 0);
        }

        public byte[] SendReadTransmitterInfo2(byte slave)
        {
            // Six registers at AddrTransmitter + 0x100, the same block SendWriteTransmitterInfo
            // writes.
            return ReadFrame(slave, AddrTransmitter + 0x100, 6, Request.TransmitterInfo2, 0, 0);
        }

        /// <summary>
        /// CH設定読み込み(ch:1または2)
        /// </summary>
        public byte[] SendReadCH(byte slave, int ch)
        {
            // Channel blocks follow the info block: ch 1 at 0x2200 and ch 2 at 0x2300; ch is kept
            // so that ReadComReceive fills GetChs()[ch - 1].
            return ReadFrame(slave, AddrTransmitter + (ch + 1) * 0x100, ChRegs, Request.TransmitterCH, ch, 0);
        }

        public byte[] SendWriteTransmitterInfo(byte slave, TransmitterData transmitter)
        {
            List<ushort> values = new List<ushort>();
            // Register order matches DecodeInfo2: recording mode, sampling seconds, flag bits, two
            // watch times and week.
            values.Add((ushort)(transmitter.Syuroku == "エンドレス収録" ? 1 : 0));
            values.Add((ushort)transmitter.Sampling.TotalSec);
            int flags = 0;
            if (transmitter.KeyLock) flags |= 1;
            if (transmitter.TerminalBlock) flags |= 2;
            if (transmitter.OutWarning) flags |= 4;
            if (transmitter.WatchAlways) flags |= 8;
            values.Add((ushort)flags);
            // Hour in the high byte and minute in the low byte; e.g. 10:30 is 0x0A1E, which
            // WatchTime reverses.
            values.Add((ushort)((transmitter.WarninWatchTime1.Hour << 8) | transmitter.WarninWatchTime1.Minute));
            values.Add((ushort)((transmitter.WarninWatchTime2.Hour << 8) | transmitter.WarninWatchTime2.Minute));
            values.Add((ushort)Convert.ToInt32(transmitter.WarninWatchWeek));
            return WriteMultiFrame(slave, AddrTransmitter + 0x100, values, false);
        }

        public byte[] SendWriteCH(byte slave, TransmitterData transmitter, int ch)
        {
            // ch is 1-based, so ch 1 uses the first element of GetChs().
            CHData c = transmitter.GetChs()[ch - 1];
            int dec = c.Decimal;
            List<ushort> values = new List<ushort>();
            AddString(values, c.Unit, 4);
            values.Add((ushort)dec);
            int bits = 0;
            // Bit order matches DecodeCH, from 0x01 for HiHi up to 0x100 for LowerLimitZero.
            if (c.HiHiChk) bits |= 0x01;
            if (c.HiChk) bits |= 0x02;
            if (c.LowChk) bits |= 0x04;
            if (c.LowLowChk) bits |= 0x08;
            if (c.UpDevChk) bits |= 0x10;
            if (c.DownDevChk) bits |= 0x20;
            if (c.AdditionHighChk) bits |= 0x40;
            if (c.AdditionLowChk) bits |= 0x80;
            if (c.LowerLimitZero) bits |= 0x100;
            values.Add((ushort)bits);
            values.Add(EncodeValue(c.HiHiValue, dec));
            values.Add(EncodeValue(c.HiValue, dec));
            values.Add(EncodeValue(c.LowValue, dec));
            values.Add(EncodeValue(c.LowLowValue, dec));
            values.Add(EncodeValue(c.UpDevValue, dec));
            values.Add(EncodeValue(c.DownDevValue, dec));
            AddValue32(values, c.AdditionHighValue, dec);
            AddValue32(values, c.AdditionLowValue, dec);
            values.Add(EncodeValue(c.AdditionRefValue, dec));
            values.Add((ushort)Convert.ToInt32(c.UpandDownNum));
            values.Add((ushort)Convert.ToInt32(c.WarningNum));
            values.Add(EncodeValue(c.Offset, dec));
            // The coefficients are scaled by their own decimal counts, not by dec, and those
            // counts follow as separate registers so DecodeCH can read them first.
            AddValue32(values, c.CoefficientA, Convert.ToInt32(c.CoefficientADecimal));
            AddValue32(values, c.CoefficientB, Convert.ToInt32(c.CoefficientBDecimal));
            values.Add((ushort)Convert.ToInt32(c.CoefficientADecimal));
            values.Add((ushort)Convert.ToInt32(c.CoefficientBDecimal));
            values.Add((ushort)c.Preheat);
            values.Add((ushort)c.PulseValue);
            AddString(values, c.PulseUnit, 4);
            return WriteMultiFrame(slave, AddrTransmitter + (ch + 1) * 0x100, values, false);
        }
        #endregion

        #region 要求 経路
        //経路 [n, n×(IDhi, IDlo, フラグ)] フラグ bit0:中継 bit8-15:ポーリング順
        private static List<ushort> RootingValues(ExTreeNode[] nodes, bool notype)
        {
            List<ushort> values = new List<ushort>();
            // A null array writes only a zero count; each node adds three registers after the
            // count.
            int n = nodes == null ? 0 : nodes.Length;
            values.Add((ushort)n);
            for (int i = 0; i < n; i++)
            {
                TransmitterData t = nodes[i].Transmitter;
                int id = t.ID;
                if (notype)
                {
                    //機器種別 0x00
                    id &= ~0x00FF0000;
                }
                AddID(values, id);
                // Bit 0 is set for a node that is not a terminal, and the polling order fills the
                // high byte; DecodeRooting reverses both.
                int flags = t.Terminal ? 0 : 1;
                flags |= (Convert.ToInt32(t.PolingOrder) & 0xFF) << 8;
                values.Add((ushort)flags);
            }
            return values;
        }

        private static int RootingAddr(int terminal)
        {
            // Terminal n starts at 0x3000 + (n - 1) × 0x20, e.g. terminal 3 at 0x3040 and
            // ManualTerminal 61 at 0x3780.
            return AddrRooting + (terminal - 1) * RootingBlock;
        }

        public byte[] SendWriteRooting(byte slave, int terminal, ExTreeNode[] nodes)
        {
            return WriteMultiFrame(slave, RootingAddr(terminal), RootingValues(nodes, false), false);
        }

        public byte[] SendWriteRootingNoType(byte slave, int terminal, ExTreeNode[] nodes)
        {
            return WriteMultiFrame(slave, RootingAddr(terminal), RootingValues(nodes, true), false);
        }

        public byte[] SendWriteRootingEEPROM(byte slave, int terminal, ExTreeNode[] nodes)
        {
            return WriteMultiFrame(slave, RootingAddr(terminal), RootingValues(nodes, false), true);
        }

        /// <summary>
        /// 経路読み込み(引数の順に注意:端末番号、機器アドレス)
        /// </summary>
        public byte[] SendReadRooting(int terminal, byte slave)
        {
            return ReadFrame(slave, RootingAddr(terminal), RootingRegs, Request.Rooting, terminal, 0);
        }

        public byte[] SendWriteManual(byte slave, ExTreeNode[] nodes)
        {
            return WriteMultiFrame(slave, RootingAddr(ManualTerminal), RootingValues(nodes, false), false);
        }

        public byte[] SendWriteManualEEPROM(byte slave, ExTreeNode[] nodes)
        {
            return WriteMultiFrame(slave, RootingAddr(ManualTerminal), RootingValues(nodes, false), true);
        }

        public byte[] SendWriteTerminalNumEEPROM(byte slave, int count)
        {
            List<ushort> values = new List<ushort>();
            values.Add((ushort)count);
            return WriteMultiFrame(slave, AddrTerminalNum, values, true);
        }

        public byte[] SendWriteToralTerminalNumEEPROM(byte slave, int count)
        {
            List<ushort> values = new List<ushort>();
            values.Add((ushort)count);
            return WriteMultiFrame(slave, AddrTotalTerminalNum, values, true);
        }

        public byte[] SendWriteEquipmentInfoEEPROM(byte slave, int index, int count)
        {
            List<ushort> values = new List<ushort>();
            values.Add((ushort)index);
            values.Add((ushort)count);
            // Two registers, index then count, written with the EEPROM function to
            // AddrEquipmentClear.
            return WriteMultiFrame(slave, AddrEquipmentClear, values, true);
        }

        public byte[] SendWriteNoRegRooting(byte slave, int slot, TransmitterData transmitter)
        {
            List<ushort> values = new List<ushort>();
            AddID(values, transmitter.ID);
            // Each slot holds a two-register ID; slot 1 is at 0x1E00 and slot 3 at 0x1E04.
            return WriteMultiFrame(slave, AddrNoReg + (slot - 1) * 2, values, false);
        }

        public byte[] SendWriteNoRegRootingEEPROM(byte slave, int slot, TransmitterData transmitter)
        {
            List<ushort> values = new List<ushort>();
            AddID(values, transmitter.ID);
            return WriteMultiFrame(slave, AddrNoReg + (slot - 1) * 2, values, true);
        }

        public byte[] SendWriteNoRegNumEEPROM(byte slave, int count)
        {
            List<ushort> values = new List<ushort>();
            values.Add((ushort)count);
            return WriteMultiFrame(slave, AddrNoRegNum, values, true);
        }

        public byte[] SendReadNoReg(byte slave, int slot)
        {
            // Reads one slot's two-register ID; ReadComReceive stores it, with its type, in
            // transmitter.
            return ReadFrame(slave, AddrNoReg + (slot - 1) * 2, 2, Request.NoReg, slot, 0);
        }

        /// <summary>
        /// 送信器の手動登録
        /// </summary>
        public byte[] SendWriteTerminal(byte slave, TransmitterData transmitter)
        {
            List<ushort> values = new List<ushort>();
            AddID(values, transmitter.ID);
            return WriteMultiFrame(slave, AddrTerminal, values, false);
        }
        #endregion

        #region 要求 機器情報・モニタリング・警報・直近
        /// <summary>
        /// 機器情報(端末terminalからlength台、最大3台)
        /// </summary>
        public byte[] SendReadEquipmentAllInfo(byte slave, int terminal, int length)
        {
            // Reads from the first block through the end of the last one; e.g. length 3 gives 2 ×
            // 32 + 29 = 93 registers, and ReadComReceive decodes one block per terminal from
            // m_param2.
            int quantity = (length - 1) * EquipmentBlock + EquipmentRegs;
            return ReadFrame(slave, AddrEquipment + (terminal - 1) * EquipmentBlock, quantity, Request.EquipmentInfo, terminal, length);
        }

        public byte[] SendReadEquipmentInfo(byte slave, int terminal)
        {
            // Single-terminal form of SendReadEquipmentAllInfo: one block of 29 registers and one
            // decoded entry.
            return ReadFrame(slave, AddrEquipment + (terminal - 1) * EquipmentBlock, EquipmentRegs, Request.EquipmentInfo, terminal, 1);
        }

        public byte[] SendReadManualEquipmentInfo(byte slave)
        {
            // The manual route uses the equipment block of terminal 61, at 0x4000 + 60 × 0x20 =
            // 0x4780.
            return ReadFrame(slave, AddrEquipment + (ManualTerminal - 1) * EquipmentBlock, EquipmentRegs, Request.EquipmentInfo, ManualTerminal, 1);
        }

        /// <summary>
        /// モニタリング情報(引数の順に注意:端末番号、機器アドレス)
        /// </summary>
        public byte[] SendReadMonitoringInfo(int terminal, byte slave)
        {
            // Terminal n's monitoring block starts at 0x5000 + (n - 1) × 0x40, and all 64
            // registers are read.
            return ReadFrame(slave, AddrMonitoring + (terminal - 1) * TerminalBlock, TerminalBlock, Request.Monitoring, terminal, 0);
        }

        public byte[] SendReadWarningInfo1(byte slave, int terminal)
        {
            return ReadFrame(slave, AddrWarningInfo + (terminal - 1) * TerminalBlock, TerminalBlock, Request.WarningInfo, terminal, 0);
        }

        /// <summary>
        /// 直近データ(引数の順に注意:端末番号、機器アドレス)
        /// </summary>
        public byte[] SendReadLatestData(int terminal, byte slave)
        {
            return ReadFrame(slave, AddrLatest + (terminal - 1) * TerminalBlock, TerminalBlock, Request.Latest, terminal, 0);
        }
        #endregion

        #region 要求 収録データ
        public byte[] SendReadLogDataInfo(byte slave)
        {
            return ReadFrame(slave, AddrLogInfo, 10, Request.LogInfo, 0, 0);
        }

        public byte[] SendReadLogBufferUniqueID(byte slave)
        {
            return ReadFrame(slave, AddrLogUniqueID, 1, Request.LogUniqueID, 0, 0);
        }

        /// <summary>
        /// 収録バッファ削除(書き込み)
        /// </summary>
        public byte[] SendReadLogBufferDelete(byte slave)
        {
            return WriteSingleFrame(slave, AddrLogDelete, 1);
        }

        /// <summary>
        /// 収録バッファ切り替え(書き込み)
        /// </summary>
        public byte[] SendReadLogBufferChange(byte slave)
        {
            return WriteSingleFrame(slave, AddrLogChange, 1);
        }

        public byte[] SendReadLogDataChInfo(byte slave, int ch)
        {
            // Five registers: four of unit text and one decimal count; ch 2 starts at 0x1D50.
            return ReadFrame(slave, AddrLogChInfo + (ch - 1) * 0x10, 5, Request.LogChInfo, ch, 0);
        }

        /// <summary>
        /// 収録データ(CH ch、no番目からlength個)
        /// </summary>
        public byte[] SendReadLogData(byte slave, int ch, int no, int length)
        {
            // e.g. ch 2, no 100, length 50 reads 50 registers from 0x9064; ch and no are recorded,
            // but only the count drives decoding.
            return ReadFrame(slave, AddrLogData + (ch - 1) * 0x1000 + no, length, Request.LogData, ch, no);
        }
        #endregion

        #region 応答解析
        /// <summary>
        /// 読み込み応答の解析 最後に組み立てた要求に従って各データへ書き込む
        /// </summary>
        /// <returns>CRCなどフレームが正しいとき true</returns>
        public bool ReadComReceive(byte[] data, int count, ref ReceiverData receiver, ref TransmitterData transmitter, ref CHData ch,
            ref BufferData.LogData log, ref BufferData.NearData near, ref BufferData.WarningData warning, ref BufferData.MonitorData monitor,
            ref List<ExTreeNode[]> lstroot, ref ExTreeNode[] terminals, ref TotalFlag flag, ref List<TransmitterInfo[]> infos)
        {
            try
            {
                // Any exception during parsing, such as a short buffer or a null target, makes the
                // method return false; fields already assigned before the exception keep their new
                // values.
                if (!CrcCheck(data, count))
                {
                    return false;
                }
                // A read response is address, function, byte count, 2 × quantity data bytes and
                // CRC, so 5 + 2 × quantity bytes; e.g. the 2-register ID read must be 9 bytes with
                // byte count 4.
                if (data[1] != FuncCode.AnalogueRead || data[2] != m_quantity * 2 || count != 5 + m_quantity * 2)
                {
                    return false;
                }
                switch (m_request)
                {
                    case Request.ReceiverID:
                        receiver.ID = ID(data, 0);
                        break;
                    case Request.Monitor:
                        receiver.Monitor = Reg(data, 0);
                        break;
                    case Request.Point:
                        receiver.PointAction = Reg(data, 0);
                        receiver.Point1 = Reg(data, 1);
                        receiver.Point2 = Reg(data, 2);
                        break;
                    case Request.Clock:
                        receiver.Clock = Date(data, 0);
                        break;
                    case Request.UserName:
                        receiver.UserName = Text(data, 0, 8);
                        break;
                    case Request.Passward:
                        receiver.Password = Text(data, 0, 8);
                        break;
                    case Request.Version:
                        receiver.Version = Reg(data, 0);
                        break;
                    case Request.Address:
                        // The address read carries no data to store, so it only confirms the
                        // frame.
                        break;
                    case Request.KeyLock:
                        receiver.KeyLock = Reg(data, 0) != 0;
                        receiver.Polarity = Reg(data, 1) != 0;
                        break;
                    case Request.TriggerNum:
                        receiver.TriggerNum = Reg(data, 0);
                        break;
                    case Request.TerminalStatus:
                        flag.TerminalStatus = Reg(data, 0);
                        flag.TerminalStatusNo = Reg(data, 1);
                        break;
                    case Request.TerminalCount:
                        flag.TerminalCount = Reg(data, 0);
                        break;
                    case Request.NoTerminalCount:
                        flag.NoTerminalCount = Reg(data, 0);
                        break;
                    case Request.ReceiverWarning:
                        {
                            int bits = Reg(data, 0);
                            // The previous warning state is saved first, so a caller can compare
                            // the two to detect a change.
                            flag.IsWarningBefore = flag.IsWarning;
                            flag.IsWarning = (bits & 0x01) != 0;
                            flag.IsWarningUpdate = (bits & 0x02) != 0;
                            flag.IsReceiverWarning = (bits & 0x04) != 0;
                            flag.IsUnusualEquipment = (bits & 0x08) != 0;
                        }
                        break;
                    case Request.Manual:
                        {
                            int bits = Reg(data, 0);
                            flag.IsManualCollect = (bits & 0x01) != 0;
                            flag.IsManualTimeout = (bits & 0x02) != 0;
                        }
                        break;
                    case Request.TerminalFlag:
                    case Request.NoTerminalFlag:
                        DecodeTerminalFlag(data, terminals, flag);
                        break;
                    case Request.TransmitterInfo1:
                        transmitter.ID = ID(data, 0);
                        // The type byte is bits 16-23 of the ID just read.
                        transmitter.Type = (byte)((transmitter.ID >> 16) & 0xFF);
                        transmitter.Version = (byte)Reg(data, 2);
                        transmitter.ChNum = Reg(data, 3);
                        break;
                    case Request.TransmitterInfo2:
                        DecodeInfo2(data, transmitter);
                        break;
                    case Request.TransmitterCH:
                        // m_param1 is the 1-based channel that was given to SendReadCH.
                        DecodeCH(data, transmitter.GetChs()[m_param1 - 1]);
                        break;
                    case Request.Rooting:
                        // Each rooting response is appended, so reading several terminals builds
                        // up lstroot in request order.
                        lstroot.Add(DecodeRooting(data, m_param1));
                        break;
                    case Request.NoReg:
                        transmitter.ID = ID(data, 0);
                        transmitter.Type = (byte)((transmitter.ID >> 16) & 0xFF);
                        break;
                    case Request.EquipmentInfo:
                        // m_param2 is the number of terminals requested; block i starts at
                        // register i × EquipmentBlock.
                        for (int i = 0; i < m_param2; i++)
                        {
                            infos.Add(DecodeEquipment(data, i * EquipmentBlock));
                        }
                        break;
                    case Request.Monitoring:
                        DecodeMonitoring(data, monitor, transmitter);
                        break;
                    case Request.Latest:
                        DecodeLatest(data, transmitter);
                        break;
                    case Request.WarningInfo:
                        DecodeWarning(data, warning);
                        break;
                    case Request.LogInfo:
                        log.ID = ID(data, 0);
                        log.BufferNum = Reg(data, 2);
                        // Layout: ID (0-1), buffer number, data count, channel count, start date
                        // (5-7), sampling seconds, loss start number.
                        log.DataNum = (ushort)Reg(data, 3);
                        log.ChNum = Reg(data, 4);
                        log.StartDate = Date(data, 5);
                        SetSampling(log.Sampling, Reg(data, 8));
                        log.LossStartNum = (ushort)Reg(data, 9);
                        break;
                    case Request.LogUniqueID:
                        log.BufferUniqueID = Reg(data, 0);
                        break;
                    case Request.LogChInfo:
                        ch.Unit = Text(data, 0, 4);
                        ch.Decimal = (short)Reg(data, 4);
                        break;
                    case Request.LogData:
                        // Samples are appended to ch.Data using ch.Decimal as it stands, so the
                        // channel's decimal count must already be set, for example by parsing a
                        // LogChInfo response into the same CHData first.
                        for (int i = 0; i < m_quantity; i++)
                        {
                            ch.Data.Add(Value(Reg(data, i), ch.Decimal));
                        }
                        break;
                    default:
                        return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        //端末無線通信フラグ
        private void DecodeTerminalFlag(byte[] data, ExTreeNode[] terminals, TotalFlag flag)
        {
            bool setcollect = false;
            for (int i = 0; i < m_param2; i++)
            {
                // terminals is indexed by terminal number minus one; a missing entry is skipped
                // while the register index still advances with i.
                int index = m_param1 - 1 + i;
                if (terminals == null || index >= terminals.Length || terminals[index] == null)
                {
                    continue;
                }
                int bits = Reg(data, i);
                TotalFlag f = terminals[index].Transmitter.TotalFlag;
                f.IsSetCollect = (bits & 0x001) != 0;
                f.IsSetTimeout = (bits & 0x002) != 0;
                f.IsLogCollect = (bits & 0x004) != 0;
                f.IsLogTimeout = (bits & 0x008) != 0;
                //新しいモニタリングデータ(読み取り側で解除する)
                if ((bits & 0x010) != 0)
                {
                    // This bit and 0x080 only set their flags here; clearing them is left to the
                    // code that reads them.
                    f.IsMonitorrStart = true;
                }
                f.IsMonitor = (bits & 0x020) != 0;
                f.IsMonitorTimeout = (bits & 0x040) != 0;
                if ((bits & 0x080) != 0)
                {
                    f.IsWarningUpdate = true;
                }
                f.IsUnusualEquipment = (bits & 0x100) != 0;
                setcollect |= f.IsSetCollect;
            }
            //受信器全体の設定値通信中
            if (flag != null && m_request == Request.TerminalFlag)
            {
                flag.IsSetCollect = setcollect;
            }
        }

        //送信器設定2
        private static void DecodeInfo2(byte[] data, TransmitterData transmitter)
        {
            transmitter.Syuroku = SyurokuText(Reg(data, 0));
            SetSampling(transmitter.Sampling, Reg(data, 1));
            int flags = Reg(data, 2);
            transmitter.KeyLock = (flags & 1) != 0;
            transmitter.TerminalBlock = (flags & 2) != 0;
            transmitter.OutWarning = (flags & 4) != 0;
            transmitter.WatchAlways = (flags & 8) != 0;
            transmitter.WarninWatchTime1 = WatchTime(Reg(data, 3));
            transmitter.WarninWatchTime2 = WatchTime(Reg(data, 4));
            transmitter.WarninWatchWeek = (short)Reg(data, 5);
        }

        private static DateTime WatchTime(int value)
        {
            // Hour and minute are reduced modulo 24 and 60 and placed on today's date, so only the
            // time of day is meaningful; e.g. 0x0A1E gives 10:30.
            int hour = (value >> 8) % 24;
            int minute = (value & 0xFF) % 60;
            return DateTime.Today.AddHours(hour).AddMinutes(minute);
        }

        //CH設定
        private static void DecodeCH(byte[] data, CHData c)
        {
            c.Unit = Text(data, 0, 4);
            int dec = Reg(data, 4);
            c.Decimal = (short)dec;
            int bits = Reg(data, 5);
            c.HiHiChk = (bits & 0x01) != 0;
            c.HiChk = (bits & 0x02) != 0;
            c.LowChk = (bits & 0x04) != 0;
            c.LowLowChk = (bits & 0x08) != 0;
            c.UpDevChk = (bits & 0x10) != 0;
            c.DownDevChk = (bits & 0x20) != 0;
            c.AdditionHighChk = (bits & 0x40) != 0;
            c.AdditionLowChk = (bits & 0x80) != 0;
            c.LowerLimitZero = (bits & 0x100) != 0;
            c.HiHiValue = Value(Reg(data, 6), dec);
            c.HiValue = Value(Reg(data, 7), dec);
            c.LowValue = Value(Reg(data, 8), dec);
            c.LowLowValue = Value(Reg(data, 9), dec);
            c.UpDevValue = Value(Reg(data, 10), dec);
            c.DownDevValue = Value(Reg(data, 11), dec);
            c.AdditionHighValue = Value32(data, 12, dec);
            c.AdditionLowValue = Value32(data, 14, dec);
            c.AdditionRefValue = Value(Reg(data, 16), dec);
            c.UpandDownNum = (short)Reg(data, 17);
            c.WarningNum = (short)Reg(data, 18);
            c.Offset = Value(Reg(data, 19), dec);
            // Decimal counts are read from registers 24 and 25 before the coefficients at 20-23
            // are scaled with them.
            c.CoefficientADecimal = (short)Reg(data, 24);
            c.CoefficientBDecimal = (short)Reg(data, 25);
            c.CoefficientA = Value32(data, 20, Reg(data, 24));
            c.CoefficientB = Value32(data, 22, Reg(data, 25));
            c.Preheat = Reg(data, 26);
            c.PulseValue = Reg(data, 27);
            c.PulseUnit = Text(data, 28, 4);
        }

        //経路 (親→子の順、最後が端末k)
        private static ExTreeNode[] DecodeRooting(byte[] data, int terminal)
        {
            int n = Reg(data, 0);
            // At most 7 nodes fit in the 22 registers read, so larger counts are cut to 7.
            if (n > 7)
            {
                n = 7;
            }
            ExTreeNode[] nodes = new ExTreeNode[n];
            int parent = 0;
            for (int i = 0; i < n; i++)
            {
                ExTreeNode node = new ExTreeNode();
                //ツリーの送信器ノード（ImageIndex 2:送信器）
                node.Text = SettingData.NODE_WIDTH;
                node.ImageIndex = 2;
                node.SelectedImageIndex = 2;
                TransmitterData t = node.Transmitter;
                t.ID = ID(data, 1 + i * 3);
                int flags = Reg(data, 3 + i * 3);
                // Bit 0 clear means a terminal, and the high byte is the polling order, as
                // RootingValues writes them.
                t.Terminal = (flags & 1) == 0;
                t.PolingOrder = (short)(flags >> 8);
                // Each node's parent is the ID of the node before it, 0 for the first, giving a
                // chain from parent to child.
                t.ParentsRouteNo = parent;
                t.Type = (byte)((t.ID >> 16) & 0xFF);
                if (i == n - 1)
                {
                    // Only the last node receives the requested terminal number.
                    t.TerminalNo = terminal;
                }
                parent = t.ID;
                nodes[i] = node;
            }
            return nodes;
        }

        //機器情報 [n, n×(電波, 電源, 異常, 警報種別)]
        private static TransmitterInfo[] DecodeEquipment(byte[] data, int offset)
        {
            // Same cap of 7 as for rooting; each entry is four registers, starting after the
            // count.
            int n = Reg(data, offset);
            if (n > 7)
            {
                n = 7;
            }
            TransmitterInfo[] infos = new TransmitterInfo[n];
            for (int i = 0; i < n; i++)
            {
                int p = offset + 1 + i * 4;
                TransmitterInfo info = new TransmitterInfo();
                int denpa = Reg(data, p);
                int power = Reg(data, p + 1);
                int types = Reg(data, p + 3);
                // Signal uses bits 8-11 and the displayed signal bits 0-3; in the power register,
                // bit 15 flags AC, bits 8-14 hold recording and bits 0-3 battery.
                info.Denpa = (short)((denpa >> 8) & 0x0F);
                info.DispDenpa = (short)(denpa & 0x0F);
                info.IsACConn = (power & 0x8000) != 0;
                info.Recording = (short)((power >> 8) & 0x7F);
                info.Battery = (short)(power & 0x0F);
                info.WarningAbnormal = BitsText(Reg(data, p + 2), m_abnormalTypes);
                info.WarningTypeCH1 = BitsText(types & 0xFF, m_warningTypes);
                // Warning types for CH1 come from the low byte, and those for CH2 from the high
                // byte, of the fourth register.
                info.WarningTypeCH2 = BitsText(types >> 8, m_warningTypes);
                infos[i] = info;
            }
            return infos;
        }

        //モニタリング情報 [IDhi, IDlo, バージョン, CH数, 日時×3, サンプリング] CH毎 +0x10+c×0x18
        private static void DecodeMonitoring(byte[] data, BufferData.MonitorData monitor, TransmitterData transmitter)
        {
            monitor.ID = ID(data, 0);
            monitor.Version = (byte)Reg(data, 2);
            monitor.ChNum = Reg(data, 3);
            monitor.StartDate = Date(data, 4);
            SetSampling(monitor.Sampling, Reg(data, 7));
            CHData[] chs = monitor.GetChs();
            // Channels start at registers 0x10 and 0x28 (0x10 + 0x18); at most two are decoded,
            // and a channel at or beyond ChNum is marked disabled.
            for (int c = 0; c < chs.Length && c < 2; c++)
            {
                DecodeMonitorCh(data, 0x10 + c * 0x18, chs[c], c < monitor.ChNum);
            }
        }

        //直近データ(モニタリング情報と同じ並び) 送信器の各CHへ
        private static void DecodeLatest(byte[] data, TransmitterData transmitter)
        {
            // Same layout as monitoring, but only the channel count is used, and the values go
            // into the transmitter's own channels.
            int chnum = Reg(data, 3);
            CHData[] chs = transmitter.GetChs();
            for (int c = 0; c < chs.Length && c < 2; c++)
            {
                DecodeMonitorCh(data, 0x10 + c * 0x18, chs[c], c < chnum);
            }
        }

        private static void DecodeMonitorCh(byte[] data, int p, CHData c, bool enabled)
        {
            c.Enabled = enabled;
            c.Unit = Text(data, p, 4);
            // Unit, decimal count, latest value and the 32-bit sum come first in each channel
            // block.
            int dec = Reg(data, p + 4);
            c.Decimal = (short)dec;
            c.NearValue = Value(Reg(data, p + 5), dec);
            c.AdditionValue = Value32(data, p + 6, dec);
            // Data is cleared for every channel, so a disabled channel ends with no samples; an
            // enabled one gets six values from p + 8 to p + 13.
            c.Data.Clear();
            if (enabled)
            {
                for (int i = 0; i < 6; i++)
                {
                    c.Data.Add(Value(Reg(data, p + 8 + i), dec));
                }
            }
        }

        //警報情報1 [IDhi, IDlo, バージョン, CH数, 日時×3, サンプリング, 収録方法, 機器異常] CH毎 +0x0A+c×0x1A
        //  単位(4),小数点,警報チェック,上上限～下偏差(6),積算上限(2),積算下限(2),警報種別,データ(6),直近値,積算(2)
        private static void DecodeWarning(byte[] data, BufferData.WarningData warning)
        {
            warning.ID = ID(data, 0);
            warning.Version = (byte)Reg(data, 2);
            warning.ChNum = Reg(data, 3);
            warning.StartDate = Date(data, 4);
            SetSampling(warning.Sampling, Reg(data, 7));
            warning.Syuroku = SyurokuText(Reg(data, 8));
            // The equipment fault bits are kept both raw and as text.
            int abnormal = Reg(data, 9);
            warning.WarningEqu = abnormal;
            warning.WarningAbnormal = BitsText(abnormal, m_abnormalTypes);
            CHData[] chs = warning.GetChs();
            for (int ch = 0; ch < chs.Length && ch < 2; ch++)
            {
                // Channel blocks start at registers 10 and 36; the last register read is 36 + 25 =
                // 61, inside the 64-register block.
                int p = 0x0A + ch * 0x1A;
                CHData c = chs[ch];
                c.Enabled = ch < warning.ChNum;
                c.Unit = Text(data, p, 4);
                int dec = Reg(data, p + 4);
                c.Decimal = (short)dec;
                int bits = Reg(data, p + 5);
                c.HiHiChk = (bits & 0x01) != 0;
                c.HiChk = (bits & 0x02) != 0;
                c.LowChk = (bits & 0x04) != 0;
                c.LowLowChk = (bits & 0x08) != 0;
                c.UpDevChk = (bits & 0x10) != 0;
                c.DownDevChk = (bits & 0x20) != 0;
                c.AdditionHighChk = (bits & 0x40) != 0;
                c.AdditionLowChk = (bits & 0x80) != 0;
                c.HiHiValue = Value(Reg(data, p + 6), dec);
                c.HiValue = Value(Reg(data, p + 7), dec);
                c.LowValue = Value(Reg(data, p + 8), dec);
                c.LowLowValue = Value(Reg(data, p + 9), dec);
                c.UpDevValue = Value(Reg(data, p + 10), dec);
                c.DownDevValue = Value(Reg(data, p + 11), dec);
                c.AdditionHighValue = Value32(data, p + 12, dec);
                c.AdditionLowValue = Value32(data, p + 14, dec);
                int types = Reg(data, p + 16);
                // This channel's warning types are kept raw in WarningMea and as text in
                // WarningType.
                c.WarningMea = types;
                c.WarningType = BitsText(types, m_warningTypes);
                // The latest value and the sum follow the six data registers at p + 17 to p + 22.
                c.NearValue = Value(Reg(data, p + 23), dec);
                c.AdditionValue = Value32(data, p + 24, dec);
                c.Data.Clear();
                if (c.Enabled)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        c.Data.Add(Value(Reg(data, p + 17 + i), dec));
                    }
                }
            }
        }

        /// <summary>
        /// 書き込み応答(エコー)の確認
        /// </summary>
        public bool WriteComRecive(byte[] data, int count)
        {
            try
            {
                // Only the CRC is checked; the echoed address and values are not compared with the
                // request.
                return CrcCheck(data, count);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// ループバック応答の確認
        /// </summary>
        public bool LoopBackRecive(byte[] data, int count)
        {
            try
            {
                // Requires a valid CRC and the LoopBack function byte; the echoed data is not
                // compared.
                return CrcCheck(data, count) && data[1] == FuncCode.LoopBack;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 例外応答 [アドレス][ファンクション|0x80][例外コード]
        /// </summary>
        public bool ErrorRecive(byte[] data, int count, ref string errmsg)
        {
            try
            {
                if (!CrcCheck(data, count))
                {
                    return false;
                }
                string text;
                // data[2] is the exception code, and unlisted codes get the unknown-exception
                // text.
                switch (data[2])
                {
                    case 1:
                        text = "不正なファンクションコード";
                        break;
                    case 2:
                        text = "不正なデータアドレス";
                        break;
                    case 3:
                        text = "不正なデータ値";
                        break;
                    case 4:
                        text = "受信器異常(モード不一致)";
                        break;
                    case 6:
                        text = "受信器ビジー";
                        break;
                    default:
                        text = "不明な例外";
                        break;
                }
                // The function is shown with bit 7 removed; e.g. bytes 0x83 and 0x02 give code 02,
                // function 03 and the invalid data address text. The method does not itself check
                // bit 7 of data[1].
                errmsg = "例外コード:" + data[2].ToString("X2") + " ファンクション:" + (data[1] & 0x7F).ToString("X2") + " " + text;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
    }
}
