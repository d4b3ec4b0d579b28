/*
 * Password gate page that a caller points at a destination with SetNextPage. The user's input is
 * hashed with SHA-256 and compared against two stored hash values, and a match with either one
 * navigates to that destination. Empty or wrong input shows a message in an inline panel instead.
 * On load the panel is hidden, and so are the Home and Option buttons.
 */
using EvbeVik.Properties;
using System;
using System.Windows;
using System.Windows.Controls;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// パスワード入力画面
    /// </summary>
    internal partial class PasswordInputPage : BasePage
    {
        public PasswordInputPage()
        {
            this.InitializeComponent();
            this.SetText();
        }

        #region "変数宣言"
        /// <summary>
        /// 入力画面が完了した場合、次に表示さる画面
        /// </summary>
        private BasePage nextPage;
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
            // Same sizing as the other pages, using MainWindow's shared page dimensions.
            this.gridPage.Height = MP.PageHeight;
            this.gridPage.Width = MP.PageWidth;
        }
        
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            Utility.PrintVisual(this.gridPage, this.lblTitle.Content.ToString());
        }

        /// <summary>
        /// エラーメッセージパネルを非表示
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            gridMessage.Visibility = Visibility.Collapsed;

            // Home and Option would lead past the password check, so this page offers Back only.
            this.btnHome.Visibility = Visibility.Collapsed;
            this.btnOption.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// この画面の正しいパスワードが入力された場合の、次に遷移する画面を設定する
        /// </summary>
        /// <param name="nextPage">次に遷移する画面</param>
        public void SetNextPage(BasePage nextPage)
        {
            // This only stores the destination, so call it before the user can press Confirm,
            // because btnConfirm_Click navigates to whatever is stored here.
            this.nextPage = nextPage;
        }

        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            // 入力されたパスワードを比較対象にする
            string pw = passboxOld0.Password;
            
            // パスワードが入力されているかチェック
            if (string.IsNullOrWhiteSpace(pw))
            {
                // Empty or whitespace-only input stops here before any hashing takes place.
                tbErrorMessage.Text = "パスワードを入力してください。";
                gridMessage.Visibility = Visibility.Visible;
                return;
            }

            // 入力されたパスワードを比較対象にする
            string checkPw = Utility.CalcSHA256Val(pw);

            // ハッシュ化された設定パスワードと同じになる場合は、次の画面に遷移
            if (String.Compare(Utility.GetEPW(), checkPw) != 0 &&
                String.Compare(Properties.Settings.Default.MagicEPW, checkPw) != 0)
            {
                // This is reached only when the hash matches neither the value from Utility.GetEPW
                // nor the MagicEPW setting. A match with either one lets the user through.
                tbErrorMessage.Text = "パスワードが正しくありません。";
                gridMessage.Visibility = Visibility.Visible;
                return;
            }

            // Only reached after a hash match, and it goes to the page given by the latest
            // SetNextPage call.
            NavigationService.Navigate(nextPage);
            return;
        }

        private void btnCloseMessage_Click(object sender, RoutedEventArgs e)
        {
            // Only hides the panel. The password box keeps its contents, so the user can correct
            // the entry.
            gridMessage.Visibility = Visibility.Collapsed;
        }
    }
}
