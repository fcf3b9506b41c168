/*
 * Shows the cost data of one window product by making the given ProductWindowItem the DataContext
 * of the XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSimulation
{
    /// <summary>
    /// Interaction logic for CtCostsWindow.xaml
    /// </summary>
    public partial class CtCostsWindow : UserControl
    {
        private Prideno.Source.Data.Catalog.ProductWindowItem m_productWindowItem = new Prideno.Source.Data.Catalog.ProductWindowItem();
        /// <summary>
        /// Blocks binding until InitializeComponent has run; the item constructor chains to the
        /// parameterless one, so the flag is already false when it assigns the item. The default
        /// item is never bound.
        /// </summary>
        private bool m_isInitializing = true;

        public CtCostsWindow()
        {
            InitializeComponent();
            m_isInitializing = false;

            // Passes the currency text run of the layout to MasterCatalog.SetCurrency.
            Prideno.Source.Data.Catalog.MasterCatalog.SetCurrency(new System.Windows.Documents.Run[] { rnCurrency });
        }

        public CtCostsWindow(Prideno.Source.Data.Catalog.ProductWindowItem productWindowItem)
            : this()
        {
            this.ProductWindowItem = productWindowItem;
        }

        public Prideno.Source.Data.Catalog.ProductWindowItem ProductWindowItem
        {
            get
            {
                return m_productWindowItem;
            }
            set
            {
                m_productWindowItem = value;

                if (!m_isInitializing)
                {
                    this.DataContext = m_productWindowItem;
                }
            }
        }
    }
}
