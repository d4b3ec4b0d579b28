using EvbeVik.Properties;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace EvbeVik
{
    internal class TextToMinDimmerPercentValidationRule : ValidationRule
    {
        public byte Min { get; set; }
        public byte Max { get; set; }

        /// <summary>
        /// The scene being edited. Its maximum dimming rate is the highest minimum allowed; while
        /// it is null only Min to Max applies.
        /// </summary>
        public SceneInfo sceneInfo;

        /// <summary>
        /// Allowed values are whole percents from 0 to 100, the range the controller accepts
        /// (0 to 200 in half-percent steps).
        /// </summary>
        public TextToMinDimmerPercentValidationRule()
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

            // The minimum must not rise above the scene's maximum. The scene keeps half percents,
            // so a maximum of 151 (75.5%) allows a minimum of up to 75.
            int localMax = Max;
            if (sceneInfo != null)
            {
                localMax = Math.Min(localMax, sceneInfo.MaxDimmingRateHalf / 2);
            }

            byte result = 0;

            if (!byte.TryParse(strValue, out result) || result < Min || result > localMax)
            {
                string message = string.Format(Resources.VALIDATION_MIN_DIMMER_TEXT, Min, localMax);
                return new ValidationResult(false, message);
            }
            return new ValidationResult(true, null);
        }
    }
}
