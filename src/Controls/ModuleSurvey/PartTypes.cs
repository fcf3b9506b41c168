namespace Prideno.Source.Controls.ModuleSurvey
{
    /// <summary>
    /// The kinds of parts in the master catalog.
    /// </summary>
    public enum PartTypes
    {
        WindowTypes,
        WallMaterialTypes,
        RoofFlatMaterialTypes,
        RoofPitchMaterialTypes,
        FloorSlabTopTypes,
        FloorSlabBasementTypes,
        PartWallMaterialTypes,
        PartRoofFlatMaterialTypes,
        PartRoofPitchMaterialTypes,
        PartFloorSlabTopTypes,
        PartFloorSlabBasementTypes
    }
}
