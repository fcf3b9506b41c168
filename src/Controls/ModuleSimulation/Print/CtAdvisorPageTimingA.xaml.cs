/*
 * Code-behind for a user control with no logic of its own; its content comes from the XAML that
 * InitializeComponent loads.
 */
using System.Windows.Controls;
using System.Windows;

namespace Prideno.Source.Controls.ModuleSimulation.Print
{
    public partial class CtAdvisorPageTimingA : UserControl
    {
        //-----------------------------------------------------------------
        public CtAdvisorPageTimingA()
        {
            InitializeComponent();
        }//constructor

    }
}
