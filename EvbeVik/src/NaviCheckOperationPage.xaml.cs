/*
 * Lets the user read back what a lighting controller is doing now and shows it on one of four
 * result panels: manual dimming, normal constant brightness, scene, or schedule. The check button
 * opens a receive prompt. The receive button disables the buttons and starts a BackgroundWorker.
 * The worker asks the controller for its current scene and running mode, picks a result kind from
 * them, then queries the dimmer values that kind needs. Worker code updates labels and the
 * progress bar through Dispatcher.Invoke and leaves the chosen kind and a success flag in fields,
 * which the completion handler reads on the UI thread to show either a failure message or the
 * result panel.
 */
using EvbeVik.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using NORDERIX.MILCOSComm;
using MP = EvbeVik.MainWindow;


namespace EvbeVik
{
    /// <summary>
    /// NaviCheckOperationPage.xaml の相互作用ロジック
    /// </summary>
    internal partial class NaviCheckOperationPage : BasePage
    {
        /// <summary>
        /// Selects the panels ChangeGridMessageStatus makes visible: CLOSE hides all of them,
        /// RECV_MESSAGE shows the receive prompt, and each *_RESULT value shows its matching result
        /// panel.
        /// </summary>
        private enum MessageStatus
        {
            CLOSE,
            RECV_MESSAGE,
            MANUAL_RESULT,
            NORMAL_RESULT,
            SCENE_RESULT,
            SCHEDULE_RESULT,
        }
        //Debug用
        private int resultKind;

        /// <summary>
        /// Scene brightness labels. The receive loops index this list by scene number 1 to 6, so
        /// entry 0 is not written by them.
        /// </summary>
        private List<Label> labelSceneList;
        /// <summary>
        /// Time labels for the first six entries of the received schedule pattern, index-aligned
        /// with labelScheduleValList.
        /// </summary>
        private List<Label> labelScheduleDtList;
        /// <summary>
        /// Value labels for the same six schedule entries, index-aligned with labelScheduleDtList.
        /// </summary>
        private List<Label> labelScheduleValList;
        /// <summary>
        /// Runs the controller queries off the UI thread. It is started only from btnRecv_Click.
        /// </summary>
        private BackgroundWorker _backgroundWorker;

        /// <summary>
        /// Set by DoWork and read by RunWorkerCompleted; false makes the completion handler show
        /// the failure text instead of a result panel. The demo branch flips it before use, so its
        /// starting value of true decides which demo runs fail.
        /// </summary>
        private bool isSendRecvSuccessFlag = true;
        /// <summary>
        /// Result kind chosen in DoWork; RunWorkerCompleted passes it to ChangeGridMessageStatus
        /// when the receive succeeded.
        /// </summary>
        private MessageStatus resultMessageStatus;


        public NaviCheckOperationPage()
        {
            // Any exception during setup is shown in an error message box instead of being thrown
            // to the page's creator.
            try
            {
                InitializeComponent();
                SetText();

                // The lists let the receive code address labels by number. The scene list has
                // seven entries so scene numbers 1 to 6 can be used directly as indexes.
                labelSceneList = new List<Label>() { labelScene0, labelScene1, labelScene2, labelScene3, labelScene4, labelScene5, labelScene6 };
                labelScheduleDtList = new List<Label>() { labelScheduleDt0, labelScheduleDt1, labelScheduleDt2, labelScheduleDt3, labelScheduleDt4, labelScheduleDt5 };
                labelScheduleValList = new List<Label>() { labelScheduleVal0, labelScheduleVal1, labelScheduleVal2, labelScheduleVal3, labelScheduleVal4, labelScheduleVal5 };

                // Only DoWork and RunWorkerCompleted are wired; progress is shown through
                // ChangeProgressVisibility rather than ReportProgress.
                _backgroundWorker = new BackgroundWorker { WorkerSupportsCancellation = false, WorkerReportsProgress = true };
                _backgroundWorker.DoWork += _backgroundWorker_DoWork;
                _backgroundWorker.RunWorkerCompleted += _backgroundWorker_RunWorkerCompleted;
            }
            catch (Exception e)
            {
                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
            }
        }


        /// <summary>
        /// Runs on a worker thread, so every UI change below goes through Dispatcher.Invoke, either
        /// directly or via ChangeProgressVisibility. Results reach RunWorkerCompleted through
        /// resultMessageStatus and isSendRecvSuccessFlag, not through e.Result.
        /// </summary>
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!(sender is BackgroundWorker))
                return;

            // Demo mode queries no controller and flips the success flag on each run, so runs
            // alternate between failure and a result. Starting from true: run 1 fails, run 2 shows
            // MANUAL (resultKind 0), run 3 fails, run 4 shows NORMAL, and so on through SCENE and
            // SCHEDULE before repeating. Labels keep whatever they already show.
            if (CommonDef.isDemoModeFlag)
            {
                isSendRecvSuccessFlag = !isSendRecvSuccessFlag;
                if (isSendRecvSuccessFlag)
                {
                    switch (resultKind % 4)
                    {
                        case 0:
                            resultMessageStatus = MessageStatus.MANUAL_RESULT;
                            break;
                        case 1:
                            resultMessageStatus = MessageStatus.NORMAL_RESULT;
                            break;
                        case 2:
                            resultMessageStatus = MessageStatus.SCENE_RESULT;
                            break;
                        case 3:
                            resultMessageStatus = MessageStatus.SCHEDULE_RESULT;
                            break;
                    }
                    resultKind++;
                }

                return;
            }

            // These lines are outside the try block, so an exception here ends DoWork and reaches
            // RunWorkerCompleted as e.Error.
            var controllerInfo = CGI.GetControllerInfo();
            CurrentInfo currentInfo = controllerInfo.CurrentInfo;
            // Resets the shared result fields before a real run; ChangeMessageStatus then replaces
            // the kind with one based on the controller's answer.
            resultMessageStatus = MessageStatus.RECV_MESSAGE;
            isSendRecvSuccessFlag = true;

            try
            {
                // If the controller reports UNKNOWN, ChangeMessageStatus keeps the RECV_MESSAGE
                // kind and no further values are read.
                LightingControl.SCENE_ID currentSceneId = LightingControl.SCENE_ID.UNKNOWN;
                LightingControl.RUNNING_MODE currentMode = LightingControl.RUNNING_MODE.UNKNOWN;

                //現在の運転モードを取得
                ChangeProgressVisibility(true, false);
                // Each controller exchange sits between ChangeProgressVisibility(true) and
                // ChangeProgressVisibility(false) so the bar animates only during the call. If the
                // call throws, RunWorkerCompleted hides the bar.
                if (MainWindow.IsIRMode)
                    MainWindow.lcirObj.MonitorCurrentRunningMode(out currentSceneId, out currentMode, CGI.SelectedControllerNo, false);
                else
                {
                    // Before each request, the wired path reopens the persistent connection if it
                    // has been closed.
                    Utility.IfPersistentConnectionIsClosedThenOpen();

                    MainWindow.lcObj.MonitorCurrentRunningMode(out currentSceneId, out currentMode, CGI.SelectedControllerNo);
                }
                ChangeProgressVisibility(false, false);

                // The reading is stored in the controller info object, and ChangeMessageStatus
                // reads it from there to pick the result kind.
                currentInfo.CurrentSceneId = currentSceneId;
                currentInfo.CurrentRunningMode = currentMode;

                ChangeMessageStatus(currentInfo, out resultMessageStatus);

                // Each branch fetches only the values its panel shows. A RECV_MESSAGE kind matches
                // no branch, so the completion handler just shows the receive prompt again.
                switch (resultMessageStatus)
                {
                    case MessageStatus.MANUAL_RESULT:
                        byte manualDimmer = 0;

                        //現在の手動点灯調光側を取得
                        ChangeProgressVisibility(true, false);
                        if (MainWindow.IsIRMode)
                            MainWindow.lcirObj.MonitorCurrentDimmer(out manualDimmer, CGI.SelectedControllerNo, (byte)1, true);
                        else
                        {
                            Utility.IfPersistentConnectionIsClosedThenOpen();

                            MainWindow.lcObj.MonitorCurrentDimmer(out manualDimmer, CGI.SelectedControllerNo, (byte)1);
                        }
                        ChangeProgressVisibility(false, false);


                        // The raw value is stored in the controller info, and its half is shown as
                        // a percentage with integer division, e.g. 200 gives 100% and 101 gives
                        // 50%.
                        Dispatcher.Invoke(() =>
                        {
                            currentInfo.CurrentDimmer1Half = manualDimmer;
                            labelManualDimmingRate.Content = string.Format("明るさ：{0}%", manualDimmer / 2);
                        });

                        break;

                    case MessageStatus.NORMAL_RESULT:
                        bool isNormalIsIllumSensorOn = false;
                        byte normalDimmer = 0;
                        byte normalTargetIlluminance = 0;

                        //現在の通常常点灯照度目標値を取得
                        ChangeProgressVisibility(true, false);
                        if (MainWindow.IsIRMode)
                            MainWindow.lcirObj.MonitorTargetDimmer(out normalDimmer,
                                                                                        out normalTargetIlluminance,
                                                                                        out isNormalIsIllumSensorOn,
                                                                                        LightingControl.SCENE_ID.NORMAL,
                                                                                        CGI.SelectedControllerNo,
                                                                                        true);
                        else
                        {
                            Utility.IfPersistentConnectionIsClosedThenOpen();

                            MainWindow.lcObj.MonitorTargetDimmer(out normalDimmer,
                                                                                        out normalTargetIlluminance,
                                                                                        out isNormalIsIllumSensorOn,
                                                                                        LightingControl.SCENE_ID.NORMAL,
                                                                                        CGI.SelectedControllerNo);
                        }
                        ChangeProgressVisibility(false, false);


                        Dispatcher.Invoke(() =>
                        {
                            if (isNormalIsIllumSensorOn)
                                labelNormalIsIllumSensorOn.Content = "照度センサ：オン";
                            else
                                labelNormalIsIllumSensorOn.Content = "照度センサ：オフ";

                            labelNormalDimmingRate.Content = string.Format("明るさ：{0}%", normalDimmer / 2);
                        });
                        break;


                    case MessageStatus.SCENE_RESULT:
                        bool isSceneTargetEnd = true;
                        string sceneName = "";
                        // Only SCENE_1 to SCENE_6 get a name, built from the resource text plus
                        // the enum's numeric value. Any other id leaves the name empty.
                        switch (currentInfo.CurrentSceneId)
                        {
                            case LightingControl.SCENE_ID.SCENE_1:
                            case LightingControl.SCENE_ID.SCENE_2:
                            case LightingControl.SCENE_ID.SCENE_3:
                            case LightingControl.SCENE_ID.SCENE_4:
                            case LightingControl.SCENE_ID.SCENE_5:
                            case LightingControl.SCENE_ID.SCENE_6:
                                sceneName = string.Format("{0}{1}", Properties.Resources.SCENE_TEXT, (int)currentInfo.CurrentSceneId);
                                break;
                        }
                        Dispatcher.Invoke(() =>
                        {
                            labelCurrentScene.Content = string.Format("運転中：{0}", sceneName);
                        });


                        byte sceneDimmer = 0;
                        byte sceneTargetIlluminance = 0;
                        bool isSceneIsIllumSensorOn = false;

                        //シーン運転中の現在のシーン目標値を取得
                        for (int sceneNo = 1; sceneNo <= 6;sceneNo++ )
                        {
                            // Only the IR call receives this flag: true for scenes 1 to 5 and
                            // false for the sixth and last request.
                            if (sceneNo == 6)
                                isSceneTargetEnd = false;


                            ChangeProgressVisibility(true, false);
                            if(MainWindow.IsIRMode)
                                MainWindow.lcirObj.MonitorTargetDimmer(out sceneDimmer,
                                                                                        out sceneTargetIlluminance,
                                                                                        out isSceneIsIllumSensorOn,
                                                                                        (LightingControl.SCENE_ID)sceneNo,
                                                                                        CGI.SelectedControllerNo, 
                                                                                        isSceneTargetEnd);
                            else
                            {
                                Utility.IfPersistentConnectionIsClosedThenOpen();

                                MainWindow.lcObj.MonitorTargetDimmer(out sceneDimmer,
                                                                                        out sceneTargetIlluminance,
                                                                                        out isSceneIsIllumSensorOn,
                                                                                        (LightingControl.SCENE_ID)sceneNo,
                                                                                        CGI.SelectedControllerNo);
                            }
                            ChangeProgressVisibility(false, false);
                           
                            // The lambda captures the single loop variable, and Invoke is
                            // synchronous, so it reads sceneNo before the next iteration changes
                            // it. A dimmer of zero shows the off text instead of 0%.
                            Dispatcher.Invoke(() =>
                            {
                                if (sceneDimmer == 0)
                                    labelSceneList[sceneNo].Content = "消灯";
                                else
                                    labelSceneList[sceneNo].Content = string.Format("明るさ {0}%", sceneDimmer / 2);
                            });
                        }
                        break;


                    case MessageStatus.SCHEDULE_RESULT:
                        bool isScheduleTargetEnd = true;

                        //シーン運転中の現在のシーン目標値を取得
                        for (int sceneNo = 1; sceneNo <= 6; sceneNo++)
                        {
                            if (sceneNo == 6)
                                isScheduleTargetEnd = false;

                            byte scheduleDimmer = 0;
                            byte scheduleTargetIlluminance = 0;
                            bool isScheduleIsIllumSensorOn = false;


                            ChangeProgressVisibility(true, false);
                            if (MainWindow.IsIRMode)
                                MainWindow.lcirObj.MonitorTargetDimmer(out scheduleDimmer,
                                                                                        out scheduleTargetIlluminance,
                                                                                        out isScheduleIsIllumSensorOn,
                                                                                        (LightingControl.SCENE_ID)sceneNo,
                                                                                        CGI.SelectedControllerNo, 
                                                                                        isScheduleTargetEnd);
                            else
                            {
                                Utility.IfPersistentConnectionIsClosedThenOpen();

                                MainWindow.lcObj.MonitorTargetDimmer(out scheduleDimmer,
                                                                                        out scheduleTargetIlluminance,
                                                                                        out isScheduleIsIllumSensorOn,
                                                                                        (LightingControl.SCENE_ID)sceneNo,
                                                                                        CGI.SelectedControllerNo);
                            }
                            ChangeProgressVisibility(false, false);

                            Dispatcher.Invoke(() =>
                            {
                                if (scheduleDimmer == 0)
                                    labelSceneList[sceneNo].Content = "消灯";
                                else
                                    labelSceneList[sceneNo].Content = string.Format("明るさ {0}%", scheduleDimmer / 2);
                            });
                        }

                        //スケジュールのデータを取得
                        ScheduleInfo scheduleInfo = new ScheduleInfo(true);
                        ChangeProgressVisibility(true, false);
                        // Passes 0 and later reads SchedulePatternInfos[0]. A false return skips
                        // the display and makes the completion handler show the failure text.
                        isSendRecvSuccessFlag = SendRecv.RecvSchedulePatternSettings(scheduleInfo, 0, CGI.SelectedControllerNo);
                        ChangeProgressVisibility(false, false);

                        if (isSendRecvSuccessFlag)
                        {
                            List<TimeSchedule> recvTimeSchedules = scheduleInfo.SchedulePatternInfos[0].TimeSchedules;

                            Dispatcher.Invoke(() =>
                            {
                                // Shows the first six time entries, one per label row; indexing
                                // needs the list to hold at least six entries.
                                for (int i = 0; i < 6; i++)
                                {
                                    // An entry without a time is shown as an empty slot, and its
                                    // value label is cleared.
                                    if (!recvTimeSchedules[i].Time.HasValue)
                                    {
                                        labelScheduleDtList[i].Content = "--:--";
                                        labelScheduleValList[i].Content = string.Empty;
                                        continue;
                                    }
                                    else
                                    {
                                        // Zero-pads the time's Hour and Minute, e.g. 7 and 5 give
                                        // 07:05.
                                        labelScheduleDtList[i].Content = string.Format("{0:D02}:{1:D02}",
                                                                        recvTimeSchedules[i].Time.Value.Hour,
                                                                        recvTimeSchedules[i].Time.Value.Minute);

                                        string recvSceneValueString = string.Empty;
                                        // NORMAL shows a fixed constant-brightness text. A scene
                                        // id reuses the brightness text just written to that
                                        // scene's label. Any other id leaves the value blank.
                                        switch (recvTimeSchedules[i].SceneId)
                                        {
                                            case LightingControl.SCENE_ID.NORMAL:
                                                recvSceneValueString = "明るさ一定";
                                                break;

                                            case LightingControl.SCENE_ID.SCENE_1:
                                            case LightingControl.SCENE_ID.SCENE_2:
                                            case LightingControl.SCENE_ID.SCENE_3:
                                            case LightingControl.SCENE_ID.SCENE_4:
                                            case LightingControl.SCENE_ID.SCENE_5:
                                            case LightingControl.SCENE_ID.SCENE_6:
                                                recvSceneValueString = labelSceneList[(int)recvTimeSchedules[i].SceneId].Content.ToString();
                                                break;
                                        }
                                        labelScheduleValList[i].Content = recvSceneValueString;
                                    }
                                }
                            });
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any failure inside the try marks the run as failed. A device-not-connected
                // exception skips the message box; either way the completion handler shows the
                // failure text.
                isSendRecvSuccessFlag = false;

                if (Utility.IsDeviceNotConnectedException(ex))
                    return;
                else
                    Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// Runs on the UI thread once DoWork ends, whether it returned normally or threw.
        /// </summary>
        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Hides the bar in case DoWork threw between showing and hiding it.
            ChangeProgressVisibility(false, false);

            // Re-enables the two buttons disabled in btnRecv_Click before any of the early returns
            // below.
            Utility.ChangeEnableDisable(btnCloseMessage, true);
            Utility.ChangeEnableDisable(btnRecv, true);

            if (e.Cancelled)
                return;

            // An exception that escaped DoWork, such as one from the controller info lookup
            // outside its try, is shown here and counted as a failure.
            if (e.Error != null)
            {
                Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
                isSendRecvSuccessFlag = false;
            }

            if (!isSendRecvSuccessFlag)
            {
                // On failure the receive prompt stays open with failure text instead of switching
                // to a result panel. The ush call with 2 matches the one made when the prompt
                // opens.
                tbRecvDataMessage.Text = Properties.Resources.IR_RECV_DATA_MESSAGE_FAILURE;
                ush.KickUserSettingHandStory(2d);
                return;
            }

            // On success, including demo runs, the panel for the chosen kind replaces the prompt.
            ChangeGridMessageStatus(resultMessageStatus);
        }



        #region ■Page base method■

        /// <summary>
        /// Applies localized resource texts to the print menu item and the two buttons.
        /// </summary>
        protected override void SetText()
        {
            miPrint.Header = Properties.Resources.PRINT_TEXT;
            btnCheckOperation.Content = Properties.Resources.CONFIRM_TEXT;
            btnRecv.Content = Properties.Resources.RECV_TEXT;
        }


        /// <summary>
        /// Sizes the page grid to MainWindow's page dimensions.
        /// </summary>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }

        /// <summary>
        /// Prints the page grid, passing along the title label's text.
        /// </summary>
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }

        #endregion

        #region ■EventHandler■

        /// <summary>
        /// Each load starts with every message panel and the progress indicator hidden.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            ChangeGridMessageStatus(MessageStatus.CLOSE);
            ChangeProgressVisibility(false, false);
        }

        protected override void Page_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Opens the receive prompt only; nothing is read until the receive button is pressed.
        /// </summary>
        private void btnCheckOperation_Click(object sender, RoutedEventArgs e)
        {
            ChangeGridMessageStatus(MessageStatus.RECV_MESSAGE);
        }

        private void btnCloseMessage_Click(object sender, RoutedEventArgs e)
        {
            ChangeGridMessageStatus(MessageStatus.CLOSE);
        }

        /// <summary>
        /// Collapses all seven grids first, so only the chosen status's set is visible afterwards;
        /// CLOSE matches no case and leaves everything hidden. Each result kind shows its own grid
        /// plus the shared check-result and message grids.
        /// </summary>
        private void ChangeGridMessageStatus(MessageStatus messageStatus)
        {
            gridRecvDataMessage.Visibility = 
                gridCheckResult.Visibility = 
                gridManualResult.Visibility = 
                gridNormalResult.Visibility = 
                gridSceneResult.Visibility = 
                gridScheduleResult.Visibility = 
                gridMessage.Visibility = System.Windows.Visibility.Collapsed;

            switch (messageStatus)
            {
                case MessageStatus.RECV_MESSAGE:
                    gridRecvDataMessage.Visibility =
                    gridMessage.Visibility = Visibility.Visible;
                    // Resets the prompt text, which an earlier failed receive may have replaced
                    // with the failure text.
                    tbRecvDataMessage.Text = Properties.Resources.IR_RECV_DATA_MESSAGE_DEFAULT;
                    ush.KickUserSettingHandStory(2d);
                    break;

                case MessageStatus.MANUAL_RESULT:
                    gridManualResult.Visibility =
                    gridCheckResult.Visibility =
                    gridMessage.Visibility = Visibility.Visible;

                    break;

                case MessageStatus.NORMAL_RESULT:
                    gridNormalResult.Visibility =
                    gridCheckResult.Visibility =
                    gridMessage.Visibility = Visibility.Visible;
                    break;

                case MessageStatus.SCENE_RESULT:
                    gridSceneResult.Visibility =
                    gridCheckResult.Visibility =
                    gridMessage.Visibility = Visibility.Visible;
                    break;

                case MessageStatus.SCHEDULE_RESULT:
                    gridScheduleResult.Visibility =
                    gridCheckResult.Visibility =
                    gridMessage.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Ignores presses while a run is active. The buttons are disabled here and re-enabled only
        /// in RunWorkerCompleted.
        /// </summary>
        private void btnRecv_Click(object sender, RoutedEventArgs e)
        {
            if (_backgroundWorker.IsBusy)
                return;

            Utility.ChangeEnableDisable(btnCloseMessage, false);
            Utility.ChangeEnableDisable(btnRecv, false);

            _backgroundWorker.RunWorkerAsync();
        }

        #endregion


        /// <summary>
        /// Maps the controller's scene and running mode to a result kind. If the scene is not
        /// MANUAL, NORMAL or SCENE_1 to SCENE_6 and the mode is not a specified schedule, for
        /// example UNKNOWN, the kind stays RECV_MESSAGE.
        /// </summary>
        private void ChangeMessageStatus(CurrentInfo currentInfo, out MessageStatus messageStatus)
        {
            messageStatus = MessageStatus.RECV_MESSAGE;

            // A MANUAL scene is checked first, so it wins over schedule mode. Schedule mode in turn
            // wins over any scene id.
            if (currentInfo.CurrentSceneId == LightingControl.SCENE_ID.MANUAL)
            {
                messageStatus = MessageStatus.MANUAL_RESULT;
                return;
            }
            if (currentInfo.CurrentRunningMode == LightingControl.RUNNING_MODE.SPECIFIED_SCHEDULED)
            {
                messageStatus = MessageStatus.SCHEDULE_RESULT;
                return;
            }

            switch (currentInfo.CurrentSceneId)
            {
                case LightingControl.SCENE_ID.NORMAL:
                    messageStatus = MessageStatus.NORMAL_RESULT;
                    break;

                case LightingControl.SCENE_ID.SCENE_1:
                case LightingControl.SCENE_ID.SCENE_2:
                case LightingControl.SCENE_ID.SCENE_3:
                case LightingControl.SCENE_ID.SCENE_4:
                case LightingControl.SCENE_ID.SCENE_5:
                case LightingControl.SCENE_ID.SCENE_6:
                    messageStatus = MessageStatus.SCENE_RESULT;
                    break;
            }
        }


        #region ■Progress Method■

        /// <summary>
        /// Uses a synchronous Dispatcher.Invoke, so DoWork can call it. isRunning drives both the
        /// bar's animation and the panel's visibility. isVerify picks between the checking and
        /// receiving label texts; every call in this page passes false.
        /// </summary>
        private void ChangeProgressVisibility(bool isRunning, bool isVerify)
        {
            Dispatcher.Invoke(() =>
            {
                pbSendRecvProgress.IsIndeterminate = isRunning;
                if (isVerify)
                    labelSendRecvProgress.Content = "確認中...";
                else
                    labelSendRecvProgress.Content = "受信中...";

                if (isRunning)
                    spSendRecvProgress.Visibility = System.Windows.Visibility.Visible;
                else
                    spSendRecvProgress.Visibility = System.Windows.Visibility.Collapsed;
            });
        }
        #endregion
    }
}
