/*
 * Draws a two-state switch: a square knob (rectButton) sits at the left when off and the right
 * when on. The base rectangle's fill, the label text and the text brush follow the state. The
 * state lives in the IsChecked dependency property; its change callback and the Loaded handler
 * both call ChangeVisual, which does nothing before load. A left mouse press on the control flips
 * IsChecked through its CLR setter, which also raises the bubbling Checked or Unchecked routed
 * event. Label texts come from the resource strings ON_TEXT and OFF_TEXT unless CheckedStr or
 * UncheckedStr are set afterwards.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using NORDERIX.MILCOSUserControlLibrary.Properties;

namespace NORDERIX.MILCOSUserControlLibrary
{
    /// <summary>
    /// UserToggleButton.xaml の相互作用ロジック
    /// </summary>
    public partial class UserToggleButton : UserControl
    {
        /// <summary>
        /// 非チェック時の背景ブラシ（プロパティのバッキングフィールド）
        /// </summary>
        private Brush _buttonOffBrush = Brushes.White;
        /// <summary>
        /// チェック時の背景ブラシ（プロパティのバッキングフィールド）
        /// </summary>
        private Brush _buttonOnBrush = Brushes.Aqua;
        /// <summary>
        /// 非チェック時の文字ブラシ（プロパティのバッキングフィールド）
        /// </summary>
        private Brush _buttonOffTextBrush = Brushes.Black;
        /// <summary>
        /// チェック時の文字ブラシ（プロパティのバッキングフィールド）
        /// </summary>
        private Brush _buttonOnTextBrush = Brushes.Black;
        /// <summary>
        /// Checkedルーティッドイベント
        /// </summary>
        public static readonly RoutedEvent CheckedEvent = EventManager.RegisterRoutedEvent(
            "Checked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserToggleButton));
        /// <summary>
        /// Uncheckedルーティッドイベント
        /// </summary>
        public static readonly RoutedEvent UncheckedEvent = EventManager.RegisterRoutedEvent(
            "Unchecked", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserToggleButton));

        /// <summary>
        /// Checkedイベント追加
        /// </summary>
        public event RoutedEventHandler Checked
        {
            add { this.AddHandler(CheckedEvent, value); }
            remove { this.RemoveHandler(CheckedEvent, value); }
        }

        /// <summary>
        /// Uncheckedイベント追加
        /// </summary>
        public event RoutedEventHandler Unchecked
        {
            add { this.AddHandler(UncheckedEvent, value); }
            remove { this.RemoveHandler(UncheckedEvent, value); }
        }

        /// <summary>
        /// Checkedイベント発生通知処理
        /// </summary>
        private void RaiseCheckedEvent()
        {
            this.RaiseEvent(new RoutedEventArgs(CheckedEvent));
        }

        /// <summary>
        /// Uncheckedイベント発生通知処理
        /// </summary>
        private void RaiseUncheckedEvent()
        {
            this.RaiseEvent(new RoutedEventArgs(UncheckedEvent));
        }

        /// <summary>
        /// 非チェック時の背景ブラシ
        /// </summary>
        [Browsable(true)]
        public Brush ButtonOffBrush
        {
            // This is a plain CLR property, not a dependency property, so it cannot be a binding
            // target. A new brush shows only at the next ChangeVisual, on a state change or load.
            set => _buttonOffBrush = value;
            get => _buttonOffBrush;
        }

        /// <summary>
        /// チェック時の背景ブラシ
        /// </summary>
        [Browsable(true)]
        public Brush ButtonOnBrush
        {
            set => _buttonOnBrush = value;
            get => _buttonOnBrush;
        }

        [Browsable(true)]
        public Brush ButtonOffTextBrush
        {
            set => _buttonOffTextBrush = value;
            get => _buttonOffTextBrush;
        }

        /// <summary>
        /// Same rule as ButtonOffBrush: it is read only inside ChangeVisual.
        /// </summary>
        [Browsable(true)]
        public Brush ButtonOnTextBrush
        {
            set => _buttonOnTextBrush = value;
            get => _buttonOnTextBrush;
        }

        /// <summary>
        /// IsCheckedプロパティの値が変わった時に実行される
        /// </summary>
        /// <param name="obj">イベントソース</param>
        /// <param name="e">ルーティイベントの状態やハンドルされているかどうかの情報</param>
        private static void OnIsCheckedChanged(
            DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared, so it recovers the instance from obj; an owner of
            // any other type is ignored.
            var targetKeyControl = obj as UserToggleButton;
            if (targetKeyControl == null) return;

            // IsChecked already holds the new value here. This path runs for every SetValue,
            // including bindings and XAML.
            targetKeyControl.ChangeVisual(targetKeyControl.IsChecked);
        }

        /// <summary>
        /// コントロールが選択されている状態かどうかを取得または設定
        /// </summary>
        [Browsable(true)]
        [Description("コントロールが選択されている状態かどうかを取得または設定します。")]
        [Category("共通")]
        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set
            {
                // XAML and bindings call SetValue directly and skip this setter. So only code that
                // assigns IsChecked, such as the mouse handler, raises Checked/Unchecked, while
                // OnIsCheckedChanged redraws in every case.
                SetValue(IsCheckedProperty, value);

                // Raised on every assignment, even when the value is unchanged: setting true twice
                // raises Checked twice.
                if (value == true) RaiseCheckedEvent();
                else RaiseUncheckedEvent();
            }
        }

        [Browsable(true)]
        public double FontSize
        {
            get
            {
                // The size is read from and written to the inner label, not the control itself.
                return (label.FontSize);
            }
            set
            {
                label.FontSize = value;
            }
        }

        [Browsable(true)]
        public FontWeight FontWeight
        {
            get
            {
                return (label.FontWeight);
            }
            set
            {
                label.FontWeight = value;
            }
        }

        /// <summary>
        /// Kind of the button, which decides its label texts
        /// </summary>
        public enum Kind
        {
            /// <summary>
            /// Labels Resources.ON_TEXT and OFF_TEXT, as SetText sets them
            /// </summary>
            ONOFFSTRING,
        }

        /// <summary>
        /// Kind of the button; ONOFFSTRING, the only kind, shows the texts SetText sets
        /// </summary>
        [Browsable(true)]
        public Kind ToggleButtonKind { get; set; }

        /// <summary>
        /// チェック時のテキストラベル文字列
        /// </summary>
        [Browsable(true)]
        public string CheckedStr { get; set; }

        /// <summary>
        /// 非チェック時のテキストラベル文字列
        /// </summary>
        [Browsable(true)]
        public string UncheckedStr { get; set; }

        /// <summary>
        /// チェック状態（チェック時はtrue、非チェック時はfalse）
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(UserToggleButton),
            new FrameworkPropertyMetadata(false,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                OnIsCheckedChanged));

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public UserToggleButton()
        {
            InitializeComponent();

            // Runs before the consumer's XAML attribute values are applied, so
            // CheckedStr/UncheckedStr given there replace the resource texts. Calling SetText
            // later resets them, visible at the next ChangeVisual.
            SetText();

            // Height here comes from the XAML layout; UserControl_SizeChanged later resizes the
            // knob to the control's height.
            rectButton.Width = rectButton.Height;  // つまみを正方形化
        }

        /// <summary>
        /// テキスト情報の登録
        /// </summary>
        public void SetText()
        {

            // Looked up with Resources.Culture, or the current UI culture when that is null.
            CheckedStr = Properties.Resources.ON_TEXT;
            UncheckedStr = Properties.Resources.OFF_TEXT;
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            gridBase.Width = this.ActualWidth;
            gridBase.Height = this.ActualHeight;
            // The knob becomes a square as tall as the control; e.g. a 120×40 control gives a
            // 40×40 knob.
            rectButton.Width = rectButton.Height = this.ActualHeight;

            // Reserves the knob's width on the side it occupies. In the 120×40 case a checked
            // switch has a 40 right margin, leaving the label 80 wide.
            if (IsChecked)
                label.Margin = new Thickness(0, 0, rectButton.Width, 0);
            else
                label.Margin = new Thickness(rectButton.Width, 0, 0, 0);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

            // First point where ChangeVisual can act, since it returns while IsLoaded is false. It
            // applies whatever IsChecked was set or bound to during initialization.
            ChangeVisual(IsChecked);
        }

        private void UserControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Goes through the CLR setter so Checked/Unchecked is raised; the SetValue there also
            // redraws through OnIsCheckedChanged. The press is not marked handled, so inner
            // elements still receive it.
            IsChecked = !IsChecked;
            ChangeVisual(IsChecked);
        }

        private void ChangeVisual(bool isChecked)
        {
            // Changes before load, such as a bound initial value, are dropped here and picked up
            // by UserControl_Loaded.
            if (!this.IsLoaded)
                return;

            if (isChecked)
            {
                rectBase.Fill = ButtonOnBrush;
                label.Foreground = ButtonOnTextBrush;
                label.Content = CheckedStr;
                // Uses the knob's laid-out ActualWidth so the text stays clear of the knob at the
                // right.
                label.Margin = new Thickness(0, 0, rectButton.ActualWidth, 0);
                // The knob moves by alignment inside the base, not by a changing margin.
                rectButton.HorizontalAlignment = HorizontalAlignment.Right;
            }
            else
            {
                rectBase.Fill = ButtonOffBrush;
                label.Foreground = ButtonOffTextBrush;
                label.Content = UncheckedStr;
                label.Margin = new Thickness(rectButton.ActualWidth, 0, 0, 0);
                rectButton.HorizontalAlignment = HorizontalAlignment.Left;

            }
        }
    }
}
