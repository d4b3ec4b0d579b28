/*
 * Starts and stops schedule execution on a lighting controller. Four buttons run the current
 * schedule, run the specific-day schedule, run the human-sensor-linked mode, or stop. Each order
 * goes to CGI.SelectedControllerNo through lcirObj in IR mode, or through lcObj after the
 * persistent connection is reopened if needed. In demo mode nothing is sent; instead each button
 * writes the running mode it would cause into the CurrentInfo returned by CGI.GetControllerInfo().
 * Page_Loaded validates the controller list and fills the target combo box, whose selection writes
 * back into CGI. The constructor must run InitializeComponent before SetText.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using static NORDERIX.MILCOSComm.LightingControl;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// ScheduleExecPage.xaml の相互作用ロジック
    /// </summary>
    internal partial class ScheduleExecPage : BasePage
    {
        /// <summary>
        /// Set true only after Page_Loaded finds a non-empty controller list; both early returns
        /// leave it false. This is an instance field, distinct from the static
        /// CommonDef.isConfigUpdated.
        /// </summary>
        public bool isConfigUpdated = false;

        /// <summary>
        /// 文字列設定
        /// </summary>
        protected override void SetText()
        {
            // タイトルと部分ボタンのテキストを設定
            lblTitle.Content = NORDERIX.MILCOSComm.Properties.Resources.EXEC_SCHEDULE_TEXT;

            lblControl1.Content = EvbeVik.Properties.Resources.NORMAL_SCENE_TEXT;
            lblControl2.Content = EvbeVik.Properties.Resources.DIMMING_CONTROL_TEXT;
            lblControl3.Content = EvbeVik.Properties.Resources.POWER_TREND_TEXT;
            lblControl4.Content = EvbeVik.Properties.Resources.SETTING_TEXT;

            // 戻るボタンのテキスト設定
            btnBack.Content = EvbeVik.Properties.Resources.BACK_TEXT;

            // コアの文字要素
            lblExecSchedule.Content = NORDERIX.MILCOSComm.Properties.Resources.EXEC_CURRENT_SCHEDULE_TEXT;
            lblExecSpecificDaySchedule.Content = NORDERIX.MILCOSComm.Properties.Resources.EXEC_SPECIFIC_DAY_SCHEDULE_TEXT;
            lblStopSchedule.Content = NORDERIX.MILCOSComm.Properties.Resources.STOP_SCHEDULE_TEXT;
            lblExecSensor.Content = NORDERIX.MILCOSComm.Properties.Resources.EXEC_LINKED_WITH_HUMAN_SENSOR_TEXT;

            // コンテキストメニューのテキスト(印刷)を設定
            miPrint.Header = EvbeVik.Properties.Resources.PRINT_TEXT;

            // ツールチップの文字列を設定
            tooltipExecSchedule.Content =
                $"{EvbeVik.Properties.Resources.TOOLTIP_EXEC_SCHEDULE_TEXT}{Environment.NewLine}{Environment.NewLine}{EvbeVik.Properties.Resources.TOOLTIP_EXEC_SCHEDULE_NOTE_TEXT}";
            // Each of these tooltips is the action text, then a blank line made by two consecutive
            // NewLines, then the shared TOOLTIP_EXEC_SCHEDULE_NOTE_TEXT note.
            tooltipExecSpecificDaySchedule.Content =
                $"{EvbeVik.Properties.Resources.TOOLTIP_EXEC_SPECIFIC_DAY_SCHEDULE_TEXT}{Environment.NewLine}{Environment.NewLine}{EvbeVik.Properties.Resources.TOOLTIP_EXEC_SCHEDULE_NOTE_TEXT}";
            tooltipExecSensorSchedule.Content =
                $"{EvbeVik.Properties.Resources.TOOLTIP_EXEC_SENSOR_SCHEDULE_TEXT}{Environment.NewLine}{Environment.NewLine}{EvbeVik.Properties.Resources.TOOLTIP_EXEC_SCHEDULE_NOTE_TEXT}";
            // The stop tooltip carries only its own text, without the shared note.
            tooltipStopSchedule.Content =
                $"{EvbeVik.Properties.Resources.TOOLTIP_STOP_SCHEDULE_TEXT}";

            // tooltipListにこのページのツールチップを登録
            tooltipList = new System.Collections.Generic.List<System.Windows.Controls.ToolTip>
            {
                tooltipExecSchedule,
                tooltipExecSpecificDaySchedule,
                tooltipExecSensorSchedule,
                tooltipStopSchedule
            };

            // すべてのツールチップの共通動作(whenToolTipOpened)を登録
            foreach (var tooltipElem in tooltipList)
            {
                // One Opened subscription per tooltip per SetText call; the constructor makes that
                // call once per instance.
                tooltipElem.Opened += new System.Windows.RoutedEventHandler(this.whenToolTipOpened);
            }
        }

        /// <summary>
        /// 該当スケジュール実施ボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExecSchedule_Click(object sender, RoutedEventArgs e)
        {
            // Demo mode sets the simulated running mode to SPECIFIED_SCHEDULED and returns before
            // the try block, so no connection is opened and no order is sent.
            if (CommonDef.isDemoModeFlag) { CGI.GetControllerInfo().CurrentInfo.CurrentRunningMode = RUNNING_MODE.SPECIFIED_SCHEDULED; return; }

            try
            {
                #region IR関係
                // IR orders go through lcirObj with no connection step and the beep left on; the
                // else branch opens the persistent connection first.
                if (MainWindow.IsIRMode) { MainWindow.lcirObj.ExecSchedule(CGI.SelectedControllerNo, isBeepOff: false); }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.ExecSchedule(controllerNo: CGI.SelectedControllerNo);
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Only device-not-connected failures pass silently; every other exception is
                // reported with its message.
                if (Utility.IsDeviceNotConnectedException(ex)) { return; }
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// 指定日対応スケジュール実施ボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExecSpecificDaySchedule_Click(object sender, RoutedEventArgs e)
        {
            // Demo mode records the same SPECIFIED_SCHEDULED value as the current-schedule button,
            // so in demo the two buttons leave the same running mode.
            if (CommonDef.isDemoModeFlag) { CGI.GetControllerInfo().CurrentInfo.CurrentRunningMode = RUNNING_MODE.SPECIFIED_SCHEDULED; return; }
            try
            {
                #region IR関係
                if (MainWindow.IsIRMode) { MainWindow.lcirObj.ExecSpecificDaySchedule(CGI.SelectedControllerNo, isBeepOff: false); }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.ExecSpecificDaySchedule(controllerNo: CGI.SelectedControllerNo);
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
        /// 人感スケジュール実施ボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExecSensor_Click(object sender, RoutedEventArgs e)
        {
            // Demo mode records HUMAN_SENSOR as the simulated running mode.
            if (CommonDef.isDemoModeFlag) { CGI.GetControllerInfo().CurrentInfo.CurrentRunningMode = RUNNING_MODE.HUMAN_SENSOR; return; }

            try
            {
                #region IR関係
                if (MainWindow.IsIRMode) { MainWindow.lcirObj.ExecLinkedWithHumanSensor(CGI.SelectedControllerNo, isBeepOff: false); }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.ExecLinkedWithHumanSensor(controllerNo: CGI.SelectedControllerNo);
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
        /// スケジュール実施停止ボタンクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnStopSchedule_Click(object sender, RoutedEventArgs e)
        {
            // Stopping in demo mode puts the simulated running mode back to NORMAL.
            if (CommonDef.isDemoModeFlag) { CGI.GetControllerInfo().CurrentInfo.CurrentRunningMode = RUNNING_MODE.NORMAL; return; }

            try
            {
                #region IR関係
                if (MainWindow.IsIRMode) { MainWindow.lcirObj.StopSchedule(CGI.SelectedControllerNo, isBeepOff: false); }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.StopSchedule(controllerNo: CGI.SelectedControllerNo);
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
        /// コンストラクタ
        /// </summary>
        public ScheduleExecPage()
        {
            // Named XAML elements exist only after this call, which is why SetText follows it.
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
            // Repeated on each Loaded, which fires at every navigation to the page; a null list
            // and an empty list take the same path.
            if ((CGI.ControllerInfos == null) || (CGI.ControllerInfos.Count == 0))
            {
                #region IR関係
                // IR mode returns quietly without the error message or redirect, leaving
                // isConfigUpdated false.
                if (MainWindow.IsIRMode) { return; }
                #endregion
                // Outside IR mode the user is warned. The setting page's buttons are then switched
                // off through ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false) before
                // navigating there.
                Utility.MessageBoxShow(EvbeVik.Properties.Resources.CONFIGURATION_ERROR_MESSAGE, UserMessageBox.MessageKind.ERROR);
                // 実行ボタンなどを押せなくし
                MP.settingPage.ChangeButtonsWithoutBtnUpdateConfigIsEnabled(isEnabled: false);
                // 設定ページに遷移
                NavigationService.Navigate(MP.settingPage);
                return;
            }

            #region IR関係
            // Hidden keeps the target grid's layout space, so the button positions stay the same.
            if (MainWindow.IsIRMode)
            {
                // コントローラ1台のみであるため不要
                gridTarget.Visibility = Visibility.Hidden;
            }
            else
            {
                gridTarget.Visibility = Visibility.Visible;
                // Clearing before refilling avoids duplicate names on repeat visits. It also
                // clears the selection, which raises SelectionChanged with index -1, and the
                // handler ignores that index.
                comboController.Items.Clear();
                // 対象制御装置
                foreach (var c in CGI.ControllerInfos)
                {
                    // Filled in ControllerInfos order so that the combo index and the list index
                    // agree.
                    comboController.Items.Add(MainWindow.controllerNameSetting.GetControllerName(c.No));
                }
                // A combo 25 units high with 3 controllers gets a 75-unit drop-down, the height of
                // all entries if each is as tall as the box.
                comboController.MaxDropDownHeight = comboController.Height * comboController.Items.Count;
                // The initial selection comes from CGI.GetControllerPanelIndex(); an index of -1
                // would leave the box with no selection.
                comboController.SelectedIndex = CGI.GetControllerPanelIndex();
            }
            #endregion
            // Reached only after a non-empty controller list, in both IR and non-IR mode.
            isConfigUpdated = true;
        }

        /// <summary>
        /// Pageが印刷できるように初期化する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // Fixes the root grid to MainWindow's page size so printing renders it at that size.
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
            // Changes raised before the page has loaded are skipped.
            if (!this.IsLoaded) { return; }
            var cb = sender as ComboBox; if (cb == null) { return; }
            int selectedIndex = cb.SelectedIndex;
            // -1 means no selection, as right after Items.Clear.
            if (selectedIndex < 0) { return; }

            // The index is used directly on ControllerInfos, which is valid because the combo was
            // filled from that list in order.
            if (cb.Equals(comboController)) { CGI.SelectedControllerNo = CGI.ControllerInfos[selectedIndex].No; }
        }
    }
}
