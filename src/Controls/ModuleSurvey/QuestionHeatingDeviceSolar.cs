/*
 * Stores the answers to the solar-heating survey question: device type, construction year, a total
 * collector area, four collector areas by compass direction, and the solar thermal buffer size.
 * Every setter stores the value and then calls OnPropertyChanged with the property's name. No
 * setter compares against the old value, so assigning an unchanged value still raises a
 * notification. No setter checks ranges, so negative or zero areas are stored as given.
 */
using Prideno.Source.Utility.Converter;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleSurvey
{
    /// <summary>
    /// ResetQuestionData in CtQuestionHeatingDeviceSolar replaces the whole object, which puts
    /// every field back to zero and the enum back to its zero member.
    /// </summary>
    public class QuestionHeatingDeviceSolar : AbstractQuestionData
    {
        //==============================================================
        public HeatingDeviceTypes HeatingDeviceType
        {
            get { return m_heatingDeviceType; }
            set
            {
                m_heatingDeviceType = value;
                // The name passed here must match the property name exactly, because name-based
                // listeners such as WPF bindings compare against it.
                OnPropertyChanged("HeatingDeviceType");
            }
        }
        private HeatingDeviceTypes m_heatingDeviceType;

        //==============================================================
        public int YearOfConstruction
        {
            get { return m_yearOfConstruction; }
            set
            {
                m_yearOfConstruction = value;
                OnPropertyChanged("YearOfConstruction");
            }
        }
        /// <summary>
        /// This is 0 until it is set, and nothing here checks that the year is plausible.
        /// </summary>
        private int m_yearOfConstruction;

        //==============================================================
        public double CollectorArea
        {
            get { return m_collectorArea; }
            set
            {
                // The total is stored separately from the four directional areas and is not
                // computed from them. For example, setting South to 10 and East to 5 leaves
                // CollectorArea unchanged.
                m_collectorArea = value;
                OnPropertyChanged("CollectorArea");
            }
        }
        private double m_collectorArea;

        //===========================================================
        public double CollectorAreaSouth
        {
            get { return m_collectorAreaSouth; }
            set
            {
                m_collectorAreaSouth = value;
                OnPropertyChanged("CollectorAreaSouth");
            }
        }
        /// <summary>
        /// The four directional fields are independent of each other, so their sum can differ from
        /// CollectorArea.
        /// </summary>
        private double m_collectorAreaSouth;

        //===========================================================
        public double CollectorAreaNorth
        {
            get { return m_collectorAreaNorth; }
            set
            {
                m_collectorAreaNorth = value;
                OnPropertyChanged("CollectorAreaNorth");
            }
        }
        private double m_collectorAreaNorth;

        //===========================================================
        public double CollectorAreaWest
        {
            get { return m_collectorAreaWest; }
            set
            {
                m_collectorAreaWest = value;
                OnPropertyChanged("CollectorAreaWest");
            }
        }
        private double m_collectorAreaWest;

        //===========================================================
        public double CollectorAreaEast
        {
            get { return m_collectorAreaEast; }
            set
            {
                m_collectorAreaEast = value;
                OnPropertyChanged("CollectorAreaEast");
            }
        }
        private double m_collectorAreaEast;

        // SolarThermalBufferSize
        //==============================================================
        public double SolarThermalBufferSize
        {
            get { return m_solarThermalBufferSize; }
            set
            {
                m_solarThermalBufferSize = value;
                OnPropertyChanged("SolarThermalBufferSize");
            }
        }
        /// <summary>
        /// The unit is not fixed by this class; the value is stored exactly as the caller assigns
        /// it.
        /// </summary>
        private double m_solarThermalBufferSize;
    }   
}
