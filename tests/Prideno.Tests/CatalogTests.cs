using System;
using System.Linq;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Data.Catalog;
using Xunit;

namespace Prideno.Tests
{
  public class CatalogTests
  {
    [Fact]
    public void ShippedCatalogHoldsWhatTheProgramAsksForAtStart()
    {
      MasterCatalogData data = ProgramState.ReadCatalog();

      // A catalog of another major version is not used.
      Assert.Equal(typeof(MasterCatalogData).Assembly.GetName().Version.ToString(), data.Version.Split('#')[0]);
      EnergySourceTypes[] sources = { EnergySourceTypes.Oil, EnergySourceTypes.Gas, EnergySourceTypes.LiquidGas, EnergySourceTypes.Wood,
                                      EnergySourceTypes.BrownCoal, EnergySourceTypes.Electricity, EnergySourceTypes.Fernwaerme };
      foreach (EnergySourceTypes source in sources)
      {
        Assert.True(data.EnergySourceData.EnergySourceItems.Single(item => item.EnergySourceType == source).EnergyDensity > 0);
      }

      ProgramState.Start();
      // The window controller looks up window type 0 when the simulation module is built.
      Assert.NotNull(PartsCatalog.GetInstance().GetByPartTypeAndPartId(PartTypes.WindowTypes, 0));
      // The kernel's reference system and reference collector.
      Assert.NotEqual(0, HeatingDeviceSpecification.GetInstance().GetByHeatingDeviceTypeAndEnergySourceAndYearUnique(
        HeatingDeviceTypes.KesselBrennwertVerbessert, EnergySourceTypes.Gas, DateTime.Now.Year).EfficiencyCE3);
      Assert.NotEqual(0, HeatingDeviceSpecification.GetInstance().GetByHeatingDeviceTypeAndYearUnique(
        HeatingDeviceTypes.SolarThermieKollectorRoehreSpiegel, DateTime.Now.Year).EfficiencyCE1);
    }
  }
}
