/*
 * What a heating device serves; None is 0, the default value.
 */
namespace Prideno.Source.Controls.ModuleSurvey
{
    public enum HeatingDeviceUsageTypes
    {
        None,
        ThermalHeatOnly,
        HotWaterOnly,
        ThermalHeatHotWater
    }
}
