/*
 * Reads settings and status from a lighting controller over a serial link, and writes them back.
 * Each Monitor method checks its arguments and gets a request payload from CommandBuilder. It
 * wraps the payload into a frame with FrameCodec.BuildRequest and exchanges it through the shared
 * serialCommObj with CheckSendAndRecv. It then unwraps the reply with FrameCodec.ExtractPayload
 * and decodes it with a CommandBuilder TryGet method. Set, Order and Exec methods build frames the
 * same way but hand them to OrderCommon, which discards the reply. Dispose disconnects and clears
 * serialCommObj; after that, the helper methods' null checks raise MILCOSCommException.
 */
using System;

namespace NORDERIX.MILCOSComm
{
    /// <summary>
    /// ライティングコントロール機器から情報を読み取るクラス
    /// </summary>
    public class LightingControlIR : LightingControl
    {
        /// <summary>
        /// SerialCommObj解放用
        /// </summary>
        private bool disposed = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public LightingControlIR()
            : this(false)
        {

        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="isPersistentConnection">連続接続モード。trueの場合、接続状態を保持する。Open, Closeの明示的なメソッドの実行が必要。</param>
        public LightingControlIR(bool isPersistentConnection)
            : base(isPersistentConnection, true)
        {
            // The serial object gets the same persistence flag that the base class receives. Open
            // and Close later read that flag back through serialCommObj.IsPersistentConnection, so
            // the two must agree. tcpCommObj is cleared because no method in this class sends
            // anything through it; every exchange below goes through serialCommObj.
            try
            {
                this.serialCommObj = new SerialCommunication(isPersistentConnection);
                this.tcpCommObj = null;
            }
            catch
            {
                // A failure while creating SerialCommunication reaches the caller unchanged, and
                // no instance is produced. The bare rethrow keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        /// <param name="disposing">マネージドとアンマネージドの両方をクリーンアップするのかどうかを示すBoolean値</param>
        protected override void Dispose(bool disposing)
        {
            // A second Dispose call returns here at once. Disconnect and Dispose on the serial
            // object therefore run at most once per instance, even if callers dispose twice.
            if (this.disposed)
            {
                return;
            }

            // The teardown is wrapped so that a failing Disconnect or Dispose cannot stop the
            // instance from being marked as disposed below.
            try
            {
                // Disconnect runs before Dispose, so a link that is still open is closed before
                // its resources are released. The field is then cleared. From then on, Open,
                // Close, the timeout and port accessors and OrderCommon all throw
                // MILCOSCommException with the null-object message, and IsConnected answers false.
                if (this.serialCommObj != null)
                {
                    this.serialCommObj.Disconnect();
                    this.serialCommObj.Dispose();
                    this.serialCommObj = null;
                }
            }
            catch
            {
            }

            // The flag is set even when Disconnect or Dispose threw, because the empty catch above
            // discards those exceptions. A failed teardown is therefore not tried again on the
            // next Dispose call.
            this.disposed = true;
        }

        /// <summary>
        /// 破棄済みの場合に例外を送出する
        /// </summary>
        private void ThrowIfDisposed()
        {
            // GetType gives the runtime type, so an instance of a derived class reports its own
            // full type name in the ObjectDisposedException message.
            if (this.disposed)
            {
                throw new ObjectDisposedException(this.GetType().FullName);
            }
        }

        /// <summary>
        /// 接続します。
        /// コンストラクタで指定された場所に接続します。
        /// </summary>
        /// <remarks>isPersistentConnection=trueに限り、使用できる</remarks>
        public override void Open()
        {
            // Two preconditions are checked, in this order. First, the serial object must still
            // exist; it is null after Dispose. Second, it must have been built in persistent mode.
            // A non-persistent instance rejects Open with MILCOSCommException instead of
            // connecting.
            if (serialCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.SERIALCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }
            if (!serialCommObj.IsPersistentConnection)
            {
                throw new MILCOSCommException(Properties.Resources.NOT_PERSISTENT_CONNECTION_ERROR_MESSAGE);
            }
            try
            {
                // Errors from Connect reach the caller unchanged. The catch only rethrows, so the
                // original exception type and stack trace are kept rather than being wrapped in
                // MILCOSCommException.
                serialCommObj.Connect();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 切断します。
        /// </summary>
        /// <remarks>isPersistentConnection=trueに限り、使用できる</remarks>
        public override void Close()
        {
            // Close makes the same two checks as Open, in the same order. Calling Close on a
            // disposed or non-persistent instance therefore throws instead of returning quietly.
            if (serialCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.SERIALCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }
            if (!serialCommObj.IsPersistentConnection)
            {
                throw new MILCOSCommException(Properties.Resources.NOT_PERSISTENT_CONNECTION_ERROR_MESSAGE);
            }
            try
            {
                // Only the link is dropped here. serialCommObj stays assigned, unlike after
                // Dispose, so the same object is still there for a later Open.
                serialCommObj.Disconnect();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 指定した時間間隔で指定したポートから接続を試みる
        /// </summary>
        /// <param name="timeoutVal">接続を試みるタイムアウト値</param>
        /// <param name="testPortName">試験を行うポート名</param>
        /// <returns>
        ///     <list type="Boolean">
        ///         <item>「True」 ：接続中/接続に成功</item>
        ///         <item>「False」：接続していない/接続失敗</item>
        ///     </list>
        /// </returns>
        /// <exception cref="MILCOSCommException">serialCommObjオブジェクトが生成されていない場合に発生する。</exception>
        /// <exception cref="System.ArgumentException">timeoutValが負数の場合に発生する。</exception>
        public bool TryConnect(int timeoutVal, string testPortName)
        {
            // A missing serial object is an error here, whereas IsConnected treats the same state
            // as a plain false.
            if (serialCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.SERIALCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }
            // Zero passes this check; only negative timeouts are rejected. For example, -1 throws
            // ArgumentException naming timeoutVal before any port is touched. testPortName is
            // passed on unchecked.
            if (timeoutVal < 0)
            {
                throw new System.ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "timeoutVal");
            }

            // The true or false result comes straight from SerialCommunication.TryConnect; this
            // method adds no retry and no state of its own.
            return serialCommObj.TryConnect(timeoutVal, testPortName);
        }

        /// <summary>
        /// ポートに接続されているか確認する
        /// </summary>
        /// <returns>
        ///     <list type="Boolean">
        ///         <item>「True」 ：接続中</item>
        ///         <item>「False」：接続していない</item>
        ///     </list>
        /// </returns>
        public override bool IsConnected()
        {
            // A missing serial object, which is the state after Dispose, yields false rather than
            // an exception. Callers can therefore poll this at any point in the object's life.
            if (serialCommObj == null)
            {
                return false;
            }

            return serialCommObj.IsConnected();
        }

        /// <summary>
        /// 送出トータル平均時間の最小間隔を指定された値で更新する
        /// </summary>
        /// <param name="minimumIntervalVal">送出の最小間隔[ms]</param>
        /// <exception cref="MILCOSCommException">serialCommObjオブジェクトが生成されていない場合に発生する。</exception>
        /// <exception cref="System.ArgumentException">minimumIntervalValが負数の場合に発生する。</exception>
        public void SetSendMinimumIntervalVal(int minimumIntervalVal)
        {
            // The null check comes before the range check, so a disposed instance reports the
            // null-object error even when the argument is also negative.
            if (serialCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.SERIALCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }
            // Zero is accepted and any negative interval is rejected. A value of -5 throws before
            // SerialCommunication sees it, so the stored interval is left unchanged when the
            // argument is refused.
            if (minimumIntervalVal < 0)
            {
                throw new System.ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "minimumIntervalVal");
            }

            serialCommObj.SetSendMinimumIntervalVal(minimumIntervalVal);
        }

        /// <summary>
        /// 送出トータル平均時間の最小間隔の現在値を返す
        /// </summary>
        /// <param name="minimumIntervalVal">送出トータル平均時間の最小間隔[ms]</param>
        /// <exception cref="MILCOSCommException">serialCommObjオブジェクトが生成されていない場合に発生する。</exception>
        public void GetSendMinimumIntervalVal(out int minimumIntervalVal)
        {
            // Only the null check applies. The out value is whatever SerialCommunication currently
            // holds, including any value set earlier through SetSendMinimumIntervalVal.
            if (serialCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.SERIALCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }

            serialCommObj.GetSendMinimumIntervalVal(out minimumIntervalVal);
        }

        /// <summary>
        /// データ送受信のタイムアウトの値を指定された値で更新する
        /// </summary>
        /// <param name="writeTimeOutVal">送信したデータ書き込みのタイムアウト時間[ms]</param>
        /// <param name="readTimeOutVal">データ読み込みのタイムアウト時間[ms]</param>
        /// <exception cref="MILCOSCommException">serialCommObjオブジェクトが生成されていない場合に発生する。</exception>
        /// <exception cref="System.ArgumentException">writeTimeOutValが無限大時間を表す-1未満の負数の場合に発生する。</exception>
        /// <exception cref="System.ArgumentException">readTimeOutValが無限大時間を表す-1未満の負数の場合に発生する。</exception>
        public override void SetTimeOutVal(int writeTimeOutVal, int readTimeOutVal)
        {
            if (serialCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.SERIALCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }

            // -1 is let through for each timeout, and anything below it fails. The write timeout
            // is checked first, so with both arguments at -2 the exception names writeTimeOutVal.
            // Neither value is applied unless both pass, because the call at the end runs only
            // after both checks.
            if (writeTimeOutVal < -1)
            {
                throw new System.ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "writeTimeOutVal");
            }
            if (readTimeOutVal < -1)
            {
                throw new System.ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "readTimeOutVal");
            }

            serialCommObj.SetTimeOutVal(writeTimeOutVal, readTimeOutVal);
        }

        /// <summary>
        /// データ送受信のタイムアウトの現在値を返す
        /// </summary>
        /// <param name="writeTimeOutVal">送信したデータ書き込みのタイムアウト時間[ms]</param>
        /// <param name="readTimeOutVal">データ読み込みのタイムアウト時間[ms]</param>
        /// <exception cref="MILCOSCommException">serialCommObjオブジェクトが生成されていない場合に発生する。</exception>
        public override void GetTimeOutVal(out int writeTimeOutVal, out int readTimeOutVal)
        {
            // Reads both timeouts back in one call. There is no range handling here; the values
            // are exactly what SerialCommunication stores.
            if (serialCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.SERIALCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }

            serialCommObj.GetTimeOutVal(out writeTimeOutVal, out readTimeOutVal);
        }

        /// <summary>
        /// Com名を変更する
        /// </summary>
        /// <param name="portName">新規に変更するポート名</param>
        /// <exception cref="System.ArgumentException">portNameがnull、または、empty文字列の場合に発生する。</exception>
        /// <exception cref="MILCOSCommException">serialCommObjオブジェクトが生成されていない場合に発生する。</exception>
        /// <exception cref="MILCOSCommException">SerialPortオブジェクト生成に失敗した場合に発生する。</exception>
        public void SetPortName(String portName)
        {
            // The argument is checked before the serial object. A null or empty port name on a
            // disposed instance therefore reports ArgumentException rather than the null-object
            // MILCOSCommException.
            if (String.IsNullOrEmpty(portName))
            {
                throw new System.ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "portName");
            }
            if (serialCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.SERIALCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }

            try
            {
                // Failures inside SerialCommunication.SetPortName, such as being unable to create
                // the new port, reach the caller unchanged.
                serialCommObj.SetPortName(portName);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Com名を取得する
        /// </summary>
        /// <param name="portName">現在のポート名</param>
        /// <exception cref="MILCOSCommException">serialCommObjオブジェクトが生成されていない場合に発生する。</exception>
        public void GetPortName(out String portName)
        {
            // Needs a live serial object; the out value comes straight from SerialCommunication,
            // and any exception it raises passes through unchanged.
            if (serialCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.SERIALCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }

            try
            {
                serialCommObj.GetPortName(out portName);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// コントローラNoの確認(処理なし)
        /// </summary>
        /// <param name="args"></param>
        private void ThrowIfInvalidControllerNo(params object[] args)
        {
        }

        /// <summary>
        /// 引数byteArrayをシリアルポートへ書き込み、返答を受け取る
        /// </summary>
        /// <param name="byteArray">書き込み対象のbyte型配列</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">serialCommObjオブジェクトが生成されていない場合に発生する。</exception>
        private void OrderCommon(byte[] byteArray, bool isBeepOff)
        {
            // Shared by every Set, Order and Exec method. The reply returned by CheckSendAndRecv
            // is discarded, so a normal return only means the exchange did not throw. The third
            // argument is true here, whereas every Monitor method passes false on its own
            // exchange.
            if (serialCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.SERIALCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }

            try
            {
                // Exceptions from the exchange pass up unchanged. Each public caller's own catch
                // then wraps them in a MILCOSCommException carrying that caller's message.
                serialCommObj.CheckSendAndRecv(byteArray, isBeepOff, true);
            }
            catch
            {
                throw;
            }
        }

        #region 情報読み取りメソッド

        /// <summary>
        /// 点灯調光率を読み取る
        /// </summary>
        /// <param name="dimmerHalf">点灯調光率(0%~100%は0x00~0xC8で表現される。200 dimmerHalf = 100%)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="circuitNo">回路No</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorCurrentDimmer(out byte dimmerHalf, byte controllerNo, byte circuitNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // circuitNo is the only argument validated here. The rejection is an ArgumentException
            // thrown before the try block, so it is not wrapped in MILCOSCommException the way
            // transport and decode errors are.
            if (!LightingControl.IsValidCircuitNo(circuitNo))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "circuitNo");
            }

            // Gives the out value a defined start. Any failure below throws, so a caller only ever
            // sees a value filled by the decoder.
            dimmerHalf = 0;

            try
            {
                // Every Monitor method follows these four steps. CommandBuilder supplies the
                // payload, and FrameCodec.BuildRequest frames it, here for circuitNo, group 0, no
                // group flag. CheckSendAndRecv exchanges it with false as its third argument, and
                // ExtractPayload unwraps the reply. This path has no null check on serialCommObj,
                // so after Dispose the resulting NullReferenceException is wrapped by the catch
                // below.
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_03_R);
                byte[] controlCode = FrameCodec.BuildRequest(circuitNo, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                // circuitNo is also given to the decoder, so the reply is read against the circuit
                // that was requested. A false result throws a MILCOSCommException here, which the
                // catch below immediately wraps again with the same text.
                if (!CommandBuilder.TryGetCurrentDimmer(recvByte, out dimmerHalf, circuitNo))
                {
                    throw new MILCOSCommException(Properties.Resources.DIMMER_RATE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                // The catch covers the whole try, including the throw just above. Callers
                // therefore always get a MILCOSCommException with this message. Its InnerException
                // holds the real cause: a transport exception, a framing exception, or the inner
                // MILCOSCommException for a failed decode.
                throw new MILCOSCommException(Properties.Resources.DIMMER_RATE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 点灯調光率を読み取る
        /// </summary>
        /// <param name="dimmerHalf">点灯調光率(0%~100%は0x00~0xC8で表現される。200 dimmerHalf = 100%)</param>
        /// <param name="isSensorOn">照度センサが作動するか</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="circuitNo">回路No</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        /// <remarks>非推奨メソッド</remarks>
        [Obsolete("Use MonitorCurrentDimmer(out byte dimmerHalf, byte controllerNo, byte circuitNo, bool isBeepOff).", true)]
        public void MonitorCurrentDimmer(out byte dimmerHalf, out bool isSensorOn, byte controllerNo, byte circuitNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            if (!LightingControl.IsValidCircuitNo(circuitNo))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "circuitNo");
            }

            // Both outs get fixed starting values. The Obsolete attribute has its error flag set,
            // so code that names this overload does not compile.
            dimmerHalf = 0;
            isSensorOn = false;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_03_R);
                byte[] controlCode = FrameCodec.BuildRequest(circuitNo, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                // The request is the same as in the current overload. Only the decoder differs: it
                // returns the sensor flag as well and does not take the circuit number.
                if (!CommandBuilder.TryGetDimmerState(recvByte, out dimmerHalf, out isSensorOn))
                {
                    throw new MILCOSCommException(Properties.Resources.DIMMER_RATE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.DIMMER_RATE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 色温度の読み取る
        /// </summary>
        /// <param name="usColorTemp">色温度</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorCurrentColorTemp(out UInt16 usColorTemp, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // Colour temperature is read as a controller-wide value. The frame uses circuit 0 and
            // group 0, unlike the per-circuit dimmer and power reads.
            usColorTemp = 0;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_11_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                // The 16-bit field in the reply is decoded with TryGetEnergy straight into the out
                // parameter. A false result throws with the colour-temperature text, which the
                // catch then wraps again.
                if (!CommandBuilder.TryGetEnergy(recvByte, out usColorTemp))
                {
                    throw new MILCOSCommException(Properties.Resources.COLOR_TEMP_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.COLOR_TEMP_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 現在の消費電力を読み取る
        /// </summary>
        /// <param name="power">消費電力[W]</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="circuitNo">回路No</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorCurrentPower(out UInt16 power, byte controllerNo, byte circuitNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // Has the same shape as MonitorCurrentDimmer: the circuit number is validated by the
            // base-class helper, addresses the frame, and is also handed to the decoder.
            if (!LightingControl.IsValidCircuitNo(circuitNo))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "circuitNo");
            }

            power = 0;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_2F_R);
                byte[] controlCode = FrameCodec.BuildRequest(circuitNo, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                // Passing circuitNo to the decoder ties the reading to the requested circuit. A
                // mismatch or malformed reply becomes a false result and then a
                // MILCOSCommException with the power text.
                if (!CommandBuilder.TryGetCurrentPower(recvByte, out power, circuitNo))
                {
                    throw new MILCOSCommException(Properties.Resources.POWER_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.POWER_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 現在の実行シーンと実行状態を読み取る
        /// </summary>
        /// <param name="sceneId">実行シーン</param>
        /// <param name="runningMode">実行状態</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorCurrentRunningMode(out SCENE_ID sceneId, out RUNNING_MODE runningMode, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // Both outs start at UNKNOWN. Every failure throws, so these defaults are never what a
            // normal return delivers.
            sceneId = SCENE_ID.UNKNOWN;
            runningMode = RUNNING_MODE.UNKNOWN;

            try
            {
                // The decoder writes into plain bytes first, so the enum outs are set only after
                // the whole reply has decoded successfully.
                byte uCurSceneId = 0;
                byte uCurRunningMode = 0;
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_10_R);
                // The running state is controller-wide, so the frame is built with circuit 0 and
                // group 0.
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetScheduleSlot(recvByte, out uCurSceneId, out uCurRunningMode))
                {
                    throw new MILCOSCommException(Properties.Resources.RUNNING_MODE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
                // These casts do no range check. A byte that matches no SCENE_ID or RUNNING_MODE
                // member still becomes an enum value with that number, so callers should not
                // assume they will get a named member.
                sceneId = (SCENE_ID)uCurSceneId;
                runningMode = (RUNNING_MODE)uCurRunningMode;
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.RUNNING_MODE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 目標露光量を読み取る
        /// </summary>
        /// <param name="usIllumination">露光量[lx]</param>
        /// <param name="isSensorOn">照度センサが作動しているか</param>
        /// <param name="sceneId">シーンNo</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorTargetIllumination(out UInt16 usIllumination, out bool isSensorOn, SCENE_ID sceneId, byte controllerNo, bool isBeepOff)
        {
            // The scene is checked before anything else. An invalid sceneId throws
            // ArgumentException outside the try block, so it is not wrapped as a monitor failure.
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }

            this.ThrowIfInvalidControllerNo(controllerNo);

            usIllumination = 0;
            isSensorOn = false;

            try
            {
                // postStr is declared here and filled by one of the two branches below; the choice
                // of branch also fixes which decoder reads the reply.
                byte[] postStr = null;
                byte usSchedule = 0;

                // Scene 0 and the other scenes use different requests. Scene 0 sends a fixed
                // monitor command, and any other scene builds a request that carries the scene
                // number. The same test on sceneId picks the matching decoder below.
                if ((byte)sceneId == 0)
                {
                    postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_06_R);
                }
                else
                {
                    postStr = CommandBuilder.CreatePowerLevel((byte)sceneId);
                }

                // The frame goes to circuit 1 with no group, whichever scene is being asked about.
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                // Each half of this condition applies only to its own scene case, so exactly one
                // decoder runs. The scene-specific decoder also returns a schedule byte in
                // usSchedule, which is not passed back to the caller.
                if ((((byte)sceneId == 0) && !CommandBuilder.TryGetStatusValue(recvByte, out usIllumination, out isSensorOn)) ||
                    (((byte)sceneId != 0) && !CommandBuilder.TryGetUShortWithMode(recvByte, out usIllumination, out isSensorOn, out usSchedule)))
                {
                    throw new MILCOSCommException(Properties.Resources.TARGET_ILLUMI_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.TARGET_ILLUMI_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 回路1、2の点灯時の調光率の読み取る
        /// </summary>
        /// <param name="byDimmer1Half">回路1の点灯時の調光率(0%~100%は0x00~0xC8で表現される。200 Dimmer1Half= 100%)</param>
        /// <param name="byDimmer2Half">回路2の点灯時の調光率(0%~100%は0x00~0xC8で表現される。200 Dimmer1Half= 100%)</param>
        /// <param name="isSensorOn">調光センサが作動しているか</param>
        /// <param name="sceneId">シーンNo</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorTargetDimmer(out byte byDimmer1Half, out byte byDimmer2Half, out bool isSensorOn, SCENE_ID sceneId, byte controllerNo, bool isBeepOff)
        {
            // Has the same scene validation as the other per-scene reads. It is thrown before the
            // try, so it is not wrapped.
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            // uCircuitNo is declared outside the try so that the catch can tell which circuit was
            // being read when something failed. It is 1 during the first exchange and 2 during the
            // second.
            byte uCircuitNo = 0;
            byDimmer1Half = 0;
            byDimmer2Half = 0;
            isSensorOn = false;

            try
            {
                // Circuit 1 is read first. Its sensor flag is the one returned in isSensorOn.
                uCircuitNo = 1;
                byte[] postStr;
                // As in MonitorTargetIllumination, scene 0 uses a fixed command and other scenes
                // use a builder that takes the scene number. The decoder pair below follows the
                // same split.
                if ((byte)sceneId == 0)
                {
                    postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_05_R);
                }
                else
                {
                    postStr = CommandBuilder.CreateDimmerLevel((byte)sceneId);
                }
                byte[] controlCode = FrameCodec.BuildRequest(uCircuitNo, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                byte usScheduleNo = 0;
                // Scene 0 decodes with TryGetStatusLevel; other scenes decode with
                // TryGetStateAndValue, whose schedule byte lands in usScheduleNo and is not
                // returned.
                if ((((byte)sceneId == 0) && !CommandBuilder.TryGetStatusLevel(recvByte, out byDimmer1Half, out isSensorOn)) ||
                    (((byte)sceneId != 0) && !CommandBuilder.TryGetStateAndValue(recvByte, out byDimmer1Half, out isSensorOn, out usScheduleNo)))
                {
                    throw new MILCOSCommException(Properties.Resources.TARGET_DIMMER_TEXT + Properties.Resources.CIRCUIT1_TEXT_W_BR + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }

                // A second full round trip reads circuit 2. If it fails, byDimmer1Half has already
                // been filled, but the method throws, so the caller does not receive it.
                uCircuitNo = 2;
                if ((byte)sceneId == 0)
                {
                    postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_05_R);
                }
                else
                {
                    postStr = CommandBuilder.CreateDimmerLevel((byte)sceneId);
                }
                // Only the circuit field changes between the two frames; group, group flag and
                // beep setting are the same as for circuit 1.
                controlCode = FrameCodec.BuildRequest(uCircuitNo, 0, postStr, false, isBeepOff);
                recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                // Circuit 2's sensor flag goes into a local and is not merged into isSensorOn;
                // only circuit 1's flag is reported.
                bool isSensorOn2 = false;
                if ((((byte)sceneId == 0) && !CommandBuilder.TryGetStatusLevel(recvByte, out byDimmer2Half, out isSensorOn2)) ||
                    (((byte)sceneId != 0) && !CommandBuilder.TryGetStateAndValue(recvByte, out byDimmer2Half, out isSensorOn2, out usScheduleNo)))
                {
                    throw new MILCOSCommException(Properties.Resources.TARGET_DIMMER_TEXT + Properties.Resources.CIRCUIT2_TEXT_W_BR + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                // Example: a timeout during the second exchange leaves uCircuitNo at 2, so the
                // message uses the circuit-2 text from StatusTextResolver. A failure in the first
                // exchange gives the circuit-1 text.
                string monitorCircuitNo = StatusTextResolver.GetCircuitNoText(uCircuitNo);
                throw new MILCOSCommException(Properties.Resources.TARGET_DIMMER_TEXT + monitorCircuitNo + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 最大調光率の読み取る
        /// </summary>
        /// <param name="byMaxDimmerHalf">最大調光率(0%~100%は0x00~0xC8で表現される。200 Dimmer1Half= 100%)</param>
        /// <param name="sceneId">シーンNo</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorMaxDimmer(out byte byMaxDimmerHalf, SCENE_ID sceneId, byte controllerNo, bool isBeepOff)
        {
            // An invalid scene throws ArgumentException before any traffic and is not wrapped.
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            byMaxDimmerHalf = 0;

            try
            {
                byte[] postStr;
                // Uses the same scene split as the other per-scene reads. Scene 0 sends a fixed
                // command decoded by TryGetLevelA; other scenes build a scene request decoded by
                // TryGetPairA, whose extra schedule byte is dropped.
                if ((byte)sceneId == 0)
                {
                    postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_07_R);
                }
                else
                {
                    postStr = CommandBuilder.CreateDimmerStep((byte)sceneId);
                }

                // Addressed to circuit 1, group 0, with no group flag, for every scene.
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                byte usSchedule = 0;
                if ((((byte)sceneId == 0) && !CommandBuilder.TryGetLevelA(recvByte, out byMaxDimmerHalf)) ||
                    (((byte)sceneId != 0) && !CommandBuilder.TryGetPairA(recvByte, out byMaxDimmerHalf, out usSchedule)))
                {
                    throw new MILCOSCommException(Properties.Resources.DIMMER_MAX_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.DIMMER_MAX_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 最小調光率の読み取る
        /// </summary>
        /// <param name="byMinDimmerHalf">最小調光率(0%~100%は0x00~0xC8で表現される。200 Dimmer1Half= 100%)</param>
        /// <param name="sceneId">シーンNo</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorMinDimmer(out byte byMinDimmerHalf, SCENE_ID sceneId, byte controllerNo, bool isBeepOff)
        {
            // An invalid scene is rejected before anything is sent.
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            byMinDimmerHalf = 0;

            try
            {
                byte[] postStr;
                // Works like MonitorMaxDimmer. Scene 0 uses a fixed command with TryGetLevelB;
                // other scenes use CreateDimmerPreset with TryGetPairB, whose schedule byte is
                // discarded.
                if ((byte)sceneId == 0)
                {
                    postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_08_R);
                }
                else
                {
                    postStr = CommandBuilder.CreateDimmerPreset((byte)sceneId);
                }

                // Sent to circuit 1 with no group, so the minimum is read for the single
                // controller, not per circuit.
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                byte usSchedule = 0;
                if ((((byte)sceneId == 0) && !CommandBuilder.TryGetLevelB(recvByte, out byMinDimmerHalf)) ||
                    (((byte)sceneId != 0) && !CommandBuilder.TryGetPairB(recvByte, out byMinDimmerHalf, out usSchedule)))
                {
                    throw new MILCOSCommException(Properties.Resources.DIMMER_MIN_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.DIMMER_MIN_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 消灯時調光率の読み取る
        /// </summary>
        /// <param name="byNoneDimmerHalf">消灯時調光率(0%~100%は0x00~0xC8で表現される。200 Dimmer1Half= 100%)</param>
        /// <param name="humanSensorMode">人感センサモード</param>
        /// <param name="sceneId">シーンNo</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorNoneDimmer(out byte byNoneDimmerHalf, out HUMAN_SENSOR_MODE humanSensorMode, SCENE_ID sceneId, byte controllerNo, bool isBeepOff)
        {
            // Scene validation runs first and throws ArgumentException outside the try.
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            byNoneDimmerHalf = 0;
            // OFF is the fallback until a reply has been decoded; it is replaced below once the
            // flag and mode are known.
            humanSensorMode = HUMAN_SENSOR_MODE.OFF;

            try
            {
                byte[] postStr;
                // Scene 0 sends a fixed command; any other scene builds its request with
                // CreateRelayState and the scene number. The decoders below follow the same split.
                if ((byte)sceneId == 0)
                {
                    postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_0A_R);
                }
                else
                {
                    postStr = CommandBuilder.CreateRelayState((byte)sceneId);
                }

                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                // The decoders return raw pieces, a sensor-on flag and a mode byte, which are
                // combined into humanSensorMode after the check.
                bool isHumanSensorOn = false;
                byte uNoneDimmerModeVal = 0;
                byte usSchedule = 0;
                if ((((byte)sceneId == 0) && !CommandBuilder.TryGetLevelWithFlag(recvByte, out byNoneDimmerHalf, out isHumanSensorOn, out uNoneDimmerModeVal)) ||
                    (((byte)sceneId != 0) && !CommandBuilder.TryGetFlagAndLevel(recvByte, out byNoneDimmerHalf, out isHumanSensorOn, out uNoneDimmerModeVal, out usSchedule)))
                {
                    throw new MILCOSCommException(Properties.Resources.DIMMER_NONE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
                // With the sensor flag off, the mode byte is ignored and OFF is reported, whatever
                // mode number the controller sent.
                if (!isHumanSensorOn)
                {
                    humanSensorMode = HUMAN_SENSOR_MODE.OFF;
                }
                else
                {
                    // Otherwise the enum value is the mode byte plus one. For example, mode byte 1
                    // gives the HUMAN_SENSOR_MODE member with value 2. SetNoneDimmer maps the
                    // other way with an explicit switch. The sum is computed as an int and then
                    // cast to byte, so a mode byte of 255 wraps to 0 in the default unchecked
                    // context.
                    humanSensorMode = (HUMAN_SENSOR_MODE)(byte)(uNoneDimmerModeVal + 1);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.DIMMER_NONE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 人感センサ点灯保持時間の読み取る
        /// </summary>
        /// <param name="byHumanSensorHoldingTimeDeca">人感センサ点灯保持時間(秒)/10</param>
        /// <param name="sceneId">シーンNo</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorHumanSensorHoldingTime(out byte byHumanSensorHoldingTimeDeca, SCENE_ID sceneId, byte controllerNo, bool isBeepOff)
        {
            // The scene is checked before the request is built; a rejection is an unwrapped
            // ArgumentException.
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            byHumanSensorHoldingTimeDeca = 0;

            try
            {
                byte[] postStr;
                // Scene 0 uses a fixed command; other scenes use CreateRelayPulse with the scene
                // number. The reply is decoded by TryGetByteC or TryGetPairC to match.
                if ((byte)sceneId == 0)
                {
                    postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_0B_R);
                }
                else
                {
                    postStr = CommandBuilder.CreateRelayPulse((byte)sceneId);
                }

                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                byte usSchedule = 0;
                // The value is returned as the raw byte from the reply; no scaling is applied
                // here. The per-scene decoder's schedule byte is dropped.
                if ((((byte)sceneId == 0) && !CommandBuilder.TryGetByteC(recvByte, out byHumanSensorHoldingTimeDeca)) ||
                    (((byte)sceneId != 0) && !CommandBuilder.TryGetPairC(recvByte, out byHumanSensorHoldingTimeDeca, out usSchedule)))
                {
                    throw new MILCOSCommException(Properties.Resources.HUMAN_SENSOR_HOLDING_TIME_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.HUMAN_SENSOR_HOLDING_TIME_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 不在時調光切り替え時間の読み取る
        /// </summary>
        /// <param name="byNoneFade">不在時調光切り替え時間(秒)</param>
        /// <param name="sceneId">シーンNo</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorNoneFade(out byte byNoneFade, SCENE_ID sceneId, byte controllerNo, bool isBeepOff)
        {
            // Scene validation comes first, outside the try.
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            byNoneFade = 0;

            try
            {
                byte[] postStr;
                // Scene 0 uses a fixed command, and other scenes use CreateRelayToggle with the
                // scene number. The matching decoder pair is TryGetByteD and TryGetPairD.
                if ((byte)sceneId == 0)
                {
                    postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_0C_R);
                }
                else
                {
                    postStr = CommandBuilder.CreateRelayToggle((byte)sceneId);
                }

                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                byte usSchedule = 0;
                // The raw byte from the reply is returned unchanged; the schedule byte from the
                // per-scene decoder is not passed on.
                if ((((byte)sceneId == 0) && !CommandBuilder.TryGetByteD(recvByte, out byNoneFade)) ||
                    (((byte)sceneId != 0) && !CommandBuilder.TryGetPairD(recvByte, out byNoneFade, out usSchedule)))
                {
                    throw new MILCOSCommException(Properties.Resources.NONE_FADE_TIME_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.NONE_FADE_TIME_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// オフディレイの読み取る
        /// </summary>
        /// <param name="byOffDelayDeca">オフディレイ(秒)/10(0秒 = 0、無限 = 255、1～2550秒 = 1～255×10秒)</param>
        /// <param name="sceneId">シーンNo</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorOffDelay(out byte byOffDelayDeca, SCENE_ID sceneId, byte controllerNo, bool isBeepOff)
        {
            // An invalid scene throws ArgumentException before any exchange.
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            byOffDelayDeca = 0;

            try
            {
                byte[] postStr;
                // Scene 0 uses a fixed command; other scenes use CreateRelayTimer with the scene
                // number. The decoder is TryGetByteE or TryGetPairE accordingly.
                if ((byte)sceneId == 0)
                {
                    postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_0D_R);
                }
                else
                {
                    postStr = CommandBuilder.CreateRelayTimer((byte)sceneId);
                }

                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                byte usSchedule = 0;
                // The byte is passed to the caller as received, so values such as 255 reach the
                // caller unchanged. The per-scene schedule byte is discarded.
                if ((((byte)sceneId == 0) && !CommandBuilder.TryGetByteE(recvByte, out byOffDelayDeca)) ||
                    (((byte)sceneId != 0) && !CommandBuilder.TryGetPairE(recvByte, out byOffDelayDeca, out usSchedule)))
                {
                    throw new MILCOSCommException(Properties.Resources.OFF_DELAY_TIME_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.OFF_DELAY_TIME_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 色温度の読み取る
        /// </summary>
        /// <param name="usColorTemp">色温度</param>
        /// <param name="sceneId">シーンNo</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorColorTemp(out UInt16 usColorTemp, SCENE_ID sceneId, byte controllerNo, bool isBeepOff)
        {
            // Scene validation is outside the try, so a bad scene is reported as
            // ArgumentException.
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            usColorTemp = 0;

            try
            {
                byte[] postStr;
                // This is a per-scene colour temperature. MonitorCurrentColorTemp uses a different
                // command on circuit 0. Scene 0 uses a fixed command, and other scenes use
                // CreateOutputSetting with the scene number.
                if ((byte)sceneId == 0)
                {
                    postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_19_R);
                }
                else
                {
                    postStr = CommandBuilder.CreateOutputSetting((byte)sceneId);
                }

                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                byte usSchedule = 0;
                // Scene 0 decodes with TryGetUShortA; other scenes use TryGetUShortWithIndex,
                // whose index byte is dropped.
                if ((((byte)sceneId == 0) && !CommandBuilder.TryGetUShortA(recvByte, out usColorTemp)) ||
                    (((byte)sceneId != 0) && !CommandBuilder.TryGetUShortWithIndex(recvByte, out usColorTemp, out usSchedule)))
                {
                    throw new MILCOSCommException(Properties.Resources.COLOR_TEMP_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.COLOR_TEMP_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// フェードイン時間の読み取る
        /// </summary>
        /// <param name="byFadeIn">フェードイン時間(秒)/10</param>
        /// <param name="sceneId">シーンNo</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorFadeIn(out byte byFadeIn, SCENE_ID sceneId, byte controllerNo, bool isBeepOff)
        {
            try
            {
                // Passes true to select the fade-in time. Argument, transport and decode errors
                // from the core reach the caller unchanged through the bare rethrow.
                this.MonitorFadeInOutCore(true, out byFadeIn, sceneId, controllerNo, isBeepOff);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// フェードアウト時間の読み取る
        /// </summary>
        /// <param name="byFadeOut">フェードアウト時間(秒)/10</param>
        /// <param name="sceneId">シーンNo</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorFadeOut(out byte byFadeOut, SCENE_ID sceneId, byte controllerNo, bool isBeepOff)
        {
            try
            {
                // Same core call with false, which selects the fade-out time; the core's
                // exceptions pass through unchanged.
                this.MonitorFadeInOutCore(false, out byFadeOut, sceneId, controllerNo, isBeepOff);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// フェードイン時間・フェードアウト時間を読み取る
        /// </summary>
        /// <param name="isFadeIn">「True」：フェードイン時間を読み取る</param>
        /// <param name="byFadeInOut">フェードイン時間(秒)/10</param>
        /// <param name="sceneId">シーンNo</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        protected void MonitorFadeInOutCore(bool isFadeIn, out byte byFadeInOut, SCENE_ID sceneId, byte controllerNo, bool isBeepOff)
        {
            // Scene validation lives in the core, so both public wrappers get the same check.
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            byFadeInOut = 0;

            // The label is chosen before the try block. Both the decode-failure throw and the
            // catch then report the fade-in or fade-out text that matches the request.
            string strControl = "";
            if (isFadeIn)
            {
                strControl = Properties.Resources.FADE_IN_TIME_TEXT;
            }
            else
            {
                strControl = Properties.Resources.FADE_OUT_TIME_TEXT;
            }

            try
            {
                // Unlike the other per-scene reads there is no scene-0 branch. The same builder is
                // used for every scene, with isFadeIn choosing which time is requested.
                byte[] postStr = CommandBuilder.CreateOutputControl(isFadeIn, (byte)sceneId);
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                bool isFadeInRes = false;
                byte usScheduleNo = 0;
                // The decoder also yields a fade-in flag and a schedule byte from the reply; only
                // the time byte is handed to the caller.
                if (!CommandBuilder.TryGetFlaggedBytes(recvByte, out isFadeInRes, out byFadeInOut, out usScheduleNo))
                {
                    throw new MILCOSCommException(strControl + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                // Wraps every failure, including the decode failure thrown just above, with the
                // direction-specific label.
                throw new MILCOSCommException(strControl + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// スケジュールモードを読み取る
        /// </summary>
        /// <param name="isScheduleModeTimer">「false」：リアルタイム 「true」タイマー</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorScheduleMode(out bool isScheduleModeTimer, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // false is the starting value; it is replaced by the decoded flag or the method
            // throws.
            isScheduleModeTimer = false;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_2C_R);
                // This controller-wide setting is nevertheless framed for circuit 1, group 0.
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetBoolFlag(recvByte, out isScheduleModeTimer))
                {
                    throw new MILCOSCommException(Properties.Resources.SCHEDULE_MODE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.SCHEDULE_MODE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// スケジュールパターンを読み取る
        /// </summary>
        /// <param name="dt">時刻</param>
        /// <param name="sceneId">setSchedulePatternで指定したsceneId。ただし、NORMAL及びISSCHEDULEはNormalが返る。</param>
        /// <param name="scheduleNo">スケジュールNo(1~4)</param>
        /// <param name="tableNo">テーブルNo(1~10)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorSchedulePattern(out DateTime? dt, out SCENE_ID sceneId, byte scheduleNo, byte tableNo, byte controllerNo, bool isBeepOff)
        {
            // scheduleNo must be 1 to 4, and zero is rejected. For example, 5 throws
            // ArgumentException before any traffic.
            if ((scheduleNo == 0) || (scheduleNo > 4))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "scheduleNo");
            }
            // tableNo must be 1 to 10; this range is narrower than the 1 to 30 used by the
            // specific-day tables.
            if ((tableNo == 0) || (tableNo > 10))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "tableNo");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            // These defaults are what the caller receives when the slot turns out to be empty,
            // because the early return below leaves them untouched.
            dt = null;
            sceneId = SCENE_ID.NORMAL;

            try
            {
                // The request names the schedule and table slot. The reply carries a schedule
                // number and a table number back with the time and the scene.
                byte[] postStr = CommandBuilder.CreateScheduleEntry(scheduleNo, tableNo);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                byte reportScheduleNo;
                byte reportTableNo;
                byte hourVal;
                byte minuteVal;
                byte reportSceneIdVal;
                if (!CommandBuilder.TryGetClockTime(recvByte, out reportScheduleNo, out reportTableNo, out hourVal, out minuteVal, out reportSceneIdVal))
                {
                    throw new MILCOSCommException(Properties.Resources.SCHEDULE_PATTERN_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
                // An hour of 31 or a minute of 63 marks an empty slot; either value alone is
                // enough. The method then returns normally, with dt null and sceneId NORMAL.
                if ((hourVal == 31) || (minuteVal == 63))
                {
                    return;
                }
                // Only the time of day is meaningful; the date part is fixed at 1 January of
                // DATE_SCHEDULE_YEAR. An hour from 24 to 30, or a minute from 60 to 62, makes the
                // DateTime constructor throw ArgumentOutOfRangeException, which the catch reports
                // as a monitor failure.
                dt = new DateTime(DATE_SCHEDULE_YEAR, 1, 1, hourVal, minuteVal, 0);
                // Cast without a range check, so an unlisted scene byte becomes an unnamed
                // SCENE_ID value.
                sceneId = (SCENE_ID)reportSceneIdVal;
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.SCHEDULE_PATTERN_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 曜日(スケジュール)毎のスケジュールを読み取る
        /// </summary>
        /// <param name="scheduleNo">スケジュールNo</param>
        /// <param name="dayOfTheWeekId">DayOfWeekId</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorWeekSchedule(out byte scheduleNo, byte dayOfTheWeekId, byte controllerNo, bool isBeepOff)
        {
            // Day ids 0 to 6 are accepted; 7 and above throw ArgumentException before any
            // exchange.
            if (dayOfTheWeekId > 6)
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "dayOfWeekId");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            scheduleNo = 0;

            try
            {
                // The day id goes into the payload; the frame itself uses circuit 0 and group 0.
                byte[] postStr = CommandBuilder.CreateScheduleClear(dayOfTheWeekId);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                byte reportDayOfTheWeekId;
                byte reportScheduleNo;
                // The reply also carries a day id; only the schedule number is returned to the
                // caller.
                if (!CommandBuilder.TryGetWeekday(recvByte, out reportDayOfTheWeekId, out reportScheduleNo))
                {
                    throw new MILCOSCommException(Properties.Resources.WEEK_SCHEDULE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
                scheduleNo = reportScheduleNo;
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.WEEK_SCHEDULE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 曜日(スケジュール)毎のスケジュールを読み取る
        /// </summary>
        /// <param name="scheduleId">SCHEDULE_ID</param>
        /// <param name="dayOfTheWeekId">DAY_OF_WEEK_ID</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorWeekSchedule(out SCHEDULE_ID scheduleId, DAY_OF_WEEK_ID dayOfTheWeekId, byte controllerNo, bool isBeepOff)
        {
            // Starts at NONE. The byte overload does the validation and the exchange, and its
            // exceptions pass through unchanged, including ArgumentException for a day id above 6.
            scheduleId = SCHEDULE_ID.NONE;
            try
            {
                byte resScheduleNo;
                this.MonitorWeekSchedule(out resScheduleNo, (byte)dayOfTheWeekId, controllerNo, isBeepOff);
                // Direct cast of the reported schedule number, with no range check; a number with
                // no matching member still becomes a SCHEDULE_ID value.
                scheduleId = (SCHEDULE_ID)resScheduleNo;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// カレンダースケジュールを読み取る
        /// </summary>
        /// <param name="dt">日付</param>
        /// <param name="scheduleNo">スケジュールNo</param>
        /// <param name="tableNo">テーブルNo(1~30)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorSpecificDay(out DateTime? dt, out byte scheduleNo, byte tableNo, byte controllerNo, bool isBeepOff)
        {
            // Table numbers run 1 to 30 here; 0 and 31 both throw before anything is sent.
            if ((tableNo == 0) || (tableNo > 30))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "tableNo");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            dt = null;
            scheduleNo = 0;

            try
            {
                // The table number is the only value in this request; the frame is
                // controller-wide, with circuit 0 and group 0.
                byte[] postStr = CommandBuilder.CreateResetCommand(tableNo);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                byte reportTableNo = 0;
                byte monthVal = 0;
                byte dayVal = 0;
                byte reportScheduleNo = 0;
                if (!CommandBuilder.TryGetSchedulePeriod(recvByte, out reportTableNo, out monthVal, out dayVal, out reportScheduleNo))
                {
                    throw new MILCOSCommException(Properties.Resources.YEAR_SCHEDULE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
                // Any one of these markers means the entry holds no usable date: a month of 15, a
                // day of 0xFF, or a schedule number of 0 or 0xFF. The method then returns normally
                // with dt null and scheduleNo 0.
                if ((monthVal == 15) || (dayVal == 0xFF) || (reportScheduleNo == 0) || (reportScheduleNo == 0xFF))
                {
                    dt = null;
                    scheduleNo = 0;
                    return;
                }
                // The year is fixed at DATE_SCHEDULE_YEAR. A month and day that the calendar
                // rejects, such as month 4 with day 31, or month 0, make DateTime throw, and the
                // catch reports a monitor failure.
                dt = new DateTime(DATE_SCHEDULE_YEAR, monthVal, dayVal);
                scheduleNo = reportScheduleNo;
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.YEAR_SCHEDULE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// アドレス番号を読み取る
        /// </summary>
        /// <param name="addressNo">アドレス番号</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorAddressNo(out byte addressNo, bool isBeepOff)
        {
            // No controller number is taken. The frame is addressed to circuit 0, group 0, like
            // the other controller-wide reads.
            addressNo = 0;

            try
            {
                byte[] postStr = CommandBuilder.CreateQueryStatus();
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetChannelCount(recvByte, out addressNo))
                {
                    throw new MILCOSCommException(Properties.Resources.ADDRESS_NO_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.ADDRESS_NO_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// グループ番号を読み取る
        /// </summary>
        /// <param name="groupNo">グループ番号(0～63)</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorGroupNo(out byte groupNo, bool isBeepOff)
        {
            // Like MonitorAddressNo, this takes no controller number and sends a parameterless
            // query framed for circuit 0.
            groupNo = 0;

            try
            {
                byte[] postStr = CommandBuilder.CreateQueryInfo();
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetChannelIndex(recvByte, out groupNo))
                {
                    throw new MILCOSCommException(Properties.Resources.GROUP_NO_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.GROUP_NO_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 調光出力モードを読み込む
        /// </summary>
        /// <param name="dimmerOutputMode">出力モード</param>
        /// <param name="byDimmerOutputOption1">出力モード時オプション値1</param>
        /// <param name="byDimmerOutputOption2">出力モード時オプション値2</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorDimmerOutputMode(out DIMMER_OUTPUT_MODE dimmerOutputMode, out byte byDimmerOutputOption1, out byte byDimmerOutputOption2, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // UNKNOWN is a starting value only; a normal return always carries the decoded mode.
            dimmerOutputMode = DIMMER_OUTPUT_MODE.UNKNOWN;
            byDimmerOutputOption1 = 0;
            byDimmerOutputOption2 = 0;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_29_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                byte uMode = 0;
                // The mode is decoded into a byte first, and the two option bytes are written
                // straight into the outs.
                if (!CommandBuilder.TryGetTripleBytes(recvByte, out uMode, out byDimmerOutputOption1, out byDimmerOutputOption2))
                {
                    throw new MILCOSCommException(Properties.Resources.DIMMER_OUTPUT_MODE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
                // No range check on the cast, so a mode byte with no matching member still becomes
                // a DIMMER_OUTPUT_MODE value.
                dimmerOutputMode = (DIMMER_OUTPUT_MODE)uMode;
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.DIMMER_OUTPUT_MODE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 初期露光量を読み込む
        /// </summary>
        /// <param name="usIniIllumi">初期露光量[lx]</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorInitialIllumination(out UInt16 usIniIllumi, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // Starts at 65535, the UInt16 maximum, rather than 0; the value is replaced on
            // success, and any failure throws.
            usIniIllumi = 65535;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_09_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetUShortB(recvByte, out usIniIllumi))
                {
                    throw new MILCOSCommException(Properties.Resources.INITIAL_ILLUMI_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.INITIAL_ILLUMI_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 初期露光量補正時間を読み込む
        /// </summary>
        /// <param name="usIniIllumiCorrectionTimeDeca">初期露光量補正時間[秒]/10</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorInitialIlluminationCorrectionTime(out UInt16 usIniIllumiCorrectionTimeDeca, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // 65535 is only a starting value, replaced by the decoded value or left behind an
            // exception.
            usIniIllumiCorrectionTimeDeca = 65535;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_30_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetUShortC(recvByte, out usIniIllumiCorrectionTimeDeca))
                {
                    throw new MILCOSCommException(Properties.Resources.INITIAL_ILLUMI_CORRECT_TIME_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.INITIAL_ILLUMI_CORRECT_TIME_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 初期露光量補正の調光率を読み込む
        /// </summary>
        /// <param name="byIniIllumiCorrectionDimmerHalf">初期露光量補正の調光率[%]</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorInitialIlluminationCorrectionDimmer(out byte byIniIllumiCorrectionDimmerHalf, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // 255 is the starting value for this byte; a successful decode always overwrites it.
            byIniIllumiCorrectionDimmerHalf = 255;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_48_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                byIniIllumiCorrectionDimmerHalf = 255;
                if (!CommandBuilder.TryGetByteF(recvByte, out byIniIllumiCorrectionDimmerHalf))
                {
                    throw new MILCOSCommException(Properties.Resources.INITIAL_ILLUMI_CORRECT_DIMMER_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.INITIAL_ILLUMI_CORRECT_DIMMER_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 運転時間を読み取る
        /// </summary>
        /// <param name="usOperatingTimeDeca">運転時間(秒単位)/10</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="circuitNo">回路No(1~2)</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorOperatingTime(out UInt16 usOperatingTimeDeca, byte controllerNo, byte circuitNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // circuitNo picks both the frame's circuit field and the circuit wording in any
            // failure message.
            if (!LightingControl.IsValidCircuitNo(circuitNo))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "circuitNo");
            }

            usOperatingTimeDeca = 65535;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_49_R);
                byte[] controlCode = FrameCodec.BuildRequest(circuitNo, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetUShortD(recvByte, out usOperatingTimeDeca))
                {
                    // Message selection treats every circuit number other than 1 as circuit 2. The
                    // number has already passed IsValidCircuitNo above.
                    if (circuitNo == 1)
                    {
                        throw new MILCOSCommException(Properties.Resources.OPERATING_TIME_TEXT + Properties.Resources.CIRCUIT1_TEXT_W_BR + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                    }
                    else
                    {
                        throw new MILCOSCommException(Properties.Resources.OPERATING_TIME_TEXT + Properties.Resources.CIRCUIT2_TEXT_W_BR + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                    }
                }
            }
            catch (Exception ex)
            {
                // The catch repeats the same circuit choice. Each failure, including the decode
                // failure thrown just above, is reported with the circuit it concerned.
                if (circuitNo == 1)
                {
                    throw new MILCOSCommException(Properties.Resources.OPERATING_TIME_TEXT + Properties.Resources.CIRCUIT1_TEXT_W_BR + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
                }
                else
                {
                    throw new MILCOSCommException(Properties.Resources.OPERATING_TIME_TEXT + Properties.Resources.CIRCUIT2_TEXT_W_BR + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
                }
            }
        }

        /// <summary>
        /// 白色LED定格色温度を読み取る
        /// </summary>
        /// <param name="usWhiteColorTemp">白色LED定格色温度</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorWhiteColorTemp(out UInt16 usWhiteColorTemp, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // Starts at 65535; replaced on success, otherwise the method throws.
            usWhiteColorTemp = 65535;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_45_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                // Controller-wide read with circuit 0 and group 0, decoded as a 16-bit value by
                // TryGetUShortE.
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetUShortE(recvByte, out usWhiteColorTemp))
                {
                    throw new MILCOSCommException(Properties.Resources.WHITE_COLOR_TEMP_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.WHITE_COLOR_TEMP_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 白色LED定格光束を読み取る
        /// </summary>
        /// <param name="usWhiteLuminousFlux">白色LED定格光束</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorWhiteLuminousFlux(out UInt16 usWhiteLuminousFlux, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // Starts at 65535, like the other rated-value reads.
            usWhiteLuminousFlux = 65535;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_4A_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetUShortF(recvByte, out usWhiteLuminousFlux))
                {
                    throw new MILCOSCommException(Properties.Resources.WHITE_LUMINOUS_FLUX_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.WHITE_LUMINOUS_FLUX_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 白色電球定格色温度を読み取る
        /// </summary>
        /// <param name="usIncanColorTemp">白色電球定格色温度</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorIncanColorTemp(out UInt16 usIncanColorTemp, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // Starts at 0, where the neighbouring rated-value reads start at 65535; it is
            // overwritten on success.
            usIncanColorTemp = 0;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_46_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                usIncanColorTemp = 0;
                if (!CommandBuilder.TryGetUShortG(recvByte, out usIncanColorTemp))
                {
                    throw new MILCOSCommException(Properties.Resources.INCAN_COLOR_TEMP_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.INCAN_COLOR_TEMP_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 白色電球定格光束を読み取る
        /// </summary>
        /// <param name="usIncanLuminousFlux">白色電球定格光束</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorIncanLuminousFlux(out UInt16 usIncanLuminousFlux, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // 65535 is the starting value; the decoded flux replaces it.
            usIncanLuminousFlux = 65535;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_4B_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetUShortH(recvByte, out usIncanLuminousFlux))
                {
                    throw new MILCOSCommException(Properties.Resources.INCAN_LUMINOUS_FLUX_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.INCAN_LUMINOUS_FLUX_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 測定露光量を読む
        /// </summary>
        /// <param name="usMeasuredIllumi">測定露光量[0.1lx]</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorMeasuredIllumination(out UInt16 usMeasuredIllumi, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // Starts at 65535. The reading is returned as the raw 16-bit value from TryGetUShortI,
            // with no unit conversion here.
            usMeasuredIllumi = 65535;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_00_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetUShortI(recvByte, out usMeasuredIllumi))
                {
                    throw new MILCOSCommException(Properties.Resources.MEASURED_ILLUMI_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.MEASURED_ILLUMI_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// チャタリング時間を読み込む
        /// </summary>
        /// <param name="byChattering">チャタリング時間[ms]/100</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorChattering(out byte byChattering, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // The value is the raw byte from the reply, returned without scaling.
            byChattering = 0;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_37_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetByteG(recvByte, out byChattering))
                {
                    throw new MILCOSCommException(Properties.Resources.CHATTERING_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.CHATTERING_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 人感オフセットを読み込む
        /// </summary>
        /// <param name="byHumanSensorOffsetCenter">人感センサオフセット(中心)[x0.1m]</param>
        /// <param name="byHumanSensorOffsetWidth">人感センサオフセット(左右割合)[%]</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorHumanSensorOffset(out byte byHumanSensorOffsetCenter, out byte byHumanSensorOffsetWidth, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // Both offsets start at 0 and are filled together by one decoder call.
            byHumanSensorOffsetCenter = 0;
            byHumanSensorOffsetWidth = 0;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_43_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetTwoBytes(recvByte, out byHumanSensorOffsetCenter, out byHumanSensorOffsetWidth))
                {
                    throw new MILCOSCommException(Properties.Resources.HUMAN_SENSOR_OFFSET_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.HUMAN_SENSOR_OFFSET_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// ポップコーンを読み込む
        /// </summary>
        /// <param name="byPopcornPulseWidthDeca">ポップコーンパルス幅[x10ms]</param>
        /// <param name="byPopcornPulseTimes">ポップコーンパルス回数</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorPopcorn(out byte byPopcornPulseWidthDeca, out byte byPopcornPulseTimes, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // One reply gives both popcorn values. TryGetNibbleAndByte splits them, so the width
            // is decoded from a nibble and the count from a full byte.
            byPopcornPulseWidthDeca = 0;
            byPopcornPulseTimes = 0;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_44_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetNibbleAndByte(recvByte, out byPopcornPulseWidthDeca, out byPopcornPulseTimes))
                {
                    throw new MILCOSCommException(Properties.Resources.POPCORN_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.POPCORN_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 人感センサ点灯器測光露光量を読み込む
        /// </summary>
        /// <param name="usHumanSenseIllumi">人感センサ点灯器測光露光量[lx]</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorHumanSensorIllumination(out UInt16 usHumanSenseIllumi, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // Starts at 0; replaced by the 16-bit value from TryGetUShortJ.
            usHumanSenseIllumi = 0;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_36_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetUShortJ(recvByte, out usHumanSenseIllumi))
                {
                    throw new MILCOSCommException(Properties.Resources.HUMAN_SENSOR_ILLUMI_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.HUMAN_SENSOR_ILLUMI_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 接点モードを読み込む
        /// </summary>
        /// <param name="isCombination">モードコンビネーション</param>
        /// <param name="contactMode">接点モード</param>
        /// <param name="isNegative">「True」：negative動作</param>
        /// <param name="byVentilatorDelayDeca">換気扇番起動接点閉時間</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="contactNo">接点回路番号</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorContactMode(out bool isCombination, out CONTACT_MODE contactMode, out bool isNegative, out byte byVentilatorDelayDeca, byte controllerNo, byte contactNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // Only contact numbers 1 and 2 are accepted; 0 or 3 throw ArgumentException before any
            // traffic.
            if ((contactNo != 1) && (contactNo != 2))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "contactNo");
            }

            // All four outs get defaults, with IN_SCENE as the starting mode; a normal return
            // replaces every one of them.
            isCombination = false;
            contactMode = CONTACT_MODE.IN_SCENE;
            isNegative = false;
            byVentilatorDelayDeca = 0;

            try
            {
                // The contact number goes into the payload. The frame's circuit field stays 0, so
                // the circuit selector is not used for contacts.
                byte[] postStr = CommandBuilder.CreateSyncCommand(contactNo);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                byte uContactMode = 0;
                byte reportContactNo = 0;
                // The decoder fills three outs directly. It returns the mode as a byte and the
                // reported contact number separately; the mode is cast to CONTACT_MODE only after
                // success.
                if (!CommandBuilder.TryGetComplexStatus(recvByte, out isCombination, out uContactMode, out reportContactNo, out isNegative, out byVentilatorDelayDeca))
                {
                    throw new MILCOSCommException(Properties.Resources.CONTACT_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
                // No range check on the cast, so an unlisted byte still yields a CONTACT_MODE
                // value.
                contactMode = (CONTACT_MODE)uContactMode;
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.CONTACT_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 定格電力を読み取る
        /// </summary>
        /// <param name="usRatedPower">定格電力[W]</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="circuitNo">回路No</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorRatedPower(out UInt16 usRatedPower, byte controllerNo, byte circuitNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // The circuit is validated by the base-class helper and then used as the frame's
            // circuit field.
            if (!LightingControl.IsValidCircuitNo(circuitNo))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "circuitNo");
            }

            usRatedPower = 65535;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_3B_R);
                byte[] controlCode = FrameCodec.BuildRequest(circuitNo, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetUShortK(recvByte, out usRatedPower))
                {
                    // Every circuit other than 1 is worded as circuit 2, which matches the
                    // validated input set.
                    if (circuitNo == 1)
                    {
                        throw new MILCOSCommException(Properties.Resources.RATED_POWER_TEXT + Properties.Resources.CIRCUIT1_TEXT_W_BR + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                    }
                    else
                    {
                        throw new MILCOSCommException(Properties.Resources.RATED_POWER_TEXT + Properties.Resources.CIRCUIT2_TEXT_W_BR + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                    }
                }
            }
            catch (Exception ex)
            {
                // The same circuit wording is applied to exceptions from the exchange itself.
                if (circuitNo == 1)
                {
                    throw new MILCOSCommException(Properties.Resources.RATED_POWER_TEXT + Properties.Resources.CIRCUIT1_TEXT_W_BR + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
                }
                else
                {
                    throw new MILCOSCommException(Properties.Resources.RATED_POWER_TEXT + Properties.Resources.CIRCUIT2_TEXT_W_BR + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
                }
            }
        }

        /// <summary>
        /// 停電復旧モードを読み取る
        /// </summary>
        /// <param name="isPowerRestorationModeAuto">「True」：自動点灯 「False」：常時消灯</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorPowerRestoreMode(out bool isPowerRestorationModeAuto, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // false is the starting value, replaced by the decoded flag.
            isPowerRestorationModeAuto = false;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_39_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                isPowerRestorationModeAuto = false;
                if (!CommandBuilder.TryGetFlagBool(recvByte, out isPowerRestorationModeAuto))
                {
                    throw new MILCOSCommException(Properties.Resources.POWER_RESTORE_MODE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.POWER_RESTORE_MODE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// PWM周波数を読み取る
        /// </summary>
        /// <param name="isPWMFreq100Hz">「True」：PWM周波数100Hz 「False」：PWM周波数200Hz</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorPWMFrequency(out bool isPWMFreq100Hz, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // false is the fallback; TryGetNonZeroFlag supplies the real value.
            isPWMFreq100Hz = false;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_38_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetNonZeroFlag(recvByte, out isPWMFreq100Hz))
                {
                    throw new MILCOSCommException(Properties.Resources.PWM_FREQ_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.PWM_FREQ_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 調光Dutyを読み取る
        /// </summary>
        /// <param name="byDutyHalf">調光Duty[%]</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorDuty(out byte byDutyHalf, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // 255 is the starting value for the duty byte.
            byDutyHalf = 255;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_47_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetByteH(recvByte, out byDutyHalf))
                {
                    throw new MILCOSCommException(Properties.Resources.DUTY_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.DUTY_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 昼光補正を読み取る
        /// </summary>
        /// <param name="byDaylightCorrection">昼光補正[%]</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorDaylightCorrection(out byte byDaylightCorrection, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // Starts at 255; a successful decode replaces it.
            byDaylightCorrection = 255;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_34_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetByteI(recvByte, out byDaylightCorrection))
                {
                    throw new MILCOSCommException(Properties.Resources.DAYLIGHT_CORRECT_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.DAYLIGHT_CORRECT_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 日時を読み取る
        /// </summary>
        /// <param name="dtDateTime">日時</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorDateTime(out System.DateTime dtDateTime, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // DateTime.Now is only a starting value. Any failure throws, so the caller gets either
            // the controller's clock or an exception.
            dtDateTime = System.DateTime.Now;

            try
            {
                // The date and the time are read with two separate requests, date first. A failure
                // in either one fails the whole call with the same date-time message.
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_2B_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                byte yearVal = 255;
                byte monthVal = 255;
                byte dayVal = 255;
                if (!CommandBuilder.TryGetTripleA(recvByte, out yearVal, out monthVal, out dayVal))
                {
                    throw new MILCOSCommException(Properties.Resources.DATE_TIME_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
                postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_26_R);
                controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                // The second reply is kept in its own buffer; it supplies the day of week, hour,
                // minute, second and a correction flag.
                byte[] recvByte2 = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                byte dayOfTheWeekVal = 255;
                byte hourVal = 255;
                byte minVal = 255;
                byte secVal = 255;
                bool isTimeCorrect = false;
                if (!CommandBuilder.TryGetMixedFields(recvByte2, out dayOfTheWeekVal, out hourVal, out minVal, out secVal, out isTimeCorrect))
                {
                    throw new MILCOSCommException(Properties.Resources.DATE_TIME_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
                // The year byte is an offset from DATE_SCHEDULE_YEAR, so yearVal 5 gives
                // DATE_SCHEDULE_YEAR + 5. A month of 13 or an hour of 24 makes the DateTime
                // constructor throw, which is reported as a monitor failure. The date and time
                // come from separate exchanges.
                dtDateTime = new DateTime(DATE_SCHEDULE_YEAR + yearVal, monthVal, dayVal, hourVal, minVal, secVal);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.DATE_TIME_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 時刻補正を読み取る
        /// </summary>
        /// <param name="sbyTimeCorrection">時刻補正[秒]</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorTimeCorrection(out sbyte sbyTimeCorrection, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // Starts at 127, the sbyte maximum, rather than 0; the signed decoder overwrites it.
            sbyTimeCorrection = 127;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_4C_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                // TryGetSignedValue decodes the reply as a signed byte; negative corrections come
                // back as negative sbyte values.
                if (!CommandBuilder.TryGetSignedValue(recvByte, out sbyTimeCorrection))
                {
                    throw new MILCOSCommException(Properties.Resources.TIME_CORRECT_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.TIME_CORRECT_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// アラート表示設定を読み取る
        /// </summary>
        /// <param name="isAlertDispOn">アラート表示ON(=True)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorAlertDisplay(out bool isAlertDispOn, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // false is the starting value; TryGetBoolNibble supplies the setting.
            isAlertDispOn = false;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_41_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetBoolNibble(recvByte, out isAlertDispOn))
                {
                    throw new MILCOSCommException(Properties.Resources.ALERT_DISP_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.ALERT_DISP_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// ブザー設定を読み取る
        /// </summary>
        /// <param name="isBuzzerOn">ブザーON(=True)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorBuzzer(out bool isBuzzerOn, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // The buzzer setting starts at false and is replaced by the decoded flag.
            isBuzzerOn = false;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_32_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetBoolNibbleB(recvByte, out isBuzzerOn))
                {
                    throw new MILCOSCommException(Properties.Resources.BUZZER_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.BUZZER_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// エラー情報を読み込む
        /// </summary>
        /// <param name="errorStatus">エラーステータス</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorErrorInfo(out ERROR_STATUS errorStatus, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // NONE is the starting value, replaced by the cast of the decoded byte.
            errorStatus = ERROR_STATUS.NONE;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_02_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                byte uErrorStatus = 0;
                if (!CommandBuilder.TryGetByteJ(recvByte, out uErrorStatus))
                {
                    throw new MILCOSCommException(Properties.Resources.ERROR_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
                // Unchecked enum cast: a status byte that matches no ERROR_STATUS member still
                // yields a value.
                errorStatus = (ERROR_STATUS)uErrorStatus;
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.ERROR_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 露光量補正でのゲイン倍数を読み込む
        /// </summary>
        /// <param name="bySensorGain">ゲイン倍数[x18dB]</param>
        /// <param name="bySensorVal">計測後演算値[mV]</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorSensorGainAndVal(out byte bySensorGain, out byte bySensorVal, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // Both outs start at 255 and are filled together by one decoder call.
            bySensorGain = 255;
            bySensorVal = 255;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_3A_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                // The gain is decoded from a nibble and the measured value from a byte, both from
                // the same reply.
                if (!CommandBuilder.TryGetNibbleAndByteB(recvByte, out bySensorGain, out bySensorVal))
                {
                    throw new MILCOSCommException(Properties.Resources.SENSOR_GAIN_VAL_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.SENSOR_GAIN_VAL_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// コントローラのバージョン情報を読み込む
        /// </summary>
        /// <param name="byVerMajor">バージョン番号(Major)</param>
        /// <param name="byVerMinor">バージョン番号(Minor)</param>
        /// <param name="byVerRev">バージョン番号(Revision)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorVersionInfo(out byte byVerMajor, out byte byVerMinor, out byte byVerRev, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // All three version parts come from one reply, decoded by TryGetTripleB.
            byVerMajor = 0;
            byVerMinor = 0;
            byVerRev = 0;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_1B_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetTripleB(recvByte, out byVerMajor, out byVerMinor, out byVerRev))
                {
                    throw new MILCOSCommException(Properties.Resources.CONTROLLER_VERSION_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.CONTROLLER_VERSION_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// IPアドレスを読み込む
        /// </summary>
        /// <param name="byAddr1">IPアドレス1</param>
        /// <param name="byAddr2">IPアドレス2</param>
        /// <param name="byAddr3">IPアドレス3</param>
        /// <param name="byAddr4">IPアドレス4</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorIPAddr(out byte byAddr1, out byte byAddr2, out byte byAddr3, out byte byAddr4, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // The four address bytes start at 0 and come from a single reply.
            byAddr1 = 0;
            byAddr2 = 0;
            byAddr3 = 0;
            byAddr4 = 0;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_3C_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetFourBytes(recvByte, out byAddr1, out byAddr2, out byAddr3, out byAddr4))
                {
                    throw new MILCOSCommException(Properties.Resources.IP_ADDR_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.IP_ADDR_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// ネットワークIDを読み込む
        /// </summary>
        /// <param name="byID1">ネットワークID1</param>
        /// <param name="byID2">ネットワークID2</param>
        /// <param name="byID3">ネットワークID3</param>
        /// <param name="byID4">ネットワークID4</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorNetworkID(out byte byID1, out byte byID2, out byte byID3, out byte byID4, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // Like MonitorIPAddr, but with a different command and decoder.
            byID1 = 0;
            byID2 = 0;
            byID3 = 0;
            byID4 = 0;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_3F_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetFourBytesB(recvByte, out byID1, out byID2, out byID3, out byID4))
                {
                    throw new MILCOSCommException(Properties.Resources.NETWORK_ID_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.NETWORK_ID_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// ネットワークパスワードを読み込む
        /// </summary>
        /// <param name="byPW1">ネットワークパスワード1</param>
        /// <param name="byPW2">ネットワークパスワード2</param>
        /// <param name="byPW3">ネットワークパスワード3</param>
        /// <param name="byPW4">ネットワークパスワード4</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorNetworkPasswd(out byte byPW1, out byte byPW2, out byte byPW3, out byte byPW4, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // The four bytes come from one reply and are returned as raw bytes.
            byPW1 = 0;
            byPW2 = 0;
            byPW3 = 0;
            byPW4 = 0;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_40_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetFourBytesC(recvByte, out byPW1, out byPW2, out byPW3, out byPW4))
                {
                    throw new MILCOSCommException(Properties.Resources.NETWORK_PW_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.NETWORK_PW_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// LAN多重化モードを読み取る
        /// </summary>
        /// <param name="lanCommunicationMode">LAN多重化モード</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorLANCommunicationMode(out LAN_COMMUNICATION_MODE lanCommunicationMode, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // ACCESS_POINT is only the starting value; a successful read replaces it with the
            // decoded mode.
            lanCommunicationMode = LAN_COMMUNICATION_MODE.ACCESS_POINT;
            try
            {
                byte uLanCommunicationMode = 0;
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_4E_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetLanMode(recvByte, out uLanCommunicationMode))
                {
                    throw new MILCOSCommException(Properties.Resources.LAN_COMMUNICATION_MODE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
                // The decoded byte is cast with no range check.
                lanCommunicationMode = (LAN_COMMUNICATION_MODE)uLanCommunicationMode;
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.LAN_COMMUNICATION_MODE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// WLANモードを読み取る
        /// </summary>
        /// <param name="wlanMode">WLANモード</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        [Obsolete("Use MonitorLANCommunicationMode method.")]
        public void MonitorWLANMode(out WLAN_MODE wlanMode, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // Sends the same monitor command as MonitorLANCommunicationMode but decodes with
            // TryGetLanModeLegacy and casts to WLAN_MODE, so the two methods can report the same
            // reply differently.
            wlanMode = WLAN_MODE.ACCESS_POINT;
            try
            {
                byte uWlanMode = 0;
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_4E_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetLanModeLegacy(recvByte, out uWlanMode))
                {
                    throw new MILCOSCommException(Properties.Resources.WLAN_MODE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
                wlanMode = (WLAN_MODE)uWlanMode;
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.WLAN_MODE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// WLANチャネルを読み取る
        /// </summary>
        /// <param name="byWLANChannel">WLANチャネル</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorWLANChannel(out byte byWLANChannel, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // The channel starts at 0 and is replaced by the decoded byte.
            byWLANChannel = 0;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_4F_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetByteK(recvByte, out byWLANChannel))
                {
                    throw new MILCOSCommException(Properties.Resources.WLAN_CHANNEL_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.WLAN_CHANNEL_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 人感センサステータスを読み込む
        /// </summary>
        /// <param name="humanSensorStatus">人感センサステータス</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorHumanSensorStatus(out HUMAN_SENSOR_STATUS humanSensorStatus, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // UNKNOWN is never returned normally: a decode failure throws, and a decoded flag maps
            // to PRESENCE when true and ABSENCE when false.
            humanSensorStatus = HUMAN_SENSOR_STATUS.UNKNOWN;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_01_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                bool resHumanSensorStatus = false;
                if (!CommandBuilder.TryGetBoolC(recvByte, out resHumanSensorStatus))
                {
                    throw new MILCOSCommException(Properties.Resources.HUMAN_SENSOR_STATUS_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
                if (resHumanSensorStatus)
                {
                    humanSensorStatus = HUMAN_SENSOR_STATUS.PRESENCE;
                }
                else
                {
                    humanSensorStatus = HUMAN_SENSOR_STATUS.ABSENCE;
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.HUMAN_SENSOR_STATUS_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 感度切替モードを読み込む
        /// </summary>
        /// <param name="isSensitivitySettingModeSimple">「True」：かんたん設定</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorSensitivitySettingMode(out bool isSensitivitySettingModeSimple, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // false is the starting value for the simple-mode flag.
            isSensitivitySettingModeSimple = false;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_2E_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetBoolD(recvByte, out isSensitivitySettingModeSimple))
                {
                    throw new MILCOSCommException(Properties.Resources.SENSITIVITY_SETTING_MODE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.SENSITIVITY_SETTING_MODE_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// コントローラシステムIDを読み込む
        /// </summary>
        /// <param name="bySysID1">コントローラシステムIDの1バイト目</param>
        /// <param name="bySysID2">コントローラシステムIDの2バイト目</param>
        /// <param name="bySysID3">コントローラシステムIDの3バイト目</param>
        /// <param name="bySysID4">コントローラシステムIDの4バイト目</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorControllerSystemID(out byte bySysID1, out byte bySysID2, out byte bySysID3, out byte bySysID4, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // All four bytes start at 255 until the two-part read has completed.
            bySysID1 = 255;
            bySysID2 = 255;
            bySysID3 = 255;
            bySysID4 = 255;

            try
            {
                // The first of the two exchanges always runs with the beep suppressed, whatever
                // isBeepOff says; only the second exchange uses the caller's setting.
                bool isFirstRequestBeepOff = true;
                byte[] postStr = CommandBuilder.CreateEnableCommand(false);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isFirstRequestBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isFirstRequestBeepOff, false));
                bool IsSystemIDNormal = false;
                // The first reply supplies bytes 1 and 2 and must report its flag as false. A true
                // flag counts as a failure, just as a false decoder result does.
                if (!CommandBuilder.TryGetBoolAndBytes(recvByte, out bySysID1, out bySysID2, out IsSystemIDNormal) ||
                     IsSystemIDNormal)
                {
                    throw new MILCOSCommException(Properties.Resources.CONTROLLER_SYSTEM_ID_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }

                // The second request differs only in the flag passed to CreateEnableCommand. Its
                // reply supplies bytes 3 and 4 and must report the flag as true. If it fails,
                // bytes 1 and 2 are already set, but the method throws.
                postStr = CommandBuilder.CreateEnableCommand(true);
                controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                if (!CommandBuilder.TryGetBoolAndBytes(FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false)), out bySysID3, out bySysID4, out IsSystemIDNormal) ||
                       !IsSystemIDNormal)
                {
                    throw new MILCOSCommException(Properties.Resources.CONTROLLER_SYSTEM_ID_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.CONTROLLER_SYSTEM_ID_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// デフォルトゲートウェイを読み込む
        /// </summary>
        /// <param name="byAddr1">デフォルトゲートウェイ1</param>
        /// <param name="byAddr2">デフォルトゲートウェイ2</param>
        /// <param name="byAddr3">デフォルトゲートウェイ3</param>
        /// <param name="byAddr4">デフォルトゲートウェイ4</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        public void MonitorDefaultGateway(out byte byAddr1, out byte byAddr2, out byte byAddr3, out byte byAddr4, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // The gateway bytes start at 0 and come from one reply.
            byAddr1 = 0;
            byAddr2 = 0;
            byAddr3 = 0;
            byAddr4 = 0;

            try
            {
                byte[] postStr = CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_3E_R);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                byte[] recvByte = FrameCodec.ExtractPayload(serialCommObj.CheckSendAndRecv(controlCode, isBeepOff, false));
                if (!CommandBuilder.TryGetFourBytesD(recvByte, out byAddr1, out byAddr2, out byAddr3, out byAddr4))
                {
                    throw new MILCOSCommException(Properties.Resources.DEFAULT_GATEWAY_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE);
                }
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.DEFAULT_GATEWAY_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE, ex);
            }
        }

        #endregion

        #region 情報設定メソッド

        /// <summary>
        /// グループや単独へ自動点灯・消灯を指示する
        /// </summary>
        /// <param name="isOn">点灯：True</param>
        /// <param name="isWithFade">フェード実行：True</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="groupNo">グループ番号</param>
        /// <param name="isGroup">対象がグループ：True</param>
        /// <param name="isBeepOff">コントローラがビープしない：True</param>
        /// <exception cref="MILCOSCommException">指示に失敗した場合に発生する。</exception>
        public void OrderOnOff(bool isOn, bool isWithFade, byte controllerNo, byte groupNo, bool isGroup, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // groupNo 0 cannot be the target of a group command, so isGroup with groupNo 0 throws
            // ArgumentException. When isGroup is false, groupNo is still copied into the frame.
            if (isGroup && (groupNo == 0))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "groupNo");
            }

            try
            {
                // The frame carries circuit 0 plus the group number and group flag. The same call
                // can therefore address one controller or a whole group.
                byte[] postStr = CommandBuilder.CreateReadRelayStatus(isOn, isWithFade);
                byte[] controlCode = FrameCodec.BuildRequest(0, groupNo, postStr, isGroup, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                // The failure text follows the requested direction: isOn true reports the auto-on
                // text, and false reports the lights-out text.
                if (isOn)
                {
                    throw new MILCOSCommException(Properties.Resources.AUTO_ON_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
                }
                else
                {
                    throw new MILCOSCommException(Properties.Resources.LIGHTS_OUT_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
                }
            }
        }

        /// <summary>
        /// 指定シーンに移行する
        /// </summary>
        /// <param name="sceneId">移行するシーン</param>
        /// <param name="isWithFade">フェードを付けて点灯するか</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="groupNo">グループ番号(0～63)</param>
        /// <param name="isGroup">対象がグループ：True</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">指示に失敗した場合に発生する。</exception>
        public void ExecScene(SCENE_ID sceneId, bool isWithFade, byte controllerNo, byte groupNo, bool isGroup, bool isBeepOff)
        {
            // Validation order is scene, then controller, then group, so an invalid scene is
            // reported even when the group is also invalid.
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            if (isGroup && (groupNo == 0))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "groupNo");
            }

            try
            {
                // The scene number and the fade flag both go into the payload, and the frame is
                // addressed the same way as in OrderOnOff.
                byte[] postStr = CommandBuilder.CreateReadDimmer((byte)sceneId, isWithFade);
                byte[] controlCode = FrameCodec.BuildRequest(0, groupNo, postStr, isGroup, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.EXEC_SCENE_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 点灯時調光率を設定する
        /// </summary>
        /// <param name="byDimmerHalf">0=(0%)~200=(100%)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="circuitNo">回路No</param>
        /// <param name="groupNo">グループ番号(0~63)</param>
        /// <param name="isGroup">グループを対象：True</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void OrderCurrentDimmer(byte byDimmerHalf, byte controllerNo, byte circuitNo, byte groupNo, bool isGroup, bool isBeepOff)
        {
            // 200 is the highest value accepted, and 201 throws. This check runs before the group
            // check, so an out-of-range dimmer value is reported first.
            if (byDimmerHalf > 200)
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "byDimmerHalf");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            if (isGroup && (groupNo == 0))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "groupNo");
            }

            try
            {
                byte[] postStr = CommandBuilder.CreateReadLevel(byDimmerHalf);
                // Circuit and group both go into the frame, and circuitNo is used as given.
                byte[] controlCode = FrameCodec.BuildRequest(circuitNo, groupNo, postStr, isGroup, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.DIMMER_RATE_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 色温度を指定する
        /// </summary>
        /// <param name="usColorTemp">色温度</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="groupNo">グループ番号(0~63)</param>
        /// <param name="isGroup">グループを対象：True</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void OrderCurrentColorTemp(UInt16 usColorTemp, byte controllerNo, byte groupNo, bool isGroup, bool isBeepOff)
        {
            // The colour temperature has no range check here; any UInt16 is sent.
            this.ThrowIfInvalidControllerNo(controllerNo);

            if (isGroup && (groupNo == 0))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "groupNo");
            }

            try
            {
                // The frame below goes to circuit 0 with the caller's group fields.
                byte[] postStr = CommandBuilder.CreateReadCounter(usColorTemp);
                byte[] controlCode = FrameCodec.BuildRequest(0, groupNo, postStr, isGroup, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.COLOR_TEMP_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// スケジュールを実行状態にする
        /// </summary>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">指示に失敗した場合に発生する。</exception>
        public void ExecSchedule(byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // ExecSchedule, ExecSpecificDaySchedule, ExecLinkedWithHumanSensor and
                // StopSchedule differ only in the ControlMode value passed here.
                byte[] postStr = CommandBuilder.CreateReadMode(CommandBuilder.ControlMode.SCHEDULE);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.EXEC_SCHEDULE_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// カレンダースケジュールを実行状態にする
        /// </summary>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">指示に失敗した場合に発生する。</exception>
        public void ExecSpecificDaySchedule(byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // Same frame shape as ExecSchedule, with SPECIFIC_DAY_SCHEDULE as the mode.
                byte[] postStr = CommandBuilder.CreateReadMode(CommandBuilder.ControlMode.SPECIFIC_DAY_SCHEDULE);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.EXEC_SPECIFIC_DAY_SCHEDULE_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 人感センサ連動を実行状態にする
        /// </summary>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">指示に失敗した場合に発生する。</exception>
        public void ExecLinkedWithHumanSensor(byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // Same pattern, with LINKED_WITH_HUMAN_SENSOR as the mode.
                byte[] postStr = CommandBuilder.CreateReadMode(CommandBuilder.ControlMode.LINKED_WITH_HUMAN_SENSOR);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.EXEC_LINKED_WITH_HUMAN_SENSOR_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// スケジュールを停止する
        /// </summary>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">指示に失敗した場合に発生する。</exception>
        public void StopSchedule(byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // Same pattern, with STOP as the mode.
                byte[] postStr = CommandBuilder.CreateReadMode(CommandBuilder.ControlMode.STOP);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.STOP_SCHEDULE_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 次のスケジュールまで進める
        /// </summary>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">指示に失敗した場合に発生する。</exception>
        public void ExecConfirmScheduleStep(byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The three confirm-schedule calls share CreateReadOutputMode and differ only in
                // the OutputMode value: STEP here, FORWARD and STOP in the next two methods.
                byte[] postStr = CommandBuilder.CreateReadOutputMode(CommandBuilder.OutputMode.STEP);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.STEP_SCHEDULE_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// スケジュールの実行
        /// </summary>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">指示に失敗した場合に発生する。</exception>
        public void ExecConfirmScheduleForward(byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // FORWARD variant of the confirm-schedule request.
                byte[] postStr = CommandBuilder.CreateReadOutputMode(CommandBuilder.OutputMode.FORWARD);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.FORWARD_SCHEDULE_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// スケジュールを停止する
        /// </summary>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">指示に失敗した場合に発生する。</exception>
        public void ConfirmScheduleStop(byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // STOP variant. It uses OutputMode.STOP, whereas StopSchedule uses
                // ControlMode.STOP, so the two send different requests.
                byte[] postStr = CommandBuilder.CreateReadOutputMode(CommandBuilder.OutputMode.STOP);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.STOP_CONFIRM_SCHEDULE_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 初期露光量補正機能を有効・無効にする
        /// </summary>
        /// <param name="isOn">「True」：ON</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="circuitNo">回路No</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">指示に失敗した場合に発生する。</exception>
        public void ExecInitialIlluminationCorrection(bool isOn, byte controllerNo, byte circuitNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // The circuit is validated and becomes the frame's circuit field.
            if (!LightingControl.IsValidCircuitNo(circuitNo))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "circuitNo");
            }

            try
            {
                byte[] postStr = CommandBuilder.CreateReadFlagA(isOn);
                byte[] controlCode = FrameCodec.BuildRequest(circuitNo, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.EXEC_INITIAL_ILLUMI_CORRECTION_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 初期露光量を再設定する
        /// </summary>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">指示に失敗した場合に発生する。</exception>
        public void ResetInitialIlluminationCorrection(byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // Always sends true; the method has no parameter for the value.
                byte[] postStr = CommandBuilder.CreateReadFlagB(true);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.RESET_INITIAL_ILLUMI_CORRECTION_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 時刻補正を実行する
        /// </summary>
        /// <param name="sbyTimeCorrectionValue">時刻補正値[秒] -63～63</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">指示に失敗した場合に発生する。</exception>
        public void ExecTimeCorrection(sbyte sbyTimeCorrectionValue, byte controllerNo, bool isBeepOff)
        {
            // The accepted range is -63 to 63 inclusive; -64 and 64 both throw before any traffic.
            if ((sbyTimeCorrectionValue < -63) || (sbyTimeCorrectionValue > 63))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sbyTimeCorrectionValue");
            }

            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                bool isPositiveVal = false;
                // Math.Abs of a value already limited to -63..63 gives 0..63, so the cast to byte
                // cannot overflow. For example, -20 becomes 20.
                byte correctionVal = (byte)Math.Abs(sbyTimeCorrectionValue);
                if (sbyTimeCorrectionValue < 0)
                {
                    isPositiveVal = true;
                }
                byte[] postStr = CommandBuilder.CreateReadFlagC(isPositiveVal, correctionVal);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.TIME_CORRECT_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// ブザー設定を行う
        /// </summary>
        /// <param name="isOn">ブザー設定を行う=True</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">指示に失敗した場合に発生する。</exception>
        public void OrderBuzzerOnOff(bool isOn, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The on/off flag is the only payload; the frame goes to circuit 0.
                byte[] postStr = CommandBuilder.CreateReadFlagD(isOn);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.BUZZER_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// セルフテストを実行する
        /// </summary>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">指示に失敗した場合に発生する。</exception>
        public void ExecSelfTest(byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // Always sends true; there is no caller-controlled value.
                byte[] postStr = CommandBuilder.CreateReadFlagE(true);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.EXEC_SELF_TEST_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 露光量補正でのゲイン倍数設定
        /// </summary>
        /// <param name="byGain">1:通常　2:*8　3:*32　4:*128</param>
        /// <param name="bySensorVal">計測値[mV]</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">指示に失敗した場合に発生する。</exception>
        public void OrderSensorGainAndVal(byte byGain, byte bySensorVal, byte controllerNo, bool isBeepOff)
        {
            // Gain must be 1 to 4, so 0 and 5 throw. bySensorVal is sent unchecked.
            if ((byGain < 1) || (byGain > 4))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "byGain");
            }

            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                byte[] postStr = CommandBuilder.CreateReadPair(byGain, bySensorVal);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.SENSOR_GAIN_VAL_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 目標露光量と調光センサ設定
        /// </summary>
        /// <param name="usIllumi">0=消灯 or 65534=オフセット調整中 or 65535=光源あり</param>
        /// <param name="isIllumiSensor">「True」：目標露光量を調光センサの検波出力で判断する</param>
        /// <param name="sceneId">シーンNo(0～63)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="groupNo">グループ番号(0～63)</param>
        /// <param name="isGroup">グループを対象：True</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetTargetIllumination(UInt16 usIllumi, bool isIllumiSensor, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup, bool isBeepOff)
        {
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // Single-controller writes go to circuit 1. Group writes set the circuit field to
                // 0 and rely on groupNo and isGroup instead. Most scene setters below use the same
                // rule.
                byte cicuitNo = 1;
                if (isGroup)
                {
                    cicuitNo = 0;
                }
                byte[] postStr;

                // Scene 0 uses a payload without a scene number; any other scene uses a payload
                // carrying it, matching the split in MonitorTargetIllumination.
                if ((byte)sceneId == 0)
                {
                    postStr = (CommandBuilder.CreateSetOrderWord(usIllumi, isIllumiSensor));
                }
                else
                {
                    postStr = (CommandBuilder.CreateSetOrderWordWithMode(usIllumi, isIllumiSensor, (byte)sceneId));
                }

                byte[] controlCode = FrameCodec.BuildRequest(cicuitNo, groupNo, postStr, isGroup, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.TARGET_ILLUMI_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 回路1の目標調光率と調光センサ設定
        /// </summary>
        /// <param name="byDimmer1Half">0=(0%)~200=(100%)</param>
        /// <param name="isIllumiSensor">「True」：目標露光量を調光センサの検波出力で判断する</param>
        /// <param name="sceneId">シーンNo(0～63)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="groupNo">グループ番号(0~63)</param>
        /// <param name="isGroup">グループを対象：True</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetTargetDimmer1(byte byDimmer1Half, bool isIllumiSensor, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup, bool isBeepOff)
        {
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            // 200 is the upper bound; 201 throws.
            if (byDimmer1Half > 200)
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "byDimmer1Half");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // Circuit 1 for a single controller and 0 for a group, as in
                // SetTargetIllumination.
                byte cicuitNo = 1;
                if (isGroup)
                {
                    cicuitNo = 0;
                }
                byte[] postStr;

                // Scene 0 uses CreateSetOrderWithFlag; other scenes use CreateSetOrderWithIndex
                // with the scene number.
                if ((byte)sceneId == 0)
                {
                    postStr = (CommandBuilder.CreateSetOrderWithFlag(byDimmer1Half, isIllumiSensor));
                }
                else
                {
                    postStr = (CommandBuilder.CreateSetOrderWithIndex(byDimmer1Half, isIllumiSensor, (byte)sceneId));
                }

                byte[] controlCode = FrameCodec.BuildRequest(cicuitNo, groupNo, postStr, isGroup, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.TARGET_DIMMER_TEXT + Properties.Resources.CIRCUIT1_TEXT_W_BR + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 回路2の目標調光率と調光センサ設定
        /// </summary>
        /// <param name="byDimmer2Half">0=(0%)~200=(100%)</param>
        /// <param name="isIllumiSensor">「True」：目標露光量を調光センサの検波出力で判断する</param>
        /// <param name="sceneId">シーンNo(0～63)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="groupNo">グループ番号(0~63)</param>
        /// <param name="isGroup">グループを対象：True</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetTargetDimmer2(byte byDimmer2Half, bool isIllumiSensor, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup, bool isBeepOff)
        {
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            // Same upper bound of 200 as for circuit 1.
            if (byDimmer2Half > 200)
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "byDimmer2Half");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);
            // Group writes are refused for circuit 2: isGroup true throws ArgumentException naming
            // isGroup.
            if (isGroup)
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "isGroup");
            }

            try
            {
                // The circuit is fixed at 2, and the frame below sends group 0 with no group flag
                // whatever groupNo was passed.
                byte cicuitNo = 2;
                byte[] postStr;

                // Uses the same builders as SetTargetDimmer1; only the frame's circuit field tells
                // the two circuits apart.
                if ((byte)sceneId == 0)
                {
                    postStr = (CommandBuilder.CreateSetOrderWithFlag(byDimmer2Half, isIllumiSensor));
                }
                else
                {
                    postStr = (CommandBuilder.CreateSetOrderWithIndex(byDimmer2Half, isIllumiSensor, (byte)sceneId));
                }

                byte[] controlCode = FrameCodec.BuildRequest(cicuitNo, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.TARGET_DIMMER_TEXT + Properties.Resources.CIRCUIT2_TEXT_W_BR + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 最大調光率を設定する
        /// </summary>
        /// <param name="byMaxDimmerHalf">0=(0%)~200=(100%)</param>
        /// <param name="sceneId">シーンNo(0～63)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="groupNo">グループ番号(0~63)</param>
        /// <param name="isGroup">グループを対象：True</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetMaxDimmer(byte byMaxDimmerHalf, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup, bool isBeepOff)
        {
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            // The upper bound is 200; larger values throw.
            if (byMaxDimmerHalf > 200)
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "byMaxDimmerHalf");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // Circuit 1 when addressing one controller, 0 for a group.
                byte cicuitNo = 1;
                if (isGroup)
                {
                    cicuitNo = 0;
                }
                byte[] postStr;

                // Scene 0 uses CreateSetOrderValueA; other scenes use CreateSetOrderPairA with the
                // scene number.
                if ((byte)sceneId == 0)
                {
                    postStr = CommandBuilder.CreateSetOrderValueA(byMaxDimmerHalf);
                }
                else
                {
                    postStr = CommandBuilder.CreateSetOrderPairA(byMaxDimmerHalf, (byte)sceneId);
                }

                byte[] controlCode = FrameCodec.BuildRequest(cicuitNo, groupNo, postStr, isGroup, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.DIMMER_MAX_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 最小調光率を設定する
        /// </summary>
        /// <param name="byMinDimmerHalf">0=(0%)~200=(100%)</param>
        /// <param name="sceneId">シーンNo(0～63)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="groupNo">グループ番号(0~63)</param>
        /// <param name="isGroup">グループを対象：True</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetMinDimmer(byte byMinDimmerHalf, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup, bool isBeepOff)
        {
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            // The upper bound is 200, checked after the scene.
            if (byMinDimmerHalf > 200)
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "byMinDimmerHalf");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                byte cicuitNo = 1;
                if (isGroup)
                {
                    cicuitNo = 0;
                }
                byte[] postStr;

                // Scene 0 uses CreateSetOrderValueB; other scenes use CreateSetOrderPairB with the
                // scene number.
                if ((byte)sceneId == 0)
                {
                    postStr = CommandBuilder.CreateSetOrderValueB(byMinDimmerHalf);
                }
                else
                {
                    postStr = CommandBuilder.CreateSetOrderPairB(byMinDimmerHalf, (byte)sceneId);
                }

                byte[] controlCode = FrameCodec.BuildRequest(cicuitNo, groupNo, postStr, isGroup, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.DIMMER_MIN_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 消灯時調光率を設定する
        /// </summary>
        /// <param name="byNoneDimmerHalf">0=(0%)~200=(100%)</param>
        /// <param name="humanSensorMode">人感センサモード</param>
        /// <param name="sceneId">シーンNo(0～63)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="groupNo">グループ番号(0~63)</param>
        /// <param name="isGroup">グループを対象：True</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetNoneDimmer(byte byNoneDimmerHalf, HUMAN_SENSOR_MODE humanSensorMode, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup, bool isBeepOff)
        {
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            // Validation order is scene, mode, dimmer value, controller and then group, so the
            // first failing check names the parameter in the exception.
            if (!LightingControl.IsValidValue(humanSensorMode, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "humanSensorMode");
            }
            if (byNoneDimmerHalf > 200)
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "byNoneDimmerHalf");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            if (isGroup && (groupNo == 0))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "groupNo");
            }

            try
            {
                byte cicuitNo = 1;
                if (isGroup)
                {
                    cicuitNo = 0;
                }
                // The enum is split into the sensor flag and mode byte that the payload needs. OFF
                // gives false and 0, NORMAL gives true and 0, ENERGY_SAVE gives true and 1, and
                // LEFT_BEHIND gives true and 2. A value not listed in the switch keeps these
                // initial values, the same as NORMAL.
                bool isSensorOn = true;
                byte usNoneDimmerModeVal = 0;
                switch (humanSensorMode)
                {
                    case HUMAN_SENSOR_MODE.OFF:
                        isSensorOn = false;
                        usNoneDimmerModeVal = 0;
                        break;
                    case HUMAN_SENSOR_MODE.NORMAL:
                        isSensorOn = true;
                        usNoneDimmerModeVal = 0;
                        break;
                    case HUMAN_SENSOR_MODE.ENERGY_SAVE:
                        isSensorOn = true;
                        usNoneDimmerModeVal = 1;
                        break;
                    case HUMAN_SENSOR_MODE.LEFT_BEHIND:
                        isSensorOn = true;
                        usNoneDimmerModeVal = 2;
                        break;
                }

                byte[] postStr;

                // Scene 0 uses CreateSetOrderWithMode; other scenes use
                // CreateSetOrderWithSchedule, which also takes the scene number.
                if ((byte)sceneId == 0)
                {
                    postStr = CommandBuilder.CreateSetOrderWithMode(byNoneDimmerHalf, isSensorOn, usNoneDimmerModeVal);
                }
                else
                {
                    postStr = CommandBuilder.CreateSetOrderWithSchedule(byNoneDimmerHalf, isSensorOn, usNoneDimmerModeVal, (byte)sceneId);
                }

                byte[] controlCode = FrameCodec.BuildRequest(cicuitNo, groupNo, postStr, isGroup, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.DIMMER_NONE_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 人感センサ保持時間設定
        /// </summary>
        /// <param name="byHumanSensorHoldingTimeDeca">人感検知時間[秒]/10</param>
        /// <param name="sceneId">シーンNo</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="groupNo">グループ番号(0~63)</param>
        /// <param name="isGroup">グループを対象：True</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetHumanSensorHoldingTime(byte byHumanSensorHoldingTimeDeca, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup, bool isBeepOff)
        {
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            // The holding time byte is sent unchecked.
            this.ThrowIfInvalidControllerNo(controllerNo);

            if (isGroup && (groupNo == 0))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "groupNo");
            }

            try
            {
                // Circuit 1 for a single controller, 0 for a group.
                byte cicuitNo = 1;
                if (isGroup)
                {
                    cicuitNo = 0;
                }
                byte[] postStr;

                // Scene 0 uses CreateSetOrderValueC; other scenes use CreateSetOrderPairC with the
                // scene number.
                if ((byte)sceneId == 0)
                {
                    postStr = CommandBuilder.CreateSetOrderValueC(byHumanSensorHoldingTimeDeca);
                }
                else
                {
                    postStr = CommandBuilder.CreateSetOrderPairC(byHumanSensorHoldingTimeDeca, (byte)sceneId);
                }

                byte[] controlCode = FrameCodec.BuildRequest(cicuitNo, groupNo, postStr, isGroup, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.HUMAN_SENSOR_HOLDING_TIME_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 不在時調光切り替え時間を設定する
        /// </summary>
        /// <param name="byNoneFade">不在時調光切り替え時間(秒)</param>
        /// <param name="sceneId">シーンNo(0～63)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="groupNo">グループ番号(0~63)</param>
        /// <param name="isGroup">グループを対象：True</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetNoneFade(byte byNoneFade, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup, bool isBeepOff)
        {
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            // No range check on the fade time; any byte is sent.
            this.ThrowIfInvalidControllerNo(controllerNo);

            if (isGroup && (groupNo == 0))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "groupNo");
            }

            try
            {
                byte cicuitNo = 1;
                if (isGroup)
                {
                    cicuitNo = 0;
                }
                byte[] postStr;

                // Scene 0 uses CreateSetOrderValueD; other scenes use CreateSetOrderPairD.
                if ((byte)sceneId == 0)
                {
                    postStr = CommandBuilder.CreateSetOrderValueD(byNoneFade);
                }
                else
                {
                    postStr = CommandBuilder.CreateSetOrderPairD(byNoneFade, (byte)sceneId);
                }

                byte[] controlCode = FrameCodec.BuildRequest(cicuitNo, groupNo, postStr, isGroup, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.NONE_FADE_TIME_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// オフディレイをセットする
        /// </summary>
        /// <param name="byOffDelayDeca">オフディレイ(秒)/10(0秒 = 0、無限 = 255、1～2550秒 = 1～255×10秒)</param>
        /// <param name="sceneId">シーンNo</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="groupNo">グループ番号</param>
        /// <param name="isGroup">グループを対象：True</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetOffDelay(byte byOffDelayDeca, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup, bool isBeepOff)
        {
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            // Any byte is accepted, including 255.
            this.ThrowIfInvalidControllerNo(controllerNo);

            if (isGroup && (groupNo == 0))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "groupNo");
            }

            try
            {
                byte cicuitNo = 1;
                if (isGroup)
                {
                    cicuitNo = 0;
                }
                byte[] postStr;

                // Scene 0 uses CreateSetOrderValueE; other scenes use CreateSetOrderPairE with the
                // scene number.
                if ((byte)sceneId == 0)
                {
                    postStr = CommandBuilder.CreateSetOrderValueE(byOffDelayDeca);
                }
                else
                {
                    postStr = CommandBuilder.CreateSetOrderPairE(byOffDelayDeca, (byte)sceneId);
                }

                byte[] controlCode = FrameCodec.BuildRequest(cicuitNo, groupNo, postStr, isGroup, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.OFF_DELAY_TIME_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 色温度を指定する
        /// </summary>
        /// <param name="usColorTemp">色温度</param>
        /// <param name="sceneId">シーンNo(0～63)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="groupNo">グループ番号</param>
        /// <param name="isGroup">グループを対象：True</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetColorTemp(UInt16 usColorTemp, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup, bool isBeepOff)
        {
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            // The colour temperature is sent unchecked.
            this.ThrowIfInvalidControllerNo(controllerNo);

            if (isGroup && (groupNo == 0))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "groupNo");
            }

            try
            {
                byte cicuitNo = 1;
                if (isGroup)
                {
                    cicuitNo = 0;
                }
                byte[] postStr;

                // Scene 0 uses CreateSetOrderWordB; other scenes use CreateSetOrderWordWithNibble
                // with the scene number.
                if ((byte)sceneId == 0)
                {
                    postStr = CommandBuilder.CreateSetOrderWordB(usColorTemp);
                }
                else
                {
                    postStr = CommandBuilder.CreateSetOrderWordWithNibble(usColorTemp, (byte)sceneId);
                }

                byte[] controlCode = FrameCodec.BuildRequest(cicuitNo, groupNo, postStr, isGroup, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.COLOR_TEMP_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// フェードイン時間を設定する
        /// </summary>
        /// <param name="byFadeIn">フェードイン時間を指定(秒)/10</param>
        /// <param name="sceneId">シーンNo(0～63)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="groupNo">グループ番号</param>
        /// <param name="isGroup">グループを対象：True</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetFadeIn(byte byFadeIn, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup, bool isBeepOff)
        {
            try
            {
                // Passes true to set the fade-in time. Validation and communication errors pass
                // through unchanged.
                SetFadeInOutCore(true, byFadeIn, sceneId, controllerNo, groupNo, isGroup, isBeepOff);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// フェードアウト時間を設定する
        /// </summary>
        /// <param name="byFadeOut">フェードアウト時間を指定(秒)/10</param>
        /// <param name="sceneId">シーンNo(0～63)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="groupNo">グループ番号</param>
        /// <param name="isGroup">グループを対象：True</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetFadeOut(byte byFadeOut, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup, bool isBeepOff)
        {
            try
            {
                // Passes false to set the fade-out time, with the same error handling as
                // SetFadeIn.
                SetFadeInOutCore(false, byFadeOut, sceneId, controllerNo, groupNo, isGroup, isBeepOff);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// フェードのタイムを設定する
        /// </summary>
        /// <param name="isFadeIn">「True」：フェードイン時間を設定する</param>
        /// <param name="byFadeInOut">フェードイン・フェードアウトの時間を指定(秒)/10</param>
        /// <param name="sceneId">シーンNo(0～63)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="groupNo">グループ番号(0~63)</param>
        /// <param name="isGroup">グループを対象：True</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        private void SetFadeInOutCore(bool isFadeIn, byte byFadeInOut, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup, bool isBeepOff)
        {
            // Validation runs in the core, so both wrappers check the scene, the controller and
            // the group in the same order.
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            if (isGroup && (groupNo == 0))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "groupNo");
            }

            try
            {
                // Circuit 1 for a single controller, 0 for a group.
                byte circuitNo = 1;
                if (isGroup)
                {
                    circuitNo = 0;
                }
                // There is no scene-0 branch here. One builder takes the direction flag, the time
                // and the scene number for every scene.
                byte[] postStr = CommandBuilder.CreateSetOrderWithTime(isFadeIn, byFadeInOut, (byte)sceneId);

                byte[] controlCode = FrameCodec.BuildRequest(circuitNo, groupNo, postStr, isGroup, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                // The label is chosen only on failure, and it uses the same fade-in and fade-out
                // texts as MonitorFadeInOutCore.
                string strControl = "";
                if (isFadeIn)
                {
                    strControl = Properties.Resources.FADE_IN_TIME_TEXT;
                }
                else
                {
                    strControl = Properties.Resources.FADE_OUT_TIME_TEXT;
                }
                throw new MILCOSCommException(strControl + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// スケジュールモードを設定する
        /// </summary>
        /// <param name="isScheduleModeTimer">リアルタイムの時はFalse、タイマーの時はTrueを指定</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetScheduleMode(bool isScheduleModeTimer, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The flag is the whole payload; the frame goes to circuit 0.
                byte[] postStr = CommandBuilder.CreateSetOrderFlag(isScheduleModeTimer);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.SCHEDULE_MODE_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// スケジュールパターンを設定する
        /// </summary>
        /// <param name="scheduleNo">スケジュール番号</param>
        /// <param name="tableNo">テーブル番号</param>
        /// <param name="hour">時</param>
        /// <param name="minute">分</param>
        /// <param name="sceneId">実行するシーン</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetSchedulePattern(byte scheduleNo, byte tableNo, byte hour, byte minute, SCENE_ID sceneId, byte controllerNo, bool isBeepOff)
        {
            // scheduleNo must be 1 to 4 and tableNo 1 to 10, the same ranges
            // MonitorSchedulePattern accepts.
            if ((scheduleNo == 0) || (scheduleNo > 4))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "scheduleNo");
            }
            if ((tableNo == 0) || (tableNo > 10))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "tableNo");
            }
            // Hour must be 0 to 23 and minute 0 to 59. These limits keep the stored values away
            // from 31 and 63, which MonitorSchedulePattern reads back as an empty slot.
            if (hour > 23)
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "hour");
            }
            if (minute > 59)
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "minute");
            }
            if (!LightingControl.IsValidValue(sceneId, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "sceneId");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);
            try
            {
                // All five values go into one payload, so the slot's time and scene are written
                // together.
                byte[] postStr = CommandBuilder.CreateSetOrderWithRange(scheduleNo, tableNo, hour, minute, (byte)sceneId);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.SCHEDULE_PATTERN_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// スケジュールパターンを全削除する
        /// </summary>
        /// <param name="scheduleNo">スケジュール番号</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void ClearSchedulePattern(byte scheduleNo, byte controllerNo, bool isBeepOff)
        {
            // Uses the same 1 to 4 range as SetSchedulePattern. The payload carries only the
            // schedule number, with no table number.
            if ((scheduleNo == 0) || (scheduleNo > 4))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "scheduleNo");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                byte[] postStr = CommandBuilder.CreateSetOrderValueF(scheduleNo);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.SCHEDULE_PATTERN_TEXT + Properties.Resources.CLEAR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 曜日(スケジュール)毎のスケジュールを設定する
        /// </summary>
        /// <param name="scheduleNo">スケジュール番号</param>
        /// <param name="dayOfWeekId">曜日</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetWeekSchedule(byte scheduleNo, byte dayOfWeekId, byte controllerNo, bool isBeepOff)
        {
            // Schedule number 0 passes here, unlike in the pattern methods, so 4 is the only
            // bound. Day ids run 0 to 6.
            if (scheduleNo > 4)
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "scheduleNo");
            }
            if (dayOfWeekId > 6)
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "dayOfWeekId");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The argument order is swapped: the builder takes the day id first and the
                // schedule number second.
                byte[] postStr = CommandBuilder.CreateSetOrderPairF(dayOfWeekId, scheduleNo);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.WEEK_SCHEDULE_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 曜日(スケジュール)毎のスケジュールを設定する
        /// </summary>
        /// <param name="scheduleId">SCHEDULE_ID</param>
        /// <param name="dayOfWeekId">DAY_OF_WEEK_ID</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetWeekSchedule(SCHEDULE_ID scheduleId, DAY_OF_WEEK_ID dayOfWeekId, byte controllerNo, bool isBeepOff)
        {
            try
            {
                // Casts both enums to byte and lets the byte overload validate them. For example,
                // a DAY_OF_WEEK_ID with value 7 throws ArgumentException there, and that exception
                // passes through unchanged.
                this.SetWeekSchedule((byte)scheduleId, (byte)dayOfWeekId, controllerNo, isBeepOff);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// カレンダースケジュールを設定する
        /// </summary>
        /// <param name="scheduleNo">スケジュール番号 0～4 (0の場合はセットされていないスケジュールを選択)</param>
        /// <param name="tableNo">テーブル番号 1～30</param>
        /// <param name="month">月 1～12</param>
        /// <param name="day">日 1～31</param>
        /// <param name="controllerNo">コントローラNo 0～15 (0～15)</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetSpecificDay(byte scheduleNo, byte tableNo, byte month, byte day, byte controllerNo, bool isBeepOff)
        {
            // Each field is range-checked on its own, so a combination such as month 2 with day 31
            // passes and is sent to the controller.
            if (scheduleNo > 4)
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "scheduleNo");
            }
            if ((tableNo == 0) || (tableNo > 30))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "tableNo");
            }
            if ((month == 0) || (month > 12))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "month");
            }
            if ((day == 0) || (day > 31))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "day");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The builder's argument order is table, month, day, schedule number, which is not
                // the parameter order of this method.
                byte[] postStr = CommandBuilder.CreateSetOrderQuad(tableNo, month, day, scheduleNo);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.YEAR_SCHEDULE_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// カレンダースケジュールを全て削除する
        /// </summary>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void ClearSpecificDays(byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The clear request reuses the set builder with fixed values: table 0 and schedule
                // number 255, which SetSpecificDay's own checks would reject, with month and day
                // both 1.
                byte[] postStr = CommandBuilder.CreateSetOrderQuad(0, 1, 1, 255);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.YEAR_SCHEDULE_TEXT + Properties.Resources.CLEAR_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 調光出力モードを設定する
        /// </summary>
        /// <param name="dimmerOutputMode">出力モード設定値</param>
        /// <param name="byDimmerOutputOption1">出力モード時オプション値1</param>
        /// <param name="byDimmerOutputOption2">出力モード時オプション値2</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetDimmerOutputMode(DIMMER_OUTPUT_MODE dimmerOutputMode, byte byDimmerOutputOption1, byte byDimmerOutputOption2, byte controllerNo, bool isBeepOff)
        {
            // Only the mode is validated; the two option bytes are sent as given.
            if (!LightingControl.IsValidValue(dimmerOutputMode, true))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "dimmerOutputMode");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                byte[] postStr = CommandBuilder.CreateSetOrderTriple((byte)dimmerOutputMode, byDimmerOutputOption1, byDimmerOutputOption2);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.DIMMER_OUTPUT_MODE_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 初期露光量を設定する
        /// </summary>
        /// <param name="usInitialIllumination">初期露光量</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetInitialIllumination(UInt16 usInitialIllumination, byte controllerNo, bool isBeepOff)
        {
            // Values up to 5000 are accepted and 5001 throws. The payload's first argument is
            // fixed to false.
            if (usInitialIllumination > 5000)
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "usInitialIllumination");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                byte[] postStr = CommandBuilder.CreateSetOrderWordC(false, usInitialIllumination);
                // Controller-level settings like this one are framed for circuit 1, group 0, with
                // no group flag.
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.INITIAL_ILLUMI_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 初期露光量補正時間を設定する
        /// </summary>
        /// <param name="usCorrectionTimeDeca">初期露光量補正時間[秒]/10</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetInitialIlluminationCorrectionTime(UInt16 usCorrectionTimeDeca, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The correction time is sent unchecked, as a 16-bit value.
                byte[] postStr = CommandBuilder.CreateSetOrderWordD(usCorrectionTimeDeca);
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.INITIAL_ILLUMI_CORRECT_TIME_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 初期露光量補正の調光率を設定する
        /// </summary>
        /// <param name="byDimmerHalf">初期露光量補正の調光率</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetInitialIlluminationCorrectionDimmer(byte byDimmerHalf, byte controllerNo, bool isBeepOff)
        {
            // The upper bound is 200; larger values throw.
            if (byDimmerHalf > 200)
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "byDimmerHalf");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                byte[] postStr = CommandBuilder.CreateSetOrderValueG(byDimmerHalf);
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.INITIAL_ILLUMI_CORRECT_DIMMER_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 運転時間を設定する
        /// </summary>
        /// <param name="usOperatingTimeDeca">運転時間(秒単位)/10</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="circuitNo">回路No(回路 1~2)</param> 
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetOperatingTime(UInt16 usOperatingTimeDeca, byte controllerNo, byte circuitNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // The circuit is validated and becomes the frame's circuit field.
            if (!LightingControl.IsValidCircuitNo(circuitNo))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "circuitNo");
            }

            try
            {
                byte[] postStr = CommandBuilder.CreateSetOrderWordE(usOperatingTimeDeca);
                byte[] controlCode = FrameCodec.BuildRequest(circuitNo, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                // The message text comes from StatusTextResolver here, whereas
                // MonitorOperatingTime picks its text with an if on circuit 1.
                string strCircuit = StatusTextResolver.GetCircuitNoText(circuitNo);
                throw new MILCOSCommException(Properties.Resources.OPERATING_TIME_TEXT + strCircuit + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 白色LED定格色温度を設定する
        /// </summary>
        /// <param name="usColorTemparature">白色LED定格色温度</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetWhiteColorTemperature(UInt16 usColorTemparature, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // Any UInt16 is accepted, and the frame goes to circuit 1.
                byte[] postStr = CommandBuilder.CreateSetOrderWordF(usColorTemparature);
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.WHITE_COLOR_TEMP_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 白色LED定格光束を設定する
        /// </summary>
        /// <param name="usLuminousFlux">白色LED定格光束[lm]</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetWhiteColorLuminousFlux(UInt16 usLuminousFlux, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The flux value is sent as given, framed for circuit 1.
                byte[] postStr = CommandBuilder.CreateSetOrderWordG(usLuminousFlux);
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.WHITE_LUMINOUS_FLUX_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 白色電球定格色温度を設定する
        /// </summary>
        /// <param name="usColorTemparature">白色電球定格色温度</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetIncandescentColorTemperature(UInt16 usColorTemparature, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // Any UInt16 is accepted, framed for circuit 1.
                byte[] postStr = CommandBuilder.CreateSetOrderWordH(usColorTemparature);
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.INCAN_COLOR_TEMP_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 白色電球定格光束を設定する
        /// </summary>
        /// <param name="usLuminousFlux">白色電球定格光束[lm]</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetIncandescentColorLuminousFlux(UInt16 usLuminousFlux, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The flux value is sent unchecked, framed for circuit 1.
                byte[] postStr = CommandBuilder.CreateSetOrderWordI(usLuminousFlux);
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.INCAN_LUMINOUS_FLUX_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 感度切替モードを設定する
        /// </summary>
        /// <param name="isSensitivitySettingModeSimple">「True」：かんたん設定</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetSensitivitySettingMode(bool isSensitivitySettingModeSimple, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The flag is the only payload; the frame uses circuit 0.
                byte[] postStr = CommandBuilder.CreateSetOrderFlagB(isSensitivitySettingModeSimple);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.SENSITIVITY_SETTING_MODE_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 露光量補正を実行する
        /// </summary>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">指示に失敗した場合に発生する。</exception>
        public void ExecIllumiSensorCorrection(byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The builder takes no arguments, so the request is always the same; it is framed
                // for circuit 1.
                byte[] postStr = CommandBuilder.CreateSetOrderDefault();
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.SENSOR_CORRECTION_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// チャタリング時間を設定する
        /// </summary>
        /// <param name="byChattering">チャタリング時間[ms]/100</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetChattering(byte byChattering, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The chattering byte is sent unchecked, framed for circuit 1.
                byte[] postStr = CommandBuilder.CreateSetOrderValueH(byChattering);
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.CHATTERING_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 人感オフセットを設定する
        /// </summary>
        /// <param name="byHumanSensorOffsetCenter">人感センサオフセット(中心)[x0.1m]</param>
        /// <param name="byHumanSensorOffsetWidth">人感センサオフセット(左右割合)[%]</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetHumanSensorOffset(byte byHumanSensorOffsetCenter, byte byHumanSensorOffsetWidth, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // Both offsets go into one payload and are not range-checked; the frame uses
                // circuit 0.
                byte[] postStr = CommandBuilder.CreateSetOrderPairG(byHumanSensorOffsetCenter, byHumanSensorOffsetWidth);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.HUMAN_SENSOR_OFFSET_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// ポップコーンを設定する
        /// </summary>
        /// <param name="byPulseWidth">ポップコーンパルス幅[x10ms]</param>
        /// <param name="byPulseTimes">1～5 回</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetPopcorn(byte byPulseWidth, byte byPulseTimes, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // The pulse count must be 1 to 5, so 0 and 6 throw. The pulse width is sent unchecked.
            if ((byPulseTimes < 1) || (byPulseTimes > 5))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "byPulseTimes");
            }

            try
            {
                byte[] postStr = CommandBuilder.CreateSetOrderPairH(byPulseWidth, byPulseTimes);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.POPCORN_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 人感センサ点灯器測光露光量を設定する
        /// </summary>
        /// <param name="usIllumination">人感センサ点灯器測光露光量[lx]</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetHumanSensorIllumination(UInt16 usIllumination, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The illumination value is sent as given, framed for circuit 1.
                byte[] postStr = CommandBuilder.CreateSetOrderWordJ(usIllumination);
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.HUMAN_SENSOR_ILLUMI_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 接点モードを設定する
        /// </summary>
        /// <param name="isCombination">モードコンビネーション</param>
        /// <param name="contactMode">接点モード</param>
        /// <param name="contactNo">接点回路番号</param>
        /// <param name="isLogicNegative">「True」：negative動作</param>
        /// <param name="byVentilatorDelay">換気扇起動接点閉時間</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetContactMode(bool isCombination, CONTACT_MODE contactMode, byte contactNo, bool isLogicNegative, byte byVentilatorDelay, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // No range checks here: contactMode is cast to byte and contactNo is sent as
                // given. MonitorContactMode, by contrast, accepts only contact numbers 1 and 2.
                byte[] postStr = CommandBuilder.CreateSetOrderFlags(isCombination, (byte)contactMode, contactNo, isLogicNegative, byVentilatorDelay);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.CONTACT_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 定格電力を設定する
        /// </summary>
        /// <param name="usRatedPower">定格電力[W]</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="circuitNo">回路No</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetRatedPower(UInt16 usRatedPower, byte controllerNo, byte circuitNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            // The circuit is validated and then placed in the frame's circuit field.
            if (!LightingControl.IsValidCircuitNo(circuitNo))
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "circuitNo");
            }

            try
            {
                byte[] postStr = CommandBuilder.CreateSetOrderWordK(usRatedPower);
                byte[] controlCode = FrameCodec.BuildRequest(circuitNo, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                // The circuit wording follows the same rule as MonitorRatedPower: 1 gives the
                // circuit-1 text, and anything else gives circuit 2.
                if (circuitNo == 1)
                {
                    throw new MILCOSCommException(Properties.Resources.RATED_POWER_TEXT + Properties.Resources.CIRCUIT1_TEXT_W_BR + Properties.Resources.SET_FAILURE_MESSAGE, ex);
                }
                else
                {
                    throw new MILCOSCommException(Properties.Resources.RATED_POWER_TEXT + Properties.Resources.CIRCUIT2_TEXT_W_BR + Properties.Resources.SET_FAILURE_MESSAGE, ex);
                }
            }
        }

        /// <summary>
        /// 停電復旧モードを設定する
        /// </summary>
        /// <param name="isPowerRestorationModeAuto">「True」：自動点灯 「False」：常時消灯</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetPowerRestorationMode(bool isPowerRestorationModeAuto, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The flag is the only payload, framed for circuit 1.
                byte[] postStr = CommandBuilder.CreateSetOrderFlagC(isPowerRestorationModeAuto);
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.POWER_RESTORE_MODE_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// PWM周波数を設定する
        /// </summary>
        /// <param name="isPWMFreq100Hz">「True」：PWM周波数100Hz 「False」：PWM周波数200Hz</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetPWMFrequency(bool isPWMFreq100Hz, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // Same frame shape as SetPowerRestorationMode, with the PWM flag builder.
                byte[] postStr = CommandBuilder.CreateSetOrderFlagD(isPWMFreq100Hz);
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.PWM_FREQ_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 調光Dutyを設定する
        /// </summary>
        /// <param name="byDutyHalf">0=(0%)~200=(100%)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetDuty(byte byDutyHalf, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The duty byte is passed to the builder as given and framed for circuit 1.
                byte[] postStr = CommandBuilder.CreateSetOrderValueI(byDutyHalf);
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.DUTY_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 昼光補正を設定する
        /// </summary>
        /// <param name="byDaylightCorrection">0=(0%)~200=(100%)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetDaylightCorrection(byte byDaylightCorrection, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The correction byte is passed to the builder as given and framed for circuit 1.
                byte[] postStr = CommandBuilder.CreateSetOrderValueJ(byDaylightCorrection);
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.DAYLIGHT_CORRECT_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 日時を設定する
        /// </summary>
        /// <param name="dt">日時</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetDateTime(DateTime dt, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                byte year;
                byte month;
                byte day;
                // The year is stored as an offset from DATE_SCHEDULE_YEAR, matching
                // MonitorDateTime: DATE_SCHEDULE_YEAR + 7 becomes 7. A year below
                // DATE_SCHEDULE_YEAR gives a negative offset, and the byte cast keeps only its low
                // eight bits in the default unchecked context, so -1 becomes 255.
                year = (byte)(dt.Year - DATE_SCHEDULE_YEAR);
                month = (byte)(dt.Month);
                day = (byte)(dt.Day);
                byte[] postStr = CommandBuilder.CreateSetOrderTripleB(year, month, day);
                // Both frames use circuit 0 and no group.
                int circuitNo = 0;
                byte[] controlCode = FrameCodec.BuildRequest((byte)circuitNo, 0, postStr, false, isBeepOff);
                // The date frame is sent and completed before the time frame is built. If the
                // second exchange fails, the controller keeps the new date with its old time, and
                // the caller gets one MILCOSCommException covering both.
                this.OrderCommon(controlCode, isBeepOff);

                byte dayOfWeek = 0;
                byte hour = 0;
                byte minute = 0;
                byte second = 0;
                // DayOfWeek converts to 0 for Sunday through 6 for Saturday, the same 0 to 6 range
                // the week-schedule methods accept.
                dayOfWeek = (byte)dt.DayOfWeek;
                hour = (byte)dt.Hour;
                minute = (byte)dt.Minute;
                second = (byte)dt.Second;
                // The packed payload combines day of week, hour, minute and second into one
                // request.
                postStr = CommandBuilder.CreateSetOrderPacked(dayOfWeek, hour, minute, second);
                controlCode = FrameCodec.BuildRequest((byte)circuitNo, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.DATE_TIME_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// アドレスを設定する
        /// </summary>
        /// <param name="byAddressNo">アドレス番号</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetAddress(byte byAddressNo, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The address byte is sent unchecked, framed for circuit 0.
                byte[] postStr = CommandBuilder.CreateSetOrderRowA(byAddressNo);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.ADDRESS_NO_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// グループ番号を設定する
        /// </summary>
        /// <param name="byGroupNo">グループ番号(0~63)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetGroup(byte byGroupNo, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The group byte is sent unchecked and framed for circuit 1, unlike SetAddress,
                // which uses circuit 0.
                byte[] postStr = CommandBuilder.CreateSetOrderRowB(byGroupNo);
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.GROUP_NO_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// アラート表示設定を行う
        /// </summary>
        /// <param name="isAlertDispOn">アラート表示設定を行う=True</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetAlertDisplay(bool isAlertDispOn, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The flag is the only payload, framed for circuit 1.
                byte[] postStr = CommandBuilder.CreateSetOrderFlagE(isAlertDispOn);
                byte[] controlCode = FrameCodec.BuildRequest(1, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.ALERT_DISP_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// メモリリセットを行う
        /// </summary>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void ExecMemoryReset(byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The builder takes no arguments, so every call sends the same request, framed for
                // circuit 0.
                byte[] postStr = CommandBuilder.CreateSetOrderEmpty();
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.MEMORY_RESET + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// IPアドレスを設定する
        /// </summary>
        /// <param name="byAddr1">IPアドレス1(1～223)</param>
        /// <param name="byAddr2">IPアドレス2(0～255)</param>
        /// <param name="byAddr3">IPアドレス3(0～255)</param>
        /// <param name="byAddr4">IPアドレス4(2～254)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetIPAddr(byte byAddr1, byte byAddr2, byte byAddr3, byte byAddr4, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The four bytes are passed to the builder in parameter order and framed for
                // circuit 0.
                byte[] postStr = CommandBuilder.CreateSetOrderQuadA(byAddr1, byAddr2, byAddr3, byAddr4);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.IP_ADDR_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// ネットワークIDを設定する
        /// </summary>
        /// <param name="byID1">ネットワークID1</param>
        /// <param name="byID2">ネットワークID2</param>
        /// <param name="byID3">ネットワークID3</param>
        /// <param name="byID4">ネットワークID4</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetNetworkID(byte byID1, byte byID2, byte byID3, byte byID4, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // Same shape as SetIPAddr, with the network-ID builder.
                byte[] postStr = CommandBuilder.CreateSetOrderQuadB(byID1, byID2, byID3, byID4);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.NETWORK_ID_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// ネットワークパスワードを設定する
        /// </summary>
        /// <param name="byPW1">ネットワークパスワード1</param>
        /// <param name="byPW2">ネットワークパスワード2</param>
        /// <param name="byPW3">ネットワークパスワード3</param>
        /// <param name="byPW4">ネットワークパスワード4</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetNetworkNetworkPasswd(byte byPW1, byte byPW2, byte byPW3, byte byPW4, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // Same shape as SetIPAddr, with the password builder; the bytes are sent as given.
                byte[] postStr = CommandBuilder.CreateSetOrderQuadC(byPW1, byPW2, byPW3, byPW4);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.NETWORK_PW_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// LAN多重化モードを設定する
        /// </summary>
        /// <param name="lanCommunicationMode">LAN多重化モード</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetLANCommunicationMode(LAN_COMMUNICATION_MODE lanCommunicationMode, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The enum is cast to byte without a range check, and the builder receives that
                // number.
                byte[] postStr = CommandBuilder.CreateSetOrderNibble((byte)lanCommunicationMode);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.LAN_COMMUNICATION_MODE_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// WLANモードを設定する
        /// </summary>
        /// <param name="wlanMode">WLANモード</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        [Obsolete("Use SetLANCommunicationMode method.")]
        public void SetWLANMode(WLAN_MODE wlanMode, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // Uses the legacy builder, with WLAN_MODE cast to byte, where
                // SetLANCommunicationMode uses CreateSetOrderNibble.
                byte[] postStr = CommandBuilder.CreateSetLanModeLegacy((byte)wlanMode);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.WLAN_MODE_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// WLANチャネルを設定する
        /// </summary>
        /// <param name="byWLANChannel">WLANチャネル</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetWLANChannel(byte byWLANChannel, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // The channel byte is sent unchecked.
                byte[] postStr = CommandBuilder.CreateSetOrderValueK(byWLANChannel);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.WLAN_CHANNEL_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// コントローラシステムIDをリセットする
        /// </summary>
        /// <param name="isDeliveryOn">「True」：ON</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetSystemIDDelivery(bool isDeliveryOn, byte controllerNo, bool isBeepOff)
        {
            // Only true is accepted; false throws ArgumentException naming isDeliveryOn before
            // anything is sent. The request therefore always carries true.
            if (!isDeliveryOn)
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "isDeliveryOn");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                byte[] postStr = CommandBuilder.CreateSetOrderFlagF(isDeliveryOn);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.SYSTEM_ID_DELIVERY_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// 無線設定を初期化する
        /// </summary>
        /// <param name="isWirelessSettingInitOn">「True」：ON</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetWirelessSettingInit(bool isWirelessSettingInitOn, byte controllerNo, bool isBeepOff)
        {
            // Only true is accepted, as with SetSystemIDDelivery; false is rejected before any
            // traffic.
            if (!isWirelessSettingInitOn)
            {
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, "isWirelessSettingInitOn");
            }
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                byte[] postStr = CommandBuilder.CreateSetOrderFlagG(isWirelessSettingInitOn);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.WIRELESS_SETTING_INIT_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        /// <summary>
        /// デフォルトゲートウェイを設定する
        /// </summary>
        /// <param name="byAddr1">IPアドレス1(1～223)</param>
        /// <param name="byAddr2">IPアドレス2(0～255)</param>
        /// <param name="byAddr3">IPアドレス3(0～255)</param>
        /// <param name="byAddr4">IPアドレス4(2～254)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="isBeepOff">「True」：コントローラがビープしない</param>
        /// <exception cref="MILCOSCommException">設定に失敗した場合に発生する。</exception>
        public void SetDefaultGateway(byte byAddr1, byte byAddr2, byte byAddr3, byte byAddr4, byte controllerNo, bool isBeepOff)
        {
            this.ThrowIfInvalidControllerNo(controllerNo);

            try
            {
                // Same shape as SetIPAddr, with the gateway builder; the bytes are passed in
                // parameter order and framed for circuit 0.
                byte[] postStr = CommandBuilder.CreateSetOrderQuadD(byAddr1, byAddr2, byAddr3, byAddr4);
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, postStr, false, isBeepOff);
                this.OrderCommon(controlCode, isBeepOff);
            }
            catch (Exception ex)
            {
                throw new MILCOSCommException(Properties.Resources.DEFAULT_GATEWAY_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, ex);
            }
        }

        #endregion
    }
}
