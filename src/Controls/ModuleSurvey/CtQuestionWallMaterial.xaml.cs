/*
 * Lets the user choose the wall material through an embedded material-selection control that does
 * the actual work. The constructor passes that control the construction year, the wall material
 * part types and this question's data object, and allows a chosen component width. A subscription
 * to the year-of-construction question refilters the offered items whenever that question raises
 * PropertyChanged. Reset and data-change handling re-bind the control to the current data object.
 * Validation delegates to the control when no earlier rule error exists.
 */
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleSurvey.MaterialSelection;
using System.ComponentModel;
using System.Windows;

namespace Prideno.Source.Controls.ModuleSurvey {
  // ------------------------------------------------
  // class CtQuestionWallMaterial
  // user control for wall material
  // ------------------------------------------------
  public partial class CtQuestionWallMaterial : CtAbstractQuestion {
    // ------------------------------------------------
    //  constructors
    // ------------------------------------------------
    public CtQuestionWallMaterial(CtModuleSurvey moduleSurvey, int questionNumber)
      : base(moduleSurvey, QuestionCategories.ExteriorBuildingElements, questionNumber, new QuestionWallMaterial()) {

      // Init control
      InitializeComponent();

      // The data object is passed as MaterialSelectionData, so QuestionWallMaterial must be
      // convertible to that type or the cast throws at construction.
      this.ctMaterialSelection.Initialize(
        this.YearOfConstruction,
        PartTypes.WallMaterialTypes,
        PartTypes.PartWallMaterialTypes,
        (MaterialSelectionData)this.QuestionData
      );

      // Lets the selection control accept a component width chosen by the user.
      this.ctMaterialSelection.IsChoosedComponentWidthAllowed = true;

      // Update material selection on year-of-construction change
      this.FindQuestionByType(typeof(CtQuestionYearOfConstruction)).PropertyChanged +=
        new PropertyChangedEventHandler((sender, e) => { this.ctMaterialSelection.FilterItemsByYear(this.YearOfConstruction); });
    }

    public override void ResetQuestionData() {
      this.QuestionData = new QuestionWallMaterial();
      // The new data object must be handed to the selection control, otherwise the control would
      // keep showing the replaced one.
      this.QuestionDataChanged();
    } 
    
    // ------------------------------------------------
    //  Clone yourself
    // ------------------------------------------------
    public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey) {
      // create new instance
      return new CtQuestionWallMaterial(moduleSurvey, QuestionNumber);
    }

    // ------------------------------------------------
    //  Validate question data
    // ------------------------------------------------
    public override bool Validate(bool hasValidationRuleError) {
      // local vars
      bool bRet = !hasValidationRuleError;

      this.QuestionNote = null;

      // reset-base class error marker
      if (bRet) {
        // Runs only when bRet is true, so hasValidationRuleError is false at this point and the
        // control's result becomes the whole result.
        bRet = this.ctMaterialSelection.Validate(hasValidationRuleError);
      }

      return bRet;
    }

    // ------------------------------------------------
    //  notice a question data changed event
    //  and update visuals depending on them 
    // ------------------------------------------------
    public override void QuestionDataChanged()
    {
      // Re-binds the control before refreshing it, so the refresh reads the current data object.
      this.ctMaterialSelection.Initialize((MaterialSelectionData)this.QuestionData);
      this.ctMaterialSelection.QuestionDataChanged(); 
    }


    // ------------------------------------------------
    //  Helper
    // ------------------------------------------------
    private int YearOfConstruction {
      get {
        // Reads the year from the year-of-construction question each time the property is used, so
        // the value is never stale.
        QuestionYearOfConstruction yearOfConstruction = (QuestionYearOfConstruction)this.FindQuestionDataByType(typeof(CtQuestionYearOfConstruction));
        if (null != yearOfConstruction) {
          return yearOfConstruction.Year;
        }
        // Falls back to 0 when no year data is found, and that value is then passed on to the
        // selection control's filtering.
        return 0;
      }
    }
  }
}
