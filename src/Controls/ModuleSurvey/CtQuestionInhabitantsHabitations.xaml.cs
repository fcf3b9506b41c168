/*
 * Asks for two integer counts, habitations and inhabitants, held together in one
 * QuestionInhabitantsHabitations record whose setters raise property-change notifications for
 * binding. Validation needs both counts above zero and no binding rule error. A fresh record holds
 * 0 for each count, so the question starts incomplete.
 */
using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public partial class CtQuestionInhabitantsHabitations : CtAbstractQuestion
    {
        public CtQuestionInhabitantsHabitations(CtModuleSurvey moduleSurvey, int questionNumber) :
            base(moduleSurvey, QuestionCategories.LivingArea, questionNumber, new QuestionInhabitantsHabitations())
        {
            InitializeComponent();
        }

        // Override methods

        public override void ResetQuestionData()
        {
            QuestionData = new QuestionInhabitantsHabitations();
        }

        public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
        {
            return new CtQuestionInhabitantsHabitations(moduleSurvey, QuestionNumber);
        }

        public override bool Validate(bool hasValidationRuleError)
        {
            var questionData = (QuestionInhabitantsHabitations) QuestionData;
            // For example, 3 habitations with 0 inhabitants fails, because both counts must be at
            // least 1.
            return !hasValidationRuleError && questionData.HabitationsCount > 0 && questionData.InhabitantsCount > 0;
        }
    }


    // Data structure holding all question data

    public class QuestionInhabitantsHabitations : AbstractQuestionData
    {
        private int m_habitationsCount;
        private int m_inhabitantsCount;

        public int HabitationsCount
        {
            get { return m_habitationsCount; }
            set { m_habitationsCount = value; OnPropertyChanged("HabitationsCount"); }
        }

        public int InhabitantsCount
        {
            get { return m_inhabitantsCount; }
            set { m_inhabitantsCount = value; OnPropertyChanged("InhabitantsCount"); }
        }
    }
}
