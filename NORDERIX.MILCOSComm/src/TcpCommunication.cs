using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace NORDERIX.MILCOSComm
{
    /// <summary>
    /// LAN変換ユニットとTCPで通信するクラス
    /// </summary>
    /// <remarks>
    /// The unit listens on TCP port 50001 of the address SetIPAddress gives. One connection carries
    /// any number of sequential exchanges: persistent mode keeps it open between exchanges, per-call
    /// mode connects, does one exchange and closes. Each exchange is one request and its reply:
    /// <list type="bullet">
    ///     <item>Request: [command:1][length:4, big-endian][body:length]</item>
    ///     <item>Reply:   [status:1][length:4, big-endian][body:length]</item>
    /// </list>
    /// Commands:
    /// <list type="bullet">
    ///     <item>0x01 RELAY: body = [controllerNo:1][controller frame:10]. Status 0x00 with the controller's
    ///     10-byte reply frame as body, or status 0x01 with an empty body when that controller did not answer.
    ///     controllerNo 0 means every controller on the unit: each gets the frame, and acts on a group frame
    ///     only if it is in that group; the reply is that of one that took it (status 0x01 when none answered).</item>
    ///     <item>0x02 VERSION: empty body. Status 0x00 with body = [n1][firmware version: n1 bytes]
    ///     [n2][hardware version: n2 bytes][n3][alternate name / serial number: n3 bytes].</item>
    ///     <item>0x03 TREND: body = [fromMonth][fromDay][toMonth][toDay] (255,0,0,0 = every day held).
    ///     Status 0x00 with the trend bytes as body.</item>
    ///     <item>Any other command: status 0xFF, empty body.</item>
    /// </list>
    /// </remarks>
    internal class TcpCommunication : IDisposable
    {
        /// <summary>
        /// LAN変換ユニットのポート番号
        /// </summary>
        internal const int PORT_NO = 50001;

        private const byte COMMAND_RELAY = 0x01;
        private const byte COMMAND_VERSION = 0x02;
        private const byte COMMAND_TREND = 0x03;

        private const byte STATUS_SUCCESS = 0x00;
        private const byte STATUS_NO_ANSWER = 0x01;

        /// <summary>
        /// コマンド(ステータス)1バイトと長さ4バイト
        /// </summary>
        private const int HEADER_LENGTH = 5;

        /// <summary>
        /// Connect()の接続待ち時間[ms]
        /// </summary>
        private const int CONNECT_TIMEOUT_VAL = 5000;

        private TcpClient tcpClient = null;
        private NetworkStream networkStream = null;
        private IPAddress ipAddress = null;

        /// <summary>
        /// 書き込みのタイムアウト時間[ms](0, -1は無限)
        /// </summary>
        private int writeTimeOutVal = 5000;

        /// <summary>
        /// 読み込みのタイムアウト時間[ms](0, -1は無限)
        /// </summary>
        private int readTimeOutVal = 5000;

        /// <summary>
        /// 連続接続モード
        /// </summary>
        public bool IsPersistentConnection { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="isPersistentConnection">連続接続モード。trueの場合、Connect, Disconnectで接続を保持する。</param>
        public TcpCommunication(bool isPersistentConnection)
        {
            this.IsPersistentConnection = isPersistentConnection;
        }

        /// <summary>
        /// 接続先のLAN変換ユニットのIPアドレスを設定する。別のアドレスに接続中の場合は切断する。
        /// </summary>
        public void SetIPAddress(byte byAddr1, byte byAddr2, byte byAddr3, byte byAddr4)
        {
            IPAddress newAddress = new IPAddress(new byte[] { byAddr1, byAddr2, byAddr3, byAddr4 });
            if (newAddress.Equals(this.ipAddress))
            {
                return;
            }
            // A kept connection still leads to the old unit, so it is closed and the next Open
            // reaches the new one.
            this.Disconnect();
            this.ipAddress = newAddress;
        }

        /// <summary>
        /// 接続する
        /// </summary>
        public void Connect()
        {
            if (this.IsConnected())
            {
                return;
            }
            this.Disconnect();
            this.tcpClient = this.ConnectClient(CONNECT_TIMEOUT_VAL);
            this.networkStream = this.tcpClient.GetStream();
        }

        /// <summary>
        /// 切断する(未接続の場合は何もしない)
        /// </summary>
        public void Disconnect()
        {
            try
            {
                if (this.networkStream != null)
                {
                    this.networkStream.Dispose();
                }
                if (this.tcpClient != null)
                {
                    this.tcpClient.Dispose();
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.CANNOT_DISCONNECT_MESSAGE, ex);
            }
            finally
            {
                this.networkStream = null;
                this.tcpClient = null;
            }
        }

        /// <summary>
        /// 接続されているか確認する
        /// </summary>
        public bool IsConnected()
        {
            return (this.tcpClient != null) && this.tcpClient.Connected;
        }

        /// <summary>
        /// 指定時間内にLAN変換ユニットへ接続できるか試す。保持中の接続は変えない。
        /// </summary>
        /// <param name="timeoutVal">接続を試みるタイムアウト値[ms]</param>
        /// <returns>接続中、または接続できた場合はtrue</returns>
        public bool TryConnect(int timeoutVal)
        {
            if (this.ipAddress == null)
            {
                throw new MILCOSCommException(Properties.Resources.IP_ADDR_NOT_SET_ERROR_MESSAGE);
            }
            // A kept connection already leads to this address (SetIPAddress drops it otherwise).
            if (this.IsConnected())
            {
                return true;
            }
            try
            {
                using (TcpClient client = this.ConnectClient(timeoutVal))
                {
                    return true;
                }
            }
            catch (MILCOSCommException)
            {
                return false;
            }
        }

        /// <summary>
        /// データ送受信のタイムアウトの値を更新する
        /// </summary>
        public void SetTimeOutVal(int writeTimeOutVal, int readTimeOutVal)
        {
            this.writeTimeOutVal = writeTimeOutVal;
            this.readTimeOutVal = readTimeOutVal;
            if (this.tcpClient != null)
            {
                this.tcpClient.SendTimeout = writeTimeOutVal;
                this.tcpClient.ReceiveTimeout = readTimeOutVal;
            }
        }

        /// <summary>
        /// データ送受信のタイムアウトの現在値を返す
        /// </summary>
        public void GetTimeOutVal(out int writeTimeOutVal, out int readTimeOutVal)
        {
            writeTimeOutVal = this.writeTimeOutVal;
            readTimeOutVal = this.readTimeOutVal;
        }

        /// <summary>
        /// コントローラ宛てのフレームをLAN変換ユニットに中継させ、コントローラの返答を受け取る
        /// </summary>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="frame">コントローラへのフレーム(10バイト)</param>
        /// <returns>コントローラの返答フレーム。コントローラが返答しなかった場合はnull</returns>
        public byte[] SendAndRecv(byte controllerNo, byte[] frame)
        {
            byte[] body = new byte[1 + frame.Length];
            body[0] = controllerNo;
            Array.Copy(frame, 0, body, 1, frame.Length);
            byte status;
            byte[] reply = this.Exchange(COMMAND_RELAY, body, out status);
            if (status == STATUS_NO_ANSWER)
            {
                return null;
            }
            if (status != STATUS_SUCCESS)
            {
                throw new MILCOSCommException(Properties.Resources.RECV_ERROR_MESSAGE);
            }
            return reply;
        }

        /// <summary>
        /// LAN変換ユニットのバージョン情報を受け取る
        /// </summary>
        public void RecvVersionInfo(out byte[] firmVersion, out byte[] hardVersion, out byte[] alternateName)
        {
            try
            {
                byte status;
                byte[] body = this.Exchange(COMMAND_VERSION, new byte[0], out status);
                if (status != STATUS_SUCCESS)
                {
                    throw new MILCOSCommException(Properties.Resources.VERSION_DATA_RECV_FAILURE_MESSAGE);
                }
                int idx = 0;
                firmVersion = TcpCommunication.ReadLengthPrefixed(body, ref idx);
                hardVersion = TcpCommunication.ReadLengthPrefixed(body, ref idx);
                alternateName = TcpCommunication.ReadLengthPrefixed(body, ref idx);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.VERSION_DATA_RECV_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// LAN変換ユニットが保持するトレンドデータを受け取る
        /// </summary>
        public byte[] RecvTrendData(byte fromMonth, byte fromDay, byte toMonth, byte toDay)
        {
            try
            {
                byte status;
                byte[] body = this.Exchange(COMMAND_TREND, new byte[] { fromMonth, fromDay, toMonth, toDay }, out status);
                if (status != STATUS_SUCCESS)
                {
                    throw new MILCOSCommException(Properties.Resources.TREND_DATA_RECV_FAILURE_MESSAGE);
                }
                return body;
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.TREND_DATA_RECV_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        public void Dispose()
        {
            try
            {
                this.Disconnect();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 1つの要求を送り、その返答を受け取る。連続接続モードでない場合は、その間だけ接続する。
        /// </summary>
        private byte[] Exchange(byte command, byte[] body, out byte status)
        {
            if (this.IsPersistentConnection)
            {
                if (!this.IsConnected())
                {
                    throw new MILCOSCommException(Properties.Resources.NOT_CONNECT_MESSAGE);
                }
            }
            else
            {
                this.Connect();
            }
            bool isCompleted = false;
            try
            {
                if (this.networkStream == null)
                {
                    throw new MILCOSCommException(Properties.Resources.NETWORKSTREAM_OBJECT_IS_NULL_MESSAGE);
                }
                byte[] request = new byte[HEADER_LENGTH + body.Length];
                request[0] = command;
                TcpCommunication.PutLength(request, body.Length);
                Array.Copy(body, 0, request, HEADER_LENGTH, body.Length);
                try
                {
                    this.networkStream.Write(request, 0, request.Length);
                }
                catch (Exception ex)
                {
                    throw new MILCOSCommException(Properties.Resources.SEND_ERROR_MESSAGE, ex);
                }
                byte[] reply;
                try
                {
                    byte[] header = this.ReadExactly(HEADER_LENGTH);
                    status = header[0];
                    reply = this.ReadExactly((header[1] << 24) | (header[2] << 16) | (header[3] << 8) | header[4]);
                }
                catch (Exception ex)
                {
                    throw new MILCOSCommException(Properties.Resources.READ_FROM_NETWORKSTREAM_ERROR_MESSAGE, ex);
                }
                isCompleted = true;
                return reply;
            }
            finally
            {
                // After a failed exchange a late reply could still arrive and be taken for the
                // next one, so a kept connection is dropped too; Open makes a fresh one.
                if (!this.IsPersistentConnection || !isCompleted)
                {
                    this.Disconnect();
                }
            }
        }

        /// <summary>
        /// 指定バイト数を読み込む
        /// </summary>
        private byte[] ReadExactly(int length)
        {
            byte[] result = new byte[length];
            int offset = 0;
            while (offset < length)
            {
                int readLength = this.networkStream.Read(result, offset, length - offset);
                if (readLength == 0)
                {
                    throw new EndOfStreamException();
                }
                offset += readLength;
            }
            return result;
        }

        /// <summary>
        /// 指定時間内に接続したTcpClientを返す
        /// </summary>
        private TcpClient ConnectClient(int timeoutVal)
        {
            if (this.ipAddress == null)
            {
                throw new MILCOSCommException(Properties.Resources.IP_ADDR_NOT_SET_ERROR_MESSAGE);
            }
            TcpClient client = new TcpClient(this.ipAddress.AddressFamily);
            try
            {
                Task connectTask = client.ConnectAsync(this.ipAddress, PORT_NO);
                if (!connectTask.Wait(timeoutVal))
                {
                    throw new TimeoutException();
                }
                client.SendTimeout = this.writeTimeOutVal;
                client.ReceiveTimeout = this.readTimeOutVal;
                return client;
            }
            catch (Exception ex)
            {
                client.Dispose();
                Exception inner = (ex is AggregateException) ? ex.InnerException : ex;
                throw new MILCOSCommException(Properties.Resources.CANNOT_CONNECT_MESSAGE, inner);
            }
        }

        /// <summary>
        /// 長さ(4バイト、ビッグエンディアン)を要求の先頭5バイトの後ろ4バイトに書き込む
        /// </summary>
        private static void PutLength(byte[] request, int length)
        {
            request[1] = (byte)(length >> 24);
            request[2] = (byte)(length >> 16);
            request[3] = (byte)(length >> 8);
            request[4] = (byte)length;
        }

        /// <summary>
        /// 長さ1バイトとその長さのデータを読み出す
        /// </summary>
        private static byte[] ReadLengthPrefixed(byte[] body, ref int idx)
        {
            int length = body[idx++];
            byte[] result = new byte[length];
            Array.Copy(body, idx, result, 0, length);
            idx += length;
            return result;
        }
    }
}
