/*
 * Lists roof insulation references; None is 0, the enum's default.
 */
namespace Prideno.Source.Controls.ModuleSurvey
{
    public enum RoofInsulationReferenceTypes
    {
        None,
        FlatRoof,
        PitchedRoof,
        FloorSlabTop
    }
}
