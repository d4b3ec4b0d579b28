/*
 * Lets the user edit one schedule pattern of the selected controller through ten rows, each made
 * of a time picker, a scene combo and a delete button, held in three parallel arrays. Every edit
 * writes straight into the ScheduleInfo returned by CGI.GetControllerInfo(), at pattern
 * scheduleIndex. Most edits then call DisplayScheduleInfo, which packs or sorts that pattern,
 * redraws the rows and rebuilds the two chart series in ScheduleDataIS. Send and receive run on a
 * BackgroundWorker that reaches the UI only through the Dispatcher and covers the page with a
 * progress overlay while it works. Initialize must fill the row arrays before any handler runs.
 */
using NORDERIX.MILCOSComm;
using static NORDERIX.MILCOSComm.LightingControl;
using NORDERIX.MILCOSUserControlLibrary;
using EvbeVik.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Colors = System.Windows.Media.Colors;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// SchedulePatternPage.xaml の相互作用ロジック
    /// </summary>
    partial class SchedulePatternPage : BasePage
    {
        /// <summary>
        /// Set to true only at the end of a Page_Loaded that found controllers.
        /// </summary>
        public bool isConfigUpdated = false;

        /// <summary>
        /// Holds the two step series drawn by the chart window. UpdateScheduleDataItemsSource
        /// clears and refills it, and btnChart_Click hands it to a new window.
        /// </summary>
        public ScheduleDataItemSources ScheduleDataIS { get; set; }

        /// <summary>
        /// Zero-based pattern index. It indexes both GetSchedulePatternInfos() and the items of
        /// comboSchedule, while SCHEDULE_NAMES is offset by one.
        /// </summary>
        byte scheduleIndex = 0;
        /// <summary>
        /// Position i in utpTimes, btnDels and comboScenes always refers to TimeSchedules[i] of the
        /// current pattern. Handlers recover i by searching these arrays for the sender.
        /// </summary>
        UserTimePicker[] utpTimes;
        Button[] btnDels;

        ComboBox[] comboScenes;

        BackgroundWorker _backgroundWorker;
        /// <summary>
        /// Null until the chart button is first used. Several handlers close it, and
        /// UpdateScheduleDataItemsSource refreshes it while it exists.
        /// </summary>
        ScheduleChartWindow scheduleChartWindow;

        public SchedulePatternPage()
        {
            // Must come before Initialize and SetText, which reach the named XAML controls.
            InitializeComponent();

            Initialize();
            SetText();

            // An exception here is swallowed and skips the remaining steps, including the
            // assignment of ScheduleDataIS.
            try
            {
                this._backgroundWorker = new BackgroundWorker();
                this._backgroundWorker.WorkerSupportsCancellation = false;
                // No ProgressChanged handler is attached here. The worker updates the UI through
                // Dispatcher.Invoke instead.
                this._backgroundWorker.WorkerReportsProgress = true;
                this._backgroundWorker.DoWork += new DoWorkEventHandler(this._backgroundWorker_DoWork);
                // Because the worker is created on the UI thread, this completion handler runs
                // back on the UI thread.
                this._backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);
                
                // IR mode hides the power-trend button and lowers gridControl's column count by
                // one to match.
                if (MainWindow.IsIRMode)
                {
                    gridBtnTrend.Visibility = System.Windows.Visibility.Collapsed;
                    gridControl.Columns = gridControl.Columns - 1;
                }

                // Easy mode hides the whole control bar and gives the title and back button a
                // plain black-on-grey look.
                if (MainWindow.IsEasyMode)
                {
                    lblTitle.Background = System.Windows.Media.Brushes.Black;
                    gridControl.Visibility = System.Windows.Visibility.Hidden;
                    btnBack.Foreground = System.Windows.Media.Brushes.Black;
                    btnBack.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 230, 230, 230));
                }
                
                // Sets the inherited reference string to twelve full-width digits.
                RefWidthString = "１２３４５６７８９０１２";

                ScheduleDataIS = new ScheduleDataItemSources();
            }
            catch (Exception ex) { Utility.Unuse(ex); }
        }

        /// <summary>
        /// Fills every caption from resources. The schedule-mode label comes from the comm
        /// library's resources, not this application's.
        /// </summary>
        protected override void SetText()
        {
            lblTitle.Content = Properties.Resources.SCHEDULE_PATTERN_SETTING_TEXT;
            lblControl1.Content = Properties.Resources.NORMAL_SCENE_TEXT;
            lblControl2.Content = Properties.Resources.DIMMING_CONTROL_TEXT;
            lblControl3.Content = Properties.Resources.POWER_TREND_TEXT;
            lblControl4.Content = Properties.Resources.SETTING_TEXT;
            
            btnBack.Content = Properties.Resources.BACK_TEXT;
            lblSend.Content = Properties.Resources.SEND_TEXT;
            lblRecv.Content = Properties.Resources.RECV_TEXT;
            lblScheduleMode.Content = NORDERIX.MILCOSComm.Properties.Resources.SCHEDULE_MODE_TEXT;

            btnName.Content = Properties.Resources.RENAME_TEXT;
            btnNameDone.Content = Properties.Resources.RENAME_DONE_TEXT;

            miPrint.Header = Properties.Resources.PRINT_TEXT;
            btnChart.Content = Properties.Resources.CHART_TEXT;
            // The toggle shows the timer text while checked and the time text while unchecked. The
            // handlers below disable the chart button in the checked state.
            utbScheduleMode.CheckedStr = Properties.Resources.TIMER_TEXT;
            utbScheduleMode.UncheckedStr = Properties.Resources.TIME_TEXT;

            tooltipScheduleName.Content = Properties.Resources.TOOLTIP_SCHEDULE_NAME_TEXT;
            tooltipScheduleMode.Content = Properties.Resources.TOOLTIP_SCHEDULE_MODE_TEXT;

            // tooltipList is inherited. Each tooltip in it gets the whenToolTipOpened handler.
            tooltipList = new List<ToolTip> { tooltipScheduleName, tooltipScheduleMode };

            foreach (ToolTip tooltip in tooltipList)
            {
                tooltip.Opened += whenToolTipOpened;
            }
        }

        /// <summary>
        /// Fetches info for the first controller, lists the schedule names and builds the row
        /// arrays. If ControllerInfos is empty, the indexer throws, the method returns false, and
        /// the arrays stay null. The constructor ignores the result.
        /// </summary>
        bool Initialize()
        {
            try
            {
                CGI.GetControllerInfo(CGI.ControllerInfos[0].No);

                comboSchedule.Items.Clear();
                // Names start at entry 1, so combo item i shows SCHEDULE_NAMES[i+1]. For example,
                // with five names the combo lists entries 1 to 4, and item 0 edits pattern 0.
                for (int index = 1; index < MainWindow.settings.SCHEDULE_NAMES.Length; index++)
                {
                    comboSchedule.Items.Add(MainWindow.settings.SCHEDULE_NAMES[index]);
                }
                // The page is not loaded yet, so comboSchedule_SelectionChanged returns early and
                // scheduleIndex stays 0 to match this selection.
                comboSchedule.SelectedIndex = 0;

                utpTimes = new UserTimePicker[] { utpTime0, utpTime1, utpTime2, utpTime3, utpTime4, utpTime5, utpTime6, utpTime7, utpTime8, utpTime9 };
                btnDels = new Button[] { btnDel0, btnDel1, btnDel2, btnDel3, btnDel4, btnDel5, btnDel6, btnDel7, btnDel8, btnDel9 };
                comboScenes = new ComboBox[] { comboScene0, comboScene1, comboScene2, comboScene3, comboScene4, comboScene5, comboScene6, comboScene7, comboScene8, comboScene9 };

                // Starts with the transfer overlay hidden and every grid enabled.
                ChangeSendRecvingVisibility(false);
                return true;
            }
            catch (Exception ex) { Utility.Unuse(ex); return false; }
        }

        /// <summary>
        /// Swaps the pattern grid for the rename grid and pre-fills the box with the current
        /// pattern name. The swap happens before the null check, so a non-string item still opens
        /// the rename panel with whatever text the box already holds.
        /// </summary>
        private void btnName_Click(object sender, RoutedEventArgs e)
        {
            gridSchedule.Visibility = System.Windows.Visibility.Collapsed;
            gridScheduleName.Visibility = System.Windows.Visibility.Visible;

            string scheduleName = comboSchedule.Items.GetItemAt(scheduleIndex) as string;
            if (scheduleName == null) { return; }

            tbSchedule.Text = scheduleName;
            // A zero-length selection at the end puts the caret after the last character.
            tbSchedule.Select(tbSchedule.Text.Length, 0);
            tbSchedule.Focus();
        }

        private void btnNameDone_Click(object sender, RoutedEventArgs e)
        {
            gridSchedule.Visibility = System.Windows.Visibility.Visible;
            gridScheduleName.Visibility = System.Windows.Visibility.Collapsed;

            // The +1 offset matches the list built in Initialize, so renaming item 0 writes
            // SCHEDULE_NAMES[1].
            MainWindow.settings.SCHEDULE_NAMES[scheduleIndex+1] = tbSchedule.Text;
            // Clearing the items drops the selection to -1, which the selection handler ignores.
            // Re-selecting scheduleIndex then fires the handler, which stores the same index and
            // redisplays.
            comboSchedule.Items.Clear();
            for (int index = 1; index < MainWindow.settings.SCHEDULE_NAMES.Length; index++)
            {
                comboSchedule.Items.Add(MainWindow.settings.SCHEDULE_NAMES[index]);
            }
            comboSchedule.SelectedIndex = scheduleIndex;
        }

        #region Page_Loaded

        /// <summary>
        /// With no controllers, IR mode simply leaves the page unpopulated. Other modes show an
        /// error, disable the setting page's buttons except update-config, and navigate there.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (CGI.ControllerInfos == null || CGI.ControllerInfos.Count == 0)
            {
                if(MainWindow.IsIRMode){ return; }

                Utility.MessageBoxShow(Properties.Resources.CONFIGURATION_ERROR_MESSAGE, UserMessageBox.MessageKind.ERROR);
                MP.settingPage.ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false);
                NavigationService.Navigate(MP.settingPage);
                return;
            }

            if (MainWindow.IsIRMode)
            {
                comboController.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                comboController.Visibility = System.Windows.Visibility.Visible;
                comboController.Items.Clear();
                // Items are added in ControllerInfos order, so comboTarget_SelectionChanged can
                // map an item index straight back to ControllerInfos[Index].
                foreach (ControllerInfo controller in CGI.ControllerInfos)
                {
                    comboController.Items.Add(MainWindow.controllerNameSetting.GetControllerName(controller.No));
                }
                // Makes the drop-down tall enough for every controller without scrolling. For
                // example, a height of 30 with 4 controllers gives 120.
                comboController.MaxDropDownHeight = comboController.Height * comboController.Items.Count;
                comboController.SelectedIndex = CGI.GetControllerPanelIndex();
            }

            Page_LoadedAdditional();

            isConfigUpdated = true;
        }

        /// <summary>
        /// Every scene combo receives all scene names in order, so a combo index equals the numeric
        /// SCENE_ID. DisplayScheduleInfo and comboScene_SelectionChanged cast between the two on
        /// that basis. The page's DataContext then becomes the current ScheduleInfo for the XAML
        /// bindings.
        /// </summary>
        void Page_LoadedAdditional()
        {
            for (int index = 0; index < comboScenes.Length; index++)
            {
                comboScenes[index].Items.Clear();
                for (int index2 = 0; index2 < MainWindow.settings.SCENE_NAMES.Length; index2++)
                {
                    comboScenes[index].Items.Add(MainWindow.settings.SCENE_NAMES[index2]);
                }
            }

            this.DataContext = CGI.GetControllerInfo().ScheduleInfo;
            DisplayScheduleInfo();
        }

        #endregion

        #region 日時
        
        /// <summary>
        /// Redisplaying after a time edit applies the pack or sort, so rows can move once the
        /// pointer leaves the picker.
        /// </summary>
        private void tpTime_MouseLeave(object sender, MouseEventArgs e)
        {
            DisplayScheduleInfo();
        }

        #endregion

        #region 削除
        
        /// <summary>
        /// Clears one row by resetting its time to null and its scene to the default SCENE_ID. The
        /// redisplay then packs or sorts the pattern, so later rows can shift up. Only the local
        /// model changes; nothing is sent until btnSend is used.
        /// </summary>
        private void btnDel_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null) { return; }

            int timeIndex = 0;
            for (; timeIndex < btnDels.Length; timeIndex++)
            {
                if (btn.Equals(btnDels[timeIndex])) { break; }
            }

            var sps = CGI.GetControllerInfo().ScheduleInfo.GetSchedulePatternInfos();

            sps[scheduleIndex].TimeSchedules[timeIndex].Time = null;
            sps[scheduleIndex].TimeSchedules[timeIndex].SceneId = default(SCENE_ID);

            DisplayScheduleInfo();
        }

        #endregion

        #region Send_Recv

        private void btnRecv_Click(object sender, RoutedEventArgs e)
        {
            // RunWorkerAsync throws while the worker is busy, so repeated clicks during a transfer
            // are dropped here.
            if (_backgroundWorker.IsBusy) { return; }
            // The argument selects the direction: false receives and true sends. DoWork reads it
            // back.
            _backgroundWorker.RunWorkerAsync(false);
        }

        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            if (_backgroundWorker.IsBusy) { return; }
            _backgroundWorker.RunWorkerAsync(true);
        }

        /// <summary>
        /// Runs on a pool thread. It sets the overlay caption, shows the overlay, and then sends or
        /// receives the current pattern of CGI.SelectedControllerNo. Exceptions thrown by SendRecv
        /// surface as e.Error in RunWorkerCompleted.
        /// </summary>
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
{
            var worker = sender as BackgroundWorker;
            if (worker == null) { return; }

            bool isSend = (bool)e.Argument;

            this.Dispatcher.Invoke(new Action(delegate()
                {
                    if (isSend) { lblSendRecv.Content = Properties.Resources.SENDING_TEXT; }
                    else { lblSendRecv.Content = Properties.Resources.RECEIVING_TEXT; }
                }));
            // Dispatcher.Invoke is synchronous, so the controls are disabled before the transfer
            // starts.
            DispatchChangeSendRecvingVisibility(true);

            ControllerInfo controller = CGI.GetControllerInfo();
            if (isSend)
            {
                if (!SendRecv.SendSchedulePatternSettings(controller.ScheduleInfo, scheduleIndex, CGI.SelectedControllerNo))
                {
                    // Hides the overlay on a false result. RunWorkerCompleted hides it again,
                    // which has no further effect.
                    DispatchChangeSendRecvingVisibility(false);
                    return;
                }
            }
            else
            {
                if (!SendRecv.RecvSchedulePatternSettings(controller.ScheduleInfo, scheduleIndex, CGI.SelectedControllerNo))
                {
                    DispatchChangeSendRecvingVisibility(false);
                    return;
                }
                // A received pattern replaces the model contents, so the rows and chart are
                // rebuilt on the UI thread.
                DisplayScheduleInfoDispatch();
            }
        }

        /// <summary>
        /// Always restores the controls first, then reports any exception from DoWork in an error
        /// box.
        /// </summary>
        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            DispatchChangeSendRecvingVisibility(false);

            if (e.Cancelled) { return; }
            if (e.Error != null)
            {
                Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
                return;
            }
        }

        /// <summary>
        /// Lets the worker thread toggle the overlay. It blocks until the UI thread has applied the
        /// change.
        /// </summary>
        private void DispatchChangeSendRecvingVisibility(bool isVisible)
        {
            this.Dispatcher.Invoke(new Action(delegate()
                {
                    ChangeSendRecvingVisibility(isVisible);
                }));
        }
        /// <summary>
        /// true hides Send and Recv, disables the title, core and control grids, and shows an
        /// indeterminate progress overlay. false undoes each of those steps.
        /// </summary>
        private void ChangeSendRecvingVisibility(bool isVisible)
        {
            if (isVisible)
            {
                btnSend.Visibility = System.Windows.Visibility.Hidden;
                btnRecv.Visibility = System.Windows.Visibility.Hidden;
                Utility.ChangeEnableDisable(gridTitle, false);
                Utility.ChangeEnableDisable(gridCore, false);
                Utility.ChangeEnableDisable(gridControl, false);

                progressSendRecv.IsIndeterminate = true;
                gridSendRecving.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                btnSend.Visibility = System.Windows.Visibility.Visible;
                btnRecv.Visibility = System.Windows.Visibility.Visible;
                Utility.ChangeEnableDisable(gridTitle, true);
                Utility.ChangeEnableDisable(gridCore, true);
                Utility.ChangeEnableDisable(gridControl, true);

                progressSendRecv.IsIndeterminate = false;
                gridSendRecving.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        #endregion

        #region toggle_スケジュールモード

        /// <summary>
        /// Closes any open chart and disables the chart button. UpdateScheduleDataItemsSource
        /// leaves the series empty when IsScheduleModeTimer is set.
        /// </summary>
        private void toggleScheduleMode_Checked(object sender, RoutedEventArgs e)
        {
            if (scheduleChartWindow != null && scheduleChartWindow.IsVisible)
            {
                scheduleChartWindow.Close();
            }
            Utility.ChangeEnableDisable(btnChart, false);

            DisplayScheduleInfo();
        }
        private void toggleScheduleMode_Unchecked(object sender, RoutedEventArgs e)
        {
            Utility.ChangeEnableDisable(btnChart, true);

            DisplayScheduleInfo();
        }

        #endregion

        #region Page_Initilized, 時刻選択

        /// <summary>
        /// Sizes the page grid to the page dimensions held by MainWindow.
        /// </summary>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }

        /// <summary>
        /// The three picker handlers differ only in which combo changed. Each one stores the time
        /// and then redisplays.
        /// </summary>
        private void utpTime_ComboHourSelectionChanged(object sender, RoutedEventArgs e)
        {
            utpTime_ComboSelectionChangedCore(sender, UserTimePicker.ComboTimeKind.HOUR);
            DisplayScheduleInfo();
        }

        private void utpTime_ComboMinuteSelectionChanged(object sender, RoutedEventArgs e)
        {
            utpTime_ComboSelectionChangedCore(sender, UserTimePicker.ComboTimeKind.MINUTE);
            DisplayScheduleInfo();
        }

        private void utpTime_ComboHourMinuteSelectionChanged(object sender, RoutedEventArgs e)
        {
            utpTime_ComboSelectionChangedCore(sender, UserTimePicker.ComboTimeKind.HOUR_MINUTE);
            DisplayScheduleInfo();
        }

        /// <summary>
        /// Finds the row of the sender. If the combo that changed has no selection, it returns.
        /// Otherwise a missing hour or minute defaults to 0. The selected indexes are used directly
        /// as values, so hour index 7 with no minute gives origin plus 07:00. Storing a time also
        /// enables that row's scene combo.
        /// </summary>
        private void utpTime_ComboSelectionChangedCore(object sender, UserTimePicker.ComboTimeKind comboTimeKind)
        {
            UserTimePicker utp = sender as UserTimePicker;
            if (utp == null) { return; }

            int timeIndex = 0;
            for (; timeIndex < utpTimes.Length; timeIndex++)
            {
                if (utp.Equals(utpTimes[timeIndex])) { break; }
            }

            switch (comboTimeKind)
            {
                case UserTimePicker.ComboTimeKind.HOUR: if (utp.HourSelectedIndex < 0) { return; } break;
                case UserTimePicker.ComboTimeKind.MINUTE: if (utp.MinuteSelectedIndex < 0) { return; } break;
                case UserTimePicker.ComboTimeKind.HOUR_MINUTE: if (utp.HourMinuteSelectedIndex < 0) { return; } break;
            }

            int hour = utp.HourSelectedIndex;
            int minute = utp.MinuteSelectedIndex;
            switch (comboTimeKind)
            {
                case UserTimePicker.ComboTimeKind.HOUR: if (minute < 0) { minute = 0; } break;
                case UserTimePicker.ComboTimeKind.MINUTE: if (hour < 0) { hour = 0; } break;
                case UserTimePicker.ComboTimeKind.HOUR_MINUTE: if (minute < 0) { minute = 0; } if (hour < 0) { hour = 0; } break;
            }
            // For example, hour 7 and minute 30 give SCHEDULE_PATTERN_DT_ORIGIN plus 7.5 hours.
            // Only the time of day carries meaning relative to the origin.
            var valDT = CommonDef.SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(hour, minute, 0);
            
            CGI.GetControllerInfo().ScheduleInfo.GetSchedulePatternInfos()[scheduleIndex].TimeSchedules[timeIndex].Time = valDT;
            comboScenes[timeIndex].IsEnabled = true;
        }

        #endregion

        /// <summary>
        /// Prints the page grid and uses the title text as the job description.
        /// </summary>
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            Utility.PrintVisual(this.gridPage, this.lblTitle.Content.ToString());
        }

        private void btnChart_Click(object sender, RoutedEventArgs e)
        {
            // Allows only one visible chart window. A closed one is replaced by a fresh window
            // bound to the current series.
            if (scheduleChartWindow != null && scheduleChartWindow.IsVisible) { return; }

            try
            {
                scheduleChartWindow = new ScheduleChartWindow();
                scheduleChartWindow.SetDataContext(this.ScheduleDataIS);

                scheduleChartWindow.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Closes the chart so it does not outlive the page, then runs the base unload logic.
        /// </summary>
        protected override void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            if (scheduleChartWindow != null && scheduleChartWindow.IsVisible)
            {
                scheduleChartWindow.Close();
            }

            base.Page_Unloaded(sender, e);
        }

        /// <summary>
        /// Applies the same chart close and disable rule as the Checked and Unchecked handlers,
        /// using IsChecked as read when the mouse goes down.
        /// </summary>
        private void utbScheduleMode_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            UserToggleButton utb = sender as UserToggleButton;
            if (utb == null) { return; }

            if (utb.IsChecked)
            {
                if (scheduleChartWindow != null && scheduleChartWindow.IsVisible)
                {
                    scheduleChartWindow.Close();
                }
            }
            Utility.ChangeEnableDisable(btnChart, !utb.IsChecked);

            DisplayScheduleInfo();
        }

        #region スケジュールモード、シーン選択

        /// <summary>
        /// Reacts only to the controller combo. It switches CGI.SelectedControllerNo, rebinds the
        /// page to that controller's ScheduleInfo and redisplays while keeping the same
        /// scheduleIndex.
        /// </summary>
        private void comboTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(IsLoaded)) { return; }

            ComboBox combo = sender as ComboBox;
            if (combo == null) { return; }

            int Index = combo.SelectedIndex;
            if (Index < 0) { return; }

            if (combo.Equals(comboController))
            {
                CGI.SelectedControllerNo = CGI.ControllerInfos[Index].No;
                this.DataContext = CGI.GetControllerInfo().ScheduleInfo;
                DisplayScheduleInfo();
            }
        }

        /// <summary>
        /// The byte cast holds because the list comes from SCHEDULE_NAMES. Every later edit, send
        /// and receive uses this index.
        /// </summary>
        private void comboSchedule_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(IsLoaded)) { return; }

            ComboBox combo = sender as ComboBox;
            if (combo == null) { return; }

            int Index = combo.SelectedIndex;
            if (Index < 0) { return; }
            scheduleIndex = (byte)Index;

            DisplayScheduleInfo();
        }

        /// <summary>
        /// Writes the combo index as the row's SceneId. Only the chart is rebuilt here, because
        /// changing a scene does not change the row order.
        /// </summary>
        private void comboScene_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!(IsLoaded)) { return; }

            ComboBox combo = sender as ComboBox;
            if (combo == null) { return; }

            int Index = combo.SelectedIndex;
            if (Index < 0) { return; }

            int comboIndex = 0;
            for (;comboIndex < comboScenes.Length; comboIndex++)
            {
                if (combo.Equals(comboScenes[comboIndex])) { break; }
            }

            CGI.GetControllerInfo().ScheduleInfo.GetSchedulePatternInfos()[scheduleIndex].TimeSchedules[comboIndex].SceneId = (SCENE_ID)Index;
            UpdateScheduleDataItemsSource();
        }

        #endregion

        /// <summary>
        /// Worker-thread entry to DisplayScheduleInfo. It blocks until the redraw finishes.
        /// </summary>
        void DisplayScheduleInfoDispatch()
        {
            this.Dispatcher.Invoke(new Action(delegate()
            {
                DisplayScheduleInfo();
            }));
        }

        /// <summary>
        /// Normalizes the current pattern in the model: Pack in timer mode, or SortByDt otherwise.
        /// It then copies each TimeSchedule into the row at the same position and rebuilds the
        /// chart series. Any exception, such as a missing controller, is swallowed.
        /// </summary>
        void DisplayScheduleInfo()
        {
            try
            {
                ScheduleInfo si = CGI.GetControllerInfo().ScheduleInfo;
                SchedulePatternInfo spi = si.GetSchedulePatternInfos()[scheduleIndex];

                if (si.IsScheduleModeTimer) { spi.Pack(); }
                else { spi.SortByDt(); }

                for (int index = 0; index < spi.TimeSchedules.Count; index++)
                {
                    DateTime? dt = spi.TimeSchedules[index].Time;

                    // The scene is set before the time check, so an empty row still shows its
                    // stored, usually default, scene while disabled.
                    comboScenes[index].SelectedIndex = (int)spi.TimeSchedules[index].SceneId;
                    
                    if (dt == null || !(dt.HasValue))
                    {
                        utpTimes[index].ClearAllSelection();
                        comboScenes[index].IsEnabled = false;
                        btnDels[index].Visibility = System.Windows.Visibility.Hidden;
                    }
                    else 
                    {
                        // Hour and minute map straight to combo indexes, the inverse of
                        // utpTime_ComboSelectionChangedCore.
                        utpTimes[index].HourSelectedIndex = dt.Value.Hour;
                        utpTimes[index].MinuteSelectedIndex = dt.Value.Minute;
                        comboScenes[index].IsEnabled = true;
                        btnDels[index].Visibility = System.Windows.Visibility.Visible;
                    }
                }

                UpdateScheduleDataItemsSource();
            }
            catch (Exception ex) { Utility.Unuse(ex); }
        }

        /// <summary>
        /// Rebuilds both step series from the current pattern. The chart is detached and refreshed
        /// first, so it never draws half-built collections. In timer mode the method returns with
        /// empty series and leaves the chart's DataContext null.
        /// </summary>
        void UpdateScheduleDataItemsSource()
        {
            try
            {
                this.ScheduleDataIS.ScheduleDataCircuit1.Clear();
                this.ScheduleDataIS.ScheduleDataCircuit2.Clear();

                ScheduleInfo si = CGI.GetControllerInfo().ScheduleInfo;
                if (scheduleChartWindow != null)
                {
                    scheduleChartWindow.SetDataContext(null);
                    scheduleChartWindow.Refresh();
                }
                if (si.IsScheduleModeTimer) { return; }

                SchedulePatternInfo spi = si.GetSchedulePatternInfos()[scheduleIndex];
                List<SceneInfo> scenes = CGI.GetControllerInfo().SceneInfos;

                double dimmrate1_1, dimmrate1_2;
                dimmrate1_1 = dimmrate1_2 = 0;
                DateTimeVal scheduleData;
                for (int index = 0; index < spi.TimeSchedules.Count; index++)
                {
                    DateTime? dt = spi.TimeSchedules[index].Time;
                    // Stops at the first row without a time, so only the leading filled rows reach
                    // the chart.
                    if (!dt.HasValue) { break; }

                    // Every row after the first gets an extra point one second earlier that
                    // carries the previous level, which draws a vertical step. For example, 06:00
                    // at 100 and 18:00 at 0 give 06:00=100, 17:59:59=100, 18:00=0.
                    if (index != 0)
                    {
                        scheduleData = new DateTimeVal();
                        scheduleData.dt = dt.Value.AddSeconds(-1);
                        scheduleData.val = dimmrate1_1;
                        this.ScheduleDataIS.ScheduleDataCircuit1.Add(scheduleData);

                        scheduleData = new DateTimeVal();
                        scheduleData.dt = dt.Value.AddSeconds(-1);
                        scheduleData.val = dimmrate1_2;
                        this.ScheduleDataIS.ScheduleDataCircuit2.Add(scheduleData);
                    }

                    SCENE_ID sceneId = spi.TimeSchedules[index].SceneId;
                    // The scene is found by using the SCENE_ID's numeric value as a list position.
                    // The level plotted is half of TargetDimmRate1Half; for example, 200 plots as
                    // 100.
                    double val1half = scenes[(int)sceneId].TargetDimmRate1Half / 2d;
                    scheduleData = new DateTimeVal();
                    scheduleData.dt = dt.Value;
                    scheduleData.val = val1half;
                    // Remembered so that the next row's step point and the closing point can carry
                    // this level forward.
                    dimmrate1_1 = val1half;
                    this.ScheduleDataIS.ScheduleDataCircuit1.Add(scheduleData);

                    double val2half = scenes[(int)sceneId].TargetDimmRate2Half / 2d;
                    scheduleData = new DateTimeVal();
                    scheduleData.dt = dt.Value;
                    scheduleData.val = val2half;
                    dimmrate1_2 = val2half;
                    this.ScheduleDataIS.ScheduleDataCircuit2.Add(scheduleData);
                }

                // Extends the last level to SCHEDULE_PATTERN_DT_LAST. This runs only when at least
                // one row had a time, so an empty pattern plots nothing.
                if (this.ScheduleDataIS.ScheduleDataCircuit1.Count != 0)
                {
                    scheduleData = new DateTimeVal();
                    scheduleData.dt = CommonDef.SCHEDULE_PATTERN_DT_LAST;
                    scheduleData.val = dimmrate1_1;
                    this.ScheduleDataIS.ScheduleDataCircuit1.Add(scheduleData);
                }

                if (this.ScheduleDataIS.ScheduleDataCircuit2.Count != 0)
                {
                    scheduleData = new DateTimeVal();
                    scheduleData.dt = CommonDef.SCHEDULE_PATTERN_DT_LAST;
                    scheduleData.val = dimmrate1_2;
                    this.ScheduleDataIS.ScheduleDataCircuit2.Add(scheduleData);
                }

                // Reattaches the rebuilt series to an existing chart window.
                if (scheduleChartWindow != null)
                {
                    scheduleChartWindow.SetDataContext(this.ScheduleDataIS);
                }
            }
            catch (Exception ex) { Utility.Unuse(ex); }
        }

    }
}
