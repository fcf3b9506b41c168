/*
 * Converts an air temperature in °C and a relative humidity in percent to a dew point with the
 * Magnus formula: RHtoDP takes the actual vapour pressure from CalculateDD (humidity share times
 * CalculateSDD's saturation pressure) and inverts the same formula.
 */
using System;

namespace Prideno.Source.Controls.ModuleCommon.DewPointCalculator
{
    public class DewPointCalculator
    {
        //temperature in °C
        public static double CalculateDewPoint(double temperature, double relativeHumidity)
        {
            return RHtoDP(temperature, relativeHumidity);
        }

        private static double CelsiusToKelvin(double T)
        {
            return T + 273.15;
        }

        private static double CalculateSDD(double T)
        {
            double e, b, d;
            if (T >= 0)
            {
                b = 7.5;
                d = 237.3;
            }
            else
            {
                b = 7.6;
                d = 240.7;
            }
            // Dividing by log10(e) multiplies by ln 10, so this is 6.1078 · 10^(bT/(d+T)); at 20
            // °C it gives about 23.4 hPa.
            e = 6.1078 * Math.Exp((b * T) / (d + T) / (Math.Log10(Math.E)));

            return e; //saturation vapor pressure [hPa]
        }

        private static double CalculateDD(double temperature, double rh) 
        {
            var sdd = CalculateSDD(temperature); //saturation vapor pressure [hPa]
            var dd = (rh / 100) * sdd; //actual vapor pressure [hPa]
            return dd; 
        }

        private static double RHtoDP(double temperature, double rh) 
        {
            var dd = CalculateDD(temperature, rh); //actual vapor pressure [hPa]
            double b, d;
            // The pair is chosen from the air temperature, as in CalculateSDD, not from the
            // resulting dew point.
            if (temperature >= 0)
            {
                b = 7.5;
                d = 237.3;
            }
            else
            {
                b = 7.6;
                d = 240.7;
            }
            // h is log10(dd / 6.1078); 20 °C and 50 % give dd ≈ 11.69 hPa, h ≈ 0.282 and 237.3 ·
            // 0.282 / (7.5 − 0.282) ≈ 9.3 °C.
            double h = Math.Log(dd / 6.1078) * (Math.Log10(Math.E));
            return d * h / (b - h);
        }

        //temperature + dew point in [°C]
        private static double DPtoRH(double temperature, double dewPoint)
        {
            // Relative humidity is the saturation pressure at the dew point divided by the one at
            // the air temperature, times 100.
            var sddDP = CalculateSDD(dewPoint);
            var sddT = CalculateSDD(temperature);
            double rh = 100 * (sddDP / sddT);
            return rh;
        }

    }
}
