/*
 * Models the cumulative cost of an option over a number of years: escalating energy costs from one
 * or more EnergyCosts entries, plus, for an investment, its production costs and the interest of
 * an annuity loan. The constructor derives the annuity and total interest once. Calculate then
 * adds cumulative energy costs, the interest accrued so far and the full production costs for a
 * given year count. CalculateEnergyCostsUpToYear also stores a cost-weighted average increase rate
 * as a side effect, which AverageCostIncreaseRate reads back. When payback logging is on, each
 * Calculate call appends to a debug string that grows until ResetDebugOutput clears it.
 */
using System;
using System.Linq;
using Prideno.Source.Data.Catalog;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel {
    public class PaybackCosts {
        private double m_productionCosts;
        private double m_interestRate;
        private double m_amortisationYears;
        private double m_interestFactor;
        private double m_annuityPerYear;
        private double m_interestCostsTotal;

        /// <summary>
        /// Set by every CalculateEnergyCostsUpToYear call that has at least one entry, so it
        /// reflects the year count of the most recent such call.
        /// </summary>
        private double m_averageCostIncreaseRate;

        private EnergyCosts[] m_energyCosts;
        private string m_debugOut = "";

        /// <summary>
        /// Leaves every amount at zero and no energy costs, so IsEmpty is true and Calculate yields
        /// 0 for any year count.
        /// </summary>
        public PaybackCosts() {
        }

        public PaybackCosts(
            EnergyCosts[] energyCosts, 
            double productionCosts, 
            double interestRate, 
            double amortisationYears) {
            this.m_energyCosts = energyCosts;
            this.m_productionCosts = productionCosts;
            this.m_interestRate = interestRate;
            this.m_amortisationYears = amortisationYears;
            // The interest rate is used as a fraction here (0.03 for 3 %), while EnergyCosts
            // divides its increase rate by 100 and so treats it as a percentage.
            this.m_interestFactor = Math.Pow(1 + this.m_interestRate, this.m_amortisationYears);
            // Annuity payment = P·i·q/(q−1) with q = (1+i)^n. Example: P = 1000, i = 0.03 and n =
            // 10 give q ≈ 1.3439 and about 117.23 per year, so total interest is about 10·117.23 −
            // 1000 ≈ 172.3. With a zero rate q is 1 and the quotient divides by zero;
            // CalculateInterestCosts returns 0 for that case before it uses these values.
            this.m_annuityPerYear = this.m_productionCosts * (this.m_interestRate * this.m_interestFactor / (this.m_interestFactor - 1));
            this.m_interestCostsTotal = this.m_amortisationYears * this.m_annuityPerYear - this.m_productionCosts;
        }

        public override string ToString() {
            return StringX.ToString(this);
        }

        /// <summary>
        /// Empty only when rate, production costs and amortisation years are all zero or negative;
        /// a single positive value is enough to make the data non-empty.
        /// </summary>
        public bool IsEmpty() {
            return this.m_interestRate <= 0
                && this.m_productionCosts <= 0
                && this.m_amortisationYears <= 0;
        }

        public bool IsOptimizedCostData() {
            return this.m_productionCosts > 0;
        }

        /// <summary>
        /// Calculate summary of energy costs and interest costs and investment (parameter) for a given number of years
        /// </summary>
        /// <param name="years"></param>
        /// <returns></returns>
        public double Calculate(int years) {
            double energyCosts = this.CalculateEnergyCostsUpToYear(years);
            double interestCosts = this.CalculateInterestCosts(years);
            // Production costs count in full from the first year, while interest grows year by
            // year. With zero production costs both extra terms are zero, so only energy costs
            // remain.
            double totalCosts = energyCosts + interestCosts + this.m_productionCosts;
            if (LogX.Config.Log_PaybackCalculator) {
                this.m_debugOut += PrintX.Instance().concat("years-" + years, 
                    PrintX.Instance().concat("energyCosts", energyCosts)
                                .concat("interestCosts", interestCosts)
                                .concat("productionCosts", this.m_productionCosts)
                                .concat("totalCosts", totalCosts));
            }
            return totalCosts;
        }

        public double CalculateEnergyCostsForYear(int year) {
            double currentTotal = this.CalculateEnergyCostsUpToYear(year);
            // The yearly cost is the difference of two cumulative sums. For year 1 the second sum
            // covers zero years and is 0, which leaves the first year's unescalated cost. Because
            // the year − 1 call runs last, AverageCostIncreaseRate reflects year − 1 afterwards.
            double lastYearTotal = year > 0 ? this.CalculateEnergyCostsUpToYear(year - 1) : 0;

            return currentTotal - lastYearTotal;
        }

        /// <summary>
        /// Calculate current energy costs
        /// - using summation of current demand per energy source with respective costs that increase average by average usage
        /// </summary>
        /// <param name="years">Number of years</param>
        /// <returns></returns>
        public double CalculateEnergyCostsUpToYear(int years) {
            // Without entries the result is 0 and the stored average increase rate is left
            // unchanged.
            if (this.m_energyCosts == null || this.m_energyCosts.Length < 1) {
                return 0;
            }

            string log = "";

            double[] costFragments = new double[this.m_energyCosts.Count()];
            double[] costIncreaseRates = new double[this.m_energyCosts.Count()];

            double sumCostFragments = 0;
            double sumCostIncreaseRates = 0;
            int i = 0;
            foreach (EnergyCosts energyCost in this.m_energyCosts) {
                costFragments[i] = energyCost.Calculate(years);
                costIncreaseRates[i] = energyCost.GetCostIncreaseRate();

                sumCostFragments += costFragments[i];
                sumCostIncreaseRates += costIncreaseRates[i];

                if (LogX.Config.Log_PaybackCalculatorCosts) {
                    log += PrintX.Instance().concat("EnergyCosts-" + i,
                        PrintX.Instance().concat("currCosts", costFragments[i])
                                    .concat("energyCosts", energyCost)
                        );
                }

                i++;
            }


            double averageCost = 0;
            // calculate average costs by respective share per energy source and average use of costincreaserate
            if (sumCostFragments > 0) {
                for (int source = 0; source < this.m_energyCosts.Count(); source++) {
                    double demandFrag = costFragments[source] / sumCostFragments;
                    averageCost += demandFrag * costIncreaseRates[source];
                }
            }

            if (LogX.Config.Log_PaybackCalculatorCosts) {
                LogX.Log(
                    PrintX.Instance().concat("CalculateEnergyCosts",
                                            PrintX.Instance().concat("years", years)
                                                            .concat("sumCosts", sumCostFragments)
                                                            .concat("EnergyCosts", log)
                                ).ToString()
                );
            }

            this.m_averageCostIncreaseRate = averageCost;
            return sumCostFragments;
        }

        /// <summary>
        /// Calculate interest costs for a given number of years
        /// </summary>
        /// <param name="years"></param>
        /// <returns></returns>
        public double CalculateInterestCosts(int years) {
            if (this.m_interestRate <= 0 || this.m_amortisationYears <= 0) {
                return 0;
            }

            double interestCosts = 0;

            // Interest is spread evenly over the amortisation period and capped at the total
            // afterwards. Example: a total of 172.3 over 10 years gives about 68.9 after 4 years
            // and the full 172.3 from year 10 on.
            if (years > this.m_amortisationYears) { // check if amortisation is complete
                interestCosts = this.m_interestCostsTotal;
            } else { // amortisation is running
                interestCosts = (this.m_interestCostsTotal / this.m_amortisationYears) * years;
            }

            return interestCosts;
        }

        public void ResetDebugOutput() {
            this.m_debugOut = "";
        }

        public string DebugOut {
            get { return this.m_debugOut; }
        }

        public double ProductionCosts {
            get { return this.m_productionCosts; }
        }
        public double InterestRate {
            get { return this.m_interestRate; }
        }
        public double AmortisationYears {
            get { return this.m_amortisationYears; }
        }
        public double InterestFactor {
            get { return this.m_interestFactor; }
        }
        public double AnnuityPerYear {
            get { return this.m_annuityPerYear; }
        }
        public double InterestCostsTotal {
            get { return this.m_interestCostsTotal; }
        }

        public double AverageCostIncreaseRate {
            get {
                return this.m_averageCostIncreaseRate;
            }
        }
    }

    /// <summary>
    /// Cost of one energy source for a fixed annual demand, converted to units through
    /// EnergyDensity and priced with CostsPerUnit.
    /// </summary>
    public class EnergyCosts {
        private EnergySourceItem m_energySource;
        private double m_energyDemandTotal;

        public EnergyCosts(EnergySourceItem energySource, double energyDemandTotal) {
            this.m_energySource = energySource;
            this.m_energyDemandTotal = energyDemandTotal;
        }

        public override string ToString() {
            return StringX.ToString(this);
        }

        /// <summary>
        /// Calculate the costs of actual energy demand considering cost increase rates per year
        /// </summary>
        /// <param name="years"></param>
        /// <returns></returns>
        public double Calculate(int years) {
            double costs = 0;
            // Year i, counted from 0, is priced with (1 + CostIncreaseRate/100)^i, so the first
            // year is not escalated. Example: demand 10000, density 10 and 0.8 per unit cost 800
            // in year one; at rate 2, two years total 800 + 816 = 1616. Zero or negative years
            // give 0.
            for (int i = 0; i < years; i++) {
                costs += this.m_energyDemandTotal / this.m_energySource.EnergyDensity * this.m_energySource.CostsPerUnit * Math.Pow((1 + this.m_energySource.CostIncreaseRate / 100), i);
            }
            return costs;
        }

        public double GetCostIncreaseRate() {
            return this.m_energySource.CostIncreaseRate;
        }
    }
}
