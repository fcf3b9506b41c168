namespace Prideno.Source.Controls.ModuleSurvey
{
    /// <summary>
    /// The last letter of a name selects the gable property of that layout.
    /// </summary>
    public enum HouseLayoutTypes
    {
        None = 0,
        FormR,
        FormL,
        FormU
    }
}
