/*
 * Shows the controller and group name lists from the shared `MainWindow.controllerNameSetting` in
 * data grids, with localized labels, tooltips and a print menu item. In IR mode the controller
 * name grid and trend button are hidden and the controller list is never bound, so only group
 * names appear.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using NORDERIX.MILCOSUserControlLibrary;
using System.Windows.Threading;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    partial class RenamePage : BasePage
    {
        #region Constructor

        public RenamePage()
        {
            // `SetText` must follow `InitializeComponent`, because it writes to the named controls
            // that `InitializeComponent` creates.
            InitializeComponent();
            SetText();

            if (MainWindow.IsIRMode)
            {
                this.gridControllerNames.Visibility = Visibility.Collapsed;
                this.gridBtnTrend.Visibility = Visibility.Collapsed;
                // Takes one column off `gridControl` to account for the collapsed trend button.
                --this.gridControl.Columns;
            }
            else
            {
                this.gridControllerNames.Visibility = Visibility.Visible;
            }
        }
        #endregion

        #region SetText()

        protected override void SetText()
        {
            lblTitle.Content = Properties.Resources.RENAME_TEXT;
            lblControl1.Content = Properties.Resources.NORMAL_SCENE_TEXT;
            lblControl2.Content = Properties.Resources.DIMMING_CONTROL_TEXT;
            lblControl3.Content = Properties.Resources.POWER_TREND_TEXT;
            lblControl4.Content = Properties.Resources.SETTING_TEXT;
            btnBack.Content = Properties.Resources.BACK_TEXT;
            lblControllerName.Content = Properties.Resources.CONTROLLER_NAME_TEXT;
            lblGroupName.Content = Properties.Resources.GROUP_NAME_TEXT;

            dgtcControllerName.Header = Properties.Resources.NAME_TEXT;
            dgtcGroupName.Header = Properties.Resources.NAME_TEXT;

            this.miPrint.Header = Properties.Resources.PRINT_TEXT;


            this.tooltipRenameController.Content = Properties.Resources.TOOLTIP_RENAME_TEXT_CONTROLLER;
            this.tooltipRenameGroup.Content = Properties.Resources.TOOLTIP_RENAME_TEXT_GROUP;
            // Collects both rename tooltips so the loop below can attach `whenToolTipOpened` to
            // each one's `Opened` event.
            this.tooltipList = new List<System.Windows.Controls.ToolTip>{this.tooltipRenameController, this.tooltipRenameGroup
            };
            foreach (ToolTip tips in this.tooltipList)
            {
                tips.Opened += whenToolTipOpened;
            }


        }

        #endregion

        #region Page_Loaded(), event

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // The controller grid is collapsed in IR mode, so its `ItemsSource` is left unset
            // there.
            if (!MainWindow.IsIRMode)
            {
                dgControllerName.ItemsSource = MainWindow.controllerNameSetting.ControllerNameList;
            }

            // Binds the grid to the shared list itself, so both the grid and `MainWindow` work on
            // the same group name collection.
            dgGroupName.ItemsSource = MainWindow.controllerNameSetting.GroupNameList;
        }
        #endregion

        #region Page_Initialized(), event

        protected override void Page_Initialized(object sender, EventArgs e)
        {
            // Sizes the page content to the page dimensions held by `MainWindow`.
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }

        #endregion

        #region miPrint_Click(), event

        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // Prints the whole `gridPage` visual and passes the localized title text to
            // `Utility.PrintVisual`.
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }
        #endregion
    }
}
