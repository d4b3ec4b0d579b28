using System.Windows;

namespace EvbeVik
{
    /// <summary>
    /// AboutWindow.xaml の相互作用ロジック
    /// The version information the splash page's About button shows: the same items the easy
    /// mode's NaviAboutPage shows, for the normal program.
    /// </summary>
    partial class AboutWindow : Window
    {
        public AboutWindow()
        {
            InitializeComponent();
            SetText();
        }

        /// <summary>
        /// テキストの設定をします
        /// </summary>
        private void SetText()
        {
            this.Title = Properties.Resources.ABOUT_WINDOW_TITLE;
            lblApp.Content = Properties.Resources.LIGHTING_CONTROL_TEXT;
            lblVersion.Content = CommonDef.VESION_STR;
            lblCorp.Content = Properties.Resources.CORP_TEXT;
            labelCopyRight.Content = Properties.Resources.COPYRIGHT_TEXT;
            tbNotice.Text = Properties.Resources.NOTICE_TEXT;
            btnClose.Content = Properties.Resources.CLOSE_TEXT;
        }

        /// <summary>
        /// Microsoft Public Licenseボタンをクリックした時の処理です
        /// </summary>
        private void btnAboutMsPL_Click(object sender, RoutedEventArgs e)
        {
            LicenseWindow lWin = new LicenseWindow();
            lWin.Owner = this;
            lWin.ShowDialog();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
