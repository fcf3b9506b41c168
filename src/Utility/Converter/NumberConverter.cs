using System;
using System.Globalization;
using System.Windows.Data;

namespace Prideno.Source.Utility.Converter
{
    /// <summary>
    /// Base of the numeric text box converters: number to text in the given format, text back to
    /// the type of the bound property. Formatting follows the current culture, like StringX.
    /// </summary>
    public abstract class NumberConverter : IValueConverter
    {
        private readonly string m_format;
        private readonly string m_suffix;

        protected NumberConverter(string format, string suffix)
        {
            m_format = format;
            m_suffix = suffix;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return "";
            }
            return System.Convert.ToDouble(value, CultureInfo.CurrentCulture).ToString(m_format, CultureInfo.CurrentCulture) + m_suffix;
        }

        /// <summary>
        /// Empty text gives 0; text that is no number is left to the validation rule.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double number;
            if (!TryParse(value as string, out number))
            {
                return Binding.DoNothing;
            }
            Type type = Nullable.GetUnderlyingType(targetType) ?? targetType;
            if (type == typeof(int) || type == typeof(long) || type == typeof(short))
            {
                number = Math.Round(number);
            }
            return System.Convert.ChangeType(number, type, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// TryParse: reads a number in the current culture; a trailing % or ° sign is ignored.
        /// </summary>
        public static bool TryParse(string text, out double number)
        {
            text = (text ?? "").Trim().TrimEnd('%', '°').Trim();
            if (text.Length == 0)
            {
                number = 0;
                return true;
            }
            return double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number);
        }
    }

    public class IntegerConverter : NumberConverter
    {
        public IntegerConverter()
            : base("F0", "")
        {
        }
    }

    public class DoubleConverter : NumberConverter
    {
        public DoubleConverter(int fractionalDigits)
            : base("F" + fractionalDigits, "")
        {
        }
    }

    /// <summary>
    /// PercentageConverter: the bound value is already in percent (0 to 100).
    /// </summary>
    public class PercentageConverter : NumberConverter
    {
        public PercentageConverter(int fractionalDigits, bool hasPercentSign)
            : base("F" + fractionalDigits, hasPercentSign ? "%" : "")
        {
        }
    }

    public class DegreeConverter : NumberConverter
    {
        public DegreeConverter()
            : base("0.##", "°")
        {
        }
    }
}
