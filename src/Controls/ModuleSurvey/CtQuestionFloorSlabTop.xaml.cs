/*
 * Presents the top floor slab material question through the embedded ctMaterialSelection control.
 * That control is configured with the year of construction, the top slab part types and this
 * question's MaterialSelectionData. Any change reported by the year-of-construction question
 * re-filters the offered materials by the current year. Validation and data reloads are passed
 * straight to the material control.
 */
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleSurvey.MaterialSelection;
using Prideno.Source.Data.Catalog;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public partial class CtQuestionFloorSlabTop : CtAbstractQuestion
    {
        public CtQuestionFloorSlabTop(CtModuleSurvey moduleSurvey, int questionNumber)
            : base(moduleSurvey, QuestionCategories.ExteriorBuildingElements, questionNumber, new QuestionFloorSlabTop())
        {
            // Must come first, because ctMaterialSelection only exists once the XAML has been
            // loaded.
            InitializeComponent();
            this.ctMaterialSelection.Initialize(YearOfConstruction, PartTypes.FloorSlabTopTypes, PartTypes.PartFloorSlabTopTypes, (QuestionData as MaterialSelectionData));
            this.ctMaterialSelection.paPartAssembler.AssemblerRotation = -90;
            // Inner and outer sides are not swapped here, unlike in the basement slab question.
            this.ctMaterialSelection.paPartAssembler.SwitchInnerOuter = false;

            // Eventhandler, wenn sich das Baujahr ändert
            FindQuestionByType(typeof(CtQuestionYearOfConstruction)).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(delegate(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                // Runs on any property change of the year question, and each time it fetches the
                // year again through YearOfConstruction.
                this.ctMaterialSelection.FilterItemsByYear(YearOfConstruction);
            });
        }

        public override void ResetQuestionData()
        {
            QuestionData = new QuestionFloorSlabTop();
        }

        public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
        {
            // Only the module and question number carry over; the answer data starts empty.
            return new CtQuestionFloorSlabTop(moduleSurvey, QuestionNumber);
        }

        /// <summary>
        /// Returns false at once when the caller reports a rule error; otherwise the material
        /// control's own check is the result.
        /// </summary>
        public override bool Validate(bool hasValidationRuleError)
        {
            bool isValid = !hasValidationRuleError;
            if (isValid)
            {
                isValid = this.ctMaterialSelection.Validate(hasValidationRuleError);
            }

            return isValid;
        }

        /// <summary>
        /// Re-initializes the material control with the current QuestionData before the refresh, so
        /// the control works on the object now held rather than on one replaced earlier.
        /// </summary>
        public override void QuestionDataChanged()
        {
            this.ctMaterialSelection.Initialize(QuestionData as MaterialSelectionData);
            this.ctMaterialSelection.QuestionDataChanged();
        }

        /// <summary>
        /// Falls back to 0 when no QuestionYearOfConstruction data is available.
        /// </summary>
        private int YearOfConstruction
        {
            get
            {
                QuestionYearOfConstruction questionYearOfConstruction = FindQuestionDataByType(typeof(CtQuestionYearOfConstruction)) as QuestionYearOfConstruction;
                if (questionYearOfConstruction != null)
                {
                    return questionYearOfConstruction.Year;
                }

                return 0;
            }
        }
    }
}
