using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSimulation.Print
{
    /// <summary>
    /// Interaction logic for CtAdvisorPageRatingA.xaml
    /// </summary>
    public partial class CtAdvisorPageRatingA : UserControl
    {
		// public methods
        public CtAdvisorPageRatingA()
		{
			this.InitializeComponent();

            // The comparison expander of the energy scale is hidden on this page.
            ctEnergyScale.HideComparisionExpander(true);
		}
	}
}
