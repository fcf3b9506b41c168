/*
 * Four consecutive codes from 0 to 3: D90_70 is 0 and D35_28 is 3.
 */
namespace Prideno.Source.Data.Table
{
    public enum HeatDegree
    {
        D90_70 = 0,
        D70_55 = 1,
        D55_45 = 2,
        D35_28 = 3
    }
}
