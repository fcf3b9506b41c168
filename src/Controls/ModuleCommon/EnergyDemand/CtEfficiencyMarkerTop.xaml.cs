/*
 * Upper efficiency marker control with the same call path as the lower one. Reset sends zero
 * without animation, and the short overload animates from zero.
 */
using System.Windows;
using System.Windows.Controls;


namespace Prideno.Source.Controls.ModuleCommon.EnergyDemand
{
	public partial class CtEfficiencyMarkerTop : UserControl
	{
		public CtEfficiencyMarkerTop()
		{
			InitializeComponent();
		}

		public void Reset()
		{
			SetEnergyDemandLabels(0, CtEfficiencyMarkerWorker.AnimationTypes.None);
		}

		public void SetEnergyDemandLabels(double energyDemand)
		{
			SetEnergyDemandLabels(energyDemand, CtEfficiencyMarkerWorker.AnimationTypes.FromZero);
		}

		public void SetEnergyDemandLabels(double energyDemand, CtEfficiencyMarkerWorker.AnimationTypes animationType)
		{
			// Passes this control's own marker grid, labels, the number 500 and a caption made
			// from two resource texts to the worker.
			CtEfficiencyMarkerWorker.SetEnergyDemandLabel(energyDemand, gdMarker, spLabel, lbValEnergyDemand, lbTxtEnergyDemand, 500, rsMarkerName.Text + " " + rsBuilding.Text, animationType);
		}
	}
}
