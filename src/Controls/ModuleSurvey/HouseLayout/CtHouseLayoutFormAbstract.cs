using System;
using System.Collections.Generic;
using System.Windows.Controls;
using Prideno.Source.Utility.CustomControls;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows;
using System.Windows.Input;
using Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator;

namespace Prideno.Source.Controls.ModuleSurvey.HouseLayout {
    /// <summary>
    /// Superclass for form houses -> abstract class
    /// </summary>
    public class CtHouseLayoutFormAbstract : UserControl {

        #region Events/Handler

        /// <summary>
        /// MouseButton event handler -> for walls
        /// </summary>
        private MouseButtonEventHandler m_wallMouseDown;

        /// <summary>
        /// DependencyProperty -> GableType
        /// </summary>
        public static readonly DependencyProperty GableTypeProperty;

        /// <summary>
        /// Default construcor
        /// </summary>
        public CtHouseLayoutFormAbstract() {
        }

        /// <summary>
        /// Static constructor -> creates the dependency property
        /// </summary>
        static CtHouseLayoutFormAbstract() {
            // GableType defaults to 0, which matches no gable index, so a fresh control shows none
            // of its gables until a type of 1 or more is set.
            GableTypeProperty = DependencyProperty.Register("GableType", typeof(int), typeof(CtHouseLayoutFormAbstract), new FrameworkPropertyMetadata(0, new PropertyChangedCallback(OnGableTypeChanged)));
        }
        #endregion

        #region gable methods

        /// <summary>
        /// Method OnGableTypeChanged
        /// </summary>
        /// <param name="source">DependenyObject</param>
        /// <param name="e">DependenyPropertyChangedEventHandler args</param>
        private static void OnGableTypeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e) {
            // The callback only fires for instances of this class, so the cast cannot fail; a new
            // value re-runs SetGableType so the visible gable follows the property.
            if (source != null) {
                CtHouseLayoutFormAbstract layForm = (CtHouseLayoutFormAbstract)source;
                layForm.SetGableType((int)e.NewValue);
            }
        }

        /// <summary>
        /// Method GetGables
        /// </summary>
        /// <returns>Polyline -> gables</returns>
        public virtual Polyline[] GetGables() { return new Polyline[] { }; }

        /// <summary>
        /// Method SetGableType
        /// </summary>
        /// <param name="gableType">Gable type</param>
        public void SetGableType(int gableType) {
            //=> shows only the gable of the given gableType
            Polyline[] gables = GetGables();
            // Gable types are 1-based and array indices 0-based: type 1 shows gables[0], type 2
            // shows gables[1]. Type 0, or any type above the array length, hides every gable.
            for (int i = 0; i < gables.Length; i++) {
                gables[i].Visibility = (gableType == i + 1) ? Visibility.Visible : Visibility.Hidden;
            }
        }
        #endregion

        #region wall methods

        /// <summary>
        /// Method MarkGable
        /// </summary>
        /// <param name="isMarked">Marked true</param>
        public void MarkGable(bool isMarked) {
            // Each gable is first either highlighted or reset, so calling this again with false
            // clears a highlight left by an earlier call.
            Polyline[] gables = GetGables();
            for (int i = 0; i < gables.Length; i++) {
                // Only the gable matching this control's own GableType is highlighted; every other
                // gable falls through to the grey, effect-free branch.
                if ((GableType == i + 1) && isMarked) {
                    DropShadowEffect effect = new DropShadowEffect();
                    effect.Color = CustomColors.InputFinished.Color;
                    // A depth of zero with a blur keeps the shadow centred, so it reads as a glow
                    // around the line rather than an offset shadow.
                    effect.ShadowDepth = 0;
                    effect.BlurRadius = 10;
                    gables[i].Effect = effect;
                    gables[i].Stroke = CustomColors.InputFinished;
                } else {
                    gables[i].Effect = null;
                    gables[i].Stroke = Brushes.LightGray;
                }
            }
        }

        /// <summary>
        /// Method GetHouseLayoutFormType
        /// </summary>
        /// <returns>HouseLayoutTypes</returns>
        public virtual HouseLayoutTypes GetHouseLayoutFormType() { return HouseLayoutTypes.None; }

        /// <summary>
        /// Method GetWalls
        /// </summary>
        /// <returns>CtWall</returns>
        public virtual CtWall[] GetWalls() { return new CtWall[] { }; }

        /// <summary>
        /// Method GetWallsByNormalizedPointOfCompass
        /// </summary>
        /// <param name="pointOfCompass">Point of compass</param>
        /// <returns>CtWall</returns>
        public virtual CtWall[] GetWallsByNormalizedPointOfCompass(PointsOfCompass pointOfCompass) { return new CtWall[] { }; }

        /// <summary>
        /// Method GetWallsByPointOfCompass
        /// </summary>
        /// <param name="normalizedCompassRoseAngle">Point of compass normalized</param>
        /// <param name="pointOfCompass">Point of compass</param>
        /// <returns>CtWall</returns>
        public CtWall[] GetWallsByPointOfCompass(PointsOfCompass normalizedCompassRoseAngle, PointsOfCompass pointOfCompass) {
            // The rotated angle is cast straight back to the enum, so the enum values have to be
            // the angles in degrees for the lookup to hit a defined member.
            return GetWallsByNormalizedPointOfCompass((PointsOfCompass)(int)GetRotationFactor(normalizedCompassRoseAngle, pointOfCompass));
        }

        /// <summary>
        /// Method GetRotationFactor -> Get rotated direction factor
        /// </summary>
        /// <param name="normalizedCompassRoseAngle">Normalized compass rose angle</param>
        /// <param name="pointOfCompass">Point Of Compass</param>
        /// <returns></returns>
        public static double GetRotationFactor(PointsOfCompass normalizedCompassRoseAngle, PointsOfCompass pointOfCompass) {
            // East and West receive an extra half turn before the sum. For example, with East as
            // 90, a normalized East and a pointOfCompass of 0 give (180 + 0 + 90) % 360 = 270.
            double factor = ((normalizedCompassRoseAngle == PointsOfCompass.East || normalizedCompassRoseAngle == PointsOfCompass.West) ? 180 : 0);
            // The modulo keeps the result within 0 to 359 for non-negative enum values, so a sum
            // of 360 wraps to 0.
            factor = (factor + ((int)pointOfCompass + (int)normalizedCompassRoseAngle)) % 360;
            return factor;
        }

        /// <summary>
        /// Method GetMarkedWalls
        /// </summary>
        /// <returns>Marked walls</returns>
        public CtWall[] GetMarkedWalls() {
            // Walls are counted first so the result array is sized exactly. GetWalls is called
            // twice, so both passes rely on it returning the same walls in the same order.
            int wallNums = 0;
            foreach (CtWall wW in GetWalls()) {
                wallNums += (wW.WallIsGlowing) ? 1 : 0;
            }
            CtWall[] output = new CtWall[wallNums];
            int count = 0;
            foreach (CtWall wW in GetWalls()) {
                if (wW.WallIsGlowing) {
                    output[count++] = wW;
                }
            }
            return output;
        }

        /// <summary>
        /// Method GetGableWalls
        /// </summary>
        /// <param name="roofStyle">Roof style</param>
        /// <returns>Gable walls</returns>
        public virtual CtWall[] GetGableWalls(RoofStyles roofStyle) { return new CtWall[] { }; }

        /// <summary>
        /// Marks wall with given id
        /// </summary>
        /// <param name="wallId">Wall id</param>
        /// <param name="isMarked">Marked true</param>
        public void MarkWall(int wallId, bool isMarked) {
            CtWall[] walls = GetWalls();
            // An id outside the walls array is ignored without an error, so callers can pass ids
            // belonging to another layout shape.
            if (wallId >= 0 && wallId < walls.Length) {
                walls[wallId].WallIsGlowing = isMarked;
            }
        }

        /// <summary>
        /// Marks all walls
        /// </summary>
        /// <param name="isMarked">Marked true</param>
        public void MarkAllWalls(bool isMarked) {
            foreach (CtWall wall in GetWalls()) {
                wall.WallIsGlowing = isMarked;
            }
        }

        #endregion

        #region input methods

        /// <summary>
        /// Checks the data for the calculator
        /// </summary>
        /// <param name="wallNums">Wall numbers</param>
        /// <param name="wallDimensions">Wall dimensions</param>
        /// <param name="wallThickness">Wall thickness</param>
        /// <param name="floorCount">Floor count</param>
        /// <param name="floorHeight">Floor height</param>
        /// <param name="jambWallHeight">Jamb wall height</param>
        /// <param name="considerCrawlSpace">Crawlspace considered</param>
        /// <param name="roofPitch">Roof pitch</param>
        /// <param name="roofStyle">Roof style</param>
        /// <param name="gableType">Gable type</param>
        /// <param name="dormerLengths">Dormer lengths</param>
        /// <param name="dormerNumbers">Dormer numbers</param>
        /// <returns>Data check -> true if valid</returns>
        public bool CheckCalculatorInputData(int wallNums, double[] wallDimensions, double wallThickness, int floorCount, double floorHeight, double jambWallHeight, bool considerCrawlSpace, double roofPitch, RoofStyles roofStyle, GableTypes gableType, double[] dormerLengths, int[] dormerNumbers) {
            // A gable type is required for every roof except a flat roof. Only wall dimensions are
            // checked here; the other parameters are accepted as given.
            if (wallDimensions == null || wallDimensions.Length < wallNums || (gableType == GableTypes.None && roofStyle != RoofStyles.FlatRoof)) {
                return false;
            }
            // Every entry is checked, including entries beyond wallNums, and zero lengths pass
            // because only negative values are rejected.
            foreach (double d in wallDimensions) {
                if (d < 0) return false;
            }
            return true;
        }

        #endregion

        #region calculation methods

        /// <summary>
        /// Method CalculateLayoutArea
        /// </summary>
        /// <param name="wallDimensions">Wall dimensions</param>
        /// <param name="wallThickness">Wall thickness</param>
        /// <returns>Layout area</returns>
        public virtual double CalculateLayoutArea(double[] wallDimensions, double wallThickness) { return 0.0; }

        /// <summary>
        /// Method CalculateGeometry
        /// </summary>
        /// <param name="wallDimensions">Wall dimensions</param>
        /// <param name="wallThickness">Wall thickness</param>
        /// <param name="floorCount">Floor count</param>
        /// <param name="floorHeight">Floor height</param>
        /// <param name="jambWallHeight">Jamb wall height</param>
        /// <param name="considerCrawlSpace">Crawlspace considered</param>
        /// <param name="roofPitch">Roof pitch</param>
        /// <param name="roofStyle">Roof style</param>
        /// <param name="gableType">Gable type</param>
        /// <param name="dormerLengths">Dormer lengths</param>
        /// <param name="dormerNumbers">Dormer numbers</param>
        /// <returns>Geometry calculator</returns>
        public virtual GeometryCalculator CalculateGeometry(double[] wallDimensions, double wallThickness, int floorCount, double floorHeight, double jambWallHeight, bool considerCrawlSpace, double roofPitch, RoofStyles roofStyle, GableTypes gableType, double[] dormerLengths, int[] dormerNumbers) { return null; }

        /// <summary>
        /// Method CalculateDependendWalls
        /// </summary>
        /// <param name="wallId">Wall id</param>
        /// <param name="wallDimensions">Wall dimensions</param>
        /// <returns></returns>
        public virtual double[] CalculateDependendWalls(int wallId, double[] wallDimensions) { return wallDimensions; }


        /// <summary>
        /// Method CalculateDependendWall
        /// </summary>
        /// <param name="dimensions">Wall dimensions</param>
        /// <param name="wallId">Wall id</param>
        /// <param name="wallIds">Wall IDs</param>
        /// <param name="operators">Operators</param>
        protected void CalculateDependendWall(double[] dimensions, int wallId, int[] wallIds, string operators) {
            // A negative target is clamped to zero first, so that if the dependency cannot be
            // worked out below, the stored value is at least zero.
            dimensions[wallId] = (dimensions[wallId] < 0) ? 0 : dimensions[wallId];
            //if a dimension is zero then the value is undefined
            //and has to be checked separately
            for (int i = 0; i < wallIds.Length; i++) {
                // If any source wall is zero or negative the target is left as clamped, since an
                // undefined input would give a wrong result.
                if (dimensions[wallIds[i]] <= 0) {
                    return;
                }
            }
            // operators[i - 1] joins wallIds[i - 1] and wallIds[i], so operators needs at least
            // wallIds.Length - 1 characters. Any character other than + or - skips that wall. For
            // example, with walls {5, 2, 1} and "-+", the result is 5 - 2 + 1 = 4.
            double newValue = dimensions[wallIds[0]];
            for (int i = 1; i < wallIds.Length; i++) {
                if (operators[i - 1] == '+') {
                    newValue += dimensions[wallIds[i]];
                }
                if (operators[i - 1] == '-') {
                    newValue -= dimensions[wallIds[i]];
                }
            }
            // A negative result is discarded and the clamped previous value is kept, so a wall
            // length never becomes negative.
            dimensions[wallId] = (newValue < 0) ? dimensions[wallId] : newValue;
        }

        /// <summary>
        /// Method CalculateHalfPyramidYSize
        /// </summary>
        /// <param name="xSize">X size</param>
        /// <param name="maxYSize">Y Max size</param>
        /// <returns>Half pyramid y size</returns>
        protected static double CalculateHalfPyramidYSize(double xSize, double maxYSize) {
            // The y size is half the x size, capped at maxYSize. For example, x = 10 with a
            // maximum of 4 gives 4, while x = 6 gives 3.
            double ySize = xSize / 2.0;
            if (ySize > maxYSize) {
                ySize = maxYSize;
            }
            return ySize;
        }

        /// <summary>
        /// Method CreateDormerInfoList
        /// </summary>
        /// <param name="dormerLengths">Dormer lengths</param>
        /// <param name="dormerNumbers">Dormer numbers</param>
        /// <param name="dormerHeight">Dormer height</param>
        /// <param name="roofPitch">Roof pitch</param>
        /// <param name="shapeWallIndices">Shape wall indices</param>
        /// <returns>Dormer informations</returns>
        protected static List<DormerInfo> CreateDormerInfoList(double[] dormerLengths, int[] dormerNumbers, double dormerHeight, double roofPitch, int[] shapeWallIndices) {
            if (dormerLengths == null) {
                return null;
            }
            List<DormerInfo> dormerInfos = new List<DormerInfo>();
            // i is the position of the wall within the shape and is passed to DormerInfo, while
            // the entry at that position picks the dormer slot. A negative entry marks a shape
            // wall that carries no dormers.
            for (int i = 0; i < shapeWallIndices.Length; i++) {
                if (shapeWallIndices[i] >= 0 && dormerLengths[shapeWallIndices[i]] > 0) {
                    dormerInfos.Add(new DormerInfo(dormerLengths[shapeWallIndices[i]], dormerHeight, roofPitch, dormerNumbers[shapeWallIndices[i]], i));
                }
            }
            // An empty result is turned into null, so callers have to treat null as "no dormers"
            // rather than expect an empty list.
            if (dormerInfos.Count == 0) {
                dormerInfos = null;
            }
            return dormerInfos;
        }

        /// <summary>
        /// Method DormersExist
        /// </summary>
        /// <param name="dormerLengths">Dormer lengths</param>
        /// <param name="dormerNumbers">Dormer numbers</param>
        /// <returns>Dormer exist</returns>
        protected static bool DormersExist(double[] dormerLengths, int[] dormerNumbers) {
            if (dormerLengths == null) {
                return false;
            }
            // Dormer data always has four slots, one per side. dormerNumbers is only read when
            // dormerLengths is not null, and it must then also be non-null.
            if (dormerLengths.Length != 4 || dormerNumbers.Length != 4) {
                throw new ArgumentOutOfRangeException("Invalid dormer data");
            }
            // A side counts as having dormers only when both its length and its count are
            // positive.
            if (((dormerLengths[0] > 0) && (dormerNumbers[0] > 0)) ||
                ((dormerLengths[1] > 0) && (dormerNumbers[1] > 0)) ||
                ((dormerLengths[2] > 0) && (dormerNumbers[2] > 0)) ||
                ((dormerLengths[3] > 0) && (dormerNumbers[3] > 0))) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Method CreateWallDependentDormers
        /// </summary>
        /// <param name="dormerLengths">Dormer lengths</param>
        /// <param name="dormerNumbers">Dormer numbers</param>
        /// <param name="wallIndices">Wall indices</param>
        /// <param name="wallNum">Wall numbers</param>
        /// <param name="wallDepDormerLengths">Wall dependend dormer lengths</param>
        /// <param name="wallDepDormerNumbers">Wall dependend dormer numbers</param>
        protected static void CreateWallDependentDormers(double[] dormerLengths, int[] dormerNumbers, int[] wallIndices, int wallNum, out double[] wallDepDormerLengths, out int[] wallDepDormerNumbers) {
            double totalLengths = 0;
            foreach (double length in dormerLengths) {
                totalLengths += length;
            }
            int totalNumbers = 0;
            foreach (int number in dormerNumbers) {
                totalNumbers += number;
            }
            wallDepDormerLengths = new double[wallNum];
            wallDepDormerNumbers = new int[wallNum];
            int i = 0;
            if (totalLengths > 0 && totalNumbers > 0) {
                int equivalents = wallIndices.Length;
                // Dormers are pooled and spread evenly across wallIndices. For example, 7 dormers
                // over 3 walls gives 2 each, and the remaining 1 goes to the first wall, for 3, 2,
                // 2.
                int eqAvg = totalNumbers / equivalents;
                int restNumbers = totalNumbers;
                if (eqAvg > 0) {
                    i = 0;
                    for (; i < equivalents; i++) {
                        wallDepDormerNumbers[wallIndices[i]] = eqAvg;
                        restNumbers -= eqAvg;
                    }
                }
                // After the even share, i equals equivalents, so leftovers start again from the
                // first wall. If the average is 0, i is still 0 and leftovers go to the first
                // walls in order.
                while (restNumbers-- > 0) {
                    if (i == equivalents) {
                        i = 0;
                    }
                    wallDepDormerNumbers[wallIndices[i++]]++;
                }
                // Every dormer gets the same average length. For example, total length 6 over 3
                // dormers means a wall with 2 dormers gets 4. Walls not listed in wallIndices stay
                // at zero.
                for (i = 0; i < wallDepDormerNumbers.Length; i++) {
                    wallDepDormerLengths[i] = wallDepDormerNumbers[i] * (totalLengths / totalNumbers);
                }
            }
        }
        #endregion

        #region events/handler

        /// <summary>
        /// Method OnWallMouseDown
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">MouseButtonEventArgs</param>
        public void OnWallMouseDown(object sender, MouseButtonEventArgs e) {
            // The handler is copied to a local first, so it cannot become null between the check
            // and the call.
            MouseButtonEventHandler handler = m_wallMouseDown;
            if (handler != null) {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Event WallMouseDown
        /// </summary>
        public event MouseButtonEventHandler WallMouseDown {
            add {
                MouseButtonEventHandler handler = m_wallMouseDown;
                MouseButtonEventHandler wallMouseDown;
                // A lock-free compare-and-swap loop: if another thread changes the handler list at
                // the same time, the loop retries until its combined delegate is stored.
                do {
                    wallMouseDown = handler;
                    var newHandler = (MouseButtonEventHandler)Delegate.Combine(wallMouseDown, value);
                    handler = System.Threading.Interlocked.CompareExchange<MouseButtonEventHandler>(ref m_wallMouseDown, newHandler, wallMouseDown);
                } while (handler != wallMouseDown);
            }
            remove {
                MouseButtonEventHandler handler = m_wallMouseDown;
                MouseButtonEventHandler wallMouseDown;
                do {
                    wallMouseDown = handler;
                    var newHandler = (MouseButtonEventHandler)Delegate.Remove(wallMouseDown, value);
                    handler = System.Threading.Interlocked.CompareExchange<MouseButtonEventHandler>(ref m_wallMouseDown, newHandler, wallMouseDown);
                } while (handler != wallMouseDown);
            }
        }

        /// <summary>
        /// Method Wall_MouseDown
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">MouseButton</param>
        protected void Wall_MouseDown(object sender, MouseButtonEventArgs e) {
            // The event is raised only when the sender is one of this layout's own walls; clicks
            // from any other element are ignored.
            foreach (CtWall wall in GetWalls()) {
                if (sender == wall) {
                    OnWallMouseDown(sender, e);
                    break;
                }
            }
        }
        #endregion

        #region properties

        /// <summary>
        /// Property GableType
        /// </summary>
        public int GableType {
            get {
                return (int)GetValue(GableTypeProperty);
            }
            set {
                SetValue(GableTypeProperty, value);
            }
        }
        #endregion
    }
}
