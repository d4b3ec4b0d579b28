using EvbeVik.Properties;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace EvbeVik
{
    internal class TextToNetworkInfoValidationRule : ValidationRule
    {
        public int Length { get; set; }

        /// <summary>
        /// A network ID or password: exactly four characters, each a digit or a capital letter.
        /// The controller takes them as four ASCII bytes.
        /// </summary>
        public TextToNetworkInfoValidationRule()
        {
            Length = 4;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string strValue = value as string;

            if (!(value is string))
            {
                throw new ArgumentNullException();
            }

            bool isValid = (strValue.Length == Length);
            foreach (char c in strValue)
            {
                if (!(('0' <= c && c <= '9') || ('A' <= c && c <= 'Z')))
                {
                    isValid = false;
                    break;
                }
            }

            if (!isValid)
            {
                string message = string.Format(Resources.VALIDATION_NETWORK_INFO_TEXT, Length);
                return new ValidationResult(false, message);
            }
            return new ValidationResult(true, null);
        }
    }
}
