/*
 * Shows total energy consumption as formatted text and slides its label panel along the spectrum
 * scale in proportion to the value, capped to the range 0 to 400. The public method forwards to a
 * private helper that formats, clamps, maps to a left margin and animates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using Prideno.Source.Utility.Misc;


namespace Prideno.Source.Controls.ModuleCommon.EnergyDemand
{
	public partial class CtEnergyConsumption : UserControl
	{
		public CtEnergyConsumption()
		{
			InitializeComponent();
		}

		public void SetEnergyDemandLabels(double energyConsumptionTotal)
		{
			SetEnergyDemandLabel(energyConsumptionTotal, spEnergyConsumptionTotal, lbValEnergyConsumptionTotal);
		}

		private void SetEnergyDemandLabel(double energyConsumption, StackPanel spEnergyConsumption, Label lbValEnergyConsumption)
		{
			// Formatting happens before clamping, so the text still shows the real value when it
			// lies beyond the scale.
			lbValEnergyConsumption.Content = StringX.FormatDF2(energyConsumption);
			energyConsumption = (energyConsumption < 0.0 ? 0.0 : (energyConsumption > 400.0 ? 400.0 : energyConsumption));
			// Maps 0–400 onto the scale width minus 40. With a 440-wide scale, 250 gives a left
			// margin of 250, and 500 is clamped to 400.
			var newMargin = energyConsumption * ((ctSpectrum.gdScale.Width - 40.0) / 400.0);
			var markerMoving = new ThicknessAnimation();
			// Each call starts from a left margin of zero and keeps the other three sides
			// unchanged.
			markerMoving.From = new Thickness(0, spEnergyConsumption.Margin.Top, spEnergyConsumption.Margin.Right, spEnergyConsumption.Margin.Bottom);
			markerMoving.To = new Thickness(newMargin, spEnergyConsumption.Margin.Top, spEnergyConsumption.Margin.Right, spEnergyConsumption.Margin.Bottom);
			markerMoving.Duration = TimeSpan.FromSeconds(0.75);
			markerMoving.AccelerationRatio = 0.33;
			markerMoving.DecelerationRatio = 0.20;
			spEnergyConsumption.BeginAnimation(FrameworkElement.MarginProperty, markerMoving);
		}
	}
}
