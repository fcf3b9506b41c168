/*
 * Estimates temperatures across a wall from inner and outer air temperatures with a linear drop:
 * each point lies at the share of the temperature difference given by the constants in front of it
 * multiplied by tccWallTotal. The middle value reuses the outer-surface result as its lower bound.
 * Both public static constants are writable and are read on every call.
 */
namespace Prideno.Source.Controls.ModuleCommon.DewPointCalculator
{
    public class ThermalTransferCalculator
    {
        public static double LAMBDA_AIR_OUTER = 0.05;
        public static double LAMBDA_AIR_INNER = 0.125;

        /// <summary>
        /// Berechnet Wandoberflächentemperatur innen
        /// </summary>
        /// <param name="tccWallTotal">W according to DIN</param>
        public static double CalculateInnerWallTemperature(double temperatureInner, double temperatureOuter, double tccWallTotal) 
        {
            // 1.0 / (1.0 / tccWallTotal) equals tccWallTotal; with 20 °C inside, −5 °C outside and
            // 1.0 this gives 20 − 0.125 · 25 = 16.875 °C.
            return temperatureInner - ThermalTransferCalculator.LAMBDA_AIR_INNER / (1.0 / (tccWallTotal)) * (temperatureInner - temperatureOuter);
        }

        /// <summary>
        /// Berechnet Wandtemperatur in der Mitte (mindestens Wandoberflächentemperatur außen)
        /// </summary>
        /// <param name="tccWallTotal">W according to DIN</param>
        public static double CalculateMiddleWallTemperature(double temperatureInner, double temperatureOuter, double tccWallTotal, double tccWallOnly)
        {
            var wallTemperatureMiddle = temperatureInner - (ThermalTransferCalculator.LAMBDA_AIR_INNER + tccWallOnly) / (1.0 / tccWallTotal) * (temperatureInner - temperatureOuter);
            
            var wallTemperatureOuter = CalculateOuterWallTemperature(temperatureInner, temperatureOuter, tccWallTotal);
            // With those inputs and tccWallOnly 1.0 the middle value would be −8.125 °C, so the
            // outer surface value −5 + 0.05 · 25 = −3.75 °C is returned instead.
            if (wallTemperatureMiddle > wallTemperatureOuter) { return wallTemperatureMiddle;}
            return wallTemperatureOuter;
        }

        public static double CalculateOuterWallTemperature(double temperatureInner, double temperatureOuter, double tccWallTotal)
        {
            return temperatureOuter + ThermalTransferCalculator.LAMBDA_AIR_OUTER / (1.0 / (tccWallTotal)) * (temperatureInner - temperatureOuter); 
        }
    }
}
