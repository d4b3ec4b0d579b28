/*
 * Provides an on-screen keypad window that types into one target TextBox by giving it keyboard
 * focus and then sending virtual key presses through keybd_event. Instance hands out one shared
 * window and creates a new one after the previous window has been closed. SetSourceTB must be
 * called with the target before use, and it enables the dot, sign or letter controls according to
 * which page field the target is. The window is styled so it does not take activation, which lets
 * the target keep focus while the buttons are clicked. Its size and position are saved in static
 * fields when it unloads and applied again when the next window loads.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// KeyPadWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class KeyPadWindow : Window
    {
        /****************** 変数 宣言領域 ******************/
        #region 変数 宣言領域

        private static KeyPadWindow _instance;
        /// <summary>
        /// The TextBox that receives input. It is null until SetSourceTB runs, and every input
        /// handler does nothing while it is null.
        /// </summary>
        private TextBox sourceTB;

        /// <summary>
        /// KeyPadWindowのシングルトンインスタンスを返す
        /// </summary>
        public static KeyPadWindow Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new KeyPadWindow();
                }
                // PresentationSourceは、ウィンドウが閉じられると無くなるので、無くなっていたら、インスタンスを再生成
                else if ((PresentationSource.FromVisual(_instance) == null) ||
                         (PresentationSource.FromVisual(_instance).IsDisposed))
                {
                    _instance = new KeyPadWindow();
                }

                return _instance;
            }
        }

        /// <summary>
        /// The starting size comes from application settings; after the first unload these fields
        /// hold the last window size instead.
        /// </summary>
        public static double winWidth = Properties.Settings.Default.KeyPadWindow_Width;
        public static double winHeight = Properties.Settings.Default.KeyPadWindow_Height;
        /// <summary>
        /// -1 means no position has been saved yet. Window_Loaded restores a position only when
        /// both values are above zero.
        /// </summary>
        private static double winTop = -1;
        private static double winLeft = -1;

        #endregion 変数 宣言領域


        /****************** コンストラクタ・デストラクタ 宣言領域 ******************/
        #region コンストラクタ・デストラクタ 宣言領域

        private KeyPadWindow()
        {
            InitializeComponent();

            // The blank first entry lets the combo show no letter, and selecting it sends nothing.
            this.comboAlpha.Items.Add("");
            // Adds "A" to "Z" in order, so index 1 is "A"; the item text is what
            // comboAlpha_SelectionChanged turns back into a key code.
            for (char c = 'A'; c <= 'Z'; c++)
            {
                this.comboAlpha.Items.Add(c.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Must be called before the window is used. The target is compared with specific text
        /// boxes on MainWindow's pages, and the first branch that matches decides which optional
        /// keys are usable.
        /// </summary>
        public void SetSourceTB(TextBox sourceTB)
        {
            this.sourceTB = sourceTB;

            // とりあえず非表示にしてから、必要により可視性を変える。
            this.gridAlpha.Visibility = System.Windows.Visibility.Hidden;

            // デューティは小数点が使える
            if ((MP.operationSettingPage != null) && (sourceTB.Equals(MP.operationSettingPage.tbDuty)))
            {
                Utility.ChangeEnableDisable(this.btnDot, true);
                Utility.ChangeEnableDisable(this.btnSign, false);
            }
            else if ((MP.operationSettingPage != null) && (sourceTB.Equals(MP.operationSettingPage.tbTimeCorrection)))
            {
                // 時刻補正は「-」が使える
                Utility.ChangeEnableDisable(this.btnDot, false);
                Utility.ChangeEnableDisable(this.btnSign, true);
            }
            else if (MP.communicationPage != null)
            {
                // The network ID and password fields get the letter grid and lose the sign key;
                // every other field on the communication page gets digits only.
                if ((sourceTB.Equals(MP.communicationPage.tbNetworkID)) ||
                    (sourceTB.Equals(MP.communicationPage.tbNetworkPasswd)))
                {
                    this.gridAlpha.Visibility = System.Windows.Visibility.Visible;
                    // The sign key is hidden here through Visibility, while the other branches
                    // switch it with ChangeEnableDisable.
                    this.btnSign.Visibility = System.Windows.Visibility.Hidden;
                    Utility.ChangeEnableDisable(this.btnDot, false);
                }
                else
                {
                    Utility.ChangeEnableDisable(this.btnDot, false);
                    Utility.ChangeEnableDisable(this.btnSign, false);
                }
            }
            else
            {
                // Any target not matched above, including the case where both pages are null,
                // allows digits only.
                Utility.ChangeEnableDisable(this.btnDot, false);
                Utility.ChangeEnableDisable(this.btnSign, false);
            }
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            // The window handle exists only once the source is initialized, so the style bits are
            // changed here. WS_EX_NOACTIVATE keeps clicks on the keypad from activating it, so
            // keyboard focus can stay in the target text box.
            WindowInteropHelper _windowHandle = new WindowInteropHelper(this);
            // 非アクティブ化表示
            NativeMethods.SetWindowLong(_windowHandle.Handle, NativeMethods.GWL_EXSTYLE, NativeMethods.GetWindowLong(_windowHandle.Handle, NativeMethods.GWL_EXSTYLE) | NativeMethods.WS_EX_NOACTIVATE);
            // ダイアログ風ウィンドウ非表示
            NativeMethods.SetWindowLong(_windowHandle.Handle, NativeMethods.GWL_STYLE, NativeMethods.GetWindowLong(_windowHandle.Handle, NativeMethods.GWL_STYLE) & (~NativeMethods.WS_DLGFRAME));
        }

        private void btnDigit_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null) { return; }
            // SetFocus moves focus to the target first, so the key code sent next is delivered
            // there.
            if (SetFocus() == false) { return; }

            if (btn.Equals(this.btnSign))
            {
                NativeMethods.keybd_event((byte)SendKeyMsg.SUBTRACT_KEY, 0, 0, UIntPtr.Zero);
            }
            else if (btn.Equals(this.btnDot))
            {
                NativeMethods.keybd_event((byte)SendKeyMsg.DECIMAL_KEY, 0, 0, UIntPtr.Zero);
            }
            else if (btn.Equals(this.btn0))
            {
                NativeMethods.keybd_event((byte)(SendKeyMsg.NUM_0_KEY), 0, 0, UIntPtr.Zero);
            }
            else if (btn.Equals(this.btn1))
            {
                // Digit keys use consecutive codes from NUM_0_KEY, so button n sends NUM_0_KEY +
                // n; for example, btn7 sends NUM_0_KEY + 7.
                NativeMethods.keybd_event((byte)(SendKeyMsg.NUM_0_KEY + 1), 0, 0, UIntPtr.Zero);
            }
            else if (btn.Equals(this.btn2))
            {
                NativeMethods.keybd_event((byte)(SendKeyMsg.NUM_0_KEY + 2), 0, 0, UIntPtr.Zero);
            }
            else if (btn.Equals(this.btn3))
            {
                NativeMethods.keybd_event((byte)(SendKeyMsg.NUM_0_KEY + 3), 0, 0, UIntPtr.Zero);
            }
            else if (btn.Equals(this.btn4))
            {
                NativeMethods.keybd_event((byte)(SendKeyMsg.NUM_0_KEY + 4), 0, 0, UIntPtr.Zero);
            }
            else if (btn.Equals(this.btn5))
            {
                NativeMethods.keybd_event((byte)(SendKeyMsg.NUM_0_KEY + 5), 0, 0, UIntPtr.Zero);
            }
            else if (btn.Equals(this.btn6))
            {
                NativeMethods.keybd_event((byte)(SendKeyMsg.NUM_0_KEY + 6), 0, 0, UIntPtr.Zero);
            }
            else if (btn.Equals(this.btn7))
            {
                NativeMethods.keybd_event((byte)(SendKeyMsg.NUM_0_KEY + 7), 0, 0, UIntPtr.Zero);
            }
            else if (btn.Equals(this.btn8))
            {
                NativeMethods.keybd_event((byte)(SendKeyMsg.NUM_0_KEY + 8), 0, 0, UIntPtr.Zero);
            }
            else if (btn.Equals(this.btn9))
            {
                NativeMethods.keybd_event((byte)(SendKeyMsg.NUM_0_KEY + 9), 0, 0, UIntPtr.Zero);
            }
        }

        private void btnBS_Click(object sender, RoutedEventArgs e)
        {
            if (SetFocus() == false) { return; }

            // Backspace removes the character before the caret in the target, while the DELETE key
            // in btnDel_Click removes the character after it.
            NativeMethods.keybd_event((byte)SendKeyMsg.BS, 0, 0, UIntPtr.Zero);
        }

        private void btnDel_Click(object sender, RoutedEventArgs e)
        {
            if (SetFocus() == false) { return; }

            NativeMethods.keybd_event((byte)SendKeyMsg.DELETE, 0, 0, UIntPtr.Zero);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // With no usable target, the saved size and position are not applied either.
            if (sourceTB == null) { return; }
            if ((sourceTB.IsEnabled == false) || (sourceTB.Visibility != Visibility.Visible)) { return; }

            if (KeyPadWindow.winWidth > 0)
            {
                this.Width = KeyPadWindow.winWidth;
            }
            if (KeyPadWindow.winHeight > 0)
            {
                this.Height = KeyPadWindow.winHeight;
            }
            // A window saved at a top or left of 0 or less is not moved back there and opens at
            // its default place instead.
            if ((KeyPadWindow.winTop > 0) && (KeyPadWindow.winLeft > 0))
            {
                this.Top = KeyPadWindow.winTop;
                this.Left = KeyPadWindow.winLeft;
            }

            // Places the caret after the last character, so the first keys typed are appended to
            // the existing text.
            sourceTB.Select(sourceTB.Text.Length, 0);
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {
            // Stored in statics so the next instance, which Instance creates after this window
            // closes, reopens with the same size and position.
            KeyPadWindow.winWidth = this.Width;
            KeyPadWindow.winHeight = this.Height;
            KeyPadWindow.winTop = this.Top;
            KeyPadWindow.winLeft = this.Left;
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void comboAlpha_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;
            if (cb == null) { return; }
            if (SetFocus() == false) { return; }

            // Setting SelectedIndex to -1 at the end raises this handler again, and this check
            // ends that second call.
            if (cb.SelectedIndex < 0) { return; }
            string wrk = (string)cb.SelectedItem;
            if (string.IsNullOrEmpty(wrk)) { return; }

            bool isShift = true;
            // With Caps Lock on, the letter key already types upper case, so Shift is held only
            // when Caps Lock is off; either way the result is an upper-case letter.
            if (System.Windows.Forms.Control.IsKeyLocked(System.Windows.Forms.Keys.CapsLock))
            {
                isShift = false;
            }

            // shiftキーを押下
            if (isShift)
            {
                NativeMethods.keybd_event((byte)(SendKeyMsg.SHIFT), 0, 0, UIntPtr.Zero);
            }
            // 'A'からの差分でキーコードを求めているので、ここを変更する場合は、注意すること
            int diff = (int)(wrk[0] - 'A');
            // For example, 'C' gives a diff of 2, so the code sent is SendKeyMsg.A + 2.
            NativeMethods.keybd_event((byte)(SendKeyMsg.A + diff), 0, 0, UIntPtr.Zero);
            // shiftキー解除
            if (isShift)
            {
                // Releases Shift so that later digit keys are not sent shifted.
                NativeMethods.keybd_event((byte)(SendKeyMsg.SHIFT), 0, NativeMethods.KEYEVENTF_KEYUP, UIntPtr.Zero);
            }

            // Clears the choice so that picking the same letter again still raises a selection
            // change.
            cb.SelectedIndex = -1;
        }

        private bool SetFocus()
        {
            // 入力先のテキストボックスにキーボードフォーカスを当ててから、
            // 文字ではなくキーコードを送ることで入力する。
            // 仮想キーコード一覧
            // http://msdn.microsoft.com/ja-jp/library/cc665957.aspx
            if (sourceTB == null) { return false; }
            // A disabled or hidden target cannot take focus, so input is refused and the caller
            // sends nothing.
            if ((sourceTB.IsEnabled == false) || (sourceTB.Visibility != Visibility.Visible)) { return false; }

            Keyboard.Focus(sourceTB);
            return true;
        }
    }
}
