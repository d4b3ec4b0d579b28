/*
 * Shows and edits the weekly schedule of the selected controller. Seven combo boxes each list the
 * schedule names from MainWindow.settings and mirror the ScheduleId values in the controller's
 * ScheduleInfo.WeekSchedules. Picking an entry writes straight into the shared ControllerInfo,
 * while the Send and Receive buttons run a BackgroundWorker that moves the whole ScheduleInfo for
 * CGI.SelectedControllerNo through SendRecv. During a transfer the page disables its grids and
 * shows a progress overlay through Dispatcher calls. A received schedule is then pushed back into
 * the combo boxes.
 */
using NORDERIX.MILCOSComm;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Navigation;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// WeekSchedulePage.xaml の相互作用ロジック
    /// </summary>
    partial class WeekSchedulePage : BasePage
    {
        /// <summary>
        /// Set to true only when Page_Loaded gets past the controller check and fills the lists. It
        /// stays false if loading sends the user to the setting page.
        /// </summary>
        public bool isConfigUpdated = false;
        /// <summary>
        /// Position i in this array is also the index into WeekSchedules used by
        /// UpdateScheduleListBox and comboSchedule_SelectionChanged, so the order of the combo
        /// boxes must stay in step with that array.
        /// </summary>
        private System.Windows.Controls.ComboBox[] comboSchedules;
        /// <summary>
        /// One worker serves both directions: its argument is true for send and false for receive,
        /// and IsBusy checks keep a second transfer from starting.
        /// </summary>
        private BackgroundWorker _backgroundWorker;

        public WeekSchedulePage() : base()
        {
            InitializeComponent();

            SetText();

            try
            {

                comboSchedules = new System.Windows.Controls.ComboBox[] { comboSchedule0, comboSchedule1, comboSchedule2, comboSchedule3, comboSchedule4, comboSchedule5, comboSchedule6 };
                for (int index = 0; index < comboSchedules.Length; index++)
                {
                    comboSchedules[index].Items.Clear();
                    for (int scheduleIndex = 0; scheduleIndex < MainWindow.settings.SCHEDULE_NAMES.Length; scheduleIndex++)
                    {
                        comboSchedules[index].Items.Add(MainWindow.settings.SCHEDULE_NAMES[scheduleIndex]);
                    }
                    // A placeholder selection only; Page_Loaded reloads the names and selects the
                    // stored schedule of the current controller.
                    comboSchedules[index].SelectedIndex = 0;
                }
                // The page starts with the send and receive buttons shown and the progress overlay
                // hidden.
                ChangeSendRecvingVisibility(false);

                _backgroundWorker = new BackgroundWorker
                {
                    WorkerSupportsCancellation = false,
                    WorkerReportsProgress = true
                };
                _backgroundWorker.DoWork += new DoWorkEventHandler(_backgroundWorker_DoWork);
                _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);

                if (MainWindow.IsIRMode)
                {
                    gridBtnTrend.Visibility = Visibility.Collapsed;
                    // The trend button is dropped in IR mode, so the control grid loses one column
                    // and the remaining buttons fill the row.
                    gridControl.Columns--;
                }
                if (MainWindow.IsEasyMode)
                {
                    lblTitle.Background = System.Windows.Media.Brushes.Black;
                    gridControl.Visibility = Visibility.Hidden;
                    btnBack.Foreground = System.Windows.Media.Brushes.Black;
                    btnBack.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 230, 230, 230));
                }
            }
            catch (Exception ex)
            {
                // Any exception here is swallowed, so the page still exists but may be only partly
                // set up.
                Utility.Unuse(ex);
            }
        }

        protected override void SetText()
        {
            lblTitle.Content = EvbeVik.Properties.Resources.WEEK_SCHEDULE_TITLE;
            lblControl1.Content = EvbeVik.Properties.Resources.NORMAL_SCENE_TEXT;
            lblControl2.Content = EvbeVik.Properties.Resources.DIMMING_CONTROL_TEXT;
            lblControl3.Content = EvbeVik.Properties.Resources.POWER_TREND_TEXT;
            lblControl4.Content = EvbeVik.Properties.Resources.SETTING_TEXT;
            btnBack.Content = EvbeVik.Properties.Resources.BACK_TEXT;
            lblRecv.Content = EvbeVik.Properties.Resources.RECV_TEXT;
            lblSend.Content = EvbeVik.Properties.Resources.SEND_TEXT;
            lblMon.Content = EvbeVik.Properties.Resources.MONDAY_TEXT;
            lblTue.Content = EvbeVik.Properties.Resources.TUESDAY_TEXT;
            lblWed.Content = EvbeVik.Properties.Resources.WEDNESDAY_TEXT;
            lblThu.Content = EvbeVik.Properties.Resources.THURSDAY_TEXT;
            lblFri.Content = EvbeVik.Properties.Resources.FRIDAY_TEXT;
            lblSat.Content = EvbeVik.Properties.Resources.SATURDAY_TEXT;
            lblSun.Content = EvbeVik.Properties.Resources.SUNDAY_TEXT;
            miPrint.Header = EvbeVik.Properties.Resources.PRINT_TEXT;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Without any controller there is no schedule to show.
            if (CGI.ControllerInfos == null || CGI.ControllerInfos.Count == 0)
            {
                // リモコン登録の場合は何もせず。
                if (MainWindow.IsIRMode) { return; }

                Utility.MessageBoxShow(EvbeVik.Properties.Resources.CONFIGURATION_ERROR_MESSAGE, UserMessageBox.MessageKind.ERROR);
                // Outside IR mode the user is sent to the setting page with its buttons disabled
                // except the configuration update one.
                MP.settingPage.ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false);
                NavigationService.Navigate(MP.settingPage);
                return;
            }

            if (MainWindow.IsIRMode)
            {
                comboController.Visibility = Visibility.Collapsed;
            }
            else
            {
                comboController.Visibility = Visibility.Visible;
                comboController.Items.Clear();
                foreach (ControllerInfo controllerInfo in CGI.ControllerInfos)
                {
                    // Names are added in the same order as CGI.ControllerInfos, so
                    // comboTarget_SelectionChanged can map a selected index straight back to a
                    // controller.
                    comboController.Items.Add(MainWindow.controllerNameSetting.GetControllerName(controllerInfo.No));
                }
                // Makes the drop-down tall enough to show every controller without scrolling, for
                // example height 30 with 4 controllers gives 120.
                comboController.MaxDropDownHeight = comboController.Height * comboController.Items.Count;
                comboController.SelectedIndex = CGI.GetControllerPanelIndex();
            }

            Page_LoadedAdditional();

            isConfigUpdated = true;
        }

        /// <summary>
        /// Refills the names in case the settings changed since construction, then selects the
        /// stored values. Clearing resets each SelectedIndex to -1, which
        /// comboSchedule_SelectionChanged ignores, so the refill does not overwrite ScheduleInfo.
        /// </summary>
        private void Page_LoadedAdditional()
        {
            for (int index = 0; index < comboSchedules.Length; index++)
            {
                comboSchedules[index].Items.Clear();
                for (int scheduleIndex = 0; scheduleIndex < MainWindow.settings.SCHEDULE_NAMES.Length; scheduleIndex++)
                {
                    comboSchedules[index].Items.Add(MainWindow.settings.SCHEDULE_NAMES[scheduleIndex]);
                }
            }
            UpdateScheduleListBox();
        }

        private void UpdateScheduleListBoxDispatch()
        {
            // Invoke is synchronous, so the worker thread waits until the combo boxes show the
            // received values.
            this.Dispatcher.Invoke(new Action(
            () =>
            {
                UpdateScheduleListBox();
            }));
        }
        private void UpdateScheduleListBox()
        {
            ControllerInfo controllerInfo = CGI.GetControllerInfo();
            for (int index = 0; index < comboSchedules.Length; index++)
            {
                // The enum value is used directly as the list position, so ScheduleId 2 selects
                // the third schedule name.
                comboSchedules[index].SelectedIndex = (int)controllerInfo.ScheduleInfo.WeekSchedules[index].ScheduleId;
            }
        }

        private void btnRecv_Click(object sender, RoutedEventArgs e)
        {
            // Clicks during a running transfer are ignored rather than queued.
            if (_backgroundWorker.IsBusy) return;
            _backgroundWorker.RunWorkerAsync(false);
        }

        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            if (_backgroundWorker.IsBusy) return;
            _backgroundWorker.RunWorkerAsync(true);
        }

        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, so every UI change below goes through the Dispatcher.
            BackgroundWorker worker = sender as BackgroundWorker;
            if (worker == null) return;

            // データをバックグラウンドスレッドで送信/Receiveするか否か
            bool isSend = (bool)e.Argument;
            // The label text is set before the overlay becomes visible, so the overlay never shows
            // the text of the previous transfer.
            this.Dispatcher.Invoke(new Action(
            () =>
            {
                if (isSend)
                {
                    lblSendRecv.Content = EvbeVik.Properties.Resources.SENDING_TEXT;
                }
                else
                {
                    lblSendRecv.Content = EvbeVik.Properties.Resources.RECEIVING_TEXT;
                }
            }));


            // 送受信状態に切り替え
            DispatchChangeSendRecvingVisibility(true);


            // Both directions work on the ScheduleInfo of the currently selected controller. After
            // a successful receive, the combo boxes are re-read from that object.
            ControllerInfo controllerInfo = CGI.GetControllerInfo();
            if (isSend)
            {
                // Send
                if (!SendRecv.SendWeekScheduleSettings(controllerInfo.ScheduleInfo, CGI.SelectedControllerNo))
                {
                    // A failed transfer only restores the buttons here; no message is shown unless
                    // an exception reaches the completion handler.
                    DispatchChangeSendRecvingVisibility(false);
                    return;
                }
            }
            else
            {
                // Receive
                if (!SendRecv.RecvWeekScheduleSettings(controllerInfo.ScheduleInfo, CGI.SelectedControllerNo))
                {
                    DispatchChangeSendRecvingVisibility(false);
                    return;
                }
                // Updateを実行
                UpdateScheduleListBoxDispatch();
            }
        }

        /// <summary>
        /// Runs on the UI thread after DoWork ends by any path, so the overlay is hidden even when
        /// DoWork returned early or threw.
        /// </summary>
        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // 送受信状態から戻す
            DispatchChangeSendRecvingVisibility(false);

            // AbortされたかErrorが発生した場合に処理終了
            if (e.Cancelled) return;
            if (e.Error != null)
            {
                // An exception thrown inside DoWork arrives here as e.Error and is shown to the
                // user.
                Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
                return;
            }
        }

        /// <summary>
        /// Lets the worker thread toggle the overlay; Invoke blocks it until the UI has switched.
        /// </summary>
        private void DispatchChangeSendRecvingVisibility(bool isVisible)
        {
            this.Dispatcher.Invoke(new Action(
            () =>
            {
                ChangeSendRecvingVisibility(isVisible);
            }));
        }
        /// <summary>
        /// True hides both transfer buttons, disables the title, core and control grids and starts
        /// the indeterminate progress bar. False restores all of these.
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
        /// Fixes the page grid to the size given by MainWindow, so printing renders it at that
        /// size.
        /// </summary>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // MainPanelから設定した、サイズを透過させ、印刷時に正しく描画されるようにする
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }

        /// <summary>
        /// Prints the page grid with the current title text as the print job name.
        /// </summary>
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // ページを印刷
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }

        /// <summary>
        /// Before the page has loaded, selection changes come from initialisation and are ignored.
        /// </summary>
        private void comboTarget_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (!this.IsLoaded) return;
            System.Windows.Controls.ComboBox comboBox = sender as System.Windows.Controls.ComboBox;
            if (comboBox == null) return;
            int index = comboBox.SelectedIndex;
            if (index < 0) return;

            if (comboBox.Equals(comboController))
            {
                // The combo index maps to the controller at the same position, so index 1 selects
                // the second entry's No. The schedule combo boxes are then reloaded for it.
                CGI.SelectedControllerNo = CGI.ControllerInfos[index].No;
                UpdateScheduleListBox();
            }
        }

        private void comboSchedule_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (!this.IsLoaded) return;
            System.Windows.Controls.ComboBox comboBox = sender as System.Windows.Controls.ComboBox;
            if (comboBox == null) return;
            int index = comboBox.SelectedIndex;
            if (index < 0) return;

            // Edits change only the in-memory ScheduleInfo; the controller sees them only after
            // Send.
            ControllerInfo controllerInfo = CGI.GetControllerInfo();
            byte selectedIndex = (byte)index;
            // Finds which weekday box raised the event. Choosing the third name on the fourth box
            // sets WeekSchedules[3].ScheduleId to 2.
            for (int scheduleIndex = 0; scheduleIndex < 7; scheduleIndex++)
            {
                if (comboBox.Equals(comboSchedules[scheduleIndex]))
                {
                    controllerInfo.ScheduleInfo.WeekSchedules[scheduleIndex].ScheduleId = (LightingControl.SCHEDULE_ID)selectedIndex;
                    return;
                }
            }
        }

    }
}
