/*
 * Code-behind for a WPF page that lists navigation scenes, lets the user adjust each scene's first
 * dimmer target, and registers the scenes with the selected controller. Clicking the register
 * button shows a send overlay, and the send button starts a BackgroundWorker. The worker
 * optionally reads the controller's system ID, then sends every scene and reads its dimmer targets
 * back to verify them. The completion handler on the UI thread then picks the result overlay. The
 * worker and the UI share state through isSendRecvSuccessFlag, isSystemIDInitialValue and
 * controllerSystemID, and every overlay change goes through ChangeGridMessageStatus, which shows
 * at most one overlay at a time.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using NORDERIX.MILCOSComm;
using System.ComponentModel;
using NORDERIX.MILCOSUserControlLibrary;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// NaviScenePage.xaml の相互作用ロジック
    /// </summary>
    internal partial class NaviScenePage : BasePage
    {
        /// <summary>
        /// Overlay states passed to ChangeGridMessageStatus; each state other than CLOSE makes one
        /// overlay grid visible together with the shared gridMessage backdrop.
        /// </summary>
        private enum MessageStatus
        {
            CLOSE,                    // どのメッセージも表示していない。
            SEND_MESSAGE,           // 送信メッセージを表示。
            EDIT_SCENE,             // シーン編集画面を表示。
            REGISTER_SCENE_DONE,    // シーン登録の完了メッセージを表示。
            SYSTEM_ID_IS_INITIAL_VALUE, // システムIDが初期値である旨を表示。
        }

        #region
        
        /// <summary>
        /// 編集ボタンのリスト。
        /// </summary>
        private List<Button> btnEditList;

        /// <summary>
        /// シーン名のリスト。
        /// </summary>
        private List<Label> tbNameList;

        /// <summary>
        /// どのシーンを編集しているか。
        /// </summary>
        private int editingIndex;

        /// <summary>
        /// 「送信成功」か「送信失敗」
        /// </summary>
        private bool isSendRecvSuccessFlag = true;

        /// <summary>
        /// false:デフォルトのスキン　true:モデルケースのスキン
        /// </summary>
        private bool isModelCase = false;

        /// <summary>
        /// ビジースレッド。
        /// </summary>
        private BackgroundWorker _backgroundWorker;

        /// <summary>
        /// コントローラから受信したシステムID。
        /// </summary>
        private byte[] controllerSystemID;

        /// <summary>
        /// システムIDが初期値であるならば true。
        /// </summary>
        private bool isSystemIDInitialValue = false;

        #endregion
        
        /// <summary>
        /// Opaque accent brush applied to buttons and the frame in default mode by
        /// ChangeVisualByDisplayMode.
        /// </summary>
        private Brush defaultBrush = new SolidColorBrush(Color.FromArgb(255, 0, 175, 70));
        /// <summary>
        /// Opaque accent brush used for the same controls in model-case mode.
        /// </summary>
        private Brush modelCaseBrush = new SolidColorBrush(Color.FromArgb(255, 0, 165, 195));
        
        /// <summary>
        /// NaviScenePage クラスのインスタンスを返します。
        /// </summary>
        public NaviScenePage()
        {
            // Any exception during construction is shown in an error box instead of propagating,
            // so the page object is still created even when setup fails part way.
            try
            {
                InitializeComponent();
                SetText();
                // Initialize must run before any call to ChangeVisualByDisplayMode or
                // Page_LoadedAdditional, because those iterate btnEditList and tbNameList, which
                // it fills; its bool result is ignored here.
                Initialize();
                ChangeGridMessageStatus(MessageStatus.CLOSE);

                // Created once per page and reused for every send; btnSend_Click checks IsBusy so
                // that a second run cannot start while one is still active.
                _backgroundWorker = new BackgroundWorker();
                _backgroundWorker.WorkerSupportsCancellation = false;
                _backgroundWorker.WorkerReportsProgress = true;
                _backgroundWorker.DoWork += new DoWorkEventHandler(_backgroundWorker_DoWork);
                _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);

                // Pre-filled with 0xff so the buffer does not read as an all-zero system ID before
                // RecvWirelessSettings writes to it.
                controllerSystemID = new byte[4];
                for (int i = 0; i < controllerSystemID.Length; ++i)
                {
                    controllerSystemID[i] = 0xff;
                }
            }
            catch (Exception ex)
            {
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// Runs on a worker thread, so every UI change goes through ChangeProgressVisibility, which
        /// uses Dispatcher.Invoke. The outcome is passed to the completion handler only through
        /// isSendRecvSuccessFlag and isSystemIDInitialValue, not through e.Result.
        /// </summary>
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!(sender is BackgroundWorker))
            {
                return;
            }

            // Demo mode sends nothing and only flips the flag. Starting from its initial true, the
            // first demo send reports failure, the second reports success, and the results keep
            // alternating.
            if (CommonDef.isDemoModeFlag)
            {
                this.isSendRecvSuccessFlag = (!this.isSendRecvSuccessFlag);
                return;
            }

            // For a wireless easy setup, the controller's system ID is read before any scene is
            // sent.
            if (NaviFirstStepPage.isEasySettingForWirelessController)
            {
                try
                {
                    // Cleared first so that a failed receive, or an earlier run's value, cannot
                    // make the completion handler show the initial-ID overlay.
                    this.isSystemIDInitialValue = false;
                    ChangeProgressVisibility(true, true);
                    isSendRecvSuccessFlag = SendRecv.RecvWirelessSettings(
                        controllerSystemID,
                        CGI.SelectedControllerNo);

                    ChangeProgressVisibility(false, false);
                    if (!isSendRecvSuccessFlag)
                    {
                        return;
                    }

                    // The ID counts as the initial value only if the first RULE_ID.SYSTEM_ID_SIZE
                    // bytes are all zero. For example, 00 00 00 00 keeps the flag true, and 00 00
                    // 01 00 clears it at index 2.
                    this.isSystemIDInitialValue = true;
                    for (int i = 0; i < RULE_ID.SYSTEM_ID_SIZE; ++i)
                    {
                        if (controllerSystemID[i] != 0)
                        {
                            this.isSystemIDInitialValue = false;
                            break;
                        }
                    }

                    // An all-zero ID stops the worker before any scene is sent, while the success
                    // flag stays true; the completion handler checks this case first.
                    if (this.isSystemIDInitialValue)
                    {
                        return;
                    }
                }
                catch (Exception f)
                {
                    this.isSendRecvSuccessFlag = false;

                    // A device-not-connected error fails silently here, with no message box; the
                    // completion handler then shows the failure text.
                    if (Utility.IsDeviceNotConnectedException(f))
                    {
                        return;
                    }

                    Utility.MessageBoxShow(
                        Properties.Resources.RECV_CONFIRMATION_DATA_FAIL_MESSAGE,
                        UserMessageBox.MessageKind.ERROR);
                    return;
                }
            }

            try
            {
                // Loaded once because the same operation info goes with every scene sent in the
                // loop below.
                OperationInfo operationInfo = CGI.GetControllerInfo().OperationInfo;

                List<SceneInfo> sceneInfos = CGI.GetControllerInfo().SceneInfos;
                // Starts at SLE.NAVI_SCENE_1 rather than 0 and runs through the last scene in the
                // list. Each scene is sent and then verified before the next one, and the first
                // failure ends the whole run.
                for (byte sceneNo = SLE.NAVI_SCENE_1; sceneNo < sceneInfos.Count; ++sceneNo)
                {
                    SceneInfo sceneInfoTmp = sceneInfos[sceneNo];
                    // Turns off the illumination sensor and target-mode illumination on the shared
                    // SceneInfo object itself, so the change stays in the controller info after
                    // the send.
                    sceneInfoTmp.IsIllumiSensorOn = false;
                    sceneInfoTmp.IsTargetModeIllumiLevel = false;

                    // The second argument selects the "sending" label, and the fourth call below
                    // selects the "checking" label for the read-back step.
                    ChangeProgressVisibility(true, false);
                    this.isSendRecvSuccessFlag = SendRecv.SendIlluminationOrDimmerSettings(
                        sceneInfoTmp,
                        operationInfo,
                        sceneNo,
                        CGI.SelectedControllerNo,
                        CGI.SelectedGroupNo,
                        false);

                    ChangeProgressVisibility(false, false);
                    // A failed send stops the loop, so later scenes are neither sent nor verified.
                    if (!this.isSendRecvSuccessFlag)
                    {
                        return;
                    }

                    try
                    {
                        byte targetDimmRate1Half = 0;
                        byte targetDimmRate2Half = 0;
                        bool isIllumiSensorOn = false;

                        ChangeProgressVisibility(true, true);
                        // The read-back uses the IR object in IR mode and the
                        // persistent-connection object otherwise; the latter path reopens the
                        // connection first if it is closed.
                        if (MainWindow.IsIRMode)
                        {
                            MainWindow.lcirObj.MonitorTargetDimmer(
                                out targetDimmRate1Half,
                                out targetDimmRate2Half,
                                out isIllumiSensorOn,
                                (LightingControl.SCENE_ID)sceneNo,
                                CGI.SelectedControllerNo,
                                true);
                        }
                        else
                        {
                            Utility.IfPersistentConnectionIsClosedThenOpen();
                            MainWindow.lcObj.MonitorTargetDimmer(
                                out targetDimmRate1Half,
                                out targetDimmRate2Half,
                                out isIllumiSensorOn,
                                (LightingControl.SCENE_ID)sceneNo,
                                CGI.SelectedControllerNo);
                        }
                        ChangeProgressVisibility(false, false);

                        // Verification compares only the two dimmer target bytes read back with
                        // the values just sent. Any difference counts as a failure even though the
                        // send call reported success.
                        if (sceneInfoTmp.TargetDimmRate1Half != targetDimmRate1Half ||
                            sceneInfoTmp.TargetDimmRate2Half != targetDimmRate2Half)
                        {
                            this.isSendRecvSuccessFlag = false;
                            return;
                        }
                    }
                    catch (Exception f)
                    {
                        // Same handling as the system-ID stage: mark failure, stay silent if the
                        // device is not connected, and otherwise show the receive-failure message.
                        this.isSendRecvSuccessFlag = false;

                        if (Utility.IsDeviceNotConnectedException(f))
                        {
                            return;
                        }

                        Utility.MessageBoxShow(
                            Properties.Resources.RECV_CONFIRMATION_DATA_FAIL_MESSAGE,
                            UserMessageBox.MessageKind.ERROR);
                        return;
                    }
                }
            }
            catch (Exception f)
            {
                // Catches exceptions thrown outside the per-scene read-back, such as from the send
                // call or from loading the controller info; here the exception text itself is
                // shown.
                this.isSendRecvSuccessFlag = false;

                if (Utility.IsDeviceNotConnectedException(f))
                {
                    return;
                }

                Utility.MessageBoxShow(f.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the thread that started it, here the UI thread, so
        /// controls are updated directly. The progress panel is hidden and the close and send
        /// buttons, disabled by btnSend_Click, are re-enabled before the result is checked.
        /// </summary>
        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ChangeProgressVisibility(false, false);

            Utility.ChangeEnableDisable(this.btnCloseMessage, true);
            Utility.ChangeEnableDisable(this.btnSend, true);

            if (e.Cancelled)
            {
                return;
            }

            // An exception that escaped DoWork arrives here; it is shown and treated as a failed
            // send.
            if (e.Error != null)
            {
                Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
                this.isSendRecvSuccessFlag = false;
            }

            // Checked before the success flag, because the initial-ID path leaves the success flag
            // true and would otherwise show the registration-complete overlay.
            if (NaviFirstStepPage.isEasySettingForWirelessController &&
                this.isSystemIDInitialValue)
            {
                ChangeGridMessageStatus(MessageStatus.SYSTEM_ID_IS_INITIAL_VALUE);
                return;
            }

            // On failure the send overlay stays open and only its text changes to the failure
            // message; on success the completion overlay replaces it.
            if (!isSendRecvSuccessFlag)
            {
                this.tbSendDataMessage.Text = Properties.Resources.IR_SEND_DATA_MESSAGE_FAILURE;
                ush.KickUserSettingHandStory(2);
            }
            else
            {
                //【送信成功】
                ChangeGridMessageStatus(MessageStatus.REGISTER_SCENE_DONE);
            }
        }

        /// <summary>
        /// 表示するテキストをリソースから取得し、コントロールに表示。
        /// </summary>
        protected override void SetText()
        {
            // Only the print menu header comes from resources; the title and info texts are set in
            // code elsewhere in this class.
            this.miPrint.Header = Properties.Resources.PRINT_TEXT;
        }

        /// <summary>
        /// デフォルトページの初期化を行います。
        /// </summary>
        private bool Initialize()
        {
            // Both lists hold seven controls in the same order, so index i refers to the same
            // scene in each list and in SceneInfos.
            try
            {
                this.btnEditList = new List<Button>()
                { 
                    this.btnEdit0, this.btnEdit1, this.btnEdit2, this.btnEdit3, this.btnEdit4, this.btnEdit5, this.btnEdit6
                };

                this.tbNameList = new List<Label>()
                { 
                    this.tbName0, this.tbName1, this.tbName2, this.tbName3, this.tbName4, this.tbName5, this.tbName6
                };

                // 説明文を入力する。
                this.tbInfo.Text = "あらかじめ登録されたこちらのシーンを切り替えて" + 
                                   "\r\n運用します。" +
                                   "\r\n\r\nコントローラのシーン設定と整合性を取るために" +
                                   "\r\n「シーン登録」ボタンを押してください。";

                // Returns false on any exception instead of throwing; the exception is passed to
                // Utility.Unuse and not shown.
                return true;
            }
            catch (Exception ex)
            {
                Utility.Unuse(ex);
                return false;
            }
        }

        #region

        /// <summary>
        /// ページが初期化されます。
        /// </summary>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // 画面サイズを調整する。
            this.gridPage.Height = MP.PageHeight;
            // Sizes the page grid from the main window's page dimensions once, when the page is
            // initialized.
            this.gridPage.Width = MP.PageWidth;
        }

        /// <summary>
        /// 現在表示されているページを印刷。
        /// </summary>
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // Prints the whole page grid and passes the current title text to the print call.
            Utility.PrintVisual(this.gridPage, this.lblTitle.Content.ToString());
            return;
        }

        #endregion

        /// <summary>
        /// 表示モードを設定。true:モデルケースモード false:デフォルトモード
        /// </summary>
        /// <param name="isModelCase"></param>
        public void SetDisplayMode(bool isModelCase)
        {
            // Only stored here; ChangeVisualByDisplayMode applies it on the next page load.
            this.isModelCase = isModelCase;
        }

        /// <summary>
        /// ページがロードされた時
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Without any controller info the scene list cannot be filled, so the page stops
            // loading here.
            if (CGI.ControllerInfos == null || CGI.ControllerInfos.Count == 0)
            {
                // In IR mode a missing configuration is ignored and the page stays open but
                // unfilled; in other modes the user gets an error and is sent to the settings
                // page.
                if (!MainWindow.IsIRMode)
                {
                    Utility.MessageBoxShow(
                       Properties.Resources.CONFIGURATION_ERROR_MESSAGE,
                       UserMessageBox.MessageKind.ERROR);

                    MP.settingPage.ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false);
                    NavigationService.Navigate(MP.settingPage);
                }
                
                return;
            }

            // Any overlay or progress panel left from an earlier visit is closed before the page
            // is refreshed.
            ChangeGridMessageStatus(MessageStatus.CLOSE);
            ChangeProgressVisibility(false, false);
            Page_LoadedAdditional();
        }

        /// <summary>
        /// Dimmer1/Dimmer2 Half のターゲット値を初期値にする。
        /// </summary>
        private void SetTargetDimmRateHalfToDefaultValue()
        {
            // Indices 1 to 6 get fixed defaults, the same for both dimmers, and index 0 is left
            // unchanged; the list needs at least seven entries.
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
        /// Switches title, navigation buttons, colors and edit buttons between model-case and
        /// default mode. The default branch also resets every scene's dimmer targets, so edits made
        /// in default mode are lost on the next load.
        /// </summary>
        private void ChangeVisualByDisplayMode()
        {
            if (isModelCase)
            {
                string title = "モデルケース ";
                int navModelCaseNo = MainWindow.NaviModelCaseNo;
                // Only model case number 5 adds a suffix to the title; any other number keeps the
                // bare prefix.
                if (navModelCaseNo == 5)
                {
                    title += "会議室";
                }
                this.lblTitle.Content = title;
                this.btnBack.Visibility = Visibility.Visible;
                this.btnOption.Visibility = Visibility.Hidden;
                this.btnHome.HorizontalAlignment = HorizontalAlignment.Right;
                this.gridUserFlowArrow.Visibility = Visibility.Visible;
                this.btnRegisterScene.Background = this.modelCaseBrush;
                this.btnCloseMessage.Foreground = this.modelCaseBrush;
                this.rectFrame.Stroke = this.modelCaseBrush;
                this.btnSend.Background = this.modelCaseBrush;
                this.btnEditSceneDone.Background = this.modelCaseBrush;

                this.gridCore.Background = Brushes.White;
                this.spScenes.Background = Brushes.WhiteSmoke;

                // In model-case mode the scenes cannot be edited, because every edit button is
                // hidden.
                foreach (Button btnTmp in this.btnEditList)
                {
                    btnTmp.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                this.lblTitle.Content = "シーンを切り替えて運用したい";
                this.btnBack.Visibility = Visibility.Hidden;
                this.btnOption.Visibility = Visibility.Visible;
                this.btnHome.HorizontalAlignment = HorizontalAlignment.Left;
                this.gridUserFlowArrow.Visibility = Visibility.Hidden;

                // Runs before Page_LoadedAdditional refreshes the labels, so the names shown are
                // built from the default values.
                SetTargetDimmRateHalfToDefaultValue();
                this.btnRegisterScene.Background = this.defaultBrush;
                this.btnCloseMessage.Foreground = this.defaultBrush;
                this.rectFrame.Stroke = this.defaultBrush;
                this.btnSend.Background = this.defaultBrush;
                this.btnEditSceneDone.Background = this.defaultBrush;

                this.gridCore.Background = Brushes.WhiteSmoke;
                this.spScenes.Background = Brushes.White;

                foreach (Button btnTmp in this.btnEditList)
                {
                    btnTmp.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// ページロード時の追加処理。
        /// </summary>
        private void Page_LoadedAdditional()
        {
            // Resets the user flow arrow control to value 1 on every load.
            this.ufa.Value = 1;
            ChangeVisualByDisplayMode();

            List<SceneInfo> sceneInfos = CGI.GetControllerInfo().SceneInfos;
            // Starts at 1, so the first name label is not refreshed from the scene data.
            for (int i = 1; i < this.tbNameList.Count; ++i)
            {
                // Each label shows a name built from the scene's first dimmer target only; the
                // second dimmer target does not affect it.
                this.tbNameList[i].Content = Utility.GetNaviSceneName(sceneInfos[i].TargetDimmRate1Half);
            }
        }

        /// <summary>
        /// Shared click handler for all seven edit buttons; the position of the sender in
        /// btnEditList selects the scene.
        /// </summary>
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null)
            {
                return;
            }
      
            // 何番目のボタンが押されたのか確認する。
            int btnIndex = 0;
            for (; btnIndex < this.btnEditList.Count; ++btnIndex)
            {
                if (btn.Equals(this.btnEditList[btnIndex]))
                {
                    break;
                }
            }
            // Stored so that btnEditSceneDone_Click can update the matching name label when
            // editing finishes.
            this.editingIndex = btnIndex;

            // シーンの編集画面を開く。
            List<SceneInfo> sceneInfos = CGI.GetControllerInfo().SceneInfos;
            // The editor binds directly to the shared SceneInfo object, so changes apply at once
            // and there is no cancel step.
            this.gridEditScene.DataContext = sceneInfos[btnIndex];
            ChangeGridMessageStatus(MessageStatus.EDIT_SCENE);
        }

        private void btnEditSceneDone_Click(object sender, RoutedEventArgs e)
        {
            SceneInfo sceneInfoTmp = this.gridEditScene.DataContext as SceneInfo;
            // Refreshes the name label of the scene being edited from its new first dimmer target,
            // then closes the editor.
            this.tbNameList[this.editingIndex].Content = Utility.GetNaviSceneName(sceneInfoTmp.TargetDimmRate1Half);
            ChangeGridMessageStatus(MessageStatus.CLOSE);
        }

        private void btnDimmerUp_Click(object sender, RoutedEventArgs e)
        {
            SceneInfo sceneInfoTmp = this.gridEditScene.DataContext as SceneInfo;
            if (sceneInfoTmp == null)
            {
                return;
            }

            // Raises the first dimmer target by 2, capped at 200. Results below 10 become 10, so 0
            // goes straight to 10, 10 goes to 12, and 198 goes to 200.
            if (sceneInfoTmp.TargetDimmRate1Half >= 200)
            {
                return;
            }

            byte result = (byte)(sceneInfoTmp.TargetDimmRate1Half + 2);
            if (result > 200)
            {
                sceneInfoTmp.TargetDimmRate1Half = 200;
            }
            else if (result < 10)
            {
                sceneInfoTmp.TargetDimmRate1Half = 10;
            }
            else
            {
                sceneInfoTmp.TargetDimmRate1Half = result;
            }

            return;
        }

        /// <summary>
        /// Lowers the first dimmer target by 2, and any result below 10 snaps to 0. For example, 12
        /// becomes 10, and 10 becomes 8, which then becomes 0.
        /// </summary>
        private void btnDimmerDown_Click(object sender, RoutedEventArgs e)
        {
            SceneInfo sceneInfoTmp = this.gridEditScene.DataContext as SceneInfo;
            if (sceneInfoTmp == null)
            {
                return;
            }

            if (sceneInfoTmp.TargetDimmRate1Half <= 0)
            {
                return;
            }

            byte result = (byte)(sceneInfoTmp.TargetDimmRate1Half - 2);
            if (result < 10)
            {
                sceneInfoTmp.TargetDimmRate1Half = 0;
            }
            else
            {
                sceneInfoTmp.TargetDimmRate1Half = result;
            }

            return;
        }

        private void btnCloseMessage_Click(object sender, RoutedEventArgs e)
        {
            bool isCloseByAnim = false;

            // Checked before ChangeGridMessageStatus hides every overlay, because afterwards the
            // grid is always hidden and the check could no longer tell which overlay was closed.
            if (this.gridRegisterSceneDoneMessage.Visibility == Visibility.Visible)
            {
                isCloseByAnim = true;
            }

            ChangeGridMessageStatus(MessageStatus.CLOSE);

            if (isCloseByAnim)
            {
                // Closing the registration-complete overlay goes on to the easy switch page, set
                // to model-case mode and showing only scenes; closing any other overlay just stays
                // on this page.
                Dispatcher.Invoke(new Action(() =>
                {
                    MP.easySwitchPage.SetDisplayMode(true);
                    MP.easySwitchPage.SetVisibleSetting(EasySwitchPage.VisibleSetting.SCENE_ONLY);
                    NavigationService.Navigate(MP.easySwitchPage);
                }));
            }
        }

        private void sliderBrightness_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Slider values strictly between 0 and 5 are not used as they are. Moving up sets the
            // first dimmer target to 10, moving down sets it to 0, and an unchanged value does
            // nothing.
            if (e.NewValue > 0 && e.NewValue < 5)
            {
                SceneInfo sceneInfoTmp = this.gridEditScene.DataContext as SceneInfo;
                if (sceneInfoTmp == null)
                {
                     return;
                }

                if (e.NewValue > e.OldValue)
                {
                    sceneInfoTmp.TargetDimmRate1Half = 10;
                }
                else if (e.NewValue < e.OldValue)
                {
                    sceneInfoTmp.TargetDimmRate1Half = 0;
                }
            }
        }

        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            // Ignores clicks while a run is active, because BackgroundWorker throws if
            // RunWorkerAsync is called while it is busy.
            if (this._backgroundWorker.IsBusy)
            {
                return;
            }

            // These buttons stay disabled until _backgroundWorker_RunWorkerCompleted re-enables
            // them.
            Utility.ChangeEnableDisable(this.btnCloseMessage, false);
            Utility.ChangeEnableDisable(this.btnSend, false);

            this._backgroundWorker.RunWorkerAsync();
        }

        private void ChangeGridMessageStatus(MessageStatus messageStatus)
        {
            // Hides every overlay first, so exactly one is visible afterwards, or none for CLOSE.
            this.gridSendDataMessage.Visibility = Visibility.Hidden;
            this.gridEditScene.Visibility = Visibility.Hidden;
            this.gridRegisterSceneDoneMessage.Visibility = Visibility.Hidden;
            this.gridSystemIdIsInitialValueMessage.Visibility = Visibility.Hidden;
            this.gridMessage.Visibility = Visibility.Hidden;

            switch (messageStatus)
            {
                case MessageStatus.EDIT_SCENE:
                    {
                        this.gridEditScene.Visibility = Visibility.Visible;
                        this.gridMessage.Visibility = Visibility.Visible;
                    }
                    break;
                case MessageStatus.REGISTER_SCENE_DONE:
                    {
                        this.gridRegisterSceneDoneMessage.Visibility = Visibility.Visible;
                        this.gridMessage.Visibility = Visibility.Visible;
                    }
                    break;
                case MessageStatus.SEND_MESSAGE:
                    {
                        this.gridSendDataMessage.Visibility = Visibility.Visible;
                        this.gridMessage.Visibility = Visibility.Visible;

                        // Each time the send overlay opens, its text is reset to the default
                        // message, which replaces any failure text left from the previous run.
                        this.tbSendDataMessage.Text = Properties.Resources.IR_SEND_DATA_MESSAGE_DEFAULT;
                        ush.KickUserSettingHandStory(2);
                    }
                    break;
                case MessageStatus.SYSTEM_ID_IS_INITIAL_VALUE:
                    {
                        this.gridSystemIdIsInitialValueMessage.Visibility = Visibility.Visible;
                        this.gridMessage.Visibility = Visibility.Visible;

                        // The initial-ID overlay also hides the close, back, home and option
                        // buttons on this page; only ChangeVisualByDisplayMode later shows back or
                        // option again.
                        this.btnCloseMessage.Visibility = Visibility.Collapsed;
                        this.btnBack.Visibility = Visibility.Hidden;
                        this.btnHome.Visibility = Visibility.Hidden;
                        this.btnOption.Visibility = Visibility.Hidden;
                    }
                    break;
                case MessageStatus.CLOSE:
                default:
                    break;
            }
        }

        /// <summary>
        /// Only opens the send overlay; the transfer itself starts from its send button.
        /// </summary>
        private void btnRegisterScene_Click(object sender, RoutedEventArgs e)
        {
            ChangeGridMessageStatus(MessageStatus.SEND_MESSAGE);
        }

        /// <summary>
        /// isRunning shows or hides the progress panel and sets the bar to indeterminate; isVerify
        /// chooses between the checking and sending label texts.
        /// </summary>
        private void ChangeProgressVisibility(bool isRunning, bool isVerify)
        {
            // Dispatcher.Invoke waits until the UI thread has applied the change, so the worker
            // thread can call this method and each update happens in step with the transfer.
            Dispatcher.Invoke(new Action(() =>
            {
                this.pbSendRecvProgress.IsIndeterminate = isRunning;

                if (isVerify)
                {
                    labelSendRecvProgress.Content = "確認中...";
                }
                else
                {
                    labelSendRecvProgress.Content = "送信中...";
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
            // Ends the process immediately with exit code 0, without the normal window-closing
            // sequence.
            Environment.Exit(0);
        }
    }
}
