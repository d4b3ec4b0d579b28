/*
 * Shows a live clock. The current date and time are written to two labels once when the page
 * loads, then every second by a DispatcherTimer. The timer is built in the constructor, started
 * only in Page_Loaded and stopped in Page_Unloaded, so it ticks only while the page is loaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// NaviCheckTimePage.xaml の相互作用ロジック
    /// </summary>
    internal partial class NaviCheckTimePage : BasePage
    {
        /// <summary>
        /// タイマオブジェクト
        /// </summary>
        private DispatcherTimer timer;
        /// <summary>
        /// 日付フォーマット
        /// </summary>
        private const string DATE_STR_FORMAT = "yyyy年MM月dd日(ddd)";
        /// <summary>
        /// 時刻フォーマット
        /// </summary>
        private const string TIME_STR_FORMAT = "HH:mm:ss";

        public NaviCheckTimePage()
        {
            try
            {
                InitializeComponent();
                SetText();

                timer = new DispatcherTimer();
                timer.Tick += new EventHandler(timer_Tick);
                // A one-second interval matches the seconds field of TIME_STR_FORMAT. The ddd in
                // DATE_STR_FORMAT gives the current culture's abbreviated weekday name inside the
                // parentheses.
                timer.Interval = new TimeSpan(0, 0, 1);
            }
            catch (Exception ex)
            {
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// テキストの設定をします
        /// </summary>
        override protected void SetText()
        {
            miPrint.Header = Properties.Resources.PRINT_TEXT;
        }

        /// <summary>
        /// タイマが発生したときの処理です
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void timer_Tick(object sender, EventArgs e)
        {
            // DispatcherTimer raises Tick on the UI thread, so the labels can be set directly
            // without Dispatcher.Invoke.
            labelDate.Content = DateTime.Now.ToString(DATE_STR_FORMAT);
            labelTime.Content = DateTime.Now.ToString(TIME_STR_FORMAT);
        }

        override protected void Page_Initialized(object sender, EventArgs e)
        {
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }

        override protected void miPrint_Click(object sender, RoutedEventArgs e)
        {
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }

        /// <summary>
        /// ユーザ操作機能ページ表示完了時の処理です
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            //現在時刻を表示
            labelDate.Content = DateTime.Now.ToString(DATE_STR_FORMAT);
            // The labels are written before Start so they show the time at once instead of staying
            // empty until the first tick one second later.
            labelTime.Content = DateTime.Now.ToString(TIME_STR_FORMAT);
            //タイマ起動
            timer.Start();
        }

        /// <summary>
        /// ユーザ操作機能ページ非表示完了時の処理です
        /// </summary>
        /// <param name="sender">イベントソース</param>
        /// <param name="e">イベント引数</param>
        override protected void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            // Stop is called only while the timer runs, so an unload without a running timer does
            // nothing, and a later Page_Loaded starts the timer again.
            if (timer.IsEnabled)
                timer.Stop();
        }
    }
}
