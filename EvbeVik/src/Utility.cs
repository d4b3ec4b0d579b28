/*
 * Shared static helpers for the lighting-control UI. Type initialisation builds a table linking
 * controller types to list indexes and images, and sets the persistent-connection lifetime.
 * GetConfig rebuilds the controller and group lists in CGI by polling controller numbers 1 to 10
 * through MonitorControllerCircuitGroup, then drops empty groups and repairs the current
 * selection. CheckConnection runs the full startup sequence: local address check, unit connection
 * test, then GetConfig. The persistent connection helpers reopen the link once it is older than 90
 * seconds. Other helpers cover validation-tree walks, UI-thread message boxes, CSV quoting, text
 * measurement, and a SHA-256 hash whose 64-character form the EP file stores.
 */
using Microsoft.Win32;
using EvbeVik.Properties;
using NORDERIX.MILCOSComm;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    internal static class Utility
    {
        /// <summary>
        /// Static field initialisers, including the "= null" on the readonly regexes and on
        /// cntlTypeIndexList, run before this body, so the values assigned here replace them.
        /// </summary>
        static Utility()
        {
            // 0 hours, 1 minute, 30 seconds: a persistent connection older than 90 seconds is
            // closed and reopened.
            PERSISNTANT_CONNECTION_TIMESPAN_MAX = new TimeSpan(0, 1, 30);
            try
            {
                // Each pattern matches a single character, so IsMatch is true when at least one
                // character of the tested text is in the set.
                rxOnlyPositiveNumeric = new Regex("[0-9.]");
                rxOnlyPositiveInteger = new Regex("[0-9]");
                rxOnlyInteger = new Regex("[\\-0-9]");
                rxOnlyCapitalAlphaPositiveInteger = new Regex("[A-Z0-9]");

                // The index field is the position used by the Get...Index/Val/Image lookups below.
                // Keeping it unique per entry keeps those lookups one-to-one.
                cntlTypeIndexList = new List<CntlTypeIndex>
                {
                    new CntlTypeIndex { index = 0, cntlType = ControllerInfo.CNTL_TYPE.ILLUMI_SENSOR },
                    new CntlTypeIndex { index = 1, cntlType = ControllerInfo.CNTL_TYPE.ILLUMI_HUMAN_SENSOR },
                    new CntlTypeIndex { index = 2, cntlType = ControllerInfo.CNTL_TYPE.SENSORLESS },
                    new CntlTypeIndex { index = 3, cntlType = ControllerInfo.CNTL_TYPE.UNKNOWN },
                    new CntlTypeIndex { index = 4, cntlType = ControllerInfo.CNTL_TYPE.EQUIPMENT }
                };
                foreach (CntlTypeIndex ctl in cntlTypeIndexList)
                {
                    // A BitmapImage must receive its UriSource between BeginInit and EndInit. The
                    // image is loaded from a path relative to the application.
                    var tmp = new BitmapImage();
                    tmp.BeginInit();
                    switch (ctl.index)
                    {
                        case 0:
                            tmp.UriSource = new Uri("images/ms681s_a.png", UriKind.Relative);
                            break;
                        case 1:
                            tmp.UriSource = new Uri("images/ms682s_a.png", UriKind.Relative);
                            break;
                        case 2:
                            tmp.UriSource = new Uri("images/ms683s_a.png", UriKind.Relative);
                            break;
                        case 3:
                            tmp.UriSource = new Uri("images/ms_unknown_a.png", UriKind.Relative);
                            break;
                        case 4:
                            tmp.UriSource = new Uri("images/ms851_a.png", UriKind.Relative);
                            break;
                    }
                    tmp.EndInit();
                    ctl.bImage = tmp;
                }
            }
            catch (Exception ex)
            {
                MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        public class CntlTypeIndex
        {
            public ControllerInfo.CNTL_TYPE cntlType;
            public int index;
            public BitmapImage bImage;
        }

        /// <summary>
        /// Filled once by the static constructor and searched linearly by GetCntlTypeIndex,
        /// GetCntlTypeVal and GetCntlTypeImage.
        /// </summary>
        public static List<CntlTypeIndex> cntlTypeIndexList = null;

        #region Constants/Regex
        private static readonly Regex rxOnlyPositiveNumeric = null;
        private static readonly Regex rxOnlyPositiveInteger = null;
        private static readonly Regex rxOnlyInteger = null;
        private static readonly Regex rxOnlyCapitalAlphaPositiveInteger = null;
        private const byte LOOPBACK_ADDR_FIRST_BYTE = 127;
        private const byte CLASS_C_ADDR_FIRST_BYTE = 192;
        private const byte CLASS_C_ADDR_SECOND_BYTE = 168;
        private const double THRESHOLD_WIDTH_FACTOR = 0.9;
        private const int DEVICE_NOT_CONNECT_HRESULT = -2147023729;
        private const int DEVICE_NOT_CONNECT_HRESULT_WIN8 = -2146232800;
        #endregion
        #region Regex
        /// <summary>
        /// Recurses through the logical tree and returns false as soon as any element has a
        /// validation error. A null root also counts as invalid, and children that are not
        /// DependencyObjects, such as plain strings, are skipped.
        /// </summary>
        public static bool IsValueValid(DependencyObject element)
        {
            if (element == null)
            {
                return false;
            }

            if (Validation.GetHasError(element))
            {
                return false;
            }

            foreach (object child in LogicalTreeHelper.GetChildren(element))
            {
                if (child is DependencyObject)
                {
                    if (!IsValueValid((DependencyObject)child))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Sets IsEnabled only on direct UIElement children; grandchildren keep their own value
        /// unless they inherit it through WPF.
        /// </summary>
        public static void ChangeChildrenIsEnabled(DependencyObject element, bool isEnabled)
        {
            if (element == null)
            {
                return;
            }

            foreach (object child in LogicalTreeHelper.GetChildren(element))
            {
                if (child is UIElement)
                {
                    ((UIElement)child).IsEnabled = isEnabled;
                }
            }
        }
        /// <summary>
        /// Walks the logical tree clearing validation errors on each TextBox whose Text is bound,
        /// then pulls the source value back into it so the invalid input disappears.
        /// </summary>
        public static void ClearChildrenTextBoxesInvalid(DependencyObject element)//TextBoxのみ
        {
            if (element == null)
            {
                return;
            }

            try
            {
                foreach (object child in LogicalTreeHelper.GetChildren(element))
                {
                    if (child is TextBox)
                    {
                        BindingExpression be = ((TextBox)child).GetBindingExpression(TextBox.TextProperty);
                        // Returning here ends only the current level of the walk, so the remaining
                        // siblings of an unbound TextBox are not visited, although the caller's
                        // loop continues.
                        if (be == null)
                        {
                            return;
                        }
                        else
                        {
                            Validation.ClearInvalid(be);
                            be.UpdateTarget();
                        }
                    }
                    else if (child is DependencyObject)
                    {
                        ClearChildrenTextBoxesInvalid((DependencyObject)child);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }
        /// <summary>
        /// These checks suit per-character input. For a whole string, "a5" passes
        /// onlyPositiveInteger because one of its characters matches.
        /// </summary>
        public static bool onlyPositiveInteger(string text)
        {
            return rxOnlyPositiveInteger.IsMatch(text);
        }
        public static bool onlyPositiveNumeric(string text)
        {
            return rxOnlyPositiveNumeric.IsMatch(text);
        }
        public static bool onlyInteger(string text)
        {
            return rxOnlyInteger.IsMatch(text);
        }
        public static bool onlyCapitalAlphaPositiveInteger(string text)
        {
            return rxOnlyCapitalAlphaPositiveInteger.IsMatch(text);
        }
        #endregion Regex

        #region Common
        public static bool CheckConnectedNetworkValid(out byte networkAddr, out byte localHostAddr)
        {
            IPAddress[] addrs = Dns.GetHostAddresses(Dns.GetHostName());
            // 255 is returned in both outputs when no address qualifies.
            networkAddr = 255;
            localHostAddr = 255;
            bool result = false;

            foreach (IPAddress addr in addrs)
            {
                if (addr.AddressFamily == AddressFamily.InterNetwork)
                {
                    byte[] ipv4bytes = addr.GetAddressBytes();

                    if (ipv4bytes[0] == LOOPBACK_ADDR_FIRST_BYTE) { continue; }
                    if (CommonDef.isDemoModeFlag || (ipv4bytes[0] == CLASS_C_ADDR_FIRST_BYTE && ipv4bytes[1] == CLASS_C_ADDR_SECOND_BYTE)) //対象ネットワークの場合
                    {
                        networkAddr = ipv4bytes[2];
                        localHostAddr = ipv4bytes[3];
                        result = true;
                    }
                }
            }

            if (result == false)
            {
                MessageBoxShow(Resources.NETWORK_ADDR_ERROR_MESSAGE_A + Environment.NewLine + Environment.NewLine
                   + Resources.NETWORK_ADDR_ERROR_MESSAGE_B + Environment.NewLine
                   + Resources.NETWORK_ADDR_ERROR_MESSAGE_C + Environment.NewLine + Resources.NETWORK_ADDR_ERROR_MESSAGE_D + Environment.NewLine
                   + Resources.NETWORK_ADDR_ERROR_MESSAGE_E + Environment.NewLine + Resources.NETWORK_ADDR_ERROR_MESSAGE_F, UserMessageBox.MessageKind.NOT_AVAILABLE);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Shows the modal box on the application's UI thread. Dispatcher.Invoke is synchronous, so
        /// retVal already holds the button pressed when this method returns, even when it is called
        /// from a worker thread.
        /// </summary>
        public static UserMessageBox.ButtonResult MessageBoxShow(string message, UserMessageBox.MessageKind messageKind)
        {
            UserMessageBox.ButtonResult retVal = UserMessageBox.ButtonResult.NONE;
            var disp = Application.Current.Dispatcher;
            if (disp.CheckAccess())
            {
                retVal = MessageBoxShowCore(message, messageKind);
            }
            else
            {
                disp.Invoke(new DispErrorMessageDelegate(delegate () { retVal = MessageBoxShowCore(message, messageKind); }));
            }
            return retVal;
        }

        /**
        * @brief            デジタイザーの機能を取得
        * 
        * @param[out]   isDegitizer     デジタイザ装着判定結果
        * @param[out]   maxTouches      デジタイザがサポートしている最大タッチ数
        * 
        * @retval       なし
        */
        public static void GetDigitizerInfo(out bool isDegitizer, out int maxTouches)
        {
            isDegitizer = false;
            maxTouches = 0;
            var digitizerSupportedFlags = NativeMethods.GetSystemMetrics(NativeMethods.SystemMetric.SM_DIGITIZER);

            // A zero flag set means no digitizer, so isDegitizer stays false and maxTouches stays
            // 0.
            if (digitizerSupportedFlags == 0)
            {
                return;
            }
            else
            {
                isDegitizer = true;

                // デジタイザがサポートする最大タッチ数を取得
                maxTouches = NativeMethods.GetSystemMetrics(NativeMethods.SystemMetric.SM_MAXIMUMTOUCHES);
            }
        }
        #endregion

        #region Controller/Network
        /// <summary>
        /// Rebuilds CGI.ControllerInfos and CGI.GroupInfos from the controllers, then makes the
        /// selected controller and group valid. Possible results are SUCCESS, NETWORK_ERROR
        /// (polling stopped at the failing controller), and CONFIG_ERROR (no controller answered).
        /// </summary>
        public static LightingControl.CONTROLLER_MONITOR_STATUS GetConfig()
        {
            if (MainWindow.IsIRMode) { return GetConfigIR(); }

            // Group membership lists are emptied first so that MonitorControllerCircuitGroup can
            // refill them from fresh answers, while the GroupInfo objects themselves are kept.
            foreach (GroupInfo gi in CGI.GroupInfos)
            {
                gi.ControllerNoList.Clear();
            }


            // Controller numbers 1 through 10 are polled in order. For example, if controllers 2
            // and 5 both report group 3, group 3 ends up listing 2 then 5.
            for (byte i = 1; i <= 10; i++)
            {
                var retVal = MonitorControllerCircuitGroup(i);
                if (retVal == LightingControl.CONTROLLER_MONITOR_STATUS.NETWORK_ERROR)
                {
                    // Returning here leaves the lists partly rebuilt and isConfigUpdated unset.
                    return retVal;
                }

                // A selected controller that stopped answering is deselected; the block below then
                // selects the lowest remaining number.
                if (retVal == LightingControl.CONTROLLER_MONITOR_STATUS.DISCONNECTED && i == CGI.SelectedControllerNo)
                {
                    CGI.SelectedControllerNo = 0;
                }
            }

            // On this path the groups are not pruned and isConfigUpdated is not set.
            if (CGI.ControllerInfos.Count == 0)
            {
                CGI.SelectedControllerNo = 0;
                return LightingControl.CONTROLLER_MONITOR_STATUS.CONFIG_ERROR;
            }
            else
            {
                // Sorts ascending by number; the subtraction gives a negative, zero or positive
                // comparison result.
                CGI.ControllerInfos.Sort(delegate (ControllerInfo a, ControllerInfo b) { return a.No - b.No; });
                if (CGI.SelectedControllerNo == 0)
                {
                    CGI.SelectedControllerNo = CGI.ControllerInfos[0].No;
                }
            }

            // Groups are collected first and removed afterwards because a List cannot be modified
            // while foreach enumerates it.
            var deleteList = new List<GroupInfo>();
            foreach (GroupInfo gi in CGI.GroupInfos)
            {
                if (gi.ControllerNoList.Count == 0)
                {
                    if (gi.No == CGI.SelectedGroupNo)
                    {
                        CGI.SelectedGroupNo = 0;
                    }
                    deleteList.Add(gi);
                }
            }

            foreach (GroupInfo gi in deleteList)
            {
                if (gi.No == CGI.SelectedGroupNo)
                {
                    CGI.SelectedGroupNo = 0;
                }

                CGI.GroupInfos.Remove(gi);
            }

            // When every group was pruned, SelectedGroupNo is left at 0.
            if (CGI.GroupInfos.Count > 0)
            {
                CGI.GroupInfos.Sort(delegate (GroupInfo a, GroupInfo b) { return a.No - b.No; });
                if (CGI.SelectedGroupNo == 0)
                {
                    CGI.SelectedGroupNo = CGI.GroupInfos[0].No;
                }
            }

            CommonDef.isConfigUpdated = true;

            return LightingControl.CONTROLLER_MONITOR_STATUS.SUCCESS;
        }

        /// <summary>
        /// In IR mode there is no polling: groups 1 to 255 are created, each listing controller
        /// number 0. The counter is an int because a byte counter compared with &lt;= 255 would
        /// wrap to 0 and never stop.
        /// </summary>
        private static LightingControl.CONTROLLER_MONITOR_STATUS GetConfigIR()
        {
            CGI.GroupInfos.Clear();

            for (int i = 1; i <= 255; i++)
            {
                GroupInfo gi = new GroupInfo((byte)i);
                gi.ControllerNoList.Add(0);
                CGI.GroupInfos.Add(gi);
            }

            if (CGI.SelectedGroupNo == 0)
            {
                CGI.SelectedGroupNo = CGI.GroupInfos[0].No;
            }

            CommonDef.isConfigUpdated = true;

            return LightingControl.CONTROLLER_MONITOR_STATUS.SUCCESS;
        }

        /// <summary>
        /// Asks one controller for its group number and updates CGI. An unanswered controller is
        /// removed; an answering one is updated or added with the reported group. The controller is
        /// then appended to that group, and the group is created if needed.
        /// </summary>
        private static LightingControl.CONTROLLER_MONITOR_STATUS MonitorControllerCircuitGroup(byte controllerNo)
        {
            byte groupCount = 1;
            byte no = 0;
            // The persistent link is opened or refreshed before each query, so a link older than
            // 90 seconds is renewed in the middle of a polling run.
            Utility.IfPersistentConnectionIsClosedThenOpen();

            // groupCount is passed as 1; the group number comes back through no.
            var s = MainWindow.lcObj.MonitorGroup(out no, controllerNo, groupCount);

            if (s == LightingControl.CONTROLLER_MONITOR_STATUS.NETWORK_ERROR)
            {
                return s;
            }
            else if (s == LightingControl.CONTROLLER_MONITOR_STATUS.DISCONNECTED)
            {
                var foundController = CGI.GetControllerInfo(controllerNo);
                if (foundController != null)
                {
                    CGI.ControllerInfos.Remove(foundController);
                }

                return LightingControl.CONTROLLER_MONITOR_STATUS.DISCONNECTED;
            }
            else if (s == LightingControl.CONTROLLER_MONITOR_STATUS.SUCCESS)
            {
                var foundControllerInfo = CGI.GetControllerInfo(controllerNo);
                if (foundControllerInfo != null)
                {
                    foundControllerInfo.GroupNo = no;
                }
                else
                {
                    foundControllerInfo = new ControllerInfo(controllerNo, no);
                    CGI.ControllerInfos.Add(foundControllerInfo);
                }
            }

            // Group number 0 means the controller belongs to no group, so it stays in
            // ControllerInfos but joins no GroupInfo.
            if (no == 0)
            {
                return  LightingControl.CONTROLLER_MONITOR_STATUS.SUCCESS;
            }

            var isFound = false;
            foreach (GroupInfo gi in CGI.GroupInfos)
            {
                if (gi.No == no)
                {
                    gi.ControllerNoList.Add(controllerNo);
                    isFound = true;
                    break;
                }
            }

            if (!isFound)
            {
                GroupInfo newGroupInfo = new GroupInfo(no);
                newGroupInfo.ControllerNoList.Add(controllerNo);
                CGI.GroupInfos.Add(newGroupInfo);
            }

            return LightingControl.CONTROLLER_MONITOR_STATUS.SUCCESS;
        }

        public static void DispatcherChangeEnableDisable(UIElement elem, bool isEnable)
        {
            // Invoke blocks until the UI thread has applied the change, so callers on worker
            // threads see it done on return.
            elem.Dispatcher.Invoke(new Action(() => { ChangeEnableDisable(elem, isEnable); }));
        }
        public static void ChangeEnableDisable(UIElement elem, bool isEnable)
        {
            elem.IsEnabled = isEnable;
            if (isEnable)
            {
                elem.Opacity = 1;
            }
            else
            {
                // Disabled elements are dimmed to a quarter opacity as well as made
                // non-interactive.
                elem.Opacity = 0.25;
            }
        }

        /// <summary>
        /// True only when every bit of checkStatus is set in errorStatuses. With errorStatuses
        /// 0b0110, checking 0b0100 gives true and checking 0b0101 gives false; a checkStatus of 0
        /// always gives true.
        /// </summary>
        public static bool CheckErrorStatus(LightingControl.ERROR_STATUS errorStatuses, LightingControl.ERROR_STATUS checkStatus)
        {
            return (errorStatuses & checkStatus) == checkStatus ? true : false;
        }

        #endregion

        #region Etc.
        /// <summary>
        /// Quotes a CSV field only when it contains a quote, comma, CR or LF, or begins or ends
        /// with a space or tab; otherwise the text is returned unchanged.
        /// </summary>
        public static string EncloseDoubleQuotesIfNeed(string field)
        {
            if (NeedEncloseDoubleQuotes(field))
            {
                return EncloseDoubleQuotes(field);
            }
            return field;
        }
        public static string EncloseDoubleQuotes(string field)
        {
            if (field.IndexOf('"') > -1)
            {
                // Embedded quotes are doubled before wrapping, so He said "hi" becomes "He said
                // ""hi""".
                field = field.Replace("\"", "\"\"");
            }
            return "\"" + field + "\"";
        }
        public static bool NeedEncloseDoubleQuotes(string field)
        {
            return field.IndexOf('"') > -1 ||
                field.IndexOf(',') > -1 ||
                field.IndexOf('\r') > -1 ||
                field.IndexOf('\n') > -1 ||
                field.StartsWith(" ") ||
                field.StartsWith("\t") ||
                field.EndsWith(" ") ||
                field.EndsWith("\t");
        }

        public static void Unuse(params object[] objs)
        {
            //ワーニング回避用
        }

        /// <summary>
        /// Caps a tooltip's width at 90 % of its window's rendered width. For a 1000-unit window, a
        /// tooltip wider than 900 is set to exactly 900, and a narrower one is left alone.
        /// </summary>
        public static void WhenToolTipOpened(object sender)
        {
            ToolTip toolTip = sender as ToolTip;
            if (toolTip == null)
            {
                return;
            }

            //可変ツールチップ長を設定する
            double thresholdWidth = System.Windows.Window.GetWindow(toolTip).RenderSize.Width * THRESHOLD_WIDTH_FACTOR;

            if (toolTip.RenderSize.Width > thresholdWidth)
            {
                toolTip.Width = thresholdWidth;
            }
        }

        /// <summary>
        /// Only used in IR mode. It scans the inner-exception chain, starting below ex itself, for
        /// an IOException whose HRESULT equals one of the two constants. On a match it shows the
        /// not-connected message and returns true.
        /// </summary>
        public static bool IsDeviceNotConnectedException(Exception ex)
        {
            if (!MainWindow.IsIRMode) { return false; }

            if (ex == null || ex == null) { return false; }

            Exception exception = ex.InnerException;
            while (exception != null)
            {
                if (exception is IOException)
                {
                        int check = System.Runtime.InteropServices.Marshal.GetHRForException(exception);
                    if (check == DEVICE_NOT_CONNECT_HRESULT || check == DEVICE_NOT_CONNECT_HRESULT_WIN8)
                    {
                        MessageBoxShow(Properties.Resources.DEVICE_NOT_CONNECTED_ERROR_MESSAGE, UserMessageBox.MessageKind.ERROR);
                        return true;
                    }
                }
                exception = exception.InnerException;
            }
            return false;
        }


        /// <summary>
        /// Measures the rendered width in device-independent units, using the current culture and
        /// left-to-right flow. The brush does not affect the width.
        /// </summary>
        public static double MeasuredStringWidth(string text, double fontSize, Typeface typeFace)
        {
            FormattedText formattedText = new FormattedText(
                text,
                CultureInfo.CurrentCulture,
                System.Windows.FlowDirection.LeftToRight,
                typeFace,
                (double)fontSize,
                System.Windows.Media.Brushes.Black);
            return formattedText.Width;
        }

        /// <summary>
        /// Removes characters from the end of the TextBox text until it renders no wider than
        /// refWidthStr in the same font. The width of refWidthStr acts as the limit, whatever its
        /// content. A null TextBox yields null.
        /// </summary>
        public static string GetAdjustedWidthString(TextBox tb, string refWidthStr)
        {
            if (tb == null) { return null; }

            var typeface = new Typeface(tb.FontFamily, tb.FontStyle, tb.FontWeight, tb.FontStretch);
            double refWidth = MeasuredStringWidth(refWidthStr, tb.FontSize, typeface);
            string result = tb.Text;
            while (MeasuredStringWidth(result, tb.FontSize, typeface) > refWidth)
            {
                int lastIndex = result.Length - 1;
                // Empty text measures 0 and so already leaves the loop. This guard only returns ""
                // if the loop is entered with nothing left to remove.
                if (lastIndex < 0) { return ""; }
                result = result.Remove(lastIndex, 1);
            }

            return result;
        }

        /// <summary>
        /// Prints only when the user confirms the dialog; cancelling or closing it does nothing.
        /// </summary>
        public static void PrintVisual(Visual visual, string description)
        {
            PrintDialog printDialog = new PrintDialog();

            Nullable<bool> dialogResult = printDialog.ShowDialog();

            if (dialogResult.HasValue && dialogResult.Value == true)
            {
                printDialog.PrintVisual(visual, description);
            }
        }

        #endregion

        #region Timeout for Connection

        /// <summary>
        /// ShowDialog blocks until the box closes. The pressed button is then read from the static
        /// UserMessageBox.buttonResult field, so two boxes open at once would share it.
        /// </summary>
        private static UserMessageBox.ButtonResult MessageBoxShowCore(string message, UserMessageBox.MessageKind messageKind)
        {
            UserMessageBox userMessageBox = new UserMessageBox { message = message, messageKind = messageKind };
            userMessageBox.ShowDialog();
            return UserMessageBox.buttonResult;
        }

        /// <summary>
        /// Clones an object graph by serialising it to memory with BinaryFormatter and reading it
        /// back. Every type in the graph must be marked serialisable, or the serialiser's exception
        /// reaches the caller.
        /// </summary>
        public static T DeepCopy<T>(T target)
        {
            T result;
            try
            {
                using (var ms = new MemoryStream())
                {
                    var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    formatter.Serialize(ms, target);
                    // The stream must be rewound, otherwise Deserialize would start reading at the
                    // end of the data just written.
                    ms.Position = 0;
                    result = (T)formatter.Deserialize(ms);
                }
            }
            catch
            {
                throw;
            }

            return result;
        }

        /// <summary>
        /// In persistent-TCP mode, keeps a connection that is open and less than 90 seconds old,
        /// and otherwise closes it and opens a new one. For example, a link opened at 10:00:00 and
        /// checked at 10:01:40 (100 s) is reopened.
        /// </summary>
        public static void IfPersistentConnectionIsClosedThenOpen()
        {
            if (!MainWindow.IsPersistentTCPConnection)
            {
                return;
            }

            try
            {
                if (DateTime.Now - Utility.dtLastConnectionOpen > Utility.PERSISNTANT_CONNECTION_TIMESPAN_MAX)
                {
                    if (MainWindow.lcObj.IsConnected())
                    {
                        MainWindow.lcObj.Close();
                    }
                }
                else if (MainWindow.lcObj.IsConnected())
                {
                    return;
                }

                MainWindow.lcObj.Open();

                // The timestamp is only refreshed after Open returns. If Open throws, the old time
                // stays and the exception reaches the caller.
                Utility.dtLastConnectionOpen = DateTime.Now;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Has no effect outside persistent mode, and leaves dtLastConnectionOpen unchanged.
        /// </summary>
        public static void IfPersistentConnectionIsOpenedThenClose()
        {
            if (!MainWindow.IsPersistentTCPConnection)
            {
                return;
            }

            try
            {
                if (MainWindow.lcObj.IsConnected())
                {
                    MainWindow.lcObj.Close();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Returns -1 when the type has no entry in the table.
        /// </summary>
        public static int GetCntlTypeIndex(ControllerInfo.CNTL_TYPE cntlType)
        {
            int retVal = -1;
            foreach (CntlTypeIndex p in cntlTypeIndexList)
            {
                if (p.cntlType == cntlType)
                {
                    retVal = p.index;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// A negative or unmatched index maps to CNTL_TYPE.UNKNOWN.
        /// </summary>
        public static ControllerInfo.CNTL_TYPE GetCntlTypeVal(int index)
        {
            ControllerInfo.CNTL_TYPE retVal = ControllerInfo.CNTL_TYPE.UNKNOWN;
            if (index < 0)
            {
                return retVal;
            }
            foreach (CntlTypeIndex p in cntlTypeIndexList)
            {
                if (p.index == index)
                {
                    retVal = p.cntlType;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// A negative or unmatched index returns null instead of an image.
        /// </summary>
        public static BitmapImage GetCntlTypeImage(int index)
        {
            BitmapImage retVal = null;
            if (index < 0)
            {
                return retVal;
            }
            foreach (CntlTypeIndex p in cntlTypeIndexList)
            {
                if (p.index == index)
                {
                    retVal = p.bImage;
                    break;
                }
            }
            return retVal;
        }

        public static Version GetOsVersionByRtlGetVersion()
        {
            NativeMethods.OSVERSIONINFOEX ovi = new NativeMethods.OSVERSIONINFOEX();
            // RtlGetVersion reads dwOSVersionInfoSize to know which structure layout it was given,
            // so the size must be set before the call.
            ovi.dwOSVersionInfoSize = (uint)Marshal.SizeOf(ovi);

            int ret = NativeMethods.RtlGetVersion(ref ovi);

            // A non-zero status means the call failed, and null is returned. On success, only the
            // major and minor numbers are kept.
            if (ret != 0)
            {
                return null;
            }

            return new Version((int)ovi.dwMajorVersion, (int)ovi.dwMinorVersion);
        }

        //Desc: IRシナリオ保存用 シナリオ名取得メソッド
        public static string GetNaviSceneName(byte targetDimmRate1HalfValue)
        {
            // The argument is in half-percent steps, and the integer division floors it: 81 gives
            // "明るさ 40%". Zero gives the lights-off name.
            string scenename = "";
            if (targetDimmRate1HalfValue == 0)
            {
                scenename = "消灯";
            }
            else
            {
                scenename = string.Format("明るさ {0}%", targetDimmRate1HalfValue / 2);
            }
            return scenename;
        }
        #endregion

        #region EPフォルダ関連

        /**
        * @brief            指定した文字列のSHA256値を計算
        * 
        * @param[in]        対象文字列
        * 
        * @retval           計算結果
        */
        public static string CalcSHA256Val(string targetStr)
        {
            // The hash is taken over the UTF-8 bytes, so the same text always gives the same
            // result regardless of the system code page.
            byte[] bsrc = System.Text.Encoding.UTF8.GetBytes(targetStr);
            byte[] bdst;
            using (SHA256Managed sha256 = new SHA256Managed())
            {
                // ハッシュ値を計算する
                bdst = sha256.ComputeHash(bsrc);
                sha256.Clear();
            }

            StringBuilder sb = new StringBuilder();
            sb.Capacity = bdst.Length * 2;
            for (int i = 0; i < bdst.Length; i++)
            {
                // Each byte becomes two lowercase hex digits, so the 32-byte digest always yields
                // 64 characters, the length GetEPW requires.
                sb.Append(bdst[i].ToString("x02"));
            }

            return sb.ToString();
        }

        /**
        * @brief            エンジニアモードパスワードを取得
        * 
        * @param[in]        
        * 
        * @retval           エンジニアモードパスワード
        */
        public static string GetEPW()
        {
            string retVal = string.Empty;
            try
            {
                // The file sits directly in the common documents folder.
                var epFilePath = MainWindow.CommonDocumentPath + "\\" + EPFileName;
                if (!File.Exists(epFilePath))
                {
                    return string.Empty;
                }

                using (System.IO.StreamReader sr = new System.IO.StreamReader(epFilePath))
                {
                    var buf = sr.ReadLine();

                    // Only the first line is read. It must be exactly 64 characters, the length
                    // CalcSHA256Val produces, or the result is empty.
                    if (string.IsNullOrWhiteSpace(buf) || buf.Length != 64)
                    {
                        return string.Empty;
                    }

                    retVal = string.Copy(buf);
                }

                return retVal;
            }
            catch (Exception e)
            {
                MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                return string.Empty;
            }
        }

        /**
        * @brief            エンジニアモードパスワードを設定する
        * 
        * @param[in]        設定するパスワード
        * 
        * @retval           なし
        */
        public static void SetEPW(string EPWstr)
        {
            try
            {
                var epFilePath = MainWindow.CommonDocumentPath + "\\" + EPFileName;
                // append is false, so the file is always truncated. A blank or whitespace argument
                // leaves an empty file, which GetEPW later reads as no password.
                using (System.IO.StreamWriter sr = new System.IO.StreamWriter(epFilePath, false))
                {
                    if (!string.IsNullOrWhiteSpace(EPWstr))
                    {
                        sr.WriteLine(EPWstr);
                    }
                }
            }
            catch (Exception e)
            {
                MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        #endregion EPフォルダ関連

        /// <summary>
        /// Tries each serial port name in the order GetPortNames returns them and keeps the first
        /// one that answers within SERIAL_CHECK_TIMEOUT. It then opens that port and loads the
        /// configuration. Returns false when no port answers.
        /// </summary>
        public static bool CheckIRSerialPort()
        {
            try
            {
                string portName = "";
                foreach (string s in System.IO.Ports.SerialPort.GetPortNames())
                {
                    if (MainWindow.lcirObj.TryConnect(SERIAL_CHECK_TIMEOUT, s))
                    {
                        portName = s;
                        break;
                    }
                }

                if (string.IsNullOrEmpty(portName)) { return false; }

                MainWindow.lcirObj.SetPortName(portName);
                MainWindow.lcirObj.Open();

                GetConfig();
                return true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Runs the connection sequence and stops at the first failure: local address check,
        /// connection test with CONNECT_CHECK_TIMEOUT, version query through the opened link, then
        /// GetConfig. isConnectionEnable is cleared first and set again only when configuration
        /// loading was reached without a network error.
        /// </summary>
        public static CHECK_CONNECTION_RESULT CheckConnection()
        {
            MP.networkPage.isConnectionEnable = false;

            byte networkAddr, localHostAddr;

            if (!CheckConnectedNetworkValid(out networkAddr, out localHostAddr))
            {
                return CHECK_CONNECTION_RESULT.INVALID_NETWORK;
            }

            bool isConnectOK = MainWindow.lcObj.TryConnect(CONNECT_CHECK_TIMEOUT);

            if (isConnectOK)
            {
                try
                {
                    // The version query serves as a proof that the unit really answers. Any
                    // exception from it or from opening the link counts as a failed connection.
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    byte[] swUpdateVer, boardFwVer, serialNumber;
                    MainWindow.lcObj.GetVersionInfoFromWLANunit(out swUpdateVer, out boardFwVer, out serialNumber);
                }
                catch
                {
                    isConnectOK = false;
                }
            }

            if (!isConnectOK)
            {
                // The persistent link is closed on every failure path after the connection test.
                // On success it stays open for later calls.
                Utility.IfPersistentConnectionIsOpenedThenClose();

                return CHECK_CONNECTION_RESULT.CANNOT_CONNECT_TO_WLAN_UNIT;
            }

            switch (Utility.GetConfig())
            {
                case LightingControl.CONTROLLER_MONITOR_STATUS.NETWORK_ERROR:
                    Utility.IfPersistentConnectionIsOpenedThenClose();

                    return CHECK_CONNECTION_RESULT.CANNOT_CONNECT_TO_WLAN_UNIT;

                // A reachable unit with no responding controllers still enables the connection, so
                // the user can proceed while the result is reported as a configuration error.
                case LightingControl.CONTROLLER_MONITOR_STATUS.CONFIG_ERROR:
                    MP.networkPage.isConnectionEnable = true;

                    return CHECK_CONNECTION_RESULT.CONFIGURATION_ERROR;
            }

            MP.networkPage.isConnectionEnable = true;

            return CHECK_CONNECTION_RESULT.SUCCESS;
        }
        /// <summary>
        /// Parameterless delegate wrapped around the message-box call so it can be passed to
        /// Dispatcher.Invoke.
        /// </summary>
        private delegate void DispErrorMessageDelegate();
        /// <summary>
        /// Outcomes of CheckConnection, in the order its checks can fail after SUCCESS.
        /// </summary>
        public enum CHECK_CONNECTION_RESULT
        {
            SUCCESS,
            INVALID_NETWORK,
            CANNOT_CONNECT_TO_WLAN_UNIT,
            CONFIGURATION_ERROR
        };
        #region Persistent Connection
        /// <summary>
        /// Set when the type is initialised, so the 90-second age check also has a starting point
        /// before the first Open.
        /// </summary>
        static DateTime dtLastConnectionOpen = DateTime.Now;
        static readonly TimeSpan PERSISNTANT_CONNECTION_TIMESPAN_MAX;
        #endregion Persistent Connection

        #region EPフォルダ関連
        private const string EPFileName = "EPFile.dat";
        #endregion EPフォルダ関連

        #region Check Connection
        /// <summary>
        /// Passed to the serial TryConnect for each port probe in CheckIRSerialPort.
        /// </summary>
        const int SERIAL_CHECK_TIMEOUT = 1000;
        /// <summary>
        /// Passed to the network TryConnect in CheckConnection.
        /// </summary>
        const int CONNECT_CHECK_TIMEOUT = 5000;
        #endregion Check Connection
    }

}
