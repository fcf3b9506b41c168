using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleCommon;
using Prideno.Source.Controls.ModuleCommon.EnergyScale;
using Prideno.Source.Utility.Converter;
using Prideno.Source.Controls.ModuleCommon.EnergyDemand;
using System.ComponentModel;
using Prideno.Source.Utility.DragAndDrop;

namespace Prideno.Source.Controls.ModuleCommon.EnergyMeter
{
	/// <summary>
	/// Interaction logic for CtEnergyMeter.xaml
	/// </summary>
	public partial class CtEnergyMeter : UserControl, INotifyPropertyChanged
    {
	}
}
