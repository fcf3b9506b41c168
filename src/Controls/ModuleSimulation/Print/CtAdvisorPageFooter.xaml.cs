/*
 * Code-behind for a footer user control whose content comes from its XAML via InitializeComponent;
 * the second constructor can swap in a caller-supplied logo bitmap.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Prideno.Source.Controls.ModuleSimulation.Print
{
    public partial class CtAdvisorPageFooter : UserControl
    {
        //-----------------------------------------------------------------
        public CtAdvisorPageFooter()
        {
            InitializeComponent();
        }//constructor

        public CtAdvisorPageFooter(BitmapSource bmsLogoFooter)
        {
            InitializeComponent();
            // With a null bitmap, imCustomizingLogo keeps whatever source its XAML gives it.
            if (bmsLogoFooter != null)
            {
                imCustomizingLogo.Source = bmsLogoFooter;
            }
        }//constructor

    }
}
