/*
 * Accepts typed clock-correction text only when it parses as a signed byte between Min and Max,
 * and otherwise returns a failure whose message shows that range. For example "-12" passes, while
 * "64" fails the range test.
 */
using EvbeVik.Properties;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace EvbeVik
{
    internal class TextToTimeCorrectionValidationRule : ValidationRule
    {
        public sbyte Min { get; set; }
        public sbyte Max { get; set; }

        /// <summary>
        /// The clock correction in seconds, from -63 to 63, the range the controller accepts.
        /// </summary>
        public TextToTimeCorrectionValidationRule()
        {
            Min = -63;
            Max = 63;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string strValue = value as string;

            // A value that is not a string, null included, throws ArgumentNullException instead of
            // returning a failed result.
            if (!(value is string))
            {
                throw new ArgumentNullException();
            }

            sbyte result = 0;

            // sbyte.TryParse already rejects text outside -128 to 127, such as "200", so that
            // input gets the range message and never overflows.
            if (!sbyte.TryParse(strValue, out result) || result < Min || result > Max)
            {
                string message = string.Format(Resources.VALIDATION_INTEGER_TEXT, Min, Max);
                return new ValidationResult(false, message);
            }
            return new ValidationResult(true, null);
        }
    }
}
