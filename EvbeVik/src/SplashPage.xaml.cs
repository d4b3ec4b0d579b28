/*
 * Startup page that checks the connection in the background and then offers either a start button
 * or, if the check fails, an exit button. The constructor hides the controls and prepares a
 * BackgroundWorker; Page_Loaded chooses the easy or normal layout and storyboard and starts the
 * worker. DoWork checks the IR serial port or the network off the UI thread, sending every UI
 * change through Dispatcher.Invoke, and reports failure by setting the static isCheckFailure flag,
 * which turns the visible button into an exit button. Holding the logo for at least five seconds
 * switches demo mode on and fills the controller and group lists with fixed demo entries; a
 * shorter press switches demo mode off.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    partial class SplashPage : BasePage
    {
        #region Constructor

        /// <summary>
        /// スプラッシュページのコンストラクタ
        /// </summary>
        public SplashPage()
        {
            // SetText needs the controls created by InitializeComponent.
            InitializeComponent();
            SetText();

            // All of these start hidden; the worker or the demo toggle later shows btnStart or
            // btnEasySetting.
            spLogo.Visibility = Visibility.Hidden;
            btnStart.Visibility = Visibility.Hidden;
            spCorporation.Visibility = Visibility.Hidden;
            progressConnect.Visibility = Visibility.Hidden;
            lblDemoMode.Visibility = Visibility.Hidden;
            imgIconNone.Visibility = Visibility.Hidden;
            imgIcon1.Visibility = Visibility.Hidden;
            imgIcon2.Visibility = Visibility.Hidden;
            imgIcon.Visibility = Visibility.Hidden;
            btnEasySetting.Visibility = Visibility.Hidden;

            //通信チェック用バックグラウンドワーカースレッドの準備
            try
            {
                // The worker runs the connection check so the UI thread is not blocked; its
                // results reach the UI only through the Dispatcher.
                this._backgroundWorker = new System.ComponentModel.BackgroundWorker();
                this._backgroundWorker.WorkerSupportsCancellation = false;
                this._backgroundWorker.WorkerReportsProgress = true;
                this._backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(_backgroundWorker_DoWork);
                this._backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);
                // In IR mode the icon gets the IR image; otherwise the local host name is stored.
                if (MainWindow.IsIRMode)
                {
                    var bmpImg = new System.Windows.Media.Imaging.BitmapImage();
                    bmpImg.BeginInit();
                    bmpImg.UriSource = new Uri(IMAGE_IR_RELATIVE_URI, UriKind.Relative);
                    bmpImg.EndInit();
                    imgIcon.Stretch = System.Windows.Media.Stretch.Fill;
                    imgIcon.Source = bmpImg;
                }
                else
                {
                    localHostName = System.Net.Dns.GetHostName();
                }
            }
            catch
            { }
        }

        #endregion


        #region Constant(s)

        //IR画像ファイルの相対パス
        private const string IMAGE_IR_RELATIVE_URI = "images/ImageIR.png";

        /// <summary>
        /// デモモード切り替えの長押しを判定する閾値
        /// </summary>
        private static readonly TimeSpan thresholdTS = new TimeSpan(0, 0, 5);

        #endregion


        #region Variable(s)

        // バックグラウンドワーカー
        private System.ComponentModel.BackgroundWorker _backgroundWorker;

        /// <summary>
        /// Time of the last logo press, compared with the time of release in imgLogo_Up.
        /// </summary>
        private DateTime clickedDateTime = DateTime.Now;
        /// <summary>
        /// Static, so the value is shared by every SplashPage instance; while true, both start
        /// buttons end the process instead of navigating.
        /// </summary>
        private static bool isCheckFailure = false;
        private string localHostName;        

        #endregion


        #region Override Method(s)

		/// <summary>
        /// 多言語対応
        /// </summary>
        protected override void SetText()
        {
            lblApp.Content = Properties.Resources.LIGHTING_CONTROL_TEXT;
            labelEasySetting.Content = Properties.Resources.EASY_SETTING_TEXT;

            // Only the culture names "ja" and "ja-JP" get the larger logo and fonts; any other
            // culture, including other Japanese variants, gets the smaller sizes.
            var lang = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            if (lang == "ja" || lang == "ja-JP")
            {
                imgLogo.Width = 120;
                imgLogo.Margin = new Thickness(0, 0, 0, 3);
                lblApp.FontSize = 30;
                lblCorp.FontSize = 18;
            }
            else
            {
                imgLogo.Width = 100;
                imgLogo.Margin = new Thickness(0, 0, 0, 2);
                lblApp.FontSize = 26;
                lblCorp.FontSize = 14;
            }

            lblCorp.Content = Properties.Resources.CORP_TEXT;
            btnStart.Content = Properties.Resources.START_TEXT;
            btnEasySetting.Content = Properties.Resources.START2_TEXT;
            lblVersion.Content = CommonDef.VESION_STR;
        }

		/// <summary>
        /// スタートボタンクリック
        /// </summary>
        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            // After a failed check, or after demo mode is switched off, this button shows the exit
            // text and ends the process.
            if (isCheckFailure)
            {
                Environment.Exit(0);
                return;
            }
            // Navigates to the shared page instance kept on MainWindow.
            NavigationService.Navigate(MP.normalScenePage);
        }

        /// <summary>
        /// 接続確認のバックグラウンドワーカスレッドメイン関数
        /// </summary>
        private void _backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            var worker = sender as System.ComponentModel.BackgroundWorker;
            if (worker == null)
            {
                return;
            }

            try
            {
                if (MainWindow.IsIRMode)
                {
                    //シリアルポートのチェック
                    DispatchProgressVisibility(true);
                    var isOk = Utility.CheckIRSerialPort();
                    DispatchProgressVisibility(false);
                    if (!isOk)
                    {
                        // The button is switched to exit before the message is shown.
                        TurnToTheVisualToExit();
                        Utility.MessageBoxShow(Properties.Resources.IR_ADAPTER_NOT_FOUND_ERROR_MESSAGE, UserMessageBox.MessageKind.NOT_AVAILABLE);
                        return;
                    }
                }
                else
                {
                    //ネットワークのチェック
                    DispatchProgressVisibility(true);
                    var result = Utility.CheckConnection();
                    DispatchProgressVisibility(false);
                    switch (result)
                    {
                        // An invalid network only switches to the exit button; no message is shown
                        // from this method.
                        case Utility.CHECK_CONNECTION_RESULT.INVALID_NETWORK:
                            TurnToTheVisualToExit();
                            return;
                        case Utility.CHECK_CONNECTION_RESULT.CANNOT_CONNECT_TO_WLAN_UNIT:
                            Utility.MessageBoxShow(Properties.Resources.SET_IP_ADDR_MESSAGE, UserMessageBox.MessageKind.NOT_AVAILABLE);
                            // Navigation touches UI objects, so it is run on the Dispatcher thread
                            // instead of the worker thread.
                            this.Dispatcher.Invoke(new Action(() =>
                            {

                                this.NavigationService.Navigate(MP.networkPage);
                            }));
                            return;
                        case Utility.CHECK_CONNECTION_RESULT.CONFIGURATION_ERROR:
                            Utility.MessageBoxShow(Properties.Resources.CONFIGURATION_ERROR_MESSAGE, UserMessageBox.MessageKind.ERROR);
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                // The settings page is opened after passing false to
                                // ChangeButtonsWithoutBtnUpdateConfigIsEnabled.
                                MP.settingPage.ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false);
                                this.NavigationService.Navigate(MP.settingPage);
                            }));
                            return;
                        case Utility.CHECK_CONNECTION_RESULT.SUCCESS:
                            break;
                        // Any other result returns with both start buttons still hidden.
                        default:
                            return;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception from either check ends in exit mode with its message shown.
                TurnToTheVisualToExit();
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return;
            }

            // Only a successful check reaches here; the start button appears once the version
            // label has become visible.
            WaitLblVersionVisible();
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (MainWindow.IsEasyMode)
                {
                    btnEasySetting.Visibility = Visibility.Visible;
                }
                else
                {
                    btnStart.Visibility = Visibility.Visible;
                }
            }));
        }

        /// <summary>
        /// 終了ボタンのみに変更
        /// </summary>
        private void TurnToTheVisualToExit()
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                isCheckFailure = true;
                if (MainWindow.IsEasyMode)
                {
                    btnEasySetting.Content = Properties.Resources.EXIT_TEXT;
                    btnEasySetting.Visibility = Visibility.Visible;
                }
                else
                {
                    btnStart.Content = Properties.Resources.EXIT_TEXT;
                    btnStart.Visibility = Visibility.Visible;
                }
            }));
        }

        /// <summary>
        /// Polls lblVersion's visibility from the worker thread every 100 ms; tracing i from 0, it
        /// returns after the 52nd sleep when i is 51, so it gives up after about 5.2 s even if the
        /// label never appears.
        /// </summary>
        private void WaitLblVersionVisible()
        {
            int i = 0;
            while (this.Dispatcher.Invoke(() => lblVersion.Visibility) != Visibility.Visible)
            {
                System.Threading.Thread.Sleep(100);
                if (i > 50) { return; }
                i++;
            }
        }

        /// <summary>
        /// 接続確認のバックグラウンドワーカスレッド終了
        /// </summary>
        private void _backgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Hides the progress bar again in case DoWork ended while it was still shown.
            DispatchProgressVisibility(false);
            // Cancled
            if (e.Cancelled)
            {
                return;
            }
            // 例外発生
            if (e.Error != null)
            {
                Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
                return;
            }
        }

        /// <summary>
        /// プログレスバーをメインスレッドに同期して表示非表示
        /// </summary>
        private void DispatchProgressVisibility(bool isVisible)
        {
            // Invoke is synchronous, so the worker waits until the progress bar change has been
            // applied.
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (isVisible)
                {
                    progressConnect.IsIndeterminate = true;
                    progressConnect.Visibility = Visibility.Visible;
                }
                else
                {
                    progressConnect.IsIndeterminate = false;
                    progressConnect.Visibility = Visibility.Hidden;
                }
            }));
        }

        /// <summary>
        /// Aboutボタンクリック
        /// </summary>
        private void btnAbout_Click(object sender, RoutedEventArgs e)
        {
            var aboutWindow = new AboutWindow();
            // ShowDialog blocks until the About window is closed.
            aboutWindow.ShowDialog();
        }

        /// <summary>
        /// 起動時に実施する
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            System.Windows.Media.Animation.Storyboard storyboard = null;
            // Easy mode uses its own storyboard and grid and hides the About button; normal mode
            // does the reverse.
            if (MainWindow.IsEasyMode)
            {
                storyboard = this.Resources["StoryboardEasyStart"] as System.Windows.Media.Animation.Storyboard;
                gridNormal.Visibility = Visibility.Collapsed;
                gridEasy.Visibility = Visibility.Visible;
                btnAbout.Visibility = Visibility.Collapsed;
            }
            else
            {
                storyboard = this.Resources["StoryboardStart"] as System.Windows.Media.Animation.Storyboard;
                gridNormal.Visibility = Visibility.Visible;
                gridEasy.Visibility = Visibility.Collapsed;
                btnAbout.Visibility = Visibility.Visible;
            }
            this.BeginStoryboard(storyboard);

            // Loaded can fire again when the page is shown again. If a previous check is still
            // running, no new one is started, because RunWorkerAsync throws while the worker is busy.
            if (this._backgroundWorker.IsBusy)
            {
                return;
            }
            this._backgroundWorker.RunWorkerAsync();
        }

        /// <summary>
        /// 画像ダウン時の処理
        /// </summary>
        private void imgLogo_Down()
        {
            clickedDateTime = DateTime.Now;
        }

        /// <summary>
        /// 画像アップ時の処理
        /// </summary>
        private void imgLogo_Up()
        {
            // A short press switches demo mode off; if it was on, the button becomes an exit
            // button and the network page's connection flag is cleared. If demo mode was already
            // off, this only clears the flag again and hides the label.
            if (DateTime.Now - clickedDateTime < thresholdTS)
            {
                //デモモードON/OFF
                if (CommonDef.isDemoModeFlag)
                {
                    //デモモードON→OFF
                    if (MainWindow.IsEasyMode)
                    {
                        btnEasySetting.Content = Properties.Resources.EXIT_TEXT;
                    }
                    else
                    {
                        btnStart.Content = Properties.Resources.EXIT_TEXT;
                    }
                    isCheckFailure = true;
                    MP.networkPage.isConnectionEnable = false;
                }

                CommonDef.isDemoModeFlag = false;
                lblDemoMode.Visibility = Visibility.Hidden;
            }
            else
            {
                // A long press switches demo mode on; in IR mode the configuration comes from
                // Utility.GetConfig, otherwise fixed demo data is built in memory.
                if (MainWindow.IsIRMode)
                {
                    Utility.GetConfig();
                }
                else
                {
                    CGI.ControllerInfos.Clear();
                    // Ten controllers are created, numbered 1 to 10.
                    for (byte controllerNo = 1; controllerNo <= 10; controllerNo++)
                    {
                        var controllerInfo = new ControllerInfo(controllerNo, 0);
                        CGI.ControllerInfos.Add(controllerInfo);
                    }
                    //コントローラのNoは1からのため、下記のように固定で決めている
                    //コントローラ Noと機器アドレスが同じのため
                    CGI.SelectedControllerNo = 1;

                    CGI.GroupInfos.Clear();
                    // Group g gets controller 2g as its only member, so groups 1, 2 and 3 hold
                    // controllers 2, 4 and 6, and those controllers get their GroupNo set to
                    // match.
                    for (byte iGroupNo = 1; iGroupNo <= 3; iGroupNo++)
                    {
                        var control = new GroupInfo(iGroupNo);
                        byte controllerNo = (byte)(iGroupNo * 2);
                        control.ControllerNoList = new List<byte>() { controllerNo };
                        ControllerInfo controllerInfoItem = CGI.GetControllerInfo(controllerNo);
                        if (controllerInfoItem != null)
                        { controllerInfoItem.GroupNo = iGroupNo; }
                        CGI.GroupInfos.Add(control);
                    }
                    CGI.SelectedGroupNo = 1;
                }

                //デモモードOFF→ON
                CommonDef.isDemoModeFlag = true;
                lblDemoMode.Visibility = Visibility.Visible;
                // The start button is shown with its start text and isCheckFailure is cleared, so
                // pressing it navigates even after a failed connection check.
                if (MainWindow.IsEasyMode)
                {
                    btnEasySetting.Visibility = Visibility.Visible;
                    btnEasySetting.Content = Properties.Resources.START2_TEXT;
                }
                else
                {
                    btnStart.Visibility = Visibility.Visible;
                    btnStart.Content = Properties.Resources.START_TEXT;
                }
                isCheckFailure = false;
                MP.networkPage.isConnectionEnable = true;
            }
        }

        /// <summary>
        /// 印刷メニュークリック
        /// </summary>
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
        }

        #endregion


        #region Event(s)

        /// <summary>
        /// ページの初回の初期化フェーズ完了時発生
        /// </summary>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // The splash grid is 30 units shorter than the page height.
            gridPageS.Height = MP.PageHeight - 30;
            gridPageS.Width = MP.PageWidth;
        }

        #region Event(s) - MouseDown/Up

        /// <summary>
        /// ロゴマウス左ボタンダウン
        /// </summary>
        private void imgLogo_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // When IsDegitizer is true, mouse events are ignored so the press is timed only by the
            // stylus handlers; WPF also raises mouse events promoted from stylus input, which
            // would otherwise be handled a second time.
            if (MP.IsDegitizer) return;
            imgLogo_Down();
        }

        /// <summary>
        /// ロゴマウス左ボタンアップ
        /// </summary>
        private void imgLogo_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (MP.IsDegitizer) return;
            imgLogo_Up();
        }

        /// <summary>
        /// ロゴスタイラスダウン
        /// </summary>
        private void imgLogo_StylusDown(object sender, StylusDownEventArgs e)
        {
            imgLogo_Down();
        }

        /// <summary>
        /// ロゴスタイラスアップ
        /// </summary>
        private void imgLogo_StylusUp(object sender, StylusEventArgs e)
        {
            imgLogo_Up();
        }

        private void imgLogo_MouseLeave(object sender, MouseEventArgs e)
        {
            this.Refresh();
        }

        #endregion

        /// <summary>
        /// Easyボタンクリック
        /// </summary>
        private void btnEasySetting_Click(object sender, RoutedEventArgs e)
        {
            // Environment.Exit ends the process, so the navigation below is not reached after a
            // failed check.
            if (isCheckFailure)
            {
                Environment.Exit(0);
            }
            // When GetEPW returns no password, the first step page opens directly; otherwise the
            // password page opens with the first step page set as its next page.
            if (string.IsNullOrWhiteSpace(Utility.GetEPW()))
            {
                this.NavigationService.Navigate(MP.naviFirstStepPage);
            }
            else
            {
                MP.passwordInputPage.SetNextPage(MP.naviFirstStepPage);
                this.NavigationService.Navigate(MP.passwordInputPage);
            }
        }
        #endregion
    }
}
