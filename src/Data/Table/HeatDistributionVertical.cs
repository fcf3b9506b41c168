/*
 * Outer is 0 and Inner is 4, so a cast to int gives these values, not 0 and 1.
 */
namespace Prideno.Source.Data.Table
{
    public enum HeatDistributionVertical
    {
        Outer = 0,
        Inner = 4
    }
}
