namespace Prideno.Source.Controls.ModuleSurvey
{
    /// <summary>
    /// The four device types are the row indexes 0 to 3 of the heating overview.
    /// </summary>
    public enum HeatingTypes
    {
        None = -1,
        DeviceCentral = 0,
        DeviceCoveringOneFloor = 1,
        DeviceSingleThermalHeat = 2,
        DeviceSingleHotWater = 3,
        DeviceSolar = 4
    }
}
