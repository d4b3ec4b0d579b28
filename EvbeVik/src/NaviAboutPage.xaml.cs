/*
 * Shows the application's about page. The texts come from resource strings and a version constant.
 * The page grid takes the main window's page size. The print menu prints that grid, and a button
 * opens the license window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// NaviAboutPage.xaml の相互作用ロジック
    /// </summary>
    internal partial class NaviAboutPage : BasePage
    {
        public NaviAboutPage()
        {
            try
            {
                // SetText uses the named controls that InitializeComponent creates, so it must run
                // after it. Any exception here is shown as an error box instead of leaving the
                // constructor.
                InitializeComponent();
                SetText();
            }
            catch (Exception ex)
            {
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        override protected void Page_Initialized(object sender, EventArgs e)
        {
            // Sizes the page grid from the static page size on MainWindow, the same way the clock
            // and wireless-check pages size theirs.
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;

        }

        override protected void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // Prints the page grid and passes the title label's text as the second argument.
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }

        /// <summary>
        /// ユーザ操作機能ページ表示完了時の処理です
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// テキストの設定をします
        /// </summary>
        override protected void SetText()
        {
            this.Title = Properties.Resources.ABOUT_WINDOW_TITLE;
            lblApp.Content = Properties.Resources.EASY_SETTING_TEXT;
            labelCopyRight.Content = Properties.Resources.COPYRIGHT_TEXT;
            tbNotice.Text = Properties.Resources.NOTICE_TEXT;
            lblVersion.Content = CommonDef.VESION_STR;
            miPrint.Header = Properties.Resources.PRINT_TEXT;
        }

        /// <summary>
        /// ボタン_Microsoft社Publick Licenseをクリックをクリックした時の処理です
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void btnAboutMsPL_Click(object sender, RoutedEventArgs e)
        {
            LicenseWindow lWin = new LicenseWindow();
            // ShowDialog opens the license window modally and returns only after that window is
            // closed.
            lWin.ShowDialog();
        }
    }
}
