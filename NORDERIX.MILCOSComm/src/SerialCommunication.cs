/*
 * Sends one request frame over a serial port and reads a reply of FrameCodec.FrameLength bytes,
 * with every operation on serialPort serialised by lockObj. SetPortName must run before Connect or
 * CheckSendAndRecv, because OpenPort throws while serialPort is null. CheckSendAndRecv either
 * requires a port already opened by Connect (persistent mode) or opens the port and closes it in a
 * finally block. It waits until the minimum interval since the previous send has passed, discards
 * stale input, writes and reads the reply, and checks the reply with FrameCodec.IsValidFrame for
 * orders. TryConnect probes another port through its own SerialPort and leaves the configured one
 * untouched.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Threading;

namespace NORDERIX.MILCOSComm
{
    /// <summary>
    /// 赤外線アダプタ(シリアルポート)経由でコントローラと通信するクラス
    /// </summary>
    /// <remarks>
    /// One exchange writes one 10-byte frame and reads the controller's 10-byte reply. The code
    /// names no line settings, so the plainest are used: 9600 baud, 8 data bits, no parity, one
    /// stop bit, no handshake. In persistent mode the port stays open between Connect and
    /// Disconnect; otherwise each exchange opens and closes the port itself.
    /// </remarks>
    internal class SerialCommunication : IDisposable
    {
        private const int BAUD_RATE = 9600;
        private const int DATA_BITS = 8;

        /// <summary>
        /// 送信の最小間隔の初期値[ms]
        /// </summary>
        private const int DEFAULT_SEND_MINIMUM_INTERVAL_VAL = 225;

        /// <summary>
        /// タイムアウトの初期値[ms]
        /// </summary>
        private const int DEFAULT_TIME_OUT_VAL = 2000;

        /// <summary>
        /// Every method that touches serialPort takes this lock, so an exchange, SetPortName,
        /// SetTimeOutVal and Dispose from different threads cannot interleave.
        /// </summary>
        private readonly object lockObj = new object();
        private SerialPort serialPort = null;
        private string portName = null;
        /// <summary>
        /// The timeouts are kept here so that a port created later by SetPortName starts with the
        /// values last given to SetTimeOutVal.
        /// </summary>
        private int writeTimeOutVal = DEFAULT_TIME_OUT_VAL;
        private int readTimeOutVal = DEFAULT_TIME_OUT_VAL;
        private int sendMinimumIntervalVal = DEFAULT_SEND_MINIMUM_INTERVAL_VAL;
        /// <summary>
        /// The stopwatch does not run until the first write, so the first exchange skips the
        /// interval wait; after that it restarts after every write attempt.
        /// </summary>
        private readonly Stopwatch lastSendWatch = new Stopwatch();

        /// <summary>
        /// 連続接続モード
        /// </summary>
        public bool IsPersistentConnection { get; private set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="isPersistentConnection">連続接続モード。trueの場合、Connect, Disconnectで接続を保持する。</param>
        public SerialCommunication(bool isPersistentConnection)
        {
            this.IsPersistentConnection = isPersistentConnection;
        }

        /// <summary>
        /// ポートを開く
        /// </summary>
        /// <exception cref="MILCOSCommException">ポートを開けない場合に発生する。</exception>
        public void Connect()
        {
            lock (this.lockObj)
            {
                // OpenPort returns at once when the port is already open, so a repeated Connect
                // does nothing further. It throws MILCOSCommException if SetPortName was never
                // called.
                this.OpenPort();
            }
        }

        /// <summary>
        /// ポートを閉じる(閉じている場合は何もしない)
        /// </summary>
        /// <exception cref="MILCOSCommException">ポートを閉じられない場合に発生する。</exception>
        public void Disconnect()
        {
            lock (this.lockObj)
            {
                this.ClosePort();
            }
        }

        /// <summary>
        /// ポートが開いているか確認する
        /// </summary>
        /// <returns>開いている場合はtrue</returns>
        public bool IsConnected()
        {
            lock (this.lockObj)
            {
                return (this.serialPort != null) && this.serialPort.IsOpen;
            }
        }

        /// <summary>
        /// 指定したポートにコントローラが応答するか試す。設定済みのポートは変更しない。
        /// </summary>
        /// <param name="timeoutVal">応答を待つ時間[ms]</param>
        /// <param name="testPortName">試験を行うポート名</param>
        /// <returns>正しい応答があった場合はtrue、ポートを開けない・応答がない場合はfalse</returns>
        public bool TryConnect(int timeoutVal, string testPortName)
        {
            // Any failure, whether the port cannot be created or opened, a write or read times
            // out, or the reply is invalid, ends in false. The using block disposes testPort on
            // every path.
            try
            {
                // The probe is the address read, which changes nothing on the controller.
                byte[] probe = FrameCodec.BuildRequest(0, 0, CommandBuilder.CreateQueryStatus(), false, true);
                // timeoutVal serves as both write and read timeout, so a silent controller makes
                // ReadFrame throw TimeoutException, which is caught below.
                using (SerialPort testPort = SerialCommunication.CreatePort(testPortName, timeoutVal, timeoutVal))
                {
                    testPort.Open();
                    // Bytes left over from before are discarded so they are not read as the reply
                    // to the probe.
                    testPort.DiscardInBuffer();
                    testPort.Write(probe, 0, probe.Length);
                    return FrameCodec.IsValidFrame(SerialCommunication.ReadFrame(testPort));
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 送信の最小間隔を設定する
        /// </summary>
        /// <param name="minimumIntervalVal">送信の最小間隔[ms]</param>
        public void SetSendMinimumIntervalVal(int minimumIntervalVal)
        {
            // Any value is accepted. Zero or a negative value disables the wait, because
            // WaitSendMinimumInterval sleeps only when the remaining time is positive.
            this.sendMinimumIntervalVal = minimumIntervalVal;
        }

        /// <summary>
        /// 送信の最小間隔を返す
        /// </summary>
        /// <param name="minimumIntervalVal">送信の最小間隔[ms]</param>
        public void GetSendMinimumIntervalVal(out int minimumIntervalVal)
        {
            minimumIntervalVal = this.sendMinimumIntervalVal;
        }

        /// <summary>
        /// 送受信のタイムアウトを設定する
        /// </summary>
        /// <param name="writeTimeOutVal">書き込みのタイムアウト時間[ms](-1は無限)</param>
        /// <param name="readTimeOutVal">読み込みのタイムアウト時間[ms](-1は無限)</param>
        public void SetTimeOutVal(int writeTimeOutVal, int readTimeOutVal)
        {
            lock (this.lockObj)
            {
                // The values are stored even without a port so that CreatePort can apply them
                // later. An existing port is updated at once, whether it is open or not.
                this.writeTimeOutVal = writeTimeOutVal;
                this.readTimeOutVal = readTimeOutVal;
                if (this.serialPort != null)
                {
                    this.serialPort.WriteTimeout = writeTimeOutVal;
                    this.serialPort.ReadTimeout = readTimeOutVal;
                }
            }
        }

        /// <summary>
        /// 送受信のタイムアウトを返す
        /// </summary>
        /// <param name="writeTimeOutVal">書き込みのタイムアウト時間[ms]</param>
        /// <param name="readTimeOutVal">読み込みのタイムアウト時間[ms]</param>
        public void GetTimeOutVal(out int writeTimeOutVal, out int readTimeOutVal)
        {
            writeTimeOutVal = this.writeTimeOutVal;
            readTimeOutVal = this.readTimeOutVal;
        }

        /// <summary>
        /// ポート名を設定する。開いているポートは閉じる。
        /// </summary>
        /// <param name="portName">ポート名</param>
        /// <exception cref="MILCOSCommException">SerialPortオブジェクト生成に失敗した場合に発生する。</exception>
        public void SetPortName(string portName)
        {
            lock (this.lockObj)
            {
                // The old port is closed first, and the new SerialPort is assigned only if
                // CreatePort succeeds. If CreatePort throws, serialPort keeps the old, now closed,
                // object and portName keeps the old name.
                this.ClosePort();
                try
                {
                    this.serialPort = SerialCommunication.CreatePort(portName, this.writeTimeOutVal, this.readTimeOutVal);
                    this.portName = portName;
                }
                catch (Exception ex)
                {
                    throw new MILCOSCommException(Properties.Resources.CANNOT_OPEN_SERIAL_PORT_MESSAGE, ex);
                }
            }
        }

        /// <summary>
        /// ポート名を返す
        /// </summary>
        /// <param name="portName">ポート名(未設定の場合はnull)</param>
        public void GetPortName(out string portName)
        {
            portName = this.portName;
        }

        /// <summary>
        /// フレームを送信し、コントローラの応答フレームを返す
        /// </summary>
        /// <param name="byteArray">送信する10バイトのフレーム</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない(フレームに含まれている)</param>
        /// <param name="isOrder">指示・設定の場合はtrue。応答のヘッダーとチェックサムをここで確認する。</param>
        /// <returns>10バイトの応答フレーム</returns>
        /// <exception cref="MILCOSCommException">送受信に失敗した場合に発生する。</exception>
        public byte[] CheckSendAndRecv(byte[] byteArray, bool isBeepOff, bool isOrder)
        {
            lock (this.lockObj)
            {
                bool isOpenedHere = false;
                // In persistent mode the caller must have opened the port with Connect. Otherwise
                // the port is opened here, and isOpenedHere makes the finally block close it
                // again.
                if (this.IsPersistentConnection)
                {
                    if ((this.serialPort == null) || !this.serialPort.IsOpen)
                    {
                        throw new MILCOSCommException(Properties.Resources.SERIAL_PORT_NOT_OPENED_MESSAGE);
                    }
                }
                else
                {
                    this.OpenPort();
                    isOpenedHere = true;
                }

                try
                {
                    // The wait runs before the write while the lock is held, so consecutive
                    // exchanges from any thread are spaced at least sendMinimumIntervalVal apart.
                    // For example, with 225 ms and a previous send 100 ms ago, it sleeps 125 ms.
                    this.WaitSendMinimumInterval();
                    try
                    {
                        // Bytes from an earlier exchange that timed out are dropped, so ReadFrame
                        // sees only data arriving after this write.
                        this.serialPort.DiscardInBuffer();
                        this.serialPort.Write(byteArray, 0, byteArray.Length);
                    }
                    catch (TimeoutException ex)
                    {
                        throw new MILCOSCommException(Properties.Resources.TIME_OUT_MESSAGE, ex);
                    }
                    catch (Exception ex)
                    {
                        throw new MILCOSCommException(Properties.Resources.SEND_ERROR_MESSAGE, ex);
                    }
                    finally
                    {
                        // Restarting in finally makes a failed write count as a send too, so the
                        // next call still waits the minimum interval.
                        this.lastSendWatch.Restart();
                    }

                    byte[] recvByte;
                    try
                    {
                        // If the reply stops arriving part-way, Read throws TimeoutException after
                        // ReadTimeout, and this is reported as TIME_OUT_MESSAGE.
                        recvByte = SerialCommunication.ReadFrame(this.serialPort);
                    }
                    catch (TimeoutException ex)
                    {
                        throw new MILCOSCommException(Properties.Resources.TIME_OUT_MESSAGE, ex);
                    }
                    catch (Exception ex)
                    {
                        throw new MILCOSCommException(Properties.Resources.CANNOT_RECV_FROM_SERIAL_PORT_MESSAGE, ex);
                    }

                    // For queries (isOrder false), the reply is returned without passing through
                    // FrameCodec.IsValidFrame here.
                    if (isOrder && !FrameCodec.IsValidFrame(recvByte))
                    {
                        throw new MILCOSCommException(Properties.Resources.RECV_ERROR_MESSAGE);
                    }
                    return recvByte;
                }
                finally
                {
                    // Closing in finally releases a non-persistent port even when the send, the
                    // read or the validation throws. An exception from ClosePort would replace the
                    // one already in flight.
                    if (isOpenedHere)
                    {
                        this.ClosePort();
                    }
                }
            }
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        public void Dispose()
        {
            lock (this.lockObj)
            {
                if (this.serialPort != null)
                {
                    // Only the port is released. Taking the lock keeps Dispose from running in the
                    // middle of an exchange.
                    this.serialPort.Dispose();
                    this.serialPort = null;
                }
            }
        }

        private static SerialPort CreatePort(string portName, int writeTimeOutVal, int readTimeOutVal)
        {
            SerialPort port = new SerialPort(portName, BAUD_RATE, Parity.None, DATA_BITS, StopBits.One);
            port.Handshake = Handshake.None;
            port.WriteTimeout = writeTimeOutVal;
            port.ReadTimeout = readTimeOutVal;
            return port;
        }

        /// <summary>
        /// 10バイト受信するまで読み込む(ReadTimeout経過でTimeoutException)
        /// </summary>
        private static byte[] ReadFrame(SerialPort port)
        {
            // SerialPort.Read may return fewer bytes than requested, so the loop accumulates until
            // the buffer is full. A reply that stalls makes the next Read throw TimeoutException
            // once ReadTimeout passes with no byte.
            byte[] result = new byte[FrameCodec.FrameLength];
            int offset = 0;
            while (offset < result.Length)
            {
                offset += port.Read(result, offset, result.Length - offset);
            }
            return result;
        }

        private void OpenPort()
        {
            // serialPort is created only by SetPortName, so opening before a name has been set
            // fails here.
            if (this.serialPort == null)
            {
                throw new MILCOSCommException(Properties.Resources.CANNOT_OPEN_SERIAL_PORT_MESSAGE);
            }
            // A port that is already open counts as success, so Connect may be called repeatedly.
            if (this.serialPort.IsOpen)
            {
                return;
            }
            try
            {
                this.serialPort.Open();
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.CANNOT_OPEN_SERIAL_PORT_MESSAGE, ex);
            }
        }

        private void ClosePort()
        {
            // A missing or already closed port is not treated as an error, so Disconnect and
            // SetPortName can call this in any state.
            if ((this.serialPort == null) || !this.serialPort.IsOpen)
            {
                return;
            }
            try
            {
                this.serialPort.Close();
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.CANNOT_CLOSE_SERIAL_PORT_MESSAGE, ex);
            }
        }

        private void WaitSendMinimumInterval()
        {
            // The watch is not running before the first send, so there is nothing to wait for.
            if (!this.lastSendWatch.IsRunning)
            {
                return;
            }
            // rest is at most sendMinimumIntervalVal, so the int cast below cannot overflow. For
            // example, with 225 ms and 300 ms elapsed, rest is -75 and there is no sleep; with 50
            // ms elapsed, it sleeps 175 ms.
            long rest = this.sendMinimumIntervalVal - this.lastSendWatch.ElapsedMilliseconds;
            if (rest > 0)
            {
                Thread.Sleep((int)rest);
            }
        }
    }
}
