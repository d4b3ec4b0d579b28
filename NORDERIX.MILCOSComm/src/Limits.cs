namespace NORDERIX.MILCOSComm
{
    /// <summary>
    /// 機器の上限値
    /// </summary>
    public static class Limits
    {
        /// <summary>
        /// 1コントローラの回路数(回路Noは1～CIRCUIT_NO_MAX)
        /// </summary>
        public const int CIRCUIT_NO_MAX = 2;
    }
}
