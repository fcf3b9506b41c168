/*
 * Gives the quarter pyramid the volume of its complement, the block of height Z-DeltaZ with the
 * pyramid cut out, and takes every other value unchanged from the quarter.
 */
namespace Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator
{
  internal class ShapePyramidQuarterInvers : ShapePyramidQuarter
  {
    public ShapePyramidQuarterInvers(SideProperty propX, SideProperty propY, double z)
      : base(propX, propY, z)
    {
    }

    /// <summary>
    /// Example: X=3, Y=4, Z=3, DeltaZ=0 gives a block of 6*8*3 = 144 minus a pyramid of 48, so
    /// (144-48)/4 = 24.
    /// </summary>
    protected override double CalculateVolumeGross()
    {
      double deltaZ = Z - DeltaZ;
      double deltaVolume = CalculateDeltaPyramidVolume(SidePropertyX.Length * 2, SidePropertyY.Length * 2, Z, deltaZ);
      return (SidePropertyX.Length * 2 * SidePropertyY.Length * 2 * deltaZ - deltaVolume) / 4;
    }

    protected override double CalculateVolumeNetto()
    {
      // The netto volume is a fixed 0.76 of gross and does not use NettoValue.
      return CalculateVolumeGross() * 0.76;
    }

  }
}
