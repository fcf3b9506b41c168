/*
 * Stores the heating overview answers: two building-wide flags and a fixed grid of four heating
 * types, A to D. Each type holds a count, a thermal-heat and a hot-water percentage, and a solar
 * flag for each of those two uses. Row index 0 to 3 stands for A to D; column index 0 means
 * thermal heat and 1 means hot water. Readers return a row as a new row object, a column as a new
 * four-element array, or whether any solar flag is set. Two setters reach a single cell by
 * building its property name from the indexes and using reflection.
 */
using System.Reflection;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public class QuestionHeatingOverview : AbstractQuestionData
    {
        #region property storage

        private bool m_isPanelHeatingAvailable = false;

        private bool m_isInsulationHeatingPipeAvailable = false;

        /// <summary>
        /// The four heating types repeat the same five backing fields in the same order. All of
        /// them start at zero or false, so an untouched type reads as no devices, zero percent and
        /// no solar support.
        /// </summary>
        private int m_heatingTypeACount = 0;

        private double m_heatingTypeAPercentageThermalHeat = 0.0;

        private bool m_heatingTypeAIsSolarSupportedThermalHeat = false;

        private double m_heatingTypeAPercentageHotWater = 0.0;

        private bool m_heatingTypeAIsSolarSupportedHotWater = false;

        private int m_heatingTypeBCount = 0;

        private double m_heatingTypeBPercentageThermalHeat = 0.0;

        private bool m_heatingTypeBIsSolarSupportedThermalHeat = false;

        private double m_heatingTypeBPercentageHotWater = 0.0;

        private bool m_heatingTypeBIsSolarSupportedHotWater = false;

        private int m_heatingTypeCCount = 0;

        private double m_heatingTypeCPercentageThermalHeat = 0.0;

        private bool m_heatingTypeCIsSolarSupportedThermalHeat = false;

        private double m_heatingTypeCPercentageHotWater = 0.0;

        private bool m_heatingTypeCIsSolarSupportedHotWater = false;

        private int m_heatingTypeDCount = 0;

        private double m_heatingTypeDPercentageThermalHeat = 0.0;

        private bool m_heatingTypeDIsSolarSupportedThermalHeat = false;

        private double m_heatingTypeDPercentageHotWater = 0.0;

        private bool m_heatingTypeDIsSolarSupportedHotWater = false;

        #endregion

        /// <summary>
        /// Copies the five values of one type into a new row object, so the result is a snapshot
        /// that later property changes do not alter; callers can keep it and compare it with Equals
        /// later. Index 0 reads type A, 1 reads B, 2 reads C and 3 reads D. For example, index 2
        /// returns HeatingTypeCCount together with the C percentages and flags.
        /// </summary>
        public QuestionHeatingOverviewRowData GetRowByIndex(int index)
        {
            QuestionHeatingOverviewRowData retVal = new QuestionHeatingOverviewRowData();

            if (index == 0)
            {
                retVal.count = HeatingTypeACount;
                retVal.percentageThermalHeat = HeatingTypeAPercentageThermalHeat;
                retVal.percentageHotWater = HeatingTypeAPercentageHotWater;
                retVal.isSolarSupportedThermalHeat = HeatingTypeAIsSolarSupportedThermalHeat;
                retVal.isSolarSupportedHotWater = HeatingTypeAIsSolarSupportedHotWater;

                return retVal;
            }
            else if (index == 1)
            {
                retVal.count = HeatingTypeBCount;
                retVal.percentageThermalHeat = HeatingTypeBPercentageThermalHeat;
                retVal.percentageHotWater = HeatingTypeBPercentageHotWater;
                retVal.isSolarSupportedThermalHeat = HeatingTypeBIsSolarSupportedThermalHeat;
                retVal.isSolarSupportedHotWater = HeatingTypeBIsSolarSupportedHotWater;

                return retVal;
            }
            else if (index == 2)
            {
                retVal.count = HeatingTypeCCount;
                retVal.percentageThermalHeat = HeatingTypeCPercentageThermalHeat;
                retVal.percentageHotWater = HeatingTypeCPercentageHotWater;
                retVal.isSolarSupportedThermalHeat = HeatingTypeCIsSolarSupportedThermalHeat;
                retVal.isSolarSupportedHotWater = HeatingTypeCIsSolarSupportedHotWater;

                return retVal;
            }
            else if (index == 3)
            {
                retVal.count = HeatingTypeDCount;
                retVal.percentageThermalHeat = HeatingTypeDPercentageThermalHeat;
                retVal.percentageHotWater = HeatingTypeDPercentageHotWater;
                retVal.isSolarSupportedThermalHeat = HeatingTypeDIsSolarSupportedThermalHeat;
                retVal.isSolarSupportedHotWater = HeatingTypeDIsSolarSupportedHotWater;

                return retVal;
            }

            // Any index other than 0 to 3, including negatives, gets null, and the row object
            // built above is dropped.
            return null;
        }

        /// <summary>
        /// Returns one percentage column across all four types as a fresh array in the order A, B,
        /// C, D. Index 0 gives the thermal-heat percentages and index 1 the hot-water ones. If A to
        /// D hold 50, 30, 20 and 0 for thermal heat, index 0 yields {50, 30, 20, 0}.
        /// </summary>
        public double[] GetPercentageColByIndex(int index)
        {
            if (index == 0)
            {
                return new double[] {
                    HeatingTypeAPercentageThermalHeat,
                    HeatingTypeBPercentageThermalHeat,
                    HeatingTypeCPercentageThermalHeat,
                    HeatingTypeDPercentageThermalHeat,
                };
            }
            else if (index == 1)
            {
                return new double[] {
                    HeatingTypeAPercentageHotWater,
                    HeatingTypeBPercentageHotWater,
                    HeatingTypeCPercentageHotWater,
                    HeatingTypeDPercentageHotWater,
                };
            }

            // Any other column index returns null.
            return null;
        }

        /// <summary>
        /// Same layout as the percentage columns but for the solar flags: index 0 is thermal heat,
        /// index 1 is hot water, with four entries ordered A to D.
        /// </summary>
        public bool[] GetIsSolarSupportedColByIndex(int index)
        {
            if (index == 0)
            {
                return new bool[] {
                    HeatingTypeAIsSolarSupportedThermalHeat,
                    HeatingTypeBIsSolarSupportedThermalHeat,
                    HeatingTypeCIsSolarSupportedThermalHeat,
                    HeatingTypeDIsSolarSupportedThermalHeat,
                };
            }
            else if (index == 1)
            {
                return new bool[] {
                    HeatingTypeAIsSolarSupportedHotWater,
                    HeatingTypeBIsSolarSupportedHotWater,
                    HeatingTypeCIsSolarSupportedHotWater,
                    HeatingTypeDIsSolarSupportedHotWater,
                };
            }

            // Columns other than 0 and 1 give null; the three solar queries below only ask for 0
            // and 1, so they always receive an array.
            return null;
        }

        /// <summary>
        /// True when any of the eight solar flags is set. Thermal heat is checked first, and the
        /// method returns at the first true flag. With only type C's hot-water flag set, the
        /// thermal loop finds nothing and the hot-water loop returns true at i = 2.
        /// </summary>
        public bool GetIsSolarSupported()
        {
            bool[] solarSupportThermalHeat = GetIsSolarSupportedColByIndex(0);

            for (int i = 0; i < solarSupportThermalHeat.Length; i++)
            {
                if (solarSupportThermalHeat[i])
                {
                    return true;
                }
            }

            bool[] solarSupportHotWater = GetIsSolarSupportedColByIndex(1);

            for (int i = 0; i < solarSupportHotWater.Length; i++)
            {
                if (solarSupportHotWater[i])
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The thermal-heat half of GetIsSolarSupported: true if any of the four types has its
        /// thermal-heat solar flag set.
        /// </summary>
        public bool GetIsSolarSupportedThermalHeat()
        {
            bool[] solarSupportThermalHeat = GetIsSolarSupportedColByIndex(0);

            for (int i = 0; i < solarSupportThermalHeat.Length; i++)
            {
                if (solarSupportThermalHeat[i])
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The hot-water half: true when at least one type, A to D, has solar support for hot
        /// water.
        /// </summary>
        public bool GetIsSolarSupportedHotWater()
        {
            bool[] solarSupportHotWater = GetIsSolarSupportedColByIndex(1);

            for (int i = 0; i < solarSupportHotWater.Length; i++)
            {
                if (solarSupportHotWater[i])
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sets one solar flag by name. 65 + rowIndex is the character code of the row letter, so
        /// row 0 gives 'A'. A colIndex of 0 picks ThermalHeat, and any other value picks HotWater.
        /// For example, row 1, column 0 builds "HeatingTypeBIsSolarSupportedThermalHeat". The value
        /// goes through the property setter, so OnPropertyChanged fires just as for a direct
        /// assignment.
        /// </summary>
        public void SetIsSolarSupported(int rowIndex, int colIndex, bool value)
        {
            PropertyInfo pi = typeof(QuestionHeatingOverview).GetProperty("HeatingType" + (char)(65 + rowIndex) + "IsSolarSupported" + ((colIndex == 0) ? "ThermalHeat" : "HotWater"));

            // When no public property has the built name, GetProperty returns null and the call
            // changes nothing without raising an error.
            if (null != pi)
            {
                pi.SetValue(this, value, null);
            }
        }

        /// <summary>
        /// The percentage counterpart of SetIsSolarSupported, using the same naming scheme; row 3,
        /// column 1 builds "HeatingTypeDPercentageHotWater". The double is passed boxed to
        /// SetValue, which matches the double property type.
        /// </summary>
        public void SetHeatingTypePercentage(int rowIndex, int colIndex, double value)
        {
            PropertyInfo pi = typeof(QuestionHeatingOverview).GetProperty("HeatingType" + (char)(65 + rowIndex) + "Percentage" + ((colIndex == 0) ? "ThermalHeat" : "HotWater"));

            if (null != pi)
            {
                pi.SetValue(this, value, null);
            }
        }

        #region Properties

        /// <summary>
        /// Each setter stores the field first and then calls OnPropertyChanged with the exact
        /// property name, and it does so even when the value is unchanged.
        /// </summary>
        public bool IsPanelHeatingAvailable
        {
            get
            {
                return m_isPanelHeatingAvailable;
            }
            set
            {
                m_isPanelHeatingAvailable = value;
                OnPropertyChanged("IsPanelHeatingAvailable");
            }
        }

        public bool IsInsulationHeatingPipeAvailable
        {
            get
            {
                return m_isInsulationHeatingPipeAvailable;
            }
            set
            {
                m_isInsulationHeatingPipeAvailable = value;
                OnPropertyChanged("IsInsulationHeatingPipeAvailable");
            }
        }

        /// <summary>
        /// SetIsSolarSupported and SetHeatingTypePercentage also look up the HeatingType property
        /// names as strings, so renaming a percentage or solar property makes those setters
        /// silently skip it. The Count properties have no indexed setter and are only read through
        /// GetRowByIndex.
        /// </summary>
        public int HeatingTypeACount
        {
            get
            {
                return m_heatingTypeACount;
            }
            set
            {
                m_heatingTypeACount = value;
                OnPropertyChanged("HeatingTypeACount");
            }
        }

        /// <summary>
        /// Read for row 0 by GetRowByIndex and at position 0 of percentage column 0; written by
        /// SetHeatingTypePercentage(0, 0, value).
        /// </summary>
        public double HeatingTypeAPercentageThermalHeat
        {
            get
            {
                return m_heatingTypeAPercentageThermalHeat;
            }
            set
            {
                m_heatingTypeAPercentageThermalHeat = value;
                OnPropertyChanged("HeatingTypeAPercentageThermalHeat");
            }
        }

        /// <summary>
        /// Position 0 of solar column 0, so setting this flag alone makes both GetIsSolarSupported
        /// and GetIsSolarSupportedThermalHeat return true.
        /// </summary>
        public bool HeatingTypeAIsSolarSupportedThermalHeat
        {
            get
            {
                return m_heatingTypeAIsSolarSupportedThermalHeat;
            }
            set
            {
                m_heatingTypeAIsSolarSupportedThermalHeat = value;
                OnPropertyChanged("HeatingTypeAIsSolarSupportedThermalHeat");
            }
        }

        public double HeatingTypeAPercentageHotWater
        {
            get
            {
                return m_heatingTypeAPercentageHotWater;
            }
            set
            {
                m_heatingTypeAPercentageHotWater = value;
                OnPropertyChanged("HeatingTypeAPercentageHotWater");
            }
        }

        public bool HeatingTypeAIsSolarSupportedHotWater
        {
            get
            {
                return m_heatingTypeAIsSolarSupportedHotWater;
            }
            set
            {
                m_heatingTypeAIsSolarSupportedHotWater = value;
                OnPropertyChanged("HeatingTypeAIsSolarSupportedHotWater");
            }
        }

        /// <summary>
        /// Count for row 1 (type B), copied into the row's count by GetRowByIndex(1).
        /// </summary>
        public int HeatingTypeBCount
        {
            get
            {
                return m_heatingTypeBCount;
            }
            set
            {
                m_heatingTypeBCount = value;
                OnPropertyChanged("HeatingTypeBCount");
            }
        }

        public double HeatingTypeBPercentageThermalHeat
        {
            get
            {
                return m_heatingTypeBPercentageThermalHeat;
            }
            set
            {
                m_heatingTypeBPercentageThermalHeat = value;
                OnPropertyChanged("HeatingTypeBPercentageThermalHeat");
            }
        }

        public bool HeatingTypeBIsSolarSupportedThermalHeat
        {
            get
            {
                return m_heatingTypeBIsSolarSupportedThermalHeat;
            }
            set
            {
                m_heatingTypeBIsSolarSupportedThermalHeat = value;
                OnPropertyChanged("HeatingTypeBIsSolarSupportedThermalHeat");
            }
        }

        /// <summary>
        /// Reached by SetHeatingTypePercentage(1, c, value) for any c other than 0, since every
        /// non-zero column maps to HotWater.
        /// </summary>
        public double HeatingTypeBPercentageHotWater
        {
            get
            {
                return m_heatingTypeBPercentageHotWater;
            }
            set
            {
                m_heatingTypeBPercentageHotWater = value;
                OnPropertyChanged("HeatingTypeBPercentageHotWater");
            }
        }

        public bool HeatingTypeBIsSolarSupportedHotWater
        {
            get
            {
                return m_heatingTypeBIsSolarSupportedHotWater;
            }
            set
            {
                m_heatingTypeBIsSolarSupportedHotWater = value;
                OnPropertyChanged("HeatingTypeBIsSolarSupportedHotWater");
            }
        }

        public int HeatingTypeCCount
        {
            get
            {
                return m_heatingTypeCCount;
            }
            set
            {
                m_heatingTypeCCount = value;
                OnPropertyChanged("HeatingTypeCCount");
            }
        }

        public double HeatingTypeCPercentageThermalHeat
        {
            get
            {
                return m_heatingTypeCPercentageThermalHeat;
            }
            set
            {
                m_heatingTypeCPercentageThermalHeat = value;
                OnPropertyChanged("HeatingTypeCPercentageThermalHeat");
            }
        }

        public bool HeatingTypeCIsSolarSupportedThermalHeat
        {
            get
            {
                return m_heatingTypeCIsSolarSupportedThermalHeat;
            }
            set
            {
                m_heatingTypeCIsSolarSupportedThermalHeat = value;
                OnPropertyChanged("HeatingTypeCIsSolarSupportedThermalHeat");
            }
        }

        public double HeatingTypeCPercentageHotWater
        {
            get
            {
                return m_heatingTypeCPercentageHotWater;
            }
            set
            {
                m_heatingTypeCPercentageHotWater = value;
                OnPropertyChanged("HeatingTypeCPercentageHotWater");
            }
        }

        /// <summary>
        /// Type C's hot-water flag, at position 2 of solar column 1; the example in
        /// GetIsSolarSupported relies on it.
        /// </summary>
        public bool HeatingTypeCIsSolarSupportedHotWater
        {
            get
            {
                return m_heatingTypeCIsSolarSupportedHotWater;
            }
            set
            {
                m_heatingTypeCIsSolarSupportedHotWater = value;
                OnPropertyChanged("HeatingTypeCIsSolarSupportedHotWater");
            }
        }

        /// <summary>
        /// Count for type D, the last row; GetRowByIndex(3) is the highest index that returns data.
        /// </summary>
        public int HeatingTypeDCount
        {
            get
            {
                return m_heatingTypeDCount;
            }
            set
            {
                m_heatingTypeDCount = value;
                OnPropertyChanged("HeatingTypeDCount");
            }
        }

        public double HeatingTypeDPercentageThermalHeat
        {
            get
            {
                return m_heatingTypeDPercentageThermalHeat;
            }
            set
            {
                m_heatingTypeDPercentageThermalHeat = value;
                OnPropertyChanged("HeatingTypeDPercentageThermalHeat");
            }
        }

        public bool HeatingTypeDIsSolarSupportedThermalHeat
        {
            get
            {
                return m_heatingTypeDIsSolarSupportedThermalHeat;
            }
            set
            {
                m_heatingTypeDIsSolarSupportedThermalHeat = value;
                OnPropertyChanged("HeatingTypeDIsSolarSupportedThermalHeat");
            }
        }

        public double HeatingTypeDPercentageHotWater
        {
            get
            {
                return m_heatingTypeDPercentageHotWater;
            }
            set
            {
                m_heatingTypeDPercentageHotWater = value;
                OnPropertyChanged("HeatingTypeDPercentageHotWater");
            }
        }

        /// <summary>
        /// The last cell of the grid, at row 3, column 1. It is the final element
        /// GetIsSolarSupported and GetIsSolarSupportedHotWater check before returning false.
        /// </summary>
        public bool HeatingTypeDIsSolarSupportedHotWater
        {
            get
            {
                return m_heatingTypeDIsSolarSupportedHotWater;
            }
            set
            {
                m_heatingTypeDIsSolarSupportedHotWater = value;
                OnPropertyChanged("HeatingTypeDIsSolarSupportedHotWater");
            }
        }

        #endregion
    }
}
