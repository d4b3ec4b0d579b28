/*
 * Runs a connection check for one controller and shows the result on a message board. The check
 * button disables the navigation buttons and starts a BackgroundWorker. In IR mode the worker
 * reads the controller address from the line; otherwise it takes the current selection. It then
 * sends six alternating on/off orders two seconds apart, or in demo mode it only picks a random
 * address. The completion handler re-enables the buttons and shows either the failure panel or the
 * address. In FIRST mode, closing the result asks a yes/no question, and the answer sets the step
 * of the wireless setting page before navigating there.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.ComponentModel;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// NaviCheckWirelessPage.xaml の相互作用ロジック
    /// </summary>
    internal partial class NaviCheckWirelessPage : BasePage
    {
        /// <summary>
        /// FIRST hides the Home button and asks the yes/no question after the result is closed.
        /// DEFAULT shows Home and closes the board directly.
        /// </summary>
        public enum DISP_MODE
        {
            FIRST,  //初回処理の場合
            DEFAULT //通常処理の場合
        };

        /// <summary>
        /// メッセージボードの状態
        /// </summary>
        private enum MessageStatus {
            /// <summary>
            /// Each value selects which panel ChangeGridMessageStatus shows: CLOSE shows none,
            /// CHECK_RESULT the address, RECV_FAIL the failure and CHECK_YES_NO the question.
            /// </summary>
            CLOSE,
            CHECK_RESULT,
            RECV_FAIL,
            CHECK_YES_NO
        }

        /// <summary>
        /// The worker's DoWork runs off the UI thread. Its UI changes therefore go through the
        /// Dispatcher.Invoke in ChangeProgressVisibility.
        /// </summary>
        private BackgroundWorker _backgroundWorker = null;
        /// <summary>
        /// DoWork writes this flag and the completion handler reads it to choose RECV_FAIL or
        /// CHECK_RESULT. Demo mode flips it on each run, so starting from true, the first demo
        /// check reports failure and the next one success.
        /// </summary>
        private bool isSendRecvSuccessFlag = true;
        /// <summary>
        /// Stays DEFAULT until SetDispMode is called. Page_Loaded, the click handlers and the
        /// completion handler all read it.
        /// </summary>
        private DISP_MODE dispMode = DISP_MODE.DEFAULT;

        /// <summary>
        /// コントローラ認識表示の間隔
        /// </summary>
        private const int WIRELESS_CONNECT_CHECK_BLINK_INTERVAL = 2000;
        /// <summary>
        /// コントローラ認識表示の回数
        /// </summary>
        private const int WIRELESS_CONNECT_CHECK_BLINK_TIMES = 3; // n回

        public NaviCheckWirelessPage()
        {
            try
            {
                InitializeComponent();

                SetText();

                // One worker is created per page and reused for every check.
                // btnCheckWireless_Click checks IsBusy before starting it again.
                _backgroundWorker = new BackgroundWorker();
                _backgroundWorker.WorkerSupportsCancellation = false;
                _backgroundWorker.WorkerReportsProgress = true;

                _backgroundWorker.DoWork += new DoWorkEventHandler(this._backgroundWorker_DoWork);
                _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._backgroundWorker_RunWorkerCompleted);
            }
            catch (Exception ex)
            {
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        //バックグランド処理
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The address found below is stored in this OperationInfo and in CGI's selection, and
            // the completion handler reads AddressNo back from here.
            OperationInfo operationInfo = CGI.GetControllerInfo().OperationInfo;
            //デモモードの場合
            if (CommonDef.isDemoModeFlag == true)
            {
                //ラッピング処理
                isSendRecvSuccessFlag = !isSendRecvSuccessFlag;
                Random random = new Random();
                // The upper bound of Random.Next is exclusive, so the demo address is 1 to 10
                // inclusive.
                byte addressNo = (byte)random.Next(1, 10 + 1);
                operationInfo.AddressNo = addressNo;
                CGI.GetControllerInfo().No = addressNo;
                CGI.SelectedControllerNo = addressNo;
                //終了処理
                return;
            }
            //処理開始            
            try
            {
                if (MainWindow.IsIRMode == true)
                {  //信号線モードの場合
                    //コントローラを認識する
                    byte controllerAddress = 0;
                    // Shows the indeterminate bar with the receiving label while MonitorAddressNo
                    // waits for an address through its out parameter.
                    ChangeProgressVisibility(true, true);
                    MainWindow.lcirObj.MonitorAddressNo(out controllerAddress, true);

                    ChangeProgressVisibility(false, false);
                    // The address read from the line replaces the selected controller, so the
                    // orders below go to that controller.
                    operationInfo.AddressNo = controllerAddress;
                    CGI.GetControllerInfo().No = controllerAddress;
                    CGI.SelectedControllerNo = controllerAddress;
                }
                else
                {
                    // Outside IR mode no address is read, and the already selected controller
                    // number is used.
                    operationInfo.AddressNo = CGI.SelectedControllerNo;
                }

                //動作を規定状態にする
                bool isOpen = false;
                // Switches the indicator to the sending label for the order loop.
                ChangeProgressVisibility(true, false);
                // Six passes give three closed/open pairs. Passes 0, 2 and 4 send isOpen false,
                // passes 1, 3 and 5 send true, and each pass sleeps 2000 ms, so the loop takes
                // about 12 seconds.
                for (int i = 0; i < 6; i++)
                {
                    //ブレーキ投入・開放として表示させる
                    if (i % 2 == 0)
                    {
                        isOpen = false;
                    }
                    else
                    {
                        isOpen = true;
                    }
                    if (MainWindow.IsIRMode == true)
                    {  //信号線モードの場合
                        MainWindow.lcirObj.OrderOnOff(isOpen, false, CGI.SelectedControllerNo, CGI.SelectedGroupNo, false, false);
                    }
                    else
                    {
                        // This is called before every order in this branch so that the persistent
                        // connection is open when OrderOnOff sends.
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.OrderOnOff(isOpen, false, CGI.SelectedControllerNo, CGI.SelectedGroupNo, false);
                    }
                    Thread.Sleep(WIRELESS_CONNECT_CHECK_BLINK_INTERVAL);
                }
                ChangeProgressVisibility(false, false);
                // Success is set only after all six orders are sent. Any exception above skips
                // this line and sets the flag to false instead.
                isSendRecvSuccessFlag = true;
            }
            catch (Exception ex)
            {
                isSendRecvSuccessFlag = false;
                // A device-not-connected error returns without a message, but the false flag still
                // makes the completion handler show the failure panel. Any other error also shows
                // its message.
                if (Utility.IsDeviceNotConnectedException(ex))
                {
                    return;
                }
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        //バックグランドが完了したとき
        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Hides the indicator again, because an exception in DoWork skips the calls that would
            // have hidden it.
            ChangeProgressVisibility(false, false);
            Utility.ChangeEnableDisable(btnCheckWireless, true);
            Utility.ChangeEnableDisable(btnBack, true);
            // Home is left alone in FIRST mode because the button is hidden there.
            if (dispMode != DISP_MODE.FIRST)
            {
                Utility.ChangeEnableDisable(btnHome, true);
            }

            //送受信が失敗した場合
            if (isSendRecvSuccessFlag == false)
            {
                ChangeGridMessageStatus(MessageStatus.RECV_FAIL);
                return;
            }

            // On success, the address that DoWork stored is shown in both the label and the
            // up-down control.
            OperationInfo operationInfo = CGI.GetControllerInfo().OperationInfo;
            labelControllerNo.Content = operationInfo.AddressNo.ToString();
            udsControllerNo.Value = operationInfo.AddressNo;
            ChangeGridMessageStatus(MessageStatus.CHECK_RESULT);
            return;
        }


        /// <summary>
        /// テキストの設定をします
        /// </summary>
        override protected void SetText()
        {
            miPrint.Header = Properties.Resources.PRINT_TEXT;
        }

        override protected void Page_Initialized(object sender, EventArgs e)
        {
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }

        override protected void miPrint_Click(object sender, RoutedEventArgs e)
        {
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }

        /// <summary>
        /// ユーザ操作機能ページ表示完了時の処理です
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Resets the page to its first grid with the board hidden and the indicator off. It
            // then applies the current display mode to the Home button.
            gridFirst.Visibility = Visibility.Visible;
            gridMessage.Visibility = Visibility.Hidden;
            ush.KickUserSettingHandStory(2.0);
            ChangeDispMode();
            ChangeProgressVisibility(false, false);
        }

        /// <summary>
        /// 表示モードによって表示の実施ボタンを変更します
        /// </summary>
        private void ChangeDispMode()
        {
            switch (dispMode)
            {
                case DISP_MODE.FIRST:
                    btnHome.Visibility = Visibility.Hidden;
                    break;
                case DISP_MODE.DEFAULT:
                    btnHome.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// 接続確認ボタンが押されたときの処理です
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void btnCheckWireless_Click(object sender, RoutedEventArgs e)
        {
            //処理中の場合
            if (_backgroundWorker.IsBusy == true)
            {
                // A click during a running check is ignored, because RunWorkerAsync throws on a
                // worker that is still busy.
                return;
            }
            // The buttons disabled here are enabled again in _backgroundWorker_RunWorkerCompleted.
            Utility.ChangeEnableDisable(btnCheckWireless, false);
            //ボタンを押せない状態にする
            Utility.ChangeEnableDisable(btnBack, false);
            if (dispMode != DISP_MODE.FIRST)
            {
                Utility.ChangeEnableDisable(btnHome, false);
            }

            //処理を始める
            _backgroundWorker.RunWorkerAsync();
        }
        /// <summary>
        /// メッセージを閉じるボタンを押された場合
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void btnCloseMessage_Click(object sender, RoutedEventArgs e)
        {
            //処理が受信失敗の場合
            if (gridRecvFailMessage.Visibility == Visibility.Visible)
            {
                // After a failure, the board closes and the ush.KickUserSettingHandStory(2.0) call
                // from Page_Loaded is repeated.
                ush.KickUserSettingHandStory(2.0);
                ChangeGridMessageStatus(MessageStatus.CLOSE);
                return;
            }

            switch (dispMode)
            {
                case DISP_MODE.FIRST:
                    // In FIRST mode, closing the result does not end the flow; it moves the board
                    // to the yes/no question.
                    ChangeGridMessageStatus(MessageStatus.CHECK_YES_NO);
                    break;
                case DISP_MODE.DEFAULT:
                    ChangeGridMessageStatus(MessageStatus.CLOSE);
                    break;
            }
        }

        /// <summary>
        /// 表示モードを設定する
        /// </summary>
        /// <param name="dispModeNew">表示モード</param>
        public void SetDispMode(DISP_MODE dispModeNew)
        {
            // The new mode affects Home's visibility only at the next Page_Loaded, while the click
            // and completion handlers read it immediately.
            dispMode = dispModeNew;
        }

        /// <summary>
        /// メッセージボードの表示状態を変更する
        /// </summary>
        /// <param name="messageStatus">メッセージボードの状態</param>
        private void ChangeGridMessageStatus(MessageStatus messageStatus)
        {
            // Every panel is hidden and btnBack enabled first, so each status starts from the same
            // base and shows only its own panel.
            gridCheckResultMessage.Visibility = Visibility.Hidden;
            gridRecvFailMessage.Visibility = Visibility.Hidden;
            gridCheckYesNo.Visibility = Visibility.Hidden;
            gridMessage.Visibility = Visibility.Hidden;
            btnCloseMessage.Visibility = Visibility.Visible;

            Utility.ChangeEnableDisable(btnBack, true);
            switch (messageStatus)
            {
                case MessageStatus.CLOSE:
                    break;
                case MessageStatus.RECV_FAIL:
                    gridRecvFailMessage.Visibility = Visibility.Visible;
                    gridMessage.Visibility = Visibility.Visible;
                    break;
                case MessageStatus.CHECK_RESULT:
                    gridCheckResultMessage.Visibility = Visibility.Visible;
                    gridMessage.Visibility = Visibility.Visible;
                    break;
                case MessageStatus.CHECK_YES_NO:
                    gridCheckYesNo.Visibility = Visibility.Visible;
                    gridMessage.Visibility = Visibility.Visible;
                    // The question has no close button and btnBack is disabled, so the board can
                    // only be left through the buttons shown with the question.
                    btnCloseMessage.Visibility = Visibility.Hidden;
                    //Yes/Noの場合は押せない状態にする
                    Utility.ChangeEnableDisable(btnBack, false);
                    break;
            }

        }

        /// <summary>
        /// ボタン_Yesをクリックした時の処理です
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            ChangeGridMessageStatus(MessageStatus.CLOSE);
            // SetStep is called on the shared page instance before Navigate, so that page opens at
            // the SECOND step.
            MP.naviWirelessSettingPage.SetStep(NaviWirelessSettingPage.STEP.SECOND);
            NavigationService.Navigate(MP.naviWirelessSettingPage);
        }

        /// <summary>
        /// ボタン_Noをクリックした時の処理です
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            ChangeGridMessageStatus(MessageStatus.CLOSE);
            // No sends the wireless setting page to its FAIL step instead.
            MP.naviWirelessSettingPage.SetStep(NaviWirelessSettingPage.STEP.FAIL);
            NavigationService.Navigate(MP.naviWirelessSettingPage);
        }

        /// <summary>
        /// ボタン_再確認する(起動から接続確認作業をやり直す)をクリックした時の処理です
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void btnRecheck_Click(object sender, RoutedEventArgs e)
        {
            // Only closes the board; no new check is started here.
            ChangeGridMessageStatus(MessageStatus.CLOSE);
        }

        /// <summary>
        /// 送受信中の表示を変更する
        /// </summary>
        /// <param name="isRunning">表示をするしない</param>
        /// <param name="isReceive">True:受信 / false:送信</param>
        private void ChangeProgressVisibility(bool isRunning, bool isReceive)
        {
            // テキストを変更する
            this.Dispatcher.Invoke(
                    (Action)(() =>
                    {
                        // Dispatcher.Invoke runs this block on the UI thread and waits for it,
                        // because DoWork calls this method from the worker thread, where the
                        // controls cannot be touched.
                        pbSendRecvProgress.IsIndeterminate = isRunning;
                        // True selects the receiving text and false the sending text. The text is
                        // set even when the indicator is being hidden.
                        if (isReceive)
                        {
                            labelSendRecvProgress.Content = "受信中...";
                        }
                        else
                        {
                            labelSendRecvProgress.Content = "送信中...";
                        }

                        if (isRunning)
                        {
                            spSendRecvProgress.Visibility = Visibility.Visible;
                        }
                        else
                        {
                            spSendRecvProgress.Visibility = Visibility.Hidden;
                        }
                    }
                )
            );


        }
    }
}
