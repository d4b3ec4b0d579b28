/*
 * Shared application-wide constants and a few mutable statics: page and frame sizes, setting file
 * paths beside the executable, calendar and schedule ranges, scene illuminance and dimming
 * defaults, fade limits, network defaults, model case names, hover brushes, demo and config flags,
 * and the detected OS kind with a version string. Everything is static. The first use of any
 * non-const member runs all static field initializers in text order and then the static
 * constructor. Const values are inlined at compile time and do not trigger this. The static
 * constructor fills VESION_STR and calls ExamineOSVersion to set OsVersion. isDemoModeFlag,
 * isConfigUpdated, OsVersion and VESION_STR are public mutable fields that any code can read or
 * overwrite.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace EvbeVik
{
    /// <summary>
    /// WINDOW_FRAME_HEIGHT and the three setting file paths call into Windows Forms during type
    /// initialization. A throw there surfaces as TypeInitializationException on first use, because
    /// the try block in the static constructor covers only its own body and not these field
    /// initializers.
    /// </summary>
    static class CommonDef
    {
        #region Constant value of UI

        /// <summary>
        /// ページの高さ
        /// </summary>
        public const double PAGE_HEIGHT_DEFAULT = 530;

        /// <summary>
        /// ページの幅
        /// </summary>
        public const double PAGE_WIDTH_DEFAULT = 320;

        /// <summary>
        /// フレーム幅
        /// </summary>
        public const double WINDOW_FRAME_WIDTH = 16;

        /// <summary>
        /// フレーム高さ
        /// </summary>
        public static readonly double WINDOW_FRAME_HEIGHT = CommonDef.WINDOW_FRAME_WIDTH
                                                              + System.Windows.Forms.SystemInformation.CaptionHeight;

        /// <summary>
        /// ページの縦横の比率
        /// </summary>
        public const double PAGE_ASPECT_RATIO = PAGE_HEIGHT_DEFAULT / PAGE_WIDTH_DEFAULT;

        /// <summary>
        /// パターン設定のリストボックスの表示設定値
        /// </summary>
        public static readonly System.Windows.Thickness RIGHT_SIDE_MARGIN = new System.Windows.Thickness(20, 0, 0, 0);

        /// <summary>
        /// パターン設定のリストボックスの表示設定値
        /// </summary>
        public static readonly System.Windows.Thickness LEFT_SIDE_MARGIN = new System.Windows.Thickness(0, 0, 20, 0);

        public const int COMBO_GROUP_MAX_DROP_DOWN_HEIGHT = 10;

        /// <summary>
        /// An opacity of 1.0 draws an element fully opaque; WPF Opacity runs from 0.0 (invisible)
        /// to 1.0.
        /// </summary>
        public const double ENABLE_OPACITY = 1.0;

        /// <summary>
        /// At 0.25 an element shows at a quarter of its normal strength. It is dimmed but still
        /// visible, so a disabled state can be marked without changing the layout.
        /// </summary>
        public const double DISABLE_OPACITY = 0.25;
        #endregion

        #region Constant value of network fomart

        #region Directory path of setting file
        /// <summary>
        /// Built once at type initialization. GetParent of the executable path yields the folder
        /// holding the .exe, then a backslash and the file name are appended, so
        /// D:\Tools\EvbeVik.exe gives D:\Tools\name.setting.
        /// </summary>
        public static readonly string NAME_SETTING_FILE_PATH = System.IO.Directory.GetParent(System.Windows.Forms.Application.ExecutablePath).FullName + "\\name.setting";
        /// <summary>
        /// Same folder rule as NAME_SETTING_FILE_PATH with a different file name, so every setting
        /// file sits beside the executable.
        /// </summary>
        public static readonly string APP_SETTING_FILE_PATH = System.IO.Directory.GetParent(System.Windows.Forms.Application.ExecutablePath).FullName + "\\app.setting";
        /// <summary>
        /// Third file in that folder; the value is fixed for the life of the process, so moving the
        /// executable while it runs does not change it.
        /// </summary>
        public static readonly string CONTROLLER_NAME_SETTING_FILE_PATH = System.IO.Directory.GetParent(System.Windows.Forms.Application.ExecutablePath).FullName + "\\controllerName.setting";
        #endregion Directory path of setting file
        #endregion



        #region Constant value of My Computer

        /// <summary>
        /// マイコンピュータ（パソコン）のCLSID
        /// </summary>
        public const string MY_COMPUTER_FOLDER_CLASS_ID = "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}";

        /// <summary>
        /// マイドキュメントのCLSID
        /// </summary>
        public const string MY_DOCUMENT_FOLDER_CLASS_ID = "::{450D8FBA-AD25-11D0-98A8-0800361B1103}";

        #endregion

        #region Constant value of day

        /// <summary>
        /// 一週間あたりの日数
        /// </summary>
        public const int DAYS_PER_WEEK = 7;

        /// <summary>
        /// 一日あたりの時間の数
        /// </summary>
        public const int HOURS_PER_DAY = 24;

        /// <summary>
        /// 一年当たりの月数
        /// </summary>
        public const int MONTHS_PER_YEAR = 12;

        /// <summary>
        /// 月あたりの最大日数
        /// </summary>
        public const int DAYS_PER_MONTH_MAX = 31;

        /// <summary>
        /// 一分当たりの秒数
        /// </summary>
        public const int SECONDS_PER_MINUTE = 60;

        #endregion

        #region Constant value of calendar

        /// <summary>
        /// カレンダー表示_始めの年・月・日 (仮想点灯のスケジュール表示)
        /// </summary>
        public static readonly DateTime CALENDAR_DISPLAY_DATE_START = new DateTime(2000, 1, 1);

        /// <summary>
        /// カレンダー表示_終わりの年・月・日 (仮想点灯のスケジュール表示)
        /// </summary>
        public static readonly DateTime CALENDAR_DISPLAY_DATE_END = new DateTime(2099, 12, 31);


        /// <summary>
        /// カレンダー表示_パターンの開始の月
        /// </summary>
        public const int SCHEDULE_PATTERN_DT_MONTH = 1;
        /// <summary>
        /// カレンダー表示_パターンの開始の日
        /// </summary>
        public const int SCHEDULE_PATTERN_DT_DAY = 1;

        /// <summary>
        /// カレンダー表示_パターンの開始の年月日時
        /// </summary>
        public static readonly DateTime SCHEDULE_PATTERN_DT_ORIGIN = new DateTime(2000, CommonDef.SCHEDULE_PATTERN_DT_MONTH, SCHEDULE_PATTERN_DT_DAY);

        /// <summary>
        /// カレンダー表示_パターンの終わりの年月日時
        /// </summary>
        public static readonly DateTime SCHEDULE_PATTERN_DT_LAST = SCHEDULE_PATTERN_DT_ORIGIN + new TimeSpan(23, 59, 59);


        #endregion

        #region value of Scene

        /// <summary>
        /// シーンの目標照度_ブルー色(標準)_無線
        /// </summary>
        public const ushort NORMAL_TARGET_ILLUMI_LEVEL_WIRELESS_DEFAULT = 1000;
        /// <summary>
        /// シーン1の目標照度_ブルー色_無線
        /// </summary>
        public const ushort SCENE1_TARGET_ILLUMI_LEVEL_WIRELESS_DEFAULT = 50;
        /// <summary>
        /// シーン2の目標照度_ブルー色_無線
        /// </summary>
        public const ushort SCENE2_TARGET_ILLUMI_LEVEL_WIRELESS_DEFAULT = 250;
        /// <summary>
        /// シーン3の目標照度_ブルー色_無線
        /// </summary>
        public const ushort SCENE3_TARGET_ILLUMI_LEVEL_WIRELESS_DEFAULT = 500;
        /// <summary>
        /// シーン4の目標照度_ブルー色_無線
        /// </summary>
        public const ushort SCENE4_TARGET_ILLUMI_LEVEL_WIRELESS_DEFAULT = 750;
        /// <summary>
        /// シーン5の目標照度_ブルー色_無線
        /// </summary>
        public const ushort SCENE5_TARGET_ILLUMI_LEVEL_WIRELESS_DEFAULT = 1000;
        /// <summary>
        /// シーン6の目標照度_ブルー色_無線
        /// </summary>
        public const ushort SCENE6_TARGET_ILLUMI_LEVEL_WIRELESS_DEFAULT = (ushort)0;
        #endregion

        #region value of Scene

        #region value of dimming rate

        /// <summary>
        /// シーンの調光率(標準)_無線
        /// </summary>
        public const byte NORMAL_TARGET_DIMMING_RATE_HALF_WIRELESS_DEFAULT = 200;
        /// <summary>
        /// シーン1の調光率_無線
        /// </summary>
        public const byte SCENE1_TARGET_DIMMING_RATE_HALF_WIRELESS_DEFAULT = 10;
        /// <summary>
        /// シーン2の調光率_無線
        /// </summary>
        public const byte SCENE2_TARGET_DIMMING_RATE_HALF_WIRELESS_DEFAULT = 50;
        /// <summary>
        /// シーン3の調光率_無線
        /// </summary>
        public const byte SCENE3_TARGET_DIMMING_RATE_HALF_WIRELESS_DEFAULT = 100;
        /// <summary>
        /// シーン4の調光率_無線
        /// </summary>
        public const byte SCENE4_TARGET_DIMMING_RATE_HALF_WIRELESS_DEFAULT = 150;
        /// <summary>
        /// シーン5の調光率_無線
        /// </summary>
        public const byte SCENE5_TARGET_DIMMING_RATE_HALF_WIRELESS_DEFAULT = 200;
        /// <summary>
        /// シーン6の調光率_無線
        /// </summary>
        public const byte SCENE6_TARGET_DIMMING_RATE_HALF_WIRELESS_DEFAULT = (byte)0;
        #endregion



        /// <summary>
        /// シーン連動の調光率の最大値_無線
        /// </summary>
        public const byte MAX_DIMMING_RATE_HALF_WIRELESS_DEFAULT = 200;

        /// <summary>
        /// シーン連動の調光率の最小値_無線
        /// </summary>
        public const byte MIN_DIMMING_RATE_HALF_WIRELESS_DEFAULT = 50;

        /// <summary>
        /// シーン連動の調光率のフェードIN時間(秒)_無線
        /// </summary>
        public const byte FADE_IN_TIME_WIRELESS_DEFAULT = 5;

        /// <summary>
        /// シーン連動の調光率のフェードOUT時間(秒)_無線
        /// </summary>
        public const byte FADE_OUT_TIME_WIRELESS_DEFAULT = 5;
        #endregion Value of Scene

        #region Value of fade in/out
        /// <summary>
        /// フェードIN/OUT時間:秒単位のローカル値の最大値
        /// </summary>
        public const byte FADE_INOUT_SECOND_LOCAL_MAX = 180;
        /// <summary>
        /// フェードIN/OUT時間:分単位のローカル値の最小値
        /// </summary>
        public const byte FADE_INOUT_MINUTE_LOCAL_MIN = 3;
        /// <summary>
        /// フェードIN/OUT時間:分単位の最大値
        /// </summary>
        public const byte FADE_INOUT_MINUTE_MAX = 78;
        /// <summary>
        /// フェードIN/OUT時間:秒単位の最大値
        /// </summary>
        public const ushort FADE_INOUT_SECOND_MAX = 4680;
        #endregion Value of fade in/out

        #region Default value of virtual lighting
        /// <summary>
        /// インカン色初期値の色温度
        /// </summary>
        public const ushort INCAN_COLOR_DEFAULT = 3000;

        /// <summary>
        /// 白色初期値の色温度
        /// </summary>
        public const ushort WHITE_COLOR_DEFAULT = 5000;

        #endregion

        #region 設定値の範囲


        #region LAN

        #region ネットワークID&パスワード

        /// <summary>
        /// ネットワークID
        /// </summary>
        public const string NETWORK_ID_DEFAULT = "0123";

        /// <summary>
        /// パスワード
        /// </summary>
        public const string NETOWORK_PASSWD_DEFAULT = "1234";
        #endregion

        #region LAN通信モード

        /// <summary>
        /// LAN通信モード_初期値
        /// 0：ステーション 1：PassiveAccessPoint
        /// </summary>
        public const NORDERIX.MILCOSComm.LightingControl.LAN_COMMUNICATION_MODE LAN_COMMUNICATION_MODE_DEFAULT = NORDERIX.MILCOSComm.LightingControl.LAN_COMMUNICATION_MODE.ACCESS_POINT;

        #endregion

        #endregion
        #region 無線通信のチャンネル

        #region 標準（0～16までを日本の法規で限定する)

        /// <summary>
        /// WLANチャンネル_初期値
        /// </summary>
        public const byte WLAN_CHANNEL_DEFAULT = 6;

        #endregion

        #endregion
        #endregion


        #region Model case
        /// <summary>
        /// モデルケースの数
        /// </summary>
        public const int MODEL_CASE_NUM = 7;

        /// <summary>
        /// モデルケースの文字列
        /// </summary>
        public const string MODEL_CASE_STR = "モデルケース";

        /// <summary>
        /// モデルケース_SM
        /// </summary>
        public const string MODEL_CASE_0_NAME_STR = "スーパーマーケット";
        /// <summary>
        /// モデルケース_DS
        /// </summary>
        public const string MODEL_CASE_1_NAME_STR = "ドラッグストア";
        /// <summary>
        /// モデルケース_アパレルショップ
        /// </summary>
        public const string MODEL_CASE_2_NAME_STR = "アパレルショップ";
        /// <summary>
        /// モデルケース_コンビニ
        /// </summary>
        public const string MODEL_CASE_3_NAME_STR = "コンビニ";
        /// <summary>
        /// モデルケース_OF
        /// </summary>
        public const string MODEL_CASE_4_NAME_STR = "小規模オフィス";
        /// <summary>
        /// モデルケース_会議室
        /// </summary>
        public const string MODEL_CASE_5_NAME_STR = "会議室";
        /// <summary>
        /// モデルケース_工場作業ライン
        /// </summary>
        public const string MODEL_CASE_6_NAME_STR = "工場作業ライン";

        #endregion

        #region simulator Version
        /// <summary>
        /// デモモードでアプリを起動するかどうかフラグ
        /// デモモードで起動する時trueに設定
        /// </summary>
        public static bool isDemoModeFlag = false;

        /// <summary>
        /// コントローラーから設定情報を取得しているかどうかフラグ
        /// </summary>
        public static bool isConfigUpdated = false;

        #endregion

        #region event brash

        #region static area
        /// <summary>
        /// Members of Brushes are frozen shared instances, so these fields can be assigned to any
        /// number of elements but cannot be modified. A Transparent background still takes part in
        /// hit testing while drawing nothing.
        /// </summary>
        public static readonly System.Windows.Media.Brush SP_BRUSH_NORMAL = System.Windows.Media.Brushes.Transparent;
        /// <summary>
        /// White and DarkSlateBlue are the hover and pressed counterparts of SP_BRUSH_NORMAL.
        /// </summary>
        public static readonly System.Windows.Media.Brush SP_BRUSH_MOUSE_OVER = System.Windows.Media.Brushes.White;
        public static readonly System.Windows.Media.Brush SP_BRUSH_MOUSE_DOWN = System.Windows.Media.Brushes.DarkSlateBlue;
        #endregion
        #endregion
        /// <summary>
        /// OS区分(レジストリのバージョンではなく、OSの種別で区別)
        /// </summary>
        public enum OSVersion
        {
            /// <summary>Windows 7</summary>
            OS_WIN7 = 0,
            /// <summary>Windows 8</summary>
            OS_WIN8 = 1,
            /// <summary>Windows 10</summary>
            OS_WIN10 = 2,
            /// <summary>不明</summary>
            UNKNOWN = -1
        };
        // OSバージョン
        public static OSVersion OsVersion = OSVersion.UNKNOWN;

        /// <summary>
        /// バージョン
        /// </summary>
        public static string VESION_STR = "";

        /// <summary>
        /// ビルドバージョン数値を取得して、シミュレータのバージョンを決定する
        /// </summary>
        static CommonDef()
        {
            // An exception escaping a static constructor would leave CommonDef unusable for the
            // rest of the process, with every later access rethrowing TypeInitializationException.
            // Failures are therefore caught here and shown instead.
            try
            {
                //---------------------------------------------
                // バージョン取得し、アプリスタイトルに表示する
                //---------------------------------------------
                System.Version appVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                // Major is written as is and Minor is padded to two digits by D2. Version 1.5
                // gives "Ver.1.05" and 2.12 gives "Ver.2.12"; build and revision are dropped.
                VESION_STR = String.Format("Ver.{0}.{1:D2}", appVersion.Major, appVersion.Minor);
                // OSチェック
                ExamineOSVersion();            
            }
            catch(Exception ex)
            {
                // After a failure VESION_STR keeps its empty initial value. OsVersion stays
                // UNKNOWN if the throw came before ExamineOSVersion assigned it.
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }
        /// <summary>
        /// ウィンドウズのバージョンを確認し列挙値に設定する
        /// </summary>
        public static void ExamineOSVersion()
        {
            // Only Major and Minor of the returned version are read; the build number plays no
            // part in the mapping below.
            System.Version version = Utility.GetOsVersionByRtlGetVersion();
            // Windows reports major 6 for the Windows 7 and 8 families and 10 for Windows 10.
            // Windows 11 also reports major 10, so it lands in OS_WIN10.
            switch (version.Major)
            {
                case 6:
                    // Minor 0 or 1 maps to OS_WIN7: 6.1 is Windows 7, and 6.0 also lands here.
                    // Minor 2 and above maps to OS_WIN8, so 6.2 and 6.3 both give OS_WIN8.
                    if(2 > version.Minor)
                    {
                        OsVersion = OSVersion.OS_WIN7;
                    }
                    else
                    {
                        OsVersion = OSVersion.OS_WIN8;
                    }
                    break;
                case 10:
                    OsVersion = OSVersion.OS_WIN10;
                    break;
                // Older majors such as 5 reach this branch, as would any major number other than 6
                // or 10.
                default:
                    OsVersion = OSVersion.UNKNOWN;
                    break;
            }
        }



    }
}
