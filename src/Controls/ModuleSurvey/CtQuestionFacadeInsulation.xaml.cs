/*
 * Presents the facade insulation question and keeps its answer in a QuestionFacadeInsulation
 * stored as the base class's QuestionData. A radio button click stores the parsed enum value, and
 * a click on the reason area selects the not-possible option. Validate then checks the stored
 * answer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public partial class CtQuestionFacadeInsulation : CtAbstractQuestion
    {
        /// <summary>
        /// Files the question under ExteriorBuildingElements and starts it with an empty data
        /// object.
        /// </summary>
        public CtQuestionFacadeInsulation(CtModuleSurvey moduleSurvey, int questionNumber)
            : base(moduleSurvey, QuestionCategories.ExteriorBuildingElements, questionNumber, new QuestionFacadeInsulation())
        {
            InitializeComponent();
        }

        public override void ResetQuestionData()
        {
            QuestionData = new QuestionFacadeInsulation();
        }

        public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
        {
            // The copy starts with fresh data from the constructor, not with this control's
            // answers.
            return new CtQuestionFacadeInsulation(moduleSurvey, QuestionNumber);
        }

        /// <summary>
        /// The result depends only on the stored answer. nv counts as unanswered, and
        /// InsulationNotPossible needs a reason: with "" or null it gives false, and with any
        /// non-empty text it gives true.
        /// </summary>
        public override bool Validate(bool hasValidationRuleError)
        {
            QuestionFacadeInsulation questionData = (QuestionFacadeInsulation)QuestionData;

            bool isValid = true;
            if (questionData.IsInsulationPossible == FacadeInsulationPossibleTypes.nv)
            {
                isValid = false;
            }
            if (questionData.IsInsulationPossible == FacadeInsulationPossibleTypes.InsulationNotPossible 
                && String.IsNullOrEmpty(questionData.InsulationNotPossibleReason))
            {
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// enumValue must be the exact name of a FacadeInsulationPossibleTypes member, or
        /// Enum.Parse throws.
        /// </summary>
        protected override void HandleRadioButtonA_Click(string enumValue)
        {
            ((QuestionFacadeInsulation)QuestionData).IsInsulationPossible = (FacadeInsulationPossibleTypes)Enum.Parse(typeof(FacadeInsulationPossibleTypes), enumValue);
        }

        /// <summary>
        /// Selecting the not-possible option here keeps a typed reason tied to the one answer that
        /// Validate requires it for.
        /// </summary>
        private void InsulationNotPossibleReason_MouseUp(object sender, MouseButtonEventArgs e)
        {
            rbInsulationNotPossible.IsChecked = true;
        }

	}
}
