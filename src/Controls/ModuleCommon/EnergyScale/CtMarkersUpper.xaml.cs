/*
 * Upper marker row; it supplies the named border and marker elements from its XAML to the shared
 * base class.
 */
using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleCommon.EnergyScale
{
    /// <summary>
    /// Interaction logic for CtMarkersUpper.xaml
    /// </summary>
    public partial class CtMarkersUpper : CtMarkersAbstract
    {
        #region "Constructor"
        public CtMarkersUpper()
        {
            InitializeComponent();
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// The pairs come in the same order as the lower row, and the interval border again carries
        /// a null marker.
        /// </summary>
        protected override MarkerControls[] GetMarkerControls()
        {
            return new MarkerControls[] { new MarkerControls(this.bdLeft, this.mkLeft), new MarkerControls(this.bdMiddle, this.mkMiddle), new MarkerControls(this.bdRight, this.mkRight), new MarkerControls(this.bdInterval, null) };
        }
        #endregion
    }
}
