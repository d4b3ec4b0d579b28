/*
 * Code-behind for a WPF page that edits one lighting controller's operation settings, split into
 * twelve setting kinds, each with its own grid, shown one at a time. Static fields hold the chosen
 * kind, the shared OperationInfo that serves as DataContext, the grid array and the contact
 * tables, so they outlive a single page instance. The constructor and Page_Loaded fill combos and
 * bind data. Selection handlers turn combo positions into OpeKind values and swap grids. Send and
 * receive requests run on a BackgroundWorker that hands the OperationInfo and kind to SendRecv and
 * redraws after a successful receive.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Navigation;
using NORDERIX.MILCOSComm;
using NORDERIX.MILCOSUserControlLibrary;
using Properties = EvbeVik.Properties;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    ///     operationsettingpage xaml interaction logic
    /// </summary>
    internal partial class OperationSettingPage : BasePage
    {        
        //--------クラス内部定義--------//
        #region 列挙体

        // 動作設定項目
        public enum OpeKind
        {
            /// <summary>
            /// Values run from 0 to 11 and are used as indexes. gridOperations[(int)kind] picks the
            /// grid, and for controllers with both sensors the comboKind position equals the value.
            /// Reordering or inserting members would shift every grid index, every combo position
            /// and the -1 and -3 adjustments in SetOperationKind and SetComboKindSelectedIndex.
            /// </summary>
            DIMM_OUTPUT_MODE = 0,
            ILLUMI_SENSOR,
            ILLUMI_CONTROL,
            HUMAN_SENSOR,
            CONTACT_FUNCTION,
            RATED_POWER,
            POWER_RESTORING,
            DIMMING_SIGNAL,
            DATE_TIME,
            ADDRESS_GROUP,
            ALERT_DISPLAY,
            OTHER,
        };

        #endregion

        #region フィールド

        /// <summary>
        /// Holds the highest valid gridOperations index. With twelve grids, SetGridOperations
        /// stores 11, the index of OTHER. The getter is public and the setter private.
        /// </summary>
        public static int OperationKindNum { get; private set; }

        //--------クラス内部宣言--------//
        private static OpeKind operationKind = OpeKind.DIMM_OUTPUT_MODE;

        /// <summary>
        /// Created in the constructor only after a controller is found. Every button that starts a
        /// transfer checks IsBusy before RunWorkerAsync, because starting a worker that is already
        /// running throws InvalidOperationException.
        /// </summary>
        private BackgroundWorker _backgroundWorker;

        /// <summary>
        /// Instance flag set true at the end of Page_Loaded. It is separate from the static
        /// CommonDef.isConfigUpdated, which the address and group send handlers set to false.
        /// </summary>
        public bool isConfigUpdated;

        // 動作設定クラス
        private static OperationInfo operationInfo;

        // 動作設定用グリッド
        private static System.Windows.Controls.Grid[] gridOperations;

        // ContactInfoリスト
        private static List<ContactInfo>[] contactInfoData;

        // DataGridのエラー項目
        private static string[] errorStatuses;

        // Dimmerとカラーテンプの調光量の最小単位
        private const double sliderDimmerMinimumChange = 1.0;
        /// <summary>
        /// Step sizes for slider snapping: the dimmer rounds to whole units and the color slider to
        /// multiples of 10, both counted from the slider Minimum. Both go through Math.Round, which
        /// sends halves to the even neighbour, so a dimmer offset of 2.5 becomes 2 and 3.5 becomes
        /// 4.
        /// </summary>
        private const double sliderColorMinimumChange = 10.0;

        // 調光出力モード(未取得)
        private const int dimmerOutputModeUnknown = 255;

        #endregion

        //--------コンストラクタ, デストラクタ--------//
        #region public OperationSettingPage()

        public OperationSettingPage()
        {
            //--------処理--------//
            // XAMLで宣言されたパーツを初期化します。
            this.InitializeComponent();

            // テキストをローカライズします。
            this.SetText();

            // バリデーションルール追加
            this.AddValidationRule();
            
            // Only this block is guarded; InitializeComponent, SetText and AddValidationRule above
            // run unguarded. An exception in here is passed to Utility.Unuse and not rethrown, so
            // the page object is still created.
            try
            {
                // With no controller information, everything below is skipped on this instance:
                // the grid array, the combo items, the contact tables and the background worker
                // are not set up here.
                if (CGI.ControllerInfos == null || CGI.ControllerInfos.Count == 0)
                {
                    return;
                }
                // The first listed controller's number is looked up through GetControllerInfo. Its
                // OperationInfo seeds the first display, and Page_LoadedAdditional later rebinds
                // to whichever controller is selected.
                ControllerInfo controllerInfo = CGI.GetControllerInfo(CGI.ControllerInfos[0].No);
                if (controllerInfo == null)
                {
                    return;
                }

                // 動作設定用グリッド選定
                this.SetGridOperations();

                // 動作設定情報
                OperationSettingPage.operationInfo = controllerInfo.OperationInfo;
                // A positive UnlightingIllumi counts as on, so the label next to the toggle reads
                // ON; zero reads OFF. Only the label text changes here through
                // ChangeToggleButtonContent; this code sets no IsChecked value.
                if (OperationSettingPage.operationInfo.UnlightingIllumi > 0)
                {
                    this.ChangeToggleButtonContent(this.toggleHumanSenseIllumi, true);
                }
                else
                {
                    this.ChangeToggleButtonContent(this.toggleHumanSenseIllumi, false);
                }
                // DisplayDate is set as well so the calendar opens on the controller's month. The
                // hour and minute indexes equal the clock values, so a controller clock of 14:35
                // selects hour index 14 and minute index 35.
                dpDate.SelectedDate = dpDate.DisplayDate = OperationSettingPage.operationInfo.ControllerDateTime;
                DateTime time = OperationSettingPage.operationInfo.ControllerDateTime;
                utpTime.HourSelectedIndex = time.Hour;
                utpTime.MinuteSelectedIndex = time.Minute;

                // コンボボックス初期化
                this.comboDimmerOutputMode.Items.Clear();
                // The four output-mode texts are added in order 0 to 3, so each text's position in
                // the combo is its mode number.
                this.comboDimmerOutputMode.Items.Add(Properties.Resources.DIMMER_OUTPUT_MODE0_TEXT);
                this.comboDimmerOutputMode.Items.Add(Properties.Resources.DIMMER_OUTPUT_MODE1_TEXT);
                this.comboDimmerOutputMode.Items.Add(Properties.Resources.DIMMER_OUTPUT_MODE2_TEXT);
                this.comboDimmerOutputMode.Items.Add(Properties.Resources.DIMMER_OUTPUT_MODE3_TEXT);

                // Both contact combos are cleared and then receive the same seven mode texts, 0 to
                // 6, added in pairs so that the same index means the same mode in either combo.
                this.comboContactMode1.Items.Clear();
                this.comboContactMode2.Items.Clear();
                this.comboContactMode1.Items.Add(Properties.Resources.CONTACT_MODE_0_TEXT);
                this.comboContactMode2.Items.Add(Properties.Resources.CONTACT_MODE_0_TEXT);
                this.comboContactMode1.Items.Add(Properties.Resources.CONTACT_MODE_1_TEXT);
                this.comboContactMode2.Items.Add(Properties.Resources.CONTACT_MODE_1_TEXT);
                this.comboContactMode1.Items.Add(Properties.Resources.CONTACT_MODE_2_TEXT);
                this.comboContactMode2.Items.Add(Properties.Resources.CONTACT_MODE_2_TEXT);
                this.comboContactMode1.Items.Add(Properties.Resources.CONTACT_MODE_3_TEXT);
                this.comboContactMode2.Items.Add(Properties.Resources.CONTACT_MODE_3_TEXT);
                this.comboContactMode1.Items.Add(Properties.Resources.CONTACT_MODE_4_TEXT);
                this.comboContactMode2.Items.Add(Properties.Resources.CONTACT_MODE_4_TEXT);
                this.comboContactMode1.Items.Add(Properties.Resources.CONTACT_MODE_5_TEXT);
                this.comboContactMode2.Items.Add(Properties.Resources.CONTACT_MODE_5_TEXT);
                this.comboContactMode1.Items.Add(Properties.Resources.CONTACT_MODE_6_TEXT);
                this.comboContactMode2.Items.Add(Properties.Resources.CONTACT_MODE_6_TEXT);
                
                // リレー合成(個別/合成)
                if (OperationSettingPage.operationInfo.IsContactCombination)
                {
                    // Combination mode shows the combined-contact grid and hides the individual
                    // one; the opposite otherwise. ChangeCombinationVisibility applies this choice
                    // again on every redraw.
                    this.gridContactIndividual.Visibility = Visibility.Hidden;
                    this.gridContactCombination.Visibility = Visibility.Visible;
                }
                else
                {
                    this.gridContactIndividual.Visibility = Visibility.Visible;
                    this.gridContactCombination.Visibility = Visibility.Hidden;
                }

                // DataGrid用ステータス文字列
                OperationSettingPage.errorStatuses = new string[]
                {
                    Properties.Resources.ERROR_STATUS0_TEXT,
                    Properties.Resources.ERROR_STATUS1_TEXT,
                    Properties.Resources.ERROR_STATUS2_TEXT,
                    Properties.Resources.ERROR_STATUS3_TEXT,
                    Properties.Resources.ERROR_STATUS4_TEXT,
                    Properties.Resources.ERROR_STATUS5_TEXT,
                    Properties.Resources.ERROR_STATUS6_TEXT,
                    Properties.Resources.ERROR_STATUS7_TEXT,
                    Properties.Resources.ERROR_STATUS8_TEXT,
                };

                // DataGrid初期化
                this.CreateDataGridData();

                // 送受信操作用バックグラウンドワーカー
                _backgroundWorker = new BackgroundWorker();
                // Cancellation is off, so CancelAsync cannot be used with this worker. DoWork runs
                // on a pool thread and touches controls only through Dispatcher.Invoke, while
                // RunWorkerCompleted runs back on the thread that started the worker.
                _backgroundWorker.WorkerSupportsCancellation = false;
                _backgroundWorker.WorkerReportsProgress = true;
                _backgroundWorker.DoWork += new DoWorkEventHandler(backgroundWorker_DoWork);
                _backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(backgroundWorker_RunWorkerCompleted);

                // 遅れ時間コンボ無効
                Utility.ChangeEnableDisable(gridVentilatorDelay1, false);
                // Both ventilator delay grids start disabled. comboContactMode_SelectionChanged
                // enables one only when that contact's mode is VENTI.
                Utility.ChangeEnableDisable(gridVentilatorDelay2, false);

                // 送受信操作中表示 非表示
                this.ChangeSendRecvingVisibility(false);

                // 種別コンボ指定
                this.CreateComboType(this.comboType, this.imageType);
                // In IR mode the power-trend button is collapsed and gridControl drops one column
                // so no gap remains. The controller picker is hidden and the type combo shown.
                // Outside IR mode the controller picker is shown and the type combo collapsed.
                if (MainWindow.IsIRMode)
                {
                    this.gridBtnTrend.Visibility = Visibility.Collapsed;
                    this.gridControl.Columns = this.gridControl.Columns - 1;
                    this.comboController.Visibility = Visibility.Collapsed;
                    this.gridType.Visibility = Visibility.Visible;
                }
                else
                {
                    this.comboController.Visibility = Visibility.Visible;
                    this.gridType.Visibility = Visibility.Collapsed;
                }
                // [暫定] ボタン非表示
                this.gridDimmerColorSensitivitySetting.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                Utility.Unuse(ex);
            }
        }

        #endregion

        #region 動作設定用グリッド

        // 動作設定用グリッド選定
        #region private void SetGridOperations()

        private void SetGridOperations()
        {
            // 動作設定用グリッドを配列へ格納
            gridOperations = new Grid[] {   gridOpeationKind00,
                                            gridOpeationKind01,
                                            gridOpeationKind02,
                                            gridOpeationKind03,
                                            gridOpeationKind04,
                                            gridOpeationKind05,
                                            gridOpeationKind06,
                                            gridOpeationKind07,
                                            gridOpeationKind08,
                                            gridOpeationKind09,
                                            gridOpeationKind10,
                                            gridOpeationKind11,};

            // すべての動作設定用グリッド, 非表示
            for (int cnt = 0; cnt < gridOperations.Length; cnt++)
            {
                // Every grid is collapsed first, so at most one is visible when the method ends.
                gridOperations[cnt].Visibility = Visibility.Collapsed;
            }

            // 選択された動作設定を表示
            if (!MainWindow.IsIRMode)
            {
                // operationKind is static, so a page created later opens on the kind last chosen.
                // In IR mode no grid is shown here; ChangeGridOperation shows one once a kind is
                // selected.
                gridOperations[(int)operationKind].Visibility = Visibility.Visible;
            }

            // Expanderヘッダー追加での拡張用
            OperationSettingPage.OperationKindNum = (gridOperations.Length - 1);
        }

        #endregion

        // 動作設定項目コンボボックス指定
        #region private void SetComboKindItems()

        private void SetComboKindItems()
        {
            // Rebuilds the kind list for the selected controller's type, so its length depends on
            // the type: 11 items for illuminance-sensor controllers, 12 for unknown or both-sensor
            // ones, and 9 for sensorless ones.
            this.comboKind.Items.Clear();

            List<String> comboKindItems = null;

            ControllerInfo ci = CGI.GetControllerInfo();
            if (ci == null)
            {
                // Without controller info the combo stays empty and operationKind is not adjusted.
                return;
            }

            ControllerInfo.CNTL_TYPE type = ci.CntlType;
            switch (type)
            {
                // OPERATION_KIND03, the HUMAN_SENSOR text, is left out of this list. Combo
                // positions from 3 upward are therefore one less than their OpeKind value, e.g.
                // CONTACT_FUNCTION (4) sits at position 3.
                case ControllerInfo.CNTL_TYPE.ILLUMI_SENSOR:
                    comboKindItems = new List<String>()
                    {
                        Properties.Resources.OPERATION_KIND00_TEXT,
                        Properties.Resources.OPERATION_KIND01_TEXT,
                        Properties.Resources.OPERATION_KIND02_TEXT,
                        Properties.Resources.OPERATION_KIND04_TEXT,
                        Properties.Resources.OPERATION_KIND05_TEXT,
                        Properties.Resources.OPERATION_KIND06_TEXT,
                        Properties.Resources.OPERATION_KIND07_TEXT,
                        Properties.Resources.OPERATION_KIND08_TEXT,
                        Properties.Resources.OPERATION_KIND09_TEXT,
                        Properties.Resources.OPERATION_KIND10_TEXT,
                        Properties.Resources.OPERATION_KIND11_TEXT,
                    };
                    // 人体センサー付用項目を選択できないようにする
                    if (OperationSettingPage.operationKind == OpeKind.HUMAN_SENSOR)
                    {
                        // A stored HUMAN_SENSOR kind has no item in this list, so it falls back to
                        // the first kind before SetComboKindSelectedIndex computes the position.
                        OperationSettingPage.operationKind = OpeKind.DIMM_OUTPUT_MODE;
                    }
                    break;

                // UNKNOWN is handled like a controller with both sensors: all twelve texts, with
                // combo position equal to the OpeKind value.
                case ControllerInfo.CNTL_TYPE.UNKNOWN:
                case ControllerInfo.CNTL_TYPE.ILLUMI_HUMAN_SENSOR:
                    comboKindItems = new List<String>()
                    {
                        Properties.Resources.OPERATION_KIND00_TEXT,
                        Properties.Resources.OPERATION_KIND01_TEXT,
                        Properties.Resources.OPERATION_KIND02_TEXT,
                        Properties.Resources.OPERATION_KIND03_TEXT,
                        Properties.Resources.OPERATION_KIND04_TEXT,
                        Properties.Resources.OPERATION_KIND05_TEXT,
                        Properties.Resources.OPERATION_KIND06_TEXT,
                        Properties.Resources.OPERATION_KIND07_TEXT,
                        Properties.Resources.OPERATION_KIND08_TEXT,
                        Properties.Resources.OPERATION_KIND09_TEXT,
                        Properties.Resources.OPERATION_KIND10_TEXT,
                        Properties.Resources.OPERATION_KIND11_TEXT,
                    };
                    break;

                // KIND01 to KIND03 are left out. Position 0 is DIMM_OUTPUT_MODE and positions 1 to
                // 8 stand for OpeKind values 4 to 11.
                case ControllerInfo.CNTL_TYPE.SENSORLESS:
                    comboKindItems = new List<String>()
                    {
                        Properties.Resources.OPERATION_KIND00_TEXT,
                        Properties.Resources.OPERATION_KIND04_TEXT,
                        Properties.Resources.OPERATION_KIND05_TEXT,
                        Properties.Resources.OPERATION_KIND06_TEXT,
                        Properties.Resources.OPERATION_KIND07_TEXT,
                        Properties.Resources.OPERATION_KIND08_TEXT,
                        Properties.Resources.OPERATION_KIND09_TEXT,
                        Properties.Resources.OPERATION_KIND10_TEXT,
                        Properties.Resources.OPERATION_KIND11_TEXT,
                    };

                    // センサー付用項目を選択できないようにする
                    if (OperationSettingPage.operationKind >= OpeKind.ILLUMI_CONTROL &&
                        OperationSettingPage.operationKind <= OpeKind.HUMAN_SENSOR)
                    {
                        // Kinds 2 (ILLUMI_CONTROL) and 3 (HUMAN_SENSOR) fall back to
                        // DIMM_OUTPUT_MODE because this list has no item for them.
                        OperationSettingPage.operationKind = OpeKind.DIMM_OUTPUT_MODE;
                    }
                    break;
            }

            // ComboBoxコンボ項目設定
            foreach (string kindStr in comboKindItems)
            {
                // Each text is wrapped in a centered ComboBoxItem. Item order follows the list
                // above, and SetOperationKind depends on that order when it turns a position back
                // into an OpeKind.
                var item = new ComboBoxItem();
                item.Content = kindStr;
                item.HorizontalContentAlignment = HorizontalAlignment.Center;
                this.comboKind.Items.Add(item);
            }

            // Called only after the items exist, since SelectedIndex can point only at items
            // already added.
            SetComboKindSelectedIndex();    // 表示項目に合わせて選択位置を指定
        }

        #endregion

        #endregion

        //DataGrid初期化
        #region private void CreateDataGridData()
        private void CreateDataGridData()
        {
            //--------処理--------//
            string strScene0 = Properties.Resources.SCENE_NAME0;
            // Scenes 1 to 3 are labelled by appending a digit to SCENE_TEXT; scene 0 has its own
            // resource text.
            string strScene1 = Properties.Resources.SCENE_TEXT + "1";
            string strScene2 = Properties.Resources.SCENE_TEXT + "2";
            string strScene3 = Properties.Resources.SCENE_TEXT + "3";

            // ContactInfo初期化
            contactInfoData = new List<ContactInfo>[]
            {
                // 【0】 正論理
                new List<ContactInfo> {
                    // contactInfoData holds four tables indexed by GetContactInfoNo. Tables 0 and
                    // 1 carry the two contacts in Item0 and Item1 and the scene in Item2; tables 2
                    // and 3 put the scene first. The negative-logic tables invert each ON and OFF,
                    // so the contact pair ON/ON means scene 0 there but scene 3 in the positive
                    // table.
                    new ContactInfo(){Item0 = "OFF", Item1 = "OFF", Item2 = strScene0},
                    new ContactInfo(){Item0 = "ON", Item1 = "OFF", Item2 = strScene1},
                    new ContactInfo(){Item0 = "OFF", Item1 = "ON", Item2 = strScene2},
                    new ContactInfo(){Item0 = "ON", Item1 = "ON", Item2 = strScene3},
                },

                // 【1】 負論理
                new List<ContactInfo> {
                    new ContactInfo(){Item0 = "ON", Item1 = "ON", Item2 = strScene0},
                    new ContactInfo(){Item0 = "OFF", Item1 = "ON", Item2 = strScene1},
                    new ContactInfo(){Item0 = "ON", Item1 = "OFF", Item2 = strScene2},
                    new ContactInfo(){Item0 = "OFF", Item1 = "OFF", Item2 = strScene3},
                },

                // 【2】 正論理(運転状態が先頭)
                new List<ContactInfo> {
                    new ContactInfo(){Item0 = strScene0, Item1 = "OFF", Item2 = "OFF"},
                    new ContactInfo(){Item0 = strScene1, Item1 = "ON", Item2 = "OFF"},
                    new ContactInfo(){Item0 = strScene2, Item1 = "OFF", Item2 = "ON"},
                    new ContactInfo(){Item0 = strScene3, Item1 = "ON", Item2 = "ON"},
                },

                // 【3】 負論理(運転状態が先頭)
                new List<ContactInfo> {
                    new ContactInfo(){Item0 = strScene0, Item1 = "ON", Item2 = "ON"},
                    new ContactInfo(){Item0 = strScene1, Item1 = "OFF", Item2 = "ON"},
                    new ContactInfo(){Item0 = strScene2, Item1 = "ON", Item2 = "OFF"},
                    new ContactInfo(){Item0 = strScene3, Item1 = "OFF", Item2 = "OFF"},
                },
            };
        }
        #endregion

        // バリデーションルール追加
        #region private void AddValidationRule()

        private void AddValidationRule()
        {
            // バリデーションルール
            ValidationRule rule = null;

            // 比率のバリデーションルール
            rule = new TextToUIntValidationRule(
                        max: 100, min: 0);
            // One 0–100 rule instance is shared by four boxes: balance rate, start dimming
            // correction, chattering and daylight correction. GetBinding returns null when Text
            // has no binding, so each of these boxes needs a Text binding or the chained call
            // throws.
            BindingOperations.GetBinding(this.tbBalanceRate, TextBox.TextProperty).ValidationRules.Add(rule);

            // 始動調光率補正のバリデーションルール
            BindingOperations.GetBinding(this.tbIniIllumiCorrectionDimmer, TextBox.TextProperty).ValidationRules.Add(rule);

            // ちらつき防止レベルのバリデーションルール
            BindingOperations.GetBinding(this.tbChattering, TextBox.TextProperty).ValidationRules.Add(rule);

            // 日光ランプ影響度のバリデーションルール
            BindingOperations.GetBinding(this.tbDaylightCorrection, TextBox.TextProperty).ValidationRules.Add(rule);

            // カラー温度のバリデーションルール
            rule = new TextToUIntDecaValidationRule(
                        max: 7000, min: 4000);
            // Deca rules take their range in displayed units. White color temperature accepts 4000
            // to 7000 here; the incandescent box below accepts 2000 to 4000.
            BindingOperations.GetBinding(this.tbWhiteColorTemp, TextBox.TextProperty).ValidationRules.Add(rule);

            // カラー温度のバリデーションルール
            rule = new TextToUIntDecaValidationRule(
                        max: 4000, min: 2000);
            BindingOperations.GetBinding(this.tbIncanColorTemp, TextBox.TextProperty).ValidationRules.Add(rule);

            // 光束のバリデーションルール
            rule = new TextToUIntDecaValidationRule(
                        max: 5000, min: 0);
            // One 0–5000 instance serves both luminous flux boxes.
            BindingOperations.GetBinding(this.tbWhiteLuminousFlux, TextBox.TextProperty).ValidationRules.Add(rule);
            BindingOperations.GetBinding(this.tbIncanLuminousFlux, TextBox.TextProperty).ValidationRules.Add(rule);

            // 照度ゆらぎのバリデーションルール
            rule = new TextToUIntDecaValidationRule(
                        max: 2550, min: 0);
            // The 0–2550 instance serves both illuminance variation boxes. Because rule is not
            // reassigned before them, both ventilator delay boxes below share it too.
            BindingOperations.GetBinding(this.tbIllumiVariation1, TextBox.TextProperty).ValidationRules.Add(rule);
            BindingOperations.GetBinding(this.tbIllumiVariation2, TextBox.TextProperty).ValidationRules.Add(rule);

            // 換気扇動作遅れ時間のバリデーションルール
            BindingOperations.GetBinding(this.tbVentilatorDelay1, TextBox.TextProperty).ValidationRules.Add(rule);
            BindingOperations.GetBinding(this.tbVentilatorDelay2, TextBox.TextProperty).ValidationRules.Add(rule);

            // 照度のバリデーションルール
            rule = new TextToUIntDecaValidationRule(
                        max: 5000, min: 0);
            // A fresh 0–5000 instance covers the initial and target illuminance boxes.
            BindingOperations.GetBinding(this.tbIniIllumi, TextBox.TextProperty).ValidationRules.Add(rule);
            BindingOperations.GetBinding(this.tbTargetIllumi, TextBox.TextProperty).ValidationRules.Add(rule);

            // 始動照度補正時間のバリデーションルール
            rule = new TextToUIntDecaValidationRule(
                        max: 100000, min: 5000);
            // The start illuminance correction time accepts 5000 to 100000. The two operating time
            // boxes below get their own instance with the same maximum and a minimum of 0.
            BindingOperations.GetBinding(this.tbIniIllumiCorrectionTime, TextBox.TextProperty).ValidationRules.Add(rule);

            // 動作状態検出タイマーのバリデーションルール
            rule = new TextToUIntDecaValidationRule(
                        max: 100000, min: 0);
            BindingOperations.GetBinding(this.tbOperatingTime1, TextBox.TextProperty).ValidationRules.Add(rule);
            BindingOperations.GetBinding(this.tbOperatingTime2, TextBox.TextProperty).ValidationRules.Add(rule);

            // 人体センサーオフセットのバリデーションルール
            rule = new TextToUIntValidationRule(
                        max: 255, min: 0);
            // This 0–255 plain rule is shared by both human sensor offset boxes and by the sensor
            // value box.
            BindingOperations.GetBinding(this.tbHumanSensorOffsetCenter, TextBox.TextProperty).ValidationRules.Add(rule);
            BindingOperations.GetBinding(this.tbHumanSensorOffsetWidth, TextBox.TextProperty).ValidationRules.Add(rule);

            // 照度センサー値設定のバリデーションルール
            BindingOperations.GetBinding(this.tbSensorVal, TextBox.TextProperty).ValidationRules.Add(rule);

            // ポプコーンパルス幅のバリデーションルール
            rule = new TextToUIntDecaValidationRule(
                        max: 1000, min: 0);
            BindingOperations.GetBinding(this.tbPopcornPulseWidth, TextBox.TextProperty).ValidationRules.Add(rule);

            // ポプコーンパルス回数のバリデーションルール
            rule = new TextToUIntValidationRule(
                        max: 5, min: 1);
            // Pulse count accepts 1 to 5. The pulse width box above uses a Deca rule capped at
            // 1000.
            BindingOperations.GetBinding(this.tbPopcornPulseTimes, TextBox.TextProperty).ValidationRules.Add(rule);

            // 人体センサー照度のバリデーションルール
            rule = new TextToUIntDecaValidationRule(
                        max: 5000, min: 0);
            BindingOperations.GetBinding(this.tbHumanSenseIllumi, TextBox.TextProperty).ValidationRules.Add(rule);

            // 定格出力のバリデーションルール
            rule = new TextToUIntDecaValidationRule(
                        max: 10000, min: 0);
            // One 0–10000 instance covers the rated power of both circuits.
            BindingOperations.GetBinding(this.tbRatedPower1, TextBox.TextProperty).ValidationRules.Add(rule);
            BindingOperations.GetBinding(this.tbRatedPower2, TextBox.TextProperty).ValidationRules.Add(rule);

            // DUTY比率のバリデーションルール
            rule = new TextToDutyValidationRule();
            // Duty and time correction use their own rule types, which take no range arguments
            // here.
            BindingOperations.GetBinding(this.tbDuty, TextBox.TextProperty).ValidationRules.Add(rule);

            // 時計補正値のバリデーションルール
            rule = new TextToTimeCorrectionValidationRule();
            BindingOperations.GetBinding(this.tbTimeCorrection, TextBox.TextProperty).ValidationRules.Add(rule);

            // アドレスNoのバリデーションルール
            if (MainWindow.IsIRMode)
            {
                // IR mode allows three digits and 0–255; the other mode allows two digits and
                // 1–10. MaxLength only limits typing, so the rule still rejects values like 11 or
                // 0 in the non-IR mode.
                tbAddressNo.MaxLength = 3;
                rule = new TextToUIntValidationRule(
                            max: 255, min: 0);
            }
            else
            {
                tbAddressNo.MaxLength = 2;
                rule = new TextToUIntValidationRule(
                            max: 10, min: 1);
            }
            BindingOperations.GetBinding(this.tbAddressNo, TextBox.TextProperty).ValidationRules.Add(rule);

            // グループNoのバリデーションルール
            rule = new TextToUIntValidationRule(
                        max: 255, min: 0);
            // Group number accepts 0–255 and sensor gain accepts 1–4, each with its own instance.
            BindingOperations.GetBinding(this.tbGroupNo, TextBox.TextProperty).ValidationRules.Add(rule);

            // 照度センサーゲインのバリデーションルール
            rule = new TextToUIntValidationRule(
                        max: 4, min: 1);
            BindingOperations.GetBinding(this.tbSensorGain, TextBox.TextProperty).ValidationRules.Add(rule);
        }
        #endregion

        //--------ページの構成要素--------//
        #region protected override void SetText()

        // テキストローカライズ
        protected override void SetText()
        {
            //--------処理--------//
            // テキストをローカライズします。
            this.lblTitle.Content = Properties.Resources.OPERATION_SETTING_TEXT;
            // Labels take their text from this application's Properties.Resources or from the
            // NORDERIX.MILCOSComm resources, depending on the label.
            this.lblControl1.Content = Properties.Resources.NORMAL_SCENE_TEXT;
            this.lblControl2.Content = Properties.Resources.DIMMING_CONTROL_TEXT;
            this.lblControl3.Content = Properties.Resources.POWER_TREND_TEXT;
            this.lblControl4.Content = Properties.Resources.SETTING_TEXT;
            this.btnBack.Content = Properties.Resources.BACK_TEXT;
            this.lblRecv.Content = Properties.Resources.RECV_TEXT;
            this.lblSend.Content = Properties.Resources.SEND_TEXT;

            // リレー1セット
            // The logic toggles are bound to IsLogicNegative1/2/Combi, so checked means negative.
            this.utbLogic1.UncheckedStr = Properties.Resources.POSITIVE_TEXT;
            this.utbLogic1.CheckedStr = Properties.Resources.NEGATIVE_TEXT;
            this.utbLogic2.UncheckedStr = Properties.Resources.POSITIVE_TEXT;
            this.utbLogic2.CheckedStr = Properties.Resources.NEGATIVE_TEXT;

            // リレー合成
            this.utbContactModeCombi.UncheckedStr = Properties.Resources.INPUT_TEXT;
            // The combined contact toggle shows the input text when unchecked and the output text
            // when checked.
            this.utbContactModeCombi.CheckedStr = Properties.Resources.OUTPUT_TEXT;
            this.utbLogicCombi.UncheckedStr = Properties.Resources.POSITIVE_TEXT;
            this.utbLogicCombi.CheckedStr = Properties.Resources.NEGATIVE_TEXT;

            // 換気扇動作遅れ時間
            this.labelVentilatorDelay1.Content = Properties.Resources.SECOND_TEXT;
            this.labelVentilatorDelay2.Content = Properties.Resources.SECOND_TEXT;

            // 復電時動作モード
            this.utbPowerRestorationMode.UncheckedStr = Properties.Resources.LAST_STATUS_TEXT;
            // Power restoration shows the last-status text when unchecked and the auto text when
            // checked.
            this.utbPowerRestorationMode.CheckedStr = Properties.Resources.AUTO_TEXT;

            // PWM調光信号周波数
            this.utbPWMFreq.UncheckedStr = "1kHz";
            // IsPWMFreq100Hz is bound to this toggle, so checked means the 100Hz setting.
            this.utbPWMFreq.CheckedStr = "100Hz";

            // ポプコーンパルス
            this.labelTimes.Content = Properties.Resources.TIMES_TEXT;

            // ローカライズしたテキストへ追加++
            this.lblDimmerOutputMode.Content = NORDERIX.MILCOSComm.Properties.Resources.DIMMER_OUTPUT_MODE_TEXT;
            // Per-circuit labels append the circuit 1 or circuit 2 suffix to one shared base text.
            // The same pattern is used below for operating time, illuminance variation and rated
            // power.
            this.lblIniIllumiCorrectionTimer1.Content = Properties.Resources.INI_ILLUMI_CORRECT_TIMER_TEXT + NORDERIX.MILCOSComm.Properties.Resources.CIRCUIT1_TEXT_W_BR;
            this.lblIniIllumiCorrectionTimer2.Content = Properties.Resources.INI_ILLUMI_CORRECT_TIMER_TEXT + NORDERIX.MILCOSComm.Properties.Resources.CIRCUIT2_TEXT_W_BR;
            this.lblIniIllumi.Content = NORDERIX.MILCOSComm.Properties.Resources.INITIAL_ILLUMI_TEXT;
            this.lblIniIllumiMonitor.Content = NORDERIX.MILCOSComm.Properties.Resources.INITIAL_ILLUMI_TEXT;
            this.lblIniIllumiCorrectionTime.Content = NORDERIX.MILCOSComm.Properties.Resources.INITIAL_ILLUMI_CORRECT_TIME_TEXT;
            this.lblIniIllumiCorrectionDimmer.Content = NORDERIX.MILCOSComm.Properties.Resources.INITIAL_ILLUMI_CORRECT_DIMMER_TEXT;
            this.lblOperatingTime1.Content = Properties.Resources.OPERATING_TIME_TEXT2 + NORDERIX.MILCOSComm.Properties.Resources.CIRCUIT1_TEXT_W_BR;
            this.lblOperatingTime2.Content = Properties.Resources.OPERATING_TIME_TEXT2 + NORDERIX.MILCOSComm.Properties.Resources.CIRCUIT2_TEXT_W_BR;
            this.btnUpdateOperatingTime1.Content = Properties.Resources.UPDATE_TEXT;
            this.btnUpdateOperatingTime2.Content = Properties.Resources.UPDATE_TEXT;
            this.lblResetInitialIlluminationCorrection.Content = NORDERIX.MILCOSComm.Properties.Resources.RESET_INITIAL_ILLUMI_CORRECTION_TEXT;
            this.btnExecResetInitialIlluminationCorrection.Content = Properties.Resources.EXEC_TEXT;
            this.lblBalanceRate.Content = Properties.Resources.BALANCE_RATE_TEXT;
            this.lblWhiteColorTemp.Content = NORDERIX.MILCOSComm.Properties.Resources.WHITE_COLOR_TEMP_TEXT;
            this.lblWhiteLuminousFlux.Content = NORDERIX.MILCOSComm.Properties.Resources.WHITE_LUMINOUS_FLUX_TEXT;
            this.lblIncanColorTemp.Content = NORDERIX.MILCOSComm.Properties.Resources.INCAN_COLOR_TEMP_TEXT;
            this.lblIncanLuminousFlux.Content = NORDERIX.MILCOSComm.Properties.Resources.INCAN_LUMINOUS_FLUX_TEXT;
            this.lblIllumiVariation1.Content = Properties.Resources.ILLUMI_VARIATION_TEXT + NORDERIX.MILCOSComm.Properties.Resources.CIRCUIT1_TEXT_W_BR;
            this.lblIllumiVariation2.Content = Properties.Resources.ILLUMI_VARIATION_TEXT + NORDERIX.MILCOSComm.Properties.Resources.CIRCUIT2_TEXT_W_BR;
            this.lblSensitivitySettingMode.Content = NORDERIX.MILCOSComm.Properties.Resources.SENSITIVITY_SETTING_MODE_TEXT;
            this.btnSendIniIllumi.Content = Properties.Resources.SEND_TEXT;
            this.lblTargetIllumi.Content = NORDERIX.MILCOSComm.Properties.Resources.TARGET_ILLUMI_TEXT;
            this.btnSendTargetIllumi.Content = Properties.Resources.SEND_TEXT;
            this.lblDimmerColorSensitivitySetting.Content = Properties.Resources.DIMMER_COLOR_SENSITIVITY_SETTING_TEXT;
            this.lblMeasuredIllumi.Content = Properties.Resources.MEASURED_ILLUMI_MONITOR_TEXT;
            
            this.lblSensitivitySetting.Content = Properties.Resources.SENSITIVITY_SETTING_TEXT;
            this.btnExecSensitivitySetting.Content = Properties.Resources.EXEC_TEXT;
            this.lblIllumiSensorCorrection.Content = NORDERIX.MILCOSComm.Properties.Resources.SENSOR_CORRECTION_TEXT;
            this.btnExecIllumiSensorCorrection.Content = Properties.Resources.EXEC_TEXT;
            this.btnDimmerColorSensitivitySetting.Content = Properties.Resources.ADJUST_TEXT;
            this.btnClose.Content = Properties.Resources.CLOSE_TEXT;
            this.lblChattering.Content = NORDERIX.MILCOSComm.Properties.Resources.CHATTERING_TEXT;
            this.lblHumanSensorOffsetCenter.Content = Properties.Resources.HUMAN_SENSOR_OFFSET_CENTER_TEXT;
            this.lblHumanSensorOffsetWidth.Content = Properties.Resources.HUMAN_SENSOR_OFFSET_WIDTH_TEXT;
            this.lblPopcornPulseWidth.Content = Properties.Resources.POPCORN_PULSE_WIDTH_TEXT;
            this.lblPopcornPulseTimes.Content = Properties.Resources.POPCORN_TIMES_TEXT;
            this.lblHumanSenseIllumi.Content = NORDERIX.MILCOSComm.Properties.Resources.HUMAN_SENSOR_ILLUMI_TEXT;
            this.lblCombination.Content = Properties.Resources.CONTACT_COMBINATION_TEXT;
            this.lblContactMode1.Content = Properties.Resources.CONTACT1_MODE_TEXT;
            this.lblLogic1.Content = Properties.Resources.CONTACT1_LOGIC_TEXT;
            this.lblVentilatorDelay1.Content = Properties.Resources.CONTACT1_VENTI_DELAY_TEXT;
            this.lblContactMode2.Content = Properties.Resources.CONTACT2_MODE_TEXT;
            this.lblLogic2.Content = Properties.Resources.CONTACT2_LOGIC_TEXT;
            this.lblVentilatorDelay2.Content = Properties.Resources.CONTACT2_VENTI_DELAY_TEXT;
            this.lblContactModeCombi.Content = NORDERIX.MILCOSComm.Properties.Resources.CONTACT_TEXT;
            this.lblLogicCombi.Content = Properties.Resources.LOGIC_TEXT;
            this.lblRatedPower1.Content = NORDERIX.MILCOSComm.Properties.Resources.RATED_POWER_TEXT + NORDERIX.MILCOSComm.Properties.Resources.CIRCUIT1_TEXT_W_BR;
            this.lblRatedPower2.Content = NORDERIX.MILCOSComm.Properties.Resources.RATED_POWER_TEXT + NORDERIX.MILCOSComm.Properties.Resources.CIRCUIT2_TEXT_W_BR;
            this.lblPowerRestorationMode.Content = NORDERIX.MILCOSComm.Properties.Resources.POWER_RESTORE_MODE_TEXT;
            this.lblPWMFreq.Content = NORDERIX.MILCOSComm.Properties.Resources.PWM_FREQ_TEXT;
            this.lblDuty.Content = NORDERIX.MILCOSComm.Properties.Resources.DUTY_TEXT;
            this.lblDaylightCorrection.Content = NORDERIX.MILCOSComm.Properties.Resources.DAYLIGHT_CORRECT_TEXT;
            this.lblDate.Content = Properties.Resources.DATE_TEXT;
            this.lblTime.Content = Properties.Resources.TIME_TEXT;
            this.lblTimeCorrection.Content = NORDERIX.MILCOSComm.Properties.Resources.TIME_CORRECT_TEXT;
            this.lblPCDateTime.Content = Properties.Resources.PC_DATETIME_TEXT;
            this.btnCurrentTime.Content = Properties.Resources.OBTAIN_TEXT;
            this.lblAddressNo.Content = NORDERIX.MILCOSComm.Properties.Resources.ADDRESS_NO_TEXT;
            this.btnSendAddressNo.Content = Properties.Resources.CHANGE_TEXT;
            this.lblGroupNo.Content = NORDERIX.MILCOSComm.Properties.Resources.GROUP_NO_TEXT;
            this.btnSendGroupNo.Content = Properties.Resources.CHANGE_TEXT;
            this.lblAlertDisp.Content = Properties.Resources.ALERT_DISP_TEXT;
            this.lblBuzzer.Content = NORDERIX.MILCOSComm.Properties.Resources.BUZZER_TEXT;
            this.lblErrorInfo.Content = Properties.Resources.ERROR_MONITOR_TEXT;
            this.lblSelfTest.Content = Properties.Resources.SELF_TEST_TEXT;
            this.btnExecSelfTest.Content = Properties.Resources.EXEC_TEXT;
            this.lblClearSettings.Content = NORDERIX.MILCOSComm.Properties.Resources.CLEAR_SETTINGS;
            this.btnExecClearSettings.Content = Properties.Resources.EXEC_TEXT;
            this.lblSensorGain.Content = Properties.Resources.SENSOR_GAIN_TEXT;
            this.lblSensorVal.Content = Properties.Resources.SENSOR_VAL_TEXT;
            this.lblVersion.Content = NORDERIX.MILCOSComm.Properties.Resources.CONTROLLER_VERSION_TEXT;
            this.lblHumanSensorStatus.Content = NORDERIX.MILCOSComm.Properties.Resources.HUMAN_SENSOR_STATUS_TEXT;

            // The sensitivity mode toggle shows AUTO when unchecked and SIMPLE when checked.
            this.utbSensitivitySettingMode.UncheckedStr = Properties.Resources.AUTO_TEXT;
            this.utbSensitivitySettingMode.CheckedStr = Properties.Resources.SIMPLE_TEXT;
            this.miPrint.Header = Properties.Resources.PRINT_TEXT;
            this.lblDimmerRate.Content = NORDERIX.MILCOSComm.Properties.Resources.DIMMER_RATE_TEXT;
            this.lblDimmer.Content = Properties.Resources.DIMMER_TEXT;
            this.lblColorTemp.Content = Properties.Resources.COLOR_TEMP_TEXT;
            this.lblMixingColors.Content = Properties.Resources.MIXING_COLORS_TEXT;
            this.btnClose.Content = Properties.Resources.CLOSE_TEXT;

            // ----------ツールチップ----------
            // 動作設定項目
            this.tooltipOperationSettingKind.Content = Properties.Resources.TOOLTIP_OPERATION_SETTING_KIND_TEXT;
            this.tooltipUpdateOperatingTime1.Content = Properties.Resources.TOOLTIP_UPDATE_OPERATING_TIME_TEXT;
            this.tooltipUpdateOperatingTime2.Content = Properties.Resources.TOOLTIP_UPDATE_OPERATING_TIME_TEXT;
            this.tooltipSensitivitySettingMode.Content = Properties.Resources.TOOLTIP_AUTO_SENSITIVITY_SETTING_TEXT;
            this.tooltipSensitivitySettingModeNotice.Content = Properties.Resources.TOOLTIP_SENSITIVITY_SETTING_NOTICE_TEXT;
            this.tooltipIllumiSensorCorrection.Content = Properties.Resources.TOOLTIP_SENSOR_CORRECTION_TEXT;
            this.tooltipDimmerOutputMode.Content = Properties.Resources.TOOLTIP_DIMMER_OUTPUT_MODE_TEXT;
            this.tooltipIniIllumiCorrectionTimer1.Content = Properties.Resources.TOOLTIP_INI_ILLUMI_CORRECTION_TIMER1_TEXT;
            this.tooltipIniIllumiCorrectionTimer2.Content = Properties.Resources.TOOLTIP_INI_ILLUMI_CORRECTION_TIMER2_TEXT;
            this.tooltipBalanceRate.Content = Properties.Resources.TOOLTIP_PERCENT_TEXT;
            this.tooltipWhiteColorTemp.Content = Properties.Resources.TOOLTIP_WHITE_COLORTEMP_TEXT;
            this.tooltipWhiteLuminousFlux.Content = Properties.Resources.TOOLTIP_LUMINOUS_FLUX_TEXT;
            this.tooltipIncanColorTemp.Content = Properties.Resources.TOOLTIP_INCAN_COLORTEMP_TEXT;
            this.tooltipIncanLuminousFlux.Content = Properties.Resources.TOOLTIP_LUMINOUS_FLUX_TEXT;
            this.tooltipIllumiVariation1.Content = Properties.Resources.TOOLTIP_ILLUMI_VARIATION_TEXT;
            this.tooltipIllumiVariation2.Content = Properties.Resources.TOOLTIP_ILLUMI_VARIATION_TEXT;
            this.tooltipIniIllumi.Content = Properties.Resources.TOOLTIP_INI_ILLUMI_TEXT;
            this.tooltipIniIllumiCorrectionDimmer.Content = Properties.Resources.TOOLTIP_INI_ILLUMI_CORRECTION_DIMMER_TEXT;
            this.tooltipIniIllumiCorrectionTime.Content = Properties.Resources.TOOLTIP_INI_ILLUMI_CORRECTION_TIME_TEXT;
            this.tooltipTargetIllumi.Content = Properties.Resources.TOOLTIP_ILLUMI_TEXT;
            this.tooltipMeasuredIllumi.Content = Properties.Resources.TOOLTIP_MEASURED_ILLUMI_TEXT;
            this.tooltipDimmerColorSensitivitySetting.Content = Properties.Resources.TOOLTIP_DIMMER_COLOR_SENSITIVITY_SETTING_TEXT;
            this.tooltipIniIllumiMonitor.Content = Properties.Resources.TOOLTIP_INI_ILLUMI_MONITOR_TEXT;

            this.tooltipChattering.Content = Properties.Resources.TOOLTIP_CHATTERING_TEXT;
            this.tooltipHumanSensorOffsetCenter.Content = Properties.Resources.TOOLTIP_HUMAN_SENSOR_OFFSET_CENTER_TEXT;
            this.tooltipHumanSensorOffsetWidth.Content = Properties.Resources.TOOLTIP_HUMAN_SENSOR_OFFSET_WIDTH_TEXT;
            this.tooltipPopcornPulseWidth.Content = Properties.Resources.TOOLTIP_POPCORN_PULSE_WIDTH;
            this.tooltipPopcornPulseTimes.Content = Properties.Resources.TOOLTIP_POPCORN_PULSE_TIMES;
            this.tooltipHumanSenseIllumi.Content = Properties.Resources.TOOLTIP_HUMAN_SENSOR_ILLUMI_TEXT;
            this.tooltipCombination.Content = Properties.Resources.TOOLTIP_COMBINATION_TEXT;
            this.tooltipContactMode1.Content = Properties.Resources.TOOLTIP_CONTACT_MODE1_TEXT;
            this.tooltipLogic1.Content = Properties.Resources.TOOLTIP_LOGIC_TEXT;
            this.tooltipVentilatorDelay1.Content = Properties.Resources.TOOLTIP_VENTILATOR_DELAY_TEXT;
            this.tooltipContactMode2.Content = Properties.Resources.TOOLTIP_CONTACT_MODE2_TEXT;
            this.tooltipLogic2.Content = Properties.Resources.TOOLTIP_LOGIC_TEXT;
            this.tooltipVentilatorDelay2.Content = Properties.Resources.TOOLTIP_VENTILATOR_DELAY_TEXT;
            this.tooltipContactModeCombi.Content = Properties.Resources.TOOLTIP_CONTACT_MODE_COMBI_TEXT;
            this.tooltipLogicCombi.Content = Properties.Resources.TOOLTIP_LOGIC_COMBI_TEXT;
            this.tooltipRatedPower1.Content = Properties.Resources.TOOLTIP_RATED_POWER_TEXT;
            this.tooltipRatedPower2.Content = Properties.Resources.TOOLTIP_RATED_POWER_TEXT;
            this.tooltipPowerRestorationMode.Content = Properties.Resources.TOOLTIP_POWER_RESTORATION_MODE;
            this.tooltipPWMFreq.Content = Properties.Resources.TOOLTIP_PWM_FREQ_TEXT;
            this.tooltipDuty.Content = Properties.Resources.TOOLTIP_DUTY_TEXT;
            this.tooltipDaylightCorrection.Content = Properties.Resources.TOOLTIP_DAYLIGHT_CORRECTION_TEXT;
            this.tooltipDate.Content = Properties.Resources.TOOLTIP_DATE_TEXT;
            this.tooltipTimeChange.Content = Properties.Resources.TOOLTIP_TIME_CHANGE_TEXT;
            this.tooltipPCDateTime.Content = Properties.Resources.TOOLTIP_PC_DATE_TIME_TEXT;
            this.tooltipTimeCorrection.Content = Properties.Resources.TOOLTIP_TIME_CORRECTION_TEXT;
            // IR mode uses its own tooltip texts for the address number and for clearing settings.
            if (MainWindow.IsIRMode)
            {
                this.tooltipAddressNo.Content = Properties.Resources.TOOLTIP_ADDRESS_NO_TEXT_IR;
                this.tooltipClearSettings.Content = Properties.Resources.TOOLTIP_CLEAR_SETTINGS_TEXT_IR;
            }
            else
            {
                this.tooltipAddressNo.Content = Properties.Resources.TOOLTIP_ADDRESS_NO_TEXT;
                this.tooltipClearSettings.Content = Properties.Resources.TOOLTIP_CLEAR_SETTINGS_TEXT;
            }
            this.tooltipGroupNo.Content = Properties.Resources.TOOLTIP_GROUP_NO_TEXT;
            this.tooltipAlertDisp.Content = Properties.Resources.TOOLTIP_ALERT_DISP_TEXT;
            this.tooltipBuzzer.Content = Properties.Resources.TOOLTIP_BUZZER_TEXT;
            this.tooltipResetInitialIlluminationCorrection.Content = Properties.Resources.TOOLTIP_RESET_INITIAL_ILLUMINATION_CORRECTION_TEXT;
            this.tooltipSelfTest.Content = Properties.Resources.TOOLTIP_SELF_TEST_TEXT;
            this.tooltipSensorGain.Content = Properties.Resources.TOOLTIP_SENSOR_GAIN_TEXT;
            this.tooltipSensorVal.Content = Properties.Resources.TOOLTIP_SENSOR_VAL_TEXT;
            this.tooltipHumanSensorStatus.Content = Properties.Resources.TOOLTIP_HUMAN_SENSOR_STATUS_TEXT;

            this.tooltipDimmerSensitivitySetting.Content = Properties.Resources.TOOLTIP_DIMMER_SENSITIVITY_SETTING_TEXT;
            this.tooltipColorSensitivitySetting.Content = Properties.Resources.TOOLTIP_COLOR_SENSITIVITY_SETTING_TEXT;

            // ----------ToolTip一括処理----------
            tooltipList = new List<ToolTip>
            {
                tooltipOperationSettingKind,
                tooltipUpdateOperatingTime1,
                tooltipUpdateOperatingTime2,
                tooltipSensitivitySettingMode,
                tooltipSensitivitySettingModeNotice,
                tooltipIllumiSensorCorrection,
                tooltipDimmerOutputMode,
                tooltipIniIllumiCorrectionTimer1,
                tooltipIniIllumiCorrectionTimer2,
                tooltipBalanceRate,
                tooltipWhiteColorTemp,
                tooltipWhiteLuminousFlux,
                tooltipIncanColorTemp,
                tooltipIncanLuminousFlux,
                tooltipIllumiVariation1,
                tooltipIllumiVariation2,
                tooltipIniIllumi,
                tooltipIniIllumiCorrectionDimmer,
                tooltipIniIllumiCorrectionTime,
                tooltipTargetIllumi,
                tooltipMeasuredIllumi,
                tooltipChattering,
                tooltipHumanSensorOffsetCenter,
                tooltipHumanSensorOffsetWidth,
                tooltipPopcornPulseWidth,
                tooltipPopcornPulseTimes,
                tooltipHumanSenseIllumi,
                tooltipCombination,
                tooltipContactMode1,
                tooltipLogic1,
                tooltipVentilatorDelay1,
                tooltipContactMode2,
                tooltipLogic2,
                tooltipVentilatorDelay2,
                tooltipContactModeCombi,
                tooltipLogicCombi,
                tooltipRatedPower1,
                tooltipRatedPower2,
                tooltipPowerRestorationMode,
                tooltipPWMFreq,
                tooltipDuty,
                tooltipDaylightCorrection,
                tooltipDate,
                tooltipTimeChange,
                tooltipPCDateTime,
                tooltipTimeCorrection,
                tooltipAddressNo,
                tooltipGroupNo,
                tooltipAlertDisp,
                tooltipBuzzer,
                tooltipResetInitialIlluminationCorrection,
                tooltipSelfTest,
                tooltipClearSettings,
                tooltipSensorGain,
                tooltipSensorVal,
                tooltipHumanSensorStatus,
                tooltipDimmerColorSensitivitySetting,
                tooltipIniIllumiMonitor,

                //モード切替
                tooltipDimmerSensitivitySetting,
                tooltipColorSensitivitySetting,
            };
            // Every tooltip in tooltipList gets the whenToolTipOpened handler, including the two
            // mode-switch tooltips. Each call of SetText adds one more handler to the same
            // tooltips, so it should run once per instance.
            foreach (ToolTip tooltip in tooltipList)
            {
                tooltip.Opened += new RoutedEventHandler(whenToolTipOpened);
            }
        }

        #endregion

        #region protected override void Page_Initialized()
        /// <summary>
        /// Sizes the page's root grid from the page height and width held by MainWindow.
        /// Initialized is raised before Loaded, so the size is set before the first load runs.
        /// </summary>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }
        #endregion

        //--------イベント処理--------//
        #region private void Page_Loaded()       
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on every load of the page. The kind list is rebuilt first so the combo matches
            // the currently selected controller type.
            this.lblTitle.Content = Properties.Resources.OPERATION_SETTING_TEXT;

            // 動作設定
            this.SetComboKindItems();

            // With no controllers, IR mode simply stops. Otherwise an error box is shown,
            // ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false) is called on the settings page,
            // and the page navigates there. Nothing after this runs, so isConfigUpdated stays
            // unchanged.
            if (CGI.ControllerInfos == null || CGI.ControllerInfos.Count == 0)
            {
                if (MainWindow.IsIRMode) return;

                Utility.MessageBoxShow(Properties.Resources.CONFIGURATION_ERROR_MESSAGE, UserMessageBox.MessageKind.ERROR);
                MP.settingPage.ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false);
                this.NavigationService.Navigate(MP.settingPage);
                return;
            }
            ControllerInfo controllerInfo = CGI.GetControllerInfo();
            // The type combo index is derived from the controller type through
            // Utility.GetCntlTypeIndex.
            this.comboType.SelectedIndex = Utility.GetCntlTypeIndex(controllerInfo.CntlType);

            if (!MainWindow.IsIRMode)
            {
                // Names are added in CGI.ControllerInfos order, so a combo index is also an index
                // into that list; comboTarget_SelectionChanged depends on this.
                this.comboController.Items.Clear();
                foreach (ControllerInfo ci in CGI.ControllerInfos)
                {
                    this.comboController.Items.Add(MainWindow.controllerNameSetting.GetControllerName(ci.No));
                }
                // The drop-down gets one combo height per item so every name fits without
                // scrolling. For example, three controllers with a Height of 30 give 90.
                this.comboController.MaxDropDownHeight = this.comboController.Height * this.comboController.Items.Count;
                this.comboController.SelectedIndex = CGI.GetControllerPanelIndex();
            }

            // Binding and redrawing come last, after the type and controller combos have been set.
            this.Page_LoadedAdditional();
            this.isConfigUpdated = true;
        }
        #endregion
        #region private void Page_LoadedAdditional()

        /// <summary>
        /// Binds tbTargetIllumi to scene 0 of the selected controller and the page to its
        /// OperationInfo, refreshes the static reference and redraws. The MouseLeave handlers cast
        /// DataContext to OperationInfo, so the DataContext must remain an OperationInfo.
        /// </summary>
        private void Page_LoadedAdditional()
        {
            ControllerInfo controllerInfo = CGI.GetControllerInfo();
            tbTargetIllumi.DataContext = controllerInfo.SceneInfos[0];
            OperationSettingPage.operationInfo = controllerInfo.OperationInfo;
            this.DataContext = OperationSettingPage.operationInfo;
            this.DisplayOperationInfo();
        }

        #endregion

        // 送受信
        #region private void btnRecv_Click(object sender, RoutedEventArgs e)

        // 表示値を取得
        private void btnRecv_Click(object sender, RoutedEventArgs e)
        {
            // Demo mode skips communication. The IsBusy check ignores a second click while a
            // transfer is running. SendRecvArgument(false) requests a receive of the current kind.
            if (CommonDef.isDemoModeFlag) return;

            if (_backgroundWorker.IsBusy) return;
            _backgroundWorker.RunWorkerAsync(new SendRecvArgument(false));
        }
        #endregion
        #region private void btnSend_Click(object sender, RoutedEventArgs e)

        // 表示値を代入(送信)
        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            // A send with no item name transfers the settings of the current kind; the
            // single-action buttons below pass an item name instead.
            if (CommonDef.isDemoModeFlag) return;

            if (_backgroundWorker.IsBusy) return;
            _backgroundWorker.RunWorkerAsync(new SendRecvArgument(true));
        }
        #endregion
        #region private void ChangeSendRecvButtonEnableStatus()
        /// <summary>
        /// The controller combo and both buttons are enabled first. Send is then disabled for the
        /// ILLUMI_SENSOR and ADDRESS_GROUP kinds, while Receive stays enabled for every kind.
        /// </summary>
        private void ChangeSendRecvButtonEnableStatus()
        {
            Utility.ChangeEnableDisable(this.comboController, true);

            Utility.ChangeEnableDisable(this.btnSend, true);
            Utility.ChangeEnableDisable(this.btnRecv, true);

            switch (OperationSettingPage.operationKind)
            {
                case OpeKind.ILLUMI_SENSOR:
                case OpeKind.ADDRESS_GROUP:
                    Utility.ChangeEnableDisable(this.btnSend, false);
                    break;
            }
        }
        #endregion

        // 照度動作設定
        #region private void ChangeDimmerOutputModeVisibility()

        private void ChangeDimmerOutputModeVisibility()
        {
            // All four mode grids are collapsed before one is shown, so switching modes never
            // leaves two visible.
            this.gridIndividual.Visibility = Visibility.Collapsed;
            this.gridBalance.Visibility = Visibility.Collapsed;
            this.gridColorTemp.Visibility = Visibility.Collapsed;
            this.gridDayLight.Visibility = Visibility.Collapsed;
            switch (OperationSettingPage.operationInfo.DimmingOutputMode)
            {
                case LightingControl.DIMMER_OUTPUT_MODE.INDIVIDUAL:
                    this.gridIndividual.Visibility = Visibility.Visible;
                    break;

                case LightingControl.DIMMER_OUTPUT_MODE.BALANCE:
                    this.gridBalance.Visibility = Visibility.Visible;
                    break;

                case LightingControl.DIMMER_OUTPUT_MODE.COLOR_TEMP:
                    this.gridColorTemp.Visibility = Visibility.Visible;
                    break;

                case LightingControl.DIMMER_OUTPUT_MODE.DAYLIGHT:
                    this.gridDayLight.Visibility = Visibility.Visible;
                    break;

                default:
                    // 255 is the not-yet-obtained value and shows the individual grid. Any other
                    // value outside the four cases leaves every mode grid collapsed.
                    if ((int)OperationSettingPage.operationInfo.DimmingOutputMode == dimmerOutputModeUnknown)
                    {
                        this.gridIndividual.Visibility = Visibility.Visible;
                    }
                    break;
            }
            // The tooltip is recomputed on each call so it matches the mode just applied.
            this.ChangeTooltipDimmerOutputModeContent();
        }
        #endregion
        #region private void ChangeTooltipDimmerOutputModeContent()

        /// <summary>
        /// Builds the tooltip from the common text, a blank line and the mode-specific text. For
        /// 255 or any other unmatched mode it returns early and keeps the tooltip's previous text,
        /// which at first is the one from SetText.
        /// </summary>
        private void ChangeTooltipDimmerOutputModeContent()
        {
            // content文字列取得
            string strOutputModeContent = "";
            switch (OperationSettingPage.operationInfo.DimmingOutputMode)
            {
                case LightingControl.DIMMER_OUTPUT_MODE.INDIVIDUAL:
                    strOutputModeContent = Properties.Resources.TOOLTIP_DIMMER_OUTPUT_MODE_TEXT_A;
                    break;

                case LightingControl.DIMMER_OUTPUT_MODE.BALANCE:
                    strOutputModeContent = Properties.Resources.TOOLTIP_DIMMER_OUTPUT_MODE_TEXT_B;
                    break;

                case LightingControl.DIMMER_OUTPUT_MODE.COLOR_TEMP:
                    strOutputModeContent = Properties.Resources.TOOLTIP_DIMMER_OUTPUT_MODE_TEXT_C;
                    break;

                case LightingControl.DIMMER_OUTPUT_MODE.DAYLIGHT:
                    strOutputModeContent = Properties.Resources.TOOLTIP_DIMMER_OUTPUT_MODE_TEXT_D;
                    break;

                default:
                    // なにもしない
                    return;
            }
            // 説明文設定
            this.tooltipDimmerOutputMode.Content = Properties.Resources.TOOLTIP_DIMMER_OUTPUT_MODE_TEXT + System.Environment.NewLine + System.Environment.NewLine + strOutputModeContent;
        }
        #endregion

        // 送受信処理中表示
        #region private void DispatchChangeSendRecvingVisibility(bool isVisible)
        private void DispatchChangeSendRecvingVisibility(bool isVisible)
        {
            // Invoke is synchronous, so when DoWork calls this the worker waits until the controls
            // have changed before it starts the transfer.
            this.Dispatcher.Invoke(new Action(() =>
                {
                    this.ChangeSendRecvingVisibility(isVisible);
                }));
        }
        #endregion
        #region private void ChangeSendRecvingVisibility(bool isVisible)

        /// <summary>
        /// true hides both buttons, disables the title, core and control grids and shows an
        /// indeterminate progress bar; false reverses each step. It touches controls directly, so
        /// off the UI thread the Dispatch version must be used.
        /// </summary>
        private void ChangeSendRecvingVisibility(bool isVisible)
        {
            if (isVisible)
            {
                this.btnSend.Visibility = Visibility.Hidden;
                this.btnRecv.Visibility = Visibility.Hidden;
                Utility.ChangeEnableDisable(this.gridTitle, false);
                Utility.ChangeEnableDisable(this.gridCore, false);
                Utility.ChangeEnableDisable(this.gridControl, false);
                this.progressSendRecv.IsIndeterminate = true;
                this.gridSendRecving.Visibility = Visibility.Visible;
            }
            else
            {
                this.btnSend.Visibility = Visibility.Visible;
                this.btnRecv.Visibility = Visibility.Visible;
                Utility.ChangeEnableDisable(this.gridTitle, true);
                Utility.ChangeEnableDisable(this.gridCore, true);
                Utility.ChangeEnableDisable(this.gridControl, true);
                this.progressSendRecv.IsIndeterminate = false;
                this.gridSendRecving.Visibility = Visibility.Hidden;
            }
        }
        #endregion

        // DataGrid
        #region private int GetContactInfoNo()

        private int GetContactInfoNo()
        {
            // リレー1, 2, の論理No
            int index = 0;
            // Only OR_DIMM_0_LINE_OFF_1 selects the scene-first tables 2 and 3; every other
            // combined mode uses tables 0 and 1. Negative logic adds 1. For example,
            // OR_DIMM_0_LINE_OFF_1 with negative logic gives 3, and any other mode with positive
            // logic gives 0.
            if (OperationSettingPage.operationInfo.ContactModeCombi == LightingControl.CONTACT_MODE.OR_DIMM_0_LINE_OFF_1)
            {
                index = 2;
            }

            // 論理
            if (OperationSettingPage.operationInfo.IsLogicNegativeCombi)
            {
                index++;
            }

            return index;
        }

        #endregion
        #region private void ChangeDgContactItemSource()
        /// <summary>
        /// Swaps the table dgContact shows. dgContact_AutoGeneratingColumn reads the same number
        /// from OperationInfo to label the columns.
        /// </summary>
        private void ChangeDgContactItemSource()
        {
            int contactListNo = GetContactInfoNo();
            dgContact.ItemsSource = contactInfoData[contactListNo];
        }
        #endregion

        // リレー合成
        #region private void ChangeTooltipContactModeContent(bool isContact1)

        private void ChangeTooltipContactModeContent(bool isContact1)
        {
            // content文字列格納
            string strModeContent = "";
            // Both branches follow one pattern. Texts A to G belong to IN_SCENE, OR_DIMM_1,
            // OR_DIMM_0_LINE_OFF_1, OR_DIMM_0, DIMM_1_LINE_OFF_1, DIMM_1 and VENTI. The tooltip
            // becomes the base text, a blank line, the mode text and, on the next line, a note. An
            // unmatched mode returns without touching the tooltip.
            if (isContact1)
            {
                switch (OperationSettingPage.operationInfo.ContactMode1)
                {
                    case LightingControl.CONTACT_MODE.IN_SCENE:
                        strModeContent = Properties.Resources.TOOLTIP_CONTACT_MODE1_TEXT_A;
                        break;

                    case LightingControl.CONTACT_MODE.OR_DIMM_1:
                        strModeContent = Properties.Resources.TOOLTIP_CONTACT_MODE1_TEXT_B;
                        break;

                    case LightingControl.CONTACT_MODE.OR_DIMM_0_LINE_OFF_1:
                        strModeContent = Properties.Resources.TOOLTIP_CONTACT_MODE1_TEXT_C;
                        break;

                    case LightingControl.CONTACT_MODE.OR_DIMM_0:
                        strModeContent = Properties.Resources.TOOLTIP_CONTACT_MODE1_TEXT_D;
                        break;

                    case LightingControl.CONTACT_MODE.DIMM_1_LINE_OFF_1:
                        strModeContent = Properties.Resources.TOOLTIP_CONTACT_MODE1_TEXT_E;
                        break;

                    case LightingControl.CONTACT_MODE.DIMM_1:
                        strModeContent = Properties.Resources.TOOLTIP_CONTACT_MODE1_TEXT_F;
                        break;

                    case LightingControl.CONTACT_MODE.VENTI:
                        strModeContent = Properties.Resources.TOOLTIP_CONTACT_MODE1_TEXT_G;
                        break;

                    default:
                        return;
                }

                // 説明文設定
                this.tooltipContactMode1.Content = Properties.Resources.TOOLTIP_CONTACT_MODE1_TEXT +
                                            System.Environment.NewLine +
                                            System.Environment.NewLine +
                                            strModeContent +
                                            System.Environment.NewLine +
                                            Properties.Resources.TOOLTIP_CONTACT_MODE1_TEXT_NOTE;
            }
            else
            {
                switch (OperationSettingPage.operationInfo.ContactMode2)
                {
                    case LightingControl.CONTACT_MODE.IN_SCENE:
                        strModeContent = Properties.Resources.TOOLTIP_CONTACT_MODE2_TEXT_A;
                        break;

                    case LightingControl.CONTACT_MODE.OR_DIMM_1:
                        strModeContent = Properties.Resources.TOOLTIP_CONTACT_MODE2_TEXT_B;
                        break;

                    case LightingControl.CONTACT_MODE.OR_DIMM_0_LINE_OFF_1:
                        strModeContent = Properties.Resources.TOOLTIP_CONTACT_MODE2_TEXT_C;
                        break;

                    case LightingControl.CONTACT_MODE.OR_DIMM_0:
                        strModeContent = Properties.Resources.TOOLTIP_CONTACT_MODE2_TEXT_D;
                        break;

                    case LightingControl.CONTACT_MODE.DIMM_1_LINE_OFF_1:
                        strModeContent = Properties.Resources.TOOLTIP_CONTACT_MODE2_TEXT_E;
                        break;

                    case LightingControl.CONTACT_MODE.DIMM_1:
                        strModeContent = Properties.Resources.TOOLTIP_CONTACT_MODE2_TEXT_F;
                        break;

                    case LightingControl.CONTACT_MODE.VENTI:
                        strModeContent = Properties.Resources.TOOLTIP_CONTACT_MODE2_TEXT_G;
                        break;

                    default:
                        return;
                }

                // 説明文設定
                this.tooltipContactMode2.Content = Properties.Resources.TOOLTIP_CONTACT_MODE2_TEXT +
                                            System.Environment.NewLine +
                                            System.Environment.NewLine +
                                            strModeContent +
                                            System.Environment.NewLine +
                                            Properties.Resources.TOOLTIP_CONTACT_MODE2_TEXT_NOTE;
            }
        }
        #endregion

        //--------イベント処理--------//
        #region dgContact_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        private void dgContact_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            // Columns are generated for the table ChangeDgContactItemSource assigned, and both
            // methods read the same OperationInfo, so this number matches the data. Every column
            // is 90 wide; only the header and DisplayIndex change, so the running-state header
            // lands on the column holding scenes. A property other than Item0 to Item2, or a
            // number outside 0–3, throws InvalidOperationException.
            int listNo = GetContactInfoNo();

            switch (listNo)
            {
                case 0:
                case 1:
                    // DataGrid列並び変更
                    switch (e.PropertyName)
                    {
                        case "Item0":
                            e.Column.Header = Properties.Resources.CONTACT_POINT1_TEXT;
                            e.Column.DisplayIndex = 0;
                            e.Column.Width = 90;
                            break;

                        case "Item1":
                            e.Column.Header = Properties.Resources.CONTACT_POINT2_TEXT;
                            e.Column.DisplayIndex = 1;
                            e.Column.Width = 90;
                            break;

                        case "Item2":
                            e.Column.Header = Properties.Resources.RUNNING_STATE_TEXT;
                            e.Column.DisplayIndex = 2;
                            e.Column.Width = 90;
                            break;

                        default:
                            throw new InvalidOperationException();
                    }
                    break;

                case 2:
                case 3:
                    // DataGrid列並び変更
                    switch (e.PropertyName)
                    {
                        case "Item0":
                            e.Column.Header = Properties.Resources.RUNNING_STATE_TEXT;
                            e.Column.DisplayIndex = 0;
                            e.Column.Width = 90;
                            break;

                        case "Item1":
                            e.Column.Header = Properties.Resources.CONTACT_POINT1_TEXT;
                            e.Column.DisplayIndex = 1;
                            e.Column.Width = 90;
                            break;

                        case "Item2":
                            e.Column.Header = Properties.Resources.CONTACT_POINT2_TEXT;
                            e.Column.DisplayIndex = 2;
                            e.Column.Width = 90;
                            break;

                        default:
                            throw new InvalidOperationException();
                    }
                    break;

                default:
                    throw new InvalidOperationException();
            }
        }
        #endregion

        // 日付
        #region private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)

        private void dpDate_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignored before load, since the constructor sets SelectedDate itself. A cleared
            // picker with no value leaves the stored date unchanged.
            if (!this.IsLoaded) return;
            if (!dpDate.SelectedDate.HasValue) return;
            DateTime date = dpDate.SelectedDate.Value;
            // The new calendar date is combined with the stored hour and minute, and seconds
            // become 0. If the stored time is 14:35:20 and another day is picked, the result is
            // that day at 14:35:00.
            DateTime time = OperationSettingPage.operationInfo.ControllerDateTime;
            // 年月日(今の年, 月, 日) + 時分(今の時, 分)
            DateTime dateTime = new DateTime(date.Year, date.Month, date.Day,
                                            time.Hour, time.Minute, 0);
            OperationSettingPage.operationInfo.ControllerDateTime = dateTime;
        }
        #endregion
        #region private void dpDate_MouseLeave(object sender, EventArgs e)
        
        // 日付入力確定
        private void dpDate_MouseLeave(object sender, EventArgs e)
        {
            DateTime date = DateTime.Now;
            // Text that does not parse, or a date outside DisplayDateStart..DisplayDateEnd, is
            // replaced by the current selection's short date, and nothing else changes. A null
            // bound makes its comparison false, so that side is not checked. Valid text becomes
            // the new SelectedDate.
            if (!DateTime.TryParse(dpDate.Text, out date))
            {
                if (dpDate.SelectedDate.HasValue)
                {
                    dpDate.Text = dpDate.SelectedDate.Value.ToShortDateString();
                }
                return;
            }
            if (date < dpDate.DisplayDateStart || date > dpDate.DisplayDateEnd)
            {
                if (dpDate.SelectedDate.HasValue)
                {
                    dpDate.Text = dpDate.SelectedDate.Value.ToShortDateString();
                }
                return;
            }

            dpDate.SelectedDate = date;
        }
        #endregion

        // 調光
        #region private void sliderDimmer_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)

        private void sliderDimmer_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!this.IsLoaded) return;
            var slider = sender as Slider;
            if (slider == null || labelDimmer == null) return;

            // The value snaps to whole units counted from Minimum, and any result strictly between
            // 0 and 5 drops to 0. With Minimum 0, 3.6 becomes 4 and then 0, while 5.4 becomes 5.
            // Assigning slider.Value here raises ValueChanged again, but the snapped value maps to
            // itself, so the repeat changes nothing.
            double minimumChange = sliderDimmerMinimumChange;
            double oldValue = slider.Value - slider.Minimum;
            double newValue = Math.Round(oldValue / minimumChange) * minimumChange;
            slider.Value = slider.Minimum + newValue;

            // 0 - 5の間は0のみ指定可能
            if (0 < slider.Value && slider.Value < 5)
            {
                slider.Value = 0;
            }

            // The label shows the value cast to int, which after snapping is already whole.
            labelDimmer.Content = String.Format("{0:D}", (int)slider.Value);
        }
        #endregion
        #region private void sliderColor_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)

        private void sliderColor_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (!this.IsLoaded) return;
            var slider = sender as Slider;
            if (slider == null || labelColor == null) return;

            // Snaps to multiples of 10 counted from Minimum. With Minimum 2000, 2347 becomes 2350
            // and 2345 becomes 2340, because Math.Round sends the midpoint 34.5 to the even 34.
            double minimumChange = sliderColorMinimumChange;
            double oldValue = (slider.Value - slider.Minimum);
            double newValue = Math.Round(oldValue / minimumChange) * minimumChange;
            slider.Value = slider.Minimum + newValue;

            labelColor.Content = String.Format("{0:D}", (int)slider.Value);
        }
        #endregion
        #region private void btnDimmer_PreviewMouseUp(object sender, MouseButtonEventArgs e)        

        /// <summary>
        /// Sends the dimmer command once, on mouse-up of btnDimmer, rather than on each slider
        /// change.
        /// </summary>
        private void btnDimmer_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            this.OrderCurrentDimmerWithSliderDimmerValue();
        }
        #endregion

        #region private void OrderCurrentDimmerWithSliderDimmerValue()
        /// <summary>
        /// Converts the slider percentage into half-percent steps, so 37 becomes 74, and orders it
        /// for target 1 on the selected controller. IR mode uses lcirObj, which takes one more
        /// flag. Otherwise the persistent connection is opened first when closed.
        /// </summary>
        private void OrderCurrentDimmerWithSliderDimmerValue()
        {
            if (CommonDef.isDemoModeFlag) return;

            byte half = (byte)(this.sliderDimmer.Value * 2);
            byte target = 1;
            try
            {
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.OrderCurrentDimmer(half, CGI.SelectedControllerNo, target, 0, false, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.OrderCurrentDimmer(half, CGI.SelectedControllerNo, target, 0, false);
                }
            }
            catch (Exception ex)
            {
                // A not-connected device returns without touching the cached value. Any other
                // failure shows the message and caches 255, which DisplayOperationInfo shows as
                // "--" instead of moving the slider.
                if(Utility.IsDeviceNotConnectedException(ex))
                {
                    return;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                half = 255;
            }
            // On success the sent half-percent value is cached as the controller's current dimmer
            // level, which DisplayOperationInfo reads back.
            CGI.GetControllerInfo().CurrentInfo.CurrentDimmer1Half = half;
        }
        #endregion

        #region private void btnColor_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        private void btnColor_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            this.OrderCurrentColorTempWithSliderColorValue();
        }
        #endregion
        #region private void OrderCurrentColorTempWithSliderColorValue()
        /// <summary>
        /// Sends the color temperature in the slider's own units; the double is truncated to
        /// ushort. A non-connection failure caches 65535, which DisplayOperationInfo shows as
        /// "----"; a not-connected device leaves the cache as it was.
        /// </summary>
        private void OrderCurrentColorTempWithSliderColorValue()
        {
            if (CommonDef.isDemoModeFlag) return;

            ushort value = (ushort)this.sliderColor.Value;
            try
            {
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.OrderCurrentColorTemp(value, CGI.SelectedControllerNo, 0, false, false);
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.OrderCurrentColorTemp(value, CGI.SelectedControllerNo, 0, false);
                }
            }
            catch (Exception ex)
            {
                if(Utility.IsDeviceNotConnectedException(ex))
                {
                    return;
                }

                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                value = 65535;
            }
            CGI.GetControllerInfo().CurrentInfo.CurrentColorTemp = value;
        }
        #endregion

        // 時刻
        #region private void utpTime_ComboHourSelectionChanged(object sender, RoutedEventArgs e)
        private void utpTime_ComboHourSelectionChanged(object sender, RoutedEventArgs e)
        {
            // The hour, minute and hour-minute events share one core routine that differs only in
            // which index it checks first.
            utpTime_ComboSelectionChangedCore(sender, UserTimePicker.ComboTimeKind.HOUR);
        }
        #endregion
        #region private void utpTime_ComboMinuteSelectionChanged(object sender, RoutedEventArgs e)
        private void utpTime_ComboMinuteSelectionChanged(object sender, RoutedEventArgs e)
        {
            utpTime_ComboSelectionChangedCore(sender, UserTimePicker.ComboTimeKind.MINUTE);
        }
        #endregion
        #region private void utpTime_ComboHourMinuteSelectionChanged(object sender, RoutedEventArgs e)
        private void utpTime_ComboHourMinuteSelectionChanged(object sender, RoutedEventArgs e)
        {
            utpTime_ComboSelectionChangedCore(sender, UserTimePicker.ComboTimeKind.HOUR_MINUTE);
        }
        #endregion
        #region private void utpTime_ComboSelectionChangedCore(object sender, UserTimePicker.ComboTimeKind comboTimeKind)
        /// <summary>
        /// Ignores changes before load, and events whose changed part has no selection (-1). An
        /// unselected other part counts as 0, so picking hour 9 with no minute gives 9:00. The
        /// indexes are used directly as clock values.
        /// </summary>
        private void utpTime_ComboSelectionChangedCore(object sender, UserTimePicker.ComboTimeKind comboTimeKind)
        {
            if (!this.IsLoaded) return;
            var utp = sender as UserTimePicker;
            if (utp == null) return;

            switch (comboTimeKind)
            {
                case UserTimePicker.ComboTimeKind.HOUR:
                    if (utp.HourSelectedIndex < 0) return;
                    break;

                case UserTimePicker.ComboTimeKind.MINUTE:
                    if (utp.MinuteSelectedIndex < 0) return;
                    break;

                case UserTimePicker.ComboTimeKind.HOUR_MINUTE:
                    if (utp.HourMinuteSelectedIndex < 0) return;
                    break;
            }

            int hour = utp.HourSelectedIndex;
            int minute = utp.MinuteSelectedIndex;
            switch (comboTimeKind)
            {
                // どちらか片方だけ指定された場合，もう一方が-1ならば0にする.
                case UserTimePicker.ComboTimeKind.HOUR:
                    if (minute < 0) minute = 0;
                    break;

                case UserTimePicker.ComboTimeKind.MINUTE:
                    if (hour < 0) hour = 0;
                    break;

                // 両方とも変わる場合，-1ならば0にする.
                case UserTimePicker.ComboTimeKind.HOUR_MINUTE:
                    if (minute < 0) minute = 0;
                    if (hour < 0) hour = 0;
                    break;
            }

            // 時分(今の時, 分) + 年月日(今の年, 月, 日)
            DateTime time = new DateTime(1, 1, 1, hour, minute, 0);
            // The picked time replaces only the hour and minute of the stored controller date, and
            // seconds become 0. The DateTime constructor above throws ArgumentOutOfRangeException
            // if an index exceeds 23 hours or 59 minutes.
            DateTime date = OperationSettingPage.operationInfo.ControllerDateTime;
            DateTime dateTime = new DateTime(date.Year, date.Month, date.Day,
                                            time.Hour, time.Minute, 0);
            OperationSettingPage.operationInfo.ControllerDateTime = dateTime;
        }
        #endregion

        // 印刷
        #region protected override void miPrint_Click(object sender, RoutedEventArgs e)

        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            var gridPrint = this.gridPage;
            // Prints the whole page grid and passes the title text as the second argument.
            Utility.PrintVisual(gridPrint, this.lblTitle.Content.ToString());
        }

        #endregion

        #region utbSensitivitySettingMode_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        /// <summary>
        /// Redraws the sensitivity grids for the current IsSensitivitySettingModeSimple value, then
        /// closes the main window's tooltip if one is set.
        /// </summary>
        private void utbSensitivitySettingMode_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var utb = sender as UserToggleButton;
            if (utb == null)
            {
                return;
            }
            ChangeSensitivitySettingModeVisibility();

            if (MP.TooltipInfo != null)
            {
                MP.TooltipInfo.IsOpen = false;
            }
        }
        #endregion

        #region private void utbCombination_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        /// <summary>
        /// Redraws the individual and combined contact grids for IsContactCombination, then closes
        /// the main window's tooltip if one is set.
        /// </summary>
        private void utbCombination_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var utb = sender as UserToggleButton;
            if (utb == null)
            {
                return;
            }
            ChangeCombinationVisibility();

            if (MP.TooltipInfo != null)
            {
                MP.TooltipInfo.IsOpen = false;
            }
        }
        #endregion
        #region private void utbContactModeCombi_MouseLeftButtonDown/utbLogicCombi_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        /// <summary>
        /// Mode and logic together select one of the four contact tables, so both combined toggles
        /// refresh it.
        /// </summary>
        private void utbContactModeCombi_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ChangeDgContactItemSource();
        }

        private void utbLogicCombi_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            ChangeDgContactItemSource();
        }
        #endregion

        // 送信
        #region private void btnUpdateOperatingTime1_Click(object sender, RoutedEventArgs e)

        private void btnUpdateOperatingTime1_Click(object sender, RoutedEventArgs e)
        {
            // The confirmation comes before the demo check, so demo mode still shows the dialog.
            // The item string tells SendRecv.SendOperationSettings which single action to send.
            if (Utility.MessageBoxShow(Properties.Resources.OPERATION_TIME_UPDATE_CONFIRM_MESSAGE, UserMessageBox.MessageKind.CONFIRM) != UserMessageBox.ButtonResult.OK) return;

            if (CommonDef.isDemoModeFlag) return;

            if (_backgroundWorker.IsBusy) return;
            _backgroundWorker.RunWorkerAsync(new SendRecvArgument(true, "UpdateOperatingTime1"));
        }
        #endregion

        // 送信
        #region private void btnUpdateOperatingTime2_Click(object sender, RoutedEventArgs e)

        private void btnUpdateOperatingTime2_Click(object sender, RoutedEventArgs e)
        {
            // Same as the circuit 1 handler, but with the UpdateOperatingTime2 item.
            if (Utility.MessageBoxShow(Properties.Resources.OPERATION_TIME_UPDATE_CONFIRM_MESSAGE, UserMessageBox.MessageKind.CONFIRM) != UserMessageBox.ButtonResult.OK) return;

            if (CommonDef.isDemoModeFlag) return;

            if (_backgroundWorker.IsBusy) return;
            _backgroundWorker.RunWorkerAsync(new SendRecvArgument(true, "UpdateOperatingTime2"));
        }
        #endregion

        #region private void btnExecResetInitialIlluminationCorrection_Click(object sender, RoutedEventArgs e)

        /// <summary>
        /// Starts at once with no confirmation, unlike the operating time and clear-settings
        /// actions.
        /// </summary>
        private void btnExecResetInitialIlluminationCorrection_Click(object sender, RoutedEventArgs e)
        {
            if (CommonDef.isDemoModeFlag) return;

            if (_backgroundWorker.IsBusy) return;
            _backgroundWorker.RunWorkerAsync(new SendRecvArgument(true, "ResetInitialIlluminationCorrection"));
        }
        #endregion

        // 送信
        #region private void btnSendIniIllumi_Click(object sender, RoutedEventArgs e)

        private void btnSendIniIllumi_Click(object sender, RoutedEventArgs e)
        {
            // Sends only the initial illuminance, using the IniIllumi item.
            if (CommonDef.isDemoModeFlag) return;

            if (_backgroundWorker.IsBusy) return;
            _backgroundWorker.RunWorkerAsync(new SendRecvArgument(true, "IniIllumi"));
        }
        #endregion

        // 送信
        #region private void btnSendTargetIllumi_Click(object sender, RoutedEventArgs e)

        private void btnSendTargetIllumi_Click(object sender, RoutedEventArgs e)
        {
            // DoWork also hands scene 0 to SendOperationSettings, and tbTargetIllumi is bound to
            // that scene.
            if (CommonDef.isDemoModeFlag) return;

            if (_backgroundWorker.IsBusy) return;
            _backgroundWorker.RunWorkerAsync(new SendRecvArgument(true, "TargetIllumi"));
        }
        #endregion

        // 送信
        #region private void btnExecSensitivitySetting_Click(object sender, RoutedEventArgs e)

        private void btnExecSensitivitySetting_Click(object sender, RoutedEventArgs e)
        {
            // Runs the sensitivity setting on the controller with the ExecSensitivitySetting item
            // and no confirmation.
            if (CommonDef.isDemoModeFlag) return;

            if (_backgroundWorker.IsBusy) return;
            _backgroundWorker.RunWorkerAsync(new SendRecvArgument(true, "ExecSensitivitySetting"));
        }
        #endregion

        // 送信
        #region private void btnExecIllumiSensorCorrection_Click(object sender, RoutedEventArgs e)

        private void btnExecIllumiSensorCorrection_Click(object sender, RoutedEventArgs e)
        {
            // Runs the illuminance sensor correction with the IllumiSensorCorrection item and no
            // confirmation.
            if (CommonDef.isDemoModeFlag) return;

            if (_backgroundWorker.IsBusy) return;
            _backgroundWorker.RunWorkerAsync(new SendRecvArgument(true, "IllumiSensorCorrection"));
        }
        #endregion
        
        // リレー1
        #region private void comboContactMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        private void comboContactMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores changes before load and cleared selections, and closes any open main-window
            // tooltip. The VENTI test reads ContactMode1 or ContactMode2 from OperationInfo, not
            // the combo index.
            if (!this.IsLoaded) return;
            var comboC = sender as ComboBox;
            if (comboC == null) return;
            int selectedNo = comboC.SelectedIndex;
            if (selectedNo < 0) return;

            if (MP.TooltipInfo != null)
            {
                MP.TooltipInfo.IsOpen = false;
            }
            
            // Any combo other than comboContactMode1 is treated as contact 2.
            if (comboC.Equals(comboContactMode1))
            {
                // グリッド(換気扇動作遅れ時間)表示変更
                if (OperationSettingPage.operationInfo.ContactMode1 == LightingControl.CONTACT_MODE.VENTI)
                {
                    Utility.ChangeEnableDisable(gridVentilatorDelay1, true);
                }
                else
                {
                    Utility.ChangeEnableDisable(gridVentilatorDelay1, false);
                }

                this.ChangeTooltipContactModeContent(true);                
            }
            else
            {
                // グリッド(換気扇動作遅れ時間)表示変更
                if (OperationSettingPage.operationInfo.ContactMode2 == LightingControl.CONTACT_MODE.VENTI)
                {
                    Utility.ChangeEnableDisable(gridVentilatorDelay2, true);
                }
                else
                {
                    Utility.ChangeEnableDisable(gridVentilatorDelay2, false);
                }

                this.ChangeTooltipContactModeContent(false);
            }
        }
        #endregion

        // 送信
        #region private void btnSendAddressNo_Click(object sender, RoutedEventArgs e)

        private void btnSendAddressNo_Click(object sender, RoutedEventArgs e)
        {
            // 変更後とコントローラーNoが同じ
            if(CGI.GetControllerInfo().No == OperationSettingPage.operationInfo.AddressNo)
            {
                // Nothing is sent when the new address equals the selected controller's own
                // number.
                return;
            }

            // 変更後の番号が重複しているか確認
            foreach (ControllerInfo controllerInfo in CGI.ControllerInfos)
            {
                // A number already used by any known controller is refused with an error box; the
                // current controller's own number was handled just above.
                if (controllerInfo.No == OperationSettingPage.operationInfo.AddressNo)
                {
                    Utility.MessageBoxShow(Properties.Resources.ADDRESS_DUPLICATE_MESSAGE, UserMessageBox.MessageKind.ERROR);
                    return;
                }
            }

            // Outside IR mode the confirmation gets a blank line and an extra paragraph.
            String strMsg = Properties.Resources.ADDRESS_CHANGE_CONFIRM_MESSAGE;
            if (!MainWindow.IsIRMode)
            {
                strMsg += "" + Environment.NewLine + Environment.NewLine;
                strMsg += Properties.Resources.ADDRESS_CHANGE_CONFIRM_MESSAGE_ADD;
            }
            if (Utility.MessageBoxShow(strMsg, UserMessageBox.MessageKind.CONFIRM) != UserMessageBox.ButtonResult.OK) return;

            if (CommonDef.isDemoModeFlag) return;

            // If the worker is busy, the method returns before the flag below is cleared.
            // Otherwise CommonDef.isConfigUpdated becomes false right after queuing, before the
            // send has finished.
            if (_backgroundWorker.IsBusy) return;
            // 動作設定のアドレスNo変更
            _backgroundWorker.RunWorkerAsync(new SendRecvArgument(true, "AddressNo"));

            // 念のためフラグを変えておく
            CommonDef.isConfigUpdated = false;
        }
        #endregion

        // 送信
        #region private void btnSendGroupNo_Click(object sender, RoutedEventArgs e)

        private void btnSendGroupNo_Click(object sender, RoutedEventArgs e)
        {
            // 変更前と同じ
            if (CGI.GetControllerInfo().GroupNo == OperationSettingPage.operationInfo.GroupNo)
            {
                // Compares against the controller's stored GroupNo. Unlike the address, a group
                // number is not checked for duplicates.
                return;
            }

            String strMsg = Properties.Resources.GROUP_CHANGE_CONFIRM_MESSAGE;
            if (!MainWindow.IsIRMode)
            {
                strMsg += "" + Environment.NewLine + Environment.NewLine;
                strMsg += Properties.Resources.GROUP_CHANGE_CONFIRM_MESSAGE_ADD;
            }
            if (Utility.MessageBoxShow(strMsg, UserMessageBox.MessageKind.CONFIRM) != UserMessageBox.ButtonResult.OK) return;

            if (CommonDef.isDemoModeFlag) return;

            // Same busy and flag order as the address handler: the flag is cleared only when the
            // send was actually queued.
            if (_backgroundWorker.IsBusy) return;
            // 動作設定のグループNo変更
            _backgroundWorker.RunWorkerAsync(new SendRecvArgument(true, "GroupNo"));

            // 念のためフラグを変えておく
            CommonDef.isConfigUpdated = false;
        }
        #endregion

        #region private void btnExecSelfTest_Click(object sender, RoutedEventArgs e)

        /// <summary>
        /// The self test starts with no confirmation.
        /// </summary>
        private void btnExecSelfTest_Click(object sender, RoutedEventArgs e)
        {
            if (CommonDef.isDemoModeFlag) return;

            if (_backgroundWorker.IsBusy) return;
            _backgroundWorker.RunWorkerAsync(new SendRecvArgument(true, "SelfTest"));
        }
        #endregion

        #region private void btnExecClearSettings_Click(object sender, RoutedEventArgs e)
        /// <summary>
        /// Clearing settings needs an OK in the confirm box first.
        /// </summary>
        private void btnExecClearSettings_Click(object sender, RoutedEventArgs e)
        {
            if (Utility.MessageBoxShow(Properties.Resources.CLEAR_SETTINGS_CONFIRM_MESSAGE, UserMessageBox.MessageKind.CONFIRM) != UserMessageBox.ButtonResult.OK) return;

            if (CommonDef.isDemoModeFlag) return;

            if (_backgroundWorker.IsBusy) return;
            _backgroundWorker.RunWorkerAsync(new SendRecvArgument(true, "ClearSettings"));
        }
        #endregion

        // 現在時刻
        #region private void btnCurrentTime_Click(object sender, RoutedEventArgs e)
        private void btnCurrentTime_Click(object sender, RoutedEventArgs e)
        {
            // Fills the picker controls from the PC clock. This sets only control selections;
            // operationInfo.ControllerDateTime changes only through the date and time handlers.
            this.dpDate.SelectedDate = this.dpDate.DisplayDate = DateTime.Now.Date;
            this.utpTime.HourSelectedIndex = DateTime.Now.Hour;
            this.utpTime.MinuteSelectedIndex = DateTime.Now.Minute;
        }
        #endregion

        // 類型, 動作設定, 対象
        #region private void comboTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)

        private void comboTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only comboController is handled. The index picks from CGI.ControllerInfos in the
            // order Page_Loaded added names, becomes SelectedControllerNo, and the page rebinds to
            // that controller's OperationInfo and scene 0.
            if (!this.IsLoaded) return;
            var cb = sender as ComboBox;
            if (cb == null) return;
            int selectedNo = cb.SelectedIndex;
            if (selectedNo < 0) return;

            if (cb.Equals(comboController))
            {
                CGI.SelectedControllerNo = CGI.ControllerInfos[selectedNo].No;
                ControllerInfo controllerInfo = CGI.GetControllerInfo();
                if (controllerInfo == null)
                {
                    return;
                }

                this.comboType.SelectedIndex = Utility.GetCntlTypeIndex(controllerInfo.CntlType);
                OperationSettingPage.operationInfo = controllerInfo.OperationInfo;
                // An address of 0 is replaced by the selected controller's number, so the address
                // box starts from it.
                if (OperationSettingPage.operationInfo.AddressNo == 0)
                {
                    OperationSettingPage.operationInfo.AddressNo = CGI.SelectedControllerNo;
                }
                this.DataContext = OperationSettingPage.operationInfo;

                SceneInfo sceneInfo = controllerInfo.SceneInfos[0];
                tbTargetIllumi.DataContext = sceneInfo;
                this.DisplayOperationInfo();
            }
        }
        #endregion
        #region private void comboType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        /// <summary>
        /// Applies the chosen type through SetCntlType, then rebuilds the kind list, which resets
        /// operationKind when the current kind is not offered for the new type.
        /// </summary>
        private void comboType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.IsLoaded) return;
            ComboBox cb = sender as ComboBox;
            if (cb == null) return;

            SetCntlType(cb, this.imageType);
            this.SetComboKindItems();
        }
        #endregion

        #region private void comboKind_SelectionChanged(object sender, SelectionChangedEventArgs e)

        /// <summary>
        /// The position is turned into operationKind by SetOperationKind before ChangeGridOperation
        /// uses it to pick the grid.
        /// </summary>
        private void comboKind_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.IsLoaded) return;
            ComboBox cb = sender as ComboBox;
            if (cb == null) return;
            int selectedNo = cb.SelectedIndex;
            if (selectedNo < 0) return;

            SetOperationKind(selectedNo);

            if (MP.TooltipInfo != null)
            {
                MP.TooltipInfo.IsOpen = false;
            }
            ChangeGridOperation();
        }
        #endregion

        #region private void SetOperationKind(int comboKindOffset)

        // コンボの選択位置から動作設定項目を指定
        private void SetOperationKind(int comboKindOffset)
        {
            // Inverse of the mapping in SetComboKindSelectedIndex. Illuminance-sensor type:
            // positions 0–2 stay, and 3 or above add 1, so 3 becomes CONTACT_FUNCTION (4).
            // Sensorless: 0 stays and the rest add 3, so 1 becomes 4 and 8 becomes OTHER (11). A
            // type not listed leaves operationKind unchanged.
            switch (CGI.GetControllerInfo().CntlType)
            {
                case ControllerInfo.CNTL_TYPE.ILLUMI_SENSOR:
                    // 人体センサー項目の分を補完
                    if (comboKindOffset <= (int)OpeKind.ILLUMI_CONTROL)
                    {
                        OperationSettingPage.operationKind = (OpeKind)comboKindOffset;
                    }
                    else
                    {
                        OperationSettingPage.operationKind = (OpeKind)(comboKindOffset + 1);
                    }
                    break;

                case ControllerInfo.CNTL_TYPE.UNKNOWN:
                case ControllerInfo.CNTL_TYPE.ILLUMI_HUMAN_SENSOR:
                    OperationSettingPage.operationKind = (OpeKind)comboKindOffset;
                    break;

                case ControllerInfo.CNTL_TYPE.SENSORLESS:
                    // センサー項目の分を補完
                    if (comboKindOffset == 0)
                    {
                        OperationSettingPage.operationKind = (OpeKind)comboKindOffset;
                    }
                    else
                    {
                        OperationSettingPage.operationKind = (OpeKind)(comboKindOffset + 3);
                    }
                    break;
            }
        }

        #endregion

        // 照度動作設定
        #region private void comboDimmerOutputMode_SelectionChanged(object sender, SelectionChangedEventArgs e)

        private void comboDimmerOutputMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Closes any open main-window tooltip and redraws the mode grids from
            // OperationInfo.DimmingOutputMode, not from the combo index.
            if (!this.IsLoaded) return;
            ComboBox cb = sender as ComboBox;
            if (cb == null) return;
            int selectedNo = cb.SelectedIndex;
            if (selectedNo < 0) return;

            if (MP.TooltipInfo != null)
            {
                MP.TooltipInfo.IsOpen = false;
            }

            this.ChangeDimmerOutputModeVisibility();
        }
        #endregion

        // 始動照度
        #region private void tbIniIllumi_MouseLeave(object sender, EventArgs e)

        private void tbIniIllumi_MouseLeave(object sender, EventArgs e)
        {
            // The MouseLeave handlers rewrite the text from the bound source value. When a
            // validation rule rejects input, the source keeps its old value, so leaving the box
            // restores the last accepted number.
            this.tbIniIllumi.Text = ((OperationInfo)this.DataContext).InitialIlluminationLevel.ToString();
        }
        #endregion

        // 始動照度補正時間
        #region private void tbIniIllumiCorrectionTime_MouseLeave(object sender, EventArgs e)

        private void tbIniIllumiCorrectionTime_MouseLeave(object sender, EventArgs e)
        {
            // Deca properties store the displayed number divided by 10, so a stored 600 shows as
            // 6000, inside the 5000–100000 rule range.
            this.tbIniIllumiCorrectionTime.Text = (((OperationInfo)this.DataContext).IniIllumiCorrectionPeriodDeca * 10).ToString();
        }
        #endregion

        // タイマー
        #region private void tbOperatingTime1_MouseLeave(object sender, EventArgs e)

        private void tbOperatingTime1_MouseLeave(object sender, EventArgs e)
        {
            // Same ×10 display conversion for the circuit 1 operating time.
            this.tbOperatingTime1.Text = (((OperationInfo)this.DataContext).ElapsedOperatingTime1Deca * 10).ToString();
        }
        #endregion
        #region private void tbOperatingTime2_MouseLeave(object sender, EventArgs e)

        private void tbOperatingTime2_MouseLeave(object sender, EventArgs e)
        {
            // Same ×10 display conversion for the circuit 2 operating time.
            this.tbOperatingTime2.Text = (((OperationInfo)this.DataContext).ElapsedOperatingTime2Deca * 10).ToString();
        }
        #endregion

        // 始動照度補正の比率
        #region private void tbIniIllumiCorrectionDimmer_MouseLeave(object sender, EventArgs e)

        private void tbIniIllumiCorrectionDimmer_MouseLeave(object sender, EventArgs e)
        {
            // Half properties store twice the shown value, so the stored value is halved for
            // display.
            this.tbIniIllumiCorrectionDimmer.Text = (((OperationInfo)this.DataContext).IniIllumiCorrectionDimmingRateHalf / 2).ToString();
        }
        #endregion

        // 出力比率
        #region private void tbBalanceRate_MouseLeave(object sender, EventArgs e)

        private void tbBalanceRate_MouseLeave(object sender, EventArgs e)
        {
            // Shown as stored; the balance rate uses the 0–100 rule.
            this.tbBalanceRate.Text = ((OperationInfo)this.DataContext).BalanceRate.ToString();
        }
        #endregion

        // 白色光源の色温度
        #region private void tbWhiteColorTemp_MouseLeave(object sender, EventArgs e)

        private void tbWhiteColorTemp_MouseLeave(object sender, EventArgs e)
        {
            this.tbWhiteColorTemp.Text = ((OperationInfo)this.DataContext).WhiteColorTemp.ToString();
        }
        #endregion

        // 白色光源の光束
        #region private void tbWhiteLuminousFlux_MouseLeave(object sender, EventArgs e)

        private void tbWhiteLuminousFlux_MouseLeave(object sender, EventArgs e)
        {
            this.tbWhiteLuminousFlux.Text = ((OperationInfo)this.DataContext).WhiteLuminousFlux.ToString();
        }
        #endregion

        // 電球色光源の色温度
        #region private void tbIncanColorTemp_MouseLeave(object sender, EventArgs e)

        private void tbIncanColorTemp_MouseLeave(object sender, EventArgs e)
        {
            this.tbIncanColorTemp.Text = ((OperationInfo)this.DataContext).IncanColorTemp.ToString();
        }
        #endregion

        // 電球色光源の光束
        #region private void tbIncanLuminousFlux_MouseLeave(object sender, EventArgs e)

        private void tbIncanLuminousFlux_MouseLeave(object sender, EventArgs e)
        {
            this.tbIncanLuminousFlux.Text = ((OperationInfo)this.DataContext).IncanLuminousFlux.ToString();
        }
        #endregion

        // 照度ゆらぎ
        #region private void tbIllumiVariation1_MouseLeave(object sender, EventArgs e)

        private void tbIllumiVariation1_MouseLeave(object sender, EventArgs e)
        {
            // ×10 display conversion: a stored 255 shows as 2550, the top of this box's rule
            // range.
            this.tbIllumiVariation1.Text = (((OperationInfo)this.DataContext).IllumiVariation1Deca * 10).ToString();
        }
        #endregion
        #region private void tbIllumiVariation2_MouseLeave(object sender, EventArgs e)

        private void tbIllumiVariation2_MouseLeave(object sender, EventArgs e)
        {
            // Same ×10 conversion as circuit 1.
            this.tbIllumiVariation2.Text = (((OperationInfo)this.DataContext).IllumiVariation2Deca * 10).ToString();
        }
        #endregion

        // 目標照度
        #region private void tbTargetIllumi_MouseLeave(object sender, EventArgs e)

        private void tbTargetIllumi_MouseLeave(object sender, EventArgs e)
        {
            // Target illuminance comes from the box's own DataContext, scene 0, not from the
            // page's OperationInfo.
            this.tbTargetIllumi.Text = ((SceneInfo)(this.tbTargetIllumi.DataContext)).TargetIllumiLevel.ToString();
        }
        #endregion

        //ちらつき防止レベル
        #region private void tbChattering_MouseLeave(object sender, EventArgs e)

        private void tbChattering_MouseLeave(object sender, EventArgs e)
        {
            this.tbChattering.Text = ((OperationInfo)this.DataContext).Chattering.ToString();
        }
        #endregion

        //センサーオフセット
        #region private void tbHumanSensorOffsetCenter_MouseLeave(object sender, EventArgs e)

        private void tbHumanSensorOffsetCenter_MouseLeave(object sender, EventArgs e)
        {
            this.tbHumanSensorOffsetCenter.Text = ((OperationInfo)this.DataContext).HumanSensorOffsetCenter.ToString();
        }
        #endregion
        #region private void tbHumanSensorOffsetWidth_MouseLeave(object sender, EventArgs e)

        private void tbHumanSensorOffsetWidth_MouseLeave(object sender, EventArgs e)
        {
            this.tbHumanSensorOffsetWidth.Text = ((OperationInfo)this.DataContext).HumanSensorOffsetWidth.ToString();
        }
        #endregion

        //ポプコーンパルス
        #region private void tbPopcornPulseWidth_MouseLeave(object sender, EventArgs e)

        private void tbPopcornPulseWidth_MouseLeave(object sender, EventArgs e)
        {
            // Pulse width is stored as the shown value divided by 10, so a stored 100 shows as
            // 1000, the rule maximum.
            this.tbPopcornPulseWidth.Text = (((OperationInfo)this.DataContext).HumanSensorCondPulseWidthDeca * 10).ToString();
        }
        #endregion
        #region private void tbPopcornPulseTimes_MouseLeave(object sender, EventArgs e)

        private void tbPopcornPulseTimes_MouseLeave(object sender, EventArgs e)
        {
            // Pulse count is shown as stored and validated to 1–5.
            this.tbPopcornPulseTimes.Text = ((OperationInfo)this.DataContext).HumanSensorCondNumberDetected.ToString();
        }
        #endregion

        // 人体動作設定照度
        #region private void tbHumanSenseIllumi_MouseLeave(object sender, EventArgs e)

        private void tbHumanSenseIllumi_MouseLeave(object sender, EventArgs e)
        {
            // Shows UnlightingIllumi unscaled; the toggle handlers set it to 10 or 0.
            this.tbHumanSenseIllumi.Text = ((OperationInfo)this.DataContext).UnlightingIllumi.ToString();
        }
        #endregion

        // リレー
        #region private void tbVentilatorDelay1_MouseLeave(object sender, EventArgs e)

        private void tbVentilatorDelay1_MouseLeave(object sender, EventArgs e)
        {
            //--------処理--------//
            this.tbVentilatorDelay1.Text = (((OperationInfo)this.DataContext).VentilatorDelayTime1Deca * 10).ToString();
        }
        #endregion

        #region private void tbVentilatorDelay2_MouseLeave(object sender, EventArgs e)

        /// <summary>
        /// ×10 display conversion; this box shares the 0–2550 rule with the variation boxes.
        /// </summary>
        private void tbVentilatorDelay2_MouseLeave(object sender, EventArgs e)
        {
            //--------処理--------//
            this.tbVentilatorDelay2.Text = (((OperationInfo)this.DataContext).VentilatorDelayTime2Deca * 10).ToString();
        }
        #endregion

        #region private void tbRatedPower1_MouseLeave(object sender, EventArgs e)

        private void tbRatedPower1_MouseLeave(object sender, EventArgs e)
        {
            // Rated power is shown as stored, with no scaling.
            this.tbRatedPower1.Text = ((OperationInfo)this.DataContext).RatedPower1.ToString();
        }
        #endregion
        #region private void tbRatedPower2_MouseLeave(object sender, EventArgs e)

        private void tbRatedPower2_MouseLeave(object sender, EventArgs e)
        {
            this.tbRatedPower2.Text = ((OperationInfo)this.DataContext).RatedPower2.ToString();
        }
        #endregion
        #region private void tbDuty_MouseLeave(object sender, EventArgs e)

        // DUTY比率
        private void tbDuty_MouseLeave(object sender, EventArgs e)
        {
            // Stored in half-percent steps and shown with one decimal place, so 75 shows as 37.5
            // and 1 as 0.5.
            this.tbDuty.Text = (((OperationInfo)this.DataContext).DimmSignalDutyHalf / 2.0f).ToString("F1");
        }
        #endregion

        // 日光ランプ影響度(0 - 100%)
        #region private void tbDaylightCorrection_MouseLeave(object sender, EventArgs e)

        private void tbDaylightCorrection_MouseLeave(object sender, EventArgs e)
        {
            this.tbDaylightCorrection.Text = ((OperationInfo)this.DataContext).DaylightCorrection.ToString();
        }
        #endregion

        // 時刻調整
        #region private void tbTimeCorrection_MouseLeave(object sender, EventArgs e)

        private void tbTimeCorrection_MouseLeave(object sender, EventArgs e)
        {
            // The time correction is shown as stored; its own rule type checks the typed value.
            this.tbTimeCorrection.Text = ((OperationInfo)this.DataContext).TimeCorrection.ToString();
        }
        #endregion

        // アドレスNo
        #region private void tbAddressNo_MouseLeave(object sender, EventArgs e)

        private void tbAddressNo_MouseLeave(object sender, EventArgs e)
        {
            //--------処理--------//
            this.tbAddressNo.Text = ((OperationInfo)this.DataContext).AddressNo.ToString();
        }
        #endregion

        // グループNo
        #region private void tbGroupNo_MouseLeave(object sender, EventArgs e)

        private void tbGroupNo_MouseLeave(object sender, EventArgs e)
        {
            // The group number is shown as stored, within the 0–255 rule.
            this.tbGroupNo.Text = ((OperationInfo)this.DataContext).GroupNo.ToString();
        }
        #endregion

        #region private void tbSensorGain_MouseLeave(object sender, EventArgs e)

        private void tbSensorGain_MouseLeave(object sender, EventArgs e)
        {
            // Gain is shown as stored, with no scaling.
            this.tbSensorGain.Text = ((OperationInfo)this.DataContext).IllumiSensorGain.ToString();
        }
        #endregion
        #region private void tbSensorVal_MouseLeave(object sender, EventArgs e)

        private void tbSensorVal_MouseLeave(object sender, EventArgs e)
        {
            // The sensor value is shown as stored; it shares the 0–255 rule.
            this.tbSensorVal.Text = ((OperationInfo)this.DataContext).IllumiSensorValue.ToString();
        }
        #endregion

        #region private void btnDimmerColorSensitivitySetting_Click(object sender, RoutedEventArgs e)
        private void btnDimmerColorSensitivitySetting_Click(object sender, RoutedEventArgs e)
        {
            // Shows the dimmer and color sensitivity panel; btnClose collapses it, and the
            // constructor starts it collapsed.
            gridDimmerColorSensitivitySetting.Visibility = Visibility.Visible;
        }
        #endregion

        #region private void btnClose_Click(object sender, RoutedEventArgs e)
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            gridDimmerColorSensitivitySetting.Visibility = Visibility.Collapsed;
        }
        #endregion

        //--------プライベートメソッド(変更)--------//
        #region private void SetComboKindSelectedIndex()
        private void SetComboKindSelectedIndex()
        {
            // 一度すべて使えるようにしておく(あとでONにする)
            Utility.ChangeEnableDisable(gridGroup, true);
            // gridGroup, gridIllumiSensor and gridHumanSensorStatus are re-enabled first, then the
            // type switch disables what that type lacks. gridGroup is not disabled by any branch
            // here.
            Utility.ChangeEnableDisable(gridIllumiSensor, true);
            Utility.ChangeEnableDisable(gridHumanSensorStatus, true);

            // 設定初期化のツールチップ
            tooltipClearSettings.Content = Properties.Resources.TOOLTIP_CLEAR_SETTINGS_TEXT_IR;

            // Maps operationKind to a position in the list SetComboKindItems built.
            // Illuminance-sensor type: kinds up to ILLUMI_CONTROL keep their number, later ones
            // drop by 1, and HUMAN_SENSOR goes to 0. Sensorless: later kinds drop by 3, so OTHER
            // (11) becomes 8, and the three sensor kinds go to 0. Only SelectedIndex changes;
            // operationKind keeps its value.
            ControllerInfo.CNTL_TYPE type = CGI.GetControllerInfo().CntlType;
            switch (type)
            {
                case ControllerInfo.CNTL_TYPE.ILLUMI_SENSOR:
                    // 人体センサー状態 使用不可で開始
                    Utility.ChangeEnableDisable(gridHumanSensorStatus, false);

                    // 人体センサー付のときはそのまま。照度センサー付のときは－１、センサーレスのときは－３して選択位置とする。
                    switch (operationKind)
                    {
                        // [ 0 ]: 調光動作設定（View上の順）
                        case OpeKind.DIMM_OUTPUT_MODE:
                        case OpeKind.ILLUMI_SENSOR:
                        case OpeKind.ILLUMI_CONTROL:
                            comboKind.SelectedIndex = (int)operationKind;
                            break;

                        case OpeKind.CONTACT_FUNCTION:
                        case OpeKind.RATED_POWER:
                        case OpeKind.POWER_RESTORING:
                        case OpeKind.DIMMING_SIGNAL:
                        case OpeKind.DATE_TIME:
                        case OpeKind.ADDRESS_GROUP:
                        case OpeKind.ALERT_DISPLAY:
                        case OpeKind.OTHER:
                            comboKind.SelectedIndex = (int)operationKind - 1;
                            break;

                        case OpeKind.HUMAN_SENSOR:
                            comboKind.SelectedIndex = 0;
                            break;
                    }
                    break;

                case ControllerInfo.CNTL_TYPE.UNKNOWN:
                case ControllerInfo.CNTL_TYPE.ILLUMI_HUMAN_SENSOR:
                    comboKind.SelectedIndex = (int)operationKind;
                    break;

                case ControllerInfo.CNTL_TYPE.SENSORLESS:
                    // Sensorless controllers get both the illuminance sensor grid and the human
                    // sensor status grid disabled.
                    Utility.ChangeEnableDisable(gridIllumiSensor, false);
                    Utility.ChangeEnableDisable(gridHumanSensorStatus, false);
                    // 人体センサー付のときはそのまま。照度センサー付のときは－１、センサーレスのときは－３して選択位置とする。
                    switch (operationKind)
                    {
                        // [ 0 ]: 調光動作設定（View上の順）
                        case OpeKind.DIMM_OUTPUT_MODE:
                            comboKind.SelectedIndex = (int)operationKind;
                            break;

                        case OpeKind.CONTACT_FUNCTION:
                        case OpeKind.RATED_POWER:
                        case OpeKind.POWER_RESTORING:
                        case OpeKind.DIMMING_SIGNAL:
                        case OpeKind.DATE_TIME:
                        case OpeKind.ADDRESS_GROUP:
                        case OpeKind.ALERT_DISPLAY:
                        case OpeKind.OTHER:
                            comboKind.SelectedIndex = (int)operationKind - 3;
                            break;

                        case OpeKind.ILLUMI_SENSOR:
                        case OpeKind.ILLUMI_CONTROL:
                        case OpeKind.HUMAN_SENSOR:
                            comboKind.SelectedIndex = 0;
                            break;
                    }
                    break;
            }
        }

        #endregion

        #region private void ChangeGridOperation()
        /// <summary>
        /// Shows only gridOperations[(int)operationKind]. For the ILLUMI_SENSOR kind, gridColor is
        /// enabled only in COLOR_TEMP mode or in the 255 not-yet-obtained mode. Then the send and
        /// receive buttons are set for the kind.
        /// </summary>
        private void ChangeGridOperation()
        {
            // 動作設定用グリッド表示/非表示
            for (int cnt = 0; cnt < gridOperations.Length; cnt++)
            {
                if (cnt == (int)operationKind)
                {
                    gridOperations[cnt].Visibility = Visibility.Visible;
                }
                else
                {
                    gridOperations[cnt].Visibility = Visibility.Collapsed;
                }
            }

            // 照度調整表示時
            if (operationKind == OpeKind.ILLUMI_SENSOR)
            {
                // 色温度有効無効
                if (OperationSettingPage.operationInfo.DimmingOutputMode == LightingControl.DIMMER_OUTPUT_MODE.COLOR_TEMP ||
                    (int)OperationSettingPage.operationInfo.DimmingOutputMode == dimmerOutputModeUnknown)
                {
                    Utility.DispatcherChangeEnableDisable(gridColor, true);
                }
                else
                {
                    Utility.DispatcherChangeEnableDisable(gridColor, false);
                }
            }

            this.ChangeSendRecvButtonEnableStatus();
        }
        #endregion

        #region private void DisplayOperationInfoDispatch()
        /// <summary>
        /// Called from DoWork after a successful receive. Invoke waits until the redraw is done
        /// before DoWork returns.
        /// </summary>
        private void DisplayOperationInfoDispatch()
        {
            this.Dispatcher.Invoke(new Action(() =>
                {
                    DisplayOperationInfo();
                }));
        }
        #endregion
        #region private void DisplayOperationInfo()

        /// <summary>
        /// Redraws the controls this code sets by hand: mode grids, current dimmer and color
        /// sliders, sensitivity layout, contact grids, tooltips and table, date and time pickers,
        /// version and human sensor status. Returns at once when no OperationInfo has been set.
        /// </summary>
        private void DisplayOperationInfo()
        {
            if (OperationSettingPage.operationInfo == null) return;

            this.ChangeDimmerOutputModeVisibility();

            CurrentInfo currentInfo = CGI.GetControllerInfo().CurrentInfo;
            // 255 and 65535 are the values the order methods cache after a failure. Then only the
            // label shows dashes and the slider keeps its position. Otherwise the half-percent
            // value is halved, so 74 moves the dimmer slider to 37.
            if (currentInfo.CurrentDimmer1Half == 255)
            {
                labelDimmer.Content = "--";
            }
            else
            {
                sliderDimmer.Value = (double)currentInfo.CurrentDimmer1Half / 2.0;
            }

            if (currentInfo.CurrentColorTemp == 65535)
            {
                labelColor.Content = "----";
            }
            else
            {
                sliderColor.Value = currentInfo.CurrentColorTemp;
            }

            this.ChangeSensitivitySettingModeVisibility();
            this.ChangeCombinationVisibility();
            this.ChangeTooltipContactModeContent(true);
            this.ChangeTooltipContactModeContent(false);
            this.ChangeDgContactItemSource();

            dpDate.SelectedDate = dpDate.DisplayDate = OperationSettingPage.operationInfo.ControllerDateTime;
            DateTime time = OperationSettingPage.operationInfo.ControllerDateTime;
            utpTime.HourSelectedIndex = time.Hour;
            utpTime.MinuteSelectedIndex = time.Minute;

            // A version whose first two elements are both 0 shows as dashes. Otherwise three
            // elements are printed, so 1, 2, 3 shows as "1.2.3"; the array needs at least three
            // elements.
            if(OperationSettingPage.operationInfo.ControllerVersion[0] == 0 &&
               OperationSettingPage.operationInfo.ControllerVersion[1] == 0)
            {
                labelVersion.Content = "--.--.--";
            }
            else
            {
                labelVersion.Content = string.Format("{0}.{1}.{2}",
                    OperationSettingPage.operationInfo.ControllerVersion[0],
                    OperationSettingPage.operationInfo.ControllerVersion[1],
                    OperationSettingPage.operationInfo.ControllerVersion[2]);
            }

            // Any status other than ABSENCE or PRESENCE shows "--".
            switch (OperationSettingPage.operationInfo.HumanSensorStatus)
            {
                case LightingControl.HUMAN_SENSOR_STATUS.ABSENCE:
                    labelHumanSensorStatus.Content = Properties.Resources.ABSENCE_TEXT;
                    break;

                case LightingControl.HUMAN_SENSOR_STATUS.PRESENCE:
                    labelHumanSensorStatus.Content = Properties.Resources.PRESENCE_TEXT;
                    break;

                default:
                    labelHumanSensorStatus.Content = "--";
                    break;
            }
        }
        #endregion

        #region private void ChangeSensitivitySettingModeVisibility()
        /// <summary>
        /// In simple mode the target box takes the initial box's margin, filling the place it
        /// leaves when collapsed, and the monitor grid replaces the initial box. Auto mode restores
        /// the fixed margin 10,115,10,0 and the opposite visibilities. The tooltip text follows the
        /// mode.
        /// </summary>
        private void ChangeSensitivitySettingModeVisibility()
        {
            if (OperationSettingPage.operationInfo.IsSensitivitySettingModeSimple)
            {
                this.gridSimple.Visibility = Visibility.Visible;
                this.gridTargetIllumi.Margin = this.gridIniIllumi.Margin;
                this.gridIniIllumi.Visibility = Visibility.Collapsed;
                this.gridIniIllumiMonitor.Visibility = Visibility.Visible;

                this.tooltipSensitivitySettingMode.Content = Properties.Resources.TOOLTIP_SIMPLE_SENSITIVITY_SETTING_TEXT;
            }
            else
            {
                this.gridSimple.Visibility = Visibility.Collapsed;
                this.gridTargetIllumi.Margin = new Thickness(10, 115, 10, 0);
                this.gridIniIllumi.Visibility = Visibility.Visible;
                this.gridIniIllumiMonitor.Visibility = Visibility.Collapsed;

                this.tooltipSensitivitySettingMode.Content = Properties.Resources.TOOLTIP_AUTO_SENSITIVITY_SETTING_TEXT;
            }
        }
        #endregion
        #region private void ChangeCombinationVisibility()
        /// <summary>
        /// Collapsed rather than Hidden, so the inactive contact grid takes no layout space.
        /// </summary>
        private void ChangeCombinationVisibility()
        {
            if (OperationSettingPage.operationInfo.IsContactCombination)
            {
                this.gridContactIndividual.Visibility = Visibility.Collapsed;
                this.gridContactCombination.Visibility = Visibility.Visible;
            }
            else
            {
                this.gridContactIndividual.Visibility = Visibility.Visible;
                this.gridContactCombination.Visibility = Visibility.Collapsed;
            }
        }
        #endregion
        #region private void toggleHumanSenseIllumi_Checked(object sender, RoutedEventArgs e)

        /// <summary>
        /// Checking enables the box and seeds UnlightingIllumi with 10, which the constructor later
        /// reads as on. Ignored before load.
        /// </summary>
        private void toggleHumanSenseIllumi_Checked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;
            this.ChangeToggleButtonContent(sender, true);
            this.tbHumanSenseIllumi.IsEnabled = true;
            OperationSettingPage.operationInfo.UnlightingIllumi = 10;
        }
        #endregion
        #region private void toggleHumanSenseIllumi_Unchecked(object sender, RoutedEventArgs e)

        /// <summary>
        /// Unchecking disables the box, sets UnlightingIllumi to 0 and writes "0" into the box so
        /// the text matches the stored value.
        /// </summary>
        private void toggleHumanSenseIllumi_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!this.IsLoaded) return;
            this.ChangeToggleButtonContent(sender, false);
            this.tbHumanSenseIllumi.IsEnabled = false;
            OperationSettingPage.operationInfo.UnlightingIllumi = 0;
            this.tbHumanSenseIllumi.Text = (0).ToString();
        }
        #endregion

        #region private void ChangeToggleButtonContent(object sender, bool isChecked)
        /// <summary>
        /// Only the human-sense toggle has a label to update; any other sender, or one that is not
        /// a ToggleButton, is ignored.
        /// </summary>
        private void ChangeToggleButtonContent(object sender, bool isChecked)
        {
            var tb = sender as System.Windows.Controls.Primitives.ToggleButton;
            if (tb == null) return;

            if (tb.Equals(this.toggleHumanSenseIllumi))
            {
                if (isChecked)
                {
                    this.labelToggleHumanSenseIllumi.Content = Properties.Resources.ON_TEXT;
                }
                else
                {
                    this.labelToggleHumanSenseIllumi.Content = Properties.Resources.OFF_TEXT;
                }
            }
        }
        #endregion

        //--------別スレッドで実行するメソッド--------//
        #region private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a pool thread. If the sender or argument is not of the expected type, it
            // returns without showing progress. The label text and the busy overlay are set
            // through Dispatcher.Invoke before any transfer starts.
            var bgw = sender as BackgroundWorker;
            if (bgw == null)
            {
                return;
            }
            SendRecvArgument sendRecvArg = e.Argument as SendRecvArgument;
            if (sendRecvArg == null)
            {
                return;
            }

            //--------処理--------//
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (sendRecvArg.IsSend)
                {
                    this.lblSendRecv.Content = Properties.Resources.SENDING_TEXT;
                }
                else
                {
                    this.lblSendRecv.Content = Properties.Resources.RECEIVING_TEXT;
                }
            }));

            // 送受信中表示
            this.DispatchChangeSendRecvingVisibility(true);

            // 送信
            if (sendRecvArg.IsSend)
            {
                // 設定動作の送信
                if (!SendRecv.SendOperationSettings(OperationSettingPage.operationInfo, OperationSettingPage.operationKind, CGI.SelectedControllerNo,
                                                        sendRecvArg.StrItem, CGI.GetControllerInfo().SceneInfos[0]))
                {
                    // 送受信中表示 非表示
                    this.DispatchChangeSendRecvingVisibility(false);
                    // A false result hides the overlay and ends the work; RunWorkerCompleted still
                    // runs and hides it again. Exceptions thrown by SendRecv are not caught here
                    // and reach RunWorkerCompleted as e.Error.
                    return;
                }
            }
            // 受信
            else
            {
                // 設定動作の受信
                if(!SendRecv.RecvOperationSettings(OperationSettingPage.operationInfo, OperationSettingPage.operationKind, CGI.SelectedControllerNo,
                                CGI.GetControllerInfo().SceneInfos[0], CGI.GetControllerInfo().CurrentInfo))
                {
                    // 送受信中表示 非表示
                    this.DispatchChangeSendRecvingVisibility(false);
                    // A failed receive leaves the display as it was; only success continues to the
                    // redraw below.
                    return;
                }
                // 動作設定の表示指定
                this.DisplayOperationInfoDispatch();
            }
        }

        #endregion
        #region private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)

        // 操作の終了後実行
        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            //--------処理--------//
            // 送受信中表示 非表示
            this.DispatchChangeSendRecvingVisibility(false);

            // Clears invalid marks on the text boxes in the current kind's grid whatever the
            // outcome, so operationKind must still be a valid index from 0 to 11.
            Utility.ClearChildrenTextBoxesInvalid(gridOperations[(int)operationKind]);

            if (e.Cancelled)
            {
                return;
            }
            else if (e.Error != null)
            {
                // Any exception from DoWork, including one from SendRecv, is shown here as an
                // error box.
                Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
                return;
            }
        }
        #endregion
    }
}
