/*
 * Drives a settings page with three modes, chosen by operationKind and applied in
 * Page_LoadedAdditional: batch send/receive of controller settings, copying settings between
 * controllers, and saving or loading settings files. The shared CGI.ControllerInfos list is the
 * single source of controller data; combo box indexes map straight into it, and the copy, load and
 * transfer routines all read or replace its entries. Batch transfer runs on a BackgroundWorker:
 * DoWork calls SendRecvSettings, which walks the chosen controllers and the ticked setting kinds,
 * reports progress, polls CancellationPending after each item and updates UI labels through
 * Dispatcher.Invoke. The settingKind bit flags, kept in step with the three checkboxes, decide
 * which kinds are copied or transferred.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Navigation;
using System.Windows.Shapes;
using System.Runtime.Serialization;
using System.Xml;
using System.ComponentModel;
using System.Threading;
using System.IO;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
	/// <summary>
	/// DataOperationPage.xaml の相互作用ロジック
	/// </summary>
	partial class DataOperationPage : BasePage
	{
		/// <summary>
		/// Dialog filter in description|pattern pairs: the first pair selects controller files by
		/// their extension, the second shows every file.
		/// </summary>
		static readonly string FILE_FILTER = EvbeVik.Properties.Resources.MILCOS_SETTING_FILES_TEXT + "(*.milcosx)|*.milcosx|" + EvbeVik.Properties.Resources.ALL_FILES_TEXT + "(*.*)|*.*";

		/// <summary>
		/// Same layout as FILE_FILTER, for whole-system files; btnSave_Click and btnLoad_Click
		/// choose between the two by the all/each radio button.
		/// </summary>
		static readonly string SYS_FILE_FILTER = EvbeVik.Properties.Resources.MILCOS_SYS_SETTING_FILES_TEXT + "(*.milcossysx)|*.milcossysx|" + EvbeVik.Properties.Resources.ALL_FILES_TEXT + "(*.*)|*.*";

		/// <summary>
		/// 機能メニュー名
		/// </summary>
		public enum OperationKind : byte
		{
			/// <summary>
			/// 一括送受信
			/// </summary>
			BATCH_SEND_RECV = 0,

			/// <summary>
			/// 設定複写
			/// </summary>
			COPY_SETTING = 1,

			/// <summary>
			/// 設定ファイル保存読込
			/// </summary>
			SETTING_FILE = 2
		}

		/// <summary>
		/// Bit flags, so several kinds can be selected at once; SCHEDULE, SCENE and OPERATION take
		/// the distinct bits 1, 2 and 4.
		/// </summary>
		[Flags]
		private enum SettingKind : byte
		{
			/// <summary>
			/// Zero means nothing selected; _backgroundWorker_DoWork checks for it before any
			/// transfer starts.
			/// </summary>
			NONE = 0,
			SCHEDULE = 1,
			SCENE = 2,
			OPERATION = 4
		}

		/// <summary>
		/// Set to true at the end of a Page_Loaded that found controllers.
		/// </summary>
		public bool isConfigUpdated = false;
		/// <summary>
		/// Read by Page_LoadedAdditional to choose the layout; the constructor starts it at
		/// BATCH_SEND_RECV.
		/// </summary>
		public OperationKind operationKind { get; set; }

		/// <summary>
		/// Union of the ticked setting kinds; for example Scene and Operation ticked give 2 | 4 =
		/// 6.
		/// </summary>
		private SettingKind settingKind;
		/// <summary>
		/// Created once in the constructor with cancellation and progress reporting on; the same
		/// worker serves every send and receive.
		/// </summary>
		private BackgroundWorker _backgroundWorker;

		/// <summary>
		/// 255 until Page_Loaded sets it to the number of the first controller in
		/// CGI.ControllerInfos.
		/// </summary>
		private byte srcControllerNo = 255;
		/// <summary>
		/// Destination for copying; Page_Loaded prefers the second controller so source and
		/// destination start out different.
		/// </summary>
		private byte dstControllerNo = 255;
		/// <summary>
		/// True when the source side is set to all controllers; SendRecvSettings then transfers
		/// every controller, and in file mode it selects the whole-system file format.
		/// </summary>
		private bool isAllSrcController;
		/// <summary>
		/// True when copying should go to every controller except the source.
		/// </summary>
		private bool isAllDstController;

		/// <summary>
		/// Starting folder for the save and open dialogs; replaced by the folder of each file the
		/// user confirms, so the next dialog opens there.
		/// </summary>
		private string initialDirectory = @"::{20D04FE0-3AEA-1069-A2D8-08002B30309D}";

		private const string FILE_SUFFIX = ".milcosx";
		private const string SYS_FILE_SUFFIX = ".milcossysx";
		private const string INITIAL_FILE_NAME = "settings.milcosx";
		private const string INITIAL_SYS_FILE_NAME = "settings.milcossysx";
		private const string CONTROLLER_JP_STR = "コントローラ";
		/// <summary>
		/// Placed between two resource strings in labels; SetText empties it when CONTROLLER_TEXT
		/// equals CONTROLLER_JP_STR, so those labels are joined with no space.
		/// </summary>
		private string SEPARATOR_STR = " ";

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DataOperationPage()
		{
			InitializeComponent();
			SetText();

			// Assigns both the radio button and the flag, so the flag is correct even before any
			// Checked handler runs.
			rbAllSourceController.IsChecked = isAllSrcController = true;
			rbAllDistController.IsChecked = isAllDstController = true;

			#region Batch Send Recv
			operationKind = OperationKind.BATCH_SEND_RECV;
			ChangeSendRecvingVisibility(false);
			// Cancellation lets btnAbortSendRecv_Click stop a run; progress reporting drives
			// progressSendRecv through _backgroundWorker_ProgressChanged.
			_backgroundWorker = new BackgroundWorker() { WorkerSupportsCancellation = true, WorkerReportsProgress = true };
			_backgroundWorker.DoWork += new DoWorkEventHandler(_backgroundWorker_DoWork);
			_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);
			_backgroundWorker.ProgressChanged += new ProgressChangedEventHandler(_backgroundWorker_ProgressChanged);

			// In IR mode the trend button is removed and the grid loses one column, so the
			// remaining buttons spread over the freed space.
			if (MainWindow.IsIRMode)
			{
				gridBtnTrend.Visibility = System.Windows.Visibility.Collapsed;
				gridControl.Columns -= 1;
			}

			#endregion
		}

		/// <summary>
		/// 表示テキストを設定する
		/// </summary>
		protected override void SetText()
		{
			btnBack.Content = EvbeVik.Properties.Resources.BACK_TEXT;
			lblTitle.Content = EvbeVik.Properties.Resources.SETTING_DATA_TEXT;
			lblControl1.Content = EvbeVik.Properties.Resources.NORMAL_SCENE_TEXT;
			lblControl2.Content = EvbeVik.Properties.Resources.DIMMING_CONTROL_TEXT;
			lblControl3.Content = EvbeVik.Properties.Resources.POWER_TREND_TEXT;
			lblControl4.Content = EvbeVik.Properties.Resources.SETTING_TEXT;
			lblBatchSend.Content = EvbeVik.Properties.Resources.BATCH_SEND_TEXT;
			lblBatchRecv.Content = EvbeVik.Properties.Resources.BATCH_RECV_TEXT;
			lblCopy.Content = EvbeVik.Properties.Resources.COPY_TEXT;
			// When the Japanese resources are active the words are joined directly; otherwise
			// SEPARATOR_STR stays a single space.
			if (string.Compare(EvbeVik.Properties.Resources.CONTROLLER_TEXT, CONTROLLER_JP_STR) == 0)
			{
				SEPARATOR_STR = "";
			}

			lblTargetSetting.Content = EvbeVik.Properties.Resources.SEND_RECV_TEXT + SEPARATOR_STR + EvbeVik.Properties.Resources.TARGET_SETTING_TEXT;
			cbSettingKindScene.Content = EvbeVik.Properties.Resources.NORMAL_SCENE_SETTING_TEXT;
			cbSettingKindSchedule.Content = EvbeVik.Properties.Resources.SCHEDULE_SETTING_TEXT;
			cbSettingKindOperation.Content = EvbeVik.Properties.Resources.OPERATION_SETTING_TEXT;
			btnAbortSendRecv.Content = EvbeVik.Properties.Resources.ABORT_TEXT;
			lblSourceController.Content = EvbeVik.Properties.Resources.SEND_RECV_TEXT + SEPARATOR_STR + EvbeVik.Properties.Resources.TARGET_CONTROLLER_TEXT;
			rbAllSourceController.Content = rbAllDistController.Content = EvbeVik.Properties.Resources.ALL_CONTROLLER_TEXT;
			rbSave.Content = EvbeVik.Properties.Resources.SAVE_TEXT;
			rbLoad.Content = EvbeVik.Properties.Resources.LOAD_TEXT;
			lblSave.Content = EvbeVik.Properties.Resources.SAVE_TEXT;
			lblLoad.Content = EvbeVik.Properties.Resources.LOAD_TEXT;
			miPrint.Header = EvbeVik.Properties.Resources.PRINT_TEXT;
			tooltipAbortSendRecv.Content = EvbeVik.Properties.Resources.TOOLTIP_ABORT_SENDRECV_TEXT;
			tooltipAllSourceControllerInfo.Content = EvbeVik.Properties.Resources.ALL_SOURCE_CONTROLLER_INFO_TEXT;
			tooltipEachSourceControllerInfo.Content = EvbeVik.Properties.Resources.EACH_SOURCE_CONTROLLER_INFO_TEXT;
			// Every tooltip built here gets the same Opened handler, whenTooltipOpened.
			tooltipList = new List<ToolTip>() { tooltipAbortSendRecv, tooltipAllSourceControllerInfo, tooltipEachSourceControllerInfo };
			foreach (ToolTip tooltip in tooltipList)
			{
				tooltip.Opened += new RoutedEventHandler(whenToolTipOpened);
			}
		}

		/// <summary>
		/// 画面ロード時
		/// </summary>
		private void Page_Loaded(object sender, RoutedEventArgs e)
		{
			// With no controllers there is nothing to show: IR mode returns quietly, and any other
			// mode reports the error and navigates to the settings page.
			if (CGI.ControllerInfos == null || CGI.ControllerInfos.Count == 0)
			{
				if (MainWindow.IsIRMode)
				{
					return;
				}

				Utility.MessageBoxShow(EvbeVik.Properties.Resources.CONFIGURATION_ERROR_MESSAGE, UserMessageBox.MessageKind.ERROR);
				// Disables the setting page's buttons except the one for updating the
				// configuration, then moves there.
				MP.settingPage.ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false);
				NavigationService.Navigate(MP.settingPage);
				return;
			}

			if (MainWindow.IsIRMode)
			{
				// IR mode has no combo boxes, so both ends of every operation are the first
				// controller.
				srcControllerNo = dstControllerNo = CGI.ControllerInfos[0].No;
			}
			else
			{
				// Both combos are refilled in the order of CGI.ControllerInfos, which lets
				// comboTarget_SelectionChanged use SelectedIndex as an index into that list.
				comboSourceController.Items.Clear();
				comboDistController.Items.Clear();
				foreach (ControllerInfo cInfo in CGI.ControllerInfos)
				{
					string controllerName = MainWindow.controllerNameSetting.GetControllerName(cInfo.No);
					comboSourceController.Items.Add(controllerName);
					comboDistController.Items.Add(controllerName);
				}
				// Sizes the drop-down to hold every item without scrolling; for example a combo 30
				// high with 5 controllers gets a maximum of 150.
				comboSourceController.MaxDropDownHeight = comboDistController.MaxDropDownHeight = comboSourceController.Height * comboSourceController.Items.Count;

				comboSourceController.SelectedIndex = 0;
				srcControllerNo = CGI.ControllerInfos[0].No;
				comboDistController.SelectedIndex = 0;
				dstControllerNo = CGI.ControllerInfos[0].No;
				// With more than one controller, the destination defaults to the second one, so
				// source and destination differ and copying to a single controller is allowed from
				// the start.
				if (CGI.ControllerInfos.Count > 1)
				{
					comboDistController.SelectedIndex = 1;
					dstControllerNo = CGI.ControllerInfos[1].No;
				}
			}

			// Controls are arranged for the current mode only after the controller numbers are
			// chosen.
			Page_LoadedAdditional();
			// Set only when the page found controllers; the early returns above leave it as it
			// was.
			isConfigUpdated = true;
		}

		/// <summary>
		/// 画面ロード時処理
		/// </summary>
		void Page_LoadedAdditional()
		{
			// All three setting kinds start ticked on every load.
			cbSettingKindScene.IsChecked = true;
			cbSettingKindSchedule.IsChecked = true;
			cbSettingKindOperation.IsChecked = true;
			// Hides every mode-specific control first, so the switch below only has to reveal what
			// its mode needs; the each-controller radios use Hidden instead of Collapsed, so they
			// keep their layout space.
			gridSaveLoad.Visibility = Visibility.Collapsed;
			gridTargetSetting.Visibility = Visibility.Collapsed;
			rbAllSourceController.Content = EvbeVik.Properties.Resources.ALL_CONTROLLER_TEXT;
			gridAllSourceControllerInfo.Visibility = Visibility.Collapsed;
			gridEachSourceControllerInfo.Visibility = Visibility.Collapsed;
			gridSourceController.Visibility = System.Windows.Visibility.Collapsed;
			rbAllSourceController.Visibility = System.Windows.Visibility.Collapsed;
			rbEachSourceController.Visibility = System.Windows.Visibility.Hidden;
			gridDistController.Visibility = System.Windows.Visibility.Collapsed;
			rbAllDistController.Visibility = System.Windows.Visibility.Collapsed;
			rbEachDistController.Visibility = System.Windows.Visibility.Hidden;
			gridBatchSendRecvButton.Visibility = System.Windows.Visibility.Collapsed;
			gridCopyButton.Visibility = System.Windows.Visibility.Collapsed;
			gridSaveLoadButton.Visibility = System.Windows.Visibility.Collapsed;

			switch (operationKind)
			{
				case OperationKind.BATCH_SEND_RECV: // 一括送受信
					lblTitle.Content = EvbeVik.Properties.Resources.BATCH_SEND_RECV_TEXT;
					lblTargetSetting.Content = EvbeVik.Properties.Resources.SEND_RECV_TEXT + SEPARATOR_STR + EvbeVik.Properties.Resources.TARGET_SETTING_TEXT;
					lblSourceController.Content = EvbeVik.Properties.Resources.SEND_RECV_TEXT + SEPARATOR_STR + EvbeVik.Properties.Resources.TARGET_CONTROLLER_TEXT;
					gridTargetSetting.Visibility = System.Windows.Visibility.Visible;
					// IR mode has a single controller, so only the each-controller option is
					// applied and the source selection stays hidden.
					if (MainWindow.IsIRMode)
					{
						rbEachSourceController.IsChecked = true;
					}
					else
					{
						gridSourceController.Visibility = System.Windows.Visibility.Visible;
						rbAllSourceController.Visibility = System.Windows.Visibility.Visible;
						rbEachSourceController.Visibility = System.Windows.Visibility.Visible;
						rbAllSourceController.IsChecked = true;
					}
					gridBatchSendRecvButton.Visibility = System.Windows.Visibility.Visible;
					break;

				case OperationKind.COPY_SETTING: // 設定複写
					lblTitle.Content = EvbeVik.Properties.Resources.COPY_SETTING_TEXT;
					lblTargetSetting.Content = EvbeVik.Properties.Resources.COPY_TEXT + SEPARATOR_STR + EvbeVik.Properties.Resources.TARGET_SETTING_TEXT;
					lblSourceController.Content = EvbeVik.Properties.Resources.COPY_SOURCE_TEXT + SEPARATOR_STR + EvbeVik.Properties.Resources.CONTROLLER_TEXT;
					lblDistController.Content = EvbeVik.Properties.Resources.COPY_DESTINATION_TEXT + SEPARATOR_STR + EvbeVik.Properties.Resources.CONTROLLER_TEXT;
					gridTargetSetting.Visibility = System.Windows.Visibility.Visible;
					gridSourceController.Visibility = System.Windows.Visibility.Visible;
					// Copying always reads from one chosen source, while the destination defaults
					// to all controllers.
					rbEachSourceController.IsChecked = true;
					gridDistController.Visibility = System.Windows.Visibility.Visible;
					rbAllDistController.Visibility = System.Windows.Visibility.Visible;
					rbEachDistController.Visibility = System.Windows.Visibility.Visible;
					rbAllDistController.IsChecked = true;
					gridCopyButton.Visibility = System.Windows.Visibility.Visible;
					break;

				case OperationKind.SETTING_FILE: // 設定ファイル
					lblTitle.Content = EvbeVik.Properties.Resources.FILE_TEXT + " " + EvbeVik.Properties.Resources.SAVE_LOAD_TEXT;
					gridSaveLoad.Visibility = System.Windows.Visibility.Visible;
					rbSave.IsChecked = true;
					ChangeSaveLoadVisibility(rbSave.IsChecked.Value);
					// In IR mode only per-controller files are offered, because the all-settings
					// option stays collapsed.
					if (!MainWindow.IsIRMode)
					{
						// In file mode the all option means the whole system file (controllers and
						// groups) instead of all controllers.
						rbAllSourceController.Content = EvbeVik.Properties.Resources.ALL_SETTINGS_TEXT;
						gridAllSourceControllerInfo.Visibility = Visibility.Visible;
						gridEachSourceControllerInfo.Visibility = Visibility.Visible;
						gridSourceController.Visibility = System.Windows.Visibility.Visible;
						rbAllSourceController.Visibility = System.Windows.Visibility.Visible;
						rbEachSourceController.Visibility = System.Windows.Visibility.Visible;
					}
					// Defaults file mode to a single controller's file.
					rbEachSourceController.IsChecked = true;
					gridSaveLoadButton.Visibility = System.Windows.Visibility.Visible;
					break;
			}
		}

		/// <summary>
		/// 設定種類選択チェックボックス操作時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cbSettingKind_Click(object sender, RoutedEventArgs e)
		{
			// Finds which of the three checkboxes raised the click and sets or clears its bit in
			// settingKind.
			CheckBox cb = sender as CheckBox;
			if (cb == null) return;

			SettingKind kind = SettingKind.NONE;

			if (cb.Equals(cbSettingKindScene))
			{
				kind = SettingKind.SCENE;
			}
			else if (cb.Equals(cbSettingKindSchedule))
			{
				kind = SettingKind.SCHEDULE;
			}
			else if (cb.Equals(cbSettingKindOperation))
			{
				kind = SettingKind.OPERATION;
			}
			else
			{
				return;
			}

			// IsChecked is nullable; null is treated like unchecked and clears the bit.
			if (cb.IsChecked.HasValue && cb.IsChecked.Value)
			{
				settingKind |= kind;
			}
			else
			{
				// Clears only this kind's bit; for example settingKind 7 with SCENE (2) unticked
				// becomes 7 & ~2 = 5.
				settingKind &= ~kind;
			}
		}

		private void rbFile_Checked(object sender, RoutedEventArgs e)
		{
		}

		/// <summary>
		/// 設定種類選択チェックボックス操作時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cbSettingKind_Checked(object sender, RoutedEventArgs e)
		{
			// Ticking sets the kind's bit; a sender that is none of the three checkboxes maps to
			// NONE, so the OR changes nothing.
			SettingKind kind = cbSettingKindCheckedUnchecked(sender);
			settingKind |= kind;
		}

		/// <summary>
		/// 設定種類選択チェックボックス操作時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void cbSettingKind_Unchecked(object sender, RoutedEventArgs e)
		{
			SettingKind kind = cbSettingKindCheckedUnchecked(sender);
			// For NONE, ~NONE has every bit set, so the AND leaves settingKind as it was.
			settingKind &= ~kind;
		}

		/// <summary>
		/// 設定種類選択チェックボックス操作時
		/// </summary>
		/// <param name="sender"></param>
		/// <returns></returns>
		private SettingKind cbSettingKindCheckedUnchecked(object sender)
		{
			// Maps a checkbox to its flag by comparing it with the three known checkboxes, and
			// returns NONE for anything else or for null.
			SettingKind kind = SettingKind.NONE;
			CheckBox cb = sender as CheckBox;
			if (cb == null) return kind;

			if (cb.Equals(cbSettingKindScene))
			{
				kind = SettingKind.SCENE;
			}
			else if (cb.Equals(cbSettingKindSchedule))
			{
				kind = SettingKind.SCHEDULE;
			}
			else if (cb.Equals(cbSettingKindOperation))
			{
				kind = SettingKind.OPERATION;
			}

			return kind;
		}

		#region 一括送信受信

		/// <summary>
		/// 送受信中のキャンセル
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnAbortSendRecv_Click(object sender, RoutedEventArgs e)
		{
			// CancelAsync only sets CancellationPending; the worker sees it after the current item
			// finishes, so the label shows that stopping is under way until then.
			lblSendRecv.Content = EvbeVik.Properties.Resources.ABORTING_TEXT;
			_backgroundWorker.CancelAsync();
		}

		/// <summary>
		/// ソースのすべてコントローラ選択時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rbAllSourceController_Checked(object sender, RoutedEventArgs e)
		{
			// With all controllers chosen the source combo box is disabled, because its selection
			// is not used.
			Utility.ChangeEnableDisable(comboSourceController, false);
			isAllSrcController = true;
		}

		/// <summary>
		/// ソースの個別選択時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rbEachSourceController_Checked(object sender, RoutedEventArgs e)
		{
			Utility.ChangeEnableDisable(comboSourceController, true);
			isAllSrcController = false;
		}

		/// <summary>
		/// 設定複写のすべてコントローラ選択時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rbAllDistController_Checked(object sender, RoutedEventArgs e)
		{
			// Copying to all controllers always skips the source in btnCopy_Click, so the copy
			// button can stay enabled.
			Utility.ChangeEnableDisable(comboDistController, false);
			isAllDstController = true;
			Utility.ChangeEnableDisable(btnCopy, true);
		}

		/// <summary>
		/// 設定複写の個別コントローラ選択時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rbEachDistController_Checked(object sender, RoutedEventArgs e)
		{
			Utility.ChangeEnableDisable(comboDistController, true);
			isAllDstController = false;
			// A single destination equal to the source would copy a controller onto itself, so the
			// copy button is disabled in that case.
			if (srcControllerNo == dstControllerNo)
			{
				Utility.ChangeEnableDisable(btnCopy, false);
			}
			else
			{
				Utility.ChangeEnableDisable(btnCopy, true);
			}
		}

		/// <summary>
		/// 設定複写ボタンクリック時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnCopy_Click(object sender, RoutedEventArgs e)
		{
			// Builds the destination list: every controller but the source when all is chosen, or
			// just the selected destination.
			List<byte> dstControllerNoList = new List<byte>();

			if (isAllDstController)
			{
				foreach (ControllerInfo cInfo in CGI.ControllerInfos)
				{
					if (cInfo.No != srcControllerNo)
					{
						dstControllerNoList.Add(cInfo.No);
					}
				}
			}
			else
			{
				dstControllerNoList.Add(dstControllerNo);
			}

			// Copies only the ticked kinds, in the order schedule, scene, operation; passing true
			// keeps each destination's own address and group numbers.
			ControllerInfo srcCInfo = CGI.GetControllerInfo(srcControllerNo);
			foreach (byte dstNo in dstControllerNoList)
			{
				ControllerInfo dstCInfo = CGI.GetControllerInfo(dstNo);
				if (IsSettingKindChecked(SettingKind.SCHEDULE))
				{
					CopyScheduleInfo(srcCInfo, dstCInfo);
				}
				if (IsSettingKindChecked(SettingKind.SCENE))
				{
					CopySceneInfo(srcCInfo, dstCInfo);
				}
				if (IsSettingKindChecked(SettingKind.OPERATION))
				{
					CopyOperationInfo(srcCInfo, dstCInfo, true);
				}
			}
		}
		#endregion

		#region 保存・読込

		/// <summary>
		/// 保存選択時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rbSave_Checked(object sender, RoutedEventArgs e)
		{
			ChangeSaveLoadVisibility(true);
		}

		/// <summary>
		/// 読込選択時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rbLoad_Checked(object sender, RoutedEventArgs e)
		{
			ChangeSaveLoadVisibility(false);
		}

		/// <summary>
		/// 保存・読込切り替え
		/// </summary>
		/// <param name="isSave"></param>
		private void ChangeSaveLoadVisibility(bool isSave)
		{
			// Save mode shows the save button and labels the source as where data is saved from;
			// load mode shows the load button and labels it as where data is loaded into.
			if (isSave)
			{
				lblSourceController.Content = EvbeVik.Properties.Resources.SAVE_SOURCE_TEXT;
				btnSave.Visibility = System.Windows.Visibility.Visible;
				btnLoad.Visibility = System.Windows.Visibility.Collapsed;
			}
			else
			{
				lblSourceController.Content = EvbeVik.Properties.Resources.LOAD_DEST_TEXT;
				btnSave.Visibility = System.Windows.Visibility.Collapsed;
				btnLoad.Visibility = System.Windows.Visibility.Visible;
			}
		}

		/// <summary>
		/// 保存ボタンクリック時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSave_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// The all/each radio decides the format: checked means the whole-system file,
				// unchecked means the file of the selected controller.
				if (!rbAllSourceController.IsChecked.HasValue) return;
				bool isSys = rbAllSourceController.IsChecked.Value;

				System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
				dialog.InitialDirectory = initialDirectory;
				dialog.OverwritePrompt = true;
				// The file may be new, but its folder must exist; OverwritePrompt asks before
				// replacing an existing file.
				dialog.CheckFileExists = false;
				dialog.CheckPathExists = true;
				dialog.RestoreDirectory = false;
				if (isSys)
				{
					dialog.Filter = SYS_FILE_FILTER;
					dialog.FileName = INITIAL_SYS_FILE_NAME;
				}
				else
				{
					dialog.Filter = FILE_FILTER;
					dialog.FileName = INITIAL_FILE_NAME;
				}

				if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
				// Remembers the chosen folder for the next save or load dialog.
				initialDirectory = System.IO.Path.GetDirectoryName(dialog.FileName);

				// Writes UTF-8 without a byte order mark, indented, with each attribute on its own
				// line.
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Encoding = new UTF8Encoding(false);
				settings.Indent = true;
				settings.NewLineOnAttributes = true;

				DataContractSerializer ser = null;
				if (isSys)
				{
					//システム設定保存
					ser = new DataContractSerializer(typeof(SystemInfo));
					if (ser == null) return;
					// The saved SystemInfo refers to the live controller and group lists, so it
					// holds whatever they contain at save time.
					SystemInfo newSInfo = new SystemInfo() { ControllerInfos = CGI.ControllerInfos, GroupInfos = CGI.GroupInfos };
					using (XmlWriter writer = XmlWriter.Create(dialog.FileName, settings))
					{
						ser.WriteObject(writer, newSInfo);
					}
				}
				else
				{
					//コントローラ設定保存
					ser = new DataContractSerializer(typeof(ControllerInfo));
					if (ser == null) return;
					using (XmlWriter writer = XmlWriter.Create(dialog.FileName, settings))
					{
						// Only the controller selected as source is written.
						ser.WriteObject(writer, CGI.GetControllerInfo(srcControllerNo));
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure from the dialog, the serializer or file access is shown as an error
				// box and leaves the page as it was.
				Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
			}
		}

		/// <summary>
		/// 読込ボタンクリック時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnLoad_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// Must use the same choice as btnSave_Click so the file matches the serializer
				// type created below.
				if (!rbAllSourceController.IsChecked.HasValue) return;
				bool isSys = rbAllSourceController.IsChecked.Value;

				System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
				dialog.InitialDirectory = initialDirectory;
				// Unlike saving, the file must already exist.
				dialog.CheckFileExists = true;
				dialog.CheckPathExists = true;
				dialog.RestoreDirectory = false;
				if (isSys)
				{
					dialog.Filter = SYS_FILE_FILTER;
					dialog.FileName = INITIAL_SYS_FILE_NAME;
				}
				else
				{
					dialog.Filter = FILE_FILTER;
					dialog.FileName = INITIAL_FILE_NAME;
				}

				if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
				initialDirectory = System.IO.Path.GetDirectoryName(dialog.FileName);

				DataContractSerializer ser = null;
				if (isSys)
				{
					//システム
					ser = new DataContractSerializer(typeof(SystemInfo));
				}
				else
				{
					//コントローラ
					ser = new DataContractSerializer(typeof(ControllerInfo));
				}

				// The reader is disposed when the block ends, whether or not the read succeeds.
				using (XmlReader reader = XmlReader.Create(dialog.FileName))
				{
					if (isSys)
					{
						// A file whose root is not the expected type yields null from the cast and
						// returns without changing anything.
						SystemInfo sInfo = ser.ReadObject(reader) as SystemInfo;
						if (sInfo == null) return;

						// Replaces the controller and group lists outright with the loaded ones.
						CGI.ControllerInfos = sInfo.ControllerInfos;
						CGI.GroupInfos = sInfo.GroupInfos;

						// Fills parts a file may lack: a fresh CurrentInfo where it is null, and a
						// three-byte ControllerVersion, which CopyOperationInfo indexes element by
						// element.
						foreach (ControllerInfo cInfo in CGI.ControllerInfos)
						{
							if (cInfo.CurrentInfo == null)
							{
								cInfo.CurrentInfo = new CurrentInfo();
							}
							if (cInfo.OperationInfo.ControllerVersion == null)
							{
								cInfo.OperationInfo.ControllerVersion = new byte[3];
							}
						}
						foreach (GroupInfo gInfo in CGI.GroupInfos)
						{
							if (gInfo.CurrentInfo == null)
							{
								gInfo.CurrentInfo = new CurrentInfo();
							}
						}

						// Resets the selected controller and group to the first loaded entry, or
						// to 0 when the file holds none.
						if (sInfo.ControllerInfos.Count == 0)
						{
							CGI.SelectedControllerNo = 0;
						}
						else
						{
							CGI.SelectedControllerNo = CGI.ControllerInfos[0].No;
						}

						if (sInfo.GroupInfos.Count == 0)
						{
							CGI.SelectedGroupNo = 0;
						}
						else
						{
							CGI.SelectedGroupNo = CGI.GroupInfos[0].No;
						}
					}
					else
					{
						ControllerInfo cInfo = ser.ReadObject(reader) as ControllerInfo;
						if (cInfo == null) return;
						// Copies the loaded controller into the one selected as target; passing
						// true keeps that controller's own number and group.
						ControllerInfo nowCInfo = CGI.GetControllerInfo(srcControllerNo);
						CopyControllerInfo(cInfo, nowCInfo, true);
					}
				}
			}
			catch (Exception ex)
			{
				Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
			}
		}

		/// <summary>
		/// Copies every part of a controller: type, schedule, scenes, operation and communication.
		/// With isKeepCGNumber false the destination also takes the source's number and group; with
		/// true it keeps its own.
		/// </summary>
		public void CopyControllerInfo(ControllerInfo srcControllerInfo, ControllerInfo dstControllerInfo, bool isKeepCGNumber)
		{
			if (!isKeepCGNumber)
			{
				dstControllerInfo.No = srcControllerInfo.No;
				dstControllerInfo.GroupNo = srcControllerInfo.GroupNo;
			}

			dstControllerInfo.CntlType = srcControllerInfo.CntlType;

			// Operation is copied after the number change above, so with isKeepCGNumber false its
			// address and group come from the source.
			CopyScheduleInfo(srcControllerInfo, dstControllerInfo);
			CopySceneInfo(srcControllerInfo, dstControllerInfo);
			CopyOperationInfo(srcControllerInfo, dstControllerInfo, isKeepCGNumber);
			CopyCommunicationInfo(srcControllerInfo, dstControllerInfo);
		}

		private void CopyScheduleInfo(ControllerInfo srcControllerInfo, ControllerInfo dstControllerInfo)
		{
			// Replaces the destination's schedule with a clone, so later edits to one do not
			// affect the other.
			dstControllerInfo.ScheduleInfo = srcControllerInfo.ScheduleInfo.GetClone();
		}

		private void CopySceneInfo(ControllerInfo srcControllerInfo, ControllerInfo dstControllerInfo)
		{
			// Copies only as many scenes as both lists have; for example 16 source and 8
			// destination scenes copy scenes 0 to 7, and extra destination scenes stay unchanged.
			int cnt = Math.Min(srcControllerInfo.SceneInfos.Count, dstControllerInfo.SceneInfos.Count);
			for (int sceneNo = 0; sceneNo < cnt; sceneNo++)
			{
				dstControllerInfo.SceneInfos[sceneNo] = srcControllerInfo.SceneInfos[sceneNo].GetClone();
			}
		}

		/// <summary>
		/// 運転設定コピー
		/// </summary>
		/// <param name="srcControllerInfo"></param>
		/// <param name="dstControllerInfo"></param>
		/// <param name="isKeepCGNumber"></param>
		private void CopyOperationInfo(ControllerInfo srcControllerInfo, ControllerInfo dstControllerInfo, bool isKeepCGNumber)
		{
			// Starts from a clone of the source settings; the destination's old object is read
			// afterwards for the values it keeps.
			OperationInfo oInfoTemp = srcControllerInfo.OperationInfo.GetClone();
			OperationInfo oInfoOld = dstControllerInfo.OperationInfo;
			// Keeping numbers stamps the destination's own address and group into the copy;
			// otherwise the source's numbers are used.
			if (isKeepCGNumber)
			{
				oInfoTemp.AddressNo = dstControllerInfo.No;
				oInfoTemp.GroupNo = dstControllerInfo.GroupNo;
			}
			else
			{
				oInfoTemp.AddressNo = srcControllerInfo.No;
				oInfoTemp.GroupNo = srcControllerInfo.GroupNo;
			}
			//各データは保持
			oInfoTemp.MeasuredIllumi = oInfoOld.MeasuredIllumi;
			// These values belong to the destination's own device and readings, so they are taken
			// from its old settings instead of the source.
			oInfoTemp.ControllerDateTime = oInfoOld.ControllerDateTime;
			oInfoTemp.ElapsedOperatingTime1Deca = oInfoOld.ElapsedOperatingTime1Deca;
			oInfoTemp.ElapsedOperatingTime2Deca = oInfoOld.ElapsedOperatingTime2Deca;
			oInfoTemp.ErrorStatuses = oInfoOld.ErrorStatuses;
			oInfoTemp.IllumiSensorGain = oInfoOld.IllumiSensorGain;
			oInfoTemp.IllumiSensorValue = oInfoOld.IllumiSensorValue;
			// Copies the old version bytes into the clone's array element by element; the old
			// array must be at least as long as the clone's, or indexing throws.
			for (int i = 0; i < oInfoTemp.ControllerVersion.Length; i++)
			{
				oInfoTemp.ControllerVersion[i] = oInfoOld.ControllerVersion[i];
			}
			dstControllerInfo.OperationInfo = oInfoTemp;
		}

		private void CopyCommunicationInfo(ControllerInfo srcControllerInfo, ControllerInfo dstControllerInfo)
		{
			// Communication settings are only copied through CopyControllerInfo; btnCopy_Click
			// never copies them.
			dstControllerInfo.CommunicationInfo = srcControllerInfo.CommunicationInfo.GetClone();
		}

		#endregion

		/// <summary>
		/// 画面初期化完了時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void Page_Initialized(object sender, EventArgs e)
		{
			// Sizes the page grid to the page size that MainWindow sets.
			gridPage.Height = MP.PageHeight;
			gridPage.Width = MP.PageWidth;
		}

		/// <summary>
		/// 印刷メニュー選択時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void miPrint_Click(object sender, RoutedEventArgs e)
		{
			// Prints the page grid, using the current title text as the print name.
			Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
		}

		#region 送信受信

		/// <summary>
		/// コンボボックス選択時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void comboTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Ignores selection changes before the page has loaded.
			if (!IsLoaded) return;
			ComboBox cb = sender as ComboBox;
			if (cb == null) return;
			// A negative index means nothing is selected, so there is nothing to map.
			int comboElement = cb.SelectedIndex;
			if (comboElement < 0) return;
			if (cb.Equals(comboSourceController))
			{
				// Combo items were added in the order of CGI.ControllerInfos, so the index selects
				// the matching controller.
				srcControllerNo = CGI.ControllerInfos[comboElement].No;
			}
			else if (cb.Equals(comboDistController))
			{
				dstControllerNo = CGI.ControllerInfos[comboElement].No;
			}
			else
			{
				return;
			}

			// Re-evaluates the copy button whenever either selection changes.
			CheckSourceAndDistAreTheSameController();
		}

		private void CheckSourceAndDistAreTheSameController()
		{
			// Same rule as rbEachDistController_Checked: disable copying only when one destination
			// is chosen and it equals the source.
			if (isAllDstController)
			{
				Utility.ChangeEnableDisable(btnCopy, true);
			}
			else
			{
				if (srcControllerNo == dstControllerNo)
				{
					Utility.ChangeEnableDisable(btnCopy, false);
				}
				else
				{
					Utility.ChangeEnableDisable(btnCopy, true);
				}
			}
		}

		/// <summary>
		/// 送信ボタンクリック時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSend_Click(object sender, RoutedEventArgs e)
		{
			// A second click while a transfer is running is ignored, because RunWorkerAsync on a
			// busy worker throws.
			if (_backgroundWorker.IsBusy)
			{
				return;
			}
			// The argument becomes e.Argument in _backgroundWorker_DoWork, where true means send.
			_backgroundWorker.RunWorkerAsync(true);
		}


		/// <summary>
		/// 受信ボタンクリック時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnRecv_Click(object sender, RoutedEventArgs e)
		{
			if (_backgroundWorker.IsBusy)
			{
				return;
			}
			_backgroundWorker.RunWorkerAsync(false);
		}

		/// <summary>
		/// 設定種類ごとに送受信処理
		/// </summary>
		/// <param name="isSend"></param>
		/// <returns></returns>
		private bool SendRecvSettings(bool isSend)
		{
			// Runs on the worker thread; controllers are processed one at a time, and within each
			// controller the ticked kinds go in the order scene, schedule, operation.
			List<byte> controllerNoList = new List<byte>();

			if (isAllSrcController)
			{
				foreach (ControllerInfo cInfo in CGI.ControllerInfos)
				{
					controllerNoList.Add(cInfo.No);
				}
			}
			else
			{
				controllerNoList.Add(srcControllerNo);
			}

			foreach (byte controllerNo in controllerNoList)
			{
				// Labels belong to the UI thread, so the current controller's name is set through
				// the dispatcher; IR mode shows no name.
				Dispatcher.Invoke(new Action(() => {
					if (MainWindow.IsIRMode)
					{
						lblControllerName.Content = "";
					}
					else
					{
						lblControllerName.Content = MainWindow.controllerNameSetting.GetControllerName(controllerNo);
					}
				}));

				//選択されている設定を送受信
				if (IsSettingKindChecked(SettingKind.SCENE))
				{
					// The first failed or cancelled kind ends the whole run with false; later
					// kinds and controllers are skipped.
					if (!SendRecvSceneSettings(isSend, controllerNo))
					{
						return false;
					}
				}

				if (IsSettingKindChecked(SettingKind.SCHEDULE))
				{
					if (!SendRecvScheduleSettings(isSend, controllerNo))
					{
						return false;
					}
				}

				if (IsSettingKindChecked(SettingKind.OPERATION))
				{
					if (!SendRecvOperationSettings(isSend, controllerNo))
					{
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// スケジュール設定を送受信
		/// </summary>
		/// <returns></returns>
		private bool SendRecvScheduleSettings(bool isSend, byte controllerNo)
		{
			// Transfers one controller's schedule in three stages: patterns, weekly, yearly. Each
			// stage fills about a third of the progress bar, and cancellation is checked after
			// every step.
			ControllerInfo cInfo = CGI.GetControllerInfo(controllerNo);
			Dispatcher.Invoke(new Action(() => {
				lblItem.Content = EvbeVik.Properties.Resources.SCHEDULE_SETTING_TEXT;
			}));

			ScheduleInfo sInfo = cInfo.ScheduleInfo;

			_backgroundWorker.ReportProgress(0);

			// One third of the bar per stage, about 33.33.
			double elemNum = 100d / 3;

			//メインを送受信
			double schedulePatternNum = elemNum / sInfo.SchedulePatternInfos.Count;
			for (int schedulePatternNo = 0; schedulePatternNo < sInfo.SchedulePatternInfos.Count; schedulePatternNo++)
			{
				if (isSend)
				{
					// The loop index is the pattern number and is cast to byte, so it assumes
					// fewer than 256 patterns.
					if (!SendRecv.SendSchedulePatternSettings(sInfo, (byte)schedulePatternNo, controllerNo))
					{
						// Every failure or cancellation restores the send/receive controls before
						// returning false.
						DispatchChangeSendRecvingVisibility(false);
						return false;
					}
				}
				else
				{
					if (!SendRecv.RecvSchedulePatternSettings(sInfo, (byte)schedulePatternNo, controllerNo))
					{
						DispatchChangeSendRecvingVisibility(false);
						return false;
					}
				}

				if (_backgroundWorker.CancellationPending)
				{
					DispatchChangeSendRecvingVisibility(false);
					return false;
				}
				_backgroundWorker.ReportProgress((int)(schedulePatternNum * (schedulePatternNo + 1)));
			}

			if (isSend)
			{
				if (!SendRecv.SendWeekScheduleSettings(cInfo.ScheduleInfo, controllerNo))
				{
					DispatchChangeSendRecvingVisibility(false);
					return false;
				}
			}
			else
			{
				if (!SendRecv.RecvWeekScheduleSettings(sInfo, controllerNo))
				{
					DispatchChangeSendRecvingVisibility(false);
					return false;
				}
			}
			if (_backgroundWorker.CancellationPending)
			{
				DispatchChangeSendRecvingVisibility(false);
				return false;
			}
			// About 66 after the weekly stage; the yearly stage then completes the bar at 100.
			_backgroundWorker.ReportProgress((int)(elemNum * 2));

			if (isSend)
			{
				if (!SendRecv.SendYearScheduleSettings(cInfo.ScheduleInfo, controllerNo))
				{
					DispatchChangeSendRecvingVisibility(false);
					return false;
				}
			}
			else
			{
				if (!SendRecv.RecvYearScheduleSettings(sInfo, controllerNo))
				{
					DispatchChangeSendRecvingVisibility(false);
					return false;
				}
			}
			if (_backgroundWorker.CancellationPending)
			{
				DispatchChangeSendRecvingVisibility(false);
				return false;
			}
			_backgroundWorker.ReportProgress(100);

			// Pauses 100 ms on the worker thread before the next kind starts.
			Thread.Sleep(100);

			return true;
		}

		/// <summary>
		/// シーン設定送受信
		/// </summary>
		/// <param name="isSend"></param>
		/// <returns></returns>
		private bool SendRecvSceneSettings(bool isSend, byte controllerNo)
		{
			ControllerInfo cInfo = CGI.GetControllerInfo(controllerNo);
			OperationInfo oInfo = cInfo.OperationInfo;

			Dispatcher.Invoke(new Action(() => {
				lblItem.Content = EvbeVik.Properties.Resources.NORMAL_SCENE_SETTING_TEXT;
			}));

			_backgroundWorker.ReportProgress(0);

			// Each scene adds an equal share; for example 16 scenes give 6.25 each, reporting 6,
			// 12, 18, 25 and so on up to 100.
			double num = 100d / cInfo.SceneInfos.Count;
			for (int sceneNo = 0; sceneNo < cInfo.SceneInfos.Count; sceneNo++)
			{
				SceneInfo sInfo = cInfo.SceneInfos[sceneNo];

				if (isSend)
				{//送信
					// Each scene is sent or received with the controller's operation settings and
					// its index as the scene number.
					if (!SendRecv.SendSceneSettings(sInfo, oInfo, (byte)sceneNo, controllerNo))
					{
						DispatchChangeSendRecvingVisibility(false);
						return false;
					}
				}
				else
				{//受信
					if (!SendRecv.RecvSceneSettings(sInfo, oInfo, (byte)sceneNo, controllerNo))
					{
						DispatchChangeSendRecvingVisibility(false);
						return false;
					}
				}

				if (_backgroundWorker.CancellationPending)
				{
					DispatchChangeSendRecvingVisibility(false);
					return false;
				}

				_backgroundWorker.ReportProgress((int)(num * (sceneNo + 1)));
			}

			Thread.Sleep(100);

			return true;
		}

		/// <summary>
		/// 運転設定送受信
		/// </summary>
		/// <param name="isSend"></param>
		/// <returns></returns>
		private bool SendRecvOperationSettings(bool isSend, byte controllerNo)
		{
			ControllerInfo cInfo = CGI.GetControllerInfo(controllerNo);
			OperationInfo oInfo = cInfo.OperationInfo;

			Dispatcher.Invoke(new Action(() => {
				lblItem.Content = EvbeVik.Properties.Resources.OPERATION_SETTING_TEXT;
			}));

			// The first scene goes along with every operation transfer, so the controller must
			// have at least one scene.
			SceneInfo tmpSInfo = cInfo.SceneInfos[0];
			//運転設定送受信
			CurrentInfo currentInfo = cInfo.CurrentInfo;

			_backgroundWorker.ReportProgress(0);

			// Each operation kind is one step of equal size; for example with 10 kinds each adds
			// 10. Skipped kinds report nothing, so the bar jumps over them.
			double num = 100d / OperationSettingPage.OperationKindNum;
			for (int i = 0; i < OperationSettingPage.OperationKindNum; i++)
			{
				// The index i is the operation kind, so which kinds are skipped depends on the
				// controller type: illuminance-sensor controllers skip kind 3, and sensorless
				// controllers skip kinds 1 to 3.
				switch (cInfo.CntlType)
				{
					case ControllerInfo.CNTL_TYPE.ILLUMI_SENSOR:
						//設定点灯のみ送信しない
						if (i == 3) continue;
						break;
					case ControllerInfo.CNTL_TYPE.SENSORLESS:
						//センサ設定、感度設定、設定点灯維持は送信しない
						if (1 <= i && i <= 3) continue;
						break;
				}

				if (isSend)
				{
					// Sending passes null where receiving passes the controller's CurrentInfo.
					if (!SendRecv.SendOperationSettings(oInfo, (OperationSettingPage.OpeKind)i, controllerNo, null, tmpSInfo))
					{
						DispatchChangeSendRecvingVisibility(false);
						return false;
					}

				}
				else
				{
					if (!SendRecv.RecvOperationSettings(oInfo, (OperationSettingPage.OpeKind)i, controllerNo, tmpSInfo, currentInfo))
					{
						DispatchChangeSendRecvingVisibility(false);
						return false;
					}

				}

				if (_backgroundWorker.CancellationPending)
				{
					DispatchChangeSendRecvingVisibility(false);
					return false;
				}

				_backgroundWorker.ReportProgress((int)(num * (i + 1)));
			}

			Thread.Sleep(100);

			return true;
		}

		/// <summary>
		/// True only when every bit of kind is set; for example settingKind 6 checked for SCHEDULE
		/// (1) gives 6 &amp; 1 = 0, so false. Checking NONE always returns true.
		/// </summary>
		private bool IsSettingKindChecked(SettingKind kind)
		{
			if ((settingKind & kind) == kind)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		#endregion

		#region 部品命名規則に則っていない部品

		/// <summary>
		/// Runs on the worker thread; returns at once when no setting kind is ticked.
		/// </summary>
		void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			if (settingKind == 0)
			{
				Utility.MessageBoxShow(EvbeVik.Properties.Resources.SEND_RECV_TEXT + EvbeVik.Properties.Resources.TARGET_SETTING_NOT_SELECTED_TEXT, UserMessageBox.MessageKind.WARNING);
				return;
			}

			BackgroundWorker worker = sender as BackgroundWorker;
			if (worker != null)
			{
				// Boxed bool passed to RunWorkerAsync by btnSend_Click (true) or btnRecv_Click
				// (false).
				bool isSend = (bool)e.Argument;
				Dispatcher.Invoke(new Action(() => {
					if (isSend)
					{
						lblSendRecv.Content = EvbeVik.Properties.Resources.SENDING_TEXT;
					}
					else
					{
						lblSendRecv.Content = EvbeVik.Properties.Resources.RECEIVING_TEXT;
					}
				}));

				// Disables the page and shows the progress panel before the first transfer.
				DispatchChangeSendRecvingVisibility(true);

				// On failure or cancellation the panel is hidden again; RunWorkerCompleted
				// restores the controls as well in every case.
				if (!SendRecvSettings(isSend))
				{
					DispatchChangeSendRecvingVisibility(false);
				}
			}
		}

		/// <summary>
		/// Always brings the send/receive controls back, then reports an exception thrown in
		/// DoWork, if any.
		/// </summary>
		void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			DispatchChangeSendRecvingVisibility(false);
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

		/// <summary>
		/// Raised on the UI thread, so the progress bar can be set directly.
		/// </summary>
		void _backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			progressSendRecv.Value = e.ProgressPercentage;
		}

		/// <summary>
		/// UI部品操作不可にするメソッドをDispatch越しに呼ぶ
		/// </summary>
		/// <param name="isVisible"></param>
		private void DispatchChangeSendRecvingVisibility(bool isVisible)
		{
			// Dispatcher.Invoke waits until the UI thread has applied the change, so callers on
			// the worker thread continue only after the controls are updated.
			Dispatcher.Invoke(new Action(() => {
				ChangeSendRecvingVisibility(isVisible);
			}));
		}

		/// <summary>
		/// 部品の表示・非表示を切り替え
		/// </summary>
		/// <param name="isVisible"></param>
		private void ChangeSendRecvingVisibility(bool isVisible)
		{
			// True hides the send and receive buttons, disables the title and main grids and shows
			// the progress panel; false reverses each of these.
			if (isVisible)
			{
				btnSend.Visibility = System.Windows.Visibility.Hidden;
				btnRecv.Visibility = System.Windows.Visibility.Hidden;
				Utility.ChangeEnableDisable(gridTitle, false);
				Utility.ChangeEnableDisable(gridCore, false);
				gridSendRecving.Visibility = System.Windows.Visibility.Visible;
			}
			else
			{
				btnSend.Visibility = System.Windows.Visibility.Visible;
				btnRecv.Visibility = System.Windows.Visibility.Visible;
				Utility.ChangeEnableDisable(gridTitle, true);
				Utility.ChangeEnableDisable(gridCore, true);
				gridSendRecving.Visibility = System.Windows.Visibility.Hidden;
			}
		}

		#endregion
	}
}
