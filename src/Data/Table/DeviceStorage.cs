/*
 * Storage device kinds use even codes from 0 to 10 and skip the odd numbers; None is -1.
 */
namespace Prideno.Source.Data.Table
{
    public enum DeviceStorage
    {
        None = -1,
        SpeicherIndirektBeheizt = 0,
        SpeicherElektroNacht = 2,
        SpeicherElektroTag = 4,
        SpeicherElektroKlein80qm = 6,
        SpeicherSolar = 8,
        SpeicherTrinkwasserGasBeheizt = 10
    }
}
