/*
 * Names each heater device kind with a fixed integer: None is -1 and the 22 devices run from 0 to
 * 21 without gaps, so a cast to int yields consecutive codes.
 */
namespace Prideno.Source.Data.Table
{
    public enum DeviceHeater
    {
        /// <summary>
        /// Negative, so it never collides with a device code, and a check for values below zero
        /// picks it out.
        /// </summary>
        None = -1,
        KesselKonstantTemperatur = 0,
        KesselNiedertemperatur = 1,
        KesselBrennwert = 2,
        KesselBrennwertVerbessert = 3,
        KesselNiedertemperaturKombiDL = 4,
        KesselNiedertemperaturKombiKSp = 5,
        KesselBrennwertKombiDL = 6,
        KesselBrennwertKombiKSp = 7,
        ErwaermerSpeicherWasserGas = 8,
        HeizstabElektro = 9,
        SpeicherDurchlauferhitzer = 10,
        HeizungWaermepumpeWasserWasser = 11,
        HeizungWaermepumpeErdreichWasser = 12,
        HeizungWaermepumpeLuftWasser = 13,
        HeizungWaermepumpeAbluftWasser = 14,
        TrinkwasserWaermepumpeAbluft = 15,
        TrinkwasserWaermepumpeAbluftZuluftWUETOhne = 16,
        TrinkwasserWaermepumpeAbluftZuluftWUET06 = 17,
        TrinkwasserWaermepumpeAbluftZuluftWUET08 = 18,
        TrinkwasserWaermepumpeKellerluft = 19,
        NahFernwaerme = 20,
        KesselPellet = 21
    }
}
