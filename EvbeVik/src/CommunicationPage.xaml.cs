using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;

using NORDERIX.MILCOSComm;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// CommunicationPage.xaml에 대한 상호 작용 논리
    /// </summary>
    internal partial class CommunicationPage : BasePage
    {
        /// <summary>
        /// 소통 정보
        /// </summary>
        private CommunicationInfo communicationInfo;
        /// <summary>
        /// 백그라운드 작업자 객체
        /// </summary>
        private BackgroundWorker _backgroundWorker;

        /// <summary>
        /// CommunicationPage.xaml의 생성자
        /// </summary>
        public CommunicationPage()
        {
            InitializeComponent();
            AddValidationRule();

            SetText();

            try
            {
                #region LAN Communication mode 초기화
                comboLANCommunicationMode.Items.Clear();
                // SelectedIndex is bound two-way to LANCommunicationMode, so items must be added
                // in the order of that mode's values. Reordering them changes which mode an index
                // selects.
                comboLANCommunicationMode.Items.Add(Properties.Resources.LAN_COMMUNICATION_MODE0_TEXT);
                comboLANCommunicationMode.Items.Add(Properties.Resources.LAN_COMMUNICATION_MODE1_TEXT);
                comboLANCommunicationMode.Items.Add(Properties.Resources.LAN_COMMUNICATION_MODE2_TEXT);
                comboLANCommunicationMode.Items.Add(Properties.Resources.LAN_COMMUNICATION_MODE3_TEXT);
                #endregion

                // Progress reporting is enabled, but cancellation is not.
                this._backgroundWorker = new BackgroundWorker()
                {
                    WorkerSupportsCancellation = false,
                    WorkerReportsProgress = true
                };
                this._backgroundWorker.DoWork += this._backgroundWorker_DoWork;
                this._backgroundWorker.RunWorkerCompleted += this._backgroundWorker_RunWorkerCompleted;
            }
            catch (Exception error)
            {
                Utility.Unuse(error);
            }
        }

        /// <summary>
        /// 유효성 검사 규칙 추가
        /// </summary>
        private void AddValidationRule()
        {
            ValidationRule rule = null;

            #region 해당 컨트롤에 대한 규칙 생성 및 추가
            // IP Addr 0 Byte는 고정값이기 때문에 유효성 검사 규칙을 생성 및 추가하지 않음
            rule = new TextToByteValidationRule();
            // IPAddr[0] and IPAddr[1] are shown as TextBlocks and take no rule. The IPAddr[3] rule
            // set here is replaced per mode in DisplayCommunicationInfo.
            BindingOperations.GetBinding(tbIPAddr2, TextBox.TextProperty).ValidationRules.Add(rule);
            rule = new TextToByteValidationRule(254, 1);
            BindingOperations.GetBinding(tbIPAddr3, TextBox.TextProperty).ValidationRules.Add(rule);

            // 네트워크 정보의 경우 크기만 체크하면 되기 때문에 하나의 규칙을 생성하여 추가함
            rule = new TextToNetworkInfoValidationRule();
            BindingOperations.GetBinding(tbNetworkID, TextBox.TextProperty).ValidationRules.Add(rule);
            BindingOperations.GetBinding(tbNetworkPasswd, TextBox.TextProperty).ValidationRules.Add(rule);

            // The channel rule takes 13 and 1.
            rule = new TextToByteValidationRule(13, 1);
            BindingOperations.GetBinding(tbWLANChannel, TextBox.TextProperty).ValidationRules.Add(rule);
            #endregion
        }

        /// <summary>
        /// 소통 페이지에 표시되는 텍스트 설정
        /// </summary>
        protected override void SetText()
        {
            lblTitle.Content = Properties.Resources.COMMUNICATION_SETTING_TEXT;

            lblControl1.Content = Properties.Resources.NORMAL_SCENE_TEXT;
            lblControl2.Content = Properties.Resources.DIMMING_CONTROL_TEXT;
            lblControl4.Content = Properties.Resources.SETTING_TEXT;

            btnBack.Content = Properties.Resources.BACK_TEXT;

            lblRecv.Content = Properties.Resources.RECV_TEXT;
            lblSend.Content = Properties.Resources.SEND_TEXT;

            lblIPAddress.Content = NORDERIX.MILCOSComm.Properties.Resources.IP_ADDR_TEXT;
            lblNetworkID.Content = NORDERIX.MILCOSComm.Properties.Resources.NETWORK_ID_TEXT;
            lblNetworkPasswd.Content = NORDERIX.MILCOSComm.Properties.Resources.NETWORK_PW_TEXT;
            lblLANCommunicationMode.Content = Properties.Resources.LAN_COMMUNICATION_MODE_SHORTEN_TEXT;
            lblWLANChannel.Content = NORDERIX.MILCOSComm.Properties.Resources.WLAN_CHANNEL_TEXT;
            lblDefaultGateway.Content = Properties.Resources.DEFAULT_GATEWAY_TEXT;

            miPrint.Header = Properties.Resources.PRINT_TEXT;

            tooltipIPAddress.Content = Properties.Resources.TOOLTIP_IP_ADDRESS_TEXT_A;
            tooltipNetworkID.Content = Properties.Resources.TOOLTIP_NETWORK_ID_TEXT_A;
            tooltipNetworkPasswd.Content = Properties.Resources.TOOLTIP_NETWORK_PASSWD_TEXT_A;
            tooltipLANCommunicationMode.Content = Properties.Resources.TOOLTIP_LAN_COMMUNICATION_MODE_TEXT;
            tooltipWLANChannel.Content = Properties.Resources.TOOLTIP_WLAN_CHANNEL_TEXT;
            tooltipDefaultGateway.Content = Properties.Resources.TOOLTIP_DEFAULT_GATEWAY_TEXT;

            // These tooltips start with the A texts. DisplayCommunicationInfo swaps the IP, ID and
            // password tooltips per LAN mode.
            this.tooltipList = new List<ToolTip>() {
                this.tooltipIPAddress,
                this.tooltipNetworkID,
                this.tooltipNetworkPasswd,
                this.tooltipLANCommunicationMode,
                this.tooltipWLANChannel,
                this.tooltipDefaultGateway
            };

            foreach (ToolTip item in this.tooltipList)
            {
                item.Opened += whenToolTipOpened;
            }
        }

        #region Event Handler
        /// <summary>
        /// 컨트롤러 정보를 설정하기 위해 컨트롤러에 명령을 보냄
        /// </summary>
        /// <param name="sender">객체</param>
        /// <param name="e">이벤트 핸들러</param>
        private void btnSend_Click(object sender, RoutedEventArgs e)
        {
            // Only sending is validated. Receiving overwrites the fields, so their current values
            // don't matter.
            if (!Utility.IsValueValid(this))
            {
                Utility.MessageBoxShow(Properties.Resources.INVALID_VALUE_ERROR_TEXT, UserMessageBox.MessageKind.ERROR);
                return;
            }
            // RunWorkerAsync throws if the worker is still running, so a second click while busy
            // is ignored.
            if (this._backgroundWorker.IsBusy)
            {
                return;
            }

            // The argument is true for send and false for receive. DoWork casts it back to bool.
            this._backgroundWorker.RunWorkerAsync(true);
        }

        /// <summary>
        /// 컨트롤러에 기존 정보를 요청
        /// </summary>
        /// <param name="sender">객체</param>
        /// <param name="e">이벤트 핸들러</param>
        private void btnRecv_Click(object sender, RoutedEventArgs e)
        {
            if (this._backgroundWorker.IsBusy)
            {
                return;
            }

            this._backgroundWorker.RunWorkerAsync(false);
        }

        /// <summary>
        /// 정보를 보내거나 받는 백그라운드 작업을 수행
        /// </summary>
        /// <param name="sender">백그라운드 작업자 객체(<see cref="BackgroundWorker"/> 형식)</param>
        /// <param name="e">이벤트 핸들러 객체(<see cref="DoWorkEventArgs"/> 형식)</param>
        private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The cast below needs the BackgroundWorker from the constructor.
            if (!(sender is BackgroundWorker)) { return; }

            bool isSend = (bool)e.Argument;

            // DoWork runs off the UI thread, so controls are touched only through the Dispatcher.
            // Invoke blocks, so the label is set before the overlay appears.
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (isSend)
                {
                    this.lblSendRecv.Content = Properties.Resources.SENDING_TEXT;
                }
                else
                {
                    this.lblSendRecv.Content = Properties.Resources.RECEIVING_TEXT;
                }
            }));

            this.DispatchChangeSendRecvingVisibility(true);

            // The settings object is fetched from CGI at run time, not taken from the page field.
            CommunicationInfo communicationInfo = CGI.GetControllerInfo().CommunicationInfo;

            if (isSend)
            {
                if (!SendRecv.SendCommunicationSettings(communicationInfo, CGI.SelectedControllerNo))
                {
                    // A false result hides the overlay and shows no message. Only exceptions reach
                    // e.Error in RunWorkerCompleted.
                    this.DispatchChangeSendRecvingVisibility(false);
                    return;
                }
            }
            else
            {
                if (!SendRecv.RecvCommunicationSettings(communicationInfo, CGI.SelectedControllerNo))
                {
                    this.DispatchChangeSendRecvingVisibility(false);
                    return;
                }
                // The mode may have changed after receiving, so the enable, read-only, rule and
                // tooltip state is re-applied on the UI thread.
                this.DisplayCommunicationInfoDispatch();
            }
        }

        /// <summary>
        /// 정보를 보내거나 받은 백그라운드 작업을 완료
        /// </summary>
        /// <param name="sender">백그라운드 작업자 객체(<see cref="BackgroundWorker"/> 형식)</param>
        /// <param name="e">이벤트 핸들러 객체(<see cref="RunWorkerCompletedEventArgs"/> 형식)</param>
        private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This runs after every outcome, including a failed send or receive and an exception
            // thrown in DoWork. It restores the controls and clears invalid marks left on the text
            // boxes.
            this.DispatchChangeSendRecvingVisibility(false);
            Utility.ClearChildrenTextBoxesInvalid(this.gridMain);

            if (e.Cancelled)
            {
                return;
            }

            // An exception thrown in DoWork arrives here instead of crashing the worker thread.
            if (e.Error != null)
            {
                Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
                return;
            }
        }

        /// <summary>
        /// <para>스레드를 제어하는 UI에 대한 작업을 수행하기 위해</para>
        /// <para>송수신 중 전경색 가시성 변경을 호출</para>
        /// </summary>
        /// <param name="isVisible">가시성 여부</param>
        private void DispatchChangeSendRecvingVisibility(bool isVisible)
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                this.ChangeSendRecvingVisibility(isVisible);
            }));
        }

        /// <summary>
        /// 송수신 중 전경색 가시성 변경
        /// </summary>
        /// <param name="isVisible">가시성 여부</param>
        private void ChangeSendRecvingVisibility(bool isVisible)
        {
            // Hiding the send and receive buttons and disabling the grids prevents new input while
            // a transfer runs. The IsBusy checks remain as a second guard.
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

        /// <summary>
        /// 소통 페이지 로드 이벤트 핸들러
        /// </summary>
        /// <param name="sender">객체</param>
        /// <param name="e">이벤트 핸들러</param>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            Page_LoadedAdditional();
        }

        /// <summary>
        /// 페이지 로드 이벤트 부가 핸들러
        /// </summary>
        private void Page_LoadedAdditional()
        {
            ControllerInfo controllerInfo = CGI.GetControllerInfo();
            this.communicationInfo = controllerInfo.CommunicationInfo;
            // The TextBox bindings write edits straight into this object.
            this.DataContext = this.communicationInfo;

            // The LAN mode must be applied after DataContext is set, because
            // DisplayCommunicationInfo reads it from communicationInfo.
            this.DisplayCommunicationInfo();
        }

        /// <summary>
        /// <para>스레드를 제어하는 UI에 대한 작업을 수행하기 위해</para>
        /// <para>통신 정보 표시를 호출</para>
        /// </summary>
        private void DisplayCommunicationInfoDispatch()
        {
            this.Dispatcher.Invoke(new Action(() =>
            {
                DisplayCommunicationInfo();
            }));
        }

        /// <summary>
        /// 통신 정보 표시
        /// </summary>
        private void DisplayCommunicationInfo()
        {
            // This stays null until Page_Loaded runs.
            if (this.communicationInfo == null)
            {
                return;
            }

            // IP Addr 2 Byte는 제어기만 쓸 수 있으며 수정 불가
            this.tbIPAddr2.IsReadOnly = false;
            // IP Addr 3 Byte는 숙소알림 설비에 연결할 경우 수정 불가
            this.tbIPAddr3.IsReadOnly = false;
            // (AP & UI) LAN Communication Mode일 경우 네트워크 ID / 네트워크 비밀번호 수정 불가
            Utility.ChangeEnableDisable(this.gridNetworkID, true);
            Utility.ChangeEnableDisable(this.gridNetworkPasswd, true);
            // (AP) LAN Communication Mode가 아닐 경우 채널 수정 불가
            Utility.ChangeEnableDisable(this.gridWLANChannel, false);
            // (Client) LAN Communication Mode가 아닐 경우 기본 게이트웨이 수정 없음
            Utility.ChangeEnableDisable(this.gridDefaultGateway, false);

            // Everything above resets the fields to a common default, and each case changes only
            // what differs for its mode. That reset must come first, or the state left by the
            // previous mode would carry over.
            switch (this.communicationInfo.LANCommunicationMode)
            {
                // (AP)
                case LightingControl.LAN_COMMUNICATION_MODE.ACCESS_POINT:
                    Utility.ChangeEnableDisable(this.gridWLANChannel, true);
                    // IP Addr 0 Byte는 고정값이기 때문에 유효성 검사 규칙에 의함
                    TextToByteValidationRule rule = new TextToByteValidationRule(252, 1);
                    Binding binding = BindingOperations.GetBinding(tbIPAddr3, TextBox.TextProperty);
                    // The rules are cleared before adding so the one from AddValidationRule or
                    // from an earlier mode does not stack up. AP mode uses 252 where the client
                    // modes use 254.
                    binding.ValidationRules.Clear();
                    binding.ValidationRules.Add(rule);

                    tooltipNetworkID.Content = Properties.Resources.TOOLTIP_NETWORK_ID_TEXT_A;
                    tooltipNetworkPasswd.Content = Properties.Resources.TOOLTIP_NETWORK_PASSWD_TEXT_A;
                    tooltipIPAddress.Content = Properties.Resources.TOOLTIP_IP_ADDRESS_TEXT_A;
                    break;
                // (UI)
                case LightingControl.LAN_COMMUNICATION_MODE.UI:
                    // UI mode does not replace the IPAddr[3] rule, so it keeps whichever rule was
                    // set last, by the constructor or by an earlier mode.
                    this.tbIPAddr2.IsReadOnly = true;
                    this.tbIPAddr3.IsReadOnly = true;
                    tooltipNetworkID.Content = Properties.Resources.TOOLTIP_NETWORK_ID_TEXT_B;
                    tooltipNetworkPasswd.Content = Properties.Resources.TOOLTIP_NETWORK_PASSWD_TEXT_B;
                    tooltipIPAddress.Content = Properties.Resources.TOOLTIP_IP_ADDRESS_TEXT_B;
                    break;
                // (Client)
                case LightingControl.LAN_COMMUNICATION_MODE.CLIENT:
                    // IP Addr 3 Byte
                    TextToByteValidationRule rule1 = new TextToByteValidationRule(254, 1);
                    Binding binding1 = BindingOperations.GetBinding(this.tbIPAddr3, TextBox.TextProperty);
                    // Same reset of the IPAddr[3] rule as in AP mode, here with 254.
                    binding1.ValidationRules.Clear();
                    binding1.ValidationRules.Add(rule1);

                    tooltipNetworkID.Content = Properties.Resources.TOOLTIP_NETWORK_ID_TEXT_B;
                    tooltipNetworkPasswd.Content = Properties.Resources.TOOLTIP_NETWORK_PASSWD_TEXT_B;
                    tooltipIPAddress.Content = Properties.Resources.TOOLTIP_IP_ADDRESS_TEXT_C;
                    break;
                // (Client - 3)
                case LightingControl.LAN_COMMUNICATION_MODE.CLIENT_3:
                    // (Client - 3) 네트워크 ID 수정 불가
                    Utility.ChangeEnableDisable(this.gridNetworkID, false);
                    // (Client - 3) 네트워크 비밀번호 수정 불가
                    Utility.ChangeEnableDisable(this.gridNetworkPasswd, false);
                    // (Clinet - 3) 기본 게이트웨이 설정함
                    Utility.ChangeEnableDisable(this.gridDefaultGateway, true);
                    // IP Addr 3 Byte
                    TextToByteValidationRule rule3 = new TextToByteValidationRule(254, 1);
                    Binding binding3 = BindingOperations.GetBinding(this.tbIPAddr3, TextBox.TextProperty);
                    binding3.ValidationRules.Clear();
                    binding3.ValidationRules.Add(rule3);

                    tooltipNetworkID.Content = Properties.Resources.TOOLTIP_NETWORK_ID_TEXT_B;
                    tooltipNetworkPasswd.Content = Properties.Resources.TOOLTIP_NETWORK_PASSWD_TEXT_B;
                    tooltipIPAddress.Content = Properties.Resources.TOOLTIP_IP_ADDRESS_TEXT_D;
                    break;
                default:
                    break;
            }
        }
        #endregion

        /// <summary>
        /// 페이지 초기화 이벤트 핸들러
        /// </summary>
        /// <param name="sender">객체</param>
        /// <param name="e">이벤트 핸들러</param>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // The page is sized from MP before layout, so the grid matches the shared page size.
            this.gridPage.Height = MP.PageHeight;
            this.gridPage.Width = MP.PageWidth;
        }

        /// <summary>
        /// 인쇄 메뉴 클릭 이벤트 핸들러
        /// </summary>
        /// <param name="sender">객체</param>
        /// <param name="e">이벤트 핸들러</param>
        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // The title text is passed along with the printed grid.
            Utility.PrintVisual(this.gridPage, this.lblTitle.Content.ToString());
        }

        /// <summary>
        /// IP Addr 2 Byte가 변경되면 기본 게이트웨이의 2 Byte도 같은 값으로 변경
        /// </summary>
        /// <param name="sender">객체</param>
        /// <param name="e">이벤트 핸들러</param>
        private void tbIPAddr2_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Keeps the third gateway byte equal to the third IP byte, because the gateway shows
            // that byte only as a label. For example, IP x.x.5.y gives gateway x.x.5.z. If a
            // validation rule rejects the text, the source is not updated, so the last accepted
            // IPAddr[2] is the one copied.
            this.communicationInfo.DefaultGateway[2] = this.communicationInfo.IPAddr[2];
        }

        /// <summary>
        /// LAN 통신 모드 변경 이벤트 핸들러
        /// </summary>
        /// <param name="sender">객체</param>
        /// <param name="e">이벤트 핸들러</param>
        private void comboLANCommunicationMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection can change before the page is loaded, for example when items are filled in
            // the constructor or bindings attach. The display is refreshed only after Page_Loaded
            // has set communicationInfo.
            if (!this.IsLoaded) { return; }

            if (!(sender is ComboBox comboBox))
            {
                return;
            }
            // Items.Clear or an unmatched binding value leaves the index at -1, with no mode to
            // display.
            if (comboBox.SelectedIndex < 0)
            {
                return;
            }

            this.DisplayCommunicationInfo();
        }
    }
}
