/*
 * A single value marker that shows a formatted number, with a unit in its tooltip, and whose
 * border, background, text colour and font weight are set through four dependency properties. Each
 * property's change callback copies the new value onto the inner border or label, so styles and
 * bindings reach those elements. The one-argument SetValue(double) is a separate overload from
 * DependencyObject.SetValue(property, value), which the property wrappers use.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.EnergyScale
{
    /// <summary>
    /// Interaction logic for CtMarker.xaml
    /// </summary>
    public partial class CtMarker : UserControl
    {
        #region "Private members"
        /// <summary>
        /// The defaults are a black border, a white background, black text and normal weight.
        /// Change callbacks do not run for defaults, so the initial look comes from the XAML until
        /// a property is actually set.
        /// </summary>
        public static readonly DependencyProperty MarkerBrushProperty = DependencyProperty.Register("MarkerBrush", typeof(System.Windows.Media.Brush), typeof(CtMarker), new FrameworkPropertyMetadata(System.Windows.Media.Brushes.Black, new PropertyChangedCallback(OnMarkerBrushChanged)));
        public static readonly DependencyProperty MarkerBackgroundProperty = DependencyProperty.Register("MarkerBackground", typeof(System.Windows.Media.Brush), typeof(CtMarker), new FrameworkPropertyMetadata(System.Windows.Media.Brushes.White, new PropertyChangedCallback(OnMarkerBackgroundChanged)));
        public static readonly DependencyProperty MarkerForegroundProperty = DependencyProperty.Register("MarkerForeground", typeof(System.Windows.Media.Brush), typeof(CtMarker), new FrameworkPropertyMetadata(System.Windows.Media.Brushes.Black, new PropertyChangedCallback(OnMarkerForegroundChanged)));
        public static readonly DependencyProperty MarkerFontWeightProperty = DependencyProperty.Register("MarkerFontWeight", typeof(System.Windows.FontWeight), typeof(CtMarker), new FrameworkPropertyMetadata(FontWeights.Normal, new PropertyChangedCallback(OnMarkerFontWeightChanged)));
        #endregion

        #region "Constructor"
        public CtMarker()
        {
            InitializeComponent();
        }
        #endregion

        #region "Methods"
        public void SetValue(double value)
        {
            // The tooltip reuses whatever FormatDF2 produced, followed by the unit.
            lbValMarker.Content = value.FormatDF2();
            lbValMarker.ToolTip = lbValMarker.Content + " kWh/(m²·a)";
        }
        #endregion

        #region "Events handlers"
        private static void OnMarkerBrushChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source != null)
            {
                // Each of the four callbacks follows this pattern and writes the new value
                // straight onto one named element.
                var marker = source as CtMarker;
                // The event args carry the new value as object, so it is cast back to Brush.
                marker.bdMarker.BorderBrush = (System.Windows.Media.Brush)e.NewValue;
            }
        }
        private static void OnMarkerBackgroundChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source != null)
            {
                var marker = source as CtMarker;
                marker.bdMarker.Background = (System.Windows.Media.Brush)e.NewValue;
            }
        }
        private static void OnMarkerForegroundChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source != null)
            {
                var marker = source as CtMarker;
                marker.lbValMarker.Foreground = (System.Windows.Media.Brush)e.NewValue;
            }
        }
        private static void OnMarkerFontWeightChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source != null)
            {
                var marker = source as CtMarker;
                // FontWeight is a struct, so this is an unboxing cast.
                marker.lbValMarker.FontWeight = (FontWeight)e.NewValue;
            }
        }
        #endregion

        #region "Properties"
        public System.Windows.Media.Brush MarkerBrush
        {
            get
            {
                return (System.Windows.Media.Brush)GetValue(MarkerBrushProperty);
            }
            set
            {
                // Setting goes through the dependency property, so the change callback runs and
                // pushes the brush to the border.
                SetValue(MarkerBrushProperty, value);
            }
        }
        public System.Windows.Media.Brush MarkerBackground
        {
            get
            {
                return (System.Windows.Media.Brush)GetValue(MarkerBackgroundProperty);
            }
            set
            {
                SetValue(MarkerBackgroundProperty, value);
            }
        }
        public System.Windows.Media.Brush MarkerForeground
        {
            get
            {
                return (System.Windows.Media.Brush)GetValue(MarkerForegroundProperty);
            }
            set
            {
                SetValue(MarkerForegroundProperty, value);
            }
        }
        public FontWeight MarkerFontWeight
        {
            get
            {
                return (FontWeight)GetValue(MarkerFontWeightProperty);
            }
            set
            {
                SetValue(MarkerFontWeightProperty, value);
            }
        }
        #endregion
    }
}
