/*
 * Lower efficiency marker control that hands every label update to the shared
 * CtEfficiencyMarkerWorker. Reset sends a demand of zero with no animation, and the one-argument
 * overload defaults to animating from zero.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;



namespace Prideno.Source.Controls.ModuleCommon.EnergyDemand
{
	public partial class CtEfficiencyMarkerBottom : UserControl
	{
		public CtEfficiencyMarkerBottom()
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
			// Passes the marker grid, label panel, value and text labels, the number 500, and a
			// caption built from two resource texts joined by a space.
			CtEfficiencyMarkerWorker.SetEnergyDemandLabel(energyDemand, gdMarker, spLabel, lbValEnergyDemand, lbTxtEnergyDemand, 500, rsMarkerName.Text + " " + rsBuilding.Text, animationType);
		}
	}
}
