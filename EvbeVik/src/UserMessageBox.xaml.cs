using System.Windows;
using System.Windows.Media;

namespace EvbeVik
{
    /// <summary>
    /// UserMessageBox.xaml の相互作用ロジック
    /// The program's message window. Utility.MessageBoxShow sets message and messageKind, shows it
    /// with ShowDialog and then reads buttonResult.
    /// </summary>
    public partial class UserMessageBox : Window
    {
        /// <summary>
        /// メッセージの種類
        /// </summary>
        public enum MessageKind
        {
            CONFIRM,
            ERROR,
            NOT_AVAILABLE,
            SUCCESS,
            WARNING,
        }

        /// <summary>
        /// 押されたボタン
        /// </summary>
        public enum ButtonResult
        {
            NONE,
            OK,
        }

        /// <summary>
        /// 表示するメッセージ
        /// </summary>
        public string message;

        /// <summary>
        /// メッセージの種類
        /// </summary>
        public MessageKind messageKind;

        /// <summary>
        /// The button that closed the last box: OK only for the OK button, NONE for cancel or
        /// the window's close box. Static, so it is read after ShowDialog returns.
        /// </summary>
        public static ButtonResult buttonResult = ButtonResult.NONE;

        /// <summary>
        /// Font size of the message, shared by every box shown afterwards (the message font size
        /// setting).
        /// </summary>
        private static double messageFontSize = Settings.TOOLTIP_FONT_SIZE_DEFAULT;

        public UserMessageBox()
        {
            InitializeComponent();
            buttonResult = ButtonResult.NONE;
        }

        /// <summary>
        /// メッセージボックスのフォントサイズを変更する
        /// </summary>
        public static void ChangeFontSize(double fontSize)
        {
            messageFontSize = fontSize;
        }

        /// <summary>
        /// The fields are set by the object initializer after the constructor, so the texts are
        /// filled in here.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string kindText = "";
            Brush kindBrush = Brushes.Black;
            switch (messageKind)
            {
                case MessageKind.CONFIRM:
                    kindText = Properties.Resources.CONFIRM_TEXT;
                    break;
                case MessageKind.ERROR:
                    kindText = Properties.Resources.ERROR_TEXT;
                    kindBrush = Brushes.Red;
                    break;
                case MessageKind.NOT_AVAILABLE:
                    kindText = Properties.Resources.INFORMATION_TEXT;
                    break;
                case MessageKind.SUCCESS:
                    kindText = Properties.Resources.SUCCESS_TEXT;
                    break;
                case MessageKind.WARNING:
                    kindText = Properties.Resources.WARNING_TEXT;
                    kindBrush = Brushes.DarkOrange;
                    break;
            }

            this.Title = kindText;
            this.lblKind.Content = kindText;
            this.lblKind.Foreground = kindBrush;
            this.lblKind.FontSize = messageFontSize;
            this.tbMessage.Text = message;
            this.tbMessage.FontSize = messageFontSize;

            // Only a confirmation asks; the other kinds just tell and close with OK.
            this.btnCancel.Content = Properties.Resources.CANCEL_TEXT;
            this.btnCancel.Visibility = (messageKind == MessageKind.CONFIRM) ? Visibility.Visible : Visibility.Collapsed;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            buttonResult = ButtonResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            buttonResult = ButtonResult.NONE;
            this.Close();
        }
    }
}
