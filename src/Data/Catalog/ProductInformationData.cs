/*
 * Holds descriptive text for a catalog product plus an aggregation flag. Every string starts empty
 * rather than null, and all members are plain get/set fields.
 */
namespace Prideno.Source.Data.Catalog
{
    public class ProductInformationData
    {
        private string m_name = "";
        private string m_manufacturerName = "";
        private string m_manufacturerUrl = "";
        private string m_description = "";
        private bool m_isAggregation;

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string ManufacturerName
        {
            get { return m_manufacturerName; }
            set { m_manufacturerName = value; }
        }

        public string ManufacturerUrl
        {
            get { return m_manufacturerUrl; }
            set { m_manufacturerUrl = value; }
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        /// <summary>
        /// ProductHeating uses this flag to split its lookups into aggregation entries and single
        /// products.
        /// </summary>
        public bool IsAggregation
        {
            get { return m_isAggregation; }
            set { m_isAggregation = value; }
        }
    }
}
