using System.Xml.Serialization;
using System.Windows.Controls;
using System.Windows;

namespace Prideno.Source.Data.Catalog
{
    /// <summary>
    /// The master catalog data.
    /// </summary>
    public class MasterCatalogData
    {
        /// <summary>
        /// True if master catalog is empty.
        /// </summary>
        private bool m_isEmpty;

        /// <summary>
        /// The version of the master catalog.
        /// </summary>
        private string m_version = "";

        /// <summary>
        /// Get or set the date when this catalog was last saved.
        /// </summary>
        private System.DateTime m_lastSaved = System.DateTime.Now;

        /// <summary>
        /// The last update.
        /// </summary>
        private System.DateTime m_lastUpdated = System.DateTime.Now;

        /// <summary>
        /// The market of the catalog.
        /// </summary>
        private string m_market = "";

        /// <summary>
        /// The currency of the catalog.
        /// </summary>
        private string m_marketCurrency = "";

        /// <summary>
        /// The lower year interval extension.
        /// </summary>
        private int m_lowerYearIntervalExtension = 0;

        /// <summary>
        /// The upper year interval extension.
        /// </summary>
        private int m_upperYearIntervalExtension = 0;

        /// <summary>
        /// The daily temp figure.
        /// </summary>
        private double m_dailyTempFigure;

        /// <summary>
        /// The daily temp figure data.
        /// </summary>
        private DailyTempFigureData m_dailyTempFigureData = new DailyTempFigureData();

        /// <summary>
        /// The zip 2 weather data.
        /// </summary>
        private Zip2WeatherData m_zip2WeatherData = new Zip2WeatherData();

        /// <summary>
        /// The heating device data.
        /// </summary>
        private HeatingDeviceData m_heatingDeviceData = new HeatingDeviceData();

        /// <summary>
        /// The heating device specification data.
        /// </summary>
        private HeatingDeviceSpecificationData m_heatingDeviceSpecificationData =
            new HeatingDeviceSpecificationData();

        /// <summary>
        /// The energy source data.
        /// </summary>
        private EnergySourceData m_energySourceData = new EnergySourceData();

        /// <summary>
        /// The parts catalog data.
        /// </summary>
        private PartsCatalogData m_partsCatalogData = new PartsCatalogData();

        /// <summary>
        /// The product insulation data.
        /// </summary>
        private ProductInsulationData m_productInsulationData = new ProductInsulationData();

        /// <summary>
        /// The product window data.
        /// </summary>
        private ProductWindowData m_productWindowData = new ProductWindowData();

        /// <summary>
        /// The product heating data.
        /// </summary>
        private ProductHeatingData m_productHeatingData = new ProductHeatingData();

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value>
        /// If true this instance is empty.
        /// </value>
        [XmlIgnore]
        public bool IsEmpty
        {
            get
            {
                // This flag is marked XmlIgnore, so a catalog loaded from a file is never empty;
                // only code sets it.
                return m_isEmpty;
            }
            set
            {
                m_isEmpty = value;
            }
        }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        public string Version
        {
            get
            {
                // The expected form is "major#minor", as parsed by CatalogVersion.
                return m_version;
            }
            set
            {
                m_version = value;
            }
        }

        /// <summary>
        /// Gets or sets the last saved.
        /// </summary>
        /// <value>
        /// The last saved.
        /// </value>
        public System.DateTime LastSaved
        {
            get
            {
                return m_lastSaved;
            }
            set
            {
                m_lastSaved = value;
            }
        }

        /// <summary>
        /// Gets or sets the last updated.
        /// </summary>
        /// <value>
        /// The last updated.
        /// </value>
        public System.DateTime LastUpdated
        {
            get
            {
                return m_lastUpdated;
            }
            set
            {
                m_lastUpdated = value;
            }
        }

        /// <summary>
        /// Gets or sets the market.
        /// </summary>
        /// <value>
        /// The market.
        /// </value>
        public string Market
        {
            get
            {
                return m_market;
            }
            set
            {
                m_market = value;
            }
        }

        /// <summary>
        /// Gets or sets the market currency.
        /// </summary>
        /// <value>
        /// The market currency.
        /// </value>
        public string MarketCurrency
        {
            get
            {
                return m_marketCurrency;
            }
            set
            {
                m_marketCurrency = value;
            }
        }

        /// <summary>
        /// Gets or sets the lower year interval extension.
        /// </summary>
        /// <value>
        /// The lower year interval extension.
        /// </value>
        public int LowerYearIntervalExtension
        {
            get
            {
                // This many years are subtracted from the start of each item's validity in
                // IsYearInRangeOfItem.
                return m_lowerYearIntervalExtension;
            }
            set
            {
                m_lowerYearIntervalExtension = value;
            }
        }

        /// <summary>
        /// Gets or sets the upper year interval extension.
        /// </summary>
        /// <value>
        /// The upper year interval extension.
        /// </value>
        public int UpperYearIntervalExtension
        {
            get
            {
                // This many years are added to the end of each item's validity in
                // IsYearInRangeOfItem.
                return m_upperYearIntervalExtension;
            }
            set
            {
                m_upperYearIntervalExtension = value;
            }
        }

        /// <summary>
        /// Gets or sets the daily temp figure.
        /// </summary>
        /// <value>
        /// The daily temp figure.
        /// </value>
        public double DailyTempFigure
        {
            get
            {
                return m_dailyTempFigure;
            }
            set
            {
                m_dailyTempFigure = value;
            }
        }

        /// <summary>
        /// Gets or sets the daily temp figure data.
        /// </summary>
        /// <value>
        /// The daily temp figure data.
        /// </value>
        [XmlIgnore]
        public DailyTempFigureData DailyTempFigureData
        {
            get
            {
                // This is marked XmlIgnore, so it is not saved with the catalog and starts empty
                // after each load.
                return m_dailyTempFigureData;
            }
            set
            {
                m_dailyTempFigureData = value;
            }
        }

        /// <summary>
        /// Gets or sets the zip2 weather data.
        /// </summary>
        /// <value>
        /// The zip2 weather data.
        /// </value>
        public Zip2WeatherData Zip2WeatherData
        {
            get
            {
                return m_zip2WeatherData;
            }
            set
            {
                m_zip2WeatherData = value;
            }
        }

        /// <summary>
        /// Gets or sets the heating device data.
        /// </summary>
        /// <value>
        /// The heating device data.
        /// </value>
        public HeatingDeviceData HeatingDeviceData
        {
            get
            {
                return m_heatingDeviceData;
            }
            set
            {
                m_heatingDeviceData = value;
            }
        }

        /// <summary>
        /// Gets or sets the heating device specification data.
        /// </summary>
        /// <value>
        /// The heating device specification data.
        /// </value>
        public HeatingDeviceSpecificationData HeatingDeviceSpecificationData
        {
            get
            {
                return m_heatingDeviceSpecificationData;
            }

            set
            {
                m_heatingDeviceSpecificationData = value;
            }
        }

        /// <summary>
        /// Gets or sets the energy source data.
        /// </summary>
        /// <value>
        /// The energy source data.
        /// </value>
        public EnergySourceData EnergySourceData
        {
            get
            {
                return m_energySourceData;
            }
            set
            {
                m_energySourceData = value;
            }
        }

        /// <summary>
        /// Gets or sets the parts catalog data.
        /// </summary>
        /// <value>
        /// The parts catalog data.
        /// </value>
        public PartsCatalogData PartsCatalogData
        {
            get
            {
                return m_partsCatalogData;
            }
            set
            {
                m_partsCatalogData = value;
            }
        }

        /// <summary>
        /// Gets or sets the product insulation data.
        /// </summary>
        /// <value>
        /// The product insulation data.
        /// </value>
        public ProductInsulationData ProductInsulationData
        {
            get
            {
                return m_productInsulationData;
            }
            set
            {
                m_productInsulationData = value;
            }
        }

        /// <summary>
        /// Gets or sets the product window data.
        /// </summary>
        /// <value>
        /// The product window data.
        /// </value>
        public ProductWindowData ProductWindowData
        {
            get
            {
                return m_productWindowData;
            }
            set
            {
                m_productWindowData = value;
            }
        }

        /// <summary>
        /// Gets or sets the product heating data.
        /// </summary>
        /// <value>
        /// The product heating data.
        /// </value>
        public ProductHeatingData ProductHeatingData
        {
            get
            {
                return m_productHeatingData;
            }
            set
            {
                m_productHeatingData = value;
            }
        }
    }
}
