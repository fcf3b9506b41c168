/*
 * Data model and control for the solar-heating survey question. The constructor gives the base
 * class a new QuestionHeatingDeviceSolar and hands that same object to the embedded
 * ctHeatingDeviceSolar control. Validate and QuestionDataChanged assign the current QuestionData
 * to the child again before passing the call on, so data replaced later by ResetQuestionData still
 * reaches the child. The constructor also passes four other question control types (roof style,
 * orientation, layout, wall dimensions) to TriggerQuestionDataChangedByQuestions.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleSurvey.Heating;

namespace Prideno.Source.Controls.ModuleSurvey
{
    /// <summary>
    /// Interaktionslogik für CtQuestionHeatingDeviceSolar.xaml
    /// </summary>
    public partial class CtQuestionHeatingDeviceSolar : CtAbstractQuestion
    {
        public CtQuestionHeatingDeviceSolar(CtModuleSurvey moduleSurvey,
                                            int questionNumber)
            : base(moduleSurvey, QuestionCategories.Heating, questionNumber, new QuestionHeatingDeviceSolar())
        {
            // This must run before ctHeatingDeviceSolar is used, because XAML-named fields stay
            // null until InitializeComponent has run.
            this.InitializeComponent();

            // set dependent questions data context
            ctHeatingDeviceSolar.HeatingDeviceSolarData = (QuestionHeatingDeviceSolar)this.QuestionData;

            TriggerQuestionDataChangedByQuestions( new Type[] { typeof(CtQuestionRoofStyle),
                                                                typeof(CtQuestionHouseOrientation),
                                                                typeof(CtQuestionHouseLayout),
                                                                typeof(CtQuestionWallDimensions)});
        }

        //==================================================================
        public override void ResetQuestionData()
        {
            // The child control keeps the old object until Validate or QuestionDataChanged assigns
            // this new one to it.
            this.QuestionData = new QuestionHeatingDeviceSolar();
        }

        //==================================================================
        public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
        {
            // Only the question number carries over; the clone starts with new default data rather
            // than a copy of the answers.
            return new CtQuestionHeatingDeviceSolar(moduleSurvey, this.QuestionNumber);
        }

        //==========================================================
        public override bool Validate(bool hasValidationRuleError)
        {
            // QuestionData may have been replaced since the last assignment, so the child gets the
            // current object again before it validates.
            ctHeatingDeviceSolar.HeatingDeviceSolarData = (QuestionHeatingDeviceSolar)QuestionData;
            return ctHeatingDeviceSolar.Validate(hasValidationRuleError);
        }

        //==========================================================
        public override void QuestionDataChanged()
        {
            // set dependent questions data context
            ctHeatingDeviceSolar.HeatingDeviceSolarData = (QuestionHeatingDeviceSolar)QuestionData;

            // The child refreshes from the data it was just given, so the order of these two lines
            // matters.
            ctHeatingDeviceSolar.QuestionDataChanged();
        }
    }
}
