/*
 * First page of the navigation wizard, offering to start wireless setup, check the wireless state,
 * skip to home, or mark the controller as not wireless. Every target is a page instance held in
 * static members of MainWindow (aliased MP), so pages are reused rather than rebuilt on each
 * visit. The static flag isEasySettingForWirelessController is shared across pages: construction
 * resets it to true, and only the not-wireless button sets it to false. Constructor failures are
 * shown in an error message box instead of being thrown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// NaviFirstStepPage.xaml の相互作用ロジック
    /// </summary>
    partial class NaviFirstStepPage : BasePage
    { 
        /// <summary>
        /// Static, so the choice outlives this page and can be read elsewhere without a page
        /// reference.
        /// </summary>
        public static bool isEasySettingForWirelessController = true;

        public NaviFirstStepPage()
        {
            try
            {
                InitializeComponent();

                this.SetText();

                // Reset on each construction, and the not-wireless button is collapsed, so the
                // false path stays hidden unless its visibility is changed.
                isEasySettingForWirelessController = true;
                this.btnNotWireless.Visibility = Visibility.Collapsed;
            }
            catch (Exception e)
            {
                Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        protected override void SetText()
        {
            this.miPrint.Header = Properties.Resources.PRINT_TEXT;

            // Tells the user to press the wireless setting button, or the already-configured
            // button if setup was done before.
            this.tbFirstStepMessage2.Text = "上記のワイヤレス設定作業をおこなうために\r\n\"ワイヤレス設定\"ボタンを押してください。\r\n既にワイヤレス設定作業をおこなっている\r\n場合は、\"設定済み\"ボタンを押してください。";

        }


        /// <summary>
        /// ページ初期化時に実行されるイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            this.gridPage.Height = MP.PageHeight;
            this.gridPage.Width = MP.PageWidth;
        }
        
        /// <summary>
        /// 印刷ボタンを押下したときのイベントハンドラです。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void miPrint_Click(Object sender, RoutedEventArgs e)
        {
            // The title label's content becomes the print title, so it must not be null or
            // ToString throws.
            Utility.PrintVisual(this.gridPage, this.lblTitle.Content.ToString());
        }

        /// <summary>
        /// ワイヤレスの確認を押下時のイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void btnCheckWireless_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(MP.naviCheckWirelessPage);
        }

        private void btnWirelessSetting_Click(object sender, RoutedEventArgs e)
        {
            // The setting page is a shared instance, so its step is reset to FIRST before
            // navigating, even after an earlier visit.
            MP.naviWirelessSettingPage.SetStep(NaviWirelessSettingPage.STEP.FIRST);
            NavigationService.Navigate(MP.naviWirelessSettingPage);
        }

        /// <summary>
        /// スキップを押下時のイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベント発行元</param>
        /// <param name="e">イベント引数</param>
        private void btnSkip_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(MP.naviHomePage);
        }

        private void btnNotWireless_Click(object sender, RoutedEventArgs e)
        {
            // Set before navigating so the flag already holds false when the home page is shown.
            isEasySettingForWirelessController = false;

            NavigationService.Navigate(MP.naviHomePage);
        }
        
    }
}
