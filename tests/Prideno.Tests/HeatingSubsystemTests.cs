/*
 * Runs a gas low-temperature boiler through the heating subsystem calculation twice on the same
 * instance. The first run has a heating and hot water demand and the second has no hot water
 * demand, so the test also shows that Calculate can be called again.
 */
using Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel;
using Prideno.Source.Controls.ModuleSurvey;
using EnergySource = Prideno.Source.Data.Catalog.EnergySource;
using Xunit;

namespace Prideno.Tests
{
  public class HeatingSubsystemTests
  {
    [Fact]
    public void BoilerTurnsUsefulHeatIntoMoreFinalEnergyAndNoDemandIntoNone()
    {
      // Loads the catalog and logging state, which the energy source lookup below reads from.
      ProgramState.Start();
      SimpleKernelData kernelData = new SimpleKernelData();
      kernelData.geometry.areaTotalEffective = 150;
      HeatingSystemData heatingSystemData = new HeatingSystemData();
      HeatingSubsystemData boiler = new HeatingSubsystemData
      {
        heatingType = HeatingTypes.DeviceCentral,
        energySourceType = EnergySourceTypes.Gas,
        energySource = EnergySource.GetInstance().GetByEnergySourceType(EnergySourceTypes.Gas),
        thermalHeatData = new HeatingDeviceData { deviceType = HeatingDeviceTypes.KesselNiedertemperatur, percentageSupply = 1, yocGeneration = 1995, yocDistribution = 1970, nominalPower = 24 },
        hotWaterData = new HeatingDeviceData { deviceType = HeatingDeviceTypes.KesselNiedertemperatur, percentageSupply = 1, yocGeneration = 1995, yocDistribution = 1970, nominalPower = 24 }
      };
      HeatingSubsystem subsystem = new HeatingSubsystem(kernelData, heatingSystemData, boiler);

      subsystem.Calculate(200, 12.5, 0, 0);
      // Final energy must exceed the useful heat put in, with at least 95 % of the 200 kept for
      // heating.
      Assert.True(subsystem.EnergyDemandHeating > 200 * 0.95);
      Assert.True(subsystem.EnergyDemandHotWater > 12.5);

      // No hot water demand, as an adaption of the hot water amount to 0 gives.
      subsystem.Calculate(200, 0, 0, 0);
      // A zero hot water input must give exactly zero and must not turn the total into NaN.
      Assert.Equal(0, subsystem.EnergyDemandHotWater);
      Assert.False(double.IsNaN(subsystem.EnergyDemandTotal));
    }
  }
}
