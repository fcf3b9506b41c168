/*
 * Checks the dew point and wall temperature calculators against hand-worked values by calling
 * their static methods directly, with no shared state between the tests.
 */
using Prideno.Source.Controls.ModuleCommon.DewPointCalculator;
using Xunit;

namespace Prideno.Tests
{
  public class DewPointTests
  {
    [Fact]
    public void SaturatedAirHasItsOwnTemperatureAsDewPoint()
    {
      Assert.Equal(20.0, DewPointCalculator.CalculateDewPoint(20.0, 100.0), 6);
      Assert.Equal(9.3, DewPointCalculator.CalculateDewPoint(20.0, 50.0), 1);
    }

    [Fact]
    public void WallTemperaturesFallFromInsideToOutside()
    {
      // Inside 20 and outside -5 give a 25-degree span: the inner surface sits 3.125 below the
      // room and the outer surface 1.25 above the outside air.
      Assert.Equal(16.875, ThermalTransferCalculator.CalculateInnerWallTemperature(20, -5, 1.0), 10);
      Assert.Equal(-3.75, ThermalTransferCalculator.CalculateOuterWallTemperature(20, -5, 1.0), 10);
      // The middle never falls below the outer surface temperature.
      Assert.Equal(-3.75, ThermalTransferCalculator.CalculateMiddleWallTemperature(20, -5, 1.0, 2.0), 10);
      Assert.Equal(20 - 0.625 * 25, ThermalTransferCalculator.CalculateMiddleWallTemperature(20, -5, 1.0, 0.5), 10);
    }
  }
}
