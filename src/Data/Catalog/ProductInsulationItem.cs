using Prideno.Source.Controls.ModuleSurvey;

namespace Prideno.Source.Data.Catalog
{
    /// <summary>
    /// A insulation item.
    /// </summary>
    public class ProductInsulationItem : AbstractCloneable
    {
        /// <summary>
        /// Information about the product.
        /// </summary>
        private ProductInformationData m_productInformationData = new ProductInformationData();

        /// <summary>
        /// The classification key.
        /// </summary>
        private string m_classificationKey = "";

        /// <summary>
        /// The tcc factor.
        /// </summary>
        private double m_tcc = 0.01;

        /// <summary>
        /// The minimum width.
        /// </summary>
        private double m_widthMin = 0.0;

        /// <summary>
        /// The price of the minimum width.
        /// </summary>
        private double m_widthMinCostsPerSqm = 0.0;

        /// <summary>
        /// The maximum width.
        /// </summary>
        private double m_widthMax = 1.0;

        /// <summary>
        /// The price of the maximum width.
        /// </summary>
        private double m_widthMaxCostsPerSqm = 0.0;

        /// <summary>
        /// The raster width.
        /// </summary>
        private double m_widthRaster = 1.0;

        /// <summary>
        /// Gets or sets the product information data.
        /// </summary>
        /// <value>
        /// The product information data.
        /// </value>
        public ProductInformationData ProductInformationData
        {
            get
            {
                // This is a reference shared with the caller; AbstractCloneable's Clone decides
                // whether copies share it.
                return m_productInformationData;
            }
            set
            {
                m_productInformationData = value;
            }
        }

        /// <summary>
        /// Gets or sets the classification key.
        /// </summary>
        /// <value>
        /// The classification key.
        /// </value>
        public string ClassificationKey
        {
            get
            {
                // Lookups in ProductInsulation compare this key by exact string equality, or by
                // prefix.
                return m_classificationKey;
            }
            set
            {
                m_classificationKey = value;
            }
        }

        /// <summary>
        /// Gets or sets the tcc factor.
        /// </summary>
        /// <value>
        /// The tcc factor.
        /// </value>
        public double Tcc
        {
            get
            {
                // The default of 0.01 applies whenever the catalog file omits the value.
                return m_tcc;
            }
            set
            {
                m_tcc = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimum width.
        /// </summary>
        /// <value>
        /// The minimum width.
        /// </value>
        public double WidthMin
        {
            get
            {
                // MergeCatalogs keeps the user's value only when it is above zero, so the default
                // of 0 is always replaced by the new catalog's value.
                return m_widthMin;
            }
            set
            {
                m_widthMin = value;
            }
        }

        /// <summary>
        /// Gets or sets the price of the minimum insulation width.
        /// </summary>
        /// <value>
        /// The price of the minimum insulation width.
        /// </value>
        public double WidthMinCostsPerSqm
        {
            get
            {
                // A price of zero counts as unset when merging and is replaced by the new
                // catalog's price.
                return m_widthMinCostsPerSqm;
            }
            set
            {
                m_widthMinCostsPerSqm = value;
            }
        }

        /// <summary>
        /// Gets or sets the maximum width.
        /// </summary>
        /// <value>
        /// The maximum width.
        /// </value>
        public double WidthMax
        {
            get
            {
                // The default range is 0 to 1 when the file gives no widths.
                return m_widthMax;
            }
            set
            {
                m_widthMax = value;
            }
        }

        /// <summary>
        /// Gets or sets the price of the maximum insulation width.
        /// </summary>
        /// <value>
        /// The price of the maximum insulation width.
        /// </value>
        public double WidthMaxCostsPerSqm
        {
            get
            {
                // A price of zero counts as unset when merging and is replaced by the new
                // catalog's price.
                return m_widthMaxCostsPerSqm;
            }
            set
            {
                m_widthMaxCostsPerSqm = value;
            }
        }

        /// <summary>
        /// Gets or sets the width raster.
        /// </summary>
        /// <value>
        /// The width raster.
        /// </value>
        public double WidthRaster
        {
            get
            {
                // MergeCatalogs does not carry this value over, so it always comes from the new
                // catalog; only SaveProductInsulationItemToMasterCatalog writes it to the master.
                return m_widthRaster;
            }
            set
            {
                m_widthRaster = value;
            }
        }
    }
}
