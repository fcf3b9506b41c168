/*
 * Checks DataTableS1_2a.GetValue at keys and between them, and that inputs beyond the keys return
 * the edge values, to ten decimal places.
 */
using Prideno.Source.Data.Table;
using Xunit;

namespace Prideno.Tests
{
  public class DataTableTests
  {
    [Fact]
    public void LookupInterpolatesBetweenKeysAndClampsOutsideThem()
    {
      DataTableS1_2a table = DataTableS1_2a.GetInstance();

      Assert.Equal(0.60, table.GetValue(25.0), 10);
      Assert.Equal(0.70, table.GetValue(37.5), 10);
      Assert.Equal(0.30, table.GetValue(-10.0), 10);
      Assert.Equal(1.00, table.GetValue(400.0), 10);
    }
  }
}
