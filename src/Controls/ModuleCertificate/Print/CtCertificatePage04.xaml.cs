/*
 * Code-behind for the fourth certificate print page control. The constructor only loads the layout
 * and content declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;


using Prideno.Source.Utility.Misc;
using System.Windows.Markup;


namespace Prideno.Source.Controls.ModuleCertificate.Print
{
    public partial class CtCertificatePage04 : UserControl
    {
        public CtCertificatePage04()
        {
            InitializeComponent();
        }
    }
}
