using System;
using System.Globalization;
using System.Windows.Data;

namespace Prideno.Source.Utility.Converter
{
    /// <summary>
    /// EnumBooleanConverter: binds a radio button's IsChecked to an enum property; the
    /// ConverterParameter holds the member name the button stands for.
    /// </summary>
    public class EnumBooleanConverter : IValueConverter
    {
        /// <summary>
        /// The name returned when no member is known; it parses to the enums' None member.
        /// </summary>
        public const string NONE = "None";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && value.ToString() == parameter as string;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (true.Equals(value) && parameter is string)
            {
                return Enum.Parse(targetType, (string)parameter);
            }
            return Binding.DoNothing;
        }
    }
}
