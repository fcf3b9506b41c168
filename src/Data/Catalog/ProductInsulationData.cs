using System.Xml.Serialization;
using Prideno.Source.Controls.ModuleSurvey;

namespace Prideno.Source.Data.Catalog
{
    /// <summary>
    /// The prodcut insulation data of the product catalog.
    /// </summary>
    public class ProductInsulationData : AbstractCloneable
    {
        /// <summary>
        /// The product insulation items.
        /// </summary>
        private System.Collections.Generic.List<ProductInsulationItem> m_productInsulationItems = new System.Collections.Generic.List<ProductInsulationItem>();

        /// <summary>
        /// Gets or sets the product insulation items.
        /// </summary>
        /// <value>
        /// The product insulation items.
        /// </value>
        [XmlArrayItem(typeof(ProductInsulationItem))]
        public System.Collections.Generic.List<ProductInsulationItem> ProductInsulationItems
        {
            get
            {
                return m_productInsulationItems;
            }
            set
            {
                // Setting null here would make the Count and foreach calls in the catalog classes
                // throw.
                m_productInsulationItems = value;
            }
        }

        /// <summary>
        /// Clones an instance of this data into a new one.
        /// </summary>
        /// <returns>
        /// The cloned instance.
        /// </returns>
        public override object Clone()
        {
            // This is a deep copy: each item is cloned, so edits to the copy do not reach the
            // source list.
            ProductInsulationData productInsulationData = new ProductInsulationData();
            ProductInsulationItem productInsulation;

            // The order of items is kept, which matters because MergeCatalogs pairs items by their
            // index.
            foreach (ProductInsulationItem productInsulationDataItem in this.ProductInsulationItems)
            {
                productInsulation = (ProductInsulationItem)productInsulationDataItem.Clone();
                // The clone has no shared item references with the source.
                productInsulationData.ProductInsulationItems.Add(productInsulation);
            }

            return productInsulationData;
        }
    }
}
