using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// 全ページの基底クラス: the header and footer buttons, the touch handling of the info marks,
    /// the text boxes and the scroll area, the input filters, and the helpers the pages share.
    /// The pages' XAML hooks the handlers; the base hooks none itself.
    /// </summary>
    public class BasePage : Page
    {
        #region メンバ変数

        /// <summary>
        /// The page's info tooltips. Each page fills it in SetText and attaches whenToolTipOpened
        /// to every entry; MainWindow.ChangeTooltipFontSize sets their font size.
        /// </summary>
        protected internal List<ToolTip> tooltipList;

        /// <summary>
        /// The text whose width a name box may not exceed (tbName_LostFocus).
        /// </summary>
        private string refWidthString;

        /// <summary>
        /// Where the stylus went down on svMain, and the scroll offsets at that moment.
        /// </summary>
        private Point svMainStylusDownPoint;
        private Point svMainStylusDownOffset;

        #endregion

        #region プロパティ

        /// <summary>
        /// Sets the reference text for the width of the page's name box.
        /// </summary>
        protected string RefWidthString
        {
            set
            {
                this.refWidthString = value;
            }
        }

        #endregion

        #region 仮想メソッド

        /// <summary>
        /// 表示テキストの設定
        /// </summary>
        protected virtual void SetText()
        {
        }

        /// <summary>
        /// ページ初期化時の処理 (hooked by each page's XAML as Initialized)
        /// </summary>
        protected virtual void Page_Initialized(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// ページアンロード時の処理: closes the tooltip left open by a touch.
        /// </summary>
        protected virtual void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            CloseTooltipInfo();
        }

        /// <summary>
        /// 印刷メニュークリック: prints the page.
        /// </summary>
        protected virtual void miPrint_Click(object sender, RoutedEventArgs e)
        {
            Utility.PrintVisual(this, this.Title);
        }

        #endregion

        #region ヘッダ・フッタのボタン

        /// <summary>
        /// 戻るボタン: back to the page before.
        /// </summary>
        protected void btnBack_Click(object sender, RoutedEventArgs e)
        {
            if (this.NavigationService != null && this.NavigationService.CanGoBack)
            {
                this.NavigationService.GoBack();
            }
        }

        /// <summary>
        /// ホームボタン
        /// </summary>
        protected void btnHome_Click(object sender, RoutedEventArgs e)
        {
            NavigateTo(MP.naviHomePage);
        }

        /// <summary>
        /// オプションボタン
        /// </summary>
        protected void btnOption_Click(object sender, RoutedEventArgs e)
        {
            NavigateTo(MP.naviOptionPage);
        }

        /// <summary>
        /// 通常シーンボタン
        /// </summary>
        protected void btnScene_Click(object sender, RoutedEventArgs e)
        {
            NavigateTo(MP.normalScenePage);
        }

        /// <summary>
        /// 調光操作ボタン
        /// </summary>
        protected void btnDimmer_Click(object sender, RoutedEventArgs e)
        {
            NavigateTo(MP.manualPage);
        }

        /// <summary>
        /// 電力トレンドボタン
        /// </summary>
        protected void btnTrend_Click(object sender, RoutedEventArgs e)
        {
            NavigateTo(MP.trendPage);
        }

        /// <summary>
        /// 設定ボタン
        /// </summary>
        protected void btnSetting_Click(object sender, RoutedEventArgs e)
        {
            NavigateTo(MP.settingPage);
        }

        /// <summary>
        /// Moves to the page; the button of the page already shown does nothing.
        /// </summary>
        private void NavigateTo(BasePage page)
        {
            if (page == null || page == this || this.NavigationService == null)
            {
                return;
            }
            this.NavigationService.Navigate(page);
        }

        #endregion

        #region ツールチップ

        /// <summary>
        /// Attached by the pages to their tooltips' Opened: remembers the open tooltip so the next
        /// touch can close it, and keeps it narrower than the window.
        /// </summary>
        protected void whenToolTipOpened(object sender, RoutedEventArgs e)
        {
            ToolTip toolTip = sender as ToolTip;
            if (toolTip == null)
            {
                return;
            }
            MP.TooltipInfo = toolTip;
            Utility.WhenToolTipOpened(toolTip);
        }

        /// <summary>
        /// An info mark touched: shows its tooltip, which a touch panel does not do by itself.
        /// Marked handled so gridCore_StylusDown does not close it again.
        /// </summary>
        protected void feInfo_StylusDown(object sender, StylusDownEventArgs e)
        {
            FrameworkElement fe = sender as FrameworkElement;
            if (fe == null)
            {
                return;
            }
            ToolTip toolTip = fe.ToolTip as ToolTip;
            if (toolTip == null)
            {
                return;
            }
            if (MP.TooltipInfo != toolTip)
            {
                CloseTooltipInfo();
            }
            toolTip.PlacementTarget = fe;
            toolTip.IsOpen = true;
            MP.TooltipInfo = toolTip;
            e.Handled = true;
        }

        /// <summary>
        /// A touch elsewhere on the page closes the open tooltip.
        /// </summary>
        protected void gridCore_StylusDown(object sender, StylusDownEventArgs e)
        {
            CloseTooltipInfo();
        }

        private static void CloseTooltipInfo()
        {
            if (MP.TooltipInfo != null)
            {
                MP.TooltipInfo.IsOpen = false;
            }
        }

        #endregion

        #region タッチ操作

        /// <summary>
        /// A text box touched: opens the on-screen keypad for it.
        /// </summary>
        protected void tb_StylusDown(object sender, StylusDownEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null)
            {
                return;
            }
            KeyPadWindow keyPad = KeyPadWindow.Instance;
            keyPad.SetSourceTB(tb);
            if (!keyPad.IsVisible)
            {
                keyPad.Owner = Window.GetWindow(this);
                keyPad.Show();
            }
        }

        /// <summary>
        /// svMain: a touch scrolls the view by dragging. The start is kept here.
        /// </summary>
        protected void svMain_StylusDown(object sender, StylusDownEventArgs e)
        {
            ScrollViewer sv = sender as ScrollViewer;
            if (sv == null)
            {
                return;
            }
            this.svMainStylusDownPoint = e.GetPosition(sv);
            this.svMainStylusDownOffset = new Point(sv.HorizontalOffset, sv.VerticalOffset);
        }

        /// <summary>
        /// svMain: scrolls by the distance the stylus moved since it went down.
        /// </summary>
        protected void svMain_StylusMove(object sender, StylusEventArgs e)
        {
            ScrollViewer sv = sender as ScrollViewer;
            if (sv == null)
            {
                return;
            }
            Point point = e.GetPosition(sv);
            sv.ScrollToHorizontalOffset(this.svMainStylusDownOffset.X - (point.X - this.svMainStylusDownPoint.X));
            sv.ScrollToVerticalOffset(this.svMainStylusDownOffset.Y - (point.Y - this.svMainStylusDownPoint.Y));
        }

        /// <summary>
        /// A move on a text box or an info mark inside svMain ends here, so it does not scroll.
        /// </summary>
        protected void dummy_StylusMove(object sender, StylusEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// The open tooltip would stay where it was while the view scrolls, so it is closed.
        /// </summary>
        protected void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            CloseTooltipInfo();
        }

        #endregion

        #region 入力チェック

        /// <summary>
        /// Entering a group of controls (send, move to another page, another target) enables its
        /// controls only while every value on the page is valid.
        /// </summary>
        protected void checkValueValidWhen_MouseEnter(object sender, MouseEventArgs e)
        {
            Utility.ChangeChildrenIsEnabled(sender as DependencyObject, Utility.IsValueValid(this));
        }

        /// <summary>
        /// 0-9 only.
        /// </summary>
        protected void tb_PreviewTextInputPositiveInteger(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !Utility.onlyPositiveInteger(e.Text);
        }

        /// <summary>
        /// A-Z and 0-9 only.
        /// </summary>
        protected void tb_PreviewTextInputCapitalAlphaPositiveInteger(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !Utility.onlyCapitalAlphaPositiveInteger(e.Text);
        }

        /// <summary>
        /// 0-9 and the decimal point only.
        /// </summary>
        protected void tb_PreviewTextInputPositiveNumeric(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !Utility.onlyPositiveNumeric(e.Text);
        }

        /// <summary>
        /// 0-9 and the minus sign only.
        /// </summary>
        protected void tb_PreviewTextInputInteger(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !Utility.onlyInteger(e.Text);
        }

        /// <summary>
        /// A name box left: its text is cut to the width of RefWidthString.
        /// </summary>
        protected void tbName_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null || this.refWidthString == null)
            {
                return;
            }
            tb.Text = Utility.GetAdjustedWidthString(tb, this.refWidthString);
        }

        #endregion

        #region 種別コンボ

        /// <summary>
        /// The Tag of each item of the type combo; the XAML binds the type picture to it.
        /// </summary>
        public class CntlTypeTag
        {
            public ImageSource CntlTypeImageSource { get; set; }
        }

        /// <summary>
        /// 種別コンボの作成: one item per controller type, at the index Utility gives the type.
        /// </summary>
        protected void CreateComboType(ComboBox comboBox, Image image)
        {
            // The texts follow the type order of Utility.cntlTypeIndexList.
            string[] typeTexts =
            {
                Properties.Resources.MODEL_TYPE1_TEXT,
                Properties.Resources.MODEL_TYPE2_TEXT,
                Properties.Resources.MODEL_TYPE3_TEXT,
                Properties.Resources.MODEL_UNKNOWN_TEXT,
                Properties.Resources.MODEL_WLAN_TEXT
            };

            comboBox.Items.Clear();
            for (int index = 0; index < typeTexts.Length; index++)
            {
                comboBox.Items.Add(new ComboBoxItem
                {
                    Content = typeTexts[index],
                    Tag = new CntlTypeTag { CntlTypeImageSource = Utility.GetCntlTypeImage(index) }
                });
            }
            image.SetCurrentValue(Image.SourceProperty, Utility.GetCntlTypeImage(comboBox.SelectedIndex));
        }

        /// <summary>
        /// 種別の設定: the selected type becomes the selected controller's type, and its picture
        /// is shown.
        /// </summary>
        protected void SetCntlType(ComboBox comboBox, Image image)
        {
            int index = comboBox.SelectedIndex;
            ControllerInfo controllerInfo = CGI.GetControllerInfo();
            if (index >= 0 && controllerInfo != null)
            {
                controllerInfo.CntlType = Utility.GetCntlTypeVal(index);
            }
            image.SetCurrentValue(Image.SourceProperty, Utility.GetCntlTypeImage(index));
        }

        #endregion
    }
}
