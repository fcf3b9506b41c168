/*
 * Exposes the catalog's list of daily temperature figures by region through a lazily created
 * singleton. Its data reference is taken from the master catalog on the first GetInstance call and
 * kept afterwards.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Prideno.Source.Data.Catalog
{
    public class DailyTempFigure
    {
        private static DailyTempFigure m_dailyTempFigure;
        private DailyTempFigureData m_dailyTempFigureData;

        public static DailyTempFigure GetInstance()
        {
            if (m_dailyTempFigure == null)
            {
                m_dailyTempFigure = new DailyTempFigure();
                // Captured once; if the master catalog later holds a different DailyTempFigureData
                // object, this instance keeps the old one.
                m_dailyTempFigure.m_dailyTempFigureData = MasterCatalog.GetInstance().MasterCatalogData.DailyTempFigureData;
            }

            return m_dailyTempFigure;
        }

        public DailyTempFigureItem[] GetDailyTempFigures()
        {
            // Returns a new array on each call, but the items in it are the catalog's own objects,
            // so editing one changes the shared catalog entry.
            return m_dailyTempFigureData.DailyTempFigureItems.ToArray();
        }
    }

    public class DailyTempFigureData
    {
        private List<DailyTempFigureItem> m_dailyTempFigureItems; 

        [XmlArrayItem(typeof(DailyTempFigureItem))]
        public List<DailyTempFigureItem> DailyTempFigureItems
        {
            get { return m_dailyTempFigureItems; }
            set { m_dailyTempFigureItems = value; }
        }
    }

    public class DailyTempFigureItem
    {
        private string m_region = "";
        private double m_dailyTempFigure; 

        public double DailyTempFigure
        {
            get { return m_dailyTempFigure; }
            set { m_dailyTempFigure = value; }
        }

        public string Region
        {
            get { return m_region; }
            set { m_region = value; }
        }
    }   
}
