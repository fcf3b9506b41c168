/*
 * Feeds two marker controls from a pair of energy-demand figures: the total goes to ctMarkerTop
 * and the primary value to ctMarkerBottom, with both given the same animation type. The
 * two-argument overload and Reset both call the three-argument overload with AnimationTypes.None,
 * and Reset passes zero for both figures.
 */
using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleCommon.EnergyDemand
{
    /// <summary>
    /// Interaction logic for CtEnergyDemand.xaml
    /// </summary>
    public partial class CtEnergyDemand : UserControl
    {         
        public CtEnergyDemand()
        {
                    
            this.InitializeComponent();
        }

        public void Reset()
        {
            this.SetEnergyDemandLabels(0, 0, CtEfficiencyMarkerWorker.AnimationTypes.None);
        }

        public void SetEnergyDemandLabels(double energyDemandTotal, double energyDemandPrimary)
        {
            this.SetEnergyDemandLabels(energyDemandTotal, energyDemandPrimary, CtEfficiencyMarkerWorker.AnimationTypes.None);
        }

        public void SetEnergyDemandLabels(double energyDemandTotal, double energyDemandPrimary, CtEfficiencyMarkerWorker.AnimationTypes animationType)
        {
            ctMarkerTop.SetEnergyDemandLabels(energyDemandTotal, animationType);
            ctMarkerBottom.SetEnergyDemandLabels(energyDemandPrimary, animationType);
        }
    }
}
