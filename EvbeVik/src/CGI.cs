/*
 * Tracks which controller and group numbers the GUI is currently working with, and holds the
 * shared controller and group lists those numbers are looked up in. The static constructor creates
 * both lists and sets the selected numbers through InitializeSelectedNo. It then seeds the
 * controller list with one entry built from those numbers, while the group list starts empty. The
 * lookup methods search the lists by No, either for a given number or for the current selection,
 * and the panel-index methods turn the selection into a position in the list.
 */
using System.Collections.Generic;

using Microsoft.Win32;

namespace EvbeVik
{
    /// <summary>
    /// GUIと連携するコントローラ番号と、グループ番号を管理する
    /// </summary>
    class CGI
    {
        /// <summary>
        /// Searched in order by GetControllerInfo and GetControllerPanelIndex, so list order
        /// decides which entry wins when numbers repeat and which index is reported.
        /// </summary>
        public static List<ControllerInfo> ControllerInfos { get; set; }

        public static List<GroupInfo> GroupInfos { get; set; }

        /// <summary>
        /// GUIと連携しているコントローラNo
        /// </summary>
        public static byte SelectedControllerNo { get; set; }

        /// <summary>
        /// GUIと連携しているグループNo
        /// </summary>
        public static byte SelectedGroupNo { get; set; }

        /// <summary>
        /// Runs once, before any static member is first used; a failure is shown in an error
        /// message box and not rethrown, so callers carry on with whatever state was set before the
        /// exception.
        /// </summary>
        static CGI()
        {
            try
            {
                ControllerInfos = new List<ControllerInfo>();
                GroupInfos = new List<GroupInfo>();

                // コントローラ、グループ番号初期化
                InitializeSelectedNo();

                ControllerInfo _controllerInfo = new ControllerInfo(SelectedControllerNo,
                                                                    SelectedGroupNo);

                ControllerInfos.Add(_controllerInfo);
            }
            catch (System.Exception _ex)
            {
                Utility.MessageBoxShow(_ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// コントローラ番号、グループ番号を初期化
        /// </summary>
        public static void InitializeSelectedNo()
        {
            // Controller number 0 is chosen when IsIRMode is true and 1 otherwise; the group
            // number is always reset to 0.
            if (MainWindow.IsIRMode)
            {
                SelectedControllerNo = 0;
            }
            else
            {
                SelectedControllerNo = 1;
            }
            SelectedGroupNo = 0;
        }

        /// <summary>
        /// コントローラ情報を返す
        /// </summary>
        /// <returns></returns>
        public static ControllerInfo GetControllerInfo()
        {
            return GetControllerInfo(SelectedControllerNo);
        }

        /// <summary>
        /// コントローラ情報を返す
        /// </summary>
        /// <param name="controllerNo"></param>
        /// <returns></returns>
        public static ControllerInfo GetControllerInfo(byte controllerNo)
        {
            // Linear search that returns the first entry whose No matches, or null when none does,
            // including on an empty list.
            for (int i = 0; i < ControllerInfos.Count; i++)
            {
                if (ControllerInfos[i].No == controllerNo)
                {
                    return ControllerInfos[i];
                }
            }
            return null;
        }

        /// <summary>
        /// グループ情報を返す
        /// </summary>
        /// <returns></returns>
        public static GroupInfo GetGroupInfo()
        {
            return GetGroupInfo(SelectedGroupNo);
        }

        /// <summary>
        /// グループ情報を返す
        /// </summary>
        /// <param name="groupNo"></param>
        /// <returns></returns>
        public static GroupInfo GetGroupInfo(byte groupNo)
        {
            for (int i = 0; i < GroupInfos.Count; i++)
            {
                if (GroupInfos[i].No == groupNo)
                {
                    return GroupInfos[i];
                }
            }
            return null;
        }
        
        /// <summary>
        /// GUIと連携するコントローラパネルのインデックスを取得する
        /// </summary>
        /// <returns></returns>
        public static int GetControllerPanelIndex()
        {
            // Counts the entries before the first match, e.g. Nos 1, 3 with selection 3 gives 1;
            // if nothing matches, the result equals Count, one past the last entry.
            int _index = 0;
            foreach (ControllerInfo _controllerInfo in ControllerInfos)
            {
                if (_controllerInfo.No == SelectedControllerNo)
                {
                    break;
                }
                _index++;
            }
            return _index;
        }

        /// <summary>
        /// GUIと連携するグループパネルのインデックスを取得する
        /// </summary>
        /// <returns></returns>
        public static int GetGroupPanelIndex()
        {
            // The loop would also give 0 for an empty list; the early return states that case
            // outright.
            if (GroupInfos.Count == 0)
            {
                return 0;
            }

            int _index = 0;
            foreach (GroupInfo _groupInfo in GroupInfos)
            {
                if (_groupInfo.No == SelectedGroupNo)
                {
                    break;
                }
                _index++;
            }
            return _index;
        }
    }
}
