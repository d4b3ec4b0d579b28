/*
 * Shows a row of lighting switch buttons for the selected controller: All On, On, Off, six scenes,
 * Schedule Play and Schedule Pause. It highlights the button that matches the controller's current
 * state and sends a command when a button is pressed. The receive button opens a confirmation
 * grid, and its "yes" button starts a BackgroundWorker that runs RecvSettings. RecvSettings reads
 * the dimmer, scene and running mode through one of two MainWindow objects, chosen by IsIRMode,
 * stores them in the controller's CurrentInfo and redraws the highlight on the UI thread. In demo
 * mode no device is contacted: the handlers only write CurrentInfo fields, which
 * ChangeButtonStatus later reads back. Callers should set SetDisplayMode and SetVisibleSetting
 * before the page loads, because Page_Loaded reads both values.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// EasySwitchPage.xaml の相互作用ロジック
    /// </summary>
    internal partial class EasySwitchPage : BasePage
    {
        /// <summary>
        /// Built once in the constructor and reused for every receive. DoWork runs RecvSettings
        /// away from the UI thread, so RecvSettings has to marshal UI changes through the
        /// Dispatcher.
        /// </summary>
        private System.ComponentModel.BackgroundWorker _backgroundWorker;

        private const int SERIAL_CHECK_TIMEOUT = 1000;
        private const int SERIAL_PORT_NOT_FOUND_WAIT = 2500;
        private const int CONNECT_CHECK_TIMEOUT = 5000;
        /// <summary>
        /// Chooses which of the switch buttons ChangeButtonVisivility leaves enabled. ALL enables
        /// all eleven. SCENE_ONLY leaves On and the six scenes. SCHEDULE_ONLY leaves only Schedule
        /// Play and Schedule Pause.
        /// </summary>
        public enum VisibleSetting
        {
            ALL,
            SCENE_ONLY,
            SCHEDULE_ONLY
        }
        private DateTime clickedDateTime = DateTime.Now;
        private static readonly TimeSpan thresholdTS = new TimeSpan(0, 0, 5);
        /// <summary>
        /// このクラスのコンストラクタ
        /// </summary>
        public EasySwitchPage()
        {
            // 初期化
            InitializeComponent();

            // 言語切替
            SetText();
            // Any exception raised during this setup is caught and discarded, so the page is still
            // created. Fields assigned after the failing statement then keep their default null.
            try
            {
                // バックグラウンド処理設定
                _backgroundWorker = new System.ComponentModel.BackgroundWorker
                {
                    WorkerSupportsCancellation = false,
                    WorkerReportsProgress = true
                };
                // RecvSettings catches its own exceptions, so the completion handler mostly only
                // hides the connection progress bar.
                _backgroundWorker.DoWork += _backgroundWorker_DoWork;
                _backgroundWorker.RunWorkerCompleted += _backgroundWorker_RunWorkerCompleted;

                // 非選択状態のボタンのテンプレートに設定
                BtnSwitchActiveTemplate = this.Resources["btnSwitchActiveTemplate"] as System.Windows.Controls.ControlTemplate;
                BtnSwitchNonActiveTemplate = this.Resources["btnSwitchTemplate"] as System.Windows.Controls.ControlTemplate;

                // ボタン格納
                SwitchButtons = new List<System.Windows.Controls.Button>()
                {
                    btnAllOn,
                    btnOn,
                    btnOff,
                    btnScene1,
                    btnScene2,
                    btnScene3,
                    btnScene4,
                    btnScene5,
                    btnScene6,
                    btnSchedulePlay,
                    btnSchedulePause
                };

                // メッセージ表示グリッドの表示状態：非表示
                gridMessage.Visibility = Visibility.Collapsed;
            }
            catch
            {

            }
        }

        #region ### private定数
        /// <summary>
        /// The active template marks the one button that matches the controller state, and the
        /// non-active template is applied to all the others.
        /// </summary>
        private System.Windows.Controls.ControlTemplate BtnSwitchActiveTemplate;
        private System.Windows.Controls.ControlTemplate BtnSwitchNonActiveTemplate;
        private List<System.Windows.Controls.Button> SwitchButtons;
        #endregion

        #region ### private変数
        /// <summary>
        /// Starts as ALL, the enum's zero value, until SetVisibleSetting is called.
        /// </summary>
        private VisibleSetting visibleSetting;
        /// <summary>
        /// Starts as false. It is read only in Page_Loaded, where it picks between home/back
        /// navigation and the receive button.
        /// </summary>
        private bool isCheckMode;
        #endregion

        #region ### イベント処理
        /// <summary>
        /// テキスト置換処理
        /// </summary>
        protected override void SetText()
        {
            // Runs from the constructor after InitializeComponent, so miPrint already exists when
            // its header is set.
            this.miPrint.Header = Properties.Resources.PRINT_TEXT;
        }
        #endregion

        /// <summary>
        /// Only stores the flag. The buttons change in Page_Loaded, so calling this after the page
        /// has loaded has no visible effect until the next load.
        /// </summary>
        public void SetDisplayMode(bool isCheckMode)
        {
            this.isCheckMode = isCheckMode;
        }

        /// <summary>
        /// バックグラウンド処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // With "as", a sender of the wrong type becomes null and the work ends without reading
            // anything.
            System.ComponentModel.BackgroundWorker worker = sender as System.ComponentModel.BackgroundWorker;

            if (worker == null)
            {
                return;
            }

            // The bool result is discarded. Failures are handled inside RecvSettings, so e.Error
            // in the completion handler only sees exceptions thrown outside its try block, such as
            // those from CGI.GetControllerInfo.
            RecvSettings();
        }

        /// <summary>
        /// バックグラウンド処理終了
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Runs before the cancel and error checks, so the connection progress bar is hidden on
            // every outcome.
            DispatchProgressVisibility(false);

            if (e.Cancelled == true)
            {
                return;
            }

            if (e.Error != null)
            {
                // Shows the raw exception message, unlike RecvSettings, which uses a fixed
                // resource message for its own failures.
                Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
                return;
            }
        }

        /// <summary>
        /// 進捗表示
        /// </summary>
        /// <param name="isVisible"></param>
        private void DispatchProgressVisibility(bool isVisible)
        {
            // Dispatcher.Invoke is synchronous, so the progress bar state has already changed when
            // this method returns, whichever thread called it.
            this.Dispatcher.Invoke(new Action(() => 
            {
                if (isVisible == true)
                {
                    this.progressConnect.IsIndeterminate = true;
                    this.progressConnect.Visibility = Visibility.Visible;
                }
                else
                {
                    this.progressConnect.IsIndeterminate = false;
                    // Hidden keeps the bar's layout space, while ChangeProgressVisibility
                    // collapses its own panel.
                    this.progressConnect.Visibility = Visibility.Hidden;
                }
            }));
        }

        /// <summary>
        /// ページ表示時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // The page grid takes its size from MainWindow, imported under the alias MP.
            this.gridPage.Height = MP.PageHeight;
            this.gridPage.Width = MP.PageWidth;
        }

        /// <summary>
        /// プリントメニュー選択時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // Prints the page grid, using the title label's text as the print job description.
            Utility.PrintVisual(gridPage, this.lblTitle.Content.ToString());
        }

        /// <summary>
        /// 「取得」ボタン押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReceive_Click(object sender, RoutedEventArgs e)
        {
            // Only shows the confirmation grid. Reading the controller starts in btnRecv_Click
            // when the user confirms.
            this.gridMessage.Visibility = Visibility.Visible;
            this.ush.KickUserSettingHandStory(2d);
        }

        /// <summary>
        /// メッセージ表示グリッド上の「はい」ボタン押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRecv_Click(object sender, RoutedEventArgs e)
        {
            // RunWorkerAsync throws InvalidOperationException while the worker is busy. A second
            // confirmation during a receive therefore does nothing, and the grid stays visible.
            if (_backgroundWorker.IsBusy == true)
            {
                return;
            }

            _backgroundWorker.RunWorkerAsync();

            // The grid is hidden only after the worker has actually been started.
            this.gridMessage.Visibility = Visibility.Collapsed;
        }

        public void SetVisibleSetting(VisibleSetting visibleSettingVal)
        {
            // Stored only. It takes effect the next time Page_Loaded calls ChangeButtonVisivility.
            visibleSetting = visibleSettingVal;
        }

        /// <summary>
        /// Enables every button first and then applies the mode. For example, SCENE_ONLY enables
        /// all eleven and then disables All On, Off, Schedule Play and Schedule Pause, leaving On
        /// and Scene 1–6 enabled.
        /// </summary>
        private void ChangeButtonVisivility()
        {
            foreach (System.Windows.Controls.Button sB in SwitchButtons)
            {
                Utility.ChangeEnableDisable(sB, true);
            }
            switch (visibleSetting)
            {
                case VisibleSetting.ALL:
                    foreach (System.Windows.Controls.Button sB in SwitchButtons)
                    {
                        Utility.ChangeEnableDisable(sB, true);
                    }
                    break;
                case VisibleSetting.SCENE_ONLY:
                    foreach (System.Windows.Controls.Button sB in SwitchButtons)
                    {
                        Utility.ChangeEnableDisable(sB, true);
                    }
                    Utility.ChangeEnableDisable(btnAllOn, false);
                    Utility.ChangeEnableDisable(btnOff, false);
                    Utility.ChangeEnableDisable(btnSchedulePlay, false);
                    Utility.ChangeEnableDisable(btnSchedulePause, false);
                    break;
                // Disables all eleven and then re-enables the two schedule buttons.
                case VisibleSetting.SCHEDULE_ONLY:
                    foreach (System.Windows.Controls.Button sB in SwitchButtons)
                    {
                        Utility.ChangeEnableDisable(sB, false);
                    }
                    Utility.ChangeEnableDisable(btnSchedulePlay, true);
                    Utility.ChangeEnableDisable(btnSchedulePause, true);
                    break;
            }
        }

        /// <summary>
        /// The order matters. The templates are reset before the enable states are set, and the
        /// receive progress panel is collapsed so that no earlier run is left showing.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Check mode shows the Home and Back navigation and hides Receive. Normal mode does
            // the reverse.
            if (isCheckMode == true)
            {
                this.btnHome.Visibility = Visibility.Visible;
                this.btnBack.Visibility = Visibility.Visible;
                this.btnReceive.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.btnHome.Visibility = Visibility.Collapsed;
                this.btnBack.Visibility = Visibility.Collapsed;
                this.btnReceive.Visibility = Visibility.Visible;
            }

            ResetButtonStatus();
            ChangeButtonVisivility();
            ChangeProgressVisibility(false);
        }

        /// <summary>
        /// 取得処理
        /// </summary>
        /// <returns></returns>
        private bool RecvSettings()
        {
            // 選択されたコントローラ情報を取得
            ControllerInfo selectedControllerInfo = CGI.GetControllerInfo();
            CurrentInfo currentInfo = selectedControllerInfo.CurrentInfo;

            // Demo mode does no device I/O. It redraws from the values stored by the demo branches
            // of the button handlers and returns true without showing progress.
            if (CommonDef.isDemoModeFlag == true)
            {
                // Invoke is needed because RecvSettings runs on the worker thread, and button
                // templates can only be changed on the UI thread.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.ChangeButtonStatus(currentInfo);
                }));
                return true;
            }

            try
            {
                // Shows the receive progress panel, which is separate from progressConnect.
                ChangeProgressVisibility(true);

                byte dimmer1Half;
                // Both branches read dimmer index 1, the same index btnAllOnSwitch_Click writes.
                // The SSR branch first makes sure the persistent connection is open.
                if (MainWindow.IsIRMode == true)//DDRの場合
                {
                    MainWindow.lcirObj.MonitorCurrentDimmer(out dimmer1Half, CGI.SelectedControllerNo, 1, true);
                }
                else//SSRの場合
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorCurrentDimmer(out dimmer1Half, CGI.SelectedControllerNo, 1);
                }
                // The dimmer is stored before the running mode is read. If the second read throws,
                // CurrentInfo keeps the new dimmer with the old scene and mode, and the buttons
                // are not redrawn.
                currentInfo.CurrentDimmer1Half = dimmer1Half;

                // UNKNOWN is the starting value. If a monitor call leaves an out value unchanged,
                // ChangeButtonStatus falls through to its default case, and no scene button is
                // highlighted.
                NORDERIX.MILCOSComm.LightingControl.SCENE_ID _sceneId = NORDERIX.MILCOSComm.LightingControl.SCENE_ID.UNKNOWN;
                NORDERIX.MILCOSComm.LightingControl.RUNNING_MODE _runningMode = NORDERIX.MILCOSComm.LightingControl.RUNNING_MODE.UNKNOWN;
                if (MainWindow.IsIRMode == true)//DDRの場合
                {
                    MainWindow.lcirObj.MonitorCurrentRunningMode(out _sceneId, out _runningMode, CGI.SelectedControllerNo, false);
                }
                else//SSRの場合
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorCurrentRunningMode(out _sceneId, out _runningMode, CGI.SelectedControllerNo);
                }
                currentInfo.CurrentSceneId = _sceneId;
                currentInfo.CurrentRunningMode = _runningMode;

                // The highlight is redrawn only after both reads succeed.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    this.ChangeButtonStatus(currentInfo);
                }));

                ChangeProgressVisibility(false);
                return true;
            }
            catch (Exception ex)
            {
                // The progress panel is collapsed on every failure path before the method returns.
                ChangeProgressVisibility(false);

                // A device-not-connected error returns false with no message. The completion
                // handler does not use this result.
                if (Utility.IsDeviceNotConnectedException(ex) == true)
                {
                    return false;
                }

                // Any other failure shows a fixed resource message rather than ex.Message, the
                // opposite of the button handlers.
                Utility.MessageBoxShow(
                        Properties.Resources.RECV_CONFIRMATION_DATA_FAIL_MESSAGE,
                        UserMessageBox.MessageKind.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Puts every button in SwitchButtons back to the non-active template. Every handler and
        /// ChangeButtonStatus call this first, so at most one button ends up active.
        /// </summary>
        private void ResetButtonStatus()
        {
            foreach (System.Windows.Controls.Button sBs in SwitchButtons)
            {
                sBs.Template = BtnSwitchNonActiveTemplate;
                sBs.Refresh();
            }
            this.Refresh();
        }

        /// <summary>
        /// Resets first, then marks at most one button active, checked in this order: MANUAL scene
        /// with dimmer, then a SPECIFIED_SCHEDULED running mode, then the scene id. For example,
        /// SCENE_3 with mode NORMAL highlights Scene 3, and MANUAL with dimmer 120 and mode NORMAL
        /// highlights Schedule Pause.
        /// </summary>
        private void ChangeButtonStatus(CurrentInfo currentInfo)
        {
            ResetButtonStatus();
            // Scene MANUAL is read through the dimmer value. 0 shows Off and 200 shows All
            // On, the same pairs the demo branches of the Off and All On handlers store.
            // Schedule Pause (running mode NORMAL) is highlighted only under this scene and only
            // when the dimmer is neither 0 nor 200.
            if (currentInfo.CurrentSceneId == NORDERIX.MILCOSComm.LightingControl.SCENE_ID.MANUAL)
            {
                if (currentInfo.CurrentDimmer1Half == 0)
                {
                    btnOff.Template = BtnSwitchActiveTemplate;
                }
                else if (currentInfo.CurrentDimmer1Half == 200)
                {
                    btnAllOn.Template = BtnSwitchActiveTemplate;
                }
                else if (currentInfo.CurrentRunningMode == NORDERIX.MILCOSComm.LightingControl.RUNNING_MODE.NORMAL)
                {
                    btnSchedulePause.Template = BtnSwitchActiveTemplate;
                }
            }
            else if (currentInfo.CurrentRunningMode == NORDERIX.MILCOSComm.LightingControl.RUNNING_MODE.SPECIFIED_SCHEDULED)
            {
                // SPECIFIED_SCHEDULED is tested only when the scene is not MANUAL, and it wins
                // over any scene id. A stored scene of MANUAL therefore hides a playing
                // schedule.
                btnSchedulePlay.Template = BtnSwitchActiveTemplate;
            }
            else
            {
                // Scene ids with no case here, such as UNKNOWN, leave every button in the non-active
                // template after the reset above.
                switch (currentInfo.CurrentSceneId)
                {
                    // SCENE_ID.NORMAL is shown on the On button, the same value the demo branch of
                    // the On handler stores.
                    case NORDERIX.MILCOSComm.LightingControl.SCENE_ID.NORMAL:
                        btnOn.Template = BtnSwitchActiveTemplate;
                        break;
                    case NORDERIX.MILCOSComm.LightingControl.SCENE_ID.SCENE_1:
                        btnScene1.Template = BtnSwitchActiveTemplate;
                        break;
                    case NORDERIX.MILCOSComm.LightingControl.SCENE_ID.SCENE_2:
                        btnScene2.Template = BtnSwitchActiveTemplate;
                        break;
                    case NORDERIX.MILCOSComm.LightingControl.SCENE_ID.SCENE_3:
                        btnScene3.Template = BtnSwitchActiveTemplate;
                        break;
                    case NORDERIX.MILCOSComm.LightingControl.SCENE_ID.SCENE_4:
                        btnScene4.Template = BtnSwitchActiveTemplate;
                        break;
                    case NORDERIX.MILCOSComm.LightingControl.SCENE_ID.SCENE_5:
                        btnScene5.Template = BtnSwitchActiveTemplate;
                        break;
                    case NORDERIX.MILCOSComm.LightingControl.SCENE_ID.SCENE_6:
                        btnScene6.Template = BtnSwitchActiveTemplate;
                        break;
                    default:
                        // Nothing to do
                        break;
                }
            }
        }

        /// <summary>
        /// Handles the six scene buttons. The pressed button is marked active before any command,
        /// so it stays highlighted even if the command fails.
        /// </summary>
        private void btnSceneSwitch_Click(object sender, RoutedEventArgs e)
        {
            ResetButtonStatus();
            System.Windows.Controls.Button button = sender as System.Windows.Controls.Button;
            if (button == null)
            {
                return;
            }

            button.Template = BtnSwitchActiveTemplate;
            // 0: ON, 1: SCENE1, 2: SCENE2, 3: SCENE3,
            // 4: SCENE4, 5: SCENE5, 6: SCENE6, 7: AUTO_CONTROL
            byte sceneId = 255;
            // Equals compares the sender with each scene button, giving ids 1 to 6. The byte is
            // cast straight to SCENE_ID, so the enum values are assumed to match the numbering in
            // the comment above.
            if (button.Equals(btnScene1) == true)
            {
                sceneId = 1;
            }
            else if (button.Equals(btnScene2) == true)
            {
                sceneId = 2;
            }
            else if (button.Equals(btnScene3) == true)
            {
                sceneId = 3;
            }
            else if (button.Equals(btnScene4) == true)
            {
                sceneId = 4;
            }
            else if (button.Equals(btnScene5) == true)
            {
                sceneId = 5;
            }
            else if (button.Equals(btnScene6) == true)
            {
                sceneId = 6;
            }
            else
            {
                // A sender that is none of the six scene buttons stays highlighted, but no command
                // is sent and demo state is unchanged.
                return;
            }

            if (CommonDef.isDemoModeFlag == true)
            {
                // Only the scene id changes here and the stored running mode is kept.
                // ChangeButtonStatus tests SPECIFIED_SCHEDULED before the scene id.
                CGI.GetControllerInfo().CurrentInfo.CurrentSceneId = (NORDERIX.MILCOSComm.LightingControl.SCENE_ID)sceneId;
                return;
            }

            // The scene runs without fading. A group number is passed, but isGroup is false.
            bool isWithFade = false;
            bool isGroup = false;

            try
            {

                if (MainWindow.IsIRMode == true)//DDRの場合
                {
                    // The IR-mode call takes one more trailing argument than the SSR call.
                    MainWindow.lcirObj.ExecScene((NORDERIX.MILCOSComm.LightingControl.SCENE_ID)sceneId, isWithFade, CGI.SelectedControllerNo, CGI.SelectedGroupNo, isGroup, false);
                }
                else//SSRの場合
                {
                    // Each SSR command first calls IfPersistentConnectionIsClosedThenOpen before
                    // talking to the controller.
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.ExecScene((NORDERIX.MILCOSComm.LightingControl.SCENE_ID)sceneId, isWithFade, CGI.SelectedControllerNo, CGI.SelectedGroupNo, isGroup);
                }
            }
            catch (Exception ex)
            {
                // A device-not-connected error is dropped without a message, and the pressed
                // button stays highlighted.
                if (Utility.IsDeviceNotConnectedException(ex) == true)
                {
                    return;
                }

                // Other failures show the exception's own message. The highlight is not rolled
                // back.
                Utility.MessageBoxShow(
                   ex.Message,
                   UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// Handles On and Off. Both send OrderOnOff outside demo mode, and only the turnOn flag
        /// differs between them.
        /// </summary>
        private void btnOnOffSwitch_Click(object sender, RoutedEventArgs e)
        {
            ResetButtonStatus();
            System.Windows.Controls.Button button = sender as System.Windows.Controls.Button;
            if (button == null)
            {
                return;
            }

            button.Template = BtnSwitchActiveTemplate;
            bool turnOn = false;
            if (button.Equals(btnOn) == true)
            {
                if (CommonDef.isDemoModeFlag == true)
                {
                    // Demo On stores only the scene and keeps the stored dimmer and running mode.
                    // A redraw shows On unless the running mode is SPECIFIED_SCHEDULED.
                    CGI.GetControllerInfo().CurrentInfo.CurrentSceneId = NORDERIX.MILCOSComm.LightingControl.SCENE_ID.NORMAL;
                    return;
                }
                turnOn = true;
            }
            else if (button.Equals(btnOff) == true)
            {
                if (CommonDef.isDemoModeFlag == true)
                {
                    // Demo Off is stored as MANUAL with dimmer 0, the pair that
                    // ChangeButtonStatus reads back as Off.
                    CGI.GetControllerInfo().CurrentInfo.CurrentSceneId = NORDERIX.MILCOSComm.LightingControl.SCENE_ID.MANUAL;
                    CGI.GetControllerInfo().CurrentInfo.CurrentDimmer1Half = 0;
                    return;
                }
                turnOn = false;
            }
            else
            {
                // Any other sender stays highlighted but sends nothing.
                return;
            }

            bool isWithFade = false;
            bool isGroup = false;

            try
            {
                if (MainWindow.IsIRMode == true)//DDRの場合
                {
                    // Switches without fade, with isGroup false, the same settings as the scene
                    // handler.
                    MainWindow.lcirObj.OrderOnOff(turnOn, isWithFade, CGI.SelectedControllerNo, CGI.SelectedGroupNo, isGroup, false);
                }
                else//SSRの場合
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.OrderOnOff(turnOn, isWithFade, CGI.SelectedControllerNo, CGI.SelectedGroupNo, isGroup);
                }
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex) == true)
                {
                    return;
                }

                Utility.MessageBoxShow(
                   ex.Message,
                   UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// All On sends dimmer value 200 to index 1 rather than an on/off order. RecvSettings reads
        /// 200 back and ChangeButtonStatus highlights All On from it.
        /// </summary>
        private void btnAllOnSwitch_Click(object sender, RoutedEventArgs e)
        {
            ResetButtonStatus();
            System.Windows.Controls.Button button = sender as System.Windows.Controls.Button;
            if (button == null)
            {
                return;
            }

            button.Template = BtnSwitchActiveTemplate;

            if (CommonDef.isDemoModeFlag == true)
            {
                // Demo All On is stored as MANUAL with dimmer 200, the pair that
                // ChangeButtonStatus reads back as All On.
                CGI.GetControllerInfo().CurrentInfo.CurrentSceneId = NORDERIX.MILCOSComm.LightingControl.SCENE_ID.MANUAL;
                CGI.GetControllerInfo().CurrentInfo.CurrentDimmer1Half = 200;
                return;
            }

            // 200 is the dimmer value that ChangeButtonStatus treats as All On under scene MANUAL.
            byte dimmer1Half = 200;
            // Index 1 is the same dimmer index that RecvSettings reads.
            byte targetIndex = 1;
            bool isGroup = false;
            try
            {
                if (MainWindow.IsIRMode == true)//DDRの場合
                {
                    MainWindow.lcirObj.OrderCurrentDimmer(dimmer1Half, CGI.SelectedControllerNo, targetIndex, CGI.SelectedGroupNo, isGroup, false);
                }
                else//SSRの場合
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.OrderCurrentDimmer(dimmer1Half, CGI.SelectedControllerNo, targetIndex, CGI.SelectedGroupNo, isGroup);
                }
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex) == true)
                {
                    return;
                }

                dimmer1Half = 255; // error value
                Utility.MessageBoxShow(
                   ex.Message,
                   UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// Handles Schedule Play and Schedule Pause. Play runs ExecSchedule and Pause runs
        /// StopSchedule, on the selected controller only, with no group number.
        /// </summary>
        private void btnScheduleSwitch_Click(object sender, RoutedEventArgs e)
        {
            ResetButtonStatus();
            System.Windows.Controls.Button button = sender as System.Windows.Controls.Button;
            if (button == null)
            {
                return;
            }

            button.Template = BtnSwitchActiveTemplate;

            // A single try block covers both buttons. A sender that is neither of them stays
            // highlighted, and nothing is sent.
            try
            {
                if (button.Equals(btnSchedulePlay) == true)
                {
                    if (CommonDef.isDemoModeFlag == true)
                    {
                        // Only the running mode changes here. If the stored scene is
                        // MANUAL, a later redraw takes the dimmer branch and does not
                        // highlight Schedule Play.
                        CGI.GetControllerInfo().CurrentInfo.CurrentRunningMode = NORDERIX.MILCOSComm.LightingControl.RUNNING_MODE.SPECIFIED_SCHEDULED;
                        return;
                    }
                    if (MainWindow.IsIRMode == true)//DDRの場合
                    {
                        // Like the other IR-mode calls, this takes an extra trailing false
                        // argument that the SSR call does not.
                        MainWindow.lcirObj.ExecSchedule(CGI.SelectedControllerNo, false);
                    }
                    else//SSRの場合
                    {
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.ExecSchedule(CGI.SelectedControllerNo);
                    }
                }
                else if (button.Equals(btnSchedulePause) == true)
                {
                    if (CommonDef.isDemoModeFlag == true)
                    {
                        // This is highlighted on redraw only while the stored scene is
                        // MANUAL with a dimmer other than 0 or 200.
                        CGI.GetControllerInfo().CurrentInfo.CurrentRunningMode = NORDERIX.MILCOSComm.LightingControl.RUNNING_MODE.NORMAL;
                        return;
                    }
                    if (MainWindow.IsIRMode == true)//DDRの場合
                    {
                        MainWindow.lcirObj.StopSchedule(CGI.SelectedControllerNo, false);
                    }
                    else//SSRの場合
                    {
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.StopSchedule(CGI.SelectedControllerNo);
                    }
                }
            }
            catch (Exception ex)
            {
                // A device-not-connected error is dropped without a message, as in the other
                // handlers.
                if (Utility.IsDeviceNotConnectedException(ex) == true)
                {
                    return;
                }

                Utility.MessageBoxShow(
                   ex.Message,
                   UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// メッセージ表示グリッド上の「いいえ」ボタン押下時処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCloseMessage_Click(object sender, RoutedEventArgs e)
        {
            // Hides the confirmation grid without starting the worker.
            this.gridMessage.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Controls the receive panel spSendRecvProgress that RecvSettings uses, while
        /// DispatchProgressVisibility handles progressConnect. The IsIndeterminate animation runs
        /// only while the panel is visible, and Collapsed removes the panel from the layout.
        /// </summary>
        private void ChangeProgressVisibility(bool isRunning)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                this.pbSendRecvProgress.IsIndeterminate = isRunning;

                if (isRunning == true)
                {
                    this.spSendRecvProgress.Visibility = Visibility.Visible;
                }
                else
                {
                    this.spSendRecvProgress.Visibility = Visibility.Collapsed;
                }
            }));
        }
    }
}
