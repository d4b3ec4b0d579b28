/*
 * Home screen page that sizes its grid to the main window's page dimensions, prints that grid on
 * request, and sends each button to a shared page instance held as a static on MainWindow. The
 * dimming-rate, illumination-pattern and schedule buttons first call
 * NaviModelCasePage.SetModelCaseInfo(255) and set the target page's display mode with false
 * arguments before navigating. The wireless-check button selects the DEFAULT display mode first,
 * and the model-case and setting-file buttons navigate directly.
 */
using EvbeVik.Properties;
using System;
using System.Windows;
using System.Windows.Controls;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// Home画面
    /// </summary>
    internal partial class NaviHomePage : BasePage
    {
        /// <summary>
        /// Static, so it is shared by every instance, and each construction replaces it with a new
        /// ModelCaseInfo(255).
        /// </summary>
        public static ModelCaseInfo modelCaseInfo;

        #region "コンストラクタ"
        public NaviHomePage()
        {
            // Any exception is shown in an error message box and not rethrown, so the page object
            // is still created even if initialization stopped partway.
            try
            {
                this.InitializeComponent();
                this.SetText();
                modelCaseInfo = new ModelCaseInfo(255);
            }
            catch (Exception ex)
            {
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        } 
        #endregion

        protected override void SetText()
        {
            this.miPrint.Header = Properties.Resources.PRINT_TEXT;
        }

        /// <summary>
        /// 画面を描きながら指定した位置を直接クリックすると?の画面が開いていたので再発防止で追加
        /// </summary>
        protected override void Page_Initialized(Object sender, EventArgs e)
        {
            // The size comes from MainWindow's static values, so every page built this way shares
            // the same dimensions.
            this.gridPage.Height = MP.PageHeight;
            this.gridPage.Width = MP.PageWidth;
        }

        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // Prints the whole page grid and passes the title label's text along with it.
            Utility.PrintVisual(this.gridPage, this.lblTitle.Content.ToString());
        }

        private void btnDimmingRate_Click(object sender, RoutedEventArgs e)
        {
            // Model-case info is reset before the target page is shown, so that page does not pick
            // up a previously chosen case.
            NaviModelCasePage.SetModelCaseInfo(255);
            MP.naviDimmingRatePage.SetDisplayMode(false, false);
            NavigationService.Navigate(MP.naviDimmingRatePage);
        }

        private void btnMakeIllumiPattern_Click(object sender, RoutedEventArgs e)
        {
            NaviModelCasePage.SetModelCaseInfo(255);
            MP.naviScenePage.SetDisplayMode(false);
            NavigationService.Navigate(MP.naviScenePage);
        }

        private void btnMakeSchedule_Click(object sender, RoutedEventArgs e)
        {
            NaviModelCasePage.SetModelCaseInfo(255);
            MP.naviSchedulePage.SetDisplayMode(false);
            NavigationService.Navigate(MP.naviSchedulePage);
        }

        private void btnModelCase_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(MP.naviModelCasePage);
        }

        private void btnCheckWireless_Click(object sender, RoutedEventArgs e)
        {
            // The display mode is set explicitly on each visit because the page instance is shared
            // and may keep a mode set elsewhere.
            MP.naviCheckWirelessPage.SetDispMode(NaviCheckWirelessPage.DISP_MODE.DEFAULT);
            NavigationService.Navigate(MP.naviCheckWirelessPage);
        }

        private void btnSettingFile_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(MP.naviReadWritePage);
        }
    }
}
