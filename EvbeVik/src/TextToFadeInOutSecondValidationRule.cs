using EvbeVik.Properties;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace EvbeVik
{
    internal class TextToFadeInOutSecondValidationRule : ValidationRule
    {
        public ushort LocalMax { get; set; }
        public ushort Max { get; set; }

        /// <summary>
        /// A fade time in seconds: any second from 0 to 180, and above that whole minutes up to
        /// 78 minutes (4680 s), the steps the controller keeps.
        /// </summary>
        public TextToFadeInOutSecondValidationRule()
        {
            LocalMax = CommonDef.FADE_INOUT_SECOND_LOCAL_MAX;
            Max = CommonDef.FADE_INOUT_SECOND_MAX;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string strValue = value as string;

            if (!(value is string))
            {
                throw new ArgumentNullException();
            }

            ushort result = 0;

            // Above LocalMax only multiples of 60 pass. For example, 150 and 240 pass, and 190
            // fails.
            if (!ushort.TryParse(strValue, out result) || result > Max || (result > LocalMax && (result % CommonDef.SECONDS_PER_MINUTE != 0)))
            {
                string message = string.Format(Resources.VALIDATION_FADEINOUT_TEXT, LocalMax, Max);
                return new ValidationResult(false, message);
            }
            return new ValidationResult(true, null);
        }
    }
}
