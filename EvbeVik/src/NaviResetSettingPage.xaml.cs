/*
 * Clears the stored settings of the selected controller. The reset button only opens a
 * confirmation prompt, and the send button performs the memory reset. In IR mode the reset goes
 * through the IR object; otherwise the persistent connection is opened if it is closed and the
 * reset goes through the other object. Success replaces the prompt with a done message, while
 * failure keeps the prompt and changes its text. In demo mode nothing is sent, and the outcome
 * alternates on each press.
 */
using System;
using System.Windows;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
	// ナビゲーション制御設定「設定クリア」ページ
	internal partial class NaviResetSettingPage : BasePage
	{
	    // 通信状態定義
	    private bool isSendRecvSuccessFlag = true;
	    // メッセージ表示状態定義
	    private enum MessageStatus
	    {
	        CLOSE                = 0,                // 非表示
	        SEND_MESSAGE         = 1,                // 送信メッセージ
	        RESET_DONE_MESSAGE   = 2,                // 全データ消去完了メッセージ
	    };
		// コンストラクタ
		public NaviResetSettingPage()
		{
		    // Any exception from InitializeComponent or SetText is shown in an error box rather
		    // than thrown, so the page is still created.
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
        protected override void SetText()
        {
            this.miPrint.Header = Properties.Resources.PRINT_TEXT;
            this.btnResetData.Content = Properties.Resources.DELETE_TEXT;
            this.btnSend.Content = Properties.Resources.SEND_TEXT;
        }
        // プリント印刷
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            Utility.PrintVisual(this.gridPage, this.lblTitle.Content.ToString());
        }
        protected override void Page_Initialized(object sender, EventArgs e)
		{
            this.gridPage.Height = MP.PageHeight;
            this.gridPage.Width = MP.PageWidth;
        }
        // ページ「コンテンツがレンダリングされてユーザー操作に対して使用可能になったときに」
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Only the outer grid is hidden here; ChangeGridMessageStatus sets the inner grids
            // each time it shows a message.
            this.gridMessage.Visibility = Visibility.Hidden;
        }
        // メッセージクローズボタンクリック
        private void btnCloseMessage_Click(object sender, RoutedEventArgs e)
        {
            this.ChangeGridMessageStatus(MessageStatus.CLOSE);
        }
        // 設定クリアボタンクリック
        private void btnResetData_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is sent at this point; the reset happens only when the prompt's send button
            // is pressed.
            this.ChangeGridMessageStatus(MessageStatus.SEND_MESSAGE);
        }
        private void ChangeGridMessageStatus(MessageStatus messageStatus)
        {
            // All three grids are hidden first, so at most one inner message is visible
            // afterwards.
            this.gridSendDataMessage.Visibility    = Visibility.Hidden;
            this.gridResetDoneMessage.Visibility   = Visibility.Hidden;
            this.gridMessage.Visibility            = Visibility.Hidden;

            switch (messageStatus)
            {
                case MessageStatus.SEND_MESSAGE:
                   this.gridSendDataMessage.Visibility     = Visibility.Visible;
                   this.gridMessage.Visibility             = Visibility.Visible;
                    // Restores the default prompt text, replacing any failure text left from an
                    // earlier attempt.
                    this.tbSendDataMessage.Text            = EvbeVik.Properties.Resources.IR_SEND_DATA_MESSAGE_DEFAULT;
                    this.ush.KickUserSettingHandStory(2);
                    break;

                case MessageStatus.RESET_DONE_MESSAGE:
                    this.gridResetDoneMessage.Visibility   = Visibility.Visible;
                    this.gridMessage.Visibility            = Visibility.Visible;
                    break;

                case MessageStatus.CLOSE:
                default:
                    break;
            }
            return;
        }
        // 送信ボタンクリック
        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            // In demo mode the flag flips on each press; it starts true, so on a fresh page the
            // first press shows the failure text and the second shows the done message.
            if (CommonDef.isDemoModeFlag)
            {
                // デモ用
                this.isSendRecvSuccessFlag = !(this.isSendRecvSuccessFlag);
            }
            else
            {
                try
                {
                    // The flag is set to true before each real attempt, so an earlier failure does
                    // not carry over.
                    this.isSendRecvSuccessFlag = true;
                    // 送信
                    if(MainWindow.IsIRMode){
                        MainWindow.lcirObj.ExecMemoryReset(CGI.SelectedControllerNo, false);
                    }else{
                        Utility.IfPersistentConnectionIsClosedThenOpen();
                        MainWindow.lcObj.ExecMemoryReset(CGI.SelectedControllerNo);
                    }
                }
                catch (Exception ex)
                {
                    // When the device is not connected, the handler returns without an error box,
                    // with the flag still true and the prompt left as it was.
                    if (Utility.IsDeviceNotConnectedException(ex))
                    {
                        return;
                    }
                    Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
                    this.isSendRecvSuccessFlag = false;
                }
            }
            // On failure the prompt stays open with failure text, so the user can press send
            // again.
            if (!(this.isSendRecvSuccessFlag))
            {   // 失敗
                this.tbSendDataMessage.Text = EvbeVik.Properties.Resources.IR_SEND_DATA_MESSAGE_FAILURE;
                this.ush.KickUserSettingHandStory(2);
                return;
            }
            // Success hides the prompt and shows the reset-done message in its place.
            ChangeGridMessageStatus(MessageStatus.RESET_DONE_MESSAGE);
        }
    }
}
