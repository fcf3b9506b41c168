/*
 * Holds the facade insulation answer: the chosen FacadeInsulationPossibleTypes value and a reason
 * text. Both setters raise OnPropertyChanged so that the UI updates.
 */
namespace Prideno.Source.Controls.ModuleSurvey
{
    public class QuestionFacadeInsulation : AbstractQuestionData
    {
        FacadeInsulationPossibleTypes m_isInsulationPossible;
        public FacadeInsulationPossibleTypes IsInsulationPossible
        {
            get { return m_isInsulationPossible; }
            set
            {
                m_isInsulationPossible = value;
                OnPropertyChanged("IsInsulationPossible");
            }
        }

        /// <summary>
        /// Starts as "" rather than null, so an unanswered reason reads as empty.
        /// </summary>
        string m_insulationNotPossibleReason = "";
        public string InsulationNotPossibleReason
        {
            get { return m_insulationNotPossibleReason; }
            set
            {
                m_insulationNotPossibleReason = value;
                OnPropertyChanged("InsulationNotPossibleReason");
            }
        }
    }
}
