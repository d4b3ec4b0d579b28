/*
 * Reads and writes lighting controller settings through a LAN unit. Each controller method checks
 * its arguments, builds a command with CommandBuilder, wraps it in a frame with
 * FrameCodec.BuildRequest and sends it through tcpCommObj to the controller numbered controllerNo.
 * Most readers go MonitorLan, then RecvLan, then SendAndRecvLan, and hand the reply payload to a
 * parser lambda that fills locals; those locals reach the out parameters only when the read
 * succeeds. Setters and orders go SetLan, then OrderLan, then SendAndRecvLan, and check only that
 * the reply frame is valid. WrapLan turns every failure after the argument checks into a
 * MILCOSCommException, while MonitorGroup reports failures as a status instead.
 */
using System;

namespace NORDERIX.MILCOSComm
{
    /// <summary>
    /// ライティングコントロール機器とLAN変換ユニット経由で通信する部分
    /// </summary>
    /// <remarks>
    /// Each controller method has the signature of its LightingControlIR counterpart less the
    /// trailing isBeepOff, builds the same command and parses the reply the same way, and goes
    /// through the TCP object to the controller given by controllerNo.
    /// </remarks>
    public partial class LightingControl
    {
        #region LAN共通処理

        /// <summary>
        /// The LAN path puts this value into every frame where LightingControlIR puts isBeepOff:
        /// false, the value the program passes in nearly all its IR calls, so a controller gets the
        /// same frame over either path.
        /// </summary>
        private const bool LAN_IS_BEEP_OFF = false;

        /// <summary>
        /// 引数が条件を満たさない場合にArgumentExceptionを送出する
        /// </summary>
        /// <param name="isValid">引数が正しい場合はtrue</param>
        /// <param name="paramName">引数名</param>
        private static void ThrowIfInvalidArgument(bool isValid, string paramName)
        {
            // Callers pass their whole range test as one bool. Since each check throws at once, no
            // argument after the first bad one is looked at.
            if (!isValid)
            {
                // Every caller runs these checks before WrapLan. A bad argument therefore reaches
                // the caller as ArgumentException, not as MILCOSCommException, and nothing is
                // sent.
                throw new ArgumentException(Properties.Resources.INVALID_ARGUMENT_TEXT, paramName);
            }
        }

        /// <summary>
        /// 処理を実行し、失敗した場合は元の例外を内部例外とするMILCOSCommExceptionを送出する
        /// </summary>
        /// <param name="message">失敗時のメッセージ</param>
        /// <param name="action">処理</param>
        private static void WrapLan(string message, Action action)
        {
            // Every LAN read and set except MonitorGroup runs its work inside this try. A timeout,
            // a bad frame, a parse failure, an exception from CommandBuilder or a DateTime out of
            // range all leave as one exception type.
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // A MILCOSCommException raised inside, such as the timeout from SendAndRecvLan, is
                // wrapped again. The caller sees the item's message and finds the specific cause
                // in InnerException.
                throw new MILCOSCommException(message, ex);
            }
        }

        /// <summary>
        /// フレームをLAN変換ユニット経由でコントローラへ送り、返答フレームを受け取る
        /// </summary>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="controlCode">送信フレーム</param>
        /// <returns>返答フレーム</returns>
        private byte[] SendAndRecvLan(byte controllerNo, byte[] controlCode)
        {
            // The TCP object is checked on every send, so a LightingControl without one fails each
            // LAN controller call with this message, wrapped by WrapLan on the usual paths.
            if (this.tcpCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.TCPCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }
            // controllerNo goes to the TCP object beside the frame and not into it. BuildRequest
            // only puts the circuit, group, command and the two flags into the frame.
            byte[] recvByte = this.tcpCommObj.SendAndRecv(controllerNo, controlCode);
            // The unit reports a controller that did not answer in time with an empty reply.
            if (recvByte == null)
            {
                // Only a null reply is turned into a timeout. A non-null reply of any shape is
                // returned, and the caller judges it: OrderLan with IsValidFrame, readers with
                // ExtractPayload and their parser.
                throw new MILCOSCommException(Properties.Resources.TIME_OUT_MESSAGE);
            }
            return recvByte;
        }

        /// <summary>
        /// 読み取りコマンドを送り、返答を整形したコントロールコマンドを返す
        /// </summary>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="circuitNo">回路No</param>
        /// <param name="postStr">コマンド</param>
        /// <returns>返答のコントロールコマンド</returns>
        private byte[] RecvLan(byte controllerNo, byte circuitNo, byte[] postStr)
        {
            // Reads are always framed with group 0 and isGroup false, so a reading addresses one
            // controller and one circuit. The reply goes to ExtractPayload here without an
            // IsValidFrame test, and the parser decides whether it is usable.
            byte[] controlCode = FrameCodec.BuildRequest(circuitNo, 0, postStr, false, LAN_IS_BEEP_OFF);
            return FrameCodec.ExtractPayload(this.SendAndRecvLan(controllerNo, controlCode));
        }

        /// <summary>
        /// 設定・指示コマンドを送り、返答を検証する
        /// </summary>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="circuitNo">回路No</param>
        /// <param name="groupNo">グループ番号</param>
        /// <param name="isGroup">グループを対象：True</param>
        /// <param name="postStr">コマンド</param>
        private void OrderLan(byte controllerNo, byte circuitNo, byte groupNo, bool isGroup, byte[] postStr)
        {
            // Unlike reads, sets and orders pass groupNo and isGroup through to the frame, so one
            // command can address a whole group. The circuit number chosen by the caller goes into
            // the same frame.
            byte[] controlCode = FrameCodec.BuildRequest(circuitNo, groupNo, postStr, isGroup, LAN_IS_BEEP_OFF);
            // The reply payload is neither extracted nor read here, so success only means that a
            // well-formed frame came back within the TCP object's wait.
            if (!FrameCodec.IsValidFrame(this.SendAndRecvLan(controllerNo, controlCode)))
            {
                throw new MILCOSCommException(Properties.Resources.RECV_ERROR_MESSAGE);
            }
        }

        /// <summary>
        /// 読み取りの共通処理：コマンドを作成して送り、返答を解析する
        /// </summary>
        /// <param name="itemText">読み取り項目名(失敗時のメッセージの先頭)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="circuitNo">回路No</param>
        /// <param name="createCommand">コマンドの作成</param>
        /// <param name="tryGet">返答の解析。解析できない場合はfalse</param>
        /// <exception cref="MILCOSCommException">情報読み取りに失敗した場合に発生する。</exception>
        private void MonitorLan(string itemText, byte controllerNo, byte circuitNo, Func<byte[]> createCommand, Func<byte[], bool> tryGet)
        {
            // The item name is joined with the shared monitor-failure text before anything is
            // sent. The same text then serves both for a parse failure and as the outer message of
            // any wrapped exception.
            string message = itemText + Properties.Resources.MONITOR_FAILURE_MESSAGE;
            // createCommand runs inside the wrapped action, so an exception while building the
            // command also comes out as MILCOSCommException with this message.
            LightingControl.WrapLan(message, () =>
            {
                // When tryGet returns false, the reply did not parse, and that becomes a failure
                // with the same message. The public method then throws before it copies its locals
                // to its out parameters, so a partly parsed value is never handed out.
                if (!tryGet(this.RecvLan(controllerNo, circuitNo, createCommand())))
                {
                    throw new MILCOSCommException(message);
                }
            });
        }

        /// <summary>
        /// 設定・指示の共通処理：コマンドを作成して送る
        /// </summary>
        /// <param name="message">失敗時のメッセージ</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="circuitNo">回路No</param>
        /// <param name="groupNo">グループ番号</param>
        /// <param name="isGroup">グループを対象：True</param>
        /// <param name="createCommand">コマンドの作成</param>
        /// <exception cref="MILCOSCommException">設定・指示に失敗した場合に発生する。</exception>
        private void SetLan(string message, byte controllerNo, byte circuitNo, byte groupNo, bool isGroup, Func<byte[]> createCommand)
        {
            // The command is built inside the WrapLan action, when OrderLan's arguments are
            // evaluated. A failure while building, sending or checking the reply therefore carries
            // the given message.
            LightingControl.WrapLan(message, () => this.OrderLan(controllerNo, circuitNo, groupNo, isGroup, createCommand()));
        }

        /// <summary>
        /// 単独なら回路1、グループなら回路0(シーン設定の宛先)
        /// </summary>
        private static byte SceneCircuitNo(bool isGroup)
        {
            // For example, SetMaxDimmer to a group is framed to circuit 0, and to a single
            // controller to circuit 1. SetTargetDimmer2 refuses groups and frames circuit 2 itself
            // instead of calling this.
            return (byte)(isGroup ? 0 : 1);
        }

        #endregion

        #region LAN変換ユニット

        /// <summary>
        /// 通信するLAN変換ユニットのIPアドレスを設定する
        /// </summary>
        /// <param name="byAddr1">IPアドレス1</param>
        /// <param name="byAddr2">IPアドレス2</param>
        /// <param name="byAddr3">IPアドレス3</param>
        /// <param name="byAddr4">IPアドレス4</param>
        /// <exception cref="MILCOSCommException">TcpCommunicationオブジェクトが生成されていない場合に発生する。</exception>
        public void SetIPAddress(byte byAddr1, byte byAddr2, byte byAddr3, byte byAddr4)
        {
            // The unit-level methods in this region check the TCP object themselves and do not use
            // WrapLan. An exception thrown by the TCP object therefore reaches the caller in its
            // own type.
            if (this.tcpCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.TCPCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }
            // The four address bytes are passed on in the order given. Each is a byte, so no range
            // check is needed for 0 to 255.
            this.tcpCommObj.SetIPAddress(byAddr1, byAddr2, byAddr3, byAddr4);
        }

        /// <summary>
        /// 指定した時間内にLAN変換ユニットへ接続できるか試す
        /// </summary>
        /// <param name="timeoutVal">接続を試みるタイムアウト値[ms]</param>
        /// <returns>「True」：接続中/接続に成功 「False」：接続失敗</returns>
        /// <exception cref="MILCOSCommException">TcpCommunicationオブジェクトが生成されていない場合、IPアドレスが設定されていない場合に発生する。</exception>
        /// <exception cref="System.ArgumentException">timeoutValが負数の場合に発生する。</exception>
        public bool TryConnect(int timeoutVal)
        {
            if (this.tcpCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.TCPCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }
            // A timeout of 0 passes, and only negative values throw ArgumentException. The null
            // check above runs first, so a missing TCP object is reported before a bad timeout.
            LightingControl.ThrowIfInvalidArgument(timeoutVal >= 0, "timeoutVal");

            // No frame is built here. The connect result comes straight from the TCP object.
            return this.tcpCommObj.TryConnect(timeoutVal);
        }

        /// <summary>
        /// LAN変換ユニットのバージョン情報を読み取る
        /// </summary>
        /// <param name="firmVersion">ファームウェアバージョン</param>
        /// <param name="hardVersion">ハードウェアバージョン</param>
        /// <param name="alternateName">別名(シリアル番号)</param>
        /// <exception cref="MILCOSCommException">読み取りに失敗した場合に発生する。</exception>
        public void GetVersionInfoFromWLANunit(out byte[] firmVersion, out byte[] hardVersion, out byte[] alternateName)
        {
            if (this.tcpCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.TCPCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }
            // This reads the LAN unit itself and not a controller, so no controllerNo and no frame
            // are involved. All three arrays come straight from the TCP object.
            this.tcpCommObj.RecvVersionInfo(out firmVersion, out hardVersion, out alternateName);
        }

        /// <summary>
        /// LAN変換ユニットが保持するトレンドデータを読み取る
        /// </summary>
        /// <param name="trendData">トレンドデータ</param>
        /// <param name="fromMonth">開始月(255,0,0,0は保持する全日)</param>
        /// <param name="fromDay">開始日</param>
        /// <param name="toMonth">終了月</param>
        /// <param name="toDay">終了日</param>
        /// <exception cref="MILCOSCommException">読み取りに失敗した場合に発生する。</exception>
        public void RecvTrendDataFromWLANunit(out byte[] trendData, byte fromMonth, byte fromDay, byte toMonth, byte toDay)
        {
            if (this.tcpCommObj == null)
            {
                throw new MILCOSCommException(Properties.Resources.TCPCOMMUNICATION_OBJECT_IS_NULL_MESSAGE);
            }
            // The month and day bytes are passed on without a range check, and the array the TCP
            // object returns becomes trendData as it is.
            trendData = this.tcpCommObj.RecvTrendData(fromMonth, fromDay, toMonth, toDay);
        }

        /// <summary>
        /// コントローラのグループ番号を読み取る。例外の代わりに状態を返す。
        /// </summary>
        /// <param name="groupNo">グループ番号(0～63)</param>
        /// <param name="controllerNo">コントローラNo</param>
        /// <param name="count">問い合わせる回数(コントローラが返答するまで)</param>
        /// <returns>
        ///     <list type="CONTROLLER_MONITOR_STATUS">
        ///         <item>SUCCESS：読み取り成功</item>
        ///         <item>NETWORK_ERROR：LAN変換ユニットと通信できない</item>
        ///         <item>DISCONNECTED：コントローラが返答しない</item>
        ///     </list>
        /// </returns>
        public CONTROLLER_MONITOR_STATUS MonitorGroup(out byte groupNo, byte controllerNo, byte count)
        {
            // groupNo is cleared at the start and after each failed try. Any NETWORK_ERROR or
            // DISCONNECTED result therefore leaves it at 0, and only SUCCESS carries a read group.
            groupNo = 0;
            // A count of 0 is treated as 1, so at least one query is always sent. For example,
            // count 3 sends up to three queries and stops at the first reply that reads.
            for (int i = 0; i < Math.Max((int)count, 1); i++)
            {
                byte[] recvByte;
                try
                {
                    // The TCP object is checked inside the loop and inside the try, so a missing
                    // object gives NETWORK_ERROR instead of an exception, just like any exception
                    // thrown while sending.
                    if (this.tcpCommObj == null)
                    {
                        return CONTROLLER_MONITOR_STATUS.NETWORK_ERROR;
                    }
                    // The query is framed to circuit 0 with group 0. No WrapLan is used, because
                    // every failure here is mapped to a status.
                    recvByte = this.tcpCommObj.SendAndRecv(controllerNo, FrameCodec.BuildRequest(0, 0, CommandBuilder.CreateQueryInfo(), false, LAN_IS_BEEP_OFF));
                }
                catch
                {
                    // Any exception while sending ends the method at once with NETWORK_ERROR. No
                    // further tries are made, even when count asks for more.
                    return CONTROLLER_MONITOR_STATUS.NETWORK_ERROR;
                }
                // The group is read as LightingControlIR.MonitorGroupNo reads it. A missing or
                // unreadable reply counts as the controller not answering.
                if ((recvByte != null) && FrameCodec.IsValidFrame(recvByte) &&
                    CommandBuilder.TryGetChannelIndex(FrameCodec.ExtractPayload(recvByte), out groupNo))
                {
                    // Success is returned on the first reply that is valid and parses, with
                    // groupNo as TryGetChannelIndex wrote it.
                    return CONTROLLER_MONITOR_STATUS.SUCCESS;
                }
                // A failed parse may already have written to groupNo through its out parameter, so
                // it is cleared before the next try.
                groupNo = 0;
            }
            // This is reached only when every try got a null, invalid or unparsable reply. The
            // unit answered each time, so the controller is reported as not answering.
            return CONTROLLER_MONITOR_STATUS.DISCONNECTED;
        }

        #endregion

        #region 情報読み取りメソッド(LAN)

        /// <summary>
        /// 点灯調光率を読み取る
        /// </summary>
        public void MonitorCurrentDimmer(out byte dimmerHalf, byte controllerNo, byte circuitNo)
        {
            // IsValidCircuitNo decides which circuits are accepted. A refused circuit throws
            // ArgumentException before any frame is sent.
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidCircuitNo(circuitNo), "circuitNo");
            // The lambda writes into this local, and dimmerHalf gets it only when MonitorLan
            // returns without throwing. circuitNo is used twice: once in the frame and once by the
            // parser to pick the circuit's value.
            byte value = 0;
            this.MonitorLan(Properties.Resources.DIMMER_RATE_TEXT, controllerNo, circuitNo,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_03_R),
                recvByte => CommandBuilder.TryGetCurrentDimmer(recvByte, out value, circuitNo));
            dimmerHalf = value;
        }

        /// <summary>
        /// 色温度の読み取る
        /// </summary>
        public void MonitorCurrentColorTemp(out UInt16 usColorTemp, byte controllerNo)
        {
            // This reading frames circuit 0 and takes no circuit argument. Most scene readings
            // below frame circuit 1, and the per-circuit readings frame the caller's circuitNo.
            UInt16 value = 0;
            this.MonitorLan(Properties.Resources.COLOR_TEMP_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_11_R),
                recvByte => CommandBuilder.TryGetEnergy(recvByte, out value));
            usColorTemp = value;
        }

        /// <summary>
        /// 現在の消費電力を読み取る
        /// </summary>
        public void MonitorCurrentPower(out UInt16 power, byte controllerNo, byte circuitNo)
        {
            // The same circuit check as MonitorCurrentDimmer is applied. The chosen circuit is
            // framed and is also passed to TryGetCurrentPower.
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidCircuitNo(circuitNo), "circuitNo");
            UInt16 value = 0;
            this.MonitorLan(Properties.Resources.POWER_TEXT, controllerNo, circuitNo,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_2F_R),
                recvByte => CommandBuilder.TryGetCurrentPower(recvByte, out value, circuitNo));
            power = value;
        }

        /// <summary>
        /// 現在の実行シーンと実行状態を読み取る
        /// </summary>
        public void MonitorCurrentRunningMode(out SCENE_ID sceneId, out RUNNING_MODE runningMode, byte controllerNo)
        {
            byte uCurSceneId = 0;
            byte uCurRunningMode = 0;
            // This is a controller-wide reading on circuit 0. One reply carries both the scene and
            // the running state, so the two values always come from the same moment.
            this.MonitorLan(Properties.Resources.RUNNING_MODE_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_10_R),
                recvByte => CommandBuilder.TryGetScheduleSlot(recvByte, out uCurSceneId, out uCurRunningMode));
            // Both raw bytes are cast without a range check. A byte that SCENE_ID or RUNNING_MODE
            // does not name still comes back, as an unnamed enum value.
            sceneId = (SCENE_ID)uCurSceneId;
            runningMode = (RUNNING_MODE)uCurRunningMode;
        }

        /// <summary>
        /// 目標露光量を読み取る
        /// </summary>
        public void MonitorTargetIllumination(out UInt16 usIllumination, out bool isSensorOn, SCENE_ID sceneId, byte controllerNo)
        {
            // IsValidValue(sceneId, true) gates the scene before anything is sent. The same check
            // opens every scene-based reader and setter below.
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            // Both lambdas test (byte)sceneId == 0, once to pick the command and once to pick the
            // parser. Each command must stay paired with the parser for its own reply format.
            UInt16 value = 0;
            bool isOn = false;
            byte usSchedule = 0;
            // Scene 0 reads the live setting; another scene's reply also carries a schedule byte,
            // read and dropped.
            this.MonitorLan(Properties.Resources.TARGET_ILLUMI_TEXT, controllerNo, 1,
                () => ((byte)sceneId == 0) ? CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_06_R) : CommandBuilder.CreatePowerLevel((byte)sceneId),
                recvByte => ((byte)sceneId == 0) ? CommandBuilder.TryGetStatusValue(recvByte, out value, out isOn) : CommandBuilder.TryGetUShortWithMode(recvByte, out value, out isOn, out usSchedule));
            usIllumination = value;
            isSensorOn = isOn;
        }

        /// <summary>
        /// 回路1、2の点灯時の調光率の読み取る
        /// </summary>
        public void MonitorTargetDimmer(out byte byDimmer1Half, out byte byDimmer2Half, out bool isSensorOn, SCENE_ID sceneId, byte controllerNo)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            // Arrays of three let the loop index directly by circuit number 1 and 2. Index 0 is
            // not written.
            byte[] values = new byte[3];
            bool[] isOn = new bool[3];
            byte usScheduleNo = 0;
            // Each reply carries the level of one circuit, so each circuit has its own request.
            // Only circuit 1's sensor flag is returned.
            for (byte uCircuitNo = 1; uCircuitNo <= 2; uCircuitNo++)
            {
                // Each turn copies the loop variable. The lambdas capture that copy, use it to
                // frame the request, and use it as the index into values and isOn.
                byte circuitNo = uCircuitNo;
                // The circuit's text is added to the item name, so a failing second request names
                // circuit 2. The schedule byte of each reply goes into usScheduleNo and is
                // overwritten by the next one.
                this.MonitorLan(Properties.Resources.TARGET_DIMMER_TEXT + StatusTextResolver.GetCircuitNoText(circuitNo), controllerNo, circuitNo,
                    () => ((byte)sceneId == 0) ? CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_05_R) : CommandBuilder.CreateDimmerLevel((byte)sceneId),
                    recvByte => ((byte)sceneId == 0) ? CommandBuilder.TryGetStatusLevel(recvByte, out values[circuitNo], out isOn[circuitNo]) : CommandBuilder.TryGetStateAndValue(recvByte, out values[circuitNo], out isOn[circuitNo], out usScheduleNo));
            }
            // When circuit 2's request fails, the exception leaves before these copies are made. A
            // half-read pair is never returned.
            byDimmer1Half = values[1];
            byDimmer2Half = values[2];
            isSensorOn = isOn[1];
        }

        /// <summary>
        /// 最大調光率の読み取る
        /// </summary>
        public void MonitorMaxDimmer(out byte byMaxDimmerHalf, SCENE_ID sceneId, byte controllerNo)
        {
            // The byte is returned as the controller sent it. SetMaxDimmer accepts 0 to 200 for
            // the same setting.
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            byte value = 0;
            byte usSchedule = 0;
            // Scene 0 sends the PARA_07_R query and reads one byte. Any other scene builds its
            // command from the scene number and reads the byte together with a schedule byte that
            // is dropped.
            this.MonitorLan(Properties.Resources.DIMMER_MAX_TEXT, controllerNo, 1,
                () => ((byte)sceneId == 0) ? CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_07_R) : CommandBuilder.CreateDimmerStep((byte)sceneId),
                recvByte => ((byte)sceneId == 0) ? CommandBuilder.TryGetLevelA(recvByte, out value) : CommandBuilder.TryGetPairA(recvByte, out value, out usSchedule));
            byMaxDimmerHalf = value;
        }

        /// <summary>
        /// 最小調光率の読み取る
        /// </summary>
        public void MonitorMinDimmer(out byte byMinDimmerHalf, SCENE_ID sceneId, byte controllerNo)
        {
            // This mirrors MonitorMaxDimmer with the PARA_08_R query and the B parsers. Maximum
            // and minimum are separate requests, each with its own failure text.
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            byte value = 0;
            byte usSchedule = 0;
            this.MonitorLan(Properties.Resources.DIMMER_MIN_TEXT, controllerNo, 1,
                () => ((byte)sceneId == 0) ? CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_08_R) : CommandBuilder.CreateDimmerPreset((byte)sceneId),
                recvByte => ((byte)sceneId == 0) ? CommandBuilder.TryGetLevelB(recvByte, out value) : CommandBuilder.TryGetPairB(recvByte, out value, out usSchedule));
            byMinDimmerHalf = value;
        }

        /// <summary>
        /// 消灯時調光率の読み取る
        /// </summary>
        public void MonitorNoneDimmer(out byte byNoneDimmerHalf, out HUMAN_SENSOR_MODE humanSensorMode, SCENE_ID sceneId, byte controllerNo)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            byte value = 0;
            bool isHumanSensorOn = false;
            // uNoneDimmerModeVal holds the raw wire mode. When the sensor flag reads false, the
            // mode is read but does not affect the result.
            byte uNoneDimmerModeVal = 0;
            byte usSchedule = 0;
            this.MonitorLan(Properties.Resources.DIMMER_NONE_TEXT, controllerNo, 1,
                () => ((byte)sceneId == 0) ? CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_0A_R) : CommandBuilder.CreateRelayState((byte)sceneId),
                recvByte => ((byte)sceneId == 0) ? CommandBuilder.TryGetLevelWithFlag(recvByte, out value, out isHumanSensorOn, out uNoneDimmerModeVal) : CommandBuilder.TryGetFlagAndLevel(recvByte, out value, out isHumanSensorOn, out uNoneDimmerModeVal, out usSchedule));
            // For example, sensor on with wire mode 2 gives enum value 3. SetNoneDimmer turns that
            // back into wire mode 2 by subtracting NORMAL.
            byNoneDimmerHalf = value;
            // With the sensor off the mode reads as OFF; otherwise the wire mode 0..2 plus 1 is
            // the enum value, as in LightingControlIR.MonitorNoneDimmer.
            humanSensorMode = isHumanSensorOn ? (HUMAN_SENSOR_MODE)(byte)(uNoneDimmerModeVal + 1) : HUMAN_SENSOR_MODE.OFF;
        }

        /// <summary>
        /// 人感センサ点灯保持時間の読み取る
        /// </summary>
        public void MonitorHumanSensorHoldingTime(out byte byHumanSensorHoldingTimeDeca, SCENE_ID sceneId, byte controllerNo)
        {
            // The holding time is returned as the raw byte, without any scaling.
            // SetHumanSensorHoldingTime sends a byte of the same form.
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            byte value = 0;
            byte usSchedule = 0;
            this.MonitorLan(Properties.Resources.HUMAN_SENSOR_HOLDING_TIME_TEXT, controllerNo, 1,
                () => ((byte)sceneId == 0) ? CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_0B_R) : CommandBuilder.CreateRelayPulse((byte)sceneId),
                recvByte => ((byte)sceneId == 0) ? CommandBuilder.TryGetByteC(recvByte, out value) : CommandBuilder.TryGetPairC(recvByte, out value, out usSchedule));
            byHumanSensorHoldingTimeDeca = value;
        }

        /// <summary>
        /// 不在時調光切り替え時間の読み取る
        /// </summary>
        public void MonitorNoneFade(out byte byNoneFade, SCENE_ID sceneId, byte controllerNo)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            byte value = 0;
            byte usSchedule = 0;
            // This follows the same two-branch pattern with PARA_0C_R and the D parsers. The
            // switch time is returned without any scaling.
            this.MonitorLan(Properties.Resources.NONE_FADE_TIME_TEXT, controllerNo, 1,
                () => ((byte)sceneId == 0) ? CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_0C_R) : CommandBuilder.CreateRelayToggle((byte)sceneId),
                recvByte => ((byte)sceneId == 0) ? CommandBuilder.TryGetByteD(recvByte, out value) : CommandBuilder.TryGetPairD(recvByte, out value, out usSchedule));
            byNoneFade = value;
        }

        /// <summary>
        /// オフディレイの読み取る
        /// </summary>
        public void MonitorOffDelay(out byte byOffDelayDeca, SCENE_ID sceneId, byte controllerNo)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            byte value = 0;
            byte usSchedule = 0;
            // This follows the same two-branch pattern with PARA_0D_R and the E parsers. The off
            // delay is returned as the raw byte.
            this.MonitorLan(Properties.Resources.OFF_DELAY_TIME_TEXT, controllerNo, 1,
                () => ((byte)sceneId == 0) ? CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_0D_R) : CommandBuilder.CreateRelayTimer((byte)sceneId),
                recvByte => ((byte)sceneId == 0) ? CommandBuilder.TryGetByteE(recvByte, out value) : CommandBuilder.TryGetPairE(recvByte, out value, out usSchedule));
            byOffDelayDeca = value;
        }

        /// <summary>
        /// 色温度の読み取る
        /// </summary>
        public void MonitorColorTemp(out UInt16 usColorTemp, SCENE_ID sceneId, byte controllerNo)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            UInt16 value = 0;
            byte usSchedule = 0;
            // The value is two bytes wide, so both branches use UShort parsers. The reply for a
            // scene other than 0 carries an extra index byte that is dropped.
            this.MonitorLan(Properties.Resources.COLOR_TEMP_TEXT, controllerNo, 1,
                () => ((byte)sceneId == 0) ? CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_19_R) : CommandBuilder.CreateOutputSetting((byte)sceneId),
                recvByte => ((byte)sceneId == 0) ? CommandBuilder.TryGetUShortA(recvByte, out value) : CommandBuilder.TryGetUShortWithIndex(recvByte, out value, out usSchedule));
            usColorTemp = value;
        }

        /// <summary>
        /// フェードイン時間の読み取る
        /// </summary>
        public void MonitorFadeIn(out byte byFadeIn, SCENE_ID sceneId, byte controllerNo)
        {
            // Fade in and fade out differ only in the flag handed to MonitorFadeInOutLan. Both use
            // one command and one parser.
            this.MonitorFadeInOutLan(true, out byFadeIn, sceneId, controllerNo);
        }

        /// <summary>
        /// フェードアウト時間の読み取る
        /// </summary>
        public void MonitorFadeOut(out byte byFadeOut, SCENE_ID sceneId, byte controllerNo)
        {
            this.MonitorFadeInOutLan(false, out byFadeOut, sceneId, controllerNo);
        }

        /// <summary>
        /// フェードイン時間・フェードアウト時間を読み取る(一つのコマンドを共用する)
        /// </summary>
        private void MonitorFadeInOutLan(bool isFadeIn, out byte byFadeInOut, SCENE_ID sceneId, byte controllerNo)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            byte value = 0;
            bool isFadeInRes = false;
            byte usScheduleNo = 0;
            // Unlike the other scene readers there is no scene-0 branch. The scene number, 0
            // included, goes into CreateOutputControl together with the in/out flag.
            this.MonitorLan(isFadeIn ? Properties.Resources.FADE_IN_TIME_TEXT : Properties.Resources.FADE_OUT_TIME_TEXT, controllerNo, 1,
                () => CommandBuilder.CreateOutputControl(isFadeIn, (byte)sceneId),
                recvByte => CommandBuilder.TryGetFlaggedBytes(recvByte, out isFadeInRes, out value, out usScheduleNo));
            // The reply's own in/out flag lands in isFadeInRes, and its schedule byte in
            // usScheduleNo. Neither is returned; only the time byte is.
            byFadeInOut = value;
        }

        /// <summary>
        /// スケジュールモードを読み取る
        /// </summary>
        public void MonitorScheduleMode(out bool isScheduleModeTimer, byte controllerNo)
        {
            bool value = false;
            // This controller-wide reading is framed to circuit 1, not circuit 0.
            this.MonitorLan(Properties.Resources.SCHEDULE_MODE_TEXT, controllerNo, 1,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_2C_R),
                recvByte => CommandBuilder.TryGetBoolFlag(recvByte, out value));
            isScheduleModeTimer = value;
        }

        /// <summary>
        /// スケジュールパターンを読み取る
        /// </summary>
        public void MonitorSchedulePattern(out DateTime? dt, out SCENE_ID sceneId, byte scheduleNo, byte tableNo, byte controllerNo)
        {
            // Schedules 1 to 4 and tables 1 to 10 are allowed. For example, scheduleNo 5 or
            // tableNo 0 throws ArgumentException before anything is sent.
            LightingControl.ThrowIfInvalidArgument((scheduleNo != 0) && (scheduleNo <= 4), "scheduleNo");
            LightingControl.ThrowIfInvalidArgument((tableNo != 0) && (tableNo <= 10), "tableNo");
            DateTime? resultDt = null;
            SCENE_ID resultSceneId = SCENE_ID.NORMAL;
            // The reply repeats the schedule and table numbers. They are read into
            // reportScheduleNo and reportTableNo and are not returned.
            this.MonitorLan(Properties.Resources.SCHEDULE_PATTERN_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateScheduleEntry(scheduleNo, tableNo),
                recvByte =>
                {
                    byte reportScheduleNo;
                    byte reportTableNo;
                    byte hourVal;
                    byte minuteVal;
                    byte reportSceneIdVal;
                    if (!CommandBuilder.TryGetClockTime(recvByte, out reportScheduleNo, out reportTableNo, out hourVal, out minuteVal, out reportSceneIdVal))
                    {
                        // A false return from TryGetClockTime makes MonitorLan throw the read
                        // failure.
                        return false;
                    }
                    // An hour of 31 or a minute of 63 marks an empty entry: dt stays null and
                    // sceneId NORMAL. Other out-of-range times make DateTime throw, a read failure.
                    if ((hourVal != 31) && (minuteVal != 63))
                    {
                        // Only hour and minute carry meaning, and the date part is fixed to 1
                        // January of DATE_SCHEDULE_YEAR. For example, hour 7 and minute 30 give
                        // 07:30, with the scene from the same reply.
                        resultDt = new DateTime(DATE_SCHEDULE_YEAR, 1, 1, hourVal, minuteVal, 0);
                        resultSceneId = (SCENE_ID)reportSceneIdVal;
                    }
                    return true;
                });
            dt = resultDt;
            sceneId = resultSceneId;
        }

        /// <summary>
        /// 曜日(スケジュール)毎のスケジュールを読み取る
        /// </summary>
        public void MonitorWeekSchedule(out SCHEDULE_ID scheduleId, DAY_OF_WEEK_ID dayOfTheWeekId, byte controllerNo)
        {
            // Days 0 to 6 are allowed, the same range SetWeekSchedule allows. Days echoed in the
            // reply land in reportDayOfTheWeekId and are not returned.
            LightingControl.ThrowIfInvalidArgument((byte)dayOfTheWeekId <= 6, "dayOfWeekId");
            byte reportDayOfTheWeekId = 0;
            byte reportScheduleNo = 0;
            this.MonitorLan(Properties.Resources.WEEK_SCHEDULE_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateScheduleClear((byte)dayOfTheWeekId),
                recvByte => CommandBuilder.TryGetWeekday(recvByte, out reportDayOfTheWeekId, out reportScheduleNo));
            // The schedule byte is cast to SCHEDULE_ID without a range check. SetWeekSchedule
            // sends values 0 to 4 for this setting.
            scheduleId = (SCHEDULE_ID)reportScheduleNo;
        }

        /// <summary>
        /// カレンダースケジュールを読み取る
        /// </summary>
        public void MonitorSpecificDay(out DateTime? dt, out byte scheduleNo, byte tableNo, byte controllerNo)
        {
            // Tables 1 to 30 are read. Table 0 is used only by ClearSpecificDays.
            LightingControl.ThrowIfInvalidArgument((tableNo != 0) && (tableNo <= 30), "tableNo");
            DateTime? resultDt = null;
            byte resultScheduleNo = 0;
            this.MonitorLan(Properties.Resources.YEAR_SCHEDULE_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateResetCommand(tableNo),
                recvByte =>
                {
                    byte reportTableNo = 0;
                    byte monthVal = 0;
                    byte dayVal = 0;
                    byte reportScheduleNo = 0;
                    // A parse failure returns false and becomes the read failure. Marker values in
                    // a parsed reply do not fail the read.
                    if (!CommandBuilder.TryGetSchedulePeriod(recvByte, out reportTableNo, out monthVal, out dayVal, out reportScheduleNo))
                    {
                        return false;
                    }
                    // These marker values mean an unset slot: null and schedule 0, no failure.
                    if ((monthVal == 15) || (dayVal == 0xFF) || (reportScheduleNo == 0) || (reportScheduleNo == 0xFF))
                    {
                        return true;
                    }
                    // A real slot becomes a month and day in DATE_SCHEDULE_YEAR. For example,
                    // month 5, day 3 and schedule 2 give 3 May with scheduleNo 2. An impossible
                    // date such as 31 April makes DateTime throw, and WrapLan reports that as the
                    // read failure.
                    resultDt = new DateTime(DATE_SCHEDULE_YEAR, monthVal, dayVal);
                    resultScheduleNo = reportScheduleNo;
                    return true;
                });
            dt = resultDt;
            scheduleNo = resultScheduleNo;
        }

        /// <summary>
        /// 調光出力モードを読み込む
        /// </summary>
        public void MonitorDimmerOutputMode(out DIMMER_OUTPUT_MODE dimmerOutputMode, out byte byDimmerOutputOption1, out byte byDimmerOutputOption2, byte controllerNo)
        {
            byte uMode = 0;
            byte option1 = 0;
            byte option2 = 0;
            this.MonitorLan(Properties.Resources.DIMMER_OUTPUT_MODE_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_29_R),
                recvByte => CommandBuilder.TryGetTripleBytes(recvByte, out uMode, out option1, out option2));
            // The mode byte is cast without a range check, and both options are returned raw.
            // SetDimmerOutputMode sends the same three bytes back in the same order.
            dimmerOutputMode = (DIMMER_OUTPUT_MODE)uMode;
            byDimmerOutputOption1 = option1;
            byDimmerOutputOption2 = option2;
        }

        /// <summary>
        /// 初期露光量を読み込む
        /// </summary>
        public void MonitorInitialIllumination(out UInt16 usIniIllumi, byte controllerNo)
        {
            UInt16 value = 65535;
            // This is a controller-wide reading on circuit 0, parsed as one UInt16.
            // SetInitialIllumination accepts at most 5000 for this setting.
            this.MonitorLan(Properties.Resources.INITIAL_ILLUMI_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_09_R),
                recvByte => CommandBuilder.TryGetUShortB(recvByte, out value));
            usIniIllumi = value;
        }

        /// <summary>
        /// 初期露光量補正時間を読み込む
        /// </summary>
        public void MonitorInitialIlluminationCorrectionTime(out UInt16 usIniIllumiCorrectionTimeDeca, byte controllerNo)
        {
            UInt16 value = 65535;
            // The correction time is returned as the raw UInt16.
            // SetInitialIlluminationCorrectionTime passes any UInt16 through.
            this.MonitorLan(Properties.Resources.INITIAL_ILLUMI_CORRECT_TIME_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_30_R),
                recvByte => CommandBuilder.TryGetUShortC(recvByte, out value));
            usIniIllumiCorrectionTimeDeca = value;
        }

        /// <summary>
        /// 初期露光量補正の調光率を読み込む
        /// </summary>
        public void MonitorInitialIlluminationCorrectionDimmer(out byte byIniIllumiCorrectionDimmerHalf, byte controllerNo)
        {
            byte value = 255;
            // The byte is returned raw. The matching setter accepts 0 to 200 for it.
            this.MonitorLan(Properties.Resources.INITIAL_ILLUMI_CORRECT_DIMMER_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_48_R),
                recvByte => CommandBuilder.TryGetByteF(recvByte, out value));
            byIniIllumiCorrectionDimmerHalf = value;
        }

        /// <summary>
        /// 運転時間を読み取る
        /// </summary>
        public void MonitorOperatingTime(out UInt16 usOperatingTimeDeca, byte controllerNo, byte circuitNo)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidCircuitNo(circuitNo), "circuitNo");
            UInt16 value = 65535;
            // The circuit's text joins the item name, so the failure message tells which circuit
            // could not be read.
            this.MonitorLan(Properties.Resources.OPERATING_TIME_TEXT + StatusTextResolver.GetCircuitNoText(circuitNo), controllerNo, circuitNo,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_49_R),
                recvByte => CommandBuilder.TryGetUShortD(recvByte, out value));
            usOperatingTimeDeca = value;
        }

        /// <summary>
        /// 白色LED定格色温度を読み取る
        /// </summary>
        public void MonitorWhiteColorTemp(out UInt16 usWhiteColorTemp, byte controllerNo)
        {
            UInt16 value = 65535;
            // This reading and the three rated-value readings below each send one query code on
            // circuit 0. Each uses its own UInt16 parser.
            this.MonitorLan(Properties.Resources.WHITE_COLOR_TEMP_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_45_R),
                recvByte => CommandBuilder.TryGetUShortE(recvByte, out value));
            usWhiteColorTemp = value;
        }

        /// <summary>
        /// 白色LED定格光束を読み取る
        /// </summary>
        public void MonitorWhiteLuminousFlux(out UInt16 usWhiteLuminousFlux, byte controllerNo)
        {
            UInt16 value = 65535;
            // The value is returned raw. SetWhiteColorLuminousFlux passes any UInt16 through.
            this.MonitorLan(Properties.Resources.WHITE_LUMINOUS_FLUX_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_4A_R),
                recvByte => CommandBuilder.TryGetUShortF(recvByte, out value));
            usWhiteLuminousFlux = value;
        }

        /// <summary>
        /// 白色電球定格色温度を読み取る
        /// </summary>
        public void MonitorIncanColorTemp(out UInt16 usIncanColorTemp, byte controllerNo)
        {
            UInt16 value = 0;
            // This follows the same rated-value pattern with PARA_46_R and parser G.
            this.MonitorLan(Properties.Resources.INCAN_COLOR_TEMP_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_46_R),
                recvByte => CommandBuilder.TryGetUShortG(recvByte, out value));
            usIncanColorTemp = value;
        }

        /// <summary>
        /// 白色電球定格光束を読み取る
        /// </summary>
        public void MonitorIncanLuminousFlux(out UInt16 usIncanLuminousFlux, byte controllerNo)
        {
            UInt16 value = 65535;
            this.MonitorLan(Properties.Resources.INCAN_LUMINOUS_FLUX_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_4B_R),
                recvByte => CommandBuilder.TryGetUShortH(recvByte, out value));
            usIncanLuminousFlux = value;
        }

        /// <summary>
        /// 測定露光量を読む
        /// </summary>
        public void MonitorMeasuredIllumination(out UInt16 usMeasuredIllumi, byte controllerNo)
        {
            UInt16 value = 65535;
            // This is the measured value, not a setting. No setter in this class writes it.
            this.MonitorLan(Properties.Resources.MEASURED_ILLUMI_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_00_R),
                recvByte => CommandBuilder.TryGetUShortI(recvByte, out value));
            usMeasuredIllumi = value;
        }

        /// <summary>
        /// チャタリング時間を読み込む
        /// </summary>
        public void MonitorChattering(out byte byChattering, byte controllerNo)
        {
            byte value = 0;
            // The chattering time byte is returned raw. SetChattering passes any byte through.
            this.MonitorLan(Properties.Resources.CHATTERING_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_37_R),
                recvByte => CommandBuilder.TryGetByteG(recvByte, out value));
            byChattering = value;
        }

        /// <summary>
        /// 人感オフセットを読み込む
        /// </summary>
        public void MonitorHumanSensorOffset(out byte byHumanSensorOffsetCenter, out byte byHumanSensorOffsetWidth, byte controllerNo)
        {
            byte center = 0;
            byte width = 0;
            this.MonitorLan(Properties.Resources.HUMAN_SENSOR_OFFSET_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_43_R),
                recvByte => CommandBuilder.TryGetTwoBytes(recvByte, out center, out width));
            // Center and width come from one reply, in that order. SetHumanSensorOffset sends them
            // in the same order.
            byHumanSensorOffsetCenter = center;
            byHumanSensorOffsetWidth = width;
        }

        /// <summary>
        /// ポップコーンを読み込む
        /// </summary>
        public void MonitorPopcorn(out byte byPopcornPulseWidthDeca, out byte byPopcornPulseTimes, byte controllerNo)
        {
            byte pulseWidth = 0;
            byte pulseTimes = 0;
            this.MonitorLan(Properties.Resources.POPCORN_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_44_R),
                recvByte => CommandBuilder.TryGetNibbleAndByte(recvByte, out pulseWidth, out pulseTimes));
            // The pulse width and pulse count come from one reply. SetPopcorn accepts only 1 to 5
            // pulses, so a count read outside that range cannot be written back unchanged.
            byPopcornPulseWidthDeca = pulseWidth;
            byPopcornPulseTimes = pulseTimes;
        }

        /// <summary>
        /// 人感センサ点灯器測光露光量を読み込む
        /// </summary>
        public void MonitorHumanSensorIllumination(out UInt16 usHumanSenseIllumi, byte controllerNo)
        {
            UInt16 value = 0;
            this.MonitorLan(Properties.Resources.HUMAN_SENSOR_ILLUMI_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_36_R),
                recvByte => CommandBuilder.TryGetUShortJ(recvByte, out value));
            usHumanSenseIllumi = value;
        }

        /// <summary>
        /// 接点モードを読み込む
        /// </summary>
        public void MonitorContactMode(out bool isCombination, out CONTACT_MODE contactMode, out bool isNegative, out byte byVentilatorDelayDeca, byte controllerNo, byte contactNo)
        {
            // Only contacts 1 and 2 are accepted. The contact number echoed in the reply goes into
            // reportContactNo and is not returned.
            LightingControl.ThrowIfInvalidArgument((contactNo == 1) || (contactNo == 2), "contactNo");
            bool resCombination = false;
            byte uContactMode = 0;
            byte reportContactNo = 0;
            bool resNegative = false;
            byte ventilatorDelay = 0;
            this.MonitorLan(Properties.Resources.CONTACT_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateSyncCommand(contactNo),
                recvByte => CommandBuilder.TryGetComplexStatus(recvByte, out resCombination, out uContactMode, out reportContactNo, out resNegative, out ventilatorDelay));
            isCombination = resCombination;
            // The mode byte becomes CONTACT_MODE without a range check, and the other fields come
            // straight from TryGetComplexStatus. SetContactMode takes the same five settings.
            contactMode = (CONTACT_MODE)uContactMode;
            isNegative = resNegative;
            byVentilatorDelayDeca = ventilatorDelay;
        }

        /// <summary>
        /// 定格電力を読み取る
        /// </summary>
        public void MonitorRatedPower(out UInt16 usRatedPower, byte controllerNo, byte circuitNo)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidCircuitNo(circuitNo), "circuitNo");
            UInt16 value = 65535;
            // The circuit is checked and framed as in MonitorOperatingTime. The circuit's text
            // names it in the failure message.
            this.MonitorLan(Properties.Resources.RATED_POWER_TEXT + StatusTextResolver.GetCircuitNoText(circuitNo), controllerNo, circuitNo,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_3B_R),
                recvByte => CommandBuilder.TryGetUShortK(recvByte, out value));
            usRatedPower = value;
        }

        /// <summary>
        /// 停電復旧モードを読み取る
        /// </summary>
        public void MonitorPowerRestoreMode(out bool isPowerRestorationModeAuto, byte controllerNo)
        {
            bool value = false;
            this.MonitorLan(Properties.Resources.POWER_RESTORE_MODE_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_39_R),
                recvByte => CommandBuilder.TryGetFlagBool(recvByte, out value));
            // The flag is returned as parsed. SetPowerRestorationMode sends one bool back on
            // circuit 1.
            isPowerRestorationModeAuto = value;
        }

        /// <summary>
        /// PWM周波数を読み取る
        /// </summary>
        public void MonitorPWMFrequency(out bool isPWMFreq100Hz, byte controllerNo)
        {
            bool value = false;
            this.MonitorLan(Properties.Resources.PWM_FREQ_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_38_R),
                recvByte => CommandBuilder.TryGetNonZeroFlag(recvByte, out value));
            // The flag is parsed by TryGetNonZeroFlag. SetPWMFrequency writes the same bool.
            isPWMFreq100Hz = value;
        }

        /// <summary>
        /// 調光Dutyを読み取る
        /// </summary>
        public void MonitorDuty(out byte byDutyHalf, byte controllerNo)
        {
            byte value = 255;
            this.MonitorLan(Properties.Resources.DUTY_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_47_R),
                recvByte => CommandBuilder.TryGetByteH(recvByte, out value));
            // The duty byte is returned raw. SetDuty passes any byte through, so keeping its range
            // is up to the code that calls it.
            byDutyHalf = value;
        }

        /// <summary>
        /// 昼光補正を読み取る
        /// </summary>
        public void MonitorDaylightCorrection(out byte byDaylightCorrection, byte controllerNo)
        {
            byte value = 255;
            this.MonitorLan(Properties.Resources.DAYLIGHT_CORRECT_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_34_R),
                recvByte => CommandBuilder.TryGetByteI(recvByte, out value));
            byDaylightCorrection = value;
        }

        /// <summary>
        /// 日時を読み取る(日付と時刻は別々の要求で読む)
        /// </summary>
        public void MonitorDateTime(out System.DateTime dtDateTime, byte controllerNo)
        {
            // A lambda's assignment does not count for definite assignment, so result needs a
            // starting value. The value returned is the one built from the replies.
            DateTime result = System.DateTime.Now;
            string message = Properties.Resources.DATE_TIME_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE;
            LightingControl.WrapLan(message, () =>
            {
                byte yearVal = 255;
                byte monthVal = 255;
                byte dayVal = 255;
                // The date is asked first with PARA_2B_R. The time request is sent only after the
                // date has parsed, and a failure in either gives the same date-time message.
                if (!CommandBuilder.TryGetTripleA(this.RecvLan(controllerNo, 0, CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_2B_R)), out yearVal, out monthVal, out dayVal))
                {
                    throw new MILCOSCommException(message);
                }
                byte dayOfTheWeekVal = 255;
                byte hourVal = 255;
                byte minVal = 255;
                byte secVal = 255;
                bool isTimeCorrect = false;
                // The day of week and the correction flag in this reply are read but not put into
                // the result. DateTime works out its own day of week.
                if (!CommandBuilder.TryGetMixedFields(this.RecvLan(controllerNo, 0, CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_26_R)), out dayOfTheWeekVal, out hourVal, out minVal, out secVal, out isTimeCorrect))
                {
                    throw new MILCOSCommException(message);
                }
                // The year is an offset from DATE_SCHEDULE_YEAR.
                result = new DateTime(DATE_SCHEDULE_YEAR + yearVal, monthVal, dayVal, hourVal, minVal, secVal);
            });
            // For example, year byte 5, month 6, day 1 and 12:00:00 give 1 June of
            // DATE_SCHEDULE_YEAR plus 5. A month of 13 or an hour of 24 makes DateTime throw,
            // which WrapLan reports as the read failure.
            dtDateTime = result;
        }

        /// <summary>
        /// 時刻補正を読み取る
        /// </summary>
        public void MonitorTimeCorrection(out sbyte sbyTimeCorrection, byte controllerNo)
        {
            sbyte value = 127;
            // The correction arrives signed. ExecTimeCorrection accepts -63 to 63 for the value it
            // sends.
            this.MonitorLan(Properties.Resources.TIME_CORRECT_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_4C_R),
                recvByte => CommandBuilder.TryGetSignedValue(recvByte, out value));
            sbyTimeCorrection = value;
        }

        /// <summary>
        /// アラート表示設定を読み取る
        /// </summary>
        public void MonitorAlertDisplay(out bool isAlertDispOn, byte controllerNo)
        {
            bool value = false;
            // Alert display and buzzer are two separate settings, each read with its own query
            // code and nibble parser.
            this.MonitorLan(Properties.Resources.ALERT_DISP_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_41_R),
                recvByte => CommandBuilder.TryGetBoolNibble(recvByte, out value));
            isAlertDispOn = value;
        }

        /// <summary>
        /// ブザー設定を読み取る
        /// </summary>
        public void MonitorBuzzer(out bool isBuzzerOn, byte controllerNo)
        {
            bool value = false;
            this.MonitorLan(Properties.Resources.BUZZER_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_32_R),
                recvByte => CommandBuilder.TryGetBoolNibbleB(recvByte, out value));
            isBuzzerOn = value;
        }

        /// <summary>
        /// エラー情報を読み込む
        /// </summary>
        public void MonitorErrorInfo(out ERROR_STATUS errorStatus, byte controllerNo)
        {
            byte uErrorStatus = 0;
            this.MonitorLan(Properties.Resources.ERROR_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_02_R),
                recvByte => CommandBuilder.TryGetByteJ(recvByte, out uErrorStatus));
            // The byte is cast to ERROR_STATUS without a range check. A status the enum does not
            // name comes back as its number.
            errorStatus = (ERROR_STATUS)uErrorStatus;
        }

        /// <summary>
        /// 露光量補正でのゲイン倍数を読み込む
        /// </summary>
        public void MonitorSensorGainAndVal(out byte bySensorGain, out byte bySensorVal, byte controllerNo)
        {
            byte gain = 255;
            byte sensorVal = 255;
            this.MonitorLan(Properties.Resources.SENSOR_GAIN_VAL_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_3A_R),
                recvByte => CommandBuilder.TryGetNibbleAndByteB(recvByte, out gain, out sensorVal));
            // Gain comes from a nibble parser and the sensor value from a byte.
            // OrderSensorGainAndVal accepts gain 1 to 4 only.
            bySensorGain = gain;
            bySensorVal = sensorVal;
        }

        /// <summary>
        /// コントローラのバージョン情報を読み込む
        /// </summary>
        public void MonitorVersionInfo(out byte byVerMajor, out byte byVerMinor, out byte byVerRev, byte controllerNo)
        {
            byte major = 0;
            byte minor = 0;
            byte rev = 0;
            this.MonitorLan(Properties.Resources.CONTROLLER_VERSION_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_1B_R),
                recvByte => CommandBuilder.TryGetTripleB(recvByte, out major, out minor, out rev));
            byVerMajor = major;
            byVerMinor = minor;
            byVerRev = rev;
        }

        /// <summary>
        /// 人感センサステータスを読み込む
        /// </summary>
        public void MonitorHumanSensorStatus(out HUMAN_SENSOR_STATUS humanSensorStatus, byte controllerNo)
        {
            bool resHumanSensorStatus = false;
            this.MonitorLan(Properties.Resources.HUMAN_SENSOR_STATUS_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_01_R),
                recvByte => CommandBuilder.TryGetBoolC(recvByte, out resHumanSensorStatus));
            // A true flag gives PRESENCE and false gives ABSENCE. This method returns no other
            // status.
            humanSensorStatus = resHumanSensorStatus ? HUMAN_SENSOR_STATUS.PRESENCE : HUMAN_SENSOR_STATUS.ABSENCE;
        }

        /// <summary>
        /// 感度切替モードを読み込む
        /// </summary>
        public void MonitorSensitivitySettingMode(out bool isSensitivitySettingModeSimple, byte controllerNo)
        {
            bool value = false;
            // The flag is parsed by TryGetBoolD. SetSensitivitySettingMode writes the same bool.
            this.MonitorLan(Properties.Resources.SENSITIVITY_SETTING_MODE_TEXT, controllerNo, 0,
                () => CommandBuilder.CreateCommandIfValid(CommandBuilder.MonitorCommand.PARA_2E_R),
                recvByte => CommandBuilder.TryGetBoolD(recvByte, out value));
            isSensitivitySettingModeSimple = value;
        }

        /// <summary>
        /// コントローラシステムIDを読み込む
        /// </summary>
        public void MonitorControllerSystemID(out byte bySysID1, out byte bySysID2, out byte bySysID3, out byte bySysID4, byte controllerNo)
        {
            // The ID is read two bytes per request: [0] and [1] from the first reply, [2] and [3]
            // from the second.
            byte[] sysID = { 255, 255, 255, 255 };
            string message = Properties.Resources.CONTROLLER_SYSTEM_ID_TEXT + Properties.Resources.MONITOR_FAILURE_MESSAGE;
            LightingControl.WrapLan(message, () =>
            {
                bool isSystemIDNormal = false;
                // As in LightingControlIR, the first half is always asked with true in the beep
                // place, and its flag must read false; the second half's flag must read true.
                byte[] controlCode = FrameCodec.BuildRequest(0, 0, CommandBuilder.CreateEnableCommand(false), false, true);
                // The first half does not use RecvLan, because it needs true in the last
                // BuildRequest argument, where RecvLan passes LAN_IS_BEEP_OFF. So it builds the
                // frame and extracts the payload itself.
                if (!CommandBuilder.TryGetBoolAndBytes(FrameCodec.ExtractPayload(this.SendAndRecvLan(controllerNo, controlCode)), out sysID[0], out sysID[1], out isSystemIDNormal) ||
                    isSystemIDNormal)
                {
                    throw new MILCOSCommException(message);
                }
                // The second half uses the normal read path. When the first half fails, this
                // request is never sent.
                if (!CommandBuilder.TryGetBoolAndBytes(this.RecvLan(controllerNo, 0, CommandBuilder.CreateEnableCommand(true)), out sysID[2], out sysID[3], out isSystemIDNormal) ||
                    !isSystemIDNormal)
                {
                    throw new MILCOSCommException(message);
                }
            });
            // The bytes are copied out only after both halves have parsed and both flags read as
            // required.
            bySysID1 = sysID[0];
            bySysID2 = sysID[1];
            bySysID3 = sysID[2];
            bySysID4 = sysID[3];
        }

        #endregion

        #region 情報設定メソッド(LAN)

        /// <summary>
        /// グループや単独へ自動点灯・消灯を指示する
        /// </summary>
        public void OrderOnOff(bool isOn, bool isWithFade, byte controllerNo, byte groupNo, bool isGroup)
        {
            // Group 0 is refused only when isGroup is set. With isGroup false, any groupNo passes
            // this check.
            LightingControl.ThrowIfInvalidArgument(!(isGroup && (groupNo == 0)), "groupNo");
            // The order is framed to circuit 0. The failure text starts with the auto-on or
            // lights-out text, depending on isOn.
            this.SetLan((isOn ? Properties.Resources.AUTO_ON_TEXT : Properties.Resources.LIGHTS_OUT_TEXT) + Properties.Resources.ORDER_FAILURE_MESSAGE,
                controllerNo, 0, groupNo, isGroup, () => CommandBuilder.CreateReadRelayStatus(isOn, isWithFade));
        }

        /// <summary>
        /// 指定シーンに移行する
        /// </summary>
        public void ExecScene(SCENE_ID sceneId, bool isWithFade, byte controllerNo, byte groupNo, bool isGroup)
        {
            // The scene and the group number are checked before the scene order is framed to
            // circuit 0.
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            LightingControl.ThrowIfInvalidArgument(!(isGroup && (groupNo == 0)), "groupNo");
            this.SetLan(Properties.Resources.EXEC_SCENE_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE,
                controllerNo, 0, groupNo, isGroup, () => CommandBuilder.CreateReadDimmer((byte)sceneId, isWithFade));
        }

        /// <summary>
        /// 点灯時調光率を設定する
        /// </summary>
        public void OrderCurrentDimmer(byte byDimmerHalf, byte controllerNo, byte circuitNo, byte groupNo, bool isGroup)
        {
            // The level must be 0 to 200. For example, 150 passes and 201 throws. circuitNo goes
            // into the frame as given.
            LightingControl.ThrowIfInvalidArgument(byDimmerHalf <= 200, "byDimmerHalf");
            LightingControl.ThrowIfInvalidArgument(!(isGroup && (groupNo == 0)), "groupNo");
            this.SetLan(Properties.Resources.DIMMER_RATE_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE,
                controllerNo, circuitNo, groupNo, isGroup, () => CommandBuilder.CreateReadLevel(byDimmerHalf));
        }

        /// <summary>
        /// 色温度を指定する
        /// </summary>
        public void OrderCurrentColorTemp(UInt16 usColorTemp, byte controllerNo, byte groupNo, bool isGroup)
        {
            LightingControl.ThrowIfInvalidArgument(!(isGroup && (groupNo == 0)), "groupNo");
            // Any UInt16 is passed to the builder. Only the group number is checked.
            this.SetLan(Properties.Resources.COLOR_TEMP_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE,
                controllerNo, 0, groupNo, isGroup, () => CommandBuilder.CreateReadCounter(usColorTemp));
        }

        /// <summary>
        /// スケジュールを実行状態にする
        /// </summary>
        public void ExecSchedule(byte controllerNo)
        {
            // These mode orders all go to one controller on circuit 0 and differ only in the
            // ControlMode value sent.
            this.SetLan(Properties.Resources.EXEC_SCHEDULE_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateReadMode(CommandBuilder.ControlMode.SCHEDULE));
        }

        /// <summary>
        /// カレンダースケジュールを実行状態にする
        /// </summary>
        public void ExecSpecificDaySchedule(byte controllerNo)
        {
            this.SetLan(Properties.Resources.EXEC_SPECIFIC_DAY_SCHEDULE_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateReadMode(CommandBuilder.ControlMode.SPECIFIC_DAY_SCHEDULE));
        }

        /// <summary>
        /// 人感センサ連動を実行状態にする
        /// </summary>
        public void ExecLinkedWithHumanSensor(byte controllerNo)
        {
            this.SetLan(Properties.Resources.EXEC_LINKED_WITH_HUMAN_SENSOR_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateReadMode(CommandBuilder.ControlMode.LINKED_WITH_HUMAN_SENSOR));
        }

        /// <summary>
        /// スケジュールを停止する
        /// </summary>
        public void StopSchedule(byte controllerNo)
        {
            this.SetLan(Properties.Resources.STOP_SCHEDULE_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateReadMode(CommandBuilder.ControlMode.STOP));
        }

        /// <summary>
        /// 次のスケジュールまで進める
        /// </summary>
        public void ExecConfirmScheduleStep(byte controllerNo)
        {
            // The three confirm-schedule orders share one builder and differ only in the
            // OutputMode value: STEP, FORWARD or STOP.
            this.SetLan(Properties.Resources.STEP_SCHEDULE_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateReadOutputMode(CommandBuilder.OutputMode.STEP));
        }

        /// <summary>
        /// スケジュールの実行
        /// </summary>
        public void ExecConfirmScheduleForward(byte controllerNo)
        {
            this.SetLan(Properties.Resources.FORWARD_SCHEDULE_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateReadOutputMode(CommandBuilder.OutputMode.FORWARD));
        }

        /// <summary>
        /// スケジュールを停止する
        /// </summary>
        public void ConfirmScheduleStop(byte controllerNo)
        {
            this.SetLan(Properties.Resources.STOP_CONFIRM_SCHEDULE_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateReadOutputMode(CommandBuilder.OutputMode.STOP));
        }

        /// <summary>
        /// 初期露光量を再設定する
        /// </summary>
        public void ResetInitialIlluminationCorrection(byte controllerNo)
        {
            // The reset is sent to circuit 0 with a fixed true flag.
            this.SetLan(Properties.Resources.RESET_INITIAL_ILLUMI_CORRECTION_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateReadFlagB(true));
        }

        /// <summary>
        /// 時刻補正を実行する
        /// </summary>
        public void ExecTimeCorrection(sbyte sbyTimeCorrectionValue, byte controllerNo)
        {
            // Both -64 and 64 are refused. The check also keeps -128 away from Math.Abs, which
            // throws OverflowException for it. For example, -5 goes out as the flag set with
            // magnitude 5.
            LightingControl.ThrowIfInvalidArgument((sbyTimeCorrectionValue >= -63) && (sbyTimeCorrectionValue <= 63), "sbyTimeCorrectionValue");
            // The magnitude is sent with a flag that is set for a negative value.
            this.SetLan(Properties.Resources.TIME_CORRECT_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateReadFlagC(sbyTimeCorrectionValue < 0, (byte)Math.Abs(sbyTimeCorrectionValue)));
        }

        /// <summary>
        /// ブザー設定を行う
        /// </summary>
        public void OrderBuzzerOnOff(bool isOn, byte controllerNo)
        {
            // The buzzer is switched by an order with a bool. The failure text uses the
            // order-failure message.
            this.SetLan(Properties.Resources.BUZZER_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateReadFlagD(isOn));
        }

        /// <summary>
        /// セルフテストを実行する
        /// </summary>
        public void ExecSelfTest(byte controllerNo)
        {
            this.SetLan(Properties.Resources.EXEC_SELF_TEST_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateReadFlagE(true));
        }

        /// <summary>
        /// 露光量補正でのゲイン倍数設定
        /// </summary>
        public void OrderSensorGainAndVal(byte byGain, byte bySensorVal, byte controllerNo)
        {
            // Gain must be 1 to 4. The sensor value can be any byte.
            LightingControl.ThrowIfInvalidArgument((byGain >= 1) && (byGain <= 4), "byGain");
            this.SetLan(Properties.Resources.SENSOR_GAIN_VAL_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateReadPair(byGain, bySensorVal));
        }

        /// <summary>
        /// 目標露光量と調光センサ設定
        /// </summary>
        public void SetTargetIllumination(UInt16 usIllumi, bool isIllumiSensor, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup)
        {
            // Scene 0 and the other scenes use different builders, chosen inside the lambda. The
            // circuit comes from SceneCircuitNo.
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            this.SetLan(Properties.Resources.TARGET_ILLUMI_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, LightingControl.SceneCircuitNo(isGroup), groupNo, isGroup,
                () => ((byte)sceneId == 0) ? CommandBuilder.CreateSetOrderWord(usIllumi, isIllumiSensor) : CommandBuilder.CreateSetOrderWordWithMode(usIllumi, isIllumiSensor, (byte)sceneId));
        }

        /// <summary>
        /// 回路1の目標調光率と調光センサ設定
        /// </summary>
        public void SetTargetDimmer1(byte byDimmer1Half, bool isIllumiSensor, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            // A level of 0 to 200 is checked before framing. The frame goes to circuit 1 for one
            // controller or circuit 0 for a group.
            LightingControl.ThrowIfInvalidArgument(byDimmer1Half <= 200, "byDimmer1Half");
            this.SetLan(Properties.Resources.TARGET_DIMMER_TEXT + Properties.Resources.CIRCUIT1_TEXT_W_BR + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, LightingControl.SceneCircuitNo(isGroup), groupNo, isGroup,
                () => ((byte)sceneId == 0) ? CommandBuilder.CreateSetOrderWithFlag(byDimmer1Half, isIllumiSensor) : CommandBuilder.CreateSetOrderWithIndex(byDimmer1Half, isIllumiSensor, (byte)sceneId));
        }

        /// <summary>
        /// 回路2の目標調光率と調光センサ設定(単独のコントローラのみ)
        /// </summary>
        public void SetTargetDimmer2(byte byDimmer2Half, bool isIllumiSensor, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            LightingControl.ThrowIfInvalidArgument(byDimmer2Half <= 200, "byDimmer2Half");
            // Groups are refused. The frame always goes to one controller, with circuit 2 and
            // group 0, whatever groupNo held.
            LightingControl.ThrowIfInvalidArgument(!isGroup, "isGroup");
            this.SetLan(Properties.Resources.TARGET_DIMMER_TEXT + Properties.Resources.CIRCUIT2_TEXT_W_BR + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 2, 0, false,
                () => ((byte)sceneId == 0) ? CommandBuilder.CreateSetOrderWithFlag(byDimmer2Half, isIllumiSensor) : CommandBuilder.CreateSetOrderWithIndex(byDimmer2Half, isIllumiSensor, (byte)sceneId));
        }

        /// <summary>
        /// 最大調光率を設定する
        /// </summary>
        public void SetMaxDimmer(byte byMaxDimmerHalf, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            // A level of 0 to 200 is checked before framing. Scene 0 uses the single-value
            // builder, and other scenes use the pair builder with the scene number.
            LightingControl.ThrowIfInvalidArgument(byMaxDimmerHalf <= 200, "byMaxDimmerHalf");
            this.SetLan(Properties.Resources.DIMMER_MAX_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, LightingControl.SceneCircuitNo(isGroup), groupNo, isGroup,
                () => ((byte)sceneId == 0) ? CommandBuilder.CreateSetOrderValueA(byMaxDimmerHalf) : CommandBuilder.CreateSetOrderPairA(byMaxDimmerHalf, (byte)sceneId));
        }

        /// <summary>
        /// 最小調光率を設定する
        /// </summary>
        public void SetMinDimmer(byte byMinDimmerHalf, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            // This is the minimum counterpart of SetMaxDimmer, with the same range and circuit
            // rule and the B builders.
            LightingControl.ThrowIfInvalidArgument(byMinDimmerHalf <= 200, "byMinDimmerHalf");
            this.SetLan(Properties.Resources.DIMMER_MIN_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, LightingControl.SceneCircuitNo(isGroup), groupNo, isGroup,
                () => ((byte)sceneId == 0) ? CommandBuilder.CreateSetOrderValueB(byMinDimmerHalf) : CommandBuilder.CreateSetOrderPairB(byMinDimmerHalf, (byte)sceneId));
        }

        /// <summary>
        /// 消灯時調光率を設定する
        /// </summary>
        public void SetNoneDimmer(byte byNoneDimmerHalf, HUMAN_SENSOR_MODE humanSensorMode, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(humanSensorMode, true), "humanSensorMode");
            LightingControl.ThrowIfInvalidArgument(byNoneDimmerHalf <= 200, "byNoneDimmerHalf");
            LightingControl.ThrowIfInvalidArgument(!(isGroup && (groupNo == 0)), "groupNo");
            // The mode is split into the sensor flag (off for OFF) and the wire mode 0..2 for
            // NORMAL, ENERGY_SAVE and LEFT_BEHIND, as in LightingControlIR.SetNoneDimmer.
            bool isSensorOn = (humanSensorMode != HUMAN_SENSOR_MODE.OFF);
            // For example, OFF gives the flag false and mode 0. Any other mode gives the flag true
            // and its distance from NORMAL, so NORMAL itself gives 0.
            byte usNoneDimmerModeVal = isSensorOn ? (byte)(humanSensorMode - HUMAN_SENSOR_MODE.NORMAL) : (byte)0;
            this.SetLan(Properties.Resources.DIMMER_NONE_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, LightingControl.SceneCircuitNo(isGroup), groupNo, isGroup,
                () => ((byte)sceneId == 0) ? CommandBuilder.CreateSetOrderWithMode(byNoneDimmerHalf, isSensorOn, usNoneDimmerModeVal) : CommandBuilder.CreateSetOrderWithSchedule(byNoneDimmerHalf, isSensorOn, usNoneDimmerModeVal, (byte)sceneId));
        }

        /// <summary>
        /// 人感センサ保持時間設定
        /// </summary>
        public void SetHumanSensorHoldingTime(byte byHumanSensorHoldingTimeDeca, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            LightingControl.ThrowIfInvalidArgument(!(isGroup && (groupNo == 0)), "groupNo");
            // The holding time byte is sent as given. Only the scene and the group are checked.
            this.SetLan(Properties.Resources.HUMAN_SENSOR_HOLDING_TIME_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, LightingControl.SceneCircuitNo(isGroup), groupNo, isGroup,
                () => ((byte)sceneId == 0) ? CommandBuilder.CreateSetOrderValueC(byHumanSensorHoldingTimeDeca) : CommandBuilder.CreateSetOrderPairC(byHumanSensorHoldingTimeDeca, (byte)sceneId));
        }

        /// <summary>
        /// 不在時調光切り替え時間を設定する
        /// </summary>
        public void SetNoneFade(byte byNoneFade, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            LightingControl.ThrowIfInvalidArgument(!(isGroup && (groupNo == 0)), "groupNo");
            // This follows the same scene and group checks. The switch time byte goes to the D
            // builders.
            this.SetLan(Properties.Resources.NONE_FADE_TIME_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, LightingControl.SceneCircuitNo(isGroup), groupNo, isGroup,
                () => ((byte)sceneId == 0) ? CommandBuilder.CreateSetOrderValueD(byNoneFade) : CommandBuilder.CreateSetOrderPairD(byNoneFade, (byte)sceneId));
        }

        /// <summary>
        /// オフディレイをセットする
        /// </summary>
        public void SetOffDelay(byte byOffDelayDeca, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            LightingControl.ThrowIfInvalidArgument(!(isGroup && (groupNo == 0)), "groupNo");
            // This follows the same scene and group checks. The off delay byte goes to the E
            // builders.
            this.SetLan(Properties.Resources.OFF_DELAY_TIME_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, LightingControl.SceneCircuitNo(isGroup), groupNo, isGroup,
                () => ((byte)sceneId == 0) ? CommandBuilder.CreateSetOrderValueE(byOffDelayDeca) : CommandBuilder.CreateSetOrderPairE(byOffDelayDeca, (byte)sceneId));
        }

        /// <summary>
        /// 色温度を指定する
        /// </summary>
        public void SetColorTemp(UInt16 usColorTemp, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            LightingControl.ThrowIfInvalidArgument(!(isGroup && (groupNo == 0)), "groupNo");
            // The two-byte color temperature goes to word builders. Scenes other than 0 also carry
            // the scene number.
            this.SetLan(Properties.Resources.COLOR_TEMP_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, LightingControl.SceneCircuitNo(isGroup), groupNo, isGroup,
                () => ((byte)sceneId == 0) ? CommandBuilder.CreateSetOrderWordB(usColorTemp) : CommandBuilder.CreateSetOrderWordWithNibble(usColorTemp, (byte)sceneId));
        }

        /// <summary>
        /// フェードイン時間を設定する
        /// </summary>
        public void SetFadeIn(byte byFadeIn, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup)
        {
            // Fade in and fade out differ only in the flag handed to SetFadeInOutLan.
            this.SetFadeInOutLan(true, byFadeIn, sceneId, controllerNo, groupNo, isGroup);
        }

        /// <summary>
        /// フェードアウト時間を設定する
        /// </summary>
        public void SetFadeOut(byte byFadeOut, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup)
        {
            this.SetFadeInOutLan(false, byFadeOut, sceneId, controllerNo, groupNo, isGroup);
        }

        /// <summary>
        /// フェードのタイムを設定する(シーン0も含め一つのコマンドを共用する)
        /// </summary>
        private void SetFadeInOutLan(bool isFadeIn, byte byFadeInOut, SCENE_ID sceneId, byte controllerNo, byte groupNo, bool isGroup)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            LightingControl.ThrowIfInvalidArgument(!(isGroup && (groupNo == 0)), "groupNo");
            // One builder serves every scene, 0 included. It takes the in/out flag, the time byte
            // as given and the scene number.
            this.SetLan((isFadeIn ? Properties.Resources.FADE_IN_TIME_TEXT : Properties.Resources.FADE_OUT_TIME_TEXT) + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, LightingControl.SceneCircuitNo(isGroup), groupNo, isGroup,
                () => CommandBuilder.CreateSetOrderWithTime(isFadeIn, byFadeInOut, (byte)sceneId));
        }

        /// <summary>
        /// スケジュールモードを設定する
        /// </summary>
        public void SetScheduleMode(bool isScheduleModeTimer, byte controllerNo)
        {
            // The bool goes to circuit 0 on one controller.
            this.SetLan(Properties.Resources.SCHEDULE_MODE_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateSetOrderFlag(isScheduleModeTimer));
        }

        /// <summary>
        /// スケジュールパターンを設定する
        /// </summary>
        public void SetSchedulePattern(byte scheduleNo, byte tableNo, byte hour, byte minute, SCENE_ID sceneId, byte controllerNo)
        {
            LightingControl.ThrowIfInvalidArgument((scheduleNo != 0) && (scheduleNo <= 4), "scheduleNo");
            LightingControl.ThrowIfInvalidArgument((tableNo != 0) && (tableNo <= 10), "tableNo");
            // Hour is limited to 0 to 23 and minute to 0 to 59. The 31 and 63 that
            // MonitorSchedulePattern treats as an empty entry cannot be written here.
            LightingControl.ThrowIfInvalidArgument(hour <= 23, "hour");
            LightingControl.ThrowIfInvalidArgument(minute <= 59, "minute");
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(sceneId, true), "sceneId");
            this.SetLan(Properties.Resources.SCHEDULE_PATTERN_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateSetOrderWithRange(scheduleNo, tableNo, hour, minute, (byte)sceneId));
        }

        /// <summary>
        /// スケジュールパターンを全削除する
        /// </summary>
        public void ClearSchedulePattern(byte scheduleNo, byte controllerNo)
        {
            LightingControl.ThrowIfInvalidArgument((scheduleNo != 0) && (scheduleNo <= 4), "scheduleNo");
            // One command clears every table of the chosen schedule. The failure text uses the
            // clear-failure message.
            this.SetLan(Properties.Resources.SCHEDULE_PATTERN_TEXT + Properties.Resources.CLEAR_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateSetOrderValueF(scheduleNo));
        }

        /// <summary>
        /// 曜日(スケジュール)毎のスケジュールを設定する
        /// </summary>
        public void SetWeekSchedule(SCHEDULE_ID scheduleId, DAY_OF_WEEK_ID dayOfWeekId, byte controllerNo)
        {
            // Schedule 0 to 4 and day 0 to 6 are allowed. The builder takes the day first and then
            // the schedule.
            LightingControl.ThrowIfInvalidArgument((byte)scheduleId <= 4, "scheduleNo");
            LightingControl.ThrowIfInvalidArgument((byte)dayOfWeekId <= 6, "dayOfWeekId");
            this.SetLan(Properties.Resources.WEEK_SCHEDULE_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateSetOrderPairF((byte)dayOfWeekId, (byte)scheduleId));
        }

        /// <summary>
        /// カレンダースケジュールを設定する
        /// </summary>
        public void SetSpecificDay(byte scheduleNo, byte tableNo, byte month, byte day, byte controllerNo)
        {
            // Schedule 0 passes here, and MonitorSpecificDay reports a slot holding schedule 0 as
            // unset.
            LightingControl.ThrowIfInvalidArgument(scheduleNo <= 4, "scheduleNo");
            LightingControl.ThrowIfInvalidArgument((tableNo != 0) && (tableNo <= 30), "tableNo");
            LightingControl.ThrowIfInvalidArgument((month != 0) && (month <= 12), "month");
            // Day 1 to 31 is allowed for every month. For example, month 2 with day 30 passes this
            // check.
            LightingControl.ThrowIfInvalidArgument((day != 0) && (day <= 31), "day");
            this.SetLan(Properties.Resources.YEAR_SCHEDULE_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateSetOrderQuad(tableNo, month, day, scheduleNo));
        }

        /// <summary>
        /// カレンダースケジュールを全て削除する(テーブル0、1月1日、スケジュール255を送る)
        /// </summary>
        public void ClearSpecificDays(byte controllerNo)
        {
            // Table 0 lies outside the 1 to 30 that SetSpecificDay accepts, so this clear can only
            // be sent through this method.
            this.SetLan(Properties.Resources.YEAR_SCHEDULE_TEXT + Properties.Resources.CLEAR_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateSetOrderQuad(0, 1, 1, 255));
        }

        /// <summary>
        /// 調光出力モードを設定する
        /// </summary>
        public void SetDimmerOutputMode(DIMMER_OUTPUT_MODE dimmerOutputMode, byte byDimmerOutputOption1, byte byDimmerOutputOption2, byte controllerNo)
        {
            // The mode is checked with IsValidValue. Both options are sent as given, in the order
            // MonitorDimmerOutputMode reads them.
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidValue(dimmerOutputMode, true), "dimmerOutputMode");
            this.SetLan(Properties.Resources.DIMMER_OUTPUT_MODE_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateSetOrderTriple((byte)dimmerOutputMode, byDimmerOutputOption1, byDimmerOutputOption2));
        }

        /// <summary>
        /// 初期露光量を設定する
        /// </summary>
        public void SetInitialIllumination(UInt16 usInitialIllumination, byte controllerNo)
        {
            // A value up to 5000 is allowed. The frame goes to circuit 1, with false passed ahead
            // of the value.
            LightingControl.ThrowIfInvalidArgument(usInitialIllumination <= 5000, "usInitialIllumination");
            this.SetLan(Properties.Resources.INITIAL_ILLUMI_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 1, 0, false, () => CommandBuilder.CreateSetOrderWordC(false, usInitialIllumination));
        }

        /// <summary>
        /// 初期露光量補正時間を設定する
        /// </summary>
        public void SetInitialIlluminationCorrectionTime(UInt16 usCorrectionTimeDeca, byte controllerNo)
        {
            // The correction time is sent to circuit 1 as given.
            this.SetLan(Properties.Resources.INITIAL_ILLUMI_CORRECT_TIME_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 1, 0, false, () => CommandBuilder.CreateSetOrderWordD(usCorrectionTimeDeca));
        }

        /// <summary>
        /// 初期露光量補正の調光率を設定する
        /// </summary>
        public void SetInitialIlluminationCorrectionDimmer(byte byDimmerHalf, byte controllerNo)
        {
            // A level of 0 to 200 is checked before sending to circuit 1.
            LightingControl.ThrowIfInvalidArgument(byDimmerHalf <= 200, "byDimmerHalf");
            this.SetLan(Properties.Resources.INITIAL_ILLUMI_CORRECT_DIMMER_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 1, 0, false, () => CommandBuilder.CreateSetOrderValueG(byDimmerHalf));
        }

        /// <summary>
        /// 運転時間を設定する
        /// </summary>
        public void SetOperatingTime(UInt16 usOperatingTimeDeca, byte controllerNo, byte circuitNo)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidCircuitNo(circuitNo), "circuitNo");
            // The circuit is checked as in MonitorOperatingTime, and the value is framed to that
            // circuit.
            this.SetLan(Properties.Resources.OPERATING_TIME_TEXT + StatusTextResolver.GetCircuitNoText(circuitNo) + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, circuitNo, 0, false, () => CommandBuilder.CreateSetOrderWordE(usOperatingTimeDeca));
        }

        /// <summary>
        /// 白色LED定格色温度を設定する
        /// </summary>
        public void SetWhiteColorTemperature(UInt16 usColorTemparature, byte controllerNo)
        {
            // The four rated values are each sent to circuit 1 with their own word builder, as
            // given.
            this.SetLan(Properties.Resources.WHITE_COLOR_TEMP_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 1, 0, false, () => CommandBuilder.CreateSetOrderWordF(usColorTemparature));
        }

        /// <summary>
        /// 白色LED定格光束を設定する
        /// </summary>
        public void SetWhiteColorLuminousFlux(UInt16 usLuminousFlux, byte controllerNo)
        {
            this.SetLan(Properties.Resources.WHITE_LUMINOUS_FLUX_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 1, 0, false, () => CommandBuilder.CreateSetOrderWordG(usLuminousFlux));
        }

        /// <summary>
        /// 白色電球定格色温度を設定する
        /// </summary>
        public void SetIncandescentColorTemperature(UInt16 usColorTemparature, byte controllerNo)
        {
            this.SetLan(Properties.Resources.INCAN_COLOR_TEMP_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 1, 0, false, () => CommandBuilder.CreateSetOrderWordH(usColorTemparature));
        }

        /// <summary>
        /// 白色電球定格光束を設定する
        /// </summary>
        public void SetIncandescentColorLuminousFlux(UInt16 usLuminousFlux, byte controllerNo)
        {
            this.SetLan(Properties.Resources.INCAN_LUMINOUS_FLUX_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 1, 0, false, () => CommandBuilder.CreateSetOrderWordI(usLuminousFlux));
        }

        /// <summary>
        /// 感度切替モードを設定する
        /// </summary>
        public void SetSensitivitySettingMode(bool isSensitivitySettingModeSimple, byte controllerNo)
        {
            this.SetLan(Properties.Resources.SENSITIVITY_SETTING_MODE_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateSetOrderFlagB(isSensitivitySettingModeSimple));
        }

        /// <summary>
        /// 露光量補正を実行する
        /// </summary>
        public void ExecIllumiSensorCorrection(byte controllerNo)
        {
            // The order carries no value, only the command from CreateSetOrderDefault on circuit
            // 1.
            this.SetLan(Properties.Resources.SENSOR_CORRECTION_TEXT + Properties.Resources.ORDER_FAILURE_MESSAGE,
                controllerNo, 1, 0, false, () => CommandBuilder.CreateSetOrderDefault());
        }

        /// <summary>
        /// チャタリング時間を設定する
        /// </summary>
        public void SetChattering(byte byChattering, byte controllerNo)
        {
            // The chattering time byte is sent to circuit 1 as given.
            this.SetLan(Properties.Resources.CHATTERING_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 1, 0, false, () => CommandBuilder.CreateSetOrderValueH(byChattering));
        }

        /// <summary>
        /// 人感オフセットを設定する
        /// </summary>
        public void SetHumanSensorOffset(byte byHumanSensorOffsetCenter, byte byHumanSensorOffsetWidth, byte controllerNo)
        {
            // Center and width go out in the order MonitorHumanSensorOffset reads them.
            this.SetLan(Properties.Resources.HUMAN_SENSOR_OFFSET_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateSetOrderPairG(byHumanSensorOffsetCenter, byHumanSensorOffsetWidth));
        }

        /// <summary>
        /// ポップコーンを設定する
        /// </summary>
        public void SetPopcorn(byte byPulseWidth, byte byPulseTimes, byte controllerNo)
        {
            // The pulse count must be 1 to 5. The width byte is sent as given.
            LightingControl.ThrowIfInvalidArgument((byPulseTimes >= 1) && (byPulseTimes <= 5), "byPulseTimes");
            this.SetLan(Properties.Resources.POPCORN_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateSetOrderPairH(byPulseWidth, byPulseTimes));
        }

        /// <summary>
        /// 人感センサ点灯器測光露光量を設定する
        /// </summary>
        public void SetHumanSensorIllumination(UInt16 usIllumination, byte controllerNo)
        {
            this.SetLan(Properties.Resources.HUMAN_SENSOR_ILLUMI_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 1, 0, false, () => CommandBuilder.CreateSetOrderWordJ(usIllumination));
        }

        /// <summary>
        /// 接点モードを設定する
        /// </summary>
        public void SetContactMode(bool isCombination, CONTACT_MODE contactMode, byte contactNo, bool isLogicNegative, byte byVentilatorDelay, byte controllerNo)
        {
            // The mode is sent as its byte value, together with the contact number, both flags and
            // the delay.
            this.SetLan(Properties.Resources.CONTACT_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateSetOrderFlags(isCombination, (byte)contactMode, contactNo, isLogicNegative, byVentilatorDelay));
        }

        /// <summary>
        /// 定格電力を設定する
        /// </summary>
        public void SetRatedPower(UInt16 usRatedPower, byte controllerNo, byte circuitNo)
        {
            LightingControl.ThrowIfInvalidArgument(LightingControl.IsValidCircuitNo(circuitNo), "circuitNo");
            // The circuit is checked, and its text names it in the failure message.
            this.SetLan(Properties.Resources.RATED_POWER_TEXT + StatusTextResolver.GetCircuitNoText(circuitNo) + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, circuitNo, 0, false, () => CommandBuilder.CreateSetOrderWordK(usRatedPower));
        }

        /// <summary>
        /// 停電復旧モードを設定する
        /// </summary>
        public void SetPowerRestorationMode(bool isPowerRestorationModeAuto, byte controllerNo)
        {
            // The bool goes to circuit 1.
            this.SetLan(Properties.Resources.POWER_RESTORE_MODE_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 1, 0, false, () => CommandBuilder.CreateSetOrderFlagC(isPowerRestorationModeAuto));
        }

        /// <summary>
        /// PWM周波数を設定する
        /// </summary>
        public void SetPWMFrequency(bool isPWMFreq100Hz, byte controllerNo)
        {
            this.SetLan(Properties.Resources.PWM_FREQ_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 1, 0, false, () => CommandBuilder.CreateSetOrderFlagD(isPWMFreq100Hz));
        }

        /// <summary>
        /// 調光Dutyを設定する
        /// </summary>
        public void SetDuty(byte byDutyHalf, byte controllerNo)
        {
            // The duty byte goes to circuit 1 as given.
            this.SetLan(Properties.Resources.DUTY_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 1, 0, false, () => CommandBuilder.CreateSetOrderValueI(byDutyHalf));
        }

        /// <summary>
        /// 昼光補正を設定する
        /// </summary>
        public void SetDaylightCorrection(byte byDaylightCorrection, byte controllerNo)
        {
            this.SetLan(Properties.Resources.DAYLIGHT_CORRECT_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 1, 0, false, () => CommandBuilder.CreateSetOrderValueJ(byDaylightCorrection));
        }

        /// <summary>
        /// 日時を設定する(日付、時刻の順に別々のコマンドで送る)
        /// </summary>
        public void SetDateTime(DateTime dt, byte controllerNo)
        {
            // Both commands run inside one WrapLan, so a failure in either gives the date-time set
            // failure. The time is sent only after the date was accepted.
            LightingControl.WrapLan(Properties.Resources.DATE_TIME_TEXT + Properties.Resources.SET_FAILURE_MESSAGE, () =>
            {
                // The year is sent as an offset from DATE_SCHEDULE_YEAR; the day of week runs
                // from Sunday = 0.
                this.OrderLan(controllerNo, 0, 0, false, CommandBuilder.CreateSetOrderTripleB((byte)(dt.Year - DATE_SCHEDULE_YEAR), (byte)dt.Month, (byte)dt.Day));
                // For example, a Wednesday at 14:05:09 sends 3, 14, 5 and 9.
                this.OrderLan(controllerNo, 0, 0, false, CommandBuilder.CreateSetOrderPacked((byte)dt.DayOfWeek, (byte)dt.Hour, (byte)dt.Minute, (byte)dt.Second));
            });
        }

        /// <summary>
        /// アドレスを設定する
        /// </summary>
        public void SetAddress(byte byAddressNo, byte controllerNo)
        {
            // The address goes out on circuit 0. The group number below goes out on circuit 1.
            this.SetLan(Properties.Resources.ADDRESS_NO_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateSetOrderRowA(byAddressNo));
        }

        /// <summary>
        /// グループ番号を設定する
        /// </summary>
        public void SetGroup(byte byGroupNo, byte controllerNo)
        {
            this.SetLan(Properties.Resources.GROUP_NO_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 1, 0, false, () => CommandBuilder.CreateSetOrderRowB(byGroupNo));
        }

        /// <summary>
        /// アラート表示設定を行う
        /// </summary>
        public void SetAlertDisplay(bool isAlertDispOn, byte controllerNo)
        {
            this.SetLan(Properties.Resources.ALERT_DISP_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 1, 0, false, () => CommandBuilder.CreateSetOrderFlagE(isAlertDispOn));
        }

        /// <summary>
        /// メモリリセットを行う
        /// </summary>
        public void ExecMemoryReset(byte controllerNo)
        {
            // The reset command carries no value and goes to circuit 0.
            this.SetLan(Properties.Resources.MEMORY_RESET + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateSetOrderEmpty());
        }

        /// <summary>
        /// コントローラシステムIDをリセットする(trueのみ受け付ける)
        /// </summary>
        public void SetSystemIDDelivery(bool isDeliveryOn, byte controllerNo)
        {
            // false throws ArgumentException, so the frame sent always carries true.
            LightingControl.ThrowIfInvalidArgument(isDeliveryOn, "isDeliveryOn");
            this.SetLan(Properties.Resources.SYSTEM_ID_DELIVERY_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateSetOrderFlagF(isDeliveryOn));
        }

        /// <summary>
        /// 無線設定を初期化する(trueのみ受け付ける)
        /// </summary>
        public void SetWirelessSettingInit(bool isWirelessSettingInitOn, byte controllerNo)
        {
            // As with SetSystemIDDelivery, only true is accepted and sent.
            LightingControl.ThrowIfInvalidArgument(isWirelessSettingInitOn, "isWirelessSettingInitOn");
            this.SetLan(Properties.Resources.WIRELESS_SETTING_INIT_TEXT + Properties.Resources.SET_FAILURE_MESSAGE,
                controllerNo, 0, 0, false, () => CommandBuilder.CreateSetOrderFlagG(isWirelessSettingInitOn));
        }

        #endregion
    }
}
