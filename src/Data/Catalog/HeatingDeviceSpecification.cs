/*
 * Supplies heating device specifications from the master catalog through a lazily created
 * singleton that optionally logs its data on first creation. Each specification holds a validity
 * period, an energy source and three efficiency figures. Queries filter the single item list by
 * device type, energy source and a year of construction. The year test is delegated to
 * MasterCatalog.IsYearInRangeOfItem, using each item's ValidFrom and ValidUntil. The Unique
 * variants wrap the array queries and never return null: they give the first match in list order
 * or, if nothing matches, a newly made default item.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Prideno.Source.Utility.Misc;
using Prideno.Source.Controls.ModuleSurvey;

namespace Prideno.Source.Data.Catalog
{
    public class HeatingDeviceSpecification
    {
        private static HeatingDeviceSpecification m_heatingDeviceSpecification;
        private HeatingDeviceSpecificationData m_heatingDeviceSpecificationData;

        /// <summary>
        /// The data reference is taken once, on the first call; later calls reuse it.
        /// </summary>
        public static HeatingDeviceSpecification GetInstance()
        {
            if (m_heatingDeviceSpecification == null)
            {
                m_heatingDeviceSpecification = new HeatingDeviceSpecification();
                m_heatingDeviceSpecification.m_heatingDeviceSpecificationData = MasterCatalog.GetInstance().MasterCatalogData.HeatingDeviceSpecificationData;

                // Logging runs only on first creation, and only when catalog logging is switched
                // on in LogX.Config.
                if (LogX.Config.Log_CatalogInfo)
                {
                    LogX.Log(m_heatingDeviceSpecification.m_heatingDeviceSpecificationData.ToString()); 
                }
            }

            return m_heatingDeviceSpecification;
        }

        /// <summary>
        /// Matches on device type alone, ignoring year and energy source; the order follows the
        /// catalog list.
        /// </summary>
        public HeatingDeviceSpecificationItem[] GetByHeatingDeviceType(HeatingDeviceTypes heatingDeviceType)
        {
            List<HeatingDeviceSpecificationItem> items = new List<HeatingDeviceSpecificationItem>();

            foreach (HeatingDeviceSpecificationItem heatingDeviceSpecificationItem in m_heatingDeviceSpecificationData.HeatingDeviceSpecificationItems)
            {
                if (heatingDeviceType == heatingDeviceSpecificationItem.HeatingDeviceType)
                {
                    items.Add(heatingDeviceSpecificationItem);
                }
            }

            return items.ToArray();
        }

        public HeatingDeviceSpecificationItem GetByHeatingDeviceTypeAndYearUnique(HeatingDeviceTypes heatingDeviceType, int yearOfConstruction)
        {
            HeatingDeviceSpecificationItem[] items = GetByHeatingDeviceTypeAndYear(heatingDeviceType, yearOfConstruction);
            // An empty result is replaced with a single new default item, so callers always get an
            // object. That item's efficiencies are 0.0, and its ValidFrom and ValidUntil are
            // default DateTime values.
            if (items.Length < 1)
            {
                items = new HeatingDeviceSpecificationItem[] { new HeatingDeviceSpecificationItem() }; 
            }

            // With several matches, only the first in catalog order is returned and the rest are
            // ignored.
            return items[0]; 
        }

        public HeatingDeviceSpecificationItem[] GetByHeatingDeviceTypeAndYear(HeatingDeviceTypes heatingDeviceType, int yearOfConstruction)
        {
            List<HeatingDeviceSpecificationItem> items = new List<HeatingDeviceSpecificationItem>();

            foreach (HeatingDeviceSpecificationItem heatingDeviceSpecificationItem in m_heatingDeviceSpecificationData.HeatingDeviceSpecificationItems)
            {
                // Device type is compared first; the year check runs only for items of the
                // requested type.
                if ((heatingDeviceType == heatingDeviceSpecificationItem.HeatingDeviceType) &&
                    (IsYearInRangeOfItem(yearOfConstruction, heatingDeviceSpecificationItem)))
                {
                    items.Add(heatingDeviceSpecificationItem);
                }
            }

            return items.ToArray();
        }

        public HeatingDeviceSpecificationItem GetByHeatingDeviceTypeAndEnergySourceAndYearUnique(HeatingDeviceTypes heatingDeviceType, EnergySourceTypes energySourceType,int yearOfConstruction)
        {
            HeatingDeviceSpecificationItem[] items = GetByHeatingDeviceTypeAndEnergySourceAndYear(heatingDeviceType, energySourceType, yearOfConstruction);
            if (items.Length < 1)
            {
                items = new HeatingDeviceSpecificationItem[] { new HeatingDeviceSpecificationItem() };
            }

            return items[0];
        }

        public HeatingDeviceSpecificationItem[] GetByHeatingDeviceTypeAndEnergySourceAndYear(HeatingDeviceTypes heatingDeviceType, EnergySourceTypes energySourceType, int yearOfConstruction)
        {
            List<HeatingDeviceSpecificationItem> items = new List<HeatingDeviceSpecificationItem>();

            foreach (HeatingDeviceSpecificationItem heatingDeviceSpecificationItem in m_heatingDeviceSpecificationData.HeatingDeviceSpecificationItems)
            {
                // All three conditions must hold. Energy source is compared before the year check,
                // which runs only when type and source already match.
                if (heatingDeviceType == heatingDeviceSpecificationItem.HeatingDeviceType &&
                    energySourceType == heatingDeviceSpecificationItem.EnergySource &&
                     (IsYearInRangeOfItem(yearOfConstruction, heatingDeviceSpecificationItem)))
                {
                    items.Add(heatingDeviceSpecificationItem);
                }
            }

            return items.ToArray();
        }

        public HeatingDeviceSpecificationItem[] GetHeatingDeviceSpecificationTypes()
        {
            return m_heatingDeviceSpecificationData.HeatingDeviceSpecificationItems.ToArray();
        }

        /// <summary>
        /// Static, so it can be called without the singleton; it passes only the item's two dates
        /// on to the master catalog.
        /// </summary>
        public static bool IsYearInRangeOfItem(int year, HeatingDeviceSpecificationItem item)
        {
            return MasterCatalog.IsYearInRangeOfItem(year, item.ValidFrom, item.ValidUntil); 
        }
    }

    public class HeatingDeviceSpecificationData
    {
        private List<HeatingDeviceSpecificationItem> m_heatingDeviceSpecificationItems;

        public override string ToString()
        {
            return Utility.Misc.StringX.ToString(this);
        }

        [XmlArrayItem(typeof(HeatingDeviceSpecificationItem))]
        public List<HeatingDeviceSpecificationItem> HeatingDeviceSpecificationItems
        {
            get { return m_heatingDeviceSpecificationItems; }
            set { m_heatingDeviceSpecificationItems = value; }
        }
    }

    public class HeatingDeviceSpecificationItem
    {
        /// <summary>
        /// Cache fields for the display texts below; an empty value means not yet computed.
        /// </summary>
        private string m_dateUntil = "";
        private string m_dateDiv = "";
        /// <summary>
        /// Starts true and, being XmlIgnore, is never read from the catalog file, so every loaded
        /// item begins as in range.
        /// </summary>
        private bool m_isInDateRange = true;

        private HeatingDeviceTypes m_heatingDeviceType;
        private DateTime m_validFrom;
        private DateTime m_validUntil;
        private EnergySourceTypes m_energySource;
        private double m_efficiencyCE1;
        private double m_efficiencyCE2;
        private double m_efficiencyCE3; 

        public override string ToString()
        {
            return Utility.Misc.StringX.ToString(this);
        }

        public HeatingDeviceTypes HeatingDeviceType
        {
            get { return m_heatingDeviceType;  }
            set { m_heatingDeviceType = value; }
        }

        public DateTime ValidFrom
        {
            get { return m_validFrom; }
            set { m_validFrom = value; }
        }

        public DateTime ValidUntil
        {
            get { return m_validUntil; }
            set { m_validUntil = value; }
        }

        public EnergySourceTypes EnergySource
        {
            get { return m_energySource; }
            set { m_energySource = value; }
        }

        public double EfficiencyCE1
        {
            get { return m_efficiencyCE1; }
            set { m_efficiencyCE1 = value; }
        }

        public double EfficiencyCE2
        {
            get { return m_efficiencyCE2; }
            set { m_efficiencyCE2 = value; }
        }

        public double EfficiencyCE3
        {
            get { return m_efficiencyCE3; }
            set { m_efficiencyCE3 = value; }
        }

        // for ui purpose only
        [XmlIgnore]
        public string DateUntil
        {
            get
            {
                if (string.IsNullOrEmpty(m_dateUntil))
                {
                    // The default DateTime has year 1, so a year above 1 means ValidUntil was set;
                    // otherwise the text is empty. An empty result is recomputed on each read,
                    // while a non-empty one stays cached.
                    m_dateUntil = (m_validUntil.Year > 1)
                        ? m_validUntil.Year.ToString()
                        : "";
                }

                return m_dateUntil;
            }
        }

        // for ui purpose only
        [XmlIgnore]
        public string DateDiv
        {
            get
            {
                if (string.IsNullOrEmpty(m_dateDiv))
                {
                    // Shows a dash when either date is set. Example: ValidFrom set and ValidUntil
                    // left at its default gives a DateDiv of "-" and an empty DateUntil.
                    m_dateDiv = (m_validFrom.Year > 1 || m_validUntil.Year > 1)
                        ? "-"
                        : "";
                }

                return m_dateDiv;
            }
        }

        // for catalog calculation only
        [XmlIgnore]
        public bool IsInDateRange
        {
            get { return m_isInDateRange; }
            set { m_isInDateRange = value; }
        }
    }
}
