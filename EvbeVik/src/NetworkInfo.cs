/*
 * Holds two byte-valued address parts, IPAddr2 and IPAddr3, each kept in a private field and
 * assigned through the inherited SetProperty helper; a new instance starts with 101 and 1.
 */
namespace EvbeVik
{
    class NetworkInfo : InfoBaseClass
    {

        #region Propertiy
        /// <summary>
        /// IPアドレス2
        /// </summary>
        private byte _ipAddr2;
        /// <summary>
        /// IPアドレス2
        /// </summary>
        public byte IPAddr2
        {
            get
            {
                return _ipAddr2;
            }
            set
            {
                // The field goes in by ref with the property name as a string literal, so keep
                // this literal matched to the property name.
                SetProperty(ref _ipAddr2, value, "IPAddr2");
            }
        }

        /// <summary>
        /// IPアドレス3
        /// </summary>
        private byte _ipAddr3;
        /// <summary>
        /// IPアドレス3
        /// </summary>
        public byte IPAddr3
        {
            get
            {
                return _ipAddr3;
            }
            set
            {
                SetProperty(ref _ipAddr3, value, "IPAddr3");
            }
        }
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public NetworkInfo()
        {
            // Defaults are assigned through the properties, not the fields, so they pass through
            // SetProperty as well.
            this.IPAddr2 = 101;
            // C# has no octal literals, so 001 is simply 1.
            this.IPAddr3 = 001;
        }

    }
}
