/*
 * Builds the roof-style question, which stores the chosen RoofStyles value from a radio-button
 * click. Each Validate call then passes a condition to DisableQuestionByType for each of eleven
 * dependent question types, depending on that value. As a result, other parts of the survey follow
 * the chosen style on every validation, not only on the click.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSurvey
{
/// <summary>
/// Interaction logic for CtQuestionRoofStyle.xaml
/// </summary>
//=====================================================================

public partial class CtQuestionRoofStyle : CtAbstractQuestion
{

//---------------------------------------------------------

public CtQuestionRoofStyle(CtModuleSurvey moduleSurvey, int questionNumber)
            : base(moduleSurvey, QuestionCategories.RoofAndBuildingStyle, questionNumber, new QuestionRoofStyle())
{
    InitializeComponent();
}

//=========================================================

public override void ResetQuestionData()
{
    QuestionData    = new QuestionRoofStyle();
}

//---------------------------------------------------------

public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
{
    return new CtQuestionRoofStyle(moduleSurvey, QuestionNumber);
}

//---------------------------------------------------------

public override bool Validate(bool hasValidationRuleError)
{
    var data = (QuestionRoofStyle)QuestionData;

    // These six questions get a condition that is true only for None, so their state depends on
    // whether any style has been chosen at all.
    DisableQuestionByType(typeof(CtQuestionHouseLayout), (data.RoofStyle == RoofStyles.None));
    DisableQuestionByType(typeof(CtQuestionHouseOrientation), (data.RoofStyle == RoofStyles.None));
    DisableQuestionByType(typeof(CtQuestionSurfacesWindow), (data.RoofStyle == RoofStyles.None));
    DisableQuestionByType(typeof(CtQuestionLivingAreas), (data.RoofStyle == RoofStyles.None));
    DisableQuestionByType(typeof(CtQuestionWallDimensions), (data.RoofStyle == RoofStyles.None));
    DisableQuestionByType(typeof(CtQuestionHeatingDeviceSolar), (data.RoofStyle == RoofStyles.None));

    // True for None and FlatRoof. The pitch/jamb, dormer, pitch-material and floor-slab-top
    // questions all use this same condition.
    DisableQuestionByType(typeof(CtQuestionRoofPitchJambWall),
        (data.RoofStyle == RoofStyles.None) || (data.RoofStyle == RoofStyles.FlatRoof));
    DisableQuestionByType(typeof(CtQuestionDormerWindows),
        (data.RoofStyle == RoofStyles.None) || (data.RoofStyle == RoofStyles.FlatRoof));

    // True for None, CoupleCloseRoof, HipRoof and FlatRoofTilted, and false for FlatRoof and any
    // other value. Example: FlatRoof gives false here but true for the pitch-related conditions,
    // so the two groups take opposite states.
    DisableQuestionByType(typeof(CtQuestionRoofFlatMaterial),
        (data.RoofStyle == RoofStyles.None) || (data.RoofStyle == RoofStyles.CoupleCloseRoof) || (data.RoofStyle == RoofStyles.HipRoof)
        || (data.RoofStyle == RoofStyles.FlatRoofTilted));
    DisableQuestionByType(typeof(CtQuestionRoofPitchMaterial),
        (data.RoofStyle == RoofStyles.None) || (data.RoofStyle == RoofStyles.FlatRoof));

    DisableQuestionByType(typeof(CtQuestionFloorSlabTop),
        (data.RoofStyle == RoofStyles.None) || (data.RoofStyle == RoofStyles.FlatRoof));

    // The conditions above are passed on every call, even when the result is false.
    return (data.RoofStyle != RoofStyles.None);
}

//---------------------------------------------------------

protected override void HandleRadioButtonA_Click(string enumValue)
{
    ((QuestionRoofStyle)QuestionData).RoofStyle = (RoofStyles)
        Enum.Parse(typeof(RoofStyles), enumValue);
}

}   // END_CLASS

//
//

public class QuestionRoofStyle : AbstractQuestionData
{

/// <summary>
/// None means no style has been chosen, and Validate passes a true condition for every dependent
/// question in that state.
/// </summary>
private RoofStyles      m_roofStyle = RoofStyles.None;

//---------------------------------------------------------

public RoofStyles RoofStyle
{
    get { return m_roofStyle; }
    set { m_roofStyle = value;  OnPropertyChanged("RoofStyle"); }
}

}   // END_CLASS

}    // EOF namespace
