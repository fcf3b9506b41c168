/*
 * Two choices coded 0 and 8, so a cast to int gives 8 for Inner, not 1.
 */
namespace Prideno.Source.Data.Table
{
    public enum HeatDistributionHorizontal
    {
        Outer = 0,
        Inner = 8,
    }
}
