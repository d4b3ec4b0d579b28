using System;

namespace NORDERIX.MILCOSComm
{
    /// <summary>
    /// MILCOSCommネームスペース内での例外を格納するクラスです。
    /// </summary>
    [Serializable()]
    public class MILCOSCommException : Exception
    {
        /// <summary>
        /// MILCOSCommException クラスの新しいインスタンスを初期化します。
        /// </summary>
        public MILCOSCommException() : base() { }
        /// <summary>
        /// 指定したエラー メッセージを使用して、MILCOSCommException クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="message">例外の原因を説明するエラー メッセージ。</param>
        public MILCOSCommException(string message) : base(message) { }
        /// <summary>
        /// 指定したエラー メッセージと、この例外の原因となった内部例外への参照を使用して、MILCOSCommException クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="message">例外の原因を説明するエラー メッセージ。</param>
        /// <param name="inner">現在の例外の原因である例外、または内部例外への参照が指定されていない場合は null 参照 (Visual Basic では、Nothing)。</param>
        public MILCOSCommException(string message, System.Exception inner) : base(message, inner) { }
        /// <summary>
        /// シリアル化したデータを使用して、MILCOSCommException クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="info">シリアル化されたオブジェクト データを保持している SerializationInfo。</param>
        /// <param name="context">転送元または転送先に関する文脈情報を含んだ StreamingContext。</param>
        public MILCOSCommException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
