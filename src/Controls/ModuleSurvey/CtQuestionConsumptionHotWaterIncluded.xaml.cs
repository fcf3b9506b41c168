/*
 * Asks whether the reported energy consumption includes hot water and stores the answer as a
 * ConsumptionHotWaterIncludedTypes value. A radio button click parses the button's tag string into
 * that enum and stores it in the question data. Validate passes only after a choice other than
 * None has been made, and hasValidationRuleError has no effect on its result.
 */
using System;
using Prideno.Source.Utility.Validator;
using System.Windows.Controls;
using System.Windows;
using Prideno.Source.Utility.Misc;
using Prideno.Source.Data;

namespace Prideno.Source.Controls.ModuleSurvey {
  #region CtQuestionConsumptionHotWaterIncluded
  /// <summary>
  /// Interaction logic for CtQuestionConsumptionHotWaterIncluded.xaml
  /// </summary>
  public partial class CtQuestionConsumptionHotWaterIncluded : CtAbstractQuestion {
    #region CtQuestionConsumptionHotWaterIncluded
    public CtQuestionConsumptionHotWaterIncluded(CtModuleSurvey moduleSurvey, int questionNumber)
      : base(moduleSurvey, QuestionCategories.EnergyConsumption,  questionNumber, new QuestionConsumptionHotWaterIncluded()) {
      this.InitializeComponent();
    }
    #endregion

    #region ResetQuestionData
    public override void ResetQuestionData() {
      QuestionData = new QuestionConsumptionHotWaterIncluded();
    }
    #endregion

    #region Clone
    public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey) {
      return new CtQuestionConsumptionHotWaterIncluded(moduleSurvey, this.QuestionNumber);
    }
    #endregion

    #region Validate
    public override bool Validate(bool hasValidationRuleError) {
      QuestionConsumptionHotWaterIncluded questionData = (QuestionConsumptionHotWaterIncluded)this.QuestionData;

      // A new QuestionConsumptionHotWaterIncluded starts with the enum's default value, so this
      // check fails until a radio button is clicked, assuming None is that default.
      return questionData.IsConsumptionHotWaterIncluded != ConsumptionHotWaterIncludedTypes.None;
    }
    #endregion

    #region HelperFunctions
    /// <summary>
    /// enumValue is a radio button Tag ("Included" or "NotIncluded") and must match a
    /// ConsumptionHotWaterIncludedTypes name, or Enum.Parse throws.
    /// </summary>
    protected override void HandleRadioButtonA_Click(string enumValue) {
      ((QuestionConsumptionHotWaterIncluded)this.QuestionData).IsConsumptionHotWaterIncluded = (ConsumptionHotWaterIncludedTypes)Enum.Parse(typeof(ConsumptionHotWaterIncludedTypes), enumValue);
    }
    #endregion
  }
  #endregion

  #region QuestionConsumptionHotWaterIncluded
  /// <summary>
  /// Holds the hot water answer that the control reads and writes, and raises a change notification
  /// whenever the answer is set.
  /// </summary>
  public class QuestionConsumptionHotWaterIncluded : AbstractQuestionData {
    private ConsumptionHotWaterIncludedTypes m_isConsumptionHotWaterIncluded;

    public ConsumptionHotWaterIncludedTypes IsConsumptionHotWaterIncluded {
      get { return m_isConsumptionHotWaterIncluded; }
      // The notification fires on every assignment, even when the new value equals the old one.
      set { m_isConsumptionHotWaterIncluded = value; OnPropertyChanged("IsConsumptionHotWaterIncluded"); }
    }
  }
  #endregion
}
