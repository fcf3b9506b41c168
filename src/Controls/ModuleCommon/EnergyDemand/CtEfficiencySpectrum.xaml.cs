/*
 * Code-behind for the efficiency spectrum control, which only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;



namespace Prideno.Source.Controls.ModuleCommon.EnergyDemand
{
	public partial class CtEfficiencySpectrum : UserControl
	{
		public CtEfficiencySpectrum()
		{
			InitializeComponent();
		}
	}
}
