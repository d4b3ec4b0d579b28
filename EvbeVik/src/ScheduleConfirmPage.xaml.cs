/*
 * Sends schedule-confirmation orders to a lighting controller. The step, forward and stop buttons
 * each send one order to the controller in CGI.SelectedControllerNo, through lcirObj in IR mode or
 * otherwise through lcObj over the persistent connection. The constructor runs
 * InitializeComponent, then SetText, then drops the trend button column in IR mode. Each
 * Page_Loaded checks that CGI holds controllers, sending the user to the setting page when none
 * exist, and refills the controller combo box. That combo's selection handler writes the chosen
 * controller number back into the shared CGI.SelectedControllerNo. In demo mode the buttons send
 * nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using static NORDERIX.MILCOSComm.LightingControl;
using MP = EvbeVik.MainWindow;


namespace EvbeVik
{
    /// <summary>
    /// ScheduleConfirmPage.xaml の相互作用ロジック
    /// </summary>
    internal partial class ScheduleConfirmPage : BasePage
    {
        /// <summary>
        /// Becomes true only when Page_Loaded gets past the controller check; the IR-mode early
        /// return and the redirect both leave it false. This instance field is separate from the
        /// static CommonDef.isConfigUpdated.
        /// </summary>
        public bool isConfigUpdated = false;

        /// <summary>
        /// 文字列設定
        /// </summary>
        protected override void SetText()
        {
            // タイトルと部分ボタンのテキストを設定
            lblTitle.Content = NORDERIX.MILCOSComm.Properties.Resources.CONFIRM_SCHEDULE_TEXT;

            lblControl1.Content = EvbeVik.Properties.Resources.NORMAL_SCENE_TEXT;
            lblControl2.Content = EvbeVik.Properties.Resources.DIMMING_CONTROL_TEXT;
            lblControl3.Content = EvbeVik.Properties.Resources.POWER_TREND_TEXT;
            lblControl4.Content = EvbeVik.Properties.Resources.SETTING_TEXT;

            // 戻るボタンのテキスト設定
            btnBack.Content = EvbeVik.Properties.Resources.BACK_TEXT;

            // コアの文字要素
            lblConfirmScheduleStep.Content = NORDERIX.MILCOSComm.Properties.Resources.STEP_SCHEDULE_TEXT;
            lblConfirmScheduleForward.Content = NORDERIX.MILCOSComm.Properties.Resources.FORWARD_SCHEDULE_TEXT;
            lblConfirmScheduleStop.Content = NORDERIX.MILCOSComm.Properties.Resources.STOP_CONFIRM_SCHEDULE_TEXT;

            // コンテキストメニューのテキスト(印刷)を設定
            miPrint.Header = EvbeVik.Properties.Resources.PRINT_TEXT;

            // ツールチップの文字列を設定
            tooltipConfirmScheduleStep.Content = EvbeVik.Properties.Resources.TOOLTIP_CONFIRM_SCHEDULE_STEP_TEXT;
            tooltipConfirmScheduleForward.Content = EvbeVik.Properties.Resources.TOOLTIP_CONFIRM_SCHEDULE_FORWARD_TEXT;
            tooltipConfirmScheduleStop.Content = EvbeVik.Properties.Resources.TOOLTIP_CONFIRM_SCHEDULE_STOP_TEXT;

            // tooltipListにこのページのツールチップを登録
            tooltipList = new System.Collections.Generic.List<System.Windows.Controls.ToolTip>
            {
                tooltipConfirmScheduleStep,
                tooltipConfirmScheduleForward,
                tooltipConfirmScheduleStop
            };

            // すべてのツールチップの共通動作(whenToolTipOpened)を登録
            foreach (var tooltipElem in tooltipList)
            {
                // Each call of SetText adds one more Opened subscription. The constructor calls it
                // once per page instance, so each tooltip gets whenToolTipOpened once.
                tooltipElem.Opened += new System.Windows.RoutedEventHandler(this.whenToolTipOpened);
            }
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ScheduleConfirmPage()
        {
            // Must precede SetText, because the named XAML elements it writes to are created only
            // by InitializeComponent; reversing the order would throw NullReferenceException.
            InitializeComponent();

            SetText();
            #region IR関係
            // IRなので不要
            if (MainWindow.IsIRMode) { gridBtnTrend.Visibility = Visibility.Collapsed; gridControl.Columns = gridControl.Columns - 1; }
            #endregion
        }

        /// <summary>
        /// Pageが背景にあるMainWindowにかぶせて（右下に配置して）表示されたあと実行する
        /// NOTE: MainWindowのContentにPageを入れた直後には実行できない
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires on each navigation to the page, so this check repeats every visit; a
            // null list and an empty list take the same path.
            if ((CGI.ControllerInfos == null) || (CGI.ControllerInfos.Count == 0))
            {
                #region IR関係
                // In IR mode an empty list is tolerated silently: no message, no redirect, and the
                // combo box is left as it was.
                if (MainWindow.IsIRMode) { return; }
                #endregion
                Utility.MessageBoxShow(EvbeVik.Properties.Resources.CONFIGURATION_ERROR_MESSAGE, UserMessageBox.MessageKind.ERROR);
                // 実行ボタンなどを押せなくし
                MP.settingPage.ChangeButtonsWithoutBtnUpdateConfigIsEnabled(isEnabled: false);
                // 設定ページに遷移
                NavigationService.Navigate(MP.settingPage);
                // Returning here keeps the combo code below from running after navigation has
                // already moved to the setting page with no controllers to list.
                return;
            }

            #region IR関係
            // Hidden, unlike Collapsed, keeps the grid's space in the layout, so the other
            // elements do not shift in IR mode.
            if (MainWindow.IsIRMode)
            {
                // コントローラ1台のみであるため不要
                gridTarget.Visibility = Visibility.Hidden;
            }
            else
            {
                gridTarget.Visibility = Visibility.Visible;
                // Cleared first because Loaded runs on every visit; without this each visit would
                // append the controller names again.
                comboController.Items.Clear();
                // 対象制御装置
                foreach (var c in CGI.ControllerInfos)
                {
                    // Items are added in ControllerInfos order, so combo index i always names
                    // ControllerInfos[i]. comboTarget_SelectionChanged relies on this to turn an
                    // index back into a controller number.
                    comboController.Items.Add(MainWindow.controllerNameSetting.GetControllerName(c.No));
                }
                // Sized as if each entry were as tall as the combo box itself. A 30-unit box with
                // 4 controllers allows a 120-unit drop-down, enough to list all four.
                comboController.MaxDropDownHeight = comboController.Height * comboController.Items.Count;
                comboController.SelectedIndex = CGI.GetControllerPanelIndex();
            }
            #endregion
            isConfigUpdated = true;
        }
        // 該当スケジュール実施（指定秒間段階制御、毎正秒に前進、停止の順で実行）ボタンクリック時
        private void btnConfirmScheduleStep_Click(object sender, RoutedEventArgs e)
        {
            // In demo mode the confirmation buttons return at once and change nothing, whereas the
            // ScheduleExecPage buttons record a simulated running mode.
            if (CommonDef.isDemoModeFlag) { return; }

            try
            {
                #region IR関係
                // The IR path needs no persistent connection. isBeepOff is false, so the
                // controller beeps on the order.
                if (MainWindow.IsIRMode) { MainWindow.lcirObj.ExecConfirmScheduleStep(CGI.SelectedControllerNo, isBeepOff: false); }
                else
                {
                    // Reopens the persistent connection if it is closed before the order is sent
                    // over lcObj.
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.ExecConfirmScheduleStep(controllerNo: CGI.SelectedControllerNo);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // A device-not-connected failure is dropped without a message; any other exception
                // has its message shown as an error.
                if (Utility.IsDeviceNotConnectedException(ex)) { return; }
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        // 該当スケジュール実施（毎正秒に前進）ボタンクリック時
        private void btnConfirmScheduleForward_Click(object sender, RoutedEventArgs e)
        {
            if (CommonDef.isDemoModeFlag) { return; }
            try
            {
                #region IR関係
                // Same IR-or-connection split as the step button, with the beep left on in IR
                // mode.
                if (MainWindow.IsIRMode) { MainWindow.lcirObj.ExecConfirmScheduleForward(CGI.SelectedControllerNo, isBeepOff: false); }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.ExecConfirmScheduleForward(controllerNo: CGI.SelectedControllerNo);
                }
                #endregion
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex)) { return; }
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }

        }

        // 該当スケジュール実施停止ボタンクリック時
        private void btnConfirmScheduleStop_Click(object sender, RoutedEventArgs e)
        {
            if (CommonDef.isDemoModeFlag) { return; }
            try
            {
                #region IR関係
                // The stop order takes the same path as the step and forward orders.
                if (MainWindow.IsIRMode) { MainWindow.lcirObj.ConfirmScheduleStop(CGI.SelectedControllerNo, isBeepOff: false); }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.ConfirmScheduleStop(controllerNo: CGI.SelectedControllerNo);
                }
                #endregion
            }
            catch (Exception ex)
            {
                if (Utility.IsDeviceNotConnectedException(ex)) { return; }
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// Pageが印刷できるように初期化する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // Sizes the root grid to MainWindow's page dimensions so the visual handed to
            // Utility.PrintVisual has a fixed size.
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }

        /// <summary>
        /// 印刷処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // ページをレンダリング
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }

        /// <summary>
        /// コンボボックス(TargetController)の選択変更時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores selection changes raised before the page has loaded, when the combo box may
            // not yet hold items that match ControllerInfos.
            if(!this.IsLoaded) { return; }
            var cb = sender as ComboBox; if (cb == null) { return; }
            int selectedIndex = cb.SelectedIndex;
            // SelectedIndex is -1 when nothing is selected, for example right after Items.Clear in
            // Page_Loaded clears the selection.
            if(selectedIndex < 0) { return; }

            // The index maps straight into ControllerInfos because the combo was filled in that
            // list's order; only comboController updates the selected controller.
            if (cb.Equals(comboController)) { CGI.SelectedControllerNo = CGI.ControllerInfos[selectedIndex].No; }
        }
    }
}
