namespace Prideno.Source.Controls.ModuleSurvey
{
    /// <summary>
    /// Compass points as angles in degrees, clockwise from north; None is no angle.
    /// </summary>
    public enum PointsOfCompass
    {
        None = -1,
        North = 0,
        NorthEast = 45,
        East = 90,
        SouthEast = 135,
        South = 180,
        SouthWest = 225,
        West = 270,
        NorthWest = 315
    }
}
