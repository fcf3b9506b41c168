namespace Prideno.Source.Controls.ModuleSurvey
{
    /// <summary>
    /// The numbers are the GableType values the layout views compare with.
    /// </summary>
    public enum GableTypes
    {
        None = 0,
        GableTypeA = 1,
        GableTypeB = 2,
        GableTypeC = 3
    }
}
