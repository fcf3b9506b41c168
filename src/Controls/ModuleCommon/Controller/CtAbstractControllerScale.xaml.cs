/*
 * Wraps a slider in a scale control that shows rounded minimum and maximum labels, an optional
 * reference mark and a two-coloured threshold band, and republishes the slider's value as a
 * notifying Value property. Minimum, Maximum and ScaleWidth are cached in fields that the
 * Threshold setter reads to size the red and green bands, so they should be set before Threshold.
 * Changing ScaleWidth re-applies the stored threshold, but changing Minimum or Maximum does not.
 * Moving the slider writes Value, which raises PropertyChanged for bindings.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleCommon.Controller
{
    /// <summary>
    /// Interaction logic for CtAbstractControllerScale.xaml
    /// </summary>
    public partial class CtAbstractControllerScale : UserControl, INotifyPropertyChanged
    {
        #region "Private members"
        private double m_maximum;
        private double m_minimum;
        private double m_scaleWidth;
        private double m_tickFrequency;
        private bool m_isSnapToTickEnabled = true;
        private double m_threshold;
        private double m_value;
        #endregion

        #region "Constructor"
        public CtAbstractControllerScale()
        {
            InitializeComponent();
        }
        #endregion

        #region "Event handlers"
        public void OnPropertyChanged(String name)
        {
            // The delegate is copied to a local first, so a subscriber leaving between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Slider moves flow into Value, so the field is updated and PropertyChanged is raised for
        /// listeners.
        /// </summary>
        private void slScale_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Set properties
            this.Value = e.NewValue;
        }
        #endregion

        #region "Properties"
        public double Maximum
        {
            get { return m_maximum; }
            set
            {
                // The value is rounded to two decimals, so 3.14159 becomes 3.14, and that rounded
                // value is what the label and the slider receive.
                m_maximum = Math.Round(value, 2);
                lbValMaxWidth.Content = m_maximum;
                slScale.Maximum = m_maximum;
            }
        }
        public double Minimum
        {
            get { return m_minimum; }
            set
            {
                // This uses the same rounding as Maximum, and Threshold reads this field as the
                // left end of the scale.
                m_minimum = Math.Round(value, 2);
                lbValMinWidth.Content = m_minimum;
                slScale.Minimum = m_minimum;
            }
        }
        public double ScaleWidth
        {
            get { return m_scaleWidth; }
            set
            {
                // Zero or negative widths are ignored, and the previous width stays in place.
                if (value > 0)
                {
                    m_scaleWidth = this.gdScale.Width = value;
                    // Re-assigning the stored threshold recomputes the band sizes for the new
                    // width.
                    Threshold = this.Threshold;
                }
            }
        }
        public double TickFrequency
        {
            get { return m_tickFrequency; }
            set
            {
                // One step drives the ticks, arrow-key changes and track-click changes, so
                // snapping and stepping stay aligned.
                slScale.TickFrequency = value;
                slScale.SmallChange = value;
                slScale.LargeChange = value;
            }
        }
        public bool IsSnapToTickEnabled
        {
            get { return m_isSnapToTickEnabled; }
            set
            {
                slScale.IsSnapToTickEnabled = value;
            }
        }
        public double Reference
        {
            get { return slScale.SelectionStart; }
            set
            {
                // Start and end are equal, so the selection draws as a single mark. It is shown
                // only for positive values, so zero or below hides it.
                slScale.SelectionStart = slScale.SelectionEnd = value;
                slScale.IsSelectionRangeEnabled = value > 0;
            }
        }
        public double Threshold
        {
            get { return m_threshold; }

            set
            {
                m_threshold = value;

                try
                {
                    // Zero means no threshold: the geometry is left untouched and both bands are
                    // hidden below.
                    if (value != 0)
                    {
                        // The magnitude gives the position on the scale, and the sign only decides
                        // which side is red.
                        double threshold = value > 0 ? value : -value;

                        if (value > 0)
                        {
                            // This maps the threshold from the Minimum..Maximum range onto the
                            // width minus twice the right margin. For example, min 0, max 100,
                            // width 200, margin 10 and threshold 50 give 50*180/100 = 90.
                            double lengthRed = (threshold - m_minimum) * (m_scaleWidth - gdThresholdRed.Margin.Right*2) / (m_maximum - m_minimum);
                            // With those numbers the red band starts at 90 and is 200 - 10 - 90 =
                            // 100 wide. Green starts at the margin of 10 and takes 200 - 100 =
                            // 100.
                            double lengthGreen = m_scaleWidth - gdThresholdRed.Margin.Right - lengthRed;

                            gdThresholdRed.Margin = new Thickness(lengthRed, gdThresholdRed.Margin.Top, gdThresholdRed.Margin.Right, 0);
                            gdThresholdRed.Width = lengthGreen;

                            gdThresholdGreen.Width = m_scaleWidth - lengthGreen;
                            gdThresholdGreen.Margin = new Thickness(gdThresholdGreen.Margin.Right, gdThresholdGreen.Margin.Top, gdThresholdGreen.Margin.Right, 0);
                        }
                        else
                        {
                            // For a negative threshold the colours swap. Red runs from the margin
                            // for the mapped length (90 in the example), and green starts at 90
                            // with width 200 - 10 - 90 = 100.
                            double lengthRed = (threshold - m_minimum) * (m_scaleWidth - gdThresholdRed.Margin.Right*2) / (m_maximum - m_minimum);
                            gdThresholdRed.Margin = new Thickness(gdThresholdRed.Margin.Right, gdThresholdRed.Margin.Top, gdThresholdRed.Margin.Right, 0);
                            gdThresholdRed.Width = lengthRed;

                            gdThresholdGreen.Margin = new Thickness(lengthRed, gdThresholdGreen.Margin.Top, gdThresholdGreen.Margin.Right, 0);
                            gdThresholdGreen.Width = m_scaleWidth - gdThresholdGreen.Margin.Right - lengthRed;
                        }
                    }
                    gdThresholdRed.Visibility = value == 0 ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
                    gdThresholdGreen.Visibility = value == 0 ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
                }
                catch
                {

                }
            }
        }
        public double Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                slScale.Value = value;
                // PropertyChanged is raised on every assignment, including those that come back
                // from the slider.
                OnPropertyChanged("Value");
            }
        }
        #endregion
    }
}
