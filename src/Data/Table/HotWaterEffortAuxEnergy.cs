/*
 * Effort is 0 and AuxEnergy is 6, so the two codes differ by six.
 */
namespace Prideno.Source.Data.Table
{
    public enum HotWaterEffortAuxEnergy
    {
        Effort = 0,
        AuxEnergy = 6
    }
}
