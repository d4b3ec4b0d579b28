/*
 * Lets the user build a one-day schedule of up to six time and scene rows for the selected
 * controller, then sends it to the device. The row controls sit in three parallel arrays whose
 * index is also the index into schedulePatternInfo.TimeSchedules. The time, scene and clear
 * handlers write into that shared pattern, and DisplayScheduleInfo re-sorts it and redraws the
 * rows and the chart data. The send button runs a BackgroundWorker that sends and reads back each
 * scene, then the clock, the time schedule and the week table, and finally starts schedule mode,
 * stopping at the first mismatch. The completion handler then shows a success, failure or
 * system-ID panel through ChangeGridMessageStatus.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using NORDERIX.MILCOSUserControlLibrary;
using NORDERIX.MILCOSComm;
using MP = EvbeVik.MainWindow;


namespace EvbeVik
{
    /// <summary>
    /// ナビ用スケジュール 画面
    /// </summary>
    internal partial class NaviSchedulePage : BasePage
    {
        /// <summary>
        /// Chart data rebuilt by UpdateScheduleDataItemsSource. The chart window is given this same
        /// instance, so the collections are cleared and refilled rather than replaced.
        /// </summary>
        public ScheduleDataItemSources ScheduleDataIS { get; set; }
        /// <summary>
        /// utpTimes, btnDels and comboScenes are parallel arrays filled by Initialize. Index n in
        /// each one is row n, and handlers use that index directly into
        /// schedulePatternInfo.TimeSchedules.
        /// </summary>
        private UserTimePicker[] utpTimes;
        private Button[] btnDels;
        private ComboBox[] comboScenes;
        /// <summary>
        /// Static, so every instance of this page shares one chart window.
        /// spScheduleChart_MouseLeftButtonDown replaces it only when it is not visible, and
        /// Page_Unloaded closes it.
        /// </summary>
        private static ScheduleChartWindow scheduleChartWindow = null;
        /// <summary>
        /// Set in the constructor to tick once a second and refresh the date and time labels. It is
        /// started after a successful send and stopped when the message panel is closed.
        /// </summary>
        private DispatcherTimer timer = null;
        /// <summary>
        /// Text colour for the chart button's labels while the mouse is over it.
        /// spScheduleChart_MouseLeave puts back black.
        /// </summary>
        private static readonly Brush BRUSH_SP_TEXT_MOUSE_OVER
                = new SolidColorBrush(Color.FromArgb(255, 0, 170, 255));
        /// <summary>
        /// Formats for the date and time labels, used by both the completion handler and
        /// timer_Tick. "ddd" gives the current culture's abbreviated day name.
        /// </summary>
        public const string DATE_STR_FORMAT = "yyyy年MM月dd日(ddd)";
        public const string TIME_STR_FORMAT = "HH:mm:ss";

        /// <summary>
        /// Chooses which panel ChangeGridMessageStatus shows. CLOSE leaves every panel and the
        /// overlay collapsed.
        /// </summary>
        private enum MessageStatus
        {
            CLOSE,
            SEND_MESSAGE,
            REGISTER_SCHEDULE_DONE,
            SYSTEM_ID_IS_INITIAL_VALUE
        }

        /// <summary>
        /// The pattern being edited. Page_Loaded takes it from pattern 0 of the selected
        /// controller, and every row handler and DisplayScheduleInfo index its TimeSchedules by row
        /// number.
        /// </summary>
        public SchedulePatternInfo schedulePatternInfo;
        /// <summary>
        /// Accent brush for standard mode. ChangeVisualByDisplayMode applies it to the register and
        /// send buttons, the close text and the frame.
        /// </summary>
        private Brush defaultBrush
                = new SolidColorBrush(Color.FromArgb(255, 0, 170, 225));
        /// <summary>
        /// Accent brush for model-case mode, applied to the same controls as defaultBrush.
        /// </summary>
        private Brush modelCaseBrush
                = new SolidColorBrush(Color.FromArgb(255, 0, 165, 195));

        /// <summary>
        /// Set by SetDisplayMode. It decides whether each scene combo has an extra first item, and
        /// so whether combo index and SCENE_ID byte are equal or differ by one.
        /// </summary>
        private bool isModelCase;
        /// <summary>
        /// SetSceneFadeTime writes the quick or slow value into the fade-in and fade-out of scenes
        /// 1 to 6, following utbIsFadeQuick.
        /// </summary>
        private const byte FADE_TIME_QUICK = 3;
        private const byte FADE_TIME_SLOW = 60;
        /// <summary>
        /// Equals the six rows wired up in Initialize.
        /// </summary>
        public const int NAVI_TIME_SCHEDULE_PER_DAY_MAX = 6;
        /// <summary>
        /// Runs the send sequence off the UI thread. btnSend_Click will not start it while it is
        /// busy.
        /// </summary>
        private BackgroundWorker _backgroundWorker;
        /// <summary>
        /// Buffer for the system ID read in the wireless easy-setting path. The constructor fills
        /// it with 0xFF before any read.
        /// </summary>
        private byte[] controllerSystemID;
        /// <summary>
        /// True only when the wireless read succeeded and the first RULE_ID.SYSTEM_ID_SIZE bytes
        /// are all zero. The completion handler then shows the system-ID panel instead of a result.
        /// </summary>
        private bool isSystemIDInitialValue;
        /// <summary>
        /// Largest gap allowed between the time sent and the time read back: one minute. Duration()
        /// makes the check work in both directions, e.g. a reading 90 s early fails and one 30 s
        /// late passes.
        /// </summary>
        private static readonly TimeSpan DATE_TIME_DIFF_MAX = new TimeSpan(0, 1, 0);


        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NaviSchedulePage()
        {
            // The order matters. Initialize must fill the row arrays before any handler or
            // DisplayScheduleInfo uses them, and the timer and worker are wired before any click
            // can start them. An exception is shown in an error box and leaves the page partly
            // built.
            try
            {
                InitializeComponent();
                SetText();
                Initialize();
                ScheduleDataIS = new ScheduleDataItemSources();
                // The message overlay starts hidden. ChangeGridMessageStatus is what shows it.
                gridMessage.Visibility = Visibility.Hidden;
                timer = new DispatcherTimer();
                timer.Tick += new EventHandler(timer_Tick);
                timer.Interval = new TimeSpan(0, 0, 1);
                
                // DoWork never sets e.Cancel, so e.Cancelled in the completion handler stays
                // false. Progress reaches the UI through ChangeProgressVisibility, not through
                // ReportProgress.
                _backgroundWorker = new BackgroundWorker();
                {
                    _backgroundWorker.WorkerSupportsCancellation = false;
                    _backgroundWorker.WorkerReportsProgress = true;
                    _backgroundWorker.DoWork += _backgroundWorker_DoWork;
                    _backgroundWorker.RunWorkerCompleted += _backgroundWorker_RunWorkerCompleted;
                }

                controllerSystemID = new byte[4];
                // Every byte starts as 0xFF and is overwritten only by RecvWirelessSettings.
                for (int i = 0; i < controllerSystemID.Length; i++)
                {
                    controllerSystemID[i] = 0xFF;
                }
            }
            catch (Exception err)
            {
                Utility.MessageBoxShow(err.Message, UserMessageBox.MessageKind.ERROR);
            }
        }
        /// <summary>
        /// Result of the latest send, written by DoWork and read by the completion handler. Each
        /// step overwrites it with its own result, and later steps run only while it is still true.
        /// </summary>
        private bool isSendRecvSuccessFlag = true;

        /// <summary>
        /// Runs the whole send on the worker thread: an optional system-ID read, then for each
        /// scene a send and read-back of dimmer levels and fade times, then the clock, schedule
        /// pattern 0, the week table and the start command. Each stage runs only if
        /// isSendRecvSuccessFlag is still true. Read-back failures return early after a message
        /// box, or silently when the device is disconnected.
        /// </summary>
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Returning here leaves the flag as it was after the previous run.
            if (!(sender is BackgroundWorker))
            {
                return;
            }

            // In demo mode nothing is sent and the flag is only flipped. Because it starts true,
            // sends alternate between the failure and success outcomes, starting with failure.
            if (CommonDef.isDemoModeFlag)
            {
                isSendRecvSuccessFlag = !isSendRecvSuccessFlag;
                return;
            }

            // Wireless easy-setting path: read the system ID first. A failed read ends the work
            // with the flag false. An all-zero ID ends it with the flag true and
            // isSystemIDInitialValue set, which the completion handler checks before the flag.
            if (NaviFirstStepPage.isEasySettingForWirelessController)
            {
                try
                {
                    // Reset before the read, so a true value from an earlier run cannot survive a
                    // failed read or an exception.
                    isSystemIDInitialValue = false;
                    ChangeProgressVisibility(true, true);
                    isSendRecvSuccessFlag = SendRecv.RecvWirelessSettings(this.controllerSystemID, CGI.SelectedControllerNo);
                    ChangeProgressVisibility(false, false);
                    if (!isSendRecvSuccessFlag)
                        return;
                    // Assume all zero, then clear the flag at the first nonzero byte, e.g. bytes
                    // 00 00 00 01 clear it at index 3.
                    isSystemIDInitialValue = true;
                    for (int i = 0; i < RULE_ID.SYSTEM_ID_SIZE; i++)
                    {
                        if (controllerSystemID[i] != 0x00)
                        {
                            isSystemIDInitialValue = false;
                            break;
                        }
                    }
                    if (isSystemIDInitialValue)
                        return;
                }
                catch (Exception err)
                {
                    isSendRecvSuccessFlag = false;
                    // A disconnected device ends the work without a message. Any other error shows
                    // the receive-failure box. Either way the flag is false. Every later catch in
                    // this method follows the same pattern.
                    if (Utility.IsDeviceNotConnectedException(err))
                    {
                        return;
                    }
                    Utility.MessageBoxShow(EvbeVik.Properties.Resources.RECV_CONFIRMATION_DATA_FAIL_MESSAGE, UserMessageBox.MessageKind.ERROR);
                    return;
                }   //try-catch
            }


            try
            {
                // Sends the data held for the selected controller. origScheduleInfo and
                // origTimeSchedules are kept so the read-backs below can be compared with what was
                // sent.
                ScheduleInfo origScheduleInfo = CGI.GetControllerInfo().ScheduleInfo;
                List<TimeSchedule> origTimeSchedules = origScheduleInfo.SchedulePatternInfos[0].TimeSchedules;
                OperationInfo operationInfo = CGI.GetControllerInfo().OperationInfo;
                List<SceneInfo> sceneInfos = CGI.GetControllerInfo().SceneInfos;

                // Scene 0 is skipped, and scenes 1 to Count-1 are each sent and then verified. The
                // byte counter is also cast to SCENE_ID, so list entry n is sent as SCENE_ID n.
                for (byte sceneIdInt = 1; sceneIdInt < sceneInfos.Count; sceneIdInt++)
                {
                    SceneInfo sceneInfo = sceneInfos[sceneIdInt];

                    //不要な箇所のためクリアします
                    sceneInfo.IsIllumiSensorOn = false;
                    sceneInfo.IsTargetModeIllumiLevel = false;
                    //[Scene1] 送信
                    ChangeProgressVisibility(true, false);
                    // Send stage. A false result breaks the scene loop just below, before any
                    // read-back of this scene.
                    isSendRecvSuccessFlag
                            = SendRecv.SendIlluminationOrDimmerSettings(
                                sceneInfo, operationInfo, sceneIdInt,
                                CGI.SelectedControllerNo, CGI.SelectedGroupNo, false);
                    ChangeProgressVisibility(false, false);

                    if (!isSendRecvSuccessFlag)
                    {
                        break;
                    }

                    //[Scene1] RecvしてVerify
                    LightingControl.SCENE_ID sceneId = (LightingControl.SCENE_ID)sceneIdInt;
                    try
                    {
                        byte targetCh1DummerRate;
                        byte targetCh2DummerRate;
                        bool isSensorOn;
                        ChangeProgressVisibility(true, true);
                        if (MainWindow.IsIRMode)
                        {
                            MainWindow.lcirObj.MonitorTargetDimmer(out targetCh1DummerRate, out targetCh2DummerRate,
                                out isSensorOn, sceneId, CGI.SelectedControllerNo, true);
                        }
                        else
                        {
                            // Reopens the persistent wired connection if it was closed. The method
                            // does this before each wired command.
                            Utility.IfPersistentConnectionIsClosedThenOpen();
                            MainWindow.lcObj.MonitorTargetDimmer(out targetCh1DummerRate, out targetCh2DummerRate,
                                out isSensorOn, sceneId, CGI.SelectedControllerNo);
                        }
                        ChangeProgressVisibility(false, false);

                        // Compared as raw half-values, e.g. scene 3 set to 100 must read back
                        // exactly 100 on both channels.
                        if (sceneInfo.TargetDimmRate1Half != targetCh1DummerRate
                                || sceneInfo.TargetDimmRate2Half != targetCh2DummerRate)
                        {
                            isSendRecvSuccessFlag = false;
                        }
                    }
                    catch (Exception err)
                    {
                        isSendRecvSuccessFlag = false;
                        if (Utility.IsDeviceNotConnectedException(err))
                        {
                            return;
                        }
                        Utility.MessageBoxShow(EvbeVik.Properties.Resources.RECV_CONFIRMATION_DATA_FAIL_MESSAGE, UserMessageBox.MessageKind.ERROR);
                        return;
                    }   //try-catch

                    //[Scene1] 送信
                    byte sendFadeInTime = 0;
                    byte sendFadeOutTime = 0;
                    if (MainWindow.IsIRMode)
                    {
                        ChangeProgressVisibility(true, false);
                        // The fade sends do not write the flag, so a dimmer mismatch found above
                        // is kept. The result is judged only by the read-back comparison after.
                        MainWindow.lcirObj.SetFadeIn(
                                sceneInfo.FadeinTime, sceneId, CGI.SelectedControllerNo, CGI.SelectedGroupNo, false, false);
                        MainWindow.lcirObj.SetFadeOut(
                                sceneInfo.FadeoutTime, sceneId, CGI.SelectedControllerNo, CGI.SelectedGroupNo, false, false);
                        ChangeProgressVisibility(false, false);

                        //[Scene1] RecvしてVerify
                        try
                        {
                            ChangeProgressVisibility(true, true);
                            MainWindow.lcirObj.MonitorFadeIn(out sendFadeInTime, sceneId, CGI.SelectedControllerNo, true);
                            MainWindow.lcirObj.MonitorFadeOut(out sendFadeOutTime, sceneId, CGI.SelectedControllerNo, true);
                            ChangeProgressVisibility(false, false);
                        }
                        catch (Exception err)
                        {
                            isSendRecvSuccessFlag = false;
                            if (Utility.IsDeviceNotConnectedException(err))
                            {
                                return;
                            }
                            Utility.MessageBoxShow(EvbeVik.Properties.Resources.RECV_CONFIRMATION_DATA_FAIL_MESSAGE, UserMessageBox.MessageKind.ERROR);
                            return;
                        }   //try-catch
                    }
                    else
                    {
                        ChangeProgressVisibility(true, false);
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.SetFadeIn(
                                sceneInfo.FadeinTime, sceneId, CGI.SelectedControllerNo, CGI.SelectedGroupNo, false);
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.SetFadeOut(
                                sceneInfo.FadeoutTime, sceneId, CGI.SelectedControllerNo, CGI.SelectedGroupNo, false);
                        ChangeProgressVisibility(false, false);

                        //[Scene1] RecvしてVerify
                        try
                        {
                            ChangeProgressVisibility(true, true);
                            Utility.IfPersistentConnectionIsClosedThenOpen();
                            MainWindow.lcObj.MonitorFadeIn(out sendFadeInTime, sceneId, CGI.SelectedControllerNo);
                            Utility.IfPersistentConnectionIsClosedThenOpen();
                            MainWindow.lcObj.MonitorFadeOut(out sendFadeOutTime, sceneId, CGI.SelectedControllerNo);
                            ChangeProgressVisibility(false, false);
                        }
                        catch (Exception err)
                        {
                            isSendRecvSuccessFlag = false;
                            if (Utility.IsDeviceNotConnectedException(err))
                            {
                                return;
                            }
                            Utility.MessageBoxShow(EvbeVik.Properties.Resources.RECV_CONFIRMATION_DATA_FAIL_MESSAGE, UserMessageBox.MessageKind.ERROR);
                            return;
                        }   //try-catch 
                    }

                    // Both read-back values must equal the scene's own, e.g. 3 and 3 after the
                    // quick setting or 60 and 60 after the slow one.
                    if (sceneInfo.FadeinTime != sendFadeInTime
                            || sceneInfo.FadeoutTime != sendFadeOutTime)
                    {
                        isSendRecvSuccessFlag = false;
                    }   //if

                    // Leaves the loop at the first scene that failed either the dimmer or the fade
                    // check. Every later stage then skips because the flag is false.
                    if (!isSendRecvSuccessFlag)
                    {
                        break;
                    }
                }   //for

                //送信中タスク: [日時時刻] 送信
                if (isSendRecvSuccessFlag)
                {
                    // Clock step. sendDt is captured once and sent, and the same value is compared
                    // with the controller's read-back, so the gap also includes the time taken by
                    // the round trip.
                    DateTime sendDt = DateTime.Now;
                    ChangeProgressVisibility(true, false);
                    if (MainWindow.IsIRMode)
                    {
                        MainWindow.lcirObj.SetDateTime(sendDt, CGI.SelectedControllerNo, false);
                    }
                    else
                    {
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.SetDateTime(sendDt, CGI.SelectedControllerNo);
                    }
                    ChangeProgressVisibility(false, false);

                    try
                    {
                        DateTime tmpDt = DateTime.Now;
                        ChangeProgressVisibility(true, true);
                        if(MainWindow.IsIRMode)
                        {
                            MainWindow.lcirObj.MonitorDateTime(out tmpDt, CGI.SelectedControllerNo, false);
                        }
                        else
                        {
                            Utility.IfPersistentConnectionIsClosedThenOpen();
                            MainWindow.lcObj.MonitorDateTime(out tmpDt, CGI.SelectedControllerNo);
                        }
                        ChangeProgressVisibility(false, false);
                        // e.g. sent 10:00:00 and read 10:00:05 gives 5 s and passes; read 10:01:30
                        // gives 90 s and fails.
                        if ((tmpDt - sendDt).Duration() > DATE_TIME_DIFF_MAX)
                        {
                            isSendRecvSuccessFlag = false;
                        }
                    }
                    catch (Exception err)
                    {
                        isSendRecvSuccessFlag = false;
                        if (Utility.IsDeviceNotConnectedException(err))
                        {
                            return;
                        }
                        Utility.MessageBoxShow(EvbeVik.Properties.Resources.RECV_CONFIRMATION_DATA_FAIL_MESSAGE, UserMessageBox.MessageKind.ERROR);
                        return;
                    }   //try-catch

                }   //if

                //送信中タスク: [4]通常スケジュール送信
                if (isSendRecvSuccessFlag)
                {
                    // Schedule step. Timer mode is switched off in the data before pattern 0 is
                    // sent, so the send carries that value too.
                    origScheduleInfo.IsScheduleModeTimer = false;
                    ChangeProgressVisibility(true, false);
                    isSendRecvSuccessFlag
                            = SendRecv.SendSchedulePatternSettings(origScheduleInfo, 0, CGI.SelectedControllerNo);
                    ChangeProgressVisibility(false, false);
                    // A fresh container for the read-back, so the comparison below only sees what
                    // the controller returned.
                    ScheduleInfo recvScheduleInfo = new ScheduleInfo(true);

                    if (isSendRecvSuccessFlag)
                    {
                        //Recvしてverify
                        try
                        {
                            ChangeProgressVisibility(true,true);
                            isSendRecvSuccessFlag = SendRecv.RecvSchedulePatternSettings(recvScheduleInfo, 0, CGI.SelectedControllerNo);
                            ChangeProgressVisibility(false, false);
                        }
                        catch (Exception err)
                        {
                            isSendRecvSuccessFlag = false;
                            if (Utility.IsDeviceNotConnectedException(err))
                            {
                                return;
                            }
                            Utility.MessageBoxShow(EvbeVik.Properties.Resources.RECV_CONFIRMATION_DATA_FAIL_MESSAGE, UserMessageBox.MessageKind.ERROR);
                            return;
                        }   //try-catch
                    }   //if

                    if (isSendRecvSuccessFlag)
                    {
                        List<TimeSchedule> recvTimeSchedules = recvScheduleInfo.SchedulePatternInfos[0].TimeSchedules;
                        // Compares the first 10 slots. A slot empty on both sides is skipped.
                        // Otherwise the scene and then the time must match, so a slot set on only
                        // one side fails at the time check even when the scenes agree.
                        for (int i = 0; i < 10; i++)
                        {
                            DateTime? dt = origTimeSchedules[i].Time;
                            if (dt == null && recvTimeSchedules[i].Time == null)
                            {
                                continue;
                            }
                            if (origTimeSchedules[i].SceneId != recvTimeSchedules[i].SceneId)
                            {
                                isSendRecvSuccessFlag = false;
                                break;
                            }
                            if (origTimeSchedules[i].Time != recvTimeSchedules[i].Time)
                            {
                                isSendRecvSuccessFlag = false;
                                break;
                            }
                        }   //for
                    }   //if
                }   //if

                //送信中タスク: [5]曜日スケジュール送信（常にスケジュール1を選択させる）
                if (isSendRecvSuccessFlag)
                {
                    // Week step. All seven entries, indexes 0 to 6, are set before sending, so the
                    // read-back must return SCHEDULE_1 for every day.
                    for (int i = 0; i <= 6; i++)
                    {
                        origScheduleInfo.WeekSchedules[i].ScheduleId
                                = LightingControl.SCHEDULE_ID.SCHEDULE_1;
                    }   //for

                    ChangeProgressVisibility(true, false);
                    isSendRecvSuccessFlag
                            = SendRecv.SendWeekScheduleSettings(origScheduleInfo, CGI.SelectedControllerNo);
                    ChangeProgressVisibility(false, false);
                    // Separate read-back container, so the comparison below is independent of
                    // origScheduleInfo.
                    ScheduleInfo recvScheduleInfo = new ScheduleInfo(true);
                    if (isSendRecvSuccessFlag)
                    {
                        //Recvしてverify
                        try
                        {
                            ChangeProgressVisibility(true, true);
                            isSendRecvSuccessFlag = SendRecv.RecvWeekScheduleSettings(recvScheduleInfo, CGI.SelectedControllerNo);
                            ChangeProgressVisibility(false, false);
                        }
                        catch (Exception err)
                        {
                            isSendRecvSuccessFlag = false;
                            if (Utility.IsDeviceNotConnectedException(err))
                            {
                                return;
                            }
                            Utility.MessageBoxShow(EvbeVik.Properties.Resources.RECV_CONFIRMATION_DATA_FAIL_MESSAGE, UserMessageBox.MessageKind.ERROR);
                            return;
                        } //try-catch
                    }   //if

                    if (isSendRecvSuccessFlag)
                    {
                        // Any day whose schedule ID differs from the one sent fails the whole
                        // send.
                        for (int i = 0; i <= 6; i++)
                        {
                            if (origScheduleInfo.WeekSchedules[i].ScheduleId
                                    != recvScheduleInfo.WeekSchedules[i].ScheduleId)
                            {
                                isSendRecvSuccessFlag = false;
                                break;
                            }   //if
                        }   //for
                    }   //if
                }   //if

                //送信中タスク: [6]スケジュールモード開始
                if (isSendRecvSuccessFlag)
                {
                    // Final step, reached only when every send and check passed. There is no
                    // read-back, so a problem here shows only through the outer catch.
                    ChangeProgressVisibility(true, false);
                    if(MainWindow.IsIRMode)
                    {
                        MainWindow.lcirObj.ExecSchedule(CGI.SelectedControllerNo, false);
                    }
                    else
                    {
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.ExecSchedule(CGI.SelectedControllerNo);
                    }
                    ChangeProgressVisibility(false, false);
                }   //if
            }
            catch (Exception err)
            {
                // Catches errors from calls outside the inner try blocks, such as the scene, fade,
                // clock and start sends. It shows the exception's own message rather than the
                // receive-failure text.
                isSendRecvSuccessFlag = false;
                if (Utility.IsDeviceNotConnectedException(err))
                {
                    return;
                }
                Utility.MessageBoxShow(err.Message, UserMessageBox.MessageKind.ERROR);
            }   //try-catch
        }

        /// <summary>
        /// Runs on the UI thread after DoWork. It re-enables the buttons that btnSend_Click
        /// disabled, then picks one outcome in this order: system-ID panel, failure text on the
        /// send panel, or success panel with a live clock.
        /// </summary>
        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //送信中用プログレスバーをOFFにします
            ChangeProgressVisibility(false, false);
            // Re-enabled before any early return below, so the user can always close the panel or
            // retry.
            Utility.ChangeEnableDisable(btnCloseMessage, true);
            Utility.ChangeEnableDisable(btnSend, true);

            if (e.Cancelled)
            {
                return;
            }

            // An exception that escaped DoWork arrives here. It is shown and counted as a failure.
            if (e.Error != null)
            {
                Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
                isSendRecvSuccessFlag = false;
            }

            // Checked before the flag because the all-zero case ends DoWork with the flag still
            // true, which would otherwise show success.
            if(NaviFirstStepPage.isEasySettingForWirelessController && isSystemIDInitialValue)
            {
                ChangeGridMessageStatus(MessageStatus.SYSTEM_ID_IS_INITIAL_VALUE);
                return;
            }

            if (!isSendRecvSuccessFlag)
            {
                // On failure the send panel stays open with its text replaced, so the user can
                // press send again. ChangeGridMessageStatus puts back the default text the next
                // time the panel opens.
                tbSendDataMessage.Text
                    = EvbeVik.Properties.Resources.IR_SEND_DATA_MESSAGE_FAILURE;
                ush.KickUserSettingHandStory(2.0d);
                return;
            }   //if

            //登録完了：日時 時刻 書換え
            this.labelDate.Content
                    = DateTime.Now.ToString(DATE_STR_FORMAT);
            this.labelTime.Content
                    = DateTime.Now.ToString(TIME_STR_FORMAT);
            // The timer keeps the date and time labels running while the done panel is open.
            // btnCloseMessage_Click stops it.
            if (!timer.IsEnabled)
            {
                timer.Start();
            }
            ChangeGridMessageStatus(MessageStatus.REGISTER_SCHEDULE_DONE);
        }

        /// <summary>
        /// Called from the constructor before Initialize. It sets only the print menu header from
        /// resources.
        /// </summary>
        protected override void SetText()
        {
            this.miPrint.Header = Properties.Resources.PRINT_TEXT;
        }

        /// <summary>
        /// Same formats as the completion handler, so the labels keep the same look each second.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            this.labelDate.Content
                    = DateTime.Now.ToString(DATE_STR_FORMAT);
            this.labelTime.Content
                    = DateTime.Now.ToString(TIME_STR_FORMAT);
        }

        /// <summary>
        /// The order of the items in each array defines rows 0 to 5. The method returns false only
        /// if building them throws.
        /// </summary>
        private bool Initialize()
        {
            try
            {
                utpTimes = new UserTimePicker[]{utpTime0, utpTime1, utpTime2, utpTime3, utpTime4, utpTime5};
                btnDels = new Button[]{btnDel0, btnDel1, btnDel2, btnDel3, btnDel4, btnDel5};
                comboScenes = new ComboBox[]{comboScene0, comboScene1, comboScene2, comboScene3, comboScene4, comboScene5};
                return true;
            }
            catch (Exception ex)
            {
                Utility.Unuse(ex);
                return false;
            }
        }

        //Event Handlers//

        /// <summary>
        /// 画面初期化イベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            //画面サイズが変更された場合への対応
            gridPage.Height = MP.PageHeight;
            // The page grid takes the main window's current page size on every initialisation.
            gridPage.Width = MP.PageWidth;
        }   //Page_Initialized


        /// <summary>
        /// 図面印刷イベント
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="e">イベント引数</param>
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // Prints the whole page grid and passes the current title text, which depends on the
            // display mode.
            Utility.PrintVisual(this.gridPage, this.lblTitle.Content.ToString());
        }   //miPrint_Click

        //Methods//

        /// <summary>
        /// モデルケースか標準設定のケースかを設定します
        /// </summary>
        /// <param name="isModelCase">True:モデルケース/False:標準設定</param>
        public void SetDisplayMode(bool isModelCase)
        {
            // Takes effect on the next Page_Loaded, which rebuilds the combos and the visuals from
            // this flag.
            this.isModelCase = isModelCase;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Without controller data, wired mode shows a configuration error and goes to the
            // setting page. IR mode just returns, leaving schedulePatternInfo and the rows unset.
            if (CGI.ControllerInfos == null || CGI.ControllerInfos.Count == 0)
            {
                if (!MainWindow.IsIRMode)
                {
                    Utility.MessageBoxShow(Properties.Resources.CONFIGURATION_ERROR_MESSAGE, UserMessageBox.MessageKind.ERROR);
                    MP.settingPage.ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false);
                    NavigationService.Navigate(MP.settingPage);
                }
                return;
            }
            // The pattern edited here is the one DoWork later sends as pattern 0.
            this.schedulePatternInfo = CGI.GetControllerInfo().ScheduleInfo.SchedulePatternInfos[0];
            // Reapplies the fade choice on every load, so the scene data matches the toggle's
            // current state.
            SetSceneFadeTime(utbIsFadeQuick.IsChecked);
            // Hides any progress panel left over from a previous send.
            ChangeProgressVisibility(false, false);
            Page_LoadedAdditional();
        }   //Page_Loaded

        /// <summary>
        /// シーン調光レベルの半値を初期値に戻します
        /// </summary>
        private void SetTargetDimmRateHalfToDefaultValue()
        {
            // Writes the standard-mode levels for scenes 1 to 6 on both channels. Charted through
            // the /2.0 in UpdateScheduleDataItemsSource, they show as 5, 25, 50, 75, 100 and 0.
            // Scene 0 is left alone.
            List<SceneInfo> sceneInfos = CGI.GetControllerInfo().SceneInfos;
            sceneInfos[1].TargetDimmRate1Half = 10;
            sceneInfos[2].TargetDimmRate1Half = 50;
            sceneInfos[3].TargetDimmRate1Half = 100;
            sceneInfos[4].TargetDimmRate1Half = 150;
            sceneInfos[5].TargetDimmRate1Half = 200;
            sceneInfos[6].TargetDimmRate1Half = 0;

            sceneInfos[1].TargetDimmRate2Half = 10;
            sceneInfos[2].TargetDimmRate2Half = 50;
            sceneInfos[3].TargetDimmRate2Half = 100;
            sceneInfos[4].TargetDimmRate2Half = 150;
            sceneInfos[5].TargetDimmRate2Half = 200;
            sceneInfos[6].TargetDimmRate2Half = 0;
        }

        /// <summary>
        /// シーンのFadeInTimeとFadeOutTimeを設定します
        /// （時短/省エネ変更のタイミングで、呼びます。）
        /// </summary>
        private void SetSceneFadeTime(bool isQuick)
        {
            // Gives fade-in and fade-out of scenes 1 to 6 the same value, e.g. 3 in all twelve
            // fields when isQuick is true and 60 when it is false. Scene 0 is untouched.
            List<SceneInfo> sceneInfos = CGI.GetControllerInfo().SceneInfos;

            byte targetFadeTime = FADE_TIME_SLOW;
            if (isQuick)
            {
                targetFadeTime = FADE_TIME_QUICK;
            }
            sceneInfos[1].FadeinTime = sceneInfos[1].FadeoutTime = targetFadeTime;
            sceneInfos[2].FadeinTime = sceneInfos[2].FadeoutTime = targetFadeTime;
            sceneInfos[3].FadeinTime = sceneInfos[3].FadeoutTime = targetFadeTime;
            sceneInfos[4].FadeinTime = sceneInfos[4].FadeoutTime = targetFadeTime;
            sceneInfos[5].FadeinTime = sceneInfos[5].FadeoutTime = targetFadeTime;
            sceneInfos[6].FadeinTime = sceneInfos[6].FadeoutTime = targetFadeTime;
        }  //SetSceneFadeTime


        /// <summary>
        /// 表示目的に合わせて見た目を変更します
        /// </summary>
        private void ChangeVisualByDisplayMode()
        {
            // Model case takes its title from MainWindow.NaviModelCaseNo. Any number other than 3,
            // 4 or 6 leaves only the prefix. Standard mode also resets the scene levels on each
            // load.
            if (isModelCase)
            {
                string modelCaseName = "モデルケース ";
                switch (MainWindow.NaviModelCaseNo)
                {
                    case 3:
                        modelCaseName += "コンビニ";
                        break;
                    case 4:
                        modelCaseName += "小規模オフィス";
                        break;
                    case 6:
                        modelCaseName += "工場作業ライン";
                        break;
                }   //switch

                this.lblTitle.Content = modelCaseName;
                this.btnBack.Visibility = Visibility.Visible;
                this.btnOption.Visibility = Visibility.Hidden;
                this.btnHome.HorizontalAlignment
                        = HorizontalAlignment.Right;
                // The flow arrows appear only in model case, and btnHome moves right to make room
                // for btnBack.
                this.gridUserFlowArrow.Visibility = Visibility.Visible;

                //ブラシの変更
                this.btnRegisterSchedule.Background = modelCaseBrush;
                this.btnCloseMessage.Foreground = modelCaseBrush;
                this.rectFrame.Stroke = modelCaseBrush;
                this.btnSend.Background = modelCaseBrush;
                this.gridCore.Background = Brushes.White;
                this.ugridSchedule.Background = Brushes.WhiteSmoke;
            }
            else
            {   //標準設定が前提の見た目

                this.lblTitle.Content = "1日の明るさに変化をつけたい";
                this.btnBack.Visibility = Visibility.Hidden;
                this.btnOption.Visibility = Visibility.Visible;
                this.btnHome.HorizontalAlignment
                        = HorizontalAlignment.Left;
                this.gridUserFlowArrow.Visibility = Visibility.Hidden;
                // Runs before the combos are filled, so the item names built from
                // TargetDimmRate1Half show the default levels.
                SetTargetDimmRateHalfToDefaultValue();

                //ブラシの変更
                this.btnRegisterSchedule.Background = defaultBrush;
                this.btnCloseMessage.Foreground = defaultBrush;
                this.rectFrame.Stroke = defaultBrush;
                this.btnSend.Background = defaultBrush;
                this.gridCore.Background = Brushes.WhiteSmoke;
                this.ugridSchedule.Background = Brushes.White;
            }   //if & else
        }   //ChangeVisualByDisplayMode


        private void Page_LoadedAdditional()
        {
            ufa.Value = 0x01;

            // Must come before the combos are filled because in standard mode it rewrites the
            // levels that GetNaviSceneName uses for the item text.
            ChangeVisualByDisplayMode();


            List<SceneInfo> sceneInfos = CGI.GetControllerInfo().SceneInfos;

            // In model case, item 0 is the extra entry and item k is scene k, so combo index
            // equals the SCENE_ID byte. In standard mode, item k-1 is scene k, hence the plus or
            // minus one in comboScene_SelectionChanged and DisplayScheduleInfo.
            for (int i = 0; i < comboScenes.Length; i++)
            {
                // Items are rebuilt on every load, so the names follow the current levels and
                // mode.
                comboScenes[i].Items.Clear();
                if (isModelCase)
                {//0x00：[モデルケース] 自動運転をコンボアイテムへ追加します
                    //但し、この自動運転は1番のみとさせます
                    comboScenes[i].Items.Add("自動運転(明るさ一定)");
                }
                for (int j = 1; j < sceneInfos.Count; j++)
                {
                    //0x01～0x06のそれぞれのシーン情報をコンボアイテムへ追加します
                    string sceneName
                            = Utility.GetNaviSceneName(sceneInfos[j].TargetDimmRate1Half);
                    // The item text comes from the channel 1 level only.
                    comboScenes[i].Items.Add(sceneName);
                }   //for
                // Cleared here; DisplayScheduleInfo sets the real selection right after.
                comboScenes[i].SelectedIndex = -1;
            }   //for

            //スケジュールを表示する
            DisplayScheduleInfo();
        }   //Page_LoadedAdditional

        /// <summary>
        /// シーンComboBoxのSelectionChangedイベントハンドラです
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboScene_SelectionChanged(
                object sender, SelectionChangedEventArgs e)
        {
            // Changes raised before the page is loaded are ignored, and so is a cleared selection
            // (index -1), which DisplayScheduleInfo sets for empty rows.
            if (!this.IsLoaded)
            {
                return;
            }
            ComboBox comboScene = sender as ComboBox;
            if (comboScene == null)
            {
                return;
            }
            int comboSceneIndex = comboScene.SelectedIndex;
            if (comboSceneIndex < 0)
            {
                return;
            }

            // Finds the row by identity in comboScenes. The row number then indexes TimeSchedules
            // directly.
            int i = 0;
            for (; i < comboScenes.Length; i++)
            {
                if (comboScene.Equals(comboScenes[i]))
                {
                    break;
                }   //if
            }   //for

            // e.g. in standard mode combo index 2 becomes SCENE_ID 3; in model case index 0 stays
            // 0.
            LightingControl.SCENE_ID sceneId
                    = (LightingControl.SCENE_ID)comboSceneIndex;

            if (!isModelCase)
            {
                //モデルケースとの直接比較をするため
                //標準設定ケースでは、0x01を足したうえで上書き、します
                //これは標準設定の場合「モデルケースの初めの要素（自動運転） 」
                //を逃すためです
                sceneId = (LightingControl.SCENE_ID)((byte)sceneId + 1);
            }   //if
            // Rows are displayed in sorted order, so row i is the i-th entry by time as last
            // shown.
            schedulePatternInfo.TimeSchedules[i].SceneId = sceneId;

            // Refreshes only the chart data. Unlike the time handlers, it does not call
            // DisplayScheduleInfo, so rows are not re-sorted.
            this.UpdateScheduleDataItemsSource();
        }   //comboScene_SelectionChanged

        /// <summary>
        /// クリアボタンのClickイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDel_Click(object sender, RoutedEventArgs e)
        {
            // Finds the clicked button's row by identity in btnDels.
            Button btn = sender as Button;
            if (btn == null)
            {
                return;
            }
            int i = 0;
            for (; i < btnDels.Length; i++)
            {
                if (btn.Equals(btnDels[i]))
                {
                    break;
                }   //if
            }   //for
            // A cleared row has no time and NORMAL. Redisplaying re-sorts the rows and, in
            // standard mode, turns NORMAL into SCENE_5.
            schedulePatternInfo.TimeSchedules[i].Time = null;
            schedulePatternInfo.TimeSchedules[i].SceneId = LightingControl.SCENE_ID.NORMAL;
            DisplayScheduleInfo();
        }

        /// <summary>
        /// Each time handler stores the new time and then calls DisplayScheduleInfo, which
        /// re-sorts. A row given an earlier time can therefore move up.
        /// </summary>
        private void utpTime_ComboHourSelectionChanged(object sender, RoutedEventArgs e)
        {
            utpTime_ComboSelectionChangedCore(sender, UserTimePicker.ComboTimeKind.HOUR);
            DisplayScheduleInfo();
        }   //utpTime_ComboHourSelectionChanged

        private void utpTime_ComboMinuteSelectionChanged(object sender, RoutedEventArgs e)
        {
            utpTime_ComboSelectionChangedCore(sender, UserTimePicker.ComboTimeKind.MINUTE);
            DisplayScheduleInfo();
        }   //utpTime_ComboMinuteSelectionChanged

        private void utpTime_ComboHourMinuteSelectionChanged(object sender, RoutedEventArgs e)
        {
            utpTime_ComboSelectionChangedCore(sender, UserTimePicker.ComboTimeKind.HOUR_MINUTE);
            DisplayScheduleInfo();
        }   //utpTime_ComboHourMinuteSelectionChanged


        /// <summary>
        /// 時分のComboBOXに対するSelectionChangedイベントを実際に処理するメソッド
        /// </summary>
        /// <param name="sender">送信元オブジェクト</param>
        /// <param name="comboTimeKind">ComboBOXの種類</param>
        private void utpTime_ComboSelectionChangedCore(
                object sender, UserTimePicker.ComboTimeKind comboTimeKind)
        {
            // Writes the picked time into the row's entry. An event whose own combo has no
            // selection is ignored, and the other combo counts as 0 if unset, e.g. picking hour 7
            // with no minute stores the origin plus 7:00.
            UserTimePicker utpTime = sender as UserTimePicker;
            if (utpTime == null)
            {
                return;
            }

            int i = 0;
            for (; i < utpTimes.Length; i++)
            {
                if (utpTime.Equals(utpTimes[i]))
                {
                    break;
                }   //if
            }   //for

            //本メソッドの呼び出し元のイベントが発生した際の対応がよくわからないので記載
            switch (comboTimeKind)
            {
                case UserTimePicker.ComboTimeKind.HOUR:
                    if (utpTime.HourSelectedIndex < 0)
                    {
                        return;
                    }   //if
                    break;

                case UserTimePicker.ComboTimeKind.MINUTE:
                    if (utpTime.MinuteSelectedIndex < 0)
                    {
                        return;
                    }   //if
                    break;

                case UserTimePicker.ComboTimeKind.HOUR_MINUTE:
                    if (utpTime.HourMinuteSelectedIndex < 0)
                    {
                        return;
                    }   //if
                    break;
            }   //switch

            //コンボを触っていないほうは、0外しの処理を行います
            int hourIndex = utpTime.HourSelectedIndex;
            int minuteIndex = utpTime.MinuteSelectedIndex;

            switch (comboTimeKind)
            {
                case UserTimePicker.ComboTimeKind.HOUR:
                    if (minuteIndex < 0)
                    {
                        minuteIndex = 0;
                    }   //if
                    break;

                case UserTimePicker.ComboTimeKind.MINUTE:
                    if (hourIndex < 0)
                    {
                        hourIndex = 0;
                    }   //if
                    break;

                case UserTimePicker.ComboTimeKind.HOUR_MINUTE:
                    if (minuteIndex < 0)
                    {
                        minuteIndex = 0;
                    }   //if
                    if (hourIndex < 0)
                    {
                        hourIndex = 0;
                    }
                    break;
            }   //switch

            // The time is an offset from SCHEDULE_PATTERN_DT_ORIGIN, using the selected indexes as
            // hours and minutes. DisplayScheduleInfo writes Hour and Minute back as those same
            // indexes.
            DateTime dt = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN
                    + new TimeSpan(hourIndex, minuteIndex, 0);

            schedulePatternInfo.TimeSchedules[i].Time = dt;
            // The scene combo stays disabled for rows without a time and is enabled here once a
            // time exists.
            comboScenes[i].IsEnabled = true;
        }   //utpTime_ComboSelectionChangedCore

        /// <summary>
        /// SchedulePatternInfoを画面表示に反映します
        /// </summary>
        private void DisplayScheduleInfo()
        {
            // Sorts the pattern, redraws each of the six rows from TimeSchedules[i] and then
            // rebuilds the chart data. Any exception is swallowed, which can leave rows only
            // partly redrawn.
            try
            {
                SchedulePatternInfo spi = schedulePatternInfo;
                // Sorting first ties row order to time. Handlers index rows by position, so after
                // this call a row index can point to a different entry than before.
                spi.SortByDt();

                for (int i = 0; i < utpTimes.Length; i++)
                {
                    DateTime? schedDt = spi.TimeSchedules[i].Time;

                    //本案件の画面の都合上、置き換え
                    if (!isModelCase && spi.TimeSchedules[i].SceneId == LightingControl.SCENE_ID.NORMAL)
                    {
                        // Standard mode's combo has no entry for NORMAL, so NORMAL is rewritten
                        // into the data as SCENE_5. This also hits rows cleared by btnDel_Click,
                        // and the rewritten value is what DoWork sends.
                        spi.TimeSchedules[i].SceneId = LightingControl.SCENE_ID.SCENE_5;
                    }
                    // Maps SCENE_ID to combo index: the same value in model case, minus one in
                    // standard mode, e.g. SCENE_5 shows as item 4.
                    int sceneIndex = (int)spi.TimeSchedules[i].SceneId;
                    if (!isModelCase)
                    {
                        sceneIndex--;
                    }   //if
                    comboScenes[i].SelectedIndex = sceneIndex;


                    if (schedDt == null || !schedDt.HasValue)
                    {
                        //時間の未設定値
                        utpTimes[i].ClearAllSelection();
                        // Empty rows replace the selection just set with -1, disable the combo and
                        // hide the clear button.
                        comboScenes[i].IsEnabled = false;
                        comboScenes[i].SelectedIndex = -1;
                        btnDels[i].Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        //時間の設定値
                        utpTimes[i].HourSelectedIndex = schedDt.Value.Hour;
                        utpTimes[i].MinuteSelectedIndex = schedDt.Value.Minute;
                        comboScenes[i].IsEnabled = true;
                        btnDels[i].Visibility = Visibility.Visible;
                    }   //if
                }   //for
                // The chart is rebuilt after the rows, so it includes any NORMAL to SCENE_5
                // rewrite made above.
                UpdateScheduleDataItemsSource();
            }
            catch (Exception ex)
            {
                Utility.Unuse(ex);
            }   //try-catch
        }   //DisplayScheduleInfo

        /// <summary>
        /// スケジュールグラフのデータのバップアップを更新します
        /// </summary>
        private void UpdateScheduleDataItemsSource()
        {
            // Builds a step line for circuit 1 only. Each set time gives a point at its scene
            // level. From the second entry on, a point one second earlier at the previous level
            // comes first. A final point at SCHEDULE_PATTERN_DT_LAST holds the last level. Circuit
            // 2 is cleared but never filled here.
            try
            {
                ScheduleDataIS.ScheduleDataCircuit1.Clear();
                ScheduleDataIS.ScheduleDataCircuit2.Clear();

                // Detaches the chart from the data while it is rebuilt. It is reattached at the
                // end.
                if (scheduleChartWindow != null)
                {
                    scheduleChartWindow.SetDataContext(null);
                    scheduleChartWindow.Refresh();
                }   //if

                SchedulePatternInfo spi = schedulePatternInfo;
                List<SceneInfo> sceneInfos = CGI.GetControllerInfo().SceneInfos;

                double lastVal = 0;

                DateTimeVal dtv = null;
                for (int i = 0; i < spi.TimeSchedules.Count; i++)
                {
                    DateTime? dt = spi.TimeSchedules[i].Time;
                    if (dt == null || !dt.HasValue)
                    {
                        //この先のTimeScheduleは未設定のため、処理抜けする
                        break;
                    }

                    // e.g. 06:00 at 50.0 and then 09:00 at 75.0 give points 06:00→50, 08:59:59→50,
                    // 09:00→75 and finally LAST→75.
                    if (i != 0)
                    {
                        dtv = new DateTimeVal();
                        dtv.dt = dt.Value.AddSeconds(-1);
                        dtv.val = lastVal;
                        ScheduleDataIS.ScheduleDataCircuit1.Add(dtv);
                    }   //if

                    LightingControl.SCENE_ID sceneId
                            = spi.TimeSchedules[i].SceneId;
                    // TargetDimmRate1Half holds twice the plotted value, so 150 plots as 75.0. The
                    // SCENE_ID byte indexes SceneInfos directly, so a model-case NORMAL row reads
                    // SceneInfos[0].
                    double val = sceneInfos[(byte)sceneId]
                            .TargetDimmRate1Half / 2.0;
                    dtv = new DateTimeVal();
                    dtv.dt = dt.Value;
                    dtv.val = val;
                    lastVal = val;
                    ScheduleDataIS.ScheduleDataCircuit1.Add(dtv);
                }   //for

                // With no set times the chart stays empty, and no end point is added.
                if (0 < ScheduleDataIS.ScheduleDataCircuit1.Count)
                {   //スケジュールが１つでも設定されていれば

                    dtv = new DateTimeVal();
                    dtv.dt = CommonDef.SCHEDULE_PATTERN_DT_LAST;
                    dtv.val = lastVal;
                    ScheduleDataIS.ScheduleDataCircuit1.Add(dtv);
                }   //if

                // Reattaching the same instance shows the rebuilt points.
                if (scheduleChartWindow != null)
                {
                    scheduleChartWindow.SetDataContext(ScheduleDataIS);
                }   //if
            }
            catch (Exception ex)
            {
                Utility.Unuse(ex);
            }   //try-catch
        }   //UpdateScheduleDataItemsSource

        /// <summary>
        /// スケジュール登録ボタンのクリックイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRegisterSchedule_Click(object sender, RoutedEventArgs e)
        {
            // Only opens the send panel. The send itself starts from btnSend_Click inside it.
            ChangeGridMessageStatus(MessageStatus.SEND_MESSAGE);
        }   //btnRegisterSchedule_Click

        /// <summary>
        /// メッセージ閉じるボタンのクリックイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCloseMessage_Click(object sender, RoutedEventArgs e)
        {
            // Hides every panel and stops the clock that the success path started.
            ChangeGridMessageStatus(MessageStatus.CLOSE);
            if (timer.IsEnabled)
            {
                timer.Stop();
            }   //if
        }   //btnCloseMessage_Click

        /// <summary>
        /// スケジュールグラフボタンの左クリックイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void spScheduleChart_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Opens a new window only when none is visible. A closed window is replaced by a fresh
            // instance bound to ScheduleDataIS, so later edits reach it through
            // UpdateScheduleDataItemsSource.
            if (scheduleChartWindow != null)
            {
                if (scheduleChartWindow.IsVisible == true)
                {
                    //表示中の場合は処理を行わない
                    return;
                }   //if
            }   //if

            try
            {
                //戻る先の画面情報（本画面の情報）を引数として、次の画面をインスタンス化
                scheduleChartWindow = new ScheduleChartWindow();
                scheduleChartWindow.SetLineColor(ScheduleChartWindow.LineColor.BLUE, 1);
                scheduleChartWindow.Topmost = true;
                // Bound to this page's data before Show, so the chart opens already drawn.
                scheduleChartWindow.SetDataContext(this.ScheduleDataIS);
                scheduleChartWindow.Show();
            }
            catch (Exception ex)
            {
                // Errors here use the plain WPF MessageBox, not Utility.MessageBoxShow.
                MessageBox.Show(ex.Message);
            }   //try-catch
        }   //spScheduleChart_MouseLeftButtonDown

        /// <summary>
        /// スケジュールグラフボタンのマウスオーバーイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void spScheduleChart_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover styling for the chart button. MouseLeave below reverts every property set
            // here.
            spScheduleChart.Background = CommonDef.SP_BRUSH_MOUSE_OVER;
            labelTriangle.Foreground = BRUSH_SP_TEXT_MOUSE_OVER;
            labelChartCheck.Foreground = BRUSH_SP_TEXT_MOUSE_OVER;
            labelChartCheck.FontWeight = FontWeights.Bold;
        }   //spScheduleChart_MouseEnter

        /// <summary>
        /// スケジュールグラフボタンのマウスアウトイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void spScheduleChart_MouseLeave(object sender, MouseEventArgs e)
        {
            spScheduleChart.Background = CommonDef.SP_BRUSH_NORMAL;
            labelTriangle.Foreground = Brushes.Black;
            labelChartCheck.Foreground = Brushes.Black;
            labelChartCheck.FontWeight = FontWeights.Normal;
        }   //spScheduleChart_MouseLeave

        /// <summary>
        /// Closes a visible chart window before the base handling runs.
        /// </summary>
        protected override void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            //スケジュールグラフのウィンドウが表示されていれば閉じます
            //（メリットとしては、次回表示時のウィンドウの表示位置がクリアされる）

            if (scheduleChartWindow != null)
            {
                if (scheduleChartWindow.IsVisible == true)
                {
                    scheduleChartWindow.Close();
                }   //if
            }   //if

            base.Page_Unloaded(sender, e);
        }

        /// <summary>
        /// Collapses every panel and the overlay first, so afterwards at most one panel is visible.
        /// SYSTEM_ID_IS_INITIAL_VALUE also hides the close and navigation buttons, and this method
        /// never shows them again.
        /// </summary>
        private void ChangeGridMessageStatus(MessageStatus messageStatus)
        {
            gridSendDataMessage.Visibility = Visibility.Collapsed;
            gridRegisterScheduleDoneMessage.Visibility = Visibility.Collapsed;
            gridSystemIdIsInitialValueMessage.Visibility = Visibility.Collapsed;
            gridMessage.Visibility = Visibility.Collapsed;
            switch (messageStatus)
            {
                case MessageStatus.REGISTER_SCHEDULE_DONE:
                    gridRegisterScheduleDoneMessage.Visibility = Visibility.Visible;
                    gridMessage.Visibility = Visibility.Visible;
                    break;
                case MessageStatus.SEND_MESSAGE:
                    gridSendDataMessage.Visibility = Visibility.Visible;
                    gridMessage.Visibility = Visibility.Visible;
                    // Resets the text that a failed send replaced, so reopening the panel shows
                    // the default prompt.
                    tbSendDataMessage.Text
                        = EvbeVik.Properties.Resources.IR_SEND_DATA_MESSAGE_DEFAULT;
                    ush.KickUserSettingHandStory(2.0d);
                    break;
                case MessageStatus.SYSTEM_ID_IS_INITIAL_VALUE:
                    gridSystemIdIsInitialValueMessage.Visibility = Visibility.Visible;
                    gridMessage.Visibility = Visibility.Visible;
                    btnCloseMessage.Visibility = Visibility.Hidden;
                    btnBack.Visibility = Visibility.Collapsed;
                    btnHome.Visibility = Visibility.Collapsed;
                    btnOption.Visibility = Visibility.Collapsed;
                    break;
                case MessageStatus.CLOSE:
                    break;
            }
        }

        /// <summary>
        /// Ignores clicks while a send is running. Close and send stay disabled until the
        /// completion handler re-enables them.
        /// </summary>
        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            if (_backgroundWorker.IsBusy)
            {
                return;
            }
            Utility.ChangeEnableDisable(btnCloseMessage, false);
            Utility.ChangeEnableDisable(btnSend, false);
            // DoWork runs on a pool thread, and _backgroundWorker_RunWorkerCompleted runs when it
            // ends.
            _backgroundWorker.RunWorkerAsync();
        }

        private void utbIsFadeQuick_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Reads IsChecked at mouse-down. Page_Loaded also reapplies it on each load.
            SetSceneFadeTime(this.utbIsFadeQuick.IsChecked);
        }

        /// <summary>
        /// 処理中のプログレスを表示/非表示にします
        /// </summary>
        private void ChangeProgressVisibility(bool isRunning, bool isVerify)
        {
            // Mostly called from the worker thread, so it moves to the UI thread with a blocking
            // Dispatcher.Invoke, and the worker waits until the update is done. isVerify chooses
            // the checking text over the sending text, and isRunning both spins the bar and shows
            // the panel.
            this.Dispatcher.Invoke(
                new Action(
                    () =>
                    {
                        this.pbSendRecvProgress.IsIndeterminate = isRunning;
                        if (isVerify)
                        {
                            this.labelSendRecvProgress.Content = "確認中...";
                        }
                        else
                        {
                            this.labelSendRecvProgress.Content = "送信中...";
                        }
                        if (isRunning)
                        {
                            this.spSendRecvProgress.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            this.spSendRecvProgress.Visibility = Visibility.Hidden;
                        }
                    }));
        }

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            // Ends the process at once with exit code 0.
            Environment.Exit(0);
        }
    }   //partical class
}   //namespace
