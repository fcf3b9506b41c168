/*
 * Lists building types; None = 0 is the default for unset fields.
 */
namespace Prideno.Source.Controls.ModuleSurvey
{
    public enum BuildingTypes
    {
        None = 0,
        IsolatedBuilding,
        SemiDetachedHouse,
        MidTerraceHouse
    }
}
