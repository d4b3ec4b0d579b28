/*
 * Pairs a byte number with a name in a serializable data-contract object, and writes both values
 * through SetProperty with their property names.
 */
using System.Runtime.Serialization;
using static NORDERIX.MILCOSComm.LightingControl;

namespace EvbeVik
{
    /// <summary>
    /// 番号と名前の情報を格納するクラス
    /// </summary>
    [DataContract]
    internal sealed class NameInfo : InfoBaseClass
    {
        /// <summary>
        /// 番号を取得・設定します。
        /// </summary>
        private byte _number;

        /// <summary>
        /// 名前を取得・設定します。
        /// </summary>
        private string _name;

        /// <summary>
        /// 番号を取得・設定します。
        /// </summary>
        [DataMember]
        public byte Number
        {
            get { return _number; }
            set { SetProperty(ref _number, value, "Number"); }
        }

        /// <summary>
        /// 名前を取得・設定します。
        /// </summary>
        [DataMember]
        public string Name
        {
            // No constructor sets either value, so a new instance has Number 0 and Name null.
            get { return _name; }
            set { SetProperty(ref _name, value, "Name"); }
        }
    }
}
