/*
 * Holds a set of adjustable inputs for a certificate calculation as plain read/write properties
 * with no validation, so any value, including zero or negative, is stored as given. Five of the
 * values start from built-in defaults and the other four start at the type defaults until a caller
 * assigns them.
 */
namespace Prideno.Source.Controls.ModuleCertificate
{
    public class AdaptionData
    {
        /// <summary>
        /// These initializers give each new instance its starting values, for example 19.0 for the
        /// room temperature and 1.0 for the building usage, and a caller only has to overwrite what
        /// differs.
        /// </summary>
        private bool m_isInnerHeatSourcEnEV = true;
        private double m_roomTemperature = 19.0;
        private double m_hotWaterTemperature = 50.0;
        private double m_hotWaterAmount = 45.0;
        private double m_buildingUsage = 1.0;

        /// <summary>
        /// These have no initializer, so a fresh instance reports false and 0.0 for them until they
        /// are set.
        /// </summary>
        private bool m_isUsed;
        private double m_areaEffective;
        private double m_dailyTempFigure;
        private double m_airExchangeRate;

        public bool IsUsed
        {
            get { return m_isUsed; }
            set { m_isUsed = value; }
        }

        public double AreaEffective
        {
            get { return m_areaEffective; }
            set { m_areaEffective = value; }
        }

        public double DailyTempFigure
        {
            get { return m_dailyTempFigure; }
            set { m_dailyTempFigure = value; }
        }

        /// <summary>
        /// The getter and setter use the field declared above, whose spelling differs from this
        /// property name.
        /// </summary>
        public bool IsInnerHeatSourceEnEV
        {
            get { return m_isInnerHeatSourcEnEV; }
            set { m_isInnerHeatSourcEnEV = value; }
        }

        public double AirExchangeRate
        {
            get { return m_airExchangeRate; }
            set { m_airExchangeRate = value; }
        }

        public double RoomTemperature
        {
            get { return m_roomTemperature; }
            set { m_roomTemperature = value; }
        }

        public double HotWaterTemperature
        {
            get { return m_hotWaterTemperature; }
            set { m_hotWaterTemperature = value; }
        }

        public double HotWaterAmount
        {
            get { return m_hotWaterAmount; }
            set { m_hotWaterAmount = value; }
        }

        public double BuildingUsage
        {
            get { return m_buildingUsage; }
            set { m_buildingUsage = value; }
        }
    }
}
