/*
 * Lower marker row; it supplies the named border and marker elements from its XAML to the shared
 * base class.
 */
using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleCommon.EnergyScale
{
    /// <summary>
    /// Interaction logic for CtMarkersLower.xaml
    /// </summary>
    public partial class CtMarkersLower : CtMarkersAbstract
    {
        #region "Constructor"
        public CtMarkersLower()
        {
            InitializeComponent();
        }
        #endregion

        #region "Methods"
        /// <summary>
        /// The pairs come in the order left, middle, right, then the interval border, which has no
        /// marker and so passes null.
        /// </summary>
        protected override MarkerControls[] GetMarkerControls()
        {
            return new MarkerControls[] { new MarkerControls(this.bdLeft, this.mkLeft), new MarkerControls(this.bdMiddle, this.mkMiddle), new MarkerControls(this.bdRight, this.mkRight), new MarkerControls(this.bdInterval, null) };
        }
        #endregion
    }
}
