/*
 * Lists house kinds, single or multi family; None is 0, the default.
 */
namespace Prideno.Source.Controls.ModuleSurvey
{
    public enum HouseTypes
    {
        None,
        SingleFamilyHouse,
        MultiFamilyHouse
    }
}
