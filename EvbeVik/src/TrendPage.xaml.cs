/*
 * Drives the power trend page. The user picks a controller and circuit or a group, a day, month or
 * year view, a target date and an optional comparison period; each handler updates page state and
 * then calls DispTrendDataChart to redraw. DispTrendDataChart hands off to a per-mode method that
 * sets the chart axes and fetches rows through TrendData. CreateDTVList then sums those rows per
 * hour, day or month into the collections on trendDataItemSources that the chart is bound to, and
 * DispCompPercentValue shows the percent change between the two period totals. The receive button
 * runs a BackgroundWorker that gets raw trend bytes (generated dummy data in demo mode), drops
 * rows older than the cutoff, stores them, refreshes the maxima and redraws through the
 * dispatcher. SetMaxPowerVal must run whenever isGroup, the selection or the stored data change,
 * because the y-axis limits, divisors and axis titles come from it.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SQLite;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// TrendPage.xaml の相互作用ロジック
    /// </summary>
    internal partial class TrendPage : BasePage
    {
        /// <summary>
        /// 表示モード
        /// </summary>
        private enum DispMode
        {
            /// <summary>
            /// DAY plots one point per hour of a single day, MONTH one point per day of a month,
            /// and YEAR one point per month of a year; the same value picks the calendar grids,
            /// point styles, axis settings and aggregation helper.
            /// </summary>
            DAY = 0,
            MONTH = 1,
            YEAR = 2,
            /// <summary>
            /// NONE is never assigned in this class; ChangeDayMonthYear hides every selector grid
            /// for it, and CreateDTVList builds no aggregated list for it.
            /// </summary>
            NONE = 3,
        }

        /// <summary>
        /// グラフ表示用のデータ
        /// </summary>
        static TrendDataItemSources trendDataItemSources = null;

        //DispModeは隠蔽する→
        private DispMode dispMode { get; set; }
        #region DispModeに含まれる変数
        /// <summary>
        /// 選択された調光器番号
        /// </summary>
        static byte selectedCircuitNo = 1;
        /// <summary>
        /// 表示対象日付
        /// </summary>
        DateTime dtTargetDay = DateTime.Now.Date;
        /// <summary>
        /// 比較条件
        /// </summary>
        static CompareInfo compareInfo = null;
        /// <summary>
        /// 比較条件設定画面に入った直後の比較条件(「キャンセル」を押したときに元に戻すために使用する)
        /// </summary>
        static CompareInfo compareInfoBeforeOK = null;
        #endregion
        //DispModeは隠蔽する←
        /// <summary>
        /// 比較表示中か？
        /// </summary>
        bool isCompare;

        /// <summary>
        /// カレンダー操作後にクリックを補う必要があるか？
        /// </summary>
        bool isNeedDoubleClick;

        /// <summary>
        /// 時間単位での最大電力値（電力値を時間で割ったものではない）
        /// </summary>
        ulong maxPowerValPerHour;
        /// <summary>
        /// 日単位での最大電力値（電力値を日で割ったものではない）
        /// </summary>
        ulong maxPowerValPerDay;
        /// <summary>
        /// 月単位での最大電力値（電力値を月で割ったものではない）
        /// </summary>
        ulong maxPowerValPerMonth;
        /// <summary>
        /// 日単位 頭に赤丸の点スタイル
        /// </summary>
        Style redCDPStyleDay;
        /// <summary>
        /// 日単位 頭に赤丸の線スタイル
        /// </summary>
        Style redLDPStyleDay;
        /// <summary>
        /// 日単位 頭に緑丸の線スタイル
        /// </summary>
        Style limeLDPStyleDay;
        /// <summary>
        /// 月単位 頭に赤丸の点スタイル
        /// </summary>
        Style redCDPStyleMonth;
        /// <summary>
        /// 月単位 頭に赤丸の線スタイル
        /// </summary>
        Style redLDPStyleMonth;
        /// <summary>
        /// 月単位 頭に緑丸の線スタイル
        /// </summary>
        Style limeLDPStyleMonth;
        /// <summary>
        /// 年単位 頭に赤丸の点スタイル
        /// </summary>
        Style redCDPStyleYear;
        /// <summary>
        /// 年単位 頭に赤丸の線スタイル
        /// </summary>
        Style redLDPStyleYear;
        /// <summary>
        /// 年単位 頭に緑丸の線スタイル
        /// </summary>
        Style limeLDPStyleYear;

        /// <summary>
        /// 調光管制器か調光器か
        /// 調光管制器 → グループ毎のデータを集めたもの
        /// 調光器 → 調光管制器毎、調光器毎のデータを集めたもの
        /// </summary>
        private bool isGroup;

        /// <summary>
        /// y軸タイトル(時間単位)
        /// </summary>
        private string yAxisTitleHour = "";
        /// <summary>
        /// y軸タイトル(日単位)
        /// </summary>
        private string yAxisTitleDay = "";
        /// <summary>
        /// y軸タイトル(月単位)
        /// </summary>
        private string yAxisTitleMonth = "";
        /// <summary>
        /// 実際に表示される電力値（1000000.0など）を「表示される値÷ここの値」で[B, M, K, W]に直す際の値（1000.0など）
        /// </summary>
        private double powerValDividerHour = 1.0;
        /// <summary>
        /// 実際に表示される電力値（1000000.0など）を「表示される値÷ここの値」で[B, M, K, W]に直す際の値（1000.0など）
        /// </summary>
        private double powerValDividerDay = 1.0;
        /// <summary>
        /// 実際に表示される電力値（1000000.0など）を「表示される値÷ここの値」で[B, M, K, W]に直す際の値（1000.0など）
        /// </summary>
        private double powerValDividerMonth = 1.0;

        /// <summary>
        /// y軸最大となる値計算時の係数
        /// </summary>
        const double Y_AXIS_MAX_FACTOR = 1.01;
        /// <summary>
        /// 比較ベースの計算結果が上矢印になる値
        /// </summary>
        private const double ARROW_VECTOR_THRESHOLD_UPPER = 5.0;
        /// <summary>
        /// 比較ベースの計算結果が下矢印になる値
        /// </summary>
        private const double ARROW_VECTOR_THRESHOLD_LOWER = -5.0;

        /// <summary>
        /// 10年前の年
        /// </summary>
        static readonly int BEFORE_ONE_DECADE_YEAR = DateTime.Now.Year - 10;

        /// <summary>
        /// この日時より前のトレンドデータは取り込まない
        /// </summary>
        public static readonly DateTime IGNORE_TRENDDATA_BEFORE_THIS_DT = new DateTime(2013, 11, 1);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TrendPage()
        {
            // When the trend database check fails the constructor returns before
            // InitializeComponent, so the page's XAML content is never loaded and none of the
            // setup below runs.
            if (!TrendData.DbFileCheck()) { return; }

            InitializeComponent();

            // Any exception thrown during setup is handed to Utility.Unuse in the catch below and
            // not rethrown, so construction completes with whatever was set up before the throw.
            try
            {
                comboGroup.Visibility = System.Windows.Visibility.Collapsed;        // グループ用コンボボックスは非表示に

                // dispMode is set to DAY just before the switch below, so on construction the day
                // button is the one that gets checked.
                dispMode = DispMode.DAY;

                SetText();      // 表示文字設定(言語設定により変更)

                // The styles must be fetched before ChangeDayMonthYear runs at the end of the
                // constructor, because that method assigns them to the three chart series.
                GetStyles();    // スタイル取得

                // trendDataItemSources is static but replaced on every construction; the chart
                // binds to it, and DispTrendDataChart later fills its ListDispDTV and
                // ListDispDTVRef collections.
                trendDataItemSources = new TrendDataItemSources();
                chartTrend.DataContext = trendDataItemSources;

                // compareInfo is static yet recreated here, so each new TrendPage starts with
                // fresh comparison settings rather than those of an earlier instance.
                compareInfo = new CompareInfo();

                // All three selection calendars start on today's date, which matches the initial
                // dtTargetDay of today's date at midnight.
                calenderSelectDay.SelectedDate = DateTime.Now;
                calenderSelectMonth.SelectedDate = DateTime.Now;
                calenderSelectYear.SelectedDate = DateTime.Now;

                // All six calendars share the CommonDef range; btnPast_Click and btnFuture_Click
                // stop at the same start and end values, so the arrow buttons cannot move outside
                // what the calendars allow.
                calenderSelectDay.DisplayDateStart = calenderSelectMonth.DisplayDateStart =
                    calenderSelectYear.DisplayDateStart = calenderCompDay.DisplayDateStart =
                    calenderCompMonth.DisplayDateStart = calenderCompYear.DisplayDateStart = CommonDef.CALENDAR_DISPLAY_DATE_START;
                calenderSelectDay.DisplayDateEnd = calenderSelectMonth.DisplayDateEnd =
                    calenderSelectYear.DisplayDateEnd = calenderCompDay.DisplayDateEnd =
                    calenderCompMonth.DisplayDateEnd = calenderCompYear.DisplayDateEnd = CommonDef.CALENDAR_DISPLAY_DATE_END;

                // The date picker and comparison dialog start hidden, and
                // ChangeSendRecvingVisibility(false) puts the page in its normal, non-receiving
                // state.
                gridSelect.Visibility = System.Windows.Visibility.Collapsed;
                gridComp.Visibility = System.Windows.Visibility.Collapsed;
                ChangeSendRecvingVisibility(false);

                // The percent area and its arrows stay hidden until the compare check box is
                // turned on and DispCompPercentValue decides which arrow to show.
                gridPercent.Visibility = System.Windows.Visibility.Hidden;
                imageAboveArrow.Visibility = System.Windows.Visibility.Hidden;
                imageEqualArrow.Visibility = System.Windows.Visibility.Hidden;
                imageBelowArrow.Visibility = System.Windows.Visibility.Hidden;
                lblPercent.Visibility = System.Windows.Visibility.Hidden;

                // The worker does not support cancellation; DoWork performs the receive and store,
                // and RunWorkerCompleted restores the UI afterwards on the UI thread.
                _backgroundWorker = new BackgroundWorker();
                _backgroundWorker.WorkerSupportsCancellation = false;
                _backgroundWorker.WorkerReportsProgress = true;
                _backgroundWorker.DoWork += _backgroundWorker_DoWork;
                _backgroundWorker.RunWorkerCompleted += _backgroundWorker_RunWorkerCompleted;

                // The stored maxima are read from the time and day tables first, because
                // SetMaxPowerVal copies or scales those TrendData values into this page's limits
                // and divisors.
                TrendData.GetMaxPowerValFromTimeTrendTable();
                TrendData.GetMaxPowerValFromDayTrendTable();
                SetMaxPowerVal();

                #region 初期の時間単位の決定
                // Setting IsChecked in code raises Checked but not Click, so the button Click
                // handlers do not run here and ChangeDayMonthYear is called explicitly below.
                switch (dispMode)
                {
                    case DispMode.DAY:      // 日
                        btnDay.IsChecked = true;
                        break;
                    case DispMode.MONTH:    // 月
                        btnMonth.IsChecked = true;
                        break;
                    case DispMode.YEAR:     // 年
                        btnYear.IsChecked = true;
                        break;
                    default:
                        break;
                }
                #endregion

                // Applies the visibility of the mode's grids and the mode's point styles; no chart
                // is drawn here because DispTrendDataChart returns until the page is loaded.
                ChangeDayMonthYear();
            }
            catch (Exception ex)
            {
                // The exception is only passed to Utility.Unuse, so a failure during setup does
                // not stop the page from being created.
                Utility.Unuse(ex);
            }
        }

        /// <summary>
        /// Set to true at the end of each Page_Loaded, after the controller, circuit and group
        /// combo boxes have been rebuilt.
        /// </summary>
        public bool isConfigUpdated;


        /// <summary>
        /// 表示文字設定(言語設定により変更)
        /// </summary>
        protected override void SetText()
        {
            // Every caption comes from Properties.Resources, so the text follows the resource
            // language in effect when the constructor calls this override.
            lblTitle.Content = Properties.Resources.POWER_TREND_TITLE_TEXT;
            lblControl1.Content = Properties.Resources.NORMAL_SCENE_TEXT;
            lblControl2.Content = Properties.Resources.DIMMING_CONTROL_TEXT;
            lblControl3.Content = Properties.Resources.POWER_TREND_TEXT;
            lblControl4.Content = Properties.Resources.SETTING_TEXT;

            this.rbCircuit.Content = Properties.Resources.CIRCUIT_TEXT;
            this.rbGroup.Content = Properties.Resources.GROUP_TEXT;

            lblCsv.Content = Properties.Resources.CSV_SAVE_TEXT;
            this.lblSendRecv.Content = Properties.Resources.RECEIVING_TEXT;

            rbCompDayRelative.Content = rbCompMonthRelative.Content =
                rbCompYearRelative.Content = Properties.Resources.RELATIVE_TEXT;
            rbCompDayAbs.Content = rbCompMonthAbs.Content =
                rbCompYearAbs.Content = Properties.Resources.ABSOLUTE_TEXT;

            this.lblRecv.Content = Properties.Resources.RECV_ALL_TEXT;

            btnCompareSetting.Content = Properties.Resources.COMPARE_CONDITION_SETTING_TEXT;
            btnCompCancel.Content = Properties.Resources.CANCEL_TEXT;

            btnDay.Content = Properties.Resources.DAY_TEXT;
            btnMonth.Content = Properties.Resources.MONTH_TEXT;
            btnYear.Content = Properties.Resources.YEAR_TEXT;

            lblRelativeDay.Content = Properties.Resources.DAYS_TEXT;
            lblRelativeMonth.Content = Properties.Resources.MONTHS_TEXT;
            lblRelativeYear.Content = Properties.Resources.YEARS_TEXT;

            // A checked toggle means a positive offset, labelled AFTER; unchecked or null shows
            // BEFORE. This matches toggleRelative_Checked and toggleRelative_Unchecked, and the
            // sign that btnCompOk_Click_DAY, _MONTH and _YEAR derive from the toggle.
            if (toggleRelativeDay.IsChecked.HasValue)
            {
                if (toggleRelativeDay.IsChecked.Value)
                {
                    toggleRelativeDay.Content = Properties.Resources.AFTER_TEXT;
                }
                else
                {
                    toggleRelativeDay.Content = Properties.Resources.BEFORE_TEXT;
                }
            }
            else
            {
                toggleRelativeDay.Content = Properties.Resources.BEFORE_TEXT;
            }

            if (toggleRelativeMonth.IsChecked.HasValue)
            {
                if (toggleRelativeMonth.IsChecked.Value)
                {
                    toggleRelativeMonth.Content = Properties.Resources.AFTER_TEXT;
                }
                else
                {
                    toggleRelativeMonth.Content = Properties.Resources.BEFORE_TEXT;
                }
            }
            else
            {
                toggleRelativeMonth.Content = Properties.Resources.BEFORE_TEXT;
            }

            if (toggleRelativeYear.IsChecked.HasValue)
            {
                if (toggleRelativeYear.IsChecked.Value)
                {
                    toggleRelativeYear.Content = Properties.Resources.AFTER_TEXT;
                }
                else
                {
                    toggleRelativeYear.Content = Properties.Resources.BEFORE_TEXT;
                }
            }
            else
            {
                toggleRelativeYear.Content = Properties.Resources.BEFORE_TEXT;
            }

            rbLine.Content = Properties.Resources.LINE_TEXT;
            rbBar.Content = Properties.Resources.BAR_TEXT;
            cbCompare.Content = Properties.Resources.COMPARE_TEXT;

            // The calendars take the current UI culture's IETF tag, so their month and weekday
            // names follow the same language as the resource text.
            calenderSelectDay.Language = calenderSelectMonth.Language =
                calenderSelectYear.Language = calenderCompDay.Language =
                calenderCompMonth.Language = calenderCompYear.Language = XmlLanguage.GetLanguage(System.Threading.Thread.CurrentThread.CurrentUICulture.IetfLanguageTag);
            miPrint.Header = Properties.Resources.PRINT_TEXT;
            tooltipReceiveTrendData.Content = Properties.Resources.TOOLTIP_RECEIVE_TREND_DATA_TEXT;
            tooltipCsvSave.Content = Properties.Resources.TOOLTIP_CSV_SAVE_TEXT;

            // Only these two tooltips get the whenToolTipOpened handler attached.
            tooltipList = new List<ToolTip>() { tooltipReceiveTrendData, 
                                                tooltipCsvSave };

            foreach (var toolTip in tooltipList)
            {
                toolTip.Opened += new RoutedEventHandler(whenToolTipOpened);
            }
        }

        /// <summary>
        /// スタイル取得
        /// </summary>
        private void GetStyles()
        {
            // The styles are looked up by key in the page's own Resources; the as-cast gives null
            // when the resource is not a Style, and that null would then be assigned as a series
            // DataPointStyle.
            redCDPStyleDay = this.Resources["redCDPStyleDay"] as Style;
            redLDPStyleDay = this.Resources["redLDPStyleDay"] as Style;
            limeLDPStyleDay = this.Resources["limeLDPStyleDay"] as Style;
            redCDPStyleMonth = this.Resources["redCDPStyleMonth"] as Style;
            redLDPStyleMonth = this.Resources["redLDPStyleMonth"] as Style;
            limeLDPStyleMonth = this.Resources["limeLDPStyleMonth"] as Style;
            redCDPStyleYear = this.Resources["redCDPStyleYear"] as Style;
            redLDPStyleYear = this.Resources["redLDPStyleYear"] as Style;
            limeLDPStyleYear = this.Resources["limeLDPStyleYear"] as Style;
        }

        /// <summary>
        /// ページが表示されたときの処理
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // コントローラ情報が存在しない場合は設定画面へ強制移行(通常は存在する)
            if (CGI.ControllerInfos == null || CGI.ControllerInfos.Count == 0)
            {
                // Without controller information, the user sees an error, the settings page's
                // buttons are switched through
                // ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false), and navigation goes there;
                // the return skips building the combos.
                Utility.MessageBoxShow(Properties.Resources.CONFIGURATION_ERROR_MESSAGE, UserMessageBox.MessageKind.ERROR);
                MP.settingPage.ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false);
                NavigationService.Navigate(MP.settingPage);
                return;
            }

            #region 表示コントローラ(Controller)コンボボックスの中身を構築
            // The controller list is rebuilt on every load, so names and order follow the current
            // CGI.ControllerInfos; comboTarget_SelectionChanged relies on this order when it
            // indexes ControllerInfos.
            this.comboController.Items.Clear();
            foreach (ControllerInfo cInfo in CGI.ControllerInfos)
            {
                this.comboController.Items.Add(MainWindow.controllerNameSetting.GetControllerName(cInfo.No));
            }
            // The drop-down height is the item height times the item count, so every controller
            // fits without scrolling; for example 4 items at a height of 30 give 120.
            this.comboController.MaxDropDownHeight = comboController.Height * comboController.Items.Count;
            #endregion

            // 表示コントローラ位置設定(表示対象のコントローラが先頭になるように)
            this.comboController.SelectedIndex = CGI.GetControllerPanelIndex();

            #region 表示調光器(Circuit)コンボボックスの中身を構築
            // The circuit combo is rebuilt with CIRCUIT_NO_MAX entries, each the abbreviation
            // followed by a 1-based number; index 0 is circuit 1, which is why the selection below
            // is selectedCircuitNo − 1.
            this.comboCircuit.Items.Clear();
            for (int i = 0; i < NORDERIX.MILCOSComm.Limits.CIRCUIT_NO_MAX; i++)
            {
                this.comboCircuit.Items.Add(
                    string.Format("{0}{1}",
                    Properties.Resources.CIRCUIT_ABBR_TEXT,
                    (i + 1).ToString())
                    );
            }
            #endregion

            // 表示調光器位置設定(表示対象の調光器が先頭になるように)
            this.comboCircuit.SelectedIndex = selectedCircuitNo - 1;

            // The group combo is cleared on every load and refilled only when group information
            // exists, so it is empty when there are no groups.
            this.comboGroup.Items.Clear();
            // グループ情報が存在しない場合(tryConfigCommした結果MP.cgi.groupListに1つも入ってこなかった場合)
            if (CGI.GroupInfos == null || CGI.GroupInfos.Count == 0)
            {
                // Without groups the group radio button stays visible but disabled, and isGroup is
                // forced to false so that every draw and SetMaxPowerVal take the circuit path.
                Utility.ChangeEnableDisable(rbGroup, false);    // ラジオボタン「グループ」を表示するが選択不可状態にする
                this.isGroup = false;                           // 表示状態を強制的に「調光器」表示にする
            }
            else
            {
                // With groups present the group radio button is enabled, and the combo is filled
                // in the same order as CGI.GroupInfos, so an index maps straight back to a
                // GroupInfo.
                Utility.ChangeEnableDisable(rbGroup, true);     // ラジオボタン「グループ」を選択可能状態にする

                #region コンボボックス「Group」を構築
                foreach (GroupInfo groupInfo in CGI.GroupInfos)
                {
                    this.comboGroup.Items.Add(MainWindow.controllerNameSetting.GetGroupName(groupInfo.No));
                }
                #endregion

                // 表示対象を一旦有効な位置にする(実質的にコンボボックスの変更イベントが発生する)
                this.comboGroup.SelectedIndex = CGI.GetGroupPanelIndex();
            }

            // Runs after the combo boxes exist, because checking a radio button there raises
            // rbCircuit_Checked or rbGroup_Checked, which switch which combos are visible.
            this.Page_LoadedAdditional();

            // Set only once the load steps above have completed; the early return for missing
            // controller information leaves it unchanged.
            isConfigUpdated = true;
        }

        /// <summary>
        /// ページが表示されたとき追加で実施する処理
        /// </summary>
        private void Page_LoadedAdditional()
        {
            // Setting IsChecked in code raises Checked, which switches the combo visibility, but
            // not the Click handlers that change isGroup, so isGroup keeps the value already
            // decided.
            if (isGroup)
            {
                rbGroup.IsChecked = true;    // ラジオボタン「グループ」を選択「ON」状態にする
            }
            else
            {
                rbCircuit.IsChecked = true;  // ラジオボタン「調光器」を選択「ON」状態にする
            }

            // In demo mode, and only while the page is not yet marked as loaded, the maxima are
            // re-read and a redraw is requested; DispTrendDataChart itself still returns until
            // IsLoaded is true.
            if (CommonDef.isDemoModeFlag && !this.IsLoaded)
            {
                TrendData.GetMaxPowerValFromTimeTrendTable();
                TrendData.GetMaxPowerValFromDayTrendTable();
                // 取得した結果、定数MAX_POWER_PER_HOUR等の単位変更を行う
                SetMaxPowerVal();

                DispTrendDataChart();
            }
        }

        /// <summary>
        /// The single worker created in the constructor; btnRecv_Click starts it, and its IsBusy
        /// flag prevents overlapping receives.
        /// </summary>
        private BackgroundWorker _backgroundWorker;
        private void btnRecv_Click(object sender, RoutedEventArgs e)
        {
            // RunWorkerAsync throws InvalidOperationException when the worker is already busy, so
            // clicks during a receive are ignored instead.
            if (_backgroundWorker.IsBusy)
            {
                return;
            }
            _backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// 現在のdispModeに従い、UIを変更する
        /// </summary>
        private void ChangeDayMonthYear()
        {
            // Only shows the selector and comparison grid for the current mode and swaps the point
            // styles of the line, column and reference series; it does not redraw, so each caller
            // redraws itself when needed.
            switch (dispMode)
            {
                case DispMode.DAY:      // 日
                    this.gridSelectDay.Visibility = Visibility.Visible;
                    this.gridSelectMonth.Visibility = Visibility.Collapsed;
                    this.gridSelectYear.Visibility = Visibility.Collapsed;

                    this.gridCompDay.Visibility = Visibility.Visible;
                    this.gridCompMonth.Visibility = Visibility.Collapsed;
                    this.gridCompYear.Visibility = Visibility.Collapsed;

                    this.lSeries.DataPointStyle = redLDPStyleDay;
                    this.cSeries.DataPointStyle = redCDPStyleDay;
                    this.lSeriesRef.DataPointStyle = limeLDPStyleDay;
                    break;
                case DispMode.MONTH:    // 月
                    this.gridSelectDay.Visibility = Visibility.Collapsed;
                    this.gridSelectMonth.Visibility = Visibility.Visible;
                    this.gridSelectYear.Visibility = Visibility.Collapsed;


                    this.gridCompDay.Visibility = Visibility.Collapsed;
                    this.gridCompMonth.Visibility = Visibility.Visible;
                    this.gridCompYear.Visibility = Visibility.Collapsed;

                    this.lSeries.DataPointStyle = redLDPStyleMonth;
                    this.cSeries.DataPointStyle = redCDPStyleMonth;
                    this.lSeriesRef.DataPointStyle = limeLDPStyleMonth;
                    break;
                case DispMode.YEAR:     // 年
                    this.gridSelectDay.Visibility = Visibility.Collapsed;
                    this.gridSelectMonth.Visibility = Visibility.Collapsed;
                    this.gridSelectYear.Visibility = Visibility.Visible;

                    this.gridCompDay.Visibility = Visibility.Collapsed;
                    this.gridCompMonth.Visibility = Visibility.Collapsed;
                    this.gridCompYear.Visibility = Visibility.Visible;

                    this.lSeries.DataPointStyle = redLDPStyleYear;
                    this.cSeries.DataPointStyle = redCDPStyleYear;
                    this.lSeriesRef.DataPointStyle = limeLDPStyleYear;
                    break;
                // NONE hides every selector and comparison grid and falls back to the day styles
                // so that the series still have a style.
                case DispMode.NONE:    // おそらく、ありえない
                    this.gridSelectDay.Visibility = Visibility.Collapsed;
                    this.gridSelectMonth.Visibility = Visibility.Collapsed;
                    this.gridSelectYear.Visibility = Visibility.Collapsed;

                    this.gridCompDay.Visibility = Visibility.Collapsed;
                    this.gridCompMonth.Visibility = Visibility.Collapsed;
                    this.gridCompYear.Visibility = Visibility.Collapsed;
                    this.lSeries.DataPointStyle = redLDPStyleDay;
                    this.cSeries.DataPointStyle = redCDPStyleDay;
                    this.lSeriesRef.DataPointStyle = limeLDPStyleDay;

                    break;
            }
        }

        /// <summary>
        /// ラジオボタン「調光器」が押されたときの処理
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void rbCircuit_Click(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;
            if (radioButton == null)
            {
                return;
            }

            // Only a transition to checked does anything; isGroup must be set before
            // SetMaxPowerVal, which chooses the circuit or group scaling from it.
            if (radioButton.IsChecked.HasValue)
            {
                if (radioButton.IsChecked.Value)
                {
                    this.isGroup = false;

                    SetMaxPowerVal();

                    // Before the page is loaded only the state is updated; the chart is drawn
                    // later once the page exists.
                    if (!this.IsLoaded)
                    {
                        return;
                    }

                    DispTrendDataChart();
                }
            }
        }

        /// <summary>
        /// ラジオボタン「グループ」が押されたときの処理
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void rbGroup_Click(object sender, RoutedEventArgs e)
        {
            RadioButton radioButton = sender as RadioButton;

            if (radioButton == null)
            {
                return;
            }

            // As in rbCircuit_Click, isGroup is set first so that SetMaxPowerVal scales the maxima
            // by the selected group's controller count.
            if (radioButton.IsChecked.HasValue)
            {
                if (radioButton.IsChecked.Value)
                {
                    this.isGroup = true;

                    SetMaxPowerVal();

                    if (!this.IsLoaded)
                    {
                        return;
                    }

                    DispTrendDataChart();
                }
            }
        }

        /// <summary>
        /// ボタン押下(「日単位」ボタン)
        /// </summary>>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void btnDay_Click(object sender, RoutedEventArgs e)
        {
            // dtTargetDay is kept as it is; DispTrendDataChart_Month and _Year only use its year
            // and month, so switching views from a day shows the month or year that contains it.
            dispMode = DispMode.DAY;
            ChangeDayMonthYear();

            // Returns before redrawing when the page isn't loaded, but dispMode and the grid
            // visibility have already changed.
            if (!this.IsLoaded)
            {
                return;
            }

            DispTrendDataChart();
        }

        /// <summary>
        /// ボタン押下(「月単位」ボタン)
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void btnMonth_Click(object sender, RoutedEventArgs e)
        {
            // The target date is not moved to the first of the month here; btnFuture_Click
            // compares it as stored, so a mid-month date in the current month already counts as
            // the current month.
            dispMode = DispMode.MONTH;
            ChangeDayMonthYear();

            if (!this.IsLoaded)
            {
                return;
            }

            DispTrendDataChart();
        }

        /// <summary>
        /// ボタン押下(「年単位」ボタン)
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void btnYear_Click(object sender, RoutedEventArgs e)
        {
            // Switches to the year view; DispTrendDataChart_Year takes only the year of
            // dtTargetDay.
            dispMode = DispMode.YEAR;
            ChangeDayMonthYear();

            if (!this.IsLoaded)
            {
                return;
            }

            DispTrendDataChart();
        }

        /// <summary>
        /// 「◀」(過去に)ボタンが押されたときの処理 
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
		private void btnPast_Click(object sender, RoutedEventArgs e) 
        {
			// Going back stops once the target is on or before the calendar's start date, keeping
			// it inside the range the calendars allow.
			if (this.dtTargetDay <= CommonDef.CALENDAR_DISPLAY_DATE_START) 
            {
                return;
            }

            #region 表示対象日付の更新
			switch (this.dispMode) 
            {
                case DispMode.DAY:  // パタン1:表示対象日に対し「−1日」を設定(→日単位)
                    // In the day view the target moves back exactly one day.
                    this.dtTargetDay = this.dtTargetDay.AddDays(-1);
					break;
				case DispMode.MONTH:    // パタン2:表示対象日に対し「−1月」を設定(→月単位)
					// AddMonths clamps to the last valid day, so the 31st moves to the 30th or
					// earlier of the previous month; the next line then resets it to day 1.
					this.dtTargetDay = this.dtTargetDay.AddMonths(-1);
					this.dtTargetDay = new DateTime(this.dtTargetDay.Year, this.dtTargetDay.Month, 1);
					break;
				case DispMode.YEAR:     // パタン3:表示対象日に対し「−1年」を設定(→年単位)
					// Moves back one year and resets to the first of January, so the year view
					// always works from the first day of a year.
					this.dtTargetDay = this.dtTargetDay.AddYears(-1);
					this.dtTargetDay = new DateTime(this.dtTargetDay.Year, 1, 1);
					break;
				default:
					break;
			}
			#endregion

			// The date still changes when the page isn't loaded, but no redraw is attempted.
			if (!this.IsLoaded) 
            {
				return;
			}
			this.DispTrendDataChart();
		}

        /// <summary>
        /// 「▶」(未来に)ボタンが押されたときの処理
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void btnFuture_Click(object sender, RoutedEventArgs e)
        {
            // Going forward stops at the calendar's end date, matching the limit in btnPast_Click.
            if (this.dtTargetDay >= CommonDef.CALENDAR_DISPLAY_DATE_END)
            {
                return;
            }

            #region 表示対象日付の更新
            switch (this.dispMode)
            {
                case DispMode.DAY:  // パタン1:表示対象日が現時刻の日時となるように設定(→日単位)
                    // The day view cannot pass today: a target of today's date or later returns
                    // without change.
                    if (this.dtTargetDay >= DateTime.Now.Date)
                    {
                        return;
                    }

                    this.dtTargetDay = this.dtTargetDay.AddDays(1);
                    break;
                case DispMode.MONTH:    // パタン2:表示対象日が現時刻の月になるように設定(→月単位)
                    // Compares against the first day of the current month; a target such as the
                    // 15th of this month already passes the check, so forward movement stops there
                    // too.
                    if (this.dtTargetDay >= new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1))
                    {
                        return;
                    }

                    // AddMonths followed by resetting to day 1 keeps month targets on the first of
                    // the month whatever day they held before.
                    this.dtTargetDay = this.dtTargetDay.AddMonths(1);
                    this.dtTargetDay = new DateTime(this.dtTargetDay.Year, this.dtTargetDay.Month, 1);
                    break;
                case DispMode.YEAR:     // パタン3:表示対象日に現時刻の年になるように設定(→年単位)
                    // The year view stops once the target is on or after the first of January of
                    // the current year.
                    if (this.dtTargetDay >= new DateTime(DateTime.Now.Year, 1, 1))
                    {
                        return;
                    }

                    this.dtTargetDay = this.dtTargetDay.AddYears(1);
                    this.dtTargetDay = new DateTime(this.dtTargetDay.Year, 1, 1);
                    break;
                default:
                    break;
            }
            #endregion

            // Unlike the backward button there is no IsLoaded check here; DispTrendDataChart
            // performs that check itself.
            this.DispTrendDataChart();
        }

        /// <summary>
        /// ラジオボタン「Line」が押されたときの処理
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void rbLine_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rButton = sender as RadioButton;

            if (rButton == null)
            {
                return;
            }

            // Null or unchecked is ignored, so only the radio button being turned on changes the
            // series.
            if (!rButton.IsChecked.HasValue)
            {
                return;
            }

            if (!rButton.IsChecked.Value)
            {
                return;
            }

            // Only the visibility of the line and column series changes; no data is refetched and
            // the chart isn't redrawn.
            this.cSeries.Visibility = Visibility.Hidden;
            this.lSeries.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// ラジオボタン「Bar」が押されたときの処理
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void rbBar_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rButton = sender as RadioButton;

            if (rButton == null)
            {
                return;
            }

            if (!rButton.IsChecked.HasValue)
            {
                return;
            }

            if (!rButton.IsChecked.Value)
            {
                return;
            }

            // The column series is shown and the line series hidden; the reference line series
            // keeps its own visibility, which cbCompare_Click controls.
            this.lSeries.Visibility = Visibility.Hidden;
            this.cSeries.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// チェックボタン「比較をする」が押されたときの処理
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void cbCompare_Click(object sender, RoutedEventArgs e)
        {
            CheckBox checkBox = sender as CheckBox;
            if (checkBox == null)
            {
                return;
            }

            // Checked turns comparison on: isCompare must be true before DispTrendDataChart,
            // because the per-mode methods fetch comparison rows and CreateDTVList rebases their
            // dates only when it is set.
            if (checkBox.IsChecked.HasValue)
            {
                if (checkBox.IsChecked.Value)
                {
                    this.lSeriesRef.Visibility = Visibility.Visible;
                    isCompare = true;

                    gridPercent.Visibility = System.Windows.Visibility.Visible;

                    DispTrendDataChart();

                    return;
                }
            }
            // Unchecked or null turns comparison off by hiding the reference line and percent area
            // without a redraw; the reference collection keeps its last data until the next draw.
            this.lSeriesRef.Visibility = Visibility.Hidden;
            isCompare = false;

            gridPercent.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// ボタン「日時」が押されたときの処理
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void btnDateTime_Click(object sender, RoutedEventArgs e)
        {
            // Opens the date picker showing only the calendar for the current view.
            switch (dispMode)
            {
                case DispMode.DAY:
                    this.gridSelectDay.Visibility = Visibility.Visible;
                    this.gridSelectMonth.Visibility = Visibility.Collapsed;
                    this.gridSelectYear.Visibility = Visibility.Collapsed;
                    this.gridSelect.Visibility = Visibility.Visible;
                    break;
                case DispMode.MONTH:
                    this.gridSelectDay.Visibility = Visibility.Collapsed;
                    this.gridSelectMonth.Visibility = Visibility.Visible;
                    this.gridSelectYear.Visibility = Visibility.Collapsed;
                    this.gridSelect.Visibility = Visibility.Visible;
                    break;
                case DispMode.YEAR:
                    this.gridSelectDay.Visibility = Visibility.Collapsed;
                    this.gridSelectMonth.Visibility = Visibility.Collapsed;
                    this.gridSelectYear.Visibility = Visibility.Visible;
                    this.gridSelect.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
            // Clearing the flag here means btnMouseEnter synthesizes no click until a calendar
            // selection inside this picker sets it again.
            this.isNeedDoubleClick = false;
        }

        /// <summary>
        /// 「×」ボタンが押されたときの処理
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void btnCloseSelect_Click(object sender, RoutedEventArgs e)
        {
            // Closes the picker and resets each calendar's displayed page to dtTargetDay, so a
            // rejected or abandoned selection does not linger when the picker is opened again.
            this.gridSelectDay.Visibility = Visibility.Collapsed;
            this.gridSelectMonth.Visibility = Visibility.Collapsed;
            this.gridSelectYear.Visibility = Visibility.Collapsed;
            this.gridSelect.Visibility = Visibility.Collapsed;
            this.calenderSelectDay.DisplayDate = this.dtTargetDay;
            this.calenderSelectMonth.DisplayDate = this.dtTargetDay;
            this.calenderSelectYear.DisplayDate = this.dtTargetDay;
        }

        /// <summary>
        /// カレンダーUpdateイベント
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void calender_SelectedDatesChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // The handler reads calenderSelectDay's selection whichever control raised it; a
            // missing selection returns without change.
            if (!calenderSelectDay.SelectedDate.HasValue || !calenderSelectDay.SelectedDate.HasValue)
            {
                // ここを通らないと思うが一応Excptionで落ちないようにしておく
                return;
            }

            // Selected dates are at midnight and are compared with the current time, so any day up
            // to and including today passes and only later days are rejected.
            DateTime _dtTargetDay = calenderSelectDay.SelectedDate.Value;
            if (_dtTargetDay > DateTime.Now)
            {
                // A future day shows a warning and leaves dtTargetDay and the chart unchanged.
                Utility.MessageBoxShow(Properties.Resources.CANNOT_SELECT_FUTURE_DAY_ERROR_MESSAGE, UserMessageBox.MessageKind.WARNING);
                return;
            }

            dtTargetDay = _dtTargetDay;
            // Set after a valid pick so that entering the close button next synthesizes a click
            // (see btnMouseEnter).
            isNeedDoubleClick = true;

            DispTrendDataChart();
        }

        /// <summary>
        /// 比較条件用のカレンダーUpdateイベント
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void calenderComp_SelectedDatesChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Checks calenderCompDay's selection; compareInfo is not written here, since the
            // chosen date is read from the calendar only when OK is pressed.
            if (!calenderCompDay.SelectedDate.HasValue || !calenderCompDay.SelectedDate.HasValue)
            {
                // ここを通らないと思うが一応Excptionで落ちないようにしておく
                return;
            }

            // A future comparison day is rejected with the same warning as the main calendar, and
            // the flag below stays unset.
            if (calenderCompDay.SelectedDate.Value > DateTime.Now)
            {
                Utility.MessageBoxShow(Properties.Resources.CANNOT_SELECT_FUTURE_DAY_ERROR_MESSAGE, UserMessageBox.MessageKind.WARNING);
                return;
            }

            isNeedDoubleClick = true;
        }

        /// <summary>
        /// ボタン「比較条件設定」が押されたときの処理
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void btnCompareSetting_Click(object sender, RoutedEventArgs e)
        {
            // Re-applies the current view's grids so that the dialog shows the Day, Month or Year
            // comparison controls matching dispMode.
            ChangeDayMonthYear();

            this.gridComp.Visibility = System.Windows.Visibility.Visible;

            // The rest of the page is disabled while the dialog is open; OK, close and Cancel each
            // re-enable the same five grids.
            this.gridRecv.IsEnabled = false;
            this.gridMain.IsEnabled = false;
            this.gridTarget.IsEnabled = false;
            this.gridSelect.IsEnabled = false;
            this.gridControl.IsEnabled = false;

            // A clone of the current settings is kept so that btnCompCancel_Click can put
            // compareInfo back even if OK was pressed partway through.
            compareInfoBeforeOK = compareInfo.GetClone();

            int _abs = 0;
            bool _isPlus = true;

            switch (this.dispMode)
            {
                // Loads the saved settings into the controls; the signed offset is split into a
                // magnitude for the text box and a sign for the toggle.
                case DispMode.DAY:
                    {
                        if (compareInfo.isAbsCompDay)
                        {
                            rbCompDayAbs.IsChecked = true;
                        }
                        else
                        {
                            rbCompDayRelative.IsChecked = true;
                        }
                        this.calenderCompDay.DisplayDate = compareInfo.dtCompDay;
                        this.calenderCompDay.SelectedDate = compareInfo.dtCompDay;

                        // For example an offset of −3 gives the text "3" and an unchecked toggle
                        // (BEFORE); 0 or a positive value leaves the toggle checked (AFTER).
                        _abs = compareInfo.iRelativeDay;
                        if (compareInfo.iRelativeDay < 0)
                        {
                            _abs *= -1;
                            _isPlus = false;
                        }
                        this.tbRelativeDay.Text = _abs.ToString();
                        this.toggleRelativeDay.IsChecked = _isPlus;
                        break;
                    }
                case DispMode.MONTH:
                    {
                        if (compareInfo.isAbsCompMonth)
                        {
                            rbCompMonthAbs.IsChecked = true;
                        }
                        else
                        {
                            rbCompMonthRelative.IsChecked = true;
                        }
                        // DisplayDate moves the calendar to the saved month and SelectedDate marks
                        // it, so the dialog opens on the stored comparison month.
                        this.calenderCompMonth.DisplayDate = compareInfo.dtCompMonth;
                        this.calenderCompMonth.SelectedDate = compareInfo.dtCompMonth;

                        _abs = compareInfo.iRelativeMonth;
                        if (compareInfo.iRelativeMonth < 0)
                        {
                            _abs *= -1;
                            _isPlus = false;
                        }
                        this.tbRelativeMonth.Text = _abs.ToString();
                        this.toggleRelativeMonth.IsChecked = _isPlus;
                        break;
                    }
                case DispMode.YEAR:
                    {
                        if (compareInfo.isAbsCompYear)
                        {
                            rbCompYearAbs.IsChecked = true;
                        }
                        else
                        {
                            rbCompYearRelative.IsChecked = true;
                        }
                        // The year calendar is positioned on the saved comparison year in the same
                        // way as the day and month calendars.
                        this.calenderCompYear.DisplayDate = compareInfo.dtCompYear;
                        this.calenderCompYear.SelectedDate = compareInfo.dtCompYear;

                        _abs = compareInfo.iRelativeYear;
                        if (compareInfo.iRelativeYear < 0)
                        {
                            _abs *= -1;
                            _isPlus = false;
                        }
                        this.tbRelativeYear.Text = _abs.ToString();
                        this.toggleRelativeYear.IsChecked = _isPlus;
                        break;
                    }
                default:
                    break;
            }
            // Setting SelectedDate above can raise a comparison calendar handler that sets the
            // flag; clearing it last keeps the loading of the controls from triggering a
            // synthesized click.
            this.isNeedDoubleClick = false;
        }

        /// <summary>
        /// Closes the dialog and re-enables the page without touching compareInfo; only OK writes
        /// the settings.
        /// </summary>
        private void btnCloseCompare_Click(object sender, RoutedEventArgs e)
        {
            this.gridRecv.IsEnabled = true;
            this.gridMain.IsEnabled = true;
            this.gridTarget.IsEnabled = true;
            this.gridSelect.IsEnabled = true;
            this.gridControl.IsEnabled = true;

            this.gridComp.Visibility = System.Windows.Visibility.Collapsed;
        }

        private void btnCompOk_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is closed and the page re-enabled before validation, so the page stays
            // usable even when a check fails and no redraw follows.
            this.gridComp.Visibility = System.Windows.Visibility.Collapsed;

            this.gridRecv.IsEnabled = true;
            this.gridMain.IsEnabled = true;
            this.gridTarget.IsEnabled = true;
            this.gridSelect.IsEnabled = true;
            this.gridControl.IsEnabled = true;

            switch (this.dispMode)
            {
                case DispMode.DAY:
                    // A false result, such as no selected date or an offset that won't parse, ends
                    // the handler without a redraw; fields written before the failing check keep
                    // their new values.
                    if (!btnCompOk_Click_DAY())
                    {
                        return;
                    }
                    break;
                case DispMode.MONTH:
                    if (!btnCompOk_Click_MONTH())
                    {
                        return;
                    }
                    break;
                case DispMode.YEAR:
                    if (!btnCompOk_Click_YEAR())
                    {
                        return;
                    }
                    break;
                default:
                    break;
            }

            // Redraws with the new comparison settings; this happens even when comparison is
            // turned off, and then only the main series is drawn.
            DispTrendDataChart();
        }

        /// <summary>
        /// 比較条件設定(Day)の「OK」押下(DispMode=DAY)
        /// </summary>
        /// <returns>true:条件設定コントロールエラー無し</returns>
        private bool btnCompOk_Click_DAY()
        {
            int _abs = 0;
            // The sign starts negative and only a checked toggle makes it +1, so an unchecked or
            // null toggle means an offset into the past.
            int _sign = -1;

            #region 比較条件設定ページ配下の「Day」を選択している場合
            // The absolute flag is stored first; a null IsChecked counts as relative.
            if (rbCompDayAbs.IsChecked.HasValue)
            {
                if (rbCompDayAbs.IsChecked.Value)
                {
                    compareInfo.isAbsCompDay = true;
                }
                else
                {
                    compareInfo.isAbsCompDay = false;
                }
            }
            else
            {
                compareInfo.isAbsCompDay = false;
            }

            // Without a selected date this returns false, but isAbsCompDay has already been
            // written.
            if (!calenderCompDay.SelectedDate.HasValue)
            {
                return false;
            }
            compareInfo.dtCompDay = calenderCompDay.SelectedDate.Value;

            // An empty or non-numeric text fails to parse and returns false, leaving iRelativeDay
            // as before.
            if (!int.TryParse(tbRelativeDay.Text, out _abs))
            {
                return false;
            }

            if (toggleRelativeDay.IsChecked.HasValue)
            {
                if (toggleRelativeDay.IsChecked.Value)
                {
                    _sign = 1;
                }
            }

            // For example the text "7" with the toggle off gives −7, a comparison day seven days
            // before the target.
            compareInfo.iRelativeDay = _abs * _sign;
            #endregion

            return true;
        }

        /// <summary>
        /// 比較条件設定(Month)の「OK」押下(DispMode=MONTH)
        /// </summary>
        /// <returns>true:条件設定コントロールエラー無し</returns>
        private bool btnCompOk_Click_MONTH()
        {
            int _abs = 0;
            int _sign = -1;
            DateTime _dt = DateTime.Now;

            #region 比較条件設定ページ配下の「Month」を選択している場合
            if (rbCompMonthAbs.IsChecked.HasValue)
            {
                if (rbCompMonthAbs.IsChecked.Value)
                {
                    compareInfo.isAbsCompMonth = true;
                }
                else
                {
                    compareInfo.isAbsCompMonth = false;
                }
            }
            else
            {
                compareInfo.isAbsCompMonth = false;
            }

            if (!calenderCompMonth.SelectedDate.HasValue)
            {
                return false;
            }
            _dt = calenderCompMonth.SelectedDate.Value;
            // The absolute comparison month is stored as day 1, so DispTrendDataChart_Month can
            // use it directly as the start of the comparison range.
            compareInfo.dtCompMonth = new DateTime(_dt.Year, _dt.Month, 1);

            if (!int.TryParse(tbRelativeMonth.Text, out _abs))
            {
                return false;
            }

            if (toggleRelativeMonth.IsChecked.HasValue)
            {
                if (toggleRelativeMonth.IsChecked.Value)
                {
                    _sign = 1;
                }
            }

            // The month offset is the magnitude times the sign, for example "2" with AFTER gives
            // +2 months after the target month.
            compareInfo.iRelativeMonth = _abs * _sign;
            #endregion

            return true;
        }

        /// <summary>
        /// 比較条件設定(Year) の「OK」押下(DispMode=YEAR)
        /// </summary>
        /// <returns>true:条件設定コントロールエラー無し</returns>
        private bool btnCompOk_Click_YEAR()
        {
            int _abs = 0;
            int _sign = -1;
            DateTime _dt = DateTime.Now;

            #region 比較条件設定ページ配下の「Year」を選択している場合
            if (rbCompYearAbs.IsChecked.HasValue)
            {
                if (rbCompYearAbs.IsChecked.Value)
                {
                    compareInfo.isAbsCompYear = true;
                }
                else
                {
                    compareInfo.isAbsCompYear = false;
                }
            }
            else
            {
                compareInfo.isAbsCompYear = false;
            }

            if (!calenderCompYear.SelectedDate.HasValue)
            {
                return false;
            }
            _dt = calenderCompYear.SelectedDate.Value;
            // The absolute comparison year is stored as the first of January, the start of the
            // range DispTrendDataChart_Year fetches.
            compareInfo.dtCompYear = new DateTime(_dt.Year, 1, 1);

            if (!int.TryParse(tbRelativeYear.Text, out _abs))
            {
                return false;
            }

            if (toggleRelativeYear.IsChecked.HasValue)
            {
                if (toggleRelativeYear.IsChecked.Value)
                {
                    _sign = 1;
                }
            }

            // The year offset follows the same rule: an unchecked toggle makes it negative.
            compareInfo.iRelativeYear = _abs * _sign;
            #endregion

            return true;
        }

        private void btnCompCancel_Click(object sender, RoutedEventArgs e)
        {
            this.gridRecv.IsEnabled = true;
            this.gridMain.IsEnabled = true;
            this.gridTarget.IsEnabled = true;
            this.gridSelect.IsEnabled = true;
            this.gridControl.IsEnabled = true;

            this.gridComp.Visibility = System.Windows.Visibility.Collapsed;

            // compareInfo receives a fresh clone of the snapshot taken in btnCompareSetting_Click,
            // which must have run first because it opens this dialog and sets compareInfoBeforeOK.
            compareInfo = compareInfoBeforeOK.GetClone();
        }

        /// <summary>
        /// 比較条件設定画面のTextBoxのPrevewTextInputイベント
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void tbRelative_PreviewTextInput(object sender, System.Windows.Input.TextCompositionEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            if (textBox == null)
            {
                return;
            }

            // PreviewTextInput fires before the new character is inserted, so the pattern tests
            // the text as it was before this keystroke: a positive integer with no leading zero.
            Regex regex = new Regex("^[1-9][0-9]*$");

            // Text that fails the pattern, such as "0" or empty, is cleared; the typed character
            // itself is not blocked, because e.Handled is never set.
            if (!regex.IsMatch(textBox.Text))
            {
                textBox.Text = "";
            }
        }

        /// <summary>
        /// DB経由で取得したデータからグラフ描画用リスト作成
        /// </summary>
        /// <param name="fetchedTrendDataList">DB経由で取得したデータ</param>
        /// <param name="divider">表示を簡易的にするための除数</param>
        /// <returns>グラフ描画用リスト</returns>
        private ObservableCollection<DateTimeVal> CreateDTVList(List<TrendData.StTrendData> fetchedTrendDataList, double divider)
        {
            // Null input gives null, which leaves the bound series without data.
            if (fetchedTrendDataList == null)
            {
                return null;
            }

            // An empty list returns an empty collection before the helpers run; they read element
            // [0] of their results and would throw on empty input.
            if (fetchedTrendDataList.Count == 0)
            {
                return new ObservableCollection<DateTimeVal>();
            }

            // 日単位、月単位、年単位で見る時間が変わるので、時間方向のデータを集約
            ObservableCollection<DateTimeVal> unitCollection = null;
            // Each helper sums the rows into one point per hour, per day or per month, divided by
            // divider to suit the axis unit.
            switch (this.dispMode)
            {
                case DispMode.DAY:
                    unitCollection = CreateDTVList_Day(fetchedTrendDataList, divider);
                    break;
                case DispMode.MONTH:
                    unitCollection = CreateDTVList_Month(fetchedTrendDataList, divider);
                    break;
                case DispMode.YEAR:
                    unitCollection = CreateDTVList_Year(fetchedTrendDataList, divider);
                    break;
                default:
                    break;
            }

            // Without comparison the aggregated points are returned unchanged.
            if (!this.isCompare)
            {
                return unitCollection;
            }

            // With comparison both lists are rebased onto the target period, so the main and
            // reference lines share one x range; the main list is rebased onto its own period.
            ObservableCollection<DateTimeVal> outCollection = new ObservableCollection<DateTimeVal>();
            // グラフ上は表示対象日時と比較対象の日時を同一線上に表示させる(比較用の日時はオフセット分ずらしている)
            for (int i = 0; i < unitCollection.Count; i++)
            {
                string dt = "";
                switch (this.dispMode)
                {
                    case DispMode.DAY:      // 表示対象の日に合わせる
                        // Day view keeps only the time of day: a comparison point at 14:00 on
                        // another day moves to 14:00 on dtTargetDay.
                        dt = string.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}",
                            this.dtTargetDay.Year,
                            this.dtTargetDay.Month,
                            this.dtTargetDay.Day,
                            unitCollection[i].dt.Hour,
                            unitCollection[i].dt.Minute,
                            unitCollection[i].dt.Second);
                        break;
                    case DispMode.MONTH:    // 表示対象の月に合わせる
                        // Month view keeps the day and time but takes the target's year and month.
                        dt = string.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}",
                            this.dtTargetDay.Year,
                            this.dtTargetDay.Month,
                            unitCollection[i].dt.Day,
                            unitCollection[i].dt.Hour,
                            unitCollection[i].dt.Minute,
                            unitCollection[i].dt.Second);
                        break;
                    case DispMode.YEAR:     // 表示対象の年に合わせる
                        // Year view keeps month, day and time and takes the target's year.
                        dt = string.Format("{0:D4}-{1:D2}-{2:D2} {3:D2}:{4:D2}:{5:D2}",
                            this.dtTargetDay.Year,
                            unitCollection[i].dt.Month,
                            unitCollection[i].dt.Day,
                            unitCollection[i].dt.Hour,
                            unitCollection[i].dt.Minute,
                            unitCollection[i].dt.Second);
                        break;
                    default:
                        break;
                }

                DateTime dtParsed;

                // A rebased date that doesn't exist fails to parse and its point is dropped, for
                // example day 31 of a 31-day comparison month when the target month has 30 days.
                if (DateTime.TryParse(dt, out dtParsed))
                {
                    // The existing point object is updated in place and then added to the output.
                    unitCollection[i].dt = dtParsed;

                    outCollection.Add(unitCollection[i]);
                }
            }

            return outCollection;
        }

        /// <summary>
        /// 日単位でのグラフ描画用リスト作成
        /// </summary>
        /// <param name="fetchedTrendDataList">DB経由で取得したデータ</param>
        /// <param name="divider">表示を簡易的にするための除数</param>
        /// <returns>グラフ描画用リスト</returns>
        private ObservableCollection<DateTimeVal> CreateDTVList_Day(List<TrendData.StTrendData> fetchedTrendDataList, double divider)
        {
            ObservableCollection<DateTimeVal> unitCollection = new ObservableCollection<DateTimeVal>();

            // The first row supplies the date of every hourly point, so the rows are expected to
            // belong to a single day.
            TrendData.StTrendData firstTrendData = fetchedTrendDataList[0];
            uint powerVal = 0;

            // 時間方向で集約(合計)
            for (int hour = 0; hour < CommonDef.HOURS_PER_DAY; hour++)
            {
                // For each hour from 0 to HOURS_PER_DAY − 1 that has rows, their powerVal values
                // are summed; an hour with no rows gets no point, so the line skips it instead of
                // dropping to zero.
                if (fetchedTrendDataList.Select(trendData => trendData).Any(trend => trend.dt.Hour == hour))
                {
                    // The sum is divided by divider for display: for example a total of 2,500,000
                    // with a divider of 1000.0 plots as 2500.0.
                    powerVal = (uint)fetchedTrendDataList.Where(trendData => trendData.dt.Hour == hour).Select(trendData => trendData.powerVal).Sum();
                    DateTimeVal dtVal = new DateTimeVal()
                    {
                        dt = new DateTime(firstTrendData.dt.Year, firstTrendData.dt.Month, firstTrendData.dt.Day, hour, 0, 0),
                        val = powerVal / divider
                    };
                    unitCollection.Add(dtVal);
                }
            }

            // データが一部(1つのみ)であった場合、もう1点打って線を描く事
            if (unitCollection.Count < 2)
            {
                // With only one point a zero point is added one hour earlier, or one hour later
                // when the point is at hour 0, so that a line can be drawn; for example only 15:00
                // gives an extra 0.0 at 14:00.
                DateTime firstDT = unitCollection[0].dt;
                int mag = -1;
                if (firstDT.Hour == 0)
                {
                    mag = 1;
                }
                var zeroPoint = new DateTimeVal()
                {
                    dt = firstDT.AddHours(mag),
                    val = 0.0
                };

                // The extra point is appended after the real one, so the collection is not in time
                // order in this case.
                unitCollection.Add(zeroPoint);
            }
            return unitCollection;
        }

        /// <summary>
        /// 月単位でのグラフ描画用リスト作成
        /// </summary>
        /// <param name="fetchedTrendDataList">DB経由で取得したデータ</param>
        /// <param name="divider">表示を簡易的にするための除数</param>
        /// <returns>グラフ描画用リスト</returns>
        private ObservableCollection<DateTimeVal> CreateDTVList_Month(List<TrendData.StTrendData> fetchedTrendDataList, double divider)
        {
            ObservableCollection<DateTimeVal> unitCollection = new ObservableCollection<DateTimeVal>();

            // The first row fixes the year and month, and rows are matched only by day of month.
            TrendData.StTrendData firstTrendData = fetchedTrendDataList[0];
            uint powerVal = 0;

            // 日方向で集約(合計）
            for (int day = 1; day <= DateTime.DaysInMonth(firstTrendData.dt.Year, firstTrendData.dt.Month); day++)
            {
                // The days run from 1 to DaysInMonth for that month, so February of a leap year
                // gets 29 possible points; days without rows are left out.
                if (fetchedTrendDataList.Select(trendData => trendData).Any(trend => trend.dt.Day == day))
                {
                    powerVal = (uint)fetchedTrendDataList.Where(trendData => trendData.dt.Day == day).Select(trendData => trendData.powerVal).Sum();
                    DateTimeVal dtVal = new DateTimeVal()
                    {
                        dt = new DateTime(firstTrendData.dt.Year, firstTrendData.dt.Month, day),
                        val = powerVal / divider
                    };
                    unitCollection.Add(dtVal);
                }
            }

            // データが一部(1つのみ)であった場合、もう1点打って線を描く事
            if (unitCollection.Count < 2)
            {
                // A single daily point gets a zero point one day earlier, or one day later when it
                // falls on day 1.
                DateTime firstDT = unitCollection[0].dt;
                int mag = -1;
                if (firstDT.Day == 1)
                {
                    mag = 1;
                }
                var zeroPoint = new DateTimeVal()
                {
                    dt = firstDT.AddDays(mag),
                    val = 0.0
                };
                unitCollection.Add(zeroPoint);
            }
            return unitCollection;
        }

        /// <summary>
        /// 年単位でのグラフ描画用リスト作成
        /// </summary>
        /// <param name="fetchedTrendDataList">DB経由で取得したデータ</param>
        /// <param name="divider">表示を簡易的にするための除数</param>
        /// <returns>グラフ描画用リスト</returns>
        private ObservableCollection<DateTimeVal> CreateDTVList_Year(List<TrendData.StTrendData> fetchedTrendDataList, double divider)
        {
            ObservableCollection<DateTimeVal> unitCollection = new ObservableCollection<DateTimeVal>();

            // The first row fixes the year; rows are grouped by month number alone.
            TrendData.StTrendData firstTrendData = fetchedTrendDataList[0];
            uint powerVal = 0;

            // 月方向で集約(合計）
            for (int month = 1; month <= CommonDef.MONTHS_PER_YEAR; month++)
            {
                // Months 1 to MONTHS_PER_YEAR with rows each get one point dated on day 1 of that
                // month.
                if (fetchedTrendDataList.Select(trendData => trendData).Any(trend => trend.dt.Month == month))
                {
                    powerVal = (uint)fetchedTrendDataList.Where(trendData => trendData.dt.Month == month).Select(trendData => trendData.powerVal).Sum();
                    DateTimeVal dtVal = new DateTimeVal()
                    {
                        dt = new DateTime(firstTrendData.dt.Year, month, 1),
                        val = powerVal / divider
                    };
                    unitCollection.Add(dtVal);
                }
            }

            // データが一部(1つのみ)であった場合、もう1点打って線を描く事
            if (unitCollection.Count < 2)
            {
                // A single monthly point gets a zero point one month earlier, or one month later
                // when it is in January.
                DateTime firstDT = unitCollection[0].dt;
                int mag = -1;
                if (firstDT.Month == 1)
                {
                    mag = 1;
                }
                var zeroPoint = new DateTimeVal()
                {
                    dt = firstDT.AddMonths(mag),
                    val = 0.0
                };
                unitCollection.Add(zeroPoint);
            }
            return unitCollection;
        }

        /// <summary>
        /// CSV出力設定画面へ移動
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void btnCsv_Click(object sender, RoutedEventArgs e)
        {
            // Navigates to the CSV settings page held by MP, the alias this file declares for
            // MainWindow.
            NavigationService.Navigate(MP.csvSettingPage);
        }

        /// <summary>
        /// カレンダーの表示モードが変更されたときの処理(MonthSelect)
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void calenderSelectMonth_DisplayModeChanged(object sender, System.Windows.Controls.CalendarModeChangedEventArgs e)
        {
            // 表示モードを年月選択モードから月選択モードに変更する
            if (e.NewMode == System.Windows.Controls.CalendarMode.Month)
            {
                // Whenever the calendar would open the day grid it is put back to the year view,
                // so clicking a month completes the selection through this handler.
                this.calenderSelectMonth.DisplayMode = System.Windows.Controls.CalendarMode.Year;
            }

            // 現在の年が未来かどうかチェックする。(現在の年と同じ場合は月も未来かどうかチェックする)
            if (this.calenderSelectMonth.DisplayDate.Year > DateTime.Now.Year ||
                (this.calenderSelectMonth.DisplayDate.Year == DateTime.Now.Year && this.calenderSelectMonth.DisplayDate.Month > DateTime.Now.Month))
            {
                // 年月が未来だった場合はエラーメッセージを表示し、前の年月に戻す。
                this.calenderSelectMonth.SelectedDate = this.calenderSelectMonth.DisplayDate = this.dtTargetDay;
                // A month after the current one restores the calendar to dtTargetDay before the
                // warning, and the target date and chart stay as they were.
                Utility.MessageBoxShow(Properties.Resources.CANNOT_SELECT_FUTURE_MONTH_ERROR_MESSAGE, UserMessageBox.MessageKind.WARNING);
                return;
            }

            // 年月が未来でなかった場合は以下の処理を行う

            // カレンダーの表示年月と選択中の年月を同じ値にする
            this.calenderSelectMonth.SelectedDate = this.calenderSelectMonth.DisplayDate;

            // ダブルクリックが必要な状態にする
            isNeedDoubleClick = true;

            // グラフを表示する
            this.dtTargetDay = new DateTime(this.calenderSelectMonth.DisplayDate.Year, this.calenderSelectMonth.DisplayDate.Month, 1);

            // This also runs on any other mode change, such as moving up to the decade view; each
            // time the displayed year and month become the new target, stored as day 1 just as
            // btnPast_Click stores it.
            DispTrendDataChart();
        }

        /// <summary>
        /// カレンダーの表示モードが変更されたときの処理(YearSelect)
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void calenderSelectYear_DisplayModeChanged(object sender, System.Windows.Controls.CalendarModeChangedEventArgs e)
        {
            // 表示モードを年月選択モードから年選択モードに変更する
            if (e.NewMode == System.Windows.Controls.CalendarMode.Month || e.NewMode == System.Windows.Controls.CalendarMode.Year)
            {
                // Both the day and month grids are redirected to the decade view, so picking a
                // year ends the selection here.
                this.calenderSelectYear.DisplayMode = System.Windows.Controls.CalendarMode.Decade;
            }

            // 現在の年が未来かどうかチェックする。
            if (this.calenderSelectYear.DisplayDate.Year > DateTime.Now.Year)
            {
                // 年が未来だった場合はエラーメッセージを表示し、前の年に戻す。
                this.calenderSelectYear.SelectedDate = this.calenderSelectYear.DisplayDate = this.dtTargetDay;
                // A year after the current one resets the calendar to dtTargetDay and warns,
                // leaving the chart unchanged.
                Utility.MessageBoxShow(Properties.Resources.CANNOT_SELECT_FUTURE_YEAR_ERROR_MESSAGE, UserMessageBox.MessageKind.WARNING);
                return;
            }


            // 年が未来でなかった場合は以下の処理を行う

            // カレンダーの表示年月と選択中の年月を同じ値にする
            this.calenderSelectYear.SelectedDate = this.calenderSelectYear.DisplayDate;

            // ダブルクリックが必要な状態にする
            isNeedDoubleClick = true;

            // グラフを表示する
            this.dtTargetDay = new DateTime(this.calenderSelectYear.DisplayDate.Year, 1, 1);

            // dtTargetDay is now the first of January of the displayed year, the form
            // DispTrendDataChart_Year and the arrow buttons use.
            DispTrendDataChart();
        }

        /// <summary>
        /// カレンダーの表示モードが変更されたときの処理(Month、比較用)
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void calenderCompMonth_DisplayModeChanged(object sender, System.Windows.Controls.CalendarModeChangedEventArgs e)
        {
            // 表示モードを年月選択モードから月選択モードに変更する
            if (e.NewMode == System.Windows.Controls.CalendarMode.Month)
            {
                // The comparison month calendar is held in the year view in the same way as the
                // main month calendar.
                this.calenderCompMonth.DisplayMode = System.Windows.Controls.CalendarMode.Year;
            }

            // 現在の年が未来かどうかチェックする。(現在の年と同じ場合は月も未来かどうかチェックする)
            if (this.calenderCompMonth.DisplayDate.Year > DateTime.Now.Year ||
                (this.calenderCompMonth.DisplayDate.Year == DateTime.Now.Year && this.calenderCompMonth.DisplayDate.Month > DateTime.Now.Month))
            {
                // 年月が未来だった場合はエラーメッセージを表示し、前の年月に戻す。
                this.calenderCompMonth.SelectedDate = this.calenderCompMonth.DisplayDate = compareInfo.dtCompMonth;
                // A future month falls back to the saved compareInfo.dtCompMonth, not to the main
                // target date.
                Utility.MessageBoxShow(Properties.Resources.CANNOT_SELECT_FUTURE_MONTH_ERROR_MESSAGE, UserMessageBox.MessageKind.WARNING);
                return;
            }

            // 年月が未来でなかった場合は以下の処理を行う

            // カレンダーの表示年月と選択中の年月を同じ値にする
            this.calenderCompMonth.SelectedDate = this.calenderCompMonth.DisplayDate;

            // ダブルクリックが必要な状態にする
            isNeedDoubleClick = true;
        }

        /// <summary>
        /// カレンダーの表示モードが変更されたときの処理(Year、比較用)
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void calenderCompYear_DisplayModeChanged(object sender, System.Windows.Controls.CalendarModeChangedEventArgs e)
        {
            // 表示モードを年月選択モードから年選択モードに変更する
            if (e.NewMode == System.Windows.Controls.CalendarMode.Month || e.NewMode == System.Windows.Controls.CalendarMode.Year)
            {
                // The comparison year calendar is held in the decade view, like the main year
                // calendar.
                this.calenderCompYear.DisplayMode = System.Windows.Controls.CalendarMode.Decade;
            }

            // 現在の年が未来かどうかチェックする。
            if (this.calenderCompYear.DisplayDate.Year > DateTime.Now.Year)
            {
                // 年が未来だった場合はエラーメッセージを表示し、前の年に戻す。
                this.calenderCompYear.SelectedDate = this.calenderCompYear.DisplayDate = compareInfo.dtCompYear;
                // A future comparison year falls back to the saved compareInfo.dtCompYear.
                Utility.MessageBoxShow(Properties.Resources.CANNOT_SELECT_FUTURE_YEAR_ERROR_MESSAGE, UserMessageBox.MessageKind.WARNING);
                return;
            }

            // 年が未来でなかった場合は以下の処理を行う

            // カレンダーの表示年月と選択中の年月を同じ値にする
            this.calenderCompYear.SelectedDate = this.calenderCompYear.DisplayDate;

            // ダブルクリックが必要な状態にする
            isNeedDoubleClick = true;
        }

        /// <summary>
        /// ボタンマウスエンターイベント
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void btnMouseEnter(object sender, MouseEventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null)
            {
                return;
            }

            // For the picker's close button a left down and up are sent through mouse_event with
            // zero offsets and no move flag, which clicks at the current cursor position, that is
            // on the button just entered.
            if (btn.Equals(btnCloseSelect))
            {
                if (isNeedDoubleClick)
                {
                    NativeMethods.mouse_event(NativeMethods.MOUSEEVENTF_LEFTDOWN, 0, 0, 0, UIntPtr.Zero);
                    NativeMethods.mouse_event(NativeMethods.MOUSEEVENTF_LEFTUP, 0, 0, 0, UIntPtr.Zero);
                }
                // The flag is not cleared here; btnDateTime_Click and btnCompareSetting_Click
                // reset it when a dialog is opened.
                return;
            }

            // For the other buttons, the absolute radio button of the current view decides whether
            // a click is synthesized.
            bool isAbsoluteTrend = false;

            switch (dispMode)
            {
                case DispMode.DAY:
                    isAbsoluteTrend = rbCompDayAbs.IsChecked.Value;
                    break;
                case DispMode.MONTH:
                    isAbsoluteTrend = rbCompMonthAbs.IsChecked.Value;
                    break;
                case DispMode.YEAR:
                    isAbsoluteTrend = rbCompYearAbs.IsChecked.Value;
                    break;
                default:
                    return;
            }

            // The click is synthesized only when absolute comparison is chosen, so that the
            // comparison calendar is visible, and a calendar selection has set the flag.
            if (isAbsoluteTrend && isNeedDoubleClick)
            {
                NativeMethods.mouse_event(NativeMethods.MOUSEEVENTF_LEFTDOWN, 0, 0, 0, UIntPtr.Zero);
                NativeMethods.mouse_event(NativeMethods.MOUSEEVENTF_LEFTUP, 0, 0, 0, UIntPtr.Zero);
            }
        }

        /// <summary>
        /// 調光器用チェックボックスがチェックされたとき
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void rbCircuit_Checked(object sender, RoutedEventArgs e)
        {
            // Only the combo visibility changes here; isGroup is set by rbCircuit_Click and by
            // Page_Loaded.
            this.comboController.Visibility = Visibility.Visible;
            this.comboCircuit.Visibility = Visibility.Visible;
            this.comboGroup.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// グループ用チェックボックスがチェックされたとき
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void rbGroup_Checked(object sender, RoutedEventArgs e)
        {
            // Group mode shows only the group combo; the controller and circuit selections are
            // kept for when circuit mode returns.
            this.comboController.Visibility = Visibility.Collapsed;
            this.comboCircuit.Visibility = Visibility.Collapsed;
            this.comboGroup.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 比較対象の調整の単位が押されたときの処理
        /// 「`」ボタンが押された時のイベント。カウントアップする。
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void btnRelativeUp_Click(object sender, RoutedEventArgs e)
        {
            RepeatButton rButton = sender as RepeatButton;

            if (rButton == null)
            {
                return;
            }

            TextBox tBox = null;
            ToggleButton toggle = null;

            // The button pressed picks the text box and sign toggle of the same unit; any other
            // sender returns.
            if (rButton.Equals(btnRelativeDayUp))
            {
                tBox = tbRelativeDay;
                toggle = toggleRelativeDay;
            }
            else if (rButton.Equals(btnRelativeMonthUp))
            {
                tBox = tbRelativeMonth;
                toggle = toggleRelativeMonth;
            }
            else if (rButton.Equals(btnRelativeYearUp))
            {
                tBox = tbRelativeYear;
                toggle = toggleRelativeYear;
            }
            else
            {
                return;
            }


            ushort abs = 0;

            // The text must parse as an unsigned 16-bit number; empty or invalid text leaves
            // everything unchanged.
            if (!ushort.TryParse(tBox.Text, out abs))
            {
                return;
            }
            // At a magnitude of 999 the handler returns without change.
            if (abs == 999)
            {
                return;
            }

            // Up moves toward later: BEFORE 1 flips the toggle to AFTER and keeps 1, so the offset
            // goes from −1 to +1 without passing 0.
            if (abs == 1)
            {
                if (toggle.IsChecked.HasValue)
                {
                    if (!toggle.IsChecked.Value)
                    {
                        toggle.IsChecked = true;
                        return;
                    }
                }
            }

            // AFTER raises the magnitude and BEFORE lowers it; for example BEFORE 3 becomes BEFORE
            // 2 and AFTER 5 becomes AFTER 6.
            if (toggle.IsChecked.Value)  // 正
            {
                abs++;
            }
            else  // 負
            {
                abs--;
            }
            tBox.Text = abs.ToString();
        }

        /// <summary>
        /// 比較対象の調整の単位が押されたときの処理
        /// 「{」ボタンが押された時のイベント。カウントダウンする。
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void btnRelativeDown_Click(object sender, RoutedEventArgs e)
        {
            RepeatButton rButton = sender as RepeatButton;

            if (rButton == null)
            {
                return;
            }

            TextBox tBox = null;
            ToggleButton toggle = null;

            if (rButton.Equals(btnRelativeDayDown))
            {
                tBox = tbRelativeDay;
                toggle = toggleRelativeDay;
            }
            else if (rButton.Equals(btnRelativeMonthDown))
            {
                tBox = tbRelativeMonth;
                toggle = toggleRelativeMonth;
            }
            else if (rButton.Equals(btnRelativeYearDown))
            {
                tBox = tbRelativeYear;
                toggle = toggleRelativeYear;
            }
            else
            {
                return;
            }

            ushort abs = 0;
            
            // The same parse rule as the up button applies: anything that isn't an unsigned 16-bit
            // number is ignored.
            if (!ushort.TryParse(tBox.Text, out abs))
            {
                return;
            }
            if (abs == 999)
            {
                return;
            }

            // Down moves toward earlier: AFTER 1 flips the toggle to BEFORE and keeps 1, so the
            // offset goes from +1 to −1.
            if (abs == 1)
            {
                if (toggle.IsChecked.HasValue)
                {
                    if (toggle.IsChecked.Value)
                    {
                        toggle.IsChecked = false;
                        return;
                    }
                }
            }

            // AFTER lowers the magnitude and BEFORE or a null toggle raises it; for example AFTER
            // 4 becomes 3 and BEFORE 4 becomes 5.
            if (toggle.IsChecked.HasValue)
            {
                if (toggle.IsChecked.Value)
                {
                    abs--;
                }
                else
                {
                    abs++;
                }
            }
            else
            {
                abs++;
            }
            tBox.Text = abs.ToString();
        }

        /// <summary>
        /// 比較対象の単位の正負が切り替わったときの処理
        /// 「ON」イベント
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void toggleRelative_Checked(object sender, RoutedEventArgs e)
        {
            ToggleButton toggleB = sender as ToggleButton;

            if (toggleB == null)
            {
                return;
            }

            // Checked is the positive direction, so the label reads AFTER, the same text SetText
            // chooses for a checked toggle.
            toggleB.Content = Properties.Resources.AFTER_TEXT;
        }

        /// <summary>
        /// 比較対象の単位の正負が切り替わったときの処理
        /// 「OFF」イベント
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void toggleRelative_Unchecked(object sender, RoutedEventArgs e)
        {
            ToggleButton toggleB = sender as ToggleButton;

            if (toggleB == null)
            {
                return;
            }

            // Unchecked is the negative direction, labelled BEFORE.
            toggleB.Content = Properties.Resources.BEFORE_TEXT;
        }

        /// <summary>
        /// 比較対象の単位が切り替わったときの処理(相対値を使用にCheck)
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void rbCompRelative_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rButton = sender as RadioButton;

            if (rButton == null)
            {
                return;
            }

            Grid grid = null;
            Calendar calender = null;

            // Each relative radio button is paired with its unit's offset grid and comparison
            // calendar; any other sender returns.
            if (rButton.Equals(rbCompDayRelative))
            {
                grid = gridRelativeDay;
                calender = calenderCompDay;
            }
            else if (rButton.Equals(rbCompMonthRelative))
            {
                grid = gridRelativeMonth;
                calender = calenderCompMonth;
            }
            else if (rButton.Equals(rbCompYearRelative))
            {
                grid = gridRelativeYear;
                calender = calenderCompYear;
            }
            else
            {
                return;
            }

            // Relative mode shows the offset controls and hides the calendar; btnMouseEnter then
            // synthesizes no click, since the absolute button is not checked.
            grid.Visibility = Visibility.Visible;
            calender.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 比較対象の単位が切り替わったときの処理(絶対値を使用にCheck)
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        private void rbCompAbs_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton rButton = sender as RadioButton;

            if (rButton == null)
            {
                return;
            }

            Grid grid = null;
            Calendar calender = null;

            if (rButton.Equals(rbCompDayAbs))
            {
                grid = gridRelativeDay;
                calender = calenderCompDay;
            }
            else if (rButton.Equals(rbCompMonthAbs))
            {
                grid = gridRelativeMonth;
                calender = calenderCompMonth;
            }
            else if (rButton.Equals(rbCompYearAbs))
            {
                grid = gridRelativeYear;
                calender = calenderCompYear;
            }
            else
            {
                return;
            }

            // Absolute mode does the opposite: the calendar is shown and the offset controls
            // hidden.
            grid.Visibility = Visibility.Collapsed;
            calender.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// ページソース表示開始時の処理
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // The page grid takes its size from MP.PageHeight and MP.PageWidth.
            this.gridPage.Height = MP.PageHeight;
            this.gridPage.Width = MP.PageWidth;
        }

        /// <summary>
        /// 「印刷」ボタンが押されたときの処理
        /// </summary>
        /// <param name="sender">autoGenerated</param>
        /// <param name="e">autoGenerated</param>
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // The whole page grid is printed, with the title label's text passed to
            // Utility.PrintVisual.
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }

        /// <summary>
        /// コンボボックスの選択が変更されたときの処理
        /// </summary>
        /// <param name="sender">コンボボックス</param>
        /// <param name="e">autoGenerated</param>
        private void comboTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 設定が更新された際のコンボボックスの変更を除く
            if (!this.IsLoaded)
            {
                // Selection changes before the page is loaded are ignored, so no state changes and
                // no redraw is triggered.
                return;
            }

            ComboBox combobox = sender as ComboBox;

            if (combobox == null)
            {
                return;
            }

            int index = combobox.SelectedIndex;

            // An index of −1, which occurs when the combo has no selection, is ignored.
            if (index < 0)
            {
                return;
            }

            if (isGroup)
            {
                #region コンボボックスの中身がGroupの場合
                // In group mode only the group combo is handled; changes to the hidden controller
                // or circuit combos are ignored.
                if (!combobox.Equals(comboGroup))
                {
                    return;
                }

                if (CGI.GroupInfos.Count == 0)
                {
                    // A group number of 0 makes SetMaxPowerVal and every per-mode draw method
                    // return early.
                    CGI.SelectedGroupNo = 0;
                    return;
                }
                else
                {
                    // The index maps straight into CGI.GroupInfos, because Page_Loaded filled the
                    // combo in the same order.
                    CGI.SelectedGroupNo = CGI.GroupInfos[index].No;
                }
                #endregion
            }
            else
            {
                #region コンボボックスの中身がControllerの場合
                if (combobox.Equals(comboController))
                {
                    // The controller combo was built from CGI.ControllerInfos in order, so the
                    // index selects the matching controller number.
                    CGI.SelectedControllerNo = CGI.ControllerInfos[index].No;
                }
                #endregion
                #region コンボボックスの中身がCircuitの場合
                else if (combobox.Equals(comboCircuit))
                {
                    // The combo index is 0-based and the circuit number 1-based: index 0 stores
                    // circuit 1.
                    selectedCircuitNo = (byte)(index + 1);        // コンボボックスのデータは0開始(d)で、実際は1開始
                }
                #endregion
                else
                {
                    return;
                }
            }

            // The maxima are recomputed before redrawing because in group mode they scale with the
            // selected group's controller count.
            SetMaxPowerVal();

            DispTrendDataChart();
        }



        void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            var bwObj = sender as BackgroundWorker;
            if (bwObj == null)
            {
                return;
            }

            // DoWork runs on a pool thread, so every UI change goes through Dispatcher.Invoke,
            // which waits until the UI thread has applied it.
            DispatchChangeSendRecvingVisibility(true);

            try
            {
                // The status label starts as receiving and switches to storing once data has
                // arrived.
                DispatchChangeLblReceiving(false);

                byte[] trendData;
                // Demo mode checks the database and generates dummy data instead of receiving it;
                // otherwise the connection is reopened when needed and the data is received.
                if (CommonDef.isDemoModeFlag)
                {
                    if (!TrendData.DbFileCheck())
                    {
                        return;
                    }

                    trendData = TrendData.CreateDummyTrendData(255, 0, 0, 0);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.RecvTrendDataFromWLANunit(out trendData, 255, 0, 0, 0);
                }

                // Null or empty data ends the work quietly; RunWorkerCompleted still restores the
                // normal UI.
                if (trendData == null || trendData.Length == 0)
                {
                    return;
                }
                DispatchChangeLblReceiving(true);

                var listAllData = TrendData.CreateTrendDataList(trendData);
                var listFilterData = new List<TrendData.StTrendData>();
                // Rows dated before IGNORE_TRENDDATA_BEFORE_THIS_DT are dropped before being
                // stored.
                foreach (var data in listAllData)
                {
                    if (data.dt < IGNORE_TRENDDATA_BEFORE_THIS_DT)
                    {
                        continue;
                    }

                    listFilterData.Add(data);
                }

                // When the insert reports failure nothing is refreshed or redrawn.
                if (!TrendData.InsertTrendDataIntoTable(listFilterData))
                {
                    return;
                }

                // The maxima are re-read after the insert because the new rows may raise them;
                // SetMaxPowerVal then updates this page's fields from the worker thread.
                TrendData.GetMaxPowerValFromTimeTrendTable();
                TrendData.GetMaxPowerValFromDayTrendTable();

                // 取得した結果、定数MAX_POWER_PER_HOUR等の単位変更を行う
                SetMaxPowerVal();

                // The redraw has to happen on the UI thread, and the blocking Invoke keeps the
                // worker busy until it is finished.
                DispTrendDataChartDispatch();
            }
            catch (Exception ex)
            {
                // Exceptions are caught and shown here, so they do not reach e.Error in
                // RunWorkerCompleted.
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // In a WPF app this runs on the UI thread, so the dispatcher call runs straight away;
            // the normal layout and receive button come back whether the work succeeded or not.
            DispatchChangeSendRecvingVisibility(false);

            // Only exceptions that escape DoWork arrive here; those inside its try block are
            // already reported there.
            if (e.Error != null)
            {
                Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
                return;
            }
        }

        private void DispTrendDataChartDispatch()
        {
            // Invoke is synchronous, so the calling worker thread waits until DispTrendDataChart
            // has finished on the UI thread.
            Dispatcher.Invoke(new Action(() =>
            {
                DispTrendDataChart();
            }));
        }

        /// <summary>
        /// トレンドデータの表示を行う
        /// </summary>
        private void DispTrendDataChart()
        {
            // Every redraw path ends here, so nothing is drawn before the page is loaded.
            if (!this.IsLoaded)
            {
                return;
            }

            try
            {
                // XaxisとYaxisの設定を現在の表示時間用に変更しなおす。
                xAxis.Minimum = xAxis.Maximum = DateTime.Now.AddYears(1000);

                List<TrendData.StTrendData> fetchedTrendDataList = null;    // 表示対象のデータリスト
                List<TrendData.StTrendData> fetchedTrendDataListRef = null; // 比較対象のデータリスト
                uint powerValSum = 0;
                uint powerValSumRef = 0;

                // nullを設定し、描画されているものを全て消去する。
                trendDataItemSources.ListDispDTV = null;
                trendDataItemSources.ListDispDTVRef = null;
                chartTrend.Refresh();

                // Each view uses the divisor that SetMaxPowerVal worked out for its unit: hour for
                // the day view, day for the month view and month for the year view.
                double divider = 0.0;

                switch (this.dispMode)
                {
                    case DispMode.DAY:     // 日単位
                        // A false result, such as a missing label style, no selected group or a
                        // failed fetch, returns at once, skipping the percent update as well.
                        if (!DispTrendDataChart_Day(out fetchedTrendDataList, out fetchedTrendDataListRef, out powerValSum, out powerValSumRef))
                        {
                            return;
                        }
                        divider = this.powerValDividerHour;

                        break;
                    case DispMode.MONTH:    // 月単位
                        if (!DispTrendDataChart_Month(out fetchedTrendDataList, out fetchedTrendDataListRef, out powerValSum, out powerValSumRef))
                        {
                            return;
                        }
                        divider = this.powerValDividerDay;

                        break;
                    case DispMode.YEAR:     // 年単位
                        if (!DispTrendDataChart_Year(out fetchedTrendDataList, out fetchedTrendDataListRef, out powerValSum, out powerValSumRef))
                        {
                            return;
                        }
                        divider = this.powerValDividerMonth;

                        break;
                    default:
                        break;
                }

                // The DataContext is removed and then set again so the chart rebinds to the newly
                // created collections.
                if (fetchedTrendDataList != null)
                {
                    // nullを設定し、描画されているものを全て消去する。
                    chartTrend.DataContext = null;
                    chartTrend.Refresh();

                    trendDataItemSources.ListDispDTV = CreateDTVList(fetchedTrendDataList, divider);
                    // The reference series is filled only when comparing and its rows were
                    // fetched; otherwise it stays null after the clearing above.
                    if (this.isCompare && fetchedTrendDataListRef != null)
                    {
                        trendDataItemSources.ListDispDTVRef = CreateDTVList(fetchedTrendDataListRef, divider);
                    }
                    chartTrend.DataContext = trendDataItemSources;
                    chartTrend.Refresh();
                }

                // Called on each successful draw; without comparison it only hides the percent
                // label and arrows.
                DispCompPercentValue(powerValSum, powerValSumRef);
            }
            catch (Exception ex)
            {
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// 比較値の表示
        /// </summary>
        /// <param name="powerValSum">表示対象の電力利用量合計</param>
        /// <param name="powerValSumRef">比較対象の電力利用量合計</param>
        private void DispCompPercentValue(uint powerValSum, uint powerValSumRef)
        {
            #region 初期化
            // All arrows and the label are hidden first, so only the one chosen below shows.
            imageAboveArrow.Visibility = System.Windows.Visibility.Collapsed;
            imageEqualArrow.Visibility = System.Windows.Visibility.Collapsed;
            imageBelowArrow.Visibility = System.Windows.Visibility.Collapsed;
            lblPercent.Visibility = System.Windows.Visibility.Collapsed;
            #endregion

            if (!isCompare)
            {
                return;
            }

            lblPercent.Visibility = System.Windows.Visibility.Visible;

            // When either total is zero or uint.MaxValue, no ratio is computed and "--%" is shown
            // without an arrow; the zero check also prevents a division by zero.
            if (powerValSum == uint.MaxValue || powerValSumRef == uint.MaxValue || powerValSum == 0 || powerValSumRef == 0)
            {
                lblPercent.Content = "--%";
                return;
            }

            // The change is relative to the comparison total: 1200 against 1000 gives 20.0% with
            // an up arrow, 980 gives −2.0% with the level arrow, and 900 gives −10.0% with a down
            // arrow.
            double powerRate = (((double)powerValSum - (double)powerValSumRef) / (double)powerValSumRef) * 100;
            lblPercent.Content = powerRate.ToString("F1") + "%";

            #region ±5[%]を基準に比較結果の表示矢印を分ける。
            // The limits are exclusive, so exactly +5.0% or −5.0% still shows the level arrow.
            if (powerRate > ARROW_VECTOR_THRESHOLD_UPPER)
            {
                // 上向きの矢印
                imageAboveArrow.Visibility = System.Windows.Visibility.Visible;
                return;
            }
            else if (powerRate < ARROW_VECTOR_THRESHOLD_LOWER)
            {
                // 下向きの矢印
                imageBelowArrow.Visibility = System.Windows.Visibility.Visible;
                return;
            }

            // 横向きの矢印
            imageEqualArrow.Visibility = System.Windows.Visibility.Visible;
            #endregion
        }

        /// <summary>
        /// トレンドデータの表示を行う(Day)
        /// </summary>
        private bool DispTrendDataChart_Day(
            out List<TrendData.StTrendData> fetchedTrendDataList,
            out List<TrendData.StTrendData> fetchedTrendDataListRef,
            out uint powerValSum,
            out uint powerValSumComp)
        {
            // エラー処理
            fetchedTrendDataList = null;
            // Every output is reset first, so each early false return leaves null lists and zero
            // totals.
            fetchedTrendDataListRef = null;
            powerValSum = 0;
            powerValSumComp = 0;

            // 上に現在選択されている日を表示する。
            this.btnDateTime.Content = dtTargetDay.ToString("yyyy-MM-dd");

            // データの検索時間を取得する。
            xAxis.Minimum = dtTargetDay.Date.AddMinutes(-40.00);
            // The axis runs from 40 minutes before midnight to 23:45, leaving a margin around the
            // hourly points at 00:00 to 23:00.
            xAxis.Maximum = dtTargetDay.Date.AddDays(1.00).AddMinutes(-15.00);

            // XaxisとYaxisの設定を決定する。
            xAxis.Title = Properties.Resources.HOUR_TEXT;
            // FindResource throws when the key is missing, so the null check catches a resource
            // that exists but is not a Style.
            xAxis.AxisLabelStyle = FindResource("DateTimeAxisLabelStyleDay") as Style;
            if (xAxis.AxisLabelStyle == null)
            {
                return false;
            }

            xAxis.IntervalType = DateTimeIntervalType.Hours;
            xAxis.ShowGridLines = true;
            // A null Maximum lets the axis scale itself when no maximum is known.
            yAxis.Minimum = 0.0;
            yAxis.Maximum = null;
            yAxis.Title = this.yAxisTitleHour;
            if (maxPowerValPerHour > 0)
            {
                // A divider below 1 is raised to 1.0, so dividing by it can never enlarge the
                // values.
                if (this.powerValDividerHour < 1)
                {
                    this.powerValDividerHour = 1.0;
                }

                // The ulong divided by the double gives a double, and the factor is applied twice
                // here: a maximum of 50,000 with divider 1000.0 gives 50.0 × 1.01 × 1.01 = 51.005.
                yAxis.Maximum = (double)((maxPowerValPerHour / this.powerValDividerHour) * Y_AXIS_MAX_FACTOR * Y_AXIS_MAX_FACTOR);
            }

            // リストから対応する日を表示する。
            if (isGroup)
            {
                #region グループの場合
                // Group number 0 means no group is selected, and nothing is fetched.
                if (CGI.SelectedGroupNo == 0)
                {
                    return false;
                }

                GroupInfo gInfo = CGI.GetGroupInfo();

                // A group fetch covers every controller in the group's list for the single day
                // dtTargetDay, using the TIME_ONLY fetch mode.
                fetchedTrendDataList = TrendData.FetchTrendDataFromTable(
                    dtTargetDay,
                    dtTargetDay,
                    gInfo.ControllerNoList,
                    TrendData.FetchMode.TIME_ONLY);
                #endregion
            }
            else
            {
                #region 調光管制器、調光器単位の場合
                // Circuit mode fetches the selected controller and circuit for the same single
                // day.
                fetchedTrendDataList = TrendData.FetchTrendDataFromTable(
                    dtTargetDay,
                    dtTargetDay,
                    CGI.SelectedControllerNo,
                    selectedCircuitNo,
                    TrendData.FetchMode.TIME_ONLY);
                #endregion
            }

            if (isCompare)
            {
                // 比較対象が相対か絶対かを調べ、対応する日を決める。
                DateTime dtComp;

                // Absolute comparison uses the stored date; relative adds the signed offset, so −7
                // compares with the day one week before the target.
                if (compareInfo.isAbsCompDay)
                {
                    dtComp = compareInfo.dtCompDay;
                }
                else
                {
                    dtComp = dtTargetDay.AddDays(compareInfo.iRelativeDay);
                }

                // 比較対象の日を表示する。
                lblCompDate.Content = dtComp.ToString("yyyy-MM-dd");

                // The comparison rows and both totals come from the same source as the main rows,
                // a group or one circuit, so the two lines and the percent describe the same
                // equipment.
                if (isGroup)
                {
                    // 比較対象の情報を読み込む。
                    if (CGI.SelectedGroupNo == 0)
                    {
                        return false;
                    }

                    GroupInfo gInfo = CGI.GetGroupInfo();

                    fetchedTrendDataListRef = TrendData.FetchTrendDataFromTable(
                        dtComp,
                        dtComp,
                        gInfo.ControllerNoList,
                        TrendData.FetchMode.TIME_ONLY);

                    // Both totals cover the whole target day and comparison day and feed
                    // DispCompPercentValue; without comparison they stay 0.
                    powerValSum = TrendData.GetPowerValSum(dtTargetDay, dtTargetDay, gInfo.ControllerNoList);
                    powerValSumComp = TrendData.GetPowerValSum(dtComp, dtComp, gInfo.ControllerNoList);
                }
                else
                {
                    fetchedTrendDataListRef = TrendData.FetchTrendDataFromTable(
                        dtComp,
                        dtComp,
                        CGI.SelectedControllerNo,
                        selectedCircuitNo,
                        TrendData.FetchMode.TIME_ONLY);

                    powerValSum = TrendData.GetPowerValSum(dtTargetDay, dtTargetDay, CGI.SelectedControllerNo, selectedCircuitNo);
                    powerValSumComp = TrendData.GetPowerValSum(dtComp, dtComp, CGI.SelectedControllerNo, selectedCircuitNo);
                }
            }

            // A null main list makes the whole draw fail, even though the comparison data has
            // already been fetched.
            if (fetchedTrendDataList == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// トレンドデータの表示を行う(Month)
        /// </summary>
        private bool DispTrendDataChart_Month(
            out List<TrendData.StTrendData> fetchedTrendDataList,
            out List<TrendData.StTrendData> fetchedTrendDataListRef,
            out uint powerValSum,
            out uint powerValSumComp)
        {
            // エラー処理
            fetchedTrendDataList = null;
            // Outputs are reset so each early return hands zero totals and null lists back to
            // DispTrendDataChart.
            fetchedTrendDataListRef = null;
            powerValSum = 0;
            powerValSumComp = 0;

            // 選択されている月を取得する。
            DateTime _fromDate = new DateTime(dtTargetDay.Year, dtTargetDay.Month, 1);

            // 上に現在選択されている月を表示する。
            this.btnDateTime.Content = dtTargetDay.ToString("yyyy-MM");

            // データの検索時間を取得する。
            this.xAxis.Minimum = _fromDate.AddHours(-18.00);
            // The axis runs from 18 hours before the month starts to 6 hours before the next
            // month, so the last day's midnight point sits 18 hours inside the right edge.
            this.xAxis.Maximum = _fromDate.AddMonths(1).AddHours(-6.00);

            // XaxisとYaxisの設定を決定する。
            this.xAxis.Title = Properties.Resources.DAY_TEXT;
            // As in the day view, only a resource that is not a Style reaches the false return; a
            // missing key throws.
            this.xAxis.AxisLabelStyle = FindResource("DateTimeAxisLabelStyleMonth") as Style;
            if (xAxis.AxisLabelStyle == null)
            {
                return false;
            }

            this.xAxis.IntervalType = DateTimeIntervalType.Days;
            this.xAxis.ShowGridLines = true;
            this.yAxis.Title = TrendData.YAxisTitleDay;
            this.yAxis.Minimum = 0.0;
            this.yAxis.Maximum = null;
            // The title actually shown is the page's yAxisTitleDay, which SetMaxPowerVal copies
            // from TrendData in circuit mode and works out for the scaled maximum in group mode.
            this.yAxis.Title = this.yAxisTitleDay;
            if (maxPowerValPerDay > 0)
            {
                if (this.powerValDividerDay < 1)
                {
                    this.powerValDividerDay = 1.0;
                }

                // A single margin factor is applied here: a maximum of 300,000 with divider 1000.0
                // gives 303.0.
                this.yAxis.Maximum = (double)((maxPowerValPerDay / this.powerValDividerDay) * Y_AXIS_MAX_FACTOR);
            }

            // リストから対応する月のデータを読み込む。
            DateTime fromDate = new DateTime(dtTargetDay.Year, dtTargetDay.Month, 1);

            if (isGroup)
            {
                #region グループの場合
                if (CGI.SelectedGroupNo == 0)
                {
                    return false;
                }

                GroupInfo gInfo = CGI.GetGroupInfo();

                // The range runs from day 1 to the last day inclusive: AddMonths(1).AddDays(-1)
                // from the first of a 30-day month gives day 30.
                fetchedTrendDataList = TrendData.FetchTrendDataFromTable(
                    fromDate,
                    fromDate.AddMonths(1).AddDays(-1),
                    gInfo.ControllerNoList,
                    TrendData.FetchMode.DAY_PRIOR);
                #endregion
            }
            else
            {
                #region 調光管制器、調光器単位
                fetchedTrendDataList = TrendData.FetchTrendDataFromTable(
                    fromDate,
                    fromDate.AddMonths(1).AddDays(-1),
                    CGI.SelectedControllerNo,
                    selectedCircuitNo,
                    TrendData.FetchMode.DAY_PRIOR);
                #endregion
            }

            // 対象の月を表示する。
            if (isCompare)
            {
                // 比較対象が相対か絶対かを調べ、対応する年と月を決める。
                DateTime dtComp;
                // Absolute comparison months are stored as day 1 by btnCompOk_Click_MONTH;
                // relative ones add the offset to day 1, so AddMonths never has to clamp the day.
                if (compareInfo.isAbsCompMonth)
                {
                    dtComp = compareInfo.dtCompMonth;
                }
                else
                {
                    dtComp = fromDate.AddMonths(compareInfo.iRelativeMonth);
                }

                // 比較対象の月を表示する。
                lblCompDate.Content = dtComp.ToString("yyyy-MM");

                if (isGroup)
                {
                    // 比較対象の月の情報を読み込む。
                    if (CGI.SelectedGroupNo == 0)
                    {
                        return false;
                    }

                    GroupInfo gInfo = CGI.GetGroupInfo();

                    fetchedTrendDataListRef = TrendData.FetchTrendDataFromTable(
                        dtComp,
                        dtComp.AddMonths(1).AddDays(-1),
                        gInfo.ControllerNoList,
                        TrendData.FetchMode.DAY_PRIOR);

                    // The totals span the full target month and the full comparison month, which
                    // can differ in length.
                    powerValSum = TrendData.GetPowerValSum(fromDate, fromDate.AddMonths(1).AddDays(-1), gInfo.ControllerNoList);
                    powerValSumComp = TrendData.GetPowerValSum(dtComp, dtComp.AddMonths(1).AddDays(-1), gInfo.ControllerNoList);
                }
                else
                {
                    fetchedTrendDataListRef = TrendData.FetchTrendDataFromTable(
                        dtComp,
                        dtComp.AddMonths(1).AddDays(-1),
                        CGI.SelectedControllerNo,
                        selectedCircuitNo,
                        TrendData.FetchMode.DAY_PRIOR);

                    powerValSum = TrendData.GetPowerValSum(fromDate, fromDate.AddMonths(1).AddDays(-1), CGI.SelectedControllerNo, selectedCircuitNo);
                    powerValSumComp = TrendData.GetPowerValSum(dtComp, dtComp.AddMonths(1).AddDays(-1), CGI.SelectedControllerNo, selectedCircuitNo);
                }
            }

            if (fetchedTrendDataList == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// トレンドデータの表示を行う(Year)
        /// </summary>
        private bool DispTrendDataChart_Year(
            out List<TrendData.StTrendData> fetchedTrendDataList,
            out List<TrendData.StTrendData> fetchedTrendDataListRef,
            out uint powerValSum,
            out uint powerValSumComp)
        {
            // エラー処理
            fetchedTrendDataList = null;
            fetchedTrendDataListRef = null;
            powerValSum = 0;
            powerValSumComp = 0;

            // 選択されている年を取得する。
            DateTime _fromDate = new DateTime(dtTargetDay.Year, 1, 1);

            // 上に現在選択されている年を表示する。
            this.btnDateTime.Content = dtTargetDay.ToString("yyyy");

            // データの検索時間を取得する。
            this.xAxis.Minimum = _fromDate.AddDays(-20.00);
            // The axis runs from 20 days before the first of January to 15 days before the next
            // year, leaving space around the monthly points on day 1.
            this.xAxis.Maximum = _fromDate.AddYears(1).AddDays(-15.00);

            // XaxisとYaxisの設定を決定する。
            this.xAxis.Title = Properties.Resources.MONTH_TEXT;
            this.xAxis.AxisLabelStyle = FindResource("DateTimeAxisLabelStyleYear") as Style;
            if (xAxis.AxisLabelStyle == null)
            {
                return false;
            }

            this.xAxis.IntervalType = DateTimeIntervalType.Months;
            this.xAxis.ShowGridLines = true;
            this.yAxis.Title = TrendData.YAxisTitleMonth;
            this.yAxis.Minimum = 0.0;
            this.yAxis.Maximum = null;
            this.yAxis.Title = this.yAxisTitleMonth;
            if (maxPowerValPerMonth > 0)
            {
                if (this.powerValDividerMonth < 1)
                {
                    this.powerValDividerMonth = 1.0;
                }

                // The year view uses one margin factor, like the month view.
                this.yAxis.Maximum = (double)((maxPowerValPerMonth / this.powerValDividerMonth) * Y_AXIS_MAX_FACTOR);
            }

            DateTime fromDate = new DateTime(dtTargetDay.Year, 1, 1);

            if (isGroup)
            {
                #region グループの場合
                if (CGI.SelectedGroupNo == 0)
                {
                    return false;
                }

                GroupInfo gInfo = CGI.GetGroupInfo();

                // A year is fetched from the first of January to the thirty-first of December
                // inclusive, using the DAY_PRIOR mode.
                fetchedTrendDataList = TrendData.FetchTrendDataFromTable(
                    fromDate,
                    fromDate.AddYears(1).AddDays(-1),
                    gInfo.ControllerNoList,
                    TrendData.FetchMode.DAY_PRIOR);
                #endregion
            }
            else
            {
                #region 調光管制器、調光器単位
                fetchedTrendDataList = TrendData.FetchTrendDataFromTable(
                    fromDate,
                    fromDate.AddYears(1).AddDays(-1),
                    CGI.SelectedControllerNo,
                    selectedCircuitNo,
                    TrendData.FetchMode.DAY_PRIOR);
                #endregion
            }


            // 対象の年を表示する。
            if (isCompare)
            {
                // 比較対象が相対か絶対かを調べ、対応する年を取得する。
                DateTime dtComp;

                if (compareInfo.isAbsCompYear)
                {
                    dtComp = compareInfo.dtCompYear;
                }
                else
                {
                    // A relative offset moves whole years from the first of January, so −1
                    // compares with the previous calendar year.
                    dtComp = fromDate.AddYears(compareInfo.iRelativeYear);
                }

                // 比較対象の年を表示する。
                lblCompDate.Content = dtComp.ToString("yyyy");

                if (isGroup)
                {
                    // 比較対象の年の情報を読み込む。
                    if (CGI.SelectedGroupNo == 0)
                    {
                        return false;
                    }

                    GroupInfo gInfo = CGI.GetGroupInfo();

                    fetchedTrendDataListRef = TrendData.FetchTrendDataFromTable(
                        dtComp,
                        dtComp.AddYears(1).AddDays(-1),
                        gInfo.ControllerNoList,
                        TrendData.FetchMode.DAY_PRIOR);

                    // The totals cover the whole target year and the whole comparison year.
                    powerValSum = TrendData.GetPowerValSum(fromDate, fromDate.AddYears(1).AddDays(-1), gInfo.ControllerNoList);
                    powerValSumComp = TrendData.GetPowerValSum(dtComp, dtComp.AddYears(1).AddDays(-1), gInfo.ControllerNoList);
                }
                else
                {
                    fetchedTrendDataListRef = TrendData.FetchTrendDataFromTable(
                        dtComp,
                        dtComp.AddYears(1).AddDays(-1),
                        CGI.SelectedControllerNo,
                        selectedCircuitNo,
                        TrendData.FetchMode.DAY_PRIOR);

                    powerValSum = TrendData.GetPowerValSum(fromDate, fromDate.AddYears(1).AddDays(-1), CGI.SelectedControllerNo, selectedCircuitNo);
                    powerValSumComp = TrendData.GetPowerValSum(dtComp, dtComp.AddYears(1).AddDays(-1), CGI.SelectedControllerNo, selectedCircuitNo);
                }
            }

            if (fetchedTrendDataList == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 送受信中のGridの可視状態変更
        /// </summary>
        /// <param name="isVisible">可視にするか?</param>
        private void DispatchChangeSendRecvingVisibility(bool isVisible)
        {
            // Invoke runs the change on the UI thread and blocks the worker until it has been
            // applied.
            Dispatcher.Invoke(new Action(() =>
            {
                ChangeSendRecvingVisibility(isVisible);
            }));
        }
        /// <summary>
        /// 送受信中のGridの可視状態変更
        /// </summary>
        /// <param name="isVisible">可視にするか?</param>
        private void ChangeSendRecvingVisibility(bool isVisible)
        {
            // While receiving, the receive button disappears, the title, core and control grids
            // are disabled and an indeterminate progress bar is shown; false reverses each of
            // these steps.
            if (isVisible)
            {
                // 送受信状態へ
                btnRecv.Visibility = System.Windows.Visibility.Collapsed;
                Utility.ChangeEnableDisable(gridTitle, false);
                Utility.ChangeEnableDisable(gridCore, false);
                Utility.ChangeEnableDisable(gridControl, false);
                progressSendRecv.IsIndeterminate = true;
                this.gridSendRecving.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // 通常状態へ
                btnRecv.Visibility = System.Windows.Visibility.Visible;
                Utility.ChangeEnableDisable(gridTitle, true);
                Utility.ChangeEnableDisable(gridCore, true);
                Utility.ChangeEnableDisable(gridControl, true);
                progressSendRecv.IsIndeterminate = false;
                this.gridSendRecving.Visibility = System.Windows.Visibility.Collapsed;
            }
        }
        private void DispatchChangeLblReceiving(bool isStoring)
        {
            Dispatcher.Invoke(new Action(() =>
            {
                // True switches the status text to storing and false back to receiving; DoWork
                // calls it with false before receiving and true once data has arrived.
                if (isStoring)
                {
                    this.lblSendRecv.Content = Properties.Resources.STORING_TEXT;
                }
                else
                {
                    this.lblSendRecv.Content = Properties.Resources.RECEIVING_TEXT;
                }
            }));
        }

        /// <summary>
        /// トレンドページで使用する最大電力値関連の定数の値を、表示対象によって値を変えることで単位を変えた値を取得する。
        /// </summary>
        public void SetMaxPowerVal()
        {
            // Group mode scales the TrendData maxima by the group's size; circuit mode copies
            // TrendData's values, divisors and titles as they are.
            if (isGroup)
            {
                #region グループの場合
                // Without a selected group the previous maxima, divisors and titles are left
                // untouched.
                if (CGI.SelectedGroupNo == 0)
                {
                    return;
                }

                // The multiplier is the number of controllers in the group times 2; for example 3
                // controllers give 6.
                int maxConnectionTargetNum = CGI.GetGroupInfo().ControllerNoList.Count * 2;
                if (maxConnectionTargetNum == 0)
                {
                    return;
                }

                if (TrendData.MaxPowerValPerHour > 0)
                {
                    // The per-unit maximum is multiplied, for example 10,000 × 6 = 60,000, and
                    // GetPowerValDivider then chooses the divisor and axis title for that scaled
                    // value.
                    this.maxPowerValPerHour = TrendData.MaxPowerValPerHour * (ulong)maxConnectionTargetNum;
                    TrendData.GetPowerValDivider(maxPowerValPerHour, out powerValDividerHour, out yAxisTitleHour);
                }
                else
                {
                    // A zero maximum resets to divisor 1 and a plain watt title, and the draw
                    // methods then leave the y-axis maximum to automatic scaling.
                    this.maxPowerValPerHour = 0;
                    this.powerValDividerHour = 1;
                    this.yAxisTitleHour = Properties.Resources.ELECTRIC_POWER_TEXT + "[W]";
                }

                if (TrendData.MaxPowerValPerDay > 0)
                {
                    this.maxPowerValPerDay = TrendData.MaxPowerValPerDay * (ulong)maxConnectionTargetNum;
                    TrendData.GetPowerValDivider(maxPowerValPerDay, out powerValDividerDay, out yAxisTitleDay);
                }
                else
                {
                    this.maxPowerValPerDay = 0;
                    this.powerValDividerDay = 1;
                    this.yAxisTitleDay = Properties.Resources.ELECTRIC_POWER_TEXT + "[W]";
                }

                if (TrendData.MaxPowerValPerMonth > 0)
                {
                    this.maxPowerValPerMonth = TrendData.MaxPowerValPerMonth * (ulong)maxConnectionTargetNum;
                    TrendData.GetPowerValDivider(maxPowerValPerMonth, out powerValDividerMonth, out yAxisTitleMonth);
                }
                else
                {
                    this.maxPowerValPerMonth = 0;
                    this.powerValDividerMonth = 1;
                    this.yAxisTitleMonth = Properties.Resources.ELECTRIC_POWER_TEXT + "[W]";
                }
                #endregion
            }
            else
            {
                #region 調光管制器か調光器単位の場合
                // In circuit mode the values TrendData computed when the maxima were last read are
                // used directly, so the constructor and the worker call GetMaxPowerValFrom...
                // right before this method.
                this.maxPowerValPerHour = TrendData.MaxPowerValPerHour;
                this.maxPowerValPerDay = TrendData.MaxPowerValPerDay;
                this.maxPowerValPerMonth = TrendData.MaxPowerValPerMonth;
                this.yAxisTitleHour = TrendData.YAxisTitleHour;
                this.yAxisTitleDay = TrendData.YAxisTitleDay;
                this.yAxisTitleMonth = TrendData.YAxisTitleMonth;
                this.powerValDividerHour = TrendData.PowerValDividerHour;
                this.powerValDividerDay = TrendData.PowerValDividerDay;
                this.powerValDividerMonth = TrendData.PowerValDividerMonth;
                #endregion
            }
        }
    }
}
