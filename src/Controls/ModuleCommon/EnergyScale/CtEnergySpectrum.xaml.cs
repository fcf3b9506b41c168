/*
 * Code-behind for a spectrum display whose content comes entirely from its XAML, which the
 * constructor loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleCommon.EnergyScale
{
    /// <summary>
    /// Interaction logic for CtEnergySpectrum.xaml
    /// </summary>
    public partial class CtEnergySpectrum : UserControl
    {
        #region "Constructor"
        public CtEnergySpectrum()
        {
            InitializeComponent();
        }
        #endregion
    }
}
