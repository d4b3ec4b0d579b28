/*
 * Runs a device connection check on a BackgroundWorker each time the splash page loads, then
 * routes the user from the result. In IR mode it probes the IR serial port. Otherwise
 * Utility.CheckConnection picks one of four outcomes: go to the network page, go to the setting
 * page, show the exit state, or, on success, hold the splash and open easySwitchPage. Every UI
 * change made from the worker thread goes through Dispatcher.Invoke. Separately, pressing and
 * releasing the logo either clears demo mode or turns it on, depending on how long it was held.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Net.NetworkInformation;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// EasySwitchSplashPage.xaml の相互作用ロジック
    /// </summary>
    partial class EasySwitchSplashPage : BasePage
    {
        /// <summary>
        /// Press duration that separates the two logo gestures. A release 3 s after the press gives
        /// 3 &lt; 5, so demo mode is cleared. A release 6 s after the press enables demo mode.
        /// </summary>
        private static readonly TimeSpan thresholdTS = new TimeSpan(0/*hours*/, 0/*minutes*/, 5/*seconds*/);
        /// <summary>
        /// Created once in the constructor and started from Page_Loaded. Cancellation is not
        /// supported, so nothing in this class requests it.
        /// </summary>
        private BackgroundWorker _backgroundWorker;
        /// <summary>
        /// Delay on the worker thread after a successful check and before navigating, so the splash
        /// stays visible for at least this long.
        /// </summary>
        private const int SPLASH_HOLD_TIME = 1800;  //スプラッシュの表示時間(ミリ秒)
        /// <summary>
        /// Written by imgLogo_Down and read by imgLogo_Up. It starts at construction time, so a
        /// release with no recorded press measures from page creation.
        /// </summary>
        private DateTime clickedDateTime = DateTime.Now;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EasySwitchSplashPage()
        {
            //コンポーネント初期化
            InitializeComponent();

            // Fills the company label, version label and exit button caption.
            SetText();

            // Both start hidden. The exit button is shown only by TurnToTheVisualToExit or when a
            // short logo press clears demo mode.
            this.lblDemoMode.Visibility = Visibility.Hidden;
            this.btnExit.Visibility = Visibility.Hidden;

            // Handlers are attached here once. Each later load reuses the same worker.
            try
            {
                _backgroundWorker = new BackgroundWorker()
                { WorkerSupportsCancellation = false, WorkerReportsProgress = true };
                _backgroundWorker.DoWork +=
                    new DoWorkEventHandler(_backgroundWorker_DoWork);
                _backgroundWorker.RunWorkerCompleted +=
                    new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);
            }
            catch{}
        }

        /// <summary>
        /// テキストの設定
        /// </summary>
        protected override void SetText()
        {
            this.lblCorp.Content = EvbeVik.Properties.Resources.CORP_TEXT;
            this.lblVersion.Content = CommonDef.VESION_STR;
            this.btnExit.Content = EvbeVik.Properties.Resources.EXIT_TEXT;
        }

        #region メニューハンドラ
        #region プリント
        /// <summary>
        /// [プリント]メニュー押下時の処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント データ</param>
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // Prints the whole page grid.
            Utility.PrintVisual(gridPage, "");
        }
        #endregion
        #endregion

        #region バックグラウンド処理
        /// <summary>
        /// バックグラウンド処理
        /// 第1引数sender: バックグラウンド実行本体
        /// 第2引数e: 処理結果
        /// </summary>
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!(sender is BackgroundWorker))
                return;

            try
            {

                //IRモードの場合
                if (MainWindow.IsIRMode)
                {
                    // The progress bar is shown around the blocking check and hidden right after
                    // it, so every branch below starts with it hidden.
                    DispatchProgressVisibility(true);

                    bool result = Utility.CheckIRSerialPort();

                    DispatchProgressVisibility(false);

                    //バックグラウンド通信ができない場合
                    if (result == false)
                    {
                        // On an IR failure the exit button and splash grid appear before the
                        // message box. No navigation happens, so the user stays on the splash
                        // page.
                        TurnToTheVisualToExit();

                        Utility.MessageBoxShow(EvbeVik.Properties.Resources.IR_ADAPTER_NOT_FOUND_ERROR_MESSAGE, UserMessageBox.MessageKind.NOT_AVAILABLE);
                        return;
                    }
                }
                else
                {
                    DispatchProgressVisibility(true);

                    Utility.CHECK_CONNECTION_RESULT result = Utility.CheckConnection();

                    DispatchProgressVisibility(false);

                    switch (result)
                    {
                        // A non-TCP/IP network only reveals the exit state and shows no message.
                        case Utility.CHECK_CONNECTION_RESULT.INVALID_NETWORK:
                            {
                                //通信プロトコルがTCP/IPでない場合
                                TurnToTheVisualToExit();
                                return;
                            }
                        case Utility.CHECK_CONNECTION_RESULT.CANNOT_CONNECT_TO_WLAN_UNIT:
                            {
                                //IPに問題がある場合
                                Utility.MessageBoxShow(EvbeVik.Properties.Resources.SET_IP_ADDR_MESSAGE, UserMessageBox.MessageKind.NOT_AVAILABLE);

                                // Navigation must run on the UI thread because this method runs on
                                // a worker thread.
                                this.Dispatcher.Invoke((Action)(() =>
                                {
                                    NavigationService.Navigate(MP.networkPage);
                                }));

                                return;
                            }
                        case Utility.CHECK_CONNECTION_RESULT.CONFIGURATION_ERROR:
                            {
                                Utility.MessageBoxShow(EvbeVik.Properties.Resources.CONFIGURATION_ERROR_MESSAGE, UserMessageBox.MessageKind.ERROR);

                                this.Dispatcher.Invoke((Action)(() =>
                                {
                                    // Called with false before the setting page is shown, so that
                                    // page opens in that button state.
                                    MP.settingPage.ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false);
                                    NavigationService.Navigate(MP.settingPage);
                                }));
                                return;
                            }
                        case Utility.CHECK_CONNECTION_RESULT.SUCCESS:
                            {
                                break;
                            }
                        // Any other result ends the worker with no message, no navigation and no
                        // exit button.
                        default:
                            {
                                return;
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from either check are handled here, so they do not reach
                // RunWorkerCompleted as e.Error.
                TurnToTheVisualToExit();
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return;
            }

            // Reached only after an IR success or a SUCCESS result, because every other path
            // returns earlier.
            System.Threading.Thread.Sleep(SPLASH_HOLD_TIME);

            // Uses the same three steps as a long logo press: display mode off, all settings
            // visible, then navigate.
            this.Dispatcher.Invoke((Action)(() =>
                                            {
                                                MP.easySwitchPage.SetDisplayMode(false);
                                                MP.easySwitchPage.SetVisibleSetting(EasySwitchPage.VisibleSetting.ALL);
                                                NavigationService.Navigate(MP.easySwitchPage);
                                            }));
        }

        /// <summary>
        /// Called from the worker thread on failure paths. It marshals the visibility changes to
        /// the UI thread.
        /// </summary>
        private void TurnToTheVisualToExit()
        {
            this.Dispatcher.Invoke((Action)(() =>
            {
                this.btnExit.Visibility = Visibility.Visible;
                this.gridSplash.Visibility = Visibility.Visible;
            }));
        }

        /// <summary>
        /// 処理終了後、呼び出されるイベント
        /// 第1引数sender:バックグラウンド実行本体
        /// 第2引数e:処理結果
        /// </summary>
        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Hides the progress bar again as a final cleanup, whatever the outcome.
            DispatchProgressVisibility(false);

            if (e.Cancelled)
                return;
            // Shows errors that escaped DoWork's own try/catch.
            if (e.Error != null)
            {
                Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
                return;
            }
        }

        /// <summary>
        /// Invoke blocks the caller until the UI thread has applied the change. This keeps the
        /// show, check and hide steps in order.
        /// </summary>
        private void DispatchProgressVisibility(bool isVisible)
        {
            //UI操作なのでDispatcherで処理
            this.Dispatcher.Invoke((Action)(() => 
            {
                if (isVisible)
                {
                    progressConnect.IsIndeterminate = true;
                    progressConnect.Visibility = Visibility.Visible;
                }
                else
                {
                    progressConnect.IsIndeterminate = false;
                    progressConnect.Visibility = Visibility.Hidden;
                }

            }));
        }
        #endregion


        #region クリック処理
        /// <summary>
        /// imgLogoポインティング時の処理
        /// </summary>
        private void imgLogo_Down()
        {
            this.clickedDateTime = DateTime.Now;
        }

        /// <summary>
        /// imgLogo押下時の処理
        /// </summary>
        private void imgLogo_Up()
        {
            // Short press: demo mode is cleared, and nothing is navigated or loaded.
            if (DateTime.Now - this.clickedDateTime < thresholdTS)
            {
                // Leaving demo mode brings back the exit button and splash grid and disables
                // connections on the network page.
                if (CommonDef.isDemoModeFlag == true)
                {
                    this.btnExit.Visibility = Visibility.Visible;
                    this.gridSplash.Visibility = Visibility.Visible;
                    MP.networkPage.isConnectionEnable = false;
                }

                CommonDef.isDemoModeFlag = false;
                lblDemoMode.Visibility = System.Windows.Visibility.Hidden;

                return;
            }

            // Long press: fresh data is prepared for demo mode. In IR mode it is loaded through
            // Utility.GetConfig, otherwise it is seeded locally below.
            if (MainWindow.IsIRMode)
            {
                Utility.GetConfig();
            }
            else
            {
                CGI.ControllerInfos.Clear();
                // Builds ten controllers numbered 1 to 10, each created with a second argument of
                // 0.
                for (byte i = 1; i <= 10; i++)
                {
                    ControllerInfo cInfo = new ControllerInfo(i, 0);
                    CGI.ControllerInfos.Add(cInfo);
                }

                CGI.SelectedControllerNo = 1;

                CGI.GroupInfos.Clear();
                for (byte i = 1; i <= 3; i++)
                {
                    GroupInfo gInfo = new GroupInfo(i);

                    // Each group holds one controller numbered twice the group number: group 1
                    // gets 2, group 2 gets 4, group 3 gets 6. That controller's GroupNo is set to
                    // match its group.
                    byte controllerNo = (byte)(i * 2);
                    List<byte> list = new List<byte>() { controllerNo };
                    ControllerInfo cInfo = CGI.GetControllerInfo(controllerNo);
                    if (cInfo != null) cInfo.GroupNo = i;
                    gInfo.ControllerNoList = list;

                    CGI.GroupInfos.Add(gInfo);
                }

                CGI.SelectedGroupNo = 1;
            }

            // The flag is set only after the data is prepared, and the page then navigates
            // straight to easySwitchPage.
            CommonDef.isDemoModeFlag = true;
            lblDemoMode.Visibility = System.Windows.Visibility.Visible;
            MP.networkPage.isConnectionEnable = true;

            this.Dispatcher.Invoke((Action)(() =>
            {
                MP.easySwitchPage.SetDisplayMode(false);
                MP.easySwitchPage.SetVisibleSetting(EasySwitchPage.VisibleSetting.ALL);
                NavigationService.Navigate(MP.easySwitchPage);
            }));
        }

        private void imgLogo_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // When IsDegitizer is set, mouse events are ignored and only the stylus handlers
            // record the press and release.
            if (MP.IsDegitizer) { return; }

            imgLogo_Down();
        }

        private void imgLogo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (MP.IsDegitizer) { return; }

            imgLogo_Up();
        }
        #endregion

        #region ページイベント
        /// <summary>
        /// Page_Initializeイベント発生時の処理
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント データ</param>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // Sizes the page grid to the dimensions held by MainWindow.
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }
        #endregion

        #region stylusハンドラ
        private void imgLogo_StylusDown(object sender, StylusDownEventArgs e)
        {
            imgLogo_Down();
        }

        private void imgLogo_StylusUp(object sender, StylusEventArgs e)
        {
            imgLogo_Up();
        }

        private void imgLogo_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Refresh();
        }

        #endregion

        #region ページ内イベント
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            btnExit.Visibility = Visibility.Hidden;
            // Starts the splash animation from the page resources on every load, before the check
            // begins.
            Storyboard sb = this.Resources["StoryboardStart"] as Storyboard;
            this.BeginStoryboard(sb);

            // If a previous check is still running, no new one is started, because RunWorkerAsync
            // throws while the worker is busy.
            if (_backgroundWorker.IsBusy)
            {
                return;
            }
            // Each load starts a new check, so returning to this page repeats the connection test.
            _backgroundWorker.RunWorkerAsync();     //バックグラウンド処理
        }
        #endregion

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            // Ends the process at once with exit code 0.
            System.Environment.Exit(0);
        }
        #region 機能メソッド
        /// <summary>
        /// 最新の設定状態に更新する
        /// </summary>
        /// <returns>処理結果</returns>
        private bool RecvSettings()
        {
            //送受信クラス初期化
            CurrentInfo cInfo = CGI.GetControllerInfo().CurrentInfo;

            // In demo mode no device is read and the method reports success.
            if (CommonDef.isDemoModeFlag == true)   //デモモードの場合、致命的なエラーなので処理中断
            {
                return true;
            }

            try
            {
                //設定読込
                byte currentDimmer;
                // The IR path calls the IR object with an extra true argument. The LAN path first
                // reopens the persistent connection if it is closed.
                if (MainWindow.IsIRMode)
                    MainWindow.lcirObj.MonitorCurrentDimmer(out currentDimmer, CGI.SelectedControllerNo, 1, true);
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorCurrentDimmer(out currentDimmer, CGI.SelectedControllerNo, 1);
                }
                // The dimmer read for channel 1 of the selected controller is stored before the
                // scene read. A failure in the scene read leaves this new value in place.
                cInfo.CurrentDimmer1Half = currentDimmer;

                //現在シーン番号、走行モード読込
                NORDERIX.MILCOSComm.LightingControl.SCENE_ID currentSceneId = NORDERIX.MILCOSComm.LightingControl.SCENE_ID.UNKNOWN;
                NORDERIX.MILCOSComm.LightingControl.RUNNING_MODE currentRunningMode = NORDERIX.MILCOSComm.LightingControl.RUNNING_MODE.UNKNOWN;
                if (MainWindow.IsIRMode)
                    MainWindow.lcirObj.MonitorCurrentRunningMode(out currentSceneId, out currentRunningMode, CGI.SelectedControllerNo, false);
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorCurrentRunningMode(out currentSceneId, out currentRunningMode, CGI.SelectedControllerNo);
                }

                // Scene and running mode are stored together, only after their read succeeds. Both
                // start as UNKNOWN.
                cInfo.CurrentSceneId = currentSceneId;
                cInfo.CurrentRunningMode = currentRunningMode;

                return true;
            }
            catch (Exception ex)
            {
                //サーキット切断もしくはフレームリプライが変だった場合
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return false;
                }
                else
                {
                    Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                    return false;
                }
            }
        }
        #endregion
    }
}
