/*
 * Whether circulating hot water exists; NotAvailable is 0, the default.
 */
namespace Prideno.Source.Controls.ModuleSurvey
{
    public enum CirculationHotWaterAvailableTypes
    {
        NotAvailable,
        Available
    }
}
