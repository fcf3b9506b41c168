namespace Prideno.Source.Controls.ModuleSurvey
{
    /// <summary>
    /// NotSet is a device not chosen yet; None is the catalog's entry for no device.
    /// </summary>
    public enum HeatingDeviceTypes
    {
        NotSet = 0,
        None,
        ElektroDurchlauferhitzerSpeicher,
        ElektroHeizstab,
        ElektroKleinspeicher10lPlus,
        ElektroNachtspeicher,
        ElektroTagesspeicher,
        ErwaermerSpeicherwasserGas,
        Fernwaerme,
        KesselBrennwert,
        KesselBrennwertVerbessert,
        KesselFestbrennstoff,
        KesselHolzvergaserHochwertigPufferspeicher,
        KesselNiedertemperatur,
        KesselPellet,
        KesselSpezialGas,
        KesselSpezialGeblaeseOelGas,
        KesselUmstellWechselbrand,
        SolarThermieKollectorFlach,
        SolarThermieKollectorRoehreSpiegel,
        ThermeWandGas
    }
}
