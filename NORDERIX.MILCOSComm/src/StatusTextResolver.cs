/*
 * Returns the project's string resource for circuit numbers 1 to 4, and an empty string for any
 * other number.
 */
namespace NORDERIX.MILCOSComm
{
    /// <summary>
    /// メッセージ用の文字列を返すクラス
    /// </summary>
    internal static class StatusTextResolver
    {
        /// <summary>
        /// 回路Noの文字列を返す
        /// </summary>
        /// <param name="circuitNo">回路No</param>
        /// <returns>回路nのCIRCUITn_TEXT_W_BR、該当しない場合は空文字列</returns>
        internal static string GetCircuitNoText(byte circuitNo)
        {
            switch (circuitNo)
            {
                case 1:
                    return Properties.Resources.CIRCUIT1_TEXT_W_BR;
                case 2:
                    return Properties.Resources.CIRCUIT2_TEXT_W_BR;
                case 3:
                    return Properties.Resources.CIRCUIT3_TEXT_W_BR;
                case 4:
                    return Properties.Resources.CIRCUIT4_TEXT_W_BR;
                // Circuit 0 and every value from 5 to 255 fall here, so an out-of-range number
                // gives empty text, not an exception.
                default:
                    return string.Empty;
            }
        }
    }
}
