/*
 * Draws a bank of four DIP switches whose positions follow a byte Value. Setting Value, from code
 * or through a binding, raises OnValueChanged, which calls ChangeView to move each of the
 * rectangles rectSW0 to rectSW3 to the top or bottom of its slot, using a fixed table for the
 * values 0 to 10. UserControl_SizeChanged separately stretches gridBase to the control and makes
 * each rectangle about half as tall as the control. The alignment set by ChangeView therefore
 * decides which half each rectangle fills.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace NORDERIX.MILCOSUserControlLibrary
{
    /// <summary>
    /// UserDipSwitch.xaml の相互作用ロジック
    /// </summary>
    public partial class UserDipSwitch : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Registers Value with a default of 1 and with two-way binding by default, so a binding to
        /// Value writes changes back to its source without needing Mode=TwoWay. WPF raises
        /// OnValueChanged only when the value actually changes, so the default of 1 never runs
        /// ChangeView by itself.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
                 DependencyProperty.Register("Value", typeof(byte), typeof(UserDipSwitch),
                 new FrameworkPropertyMetadata((byte)1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));
        /// <summary>
        ///  DependencyProperty(値変更通知)変更時コールバック
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="e"></param>
        private static void OnValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // The as-cast gives null for any other DependencyObject, and such a sender is then
            // ignored.
            UserDipSwitch item = obj as UserDipSwitch;
            if (item != null)
            {
                item.ChangeView();
            }
        }
        /// <summary>
        /// Browsable(true) shows Value in the designer's property grid. The wrapper only forwards
        /// to the dependency property, because bindings and styles call SetValue directly; any
        /// logic added here would be skipped, so reactions to changes belong in OnValueChanged.
        /// </summary>
        [System.ComponentModel.Browsable(true)]
        public byte Value
        {
            get { return (byte)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }



        public UserDipSwitch()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 表示切り替え
        /// </summary>
        private void ChangeView()
        {
            // An exception raised while changing the rectangles is shown in a message box instead
            // of being passed on to the code that set Value.
            try
            {
                // Each case sets all four rectangles, so the picture depends only on Value and not
                // on the previous pattern. A value above 10 matches no case and leaves the
                // rectangles where they were. For example, 0 puts every rectangle at Bottom, 1
                // raises only rectSW0, and 10 raises all four.
                switch (Value)
                {
                    case 0:
                        // 2進数0000
                        rectSW0.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW2.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW3.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        break;
                    case 1:
                        // 2進数0001
                        rectSW0.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        rectSW1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW2.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW3.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        break;
                    case 2:
                        // 2進数0010
                        rectSW0.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW1.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        rectSW2.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW3.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        break;
                    case 3:
                        rectSW0.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW2.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        rectSW3.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        break;
                    case 4:
                        rectSW0.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW2.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW3.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        break;
                    case 5:
                        rectSW0.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        rectSW1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW2.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW3.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        break;
                    case 6:
                        rectSW0.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW1.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        rectSW2.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW3.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        break;
                    case 7:
                        rectSW0.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW2.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        rectSW3.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        break;
                    case 8:
                        rectSW0.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        rectSW1.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW2.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        rectSW3.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        break;
                    case 9:
                        rectSW0.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                        rectSW1.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        rectSW2.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        rectSW3.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        break;
                    case 10:
                        rectSW0.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        rectSW1.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        rectSW2.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        rectSW3.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }


        }

        /// <summary>
        /// Keeps gridBase at the control's set Width and Height. Each rectangle's height is half
        /// the control's height minus rectSW0's top margin, and that one margin is used for all
        /// four. For example, a height of 100 and a top margin of 5 give 100 / 2 - 5 = 45, so a
        /// rectangle aligned Top or Bottom fills one half of its switch.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            gridBase.Width = this.Width;
            gridBase.Height = this.Height;
            
            // マージンを引いて1/2の値をセットする
            double heigth = this.Height / 2 - rectSW0.Margin.Top;
            rectSW0.Height = heigth;
            rectSW1.Height = heigth;
            rectSW2.Height = heigth;
            rectSW3.Height = heigth;

        }

    }
}
