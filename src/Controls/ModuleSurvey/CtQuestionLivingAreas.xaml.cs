/*
 * Asks what share of the floors, roof and basement is heated, as percentages, and ties this answer
 * to the roof-style and basement questions. The constructor passes those two question types to
 * TriggerQuestionDataChangedByQuestions. QuestionDataChanged reads their data to hide the roof row
 * for a flat roof and to show the basement row only when a basement exists. Validate also switches
 * later questions: the pitched-roof material or the top floor slab question depending on heated
 * roof area, and the basement surfaces question depending on basement heating and presence.
 */
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public partial class CtQuestionLivingAreas : CtAbstractQuestion
    {
        public CtQuestionLivingAreas(CtModuleSurvey moduleSurvey, int questionNumber) :
            base(moduleSurvey, QuestionCategories.LivingArea, questionNumber, new QuestionLivingAreas())
        {
            InitializeComponent();
            TriggerQuestionDataChangedByQuestions(typeof(CtQuestionRoofStyle),
                                                  typeof(CtQuestionBasementArea));
        }

        // Override methods

        public override void ResetQuestionData()
        {
            QuestionData = new QuestionLivingAreas();
        }

        public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
        {
            return new CtQuestionLivingAreas(moduleSurvey, QuestionNumber);
        }

        public override bool Validate(bool hasValidationRuleError)
        {
            bool noErrors = !hasValidationRuleError;

            // Data validation
            var questionData = (QuestionLivingAreas) QuestionData;

            // Pitched roof
            DisableQuestionByType(typeof (CtQuestionRoofPitchMaterial),
                                  (questionData.AreaRoofHeatedPercentage <= 0.0d));

            // Flat roof
            DisableQuestionByType(typeof(CtQuestionFloorSlabTop),
                                  (questionData.AreaRoofHeatedPercentage > 0.0d));

            // Basement
            var questionDataBasement = (QuestionBasementArea)FindQuestionDataByType(typeof(CtQuestionBasementArea));
            // The basement question's data is dereferenced directly, so that question must exist
            // in the same survey. The condition holds when no basement area is heated or no
            // basement is reported.
            DisableQuestionByType(typeof(CtQuestionSurfacesBasement),
                                  (questionData.AreaBasementHeatedPercentage <= 0.0d) ||
                                  (questionDataBasement.BasementAvailable != BasementAvailableTypes.BasementAvailable));

            // Only the floors share decides completeness. It starts at 100, so a fresh record
            // passes unless a rule error was reported or the user sets it to 0.
            return (noErrors && questionData.AreaFloorsHeatedPercentage > 0.0d);
        }

        public override void QuestionDataChanged()
        {
            var questionData = (QuestionLivingAreas) QuestionData;
            var questionDataRoofStyle =(QuestionRoofStyle) FindQuestionDataByType(typeof(CtQuestionRoofStyle));
            // Row 1 of gdAreas is collapsed for a flat roof and visible for any other style.
            // Collapsing a row does not change the stored roof percentage, which Validate still
            // reads.
            GridX.SetRowVisibility(gdAreas, 1,
                                   (questionDataRoofStyle.RoofStyle == RoofStyles.FlatRoof) ? Visibility.Collapsed : Visibility.Visible);
            var questionDataBasement = (QuestionBasementArea)FindQuestionDataByType(typeof(CtQuestionBasementArea));
            // Row 2 appears only when the basement question reports BasementAvailable.
            GridX.SetRowVisibility(gdAreas, 2,
                                   (questionDataBasement.BasementAvailable == BasementAvailableTypes.BasementAvailable) ? Visibility.Visible : Visibility.Collapsed);
        }
    }


    // Data structure holding all question data

    public class QuestionLivingAreas : AbstractQuestionData
    {
        /// <summary>
        /// Floors default to 100 percent heated, while roof and basement start at 0.
        /// </summary>
        private double m_areaFloorsHeatedPercentage = 100.0d;
        private double m_areaRoofHeatedPercentage;
        private double m_areaBasementHeatedPercentage;

        public double AreaRoofHeatedPercentage
        {
            get { return m_areaRoofHeatedPercentage; }
            set { m_areaRoofHeatedPercentage = value; OnPropertyChanged("AreaRoofHeatedPercentage"); }
        }

        public double AreaBasementHeatedPercentage
        {
            get { return m_areaBasementHeatedPercentage; }
            set { m_areaBasementHeatedPercentage = value; OnPropertyChanged("AreaBasementHeatedPercentage"); }
        }

        public double AreaFloorsHeatedPercentage
        {
            get { return m_areaFloorsHeatedPercentage; }
            set { m_areaFloorsHeatedPercentage = value; OnPropertyChanged("AreaFloorsHeatedPercentage"); }
        }
    }
}
