/*
 * Lists roof styles; None is 0, the default value for unset fields.
 */
namespace Prideno.Source.Controls.ModuleSurvey
{
    public enum RoofStyles
    {
        None,
        FlatRoof,
        FlatRoofTilted,
        CoupleCloseRoof,
        HipRoof
    }
}
