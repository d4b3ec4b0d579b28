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
        /// A network ID or password: exactly four characters, the four bytes the controller takes.
        /// Only the length is checked, as CommunicationPage says; the text box's input filter
        /// already limits the characters.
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

            if (strValue.Length != Length)
            {
                string message = string.Format(Resources.VALIDATION_NETWORK_INFO_TEXT, Length);
                return new ValidationResult(false, message);
            }
            return new ValidationResult(true, null);
        }
    }
}
