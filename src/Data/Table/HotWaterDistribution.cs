/*
 * Outer is 0 and Inner is 2, a step of two instead of one.
 */
namespace Prideno.Source.Data.Table
{
    public enum HotWaterDistribution
    {
        Outer = 0,
        Inner = 2
    }
}
