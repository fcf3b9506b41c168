using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using MessageBoxImage = System.Windows.MessageBoxImage;
using MessageBoxResult = System.Windows.MessageBoxResult;

namespace Prideno.Source.Controls.ModuleSimulation.Print
{
    /// <summary>
    /// Interaction logic for CtAdvisorPageEnergySavingsC.xaml
    /// </summary>
    public partial class CtAdvisorPageEnergySavingsC : System.Windows.Controls.UserControl
    {
        #region Initializations

        /// <summary>
        /// Initialize all Elements and Controls.
        /// </summary>
        public CtAdvisorPageEnergySavingsC()
        {
            // InitializeComponent must run first: it creates the ctEnergyScale field from the
            // XAML, so calling HideComparisionExpander before it would hit a null reference.
            InitializeComponent();
            // Set Windows that might be embedded from here.
            ctEnergyScale.HideComparisionExpander(true);
        }

        #endregion
    }
}
