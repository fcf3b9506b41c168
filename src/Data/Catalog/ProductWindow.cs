using System.Linq;

namespace Prideno.Source.Data.Catalog
{
    /// <summary>
    /// The singleton for the product window in the master data catalog. 
    /// </summary>
    public class ProductWindow
    {
        /// <summary>
        /// The master catalog instance
        /// </summary>
        private static ProductWindow m_productWindow;

        /// <summary>
        /// The product window data
        /// </summary>
        private ProductWindowData m_productWindowDataProject;

        /// <summary>
        /// A reference to the instance in the master catalog.
        /// </summary>
        private ProductWindowData m_productWindowDataMaster;

        /// <summary>
        /// Gets the instance of the singleton.
        /// </summary>
        /// <returns>
        /// The instance of the singleton.
        /// </returns>
        public static ProductWindow GetInstance()
        {
            // Each call re-checks the project copy, so callers may rely on project data being
            // present afterwards even when it was empty before.
            m_productWindow = GetInstanceInternal();

            // A project copy with no items counts the same as none and is replaced by a fresh
            // clone of the master.
            if (m_productWindow.m_productWindowDataProject == null || m_productWindow.m_productWindowDataProject.ProductWindowItems.Count() < 1)
            {
                // Passing null forces the clone branch in SetClonedProductWindowData.
                SetClonedProductWindowData(null);
            }

            return m_productWindow;
        }

        /// <summary>
        /// Sets the cloned product window data.
        /// </summary>
        /// <param name='productWindowData'>
        /// Optional product window data instance.
        /// </param>
        /// <returns>
        /// The product window data instance.
        /// </returns>
        public static ProductWindowData SetClonedProductWindowData(
            ProductWindowData productWindowData = null)
        {
            // Supplied data is used only when it holds at least one item; null or empty input
            // falls through to a master clone.
            if (productWindowData != null && productWindowData.ProductWindowItems.Count() > 0)
            {
                // The supplied instance is stored by reference, so later edits through it change
                // the project data directly.
                return GetInstanceInternal().m_productWindowDataProject = productWindowData;
            }

            // The master is cloned so that project edits never change the master catalog; only
            // SaveProductWindowItemToMasterCatalog writes to it.
            return GetInstanceInternal().m_productWindowDataProject =
                (ProductWindowData)GetInstanceInternal().m_productWindowDataMaster.Clone();
        }

        /// <summary>
        /// Saves the product window item to master catalog.
        /// </summary>
        /// <param name="productWindowItem">
        /// Product window item.
        /// </param>
        public void SaveProductWindowItemToMasterCatalog(ProductWindowItem productWindowItem)
        {
            // This writes to the master list, not to the project copy, so the current project copy
            // keeps its old price until it is cloned again.
            foreach (ProductWindowItem item in m_productWindowDataMaster.ProductWindowItems)
            {
                // Only aggregation entries are updated; plain items with the same key are left
                // alone.
                if (item.ClassificationKey == productWindowItem.ClassificationKey &&
                    item.ProductInformationData.IsAggregation == true)
                {
                    // Only the price per square meter is copied; the Tcc and Tea factors keep
                    // their master values.
                    item.CostsPerSqm = productWindowItem.CostsPerSqm;
                    // Only the first matching aggregation is updated, so duplicate keys after it
                    // are not changed.
                    break;
                }
            }
        }

        /// <summary>
        /// Gets an aggregation by its classification key.
        /// </summary>
        /// <param name='classificationKey'>
        /// The classification key.
        /// </param>
        /// <returns>
        /// The aggregation.
        /// </returns>
        public ProductWindowItem GetAggregationByClassificationKey(string classificationKey)
        {
            // This searches the project copy, so it returns project prices, not master prices.
            foreach (ProductWindowItem item in m_productWindowDataProject.ProductWindowItems)
            {
                if (item.ClassificationKey == classificationKey && item.ProductInformationData.IsAggregation == true)
                {
                    return item;
                }
            }

            // Null means no aggregation has exactly this key.
            return null;
        }

        /// <summary>
        /// Gets the aggregations by their classification key.
        /// </summary>
        /// <param name='classificationKey'>
        /// The classification key.
        /// </param>
        /// <returns>
        /// The product window items.
        /// </returns>
        public ProductWindowItem[] GetAggregationsByClassificationKey(string classificationKey)
        {
            System.Collections.Generic.List<ProductWindowItem> productWindowItemCol =
                new System.Collections.Generic.List<ProductWindowItem>();

            foreach (ProductWindowItem item in m_productWindowDataProject.ProductWindowItems)
            {
                // This is a prefix match, so a parent key returns all aggregations below it, and
                // an empty key returns every aggregation.
                if (item.ClassificationKey.StartsWith(classificationKey) &&
                    item.ProductInformationData.IsAggregation == true)
                {
                    productWindowItemCol.Add(item);
                }
            }

            return productWindowItemCol.ToArray();
        }

        /// <summary>
        /// Gets the product window items by its classification key.
        /// </summary>
        /// <param name='classificationKey'>
        /// The classification key.
        /// </param>
        /// <returns>
        /// The product window items.
        /// </returns>
        public ProductWindowItem[] GetByClassificationKey(string classificationKey)
        {
            System.Collections.Generic.List<ProductWindowItem> productWindowItemCol =
                new System.Collections.Generic.List<ProductWindowItem>();

            foreach (ProductWindowItem item in m_productWindowDataProject.ProductWindowItems)
            {
                // This is an exact match, and aggregations are excluded, so the result holds only
                // concrete products.
                if (item.ClassificationKey == classificationKey &&
                    item.ProductInformationData.IsAggregation == false)
                {
                    productWindowItemCol.Add(item);
                }
            }

            return productWindowItemCol.ToArray();
        }

        /// <summary>
        /// Gets the product window types.
        /// </summary>
        /// <returns>
        /// The product window types.
        /// </returns>
        public ProductWindowItem[] GetProductWindowTypes()
        {
            // ToArray returns a new array, but its elements are the live project items.
            return m_productWindowDataProject.ProductWindowItems.ToArray();
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <returns>
        /// The instance of the catalog.
        /// </returns>
        private static ProductWindow GetInstanceInternal()
        {
            if (m_productWindow == null)
            {
                m_productWindow = new ProductWindow();
                // The master reference is taken once, when the instance is created; a later
                // replacement of MasterCatalogData is not seen here.
                m_productWindow.m_productWindowDataMaster = MasterCatalog.GetInstance().MasterCatalogData.ProductWindowData;
            }

            return m_productWindow;
        }
    }
}
