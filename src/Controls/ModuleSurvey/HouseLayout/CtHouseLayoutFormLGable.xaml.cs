/*
 * Lets the user pick one of three gable types for an L-shaped house layout. Each choice is shown
 * both as a radio button and as a layout form. A click stores the choice in the question data's L
 * gable type and highlights the form whose own GableType matches it. DisplayGables hides the radio
 * buttons that don't suit the given roof style. If a hidden button was the current choice,
 * SetGableVisibility resets the stored type to None.
 */
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSurvey.HouseLayout {

    /// <summary>
    /// Interaction logic for CtHouseLayoutFormLGable.xaml
    /// </summary>
    public partial class CtHouseLayoutFormLGable : CtHouseLayoutFormGableAbstract {

        #region Constructor

        /// <summary>
        /// Public constructor
        /// </summary>
        public CtHouseLayoutFormLGable() {
            Initialize();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="questionData">Question data (HouseLayout)</param>
        public CtHouseLayoutFormLGable(QuestionHouseLayout questionData)
            : base(questionData) {
            Initialize();
        }

        /// <summary>
        /// Method Initialize
        /// </summary>
        private void Initialize() {
            InitializeComponent();
            // Must follow InitializeComponent, because the named forms only exist after it runs;
            // MarkGableType walks this array, so it must be set before any click or DisplayGables
            // call.
            HouseLayoutFormGables = new CtHouseLayoutFormAbstract[] { ctHouseLayoutLGableTypeA, ctHouseLayoutLGableTypeB, ctHouseLayoutLGableTypeC };
        }
        #endregion

        #region RadiobuttonClick

        /// <summary>
        /// Method HandleRadioButtonA_Click
        /// </summary>
        /// <param name="gableType">Gable type</param>
        protected override void HandleRadioButtonA_Click(GableTypes gableType) {
            // The assignment yields the stored value, so the choice is saved and highlighted in
            // one step.
            MarkGableType(QuestionData.GableTypeL = gableType);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Method DisplayGable
        /// </summary>
        /// <param name="roofStyle">Roof style</param>
        /// <returns>Gable displayed true</returns>
        public override bool DisplayGables(RoofStyles roofStyle) {
            // Highlighting runs before the visibility checks, so it uses the type stored on entry.
            MarkGableType(QuestionData.GableTypeL);
            if (!(roofStyle == RoofStyles.HipRoof)) {
                SetGableVisibility(rbFormLGableTypeA, GableTypes.GableTypeA, true);
            } else {
                SetGableVisibility(rbFormLGableTypeA, GableTypes.GableTypeA, false);
            }
            if (!(roofStyle == RoofStyles.FlatRoofTilted)) {
                SetGableVisibility(rbFormLGableTypeB, GableTypes.GableTypeB, true);
            } else {
                SetGableVisibility(rbFormLGableTypeB, GableTypes.GableTypeB, false);
            }
            // For example, HipRoof hides types A and C and leaves only B, while CoupleCloseRoof
            // hides only C.
            if (!(roofStyle == RoofStyles.CoupleCloseRoof) && !(RoofStyles.HipRoof == roofStyle)) {
                SetGableVisibility(rbFormLGableTypeC, GableTypes.GableTypeC, true);
            } else {
                SetGableVisibility(rbFormLGableTypeC, GableTypes.GableTypeC, false);
            }
            return QuestionData.GableTypeL != GableTypes.None;
        }
        #endregion
    }
}
