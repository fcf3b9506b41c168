/*
 * Inner is 0 and Outer is 12, the reverse order of the distribution enums.
 */
namespace Prideno.Source.Data.Table
{
    public enum HeatStorage
    {
        Inner = 0,
        Outer = 12
    }
}
