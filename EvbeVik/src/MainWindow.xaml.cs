/*
 * Builds the application's main navigation window: it loads the saved language and app settings,
 * sets the culture, opens an IR or TCP lighting-control connection, loads controller names, and
 * then navigates to one of two splash pages. The loaded objects are held in static fields that
 * other pages read. When the window closes, the window geometry is saved to user settings and both
 * settings objects are written back to their files. The process is then ended from the Closed
 * handler. The constructor expects IsIRMode and IsEasySwitchMode to be set before it runs.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Resources;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;
using NORDERIX.MILCOSComm;
using System.Windows.Input;
using System.Text;
using System.Runtime.Serialization;

namespace EvbeVik
{
    [Obfuscation]
    internal partial class MainWindow : NavigationWindow, IDisposable
    {
        /// <summary>
        /// Guards Dispose so the static connections are released only once per instance.
        /// </summary>
        private bool _disposed = false;
        /// <summary>
        /// Only one of these two connection objects is created, depending on IsIRMode; the other
        /// stays null.
        /// </summary>
        public static LightingControl lcObj = null;
        public static LightingControlIR lcirObj = null;
        /// <summary>
        /// Read once in the constructor to choose between the IR and TCP connection, so it must be
        /// set before the window is built.
        /// </summary>
        public static bool IsIRMode
        {
            get;
            set;
        }
        public static bool IsEasyMode
        {
            get;
            set;
        }
        /// <summary>
        /// Chooses which splash page is created and navigated to.
        /// </summary>
        public static bool IsEasySwitchMode
        {
            get;
            set;
        }

        public static Settings settings;
        public static ControllerNameSetting controllerNameSetting;
        public static SplashPage splashPage;
        public static EasySwitchSplashPage easySwitchSplashPage;
        /// <summary>
        /// Set only when the constructor finishes without an exception; otherwise the Closing
        /// handler saves nothing, so failed or partial settings are not written over the files.
        /// </summary>
        private static bool isOpened = false;
        public static bool IsPersistentTCPConnection = false;  //LightingControlのIsPersistentConnection
        public static int NaviModelCaseNo = 0;  //navigate時のpageの動作条件を選別する
        public static string CommonDocumentPath = "";

        /// <summary>
        /// Serializes the check-then-create of the shared documents folder below.
        /// </summary>
        private object thisLock = new object();  // FolderPathに使う

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MainWindow()
        {
            // Any exception here shows a message and returns before Navigate, which leaves the
            // window without a page.
            try
            {
                // Returns from the constructor entirely, so no settings, connection or page is set
                // up.
                if (App.isShutdown)
                {
                    return;
                }

                //戻る、進むなどのWage遷移コマンドの受け取り側登録
                this.CommandBindings.Add(new CommandBinding(NavigationCommands.Refresh, DoNothing));
                // Routing these commands to an empty handler marks them handled, so navigation
                // back, forward, refresh and home do nothing.
                this.CommandBindings.Add(new CommandBinding(NavigationCommands.BrowseBack, DoNothing));
                this.CommandBindings.Add(new CommandBinding(NavigationCommands.BrowseForward, DoNothing));
                this.CommandBindings.Add(new CommandBinding(NavigationCommands.BrowseHome, DoNothing));

                //？？を更新するボタンの右クリックからのリフレッシュ「ALT-Ｒ」「矢印の逆向きボタン」からの戻る「ALT＋矢印←」、「矢印の順方法ボタン」からの進む「ALT＋矢印→」Homeキーからのホームボタン動作を抑止する
                NavigationCommands.Refresh.InputGestures.Clear();
                // The gesture collections belong to the static NavigationCommands, so clearing
                // them removes the keys for the whole application, not just this window.
                NavigationCommands.BrowseBack.InputGestures.Clear();
                NavigationCommands.BrowseForward.InputGestures.Clear();
                NavigationCommands.BrowseHome.InputGestures.Clear();

                //言語設定読み込み
                string defaultLang = "";
                // True when the UI culture name starts with "ja" (e.g. "ja-JP"); every other
                // culture defaults to "en".
                if (Thread.CurrentThread.CurrentUICulture.ToString().IndexOf("ja") == 0)
                {//OS language was japanese
                    defaultLang = "ja";
                }
                else
                {
                    defaultLang = "en";
                }

                // Null means the file is missing or unreadable, so fresh defaults are built from
                // the OS language.
                Settings tempSetting = ReadFromSettingFileIfExists();
                if (tempSetting == null)
                {
                    settings = new Settings(defaultLang);
                }
                else
                {
                    settings = tempSetting;
                }

                // Runs before any resource string is read below.
                SetDefaultCulture(settings.LANGUAGE);

                // Slot 0 is overwritten from resources on every start, so a saved name for it is
                // always replaced.
                settings.SCHEDULE_NAMES[0] = Properties.Resources.SCHEDULE_NAME0;

                //通信設定
                if (IsIRMode)
                {

                    lcirObj = new LightingControlIR(true);

                }

                else
                {


					// The address is 192.168 plus the two stored octets; e.g. NETWORK_ADDR 1 and
					// HOST_ADDR 20 give 192.168.1.20.
					IsPersistentTCPConnection = true;
					lcObj = new LightingControl(IsPersistentTCPConnection, false);
					lcObj.SetIPAddress(192, 168, settings.NETWORK_ADDR, settings.HOST_ADDR);
				}
                 

				//設備名称設定

				ControllerNameSetting tempControllerNameSetting = ReadFromControllerSettingFileIfExists();
                // A missing or unreadable controller file falls back to an empty default object.
                if (tempControllerNameSetting == null)
                {
                    controllerNameSetting = new ControllerNameSetting();
                }
                else
                {
                    controllerNameSetting = tempControllerNameSetting;
                }

                SetText();

                // 各ページの生成
                CreatePages();

                //スプラッシュページ
                if (IsEasySwitchMode)
                {
                    easySwitchSplashPage = new EasySwitchSplashPage();
                }

                else
                {
                    splashPage = new SplashPage();
                }
                // A fixed subfolder under the machine-wide Common Documents folder.
                CommonDocumentPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + "\\NORDAREL.S";

                lock (thisLock)
                {
                    if (!Directory.Exists(CommonDocumentPath))
                    {
                        // A plain file with the folder's name would make CreateDirectory fail, so
                        // it is deleted first.
                        if (File.Exists(CommonDocumentPath))
                        {
                            File.Delete(CommonDocumentPath);
                        }
                        Directory.CreateDirectory(CommonDocumentPath);
                    }
                }

                isOpened = true;
            }
            catch (Exception ex)
            {
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return;
            }

            // Hides the back and forward bar, which matches the disabled navigation commands.
            ShowsNavigationUI = false;
            if (IsEasySwitchMode)
            {
                Navigate(easySwitchSplashPage);
            }

            else
            {
                Navigate(splashPage);
            }

        }

        /// <summary>
        /// 戻る、進むコマンドを受けたときに何もしないためのイベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DoNothing(object sender, ExecutedRoutedEventArgs e)
        {

        }

        /// <summary>
        /// Runs only if Dispose was not called, because Dispose suppresses finalization.
        /// </summary>
        ~MainWindow()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Both connection objects are static, so disposing any instance releases them for the
        /// whole app; setting them to null makes later calls skip them.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (lcObj != null)
            {
                lcObj.Dispose();
                lcObj = null;
            }
            if (lcirObj != null)
            {
                lcirObj.Dispose();
                lcirObj = null;
            }
            _disposed = true;
        }

        ///テキスト表示
        private void SetText()
        {
            Title = Properties.Resources.TITLE_TEXT;
        }

        /// <summary>
        /// Returns null when the file is missing, unreadable or not a Settings object. If the app
        /// settings file is absent but the name settings file exists, that file is moved to the app
        /// path and then read. A failed move yields null.
        /// </summary>
        private Settings ReadFromSettingFileIfExists()
        {
            string filePath = CommonDef.APP_SETTING_FILE_PATH;
            if (!File.Exists(filePath))
            {
                if (File.Exists(CommonDef.NAME_SETTING_FILE_PATH))
                {
                    try
                    {
                        File.Move(CommonDef.NAME_SETTING_FILE_PATH, filePath);
                    }
                    catch
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(Settings));
                Settings temp = null;
                using (FileStream fs = new FileStream(filePath, System.IO.FileMode.Open))
                {
                    temp = serializer.Deserialize(fs) as Settings;
                    if (temp == null)
                    {
                        return null;
                    }
                }
                // "ja-JP" is stored back as "ja", the short form that the constructor's default
                // uses.
                if (temp.LANGUAGE == "ja-JP")
                {
                    temp.LANGUAGE = "ja";
                }
                return temp;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null when the file is missing or cannot be read as a ControllerNameSetting;
        /// every parse error is swallowed.
        /// </summary>
        private ControllerNameSetting ReadFromControllerSettingFileIfExists()
        {
            if (!File.Exists(CommonDef.CONTROLLER_NAME_SETTING_FILE_PATH))
            {
                return null;
            }
            try
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(ControllerNameSetting));
                ControllerNameSetting temp = null;
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(CommonDef.CONTROLLER_NAME_SETTING_FILE_PATH))
                {
                    temp = serializer.ReadObject(reader) as ControllerNameSetting;
                    if (temp == null)
                    {
                        return null;
                    }
                }
                return temp;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Only "en" maps to en-US; "ja", an empty string and any unknown value all become ja-JP.
        /// </summary>
        private static void SetDefaultCulture(string strCulture)
        {
            CultureInfo ci = null;

            try
            {
                switch (strCulture)
                {
                    case "en":
                        ci = new CultureInfo("en-US");
                        break;
                    case "ja":
                    default:
                        ci = new CultureInfo("ja-JP");
                        break;
                }
            }
            catch (Exception ex)
            {
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                return;
            }

            Type type = typeof(CultureInfo);

            // デフォルトカルチャ用のインスタンス作成
            try
            {
                // Sets the non-public static default-culture fields of CultureInfo by name. If the
                // runtime has no such fields, the exception is ignored and the culture is left
                // unchanged.
                type.InvokeMember("s_userDefaultCulture", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.SetField, null, ci, new object[] { ci });
                type.InvokeMember("s_userDefaultUICulture", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.SetField, null, ci, new object[] { ci });
            }
            catch
            {
            }

            return;
        }

        private void NavigationWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                // Ends the process with exit code 0, which also stops any threads still running,
                // such as the connection's.
                Environment.Exit(0); //全スレッド強制終了
            }
            catch (Exception ex)
            {
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// Runs before Closed and saves state only if the constructor finished.
        /// </summary>
        private void NavigationWindow_Closing(object sender, CancelEventArgs e)
        {
            if (!isOpened)
            {
                return;
            }

            // Closing subtracts the same offsets that Initialized adds, so the saved values
            // describe the page area, not the outer window.
            double restorePageWidth = this.Width - 16;
            double restorePageHeight = this.Height - CommonDef.WINDOW_FRAME_HEIGHT;

            // Clamps one side so the saved height-to-width ratio is 1.65625. E.g. a page 800 wide
            // and 1500 tall (ratio 1.875) is saved as 800 by 1325. A page 800 by 1000 (ratio 1.25)
            // is saved as about 603.8 by 1000.
            if (restorePageHeight / restorePageWidth > 1.65625)
            {
                restorePageHeight = restorePageWidth * 1.65625;
            }
            else if (restorePageHeight / restorePageWidth < 1.65625)
            {
                restorePageWidth = restorePageHeight / 1.65625;
            }

            Properties.Settings.Default.MainWindow_Top = this.Top;
            Properties.Settings.Default.MainWindow_Left = this.Left;
            Properties.Settings.Default.MainWindow_PageWidth = restorePageWidth;
            Properties.Settings.Default.MainWindow_PageHeight = restorePageHeight;
            Properties.Settings.Default.MainWindow_WindowState = Convert.ToString(this.WindowState, System.Globalization.CultureInfo.CurrentCulture);

            // The keypad size is taken from KeyPadWindow's static fields, so the last keypad size
            // is kept even if no keypad is open.
            Properties.Settings.Default.KeyPadWindow_Width = KeyPadWindow.winWidth;
            Properties.Settings.Default.KeyPadWindow_Height = KeyPadWindow.winHeight;

            // Written before the XML files, so the window layout is saved even if the
            // serialization below fails.
            Properties.Settings.Default.Save();

            try
            {
                XmlWriterSettings writerSettings = new XmlWriterSettings();
                // UTF-8 without a byte-order mark, with indentation and one attribute per line.
                writerSettings.Encoding = new UTF8Encoding(false);
                writerSettings.Indent = true;
                writerSettings.NewLineOnAttributes = true;

                DataContractSerializer serializer = new DataContractSerializer(typeof(ControllerNameSetting));
                using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(CommonDef.CONTROLLER_NAME_SETTING_FILE_PATH, writerSettings))
                {
                    // Writes the controller names in the same DataContract format that
                    // ReadFromControllerSettingFileIfExists reads.
                    serializer.WriteObject(writer, controllerNameSetting);
                }

                //シリアライズ
                XmlSerializer cSerializer = new XmlSerializer(typeof(Settings));

                // FileMode.Create truncates an existing file, so an exception during Serialize can
                // leave a partial file, which the next start reads as null and replaces with
                // defaults.
                using (FileStream fs = new FileStream(CommonDef.APP_SETTING_FILE_PATH, System.IO.FileMode.Create))
                {
                    cSerializer.Serialize(fs, settings);
                }
            }
            catch (Exception ex)
            {
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }

            return;
        }


        private void NavigationWindow_Initialized(object sender, EventArgs e)
        {

            // Position is restored only when both values are positive, so a saved top or left of 0
            // or less keeps the default placement.
            if (Properties.Settings.Default.MainWindow_Top > 0 &&
                Properties.Settings.Default.MainWindow_Left > 0)
            {
                this.Top = Properties.Settings.Default.MainWindow_Top;
                this.Left = Properties.Settings.Default.MainWindow_Left;
            }
            // Adds back the frame offsets removed in the Closing handler.
            this.Width = Properties.Settings.Default.MainWindow_PageWidth + 16;
            this.Height = Properties.Settings.Default.MainWindow_PageHeight + CommonDef.WINDOW_FRAME_HEIGHT;

            String FormSize = Properties.Settings.Default.MainWindow_WindowState;
            // Any other stored state, including "Minimized", opens as Normal.
            if (FormSize == "Maximized")
            {
                this.WindowState = WindowState.Maximized;
            }
            else
            {
                this.WindowState = WindowState.Normal;
            }
        }
    }
}
