/*
 * Holds a length and the two SideAttr entries that describe the sides it runs between.
 * Construction rejects equal side indices and negative lengths with ArgumentOutOfRangeException; a
 * length of 0 is accepted. OuterSides counts how many of the two sides have ConsiderVerticalCalc
 * set, from 0 to 2. The netto calculations multiply NettoValue by this count.
 */
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator
{
  public class SideProperty
  {
    private double m_length;
    private SideAttr m_index1;
    private SideAttr m_index2;

    public SideProperty(double length, SideAttr index1, SideAttr index2)
    {
      m_length = length;
      m_index1 = index1;
      m_index2 = index2;
      ValidateProperties();
    }

    public override string ToString()
    {
      return new PrintX().concat(
        "SideProperty", new PrintX().
        concat("Index1", m_index1).
        concat("Index2", m_index2).
        concat("Length", m_length).
        ToString()).
        ToString();
    }

    private void ValidateProperties()
    {
      if (m_index2.Index == m_index1.Index)
        throw new System.ArgumentOutOfRangeException("Invalid values of index2 ("
          + m_index2.ToString() + ") and index1 (" + m_index1.ToString() + ")");
      if (m_length < 0)
        throw new System.ArgumentOutOfRangeException("Invalid value of length ("
          + m_length.ToString() + ")");
    }

    public double Length
    {
      get { return m_length; }
    }
    public SideAttr Index1
    {
      get { return m_index1; }
    }
    public SideAttr Index2
    {
      get { return m_index2; }
    }
    public int OuterSides
    {
      get
      {
        int result = 0;
        if (m_index1.ConsiderVerticalCalc)
          result++;
        if (m_index2.ConsiderVerticalCalc)
          result++;
        return result;
      }
    }

  }
}
