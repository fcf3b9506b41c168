/*
 * Code-behind for a user control with no logic of its own; InitializeComponent builds its content
 * from the paired XAML.
 */
using System.Windows.Controls;
using System.Windows;

namespace Prideno.Source.Controls.ModuleSimulation.Print
{
    public partial class CtAdvisorPageNoticeA : UserControl
    {
        //-----------------------------------------------------------------
        public CtAdvisorPageNoticeA()
        {
            InitializeComponent();
        }//constructor

    }
}
