/*
 * Two container kinds: Survey (0, the default) and Navigation (1).
 */
namespace Prideno.Source.Controls.ModuleSurvey
{
    public enum QuestionContainerTypes
    {
        Survey,
        Navigation
    }
}
