/*
 * Lets the user pick a fixed brightness for scene 0 of the selected controller and group,
 * optionally linked to the illuminance sensor, and register it. The dial, the up/down repeat
 * buttons and the sensor toggle edit a shared DimmingRateInfo and keep it between the current
 * minimum and maximum. Releasing the dial or a button sends the value at once as a live dimmer
 * order. The register button opens a confirmation panel whose send button starts a background
 * worker: it writes the scene, waits after sensitivity mode when the sensor is on, reads the value
 * back and turns the lights on. The worker leaves its outcome in shared flags, which the
 * completion handler reads on the UI thread to choose the message panel.
 */
namespace EvbeVik
{
    using NORDERIX.MILCOSComm;
    using NORDERIX.MILCOSUserControlLibrary;
    using System;
    using System.ComponentModel;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using System.Windows.Navigation;
    using MP = EvbeVik.MainWindow;

    /// <summary>
    /// NaviDimmingRatePage.xaml の相互作用ロジック
    /// </summary>
    internal partial class NaviDimmingRatePage : BasePage
    {
        //調光率(明るさ)の最大値と最小値のデフォルト値定義(点灯・照度センサOFF時)
        public const double DIMMING_RATE_MAX_DEFAULT = 100.0;
        public const double DIMMING_RATE_MIN_DEFAULT = 5.0;

        //連携の最小値定義(照度センサON時)
        public const double DIMMING_RATE_MIN_ILLUM_SENSOR_ON = 25.0;

        /// <summary>
        /// Set true at the end of the first Page_Loaded; only the first load of a non-model-case
        /// page resets the dial and shows the initial send prompt.
        /// </summary>
        private bool isLoaded = false;
        /// <summary>
        /// Set through SetDisplayMode before the page is shown; selects the model-case look, a
        /// minimum of 25 and the Next button.
        /// </summary>
        private bool isModelCase = false;
        /// <summary>
        /// Chooses the target of btnNext_Click and the flow-arrow text: the scene page when true,
        /// the schedule page when false.
        /// </summary>
        private bool isNextSceneSetting = false;

        /// <summary>
        /// Selects the message panel that ChangeGridMessageStatus shows; CLOSE hides every panel.
        /// </summary>
        private enum MessageStatus
        {
            CLOSE,
            SEND_DATA_INITIAL,
            SEND_DATA,
            SEND_DONE,
            ILLUM_ON,//点灯ONメッセージ
            SYSTEM_ID_IS_INITIAL_VALUE//L4システムIDの初期値チェック
        }

        //感度設定モード送信後の待ち時間
        private static readonly TimeSpan SET_SENSITIVITY_WAIT_TIME = new TimeSpan(0, 0, 2);

        /// <summary>
        /// 調光率情報
        /// </summary>
        public DimmingRateInfo dimmingRateInfo { get; set; }

        //調光率(明るさ)の最小値と最大値を保持(現状はデフォルト値のまま)
        private double dimmingRateMin = DIMMING_RATE_MIN_DEFAULT;
        /// <summary>
        /// Upper bound for the up/down buttons. Nothing in this page changes it from 100, unlike
        /// dimmingRateMin.
        /// </summary>
        private double dimmingRateMax = DIMMING_RATE_MAX_DEFAULT;

        //初期画面は パレットオレンジの濃い色(253.147.20)で表示。ダイヤルとボタンは黄色(255.180.0)に
        private Brush defaultBrush = new SolidColorBrush(Color.FromArgb(255, 253, 147, 20));  //パレットオレンジの濃い色
        private Brush defaultButtonOnBrush = new SolidColorBrush(Color.FromArgb(255, 255, 180, 0));  //パレットオレンジの薄い色(ボタン用)
        private Brush modelCaseBrush = new SolidColorBrush(Color.FromArgb(255, 000, 165, 195));  //モデルケース水色の濃い色
        private Brush modelCaseButtonOnBrush = new SolidColorBrush(Color.FromArgb(255, 007, 200, 236));  //モデルケース水色の薄い色(ボタン用)
        /// <summary>
        /// Register button text for normal mode; model case replaces it with
        /// modelCaseButtonContent.
        /// </summary>
        private string defaultButtonContent = "明るさ登録";

        //アカルサの画像定義
        private BitmapImage defaultAkarusaImage;
        private BitmapImage modelCaseAkarusaImage;

        /// <summary>
        /// Built once in CreateModelCaseButtonContent and reused as the register button content
        /// each time the model-case look is applied.
        /// </summary>
        private StackPanel modelCaseButtonContent;

        /// <summary>
        /// Runs the send, verify and turn-on sequence off the UI thread. It reports its outcome
        /// through isSendRecvSuccessFlag and isSystemIDInitialValue rather than through e.Result.
        /// </summary>
        private BackgroundWorker _backgroundWorker;

        private bool isSendRecvSuccessFlag = true;  // 送受信結果(ダイアログは正常にしておく)

        // L4コントローラ無線システムのシステムID
        private byte[] controllerSystemID;
        // L4コントローラのシステムIDの初期値判定用
        private bool isSystemIDInitialValue;

        /// <summary>
        /// Creates the bound rate model, loads both button images, builds the model-case content
        /// and wires the worker, so all of these exist before the first Page_Loaded.
        /// </summary>
        public NaviDimmingRatePage()
        {
            this.InitializeComponent();
            this.SetText();

            this.dimmingRateInfo = new DimmingRateInfo();
            // double.MaxValue marks that no rate has been chosen yet. A first press of up or down
            // replaces it with dimmingRateMax: 1.7e308 is at or above 100 in btnDimmerUp_Click and
            // above 100 in btnDimmerDown_Click, so both land on 100. udbDimmingRate_BtnDialClicked
            // ignores it because it is above 100.
            this.dimmingRateInfo.DimmingRate = double.MaxValue;
            // The dial reads and writes DimmingRate through this data context, so clamping done in
            // the button handlers shows on the dial.
            this.udbDimmingRate.DataContext = dimmingRateInfo;

            //画像読み込み
            try
            {
                System.Uri uri = new System.Uri("images/akarusa.png", System.UriKind.Relative);
                this.defaultAkarusaImage = new BitmapImage(uri);
                uri = new System.Uri("images/akarusaModelCase.png", System.UriKind.Relative);
                this.modelCaseAkarusaImage = new BitmapImage(uri);

                this.CreateModelCaseButtonContent();

                this._backgroundWorker = new BackgroundWorker();
                this._backgroundWorker.WorkerSupportsCancellation = false;
                this._backgroundWorker.WorkerReportsProgress = true;
                this._backgroundWorker.DoWork += new DoWorkEventHandler(this._backgroundWorker_DoWork);
                this._backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this._backgroundWorker_RunWorkerCompleted);
                // Filled with 0xFF so that the all-zero test in the worker does not report an
                // initial ID unless zeros are written into the array.
                controllerSystemID = new byte[4];
                for (int i = 0; i < controllerSystemID.Length; i++)
                {
                    controllerSystemID[i] = 0xFF;
                }
            }
            catch { }

        }

        /// <summary>
        /// Runs on a thread-pool thread in this order: optional wireless check, scene write,
        /// sensitivity mode when linked, read-back check, turn-on. Each stage clears
        /// isSendRecvSuccessFlag and stops on failure. A device-not-connected exception ends the
        /// work without a message box; other exceptions show one. UI controls are only touched
        /// through Dispatcher.Invoke.
        /// </summary>
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            // 起動確認
            if (worker == null) return;

            // デモモード回避設定
            if (CommonDef.isDemoModeFlag)
            {
                // Demo mode skips all communication and inverts the flag. Starting from true, the
                // first demo send reports failure, the second success, and so on.
                this.isSendRecvSuccessFlag = (this.isSendRecvSuccessFlag == false);
                return;
            }

            DateTime dt;
            byte sceneId;
            SceneInfo si;

            // Only in the wireless-controller easy-setting flow are the controller's wireless
            // settings read first, to check its system ID.
            if (NaviFirstStepPage.isEasySettingForWirelessController)
            {
                try
                {
                    // Cleared before the receive so that a failed receive or an exception is
                    // reported as a send failure, not as the initial-ID dialog.
                    this.isSystemIDInitialValue = false;
                    // 設定を送受信し確認
                    this.ChangeProgressVisibility(true, true);
                    isSendRecvSuccessFlag = SendRecv.RecvWirelessSettings(controllerSystemID, CGI.SelectedControllerNo);
                    this.ChangeProgressVisibility(false, false);

                    if (!this.isSendRecvSuccessFlag) return; // 送受信失敗時は終了
                    
                    // 受信した無線/有線のシステムIDを調べて初期値だった場合は、
                    // 処理を中断して「システムIDが初期値」のダイアログを表示する。
                    this.isSystemIDInitialValue = true;
                    // The ID counts as initial only when each of its first RULE_ID.SYSTEM_ID_SIZE
                    // bytes is zero, and any non-zero byte ends the scan. For example, 00 00 00 00
                    // stops the send, while 00 00 01 00 lets it continue.
                    for (int i = 0; i < RULE_ID.SYSTEM_ID_SIZE; ++i)
                    {
                        if (controllerSystemID[i] != 0)
                        {
                            this.isSystemIDInitialValue = false;
                            break;
                        }
                    }
                    if (this.isSystemIDInitialValue) return; // システムIDが初期値の場合は中断
                }
                catch (Exception ex)
                {
                    isSendRecvSuccessFlag = false;
                    if (Utility.IsDeviceNotConnectedException(ex)) return;
                    Utility.MessageBoxShow(Properties.Resources.RECV_CONFIRMATION_DATA_FAIL_MESSAGE, UserMessageBox.MessageKind.ERROR);
                    return;
                }
            }

            // 送信
            dt = DateTime.Now;
            sceneId = (byte)0;

            // Always scene 0, the same SceneInfo whose IsIllumiSensorOn the toggle handler and
            // Page_Loaded set. It is read outside the try blocks, so an exception here reaches
            // RunWorkerCompleted as e.Error.
            si = CGI.GetControllerInfo().SceneInfos[(int)sceneId];
            try
            {
                OperationInfo oi = CGI.GetControllerInfo().OperationInfo;
                int intValue = 0;
                // The dial belongs to the UI thread, so its value is read synchronously through
                // the dispatcher before use.
                this.Dispatcher.Invoke(new Action(
                    () =>
                    {
                        intValue = (int)Math.Round(this.udbDimmingRate.Value);
                    }));
                // The rounded percentage is doubled and written to both circuit halves: a dial
                // value of 37.4 rounds to 37 and is written as 74.
                byte dimmingRate = (byte)(intValue * 2);
                si.TargetDimmRate1Half = dimmingRate;
                si.TargetDimmRate2Half = dimmingRate;
                si.IsTargetModeIllumiLevel = false;  // 1Dページ内ではIllumiLevelModeの設定はしないのでfalseを固定で入れる
                // The progress label shows 送信中 during writes, and 確認中 during the receive and the
                // read-back.
                this.ChangeProgressVisibility(true, false);
                isSendRecvSuccessFlag = SendRecv.SendIlluminationOrDimmerSettings(si, oi, sceneId, CGI.SelectedControllerNo, CGI.SelectedGroupNo, false);  // 1Dページでは時刻は送らないのでfalseを引数にする
                this.ChangeProgressVisibility(false, false);
            }
            catch (Exception ex)
            {
                isSendRecvSuccessFlag = false;
                if (Utility.IsDeviceNotConnectedException(ex)) return;
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
            // A failed scene write stops here, so sensitivity mode, the read-back and the turn-on
            // are skipped.
            if (!isSendRecvSuccessFlag) return;

            //-----------------
            // 連携ONなら 感度設定モードを送信する
            //-----------------
            if (si.IsIllumiSensorOn)
            {
                // With the sensor linked, the controller is put into sensitivity-setting mode. The
                // thread then waits SET_SENSITIVITY_WAIT_TIME, checking every 100 ms, before the
                // read-back. IR mode uses lcirObj; otherwise the persistent connection is reopened
                // if closed and lcObj is used.
                try
                {
                    this.ChangeProgressVisibility(true, false);
                    if (MainWindow.IsIRMode)
                        MainWindow.lcirObj.SetSensitivitySettingMode(true, CGI.SelectedControllerNo, false);
                    else
                    {
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.SetSensitivitySettingMode(true, CGI.SelectedControllerNo);
                    }
                    this.ChangeProgressVisibility(false, false);
                    dt = DateTime.Now;
                    while ((DateTime.Now - dt) < SET_SENSITIVITY_WAIT_TIME)
                    {
                        Thread.Sleep(100);
                    }
                }
                catch (Exception ex)
                {
                    isSendRecvSuccessFlag = false;
                    if (Utility.IsDeviceNotConnectedException(ex)) return;
                    Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                    return;
                }
            }
            //-----------------
            // 設定が送れたかどうか確認する
            //-----------------
            try
            {
                byte value1Half;
                byte value2Half;
                bool isTimeValid;
                // Reads back the target dimmer values stored for scene 0. Success requires both
                // halves to equal what was written, for example 74 and 74.
                this.ChangeProgressVisibility(true, true);
                if (MainWindow.IsIRMode)
                    MainWindow.lcirObj.MonitorTargetDimmer(out value1Half, out value2Half, out isTimeValid, (NORDERIX.MILCOSComm.LightingControl.SCENE_ID)sceneId, CGI.SelectedControllerNo, true);
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorTargetDimmer(out value1Half, out value2Half, out isTimeValid, (NORDERIX.MILCOSComm.LightingControl.SCENE_ID)sceneId, CGI.SelectedControllerNo);
                }
                this.ChangeProgressVisibility(false, false);

                // A mismatch fails without a message box; the user sees only the failure text set
                // in RunWorkerCompleted.
                if (si.TargetDimmRate1Half != value1Half || si.TargetDimmRate2Half != value2Half)
                {
                    isSendRecvSuccessFlag = false;
                    return;
                }
            }
            catch (Exception ex)
            {
                isSendRecvSuccessFlag = false;
                if (Utility.IsDeviceNotConnectedException(ex)) return;
                Utility.MessageBoxShow(Properties.Resources.RECV_CONFIRMATION_DATA_FAIL_MESSAGE, UserMessageBox.MessageKind.ERROR);
                return;
            }

            //-----------------
            // シーン発光する
            //-----------------
            bool isSticky = false;
            // Non-sticky turn-on of the selected group, so the new brightness becomes visible. A
            // failure here clears the flag but needs no return, because it is the last step.
            bool doTurnOn = true;
            try
            {
                if (MainWindow.IsIRMode)
                    MainWindow.lcirObj.OrderOnOff(doTurnOn, isSticky, CGI.SelectedControllerNo, CGI.SelectedGroupNo, false, false);  // 1Dページではスケジュール動作ON/OFFは発せられないので第5引数はいつもfalse, 第六引数の起動回数増加はstickyでないときは使われないので設定しなくて良いのでfalseにしておく
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.OrderOnOff(doTurnOn, isSticky, CGI.SelectedControllerNo, CGI.SelectedGroupNo, false);
                }
            }
            catch (Exception ex)
            {
                isSendRecvSuccessFlag = false;
                if (Utility.IsDeviceNotConnectedException(ex)) return;
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends. It re-enables the close and send buttons
        /// disabled in btnSend_Click, then picks a panel: the initial-ID dialog first, then the
        /// failure text, then the success text matching the sensor toggle.
        /// </summary>
        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.ChangeProgressVisibility(false, false);

            Utility.ChangeEnableDisable(this.btnCloseMessage, true);
            Utility.ChangeEnableDisable(this.btnSend, true);

            // バックグランドワーカーが中断したらおしまい。
            if (e.Cancelled) return;

            // An exception that escaped DoWork is shown and counted as a failure.
            if (e.Error != null)
            {
                Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
                isSendRecvSuccessFlag = false;
            }

            // 送受信結果表示ダイアログ
            if (NaviFirstStepPage.isEasySettingForWirelessController)
            {
                // Checked before the success flag, because an initial ID leaves the flag true
                // after a successful receive.
                if (this.isSystemIDInitialValue)
                {
                    this.ChangeGridMessageStatus(MessageStatus.SYSTEM_ID_IS_INITIAL_VALUE);
                    return; // システムIDが初期値の場合
                }
            }

            // On failure the send panel stays open and only its text changes, so the user can
            // press send again.
            if (this.isSendRecvSuccessFlag == false) //送信失敗
            {
                this.tbSendDataMessage.Text = Properties.Resources.IR_SEND_DATA_MESSAGE_FAILURE;
                this.ush.KickUserSettingHandStory(2.0);
            }
            else //送信成功
            {
                // The success text mentions automatic detection of surrounding light only when the
                // sensor toggle is on.
                if (this.utbIsSensorOn.IsChecked == true)
                {
                    this.tbSendDoneMessage.Text = "設定されました\r\n\r\n周辺の明るさを自動検知して\r\nこちらの明るさを一定に保ちます";
                }
                else
                {
                    this.tbSendDoneMessage.Text = "設定されました\r\n\r\nこちらの明るさを一定に保ちます";
                }
                this.ChangeGridMessageStatus(MessageStatus.SEND_DONE);
            }

        }

        /// <summary>
        /// モデルケースボタン内容作成
        /// </summary>
        private void CreateModelCaseButtonContent()
        {
            // Three white labels laid side by side; the middle one is smaller and has horizontal
            // padding.
            try
            {
                this.modelCaseButtonContent = new StackPanel();
                this.modelCaseButtonContent.Orientation = Orientation.Horizontal;

                Label label = new Label();
                label.Content = "自動運転";
                label.Foreground = System.Windows.Media.Brushes.White;
                label.FontSize = 20;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.VerticalContentAlignment = VerticalAlignment.Center;
                label.Padding = new Thickness(0, 1, 0, 0);
                this.modelCaseButtonContent.Children.Add(label);

                label = new Label();
                label.Content = "(明るさ一定)";
                label.Foreground = System.Windows.Media.Brushes.White;
                label.FontSize = 15;
                label.VerticalContentAlignment = VerticalAlignment.Center;
                label.Padding = new Thickness(5, 0, 5, 0);
                this.modelCaseButtonContent.Children.Add(label);

                label = new Label();
                label.Content = "の登録";
                label.Foreground = System.Windows.Media.Brushes.White;
                label.FontSize = 20;
                label.VerticalAlignment = VerticalAlignment.Center;
                label.VerticalContentAlignment = VerticalAlignment.Center;
                label.Padding = new Thickness(0, 1, 0, 0);
                this.modelCaseButtonContent.Children.Add(label);
            }
            catch { }
        }


        /// <summary>
        /// 文字列設定
        /// </summary>
        protected override void SetText()
        {
            // Only the print menu header is set here.
            this.miPrint.Header = Properties.Resources.PRINT_TEXT;
        }

        /// <summary>
        /// イベント定義
        /// </summary>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // Sizes the root grid to the page size held by MainWindow.
            this.gridPage.Height = MP.PageHeight;
            this.gridPage.Width = MP.PageWidth;
        }


        /// <summary>
        /// ツールバー(印刷)
        /// </summary>
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // Prints the root grid under the current title, which differs between normal mode and
            // model case.
            Utility.PrintVisual(this.gridPage, this.lblTitle.Content.ToString());
        }

        /// <summary>
        /// 表示モードフラグ設定
        /// </summary>
        /// <param name="isModelCase">モデルケースかどうか</param>
        /// <param name="isNextSceneSetting">次のシーンへのページかどうか</param>
        public void SetDisplayMode(bool isModelCase, bool isNextSceneSetting)
        {
            // The flags are only stored here. They take effect on the next Page_Loaded through
            // ChangeVisualByDisplayMode and ChangeDimmingRateMinValue, so call this before
            // navigating to the page.
            this.isModelCase = isModelCase;
            this.isNextSceneSetting = isNextSceneSetting;
        }

        /// <summary>
        /// btnDimmerUp_Click
        /// </summary>
        private void btnDimmerUp_Click(object sender, RoutedEventArgs e)
        {
            // Steps up by 1 while keeping the rate in range. A rate of 3 becomes the minimum 5,
            // both 100 and the unset double.MaxValue become 100, and 42 becomes 43.
            if (this.dimmingRateInfo.DimmingRate < this.dimmingRateMin)
            {
                this.dimmingRateInfo.DimmingRate = this.dimmingRateMin;
            }
            else if (this.dimmingRateInfo.DimmingRate >= this.dimmingRateMax)
            {
                this.dimmingRateInfo.DimmingRate = this.dimmingRateMax;
            }
            else
            {
                this.dimmingRateInfo.DimmingRate += 1;
            }
        }

        /// <summary>
        /// btnDimmerDown_Click
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> RoutedEventArgs </param>
        private void btnDimmerDown_Click(object sender, RoutedEventArgs e)
        {
            // Mirror of the up handler: 120 or double.MaxValue becomes 100, 5 or less becomes the
            // minimum, and 42 becomes 41. The device is only told on button release, in
            // btnDimmer_PreviewMouseLeftButtonUp.
            if (this.dimmingRateInfo.DimmingRate > this.dimmingRateMax)
            {
                this.dimmingRateInfo.DimmingRate = this.dimmingRateMax;
            }
            else if (this.dimmingRateInfo.DimmingRate <= this.dimmingRateMin)
            {
                this.dimmingRateInfo.DimmingRate = this.dimmingRateMin;
            }
            else
            {
                this.dimmingRateInfo.DimmingRate -= 1;
            }

        }

        /// <summary>
        /// btnRegisterIllumi_Click
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> RoutedEventArgs </param>
        private void btnRegisterIllumi_Click(object sender, RoutedEventArgs e)
        {
            // Opens the confirmation panel with the send button visible; nothing is sent until
            // btnSend_Click.
            this.ChangeGridMessageStatus(MessageStatus.SEND_DATA);
        }

        /// <summary>
        /// 点灯・照度センサ切替
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> RoutedEventArgs </param>
        private void UserToggleButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //太陽光による誤検知しやすいため、照度センサがOFFになったら最小値を5に戻す
            this.ChangeDimmingRateMinValue();

            // Scene 0 is shared with the worker, which reads IsIllumiSensorOn to decide whether to
            // send sensitivity mode. Switching the sensor on also shows the sunlight warning
            // panel.
            SceneInfo si = CGI.GetControllerInfo().SceneInfos[0];

            // ユーザーが点灯に切り替えたときに許容したメッセージダイアログを出す
            if (this.utbIsSensorOn.IsChecked) //false → true
            {
                si.IsIllumiSensorOn = true;

                this.tbIllumOnMessage.Text = "窓から太陽光が入る場合は\r\n設定できません。\r\n\r\nあらかじめ遮光するなど\r\nしてから明るさ設定をして\r\nください。";
                this.ChangeGridMessageStatus(MessageStatus.ILLUM_ON);
            }
            else
            {
                si.IsIllumiSensorOn = false;

            }
        }

        /// <summary>
        /// 調光範囲の最小値を独自に変更
        /// </summary>
        private void ChangeDimmingRateMinValue()
        {
            //照度センサONならば、25を設定しておく
            //通常モードであれば、明るさの最低限界を5に設定
            if (this.utbIsSensorOn.IsChecked)
            {
                // Both a linked sensor and model case use 25; only normal mode with the sensor off
                // allows 5. Toggling the sensor on at rate 10 raises the rate to 25. Toggling it
                // off again leaves the rate at 25 while the minimum returns to 5. The dial's
                // MinValue follows, so the dial and the buttons share the same lower bound.
                this.dimmingRateMin = DIMMING_RATE_MIN_ILLUM_SENSOR_ON;
            }
            else if (this.isModelCase)
            {
                this.dimmingRateMin = DIMMING_RATE_MIN_ILLUM_SENSOR_ON;
            }
            else
            {
                this.dimmingRateMin = DIMMING_RATE_MIN_DEFAULT;
            }

            //現在の設定明るさ値がdimmingRateMinよりも小さいなら置き換え
            if (this.dimmingRateInfo.DimmingRate < this.dimmingRateMin)
            {
                this.dimmingRateInfo.DimmingRate = this.dimmingRateMin;
            }

            //最小値設定
            this.udbDimmingRate.MinValue = this.dimmingRateMin;
        }

        /// <summary>
        /// btnCloseMessage_Click
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> RoutedEventArgs </param>
        private void btnCloseMessage_Click(object sender, RoutedEventArgs e)
        {
            // Hides every message panel.
            this.ChangeGridMessageStatus(MessageStatus.CLOSE);
        }

        /// <summary>
        /// udbDimmingRate_BtnDialClicked
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> RoutedEventArgs </param>
        private void udbDimmingRate_BtnDialClicked(object sender, RoutedEventArgs e)
        {
            // Checks against the fixed 5–100 range rather than the current minimum, so the unset
            // double.MaxValue is never sent on a dial click.
            if (this.dimmingRateInfo.DimmingRate > DIMMING_RATE_MAX_DEFAULT
                || this.dimmingRateInfo.DimmingRate < DIMMING_RATE_MIN_DEFAULT
            ) return;

            this.OrderCurrentDimmerValue((byte)1);
        }

        /// <summary>
        /// LowLevelコマンドで光量を送信する
        /// </summary>
        private void udbDimmingRate_DialPreviewMouseLeftButtonUp(object sender, RoutedEventArgs e)
        {
            // Sends on every release of the dial, without the range check done on dial clicks.
            this.OrderCurrentDimmerValue((byte)1);
        }

        /// <summary>
        /// btnDimmer_PreviewMouseLeftButtonUp
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> MouseButtonEventArgs </param>
        private void btnDimmer_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Senders other than a RepeatButton are ignored.
            if (!(sender is RepeatButton)) return;

            //WPFの性質上repeat ボタンにおいてClickイベントは頻繁に起こり意図が意図した処理とはならない。
            //このため RepeatButton の PreviewMouseLeftButtonUp イベントで受ける。
            this.OrderCurrentDimmerValue((byte)1);

        }

        /// <summary>
        /// 現在値訴求要求コマンド送信
        /// </summary>
        /// <param name="circuitNo">1または2</param>
        private void OrderCurrentDimmerValue(byte circuitNo)
        {
            // デモモード回避設定
            if (CommonDef.isDemoModeFlag)
            {
                // In demo mode nothing is sent and CurrentInfo is left unchanged, but the register
                // button is still enabled, as after a real send.
                Utility.ChangeEnableDisable(this.btnRegisterIllumi, true);
                return;
            }

            // Same doubling as in the worker. Math.Round rounds a midpoint to even, so 62.5
            // becomes 62 and is sent as 124.
            byte dimmerPos = (byte)((int)Math.Round(udbDimmingRate.Value) * 2);
            try
            {
                // Callers in this page always pass circuit 1. IR mode goes through lcirObj;
                // otherwise the persistent connection is reopened if closed and lcObj is used.
                if (MainWindow.IsIRMode)
                    MainWindow.lcirObj.OrderCurrentDimmer(dimmerPos, CGI.SelectedControllerNo, circuitNo, CGI.SelectedGroupNo, false, false);
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.OrderCurrentDimmer(dimmerPos, CGI.SelectedControllerNo, circuitNo, CGI.SelectedGroupNo, false);
                }
                // Enabled only after a live order succeeds, so on the first load the register
                // button stays disabled until a brightness has been sent.
                Utility.ChangeEnableDisable(this.btnRegisterIllumi, true);
            }
            catch (Exception ex)
            {
                // When the device is not connected, the method returns before CurrentInfo is
                // touched, so the stored current dimmer keeps its previous value.
                if (Utility.IsDeviceNotConnectedException(ex)) return;
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                //送信に失敗しているため、値が反映されているわけではない
                //このため強制的に値をrevertさせるため255を渡す。本来は0の値であるが、ブザーが鳴るため0を送ってはならない。
                dimmerPos = 0xFF;
            }

            // The sent value, or 0xFF after another failure, is recorded as the controller's
            // current dimmer for circuit 1 or 2.
            CurrentInfo ci = CGI.GetControllerInfo().CurrentInfo;
            if (circuitNo == 1)
            {
                ci.CurrentDimmer1Half = dimmerPos;
            }
            else
            {
                ci.CurrentDimmer2Half = dimmerPos;
            }
        }

        /// <summary>
        /// 表示状態によって画面を変更
        /// </summary>
        private void ChangeVisualByDisplayMode()
        {
            // Model case applies the light-blue palette, shows Back, Next and the flow arrow, and
            // hides Option. Normal mode restores the orange palette and reverses these. Every
            // property set in one branch, except the flow-arrow text, is also set in the other, so
            // a mode switch repaints fully.
            if (this.isModelCase)
            {
                string title = "モデルケース ";
                // Model case numbers 3 to 6 add a name to the title; any other number leaves only
                // the prefix.
                switch (MainWindow.NaviModelCaseNo)
                {
                    case 3:
                        title += "コンビニ";
                        break;
                    case 4:
                        title += "小規模オフィス";
                        break;
                    case 5:
                        title += "会議室";
                        break;
                    case 6:
                        title += "工場作業ライン";
                        break;
                }
                this.lblTitle.Content = title;
                this.btnBack.Visibility = Visibility.Visible;
                this.btnOption.Visibility = Visibility.Hidden;
                this.btnHome.HorizontalAlignment = HorizontalAlignment.Right;

                //次のヘッダコンテンツ文字列取得
                if (this.isNextSceneSetting)
                {
                    this.ufa.FlowArrowStr1 = "シーンの設定";
                }
                else
                {
                    this.ufa.FlowArrowStr1 = "スケジュールの設定";
                }
                this.gridUserFlowArrow.Visibility = Visibility.Visible;

                // The dial is smaller in model case: 255 here against 300 in normal mode.
                this.udbDimmingRate.Height = 255.0;
                this.udbDimmingRate.BaseBrush = modelCaseBrush;
                this.udbDimmingRate.ButtonOffBrush = modelCaseBrush;
                this.udbDimmingRate.ButtonOnBrush = modelCaseButtonOnBrush;
                this.utbIsSensorOn.ButtonOnBrush = modelCaseButtonOnBrush;
                this.btnRegisterIllumi.Background = modelCaseBrush;
                this.btnRegisterIllumi.Content = modelCaseButtonContent;
                this.btnRegisterIllumi.Padding = new Thickness(10.0, 5.0, 10.0, 5.0);

                this.btnCloseMessage.Foreground = modelCaseBrush;
                this.rectFrame.Stroke = modelCaseBrush;
                this.btnSend.Background = modelCaseBrush;

                this.gridCore.Background = System.Windows.Media.Brushes.White;
                this.imgDimmerUp.Source = modelCaseAkarusaImage;
                this.imgDimmerDown.Source = modelCaseAkarusaImage;

                this.btnNext.Visibility = Visibility.Visible;
            }
            else
            {
                this.lblTitle.Content = "明るさを常に一定にしたい";
                this.btnBack.Visibility = Visibility.Hidden;
                this.btnOption.Visibility = Visibility.Visible;
                this.btnHome.HorizontalAlignment = HorizontalAlignment.Left;
                this.gridUserFlowArrow.Visibility = Visibility.Hidden;

                this.udbDimmingRate.Height = 300.0;
                this.udbDimmingRate.BaseBrush = defaultBrush;
                this.udbDimmingRate.ButtonOffBrush = defaultBrush;
                this.udbDimmingRate.ButtonOnBrush = defaultButtonOnBrush;
                this.utbIsSensorOn.ButtonOnBrush = defaultButtonOnBrush;
                this.btnRegisterIllumi.Background = defaultBrush;
                this.btnRegisterIllumi.Content = defaultButtonContent;
                this.btnRegisterIllumi.Padding = new Thickness(20.0, 5.0, 20.0, 5.0);

                this.btnCloseMessage.Foreground = defaultBrush;
                this.rectFrame.Stroke = defaultBrush;
                this.btnSend.Background = defaultBrush;

                this.gridCore.Background = System.Windows.Media.Brushes.WhiteSmoke;
                this.imgDimmerUp.Source = defaultAkarusaImage;
                this.imgDimmerDown.Source = defaultAkarusaImage;

                this.btnNext.Visibility = Visibility.Hidden;
            }

        }

        /// <summary>
        /// Page_Loaded
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> RoutedEventArgs </param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // 点灯・照度センサの状態をシーン情報に反映
            SceneInfo si = CGI.GetControllerInfo().SceneInfos[0];
            // Copies the toggle's state to scene 0 on every load, because the toggle handler only
            // runs on clicks.
            if (this.utbIsSensorOn.IsChecked)
            {
                si.IsIllumiSensorOn = true;
            }
            else
            {
                si.IsIllumiSensorOn = false;
            }

            this.ufa.Value = 0;
            // In model case, and on any later load, the page only closes its panels. The first
            // normal-mode load disables register, resets the dial to the unset double.MaxValue and
            // shows the initial prompt.
            if (this.isModelCase)
            {
                this.ChangeGridMessageStatus(MessageStatus.CLOSE);
            }
            else if (this.isLoaded)
            {
                this.ChangeGridMessageStatus(MessageStatus.CLOSE);
            }
            else
            {
                Utility.ChangeEnableDisable(this.btnRegisterIllumi, false);
                this.udbDimmingRate.Value = double.MaxValue;
                this.ChangeGridMessageStatus(MessageStatus.SEND_DATA_INITIAL);
            }

            // Applies the look and the minimum for the display-mode flags, which SetDisplayMode
            // may have changed since the last load.
            this.Page_LoadedAdditional();

            this.ChangeProgressVisibility(false, false);
            // Set last, so the first-load branch above is decided before the flag changes.
            this.isLoaded = true;
        }

        /// <summary>
        /// 追加ロード
        /// </summary>
        private void Page_LoadedAdditional()
        {
            // The minimum is recomputed after the look, on every load, because isModelCase and the
            // toggle feed into it.
            this.ufa.Value = 0;
            //表示状態変更
            this.ChangeVisualByDisplayMode();

            //照度センサONならば、25を設定しておくためここで調光最小値を設定する
            this.ChangeDimmingRateMinValue();
        }

        /// <summary>
        /// メッセージ表示状態の切り替え
        /// </summary>
        private void ChangeGridMessageStatus(MessageStatus messageStatus)
        {
            // All five grids are hidden first, so at most one panel is visible after any call.
            this.gridSendDataMessage.Visibility = Visibility.Hidden;
            this.gridSendDoneMessage.Visibility = Visibility.Hidden;
            this.gridIllumOnMessage.Visibility = Visibility.Hidden;
            this.gridSystemIdIsInitialValueMessage.Visibility = Visibility.Hidden;
            this.gridMessage.Visibility = Visibility.Hidden;

            // SEND_DATA_INITIAL hides the send button because no brightness has been chosen yet;
            // SEND_DATA shows it.
            switch (messageStatus)
            {
                case MessageStatus.SEND_DATA_INITIAL:
                    this.gridSendDataMessage.Visibility = Visibility.Visible;
                    this.gridMessage.Visibility = Visibility.Visible;
                    this.btnSend.Visibility = Visibility.Hidden;

                    this.tbSendDataMessage.Text = Properties.Resources.IR_SEND_DATA_MESSAGE_DIMMING_RATE_INITIAL;
                    this.ush.KickUserSettingHandStory(2.0);
                    break;
                case MessageStatus.SEND_DATA:
                    this.gridSendDataMessage.Visibility = Visibility.Visible;
                    this.gridMessage.Visibility = Visibility.Visible;
                    this.btnSend.Visibility = Visibility.Visible;

                    this.tbSendDataMessage.Text = Properties.Resources.IR_SEND_DATA_MESSAGE_DEFAULT;
                    this.ush.KickUserSettingHandStory(2.0);
                    break;
                case MessageStatus.SEND_DONE:
                    this.gridSendDoneMessage.Visibility = Visibility.Visible;
                    this.gridMessage.Visibility = Visibility.Visible;
                    break;
                // ユーザーに点灯の許容を確認するメッセージ
                case MessageStatus.ILLUM_ON:
                    this.gridIllumOnMessage.Visibility = Visibility.Visible;
                    this.gridMessage.Visibility = Visibility.Visible;
                    break;
                // システムIDが初期値だったらメッセージを出す
                case MessageStatus.SYSTEM_ID_IS_INITIAL_VALUE:
                    this.gridSystemIdIsInitialValueMessage.Visibility = Visibility.Visible;
                    this.gridMessage.Visibility = Visibility.Visible;
                    // Hides the close button and the page's navigation buttons; no case in this
                    // method shows them again.
                    this.btnCloseMessage.Visibility = Visibility.Collapsed;
                    this.btnBack.Visibility = Visibility.Hidden;
                    this.btnHome.Visibility = Visibility.Hidden;
                    this.btnOption.Visibility = Visibility.Hidden;
                    break;
            }
        }

        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            // A click while the worker is running is ignored. The buttons disabled below are
            // re-enabled in RunWorkerCompleted.
            if (this._backgroundWorker.IsBusy) return;

            Utility.ChangeEnableDisable(this.btnCloseMessage, false);
            Utility.ChangeEnableDisable(this.btnSend, false);

            this._backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// btnNext_Click
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> RoutedEventArgs </param>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Closes the panels, then opens the scene or schedule page in model-case mode,
            // matching the flow-arrow text set in ChangeVisualByDisplayMode.
            this.ChangeGridMessageStatus(MessageStatus.CLOSE);
            if (isNextSceneSetting)
            {
                MP.naviScenePage.SetDisplayMode(true);
                this.NavigationService.Navigate(MP.naviScenePage);
            }
            else
            {
                MP.naviSchedulePage.SetDisplayMode(true);
                this.NavigationService.Navigate(MP.naviSchedulePage);
            }

        }

        private void ChangeProgressVisibility(bool isRunning, bool isVerify)
        {
            // Called from both the worker and the UI thread; Dispatcher.Invoke runs the update on
            // the UI thread and waits for it. isVerify only picks the label text, while isRunning
            // drives the spinner and the panel's visibility.
            this.Dispatcher.Invoke(new Action(
                () =>
                {
                    pbSendRecvProgress.IsIndeterminate = isRunning;
                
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

        /// <summary>
        /// btnExit_Click：システムID初期値ダイアログの終了ボタンを押したとき
        /// </summary>
        /// <param name="sender"> sender </param>
        /// <param name="e"> RoutedEventArgs </param>
        private void btnExit_Click(object sender, RoutedEventArgs e)
        {
            // Ends the whole process with exit code 0.
            Environment.Exit(0);
        }
    }
}
