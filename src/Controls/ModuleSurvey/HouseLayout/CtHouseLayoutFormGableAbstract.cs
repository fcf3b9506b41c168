using System;
using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSurvey.HouseLayout {
    /// <summary>
    /// Superclass for Gables -> base class
    /// </summary>
    public class CtHouseLayoutFormGableAbstract : UserControl {

        #region Fields

        /// <summary>
        /// Question data (HouseLayout)
        /// </summary>
        private QuestionHouseLayout m_questionData;

        /// <summary>
        /// HouseLayout form
        /// </summary>
        private CtHouseLayoutFormAbstract[] m_houseLayoutFormGables;

        #endregion

        #region Constructor

        /// <summary>
        /// Public constructor
        /// </summary>
        public CtHouseLayoutFormGableAbstract() { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="questionData">HouseLayout data</param>
        public CtHouseLayoutFormGableAbstract(QuestionHouseLayout questionData) {
            // The DataContext is only set for non-null data, so the parameterless constructor
            // leaves bindings to inherit from the parent.
            m_questionData = questionData;
            if (m_questionData != null) {
                this.DataContext = m_questionData;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Method Dispose
        /// </summary>
        public void Dispose() {
            // Only the data reference is released here; the layout controls and the DataContext
            // are left as they are.
            m_questionData = null;
        }

        /// <summary>
        /// Methode MarkGableType 
        /// </summary>
        /// <param name="gableType">Gable type</param>
        protected void MarkGableType(GableTypes gableType) {
            // HouseLayoutFormGables must be assigned before this runs; each subclass sets it
            // during initialization. A layout is highlighted only when its GableType equals the
            // chosen type, so GableTypes.None highlights none.
            foreach (CtHouseLayoutFormAbstract houseLayout in HouseLayoutFormGables) {
                houseLayout.MarkGable((int)gableType == houseLayout.GableType);
            }
        }

        /// <summary>
        /// Method SetGableVisibility
        /// </summary>
        /// <param name="rbGableType">RadionButton gable type</param>
        /// <param name="gableType">Gable type</param>
        /// <param name="isVisible">Gable visible true</param>
        protected void SetGableVisibility(RadioButton rbGableType, GableTypes gableType, bool isVisible) {
            rbGableType.Visibility = isVisible ? Visibility.Visible : Visibility.Collapsed;
            // Hiding the radio button for the gable type that is currently selected resets the
            // selection to None, so an option the user can no longer see is never left selected.
            if (!isVisible && QuestionData.GetGableType(QuestionData.HouseLayoutType) == gableType) {
                QuestionData.SetGableType(QuestionData.HouseLayoutType, GableTypes.None);
            }
        }
        #endregion

        #region radionbutton

        /// <summary>
        /// Method RadioButtonA_Click
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">RoutedEventsArg</param>
        protected void RadioButtonA_Click(object sender, RoutedEventArgs e) {
            string enumValue = CtAbstractQuestion.GetRadioButtonEnumValue(sender);
            if (!String.IsNullOrEmpty(enumValue)) {
                // The radio button's enum value text has to be a GableTypes member name; otherwise
                // Enum.Parse throws.
                HandleRadioButtonA_Click((GableTypes)Enum.Parse(typeof(GableTypes), enumValue));
            }
        }

        /// <summary>
        /// Method HandleRadionButtonA_Click
        /// </summary>
        /// <param name="gableType">Gable type</param>
        protected virtual void HandleRadioButtonA_Click(GableTypes gableType) { }

        #endregion

        #region methods

        /// <summary>
        /// Method DisplayGable
        /// </summary>
        /// <param name="roofStyle">Roof style</param>
        /// <returns>Gable displayed true</returns>
        public virtual bool DisplayGables(RoofStyles roofStyle) {
            return false;
        }
        #endregion

        #region properties

        /// <summary>
        /// Property QuestionData
        /// </summary>
        public QuestionHouseLayout QuestionData {
            get {
                return m_questionData;
            }
            set {
                m_questionData = value;
            }
        }

        /// <summary>
        /// Property HouseLayoutFormGable
        /// </summary>
        public CtHouseLayoutFormAbstract[] HouseLayoutFormGables {
            get {
                return m_houseLayoutFormGables;
            }
            set {
                m_houseLayoutFormGables = value;
            }
        }
        #endregion
    }
}
