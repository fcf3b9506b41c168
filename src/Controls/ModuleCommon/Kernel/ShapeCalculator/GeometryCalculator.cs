/*
 * Collects the final figures of a building from three shape groups, base, body and loft, into
 * public fields. Only the four-argument constructor fills them; the parameterless one leaves
 * isValid false and every array null. Totals are copied directly from the groups. Per-side lists
 * are turned into arrays indexed by side index by CalculateSideProperties, which sums surfaces and
 * reconciles angles. When the loft has no top surface, the body's top surface becomes roofage, and
 * the slanted-wall arrays are built from it instead of from the loft.
 */
using System;
using System.Collections.Generic;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator
{
  public class GeometryCalculator
  {
    public bool isValid = false;
    public double roofage;
    public double areaFloorGross;
    public double areaFloorNetto;
    public double volumeFloorGross;
    public double volumeRoofGross;
    public double volumeFloorNetto;
    public double volumeRoofNetto;
    public double surfaceFloor;
    public double surfaceLoft;
    public double surfaceBasement;
    public double surfaceLoftDormers;
    public double[] surfaceWallsFloor;
    public double[] surfaceWallsLoft;
    public double[] surfaceWallsBasement;
    public double[] surfaceSlantedWalls;
    public double[] anglesSlantedWalls;
    private string m_debugInfo = "";

    public GeometryCalculator()
    {
    }

    public GeometryCalculator(ShapeCombiner baseShapes, ShapeCombiner bodyShapes, ShapeCombiner loftShapes)
      : this(baseShapes, bodyShapes, loftShapes, "")
    {
    }

    public GeometryCalculator(ShapeCombiner baseShapes, ShapeCombiner bodyShapes, ShapeCombiner loftShapes, string debugInfo)
    {
      // Only printed by ToString; the input groups are formatted here, before any result field is
      // read.
      m_debugInfo += new PrintX().concat("description", debugInfo).concat("baseShapes", baseShapes).concat("bodyShapes", bodyShapes).concat("loftShapes", loftShapes).ToString();

      isValid = true;
      areaFloorGross = bodyShapes.SurfaceBottomGross;
      areaFloorNetto = bodyShapes.SurfaceBottomNetto;
      volumeRoofGross = loftShapes.VolumeGross;
      volumeRoofNetto = loftShapes.VolumeNetto;
      volumeFloorGross = bodyShapes.VolumeGross;
      volumeFloorNetto = bodyShapes.VolumeNetto;
      surfaceFloor = bodyShapes.SurfaceVerticalSide;
      surfaceLoft = loftShapes.SurfaceVerticalSide;
      surfaceBasement = baseShapes.SurfaceVerticalSide;
      surfaceWallsFloor = CalculateSideProperties(bodyShapes.SurfacesVerticalSides, true);
      surfaceWallsLoft = CalculateSideProperties(loftShapes.SurfacesVerticalSides, true);
      surfaceWallsBasement = CalculateSideProperties(baseShapes.SurfacesVerticalSides, true);
      surfaceLoftDormers = loftShapes.SurfaceDormers;
      // No loft top surface: the arrays are sized to match surfaceWallsFloor, every slot holds the
      // whole body top surface, not a share of it, and every angle is 0.
      if (loftShapes.SurfaceTop == 0)
      {
        roofage = bodyShapes.SurfaceTop;
        surfaceSlantedWalls = new double[surfaceWallsFloor.Length];
        anglesSlantedWalls = new double[surfaceWallsFloor.Length];
        for (int i = 0; i < surfaceSlantedWalls.Length; i++)
        {
          surfaceSlantedWalls[i] = roofage;
          anglesSlantedWalls[i] = 0;
        }
      }
      else
      {
        roofage = loftShapes.SurfaceTop;
        // Surfaces are summed per side, while angles go through the consistency branch (sumUp
        // false), since several shapes may report an angle for the same side.
        surfaceSlantedWalls = CalculateSideProperties(loftShapes.SurfacesSlantedSides, true);
        anglesSlantedWalls = CalculateSideProperties(loftShapes.AnglesSlantedSides, false);
      }
    }

    public override string ToString()
    {
      return new PrintX().
        concat("GeometryCalculator", new PrintX().
        concat("inputShapes", m_debugInfo).
        concat("CalculationResults", new PrintX().
        concat("surfaceFloor", surfaceFloor).
        concat("surfaceWallsFloor", surfaceWallsFloor).
        concat("surfaceLoft", surfaceLoft).
        concat("surfaceWallsLoft", surfaceWallsLoft).
        concat("surfaceLoftDormers", surfaceLoftDormers).
        concat("surfaceBasement", surfaceBasement).
        concat("surfaceWallsBasement", surfaceWallsBasement).
        concat("surfaceSlantedWalls", surfaceSlantedWalls).
        concat("anglesSlantedWalls", anglesSlantedWalls).
        concat("roofage", roofage).
        concat("areaFloorGross", areaFloorGross).
        concat("areaFloorNetto", areaFloorNetto).
        concat("volumeFloorGross", volumeFloorGross).
        concat("volumeFloorNetto", volumeFloorNetto).
        concat("volumeRoofGross", volumeRoofGross).
        concat("volumeRoofNetto", volumeRoofNetto).
        ToString()).
        ToString()).
        ToString();

    }

    /// <summary>
    /// The array length is the largest Index plus 1, so indices with no entry stay 0, and an empty
    /// list gives a zero-length array. With sumUp, values on the same index add up: (1,5) and (1,7)
    /// give sides[1]=12. Without sumUp, zero values are skipped and the first non-zero value is
    /// stored. A later non-zero value on an index that already holds one must pass Equal, or
    /// ArgumentOutOfRangeException is thrown.
    /// </summary>
    private double[] CalculateSideProperties(List<SidePropertyInfo> sidePropertyInfos, bool sumUp)
    {
      int maxIndex = -1;
      foreach (SidePropertyInfo sid in sidePropertyInfos)
        if (sid.Index > maxIndex)
          maxIndex = sid.Index;
      double[] sides = new double[maxIndex + 1];
      foreach (SidePropertyInfo sid in sidePropertyInfos)
        if (sumUp)
          sides[sid.Index] += sid.Value;
        else
        {
          if (sid.Value == 0)
            continue;
          if (sides[sid.Index] != 0 && !Equal(sides[sid.Index], sid.Value))
            throw new ArgumentOutOfRangeException("Invalid angle configuration: "
              + sid.Index + ":" + sides[sid.Index] + " - " + sid.Value);
          sides[sid.Index] = sid.Value;
        }
      return sides;
    }

    private static bool Equal(double d1, double d2)
    {
      return (Math.Abs(d1 - d2) < 1.0E+14);
    }

  }
}
