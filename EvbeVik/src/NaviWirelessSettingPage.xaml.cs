/*
 * Walks the user through wireless setup in steps chosen by SetStep, and on the second step asks
 * the selected controller to deliver its System ID and reads that ID back. btnSend_Click starts a
 * BackgroundWorker. Its DoWork sends the delivery request over IR or over the persistent
 * connection, waits SYSTEM_ID_RECV_INTERVAL, then reads the ID into controllerSystemID. DoWork and
 * RunWorkerCompleted share isSendRecvSuccessFlag. The worker thread sets it, and the completion
 * handler reads it to show either a failure text or the done message. Progress UI goes through the
 * Dispatcher so the worker thread can drive it.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using MP = EvbeVik.MainWindow;


namespace EvbeVik
{
    /// <summary>
    /// NaviWirelessSettingPage.xaml の相互作用ロジック
    /// </summary>
    internal partial class NaviWirelessSettingPage : BasePage
    {
        // System.ID値を取得するために時間差でリクエストするので、その待ち時間
        private const int SYSTEM_ID_RECV_INTERVAL = 2000;
        
        /// <summary>
        /// 表示するページ更新
        /// </summary>
		public enum STEP
        {
            /// <summary>
            /// FIRST has value 0, so it is also what dispStep holds before any SetStep call.
            /// </summary>
            FIRST,
            SECOND,
            FAIL
        }

        //System.iDの取得バイトデータ
        private byte[] controllerSystemID;
        /// <summary>
        /// Read only by ChangeWithStep from Page_Loaded, so SetStep must be called before the page
        /// loads for the chosen step to appear.
        /// </summary>
        private STEP dispStep;
        /// <summary>
        /// Written by DoWork on the worker thread and read by RunWorkerCompleted; it starts true,
        /// which shapes the demo-mode sequence where each run flips it.
        /// </summary>
        bool isSendRecvSuccessFlag = true;

        /// <summary>
        /// One worker per page instance; the IsBusy check in btnSend_Click keeps a second run from
        /// starting while one is in progress.
        /// </summary>
        private System.ComponentModel.BackgroundWorker _backgroundWorker = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NaviWirelessSettingPage()
        {
            try
            {
                // xamlファイルのparseによるオブジェクトツリーの構築
                // オブジェクトツリー上のUIコントロールを作成
                // xamlファイル内のプロパティ値設定処理
                InitializeComponent();

                // SetText assigns to controls, so it has to follow InitializeComponent, which
                // creates them.
                SetText();

                // 初期状態（予備情報として、取得できていない事を表現しておく
                controllerSystemID = new byte[4];
                // Every byte starts as 0xff, and this same array is later handed to
                // RecvWirelessSettings.
                for (int i = 0; i < controllerSystemID.Length; i++)
                {
                    controllerSystemID[i] = 0xff;
                }

                //BackGround処理のためのInithave
                _backgroundWorker = new System.ComponentModel.BackgroundWorker();
                _backgroundWorker.WorkerSupportsCancellation = false;
                _backgroundWorker.WorkerReportsProgress = true;
                // DoWork runs on a thread-pool thread, while RunWorkerCompleted is raised through
                // the synchronization context of the UI thread that builds this page.
                _backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(_backgroundWorker_DoWork);
                _backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);

            }
            catch (Exception ex)
            {
                // Errors while building the page are shown in a message box rather than rethrown.
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }





        /// <summary>
        /// Runs in two stages: send the delivery request, then wait and read the ID. A failure in
        /// the first stage sets the flag to false and returns, so the read is skipped. Exceptions
        /// are caught here, so RunWorkerCompleted normally sees no e.Error.
        /// </summary>
        private void _backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {

            if (sender is System.ComponentModel.BackgroundWorker)
            {
                //DemoMode(Wifi受信)　仮実装
                if (CommonDef.isDemoModeFlag)
                {
                    // In demo mode no device is contacted and the flag only flips. Starting from
                    // true, the first run flips it to false and shows the failure text. The second
                    // flips it back to true and shows the done message, and the pattern repeats.
                    isSendRecvSuccessFlag = !isSendRecvSuccessFlag;
                    return;
                }
                
                try
                {
                    // 進捗表示バーを表示
                    ChangeProgressVisibility(true,false);

                    // IR mode calls lcirObj, which takes one more argument. The other path makes
                    // sure the persistent connection is open before calling lcObj.
                    if (MainWindow.IsIRMode)
                    {
                        MainWindow.lcirObj.SetSystemIDDelivery(true,CGI.SelectedControllerNo,false);
                    }
                    else
                    {
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.SetSystemIDDelivery(true, CGI.SelectedControllerNo);
                    }

                    //進捗表示バー消す
                    ChangeProgressVisibility(false,false);

                }
                catch (Exception e1)
                {
                    // Marking failure before returning lets RunWorkerCompleted show the failure
                    // text even when no message box appears.
                    isSendRecvSuccessFlag = false;

                    // A device-not-connected error ends the work with no message box; the failure
                    // text still appears through the flag.
                    if (Utility.IsDeviceNotConnectedException(e1))
                    {
                        return;
                    }

                    // Any other error shows a message box from the worker thread and then ends the
                    // work.
                    Utility.MessageBoxShow(
                        EvbeVik.Properties.Resources.RECV_CONFIRMATION_DATA_FAIL_MESSAGE,
                        UserMessageBox.MessageKind.ERROR);

                    return;
                }
                
                try
                {
                    // 受信待ち時間だけ待つ
                    ChangeProgressVisibility(true, true);
                    // Only the worker thread sleeps, for 2000 ms, so the UI stays responsive while
                    // the controller is given time to answer the delivery request.
                    System.Threading.Thread.Sleep(SYSTEM_ID_RECV_INTERVAL);

                    // Gets controllerSystemID and the selected controller number; its bool result
                    // becomes the outcome unless the zero check below overrides it.
                    isSendRecvSuccessFlag = SendRecv.RecvWirelessSettings(
                                                    controllerSystemID,
                                                    CGI.SelectedControllerNo);

                    // 進捗表示バー消す
                    ChangeProgressVisibility(false,false);
                    
                    // A failed read keeps the flag false and skips the zero check.
                    if(isSendRecvSuccessFlag==false)
                    {
                        return;
                    }

                    // 全０はだめ
                    bool isSystemIDFlag = true;
                    // Checks the first RULE_ID.SYSTEM_ID_SIZE bytes and stops at the first
                    // non-zero one. For example, with 00 00 00 01 the loop ends at i = 3 and the
                    // ID is accepted. The result counts as failure only when every checked byte is
                    // zero.
                    for (int i = 0; i < RULE_ID.SYSTEM_ID_SIZE; i++)
                    {
                        if (controllerSystemID[i] != 0x00)
                        {
                            isSystemIDFlag = false;
                            break;
                        }
                    }

                    if (isSystemIDFlag == true)
                    {
                        isSendRecvSuccessFlag = false;
                    }
                    
                }
                catch (Exception e2)
                {
                    // Handled like the send stage: the flag is set to false, device-not-connected
                    // ends silently, and other errors show a message box.
                    isSendRecvSuccessFlag = false;

                    if (Utility.IsDeviceNotConnectedException(e2))
                    {
                        return;
                    }

                    Utility.MessageBoxShow(
                        EvbeVik.Properties.Resources.RECV_CONFIRMATION_DATA_FAIL_MESSAGE,
                        UserMessageBox.MessageKind.ERROR);
                }
            }
        }


        /// <summary>
        /// DoWork終わった時に暗くしてるパネル戻すよ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // 送信処理でエラーが起こった場合に進捗バーが消されないので
            // 確実にグレーアウトを解除する
            ChangeProgressVisibility(false, false);

            // The buttons disabled by btnSend_Click are turned back on before the outcome is
            // checked, so the user can retry after a failure.
            Utility.ChangeEnableDisable(btnCloseMessage, true);
            Utility.ChangeEnableDisable(btnSend, true);

            if (e.Cancelled)
            {
                return;
            }

            // Covers an exception that escaped DoWork: it is shown and counted as a failure.
            if (e.Error != null)
            {
                Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
                isSendRecvSuccessFlag = false;
            }

            if(isSendRecvSuccessFlag == false)
            {
                // On failure the send dialog stays open and its text changes to the failure
                // message; only success replaces it with the done message.
                tbSendDataMessage.Text = EvbeVik.Properties.Resources.IR_SEND_DATA_MESSAGE_FAILURE;
            
                // Called with 2, the same argument used when the send dialog opens.
                ush.KickUserSettingHandStory(2);
                return;
            }
            // On success the done message replaces the send dialog, and its close button is
            // hidden.
            ChangeGridMessageStatus(MessageStatus.SET_SYSTEM_ID_DONE);


        }
        
        /// <summary>
        /// 引数で受け取ったSTEP列挙型を表示ステップとして保持するメソッド
        /// </summary>
        /// <param name="step">STEP列挙型</param>
		public void SetStep(STEP step)
        {
            
            // Only stores the step; the screen changes on the next Page_Loaded.
            dispStep = step;
        }

        /// <summary>
        /// Chooses which overlay ChangeGridMessageStatus shows over the step content.
        /// </summary>
        private enum MessageStatus
        {
            CLOSE,
            SEND_MESSAGE,
            SET_SYSTEM_ID_DONE
        }

        /// <summary>
        /// 子クラスごとにテキスト反映処理を分けることができる
        /// </summary>
        protected override void SetText()
        {
            // Every caption comes from the resource file.
            miPrint.Header = EvbeVik.Properties.Resources.PRINT_TEXT;
            btnCheckWireless.Content = EvbeVik.Properties.Resources.CONFIRM_TEXT;
            btnSetSystemID.Content = EvbeVik.Properties.Resources.SETTING_TEXT;
            btnExit.Content = EvbeVik.Properties.Resources.EXIT_TEXT;
            btnSend.Content = EvbeVik.Properties.Resources.SEND_TEXT;
            btnOK.Content = EvbeVik.Properties.Resources.DONE_TEXT;
        }

        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // Sizes the page grid from the page size held by MainWindow.
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }

        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // Prints the whole page grid, with the title label's text passed along as the name.
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Step controls are set first; then any open dialog and the progress panel are closed,
            // so each visit starts clean.
            ChangeWithStep();
            ChangeGridMessageStatus(MessageStatus.CLOSE);
            ChangeProgressVisibility(false,false);
        }

        /// <summary>
        /// 引数STEPの値によって、描画を変える。
        /// </summary>
        private void ChangeWithStep()
        {
            // Hiding every message and button first means a change of step leaves nothing behind
            // from the previous one.
            spFirstMessage.Visibility  = Visibility.Collapsed;
            spSecondMessage.Visibility = Visibility.Collapsed;
            spFailMessage.Visibility   = Visibility.Collapsed;

            // ページ遷移用ボタンの visibility を統一しておく
            btnCheckWireless.Visibility = Visibility.Collapsed;
            btnSetSystemID.Visibility   = Visibility.Collapsed;
            btnExit.Visibility          = Visibility.Collapsed;
            btnBack.Visibility          = Visibility.Collapsed;

            // FIRST shows the check and back buttons, SECOND shows only the set-ID button, and
            // FAIL shows only exit. Any other value leaves everything hidden.
            switch (dispStep)
            {
                case STEP.FIRST:
                    // ステップ１のメッセージを表示
                    spFirstMessage.Visibility = Visibility.Visible;
                    
                    // ステップ１専用のボタンを表示
                    btnCheckWireless.Visibility = Visibility.Visible;
                    
                    // 戻るボタンを表示
                    btnBack.Visibility = Visibility.Visible;

                    break;

                case STEP.SECOND:
                    // ステップ２のメッセージを表示
                    spSecondMessage.Visibility = Visibility.Visible;

                    // ステップ２専用のボタンを表示
                    btnSetSystemID.Visibility = Visibility.Visible;
                    
                    // ２は戻るボタンナシ
                    break;

                case STEP.FAIL:
                    // 失敗メッセージを表示
                    spFailMessage.Visibility = Visibility.Visible;

                    // 失敗専用のボタンを表示
                    btnExit.Visibility = Visibility.Visible;

                    // 戻るボタンナシ
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 「ワイヤレス設定を確認する」ボタンのイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント送信オブジェクト</param>
        /// <param name="e">イベント状態</param>
        private void btnCheckWireless_Click(object sender, RoutedEventArgs e)
        {
            // ステータス確認ページの表示モードを[１台目]に
            MP.naviCheckWirelessPage.SetDispMode(NaviCheckWirelessPage.DISP_MODE.FIRST);

            // ステータス確認ページに遷移
            NavigationService.Navigate(MP.naviCheckWirelessPage);
        }

        /// <summary>
        /// 「システムＩＤを設定する」ボタンのイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント送信オブジェクト</param>
        /// <param name="e">イベント状態</param>
        private void btnSetSystemID_Click(object sender, RoutedEventArgs e)
        {

            // Only opens the send dialog; the send itself starts from btnSend in that dialog.
            ChangeGridMessageStatus(MessageStatus.SEND_MESSAGE);

        }


        #region メッセージ×ボタン処理

        /// <summary>
        /// メッセージを閉じる処理
        /// </summary>
        /// <param name="sender">イベント送信オブジェクト</param>
        /// <param name="e">イベント状態</param>
        private void btnCloseMessage_Click(object sender, RoutedEventArgs e)
        {
            ChangeGridMessageStatus(MessageStatus.CLOSE);
        }

        /// <summary>
        /// ステップによってメッセージの表示を切り替える処理
        /// </summary>
        /// <param name="messageStatus">ステップ（メッセージステータス）</param>
        private void ChangeGridMessageStatus(MessageStatus messageStatus)
        {
            // Every overlay is collapsed before the chosen one is shown, so CLOSE leaves none
            // visible.
            gridSendDataMessage.Visibility        = Visibility.Collapsed;
            gridSetSystemIDDoneMessage.Visibility = Visibility.Collapsed;
            gridMessage.Visibility                = Visibility.Collapsed;

            // The close button is visible by default; only SET_SYSTEM_ID_DONE hides it.
            btnCloseMessage.Visibility = Visibility.Visible;

            switch (messageStatus)
            {
                case MessageStatus.SEND_MESSAGE:
                    gridSendDataMessage.Visibility = Visibility.Visible;
                    gridMessage.Visibility = Visibility.Visible;
                    
                    //メイン部分
                    tbSendDataMessage.Text = EvbeVik.Properties.Resources.IR_SEND_DATA_MESSAGE_DEFAULT;
                    ush.KickUserSettingHandStory(2);
                    break;

                case MessageStatus.SET_SYSTEM_ID_DONE:
                    gridSetSystemIDDoneMessage.Visibility = Visibility.Visible;
                    gridMessage.Visibility = Visibility.Visible;
                    // Hidden rather than Collapsed keeps the button's layout space; the user
                    // leaves through btnOK instead.
                    btnCloseMessage.Visibility = Visibility.Hidden;
                    break;

                case MessageStatus.CLOSE:
                    break;

                default:
                    break;
            }
        }

        #endregion


        #region メッセージ送受信

        /// <summary>
        /// 進捗表示バーを表示
        /// </summary>
        /// pbSendRecvProgress
        /// <param name="isRunning">TRUE:実行中、FALSE:実行終了</param>
        private void ChangeProgressVisibility(bool isRunning,bool isVerify)
        {
            // Invoke blocks the caller until the UI thread has run the lambda, so DoWork updates
            // the progress UI before it sends or sleeps. When called on the UI thread itself, as
            // from Page_Loaded or RunWorkerCompleted, Invoke runs the lambda directly.
            Dispatcher.Invoke(new Action(
                () =>
                {
                    pbSendRecvProgress.IsIndeterminate = isRunning;

                    // isVerify is true only during the wait for the reply; every other call,
                    // including the calls that hide the panel, sets the sending label.
                    if (isVerify)
                    {
                        labelSendRecvProgress.Content = "確認中...";
                    }
                    else
                    {
                        labelSendRecvProgress.Content = "送信中...";
                    }

                    // isRunning drives both the indeterminate animation and the panel's
                    // visibility, so the two never disagree.
                    if (isRunning)
                    {
                        spSendRecvProgress.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        spSendRecvProgress.Visibility = Visibility.Collapsed;
                    }
                }
            ));
        }


        /// <summary>
        /// [送信ボタン]クリック時に走るメソッド
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            // RunWorkerAsync throws InvalidOperationException on a busy worker, so a click during
            // a run is ignored here.
            if (_backgroundWorker.IsBusy)
            {
                return;
            }

            // メッセージ送受信開始するので、各種ボタンをグレーアウト
            Utility.ChangeEnableDisable(btnCloseMessage, false);
            Utility.ChangeEnableDisable(btnSend, false);

            // Returns at once; the result arrives later in RunWorkerCompleted.
            _backgroundWorker.RunWorkerAsync();
        }


        #endregion
        
        /// <summary>
        /// 「OK」ボタンのイベントハンドラ（メッセージを閉じてホームへ遷移）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            // Clears the done message, then navigates to the home page instance held by
            // MainWindow.
            ChangeGridMessageStatus(MessageStatus.CLOSE);
            NavigationService.Navigate(MP.naviHomePage);
        }

        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            // Ends the whole process with exit code 0.
            Environment.Exit(0);
        }
    }

}
