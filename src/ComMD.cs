/*
 * Runs a request-and-reply exchange over a serial port with one receiver at device address 1, on
 * behalf of the forms. Each public method builds a request frame through ModbusCommand and hands
 * it to ReceiveWait, which opens the port, sends the frame, polls ModbusSerial for a finished
 * reply, retries and closes the port again. Read replies are parsed into whichever objects the m_
 * target fields currently reference, so a caller's target must be stored there before sending, and
 * only one exchange can run at a time. Several methods chain requests in a fixed order and stop at
 * the first failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading;

namespace AnalysisMD
{
    public class ComMD
    {
        /// <summary>
        /// Builds every request frame and parses every reply. ReceiverIDCheck sets its Version,
        /// which chooses the protocol variant for all later frames.
        /// </summary>
        ModbusCommand m_modbusCommand = new ModbusCommand();
        /// <summary>
        /// Created in the constructor. ReceiveWait resets its receive state with ComDataInit and
        /// opens and closes its port around every single exchange.
        /// </summary>
        ModbusSerial modbusSerial;
        /// <summary>
        /// File log for timeouts, CRC errors and exception replies. Only exception replies are
        /// written regardless of m_isErrorMessage; the other two are written only when error
        /// messages are enabled.
        /// </summary>
        clsLogFile m_comlog = new clsLogFile();

        /// <summary>
        /// Default attempt limit for ReceiveWait. RootingAllWrite also uses this value as the chunk
        /// size when it clears equipment information in EEPROM.
        /// </summary>
        private const int RetryNum = 12;
        /// <summary>
        /// Default reply wait in seconds. ReceiveWait multiplies it by 1000 to get the per-attempt
        /// deadline in milliseconds.
        /// </summary>
        private const int TimeOut = 5;
        //機器アドレス
        private const byte MD8_Slave = 1;
        //未登録の端末ID
        private const int NoTransmitterID = 0x8003;
        //受信状態
        private const int ReceiveReadFinish = 8;
        /// <summary>
        /// These receive-state values are compared with modbusSerial.ReceiveState in ReceiveLoop.
        /// Any other state means the reply is not complete yet, and polling continues.
        /// </summary>
        private const int ReceiveWriteFinish = 9;
        private const int ReceiveLoopBackFinish = 10;
        private const int ReceiveException = 11;
        /// <summary>
        /// Exception text from a reply. ReceiveLoop empties it on every poll and fills it only for
        /// an exception reply. ReceiveWait and TriggerReceiveWait read it after the exchange ends.
        /// </summary>
        private string m_errmsg;
        private Message m_msg=new Message();
        /// <summary>
        /// Backs p_owner. GetLogData uses it as the Invoke target for progress updates, and the
        /// error methods use it as the BeginInvoke target for dialogs, so it must be set before
        /// those paths run.
        /// </summary>
        private Form m_owner;

        /// <summary>
        /// Parse targets. ReceiveLoop passes all of these by ref to ReadComReceive. Public read
        /// methods first replace them with the caller's objects, so that results land in the
        /// caller's instances rather than in objects left over from an earlier call.
        /// </summary>
        private ReceiverData m_receiver = new ReceiverData();
        private TransmitterData m_transmitter = new TransmitterData();
        private BufferData.LogData m_log = new BufferData.LogData();
        private BufferData.NearData m_near = new BufferData.NearData();
        private BufferData.WarningData m_warning = new BufferData.WarningData();
        private BufferData.MonitorData m_monitor = new BufferData.MonitorData();
        private CHData m_ch = new CHData();
        /// <summary>
        /// Route lists and the terminal node array are also handed to the parser. SendRootingRead
        /// and the terminal status reads set them before sending.
        /// </summary>
        private List<ExTreeNode[]> m_lstroot = new List<ExTreeNode[]>();
        private ListView m_lstNotransmitter = new ListView();
        private TotalFlag m_flag = new TotalFlag();
        private List<TransmitterInfo[]> m_infos = new List<TransmitterInfo[]>();
        private ExTreeNode[] m_terminals = new ExTreeNode[0];
        /// <summary>
        /// Chooses the dialog style in TimeOutError and CRCError. True builds a frmMessage on the
        /// owner; false routes through m_msg.MessageShow.
        /// </summary>
        private bool m_isMessageType = true;
        /// <summary>
        /// When false, ReceiveWait shows no exception dialog, and TimeOutError and CRCError skip
        /// both the dialog and the file log. PortAutoSerach clears it while it probes ports.
        /// </summary>
        private bool m_isErrorMessage = true;
        /// <summary>
        /// Checked only after an attempt that got no accepted reply. If set, ReceiveWait closes the
        /// port and returns false instead of sending the next attempt.
        /// </summary>
        private bool m_isEnd = false;
        /// <summary>
        /// Per-attempt wait in seconds. PortAutoSerach lowers it to 1 while probing and then puts
        /// TimeOut back.
        /// </summary>
        private int m_timeout = TimeOut;
        /// <summary>
        /// Attempt limit used by ReceiveWait. PortAutoSerach lowers it to 3 or 2 while probing.
        /// </summary>
        private int m_retrycount = RetryNum;
        /// <summary>
        /// Raw receiver version stored by ReceiverIDCheck. GetLogData reads buffer unique IDs only
        /// when it is 534 or more, and the EEPROM log triggers pass it to the frame builder.
        /// </summary>
        private int m_detailedversion = 0;
        /// <summary>
        /// Protocol variant, 1 or 2, derived from the raw version. RootingWrite and NoRootingWrite
        /// consider their EEPROM paths only when it is 1.
        /// </summary>
        private int m_version=0;

        public Form p_owner
        {
            get { return m_owner; }
            set { m_owner = value; }
        }

        public bool IsMessageType
        {
            get
            {
                return this.m_isMessageType;
            }
            set
            {
                this.m_isMessageType = value;
            }
        }
        public bool IsErrorMessage
        {
            get
            {
                return this.m_isErrorMessage;
            }
            set
            {
                this.m_isErrorMessage = value;
            }
        }
        /// <summary>
        /// Value in seconds, per attempt rather than per request. With 5 seconds and 12 attempts, a
        /// receiver that never answers holds a request for about a minute.
        /// </summary>
        public int pTimeOut
        {
            get
            {
                return this.m_timeout;
            }
            set
            {
                this.m_timeout = value;
            }
        }
        /// <summary>
        /// Number of send attempts ReceiveWait makes before reporting a timeout.
        /// </summary>
        public int pRetryCount
        {
            get
            {
                return this.m_retrycount;
            }
            set
            {
                this.m_retrycount = value;
            }
        }

        /// <summary>
        /// ReceiveWait calls Application.DoEvents while it waits, so a UI handler can set this to
        /// make a pending request stop after its current unanswered attempt.
        /// </summary>
        public bool IsEnd
        {
            get
            {
                return this.m_isEnd;
            }
            set
            {
                this.m_isEnd = value;
            }
        }

        /// <summary>
        /// Raw firmware version read by ReceiverIDCheck. GetLogData and the EEPROM log triggers
        /// compare or forward it.
        /// </summary>
        public int DetailedVersion
        {
            get
            {
                return this.m_detailedversion;
            }
            set
            {
                this.m_detailedversion = value;
            }
        }

        /// <summary>
        /// Protocol variant derived from the raw version, 1 below 512 and 2 otherwise.
        /// </summary>
        public int Version
        {
            get
            {
                return this.m_version;
            }
            set
            {
                this.m_version = value;
            }
        }

        /// <summary>
        /// Holds the port name, baud rate and auto-port flag. PortOpen reads them on every
        /// exchange, so replacing this object changes the port used by the next request.
        /// </summary>
        public PCData PC { get => m_pc; set => m_pc = value; }
        private PCData m_pc = new PCData();

        /// <summary>
        /// 
        /// </summary>
        public ComMD()
        {
            //
            //ｺﾏﾝﾄﾞｸﾗｽﾞ
            //
            modbusSerial = new ModbusSerial();

            //
            modbusSerial.ComDataInit();
        }

        /// <summary>
        /// ポート
        /// </summary>
        /// <returns></returns>
        public string PortAutoSerach()
        {
            // The result is the port that answered; empty means no receiver answered. With
            // AutoPort set, the saved port is tried first, then every other listed port in order,
            // stopping at the first one that passes ReceiverIDCheck.
            string portstr = string.Empty;
            if (m_pc.AutoPort == true)
            {
                //シリアルポート一覧
                string[] ports = modbusSerial.GetSerialPortPort();
                // With no ports at all, the saved port is cleared and the method returns empty
                // without probing anything.
                if (ports.Length <= 0)
                {
                    m_pc.SerialPort = string.Empty;
                    return m_pc.SerialPort;
                }
                //exe時の応答時間を短くするために
                m_retrycount = 3;
                //エラーメッセージ非表示
                m_isErrorMessage = false;
                //応答待ち時間
                m_timeout = 1;

                // Finds the saved port in the list. If it is absent the index is -1, and the first
                // check below still runs against the name already held in SerialPort.
                int index = Array.IndexOf(ports, m_pc.SerialPort);
                if (index != -1)
                {
                    m_pc.SerialPort = ports[index];
                    portstr = ports[index];
                }
                // If the first port fails, the rest are scanned. The index test skips the port
                // that was just tried.
                if (ReceiverIDCheck() == false)
                {
                    for (int i = 0; i < ports.Length; i++)
                    {
                        if (i != index)
                        {
                            m_pc.SerialPort = ports[i];
                            portstr = ports[i];
                            DebugText("\r\n ポート:" + ports[i] + "\r\n" + "\r\n");
                            if (ReceiverIDCheck())
                            {
                                break;
                            }
                        }
                        // Reached for each port that was skipped or that failed; a success breaks
                        // out before this point. Example: ports COM1 and COM3 with COM3 saved;
                        // COM3 fails, COM1 fails, and SerialPort ends empty.
                        m_pc.SerialPort = string.Empty;
                        portstr = string.Empty;
                    }
                }
                //元の値に戻す
                m_retrycount = RetryNum;
                //エラーメッセージ表示
                m_isErrorMessage = true;
                //応答待ち時間
                m_timeout = TimeOut;
            }
            else
            {
                //exe時の応答時間を短くするために
                m_retrycount = 2;
                //エラーメッセージ非表示
                m_isErrorMessage = false;
                //応答待ち時間
                m_timeout = 1;
                // Manual port: only the saved port is checked, with two attempts. On failure the
                // result is empty, but m_pc.SerialPort keeps its value.
                portstr = m_pc.SerialPort;
                if (ReceiverIDCheck() == false)
                {
                    IsErrorMessage = false;
                    portstr = string.Empty;
                }
                //元の値に戻す
                m_retrycount = RetryNum;
                //エラーメッセージ表示
                m_isErrorMessage = true;
                //応答待ち時間
                m_timeout = TimeOut;
            }
            // Both branches restore RetryNum, TimeOut and error messages before this return, so
            // later requests run with the defaults again.
            return portstr;
        }

        //受信器IDのチェック
        private bool ReceiverIDCheck()
        {
            // An empty port name leaves nothing to probe, so the check fails without sending.
            if (m_pc.SerialPort != string.Empty)
            {
                ReceiverData rd = new ReceiverData();
                // rd is a throwaway object. ReceiverVersionRead points m_receiver at it so that
                // the parser fills rd.Version.
                if (ReceiverVersionRead(rd))
                {
                    {
                        // Maps the raw version to a protocol variant: below 512 gives 1 and
                        // anything else gives 2, for example 400 gives 1 and 533 gives 2. The
                        // command builder and m_version both receive the value, so frames and
                        // routing choices agree.
                        if (rd.Version < 512)
                        {
                            m_modbusCommand.Version = 1;
                            m_version = m_modbusCommand.Version;
                        }
                        else if (rd.Version < 532)
                        {
                            m_modbusCommand.Version = 2;
                            m_version = m_modbusCommand.Version;
                        }
                        else 
                        {
                            m_modbusCommand.Version = 2;
                            m_version = m_modbusCommand.Version;
                        }
                        m_detailedversion = rd.Version;

                    }
                    // The result of the ID read is not checked. A failed read leaves rd.ID as it
                    // was, and the byte test below decides.
                    ReceiverIDRead(rd);
                    // Bits 16 to 23 of the ID must equal 254 for the port to count as found. For
                    // example, an ID of 0xFE0001 gives 0xFE, which is 254, and passes.
                    byte b = (byte)((rd.ID >> 16) & 0xFF);
                    if (b == 254)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Comの接続
        /// </summary>
        /// <param name="PC"></param>
        public bool PortOpen(PCData PC)
        {
            // Up to five open attempts, with a 700 ms pause after each failure, so a port that
            // will not open costs about 3.5 seconds before false. ReceiveWait calls this for every
            // request.
            bool result = false;
            for (int i = 0; i < 5; i++)
            {
                result = modbusSerial.SerialOpen(PC.SerialPort, PC.BaudRate);
                if (result == true)
                {
                    break;
                }
                Thread.Sleep(700);
            }
            if (result == false)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Comの切断
        /// </summary>
        public bool PortClose()
        {
            // Its result decides ReceiveWait's return: a failed close makes the whole exchange
            // fail.
            return modbusSerial.SerialClose();
        }
        /// <summary>
        /// Comの開便
        /// </summary>
        /// <returns></returns>
        private bool IsOpen()
        {
            return modbusSerial.IsOpen;
        }
        /// <summary>
        /// Comの切断確認
        /// </summary>
        /// <returns></returns>
        private bool IsPortErrorCheck(string _Title)
        {
            // Only the open state is checked; the title argument plays no part.
            if (modbusSerial.IsPortOpen() == false)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// マニュアル通信テスト
        /// </summary>
        /// <returns></returns>
        public bool ManualTriggerWrite()
        {
            byte[] SendData;
            string Log = string.Empty;

            Log = "[マニュアル通信トリガ]";
            // The frame goes to device address 1. The same log text goes to the trigger window and
            // to ReceiveWait for error reporting.
            SendData = m_modbusCommand.SendWriteManualTrigger(MD8_Slave);
            DebugTrigger(Log + "\r\n" + "\r\n");

            return ReceiveWait(SendData, Log, "Write");
        }

        /// <summary>
        /// 端末設定値書き込み実行
        /// </summary>
        /// <returns></returns>
        public bool SettingTriggerWrite(int _id, byte version, int index, ref string errmsg)
        {
            byte[] SendData = null;
            string Log = string.Empty;
            // Index 1 sends a setting-read trigger and index 2 a setting-write trigger. Any other
            // index returns false without touching the port. The ID is logged in hex, so 0x1A2B
            // shows as "ID:1A2B".
            switch (index)
            {
                case 1:
                    {
                        Log = "[端末設定値読み込み実行]" + "\r\n" + "ID:" + (_id).ToString("X");
                        SendData = m_modbusCommand.SendWriteSettingReadTrigger(MD8_Slave, _id, version);
                    }
                    break;
                case 2:
                    {
                        Log = "[端末設定値書き込み実行]" + "\r\n" + "ID:" + (_id).ToString("X");
                        SendData = m_modbusCommand.SendWriteSettingWriteTrigger(MD8_Slave, _id, version);
                    }
                    break;
                default:
                    {
                        return false;
                    }
            }
            return TriggerReceiveWait(SendData, Log, ref errmsg);
        }

        /// <summary>
        /// 端末設定値書き込み実行
        /// </summary>
        /// <returns></returns>
        public bool SettingTriggerReadEEPROM(int _id, int index, ref string errmsg)
        {
            byte[] SendData = null;
            string Log = string.Empty;
            // Index 1 sends the ID-specific EEPROM read trigger. Index 2 sends the read trigger
            // without an ID, so the ID appears only in the log.
            switch (index)
            {
                case 1:
                    {
                        Log = "[端末設定値読み込みID EEPROM直接書き込み]" + "\r\n" + "ID:" + (_id).ToString("X");
                        SendData = m_modbusCommand.SendWriteSettingReadTriggerIDEEPROM(MD8_Slave, _id);
                    }
                    break;
                case 2:
                    {
                        Log = "[端末設定値読み込み実行]" + "\r\n" + "ID:" + (_id).ToString("X");
                        SendData = m_modbusCommand.SendWriteSettingReadTriggerEEPROM(MD8_Slave);
                    }
                    break;
                default:
                    {
                        return false;
                    }
            }
            return TriggerReceiveWait(SendData, Log, ref errmsg);
        }
        /// <summary>
        /// 端末設定値書き込み実行
        /// </summary>
        /// <returns></returns>
        public bool SettingTriggerWriteEEPROM(int _id, byte version, int index, ref string errmsg)
        {
            byte[] SendData = null;
            string Log = string.Empty;
            // Index 1 sends the ID-specific EEPROM write trigger with the version byte. Index 2
            // sends the write trigger that takes neither ID nor version.
            switch (index)
            {
                case 1:
                    {
                        Log = "[端末設定値書き込みID EEPROM直接書き込み]" + "\r\n" + "ID:" + (_id).ToString("X");
                        SendData = m_modbusCommand.SendWriteSettingWriteTriggerIDEEPROM(MD8_Slave, _id, version);
                    }
                    break;
                case 2:
                    {
                        Log = "[端末設定値書き込み実行]" + "\r\n" + "ID:" + (_id).ToString("X");
                        SendData = m_modbusCommand.SendWriteSettingWriteTrigger(MD8_Slave);
                    }
                    break;
                default:
                    {
                        return false;
                    }
            }
            return TriggerReceiveWait(SendData, Log, ref errmsg);
        }

        /// <summary>
        /// トリガを送って応答を待ち、この応答の例外エラー文を errmsg に返す
        /// </summary>
        private bool TriggerReceiveWait(byte[] data, string _Log, ref string errmsg)
        {
            DebugTrigger(_Log + "\r\n" + "\r\n");

            // An exception reply still returns true; its text is left in m_errmsg.
            bool ret = ReceiveWait(data, _Log, "Write");
            // Copied whatever ret is. Because ReceiveLoop empties m_errmsg on every poll, it is
            // empty after an ordinary accepted reply.
            errmsg = m_errmsg;
            return ret;
        }

        /// <summary>
        /// 直近データ読み込み実行
        /// </summary>
        /// <returns></returns>
        public bool LatestDataTriggerWrite(int id)
        {
            byte[] SendData;
            string Log = string.Empty;

            Log = "[直近データ読み込みトリガ]" + "\r\n" + "ID:" + id.ToString("X");
            // The terminal ID goes into the frame and is logged in hex for the trigger window.
            SendData = m_modbusCommand.SendWriteLatestTrigger(MD8_Slave, id);
            DebugTrigger(Log + "\r\n" + "\r\n");

            return ReceiveWait(SendData, Log, "Write");
        }

        /// <summary>
        /// 収録データ収集トリガ送信
        /// </summary>
        /// <param name="id"></param>
        /// <param name="startdt"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public bool LogCollectionTrigger(int id, DateTime startdt, int num)
        {
            byte[] SendData;
            string Log = string.Empty;

            // The send time is captured as text for the log only. The frame itself carries the
            // terminal ID, startdt and num.
            string datetime = System.DateTime.Now.ToString();
            Log = "[収録データ収集トリガ]" + "\r\n" + "ID:" + id.ToString("X") + "\r\n" + "トリガ送信日時" + datetime + "\r\n" + "要求開始日時:" + startdt.ToString() + "\r\n" + "要求データ数:" + num.ToString();
            SendData = m_modbusCommand.SendWriteLogDataTrigger(MD8_Slave, id, startdt, num);
            DebugTrigger(Log + "\r\n" + "\r\n");
            return ReceiveWait(SendData, Log, "Write");
        }

        /// <summary>
        /// 収録データ収集トリガ送信
        /// </summary>
        /// <param name="id"></param>
        /// <param name="startdt"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public bool LogCollectionTriggerEEPROM(int id, DateTime startdt, int num, int index)
        {
            byte[] SendData=null;
            string Log = string.Empty;

            // datetime is also passed to DebugTrigger, so the trigger window shows the same send
            // time as the log text.
            string datetime = DateTime.Now.ToString();

            // Index 1 builds the ID EEPROM trigger from the ID and DetailedVersion, so startdt and
            // num reach only the log. Index 2 builds the trigger from startdt and num without the
            // ID. Other indexes return false unsent.
            switch (index)
            {
                case 1:
                    {
                        Log = "[収録データ収集トリガID EEPROM]" + "\r\n" + "ID:" + id.ToString("X") + "\r\n" + "トリガ送信日時:" + datetime + "\r\n" + "要求開始日時:" + startdt.ToString() + "\r\n" + "要求データ数:" + num.ToString();
                        SendData = m_modbusCommand.SendWriteLogDataTriggerIDEEPROM(MD8_Slave, id, DetailedVersion);
                    }
                    break;
                case 2:
                    {
                        Log = "[収録データ収集トリガ]" + "\r\n" + "ID:" + id.ToString("X") + "\r\n" + "トリガ送信日時:" + datetime + "\r\n" + "要求開始日時:" + startdt.ToString() + "\r\n" + "要求データ数:" + num.ToString();
                        SendData = m_modbusCommand.SendWriteLogDataTrigger(MD8_Slave, startdt, num);
                    }
                    break;
                default:
                    {
                        return false;
                    }
            }
            DebugTrigger(Log + "\r\n" + "\r\n", datetime);
            return ReceiveWait(SendData, Log, "Write");
        }

        /// <summary>
        /// 先頭収録データ収集トリガ送信
        /// </summary>
        /// <param name="id"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public bool LogBeginCollectionTrigger(int id, int num)
        {
            byte[] SendData;
            string Log = string.Empty;

            string datetime = System.DateTime.Now.ToString();
            Log = "[先頭収録データ収集トリガ]" + "\r\n" + "ID:" + id.ToString("X") + "\r\n" + "トリガ送信日時:" + datetime + "\r\n" + "要求データ数:" + num.ToString();
            SendData = m_modbusCommand.SendWriteBeginDateLogDataTrigger(MD8_Slave, id, num);
            DebugTrigger(Log + "\r\n" + "\r\n", datetime);
            return ReceiveWait(SendData, Log, "Write");
        }
        /// <summary>
        /// 先頭収録データ収集トリガ送信
        /// </summary>
        /// <param name="id"></param>
        /// <param name="num"></param>
        /// <returns></returns>
        public bool LogBeginCollectionTriggerEEPROM(int id, int num, int index)
        {
            byte[] SendData = null;
            string Log = string.Empty;

            string datetime = DateTime.Now.ToString();
            // Index 1 sends the same ID EEPROM log trigger as index 1 of
            // LogCollectionTriggerEEPROM. Index 2 sends the begin-date trigger with num only, and
            // num is logged only for index 1.
            switch (index)
            {
                case 1:
                    {
                        Log = "[先頭収録データ収集トリガID EEPROM]" + "\r\n" + "ID:" + id.ToString("X") + "\r\n" + "トリガ送信日時:" + datetime + "\r\n" + "要求データ数:" + num.ToString();
                        SendData = m_modbusCommand.SendWriteLogDataTriggerIDEEPROM(MD8_Slave, id, DetailedVersion);
                    }
                    break;
                case 2:
                    {
                        Log = "[先頭収録データ収集トリガ]" + "\r\n" + "ID:" + id.ToString("X") + "\r\n" + "トリガ送信日時:" + datetime;
                        SendData = m_modbusCommand.SendWriteBeginDateLogDataTrigger(MD8_Slave, num);
                    }
                    break;
                default:
                    {
                        return false;
                    }
            }
            DebugTrigger(Log + "\r\n" + "\r\n", datetime);
            return ReceiveWait(SendData, Log, "Write");
        }

        /// <summary>
        /// モニタリングデータ読み込み実行
        /// </summary>
        /// <returns></returns>
        public bool MonitoringDataTrigger(int id)
        {
            byte[] SendData;
            string Log = string.Empty;

            Log = "[モニタリングデータ読み込みトリガ]" + "\r\n" + "ID:" + id.ToString("X");
            // Sends a monitoring-data read trigger for the given terminal ID, then waits for the
            // write acknowledgement.
            SendData = m_modbusCommand.SendWriteMonitoringReadTrigger(MD8_Slave, id);
            DebugTrigger(Log + "\r\n" + "\r\n");

            return ReceiveWait(SendData, Log, "Write");
        }
        public bool MonitoringTriggerWriteEEPROM(int _id, int index)
        {
            byte[] SendData = null;
            string Log = string.Empty;
            // Index 1 sends the ID-specific EEPROM trigger and index 2 the trigger without an ID.
            // Unlike the setting triggers, any exception text is not handed back to the caller.
            switch (index)
            {
                case 1:
                    {
                        Log = "モニタリングデータ設定値書き込みID EEPROM直接書き込み]" + "\r\n" + "ID:" + (_id).ToString("X");
                        SendData = m_modbusCommand.SendWriteMonitoringWriteTriggerIDEEPROM(MD8_Slave, _id);
                    }
                    break;
                case 2:
                    {
                        Log = "[モニタリングデータ読み込み実行]" + "\r\n" + "ID:" + (_id).ToString("X");
                        SendData = m_modbusCommand.SendWriteMonitoringWriteTrigger(MD8_Slave);
                    }
                    break;
                default:
                    {
                        return false;
                    }
            }
            DebugTrigger(Log + "\r\n" + "\r\n");

            return ReceiveWait(SendData, Log, "Write");
        }

        /// <summary>
        /// トリガキャンセル送信
        /// </summary>
        /// <param name="cancel"></param>
        /// <returns></returns>
        public bool CancelTrigger(byte cancel)
        {
            byte[] SendData;
            string Log = string.Empty;
            // The cancel code is logged in hex; 10, for example, shows as 0xA.
            Log = "[無線通信コマンドトリガキャンセル]" + "\r\n" + "0x" + cancel.ToString("X") + "\r\n";
            SendData = m_modbusCommand.SendWriteCancelTrigger(MD8_Slave, cancel);
            DebugTrigger(Log + "\r\n" + "\r\n");

            return ReceiveWait(SendData, Log, "Write");
        }

        /// <summary>
        /// 受信器の警報状態を読み込み
        /// </summary>
        /// <param name="_flag"></param>
        /// <returns></returns>
        public bool ReceiverWarningRead(TotalFlag _flag)
        {
            // Fills _flag through SendFlagRead, which points m_flag at it before sending.
            return SendFlagRead(FlagRead.ReceiverWarning, _flag);
        }

        /// <summary>
        /// 端末登録終了待ち
        /// </summary>
        /// <param name="_flag"></param>
        /// <returns></returns>
        public bool TerminalStatusRead(TotalFlag _flag)
        {
            bool result = SendFlagRead(FlagRead.TerminalStatus, _flag);
            // After a successful read, any status other than 255 is written to the trigger window.
            // The entry holds the terminal number, a name line when the code matches a
            // TerminalStatus member, and the raw code in hex. A code with no matching case still
            // logs the number and the hex code.
            if (result && _flag.TerminalStatus != 255)
            {
                string text = string.Empty;
                text += "[" + "端末番号:" + _flag.TerminalStatusNo.ToString() + "]" + "\r\n";
                switch (_flag.TerminalStatus)
                {
                    // Normal adds no name line, only the terminal number and the hex code.
                    case (int)TerminalStatus.Normal:
                        break;
                    case (int)TerminalStatus.Registration:
                        text += "[名称:登録]" + "\r\n";
                        break;
                    case (int)TerminalStatus.SettingWriteRequest:
                        text += "[名称:端末設定値書き込み要求]" + "\r\n";
                        break;
                    case (int)TerminalStatus.SettingWriteResponse:
                        text += "[名称:端末設定値書き込み応答]" + "\r\n";
                        break;
                    case (int)TerminalStatus.SettingReadRequest:
                        text += "[名称:端末設定値読み出し要求]" + "\r\n";
                        break;
                    case (int)TerminalStatus.SettingReadResponse:
                        text += "[名称:端末設定値読み出し応答]" + "\r\n";
                        break;
                    case (int)TerminalStatus.RouteReadRequest:
                        text += "[名称:経路情報読み出し要求]" + "\r\n";
                        break;
                    case (int)TerminalStatus.RouteReadResponse:
                        text += "[名称:経路情報読み出し応答]" + "\r\n";
                        break;
                    case (int)TerminalStatus.MonitoringDataRequest:
                        text += "[名称:モニタリング用データ要求]" + "\r\n";
                        break;
                    case (int)TerminalStatus.MonitoringDataResponse:
                        text += "[名称:モニタリング用データ応答]" + "\r\n";
                        break;
                    case (int)TerminalStatus.AlarmIssue:
                        text += "[名称:警報発報/解除]" + "\r\n";
                        break;
                    case (int)TerminalStatus.LogDataCollectionRequest:
                        text += "[名称:収録データ収集要求]" + "\r\n";
                        break;
                    case (int)TerminalStatus.LogDataCollectionResponse:
                        text += "[名称:収録データ収集応答]" + "\r\n";
                        break;
                    case (int)TerminalStatus.LatestDataCollectionRequest:
                        text += "[名称:直近データ収集要求]" + "\r\n";
                        break;
                    case (int)TerminalStatus.LatestDataCollectionResponse:
                        text += "[名称:直近データ収集応答]" + "\r\n";
                        break;
                    case (int)TerminalStatus.RadioCommError:
                        text += "[名称:無線通信エラー応答]" + "\r\n";
                        break;
                    case (int)TerminalStatus.RegistrationEnd:
                        text += "[名称:登録応答]" + "\r\n";
                        break;
                    case (int)TerminalStatus.ManualRequest:
                        text += "[名称:マニュアル通信要求]" + "\r\n";
                        break;
                    case (int)TerminalStatus.ManualResponse:
                        text += "[名称:マニュアル通信応答]" + "\r\n";
                        break;
                    case (int)TerminalStatus.ProcessModeRequest:
                        text += "[名称:工程モード要求]" + "\r\n";
                        break;
                    case (int)TerminalStatus.ProcessModeResponse:
                        text += "[名称:程モード応答]" + "\r\n";
                        break;
                }
                // The raw code is appended in hex after the name, for example 0x1F, followed by a
                // blank line.
                text += "0x" + _flag.TerminalStatus.ToString("X") + "\r\n"+ "\r\n";
                DebugTerminalStatus(text);
            }
            return result;
        }
        /// <summary>
        /// 登録端末台数
        /// </summary>
        /// <param name="_flag"></param>
        /// <returns></returns>
        public bool TerminalCountRead(TotalFlag _flag)
        {
            // The registered-terminal count lands in _flag through the shared m_flag field.
            return SendFlagRead(FlagRead.TerminalCount, _flag);
        }
        /// <summary>
        /// 未登録端末台数
        /// </summary>
        /// <param name="_flag"></param>
        /// <returns></returns>
        public bool NoTerminalCountRead(TotalFlag _flag)
        {
            // The count of unregistered terminals also lands in _flag through m_flag.
            return SendFlagRead(FlagRead.NoTerminalCount, _flag);
        }

        /// <summary>
        /// マニュアル通信要求読み込み
        /// </summary>
        /// <param name="_flag"></param>
        /// <returns></returns>
        public bool ManualFlagRead(TotalFlag _flag)
        {
            return SendFlagRead(FlagRead.Manual, _flag);
        }

        private bool SendFlagRead(FlagRead Type, TotalFlag _flag)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            // m_flag must reference the caller's object before the send, because ReadComReceive
            // fills m_flag. FlagRead values with no case, such as Terminal, return false without
            // sending.
            m_flag = _flag;
            switch (Type)
            {
                case FlagRead.TerminalStatus:
                    Log = "[端末状態]";
                    SendMessageData = m_modbusCommand.SendReadTerminalStatus(MD8_Slave);
                    break;
                case FlagRead.TerminalCount:
                    Log = "[登録済み端末台数]";
                    SendMessageData = m_modbusCommand.SendReadTermnalCount(MD8_Slave);
                    break;
                case FlagRead.NoTerminalCount:
                    Log = "[未登録端末台数]";
                    SendMessageData = m_modbusCommand.SendReadNoTermnalCount(MD8_Slave);
                    break;
                case FlagRead.ReceiverWarning:
                    Log = "[受信器警報フラグ]";
                    SendMessageData = m_modbusCommand.SendReadReceiverWarning(MD8_Slave);
                    break;
                case FlagRead.Manual:
                    Log = "[マニュアル通信フラグ]";
                    SendMessageData = m_modbusCommand.SendReadManualStatus(MD8_Slave);
                    break;
                default:
                    return false;
            }
            return ReceiveWait(SendMessageData, Log, "Read");
        }

        /// <summary>
        /// 端末状態 一括取得
        /// </summary>
        /// <returns></returns>
        public bool TerminalFlagAllRead(ExTreeNode[] terminals, TotalFlag flag)
        {
            bool b;
            // Only the first 60 terminals are requested, in one frame that starts at terminal 1.
            // With 75 nodes, for example, the request covers terminals 1 to 60.
            int count = terminals.Length > 60 ? 60 : terminals.Length;
            b = SendTerminalStatusRead(terminals, flag, 1, count);
            if (!b)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 経路未登録端末端末フラグ
        /// </summary>
        /// <param name="terminals"></param>
        /// <param name="terminal"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public bool NoTerminalStatusRead(ExTreeNode[] terminals, int _terminal, int length)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            // Sets m_terminals so that the parser can fill these nodes. m_flag keeps whatever it
            // last referenced.
            m_terminals = terminals;
            Log = "[経路未登録通信フラグ]";
            SendMessageData = m_modbusCommand.SendReadEnableNoTermnal(MD8_Slave, _terminal, length);
            return ReceiveWait(SendMessageData, Log, "Read");
        }
        /// <summary>
        /// 端末状態
        /// </summary>
        /// <param name="terminals"></param>
        /// <param name="terminal"></param>
        /// <param name="status"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        private bool SendTerminalStatusRead(ExTreeNode[] terminals, TotalFlag flag, int _terminal, int length)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            // Both targets are set because this reply fills the terminal nodes and the flag
            // object.
            m_terminals = terminals;
            m_flag = flag;
            Log = "[端末無線通信フラグ]";
            SendMessageData = m_modbusCommand.SendReadTerminalTotalStatus(MD8_Slave, _terminal, length);
            return ReceiveWait(SendMessageData, Log, "Read");
        }

        /// <summary>
        /// 受信器情報書き込み
        /// </summary>
        /// <param name="receiver"></param>
        /// <returns></returns>
        public bool ReceiverDataWrite(ReceiverData receiver)
        {
            m_receiver = receiver;
            //
            for (int i = 0; i < 4; i++)
            {
                // Casting 0 to 3 gives Monitor, Point, UserName and Passward, in that order. The
                // loop stops at the first failure, and earlier writes are not undone.
                bool b = SendSetWrite((ReceiverWrite)i, receiver);
                if (!b)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 受信器情報取得
        /// </summary>
        /// <param name="receiver"></param>
        /// <returns></returns>
        public bool ReceiverDataRead(PCData pc, ReceiverData receiver)
        {
            m_receiver = receiver;
            //
            for (int i = 0; i < 4; i++)
            {
                // Casting 0 to 3 gives ReceiverID, Monitor, Point and Clock, each filled into
                // receiver through m_receiver. The pc argument is not read.
                bool b = SendSetRead((ReceiverRead)i);
                if (!b)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 受信器 バーョン取得
        /// </summary>
        /// <param name="receiver"></param>
        /// <returns></returns>
        public bool ReceiverVersionRead(ReceiverData receiver)
        {
            bool result = false;
            m_receiver = receiver;
            // Fills receiver.Version through m_receiver. Both branches return the same result.
            result = SendSetRead(ReceiverRead.ReceiverVersion);
            if (!result)
            {
                return result;
            }
            return result;
        }
        /// <summary>
        /// 受信器 ID取得
        /// </summary>
        /// <param name="receiver"></param>
        /// <returns></returns>
        public bool ReceiverIDRead(ReceiverData receiver)
        {
            m_receiver = receiver;
            return SendSetRead(ReceiverRead.ReceiverID);
        }
        /// <summary>
        /// 受信器ユーザー　パスワード取得
        /// </summary>
        /// <param name="receiver"></param>
        /// <returns></returns>
        public bool ReceiverLoginRead(ReceiverData receiver)
        {
            bool b;
            m_receiver = receiver;
            //
            for (int i = 0; i < 2; i++)
            {
                // Adding 4 gives USERNAME (4) and then PASSWARD (5), so these enum values must
                // keep their numbers.
                b = SendSetRead((ReceiverRead)i + 4);
                if (!b)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 受信器 時計 書き込み
        /// </summary>
        /// <param name="receiver"></param>
        /// <returns></returns>
        public bool ClockWrite(ReceiverData receiver)
        {
            // Does not set m_receiver; the frame is built directly from receiver.Clock.
            return SendSetWrite(ReceiverWrite.Clock, receiver);
        }
        /// <summary>
        /// 受信器 時計 取得
        /// </summary>
        /// <param name="receiver"></param>
        /// <returns></returns>
        public bool ClockRead(ReceiverData receiver)
        {
            m_receiver = receiver;
            return SendSetRead(ReceiverRead.Clock);
        }
        /// <summary>
        /// 受信器 モニタリング周期 取得
        /// </summary>
        /// <param name="receiver"></param>
        /// <returns></returns>
        public bool MonitorRead(ReceiverData receiver)
        {
            m_receiver = receiver;
            // The monitoring period is filled into receiver through m_receiver.
            return SendSetRead(ReceiverRead.Monitor);
        }
        /// <summary>
        /// 受信器 モニタリング周期 書き込み取得
        /// </summary>
        /// <param name="receiver"></param>
        /// <returns></returns>
        public bool MonitorWrite(ReceiverData receiver)
        {
            return SendSetWrite(ReceiverWrite.Monitor, receiver);
        }
        /// <summary>
        /// 受信器 書き込み
        /// </summary>
        /// <param name="Type"></param>
        /// <param name="receiver"></param>
        /// <returns></returns>
        private bool SendSetWrite(ReceiverWrite type, ReceiverData receiver)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            // Builds the frame from fields of receiver. SlaveAddress and WarningRelease take no
            // receiver fields. ReceiverWrite values with no case, such as TotalFlag or LogData,
            // return false without sending.
            switch (type)
            {
                case ReceiverWrite.Monitor:
                    Log = "[モニタリング周期設定]";
                    SendMessageData = m_modbusCommand.SendWriteMonitor(MD8_Slave, receiver.Monitor);
                    break;
                case ReceiverWrite.Point:
                    Log = "[警報接点設定]";
                    SendMessageData = m_modbusCommand.SendWriteWarningPoint(MD8_Slave, receiver.PointAction, receiver.Point1, receiver.Point2);
                    break;
                case ReceiverWrite.UserName:
                    Log = "[ユーザーID]";
                    SendMessageData = m_modbusCommand.SendWriteUserName(MD8_Slave, receiver.UserName);
                    break;
                case ReceiverWrite.Passward:
                    Log = "[パスワード]";
                    SendMessageData = m_modbusCommand.SendWritePassward(MD8_Slave, receiver.Password);
                    break;
                case ReceiverWrite.Clock:
                    Log = "[時計設定]";
                    SendMessageData = m_modbusCommand.SendWriteDateTime(MD8_Slave, receiver.Clock);
                    break;
                case ReceiverWrite.SlaveAddress:
                    Log = "[機器アドレス設定]";
                    SendMessageData = m_modbusCommand.SendWriteAddress(MD8_Slave);
                    break;
                case ReceiverWrite.WarningRelease:
                    Log = "[警報解除]";
                    SendMessageData = m_modbusCommand.SendWriteWarningRelease(MD8_Slave);
                    break;
                default:
                    return false;
            }
            return ReceiveWait(SendMessageData, Log, "Write");
        }
        /// <summary>
        /// 受信器 読み取り
        /// </summary>
        /// <param name="Type"></param>
        /// <returns></returns>
        private bool SendSetRead(ReceiverRead Type)
        {
            byte[] SendMassageData;
            string Log = string.Empty;
            // Only the listed kinds send a request. KeyLock, Flag, WarningData and other kinds
            // with no case return false. Results land in whatever m_receiver currently references.
            switch (Type)
            {
                case ReceiverRead.ReceiverID:
                    Log = "[受信器ID取得]";
                    SendMassageData = m_modbusCommand.SendReadReceiverID(MD8_Slave);
                    break;
                case ReceiverRead.Monitor:
                    Log = "[モニタリング周期取得]";
                    SendMassageData = m_modbusCommand.SendReadMonitor(MD8_Slave);
                    break;
                case ReceiverRead.Point:
                    Log = "[警報接点取得]";
                    SendMassageData = m_modbusCommand.SendReadWarningPoint(MD8_Slave);
                    break;
                case ReceiverRead.Clock:
                    Log = "[時計読み込み取得]";
                    SendMassageData = m_modbusCommand.SendReadDateTime(MD8_Slave);
                    break;
                case ReceiverRead.USERNAME:
                    Log = "[ユーザーID]";
                    SendMassageData = m_modbusCommand.SendReadLoginUser(MD8_Slave);
                    break;
                case ReceiverRead.PASSWARD:
                    Log = "[パスワード]";
                    SendMassageData = m_modbusCommand.SendReadPassward(MD8_Slave);
                    break;
                case ReceiverRead.ReceiverVersion:
                    Log = "[受信器バージョン取得]";
                    SendMassageData = m_modbusCommand.SendReadVersion(MD8_Slave);
                    break;
                case ReceiverRead.SlaveAddress:
                    Log = "[機器アドレス取得]";
                    SendMassageData = m_modbusCommand.SendReadAddress(MD8_Slave);
                    break;
                case ReceiverRead.LoopBack:
                    Log = "[ループバックテスト]";
                    SendMassageData = m_modbusCommand.SendLoopBackTest(MD8_Slave);
                    // The loopback request also stores its own length in
                    // modbusSerial.pWriteRcvLength before it is sent.
                    modbusSerial.pWriteRcvLength = SendMassageData.Length;
                    break;
                case ReceiverRead.ProcessModeStart:
                    Log = "[工程モード切替]";
                    SendMassageData = m_modbusCommand.SendReadProcess(MD8_Slave, true);
                    break;
                case ReceiverRead.ProcessModeEnd:
                    Log = "[通常モード切替]";
                    SendMassageData = m_modbusCommand.SendReadProcess(MD8_Slave, false);
                    break;
                default:
                    return false;
            }
            return ReceiveWait(SendMassageData, Log, "Read");
        }
        /// <summary>
        /// 受信器キーロック、警報接点出力論理設定読み込み
        /// </summary>
        /// <param name="receiver"></param>
        /// <returns></returns>
        public bool ReceiverKeyLockPolarityRead(ReceiverData receiver)
        {
            byte[] SendMassageData;
            string Log = string.Empty;
            // The key-lock and polarity values are filled into receiver through m_receiver.
            m_receiver = receiver;
            Log = "[受信器キーロック、警報接点出力論理設定読み込み]";
            SendMassageData = m_modbusCommand.SendReadKeyLockkPolarity(MD8_Slave);
            bool b=ReceiveWait(SendMassageData, Log, "Read");
            return b;
        }
        /// <summary>
        /// 受信器キーロック、警報接点出力論理設定書き込み
        /// </summary>
        /// <param name="receiver"></param>
        /// <returns></returns>
        public bool ReceivertKeyLockPolarityWrite(ReceiverData receiver)
        {
            byte[] SendMassageData;
            string Log = string.Empty;
            Log = "[受信器キーロック、警報接点出力論理設定書き込み]";
            SendMassageData = m_modbusCommand.SendWriteKeyLockPolarity(MD8_Slave, receiver.KeyLock, receiver.Polarity);
            bool b = ReceiveWait(SendMassageData, Log, "Write");
            return b;
        }
        /// <summary>
        /// 受信器同時無線送信トリガ数読み込み
        /// </summary>
        /// <param name="receiver"></param>
        /// <returns></returns>
        public bool ReceiverTriggerNumProcessModeRead(ReceiverData receiver)
        {
            // The read is wrapped as process-mode start, read, end. Any failure returns at once,
            // so a failed read returns without sending the end-mode request.
            bool b = SendSetRead((ReceiverRead)ReceiverRead.ProcessModeStart);
            if (!b)
            {
                return false;
            }
            b = ReceiverTriggerNumRead(receiver);
            if (!b)
            {
                return false;
            }
            b = SendSetRead((ReceiverRead)ReceiverRead.ProcessModeEnd);
            if (!b)
            {
                return false;
            }
            return true;
        }
        private bool ReceiverTriggerNumRead(ReceiverData receiver)
        {
            byte[] SendMassageData;
            string Log = string.Empty;
            // Filled into receiver through m_receiver. The public wrapper above adds the
            // process-mode switch around it.
            m_receiver = receiver;
            Log = "[受信器同時無線送信トリガ数読み込み]";
            SendMassageData = m_modbusCommand.SendReadTriggerNum(MD8_Slave);
            bool b = ReceiveWait(SendMassageData, Log, "Read");
            return b;
        }
        /// <summary>
        /// 受信器同時無線送信トリガ数設定
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public bool ReceiverTriggerNumProcessModeWrite(byte num)
        {
            // Same start, write, end sequence as the read: a failed write returns without sending
            // the end-mode request.
            bool b = SendSetRead(ReceiverRead.ProcessModeStart);
            if (!b)
            {
                return false;
            }
            b = ReceiverTriggerNumWrite(num);
            if (!b)
            {
                return false;
            }
            b = SendSetRead(ReceiverRead.ProcessModeEnd);
            if (!b)
            {
                return false;
            }
            return true;
        }
        public bool ReceiverTriggerNumWrite(byte num)
        {
            byte[] SendMassageData;
            string Log = string.Empty;
            Log = "[受信器同時無線送信トリガ数設定]";
            // Sends the count on its own without a mode switch. ReceiverTriggerNumProcessModeWrite
            // wraps it in one.
            SendMassageData = m_modbusCommand.SendWriteTriggerNum(MD8_Slave, num);
            bool b = ReceiveWait(SendMassageData, Log, "Write");
            return b;
        }
        /// <summary>
        /// 端末収録部書き込み
        /// </summary>
        /// <param name="transmitter"></param>
        /// <returns></returns>
        public bool TransmitterDataWrite(TransmitterData _transmitter)
        {
            bool b;
            // Casting 0 to 2 gives TransmitterInfo, CH1 and CH2, stopping at the first failure.
            for (int i = 0; i < 3; i++)
            {
                TransmitterWrite type = (TransmitterWrite)i;
                b = SendSetTransmitterWrite(type, _transmitter);
                if (!b)
                {
                    return false;
                }

            }
            return true;
        }
        /// <summary>
        /// 端末情報収録部読み込み
        /// </summary>
        /// <param name="transmitter"></param>
        /// <returns></returns>
        public bool TransmitterDataRead(TransmitterData transmitter)
        {
            bool flag;
            TransmitterRead type;
            // The two info reads come first because they fill transmitter.ChNum, which the channel
            // loop below tests.
            for (int ch = 0; ch < 2; ch++)
            {
                type = (TransmitterRead)ch;
                flag = SendSetTransmitterRead(type, transmitter);
                if (!flag)
                {
                    return false;
                }
            }
            //
            CHData[] chs = transmitter.GetChs();
            for (int num = 0; num < chs.Length; num++)
            {
                // Channel num maps to TransmitterRead 2 + num. Channels within ChNum are enabled
                // and read, and the rest are disabled without a request. For example, ChNum 1
                // reads CH1 and disables the others.
                TransmitterRead index = (TransmitterRead)(2 + num);
                if (transmitter.ChNum >= num + 1)
                {
                    chs[num].Enabled = true;
                    flag = SendSetTransmitterRead(index, transmitter);
                    if (!flag)
                    {
                        return false;
                    }
                }
                else
                {
                    chs[num].Enabled = false;
                }
            }
            return true;
        }
        /// <summary>
        /// 端末収録部 書き込み
        /// </summary>
        /// <param name="type"></param>
        /// <param name="transmitter"></param>
        /// <returns></returns>
        private bool SendSetTransmitterWrite(TransmitterWrite type, TransmitterData transmitter)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            switch (type)
            {
                case TransmitterWrite.TransmitterInfo:
                    Log = "[端末収録設定情報]";
                    SendMessageData = m_modbusCommand.SendWriteTransmitterInfo(MD8_Slave, transmitter);
                    break;
                case TransmitterWrite.TransmitterCH1:
                    Log = "[CH1設定情報]";
                    SendMessageData = m_modbusCommand.SendWriteCH(MD8_Slave, transmitter, 1);
                    break;
                case TransmitterWrite.TransmitterCH2:
                    Log = "[CH2設定情報]";
                    SendMessageData = m_modbusCommand.SendWriteCH(MD8_Slave, transmitter, 2);
                    break;
                default:
                    return false;
            }
            // The wr argument reaches only DebugLog, whose body is empty, so "Read" here changes
            // nothing. The reply kind is taken from modbusSerial.ReceiveState.
            return ReceiveWait(SendMessageData, Log, "Read");
        }
        /// <summary>
        /// 端末収録部 取得
        /// </summary>
        /// <param name="type"></param>
        /// <param name="transmitter"></param>
        /// <returns></returns>
        private bool SendSetTransmitterRead(TransmitterRead type, TransmitterData transmitter)
        {
            byte[] SendMassageData;
            string Log = string.Empty;
            // The parser fills the caller's transmitter through m_transmitter.
            m_transmitter = transmitter;
            switch (type)
            {
                case TransmitterRead.TransmitterInfo1:
                    Log = "[端末収録設定情報1]";
                    SendMassageData = m_modbusCommand.SendReadTransmitterInfo1(MD8_Slave);
                    break;
                case TransmitterRead.TransmitterInfo2:
                    Log = "[端末収録設定情報2]";
                    SendMassageData = m_modbusCommand.SendReadTransmitterInfo2(MD8_Slave);
                    break;
                case TransmitterRead.TransmitterCH1:
                    Log = "[CH1設定情報1]";
                    SendMassageData = m_modbusCommand.SendReadCH(MD8_Slave, 1);
                    break;
                case TransmitterRead.TransmitterCH2:
                    Log = "[CH2設定情報]";
                    SendMassageData = m_modbusCommand.SendReadCH(MD8_Slave, 2);
                    break;
                default:
                    // Unlisted kinds return true without sending. This lets TransmitterDataRead
                    // pass over CH3 and CH4 when ChNum covers them.
                    return true;
            }
            return ReceiveWait(SendMassageData, Log, "Read");
        }

        /// <summary>
        /// 無線通信経路読み込み
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="lstroot"></param>
        /// <returns></returns>
        public bool RootingRead(int terminal, List<ExTreeNode[]> _lstroot)
        {
            // Reads one numbered route into _lstroot through m_lstroot.
            bool b = SendRootingRead(terminal, _lstroot);
            if (!b)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 無線通信経路読み込み
        /// </summary>
        /// <param name="_lstroot"></param>
        /// <returns></returns>
        public bool RootingAllRead(int readcount, List<ExTreeNode[]> _lstroot)
        {
            bool b;
            int readterminalcount;
            // Routes are numbered from 1, so a readcount of 3 reads routes 1, 2 and 3. Zero reads
            // nothing and returns true.
            for (int count = 0; count < readcount; count++)
            {
                readterminalcount = count + 1;
                b = SendRootingRead(readterminalcount, _lstroot);
                if (!b)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 無線通信経路書き込み
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="_nod"></param>
        /// <returns></returns>
        public bool RootingWrite(int terminal, ExTreeNode[] _nod)
        {
            bool iseeprom = false;
            // Wrapper for callers that do not need to know whether EEPROM was used.
            return RootingWrite(terminal, _nod, ref iseeprom);
        }
        /// <summary>
        /// 無線通信経路書き込み
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="_nod"></param>
        /// <returns></returns>
        public bool RootingWrite(int terminal, ExTreeNode[] _nod, ref bool iseeprom)
        {
            bool b = false;
            bool e = false;
            // The EEPROM path is chosen only when Version is 1 and some node's transmitter Type is
            // 16 or more. iseeprom is only ever set to true here, so in RootingAllWrite it stays
            // true once any route needs EEPROM. An empty _nod takes the normal path.
            for (int j = 0; j < _nod.Length; j++)
            {
                if (Version == 1)
                {
                    int type = _nod[j].Transmitter.Type;
                    if (type >= 16)
                    {
                        b = true;
                        iseeprom = true;
                        break;
                    }
                }
            }

            if (!b)
            {
                // Normal path: one route write carrying the nodes with their types.
                e = SendRootingWrite(terminal, _nod);
                if (!e)
                {
                    return false;
                }
            }
            else
            {
                //EEPROMにデータを登録するときにはカウンターなどを登録するためにすべてを書き込む必要がある
                //受信器登録経路登録EEPROMはRAMにもおくられるため一度初期化をかけないといけない
                //
                e = SendRootingWriteNoType(terminal, _nod);
                // The EEPROM path first writes the route without types, and writes the EEPROM copy
                // only if that succeeds.
                if (!e)
                {
                    return false;
                }
                e = SendRootingWriteEEPROM(terminal, _nod);
                if (!e)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 無線通信経路書き込み
        /// </summary>
        /// <param name="writecount"></param>
        /// <param name="_nod"></param>
        /// <returns></returns>
        public bool RootingAllWrite(int writecount, List<ExTreeNode[]> _nod)
        {
            bool b;
            bool iseeprom = false;
            // Route numbers run from 1 to writecount. Positions beyond _nod.Count receive an empty
            // route; for example, writecount 5 with two lists writes routes 1 and 2 from the lists
            // and clears routes 3 to 5.
            for (int count = 0; count < writecount; count++)
            {
                int readterminalcount = count + 1;
                if (count < _nod.Count)
                {
                    b = RootingWrite(readterminalcount, _nod[count], ref iseeprom);
                    if (!b)
                    {
                        return false;
                    }
                }
                else
                {
                    b = SendRootingWrite(readterminalcount);
                    if (!b)
                    {
                        return false;
                    }
                }
            }
            // EEPROM bookkeeping runs once, after all routes, if any route went to EEPROM.
            if (iseeprom)
            {
                //機器情報クリアEEPROM
                int count = Convert.ToInt32(Math.Ceiling((double)(60) / (double)RetryNum));

                // Clears 60 entries in chunks of RetryNum: ceil(60 / 12) gives 5 requests starting
                // at 1, 13, 25, 37 and 49, each 12 long. The else branch shortens a final
                // remainder if the total were not a multiple.
                int terminallength = 60;
                for (int i = 0; i < count; i++)
                {
                    int index = 1 + (i * RetryNum);
                    int length;
                    if (terminallength > RetryNum)
                    {
                        length = RetryNum;
                    }
                    else
                    {
                        length = terminallength;
                    }

                    b = SendEquipmentInfoWriteEEPROM(index, length);
                    if (!b)
                    {
                        return false;
                    }
                    terminallength = terminallength - RetryNum;
                }
                //無線経路端末数EEPROM
                b = SendTerminalNumWriteEEPROM(_nod.Count);
                if (!b)
                {
                    return false;
                }
                //総端末台数EEPROM
                b = SendToralTerminalNumWriteEEPROM(0);
                if (!b)
                {
                    return false;
                }
            }
            return true;
        }


        /// <summary>
        /// 経路未登録端末情報書き込み
        /// </summary>
        /// <param name="_Notransmitter"></param>
        /// <returns></returns>
        public bool NoRootingWrite(TransmitterData[] _Notransmitter)
        {
            bool b;
            bool iseeprom = false;
            int enablenos = 0;
            // Slots are numbered from 1. When Version is 1, bits 16 to 23 of the ID pick the
            // store: 16 or more goes to EEPROM, so an ID of 0x120005 gives 0x12, which is 18.
            // enablenos counts IDs other than NoTransmitterID, and only when Version is 1.
            for (int count = 0; count < _Notransmitter.Length; count++)
            {
                bool eeprom = false;
                if (Version == 1)
                {
                    int type = (_Notransmitter[count].ID >> 16) & 0xFF;
                    if (type >= 16)
                    {
                        eeprom = true;
                        iseeprom = true;
                    }
                    if (_Notransmitter[count].ID != NoTransmitterID)
                    {
                        enablenos++;
                    }
                }
                if (!eeprom)
                {
                    b = SendNoRootingWrite(count + 1, _Notransmitter[count]);
                    if (!b)
                    {
                        return false;
                    }
                }
                else
                {
                    b = SendNoRootingWriteEEPROM(count + 1, _Notransmitter[count]);
                    if (!b)
                    {
                        return false;
                    }
                }
            }
            // The EEPROM count of unregistered terminals is written once, after all slots.
            if (iseeprom)
            {
                b = SendNoRegNumWriteEEPROM(enablenos);
                if (!b)
                {
                    return false;
                }
            }
            return true;
        }
        public bool NoneRootingRead(ExTreeNode[] _Notransmitter)
        {
            // Each slot gets a fresh node that is filled through m_transmitter. A failure sets
            // that slot to null and returns; earlier slots keep their read nodes and later slots
            // keep their old contents.
            for (int count = 0; count < _Notransmitter.Length; count++)
            {
                _Notransmitter[count] = new ExTreeNode();
                bool b = SendNoRootingRead(count + 1, _Notransmitter[count].Transmitter);
                if (!b)
                {
                    _Notransmitter[count] = null;
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// マニュアル通信送信器登録
        /// </summary>
        /// <param name="_lstroot"></param>
        /// <returns></returns>
        public bool ManualRootingWrite(ExTreeNode[] _lstroot)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            Log = "[マニュアル通信経路登録]";
            // The whole node array goes into one frame.
            SendMessageData = m_modbusCommand.SendWriteManual(MD8_Slave, _lstroot);
            return ReceiveWait(SendMessageData, Log, "Write");
        }
        /// <summary>
        /// マニュアル通信送信器登録
        /// </summary>
        /// <param name="_lstroot"></param>
        /// <returns></returns>
        public bool ManualRootingWriteEEPROM(ExTreeNode[] _lstroot)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            Log = "[マニュアル通信経路登録EEPROM]";
            // EEPROM counterpart of ManualRootingWrite, also a single frame.
            SendMessageData = m_modbusCommand.SendWriteManualEEPROM(MD8_Slave, _lstroot);
            return ReceiveWait(SendMessageData, Log, "Write");
        }
        /// <summary>
        /// 機器情報読み込み(全取得)
        /// </summary>
        /// <param name="readcount"></param>
        /// <param name="infos"></param>
        /// <returns></returns>
        public bool ComInfoReadAll(int readcount, List<TransmitterInfo[]> infos)
        {
            bool b;
            // Reads in groups of three terminals. A readcount of 7 gives 3 requests, (1,3), (4,3)
            // and (7,1). Zero sends nothing and returns true. The last group shrinks only when
            // fewer than 3 remain.
            int count = (int)Math.Ceiling((double)readcount / 3);
            int terminalindex = 0;
            for (int i = 0; i < count; i++)
            {
                int terminallength = 3;
                if (readcount < 3)
                {
                    terminallength = readcount;
                }
                b = SendRootingComAllInfoRead(terminalindex + 1, terminallength, infos);
                if (!b)
                {
                    return false;
                }
                readcount -= 3;
                terminalindex += 3;
            }
            return true;
        }
        /// <summary>
        /// 機器情報読み込み(３台取得）
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="infos"></param>
        /// <returns></returns>
        public bool ComInfoReadOne(int terminal, List<TransmitterInfo[]> infos)
        {
            // Reads the equipment information of one terminal into infos through m_infos.
            bool b = SendRootingComInfoRead(terminal, infos);
            if (!b)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// マニュアル通信要求で得た端末の機器情報
        /// </summary>
        /// <param name="infos"></param>
        /// <returns></returns>
        public bool ComManualInfoRead(List<TransmitterInfo[]> infos)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            // The parser fills infos through m_infos.
            m_infos = infos;
            Log = "[マニュアル通信で得た機器情報]";
            SendMessageData = m_modbusCommand.SendReadManualEquipmentInfo(MD8_Slave);
            return ReceiveWait(SendMessageData, Log, "Read");
        }

        /// <summary>
        /// 通信経路 書き込み
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool SendRootingWrite(int terminal, ExTreeNode[] node)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            // The route number is written into the log prefix, so that errors name the failing
            // route.
            Log = "経路" + terminal.ToString() + ":[無線通信経路]";
            SendMessageData = m_modbusCommand.SendWriteRooting(MD8_Slave, terminal, node);
            return ReceiveWait(SendMessageData, Log, "Write");
        }
        /// <summary>
        /// 通信経路 書き込み
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool SendRootingWriteNoType(int terminal, ExTreeNode[] node)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            Log = "経路" + terminal.ToString() + ":[無線通信経路 機器種別 0x00]";
            // This variant writes the route without device types. RootingWrite sends it before the
            // EEPROM copy.
            SendMessageData = m_modbusCommand.SendWriteRootingNoType(MD8_Slave, terminal, node);
            return ReceiveWait(SendMessageData, Log, "Write");
        }
        /// <summary>
        /// 通信経路 書き込み
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        private bool SendRootingWriteEEPROM(int terminal, ExTreeNode[] node)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            Log = "経路" + terminal.ToString() + ":[無線通信経路EEPROM]";
            SendMessageData = m_modbusCommand.SendWriteRootingEEPROM(MD8_Slave, terminal, node);
            return ReceiveWait(SendMessageData, Log, "Write");
        }
        /// <summary>
        /// 通信経路 書き込み
        /// </summary>
        /// <param name="terminal"></param>
        /// <returns></returns>
        private bool SendRootingWrite(int terminal)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            // A zero-length node array makes this a route-clearing write for the given number.
            ExTreeNode[] node = new ExTreeNode[0];
            Log = "[無線通信経路]";
            SendMessageData = m_modbusCommand.SendWriteRooting(MD8_Slave, terminal, node);
            return ReceiveWait(SendMessageData, Log, "Write");
        }

        /// <summary>
        /// 通信経路 読み込み
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="_lstroot"></param>
        /// <returns></returns>
        private bool SendRootingRead(int terminal, List<ExTreeNode[]> _lstroot)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            // The parser fills the caller's list through m_lstroot.
            m_lstroot = _lstroot;
            Log = "[無線通信経路]";
            SendMessageData = m_modbusCommand.SendReadRooting(terminal, MD8_Slave);
            return ReceiveWait(SendMessageData, Log, "Read");
        }
        /// <summary>
        /// 無線経路端末数EEPROM
        /// </summary>
        /// <param name="terminalcount"></param>
        /// <returns></returns>
        private bool SendTerminalNumWriteEEPROM(int terminalcount)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            Log = "[無線通信経路端末数EEPROM]";
            // Stores the number of route terminals in EEPROM. RootingAllWrite passes _nod.Count.
            SendMessageData = m_modbusCommand.SendWriteTerminalNumEEPROM(MD8_Slave, terminalcount);
            return ReceiveWait(SendMessageData, Log, "Write");
        }
        /// <summary>
        /// 総端末台数EEPROM
        /// </summary>
        /// <param name="terminalcount"></param>
        /// <returns></returns>
        private bool SendToralTerminalNumWriteEEPROM(int terminalcount)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            Log = "[総端末台数EEPROM]";
            // RootingAllWrite always passes 0 here.
            SendMessageData = m_modbusCommand.SendWriteToralTerminalNumEEPROM(MD8_Slave, terminalcount);
            return ReceiveWait(SendMessageData, Log, "Write");
        }
        /// <summary>
        /// 機器情報クリアEEPROM
        /// </summary>
        /// <param name="terminalindex"></param>
        /// <param name="terminalcount"></param>
        /// <returns></returns>
        private bool SendEquipmentInfoWriteEEPROM(int terminalindex, int terminalcount)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            Log = "[機器情報クリアEEPROM]";
            // terminalindex is the first slot and terminalcount the number of slots to clear, for
            // example 13 and 12.
            SendMessageData = m_modbusCommand.SendWriteEquipmentInfoEEPROM(MD8_Slave, terminalindex, terminalcount);
            return ReceiveWait(SendMessageData, Log, "Write");
        }

        /// <summary>
        /// 経路未登録 書き込み
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="Notransmitter"></param>
        /// <returns></returns>
        private bool SendNoRootingWrite(int terminal, TransmitterData Notransmitter)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            Log = "[経路未登録端末]";
            // Sends one slot to the receiver without EEPROM, numbered from 1.
            SendMessageData = m_modbusCommand.SendWriteNoRegRooting(MD8_Slave, terminal, Notransmitter);
            return ReceiveWait(SendMessageData, Log, "Write");
        }
        /// <summary>
        /// 経路未登録 EEPROM書き込み
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="Notransmitter"></param>
        /// <returns></returns>
        private bool SendNoRootingWriteEEPROM(int terminal, TransmitterData Notransmitter)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            Log = "[経路未登録端末EEPROM]";
            // Same slot layout as the non-EEPROM write, used when the ID's type byte is 16 or
            // more.
            SendMessageData = m_modbusCommand.SendWriteNoRegRootingEEPROM(MD8_Slave, terminal, Notransmitter);
            return ReceiveWait(SendMessageData, Log, "Write");
        }
        /// <summary>
        /// 未登録端末数EEPROM
        /// </summary>
        /// <param name="terminalcount"></param>
        /// <returns></returns>
        private bool SendNoRegNumWriteEEPROM(int terminalcount)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            Log = "[未登録端末数EEPROM]";
            // Writes the count of IDs that differ from NoTransmitterID.
            SendMessageData = m_modbusCommand.SendWriteNoRegNumEEPROM(MD8_Slave, terminalcount);
            return ReceiveWait(SendMessageData, Log, "Write");
        }
        /// <summary>
        /// 手動端末情報登録
        /// </summary>
        /// <param name="transmitter"></param>
        /// <returns></returns>
        public bool SendTerminalWrite(TransmitterData transmitter)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            Log = "[手動送信器登録]";
            // Builds the frame from the caller's transmitter data.
            SendMessageData = m_modbusCommand.SendWriteTerminal(MD8_Slave, transmitter);
            return ReceiveWait(SendMessageData, Log, "Write");
        }
        /// <summary>
        /// 経路未登録 読み込み
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="_notransmitter"></param>
        /// <returns></returns>
        private bool SendNoRootingRead(int terminal, TransmitterData _notransmitter)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            // The parser fills _notransmitter through m_transmitter.
            m_transmitter = _notransmitter;
            Log = "[経路未登録端末]";
            SendMessageData = m_modbusCommand.SendReadNoReg(MD8_Slave, terminal);
            return ReceiveWait(SendMessageData, Log, "Read");
        }
        /// <summary>
        /// 機器情報読み込み(全取得)
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="terminallength"></param>
        /// <param name="_infos"></param>
        /// <returns></returns>
        private bool SendRootingComAllInfoRead(int terminal, int terminallength, List<TransmitterInfo[]> _infos)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            m_infos = _infos;
            // The log always names three terminals, for example 4 to 6, even when terminallength
            // is smaller.
            Log = "\n" + "\n" + "端末" + terminal.ToString() + "～" + (terminal + 2).ToString() + "機器情報" + "\r\n" + "[通信で得た機器情報全取得]";
            SendMessageData = m_modbusCommand.SendReadEquipmentAllInfo(MD8_Slave, terminal, terminallength);
            return ReceiveWait(SendMessageData, Log, "Read");
        }
        /// <summary>
        /// 機器情報読み込み(3台取得）
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="_infos"></param>
        /// <returns></returns>
        private bool SendRootingComInfoRead(int terminal, List<TransmitterInfo[]> _infos)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            m_infos = _infos;
            Log = "\n" + "\n" + "端末" + terminal.ToString() + "機器情報" + "\n" + "\n" + "[通信で得た機器情報]";
            // Reads the equipment information of one terminal into infos through m_infos.
            SendMessageData = m_modbusCommand.SendReadEquipmentInfo(MD8_Slave, terminal);
            return ReceiveWait(SendMessageData, Log, "Read");
        }

        /// <summary>
        /// 直近データ収集
        /// </summary>
        /// <param name="near"></param>
        /// <returns></returns>
        public bool LatestDataRead(int terminal, TransmitterData transmitter, BufferData.NearData near)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            // Both targets are set because the reply fills the transmitter and the near-data
            // buffer.
            m_transmitter = transmitter;
            m_near = near;
            Log = "[直近データ読み込み]";
            SendMessageData = m_modbusCommand.SendReadLatestData(terminal, MD8_Slave);
            return ReceiveWait(SendMessageData, Log, "Read");
        }

        /// <summary>
        /// モニタリングデータ読み込み
        /// </summary>
        /// <param name="terminalno"></param>
        /// <param name="terminal"></param>
        /// <returns></returns>
        public bool MonitoringData(int terminalno, ExTreeNode terminal)
        {
            BufferData.MonitorData monitor = terminal.Monitor;
            bool b;
            // Fills terminal.Monitor, and terminal.Transmitter through the shared fields.
            b = SendMonitoringInfo(terminalno, terminal.Transmitter, monitor);
            if (!b)
            {
                return false;
            }
            //バージョン
            if (monitor.Version != 0xFF)
            {
                // A version byte of 0xFF is not copied, so the transmitter keeps its stored
                // version.
                terminal.Transmitter.Version = monitor.Version;
            }
            //
            CHData[] chs = monitor.GetChs();
            for (int num = 0; num < chs.Length; num++)
            {
                // If the reply's ID differs from the node's transmitter ID, every channel is
                // disabled and ChNum becomes 0, which skips the date table below. An empty channel
                // array leaves ChNum as read.
                if (monitor.ID != terminal.Transmitter.ID)
                {
                    chs[num].Enabled = false;
                    monitor.ChNum = 0;
                }
            }
            //
            if (monitor.ChNum > 0)
            {
                // Builds six record times spaced by Sampling.TotalSec seconds, with EndDate set to
                // the sixth. For example, a 10:00 start with 60 s sampling gives 10:00 to 10:05
                // and EndDate 10:05.
                DateTime startdate = monitor.StartDate;
                monitor.RecordDate = new DateTime[6];
                for (int i = 0; i < 6; i++)
                {
                    if (i == 5)
                    {
                        monitor.EndDate = startdate;
                    }
                    monitor.RecordDate[i] = startdate;
                    TimeSpan ts = new TimeSpan(0, 0, monitor.Sampling.TotalSec);
                    startdate = startdate.Add(ts);
                }
            }
            return true;
        }
        /// <summary>
        /// モニタリング情報読み込み
        /// </summary>
        /// <param name="transmitter"></param>
        /// <returns></returns>
        private bool SendMonitoringInfo(int terminal, TransmitterData transmitter, BufferData.MonitorData monitor)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            // Both fields are set before sending so that the reply fills the caller's monitor and
            // transmitter.
            m_monitor = monitor;
            m_transmitter = transmitter;
            Log = "[モニタリング情報読み込み]";
            SendMessageData = m_modbusCommand.SendReadMonitoringInfo(terminal, MD8_Slave);
            return ReceiveWait(SendMessageData, Log, "Read");
        }

        /// <summary>
        /// 警報解除
        /// </summary>
        /// <returns></returns>
        public bool WarningRelease()
        {
            ReceiverData RD = new ReceiverData();
            // The release frame takes no receiver fields, so a fresh ReceiverData only satisfies
            // the signature.
            return SendSetWrite(ReceiverWrite.WarningRelease, RD);
        }

        /// <summary>
        /// 警報出力
        /// </summary>
        /// <returns></returns>
        public bool WarningAbnormalityOutput()
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            Log = "[機器異常警報出力]";
            // The flag true selects output and false selects release in the same frame builder.
            SendMessageData = m_modbusCommand.SendWriteWarningOutput(MD8_Slave, true);
            return ReceiveWait(SendMessageData, Log, "Write");
        }
        /// <summary>
        /// 警報解除
        /// </summary>
        /// <returns></returns>
        public bool WarningAbnormalityRelease()
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            Log = "[機器異常警報解除]";
            SendMessageData = m_modbusCommand.SendWriteWarningOutput(MD8_Slave, false);
            return ReceiveWait(SendMessageData, Log, "Write");
        }
        /// <summary>
        /// 警報データ読み込み
        /// </summary>
        /// <param name="terminalno"></param>
        /// <param name="terminal"></param>
        /// <returns></returns>

        public bool WarningData(int terminalno, ExTreeNode terminal)
        {
            BufferData.WarningData warning = terminal.Warning;
            //警報情報読み込み1
            bool b;
            // Fills terminal.Warning through m_warning. Unlike MonitoringData, the transmitter
            // version is not updated.
            b = ReadWarningInfo(terminalno, warning);
            if (!b)
            {
                return false;
            }

            //不要なCHの無効
            CHData[] chs = warning.GetChs();
            for (int num = 0; num < chs.Length; num++)
            {
                // An ID mismatch disables every channel and sets ChNum to 0, so no record dates
                // are built.
                if (warning.ID != terminal.Transmitter.ID)
                {
                    chs[num].Enabled = false;
                    warning.ChNum = 0;
                }
            }

            if (warning.ChNum > 0)
            {
                // Same six-entry table as MonitoringData: the sixth time also becomes EndDate.
                DateTime startdate = warning.StartDate;
                warning.RecordDate = new DateTime[6];
                for (int i = 0; i < 6; i++)
                {
                    if (i == 5)
                    {
                        warning.EndDate = startdate;
                    }
                    warning.RecordDate[i] = startdate;
                    TimeSpan ts = new TimeSpan(0, 0, warning.Sampling.TotalSec);
                    startdate = startdate.Add(ts);
                }
            }
            return true;
        }
        /// <summary>
        /// 警報情報読み込み1
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="_warning"></param>
        /// <returns></returns>
        private bool ReadWarningInfo(int terminal, BufferData.WarningData _warning)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            // The parser fills the caller's warning object through m_warning.
            m_warning = _warning;
            Log = "[警報情報1]";
            SendMessageData = m_modbusCommand.SendReadWarningInfo1(MD8_Slave, terminal);
            return ReceiveWait(SendMessageData, Log, "Read");
        }
        /// <summary>
        /// 全収録データ削除
        /// </summary>
        /// <returns></returns>
        public bool LogDataBufferAllDelete()
        {
            bool b;
            BufferData.LogData _log = new BufferData.LogData();
            // Three rounds of delete then switch, on a throwaway LogData that only receives parser
            // output.
            for (int i = 0; i < 3; i++)
            {
                b = LogDataBufferDelete(_log);
                if (!b)
                {
                    return false;
                }
                b = LogDataBufferChange(_log);
                if (!b)
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 収録データ読み込み
        /// </summary>
        /// <returns></returns>
        public bool GetLogData(BufferData.LogData templog, BufferData.LogData log, ProgressBar prog, Label lbl, int id, ref string _ids, frmMenu menu)
        {
            //バッファ読み込み
            //読み込んだデータのIDが目的のIDでなければ切り替えて繰り返して
            //IDが一致していればデータ収集して削除
            bool b;

            //1台目2台目3台目読み切るまでの回数
            int ret = 3;
            // Up to three buffer-info reads. A mismatching ID switches the buffer and appends that
            // ID and buffer number to _ids, and a match stops the loop. On the third mismatch the
            // buffer is still switched.
            for (int i = 0; i < ret; i++)
            {
                //
                b = LogDataInfoRead(templog);
                if (!b)
                {
                    return false;
                }
                if (templog.ID == id)
                {
                    break;
                }
                else
                {
                    DebugText("\r\n" + "\r\n" + "収録バッファ不一致ID:" + templog.ID.ToString("X") + "\r\n" + "\r\n");
                    b = LogDataBufferChange(templog);
                    if (!b)
                    {
                        return false;
                    }
                    _ids += "ID:" + templog.ID.ToString("X") + "/バッファNo:" + templog.BufferNum.ToString() + "\r\n";
                }
            }
            // No buffer held the wanted ID after three checks, so the method returns true with log
            // unchanged.
            if (templog.ID != id)
            {
                return true;
            }

            // Reads the buffer unique ID into templog before collecting, only when the detailed
            // version is 534 or more.
            if (DetailedVersion >= 534)
            {
                b = LogDataBufferUniqueID(templog);
                if (!b)
                {
                    return false;
                }
                DebugText("\r\n" + "\r\n" + "バッファユニークID前：" + templog.BufferUniqueID.ToString() + "\r\n");
            }


            //同一端末で複数バッファにあるとき平気なDataNumとIDは保持しないといけない
            log.ID = templog.ID;
            // DataNum accumulates across calls for the same terminal, while the other fields are
            // overwritten with the latest buffer's values.
            log.DataNum = (ushort)(log.DataNum + templog.DataNum);
            log.ChNum = templog.ChNum;
            log.Sampling = templog.Sampling;
            log.StartDate = templog.StartDate;
            log.LossStartNum = templog.LossStartNum;
            // When LossStartNum is above 0, LossNum = DataNum - LossStartNum + 1; for example, 100
            // and 91 give 10. With log.Retry above 0, those 10 are removed from both counts,
            // leaving templog.DataNum at 90.
            if (templog.LossStartNum > 0)
            {
                log.LossNum = (ushort)(templog.DataNum - templog.LossStartNum + 1);
                if (log.Retry > 0)
                {
                    log.DataNum = (ushort)(log.DataNum - (templog.DataNum - templog.LossStartNum + 1));
                    templog.DataNum = (ushort)(templog.DataNum - (templog.DataNum - templog.LossStartNum + 1));
                }
            }
            //
            CHData[] chs = log.GetChs();
            //ただのラベル名を保持しておく 表示前
            string labeltext = string.Empty;
            // The original label text is kept, so each channel's suffix is added to it rather than
            // to the previous suffix.
            if (lbl != null)
            {
                labeltext = lbl.Text;
            }
            // Above 2000 entries, the addition is undone and true is returned without reading,
            // deleting or switching the buffer.
            if (templog.DataNum > 2000)
            {
                log.DataNum -= templog.DataNum;
                return true;
            }
            for (int num = 0; num < chs.Length; num++)
            {
                // Channels below log.ChNum are enabled, their information is read, then their data
                // is read; the rest are disabled without requests.
                if (num < log.ChNum)
                {
                    chs[num].Enabled = true;
                    //CH情報
                    b = LogDataChInfoRead(num + 1, chs[num]);
                    if (!b)
                    {
                        return false;
                    }
                    int _totalnum = templog.DataNum;
                    int logno = 0;
                    int logcount = 0;
                    // The progress reset needs both prog and lbl, and runs through p_owner.Invoke,
                    // so p_owner must be set when they are passed.
                    if (prog != null && lbl != null)
                    {
                        this.p_owner.Invoke((MethodInvoker)delegate ()
                        {
                            prog.Maximum = _totalnum;
                            prog.Value = 0;
                            lbl.Text = labeltext + " CH" + (num + 1).ToString();
                        });
                    }
                    // Reads in chunks of up to 77 entries. 200 entries, for example, gives 77, 77
                    // and 46 at offsets 0, 77 and 154.
                    while (_totalnum > 0)
                    {
                        int _num;
                        //１回で77データ貰う 2復くらいダメだった
                        if (_totalnum >= 77)
                        {
                            _num = 77;
                            _totalnum -= 77;
                        }
                        else
                        {
                            _num = _totalnum;
                            _totalnum = 0;
                        }
                        //
                        if (logcount % 10 == 0)
                        {
                            // On chunks 0, 10, 20 and so on, menu.FlagProcess runs first. False
                            // aborts the whole collection with false; otherwise there is a 100 ms
                            // pause and pending UI events are processed.
                            b = menu.FlagProcess();
                            if (!b)
                            {
                                return false;
                            }
                            System.Threading.Thread.Sleep(100);
                            Application.DoEvents();
                        }

                        //
                        b = LogDataRead(chs[num], num + 1, logno, _num);
                        if (!b)
                        {
                            return false;
                        }
                        //
                        if (prog != null)
                        {
                            this.p_owner.Invoke((MethodInvoker)delegate ()
                            {
                                // Progress is capped so that Value never passes Maximum.
                                if (prog.Value + _num <= prog.Maximum)
                                {
                                    prog.Value += _num;
                                }
                            });
                        }

                        logno += _num;
                        logcount++;
                        Application.DoEvents();
                    }
                }
                else
                {
                    chs[num].Enabled = false;
                }
            }

            if (log.ChNum > 0)
            {
                DateTime startdate = log.StartDate;
                // Timestamps are added only for a start date of 2000-01-01 or later. For example,
                // 12:00 with 600 s sampling and 3 entries gives 12:00, 12:10 and 12:20. An earlier
                // start date removes this buffer's count from log.DataNum again.
                if (startdate >= DateTime.Parse("2000/01/01 00:00:00"))
                {
                    for (int i = 0; i < templog.DataNum; i++)
                    {
                        log.LogRecordDate.Add(startdate);
                        TimeSpan ts = new TimeSpan(0, 0, log.Sampling.TotalSec);
                        startdate = startdate.Add(ts);
                    }
                }
                else
                {
                    log.DataNum -= templog.DataNum;
                }
            }
            else
            {
                // With no channels, this buffer's count is removed from log.DataNum.
                log.DataNum -= templog.DataNum;
            }


            if (DetailedVersion >= 534)
            {
                // After collection, the unique ID is read into log rather than templog, for the
                // same version condition.
                b = LogDataBufferUniqueID(log);
                if (!b)
                {
                    return false;
                }
                DebugText("\r\n" + "\r\n" + "バッファユニークID後：" + log.BufferUniqueID.ToString() + "\r\n");
            }
            // The buffer is deleted only after its data has been taken, then switched to the next
            // buffer.
            b = LogDataBufferDelete(templog);
            if (!b)
            {
                return false;
            }
            b = LogDataBufferChange(templog);
            if (!b)
            {
                return false;
            }
            return true;
        }

        public bool LogDataBufferUniqueID(BufferData.LogData _log)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            m_log = _log;
            Log = "[収録データバッファユニークID]";
            // Fills _log.BufferUniqueID through m_log.
            SendMessageData = m_modbusCommand.SendReadLogBufferUniqueID(MD8_Slave);
            return ReceiveWait(SendMessageData, Log, "Read");
        }
        /// <summary>
        /// 収録データバッファ削除
        /// </summary>
        /// <param name="_log"></param>
        /// <returns></returns>
        public bool LogDataBufferDelete(BufferData.LogData _log)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            m_log = _log;
            Log = "[収録データバッファ削除]";
            SendMessageData = m_modbusCommand.SendReadLogBufferDelete(MD8_Slave);
            // Deletes the buffer currently selected in the receiver.
            return ReceiveWait(SendMessageData, Log, "Read");
        }
        /// <summary>
        /// 収録データバッファ切り替え
        /// </summary>
        /// <param name="_log"></param>
        /// <returns></returns>
        public bool LogDataBufferChange(BufferData.LogData _log)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            m_log = _log;
            Log = "[収録データバッファ切替]";
            SendMessageData = m_modbusCommand.SendReadLogBufferChange(MD8_Slave);
            // Moves the receiver on to its next buffer. GetLogData relies on this to cycle through
            // up to three buffers.
            return ReceiveWait(SendMessageData, Log, "Read");
        }


        /// <summary>
        /// 収録データ情報読み込み
        /// </summary>
        /// <param name="_log"></param>
        /// <returns></returns>
        public bool LogDataInfoRead(BufferData.LogData _log)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            m_log = _log;
            Log = "[収録データ情報]";
            // Fills the ID, DataNum, ChNum, Sampling, StartDate and loss fields of _log through
            // m_log.
            SendMessageData = m_modbusCommand.SendReadLogDataInfo(MD8_Slave);
            return ReceiveWait(SendMessageData, Log, "Read");
        }
        /// <summary>
        /// 収録データCH情報読み込み
        /// </summary>
        /// <param name="chno"></param>
        /// <param name="ch"></param>
        /// <returns></returns>
        public bool LogDataChInfoRead(int chno, CHData ch)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            m_ch = ch;
            Log = "[収録データCH情報]";
            // Fills the channel information of one channel, numbered from 1, into ch through m_ch.
            SendMessageData = m_modbusCommand.SendReadLogDataChInfo(MD8_Slave, chno);
            return ReceiveWait(SendMessageData, Log, "Read");
        }
        /// <summary>
        /// 収録データ読み込み
        /// </summary>
        /// <param name="ch"></param>
        /// <param name="chnum"></param>
        /// <returns></returns>
        public bool LogDataRead(CHData ch, int chnum, int no, int length)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            m_ch = ch;
            Log = "[収録データ]";
            // no is the entry offset and length the entry count, for example 77 and 77 for the
            // second chunk.
            SendMessageData = m_modbusCommand.SendReadLogData(MD8_Slave, chnum, no, length);
            return ReceiveWait(SendMessageData, Log, "Read");
        }

        /// <summary>
        /// ループバックテスト
        /// </summary>
        /// <returns></returns>
        private bool SendSetLoopBackTest()
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            Log = "[ループバックテスト]";
            // Like the LoopBack case in SendSetRead, stores the request length on the serial
            // object before sending.
            SendMessageData = m_modbusCommand.SendLoopBackTest(MD8_Slave);
            modbusSerial.pWriteRcvLength = SendMessageData.Length;
            return ReceiveWait(SendMessageData, Log, "Write");
        }

        public bool TimeOutExe()
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            Log = "[タイムアウト]";
            // Sends the timeout command with no parameters besides the device address.
            SendMessageData = m_modbusCommand.SendWriteTimeOut(MD8_Slave);
            return ReceiveWait(SendMessageData, Log, "Write");
        }

        public bool Reset()
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            Log = "[リセット]";
            // Sends the reset command with no parameters besides the device address.
            SendMessageData = m_modbusCommand.SendWriteReset(MD8_Slave);
            return ReceiveWait(SendMessageData, Log, "Write");
        }
        /// <summary>
        /// 警報テスト
        /// </summary>
        /// <param name="terminal"></param>
        /// <returns></returns>
        public bool WarningTest(int terminal, int warning)
        {
            ReceiverData receiver = new ReceiverData();
            bool b = SendWarningTest(terminal, warning);
            if (!b)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 警報テスト
        /// </summary>
        /// <param name="terminal"></param>
        /// <param name="warning"></param>
        /// <returns></returns>
        private bool SendWarningTest(int terminal, int warning)
        {
            byte[] SendMessageData;
            string Log = string.Empty;
            Log = "[警報テスト]";
            // The terminal number and warning code both go into the frame.
            SendMessageData = m_modbusCommand.SendWarningTest(MD8_Slave, terminal, warning);
            return ReceiveWait(SendMessageData, Log, "Write");
        }

        //
        private frmCommand m_frmcom;
        private frmTriggerWatch m_frmTrigger;
        public frmCommand p_frmcom
        {
            get { return m_frmcom; }
            set { m_frmcom = value; }
        }
        public frmTriggerWatch p_frmTrigger
        {
            get { return m_frmTrigger; }
            set { m_frmTrigger = value; }
        }
        /// <summary>
        /// GUIへの通信ログの表示
        /// </summary>
        /// <param name="text"></param>
        private delegate void DebugWrite(string text);
        private delegate DialogResult ComErrorMessage2(Message.Select msgselect, string title, string msg);
        public void DebugText(string text)
        {
            // Forwards with isdebug true.
            DebugText(text, true);
        }
        public void DebugText(string text, bool isdebug)
        {
            {
                // Text is sent only when the command form exists and is visible, and is dropped
                // otherwise. BeginInvoke queues the write on the form's thread without waiting for
                // it.
                if (m_frmcom != null)
                {
                    if (m_frmcom.Visible)
                    {
                        m_frmcom.BeginInvoke(new DebugWrite(m_frmcom.WrieLine), new object[1]
                        {
                        text
                        });
                    }
                }
            }
        }
        /// <summary>
        /// GUIへの通信ログの保存
        /// </summary>
        /// <param name="filepath"></param>
        public void SaveText(string filepath)
        {
            {
                // The file path goes to the command form's SaveText under the same visibility
                // condition, so nothing is saved while the form is hidden.
                if (m_frmcom != null)
                {
                    if (m_frmcom.Visible)
                    {
                        m_frmcom.BeginInvoke(new DebugWrite(m_frmcom.SaveText), new object[1]
                        {
                        filepath
                        });
                    }
                }
            }
        }

        //
        private void DebugTrigger(string text)
        {
            // Stamps the text with the current time as the send time.
            DebugTrigger(text, System.DateTime.Now.ToString());
        }
        private void DebugTrigger(string text, string strdatetime)
        {
            {
                // Each entry is prefixed with its send time and queued to the trigger window only
                // while that window exists and is visible.
                if (m_frmTrigger != null)
                {
                    if (m_frmTrigger.Visible)
                    {
                        //
                        m_frmTrigger.BeginInvoke(new DebugWrite(m_frmTrigger.TriggerText), new object[1]
                        {
                            "トリガ送信時刻:" + strdatetime + "\r\n"+
                            text
                        });
                    }
                }
            }
        }

        private void DebugTerminalStatus(string text)
        {
            {
                // Status entries go to the trigger window's separate status view under the same
                // visibility condition.
                if (m_frmTrigger != null)
                {
                    if (m_frmTrigger.Visible)
                    {
                        //
                        m_frmTrigger.BeginInvoke(new DebugWrite(m_frmTrigger.TerminalStatusText), new object[1]
                        {
                        text
                        });
                    }
                }
            }
        }



        //
        private bool m_ReceiveOk = false;
        /// <summary>
        /// m_ReceiveOk marks a completed reply and m_CrcOk whether ModbusCommand accepted it.
        /// ReceiveLoop sets both, and ReceiveWait clears them before each send.
        /// </summary>
        private bool m_CrcOk = false;

        /// <summary>
        /// データ送信を行い結果待ち
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private bool ReceiveWait(byte[] data, string _Log, string wr)
        {
            // Returns true after an accepted reply, and also after an exception reply. Returns
            // false on open failure, send failure, lost port, end request, exhausted attempts,
            // failed close or any exception.
            int retry = 0;
            string text = string.Empty;
            bool isTimeOut = false;
            try
            {
                // Clears leftover receive state before opening, so that bytes from an earlier
                // exchange are not parsed as this reply.
                modbusSerial.ComDataInit();

                //
                if (PortOpen(m_pc) == false)
                {
                    return false;
                }

                //
                DebugLog(data, _Log, wr);

                //
                DateTime endTime = System.DateTime.Now;
                endTime = endTime.AddMilliseconds(m_timeout * 1000);

                //
                while (retry < m_retrycount)
                {
                    //
                    if (IsPortErrorCheck(_Log) == false)
                    {
                        //ポートが切れていたらあきらめる
                        return false;
                    }

                    //
                    m_ReceiveOk = false;
                    m_CrcOk = false;
                    // A failed send closes the port and returns at once, without further attempts.
                    bool sendok = modbusSerial.SendData(data, data.Length);
                    if (!sendok)
                    {
                        PortClose();
                        return false;
                    }
                    //
                    endTime = System.DateTime.Now;
                    endTime = endTime.AddMilliseconds(m_timeout * 1000);
                    isTimeOut = false;
                    // Polls every millisecond until a reply completes or the per-attempt deadline
                    // passes, processing UI events between polls.
                    while (!m_ReceiveOk)
                    {
                        ReceiveLoop();
                        Thread.Sleep(1);
                        if (System.DateTime.Now > endTime)
                        {
                            isTimeOut = true;
                            break;
                        }
                        Application.DoEvents();
                    }
                    // An accepted reply ends the loop. A rejected one clears the receive state and
                    // counts as an attempt, so the same frame is sent again.
                    if (m_ReceiveOk)
                    {
                        if (m_CrcOk == true)
                        {
                            break;
                        }
                        modbusSerial.ComDataInit();
                        m_CrcOk = true;
                    }
                    else
                    {
                        //
                        if (isTimeOut)
                        {
                            // The timeout line goes to the command window, and the receive state
                            // is reset before the resend.
                            DebugText("TimeOut" + "\r\n");
                            //タイムアウト時は受信状態を初期化して再送する
                            modbusSerial.ComDataInit();
                        }
                        //終了要求があればポートを閉じて抜ける
                        if(m_isEnd) 
                        {
                            PortClose();
                            return false;
                        }
                    }
                    // Counts both timed-out and rejected attempts toward the limit.
                    retry++;
                    //
                    Application.DoEvents();
                }
                //
                if (!PortClose())
                {
                    // The port is closed before any result is examined, and a failed close makes
                    // the exchange fail.
                    return false;
                }
                //
                if (retry >= m_retrycount)
                {
                    // All attempts were used without an accepted reply, so the failure is reported
                    // as a timeout.
                    TimeOutError(_Log);
                    return false;
                }
                //
                if (!m_CrcOk)
                {
                    CRCError(_Log);
                    return false;
                }
                //
                if (m_errmsg != string.Empty)
                {
                    // For an exception reply, the dialog and command-window entry depend on
                    // m_isErrorMessage. The file log is always written, and the method returns
                    // true so the caller reads m_errmsg.
                    if (m_isErrorMessage == true)
                    {
                        //
                        DebugText("\r\n" + "例外エラー" + "\r\n" + _Log + "\r\n" + m_errmsg);
                        m_msg.MessageShow(Message.Select.ComException, string.Empty, _Log);
                    }
                    //
                    string data_string = string.Empty;
                    for (int i = 0; i < data.Length; i++)
                    {
                        // Each request byte is written as unpadded lowercase hex, so bytes 1 and 3
                        // become "0x1 0x3".
                        data_string += "0x" + string.Format("{00}", Convert.ToString(data[i], 16)) + " ";
                    }
                    m_comlog.LogWrite("ReceiveWait", "/* 例外エラー */\n" + _Log + "\n" + m_errmsg + "\n" + data_string + "\n");
                    return true;
                }
            }
            catch (ObjectDisposedException)
            {
                // Exceptions give false with no dialog or log entry.
                return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // Every exit, including early returns, waits 10 ms before handing control back.
                Thread.Sleep(10);
            }
            return true;
        }
        /// <summary>
        /// タイムアウトエラー
        /// </summary>
        /// <param name="_log"></param>
        private void TimeOutError(string _log)
        {
            // The command-window line is always written. The file log and dialog follow only when
            // error messages are enabled.
            DebugText("\r\n/* 通信タイムアウト */\r\n");
            if (m_isErrorMessage == true)
            {
                m_comlog.LogWrite("ReceiveWait", "/* 通信タイムアウト */\n" + _log);
                try
                {
                    // With the message-type flag set and an owner present, a frmMessage is shown
                    // through BeginInvoke. Otherwise m_msg shows the communication-error message
                    // on p_owner.
                    if (m_isMessageType)
                    {
                        if (p_owner != null)
                        {
                            frmMessage _frm = new frmMessage();
                            _frm.Owner = p_owner;
                            //パソコンと受信器間で通信待ちにならないようにBeginInvokeで表示
                            p_owner.BeginInvoke((MethodInvoker)delegate ()
                            {
                                _frm.ErrorMessageShow("通信エラーが発生しました\n受信器を再起動またはリセットして下さい。", "通信エラー", MessageBoxIcon.Warning);
                            });
                        }
                    }
                    else
                    {
                        // With p_owner null, this BeginInvoke throws, and the empty catch below
                        // absorbs it.
                        m_msg.p_Ownerform = p_owner;
                        p_owner.BeginInvoke(new ComErrorMessage2(m_msg.MessageShow), new object[] { Message.Select.ComError, string.Empty, _log });
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// CRCエラー
        /// </summary>
        /// <param name="_log"></param>
        private void CRCError(string _log)
        {
            // Same pattern as TimeOutError, but with the CRC error text and the ComCrcError
            // selection.
            DebugText("/* CRCエラー */" + "\r\n");
            {
                try
                {
                    if (m_isErrorMessage == true)
                    {
                        m_comlog.LogWrite("ReceiveWait", ("/* CRCエラー */" + "\n" + _log));
                        if (m_isMessageType)
                        {
                            if (p_owner != null)
                            {
                                frmMessage _frm = new frmMessage();
                                _frm.Owner = p_owner;
                                p_owner.BeginInvoke((MethodInvoker)delegate ()
                                {
                                    _frm.ErrorMessageShow("通信エラーが発生しました(CRCエラー)", "通信エラー", MessageBoxIcon.Warning);
                                });
                            }
                        }
                        else
                        {
                            frmMessage _frm2 = new frmMessage();
                            _frm2.Owner = p_owner;
                            p_owner.BeginInvoke((MethodInvoker)delegate ()
                            {
                                m_msg.MessageShow(Message.Select.ComCrcError, string.Empty, _log);
                            });
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// 受信データの取得及びモード別クラスへの書き込み
        /// </summary>
        private void ReceiveLoop()
        {
            // Clearing the text on every poll means only an exception reply leaves text behind.
            m_errmsg = string.Empty;
            string text = string.Empty;

            switch (modbusSerial.ReceiveState)
            {
                case ReceiveReadFinish:
                    // A read reply is parsed into every target field by ref. The result becomes
                    // m_CrcOk, and the receive state is reset so that the next request starts
                    // clean.
                    m_CrcOk = m_modbusCommand.ReadComReceive(modbusSerial.RcvData(), modbusSerial.RcvCount,
            ref m_receiver,ref m_transmitter,ref m_ch, ref m_log,ref m_near, ref m_warning, ref m_monitor, 
            ref m_lstroot, ref m_terminals, ref m_flag, ref m_infos);
                    modbusSerial.ComDataInit();
                    m_ReceiveOk = true;
                    break;
                case ReceiveWriteFinish:
                    // A write acknowledgement is only checked, not parsed into any target.
                    m_CrcOk = m_modbusCommand.WriteComRecive(modbusSerial.RcvData(), modbusSerial.RcvCount);
                    modbusSerial.ComDataInit();
                    m_ReceiveOk = true;
                    break;
                case ReceiveLoopBackFinish:
                    m_CrcOk = m_modbusCommand.LoopBackRecive(modbusSerial.RcvData(), modbusSerial.RcvCount);
                    modbusSerial.ComDataInit();
                    m_ReceiveOk = true;
                    break;
                case ReceiveException:
                    // An exception reply is checked, and its text goes into m_errmsg for
                    // ReceiveWait to report.
                    m_CrcOk = m_modbusCommand.ErrorRecive(modbusSerial.RcvData(), modbusSerial.RcvCount, ref m_errmsg);
                    modbusSerial.ComDataInit();

                    m_ReceiveOk = true;
                    break;
                default:
                    break;
            }
        }

        //
        private void DebugLog(byte[] data, string Log, string wr)
        {
        }

        /// <summary>
        /// SntpサーバーからPCの時間を取得し保持する
        /// </summary>
        /// <param name="_pc"></param>
        public bool GetDateTime(PCData _pc)
        {
            // Sync runs only when both ClockSync and SntpCompensation are set. Otherwise _pc.Clock
            // is untouched and the method returns true.
            if (_pc.ClockSync == true)
            {
                if (_pc.SntpCompensation == true)
                {
                    DateTime dt = new DateTime();
                    /* Sntpサーバーから時間を取得 */
                    clsSntpClient sntpClient = new clsSntpClient(_pc.SntpPrimary);
                    //
                    if (sntpClient.GetCurrentTime(ref dt) == true)
                    {
                        /* 時間取得成功 */
                        _pc.Clock = dt;
                    }
                    else
                    {
                        // The secondary server is tried only after the primary fails.
                        sntpClient.Server = _pc.SntpSecondary;
                        //
                        if (sntpClient.GetCurrentTime(ref dt) == true)
                        {
                            /* 時間取得成功 */
                            _pc.Clock = dt;
                        }
                        else
                        {
                            // When both servers fail, a warning is shown, the PC's own time is
                            // used, and the method returns false.
                            m_msg.MessageShowDefault1(null, "Sntpサーバーから時刻が取得できませんでした。" + "\n" + "PCの時刻を設定します。", "日付取得", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            _pc.Clock = DateTime.Now;
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Selects the request in SendFlagRead. Terminal has no case there, so it is refused.
        /// </summary>
        public enum FlagRead : int
        {
            TerminalStatus = 0,
            TerminalCount = 1,
            NoTerminalCount = 2,
            ReceiverWarning = 3,
            Manual = 5,
            Terminal = 6,
        }

        /// <summary>
        /// ReceiverDataRead casts 0 to 3 and ReceiverLoginRead adds 4 to 0 and 1, so these numbers
        /// must stay as they are.
        /// </summary>
        public enum ReceiverRead : int
        {
            ReceiverID = 0,
            Monitor = 1,
            Point = 2,
            Clock = 3,
            USERNAME = 4,
            PASSWARD = 5,
            ReceiverVersion = 6,
            KeyLock = 7,
            SlaveAddress = 8,
            Flag = 9,
            WarningEnable = 10,
            WarningData = 11,
            WarningRelease = 12,
            LogData = 13,
            NoRooting = 14,
            LoopBack = 1000,
            ProcessModeStart = 2001,
            ProcessModeEnd = 2002,
        }

        /// <summary>
        /// ReceiverDataWrite casts 0 to 3 to Monitor, Point, UserName and Passward, so their order
        /// matters.
        /// </summary>
        public enum ReceiverWrite : int
        {
            Monitor = 0,
            Point = 1,
            UserName = 2,
            Passward = 3,
            Clock = 4,
            SlaveAddress = 5,
            TotalFlag = 6,
            WarningEnable = 7,
            WarningData = 8,
            WarningRelease = 9,
            LogData = 10,
            TransmitterInfo2 = 11,
            NoRooting = 12,
            LoopBack = 1000,
        }

        /// <summary>
        /// TransmitterDataRead uses 0 and 1 for the info reads and 2 + channel index for the
        /// channels. Only CH1 and CH2 send a request.
        /// </summary>
        public enum TransmitterRead : int
        {
            TransmitterInfo1 = 0,
            TransmitterInfo2 = 1,
            TransmitterCH1 = 2,
            TransmitterCH2 = 3,
            TransmitterCH3 = 4,
            TransmitterCH4 = 5,
        }

        /// <summary>
        /// TransmitterDataWrite casts 0 to 2 to these members in order.
        /// </summary>
        public enum TransmitterWrite : int
        {
            TransmitterInfo = 0,
            TransmitterCH1 = 1,
            TransmitterCH2 = 2,
        }
    }
}
