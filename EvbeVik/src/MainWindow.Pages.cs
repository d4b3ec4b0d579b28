using System.Collections.Generic;
using System.Windows.Controls;

namespace EvbeVik
{
    /// <summary>
    /// The pages the program moves between, the page size and the shared touch state. Each page
    /// is made once, at start, and every navigation reuses that instance.
    /// </summary>
    internal partial class MainWindow
    {
        #region ページ

        public static CommunicationPage communicationPage;
        public static CsvSettingPage csvSettingPage;
        public static DataOperationPage dataOperationPage;
        public static DataPage dataPage;
        public static EasySwitchPage easySwitchPage;
        public static NaviAboutPage naviAboutPage;
        public static NaviCheckOperationPage naviCheckOperationPage;
        public static NaviCheckTimePage naviCheckTimePage;
        public static NaviCheckWirelessPage naviCheckWirelessPage;
        public static NaviDimmingRatePage naviDimmingRatePage;
        public static NaviFirstStepPage naviFirstStepPage;
        public static NaviHomePage naviHomePage;
        public static NaviModelCasePage naviModelCasePage;
        public static NaviOptionPage naviOptionPage;
        public static NaviReadWritePage naviReadWritePage;
        public static NaviResetSettingPage naviResetSettingPage;
        public static NaviScenePage naviScenePage;
        public static NaviSchedulePage naviSchedulePage;
        public static NaviWirelessSettingPage naviWirelessSettingPage;
        public static NetworkPage networkPage;
        public static NormalScenePage normalScenePage;
        public static OperationSettingPage operationSettingPage;
        public static ManualPage manualPage;
        public static PasswordInputPage passwordInputPage;
        public static PasswordSettingPage passwordSettingPage;
        public static RenamePage renamePage;
        public static SceneSettingPage sceneSettingPage;
        public static ScheduleConfirmPage scheduleConfirmPage;
        public static ScheduleExecPage scheduleExecPage;
        public static SchedulePatternPage schedulePatternPage;
        public static ScheduleSettingPage scheduleSettingPage;
        public static SettingPage settingPage;
        public static SoftwareSettingsPage softwareSettingsPage;
        public static SpecificDayPage specificDayPage;
        public static TrendPage trendPage;
        public static WeekSchedulePage weekSchedulePage;
        public static WirelessSettingPage wirelessSettingPage;
        public static YearSchedulePage yearSchedulePage;

        /// <summary>
        /// Every page CreatePages made; ChangeTooltipFontSize walks their tooltips.
        /// </summary>
        private static List<BasePage> pages = new List<BasePage>();

        #endregion

        /// <summary>
        /// ページの幅: the saved page width, or the default when none is saved. Each page sizes
        /// its grid to it when it is initialized.
        /// </summary>
        public static double PageWidth
        {
            get
            {
                double width = Properties.Settings.Default.MainWindow_PageWidth;
                return (width > 0) ? width : CommonDef.PAGE_WIDTH_DEFAULT;
            }
        }

        /// <summary>
        /// ページの高さ: the saved page height, or the default when none is saved.
        /// </summary>
        public static double PageHeight
        {
            get
            {
                double height = Properties.Settings.Default.MainWindow_PageHeight;
                return (height > 0) ? height : CommonDef.PAGE_HEIGHT_DEFAULT;
            }
        }

        /// <summary>
        /// True when the PC has a digitizer (touch panel). Touch is then also raised as mouse
        /// events, so the pages handle a press through the stylus events only.
        /// </summary>
        public static bool IsDegitizer
        {
            get;
            private set;
        }

        /// <summary>
        /// The info tooltip opened last (BasePage.whenToolTipOpened, feInfo_StylusDown); pages
        /// close it when the touch moves on.
        /// </summary>
        public static ToolTip TooltipInfo
        {
            get;
            set;
        }

        /// <summary>
        /// Makes every page once. Runs in the constructor after the mode flags, the settings and
        /// the connection object are in place, so each page's constructor can read them.
        /// </summary>
        private static void CreatePages()
        {
            bool isDegitizer;
            int maxTouches;
            Utility.GetDigitizerInfo(out isDegitizer, out maxTouches);
            IsDegitizer = isDegitizer;

            settingPage = new SettingPage();
            normalScenePage = new NormalScenePage();
            manualPage = new ManualPage();
            trendPage = new TrendPage();
            csvSettingPage = new CsvSettingPage();
            sceneSettingPage = new SceneSettingPage();
            operationSettingPage = new OperationSettingPage();
            scheduleSettingPage = new ScheduleSettingPage();
            scheduleExecPage = new ScheduleExecPage();
            schedulePatternPage = new SchedulePatternPage();
            weekSchedulePage = new WeekSchedulePage();
            yearSchedulePage = new YearSchedulePage();
            specificDayPage = new SpecificDayPage();
            scheduleConfirmPage = new ScheduleConfirmPage();
            dataPage = new DataPage();
            dataOperationPage = new DataOperationPage();
            communicationPage = new CommunicationPage();
            networkPage = new NetworkPage();
            wirelessSettingPage = new WirelessSettingPage();
            renamePage = new RenamePage();
            softwareSettingsPage = new SoftwareSettingsPage();
            easySwitchPage = new EasySwitchPage();
            passwordInputPage = new PasswordInputPage();
            passwordSettingPage = new PasswordSettingPage();
            naviFirstStepPage = new NaviFirstStepPage();
            naviHomePage = new NaviHomePage();
            naviOptionPage = new NaviOptionPage();
            naviDimmingRatePage = new NaviDimmingRatePage();
            naviScenePage = new NaviScenePage();
            naviSchedulePage = new NaviSchedulePage();
            naviModelCasePage = new NaviModelCasePage();
            naviCheckWirelessPage = new NaviCheckWirelessPage();
            naviWirelessSettingPage = new NaviWirelessSettingPage();
            naviReadWritePage = new NaviReadWritePage();
            naviAboutPage = new NaviAboutPage();
            naviCheckTimePage = new NaviCheckTimePage();
            naviResetSettingPage = new NaviResetSettingPage();
            naviCheckOperationPage = new NaviCheckOperationPage();

            pages = new List<BasePage>
            {
                settingPage, normalScenePage, manualPage, trendPage, csvSettingPage, sceneSettingPage,
                operationSettingPage, scheduleSettingPage, scheduleExecPage, schedulePatternPage,
                weekSchedulePage, yearSchedulePage, specificDayPage, scheduleConfirmPage, dataPage,
                dataOperationPage, communicationPage, networkPage, wirelessSettingPage, renamePage,
                softwareSettingsPage, easySwitchPage, passwordInputPage, passwordSettingPage,
                naviFirstStepPage, naviHomePage, naviOptionPage, naviDimmingRatePage, naviScenePage,
                naviSchedulePage, naviModelCasePage, naviCheckWirelessPage, naviWirelessSettingPage,
                naviReadWritePage, naviAboutPage, naviCheckTimePage, naviResetSettingPage,
                naviCheckOperationPage
            };
        }

        /// <summary>
        /// 全ページのツールチップのフォントサイズを変更する
        /// </summary>
        /// <param name="fontSize">新しいフォントサイズ</param>
        public static void ChangeTooltipFontSize(double fontSize)
        {
            foreach (BasePage page in pages)
            {
                if (page.tooltipList == null)
                {
                    continue;
                }
                foreach (ToolTip tooltip in page.tooltipList)
                {
                    tooltip.FontSize = fontSize;
                }
            }
        }
    }
}
