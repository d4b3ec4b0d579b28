namespace EvbeVik
{
    /// <summary>
    /// Scene numbers the easy-setting wizard uses.
    /// </summary>
    static class SLE
    {
        /// <summary>
        /// The first scene the wizard sends. Scene 0 is the normal lighting scene, which the
        /// wizard leaves as it is.
        /// </summary>
        public const byte NAVI_SCENE_1 = 1;
    }
}
