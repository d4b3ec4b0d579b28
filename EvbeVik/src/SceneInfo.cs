using System.Runtime.Serialization;
using static NORDERIX.MILCOSComm.LightingControl;

namespace EvbeVik
{
    /// <summary>
    /// シーン情報クラス
    /// </summary>
    [DataContract]
    sealed class SceneInfo : InfoBaseClass
    {
        #region データメンバ
        /// <summary>
        /// 照度センサのON/OF
        /// </summary>
        bool _isIllumiSensorOn;

        /// <summary>
        /// 目標照度設定モード: 照度あり
        /// </summary>
        bool _isTargetModeIllumiLevel;

        /// <summary>
        /// 目標照度:10(lx)
        /// </summary>
        ushort _usTargetIllumiLevel;

        /// <summary>
        /// 目標調光率1/2(%)
        /// </summary>
        byte _byTargetDimmRate1Half;

        /// <summary>
        /// 目標調光率2/2(%)
        /// </summary>
        byte _byTargetDimmRate2Half;

        /// <summary>
        /// 最大調光率上限1/2(%)
        /// </summary>
        byte _byMaxDimmingRateHalf;

        /// <summary>
        /// 最小調光率下限1/2(%)
        /// </summary>
        byte _byMinDimmingRateHalf;

        /// <summary>
        /// フェードイン:1/5(秒)
        /// </summary>
        byte _byFadeinTime;

        /// <summary>
        /// フェードアウト:1/5(秒)
        /// </summary>
        byte _byFadeoutTime;

        /// <summary>
        /// 人感センサ:ON/OFF
        /// </summary>
        HUMAN_SENSOR_MODE _humanSensorMode;

        /// <summary>
        /// 不在時調光率:1(%)
        /// </summary>
        byte _byDimmRateDurAbsence;

        /// <summary>
        /// 人感センサ保持時間:10(s)
        /// </summary>
        byte _byHumanSensorHoldingTimeDeca;

        /// <summary>
        /// 不在時フェード時間:1/2(s)
        /// </summary>
        byte _byFadeTimeDurAbsence;

        /// <summary>
        /// 最終検知後消灯(OFF)時間:10(s)
        /// </summary>
        byte _byOffDelayTimeDeca;

        /// <summary>
        /// 色温度:10(K)
        /// </summary>
        ushort _usColorTemparature;
        #endregion

        #region 列挙子
        /// <summary>
        /// シーンID
        /// </summary>
        [DataMember]
        public SCENE_ID SceneId { get; set; }

        /// <summary>
        /// 照度センサのON/OF
        /// </summary>
        [DataMember]
        public bool IsIllumiSensorOn
        {
            // SceneId is an auto-property and the only member here set without SetProperty. It has
            // no PData key, and assigning it never calls SetProperty.
            get { return _isIllumiSensorOn; }
            set { SetProperty(ref _isIllumiSensorOn, value, PData.IsIllumiSensorOn); }
        }

        /// <summary>
        /// 目標照度設定モード: 照度あり
        /// </summary>
        [DataMember]
        public bool IsTargetModeIllumiLevel
        {
            get { return _isTargetModeIllumiLevel; }
            set { SetProperty(ref _isTargetModeIllumiLevel, value, PData.IsTargetModeIllumiLevel); }
        }

        /// <summary>
        /// 目標照度:10(lx)
        /// </summary>
        [DataMember]
        public ushort TargetIllumiLevel
        {
            get { return _usTargetIllumiLevel; }
            set { SetProperty(ref _usTargetIllumiLevel, value, PData.TargetIllumiLevel); }
        }

        /// <summary>
        /// 目標調光率1/2(%)
        /// </summary>
        [DataMember]
        public byte TargetDimmRate1Half
        {
            get { return _byTargetDimmRate1Half; }
            set
            {
                if (SetProperty(ref _byTargetDimmRate1Half, value, PData.TargetDimmRate1Half))
                {
                    RaisePropertyChanged(PData.TargetDimmingRate1);
                }
            }
        }

        /// <summary>
        /// 目標調光率2/2(%)
        /// </summary>
        [DataMember]
        public byte TargetDimmRate2Half
        {
            get { return _byTargetDimmRate2Half; }
            set
            {
                if (SetProperty(ref _byTargetDimmRate2Half, value, PData.TargetDimmRate2Half))
                {
                    RaisePropertyChanged(PData.TargetDimmingRate2);
                }
            }
        }

        /// <summary>
        /// 最大調光率上限1/2(%)
        /// </summary>
        [DataMember]
        public byte MaxDimmingRateHalf
        {
            // In half-percent steps, 200 is 100%. A byte can hold up to 255, or 127.5%, and the
            // setters in this class store whatever value they are given.
            get { return _byMaxDimmingRateHalf; }
            set
            {
                if (SetProperty(ref _byMaxDimmingRateHalf, value, PData.MaxDimmingRateHalf))
                {
                    RaisePropertyChanged(PData.MaxDimmingRate);
                }
            }
        }

        /// <summary>
        /// 最小調光率下限1/2(%)
        /// </summary>
        [DataMember]
        public byte MinDimmingRateHalf
        {
            get { return _byMinDimmingRateHalf; }
            set
            {
                if (SetProperty(ref _byMinDimmingRateHalf, value, PData.MinDimmingRateHalf))
                {
                    RaisePropertyChanged(PData.MinDimmingRate);
                }
            }
        }

        /// <summary>
        /// フェードイン:1/5(秒)
        /// </summary>
        [DataMember]
        public byte FadeinTime
        {
            get { return _byFadeinTime; }
            set
            {
                if (SetProperty(ref _byFadeinTime, value, PData.FadeinTime))
                {
                    RaisePropertyChanged(PData.FadeInTime);
                    RaisePropertyChanged(PData.FadeInTimeMinute);
                }
            }
        }

        /// <summary>
        /// フェードアウト:1/5(秒)
        /// </summary>
        [DataMember]
        public byte FadeoutTime
        {
            get { return _byFadeoutTime; }
            set
            {
                if (SetProperty(ref _byFadeoutTime, value, PData.FadeoutTime))
                {
                    RaisePropertyChanged(PData.FadeOutTime);
                    RaisePropertyChanged(PData.FadeOutTimeMinute);
                }
            }
        }

        /// <summary>
        /// 人感センサ:ON/OFF
        /// </summary>
        [DataMember]
        public HUMAN_SENSOR_MODE HumanSensorMode
        {
            get { return _humanSensorMode; }
            set { SetProperty(ref _humanSensorMode, value, PData.HumanSensorMode); }
        }

        /// <summary>
        /// 不在時調光率:1(%)
        /// </summary>
        [DataMember]
        public byte DimmRateDurAbsence
        {
            get { return _byDimmRateDurAbsence; }
            set
            {
                if (SetProperty(ref _byDimmRateDurAbsence, value, PData.DimmRateDurAbsence))
                {
                    RaisePropertyChanged(PData.NoneDimmingRate);
                }
            }
        }

        /// <summary>
        /// 人感センサ保持時間:10(s)
        /// </summary>
        [DataMember]
        public byte HumanSensorHoldingTimeDeca
        {
            get { return _byHumanSensorHoldingTimeDeca; }
            set
            {
                if (SetProperty(ref _byHumanSensorHoldingTimeDeca, value, PData.HumanSensorHoldingTimeDeca))
                {
                    RaisePropertyChanged(PData.HumanSensorHoldingTime);
                }
            }
        }

        /// <summary>
        /// 不在時フェード時間:1/2(s)
        /// </summary>
        [DataMember]
        public byte FadeTimeDurAbsence
        {
            get { return _byFadeTimeDurAbsence; }
            set { SetProperty(ref _byFadeTimeDurAbsence, value, PData.FadeTimeDurAbsence); }
        }

        /// <summary>
        /// 最終検知後消灯(OFF)時間:10(s)
        /// </summary>
        [DataMember]
        public byte OffDelayTimeDeca
        {
            get { return _byOffDelayTimeDeca; }
            set
            {
                if (SetProperty(ref _byOffDelayTimeDeca, value, PData.OffDelayTimeDeca))
                {
                    RaisePropertyChanged(PData.OffDelayTime);
                }
            }
        }

        /// <summary>
        /// 色温度:10(K)
        /// </summary>
        [DataMember]
        public ushort ColorTemparature
        {
            get { return _usColorTemparature; }
            set { SetProperty(ref _usColorTemparature, value, PData.ColorTemparature); }
        }

        /// <summary>
        /// 目標調光率1(%): TargetDimmRate1Half in the whole percent the scene page shows
        /// </summary>
        public byte TargetDimmingRate1
        {
            get { return (byte)(TargetDimmRate1Half / 2); }
            set { TargetDimmRate1Half = (byte)(value * 2); }
        }

        /// <summary>
        /// 目標調光率2(%): TargetDimmRate2Half in whole percent
        /// </summary>
        public byte TargetDimmingRate2
        {
            get { return (byte)(TargetDimmRate2Half / 2); }
            set { TargetDimmRate2Half = (byte)(value * 2); }
        }

        /// <summary>
        /// 最大調光率上限(%): MaxDimmingRateHalf in whole percent
        /// </summary>
        public byte MaxDimmingRate
        {
            get { return (byte)(MaxDimmingRateHalf / 2); }
            set { MaxDimmingRateHalf = (byte)(value * 2); }
        }

        /// <summary>
        /// 最小調光率下限(%): MinDimmingRateHalf in whole percent
        /// </summary>
        public byte MinDimmingRate
        {
            get { return (byte)(MinDimmingRateHalf / 2); }
            set { MinDimmingRateHalf = (byte)(value * 2); }
        }

        /// <summary>
        /// フェードイン(秒): FadeinTime in seconds
        /// </summary>
        public ushort FadeInTime
        {
            get { return FadeTimeToSecond(FadeinTime); }
            set { FadeinTime = SecondToFadeTime(value); }
        }

        /// <summary>
        /// フェードイン(分): FadeInTime in whole minutes, "--" when it is not a whole minute
        /// </summary>
        public string FadeInTimeMinute
        {
            get { return SecondToMinuteString(FadeInTime); }
            set { FadeInTime = (ushort)(ushort.Parse(value) * CommonDef.SECONDS_PER_MINUTE); }
        }

        /// <summary>
        /// フェードアウト(秒): FadeoutTime in seconds
        /// </summary>
        public ushort FadeOutTime
        {
            get { return FadeTimeToSecond(FadeoutTime); }
            set { FadeoutTime = SecondToFadeTime(value); }
        }

        /// <summary>
        /// フェードアウト(分): FadeOutTime in whole minutes, "--" when it is not a whole minute
        /// </summary>
        public string FadeOutTimeMinute
        {
            get { return SecondToMinuteString(FadeOutTime); }
            set { FadeOutTime = (ushort)(ushort.Parse(value) * CommonDef.SECONDS_PER_MINUTE); }
        }

        /// <summary>
        /// 不在時調光率(%): DimmRateDurAbsence, which the controller keeps in half percent, in
        /// whole percent
        /// </summary>
        public byte NoneDimmingRate
        {
            get { return (byte)(DimmRateDurAbsence / 2); }
            set { DimmRateDurAbsence = (byte)(value * 2); }
        }

        /// <summary>
        /// 人感センサ保持時間(秒): HumanSensorHoldingTimeDeca in seconds
        /// </summary>
        public ushort HumanSensorHoldingTime
        {
            get { return (ushort)(HumanSensorHoldingTimeDeca * 10); }
            set { HumanSensorHoldingTimeDeca = (byte)(value / 10); }
        }

        /// <summary>
        /// 最終検知後消灯(OFF)時間(秒): OffDelayTimeDeca in seconds
        /// </summary>
        public ushort OffDelayTime
        {
            get { return (ushort)(OffDelayTimeDeca * 10); }
            set { OffDelayTimeDeca = (byte)(value / 10); }
        }
        #endregion

        #region 単位変換
        /// <summary>
        /// The controller's fade time byte: 0 to 180 are seconds, 181 to 255 are the minutes 4 to
        /// 78 (FADE_INOUT_MINUTE_LOCAL_MIN + 1 up to FADE_INOUT_MINUTE_MAX).
        /// </summary>
        static ushort FadeTimeToSecond(byte fadeTime)
        {
            if (fadeTime <= CommonDef.FADE_INOUT_SECOND_LOCAL_MAX)
            {
                return fadeTime;
            }
            return (ushort)((fadeTime - CommonDef.FADE_INOUT_SECOND_LOCAL_MAX + CommonDef.FADE_INOUT_MINUTE_LOCAL_MIN) * CommonDef.SECONDS_PER_MINUTE);
        }

        /// <summary>
        /// Seconds to the controller's fade time byte; above FADE_INOUT_SECOND_LOCAL_MAX only whole
        /// minutes are kept.
        /// </summary>
        static byte SecondToFadeTime(ushort second)
        {
            if (second <= CommonDef.FADE_INOUT_SECOND_LOCAL_MAX)
            {
                return (byte)second;
            }
            return (byte)(second / CommonDef.SECONDS_PER_MINUTE - CommonDef.FADE_INOUT_MINUTE_LOCAL_MIN + CommonDef.FADE_INOUT_SECOND_LOCAL_MAX);
        }

        /// <summary>
        /// Seconds as whole minutes, or "--" as the scene page shows a time that is not one
        /// </summary>
        static string SecondToMinuteString(ushort second)
        {
            return ((second % CommonDef.SECONDS_PER_MINUTE) == 0) ? (second / CommonDef.SECONDS_PER_MINUTE).ToString() : "--";
        }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// デフォルトコンストラクタ(非表示)
        /// </summary>
        SceneInfo()
        {
        }

        /// <summary>
        /// 通常使用コンストラクタ
        /// </summary>
        /// <param name="sceneId">シーンID</param>
        public SceneInfo(byte sceneId)
        {
            // All scene properties are data members, so deserialization restores them. It does not
            // run this constructor or InitializeSceneInfo.
            InitializeSceneInfo(sceneId);
        }
        #endregion

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="sceneId">シーンID</param>
        public void InitializeSceneInfo(byte sceneId)
        {
            // シーンIDをセット
            SceneId = (SCENE_ID)sceneId;
            // パラメータの初期化
            IsIllumiSensorOn = false;                   //照度センサのON/OF
            // The generic defaults are assigned first. The switch below overrides only the target
            // illuminance and the two target rates, so every other member keeps these values for
            // every scene.
            IsTargetModeIllumiLevel = false;            //目標照度設定モード: 照度あり
            TargetIllumiLevel = 1000;                   //目標照度:10(lx)
            // 200 half-percent steps is 100%.
            TargetDimmRate1Half = 200;                  //目標調光率1/2(%)
            TargetDimmRate2Half = 200;                  //目標調光率2/2(%)
            MaxDimmingRateHalf = 200;                   //最大調光率上限1/2(%)
            // 50 half-percent steps is a lower limit of 25%.
            MinDimmingRateHalf = 50;                    //最小調光率下限1/2(%)
            // Up to 180 the fade time is in seconds, so 5 means a five-second fade in and out.
            FadeinTime = 5;                             //フェードイン:1/5(秒)
            FadeoutTime = 5;                            //フェードアウト:1/5(秒)
            // A literal 0 converts implicitly to any enum, so this selects whichever
            // HUMAN_SENSOR_MODE member has the value 0.
            HumanSensorMode = 0;                        //人感センサ
            DimmRateDurAbsence = 50;                    //不在時調光率
            // In 10 s steps, 30 means 300 s. OffDelayTimeDeca below uses the same value and scale.
            HumanSensorHoldingTimeDeca = 30;            //人感センサ保持時間:10(s)
            // In seconds, as SetNoneFade takes it: 10 means a 10 s fade.
            FadeTimeDurAbsence = 10;                    //不在時フェード時間:1/2(s)
            OffDelayTimeDeca = 30;                      //最終検知後消灯(OFF)時間:10(s)
            ColorTemparature = 5000;                    //色温度:10(K)

            // There is no default branch. Any other SceneId, including an undefined value cast
            // from the byte argument, keeps the generic 1000, 200 and 200 set above, which are the
            // same as NORMAL and SCENE_5.
            switch (SceneId)
            {
                case SCENE_ID.NORMAL:
                    TargetIllumiLevel = 1000;
                    TargetDimmRate1Half = 200;
                    TargetDimmRate2Half = 200;
                    break;
                // Across SCENE_1 to SCENE_5, the target illuminance is always five times the
                // half-percent rate. 10, 50, 100, 150 and 200 give 50, 250, 500, 750 and 1000, and
                // the rates are 5%, 25%, 50%, 75% and 100%.
                case SCENE_ID.SCENE_1:
                    TargetIllumiLevel = 50;
                    TargetDimmRate1Half = 10;
                    TargetDimmRate2Half = 10;
                    break;
                case SCENE_ID.SCENE_2:
                    TargetIllumiLevel = 250;
                    TargetDimmRate1Half = 50;
                    TargetDimmRate2Half = 50;
                    break;
                case SCENE_ID.SCENE_3:
                    TargetIllumiLevel = 500;
                    TargetDimmRate1Half = 100;
                    TargetDimmRate2Half = 100;
                    break;
                case SCENE_ID.SCENE_4:
                    TargetIllumiLevel = 750;
                    TargetDimmRate1Half = 150;
                    TargetDimmRate2Half = 150;
                    break;
                case SCENE_ID.SCENE_5:
                    TargetIllumiLevel = 1000;
                    TargetDimmRate1Half = 200;
                    TargetDimmRate2Half = 200;
                    break;
                // Both off scenes zero all three targets and keep every other generic default.
                case SCENE_ID.SCENE_6:
                case SCENE_ID.MANUAL:
                    TargetIllumiLevel = 0;
                    TargetDimmRate1Half = 0;
                    TargetDimmRate2Half = 0;
                    break;
            }
        }

        /// <summary>
        /// SceneInfoのコピーを作成
        /// </summary>
        /// <returns>SceneInfo</returns>
        public SceneInfo GetClone()
        {
            // Every field, SceneId included, is a value type, so this shallow copy shares nothing
            // with the source.
            return this.MemberwiseClone() as SceneInfo;
        }
    }
}
