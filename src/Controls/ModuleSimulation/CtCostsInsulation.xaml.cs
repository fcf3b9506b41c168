/*
 * Shows the cost data of one insulation product in the cost popup by making the given
 * ProductInsulationItem the DataContext of the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSimulation
{
    /// <summary>
    /// Interaction logic for CtCostsInsulation.xaml
    /// </summary>
    public partial class CtCostsInsulation : UserControl
    {
        private Prideno.Source.Data.Catalog.ProductInsulationItem m_productInsulationItem = new Prideno.Source.Data.Catalog.ProductInsulationItem();
        /// <summary>
        /// Blocks binding until InitializeComponent has run; the item constructor chains to the
        /// parameterless one, so the flag is already false when it assigns the item. The default
        /// item is never bound.
        /// </summary>
        private bool m_isInitializing = true;

        public CtCostsInsulation()
        {
            InitializeComponent();
            m_isInitializing = false;

            // Passes both currency text runs of the layout to MasterCatalog.SetCurrency.
            Prideno.Source.Data.Catalog.MasterCatalog.SetCurrency(new System.Windows.Documents.Run[] { rnCurrency1, rnCurrency2 });
        }

        public CtCostsInsulation(Prideno.Source.Data.Catalog.ProductInsulationItem productInsulationItem)
            : this()
        {
            this.ProductInsulationItem = productInsulationItem;
        }

        public Prideno.Source.Data.Catalog.ProductInsulationItem ProductInsulationItem
        {
            get
            {
                return m_productInsulationItem;
            }
            set
            {
                m_productInsulationItem = value;

                if (!m_isInitializing)
                {
                    this.DataContext = m_productInsulationItem;
                }
            }
        }
    }
}
