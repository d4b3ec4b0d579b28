/*
 * Loads a controller settings file into the selected controller's live settings, or saves that
 * controller's current settings to a file, as XML through a DataContractSerializer for
 * ControllerInfo. Loading reads the chosen file and copies its values into the ControllerInfo that
 * CGI returns for the selected controller. It then refreshes the home page's model case scene and
 * schedule data and shows the message grid. Saving writes the controller's current ControllerInfo
 * as indented UTF-8 XML and remembers the folder for later dialogs. ChangeGridMessageStatus
 * controls whether the message grid is visible.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Windows;
using System.Xml;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
	// ナビゲーション制御設定「ファイル入出力」ページ
	internal partial class NaviReadWritePage : BasePage
	{
	    // 設定ファイル / 初期ファイル名定義 -----------
	    private const string FILE_SUFFIX                     = ".milcosx";
	    /// <summary>
	    /// Both dialogs open with this name already filled in, and its extension matches the first
	    /// filter entry.
	    /// </summary>
	    private const string INITIAL_FILE_NAME               = "settings.milcosx";
		//------------# 設定ファイル / 初期ファイル名定義 #
	    private static readonly string FILE_FILTER           = Properties.Resources.MILCOS_SETTING_FILES_TEXT + "(*" + FILE_SUFFIX + ")|*" + FILE_SUFFIX + "|"
	                                                           + Properties.Resources.ALL_FILES_TEXT + "(*.*)|*.*";
		// ダイアログの初期ディレクトリ情報データ定義
		private       string initialDirectory                = "::{20D04FE0-3AEA-1069-A2D8-08002B30309D}";
	    // メッセージ表示状態定義
	    private enum MessageStatus
	    {
	        /// <summary>
	        /// ChangeGridMessageStatus shows the message grid only for LOAD_DONE; CLOSE and any
	        /// other value, SAVE_DONE included, leave it hidden.
	        /// </summary>
	        CLOSE            = 0,
	        LOAD_DONE        = 1,
	        SAVE_DONE        = 2,
	    };
		// コンストラクタ
		public NaviReadWritePage()
		{
		    // Any exception from InitializeComponent or SetText is shown in an error box rather
		    // than thrown, so the page object is still created.
		    try
		    {
		        InitializeComponent();
		        SetText();
		    }
            catch (Exception ex)
		    {
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
			}
		    return;
		}
        /// <summary>
        /// Fills the menu header and both buttons with localized text; the constructor calls it
        /// only after InitializeComponent, which creates these controls.
        /// </summary>
        protected override void SetText()
        {
            this.miPrint.Header = Properties.Resources.PRINT_TEXT;
            this.btnReadData.Content = Properties.Resources.LOAD_TEXT;
            this.btnSaveData.Content = Properties.Resources.SAVE_TEXT;
        }
        // プリント印刷
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // Prints the whole page grid and passes the title label's text to the print helper.
            Utility.PrintVisual(this.gridPage, this.lblTitle.Content.ToString());
        }
        protected override void Page_Initialized(object sender, EventArgs e)
		{
            // Sizes the page grid to the page dimensions held statically on MainWindow.
            this.gridPage.Height = MP.PageHeight;
            this.gridPage.Width = MP.PageWidth;
        }
        // ページ「コンテンツがレンダリングされてユーザー操作に対して使用可能になったときに」
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // パラメータ設定
            NaviModelCasePage.SetModelCaseInfo(255);

            // Hides the message grid each time the page loads, so a load-done message from an
            // earlier visit is not shown again.
            ChangeGridMessageStatus(MessageStatus.CLOSE);
        }
        // 読込みボタンクリック
        private void btnReadData_Click(object sender, RoutedEventArgs e)
		{
            try
            {
                System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
                // Only a successful save updates this field, so the open dialog starts in the last
                // folder saved to.
                openFileDialog1.InitialDirectory = this.initialDirectory;
                openFileDialog1.Filter = FILE_FILTER;
                openFileDialog1.FileName = INITIAL_FILE_NAME;
                // The dialog accepts only an existing file at an existing path, so the reader
                // below is not handed a missing file from here.
                openFileDialog1.CheckFileExists = true;
                openFileDialog1.CheckPathExists = true;
                openFileDialog1.RestoreDirectory = false;

                // Cancelling the dialog leaves all settings and the message grid unchanged.
                if (openFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                DataContractSerializer deserializer = null;
                ControllerInfo controllerInfo;
                deserializer = new DataContractSerializer(typeof(ControllerInfo));

                using (XmlReader xmlReader = XmlReader.Create(openFileDialog1.FileName))
                {
                    controllerInfo = deserializer.ReadObject(xmlReader) as ControllerInfo;
                    // A null result returns quietly: nothing is copied and no message is shown.
                    if (controllerInfo == null)
                    {
                        return;
                    }

                    // CGIからコントローラ情報を取得
                    ControllerInfo controllerInfoNow = CGI.GetControllerInfo(CGI.SelectedControllerNo);

                    // Copies the values read from the file into the live ControllerInfo that CGI
                    // returns for the selected controller.
                    MP.dataOperationPage.CopyControllerInfo(controllerInfo, controllerInfoNow, true);

                    // モデルケースと各ページに保存値情報を画面表示
                    ModelCaseInfo.SetSceneInfosFromCGI(NaviHomePage.modelCaseInfo.ModelSceneInfos);
                    // The scene and schedule refresh runs only after the copy has completed
                    // without an exception.
                    ModelCaseInfo.SetScheduleInfoFromCGI(NaviHomePage.modelCaseInfo.ModelScheduleInfo);
                }
                // The done message appears only when the whole load path ran without an exception
                // or a null result.
                ChangeGridMessageStatus(MessageStatus.LOAD_DONE);
            }
            catch (Exception ex)
            {
                // Any failure, such as an unreadable file or XML that does not deserialize as
                // ControllerInfo, ends in this error box and the done message stays hidden.
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
		}
        // 書込みクリック
        private void btnSaveData_Click(object sender, RoutedEventArgs e)
		{
            try
            {
                System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog1.InitialDirectory         = this.initialDirectory;
                saveFileDialog1.Filter                   = FILE_FILTER;
                saveFileDialog1.FileName                 = INITIAL_FILE_NAME;
                // The user is asked before an existing file is replaced; the file itself need not
                // exist yet.
                saveFileDialog1.OverwritePrompt          = true;
                saveFileDialog1.CheckFileExists          = false;
                saveFileDialog1.CheckPathExists          = true;
                saveFileDialog1.RestoreDirectory         = false;

                if (saveFileDialog1.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                // Remembers the chosen folder, so later open and save dialogs on this page start
                // there.
                this.initialDirectory                    = Path.GetDirectoryName(saveFileDialog1.FileName);

                var xmlSettings                          = new XmlWriterSettings();
                // UTF-8 is written without a byte order mark.
                xmlSettings.Encoding                     = new UTF8Encoding(false);
                xmlSettings.Indent                       = true;
                // Indentation, with each attribute on its own line, keeps the saved file readable
                // as text.
                xmlSettings.NewLineOnAttributes          = true;

			    DataContractSerializer serializer        = null;
			    serializer                               = new DataContractSerializer(typeof(ControllerInfo));

			    if (serializer == null)
			    {
				    return;
			    }

                using (XmlWriter xmlWriter               = XmlWriter.Create(saveFileDialog1.FileName, xmlSettings))
			    {
				    // Saves the selected controller's current settings from CGI, not the last file
				    // loaded; disposing the writer when the using block ends flushes it to the
				    // file.
				    serializer.WriteObject(xmlWriter, CGI.GetControllerInfo(CGI.SelectedControllerNo));
			    }
            }
            catch (Exception ex)
            {
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }
        // メッセージクローズボタンクリック
        private void btnCloseMessage_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeGridMessageStatus(MessageStatus.CLOSE);
        }
        private void ChangeGridMessageStatus(MessageStatus messageStatus)
        {
            // Hides the grid first, so each status starts from hidden and only LOAD_DONE makes it
            // visible again.
            this.gridMessage.Visibility = Visibility.Hidden;

            switch (messageStatus)
            {
                case MessageStatus.LOAD_DONE:
                    this.gridMessage.Visibility = Visibility.Visible;
                    break;

                case MessageStatus.CLOSE:
                default:
                    break;
            }
            return;
        }
    }
}
