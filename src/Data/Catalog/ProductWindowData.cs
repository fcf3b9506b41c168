using System.Xml.Serialization;
using Prideno.Source.Controls.ModuleSurvey;

namespace Prideno.Source.Data.Catalog
{
    /// <summary>
    /// The data for the window product catalog.
    /// </summary>
    public class ProductWindowData : AbstractCloneable
    {
        /// <summary>
        /// The product window items.
        /// </summary>
        private System.Collections.Generic.List<ProductWindowItem> m_productWindowItems = 
            new System.Collections.Generic.List<ProductWindowItem>();

        /// <summary>
        /// Gets or sets the product window items.
        /// </summary>
        /// <value>
        /// The product window items.
        /// </value>
        [XmlArrayItem(typeof(ProductWindowItem))]
        public System.Collections.Generic.List<ProductWindowItem> ProductWindowItems
        {
            get
            {
                return m_productWindowItems;
            }
            set
            {
                // Setting null here would make the Count and foreach calls in the catalog classes
                // throw.
                m_productWindowItems = value;
            }
        }

        /// <summary>
        /// Clone an instance of this class into a new instance.
        /// </summary>
        /// <returns>
        /// The cloned instance.
        /// </returns>
        public override object Clone()
        {
            // This is a deep copy: each item is cloned, so edits to the copy do not reach the
            // source list.
            ProductWindowData productWindowData = new ProductWindowData();
            ProductWindowItem productWindow;

            // The order of items is kept, which matters because MergeCatalogs pairs items by their
            // index.
            foreach (ProductWindowItem productWindowDataItem in this.ProductWindowItems)
            {
                productWindow = (ProductWindowItem)productWindowDataItem.Clone();
                // The clone has no shared item references with the source.
                productWindowData.ProductWindowItems.Add(productWindow);
            }

            return productWindowData;
        }
    }
}
