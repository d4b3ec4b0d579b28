/*
 * Sends lighting controller settings from the app's info objects to a controller, and reads them
 * back into those objects. Each call addresses one controller number, or a group for scenes. Each
 * operation picks its transport from the static MainWindow.IsIRMode flag: MainWindow.lcirObj in IR
 * mode, otherwise MainWindow.lcObj after Utility.IfPersistentConnectionIsClosedThenOpen. The
 * top-level methods return true at once when CommonDef.isDemoModeFlag is set. Otherwise they
 * dispatch by item name or page kind to per-page methods, which catch exceptions, return false and
 * show a message box unless Utility.IsDeviceNotConnectedException matches. Most IR reads pass a
 * trailing flag that is true while more reads follow and false on the last one, and some of these
 * sequences run through helper methods, so call order matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using NORDERIX.MILCOSComm;

namespace EvbeVik
{
    /// <summary>
    /// Has no fields: every member is static, and the only state they share is MainWindow's static
    /// mode flag and controller objects and CommonDef's demo flag.
    /// </summary>
    class SendRecv
    {
        /// <summary>
        /// Sending section of wireless settings
        /// </summary>
        /// <param name="controllerNo">Controller number (mechanical address)</param>
        /// <param name="strItem">Setting item. If it is empty, nothing is sent.</param>
        /// <returns></returns>
        public static bool SendWirelessSettings(byte controllerNo, string strItem = null)
        {
            // Simulation flag setting
            if (CommonDef.isDemoModeFlag)
            {
                // In demo mode no controller is contacted and success is reported, whatever
                // strItem holds.
                return true;
            }

            // Set only specific items
            if (string.IsNullOrEmpty(strItem))
            {
                // A null or empty item returns false before anything is sent and without showing
                // any message.
                return false;
            }
            // The item name picks exactly one send; errors from it are handled inside
            // SendSpecificWirelessSetting, so this method never sees an exception from the send.
            return SendSpecificWirelessSetting(controllerNo, strItem);
        }
        /// <summary>
        /// Has no demo-mode check of its own, so calling it directly contacts the controller even
        /// when CommonDef.isDemoModeFlag is set; only SendWirelessSettings applies that check.
        /// </summary>
        public static bool SendSpecificWirelessSetting(byte controllerNo, string strItem)
        {
            try
            {
                // Item names are matched exactly and case-sensitively by the string switch;
                // "SystemIDDelivery" and "WirelessSettingInit" are the only accepted values.
                switch (strItem)
                {
                    case "SystemIDDelivery"     : SendSetSystemIDDelivery(controllerNo);        break;
                    case "WirelessSettingInit"  : SendSetWirelessSettingInit(controllerNo);     break;
                    // An unknown item name returns false before any transport is touched, and no
                    // message box is shown for it.
                    default                     : return false;
                }
                // Reached only when the chosen private helper returned without throwing, since
                // those helpers rethrow every exception to here.
                return true;
            }
            catch (Exception e)
            {
                // Exceptions that Utility.IsDeviceNotConnectedException recognises end the call
                // with false and no dialog, so a missing device does not produce an error box
                // here.
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                // Any other exception has its Message shown as an error box, and false is returned
                // as well, so the return value alone does not tell the two failure kinds apart.
                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }
        /// <summary>
        /// SystemID distribution
        /// </summary>
        /// <param name="controllerNo">Controller number (mechanical address)</param>
        private static void SendSetSystemIDDelivery(byte controllerNo)
        {
            // The catch only rethrows, so any exception from either transport reaches the caller's
            // handler in SendSpecificWirelessSetting unchanged, where it is classified and
            // possibly shown.
            try
            {
                // IsIRMode is read on every call rather than cached, so switching the mode between
                // calls changes which controller object receives the next command.
                if (MainWindow.IsIRMode == true)
                {
                    // The IR call takes the controller number plus a trailing flag, passed false
                    // here as in the other single-item sends.
                    MainWindow.lcirObj.SetSystemIDDelivery(true, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    // The wired overload has no trailing flag; the helper called just above runs
                    // first, as on every wired branch in this class.
                    MainWindow.lcObj.SetSystemIDDelivery(true, controllerNo);
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Initialization of wireless settings
        /// </summary>
        /// <param name="controllerNo">Controller number (mechanical address)</param>
        private static void SendSetWirelessSettingInit(byte controllerNo)
        {
            // Same structure as SendSetSystemIDDelivery: choose the transport, send one command,
            // and let any exception propagate to SendSpecificWirelessSetting.
            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    // Single IR command, so the trailing flag is false.
                    MainWindow.lcirObj.SetWirelessSettingInit(true, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    // Sent only after the persistent-connection helper has run, matching every
                    // other wired call.
                    MainWindow.lcObj.SetWirelessSettingInit(true, controllerNo);
                }
            }
            catch
            {
                // Rethrown unchanged so that SendSpecificWirelessSetting decides whether the user
                // sees an error.
                throw;
            }
        }
 
        /// <summary>
        /// Reception part of wireless setting
        /// </summary>
        /// <param name="controllerSystemID">Controller system ID</param>
        /// <param name="controllerNo">Controller number (mechanical address)</param>
        /// <returns></returns>
        public static bool RecvWirelessSettings(byte[] controllerSystemID, byte controllerNo)
        {
            // Simulation flag setting
            if (CommonDef.isDemoModeFlag)
            {
                // In demo mode controllerSystemID is left exactly as the caller passed it, and
                // true is returned.
                return true;
            }

            // Unlike most public methods here, this try block rethrows, so a failed read reaches
            // the caller as an exception and no message box is shown by this method.
            try
            {
                // The four locals start at byte.MaxValue, but they are out arguments below, so a
                // read that returns normally always assigns all four before they are copied.
                byte systemID0 = byte.MaxValue;
                byte systemID1 = byte.MaxValue;
                byte systemID2 = byte.MaxValue;
                byte systemID3 = byte.MaxValue;

                // Get system ID
                if (MainWindow.IsIRMode == true)
                {
                    // The system ID comes back in one IR read, so the trailing flag is false.
                    MainWindow.lcirObj.MonitorControllerSystemID(out systemID0, out systemID1, out systemID2, out systemID3, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    // The wired read returns the same four bytes; the caller's array is written
                    // only after this read returns, so a failed read leaves it untouched.
                    MainWindow.lcObj.MonitorControllerSystemID(out systemID0, out systemID1, out systemID2, out systemID3, controllerNo);
                }

                // Set system ID
                controllerSystemID[0] = systemID0;
                // controllerSystemID must have at least four elements; indices 0 to 3 receive the
                // bytes in read order, and a shorter array throws IndexOutOfRangeException, which
                // the catch passes on.
                controllerSystemID[1] = systemID1;
                controllerSystemID[2] = systemID2;
                controllerSystemID[3] = systemID3;

                // True means the read and all four copies succeeded; failure is reported only by
                // exception, never by a false return.
                return true;
            }
            catch
            {
                // Rethrows without change, so callers must handle both controller errors and array
                // errors themselves.
                throw;
            }
        }

        

        /// <summary>
        /// Communication settings transmission section
        /// </summary>
        /// <param name="communicationInfo">Communication settings information</param>
        /// <param name="controllerNo">Controller number (mechanical address)</param>
        /// <returns></returns>
        public static bool SendCommunicationSettings(CommunicationInfo communicationInfo, byte controllerNo)
        {
            // Simulation flag setting
            if (CommonDef.isDemoModeFlag)
            {
                // In demo mode nothing is sent and communicationInfo is not read at all.
                return true;
            }

            try
            {
                
                // Only the IR transport is handled: outside IR mode the try block sends nothing
                // and still returns true.
                if (MainWindow.IsIRMode == true)
                {
                    // IP address
                    MainWindow.lcirObj.SetIPAddr(communicationInfo.IPAddr[0], communicationInfo.IPAddr[1], communicationInfo.IPAddr[2], communicationInfo.IPAddr[3], controllerNo, false);
                    // Network ID (SSID)
                    byte[] byteArrInArrNetworkID = Encoding.ASCII.GetBytes(communicationInfo.NetworkID);
                    // Encoding.ASCII turns the network ID into bytes and only the first four are
                    // sent. Later characters are dropped, and a string shorter than four
                    // characters makes the indexing throw IndexOutOfRangeException, which the
                    // catch shows as an error. A non-ASCII character is encoded as '?'.
                    MainWindow.lcirObj.SetNetworkID(byteArrInArrNetworkID[0], byteArrInArrNetworkID[1], byteArrInArrNetworkID[2], byteArrInArrNetworkID[3], controllerNo, false);
                    // Network Password
                    byte[] byteArrInArrNetworkPasswd = Encoding.ASCII.GetBytes(communicationInfo.NetworkPasswd);
                    // The password follows the same four-byte rule as the network ID: extra
                    // characters are dropped and fewer than four throws before this call.
                    MainWindow.lcirObj.SetNetworkNetworkPasswd(byteArrInArrNetworkPasswd[0], byteArrInArrNetworkPasswd[1], byteArrInArrNetworkPasswd[2], byteArrInArrNetworkPasswd[3], controllerNo, false);
                    // WLAN channel
                    MainWindow.lcirObj.SetWLANChannel(communicationInfo.WLANChannel, controllerNo, false);
                    // SW1-1 communication setting
                    MainWindow.lcirObj.SetLANCommunicationMode(communicationInfo.LANCommunicationMode, controllerNo, false);
                    // Default gateway
                    MainWindow.lcirObj.SetDefaultGateway(communicationInfo.DefaultGateway[0], communicationInfo.DefaultGateway[1], communicationInfo.DefaultGateway[2], communicationInfo.DefaultGateway[3], controllerNo, false);
                }

                // Reached after all six IR sends succeed, or straight away when not in IR mode.
                return true;
            }
            catch (Exception e)
            {
                // A device-not-connected exception gives false silently; any other exception,
                // including the index errors above, is shown and also gives false.
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Communication settings reception part
        /// </summary>
        /// <param name="communicationInfo">Communication settings information</param>
        /// <param name="controllerNo">Controller number (mechanical address)</param>
        /// <returns></returns>
        public static bool RecvCommunicationSettings(CommunicationInfo communicationInfo, byte controllerNo)
        {
            // Simulation flag setting
            if (CommonDef.isDemoModeFlag)
            {
                // In demo mode communicationInfo keeps whatever values it already held.
                return true;
            }

            // Every value is read only in IR mode; outside it each field is still assigned, from
            // the local defaults declared just before it, and the method returns true.
            try
            {
                // IP address
                byte ipAddr0 = 0;
                byte ipAddr1 = 0;
                byte ipAddr2 = 0;
                byte ipAddr3 = 0;

                if (MainWindow.IsIRMode == true)
                {
                    // In IR mode this read and the ones after it pass true as the trailing flag,
                    // except the LAN mode read.
                    MainWindow.lcirObj.MonitorIPAddr(out ipAddr0, out ipAddr1, out ipAddr2, out ipAddr3, controllerNo, true);
                }
                // IPAddr must hold at least four entries; an out-of-range index throws and is
                // handled by the outer catch.
                communicationInfo.IPAddr[0] = ipAddr0;
                communicationInfo.IPAddr[1] = ipAddr1;
                communicationInfo.IPAddr[2] = ipAddr2;
                communicationInfo.IPAddr[3] = ipAddr3;

                // Network ID (SSID)
                byte[] networkID = new byte[4];
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorNetworkID(out networkID[0], out networkID[1], out networkID[2], out networkID[3], controllerNo, true);
                }
                // The four received bytes are decoded as ASCII into a four-character string, so
                // the stored network ID always has length four.
                string strNetworkID = Encoding.ASCII.GetString(networkID);
                // string.Copy gives a new string instance with the same characters, which is then
                // stored.
                communicationInfo.NetworkID = string.Copy(strNetworkID);

                // Network Password
                byte[] networkPasswd = new byte[4];
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorNetworkPasswd(out networkPasswd[0], out networkPasswd[1], out networkPasswd[2], out networkPasswd[3], controllerNo, true);
                }
                // Same decoding as the network ID: four bytes become a four-character ASCII
                // string.
                string strNetworkPasswd = Encoding.ASCII.GetString(networkPasswd);
                communicationInfo.NetworkPasswd = string.Copy(strNetworkPasswd);

                // WLAN channel
                byte wlanChannel = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorWLANChannel(out wlanChannel, controllerNo, true);
                }
                // Outside IR mode the channel stored is the local's initial zero.
                communicationInfo.WLANChannel = wlanChannel;

                // SW1-1 communication setting
                LightingControl.LAN_COMMUNICATION_MODE lanCommunicationMode = 0;  // Call setting
                if (MainWindow.IsIRMode == true)
                {
                    // This read passes false as its trailing flag, while the gateway read after it
                    // passes true.
                    MainWindow.lcirObj.MonitorLANCommunicationMode(out lanCommunicationMode, controllerNo, false);
                }
                // Stored before the gateway read on purpose: the gateway catch below reads this
                // field to decide whether to rethrow.
                communicationInfo.LANCommunicationMode = lanCommunicationMode;

                // Default gateway
                try
                {
                    // The gateway reuses the ipAddr locals from the IP address read; outside IR
                    // mode they still hold their initial zeros, which are then copied to the
                    // gateway fields.
                    if (MainWindow.IsIRMode == true)
                    {
                        MainWindow.lcirObj.MonitorDefaultGateway(out ipAddr0, out ipAddr1, out ipAddr2, out ipAddr3, controllerNo, true);
                    }
                    // These copies run only after the gateway read returns, so a throwing read
                    // leaves DefaultGateway exactly as it was.
                    communicationInfo.DefaultGateway[0] = ipAddr0;
                    communicationInfo.DefaultGateway[1] = ipAddr1;
                    communicationInfo.DefaultGateway[2] = ipAddr2;
                    communicationInfo.DefaultGateway[3] = ipAddr3;
                }
                catch
                {
                    // A failed gateway read is ignored, and the gateway fields are left unchanged,
                    // unless the LAN mode just read is CLIENT_3. In that case the error is
                    // rethrown and reported by the outer handler. This catch relies on
                    // LANCommunicationMode being read first.
                    if (communicationInfo.LANCommunicationMode == LightingControl.LAN_COMMUNICATION_MODE.CLIENT_3)
                    {
                        throw;
                    }
                }

                // True means every IR read finished, or that the gateway read failed in a LAN mode
                // other than CLIENT_3.
                return true;
            }
            catch (Exception e)
            {
                // Reached by any read failure, or by a gateway failure rethrown in CLIENT_3 mode;
                // fields already stored before the failure keep their new values.
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Controller settings transmission section
        /// </summary>
        /// <param name="operationInfo">Controller configuration information</param>
        /// <param name="operationKind">Controller settings type</param>
        /// <param name="controllerNo">Controller number (mechanical address)</param>
        /// <param name="strItem">Setting item. If it is empty, all setting items are executed.</param>
        /// <param name="sceneInfo">Scene inhouse information</param>
        /// <returns></returns>
        public static bool SendOperationSettings(OperationInfo operationInfo, OperationSettingPage.OpeKind operationKind, byte controllerNo, string strItem = null, SceneInfo sceneInfo = null)
        {
            // Simulation flag setting
            if (CommonDef.isDemoModeFlag)
            {
                // Demo mode returns true before strItem or operationKind is looked at.
                return true;
            }

            // A non-empty strItem takes precedence: only that single item is sent and
            // operationKind is ignored. sceneInfo is passed on because TargetIllumi needs it.
            if (!string.IsNullOrEmpty(strItem))
            {
                return SendSpecificOperationSetting(operationInfo, controllerNo, strItem, sceneInfo);
            }

            // Each whole-page sender has its own try/catch and message handling, so this switch
            // only chooses which one runs and passes its result back.
            switch (operationKind)
            {
                case OperationSettingPage.OpeKind.DIMM_OUTPUT_MODE      : return SendDimmingOutputModeOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.ILLUMI_CONTROL        : return SendIlluminanceControlOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.HUMAN_SENSOR          : return SendHumanSensorOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.CONTACT_FUNCTION      : return SendContactFunctionOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.RATED_POWER           : return SendRatedPowerOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.POWER_RESTORING       : return SendPowerRestoringOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.DIMMING_SIGNAL        : return SendDimmingSignalOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.DATE_TIME             : return SendDateTimeOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.ALERT_DISPLAY         : return SendAlertDisplayOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.OTHER                 : return SendOtherOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.ILLUMI_SENSOR         : 
                case OperationSettingPage.OpeKind.ADDRESS_GROUP         : return true;  // No send setting required
                // An OpeKind not listed above returns false without contacting the controller and
                // without a message.
                default                                                 : return false;
            }
        }
        /// <summary>
        /// Public like SendSpecificWirelessSetting and likewise without a demo-mode check; each
        /// recognised name runs one private helper, and those helpers rethrow into the catch below.
        /// </summary>
        public static bool SendSpecificOperationSetting(OperationInfo operationInfo, byte controllerNo, string strItem, SceneInfo sceneInfo)
        {
            try
            {
                switch (strItem)
                {
                    // The trailing 1 or 2 picks the circuit whose elapsed operating time is sent.
                    case "UpdateOperatingTime1"                 : SendOperatingTimeSetting(operationInfo, controllerNo, 1);         break;
                    case "UpdateOperatingTime2"                 : SendOperatingTimeSetting(operationInfo, controllerNo, 2);         break;
                    case "ResetInitialIlluminationCorrection"   : SendResetInitialIlluminationCorrection(controllerNo);            break;
                    case "IniIllumi"                            : SendInitialIlluminationSetting(operationInfo, controllerNo);      break;
                    // sceneInfo is only needed here; when it is null, reading TargetIllumiLevel
                    // throws NullReferenceException, which the catch below shows as an error.
                    case "TargetIllumi"                         : SendTargetIlluminationSetting(sceneInfo, controllerNo);           break;
                    case "ExecSensitivitySetting"               : SendExecSensitivitySetting(operationInfo, controllerNo);          break;
                    case "IllumiSensorCorrection"               : SendExecIllumiSensorCorrection(controllerNo);                     break;
                    case "AddressNo"                            : SendAddressNoSetting(operationInfo, controllerNo);                break;
                    case "GroupNo"                              : SendGroupNoSetting(operationInfo, controllerNo);                  break;
                    case "SelfTest"                             : SendExecSelfTest(controllerNo);                                   break;
                    // "ClearSettings" is sent through the controllers' ExecMemoryReset command.
                    case "ClearSettings"                        : SendExecClearSettings(controllerNo);                              break;
                    // An unrecognised item name returns false with nothing sent and no message.
                    default                                     : return false;
                }
                // Reached only after the helper finished without an exception.
                return true;
            }
            catch (Exception e)
            {
                // Errors from every item helper end here: device-not-connected gives false
                // silently, and anything else is shown before false is returned.
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }
        /// <summary>
        /// circuitNo selects which stored operating time is sent and is passed on to the controller
        /// as the circuit number.
        /// </summary>
        private static void SendOperatingTimeSetting(OperationInfo operationInfo, byte controllerNo, byte circuitNo)
        {
            try
            {
                ushort operatingTime = 0;
                // Only circuits 1 and 2 have a stored time; any other value returns at once with
                // nothing sent and no error.
                switch (circuitNo)
                {
                    case 1                                                      : operatingTime = operationInfo.ElapsedOperatingTime1Deca;      break;
                    case 2                                                      : operatingTime = operationInfo.ElapsedOperatingTime2Deca;      break;
                    default                                                     : return;
                }

                if (MainWindow.IsIRMode == true)
                {
                    // The ushort is sent as stored, with no scaling in this method.
                    MainWindow.lcirObj.SetOperatingTime(operatingTime, controllerNo, circuitNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    // Same value and circuit as the IR call, with the persistent-connection helper
                    // run first.
                    MainWindow.lcObj.SetOperatingTime(operatingTime, controllerNo, circuitNo);
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Takes only the controller number; it carries no value from operationInfo.
        /// </summary>
        private static void SendResetInitialIlluminationCorrection(byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.ResetInitialIlluminationCorrection(controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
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
        /// Sends operationInfo.InitialIlluminationLevel as stored; the matching read is in
        /// RecvIlluminanceSensorOpeSettings.
        /// </summary>
        private static void SendInitialIlluminationSetting(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.SetInitialIllumination(operationInfo.InitialIlluminationLevel, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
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
        /// Writes the target illumination of scene 1 for a single controller: the sensor flag is
        /// passed as true, the group number as 0 and isGroup as false.
        /// </summary>
        private static void SendTargetIlluminationSetting(SceneInfo sceneInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    // Unlike SendIlluminationOrDimmerSettings, the scene here is fixed to SCENE_1
                    // and sceneInfo.IsIllumiSensorOn is not used.
                    MainWindow.lcirObj.SetTargetIllumination(sceneInfo.TargetIllumiLevel, true, LightingControl.SCENE_ID.SCENE_1, controllerNo, 0, false, false);     // Default scene 1
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.SetTargetIllumination(sceneInfo.TargetIllumiLevel, true, LightingControl.SCENE_ID.SCENE_1, controllerNo, 0, false); // Default scene 1
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Sends the stored sensitivity mode flag; RecvIlluminanceSensorOpeSettings reads it back.
        /// </summary>
        private static void SendExecSensitivitySetting(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.SetSensitivitySettingMode(operationInfo.IsSensitivitySettingModeSimple, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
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
        /// Takes only the controller number and carries no stored value.
        /// </summary>
        private static void SendExecIllumiSensorCorrection(byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.ExecIllumiSensorCorrection(controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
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
        /// The new address comes from operationInfo.AddressNo, while controllerNo still addresses
        /// the controller as currently numbered.
        /// </summary>
        private static void SendAddressNoSetting(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.SetAddress(operationInfo.AddressNo, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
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
        /// Sends operationInfo.GroupNo to the controller given by controllerNo.
        /// </summary>
        private static void SendGroupNoSetting(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.SetGroup(operationInfo.GroupNo, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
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
        /// Takes only the controller number; any failure propagates to
        /// SendSpecificOperationSetting.
        /// </summary>
        private static void SendExecSelfTest(byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.ExecSelfTest(controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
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
        /// The "ClearSettings" item; the command used on both transports is ExecMemoryReset.
        /// </summary>
        private static void SendExecClearSettings(byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.ExecMemoryReset(controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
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
        /// Sends the dimmer output mode with two mode parameters, plus extra settings for some
        /// modes. The extra settings go out before SetDimmerOutputMode.
        /// </summary>
        public static bool SendDimmingOutputModeOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // Both parameters start at zero, so modes that do not set them (COLOR_TEMP, and
                // modeParam2 outside DAYLIGHT) send zero.
                byte modeParam1 = 0;
                byte modeParam2 = 0;
                switch (operationInfo.DimmingOutputMode)
                {
                    case LightingControl.DIMMER_OUTPUT_MODE.INDIVIDUAL:
                        // Circuit 1's flag sets bit 0 and circuit 2's sets bit 4: both on gives 1
                        // | 16 = 17. RecvDimmerOutputMode decodes any bit in the low nibble as
                        // circuit 1 and any in the high nibble as circuit 2.
                        if (operationInfo.IsInitialIllumiCorrectionOn1 == true)
                        {
                            modeParam1 |= 1;
                        }
                        if (operationInfo.IsInitialIllumiCorrectionOn2 == true)
                        {
                            modeParam1 |= 16;
                        }

                        // In INDIVIDUAL mode the correction period and correction dimming rate are
                        // sent before the mode itself, as two separate commands.
                        if (MainWindow.IsIRMode == true)
                        {
                            MainWindow.lcirObj.SetInitialIlluminationCorrectionTime(operationInfo.IniIllumiCorrectionPeriodDeca, controllerNo, false);
                            MainWindow.lcirObj.SetInitialIlluminationCorrectionDimmer(operationInfo.IniIllumiCorrectionDimmingRateHalf, controllerNo, false);
                        }
                        else
                        {
                            // Persistent connection closed
                            Utility.IfPersistentConnectionIsClosedThenOpen();

                            MainWindow.lcObj.SetInitialIlluminationCorrectionTime(operationInfo.IniIllumiCorrectionPeriodDeca, controllerNo);
                            MainWindow.lcObj.SetInitialIlluminationCorrectionDimmer(operationInfo.IniIllumiCorrectionDimmingRateHalf, controllerNo);
                        }
                        break;

                    case LightingControl.DIMMER_OUTPUT_MODE.BALANCE            :
                        // BALANCE sends the balance rate as modeParam1, and modeParam2 stays zero.
                        modeParam1 = operationInfo.BalanceRate;
                        break;

                    case LightingControl.DIMMER_OUTPUT_MODE.COLOR_TEMP      :
                        // COLOR_TEMP sends four settings in a fixed order: white temperature,
                        // white flux, incandescent temperature, incandescent flux; both mode
                        // parameters then stay zero.
                        if (MainWindow.IsIRMode == true)
                        {
                            MainWindow.lcirObj.SetWhiteColorTemperature(operationInfo.WhiteColorTemp, controllerNo, false);
                            MainWindow.lcirObj.SetWhiteColorLuminousFlux(operationInfo.WhiteLuminousFlux, controllerNo, false);
                            MainWindow.lcirObj.SetIncandescentColorTemperature(operationInfo.IncanColorTemp, controllerNo, false);
                            MainWindow.lcirObj.SetIncandescentColorLuminousFlux(operationInfo.IncanLuminousFlux, controllerNo, false);
                        }
                        else
                        {
                            // Persistent connection closed
                            Utility.IfPersistentConnectionIsClosedThenOpen();

                            MainWindow.lcObj.SetWhiteColorTemperature(operationInfo.WhiteColorTemp, controllerNo);
                            MainWindow.lcObj.SetWhiteColorLuminousFlux(operationInfo.WhiteLuminousFlux, controllerNo);
                            MainWindow.lcObj.SetIncandescentColorTemperature(operationInfo.IncanColorTemp, controllerNo);
                            MainWindow.lcObj.SetIncandescentColorLuminousFlux(operationInfo.IncanLuminousFlux, controllerNo);
                        }
                        break;

                    case LightingControl.DIMMER_OUTPUT_MODE.DAYLIGHT  :
                        // DAYLIGHT is the only mode that fills both parameters, with the two
                        // stored variation values.
                        modeParam1 = operationInfo.IllumiVariation1Deca;
                        modeParam2 = operationInfo.IllumiVariation2Deca;
                        break;

                    // A mode not listed returns false before anything is sent and without showing
                    // a message.
                    default                                                     : return false;
                }
                // The mode command is the last send in every listed branch, so an exception in a
                // mode-specific send stops before the mode changes.
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.SetDimmerOutputMode(operationInfo.DimmingOutputMode, modeParam1, modeParam2, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.SetDimmerOutputMode(operationInfo.DimmingOutputMode, modeParam1, modeParam2, controllerNo);
                }

                return true;
            }
            catch (Exception e)
            {
                // A failure part way through can leave the earlier mode-specific settings written
                // while the mode itself was not.
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Two sends, daylight correction then chattering, both using values stored in
        /// operationInfo.
        /// </summary>
        public static bool SendIlluminanceControlOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    // Set daylight correction
                    MainWindow.lcirObj.SetDaylightCorrection(operationInfo.DaylightCorrection, controllerNo, false);
                    // Chattering prevention setting
                    MainWindow.lcirObj.SetChattering(operationInfo.Chattering, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    // Set daylight correction
                    MainWindow.lcObj.SetDaylightCorrection(operationInfo.DaylightCorrection, controllerNo);
                    // Chattering prevention setting
                    MainWindow.lcObj.SetChattering(operationInfo.Chattering, controllerNo);
                }

                // Reached only when both sends succeeded.
                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Three sends in order: offset (center and width), the pair sent by SetPopcorn, then the
        /// interlocking OFF illumination.
        /// </summary>
        public static bool SendHumanSensorOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    // Human sensor offset setting
                    MainWindow.lcirObj.SetHumanSensorOffset(operationInfo.HumanSensorOffsetCenter, operationInfo.HumanSensorOffsetWidth, controllerNo, false);
                    // Fluttering countermeasure setting
                    MainWindow.lcirObj.SetPopcorn(operationInfo.HumanSensorCondPulseWidthDeca, operationInfo.HumanSensorCondNumberDetected, controllerNo, false);
                    // Interlocking OFF illumination setting
                    MainWindow.lcirObj.SetHumanSensorIllumination(operationInfo.UnlightingIllumi, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    // Same three wired calls, same order and values as the IR branch.
                    MainWindow.lcObj.SetHumanSensorOffset(operationInfo.HumanSensorOffsetCenter, operationInfo.HumanSensorOffsetWidth, controllerNo);
                    MainWindow.lcObj.SetPopcorn(operationInfo.HumanSensorCondPulseWidthDeca, operationInfo.HumanSensorCondNumberDetected, controllerNo);
                    MainWindow.lcObj.SetHumanSensorIllumination(operationInfo.UnlightingIllumi, controllerNo);
                }

                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// IsContactCombination chooses between one combined contact command and two separate
        /// per-contact commands.
        /// </summary>
        public static bool SendContactFunctionOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // Combined mode sends one SetContactMode for contact number 1, with the combined
                // mode and logic flag and a delay of 0.
                if (operationInfo.IsContactCombination == true)
                {
                    if (MainWindow.IsIRMode == true)
                    {
                        // Set contact mode
                        MainWindow.lcirObj.SetContactMode(true, operationInfo.ContactModeCombi, 1, operationInfo.IsLogicNegativeCombi, 0, controllerNo, false);
                    }
                    else
                    {
                        // Persistent connection closed
                        Utility.IfPersistentConnectionIsClosedThenOpen();

                        // Set contact mode
                        MainWindow.lcObj.SetContactMode(true, operationInfo.ContactModeCombi, 1, operationInfo.IsLogicNegativeCombi, 0, controllerNo);
                    }
                }
                else
                {
                    // Separate mode sends contact 1 and then contact 2, each with its own mode,
                    // logic flag and ventilator delay.
                    if (MainWindow.IsIRMode == true)
                    {
                        // Set contact mode
                        MainWindow.lcirObj.SetContactMode(false, operationInfo.ContactMode1, 1, operationInfo.IsLogicNegative1, operationInfo.VentilatorDelayTime1Deca, controllerNo, false);
                        MainWindow.lcirObj.SetContactMode(false, operationInfo.ContactMode2, 2, operationInfo.IsLogicNegative2, operationInfo.VentilatorDelayTime2Deca, controllerNo, false);
                    }
                    else
                    {
                        // Persistent connection closed
                        Utility.IfPersistentConnectionIsClosedThenOpen();

                        // Set contact mode
                        MainWindow.lcObj.SetContactMode(false, operationInfo.ContactMode1, 1, operationInfo.IsLogicNegative1, operationInfo.VentilatorDelayTime1Deca, controllerNo);
                        // If the contact 1 call throws, contact 2 is not sent.
                        MainWindow.lcObj.SetContactMode(false, operationInfo.ContactMode2, 2, operationInfo.IsLogicNegative2, operationInfo.VentilatorDelayTime2Deca, controllerNo);
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Rated power goes out per circuit, 1 then 2; the number after controllerNo is the
        /// circuit.
        /// </summary>
        public static bool SendRatedPowerOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    // Set power consumption
                    MainWindow.lcirObj.SetRatedPower(operationInfo.RatedPower1, controllerNo, 1, false);
                    MainWindow.lcirObj.SetRatedPower(operationInfo.RatedPower2, controllerNo, 2, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    // Set power consumption
                    MainWindow.lcObj.SetRatedPower(operationInfo.RatedPower1, controllerNo, 1);
                    MainWindow.lcObj.SetRatedPower(operationInfo.RatedPower2, controllerNo, 2);
                }

                // Reached only after both circuits were sent.
                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// A single send of the stored automatic-restore flag.
        /// </summary>
        public static bool SendPowerRestoringOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.SetPowerRestorationMode(operationInfo.IsPowerRestoreModeAuto, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.SetPowerRestorationMode(operationInfo.IsPowerRestoreModeAuto, controllerNo);
                }

                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// PWM frequency flag first, then duty; both come from operationInfo as stored.
        /// </summary>
        public static bool SendDimmingSignalOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.SetPWMFrequency(operationInfo.IsPWMFreq100Hz, controllerNo, false);
                    MainWindow.lcirObj.SetDuty(operationInfo.DimmSignalDutyHalf, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.SetPWMFrequency(operationInfo.IsPWMFreq100Hz, controllerNo);
                    MainWindow.lcObj.SetDuty(operationInfo.DimmSignalDutyHalf, controllerNo);
                }

                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// The stored date and time are sent first and then the time correction value, as two
        /// commands.
        /// </summary>
        public static bool SendDateTimeOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    // Date and time settings
                    MainWindow.lcirObj.SetDateTime(operationInfo.ControllerDateTime, controllerNo, false);
                    // Time adjustment execution
                    MainWindow.lcirObj.ExecTimeCorrection(operationInfo.TimeCorrection, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.SetDateTime(operationInfo.ControllerDateTime, controllerNo);
                    // If SetDateTime throws, ExecTimeCorrection is not reached.
                    MainWindow.lcObj.ExecTimeCorrection(operationInfo.TimeCorrection, controllerNo);
                }

                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Alert display flag, then the buzzer on/off order.
        /// </summary>
        public static bool SendAlertDisplayOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.SetAlertDisplay(operationInfo.IsAlertDisplayOn, controllerNo, false);
                    MainWindow.lcirObj.OrderBuzzerOnOff(operationInfo.IsBuzzerOn, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.SetAlertDisplay(operationInfo.IsAlertDisplayOn, controllerNo);
                    MainWindow.lcObj.OrderBuzzerOnOff(operationInfo.IsBuzzerOn, controllerNo);
                }

                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Sends the stored sensor gain and value as a pair in one command.
        /// </summary>
        public static bool SendOtherOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.OrderSensorGainAndVal(operationInfo.IllumiSensorGain, operationInfo.IllumiSensorValue, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.OrderSensorGainAndVal(operationInfo.IllumiSensorGain, operationInfo.IllumiSensorValue, controllerNo);
                }

                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// The optional sceneInfo and currentInfo default to null; RecvIlluminanceSensorOpeSettings
        /// writes to both, so ILLUMI_SENSOR needs them non-null.
        /// </summary>
        public static bool RecvOperationSettings(OperationInfo operationInfo, OperationSettingPage.OpeKind operationKind, byte controllerNo, SceneInfo sceneInfo = null, CurrentInfo currentInfo = null)
        {
            // Simulation flag setting
            if (CommonDef.isDemoModeFlag)
            {
                // In demo mode the passed objects are left unchanged and true is returned.
                return true;
            }

            // Everything after the demo check is the kind dispatch below.
            return RecvOperationSettingsByOperationKind(operationInfo, operationKind, controllerNo, sceneInfo, currentInfo);
        }

        /// <summary>
        /// Public and without a demo check; each page reader has its own try/catch, so the result
        /// here is that reader's bool.
        /// </summary>
        public static bool RecvOperationSettingsByOperationKind(OperationInfo operationInfo, OperationSettingPage.OpeKind operationKind, byte controllerNo, SceneInfo sceneInfo, CurrentInfo currentInfo)
        {
            switch (operationKind)
            {
                case OperationSettingPage.OpeKind.DIMM_OUTPUT_MODE      : return RecvDimmingOutputModeOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.ILLUMI_SENSOR         : return RecvIlluminanceSensorOpeSettings(operationInfo, controllerNo, sceneInfo, currentInfo);
                case OperationSettingPage.OpeKind.ILLUMI_CONTROL        : return RecvIlluminanceControlOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.HUMAN_SENSOR          : return RecvHumanSensorOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.CONTACT_FUNCTION      : return RecvContactFunctionOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.RATED_POWER           : return RecvRatedPowerOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.POWER_RESTORING       : return RecvPowerRestoringOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.DIMMING_SIGNAL        : return RecvDimmingSignalOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.DATE_TIME             : return RecvDateTimeOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.ADDRESS_GROUP         : return RecvAddressGroupOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.ALERT_DISPLAY         : return RecvAlertDisplayOpeSettings(operationInfo, controllerNo);
                case OperationSettingPage.OpeKind.OTHER                 : return RecvOtherOpeSettings(operationInfo, controllerNo);
                // An OpeKind not listed returns false without a message.
                default                                                 : return false;
            }
        }

        /// <summary>
        /// Shared by RecvDimmingOutputModeOpeSettings and RecvIlluminanceSensorOpeSettings. It
        /// handles its own exceptions, so those callers only see false and must not show a second
        /// message.
        /// </summary>
        public static bool RecvDimmerOutputMode(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // Read
                LightingControl.DIMMER_OUTPUT_MODE dimmerOutputMode = 0;  // Call setting
                byte modeParam1 = 0;
                byte modeParam2 = 0;
                if (MainWindow.IsIRMode == true)
                {
                    // The trailing true keeps the IR sequence open, since both callers make more
                    // reads after this one.
                    MainWindow.lcirObj.MonitorDimmerOutputMode(out dimmerOutputMode, out modeParam1, out modeParam2, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorDimmerOutputMode(out dimmerOutputMode, out modeParam1, out modeParam2, controllerNo);
                }
                // The mode is stored before the switch, so an unlisted mode is still written into
                // operationInfo even though false is returned.
                operationInfo.DimmingOutputMode = dimmerOutputMode;
                switch (operationInfo.DimmingOutputMode)
                {
                    case LightingControl.DIMMER_OUTPUT_MODE.INDIVIDUAL:
                        // Initial illumination correction setting 1
                        if ((modeParam1 & 0x0F) != 0)
                        {
                            operationInfo.IsInitialIllumiCorrectionOn1 = true;
                        }
                        else
                        {
                            operationInfo.IsInitialIllumiCorrectionOn1 = false;
                        }
                        // Initial illumination correction setting 2
                        if ((modeParam1 & 0xF0) != 0)
                        {
                            operationInfo.IsInitialIllumiCorrectionOn2 = true;
                        }
                        else
                        {
                            operationInfo.IsInitialIllumiCorrectionOn2 = false;
                        }
                        break;

                    case LightingControl.DIMMER_OUTPUT_MODE.BALANCE:
                        // Only the BALANCE rate is stored; modeParam2 is ignored in this mode.
                        operationInfo.BalanceRate = modeParam1;
                        break;

                    case LightingControl.DIMMER_OUTPUT_MODE.COLOR_TEMP:
                        // COLOR_TEMP carries nothing in the mode parameters; its values are read
                        // by RecvLEDColorTemp.
                        break;

                    case LightingControl.DIMMER_OUTPUT_MODE.DAYLIGHT:
                        // DAYLIGHT is the only mode that uses both parameters.
                        operationInfo.IllumiVariation1Deca = modeParam1;
                        operationInfo.IllumiVariation2Deca = modeParam2;
                        break;

                    default:
                        // The stored mode stays set, and no message is shown.
                        return false;
                }

                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Reads only the two color temperatures; the luminous flux values are read separately by
        /// RecvDimmingOutputModeOpeSettings.
        /// </summary>
        public static bool RecvLEDColorTemp(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // White color temperature
                ushort whiteColorTemp = 0;
                if (MainWindow.IsIRMode == true)
                {
                    // Trailing true in both IR reads here, because callers always make further
                    // reads afterwards.
                    MainWindow.lcirObj.MonitorWhiteColorTemp(out whiteColorTemp, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorWhiteColorTemp(out whiteColorTemp, controllerNo);
                }
                operationInfo.WhiteColorTemp = whiteColorTemp;
                // Substitute color temperature
                ushort incanColorTemp = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorIncanColorTemp(out incanColorTemp, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorIncanColorTemp(out incanColorTemp, controllerNo);
                }
                // Both temperatures are stored only after their own read returned; if the second
                // read fails, the first has already been stored.
                operationInfo.IncanColorTemp = incanColorTemp;
                // True means both temperatures were read and stored.
                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Reads the dimming output page in a fixed order: mode, color temperatures, luminous flux,
        /// initial correction values, then both operating times. All of these are read whatever the
        /// mode is.
        /// </summary>
        public static bool RecvDimmingOutputModeOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // Dimming output method
                if (RecvDimmerOutputMode(operationInfo, controllerNo) == false)
                {
                    // RecvDimmerOutputMode already showed any error, so returning false here adds
                    // no second message.
                    return false;
                }
                // LED color temperature adjustment
                if (RecvLEDColorTemp(operationInfo, controllerNo) == false)
                {
                    // Same for RecvLEDColorTemp: its own catch has already handled the error.
                    return false;
                }

                // White luminous flux
                ushort whiteLuminousFlux = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorWhiteLuminousFlux(out whiteLuminousFlux, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorWhiteLuminousFlux(out whiteLuminousFlux, controllerNo);
                }
                // The flux values are read for every mode, not just COLOR_TEMP.
                operationInfo.WhiteLuminousFlux = whiteLuminousFlux;

                // Incandescent luminous flux
                ushort incanLuminousFlux = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorIncanLuminousFlux(out incanLuminousFlux, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorIncanLuminousFlux(out incanLuminousFlux, controllerNo);
                }
                operationInfo.IncanLuminousFlux = incanLuminousFlux;

                // Initial illumination correction light control rate
                byte iniIllumiCorrectionDimmingRateHalf = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorInitialIlluminationCorrectionDimmer(out iniIllumiCorrectionDimmingRateHalf, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorInitialIlluminationCorrectionDimmer(out iniIllumiCorrectionDimmingRateHalf, controllerNo);
                }
                // The stored correction dimming rate is what SendDimmingOutputModeOpeSettings
                // sends back in INDIVIDUAL mode.
                operationInfo.IniIllumiCorrectionDimmingRateHalf = iniIllumiCorrectionDimmingRateHalf;
                // Initial illumination correction skipping time
                ushort iniIllumiCorrectionPeriodDeca = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorInitialIlluminationCorrectionTime(out iniIllumiCorrectionPeriodDeca, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorInitialIlluminationCorrectionTime(out iniIllumiCorrectionPeriodDeca, controllerNo);
                }
                operationInfo.IniIllumiCorrectionPeriodDeca = iniIllumiCorrectionPeriodDeca;
                // Operating time 1
                ushort elapsedOperatingTime1Deca = 0;
                if (MainWindow.IsIRMode == true)
                {
                    // The number before the flag is the circuit: 1 here, 2 in the next read.
                    MainWindow.lcirObj.MonitorOperatingTime(out elapsedOperatingTime1Deca, controllerNo, 1, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorOperatingTime(out elapsedOperatingTime1Deca, controllerNo, 1);
                }
                operationInfo.ElapsedOperatingTime1Deca = elapsedOperatingTime1Deca;
                // Operating time 2
                ushort elapsedOperatingTime2Deca = 0;
                if (MainWindow.IsIRMode == true)
                {
                    // Last read of the page, so the IR flag is false.
                    MainWindow.lcirObj.MonitorOperatingTime(out elapsedOperatingTime2Deca, controllerNo, 2, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorOperatingTime(out elapsedOperatingTime2Deca, controllerNo, 2);
                }
                operationInfo.ElapsedOperatingTime2Deca = elapsedOperatingTime2Deca;

                // True means every read of the page succeeded and every field was stored.
                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Fills operationInfo, sceneInfo and currentInfo. Both sceneInfo and currentInfo must be
        /// non-null: a null one throws NullReferenceException, which the catch shows as an error.
        /// </summary>
        public static bool RecvIlluminanceSensorOpeSettings(OperationInfo operationInfo, byte controllerNo, SceneInfo sceneInfo, CurrentInfo currentInfo)
        {
            try
            {
                // Sensitivity setting mode
                bool isSensSetModeSimple = false;
                if (MainWindow.IsIRMode == true) 
                {
                    // First read of a sequence that ends with the measured illumination read, so
                    // the IR flag stays true until then.
                    MainWindow.lcirObj.MonitorSensitivitySettingMode(out isSensSetModeSimple, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorSensitivitySettingMode(out isSensSetModeSimple, controllerNo);
                }
                operationInfo.IsSensitivitySettingModeSimple = isSensSetModeSimple;
                // Initial lighting level
                ushort initialIlluminationLevel = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorInitialIllumination(out initialIlluminationLevel, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                
                    MainWindow.lcObj.MonitorInitialIllumination(out initialIlluminationLevel, controllerNo);
                }
                // Stored where SendInitialIlluminationSetting reads it from.
                operationInfo.InitialIlluminationLevel = initialIlluminationLevel;

                // Target lighting level
                ushort targetIllumiLevel = 0;
                bool isIllumiSensorOn = false;
                if (MainWindow.IsIRMode == true)
                {
                    // The target level is always read for scene 1, matching
                    // SendTargetIlluminationSetting.
                    MainWindow.lcirObj.MonitorTargetIllumination(out targetIllumiLevel, out isIllumiSensorOn, LightingControl.SCENE_ID.SCENE_1, controllerNo, true);           
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                
                    MainWindow.lcObj.MonitorTargetIllumination(out targetIllumiLevel, out isIllumiSensorOn, LightingControl.SCENE_ID.SCENE_1, controllerNo);
                }
                // Only the level is stored from this read; sceneInfo.IsIllumiSensorOn is not
                // changed.
                sceneInfo.TargetIllumiLevel = targetIllumiLevel;

                // Dimming output method
                if (RecvDimmerOutputMode(operationInfo, controllerNo) == false)
                {
                    // RecvDimmerOutputMode handled any error itself; this method returns false
                    // without another message.
                    return false;
                }
                // Only COLOR_TEMP needs the extra color temperature reads. The other
                // listed modes have nothing more to fetch, and an unlisted mode falls through as
                // well.
                switch (operationInfo.DimmingOutputMode)
                {
                    case LightingControl.DIMMER_OUTPUT_MODE.INDIVIDUAL             :
                    case LightingControl.DIMMER_OUTPUT_MODE.DAYLIGHT :
                    case LightingControl.DIMMER_OUTPUT_MODE.BALANCE        :
                        break;
                    case LightingControl.DIMMER_OUTPUT_MODE.COLOR_TEMP  :
                        // Color temperature settings
                        if (RecvLEDColorTemp(operationInfo, controllerNo) == false)
                        {
                            return false;
                        }

                        // Current color temperature
                        ushort currentColorTemp = 0;
                        if (MainWindow.IsIRMode == true)
                        {
                            // Read only in COLOR_TEMP mode, still with the IR flag true because
                            // more reads follow.
                            MainWindow.lcirObj.MonitorCurrentColorTemp(out currentColorTemp, controllerNo, true);
                        }
                        else
                        {
                            // Persistent connection closed
                            Utility.IfPersistentConnectionIsClosedThenOpen();

                            MainWindow.lcObj.MonitorCurrentColorTemp(out currentColorTemp, controllerNo);
                        }
                        // currentInfo is written here only in COLOR_TEMP mode, but
                        // CurrentDimmer1Half below is written for every mode.
                        currentInfo.CurrentColorTemp = currentColorTemp;
                        break;
                }

                // Dimming rate 1
                byte currentDimmer1Half = 0;
                if (MainWindow.IsIRMode == true) 
                {
                    // Circuit 1's current dimming rate; circuit 2 is not read here.
                    MainWindow.lcirObj.MonitorCurrentDimmer(out currentDimmer1Half, controllerNo, 1, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                
                    MainWindow.lcObj.MonitorCurrentDimmer(out currentDimmer1Half, controllerNo, 1);
                }
                currentInfo.CurrentDimmer1Half = currentDimmer1Half;

                // Measurement illumination
                ushort measuredIllumi = 0;
                if (MainWindow.IsIRMode == true) 
                {
                    // Final read of the page, so the IR flag is false.
                    MainWindow.lcirObj.MonitorMeasuredIllumination(out measuredIllumi, controllerNo, false);              
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorMeasuredIllumination(out measuredIllumi, controllerNo);
                }
                operationInfo.MeasuredIllumi = measuredIllumi;

                // True means all reads for the mode read from the controller completed.
                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Daylight correction then chattering; the second read closes the IR sequence with false.
        /// </summary>
        public static bool RecvIlluminanceControlOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // Daylight correction setting
                byte daylightCorrection = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorDaylightCorrection(out daylightCorrection, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorDaylightCorrection(out daylightCorrection, controllerNo);
                }
                operationInfo.DaylightCorrection = daylightCorrection;

                // Chattering prevention setting
                byte chattering = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorChattering(out chattering, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorChattering(out chattering, controllerNo);
                }
                // Both values end up where SendIlluminanceControlOpeSettings reads them from.
                operationInfo.Chattering = chattering;

                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Three reads in order (offset pair, the pair read by MonitorPopcorn, interlocking OFF
        /// illumination); only the last passes false in IR mode.
        /// </summary>
        public static bool RecvHumanSensorOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // Human sensor offset adjustment center
                byte humanSensorOffsetCenter = 0;
                // Human sensor offset adjustment width
                byte humanSensorOffsetWidth = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorHumanSensorOffset(out humanSensorOffsetCenter, out humanSensorOffsetWidth, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorHumanSensorOffset(out humanSensorOffsetCenter, out humanSensorOffsetWidth, controllerNo);
                }
                operationInfo.HumanSensorOffsetCenter = humanSensorOffsetCenter;
                operationInfo.HumanSensorOffsetWidth = humanSensorOffsetWidth;

                // Human sensor crimp width
                byte humanSensorCondPulseWidthDeca = 0;
                // Number of human sensor crimping detections
                byte humanSensorCondNumberDetected = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorPopcorn(out humanSensorCondPulseWidthDeca, out humanSensorCondNumberDetected, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorPopcorn(out humanSensorCondPulseWidthDeca, out humanSensorCondNumberDetected, controllerNo);
                }
                // The pulse width and detection count come from one read and are stored together.
                operationInfo.HumanSensorCondPulseWidthDeca = humanSensorCondPulseWidthDeca;
                operationInfo.HumanSensorCondNumberDetected = humanSensorCondNumberDetected;

                // Interlocking OFF illumination
                ushort unlightingIllumi = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorHumanSensorIllumination(out unlightingIllumi, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorHumanSensorIllumination(out unlightingIllumi, controllerNo);
                }
                // True means all three reads succeeded.
                operationInfo.UnlightingIllumi = unlightingIllumi;

                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Reads contact 1 first; its combination flag decides whether contact 2 is read at all.
        /// </summary>
        public static bool RecvContactFunctionOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // Contact setting
                bool isContactCombination = false;
                // These initial values are overwritten, because the reads assign them as out
                // arguments; IN_SCENE is only a placeholder.
                LightingControl.CONTACT_MODE contactMode = LightingControl.CONTACT_MODE.IN_SCENE;  // Call setting
                bool isLogicNegative = false;
                byte ventilatorDelayTimeDeca = 0;
                if (MainWindow.IsIRMode == true)
                {
                    // At this point isContactCombination still holds false, so contact 1 is read
                    // with the IR flag true.
                    bool isContinuousReceiving = true;
                    if (isContactCombination == true)
                    {
                        isContinuousReceiving = false;
                    }
                    // This read fills all four out values, including the combination flag checked
                    // next.
                    MainWindow.lcirObj.MonitorContactMode(out isContactCombination, out contactMode, out isLogicNegative, out ventilatorDelayTimeDeca, controllerNo, 1, isContinuousReceiving);
                    if ((isContactCombination == true) && (isContinuousReceiving == true))
                    {
                        // In combined mode contact 2 is not read, so contact 1 is read once more
                        // with false to close the IR batch.
                        MainWindow.lcirObj.MonitorContactMode(out isContactCombination, out contactMode, out isLogicNegative, out ventilatorDelayTimeDeca, controllerNo, 1, false);
                    }
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    // The wired read of contact 1 needs no second read, because wired calls have
                    // no sequence flag.
                    MainWindow.lcObj.MonitorContactMode(out isContactCombination, out contactMode, out isLogicNegative, out ventilatorDelayTimeDeca, controllerNo, 1);
                }

                // Stored for both modes; SendContactFunctionOpeSettings chooses between one and
                // two commands from this value.
                operationInfo.IsContactCombination = isContactCombination;

                if (isContactCombination == true)
                {
                    // contact A
                    operationInfo.ContactModeCombi           = contactMode;
                    // In combined mode only contact 1's values are stored, into the combination
                    // fields.
                    operationInfo.IsLogicNegativeCombi       = isLogicNegative;
                    // The delay time is not stored for the combined contact
                }
                else
                {
                    // contact A
                    operationInfo.ContactMode1               = contactMode;
                    operationInfo.IsLogicNegative1           = isLogicNegative;
                    operationInfo.VentilatorDelayTime1Deca   = ventilatorDelayTimeDeca;
                    // contact B
                    if (MainWindow.IsIRMode == true)
                    {
                        // Last IR read of the method, so the flag is false.
                        MainWindow.lcirObj.MonitorContactMode(out isContactCombination, out contactMode, out isLogicNegative, out ventilatorDelayTimeDeca, controllerNo, 2, false);
                    }
                    else
                    {
                        // Persistent connection closed
                        Utility.IfPersistentConnectionIsClosedThenOpen();

                        MainWindow.lcObj.MonitorContactMode(out isContactCombination, out contactMode, out isLogicNegative, out ventilatorDelayTimeDeca, controllerNo, 2);
                    }

                    // Contact 2's values overwrite the same locals, including
                    // isContactCombination, which is not stored again.
                    operationInfo.ContactMode2               = contactMode;
                    operationInfo.IsLogicNegative2           = isLogicNegative;
                    operationInfo.VentilatorDelayTime2Deca   = ventilatorDelayTimeDeca;
                }

                // Reached after either one or two contact reads, depending on the combination
                // flag.
                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Reads circuit 1 then circuit 2 into one reused local; each value is stored before the
        /// next read overwrites it.
        /// </summary>
        public static bool RecvRatedPowerOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // Circuit 1
                ushort ratedPower = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorRatedPower(out ratedPower, controllerNo, 1, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorRatedPower(out ratedPower, controllerNo, 1);
                }
                operationInfo.RatedPower1 = ratedPower;

                // Circuit 2
                if (MainWindow.IsIRMode == true)
                {
                    // The circuit 2 read closes the IR sequence with false.
                    MainWindow.lcirObj.MonitorRatedPower(out ratedPower, controllerNo, 2, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorRatedPower(out ratedPower, controllerNo, 2);
                }
                operationInfo.RatedPower2 = ratedPower;

                // True means both circuits were read.
                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// One read, so the IR flag is false.
        /// </summary>
        public static bool RecvPowerRestoringOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                bool isPowerRestoreModeAuto = false;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorPowerRestoreMode(out isPowerRestoreModeAuto, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorPowerRestoreMode(out isPowerRestoreModeAuto, controllerNo);
                }
                // Stored only after the read returned without error.
                operationInfo.IsPowerRestoreModeAuto = isPowerRestoreModeAuto;

                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        public static bool RecvDimmingSignalOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // PWM frequency setting
                bool isPWMFreq100Hz = false;
                if (MainWindow.IsIRMode == true)
                {
                    // PWM frequency first with true, then duty with false to close the IR
                    // sequence.
                    MainWindow.lcirObj.MonitorPWMFrequency(out isPWMFreq100Hz, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorPWMFrequency(out isPWMFreq100Hz, controllerNo);
                }
                operationInfo.IsPWMFreq100Hz = isPWMFreq100Hz;
                // Straight/Activation setting
                byte dimmSignalDutyHalf = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorDuty(out dimmSignalDutyHalf, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorDuty(out dimmSignalDutyHalf, controllerNo);
                }
                // Both values are stored where SendDimmingSignalOpeSettings reads them.
                operationInfo.DimmSignalDutyHalf = dimmSignalDutyHalf;

                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        public static bool RecvDateTimeOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // DateTime.MinValue and sbyte.MinValue below are only initializers; as out
                // arguments they are replaced by the read values.
                DateTime dateTimeAtController = DateTime.MinValue;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorDateTime(out dateTimeAtController, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorDateTime(out dateTimeAtController, controllerNo);
                }
                // Stored before the time correction read, so a failure there still leaves the new
                // date and time in operationInfo.
                operationInfo.ControllerDateTime = dateTimeAtController;

                // Time adjustment
                sbyte timeCorrection = sbyte.MinValue;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorTimeCorrection(out timeCorrection, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorTimeCorrection(out timeCorrection, controllerNo);
                }
                // The correction is stored as received, sign included.
                operationInfo.TimeCorrection = timeCorrection;
                
                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Reads the address and group numbers, with a fallback that turns a failed group read into
        /// group 0.
        /// </summary>
        public static bool RecvAddressGroupOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            // successStore marks that the address was stored and successMonitor that the group was
            // stored; the catch uses the pair to tell where the failure happened.
            bool successStore  = false;
            bool successMonitor = false;

            try
            {
                // Controller address number setting
                if (MainWindow.IsIRMode == true)
                {
                    // Only IR mode asks the controller for its address, without passing
                    // controllerNo; the wired branch copies controllerNo instead of reading it.
                    byte addressNo;
                    MainWindow.lcirObj.MonitorAddressNo(out addressNo, true);
                    operationInfo.AddressNo = addressNo;
                }
                else
                {
                    operationInfo.AddressNo = controllerNo;
                }
                // Set once the address is in place, even in wired mode where nothing was read.
                successStore = true;

                // Group number setting
                byte groupNo;
                if (MainWindow.IsIRMode == true)
                {
                    // The group read ends the IR sequence with false.
                    MainWindow.lcirObj.MonitorGroupNo(out groupNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    // A status other than SUCCESS returns false without a message, unlike thrown
                    // errors.
                    if (MainWindow.lcObj.MonitorGroup(out groupNo, controllerNo, 1) != LightingControl.CONTROLLER_MONITOR_STATUS.SUCCESS)
                    {
                        // A non-SUCCESS status returns false with GroupNo unchanged and bypasses
                        // the catch, so the group-0 fallback does not apply.
                        return false;
                    }
                }
                // Stored only when the read returned normally, either transport.
                operationInfo.GroupNo = groupNo;
                // Set immediately before returning, so inside the catch a false value means the
                // group step had not finished.
                successMonitor = true;

                return true;
            }
            catch (Exception e)
            {
                // Device-not-connected returns false before the group fallback is checked, even
                // when the address was already stored.
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }
                else
                {
                    // An address stored with a group read that threw: GroupNo becomes 0 and the
                    // call counts as success with no message. Example: address read fine,
                    // MonitorGroupNo throws, so GroupNo = 0 and true is returned.
                    if ((successStore == true) && (successMonitor == false))
                    {
                        // Even if it is an error, if it is only a group number, read it as zero and continue as it is
                        operationInfo.GroupNo = 0;
                        return true;
                    }
                }

                // Any other case, such as the address read itself throwing, shows the message and
                // returns false.
                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        public static bool RecvAlertDisplayOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // Alert display setting
                bool isAlertDisplayOn = false;
                // Three reads: alert display and buzzer pass true in IR mode, and the error info
                // read closes with false.
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorAlertDisplay(out isAlertDisplayOn, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorAlertDisplay(out isAlertDisplayOn, controllerNo);
                }
                operationInfo.IsAlertDisplayOn = isAlertDisplayOn;

                // Sound buzzer ON / OFF instructions
                bool isBuzzerOn = false;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorBuzzer(out isBuzzerOn, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorBuzzer(out isBuzzerOn, controllerNo);
                }
                // Stored before the error info read, so it stays set even if that last read fails.
                operationInfo.IsBuzzerOn = isBuzzerOn;

                // error information
                LightingControl.ERROR_STATUS errorStatuses = LightingControl.ERROR_STATUS.NONE;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorErrorInfo(out errorStatuses, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorErrorInfo(out errorStatuses, controllerNo);
                }
                // The error status is stored as the controller reports it, without filtering.
                operationInfo.ErrorStatuses = errorStatuses;

                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Three reads in IR sequence order: sensor gain and value, version, then human sensor
        /// status, which closes with false.
        /// </summary>
        public static bool RecvOtherOpeSettings(OperationInfo operationInfo, byte controllerNo)
        {
            try
            {
                // Illuminance sensor sensitivity setting
                byte illumiSensorGain = 0;
                // Illuminance sensor output value
                byte illumiSensorValue = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorSensorGainAndVal(out illumiSensorGain, out illumiSensorValue, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorSensorGainAndVal(out illumiSensorGain, out illumiSensorValue, controllerNo);
                }
                operationInfo.IllumiSensorGain  = illumiSensorGain;
                operationInfo.IllumiSensorValue = illumiSensorValue;

                // Controller version
                byte versionMajor = 0;
                byte versionMinor = 0;
                byte versionRevision = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorVersionInfo(out versionMajor, out versionMinor, out versionRevision, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorVersionInfo(out versionMajor, out versionMinor, out versionRevision, controllerNo);
                }
                // ControllerVersion must have at least three elements, filled as major, minor,
                // revision in that order.
                operationInfo.ControllerVersion[0] = versionMajor;
                operationInfo.ControllerVersion[1] = versionMinor;
                operationInfo.ControllerVersion[2] = versionRevision;

                
                // Human detection sensor status
                LightingControl.HUMAN_SENSOR_STATUS humanSensorStatus = (LightingControl.HUMAN_SENSOR_STATUS)byte.MaxValue;
                // The status local starts as byte.MaxValue cast to the enum, but as an out
                // argument it is replaced by the read.
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorHumanSensorStatus(out humanSensorStatus, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorHumanSensorStatus(out humanSensorStatus, controllerNo);
                }
                // Stored where no Send method in this class writes it back.
                operationInfo.HumanSensorStatus = humanSensorStatus;
                

                // True means all three groups of values were read and stored.
                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Sends one scene to a single controller or, with isGroup true, to a group. The
        /// illumination or dimming target goes first through SendIlluminationOrDimmerSettings, then
        /// the scene's limits and timing.
        /// </summary>
        public static bool SendSceneSettings(SceneInfo sceneInfo, OperationInfo operationInfo, byte sceneId, byte controllerNo, byte groupNo = 0, bool isGroup = false)
        {
            // Simulation flag setting
            if (CommonDef.isDemoModeFlag)
            {
                // In demo mode nothing is sent and the controller number and group number are not
                // adjusted.
                return true;
            }

            // System setting change (includes group specification)
            if (isGroup == true)
            {
                // For a group send the controller number is cleared: sceneId 2, controllerNo 5,
                // groupNo 3, isGroup true sends to group 3 with controller 0.
                controllerNo = 0;
            }
            else
            {
                // For a single controller the group number is cleared, so a non-zero groupNo
                // passed by the caller is ignored.
                groupNo = 0;
            }

            // This call has its own catch and message; when it fails, nothing else is sent and no
            // second message appears.
            if (SendIlluminationOrDimmerSettings(sceneInfo, operationInfo, sceneId, controllerNo, groupNo, isGroup) == false)
            {
                return false;
            }

            try
            {
                if (MainWindow.IsIRMode == true)
                {
                    // The limits are first set to 200 and 0 and only then to the scene's own
                    // maximum and minimum, in this order on both transports; keep the order when
                    // changing these calls.
                    MainWindow.lcirObj.SetMaxDimmer(200, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                    MainWindow.lcirObj.SetMinDimmer(0, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                    MainWindow.lcirObj.SetMaxDimmer(sceneInfo.MaxDimmingRateHalf, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                    MainWindow.lcirObj.SetMinDimmer(sceneInfo.MinDimmingRateHalf, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                    MainWindow.lcirObj.SetFadeIn(sceneInfo.FadeinTime, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                    MainWindow.lcirObj.SetFadeOut(sceneInfo.FadeoutTime, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                    // In IR mode the color temperature goes out before the controller-type check,
                    // while the wired branch sends it last.
                    MainWindow.lcirObj.SetColorTemp(sceneInfo.ColorTemparature, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);

                    // In IR mode the absence dimming, holding time, absence fade and off delay are
                    // sent only for UNKNOWN or ILLUMI_HUMAN_SENSOR controller types. The wired
                    // branch below sends them for every type.
                    ControllerInfo.CNTL_TYPE CntlType = CGI.GetControllerInfo().CntlType;   //check with controller type
                    if (CntlType == ControllerInfo.CNTL_TYPE.UNKNOWN || CntlType == ControllerInfo.CNTL_TYPE.ILLUMI_HUMAN_SENSOR)
                    {
                        MainWindow.lcirObj.SetNoneDimmer(sceneInfo.DimmRateDurAbsence, sceneInfo.HumanSensorMode, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                        MainWindow.lcirObj.SetHumanSensorHoldingTime(sceneInfo.HumanSensorHoldingTimeDeca, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                        MainWindow.lcirObj.SetNoneFade(sceneInfo.FadeTimeDurAbsence, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                        MainWindow.lcirObj.SetOffDelay(sceneInfo.OffDelayTimeDeca, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                    }
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    // The wired branch sends every scene setting regardless of controller type,
                    // with the same limit order as IR.
                    MainWindow.lcObj.SetMaxDimmer(200, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    MainWindow.lcObj.SetMinDimmer(0, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    MainWindow.lcObj.SetMaxDimmer(sceneInfo.MaxDimmingRateHalf, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    MainWindow.lcObj.SetMinDimmer(sceneInfo.MinDimmingRateHalf, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    MainWindow.lcObj.SetFadeIn(sceneInfo.FadeinTime, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    MainWindow.lcObj.SetFadeOut(sceneInfo.FadeoutTime, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    MainWindow.lcObj.SetNoneDimmer(sceneInfo.DimmRateDurAbsence, sceneInfo.HumanSensorMode, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    MainWindow.lcObj.SetHumanSensorHoldingTime(sceneInfo.HumanSensorHoldingTimeDeca, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    MainWindow.lcObj.SetNoneFade(sceneInfo.FadeTimeDurAbsence, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    // The absence settings are sent in the same order as in the IR branch: absence
                    // dimming with sensor mode, holding time, absence fade, off delay.
                    MainWindow.lcObj.SetOffDelay(sceneInfo.OffDelayTimeDeca, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    MainWindow.lcObj.SetColorTemp(sceneInfo.ColorTemparature, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                }

                // True means the target send and every limit and timing send succeeded.
                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// The scene's flags decide what is sent. With the sensor on and target mode set to
        /// illuminance level, the target illuminance is sent, plus dimming rate 2 for a single
        /// controller in INDIVIDUAL or BALANCE. With the sensor on and target mode off, or with
        /// the sensor off, dimming rate 1 is sent, plus rate 2 for a single controller. Rate 2 is
        /// never sent to a group.
        /// </summary>
        public static bool SendIlluminationOrDimmerSettings(SceneInfo sceneInfo, OperationInfo operationInfo, byte sceneId, byte controllerNo, byte groupNo, bool isGroup)
        {
            // Any exception from a send below stops the remaining sends; those already made stay
            // written on the controller.
            try
            {
                // Whether to use a lighting sensor (lighting control / dimming control)
                if (sceneInfo.IsIllumiSensorOn == true)
                {
                    // Light control mode (standard initial output can be omitted)
                    if (sceneInfo.IsTargetModeIllumiLevel == true)
                    {
                        if (MainWindow.IsIRMode == true)
                        {
                            // In this branch sceneInfo.IsIllumiSensorOn is true, so true is what
                            // the controller receives as the sensor flag.
                            MainWindow.lcirObj.SetTargetIllumination(sceneInfo.TargetIllumiLevel, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                        }
                        else
                        {
                            // Persistent connection closed
                            Utility.IfPersistentConnectionIsClosedThenOpen();

                            MainWindow.lcObj.SetTargetIllumination(sceneInfo.TargetIllumiLevel, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                        }

                        // The output mode checked below comes from operationInfo, not the scene,
                        // so the stored operation settings decide whether rate 2 is sent.
                        if (isGroup == false)
                        {
                            // Setting of output target illumination value (for L)
                            switch (operationInfo.DimmingOutputMode)
                            {
                                case LightingControl.DIMMER_OUTPUT_MODE.INDIVIDUAL             :
                                case LightingControl.DIMMER_OUTPUT_MODE.BALANCE        :
                                    if (MainWindow.IsIRMode == true)
                                    {
                                        // The group argument is 0 even though controllerNo is set,
                                        // since this call is reached only when isGroup is false.
                                        MainWindow.lcirObj.SetTargetDimmer2(sceneInfo.TargetDimmRate2Half, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, 0, isGroup, false);        // Group will not be valid
                                    }
                                    else
                                    {
                                        // Persistent connection closed
                                        Utility.IfPersistentConnectionIsClosedThenOpen();

                                        MainWindow.lcObj.SetTargetDimmer2(sceneInfo.TargetDimmRate2Half, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, 0, isGroup);    // Group will not be valid
                                    }
                                    break;
                                case LightingControl.DIMMER_OUTPUT_MODE.DAYLIGHT :
                                case LightingControl.DIMMER_OUTPUT_MODE.COLOR_TEMP  :
                                    // DAYLIGHT and COLOR_TEMP send no rate 2, and so does any
                                    // unlisted mode, because the switch has no default.
                                    break;
                            }
                        }
                    }
                    // Dimming mode
                    else
                    {
                        // Target dimming rate 1
                        if (MainWindow.IsIRMode == true)
                        {
                            // Rate 1 goes to groups too, with the groupNo kept by
                            // SendSceneSettings.
                            MainWindow.lcirObj.SetTargetDimmer1(sceneInfo.TargetDimmRate1Half, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                        }
                        else
                        {
                            // Persistent connection closed
                            Utility.IfPersistentConnectionIsClosedThenOpen();

                            MainWindow.lcObj.SetTargetDimmer1(sceneInfo.TargetDimmRate1Half, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                        }
                        
                        // Target dimming rate 2
                        if (isGroup == false)
                        {
                            if (MainWindow.IsIRMode == true)
                            {
                                // Reached only for a single controller, so isGroup passed here is
                                // false.
                                MainWindow.lcirObj.SetTargetDimmer2(sceneInfo.TargetDimmRate2Half    , sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, 0, isGroup, false);    // Group will not be valid
                            }
                            else
                            {
                                // Persistent connection closed
                                Utility.IfPersistentConnectionIsClosedThenOpen();

                                MainWindow.lcObj.SetTargetDimmer2(sceneInfo.TargetDimmRate2Half      , sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, 0, isGroup);    // Group will not be valid
                            }
                        }
                    }
                }
                // Illumination sensor Use Standard
                else
                {
                    // Target dimming rate 1
                    if (MainWindow.IsIRMode == true)
                    {
                        // Here the sensor flag sent is false, taken from the scene's
                        // IsIllumiSensorOn.
                        MainWindow.lcirObj.SetTargetDimmer1(sceneInfo.TargetDimmRate1Half, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup, false);
                    }
                    else
                    {
                        // Persistent connection closed
                        Utility.IfPersistentConnectionIsClosedThenOpen();

                        MainWindow.lcObj.SetTargetDimmer1(sceneInfo.TargetDimmRate1Half, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, groupNo, isGroup);
                    }
                    
                    // Target dimming rate 2
                    if (isGroup == false)
                    {
                        if (MainWindow.IsIRMode == true)
                        {
                            MainWindow.lcirObj.SetTargetDimmer2(sceneInfo.TargetDimmRate2Half, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, 0, isGroup, false); // Group will not be valid
                        }
                        else
                        {
                            // Persistent connection closed
                            Utility.IfPersistentConnectionIsClosedThenOpen();

                            MainWindow.lcObj.SetTargetDimmer2(sceneInfo.TargetDimmRate2Half, sceneInfo.IsIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, 0, isGroup); // Group will not be valid
                        }
                    }
                }
                
                // True means every send for the chosen combination of sensor, target mode and
                // output mode completed.
                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Reads one scene of one controller in a fixed order. Every read except the final
        /// output-mode read passes true in IR mode.
        /// </summary>
        public static bool RecvSceneSettings(SceneInfo sceneInfo, OperationInfo operationInfo, byte sceneId, byte controllerNo)
        {
            // Simulation flag setting
            if (CommonDef.isDemoModeFlag)
            {
                // In demo mode sceneInfo and operationInfo keep their current values.
                return true;
            }

            try
            {
                // Illumination / Determination of dimming control
                // Target lighting level
                ushort targetIllumiLevel = 0;
                bool isIllumiSensorOn = false;
                if (MainWindow.IsIRMode == true)
                {
                    // The scene's sensor flag is taken from this read, together with the target
                    // level.
                    MainWindow.lcirObj.MonitorTargetIllumination(out targetIllumiLevel, out isIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorTargetIllumination(out targetIllumiLevel, out isIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.TargetIllumiLevel = targetIllumiLevel;
                sceneInfo.IsIllumiSensorOn  = isIllumiSensorOn;

                // Target dimming rate
                byte targetDimmRate1Half = 0;
                byte targetDimmRate2Half = 0;
                if (MainWindow.IsIRMode == true)
                {
                    // Only the two rates are stored from this read; sceneInfo.IsIllumiSensorOn
                    // keeps the value from the target illumination read.
                    MainWindow.lcirObj.MonitorTargetDimmer(out targetDimmRate1Half, out targetDimmRate2Half, out isIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorTargetDimmer(out targetDimmRate1Half, out targetDimmRate2Half, out isIllumiSensorOn, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.TargetDimmRate1Half = targetDimmRate1Half;
                sceneInfo.TargetDimmRate2Half = targetDimmRate2Half;

                // Maximum dimming rate
                byte maxDimmingRateHalf = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorMaxDimmer(out maxDimmingRateHalf, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorMaxDimmer(out maxDimmingRateHalf, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                // Stored where SendSceneSettings reads the maximum from, after its 200/0 reset.
                sceneInfo.MaxDimmingRateHalf = maxDimmingRateHalf;
                // Minimum dimming rate
                byte minDimmingRateHalf = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorMinDimmer(out minDimmingRateHalf, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorMinDimmer(out minDimmingRateHalf, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.MinDimmingRateHalf = minDimmingRateHalf;

                // Produced time
                byte fadeinTime = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorFadeIn(out fadeinTime, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorFadeIn(out fadeinTime, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.FadeinTime = fadeinTime;
                // Expired time
                byte fadeoutTime = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorFadeOut(out fadeoutTime, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorFadeOut(out fadeoutTime, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.FadeoutTime = fadeoutTime;

                // Normal dimming during human absence
                byte dimmRateDurAbsence = 0;
                LightingControl.HUMAN_SENSOR_MODE humanSensorMode = LightingControl.HUMAN_SENSOR_MODE.OFF;
                if (MainWindow.IsIRMode == true)
                {
                    // One read gives both the absence dimming rate and the human sensor mode,
                    // stored separately below.
                    MainWindow.lcirObj.MonitorNoneDimmer(out dimmRateDurAbsence, out humanSensorMode, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorNoneDimmer(out dimmRateDurAbsence, out humanSensorMode, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.DimmRateDurAbsence = dimmRateDurAbsence;
                // Human detection sensor mode
                sceneInfo.HumanSensorMode = humanSensorMode;
                // Human detection sensor mode holding time (after violation)
                byte humanSensorHoldingTimeDeca = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorHumanSensorHoldingTime(out humanSensorHoldingTimeDeca, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorHumanSensorHoldingTime(out humanSensorHoldingTimeDeca, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.HumanSensorHoldingTimeDeca = humanSensorHoldingTimeDeca;

                // Fade Time Off
                byte fadeTimeDurAbsence = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorNoneFade(out fadeTimeDurAbsence, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorNoneFade(out fadeTimeDurAbsence, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.FadeTimeDurAbsence = fadeTimeDurAbsence;

                // OFF delay time
                byte offDelayTimeDeca = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorOffDelay(out offDelayTimeDeca, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorOffDelay(out offDelayTimeDeca, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                sceneInfo.OffDelayTimeDeca = offDelayTimeDeca;

                // Color temperature
                ushort colorTemparature = 0;
                if (MainWindow.IsIRMode == true)
                {
                    MainWindow.lcirObj.MonitorColorTemp(out colorTemparature, (LightingControl.SCENE_ID)sceneId, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorColorTemp(out colorTemparature, (LightingControl.SCENE_ID)sceneId, controllerNo);
                }
                // The color temperature read is the last scene-specific value; the output-mode
                // read after it closes the IR sequence.
                sceneInfo.ColorTemparature = colorTemparature;

                // Dimming output method
                // Processing takes time when processed with scene settings, and the display response overlaps and becomes unnatural, so it is recorded as
                // If there are only two adjustment light control rate display changes for initial illumination correction (on the operation setting screen), they will overlap, so do not check
                // Determined from the settings already recorded on the operation setting screen

                LightingControl.DIMMER_OUTPUT_MODE dimmerOutputMode = LightingControl.DIMMER_OUTPUT_MODE.INDIVIDUAL;  // Call setting
                byte modeParam1                                     = 0;
                byte modeParam2                                     = 0;

                if (MainWindow.IsIRMode == true)
                {
                    // Trailing false ends the IR sequence; both mode parameters from this read are
                    // ignored.
                    MainWindow.lcirObj.MonitorDimmerOutputMode(out dimmerOutputMode, out modeParam1, out modeParam2, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorDimmerOutputMode(out dimmerOutputMode, out modeParam1, out modeParam2, controllerNo);
                }
                // Only the mode is stored, replacing operationInfo.DimmingOutputMode;
                // SendIlluminationOrDimmerSettings checks this field when choosing whether to send
                // rate 2.
                operationInfo.DimmingOutputMode = dimmerOutputMode;

                // True means every scene value and the output mode were read.
                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Schedule pattern setting transmission
        /// </summary>
        /// <param name="scheduleInfo">Schedule information</param>
        /// <param name="scheduleIndex">Index of schedule pattern</param>
        /// <param name="controllerNo">Controller number (mechanical address)</param>
        /// <returns></returns>
        public static bool SendSchedulePatternSettings(ScheduleInfo scheduleInfo, byte scheduleIndex, byte controllerNo)
        {
            // Simulation flag setting
            if (CommonDef.isDemoModeFlag)
            {
                // In demo mode nothing is sent and scheduleInfo is not read.
                return true;
            }

            try
            {
                // Schedule mode
                if (MainWindow.IsIRMode == true)
                {
                    // The schedule mode is sent first, before the selected pattern is cleared and
                    // rewritten.
                    MainWindow.lcirObj.SetScheduleMode(scheduleInfo.IsScheduleModeTimer, controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.SetScheduleMode(scheduleInfo.IsScheduleModeTimer, controllerNo);
                }

                // Get schedule pattern information
                List<SchedulePatternInfo> listSchedulePatternInfo = scheduleInfo.GetSchedulePatternInfos();

                // Clear schedule pattern information
                if (MainWindow.IsIRMode == true)
                {
                    // scheduleIndex counts from 0 while the controller's pattern number counts
                    // from 1: index 0 clears pattern 1.
                    MainWindow.lcirObj.ClearSchedulePattern((byte)(scheduleIndex + 1), controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.ClearSchedulePattern((byte)(scheduleIndex + 1), controllerNo);
                }

                // Transmission of schedule pattern information.
                for (int timeScheduleCnt = 0; timeScheduleCnt < 10; timeScheduleCnt++)
                {
                    // The list must have an entry at scheduleIndex with at least ten time slots;
                    // an out-of-range index throws and is shown by the catch below.
                    TimeSchedule timeSchedule = listSchedulePatternInfo[scheduleIndex].TimeSchedules[timeScheduleCnt];
                    // A slot with no time is skipped, so after the clear above it stays empty on
                    // the controller.
                    if (timeSchedule.Time != null)
                    {
                        if (MainWindow.IsIRMode == true)
                        {
                            // Slot numbers also count from 1: index 3 holding 07:30 with
                            // scheduleIndex 0 sends pattern 1, slot 4, hour 7, minute 30 and the
                            // slot's scene.
                            MainWindow.lcirObj.SetSchedulePattern((byte)(scheduleIndex + 1),
                                                                (byte)(timeScheduleCnt + 1), (byte)timeSchedule.Time.Value.Hour, (byte)timeSchedule.Time.Value.Minute,
                                                                timeSchedule.SceneId, controllerNo, false);
                        }
                        else
                        {
                            // Persistent connection closed
                            Utility.IfPersistentConnectionIsClosedThenOpen();

                            MainWindow.lcObj.SetSchedulePattern((byte)(scheduleIndex + 1),
                                                                (byte)(timeScheduleCnt + 1), (byte)timeSchedule.Time.Value.Hour, (byte)timeSchedule.Time.Value.Minute,
                                                                timeSchedule.SceneId, controllerNo);
                        }
                    }
                }
                
                // True means the mode, the clear and every non-empty slot were sent.
                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Schedule pattern setting reception part
        /// </summary>
        /// <param name="scheduleInfo">Schedule information</param>
        /// <param name="scheduleIndex">Index of schedule pattern</param>
        /// <param name="controllerNo">Controller number (mechanical address)</param>
        /// <returns></returns>
        public static bool RecvSchedulePatternSettings(ScheduleInfo scheduleInfo, byte scheduleIndex, byte controllerNo)
        {
            // Simulation flag setting
            if (CommonDef.isDemoModeFlag)
            {
                // In demo mode the schedule objects are left as they are and true is returned.
                return true;
            }

            try
            {
                // Schedule mode
                bool isScheduleModeTimer = false;
                if (MainWindow.IsIRMode == true)
                {
                    // First read of an IR sequence that ends with slot 10.
                    MainWindow.lcirObj.MonitorScheduleMode(out isScheduleModeTimer, controllerNo, true);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorScheduleMode(out isScheduleModeTimer, controllerNo);
                }
                // The mode is stored before the slot reads, so it stays updated even if a slot
                // read fails.
                scheduleInfo.IsScheduleModeTimer = isScheduleModeTimer;

                // Get schedule pattern information
                List<SchedulePatternInfo> listSchedulePatternInfo = scheduleInfo.GetSchedulePatternInfos();

                // Receive schedule pattern information
                for (int timeScheduleCnt = 0; timeScheduleCnt < 10; timeScheduleCnt++)
                {
                    // Slots are updated in place inside the existing TimeSchedule objects; the
                    // list must reach scheduleIndex and hold ten slots.
                    TimeSchedule timeSchedule = listSchedulePatternInfo[scheduleIndex].TimeSchedules[timeScheduleCnt];
                    
                    DateTime? time = null;
                    LightingControl.SCENE_ID    sceneId = LightingControl.SCENE_ID.SCENE_1; // Call setting
                    if (CommonDef.isDemoModeFlag)
                    {
                        timeSchedule.Time       = time;
                        timeSchedule.SceneId    = sceneId;
                    }
                    else
                    {                    
                        if (MainWindow.IsIRMode == true)
                        {
                            bool isContinuousReceiving = true;
                            // Slot index 9 is the tenth and last read, so only it passes false.
                            if (timeScheduleCnt == 9)
                            {
                                isContinuousReceiving = false;
                            }
                            MainWindow.lcirObj.MonitorSchedulePattern(out time, out sceneId, (byte)(scheduleIndex + 1),
                                                                    (byte)(timeScheduleCnt + 1), controllerNo, isContinuousReceiving);
                        }
                        else
                        {
                            // Persistent connection closed
                            Utility.IfPersistentConnectionIsClosedThenOpen();
                    
                            MainWindow.lcObj.MonitorSchedulePattern(out time, out sceneId, (byte)(scheduleIndex + 1),
                                                                    (byte)(timeScheduleCnt + 1), controllerNo);
                        }
                        // An empty slot comes back as a null time and is stored as null, matching
                        // what SendSchedulePatternSettings skips.
                        timeSchedule.Time       = time;
                        timeSchedule.SceneId    = sceneId;
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Sending part of weekly schedule setting
        /// </summary>
        /// <param name="scheduleInfo">Schedule information</param>
        /// <param name="controllerNo">Controller number (mechanical address)</param>
        /// <returns></returns>
        public static bool SendWeekScheduleSettings(ScheduleInfo scheduleInfo, byte controllerNo)
        {
            // Simulation flag setting
            if (CommonDef.isDemoModeFlag)
            {
                // In demo mode nothing is sent and true is returned.
                return true;
            }

            try
            {
                // One send per entry of WeekSchedules, for CommonDef.DAYS_PER_WEEK entries; the
                // list must hold at least that many.
                for (int weekScheduleCnt = 0; weekScheduleCnt < CommonDef.DAYS_PER_WEEK; weekScheduleCnt++)
                {
                    WeekSchedule weekSchedule = scheduleInfo.WeekSchedules[weekScheduleCnt];
                    if (MainWindow.IsIRMode == true)
                    {
                        bool isContinuousReceiving = true;
                        // In IR mode the entry at index 6 closes the sequence with false and all
                        // earlier ones pass true.
                        if (weekScheduleCnt == 6)
                        {
                            isContinuousReceiving = false;
                        }
                        // The day sent comes from each entry's own DayOfWeek, not from the loop
                        // index.
                        MainWindow.lcirObj.SetWeekSchedule(weekSchedule.ScheduleId, weekSchedule.DayOfWeek, controllerNo, isContinuousReceiving);
                    }
                    else
                    {
                        // Persistent connection closed
                        Utility.IfPersistentConnectionIsClosedThenOpen();

                        MainWindow.lcObj.SetWeekSchedule(weekSchedule.ScheduleId, weekSchedule.DayOfWeek, controllerNo);
                    }
                }
                
                // True means every day's schedule id was sent.
                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Receiving part of weekly schedule setting
        /// </summary>
        /// <param name="scheduleInfo">Schedule information</param>
        /// <param name="controllerNo">Controller number (mechanical address)</param>
        /// <returns></returns>
        public static bool RecvWeekScheduleSettings(ScheduleInfo scheduleInfo, byte controllerNo)
        {
            // Simulation flag setting
            if (CommonDef.isDemoModeFlag)
            {
                // In demo mode the week entries keep their current schedule ids.
                return true;
            }

            try
            {
                for (int weekScheduleCnt = 0; weekScheduleCnt < CommonDef.DAYS_PER_WEEK; weekScheduleCnt++)
                {
                    LightingControl.SCHEDULE_ID scheduleId = LightingControl.SCHEDULE_ID.SCHEDULE_1;   // Call setting
                    if (MainWindow.IsIRMode == true)
                    {
                        bool isContinuousReceiving = true;
                        if (weekScheduleCnt == 6)
                        {
                            isContinuousReceiving = false;
                        }
                        // The loop index is cast straight to DAY_OF_WEEK_ID, so index n asks for
                        // that enum's value n.
                        MainWindow.lcirObj.MonitorWeekSchedule(out scheduleId, (LightingControl.DAY_OF_WEEK_ID)weekScheduleCnt, controllerNo, isContinuousReceiving);
                    }
                    else
                    {
                        // Persistent connection closed
                        Utility.IfPersistentConnectionIsClosedThenOpen();

                        MainWindow.lcObj.MonitorWeekSchedule(out scheduleId, (LightingControl.DAY_OF_WEEK_ID)weekScheduleCnt, controllerNo);
                    }
                    // Only ScheduleId is updated; the DayOfWeek already stored in each entry is
                    // left alone.
                    scheduleInfo.WeekSchedules[weekScheduleCnt].ScheduleId = scheduleId;
                }

                // True means every day was read and stored.
                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Annual calendar setting transmission part
        /// </summary>
        /// <param name="scheduleInfo">Schedule information</param>
        /// <param name="controllerNo">Controller number (mechanical address)</param>
        /// <returns></returns>
        public static bool SendYearScheduleSettings(ScheduleInfo scheduleInfo, byte controllerNo)
        {
            // Simulation flag setting
            if (CommonDef.isDemoModeFlag)
            {
                // In demo mode the specific-day list is not sorted or sent.
                return true;
            }

            try
            {
                // Sort list
                scheduleInfo.SortSpecificDayList();

                // Clear specific day information
                if (MainWindow.IsIRMode == true)
                {
                    // The controller's specific days are cleared after the list is sorted, so
                    // every entry sent after this is numbered anew.
                    MainWindow.lcirObj.ClearSpecificDays(controllerNo, false);
                }
                else
                {
                    // Persistent connection closed
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.ClearSpecificDays(controllerNo);
                }

                // Set specific day information
                byte daysCnt = 1;
                // Entries go out in sorted order, numbered from 1: the first sorted date is entry
                // 1, the second entry 2, and so on.
                foreach (SpecificDay specificDay in scheduleInfo.SpecificDayList)
                {
                    if (MainWindow.IsIRMode == true)
                    {
                        MainWindow.lcirObj.SetSpecificDay(specificDay.ScheduleNo, daysCnt,
                                                        (byte)specificDay.SpecificDate.Month, (byte)specificDay.SpecificDate.Day,
                                                        controllerNo, false);
                    }
                    else
                    {
                        // Persistent connection closed
                        Utility.IfPersistentConnectionIsClosedThenOpen();

                        MainWindow.lcObj.SetSpecificDay(specificDay.ScheduleNo, daysCnt,
                                                        (byte)specificDay.SpecificDate.Month, (byte)specificDay.SpecificDate.Day,
                                                        controllerNo);
                    }
                    // daysCnt is a byte, so it counts 1 to 255 and then wraps to 0.
                    daysCnt++;
                }
                // True means the clear and every entry were sent.
                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Annual calendar setting reception part
        /// </summary>
        /// <param name="scheduleInfo">Schedule information</param>
        /// <param name="controllerNo">Controller number (mechanical address)</param>
        /// <returns></returns>
        public static bool RecvYearScheduleSettings(ScheduleInfo scheduleInfo, byte controllerNo)
        {
            // Simulation flag setting
            if (CommonDef.isDemoModeFlag)
            {
                // In demo mode the list is not cleared and true is returned.
                return true;
            }

            try
            {
                // Clear the list
                scheduleInfo.ClearSpecificDayList();

                // Specific day information doesn't know how many it has, so get it 30 days first
                for (int daysCnt = 0; daysCnt < 30; daysCnt++)
                {
                    // Thirty entries, numbered 1 to 30, are read each time whether or not the
                    // controller holds that many.
                    DateTime? specificDate = null;
                    byte scheduleNo = 0;
                    if (MainWindow.IsIRMode == true)
                    {
                        bool isContinuousReceiving = true;
                        // Entry index 29 (number 30) is the last read, so only it passes false in
                        // IR mode.
                        if (daysCnt == 29)
                        {
                            isContinuousReceiving = false;
                        }
                        MainWindow.lcirObj.MonitorSpecificDay(out specificDate, out scheduleNo, (byte)(daysCnt + 1), controllerNo, isContinuousReceiving);
                    }
                    else
                    {
                        // Persistent connection closed
                        Utility.IfPersistentConnectionIsClosedThenOpen();

                        MainWindow.lcObj.MonitorSpecificDay(out specificDate, out scheduleNo, (byte)(daysCnt + 1), controllerNo);
                    }

                    // Add to UI list
                    // Add the obtained date and schedule number as pairs
                    if ((specificDate != null) && (specificDate.HasValue))
                    {
                        // Only entries that return a date are added, so empty entries leave no gap
                        // in the list.
                        scheduleInfo.AddSpecificDay(specificDate.Value, scheduleNo);
                    }
                }

                // A read failure after the list was cleared leaves only the entries added before
                // it.
                return true;
            }
            catch (Exception e)
            {
                if ((Utility.IsDeviceNotConnectedException(e)) == true)
                {
                    return false;
                }

                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }
    }
}
