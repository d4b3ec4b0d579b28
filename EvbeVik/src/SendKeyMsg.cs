namespace EvbeVik
{
    /// <summary>
    /// The virtual-key codes the on-screen keypad sends through keybd_event. The digits are
    /// NUM_0_KEY plus the digit and the letters A plus their distance from 'A', so both runs
    /// must stay consecutive, as the Windows codes are.
    /// </summary>
    enum SendKeyMsg : int
    {
        /// <summary>VK_BACK</summary>
        BS = 0x08,
        /// <summary>VK_SHIFT</summary>
        SHIFT = 0x10,
        /// <summary>VK_DELETE</summary>
        DELETE = 0x2E,
        /// <summary>'A' (the letters run to 'Z' = 0x5A)</summary>
        A = 0x41,
        /// <summary>VK_NUMPAD0 (the digits run to VK_NUMPAD9 = 0x69)</summary>
        NUM_0_KEY = 0x60,
        /// <summary>VK_SUBTRACT</summary>
        SUBTRACT_KEY = 0x6D,
        /// <summary>VK_DECIMAL</summary>
        DECIMAL_KEY = 0x6E,
    }
}
