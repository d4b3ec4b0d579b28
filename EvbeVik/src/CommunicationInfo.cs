/*
 * Holds the network settings shown on the communication page: address and gateway bytes, network
 * ID and password, wireless mode, LAN communication mode and wireless channel. The constructor
 * fills every setting with fixed defaults through InitializeCommunicationInfo. GetClone returns a
 * copy whose two byte collections are new instances, so editing the copy's address bytes does not
 * touch the original. The scalar settings are written through SetProperty with their own property
 * names, while the two byte collections are plain auto-properties that do not go through it.
 */
using System;
using System.Collections.ObjectModel;
using NORDERIX.MILCOSComm;
using static NORDERIX.MILCOSComm.LightingControl;
using System.Runtime.Serialization;

namespace EvbeVik
{
    /// <summary>
    /// CommunicationPageの表示データの情報クラスを表すクラス。
    /// </summary>
    [DataContract]
    internal sealed class CommunicationInfo : InfoBaseClass
    {
        /// <summary>
        /// ネットワークIDを取得・設定します。
        /// </summary>
        private string _networkID;

        /// <summary>
        /// ネットワークパスワードを取得・設定します。
        /// </summary>
        private string _networkPasswd;

        /// <summary>
        /// 無線LANモードを取得・設定します。
        /// </summary>
        private WLAN_MODE _wLANMode;

        /// <summary>
        /// ネット経由の通信モードを取得・設定します。
        /// </summary>
        private LAN_COMMUNICATION_MODE _lanCommunicationMode;

        /// <summary>
        /// 無線LANのチャンネルを取得・設定します。
        /// </summary>
        private byte _wLANChannel;

        /// <summary>
        /// IPアドレスを取得・設定します。
        /// </summary>
        [DataMember]
        public ObservableCollection<byte> IPAddr { get; set; }

        /// <summary>
        /// ネットワークIDを取得・設定します。
        /// </summary>
        [DataMember]
        public string NetworkID
        {
            get { return _networkID; }
            set { SetProperty(ref _networkID, value, "NetworkID"); }
        }

        /// <summary>
        /// ネットワークパスワードを取得・設定します。
        /// </summary>
        [DataMember]
        public string NetworkPasswd
        {
            get { return _networkPasswd; }
            set { SetProperty(ref _networkPasswd, value, "NetworkPasswd"); }
        }

        /// <summary>
        /// 無線LANモードを取得・設定します。
        /// </summary>
        [DataMember]
        public WLAN_MODE WLANMode
        {
            get { return _wLANMode; }
            set { SetProperty(ref _wLANMode, value, "WLANMode"); }
        }

        /// <summary>
        /// ネット経由の通信モードを取得・設定します。
        /// </summary>
        [DataMember]
        public LAN_COMMUNICATION_MODE LANCommunicationMode
        {
            get { return _lanCommunicationMode; }
            set { SetProperty(ref _lanCommunicationMode, value, "LANCommunicationMode"); }
        }

        /// <summary>
        /// 無線LANのチャンネルを取得・設定します。
        /// </summary>
        [DataMember]
        public byte WLANChannel
        {
            get { return _wLANChannel; }
            set { SetProperty(ref _wLANChannel, value, "WLANChannel"); }
        }

        /// <summary>
        /// デフォルトゲートウェイを取得・設定します。
        /// </summary>
        [DataMember]
        public ObservableCollection<byte> DefaultGateway { get; set; }

        /// <summary>
        /// 既定のコンストラクタ
        /// </summary>
        public CommunicationInfo()
        {
            // Every new instance starts from the defaults set in InitializeCommunicationInfo, and
            // callers can call that method later to reset an existing instance.
            this.InitializeCommunicationInfo();
        }

        #region Processing

        /// <summary>
        /// CommunicationInfoを初期化します。
        /// </summary>
        public void InitializeCommunicationInfo()
        {
            try
            {
                // Gets its own four-byte collection from CreateDefaultIPAddr.
                this.IPAddr = CreateDefaultIPAddr(); // 初期値

                this.NetworkID = "0123";
                this.NetworkPasswd = "1234";

                this.WLANMode = WLAN_MODE.ACCESS_POINT;
                this.LANCommunicationMode = LAN_COMMUNICATION_MODE.ACCESS_POINT;
                this.WLANChannel = 6;

                // A second call is made rather than assigning IPAddr, so the gateway and the
                // address are separate collections with equal starting bytes, and editing one
                // leaves the other unchanged.
                this.DefaultGateway = CreateDefaultIPAddr(); /* ゲートウェイはIPと同じ初期値 */
            }
            catch (Exception exception)
            {
                // A failure is shown to the user in an error box and not thrown, so construction
                // still completes, and any setting after the failing step keeps its type default.
                Utility.MessageBoxShow(exception.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        #endregion

        #region Creating Method

        /// <summary>
        /// 自分自身の複製を作るメソッド。
        /// </summary>
        /// <returns>複製されたCommunicationInfo(ディープコピー)。</returns>
        public CommunicationInfo GetClone()
        {
            // MemberwiseClone copies the strings, enums and channel directly, but the two
            // collections would still be shared with this instance, so they are replaced below.
            CommunicationInfo a_communicationInfo = (CommunicationInfo)this.MemberwiseClone();

            // A null address on this instance is first set to the default, so after the call both
            // this instance and the copy hold the default bytes.
            if (IPAddr == null)
            {
                IPAddr = CreateDefaultIPAddr(); // 初期値
            }

            // Copies byte by byte into a fresh collection, so a four-byte address yields a new
            // four-item collection in the same order.
            a_communicationInfo.IPAddr = new ObservableCollection<byte>();
            for (int i = 0; i < this.IPAddr.Count; i++)
            {
                a_communicationInfo.IPAddr.Add(this.IPAddr[i]);
            }

            // The gateway gets the same null handling and byte copy as the address above.
            if (this.DefaultGateway == null)
            {
                DefaultGateway = CreateDefaultIPAddr(); /* ゲートウェイはIPと同じ初期値 */
            }

            a_communicationInfo.DefaultGateway = new ObservableCollection<byte>();
            for (int i = 0; i < this.DefaultGateway.Count; i++)
            {
                a_communicationInfo.DefaultGateway.Add(this.DefaultGateway[i]);
            }

            return a_communicationInfo;
        }

        /// <summary>
        /// デフォルトのIPアドレスを作り、返す。
        /// 下記初期化処理用アドレス。この値を使用する箇所は、
        /// 初期値に設定するとき・現在の端末の設定を取得できなかったときのみ
        /// とする。
        /// </summary>
        /// <returns>デフォルトのIPアドレス。</returns>
        /// <exception cref="Exception">IPアドレスが作れないときに発生します。</exception>
        private ObservableCollection<byte> CreateDefaultIPAddr()
        {
            try
            {
                // Each call builds a new collection, so no two callers share one instance.
                return new ObservableCollection<byte> { 192, 168, 101, 1 };
            }
            catch
            {
                // The rethrow passes any exception on unchanged to the caller.
                throw;
            }
        }

        #endregion
    }
}
