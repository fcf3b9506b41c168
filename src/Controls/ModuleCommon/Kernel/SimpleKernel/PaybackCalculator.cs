/*
 * Estimates how many whole years it takes until the cumulative costs of an optimized option,
 * including production and interest costs, fall to or below the cumulative costs of the current
 * situation. Both sides are PaybackCosts objects whose Calculate method is queried year by year.
 * Their debug text is cleared before the search and written to the log afterwards when payback
 * logging is enabled.
 */
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel {
    internal class PaybackCalculator {
        private PaybackCosts m_curCosts;
        private PaybackCosts m_optCosts;

        public PaybackCalculator(PaybackCosts curCosts, PaybackCosts optCosts) {
            this.m_curCosts = curCosts;
            this.m_optCosts = optCosts;
        }

        /// <summary>
        /// Calculate number of years to payback amortisation costs
        /// </summary>
        /// <returns>Number of years until payback</returns>
        public double CalculateNumberOfYears() {
            // With no production costs, interest rate or amortisation period there is nothing to
            // pay back, so NaN is returned instead of a year count.
            if (this.m_optCosts.IsEmpty()) {
                return double.NaN;
            }

            // Calculate appends to each object's debug text, so clearing it first means the log
            // holds only this search.
            this.m_optCosts.ResetDebugOutput();
            this.m_curCosts.ResetDebugOutput();

            // calculate for each year when the accumulated amortisation + new production cost is less than the accumulated current energy costs
            int years = 1;
            // Years 1 to 49 are checked and the loop stops at the first year where optimized costs
            // are less than or equal to current costs; if no year qualifies, the loop runs out and
            // 50 is returned.
            for (; years < 50; ++years) {
                if (m_optCosts.Calculate(years) <= m_curCosts.Calculate(years)) {
                    break;
                }
            }

            if (LogX.Config.Log_PaybackCalculator) {
                LogX.Log(
                    PrintX.Instance().concat("PaybackCalculator",
                                            PrintX.Instance().concat("productionCosts", this.m_optCosts.ProductionCosts)
                                                        .concat("interestRate", this.m_optCosts.InterestRate)
                                                        .concat("amortisationYears", this.m_optCosts.AmortisationYears)
                                                        .concat("annuityPerYear", this.m_optCosts.AnnuityPerYear)
                                                        .concat("interestCostsTotal", this.m_optCosts.InterestCostsTotal)
                                                        .concat("optimizedPaybackCosts", this.m_optCosts.DebugOut)
                                                        .concat("currentPaybackCosts", this.m_curCosts.DebugOut)
                                ).ToString()
                );
            }

            return years;
        }
    }
}
