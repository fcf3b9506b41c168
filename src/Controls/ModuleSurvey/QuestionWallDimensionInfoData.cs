/*
 * Carries a wall dimension and heated and unheated common-wall sizes as public fields, with no
 * methods or checks.
 */
namespace Prideno.Source.Controls.ModuleSurvey
{
    public class QuestionWallDimensionInfoData
    {
        public double wallDimension;
        public double commonWallsHeatedWidth;
        public double commonWallsHeatedHeight;
        /// <summary>
        /// Each common-wall width and height has its own bool flag, and nothing in this class ties
        /// a flag to its value.
        /// </summary>
        public bool commonWallsHeatedWidthFull;
        public bool commonWallsHeatedHeightFull;
        public double commonWallsUnheatedWidth;
        public double commonWallsUnheatedHeight;
        public bool commonWallsUnheatedWidthFull;
        public bool commonWallsUnheatedHeightFull;
    }
}
