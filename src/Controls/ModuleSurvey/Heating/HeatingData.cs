/*
 * Holds the answers for a single heating device: construction year, device and energy source type,
 * nominal power, three control types, thermal-heat and hot-water percentages, and hot-water
 * circulation. Every property setter stores the value and then calls the inherited
 * OnPropertyChanged with the property name, so listeners are notified on each assignment, even
 * when the value is unchanged. IsValid checks only four of these fields; the percentages, control
 * types and circulation are not part of it.
 */
using Prideno.Source.Utility.Misc;
using Prideno.Source.Utility.Validator;

namespace Prideno.Source.Controls.ModuleSurvey.Heating
{
    public class HeatingData : AbstractQuestionData
    {
        #region member

        private int m_yearOfConstruction;
        private HeatingDeviceTypes m_heatingDeviceType;
        private EnergySourceTypes m_energySourceType;
        private double m_nominalPower;
        private HeatingControlTypes m_heatingControlTypeA;
        private HeatingControlTypes m_heatingControlTypeB;
        private HeatingControlTypes m_heatingControlTypeC;
        private double m_percentageThermalHeat;
        private double m_percentageHotWater;
        /// <summary>
        /// The only field with an explicit default; the others start at their type's default value,
        /// such as 0 for NominalPower and YearOfConstruction.
        /// </summary>
        private CirculationHotWaterAvailableTypes m_isCirculationHotWaterAvailable = CirculationHotWaterAvailableTypes.NotAvailable;

        #endregion

        /// <summary>
        /// data to be partially validated. Has no meaningful
        /// reaction when called without filled data
        /// </summary>
        /// <returns>True only, in the case, that the heatingDeviceType, energySourceType, nominalPower and yearOfConstruction are valid</returns>
        public bool IsValid()
        {
            // Example: a device with both types set and a valid year, but nominal power 0, fails
            // because the power must be strictly positive; the year rule itself is
            // ValidationRuleYear.isValid1900.
            if (HeatingDeviceType == HeatingDeviceTypes.NotSet
                || EnergySourceType == EnergySourceTypes.NotSet
                || NominalPower <= 0
                || !ValidationRuleYear.isValid1900(YearOfConstruction)
               )
            {
                return false;
            }

            return true;
        }

        #region properties

        public int YearOfConstruction
        {
            get { return m_yearOfConstruction; }
            // The string passed to OnPropertyChanged is the property's own name, so renaming a
            // property requires changing this string as well.
            set { m_yearOfConstruction = value; OnPropertyChanged("YearOfConstruction"); }
        }

        public HeatingDeviceTypes HeatingDeviceType
        {
            get { return m_heatingDeviceType; }
            set { m_heatingDeviceType = value; OnPropertyChanged("HeatingDeviceType"); }
        }

        public EnergySourceTypes EnergySourceType
        {
            get { return m_energySourceType; }
            set { m_energySourceType = value; OnPropertyChanged("EnergySourceType"); }
        }

        public double NominalPower
        {
            get { return m_nominalPower; }
            set { m_nominalPower = value; OnPropertyChanged("NominalPower"); }
        }

        public HeatingControlTypes HeatingControlTypeA
        {
            get { return m_heatingControlTypeA; }
            set { m_heatingControlTypeA = value; OnPropertyChanged("HeatingControlTypeA"); }
        }

        public HeatingControlTypes HeatingControlTypeB
        {
            get { return m_heatingControlTypeB; }
            set { m_heatingControlTypeB = value; OnPropertyChanged("HeatingControlTypeB"); }
        }

        public HeatingControlTypes HeatingControlTypeC
        {
            get { return m_heatingControlTypeC; }
            set { m_heatingControlTypeC = value; OnPropertyChanged("HeatingControlTypeC"); }
        }

        public double PercentageThermalHeat
        {
            get { return m_percentageThermalHeat; }
            set { m_percentageThermalHeat = value; OnPropertyChanged("PercentageThermalHeat"); }
        }

        public double PercentageHotWater
        {
            get { return m_percentageHotWater; }
            set { m_percentageHotWater = value; OnPropertyChanged("PercentageHotWater"); }
        }

        public CirculationHotWaterAvailableTypes IsCirculationHotWaterAvailable
        {
            get { return m_isCirculationHotWaterAvailable; }
            set { m_isCirculationHotWaterAvailable = value; OnPropertyChanged("IsCirculationHotWaterAvailable"); }
        }
        #endregion
    }
}
