/*
 * Code-behind for a print page user control whose constructor only builds the element tree
 * declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Prideno.Source.Controls.ModuleSimulation.Print
{
    /// <summary>
    /// Interaction Logic for CtAdvisorPageRemarks.xaml
    /// </summary>
    public partial class CtAdvisorPageRemarks : UserControl
    {
        public CtAdvisorPageRemarks()
        {
            InitializeComponent();
        }
    } // class
}
