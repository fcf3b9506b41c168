namespace Prideno.Source.Controls.ModuleSurvey
{
    /// <summary>
    /// NotSet is a source not chosen yet; None is the catalog's entry for no source.
    /// </summary>
    public enum EnergySourceTypes
    {
        NotSet = 0,
        None,
        Oil,
        Gas,
        LiquidGas,
        Wood,
        Electricity,
        BrownCoal,
        Fernwaerme
    }
}
