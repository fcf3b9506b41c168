/*
 * Checks the licence queries with no valid licence: no trial days, demo mode only, no market
 * allowed, neither lite nor full, and any key rejected.
 */
using Prideno.Source.Utility.License;
using Xunit;

namespace Prideno.Tests
{
  public class LicenseTests
  {
    [Fact]
    public void WithoutAValidLicenceNoTrialDayMarketOrModuleIsGranted()
    {
      Assert.Equal(0, LicenseCheck.GetRemainingTrialPeriod());
      Assert.True(LicenseCheck.IsDemoVersion());
      Assert.False(LicenseCheck.IsMarketAllowed("DE"));
      Assert.False(LicenseCheck.IsMarketAllowed("XX"));
      Assert.False(LicenseCheck.IsLiteVersion());
      Assert.False(LicenseCheck.isFullVersion());
      Assert.False(LicenseCheck.DoLicenseCheck("ANY-KEY"));
    }
  }
}
