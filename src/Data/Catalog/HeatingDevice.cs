/*
 * Serves heating device entries from the master catalog through a lazily created singleton. On
 * first creation it copies the catalog's HeatingDeviceData reference. When catalog logging is
 * switched on, it also writes every item's description to debug output and logs the whole data
 * set. The query methods then filter that one list by heating type, usage or device key. Each
 * item's Description is built from a resource key made of its heating type and key.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using Prideno.Source.Utility.Misc;
using Prideno.Source.Controls.ModuleSurvey;

namespace Prideno.Source.Data.Catalog
{
    public class HeatingDevice
    {
        private static HeatingDevice m_heatingDevice;
        private HeatingDeviceData m_heatingDeviceData;

        public static HeatingDevice GetInstance()
        {
            if (m_heatingDevice == null)
            {
                m_heatingDevice = new HeatingDevice();
                m_heatingDevice.m_heatingDeviceData = MasterCatalog.GetInstance().MasterCatalogData.HeatingDeviceData;

                if (LogX.Config.Log_CatalogInfo)
                {
                    foreach (HeatingDeviceItem heatingDeviceItem in m_heatingDevice.m_heatingDeviceData.HeatingDeviceItems)
                    {
                        // Reading Description here also performs and caches each item's resource
                        // lookup before the data set is logged.
                        string description = heatingDeviceItem.Description; 
                        System.Diagnostics.Debug.WriteLine(description); 
                    }

                    LogX.Log(m_heatingDevice.m_heatingDeviceData.ToString()); 
                }
            }

            return m_heatingDevice;
        }

        public HeatingDeviceItem[] GetByHeatingTypeAndUsage(HeatingTypes heatingType, HeatingDeviceUsageTypes usage)
        {
            List<HeatingDeviceItem> items = new List<HeatingDeviceItem>();
 
            // For no heating type, or for a device covering one floor, the usage argument is
            // overridden with None, which turns off the usage filter below.
            if (heatingType == HeatingTypes.None ||
                heatingType == HeatingTypes.DeviceCoveringOneFloor)
            {
                usage = HeatingDeviceUsageTypes.None;
            }

            foreach (HeatingDeviceItem heatingDeviceItem in m_heatingDeviceData.HeatingDeviceItems)
            {
                // Items with heating type None pass for every request. Example: type
                // DeviceCoveringOneFloor with any usage returns all items of that type plus all
                // None items. A request for any other type with usage None likewise ignores usage.
                if (heatingDeviceItem.HeatingType == HeatingTypes.None ||
                    ((heatingDeviceItem.HeatingType == heatingType) &&
                     ((heatingDeviceItem.Usage == usage) || usage == HeatingDeviceUsageTypes.None)))
                {
                    items.Add(heatingDeviceItem);
                }
            }

            return items.ToArray();
        }

        public HeatingDeviceItem GetByHeatingTypeAndKey(HeatingTypes heatingType, HeatingDeviceTypes heatingDeviceType)
        {
            foreach (HeatingDeviceItem heatingDeviceItem in m_heatingDeviceData.HeatingDeviceItems)
            {
                // Both heating type and key must match; the first match in list order wins, and
                // the result is null if nothing matches.
                if ((heatingType == heatingDeviceItem.HeatingType) &&
                     (heatingDeviceType == heatingDeviceItem.Key))
                {
                    return heatingDeviceItem;
                }
            }

            return null;
        }

        public HeatingDeviceItem[] GetHeatingDeviceTypes()
        {
            return m_heatingDeviceData.HeatingDeviceItems.ToArray();
        }
    }

    public class HeatingDeviceData
    {
        private List<HeatingDeviceItem> m_heatingDeviceItems;

        public override string ToString()
        {
            return Utility.Misc.StringX.ToString(this);
        }

        [XmlArrayItem(typeof(HeatingDeviceItem))]
        public List<HeatingDeviceItem> HeatingDeviceItems
        {
            get { return m_heatingDeviceItems; }
            set { m_heatingDeviceItems = value; }
        }
    }

    public class HeatingDeviceItem
    {
        /// <summary>
        /// Defaults to None, so an entry deserialized without a heating type is included in every
        /// GetByHeatingTypeAndUsage result.
        /// </summary>
        private HeatingTypes m_heatingType = HeatingTypes.None;
        private string m_description = ""; 
        private HeatingDeviceTypes m_key;
        private HeatingDeviceUsageTypes m_usage;

        public override string ToString()
        {
            return Utility.Misc.StringX.ToString(this); 
        }

        public HeatingTypes HeatingType
        {
            get { return m_heatingType; }
            set { m_heatingType = value; }
        }

        public HeatingDeviceTypes Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        [XmlIgnore]
        public string Description
        {
            get 
            {
                if (string.IsNullOrEmpty(m_description))
                {
                    // The key joins the two enum names with a dot, for example
                    // DeviceCoveringOneFloor, a dot, then the key's name. The result is cached
                    // once it is non-empty.
                    m_description = MasterCatalog.GetDescriptionFromResource(HeatingType.ToString() + "." + Key.ToString()); 
                }

                return m_description;
            }
        }

        public HeatingDeviceUsageTypes Usage
        {
            get { return m_usage; }
            set { m_usage = value; }
        }
    }
}
