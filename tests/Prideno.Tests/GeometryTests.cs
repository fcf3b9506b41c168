/*
 * Builds shapes into the base, body and loft combiners and checks what the geometry calculator
 * derives from them. One test uses a plain box and the other a single hip roof corner. The
 * combiners that are not under test are passed in empty.
 */
using Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator;
using Xunit;

namespace Prideno.Tests
{
  public class GeometryTests
  {
    [Fact]
    public void BoxGivesFloorAreaVolumeAndOneSurfacePerWall()
    {
      ShapeCombiner body = new ShapeCombiner("body").add(
        new ShapeCuboid(new SideProperty(10, new SideAttr(0), new SideAttr(2)), new SideProperty(8, new SideAttr(1), new SideAttr(3)), 2.5));

      GeometryCalculator geometry = new GeometryCalculator(new ShapeCombiner("base"), body, new ShapeCombiner("loft"));

      Assert.Equal(80, geometry.areaFloorGross, 10);
      Assert.Equal(200, geometry.volumeFloorGross, 10);
      // Each wall is its side length times 2.5, so 25 and 20. The order follows the side
      // attributes 0 to 3 given to the two cuboid sides.
      Assert.Equal(new double[] { 25, 20, 25, 20 }, geometry.surfaceWallsFloor);
      // A flat roof covers the floor.
      Assert.Equal(80, geometry.roofage, 10);
    }

    [Fact]
    public void HipRoofCornerKeepsEverySideOfTheRoof()
    {
      // The corner's sides 3 and 1 run along Y; side 3 is the highest index, so it decides how
      // many roof sides there are.
      ShapeCombiner loft = new ShapeCombiner("loft").add(
        new ShapePyramidQuarter(new SideProperty(4, new SideAttr(2, false), new SideAttr(0, false)),
                                new SideProperty(3, new SideAttr(3, false), new SideAttr(1, false)), 2) { xB = 1 });

      GeometryCalculator geometry = new GeometryCalculator(new ShapeCombiner("base"), new ShapeCombiner("body"), loft);

      Assert.Equal(4, geometry.surfaceSlantedWalls.Length);
      // The radicands combine one footprint side with the height 2: 13 = 3² + 2² and 20 = 4² + 2².
      // The next check shows that these two slots together make up the whole roof area.
      Assert.Equal(8 * System.Math.Sqrt(13) / 4, geometry.surfaceSlantedWalls[0], 10);
      Assert.Equal(6 * System.Math.Sqrt(20) / 4, geometry.surfaceSlantedWalls[1], 10);
      Assert.Equal(geometry.roofage, geometry.surfaceSlantedWalls[0] + geometry.surfaceSlantedWalls[1], 10);
      Assert.Equal(4, geometry.anglesSlantedWalls.Length);
    }
  }
}
