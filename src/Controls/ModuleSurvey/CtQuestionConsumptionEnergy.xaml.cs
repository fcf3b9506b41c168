/*
 * Sets up and checks an energy consumption question that covers seven energy sources over three
 * years. The constructor labels each source row with a description and unit from the EnergySource
 * catalog. Validate does nothing more for a building marked as not used. Otherwise it fills in
 * default years and copies year A values into the year B and C boxes wherever the data asks for
 * it, then checks the three years and requires every year row to contain some consumption.
 * QuestionDataChanged hides the consumption grid and the partial-use checkbox while the building
 * is marked as not used.
 */
using System;
using Prideno.Source.Utility.Validator;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Documents;
using System.ComponentModel;
using Prideno.Source.Utility.Misc;
using Prideno.Source.Data;
using System.Xml.Serialization;
using System.Windows.Markup;
using Prideno.Source.Data.Catalog;

namespace Prideno.Source.Controls.ModuleSurvey {
  #region CtQuestionConsumptionEnergy
  /// <summary>
  /// Interaction logic for CtQuestionConsumptionEnergy.xaml
  /// </summary>
  public partial class CtQuestionConsumptionEnergy : CtAbstractQuestion {
    #region CtQuestionConsumptionEnergy
    public CtQuestionConsumptionEnergy(CtModuleSurvey moduleSurvey, int questionNumber)
      : base(moduleSurvey, QuestionCategories.EnergyConsumption, questionNumber, new QuestionConsumptionEnergy()) {
      this.InitializeComponent();

      EnergySource energySource = EnergySource.GetInstance();

      // The source order here must match the order of the A to G runs in both arrays below,
      // because index i pairs a catalog item with runs[i] and units[i].
      EnergySourceItem[] energySourcesItems = { energySource.GetByEnergySourceType(EnergySourceTypes.Oil), energySource.GetByEnergySourceType(EnergySourceTypes.Gas), energySource.GetByEnergySourceType(EnergySourceTypes.LiquidGas), energySource.GetByEnergySourceType(EnergySourceTypes.Wood), energySource.GetByEnergySourceType(EnergySourceTypes.Electricity), energySource.GetByEnergySourceType(EnergySourceTypes.BrownCoal), energySource.GetByEnergySourceType(EnergySourceTypes.Fernwaerme) };
      Run[] runs = { this.rnSourceA, this.rnSourceB, this.rnSourceC, this.rnSourceD, this.rnSourceE, this.rnSourceF, this.rnSourceG };
      Run[] units = { this.rnUnitA, this.rnUnitB, this.rnUnitC, this.rnUnitD, this.rnUnitE, this.rnUnitF, this.rnUnitG };

      // Looping over energySourcesItems.Length assumes runs and units each have at least seven
      // entries; a shorter array would throw IndexOutOfRangeException.
      for (int i = 0; i < energySourcesItems.Length; i++) {
        runs[i].Text = energySourcesItems[i].Description;
        units[i].Text = energySourcesItems[i].Unit;
      }

    }
    #endregion

    #region ResetQuestionData
    public override void ResetQuestionData() {
      QuestionData = new QuestionConsumptionEnergy();
    }
    #endregion

    #region Clone
    public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey) {
      return new CtQuestionConsumptionEnergy(moduleSurvey, this.QuestionNumber);
    }
    #endregion

    #region Validate
    /// <summary>
    /// hasValidationRuleError only sets the starting result; the autofill steps below still run
    /// when it is true.
    /// </summary>
    public override bool Validate(bool hasValidationRuleError) {
      bool isValid = !hasValidationRuleError;
      QuestionConsumptionEnergy questionConsumption = (QuestionConsumptionEnergy)this.QuestionData;

      // An unused building skips the year defaults, the autofill and every check, so only
      // hasValidationRuleError decides the result.
      if (questionConsumption.IsBuildingNotUsed) {
        return isValid;
      }

      // if user has done nothing, then set autofill values:
      if (questionConsumption.YearA == 0 && questionConsumption.YearB == 0 && questionConsumption.YearC == 0) {
        int year = DateTime.Now.Year;

        // Each assignment stores the year in the data and shows it in the matching box; for
        // current year N, C becomes N-1, B becomes N-2 and A becomes N-3.
        this.tbYearC.Text = (questionConsumption.YearC = year - 1).ToString();
        this.tbYearB.Text = (questionConsumption.YearB = year - 2).ToString();
        this.tbYearA.Text = (questionConsumption.YearA = year - 3).ToString();
      }

      // autofill 
      if (questionConsumption.AutoFillConsumptionOil()) {
        AutoFillColumn(questionConsumption.YearAConsumptionOil, this.tbYearBConsumptionOil, this.tbYearCConsumptionOil);
      }
      if (questionConsumption.AutoFillConsumptionGas()) {
        AutoFillColumn(questionConsumption.YearAConsumptionGas, this.tbYearBConsumptionGas, this.tbYearCConsumptionGas);
      }
      if (questionConsumption.AutoFillConsumptionLiquidGas()) {
        AutoFillColumn(questionConsumption.YearAConsumptionLiquidGas, this.tbYearBConsumptionLiquidGas, this.tbYearCConsumptionLiquidGas);
      }
      if (questionConsumption.AutoFillConsumptionWood()) {
        AutoFillColumn(questionConsumption.YearAConsumptionWood, this.tbYearBConsumptionWood, this.tbYearCConsumptionWood);
      }

      if (questionConsumption.AutoFillConsumptionElectricity()) {
        AutoFillColumn(questionConsumption.YearAConsumptionElectricity, this.tbYearBConsumptionElectricity, this.tbYearCConsumptionElectricity);
      }

      if (questionConsumption.AutoFillConsumptionBrownCoal()) {
        AutoFillColumn(questionConsumption.YearAConsumptionBrownCoal, this.tbYearBConsumptionBrownCoal, this.tbYearCConsumptionBrownCoal);
      }

      if (questionConsumption.AutoFillConsumptionFernwaerme()) {
        AutoFillColumn(questionConsumption.YearAConsumptionFernwaerme, this.tbYearBConsumptionFernwaerme, this.tbYearCConsumptionFernwaerme);
      }

      

      // validate
      if (!ValidationRuleYear.isValid1000(questionConsumption.YearA) 
        || !ValidationRuleYear.isValid1000(questionConsumption.YearB) 
        || !ValidationRuleYear.isValid1000(questionConsumption.YearC)) {
        isValid = false;
      }

      // Each year counts as valid when at least one of its seven source values is positive, so a
      // row where every value is 0 fails the whole question.
      if (!isYearRowValid(questionConsumption.YearAConsumptionElectricity, questionConsumption.YearAConsumptionGas, questionConsumption.YearAConsumptionLiquidGas, questionConsumption.YearAConsumptionOil, questionConsumption.YearAConsumptionWood, questionConsumption.YearAConsumptionBrownCoal, questionConsumption.YearAConsumptionFernwaerme)
       || !isYearRowValid(questionConsumption.YearBConsumptionElectricity, questionConsumption.YearBConsumptionGas, questionConsumption.YearBConsumptionLiquidGas, questionConsumption.YearBConsumptionOil, questionConsumption.YearBConsumptionWood, questionConsumption.YearBConsumptionBrownCoal, questionConsumption.YearBConsumptionFernwaerme)
       || !isYearRowValid(questionConsumption.YearCConsumptionElectricity, questionConsumption.YearCConsumptionGas, questionConsumption.YearCConsumptionLiquidGas, questionConsumption.YearCConsumptionOil, questionConsumption.YearCConsumptionWood, questionConsumption.YearCConsumptionBrownCoal, questionConsumption.YearCConsumptionFernwaerme) ) {
        isValid = false;
      }

      return isValid;
    }
    #endregion

    #region QuestionDataChanged
    public override void QuestionDataChanged() {
      QuestionConsumptionEnergy questionConsumption = (QuestionConsumptionEnergy)this.QuestionData;

      this.gdConsumption.Visibility = questionConsumption.IsBuildingNotUsed ? Visibility.Collapsed : Visibility.Visible;
      this.cbBuildingPartiallyNotUsed.Visibility = questionConsumption.IsBuildingNotUsed ? Visibility.Collapsed : Visibility.Visible;
    }
    #endregion

    #region isYearRowValid
    /// <summary>
    /// Returns true at the first value above 0. Zero, negative and NaN values never count, and an
    /// empty argument list returns false; for example (0, -1, 2.5) gives true and (0, 0) gives
    /// false.
    /// </summary>
    private bool isYearRowValid(params double[] values) {
      foreach (double value in values) {
        if (value > 0) 
          return true;
      }

      return false;
    }
    #endregion

    #region AutoFillColumn
    private void AutoFillColumn(double yearAConsumption, TextBox tbYearBConsumption, TextBox tbYearCConsumption) {
      // Both the B and C boxes get the same text, taken from the year A value after FormatTDF2
      // formats it.
      tbYearBConsumption.Text = tbYearCConsumption.Text = yearAConsumption.FormatTDF2();
    }
    #endregion
    
  }
  #endregion
}
