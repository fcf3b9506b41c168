/*
 * Builds the house-type question, where a radio-button click parses its enum name into HouseTypes
 * and stores it in QuestionHouseType. Validate passes once any type other than None has been
 * chosen.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSurvey
{
/// <summary>
/// Interaction logic for CtQuestionHouseType.xaml
/// </summary>
//=====================================================================

public partial class CtQuestionHouseType : CtAbstractQuestion
{

//---------------------------------------------------------

public CtQuestionHouseType(CtModuleSurvey moduleSurvey, int questionNumber)
            : base(moduleSurvey, QuestionCategories.Building, questionNumber, new QuestionHouseType())
{
    InitializeComponent();
}

//---------------------------------------------------------

public override void ResetQuestionData()
{
    // Resetting sets HouseType back to None, so Validate fails until a new choice is made.
    QuestionData    = new QuestionHouseType();
}

//---------------------------------------------------------

public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
{
    return new CtQuestionHouseType(moduleSurvey, QuestionNumber);
}

//---------------------------------------------------------

public override bool Validate(bool hasValidationRuleError)
{
    // The incoming hasValidationRuleError flag is not used, and only the chosen type decides the
    // result.
    return (((QuestionHouseType)QuestionData).HouseType != HouseTypes.None);
}

//---------------------------------------------------------

protected override void HandleRadioButtonA_Click(string enumValue)
{
    ((QuestionHouseType)QuestionData).HouseType = (HouseTypes)
        Enum.Parse(typeof(HouseTypes), enumValue);
}

}   // END_CLASS

//
//

public class QuestionHouseType : AbstractQuestionData
{

/// <summary>
/// None is the start value and marks an unanswered question.
/// </summary>
private HouseTypes     m_houseType = HouseTypes.None;

//---------------------------------------------------------

public HouseTypes HouseType
{
    get { return m_houseType; }
    set { m_houseType = value;  OnPropertyChanged("HouseType"); }
}

}   // END_CLASS

}    // EOF namespace
