/*
 * Turns values that may be missing into plain, non-null defaults. Null or empty strings become ""
 * or zero, and other strings are parsed. Boxed objects are unboxed to their type, and null maps to
 * 0, false or DateX.MINDATE.
 */
using System;

namespace Prideno.Source.Utility.Misc
{
    /// <summary>
    /// ConvertX
    /// </summary>
    public class ConvertX
    {

        //================================================================================
        // nullable to not null
        //================================================================================
        #region nullable to not null

        /// <summary>
        /// NullableStringToString
        /// </summary>
        public static string NullableStringToString(string value)
        {
            // Null and "" both come back as "", so callers always get a non-null string.
            return string.IsNullOrEmpty(value) == false ? value : "";
        }


        /// <summary>
        /// NullableStringToLong
        /// </summary>
        public static long NullableStringToLong(string value)
        {
            // Only null or "" gives 0; any other text goes to long.Parse, so whitespace or letters
            // throw FormatException and numbers beyond the long range throw OverflowException.
            return string.IsNullOrEmpty(value) == false ? long.Parse(value) : 0;
        }
        
        /// <summary>
        /// NullableStringToInt
        /// </summary>
        public static long NullableStringToInt(string value)
        {
            // Parsing uses int.Parse, so text beyond the int range such as 3000000000 throws
            // OverflowException even though the int result is widened to the long return type.
            return string.IsNullOrEmpty(value) == false ? int.Parse(value) : 0;
        }

        /// <summary>
        /// NullableStringToDouble
        /// </summary>
        public static double NullableStringToDouble(string value)
        {
            // double.Parse follows the current culture, so whether "1,5" or "1.5" is read as one
            // and a half depends on the machine's locale settings.
            return string.IsNullOrEmpty(value) == false ? double.Parse(value) : 0;
        }

        /// <summary>
        /// NullableIntToInt
        /// </summary>
        public static int NullableIntToInt(object value)
        {
            // The cast is an unboxing, so the object must hold exactly an int; a boxed long or
            // short throws InvalidCastException rather than being converted.
            return value != null ? (int)value : 0;
        }

        /// <summary>
        /// NullableLongToLong
        /// </summary>
        public static long NullableLongToLong(object value)
        {
            return value != null ? (long)value : 0;
        }

        /// <summary>
        /// NullableDecimalToDecimal
        /// </summary>
        public static decimal NullableDecimalToDecimal(object value)
        {
            return value != null ? (decimal)value : 0;
        }

        /// <summary>
        /// NullableDoubleToDouble
        /// </summary>
        public static double NullableDoubleToDouble(object value)
        {
            return value != null ? (double)value : 0;
        }

        /// <summary>
        /// NullableDateTimeToDateTime
        /// </summary>
        public static DateTime NullableDateTimeToDateTime(object value)
        {
            // A null date becomes DateX.MINDATE rather than DateTime.MinValue, so the result keeps
            // to the range DateX defines.
            return value != null ? (DateTime)value : DateX.MINDATE;
        }

        /// <summary>
        /// NullableBoolToBool
        /// </summary>
        public static bool NullableBoolToBool(object value)
        {
            return value != null ? (bool)value : false;
        }

        #endregion nullable to not null

    }

}
