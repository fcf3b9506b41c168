/*
 * Manages heating product entries in two lists: a master set taken from the master catalog, and a
 * project set that all lookups read. GetInstanceInternal creates the singleton and makes sure the
 * master set has at least one aggregation item. GetInstance then makes sure a non-empty project
 * set exists, cloning the master when needed. SetClonedProductHeatingData installs either a
 * caller's non-empty data or a fresh clone of the master. SaveProductHeatingItemToMasterCatalog
 * writes heating costs back into the master. Entries are told apart by ClassificationKey and by
 * whether they are aggregations.
 */
using System.Linq; 
using System.Collections.Generic;
using System.Xml.Serialization;

using Prideno.Source.Controls.ModuleSurvey;

namespace Prideno.Source.Data.Catalog
{
    public class ProductHeating
    {
        private static ProductHeating m_productHeating;
        /// <summary>
        /// The working set used by every lookup method; it is replaced, not merged, when new data
        /// is installed.
        /// </summary>
        private ProductHeatingData m_productHeatingDataProject;
        /// <summary>
        /// A reference to the master catalog's own ProductHeatingData, so additions made here, such
        /// as the fallback aggregation item, land in the catalog data itself.
        /// </summary>
        private ProductHeatingData m_productHeatingDataMaster;

        public static ProductHeating GetInstance()
        {
            // Goes through the internal creator so that the master set is prepared before the
            // project set is checked.
            m_productHeating = GetInstanceInternal();

            if (m_productHeating.m_productHeatingDataProject == null || 
                m_productHeating.m_productHeatingDataProject.ProductHeatingItems.Count() < 1)
            {
                SetClonedProductHeatingData(null); 
            }

            return m_productHeating;
        }

        public static ProductHeatingData SetClonedProductHeatingData(ProductHeatingData productHeatingData = null)
        {
            // A non-empty argument is installed by reference, so later edits through either handle
            // affect the same object. Null or an empty set falls back to cloning the master. The
            // assigned data is also the return value.
            if (productHeatingData != null && productHeatingData.ProductHeatingItems.Count() > 0)
            {
                return GetInstanceInternal().m_productHeatingDataProject = productHeatingData;
            }

            return GetInstanceInternal().m_productHeatingDataProject = GetInstanceInternal().m_productHeatingDataMaster.Clone() as ProductHeatingData; 
        }

        public void SaveProductHeatingItemToMasterCatalog(ProductHeatingItem productHeatingItem)
        {
            foreach (ProductHeatingItem masterProductHeatingItem in m_productHeatingDataMaster.ProductHeatingItems )
            {
                // Only the first master aggregation with the same key is updated, and only
                // CostsHeating is copied; CostsSolar and the other fields stay as they were. With
                // no matching aggregation, nothing changes.
                if (masterProductHeatingItem.ClassificationKey == productHeatingItem.ClassificationKey && 
                    masterProductHeatingItem.ProductInformationData.IsAggregation)
                {
                    masterProductHeatingItem.CostsHeating = productHeatingItem.CostsHeating; 
                    break; 
                }
            }
        }

        public ProductHeatingItem GetAggregationByClassificationKey(string classificationKey)
        {
            foreach (ProductHeatingItem productHeatingItem in m_productHeatingDataProject.ProductHeatingItems)
            {
                if (productHeatingItem.ClassificationKey == classificationKey && 
                    productHeatingItem.ProductInformationData.IsAggregation)
                {
                    return productHeatingItem;
                }
            }

            return null;
        }

        public ProductHeatingItem[] GetAggregationsByClassificationKey(string classificationKey)
        {
            List<ProductHeatingItem> items = new List<ProductHeatingItem>();

            foreach (ProductHeatingItem productHeatingItem in m_productHeatingDataProject.ProductHeatingItems)
            {
                // Prefix match: an empty key selects every aggregation, and a key of "4" also
                // selects "41" and "42".
                if (productHeatingItem.ClassificationKey.StartsWith(classificationKey) && 
                    productHeatingItem.ProductInformationData.IsAggregation)
                {
                    items.Add(productHeatingItem);
                }
            }

            return items.ToArray();
        }

        public ProductHeatingItem[] GetByClassificationKey(string classificationKey)
        {
            List<ProductHeatingItem> items = new List<ProductHeatingItem>();

            foreach (ProductHeatingItem productHeatingItem in m_productHeatingDataProject.ProductHeatingItems)
            {
                // Exact key and non-aggregation entries only; the counterpart of
                // GetAggregationByClassificationKey.
                if (productHeatingItem.ClassificationKey == classificationKey && 
                    !productHeatingItem.ProductInformationData.IsAggregation)
                {
                    items.Add(productHeatingItem);
                }
            }

            return items.ToArray();
        }

        public ProductHeatingItem[] GetProductHeatingTypes()
        {
            // Returns aggregations and single products alike.
            return m_productHeatingDataProject.ProductHeatingItems.ToArray();
        }

        private static ProductHeating GetInstanceInternal()
        {
            if (m_productHeating == null)
            {
                m_productHeating = new ProductHeating();
                m_productHeating.m_productHeatingDataMaster = MasterCatalog.GetInstance().MasterCatalogData.ProductHeatingData;

                // MUST(!!!) always have an aggregation item, even if costs are zero
                if (m_productHeating.m_productHeatingDataMaster.ProductHeatingItems.Count() < 1)
                {
                    // The fallback item has an empty ClassificationKey and zero costs. Since
                    // GetInstance clones the master, the project set then becomes non-empty too.
                    ProductHeatingItem productHeatingItemTemp = new ProductHeatingItem();
                    productHeatingItemTemp.ProductInformationData.IsAggregation = true;

                    m_productHeating.m_productHeatingDataMaster.ProductHeatingItems.Add(productHeatingItemTemp);
                }
            }

            return m_productHeating;
        }
    }

    public class ProductHeatingData : AbstractCloneable
    {
        /// <summary>
        /// Starts as an empty list, so a new instance can take items right away, which Clone relies
        /// on.
        /// </summary>
        private List<ProductHeatingItem> m_productHeatingItems = new List<ProductHeatingItem>(); 

        /// <summary>
        /// Builds a new container and list, filling it with each item's own Clone result in the
        /// same order.
        /// </summary>
        public override object Clone()
        {
            ProductHeatingData productHeatingDataCopy = new ProductHeatingData();
            ProductHeatingItem productHeatingItemCopy;

            foreach (ProductHeatingItem productHeatingItem in ProductHeatingItems)
            {
                productHeatingItemCopy = productHeatingItem.Clone() as ProductHeatingItem;
                productHeatingDataCopy.ProductHeatingItems.Add(productHeatingItemCopy);
            }

            return productHeatingDataCopy;
        }

        [XmlArrayItem(typeof(ProductHeatingItem))]
        public List<ProductHeatingItem> ProductHeatingItems
        {
            get { return m_productHeatingItems; }
            set { m_productHeatingItems = value; }
        }
    }

    public class ProductHeatingItem : AbstractCloneable
    {
        /// <summary>
        /// Created up front so IsAggregation can be read and set without a null check, as the
        /// lookups and the fallback item do.
        /// </summary>
        private ProductInformationData m_productInformationData = new ProductInformationData(); 
        private string m_classificationKey = ""; 
        private double m_CostsHeating;
        private double m_CostsSolar; 

        public ProductInformationData ProductInformationData
        {
            get { return m_productInformationData; }
            set { m_productInformationData = value; }
        }

        public string ClassificationKey
        {
            get { return m_classificationKey; }
            set { m_classificationKey = value; }
        }

        public double CostsHeating
        {
            get { return m_CostsHeating; }
            set { m_CostsHeating = value; }
        }

        public double CostsSolar
        {
            get { return m_CostsSolar; }
            set { m_CostsSolar = value; }
        }
    }
}
