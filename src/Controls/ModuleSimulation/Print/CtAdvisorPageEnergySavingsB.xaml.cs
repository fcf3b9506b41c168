/*
 * A user control whose whole layout is in XAML, loaded by InitializeComponent in the constructor.
 */
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSimulation.Print
{
	///
	/// Interaction logic for CtAdvisorPageEnergySavingsB.xaml
	///
	public partial class CtAdvisorPageEnergySavingsB : UserControl
	{
		public CtAdvisorPageEnergySavingsB()
		{
			InitializeComponent();
		}
	}
}
