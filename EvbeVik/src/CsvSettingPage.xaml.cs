/*
 * Exports stored trend records to CSV files using a user-chosen prefix, an existing folder, a date
 * range and a set of controllers. The save click checks the prefix and folder on the UI thread,
 * then hands those two strings to a BackgroundWorker. The worker reads the date pickers and check
 * boxes through the Dispatcher, shows the busy overlay, fetches the records and writes them in
 * Shift_JIS, starting a new file whenever a record's date differs from the previous record's.
 * Completion hides the overlay again. The two click handlers keep the "all" box and the ten
 * controller boxes in step, and Page_Loaded fills the date range from the oldest stored record.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
	/// <summary>
	/// Interaction logic for CsvSettingPage.xaml
	/// </summary>
	internal partial class CsvSettingPage : BasePage
	{
		/// <summary>
		/// Position i in this array stands for controller id i + 1; GetTrendDataList and both check
		/// box handlers depend on that order.
		/// </summary>
		private CheckBox[] cbControllers;
		private BackgroundWorker _backgroundWorker;
		/// <summary>
		/// Folder the browser dialog opens at; it changes only when the dialog returns OK.
		/// </summary>
		private string selectedPath = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
		/// <summary>
		/// From date last taken from the store; Page_Loaded compares against it so that a reload
		/// only moves From earlier.
		/// </summary>
		private DateTime oldestTrendDate = System.DateTime.Now.Date;

		public CsvSettingPage()
		{
			InitializeComponent();
			SetText();

			// The order here fixes the id mapping: the third box becomes controller id 3.
			cbControllers = new CheckBox[] { cbContoller01, cbContoller02, cbContoller03, cbContoller04, cbContoller05, cbContoller06, cbContoller07, cbContoller08, cbContoller09, cbContoller10 };
			foreach(CheckBox cb in cbControllers)
			{
				cb.IsChecked = true;
			}
			cbControllerAll.IsChecked = true;

			this.tbCsvPrefix.Text = "";

			// Start with the overlay hidden and both grids enabled.
			DispatchChangeSendRecvingVisibility(false);
			_backgroundWorker = new BackgroundWorker();
			// With no cancellation support, an export that has started runs until DoWork returns.
			_backgroundWorker.WorkerSupportsCancellation = false;
			_backgroundWorker.WorkerReportsProgress = true;
			_backgroundWorker.DoWork += new DoWorkEventHandler(_backgroundWorker_DoWork);
			_backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_backgroundWorker_RunWorkerCompleted);
		}

		protected override void SetText()
		{
			this.lblTitle.Content = Properties.Resources.CSV_SAVE_SETTING_TITLE;
			this.btnBack.Content = Properties.Resources.BACK_TEXT;

			this.lblCsvPrefix.Content = Properties.Resources.CSV_PREFIX_TEXT;
			this.lblCsvFolder.Content = Properties.Resources.CSV_FOLDER_TEXT;

			this.lblSaveDate.Content = Properties.Resources.CSV_SAVE_DATE_TEXT;
			this.lblController.Content = Properties.Resources.CSV_TARGET_CONTROLLER_TEXT;
			this.cbControllerAll.Content = Properties.Resources.ALL_TEXT;

			this.btnSave.Content = Properties.Resources.SAVE_TEXT;
			this.lblSendRecv.Content = Properties.Resources.SAVING_TEXT;

			miPrint.Header = Properties.Resources.PRINT_TEXT;
			tooltipCsvPrefix.Content = Properties.Resources.TOOLTIP_CSV_PREFIX_TEXT;
			tooltipCsvFolder.Content = Properties.Resources.TOOLTIP_CSV_FOLDER_TEXT;
			tooltipSelectCsvFolder.Content = Properties.Resources.TOOLTIP_SELECT_CSV_FOLDER;
			tooltipList = new List<ToolTip> { tooltipCsvPrefix, tooltipCsvFolder, tooltipSelectCsvFolder };
			// The list and the shared Opened handler give each of the three tooltips the same open
			// behaviour.
			foreach(ToolTip s in tooltipList) { s.Opened += whenToolTipOpened; }
		}

		private void btnSelectCsvFolder_Click(object sender, RoutedEventArgs e)
		{
			System.Windows.Forms.FolderBrowserDialog dialog = new System.Windows.Forms.FolderBrowserDialog();
			dialog.Description = Properties.Resources.CSV_FOLDER_BROWSER_DESC;
			dialog.ShowNewFolderButton = true;
			dialog.RootFolder = System.Environment.SpecialFolder.MyComputer;
			dialog.SelectedPath = this.selectedPath;

			// On cancel, both the text box and selectedPath keep their old values.
			if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

			// Storing the path in the field as well makes the next dialog open at this folder.
			this.tbCsvFolder.Text = this.selectedPath = dialog.SelectedPath;
		}

		private void btnSave_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				string prefix = this.tbCsvPrefix.Text;
				if (string.IsNullOrEmpty(prefix))
				{
					Utility.MessageBoxShow(Properties.Resources.CSV_PREFIX_TEXT + Properties.Resources.EMPTY_ERROR_MESSAGE, UserMessageBox.MessageKind.ERROR);
					return;
				}
				// The folder can be typed by hand, so a non-empty value is also checked against
				// the disk.
				string fdr = this.tbCsvFolder.Text;
				if (string.IsNullOrEmpty(fdr))
				{
					Utility.MessageBoxShow(Properties.Resources.CSV_FOLDER_TEXT + Properties.Resources.EMPTY_ERROR_MESSAGE, UserMessageBox.MessageKind.ERROR);
					return;
				}
				if (!Directory.Exists(fdr))
				{
					Utility.MessageBoxShow(Properties.Resources.CSV_FOLDER_TEXT + Properties.Resources.NOT_EXIST_MESSAGE, UserMessageBox.MessageKind.ERROR);
					return;
				}
				string[] args = { prefix, fdr };

				// If the worker is still busy, RunWorkerAsync throws, and the catch below discards
				// the exception, so the click has no effect.
				this._backgroundWorker.RunWorkerAsync(args);
			}
			catch(Exception ex)
			{
				Utility.Unuse(ex);
			}
		}

		private void _backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			string[] args = e.Argument as string[];
			// Both strings must be present, matching what btnSave_Click passes.
			if (args == null || args.Length != 2 || string.IsNullOrEmpty(args[0]) || string.IsNullOrEmpty(args[1]))
			{
				return;
			}
			if (!(sender is BackgroundWorker)) return;
			try
			{
				DateTime fromDT = System.DateTime.Now;
				DateTime toDT = System.DateTime.Now;
				bool isCbControllerAllChecked = false;
				// The controls belong to the UI thread, so their values are copied out inside
				// Dispatcher.Invoke; an empty date picker makes Value throw, and the catch below
				// reports it.
				Dispatcher.Invoke(new Action(delegate()
				{
					fromDT = dpSaveFrom.SelectedDate.Value;
					toDT = dpSaveTo.SelectedDate.Value;
					if (this.cbControllerAll.IsChecked.HasValue)
					{
						if (this.cbControllerAll.IsChecked.Value)
						{
							isCbControllerAllChecked = true;
						}
					}
				}));

				// The overlay is shown only after the inputs are read; RunWorkerCompleted hides it
				// after every return from this method.
				DispatchChangeSendRecvingVisibility(true);
				// A reversed range is swapped, so a From of the 10th and a To of the 3rd becomes
				// the 3rd to the 10th.
				if (fromDT > toDT)
				{
					DateTime buff = fromDT;
					fromDT = toDT;
					toDT = buff;
				}
				List<TrendData.StTrendData> l = GetTrendDataList(fromDT, toDT, isCbControllerAllChecked);
				// With no records, no file is created and nothing is shown.
				if (l == null || l.Count == 0)
				{
					return;
				}

				string csvPrefix = args[0];
				string csvFolder = args[1];
				// Sentinel date: the first record opens a file unless it is itself dated 1 January
				// of year 1.
				DateTime csvDate = new DateTime(1, 1, 1);
				StreamWriter writer = null;
				foreach (var td in l)
				{
					if (td.dt.Date != csvDate.Date)
					{
						if(writer != null) writer.Close();
						// Each file is named prefix_yyyyMMdd.csv in the chosen folder, and the
						// false argument overwrites any existing file with that name.
						writer = new StreamWriter(csvFolder + "\\" + csvPrefix + "_" + td.dt.ToString("yyyyMMdd") + ".csv", false, Encoding.GetEncoding("Shift_JIS"));
						if (writer == null)
						{
							return;
						}
						csvDate = td.dt;
					}
					// Each row holds time, controller, circuit and power value, and each field is
					// quoted only when Utility decides it is needed.
					string strDt = td.dt.ToString("HH:mm:ss");
					strDt = Utility.EncloseDoubleQuotesIfNeed(strDt);
					writer.Write(strDt);
					writer.Write(",");
					string strCtrl = td.controller.ToString();
					strCtrl = Utility.EncloseDoubleQuotesIfNeed(strCtrl);
					writer.Write(strCtrl);
					writer.Write(",");
					string strCircuit = td.circuit.ToString();
					strCircuit = Utility.EncloseDoubleQuotesIfNeed(strCircuit);
					writer.Write(strCircuit);
					writer.Write(",");
					string strPwrVal = td.powerVal.ToString();
					strPwrVal = Utility.EncloseDoubleQuotesIfNeed(strPwrVal);
					writer.WriteLine(strPwrVal);

				}
				// Closes the file of the last day, which the loop leaves open.
				if (writer != null) writer.Close();
			}
			catch (Exception ex)
			{
				Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
			}
		}

		private void _backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// Runs on the UI thread once DoWork returns, including after its early returns.
			DispatchChangeSendRecvingVisibility(false);
			if (e.Error != null)
			{
				Utility.MessageBoxShow(e.Error.Message, UserMessageBox.MessageKind.ERROR);
				return;
			}
		}

		private void DispatchChangeSendRecvingVisibility(bool isVisible)
		{
			Dispatcher.Invoke(new Action(delegate()
				{
					ChangeSendRecvingVisibility(isVisible);
				}));
		}

		private void ChangeSendRecvingVisibility(bool isVisible)
		{
			// True disables the title and core grids behind an indeterminate progress overlay;
			// false reverses each of those steps.
			if (isVisible)
			{
				Utility.ChangeEnableDisable(this.gridTitle, false);
				Utility.ChangeEnableDisable(this.gridCore, false);
				this.progressSendRecv.IsIndeterminate = true;
				this.gridSendRecving.Visibility = Visibility.Visible;
			}
			else
			{
				Utility.ChangeEnableDisable(this.gridTitle, true);
				Utility.ChangeEnableDisable(this.gridCore, true);
				this.progressSendRecv.IsIndeterminate = false;
				this.gridSendRecving.Visibility = Visibility.Hidden;
			}
		}

		private List<TrendData.StTrendData> GetTrendDataList(DateTime fromDT, DateTime toDT, bool isCbControllerAllChecked)
		{
			try
			{
				List<TrendData.StTrendData> l = null;
				if (isCbControllerAllChecked)
				{
					// When all are selected, no id list is built and the fetch is called without
					// one.
					l = TrendData.FetchTrendDataFromTable(fromDT, toDT, 0, 0, TrendData.FetchMode.TIME_PRIOR);
				}
				else
				{
					List<byte> controllerIdList = new List<byte>();
					Dispatcher.Invoke(new Action(delegate()
					{
						for (int i = 0; i < cbControllers.Length; i++)
						{
							if (cbControllers[i].IsChecked.HasValue)
							{
								if (cbControllers[i].IsChecked.Value)
								{
									// Ids are 1-based: checked boxes one and four give the list 1,
									// 4.
									controllerIdList.Add((byte)(i + 1));
								}
							}
						}
					}));
					l = TrendData.FetchTrendDataFromTable(fromDT, toDT, controllerIdList, TrendData.FetchMode.TIME_PRIOR);
				}
				return l;
			}
			catch(Exception ex)
			{
				Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
				return null;
			}
		}

		private void cbAll_Click(object sender, RoutedEventArgs e)
		{
			CheckBox cb = sender as CheckBox;
			if (cb == null) return;
			// Checking "all" checks all ten boxes; unchecking it leaves them as they are.
			if (cb.IsChecked.HasValue)
			{
				if (cb.IsChecked.Value)
				{
					foreach(CheckBox c in cbControllers)
					{
						c.IsChecked = true;
					}
				}
			}
		}

		private void cbController_Click(object sender, RoutedEventArgs e)
		{
			CheckBox cb = sender as CheckBox;
			if (cb == null) return;
			if (cb.IsChecked.HasValue)
			{
				if (cb.IsChecked.Value)
				{
					// "All" becomes checked only when this check leaves no box unchecked;
					// unchecking any box clears "all" at the end.
					bool allChecked = true;
					foreach (var c in cbControllers)
					{
						if (c.IsChecked.HasValue)
						{
							if (!c.IsChecked.Value)
							{
								allChecked = false;
								break;
							}
						}
					}
					cbControllerAll.IsChecked = allChecked;
					return;
				}
			}
			cbControllerAll.IsChecked = false;
		}

		/// <summary>
		/// When the To date is already set, the From date only moves earlier if older data now
		/// exists. Otherwise both dates are reset, To to today and From to the oldest record.
		/// </summary>
		private void Page_Loaded(object sender, RoutedEventArgs e)
		{
			DateTime minTrendDate,buffDT = System.DateTime.Now;
			// The constructor leaves To empty, so a value here means the page has been loaded
			// before and the user's range is kept.
			if (this.dpSaveTo.SelectedDate.HasValue)
			{
				minTrendDate = TrendData.GetOldestTrendDate();
				if (this.oldestTrendDate > minTrendDate)
				{
					this.dpSaveFrom.SelectedDate = this.oldestTrendDate = minTrendDate;
				}
				return;
			}
			this.dpSaveTo.SelectedDate = buffDT.Date;
			// On the first load, To is today's date and From is the oldest stored trend date.
			this.dpSaveFrom.SelectedDate = this.oldestTrendDate = TrendData.GetOldestTrendDate();
		}

		protected override void Page_Initialized(object sender, EventArgs e)
		{
			// The page grid takes its size from the main window's static page dimensions.
			gridPage.Height = MP.PageHeight;
			gridPage.Width = MP.PageWidth;
		}

		protected override void miPrint_Click(object sender, RoutedEventArgs e)
		{
			// Prints the page grid and passes the current title text along with it.
			Utility.PrintVisual(this.gridPage, this.lblTitle.Content.ToString());
		}
	}
}
