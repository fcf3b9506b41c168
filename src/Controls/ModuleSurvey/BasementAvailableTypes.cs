namespace Prideno.Source.Controls.ModuleSurvey
{
    /// <summary>
    /// NotApplicable (the default) stands for a question not answered yet.
    /// </summary>
    public enum BasementAvailableTypes
    {
        NotApplicable,
        NoBasement,
        BasementAvailable
    }
}
