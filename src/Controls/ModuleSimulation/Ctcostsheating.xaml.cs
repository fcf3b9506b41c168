/*
 * Shows the heating product's costs, and the solar costs in a second grid row, by binding the
 * control to a ProductHeatingItem. Setting ProductHeatingItem sets it as the DataContext once
 * construction has cleared m_isInitializing.
 */
namespace Prideno.Source.Controls.ModuleSimulation
{
    using Prideno.Source.Data.Catalog;
    using Prideno.Source.Utility.Misc;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CtCostsHeating.xaml
    /// </summary>
    public partial class CtCostsHeating : UserControl
    {
        /// <summary>
        /// Holds an empty item until a product is given.
        /// </summary>
        private ProductHeatingItem m_productHeatingItem = new ProductHeatingItem();

        public CtCostsHeating()
        {
            InitializeComponent();

            // Field initialisers run before this body, so the flag is true while
            // InitializeComponent runs, and any ProductHeatingItem set in that time does not
            // change DataContext.
            m_isInitializing = false;

            // Sets the currency shown in the heating and solar currency runs.
            MasterCatalog.SetCurrency(rnCurrencyHeating, rnCurrencySolar);
        }

        /// <param name="productHeatingItem"></param>
        /// <param name="isSolarSupported"></param>
        public CtCostsHeating(ProductHeatingItem productHeatingItem, bool isSolarSupported)
            : this()
        {
            // The chained constructor has already cleared the flag, so this sets DataContext right
            // away.
            ProductHeatingItem = productHeatingItem;

            // Collapsed hides row 1 (the solar costs) and takes away its space as well.
            GridX.SetRowVisibility(gdCosts, 1, isSolarSupported ? Visibility.Visible : Visibility.Collapsed);
        }

        // -------------------------------------------------------------------------
        //  Misc Properties
        // -------------------------------------------------------------------------

        private bool m_isInitializing = true;

        public ProductHeatingItem ProductHeatingItem
        {
            get
            {
                return m_productHeatingItem;
            }
            set
            {
                m_productHeatingItem = value;

                // Before initialisation ends, only the field changes.
                if (!m_isInitializing)
                {
                    this.DataContext = m_productHeatingItem;
                }
            }
        }
    }
}
