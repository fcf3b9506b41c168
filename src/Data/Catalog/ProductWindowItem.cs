using Prideno.Source.Controls.ModuleSurvey;

namespace Prideno.Source.Data.Catalog
{
    /// <summary>
    /// The window product as it is stored in the master catalog.
    /// </summary>
    public class ProductWindowItem : AbstractCloneable
    {
        /// <summary>
        /// The product information data.
        /// </summary>
        private ProductInformationData m_productInformationData = new ProductInformationData();

        /// <summary>
        /// The classification key.
        /// </summary>
        private string m_classificationKey = "";

        /// <summary>
        /// The costs per square meter.
        /// </summary>
        private double m_CostsPerSqm = 0.0;

        /// <summary>
        /// The tcc factor.
        /// </summary>
        private double m_tcc = 0.01;

        /// <summary>
        /// The tea factor.
        /// </summary>
        private double m_tea = 0.01;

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
                // SaveProductWindowItemToMasterCatalog and the lookups compare this key by exact
                // string equality, or by prefix in GetAggregationsByClassificationKey.
                return m_classificationKey;
            }
            set
            {
                m_classificationKey = value;
            }
        }

        /// <summary>
        /// Gets or sets the costs per square meter.
        /// </summary>
        /// <value>
        /// The costs per square meter.
        /// </value>
        public double CostsPerSqm
        {
            get
            {
                // MergeCatalogs treats zero or negative values as "no user price" and then keeps
                // the new catalog's value.
                return m_CostsPerSqm;
            }
            set
            {
                m_CostsPerSqm = value;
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
        /// Gets or sets the tea factor.
        /// </summary>
        /// <value>
        /// The tea factor.
        /// </value>
        public double Tea
        {
            get
            {
                // The default of 0.01 applies whenever the catalog file omits the value.
                return m_tea;
            }
            set
            {
                m_tea = value;
            }
        }
    }
}
