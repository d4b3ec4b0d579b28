/*
 * Builds default display names for controllers and groups and looks them up by number. The
 * constructor fills two observable lists, marked for data-contract serialization: ten controllers
 * numbered 1 to 10 and 255 groups numbered 1 to 255. Each name is a resource prefix followed by
 * the entry's number, and the two getters scan the matching list for that number.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Collections.ObjectModel;

namespace EvbeVik
{
    [DataContract]
    class ControllerNameSetting
    {
        [DataMember]
        public ObservableCollection<NameInfo> ControllerNameList { get; set; }
        [DataMember]
        public ObservableCollection<NameInfo> GroupNameList { get; set; }

        public ControllerNameSetting()
        {
            try
            {
                ControllerNameList = new ObservableCollection<NameInfo>();
                // Numbering starts at 1, so no controller has number 0. For example, i = 0 gives
                // number 1, named with the controller prefix plus "1".
                for (int i = 0; i < 10; i++)
                {
                    Byte no = (Byte)(i + 1);
                    NameInfo info = new NameInfo();
                    info.Number = no;
                    info.Name = Properties.Resources.CONTROLLER_TEXT + no.ToString();
                    ControllerNameList.Add(info);
                }

                GroupNameList = new ObservableCollection<NameInfo>();
                // i stops at 254, so i + 1 reaches 255, the largest value the Byte cast holds
                // without wrapping.
                for (int i = 0; i < 255; i++)
                {
                    Byte no = (Byte)(i+1);
                    NameInfo info = new NameInfo();
                    info.Number = no;
                    info.Name = Properties.Resources.GROUP_TEXT + no.ToString();
                    GroupNameList.Add(info);
                }
            }
            catch
            {
                throw;
            }
        }

        public string GetControllerName(Byte number)
        {
            // If no entry has the number, the result stays empty. With the default list this
            // happens for 0 or 11.
            string ret = "";
            foreach (var info in ControllerNameList)
            {
                if(info.Number == number)
                {
                    ret = info.Name;
                    break;
                }
            }
            return ret;
        }
        public string GetGroupName(Byte number)
        {
            string ret = "";
            foreach (var info in GroupNameList)
            {
                if (info.Number == number)
                {
                    ret = info.Name;
                    break;
                }
            }
            return ret;
        }
    }
}
