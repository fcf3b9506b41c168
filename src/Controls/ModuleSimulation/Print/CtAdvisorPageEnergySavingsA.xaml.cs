/*
 * A user control with no code of its own; the constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSimulation.Print
{
	///
	/// Interaction logic for CtAdvisorPageEnergySavingsA.xaml
	///
	public partial class CtAdvisorPageEnergySavingsA : UserControl
	{
		public CtAdvisorPageEnergySavingsA()
		{
			InitializeComponent();
		}
	}
}
