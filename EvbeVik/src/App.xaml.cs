/*
 * Enforces a single running instance and reads the startup switches that choose the main window's
 * modes. Application_Startup first resets the three MainWindow flags and sets them from the
 * arguments. It then tries to take a named mutex without waiting. If it gets the mutex, startup
 * continues. If not, it sets isShutdown, shows an error, drops the mutex and shuts down. Dispose
 * and Application_Exit both release the mutex but set the field to null, so whichever runs first
 * releases it and the other returns early.
 */
using System;
using System.Windows;
using System.Reflection;
using System.Threading;
using System.Data.SQLite;

namespace EvbeVik
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : System.Windows.Application, IDisposable
    {
        /// <summary>
        /// The entry assembly's name becomes the mutex name, so every process started from the same
        /// assembly competes for one system-wide mutex.
        /// </summary>
        private static readonly string AppName = Assembly.GetEntryAssembly().GetName().Name;
        /// <summary>
        /// Created with initiallyOwned false; ownership is only taken by the WaitOne call in
        /// Application_Startup.
        /// </summary>
        private Mutex mutex = new Mutex(false, App.AppName);
        /// <summary>
        /// Set to true only on the duplicate-instance path, before Shutdown is called.
        /// </summary>
        public static bool isShutdown = false;

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {

            if (!disposing) {
                return;
            }
            // A null field means the mutex was already released or dropped, which keeps a second
            // release from happening.
            if (mutex == null) {
                return;
            }
            mutex.ReleaseMutex();
            mutex.Close();
            mutex = null;
        }

        private void Application_Startup(object sender, StartupEventArgs e) {
            // 放射線環境フラグの初期化
            EvbeVik.MainWindow.IsIRMode = false;

            // かんたんモードフラグの初期化
            EvbeVik.MainWindow.IsEasyMode = false;

            EvbeVik.MainWindow.IsEasySwitchMode = false;

            // 引数を取得して
            string[] args = e.Args;
            // Only the exact spellings listed match, so a mixed case such as "/eAsy" is ignored.
            // Flags are only ever set to true, so several switches combine.
            foreach (string arg in args) {
                switch (arg) {
                    //かんたんモード
                    case "/easy":
                    case "/Easy":
                    case "/EASY":
                        EvbeVik.MainWindow.IsEasyMode = true;
                        break;
                    //IRモード
                    case "/ir":
                    case "/Ir":
                    case "/IR":
                        EvbeVik.MainWindow.IsIRMode = true;
                        break;
                    // "/switch" implies IR mode as well as easy-switch mode.
                    case "/switch":
                    case "/Switch":
                    case "/SWITCH":
                        EvbeVik.MainWindow.IsIRMode = true;
                        EvbeVik.MainWindow.IsEasySwitchMode = true;
                        break;
                }
            }

            // アプリケーション起動、多重起動していない場合は何事もなかったように終了する
            try {
                // WaitOne with a zero timeout returns immediately. True means this process now
                // owns the mutex and is the first instance.
                if (mutex != null && mutex.WaitOne(0, false)) {
                    return;
                }
            }
            catch { }

            // ここから下の処理は多重起動していた場合に通る
            isShutdown = true;
            // An exception from WaitOne is swallowed and also leads here, so that case is treated
            // as a duplicate start.
            Utility.MessageBoxShow(
                EvbeVik.Properties.Resources.MULTIPLE_START_ERROR_MESSAGE,
                UserMessageBox.MessageKind.ERROR);
            try {
                if (mutex != null) {
                    mutex.Close();
                }
            }
            catch { }
            // Nulling the field makes Application_Exit skip its release for this process, which
            // never owned the mutex.
            mutex = null;
            Shutdown();
            return;
        }

        void Application_Exit(object sender, ExitEventArgs e) {
            if (mutex == null) {
                return;
            }
            mutex.ReleaseMutex();
            mutex.Close();
            mutex = null;
        }
    }
}
