using System;
using System.Globalization;
using System.Windows.Data;

namespace Prideno.Source.Utility.Converter
{
    /// <summary>
    /// EnumBooleanConverter: binds a radio button's IsChecked to an enum property; the
    /// ConverterParameter holds the member name the button stands for. A check box names the
    /// member for its unchecked state after a '|', e.g. "Available|NotAvailable".
    /// </summary>
    public class EnumBooleanConverter : IValueConverter
    {
        /// <summary>
        /// The name returned when no member is known; it parses to the enums' None member.
        /// </summary>
        public const string NONE = "None";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null && value.ToString() == ((string)parameter).Split('|')[0];
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string[] names = ((string)parameter).Split('|');
            if (true.Equals(value))
            {
                return Enum.Parse(targetType, names[0]);
            }
            // An unchecked radio button leaves the value to the one that is checked.
            return names.Length > 1 ? Enum.Parse(targetType, names[1]) : Binding.DoNothing;
        }
    }
}
