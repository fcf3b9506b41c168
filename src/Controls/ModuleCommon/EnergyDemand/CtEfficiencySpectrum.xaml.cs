using System.Windows;
using System.Windows.Controls;

using Prideno.Source.Utility.Observation;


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
