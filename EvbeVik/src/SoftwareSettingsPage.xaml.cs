/*
 * Builds the software settings page, which lets the user change the message font size, the display
 * language and, in IR mode, the IR device's minimum send interval. Each change is written to the
 * shared MainWindow.settings object, and the interval is also pushed straight to
 * MainWindow.lcirObj. The constructor must call InitializeComponent before AddValidationRule and
 * SetText, because both reach controls and a binding declared in markup. The change handlers
 * return until the page is loaded, so values set during construction are not written back and
 * start no side effects.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// Interaction logic for SoftwareSettingsPage.xaml
    /// </summary>
    internal partial class SoftwareSettingsPage : BasePage
    {
        #region Constants
        /// <summary>
        /// Slider values snap to multiples of this step, counted from the slider's Minimum.
        /// </summary>
        private const double sliderMessageFontSizeMinimumChange = 2d;

        /// <summary>
        /// Limits for the IR minimum send interval, shared by the validation rule, the TextChanged
        /// range check and the tooltip text.
        /// </summary>
        private const uint IRMinumumIntervalMax = 500;
        private const uint IRMinumumIntervalMin = 100;
        #endregion

        public SoftwareSettingsPage()
        {
            InitializeComponent();
            AddValidationRule();
            SetText();            

            // 起動時にFontSizeのスライダーの値をApp.configに保存された情報を元に設定する
            sliderMessageFontSize.Value = (double)MainWindow.settings.MESSAGE_FONT_SIZE;
            // Set here because the ValueChanged handler returns early while the page is not yet
            // loaded.
            labelMessageFontSize.Content = $"{(int)sliderMessageFontSize.Value:D}";

            // 言語設定は常に表示する
            gridLanguage.Visibility = Visibility.Visible;

            // In IR mode one control column is hidden, so the grid's column count drops by one to
            // close the gap.
            if (MainWindow.IsIRMode)
            {
                // IR接続時は通常は非表示
                gridBtnTrend.Visibility = Visibility.Collapsed;

                // 赤外線投受光器対応時のみ、表示列数を合わせる
                gridControl.Columns -= 1;

                // 最小送信インターバル
                gridIRMinumumInterval.Visibility = Visibility.Visible;
                // The text box's binding resolves against the shared settings object, so valid
                // edits reach the settings through the binding.
                tbIRMinumumInterval.DataContext = MainWindow.settings;

                // 起動時にApp.configに保存された情報を元に赤外線投受光器に設定する
                try
                {
                    // Sends the saved interval to the device when the page is built; a failure is
                    // only shown in a message box, so the page is still created.
                    MainWindow.lcirObj.SetSendMinimumIntervalVal((int)MainWindow.settings.IR_SEND_MINIMUM_INTERVAL);
                }
                catch (Exception e)
                {
                    Utility.MessageBoxShow(e.Message, UserMessageBox.MessageKind.ERROR);
                }
            }
            else
            {
                // IR接続時以外は最小送信インターバルを非表示にする
                gridIRMinumumInterval.Visibility = Visibility.Hidden;
            }
        }


        /// <summary>
        /// TextBox のバインディングに入力値の検証ルールを追加する。
        /// </summary>
        private void AddValidationRule()
        {
            ValidationRule verificationRule = null;

            verificationRule = new TextToUIntValidationRule(IRMinumumIntervalMax, IRMinumumIntervalMin);

            // Requires that the Text property has a binding in the markup; the rule checks for an
            // unsigned value between 100 and 500.
            BindingOperations.GetBinding(tbIRMinumumInterval, TextBox.TextProperty).ValidationRules.Add(verificationRule);
        }


        /// <summary>
        /// 画面に表示している文字列を言語リソースファイルから読み込んだ文字列に変更する
        /// </summary>
        protected override void SetText()
        {
            // 各文字列を言語リソースファイルから読み込んだ文字列に変更する
            lblTitle.Content = Properties.Resources.SOFTWARE_SETTINGS_TEXT;
            lblControl1.Content = Properties.Resources.NORMAL_SCENE_TEXT;
            lblControl2.Content = Properties.Resources.DIMMING_CONTROL_TEXT;
            lblControl3.Content = Properties.Resources.POWER_TREND_TEXT;
            lblControl4.Content = Properties.Resources.SETTING_TEXT;
            btnBack.Content = Properties.Resources.BACK_TEXT;
            lblMessageFontSize.Content = Properties.Resources.MESSAGE_FONTSIZE_TEXT;
            lblIRMinumumInterval.Content = Properties.Resources.SEND_MINIMUM_INTERVAL_TEXT;
            lblLanguage.Content = Properties.Resources.LANGUAGE_TEXT;
            // 言語選択ComboboxのItemは、都度、クリアしてから設定する。
            comboLanguage.Items.Clear();
            comboLanguage.Items.Add(Properties.Resources.LANG_JA_TEXT);
            comboLanguage.Items.Add(Properties.Resources.LANG_EN_TEXT);
            // Comboboxの表示をApp.configに保存された情報を元に設定する
            string language = MainWindow.settings.LANGUAGE;
            switch (language)
            {
                case "ja":
                case "ja-JP":
                    // Both "ja" and "ja-JP" select Japanese; any other value except "en", for
                    // example "en-US", also falls back to index 0.
                    comboLanguage.SelectedIndex = 0;
                    break;
                case "en":
                    comboLanguage.SelectedIndex = 1;
                    break;
                default:
                    comboLanguage.SelectedIndex = 0;
                    break;
            }           
            miPrint.Header = Properties.Resources.PRINT_TEXT;

            tooltipMessageFontSize.Content = Properties.Resources.TOOLTIP_MESSAGE_FONTSIZE_TEXT;
            // The tooltip takes its minimum and maximum from the same constants as the validation,
            // so the shown range matches the range that is checked.
            tooltipIRMinumumInterval.Content = string.Format(Properties.Resources.TOOLTIP_SEND_MINIMUM_INTERVAL_TEXT, IRMinumumIntervalMin, IRMinumumIntervalMax, 225);
            tooltipLanguage.Content = Properties.Resources.TOOLTIP_LANGUAGE_TEXT;

            // Collects the three tooltips and attaches whenToolTipOpened to each.
            tooltipList = new List<System.Windows.Controls.ToolTip> { tooltipMessageFontSize, tooltipIRMinumumInterval, tooltipLanguage };
            foreach(var tip in tooltipList)
            {
                tip.Opened += whenToolTipOpened;
            }
        }


        /// <summary>
        /// スライダーの値が変化した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void sliderMessageFontSize_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!IsLoaded)
            {
                return;
            }

            // 変更されたスライダーを取る
            Slider slider = sender as Slider;

            if (slider == null || labelMessageFontSize == null)
            {
                return;
            }

            // Valueのステップ数を決める
            double steps = sliderMessageFontSizeMinimumChange * Math.Round((slider.Value - slider.Minimum) / sliderMessageFontSizeMinimumChange);

            // 最小値に足して次の値を決める
            slider.Value = slider.Minimum + steps;

            // Keeps the cast to uint below within range, and skips zero or negative sizes.
            if (slider.Value <= 0 || slider.Value > uint.MaxValue)
            {
                return;
            }

            // フォントサイズの表示を変更
            labelMessageFontSize.Content = $"{(int)slider.Value:D}";

            // 全部のトップメニューのTooltipのフォントサイズを変更する
            MP.ChangeTooltipFontSize(slider.Value);

            // 全部の確認メッセージボックスのフォントサイズを変更する
            UserMessageBox.ChangeFontSize(slider.Value);

            // スライダーの値が変更された時のApp.configに書き込む
            MainWindow.settings.MESSAGE_FONT_SIZE = (uint)slider.Value;
        }


        /// <summary>
        /// 言語設定の値が変化した時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!IsLoaded)
            {
                return;
            }

            // 変更された言語設定コンボボックスの値を取る
            ComboBox comboBox = sender as ComboBox;
            if (comboBox == null)
            {
                return;
            }

            // Items are localized strings, so the choice is found by comparing with the current
            // resource text, not by index.
            string language = (string)comboBox.SelectedItem;
            if (language == Properties.Resources.LANG_JA_TEXT)
            {
                // 言語を日本語に設定する
                MainWindow.settings.LANGUAGE = "ja";
            }
            else if (language == Properties.Resources.LANG_EN_TEXT)
            {
                // 言語を英語に設定する
                MainWindow.settings.LANGUAGE = "en";
            }
            else
            {
                // An unrecognized item leaves the stored language unchanged and shows no message.
                return;
            }

            // 確認用メッセージボックスを開く
            Utility.MessageBoxShow(Properties.Resources.LANGUAGE_CHANGE_MESSAGE, UserMessageBox.MessageKind.WARNING);
        }
        
        
        /// <summary>
        /// Nothing is done on Loaded; the handlers only check IsLoaded.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
        }


        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // Sizes the page grid to the page dimensions MainWindow provides.
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }

        private void tbIRMinumumInterval_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!IsLoaded)
            {
                return;
            }

            // 変更されたテキストボックスの値を取る
            TextBox textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            // Textの文字列を数値にする
            int value = 0;
            // Empty, non-numeric, overflowing or out-of-range text is not sent to the device.
            if( !int.TryParse(textBox.Text, out value) || value < IRMinumumIntervalMin || value > IRMinumumIntervalMax)
            {
                // Values are sent on each keystroke, so partial input is ignored: typing 250 sends
                // nothing at "2" or "25" and sends 250 at "250", while typing 1000 sends 100 at
                // "100" and nothing after.
                return;
            }

            // 最小送信インターバルをIRに設定する
            try
            {
                // A device error is shown to the user; the text and the bound setting keep the
                // typed value.
                MainWindow.lcirObj.SetSendMinimumIntervalVal(value);
            }
            catch (Exception ex)
            {
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }


        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // Prints the page grid and passes the localized title as the second argument.
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }

    }
}
