/*
 * Models a gable-roof solid with a triangular cross-section over X, extended along Y. A ShapeQuoin
 * built from half of X, the full Y and alpha supplies the height, B, the slope, and the top and
 * bottom surfaces; the triboid doubles them for its two halves. The vertical triangular ends lie
 * on the X sides and the slanted faces on the Y sides. Dormers are accepted only on directions 1
 * and 3.
 */
using System;
using System.Collections.Generic;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator
{
  internal class ShapeTriboid : AbstractShape
  {
    private static int[] m_allowedDormerSides = new int[] { 1, 3 };
    private double m_alpha;
    private double m_b;
    private ShapeQuoin m_quoin;

    #region Constructors

    public ShapeTriboid(SideProperty propX, SideProperty propY, double alpha, List<DormerInfo> dormerInfos) : this(propX, propY, alpha)
    {
      m_dormerInfos = dormerInfos;
      CheckDormersValidity(m_dormerInfos, m_allowedDormerSides);
    }

    public ShapeTriboid(SideProperty propX, SideProperty propY, double alpha)
    {
      // The half-width quoin keeps the side attributes of X and Y. Z and B are read from it, so
      // the height comes from alpha rather than from a parameter.
      m_quoin = new ShapeQuoin(new SideProperty(propX.Length / 2, propX.Index1, propX.Index2),
        new SideProperty(propY.Length, propY.Index1, propY.Index2), alpha);
      m_sidePropertyX = propX;
      m_sidePropertyY = propY;
      m_alpha = alpha;
      m_z = m_quoin.Z;
      m_b = m_quoin.B;
    }

    #endregion

    #region Static Operations

    /// <summary>
    /// Rise over half the span at angle alpha in degrees. Example: alpha=45 and x=8 give tan(45°)*4
    /// = 4.
    /// </summary>
    public static double GetZ(double alpha, double x)
    {
      return Math.Tan(MathX.Deg2Rad(alpha)) * (x / 2);
    }

    #endregion

    #region Operation

    protected override double CalculateVolumeGross()
    {
      // Triangle area X*Z/2 times the length Y. Example: X=8, Z=4, Y=10 gives 160, minus the quoin
      // cut when DeltaZ is positive.
      double result = SidePropertyX.Length * Z / 2 * SidePropertyY.Length;
      return result - (DeltaZ > 0 ? ShapeQuoin.CalculateDeltaQuoinVolume(SidePropertyX.Length, SidePropertyY.Length, Z, DeltaZ) : 0);
    }

    /// <summary>
    /// X loses NettoValue on both slopes, and Y loses it once per counted outer side of X. Z and
    /// DeltaZ each lose it once, all clamped at zero.
    /// </summary>
    protected override double CalculateVolumeNetto()
    {
      double x = DiffOrZero(SidePropertyX.Length, NettoValue * 2);
      double y = DiffOrZero(SidePropertyY.Length, SidePropertyX.OuterSides * NettoValue);
      double z = DiffOrZero(Z, NettoValue);
      double dz = DiffOrZero(DeltaZ, NettoValue);
      double result = x * z / 2 * y;
      return result - (DeltaZ > 0 ? ShapeQuoin.CalculateDeltaQuoinVolume(x, y, z, dz) : 0);
    }

    protected override List<SidePropertyInfo> CalculateSurfacesVerticalSides()
    {
      // A positive DeltaZ removes the apex triangle from each end wall. Example: X=8, Z=4,
      // DeltaZ=2 gives 16 - (4*2/2) = 12. Only X sides whose ConsiderVerticalCalc is set receive
      // the area.
      double surfaceSides = SidePropertyX.Length * Z / 2;
      double mantelCut, surfaceSidesCut;
      if (DeltaZ > 0)
      {
        mantelCut = SidePropertyX.Length * DeltaZ / Z;
        surfaceSidesCut = mantelCut * DeltaZ / 2;
        surfaceSides -= surfaceSidesCut;
      }
      List<SidePropertyInfo> result = new List<SidePropertyInfo>()
      {
        new SidePropertyInfo(SidePropertyX.Index1.ConsiderVerticalCalc ? surfaceSides : 0, SidePropertyX.Index1.Index),
        new SidePropertyInfo(SidePropertyX.Index2.ConsiderVerticalCalc ? surfaceSides : 0, SidePropertyX.Index2.Index),
        new SidePropertyInfo(0, SidePropertyY.Index1.Index),
        new SidePropertyInfo(0, SidePropertyY.Index2.Index)
      };
      return result;
    }

    /// <summary>
    /// Each Y side carries one quoin top surface, and the matching angle list gives it the quoin's
    /// Alpha.
    /// </summary>
    protected override List<SidePropertyInfo> CalculateSurfacesSlantedSides()
    {
      List<SidePropertyInfo> result = new List<SidePropertyInfo>()
      {
        new SidePropertyInfo(0, SidePropertyX.Index1.Index),
        new SidePropertyInfo(0, SidePropertyX.Index2.Index),
        new SidePropertyInfo(m_quoin.SurfaceTop, SidePropertyY.Index1.Index),
        new SidePropertyInfo(m_quoin.SurfaceTop, SidePropertyY.Index2.Index)
      };
      return result;
    }

    protected override List<SidePropertyInfo> CalculateAnglesSlantedSides()
    {
      List<SidePropertyInfo> result = new List<SidePropertyInfo>()
      {
        new SidePropertyInfo(0, SidePropertyX.Index1.Index),
        new SidePropertyInfo(0, SidePropertyX.Index2.Index),
        new SidePropertyInfo(m_quoin.Alpha, SidePropertyY.Index1.Index),
        new SidePropertyInfo(m_quoin.Alpha, SidePropertyY.Index2.Index)
      };
      return result;
    }

    protected override double CalculateSurfaceTop()
    {
      return xT == 0 ? m_quoin.SurfaceTop * 2 : 0;
    }

    protected override double CalculateSurfaceBottomGross()
    {
      return xB == 0 ? m_quoin.SurfaceBottomGross * 2 : 0;
    }

    protected override double CalculateSurfaceBottomNetto()
    {
      return xB == 0 ? CalculateSurfaceBottomNettoBase() : 0;
    }

    /// <summary>
    /// Adds Alpha and B to the base ToString output.
    /// </summary>
    protected override string PrintProperties()
    {
      return new PrintX().concat("Alpha", Alpha).concat("B", B).ToString();
    }

    #endregion

    #region Properties

    public double Alpha
    {
      get { return m_alpha; }
    }
    public double B
    {
      get { return m_b; }
    }

    #endregion

  }
}
