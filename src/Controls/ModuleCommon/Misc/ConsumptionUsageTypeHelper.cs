/*
 * Reads and builds an integer usage mask where bit 0 means heating, bit 1 hot water, bit 2 cooking
 * and bit 3 electricity.
 */
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleSurvey;

namespace Prideno.Source.Controls.ModuleCommon.Misc
{
    public class ConsumptionUsageTypeHelper
    {
        public static bool isUsedForHeating(int consumptionUsage)
        {
            return ((consumptionUsage & (1 << 0)) > 0);
        }
        public static bool isUsedForHotWater(int consumptionUsage)
        {
            return ((consumptionUsage & (1 << 1)) > 0);
        }
        public static bool isUsedForCooking(int consumptionUsage)
        {
            return ((consumptionUsage & (1 << 2)) > 0);
        }
        public static bool isUsedForElectricity(int consumptionUsage)
        {
            return ((consumptionUsage & (1 << 3)) > 0);
        }

        /// <summary>
        /// Heating is set in every result; hot water is added only when included, so Included gives
        /// 1 | 2 = 3, for which isUsedForHeating and isUsedForHotWater are true and the cooking and
        /// electricity checks are false.
        /// </summary>
        public static int SetUsage(double consumptionValue, ConsumptionHotWaterIncludedTypes hotWaterincluded)
        {
            return (1 << 0) | (hotWaterincluded == ConsumptionHotWaterIncludedTypes.Included ? (1 << 1) : 0);
        }
       
    }
}
