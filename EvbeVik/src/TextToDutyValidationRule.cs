using EvbeVik.Properties;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace EvbeVik
{
    internal class TextToDutyValidationRule : ValidationRule
    {
        public double Min { get; set; }
        public double Max { get; set; }

        /// <summary>
        /// The dimming signal duty in percent, from 0 to 100 in steps of 0.5: the controller keeps
        /// it in half percents (0 to 200).
        /// </summary>
        public TextToDutyValidationRule()
        {
            Min = 0;
            Max = 100;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string strValue = value as string;

            if (!(value is string))
            {
                throw new ArgumentNullException();
            }

            double result = 0;

            // Only digits and one decimal point are accepted. 90.5 passes, and 90.25 fails.
            if (!double.TryParse(strValue, NumberStyles.AllowDecimalPoint, cultureInfo, out result)
                || result < Min || result > Max || (result * 2 != Math.Floor(result * 2)))
            {
                string message = string.Format(Resources.VALIDATION_DUTY_TEXT, Min, Max);
                return new ValidationResult(false, message);
            }
            return new ValidationResult(true, null);
        }
    }
}
