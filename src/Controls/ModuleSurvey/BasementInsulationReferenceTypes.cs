/*
 * Lists basement insulation references; None is 0, the enum's default.
 */
namespace Prideno.Source.Controls.ModuleSurvey
{
    public enum BasementInsulationReferenceTypes
    {
        None,
        FloorSlabBasement,
        FloorBottomPlate
    }
}
