using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Prideno.Source.Utility.Misc
{
    /// <summary>
    /// StringX: number formatting in the current culture, text measuring and string helpers.
    /// DFn: n decimals without thousands separator; TDFn: n decimals with thousands separator.
    /// </summary>
    public static class StringX
    {
        public static string FormatDF0(this double value)
        {
            return value.ToString("F0");
        }

        public static string FormatDF2(this double value)
        {
            return value.ToString("F2");
        }

        public static string FormatDF4(this double value)
        {
            return value.ToString("F4");
        }

        public static string FormatTDF0(this double value)
        {
            return value.ToString("N0");
        }

        public static string FormatTDF2(this double value)
        {
            return value.ToString("N2");
        }

        /// <summary>
        /// FormatPercentDF0: a value already in percent, e.g. -25 gives "-25 %".
        /// </summary>
        public static string FormatPercentDF0(this double value)
        {
            return FormatDF0(value) + " %";
        }

        /// <summary>
        /// ToString: the object's type and its fields with their values, for the log.
        /// </summary>
        public static string ToString(object value)
        {
            if (value == null)
            {
                return "null";
            }
            StringBuilder sb = new StringBuilder(value.GetType().Name);
            foreach (FieldInfo field in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                sb.Append(" " + field.Name + "=" + field.GetValue(value));
            }
            return sb.ToString();
        }

        public static double GetTextLength(Label label)
        {
            return GetTextLength(Convert.ToString(label.Content), label.FontFamily, label.FontStyle, label.FontWeight, label.FontStretch, label.FontSize);
        }

        public static double GetTextLength(TextBlock textBlock)
        {
            return GetTextLength(textBlock.Text, textBlock.FontFamily, textBlock.FontStyle, textBlock.FontWeight, textBlock.FontStretch, textBlock.FontSize);
        }

        /// <summary>
        /// GetTextLength: the width of the text in device independent pixels.
        /// </summary>
        private static double GetTextLength(string text, FontFamily fontFamily, FontStyle fontStyle, FontWeight fontWeight, FontStretch fontStretch, double fontSize)
        {
            FormattedText formattedText = new FormattedText(text ?? "", CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                new Typeface(fontFamily, fontStyle, fontWeight, fontStretch), fontSize, Brushes.Black);
            return formattedText.WidthIncludingTrailingWhitespace;
        }

        public static bool IsValidEmailAddress(string address)
        {
            return address != null && Regex.IsMatch(address, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// FormatMailToArgument: escapes a value for a mailto: link.
        /// </summary>
        public static string FormatMailToArgument(string argument)
        {
            return Uri.EscapeDataString(argument ?? "");
        }
    }
}
