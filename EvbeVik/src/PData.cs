namespace EvbeVik
{
    /// <summary>
    /// The property names the Info classes pass to SetProperty, so that PropertyChanged names the
    /// property that changed. Each value equals its property's name; keep the two in step when
    /// renaming.
    /// </summary>
    static class PData
    {
        #region SceneInfo
        /// <summary>
        /// Each constant is passed as the name argument of SetProperty or RaisePropertyChanged.
        /// Listeners compare it with the property name exactly, case included. A typo here still
        /// compiles, and the notice then names a property that does not exist.
        /// </summary>
        public const string IsIllumiSensorOn = "IsIllumiSensorOn";
        public const string IsTargetModeIllumiLevel = "IsTargetModeIllumiLevel";
        public const string TargetIllumiLevel = "TargetIllumiLevel";
        public const string TargetDimmRate1Half = "TargetDimmRate1Half";
        public const string TargetDimmRate2Half = "TargetDimmRate2Half";
        public const string MaxDimmingRateHalf = "MaxDimmingRateHalf";
        public const string MinDimmingRateHalf = "MinDimmingRateHalf";
        /// <summary>
        /// FadeinTime names the stored byte and FadeInTime names the value in seconds. They differ
        /// only in the case of one letter, so both must be kept as they are.
        /// </summary>
        public const string FadeinTime = "FadeinTime";
        public const string FadeoutTime = "FadeoutTime";
        public const string HumanSensorMode = "HumanSensorMode";
        public const string DimmRateDurAbsence = "DimmRateDurAbsence";
        /// <summary>
        /// The Half and Deca names belong to the stored values. The same names without the suffix,
        /// further down, belong to the converted properties.
        /// </summary>
        public const string HumanSensorHoldingTimeDeca = "HumanSensorHoldingTimeDeca";
        public const string FadeTimeDurAbsence = "FadeTimeDurAbsence";
        public const string OffDelayTimeDeca = "OffDelayTimeDeca";
        public const string ColorTemparature = "ColorTemparature";
        /// <summary>
        /// From here to OffDelayTime, the names belong to properties that have no field of their
        /// own. SceneInfo raises each one from the setter of the stored value behind it, only when
        /// that value changes.
        /// </summary>
        public const string TargetDimmingRate1 = "TargetDimmingRate1";
        public const string TargetDimmingRate2 = "TargetDimmingRate2";
        public const string MaxDimmingRate = "MaxDimmingRate";
        public const string MinDimmingRate = "MinDimmingRate";
        public const string FadeInTime = "FadeInTime";
        public const string FadeInTimeMinute = "FadeInTimeMinute";
        public const string FadeOutTime = "FadeOutTime";
        public const string FadeOutTimeMinute = "FadeOutTimeMinute";
        /// <summary>
        /// NoneDimmingRate is raised from the DimmRateDurAbsence setter, although the two names
        /// share no part.
        /// </summary>
        public const string NoneDimmingRate = "NoneDimmingRate";
        public const string HumanSensorHoldingTime = "HumanSensorHoldingTime";
        public const string OffDelayTime = "OffDelayTime";
        #endregion

        #region OperationInfo
        /// <summary>
        /// These names come in the same pairs, with and without a Half or Deca suffix, as the
        /// SceneInfo ones.
        /// </summary>
        public const string DimmingOutputMode = "DimmingOutputMode";
        public const string IsInitialIllumiCorrectionOn1 = "IsInitialIllumiCorrectionOn1";
        public const string IsInitialIllumiCorrectionOn2 = "IsInitialIllumiCorrectionOn2";
        public const string IniIllumiCorrectionDimmingRateHalf = "IniIllumiCorrectionDimmingRateHalf";
        public const string IniIllumiCorrectionDimmingRate = "IniIllumiCorrectionDimmingRate";
        public const string IniIllumiCorrectionPeriodDeca = "IniIllumiCorrectionPeriodDeca";
        public const string IniIllumiCorrectionPeriod = "IniIllumiCorrectionPeriod";
        public const string ElapsedOperatingTime1Deca = "ElapsedOperatingTime1Deca";
        public const string ElapsedOperatingTime1 = "ElapsedOperatingTime1";
        public const string ElapsedOperatingTime2Deca = "ElapsedOperatingTime2Deca";
        public const string ElapsedOperatingTime2 = "ElapsedOperatingTime2";
        public const string BalanceRate = "BalanceRate";
        public const string WhiteColorTemp = "WhiteColorTemp";
        public const string WhiteLuminousFlux = "WhiteLuminousFlux";
        public const string IncanColorTemp = "IncanColorTemp";
        public const string IncanLuminousFlux = "IncanLuminousFlux";
        public const string IllumiVariation1Deca = "IllumiVariation1Deca";
        public const string IllumiVariation1 = "IllumiVariation1";
        public const string IllumiVariation2Deca = "IllumiVariation2Deca";
        public const string IllumiVariation2 = "IllumiVariation2";
        public const string InitialIlluminationLevel = "InitialIlluminationLevel";
        public const string IsSensitivitySettingModeSimple = "IsSensitivitySettingModeSimple";
        public const string MeasuredIllumi = "MeasuredIllumi";
        public const string Chattering = "Chattering";
        public const string HumanSensorOffsetCenter = "HumanSensorOffsetCenter";
        public const string HumanSensorOffsetWidth = "HumanSensorOffsetWidth";
        public const string HumanSensorCondPulseWidthDeca = "HumanSensorCondPulseWidthDeca";
        public const string HumanSensorCondPulseWidth = "HumanSensorCondPulseWidth";
        public const string HumanSensorCondNumberDetected = "HumanSensorCondNumberDetected";
        public const string UnlightingIllumi = "UnlightingIllumi";
        public const string IsContactCombination = "IsContactCombination";
        public const string ContactMode1 = "ContactMode1";
        public const string IsLogicNegative1 = "IsLogicNegative1";
        public const string VentilatorDelayTime1Deca = "VentilatorDelayTime1Deca";
        public const string VentilatorDelayTime1 = "VentilatorDelayTime1";
        public const string ContactMode2 = "ContactMode2";
        public const string IsLogicNegative2 = "IsLogicNegative2";
        public const string VentilatorDelayTime2Deca = "VentilatorDelayTime2Deca";
        public const string VentilatorDelayTime2 = "VentilatorDelayTime2";
        public const string ContactModeCombi = "ContactModeCombi";
        public const string IsContactModeInputOutput = "IsContactModeInputOutput";
        public const string IsLogicNegativeCombi = "IsLogicNegativeCombi";
        public const string RatedPower1 = "RatedPower1";
        public const string RatedPower2 = "RatedPower2";
        public const string IsPowerRestoreModeAuto = "IsPowerRestoreModeAuto";
        public const string IsPWMFreq100Hz = "IsPWMFreq100Hz";
        public const string DimmSignalDutyHalf = "DimmSignalDutyHalf";
        public const string DimmSignalDuty = "DimmSignalDuty";
        public const string DaylightCorrection = "DaylightCorrection";
        public const string ControllerDateTime = "ControllerDateTime";
        public const string TimeCorrection = "TimeCorrection";
        public const string AddressNo = "AddressNo";
        public const string GroupNo = "GroupNo";
        public const string IsAlertDisplayOn = "IsAlertDisplayOn";
        public const string IsBuzzerOn = "IsBuzzerOn";
        public const string ErrorStatuses = "ErrorStatuses";
        public const string IllumiSensorGain = "IllumiSensorGain";
        public const string IllumiSensorValue = "IllumiSensorValue";
        #endregion

        #region CurrentInfo
        public const string CurrentSceneId = "CurrentSceneId";
        public const string CurrentRunningMode = "CurrentRunningMode";
        public const string CurrentDimmer1Half = "CurrentDimmer1Half";
        public const string CurrentDimmer2Half = "CurrentDimmer2Half";
        public const string CurrentColorTemp = "CurrentColorTemp";
        public const string CurrentPower1 = "CurrentPower1";
        public const string CurrentPower2 = "CurrentPower2";
        #endregion
    }
}
