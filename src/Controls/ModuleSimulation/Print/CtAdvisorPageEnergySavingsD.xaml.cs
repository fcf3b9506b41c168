/*
 * Code-behind for a print page user control that has no logic of its own: the constructor only
 * calls InitializeComponent, which builds the element tree declared in the matching XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Prideno.Source.Controls.ModuleCommon.EnergyBalance;
using Prideno.Source.Controls.ModuleCommon.EnergyCharacteristics;

namespace Prideno.Source.Controls.ModuleSimulation.Print
{
    /// <summary>
    /// Interaction Logic for CtAdvisorPageEnergySavingsD.xaml
    /// </summary>
    public partial class CtAdvisorPageEnergySavingsD : UserControl
    {
        public CtAdvisorPageEnergySavingsD()
        {
            InitializeComponent();
        }
    } // class
}
