using System.Windows;

namespace EvbeVik
{
    /// <summary>
    /// LicenseWindow.xaml の相互作用ロジック
    /// Shows the Microsoft Public License, which the about page's Ms-PL button names.
    /// </summary>
    partial class LicenseWindow : Window
    {
        public LicenseWindow()
        {
            InitializeComponent();
            btnClose.Content = Properties.Resources.CLOSE_TEXT;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
