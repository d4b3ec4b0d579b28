/*
 * Checks whether text typed into a bound WPF field parses as an unsigned number inside a
 * configurable range. Each Validate method parses the value, tests the bounds and returns either a
 * failed ValidationResult whose content is a resource message formatted with the bounds, or a
 * passing result with null content. The four rules differ only in numeric type and in one extra
 * condition: multiples of ten, or a dimmer band that also accepts zero.
 */
using EvbeVik.Properties;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace EvbeVik
{
    /// <summary>
    /// Min and Max are both inclusive, and both can be changed after construction.
    /// </summary>
    internal class TextToByteValidationRule : ValidationRule
    {
        public byte Min { get; set; }
        public byte Max { get; set; }

        public TextToByteValidationRule()
        {
            Min = byte.MinValue;
            Max = byte.MaxValue;
        }

        /// <summary>
        /// Max comes first, so new TextToByteValidationRule(50) accepts 0 through 50.
        /// </summary>
        public TextToByteValidationRule(byte max, byte min = 0)
        {
            Min = min;
            Max = max;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string strValue = value as string;

            // A null or non-string value throws instead of returning a failed result, so the rule
            // must only be bound to string-typed input.
            if (!(value is string))
            {
                throw new ArgumentNullException();
            }

            byte result = 0;

            // Because of the short-circuit, the bounds are only compared after a successful parse.
            // Empty text, "-1" and "256" all fail at TryParse itself.
            if (!byte.TryParse(strValue, out result) || result < Min || result > Max)
            {
                string message = string.Format(Resources.VALIDATION_INTEGER_TEXT, Min, Max);

                return new ValidationResult(false, message);
            }

            return new ValidationResult(true,null);
        }
    }
    
    internal class TextToUIntValidationRule : ValidationRule
    {
        public uint Min { get; set; }
        public uint Max { get; set; }

        public TextToUIntValidationRule()
        {
            Min = uint.MinValue;
            Max = uint.MaxValue;
        }

        public TextToUIntValidationRule(uint max, uint min = 0)
        {
            Min = min;
            Max = max;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string strValue = value as string;

            if (!(value is string))
            {
                throw new ArgumentNullException();
            }

            uint result = 0;

            // The default constructor spans the whole uint range, so only text that cannot be
            // parsed fails.
            if (!uint.TryParse(strValue, out result) || result < Min || result > Max)
            {
                string message = string.Format(Resources.VALIDATION_INTEGER_TEXT, Min, Max);

                return new ValidationResult(false, message);
            }

            return new ValidationResult(true, null);
        }
    }

    internal class TextToUIntDecaValidationRule : ValidationRule
    {
        public uint Min { get; set; }
        public uint Max { get; set; }

        public TextToUIntDecaValidationRule()
        {
            Min = uint.MinValue;
            Max = uint.MaxValue;
        }

        public TextToUIntDecaValidationRule(uint max, uint min = 0)
        {
            Min = min;
            Max = max;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string strValue = value as string;

            if (!(value is string))
            {
                throw new ArgumentNullException();
            }

            uint result = 0;

            // Beyond the inclusive range, the value must be a multiple of ten: with Min 0 and Max
            // 100, "30" passes and "25" fails.
            if (!uint.TryParse(strValue, out result) || result < Min || result > Max || (result % 10 != 0))
            {
                string message = string.Format(Resources.VALIDATION_INTEGER_DECA_TEXT, Min, Max);

                return new ValidationResult(false, message);
            }

            return new ValidationResult(true, null);
        }
    }

    /// <summary>
    /// Accepts either exactly Min or a value from LocalMin to Max. With the defaults, that is 0 or
    /// 5 through 100.
    /// </summary>
    internal class TextToDimmerPercentValidationRule : ValidationRule
    {
        public byte Min { get; set; }
        public byte LocalMin { get; set; }
        public byte Max { get; set; }

        public TextToDimmerPercentValidationRule()
        {
            Min = 0;
            LocalMin = 5;
            Max = 100;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            string strValue = value as string;

            if (!(value is string))
            {
                throw new ArgumentNullException();
            }

            byte result = 0;

            // With the defaults, 0 passes, 3 fails the band test (above 0 but below 5), 5 and 100
            // pass, and 101 fails.
            if (!byte.TryParse(strValue, out result) || (result>Min && result <LocalMin) || result < Min || result > Max)
            {
                // The message is formatted with three arguments in the order Min, LocalMin, Max.
                string message = string.Format(Resources.VALIDATION_DIMMER_TEXT, Min, LocalMin, Max);
                return new ValidationResult(false, message);
            }
            return new ValidationResult(true, null);
        }
    }
}
