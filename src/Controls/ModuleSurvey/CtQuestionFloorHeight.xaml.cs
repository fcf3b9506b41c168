/*
 * Asks for the floor height as a double and checks it against a fixed range of 2.0 to 5.0 each
 * time the survey validates it. Validate first clears the error marker on tbFloorHeight, then
 * marks it with a formatted message only for positive values outside the range. Zero or negative
 * values fail without a marker, the same as an unanswered question.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Utility.Validator;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public partial class CtQuestionFloorHeight : CtAbstractQuestion
    {
        public CtQuestionFloorHeight(CtModuleSurvey moduleSurvey, int questionNumber) :
            base(moduleSurvey, QuestionCategories.Dimensions, questionNumber, new QuestionFloorHeight())
        {
            InitializeComponent();
        }

        // Override methods

        public override void ResetQuestionData()
        {
            QuestionData = new QuestionFloorHeight();
        }

        public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
        {
            return new CtQuestionFloorHeight(moduleSurvey, QuestionNumber);
        }

        public override bool Validate(bool hasValidationRuleError)
        {
            // If clearing the marker fails, the validation also fails, even when the height itself
            // is valid.
            bool noErrors = !hasValidationRuleError;

            // Reset validation error markers in dialog
            if (!ValidationHelper.ResetValidationErrorMarker(tbFloorHeight))
                noErrors = false;

            // Data validation
            var questionData = (QuestionFloorHeight) QuestionData;
            const double lowerLimit = 2.0d;
            const double upperLimit = 5.0d;
            
            // Zero, which is the value of a fresh record, or anything below it counts as
            // unanswered and fails without marking the text box.
            if (questionData.FloorHeight <= 0.0d)
                noErrors = false;
            // For example, 1.8 or 5.5 fail and get a marker, while 2.0 and 5.0 pass because both
            // bounds are inclusive.
            if (questionData.FloorHeight > 0.0d && (questionData.FloorHeight < lowerLimit || questionData.FloorHeight > upperLimit))
            {
                noErrors = false;
                // rsFloorHeight.Text is used as a format string, with the two limits passed as
                // arguments 0 and 1.
                ValidationHelper.SetValidationErrorMarker(tbFloorHeight,
                                                          String.Format(rsFloorHeight.Text, lowerLimit, upperLimit));
            }

            return noErrors;
        }
    }


    // Data structure holding all question data

    public class QuestionFloorHeight : AbstractQuestionData
    {
        private double m_floorHeight;

        public double FloorHeight
        {
            get { return m_floorHeight; }
            set { m_floorHeight = value; OnPropertyChanged("FloorHeight"); }
        }
    }
}
