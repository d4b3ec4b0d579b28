/*
 * A WPF page that switches lighting on or off or runs a numbered scene for either one controller
 * or one group, with or without fade. Page_Loaded fills the controller and group combo boxes from
 * CGI, and comboTarget_SelectionChanged writes the chosen number back into
 * CGI.SelectedControllerNo or CGI.SelectedGroupNo. Each command button reads those numbers plus
 * the page's isGroup and isWithFade fields and sends the order through lcirObj in IR mode, or
 * through lcObj after reopening the persistent connection. In demo mode no order is sent; only the
 * title and CurrentSceneId change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MP = EvbeVik.MainWindow;

namespace EvbeVik
{
    /// <summary>
    /// 通常シーン設定画面のコントロールロジック
    /// </summary>
    partial class NormalScenePage : BasePage
    {
        /// <summary>
        /// Set to true only at the end of Page_Loaded, once both lists are filled; the early return
        /// for a missing configuration leaves it unchanged.
        /// </summary>
        public bool isConfigUpdated;
        /// <summary>
        /// Target choice passed to every order: false sends to the selected controller, true to the
        /// selected group. Page_Loaded forces it to false when no groups exist.
        /// </summary>
        private bool isGroup = false;
        /// <summary>
        /// Mirrors the utbFade toggle and is sent as the fade flag with every order.
        /// </summary>
        private bool isWithFade = true;

        public NormalScenePage()
            : base()
        {
            InitializeComponent();
            SetText();
            // The group combo starts hidden because the default target is the controller; the
            // radio Checked handlers switch visibility afterwards.
            comboGroup.Visibility = System.Windows.Visibility.Hidden;
            rbController.IsChecked = !isGroup;
            rbGroup.IsChecked = isGroup;
            // Array position is meaningful: index 0 is the on button handled by btnScene0_Click,
            // and btnSceneNo_Click uses the index of buttons 1 to 6 as the scene id.
            // Page_LoadedAdditional labels them from SCENE_NAMES by the same index.
            btnScenes = new Button[]
            {
                btnScene0, btnScene1, btnScene2, btnScene3,
                btnScene4, btnScene5, btnScene6,
            };
            utbFade.IsChecked = isWithFade;
            // In IR mode the power trend cell is collapsed and the grid loses one column so the
            // remaining cells share its width.
            if (MainWindow.IsIRMode)
            {
                gridBtnTrend.Visibility = System.Windows.Visibility.Collapsed;
                gridControl.Columns -= 1;
            }
        }

        protected override void SetText()
        {
            lblTitle.Content = EvbeVik.Properties.Resources.NORMAL_SCENE_TITLE_TEXT;
            lblControl1.Content = EvbeVik.Properties.Resources.NORMAL_SCENE_TEXT;
            lblControl2.Content = EvbeVik.Properties.Resources.DIMMING_CONTROL_TEXT;
            lblControl3.Content = EvbeVik.Properties.Resources.POWER_TREND_TEXT;
            lblControl4.Content = EvbeVik.Properties.Resources.SETTING_TEXT;

            btnTurnOff.Content = EvbeVik.Properties.Resources.OFF_TEXT_B;

            rbController.Content = EvbeVik.Properties.Resources.CONTROLLER_TEXT;
            rbGroup.Content = EvbeVik.Properties.Resources.GROUP_TEXT;
            lblFade.Content = EvbeVik.Properties.Resources.FADE_TEXT;

            miPrint.Header = EvbeVik.Properties.Resources.PRINT_TEXT;
        }

        /// <summary>
        /// Only a checked state changes isGroup; a click that leaves the button unchecked keeps the
        /// previous target.
        /// </summary>
        private void rbCircuit_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is RadioButton)) return;

            if ((sender as RadioButton).IsChecked == true)
            {
                isGroup = false;
            }
        }

        private void rbGroup_Click(object sender, RoutedEventArgs e)
        {
            if (!(sender is RadioButton)) return;

            if ((sender as RadioButton).IsChecked == true)
            {
                isGroup = true;
            }
        }

        private static readonly TimeSpan thresholdTS = new TimeSpan(0, 0, 5);
        private DateTime clickedDateTime = DateTime.Now;

        /// <summary>
        /// Scene 0 is sent as a plain switch-on order instead of ExecScene; in demo mode only the
        /// title and CurrentSceneId are updated.
        /// </summary>
        private void btnScene0_Click(object sender, RoutedEventArgs e)
        {

            if (CommonDef.isDemoModeFlag)
            {
                ChangeLblScene(sender);
                CGI.GetControllerInfo().CurrentInfo.CurrentSceneId = NORDERIX.MILCOSComm.LightingControl.SCENE_ID.NORMAL;
                return;
            }

            try
            {
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.OrderOnOff(
                        true, // 入
                        isWithFade, // Fade ON/OFF
                        CGI.SelectedControllerNo, // 対象コントローラ番号
                        CGI.SelectedGroupNo, // 対象グループ番号
                        isGroup, // 対象：コントローラ(false) or グループ管理(true)
                        false);// 親子連動無効
                }
                else
                {
                    // Only the non-IR path reopens the persistent connection before ordering; the
                    // IR call takes one extra flag.
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.OrderOnOff(
                        true, // 入
                        isWithFade, // Fade ON/OFF
                        CGI.SelectedControllerNo, // 対象コントローラ番号
                        CGI.SelectedGroupNo, // 対象グループ番号
                        isGroup); // 対象：コントローラ(false) or グループ管理(true)
                }
                // The title changes only after the order returns without throwing, so a failed
                // order leaves the previous title showing.
                ChangeLblScene(sender);
            }
            catch (Exception e2)
            {
                // A device-not-connected exception is swallowed silently; any other exception
                // shows its message in an error box.
                if (!Utility.IsDeviceNotConnectedException(e2)) // なにもしない
                {
                    Utility.MessageBoxShow(e2.Message, UserMessageBox.MessageKind.ERROR);
                }
            }
        }
        /// <summary>
        /// Sends the switch-off order and shows the off text as the title. In demo mode
        /// CurrentSceneId is still set to NORMAL.
        /// </summary>
        private void btnTurnOff_Click(object sender, RoutedEventArgs e)
        {
            if (CommonDef.isDemoModeFlag)
            {
                lblTitle.Content = EvbeVik.Properties.Resources.OFF_TEXT_B;
                CGI.GetControllerInfo().CurrentInfo.CurrentSceneId = NORDERIX.MILCOSComm.LightingControl.SCENE_ID.NORMAL;
                return;
            }
            try
            {
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.OrderOnOff(
                        false, // 切
                        isWithFade, // Fade ON/OFF
                        CGI.SelectedControllerNo, // 対象コントローラ番号
                        CGI.SelectedGroupNo, // 対象グループ番号
                        isGroup, // 対象：コントローラ(false) or グループ管理(true)
                        false);// 親子連動無効
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.OrderOnOff(
                        false, // 切
                        isWithFade, // Fade ON/OFF
                        CGI.SelectedControllerNo, // 対象コントローラ番号
                        CGI.SelectedGroupNo, // 対象グループ番号
                        isGroup); // 対象：コントローラ(false) or グループ管理(true)

                }
                lblTitle.Content = EvbeVik.Properties.Resources.OFF_TEXT_B;
                }
            catch (Exception e2)
            {
                if (!Utility.IsDeviceNotConnectedException(e2)) // なにもしない
                {
                    Utility.MessageBoxShow(e2.Message, UserMessageBox.MessageKind.ERROR);
                }
            }
        }

        private void btnSceneNo_Click(object sender, RoutedEventArgs e)
        {
            // Search starts at 1 because index 0 belongs to btnScene0_Click. For btnScene3, i
            // becomes 3 and is cast to SCENE_ID 3. If the sender is not in the array, i ends at
            // btnScenes.Length, 7, and that value is used.
            int i;
            for (i = 1; i < btnScenes.Length; i++) // 1:Scene1
            {
                if (btnScenes[i].Equals(sender))
                {
                    break;
                }
            }

            if (CommonDef.isDemoModeFlag)
            {
                ChangeLblScene(sender);
                CGI.GetControllerInfo().CurrentInfo.CurrentSceneId = (NORDERIX.MILCOSComm.LightingControl.SCENE_ID)i;
                return;
            }

            try
            {
                if (MainWindow.IsIRMode)
                {
                    MainWindow.lcirObj.ExecScene(
                        (NORDERIX.MILCOSComm.LightingControl.SCENE_ID)i,// シーン番号
                        isWithFade, // Fade ON/OFF
                        CGI.SelectedControllerNo, // 対象コントローラ番号
                        CGI.SelectedGroupNo, // 対象グループ番号
                        isGroup, // 対象：コントローラ(false) or グループ管理(true)
                        false);// 親子連動無効
                }
                else
                {
                    Utility.IfPersistentConnectionIsClosedThenOpen();
                    MainWindow.lcObj.ExecScene(
                        (NORDERIX.MILCOSComm.LightingControl.SCENE_ID)i,// シーン番号
                        isWithFade, // Fade ON/OFF
                        CGI.SelectedControllerNo, // 対象コントローラ番号
                        CGI.SelectedGroupNo, // 対象グループ番号
                        isGroup); // 対象：コントローラ(false) or グループ管理(true)
                }
                ChangeLblScene(sender);
            }
            catch (Exception e2)
            {
                if (!Utility.IsDeviceNotConnectedException(e2)) // なにもしない
                {
                    Utility.MessageBoxShow(e2.Message, UserMessageBox.MessageKind.ERROR);
                }
            }
        }

        /// <summary>
        /// Copies the clicked button's content, which is the scene name from settings, into the
        /// title; non-button senders are ignored.
        /// </summary>
        private void ChangeLblScene(object sender)
        {
            if (!(sender is Button)) return;

            Button btn = sender as Button;
            lblTitle.Content = btn.Content;
        }

        private Button[] btnScenes;

        /// <summary>
        /// In non-IR mode an empty or null controller list shows a configuration error, disables
        /// the setting page buttons, and navigates there. It returns before the group list is built
        /// and before isConfigUpdated is set.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (MainWindow.IsIRMode)
            {
                comboController.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                if (CGI.ControllerInfos == null || CGI.ControllerInfos.Count == 0)
                {
                    Utility.MessageBoxShow(EvbeVik.Properties.Resources.CONFIGURATION_ERROR_MESSAGE, UserMessageBox.MessageKind.ERROR);
                    MP.settingPage.ChangeButtonsWithoutBtnUpdateConfigIsEnabled(false);
                    this.NavigationService.Navigate(MP.settingPage);
                    return;
                }
                comboController.Items.Clear();

                foreach (ControllerInfo ci in CGI.ControllerInfos)
                {
                    comboController.Items.Add(MainWindow.controllerNameSetting.GetControllerName(ci.No));
                }
                // Makes the drop-down tall enough for every item without scrolling; for example, a
                // height of 40 with 5 controllers gives 200.
                comboController.MaxDropDownHeight = comboController.Height * comboController.Items.Count;
                comboController.SelectedIndex = CGI.GetControllerPanelIndex();
            }

            comboGroup.Items.Clear();
            // With no groups the group radio is disabled and isGroup is forced to false, so orders
            // always target a controller.
            if (CGI.GroupInfos.Count == 0)
            {
                Utility.ChangeEnableDisable(rbGroup, false);
                isGroup = false;
            }
            else
            {
                Utility.ChangeEnableDisable(rbGroup, true);

                foreach (GroupInfo gi in CGI.GroupInfos)
                {
                    comboGroup.Items.Add(MainWindow.controllerNameSetting.GetGroupName(gi.No));
                }
                comboGroup.SelectedIndex = CGI.GetGroupPanelIndex();
            }

            // Runs after both lists are filled so the radio check, and through it the Checked
            // handlers, set combo visibility to match isGroup.
            Page_LoadedAdditional();

            isConfigUpdated = true;
        }

        private void Page_LoadedAdditional()
        {

            if (isGroup)
            {
                rbGroup.IsChecked = true;
            }
            else
            {
                rbController.IsChecked = true;
            }

            lblTitle.Content = EvbeVik.Properties.Resources.NORMAL_SCENE_TITLE_TEXT;

            // Bounded by both lengths; if SCENE_NAMES has fewer than seven entries, the remaining
            // buttons keep their current content.
            for (int i = 0; i < btnScenes.Length && i < MainWindow.settings.SCENE_NAMES.Length; i++)
            {
                btnScenes[i].Content = MainWindow.settings.SCENE_NAMES[i];
            }
        }

        private void lblFade_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }


        private void lblFade_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// In IR mode the controller combo stays hidden even in controller mode; the group combo is
        /// always hidden here.
        /// </summary>
        private void rbController_Checked(object sender, RoutedEventArgs e)
        {
            if (MainWindow.IsIRMode)
            {
                comboController.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                comboController.Visibility = System.Windows.Visibility.Visible;
            }
            comboGroup.Visibility = System.Windows.Visibility.Hidden;
        }

        private void rbGroup_Checked(object sender, RoutedEventArgs e)
        {
            comboController.Visibility = System.Windows.Visibility.Hidden;
            comboGroup.Visibility = System.Windows.Visibility.Visible;
        }

        /// <summary>
        /// Sizes the page grid to the shared page dimensions held on MainWindow.
        /// </summary>
        protected override void Page_Initialized(object sender, EventArgs e)
        {
            gridPage.Height = MP.PageHeight;
            gridPage.Width = MP.PageWidth;
        }

        protected override void miPrint_Click(object sender, RoutedEventArgs e)
        {
            // Prints the page grid and passes the current title text with it.
            Utility.PrintVisual(gridPage, lblTitle.Content.ToString());
        }

        /// <summary>
        /// Copies the toggle's IsChecked into isWithFade, which every later order sends.
        /// </summary>
        private void utbFade_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is NORDERIX.MILCOSUserControlLibrary.UserToggleButton)
            {
                this.isWithFade = utbFade.IsChecked;
            }
        }

        /// <summary>
        /// Ignores changes before the page is loaded and cleared selections (index -1). Only the
        /// combo that matches the current target mode updates CGI, so picking a group while in
        /// controller mode changes nothing. The index maps to GroupInfos or ControllerInfos in the
        /// order Page_Loaded added the items; for example, index 2 selects ControllerInfos[2].No.
        /// </summary>
        private void comboTarget_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.IsLoaded) return;

            ComboBox cb = sender as ComboBox;
            if (cb == null) return;

            int panelIndex = cb.SelectedIndex;
            if (panelIndex < 0) return;

            if (isGroup)
            {
                if (cb.Equals(comboGroup))
                {
                    // An empty group list resets the selected group number to 0 instead of
                    // indexing into it.
                    if (CGI.GroupInfos.Count == 0)
                    {
                        CGI.SelectedGroupNo = 0;
                    }
                    else
                    {
                        CGI.SelectedGroupNo = CGI.GroupInfos[panelIndex].No;
                    }
                }
            }
            else
            {
                if (cb.Equals(comboController))
                {
                    CGI.SelectedControllerNo = CGI.ControllerInfos[panelIndex].No;
                }
            }
        }
    }
}
