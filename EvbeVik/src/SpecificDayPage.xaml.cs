/*
 * Lists the specific days held in the schedule info of the controller returned by
 * CGI.GetControllerInfo, one row per day, and lets the user delete days or print them. Page_Loaded
 * rebuilds every row from SpecificDayList, and fills gridList and btnList in the same order as
 * that list. btnDel_Click finds the clicked button's position in btnList and uses that one index
 * to remove the row, both list entries and the matching specific day. The two print handlers print
 * either the whole page grid or only the row panel.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// 特定日ページ
    /// </summary>
    /// <remarks>
    /// 特定日とそのスケージュールを表示し、削除できるページ
    /// </remarks>
    partial class SpecificDayPage : BasePage
    {
        #region Variable(s)
        /// <summary>
        /// gridList and btnList are parallel: entry i of each belongs to entry i of
        /// SpecificDayList, and btnDel_Click depends on all three staying aligned.
        /// </summary>
        private List<Grid> gridList;
        private List<Button> btnList;
        private Point stylusPointOld = new Point(0, 0);

        #endregion


        #region Constructor

        /// <summary>
        /// 特定日ページコンストラクタ
        /// </summary>
        public SpecificDayPage()
        {
            // InitializeComponent must run first because SetText writes to the controls it
            // creates.
            InitializeComponent();
            SetText();
            gridList = new List<Grid>();
            btnList = new List<Button>();
        }

        #endregion


        #region Constant(s)

        private const double STYLUS_MOVE_THRESHOLD = 10;    //スタイラスとタッチパネルホールドの閾値

        #endregion


        #region Override Method(s)

        /// <summary>
        /// 多言語対応
        /// </summary>
        protected override void SetText()
        {
            lblTitle.Content = Properties.Resources.SPECIFIC_DAYS_TEXT;
            btnBack.Content = Properties.Resources.BACK_TEXT;
            miPrint.Header = Properties.Resources.PRINT_TEXT;
            miSpecificDayPrint.Header = Properties.Resources.PRINT_TEXT;
        }

        #endregion


        #region Event(s)

        /// <summary>
        /// ページLoaded
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            var controllerInfo = CGI.GetControllerInfo();
            // Loaded can fire each time the page is shown, so the panel and both lists are emptied
            // first; otherwise rows would be duplicated and the indexes would no longer match the
            // data list.
            spSpecificDay.Children.Clear();
            gridList.Clear();
            btnList.Clear();
            foreach (var specificDay in controllerInfo.ScheduleInfo.SpecificDayList)
            {
                var gridSpecificDay = new Grid();

                var recBackground = new Rectangle();
                recBackground.Fill = new SolidColorBrush(Color.FromRgb(255, 255, 255));
                recBackground.Stroke = new SolidColorBrush(Color.FromRgb(0, 0, 0));
                recBackground.StrokeThickness = 0.3;
                recBackground.Height = 30;
                gridSpecificDay.Children.Add(recBackground);

                var lblSpecificDay = new Label();
                // Month and day are zero-padded to two digits, e.g. March 7 becomes "03/07".
                lblSpecificDay.Content = string.Format("{0:D2}/{1:D2}", specificDay.SpecificDate.Month, specificDay.SpecificDate.Day);
                lblSpecificDay.FontWeight = FontWeights.Bold;
                lblSpecificDay.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                lblSpecificDay.Margin = new Thickness(30, 0, 0, 0);
                gridSpecificDay.Children.Add(lblSpecificDay);

                var lblScheduleName = new Label();
                // ScheduleNo is used directly as the index into SCHEDULE_NAMES.
                lblScheduleName.Content = MainWindow.settings.SCHEDULE_NAMES[specificDay.ScheduleNo];
                lblScheduleName.FontWeight = FontWeights.Bold;
                lblScheduleName.HorizontalAlignment = HorizontalAlignment.Left;
                lblScheduleName.Margin = new Thickness(100, 0, 0, 0);
                gridSpecificDay.Children.Add(lblScheduleName);

                var btnDel = new Button();
                btnDel.HorizontalAlignment = HorizontalAlignment.Right;
                btnDel.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                btnDel.Margin = new Thickness(0, 2, 5, 2);
                btnDel.Width = 25;
                btnDel.Height = 25;
                // Every delete button shares this handler, so a button is told apart by its
                // position in btnList, not by any stored data.
                btnDel.Click += btnDel_Click;
                System.Windows.Controls.Image imgBtnDel = new System.Windows.Controls.Image();
                imgBtnDel.Source = new BitmapImage(new Uri("images/trashbox.png", UriKind.Relative));
                btnDel.Content = imgBtnDel;
                gridSpecificDay.Children.Add(btnDel);

                spSpecificDay.Children.Add(gridSpecificDay);
                // The grid and button are added in the same iteration as the data entry is read,
                // which keeps index i equal across all three lists.
                gridList.Add(gridSpecificDay);
                btnList.Add(btnDel);
            }

        }

        /// <summary>
        /// 削除ボタンクリック
        /// </summary>
        private void btnDel_Click(object sender, RoutedEventArgs e)
        {

            var btnDel = sender as Button;
            if (btnDel == null) return;

            // Linear search for the clicked button, e.g. the third row's button stops the loop
            // with idx 2.
            int idx = 0;
            foreach (var btn in btnList)
            {
                if (btn.Equals(btnDel)) break;
                idx++;
            }
            var gridSpecificDay = gridList[idx];

            // The row is removed from the panel, both lists and the data list together; afterwards
            // every later row shifts down one index in all four, so they stay aligned.
            spSpecificDay.Children.Remove(gridSpecificDay);
            gridList.Remove(gridSpecificDay);
            btnList.Remove(btnDel);
            CGI.GetControllerInfo().ScheduleInfo.SpecificDayList.RemoveAt(idx);
        }

        /// <summary>
        /// ページの初回の初期化フェーズ完了時発生
        /// </summary>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // The page grid takes its size from the MainWindow page dimensions.
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }

        /// <summary>
        /// 印刷メニュークリック
        /// </summary>
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }

        /// <summary>
        /// 印刷メニュー（特定日の部分だけ）クリック
        /// </summary>
        private void miSpecificDayPrint_Click(object sender, RoutedEventArgs e)
        {
            // Unlike miPrint_Click, only the panel of specific-day rows is printed, with the page
            // title text passed along.
            Utility.PrintVisual(spSpecificDay, lblTitle.Content.ToString());
        }

        #endregion
    }
}
