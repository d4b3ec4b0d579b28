/*
 * Lets the user assign a year-schedule number to calendar days of the currently selected
 * controller, and send those settings to the controller or receive them from it. Every edit or
 * controller change redraws the calendar background through cBackground from
 * CGI.GetControllerInfo(). Right-clicking a selection opens the gridSchedule overlay, and
 * btnSetSchedule_Click or btnCancel_Click closes it. Send and receive run on a BackgroundWorker
 * whose DoWork touches controls only through Dispatcher.Invoke, while a progress overlay blocks
 * the title, core and control areas.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.ComponentModel;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// YearSchedulePage.xaml の相互作用ロジック
    /// </summary>
    internal partial class YearSchedulePage : BasePage
    {
        public bool isConfigUpdated;
        readonly CalenderBackgroundImageBrush cBackground;
        BackgroundWorker _backgroundWorker;

        /// <summary>
        /// Index 0 is null so that label index i matches schedule number i. Schedule 0 has no label
        /// and stands for "no specific day".
        /// </summary>
        Label[] lblSchedule;
        byte scheduleNo;

        public YearSchedulePage()
        {
            // Any exception during construction is caught and handed to Utility.Unuse, so the page
            // is still created even if part of the setup failed.
            try {
                InitializeComponent();
                SetText();

                // The schedule picker stays hidden until a right-click on selected dates opens it.
                gridSchedule.Visibility = Visibility.Hidden;
                lblSchedule = new Label[] { 
                    null, lblSchedule1, lblSchedule2, lblSchedule3, lblSchedule4 
                };
                cBackground = new CalenderBackgroundImageBrush(calender);

                // 表示可能な最小日付および最終日付を設定する
                calender.DisplayDateStart = CommonDef.CALENDAR_DISPLAY_DATE_START;
                calender.DisplayDateEnd = CommonDef.CALENDAR_DISPLAY_DATE_END;

                // カレンダーの表示月または年変更時のイベント
                calender.DisplayDateChanged += calenderOnDisplayDateChanged;

                // Starts with the send and receive buttons visible and the progress overlay
                // hidden.
                ChangeSendRecvingVisibility(false);
                _backgroundWorker = new BackgroundWorker {
                    WorkerSupportsCancellation = false,
                    WorkerReportsProgress = true
                };
                _backgroundWorker.DoWork += _backgroundWorker_DoWork;
                _backgroundWorker.RunWorkerCompleted += _backgroundWorker_RunWorkerCompleted;

                // IR試験のため放射環境モードならコントロールパネルからトレンドボタンをなくす
                if (MainWindow.IsIRMode) {
                    gridBtnTrend.Visibility = System.Windows.Visibility.Collapsed;
                    // With the trend button collapsed, the column count drops by one so the
                    // remaining buttons fill the row.
                    gridControl.Columns -= 1;
                }
                // かんたんモードならタイトルの背景を黒に設定
                if (MainWindow.IsEasyMode) {
                    lblTitle.Background = Brushes.Black;
                    // Easy mode hides the whole bottom control bar.
                    gridControl.Visibility = System.Windows.Visibility.Hidden;   //下部ボタンを隠す
                    btnBack.Foreground = Brushes.Black;
                    btnBack.Background = new SolidColorBrush(Color.FromArgb(255, 230, 230, 230));
                }
            } catch (Exception e) {
                Utility.Unuse(e);
            }
        }

        protected override void SetText()
        {
            lblTitle.Content = Properties.Resources.YEAR_SCHEDULE_TITLE;
            lblControl1.Content = Properties.Resources.NORMAL_SCENE_TEXT;
            lblControl2.Content = Properties.Resources.DIMMING_CONTROL_TEXT;
            lblControl3.Content = Properties.Resources.POWER_TREND_TEXT;
            lblControl4.Content = Properties.Resources.SETTING_TEXT;
            lblSend.Content = Properties.Resources.SEND_TEXT;
            lblRecv.Content = Properties.Resources.RECV_TEXT;
            btnBack.Content = Properties.Resources.BACK_TEXT;
            btnList.Content = Properties.Resources.SPECIFIC_DAYS_TEXT;
            // The calendar's month and weekday names follow the current UI culture.
            calender.Language = System.Windows.Markup.XmlLanguage.GetLanguage(
                System.Threading.Thread.CurrentThread.CurrentUICulture.IetfLanguageTag);
            btnCancel.Content = Properties.Resources.CANCEL_TEXT;
            miPrint.Header = Properties.Resources.PRINT_TEXT;

            // デジタイザ上では説明文を変更
            if (MP.IsDegitizer) {
                tooltipCalender.Content = Properties.Resources.TOOLTIP_YEAR_SCHEDULE_CALENDER_TEXT_DIGIT;
            } else {
                tooltipCalender.Content = Properties.Resources.TOOLTIP_YEAR_SCHEDULE_CALENDER_TEXT;
            }
            tooltipSchedule.Content = Properties.Resources.TOOLTIP_YEAR_SCHEDULE_SELECT_TEXT;
            tooltipSpecificDays.Content = Properties.Resources.TOOLTIP_SPECIFICDAYS_TEXT;
            // The three tooltips are collected in tooltipList and each one gets whenToolTipOpened
            // attached.
            tooltipList = new List<ToolTip> {
                tooltipCalender, tooltipSchedule, tooltipSpecificDays
            };
            foreach (ToolTip tooltip in tooltipList) {
                tooltip.Opened += this.whenToolTipOpened;
            }
        }

        private void calenderOnDisplayDateChanged(
            object sender,
            CalendarDateChangedEventArgs calendarDateChangedEventArgs)
        {
            // 現在の表示モードが月の場合のみカレンダーの背景を更新
            if (calender.DisplayMode == CalendarMode.Month) {
                ControllerInfo controllerInfo = CGI.GetControllerInfo();
                calender.Background = cBackground.CreateBackgroundImageBrush(controllerInfo);
            } else {
                calender.Background = null;
            }
        }

        // カレンダー表示モードの切り替え
        private void calender_DisplayModeChanged(object sender, CalendarModeChangedEventArgs e)
        {
            // 表示モードが月の場合はカレンダーの背景を更新
            if (e.NewMode == CalendarMode.Month) {
                ControllerInfo controllerInfo = CGI.GetControllerInfo();
                calender.Background = cBackground.CreateBackgroundImageBrush(controllerInfo);
            } else {
                calender.Background = null;
            }
        }

        // 特別日一覧設定
        void btnList_Click(object sender, RoutedEventArgs e)
        {
            // 表示する前に特別日の昇順ソートを行っておく
            ControllerInfo controllerInfo = CGI.GetControllerInfo();
            // Sorted ascending here so the specific-day page shows the days in date order.
            controllerInfo.ScheduleInfo.SortSpecificDayList();
            NavigationService.Navigate(MP.specificDayPage);
        }

        /// <summary>
        /// If no controller info exists, IR mode silently stays on the page. Otherwise an error is
        /// shown and the user is sent to the setting page, with every button except update-config
        /// disabled.
        /// </summary>
        void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // ControllerInfosは必ずnullか初期化済みになっているのでnullのみを指定
            if (CGI.ControllerInfos == null || CGI.ControllerInfos.Count == 0) {
                // IR試験モードの場合はなにも起きないようにする
                if (MainWindow.IsIRMode) {
                    return;
                }
                Utility.MessageBoxShow(
                    EvbeVik.Properties.Resources.CONFIGURATION_ERROR_MESSAGE,
                    UserMessageBox.MessageKind.ERROR);
                // 全てのボタンを使用不能にしておく
                MP.settingPage.ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false);
                NavigationService.Navigate(MP.settingPage);
                return;
            }

            // IR試験モードの場合は選択スタンドコンボを見えなくする
            if (MainWindow.IsIRMode) {
                comboController.Visibility = Visibility.Collapsed;
            } else {
                comboController.Visibility = Visibility.Visible;
                comboController.Items.Clear();
                foreach (ControllerInfo controllerInfo in CGI.ControllerInfos) {
                    // Items are added in CGI.ControllerInfos order, so a combo index maps directly
                    // to a ControllerInfos index in comboTarget_SelectionChanged.
                    comboController.Items.Add(MainWindow.controllerNameSetting.GetControllerName(controllerInfo.No));
                }
                // Makes the drop-down tall enough for every entry. For example, a height of 40
                // with 3 controllers gives 120.
                comboController.MaxDropDownHeight = comboController.Height * comboController.Items.Count;
                comboController.SelectedIndex = CGI.GetControllerPanelIndex();
            }

            Page_LoadedAdditional();
            this.isConfigUpdated = true;
        }

        private void Page_LoadedAdditional()
        {
            ControllerInfo controllerInfo = CGI.GetControllerInfo();
            calender.Background = cBackground.CreateBackgroundImageBrush(controllerInfo);

            // スケジュールコンボボックスを設定する
            comboSchedule.Items.Clear();
            // Combo index i becomes schedule number i. Names 1 to 4 also fill the legend labels,
            // and name 0 only goes into the combo.
            for (int i = 0; i < MainWindow.settings.SCHEDULE_NAMES.Length; i++) {
                if (lblSchedule[i] != null) {
                    lblSchedule[i].Content = MainWindow.settings.SCHEDULE_NAMES[i];
                }
                comboSchedule.Items.Add(MainWindow.settings.SCHEDULE_NAMES[i]);
            }
            // Defaults the picker to schedule 0.
            comboSchedule.SelectedIndex = 0;
        }

        // 特別日右クリック
        private void calender_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The picker needs at least one selected date.
            if (calender.SelectedDates == null || calender.SelectedDates.Count == 0) {
                Utility.MessageBoxShow(EvbeVik.Properties.Resources.NO_DATE_SELECTED_ERROR_MESSAGE, UserMessageBox.MessageKind.WARNING);
                return;
            }

            // 選択した特別日がすでに登録されていた場合は前回のスケジュール設定をコンボボックスで初期選択する
            comboSchedule.SelectedIndex = 0;
            ControllerInfo controllerInfo = CGI.GetControllerInfo();
            foreach (SpecificDay specificDay in controllerInfo.ScheduleInfo.SpecificDayList) {
                if (calender.SelectedDates[0].Month == specificDay.SpecificDate.Month
                    && calender.SelectedDates[0].Day == specificDay.SpecificDate.Day) {
                    comboSchedule.SelectedIndex = specificDay.ScheduleNo;
                    break;
                }
            }

            // スケジュール設定画面を出す
            gridTarget.IsEnabled = false;
            gridMain.IsEnabled = false;
            gridControl.IsEnabled = false;
            gridSchedule.Visibility = Visibility.Visible;
        }

        // スケジュールを設定
        void btnSetSchedule_Click(object sender, RoutedEventArgs e)
        {
            SelectedDatesCollection dates = calender.SelectedDates;
            if (dates == null || dates.Count == 0) { //念のためチェック
                return;
            }

            // スケジュールを登録する
            scheduleNo = (byte)comboSchedule.SelectedIndex;
            if (scheduleNo != 0) {
                if (!CheckSpecficDaysNumberLimit(dates)) {
                    Utility.MessageBoxShow(EvbeVik.Properties.Resources.NUM_OF_SPECIFIC_DAYS_OVER_LIMIT_MESSAGE, UserMessageBox.MessageKind.WARNING);
                    return;
                }
            }
            ControllerInfo controllerInfo = CGI.GetControllerInfo();
            // Removing before adding means re-registering a day replaces its schedule instead of
            // duplicating it.
            foreach (DateTime date in dates) {
                controllerInfo.ScheduleInfo.RemoveSpecificDay(date);
                if (scheduleNo != 0) {
                    controllerInfo.ScheduleInfo.AddSpecificDay(date, scheduleNo);
                }
            }
            // カレンダーの色を新しいスケジュールに更新する
            calender.Background = cBackground.CreateBackgroundImageBrush(controllerInfo);

            // 選択を解除する
            calender.SelectedDates.Clear();

            // スケジュール設定画面を閉じる
            gridTarget.IsEnabled = true;
            gridMain.IsEnabled = true;
            gridControl.IsEnabled = true;
            gridSchedule.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Returns false if applying the selection would leave more than 30 specific days. The
        /// count includes days already stored, and dates that are already registered are not
        /// counted twice.
        /// </summary>
        private bool CheckSpecficDaysNumberLimit(SelectedDatesCollection selectedDates)
        {
            // まず、PG-Sの制限上最大値30を超えていた場合は文句を言う
            if (selectedDates.Count > 30) {
                return false;
            }

            // 次に、すでに登録された特別日と重複していた場合は重複分をカウントしておく
            int multNum = 0;
            ControllerInfo controllerInfo = CGI.GetControllerInfo();
            // The inner break counts each selected date at most once, even if several stored
            // entries share its month and day.
            foreach (DateTime date in selectedDates) {
                foreach (SpecificDay specificDay in controllerInfo.ScheduleInfo.SpecificDayList) {
                    if (date.Month == specificDay.SpecificDate.Month
                        && date.Day == specificDay.SpecificDate.Day) {
                        multNum++;
                        break;
                    }
                }
            }

            // 現在の特別日の数 + 新規登録の特別日の数(重複分は引く)が30を超えていた場合は文句を言う
            if (controllerInfo.ScheduleInfo.SpecificDayList.Count + selectedDates.Count - multNum > 30) {
                return false;
            }

            return true;
        }

        // 特別日設定キャンセル
        void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // Closes the picker without changing any data. The calendar selection is kept.
            gridSchedule.Visibility = Visibility.Hidden;
            gridTarget.IsEnabled = true;
            gridMain.IsEnabled = true;
            gridControl.IsEnabled = true;
        }

        private void UpdateCalenderBackgroundDispatch()
        {
            // Invoke is synchronous and marshals onto the UI thread. DoWork calls this from the
            // worker thread, which cannot touch the calendar directly.
            this.Dispatcher.Invoke(() => {
                ControllerInfo info = CGI.GetControllerInfo();
                calender.Background =
                    cBackground.CreateBackgroundImageBrush(info);
            });

        }

        // データを受信する
        private void btnRecv_Click(object sender, RoutedEventArgs e)
        {
            // Calling RunWorkerAsync while the worker is busy throws InvalidOperationException, so
            // a second click during a transfer is ignored.
            if (_backgroundWorker.IsBusy) {
                return;
            }
            // The argument selects the direction: false receives, true sends.
            _backgroundWorker.RunWorkerAsync(false);
        }

        // データを送信する
        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            if (_backgroundWorker.IsBusy) {
                return;
            }
            _backgroundWorker.RunWorkerAsync(true);
        }

        /// <summary>
        /// Runs on the worker thread. On a failed transfer it hides the overlay and returns. Only a
        /// successful receive redraws the calendar from the controller info.
        /// </summary>
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (sender as BackgroundWorker == null) {
                return;
            }
            bool isSend = (bool)e.Argument;

            // 送受信中を表示する
            this.Dispatcher.Invoke(() => {
                lblSendRecv.Content = isSend ? Properties.Resources.SENDING_TEXT : Properties.Resources.RECEIVING_TEXT;
            });
            DispatchChangeSendRecvingVisibility(true);

            ControllerInfo controllerInfo = CGI.GetControllerInfo();
            if (isSend) {
                if (!SendRecv.SendYearScheduleSettings(controllerInfo.ScheduleInfo, CGI.SelectedControllerNo)) {
                    DispatchChangeSendRecvingVisibility(false);
                    return;
                }
            } else {
                if (!SendRecv.RecvYearScheduleSettings(controllerInfo.ScheduleInfo, CGI.SelectedControllerNo)) {
                    DispatchChangeSendRecvingVisibility(false);
                    return;
                }
                // カレンダーの背景色を更新して終了
                UpdateCalenderBackgroundDispatch();
            }
        }

        /// <summary>
        /// Hides the progress overlay again in every case. An exception thrown in DoWork arrives
        /// here as e.Error and is shown as an error message.
        /// </summary>
        private void _backgroundWorker_RunWorkerCompleted(object sender,
            RunWorkerCompletedEventArgs e)
        {
            // 送受信中を非表示にする
            DispatchChangeSendRecvingVisibility(false);

            if (e.Cancelled) {
                return;
            }
            if (e.Error != null) {
                Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
                return;
            }
        }

        private void DispatchChangeSendRecvingVisibility(bool isVisible)
        {
            this.Dispatcher.Invoke(() => {
                ChangeSendRecvingVisibility(isVisible);
            });
        }

        /// <summary>
        /// True hides the send and receive buttons, disables the title, core and control areas, and
        /// starts an indeterminate progress bar. False reverses each step.
        /// </summary>
        private void ChangeSendRecvingVisibility(bool isVisible)
        {
            if (isVisible) {
                btnSend.Visibility = Visibility.Hidden;
                btnRecv.Visibility = Visibility.Hidden;
                // ページタイトルとコア表示のリンクを切る
                Utility.ChangeEnableDisable(gridTitle, false);
                Utility.ChangeEnableDisable(gridCore, false);
                Utility.ChangeEnableDisable(gridControl, false);

                // メーター表示を開始する
                progressSendRecv.IsIndeterminate = true;
                gridSendRecving.Visibility = Visibility.Visible;
            } else {
                btnSend.Visibility = Visibility.Visible;
                btnRecv.Visibility = Visibility.Visible;
                // ページタイトルとコア表示のリンクを復帰する
                Utility.ChangeEnableDisable(gridTitle, true);
                Utility.ChangeEnableDisable(gridCore, true);
                Utility.ChangeEnableDisable(gridControl, true);

                // メーター表示を非表示にする
                progressSendRecv.IsIndeterminate = false;
                gridSendRecving.Visibility = Visibility.Hidden;
            }
        }

        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // Sizes the page to the dimensions held by MainWindow.
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }

        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // Prints the whole page, using the title text as the print job description.
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }


        private void comboTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            //ページがまだ構成されていないときは何もしない
            if (!this.IsLoaded) {
                return;
            }

            ComboBox combo = sender as ComboBox;
            if (combo == null) {
                return;
            }
            int box_index = combo.SelectedIndex;
            // An index of -1 occurs when the combo is cleared or has no selection.
            if (box_index < 0) {
                return;
            }

            // 選択スタンドを切り替えるなら選択スタンドを切り替えてカレンダーを再設定
            if (combo.Equals(comboController)) {
                // Relies on the combo holding the controllers in ControllerInfos order. The
                // calendar is then redrawn from CGI.GetControllerInfo().
                CGI.SelectedControllerNo = CGI.ControllerInfos[box_index].No;
                ControllerInfo info = CGI.GetControllerInfo();
                calender.Background = cBackground.CreateBackgroundImageBrush(info);
            }
        }
    }
}
