/*
 * Lets the user set, change or clear a stored password, which is kept only as the hash from
 * Utility.CalcSHA256Val. When a password is stored, btnSet_Click first checks the old password's
 * hash against the stored value or the MagicEPW setting. It then requires the two new entries to
 * match. A blank new password clears the stored value; any other password is hashed and stored.
 * UpdateEPWExists runs after each write, so the next click knows whether the old password is
 * needed.
 */
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using MP = EvbeVik.MainWindow;


namespace EvbeVik
{
	// Controls/Settings/PasswordSettingPage.xaml の相互作用ロジック
    internal partial class PasswordSettingPage : BasePage
    {
        /// <summary>
        /// Set by UpdateEPWExists from the stored value, on load and after btnSet_Click writes one.
        /// It decides whether btnSet_Click asks for the old password.
        /// </summary>
        private bool isEPWExists;

        // コンストラクタ
        public PasswordSettingPage()
        {
            try
            {
                // xamlファイルのparseによるオブジェクトツリーの構築
                // オブジェクトツリー上のUIコントロールを作成
                // xamlファイル内のプロパティ値設定処理
                InitializeComponent();

                // SetText assigns to controls, so it has to follow InitializeComponent, which
                // creates them.
                SetText();

            }
            catch (Exception e1)
            {
                Utility.MessageBoxShow(e1.Message, UserMessageBox.MessageKind.ERROR);
            }
        }
        
        /// <summary>
        /// 子クラスごとにテキスト反映処理を分けることができる
        /// </summary>
        protected override void SetText()
        {
            miPrint.Header = EvbeVik.Properties.Resources.PRINT_TEXT;
            btnSet.Content = EvbeVik.Properties.Resources.SETTING_TEXT;
        }

        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // ここにサイズ調整処理を記載
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }

        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }

        // ページがロードされたときに実行したい処理を記載
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Each visit starts with no message showing and re-reads whether a password is stored.
            gridMessage.Visibility = Visibility.Collapsed;
            UpdateEPWExists();
        }

        /// <summary>
        /// Reads the stored password and shows the old-password box only when one is stored.
        /// </summary>
        private void UpdateEPWExists()
        {
            // An empty or whitespace-only stored value counts as no password, so the old-password
            // box is hidden.
            if (string.IsNullOrWhiteSpace(Utility.GetEPW()))
            {
                isEPWExists = false;
                gridPassboxOld.Visibility = Visibility.Collapsed;
            }
            else
            {
                isEPWExists = true;
                gridPassboxOld.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 「指定した内容でパスワードを設定」ボタンのイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント送信オブジェクト</param>
        /// <param name="e">イベント状態</param>
        private void btnSet_Click(object sender, RoutedEventArgs e)
        {
            // The old password is checked only when one is stored. With none stored, a user can go
            // straight to entering a new one.
            if (isEPWExists == true)
            {
                // 設定済みのパスワードがある場合の処理
                string oldPW = passboxOld0.Password;

                // 未入力を弾く
                if (string.IsNullOrWhiteSpace(oldPW))
                {
                    tbErrorMessage.Text = "旧パスワードを入力してください。";
                    gridMessage.Visibility = Visibility.Visible;
                    return;
                }

                // Compared as a hash, because the values written at the set step are hashes.
                string ePwHash = Utility.CalcSHA256Val(oldPW);

                // 入力されたパスワードが正しいか調べる
                // クリア用パスワードも許容する
                if ((string.Compare(Utility.GetEPW(), ePwHash) != 0) &&
                    (string.Compare(Properties.Settings.Default.MagicEPW, ePwHash) != 0))
                {
                    // Rejects only when the hash matches neither the stored value nor the MagicEPW
                    // setting.
                    tbErrorMessage.Text = "旧パスワードが正しくありません。";
                    gridMessage.Visibility = Visibility.Visible;
                    return;
                }
            }

            // 新パスワードを識別
            string newPW = passboxNew0.Password;
            // The match check comes before the blank check, so an empty entry against a single
            // space gives the mismatch error, not a clear.
            string newPWRetype = passboxNew1.Password;

            // パスワードが一致しない場合は警告する
            if (string.Compare(newPW, newPWRetype) != 0)
            {
                tbErrorMessage.Text = " 新パスワードと新パスワード(再入力)\r\nが一致していません。";
                gridMessage.Visibility = Visibility.Visible;
                return;
            }

            // パスワードが空白はあり得るのでそのまま通す
            if (string.IsNullOrWhiteSpace(newPW))
            {
                // Both entries blank or whitespace clears the stored value. UpdateEPWExists then
                // hides the old-password box, so the next change needs no old password.
                Utility.SetEPW(string.Empty);
                UpdateEPWExists();
                tbErrorMessage.Text = "パスワードがクリアされました。";
                gridMessage.Visibility = Visibility.Visible;
                return;
            }

            // Only the hash is stored; UpdateEPWExists then shows the old-password box for the
            // next change.
            Utility.SetEPW(Utility.CalcSHA256Val(newPW));
            UpdateEPWExists();
            tbErrorMessage.Text = "パスワードが設定されました。";
            gridMessage.Visibility = Visibility.Visible;

        }

        /// <summary>
        /// エラーメッセージ表示画面の「閉じる」ボタンのイベントハンドラ
        /// </summary>
        /// <param name="sender">イベント送信オブジェクト</param>
        /// <param name="e">イベント状態</param>
        private void btnCloseMessage_Click(object sender, RoutedEventArgs e)
        {
            // Only hides the message; the password boxes keep what was typed.
            gridMessage.Visibility = Visibility.Collapsed;
        }
    }

}
