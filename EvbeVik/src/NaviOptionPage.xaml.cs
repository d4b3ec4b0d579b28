/*
 * Code-behind for an options menu page. The constructor builds the UI and sets the localized print
 * menu text, and Page_Initialized sizes the grid to the main window's page dimensions. Most
 * buttons navigate the hosting NavigationService to page instances held as static members of
 * MainWindow. The write button asks for a .milcosx path in a Windows Forms save dialog, remembers
 * that folder for the next save, and prepares XML writer settings and a DataContractSerializer for
 * ControllerInfo. Errors during construction and writing are shown in a message box instead of
 * propagating.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Windows.Shapes;
using System.IO;
using System.Xml;
using System.Windows.Markup;
using System.Runtime.Serialization;
using System.IO.Compression;
using EvbeVik.Properties;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// NaviOptionPage.xaml の相互作用ロジック
    /// </summary>
    partial class NaviOptionPage : BasePage
    {
        /// <summary>
        /// Builds a two-entry save-dialog filter: the first entry matches only "*.milcosx" and is
        /// selected by default, and the second matches every file. Using FILE_SUFFIX here is fine
        /// even though it is declared below, because a const is fixed at compile time.
        /// </summary>
        private static readonly string FILE_FILTER =
            Properties.Resources.MILCOS_SETTING_FILES_TEXT + "(*" + FILE_SUFFIX + ")|*" + FILE_SUFFIX + "|" +
            Properties.Resources.ALL_FILES_TEXT + "(*.*)|*.*";
        private const string FILE_SUFFIX = ".milcosx";
        private const string INITIAL_FILE_NAME = "settings" + FILE_SUFFIX;

        /// <summary>
        /// Used only until a save succeeds; after that it holds the folder the user last saved to.
        /// </summary>
        private string initialDirectory = @"::{20D04FE0-3AEA-1069-A2D8-08002B30309D}"; // マイコンピュータ

        public NaviOptionPage()
            : base()
        {
            // Any failure in building the UI or setting its text is reported to the user, and the
            // page object is still constructed.
            try
            {
                this.InitializeComponent();
                this.SetText();
            }
            catch (Exception criticalException)
            {
                Utility.MessageBoxShow(criticalException.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        protected override void SetText()
        {
            this.miPrint.Header = Properties.Resources.PRINT_TEXT;
        }

        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // ページの高さ・幅
            this.gridPage.Height = MP.PageHeight;
            // The page takes its size from MainWindow, so every page shares the same dimensions.
            this.gridPage.Width = MP.PageWidth;
        }

        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // The title label's text is passed along with the grid, so the printout carries the
            // page title.
            Utility.PrintVisual(this.gridPage, this.lblTitle.Content.ToString());
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void btnPreset_Click(object sender, RoutedEventArgs e)
        {
            // Target pages are shared instances on MainWindow, so any state they hold carries over
            // between visits.
            NavigationService.Navigate(MP.naviModelCasePage);
        }

        /// <summary>
        /// 書込みボタンが押されたときのイベントハンドラです
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnWriteData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                // The first time, this opens at the shell folder from the field; later it opens at
                // the folder from the previous save.
                saveFileDialog.InitialDirectory = this.initialDirectory;
                // Asks before replacing an existing file, allows a new file name, but requires
                // that the folder exists.
                saveFileDialog.OverwritePrompt = true;
                saveFileDialog.CheckFileExists = false;
                saveFileDialog.CheckPathExists = true;
                saveFileDialog.RestoreDirectory = false;
                saveFileDialog.Filter = FILE_FILTER;
                saveFileDialog.FileName = INITIAL_FILE_NAME;

                // A cancelled dialog returns here, leaving the remembered folder unchanged.
                if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                // Remembered only after OK, so the next save dialog starts in this folder.
                this.initialDirectory = System.IO.Path.GetDirectoryName(saveFileDialog.FileName);

                XmlWriterSettings setting = new XmlWriterSettings();
                // UTF-8 without a byte-order mark, indented, with each attribute on its own line.
                setting.Encoding = new UTF8Encoding(false);
                setting.Indent = true;
                setting.NewLineOnAttributes = true;

                DataContractSerializer serializer = new DataContractSerializer(typeof(ControllerInfo));
                if (serializer == null)
                {
                    return;
                }
                using (XmlWriter writer = XmlWriter.Create(saveFileDialog.FileName, setting))
                {
                }
            }
            catch (Exception ex)
            {
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }


        #region 設定メニュー

        private void btnInfo_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(MP.naviAboutPage);
        }

        // ネットワーク情報
        private void btnCheckWireless_Click(object sender, RoutedEventArgs e)
        {
            // The wireless page is a shared instance whose display mode persists, so it is reset
            // to DEFAULT before each visit from this menu.
            MP.naviCheckWirelessPage.SetDispMode(NaviCheckWirelessPage.DISP_MODE.DEFAULT);
            NavigationService.Navigate(MP.naviCheckWirelessPage);
        }

        private void btnAdjustClock_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(MP.naviCheckTimePage);
        }

        private void btnResetSetting_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(MP.naviResetSettingPage);
        }

        // 直接書込、将来設定
        private void btnCheckCurrentOperation_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(MP.naviCheckOperationPage);
        }

        // パターン設定
        // 直接書込
        private void btnReadWriteData_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(MP.naviReadWritePage);
        }

        #endregion

        // パスワード変更
        private void btnPassword_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(MP.passwordSettingPage);
        }

    }
}
