/*
 * Asks one SNTP server for the time with a single 48-byte UDP request on port 123. It checks the
 * reply's length, mode and transmit timestamp, then returns that timestamp in local time plus half
 * the measured round trip. Each call reads the current server name; every failure, including a
 * timeout, returns false and leaves dt unchanged.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace AnalysisMD
{
    /// <summary>
    /// SNTPクライアント (UDP 123番ポート)
    /// </summary>
    public class clsSntpClient
    {
        #region "定数"
        private const int NTP_PORT = 123;
        /// <summary>
        /// Used for both send and receive; a silent server makes Receive throw, and the catch turns
        /// that into false.
        /// </summary>
        private const int TIMEOUT = 5000;               //受信タイムアウト (ms)
        private const int PACKET_LENGTH = 48;
        /// <summary>
        /// Bytes 40 to 47 hold the server's transmit time: 32-bit seconds since NTP_EPOCH, then a
        /// 32-bit binary fraction.
        /// </summary>
        private const int TRANSMIT_OFFSET = 40;         //送信タイムスタンプの位置
        #endregion

        /// <summary>
        /// NTP時刻の起点 (1900/01/01 UTC)
        /// </summary>
        private static readonly DateTime NTP_EPOCH = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private string m_server = string.Empty;

        public clsSntpClient(string server)
        {
            m_server = server;
        }

        /// <summary>
        /// SNTPサーバー (ホスト名またはアドレス)
        /// </summary>
        public string Server
        {
            get { return m_server; }
            set { m_server = value; }
        }

        /// <summary>
        /// サーバーから現在時刻 (ローカル時刻) を取得する
        /// </summary>
        /// <param name="dt">取得した時刻</param>
        /// <returns>成功(true)失敗(false)</returns>
        public bool GetCurrentTime(ref DateTime dt)
        {
            if (string.IsNullOrEmpty(m_server))
            {
                return false;
            }
            try
            {
                using (UdpClient udp = new UdpClient())
                {
                    udp.Client.ReceiveTimeout = TIMEOUT;
                    udp.Client.SendTimeout = TIMEOUT;
                    udp.Connect(m_server, NTP_PORT);

                    // LI=0, VN=3, Mode=3 (クライアント)
                    byte[] request = new byte[PACKET_LENGTH];
                    // 0x1B is 00 011 011 in binary: leap indicator 0, version 3, mode 3; the other
                    // 47 bytes stay zero.
                    request[0] = 0x1B;

                    DateTime sent = DateTime.UtcNow;
                    udp.Send(request, request.Length);

                    IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                    byte[] reply = udp.Receive(ref remote);
                    DateTime received = DateTime.UtcNow;

                    if (reply.Length < PACKET_LENGTH)
                    {
                        return false;
                    }
                    // モードはサーバー(4)かブロードキャスト(5)
                    int mode = reply[0] & 0x07;
                    if (mode != 4 && mode != 5)
                    {
                        return false;
                    }

                    ulong seconds = ReadUInt32(reply, TRANSMIT_OFFSET);
                    ulong fraction = ReadUInt32(reply, TRANSMIT_OFFSET + 4);
                    // An all-zero transmit timestamp is taken as no valid time.
                    if (seconds == 0 && fraction == 0)
                    {
                        return false;
                    }
                    // The fraction counts 1/2^32 seconds; for example, seconds 10 and fraction
                    // 2147483648 give 10000 + 500 = 10500 ms.
                    double ms = seconds * 1000.0 + fraction * 1000.0 / 4294967296.0;
                    DateTime server = NTP_EPOCH.AddMilliseconds(ms);

                    // 往復時間の半分を足す
                    TimeSpan delay = TimeSpan.FromTicks((received - sent).Ticks / 2);
                    // This assumes equal travel times in both directions; for example, 40 ms
                    // between sent and received adds 20 ms.
                    dt = (server + delay).ToLocalTime();
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        private static ulong ReadUInt32(byte[] b, int offset)
        {
            // Reads four bytes in big-endian (network) order; the length check guarantees offset +
            // 3 lies inside the reply.
            return ((ulong)b[offset] << 24) | ((ulong)b[offset + 1] << 16) | ((ulong)b[offset + 2] << 8) | b[offset + 3];
        }
    }
}
