/*
 * Sends lighting-controller settings to one controller chosen by number, and reads them back, for
 * the wireless, communication, operation, scene and schedule pages, copying values between the
 * controller and the info objects the caller passes in. The outer entry point for each area
 * returns true at once in demo mode. Otherwise every transfer branches on MainWindow.IsIRMode: in
 * IR mode it calls lcirObj, which takes one extra trailing flag, and in other modes it calls lcObj
 * after Utility.IfPersistentConnectionIsClosedThenOpen has reopened the persistent connection.
 * Private send helpers rethrow, so the public method that called them handles the error. Most
 * public methods return false without a message when Utility.IsDeviceNotConnectedException
 * matches, and otherwise show the exception message in an error box and return false. Most receive
 * methods store each value as soon as it is read, so a failure part-way leaves the earlier fields
 * already updated.
 */
using System;
using System.Collections.Generic;
using System.Text;
using NORDERIX.MILCOSComm;
using System.Windows;
using NORDERIX.MILCOSUserControlLibrary;

namespace EvbeVik
{
    /// <summary>
    /// 送受信を行うクラスです。
    /// </summary>
    class SendRecv
    {
        #region 無線　送受信

        /// <summary>
        /// 無線設定情報を送信します。
        /// </summary>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <param name="strItem">デリゲートで指定した送受処理</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendWirelessSettings(byte controllerNo, string strItem = null)
        {
            // In demo mode no request is sent and success is reported, so callers cannot tell from
            // the result whether the controller was contacted.
            if (CommonDef.isDemoModeFlag == true)  // デモモード
            {
                return true;
            }

            // A wireless send must name its request. When strItem is null or empty, the method
            // returns false without contacting the controller, because there is no default
            // wireless request to fall back on.
            if (!String.IsNullOrEmpty(strItem))
            {
                // The result is false both for an unknown name and for a failed send, so callers
                // cannot tell the two cases apart from the result alone.
                return SendSpecificWirelessSetting(controllerNo, strItem);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 無線設定情報の送受処理を行うメソッドを呼び出します。
        /// </summary>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <param name="strItem">デリゲートで指定した送受処理</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendSpecificWirelessSetting(byte controllerNo, string strItem)
        {
            try
            {
                // The switch compares strItem as an exact, case-sensitive string against the two
                // request names. Any other text, including a difference only in letter case,
                // reaches default and returns false without any message.
                switch (strItem)
                {
                    case "SystemIDDelivery":
                        SendSetSystemIDDelivery(controllerNo);
                        break;
                    case "WirelessSettingInit":
                        SendSetWirelessSettingInit(controllerNo);
                        break;
                    default:
                        return false;
                }

                // This line is reached only when the chosen helper returned without throwing. The
                // helpers return nothing, so here success simply means that no exception occurred.
                return true;
            }
            catch (Exception ex)
            {
                // A device-not-connected exception returns false with no dialog. Every other
                // exception has its message shown in an error box before false is returned. The
                // same two-step handling is repeated in most of the public methods below.
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// SystemID配信指示要求を送信します。
        /// </summary>
        /// <param name="controllerNo">コントローラ番号</param>
        private static void SendSetSystemIDDelivery(byte controllerNo)
        {
            // The bare rethrow passes any exception on unchanged to SendSpecificWirelessSetting,
            // whose catch turns it into false or an error box.
            try
            {
                //SystemID配信指示要求送信
                if (MainWindow.IsIRMode)
                {
                    // The IR call takes one more trailing boolean than the lcObj call. The send
                    // helpers in this class pass false in that position.
                    MainWindow.lcirObj.SetSystemIDDelivery(true, controllerNo, false);
                }
                else
                {
                    // This guard comes before each block of lcObj calls. It makes sure the non-IR
                    // path has an open persistent connection before any request is made.
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.SetSystemIDDelivery(true, controllerNo);
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// 無線設定初期化要求を送信します。
        /// </summary>
        /// <param name="controllerNo">コントローラ番号</param>
        private static void SendSetWirelessSettingInit(byte controllerNo)
        {
            // This helper has the same shape as SendSetSystemIDDelivery: in IR mode it calls
            // lcirObj, and otherwise it runs the connection guard and then calls lcObj. Exceptions
            // are rethrown to SendSpecificWirelessSetting.
            try
            {
                //無線設定初期化要求送信
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.SetWirelessSettingInit(true, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.SetWirelessSettingInit(true, controllerNo);
                }
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// 無線設定情報を受信します。
        /// </summary>
        /// <param name="controllerSystemID">制御器に保存されているSystemID</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvWirelessSettings(byte[] controllerSystemID, byte controllerNo)
        {
            // In demo mode controllerSystemID is left untouched and true is returned, so the
            // caller sees whatever the array already held.
            if (CommonDef.isDemoModeFlag == true)  // デモモード
            {
                return true;
            }

            // Unlike most receive methods here, this try only rethrows. Any failure, including
            // device-not-connected, propagates to the caller instead of becoming false, and this
            // method shows no message box.
            try
            {
                /***
                * ControllerSystemID 受信
                ***/
                byte controllerSystemID1 = 0xFF;
                byte controllerSystemID2 = 0xFF;
                byte controllerSystemID3 = 0xFF;
                byte controllerSystemID4 = 0xFF;
                // The four bytes start at 0xFF and are passed by ref. Whatever the monitor call
                // leaves in them is copied out, so 0xFF remains in any byte that the call does not
                // set.
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorControllerSystemID(ref controllerSystemID1, ref controllerSystemID2, ref controllerSystemID3, ref controllerSystemID4, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorControllerSystemID(ref controllerSystemID1, ref controllerSystemID2, ref controllerSystemID3, ref controllerSystemID4, controllerNo);
                }

                // controllerSystemID must already hold at least four elements. A shorter array
                // throws IndexOutOfRangeException, which escapes through the rethrow. Bytes are
                // copied in order: reads of 0x12, 0x34, 0x56 and 0x78 fill indexes 0 to 3 with
                // those values.
                controllerSystemID[0] = controllerSystemID1;
                controllerSystemID[1] = controllerSystemID2;
                controllerSystemID[2] = controllerSystemID3;
                controllerSystemID[3] = controllerSystemID4;

                return true;
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region 通信　送受信

        /// <summary>
        /// 通信情報を送信します。
        /// </summary>
        /// <param name="communicationInfo">通信情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendCommunicationSettings(CommunicationInfo communicationInfo, byte controllerNo)
        {
            // Demo mode reports success and sends nothing.
            if (CommonDef.isDemoModeFlag == true)  // デモモード
            {
                return true;
            }

            try
            {
                // Only the IR path sends anything. When IsIRMode is false the whole block is
                // skipped, and the method still returns true without making any request.
                if (MainWindow.IsIRMode)
                {
                    // The IP address is sent as four separate octets taken from IPAddr indexes 0
                    // to 3, so IPAddr must hold at least four entries.
                    MainWindow.lcirObj.SetIPAddr(communicationInfo.IPAddr[0], communicationInfo.IPAddr[1], communicationInfo.IPAddr[2], communicationInfo.IPAddr[3], controllerNo, false);
                    // NetworkID is encoded as ASCII and only its first four bytes are sent. A
                    // string shorter than four characters makes the indexing throw
                    // IndexOutOfRangeException, which the catch below shows in an error box.
                    // Characters after the fourth are dropped, non-ASCII characters become '?'
                    // bytes, and a null string throws ArgumentNullException.
                    byte[] networkIDHex = System.Text.Encoding.ASCII.GetBytes(communicationInfo.NetworkID);
                    MainWindow.lcirObj.SetNetworkID(networkIDHex[0], networkIDHex[1], networkIDHex[2], networkIDHex[3], controllerNo, false);
                    // The password follows the same four-byte ASCII rule as NetworkID. For
                    // example, "abcd" is sent as 0x61, 0x62, 0x63 and 0x64.
                    byte[] netPassHex = System.Text.Encoding.ASCII.GetBytes(communicationInfo.NetworkPasswd);
                    MainWindow.lcirObj.SetNetworkNetworkPasswd(netPassHex[0], netPassHex[1], netPassHex[2], netPassHex[3], controllerNo, false);
                    // The channel and LAN mode are sent after the ID and password, and the default
                    // gateway is sent last, each as a separate request. An exception stops the
                    // sequence, and the items sent before it stay sent.
                    MainWindow.lcirObj.SetWLANChannel(communicationInfo.WLANChannel, controllerNo, false);
                    MainWindow.lcirObj.SetLANCommunicationMode(communicationInfo.LANCommunicationMode, controllerNo, false);
                    MainWindow.lcirObj.SetDefaultGateway(communicationInfo.DefaultGateway[0], communicationInfo.DefaultGateway[1], communicationInfo.DefaultGateway[2], communicationInfo.DefaultGateway[3], controllerNo, false);
                }

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 通信情報を受信します。
        /// </summary>
        /// <param name="communicationInfo">通信情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvCommunicationSettings(CommunicationInfo communicationInfo, byte controllerNo)
        {
            // In demo mode communicationInfo is left exactly as the caller passed it.
            if (CommonDef.isDemoModeFlag == true)  // デモモード
            {
                return true;
            }

            try
            {
                /***
                * IPAddress 受信
                ***/
                byte ipAddr1 = 0;
                byte ipAddr2 = 0;
                byte ipAddr3 = 0;
                byte ipAddr4 = 0;

                // The octets start at 0 and are read only in IR mode. Outside IR mode the zeros
                // are still written into IPAddr, so a non-IR receive sets the stored address to
                // 0.0.0.0.
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorIPAddr(ref ipAddr1, ref ipAddr2, ref ipAddr3, ref ipAddr4, controllerNo, true);
                }

                // IPAddr needs at least four slots. Values are copied by position, so the first
                // octet read goes to index 0.
                communicationInfo.IPAddr[0] = ipAddr1;
                communicationInfo.IPAddr[1] = ipAddr2;
                communicationInfo.IPAddr[2] = ipAddr3;
                communicationInfo.IPAddr[3] = ipAddr4;

                /***
                * NetworkID 受信
                ***/
                byte[] networkIDHex = new byte[4] { 0, 0, 0, 0 };
                // The four NetworkID bytes start as zeros and stay zero outside IR mode. The
                // monitor call fills them in place through ref array elements.
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorNetworkID(ref networkIDHex[0], ref networkIDHex[1], ref networkIDHex[2], ref networkIDHex[3], controllerNo, true);
                }

                // ASCII decoding turns each byte into one character, so the result is always four
                // characters long. Zero bytes become NUL characters rather than being trimmed, and
                // bytes above 0x7F decode as '?'.
                string networkID = System.Text.Encoding.ASCII.GetString(networkIDHex);
                // string.Copy stores a separate string instance with the same four characters.
                communicationInfo.NetworkID = string.Copy(networkID);


                /***
                * WLAN アイテム受信
                ***/
                byte[] networkPasswdHex = new byte[4] { 0, 0, 0, 0 };
                // The password uses the same four-byte layout and decoding as NetworkID, so an
                // unread password is stored as four NUL characters.
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorNetworkPasswd(ref networkPasswdHex[0], ref networkPasswdHex[1], ref networkPasswdHex[2], ref networkPasswdHex[3], controllerNo, true);
                }

                string networkPasswd = System.Text.Encoding.ASCII.GetString(networkPasswdHex);
                communicationInfo.NetworkPasswd = string.Copy(networkPasswd);

                // The channel stays 0 when no read happens, and that 0 overwrites the stored
                // WLANChannel.
                byte wlanChannel = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorWLANChannel(ref wlanChannel, controllerNo, true);
                }
                communicationInfo.WLANChannel = wlanChannel;


                /***
                * LAN アイテム受信 
                ***/
                LightingControl.LAN_COMMUNICATION_MODE lanCommunicationMode = 0;
                // LAN mode is stored before the gateway read because the gateway catch below
                // checks communicationInfo.LANCommunicationMode to decide whether to rethrow.
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorLANCommunicationMode(ref lanCommunicationMode, controllerNo, false);
                }
                communicationInfo.LANCommunicationMode = lanCommunicationMode;

                // A failure while reading the default gateway is tolerated unless the controller
                // reported DHCP_SERVER mode. In any other mode the exception is swallowed, the
                // gateway entries keep their previous values, and the method still returns true.
                try
                {
                    if (MainWindow.IsIRMode)
                    {
                        // The gateway read reuses the ipAddr1 to ipAddr4 locals, which still hold
                        // the IP address just read. Outside IR mode no read happens, so
                        // DefaultGateway receives those IP address values, which are zeros in that
                        // mode.
                        MainWindow.lcirObj.MonitorDefaultGateway(ref ipAddr1, ref ipAddr2, ref ipAddr3, ref ipAddr4, controllerNo, true);
                    }

                    communicationInfo.DefaultGateway[0] = ipAddr1;
                    communicationInfo.DefaultGateway[1] = ipAddr2;
                    communicationInfo.DefaultGateway[2] = ipAddr3;
                    communicationInfo.DefaultGateway[3] = ipAddr4;
                }
                catch
                {
                    // Rethrowing hands the exception to the outer catch, which returns false
                    // quietly for a missing device or shows an error box otherwise.
                    if (communicationInfo.LANCommunicationMode == LightingControl.LAN_COMMUNICATION_MODE.DHCP_SERVER)
                    {
                        throw;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }
        #endregion

        #region 動作　送受信

        /// <summary>
        /// 動作設定情報を送信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="operationKind">操作種別</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <param name="strItem">デリゲートで指定した送受処理</param>
        /// <param name="sceneInfo">シーン設定情報</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendOperationSettings(OperationInfo operationInfo, OperationSettingPage.OpeKind operationKind, byte controllerNo, string strItem = null, SceneInfo sceneInfo = null)
        {
            // In demo mode neither the named requests nor the kind-based senders are run.
            if (CommonDef.isDemoModeFlag == true)  // デモモード
            {
                return true;
            }

            // A named request takes priority. When strItem is non-empty, operationKind is ignored
            // and only the single request named by strItem is sent.
            if (!String.IsNullOrEmpty(strItem))
            {
                return SendSpecificOperationSetting(operationInfo, controllerNo, strItem, sceneInfo);
            }

            // Without a name, operationKind selects a group of settings. Each case returns the
            // result of its own sender, and each sender catches its own errors.
            switch (operationKind)
            {
                case OperationSettingPage.OpeKind.DIMM_OUTPUT_MODE:       // 光源出力
                    return SendDimmingOutputModeOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.ILLUMI_CONTROL:      // 調光制御
                    return SendIlluminanceControlOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.HUMAN_SENSOR:     // 人感センサ
                    return SendHumanSensorOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.CONTACT_FUNCTION:    // 接点機能
                    return SendContactFunctionOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.RATED_POWER:   // 定格電力
                    return SendRatedPowerOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.POWER_RESTORING:    // 停電復帰
                    return SendPowerRestoringOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.DIMMING_SIGNAL:       // 調光信号
                    return SendDimmingSignalOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.DATE_TIME:       // 日時
                    return SendDateTimeOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.ALERT_DISPLAY:        // アラート表示
                    return SendAlertDisplayOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.OTHER:        // その他
                    return SendOtherOpeSettings(operationInfo, controllerNo);
                // This kind sends nothing and reports success. The initial illumination, target
                // illumination and sensitivity values that RecvIlluminanceSensorOpeSettings reads
                // are sent only through the named requests in SendSpecificOperationSetting.
                case OperationSettingPage.OpeKind.ILLUMI_SENSOR:        // 照度センサー
                    return true;
                case OperationSettingPage.OpeKind.ADDRESS_GROUP:        // アドレス/グループ
                    //アドレスグループ設定は動作設定とは別要求で送受する
                    return true;
                // An unlisted kind returns false without contacting the controller and without a
                // message.
                default:
                    return false;
            }
        }

        /// <summary>
        /// 動作設定情報の送受処理を行うメソッドを呼び出します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <param name="strItem">デリゲートで指定した送受処理</param>
        /// <param name="sceneInfo">シーン設定情報</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendSpecificOperationSetting(OperationInfo operationInfo, byte controllerNo, string strItem, SceneInfo sceneInfo)
        {
            try
            {
                // Names are matched exactly. Each case calls a private helper that throws on
                // failure, so reaching return true below means the helper finished without an
                // exception.
                switch (strItem)
                {
                    // The two operating-time requests differ only in the circuit number they pass,
                    // 1 or 2.
                    case "UpdateOperatingTime1":
                        SendOperatingTimeSetting(operationInfo, controllerNo, 1);
                        break;
                    case "UpdateOperatingTime2":
                        SendOperatingTimeSetting(operationInfo, controllerNo, 2);
                        break;
                    case "ResetInitialIlluminationCorrection":
                        SendResetInitialIlluminationCorrection(controllerNo);
                        break;
                    case "IniIllumi":
                        SendInitialIlluminationSetting(operationInfo, controllerNo);
                        break;
                    case "TargetIllumi":
                        // TargetIllumi is the only request that reads sceneInfo. If sceneInfo is
                        // null, the helper throws NullReferenceException and the catch shows it in
                        // an error box.
                        SendTargetIlluminationSetting(sceneInfo, controllerNo);
                        break;
                    case "ExecSensitivitySetting":
                        SendExecSensitivitySetting(operationInfo, controllerNo);
                        break;
                    case "IllumiSensorCorrection":
                        SendExecIllumiSensorCorrection(controllerNo);
                        break;
                    case "AddressNo":
                        SendAddressNoSetting(operationInfo, controllerNo);
                        break;
                    case "GroupNo":
                        SendGroupNoSetting(operationInfo, controllerNo);
                        break;
                    case "SelfTest":
                        SendExecSelfTest(controllerNo);
                        break;
                    case "ClearSettings":
                        SendExecClearSettings(controllerNo);
                        break;
                    default:
                        // An unknown name returns false without any message, the same as in
                        // SendSpecificWirelessSetting.
                        return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 点灯経過時間を送信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <param name="circuitNo">回路番号</param>
        private static void SendOperatingTimeSetting(OperationInfo operationInfo, byte controllerNo, byte circuitNo)
        {
            try
            {
                // コントローラに回路別の点灯経過時間設定
                ushort value = 0;
                // circuitNo chooses the field to send: 1 takes ElapsedOperatingTime1Deca and 2
                // takes ElapsedOperatingTime2Deca. Any other number returns without sending, and
                // since nothing is thrown, SendSpecificOperationSetting still reports true.
                switch (circuitNo)
                {
                    case 1:
                        value = operationInfo.ElapsedOperatingTime1Deca;
                        break;
                    case 2:
                        value = operationInfo.ElapsedOperatingTime2Deca;
                        break;
                    default:
                        return;
                }
                if (MainWindow.IsIRMode)
                {
                    // The circuit number is passed on unchanged after controllerNo, so the device
                    // receives the same 1 or 2 that chose the field above.
                    MainWindow.lcirObj.SetOperatingTime(value, controllerNo, circuitNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.SetOperatingTime(value, controllerNo, circuitNo);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 初期照度補正要求を送信します。
        /// </summary>
        /// <param name="controllerNo">コントローラ番号</param>
        private static void SendResetInitialIlluminationCorrection(byte controllerNo)
        {
            try
            {
                // コントローラに初期照度補正要求送信
                if (MainWindow.IsIRMode)
                {
                    // This request carries only the controller number; no value from operationInfo
                    // is involved.
                    MainWindow.lcirObj.ResetInitialIlluminationCorrection(controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.ResetInitialIlluminationCorrection(controllerNo);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 初期照度を送信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        private static void SendInitialIlluminationSetting(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // コントローラに初期照度設定
                if (MainWindow.IsIRMode)
                {
                    // InitialIlluminationLevel is sent as stored. RecvIlluminanceSensorOpeSettings
                    // reads the same field back through MonitorInitialIllumination.
                    MainWindow.lcirObj.SetInitialIllumination(operationInfo.InitialIlluminationLevel, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.SetInitialIllumination(operationInfo.InitialIlluminationLevel, controllerNo);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 目標照度を送信します。
        /// </summary>
        /// <param name="sceneInfo">シーン設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        private static void SendTargetIlluminationSetting(SceneInfo sceneInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode)
                {
                    // Target illumination is sent only for scene MODE_A, with the sensor flag
                    // fixed to true, group number 0 and group mode off, so this request always
                    // addresses the single controller. SendIlluminationOrDimmerSettings is the
                    // path that sends it per scene and per group.
                    MainWindow.lcirObj.SetTargetIllumination(sceneInfo.TargetIllumiLevel, true, LightingControl.SCENE_ID.MODE_A, controllerNo, 0, false, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.SetTargetIllumination(sceneInfo.TargetIllumiLevel, true, LightingControl.SCENE_ID.MODE_A, controllerNo, 0, false);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// センサ感度設定を送信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        private static void SendExecSensitivitySetting(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode)
                {
                    // Sensitivity mode is a single boolean taken from
                    // IsSensitivitySettingModeSimple.
                    MainWindow.lcirObj.SetSensitivitySettingMode(operationInfo.IsSensitivitySettingModeSimple, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.SetSensitivitySettingMode(operationInfo.IsSensitivitySettingModeSimple, controllerNo);
                }
            }
            catch
            {
                throw;
            }
        }
        
        /// <summary>
        /// 照度センサ補正を送信します。
        /// </summary>
        /// <param name="controllerNo">コントローラ番号</param>
        private static void SendExecIllumiSensorCorrection(byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode)
                {
                    // This starts the correction on the controller; no setting value is carried
                    // with it.
                    MainWindow.lcirObj.ExecIllumiSensorCorrection(controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.ExecIllumiSensorCorrection(controllerNo);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// アドレスNoを送信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        private static void SendAddressNoSetting(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode)
                {
                    // AddressNo is sent as stored. Outside IR mode, RecvAddressGroupOpeSettings
                    // fills AddressNo from controllerNo instead of reading it from the device.
                    MainWindow.lcirObj.SetAddress(operationInfo.AddressNo, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.SetAddress(operationInfo.AddressNo, controllerNo);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// グループNoを送信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        private static void SendGroupNoSetting(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode)
                {
                    // GroupNo is sent as stored. The matching read outside IR mode is
                    // MonitorGroup, which asks for group slot 1.
                    MainWindow.lcirObj.SetGroup(operationInfo.GroupNo, controllerNo, false);

                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.SetGroup(operationInfo.GroupNo, controllerNo);

                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// セルフテスト実行指示要求を送信します。
        /// </summary>
        /// <param name="controllerNo">コントローラ番号</param>
        private static void SendExecSelfTest(byte controllerNo)
        {
            try
            {
                //コントローラにセルフテスト実行指示要求送信
                if (MainWindow.IsIRMode)
                {
                    // No test result is read back by this method.
                    MainWindow.lcirObj.ExecSelfTest(controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.ExecSelfTest(controllerNo);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 設定クリア実行指示要求を送信します。
        /// </summary>
        /// <param name="controllerNo">コントローラ番号</param>
        private static void SendExecClearSettings(byte controllerNo)
        {
            try
            {
                //コントローラに設定クリア実行指示要求送信
                if (MainWindow.IsIRMode)
                {
                    // The ClearSettings name is mapped to ExecMemoryReset on both transports.
                    MainWindow.lcirObj.ExecMemoryReset(controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.ExecMemoryReset(controllerNo);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 光源出力動作設定情報を送信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendDimmingOutputModeOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // The two bytes passed to SetDimmerOutputMode mean different things in each mode:
                // a bit mask of correction flags, the balance rate, or the two variation values. A
                // byte stays 0 when a mode does not use it.
                byte iniIllumiCorrectionOn = 0;
                byte illumiVariation1 = 0;
                switch (operationInfo.DimmingOutputMode)
                {
                    case LightingControl.DIMMER_OUTPUT_MODE.MODE_LIGHT_SOURCE_CONSTANT:
                        // Circuit 1's correction flag sets bit 0 and circuit 2's sets bit 4. With
                        // both on, the byte is 0x11; with only circuit 2 on, it is 0x10.
                        // RecvDimmerOutputMode decodes the low and high nibbles back into the two
                        // flags.
                        if (operationInfo.IsInitialIllumiCorrectionOn1)
                        {
                            iniIllumiCorrectionOn |= 0x01;
                        }
                        if (operationInfo.IsInitialIllumiCorrectionOn2)
                        {
                            iniIllumiCorrectionOn |= 0x10;
                        }
                        // For this mode the correction period and the dimming rate are sent first.
                        // The output mode itself is sent after the switch.
                        if (MainWindow.IsIRMode)
                        {
                            MainWindow.lcirObj.SetInitialIlluminationCorrectionTime(operationInfo.IniIllumiCorrectionPeriodDeca, controllerNo, false);
                            MainWindow.lcirObj.SetInitialIlluminationCorrectionDimmer(operationInfo.IniIllumiCorrectionDimmingRateHalf, controllerNo, false);
                        }
                        else
                        {
                            Utility.IfPersistentConnectionIsClosedThenOpen();
                            MainWindow.lcObj.SetInitialIlluminationCorrectionTime(operationInfo.IniIllumiCorrectionPeriodDeca, controllerNo);
                            MainWindow.lcObj.SetInitialIlluminationCorrectionDimmer(operationInfo.IniIllumiCorrectionDimmingRateHalf, controllerNo);
                        }
                        break;
                    case LightingControl.DIMMER_OUTPUT_MODE.MODE_LIGHT_COLOR_CONSTANT:
                        // Colour-constant mode uses the first parameter to carry BalanceRate and
                        // leaves the second at 0.
                        iniIllumiCorrectionOn = operationInfo.BalanceRate;
                        break;
                    case LightingControl.DIMMER_OUTPUT_MODE.MODE_LN_COLOR_CONSTANT:
                        // For LN colour-constant mode, the white and incandescent colour
                        // temperatures and luminous fluxes are sent as four separate requests, and
                        // both mode bytes stay 0.
                        if (MainWindow.IsIRMode)
                        {
                            MainWindow.lcirObj.SetWhiteColorTemperature(operationInfo.WhiteColorTemp, controllerNo, false);
                            MainWindow.lcirObj.SetWhiteColorLuminousFlux(operationInfo.WhiteLuminousFlux, controllerNo, false);
                            MainWindow.lcirObj.SetIncandescentColorTemperature(operationInfo.IncanColorTemp, controllerNo, false);
                            MainWindow.lcirObj.SetIncandescentColorLuminousFlux(operationInfo.IncanLuminousFlux, controllerNo, false);
                        }
                        else
                        {
                            Utility.IfPersistentConnectionIsClosedThenOpen();
                            MainWindow.lcObj.SetWhiteColorTemperature(operationInfo.WhiteColorTemp, controllerNo);
                            MainWindow.lcObj.SetWhiteColorLuminousFlux(operationInfo.WhiteLuminousFlux, controllerNo);
                            MainWindow.lcObj.SetIncandescentColorTemperature(operationInfo.IncanColorTemp, controllerNo);
                            MainWindow.lcObj.SetIncandescentColorLuminousFlux(operationInfo.IncanLuminousFlux, controllerNo);
                        }
                        break;
                    case LightingControl.DIMMER_OUTPUT_MODE.MODE_VARIABLE_LUMINOUS_FLUX:
                        // Variable luminous flux puts IllumiVariation1Deca in the first byte and
                        // IllumiVariation2Deca in the second, which is how RecvDimmerOutputMode
                        // assigns them back.
                        iniIllumiCorrectionOn = operationInfo.IllumiVariation1Deca;
                        illumiVariation1 = operationInfo.IllumiVariation2Deca;
                        break;
                    // Any other mode value, such as NOT_OK, returns false before the output mode
                    // is sent. No mode-specific request has been made by then, and no message is
                    // shown.
                    default:
                        return false;
                }

                // The mode is sent last, after its mode-specific values, together with the two
                // bytes prepared in the switch.
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.SetDimmerOutputMode(operationInfo.DimmingOutputMode, iniIllumiCorrectionOn, illumiVariation1, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.SetDimmerOutputMode(operationInfo.DimmingOutputMode, iniIllumiCorrectionOn, illumiVariation1, controllerNo);
                }
                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 調光制御動作設定情報を送信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendIlluminanceControlOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // デイライト補正, チャタリング抑制　昼光センサがONの時のみ
                if (MainWindow.IsIRMode)
                {
                    // Daylight correction is sent before chattering suppression. Both are sent
                    // unconditionally, because the method checks no sensor state.
                    MainWindow.lcirObj.SetDaylightCorrection(operationInfo.DaylightCorrection, controllerNo, false);
                    MainWindow.lcirObj.SetChattering(operationInfo.Chattering, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.SetDaylightCorrection(operationInfo.DaylightCorrection, controllerNo);
                    MainWindow.lcObj.SetChattering(operationInfo.Chattering, controllerNo);
                }

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 人感センサ動作設定情報を送信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendHumanSensorOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode)
                {
                    // The offset centre and width go in one request, the pulse width and detection
                    // count in a second, and the unlit illuminance in a third, in that order. A
                    // failure stops the requests that follow.
                    MainWindow.lcirObj.SetHumanSensorOffset(operationInfo.HumanSensorOffsetCenter, operationInfo.HumanSensorOffsetWidth, controllerNo, false);
                    MainWindow.lcirObj.SetPopcorn(operationInfo.HumanSensorCondPulseWidthDeca, operationInfo.HumanSensorCondNumberDetected, controllerNo, false);
                    MainWindow.lcirObj.SetHumanSensorIllumination(operationInfo.UnlightingIllumi, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.SetHumanSensorOffset(operationInfo.HumanSensorOffsetCenter, operationInfo.HumanSensorOffsetWidth, controllerNo);
                    MainWindow.lcObj.SetPopcorn(operationInfo.HumanSensorCondPulseWidthDeca, operationInfo.HumanSensorCondNumberDetected, controllerNo);
                    MainWindow.lcObj.SetHumanSensorIllumination(operationInfo.UnlightingIllumi, controllerNo);
                }

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 接点機能動作設定情報を送信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendContactFunctionOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // In combined mode only contact 1 is configured, with the combined mode and logic
                // and a delay of 0. Otherwise contacts 1 and 2 are each sent with their own mode,
                // logic and ventilator delay.
                if (operationInfo.IsContactCombination)  // 接点入力が複合モードの場合
                {
                    // 接点モード
                    if (MainWindow.IsIRMode)
                    {
                        MainWindow.lcirObj.SetContactMode(true, operationInfo.ContactModeCombi, 1, operationInfo.IsLogicNegativeCombi, 0, controllerNo, false);
                    }
                    else
                    {
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.SetContactMode(true, operationInfo.ContactModeCombi, 1, operationInfo.IsLogicNegativeCombi, 0, controllerNo);
                    }
                }
                else
                {
                    // 接点モード
                    if (MainWindow.IsIRMode)
                    {
                        // The leading false marks separate mode. Contact 2 is sent only after
                        // contact 1 has succeeded.
                        MainWindow.lcirObj.SetContactMode(false, operationInfo.ContactMode1, 1, operationInfo.IsLogicNegative1, operationInfo.VentilatorDelayTime1Deca, controllerNo, false);
                        MainWindow.lcirObj.SetContactMode(false, operationInfo.ContactMode2, 2, operationInfo.IsLogicNegative2, operationInfo.VentilatorDelayTime2Deca, controllerNo, false);
                    }
                    else
                    {
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.SetContactMode(false, operationInfo.ContactMode1, 1, operationInfo.IsLogicNegative1, operationInfo.VentilatorDelayTime1Deca, controllerNo);
                        MainWindow.lcObj.SetContactMode(false, operationInfo.ContactMode2, 2, operationInfo.IsLogicNegative2, operationInfo.VentilatorDelayTime2Deca, controllerNo);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 定格電力動作設定情報を送信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendRatedPowerOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode)
                {
                    // Rated power is sent per circuit, 1 and then 2. If circuit 1 throws, circuit
                    // 2 is not sent.
                    MainWindow.lcirObj.SetRatedPower(operationInfo.RatedPower1, controllerNo, 1, false);
                    MainWindow.lcirObj.SetRatedPower(operationInfo.RatedPower2, controllerNo, 2, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.SetRatedPower(operationInfo.RatedPower1, controllerNo, 1);
                    MainWindow.lcObj.SetRatedPower(operationInfo.RatedPower2, controllerNo, 2);
                }
                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 停電復帰動作設定情報を送信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendPowerRestoringOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode)
                {
                    // A single boolean chooses automatic power restoration.
                    MainWindow.lcirObj.SetPowerRestorationMode(operationInfo.IsPowerRestoreModeAuto, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.SetPowerRestorationMode(operationInfo.IsPowerRestoreModeAuto, controllerNo);
                }
                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 調光信号動作設定情報を送信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendDimmingSignalOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode)
                {
                    // PWM frequency is a boolean choice of 100 Hz or not. The duty value from
                    // DimmSignalDutyHalf follows as a second request.
                    MainWindow.lcirObj.SetPWMFrequency(operationInfo.IsPWMFreq100Hz, controllerNo, false);
                    MainWindow.lcirObj.SetDuty(operationInfo.DimmSignalDutyHalf, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.SetPWMFrequency(operationInfo.IsPWMFreq100Hz, controllerNo);
                    MainWindow.lcObj.SetDuty(operationInfo.DimmSignalDutyHalf, controllerNo);
                }
                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 日時動作設定情報を送信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendDateTimeOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // コントローラに制御器日時設定
                if (MainWindow.IsIRMode)
                {
                    // The date and time are set before the time correction is executed, and both
                    // values come from operationInfo.
                    MainWindow.lcirObj.SetDateTime(operationInfo.ControllerDateTime, controllerNo, false);
                    MainWindow.lcirObj.ExecTimeCorrection(operationInfo.TimeCorrection, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.SetDateTime(operationInfo.ControllerDateTime, controllerNo);
                    MainWindow.lcObj.ExecTimeCorrection(operationInfo.TimeCorrection, controllerNo);
                }

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// アラート表示動作設定情報を送信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendAlertDisplayOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // コントローラにアラート表示・ブザー設定
                if (MainWindow.IsIRMode)
                {
                    // Alert display and buzzer are separate on/off settings sent one after
                    // another. The buzzer is not sent if the alert request throws.
                    MainWindow.lcirObj.SetAlertDisplay(operationInfo.IsAlertDisplayOn, controllerNo, false);
                    MainWindow.lcirObj.OrderBuzzerOnOff(operationInfo.IsBuzzerOn, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.SetAlertDisplay(operationInfo.IsAlertDisplayOn, controllerNo);
                    MainWindow.lcObj.OrderBuzzerOnOff(operationInfo.IsBuzzerOn, controllerNo);
                }

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// その他動作設定情報を送信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendOtherOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode)
                {
                    // Gain and value are sent together in one request.
                    MainWindow.lcirObj.OrderSensorGainAndVal(operationInfo.IllumiSensorGain, operationInfo.IllumiSensorValue, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.OrderSensorGainAndVal(operationInfo.IllumiSensorGain, operationInfo.IllumiSensorValue, controllerNo);
                }

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 動作設定情報を受信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="operationKind">操作種別</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <param name="sceneInfo">シーン設定情報</param>
        /// <param name="currentInfo">現在値情報</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvOperationSettings(OperationInfo operationInfo, OperationSettingPage.OpeKind operationKind, byte controllerNo, SceneInfo sceneInfo = null, CurrentInfo currentInfo = null)
        {
            // In demo mode operationInfo, sceneInfo and currentInfo are all left unchanged.
            if (CommonDef.isDemoModeFlag == true)  // デモモード
            {
                return true;
            }

            // sceneInfo and currentInfo default to null and are passed on as given. Only the
            // ILLUMI_SENSOR kind uses them, and that kind needs both to be non-null.
            return RecvOperationSettingsByOperationKind(operationInfo, operationKind, controllerNo, sceneInfo, currentInfo);
        }

        /// <summary>
        /// 操作種別によって分けられた動作設定情報を受信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="operationKind">操作種別</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <param name="sceneInfo">シーン設定情報</param>
        /// <param name="currentInfo">現在値情報</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvOperationSettingsByOperationKind(OperationInfo operationInfo, OperationSettingPage.OpeKind operationKind, byte controllerNo, SceneInfo sceneInfo, CurrentInfo currentInfo)
        {
            // Unlike the send side, ILLUMI_SENSOR and ADDRESS_GROUP have their own readers here.
            // Each reader catches its own exceptions, so this switch only routes the call.
            switch (operationKind)
            {
                case OperationSettingPage.OpeKind.DIMM_OUTPUT_MODE:       // 光源出力
                    return RecvDimmingOutputModeOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.ILLUMI_SENSOR:        // 照度センサー
                    return RecvIlluminanceSensorOpeSettings(operationInfo, controllerNo, sceneInfo, currentInfo);
                case OperationSettingPage.OpeKind.ILLUMI_CONTROL:      // 調光制御
                    return RecvIlluminanceControlOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.HUMAN_SENSOR:     // 人感センサ
                    return RecvHumanSensorOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.CONTACT_FUNCTION:    // 接点機能
                    return RecvContactFunctionOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.RATED_POWER:   // 定格電力
                    return RecvRatedPowerOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.POWER_RESTORING:    // 停電復帰
                    return RecvPowerRestoringOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.DIMMING_SIGNAL:       // 調光信号
                    return RecvDimmingSignalOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.DATE_TIME:       // 日時
                    return RecvDateTimeOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.ADDRESS_GROUP:   // アドレス/グループ
                    return RecvAddressGroupOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.ALERT_DISPLAY:        // アラート表示
                    return RecvAlertDisplayOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.OTHER:        // その他
                    return RecvOtherOpeSettings(operationInfo, controllerNo);
                default:
                    // 想定外
                    return false;
            }
        }

        /// <summary>
        /// 光源出力の設定情報を受信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvDimmerOutputMode(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // One monitor call fills all three locals. The second and third bytes are
                // interpreted below according to the mode that comes back.
                LightingControl.DIMMER_OUTPUT_MODE outputMode = 0;
                byte iniIllumiCorrectionOn = 0;
                byte illumiVariation1 = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorDimmerOutputMode(ref outputMode, ref iniIllumiCorrectionOn, ref illumiVariation1, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorDimmerOutputMode(ref outputMode, ref iniIllumiCorrectionOn, ref illumiVariation1, controllerNo);
                }

                // DimmingOutputMode is stored before the mode is checked, so even an unrecognised
                // mode is kept in operationInfo while the method returns false.
                operationInfo.DimmingOutputMode = outputMode;
                switch (operationInfo.DimmingOutputMode)
                {
                    case LightingControl.DIMMER_OUTPUT_MODE.MODE_LIGHT_SOURCE_CONSTANT:
                        // A non-zero low nibble turns circuit 1 correction on, and a non-zero high
                        // nibble turns circuit 2 on. For example, 0x10 gives circuit 1 off and
                        // circuit 2 on, and 0x03 gives circuit 1 on. Any bit in a nibble counts,
                        // not only bits 0 and 4.
                        if ((iniIllumiCorrectionOn & 0x0F) != 0)
                        {
                            operationInfo.IsInitialIllumiCorrectionOn1 = true;  // 初期照度補正をON
                        }
                        else
                        {
                            operationInfo.IsInitialIllumiCorrectionOn1 = false;  // 初期照度補正をOFF
                        }
                        if ((iniIllumiCorrectionOn & 0xF0) != 0)
                        {
                            operationInfo.IsInitialIllumiCorrectionOn2 = true;  // 初期照度補正をON
                        }
                        else
                        {
                            operationInfo.IsInitialIllumiCorrectionOn2 = false;  // 初期照度補正をOFF
                        }
                        break;
                    case LightingControl.DIMMER_OUTPUT_MODE.MODE_LIGHT_COLOR_CONSTANT:
                        // Colour-constant mode reads BalanceRate from the same first byte the
                        // sender fills.
                        operationInfo.BalanceRate = iniIllumiCorrectionOn;
                        break;
                    case LightingControl.DIMMER_OUTPUT_MODE.MODE_VARIABLE_LUMINOUS_FLUX:
                        operationInfo.IllumiVariation1Deca = iniIllumiCorrectionOn;
                        operationInfo.IllumiVariation2Deca = illumiVariation1;
                        break;
                    // LN colour-constant mode carries nothing in these bytes; its colour values
                    // are read separately by RecvLEDColorTemp.
                    case LightingControl.DIMMER_OUTPUT_MODE.MODE_LN_COLOR_CONSTANT:
                        // とくになし
                        break;
                    default:
                        // An unknown mode, including NOT_OK, returns false without a message,
                        // because no exception is involved.
                        return false;
                }

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// LED色温度の設定情報を受信します
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvLEDColorTemp(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // White colour temperature is read and stored before the incandescent read, so a
                // failure on the second read leaves only WhiteColorTemp updated.
                ushort whiteColorTemp = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorWhiteColorTemp(ref whiteColorTemp, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorWhiteColorTemp(ref whiteColorTemp, controllerNo);
                }
                operationInfo.WhiteColorTemp = whiteColorTemp;

                ushort incanColorTemp = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorIncanColorTemp(ref incanColorTemp, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorIncanColorTemp(ref incanColorTemp, controllerNo);
                }
                operationInfo.IncanColorTemp = incanColorTemp;
                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 光源出力モード動作設定情報を受信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvDimmingOutputModeOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // Each sub-reader handles its own errors and shows its own message, so a false
                // here simply stops the sequence without a second dialog.
                if (RecvDimmerOutputMode(operationInfo, controllerNo) == false)
                {
                    return false;
                }

                if (RecvLEDColorTemp(operationInfo, controllerNo) == false)
                {
                    return false;
                }

                // After the two sub-readers, the method reads luminous flux, correction dimming
                // rate, correction period and the two operating times in sequence. Each value is
                // stored as soon as it arrives.
                ushort whiteLuminousFlux = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorWhiteLuminousFlux(ref whiteLuminousFlux, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorWhiteLuminousFlux(ref whiteLuminousFlux, controllerNo);
                }
                operationInfo.WhiteLuminousFlux = whiteLuminousFlux;

                ushort incanLuminousFlux = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorIncanLuminousFlux(ref incanLuminousFlux, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorIncanLuminousFlux(ref incanLuminousFlux, controllerNo);
                }
                operationInfo.IncanLuminousFlux = incanLuminousFlux;

                byte iniIllumiCorrectionDimmingRate = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorInitialIlluminationCorrectionDimmer(ref iniIllumiCorrectionDimmingRate, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorInitialIlluminationCorrectionDimmer(ref iniIllumiCorrectionDimmingRate, controllerNo);
                }
                operationInfo.IniIllumiCorrectionDimmingRateHalf = iniIllumiCorrectionDimmingRate;

                ushort iniIllumiCorrectionPeriod = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorInitialIlluminationCorrectionTime(ref iniIllumiCorrectionPeriod, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorInitialIlluminationCorrectionTime(ref iniIllumiCorrectionPeriod, controllerNo);
                }
                operationInfo.IniIllumiCorrectionPeriodDeca = iniIllumiCorrectionPeriod;

                ushort elapsedSwitchOnTime1 = 0;
                if (MainWindow.IsIRMode)
                {
                    // Circuit 1's operating time passes true as the trailing IR flag. Circuit 2's,
                    // the final read of the method, passes false.
                    MainWindow.lcirObj.MonitorOperatingTime(ref elapsedSwitchOnTime1, controllerNo, 1, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorOperatingTime(ref elapsedSwitchOnTime1, controllerNo, 1);
                }
                operationInfo.ElapsedOperatingTime1Deca = elapsedSwitchOnTime1;

                ushort elapsedSwitchOnTime2 = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorOperatingTime(ref elapsedSwitchOnTime2, controllerNo, 2, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorOperatingTime(ref elapsedSwitchOnTime2, controllerNo, 2);
                }
                operationInfo.ElapsedOperatingTime2Deca = elapsedSwitchOnTime2;

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 照度センサの設定情報を受信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <param name="sceneInfo">シーン設定情報</param>
        /// <param name="currentInfo">現在値情報</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvIlluminanceSensorOpeSettings(OperationInfo operationInfo, byte controllerNo, SceneInfo sceneInfo, CurrentInfo currentInfo)
        {
            try
            {
                // The method reads the sensitivity mode, the initial illumination and the MODE_A
                // target illumination first. It then reads the output mode, the colour data for
                // one mode only, circuit 1's current dimming rate and the measured illuminance.
                bool isSensitivitySettingModeSimple = false;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorSensitivitySettingMode(ref isSensitivitySettingModeSimple, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorSensitivitySettingMode(ref isSensitivitySettingModeSimple, controllerNo);
                }
                operationInfo.IsSensitivitySettingModeSimple = isSensitivitySettingModeSimple;

                ushort signalLevel = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorInitialIllumination(ref signalLevel, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorInitialIllumination(ref signalLevel, controllerNo);
                }
                operationInfo.InitialIlluminationLevel = signalLevel;

                ushort targetIllumiLevel = 0;
                bool isTargetMode = false;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorTargetIllumination(ref targetIllumiLevel, ref isTargetMode, LightingControl.SCENE_ID.MODE_A, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorTargetIllumination(ref targetIllumiLevel, ref isTargetMode, LightingControl.SCENE_ID.MODE_A, controllerNo);
                }
                // sceneInfo must be non-null. RecvOperationSettings defaults it to null, and a
                // null here raises NullReferenceException, which this method's catch shows in an
                // error box.
                sceneInfo.TargetIllumiLevel = targetIllumiLevel;

                // The output mode is read at this point because the colour reads below depend on
                // it. A false result stops the method, and RecvDimmerOutputMode has already shown
                // any error.
                if (RecvDimmerOutputMode(operationInfo, controllerNo) == false)
                {
                    return false;
                }

                // 光源出力モードにより分岐
                switch (operationInfo.DimmingOutputMode)
                {
                    // Only LN colour-constant mode reads the LED colour temperatures and the
                    // current colour temperature into currentInfo. Other modes go straight to the
                    // dimming rate.
                    case LightingControl.DIMMER_OUTPUT_MODE.MODE_LN_COLOR_CONSTANT:
                        if (RecvLEDColorTemp(operationInfo, controllerNo) == false)
                        {
                            return false;
                        }
                        ushort currentColorTemp = 0;
                        if (MainWindow.IsIRMode)
                        {
                            MainWindow.lcirObj.MonitorCurrentColorTemp(ref currentColorTemp, controllerNo, true);
                        }
                        else
                        {
                            Utility.IfPersistentConnectionIsClosedThenOpen();
                            MainWindow.lcObj.MonitorCurrentColorTemp(ref currentColorTemp, controllerNo);
                        }
                        // currentInfo must be non-null whenever this method runs, because
                        // CurrentDimmer1Half below is written in every mode.
                        currentInfo.CurrentColorTemp = currentColorTemp;
                        break;
                    default:
                        break;
                }

                byte currentDimmingRate1 = 0;
                if (MainWindow.IsIRMode)
                {
                    // Only circuit 1's current dimming rate is read, and it is stored in
                    // CurrentDimmer1Half.
                    MainWindow.lcirObj.MonitorCurrentDimmer(ref currentDimmingRate1, controllerNo, 1, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorCurrentDimmer(ref currentDimmingRate1, controllerNo, 1);
                }
                currentInfo.CurrentDimmer1Half = currentDimmingRate1;

                ushort measuredIllumi = 0;
                if (MainWindow.IsIRMode)
                {
                    // Measured illuminance is the final read and passes false as the trailing IR
                    // flag.
                    MainWindow.lcirObj.MonitorMeasuredIllumination(ref measuredIllumi, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorMeasuredIllumination(ref measuredIllumi, controllerNo);
                }
                operationInfo.MeasuredIllumi = measuredIllumi;

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 調光制御動作設定情報を受信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvIlluminanceControlOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // Daylight correction is read with true and chattering, the last read here, with
                // false. Each value is stored straight after its read.
                byte daylightCorrection = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorDaylightCorrection(ref daylightCorrection, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorDaylightCorrection(ref daylightCorrection, controllerNo);
                }
                operationInfo.DaylightCorrection = daylightCorrection;

                byte chattering = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorChattering(ref chattering, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorChattering(ref chattering, controllerNo);
                }
                operationInfo.Chattering = chattering;

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 人感センサの設定情報を受信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvHumanSensorOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // The reads follow the order of SendHumanSensorOpeSettings: the offset pair, then
                // the detection pair, then the unlit illuminance.
                byte humanSensorOffsetCenter = 0;
                byte humanSensorOffsetWidth = 0;
                // オフセット量
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorHumanSensorOffset(ref humanSensorOffsetCenter, ref humanSensorOffsetWidth, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorHumanSensorOffset(ref humanSensorOffsetCenter, ref humanSensorOffsetWidth, controllerNo);
                }
                operationInfo.HumanSensorOffsetCenter = humanSensorOffsetCenter;
                operationInfo.HumanSensorOffsetWidth = humanSensorOffsetWidth;

                byte humanSensorCondPulseWidth = 0;
                byte humanSensorCondNumberDetected = 0;
                // 検知回数, 検知条件パルス幅
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorPopcorn(ref humanSensorCondPulseWidth, ref humanSensorCondNumberDetected, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorPopcorn(ref humanSensorCondPulseWidth, ref humanSensorCondNumberDetected, controllerNo);
                }
                operationInfo.HumanSensorCondPulseWidthDeca = humanSensorCondPulseWidth;
                operationInfo.HumanSensorCondNumberDetected = humanSensorCondNumberDetected;

                ushort unlightingIllumi = 0;
                // 消灯照度
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorHumanSensorIllumination(ref unlightingIllumi, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorHumanSensorIllumination(ref unlightingIllumi, controllerNo);
                }
                operationInfo.UnlightingIllumi = unlightingIllumi;

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 接点機能の設定情報を受信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvContactFunctionOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // The locals start as separate mode, MODE_ON, positive logic and zero delay. The
                // first monitor call overwrites all four through ref.
                bool isCombination = false;
                LightingControl.CONTACT_MODE mode = LightingControl.CONTACT_MODE.MODE_ON;
                bool isLogicNegative = false;
                byte ventilatorDelayTime = 0;

                // 接点モード
                if (MainWindow.IsIRMode)
                {
                    // isCombination is still false at this point, so lastFlag stays true and the
                    // first IR read of contact 1 passes true.
                    bool lastFlag = true;
                    if (isCombination)
                    {
                        lastFlag = false;
                    }
                    MainWindow.lcirObj.MonitorContactMode(ref isCombination, ref mode, ref isLogicNegative, ref ventilatorDelayTime, controllerNo, 1, lastFlag);
                    if (isCombination && lastFlag)
                    {
                        // In combined mode contact 2 is not read, so contact 1 is read once more
                        // with false to close the IR batch.
                        MainWindow.lcirObj.MonitorContactMode(ref isCombination, ref mode, ref isLogicNegative, ref ventilatorDelayTime, controllerNo, 1, false);
                    }
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    // Outside IR mode no closing read is needed, and only contact 1 is read first.
                    MainWindow.lcObj.MonitorContactMode(ref isCombination, ref mode, ref isLogicNegative, ref ventilatorDelayTime, controllerNo, 1);
                }

                // The combination flag from the contact 1 read decides whether contact 2 is read
                // at all.
                operationInfo.IsContactCombination = isCombination;

                if (isCombination == true)  // 接点入力が複合モードの場合
                {
                    // Combined mode carries no delay, so both VentilatorDelayTime fields keep
                    // their previous values.
                    operationInfo.ContactModeCombi = mode;
                    operationInfo.IsLogicNegativeCombi = isLogicNegative;
                }
                else
                {
                    operationInfo.ContactMode1 = mode;
                    operationInfo.IsLogicNegative1 = isLogicNegative;
                    // Contact 1's values are stored before contact 2 is read, because the same
                    // locals are reused for the second read and would otherwise be overwritten.
                    operationInfo.VentilatorDelayTime1Deca = ventilatorDelayTime;

                    // 2回線目
                    if (MainWindow.IsIRMode)
                    {
                        // As the final IR read, contact 2 passes false.
                        MainWindow.lcirObj.MonitorContactMode(ref isCombination, ref mode, ref isLogicNegative, ref ventilatorDelayTime, controllerNo, 2, false);
                    }
                    else
                    {
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.MonitorContactMode(ref isCombination, ref mode, ref isLogicNegative, ref ventilatorDelayTime, controllerNo, 2);
                    }

                    operationInfo.ContactMode2 = mode;
                    operationInfo.IsLogicNegative2 = isLogicNegative;
                    operationInfo.VentilatorDelayTime2Deca = ventilatorDelayTime;
                }

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 定格電力の設定情報を受信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvRatedPowerOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // One local serves both circuits. Circuit 1's value is stored before the circuit 2
                // read overwrites it.
                ushort value = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorRatedPower(ref value, controllerNo, 1, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorRatedPower(ref value, controllerNo, 1);
                }
                operationInfo.RatedPower1 = value;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorRatedPower(ref value, controllerNo, 2, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorRatedPower(ref value, controllerNo, 2);
                }
                operationInfo.RatedPower2 = value;
                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 停電復帰の設定情報を受信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvPowerRestoringOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode)
                {
                    // Power restore mode is the only read here, so its IR flag is false.
                    bool isPowerRestoreModeAuto = false;
                    MainWindow.lcirObj.MonitorPowerRestoreMode(ref isPowerRestoreModeAuto, controllerNo, false);
                    operationInfo.IsPowerRestoreModeAuto = isPowerRestoreModeAuto;
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    bool isPowerRestoreModeAuto = false;
                    MainWindow.lcObj.MonitorPowerRestoreMode(ref isPowerRestoreModeAuto, controllerNo);
                    operationInfo.IsPowerRestoreModeAuto = isPowerRestoreModeAuto;
                }

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 調光信号の設定情報を受信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvDimmingSignalOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // The frequency is read with true and stored before the duty read, which passes
                // false as the last read.
                bool isFreq100Hz = false;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorPWMFrequency(ref isFreq100Hz, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorPWMFrequency(ref isFreq100Hz, controllerNo);
                }
                operationInfo.IsPWMFreq100Hz = isFreq100Hz;
                byte dutyHalf = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorDuty(ref dutyHalf, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorDuty(ref dutyHalf, controllerNo);
                }
                operationInfo.DimmSignalDutyHalf = dutyHalf;
                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 日時の設定情報を受信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvDateTimeOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // DateTime.MinValue and sbyte.MinValue are the values stored if the monitor calls
                // leave the ref arguments unchanged.
                DateTime controllerDateTime = DateTime.MinValue;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorDateTime(ref controllerDateTime, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorDateTime(ref controllerDateTime, controllerNo);
                }
                operationInfo.ControllerDateTime = controllerDateTime;

                sbyte timeCorrection = sbyte.MinValue;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorTimeCorrection(ref timeCorrection, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorTimeCorrection(ref timeCorrection, controllerNo);
                }
                operationInfo.TimeCorrection = timeCorrection;

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// アドレス/グループ設定情報を受信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvAddressGroupOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            // The two flags record how far the reads got, so the catch can tell a failed group
            // read from a failed address read.
            bool isAddressRecvSuccess = false;
            bool isGroupRecvSuccess = false;
            try
            {
                // アドレス
                if (MainWindow.IsIRMode)
                {
                    byte addressNo = 0;
                    // In IR mode the address is read from the device with a call that takes no
                    // controllerNo.
                    MainWindow.lcirObj.MonitorAddressNo(ref addressNo, true);
                    operationInfo.AddressNo = addressNo;
                }
                else
                {
                    // Outside IR mode the address is not read at all: controllerNo itself is
                    // stored as AddressNo, and no connection is opened for it.
                    operationInfo.AddressNo = controllerNo;
                }

                isAddressRecvSuccess = true;

                // グループ番号
                byte groupNo = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorGroupNo(ref groupNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    // The lcObj group read returns a status as well as possibly throwing. Any
                    // status other than SUCCESS returns false without a message and leaves GroupNo
                    // unchanged.
                    LightingControl.CONTROLLER_MONITOR_STATUS status = MainWindow.lcObj.MonitorGroup(ref groupNo, controllerNo, 1);
                    if (status != LightingControl.CONTROLLER_MONITOR_STATUS.SUCCESS)
                    {
                        return false;
                    }
                }
                operationInfo.GroupNo = groupNo;
                isGroupRecvSuccess = true;

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                // If the address was obtained and something afterwards threw, GroupNo becomes 0
                // and the method reports success without a message. Device-not-connected is
                // checked first and still returns false.
                if (isAddressRecvSuccess && !isGroupRecvSuccess)
                {
                    operationInfo.GroupNo = 0;
                    return true;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// アラート表示の設定情報を受信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvAlertDisplayOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // Alert display, buzzer and error status are read in that order. Only the error
                // read passes false in IR mode.
                bool isAlertDisplayOn = false;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorAlertDisplay(ref isAlertDisplayOn, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorAlertDisplay(ref isAlertDisplayOn, controllerNo);
                }
                operationInfo.IsAlertDisplayOn = isAlertDisplayOn;

                bool isBuzzerOn = false;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorBuzzer(ref isBuzzerOn, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorBuzzer(ref isBuzzerOn, controllerNo);
                }
                operationInfo.IsBuzzerOn = isBuzzerOn;

                LightingControl.ERROR_STATUS statuses = 0;

                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorErrorInfo(ref statuses, controllerNo, false);
                } 
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorErrorInfo(ref statuses, controllerNo);
                }
                operationInfo.ErrorStatuses = statuses;

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// その他の設定情報を受信します。
        /// </summary>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvOtherOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // Gain and value come from one request and are stored together.
                byte illumiSensorGain = 0;
                byte illumiSensorValue = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorSensorGainAndVal(ref illumiSensorGain, ref illumiSensorValue, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorSensorGainAndVal(ref illumiSensorGain, ref illumiSensorValue, controllerNo);
                }
                operationInfo.IllumiSensorGain = illumiSensorGain;
                operationInfo.IllumiSensorValue = illumiSensorValue;

                byte controList = 0;
                byte protoVer = 0;
                byte softVer = 0;
                // The three version bytes go into ControllerVersion indexes 0 to 2, so that array
                // must already hold at least three slots.
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorVersionInfo(ref controList, ref protoVer, ref softVer, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorVersionInfo(ref controList, ref protoVer, ref softVer, controllerNo);
                }
                operationInfo.ControllerVersion[0] = controList;
                operationInfo.ControllerVersion[1] = protoVer;
                operationInfo.ControllerVersion[2] = softVer;

                // Human sensor status starts as NOT_OK and is the final IR read, passed with
                // false.
                LightingControl.HUMAN_SENSOR_STATUS sensorStatus = LightingControl.HUMAN_SENSOR_STATUS.NOT_OK;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorHumanSensorStatus(ref sensorStatus, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorHumanSensorStatus(ref sensorStatus, controllerNo);
                }
                operationInfo.HumanSensorStatus = sensorStatus;

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        #endregion

        #region シーン　送受信

        /// <summary>
        /// シーン設定情報を送信します。
        /// </summary>
        /// <param name="sceneInfo">シーン設定情報</param>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="sceneId">シーンID</param>
        /// <param name="controllerNo">コントローラ番号（個別モードに使用）</param>
        /// <param name="groupNo">グループ番号（グループモードに使用）</param>
        /// <param name="isGroup">個別/グループモード（FLASE:個別、TRUE:グループ）</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendSceneSettings(SceneInfo sceneInfo, OperationInfo operationInfo, byte sceneId, byte controllerNo, byte groupNo = 0, bool isGroup = false)
        {
            // In demo mode no scene value is sent.
            if (CommonDef.isDemoModeFlag == true)  // デモモード
            {
                return true;
            }

            // Only one addressing value is kept: group mode sets controllerNo to 0 and individual
            // mode sets groupNo to 0, so every later call gets 0 in the unused slot. For example,
            // isGroup true with controller 5 and group 3 sends controller 0 and group 3.
            if (isGroup)  // グループ
            {
                controllerNo = 0;
            }
            else
            {
                groupNo = 0;
            }

            // The target illumination or dimming values are sent first by their own method, which
            // shows its own error. On false, this method stops before any limit or fade value is
            // sent.
            if (!SendIlluminationOrDimmerSettings(sceneInfo, operationInfo, sceneId, controllerNo, groupNo, isGroup))
            {
                return false;
            }

            // 目標混合比は光源出力モード可変光束調光のみ

            try
            {
                // In IR mode the maximum and minimum are first sent as the fixed 200 and 0, then
                // as the scene's own MaxDimmingRateHalf and MinDimmingRateHalf. The lcObj path
                // uses the same order.
                if (MainWindow.IsIRMode)
                {
                    // [最大点灯] ＝ 200（未使用）
                    MainWindow.lcirObj.SetMaxDimmer(200, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                    // [最小点灯] ＝ 0（未使用）
                    MainWindow.lcirObj.SetMinDimmer(0, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                    // [最大調光量(RelativePower)]
                    MainWindow.lcirObj.SetMaxDimmer(sceneInfo.MaxDimmingRateHalf, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                    // [最小調光量(RelativePower)]
                    MainWindow.lcirObj.SetMinDimmer(sceneInfo.MinDimmingRateHalf, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                    // [フェードイン時間]
                    MainWindow.lcirObj.SetFadeIn(sceneInfo.FadeinTime, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                    // [フェードアウト時間]
                    MainWindow.lcirObj.SetFadeOut(sceneInfo.FadeoutTime, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                    // [色温度]
                    MainWindow.lcirObj.SetColorTemp(sceneInfo.ColorTemparature, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);

                    // Human-sensor items are sent over IR only when CGI reports controller type 0
                    // or ILLUMI_HUMAN_SENSOR. The lcObj path below sends them for every controller
                    // type.
                    var controllerType = CGI.GetControllerInfo().CntlType;
                    if (controllerType == 0 || controllerType == ControllerInfo.CNTL_TYPE.ILLUMI_HUMAN_SENSOR)
                    {
                        // 人感センサがOFFの時の動作
                        MainWindow.lcirObj.SetNoneDimmer(sceneInfo.DimmRateDurAbsence, sceneInfo.HumanSensorMode, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                        // [人感保持時間]
                        MainWindow.lcirObj.SetHumanSensorHoldingTime(sceneInfo.HumanSensorHoldingTimeDeca, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                        // [人感OFF時フェード]
                        MainWindow.lcirObj.SetNoneFade(sceneInfo.FadeTimeDurAbsence, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                        // [消灯遅延時間]
                        MainWindow.lcirObj.SetOffDelay(sceneInfo.OffDelayTimeDeca, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                    }
                }
                else
                {
                    // The connection guard runs once for the whole non-IR sequence. Here the
                    // colour temperature is sent last, after the human-sensor items, while the IR
                    // path sends it before them.
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    // [最大点灯] ＝ 200（未使用）
                    MainWindow.lcObj.SetMaxDimmer(200, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    // [最小点灯] ＝ 0（未使用）
                    MainWindow.lcObj.SetMinDimmer(0, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    // [最大調光量(RelativePower)]
                    MainWindow.lcObj.SetMaxDimmer(sceneInfo.MaxDimmingRateHalf, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    // [最小調光量(RelativePower)]
                    MainWindow.lcObj.SetMinDimmer(sceneInfo.MinDimmingRateHalf, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    // [フェードイン時間]
                    MainWindow.lcObj.SetFadeIn(sceneInfo.FadeinTime, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    // [フェードアウト時間]
                    MainWindow.lcObj.SetFadeOut(sceneInfo.FadeoutTime, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    // 人感センサがOFFの時の動作
                    MainWindow.lcObj.SetNoneDimmer(sceneInfo.DimmRateDurAbsence, sceneInfo.HumanSensorMode, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    // [人感保持時間]
                    MainWindow.lcObj.SetHumanSensorHoldingTime(sceneInfo.HumanSensorHoldingTimeDeca, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    // [人感OFF時フェード]
                    MainWindow.lcObj.SetNoneFade(sceneInfo.FadeTimeDurAbsence, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    // [消灯遅延時間]
                    MainWindow.lcObj.SetOffDelay(sceneInfo.OffDelayTimeDeca, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    // [色温度]
                    MainWindow.lcObj.SetColorTemp(sceneInfo.ColorTemparature, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                }

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 目標照度または出力モードを送信します。
        /// </summary>
        /// <param name="sceneInfo">シーン設定情報</param>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="sceneId">シーンID</param>
        /// <param name="controllerNo">コントローラ番号（個別モードに使用）</param>
        /// <param name="groupNo">グループ番号（グループモードに使用）</param>
        /// <param name="isGroup">個別/グループモード（FLASE:個別、TRUE:グループ）</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendIlluminationOrDimmerSettings(SceneInfo sceneInfo, OperationInfo operationInfo, byte sceneId, byte controllerNo, byte groupNo, bool isGroup)
        {
            try
            {
                // There are three cases. With the sensor on and illuminance mode set, target
                // illumination is sent. With the sensor on without illuminance mode, or with the
                // sensor off, target dimming 1 is sent. In individual mode target dimming 2
                // follows, except that with illuminance mode it is sent only for the
                // light-source-constant or NOT_OK output modes.
                if (sceneInfo.IsIllumiSensorOn)
                {
                    if (sceneInfo.IsTargetModeIllumiLevel)
                    {
                        // [目標照度(Illumination)]
                        if (MainWindow.IsIRMode)
                        {
                            MainWindow.lcirObj.SetTargetIllumination(sceneInfo.TargetIllumiLevel, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                        }
                        else
                        {
                            Utility.IfPersistentConnectionIsClosedThenOpen();
                            MainWindow.lcObj.SetTargetIllumination(sceneInfo.TargetIllumiLevel, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                        }
                        // Group mode never sends target dimming 2. In individual mode it is sent
                        // only for the two output modes listed, so for other modes only the
                        // illumination target reaches the device.
                        if (!isGroup)
                        {
                            switch (operationInfo.DimmingOutputMode)
                            {
                                case LightingControl.DIMMER_OUTPUT_MODE.MODE_LIGHT_SOURCE_CONSTANT:             // 光源定出力
                                case LightingControl.DIMMER_OUTPUT_MODE.NOT_OK:     // 光源出力未取得値
                                    // [目標調光量]  色温度は入力しない
                                    if (MainWindow.IsIRMode)
                                    {
                                        // Target dimming 2 always passes group number 0, because
                                        // it is sent only in individual mode.
                                        MainWindow.lcirObj.SetTargetDimmer2(sceneInfo.TargetDimmRate2Half, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, 0, isGroup, false);
                                    }
                                    else
                                    {
                                        Utility.IfPersistentConnectionIsClosedThenOpen();
                                        MainWindow.lcObj.SetTargetDimmer2(sceneInfo.TargetDimmRate2Half, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, 0, isGroup);
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // With the sensor on but illuminance mode off, dimming 1 is sent and, in
                        // individual mode, dimming 2 as well, whatever the output mode.
                        if (MainWindow.IsIRMode)
                        {
                            // [目標調光量(RelativePower)]
                            MainWindow.lcirObj.SetTargetDimmer1(sceneInfo.TargetDimmRate1Half, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                        }
                        else
                        {
                            // [目標調光量(RelativePower)]
                            Utility.IfPersistentConnectionIsClosedThenOpen();
                            MainWindow.lcObj.SetTargetDimmer1(sceneInfo.TargetDimmRate1Half, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                        }
                        if (!isGroup)
                        {
                        if (MainWindow.IsIRMode)
                        {
                            // [目標調光量(Color Temperature)]
                            MainWindow.lcirObj.SetTargetDimmer2(sceneInfo.TargetDimmRate2Half, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, 0, isGroup, false);
                        }
                        else
                        { 
                            // [目標調光量(Color Temperature)]
                            Utility.IfPersistentConnectionIsClosedThenOpen();
                            MainWindow.lcObj.SetTargetDimmer2(sceneInfo.TargetDimmRate2Half, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, 0, isGroup);                        
                        }
                        }
                    }
                }
                else
                {
                    // With the sensor off, the same requests as the sensor-on dimming case are
                    // sent. IsIllumiSensorOn is still passed, so each call receives false for it.
                    if (MainWindow.IsIRMode)
                    {
                        // [目標調光量(RelativePower)]
                        MainWindow.lcirObj.SetTargetDimmer1(sceneInfo.TargetDimmRate1Half, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                    }
                    else
                    {
                        // [目標調光量(RelativePower)]
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.SetTargetDimmer1(sceneInfo.TargetDimmRate1Half, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    }
                    if (!isGroup)
                    {
                        if (MainWindow.IsIRMode)
                        {
                            MainWindow.lcirObj.SetTargetDimmer2(sceneInfo.TargetDimmRate2Half, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, 0, isGroup, false);
                        }
                        else
                        {
                            Utility.IfPersistentConnectionIsClosedThenOpen();
                            MainWindow.lcObj.SetTargetDimmer2(sceneInfo.TargetDimmRate2Half, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, 0, isGroup);
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// シーン設定情報を受信します。
        /// </summary>
        /// <param name="sceneInfo">シーン設定情報</param>
        /// <param name="operationInfo">動作設定情報</param>
        /// <param name="sceneId">シーンID</param>
        /// <param name="controllerNo">コントローラ番号（個別モードに使用）</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvSceneSettings(SceneInfo sceneInfo, OperationInfo operationInfo, byte sceneId, byte controllerNo)
        {
            // In demo mode both sceneInfo and operationInfo are left unchanged.
            if (CommonDef.isDemoModeFlag == true)  // デモモード
            {
                return true;
            }

            try
            {
                // The sensor flag from the target illumination read is stored in sceneInfo before
                // the target dimming read reuses the same local.
                ushort targetIllumi = 0;
                bool isIlluSensorOn = false;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorTargetIllumination(ref targetIllumi, ref isIlluSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorTargetIllumination(ref targetIllumi, ref isIlluSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.TargetIllumiLevel = targetIllumi;
                sceneInfo.IsIllumiSensorOn = isIlluSensorOn;

                byte targetDimmDeliRate1 = 0;
                byte targetDimmDeliRate2 = 0;
                if (MainWindow.IsIRMode)
                {
                    // TargetDimmRate1Half and TargetDimmRate2Half come back from a single request
                    // and are stored together.
                    MainWindow.lcirObj.MonitorTargetDimmer(ref targetDimmDeliRate1, ref targetDimmDeliRate2, ref isIlluSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorTargetDimmer(ref targetDimmDeliRate1, ref targetDimmDeliRate2, ref isIlluSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.TargetDimmRate1Half = targetDimmDeliRate1;
                sceneInfo.TargetDimmRate2Half = targetDimmDeliRate2;

                // Each remaining scene value is read for the same sceneId cast to SCENE_ID and
                // stored straight after its read, so a failure leaves the earlier values updated.
                byte maxDimmingRate = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorMaxDimmer(ref maxDimmingRate, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorMaxDimmer(ref maxDimmingRate, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.MaxDimmingRateHalf = maxDimmingRate;

                byte minDimmingRate = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorMinDimmer(ref minDimmingRate, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorMinDimmer(ref minDimmingRate, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.MinDimmingRateHalf = minDimmingRate;

                byte fadeInTime = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorFadeIn(ref fadeInTime, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorFadeIn(ref fadeInTime, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.FadeinTime = fadeInTime;

                byte fadeOutTime = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorFadeOut(ref fadeOutTime, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorFadeOut(ref fadeOutTime, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.FadeoutTime = fadeOutTime;

                // The absence dimming rate and the human sensor mode come back together, in the
                // same way SetNoneDimmer sends them together.
                byte noneDimmingRateHalf = 0;
                LightingControl.HUMAN_SENSOR_MODE humanSensorMode = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorNoneDimmer(ref noneDimmingRateHalf, ref humanSensorMode, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorNoneDimmer(ref noneDimmingRateHalf, ref humanSensorMode, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.DimmRateDurAbsence = noneDimmingRateHalf;
                sceneInfo.HumanSensorMode = humanSensorMode;

                byte humanSensorHoldingTime = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorHumanSensorHoldingTime(ref humanSensorHoldingTime, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorHumanSensorHoldingTime(ref humanSensorHoldingTime, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.HumanSensorHoldingTimeDeca = humanSensorHoldingTime;

                byte noneFadeTime = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorNoneFade(ref noneFadeTime, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorNoneFade(ref noneFadeTime, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.FadeTimeDurAbsence = noneFadeTime;

                byte offDelayTime = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorOffDelay(ref offDelayTime, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorOffDelay(ref offDelayTime, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.OffDelayTimeDeca = offDelayTime;

                // The colour temperature is read as a ushort and stored in ColorTemparature.
                ushort colorTemp = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorColorTemp(ref colorTemp, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorColorTemp(ref colorTemp, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.ColorTemparature = colorTemp;

                // 光源出力モード
                LightingControl.DIMMER_OUTPUT_MODE dimmerOutputMode = LightingControl.DIMMER_OUTPUT_MODE.NOT_OK;
                // The output mode is read last, with false as its IR flag. Only the mode is
                // stored, and it goes into operationInfo, where SendIlluminationOrDimmerSettings
                // reads DimmingOutputMode.
                byte illumiVariation1 = 0;
                byte illumiVariation2 = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorDimmerOutputMode(ref dimmerOutputMode, ref illumiVariation1, ref illumiVariation2, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorDimmerOutputMode(ref dimmerOutputMode, ref illumiVariation1, ref illumiVariation2, controllerNo);
                }
                operationInfo.DimmingOutputMode = dimmerOutputMode;
                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        #endregion

        #region スケジュール　送受信

        /// <summary>
        /// スケジュールパターンを送信します。
        /// </summary>
        /// <param name="scheduleInfo">スケジュール情報</param>
        /// <param name="scheduleIndex">スケジュール番号</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendSchedulePatternSettings(ScheduleInfo scheduleInfo, byte scheduleIndex, byte controllerNo)
        {
            // In demo mode neither the schedule mode nor any pattern point is sent.
            if (CommonDef.isDemoModeFlag == true)  // デモモード
            {
                return true;
            }

            try
            {
                // スケジュールモード
                if (MainWindow.IsIRMode)
                {
                    // The schedule mode, timer or not, is sent without scheduleIndex, before any
                    // pattern data.
                    MainWindow.lcirObj.SetScheduleMode(scheduleInfo.IsScheduleModeTimer, controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.SetScheduleMode(scheduleInfo.IsScheduleModeTimer, controllerNo);
                }

                // scheduleIndex is a zero-based index into this list. An index past the end throws
                // ArgumentOutOfRangeException, which the catch shows in an error box.
                List<SchedulePatternInfo> schedulePatternInfos = scheduleInfo.GetSchedulePatternInfos();

                // パターンクリア
                if (MainWindow.IsIRMode)
                {
                    // The device pattern number is scheduleIndex + 1, so index 0 clears pattern 1.
                    // The clear comes before the writes, and empty points are not written
                    // afterwards.
                    MainWindow.lcirObj.ClearSchedulePattern((byte)(scheduleIndex + 1), controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.ClearSchedulePattern((byte)(scheduleIndex + 1), controllerNo);
                }

                // Exactly ten points are handled per pattern, numbered 1 to 10 on the device, so
                // TimeSchedules must hold at least ten entries.
                for (int i = 0; i < 10; i++)  // パターン個数はそれぞれ10ポイント
                {
                    TimeSchedule timeSchedule = schedulePatternInfos[scheduleIndex].TimeSchedules[i];    // パターンデータ

                    // A point with no time is skipped, so its slot is not written after the clear.
                    // Only the hour and minute of a set time are sent; the date part is ignored.
                    if (timeSchedule.Time != null)
                    {
                        if (MainWindow.IsIRMode)
                        {
                            // Hour and minute are cast to byte. For example, 07:30 sends 7 and 30
                            // together with the point's SceneId.
                            MainWindow.lcirObj.SetSchedulePattern((byte)(scheduleIndex + 1), (byte)(i + 1), (byte)timeSchedule.Time.Value.Hour, (byte)timeSchedule.Time.Value.Minute, timeSchedule.SceneId, controllerNo, false);
                        }
                        else
                        {
                            Utility.IfPersistentConnectionIsClosedThenOpen();
                            MainWindow.lcObj.SetSchedulePattern((byte)(scheduleIndex + 1), (byte)(i + 1), (byte)timeSchedule.Time.Value.Hour, (byte)timeSchedule.Time.Value.Minute, timeSchedule.SceneId, controllerNo);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// スケジュールパターンを受信します。
        /// </summary>
        /// <param name="scheduleInfo">スケジュール情報</param>
        /// <param name="scheduleIndex">スケジュール番号</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvSchedulePatternSettings(ScheduleInfo scheduleInfo, byte scheduleIndex, byte controllerNo)
        {
            if (CommonDef.isDemoModeFlag == true)  // デモモード
            {
                return true;
            }

            try
            {
                // スケジュールモード
                bool isScheduleModeTimer = false;
                if (MainWindow.IsIRMode)
                {
                    // The mode is read first with true, and only the last of the ten pattern reads
                    // passes false.
                    MainWindow.lcirObj.MonitorScheduleMode(ref isScheduleModeTimer, controllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorScheduleMode(ref isScheduleModeTimer, controllerNo);
                }
                scheduleInfo.IsScheduleModeTimer = isScheduleModeTimer;

                List<SchedulePatternInfo> schedulePatternInfos = scheduleInfo.GetSchedulePatternInfos();

                // パターン数分
                for (int i = 0; i < 10; i++)
                {
                    // Each of the ten points is overwritten in place in the TimeSchedule objects
                    // that scheduleInfo already holds.
                    TimeSchedule timeSchedule = schedulePatternInfos[scheduleIndex].TimeSchedules[i];    // パターンデータ

                    // scheduleTime starts as null and sceneId as MODE_A, so a point that the
                    // monitor leaves unset is stored with no time and scene A.
                    DateTime? scheduleTime = null;
                    LightingControl.SCENE_ID sceneId = LightingControl.SCENE_ID.MODE_A;

                    if (CommonDef.isDemoModeFlag == true)  // デモモード
                    {
                        timeSchedule.Time = scheduleTime;
                        timeSchedule.SceneId = sceneId;
                    }
                    else
                    {
                        if (MainWindow.IsIRMode)
                        {
                            bool lastFlag = true;
                            // Point 10, where i is 9, is the final read and passes false.
                            if (i == 9)
                            {
                                lastFlag = false;
                            }
                            MainWindow.lcirObj.MonitorSchedulePattern(ref scheduleTime, ref sceneId, (byte)(scheduleIndex + 1), (byte)(i + 1), controllerNo, lastFlag);
                        }
                        else
                        {
                            Utility.IfPersistentConnectionIsClosedThenOpen();
                            MainWindow.lcObj.MonitorSchedulePattern(ref scheduleTime, ref sceneId, (byte)(scheduleIndex + 1), (byte)(i + 1), controllerNo);
                        }

                        timeSchedule.Time = scheduleTime;
                        timeSchedule.SceneId = sceneId;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 曜日スケジュールを送信します。
        /// </summary>
        /// <param name="scheduleInfo">スケジュール情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendWeekScheduleSettings(ScheduleInfo scheduleInfo, byte controllerNo)
        {
            if (CommonDef.isDemoModeFlag == true)  // デモモード
            {
                return true;
            }

            try
            {
                // Seven entries are sent, so WeekSchedules must hold at least seven. Each entry
                // sends its own DayOfWeek rather than the loop index.
                for (int i = 0; i < 7; i++)
                {
                    WeekSchedule weekSchedule = scheduleInfo.WeekSchedules[i];

                    if (MainWindow.IsIRMode)
                    {
                        bool lastFlag = true;
                        // The seventh entry is the last request and is the only one in this loop
                        // that passes false over IR.
                        if (i == 6)
                        {
                            lastFlag = false;
                        }
                        MainWindow.lcirObj.SetWeekSchedule(weekSchedule.ScheduleId, weekSchedule.DayOfWeek, controllerNo, lastFlag);
                    }
                    else
                    {
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.SetWeekSchedule(weekSchedule.ScheduleId, weekSchedule.DayOfWeek, controllerNo);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }


        /// <summary>
        /// 曜日スケジュールを受信します。
        /// </summary>
        /// <param name="scheduleInfo">スケジュール情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvWeekScheduleSettings(ScheduleInfo scheduleInfo, byte controllerNo)
        {
            if (CommonDef.isDemoModeFlag == true)  // デモモード
            {
                return true;
            }

            try
            {
                for (int i = 0; i < 7; i++)
                {
                    // Each day starts as NOT_OK, which is stored if the read leaves it unchanged.
                    LightingControl.SCHEDULE_ID scheduleId = LightingControl.SCHEDULE_ID.NOT_OK;
                    if (MainWindow.IsIRMode)
                    {
                        bool lastFlag = true;
                        if (i == 6)
                        {
                            lastFlag = false;
                        }
                        // The loop index 0 to 6 is cast straight to DAY_OF_WEEK_ID. Day i is
                        // requested as the value numbered i, and the result is stored in
                        // WeekSchedules[i], with the seventh read passing false.
                        MainWindow.lcirObj.MonitorWeekSchedule(ref scheduleId, (LightingControl.DAY_OF_WEEK_ID)((byte)i), controllerNo, lastFlag);
                    }
                    else
                    {
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.MonitorWeekSchedule(ref scheduleId, (LightingControl.DAY_OF_WEEK_ID)((byte)i), controllerNo);
                    }
                    // Only ScheduleId is updated; each entry's DayOfWeek is left as it was.
                    scheduleInfo.WeekSchedules[i].ScheduleId = scheduleId;
                }
                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// 特定日スケジュールを送信します。
        /// </summary>
        /// <param name="scheduleInfo">スケジュール情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool SendYearScheduleSettings(ScheduleInfo scheduleInfo, byte controllerNo)
        {
            if (CommonDef.isDemoModeFlag == true)  // デモモード
            {
                return true;
            }

            try
            {
                // The list is sorted before sending, so the day numbers follow sorted order, not
                // the order in which entries were added.
                scheduleInfo.SortSpecificDayList();

                // 年間スケジュール日付クリア
                if (MainWindow.IsIRMode)
                {
                    // The clear comes first, and only the days still in the list are written after
                    // it.
                    MainWindow.lcirObj.ClearSpecificDays(controllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.ClearSpecificDays(controllerNo);
                }
                // dayNumber starts at 1 and goes up by one per entry, so a three-day list writes
                // slots 1, 2 and 3. It is a byte, and RecvYearScheduleSettings reads back only
                // slots 1 to 30.
                byte dayNumber = 1;
                foreach (SpecificDay specificDay in scheduleInfo.SpecificDayList)
                {
                    // 年間スケジュール日付設定
                    if (MainWindow.IsIRMode)
                    {
                        // Only the month and day of SpecificDate are sent; the year is dropped.
                        MainWindow.lcirObj.SetSpecificDay(specificDay.ScheduleNo, dayNumber, (byte)specificDay.SpecificDate.Month, (byte)specificDay.SpecificDate.Day, controllerNo, false);
                    }
                    else
                    {
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.SetSpecificDay(specificDay.ScheduleNo, dayNumber, (byte)specificDay.SpecificDate.Month, (byte)specificDay.SpecificDate.Day, controllerNo);
                    }
                    dayNumber++;
                }
                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }


        /// <summary>
        /// 特定日スケジュールを受信します。
        /// </summary>
        /// <param name="scheduleInfo">スケジュール情報</param>
        /// <param name="controllerNo">コントローラ番号</param>
        /// <returns>処理に成功すれば、TRUE。失敗すれば、FALSE。</returns>
        public static bool RecvYearScheduleSettings(ScheduleInfo scheduleInfo, byte controllerNo)
        {
            if (CommonDef.isDemoModeFlag == true)  // デモモード
            {
                return true;
            }

            try
            {
                // The local list is emptied before the reads, so a failure part-way leaves only
                // the days read so far.
                scheduleInfo.ClearSpecificDayList();

                // All 30 slots are read, numbered 1 to 30, and the thirtieth passes false over IR.
                for (int i = 0; i < 30; i++)  // 年間スケジュールの最大個数
                {
                    DateTime? specificDate = null;
                    byte scheduleNo = 0;
                    if (MainWindow.IsIRMode)
                    {
                        bool lastFlag = true;
                        if (i == 29)
                        {
                            lastFlag = false;
                        }
                        MainWindow.lcirObj.MonitorSpecificDay(ref specificDate, ref scheduleNo, (byte)(i + 1), controllerNo, lastFlag);
                    }
                    else
                    {
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.MonitorSpecificDay(ref specificDate, ref scheduleNo, (byte)(i + 1), controllerNo);
                    }

                    // A slot whose read leaves the date null is skipped, so the list holds only
                    // slots that returned a date, in slot order.
                    if (specificDate != null)
                    {
                        if (specificDate.HasValue)
                        {
                            scheduleInfo.AddSpecificDay(specificDate.Value, scheduleNo);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        #endregion
    }
}
