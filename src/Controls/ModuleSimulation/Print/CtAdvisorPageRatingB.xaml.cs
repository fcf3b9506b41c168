/*
 * A user control with no added logic; its constructor only loads the XAML content.
 */
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSimulation.Print
{
	///
	/// Interaction logic for CtAdvisorPageRatingB.xaml
	///
	public partial class CtAdvisorPageRatingB : UserControl
	{
		public CtAdvisorPageRatingB()
		{
			InitializeComponent();
		}
	}
}
