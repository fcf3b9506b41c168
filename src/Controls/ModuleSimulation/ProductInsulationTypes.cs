namespace Prideno.Source.Controls.ModuleSimulation
{
    /// <summary>
    /// The names are the prefixes of the insulation products' classification keys in the master catalog.
    /// </summary>
    public enum ProductInsulationTypes
    {
        WallOuter,
        PitchedRoof,
        FlatRoof,
        FloorSlabTop,
        FloorSlabBasement
    }
}
