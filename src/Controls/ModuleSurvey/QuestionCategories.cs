namespace Prideno.Source.Controls.ModuleSurvey
{
    /// <summary>
    /// In the order of the texts in rsQuestionCategories.
    /// </summary>
    public enum QuestionCategories
    {
        Address,
        Building,
        RoofAndBuildingStyle,
        Dimensions,
        LivingArea,
        Windows,
        ExteriorBuildingElements,
        EnergyConsumption,
        Heating,
        Survey
    }
}
