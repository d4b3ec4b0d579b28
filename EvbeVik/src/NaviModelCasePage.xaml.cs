/*
 * Shows a set of model cases (preset scene and time-schedule data), loads the chosen one into the
 * controller info from CGI.GetControllerInfo(), and can send it to the lighting controller. Cases
 * 0 to 2 stay on this page: they preview up to six schedule entries and then switch an overlay
 * message grid from schedule check to send to done. Cases 3 to 6 load the data and navigate to the
 * dimming-rate page instead. On send, each scene is written and read back for checking, then the
 * controller clock is set, then schedule pattern 0 is written and read back. The date and time
 * labels start ticking only after a send succeeds. The static model-case list must be built by the
 * constructor before SetModelCaseInfo is called with a number other than 255.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Threading;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// NaviModelCasePage.xaml の相互作用ロジック
    /// </summary>
    internal partial class NaviModelCasePage : BasePage
    {
        /// <summary>
        /// The six date labels and the six value labels below are paired by index.
        /// DisplayScheduleInfo fills pair i from time-schedule entry i, so only the first six
        /// entries can be shown.
        /// </summary>
        private Label[] labelScheduleDts;
        private Label[] labelScheduleVals;
        /// <summary>
        /// This list is static, so every page instance and the static SetModelCaseInfo share it.
        /// Each run of the constructor replaces it with a new list.
        /// </summary>
        static private List<ModelCaseInfo> modelCaseInfos;

        /// <summary>
        /// Once started, this timer refreshes the date and time labels every second. The only place
        /// that starts it is a successful send.
        /// </summary>
        private DispatcherTimer timer;

        /// <summary>
        /// This value carries over between presses of Send. In demo mode the stored value is
        /// flipped on each press, so the previous result decides the next one.
        /// </summary>
        private Boolean isSendRecvSuccessFlag = true;

        /// <summary>
        /// メッセージの状態を表す列挙型
        /// </summary>
        private enum MessageStatus
        {
            CLOSE,													// 非表示
            SEND_MESSAGE,											// 送信
            REGISTER_SCHEDULE_DONE,									// スケジュール登録完了
            CHECK_SCHEDULE											// スケジュール確認

        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NaviModelCasePage()
        {
            // Any exception raised during setup is shown in an error box and is not rethrown. If
            // InitializeComponent or an earlier step fails, the label arrays, the timer or the
            // list may be left null.
            try
            {
                InitializeComponent();

                SetText();

                labelScheduleDts = new Label[] {
                                                labelScheduleDt0,
                                                labelScheduleDt1,
                                                labelScheduleDt2,
                                                labelScheduleDt3,
                                                labelScheduleDt4,
                                                labelScheduleDt5
                                               };

                labelScheduleVals = new Label[] {
                                                 labelScheduleVal0,
                                                 labelScheduleVal1,
                                                 labelScheduleVal2,
                                                 labelScheduleVal3,
                                                 labelScheduleVal4,
                                                 labelScheduleVal5
                                                };
                // The timer is only created and configured here. It is started in btnSend_Click
                // after a successful send.
                timer = new DispatcherTimer();
                timer.Tick += new System.EventHandler(timer_Tick);
                timer.Interval = new TimeSpan(0, 0, 1);

                modelCaseInfos = new List<ModelCaseInfo>();

                // This builds CommonDef.MODEL_CASE_NUM entries, and the list index equals the case
                // number given to ModelCaseInfo. That number must fit in a byte, because the loop
                // counter is a byte.
                for (byte i = 0; i < CommonDef.MODEL_CASE_NUM; i++)
                {
                    var info = new ModelCaseInfo(i);
                    modelCaseInfos.Add(info);
                }

            }
            catch (Exception ex)
            {
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// テキスト設定
        /// </summary>
        protected override void SetText()
        {
            miPrint.Header = Properties.Resources.PRINT_TEXT;
        }

        /// <summary>
        /// タイマ処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント生成時に渡されるイベント引数</param>
        private void timer_Tick(object sender, EventArgs e)
        {
            // The day-of-week part "ddd" follows the current culture, so the abbreviated weekday
            // text depends on the culture the program runs under.
            labelDate.Content = System.DateTime.Now.ToString("yyyy年MM月dd日(ddd)");
            labelTime.Content = System.DateTime.Now.ToString("HH:mm:ss");
        }

        #region 定型処理

        /// <summary>
        /// ページが初期化された時の処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント生成時に渡されるイベント引数</param>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // Sets the grid to the page size held on MainWindow, so the page fills the same area
            // as the other pages.
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }

        /// <summary>
        /// 印刷を押下したときの処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント生成時に渡されるイベント引数</param>
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // Prints the whole page grid, using the title label's text as the print job name.
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }
        #endregion

        /// <summary>
        /// ページがロードされた時の処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント生成時に渡されるイベント引数</param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // This runs on every load, including when the user navigates back here. Any message
            // overlay left open is hidden again.
            gridMessage.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 「操作開始」ボタン押下時の処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント生成時に渡されるイベント引数</param>
        private void btnOperation_Click(object sender, RoutedEventArgs e)
        {
            // Switches the overlay to the send message. ChangeGridMessageStatus also resets its
            // text to the default.
            ChangeGridMessageStatus(MessageStatus.SEND_MESSAGE);
        }

        /// <summary>
        /// 「スケジュール編集」ボタン押下時の処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント生成時に渡されるイベント引数</param>
        private void btnEditSchedule_Click(object sender, RoutedEventArgs e)
        {
            // Navigates to the shared schedule page held on MainWindow. That page edits the
            // controller info that the chosen model case has just filled.
            NavigationService.Navigate(MP.naviSchedulePage);
        }

        /// <summary>
        /// 「使用開始時間から終了時間の明るさ設定を行います。」ボタン押下時の処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント生成時に渡されるイベント引数</param>
        private void tbModelCase0_Click(object sender, RoutedEventArgs e)
        {
            gridMessage.Visibility = Visibility.Visible;
            labelCaseName.Content = "スーパーマーケット";
            // The case number is stored on MainWindow so that other pages can read it. It is then
            // cast to byte for SetModelCaseInfo.
            MainWindow.NaviModelCaseNo = 0;

            // The order matters here. SetModelCaseInfo must run before DisplayScheduleInfo,
            // because the display reads the controller info that this call fills.
            SetModelCaseInfo((byte)MainWindow.NaviModelCaseNo);
            DisplayScheduleInfo();

            // スケジュール確認メッセージを表示する
            ChangeGridMessageStatus(MessageStatus.CHECK_SCHEDULE);

        }

        /// <summary>
        /// 「使用開始時間から終了時間の明るさ設定を行います。」ボタン押下時の処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント生成時に渡されるイベント引数</param>
        private void tbModelCase1_Click(object sender, RoutedEventArgs e)
        {
            gridMessage.Visibility = Visibility.Visible;
            labelCaseName.Content = "ドラッグストア";
            // Same sequence as case 0, with case number 1 and its own display name.
            MainWindow.NaviModelCaseNo = 1;
            
            SetModelCaseInfo((byte)MainWindow.NaviModelCaseNo);
            DisplayScheduleInfo();

            // スケジュール確認メッセージを表示する
            ChangeGridMessageStatus(MessageStatus.CHECK_SCHEDULE);
        }

        /// <summary>
        /// 「使用開始時間から終了時間の明るさ設定を行います。」ボタン押下時の処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント生成時に渡されるイベント引数</param>
        private void tbModelCase2_Click(object sender, RoutedEventArgs e)
        {
            gridMessage.Visibility = Visibility.Visible;
            labelCaseName.Content = "アパレルショップ";
            // Same sequence as case 0, with case number 2 and its own display name.
            MainWindow.NaviModelCaseNo = 2;

            SetModelCaseInfo((byte)MainWindow.NaviModelCaseNo);
            DisplayScheduleInfo();

            // スケジュール確認メッセージを表示する
            ChangeGridMessageStatus(MessageStatus.CHECK_SCHEDULE);
        }

        /// <summary>
        /// 「閉じる」ボタン押下時の処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント生成時に渡されるイベント引数</param>
        private void btnCloseMessage_Click(object sender, RoutedEventArgs e)
        {
            // CLOSE collapses every message panel and the overlay container, and shows nothing
            // else.
            ChangeGridMessageStatus(MessageStatus.CLOSE);
        }

        /// <summary>
        /// 普通灯の全日一定モデルケースを指定したNoにセットする
        /// </summary>
        /// <param name="modelCaseNo">モデルケースのNo</param>
        static public void SetModelCaseInfo(byte modelCaseNo)
        {
            // Case number 255 takes its scenes and schedule from NaviHomePage.modelCaseInfo
            // instead of from the list. Any other value indexes modelCaseInfos directly, so a
            // number at or above CommonDef.MODEL_CASE_NUM throws.
            if (modelCaseNo == 255)                 // 自動操作設定の場合
            {
                CGI.GetControllerInfo().SceneInfos = NaviHomePage.modelCaseInfo.ModelSceneInfos;
                CGI.GetControllerInfo().ScheduleInfo = NaviHomePage.modelCaseInfo.ModelScheduleInfo;
                
            }
            else
            {
                // The SceneInfos and ScheduleInfo properties of the controller info are replaced
                // as a pair. Pages that read the controller info afterwards then see the selected
                // case.
                CGI.GetControllerInfo().SceneInfos = modelCaseInfos[modelCaseNo].ModelSceneInfos;
                CGI.GetControllerInfo().ScheduleInfo = modelCaseInfos[modelCaseNo].ModelScheduleInfo;
            
            }
        }

        /// <summary>
        /// スケジュール情報を表示する
        /// </summary>
        private void DisplayScheduleInfo()
        {
            try
            {
                // Only schedule pattern 0 is shown. The SortByDt call below runs before the loop
                // reads entries by index.
                var schedulePatternInfo = CGI.GetControllerInfo().ScheduleInfo.SchedulePatternInfos[0];
                // TimeSchedulesは必ず時間順に並んでいるとは限らない。（例：ユーザが時間入力テキストボックスにカーソルを合わせて矢印キーを上下に押した場合など、時間が不正な順で並ぶ場合がある）
                // よって表示前にTimeSchedulesを時間順に並び替える。
                schedulePatternInfo.SortByDt();

                var sceneInfos = CGI.GetControllerInfo().SceneInfos;

                // The loop covers six slots, so schedule entries past index 5 are not shown. Any
                // exception, such as too few entries or a SceneId outside the scene list, is
                // swallowed by the catch below. In that case, labels already updated in this pass
                // keep their new values.
                for (int i = 0; i < labelScheduleDts.Length; i++)
                {
                    var dt = schedulePatternInfo.TimeSchedules[i].Time;

                    // 時刻がNullのものはスケジュール未登録の時刻であるので非表示に設定する
                    if (!dt.HasValue || dt == null)
                    {
                        labelScheduleDts[i].Visibility = Visibility.Hidden;
                        labelScheduleVals[i].Visibility = Visibility.Hidden;
                    }
                    // スケジュール登録済みの時刻は表示する
                    else
                    {
                        labelScheduleDts[i].Visibility = Visibility.Visible;
                        labelScheduleVals[i].Visibility = Visibility.Visible;
                        // D02 pads each part to two digits, so 7:05 is shown as "07:05".
                        labelScheduleDts[i].Content = String.Format("{0:D02}:{1:D02}", dt.Value.Hour, dt.Value.Minute);
                        // The scene is found by using the entry's SceneId as an index into
                        // SceneInfos. The shown percentage is TargetDimmRate1Half divided by 2, so
                        // a stored value of 150 is shown as "明るさ 75%".
                        labelScheduleVals[i].Content = String.Format("明るさ {0}%", sceneInfos[(int)schedulePatternInfo.TimeSchedules[i].SceneId].TargetDimmRate1Half / 2);
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.Unuse(ex);
            }
        }

        /// <summary>
        /// Cases 3 to 6 load the case data and go straight to the dimming-rate page, with no
        /// message overlay. Cases 3, 4 and 6 pass (true, false) to SetDisplayMode.
        /// </summary>
        private void tbModelCase3_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.NaviModelCaseNo = 3;

            SetModelCaseInfo((byte)MainWindow.NaviModelCaseNo);

            MP.naviDimmingRatePage.SetDisplayMode(true, false);
            NavigationService.Navigate(MP.naviDimmingRatePage);
        }

        private void tbModelCase4_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.NaviModelCaseNo = 4;

            SetModelCaseInfo((byte)MainWindow.NaviModelCaseNo);

            MP.naviDimmingRatePage.SetDisplayMode(true, false);
            NavigationService.Navigate(MP.naviDimmingRatePage);
        }

        /// <summary>
        /// Case 5 is the only case here that passes true as the second argument to SetDisplayMode.
        /// </summary>
        private void tbModelCase5_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.NaviModelCaseNo = 5;

            SetModelCaseInfo((byte)MainWindow.NaviModelCaseNo);

            MP.naviDimmingRatePage.SetDisplayMode(true, true);
            NavigationService.Navigate(MP.naviDimmingRatePage);
        }

        private void tbModelCase6_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.NaviModelCaseNo = 6;

            SetModelCaseInfo((byte)MainWindow.NaviModelCaseNo);

            MP.naviDimmingRatePage.SetDisplayMode(true, false);
            NavigationService.Navigate(MP.naviDimmingRatePage);
        }

        /// <summary>
        /// メッセージグリッドの状態を切り変える
        /// </summary>
        /// <param name="messageStatus">切り換える状態</param>
        private void ChangeGridMessageStatus(MessageStatus messageStatus)
        {
            // All four panels are collapsed first, so each case below only has to make its own
            // panel and the container visible. This means at most one message panel is ever shown
            // at a time.
            gridSendDataMessage.Visibility = Visibility.Collapsed;
            gridRegisterScheduleDoneMessage.Visibility = Visibility.Collapsed;
            gridCheckSchedule.Visibility = Visibility.Collapsed;
            gridMessage.Visibility = Visibility.Collapsed;

            switch (messageStatus)
            {
                case MessageStatus.REGISTER_SCHEDULE_DONE:
                    gridRegisterScheduleDoneMessage.Visibility = Visibility.Visible;
                    gridMessage.Visibility = Visibility.Visible;
                    return;
                case MessageStatus.SEND_MESSAGE:
                    gridSendDataMessage.Visibility = Visibility.Visible;
                    gridMessage.Visibility = Visibility.Visible;

                    //前のデータが残ると見た目が気持ち悪いため
                    tbSendDataMessage.Text = Properties.Resources.IR_SEND_DATA_MESSAGE_DEFAULT;
                    // The dialog text is reset before the animation starts, so a failure message
                    // from an earlier send is not shown again.
                    ush.KickUserSettingHandStory(2);
                    return;
                case MessageStatus.CHECK_SCHEDULE:
                    gridCheckSchedule.Visibility = Visibility.Visible;
                    gridMessage.Visibility = Visibility.Visible;
                    return;
                case MessageStatus.CLOSE:
                    return;

            }

        }

        /// <summary>
        /// 「送信」ボタン押下時の処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント生成時に渡されるイベント引数</param>
        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            // Demo mode performs no communication at all. With the field starting as true, the
            // first press shows the failure message, the second shows success, and so on
            // alternately.
            if (CommonDef.isDemoModeFlag)
            {
                //自動で「送信成功 」「送信失敗」を切り替える
                isSendRecvSuccessFlag = !isSendRecvSuccessFlag;
            }
            else
            {
                try
                {
                    var scheduleInfo = CGI.GetControllerInfo().ScheduleInfo;
                    var timeSchedules = scheduleInfo.SchedulePatternInfos[0].TimeSchedules;  // タイマーモード確認用時刻スケジュール（順不同）

                    bool isScheduleSettedFlag = false;
                    // Looks at the first ten entries of pattern 0, in stored order. If none of
                    // them has a time, nothing is sent and the else branch below counts the press
                    // as a success.
                    for (int i = 0; i < 10; i++)
                    {
                        //スケジュールが登録されていなかったら送受信処理を行わない
                        if (timeSchedules[i].Time != null)
                        {
                            isScheduleSettedFlag = true;
                            break;
                        }
                    }

                    //モデルケースのスケジュールが何か登録されている場合は送受信処理を行う
                    if (isScheduleSettedFlag == true)
                    {
                        OperationInfo operationInfo = CGI.GetControllerInfo().OperationInfo;
                        var sceneInfos = CGI.GetControllerInfo().SceneInfos;
                        // Scene index 0 is skipped, and each scene from 1 to Count-1 is sent and
                        // then checked in turn. The first failure stops the loop with the flag set
                        // to false.
                        for (byte sceneId = 1; sceneId < sceneInfos.Count; sceneId++)
                        {
                            SceneInfo sceneInfo = sceneInfos[sceneId];
                            // These two assignments change the scene objects inside the shared
                            // controller info itself, not only the data being sent.
                            sceneInfo.IsIllumiSensorOn = false;								// 調光比率モードにする
                            sceneInfo.IsTargetModeIllumiLevel = false;						// 調光比率モードにする

                            isSendRecvSuccessFlag = SendRecv.SendIlluminationOrDimmerSettings(sceneInfo, operationInfo, sceneId, CGI.SelectedControllerNo, CGI.SelectedGroupNo, false);
                            if (isSendRecvSuccessFlag == false)
                                break;
                            try
                            {
                                // 普通灯の現在調光レベルを取得して送信したデータと一致するか確認する
                                Byte dimmrate1;
                                Byte dimmrate2;
                                Boolean isIllumiMode;
                                // IR mode reads the dimmer values through lcirObj. Otherwise the
                                // persistent connection is reopened if needed and lcObj is used.
                                // In both cases the readback is for the same scene id and the
                                // selected controller.
                                if (MainWindow.IsIRMode == true)
                                {
                                    MainWindow.lcirObj.MonitorTargetDimmer(out dimmrate1, out dimmrate2, out isIllumiMode, (NORDERIX.MILCOSComm.LightingControl.SCENE_ID)(sceneId), CGI.SelectedControllerNo, true);
                                }
                                else
                                {
                                    Utility.IfPersistentConnectionIsClosedThenOpen();
                                    MainWindow.lcObj.MonitorTargetDimmer(out dimmrate1, out dimmrate2, out isIllumiMode, (NORDERIX.MILCOSComm.LightingControl.SCENE_ID)(sceneId), CGI.SelectedControllerNo);
                                }
                                // isIllumiMode不問は比較しない
                                if (sceneInfo.TargetDimmRate1Half != dimmrate1 || sceneInfo.TargetDimmRate2Half != dimmrate2)
                                {
                                    isSendRecvSuccessFlag = false;
                                    break;
                                }

                            }
                            catch (Exception ex)
                            {
                                // When the device is not connected, the method returns without
                                // showing anything here. The send message grid stays in its
                                // current state, and isSendRecvSuccessFlag keeps the value from
                                // the last send call.
                                if (Utility.IsDeviceNotConnectedException(ex))
                                {
                                    // 送受信が失敗してもそのままデータが使われると通信未接続なのに値が変わっているなどの問題が出る可能性があるのでreturnする
                                    return;
                                }
                                Utility.MessageBoxShow(Properties.Resources.RECV_CONFIRMATION_DATA_FAIL_MESSAGE, UserMessageBox.MessageKind.ERROR);
                                isSendRecvSuccessFlag = false;
                                break;
                            }

                        }
                        // スケジュール送信前に現在時刻を送る
                        if (isSendRecvSuccessFlag == true)
                        {
                            // The controller clock is set only after every scene has been
                            // verified, and before the schedule is sent.
                            if (MainWindow.IsIRMode == true)
                            {
                                MainWindow.lcirObj.SetDateTime(DateTime.Now, CGI.SelectedControllerNo, false);
                            }
                            else
                            {
                                Utility.IfPersistentConnectionIsClosedThenOpen();
                                MainWindow.lcObj.SetDateTime(DateTime.Now, CGI.SelectedControllerNo);
                            }
                        }
                        // 時刻スケジュールを送信する
                        if (isSendRecvSuccessFlag == true)
                        {
                            // IsScheduleModeTimer is set to false on the shared schedule info
                            // before pattern 0 is sent.
                            scheduleInfo.IsScheduleModeTimer = false;

                            isSendRecvSuccessFlag = SendRecv.SendSchedulePatternSettings(scheduleInfo, 0, CGI.SelectedControllerNo);
                            // The readback goes into a new ScheduleInfo, so the sent schedule can
                            // be compared with what the controller returns.
                            var scheduleInfoRecv = new ScheduleInfo(true);
                            if (isSendRecvSuccessFlag == true)
                            {
                                try
                                {
                                    isSendRecvSuccessFlag = SendRecv.RecvSchedulePatternSettings(scheduleInfoRecv, 0, CGI.SelectedControllerNo);
                                }
                                catch (Exception ex)
                                {
                                    if (Utility.IsDeviceNotConnectedException(ex))
                                    {
                                        // 送受信が失敗してもそのままデータが使われると通信未接続なのに値が変わっているなどの問題が出る可能性があるのでreturnする
                                        return;
                                    }
                                    Utility.MessageBoxShow(Properties.Resources.RECV_CONFIRMATION_DATA_FAIL_MESSAGE, UserMessageBox.MessageKind.ERROR);
                                    isSendRecvSuccessFlag = false;
                                }
                            }
                            // 受信データのチェックをする
                            if (isSendRecvSuccessFlag == true)
                            {
                                var timeSchedulesRecv = scheduleInfoRecv.SchedulePatternInfos[0].TimeSchedules;  // タイマーモード確認用時刻スケジュール（順不同）

                                // Entries are compared index by index over the first ten slots. A
                                // slot where both times are null is skipped. Any difference in
                                // SceneId or Time marks the send as failed.
                                for (int i = 0; i < 10; i++)
                                {
                                    if (timeSchedules[i].Time == null && timeSchedulesRecv[i].Time == null)
                                    {
                                        continue; //両方登録されていなかったら問題がない（チェックしなくていい）
                                    }
                                    if (timeSchedules[i].SceneId != timeSchedulesRecv[i].SceneId)
                                    {
                                        isSendRecvSuccessFlag = false;
                                        break;
                                    }
                                    if (timeSchedules[i].Time != timeSchedulesRecv[i].Time)
                                    {
                                        isSendRecvSuccessFlag = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no schedule entries, nothing is written to the controller. The flow
                        // then continues to the done message and starts the clock display as if
                        // the send had worked.
                        isSendRecvSuccessFlag = true;	// スケジュールが未登録だった場合は送受信が成功したことにする。
                    }
                }
                catch (Exception ex)
                {
                    if (Utility.IsDeviceNotConnectedException(ex))
                    {
                        // 送受信が失敗してもそのままデータが使われると通信未接続なのに値が変わっているなどの問題が出る可能性があるのでreturnする
                        return;
                    }
                    // Other errors show the exception message. The flag is then set to false, so
                    // the failure text below is also shown.
                    Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                    isSendRecvSuccessFlag = false;
                }
            }

            // 送信失敗メッセージを表示する
            if (isSendRecvSuccessFlag == false)
            {
                // 送信失敗メッセージを表示
                tbSendDataMessage.Text = Properties.Resources.IR_SEND_DATA_MESSAGE_FAILURE;
                // On failure the done message is not shown. The send panel stays open with the
                // failure text, so the user can press Send again.
                ush.KickUserSettingHandStory(2);
                return;
            }

            // The labels are filled right away, so they are correct before the timer's first tick
            // one second later.
            labelDate.Content = System.DateTime.Now.ToString("yyyy年MM月dd日(ddd)");
            labelTime.Content = System.DateTime.Now.ToString("HH:mm:ss");
            // Checking IsEnabled means that repeated successful sends do not restart a timer that
            // is already running.
            if (!(timer.IsEnabled))
            {
                timer.Start();
            }

            // スケジュール送信完了メッセージを表示する
            ChangeGridMessageStatus(MessageStatus.REGISTER_SCHEDULE_DONE);

        }

    }

}
