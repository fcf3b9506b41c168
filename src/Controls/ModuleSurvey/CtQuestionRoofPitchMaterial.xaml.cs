/*
 * Presents the pitched roof material question, with the embedded ctMaterialSelection control doing
 * the selection work. The constructor gives that control the year of construction, the roof pitch
 * part types and this question's MaterialSelectionData. It then subscribes to the
 * year-of-construction question so that the list is filtered again whenever that question changes.
 * Validate and QuestionDataChanged pass on to the same control.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleSurvey.MaterialSelection;
using Prideno.Source.Data.Catalog;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public partial class CtQuestionRoofPitchMaterial : CtAbstractQuestion
    {
        public CtQuestionRoofPitchMaterial(CtModuleSurvey moduleSurvey, int questionNumber)
            : base(moduleSurvey, QuestionCategories.ExteriorBuildingElements, questionNumber, new QuestionRoofPitchMaterial())
        {
            // Loads the XAML, which creates ctMaterialSelection; the configuration lines after it
            // depend on that.
            InitializeComponent();
            this.ctMaterialSelection.Initialize(YearOfConstruction, PartTypes.RoofPitchMaterialTypes, PartTypes.PartRoofPitchMaterialTypes, (QuestionData as MaterialSelectionData));
            this.ctMaterialSelection.paPartAssembler.AssemblerRotation = -90;
            // Rotation is -90 with sides not swapped, the same as the top slab question.
            this.ctMaterialSelection.paPartAssembler.SwitchInnerOuter = false;

            // Eventhandler, wenn sich das Baujahr ändert
            FindQuestionByType(typeof(CtQuestionYearOfConstruction)).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(delegate(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                // Any property change on the year question triggers this, and the current year is
                // looked up again each time.
                this.ctMaterialSelection.FilterItemsByYear(YearOfConstruction);
            });
        }

        public override void ResetQuestionData()
        {
            QuestionData = new QuestionRoofPitchMaterial();
        }

        public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
        {
            // The new control builds its own empty data object and its own subscription to the
            // year question.
            return new CtQuestionRoofPitchMaterial(moduleSurvey, QuestionNumber);
        }

        /// <summary>
        /// An external rule error is enough to fail, and the material control is skipped; without
        /// one, the material control's result decides.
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
        /// The material control must first be given the current data object, because
        /// ResetQuestionData and loading can replace it, and only then refreshed.
        /// </summary>
        public override void QuestionDataChanged()
        {
            this.ctMaterialSelection.Initialize(QuestionData as MaterialSelectionData);
            this.ctMaterialSelection.QuestionDataChanged();
        }

        /// <summary>
        /// Yields 0 when the year question's data is missing or of another type.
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
