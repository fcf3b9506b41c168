/*
 * Computes and caches the surfaces, slope angles and volumes of one solid shape, with the subclass
 * supplying each raw value through the abstract Calculate methods. Nothing is computed in the
 * constructor. The first read of any computed property, or ToString, runs Initialize once, and
 * every later read returns the cached fields. Because of this, xT, xB, DeltaZ and the static
 * NettoValue must be set before the first such read; changing them afterwards leaves the cached
 * results as they were. NettoValue is static, so a single value is shared by every shape instance.
 */
using System;
using System.Collections.Generic;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator
{
  public abstract class AbstractShape
  {
    private double m_surfaceVerticalSide;
    private List<SidePropertyInfo> m_surfacesVerticalSides;
    private List<SidePropertyInfo> m_surfacesSlantedSides;
    private List<SidePropertyInfo> m_anglesSlantedSides;
    private double m_surfaceDormers;
    private double m_surfaceTop;
    private double m_surfaceBottomGross;
    private double m_surfaceBottomNetto;
    private double m_volumeGross;
    private double m_volumeNetto;
    private int m_xT;
    private int m_xB;
    protected double m_z;
    protected double m_dZ;
    protected SideProperty m_sidePropertyX;
    protected SideProperty m_sidePropertyY;
    protected List<DormerInfo> m_dormerInfos;
    /// <summary>
    /// Set to true at the end of Initialize and never cleared, so the cache cannot be rebuilt on
    /// the same instance.
    /// </summary>
    private bool m_isInitialized;
    private static double s_nettoValue;

    #region Abstract Functions

    protected abstract double CalculateVolumeGross();
    protected abstract double CalculateVolumeNetto();
    protected abstract List<SidePropertyInfo> CalculateSurfacesVerticalSides();
    protected abstract List<SidePropertyInfo> CalculateSurfacesSlantedSides();
    protected abstract List<SidePropertyInfo> CalculateAnglesSlantedSides();
    protected abstract double CalculateSurfaceTop();
    protected abstract double CalculateSurfaceBottomGross();
    protected abstract double CalculateSurfaceBottomNetto();

    #endregion

    #region Operations

    /// <summary>
    /// The Initialize call forces the whole calculation chain, so printing a shape also fills its
    /// cache and fixes its results for later reads.
    /// </summary>
    public override string ToString()
    {
      Initialize();
      return new PrintX().
        concat(GetType().Name, new PrintX().
        concat("X", SidePropertyX).
        concat("Y", SidePropertyY).
        concat("Z", m_z).
        concat("DeltaZ", m_dZ).
        concat("xT", xT).
        concat("xB", xB).
        concat("NettoValue", NettoValue).
        concat(PrintProperties()).
        concat("SurfacesSides", SurfacesVerticalSides.ToArray()).
        concat("SurfacesTopSides", SurfacesSlantedSides.ToArray()).
        concat("AnglesTopSides", AnglesSlantedSides.ToArray()).
        concat("SurfaceSide", SurfaceVerticalSide).
        concat("SurfaceTop", SurfaceTop).
        concat("SurfaceBottomGross", SurfaceBottomGross).
        concat("SurfaceDormers", SurfaceDormers).
        concat("VolumeGross", VolumeGross).
        concat("VolumeNetto", VolumeNetto).
        ToString()).
        ToString();
    }

    /// <summary>
    /// Sums the cached m_surfacesVerticalSides field, not the property. Initialize must therefore
    /// fill that list first, as it does; called earlier, the foreach would hit a null list and
    /// throw.
    /// </summary>
    protected double CalculateSurfaceVerticalSides()
    {
      double result = 0;
      foreach (SidePropertyInfo sid in m_surfacesVerticalSides)
        result += sid.Value;
      return result;
    }

    /// <summary>
    /// A null dormer list yields 0. Each dormer adds its total front surface plus its total side
    /// surface.
    /// </summary>
    protected double CalculateSurfaceDormers()
    {
      double result = 0;
      if (m_dormerInfos != null)
        foreach (DormerInfo di in m_dormerInfos)
          result += di.CalculateTotalFrontSurface() + di.CalculateTotalSideSurface();
      return result;
    }

    protected virtual string PrintProperties()
    {
      return "";
    }

    /// <summary>
    /// Each length is reduced by NettoValue once for every counted outer side of the other
    /// property, clamped at zero. Example: X=10 with 2 outer sides, Y=8 with 1 outer side,
    /// NettoValue=0.3 gives (10-0.3)*(8-0.6) = 9.7*7.4 = 71.78.
    /// </summary>
    protected double CalculateSurfaceBottomNettoBase()
    {
      return DiffOrZero(SidePropertyX.Length, SidePropertyY.OuterSides * NettoValue)
        * DiffOrZero(SidePropertyY.Length, SidePropertyX.OuterSides * NettoValue);
    }

    /// <summary>
    /// A null list passes. Dormers with TotalWidth &lt;= 0 are ignored. Any other dormer whose
    /// Direction is not in allowedDormerSides makes the constructor that called this throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    protected void CheckDormersValidity(List<DormerInfo> dormers, int[] allowedDormerSides)
    {
      if (dormers == null)
        return;
      bool found;
      foreach (DormerInfo di in dormers)
      {
        if (di.TotalWidth <= 0)
          continue;
        found = false;
        foreach (int ads in allowedDormerSides)
        {
          if (di.Direction != ads)
            continue;
          found = true;
          break;
        }
        if (!found)
          throw new ArgumentOutOfRangeException("Invalid dormer direction "
            + di.Direction + " for shape " + GetType().Name);
      }
    }

    /// <summary>
    /// The order is required: CalculateSurfaceVerticalSides reads the list filled on the first
    /// step. The subclass methods read only inputs and never these cached properties, which would
    /// re-enter Initialize before the flag is set.
    /// </summary>
    private void Initialize()
    {
      if (m_isInitialized)
        return;
      m_surfacesVerticalSides = CalculateSurfacesVerticalSides();
      m_surfacesSlantedSides = CalculateSurfacesSlantedSides();
      m_anglesSlantedSides = CalculateAnglesSlantedSides();
      m_surfaceVerticalSide = CalculateSurfaceVerticalSides();
      m_surfaceDormers = CalculateSurfaceDormers();
      m_surfaceTop = CalculateSurfaceTop();
      m_surfaceBottomGross = CalculateSurfaceBottomGross();
      m_surfaceBottomNetto = CalculateSurfaceBottomNetto();
      m_volumeGross = CalculateVolumeGross();
      m_volumeNetto = CalculateVolumeNetto();
      m_isInitialized = true;
    }

    #endregion

    #region Static Operations

    /// <summary>
    /// Subtraction clamped at zero: (5,2) gives 3, while (2,5) and (5,5) both give 0.
    /// </summary>
    public static double DiffOrZero(double minuend, double subtrahend)
    {
      double result = 0;
      if (minuend > subtrahend)
        result = minuend - subtrahend;
      return result;
    }

    #endregion

    #region Properties

    public double SurfaceVerticalSide
    {
      get { Initialize(); return m_surfaceVerticalSide; }
    }
    public List<SidePropertyInfo> SurfacesVerticalSides
    {
      get { Initialize(); return m_surfacesVerticalSides; }
    }
    public List<SidePropertyInfo> SurfacesSlantedSides
    {
      get { Initialize(); return m_surfacesSlantedSides; }
    }
    public List<SidePropertyInfo> AnglesSlantedSides
    {
      get { Initialize(); return m_anglesSlantedSides; }
    }
    public double SurfaceDormers
    {
      get { Initialize(); return m_surfaceDormers; }
    }
    public double SurfaceTop
    {
      get { Initialize(); return m_surfaceTop; }
    }
    public double SurfaceBottomGross
    {
      get { Initialize(); return m_surfaceBottomGross; }
    }
    public double SurfaceBottomNetto
    {
      get { Initialize(); return m_surfaceBottomNetto; }
    }
    public double VolumeGross
    {
      get { Initialize(); return m_volumeGross; }
    }
    public double VolumeNetto
    {
      get { Initialize(); return m_volumeNetto; }
    }
    /// <summary>
    /// Plain stored flag, outside the cache. The pyramid and triboid shapes report their top
    /// surface only while it is 0; xB does the same for the bottom surface.
    /// </summary>
    public int xT
    {
      get { return m_xT; }
      set { m_xT = value; }
    }
    public int xB
    {
      get { return m_xB; }
      set { m_xB = value; }
    }
    public double Z
    {
      get { return m_z; }
    }
    public double DeltaZ
    {
      get { return m_dZ; }
      // Only values from NettoValue up to Z inclusive are kept; anything else is stored as 0.
      // Example: with Z=3 and NettoValue=0.3, setting 0.2 or 4 stores 0. NettoValue must therefore
      // be set before DeltaZ.
      set
      {
        if (value >= NettoValue && value <= m_z)
          m_dZ = value;
        else
          m_dZ = 0;
      }
    }
    public SideProperty SidePropertyX
    {
      get { return m_sidePropertyX; }
    }
    public SideProperty SidePropertyY
    {
      get { return m_sidePropertyY; }
    }

    public static double NettoValue
    {
      get { return s_nettoValue; }
      set { s_nettoValue = value; }
    }

    #endregion

  }
}
