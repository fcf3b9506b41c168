namespace Prideno.Source.Controls.ModuleSurvey
{
    /// <summary>
    /// Marks the survey's question views.
    /// </summary>
    public interface IQuestion
    {
    }
}
