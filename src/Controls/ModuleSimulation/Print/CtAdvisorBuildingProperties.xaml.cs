/*
 * A user control whose content comes wholly from its XAML, which InitializeComponent loads in the
 * constructor.
 */
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSimulation.Print
{
	///
	/// Interaction logic for CtAdvisorBuildingProperties.xaml
	///
	public partial class CtAdvisorBuildingProperties : UserControl
	{
		public CtAdvisorBuildingProperties()
		{
			InitializeComponent();
		}
	}
}
