/*
 * Code-behind for the energy demand comparison control; its constructor only loads the XAML
 * layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Prideno.Source.Controls.ModuleCommon.EnergyDemand
{
	public partial class CtEnergyDemandComparision : UserControl
	{
		public CtEnergyDemandComparision()
		{
			InitializeComponent();
		}
	}
}
