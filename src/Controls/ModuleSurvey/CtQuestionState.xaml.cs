/*
 * Shows the survey's overall status as a question of its own: either complete, or a list of the
 * questions still incomplete. SetQuestionSurveyState gets the incomplete questions from the survey
 * module, stores the result in this question's data and in ModuleSurvey.IsSurveyComplete, and
 * rebuilds the list. It runs on every PropertyChanged of the module, on data changes and on
 * rendering. Enabled entries in the list act as links that move the survey to that question, and
 * two mouse handlers forward clicks to the main form's certificate and simulation button handlers.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Prideno.Source.Forms;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public partial class CtQuestionState : CtAbstractQuestion
    {
        public CtQuestionState(CtModuleSurvey moduleSurvey, int questionNumber) :
            base(moduleSurvey, QuestionCategories.Survey, questionNumber, new QuestionState())
        {
            InitializeComponent();
            // The lambda ignores which property changed, so any notification from the module
            // rebuilds the list.
            ModuleSurvey.PropertyChanged += (sender, e) => { SetQuestionSurveyState(); };
        }

        // Override methods

        public override void ResetQuestionData()
        {
            QuestionData = new QuestionState();
        }

        public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
        {
            return new CtQuestionState(moduleSurvey, QuestionNumber);
        }

        public override bool Validate(bool hasValidationRuleError)
        {
            // Completeness comes from the flag SetQuestionSurveyState stored last, not from a
            // fresh check.
            return QuestionData.IsQuestionComplete;
        }

        public override void QuestionDataChanged()
        {
            SetQuestionSurveyState();
        }

        public override void RenderQuestion()
        {
            SetQuestionSurveyState();
        }

        private void Certificate_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ModuleSurvey.FmMain.btModuleCertificate_Click(this, e);
        }

        private void Simulation_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ModuleSurvey.FmMain.btModuleSimulation_Click(this, e);
        }

        private void SetQuestionSurveyState()
        {
            CtAbstractQuestion[] incompleteQuestions = ModuleSurvey.GetIncompleteQuestions();
            // Count() is the LINQ extension over the array, so it gives the same value as its
            // Length.
            bool surveyIsComplete = (incompleteQuestions.Count() == 0);

            QuestionData.IsQuestionComplete = surveyIsComplete;
            ModuleSurvey.IsSurveyComplete = surveyIsComplete;

            // Using Hidden rather than Collapsed keeps the layout space of the panel that is not
            // shown.
            stComplete.Visibility = surveyIsComplete ? Visibility.Visible : Visibility.Hidden;
            stIncomplete.Visibility = !surveyIsComplete ? Visibility.Visible : Visibility.Hidden;

            if (!surveyIsComplete)
            {
                // The list is cleared before refilling so that repeated calls do not stack
                // duplicate entries.
                spIncompleteQuestions.Children.Clear();
                foreach (CtAbstractQuestion incompleteQuestion in incompleteQuestions)
                {
                    var numberContent = new Label { Width = 25, Content = incompleteQuestion.QuestionNumber + "." };
                    // Tag carries the question number so that the click handler can read it back
                    // from the sender.
                    var lbHeader = new Label { Content = incompleteQuestion.QuestionHeader, Tag = incompleteQuestion.QuestionNumber };

                    // Disabled questions are listed in gray with no hover or click handlers, so
                    // they cannot be opened from this list.
                    if (incompleteQuestion.QuestionData.IsQuestionEnabled)
                    {
                        lbHeader.MouseEnter += (sender, e) => { lbHeader.Foreground = Brushes.YellowGreen; };
                        lbHeader.MouseLeave += (sender, e) => { lbHeader.Foreground = Brushes.Black; };
                        lbHeader.MouseUp += (sender, e) =>
                                                {
                                                    // The question number is used directly as
                                                    // CurrentQuestionIndex, so question numbers and
                                                    // survey indexes must line up.
                                                    var questionNumber = (int)(sender as Label).Tag;
                                                    ModuleSurvey.CurrentQuestionIndex = questionNumber;
                                                };
                    }
                    else
                    {
                        lbHeader.Foreground = Brushes.Gray;
                    }

                    var qContent = new StackPanel { Orientation = Orientation.Horizontal };
                    qContent.Children.Add(numberContent);
                    qContent.Children.Add(lbHeader);

                    spIncompleteQuestions.Children.Add(qContent);
                }
            }
            else
            {
                // When the survey is complete the list is emptied, so no old entries remain behind
                // the hidden panel.
                spIncompleteQuestions.Children.Clear();
            }
        }
    }


    // Data structure holding all question data

    public class QuestionState : AbstractQuestionData
    {
    }
}
