using System;
using System.Globalization;
using System.Windows.Data;

namespace EvbeVik
{
    /// <summary>
    /// Converts between a library enum value and the SelectedIndex of a combo box whose items
    /// follow the enum's order. ConverterParameter is the number of items: a value outside them,
    /// such as UNKNOWN, gives -1, no selection.
    /// </summary>
    public class EnumIndexConverter : IValueConverter
    {
        public static readonly EnumIndexConverter Instance = new EnumIndexConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int index = System.Convert.ToInt32(value);
            return index < System.Convert.ToInt32(parameter) ? index : -1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // No selection writes nothing back.
            int index = (int)value;
            return index < 0 ? Binding.DoNothing : Enum.ToObject(targetType, index);
        }
    }
}
