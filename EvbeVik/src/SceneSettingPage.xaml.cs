/*
 * Drives a WPF page for editing one lighting scene of either a single controller or a group, and
 * for sending that scene to the device or receiving it back. The text boxes bind to the SceneInfo
 * picked by isGroup, the selected controller or group and sceneId. The static sceneInfos list must
 * be the scene list of that same target, so that sceneInfos[sceneId] and DataContext refer to one
 * scene. Selection handlers rebind DataContext, hand the scene to the max and min dimmer rules,
 * then call DisplaySceneInfo, which enables or hides rows from the human sensor mode, the dimmer
 * output mode and the illuminance settings. Send and receive run on a BackgroundWorker that
 * reaches the UI through the Dispatcher and covers the page with a progress overlay until it
 * finishes; the selection handlers, the Checked handlers and the dimmer max/min handler return
 * early until the page has loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using NORDERIX.MILCOSComm;
using NORDERIX.MILCOSUserControlLibrary;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// SceneSettingPage.xaml の相互作用ロジック
    /// </summary>
    partial class SceneSettingPage : BasePage
    {
        /// <summary>
        /// Set true once Page_Loaded has finished filling the page; nothing in this class sets it
        /// back to false.
        /// </summary>
        public bool isConfigUpdated = false;
        /// <summary>
        /// Chooses whether scene lookups, sends and the dimmer row rules use the selected group or
        /// the selected controller; rbController_Click and rbGroup_Click change it, and
        /// Page_LoadedAdditional copies it back into the radio buttons.
        /// </summary>
        private bool isGroup = false;
        /// <summary>
        /// Index of the scene being edited, taken from comboScene; it indexes both the SceneInfos
        /// lists and SCENE_NAMES, since comboScene lists the names in array order. Starts at 0, the
        /// first scene.
        /// </summary>
        private byte sceneId = 0;
        /// <summary>
        /// Static, so every instance of this page shares it. It must hold the scene list of the
        /// current target: ChangeIllumiVisibility and comboType_SelectionChanged read it, while the
        /// bound scene comes from DataContext. DisplaySceneInfo returns early while it is null.
        /// </summary>
        private static List<SceneInfo> sceneInfos;
        private Point stylusPointOld = new Point(0, 0);
        /// <summary>
        /// Keeps the base illuminance sensor tooltip from SetText so the default case of
        /// ChangeTooltipDimmerOutputModeContent can restore it.
        /// </summary>
        private string tooltipIllumiSensorDefaultContent = "";
        /// <summary>
        /// Created in the constructor only after a controller is found; btnSend_Click starts it
        /// with true for send and btnRecv_Click with false for receive.
        /// </summary>
        private BackgroundWorker _backgroundWorker;

        // Validation関係
        private static TextToMaxDimmerPercentValidationRule maxDimmerValidationRule;
        /// <summary>
        /// Both dimmer rules are static and replaced by each new page instance in
        /// AddValidationRule; every place that rebinds DataContext also sets their sceneInfo, so
        /// the max/min checks compare against the scene on screen.
        /// </summary>
        private static TextToMinDimmerPercentValidationRule minDimmerValidationRule;
        /// <summary>
        /// Set while tbDimmerMaxMin_TextChangedCore writes the opposite value into the scene, so a
        /// TextChanged raised by that write returns at once instead of recursing.
        /// </summary>
        private static volatile bool isMaxMinDimmerEditing = false;

        private const double STYLUS_MOVE_THRESHOLD = 10;
        /// <summary>
        /// Heights for gridMain chosen in Page_Loaded: the serial height in IR mode, the default
        /// height otherwise.
        /// </summary>
        private const int GRID_MAIN_DEFAULT_HEIGHT = 310;
        private const int GRID_MAIN_SERIAL_HEIGHT = 365;

        /// <summary>
        /// Builds the page in a fixed order: texts first, then validation rules, which need the
        /// XAML bindings, then the start state of the radio buttons and fade boxes, and finally the
        /// combos and worker, which need a controller.
        /// </summary>
        public SceneSettingPage()
        {
            InitializeComponent();
            SetText();
            AddValidationRule();

            // グループ関連は Visibility
            comboGroup.Visibility = Visibility.Hidden;
            // Setting IsChecked raises rbController_Checked or rbGroup_Checked, but both return at
            // once because the page is not loaded yet.
            rbController.IsChecked = !isGroup;
            rbGroup.IsChecked = isGroup;

            //初期表示
            toggleFadeIn.IsChecked = false;
            // Both fade fields start in seconds, with the seconds box visible and the minutes box
            // hidden, matching the unchecked toggles.
            tbFadeIn.Visibility = Visibility.Visible;
            tbFadeInMinute.Visibility = Visibility.Hidden;

            toggleFadeOut.IsChecked = false;
            tbFadeOut.Visibility = Visibility.Visible;
            tbFadeOutMinute.Visibility = Visibility.Hidden;

            try
            {
                // With no controller the constructor stops here: comboScene stays empty,
                // sceneInfos keeps whatever list it already held and _backgroundWorker is not
                // created; Page_Loaded then reports the configuration error outside IR mode.
                if (CGI.ControllerInfos == null || CGI.ControllerInfos.Count == 0)
                {
                    return;
                }

                // The starting list comes from the first controller in CGI.ControllerInfos, not
                // from the current selection; the selection handlers replace it later.
                ControllerInfo controllerInfo = CGI.GetControllerInfo(CGI.ControllerInfos[0].No);
                if (controllerInfo == null)
                {
                    return;
                }

                sceneInfos = controllerInfo.SceneInfos;

                // LightingControl
                comboScene.Items.Clear();
                // Item i is the name of scene i, so comboScene.SelectedIndex doubles as the scene
                // id; selecting index 0 here does not rebind anything because
                // comboScene_SelectionChanged returns before the page loads.
                for (int i = 0; i < MainWindow.settings.SCENE_NAMES.Length; ++i)
                {
                    comboScene.Items.Add(MainWindow.settings.SCENE_NAMES[i]);
                }
                comboScene.SelectedIndex = 0;

                comboHumanSensorMode.Items.Clear();
                comboHumanSensorMode.Items.Add(Properties.Resources.HUMAN_SENSOR_MODE0_TEXT);
                comboHumanSensorMode.Items.Add(Properties.Resources.HUMAN_SENSOR_MODE1_TEXT);
                comboHumanSensorMode.Items.Add(Properties.Resources.HUMAN_SENSOR_MODE2_TEXT);
                comboHumanSensorMode.Items.Add(Properties.Resources.HUMAN_SENSOR_MODE3_TEXT);

                // 送受信はNGの機能にしておき、用いる時にOKにする
                ChangeSendRecvingVisibility(false);
                // The worker reports progress but cannot be cancelled; DoWork carries out the
                // transfer and RunWorkerCompleted restores the page.
                _backgroundWorker = new BackgroundWorker()
                {
                    WorkerSupportsCancellation = false,
                    WorkerReportsProgress = true,
                };
                _backgroundWorker.DoWork += _backgroundWorker_DoWork;
                _backgroundWorker.RunWorkerCompleted += _backgroundWorker_RunWorkerCompleted;

                CreateComboType(comboType, imageType);

                // In IR mode the trend button is removed, gridControl has one column fewer and the
                // target radio buttons and combos are hidden.
                if (MainWindow.IsIRMode)
                {
                    gridBtnTrend.Visibility = Visibility.Collapsed;
                    gridControl.Columns -= 1;
                    gridTarget.Visibility = Visibility.Collapsed;
                }
                else
                {
                    gridTarget.Visibility = Visibility.Visible;
                }
                RefWidthString = "１２３４５６７８９０１２";
            }
            catch (Exception e)
            {
                // Any exception in the setup above is handed to Utility.Unuse and not rethrown, so
                // the page is still created with whatever setup finished before the throw.
                Utility.Unuse(e);
            }
        }

        /// <summary>
        /// Attaches range rules to the Text bindings declared in XAML, so it must run after
        /// InitializeComponent, and each listed box must have a Binding on Text, since GetBinding
        /// returns null otherwise. Boxes with the same limits share one rule instance, for example
        /// the fade seconds rule used by both fade in and fade out.
        /// </summary>
        private void AddValidationRule()
        {
            ValidationRule valRule;
            // The illuminance target uses the bounds 5000 and 0.
            valRule = new TextToUIntDecaValidationRule(5000, 0);
            BindingOperations.GetBinding(tbIllumi, TextBox.TextProperty).ValidationRules.Add(valRule);

            valRule = new TextToDimmerPercentValidationRule();
            BindingOperations.GetBinding(tbDimmer1, TextBox.TextProperty).ValidationRules.Add(valRule);
            BindingOperations.GetBinding(tbDimmer2, TextBox.TextProperty).ValidationRules.Add(valRule);
            BindingOperations.GetBinding(tbDimmerNone, TextBox.TextProperty).ValidationRules.Add(valRule);

            // Kept in static fields because the max and min checks need the current scene, which
            // is assigned to their sceneInfo whenever the bound scene changes.
            maxDimmerValidationRule = new TextToMaxDimmerPercentValidationRule();
            BindingOperations.GetBinding(tbDimmerMax, TextBox.TextProperty).ValidationRules.Add(maxDimmerValidationRule);

            minDimmerValidationRule = new TextToMinDimmerPercentValidationRule();
            BindingOperations.GetBinding(tbDimmerMin, TextBox.TextProperty).ValidationRules.Add(minDimmerValidationRule);

            valRule = new TextToFadeInOutSecondValidationRule();
            BindingOperations.GetBinding(tbFadeIn, TextBox.TextProperty).ValidationRules.Add(valRule);
            BindingOperations.GetBinding(tbFadeOut, TextBox.TextProperty).ValidationRules.Add(valRule);

            // The minute boxes accept whole numbers within 78 and 0.
            valRule = new TextToUIntValidationRule(78, 0);
            BindingOperations.GetBinding(tbFadeInMinute, TextBox.TextProperty).ValidationRules.Add(valRule);
            BindingOperations.GetBinding(tbFadeOutMinute, TextBox.TextProperty).ValidationRules.Add(valRule);

            // Holding time and off delay share the bounds 2550 and 0.
            valRule = new TextToUIntDecaValidationRule(2550, 0);
            BindingOperations.GetBinding(tbHumanSensorHoldingTime, TextBox.TextProperty).ValidationRules.Add(valRule);
            BindingOperations.GetBinding(tbOffDelay, TextBox.TextProperty).ValidationRules.Add(valRule);

            valRule = new TextToUIntValidationRule(255, 0);
            BindingOperations.GetBinding(tbFadeNone, TextBox.TextProperty).ValidationRules.Add(valRule);

            // Colour temperature uses the pair 5000 and 3000.
            valRule = new TextToUIntDecaValidationRule(5000, 3000);
            BindingOperations.GetBinding(tbColorTemp, TextBox.TextProperty).ValidationRules.Add(valRule);
        }

        /// <summary>
        /// Fills every label, button, tooltip and menu text from the resources of this project and
        /// of the communication library. It also rebuilds tooltipList and adds whenToolTipOpened to
        /// each tooltip in it.
        /// </summary>
        protected override void SetText()
        {
            lblTitle.Content = Properties.Resources.NORMAL_SCENE_SETTING_TEXT;
            lblControl1.Content = Properties.Resources.NORMAL_SCENE_TEXT;
            lblControl2.Content = Properties.Resources.DIMMING_CONTROL_TEXT;
            lblControl3.Content = Properties.Resources.POWER_TREND_TEXT;
            lblControl4.Content = Properties.Resources.SETTING_TEXT;

            rbController.Content = Properties.Resources.CONTROLLER_TEXT;
            rbGroup.Content = Properties.Resources.GROUP_TEXT;
            btnBack.Content = Properties.Resources.BACK_TEXT;
            lblRecv.Content = Properties.Resources.RECV_TEXT;
            lblSend.Content = Properties.Resources.SEND_TEXT;
            btnName.Content = Properties.Resources.RENAME_TEXT;
            btnNameDone.Content = Properties.Resources.RENAME_DONE_TEXT;

            lblIllumiSensor.Content = Properties.Resources.ILLUMI_SENSOR_TEXT;
            lblTargetMode.Content = Properties.Resources.TARGET_MODE_TEXT;

            lblTargetIllumi.Content = NORDERIX.MILCOSComm.Properties.Resources.TARGET_ILLUMI_TEXT;

            // The target dimmer labels carry a circuit suffix; ChangeIllumiVisibility drops it
            // from the first label for a group and puts it back for a controller.
            lblTargetDimmer1.Content = NORDERIX.MILCOSComm.Properties.Resources.TARGET_DIMMER_TEXT + NORDERIX.MILCOSComm.Properties.Resources.CIRCUIT1_TEXT_W_BR;
            lblTargetDimmer2.Content = NORDERIX.MILCOSComm.Properties.Resources.TARGET_DIMMER_TEXT + NORDERIX.MILCOSComm.Properties.Resources.CIRCUIT2_TEXT_W_BR;
            lblDimmerMax.Content = NORDERIX.MILCOSComm.Properties.Resources.DIMMER_MAX_TEXT;
            lblDimmerMin.Content = NORDERIX.MILCOSComm.Properties.Resources.DIMMER_MIN_TEXT;

            lblFadeIn.Content = NORDERIX.MILCOSComm.Properties.Resources.FADE_IN_TIME_TEXT;
            lblFadeOut.Content = NORDERIX.MILCOSComm.Properties.Resources.FADE_OUT_TIME_TEXT;
            lblHumanSensorMode.Content = NORDERIX.MILCOSComm.Properties.Resources.HUMAN_SENSOR_MODE_TEXT;
            lblDimmerNone.Content = NORDERIX.MILCOSComm.Properties.Resources.DIMMER_NONE_TEXT;
            lblHumanSensorHoldingTime.Content = NORDERIX.MILCOSComm.Properties.Resources.HUMAN_SENSOR_HOLDING_TIME_TEXT;
            lblNoneFadeTime.Content = NORDERIX.MILCOSComm.Properties.Resources.NONE_FADE_TIME_TEXT;
            lblOffDelay.Content = NORDERIX.MILCOSComm.Properties.Resources.OFF_DELAY_TIME_TEXT;
            lblColorTemp.Content = NORDERIX.MILCOSComm.Properties.Resources.COLOR_TEMP_TEXT;

            // Both fade toggles start with the seconds text; their Checked handlers switch it to
            // the minutes text.
            toggleFadeIn.Content = Properties.Resources.SECOND_TEXT;
            toggleFadeOut.Content = Properties.Resources.SECOND_TEXT;
            lblSecond2.Content = Properties.Resources.SECOND_TEXT;
            lblSecond3.Content = Properties.Resources.SECOND_TEXT;
            lblSecond4.Content = Properties.Resources.SECOND_TEXT;

            // utbTargetMode shows the illuminance text when checked and the dimming rate text when
            // unchecked.
            utbTargetMode.CheckedStr = Properties.Resources.ILLUMINANCE_TEXT;
            utbTargetMode.UncheckedStr = Properties.Resources.DIMMING_RATE_TEXT;

            miPrint.Header = Properties.Resources.PRINT_TEXT;
            miScenePrint.Header = Properties.Resources.PRINT_TEXT;

            // Saved before use so the output mode tooltip can fall back to this base text later.
            tooltipIllumiSensorDefaultContent = Properties.Resources.TOOLTIP_ILLUMI_SENSOR_BASE_TEXT;
            tooltipIllumiSensor.Content = tooltipIllumiSensorDefaultContent;
            tooltipTargetMode.Content = Properties.Resources.TOOLTIP_TARGET_MODE_TEXT;
            tooltipIllumi.Content = Properties.Resources.TOOLTIP_ILLUMI_TEXT;
            tooltipDimmer1.Content = Properties.Resources.TOOLTIP_DIMMER_TEXT;
            tooltipDimmerMax.Content = Properties.Resources.TOOLTIP_MAX_DIMMER_TEXT;
            tooltipDimmerMin.Content = Properties.Resources.TOOLTIP_MIN_DIMMER_TEXT;
            tooltipDimmer2.Content = Properties.Resources.TOOLTIP_DIMMER2_TEXT;
            tooltipFadeIn.Content = Properties.Resources.TOOLTIP_FADE_IN_TEXT;
            tooltipFadeOut.Content = Properties.Resources.TOOLTIP_FADE_OUT_TEXT;
            tooltipHumanSensorMode.Content = Properties.Resources.TOOLTIP_HUMAN_SENSOR_MODE_TEXT;
            // These tooltips join the general text and a pointer to the human sensor mode tooltip
            // with line breaks.
            tooltipDimmerNone.Content = Properties.Resources.TOOLTIP_DIMMER_TEXT + Environment.NewLine + Properties.Resources.TOOLTIP_REFER_HUMAN_SENSOR_MODE_TEXT;
            tooltipHumanSensorHoldingTime.Content = Properties.Resources.TOOLTIP_TIME10_TEXT + Environment.NewLine + Properties.Resources.TOOLTIP_HUMAN_SENSOR_HOLDING_TIME_ADD_TEXT + Environment.NewLine + Properties.Resources.TOOLTIP_REFER_HUMAN_SENSOR_MODE_TEXT;
            tooltipOffDelay.Content = Properties.Resources.TOOLTIP_TIME10_TEXT + Environment.NewLine + Properties.Resources.TOOLTIP_REFER_HUMAN_SENSOR_MODE_TEXT;
            tooltipNoneFadeTime.Content = Properties.Resources.TOOLTIP_TIME_TEXT + Environment.NewLine + Properties.Resources.TOOLTIP_REFER_HUMAN_SENSOR_MODE_TEXT;
            tooltipColorTemp.Content = Properties.Resources.TOOLTIP_COLOR_TEMP_TEXT;
            tooltipSceneName.Content = Properties.Resources.TOOLTIP_SCENE_NAME_TEXT;

            // Rebuilt on every call; the list holds the sixteen tooltips set above.
            tooltipList = new List<ToolTip>();
            tooltipList.Add(tooltipIllumiSensor);
            tooltipList.Add(tooltipTargetMode);
            tooltipList.Add(tooltipIllumi);
            tooltipList.Add(tooltipDimmer1);
            tooltipList.Add(tooltipDimmerMax);
            tooltipList.Add(tooltipDimmerMin);
            tooltipList.Add(tooltipDimmerNone);
            tooltipList.Add(tooltipDimmer2);
            tooltipList.Add(tooltipFadeIn);
            tooltipList.Add(tooltipFadeOut);
            tooltipList.Add(tooltipHumanSensorMode);
            tooltipList.Add(tooltipHumanSensorHoldingTime);
            tooltipList.Add(tooltipOffDelay);
            tooltipList.Add(tooltipNoneFadeTime);
            tooltipList.Add(tooltipColorTemp);
            tooltipList.Add(tooltipSceneName);
            foreach (ToolTip tooltip in tooltipList)
            {
                tooltip.Opened += whenToolTipOpened;
            }
        }

        /// <summary>
        /// Runs each time the page is shown. Without controllers it shows a configuration error
        /// outside IR mode, calls ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false) on
        /// MP.settingPage and navigates there; in IR mode it returns without a message. Otherwise
        /// it selects the controller type, fills the target combos and rebinds the scene through
        /// Page_LoadedAdditional.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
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

            ControllerInfo controllerInfo = CGI.GetControllerInfo();
            // Maps the controller's CntlType to the matching item of comboType.
            comboType.SelectedIndex = Utility.GetCntlTypeIndex(controllerInfo.CntlType);

            if (MainWindow.IsIRMode)
            {
                // In IR mode the target selection is hidden, so the taller layout is used and the
                // target combos are not filled.
                gridMain.Height = GRID_MAIN_SERIAL_HEIGHT;
            }
            else
            {
                gridMain.Height = GRID_MAIN_DEFAULT_HEIGHT;

                comboController.Items.Clear();
                foreach (ControllerInfo cInfo in CGI.ControllerInfos)
                {
                    comboController.Items.Add(MainWindow.controllerNameSetting.GetControllerName(cInfo.No));
                }
                // Makes the drop-down tall enough for every item at the combo's own height; with a
                // 30-unit combo and 4 controllers the limit is 120.
                comboController.MaxDropDownHeight = comboController.Height * comboController.Items.Count;
                // Items were added in CGI.ControllerInfos order, so the panel index from CGI
                // selects the matching controller name.
                comboController.SelectedIndex = CGI.GetControllerPanelIndex();

                comboGroup.Items.Clear();
                // With no groups the group radio button is disabled and the page falls back to
                // controller mode.
                if (CGI.GroupInfos == null || CGI.GroupInfos.Count == 0)
                {
                    Utility.ChangeEnableDisable(rbGroup, false);
                    isGroup = false;
                }
                else
                {
                    Utility.ChangeEnableDisable(rbGroup, true);
                    foreach (GroupInfo gInfo in CGI.GroupInfos)
                    {
                        comboGroup.Items.Add(MainWindow.controllerNameSetting.GetGroupName(gInfo.No));
                    }
                    comboGroup.SelectedIndex = CGI.GetGroupPanelIndex();
                }
            }

            // Runs after the combos are filled so that the scene lookups use the current
            // selection.
            Page_LoadedAdditional();
            isConfigUpdated = true;
        }

        /// <summary>
        /// Restores the radio button from isGroup, binds the scene of the current target at
        /// sceneId, points both dimmer rules at it and refreshes the rows. Setting IsChecked in
        /// code does not raise Click, so isGroup is not changed here.
        /// </summary>
        private void Page_LoadedAdditional()
        {
            if (isGroup)
            {
                rbGroup.IsChecked = true;
            }
            else
            {
                rbController.IsChecked = true;
            }

            // LightingControl
            SceneInfo sceneInfo = null;
            // Group and controller scene lists are both indexed by sceneId.
            if (isGroup)
            {
                sceneInfo = CGI.GetGroupInfo().SceneInfos[sceneId];
            }
            else
            {
                sceneInfo = CGI.GetControllerInfo().SceneInfos[sceneId];
            }
            this.DataContext = sceneInfo;
            maxDimmerValidationRule.sceneInfo = sceneInfo;
            minDimmerValidationRule.sceneInfo = sceneInfo;

            DisplaySceneInfo();
        }

        /// <summary>
        /// Runs on a user click; a click on an already checked button keeps IsChecked true and
        /// simply rebinds the same scene. isGroup is updated even before load, so the choice
        /// carries into Page_LoadedAdditional.
        /// </summary>
        private void rbController_Click(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb == null) return;

            if (rb.IsChecked == true)
            {
                isGroup = false;

                if (!IsLoaded) return;

                // LightingControl
                SceneInfo sceneInfo = CGI.GetControllerInfo().SceneInfos[sceneId];
                // sceneInfos is switched in rbController_Checked; this handler rebinds DataContext
                // and the two dimmer rules to the matching scene.
                this.DataContext = sceneInfo;
                maxDimmerValidationRule.sceneInfo = sceneInfo;
                minDimmerValidationRule.sceneInfo = sceneInfo;

                DisplaySceneInfo();
            }
        }

        /// <summary>
        /// Mirror of rbController_Click for groups; it reads the selected group's scene, so
        /// CGI.GetGroupInfo must return a group at this point.
        /// </summary>
        private void rbGroup_Click(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            if (rb == null) return;

            if (rb.IsChecked == true)
            {
                isGroup = true;

                if (!IsLoaded) return;

                // LightingControl
                SceneInfo sceneInfo = CGI.GetGroupInfo().SceneInfos[sceneId];
                this.DataContext = sceneInfo;
                maxDimmerValidationRule.sceneInfo = sceneInfo;
                minDimmerValidationRule.sceneInfo = sceneInfo;

                DisplaySceneInfo();
            }
        }

        /// <summary>
        /// Swaps the scene selector for the name editor and loads the current scene name into it.
        /// </summary>
        private void btnName_Click(object sender, RoutedEventArgs e)
        {
            gridScene.Visibility = Visibility.Collapsed;
            gridSceneName.Visibility = Visibility.Visible;

            // LightingControl
            string name = comboScene.Items.GetItemAt(sceneId) as string;
            if (name == null) return;

            // LightingControl
            tbSceneName.Text = name;
            // A zero-length selection at the text length puts the caret after the last character,
            // and Focus lets typing start at once.
            tbSceneName.Select(tbSceneName.Text.Length, 0);
            tbSceneName.Focus();
        }

        /// <summary>
        /// Saves the edited name into MainWindow.settings.SCENE_NAMES and rebuilds comboScene from
        /// it. Clearing the items drops the selection to -1, which comboScene_SelectionChanged
        /// ignores; selecting sceneId again rebinds the same scene. An empty text box stores an
        /// empty name.
        /// </summary>
        private void btnNameDone_Click(object sender, RoutedEventArgs e)
        {
            gridScene.Visibility = Visibility.Visible;
            gridSceneName.Visibility = Visibility.Collapsed;
            MainWindow.settings.SCENE_NAMES[sceneId] = tbSceneName.Text;

            comboScene.Items.Clear();
            for (int i = 0; i < MainWindow.settings.SCENE_NAMES.Length; ++i)
            {
                comboScene.Items.Add(MainWindow.settings.SCENE_NAMES[i]);
            }
            comboScene.SelectedIndex = sceneId;
        }

        /// <summary>
        /// 受信ボタンをクリックした時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRecv_Click(object sender, RoutedEventArgs e)
        {
            // IsBusy stops a second transfer from starting while one is running; false selects the
            // receive path in DoWork.
            if (_backgroundWorker.IsBusy) return;
            _backgroundWorker.RunWorkerAsync(false);
        }

        /// <summary>
        /// 送信ボタンをクリックした時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            // Sending first checks the whole page for validation errors, so a value flagged as
            // invalid is not sent; receiving has no such check.
            if (!Utility.IsValueValid(this))
            {
                Utility.MessageBoxShow(Properties.Resources.INVALID_VALUE_ERROR_TEXT, UserMessageBox.MessageKind.ERROR);
                return;
            }
            if (_backgroundWorker.IsBusy) return;
            // true selects the send path in DoWork.
            _backgroundWorker.RunWorkerAsync(true);
        }

        /// <summary>
        /// Runs on the worker thread, so each UI change goes through Dispatcher.Invoke, which waits
        /// for the UI thread. Sending uses the group scene without operation info for a group, or
        /// the controller scene with its OperationInfo; receiving always uses the selected
        /// controller's scene, and rbGroup_Checked disables the receive button in group mode. A
        /// failed transfer hides the overlay at once, and RunWorkerCompleted hides it again in
        /// every case.
        /// </summary>
        void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!(sender is BackgroundWorker)) return;

            // The argument set by btnSend_Click or btnRecv_Click; true means send.
            bool isSend = (bool)e.Argument;
            Dispatcher.Invoke(new Action(() =>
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
                // LightingControl
                SceneInfo sceneInfo = null;
                OperationInfo operationInfo = null;
                if (isGroup)
                {
                    sceneInfo = CGI.GetGroupInfo().SceneInfos[sceneId];
                }
                else
                {
                    ControllerInfo controllerInfo = CGI.GetControllerInfo();
                    sceneInfo = controllerInfo.SceneInfos[sceneId];
                    operationInfo = controllerInfo.OperationInfo;
                }

                // A false result ends the work without an exception, so RunWorkerCompleted shows
                // no error message for it.
                if (!SendRecv.SendSceneSettings(sceneInfo, operationInfo, sceneId, CGI.SelectedControllerNo, CGI.SelectedGroupNo, isGroup))
                {
                    DispatchChangeSendRecvingVisibility(false);
                    return;
                }
            }
            else
            {
                // LightingControl
                ControllerInfo controllerInfo = CGI.GetControllerInfo();
                SceneInfo sceneInfo = controllerInfo.SceneInfos[sceneId];
                OperationInfo operationInfo = controllerInfo.OperationInfo;

                if (!SendRecv.RecvSceneSettings(sceneInfo, operationInfo, sceneId, CGI.SelectedControllerNo))
                {
                    DispatchChangeSendRecvingVisibility(false);
                    return;
                }

                // Only the receive path redraws the rows; DisplaySceneInfoDispatch runs
                // DisplaySceneInfo on the UI thread.
                DisplaySceneInfoDispatch();
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends, whether it returned or threw, since the worker
        /// was started from a click handler. It restores the buttons and grids, clears the invalid
        /// marks on text boxes under gridMain and shows the message of any exception thrown in
        /// DoWork. Cancellation cannot be requested because WorkerSupportsCancellation is false.
        /// </summary>
        void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            DispatchChangeSendRecvingVisibility(false);

            Utility.ClearChildrenTextBoxesInvalid(gridMain);

            if (e.Cancelled)
            {
                return;
            }
            else if (e.Error != null)
            {
                Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
                return;
            }
        }

        /// <summary>
        /// Lets the worker thread switch the overlay; Invoke blocks until the UI thread has applied
        /// it.
        /// </summary>
        private void DispatchChangeSendRecvingVisibility(bool isVisible)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                ChangeSendRecvingVisibility(isVisible);
            }));
        }

        /// <summary>
        /// true covers the page during a transfer: the send and receive buttons are hidden, the
        /// title, core and control grids are disabled and an indeterminate progress bar is shown.
        /// false restores all of it. The constructor calls it with false so the page starts in the
        /// idle state.
        /// </summary>
        private void ChangeSendRecvingVisibility(bool isVisible)
        {
            if (isVisible)
            {
                btnSend.Visibility = Visibility.Hidden;
                btnRecv.Visibility = Visibility.Hidden;

                Utility.ChangeEnableDisable(gridTitle, false);
                Utility.ChangeEnableDisable(gridCore, false);
                Utility.ChangeEnableDisable(gridControl, false);

                progressSendRecv.IsIndeterminate = true;
                gridSendRecving.Visibility = Visibility.Visible;
            }
            else
            {
                btnSend.Visibility = Visibility.Visible;
                btnRecv.Visibility = Visibility.Visible;

                Utility.ChangeEnableDisable(gridTitle, true);
                Utility.ChangeEnableDisable(gridCore, true);
                Utility.ChangeEnableDisable(gridControl, true);

                progressSendRecv.IsIndeterminate = false;
                gridSendRecving.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Switches the fade-in field to minutes. When Utility.IsValueValid reports false for the
        /// seconds box, its text is parsed as a ushort; text that does not parse leaves the minutes
        /// box as it is.
        /// </summary>
        private void toggleFadeIn_Checked(object sender, RoutedEventArgs e)
        {
            ToggleButton tb = sender as ToggleButton;
            if (tb == null) return;

            tb.Content = Properties.Resources.MINUTE_TEXT;
            tbFadeIn.Visibility = Visibility.Hidden;
            tbFadeInMinute.Visibility = Visibility.Visible;

            if (!Utility.IsValueValid(tbFadeIn))
            {
                ushort iVal = 0;
                if (!ushort.TryParse(tbFadeIn.Text, out iVal))
                {
                    return;
                }
                // A seconds value of exactly three minutes gives "3"; any remainder gives "--".
                if (((iVal % CommonDef.SECONDS_PER_MINUTE) == 0))
                {
                    tbFadeInMinute.Text = (iVal / CommonDef.SECONDS_PER_MINUTE).ToString();
                }
                else
                {
                    tbFadeInMinute.Text = "--";
                }
            }
        }

        /// <summary>
        /// Switches the fade-in field back to seconds. When Utility.IsValueValid reports false for
        /// the minutes box, the "--" marker written by toggleFadeIn_Checked leads to the seconds
        /// text being parsed and written back in normal form, so "007" becomes "7"; any other text
        /// is taken as minutes and multiplied by CommonDef.SECONDS_PER_MINUTE, so "2" becomes two
        /// minutes in seconds.
        /// </summary>
        private void toggleFadeIn_Unchecked(object sender, RoutedEventArgs e)
        {
            ToggleButton tb = sender as ToggleButton;
            if (tb == null) return;

            tb.Content = Properties.Resources.SECOND_TEXT;
            tbFadeIn.Visibility = Visibility.Visible;
            tbFadeInMinute.Visibility = Visibility.Hidden;

            if (!Utility.IsValueValid(tbFadeInMinute))
            {
                ushort iVal = 0;
                if (String.Compare(tbFadeInMinute.Text, "--") == 0)
                {
                    if (!ushort.TryParse(tbFadeIn.Text, out iVal))
                    {
                        return;
                    }
                    tbFadeIn.Text = iVal.ToString();
                }
                else
                {
                    if (!ushort.TryParse(tbFadeInMinute.Text, out iVal))
                    {
                        return;
                    }
                    tbFadeIn.Text = (iVal * CommonDef.SECONDS_PER_MINUTE).ToString();
                }
            }
        }

        /// <summary>
        /// Fade-out only swaps the visible box and the toggle text; no value is converted between
        /// its seconds and minutes boxes.
        /// </summary>
        private void toggleFadeOut_Checked(object sender, RoutedEventArgs e)
        {
            ToggleButton tb = sender as ToggleButton;
            if (tb == null) return;

            tb.Content = Properties.Resources.MINUTE_TEXT;
            tbFadeOut.Visibility = Visibility.Hidden;
            tbFadeOutMinute.Visibility = Visibility.Visible;
        }

        private void toggleFadeOut_Unchecked(object sender, RoutedEventArgs e)
        {
            ToggleButton tb = sender as ToggleButton;
            if (tb == null) return;

            tb.Content = Properties.Resources.SECOND_TEXT;
            tbFadeOut.Visibility = Visibility.Visible;
            tbFadeOutMinute.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Changes only the toggle's own text between minutes and seconds; no box visibility or
        /// value is touched.
        /// </summary>
        private void toggleFadeInOut_Checked(object sender, RoutedEventArgs e)
        {
            ToggleButton tb = sender as ToggleButton;
            if (tb == null) return;

            tb.Content = Properties.Resources.MINUTE_TEXT;
        }
        private void toggleFadeInOut_Unchecked(object sender, RoutedEventArgs e)
        {
            ToggleButton tb = sender as ToggleButton;
            if (tb == null) return;

            tb.Content = Properties.Resources.SECOND_TEXT;
        }

        /// <summary>
        /// Decides the target rows for the scene at sceneInfos[sceneId]. Sensor on with an
        /// illuminance target shows the illuminance row instead of dimmer 1; sensor on with a
        /// dimming target, or sensor off, shows dimmer 1 and enables dimmer 2 only for a
        /// controller. For example, a controller in BALANCE mode with the sensor on and an
        /// illuminance target shows the illuminance row and disables dimmer 2. The target mode row
        /// is enabled only while the sensor is on.
        /// </summary>
        private void ChangeIllumiVisibility(LightingControl.DIMMER_OUTPUT_MODE dimmerOutputMode)
        {
            // 表示設定は UTBIllumiSensor_MouseLeftButtonDown でも設定するので、
            // 変更するときはそちらも確認のこと
            if (sceneInfos[sceneId].IsIllumiSensorOn)
            {
                Utility.ChangeEnableDisable(gridTargetMode, true);
                if (sceneInfos[sceneId].IsTargetModeIllumiLevel)
                {
                    gridIllumi.Visibility = Visibility.Visible;
                    gridDimmer1.Visibility = Visibility.Collapsed;
                    // The second dimmer target is editable with an illuminance target only for a
                    // single controller whose output mode is INDIVIDUAL or UNKNOWN.
                    if (!isGroup && ((dimmerOutputMode == LightingControl.DIMMER_OUTPUT_MODE.INDIVIDUAL) || (dimmerOutputMode == LightingControl.DIMMER_OUTPUT_MODE.UNKNOWN)))
                    {
                        Utility.ChangeEnableDisable(gridDimmer2, true);
                    }
                    else
                    {
                        Utility.ChangeEnableDisable(gridDimmer2, false);
                    }
                }
                else
                {
                    gridIllumi.Visibility = Visibility.Collapsed;
                    gridDimmer1.Visibility = Visibility.Visible;

                    if (isGroup)
                    {
                        lblTargetDimmer1.Content = NORDERIX.MILCOSComm.Properties.Resources.TARGET_DIMMER_TEXT;
                        Utility.ChangeEnableDisable(gridDimmer2, false);
                    }
                    else
                    {
                        lblTargetDimmer1.Content = NORDERIX.MILCOSComm.Properties.Resources.TARGET_DIMMER_TEXT + NORDERIX.MILCOSComm.Properties.Resources.CIRCUIT1_TEXT_W_BR;
                        Utility.ChangeEnableDisable(gridDimmer2, true);
                    }
                }
            }
            else
            {
                // With the sensor off the target mode cannot be changed and the dimming rate rows
                // apply, split between group and controller as in the dimming target case.
                Utility.ChangeEnableDisable(gridTargetMode, false);
                gridIllumi.Visibility = Visibility.Collapsed;
                gridDimmer1.Visibility = Visibility.Visible;

                if (isGroup)
                {
                    lblTargetDimmer1.Content = NORDERIX.MILCOSComm.Properties.Resources.TARGET_DIMMER_TEXT;
                    Utility.ChangeEnableDisable(gridDimmer2, false);
                }
                else
                {
                    lblTargetDimmer1.Content = NORDERIX.MILCOSComm.Properties.Resources.TARGET_DIMMER_TEXT + NORDERIX.MILCOSComm.Properties.Resources.CIRCUIT1_TEXT_W_BR;
                    Utility.ChangeEnableDisable(gridDimmer2, true);
                }

            }
        }

        private void rbController_Checked(object sender, RoutedEventArgs e)
        {
            // 他のイベントハンドラが登録されている場合はイベント侵入を防ぐ
            if (!IsLoaded) return;

            comboController.Visibility = System.Windows.Visibility.Visible;
            comboGroup.Visibility = System.Windows.Visibility.Hidden;

            // コントローラ指定の場合は受信ボタンを有効にする
            Utility.ChangeEnableDisable(btnRecv, true);

            // Points sceneInfos at the selected controller's scenes; rbController_Click rebinds
            // the DataContext.
            sceneInfos = CGI.GetControllerInfo().SceneInfos;
        }

        private void rbGroup_Checked(object sender, RoutedEventArgs e)
        {
            // 他のイベントハンドラが登録されている場合はイベント侵入を防ぐ
            if (!IsLoaded) return;

            comboController.Visibility = System.Windows.Visibility.Hidden;
            comboGroup.Visibility = System.Windows.Visibility.Visible;

            // グループ指定の場合は、まだ受信の対応をしていないので、
            // とりあえず受信ボタンを無効しておく
            Utility.ChangeEnableDisable(btnRecv, false);

            GroupInfo groupInfo = CGI.GetGroupInfo();
            // If no group is selected, sceneInfos keeps the previous target's list.
            if (groupInfo == null) return;

            // LightingControl
            sceneInfos = groupInfo.SceneInfos;
        }

        /// <summary>
        /// Sizes the page grid to MP.PageHeight and MP.PageWidth when the page is initialized,
        /// before it loads.
        /// </summary>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }

        /// <summary>
        /// Both boxes share one routine; the flag tells which box changed, so the opposite box is
        /// the one examined.
        /// </summary>
        void tbDimmerMax_TextChanged(object sender, TextChangedEventArgs e)
        {
            tbDimmerMaxMin_TextChangedCore(true);
        }

        void tbDimmerMin_TextChanged(object sender, TextChangedEventArgs e)
        {
            tbDimmerMaxMin_TextChangedCore(false);
        }

        /// <summary>
        /// Acts only when the opposite box has a validation error, which in WPF means its value
        /// never reached the scene. The opposite text is a percent and the scene's Half properties
        /// hold twice that, so "40" becomes 80. Editing max with min at "40" and a stored
        /// MaxDimmingRateHalf of 100 sets MinDimmingRateHalf to 80; a stored max of 60 leaves it
        /// unchanged.
        /// </summary>
        void tbDimmerMaxMin_TextChangedCore(bool isDimmerMax)
        {
            if (!IsLoaded || isMaxMinDimmerEditing) return;

            TextBox tbOpp = null; // tbOpposite (対になるテキストボックス)
            if (isDimmerMax)
            {
                tbOpp = tbDimmerMin;
            }
            else
            {
                tbOpp = tbDimmerMax;
            }

            if (Validation.GetHasError(tbOpp))
            {
                SceneInfo sceneInfo = this.DataContext as SceneInfo;
                if (sceneInfo == null) return;

                //調光率取得
                byte byVal = 0;
                if (!byte.TryParse(tbOpp.Text, out byVal))
                {
                    return;
                }

                //調光率→調光率半分
                byVal *= 2;

                //保存されている調光率と比較して範囲内の場合、保存している値を上書きする (Dataudpate)
                if (isDimmerMax)
                {
                    if (byVal <= sceneInfo.MaxDimmingRateHalf)
                    {
                        // Setting the flag around the write makes any TextChanged raised by it
                        // return early in the first line.
                        isMaxMinDimmerEditing = true;
                        sceneInfo.MinDimmingRateHalf = byVal;
                        isMaxMinDimmerEditing = false;
                    }
                }
                else
                {
                    if (byVal >= sceneInfo.MinDimmingRateHalf)
                    {
                        isMaxMinDimmerEditing = true;
                        sceneInfo.MaxDimmingRateHalf = byVal;
                        isMaxMinDimmerEditing = false;
                    }
                }
            }
        }

        /// <summary>
        /// Prints the whole page grid, named with the page title.
        /// </summary>
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }

        /// <summary>
        /// Prints the scene panel spMain. The scroll viewer is moved to its origin before printing
        /// and the previous offsets are restored afterwards. The name is the title, "_" and the
        /// selected index cast to LightingControl.SCENE_ID, which gives the member name when one is
        /// defined for that index and the number otherwise.
        /// </summary>
        private void miScenePrint_Click(object sender, RoutedEventArgs e)
        {
            //VerticalOffset
            double lastVerticalOffset = svMain.VerticalOffset;
            double lastHorizontalOffset = svMain.HorizontalOffset;

            //印刷用の表示にする
            svMain.ScrollToVerticalOffset(0);
            svMain.ScrollToHorizontalOffset(0);

            Utility.PrintVisual(spMain, lblTitle.Content + "_" + (LightingControl.SCENE_ID)comboScene.SelectedIndex);

            svMain.ScrollToVerticalOffset(lastVerticalOffset);
            svMain.ScrollToHorizontalOffset(lastHorizontalOffset);
        }

        /// <summary> 照度センサーの設定を切り替えた後に表示を更新する </summary>
        private void utbIllumiSensor_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is UserToggleButton)) return;
            // DisplaySceneInfo reads the bound scene and sceneInfos again, so the rows follow the
            // sensor toggle.
            DisplaySceneInfo();
        }

        /// <summary> 照度/調光率目標値を切り替えた後に表示を更新する </summary>
        private void utbTargetMode_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is UserToggleButton)) return;
            // DisplaySceneInfo reads the bound scene again, so the rows follow the target mode
            // toggle.
            DisplaySceneInfo();
        }

        /// <summary> 対象(照明or グループ)が変更された後に表示を更新する </summary>
        private void comboTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Shared by comboController and comboGroup. Only the combo matching isGroup is
            // handled, so a change in the hidden one is ignored. Combo indices equal list
            // positions because Page_Loaded fills each combo in list order.
            if (!IsLoaded) return;

            ComboBox comboBox = sender as ComboBox;
            if (comboBox == null) return;

            int iIndex = comboBox.SelectedIndex;
            if (iIndex < 0) return;

            if (isGroup)
            {
                if (!comboBox.Equals(comboGroup)) return;

                // With an empty group list the selection is reset to 0 and the scene is not
                // rebound.
                if (CGI.GroupInfos.Count == 0)
                {
                    CGI.SelectedGroupNo = 0;
                    return;
                }
                else
                {
                    CGI.SelectedGroupNo = CGI.GroupInfos[iIndex].No;

                    GroupInfo groupInfo = CGI.GetGroupInfo();
                    sceneInfos = groupInfo.SceneInfos; // LightingControl
                }
            }
            else
            {
                if (!comboBox.Equals(comboController)) return;

                // A controller change also moves comboType to that controller's type.
                CGI.SelectedControllerNo = CGI.ControllerInfos[iIndex].No;

                ControllerInfo controllerInfo = CGI.GetControllerInfo();
                if (controllerInfo == null) return;

                // LightingControl
                sceneInfos = controllerInfo.SceneInfos;

                comboType.SelectedIndex = Utility.GetCntlTypeIndex(controllerInfo.CntlType);
            }

            // LightingControlでは sceneIdの変更も反映する必要がある
            this.DataContext = sceneInfos[sceneId];
            // DataContext and both rules get the same scene from the list just chosen.
            maxDimmerValidationRule.sceneInfo = sceneInfos[sceneId];
            minDimmerValidationRule.sceneInfo = sceneInfos[sceneId];

            // 照度センサー以下の表示を更新する
            DisplaySceneInfo();
        }

        /// <summary>
        /// Applies the controller type chosen in comboType. After SetCntlType it enables the send,
        /// receive, scene and main grids, then reads the type back from the current controller and
        /// shows the sensor panels to match. ILLUMI_SENSOR and SENSORLESS also change data in every
        /// scene of sceneInfos, but only SENSORLESS redraws the rows at once; UNKNOWN and
        /// ILLUMI_HUMAN_SENSOR change only visibility, and unlisted types leave the panels as they
        /// were.
        /// </summary>
        private void comboType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded) return;

            ComboBox comboBox = sender as ComboBox;
            if (comboBox == null) return;

            SetCntlType(comboBox, imageType);

            // 表示の有効、無効化
            Utility.ChangeEnableDisable(gridSend, true);
            Utility.ChangeEnableDisable(gridRecv, true);
            Utility.ChangeEnableDisable(gridScene, true);
            Utility.ChangeEnableDisable(gridMain, true);

            // 機種を変更するので、センサーやビューも変わる
            ControllerInfo.CNTL_TYPE cntlType = CGI.GetControllerInfo().CntlType;
            switch (cntlType)
            {
                case ControllerInfo.CNTL_TYPE.ILLUMI_SENSOR:
                    // A controller with only an illuminance sensor cannot use occupancy control.
                    // Every scene in the current list is reset to OFF, which changes the data as
                    // well as the view.
                    foreach (SceneInfo sceneInfo in sceneInfos)
                    {
                        sceneInfo.HumanSensorMode = LightingControl.HUMAN_SENSOR_MODE.OFF;
                    }
                    spIllumiSensor.Visibility = Visibility.Visible;
                    spHumanSensor.Visibility = Visibility.Collapsed;
                    break;

                case ControllerInfo.CNTL_TYPE.UNKNOWN:
                case ControllerInfo.CNTL_TYPE.ILLUMI_HUMAN_SENSOR:
                    spIllumiSensor.Visibility = Visibility.Visible;
                    spHumanSensor.Visibility = Visibility.Visible;
                    break;

                case ControllerInfo.CNTL_TYPE.SENSORLESS:
                    // A sensorless controller loses both the illuminance sensor and occupancy
                    // control in every scene of the list, which also changes the values a later
                    // send uses.
                    foreach (SceneInfo sceneInfo in sceneInfos)
                    {
                        sceneInfo.IsIllumiSensorOn = false; // LightingControl
                        sceneInfo.HumanSensorMode = LightingControl.HUMAN_SENSOR_MODE.OFF;
                    }

                    if (DataContext != null)
                    {
                        // null check is due to this class can be called before comboScene_SelectionChanged
                        DisplaySceneInfo();
                    }


                    spIllumiSensor.Visibility = Visibility.Collapsed;
                    spHumanSensor.Visibility = Visibility.Collapsed;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Makes the chosen scene current: sceneId takes the index, and the scene of the current
        /// target is bound and passed to both dimmer rules. sceneInfos itself is not changed, since
        /// it already holds the target's list. For example, index 2 binds SceneInfos[2] of the
        /// current controller or group.
        /// </summary>
        private void comboScene_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded) return;

            ComboBox comboBox = sender as ComboBox;
            if (comboBox == null) return;

            int iIndex = comboBox.SelectedIndex;

            if (iIndex < 0) return;

            sceneId = (byte)iIndex;

            // LightingControl
            SceneInfo sceneInfo = null;

            if (isGroup)
            {
                sceneInfo = CGI.GetGroupInfo().SceneInfos[sceneId];
            }
            else
            {
                sceneInfo = CGI.GetControllerInfo().SceneInfos[sceneId];
            }

            this.DataContext = sceneInfo;
            maxDimmerValidationRule.sceneInfo = sceneInfo;
            minDimmerValidationRule.sceneInfo = sceneInfo;

            DisplaySceneInfo();
        }
        /// <summary>
        /// Redraws the rows from the bound scene's HumanSensorMode; a cleared selection, index -1,
        /// is ignored.
        /// </summary>
        private void comboHumanSensorMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded) return;

            ComboBox comboBox = sender as ComboBox;
            if (comboBox == null) return;

            int iIndex = comboBox.SelectedIndex;

            if (iIndex < 0) return;

            DisplaySceneInfo();
        }

        /// <summary>
        /// Used by the worker thread; Invoke waits until the rows have been redrawn on the UI
        /// thread.
        /// </summary>
        private void DisplaySceneInfoDispatch()
        {
            Dispatcher.Invoke(new Action(() =>
            {
                DisplaySceneInfo();
            }));
        }

        /// <summary>
        /// Recomputes which rows are enabled and what the tooltips say, from the bound scene and
        /// the output mode. It expects DataContext to hold a SceneInfo and returns while sceneInfos
        /// is null. The human sensor rows are set first, then colour temperature, then the target
        /// rows, then both tooltips.
        /// </summary>
        private void DisplaySceneInfo()
        {
            if (sceneInfos == null) return;

            SceneInfo sceneInfo = (SceneInfo)this.DataContext;

            ChangeHumanSensorModeVisivility(sceneInfo.HumanSensorMode);

            LightingControl.DIMMER_OUTPUT_MODE dimmerOutputMode = LightingControl.DIMMER_OUTPUT_MODE.UNKNOWN;
            // A group has no single output mode, so UNKNOWN is used. UNKNOWN enables the colour
            // temperature row and the second dimmer row.
            if (!isGroup)
            {
                dimmerOutputMode = CGI.GetControllerInfo().OperationInfo.DimmingOutputMode;
            }
            ChangeDimmerOutputModeVisivility(dimmerOutputMode);
            ChangeIllumiVisibility(dimmerOutputMode);

            ChangeTooltipHumanSensorModeContent(sceneInfo.HumanSensorMode);
            ChangeTooltipDimmerOutputModeContent(dimmerOutputMode);
        }

        /// <summary>
        /// Joins the base human sensor tooltip, a blank line and the text for the mode; a mode
        /// outside the four cases adds nothing after the blank line.
        /// </summary>
        private void ChangeTooltipHumanSensorModeContent(LightingControl.HUMAN_SENSOR_MODE humanSensorMode)
        {
            string str = "";

            switch (humanSensorMode)
            {
                case LightingControl.HUMAN_SENSOR_MODE.OFF:
                    str = Properties.Resources.TOOLTIP_HUMAN_SENSOR_MODE_TEXT_A;
                    break;
                case LightingControl.HUMAN_SENSOR_MODE.NORMAL:
                    str = Properties.Resources.TOOLTIP_HUMAN_SENSOR_MODE_TEXT_B;
                    break;
                case LightingControl.HUMAN_SENSOR_MODE.ENERGY_SAVE:
                    str = Properties.Resources.TOOLTIP_HUMAN_SENSOR_MODE_TEXT_C;
                    break;
                case LightingControl.HUMAN_SENSOR_MODE.LEFT_BEHIND:
                    str = Properties.Resources.TOOLTIP_HUMAN_SENSOR_MODE_TEXT_D;
                    break;
            }
            tooltipHumanSensorMode.Content = Properties.Resources.TOOLTIP_HUMAN_SENSOR_MODE_TEXT + Environment.NewLine + Environment.NewLine + str;
        }

        /// <summary>
        /// OFF disables the four occupancy rows and ENERGY_SAVE enables all four.
        /// </summary>
        private void ChangeHumanSensorModeVisivility(LightingControl.HUMAN_SENSOR_MODE humanSensorMode)
        {
            switch (humanSensorMode)
            {
                case LightingControl.HUMAN_SENSOR_MODE.OFF:
                    Utility.ChangeEnableDisable(gridDimmerNone, false);
                    Utility.ChangeEnableDisable(gridHumanSensorHoldingTime, false);
                    Utility.ChangeEnableDisable(gridNoneFadeTime, false);
                    Utility.ChangeEnableDisable(gridOffDelay, false);
                    break;
                case LightingControl.HUMAN_SENSOR_MODE.ENERGY_SAVE:
                    Utility.ChangeEnableDisable(gridDimmerNone, true);
                    Utility.ChangeEnableDisable(gridHumanSensorHoldingTime, true);
                    Utility.ChangeEnableDisable(gridNoneFadeTime, true);
                    Utility.ChangeEnableDisable(gridOffDelay, true);
                    break;
                // NORMAL and LEFT_BEHIND use every occupancy row except off delay. Only ENERGY_SAVE
                // enables off delay as well.
                default:
                    Utility.ChangeEnableDisable(gridDimmerNone, true);
                    Utility.ChangeEnableDisable(gridHumanSensorHoldingTime, true);
                    Utility.ChangeEnableDisable(gridNoneFadeTime, true);
                    Utility.ChangeEnableDisable(gridOffDelay, false);
                    break;
            }
        }

        /// <summary>
        /// Each known output mode appends its own explanation to the base text after a blank line,
        /// reading the base text from the resources again. For a group DisplaySceneInfo passes
        /// UNKNOWN, so the base text alone is shown.
        /// </summary>
        private void ChangeTooltipDimmerOutputModeContent(LightingControl.DIMMER_OUTPUT_MODE dimmerOutputMode)
        {
            switch (dimmerOutputMode)
            {
                case LightingControl.DIMMER_OUTPUT_MODE.BALANCE:
                    tooltipIllumiSensor.Content = Properties.Resources.TOOLTIP_ILLUMI_SENSOR_BASE_TEXT + Environment.NewLine + Environment.NewLine + Properties.Resources.TOOLTIP_ILLUMI_SENSOR_TEXT_BALANCE;
                    break;
                case LightingControl.DIMMER_OUTPUT_MODE.COLOR_TEMP:
                    tooltipIllumiSensor.Content = Properties.Resources.TOOLTIP_ILLUMI_SENSOR_BASE_TEXT + Environment.NewLine + Environment.NewLine + Properties.Resources.TOOLTIP_ILLUMI_SENSOR_TEXT_COLOR_TEMP;
                    break;
                case LightingControl.DIMMER_OUTPUT_MODE.DAYLIGHT:
                    tooltipIllumiSensor.Content = Properties.Resources.TOOLTIP_ILLUMI_SENSOR_BASE_TEXT + Environment.NewLine + Environment.NewLine + Properties.Resources.TOOLTIP_ILLUMI_SENSOR_TEXT_DAY_LIGHT;
                    break;
                case LightingControl.DIMMER_OUTPUT_MODE.INDIVIDUAL:
                    tooltipIllumiSensor.Content = Properties.Resources.TOOLTIP_ILLUMI_SENSOR_BASE_TEXT + Environment.NewLine + Environment.NewLine + Properties.Resources.TOOLTIP_ILLUMI_SENSOR_TEXT_INDIVIDUAL;

                    break;
                // UNKNOWN and any other mode restore the base text saved in SetText. This removes a
                // suffix left by an earlier mode.
                default:
                    tooltipIllumiSensor.Content = tooltipIllumiSensorDefaultContent;
                    break;
            }
        }

        private void ChangeDimmerOutputModeVisivility(LightingControl.DIMMER_OUTPUT_MODE dimmerOutputMode)
        {
            // Colour temperature is editable only in COLOR_TEMP mode, or for a group,
            // where the mode is UNKNOWN.
            if ((dimmerOutputMode == LightingControl.DIMMER_OUTPUT_MODE.COLOR_TEMP) || (dimmerOutputMode == LightingControl.DIMMER_OUTPUT_MODE.UNKNOWN))
            {
                Utility.ChangeEnableDisable(gridColorTemp, true);
            }
            else
            {
                Utility.ChangeEnableDisable(gridColorTemp, false);
            }
        }
    }
}
