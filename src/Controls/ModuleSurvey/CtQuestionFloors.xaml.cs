/*
 * Asks for the number of floors as an integer and holds it in a QuestionFloors record under the
 * living-area category. Validation passes only when no binding rule reported an error and the
 * count is above zero. A fresh record starts at 0, so the question begins incomplete.
 */
using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public partial class CtQuestionFloors : CtAbstractQuestion
    {
        public CtQuestionFloors(CtModuleSurvey moduleSurvey, int questionNumber) :
            base(moduleSurvey, QuestionCategories.LivingArea, questionNumber, new QuestionFloors())
        {
            InitializeComponent();
        }

        // Override methods

        public override void ResetQuestionData()
        {
            QuestionData = new QuestionFloors();
        }

        public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
        {
            return new CtQuestionFloors(moduleSurvey, QuestionNumber);
        }

        public override bool Validate(bool hasValidationRuleError)
        {
            var questionData = (QuestionFloors) QuestionData;
            // Negative counts fail the same way as zero, so at least one floor is needed.
            return !hasValidationRuleError && questionData.FloorCount > 0;
        }
    }


    // Data structure holding all question data

    public class QuestionFloors : AbstractQuestionData
    {
        private int m_floorCount;

        public int FloorCount
        {
            get { return m_floorCount; }
            set { m_floorCount = value; OnPropertyChanged("FloorCount"); }
        }
    }
}
