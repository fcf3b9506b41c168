/*
 * Question control for a building's year of construction, backed by a QuestionYearOfConstruction
 * data object. When the open project file lies inside the application's template folder, both grid
 * rows are shown and both Year and YearEndRange are validated. Otherwise only row 0 is shown and
 * only Year is checked.
 */
using System.Windows.Controls;
using Prideno.Source.Data;
using Prideno.Source.Utility.CustomControls;
using Prideno.Source.Utility.Validator;
using Prideno.Source.Utility.Misc;
using System.Windows;

namespace Prideno.Source.Controls.ModuleSurvey
{
    public partial class CtQuestionYearOfConstruction : CtAbstractQuestion
    {
        public CtQuestionYearOfConstruction(CtModuleSurvey moduleSurvey, int questionNumber)
            : base(moduleSurvey, QuestionCategories.Building, questionNumber, new QuestionYearOfConstruction())
        {
            InitializeComponent();
        }

        public override void ResetQuestionData()
        {
            // Replaces the data with a fresh instance, whose years start at zero.
            QuestionData = new QuestionYearOfConstruction();
        }

        public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
        {
            // The clone keeps only the survey and the question number; the container assigns the
            // data afterwards.
            return new CtQuestionYearOfConstruction(moduleSurvey, QuestionNumber);
        }

        public override bool Validate(bool hasValidationRuleError)
        {
            // A rule error from the bindings makes the result false, and each && then skips the
            // remaining year checks.
            bool _IsValid = !hasValidationRuleError;

            QuestionYearOfConstruction questionData = (QuestionYearOfConstruction)QuestionData;
            

            // Validations
            if (!string.IsNullOrEmpty(ModuleSurvey.FmMain.ProjectFileName) &&
                    ModuleSurvey.FmMain.ProjectFileName.Contains("\\" + App.ApplicationTemplateFileFolderName + "\\"))
            {
                // Each year is checked by ValidationRuleYear.isValid, with 1000 passed as its
                // second argument.
                _IsValid = _IsValid && ValidationRuleYear.isValid(questionData.Year, 1000);
                _IsValid = _IsValid && ValidationRuleYear.isValid(questionData.YearEndRange, 1000);
            }
            else
            {
                _IsValid = _IsValid && ValidationRuleYear.isValid(questionData.Year, 1000);
            }
            return _IsValid;
        }

        public override void QuestionDataChanged()
		{
			if (!string.IsNullOrEmpty(ModuleSurvey.FmMain.ProjectFileName) &&
                    ModuleSurvey.FmMain.ProjectFileName.Contains("\\" + App.ApplicationTemplateFileFolderName + "\\"))
            {
                // Template projects show both rows of gdYear; other projects collapse row 1.
                gdYear.SetRowVisibility(0, Visibility.Visible);
                gdYear.SetRowVisibility(1, Visibility.Visible);
            }
            else
            {
                gdYear.SetRowVisibility(0, Visibility.Visible);
                gdYear.SetRowVisibility(1, Visibility.Collapsed);
            }
        }
    }
}
