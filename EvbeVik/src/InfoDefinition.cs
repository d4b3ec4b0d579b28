/*
 * Defines the data-contract model for controllers and groups. The shared base gives each object a
 * number, seven scene entries and a current state. ControllerInfo adds a controller type,
 * operation, schedule and communication details tied to a group number, while GroupInfo keeps a
 * list of controller numbers. Each constructor catches any exception and shows it in an error
 * message box instead of rethrowing, so an object can come back only partly filled.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using NORDERIX.MILCOSComm;

namespace EvbeVik
{
    [DataContract]
    class ControllerInfo : ControllerGroupInfoCore
    {
        [DataMember]
        public CNTL_TYPE CntlType { get; set; }

        [DataMember]
        public OperationInfo OperationInfo { get; set; }

        [DataMember]
        public ScheduleInfo ScheduleInfo { get; set; }

        [DataMember]
        public byte GroupNo { get; set; }

        [DataMember]
        public CommunicationInfo CommunicationInfo { get; set; }

        /// <summary>
        /// The base receives controllerNo, which becomes No; groupNo is both stored and passed with
        /// controllerNo into the new OperationInfo.
        /// </summary>
        public ControllerInfo(byte controllerNo, byte groupNo) : base(controllerNo)
        {
            // A new controller starts as UNKNOWN (0x0) until its type is assigned.
            CntlType = CNTL_TYPE.UNKNOWN;
            bool isIRMode = MainWindow.IsIRMode;
            try
            {
                this.GroupNo = groupNo;
                this.OperationInfo = new OperationInfo(controllerNo, groupNo);
                this.ScheduleInfo = new ScheduleInfo();
                this.CommunicationInfo = new CommunicationInfo();
            }
            catch (Exception ex)
            {
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// MemberwiseClone is shallow, so the clone shares the original's OperationInfo,
        /// ScheduleInfo, CommunicationInfo, CurrentInfo and SceneInfos list objects.
        /// </summary>
        public ControllerInfo GetClone()
        {
            return (ControllerInfo)this.MemberwiseClone();
        }


        public enum CNTL_TYPE : byte
        {
            /// <summary>
            /// センサーレス型
            /// </summary>
            SENSORLESS = 0x1,

            /// <summary>
            /// 照度センサー型(FL40W)
            /// </summary>
            ILLUMI_SENSOR = 0x2,

            /// <summary>
            /// 照度・人感センサー型
            /// </summary>
            ILLUMI_HUMAN_SENSOR = 0x3,

            /// <summary>
            /// 電気設備
            /// </summary>
            EQUIPMENT = 0x11,

            UNKNOWN = 0x0,
        }
    }

    [DataContract]
    class GroupInfo : ControllerGroupInfoCore
    {
        [DataMember]
        public List<byte> ControllerNoList { get; set; }

        /// <summary>
        /// The group number becomes No, and the controller list starts empty.
        /// </summary>
        public GroupInfo(byte groupNo) : base(groupNo)
        {
            try
            {
                this.ControllerNoList = new List<byte>();
            }
            catch (Exception ex)
            {
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// Shallow copy: the clone and the original share one ControllerNoList, so adding to either
        /// list shows in both.
        /// </summary>
        public GroupInfo GetClone()
        {
            return (GroupInfo)this.MemberwiseClone();
        }
    }

    [DataContract]
    abstract class ControllerGroupInfoCore
    {
        [DataMember]
        public byte No { get; set; }

        [DataMember]
        public List<SceneInfo> SceneInfos { get; set; }

        /// <summary>
        /// Without DataMember this property is left out of serialization, so a deserialized object,
        /// which skips this constructor, has it unset.
        /// </summary>
        public CurrentInfo CurrentInfo { get; set; }

        private ControllerGroupInfoCore() { }

        protected ControllerGroupInfoCore(byte number)
        {
            try
            {
                this.No = number;

                SceneInfos = new List<SceneInfo>();
                // Creates scenes numbered 0 to 6, each SceneInfo built with its index.
                for (byte i = 0; i < 7; i++)
                {
                    SceneInfos.Add(new SceneInfo(i));
                }
                this.CurrentInfo = new CurrentInfo();
            }
            catch (Exception ex)
            {
                Utility.MessageBoxShow(ex.Message, UserMessageBox.MessageKind.ERROR);
            }
        }
    }
}
