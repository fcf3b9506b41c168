/*
 * Records whether the building has a basement and gates the basement-surfaces question on that
 * answer. The data class holds one BasementAvailable value and raises a change notification on
 * each set. The constructor registers that changes in the living-areas question retrigger this
 * question. A radio-button click parses the clicked enum name into the data. Validate then
 * disables CtQuestionSurfacesBasement when the answer is NoBasement or NotApplicable, and fails
 * while the answer is still the initial NotApplicable.
 */
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleSurvey.HouseLayout;
using Prideno.Source.Controls.ModuleSurvey.MaterialSelection;
using Prideno.Source.Controls.ModuleCommon.Kernel;
using System;
using Prideno.Source.Utility.Validator;
using Prideno.Source.Utility.Misc;
using Prideno.Source.Controls.ModuleSurvey.HouseLayoutOrientation;

namespace Prideno.Source.Controls.ModuleSurvey {
  // ------------------------------------------------
  // class CtQuestionBasementArea
  // user control for basement area
  // ------------------------------------------------
  public partial class CtQuestionBasementArea : CtAbstractQuestion {
    // ------------------------------------------------
    //  constructors
    // ------------------------------------------------
    public CtQuestionBasementArea(CtModuleSurvey moduleSurvey, int questionNumber)
      : base(moduleSurvey, QuestionCategories.LivingArea, questionNumber, new QuestionBasementArea())
    {
      // Init control
      InitializeComponent();
      // initial update
      TriggerQuestionDataChangedByQuestions(new Type[] {
        typeof(CtQuestionLivingAreas)
      });
    }

    /// <summary>
    /// Replacing the data object resets BasementAvailable to NotApplicable, so Validate fails again
    /// until the user makes a new choice.
    /// </summary>
    public override void ResetQuestionData() {
      this.QuestionData = new QuestionBasementArea();
    }

    // ------------------------------------------------
    //  Clone yourself
    // ------------------------------------------------
    public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey) {
      // create new instance
      return new CtQuestionBasementArea(moduleSurvey, QuestionNumber);
    }

    // ------------------------------------------------
    //  Validate question data
    // ------------------------------------------------
    public override bool Validate(bool hasValidationRuleError)
    {
      // local vars
      bool bRet = !hasValidationRuleError;
      // The direct cast relies on QuestionData being a QuestionBasementArea, which the constructor
      // and ResetQuestionData both assign.
      QuestionBasementArea q = (QuestionBasementArea)QuestionData;

      // ensure state
      this.QuestionNote = null;

      // enable/disable dependent questions
      this.DisableQuestionByType(typeof(CtQuestionSurfacesBasement), (q.BasementAvailable == BasementAvailableTypes.NotApplicable || q.BasementAvailable == BasementAvailableTypes.NoBasement));

      // The dependent question is disabled before this check, so it is disabled even when
      // validation fails. Example: no rule error and BasementAvailable still NotApplicable makes
      // bRet start true and end false.
      if (q.BasementAvailable == BasementAvailableTypes.NotApplicable) {
        bRet = false;
      }
      
      return bRet;
    }

    // ------------------------------------------------
    //  handle radio-button A click
    // ------------------------------------------------
    protected override void HandleRadioButtonA_Click(string enumValue) {
      // typeswitch on question
      QuestionBasementArea q = (QuestionBasementArea)QuestionData;
      // update masterdata
      q.BasementAvailable = (BasementAvailableTypes)Enum.Parse(typeof(BasementAvailableTypes), enumValue);
    }
  }

  // ------------------------------------------------
  // class QuestionBasementArea
  // question data
  // ------------------------------------------------
  public class QuestionBasementArea : AbstractQuestionData {
    // ------------------------------------------------
    //  vars
    // ------------------------------------------------
    private BasementAvailableTypes m_basementAvailable = BasementAvailableTypes.NotApplicable;

    // ------------------------------------------------
    //  property accesser
    // ------------------------------------------------
    public BasementAvailableTypes BasementAvailable {
      get {
        return m_basementAvailable;
      }
      set {
        // The setter notifies even when the new value equals the old one, so listeners can see
        // repeated change events for the same answer.
        m_basementAvailable = value;
        OnPropertyChanged("BasementAvailable");
      }
    }
  }
}
