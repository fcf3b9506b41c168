/*
 * Whether hot water is included in consumption; None = 0 is the default.
 */
namespace Prideno.Source.Controls.ModuleSurvey
{
    public enum ConsumptionHotWaterIncludedTypes
    {
        None = 0,
        Included,
        NotIncluded
    }
}
