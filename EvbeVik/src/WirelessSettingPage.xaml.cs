/*
 * A page that reads a controller's four-byte system ID and sends two wireless commands, system ID
 * delivery and wireless setting initialization. Each transfer runs on a single BackgroundWorker.
 * The button handlers pass a SendRecvArgument to the worker, and DoWork calls SendRecv to either
 * fill controllerSystemID or send the chosen command string. While a transfer runs, a busy overlay
 * is shown, and RunWorkerCompleted hides it again. The shared ID array is reset to 0xFF on page
 * load, before each receive and on every controller change, and DisplayWirelessInfo renders it as
 * hex.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using NORDERIX.MILCOSComm;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
	/// <summary>
	/// WirelessSettingPage.xaml の相互作用ロジック
	/// </summary>
	internal partial class WirelessSettingPage : BasePage
	{
		/// <summary>
		/// RecvWirelessSettings fills these four bytes, and DisplayWirelessInfo treats all-0xFF as
		/// "nothing received".
		/// </summary>
		byte[] controllerSystemID;
		/// <summary>
		/// One worker serves send and receive alike, and every starter checks IsBusy, so only one
		/// transfer runs at a time.
		/// </summary>
		private BackgroundWorker _backgroundWorker;

		public WirelessSettingPage()
		{
			InitializeComponent();

			SetText();

			try
			{
				_backgroundWorker = new BackgroundWorker()
				{
					WorkerSupportsCancellation = false,
					WorkerReportsProgress = true
				};
				_backgroundWorker.DoWork += _backgroundWorker_DoWork;
				_backgroundWorker.RunWorkerCompleted += _backgroundWorker_RunWorkerCompleted;

				// This must be allocated before InitializeControllerSystemID runs, and the length
				// of 4 must match the check in DisplayWirelessInfo.
				controllerSystemID = new byte[4];
				InitializeControllerSystemID();

				// In IR mode the trend cell is collapsed and the grid drops a column so the
				// remaining buttons fill the row. The combo is only Hidden, so it keeps its layout
				// space.
				if (MainWindow.IsIRMode)
				{
					gridBtnTrend.Visibility = Visibility.Collapsed;
					gridControl.Columns -= 1;
					comboController.Visibility = Visibility.Hidden; //IRモード用ではIRコントローラーのみ
				}
				else
				{
					comboController.Visibility = Visibility.Visible;
				}
			}
			catch (Exception ex) { Utility.Unuse(ex); }
		}

		private void InitializeControllerSystemID()
		{
			for (int i = 0; i < controllerSystemID.Length; ++i)
			{
				controllerSystemID[i] = 0xFF;
			}
		}

		/// <summary>
		/// Most labels come from the application's resources, while the three wireless item labels
		/// come from the communication library's resources.
		/// </summary>
		protected override void SetText()
		{
			lblTitle.Content = Properties.Resources.WIRELESS_SETTING_TEXT;
			lblControl1.Content = Properties.Resources.NORMAL_SCENE_TEXT;
			lblControl2.Content = Properties.Resources.DIMMING_CONTROL_TEXT;
			lblControl3.Content = Properties.Resources.POWER_TREND_TEXT;
			lblControl4.Content = Properties.Resources.SETTING_TEXT;
			btnBack.Content = Properties.Resources.BACK_TEXT;
			lblRecv.Content = Properties.Resources.RECV_TEXT;

			miPrint.Header = Properties.Resources.PRINT_TEXT;

			btnExecSystemIDDelivery.Content = Properties.Resources.EXEC_TEXT;
			btnExecWirelessSettingInit.Content = Properties.Resources.EXEC_TEXT;

			lblSystemIDDelivery.Content = NORDERIX.MILCOSComm.Properties.Resources.SYSTEM_ID_DELIVERY_TEXT;
			lblWirelessSettingInit.Content = NORDERIX.MILCOSComm.Properties.Resources.WIRELESS_SETTING_INIT_TEXT;
			lblControllerSystemID.Content = NORDERIX.MILCOSComm.Properties.Resources.CONTROLLER_SYSTEM_ID_TEXT;

			tooltipSystemIDDelivery.Content = Properties.Resources.TOOLTIP_SYSTEM_ID_DELIVERY_TEXT;
			tooltipWirelessSettingInit.Content = Properties.Resources.TOOLTIP_WIRELESS_SETTING_INIT_TEXT;
			tooltipControllerSystemID.Content = Properties.Resources.TOOLTIP_CONTROLLER_SYSTEM_ID_TEXT;

			this.tooltipList = new System.Collections.Generic.List<System.Windows.Controls.ToolTip>
			{
				tooltipSystemIDDelivery,
				tooltipWirelessSettingInit,
				tooltipControllerSystemID
			};
			foreach (System.Windows.Controls.ToolTip tooltip in this.tooltipList)
			{
				tooltip.Opened += this.whenToolTipOpened;
			}
		}

		/// <summary>
		/// The shown ID is cleared first so that a failed read leaves dashes rather than the
		/// previous value.
		/// </summary>
		private void btnRecv_Click(object sender, RoutedEventArgs e)
		{
			if (_backgroundWorker.IsBusy) return;

			InitializeControllerSystemID();
			DisplayWirelessInfo();

			// false marks a receive, so no command string is needed.
			SendRecvArgument arg = new SendRecvArgument(false);
			_backgroundWorker.RunWorkerAsync(arg);
		}

		/// <summary>
		/// This runs on the worker thread, so every UI change goes through Dispatcher.Invoke.
		/// Exceptions are caught here, so they never reach e.Error in RunWorkerCompleted.
		/// </summary>
		private void _backgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			if (!(sender is BackgroundWorker)) return;
			SendRecvArgument sendRecvArg = e.Argument as SendRecvArgument;
			if (sendRecvArg == null) return;

			this.Dispatcher.Invoke(() =>
			{
				if (sendRecvArg.IsSend)
				{
					lblSendRecv.Content = Properties.Resources.SENDING_TEXT;
				}
				else
				{
					lblSendRecv.Content = Properties.Resources.RECEIVING_TEXT;
				}
			});
			// Invoke blocks until the overlay is shown and the grids are disabled, before SendRecv
			// starts.
			DispatchChangeSendRecvingVisibility(true);

			try
			{
				if (sendRecvArg.IsSend)
				{
					if (!SendRecv.SendWirelessSettings(CGI.SelectedControllerNo, sendRecvArg.StrItem))
					{
						DispatchChangeSendRecvingVisibility(false);
						return;
					}	
				}
				else
				{
					// On success the received bytes are already in controllerSystemID, so only a
					// display refresh is needed.
					if (!SendRecv.RecvWirelessSettings(controllerSystemID, CGI.SelectedControllerNo))
					{
						DispatchChangeSendRecvingVisibility(false);
						return;
					}
					else
					{
						DisplayWirelessInfoDispatch();
					}
				}
			}
			catch (Exception ex)
			{
				// A missing device ends the transfer silently, with no error box.
				if (Utility.IsDeviceNotConnectedException(ex))
					return;
				Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
			}
		}

		/// <summary>
		/// Runs on the UI thread after DoWork returns on any path: it hides the overlay and clears
		/// invalid marks on the text boxes under gridMain.
		/// </summary>
		private void _backgroundWorker_RunWorkerCompleted
			(object sender, RunWorkerCompletedEventArgs e)
		{
			this.DispatchChangeSendRecvingVisibility(false);

			Utility.ClearChildrenTextBoxesInvalid(this.gridMain);

			if (e.Cancelled)
				return;

			if (e.Error != null)
			{
				Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
				return;
			}
		}

		private void DispatchChangeSendRecvingVisibility(bool isVisible)
		{
			this.Dispatcher.Invoke(() =>
			{
				ChangeSendRecvingVisibility(isVisible);
			});
		}

		/// <summary>
		/// While busy, the receive button is hidden and the title, core and control grids are
		/// disabled, so no new click can start a transfer. The progress bar animates only while the
		/// overlay is visible.
		/// </summary>
		private void ChangeSendRecvingVisibility(bool isVisible)
		{
			if (isVisible)
			{
				this.btnRecv.Visibility = Visibility.Hidden;
				Utility.ChangeEnableDisable(gridTitle, false);
				Utility.ChangeEnableDisable(gridCore, false);
				Utility.ChangeEnableDisable(gridControl, false);

				this.progressSendRecv.IsIndeterminate = true;
				this.gridSendRecving.Visibility = Visibility.Visible;
			}
			else
			{
				this.btnRecv.Visibility = Visibility.Visible;
				Utility.ChangeEnableDisable(gridTitle, true);
				Utility.ChangeEnableDisable(gridCore, true);
				Utility.ChangeEnableDisable(gridControl, true);

				this.progressSendRecv.IsIndeterminate = false;
				this.gridSendRecving.Visibility = Visibility.Hidden;
			}
		}

		/// <summary>
		/// When no controller info exists outside IR mode, the page reports a configuration error,
		/// disables the setting page's buttons except update-config, and navigates there.
		/// </summary>
		private void Page_Loaded(object sender, RoutedEventArgs e)
		{
			if (CGI.ControllerInfos == null ||
				(CGI.ControllerInfos.Count == 0))
			{
				if (MainWindow.IsIRMode) return;

				Utility.MessageBoxShow(Properties.Resources.CONFIGURATION_ERROR_MESSAGE,
					UserMessageBox.MessageKind.ERROR);
				MP.settingPage.ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false);
				NavigationService.Navigate(MP.settingPage);
				return;
			}

			if (!MainWindow.IsIRMode)
			{
				comboController.Items.Clear();
				foreach (ControllerInfo ci in CGI.ControllerInfos)
				{
					comboController.Items.Add(MainWindow.controllerNameSetting.GetControllerName(ci.No));
				}
				// Sets the drop-down height to the item height times the item count, e.g. 25 × 4
				// controllers = 100, so every name fits without scrolling.
				comboController.MaxDropDownHeight = comboController.Height * comboController.Items.Count;
				comboController.SelectedIndex = CGI.GetControllerPanelIndex();
			}

			Page_LoadedAdditional();
		}

		private void Page_LoadedAdditional()
		{
			InitializeControllerSystemID();
			DisplayWirelessInfo();
		}

		private void DisplayWirelessInfoDispatch()
		{
			this.Dispatcher.Invoke(() =>
			{
				DisplayWirelessInfo();
			});
		}

		/// <summary>
		/// Shows dashes when all four bytes are 0xFF. Otherwise each byte becomes two uppercase hex
		/// digits, e.g. {0x01,0xA2,0x0F,0xFF} gives "01 A2 0F FF". One non-0xFF byte is enough to
		/// show the full value.
		/// </summary>
		private void DisplayWirelessInfo()
		{
			if (controllerSystemID == null || controllerSystemID.Length != 4)
				return;

			bool cannotSet = true;
			for (int i = 0; i < controllerSystemID.Length; i++)
			{
				if (controllerSystemID[i] != 0xFF)
				{
					cannotSet = false;
					break;
				}
			}
			if (cannotSet)
			{
				this.labelControllerSystemID.Content = "-- -- -- --";
				return;
			}

			this.labelControllerSystemID.Content = String.Format(
				"{0:X02} {1:X02} {2:X02} {3:X02}", controllerSystemID[0], 
					controllerSystemID[1], controllerSystemID[2], controllerSystemID[3]);
		}

		protected override void Page_Initialized(object sender, EventArgs e)
		{
			// Sizes the page grid to the dimensions held by MainWindow.
			this.gridPage.Height = MP.PageHeight;
			this.gridPage.Width = MP.PageWidth;
		}

		protected override void miPrint_Click(Object sender, RoutedEventArgs e)
		{
			// Prints the whole page grid, passing the title text along.
			Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
		}


		private void btnExecSystemIDDelivery_Click(object sender, RoutedEventArgs e)
		{
			// In demo mode nothing is sent.
			if (CommonDef.isDemoModeFlag)
				return;

			if (_backgroundWorker.IsBusy) return;

			// The string is passed to SendWirelessSettings as StrItem to pick the command.
			SendRecvArgument arg = new SendRecvArgument(true, "SystemIDDelivery");

			_backgroundWorker.RunWorkerAsync(arg);
		}

		private void btnExecWirelessSettingInit_Click(object sender, RoutedEventArgs e)
		{
			if (CommonDef.isDemoModeFlag)
				return;

			if (_backgroundWorker.IsBusy) return;

			SendRecvArgument arg = new SendRecvArgument(true, "WirelessSettingInit");

			_backgroundWorker.RunWorkerAsync(arg);
		}

		/// <summary>
		/// Events before load, such as those from filling the combo, are ignored. The index maps
		/// directly onto CGI.ControllerInfos because the combo is filled in that order. Any change
		/// clears the shown ID because it belonged to the previous controller.
		/// </summary>
		private void comboTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (!IsLoaded) return;

			ComboBox cb = sender as ComboBox;
			if (cb == null) return;

			int selIdx = cb.SelectedIndex;
			if (selIdx < 0) return;

			if (cb.Equals(this.comboController))
			{
				CGI.SelectedControllerNo = CGI.ControllerInfos[selIdx].No;
			}

			InitializeControllerSystemID();
			DisplayWirelessInfo();
		}
	}
}
