/*
 * Controlled is 0 and NotControlled is 4, so the codes step by four.
 */
namespace Prideno.Source.Data.Table
{
    public enum HeatPump
    {
        Controlled = 0,
        NotControlled = 4
    }
}
