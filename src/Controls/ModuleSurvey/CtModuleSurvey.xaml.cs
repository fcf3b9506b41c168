/*
 * Runs a step-by-step building survey made of a fixed sequence of question controls, each wrapped
 * twice: once in an input container shown alone in gdInput and once in a navigation container
 * listed in lbNavigation. InitializeModule builds the questions once through CreateQuestion, and
 * navigation then goes through the CurrentQuestionIndex setter, which wraps the index, refuses
 * disabled questions, swaps the displayed container and reruns the completeness check. The
 * question list and both container collections are kept index-aligned, and the last entry, the
 * state question, is left out of completeness counts and redrawn as a status marker. Every
 * question change updates the fill-level bar and can raise PropertyChanged for listeners.
 * SurveyData exposes the questions' data objects as one list and, when assigned, copies stored
 * data back onto the matching questions by data type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Media;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel;
using Prideno.Source.Forms;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleSurvey
{
    /// <summary>
    /// Interaction logic for CtModuleSurvey.xaml
    /// </summary>
    public partial class CtModuleSurvey : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Question controls in display order; each is created with its position in this list as a
        /// constructor argument, and NavigationItem_MouseUp later uses the question's
        /// QuestionNumber as an index back into this list.
        /// </summary>
        private List<CtAbstractQuestion> m_questions = new List<CtAbstractQuestion>();

        /// <summary>
        /// Survey-mode containers; only the one at the current index is placed in gdInput at a
        /// time.
        /// </summary>
        private ObservableCollection<CtQuestionContainer> m_inputQuestionContainers = new ObservableCollection<CtQuestionContainer>();
        /// <summary>
        /// Navigation-mode containers; this collection is the ItemsSource of lbNavigation, so its
        /// order is the list order.
        /// </summary>
        private ObservableCollection<CtQuestionContainer> m_navigationQuestionContainers = new ObservableCollection<CtQuestionContainer>();

        /// <summary>
        /// Cache built on first read of SurveyData; the SurveyData setter sets it back to null so
        /// the next read rebuilds it from the question data.
        /// </summary>
        private SurveyData m_surveyData;

        /// <summary>
        /// Index of the displayed question; normally changed through CurrentQuestionIndex, which
        /// wraps it and rejects disabled questions.
        /// </summary>
        private int m_currentQuestionIndex = 0;
        /// <summary>
        /// Last result of the completeness check; writing it through IsSurveyComplete raises
        /// PropertyChanged only when the value changes.
        /// </summary>
        private bool m_isSurveyComplete = false;
        /// <summary>
        /// False only while InitializeModule runs; its finally block sets it back to true, even if
        /// initialization throws.
        /// </summary>
        private bool m_isSurveyInitialized = false;

        private FmMain m_fmMain;


        public CtModuleSurvey()
        {
            InitializeComponent();

            // Restores the saved navigation column width from the user settings string; when the
            // setting is empty the width from the XAML stays.
            if (Properties.Settings.Default.SplitterLocationNavigation.Length > 0)
            {
                GridLengthConverter gc = new GridLengthConverter();
                cdNavigation.Width = (GridLength)gc.ConvertFromString(Properties.Settings.Default.SplitterLocationNavigation);
            }
        }


        #region methods

        /// <summary>
        /// Synchronized locks on this instance for the whole call, so overlapping calls to
        /// initialize or reset run one after the other.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void InitializeModule(FmMain fmMain)
        {
            LogX.LogBegAction("Initialize module: survey");

            try
            {
                IsSurveyInitialized = false;
                m_fmMain = fmMain;

                // Questions are built only on the first call; later calls, such as the one from
                // ResetModule, keep the existing controls and only go back to the first question.
                if (QuestionControls.Count == 0)
                {
                    gdInput.Children.Clear();

                    // Call order fixes each question's index and list position: each receives the
                    // current count, so the first gets 0. The state question is created last, and
                    // RenderStatusQuestion and the fill-level total treat the last index as the
                    // status entry.
                    CreateQuestion(new CtQuestionAddress(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionYearOfConstruction(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionHouseType(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionBuildingType(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionRoofStyle(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionHouseLayout(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionHouseOrientation(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionWallDimensions(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionFloorHeight(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionFloors(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionInhabitantsHabitations(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionBasementArea(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionLivingAreas(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionSurfacesBasement(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionRoofPitchJambWall(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionDormerWindows(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionSurfacesWindow(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionWallMaterial(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionFacadeInsulation(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionFloorSlabTop(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionRoofFlatMaterial(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionRoofPitchMaterial(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionFloorSlabBasement(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionConsumptionEnergy(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionConsumptionHotWaterIncluded(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionHeatingOverview(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionHeatingDeviceCentral(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionHeatingDeviceCoveringOneFloor(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionHeatingDeviceSingleThermalHeat(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionHeatingDeviceSingleHotWater(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionHeatingDeviceSolar(this, QuestionControls.Count));
                    CreateQuestion(new CtQuestionState(this, QuestionControls.Count));

                    // The list is bound only after all questions and their containers exist.
                    lbNavigation.ItemsSource = NavigationQuestionContainers;
                }

                // Going through the setter shows question 0 and runs the completeness check; if
                // question 0 is disabled, the setter beeps and nothing is shown.
                this.CurrentQuestionIndex = 0;
            }
            finally
            {
                IsSurveyInitialized = true;
                LogX.LogEndAction("Initialize module: survey");
            }
        }


        /// <summary>
        /// Clears every question's data, then rebuilds the display from question 0 through
        /// InitializeModule.
        /// </summary>
        public void ResetModule()
        {
            foreach (CtAbstractQuestion question in this.QuestionControls)
            {
                question.ResetQuestionData();
            }

            // Writes the field directly, bypassing the setter, so the setter that InitializeModule
            // calls treats question 0 as the old container.
            this.m_currentQuestionIndex = 0;
            InitializeModule(m_fmMain);
        }


        /// <summary>
        /// Matches the exact runtime type of the control, so a subclass does not match; returns the
        /// first hit or null.
        /// </summary>
        public CtAbstractQuestion FindQuestionByType(Type questionType)
        {
            foreach (CtAbstractQuestion question in this.QuestionControls)
            {
                if (question.GetType().Equals(questionType))
                {
                    return question;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the data object of the first control of the given exact type, or null when there
        /// is none.
        /// </summary>
        public AbstractQuestionData FindQuestionDataByType(Type questionType)
        {
            CtAbstractQuestion question = this.FindQuestionByType(questionType);

            if (question == null)
            {
                return null;
            }
            else
            {
                return question.QuestionData;
            }
        }


        /// <summary>
        /// Same search as FindQuestionByType but compares the exact type of each question's data
        /// object, so every question's QuestionData must be non-null.
        /// </summary>
        public CtAbstractQuestion FindQuestionByDataType(Type questionDataType)
        {
            foreach (CtAbstractQuestion question in this.QuestionControls)
            {
                if (question.QuestionData.GetType().Equals(questionDataType))
                {
                    return question;
                }
            }

            return null;
        }


        /// <summary>
        /// Position of the first control of the exact type in QuestionControls, or -1 when none
        /// matches.
        /// </summary>
        public int FindQuestionIndexByType(Type questionType)
        {
            for (int i = 0; i < this.QuestionControls.Count; i++)
            {
                if (this.QuestionControls[i].GetType().Equals(questionType))
                {
                    return i;
                }
            }

            return -1;
        }


        /// <summary>
        /// Counts the incomplete questions, stores the result in IsSurveyComplete, redraws the fill
        /// bar and the status question, and returns the flag; with no questions it stores false
        /// directly, without a notification.
        /// </summary>
        public bool IsSurveyCompleteCheck()
        {
            if ((this.QuestionControls != null) && (this.QuestionControls.Count > 0))
            {
                int iIncompleteQuestionCount = this.GetIncompleteQuestions().Count();

                // The extra minus one takes out the state question, which is in Count but never in
                // the incomplete list; for example 32 controls with 4 incomplete give 32 - 4 - 1 =
                // 27, shown against a total of 31.
                int iQuestionsComplete = 
                    (this.QuestionControls.Count - iIncompleteQuestionCount) - 1;

                bool isSurveyComplete = (iIncompleteQuestionCount <= 0);

                // Clamps at zero, because the subtraction can go negative when there is no state
                // question and every question is incomplete.
                iQuestionsComplete = (iQuestionsComplete <= 0) ? 0 : iQuestionsComplete;

                this.IsSurveyComplete = isSurveyComplete;
                this.RenderFillLevel(iQuestionsComplete);
                this.RenderStatusQuestion();

                return m_isSurveyComplete;
            }

            return this.m_isSurveyComplete = false;
        }


        /// <summary>
        /// Collects every question except the state question whose data reports itself incomplete.
        /// </summary>
        public CtAbstractQuestion[] GetIncompleteQuestions()
        {
            List<CtAbstractQuestion> questions =
                new List<CtAbstractQuestion>();

            foreach (CtAbstractQuestion question in this.QuestionControls)
            {
                if ((question.GetType() != typeof(CtQuestionState)) &&
                    (!question.QuestionData.IsQuestionComplete))
                {
                    questions.Add(question);
                }
            }

            return questions.ToArray();
        }

        
        /// <summary>
        /// Counterpart of GetIncompleteQuestions: the non-state questions whose data reports itself
        /// complete.
        /// </summary>
        public CtAbstractQuestion[] GetCompleteQuestions()
        {
            List<CtAbstractQuestion> questions = new List<CtAbstractQuestion>();

            foreach (CtAbstractQuestion question in this.QuestionControls)
            {
                if ((question.GetType() != typeof(CtQuestionState)) &&
                    (question.QuestionData.IsQuestionComplete))
                {
                    questions.Add(question);
                }
            }

            return questions.ToArray();
        }


        /// <summary>
        /// Draws the bar from the current complete count and returns true when every non-state
        /// question is complete; unlike IsSurveyCompleteCheck, it does not update IsSurveyComplete.
        /// </summary>
        public bool RenderFillLevel()
        {
            int iCompleteQuestionCount = this.GetCompleteQuestions().Count();

            return this.RenderFillLevel(iCompleteQuestionCount);
        }


        /// <summary>
        /// Redraws the last navigation and input containers, which hold the state question given
        /// the creation order in InitializeModule.
        /// </summary>
        public void RenderStatusQuestion()
        {
            this.NavigationQuestionContainers[this.QuestionControls.Count - 1].RenderQuestion();
            this.InputQuestionContainers[this.QuestionControls.Count - 1].RenderQuestion();
        }


        /// <summary>
        /// Validates each question in turn; an exception from one is logged and the loop goes on
        /// with the next.
        /// </summary>
        public void ValidateQuestions()
        {
            foreach (CtAbstractQuestion question in this.QuestionControls)
            {
                try
                {
                    question.Validate(false);
                }
                catch (Exception x)
                {
                    LogX.LogError(x);
                }
            }
        }

        #endregion


        #region watched required data
        /// <summary>
        /// Was written, to force command validation when surveying is
        /// completed.
        /// Should be collected in a commmon location, but seems not to
        /// work with multi-thread / COM objs.
        /// </summary>
        /// <param name="name"></param>
        public void OnPropertyChanged(string name)
        {
            // Copying the handler to a local first means a subscriber removed between the null
            // check and the call cannot cause a call through null.
            PropertyChangedEventHandler handler = this.PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region workaround
        /// <summary>
        /// Could not find an easy way to pass InputQuestion
        /// </summary>
        /// <returns></returns>
        public RoofInsulationReferenceTypes GetRoofInsulationReference()
        {
            // Uses the SurveyData property, which builds its list from the current questions on
            // first access.
            return GetRoofInsulationReference(this.SurveyData);
        }

        /// <summary>
        /// Checks run in order: no roof style gives None and a flat roof gives FlatRoof; otherwise
        /// AreaRoofHeatedPercentage decides, so above 0 gives PitchedRoof and 0 or less gives
        /// FloorSlabTop. Both data objects must be present in surveyData, because the results of
        /// the casts are used without a null check.
        /// </summary>
        public static RoofInsulationReferenceTypes GetRoofInsulationReference(SurveyData surveyData)
        {
            QuestionRoofStyle questionRoofStyle = (QuestionRoofStyle)surveyData.FindQuestionDataByType(typeof(QuestionRoofStyle));
            QuestionLivingAreas questionLivingAreas = (QuestionLivingAreas)surveyData.FindQuestionDataByType(typeof(QuestionLivingAreas));

            if (questionRoofStyle.RoofStyle == RoofStyles.None)
            {
                return RoofInsulationReferenceTypes.None;
            }
            else if (questionRoofStyle.RoofStyle == RoofStyles.FlatRoof)
            {
                return RoofInsulationReferenceTypes.FlatRoof;
            }
            else if (questionLivingAreas.AreaRoofHeatedPercentage > 0)
            {
                return RoofInsulationReferenceTypes.PitchedRoof;
            }
            else
            {
                return RoofInsulationReferenceTypes.FloorSlabTop;
            }
        }


        /// <summary>
        /// Could not find an easy way to pass Questions
        /// </summary>
        /// <returns></returns>
        public BasementInsulationReferenceTypes GetBasementInsulationReference()
        {
            return GetBasementInsulationReference(this.SurveyData);
        }

        /// <summary>
        /// Checks run in order: NotApplicable gives None; BasementAvailable with a heated share of
        /// 0 or less gives FloorSlabBasement; NoBasement, or any heated share above 0, gives
        /// FloorBottomPlate; anything else falls back to FloorSlabBasement. For example,
        /// BasementAvailable with 40 percent heated gives FloorBottomPlate.
        /// </summary>
        public static BasementInsulationReferenceTypes GetBasementInsulationReference(SurveyData surveyData)
        {
            QuestionBasementArea questionBasementArea = (QuestionBasementArea)surveyData.FindQuestionDataByType(typeof(QuestionBasementArea));
            QuestionLivingAreas questionLivingAreas = (QuestionLivingAreas)surveyData.FindQuestionDataByType(typeof(QuestionLivingAreas));

            if (questionBasementArea.BasementAvailable == BasementAvailableTypes.NotApplicable)
            {
                return BasementInsulationReferenceTypes.None;
            }
            else if ((questionBasementArea.BasementAvailable == BasementAvailableTypes.BasementAvailable) &&
                (questionLivingAreas.AreaBasementHeatedPercentage <= 0))
            {
                return BasementInsulationReferenceTypes.FloorSlabBasement;
            }
            else if ((questionBasementArea.BasementAvailable == BasementAvailableTypes.NoBasement) ||
                (questionLivingAreas.AreaBasementHeatedPercentage > 0))
            {
                return BasementInsulationReferenceTypes.FloorBottomPlate;
            }
            else
            {
                return BasementInsulationReferenceTypes.FloorSlabBasement;
            }
        }


        /// <summary>
        /// Looks up each question's data by its control type, because FindQuestionDataByType on
        /// this class matches controls, not data. An empty GeometryData is returned when a guard
        /// fails or any exception is logged.
        /// </summary>
        public GeometryData CalculateGeometryData()
        {
            try
            {
                QuestionHouseLayout questionHouseLayout = (QuestionHouseLayout)FindQuestionDataByType(typeof(CtQuestionHouseLayout));
                QuestionSurfacesWindow questionSurfacesWindow = (QuestionSurfacesWindow)FindQuestionDataByType(typeof(CtQuestionSurfacesWindow));
                QuestionRoofStyle questionRoofStyle = (QuestionRoofStyle)FindQuestionDataByType(typeof(CtQuestionRoofStyle));
                QuestionFloors questionFloors = (QuestionFloors)FindQuestionDataByType(typeof(CtQuestionFloors));
                QuestionFloorHeight questionFloorHeight = (QuestionFloorHeight)FindQuestionDataByType(typeof(CtQuestionFloorHeight));
                QuestionRoofPitchJambWall questionRoofPitchJambWall = (QuestionRoofPitchJambWall)FindQuestionDataByType(typeof(CtQuestionRoofPitchJambWall));
                QuestionSurfacesBasement questionSurfacesBasement = (QuestionSurfacesBasement)FindQuestionDataByType(typeof(CtQuestionSurfacesBasement));
                QuestionBasementArea questionBasementArea = (QuestionBasementArea)FindQuestionDataByType(typeof(CtQuestionBasementArea));
                QuestionLivingAreas questionLivingAreas = (QuestionLivingAreas)FindQuestionDataByType(typeof(CtQuestionLivingAreas));

                QuestionWallDimensions questionWallDimensions = (QuestionWallDimensions)FindQuestionDataByType(typeof(CtQuestionWallDimensions));
                QuestionWallMaterial questionWallMaterial = (QuestionWallMaterial)FindQuestionDataByType(typeof(CtQuestionWallMaterial));
                QuestionDormerWindows questionDormerWindows = (QuestionDormerWindows)FindQuestionDataByType(typeof(CtQuestionDormerWindows));

                // A missing question gets a freshly constructed default data object, so the guards
                // and the transformer below never receive null.
                questionHouseLayout = (questionHouseLayout != null ? questionHouseLayout : new QuestionHouseLayout());
                questionSurfacesWindow = (questionSurfacesWindow != null ? questionSurfacesWindow : new QuestionSurfacesWindow());
                questionRoofStyle = (questionRoofStyle != null ? questionRoofStyle : new QuestionRoofStyle());
                questionFloors = (questionFloors != null ? questionFloors : new QuestionFloors());
                questionFloorHeight = (questionFloorHeight != null ? questionFloorHeight : new QuestionFloorHeight());
                questionRoofPitchJambWall = (questionRoofPitchJambWall != null ? questionRoofPitchJambWall : new QuestionRoofPitchJambWall());
                questionSurfacesBasement = (questionSurfacesBasement != null ? questionSurfacesBasement : new QuestionSurfacesBasement());
                questionBasementArea = (questionBasementArea != null ? questionBasementArea : new QuestionBasementArea());
                questionLivingAreas = (questionLivingAreas != null ? questionLivingAreas : new QuestionLivingAreas());
                questionWallDimensions = (questionWallDimensions != null ? questionWallDimensions : new QuestionWallDimensions());
                questionWallMaterial = (questionWallMaterial != null ? questionWallMaterial : new QuestionWallMaterial());
                questionDormerWindows = (questionDormerWindows != null ? questionDormerWindows : new QuestionDormerWindows());
            

                // An empty GeometryData comes back without calling the transformer when the layout
                // has no gable and the roof is not flat, when a needed wall is unset, or when the
                // floor count is below one.
                if ((questionHouseLayout.GetGableType(questionHouseLayout.HouseLayoutType) == GableTypes.None) && (questionRoofStyle.RoofStyle != RoofStyles.FlatRoof))
                {
                    return new GeometryData();
                }
                else if (questionWallDimensions.AreAllNeededWallsSet() == false)
                {
                    return new GeometryData();
                }
                else if (questionFloors.FloorCount < 1)
                {
                    return new GeometryData();
                }
                else
                {
                    // The transformer fills a new SimpleKernelData from the gathered answers, and
                    // only its geometry part is returned.
                    SimpleKernelData kernelData =
                        TransformerSurveyToKernel.transformSurveyGeometryData(
                        new SimpleKernelData(), questionWallDimensions, questionWallMaterial,
                        questionFloors, questionFloorHeight, questionRoofPitchJambWall,
                        questionRoofStyle, questionDormerWindows, questionHouseLayout,
                        questionLivingAreas, questionSurfacesWindow, questionSurfacesBasement,
                        questionBasementArea);

                    return kernelData.geometry;
                }
            }
            catch (Exception x)
            {
                Prideno.App.LogError(x);
            }

            return new GeometryData();
        }

        #endregion workaround
        #region event handling

        #region lb

        private void lbNavigation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores selections outside the question range and reselection of the current index.
            // The second check also makes the handler do nothing when the setter itself sets
            // SelectedIndex to the already stored index.
            if (lbNavigation.SelectedIndex > -1 && lbNavigation.SelectedIndex < QuestionControls.Count && lbNavigation.SelectedIndex != CurrentQuestionIndex)
            {
                CurrentQuestionIndex = lbNavigation.SelectedIndex;

                // The setter refuses disabled questions and leaves the index unchanged, so the
                // list selection is put back to the question actually shown.
                if (CurrentQuestionIndex != lbNavigation.SelectedIndex)
                {
                    lbNavigation.SelectedIndex = CurrentQuestionIndex;
                }
            }
        }

        /// <summary>
        /// Clicks use the contained question's QuestionNumber as the index; a disabled question is
        /// ignored here, without the beep the setter would give.
        /// </summary>
        private void NavigationItem_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ContentPresenter cp = sender as ContentPresenter;

            if (cp != null)
            {
                CtQuestionContainer qc = (CtQuestionContainer)cp.Content;
                int selectedIndex = qc.ContainedQuestion.QuestionNumber;

                if (QuestionControls[selectedIndex].QuestionData.IsQuestionEnabled)
                {
                    CurrentQuestionIndex = selectedIndex;
                }
            }
        }

        /// <summary>
        /// The navigation panel fades to half opacity when the pointer leaves the survey and back
        /// to full opacity when it enters.
        /// </summary>
        private void Survey_MouseEnter(object sender, MouseEventArgs e)
        {
            this.FadeNavigation(false);
        }


        private void Survey_MouseLeave(object sender, MouseEventArgs e)
        {
            this.FadeNavigation(true);
        }

        /// <summary>
        /// Raises the hovered list item's ZIndex to 1000 so it draws above its neighbours;
        /// MouseLeave puts it back to 100.
        /// </summary>
        private void ListBoxItem_MouseEnter(object sender, MouseEventArgs e)
        {
            ListBoxItem lbi = (ListBoxItem)sender;
            lbi.SetValue(Panel.ZIndexProperty, 1000);
        }

        private void ListBoxItem_MouseLeave(object sender, MouseEventArgs e)
        {
            ListBoxItem lbi = (ListBoxItem)sender;
            lbi.SetValue(Panel.ZIndexProperty, 100);
        }

        #endregion

        #region misc

        /// <summary>
        /// Wraps the question in a survey container and a navigation container and appends all
        /// three at once, which keeps the three collections index-aligned. It then subscribes to
        /// changes of the question contained in the input container.
        /// </summary>
        private void CreateQuestion(CtAbstractQuestion question)
        {
            CtQuestionContainer inpQuestionContainer = new CtQuestionContainer(this, question, QuestionContainerTypes.Survey);
            CtQuestionContainer navigationQuestionContainer = new CtQuestionContainer(this, question, QuestionContainerTypes.Navigation);

            QuestionControls.Add(question);
            InputQuestionContainers.Add(inpQuestionContainer);
            NavigationQuestionContainers.Add(navigationQuestionContainer);

            inpQuestionContainer.ContainedQuestion.PropertyChanged +=
                new PropertyChangedEventHandler(
                    delegate(Object sender, PropertyChangedEventArgs e)
                    {
                        // ladebalken above survey
                        bool fullSurveyAvailable = this.RenderFillLevel();

                        // IsSurveyComplete still holds the state from the last check, so the
                        // status question is redrawn only when the fresh result differs from it;
                        // this handler does not update the flag itself.
                        if (fullSurveyAvailable != this.IsSurveyComplete)
                        {
                            // "check mark"
                            this.RenderStatusQuestion();
                        }

                        // Only a change in the question currently displayed re-renders it and
                        // raises SurveyHasChanged for listeners.
                        if (InputQuestionContainers[this.m_currentQuestionIndex] == inpQuestionContainer)
                        {
                            // force rendering, if some text field updates go out of sync
                            inpQuestionContainer.RenderQuestion();
                            this.OnPropertyChanged("SurveyHasChanged");
                        }
                        
                        return;
                    }
                );
        }

        /// <summary>
        /// Animates the opacity of gdNavigation over 0.4 seconds, always starting from a fixed
        /// value (1.0 when fading out, 0.5 when fading in) rather than from the current opacity.
        /// </summary>
        private void FadeNavigation(bool isFadeOut)
        {
            DoubleAnimation da = new DoubleAnimation();
            da.From = isFadeOut ? 1.0 : 0.5;
            da.To = isFadeOut ? 0.5 : 1;
            da.Duration = new Duration(TimeSpan.FromSeconds(0.4));

            gdNavigation.BeginAnimation(Grid.OpacityProperty, da);
        }

        /// <summary>
        /// Draws progress on the fill bar of the displayed input container against Count - 1, which
        /// leaves out the state question, and returns true when all of those are complete, for
        /// example 31 of 31.
        /// </summary>
        private bool RenderFillLevel(int completeQuestionCount)
        {
            this.InputQuestionContainers[this.m_currentQuestionIndex].ctFillLevel.Progress(completeQuestionCount, QuestionControls.Count - 1);

            return (completeQuestionCount == (QuestionControls.Count - 1));
        }

        #endregion

        #endregion


        #region properties


        /// <summary>
        /// The getter builds the list once from the data objects the questions hold, in question
        /// order, and caches it until the setter runs.
        /// </summary>
        public SurveyData SurveyData
        {
            get
            {
                if (m_surveyData == null)
                {
                    SurveyData newSurveyData = new SurveyData();
                    newSurveyData.QuestionData = new List<AbstractQuestionData>();

                    // workaround, because question state is missing in serialization
                    foreach (CtAbstractQuestion question in this.QuestionControls)
                    {
                        newSurveyData.QuestionData.Add(question.QuestionData);
                    }

                    m_surveyData = newSurveyData;
                }

                return m_surveyData;
            }

            set
            {
                // Drops the cache so the next read rebuilds the list from the data assigned below.
                m_surveyData = null;

                for (int i = 0; i < this.QuestionControls.Count; i++)
                {
                    CtAbstractQuestion target = this.QuestionControls[i];
                    CtQuestionContainer navigationTarget = this.NavigationQuestionContainers[i];
                    CtQuestionContainer inputTarget = this.InputQuestionContainers[i];

                    Type questionDataType = target.QuestionData.GetType();
                    // Stored data is looked up by the type of the question's current data object,
                    // not by the control type.
                    AbstractQuestionData storedQuestionData = value.FindQuestionDataByType(questionDataType);

                    if (storedQuestionData != null)
                    {
                        // Both containers get the same stored object, so the survey view and the
                        // navigation view show one shared data instance.
                        inputTarget.ContainedQuestion.QuestionData = storedQuestionData;
                        navigationTarget.ContainedQuestion.QuestionData = storedQuestionData;
                    }
                    else
                    {
                        // With no stored data, the input question is reset and the navigation
                        // question is handed that same fresh object, so both stay on one instance.
                        inputTarget.ContainedQuestion.ResetQuestionData();
                        navigationTarget.ContainedQuestion.QuestionData = inputTarget.ContainedQuestion.QuestionData;
                    }

                    inputTarget.RenderQuestion();
                    navigationTarget.RenderQuestion();
                }

                this.OnPropertyChanged("SurveyData");
            }
        }


        public List<CtAbstractQuestion> QuestionControls
        {
            get { return m_questions; }
            set { m_questions = value; }
        }


        public ObservableCollection<CtQuestionContainer> InputQuestionContainers
        {
            get { return this.m_inputQuestionContainers; }
            set { this.m_inputQuestionContainers = value;}
        }

        
        public ObservableCollection<CtQuestionContainer> NavigationQuestionContainers
        {
            get { return this.m_navigationQuestionContainers; }
            set { this.m_navigationQuestionContainers = value; }
        }


        public int CurrentQuestionIndex
        {
            get 
            { 
                return this.m_currentQuestionIndex; 
            }

            set 
            {
                // With no questions the assignment is ignored. Out-of-range values wrap: -1
                // becomes the last index and Count becomes 0, so with 32 questions, setting 32
                // shows question 0.
                if (this.QuestionControls.Count > 0)
                {
                    if (value < 0)
                    {
                        value = this.QuestionControls.Count - 1;
                    }
                    else if (value >= this.QuestionControls.Count)
                    {
                        value = 0;
                    }

                    // A disabled target beeps and returns, leaving the displayed question and the
                    // index unchanged.
                    if (this.InputQuestionContainers[value].ContainedQuestion.QuestionData.IsQuestionEnabled == false)
                    {
                        SystemSounds.Exclamation.Play();
                        return;
                    }

                    CtQuestionContainer qcOld = this.InputQuestionContainers[this.m_currentQuestionIndex];

                    // change in gui
                    this.lbNavigation.SelectedIndex = this.m_currentQuestionIndex = value;
                    this.lbNavigation.ScrollIntoView(this.lbNavigation.SelectedItem);

                    CtQuestionContainer qcNew = this.InputQuestionContainers[this.m_currentQuestionIndex];

                    // After these calls only the new container is left in gdInput.
                    this.gdInput.Children.Remove(qcOld);
                    this.gdInput.Children.Clear();
                    this.gdInput.Children.Add(qcNew);

                    qcNew.ContainedQuestion.SetFocusToFirstInputControl();

                    // Updates the completeness flag and fill bar; it also redraws the status
                    // question, which is why the last index is not rendered again below.
                    IsSurveyCompleteCheck();

                    if (value != this.QuestionControls.Count - 1)
                    {
                        qcNew.RenderQuestion();             
                    }           
                }
            }
        }

        
        /// <summary>
        /// Moves forward from the current index, wrapping to 0, until it reaches an enabled
        /// question; an enabled current question stays. At least one question must be enabled for
        /// the loop to end.
        /// </summary>
        public int CorrectCurrentQuestionIndex()
        {
            int iNewIndex = this.CurrentQuestionIndex;

            while (this.QuestionControls[iNewIndex].QuestionData.IsQuestionEnabled == false)
            {
                ++iNewIndex;
                iNewIndex = (iNewIndex >= this.QuestionControls.Count) ? 0 : iNewIndex;
            }

            return this.CurrentQuestionIndex = iNewIndex;
        }


        /// <summary>
        /// Steps to the next enabled question after the current one, wrapping past the end; for
        /// example, at index 31 of 32 it tries 0 next. If only the current question is enabled, it
        /// comes back to it.
        /// </summary>
        public int IncCurrentQuestionIndex()
        {
            int iNewIndex = this.CurrentQuestionIndex;

            do
            {
                ++iNewIndex;
                iNewIndex = (iNewIndex >= this.QuestionControls.Count) ? 0 : iNewIndex;
            }
            while (this.QuestionControls[iNewIndex].QuestionData.IsQuestionEnabled == false);


            return this.CurrentQuestionIndex = iNewIndex;
        }


        /// <summary>
        /// Mirror of IncCurrentQuestionIndex: steps backwards to the previous enabled question,
        /// wrapping from 0 to the last index.
        /// </summary>
        public int DecCurrentQuestionIndex()
        {
            int iNewIndex = this.CurrentQuestionIndex;

            do
            {
                --iNewIndex;
                iNewIndex = (iNewIndex < 0) ? this.QuestionControls.Count - 1 : iNewIndex;
            }
            while (this.QuestionControls[iNewIndex].QuestionData.IsQuestionEnabled == false);

            return this.CurrentQuestionIndex = iNewIndex;
        }


        public bool IsSurveyComplete
        {
            get { return this.m_isSurveyComplete; }
            set
            {
                // Compares before storing so PropertyChanged for IsSurveyComplete is raised only
                // when the value actually changes.
                bool bIsValueChanged = !(this.m_isSurveyComplete == value);
                this.m_isSurveyComplete = value;

                if (bIsValueChanged)
                {
                    this.OnPropertyChanged("IsSurveyComplete");
                }
            }
        }

        public bool IsSurveyInitialized
        {
            get { return this.m_isSurveyInitialized; }
            set { this.m_isSurveyInitialized = value; }
        }

        /// <summary>
        /// The main form passed to InitializeModule; null until that first call.
        /// </summary>
        public FmMain FmMain
        {
            get { return this.m_fmMain; }
        }
        #endregion
    }
}
