namespace EvbeVik
{
    /// <summary>
    /// Sizes of the values the wireless settings exchange with a controller.
    /// </summary>
    static class RULE_ID
    {
        /// <summary>
        /// システムIDのバイト数
        /// </summary>
        public const int SYSTEM_ID_SIZE = 4;
    }
}
