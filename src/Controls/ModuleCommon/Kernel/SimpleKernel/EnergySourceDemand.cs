using System;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel {
    /// <summary>
    /// EnergySourceDemand provides a list of all energy sources and the demand that is placed upon them.
    /// </summary>
    public class EnergySourceDemand : IComparable {
        /// <summary>
        /// Starts as the empty string rather than null, so ToString never returns null for an
        /// unnamed source.
        /// </summary>
        private string m_energySourceName = ""; // Name of the energy source or "" to initialize  without name
        private ModuleSurvey.EnergySourceTypes m_energySourceType;
        private double m_energyDemandTotal;
        private double m_energyDemandHeating;
        private double m_energyDemandHotWater;
        private double m_energyDemandAuxElectricity;


        /// <summary>
        /// Compare two energy source demands to bring them in order
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>
        /// less than 0: this is less than obj
        /// zero: this equals obj
        /// greater than 0: this is greater than obj
        ///</returns>
        int IComparable.CompareTo(object obj) {
            // Sorts in descending order: the larger combined demand (total plus auxiliary
            // electricity) compares as smaller, so Array.Sort puts the biggest consumer first.
            double thisVal = this.EnergyDemandTotal + this.EnergyDemandAuxElectricity;
            // Requires obj to be an EnergySourceDemand; any other type or null makes the "as" cast
            // yield null and this line throws NullReferenceException.
            double thatVal = (obj as EnergySourceDemand).EnergyDemandTotal + (obj as EnergySourceDemand).EnergyDemandAuxElectricity;

            if (thisVal < thatVal) {
                return 1;
            } else {
                // Equal sums, including two zero demands, return 0, so their relative order after
                // an unstable sort is not fixed.
                if (thisVal > thatVal) {
                    return -1;
                } else {
                    return 0;
                }
            }
        }

        public string EnergySourceName {
            get { return this.m_energySourceName; }
            set { this.m_energySourceName = value; }
        }

        public override string ToString() {
            return this.m_energySourceName;
        }

        public ModuleSurvey.EnergySourceTypes EnergySourceType {
            get { return this.m_energySourceType; }
            set { this.m_energySourceType = value; }
        }

        public double EnergyDemandTotal {
            get { return this.m_energyDemandTotal; }
            set { this.m_energyDemandTotal = value; }
        }

        public double EnergyDemandHeating {
            get { return this.m_energyDemandHeating; }
            set { this.m_energyDemandHeating = value; }
        }

        public double EnergyDemandHotWater {
            get { return this.m_energyDemandHotWater; }
            set { this.m_energyDemandHotWater = value; }
        }

        public double EnergyDemandAuxElectricity {
            get { return this.m_energyDemandAuxElectricity; }
            set { this.m_energyDemandAuxElectricity = value; }
        }


    }
}
