/*
 * Checks survey answers one question at a time: wall lengths for a layout, net floor area from
 * rectangles, average consumption over the filled years, and the heating overview rows and
 * columns. Each question object is built fresh.
 */
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Controls.ModuleSurvey.HouseLayout;
using Xunit;

namespace Prideno.Tests
{
  public class SurveyRulesTests
  {
    [Fact]
    public void WallsAreCompleteOnlyWhenEveryWallOfTheLayoutHasALength()
    {
      QuestionWallDimensions walls = new QuestionWallDimensions { WallCount = 4 };
      for (int i = 0; i < 3; i++)
      {
        walls.SetWallDimension(i, 10 - i);
      }
      Assert.True(walls.IsAtLeastOneWallSet());
      // Three of the four walls are set, so at least one is set but the set is not yet complete.
      Assert.False(walls.AreAllNeededWallsSet());

      walls.SetWallDimension(3, 7);
      Assert.True(walls.AreAllNeededWallsSet());
      Assert.Equal(new double[] { 10, 9, 8, 7 }, walls.GetUsedWallDimensions());
    }

    [Fact]
    public void LayoutAreaIsTheNetAreaInsideTheWalls()
    {
      // An L layout as two rectangles, each side shortened by the wall thickness per outer wall.
      double area = new LayoutAreaCalculator(new double[] { 10, 8, 4, 3 }, 0.3)
        .addRectangle(0, 2, 1, 2)
        .addRectangle(2, 1, 3, 1)
        .CalculatedArea;

      // The numbers match reading each call as a dimension index and then a count of outer walls.
      // For example 10 - 2 × 0.3 = 9.4 and 4 - 1 × 0.3 = 3.7.
      Assert.Equal(9.4 * 7.4 + 3.7 * 2.7, area, 10);
    }

    [Fact]
    public void ConsumptionAverageLeavesOutYearsWithoutFigures()
    {
      QuestionConsumptionEnergy consumption = new QuestionConsumptionEnergy { YearAConsumptionOil = 1000, YearCConsumptionOil = 2000, YearBConsumptionGas = 900 };

      // Year B has no oil figure, so the average is (1000 + 2000) / 2 rather than a division by
      // three.
      Assert.Equal(1500, consumption.GetAverageConsumptionOil(), 10);
      Assert.Equal(new[] { EnergySourceTypes.Oil, EnergySourceTypes.Gas }, consumption.GetUsedConsumptionEnergySources());

      consumption.IsBuildingNotUsed = true;
      Assert.Empty(consumption.GetUsedConsumptionEnergySources());
    }

    [Fact]
    public void HeatingTypesAreTheRowsOfTheHeatingOverview()
    {
      QuestionHeatingOverview overview = new QuestionHeatingOverview
      {
        HeatingTypeACount = 1, HeatingTypeAPercentageThermalHeat = 60,
        HeatingTypeCCount = 2, HeatingTypeCPercentageThermalHeat = 40,
        HeatingTypeDCount = 1, HeatingTypeDPercentageHotWater = 100
      };

      Assert.Equal(1, overview.GetRowByIndex((int)HeatingTypes.DeviceCentral).count);
      Assert.Equal(0, overview.GetRowByIndex((int)HeatingTypes.DeviceCoveringOneFloor).count);
      Assert.Equal(40, overview.GetRowByIndex((int)HeatingTypes.DeviceSingleThermalHeat).percentageThermalHeat);
      Assert.Equal(100, overview.GetRowByIndex((int)HeatingTypes.DeviceSingleHotWater).percentageHotWater);
      // Column 0 holds the thermal heat percentage of each row in HeatingTypes order. Rows without
      // a thermal heat figure give 0.
      Assert.Equal(new double[] { 60, 0, 40, 0 }, overview.GetPercentageColByIndex(0));
    }
  }
}
