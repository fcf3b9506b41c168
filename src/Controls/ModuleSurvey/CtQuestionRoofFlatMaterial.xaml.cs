/*
 * Shows a flat-roof material question whose choice, heat value and assembly are handled by an
 * embedded material selection control. The constructor sets up that control with the building's
 * year of construction and then re-filters its items whenever the year-of-construction question
 * raises PropertyChanged. Validate and QuestionDataChanged pass their work on to the same control.
 * QuestionRoofFlatMaterial exposes the generic MaterialSelectionData members under roof-specific
 * names, and converts the chosen material between its catalog PartId and Key.
 */
using Prideno.Source.Utility.Validator;
using System.Windows.Controls;
using System.Windows;
using System.ComponentModel;
using Prideno.Source.Utility.Misc;
using Prideno.Source.Controls.ModuleSurvey.MaterialSelection;
using Prideno.Source.Data.Catalog;

namespace Prideno.Source.Controls.ModuleSurvey {
  #region CtQuestionRoofFlatMaterial
  /// <summary>
  /// Interaction logic for CtQuestionRoofFlatMaterial.xaml
  /// </summary>
  public partial class CtQuestionRoofFlatMaterial : CtAbstractQuestion {
    #region CtQuestionRoofFlatMaterial
    public CtQuestionRoofFlatMaterial(CtModuleSurvey moduleSurvey, int questionNumber)
      : base(moduleSurvey, QuestionCategories.ExteriorBuildingElements, questionNumber, new QuestionRoofFlatMaterial()) {
      this.InitializeComponent();

      // materialtypes
      this.ctMaterialSelection.Initialize(YearOfConstruction, PartTypes.RoofFlatMaterialTypes, PartTypes.PartRoofFlatMaterialTypes, (QuestionRoofFlatMaterial)QuestionData);
      this.ctMaterialSelection.paPartAssembler.AssemblerRotation = -90;
      this.ctMaterialSelection.paPartAssembler.SwitchInnerOuter = false;

      // FindQuestionByType is expected to return the year question, since its PropertyChanged is
      // used without a null check. The handler reads YearOfConstruction again each time, so the
      // filter follows the latest entered year.
      FindQuestionByType(typeof(CtQuestionYearOfConstruction)).PropertyChanged += delegate(object sender, PropertyChangedEventArgs e) {
        this.ctMaterialSelection.FilterItemsByYear(YearOfConstruction);
      };
    }
    #endregion

    #region ResetQuestionData
    public override void ResetQuestionData() {
      QuestionData = new QuestionRoofFlatMaterial();
    }
    #endregion

    #region Clone
    public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey) {
      return new CtQuestionRoofFlatMaterial(moduleSurvey, this.QuestionNumber);
    }
    #endregion

    #region Validate
    public override bool Validate(bool hasValidationRuleError) {
      bool isValid = !hasValidationRuleError;

      // The material selection is validated only when there are no rule errors, so any rule error
      // fails the question without checking the material.
      if (isValid) {
        isValid = this.ctMaterialSelection.Validate(hasValidationRuleError);
      }

      return isValid;
    }
    #endregion

    #region QuestionDataChanged
    public override void QuestionDataChanged() {
      // ResetQuestionData replaces the data object, so the selection control has to be handed the
      // current instance before it refreshes.
      this.ctMaterialSelection.Initialize((QuestionRoofFlatMaterial)QuestionData);
      this.ctMaterialSelection.QuestionDataChanged();
    }
    #endregion

    // read-only properties
    private int YearOfConstruction {
      get {
        var questionYearOfConstruction = (QuestionYearOfConstruction)FindQuestionDataByType(typeof(CtQuestionYearOfConstruction));
        // Returns 0 when no data is found for the year-of-construction question.
        return questionYearOfConstruction != null ? questionYearOfConstruction.Year : 0;
      }
    }

  }
  #endregion

  #region QuestionRoofFlatMaterial
  public class QuestionRoofFlatMaterial : MaterialSelectionData {
    public string RoofFlatMaterialChoosed {
      // The value is stored as a PartId and shown to callers as the matching catalog Key.
      get { return PartsCatalog.GetInstance().GetByPartTypeAndPartId(PartTypes.RoofFlatMaterialTypes, this.MaterialChoosed).Key; }
      // The incoming value is looked up through GetByPartTypeAndPartIdOrKey, and only the
      // resulting PartId is stored.
      set { this.MaterialChoosed = PartsCatalog.GetInstance().GetByPartTypeAndPartIdOrKey(PartTypes.RoofFlatMaterialTypes, value).PartId; }
    }
    public double RoofFlatMaterialChoosedTcc {
      // Getters read the base backing fields directly, while setters go through the base
      // properties.
      get { return this.m_materialChoosedTcc; }
      set { this.MaterialChoosedTcc = value; }
    }

    public string RoofFlatMaterialOther {
      get { return this.m_materialOtherDescription; }
      set { this.MaterialOtherDescription = value; }
    }

    public double RoofFlatMaterialOtherTcc {
      get { return this.m_materialOtherTcc; }
      set { this.MaterialOtherTcc = value; }
    }

    public string RoofFlatMaterialAssembled {
      get { return this.m_materialAssembledDescription; }
      set { this.MaterialAssembledDescription = value; }
    }

    public double RoofFlatMaterialAssembledTcc {
      get { return this.m_materialAssembledTcc; }
      set { this.MaterialAssembledTcc = value; }
    }
  }
  #endregion
}
