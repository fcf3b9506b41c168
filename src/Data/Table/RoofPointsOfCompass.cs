/*
 * Folds eight compass directions into four codes from 0 to 3, with None as -1.
 */
namespace Prideno.Source.Data.Table
{
    public enum RoofPointsOfCompass
    {
        None = -1,
        North = 0,
        /// <summary>
        /// Shares 0 with North, so the two compare equal and ToString may show either name.
        /// </summary>
        NorthEast = 0,
        East = 1,
        SouthEast = 1,
        South = 2,
        SouthWest = 2,
        West = 3,
        NorthWest = 3
    }
}
