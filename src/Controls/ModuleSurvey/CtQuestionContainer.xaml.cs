/*
 * Wraps one survey question control in a framed panel that shows its category, header, number,
 * help text and conflict note, along with back and next navigation. In Survey mode the container
 * hosts the given question itself and binds its input fields. In Navigation mode it hosts a clone,
 * scaled down, with help, navigation and border hidden, and the clone's master is the original
 * question. In both modes the contained question is given the original's QuestionData object.
 * Setting ContainedQuestion places the control in the grid and hooks PropertyChanged, so the
 * completion colour and enabled opacity refresh whenever the question reports a change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Documents;
using Prideno.Source.Utility.CustomControls;
using System.ComponentModel;
using Prideno.Source.Controls.ModuleSurvey.FillLevel;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public partial class CtQuestionContainer : UserControl
    {
        /// <summary>
        /// The survey that owns this container; the navigation buttons, the fill level and the
        /// conflict link all change its current question index.
        /// </summary>
        private CtModuleSurvey m_moduleSurvey;
        private CtAbstractQuestion m_containedQuestion;
        /// <summary>
        /// Set once in the constructor; RenderQuestion reads it again to decide whether help is
        /// shown.
        /// </summary>
        private QuestionContainerTypes m_type;


        public CtQuestionContainer(CtModuleSurvey moduleSurvey, CtAbstractQuestion question, QuestionContainerTypes type)
        {
            // Must run first, because the ContainedQuestion setter and RenderQuestion use named
            // XAML elements such as gdQuestionControl and lbQuestionHeader.
            InitializeComponent();

            ModuleSurvey = moduleSurvey;
            this.m_type = type;

            if (type == QuestionContainerTypes.Survey)
            {
                ContainedQuestion = question;
                // A Survey question is its own master, whereas a Navigation clone's master points
                // back to the original.
                ContainedQuestion.MasterQuestion = ContainedQuestion;
                ContainedQuestion.SubscribeForInputFieldsWithBinding();                
            }

            if (type == QuestionContainerTypes.Navigation)
            {
                // Hosting a clone rather than the question itself leaves the original free to sit
                // in another container, since a WPF element can have only one parent.
                ContainedQuestion = question.Clone(moduleSurvey);
                ContainedQuestion.MasterQuestion = question;

                // modifications on container
                bdQuestionContainer.BorderThickness = new Thickness(0,0, 0,0);
                gdHelp.Visibility = Visibility.Collapsed;
                gdNavigation.Visibility = Visibility.Collapsed;
                // Scales the thumbnail to 20% in both directions, so a question laid out 600
                // pixels wide takes 120.
                this.LayoutTransform = new ScaleTransform(0.2, 0.2);
            }

            // Runs after either branch, so both modes work on the caller's data object.
            ContainedQuestion.QuestionData = question.QuestionData;

            RenderQuestion();
        }

        /// <summary>
        /// Fills the labels from the contained question, builds the help and note panels from
        /// clones of its text blocks, refreshes the state colour and opacity, then lets the
        /// question render its own content.
        /// </summary>
        public void RenderQuestion()
        {
            lbQuestionCategory.Content = GetQuestionCategories(ContainedQuestion.QuestionCategory);
            lbQuestionHeader.Content =  ContainedQuestion.QuestionHeader;
            // Question number 7 is shown as "7.".
            lbQuestionNumber.Content = ContainedQuestion.QuestionNumber + ".";

            // Help is hidden when missing or empty; otherwise it is shown only in Survey mode.
            if (ContainedQuestion.QuestionHelp == null || string.IsNullOrEmpty(ContainedQuestion.QuestionHelp.Text))
            {
                gdHelp.Visibility = Visibility.Collapsed;
            }
            else
            {
                // The question's own help block is cloned rather than moved, and the clone takes
                // its wrapping and padding from the template block tbQuestionHelp.
                TextBlock tbQuestionHelpClone = ((TextBlock)ContainedQuestion.QuestionHelp.CloneUserControl());
                tbQuestionHelpClone.Visibility = Visibility.Visible;
                tbQuestionHelpClone.TextWrapping = tbQuestionHelp.TextWrapping;
                tbQuestionHelpClone.Padding = tbQuestionHelp.Padding;

                // Clearing first stops repeated RenderQuestion calls from stacking several help
                // blocks.
                spQuestionHelp.Children.Clear();
                spQuestionHelp.Children.Add(tbQuestionHelpClone);

                if (m_type == QuestionContainerTypes.Survey)
                    gdHelp.Visibility = Visibility.Visible;
                else
                    gdHelp.Visibility = Visibility.Collapsed;
            }

            if (ContainedQuestion.QuestionNote == null || string.IsNullOrEmpty(ContainedQuestion.QuestionNote.message.Text))
            {
                gdNote.Visibility = Visibility.Collapsed;
            }
            else
            {
                TextBlock tbQuestionNoteClone = ((TextBlock) ContainedQuestion.QuestionNote.message.CloneUserControl());
                tbQuestionNoteClone.Visibility = Visibility.Visible;
                tbQuestionNoteClone.TextWrapping = tbQuestionNote.TextWrapping;
                tbQuestionNoteClone.Padding = tbQuestionNote.Padding;

                // build conflict note(with jump cross reference)
                rnQuestionNoteConflict.Tag = ContainedQuestion.QuestionNote.conflictQuestionNumber;
                rnQuestionNoteConflict.Text = ContainedQuestion.QuestionNote.conflictQuestionNumber + ": " + ContainedQuestion.QuestionNote.conflictQuestionHeader;
                rnQuestionNoteConflict.MouseEnter += (object sender, MouseEventArgs e) => { rnQuestionNoteConflict.Foreground = Brushes.YellowGreen; };
                rnQuestionNoteConflict.MouseLeave += (object sender, MouseEventArgs e) => { rnQuestionNoteConflict.Foreground = Brushes.Black; };
                // The conflicting question's number stored in Tag is cast back to int and used
                // directly as the survey's current question index.
                rnQuestionNoteConflict.MouseUp += (object sender, MouseButtonEventArgs e) => { ModuleSurvey.CurrentQuestionIndex = (int)((Run)sender).Tag; };

                spQuestionNote.Children.Clear();
                spQuestionNote.Children.Add(tbQuestionNoteClone);
                gdNote.Visibility = Visibility.Visible;
            }

            // State is refreshed before the question's own render.
            HandleQuestionState();
            HandleQuestionEnabledState();
           
            // render question additional
            ContainedQuestion.RenderQuestion();
        }


        public void UnsubscribeEvents()
        {
            // Releases the subscriptions of both the question and its data object.
            m_containedQuestion.UnsubscribeEvents();
            m_containedQuestion.QuestionData.UnsubscribeEvents();
        }


        private void btNavigateBack_Click(object sender, RoutedEventArgs e)
        {
            ModuleSurvey.DecCurrentQuestionIndex();
        }

        private void btNavigateNext_Click(object sender, RoutedEventArgs e)
        {
            ModuleSurvey.IncCurrentQuestionIndex();
        }


        private void ctFillLevel_MouseClick(object sender, MouseButtonEventArgs e)
        {
            // Jumps to the last control in QuestionControls; with 12 controls the index becomes
            // 11.
            ModuleSurvey.CurrentQuestionIndex = ModuleSurvey.QuestionControls.Count - 1; // select last question
        }

        public void HandleQuestionState()
        {
            // Complete questions get the finished colour and others the awaited colour, which is
            // applied to the state mask's background.
            SolidColorBrush questionState = ContainedQuestion.QuestionData.IsQuestionComplete ? CustomColors.InputFinished : CustomColors.InputAwaited;
            CustomColors.SetGradientLinearColor(questionState, maskQuestionState.Background, new[] { 0, 1 });
        }

        public void HandleQuestionEnabledState()
        {
            // Disabled questions are faded to 20% opacity rather than hidden, so they stay visible
            // in place.
            Opacity = ContainedQuestion.QuestionData.IsQuestionEnabled ? 1 : 0.2;
        }

        private string GetQuestionCategories(QuestionCategories questionCategory)
        {
            // The resource text holds category names separated by semicolons and indexed by the
            // enum value, so "A;B;C" with value 1 gives "B"; an index past the end is caught,
            // leaving the empty string.
            string retVal = "";
            try
            {
                string[] categories = rsQuestionCategories.Text.Split(';');
                retVal = categories[(int)questionCategory];
            }
            catch { }
            return retVal;
        }


        #region properties

        public CtModuleSurvey ModuleSurvey
        {
            get { return m_moduleSurvey; }
            set { m_moduleSurvey = value; }
        }

        public CtAbstractQuestion ContainedQuestion
        {
            get { return m_containedQuestion; }
            set 
            {
                m_containedQuestion = value;
                // Clearing before adding keeps exactly one question control hosted in the grid.
                gdQuestionControl.Children.Clear();
                gdQuestionControl.Children.Add(m_containedQuestion);

                // UnsubscribeEvents is called on the new question before the state handler below
                // is attached.
                m_containedQuestion.UnsubscribeEvents();
                // Any property change on the question, whatever its name, refreshes both the
                // completion colour and the opacity.
                m_containedQuestion.PropertyChanged += (object sender, PropertyChangedEventArgs e) => 
                { 
                    HandleQuestionState();
                    HandleQuestionEnabledState();
                };
            }
        } 
        #endregion
    }
}
