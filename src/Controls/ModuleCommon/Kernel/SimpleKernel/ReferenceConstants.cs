/*
 * Holds shared static values for the simple kernel: economic parameters for payback calculations
 * and two sets of building component values, one named with Ref and one with Opt. The fields are
 * public static and not const, so any code can change them at runtime.
 */
namespace Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel {
    class ReferenceConstants {
        #region economic constants

        public static double paybackInterestRate = 0.03;
        public static double paybackYears = 10;

        public static double paybackSimulationCosts = 0;    // euros per year and building

        #endregion

        #region transmission heat loss constants

        public static double tccRefSlabBase = 0.35;
        public static double tccRefSlabTop  = 0.20;
        public static double tccRefBottomPlate = 0.35;
        public static double tccRefRoofFlat = 0.20;
        public static double tccRefRoofPitched = 0.20;
        public static double tccRefWall = 0.28;
        public static double teaRefWindow = 0.60;
        public static double tccRefWindow = 1.30;

        /// <summary>
        /// The Opt set differs from the Ref set only for slab base, flat roof, pitched roof and
        /// wall; the window values exist only in the Ref set.
        /// </summary>
        public static double tccOptSlabBase = 0.30;
        public static double tccOptSlabTop  = 0.20;
        public static double tccOptBottomPlate = 0.35;
        public static double tccOptRoofFlat = 0.24;
        public static double tccOptRoofPitched = 0.24;
        public static double tccOptWall = 0.24;

        #endregion
    }
}
