/*
 * Sends mail over SMTP through one TcpClient whose stream is held in m_smtpstream and shared by
 * every command and every read; the stream is a plain NetworkStream or an SslStream. SmtpConnect
 * must run first. It connects on a worker thread, then does POP-before-SMTP or TLS if asked,
 * greets with EHLO or HELO, and picks and runs an AUTH mechanism. SendMail then issues MAIL FROM,
 * RCPT TO and DATA, and SmtpClose sends QUIT and closes the stream. Each reply is read by
 * ReceiveData, which starts a reader thread or async read that fills the shared m_bytReceiveBuff
 * and raises m_isread or m_iserror while the caller polls. CheckResponse and CheckResponsePop turn
 * that buffer into an empty string on success or a message, so the public methods report failure
 * as a returned string.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using System.Net.Security;

/// <summary>
/// 電子メール送信の動作を定義するクラスです。
/// </summary>
public class clsMailClient
{

    /// <summary>
    /// 認証の種類
    /// </summary>
    /// <remarks></remarks>
    private const int LOGIN = 0;

    /// <summary>
    /// 認証の種類
    /// </summary>
    /// <remarks></remarks>
    private const int PLAIN = 1;

    /// <summary>
    /// 認証の種類
    /// </summary>
    /// <remarks></remarks>
    private const int CRAM_MD5 = 2;

    #region "変数宣言部"
    /// <summary>
    /// FQDNローカルサイトのドメイン名
    /// </summary>
    /// <remarks>空の場合はご自分のコンピュータの情報が自動的に格納されます。</remarks>
    private string m_FQDN;

    /// <summary>
    /// SMTPサーバの名称またはIPアドレス
    /// </summary>
    /// <remarks></remarks>
    private string m_SmtpServer;

    /// <summary>
    /// SMTPサーパのポート番号
    /// </summary>
    /// <remarks></remarks>
    private int m_SmtpPort = 25;

    /// <summary>
    /// SMTPサーバに接続するのに使用するアカウント
    /// </summary>
    /// <remarks></remarks>
    private string m_SmtpUserID;

    /// <summary>
    /// SMTPサーバに接続するのに使用するパスワード
    /// </summary>
    /// <remarks></remarks>
    private string m_SmtpPassward;

    /// <summary>
    /// Popサーバの名称またはIPアドレス
    /// </summary>
    /// <remarks></remarks>
    private string m_PopServer;

    /// <summary>
    /// Popサーバのポート番号
    /// </summary>
    /// <remarks></remarks>
    private int m_PopPort = 25;

    /// <summary>
    /// Popサーバに接続するのに使用するアカウント
    /// </summary>
    /// <remarks></remarks>
    private string m_PopUserID;

    /// <summary>
    /// Popサーバに接続するのに使用するパスワード
    /// </summary>
    /// <remarks></remarks>
    private string m_PopPassward;

    ///<summary>
    ///暗号通信のチェック値
    ///</summary>
    private int m_Ssl;

    /// <summary>
    /// 認証
    /// </summary>
    /// <remarks>AUTH LOGIN Smtp認証.</remarks>
    private bool m_isLogin = true;

    /// <summary>
    /// 認証
    /// </summary>    
    /// <remarks>AUTH PLAIN Smtp認証.</remarks>
    private bool m_isPlain = true;

    /// <summary>
    /// 認証
    /// </summary>
    /// <remarks>AUTH CRAM-MD5 Smtp認証.</remarks>
    private bool m_isCramMd5 = true;

    /// <summary>
    /// Smtp応答待機時間(ミリ秒)
    /// </summary>
    /// <remarks>規定は300</remarks>
    private int m_SmtpWaitTime = 300;

    /// <summary>
    /// Smtptimeouttime(ミリ秒)
    /// </summary>   
    /// <remarks>規定は10000</remarks>
    private int m_SmtpTimeOut = 10000;

    /// <summary>
    /// サーバーからの応答を全行読み込むか
    /// </summary>
    /// <remarks>規定はTrue(全行読み込む)</remarks>
    private bool m_isAllLine = true;

    /// <summary>
    /// Smtp送信エンコード
    /// </summary>
    /// <remarks>Smtp送信エンコードは"ISO-2022-JP"</remarks>
    private string m_enc = "ISO-2022-JP";

    /// <summary>
    /// SMTPサーバ
    /// </summary>
    /// <remarks></remarks>
    private TcpClient m_tcpClient = new TcpClient();

    /// <summary>
    /// 受信バッファー
    /// </summary>
    /// <remarks></remarks>
    private byte[] m_bytReceiveBuff = new byte[2048];

    /// <summary>
    /// SMTPサーバーへの接続エラー
    /// </summary>
    /// <remarks></remarks>
    private string m_errconnect = string.Empty;

    /// <summary>
    /// SMTP　STREAM
    /// </summary>
    /// <remarks></remarks>
    private object m_smtpstream = null;

    /// <summary>
    /// 受信バッファー
    /// </summary>
    /// <remarks></remarks>
    private const int RECEVIE_BUFFER_SIZE = 2048;

    /// <summary>
    /// 受信バッファーをクリアして受信が完了したかを判断するフラグ
    /// </summary>
    /// <remarks></remarks>
    private bool m_isread = false;

    /// <summary>
    /// 受信中に例外が発生したかを判断するフラグ
    /// </summary>
    /// <remarks></remarks>
    private bool m_iserror = false;

    /// <summary>
    /// サーバーに接続できたかの判定
    /// </summary>
    /// <remarks></remarks>
    private bool isconnect = false;

    #endregion

    ///<summary>
    ///ローカルサイトのドメイン名
    ///</summary>
    public string FQDN
    {
        get
        {
            // Only null falls back to the machine name; an assigned empty string is returned as it
            // is and ends up as a bare "EHLO " or "HELO " command.
            if (m_FQDN == null)
            {
                // Dns.GetHostName is called on every read while the field is null, so the value is
                // not cached.
                return Dns.GetHostName();
            }
            return m_FQDN;
        }
        set { m_FQDN = value; }
    }

    ///<summary>
    ///Smtpサーバの名称またはIPアドレス
    ///</summary>
    public string SmtpServer
    {
        // Read by ConnectTcpClient for Connect and by the TLS handshakes as the expected
        // certificate host name.
        get { return m_SmtpServer; }
        set { m_SmtpServer = value; }

    }

    ///<summary>
    ///Smtpサーパのポート番号
    ///</summary>
    public int SmtpPort
    {
        // Used only by ConnectTcpClient; the default of 25 applies when the caller does not set
        // it, for every IsSsl mode.
        get { return m_SmtpPort; }
        set { m_SmtpPort = value; }

    }

    ///<summary>
    ///Smtpサーバに接続するのに使用するアカウント
    ///</summary>
    public string SmtpUserID
    {
        get { return m_SmtpUserID; }
        set { m_SmtpUserID = value; }

    }

    ///<summary>
    ///Smtpサーバに接続するのに使用するパスワード
    ///</summary>
    public string SmtpPassward
    {

        get { return m_SmtpPassward; }
        set { m_SmtpPassward = value; }
    }

    ///<summary>
    ///popサーバの名称またはIPアドレス
    ///</summary>
    public string PopServer
    {
        get { return m_PopServer; }
        set { m_PopServer = value; }

    }

    ///<summary>
    ///popサーパのポート番号
    ///</summary>
    public int PopPort
    {
        get { return m_PopPort; }
        set { m_PopPort = value; }

    }

    ///<summary>
    ///popサーバに接続するのに使用するアカウント
    ///</summary>
    public string PopUserID
    {
        get { return m_PopUserID; }
        set { m_PopUserID = value; }

    }

    ///<summary>
    ///popサーバに接続するのに使用するパスワード
    ///</summary>
    public string PopPassward
    {

        get { return m_PopPassward; }
        set { m_PopPassward = value; }
    }

    ///<summary>
    ///暗号通信モード
    ///</summary>
    public int IsSsl
    {
        // Read by SmtpConnect only when smtpauth is true: 0 keeps plain TCP, 1 wraps the stream in
        // TLS before the greeting, and 2 sends STARTTLS after the first EHLO. Any other value
        // leaves m_smtpstream null in auth mode.
        get { return m_Ssl; }
        set { m_Ssl = value; }
    }

    ///<summary>
    ///Smtp認証のログインチェック
    ///</summary>
    public bool IsLogin
    {
        // Together with IsPlain and IsCramMd5 this flag filters which AUTH mechanisms AuthCheck
        // may pick from the server's EHLO list.
        get { return m_isLogin; }
        set { m_isLogin = value; }
    }

    ///<summary>
    ///Smtp認証のログインチェック
    ///</summary>
    public bool IsPlain
    {
        get { return m_isPlain; }
        set { m_isPlain = value; }
    }

    ///<summary>
    ///Smtp認証のログインチェック
    ///</summary>
    public bool IsCramMd5
    {
        get { return m_isCramMd5; }
        set { m_isCramMd5 = value; }
    }

    ///<summary>
    ///Smtp応答待機時間
    ///</summary>
    public int SmtpWaitTime
    {
        // Used only on a plain NetworkStream, as a pre-read wait polled in 10 ms steps; the
        // default 300 gives up to 30 checks of DataAvailable before the reader starts.
        get { return m_SmtpWaitTime; }
        set { m_SmtpWaitTime = value; }
    }

    ///<summary>
    ///Smtptimeouttime(ミリ秒)
    ///</summary>    
    /// <remarks>規定は10000</remarks>
    public int SmtpTimeOut
    {
        // Serves both as the connect wait, polled in 10 ms steps (10000 gives 1000 polls), and as
        // the per-reply timeout passed to ReceiveData and set as the stream ReadTimeout.
        get { return m_SmtpTimeOut; }
        set { m_SmtpTimeOut = value; }
    }

    ///<summary>
    ///全行読み込む/最初の行のみ読み込む
    ///default(全行読み込む)
    ///</summary>
    public bool IsAllLine
    {
        // True makes ReceiveData start a line reader that collects a whole SMTP or POP reply.
        // False issues one BeginRead of up to 2048 bytes, which may hold only part of a multi-line
        // reply.
        get { return m_isAllLine; }
        set { m_isAllLine = value; }
    }


    /// <summary>
    /// SMTPサーバへの接続を要求
    /// </summary>
    /// <remarks></remarks>
    private void ConnectTcpClient()
    {
        // Runs on the thread started by SmtpConnect, so its only channel back is the shared fields
        // m_tcpClient, m_errconnect and isconnect.
        try
        {
            // A fresh TcpClient is created on each connect attempt so the later GetStream calls
            // see this connection.
            m_tcpClient = new TcpClient();
            m_tcpClient.Connect(m_SmtpServer, m_SmtpPort);
        }
        catch (Exception ex)
        {
            // The message is picked up by SmtpConnect after its wait loop and returned to the
            // caller in place of an exception.
            m_errconnect = ex.Message;
        }

        // Set on failure as well, so SmtpConnect's wait loop ends at once and then returns the
        // error kept in m_errconnect.
        isconnect = true;

    }

    /// <summary>
    /// Smtpサーバ接続
    /// </summary>
    /// <param name="smtpauth">smtpauthチェック</param>
    /// <param name="strref">strref</param>
    /// <param name="contime">contime</param>
    /// <returns></returns>
    /// <remarks></remarks>
    public string SmtpConnect(bool smtpauth, ref string strref, ref long contime)
    {
        // Keeps the full EHLO reply text. CheckSmtpAuth later parses its AUTH line to choose a
        // mechanism.
        string staCode = string.Empty;
        string fbufver = string.Empty;

        // Cleared first so that an early return leaves no stream from an earlier session in
        // m_smtpstream.
        m_smtpstream = null;
        string str = string.Empty;

        try
        {

            //未接続の際は、スレッドでポートに接続
            isconnect = false;
            m_errconnect = string.Empty;
            // contime is only zeroed here.
            contime = 0;

            // Connecting on a separate thread lets the loop below keep pumping Windows messages,
            // so a slow or unreachable host does not freeze the form.
            Thread th = new Thread(ConnectTcpClient);
            th.Start();


            // Waits at most m_SmtpTimeOut/10 rounds of 10 ms. With the default 10000 that is 1000
            // rounds, about ten seconds plus the time spent in DoEvents.
            for (int i = 0; i < m_SmtpTimeOut / 10; i++)
            {

                // Processes pending UI messages, so form events can run while the connect is
                // pending.
                Application.DoEvents();
                Thread.Sleep(10);

                if (isconnect == true)
                {
                    break;
                }
            }


            // When the flag is still false the connect thread is still working; a timeout message
            // is stored and returned below.
            if (isconnect == false)
            {
                m_errconnect = "SMTPサーバー接続タイムアウト" + "\r\n";
            }

            //エラーがあったら返す
            if (m_errconnect != string.Empty)
            {
                return m_errconnect;
            }

            // smtpauth true means SMTP AUTH, and the stream type follows m_Ssl; false means
            // POP-before-SMTP over a plain stream.
            if (smtpauth == true)
            {
                switch (m_Ssl)
                {
                    // STARTTLS starts in plain text and the stream is upgraded after the first
                    // EHLO further down.
                    case 0://通常
                    case 2://STARTTLS
                        m_smtpstream = m_tcpClient.GetStream();
                        break;
                    case 1://SMTPS
                        SslStream sslStream = new SslStream(m_tcpClient.GetStream());
                        // The handshake checks the server certificate against m_SmtpServer using
                        // SslStream's default validation; a failed handshake throws and the catch
                        // below returns its message.
                        sslStream.AuthenticateAsClient(m_SmtpServer);
                        m_smtpstream = sslStream;
                        break;
                }

            }
            else
            {

                // POP-before-SMTP logs in to the POP server on its own connection before the SMTP
                // greeting is read; any non-empty result stops the connect.
                str = PopBeforeSmtpCheck(m_PopUserID, m_PopPassward);
                if (str != string.Empty)
                {
                    return str;
                }

                m_smtpstream = m_tcpClient.GetStream();

            }

            //SMTPサーバーからの応答を受信

            str = CheckResponse(ReceiveDataSmtp(m_smtpstream, m_SmtpTimeOut));

            // This check covers the server's greeting read just above; it must start with 2 or 3
            // for CheckResponse to pass it.
            if (str != string.Empty)
            {
                return str;
            }

            // The command is encoded with m_enc, so an FQDN outside ASCII is sent as that
            // encoding's bytes.
            SendCommand(m_smtpstream, "EHLO " + FQDN, m_enc);

            // On success staCode receives the full multi-line EHLO reply. On failure it keeps the
            // rejected reply, whose 4 or 5 leading digit later makes CheckSmtpAuth return -1, so
            // no AUTH exchange is attempted after a HELO fallback.
            if (CheckResponse(ReceiveDataSmtp(m_smtpstream, m_SmtpTimeOut), ref staCode) != string.Empty)
            {
                //EHLOでNGの際はHELOで再送
                SendCommand(m_smtpstream, "HELO " + FQDN, m_enc);

                // The HELO reply goes into fbufver and, on success, only into the strref debug
                // text.
                str = CheckResponse(ReceiveDataSmtp(m_smtpstream, m_SmtpTimeOut), ref fbufver);

                if (str != string.Empty)
                {
                    return str;
                }

                //データをリッチテキストボックスに格納デバック用
                strref = "HELO " + FQDN + "\r\n" + fbufver;

            }
            else
            {
                //EHLOでOKの際はそのまま
                //データをリッチテキストボックスに格納デバック用
                strref = "EHLO " + FQDN + "\r\n" + staCode;
            }

            // STARTTLS runs only in auth mode with m_Ssl 2, after EHLO has shown the server's
            // extensions.
            if (smtpauth == true && m_Ssl == 2)
            {
                // The server answers 220 before the handshake; any error reply ends the connect
                // before TLS starts.
                SendCommand(m_smtpstream, "STARTTLS", m_enc);
                str = CheckResponse(ReceiveDataSmtp(m_smtpstream, m_SmtpTimeOut));
                if (str != string.Empty)
                {
                    return str;
                }

                //NetworkStreamをSslStreamに変換
                SslStream sslStream2 = new SslStream((NetworkStream)m_smtpstream);
                // Wraps the same NetworkStream, so every later SendCommand and ReceiveData call
                // takes the SslStream branch through m_smtpstream.
                sslStream2.AuthenticateAsClient(m_SmtpServer);
                m_smtpstream = sslStream2;

                // SMTP requires a new EHLO after STARTTLS. Its reply replaces staCode, so the AUTH
                // list parsed below comes from the encrypted session.
                SendCommand(m_smtpstream, "EHLO " + FQDN, m_enc);
                str = CheckResponse(ReceiveDataSmtp(m_smtpstream, m_SmtpTimeOut), ref staCode);
                if (str != string.Empty)
                {
                    return str;
                }

            }

            // Holds -1 when no mechanism is chosen, the same value CheckSmtpAuth and AuthCheck
            // return when nothing matches.
            int _smtpauth = -1;
            if (smtpauth == true)
            {
                //使用可能なAuthのタイプチェック
                _smtpauth = CheckSmtpAuth(staCode);

                // With _smtpauth at -1, SmtpAuthCheck matches no case and returns empty, so the
                // session goes on without authenticating.
                str = SmtpAuthCheck(m_smtpstream, _smtpauth, m_SmtpUserID, SmtpPassward, m_SmtpTimeOut);

                if (str != string.Empty)
                {

                    return str;
                }
            }


        }
        catch (Exception ex)
        {
            // Any exception thrown along the way, including TLS and socket errors, is returned as
            // its message text.
            str = ex.Message;
        }

        // An empty string means the session is greeted, optionally authenticated, and ready for
        // SendMail.
        return str;
    }

    /// <summary>
    /// SMTPサーバを閉じる
    /// </summary>
    /// <returns></returns>
    /// <remarks></remarks>
    public string SmtpClose()
    {
        // The error text from the QUIT reply, or empty; it is the return value.
        string str = string.Empty;

        //QUITLE を送信
        SendCommand(m_smtpstream, "QUIT", m_enc);

        //SMTPサーバーからの応答を受信
        str = CheckResponse(ReceiveDataSmtp(m_smtpstream, m_SmtpTimeOut));

        // When the QUIT reply is an error, the method returns before the stream is closed.
        if (str != string.Empty)
        {
            return str;
        }

        // The stream is closed through its concrete type, matched exactly by GetType, as in
        // SendCommand.
        if (m_smtpstream != null)
        {
            NetworkStream networkStream = null;
            SslStream sslStreanm = null;

            if (m_smtpstream.GetType() == typeof(NetworkStream))
            {
                networkStream = (NetworkStream)m_smtpstream;
                networkStream.Close();
                networkStream.Dispose();
            }
            else if (m_smtpstream.GetType() == typeof(SslStream))
            {
                sslStreanm = (SslStream)m_smtpstream;
                sslStreanm.Close();
                sslStreanm.Dispose();
            }
        }


        return str;

    }

    /// <summary>
    /// メール送信
    /// </summary>
    /// <param name="senderaddr">senderaddr</param>
    /// <param name="recipientaddr">recipientaddr</param>
    /// <param name="subject">subject</param>
    /// <param name="body">body</param>
    /// <param name="filename">filename</param>
    /// <param name="filedata">filedata</param>
    /// <param name="smtpauth">smtpauth</param>
    /// <returns></returns>
    public string SendMail(string senderaddr, string[] recipientaddr, string subject, string body, string filename, string filedata, bool smtpauth)
    {
        // dammy is a throwaway target for the ref parameter of the full overload.
        string dammy = string.Empty;
        // The smtpauth argument is not read by the full overload either; authentication is settled
        // earlier by SmtpConnect.
        return SendMail(senderaddr, recipientaddr, subject, body, filename, filedata, false, ref dammy);
    }

    /// <summary>
    /// メール送信
    /// </summary>
    /// <param name="senderaddr">senderaddr</param>
    /// <param name="recipientaddr">recipientaddr</param>
    /// <param name="subject">subject</param>
    /// <param name="body">body</param>
    /// <param name="filename">filename</param>
    /// <param name="filedata">filedata</param>
    /// <param name="smtpauth">smtpauth</param>
    /// <param name="strref">strref</param>
    /// <returns></returns>
    public string SendMail(string senderaddr, string[] recipientaddr, string subject, string body, string filename, string filedata, bool smtpauth, ref string strref)
    {
        // Collects the whole DATA payload, headers, body and attachment, which is then sent in a
        // single write.
        string harg = string.Empty;

        string staCode = string.Empty;

        string sendadr = senderaddr;


        // Requires a session opened by SmtpConnect, since every command here writes to the shared
        // m_smtpstream.
        SendCommand(m_smtpstream, "MAIL FROM:<" + sendadr + ">", m_enc);

        // staCode holds error text here, not a status code: empty means the reply began with 2 or
        // 3.
        staCode = CheckResponse(ReceiveDataSmtp(m_smtpstream, m_SmtpTimeOut));

        if (staCode != string.Empty)
        {
            return staCode;
        }

        //サーバーへの負荷を減らすため、sleep
        Thread.Sleep(500);

        // One RCPT TO per address. The first rejected recipient returns its reply at once and the
        // later addresses are not sent.
        for (int i = 0; i < recipientaddr.Length; i++)
        {

            SendCommand(m_smtpstream, "RCPT TO:<" + recipientaddr[i] + ">", m_enc);

            staCode = CheckResponse(ReceiveDataSmtp(m_smtpstream, m_SmtpTimeOut));

            if (staCode != string.Empty)
            {
                return staCode;
            }

            //サーバーへの負荷を減らすため、sleep
            Thread.Sleep(500);

        }

        // The server answers 354, which starts with 3 and so passes CheckResponse.
        SendCommand(m_smtpstream, "DATA", m_enc);
        staCode = CheckResponse(ReceiveDataSmtp(m_smtpstream, m_SmtpTimeOut));


        if (staCode != string.Empty)
        {
            return staCode;
        }

        //サーバーへの負荷を減らすため、sleep
        Thread.Sleep(500);

        // Headers are written with angle-bracket addresses only, without display names.
        harg = "From:<";
        harg = harg + senderaddr + ">\r\n";

        // Each recipient gets its own To header line, in array order.
        for (int i = 0; i < recipientaddr.Length; i++)
        {

            harg = harg + "To:<";
            harg = harg + recipientaddr[i] + ">\r\n";
        }

        //Subject
        harg = harg + "Subject:" + Enc_Base64_2(subject, m_enc) + "\r\n";
        ////MIMEバージョン
        harg = harg + "MIME-Version: 1.0\r\n";

        //添付ファイルありメッセージ
        if ((filename != string.Empty))
        {
            //mixed
            harg = harg + "Content-Type: multipart/mixed; boundary=\"boundary_str\"\r\n\r\n";
            // The boundary is a fixed text, so it is placed without checking whether the body
            // contains it.
            harg = harg + "--boundary_str\r\n";
        }

        // The charset label is m_enc, the same encoding SendCommand later uses to turn the payload
        // into bytes, so label and bytes match.
        harg = harg + "Content-Type: text/plain; charset=\"" + m_enc + "\"\r\n";

        // 7bit fits because ISO-2022-JP expresses Japanese text in 7-bit bytes through escape
        // sequences.
        harg = harg + "Content-Transfer-Encoding: 7bit\r\n\r\n";

        //"."で始まる行は先頭に"."を追加する
        body = (body.StartsWith(".") ? "." : "") + body.Replace("\r\n.", "\r\n..");

        //本文
        harg = harg + body + "\r\n";

        //添付ファイルセット
        if (filename != string.Empty)
        {
            // The attachment part follows the text part inside the same multipart body.
            harg = harg + "--boundary_str\r\n";
            harg = harg + "Content-Type: application/octet-stream; name=\"" + filename + "\"";
            harg = harg + " charset=\"" + m_enc + "\"\r\n";
            harg = harg + "Content-Disposition: attachment; filename = \"" + filename + "\"\r\n";
            harg = harg + "Content-Transfer-Encoding: Base64\r\n\r\n";
            // filedata must already be Base64 text; SmtpFileBody only folds it into 72-character
            // lines.
            harg = harg + SmtpFileBody(filedata) + "\r\n";
            // The closing delimiter, with two trailing hyphens, ends the multipart body.
            harg = harg + "--boundary_str--\r\n";
        }

        //最終行に．を入れて送信する

        //サーバーにデータを送信して完了を通知する

        harg += ".";
        // SendCommand appends CRLF after the final "." so the payload ends with CRLF "." CRLF,
        // which ends DATA. A body "a" without attachment ends as "a\r\n.\r\n".
        SendCommand(m_smtpstream, harg, m_enc);

        // The reply to the end of DATA tells whether the server accepted the message.
        staCode = CheckResponse(ReceiveDataSmtp(m_smtpstream, m_SmtpTimeOut));

        if (staCode != string.Empty)
        {
            return staCode;
        }

        //サーバーへの負荷を減らすため、sleep
        Thread.Sleep(500);

        // Empty means MAIL FROM, every RCPT TO and the DATA were all accepted.
        return string.Empty;

    }

    /// <summary>
    /// SMTP認証が可能か
    /// </summary>
    /// <param name="_strres"></param>
    /// <returns></returns>
    /// <remarks></remarks>
    private int CheckSmtpAuth(string _strres)
    {

        // Stays empty when no AUTH line is found, and AuthCheck then returns -1.
        string[] buf = new string[0];

        //応答メッセージの先頭はしらべる
        switch (_strres.Substring(0, 1))
        {
            // Only 2xx or 3xx replies are searched for an AUTH line. 4, 5 and any other leading
            // character give -1.
            case "2":
            case "3":
                string[] strLines;
                // Split on LF and strip CR per line, so replies ending in CRLF or bare LF both
                // parse.
                strLines = _strres.Split('\n');

                foreach (string strLine in strLines)
                {
                    string strLine1 = strLine.Replace("\r", "");

                    // A "250-AUTH " continuation line or a final "250 AUTH " line; the
                    // nine-character prefix is dropped. "250-AUTH LOGIN PLAIN CRAM-MD5" gives
                    // LOGIN, PLAIN and CRAM-MD5.
                    if (strLine1.StartsWith("250-AUTH "))
                    {
                        buf = strLine1.Substring(9).Split(' ', '\0');
                        // Only the first AUTH line is used. A line written as "250-AUTH=LOGIN"
                        // does not match either prefix.
                        break;
                    }
                    else if (strLine1.StartsWith("250 AUTH "))
                    {
                        buf = strLine1.Substring(9).Split(' ', '\0');
                        break;
                    }
                }
                // Returns LOGIN, PLAIN, CRAM_MD5 or -1, as decided by the server's list and the
                // three enable flags.
                return AuthCheck(buf);
            case "4":
            case "5":
                return -1;

        }
        return -1;

    }

    /// <summary>
    /// SMTP認証が可能か
    /// </summary>
    /// <param name="strbuf"></param>
    /// <returns></returns>
    /// <remarks></remarks>
    private int AuthCheck(string[] strbuf)
    {
        // The result follows a fixed preference of LOGIN, then PLAIN, then CRAM-MD5, whatever
        // order the server lists them in.
        int ret = -1;
        bool isEnabled;

        //LOGIN,PLAIN,CRAM-MD5の優先順位は以下の通り
        foreach (string rststr in strbuf)
        {
            //LOGINチェック
            if (rststr == "LOGIN" && m_isLogin == true)
            {
                // Once LOGIN is set, the guards below stop PLAIN or CRAM-MD5 from replacing it.
                ret = LOGIN;
                continue;
            }

            //PLAINチェック
            if (rststr == "PLAIN" && m_isPlain == true)
            {
                // A later PLAIN replaces CRAM_MD5 but not LOGIN. With all flags on, "CRAM-MD5
                // PLAIN" first sets CRAM_MD5 and then PLAIN.
                if (ret != LOGIN)
                {
                    ret = PLAIN;
                }
                continue;
            }

            //CRAM-MD5チェック
            if (rststr == "CRAM-MD5" && m_isCramMd5 == true)
            {
                // CRAM-MD5 is chosen only while no higher-preference mechanism has been found.
                if (ret != LOGIN && ret != PLAIN)
                {
                    ret = CRAM_MD5;
                }
                continue;
            }

            //無効にして以上の請求がない場合、とりあえず有効のを通す
            isEnabled = (m_isLogin || m_isPlain || m_isCramMd5);
            // When all three flags are off, LOGIN is still chosen if the server offers it.
            if (rststr == "LOGIN" && isEnabled == false)
            {
                ret = LOGIN;
            }

        }

        // -1 when nothing matched, which SmtpAuthCheck treats as skipping authentication.
        return ret;
    }

    /// <summary>
    /// SMTP認証
    /// </summary>
    /// <param name="stream"></param>
    /// <param name="auth"></param>
    /// <param name="userid"></param>
    /// <param name="passward"></param>
    /// <param name="timeout"></param>
    /// <returns></returns>
    /// <remarks></remarks>
    private string SmtpAuthCheck(object stream, int auth, string userid, string passward, int timeout)
    {
        string buf = string.Empty;
        string strdum = string.Empty;
        string strreturn = string.Empty;
        try
        {

            // An auth value outside the three constants, including -1, matches no case and the
            // method returns empty.
            switch (auth)
            {

                case LOGIN:
                    //「AUTH LOGIN」コマンドを送信し、
                    //SMTPサーバーからの応答を受信		
                    SendCommand(stream, "AUTH LOGIN");
                    // The server asks for the user name with a 334 reply, which passes because it
                    // starts with 3.
                    strreturn = CheckResponse(ReceiveDataSmtp(stream, timeout));
                    if (strreturn != string.Empty)
                    {
                        return strreturn;
                    }

                    //SMTP認証のIDを送信し、
                    //SMTPサーバーからの応答を受信
                    buf = Convert.ToBase64String(Encoding.ASCII.GetBytes(userid));
                    // The user id is turned into bytes with ASCII, so characters outside ASCII are
                    // sent as '?' before Base64 encoding.
                    SendCommand(stream, buf);
                    strreturn = CheckResponse(ReceiveDataSmtp(stream, timeout));
                    if (strreturn != string.Empty)
                    {
                        return strreturn;
                    }

                    //"SMTP認証のパスワードを送信し、
                    //SMTPサーバーからの応答を受信
                    buf = Convert.ToBase64String(Encoding.ASCII.GetBytes(passward));

                    // A 235 reply to the password means success; a 535 comes back as the error
                    // text.
                    SendCommand(stream, buf);
                    strreturn = CheckResponse(ReceiveDataSmtp(stream, timeout));
                    if (strreturn != string.Empty)
                    {
                        return strreturn;
                    }
                    break;

                // Sends AUTH PLAIN without an initial response, so the credentials go in a second
                // line after the server's 334.
                case PLAIN:
                    //"AUTH PLAIN"コマンドを送信し、
                    //SMTPサーバーからの応答を受信
                    SendCommand(stream, "AUTH PLAIN");
                    strreturn = CheckResponse(ReceiveDataSmtp(stream, timeout));

                    if (strreturn != string.Empty)
                    {
                        return strreturn;
                    }

                    //"<ID>NULL<ID>NULL<PASSWORD>"の形式で、
                    //SMTP認証のIDとパスワードをBase64で送信し
                    //SMTPサーバーからの応答を受信
                    buf = userid + '\0' + userid + '\0' + passward;

                    // The user id is repeated as both the authorization and the authentication
                    // identity. User "a" and password "b" give the 5 bytes "a\0a\0b", which Base64
                    // turns into 8 characters.
                    buf = Convert.ToBase64String(Encoding.ASCII.GetBytes(buf));

                    SendCommand(stream, buf);
                    strreturn = CheckResponse(ReceiveDataSmtp(stream, timeout));

                    if (strreturn != string.Empty)
                    {
                        return strreturn;
                    }

                    break;

                case CRAM_MD5:
                    //"AUTH CRAM-MD5"コマンドを送信し、
                    SendCommand(stream, "AUTH CRAM-MD5");
                    // buf receives the full "334 <challenge>" reply text needed for the digest.
                    strreturn = CheckResponse(ReceiveDataSmtp(stream, timeout), ref buf);

                    if (strreturn != string.Empty)
                    {
                        return strreturn;
                    }



                    //# challenge文字列を取り出す
                    string s = null;
                    // Takes the second space-separated token. A trailing CRLF stays attached but
                    // is ignored, because Convert.FromBase64String skips white space.
                    s = buf.Split(' ')[1];
                    string challenge = s;

                    // The reply is the user id, a space, and the lowercase hex HMAC-MD5 of the
                    // decoded challenge keyed with the password.
                    string c = string.Format("{0} {1}", userid, GetAsciiToHMACMD5(Base64ToAscii(challenge), passward));

                    // The whole "user digest" line is Base64 encoded as the client's answer to the
                    // challenge.
                    buf = AsciiToBase64(c);
                    SendCommand(stream, buf);

                    strreturn = CheckResponse(ReceiveDataSmtp(stream, timeout));
                    if (strreturn != string.Empty)
                    {
                        return strreturn;
                    }

                    break;


            }

        }
        catch (Exception ex)
        {
            // Exceptions such as a reply without a space or invalid Base64 are returned as message
            // text.
            return ex.Message;
        }

        return string.Empty;
    }

    /// <summary>
    /// SMTPサーバーがpop Before SmtpをサポートしているかPopでログインをして確認します
    /// </summary>
    /// <param name="user"></param>
    /// <param name="pass"></param>
    /// <returns>String</returns>
    /// <remarks></remarks>
    public string PopBeforeSmtpCheck(string user, string pass)
    {
        // Kept as object so it can go through the same SendCommand and ReceiveData helpers as the
        // SMTP stream.
        object stream = null;
        TcpClient tcpClient = null;
        string strRes = string.Empty;

        try
        {
            // Uses its own TcpClient, separate from m_tcpClient, and never TLS; the finally block
            // closes it.
            tcpClient = new TcpClient();
            tcpClient.Connect(m_PopServer, m_PopPort);

            stream = tcpClient.GetStream();

            // Writes zero bytes because line ending is off. The read that follows picks up the
            // server's +OK greeting.
            SendCommand(stream, "", false);
            //POPサーバーからの応答を受信
            strRes = CheckResponsePop(ReceiveDataPop(stream));
            // CheckResponsePop returns empty only for a reply starting with +OK.
            if (strRes != string.Empty)
            {
                return "POPサーバー接続エラー" + "\r\n" + strRes;
            }

            //ユーザー名送信
            SendCommand(stream, "USER " + user);
            //POPサーバーからの応答を受信
            strRes = CheckResponsePop(ReceiveDataPop(stream));
            if (strRes != string.Empty)
            {
                // The ERR1 and ERR2 wait messages from CheckResponsePop contain this phrase and
                // are returned as they are; server -ERR replies get the credential message
                // prepended instead.
                if (strRes.IndexOf("POPサーバーからの応答") >= 0)
                {
                    return strRes;
                }
                return "POPサーバーのユーザ名またはパスワードが違います。" + "\r\n" + strRes;
            }

            //パスワード送信
            SendCommand(stream, "PASS " + pass);
            //POPサーバーからの応答を受信
            strRes = CheckResponsePop(ReceiveDataPop(stream));
            if (strRes != string.Empty)
            {
                if (strRes.IndexOf("POPサーバーからの応答") >= 0)
                {
                    return strRes;
                }
                return "POPサーバーのユーザ名またはパスワードが違います。" + "\r\n" + strRes;
            }

            //ステータス問い合わせ
            SendCommand(stream, "STAT");
            // STAT completes the login so the server counts it, before QUIT closes the POP
            // session.
            strRes = CheckResponsePop(ReceiveDataPop(stream));
            if (strRes != string.Empty)
            {
                return strRes;
            }


            //QUIT送信
            SendCommand(stream, "QUIT");
            //POPサーバーからの応答を受信
            strRes = CheckResponsePop(ReceiveDataPop(stream));
            if (strRes != string.Empty)
            {
                return strRes;
            }


        }
        catch (SocketException ex)
        {
            // Timeouts and unknown hosts get fixed messages; other socket errors return the
            // exception text.
            switch (ex.SocketErrorCode)
            {
                case SocketError.TimedOut:
                    return "POPサーバーへの接続がタイムアウトしました。";
                case SocketError.HostNotFound:
                    return "POPサーバーが見つかりません。";
            }
            return ex.Message;
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
        finally
        {
            // Runs on every path, including the early returns, so the POP connection never
            // outlives this call.
            if (stream != null)
            {
                // Only a NetworkStream is ever assigned here, so the cast always matches.
                NetworkStream st = (NetworkStream)stream;
                st.Close();
                st.Dispose();
            }
            if (tcpClient != null)
            {
                tcpClient.Close();
            }
        }

        // Empty means the POP login went through and the SMTP connect can continue.
        return string.Empty;
    }

    /// <summary>
    /// オーバーロード、生成
    /// </summary>
    /// <param name="obj">object</param>
    /// <param name="Command">Command</param>
    /// <remarks></remarks>
    private void SendCommand(object obj, string Command)
    {
        // Appends CRLF and encodes as ASCII, as AUTH and POP commands need.
        SendCommand(obj, Command, true);
    }

    /// <summary>
    /// サーバーにコマンドを送信する
    /// </summary>
    /// <param name="obj">サーバーとの通信</param>
    /// <param name="Command">送信するコマンド</param>
    /// <param name="_iskaigyou">コマンドの最後に改行コード(¥r¥n)をつける。True(つける)</param>
    /// <remarks></remarks>
    private void SendCommand(object obj, string Command, bool _iskaigyou)
    {

        byte[] bytSend = null;

        if (_iskaigyou == true)
        {
            // ASCII encoding turns characters outside ASCII into '?', which is why mail text goes
            // through the m_enc overload instead.
            bytSend = Encoding.ASCII.GetBytes(Command + "\r\n");
        }
        else
        {
            bytSend = Encoding.ASCII.GetBytes(Command);
        }

        NetworkStream networkStream = null;
        SslStream sslStreanm = null;

        if (obj != null)
        {
            // Types are matched exactly, so a subclass of either stream type is not recognized.
            if (obj.GetType() == typeof(NetworkStream))
            {
                networkStream = (NetworkStream)obj;
            }
            else if (obj.GetType() == typeof(SslStream))
            {
                sslStreanm = (SslStream)obj;
            }
        }

        // If obj is null or of another type, the else branch calls Write on a null SslStream and
        // throws NullReferenceException, which the callers' try blocks turn into a message.
        if (networkStream != null)
        {
            //サーバーにコマンドを送信する
            networkStream.Write(bytSend, 0, bytSend.Length);
            // Flush pushes the command out before the caller starts waiting for the reply.
            networkStream.Flush();
        }
        else
        {
            //サーバーにコマンドを送信する
            sslStreanm.Write(bytSend, 0, bytSend.Length);
            sslStreanm.Flush();
        }

    }

    /// <summary>
    /// サーバーにコマンドを送信する(エンコード指定)
    /// </summary>
    /// <param name="obj">サーバーとの通信</param>
    /// <param name="Command">送信するコマンド</param>
    /// <param name="encoding">エンコード</param>
    /// <remarks></remarks>
    private void SendCommand(object obj, string Command, string encoding)
    {

        byte[] bytSend = null;

        // Encoding.GetEncoding throws for a name the runtime does not know.
        Encoding enc = Encoding.GetEncoding(encoding);

        // CRLF is always appended, so the DATA payload gets its final "." line ending from here.
        bytSend = enc.GetBytes(Command + "\r\n");

        NetworkStream networkStream = null;
        SslStream sslStreanm = null;


        if (obj != null)
        {
            if (obj.GetType() == typeof(NetworkStream))
            {
                networkStream = (NetworkStream)obj;
            }
            else if (obj.GetType() == typeof(SslStream))
            {
                sslStreanm = (SslStream)obj;
            }
        }

        // Unlike the bool overload, a null or unknown stream sends nothing and throws nothing, so
        // the following read ends by timeout.
        if (networkStream != null)
        {
            //サーバーにコマンドを送信する
            networkStream.Write(bytSend, 0, bytSend.Length);
        }
        else if (sslStreanm != null)
        {
            //サーバーにコマンドを送信する
            sslStreanm.Write(bytSend, 0, bytSend.Length);
        }


    }

    /// <summary>
    /// オーバーロード、生成
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    /// <remarks></remarks>
    private byte[] ReceiveDataPop(object stream)
    {
        // POP replies use a fixed 5000 ms timeout and the POP line reader, which stops at +OK or
        // -ERR.
        return ReceiveData(stream, 5000, false);
    }

    /// <summary>
    /// オーバーロード、生成
    /// </summary>
    /// <param name="stream"></param>
    /// <param name="timeout"></param>
    /// <returns></returns>
    /// <remarks></remarks>
    private byte[] ReceiveDataPop(object stream, int timeout)
    {
        // issmtp is passed as true, so replies read through this overload follow the SMTP line
        // rules.
        return ReceiveData(stream, timeout, true);
    }

    /// <summary>
    /// オーバーロード、生成
    /// </summary>
    /// <param name="stream"></param>
    /// <returns></returns>
    /// <remarks></remarks>
    private byte[] ReceiveDataSmtp(object stream)
    {
        // Fixed 5000 ms timeout with the SMTP line reader.
        return ReceiveData(stream, 5000, true);
    }

    /// <summary>
    /// オーバーロード、生成
    /// </summary>
    /// <param name="stream"></param>
    /// <param name="timeout"></param>
    /// <returns></returns>
    /// <remarks></remarks>
    private byte[] ReceiveDataSmtp(object stream, int timeout)
    {
        // Every SMTP command in the class reads its reply through this overload, passing
        // m_SmtpTimeOut.
        return ReceiveData(stream, timeout, true);
    }

    /// <summary>
    /// 応答を受信する
    /// </summary>
    /// <param name="stream">サーバーから応答を受け取り用のストリーム</param>
    /// <param name="timeout">タイムアウト時間</param>
    /// <param name="issmtp">送信先のサーバーの種類</param>
    /// <returns>送信されたデータ</returns>
    /// <remarks></remarks>
    private byte[] ReceiveData(object stream, int timeout, bool issmtp)
    {

        NetworkStream networkStream = null;
        SslStream sslStreanm = null;

        if (stream != null)
        {
            if (stream.GetType() == typeof(NetworkStream))
            {
                networkStream = (NetworkStream)stream;
            }
            else if (stream.GetType() == typeof(SslStream))
            {
                sslStreanm = (SslStream)stream;
            }
        }

        // Zeroing matters for single-read mode, where BeginRead fills only part of the buffer and
        // CheckResponse strips the NUL padding.
        Array.Clear(m_bytReceiveBuff, 0, m_bytReceiveBuff.Length);

        Thread thr;
        Thread thr2;


        // Only NetworkStream has DataAvailable, so the pre-read wait below exists in this branch
        // alone.
        if (networkStream != null)
        {



            //受信データの有無によりBeginRead前に待機
            for (int i = 0; i < m_SmtpWaitTime / 10; i++)
            {
                // Only a delay: the read starts after at most m_SmtpWaitTime/10 checks whether or
                // not data has arrived.
                if (networkStream.DataAvailable == true)
                {
                    break;
                }
                Thread.Sleep(10);
            }

            //この時点でm_bytReceiveBuffは空、判定用
            m_iserror = false;

            //ストリームが無応答の場合、ReadCallbackからコールバックが返ってこないときがあり
            //タイムアウト値をもとに、接続を切る。
            //１バイトでも受信していれば、コールバックが戻ってくるので問題ない。
            networkStream.ReadTimeout = timeout;

            // In all-lines mode a worker thread reads with a StreamReader and replaces
            // m_bytReceiveBuff with the whole reply when it is done.
            if (m_isAllLine == true)
            {
                //全行受信
                if (issmtp == true)
                {
                    //SMTP用ルーチン

                    thr = new Thread(ReadMessageSmtp);

                    // The stream is passed as the thread argument and cast back inside the reader
                    // method.
                    thr.Start(networkStream);
                }
                else
                {
                    //POP用ルーチン
                    thr2 = new Thread(ReadMessagePop);
                    thr2.Start(networkStream);

                }

            }
            else
            {
                //最初の行のみ受信
                networkStream.BeginRead(m_bytReceiveBuff, 0, m_bytReceiveBuff.Length, ReadCallback, networkStream);
            }

            //タイムアウトをチェックするためストップワッチのオブジェクトを生成
            Stopwatch stopwatch = new Stopwatch();
            //計測開始
            stopwatch.Start();

            // Polls the flags set by the reader thread or ReadCallback until the reply is
            // complete, an exception is flagged, or timeout milliseconds pass.
            while ((m_isread == false))
            {
                //例外判定
                int etime = (int)stopwatch.ElapsedMilliseconds;
                // The ERR1 marker starts with E, so CheckResponse sends it to the error branch and
                // swaps in the exception message.
                if (m_iserror == true)
                {
                    m_bytReceiveBuff = Encoding.ASCII.GetBytes("ERR1");
                    break;
                }
                else if (etime > timeout)
                {
                    // ERR2 marks a wait longer than timeout, for example more than 10000 ms with
                    // the default.
                    m_bytReceiveBuff = Encoding.ASCII.GetBytes("ERR2");
                    break;
                }

                // DoEvents keeps the form responsive, and Sleep(0) yields the processor to the
                // reader thread between polls.
                Application.DoEvents();
                Thread.Sleep(0);

            }

            stopwatch.Stop();
            // Cleared so the next ReceiveData call starts waiting from false again.
            m_isread = false;

        }
        else if (sslStreanm != null)
        {

            // The TLS branch has no DataAvailable pre-wait and starts reading at once.
            m_iserror = false;

            // Lets a blocked read on the reader thread fail after timeout, which raises m_iserror
            // through its catch.
            sslStreanm.ReadTimeout = timeout;

            if (m_isAllLine == true)
            {
                //全行受信
                if (issmtp == true)
                {
                    //SMTP用ルーチン

                    Thread thr3 = new Thread(ReadMessageSmtpSSL);

                    thr3.Start(sslStreanm);

                }
                else
                {
                    //POP用ルーチン
                    Thread thr4 = new Thread(ReadMessagePopSSL);
                    thr4.Start(sslStreanm);

                }

            }
            else
            {
                //最初の行のみ受信
                sslStreanm.BeginRead(m_bytReceiveBuff, 0, m_bytReceiveBuff.Length, ReadCallback, sslStreanm);
            }

            //タイムアウトをチェックするためストップワッチのオブジェクトを生成
            Stopwatch stopwatch = new Stopwatch();
            //計測開始
            stopwatch.Start();

            // Same wait loop as the plain branch, using the same shared flags and markers.
            while ((m_isread == false))
            {

                //例外判定
                int etime = (int)stopwatch.ElapsedMilliseconds;
                if (m_iserror == true)
                {
                    m_bytReceiveBuff = Encoding.ASCII.GetBytes("ERR1");
                    break;
                }
                else if (etime > timeout)
                {
                    m_bytReceiveBuff = Encoding.ASCII.GetBytes("ERR2");
                    break;
                }

                Application.DoEvents();
                Thread.Sleep(0);

            }

            stopwatch.Stop();
            m_isread = false;
        }

        // Returns the shared field, which holds the original 2048-byte buffer, the reader's new
        // array, or an ERR marker.
        return this.m_bytReceiveBuff;

    }

    /// <summary>
    /// サーバーからの応答を受信するメソッド
    /// </summary>
    /// <param name="obj">サーバーとの通信オブジェクト</param>
    /// <remarks></remarks>
    private void ReadMessageSmtp(object obj)
    {

        try
        {

            NetworkStream networkStream = (NetworkStream)obj;

            StringBuilder sb = new StringBuilder();
            string line = "";

            // A new reader is made for every reply and wraps the stream as it is.
            StreamReader sr = new StreamReader(networkStream, Encoding.ASCII);

            // Reads lines until one whose fourth character is a space, the last line of a
            // multi-line SMTP reply. "250-host", "250-AUTH LOGIN", "250 OK" stops on the third
            // line.
            while ((line = sr.ReadLine()) != null)
            {

                // Parsing the first three characters checks that each line starts with a numeric
                // code; a non-numeric line throws and the catch raises m_iserror.
                int d = int.Parse(line.Substring(0, 3));
                sb.Append(line + "\r\n");

                // A line shorter than four characters makes Substring throw, which also ends in
                // m_iserror.
                if (line.Substring(3, 1).Equals(" "))
                {
                    break;
                }
            }

            // Empty when the stream ended before any line arrived, which ReceiveData reports as
            // ERR1.
            if (sb.Length == 0)
            {
                m_iserror = true;
                return;
            }

            // The lines are joined with CRLF, which is the text CheckResponse and CheckSmtpAuth
            // later parse.
            m_bytReceiveBuff = Encoding.ASCII.GetBytes(sb.ToString());

            // Set last so the waiting loop never sees m_isread before the buffer is replaced.
            m_isread = true;
        }
        catch (Exception)
        {
            m_iserror = true;
        }

    }

    /// <summary>
    /// サーバーからの応答を受信するメソッド
    /// </summary>
    /// <param name="obj">サーバーとの通信オブジェクト</param>
    /// <remarks></remarks>
    private void ReadMessageSmtpSSL(object obj)
    {

        try
        {

            // Same line rules as ReadMessageSmtp, reading through the TLS stream.
            SslStream sslStreanm = (SslStream)obj;

            StringBuilder sb = new StringBuilder();
            string line = "";

            StreamReader sr = new StreamReader(sslStreanm, Encoding.ASCII);

            while ((line = sr.ReadLine()) != null)
            {

                // As in the plain reader, a line without a numeric code throws and the catch
                // raises m_iserror.
                int d = int.Parse(line.Substring(0, 3));
                sb.Append(line + "\r\n");

                if (line.Substring(3, 1).Equals(" "))
                {
                    break;
                }
            }

            if (sb.Length == 0)
            {
                m_iserror = true;
                return;
            }

            m_bytReceiveBuff = Encoding.ASCII.GetBytes(sb.ToString());

            m_isread = true;
        }
        catch (Exception)
        {
            m_iserror = true;
        }

    }

    /// <summary>
    /// サーバーからの応答を受信するメソッド
    /// </summary>
    /// <param name="obj">サーバーとの通信オブジェクト</param>
    /// <remarks></remarks>
    private void ReadMessagePop(object obj)
    {

        try
        {

            // POP replies are single status lines, so this reader stops at the first line starting
            // with +OK or -ERR.
            NetworkStream networkStream = (NetworkStream)obj;

            StringBuilder sb = new StringBuilder();
            string line = "";

            StreamReader sr = new StreamReader(networkStream, Encoding.ASCII);

            while ((line = sr.ReadLine()) != null)
            {

                sb.Append(line + "\r\n");

                // Lines before the status line, such as leftover text, are kept in front of it in
                // the result.
                if (line.StartsWith("+OK") || line.StartsWith("-ERR"))
                {
                    break;
                }
            }

            // An empty result means the connection closed before any line was read.
            if (sb.Length == 0)
            {
                m_iserror = true;
                return;
            }

            m_bytReceiveBuff = Encoding.ASCII.GetBytes(sb.ToString());

            m_isread = true;
        }
        catch (Exception)
        {
            m_iserror = true;
        }


    }

    /// <summary>
    /// サーバーからの応答を受信するメソッド
    /// </summary>
    /// <param name="obj">サーバーとの通信オブジェクト</param>
    /// <remarks></remarks>
    private void ReadMessagePopSSL(object obj)
    {

        try
        {

            // Same stopping rule as ReadMessagePop, used when the stream is an SslStream.
            SslStream sslStreanm = (SslStream)obj;

            StringBuilder sb = new StringBuilder();
            string line = "";

            StreamReader sr = new StreamReader(sslStreanm, Encoding.ASCII);

            while ((line = sr.ReadLine()) != null)
            {

                sb.Append(line + "\r\n");

                if (line.StartsWith("+OK") || line.StartsWith("-ERR"))
                {
                    break;
                }
            }

            if (sb.Length == 0)
            {
                m_iserror = true;
                return;
            }

            // The reply becomes the shared buffer that CheckResponsePop decodes.
            m_bytReceiveBuff = Encoding.ASCII.GetBytes(sb.ToString());

            m_isread = true;
        }
        catch (Exception)
        {
            m_iserror = true;
        }


    }


    /// <summary>
    /// サーバーからの応答を受信するメソッド
    /// </summary>
    /// <param name="ar">サーバーから受け取ったデータの格納用オブジェクト</param>
    /// <remarks></remarks>
    private void ReadCallback(IAsyncResult ar)
    {
        // Completes the single BeginRead of first-line mode; the bytes are already in
        // m_bytReceiveBuff when this runs.
        NetworkStream networkStream = null;
        SslStream sslStreanm = null;


        int readSize = -1;

        try
        {
            // AsyncState is the stream given to BeginRead, so its type picks which EndRead to
            // call.
            if (ar.AsyncState != null)
            {
                if (ar.AsyncState.GetType() == typeof(NetworkStream))
                {
                    networkStream = (NetworkStream)ar.AsyncState;
                }
                else if (ar.AsyncState.GetType() == typeof(SslStream))
                {
                    sslStreanm = (SslStream)ar.AsyncState;
                }
            }

            if (networkStream != null)
            {
                if (networkStream == null)
                {
                    m_isread = true;
                    return;
                }

                //読み込んだバイト数。０は接続が切断されており、-1は元サイズで取得データ無し
                readSize = networkStream.EndRead(ar);

                // A zero-byte read means the peer closed. m_isread stays false and ReceiveData
                // ends with the ERR2 timeout.
                if (readSize > 0)
                {
                    m_isread = true;
                }
            }
            else if (sslStreanm != null)
            {
                if (sslStreanm == null)
                {
                    m_isread = true;
                    return;
                }

                //読み込んだバイト数。０は接続が切断されており、-1は元サイズで取得データ無し
                readSize = sslStreanm.EndRead(ar);

                // Any positive count ends the wait, even if the bytes are only part of a reply.
                if (readSize > 0)
                {
                    m_isread = true;
                }
            }

        }
        catch (Exception)
        {
            // EndRead failures, such as a ReadTimeout expiry, raise the flag that ReceiveData
            // turns into ERR1.
            m_iserror = true;
        }

    }

    /// <summary>
    /// SMTPサーバーからの応答を受信して内容をチェックする
    /// </summary>
    /// <param name="ReceivedBytes">SMTPサーバーからの応答が格納されたバイト配列</param>
    /// <returns>正常受信ならばstring.Emptyを、異常応答受信時は応答</returns>
    /// <remarks></remarks>
    private string CheckResponse(byte[] ReceivedBytes)
    {
        // For callers that only need pass or fail and not the reply text.
        string dammy = string.Empty;
        return CheckResponse(ReceivedBytes, ref dammy);
    }

    /// <summary>
    /// SMTPサーバーからの応答を受信して内容をチェックする
    /// </summary>
    /// <param name="ReceivedBytes">SMTPサーバーからの応答が格納されたバイト配列</param>
    /// <param name="strres">応答全文</param>
    /// <returns>正常受信ならばstring.Emptyを、異常応答受信時は応答</returns>
    /// <remarks></remarks>
    private string CheckResponse(byte[] ReceivedBytes, ref string strres)
    {
        // NULs are removed because single-read mode leaves the rest of the zeroed 2048-byte buffer
        // in place.
        string FromByte = Encoding.ASCII.GetString(ReceivedBytes).Replace("\0", "");

        // strres receives the full reply whatever the outcome, so callers can parse EHLO lines or
        // a CRAM-MD5 challenge.
        strres = FromByte;

        // An empty reply returns an empty string, which callers read as success.
        if (FromByte == string.Empty)
        {
            return FromByte;
        }

        //応答メッセージの先頭をしらべる
        switch (FromByte.Substring(0, 1))
        {
            // Only the first character is checked: any 2xx reply passes.
            case "2":
                //正常受信
                return string.Empty;
            // 3xx replies such as 334 and 354 are intermediate steps of AUTH and DATA and pass as
            // well.
            case "3":
                //正常受信
                return string.Empty;
            case "4":
            case "5":
            // E covers the ERR1 and ERR2 markers written by ReceiveData, which are replaced by
            // readable messages below.
            case "E":

                //異常受信
                if (FromByte.IndexOf("ERR1") >= 0)
                {
                    FromByte = "SMTPサーバーからの応答を待機中に例外エラーが発生しました。";
                }
                else if (FromByte.IndexOf("ERR2") >= 0)
                {
                    FromByte = "SMTPサーバーからの応答を待機中に操作がタイムアウトになりました。";
                }

                // 4xx and 5xx server replies are returned as the server's own text.
                return FromByte;
        }

        // A reply with any other leading character is returned as it is, which callers treat as an
        // error because it is not empty.
        return FromByte;

    }

    /// <summary>
    /// POPサーバーからの応答を受信して内容をチェックする
    /// </summary>
    /// <param name="ReceivedBytes">POPサーバーからの応答が格納されたバイト配列</param>
    /// <returns>正常受信ならば   string.Emptyを、異常応答受信時は応答</returns>
    /// <remarks></remarks>
    private string CheckResponsePop(byte[] ReceivedBytes)
    {
        // Strips the NUL padding the same way as CheckResponse.
        string FromByte = Encoding.ASCII.GetString(ReceivedBytes).Replace("\0", "");

        if (FromByte == string.Empty)
        {
            return FromByte;
        }

        //応答メッセージの先頭をしらべる
        if (FromByte.IndexOf("+OK") == 0)
        {
            // Only a reply that begins with +OK counts as success; +OK later in the text does not.
            return string.Empty;
        }
        // ERR1 and ERR2 are the wait markers from ReceiveData, not POP replies.
        if (FromByte.IndexOf("ERR1") >= 0)
        {
            FromByte = "POPサーバーからの応答を待機中に例外エラーが発生しました。";
        }
        else if (FromByte.IndexOf("ERR2") >= 0)
        {
            FromByte = "POPサーバーからの応答を待機中に操作がタイムアウトになりました。";
        }
        // Server -ERR replies and any other text are returned unchanged.
        return FromByte;

    }

    /// <summary>
    /// GetAsciiToHMACMD5
    /// </summary>
    /// <param name="value"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    /// <remarks></remarks>
    private static string GetAsciiToHMACMD5(string value, string key)
    {

        // The password's ASCII bytes are the HMAC key, so characters outside ASCII become '?'
        // before hashing.
        HMACMD5 hmac = new HMACMD5(Encoding.ASCII.GetBytes(key));

        byte[] data = hmac.ComputeHash(Encoding.ASCII.GetBytes(value));

        // The 16-byte MD5 MAC becomes 32 lowercase hex digits; BitConverter's "0A-1B-..." turns
        // into "0a1b...".
        return BitConverter.ToString(data).Replace("-", "").ToLower();
    }

    /// <summary>
    /// Base64ToAscii
    /// </summary>
    /// <param name="base64"></param>
    /// <returns></returns>
    /// <remarks></remarks>
    private static string Base64ToAscii(string base64)
    {

        // Throws FormatException for text that is not valid Base64; SmtpAuthCheck catches it and
        // returns the message.
        byte[] result = Convert.FromBase64String(base64);

        // Bytes above 127 decode to '?', so only ASCII challenges pass through unchanged.
        return Encoding.ASCII.GetString(result, 0, result.Length);

    }

    /// <summary>
    /// AsciiToBase64
    /// </summary>
    /// <param name="s"></param>
    /// <returns></returns>
    /// <remarks></remarks>
    private static string AsciiToBase64(string s)
    {
        // Encodes the CRAM-MD5 answer line, which is ASCII by its construction.
        byte[] bytes = Encoding.ASCII.GetBytes(s);
        return Convert.ToBase64String(bytes);
    }

    /// <summary>
    /// Base64エンコード（日本語のメールサブジェクト）
    /// </summary>
    /// <param name="subject">値対象文字列</param>
    /// <param name="encoding">対応文字コード</param>
    /// <remarks></remarks>
    private string Enc_Base64_2(string subject, string encoding)
    {
        string ret = string.Empty;

        // The bytes use the encoding argument, but the charset label below uses m_enc; SendMail
        // passes m_enc, so the two agree.
        System.Text.Encoding enc = System.Text.Encoding.GetEncoding(encoding);

        // An empty subject gives an empty Subject header value instead of an empty encoded word.
        if (subject == "")
        {
            return "";
        }

        // Builds a single B encoded word with no folding; ASCII subject "Hi" gives
        // "=?ISO-2022-JP?B?SGk=?=".
        ret = "=?" + m_enc + "?B?" + Convert.ToBase64String(enc.GetBytes(subject)) + "?=";

        return ret;

    }

    /// <summary>
    /// SmtpAuthBody
    /// </summary>
    /// <param name="body"></param>
    /// <param name="encoding"></param>
    /// <remarks></remarks>
    private string SmtpAuthBody(string body, string encoding)
    {
        string ret = string.Empty;

        // The bytes are made with m_enc; the encoding parameter is not read.
        System.Text.Encoding enc = System.Text.Encoding.GetEncoding(m_enc);

        byte[] bytes = enc.GetBytes(body);

        // Decoding with Encoding.Default maps each m_enc byte sequence to characters of the system
        // default code page.
        ret = Encoding.Default.GetString(bytes, 0, bytes.Length);

        return ret;
    }

    /// <summary>
    /// SmtpFileBody
    /// </summary>
    /// <param name="filedata"></param>
    /// <returns></returns>
    /// <remarks></remarks>
    private string SmtpFileBody(string filedata)
    {
        string fbuf = string.Empty;

        // j is the start offset into filedata and k the line width of 72 characters.
        int j = 0;
        int k = 72;

        // A do-while runs at least once, so empty filedata still yields one bare CRLF line.
        do
        {
            // Full 72-character slices are cut while more text follows; 150 characters give lines
            // of 72, 72 and 6.
            if ((j + k < filedata.Length))
            {
                fbuf = fbuf + filedata.Substring(j, k) + "\r\n";
            }
            else
            {
                // Takes the rest of the text; when the length is an exact multiple, such as 144,
                // the last line is a full 72 characters.
                fbuf = fbuf + filedata.Substring(j) + "\r\n";
            }

            // The loop ends once the offset reaches or passes the end of filedata.
            j = j + k;

        } while (j < filedata.Length);

        // Every line, the last included, ends in CRLF before the closing boundary is added.
        return fbuf;
    }

}
