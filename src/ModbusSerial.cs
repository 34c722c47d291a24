/*
 * Reads Modbus RTU replies from a serial port by polling: bytes are pulled from the port only when
 * ReceiveState is read, and each byte is fed through Put, a state machine that works out the
 * expected frame length from the function code and byte count. A caller opens the port with
 * SerialOpen, sends a request with SendData (which clears any earlier reply), then reads
 * ReceiveState repeatedly until it returns 8 or more, and finally takes the frame from RcvData.
 * The buffer, the byte count, the expected length and the state are shared by all of these methods
 * and are reset only by SendData, ComDataInit or a buffer overflow.
 */
using System;
using System.IO.Ports;

namespace AnalysisMD
{
    /// <summary>
    /// 受信器とのシリアル通信(Modbus RTU)
    /// Mono では DataReceived が発生しないため、受信は ReceiveState の取得時にポーリングで行う
    /// </summary>
    public class ModbusSerial
    {
        #region 受信状態
        //アドレス待ち
        private const int StateAddress = 0;
        //ファンクションコード待ち
        private const int StateFunction = 1;
        //バイト数待ち
        private const int StateByteCount = 2;
        //読み込み応答受信中
        private const int StateRead = 3;
        //書き込み応答受信中
        private const int StateWrite = 4;
        //ループバック応答受信中
        private const int StateLoopBack = 5;
        //例外応答受信中
        private const int StateException = 6;
        //受信完了
        private const int ReceiveReadFinish = 8;
        /// <summary>
        /// Finished states start at 8, above every receiving state (7 is unused), so Receive and
        /// Put can test for completion with a single comparison, m_state &gt;= ReceiveReadFinish.
        /// </summary>
        private const int ReceiveWriteFinish = 9;
        private const int ReceiveLoopBackFinish = 10;
        private const int ReceiveException = 11;
        #endregion

        #region フィールド
        private SerialPort m_port = null;
        private const int BufferSize = 512;
        /// <summary>
        /// Holds the current frame from its address byte onward; cleared logically by setting
        /// m_rcvcount to 0, not by zeroing the bytes.
        /// </summary>
        private byte[] m_rcvbuf = new byte[BufferSize];
        /// <summary>
        /// Both the number of bytes stored and the index where the next byte is written.
        /// </summary>
        private int m_rcvcount = 0;
        /// <summary>
        /// Total frame length expected, known only once the function code (or, for reads, the byte
        /// count) has arrived.
        /// </summary>
        private int m_rcvlength = 0;
        private int m_state = StateAddress;
        /// <summary>
        /// Used as the loopback frame length; a new value applies from the next loopback function
        /// byte received.
        /// </summary>
        private int m_writercvlength = 8;
        #endregion

        #region プロパティ
        /// <summary>
        /// ループバック応答の長さ
        /// </summary>
        public int pWriteRcvLength
        {
            get { return m_writercvlength; }
            set { m_writercvlength = value; }
        }

        /// <summary>
        /// ポートが開いているか
        /// </summary>
        public bool IsOpen
        {
            get { return m_port != null && m_port.IsOpen; }
        }

        /// <summary>
        /// 受信バイト数
        /// </summary>
        public int RcvCount
        {
            get { return m_rcvcount; }
        }

        /// <summary>
        /// 受信状態 8:読み込み応答 9:書き込み応答 10:ループバック 11:例外応答 それ以外:受信中
        /// </summary>
        public int ReceiveState
        {
            get
            {
                // Reading this property has a side effect: it drains whatever bytes the port holds
                // into the frame buffer.
                Receive();
                return m_state;
            }
        }
        #endregion

        public ModbusSerial()
        {
        }

        #region ポート
        /// <summary>
        /// シリアルポート一覧
        /// </summary>
        public string[] GetSerialPortPort()
        {
            try
            {
                return SerialPort.GetPortNames();
            }
            catch (Exception)
            {
                return new string[0];
            }
        }

        /// <summary>
        /// ポートを開く 既に同じポートが開いていれば true
        /// </summary>
        public bool SerialOpen(string port, int baud)
        {
            try
            {
                // When the same port name is already open, the pending input is discarded and true
                // is returned, so the baud argument is ignored in that case.
                if (m_port != null && m_port.IsOpen)
                {
                    if (m_port.PortName == port)
                    {
                        m_port.DiscardInBuffer();
                        return true;
                    }
                    m_port.Close();
                }
                // Any open port has already been closed at this point, so an empty name leaves the
                // object with no open port.
                if (string.IsNullOrEmpty(port))
                {
                    return false;
                }
                // Fixed 8 data bits, no parity and one stop bit; only the name and baud rate come
                // from the caller.
                m_port = new SerialPort(port, baud, Parity.None, 8, StopBits.One);
                m_port.Handshake = Handshake.None;
                // Receive asks only for BytesToRead bytes, so this timeout rarely applies.
                m_port.ReadTimeout = 100;
                m_port.WriteTimeout = 1000;
                m_port.Open();
                //前回読み残したデータを捨てる
                m_port.DiscardInBuffer();
                return true;
            }
            catch (Exception)
            {
                // Any failure, such as a busy or missing port, is reported as false rather than
                // thrown.
                return false;
            }
        }

        /// <summary>
        /// ポートを閉じる
        /// </summary>
        public bool SerialClose()
        {
            try
            {
                if (m_port != null && m_port.IsOpen)
                {
                    // The SerialPort object is kept, so IsOpen then reports false.
                    m_port.Close();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// ポートの接続確認
        /// </summary>
        public bool IsPortOpen()
        {
            try
            {
                return IsOpen;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion

        #region 送受信
        /// <summary>
        /// 受信状態の初期化
        /// </summary>
        public void ComDataInit()
        {
            // Abandons any partial or finished frame so the next received byte is treated as an
            // address.
            m_state = StateAddress;
            m_rcvcount = 0;
            m_rcvlength = 0;
            try
            {
                if (m_port != null && m_port.IsOpen)
                {
                    m_port.DiscardInBuffer();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 送信
        /// </summary>
        public bool SendData(byte[] data, int length)
        {
            try
            {
                // Stale input is dropped and the state reset before writing, so only bytes
                // arriving after this request are parsed as its reply; with no port the null
                // access is caught and false returned.
                m_port.DiscardInBuffer();
                m_state = StateAddress;
                m_rcvcount = 0;
                m_rcvlength = 0;
                m_port.Write(data, 0, length);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 受信データ
        /// </summary>
        public byte[] RcvData()
        {
            // Returns a copy of the bytes stored so far, which is a partial frame if called before
            // ReceiveState reaches 8 or more.
            byte[] data = new byte[m_rcvcount];
            Array.Copy(m_rcvbuf, data, m_rcvcount);
            return data;
        }

        //届いているバイトを読み込んで状態を進める
        private void Receive()
        {
            // After a frame completes, no further bytes are read; they stay in the port until the
            // next SendData or ComDataInit discards them.
            if (m_state >= ReceiveReadFinish)
            {
                return;
            }
            try
            {
                if (m_port == null || !m_port.IsOpen)
                {
                    return;
                }
                int n = m_port.BytesToRead;
                if (n <= 0)
                {
                    return;
                }
                byte[] buf = new byte[n];
                // Read may return fewer bytes than requested, so the loop uses the returned count.
                n = m_port.Read(buf, 0, n);
                // Bytes in buf after the frame completes are dropped, because buf is local and
                // they are not put back.
                for (int i = 0; i < n && m_state < ReceiveReadFinish; i++)
                {
                    Put(buf[i]);
                }
            }
            catch (Exception)
            {
            }
        }

        //1バイト受信
        private void Put(byte b)
        {
            // A frame holds at most 5 + 255 = 260 bytes, so reaching 512 means the stream is out
            // of step and parsing restarts.
            if (m_rcvcount >= BufferSize)
            {
                //あふれたら最初から
                m_state = StateAddress;
                m_rcvcount = 0;
            }
            m_rcvbuf[m_rcvcount++] = b;
            switch (m_state)
            {
                // Any byte is accepted as the address; no slave address is checked.
                case StateAddress:
                    m_state = StateFunction;
                    break;
                case StateFunction:
                    // A function code with the high bit set is an exception reply: address,
                    // function, exception code and two CRC bytes, 5 in total.
                    if (b >= 0x80)
                    {
                        m_state = StateException;
                        m_rcvlength = 5;
                    }
                    else if (b >= FuncCode.DigitalRead && b <= FuncCode.AnalogueInputRead)
                    {
                        m_state = StateByteCount;
                    }
                    else if (b == FuncCode.LoopBack)
                    {
                        m_state = StateLoopBack;
                        m_rcvlength = m_writercvlength;
                    }
                    else if (b == FuncCode.DigitalWrite || b == FuncCode.AnalogueWrite || b == FuncCode.MultiDigitalWrite
                        || b == FuncCode.MultiAnalogueWrite || b == FuncCode.EEPROMAcsess_R)
                    {
                        m_state = StateWrite;
                        // Write replies are a fixed 8 bytes: address, function, four data bytes
                        // and two CRC bytes.
                        m_rcvlength = 8;
                    }
                    else
                    {
                        //不明なファンクション
                        m_state = StateAddress;
                        m_rcvcount = 0;
                    }
                    break;
                case StateByteCount:
                    m_state = StateRead;
                    // Address, function, byte count, b data bytes and two CRC bytes; for example b
                    // = 6 gives an 11-byte frame.
                    m_rcvlength = 5 + b;
                    break;
            }
            // Checked after every byte; the address, function and byte-count states are excluded
            // because m_rcvlength is not yet known for them.
            if (m_state >= StateRead && m_state <= StateException && m_rcvcount >= m_rcvlength)
            {
                switch (m_state)
                {
                    case StateRead:
                        m_state = ReceiveReadFinish;
                        break;
                    case StateWrite:
                        m_state = ReceiveWriteFinish;
                        break;
                    case StateLoopBack:
                        m_state = ReceiveLoopBackFinish;
                        break;
                    case StateException:
                        m_state = ReceiveException;
                        break;
                }
            }
        }
        #endregion
    }
}
