/*
 * Same two choices as HotWaterCirculation, but coded 0 and 1 rather than 0 and 4.
 */
namespace Prideno.Source.Data.Table
{
    public enum HotWaterCirculationAux
    {
        With = 0,
        Without = 1
    }
}
