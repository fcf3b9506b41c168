namespace Prideno.Source.Controls.ModuleSurvey
{
    /// <summary>
    /// nv (the default) stands for a question not answered yet.
    /// </summary>
    public enum FacadeInsulationPossibleTypes
    {
        nv = 0,
        InsulationPossible,
        InsulationNotPossible
    }
}
