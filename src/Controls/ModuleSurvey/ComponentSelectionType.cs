namespace Prideno.Source.Controls.ModuleSurvey
{
    /// <summary>
    /// How a material was given; None is not given yet.
    /// </summary>
    public enum ComponentSelectionType
    {
        None = 0,
        Choosed,
        Assembled,
        DirectEntered
    }
}
