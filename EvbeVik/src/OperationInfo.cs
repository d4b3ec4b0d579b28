using System;
using System.Runtime.Serialization;
using static NORDERIX.MILCOSComm.LightingControl;

namespace EvbeVik
{
    /// <summary>
    /// 操作情報クラス
    /// </summary>
    [DataContract]
    sealed class OperationInfo : InfoBaseClass
    {
        #region データメンバ
        /// <summary>
        /// 調光出力モード
        /// </summary>
        DIMMER_OUTPUT_MODE _dimmingOutputMode;

        /// <summary>
        /// 初期照度補正 仮設定中フラグ1
        /// </summary>
        bool _isInitialIllumiCorrectionOn1;

        /// <summary>
        /// 初期照度補正 仮設定中フラグ2
        /// </summary>
        bool _isInitialIllumiCorrectionOn2;

        /// <summary>
        /// 初期照度補正調光率:1/2(%)
        /// </summary>
        byte _byIniIllumiCorrectionDimmingRateHalf;

        /// <summary>
        /// 初期照度補正時間:10(s)
        /// </summary>
        ushort _usIniIllumiCorrectionPeriodDeca;

        /// <summary>
        /// 経過動作時間1:10(h)
        /// </summary>
        ushort _usElapsedOperatingTime1Deca;

        /// <summary>
        /// 経過動作時間2:10(h)
        /// </summary>
        ushort _usElapsedOperatingTime2Deca;

        /// <summary>
        /// 調光バランス比
        /// </summary>
        byte _byBalanceRate;

        /// <summary>
        /// 色温度(白色光):10(K)
        /// </summary>
        ushort _usWhiteColorTemp;

        /// <summary>
        /// 初期光束(白色光):10(lm)
        /// </summary>
        ushort _usWhiteLuminousFlux;

        /// <summary>
        /// 色温度(電球照明):10(K)
        /// </summary>
        ushort _usIncanColorTemp;

        /// <summary>
        /// 初期光束(電球照明):10(lm)
        /// </summary>
        ushort _usIncanLuminousFlux;

        /// <summary>
        /// 光束変動率1:1(%)
        /// </summary>
        byte _byIllumiVariation1Deca;

        /// <summary>
        /// 光束変動率2:1(%)
        /// </summary>
        byte _byIllumiVariation2Deca;

        /// <summary>
        /// 初期照度:10(lx)
        /// </summary>
        ushort _usInitialIlluminationLevel;

        /// <summary>
        /// 感度設定モード: 簡易
        /// </summary>
        bool _isSensitivitySettingModeSimple;

        /// <summary>
        /// 測定照度
        /// </summary>
        ushort _usMeasuredIllumi;

        /// <summary>
        /// チャタリング:10(%)
        /// </summary>
        byte _byChattering;

        /// <summary>
        /// 人感センサ条件値  検出比率中心:1(%)
        /// </summary>
        byte _byHumanSensorOffsetCenter;

        /// <summary>
        /// 人感センサ条件値  検出比率幅:1(%)
        /// </summary>
        byte _byHumanSensorOffsetWidth;

        /// <summary>
        /// 人感センサ条件値  パルス幅:10(ms)
        /// </summary>
        byte _byHumanSensoCondPulseWidthDeca;

        /// <summary>
        /// 人感センサ条件値  検出回数:1(回)
        /// </summary>
        byte _byHumanSensoCondNumberDetected;

        /// <summary>
        /// 消灯照度:1(lx)
        /// </summary>
        ushort _usUnlightingIllumi;

        /// <summary>
        /// 密接点組合せ設定: 組合せあり
        /// </summary>
        bool _isContactCombination;
        /// <summary>
        /// 密接点モード1
        /// </summary>
        CONTACT_MODE _contactMode1;

        /// <summary>
        /// 接点1のオープン、ショートフラグ
        /// true: オープン、false: ショート
        /// </summary>
        bool _isLogicNegative1;

        /// <summary>
        /// 換気扇遅延ON/OFF時間1:10s
        /// </summary>
        byte _byVentilatorDelayTime1Deca;

        /// <summary>
        /// 密接点モード2
        /// </summary>
        CONTACT_MODE _contactMode2;

        /// <summary>
        /// 接点2のオープン、ショートフラグ
        /// true: オープン、false: ショート
        /// </summary>
        bool _isLogicNegative2;

        /// <summary>
        /// 換気扇遅延ON/OFF時間2:10s
        /// </summary>
        byte _byVentilatorDelayTime2Deca;

        /// <summary>
        /// 密接点モード(組合せ用)
        /// </summary>
        CONTACT_MODE _contactModeCombi;

        /// <summary>
        /// 接点(組み合わせ用)のオープン、ショートフラグ
        /// true: オープン、false: ショート
        /// </summary>
        bool _isLogicNegativeCombi;

        /// <summary>
        /// 定格消費電力1
        /// </summary>
        ushort _usRatedPower1;

        /// <summary>
        /// 定格消費電力2
        /// </summary>
        ushort _usRatedPower2;

        /// <summary>
        /// 停電記憶モード: 自動
        /// </summary>
        bool _isPowerRestoreModeAuto;

        /// <summary>
        /// PWM周波数: 100Hz
        /// </summary>
        bool _isPWMFreq100Hz;

        /// <summary>
        /// 調光信号デューティー比
        /// </summary>
        byte _byDimmSignalDutyHalf;

        /// <summary>
        /// 微調補正:1(%)
        /// </summary>
        byte _byDaylightCorrection;

        /// <summary>
        /// コントローラー日時
        /// </summary>
        DateTime _dtControllerDateTime;

        /// <summary>
        /// 時間補正
        /// </summary>
        sbyte _sbyTimeCorrection;

        /// <summary>
        /// アドレス
        /// </summary>
        byte _byAddressNo;

        /// <summary>
        /// グループ
        /// </summary>
        byte _byGroupNo;

        /// <summary>
        /// 警報表示のON/OFF
        /// </summary>
        bool _isAlertDisplayOn;

        /// <summary>
        /// ブザーのON/OFF
        /// </summary>
        bool _isBuzzerOn;

        /// <summary>
        /// 内部エラー
        /// </summary>
        ERROR_STATUS _errorStatuses;

        /// <summary>
        /// 照度センサーのゲイン値
        /// </summary>
        byte _byIllumiSensorGain;

        /// <summary>
        /// 照度センサーの計測値
        /// </summary>
        byte _byIllumiSensorValue;
        #endregion

        #region 列挙子
        /// <summary>
        /// 調光出力モード
        /// </summary>
        [DataMember]
        public DIMMER_OUTPUT_MODE DimmingOutputMode
        {
            // Every setter in this class writes its field through SetProperty with a PData key of
            // its own. A new property needs its own key, and any assignment that should go through
            // SetProperty must use the property, not the field.
            get { return _dimmingOutputMode; }
            set { SetProperty(ref _dimmingOutputMode, value, PData.DimmingOutputMode); }
        }

        /// <summary>
        /// 初期照度補正 仮設定中フラグ1
        /// </summary>
        [DataMember]
        public bool IsInitialIllumiCorrectionOn1
        {
            get { return _isInitialIllumiCorrectionOn1; }
            set { SetProperty(ref _isInitialIllumiCorrectionOn1, value, PData.IsInitialIllumiCorrectionOn1); }
        }

        /// <summary>
        /// 初期照度補正 仮設定中フラグ2
        /// </summary>
        [DataMember]
        public bool IsInitialIllumiCorrectionOn2
        {
            get { return _isInitialIllumiCorrectionOn2; }
            set { SetProperty(ref _isInitialIllumiCorrectionOn2, value, PData.IsInitialIllumiCorrectionOn2); }
        }

        /// <summary>
        /// 初期照度補正調光率:1/2(%)
        /// </summary>
        [DataMember]
        public byte IniIllumiCorrectionDimmingRateHalf
        {
            get { return _byIniIllumiCorrectionDimmingRateHalf; }
            set
            {
                if (SetProperty(ref _byIniIllumiCorrectionDimmingRateHalf, value, PData.IniIllumiCorrectionDimmingRateHalf))
                {
                    RaisePropertyChanged(PData.IniIllumiCorrectionDimmingRate);
                }
            }
        }

        /// <summary>
        /// 初期照度補正調光率(%): IniIllumiCorrectionDimmingRateHalf in whole percent
        /// </summary>
        public byte IniIllumiCorrectionDimmingRate
        {
            get { return (byte)(IniIllumiCorrectionDimmingRateHalf / 2); }
            set { IniIllumiCorrectionDimmingRateHalf = (byte)(value * 2); }
        }

        /// <summary>
        /// 初期照度補正時間:10(s)
        /// </summary>
        [DataMember]
        public ushort IniIllumiCorrectionPeriodDeca
        {
            get { return _usIniIllumiCorrectionPeriodDeca; }
            set
            {
                if (SetProperty(ref _usIniIllumiCorrectionPeriodDeca, value, PData.IniIllumiCorrectionPeriodDeca))
                {
                    RaisePropertyChanged(PData.IniIllumiCorrectionPeriod);
                }
            }
        }

        /// <summary>
        /// 初期照度補正時間(s): IniIllumiCorrectionPeriodDeca in seconds
        /// </summary>
        public uint IniIllumiCorrectionPeriod
        {
            get { return (uint)(IniIllumiCorrectionPeriodDeca * 10); }
            set { IniIllumiCorrectionPeriodDeca = (ushort)(value / 10); }
        }

        /// <summary>
        /// 経過動作時間1:10(h)
        /// </summary>
        public ushort ElapsedOperatingTime1Deca
        {
            // This property has no [DataMember], so DataContractSerializer does not write it. That
            // serializer does not run constructors, so after deserialization this reads as zero
            // until something sets it. The same holds for ElapsedOperatingTime2Deca.
            get { return _usElapsedOperatingTime1Deca; }
            set
            {
                if (SetProperty(ref _usElapsedOperatingTime1Deca, value, PData.ElapsedOperatingTime1Deca))
                {
                    RaisePropertyChanged(PData.ElapsedOperatingTime1);
                }
            }
        }

        /// <summary>
        /// 経過動作時間1(h): ElapsedOperatingTime1Deca in hours
        /// </summary>
        public uint ElapsedOperatingTime1
        {
            get { return (uint)(ElapsedOperatingTime1Deca * 10); }
            set { ElapsedOperatingTime1Deca = (ushort)(value / 10); }
        }

        /// <summary>
        /// 経過動作時間2:10(h)
        /// </summary>
        public ushort ElapsedOperatingTime2Deca
        {
            get { return _usElapsedOperatingTime2Deca; }
            set
            {
                if (SetProperty(ref _usElapsedOperatingTime2Deca, value, PData.ElapsedOperatingTime2Deca))
                {
                    RaisePropertyChanged(PData.ElapsedOperatingTime2);
                }
            }
        }

        /// <summary>
        /// 経過動作時間2(h): ElapsedOperatingTime2Deca in hours
        /// </summary>
        public uint ElapsedOperatingTime2
        {
            get { return (uint)(ElapsedOperatingTime2Deca * 10); }
            set { ElapsedOperatingTime2Deca = (ushort)(value / 10); }
        }

        /// <summary>
        /// 調光バランス比
        /// </summary>
        [DataMember]
        public byte BalanceRate
        {
            get { return _byBalanceRate; }
            set { SetProperty(ref _byBalanceRate, value, PData.BalanceRate); }
        }

        /// <summary>
        /// 色温度(白色光):10(K)
        /// </summary>
        [DataMember]
        public ushort WhiteColorTemp
        {
            get { return _usWhiteColorTemp; }
            set { SetProperty(ref _usWhiteColorTemp, value, PData.WhiteColorTemp); }
        }

        /// <summary>
        /// 初期光束(白色光):10(lm)
        /// </summary>
        [DataMember]
        public ushort WhiteLuminousFlux
        {
            get { return _usWhiteLuminousFlux; }
            set { SetProperty(ref _usWhiteLuminousFlux, value, PData.WhiteLuminousFlux); }
        }

        /// <summary>
        /// 色温度(電球照明):10(K)
        /// </summary>
        [DataMember]
        public ushort IncanColorTemp
        {
            get { return _usIncanColorTemp; }
            set { SetProperty(ref _usIncanColorTemp, value, PData.IncanColorTemp); }
        }

        /// <summary>
        /// 初期光束(電球照明):10(lm)
        /// </summary>
        [DataMember]
        public ushort IncanLuminousFlux
        {
            get { return _usIncanLuminousFlux; }
            set { SetProperty(ref _usIncanLuminousFlux, value, PData.IncanLuminousFlux); }
        }

        /// <summary>
        /// 光束変動率1:1(%)
        /// </summary>
        [DataMember]
        public byte IllumiVariation1Deca
        {
            get { return _byIllumiVariation1Deca; }
            set
            {
                if (SetProperty(ref _byIllumiVariation1Deca, value, PData.IllumiVariation1Deca))
                {
                    RaisePropertyChanged(PData.IllumiVariation1);
                }
            }
        }

        /// <summary>
        /// 光束変動率1: IllumiVariation1Deca in the unit the page shows (ten times the raw value)
        /// </summary>
        public ushort IllumiVariation1
        {
            get { return (ushort)(IllumiVariation1Deca * 10); }
            set { IllumiVariation1Deca = (byte)(value / 10); }
        }

        /// <summary>
        /// 光束変動率2:1(%)
        /// </summary>
        [DataMember]
        public byte IllumiVariation2Deca
        {
            get { return _byIllumiVariation2Deca; }
            set
            {
                if (SetProperty(ref _byIllumiVariation2Deca, value, PData.IllumiVariation2Deca))
                {
                    RaisePropertyChanged(PData.IllumiVariation2);
                }
            }
        }

        /// <summary>
        /// 光束変動率2: IllumiVariation2Deca in the unit the page shows (ten times the raw value)
        /// </summary>
        public ushort IllumiVariation2
        {
            get { return (ushort)(IllumiVariation2Deca * 10); }
            set { IllumiVariation2Deca = (byte)(value / 10); }
        }

        /// <summary>
        /// 初期照度:10(lx)
        /// </summary>
        [DataMember]
        public ushort InitialIlluminationLevel
        {
            get { return _usInitialIlluminationLevel; }
            set { SetProperty(ref _usInitialIlluminationLevel, value, PData.InitialIlluminationLevel); }
        }

        /// <summary>
        /// 感度設定モード: 簡易
        /// </summary>
        [DataMember]
        public bool IsSensitivitySettingModeSimple
        {
            get { return _isSensitivitySettingModeSimple; }
            set { SetProperty(ref _isSensitivitySettingModeSimple, value, PData.IsSensitivitySettingModeSimple); }
        }

        /// <summary>
        /// 測定照度
        /// </summary>
        public ushort MeasuredIllumi
        {
            // This property has no [DataMember], so it is not serialized and comes back as zero
            // after deserialization.
            get { return _usMeasuredIllumi; }
            set { SetProperty(ref _usMeasuredIllumi, value, PData.MeasuredIllumi); }
        }

        /// <summary>
        /// チャタリング:10(%)
        /// </summary>
        [DataMember]
        public byte Chattering
        {
            get { return _byChattering; }
            set { SetProperty(ref _byChattering, value, PData.Chattering); }
        }

        /// <summary>
        /// 人感センサ条件値  検出比率中心:1(%)
        /// </summary>
        [DataMember]
        public byte HumanSensorOffsetCenter
        {
            get { return _byHumanSensorOffsetCenter; }
            set { SetProperty(ref _byHumanSensorOffsetCenter, value, PData.HumanSensorOffsetCenter); }
        }

        /// <summary>
        /// 人感センサ条件値  検出比率幅:1(%)
        /// </summary>
        [DataMember]
        public byte HumanSensorOffsetWidth
        {
            get { return _byHumanSensorOffsetWidth; }
            set { SetProperty(ref _byHumanSensorOffsetWidth, value, PData.HumanSensorOffsetWidth); }
        }

        /// <summary>
        /// 人感センサ条件値  パルス幅:10(ms)
        /// </summary>
        [DataMember]
        public byte HumanSensorCondPulseWidthDeca
        {
            get { return _byHumanSensoCondPulseWidthDeca; }
            set
            {
                if (SetProperty(ref _byHumanSensoCondPulseWidthDeca, value, PData.HumanSensorCondPulseWidthDeca))
                {
                    RaisePropertyChanged(PData.HumanSensorCondPulseWidth);
                }
            }
        }

        /// <summary>
        /// 人感センサ条件値  パルス幅(ms): HumanSensorCondPulseWidthDeca in milliseconds
        /// </summary>
        public ushort HumanSensorCondPulseWidth
        {
            get { return (ushort)(HumanSensorCondPulseWidthDeca * 10); }
            set { HumanSensorCondPulseWidthDeca = (byte)(value / 10); }
        }

        /// <summary>
        /// 人感センサ条件値  検出回数:1(回)
        /// </summary>
        [DataMember]
        public byte HumanSensorCondNumberDetected
        {
            get { return _byHumanSensoCondNumberDetected; }
            set { SetProperty(ref _byHumanSensoCondNumberDetected, value, PData.HumanSensorCondNumberDetected); }
        }

        /// <summary>
        /// 消灯照度:1(lx)
        /// </summary>
        [DataMember]
        public ushort UnlightingIllumi
        {
            get { return _usUnlightingIllumi; }
            set { SetProperty(ref _usUnlightingIllumi, value, PData.UnlightingIllumi); }
        }

        /// <summary>
        /// 密接点組合せ設定: 組合せあり
        /// </summary>
        [DataMember]
        public bool IsContactCombination
        {
            get { return _isContactCombination; }
            set { SetProperty(ref _isContactCombination, value, PData.IsContactCombination); }
        }

        /// <summary>
        /// 密接点モード1
        /// </summary>
        [DataMember]
        public CONTACT_MODE ContactMode1
        {
            get { return _contactMode1; }
            set { SetProperty(ref _contactMode1, value, PData.ContactMode1); }
        }

        /// <summary>
        /// 接点のオープン、ショートフラグ
        /// true: オープン、false: ショート
        /// </summary>
        [DataMember]
        public bool IsLogicNegative1
        {
            get { return _isLogicNegative1; }
            set { SetProperty(ref _isLogicNegative1, value, PData.IsLogicNegative1); }
        }

        /// <summary>
        /// 換気扇遅延ON/OFF時間1:10s
        /// </summary>
        [DataMember]
        public byte VentilatorDelayTime1Deca
        {
            get { return _byVentilatorDelayTime1Deca; }
            set
            {
                if (SetProperty(ref _byVentilatorDelayTime1Deca, value, PData.VentilatorDelayTime1Deca))
                {
                    RaisePropertyChanged(PData.VentilatorDelayTime1);
                }
            }
        }

        /// <summary>
        /// 換気扇遅延ON/OFF時間1(s): VentilatorDelayTime1Deca in seconds
        /// </summary>
        public ushort VentilatorDelayTime1
        {
            get { return (ushort)(VentilatorDelayTime1Deca * 10); }
            set { VentilatorDelayTime1Deca = (byte)(value / 10); }
        }

        /// <summary>
        /// 密接点モード2
        /// </summary>
        [DataMember]
        public CONTACT_MODE ContactMode2
        {
            get { return _contactMode2; }
            set { SetProperty(ref _contactMode2, value, PData.ContactMode2); }
        }

        /// <summary>
        /// 接点のオープン、ショートフラグ
        /// true: オープン、false: ショート
        /// </summary>
        [DataMember]
        public bool IsLogicNegative2
        {
            get { return _isLogicNegative2; }
            set { SetProperty(ref _isLogicNegative2, value, PData.IsLogicNegative2); }
        }

        /// <summary>
        /// 換気扇遅延ON/OFF時間2:10s
        /// </summary>
        [DataMember]
        public byte VentilatorDelayTime2Deca
        {
            get { return _byVentilatorDelayTime2Deca; }
            set
            {
                if (SetProperty(ref _byVentilatorDelayTime2Deca, value, PData.VentilatorDelayTime2Deca))
                {
                    RaisePropertyChanged(PData.VentilatorDelayTime2);
                }
            }
        }

        /// <summary>
        /// 換気扇遅延ON/OFF時間2(s): VentilatorDelayTime2Deca in seconds
        /// </summary>
        public ushort VentilatorDelayTime2
        {
            get { return (ushort)(VentilatorDelayTime2Deca * 10); }
            set { VentilatorDelayTime2Deca = (byte)(value / 10); }
        }

        /// <summary>
        /// 密接点モード(組合せ用)
        /// </summary>
        [DataMember]
        public CONTACT_MODE ContactModeCombi
        {
            get { return _contactModeCombi; }
            set
            {
                if (SetProperty(ref _contactModeCombi, value, PData.ContactModeCombi))
                {
                    RaisePropertyChanged(PData.IsContactModeInputOutput);
                }
            }
        }

        /// <summary>
        /// 密接点モード(組合せ用): 出力(true)、入力(false)
        /// </summary>
        public bool IsContactModeInputOutput
        {
            // The page's input/output toggle. Output is OR_DIMM_0_LINE_OFF_1, the mode the
            // contact truth table treats as output; input is IN_SCENE.
            get { return ContactModeCombi == CONTACT_MODE.OR_DIMM_0_LINE_OFF_1; }
            set { ContactModeCombi = value ? CONTACT_MODE.OR_DIMM_0_LINE_OFF_1 : CONTACT_MODE.IN_SCENE; }
        }

        /// <summary>
        /// 接点のオープン、ショートフラグ
        /// true: オープン、false: ショート
        /// </summary>
        [DataMember]
        public bool IsLogicNegativeCombi
        {
            get { return _isLogicNegativeCombi; }
            set { SetProperty(ref _isLogicNegativeCombi, value, PData.IsLogicNegativeCombi); }
        }

        /// <summary>
        /// 定格消費電力1
        /// </summary>
        [DataMember]
        public ushort RatedPower1
        {
            get { return _usRatedPower1; }
            set { SetProperty(ref _usRatedPower1, value, PData.RatedPower1); }
        }

        /// <summary>
        /// 定格消費電力2
        /// </summary>
        [DataMember]
        public ushort RatedPower2
        {
            get { return _usRatedPower2; }
            set { SetProperty(ref _usRatedPower2, value, PData.RatedPower2); }
        }

        /// <summary>
        /// 停電記憶モード: 自動
        /// </summary>
        [DataMember]
        public bool IsPowerRestoreModeAuto
        {
            get { return _isPowerRestoreModeAuto; }
            set { SetProperty(ref _isPowerRestoreModeAuto, value, PData.IsPowerRestoreModeAuto); }
        }

        /// <summary>
        /// PWM周波数: 100Hz
        /// </summary>
        [DataMember]
        public bool IsPWMFreq100Hz
        {
            get { return _isPWMFreq100Hz; }
            set { SetProperty(ref _isPWMFreq100Hz, value, PData.IsPWMFreq100Hz); }
        }

        /// <summary>
        /// 調光信号デューティー比
        /// </summary>
        [DataMember]
        public byte DimmSignalDutyHalf
        {
            get { return _byDimmSignalDutyHalf; }
            set
            {
                if (SetProperty(ref _byDimmSignalDutyHalf, value, PData.DimmSignalDutyHalf))
                {
                    RaisePropertyChanged(PData.DimmSignalDuty);
                }
            }
        }

        /// <summary>
        /// 調光信号DUTY比率(%): DimmSignalDutyHalf in percent, in steps of 0.5
        /// </summary>
        public double DimmSignalDuty
        {
            get { return DimmSignalDutyHalf / 2.0; }
            set { DimmSignalDutyHalf = (byte)(value * 2); }
        }

        /// <summary>
        /// 微調補正:1(%)
        /// </summary>
        [DataMember]
        public byte DaylightCorrection
        {
            get { return _byDaylightCorrection; }
            set { SetProperty(ref _byDaylightCorrection, value, PData.DaylightCorrection); }
        }

        /// <summary>
        /// コントローラー日時
        /// </summary>
        public DateTime ControllerDateTime
        {
            // This property has no [DataMember], so a deserialized instance holds
            // default(DateTime) here, not the time of initialization.
            get { return _dtControllerDateTime; }
            set { SetProperty(ref _dtControllerDateTime, value, PData.ControllerDateTime); }
        }

        /// <summary>
        /// 時間補正
        /// </summary>
        [DataMember]
        public sbyte TimeCorrection
        {
            get { return _sbyTimeCorrection; }
            set { SetProperty(ref _sbyTimeCorrection, value, PData.TimeCorrection); }
        }

        /// <summary>
        /// アドレス
        /// </summary>
        public byte AddressNo
        {
            // AddressNo and GroupNo are not data members. A deserialized instance has both at
            // zero, whatever numbers were passed when the original was built.
            get { return _byAddressNo; }
            set { SetProperty(ref _byAddressNo, value, PData.AddressNo); }
        }

        /// <summary>
        /// グループ
        /// </summary>
        public byte GroupNo
        {
            get { return _byGroupNo; }
            set { SetProperty(ref _byGroupNo, value, PData.GroupNo); }
        }

        /// <summary>
        /// 警報表示のON/OFF
        /// </summary>
        [DataMember]
        public bool IsAlertDisplayOn
        {
            get { return _isAlertDisplayOn; }
            set { SetProperty(ref _isAlertDisplayOn, value, PData.IsAlertDisplayOn); }
        }

        /// <summary>
        /// ブザーのON/OFF
        /// </summary>
        [DataMember]
        public bool IsBuzzerOn
        {
            get { return _isBuzzerOn; }
            set { SetProperty(ref _isBuzzerOn, value, PData.IsBuzzerOn); }
        }

        /// <summary>
        /// 内部エラー
        /// </summary>
        public ERROR_STATUS ErrorStatuses
        {
            // ErrorStatuses, IllumiSensorGain, IllumiSensorValue, HumanSensorStatus and
            // ControllerVersion are not serialized either. In particular, ControllerVersion is
            // null after deserialization, which GetClone has to allow for.
            get { return _errorStatuses; }
            set { SetProperty(ref _errorStatuses, value, PData.ErrorStatuses); }
        }

        /// <summary>
        /// 照度センサーのゲイン値
        /// </summary>
        public byte IllumiSensorGain
        {
            get { return _byIllumiSensorGain; }
            set { SetProperty(ref _byIllumiSensorGain, value, PData.IllumiSensorGain); }
        }

        /// <summary>
        /// 照度センサーの計測値
        /// </summary>
        public byte IllumiSensorValue
        {
            get { return _byIllumiSensorValue; }
            set { SetProperty(ref _byIllumiSensorValue, value, PData.IllumiSensorValue); }
        }

        /// <summary>
        /// 人感センサ状態
        /// </summary>
        public HUMAN_SENSOR_STATUS HumanSensorStatus { get; set; }

        /// <summary>
        /// ほたる照明ver
        /// 0: メイン
        /// 1: サブ
        /// 2: 通信
        /// </summary>
        public byte[] ControllerVersion { get; set; }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public OperationInfo()
            : this(0, 0)
        {
        }

        /// <summary>
        /// 通常使用コンストラクタ
        /// </summary>
        /// <param name="controllerNo">コントローラー番号</param>
        /// <param name="groupNo">グループ番号</param>
        public OperationInfo(byte controllerNo,
                             byte groupNo)
        {
            // Construction and reset share one routine, so changing a factory default here changes
            // both new objects and InitializeOperationInfo calls on existing ones.
            InitializeOperationInfo(controllerNo, groupNo);
        }
        #endregion

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="controllerNo">コントローラー番号</param>
        /// <param name="groupNo">グループ番号</param>
        public void InitializeOperationInfo(byte controllerNo, byte groupNo)
        {
            // If any setter throws, the remaining assignments below are skipped. The properties
            // not yet reached keep the values they had before the call: zero on a new object, the
            // old settings on a reset.
            try
            {
                // 【点灯制御】2.基本設定
                DimmingOutputMode = DIMMER_OUTPUT_MODE.INDIVIDUAL;//調光出力モード

                // 【点灯制御】3.詳細設定:初期照度補正
                IsInitialIllumiCorrectionOn1 = false;//初期照度補正 仮設定中フラグ1
                IsInitialIllumiCorrectionOn2 = false;//初期照度補正 仮設定中フラグ2
                InitialIlluminationLevel = 1000;//初期照度
                IniIllumiCorrectionPeriodDeca = 4000;//初期照度補正時間:10(s)
                // The rate is in half-percent steps, so 160 means 80%.
                IniIllumiCorrectionDimmingRateHalf = 160;//初期照度補正調光率:1/2(%)

                // 【点灯制御】3.詳細設定:各モード設定
                BalanceRate = 100;//調光バランス比
                WhiteColorTemp = 5000;//色温度(白色光):10(K)
                WhiteLuminousFlux = 3400;//初期光束(白色光):10(lm)
                IncanColorTemp = 3000;//色温度(電球照明):10(K)
                IncanLuminousFlux = 2900;//初期光束(電球照明):10(lm)
                IllumiVariation1Deca = 0;//光束変動率1:1(%)
                IllumiVariation2Deca = 0;//光束変動率2:1(%)

                // 【点灯制御】3.詳細設定:人感センサ条件
                IsSensitivitySettingModeSimple = false;//感度設定モード: 簡易
                MeasuredIllumi = 0;//測定照度
                Chattering = 100;//チャタリング:10(%)
                HumanSensorOffsetCenter = 128;//人感センサ条件値  検出比率中心:1(%)
                HumanSensorOffsetWidth = 100; //人感センサ条件値  検出比率幅:1(%)
                // In the 10 ms steps noted on the property, 35 means 350 ms.
                HumanSensorCondPulseWidthDeca = 35;//人感センサ条件値  パルス幅:10(ms)
                HumanSensorCondNumberDetected = 2;//人感センサ条件値  検出回数:1(回)
                UnlightingIllumi = 0;//消灯照度:1(lx)

                // 【点灯制御】3.詳細設定:密接点記憶設定
                IsContactCombination = false;//密接点組合せ設定: 組合せあり
                // The two single contacts and the combined contact all start as OR_DIMM_0_LINE_OFF_1
                // (output) with non-inverted logic and no ventilator delay, whatever
                // IsContactCombination is later set to.
                ContactMode1 = CONTACT_MODE.OR_DIMM_0_LINE_OFF_1; //密接点モード
                IsLogicNegative1 = false;//接点1のオープン、ショートフラグ true: オープン、false: ショート
                VentilatorDelayTime1Deca = 0;//換気扇遅延ON/OFF時間1:10s

                ContactMode2 = CONTACT_MODE.OR_DIMM_0_LINE_OFF_1; //密接点モード
                IsLogicNegative2 = false;//接点2のオープン、ショートフラグ true: オープン、false: ショート
                VentilatorDelayTime2Deca = 0;//換気扇遅延ON/OFF時間2:10s

                ContactModeCombi = CONTACT_MODE.OR_DIMM_0_LINE_OFF_1; //密接点モード
                IsLogicNegativeCombi = false;//接点(組み合わせ用)のオープン、ショートフラグ true: オープン、false: ショート

                // 【点灯制御】3.詳細設定:各種設定
                RatedPower1 = 1000;//定格消費電力1
                RatedPower2 = 1000;//定格消費電力2
                IsPowerRestoreModeAuto = false;//停電記憶モード: 自動
                IsPWMFreq100Hz = false;//PWM周波数: 100Hz
                DimmSignalDutyHalf = 181;//調光信号デューティー比
                DaylightCorrection = 100;//微調補正:1(%)

                // 【日時設定】コントローラー日時
                ControllerDateTime = DateTime.Now;
                // ControllerDateTime above takes the local clock of this PC at the moment of
                // initialization. Calling InitializeOperationInfo again moves it to the new
                // current time.
                TimeCorrection = 0;//時間補正
                ElapsedOperatingTime1Deca = 0;//経過動作時間:10(h)
                ElapsedOperatingTime2Deca = 0;//経過動作時間:10(h)

                // 【共通】機器アドレス
                AddressNo = controllerNo;
                // The address and group are the only defaults taken from the caller. A reset
                // through InitializeOperationInfo overwrites them with the arguments it is given.
                GroupNo = groupNo;

                // 【共通】機器動作
                IsAlertDisplayOn = true;//警報表示のON/OFF
                IsBuzzerOn = true;//ブザーのON/OFF
                ErrorStatuses = 0;//内部エラー
                IllumiSensorGain = 3;//照度センサーのゲイン値
                IllumiSensorValue = 180;//照度センサーの計測値
                // A fresh array is created on every initialization, so a reset never writes into
                // an array that a clone or another caller may still hold.
                ControllerVersion = CreateDefaultControllerVersion();
                HumanSensorStatus = HUMAN_SENSOR_STATUS.UNKNOWN;
            }
            catch (Exception exception)
            {
                // The exception is shown to the user and not rethrown. A constructor therefore
                // still returns an object, possibly only partly initialized.
                Utility.MessageBoxShow(exception.Message, UserMessageBox.MessageKind.ERROR);
            }
        }

        /// <summary>
        /// OperationInfoのコピーを作成
        /// </summary>
        /// <returns>OperationInfo</returns>
        public OperationInfo GetClone()
        {
            // MemberwiseClone is a shallow copy. Every field except ControllerVersion is a value
            // type, so the array is the only member that would otherwise be shared between source
            // and copy.
            OperationInfo operationInfo = this.MemberwiseClone() as OperationInfo;
            // nullの場合のエラー処理
            if (ControllerVersion == null)
            {
                // A null here, for example after deserialization, is replaced on the source object
                // itself as well as on the copy. Only indexes 0 to 2 are copied below, so a
                // non-null array must hold at least three entries, and any beyond the third are
                // dropped.
                ControllerVersion = CreateDefaultControllerVersion();
            }

            // 配列のコピー
            operationInfo.ControllerVersion = new byte[3] { ControllerVersion[0], ControllerVersion[1], ControllerVersion[2] };
            return operationInfo;
        }

        /// <summary>
        /// Returns three zero entries, one for each index listed on ControllerVersion. A new array
        /// is allocated on every call, so two instances never end up sharing the default.
        /// </summary>
        private byte[] CreateDefaultControllerVersion()
        {
            try
            {
                byte[] controllerVersion = new byte[3] { 0, 0, 0 };
                return controllerVersion;
            }
            catch
            {
                throw;
            }
        }
    }
}
