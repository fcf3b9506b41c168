/*
 * Sums the floor area of one or more rectangles, taking each side from either a literal length or
 * an index into the wall-dimension array given at construction. Before multiplying, each side is
 * shortened by the wall thickness times a per-side count. Every addRectangle call adds to a
 * running total and returns the same instance, so calls can be chained and CalculatedArea read at
 * the end.
 */
namespace Prideno.Source.Controls.ModuleSurvey.HouseLayout
{
public class LayoutAreaCalculator
{

private double       m_calculatedArea;
/// <summary>
/// Only the index-based overloads read this array, and an index outside it throws
/// IndexOutOfRangeException.
/// </summary>
private double[]     m_wallDimensions;
private double       m_thicknessWall;

public LayoutAreaCalculator(double[] wallDimensions, double thicknessWall)
{
    m_wallDimensions  = wallDimensions;
    m_thicknessWall   = thicknessWall;
}

//---------------------------------------------------------

public LayoutAreaCalculator addRectangle(int    dimensionIndexA, int thicknessCountA,
                                         int    dimensionIndexB, int thicknessCountB)
{
    // Both indices are resolved to lengths here, and the work is passed to the all-double
    // overload, which is the only one that changes the total.
    return addRectangle( m_wallDimensions[dimensionIndexA], thicknessCountA,
                         m_wallDimensions[dimensionIndexB], thicknessCountB);
}

//---------------------------------------------------------

public LayoutAreaCalculator addRectangle(double dimensionA, int thicknessCountA,
                                         int    dimensionIndexB, int thicknessCountB)
{
    return addRectangle(dimensionA,    thicknessCountA,
                        m_wallDimensions[dimensionIndexB], thicknessCountB);
}

//---------------------------------------------------------

public LayoutAreaCalculator addRectangle(int    dimensionIndexA, int thicknessCountA,
                                         double dimensionB,      int thicknessCountB)
{
    return addRectangle(m_wallDimensions[dimensionIndexA], thicknessCountA,
                        dimensionB,        thicknessCountB);
}

//---------------------------------------------------------

public LayoutAreaCalculator addRectangle(double dimensionA, int thicknessCountA,
                                         double dimensionB, int thicknessCountB)
{
    // Each side loses thickness × count. Example: sides 10 and 8, thickness 0.3, counts 2 and 1
    // give (10 − 0.6) × (8 − 0.3) = 9.4 × 7.7 = 72.38, which is added to the total.
    m_calculatedArea += (dimensionA - m_thicknessWall * thicknessCountA) *
                        (dimensionB - m_thicknessWall * thicknessCountB);
    return this;
}

//---------------------------------------------------------

public double CalculatedArea
{
    // The total starts at 0 and only grows through addRectangle, because nothing here resets it.
    get { return m_calculatedArea; }
}

}   // END_CLASS

}    // EOF namespace
