/*
 * Two small data carriers: ContactInfo holds three strings, and SendRecvArgument pairs an IsSend
 * direction flag with a string item.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace EvbeVik
{
    #region 同期通信用引数
    /// <summary>
    /// 同期通信用引数。MILCO.Sデモから移動
    /// </summary>
    class ContactInfo
    {
        public string Item0 { get; set; }
        public string Item1 { get; set; }
        public string Item2 { get; set; }
    }

    /// <summary>
    /// The private parameterless constructor makes callers choose IsSend. The one-argument form
    /// sets StrItem to an empty string rather than null, while the two-argument form stores
    /// whatever string it is given.
    /// </summary>
    class SendRecvArgument
    {
        public bool IsSend { get; set; }
        public string StrItem { get; set; }

        /// <summary>
        /// 設定ファイル作成用コンストラクタ
        /// </summary>
        private SendRecvArgument()
        { }

        /// <summary>
        /// 設定ファイル作成用コンストラクタ
        /// </summary>
        /// <param name="isSend"></param>
        public SendRecvArgument(bool isSend)
        {
            IsSend = isSend;
            StrItem = "";
        }

        /// <summary>
        /// 同期通信時コンストラクタ
        /// </summary>
        /// <param name="isSend"></param>
        /// <param name="strItem"></param>
        public SendRecvArgument(bool isSend, string strItem)
        {
            IsSend = isSend;
            StrItem = strItem;
        }
    }
    #endregion
}
