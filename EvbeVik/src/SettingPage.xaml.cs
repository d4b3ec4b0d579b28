/*
 * Drives the settings menu page: each setting button navigates to a page read from MainWindow,
 * while the update-configuration button runs Utility.GetConfig on a BackgroundWorker. The
 * constructor sets the localized texts, wires up the worker, and sizes the row and column grids to
 * the buttons left visible. IR mode hides the update-configuration row and the trend button, and
 * swaps the network labels for communication ones. A configuration run goes through a confirm
 * dialog, then disables the buttons; the worker shows the busy overlay through the dispatcher,
 * fetches the configuration, re-enables the buttons and, on success, navigates to the network
 * page. The completed handler then hides the overlay and reports any exception.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

using NORDERIX.MILCOSComm;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// 設定画面
    /// </summary>
    internal partial class SettingPage : BasePage
    {
        /// <summary>
        /// A single worker is created in the constructor and reused for every configuration run,
        /// and IsBusy keeps two runs from overlapping.
        /// </summary>
        private BackgroundWorker _backgroundWorker;
        /// <summary>
        /// The nine setting rows in display order; the constructor uses this list only to count how
        /// many rows are visible.
        /// </summary>
        private List<System.Windows.Controls.Grid> settingGridList;
        
        /// <summary>
        /// 設定ページのコンストラクタ
        /// </summary>
        public SettingPage()
        {
            InitializeComponent();
            SetText(); // 文字列の設定を行う。
            // Calling this with false enables the title, core and control grids and collapses the
            // busy overlay, so the page starts idle whatever the XAML sets.
            ChangeSendRecvingVisibility(false); // 送受信中であることを伝える表示を消す。
            try
            {
                _backgroundWorker = new BackgroundWorker();
                _backgroundWorker.WorkerSupportsCancellation = false;
                _backgroundWorker.WorkerReportsProgress = true;
                _backgroundWorker.DoWork += _backgroundWorker_DoWork;
                // Both handlers must be attached before the first RunWorkerAsync. DoWork runs on a
                // pool thread, while the completed handler is raised on the UI thread that started
                // the worker.
                _backgroundWorker.RunWorkerCompleted += _backgroundWorker_RunWorkerCompleted;

                // 行数の設定
                settingGridList = new List<Grid> { gridSceneSetting, gridScheduleSetting, gridOperationSetting, gridSettingData, 
                                                   gridWirelessSetting, gridNetworkSetting, gridUpdateConfig, gridRename, gridAppSetting };

                // This must be settled before the count below, because the count reads each row's
                // Visibility.
                if (MainWindow.IsIRMode)
                {
                    this.gridUpdateConfig.Visibility = Visibility.Collapsed;
                }
                else
                {
                    this.gridUpdateConfig.Visibility = Visibility.Visible;
                }

                // 行数を決める。
                int rowCount = 0;
                foreach (Grid grid in this.settingGridList)
                {
                    if (grid.Visibility == Visibility.Visible)
                    {
                        rowCount++;
                    }
                }
                // Only rows whose Visibility is Visible are counted, and the collapsed row takes no
                // cell. In IR mode this gives 8 of the 9 rows; otherwise it gives 9.
                this.uniformGridCore.Rows = rowCount;
            }
            catch (Exception ex)
            {
                // Any exception during setup is swallowed and the constructor returns at once, so
                // the IR-mode trend-button adjustment below is skipped as well.
                Utility.Unuse(ex);
                return;
            }
            if (MainWindow.IsIRMode)
            {
                gridBtnTrend.Visibility = Visibility.Collapsed;
                // The collapsed trend button takes no cell, so dropping one column keeps the
                // remaining control buttons filling the grid without a gap; for example, four
                // columns become three for the scene, dimming and setting buttons.
                gridControl.Columns = gridControl.Columns - 1;
            }
        }

        /// <summary>
        /// 文字列の設定を行う。
        /// </summary>
        protected override void SetText()
        {
            // string 編集対象
            lblTitle.Content = Properties.Resources.SETTING_TEXT;

            // コントロールボタン（StackPanel）
            lblControl1.Content = Properties.Resources.NORMAL_SCENE_TEXT;
            lblControl2.Content = Properties.Resources.DIMMING_CONTROL_TEXT;
            lblControl3.Content = Properties.Resources.POWER_TREND_TEXT;
            lblControl4.Content = Properties.Resources.SETTING_TEXT;

            // 設定関連のボタン（StackPanel）
            lblScheduleSetting.Content = Properties.Resources.SCHEDULE_SETTING_TEXT;
            lblSceneSetting.Content = Properties.Resources.NORMAL_SCENE_SETTING_TEXT;
            lblDetailedSetting.Content = Properties.Resources.OPERATION_SETTING_TEXT;
            lblSettingData.Content = Properties.Resources.SETTING_DATA_MANAGEMENT_TEXT;
            lblUpdateConfig.Content = Properties.Resources.UPDATE_CONFIGURATION_TEXT;
            lblRename.Content = Properties.Resources.RENAME_TEXT;
            lblSoftwareSetting.Content = Properties.Resources.SOFTWARE_SETTINGS_TEXT;
            lblWirelessSetting.Content = Properties.Resources.WIRELESS_SETTING_TEXT;

            // Label of the busy overlay, which is shown only while
            // ChangeSendRecvingVisibility(true) is in effect.
            lblSendRecv.Content = Properties.Resources.UPDATING_TEXT;

            this.miPrint.Header = Properties.Resources.PRINT_TEXT;

            // ツールチップ
            this.tooltipSceneSetting.Content = Properties.Resources.TOOLTIP_SCENE_SETTING_TEXT;
            this.tooltipSchedule.Content = Properties.Resources.TOOLTIP_SCHEDULE_TEXT;
            this.tooltipOperationSetting.Content = Properties.Resources.TOOLTIP_OPERATION_SETTING_TEXT;
            this.tooltipUpdateConfig.Content = Properties.Resources.TOOLTIP_UPDATE_CONFIG_TEXT;

            // In IR mode the setting-data and rename tooltips use their IR and group texts; the
            // setting-data tooltip is assigned again with the same choice further down.
            if (MainWindow.IsIRMode)
            {
                this.tooltipSettingData.Content = Properties.Resources.TOOLTIP_SETTING_DATA_TEXT_IR;
                this.tooltipRename.Content = Properties.Resources.TOOLTIP_RENAME_TEXT_GROUP;
            }
            else
            {
                this.tooltipSettingData.Content = Properties.Resources.TOOLTIP_SETTING_DATA_TEXT;
                this.tooltipRename.Content = Properties.Resources.TOOLTIP_RENAME_TEXT;
            }

            this.tooltipSoftwareSetting.Content = Properties.Resources.TOOLTIP_SOFTWARE_SETTINGS_TEXT;
            this.tooltipWirelessSetting.Content = Properties.Resources.TOOLTIP_WIRELESS_SETTING_TEXT;

            // ツールチップをタッチして出てきたツールチップをタップしても効果ない対策
            tooltipList = new List<ToolTip>
            {
                tooltipSceneSetting, tooltipSchedule, tooltipOperationSetting, tooltipSettingData, tooltipUpdateConfig, 
                tooltipNetworkSetting, tooltipRename, tooltipSoftwareSetting, tooltipWirelessSetting
            };
            // Each of the nine tooltips gets whenToolTipOpened attached once per SetText call, so
            // calling SetText again would attach the handler a second time.
            foreach (ToolTip tooltip in this.tooltipList)
            {
                tooltip.Opened += whenToolTipOpened;
            }

            // IR mode relabels the network row as communication settings, matching
            // btnNetworkSetting_Click, which sends IR mode to the communication page.
            if (MainWindow.IsIRMode)
            {
                this.tooltipSettingData.Content = Properties.Resources.TOOLTIP_SETTING_DATA_TEXT_IR;
                lblNetworkSetting.Content = Properties.Resources.COMMUNICATION_SETTING_TEXT;
                tooltipNetworkSetting.Content = Properties.Resources.TOOLTIP_COMMUNICATION_SETTING_TEXT;
            }
            else
            {
                this.tooltipSettingData.Content = Properties.Resources.TOOLTIP_SETTING_DATA_TEXT;
                lblNetworkSetting.Content = Properties.Resources.NETWORK_SETTING_TEXT;
                tooltipNetworkSetting.Content = Properties.Resources.TOOLTIP_NETWORK_SETTING_TEXT;
            }
        }

        /// <summary>
        /// スケジュール設定ボタンを押したときの処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void btnSchedule_Click(object sender, RoutedEventArgs e)
        {
            // Each target page is read from a static member of MainWindow (aliased MP) rather than
            // created here.
            this.NavigationService.Navigate(MP.scheduleSettingPage);
        }

        /// <summary>
        /// 設定ボタン（シーン切り替え設定用）を押したときの処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void btnSceneSetting_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(MP.sceneSettingPage); // 通常時の画面へ
        }

        /// <summary>
        /// 操作時の設定ボタンを押したときの処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void btnOperationSetting_Click(object sender, RoutedEventArgs e)
        {
            // Returns without navigating when the event was not raised by a Button, unlike the
            // other navigation handlers, which ignore the sender.
            if (!(sender is Button)) { return; }
            this.NavigationService.Navigate(MP.operationSettingPage); // 操作時の設定画面へ
        }

        /// <summary>
        /// 通信設定ボタンを押したときの処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void btnNetworkSetting_Click(object sender, RoutedEventArgs e)
        {
            // One button has two targets: IR mode goes to the communication page, otherwise the
            // network page, matching the label chosen in SetText.
            if (MainWindow.IsIRMode)
            {
                this.NavigationService.Navigate(MP.communicationPage); // 通信設定ページへ
            }
            else
            {
                this.NavigationService.Navigate(MP.networkPage); // ネットワーク設定ページへ
            }
        }

        /// <summary>
        /// 設定情報送信ボタンを押したときの処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void btnUpdateConfig_Click(object sender, RoutedEventArgs e)
        {
            // In demo mode the button does nothing at all: no confirmation and no worker run.
            if (CommonDef.isDemoModeFlag) { return; }// デモ判定

            // バックグラウンドの処理がビジーな間は何もしない。
            if (this._backgroundWorker.IsBusy) { return; } 

            // 設定情報送信前の最終確認のメッセージボックスを表示する。
            // 設定情報送信確認のメッセージボックスでNOを押したときは何もしない。
            if (Utility.MessageBoxShow(Properties.Resources.CONFIG_UPDATE_CONFIRM_MESSAGE, 
                UserMessageBox.MessageKind.CONFIRM) != UserMessageBox.ButtonResult.OK) { return; }
            // The buttons are disabled before the worker starts so nothing can navigate away
            // during the fetch; DoWork or the completed handler turns them back on.
            ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false); // 設定情報送信ボタン以外を送受信中にする。
            // The IsBusy check above matters because RunWorkerAsync throws
            // InvalidOperationException while the worker is still running.
            _backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// 名称変更ボタンを押したときの処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void btnRename_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(MP.renamePage); // 名称変更ページへ
        }

        /// <summary>
        /// ソフトウェア設定ボタンを押したときの処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void btnSoftwareSetting_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(MP.softwareSettingsPage); // ソフトウェア設定ページへ
        }

        /// <summary>
        /// ワイヤレス設定ボタンを押したときの処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void btnWirelessSetting_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(MP.wirelessSettingPage); // ワイヤレス設定ページへ
        }

        /// <summary>
        /// 設定情報の取得（送信）のバックグラウンド処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!(sender is BackgroundWorker)) { return; }

            // This runs on the worker thread, so UI changes go through Dispatcher.Invoke, which
            // waits until the UI thread has shown the overlay.
            DispatchChangeSendRecvingVisibility(true); // 送受信中であることを伝える表示をする。

            // GetConfig blocks this worker thread for the whole fetch, and its status selects one
            // of the three cases below. An exception thrown here skips the switch and arrives as
            // e.Error in the completed handler.
            LightingControl.CONTROLLER_MONITOR_STATUS returnValue = Utility.GetConfig();
            switch (returnValue)
            {
                // 設定情報の取得処理正常終了
                case LightingControl.CONTROLLER_MONITOR_STATUS.SUCCESS:
                    // On success the buttons are re-enabled first, and then navigation to the
                    // network page is marshalled to the UI thread, because NavigationService
                    // belongs to that thread.
                    DispatchChangeButtonsIsEnabled(true);
                    this.Dispatcher.Invoke((Action)(() =>
                        {
                            this.NavigationService.Navigate(MP.networkPage); // ネットワーク設定ページへ
                        }));
                    return;

                // その他の結果
                default:
                   // Every path re-enables the buttons. An exception from GetConfig skips this
                   // switch, so the completed handler re-enables them then.
                   DispatchChangeButtonsIsEnabled(true);
                   break;

                // 設定取得中にエラー発生
                case LightingControl.CONTROLLER_MONITOR_STATUS.CONFIG_ERROR:
                    // CONFIG_ERROR re-enables the buttons and also shows the configuration error
                    // message; the default case re-enables them without a message.
                    DispatchChangeButtonsIsEnabled(true);
                    Utility.MessageBoxShow(Properties.Resources.CONFIGURATION_ERROR_MESSAGE, UserMessageBox.MessageKind.ERROR);
                    return;
            }
        }

        /// <summary>
        /// 設定情報取得（送信）ボタン以外のボタンの送受信中許可の変更
        /// </summary>
        /// <param name="isEnabled">送受信中であるか否か</param>
        public void ChangeButtonsWithoutBtnUpdateConfigIsEnabled(bool isEnabled)
        {
            // 制御ボタン
            this.gridControl.IsEnabled = isEnabled;
            // gridControl is disabled as a whole as well as its buttons one by one, so both must
            // be true again for the control buttons to respond. btnUpdateConfig itself is not in
            // this list.
            this.btnScene.IsEnabled = isEnabled;
            this.btnDimmer.IsEnabled = isEnabled;
            this.btnTrend.IsEnabled = isEnabled;
            this.btnSetting.IsEnabled = isEnabled;

            // 設定関連のボタン（設定情報の取得（送信）ボタン以外の設定）
            this.btnSchedule.IsEnabled = isEnabled;
            this.btnSceneSetting.IsEnabled = isEnabled;
            this.btnNetworkSetting.IsEnabled = isEnabled;
            this.btnOperationSetting.IsEnabled = isEnabled;
            this.btnSettingData.IsEnabled = isEnabled;
            this.btnWirelessSetting.IsEnabled = isEnabled;
            this.btnRename.IsEnabled = isEnabled;
            this.btnSoftwareSetting.IsEnabled = isEnabled;
        }

        /// <summary>
        /// 設定情報取得（送信）ボタン以外のボタンの送受信中許可の変更
        /// </summary>
        /// <param name="isEnabled">送受信中であるか否か</param>
        private void DispatchChangeButtonsIsEnabled(bool isEnabled)
        {
            // Invoke is synchronous, so the worker continues only after the buttons have changed;
            // when called on the UI thread, it runs the action directly.
            this.Dispatcher.Invoke((Action)(() =>
            {
                ChangeButtonsWithoutBtnUpdateConfigIsEnabled(isEnabled);
            }));
        }

        /// <summary>
        /// 設定情報取得（送信）ボタンのバックグラウンド処理が終了したときの処理
        /// </summary>
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread and hides the overlay first on every outcome, before the error
            // check.
            DispatchChangeSendRecvingVisibility(false); // 送受信中であることを伝える表示を消す。
            if (e.Cancelled) { return; } // キャンセル処理を施してないので、キャンセルされることはない。
            // An exception from DoWork, such as one from GetConfig, lands here. The buttons are
            // re-enabled because DoWork never reached its own re-enable call, and the exception
            // message is shown as an error.
            if (e.Error != null)
            {
                ChangeButtonsWithoutBtnUpdateConfigIsEnabled(true);
                Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR); // エラー時のメッセージ
                return;
            }
        }
                
        /// <summary>
        /// 送受信中とわかるような画面の表示・非表示の切り替え
        /// </summary>
        /// <param name="isVisible">true:送受信中であることを伝える表示する。false:送受信中であることを伝える表示しない。</param>
        private void DispatchChangeSendRecvingVisibility(bool isVisible)
        {
            // Lets DoWork toggle the overlay from off the UI thread; the completed handler also
            // uses it, from the UI thread.
            this.Dispatcher.Invoke((Action)(() =>
            {
                ChangeSendRecvingVisibility(isVisible);
            }));
        }

        /// <summary>
        /// 送受信中とわかるような画面の表示・非表示の切り替え
        /// </summary>
        /// <param name="isVisible">true:送受信中であることを伝える表示する。false:送受信中であることを伝える表示しない。</param>
        private void ChangeSendRecvingVisibility(bool isVisible)
        {
            // Disabling the title, core and control grids blocks all input behind the overlay, and
            // false restores all three. This is separate from the per-button states set by
            // ChangeButtonsWithoutBtnUpdateConfigIsEnabled.
            if (isVisible)
            {
                Utility.ChangeEnableDisable(gridTitle, false);
                Utility.ChangeEnableDisable(gridCore, false);
                Utility.ChangeEnableDisable(gridControl, false);
                // The indeterminate animation runs only while the overlay is visible and is
                // switched off when it is hidden.
                progressSendRecv.IsIndeterminate = true;
                gridSendRecving.Visibility = Visibility.Visible;
            }
            else
            {
                Utility.ChangeEnableDisable(gridTitle, true);
                Utility.ChangeEnableDisable(gridCore, true);
                Utility.ChangeEnableDisable(gridControl, true);
                progressSendRecv.IsIndeterminate = false;
                gridSendRecving.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// サイズを調整
        /// </summary>
        /// <param name="sender">発火元</param>
        /// <param name="e">引数</param>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // Fixes the page grid to MainWindow's page size when the page is initialized, so the
            // layout does not depend on its content.
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }

        /// <summary>
        /// 印刷ボタン。一応オーバーライドしている。
        /// </summary>
        /// <param name="sender">発火元</param>
        /// <param name="e">引数</param>
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // Prints the page grid and passes along the title text, which SetText set to the
            // settings string.
            Utility.PrintVisual(gridPage, this.lblTitle.Content.ToString());
        }

        /// <summary>
        /// 設定データ保存ボタン
        /// <param name="sender">オブジェクト</param>
        /// <param name="e">イベント</param>
        /// </summary>
        private void btnSettingData_Click(object sender, RoutedEventArgs e)
        {
            // 設定データ保存のページへ遷移
            this.NavigationService.Navigate(MP.dataPage);
        }
    }
}
