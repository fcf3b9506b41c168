/*
 * With is 0 and Without is 4; the Aux variant codes the same choices as 0 and 1.
 */
namespace Prideno.Source.Data.Table
{
    public enum HotWaterCirculation
    {
        With = 0,
        Without = 4
    }
}
