/*
 * Implements a rotary dial control in which dragging the left mouse button around the ring raises
 * or lowers Value, and a centre button raises a click event. A drag is tracked by a stored
 * previous point. Each move event compares the new point with that stored point through GetDelta
 * to decide whether the motion runs clockwise. It then nudges Value by Accelerator within MinValue
 * and MaxValue. A change to Value goes through OnValueChanged to ChangeView, which redraws the
 * label and the arc. SizeChanged rescales the drawn parts in proportion to the control's Height.
 */
using Microsoft.Expression.Shapes;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace NORDERIX.MILCOSUserControlLibrary
{
    /// <summary>
    /// UserDialButton.xaml の相互作用ロジック
    /// </summary>
    public partial class UserDialButton : UserControl
    {
        private static readonly double MOVE_LENGTH_THRESHOLD = 10;
        private static readonly double ACCELERATOR_DEFAULT = 0.4;
        /// <summary>
        /// Sentinel meaning "no previous point": the mouse-leave handler stores it, and the move
        /// handler treats any negative coordinate as "record only, do not move the dial".
        /// </summary>
        private static readonly Point DEFAULT_POINT = new Point(-1, -1);
        private static readonly double MAX_VALUE_DEFAULT = 100;
        private static readonly double MIN_VALUE_DEFAULT = 5;
        private static readonly double MIN_VALUE_ILLUM_ON = 25;

        /// <summary>
        /// Starts at (0,0), which does not count as the sentinel, so the button-down handler
        /// normally sets it before the first drag.
        /// </summary>
        Point mousePointOld = new Point(0, 0);
        /// <summary>
        /// Replaced in the constructor by gridCore's height from the XAML; the fixed sizes in the
        /// size handler (250, 130, 55, 120) are scaled against it.
        /// </summary>
        double INITIAL_CORE_HEIGHT = 300;

        #region DependencyPropertyに関する処理
        /// <summary>
        /// Bubbling event raised from the centre button's Click handler.
        /// </summary>
        public static readonly RoutedEvent btnDialClickedEvent = EventManager.RegisterRoutedEvent(
            "BtnDialClicked", RoutingStrategy.Bubble,
        typeof(RoutedEventHandler), typeof(UserDialButton));

        /// <summary>
        /// Raised when the left button is released over the dial; its registered name differs from
        /// the CLR event name below.
        /// </summary>
        public static readonly RoutedEvent dialPreviewMouseLeftButtonUpEvent = EventManager.RegisterRoutedEvent(
          "DialMouseLeftButtonUp", RoutingStrategy.Bubble,
        typeof(RoutedEventHandler), typeof(UserDialButton));

        public event RoutedEventHandler BtnDialClicked
        {
            add { AddHandler(btnDialClickedEvent, value); }
            remove { RemoveHandler(btnDialClickedEvent, value); }
        }

        public event RoutedEventHandler DialPreviewMouseLeftButtonUp
        {
            add { AddHandler(dialPreviewMouseLeftButtonUpEvent, value); }
            remove { RemoveHandler(dialPreviewMouseLeftButtonUpEvent, value); }
        }


        /// <summary>
        /// Defaults to 5 and binds two-way by default, so a bound source receives every drag step.
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(UserDialButton),
            new FrameworkPropertyMetadata(MIN_VALUE_DEFAULT, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            new PropertyChangedCallback(OnValueChanged)));

        private static void OnValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            UserDialButton c = obj as UserDialButton;
            if (c != null)
                c.ChangeView();
        }
        #endregion

        #region プロパティ
        [System.ComponentModel.BrowsableAttribute(true)]
        public double Value
        {
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
        [System.ComponentModel.BrowsableAttribute(true)]
        [System.ComponentModel.DefaultValue(100d)]
        public double MaxValue { get; set; }
        [System.ComponentModel.BrowsableAttribute(true)]
        [System.ComponentModel.DefaultValue(5d)]
        public double MinValue { get; set; }

        /// <summary>
        /// The initial black is not pushed to the elements; they keep their XAML brushes until the
        /// setter runs.
        /// </summary>
        private Brush _baseBrush = Brushes.Black;
        [System.ComponentModel.BrowsableAttribute(true)]
        public Brush BaseBrush
        {
            get { return _baseBrush; }
            set
            {
                _baseBrush = value;
                arcDial.Fill = _baseBrush;
                ellipseOuterShell.Stroke = _baseBrush;
                ellipseCircle.Fill = _baseBrush;
            }
        }

        /// <summary>
        /// Applied to the centre circle only by the press and release handlers below.
        /// </summary>
        private Brush _buttonOffBrush = new SolidColorBrush(Color.FromArgb(255, 255, 143, 0));
        [System.ComponentModel.BrowsableAttribute(true)]
        public Brush ButtonOffBrush
        {
            get { return _buttonOffBrush; }
            set { _buttonOffBrush = value; }
        }

        private Brush _buttonOnBrush = new SolidColorBrush(Color.FromArgb(255, 255, 180, 0));
        [System.ComponentModel.BrowsableAttribute(true)]
        public Brush ButtonOnBrush
        {
            get { return _buttonOnBrush; }
            set { _buttonOnBrush = value; }
        }

        private double _accelerator = ACCELERATOR_DEFAULT;
        [System.ComponentModel.BrowsableAttribute(true)]
        [System.ComponentModel.DefaultValue(0.4)]
        public double Accelerator
        {
            get { return _accelerator; }
            set
            {
                // Zero or negative input falls back to 0.4; for example, setting -1 stores 0.4, so
                // a step always moves Value in the dragged direction.
                if (value <= 0)
                {
                    _accelerator = ACCELERATOR_DEFAULT;
                }
                else
                {
                    _accelerator = value;
                }
            }
        }

        #endregion


        public UserDialButton()
        {
            InitializeComponent();
            // Runs while MaxValue is still 0, so CalcEndPointDegree scales by the default 100 and
            // the default Value 5 is drawn.
            ChangeView();
            MaxValue = MAX_VALUE_DEFAULT;
            MinValue = MIN_VALUE_DEFAULT;
            // Starts the dial full; changing from 5 to 100 fires OnValueChanged and redraws.
            Value = MaxValue;
            INITIAL_CORE_HEIGHT = gridCore.Height;

        }

        #region イベント
        /// <summary>
        /// ドラッグでDial動作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FE_MouseMove(object sender, MouseEventArgs e)
        {
            // Only a drag with the left button held moves the dial; plain hovering does nothing.
            if (e.LeftButton != MouseButtonState.Pressed)
                return;

            var fe = sender as FrameworkElement;
            if (fe == null)
                return;

            var mousePoint = e.GetPosition(fe);
            // After the mouse has left and re-entered, the first move only records the position,
            // so the dial does not jump by the distance travelled outside.
            if (mousePointOld.X < 0 || mousePointOld.Y < 0)
            {
                mousePointOld = mousePoint;
                return;
            }

            var moveLength = Math.Sqrt(Math.Pow(mousePoint.X - mousePointOld.X, 2) + Math.Pow(mousePoint.Y - mousePointOld.Y, 2));

            // GetDelta only ever returns +1 or -1, so every move past the guards steps Value one
            // way or the other.
            var delta = GetDelta(mousePointOld, mousePoint, fe.ActualWidth, fe.ActualHeight);

            if (delta > 0)
            {
                ValueUp(moveLength);
            }
            else if (delta < 0)
            {
                ValueDown(moveLength);
            }
            mousePointOld = mousePoint;
        }

        /// <summary>
        /// Valueを進める
        /// </summary>
        /// <param name="moveLength"></param>
        private void ValueUp(double moveLength)
        {
            // The limit is checked before stepping, so Value can briefly pass MaxValue: 99.8 + 0.4
            // gives 100.2, and the next up-step snaps it back to 100.
            if (Value >= MaxValue)
            {
                Value = MaxValue;
            }
            else
            {
                // The step does not depend on how far the mouse moved; each move event adds
                // Accelerator, so ten events at 0.4 add 4.
                Value += 1 * Accelerator;
            }
            // Needed when Value was already at the limit: setting the same value fires no change
            // callback, so nothing else would redraw.
            ChangeView();
        }

        /// <summary>
        /// Valueを戻す
        /// </summary>
        /// <param name="moveLength"></param>
        private void ValueDown(double moveLength)
        {
            // A Value above MaxValue (for example set by a binding) is first clamped down. As with
            // ValueUp, a step can dip below MinValue, so 5.2 - 0.4 = 4.8 is then snapped to 5 on
            // the next down-step.
            if (this.Value > MaxValue)
            {
                this.Value = MaxValue;
            }
            else if (this.Value <= MinValue)
            {
                this.Value = MinValue;
            }
            else
            {
                Value -= 1 * Accelerator;
            }
            ChangeView();
        }


        /// <summary>
        /// View描画
        /// </summary>
        private void ChangeView()
        {
            try
            {
                // double.MaxValue acts as a "no value" marker: it shows dashes and a half ring.
                if (Value == double.MaxValue)
                {
                    labelValue.Content = "--";
                    arcDial.EndAngle = 180;
                }
                else
                {
                    // Math.Round uses round-half-to-even by default, so 2.5 displays as 2 and 3.5
                    // as 4.
                    int iVal = (int)Math.Round(Value);
                    labelValue.Content = string.Format("{0:D}", iVal);
                    arcDial.EndAngle = CalcEndPointDegree();
                }
            }
            catch(Exception ex)
            {
                // Any failure while drawing is shown to the user in a message box instead of
                // propagating.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// PreviewMouseLeftButtonDown
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FE_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var fe = sender as FrameworkElement;
            if (fe == null)
                return;

            mousePointOld = e.GetPosition(fe);
            // Marking the press handled keeps it from being handled further along the route.
            e.Handled = true;
        }

        /// <summary>
        /// ダイアル上の左クリックが上がった時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FE_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The release is consumed here and re-raised as the control's own routed event.
            e.Handled = true;

            RoutedEventArgs args = new RoutedEventArgs(UserDialButton.dialPreviewMouseLeftButtonUpEvent);
            this.RaiseEvent(args);
        }

        private void btnDialPush_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ellipseCircle.Fill = ButtonOnBrush;
        }
        private void btnDialPush_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ellipseCircle.Fill = ButtonOffBrush;
        }

        private void btnDialPush_Click(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs args = new RoutedEventArgs(UserDialButton.btnDialClickedEvent);
            this.RaiseEvent(args);
        }


        #endregion
        /// <summary>
        /// 移動範囲の進退を見て増減を返す
        /// </summary>
        /// <param name="oldPoint"></param>
        /// <param name="newPoint"></param>
        /// <returns></returns>
        private double GetDelta(Point oldPoint, Point newPoint, double actualWidth, double actualHeight)
        {
            // Every branch below overwrites this value, so 0 is never returned.
            double delta = 0;

            var xdiff = newPoint.X - oldPoint.X;

            // 移動後のベクトル
            var newVector = Math.Atan2(newPoint.Y - oldPoint.Y, xdiff);

            // 画面の中心からみた移動先のベクトル
            var baseX = newPoint.X - actualWidth / 2d;
            // radialAngle is the angle in radians, from -π to π, of the new point as seen from the
            // control centre; the direction of motion is compared with the half-plane that starts
            // at this angle.
            var radialAngle = Math.Atan2(newPoint.Y - actualHeight / 2d, baseX);
            // Moving clockwise in screen coordinates (Y down) means a movement angle between the
            // radial angle and that angle plus π; for a point at the right edge (radialAngle 0),
            // downward motion (π/2) counts as up.
            var endPointRadian = radialAngle + Math.PI;
            var startPointRadian = -Math.PI;
            if (endPointRadian > Math.PI)
            {
                // 上部弧の0時の角度にならないように、プログレスの角度が-Πから直進している形になるようにする
                startPointRadian = endPointRadian - 2 * Math.PI;
            }

            // When radialAngle + π exceeds π, the clockwise range wraps past π back to -π, so the
            // second test catches the wrapped part.
            if (newVector >= radialAngle && newVector < endPointRadian)
            {
                delta = 1;
            }
            else if (newVector < startPointRadian)
            {
                delta = 1;
            }
            else
            {
                delta = -1;
            }

            return delta;
        }

        /// <summary>
        /// 終点をAngleに変換
        /// </summary>
        /// <returns>angle</returns>
        private int CalcEndPointDegree()
        {
            // Scales by MaxValue, or by the default 100 before the constructor sets it: 50 of 100
            // gives floor(180) - 180 = 0, which is half the ring starting from StartAngle -180.
            double max = MaxValue > 0 ? MaxValue : MAX_VALUE_DEFAULT;
            // A full Value of 100 out of 100 gives 360 - 180 = 180, which closes the ring.
            return (int)Math.Floor((Value / max) * 360) - 180;
        }



        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // ダイアルのSizeを変更
            gridCore.Height = this.Height;
            // Before the first layout ActualWidth is 0, so the declared Width is used instead.
            gridCore.Width = this.ActualWidth;
            if (this.ActualWidth <= 0)
            {
                gridCore.Width = this.Width;
            }
            // For example, a Height of 150 against an initial 300 gives a rate of 0.5, so the ring
            // becomes 125 across and its thickness 27.5.
            double rate = this.Height / INITIAL_CORE_HEIGHT;
            arcDial.Width = 250 * rate;
            arcDial.Height = 250 * rate;
            ellipseOuterShell.Width = 250 * rate;
            ellipseOuterShell.Height = 250 * rate;
            ellipseCircle.Width = 130 * rate;
            ellipseCircle.Height = 130 * rate;
            arcDial.ArcThickness = 55 * rate;


            vbValue.Width = 120 * rate;
            vbValue.Height = 120*rate;
        }

        /// <summary>
        /// 最初のクリック位置をリセット
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridDial_MouseLeave(object sender, MouseEventArgs e)
        {
            // Ends the current drag tracking so that re-entry starts fresh.
            mousePointOld = DEFAULT_POINT;
        }
    }
}
