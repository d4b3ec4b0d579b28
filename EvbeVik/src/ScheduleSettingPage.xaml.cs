/*
 * Serves as the schedule menu page. The constructor fills labels and tooltips with localized text
 * and hides the power trend button in IR mode. Each button click navigates to a page object held
 * as a static member of MainWindow. Page_Initialized sizes the root grid to MainWindow's page
 * dimensions, and the print menu item prints that grid with the title text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// ScheduleSettingPage.xaml 的互動邏輯
    /// </summary>
    internal partial class ScheduleSettingPage : BasePage
    {
        public ScheduleSettingPage()
        {
            InitializeComponent();
            SetText();

            // In IR mode the trend button's grid is collapsed and gridControl loses one column, so
            // the remaining controls fill the grid without an empty column.
            if (MainWindow.IsIRMode)
            {
                this.gridBtnTrend.Visibility = Visibility.Collapsed;
                gridControl.Columns -= 1;
            }
        }

        protected override void SetText()
        {
            lblTitle.Content = Properties.Resources.SCHEDULE_SETTING_TEXT;

            lblControl1.Content = Properties.Resources.NORMAL_SCENE_TEXT;
            lblControl2.Content = Properties.Resources.DIMMING_CONTROL_TEXT;
            lblControl3.Content = Properties.Resources.POWER_TREND_TEXT;
            lblControl4.Content = Properties.Resources.SETTING_TEXT;

            btnBack.Content = Properties.Resources.BACK_TEXT;
            // These five labels take their text from the NORDERIX.MILCOSComm resource set rather
            // than this project's Properties.Resources.
            lblScheduleExec.Content = NORDERIX.MILCOSComm.Properties.Resources.EXEC_SCHEDULE_TEXT;
            lblSchedulePattern.Content = NORDERIX.MILCOSComm.Properties.Resources.SCHEDULE_PATTERN_TEXT;
            lblWeekSchedule.Content = NORDERIX.MILCOSComm.Properties.Resources.WEEK_SCHEDULE_TEXT;
            lblYearSchedule.Content = NORDERIX.MILCOSComm.Properties.Resources.YEAR_SCHEDULE_TEXT;
            lblConfirmSchedule.Content = NORDERIX.MILCOSComm.Properties.Resources.CONFIRM_SCHEDULE_TEXT;

            miPrint.Header = Properties.Resources.PRINT_TEXT;

            tooltipScheduleExec.Content = Properties.Resources.TOOLTIP_SCHEDULE_EXEC_TEXT;
            tooltipSchedulePatternSetting.Content = Properties.Resources.TOOLTIP_SCHEDULE_PATTERN_SETTING_TEXT;
            tooltipWeekScheduleSetting.Content = Properties.Resources.TOOLTIP_WEEK_SCHEDULE_SETTING_TEXT;
            tooltipYearScheduleSetting.Content = Properties.Resources.TOOLTIP_YEAR_SCHEDULE_SETTING_TEXT;
            tooltipConfirmSchedule.Content = Properties.Resources.TOOLTIP_CONFIRM_SCHEDULE_TEXT;

            // tooltipList gathers the five tooltips so that the loop below can attach the shared
            // whenToolTipOpened handler to each one's Opened event.
            tooltipList = new List<ToolTip>() {
                tooltipScheduleExec, tooltipSchedulePatternSetting, tooltipWeekScheduleSetting, tooltipYearScheduleSetting, tooltipConfirmSchedule
            };

            foreach (ToolTip t in tooltipList)
            {
                t.Opened += new RoutedEventHandler(whenToolTipOpened);
            }
        }


        /// <summary>
        /// Each click handler passes the matching MainWindow page instance to this page's
        /// NavigationService, so the same page object is shown on every visit.
        /// </summary>
        private void btnScheduleExec_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(MP.scheduleExecPage);
        }

        private void btnSchedulePatternSetting_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(MP.schedulePatternPage);
        }

        private void btnWeekScheduleSetting_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(MP.weekSchedulePage);
        }

        private void btnYearScheduleSetting_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(MP.yearSchedulePage);
        }

        private void btnConfirmSchedule_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(MP.scheduleConfirmPage);
        }

        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // The root grid takes a fixed size from MainWindow, and gridPage is also the visual
            // that miPrint_Click prints.
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }

        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // The second argument is the title label's text, which SetText set from
            // SCHEDULE_SETTING_TEXT.
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }
    }
}
