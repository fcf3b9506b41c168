namespace Prideno.Source.Controls.ModuleSimulation
{
    /// <summary>
    /// Which simulation data the kernel applies: one measure, all insulations (with windows) or all.
    /// </summary>
    public enum SimulationDataUseTypes
    {
        None = 0,
        All,
        AllInsulations,
        WallOnly,
        RoofOnly,
        BasementOnly,
        WindowOnly,
        HeatingOnlyAll,
        HeatingOnlyNoSolar,
        HeatingOnlySolarOnly
    }
}
