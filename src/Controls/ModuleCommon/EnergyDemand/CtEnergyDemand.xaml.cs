using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleCommon;
using Prideno.Source.Utility.Converter;
using Prideno.Source.Utility;
using System.Windows.Markup;

namespace Prideno.Source.Controls.ModuleCommon.EnergyDemand
{
	/// <summary>
	/// Interaction logic for CtEnergyDemand.xaml
	/// </summary>
	public partial class CtEnergyDemand : UserControl
    {
	}
}
