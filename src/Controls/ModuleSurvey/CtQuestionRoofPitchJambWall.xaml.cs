/*
 * Asks for the roof pitch and the height of the jamb wall, and checks them against the roof style
 * and the floor height answered in other questions. The constructor passes those two question
 * types to TriggerQuestionDataChangedByQuestions. Validate looks up their data by control type
 * each time it runs. A pitch is required for any roof except a flat roof, and the jamb wall must
 * be lower than the floor height.
 */
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Utility.Validator;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public partial class CtQuestionRoofPitchJambWall : CtAbstractQuestion
    {
        public CtQuestionRoofPitchJambWall(CtModuleSurvey moduleSurvey, int questionNumber) :
            base(moduleSurvey, QuestionCategories.Dimensions, questionNumber, new QuestionRoofPitchJambWall())
        {
            InitializeComponent();
            TriggerQuestionDataChangedByQuestions(typeof(CtQuestionRoofStyle),
                                                  typeof(CtQuestionFloorHeight));
        }

        // Override methods

        public override void ResetQuestionData()
        {
            QuestionData = new QuestionRoofPitchJambWall();
        }

        public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
        {
            return new CtQuestionRoofPitchJambWall(moduleSurvey, QuestionNumber);
        }

        public override bool Validate(bool hasValidationRuleError)
        {
            bool noErrors = !hasValidationRuleError;

            // Reset validation error markers in dialog
            ValidationHelper.ResetValidationErrorMarker(tbHeightJambWall);

            // Data validation
            var questionData = (QuestionRoofPitchJambWall) QuestionData;
            // Both lookups cast the result to the other questions' data records and dereference
            // it, so those questions must be present in the survey.
            var questionDataRoofStyle = (QuestionRoofStyle) FindQuestionDataByType(typeof(CtQuestionRoofStyle));
            RoofStyles roofStyle = questionDataRoofStyle.RoofStyle;
            var questionDataHeight = (QuestionFloorHeight) FindQuestionDataByType(typeof(CtQuestionFloorHeight));
            double floorHeight = questionDataHeight.FloorHeight;
            
            // For a flat roof, a pitch of 0 is accepted.
            if (roofStyle != RoofStyles.FlatRoof && questionData.PitchRoof <= 0.0d)
                noErrors = false;
                                                                            
            // For example, with a floor height of 2.5, a jamb wall of 2.5 or more fails and marks
            // tbHeightJambWall, while 1.0 passes. If the floor height is still 0, even a jamb wall
            // of 0 fails.
            if (floorHeight <= questionData.HeightJambWall)
            {
                ValidationHelper.SetValidationErrorMarker(tbHeightJambWall, rsErrorJambWallHeight.Text);
                noErrors = false;
            }

            return noErrors;
        }
    }


    // Data structure holding all question data

    public class QuestionRoofPitchJambWall : AbstractQuestionData
    {
        private double m_pitchRoof;
        private double m_heightJambWall;

        public double PitchRoof
        {
            get { return m_pitchRoof; }
            set { m_pitchRoof = value; OnPropertyChanged("PitchRoof"); }
        }

        public double HeightJambWall
        {
            get { return m_heightJambWall; }
            set { m_heightJambWall = value; OnPropertyChanged("HeightJambWall"); }
        }
    }
}
