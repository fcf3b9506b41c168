/*
 * License flags take one bit each, from 1 to 32, so they combine with | and are tested with &;
 * None has no bits set.
 */
namespace Prideno.Source.Utility.License
{
    internal enum PridenoLicenseFeatures
    {
        None = 0,
        FeatureSurvey = 1 << 0,
        FeatureCertificate = 1 << 1,
        FeatureSimulation = 1 << 2,
        MarketDE = 1 << 3,
        MarketUS = 1 << 4,
        MarketRO = 1 << 5
    }
}
