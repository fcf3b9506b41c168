/*
 * Code-behind for a value label built from several parts: a main label with subscript, a unit,
 * left and right border text, and a numeric value. Each text part is a dependency property whose
 * change callback copies the new string into one named element, and the main label's callback also
 * opens or collapses its grid column. The number is not a dependency property: SetValue(double)
 * writes formatted text straight into lbValue, so it cannot be bound or read back. Change
 * callbacks fire only on a real change, so every element keeps its XAML content until the matching
 * property is first set to something new.
 */
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Data;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.Controller
{
    public partial class CtAbstractControllerLabel : System.Windows.Controls.UserControl
    {
        //#################################################################################################################################################
        //Dependency properties
        //#################################################################################################################################################
        public static readonly DependencyProperty LabelNormalProperty = DependencyProperty.Register("LabelNormal", typeof(string), typeof(CtAbstractControllerLabel), new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(OnLabelNormalChanged)));
        public static readonly DependencyProperty LabelSubscriptProperty = DependencyProperty.Register("LabelSubscript", typeof(string), typeof(CtAbstractControllerLabel), new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(OnLabelSubscriptChanged)));
        public static readonly DependencyProperty LabelUnitProperty = DependencyProperty.Register("LabelUnit", typeof(string), typeof(CtAbstractControllerLabel), new FrameworkPropertyMetadata(string.Empty, new PropertyChangedCallback(OnLabelUnitChanged)));
        /// <summary>
        /// The border properties, unlike the others, start with non-empty defaults. WPF does not
        /// call a change callback for the registered default, so these defaults never reach
        /// lbLabelBorderLeft or lbLabelBorderRight on their own. Setting the property to that same
        /// value is not a change either.
        /// </summary>
        public static readonly DependencyProperty LabelBorderLeftProperty = DependencyProperty.Register("LabelBorderLeft", typeof(string), typeof(CtAbstractControllerLabel), new FrameworkPropertyMetadata("®", new PropertyChangedCallback(OnLabelBorderLeftChanged)));
        public static readonly DependencyProperty LabelBorderRightProperty = DependencyProperty.Register("LabelBorderRight", typeof(string), typeof(CtAbstractControllerLabel), new FrameworkPropertyMetadata("¬", new PropertyChangedCallback(OnLabelBorderRightChanged)));

        //#################################################################################################################################################
        //Ctor
        //#################################################################################################################################################
        public CtAbstractControllerLabel()
        {
            InitializeComponent();
        }

        //#################################################################################################################################################
        //Misc methods
        //#################################################################################################################################################
        public void SetValue(double value)
        {
            // This overload sits beside the inherited two-argument SetValue. A one-argument call
            // resolves here and changes only the displayed text, since no property stores the
            // number. The text shape is whatever StringX.FormatDF2 returns.
            lbValue.Content = StringX.FormatDF2(value);
        }

        //#################################################################################################################################################
        //Events
        //#################################################################################################################################################
        private static void OnLabelNormalChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // The callback is static and shared by every instance, so the target comes from
            // source. Registration ties it to this owner type, so the cast gives this control.
            if (source != null)
            {
                (source as CtAbstractControllerLabel).rnLabelNormal.Text = (string)e.NewValue;
                // Null or empty hides the label column by giving it zero width, and any text gives
                // a fixed 100-pixel column whatever its length. Example: "" gives width 0 and
                // "Gain" gives width 100. A label wider than 100 is not given more room.
                if (string.IsNullOrEmpty((string)e.NewValue))
                {
                    (source as CtAbstractControllerLabel).cdLabel.Width = new System.Windows.GridLength(0);
                }
                else
                {
                    (source as CtAbstractControllerLabel).cdLabel.Width = new System.Windows.GridLength(100);
                }

            }
        }
        /// <summary>
        /// Only the subscript run changes here; unlike LabelNormal, this callback never touches
        /// cdLabel, so the column width follows the main label alone.
        /// </summary>
        private static void OnLabelSubscriptChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source != null)
            {
                (source as CtAbstractControllerLabel).rnLabelSubscript.Text = (string)e.NewValue;
            }
        }
        /// <summary>
        /// The unit string goes into the label's Content as given, and a null value simply clears
        /// it.
        /// </summary>
        private static void OnLabelUnitChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source != null)
            {
                (source as CtAbstractControllerLabel).lbUnit.Content = (string)e.NewValue;
            }
        }
        private static void OnLabelBorderLeftChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source != null)
            {
                (source as CtAbstractControllerLabel).lbLabelBorderLeft.Content = (string)e.NewValue;
            }
        }
        private static void OnLabelBorderRightChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source != null)
            {
                (source as CtAbstractControllerLabel).lbLabelBorderRight.Content = (string)e.NewValue;
            }
        }

        //#################################################################################################################################################
        //Properties
        //#################################################################################################################################################
        public string LabelNormal
        {
            // Bindings, styles and XAML set values through the dependency property and bypass
            // these CLR wrappers, so any work on change belongs in the callbacks above rather than
            // in these accessors.
            get
            {
                return (string)GetValue(LabelNormalProperty);
            }
            set
            {
                SetValue(LabelNormalProperty, value);
            }
        }
        public string LabelSubscript
        {
            get
            {
                return (string)GetValue(LabelSubscriptProperty);
            }
            set
            {
                SetValue(LabelSubscriptProperty, value);
            }
        }
        public string LabelUnit
        {
            get
            {
                return (string)GetValue(LabelUnitProperty);
            }
            set
            {
                SetValue(LabelUnitProperty, value);
            }
        }
        /// <summary>
        /// To make border text appear, set a value different from the current one, as the
        /// registration default alone is never copied into the element.
        /// </summary>
        public string LabelBorderLeft
        {
            get
            {
                return (string)GetValue(LabelBorderLeftProperty);
            }
            set
            {
                SetValue(LabelBorderLeftProperty, value);
            }
        }
        public string LabelBorderRight
        {
            get
            {
                return (string)GetValue(LabelBorderRightProperty);
            }
            set
            {
                SetValue(LabelBorderRightProperty, value);
            }
        }
    }
}
