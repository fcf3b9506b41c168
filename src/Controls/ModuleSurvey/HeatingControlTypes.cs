/*
 * Lists heating control kinds; None is 0, the enum's default value.
 */
namespace Prideno.Source.Controls.ModuleSurvey
{
    public enum HeatingControlTypes
    {
        None,
        ThermostaticValve,
        AtmosphericConditionControlled,
        NightSetback
    }
}
