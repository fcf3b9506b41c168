/*
 * Models a quarter of a pyramid whose full base is 2*X by 2*Y, dividing the full pyramid's volume
 * and top surface by 4. The empty vertical-side list is inherited from the half shape. Only the
 * side at Index2 of each property gets a slanted face; the Index1 sides are cut faces. No
 * constructor here takes dormers, so the dormer list stays null and the dormer surface is 0.
 */
using System.Collections.Generic;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator
{
  internal class ShapePyramidQuarter : ShapePyramidHalf
  {
    public ShapePyramidQuarter(SideProperty propX, SideProperty propY, double z)
      : base(propX, propY, z)
    {
    }

    /// <summary>
    /// Example: X=3, Y=4, Z=3 gives a full pyramid of 6*8*3/3 = 48, so the quarter is 12.
    /// </summary>
    protected override double CalculateVolumeGross()
    {
      return CalculatePyramidVolumeGross(SidePropertyX.Length * 2, SidePropertyY.Length * 2, Z, DeltaZ) / 4;
    }

    protected override double CalculateVolumeNetto()
    {
      return CalculatePyramidVolumeNetto(SidePropertyX.Length * 2, SidePropertyY.Length * 2, Z, DeltaZ) / 4;
    }

    protected override double CalculateSurfaceTop()
    {
      return CalculatePyramidSurfaceTop(SidePropertyX.Length * 2, SidePropertyY.Length * 2, Z, xT) / 4;
    }

    /// <summary>
    /// Not divided, because X and Y are already the quarter's own base lengths.
    /// </summary>
    protected override double CalculateSurfaceBottomGross()
    {
      return xB == 0 ? SidePropertyX.Length * SidePropertyY.Length : 0;
    }

    protected override double CalculateSurfaceBottomNetto()
    {
      return xB == 0 ? CalculateSurfaceBottomNettoBase() : 0;
    }

    /// <summary>
    /// Each full face spans a base of 2*X or 2*Y, and the quarter holds half of one X face and half
    /// of one Y face.
    /// </summary>
    protected override List<SidePropertyInfo> CalculateSurfacesSlantedSides()
    {
      double surfaceSlantedX = CalculatePyramidSurfaceX(SidePropertyX.Length * 2,
        SidePropertyY.Length * 2, Z) / 2;
      double surfaceSlantedY = CalculatePyramidSurfaceY(SidePropertyX.Length * 2,
        SidePropertyY.Length * 2, Z) / 2;
      List<SidePropertyInfo> result = new List<SidePropertyInfo>()
      {
        new SidePropertyInfo(0, SidePropertyX.Index1.Index),
        new SidePropertyInfo(surfaceSlantedX, SidePropertyX.Index2.Index),
        new SidePropertyInfo(0, SidePropertyY.Index1.Index),
        new SidePropertyInfo(surfaceSlantedY, SidePropertyY.Index2.Index)
      };
      return result;
    }

    protected override List<SidePropertyInfo> CalculateAnglesSlantedSides()
    {
      double angleSlantedX = CalculatePyramidAngleX(SidePropertyX.Length * 2,
        SidePropertyY.Length * 2, Z);
      double angleSlantedY = CalculatePyramidAngleY(SidePropertyX.Length * 2,
        SidePropertyY.Length * 2, Z);
      List<SidePropertyInfo> result = new List<SidePropertyInfo>()
      {
        new SidePropertyInfo(0, SidePropertyX.Index1.Index),
        new SidePropertyInfo(angleSlantedX, SidePropertyX.Index2.Index),
        new SidePropertyInfo(0, SidePropertyY.Index1.Index),
        new SidePropertyInfo(angleSlantedY, SidePropertyY.Index2.Index)
      };
      return result;
    }

  }
}
