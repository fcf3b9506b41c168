/*
 * Presents the basement floor slab material question and hands the work to the embedded
 * ctMaterialSelection control. That control is given the year of construction, the basement slab
 * part types and this question's MaterialSelectionData. The question follows the
 * year-of-construction question and re-filters the material list whenever that question reports a
 * change. Validation and data reloads are passed on to the material control.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleSurvey.MaterialSelection;
using Prideno.Source.Data.Catalog;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public partial class CtQuestionFloorSlabBasement : CtAbstractQuestion
    {
        public CtQuestionFloorSlabBasement(CtModuleSurvey moduleSurvey, int questionNumber)
            : base(moduleSurvey, QuestionCategories.ExteriorBuildingElements, questionNumber, new QuestionFloorSlabBasement())
        {
            // Creates ctMaterialSelection from the XAML, so it has to run before the control is
            // configured below.
            InitializeComponent();
            this.ctMaterialSelection.Initialize(YearOfConstruction, PartTypes.FloorSlabBasementTypes, PartTypes.PartFloorSlabBasementTypes, (QuestionData as MaterialSelectionData));
            this.ctMaterialSelection.paPartAssembler.AssemblerRotation = -90;
            // The basement slab swaps the assembler's inner and outer sides; the top slab and roof
            // questions leave this false.
            this.ctMaterialSelection.paPartAssembler.SwitchInnerOuter = true;

            // Eventhandler, wenn sich das Baujahr ändert
            FindQuestionByType(typeof(CtQuestionYearOfConstruction)).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(delegate(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                // The year is read afresh on every property change of that question, not only when
                // the year itself changes.
                this.ctMaterialSelection.FilterItemsByYear(YearOfConstruction);
            });
        }

        public override void ResetQuestionData()
        {
            QuestionData = new QuestionFloorSlabBasement();
        }

        public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
        {
            // The clone gets a new empty data object and its own subscription to the year
            // question.
            return new CtQuestionFloorSlabBasement(moduleSurvey, QuestionNumber);
        }

        /// <summary>
        /// A rule error reported by the caller gives false at once, and the material control is
        /// then not asked; otherwise the material control decides.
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
        /// Points the material control at the current QuestionData, for example after
        /// ResetQuestionData has replaced it, and only then asks the control to refresh.
        /// </summary>
        public override void QuestionDataChanged()
        {
            this.ctMaterialSelection.Initialize(QuestionData as MaterialSelectionData);
            this.ctMaterialSelection.QuestionDataChanged();
        }

        /// <summary>
        /// Gives 0 when the year question's data is null or is not a QuestionYearOfConstruction.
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
