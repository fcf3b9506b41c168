/*
 * Provides numeric text boxes whose maximum length, width, value converter and Text binding all
 * come from a short format string such as "F6.2". The string holds a type letter, the integer
 * digit count, a dot, the fraction digit count and an optional fifth character. Setting Format
 * parses it, stores the type and digit counts on the instance, resizes the box and rebuilds the
 * binding. Changing BindingPath rebuilds the binding too, through the same SetBinding, so the
 * converter always reflects the stored format. Each subclass only picks a format and a validation
 * rule, and a static helper collects these boxes from a logical tree.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

using Prideno.Source.Utility.Converter;
using Prideno.Source.Utility.Validator;

namespace Prideno.Source.Controls.CustomControls
{
    public class XSTextBoxNumericAbstract : TextBox
    {
        public static readonly DependencyProperty BindingPathProperty;
        public static readonly DependencyProperty FormatProperty;

        private enum ConverterTypes
        {
            None = ' ',
            Integer = 'I',
            Double = 'F',
            Percentage = 'P',
            Degree = 'D',
        }


        int m_fractionalPart;
        bool m_hasSpecialChar;
        string m_defaultFormat = "";
        ValidationRule m_validationRule;

        ConverterTypes m_convType = ConverterTypes.None;



        /// <summary>
        /// Assigning Format fires OnFormatChanged and builds a first binding before
        /// m_validationRule is stored, so that binding carries no rule. The SetFormat call inside
        /// SetStyle then rebuilds it with the rule included.
        /// </summary>
        public XSTextBoxNumericAbstract(string defaultFormat, ValidationRule validationRule)
        {
            Format = m_defaultFormat = defaultFormat;
            m_validationRule = validationRule;
            this.SetStyle();
        }

        static XSTextBoxNumericAbstract()
        {
            BindingPathProperty = DependencyProperty.Register(
                "BindingPath", typeof(string), typeof(XSTextBoxNumericAbstract),
                new FrameworkPropertyMetadata("", new PropertyChangedCallback(OnBindingPathChanged)));

            FormatProperty = DependencyProperty.Register(
                "Format", typeof(string), typeof(XSTextBoxNumericAbstract),
                new FrameworkPropertyMetadata("", new PropertyChangedCallback(OnFormatChanged)));
        }

        public string BindingPath
        {
            get { return (string)GetValue(BindingPathProperty); }
            set { SetValue(BindingPathProperty, value); }
        }

        public string Format
        {
            get { return (string)GetValue(FormatProperty); }
            set { SetValue(FormatProperty, value); }
        }

        /// <summary>
        /// 遍历VisualTree，返回XSInputBox列表
        /// </summary>
        public static void CollectInputFieldsWithBinding(object obj, List<XSTextBoxNumericAbstract> xsControls)
        {
            // Walks the logical tree depth first and appends to the caller's list without clearing
            // it. A numeric box is added but its own children are not searched. Children that are
            // neither FrameworkElement nor FrameworkContentElement, such as plain strings, are
            // skipped.
            if (obj is XSTextBoxNumericAbstract)
            {
                xsControls.Add((XSTextBoxNumericAbstract)obj);
                return;
            }

            if (obj is FrameworkElement)
            {
                foreach (var child in LogicalTreeHelper.GetChildren(obj as FrameworkElement))
                {
                    CollectInputFieldsWithBinding(child, xsControls);
                }
            }
            else if (obj is FrameworkContentElement)
            {
                foreach (var child in LogicalTreeHelper.GetChildren(obj as FrameworkContentElement))
                {
                    CollectInputFieldsWithBinding(child, xsControls);
                }
            }
        }

        /// <summary>
        /// Rebinds whenever the path changes, so the current converter and rule stay attached; the
        /// digit counts from Format are left as they are.
        /// </summary>
        private static void OnBindingPathChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source != null)
            {
                SetBinding((XSTextBoxNumericAbstract)(source), (string)e.NewValue);
            }
        }

        private static void OnFormatChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source != null)
            {
                SetFormat((XSTextBoxNumericAbstract)(source), (string)e.NewValue);
            }
        }

        private static void SetFormat(XSTextBoxNumericAbstract textBox, string format)
        {
            // Accepts only strings of four or five characters with a dot in the third position.
            // Anything else, including null or the empty default of Format, falls through to the
            // FormatException below, as does an unknown type letter.
            if ((format != null) && (format.Length == 4 || format.Length == 5) && (format[2] == '.'))
            {
                ConverterTypes convType = GetConverterType(Char.ToUpper(format[0]));

                if (convType != ConverterTypes.None)
                {
                    bool hasSpecialChar = format.Length == 5;
                    // Digits are read by subtracting '0', so "F6.2" gives 6 integer digits and 2
                    // fraction digits.
                    int integralPart = format[1] - '0';
                    int fractionalPart = format[3] - '0';

                    // Length is the integer digits, plus a dot and the fraction digits when there
                    // are any, plus one more for a five-character percentage format. For example,
                    // "F6.2" gives 6 + 3 = 9 and "I4.0" gives 4.
                    textBox.MaxLength = integralPart + ((fractionalPart == 0) ? 0 : (1 + fractionalPart)) + ((convType == ConverterTypes.Percentage && hasSpecialChar) ? 1 : 0);
                    // Width is 8 units per allowed character, plus 4 when there is no fraction and
                    // plus 8 for the five-character percentage case. For example, "F6.2" gives 72
                    // and "I4.0" gives 32 + 4 = 36.
                    textBox.Width = textBox.MaxLength * 8 + ((fractionalPart == 0) ? 4 : 0) + ((convType == ConverterTypes.Percentage && hasSpecialChar==true) ? 8 : 0);

                    textBox.m_convType = convType;
                    textBox.m_hasSpecialChar = hasSpecialChar;
                    textBox.m_fractionalPart = fractionalPart;

                    SetBinding(textBox, textBox.BindingPath);

                    return;
                }
            }

            throw new System.FormatException("wrong converter format(" + format + "): must be '<I>|<F>|<P>|<D><integer-part-len>.<fractional-part-len>[special-char]'");
        }

        private static void SetBinding(XSTextBoxNumericAbstract textBox, string bindingPath)
        {
            IValueConverter converter;
            // Both Double and an unset None type fall into the default branch and get a
            // DoubleConverter built with the stored fraction count.
            switch (textBox.m_convType)
            {
                case ConverterTypes.Integer:
                    converter = new IntegerConverter();
                    break;
                case ConverterTypes.Percentage:
                    converter = new PercentageConverter(textBox.m_fractionalPart, textBox.m_hasSpecialChar);
                    break;
                case ConverterTypes.Degree:
                    converter = new DegreeConverter();
                    break;
                default:
                    converter = new DoubleConverter(textBox.m_fractionalPart);
                    break;
            };
            
            Binding binding = new Binding();
            // An empty path becomes ".", which binds Text to the DataContext object itself.
            binding.Path = new PropertyPath((bindingPath.Length < 1) ? "." : bindingPath);
            // The source is written only when the box loses focus, so partly typed numbers are not
            // pushed through the converter on every keystroke.
            binding.UpdateSourceTrigger = UpdateSourceTrigger.LostFocus;

            binding.Converter = converter;
            // Errors that the source reports through IDataErrorInfo show up as validation errors,
            // in addition to the optional rule below.
            binding.ValidatesOnDataErrors = true;
            if (textBox.m_validationRule != null)
            {
                binding.ValidationRules.Add(textBox.m_validationRule);
            }
            // Each call creates a fresh Binding that replaces whatever binding Text had before.
            BindingOperations.SetBinding(textBox, TextProperty, binding);
        }

        /// <summary>
        /// set style: default format,//width...
        /// </summary>
        private void SetStyle()
        {
            Style style = new Style();
            try
            {
                // If the application or its resources are absent, the empty Style created above is
                // kept. Any exception while reading resources is swallowed with the same result.
                if (Prideno.App.Current != null && Prideno.App.Current.Resources != null)
                {
                    style = Prideno.App.Current.Resources["inputStyleTextBoxBase"] as Style;
                }
            }
            catch { }

            this.Style = style;
            // Reapplying the format after the style is set puts the computed Width and a binding
            // with the validation rule in place. The fixed sizes below are local values, so they
            // override any setters from the style.
            SetFormat(this, Format);
            this.Height = 22;
            this.HorizontalAlignment = HorizontalAlignment.Left;
            this.VerticalAlignment = VerticalAlignment.Top;
            this.TextAlignment = TextAlignment.Right;
            this.Margin = new Thickness(4,3,6,5);
            this.Padding = new Thickness(0,2,0,0);
        }

        private static ConverterTypes GetConverterType(char convChar)
        {
            // The caller uppercases the letter, so "f6.2" is accepted too; any other letter yields
            // None, which SetFormat rejects.
            return  (convChar=='I'?ConverterTypes.Integer
                : (convChar=='F'? ConverterTypes.Double
                : (convChar=='P'? ConverterTypes.Percentage
                : (convChar=='D'? ConverterTypes.Degree
                : ConverterTypes.None))));
        }
    }
    public class XSTextBoxCost : XSTextBoxNumericAbstract
    {
        /// <summary>
        /// Six integer and two fraction digits give MaxLength 9 and Width 72, with a
        /// DoubleConverter for 2 decimals and ValidationRuleNotNegative.
        /// </summary>
        public XSTextBoxCost()
            : base("F6.2", new ValidationRuleNotNegative())
        {
        }
    }
    /// <summary>
    /// 1桁+2桁小数点整数型（タテ幅）
    /// </summary>
    public class XSTextBoxDim1 : XSTextBoxNumericAbstract
    {
        public XSTextBoxDim1()
            : base("F1.2", new ValidationRuleNotNegative())
        {
        }
    }
    /// <summary>
    /// 3桁+2桁小数点整数型（タテ幅）
    /// </summary>
    public class XSTextBoxDim3 : XSTextBoxNumericAbstract
    {
        public XSTextBoxDim3()
            : base("F3.2", new ValidationRuleNotNegative())
        {
        }
    }

    public class XSTextBoxDim3_6 : XSTextBoxNumericAbstract
    {
        public XSTextBoxDim3_6()
            : base("F3.6", new ValidationRuleNotNegative())
        {
        }
    }
    /// <summary>
    /// 4桁+2桁部分入力チェック無し小数点整数型（タテ幅自由入力）
    /// </summary>
    public class XSTextBoxDim4 : XSTextBoxNumericAbstract
    {
        public XSTextBoxDim4()
            : base("F4.2", new ValidationRuleNotNegative())
        {
        }
    }
    public class XSTextBoxDim4_0 : XSTextBoxNumericAbstract
    {
        /// <summary>
        /// A zero fraction count drops the dot, giving MaxLength 4, Width 36 and a DoubleConverter
        /// built with 0 fraction digits.
        /// </summary>
        public XSTextBoxDim4_0()
            : base("F4.0", new ValidationRuleNotNegative())
        {
        }
    }
    /// <summary>
    /// 6桁+2桁小数点整数型（タテ幅自由入力）
    /// </summary>
    public class XSTextBoxDim6 : XSTextBoxNumericAbstract
    {
        public XSTextBoxDim6()
            : base("F6.2", new ValidationRuleNotNegative())
        {
        }
    }
    /// <summary>
    /// 2桁デフォルト整数値
    /// </summary>
    public class XSTextBoxInteger2 : XSTextBoxNumericAbstract
    {
        /// <summary>
        /// "I2.0" yields MaxLength 2 and Width 20, with an IntegerConverter.
        /// </summary>
        public XSTextBoxInteger2()
            : base("I2.0", new ValidationRuleNotNegative())
        {
        }
    }
    /// <summary>
    /// 4桁デフォルト整数値
    /// </summary>
    public class XSTextBoxInteger4 : XSTextBoxNumericAbstract
    {
        public XSTextBoxInteger4()
            : base("I4.0", new ValidationRuleNotNegative())
        {
        }
    }
    /// <summary>
    /// 5桁デフォルト整数値
    /// </summary>
    public class XSTextBoxInteger5 : XSTextBoxNumericAbstract
    {
        public XSTextBoxInteger5()
            : base("I5.0", new ValidationRuleNotNegative())
        {
        }
    }
    /// <summary>
    /// 4桁デフォルト年
    /// </summary>
    public class XSTextBoxYear1900 : XSTextBoxNumericAbstract
    {
        /// <summary>
        /// Uses the same "I4.0" sizing as XSTextBoxInteger4; only the validation rule differs, here
        /// built with 1900.
        /// </summary>
        public XSTextBoxYear1900()
            : base("I4.0", new ValidationRuleYear(1900))
        {
        }
    }
    /// <summary>
    /// 4桁1000年代年
    /// </summary>
    public class XSTextBoxYear1000 : XSTextBoxNumericAbstract
    {
        public XSTextBoxYear1000()
            : base("I4.0", new ValidationRuleYear(1000))
        {
        }
    }
    /// <summary>
    /// 3桁+2桁Percentage
    /// </summary>
    public class XSTextBoxPercentage : XSTextBoxNumericAbstract
    {
        /// <summary>
        /// "P3.2" has no fifth character, so it gets no extra slot: MaxLength 6, Width 48 and
        /// PercentageConverter(2, false).
        /// </summary>
        public XSTextBoxPercentage()
            : base("P3.2", new ValidationRulePercentage())
        {
        }
    }
    /// <summary>
    /// 3桁Percentage
    /// </summary>
    public class XSTextBoxPercentage3 : XSTextBoxNumericAbstract
    {
        public XSTextBoxPercentage3()
            : base("P3.0", new ValidationRulePercentage())
        {
        }
    }
    /// <summary>
    /// 勾配
    /// </summary>
    public class XSTextBoxPitch : XSTextBoxNumericAbstract
    {
        /// <summary>
        /// The fifth character sets hasSpecialChar, but extra length and width apply only to
        /// percentages. This box therefore stays at MaxLength 6 and Width 48, with a
        /// DegreeConverter that takes no digit counts.
        /// </summary>
        public XSTextBoxPitch()
            : base("D3.2°", new ValidationRulePitch())
        {
        }
    }
    /// <summary>
    /// 壁長さ
    /// </summary>
    public class XSTextBoxWallLength : XSTextBoxNumericAbstract
    {
        public XSTextBoxWallLength()
            : base("F3.2", new ValidationRuleWallLength())
        {
        }
    }
}
