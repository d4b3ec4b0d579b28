using System.Runtime.Serialization;
using static NORDERIX.MILCOSComm.LightingControl;

namespace EvbeVik
{
    /// <summary>
    /// 現在状態クラス
    /// The state last read from or ordered to a controller or group: its scene, running mode,
    /// dimmers, colour temperature and power. ControllerGroupInfoCore holds one without saving
    /// it, so every member starts at its type's default.
    /// </summary>
    [DataContract]
    sealed class CurrentInfo : InfoBaseClass
    {
        #region データメンバ
        /// <summary>
        /// 現在のシーンID
        /// </summary>
        SCENE_ID _currentSceneId;

        /// <summary>
        /// 現在の運転モード
        /// </summary>
        RUNNING_MODE _currentRunningMode;

        /// <summary>
        /// 現在の調光率1:1/2(%)
        /// </summary>
        byte _byCurrentDimmer1Half;

        /// <summary>
        /// 現在の調光率2:1/2(%)
        /// </summary>
        byte _byCurrentDimmer2Half;

        /// <summary>
        /// 現在の色温度:1(K)
        /// </summary>
        ushort _usCurrentColorTemp;

        /// <summary>
        /// 現在の電力1
        /// </summary>
        ushort _usCurrentPower1;

        /// <summary>
        /// 現在の電力2
        /// </summary>
        ushort _usCurrentPower2;
        #endregion

        #region 列挙子
        /// <summary>
        /// 現在のシーンID
        /// </summary>
        [DataMember]
        public SCENE_ID CurrentSceneId
        {
            get { return _currentSceneId; }
            set { SetProperty(ref _currentSceneId, value, PData.CurrentSceneId); }
        }

        /// <summary>
        /// 現在の運転モード
        /// </summary>
        [DataMember]
        public RUNNING_MODE CurrentRunningMode
        {
            get { return _currentRunningMode; }
            set { SetProperty(ref _currentRunningMode, value, PData.CurrentRunningMode); }
        }

        /// <summary>
        /// 現在の調光率1:1/2(%)
        /// </summary>
        [DataMember]
        public byte CurrentDimmer1Half
        {
            // In half-percent steps, as the controller reports it: 200 is 100%. A group keeps its
            // single dimmer value here.
            get { return _byCurrentDimmer1Half; }
            set { SetProperty(ref _byCurrentDimmer1Half, value, PData.CurrentDimmer1Half); }
        }

        /// <summary>
        /// 現在の調光率2:1/2(%)
        /// </summary>
        [DataMember]
        public byte CurrentDimmer2Half
        {
            get { return _byCurrentDimmer2Half; }
            set { SetProperty(ref _byCurrentDimmer2Half, value, PData.CurrentDimmer2Half); }
        }

        /// <summary>
        /// 現在の色温度:1(K)
        /// </summary>
        [DataMember]
        public ushort CurrentColorTemp
        {
            // In kelvin. 0 (not read) and 65535 (read failed) both mean unknown.
            get { return _usCurrentColorTemp; }
            set { SetProperty(ref _usCurrentColorTemp, value, PData.CurrentColorTemp); }
        }

        /// <summary>
        /// 現在の電力1
        /// </summary>
        [DataMember]
        public ushort CurrentPower1
        {
            get { return _usCurrentPower1; }
            set { SetProperty(ref _usCurrentPower1, value, PData.CurrentPower1); }
        }

        /// <summary>
        /// 現在の電力2
        /// </summary>
        [DataMember]
        public ushort CurrentPower2
        {
            get { return _usCurrentPower2; }
            set { SetProperty(ref _usCurrentPower2, value, PData.CurrentPower2); }
        }
        #endregion
    }
}
