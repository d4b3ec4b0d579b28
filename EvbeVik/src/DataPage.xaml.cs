/*
 * Builds the data management menu page. The constructor fills the localized labels and tooltips,
 * and in IR mode it hides the trend button and the copy-setting cell. The three action buttons all
 * open the same DataOperationPage instance that MainWindow holds. Each one first sets that page's
 * operationKind and then navigates to it. The copy-setting button is enabled on load only when
 * more than one controller is listed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Versioning;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using EvbeVik;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// DataPage.xaml에 대한 상호 작용 논리
    /// </summary>
    internal partial class DataPage : BasePage
    {
        public DataPage() : base()
        {
            InitializeComponent();
            SetText();
            if(MainWindow.IsIRMode == true)
            {
                gridBtnTrend.Visibility = Visibility.Collapsed;
                // Collapsed takes the trend button out of the layout, so the control grid loses
                // one column to keep an empty slot from showing.
                gridControl.Columns -= 1;
            }
        }

        protected override void SetText()
        {
            btnBack.Content = Properties.Resources.BACK_TEXT;
            lblTitle.Content = Properties.Resources.SETTING_DATA_MANAGEMENT_TEXT;
            lblControl1.Content = Properties.Resources.NORMAL_SCENE_TEXT;
            lblControl2.Content = Properties.Resources.DIMMING_CONTROL_TEXT;
            lblControl3.Content = Properties.Resources.POWER_TREND_TEXT;
            lblControl4.Content = Properties.Resources.SETTING_TEXT;
            lblBatchSendRecv.Content = Properties.Resources.BATCH_SEND_RECV_TEXT;
            lblCopySetting.Content = Properties.Resources.COPY_SETTING_TEXT;
            lblSettingFile.Content = Properties.Resources.FILE_TEXT + " " + Properties.Resources.SAVE_LOAD_TEXT;

            miPrint.Header = Properties.Resources.PRINT_TEXT;

            tooltipBatchSendRecv.Content = Properties.Resources.TOOLTIP_BATCH_SEND_RECV_TEXT;
            tooltipCopySetting.Content = Properties.Resources.TOOLTIP_COPY_SETTING_TEXT;
            if(MainWindow.IsIRMode == true)
            {
                // IR mode gets its own wording for the settings-file tooltip.
                tooltipSettingFile.Content = Properties.Resources.TOOLTIP_SETTING_FILE_TEXT_IR;
            }
            else
            {
                tooltipSettingFile.Content = Properties.Resources.TOOLTIP_SETTING_FILE_TEXT;
            }
            // The inherited tooltip list collects all three tooltips, so each one gets the same
            // inherited Opened handler.
            tooltipList = new List<ToolTip>() { tooltipBatchSendRecv, tooltipCopySetting, tooltipSettingFile };
            foreach (ToolTip tooltip in tooltipList)
            {
                tooltip.Opened += whenToolTipOpened;
            }

            if(MainWindow.IsIRMode == true)
            {
                // Hidden, unlike Collapsed, keeps the cell's space, so the dummy grid fills that
                // spot and the layout does not shift.
                gridCopySetting.Visibility = Visibility.Hidden;
                gridCopySetting_dummy.Visibility = Visibility.Visible;
            }
            else
            {
                gridCopySetting.Visibility = Visibility.Visible;
                gridCopySetting_dummy.Visibility = Visibility.Hidden;
            }
        }

        protected override void Page_Initialized(object sender, EventArgs e)
        {
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // With zero or one controller the button is disabled, and with two or more it is
            // enabled. The check runs on every load, so it follows changes to the controller list.
            if(CGI.ControllerInfos.Count > 1)
            {
                Utility.ChangeEnableDisable(btnCopySetting, true);
            }
            else
            {
                Utility.ChangeEnableDisable(btnCopySetting, false);
            }
        }

        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // The current title text names the printed page.
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }

        private void btnBatchSendRecve_Click(object sender, RoutedEventArgs e)
        {
            // The kind must be set before Navigate, because the page instance is shared and would
            // otherwise keep the last kind chosen.
            MP.dataOperationPage.operationKind = DataOperationPage.OperationKind.BATCH_SEND_RECV;
            NavigationService.Navigate(MP.dataOperationPage);
        }

        private void btnCopySetting_Click(object sender, RoutedEventArgs e)
        {
            MP.dataOperationPage.operationKind = DataOperationPage.OperationKind.COPY_SETTING;
            NavigationService.Navigate(MP.dataOperationPage);
        }

        private void btnSettingFile_Click(object sender, RoutedEventArgs e)
        {
            MP.dataOperationPage.operationKind = DataOperationPage.OperationKind.SETTING_FILE;
            NavigationService.Navigate(MP.dataOperationPage);
        }
    }
}
