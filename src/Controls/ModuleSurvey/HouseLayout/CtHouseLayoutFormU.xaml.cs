/*
 * Describes a U-shaped house layout with eight walls and turns its wall lengths into solid shapes
 * for floor-area and volume figures. The instance methods map walls to compass directions and
 * gable roles, and recompute dependent wall lengths after one length is edited.
 * CalculateLayoutArea goes through CalculateGeometry, which validates its input and then calls the
 * static CalculateGeometryData. CalculateGeometryData first sets the static
 * AbstractShape.NettoValue from the wall thickness, so every geometry call shares that state. It
 * then builds loft shapes according to roof style and gable type, five storey-high body cuboids,
 * and a base combiner that wraps the body.
 */
namespace Prideno.Source.Controls.ModuleSurvey.HouseLayout {
    /// <summary>
    /// Interaktionslogik für CtHouseLayoutFormU.xaml
    /// </summary>
    using Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator;

    public partial class CtHouseLayoutFormU : CtHouseLayoutFormAbstract {
        public CtHouseLayoutFormU() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Returns the two gable polylines, gable A first and gable B second.
        /// </summary>
        public override System.Windows.Shapes.Polyline[] GetGables() {
            return new System.Windows.Shapes.Polyline[] { this.plGableA, this.plGableB };
        }

        /// <summary>
        /// Identifies this control as the U form. The same enum value also appears at the start of
        /// the label built by CalculateGeometryData.
        /// </summary>
        public override HouseLayoutTypes GetHouseLayoutFormType() {
            return HouseLayoutTypes.FormU;
        }

        /// <summary>
        /// This is static so that the static CalculateGeometryData can use it. The count of 8 is
        /// the minimum length of a wall-dimension array and is passed on to dormer creation.
        /// </summary>
        public static int GetWallsNum() {
            return 8;
        }

        /// <summary>
        /// The walls are returned in the order 0, 7, 2, 6, 3, 5, 1, 4, not in index order, so a
        /// caller that reads by array position gets this sequence.
        /// </summary>
        public override CtWall[] GetWalls() {
            return new CtWall[] { this.wallId00, this.wallId07, this.wallId02, this.wallId06, this.wallId03, this.wallId05, this.wallId01, this.wallId04 };
        }

        /// <summary>
        /// Each of the eight walls falls under exactly one direction. North has wall 0, South has
        /// walls 1, 2 and 3, West has 4 and 6, and East has 5 and 7. Any other value returns an
        /// empty array, not null.
        /// </summary>
        public override CtWall[] GetWallsByNormalizedPointOfCompass(PointsOfCompass pointOfCompass) {
            switch (pointOfCompass) {
                case PointsOfCompass.North:
                    return new CtWall[] { this.wallId00 };
                case PointsOfCompass.South:
                    return new CtWall[] { this.wallId01, this.wallId02, this.wallId03 };
                case PointsOfCompass.West:
                    return new CtWall[] { this.wallId04, this.wallId06 };
                case PointsOfCompass.East:
                    return new CtWall[] { this.wallId05, this.wallId07 };
                default:
                    return new CtWall[0];
            }
        }

        /// <summary>
        /// Roof styles None, FlatRoof and HipRoof have no gable walls. For every other style, the
        /// set depends only on GableType, which is an int compared against the enum values.
        /// </summary>
        public override CtWall[] GetGableWalls(RoofStyles roofStyle) {
            switch (roofStyle) {
                case RoofStyles.None:
                case RoofStyles.FlatRoof:
                case RoofStyles.HipRoof:
                    return new CtWall[0];
            }

            // Both branches return the same sets. Gable type A gives the side walls 5, 7, 4 and 6,
            // gable type B gives walls 1 and 2, and any other gable type gives an empty array.
            if (roofStyle == RoofStyles.FlatRoofTilted) {
                switch (this.GableType) {
                    case (int)GableTypes.GableTypeA:
                        return new CtWall[] { this.wallId05, this.wallId07, this.wallId04, this.wallId06 };
                    case (int)GableTypes.GableTypeB:
                        return new CtWall[] { this.wallId01, this.wallId02 };
                    default:
                        return new CtWall[0];
                }
            } else {
                switch (this.GableType) {
                    case (int)GableTypes.GableTypeA:
                        return new CtWall[] { this.wallId05, this.wallId07, this.wallId04, this.wallId06 };
                    case (int)GableTypes.GableTypeB:
                        return new CtWall[] { this.wallId01, this.wallId02 };
                    default:
                        return new CtWall[0];
                }
            }
        }

        /// <summary>
        /// Works on a clone, so the caller's array is never changed. The calls write into one
        /// shared array and run in sequence, so each later call sees the lengths set by the earlier
        /// ones. For example, editing wall 0 recomputes wall 2, then wall 4, then wall 6, each from
        /// the listed walls and sign string. Wall ids 6, 7 and any other id return an unchanged
        /// copy. A null input throws when Clone is called on it.
        /// </summary>
        public override double[] CalculateDependendWalls(int wallId, double[] wallDimensions) {
            double[] wallDims = (double[])wallDimensions.Clone();
            switch (wallId) {
                case 0:
                    CalculateDependendWall(wallDims, 2, new int[] { 0, 4, 6 }, "--");
                    CalculateDependendWall(wallDims, 4, new int[] { 0, 6, 2 }, "--");
                    CalculateDependendWall(wallDims, 6, new int[] { 0, 4, 2 }, "--");
                    break;
                case 1:
                    CalculateDependendWall(wallDims, 7, new int[] { 1, 3, 5 }, "-+");
                    CalculateDependendWall(wallDims, 5, new int[] { 7, 3, 1 }, "+-");
                    CalculateDependendWall(wallDims, 3, new int[] { 1, 7, 5 }, "-+");
                    break;
                case 2:
                    CalculateDependendWall(wallDims, 0, new int[] { 6, 4, 2 }, "++");
                    CalculateDependendWall(wallDims, 4, new int[] { 0, 6, 2 }, "--");
                    CalculateDependendWall(wallDims, 6, new int[] { 0, 4, 2 }, "--");
                    break;
                case 3:
                    CalculateDependendWall(wallDims, 1, new int[] { 7, 3, 5 }, "+-");
                    CalculateDependendWall(wallDims, 5, new int[] { 7, 3, 1 }, "+-");
                    CalculateDependendWall(wallDims, 7, new int[] { 1, 3, 5 }, "-+");
                    break;
                case 4:
                    CalculateDependendWall(wallDims, 0, new int[] { 6, 4, 2 }, "++");
                    CalculateDependendWall(wallDims, 2, new int[] { 0, 4, 6 }, "--");
                    CalculateDependendWall(wallDims, 6, new int[] { 0, 4, 2 }, "--");
                    break;
                case 5:
                    CalculateDependendWall(wallDims, 1, new int[] { 7, 3, 5 }, "+-");
                    CalculateDependendWall(wallDims, 3, new int[] { 1, 7, 5 }, "-+");
                    CalculateDependendWall(wallDims, 7, new int[] { 1, 3, 5 }, "-+");
                    break;
            }
            return wallDims;
        }

        public override double CalculateLayoutArea(double[] wallDimensions, double wallThickness) {
            try {
                // Asks for one storey with a flat roof, zero heights and no dormers, and returns
                // only the net floor area of the result. Any exception is logged before being
                // thrown again.
                return CalculateGeometry(wallDimensions, wallThickness, 1, 0.0, 0.0, false, 0.0, RoofStyles.FlatRoof, GableTypes.None, null, null).areaFloorNetto;
            }
            catch (global::System.Exception ex) {
                Prideno.Source.Utility.Misc.LogX.LogError(ex);
                throw ex;
            }
        }

        /// <summary>
        /// If CheckCalculatorInputData rejects the input, an empty GeometryCalculator is returned
        /// instead of an exception.
        /// </summary>
        public override Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.GeometryCalculator CalculateGeometry(global::System.Double[] wallDimensions, global::System.Double wallThickness, global::System.Int32 floorCount, global::System.Double floorHeight, global::System.Double jambWallHeight, global::System.Boolean considerCrawlSpace, global::System.Double roofPitch, RoofStyles roofStyle, GableTypes gableType, global::System.Double[] dormerLengths, global::System.Int32[] dormerNumbers) {
            if (!CheckCalculatorInputData(GetWallsNum(), wallDimensions, wallThickness, floorCount, floorHeight, jambWallHeight, considerCrawlSpace, roofPitch, roofStyle, gableType, dormerLengths, dormerNumbers)) {
                return new GeometryCalculator(); //return an empty object
            }
            return CalculateGeometryData(wallDimensions, wallThickness, floorCount, floorHeight, jambWallHeight, considerCrawlSpace, roofPitch, roofStyle, gableType, dormerLengths, dormerNumbers);
        }

        /// <summary>
        /// This static method does the actual build and can be called without an instance. It does
        /// not run the input checks that CalculateGeometry performs.
        /// </summary>
        public static Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.GeometryCalculator CalculateGeometryData(global::System.Double[] wallDimensions, global::System.Double wallThickness, global::System.Int32 floorCount, global::System.Double floorHeight, global::System.Double jambWallHeight, global::System.Boolean considerCrawlSpace, global::System.Double roofPitch, RoofStyles roofStyle, GableTypes gableType, global::System.Double[] dormerLengths, global::System.Int32[] dormerNumbers) {
            // The thickness is divided by 100, so 36.5 becomes 0.365. This static value is set
            // before the length check, so it changes even when an empty result is returned.
            AbstractShape.NettoValue = wallThickness / 100.0;
            // A null array, or one with fewer than 8 lengths, yields an empty result. Arrays
            // longer than 8 are accepted, and only indices 0 to 7 are read.
            if ((wallDimensions == null) || (wallDimensions.Length < GetWallsNum())) {
                return new GeometryCalculator(); //return an empty object
            }
            // This is the same array reference, not a copy. The code below only reads from it.
            double[] wallDims = wallDimensions;
            // Only the loft combiner receives the considerCrawlSpace flag.
            ShapeCombiner loftShapes = new ShapeCombiner("loftShapes", considerCrawlSpace);
            ShapeCombiner bodyShapes = new ShapeCombiner("bodyShapes");
            ShapeCombiner baseShapes = new ShapeCombiner("baseShapes");
            // Dropping the dormer lengths here makes every roof branch skip its dormer creation.
            // The dormer numbers are left as they are.
            if (!DormersExist(dormerLengths, dormerNumbers)) {
                dormerLengths = null;
            }
            // A flat roof forces these values, so its result label always reads GableTypeA
            // whatever gable type was passed in.
            if (roofStyle == RoofStyles.FlatRoof) {
                //---- override invalid parameters -----
                jambWallHeight = 0.0;
                roofPitch = 0.0;
                gableType = GableTypes.GableTypeA;
                dormerLengths = null;
            }
            // seg1 and seg2 describe the leg on the wall 3 and wall 2 side, and seg3 and seg4 the
            // leg on the wall 5 and wall 6 side.
            SideProperty seg1 = new SideProperty(wallDims[3], new SideAttr(3), new SideAttr(1));
            SideProperty seg2 = new SideProperty(wallDims[2], new SideAttr(2, false), new SideAttr(0, false));
            SideProperty seg3 = new SideProperty(wallDims[5], new SideAttr(7), new SideAttr(5));
            SideProperty seg4 = new SideProperty(wallDims[6], new SideAttr(6, false), new SideAttr(0, false));
            // After the swap, seg1 is never longer than seg3, and each width segment stays paired
            // with its leg. For example, with wall 3 = 6 and wall 5 = 4, seg1 takes length 4 from
            // wall 5 and seg3 takes length 6.
            if (wallDims[3] > wallDims[5]) {
                SideProperty tmp = seg1;
                seg1 = seg3;
                seg3 = tmp;
                tmp = seg2;
                seg2 = seg4;
                seg4 = tmp;
            }

            // The free height left for dormers: floorHeight minus the jamb height plus NettoValue,
            // computed by DiffOrZero. It feeds every CreateDormerInfoList call below.
            double innerSpace = AbstractShape.DiffOrZero(floorHeight, jambWallHeight + AbstractShape.NettoValue);
            // Five cuboids of jamb-wall height on the same footprints as the body cuboids further
            // down. They are the wall-2 leg, the middle parts behind walls 2, 4 and 6 with depths
            // wallDims[1] − wallDims[3] and wallDims[7] − wallDims[5], and the wall-6 leg. They
            // join the loft only inside the roof branches.
            ShapeCombiner jambWallShapes = new ShapeCombiner("jambWallShapes").add(new ShapeCuboid(new SideProperty(wallDims[2], new SideAttr(2), new SideAttr(0, false)), new SideProperty(wallDims[3], new SideAttr(1), new SideAttr(3)), jambWallHeight) { xT = 1 })
                .add(new ShapeCuboid(new SideProperty(wallDims[2], new SideAttr(2, false), new SideAttr(0)), new SideProperty(wallDims[1] - wallDims[3], new SideAttr(1), new SideAttr(7, false)), jambWallHeight) { xT = 1 })
                .add(new ShapeCuboid(new SideProperty(wallDims[4], new SideAttr(4), new SideAttr(0)), new SideProperty(wallDims[1] - wallDims[3], new SideAttr(1, false), new SideAttr(7, false)), jambWallHeight) { xT = 1 })
                .add(new ShapeCuboid(new SideProperty(wallDims[6], new SideAttr(6, false), new SideAttr(0)), new SideProperty(wallDims[7] - wallDims[5], new SideAttr(1, false), new SideAttr(7)), jambWallHeight) { xT = 1 })
                .add(new ShapeCuboid(new SideProperty(wallDims[6], new SideAttr(6), new SideAttr(0, false)), new SideProperty(wallDims[5], new SideAttr(5), new SideAttr(7)), jambWallHeight) { xT = 1 });
            // Each supported roof style accepts only certain gable types. Any other combination
            // throws ArgumentOutOfRangeException.
            switch (roofStyle) {
                case RoofStyles.CoupleCloseRoof: {
                        // The couple-close roof with gable type A builds a main quoin across half
                        // of wall 1 at roofPitch. Its height then sets a second pitch, alpha, used
                        // by the opposite quoin and by both leg quoins.
                        if (gableType == GableTypes.GableTypeA) {
                            //---- create dependend wall related dormers -----
                            if (dormerLengths != null) {
                                double[] newDormerLengths; int[] newDormerNumbers;
                                // Dormer walls are 0 and seg4's first index, which is wall 6 or
                                // wall 2 depending on the swap above.
                                CreateWallDependentDormers(dormerLengths, dormerNumbers, new int[] { 0, seg4.Index1.Index }, GetWallsNum(), out newDormerLengths, out newDormerNumbers);
                                dormerLengths = newDormerLengths; dormerNumbers = newDormerNumbers;
                            }
                            ShapeQuoin quoin1 = new ShapeQuoin(new SideProperty(wallDims[1] / 2.0, new SideAttr(1), new SideAttr(7)), new SideProperty(wallDims[0], new SideAttr(0, false), new SideAttr(4, false)), roofPitch, CreateDormerInfoList(dormerLengths, dormerNumbers, innerSpace, roofPitch, new int[] { 7, 0, 1, -1 })) { xB = 1 };
                            // DeltaZ is jamb height plus quoin height minus floorHeight. For
                            // example, jamb 1.0, quoin height 3.0 and floor height 2.5 give 1.5.
                            // Every later quoin in this branch copies this offset or uses none.
                            quoin1.DeltaZ = jambWallHeight + quoin1.Z - floorHeight;
                            // alpha comes from the horizontal run (half of wall 1 plus the longer
                            // leg seg3) and the height of quoin1.
                            double alpha = ShapeQuoin.getAlpha(wallDims[1] / 2.0 + seg3.Length, quoin1.Z);
                            ShapeCombiner qkb1 = loftShapes.add(jambWallShapes).add(quoin1);
                            ShapeQuoin quoin2 = new ShapeQuoin(new SideProperty(wallDims[1] / 2.0, new SideAttr(1), new SideAttr(7)), new SideProperty(wallDims[0], new SideAttr(4, false), new SideAttr(0, false)), alpha) { xB = 1, DeltaZ = quoin1.DeltaZ };
                            ShapeCombiner qkb3 = qkb1.add(quoin2);

                            ShapeQuoin qkb4 = new ShapeQuoin(seg3, seg4, alpha, CreateDormerInfoList(dormerLengths, dormerNumbers, innerSpace, alpha, new int[] { seg3.Index2.Index, seg4.Index1.Index, seg3.Index1.Index, -1 })) { xB = 1 };
                            ShapeCombiner qkb5 = qkb3.add(qkb4);
                            ShapeQuoin qkb6 = new ShapeQuoin(seg1, seg2, alpha) { xB = 1 };
                            // These three cuboids sit over walls 6, 4 and 2, each half of wall 1
                            // deep. Each is quoin1.Z − quoin2.Z high, filling the height
                            // difference left by the two different pitches.
                            ShapeCombiner qkb7 = qkb5.add(qkb6).add(new ShapeCuboid(new SideProperty(wallDims[6], new SideAttr(0, false), new SideAttr(6, false)), new SideProperty(wallDims[1] / 2.0, new SideAttr(1, false), new SideAttr(7)), quoin1.Z - quoin2.Z) { xT = 1, xB = 1 });
                            ShapeCombiner qkb8 = qkb7.add(new ShapeCuboid(new SideProperty(wallDims[4], new SideAttr(0, false), new SideAttr(4)), new SideProperty(wallDims[1] / 2.0, new SideAttr(1, false), new SideAttr(7, false)), quoin1.Z - quoin2.Z) { xT = 1, xB = 1 });
                            ShapeCombiner me1 = qkb8.add(new ShapeCuboid(new SideProperty(wallDims[2], new SideAttr(0, false), new SideAttr(2, false)), new SideProperty(wallDims[1] / 2.0, new SideAttr(1), new SideAttr(7, false)), quoin1.Z - quoin2.Z) { xT = 1, xB = 1 });
                            // The shorter leg gets a cuboid of height qkb4.Z − qkb6.Z. seg2's
                            // first attribute is rebuilt with the flag set to true.
                            me1.add(new ShapeCuboid(new SideProperty(seg2.Length, new SideAttr(seg2.Index1.Index, true), seg2.Index2), seg1, qkb4.Z - qkb6.Z) { xT = 1, xB = 1 });
                            // This break leaves the roof switch, so the body shapes are still
                            // built after it.
                            break;
                        } else if (gableType == GableTypes.GableTypeB) {
                            //---- create dependend wall related dormers -----
                            if (dormerLengths != null) {
                                double[] newDormerLengths; int[] newDormerNumbers;
                                // With gable type B on a couple-close roof, dormers are tied to
                                // walls 0, 7 and 1.
                                CreateWallDependentDormers(dormerLengths, dormerNumbers, new int[] { 0, 7, 1 }, GetWallsNum(), out newDormerLengths, out newDormerNumbers);
                                dormerLengths = newDormerLengths; dormerNumbers = newDormerNumbers;
                            }
                            // A triboid over the middle section (wall 1 minus wall 3, by wall 4)
                            // forms the main roof at roofPitch. Its height sets the offset for all
                            // the shapes that follow.
                            ShapeTriboid shapeTriboid = new ShapeTriboid(new SideProperty(wallDims[1] - wallDims[3], new SideAttr(1, false), new SideAttr(7, false)), new SideProperty(wallDims[4], new SideAttr(0, false), new SideAttr(4, false)), roofPitch, CreateDormerInfoList(dormerLengths, dormerNumbers, innerSpace, roofPitch, new int[] { -1, 0, -1, 4 })) { xB = 1 };
                            shapeTriboid.DeltaZ = jambWallHeight + shapeTriboid.Z - floorHeight;
                            // alpha1 and alpha2 are the pitches over half the widths of legs 6 and
                            // 2, chosen so the leg roofs reach the same height as the main
                            // triboid.
                            double alpha1 = ShapeQuoin.getAlpha(wallDims[6] / 2.0, shapeTriboid.Z);
                            double alpha2 = ShapeQuoin.getAlpha(wallDims[2] / 2.0, shapeTriboid.Z);
                            ShapeCombiner shapeCombinerA1X1 = loftShapes.add(jambWallShapes).add(shapeTriboid);
                            // A triboid over the wall-6 leg uses pitch alpha1, with dormers on
                            // walls 5, 6 and 7.
                            ShapeTriboid shapeTriboidA1X2 = new ShapeTriboid(new SideProperty(wallDims[6], new SideAttr(6), new SideAttr(0, false)), new SideProperty(wallDims[5], new SideAttr(5, false), new SideAttr(7, false)), alpha1, CreateDormerInfoList(dormerLengths, dormerNumbers, innerSpace, alpha1, new int[] { -1, 5, 6, 7 })) { xB = 1, DeltaZ = shapeTriboid.DeltaZ };
                            ShapeCombiner shapeCombinerA5 = shapeCombinerA1X1.add(shapeTriboidA1X2);
                            // The wall-2 leg gets the matching triboid with pitch alpha2, with
                            // dormers on walls 1, 2 and 3.
                            ShapeTriboid shapeTriboidA6 = new ShapeTriboid(new SideProperty(wallDims[2], new SideAttr(2), new SideAttr(0, false)), new SideProperty(wallDims[3], new SideAttr(1, false), new SideAttr(3, false)), alpha2, CreateDormerInfoList(dormerLengths, dormerNumbers, innerSpace, alpha2, new int[] { -1, 1, 2, 3 })) { xB = 1, DeltaZ = shapeTriboid.DeltaZ };
                            // The junction of the main triboid and the wall-6 leg is filled by a
                            // quarter pyramid, an inverse quarter pyramid and two quoins. Each is
                            // half of wall 7 minus wall 5 deep and half of wall 6 wide.
                            ShapeCombiner shapeCombinerA12 = shapeCombinerA5.add(shapeTriboidA6).add(new ShapePyramidQuarter(new SideProperty((wallDims[7] - wallDims[5]) / 2.0, new SideAttr(1, false), new SideAttr(7, false)), new SideProperty(wallDims[6] / 2.0, new SideAttr(6, false), new SideAttr(0, false)), shapeTriboid.Z) { xB = 1, DeltaZ = shapeTriboid.DeltaZ });
                            ShapeCombiner shapeCombinerA13 = shapeCombinerA12.add(new ShapePyramidQuarterInvers(new SideProperty((wallDims[7] - wallDims[5]) / 2.0, new SideAttr(7, false), new SideAttr(5, false)), new SideProperty(wallDims[6] / 2.0, new SideAttr(0, false), new SideAttr(4, false)), shapeTriboidA1X2.Z) { xB = 1, DeltaZ = shapeTriboid.DeltaZ });
                            ShapeCombiner shapeCombinerA14 = shapeCombinerA13.add(new ShapeQuoin(new SideProperty((wallDims[7] - wallDims[5]) / 2.0, new SideAttr(1, false), new SideAttr(7, false)), new SideProperty(wallDims[6] / 2.0, new SideAttr(0, false), new SideAttr(6, false)), roofPitch) { xB = 1, DeltaZ = shapeTriboid.DeltaZ });
                            ShapeCombiner shapeCombinerA15 = shapeCombinerA14.add(new ShapeQuoin(new SideProperty(wallDims[6] / 2.0, new SideAttr(0, false), new SideAttr(6, false)), new SideProperty((wallDims[7] - wallDims[5]) / 2.0, new SideAttr(7, false), new SideAttr(1, false)), alpha1) { xB = 1, DeltaZ = shapeTriboid.DeltaZ });
                            // The same set of four junction shapes is repeated for the wall-2 leg,
                            // using half of wall 2 and pitch alpha2.
                            ShapeCombiner shapeCombinerA16 = shapeCombinerA15.add(new ShapePyramidQuarter(new SideProperty(wallDims[2] / 2.0, new SideAttr(2, false), new SideAttr(0, false)), new SideProperty((wallDims[7] - wallDims[5]) / 2.0, new SideAttr(7, false), new SideAttr(1, false)), shapeTriboid.Z) { xB = 1, DeltaZ = shapeTriboid.DeltaZ });
                            ShapeCombiner shapeCombinerA17 = shapeCombinerA16.add(new ShapePyramidQuarterInvers(new SideProperty(wallDims[2] / 2.0, new SideAttr(0, false), new SideAttr(4, false)), new SideProperty((wallDims[7] - wallDims[5]) / 2.0, new SideAttr(1, false), new SideAttr(3, false)), shapeTriboidA6.Z) { xB = 1, DeltaZ = shapeTriboid.DeltaZ });
                            ShapeCombiner shapeCombinerA18 = shapeCombinerA17.add(new ShapeQuoin(new SideProperty((wallDims[7] - wallDims[5]) / 2.0, new SideAttr(1, false), new SideAttr(7, false)), new SideProperty(wallDims[2] / 2.0, new SideAttr(0, false), new SideAttr(2, false)), roofPitch) { xB = 1, DeltaZ = shapeTriboid.DeltaZ });
                            shapeCombinerA18.add(new ShapeQuoin(new SideProperty(wallDims[2] / 2.0, new SideAttr(2, false), new SideAttr(0, false)), new SideProperty((wallDims[7] - wallDims[5]) / 2.0, new SideAttr(1, false), new SideAttr(7, false)), alpha2) { xB = 1, DeltaZ = shapeTriboid.DeltaZ });
                            break;
                        } else {
                            // Gable types other than A and B are rejected for this roof style.
                            throw new global::System.ArgumentOutOfRangeException("Invalid gable type (" + gableType.ToString() + ")");
                        }
                    }
                case RoofStyles.HipRoof: {
                        // The hip roof accepts only gable type B, and dormers may sit on walls 0,
                        // 1, 7, 2 and 6.
                        if (gableType == GableTypes.GableTypeB) {
                            if (dormerLengths != null) {
                                double[] newDormerLengths; int[] newDormerNumbers;
                                CreateWallDependentDormers(dormerLengths, dormerNumbers, new int[] { 0, 1, 7, 2, 6 }, GetWallsNum(), out newDormerLengths, out newDormerNumbers);
                                dormerLengths = newDormerLengths; dormerNumbers = newDormerNumbers;
                            }
                            ShapeTriboid quoin1 = new ShapeTriboid(new SideProperty(wallDims[1] - wallDims[3], new SideAttr(1, false), new SideAttr(7, false)), new SideProperty(wallDims[4], new SideAttr(0, false), new SideAttr(4, false)), roofPitch, CreateDormerInfoList(dormerLengths, dormerNumbers, innerSpace, roofPitch, new int[] { -1, 0, -1, 4 })) { xB = 1 };
                            quoin1.DeltaZ = jambWallHeight + quoin1.Z - floorHeight;
                            double pyrZ1 = ShapeQuoin.getAlpha(wallDims[6] / 2.0, quoin1.Z);
                            double pyrZ2 = ShapeQuoin.getAlpha(wallDims[2] / 2.0, quoin1.Z);
                            // pyrY1 and pyrY2 are the depths of the hipped end pieces on legs 6
                            // and 2, computed by CalculateHalfPyramidYSize from each leg's width
                            // and length. The leg triboids are shortened by these depths.
                            double pyrY1 = CalculateHalfPyramidYSize(wallDims[6], wallDims[5]);
                            double pyrY2 = CalculateHalfPyramidYSize(wallDims[2], wallDims[3]);
                            // alpha1 and alpha2 are the pitches of the hipped ends. They are used
                            // only for the dormer lists of the two half pyramids.
                            double alpha1 = ShapeQuoin.getAlpha(pyrY1, quoin1.Z);
                            double alpha2 = ShapeQuoin.getAlpha(pyrY2, quoin1.Z);
                            ShapeCombiner shapeCombinerA1X1 = loftShapes.add(jambWallShapes).add(quoin1);
                            // The triboid over the wall-6 leg is shortened by pyrY1 and pitched at
                            // pyrZ1, with dormers on walls 5 and 7.
                            ShapeTriboid shapeTriboidA1X2 = new ShapeTriboid(new SideProperty(wallDims[6], new SideAttr(6, false), new SideAttr(0, false)), new SideProperty(wallDims[5] - pyrY1, new SideAttr(5, false), new SideAttr(7, false)), pyrZ1, CreateDormerInfoList(dormerLengths, dormerNumbers, innerSpace, pyrZ1, new int[] { -1, 5, -1, 7 })) { xB = 1, DeltaZ = quoin1.DeltaZ };
                            // The junction of the main triboid and the wall-6 leg is filled with a
                            // quarter pyramid, an inverse quarter pyramid and two quoins, all
                            // sharing quoin1's offset.
                            ShapeCombiner shapeCombinerA5 = shapeCombinerA1X1.add(shapeTriboidA1X2).add(new ShapePyramidQuarter(new SideProperty((wallDims[7] - wallDims[5]) / 2.0, new SideAttr(1, false), new SideAttr(7, false)), new SideProperty(wallDims[6] / 2.0, new SideAttr(6, false), new SideAttr(0, false)), quoin1.Z) { xB = 1, DeltaZ = quoin1.DeltaZ });
                            ShapeCombiner shapeCombinerA6 = shapeCombinerA5.add(new ShapePyramidQuarterInvers(new SideProperty((wallDims[7] - wallDims[5]) / 2.0, new SideAttr(7, false), new SideAttr(5, false)), new SideProperty(wallDims[6] / 2.0, new SideAttr(0, false), new SideAttr(4, false)), shapeTriboidA1X2.Z) { xB = 1, DeltaZ = quoin1.DeltaZ });
                            ShapeCombiner shapeCombinerA7 = shapeCombinerA6.add(new ShapeQuoin(new SideProperty((wallDims[7] - wallDims[5]) / 2.0, new SideAttr(1, false), new SideAttr(7, false)), new SideProperty(wallDims[6] / 2.0, new SideAttr(0, false), new SideAttr(6, false)), roofPitch) { xB = 1, DeltaZ = quoin1.DeltaZ });
                            ShapeCombiner shapeCombinerA8 = shapeCombinerA7.add(new ShapeQuoin(new SideProperty(wallDims[6] / 2.0, new SideAttr(0, false), new SideAttr(6, false)), new SideProperty((wallDims[7] - wallDims[5]) / 2.0, new SideAttr(7, false), new SideAttr(1, false)), pyrZ1) { xB = 1, DeltaZ = quoin1.DeltaZ });
                            // The wall-2 leg triboid is shortened by pyrY2 and pitched at pyrZ2,
                            // with dormers on walls 1 and 3.
                            ShapeTriboid shapeTriboidA9 = new ShapeTriboid(new SideProperty(wallDims[2], new SideAttr(2, false), new SideAttr(0, false)), new SideProperty(wallDims[3] - pyrY2, new SideAttr(1, false), new SideAttr(3, false)), pyrZ2, CreateDormerInfoList(dormerLengths, dormerNumbers, innerSpace, pyrZ2, new int[] { -1, 1, -1, 3 })) { xB = 1, DeltaZ = quoin1.DeltaZ };
                            ShapeTriboid shapeTriboidA2 = shapeTriboidA9;
                            ShapeCombiner shapeCombinerA10 = shapeCombinerA8.add(shapeTriboidA9).add(new ShapePyramidQuarter(new SideProperty(wallDims[2] / 2.0, new SideAttr(2, false), new SideAttr(0, false)), new SideProperty((wallDims[7] - wallDims[5]) / 2.0, new SideAttr(7, false), new SideAttr(1, false)), quoin1.Z) { xB = 1, DeltaZ = quoin1.DeltaZ });
                            ShapeCombiner shapeCombinerA11 = shapeCombinerA10.add(new ShapePyramidQuarterInvers(new SideProperty(wallDims[2] / 2.0, new SideAttr(0, false), new SideAttr(4, false)), new SideProperty((wallDims[7] - wallDims[5]) / 2.0, new SideAttr(1, false), new SideAttr(3, false)), shapeTriboidA2.Z) { xB = 1, DeltaZ = quoin1.DeltaZ });
                            ShapeCombiner shapeCombinerA12 = shapeCombinerA11.add(new ShapeQuoin(new SideProperty((wallDims[7] - wallDims[5]) / 2.0, new SideAttr(1, false), new SideAttr(7, false)), new SideProperty(wallDims[2] / 2.0, new SideAttr(0, false), new SideAttr(2, false)), roofPitch) { xB = 1, DeltaZ = quoin1.DeltaZ });
                            ShapeCombiner shapeCombinerA13 = shapeCombinerA12.add(new ShapeQuoin(new SideProperty(wallDims[2] / 2.0, new SideAttr(2, false), new SideAttr(0, false)), new SideProperty((wallDims[7] - wallDims[5]) / 2.0, new SideAttr(1, false), new SideAttr(7, false)), pyrZ2) { xB = 1, DeltaZ = quoin1.DeltaZ });
                            // Half pyramids cap the ends of both legs with the hip, at the heights
                            // of the leg triboids. Their dormer lists use walls 6 and 2.
                            shapeCombinerA13.add(new ShapePyramidHalf(new SideProperty(wallDims[6], new SideAttr(0, false), new SideAttr(6, false)), new SideProperty(pyrY1, new SideAttr(5, false), new SideAttr(7, false)), shapeTriboidA1X2.Z, CreateDormerInfoList(dormerLengths, dormerNumbers, innerSpace, alpha1, new int[] { -1, -1, 6, -1 })) { xB = 1, DeltaZ = quoin1.DeltaZ })
                                .add(new ShapePyramidHalf(new SideProperty(wallDims[2], new SideAttr(0, false), new SideAttr(2, false)), new SideProperty(pyrY2, new SideAttr(1, false), new SideAttr(3, false)), shapeTriboidA2.Z, CreateDormerInfoList(dormerLengths, dormerNumbers, innerSpace, alpha2, new int[] { -1, -1, 2, -1 })) { xB = 1, DeltaZ = quoin1.DeltaZ });
                            break;
                        } else {
                            // Any gable type other than B is rejected for the hip roof.
                            throw new global::System.ArgumentOutOfRangeException("Invalid gable type (" + gableType.ToString() + ")");
                        }
                    }
                case RoofStyles.FlatRoofTilted: {
                        // The tilted flat roof ties dormers only to seg4's first wall, which is 6
                        // or 2 depending on the swap.
                        if (dormerLengths != null) {
                            double[] newDormerLengths; int[] newDormerNumbers;
                            CreateWallDependentDormers(dormerLengths, dormerNumbers, new int[] { seg4.Index1.Index }, GetWallsNum(), out newDormerLengths, out newDormerNumbers);
                            dormerLengths = newDormerLengths; dormerNumbers = newDormerNumbers;
                        }
                        // The main tilted quoin spans wall 1 minus wall 3 by wall 0 at roofPitch.
                        // It is built before the gable check, so it is also built for gable types
                        // that then throw.
                        ShapeQuoin quoin1 = new ShapeQuoin(new SideProperty(wallDims[1] - wallDims[3], new SideAttr(7), new SideAttr(1)), new SideProperty(wallDims[0], new SideAttr(4, false), new SideAttr(0)), roofPitch) { xB = 1 };
                        quoin1.DeltaZ = jambWallHeight + quoin1.Z - floorHeight;
                        // Only gable type A is accepted for the tilted flat roof.
                        if (gableType == GableTypes.GableTypeA) {
                            ShapeCombiner ks1 = loftShapes.add(jambWallShapes).add(quoin1);
                            // The longer leg's quoin is the only one in this branch that carries
                            // dormer information.
                            ShapeQuoin quoin2 = new ShapeQuoin(seg3, seg4, roofPitch, CreateDormerInfoList(dormerLengths, dormerNumbers, innerSpace, roofPitch, new int[] { seg3.Index2.Index, seg4.Index1.Index, seg3.Index1.Index, -1 })) { xB = 1 };
                            ShapeCombiner ks2 = ks1.add(quoin2);
                            ShapeQuoin qkb4 = new ShapeQuoin(seg1, seg2, roofPitch) { xB = 1 };
                            ShapeCombiner ks3 = ks2.add(qkb4);
                            // Three cuboids of the longer leg's quoin height are placed over the
                            // middle section behind walls 6, 4 and 2.
                            ShapeCombiner qkb6 = ks3.add(new ShapeCuboid(new SideProperty(wallDims[6], new SideAttr(6, false), new SideAttr(0)), new SideProperty(wallDims[1] - wallDims[3], new SideAttr(1, false), new SideAttr(7)), quoin2.Z) { xT = 1, xB = 1 });
                            ShapeCombiner qkb7 = qkb6.add(new ShapeCuboid(new SideProperty(wallDims[4], new SideAttr(4), new SideAttr(0)), new SideProperty(wallDims[1] - wallDims[3], new SideAttr(1, false), new SideAttr(7, false)), quoin2.Z) { xT = 1, xB = 1 });
                            ShapeCombiner qkb8 = qkb7.add(new ShapeCuboid(new SideProperty(wallDims[2], new SideAttr(2, false), new SideAttr(0)), new SideProperty(wallDims[1] - wallDims[3], new SideAttr(1), new SideAttr(7, false)), quoin2.Z) { xT = 1, xB = 1 });
                            // The shorter leg is raised by quoin2.Z − qkb4.Z so both legs end at
                            // the same height.
                            qkb8.add(new ShapeCuboid(new SideProperty(seg2.Length, seg2.Index2, new SideAttr(seg2.Index1.Index, true)), seg1, quoin2.Z - qkb4.Z) { xT = 1, xB = 1 });
                            break;
                        } else {
                            throw new global::System.ArgumentOutOfRangeException("Invalid gable type (" + gableType.ToString() + ")");
                        }
                    }
                // A flat roof adds nothing to the loft, so the loft combiner stays empty.
                case RoofStyles.FlatRoof:
                    break;
                // Any other roof style, including None, ends here with an exception. This applies
                // when CalculateGeometryData is called directly.
                default:
                    throw new global::System.ArgumentOutOfRangeException("Invalid roof style (" + roofStyle.ToString() + ")");
            }
            // The body uses the same five footprints as the jamb walls, each one floorHeight high.
            bodyShapes.add(new ShapeCuboid(new SideProperty(wallDims[2], new SideAttr(2), new SideAttr(0, false)), new SideProperty(wallDims[3], new SideAttr(1), new SideAttr(3)), floorHeight))
                .add(new ShapeCuboid(new SideProperty(wallDims[2], new SideAttr(2, false), new SideAttr(0)), new SideProperty(wallDims[1] - wallDims[3], new SideAttr(1), new SideAttr(7, false)), floorHeight))
                .add(new ShapeCuboid(new SideProperty(wallDims[4], new SideAttr(4), new SideAttr(0)), new SideProperty(wallDims[1] - wallDims[3], new SideAttr(1, false), new SideAttr(7, false)), floorHeight))
                .add(new ShapeCuboid(new SideProperty(wallDims[6], new SideAttr(6, false), new SideAttr(0)), new SideProperty(wallDims[7] - wallDims[5], new SideAttr(1, false), new SideAttr(7)), floorHeight))
                .add(new ShapeCuboid(new SideProperty(wallDims[6], new SideAttr(6), new SideAttr(0, false)), new SideProperty(wallDims[5], new SideAttr(5), new SideAttr(7)), floorHeight));
            // The base combiner holds only the body combiner.
            baseShapes.add(bodyShapes);
            // The label joins the layout, roof style and gable type, for example "FormU
            // ,CoupleCloseRoof, GableTypeA".
            return new GeometryCalculator(baseShapes, bodyShapes, loftShapes, HouseLayoutTypes.FormU.ToString() + " ," + roofStyle.ToString() + ", " + gableType.ToString());
        }
    }
}
