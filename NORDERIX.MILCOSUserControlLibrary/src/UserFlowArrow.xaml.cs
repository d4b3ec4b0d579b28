/*
 * Shows a two-step flow indicator: a byte Value of 0 highlights the first step and 1 highlights
 * the second, by swapping which arrow images are visible and which label gets the active text
 * brush. The label texts come from two string properties that the constructor fills. Any other
 * Value leaves the images and colours as they were and only refreshes the label texts.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace NORDERIX.MILCOSUserControlLibrary
{
    /// <summary>
    /// UserFlowArrow.xaml の相互作用ロジック
    /// </summary>
    public partial class UserFlowArrow : UserControl
    {
        #region DependencyPropertyに関する処理

        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(byte), typeof(UserFlowArrow),
            new FrameworkPropertyMetadata((byte)0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
            new PropertyChangedCallback(OnValueChanged)));

        private static void OnValueChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            UserFlowArrow c = obj as UserFlowArrow;
            if (c != null)
                c.ChangeView();
        }
        #endregion

        #region プロパティ
        [System.ComponentModel.BrowsableAttribute(true)]
        public byte Value
        {
            get { return (byte)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        [System.ComponentModel.BrowsableAttribute(true)]
        public string FlowArrowStr0 { get; set; }
        [System.ComponentModel.BrowsableAttribute(true)]
        public string FlowArrowStr1 { get; set; }
        #endregion

        /// <summary>
        /// White marks the active step's label; the other brush marks the inactive one.
        /// </summary>
        private Brush OnTextBrush = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
        private Brush OffTextBrush = new SolidColorBrush(Color.FromArgb(255, 0, 165, 195));


        public UserFlowArrow()
        {
            InitializeComponent();
            SetText();
            // Value is already 0 by default, so this assignment fires no change callback; the
            // first drawing happens in the Loaded handler.
            Value = 0;
        }

        public void SetText()
        {
            FlowArrowStr0 = "自動運転の設定";
            FlowArrowStr1 = "シーンの設定";
        }

        #region 表示変更
        private void ChangeView()
        {
            try
            {
                // The texts are read only while drawing, so changing FlowArrowStr0 or
                // FlowArrowStr1 later shows only after the next Value change or load.
                labelFlowArrow0.Content = FlowArrowStr0;
                labelFlowArrow1.Content = FlowArrowStr1;
                // Values other than 0 and 1 match no case and change nothing here.
                switch (Value)
                {
                    case 0:
                        imgFlowArrow0_0.Visibility = Visibility.Visible;
                        imgFlowArrow0_1.Visibility = Visibility.Hidden;
                        imgFlowArrow1_0.Visibility = Visibility.Hidden;
                        imgFlowArrow1_1.Visibility = Visibility.Visible;
                        labelFlowArrow0.Foreground = OnTextBrush;
                        labelFlowArrow1.Foreground = OffTextBrush;
                        break;

                    case 1:
                        imgFlowArrow0_0.Visibility = Visibility.Hidden;
                        imgFlowArrow0_1.Visibility = Visibility.Visible;
                        imgFlowArrow1_0.Visibility = Visibility.Visible;
                        imgFlowArrow1_1.Visibility = Visibility.Hidden;
                        labelFlowArrow0.Foreground = OffTextBrush;
                        labelFlowArrow1.Foreground = OnTextBrush;
                        break;
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Draws the initial state, which the constructor's assignment of 0 does not trigger.
            ChangeView();
        }
    }
}
