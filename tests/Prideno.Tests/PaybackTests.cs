using Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Data.Catalog;
using Xunit;

namespace Prideno.Tests
{
  public class PaybackTests
  {
    private static readonly EnergySourceItem m_oil = new EnergySourceItem { EnergySourceType = EnergySourceTypes.Oil, EnergyDensity = 10, CostsPerUnit = 1 };

    [Fact]
    public void PaybackIsTheFirstYearTheMeasureCostsNoMoreThanDoingNothing()
    {
      ProgramState.Start();
      // 2000 a year today; the measure costs 10000 at 3 % over 10 years and halves the energy costs.
      PaybackCosts cur = new PaybackCosts(new[] { new EnergyCosts(m_oil, 20000) }, 0, 0, 0);
      PaybackCosts opt = new PaybackCosts(new[] { new EnergyCosts(m_oil, 10000) }, 10000, 0.03, 10);
      Assert.Equal(12, new PaybackCalculator(cur, opt).CalculateNumberOfYears());

      // A measure that saves nothing never pays back.
      PaybackCosts noSavings = new PaybackCosts(new[] { new EnergyCosts(m_oil, 20000) }, 10000, 0.03, 10);
      Assert.Equal(50, new PaybackCalculator(cur, noSavings).CalculateNumberOfYears());

      // Without costs there is nothing to pay back.
      PaybackCosts noCosts = new PaybackCosts(new[] { new EnergyCosts(m_oil, 10000) }, 0, 0, 0);
      Assert.True(double.IsNaN(new PaybackCalculator(cur, noCosts).CalculateNumberOfYears()));
    }

    [Fact]
    public void EnergyCostsRiseByTheYearlyRate()
    {
      EnergySourceItem gas = new EnergySourceItem { EnergySourceType = EnergySourceTypes.Gas, EnergyDensity = 10, CostsPerUnit = 1, CostIncreaseRate = 10 };
      // 1000 in the first year, 1100 in the second.
      Assert.Equal(2100, new EnergyCosts(gas, 10000).Calculate(2), 10);
    }
  }
}
