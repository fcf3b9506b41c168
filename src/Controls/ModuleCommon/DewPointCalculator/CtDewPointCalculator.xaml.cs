/*
 * Code-behind for a dew point calculator control. It keeps the inner temperature, outer
 * temperature, relative humidity and wall widths, and exposes them to its XAML bindings and to the
 * graph control ctDewPointGraph. Clicking a value label opens a popup textbox. Enter, Tab or
 * Escape closes it, and the Closed handler parses, clamps and stores the entered value, then
 * re-runs the graph's size-changed handler. PopUpInputHelper maps whichever control raised an
 * event to its popup, textbox, labels and kind of value.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using Prideno.Source.Utility.Misc;
using Prideno.Source.Utility.CustomControls;
using System.ComponentModel;
using Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel;

namespace Prideno.Source.Controls.ModuleCommon.DewPointCalculator
{
    /// <summary>
    /// Interaction logic for CtDewPointCalculator.xaml
    /// </summary>
    public partial class CtDewPointCalculator : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Replaced as a whole through the DewPointData setter, which also pushes the widths into
        /// the cross-section controls.
        /// </summary>
        DewPointData m_dewPointData = new DewPointData();
        double m_temperatureInner = 19;
        double m_temperatureOuter = 0;
        double m_relativeHumidity = 50;
        double m_criticalDistance = 0;
        double m_combinedWallWidth = 0;
        /// <summary>
        /// Re-entrancy flag for OnPropertyChanged: it is true while subscribers are being notified.
        /// </summary>
        bool m_isWorking;

        public CtDewPointCalculator()
        {
            // Must run first, because the named controls used on the next line are null before it.
            InitializeComponent();
            // Hands the graph a back-reference to this control; the Closed handler later calls
            // into the same graph.
            ctDewPointGraph.CtDewPointCalculator = this;
            // XAML bindings in this control resolve against the properties below.
            DataContext = this;
        }

        /// <summary>
        /// Hover highlight: the border and background are brushes built from the label's own
        /// foreground at opacities 0.5 and 0.15.
        /// </summary>
        private void lbTemp_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as Label).BorderThickness = new Thickness(1.5, 1.5, 1.5, 1.5);
            (sender as Label).BorderBrush = CustomColors.SetOpacityToColor((sender as Label).Foreground as SolidColorBrush, 0.5);
            (sender as Label).Background = CustomColors.SetOpacityToColor((sender as Label).Foreground as SolidColorBrush, 0.15);
        }

        private void lbTemp_MouseLeave(object sender, MouseEventArgs e)
        {
            (sender as Label).BorderThickness = new Thickness(0, 0, 0, 0);
            (sender as Label).BorderBrush = Brushes.Transparent;
            (sender as Label).Background = Brushes.Transparent;
        }

        private void lbTemp_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marks the routed mouse event as handled so it stops here.
            e.Handled = true;

            // A fresh helper is built per event; it resolves the clicked label to its popup and
            // textbox.
            PopUpInputHelper helper = new PopUpInputHelper(this, sender);
            // The popup is null when the sender matches no known control, so unknown senders do
            // nothing.
            if (helper.popup != null && !helper.popup.IsOpen)
            {
                helper.popup.IsOpen = true;
                Prideno.Source.Utility.Misc.FocusX.Focus(helper.textbox);
            }
        }

        private void tbTemp_KeyDown(object sender, KeyEventArgs e)
        {
            PopUpInputHelper helper = new PopUpInputHelper(this, sender);
            if (helper.popup != null)
            {
                // Any of these keys closes the popup; closing raises poTemp_Closed, which commits
                // the typed value.
                if (e.Key == Key.Enter || e.Key == Key.Enter || e.Key == Key.Tab || e.Key == Key.Escape)
                {
                    e.Handled = true;
                    if (helper.popup.IsOpen)
                    {
                        helper.popup.IsOpen = false;
                    }
                }
            }
        }

        private void poTemp_Closed(object sender, EventArgs e)
        {
            PopUpInputHelper helper = new PopUpInputHelper(this, sender);
            // An empty textbox leaves every value and label unchanged.
            if (!string.IsNullOrEmpty(helper.textbox.Text))
            {
                try
                {
                    // Strips the unit symbols shown in the labels, so "55%" or "21°" parse as
                    // numbers.
                    string valueString = helper.textbox.Text.Replace("%", "").Replace("°", "");
                    double value = 0;
                    // If parsing fails, TryParse sets value to 0, so bad text is treated as zero.
                    Double.TryParse(valueString, out value);
                    value = Math.Round(value, 2);
                    if (helper.isHumidity)
                    {
                        // Humidity is clamped to 0..100; for example, "120%" becomes 120, then
                        // 100, and both labels show the formatted 100 followed by "%".
                        value = value > 100 ? 100 : value;
                        value = value < 0 ? 0 : value;
                        helper.label1.Content = helper.label2.Content = value.FormatDF0() + "%";
                        RelativeHumidity = value;
                    }
                    else
                    {
                        // Temperatures are first clamped to -20..40.
                        value = value > 40 ? 40 : value;
                        value = value < -20 ? -20 : value;
                        if (helper.isInner)
                        {
                            // Inner must stay above outer. With outer 0, an entry of -5 becomes 1
                            // and an entry of 50 becomes 40.
                            value = value <= m_temperatureOuter ? m_temperatureOuter + 1 : value;
                            this.TemperatureInner = value;
                        }
                        else
                        {
                            // Outer must stay below inner. With inner 19, an entry of 25 becomes
                            // 18.
                            value = value >= m_temperatureInner ? m_temperatureInner - 1 : value;
                            this.TemperatureOuter = value;
                        }
                        helper.label1.Content = helper.label2.Content = value.FormatDF0() + "°";
                    }
                    // Invokes the graph's size-changed handler directly, with null arguments,
                    // after the new value is stored.
                    ctDewPointGraph.cvGraph_SizeChanged(null, null);
                }
                catch { }
            }
        }

        #region PropertyChanged

        /// <summary>
        /// Drops every PropertyChanged subscriber at once.
        /// </summary>
        public virtual void UnsubscribeEvents()
        {
            PropertyChanged = null;
        }

        // Create the OnPropertyChanged method to raise the event 
        public void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            // While a notification is in progress, nested calls (for example, a handler setting
            // another property) raise nothing.
            if (handler != null && !m_isWorking)
            {
                try
                {
                    m_isWorking = true;
                    handler(this, new PropertyChangedEventArgs(name));
                }
                finally
                {
                    // Reset in finally so that a throwing handler does not block all later
                    // notifications.
                    m_isWorking = false;
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Data

        public DewPointData DewPointData
        {
            get
            {
                return m_dewPointData;
            }
            // Setting this updates both cross-section widths, the combined width and the critical
            // distance. For example, insulation 10 and wall 30 give a combined width of 40 and a
            // critical distance of 10.
            set
            {
                m_dewPointData = value;
                ctCrossSectionInsulation.CrossSectionWidth = m_dewPointData.widthInsulation;
                ctCrossSectionWall.CrossSectionWidth = m_dewPointData.widthWallOnly;
                this.CombinedWallWidth = m_dewPointData.widthInsulation + m_dewPointData.widthWallOnly;
                this.CriticalDistance = m_dewPointData.widthWallOnly / 3;
            }
        }

        public double TemperatureInner
        {
            get
            {
                return m_temperatureInner;
            }
            set
            {
                this.m_temperatureInner = value;
                OnPropertyChanged("TemperatureInner");
            }
        }

        public double TemperatureOuter
        {
            get
            {
                return m_temperatureOuter;
            }
            set
            {
                this.m_temperatureOuter = value;
                OnPropertyChanged("TemperatureOuter");
            }
        }

        public double RelativeHumidity
        {
            get
            {
                return m_relativeHumidity;
            }
            set
            {
                this.m_relativeHumidity = value;
                OnPropertyChanged("RelativeHumidity");
            }
        }

        public double CriticalDistance
        {
            get
            {
                return m_criticalDistance;
            }
            // Unlike the other properties, this setter raises no PropertyChanged, so bindings are
            // not told when it changes.
            set
            {
                m_criticalDistance = value;
            }
        }

        public double CombinedWallWidth
        {
            get
            {
                return m_combinedWallWidth;
            }
            set
            {
                m_combinedWallWidth = value;
                // Writes the label directly as well as notifying bindings.
                lbCombinedWallWidth.Content = m_combinedWallWidth.FormatDF0();
                OnPropertyChanged("CombinedWallWidth");
            }
        }

        #endregion

        #region Helper Class

        /// <summary>
        /// Resolves any one of the textbox, popup or label for a value to the full set of controls
        /// for that value, plus flags telling the Closed handler whether the value is humidity and
        /// which temperature to update.
        /// </summary>
        class PopUpInputHelper
        {
            CtDewPointCalculator m_rootControl;
            public Popup popup;
            public TextBox textbox;
            public Label label1;
            public Label label2;
            /// <summary>
            /// These initializers are always overwritten, because SetControls resets both flags to
            /// false.
            /// </summary>
            public bool isInner = true;
            public bool isHumidity = true;

            public PopUpInputHelper(CtDewPointCalculator rootControl, object sender)
            {
                m_rootControl = rootControl;
                SetControls(sender);
            }

            public void SetControls(object sender)
            {
                // Reset so a non-matching sender leaves both flags false and the control fields
                // null.
                isInner = false;
                isHumidity = false;

                // Each block matches the sender by reference against the three controls of one
                // value and returns on the first match.
                if (sender == m_rootControl.tbTempInnerHi || sender == m_rootControl.poTempInnerHi || sender == m_rootControl.lbTempInnerHi)
                {
                    popup = m_rootControl.poTempInnerHi;
                    textbox = m_rootControl.tbTempInnerHi;
                    label1 = m_rootControl.lbTempInnerHi;
                    label2 = m_rootControl.lbTempOuterHi;
                    isInner = true;
                    return;
                }

                if (sender == m_rootControl.tbTempInnerLo || sender == m_rootControl.poTempInnerLo || sender == m_rootControl.lbTempInnerLo)
                {
                    popup = m_rootControl.poTempInnerLo;
                    textbox = m_rootControl.tbTempInnerLo;
                    label1 = m_rootControl.lbTempInnerLo;
                    label2 = m_rootControl.lbTempOuterLo;
                    isInner = false;
                    return;
                }

                if (sender == m_rootControl.tbTempOuterHi || sender == m_rootControl.poTempOuterHi || sender == m_rootControl.lbTempOuterHi)
                {
                    popup = m_rootControl.poTempOuterHi;
                    textbox = m_rootControl.tbTempOuterHi;
                    label1 = m_rootControl.lbTempOuterHi;
                    label2 = m_rootControl.lbTempInnerHi;
                    isInner = true;
                    return;
                }

                if (sender == m_rootControl.tbTempOuterLo || sender == m_rootControl.poTempOuterLo || sender == m_rootControl.lbTempOuterLo)
                {
                    popup = m_rootControl.poTempOuterLo;
                    textbox = m_rootControl.tbTempOuterLo;
                    label1 = m_rootControl.lbTempOuterLo;
                    label2 = m_rootControl.lbTempInnerLo;
                    isInner = false;
                    return;
                }

                if (sender == m_rootControl.tbHumidity || sender == m_rootControl.poHumidity || sender == m_rootControl.lbHumidity)
                {
                    popup = m_rootControl.poHumidity;
                    textbox = m_rootControl.tbHumidity;
                    label1 = m_rootControl.lbHumidity;
                    // Humidity has a single label, so label1 and label2 point to the same control.
                    label2 = m_rootControl.lbHumidity;
                    isHumidity = true;
                    return;
                }
            }
        }
        #endregion
    }
}
