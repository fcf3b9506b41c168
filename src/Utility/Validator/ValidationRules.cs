/*
 * The numeric input rules share one Validate. The text is read with NumberConverter.TryParse, so
 * it follows the current culture, ignores a trailing % or ° and treats empty text as 0. Text that
 * is no number gets a fixed message; a number outside the inclusive range gets the rule's own
 * message. The year rule lets 0 through before the range check.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using Prideno.Source.Utility.Converter;

namespace Prideno.Source.Utility.Validator
{
    /// <summary>
    /// Base of the input rules of the numeric text boxes: the text must be a number in the current
    /// culture (empty counts as 0) within the range of the rule.
    /// </summary>
    public abstract class ValidationRuleRange : ValidationRule
    {
        private readonly double m_min;
        private readonly double m_max;
        private readonly string m_message;

        protected ValidationRuleRange(double min, double max, string message)
        {
            m_min = min;
            m_max = max;
            m_message = message;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            double number;
            if (!NumberConverter.TryParse(value as string, out number))
            {
                // The cultureInfo passed in by the binding is not used.
                return new ValidationResult(false, "Please enter a number.");
            }
            return IsInRange(number) ? ValidationResult.ValidResult : new ValidationResult(false, m_message);
        }

        protected bool IsInRange(double number)
        {
            // Both bounds pass: for the percentage rule, 0 and 100 are valid, while 100.5 fails.
            return number >= m_min && number <= m_max;
        }
    }

    public class ValidationRuleNotNegative : ValidationRuleRange
    {
        /// <summary>
        /// With double.MaxValue as the upper bound, every finite number from 0 up passes.
        /// </summary>
        public ValidationRuleNotNegative()
            : base(0, double.MaxValue, "The value must not be negative.")
        {
        }
    }

    public class ValidationRulePercentage : ValidationRuleRange
    {
        public ValidationRulePercentage()
            : base(0, 100, "The value must lie between 0 and 100 %.")
        {
        }
    }

    public class ValidationRulePitch : ValidationRuleRange
    {
        public ValidationRulePitch()
            : base(0, 90, "The pitch must lie between 0° and 90°.")
        {
        }
    }

    public class ValidationRuleWallLength : ValidationRuleRange
    {
        public ValidationRuleWallLength()
            : base(0, 100, "The wall length must lie between 0 m and 100 m.")
        {
        }
    }

    /// <summary>
    /// ValidationRuleYear: a year from the given first year up to the current year; empty (0)
    /// counts as not entered yet.
    /// </summary>
    public class ValidationRuleYear : ValidationRuleRange
    {
        /// <summary>
        /// The current year is read once, when the rule is built, so the bound and the message keep
        /// that year for the rule's lifetime.
        /// </summary>
        public ValidationRuleYear(int minYear)
            : base(minYear, DateTime.Now.Year, "Please enter a year from " + minYear + " to " + DateTime.Now.Year + ".")
        {
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            double number;
            // Empty text also parses to 0, so a blank year box is valid; any other number goes
            // through the range check.
            if (NumberConverter.TryParse(value as string, out number) && number == 0)
            {
                return ValidationResult.ValidResult;
            }
            return base.Validate(value, cultureInfo);
        }

        public static bool isValid(int year, int minYear)
        {
            // Unlike the rule, this reads the current year on every call.
            return year >= minYear && year <= DateTime.Now.Year;
        }

        public static bool isValid1000(int year)
        {
            return isValid(year, 1000);
        }

        public static bool isValid1900(int year)
        {
            return isValid(year, 1900);
        }
    }
}
