/*
 * Checks the shipped catalog against lookups the program makes. The first test reads the catalog
 * and compares its version with the assembly version. It then requires a positive energy density
 * for each listed energy source and, after ProgramState.Start, a window type 0 and non-zero
 * efficiencies for two heating device entries of the current year. The second test checks that
 * each postcode in a list is accepted and yields weather data.
 */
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
      // Single throws unless exactly one item exists for a source, so a missing or doubled source
      // also fails the test.
      EnergySourceTypes[] sources = { EnergySourceTypes.Oil, EnergySourceTypes.Gas, EnergySourceTypes.LiquidGas, EnergySourceTypes.Wood,
                                      EnergySourceTypes.BrownCoal, EnergySourceTypes.Electricity, EnergySourceTypes.Fernwaerme };
      foreach (EnergySourceTypes source in sources)
      {
        Assert.True(data.EnergySourceData.EnergySourceItems.Single(item => item.EnergySourceType == source).EnergyDensity > 0);
      }

      // Start runs before the singleton lookups below.
      ProgramState.Start();
      // The window controller looks up window type 0 when the simulation module is built.
      Assert.NotNull(PartsCatalog.GetInstance().GetByPartTypeAndPartId(PartTypes.WindowTypes, 0));
      // The kernel's reference system and reference collector.
      Assert.NotEqual(0, HeatingDeviceSpecification.GetInstance().GetByHeatingDeviceTypeAndEnergySourceAndYearUnique(
        HeatingDeviceTypes.KesselBrennwertVerbessert, EnergySourceTypes.Gas, DateTime.Now.Year).EfficiencyCE3);
      Assert.NotEqual(0, HeatingDeviceSpecification.GetInstance().GetByHeatingDeviceTypeAndYearUnique(
        HeatingDeviceTypes.SolarThermieKollectorRoehreSpiegel, DateTime.Now.Year).EfficiencyCE1);
    }

    [Fact]
    public void ShippedCatalogAcceptsPostcodesOfEveryRegion()
    {
      // One postcode of each postcode region (first two digits), parsed as the address question parses them.
      string[] zips = { "01662","02794","03119","04579","06528","07616","08321","09399","10589","11011","12347","13405","14558","15713","16559","17279",
                        "18314","19258","20257","21442","22457","23812","24631","25724","26603","27442","28327","29475","30627","31558","32469","33442",
                        "34376","35452","36272","37297","38448","39326","40547","41466","42489","44575","45476","46359","47533","48429","49536","50733",
                        "51465","52353","53545","54498","55469","56427","57555","58513","59469","60389","61250","63739","64589","65529","66636","67483",
                        "68535","69250","70378","71394","72419","73447","74544","75249","76599","77796","78465","79415","80796","81545","82347","83374",
                        "84335","85391","86678","87666","88377","89349","90518","91472","92507","93194","94350","95463","96196","97516","98646","99638" };

      ProgramState.Start();
      ZipWeatherDataConverter converter = ZipWeatherDataConverter.GetInstance();
      foreach (string zip in zips)
      {
        // int.Parse drops leading zeros, so "01662" is checked as 1662; the zip string is the
        // assertion message, so a failure names the postcode.
        Assert.True(converter.CheckZipValidity(int.Parse(zip)), zip);
        WeatherData weather = converter.GetWeatherData(int.Parse(zip));
        // Both the yearly sun duration and the daily temperature figure must be positive.
        Assert.True(weather.SunDurationYear > 0 && weather.DailyTempFigure > 0, zip);
      }
    }
  }
}
