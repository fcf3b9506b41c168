/*
 * Looks up energy source entries from the master catalog through a lazily created singleton.
 * GetInstance copies the catalog's EnergySourceData reference once. The lookup methods then scan
 * its item list in stored order, either for the first entry of a given type or for all entries,
 * optionally leaving out the None type. Each EnergySourceItem carries serialized numeric figures.
 * Its Description and Unit texts are not serialized; they are fetched from resources on first read
 * and cached.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using Prideno.Source.Controls.ModuleSurvey;

namespace Prideno.Source.Data.Catalog
{
    public class EnergySource
    {
        private static EnergySource m_energySource;
        private EnergySourceData m_energySourceData;

        public static EnergySource GetInstance()
        {
            if (m_energySource == null)
            {
                m_energySource = new EnergySource();
                m_energySource.m_energySourceData = MasterCatalog.GetInstance().MasterCatalogData.EnergySourceData;
            }

            return m_energySource;
        }

        /// <summary>
        /// Linear scan that returns the first item whose type matches, so with duplicate types the
        /// later entries are never returned; gives null when no item matches.
        /// </summary>
        public EnergySourceItem GetByEnergySourceType(EnergySourceTypes energySourceType)
        {
            foreach (EnergySourceItem energySourceItem in m_energySourceData.EnergySourceItems)
            {
                if (energySourceType == energySourceItem.EnergySourceType)
                {
                    return energySourceItem;
                }
            }

            return null;
        }

        public EnergySourceItem[] GetEnergySourceTypes()
        {
            // Builds a fresh array on each call, holding the shared item objects.
            return m_energySourceData.EnergySourceItems.ToArray();
        }

        /// <summary>
        /// With true, builds a list of every item whose type is not None; with false, returns the
        /// same result as the parameterless overload.
        /// </summary>
        public EnergySourceItem[] GetEnergySourceTypes(bool IsExcludingTypeNone)
        {
            if (IsExcludingTypeNone)
            {
                List<EnergySourceItem> list = new List<EnergySourceItem>();

                foreach (EnergySourceItem energySourceItem in m_energySourceData.EnergySourceItems)
                {
                    if (energySourceItem.EnergySourceType != EnergySourceTypes.None)
                    {
                        list.Add(energySourceItem);
                    } 
                }

                return list.ToArray();
            }

            return GetEnergySourceTypes();
        }
    }

    public class EnergySourceData
    {
        private List<EnergySourceItem> m_energySourceItems;

        [XmlArrayItem(typeof(EnergySourceItem))]
        public List<EnergySourceItem> EnergySourceItems
        {
            get { return m_energySourceItems; } 
            set { m_energySourceItems = value; }
        }
    }

    public class EnergySourceItem
    {
        private string m_description = "";
        private string m_unit = "";

        private EnergySourceTypes m_energySourceType;
        private double m_energyDensity;
        private double m_primaryEnergyFactor;
        private double m_CO2Equivalent;
        private double m_costsPerUnit; 
        private double m_costIncreaseRate;

        /// <summary>
        /// The text form comes from the shared StringX helper.
        /// </summary>
        public override string ToString()
        {
            return Utility.Misc.StringX.ToString(this);
        }

        public EnergySourceTypes EnergySourceType
        {
            get { return  m_energySourceType; }
            set { m_energySourceType = value; }
        }

        public double EnergyDensity
        {
            get { return m_energyDensity; }
            set { m_energyDensity = value; }
        }

        public double PrimaryEnergyFactor
        {
            get { return m_primaryEnergyFactor; }
            set { m_primaryEnergyFactor = value; }
        }

        public double CO2Equivalent
        {
            get { return m_CO2Equivalent; }
            set { m_CO2Equivalent = value; }
        }

        public double CostsPerUnit
        {
            get { return m_costsPerUnit; }
            set { m_costsPerUnit = value; }
        }

        public double CostIncreaseRate
        {
            get { return m_costIncreaseRate; }
            set { m_costIncreaseRate = value; }
        }

        [XmlIgnore]
        public string Description
        {
            get
            {
                // Null or empty triggers the lookup, so a resource that yields an empty string is
                // looked up again on every read. Once non-empty, the text stays cached even if
                // EnergySourceType is changed later.
                if (string.IsNullOrEmpty(m_description))
                {
                    m_description = MasterCatalog.GetDescriptionFromResource(EnergySourceType.ToString()); 
                }

                return m_description;
            }
        }

        [XmlIgnore]
        public string Unit
        {
            get
            {
                if (string.IsNullOrEmpty(m_unit))
                {
                    // The resource key is the enum name plus Unit, so an item of type None looks
                    // up NoneUnit.
                    m_unit = MasterCatalog.GetDescriptionFromResource(EnergySourceType.ToString() + "Unit"); 
                }

                return m_unit;
            }
        }
    }
}
