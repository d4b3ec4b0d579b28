using EvbeVik.Properties;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace EvbeVik
{
    internal class TextToMaxDimmerPercentValidationRule : ValidationRule
    {
        public byte Min { get; set; }
        public byte Max { get; set; }

        /// <summary>
        /// The scene being edited. Its minimum dimming rate is the lowest maximum allowed; while
        /// it is null only Min to Max applies.
        /// </summary>
        public SceneInfo sceneInfo;

        /// <summary>
        /// Allowed values are whole percents from 0 to 100, the range the controller accepts
        /// (0 to 200 in half-percent steps).
        /// </summary>
        public TextToMaxDimmerPercentValidationRule()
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

            // The maximum must not fall under the scene's minimum. The scene keeps half percents,
            // so a minimum of 51 (25.5%) needs a maximum of 26 or more.
            int localMin = Min;
            if (sceneInfo != null)
            {
                localMin = Math.Max(localMin, (sceneInfo.MinDimmingRateHalf + 1) / 2);
            }

            byte result = 0;

            if (!byte.TryParse(strValue, out result) || result < localMin || result > Max)
            {
                string message = string.Format(Resources.VALIDATION_MAX_DIMMER_TEXT, localMin, Max);
                return new ValidationResult(false, message);
            }
            return new ValidationResult(true, null);
        }
    }
}
