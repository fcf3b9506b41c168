/*
 * Hosts two rows of markers, an upper row for total energy demand and a lower row for primary
 * energy demand, each showing a reference, an optimised and a current value. An expander swaps the
 * lower row for a set of comparison lines, and Reset clears both rows.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleCommon.EnergyScale;

namespace Prideno.Source.Controls.ModuleCommon.EnergyScale
{
    /// <summary>
    /// Interaction logic for CtEnergyScale.xaml
    /// </summary>
    public partial class CtEnergyScale : UserControl
    {
        #region "Event handlers"
        public void OnPropertyChanged(String name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region "Constructor"
        public CtEnergyScale()
        {
            InitializeComponent();
        }
        #endregion

        #region "Methods"
        public void Reset()
        {
            this.ctMarkersUpper.Reset();
            this.ctMarkersLower.Reset();
        }
        public void SetEnergyDemandTotal(double refValue, double curValue, double optValue, CtMarkersWorker.AnimationTypes animationType)
        {
            // The reference marker is always placed without animation, and only the optimised and
            // current markers use the requested animation type.
            this.ctMarkersUpper.SetMarker(CtMarkersWorker.MarkerKind.Left, refValue, CtMarkersWorker.AnimationTypes.None);
            // The middle marker receives optValue and the right marker receives curValue, which
            // differs from the parameter order.
            this.ctMarkersUpper.SetMarker(CtMarkersWorker.MarkerKind.Middle, optValue, animationType);
            this.ctMarkersUpper.SetMarker(CtMarkersWorker.MarkerKind.Right, curValue, animationType);
        }
        public void SetEnergyDemandPrimary(double refValue, double curValue, double optValue, CtMarkersWorker.AnimationTypes animationType)
        {
            // This uses the same layout as the total row, but on the lower marker row.
            this.ctMarkersLower.SetMarker(CtMarkersWorker.MarkerKind.Left, refValue, CtMarkersWorker.AnimationTypes.None);
            this.ctMarkersLower.SetMarker(CtMarkersWorker.MarkerKind.Middle, optValue, animationType);
            this.ctMarkersLower.SetMarker(CtMarkersWorker.MarkerKind.Right, curValue, animationType);
        }
        public void HideComparisionExpander(Boolean isHidden)
        {
            // Collapsed removes the expander from layout entirely, unlike the Hidden state used
            // for the lines and the lower markers.
            this.exComparisionLines.Visibility = isHidden ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
        }
        #endregion

        #region "Event handlers"
        private void gdComparisionLines_Collapsed(object sender, RoutedEventArgs e)
        {
            // Hidden keeps the space reserved, so the comparison lines and the lower markers swap
            // in place without shifting the layout.
            this.gdComparisionLines.Visibility = System.Windows.Visibility.Hidden;
            this.ctMarkersLower.Visibility = System.Windows.Visibility.Visible;
        }
        private void gdComparisionLines_Expanded(object sender, RoutedEventArgs e)
        {
            this.gdComparisionLines.Visibility = System.Windows.Visibility.Visible;
            this.ctMarkersLower.Visibility = System.Windows.Visibility.Hidden;
        }
        #endregion


    }
}
