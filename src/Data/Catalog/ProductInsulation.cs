using System.Linq;

namespace Prideno.Source.Data.Catalog
{
    /// <summary>
    /// The insulation product catalog singleton.
    /// </summary>
    public class ProductInsulation
    {
        /// <summary>
        /// The master catalog.
        /// </summary>
        private static ProductInsulation m_productInsulation;

        /// <summary>
        /// The product insulation data.
        /// </summary>
        private ProductInsulationData m_productInsulationDataProject;

        /// <summary>
        /// A reference to the instance of the master catalog.
        /// </summary>
        private ProductInsulationData m_productInsulationDataMaster;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <returns>
        /// The instance.
        /// </returns>
        public static ProductInsulation GetInstance()
        {
            // Each call re-checks the project copy, so callers may rely on project data being
            // present afterwards even when it was empty before.
            m_productInsulation = GetInstanceInternal();

            // A project copy with no items counts the same as none and is replaced by a fresh
            // clone of the master.
            if (m_productInsulation.m_productInsulationDataProject == null ||
                m_productInsulation.m_productInsulationDataProject.ProductInsulationItems.Count() < 1)
            {
                // Passing null forces the clone branch in SetClonedProductInsulationData.
                SetClonedProductInsulationData(null);
            }

            return m_productInsulation;
        }

        /// <summary>
        /// Sets the cloned product insulation data.
        /// </summary>
        /// <param name='productInsulationData'>
        /// Optional product insulation data instance.
        /// </param>
        /// <returns>
        /// The product insulation data instance.
        /// </returns>
        public static ProductInsulationData SetClonedProductInsulationData(
            ProductInsulationData productInsulationData = null)
        {
            // Supplied data is used only when it holds at least one item; null or empty input
            // falls through to a master clone.
            if (productInsulationData != null && productInsulationData.ProductInsulationItems.Count() > 0)
            {
                // The supplied instance is stored by reference, so later edits through it change
                // the project data directly.
                return GetInstanceInternal().m_productInsulationDataProject = productInsulationData;
            }

            // The master is cloned so that project edits never change the master catalog.
            return GetInstanceInternal().m_productInsulationDataProject =
                (ProductInsulationData)GetInstanceInternal().m_productInsulationDataMaster.Clone();
        }

        /// <summary>
        /// Saves the product insulation item to master catalog.
        /// </summary>
        /// <param name="productInsulationItem">
        /// Product insulation item.
        /// </param>
        public void SaveProductInsulationItemToMasterCatalog(ProductInsulationItem productInsulationItem)
        {
            // This writes to the master list; the current project copy is not refreshed.
            foreach (ProductInsulationItem item in m_productInsulationDataMaster.ProductInsulationItems)
            {
                // Only aggregation entries are updated; plain items with the same key are left
                // alone.
                if (item.ClassificationKey == productInsulationItem.ClassificationKey &&
                    item.ProductInformationData.IsAggregation == true)
                {
                    // All width and price fields are copied together, so the width range, its
                    // prices and the raster stay consistent; Tcc is not copied.
                    item.WidthMax = productInsulationItem.WidthMax;
                    item.WidthMin = productInsulationItem.WidthMin;
                    item.WidthMaxCostsPerSqm = productInsulationItem.WidthMaxCostsPerSqm;
                    item.WidthMinCostsPerSqm = productInsulationItem.WidthMinCostsPerSqm;
                    item.WidthRaster = productInsulationItem.WidthRaster;
                    // Only the first matching aggregation is updated, so duplicate keys after it
                    // are not changed.
                    break;
                }
            }
        }

        /// <summary>
        /// Gets an aggregation item by its classification key.
        /// </summary>
        /// <param name='classificationKey'>
        /// The classification key.
        /// </param>
        /// <returns>
        /// The aggregation.
        /// </returns>
        public ProductInsulationItem GetAggregationByClassificationKey(string classificationKey)
        {
            foreach (ProductInsulationItem item in m_productInsulationDataProject.ProductInsulationItems)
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
        /// Gets the aggregations by classification key.
        /// </summary>
        /// <param name='classificationKey'>
        /// The classification key.
        /// </param>
        /// <returns>
        /// The product insulation items.
        /// </returns>
        public ProductInsulationItem[] GetAggregationsByClassificationKey(string classificationKey)
        {
            System.Collections.Generic.List<ProductInsulationItem> productInsulationItemCol =
                new System.Collections.Generic.List<ProductInsulationItem>();

            foreach (ProductInsulationItem item in m_productInsulationDataProject.ProductInsulationItems)
            {
                // This is a prefix match, so an empty key returns every aggregation.
                if (item.ClassificationKey.StartsWith(classificationKey) &&
                    item.ProductInformationData.IsAggregation == true)
                {
                    productInsulationItemCol.Add(item);
                }
            }

            return productInsulationItemCol.ToArray();
        }

        /// <summary>
        /// Gets the items by classification key.
        /// </summary>
        /// <param name='classificationKey'>
        /// The classification key.
        /// </param>
        /// <returns>
        /// The product insulation item.
        /// </returns>
        public ProductInsulationItem[] GetByClassificationKey(string classificationKey)
        {
            System.Collections.Generic.List<ProductInsulationItem> productInsulationItemCol =
                new System.Collections.Generic.List<ProductInsulationItem>();

            foreach (ProductInsulationItem item in m_productInsulationDataProject.ProductInsulationItems)
            {
                // This is an exact match, and aggregations are excluded, so the result holds only
                // concrete products.
                if (item.ClassificationKey == classificationKey && 
                    item.ProductInformationData.IsAggregation == false)
                {
                    productInsulationItemCol.Add(item);
                }
            }

            return productInsulationItemCol.ToArray();
        }

        /// <summary>
        /// Gets the product insulation types.
        /// </summary>
        /// <returns>
        /// The product insulation types.
        /// </returns>
        public ProductInsulationItem[] GetProductInsulationTypes()
        {
            // ToArray returns a new array, but its elements are the live project items.
            return m_productInsulationDataProject.ProductInsulationItems.ToArray();
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <returns>
        /// The instance of the singleton.
        /// </returns>
        private static ProductInsulation GetInstanceInternal()
        {
            if (m_productInsulation == null)
            {
                m_productInsulation = new ProductInsulation();
                // The master reference is taken once, when the instance is created; a later
                // replacement of MasterCatalogData is not seen here.
                m_productInsulation.m_productInsulationDataMaster = MasterCatalog.GetInstance().MasterCatalogData.ProductInsulationData;
            }

            return m_productInsulation;
        }
    }
}
