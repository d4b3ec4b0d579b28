/*
 * Runs the manual lighting operation page: the user picks a controller or a group, sets two dimmer
 * circuits and a colour temperature with sliders and repeat buttons, and each value is sent
 * through MainWindow.lcObj or, in IR mode, MainWindow.lcirObj. isGroup and the CGI selection
 * decide the target of every order and display. gridColor.DataContext must hold an OperationInfo
 * before DispCurrentVal runs, because it takes the colour limits from there. Send and Receive run
 * SendSettings or RecvSettings on a BackgroundWorker and return to the UI thread through the
 * Dispatcher. CurrentInfo fields hold the last known values, with 255 and 65535 shown as
 * unavailable.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using MP = EvbeVik.MainWindow;

using LC = NORDERIX.MILCOSComm.LightingControl;

namespace EvbeVik
{
    /// <summary>
    /// ManualPage.xaml の相互作用ロジック
    /// </summary>
    partial class ManualPage : BasePage
    {
        #region メンバ変数

        /// <summary>
        /// Set to true at the end of Page_Loaded, once the controller and group lists have been
        /// filled from the configuration; nothing in this page sets it back to false.
        /// </summary>
        public bool isConfigUpdated = false;

        /// <summary>
        /// Chooses the target of every order and display. False addresses CGI.SelectedControllerNo
        /// and binds gridColor to that controller's OperationInfo; true addresses
        /// CGI.SelectedGroupNo and binds gridColor to dummyOperationInfoForGroup.
        /// </summary>
        private bool isGroup = false;
        /// <summary>
        /// Only assigned here, so OrderOnOff always receives false as its fade argument from this
        /// page.
        /// </summary>
        private bool isWithFade = false;

        /// <summary>
        /// Runs SendSettings or RecvSettings off the UI thread; the bool given to RunWorkerAsync
        /// selects which one. Cancellation is off, so a started transfer always runs to its end.
        /// </summary>
        BackgroundWorker _backgroundWorker;

        /// <summary>
        /// Step for the dimmer sliders, in the same percent units as the 5% rule below. Slider
        /// values are rounded to whole multiples of this above Minimum, and the repeat buttons move
        /// by it.
        /// </summary>
        const double sliderDimmerMinimumChange = 1;
        /// <summary>
        /// Step for the colour temperature slider. On a slider whose Minimum is 0, a value of 4567
        /// becomes Round(456.7) * 10 = 4570.
        /// </summary>
        const double sliderColorMinimumChange = 10;

        // グループの場合は、dummyのホワイト色温度・白熱色温度を使う
        static OperationInfo dummyOperationInfoForGroup;

        #endregion メンバ変数

        #region constructor

        public ManualPage()
            : base()
        {
            InitializeComponent();
            SetText();

            // The group combo stays hidden until rbGroup_Checked shows it, and the send/receive
            // overlay starts hidden.
            comboGroup.Visibility = Visibility.Hidden;
            ChangeSendRecvingVisibility(false);

            // These assignments happen before the page is loaded, so rbController_Checked and
            // rbGroup_Checked return at their IsLoaded check; Page_LoadedAdditional applies the
            // mode later.
            rbController.IsChecked = !isGroup;
            rbGroup.IsChecked = isGroup;

            // background worker
            try
            {
                // Created once per page. btnSend_Click and btnRecv_Click check IsBusy before
                // reusing it, because RunWorkerAsync throws while a run is still in progress.
                _backgroundWorker = new BackgroundWorker()
                {
                    WorkerSupportsCancellation = false,
                    WorkerReportsProgress = true
                };
                _backgroundWorker.DoWork += new DoWorkEventHandler(_backgroundWorker_DoWork);
                _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);

                // A fresh dummy replaces the static one each time a page is constructed. In group
                // mode gridColor is bound to it, so DispCurrentVal takes its WhiteColorTemp and
                // IncanColorTemp as the upper and lower limits of the colour slider.
                dummyOperationInfoForGroup = new OperationInfo(0, 0);
            }
            catch (Exception ex)
            {
                // If setup fails, the message is shown and the constructor returns, which also
                // skips the IR layout change below.
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return;
            }

            // In IR mode the trend button is collapsed and gridControl loses one column, so the
            // column count matches the buttons that remain.
            if(MainWindow.IsIRMode)
            {
                gridBtnTrend.Visibility = Visibility.Collapsed;
                gridControl.Columns -= 1;
            }
        }
        #endregion constructor

        #region 表示テキスト

        /// <summary>
        /// Resets the value labels to dash placeholders, which DispCurrentVal later overwrites, and
        /// loads the captions from the resources. ChangeVisibilityByDimmerOutputMode may later
        /// replace the circuit captions set here for lblDimmerRate1, lblDimmer1 and lblPower1 when
        /// only one circuit is shown.
        /// </summary>
        protected override void SetText()
        {
            labelDimmer1.Content = "--";
            labelPower1.Content = "--";
            labelColor.Content = "----";
            labelScene.Content = "--";
            labelRunningMode.Content = "--";
            labelDimmerOutputMode.Content = "--";

            lblTitle.Content = Properties.Resources.DIMMING_OPERATION_TEXT;
            lblControl1.Content = Properties.Resources.NORMAL_SCENE_TEXT;
            lblControl2.Content = Properties.Resources.DIMMING_CONTROL_TEXT;
            lblControl3.Content = Properties.Resources.POWER_TREND_TEXT;
            lblControl4.Content = Properties.Resources.SETTING_TEXT;
            lblSendRecv.Content = Properties.Resources.RECEIVING_TEXT;

            // Running mode, dimmer rate and power captions come from the communication library's
            // resources; the rest come from this project's resources.
            lblRunningMode.Content = NORDERIX.MILCOSComm.Properties.Resources.RUNNING_MODE_TEXT;

            lblSend.Content = Properties.Resources.SEND_TEXT;
            lblRecv.Content = Properties.Resources.RECV_TEXT;
            lblColorTemp.Content = Properties.Resources.COLOR_TEMP_TEXT2;
            lblMixingColors.Content = Properties.Resources.MIXING_COLORS_TEXT;

            lblDimmerRate1.Content = NORDERIX.MILCOSComm.Properties.Resources.DIMMER_RATE_TEXT + Properties.Resources.CIRCUIT1_TEXT_W_BR;
            lblPower1.Content = NORDERIX.MILCOSComm.Properties.Resources.POWER_TEXT + Properties.Resources.CIRCUIT1_TEXT_W_BR;
            lblDimmer1.Content = Properties.Resources.DIMMER_TEXT + Properties.Resources.CIRCUIT1_TEXT_W_BR;

            lblDimmerRate2.Content = NORDERIX.MILCOSComm.Properties.Resources.DIMMER_RATE_TEXT + Properties.Resources.CIRCUIT2_TEXT_W_BR;
            lblPower2.Content = NORDERIX.MILCOSComm.Properties.Resources.POWER_TEXT + Properties.Resources.CIRCUIT2_TEXT_W_BR;
            lblDimmer2.Content = Properties.Resources.DIMMER_TEXT + Properties.Resources.CIRCUIT2_TEXT_W_BR;

            rbController.Content = Properties.Resources.CONTROLLER_TEXT;
            rbGroup.Content = Properties.Resources.GROUP_TEXT;

            miPrint.Header = Properties.Resources.PRINT_TEXT;
        }
        #endregion 表示テキスト

        #region イベントハンドラ

        /// <summary>
        /// Shared by comboController and comboGroup. Events before loading, with no selection
        /// (index -1), or from the combo that does not match the current mode are ignored. The
        /// index maps straight into CGI.ControllerInfos or CGI.GroupInfos, because Page_Loaded
        /// fills each combo in the order of those lists.
        /// </summary>
        private void comboTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.IsLoaded) return;

            var comboBox = sender as ComboBox;
            if (comboBox == null) return;

            var index = comboBox.SelectedIndex;
            if (index < 0) return;

            if (isGroup)
            {
                if (!comboBox.Equals(comboGroup)) return;

                // With no groups, group number 0 is stored, which DispCurrentVal treats as nothing
                // selected and returns early.
                if (CGI.GroupInfos.Count == 0)
                {
                    CGI.SelectedGroupNo = 0;
                    return;
                }
                CGI.SelectedGroupNo = CGI.GroupInfos[index].No;
                //dummyの値を表示する並びにしたので、一応編集。
                gridColor.DataContext = dummyOperationInfoForGroup;
            }
            else
            {
                if (!comboBox.Equals(comboController)) return;

                CGI.SelectedControllerNo = CGI.ControllerInfos[index].No;
                // The rebinding must come before DispCurrentVal, because DispCurrentVal reads the
                // colour limits from gridColor.DataContext.
                gridColor.DataContext = CGI.GetControllerInfo().OperationInfo;
                
            }
            DispCurrentVal();
        }

        /// <summary>
        /// Outside IR mode, a missing or empty controller list shows a warning and navigates to the
        /// settings page instead of filling this one. Otherwise both combos are filled from the
        /// configuration, the stored selections are restored, and Page_LoadedAdditional applies the
        /// current mode.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (MainWindow.IsIRMode)
            {
                comboController.Visibility = Visibility.Hidden;
            }
            else
            {
                if (CGI.ControllerInfos == null || CGI.ControllerInfos.Count == 0)
                {
                    Utility.MessageBoxShow(Properties.Resources.CONFIGURATION_ERROR_MESSAGE, UserMessageBox.MessageKind.WARNING);
                    MP.settingPage.ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false);
                    this.NavigationService.Navigate(MP.settingPage);
                    return;
                }

                // 各々のコンボボックスアイテム初期化
                comboController.Items.Clear();
                foreach (var controllerInfo in CGI.ControllerInfos)
                {
                    comboController.Items.Add(MainWindow.controllerNameSetting.GetControllerName(controllerInfo.No));
                }
                // Lets the drop-down open to the combo's height times the item count; for example,
                // five controllers at height 24 allow 120.
                comboController.MaxDropDownHeight = comboController.Height * comboController.Items.Count;
                comboController.SelectedIndex = CGI.GetControllerPanelIndex();
            }

            comboGroup.Items.Clear();

            // Without groups, the group radio button is disabled and the page falls back to
            // controller mode, even if isGroup had been true.
            if (CGI.GroupInfos == null || CGI.GroupInfos.Count == 0)
            {
                Utility.ChangeEnableDisable(rbGroup, false);
                isGroup = false;
            }
            else
            {
                Utility.ChangeEnableDisable(rbGroup, true);
                foreach (var groupInfo in CGI.GroupInfos)
                {
                    comboGroup.Items.Add(MainWindow.controllerNameSetting.GetGroupName(groupInfo.No));
                }
                comboGroup.SelectedIndex = CGI.GetGroupPanelIndex();
            }

            // Runs after both combos are filled, so CGI's selected controller or group is already
            // in place when the values are displayed.
            Page_LoadedAdditional();

            isConfigUpdated = true;
        }

        /// <summary>
        /// Re-applies the current mode in a fixed order: the radio button, then gridColor's
        /// DataContext, then the displayed values, which depend on that DataContext.
        /// </summary>
        private void Page_LoadedAdditional()
        {
            if (isGroup)
            {
                rbGroup.IsChecked = true;
                gridColor.DataContext = dummyOperationInfoForGroup;
            }
            else
            {
                rbController.IsChecked = true;
                gridColor.DataContext = CGI.GetControllerInfo().OperationInfo;
            }

            DispCurrentVal();
        }

        /// <summary>
        /// Runs on a user click and switches to controller mode only when the click leaves the
        /// button checked. IsChecked is a nullable bool, so the null state changes nothing.
        /// </summary>
        private void rbController_Click(object sender, RoutedEventArgs e)
        {
            var radioButton = sender as RadioButton;
            if (radioButton == null) return;

            if (radioButton.IsChecked.HasValue)
            {
                if (radioButton.IsChecked.Value)
                {
                    isGroup = false;
                    gridColor.DataContext = CGI.GetControllerInfo().OperationInfo;
                    DispCurrentVal();
                }
            }
        }
        /// <summary>
        /// Mirror of rbController_Click. It switches to group mode and binds gridColor to the dummy
        /// OperationInfo before refreshing the display.
        /// </summary>
        private void rbGroup_Click(object sender, RoutedEventArgs e)
        {
            var radioButton = sender as RadioButton;
            if (radioButton == null) return;

            if (radioButton.IsChecked.HasValue)
            {
                if (radioButton.IsChecked.Value)
                {
                    isGroup = true;
                    gridColor.DataContext = dummyOperationInfoForGroup;
                    DispCurrentVal();
                }
            }
        }

        /// <summary>
        /// Shared by sliderDimmer1 and sliderDimmer2. The circuit's power label is blanked because
        /// the last reading no longer matches the new level. The value is then snapped to the step,
        /// and anything between 0 and 5 becomes 0: 37.4 becomes 37, and 3.4 rounds to 3 and then
        /// becomes 0. Math.Round rounds halves to even, so 36.5 becomes 36.
        /// </summary>
        private void sliderDimmer_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!this.IsLoaded) return;

            var slider = sender as Slider;
            if (slider == null) return;

            Label labelPower = null;
            Label labelDimmer = null;
            if (slider.Equals(sliderDimmer1))
            {
                labelPower = labelPower1;
                labelDimmer = labelDimmer1;
            }
            else if (slider.Equals(sliderDimmer2))
            {
                labelPower = labelPower2;
                labelDimmer = labelDimmer2;
            }
            else
            {
                return;
            }

            labelPower.Content = "--";

            // 最小変化量刻みに調整
            var val = Math.Round((slider.Value - slider.Minimum) / sliderDimmerMinimumChange) * sliderDimmerMinimumChange;
            // Assigning Value raises ValueChanged again. The nested call finds the value already
            // on a step and stops, because setting an unchanged value raises no event.
            slider.Value = slider.Minimum + val;

            // 0%より大きく5%未満の値は0%にする
            if (slider.Value > 0 && slider.Value < 5)
            {
                slider.Value = 0;
            }

            // After snapping the value is whole, so the integer cast loses nothing.
            labelDimmer.Content = string.Format("{0:D}", (int)slider.Value);
        }

        /// <summary>
        /// Snaps the colour slider to multiples of 10 above its Minimum and mirrors the result in
        /// labelColor. The same re-entry through ValueChanged as for the dimmer sliders ends once
        /// the value is on a step.
        /// </summary>
        private void sliderColor_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!this.IsLoaded) return;

            var slider = sender as Slider;
            if (slider == null || labelColor == null) return;

            var val = Math.Round((slider.Value - slider.Minimum) / sliderColorMinimumChange) * sliderColorMinimumChange;
            slider.Value = slider.Minimum + val;

            labelColor.Content = string.Format("{0:D}", (int)slider.Value);
        }

        /// <summary>
        /// Zeroes both sliders first, which blanks the power labels through
        /// sliderDimmer_ValueChanged, and then sets those labels to 0 so 0 is the text that
        /// remains. In demo mode nothing is sent. Otherwise the off order goes to the selected
        /// controller or group.
        /// </summary>
        private void btnOff_Click(object sender, RoutedEventArgs e)
        {
            sliderDimmer1.Value = 0;
            sliderDimmer2.Value = 0;
            labelPower1.Content = "0";
            labelPower2.Content = "0";

            if (CommonDef.isDemoModeFlag) return;

            try
            {
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.OrderOnOff(false, isWithFade, CGI.SelectedControllerNo, CGI.SelectedGroupNo, isGroup, false);
                }
                else
                {
                    // Every lcObj call in this page is preceded by this check, so a persistent
                    // connection that was closed is reopened first.
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.OrderOnOff(false, isWithFade, CGI.SelectedControllerNo, CGI.SelectedGroupNo, isGroup);
                }
            }
            catch (Exception ex)
            {
                // A device-not-connected exception ends the handler without a message; any other
                // error is shown.
                if (Utility.IsDeviceNotConnectedException(ex)) return;
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        private void MonitorCurrentDimmer()
        {
            try
            {
                if (isGroup) return;

                var currentInfo = CGI.GetControllerInfo().CurrentInfo;
                byte dimmerHalf = 0;

                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorCurrentDimmer(out dimmerHalf, CGI.SelectedControllerNo, 1, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorCurrentDimmer(out dimmerHalf, CGI.SelectedControllerNo, 1);
                }
                currentInfo.CurrentDimmer1Half = dimmerHalf;

                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorCurrentDimmer(out dimmerHalf, CGI.SelectedControllerNo, 2, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorCurrentDimmer(out dimmerHalf, CGI.SelectedControllerNo, 2);
                }
                currentInfo.CurrentDimmer2Half = dimmerHalf;

                sliderDimmer1.Value = currentInfo.CurrentDimmer1Half / 2.0;
                sliderDimmer2.Value = currentInfo.CurrentDimmer2Half / 2.0;
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex)) return;
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// Below 5 the level jumps to 5, because sliderDimmer_ValueChanged forces values between 0
        /// and 5 to 0; a plain +1 from 0 would give 1 and snap straight back to 0. The new level is
        /// not sent here; btnDimmer_PreviewMouseUp sends it when the button is released.
        /// </summary>
        private void btnDimmerUp_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RepeatButton;
            if (button == null) return;

            Label labelPower = null;
            Slider slider = null;
            if (button.Equals(btnDimmerUp1))
            {
                labelPower = labelPower1;
                slider = sliderDimmer1;
            }
            else if (button.Equals(btnDimmerUp2))
            {
                labelPower = labelPower2;
                slider = sliderDimmer2;
            }
            else
            {
                return;
            }

            labelPower.Content = "--";

            // 5%未満からは5%に移る
            if (slider.Value < 5)
            {
                slider.Value = 5;
            }
            else
            {
                slider.Value = slider.Value + sliderDimmerMinimumChange;
            }

        }

        /// <summary>
        /// Lowers the level by one step. From 5 the result 4 is forced to 0 by
        /// sliderDimmer_ValueChanged, so the circuit drops straight to off.
        /// </summary>
        private void btnDimmerDown_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as RepeatButton;
            if (button == null) return;

            Label labelPower = null;
            Slider slider = null;
            if (button.Equals(btnDimmerDown1))
            {
                labelPower = labelPower1;
                slider = sliderDimmer1;
            }
            else if (button.Equals(btnDimmerDown2))
            {
                labelPower = labelPower2;
                slider = sliderDimmer2;
            }
            else
            {
                return;
            }

            labelPower.Content = "--";

            slider.Value = slider.Value - sliderDimmerMinimumChange;
        }

        /// <summary>
        /// Moves the colour slider up one step; the slider's own range limits the result. The value
        /// is sent when the button is released, through btnColor_PreviewMouseUp.
        /// </summary>
        private void btnColorUp_Click(object sender, RoutedEventArgs e)
        {
            sliderColor.Value = sliderColor.Value + sliderColorMinimumChange;
        }

        /// <summary>
        /// Moves the colour slider down one step; sending again waits for the button release.
        /// </summary>
        private void btnColorDown_Click(object sender, RoutedEventArgs e)
        {
            sliderColor.Value = sliderColor.Value - sliderColorMinimumChange;
        }

        /// <summary>
        /// Moves the slider to the WhiteColorTemp of the OperationInfo in the slider's DataContext,
        /// the same upper limit DispCurrentVal applies, and sends it at once without waiting for a
        /// release.
        /// </summary>
        private void btnColorTempHigh_Click(object sender, RoutedEventArgs e)
        {
            var val = ((OperationInfo)sliderColor.DataContext).WhiteColorTemp;

            sliderColor.Value = val;
            labelColor.Content = val.ToString();

            OrderCurrentColorTempWithSliderColorValue();
        }

        /// <summary>
        /// Same as btnColorTempHigh_Click, but with IncanColorTemp, the lower limit.
        /// </summary>
        private void btnColorTempLow_Click(object sender, RoutedEventArgs e)
        {
            var val = ((OperationInfo)sliderColor.DataContext).IncanColorTemp;

            sliderColor.Value = val;
            labelColor.Content = val.ToString();

            OrderCurrentColorTempWithSliderColorValue();
        }

        /// <summary>
        /// The true argument makes _backgroundWorker_DoWork call SendSettings. Clicks while a
        /// transfer runs are ignored.
        /// </summary>
        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            if (_backgroundWorker.IsBusy) return;

            _backgroundWorker.RunWorkerAsync(true);
        }

        /// <summary>
        /// The false argument makes _backgroundWorker_DoWork call RecvSettings.
        /// </summary>
        private void btnRecv_Click(object sender, RoutedEventArgs e)
        {
            if (_backgroundWorker.IsBusy) return;

            _backgroundWorker.RunWorkerAsync(false);

        }

        /// <summary>
        /// Sends the level once an up or down repeat button is released, rather than at each
        /// repeat. The circuit number is taken from which of the four buttons raised the event.
        /// </summary>
        private void btnDimmer_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            var button = sender as RepeatButton;
            if (button == null) return;

            byte circuitNo = 0;
            if (button.Equals(btnDimmerUp1) || button.Equals(btnDimmerDown1))
            {
                circuitNo = 1;
            }
            else if (button.Equals(btnDimmerUp2) || button.Equals(btnDimmerDown2))
            {
                circuitNo = 2;
            }
            else
            {
                return;
            }

            OrderCurrentDimmerWithSliderDimmerValue(circuitNo);
        }

        /// <summary>
        /// Sends circuit 1's current slider level when the mouse is released on this control.
        /// </summary>
        private void repeatButtonDimmer1_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            OrderCurrentDimmerWithSliderDimmerValue(1);
        }
        /// <summary>
        /// Sends circuit 2's current slider level when the mouse is released on this control.
        /// </summary>
        private void repeatButtonDimmer2_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            OrderCurrentDimmerWithSliderDimmerValue(2);
        }
        /// <summary>
        /// Sends one circuit's slider level and stores what was sent in CurrentInfo, where
        /// SendSettings and DispCurrentVal read it back. Circuit numbers other than 1 or 2 return
        /// without sending. On success the scene label switches to manual. On a failure other than
        /// a lost connection, 255 is stored instead, so SendSettings skips it and DispCurrentVal
        /// shows "--".
        /// </summary>
        private void OrderCurrentDimmerWithSliderDimmerValue(byte circuitNo)
        {
            var slider=sliderDimmer1;
            if (circuitNo == 1)
            {
                slider = sliderDimmer1;
            }
            else if (circuitNo == 2)
            {
                slider = sliderDimmer2;
            }
            else
            {
                return;
            }

            if (CommonDef.isDemoModeFlag) return;

            // Converts the percent on the slider to half-percent units, truncating: 37.5 becomes
            // 75 and 100 becomes 200.
            byte dimmerHalf = (byte)(slider.Value * 2);

            try
            {
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.OrderCurrentDimmer(dimmerHalf, CGI.SelectedControllerNo, circuitNo, CGI.SelectedGroupNo, isGroup, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.OrderCurrentDimmer(dimmerHalf, CGI.SelectedControllerNo, circuitNo, CGI.SelectedGroupNo, isGroup);
                }
                SetLabelScene(LC.SCENE_ID.MANUAL); // 手動シーンのベース値を変更しているため、手動シーンに自動的に切り替える
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex)) return;
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                dimmerHalf = 255; //名称なしの値が入ってきている
            }

            // Groups keep only the circuit-1 field. This matches
            // ChangeVisibilityByDimmerOutputMode, which hides the second dimmer in group mode.
            if (isGroup)
            {
                CGI.GetGroupInfo().CurrentInfo.CurrentDimmer1Half = dimmerHalf;
                return;
            }

            var currentInfo = CGI.GetControllerInfo().CurrentInfo;

            if (circuitNo == 1)
            {
                currentInfo.CurrentDimmer1Half = dimmerHalf;
            }
            else
            {
                currentInfo.CurrentDimmer2Half = dimmerHalf;
            }
        }

        private void btnColor_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            OrderCurrentColorTempWithSliderColorValue();
        }
        /// <summary>
        /// Sends the colour slider value, truncated to ushort, to the selected controller or group.
        /// It stores the sent value, or 65535 after a failure other than a lost connection, in the
        /// matching CurrentInfo for SendSettings and DispCurrentVal.
        /// </summary>
        private void OrderCurrentColorTempWithSliderColorValue()
        {
            if (CommonDef.isDemoModeFlag) return;
            ushort colorTemp = (ushort)sliderColor.Value;
            try
            {
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.OrderCurrentColorTemp(colorTemp, CGI.SelectedControllerNo, CGI.SelectedGroupNo, isGroup, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.OrderCurrentColorTemp(colorTemp, CGI.SelectedControllerNo, CGI.SelectedGroupNo, isGroup);
                }
                SetLabelScene(LC.SCENE_ID.MANUAL); // 手動シーンのベース値を変更しているため、手動シーンに自動的に切り替える
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex)) return;
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                colorTemp = 65535; //名称なしの値が入ってきている
            }

            if (isGroup)
            {
                CGI.GetGroupInfo().CurrentInfo.CurrentColorTemp = colorTemp;
                return;
            }
            CGI.GetControllerInfo().CurrentInfo.CurrentColorTemp = colorTemp;
        }

        /// <summary>
        /// Runs on the worker thread and resends the stored values from CurrentInfo: first the
        /// circuit-1 dimmer, then either the colour temperature or the circuit-2 dimmer. Label
        /// updates go through Dispatcher.Invoke because this is not the UI thread. It returns false
        /// on any exception, and true otherwise, including when nothing was sent. In demo mode only
        /// the scene label changes.
        /// </summary>
        private Boolean SendSettings()
        {
            if (CommonDef.isDemoModeFlag)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    SetLabelScene(LC.SCENE_ID.MANUAL); // 手動シーンのベース値を変更しているため、手動シーンに自動的に切り替える
                }));
                return true;
            }

            bool signalOutFlag = false;
            CurrentInfo currentInfo = null;
            OperationInfo operationInfo = null;
            // In group mode operationInfo stays null. The conditions below test isGroup first, so
            // it is never dereferenced in that case.
            if (isGroup)
            {
                currentInfo = CGI.GetGroupInfo().CurrentInfo;
            }
            else
            {
                var controllerInfo = CGI.GetControllerInfo();
                currentInfo = controllerInfo.CurrentInfo;
                operationInfo = controllerInfo.OperationInfo;
            }

            try
            {
                byte val;

                val = currentInfo.CurrentDimmer1Half;
                if (val != 255) //名称なしの値が入ってきている時は無視する
                {
                    if (MainWindow.IsIRMode)
                    {
                        MainWindow.lcirObj.OrderCurrentDimmer(val, CGI.SelectedControllerNo, 1, CGI.SelectedGroupNo, isGroup, false);
                    }
                    else
                    {
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.OrderCurrentDimmer(val, CGI.SelectedControllerNo, 1, CGI.SelectedGroupNo, isGroup);
                    }
                    signalOutFlag = true;
                }

                // Circuit 2 and the colour temperature share the second channel. Groups and
                // controllers in COLOR_TEMP mode send the colour temperature; other modes send the
                // circuit-2 dimmer. For example, an INDIVIDUAL controller with CurrentDimmer2Half
                // 120 sends 120 to circuit 2 and leaves the colour alone.
                val = currentInfo.CurrentDimmer2Half;

                var tempVal = currentInfo.CurrentColorTemp;

                if (MainWindow.IsIRMode)
                {
                    if (isGroup || operationInfo.DimmingOutputMode == LC.DIMMER_OUTPUT_MODE.COLOR_TEMP)
                    {
                        if (tempVal != 65535) //名称なしの値が入ってきている時は無視する
                        {
                            MainWindow.lcirObj.OrderCurrentColorTemp(tempVal, CGI.SelectedControllerNo, CGI.SelectedGroupNo, isGroup, false);
                            signalOutFlag = true;
                        }
                    }
                    else
                    {
                        if (val != 255) //名称なしの値が入ってきている時は無視する
                        {
                            MainWindow.lcirObj.OrderCurrentDimmer(val, CGI.SelectedControllerNo, 2, CGI.SelectedGroupNo, isGroup, false);
                            signalOutFlag = true;
                        }
                    }
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    if (isGroup || operationInfo.DimmingOutputMode == LC.DIMMER_OUTPUT_MODE.COLOR_TEMP)
                    {
                        if (tempVal != 65535) //名称なしの値が入ってきている時は無視する
                        {
                            MainWindow.lcObj.OrderCurrentColorTemp(tempVal, CGI.SelectedControllerNo, CGI.SelectedGroupNo, isGroup);
                            signalOutFlag = true;
                        }
                    }
                    else
                    {
                        if (val != 255) //名称なしの値が入ってきている時は無視する
                        {
                            MainWindow.lcObj.OrderCurrentDimmer(val, CGI.SelectedControllerNo, 2, CGI.SelectedGroupNo, isGroup);
                            signalOutFlag = true;
                        }
                    }
                }

                // The scene label changes only if at least one order went out. When every stored
                // value is 255 or 65535, the label keeps its text.
                if (signalOutFlag)
                {
                    Dispatcher.Invoke(new Action(() =>
                    {
                        SetLabelScene(LC.SCENE_ID.MANUAL); // 手動シーンのベース値を変更しているため、手動シーンに自動的に切り替える
                    }));
                }
                    
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex)) return false;
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs on the worker thread and reads the selected controller's state from the device. It
        /// always reads a controller, and rbGroup_Checked disables btnRecv in group mode. The
        /// output mode and colour limits go into OperationInfo; dimmer levels, colour temperature,
        /// power, scene and running mode go into CurrentInfo. Finally the display is refreshed on
        /// the UI thread.
        /// </summary>
        private Boolean RecvSettings()
        {
            var controllerInfo = CGI.GetControllerInfo();
            var currentInfo = controllerInfo.CurrentInfo;
            var operationInfo = controllerInfo.OperationInfo;

            // In demo mode the values are derived from the sliders instead of the device. They are
            // read inside Dispatcher.Invoke because the sliders belong to the UI thread.
            if (CommonDef.isDemoModeFlag)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    currentInfo.CurrentDimmer1Half = (byte)(sliderDimmer1.Value * 2);
                    currentInfo.CurrentPower1 = (ushort)(sliderDimmer1.Value * sliderColorMinimumChange);
                    currentInfo.CurrentDimmer2Half = (byte)(sliderDimmer1.Value * 2);
                    currentInfo.CurrentPower2 = (ushort)(sliderDimmer1.Value * sliderColorMinimumChange);
                    currentInfo.CurrentColorTemp = (ushort)sliderColor.Value;
                    DispCurrentVal();
                }));
                return true;
            }
            bool ChangeRunningModeByNoCurrentRunningMode = false;

            try
            {
                // Each value is stored as soon as its query returns. If a later query throws, the
                // fields read before it keep their new values and the rest keep their old ones.
                LC.DIMMER_OUTPUT_MODE dimmerOutputMode = LC.DIMMER_OUTPUT_MODE.INDIVIDUAL;
                byte gradation;
                byte dimmerRate;
                ChangeRunningModeByNoCurrentRunningMode = false;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorDimmerOutputMode(out dimmerOutputMode, out gradation, out dimmerRate, CGI.SelectedControllerNo, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorDimmerOutputMode(out dimmerOutputMode, out gradation, out dimmerRate, CGI.SelectedControllerNo);
                }
                operationInfo.DimmingOutputMode = dimmerOutputMode;

                byte dimmerHalf = 0;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorCurrentDimmer(out dimmerHalf, CGI.SelectedControllerNo, 1,true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorCurrentDimmer(out dimmerHalf, CGI.SelectedControllerNo, 1);
                }
                currentInfo.CurrentDimmer1Half = dimmerHalf;


                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorCurrentDimmer(out dimmerHalf, CGI.SelectedControllerNo, 2, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorCurrentDimmer(out dimmerHalf, CGI.SelectedControllerNo, 2);
                }
                currentInfo.CurrentDimmer2Half = dimmerHalf;

                // in off mode, white clolor is 0
                ushort colorTemp = 0;
                if (MainWindow.IsIRMode)
                {
                    // In IR mode colour temperatures are queried only in COLOR_TEMP output mode.
                    // Otherwise 0 is stored, and DispCurrentVal treats 0 as unknown.
                    if (operationInfo.DimmingOutputMode == LC.DIMMER_OUTPUT_MODE.COLOR_TEMP)
                    {
                        MainWindow.lcirObj.MonitorWhiteColorTemp(out colorTemp, CGI.SelectedControllerNo, true);
                    }

                }
                else
                {
                    // Outside IR mode all three colour temperatures are read, whatever the output
                    // mode.
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorWhiteColorTemp(out colorTemp, CGI.SelectedControllerNo);
                }
                operationInfo.WhiteColorTemp = colorTemp;


                colorTemp = 0;

                if (MainWindow.IsIRMode)
                {
                    if (operationInfo.DimmingOutputMode == LC.DIMMER_OUTPUT_MODE.COLOR_TEMP)
                    {
                        MainWindow.lcirObj.MonitorIncanColorTemp(out colorTemp, CGI.SelectedControllerNo, true);
                    }
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorIncanColorTemp(out colorTemp, CGI.SelectedControllerNo);
                }
                operationInfo.IncanColorTemp = colorTemp;

                colorTemp = 0;
                if (MainWindow.IsIRMode)
                {
                    if (operationInfo.DimmingOutputMode == LC.DIMMER_OUTPUT_MODE.COLOR_TEMP)
                    {
                        MainWindow.lcirObj.MonitorCurrentColorTemp(out colorTemp, CGI.SelectedControllerNo, true);
                    }
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorCurrentColorTemp(out colorTemp, CGI.SelectedControllerNo);
                }
                currentInfo.CurrentColorTemp = colorTemp;

                ushort power = 0;

                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorCurrentPower(out power, CGI.SelectedControllerNo, 1, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorCurrentPower(out power, CGI.SelectedControllerNo, 1);
                }
                currentInfo.CurrentPower1 = power;

                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorCurrentPower(out power, CGI.SelectedControllerNo, 2, true);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorCurrentPower(out power, CGI.SelectedControllerNo, 2);
                }
                currentInfo.CurrentPower2 = power;

                LC.SCENE_ID sceneId = LC.SCENE_ID.UNKNOWN;
                LC.RUNNING_MODE runningMode = LC.RUNNING_MODE.UNKNOWN;

                // Set just before the running-mode query. Only a failure from that query or after
                // it adds RUNNING_MODE_RECV_ERROR_TEXT_ADDITIONAL to the error message; earlier
                // failures show the plain message.
                ChangeRunningModeByNoCurrentRunningMode = true;
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.MonitorCurrentRunningMode(out sceneId, out runningMode, CGI.SelectedControllerNo, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.MonitorCurrentRunningMode(out sceneId, out runningMode, CGI.SelectedControllerNo);
                }
                currentInfo.CurrentSceneId = sceneId;
                currentInfo.CurrentRunningMode = runningMode;

                // DispCurrentVal touches controls, so it is marshalled to the UI thread.
                Dispatcher.Invoke(new Action(() =>
                {
                    DispCurrentVal();
                }));
            }
            catch (Exception ex)
            {
                // A lost connection returns false without a message; other errors are shown and
                // also return false.
                if (Utility.IsDeviceNotConnectedException(ex)) return false;
                string tmpErrorMessage = ex.Message;
                if (ChangeRunningModeByNoCurrentRunningMode)
                {
                    tmpErrorMessage += Environment.NewLine + Properties.Resources.RUNNING_MODE_RECV_ERROR_TEXT_ADDITIONAL;
                }
                Utility.MessageBoxShow(tmpErrorMessage, UserMessageBox.MessageKind.ERROR);
                return false;
            }

            return true;
        }

        // 現在選択されている操作情報と該当するGUIパーツの現在値を表示する
        private void DispCurrentVal()
        {
            // The colour limits come from gridColor.DataContext, so every caller binds an
            // OperationInfo first. Group mode with no group selected returns before anything
            // changes. Group mode leaves the output mode at UNKNOWN.
            CurrentInfo currentInfo = null;
            ushort colorTempMaximum = ((OperationInfo)gridColor.DataContext).WhiteColorTemp;
            ushort colorTempMinimum = ((OperationInfo)gridColor.DataContext).IncanColorTemp;
            LC.DIMMER_OUTPUT_MODE dimmerOutputMode = LC.DIMMER_OUTPUT_MODE.UNKNOWN;
            if (isGroup)
            {
                if (CGI.SelectedGroupNo == 0) return;
                currentInfo = CGI.GetGroupInfo().CurrentInfo;
            }
            else
            {
                currentInfo = CGI.GetControllerInfo().CurrentInfo;
                dimmerOutputMode = CGI.GetControllerInfo().OperationInfo.DimmingOutputMode;
            }

            ChangeVisibilityByDimmerOutputMode(dimmerOutputMode);

            // For each circuit, 255 shows "--" and leaves the slider alone; any other value is
            // halved, so 75 shows 37.5. The power label is written after the slider, because
            // moving the slider makes sliderDimmer_ValueChanged blank it.
            byte dimmerHalf = currentInfo.CurrentDimmer1Half;
            ushort power = currentInfo.CurrentPower1;
            if (dimmerHalf == 255)
            {
                labelDimmer1.Content = "--";
            }
            else
            {
                double tmpDimmer = dimmerHalf / 2.0;
                labelDimmer1.Content = tmpDimmer.ToString(); //Dimmer
                sliderDimmer1.Value = tmpDimmer; // スライダに反映
            }
            // 65535 marks a power reading as unavailable.
            if (power == 65535)
            {
                labelPower1.Content = "--";
            }
            else
            {
                labelPower1.Content = power.ToString(); //Power
            }

            dimmerHalf = currentInfo.CurrentDimmer2Half;
            power = currentInfo.CurrentPower2;
            if (dimmerHalf == 255)
            {
                labelDimmer2.Content = "--";
            }
            else
            {
                double tmpDimmer = dimmerHalf / 2.0;
                labelDimmer2.Content = tmpDimmer.ToString(); //Dimmer
                sliderDimmer2.Value = tmpDimmer; // スライダに反映
            }
            if (power == 65535)
            {
                labelPower2.Content = "--";
            }
            else
            {
                labelPower2.Content = power.ToString(); //Power
            }

            // A colour temperature of 0 or 65535 shows "----" and parks the slider at 4000, which
            // is then clamped below. RecvSettings stores 0 in IR mode when the output mode is not
            // COLOR_TEMP. Other values are clamped into the Incan-to-White range before display;
            // with limits 2700 and 6500, a stored 7000 shows 6500.
            if (currentInfo.CurrentColorTemp == 65535 || currentInfo.CurrentColorTemp == 0)
            {
                labelColor.Content = "----";
                sliderColor.Value = 4000; // スライダに反映
            }
            else
            {
                if (currentInfo.CurrentColorTemp > colorTempMaximum)
                {
                    labelColor.Content = colorTempMaximum.ToString();
                    sliderColor.Value = colorTempMaximum;
                }
                else if (currentInfo.CurrentColorTemp < colorTempMinimum)
                {
                    labelColor.Content = colorTempMinimum.ToString();
                    sliderColor.Value = colorTempMinimum;
                }
                else
                {
                    labelColor.Content = currentInfo.CurrentColorTemp.ToString(); //ColorTemp
                    sliderColor.Value = currentInfo.CurrentColorTemp; // スライダに反映
                }
            }

            // 最大値、最小値に保持
            if (sliderColor.Value > colorTempMaximum)
            {
                sliderColor.Value = colorTempMaximum;
            }
            if (sliderColor.Value < colorTempMinimum)
            {
                sliderColor.Value = colorTempMinimum;
            }

            // The output mode, scene and running mode labels are filled last, from the same mode
            // and CurrentInfo used above.
            DispDimmerOutputMode(dimmerOutputMode);
            DispCurrentSceneId(currentInfo);
            DispCurrentRunningMode(currentInfo);

        }

        // 現在値の運転状態の輝度を表示する
        private void DispCurrentSceneId(CurrentInfo currentInfo)
        {
            SetLabelScene(currentInfo.CurrentSceneId);
        }

        /// <summary>
        /// MANUAL shows its resource text. NORMAL and SCENE_1 to SCENE_6 use the enum's numeric
        /// value directly as an index into SCENE_NAMES, so the array must have an entry at each of
        /// those positions. Any other id shows "--". This is also called after successful orders,
        /// to show the manual scene without reading the device.
        /// </summary>
        private void SetLabelScene(LC.SCENE_ID sceneId)
        {
            switch (sceneId)
            {
                case LC.SCENE_ID.MANUAL:
                    labelScene.Content = Properties.Resources.MANUAL_TEXT;
                    break;
                case LC.SCENE_ID.NORMAL:
                case LC.SCENE_ID.SCENE_1:
                case LC.SCENE_ID.SCENE_2:
                case LC.SCENE_ID.SCENE_3:
                case LC.SCENE_ID.SCENE_4:
                case LC.SCENE_ID.SCENE_5:
                case LC.SCENE_ID.SCENE_6:
                    labelScene.Content = MainWindow.settings.SCENE_NAMES[(byte)sceneId];
                    break;
                default:
                    labelScene.Content = "--";
                    break;
            }
        }
        // 現在値の運転状態モードを表示する
        private void DispCurrentRunningMode(CurrentInfo currentInfo)
        {
            // The three known running modes map to resource texts; UNKNOWN and any other value
            // show "--".
            switch (currentInfo.CurrentRunningMode)
            {
                case LC.RUNNING_MODE.NORMAL:
                    labelRunningMode.Content = Properties.Resources.RUNNING_MODE0_TEXT;
                    break;
                case LC.RUNNING_MODE.SPECIFIED_SCHEDULED:
                    labelRunningMode.Content = Properties.Resources.RUNNING_MODE1_TEXT;
                    break;
                case LC.RUNNING_MODE.HUMAN_SENSOR:
                    labelRunningMode.Content = Properties.Resources.RUNNING_MODE2_TEXT;
                    break;
                default:
                    labelRunningMode.Content = "--";
                    break;
            }
        }
        /// <summary>
        /// Maps each known output mode to its resource text. In group mode DispCurrentVal passes
        /// UNKNOWN, so the label shows "--".
        /// </summary>
        private void DispDimmerOutputMode(LC.DIMMER_OUTPUT_MODE dimmerOutputMode)
        {
            switch (dimmerOutputMode)
            {
                case LC.DIMMER_OUTPUT_MODE.INDIVIDUAL:
                    labelDimmerOutputMode.Content = Properties.Resources.DIMMER_OUTPUT_MODE0_TEXT;
                    break;
                case LC.DIMMER_OUTPUT_MODE.BALANCE:
                    labelDimmerOutputMode.Content = Properties.Resources.DIMMER_OUTPUT_MODE1_TEXT;
                    break;
                case LC.DIMMER_OUTPUT_MODE.COLOR_TEMP:
                    labelDimmerOutputMode.Content = Properties.Resources.DIMMER_OUTPUT_MODE2_TEXT;
                    break;
                case LC.DIMMER_OUTPUT_MODE.DAYLIGHT:
                    labelDimmerOutputMode.Content = Properties.Resources.DIMMER_OUTPUT_MODE3_TEXT;
                    break;
                default:
                    labelDimmerOutputMode.Content = "--";
                    break;
            }
        }

        /// <summary>
        /// Hides the second dimmer first. In group mode it shows the colour grid with
        /// single-circuit captions, hides the second power display, and returns before the switch.
        /// For a controller the colour grid is hidden too, and the switch reveals the part that
        /// matches the output mode.
        /// </summary>
        private void ChangeVisibilityByDimmerOutputMode(LC.DIMMER_OUTPUT_MODE dimmerOutputMode)
        {
            gridDimmer2.Visibility = Visibility.Hidden;
            gridDimmerDisp2.Visibility = Visibility.Hidden;

            if (isGroup)
            {
                gridColor.Visibility = Visibility.Visible;
                gridColorTempDisp.Visibility = Visibility.Visible;
                lblDimmerRate1.Content = NORDERIX.MILCOSComm.Properties.Resources.DIMMER_RATE_TEXT;
                lblDimmer1.Content = Properties.Resources.DIMMER_TEXT;

                gridPowerDisp2.Visibility = Visibility.Hidden;
                return;
            }

            gridColor.Visibility = Visibility.Hidden;
            gridColorTempDisp.Visibility = Visibility.Hidden;

            // gridDimmer2 and gridColor share grid row 3, so exactly one of them should be
            // visible. UNKNOWN is treated like COLOR_TEMP, and any other value leaves both hidden.
            switch (dimmerOutputMode)
            {
                case LC.DIMMER_OUTPUT_MODE.INDIVIDUAL:
                case LC.DIMMER_OUTPUT_MODE.BALANCE:
                case LC.DIMMER_OUTPUT_MODE.DAYLIGHT:

                    gridDimmer2.Visibility = Visibility.Visible;
                    gridDimmerDisp2.Visibility = Visibility.Visible;
                    lblDimmerRate1.Content = NORDERIX.MILCOSComm.Properties.Resources.DIMMER_RATE_TEXT + Properties.Resources.CIRCUIT1_TEXT_W_BR;
                    lblDimmer1.Content = Properties.Resources.DIMMER_TEXT + Properties.Resources.CIRCUIT1_TEXT_W_BR;

                    lblPower1.Content = NORDERIX.MILCOSComm.Properties.Resources.POWER_TEXT + Properties.Resources.CIRCUIT1_TEXT_W_BR;
                    gridPowerDisp2.Visibility = Visibility.Visible;
                    break;

                case LC.DIMMER_OUTPUT_MODE.COLOR_TEMP:
                case LC.DIMMER_OUTPUT_MODE.UNKNOWN:
                    gridColor.Visibility = Visibility.Visible;
                    gridColorTempDisp.Visibility = Visibility.Visible;
                    lblDimmerRate1.Content = NORDERIX.MILCOSComm.Properties.Resources.DIMMER_RATE_TEXT;
                    lblDimmer1.Content = Properties.Resources.DIMMER_TEXT;
                    lblPower1.Content = NORDERIX.MILCOSComm.Properties.Resources.POWER_TEXT;
                    gridPowerDisp2.Visibility = Visibility.Hidden;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Runs on a background thread. It sets the overlay caption and shows the overlay through
        /// the Dispatcher, then performs the transfer. The bool results are not used here, because
        /// SendSettings and RecvSettings show their own errors.
        /// </summary>
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var worker = sender as BackgroundWorker;
            if (worker == null) return;

            bool isSend = (bool)e.Argument;

            this.Dispatcher.Invoke(new Action(() =>
            {
                if (isSend)
                {
                    lblSendRecv.Content = Properties.Resources.SENDING_TEXT;
                }
                else
                {
                    lblSendRecv.Content = Properties.Resources.RECEIVING_TEXT;
                }
            }));

            DispatchChangeSendRecvingVisibility(true);

            if (isSend)
            {
                SendSettings();
            }
            else
            {
                RecvSettings();
            }
        }

        /// <summary>
        /// RunWorkerCompleted is also raised when DoWork throws, so the overlay is removed and the
        /// controls are re-enabled in that case too.
        /// </summary>
        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            DispatchChangeSendRecvingVisibility(false);
        }

        /// <summary>
        /// Dispatcher.Invoke blocks the worker until the UI thread has applied the change, so the
        /// controls are disabled before the transfer starts.
        /// </summary>
        private void DispatchChangeSendRecvingVisibility(Boolean isVisible)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                ChangeSendRecvingVisibility(isVisible);
            }));
        }

        /// <summary>
        /// When visible, it hides Receive, disables the title, core and control grids, and shows
        /// the overlay with an indeterminate progress bar. False reverses each of these steps.
        /// </summary>
        private void ChangeSendRecvingVisibility(Boolean isVisible)
        {
            if (isVisible)
            {
                btnRecv.Visibility = Visibility.Hidden;
                Utility.ChangeEnableDisable(gridTitle, false);
                Utility.ChangeEnableDisable(gridCore, false);
                Utility.ChangeEnableDisable(gridControl, false);
                progressSendRecv.IsIndeterminate = true;
                gridSendRecving.Visibility = Visibility.Visible;
            }
            else
            {
                btnRecv.Visibility = Visibility.Visible;
                Utility.ChangeEnableDisable(gridTitle, true);
                Utility.ChangeEnableDisable(gridCore, true);
                Utility.ChangeEnableDisable(gridControl, true);
                progressSendRecv.IsIndeterminate = false;
                gridSendRecving.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Ignored before the page has loaded. It restores the controller view: the controller
        /// combo is shown only outside IR mode, and the monitor-only grid and Receive are
        /// re-enabled. Both power displays are shown, though DispCurrentVal may hide the second one
        /// again depending on the output mode.
        /// </summary>
        private void rbController_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;

            isGroup = false;
            if(MainWindow.IsIRMode)
            {
                comboController.Visibility = Visibility.Hidden;
            }
            else
            {
                comboController.Visibility=Visibility.Visible;
            }
            comboGroup.Visibility = Visibility.Hidden;

            Utility.ChangeEnableDisable(gridMonitorOnly, true);

            Utility.ChangeEnableDisable(btnRecv, true);
            gridPowerDisp1.Visibility=Visibility.Visible;
            gridPowerDisp2.Visibility=Visibility.Visible;

            gridColor.DataContext = CGI.GetControllerInfo().OperationInfo;
            DispCurrentVal();
        }

        /// <summary>
        /// The group view disables Receive and the monitor-only grid, because RecvSettings reads
        /// only a controller, and hides both power displays. gridColor is re-enabled before being
        /// bound to the dummy OperationInfo.
        /// </summary>
        private void rbGroup_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;

            isGroup = true;
            comboController.Visibility = Visibility.Hidden;
            comboGroup.Visibility = Visibility.Visible;

            Utility.ChangeEnableDisable(gridMonitorOnly, false);

            Utility.ChangeEnableDisable(btnRecv, false);
            gridPowerDisp1.Visibility = Visibility.Hidden;
            gridPowerDisp2.Visibility = Visibility.Hidden;

            Utility.ChangeEnableDisable(gridColor, true);
            gridColor.DataContext = dummyOperationInfoForGroup;
            DispCurrentVal();
        }

        #endregion イベントハンドラ

        #region 印刷
        /// <summary>
        /// Sizes gridPage to MP's page dimensions; miPrint_Click prints this same grid.
        /// </summary>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }
        /// <summary>
        /// Prints gridPage, using the text of lblTitle as the print title.
        /// </summary>
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }
        #endregion 印刷

    }
}
