/*
 * Serializable container that carries controller and group lists as data contract members, both
 * null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvbeVik
{
    /// <summary>
    /// コントローラ情報とグループ情報を保持する
    /// </summary>
    [DataContract]
    class SystemInfo
    {
        /// <summary>
        /// コントローラ情報
        /// </summary>
        [DataMember]
        public List<ControllerInfo> ControllerInfos { get; set; }

        /// <summary>
        /// グループ情報
        /// </summary>
        [DataMember]
        public List<GroupInfo> GroupInfos { get; set; }

        /// <summary>
        /// Leaves both lists null rather than empty, so users must assign or check them before
        /// iterating.
        /// </summary>
        public SystemInfo()
        {
            ControllerInfos = null;
            GroupInfos = null;
        }
    }    
}
