/*
 * Lets the user set the third and fourth octets of a 192.168.x.y controller address, test the
 * connection to it, or scan that subnet for a reachable unit. The two text-box handlers write the
 * octets into MainWindow.settings and push the address to MainWindow.lcObj, while the static
 * networkInfo object is bound to the address grid. Two BackgroundWorkers run the slow network
 * work: one runs a single connection test, the other runs the host scan and can be cancelled. Both
 * finish through GetConfiguration, which sets isConnectionEnable and re-enables the title and
 * control grids. Holding the AUTO button for at least one second switches the scan to list every
 * reachable host in cbAddrList, and picking an entry there starts a connection test.
 */
using NORDERIX.MILCOSComm;
using NORDERIX.MILCOSUserControlLibrary;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// NetworkPage.xaml の相互作用ロジック
    /// </summary>
    partial class NetworkPage : BasePage
    {
        // 非同期実行用BackgroundWorker
        private BackgroundWorker _backgroundWorker;
        // 非同期実行用BackgroundWorker
        private BackgroundWorker _backgroundWorkerForAutoGet;
        // clicked時のDateTime取得
        private DateTime clickedDateTime = DateTime.Now;
        // 繋がっているホストアドレスをすべて取得するかどうか
        private bool isAutoGetAllIPAddr;

        // 接続テスト用のタイムアウト
        private const int TRY_CONNECT_TIMEOUT = 4000;
        // AUTO取得用のタイムアウト
        private const int AUTO_GET_TIMEOUT = 250;
        // 接続テスト待ち時間
        private const int CONNECT_TEST_WAIT = 5000;
        // 接続のテスト時間
        private DateTime connectTestDt = DateTime.Now;

        // 現在接続されているIPに対して、何からの操作ができるかどうか
        public bool isConnectionEnable { get; set; }        // 同一クラス内から変更あり
        // 通信確認ウインドウ／非通信確認ウインドウの表示時間閾値
        private static readonly TimeSpan thresholdTS = new TimeSpan(0, 0, 1);
        // IPアドレス入力用保持静的フィールド
        private static NetworkInfo networkInfo = null;

        #region tbIpAddr2_TextChanged
        // tbIpAddr2 に対するイベントハンドラ
        private void tbIpAddr2_TextChanged(object sender, TextChangedEventArgs e)
        {
            //　ウィンドウがロードしていない場合は処理しない
            if (!IsLoaded || MainWindow.lcObj == null)
            {
                // Skip changes made during XAML initialization or before the controller object
                // exists, so nothing is pushed to lcObj too early.
                return;
            }
            TextBox tb = sender as TextBox;
            if (tb == null)
            {
                return;
            }
            int val = 0;
            bool result = int.TryParse(tb.Text, out val);
            if (result == false)
            {
                return;
            }
            // Out-of-range or non-numeric text leaves the stored octet unchanged; the binding's
            // validation rule marks the box separately.
            if (val < 0 || val > 255)                   // 0 から 255 までの範囲でなければならない
            {
                return;
            }
            MainWindow.settings.NETWORK_ADDR = (byte)val;       // ネットワーク部分アドレス更新
            // The first two octets are fixed at 192.168; only the two stored octets vary.
            MainWindow.lcObj.SetIPAddress(192, 168, MainWindow.settings.NETWORK_ADDR, MainWindow.settings.HOST_ADDR);
        }
        #endregion

        #region tbIpAddr3_TextChanged
        /// <summary>
        /// tbIpAddr3 に対するイベントハンドラ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbIpAddr3_TextChanged(object sender, TextChangedEventArgs e)
        {
            //　ウィンドウがロードしていない場合は処理しない
            if (!IsLoaded || MainWindow.lcObj == null)
            {
                return;
            }
            TextBox tb = sender as TextBox;
            if (tb == null)
            {
                return;
            }
            int val = 0;
            bool result = int.TryParse(tb.Text, out val);
            if (result == false)
            {
                return;
            }
            // The host octet excludes 0 and 255, so for example 0 or 255 is ignored while 1 to 254
            // is stored.
            if (val <= 0 || val >= 255)                 // 1 から 254 までの範囲でなければならない
            {
                return;
            }
            // A new host address invalidates the earlier successful connection, so the title and
            // control grids are locked until another test succeeds. Retyping the same value keeps
            // them as they are.
            if (val != MainWindow.settings.HOST_ADDR)
            {
                MainWindow.settings.HOST_ADDR = (byte)val;      // ホスト部分アドレス更新
                gridTitle.IsEnabled = false;
                gridControl.IsEnabled = false;
            }
            // Called even when the value is unchanged, so the controller object always matches the
            // text box after valid input.
            MainWindow.lcObj.SetIPAddress(192, 168, MainWindow.settings.NETWORK_ADDR, MainWindow.settings.HOST_ADDR);
        }
        #endregion

        #region プロパティとコンストラクタ
        /// <summary>
        /// NetworkPage コンストラクタ
        /// </summary>
        public NetworkPage()
        {
            InitializeComponent();

            // SetText and AddValidationRule both touch named controls, so they must run after
            // InitializeComponent.
            this.SetText();
            this.AddValidationRule();
            progressConnect.Visibility = Visibility.Hidden;
            // Operations start locked; only a successful test or scan followed by GetConfiguration
            // sets this flag to true.
            isConnectionEnable = false;
            spAddrList.Visibility = Visibility.Hidden;

            try
            {
                // IPアドレスバインディング
                networkInfo = new NetworkInfo();
                // The static networkInfo is replaced by each new page instance and seeded from the
                // saved settings, so the text boxes first show the stored address.
                networkInfo.IPAddr2 = MainWindow.settings.NETWORK_ADDR;
                networkInfo.IPAddr3 = MainWindow.settings.HOST_ADDR;
                gridAddr.DataContext = networkInfo;

                // バッググランドワーカーを設定
                _backgroundWorker = new BackgroundWorker()
                {
                    WorkerSupportsCancellation = false,
                    WorkerReportsProgress = true
                };
                // The connection-test worker does not support cancellation; only the auto-get
                // worker below accepts CancelAsync.
                _backgroundWorker.DoWork += _backgroundWorker_DoWork;
                _backgroundWorker.RunWorkerCompleted += _backgroundWorker_RunWorkerCompleted;
                // バッググランドワーカーを設定
                _backgroundWorkerForAutoGet = new BackgroundWorker()
                {
                    WorkerSupportsCancellation = true,
                    WorkerReportsProgress = true
                };
                _backgroundWorkerForAutoGet.DoWork += _backgroundWorkerForAutoGet_DoWork;
                _backgroundWorkerForAutoGet.RunWorkerCompleted += _backgroundWorkerForAutoGet_RunWorkerCompleted;
            }
            catch (Exception ex)
            {
                // Any exception during binding or worker setup is passed to Utility.Unuse, and
                // construction continues.
                Utility.Unuse(ex);
            }
        }
        #endregion

        #region AddValidationRule
        /// <summary>
        /// AddValidationRule : Validation規則を追加する処理
        /// </summary>
        private void AddValidationRule()
        {
            ValidationRule rule = null;
            // アドレスの範囲制限
            rule = new TextToByteValidationRule();
            // The rules are attached to the existing XAML bindings of the two text boxes, so
            // GetBinding depends on those boxes having a Text binding.
            BindingOperations.GetBinding(tbIpAddr2, TextBox.TextProperty).ValidationRules.Add(rule);
            rule = new TextToByteValidationRule(254, 1);
            BindingOperations.GetBinding(tbIpAddr3, TextBox.TextProperty).ValidationRules.Add(rule);
        }
        #endregion

        #region SetText
        /// <summary>
        /// 表示文字セット
        /// </summary>
        protected override void SetText()
        {
            // 全面
            lblTitle.Content = Properties.Resources.NETWORK_SETTING_TEXT;
            lblControl1.Content = Properties.Resources.NORMAL_SCENE_TEXT;
            lblControl2.Content = Properties.Resources.DIMMING_CONTROL_TEXT;
            lblControl3.Content = Properties.Resources.POWER_TREND_TEXT;
            lblControl4.Content = Properties.Resources.SETTING_TEXT;
            btnBack.Content = Properties.Resources.BACK_TEXT;
            // 左上
            lblAutoGet.Content = Properties.Resources.AUTO_GET_TEXT;
            lblConnectTest.Content = Properties.Resources.CONNECT_TEST_TEXT;
            // 前面
            lblWLAN.Content = Properties.Resources.CONNECT_WLAN_TEXT;
            lblIpAddr.Content = NORDERIX.MILCOSComm.Properties.Resources.IP_ADDR_TEXT;
            lblAddrList.Content = Properties.Resources.HOST_ADDRESS_LIST_TEXT;
            // メニュー：印刷
            miPrint.Header = Properties.Resources.PRINT_TEXT;
            // ツール画面
            tooltipIPAddr.Content = Properties.Resources.TOOLTIP_IP_ADDR_TEXT;
            // ツール画面のイベントハンドラ登録
            tooltipList = new List<ToolTip>(){
                tooltipIPAddr
            };
            // Each tooltip in tooltipList gets the shared whenToolTipOpened handler.
            foreach (var tooltip in tooltipList)
            {
                tooltip.Opened += whenToolTipOpened;
            }
        }
        #endregion

        #region BackgroundWorkerを使った接続テスト
        /// <summary>
        /// 接続
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConnect_Click(object sender, RoutedEventArgs e)
        {
            // デモンストレーションモードの場合はリターン
            if (CommonDef.isDemoModeFlag)
            {
                // In demonstration mode no network test is started.
                return;
            }
            // 多重操作防止
            if (_backgroundWorker.IsBusy)
            {
                // A second click while a test is running is ignored instead of starting a second
                // test.
                return;
            }
            // 非同期スレッドの実行
            _backgroundWorker.RunWorkerAsync();
        }
        /// <summary>
        /// Pageロードイベントハンドラー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Address entry and both action buttons are re-enabled whenever the page is shown, but
            // the title and control grids follow isConnectionEnable. As a result, they stay locked
            // until a test or scan has succeeded.
            gridAddr.IsEnabled = true;
            spConnect.IsEnabled = true;
            spAutoGet.IsEnabled = true;
            if (isConnectionEnable)
            {
                gridTitle.IsEnabled = true;
                gridControl.IsEnabled = true;
            }
            else
            {
                gridTitle.IsEnabled = false;
                gridControl.IsEnabled = false;
            }
        }

        /// <summary>
        /// _backgroundWorker_DoWork : BackgroundWorkerDoWorkイベントハンドラー
        /// </summary>
        /// <remarks>
        /// 非同期的に操作(並列処理)
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if (!(sender is BackgroundWorker))
            {
                return;
            }
            // The persistent connection is closed before testing, and the page stays
            // non-operational until the whole sequence succeeds.
            Utility.IfPersistentConnectionIsOpenedThenClose();
            isConnectionEnable = false;

            // ネットワークアドレスの取得
            byte netAddr;
            byte hostAddr;
            // If Utility.CheckConnectedNetworkValid fails, the worker returns at once, with no
            // progress bar, no message and no control changes.
            if (!Utility.CheckConnectedNetworkValid(out netAddr, out hostAddr))
            {
                return;
            }
            // プログレスの表示
            DispatchProgressVisibility(true);
            // 別スレッドからコントロールを操作するため Dispatcher.Invoke を使う
            this.Dispatcher.Invoke(() =>
            {
                gridTitle.IsEnabled = false;
                gridControl.IsEnabled = false;
                gridAddr.IsEnabled = false;
                spConnect.IsEnabled = false;
                spAutoGet.IsEnabled = false;

            });
            // LAN変換ユニットへ接続
            bool result = MainWindow.lcObj.TryConnect(TRY_CONNECT_TIMEOUT);
            // 通信OK？
            if (result)
            {
                byte[] firmVerion, hardVersion,altername;
                // Successive version reads are spaced at least CONNECT_TEST_WAIT apart. For
                // example, if the previous test ended 1200 ms ago, the thread sleeps 5000 - 1200 =
                // 3800 ms. connectTestDt starts at page construction, so a test soon after opening
                // the page also waits.
                TimeSpan ts = DateTime.Now - this.connectTestDt;
                if (ts.TotalMilliseconds < CONNECT_TEST_WAIT)
                {
                    System.Threading.Thread.Sleep(CONNECT_TEST_WAIT - (int)ts.TotalMilliseconds);
                }
                this.connectTestDt = DateTime.Now;

                try
                {
                    // The persistent connection is reopened before the version query. If the query
                    // throws, the error is shown, the connection is closed again, and
                    // _backgroundWorker_RunWorkerCompleted hides the progress bar and re-enables
                    // the controls.
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.GetVersionInfoFromWLANunit(out firmVerion, out hardVersion, out altername);
                }
                catch (Exception ex)
                {
                    Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                    Utility.IfPersistentConnectionIsOpenedThenClose();
                    return;
                }
            }
            // プログレスを非表示
            DispatchProgressVisibility(false);
            // スレッドをコントロール出来る
            this.Dispatcher.Invoke(() =>
            {
                // Send priority makes the re-enable run ahead of other queued dispatcher work
                // before the result message is shown.
                gridAddr.IsEnabled = true;
                spConnect.IsEnabled = true;
                spAutoGet.IsEnabled = true;
            }, System.Windows.Threading.DispatcherPriority.Send);
            // 失敗
            if (!result)
            {
                // A failed TryConnect ends here with isConnectionEnable still false and the title
                // and control grids still disabled.
                Utility.MessageBoxShow(Properties.Resources.CONNECT_FAILURE, UserMessageBox.MessageKind.ERROR);
                return;
            }
            // 成功したとき
            Utility.MessageBoxShow(Properties.Resources.CONNECT_SUCCESS, UserMessageBox.MessageKind.SUCCESS);
            // 通信ユニットコンフィグの取得
            if (GetConfiguration())
            {
                this.Dispatcher.Invoke(() =>
                {
                    gridTitle.IsEnabled = true;
                    gridControl.IsEnabled = true;
                });
                isConnectionEnable = true;
            }
        }

        /// <summary>
        /// _backgroundWorker_RunWorkerCompleted : BackgroundWorker_RunWorkerCompletedイベントハンドラー
        /// </summary>
        /// <remarks>
        /// 非同期処理が完了したときに呼ばれる。エラーになったときはメッセージを表示する。
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after either worker path ends, including early returns and
            // exceptions. It restores the progress bar and the address and button panels, so the
            // UI is never left locked.
            DispatchProgressVisibility(false);
            this.Dispatcher.Invoke(() =>
            {
                gridAddr.IsEnabled = true;
                spConnect.IsEnabled = true;
                spAutoGet.IsEnabled = true;
            });

            // 中止した場合
            if (e.Cancelled)
            {
                return;
            }
            // Exceptions thrown inside _backgroundWorker_DoWork arrive here through e.Error and
            // are shown as an error box.
            if (e.Error != null)
            {
                Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
                return;
            }
        }
        #endregion

        #region DispatchProgressVisibility
        /// <summary>
        /// DispatchProgressVisibility
        /// </summary>
        /// <param name="isVisible"></param>
        private void DispatchProgressVisibility(bool isVisible)
        {
            // Dispatcher.Invoke with Send priority blocks the caller until the progress bar has
            // changed, so the method works from a worker thread as well as from the UI thread.
            this.Dispatcher.Invoke(() =>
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
            }, System.Windows.Threading.DispatcherPriority.Send);
        }
        #endregion

        #region BackgroundWorkerを使ったAUTO取得
        /// <summary>
        /// AUTO取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAutoGet_Click(object sender, RoutedEventArgs e)
        {
            //	デモンストレーションモードの場合はリターン
            if (CommonDef.isDemoModeFlag)
            {
                // The click has already toggled the button on, so demonstration mode switches it
                // back off.
                btnAutoGet.IsChecked = false;
                return;
            }
            // Checked means start a scan; unchecked or indeterminate falls through to CancelAsync
            // and stops a running scan.
            if (btnAutoGet.IsChecked.HasValue)
            {
                // Checkedだったら処理スタート
                if (btnAutoGet.IsChecked.Value)
                {
                    // 多重操作防止
                    if (_backgroundWorkerForAutoGet.IsBusy)
                    {
                        // If a scan is already running, the check is undone instead of starting a
                        // second run.
                        btnAutoGet.IsChecked = false;
                        return;
                    }
                    // 非同期スレッドの実行
                    _backgroundWorkerForAutoGet.RunWorkerAsync();
                    return;
                }
            }

            // Sets CancellationPending, which GetConnectableHostAddr polls before each candidate
            // address.
            _backgroundWorkerForAutoGet.CancelAsync();
        }
        private void _backgroundWorkerForAutoGet_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            if (worker == null)
            {
                return;
            }
            // The page stays non-operational during the scan, because the scan moves the
            // controller object away from the earlier address.
            isConnectionEnable = false;

            // ネットワーク部分アドレスを取得
            byte netAddr;
            byte hostAddr;
            if (!Utility.CheckConnectedNetworkValid(out netAddr, out hostAddr))
            {
                return;
            }

            DispatchProgressVisibility(true);
            // 別スレッドからgridにアクセスするためDispatcherを挟む。
            this.Dispatcher.Invoke(() =>
            {
                gridTitle.IsEnabled = false;
                gridControl.IsEnabled = false;
                gridAddr.IsEnabled = false;
                // spAutoGet stays enabled here, unlike in the connection test, so the AUTO button
                // can still be pressed to cancel.
                spConnect.IsEnabled = false;
            });

            // ネットワークアドレス(部分)初期化
            string networkAddrStr = string.Format("{0}.{1}.{2}.", 192, 168, netAddr);
            // 表示更新
            networkInfo.IPAddr2 = netAddr;
            // 接続可能なホストアドレスを探索
            byte tmpHostAddr = GetConnectableHostAddr(hostAddr, networkAddrStr, worker);
            // 中止した場合
            if (worker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            DispatchProgressVisibility(false);
            // 別スレッドからgridにアクセスするためDispatcherを挟む。
            this.Dispatcher.Invoke(() =>
            {
                gridAddr.IsEnabled = true;
                spConnect.IsEnabled = true;
                btnAutoGet.IsChecked = false;
            }, System.Windows.Threading.DispatcherPriority.Send);

            // 255 is the no-result value from GetConnectableHostAddr, in both single and full-list
            // mode.
            if (tmpHostAddr == 255)
            {
                Utility.MessageBoxShow(Properties.Resources.AUTO_GET_FAILURE, UserMessageBox.MessageKind.ERROR);
                return;
            }
            // In full-list mode the first address found is shown; for example, if hosts 5 and 12
            // answered, IPAddr3 becomes 5. In single mode the address that answered is used.
            networkInfo.IPAddr3 = isAutoGetAllIPAddr ? this.Dispatcher.Invoke(() => (byte)cbAddrList.Items[0]) : tmpHostAddr;
            // A full-list scan stops here without reading the configuration; choosing an entry in
            // cbAddrList then starts a connection test for it.
            if (isAutoGetAllIPAddr)
            {
                Utility.MessageBoxShow(Properties.Resources.AUTO_MULTI_GET_SUCCESS, UserMessageBox.MessageKind.SUCCESS);
                return;
            }
            Utility.MessageBoxShow(Properties.Resources.AUTO_GET_SUCCESS, UserMessageBox.MessageKind.SUCCESS);
            // Sets both octets again after the scan loop has stepped IPAddr3 through the range, so
            // the bound boxes show the address that was found.
            networkInfo.IPAddr2 = netAddr;
            networkInfo.IPAddr3 = tmpHostAddr;
            if (GetConfiguration())
            {
                this.Dispatcher.Invoke(() =>
                {
                    gridTitle.IsEnabled = true;
                    gridControl.IsEnabled = true;
                });
                isConnectionEnable = true;
            }
        }

        /// <summary>
        /// Returns true when the page may be used. This happens when the configuration was already
        /// read, when Utility.GetConfig returns any status other than NETWORK_ERROR, or on
        /// CONFIG_ERROR after redirecting to the setting page. It returns false only on
        /// NETWORK_ERROR.
        /// </summary>
        private bool GetConfiguration()
        {
            // フラグが立っていたら、リターン（すでに、WLAN変換ユニットから読んでいる。）
            if (CommonDef.isConfigUpdated)
            {
                // CommonDef.isConfigUpdated short-circuits the read, so repeated tests do not
                // fetch the configuration again.
                return true;
            }

            DispatchProgressVisibility(true);
            NORDERIX.MILCOSComm.LightingControl.CONTROLLER_MONITOR_STATUS result = Utility.GetConfig();
            DispatchProgressVisibility(false);
            switch (result)
            {
                // 中継機との通信エラー
                case NORDERIX.MILCOSComm.LightingControl.CONTROLLER_MONITOR_STATUS.NETWORK_ERROR:
                    // On a relay network error, the persistent connection is closed and the page
                    // is locked again.
                    Utility.IfPersistentConnectionIsOpenedThenClose();
                    isConnectionEnable = false;
                    Utility.MessageBoxShow(Properties.Resources.CONNECT_FAILURE, UserMessageBox.MessageKind.ERROR);
                    return false;
                // コンフィグレーションデータと通信のエラー
                case NORDERIX.MILCOSComm.LightingControl.CONTROLLER_MONITOR_STATUS.CONFIG_ERROR:
                    Utility.MessageBoxShow(Properties.Resources.CONFIGURATION_ERROR_MESSAGE, UserMessageBox.MessageKind.ERROR);
                    // A configuration error still counts as connected. The setting page opens with
                    // its buttons disabled except the configuration-update button, so the user can
                    // resend the configuration.
                    isConnectionEnable = true;
                    this.Dispatcher.Invoke(() =>
                    {
                        // システム強制アップデートボタンは不活性に
                        MP.settingPage.ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false);
                        // システム強制アップデートデータの更新
                        NavigationService.Navigate(MP.settingPage);
                    });
                    return true;
            }
            // Any other status counts as success.
            isConnectionEnable = true;
            return true;
        }

        /// <summary>
        /// 接続可能ホストアドレスの取得
        /// </summary>
        /// <param name="localHostAddr">現在表示しているホストアドレス</param>
        /// <param name="networkAddrStr">ネットワーク部分アドレス</param>
        /// <param name="worker">処理を実行しているスレッド／スレッドを中断するため</param>
        /// <returns></returns>
        private byte GetConnectableHostAddr(byte localHostAddr, string networkAddrStr,
            BackgroundWorker worker)
        {
            // Clears any list left by an earlier full scan, since the full-mode result depends on
            // the list count.
            this.Dispatcher.Invoke(() => { cbAddrList.Items.Clear(); });
            // Candidates run from 1 up to 254, and the bound IPAddr3 doubles as the loop counter,
            // so the text box follows the scan.
            networkInfo.IPAddr3 = 1;
            while (networkInfo.IPAddr3 < 255)
            {
                // 元のホストアドレスは省く
                if (networkInfo.IPAddr3 != localHostAddr)
                {
                    // 中止を実行している場合はリターン
                    if (worker.CancellationPending)
                    {
                        // Returns the current candidate when cancelled; the caller checks
                        // CancellationPending and ignores this value.
                        return networkInfo.IPAddr3;
                    }
                    MainWindow.lcObj.SetIPAddress(192, 168, networkInfo.IPAddr2, networkInfo.IPAddr3);
                    // 接続可能なホストアドレスを表示
                    if (MainWindow.lcObj.TryConnect(AUTO_GET_TIMEOUT))
                    {
                        bool isVersionRead = true;
                        // A host that accepts the connection but fails the version read is not
                        // counted, and scanning continues with the next address.
                        try
                        {
                            Utility.IfPersistentConnectionIsClosedThenOpen();
                            // バージョン情報を取得
                            byte[] firmVersion, hardVersion,altername;
                            MainWindow.lcObj.GetVersionInfoFromWLANunit(out firmVersion, out hardVersion, out altername);
                        }
                        catch
                        {
                            isVersionRead = false;
                        }
                        if (isVersionRead)
                        {
                            // 全件取得ではない場合は探索終了
                            if (!isAutoGetAllIPAddr)
                            {
                                // Single mode stops at the first unit that answers the version
                                // query, leaving IPAddr3 on that address.
                                break;
                            }
                            // キャンセル無し：接続可能なホストアドレスを表示
                            this.Dispatcher.Invoke(() =>
                            {
                                // The value is added as a byte, which cbAddrList_SelectionChanged
                                // and the auto-get worker cast back with (byte).
                                cbAddrList.Items.Add(networkInfo.IPAddr3);
                            });
                        }
                    }
                }
                // Once 254 is passed, IPAddr3 reaches 255 and the loop ends.
                networkInfo.IPAddr3++;
            }
            // 全件取得
            if (isAutoGetAllIPAddr)
            {
                // 1件も見つからなかったら失敗とみなす
                int addrCount = this.Dispatcher.Invoke(() => cbAddrList.Items.Count);
                if (addrCount == 0)
                {
                    // In full mode the real results live in cbAddrList: 255 means none was found,
                    // and 0 means at least one was.
                    return 255;
                }
                return 0;
            }
            // In single mode this is the address that answered, or 255 if the loop ran through
            // every candidate without a hit.
            return networkInfo.IPAddr3;
        }

        /// <summary>
        /// _backgroundWorkerForAutoGet_RunWorkerCompleted : BackgroundWorker_RunWorkerCompletedイベントハンドラー
        /// </summary>
        /// <remarks>
        /// 非同期処理が完了したときに呼ばれる。エラーになったときはメッセージを表示する。
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _backgroundWorkerForAutoGet_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs after every auto-get run, including cancelled ones and ones whose DoWork
            // returned early. It unchecks the button, so the label returns to the AUTO text
            // through btnAutoGet_Unchecked.
            DispatchProgressVisibility(false);
            // ボタン挙動の表示設定
            this.Dispatcher.Invoke(() =>
            {
                gridAddr.IsEnabled = true;
                spConnect.IsEnabled = true;
                btnAutoGet.IsChecked = false;
            });
            // 中止した場合
            if (e.Cancelled)
            {
                return;
            }
            if (e.Error != null)
            {
                Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
                return;
            }
        }
        #endregion
        #region その他処理

        /// <summary>
        /// AUTO Getボタン　チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAutoGet_Checked(object sender, RoutedEventArgs e)
        {
            // While a scan is running, the label shows the stop text, because pressing the checked
            // button cancels it.
            lblAutoGet.Content = Properties.Resources.AUTO_GET_STOP_TEXT;
        }
        /// <summary>
        /// AUTO Getボタン　非チェック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAutoGet_Unchecked(object sender, RoutedEventArgs e)
        {
            lblAutoGet.Content = Properties.Resources.AUTO_GET_TEXT;
        }

        #region DispatchChangeSendRecvingVisibility / ChangeSendRecvingVisibility
        /// <summary>
        /// DispatchChangeSendRecvingVisibility
        /// </summary>
        /// <param name="isVisible">表示ならば真</param>
        private void DispatchChangeSendRecvingVisibility(bool isVisible)
        {
            // Marshals ChangeSendRecvingVisibility onto the UI thread for callers on worker
            // threads.
            this.Dispatcher.Invoke(() =>
            {
                ChangeSendRecvingVisibility(isVisible);
            });
        }
        /// <summary>
        /// ChangeSendRecvingVisibility
        /// </summary>
        /// <param name="isVisible">表示ならば真</param>
        private void ChangeSendRecvingVisibility(bool isVisible)
        {
            // While the sending layer is shown, the title and core grids are disabled through
            // Utility.ChangeEnableDisable, and both are re-enabled when it is hidden.
            if (isVisible)
            {
                // タイトル部分は不活性
                Utility.ChangeEnableDisable(gridTitle, false);
                // コア部分は不活性
                Utility.ChangeEnableDisable(gridCore, false);
                // Sending... レイヤーを表示
                gridSendRecving.Visibility = Visibility.Visible;
            }
            else
            {
                // タイトル部分は活性
                Utility.ChangeEnableDisable(gridTitle, true);
                // コア部分は活性
                Utility.ChangeEnableDisable(gridCore, true);
                // Sending... レイヤーを非表示
                gridSendRecving.Visibility = Visibility.Hidden;
            }
        }
        #endregion
        #region btnAutoGet_PreviewMouse / Stylus

        /// <summary>
        /// btnAutoGet_PreviewMouseLeftButtonDown : ボタンマウスダウン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAutoGet_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // タッチパネルのときは処理スキップ
            if (MP.IsDegitizer)
            {
                // When MP.IsDegitizer is set, the stylus preview handlers below call
                // btnAutoGetDown instead, so the mouse path returns here.
                return;
            }
            btnAutoGetDown(sender);
        }

        /// <summary>
        /// btnAutoGet_PreviewMouseLeftButtonUp : ボタンマウスアップ
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAutoGet_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // タッチパネルのときは処理スキップ
            if (MP.IsDegitizer)
            {
                return;
            }
            btnAutoGetUp(sender);
        }

        /// <summary>
        /// Stylus presses share the press-timing logic with the mouse handlers.
        /// </summary>
        private void btnAutoGet_PreviewStylusDown(object sender, StylusDownEventArgs e)
        {
            btnAutoGetDown(sender);
        }

        private void btnAutoGet_PreviewStylusUp(object sender, StylusEventArgs e)
        {
            btnAutoGetUp(sender);
        }

        /// <summary>
        /// btnAutoGetDown
        /// </summary>
        /// <param name="sender"></param>
        private void btnAutoGetDown(object sender)
        {
            // Preview events run before the toggle button handles the click, so IsChecked here
            // still shows the state from before this press.
            ToggleButton btn = sender as ToggleButton;
            if (btn == null)
            {
                return;
            }

            // ドロップダウン部分を非表示
            spAddrList.Visibility = Visibility.Hidden;

            // IsChecked が true(中止中)の場合は処理スキップ
            if (btn.IsChecked.HasValue)
            {
                if (btn.IsChecked.Value)
                {
                    // Pressing a running scan's button only cancels it, so no press time is
                    // recorded.
                    return;
                }
            }
            // clickしたdatetimeを取得
            clickedDateTime = DateTime.Now;
        }

        /// <summary>
        /// btnAutoGetUp
        /// </summary>
        /// <param name="sender"></param>
        private void btnAutoGetUp(object sender)
        {
            // This runs before the Click handler, so isAutoGetAllIPAddr is set before
            // btnAutoGet_Click starts the worker.
            ToggleButton btn = sender as ToggleButton;
            if (btn == null)
            {
                return;
            }
            // IsChecked が true の場合は処理スキップ
            if (btn.IsChecked.HasValue)
            {
                if (btn.IsChecked.Value)
                {
                    return;
                }
            }

            // 取得フラグの初期化
            isAutoGetAllIPAddr = false;
            // For example, a 0.3 s hold is under thresholdTS (1 s) and gives a single-host scan,
            // while a 1.4 s hold enables the full list.
            TimeSpan ts = DateTime.Now - clickedDateTime;
            // 規定の時間より短い場合はそのまま
            if (ts < thresholdTS)
            {
                return;
            }

            // 取得全件フラグを立てる
            isAutoGetAllIPAddr = true;

            // ドロップダウン部分を表示
            spAddrList.Visibility = Visibility.Visible;
        }
        #endregion

        #region cbAddrList_SelectionChanged
        /// <summary>
        /// cbAddrList_SelectionChanged
        /// </summary>
        /// <remarks>
        /// 選択されたときに処理を走らせる。
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbAddrList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 選択される前に初期化が走った場合は処理を走らせない
            if (!this.IsLoaded)
            {
                // Items added or cleared before the page has loaded do not trigger a connection.
                return;
            }
            System.Collections.IList ilist = e.AddedItems;
            // 何もされていない場合はリターン
            if (ilist == null || ilist.Count == 0)
            {
                // Clearing the list in GetConnectableHostAddr raises this event with no added
                // item, which this check ignores.
                return;
            }
            // 選択された値の取得
            byte val = (byte)ilist[0];
            // プロパティにセット
            networkInfo.IPAddr3 = val;
            // Connect ボタンを押したかのように動作
            btnConnect.RaiseEvent(new RoutedEventArgs(Button.ClickEvent));
        }

        #endregion

        #region Page_Initialized
        /// <summary>
        /// Page初期化(サイズ調整)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // The page grid is sized from the main window's page dimensions.
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }
        #endregion

        #region miPrint_Click
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // Prints the whole page grid, using the title label text as the print description.
            Utility.PrintVisual(this.gridPage, lblTitle.Content.ToString());
        }
        #endregion

        #endregion

    }
}
