/*
 * Models half a pyramid whose full base is X by 2*Y. Most quantities are computed for that full
 * pyramid and then halved. The shape has no vertical walls. The side at X.Index1 is the cut face
 * and gets 0, the side at X.Index2 gets a whole triangular face, and each Y side gets half a face.
 * The protected static helpers take the dimensions of the full pyramid and are reused by the
 * quarter shapes with other multipliers. Dormers are accepted only on direction 2.
 */
using System;
using System.Collections.Generic;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator
{
  internal class ShapePyramidHalf : AbstractShape
  {
    private static int[] m_allowedDormerSides = new int[] { 2 };

    #region Constructors

    /// <summary>
    /// Chains to the three-argument constructor first, so the side properties are stored before the
    /// dormers are validated; an invalid direction throws from construction.
    /// </summary>
    public ShapePyramidHalf(SideProperty propX, SideProperty propY, double z, List<DormerInfo> dormerInfos)
      : this(propX, propY, z)
    {
      m_dormerInfos = dormerInfos;
      CheckDormersValidity(m_dormerInfos, m_allowedDormerSides);
    }

    public ShapePyramidHalf(SideProperty propX, SideProperty propY, double z)
    {
      m_sidePropertyX = propX;
      m_sidePropertyY = propY;
      m_z = z;
    }

    #endregion

    #region Operations

    protected override double CalculateVolumeGross()
    {
      // Example: X=6, Y=4, Z=3, DeltaZ=0 gives a full pyramid of 6*8*3/3 = 48, so the half is 24.
      return CalculatePyramidVolumeGross(SidePropertyX.Length, SidePropertyY.Length * 2, Z, DeltaZ) / 2;
    }

    /// <summary>
    /// A positive dz removes the similar apex pyramid of height dz. With x=6, y=8, z=3, dz=1.5 the
    /// apex is 3 by 4, giving 3*4*1.5/3 = 6, so the result is 48-6 = 42.
    /// </summary>
    protected static double CalculatePyramidVolumeGross(double x, double y, double z, double dz)
    {
      double result = (x * y * z) / 3;
      return result - (dz > 0 ? CalculateDeltaPyramidVolume(x, y, z, dz) : 0);
    }

    protected override double CalculateVolumeNetto()
    {
      return CalculatePyramidVolumeNetto(SidePropertyX.Length, SidePropertyY.Length * 2, Z, DeltaZ) / 2;
    }

    /// <summary>
    /// Base lengths lose 2*NettoValue and heights lose NettoValue, all clamped at zero. The DeltaZ
    /// setter keeps DeltaZ within Z, so the reduced dz never exceeds the reduced z. If z clamps to
    /// 0, dz is 0 as well and the apex division is never reached.
    /// </summary>
    protected static double CalculatePyramidVolumeNetto(double x, double y, double z, double dz)
    {
      x = DiffOrZero(x, NettoValue * 2);
      y = DiffOrZero(y, NettoValue * 2);
      z = DiffOrZero(z, NettoValue);
      dz = DiffOrZero(dz, NettoValue);
      return CalculatePyramidVolumeGross(x, y, z, dz);
    }

    /// <summary>
    /// All values are 0, but all four indices are still listed, so the per-side arrays built from
    /// them cover every side.
    /// </summary>
    protected override List<SidePropertyInfo> CalculateSurfacesVerticalSides()
    {
      List<SidePropertyInfo> result = new List<SidePropertyInfo>()
      {
        new SidePropertyInfo(0, SidePropertyX.Index1.Index),
        new SidePropertyInfo(0, SidePropertyX.Index2.Index),
        new SidePropertyInfo(0, SidePropertyY.Index1.Index),
        new SidePropertyInfo(0, SidePropertyY.Index2.Index)
      };
      return result;
    }

    /// <summary>
    /// The X face uses base x and slant height sqrt(Z²+Y²), since y/2 equals Y here. The full
    /// pyramid's Y face is halved, and each Y side receives one half.
    /// </summary>
    protected override List<SidePropertyInfo> CalculateSurfacesSlantedSides()
    {
      double surfaceSlantedX = CalculatePyramidSurfaceX(SidePropertyX.Length,
        SidePropertyY.Length * 2, Z);
      double surfaceSlantedY = CalculatePyramidSurfaceY(SidePropertyX.Length,
        SidePropertyY.Length * 2, Z) / 2;
      List<SidePropertyInfo> result = new List<SidePropertyInfo>()
      {
        new SidePropertyInfo(0, SidePropertyX.Index1.Index),
        new SidePropertyInfo(surfaceSlantedX, SidePropertyX.Index2.Index),
        new SidePropertyInfo(surfaceSlantedY, SidePropertyY.Index1.Index),
        new SidePropertyInfo(surfaceSlantedY, SidePropertyY.Index2.Index)
      };
      return result;
    }

    /// <summary>
    /// Asin(z/slant) gives the inclination in degrees. Example: Z=3 with a half-span of 4 gives
    /// slant 5, and asin(0.6) is about 36.87°.
    /// </summary>
    protected override List<SidePropertyInfo> CalculateAnglesSlantedSides()
    {
      double angleSlantedX = CalculatePyramidAngleX(SidePropertyX.Length,
        SidePropertyY.Length * 2, Z);
      double angleSlantedY = CalculatePyramidAngleY(SidePropertyX.Length,
        SidePropertyY.Length * 2, Z);
      List<SidePropertyInfo> result = new List<SidePropertyInfo>()
      {
        new SidePropertyInfo(0, SidePropertyX.Index1.Index),
        new SidePropertyInfo(angleSlantedX, SidePropertyX.Index2.Index),
        new SidePropertyInfo(angleSlantedY, SidePropertyY.Index1.Index),
        new SidePropertyInfo(angleSlantedY, SidePropertyY.Index2.Index)
      };
      return result;
    }

    protected override double CalculateSurfaceTop()
    {
      return CalculatePyramidSurfaceTop(SidePropertyX.Length, SidePropertyY.Length * 2, Z, xT) / 2;
    }

    /// <summary>
    /// Sums all four faces of the full pyramid, two X faces and two Y faces, only when xt is 0;
    /// otherwise 0.
    /// </summary>
    protected static double CalculatePyramidSurfaceTop(double x, double y, double z, int xt)
    {
      return xt == 0 ? CalculatePyramidSurfaceX(x, y, z) * 2 + CalculatePyramidSurfaceY(x, y, z) * 2 : 0;
    }

    /// <summary>
    /// Area of the triangle on base x, whose slant height runs from the apex to the middle of the
    /// base. Example: x=6, y=8, z=3 gives slant 5 and area 6*5/2 = 15.
    /// </summary>
    protected static double CalculatePyramidSurfaceX(double x, double y, double z)
    {
      double tmp = Math.Sqrt(z * z + ((y / 2) * (y / 2)));
      return (x * tmp) / 2;
    }

    protected static double CalculatePyramidSurfaceY(double x, double y, double z)
    {
      double tmp = Math.Sqrt(z * z + ((x / 2) * (x / 2)));
      return (y * tmp) / 2;
    }

    protected static double CalculatePyramidAngleX(double x, double y, double z)
    {
      double tmp = Math.Sqrt(z * z + ((y / 2) * (y / 2)));
      return MathX.Rad2Deg(Math.Asin(z / tmp));
    }

    protected static double CalculatePyramidAngleY(double x, double y, double z)
    {
      double tmp = Math.Sqrt(z * z + ((x / 2) * (x / 2)));
      return MathX.Rad2Deg(Math.Asin(z / tmp));
    }

    protected override double CalculateSurfaceBottomGross()
    {
      return xB == 0 ? SidePropertyX.Length * SidePropertyY.Length : 0;
    }

    protected override double CalculateSurfaceBottomNetto()
    {
      return xB == 0 ? CalculateSurfaceBottomNettoBase() : 0;
    }

    /// <summary>
    /// The apex is scaled by dz/z in both base directions, so its volume is cutX*cutY*dz/3.
    /// </summary>
    protected static double CalculateDeltaPyramidVolume(double x, double y, double z, double dz)
    {
      double cutX = x * dz / z;
      double cutY = y * dz / z;
      return cutX * cutY * dz / 3;
    }

    #endregion
  }
}
