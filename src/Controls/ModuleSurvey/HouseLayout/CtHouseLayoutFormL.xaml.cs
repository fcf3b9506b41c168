using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator;

namespace Prideno.Source.Controls.ModuleSurvey.HouseLayout
{
    /// <summary>
    /// Interaktionslogik für CtHouseLayoutFormL.xaml
    /// </summary>
    public partial class CtHouseLayoutFormL : CtHouseLayoutFormAbstract
    {
        public CtHouseLayoutFormL()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets the visual walls
        /// </summary>
        /// <returns>walls as list</returns>
        public override Polyline[] GetGables()
        {
            return new Polyline[] {plGableA, plGableB, plGableC};
        }

        public override HouseLayoutTypes GetHouseLayoutFormType()
        {
            return HouseLayoutTypes.FormL;
        }

        /// <summary>
        /// Gets the number of layout walls without gables
        /// </summary>
        /// <returns>number of walls</returns>
        public static int GetWallsNum()
        {
            return 6;
        }

        /// <summary>
        /// Gets the wall elements of normal walls only (without gables)
        /// </summary>
        /// <returns>walls as list</returns>
        public override CtWall[] GetWalls()
        {
            // The order here is not by id; callers that pair this array with indexes depend on it.
            CtWall[] ctWalls = new CtWall[] { wallId00, wallId05, wallId02, wallId04, wallId01, wallId03}; // all used walls
            return ctWalls;
        }
        
        /// <summary>
        /// Gets Walls by pointOfCompass
        /// </summary>
        /// <param name="pointOfCompass">point of compass</param>
        /// <returns>walls as array</returns>
        public override CtWall[] GetWallsByNormalizedPointOfCompass(PointsOfCompass pointOfCompass)
        {
            // Only the four main directions have walls; any other point returns an empty array.
            switch (pointOfCompass)
            {
                case PointsOfCompass.North:
                case PointsOfCompass.South:
                case PointsOfCompass.West:
                case PointsOfCompass.East:
                    break;
                default:
                    return new CtWall[] { };
            }
            // hard coded because of it is a fixed form L layout
            switch (pointOfCompass)
            {
                case PointsOfCompass.North: 
                    return new CtWall[] { wallId00};
                case PointsOfCompass.South:
                    return new CtWall[] { wallId01, wallId02 };
                case PointsOfCompass.East:
                    return new CtWall[] { wallId04, wallId05 };
                case PointsOfCompass.West:
                    return new CtWall[] { wallId03 };
                default:
                    return new CtWall[] { };
            }
        }

        /// <summary>
        /// Gets walls which are used for gable generation
        /// </summary>
        /// <param name="roofStyle">current roof style</param>
        /// <returns>walls as array</returns>
        public override CtWall[] GetGableWalls(RoofStyles roofStyle)
        {
            // flat roof and hip roof does not use gables
            if (roofStyle == RoofStyles.None || roofStyle == RoofStyles.FlatRoof || roofStyle == RoofStyles.HipRoof)
            {
                return new CtWall[] { };
            }
            // all roof styles with gables
            if (roofStyle == RoofStyles.FlatRoofTilted)
            {
                // GableType is compared as an int against the enum values, so only 1, 2 and 3 give
                // walls and anything else gives none.
                switch (GableType)
                {
                    case (int)GableTypes.GableTypeA: // 1
                        // The tilted flat roof also uses the north wall as a gable, unlike the
                        // pitched roof branch below.
                        return new CtWall[] { wallId00, wallId04, wallId05, wallId03 }; // north + east + west
                    case (int)GableTypes.GableTypeB: // 2
                        return new CtWall[] { }; // GableTypeB does not need gable walls
                    case (int)GableTypes.GableTypeC: // 3
                        return new CtWall[] { wallId00, wallId01, wallId03 }; // north + south + west (hard coded for L wall layout)
                    default:
                        return new CtWall[] { };
                }
            }
            else
            {
                switch (GableType)
                {
                    case (int)GableTypes.GableTypeA: // 1
                        return new CtWall[] { wallId04, wallId05, wallId03 }; // east + west
                    case (int)GableTypes.GableTypeB: // 2
                        return new CtWall[] { }; // GableTypeB does not need gable walls
                    case (int)GableTypes.GableTypeC: // 3
                        return new CtWall[] { wallId00, wallId01 }; // north + south
                    default:
                        return new CtWall[] { };
                }
            }
        }

        /// <summary>
        /// Gets the wall dimensions of dependent walls
        /// </summary>
        /// <param name="wallId">the id of the own wall</param>
        /// <param name="wallDimensions">the wall dimensions of each wall to calculate</param>
        /// <returns>adapted walldimensions with calculated dependent values</returns>
        public override double[] CalculateDependendWalls(int wallId, double[] wallDimensions)
        {
            // The dependent values are written to a copy, so the caller's array is never changed.
            double[] wallDimensionsDep = (double[])wallDimensions.Clone();

            switch (wallId)
            {
                case 0:
                    // Changing a wall updates the two opposite walls so the L stays closed; "-"
                    // and "+" tell the helper how the two source dimensions are combined, and the
                    // order matters because the second call reads the first result.
                    CalculateDependendWall(wallDimensionsDep, 2, new int[] { 0, 4 }, "-");
                    CalculateDependendWall(wallDimensionsDep, 4, new int[] { 0, 2 }, "-");
                    break;
                case 1:
                    CalculateDependendWall(wallDimensionsDep, 3, new int[] { 5, 1 }, "-");
                    CalculateDependendWall(wallDimensionsDep, 5, new int[] { 1, 3 }, "+");
                    break;
                case 2:
                    CalculateDependendWall(wallDimensionsDep, 0, new int[] { 4, 2 }, "+");
                    CalculateDependendWall(wallDimensionsDep, 4, new int[] { 0, 2 }, "-");
                    break;
                case 3:
                    CalculateDependendWall(wallDimensionsDep, 1, new int[] { 5, 3 }, "-");
                    CalculateDependendWall(wallDimensionsDep, 5, new int[] { 1, 3 }, "+");
                    break;
                case 4:
                    CalculateDependendWall(wallDimensionsDep, 2, new int[] { 0, 4 }, "-");
                    CalculateDependendWall(wallDimensionsDep, 0, new int[] { 4, 2 }, "+");
                    break;
                case 5:
                    CalculateDependendWall(wallDimensionsDep, 1, new int[] { 5, 3 }, "-");
                    CalculateDependendWall(wallDimensionsDep, 3, new int[] { 5, 1 }, "-");
                    break;
            }
            return wallDimensionsDep;
        }

        /// <summary>
        /// Calculates the layout area of the house
        /// </summary>
        /// <param name="wallDimensions">the wall dimensions</param>
        /// <param name="wallThickness">the wall thickness</param>
        /// <returns>layout area</returns>
        public override double CalculateLayoutArea(double[] wallDimensions, double wallThickness)
        {
            // The area is computed through a single flat roof floor with no dormers; only the net
            // floor area of that geometry is used.
            GeometryCalculator geometryCalculator = this.CalculateGeometry(wallDimensions, wallThickness, 1, 0, 0, false, 0, RoofStyles.FlatRoof, GableTypes.None, null, null);
            return geometryCalculator.areaFloorNetto;
        }

        /// <summary>
        /// Calculates the geometry of the grid viewed from an isometric view (original architect drawing)
        /// the result is de complex geometry data (used, for example for display or for calculation)
        /// </summary>
        /// <param name="wallDimensions">the wall dimensions</param>
        /// <param name="wallThickness">the wall thickness</param>
        /// <param name="floorCount">number of floors</param>
        /// <param name="floorHeight">floor height</param>
        /// <param name="jambWallHeight">if floors are neccesary, the jamb wall height</param>
        /// <param name="considerCrawlSpace">if crawl space should be considered or not (only for calculation the loft)</param>
        /// <param name="roofPitch">pitch of roof (only used for tilted flat roof</param>
        /// <param name="roofStyle">the roof style</param>
        /// <param name="gableType">the gable type</param>
        /// <param name="dormerLengths">the dormer lengths as array (everyone represents a desired dormer for a specified wall)</param>
        /// <param name="dormerNumbers">the dormer numbers as array (how many equal dormers should be build for a specified wall)</param>
        /// <returns>calculated geometry as geometry calculator object</returns>
        public override GeometryCalculator CalculateGeometry(double[] wallDimensions, double wallThickness, int floorCount, double floorHeight,
                                                             double jambWallHeight, bool considerCrawlSpace, double roofPitch, RoofStyles roofStyle, GableTypes gableType, double[] dormerLengths,
                                                             int[] dormerNumbers)
        {
            // check for null values and return empty geometry it is so
            if (!CheckCalculatorInputData(GetWallsNum(), wallDimensions, wallThickness, floorCount, floorHeight, jambWallHeight,
                                          considerCrawlSpace, roofPitch, roofStyle, gableType, dormerLengths, dormerNumbers))
            {
                // Invalid input gives an empty geometry instead of an exception; the roof and
                // gable checks in CalculateGeometryData can still throw.
                return new GeometryCalculator();
            }

            return CalculateGeometryData(wallDimensions, wallThickness, floorCount, floorHeight, jambWallHeight, considerCrawlSpace, roofPitch, roofStyle, gableType, dormerLengths, dormerNumbers);
        }

        /// <summary>
        /// Calculates the gemetry data of the grid viewed from an isometric view (original architect drawing)
        /// the result is de complex geometry data (used, for example for display or for calculation)
        /// </summary>
        /// <param name="wallDimensions">the wall dimensions</param>
        /// <param name="wallThickness">the wall thickness</param>
        /// <param name="floorCount">number of floors</param>
        /// <param name="floorHeight">floor height</param>
        /// <param name="jambWallHeight">if floors are neccesary, the jamb wall height</param>
        /// <param name="considerCrawlSpace">if crawl space should be considered or not (only for calculation the loft)</param>
        /// <param name="roofPitch">pitch of roof (only used for tilted flat roof</param>
        /// <param name="roofStyle">the roof style</param>
        /// <param name="gableType">the gable type</param>
        /// <param name="dormerLengths">the dormer lengths as array (everyone represents a desired dormer for a specified wall)</param>
        /// <param name="dormerNumbers">the dormer numbers as array (how many equal dormers should be build for a specified wall)</param>
        /// <returns>calculated geometry as geometry calculator object</returns>
        public static GeometryCalculator CalculateGeometryData(double[] wallDimensions, double wallThickness, int floorCount, double floorHeight,
                                                               double jambWallHeight, bool considerCrawlSpace, double roofPitch, RoofStyles roofStyle, GableTypes gableType, double[] dormerLengths,
                                                               int[] dormerNumbers)
        {
            // The wall thickness is stored on a static member shared by every shape calculation,
            // so it is set before the null check and stays in force for later calls; a thickness
            // of 24 gives a netto value of 0.24.
            AbstractShape.NettoValue = wallThickness / 100.0;

            // Six dimensions are required because the L form indexes wallDimensions[0] to [5]; a
            // shorter array returns an empty geometry instead of throwing an index exception.
            if (wallDimensions == null || wallDimensions.Length < GetWallsNum())
            {
                return new GeometryCalculator();
            }

            ShapeCombiner loftShapes = new ShapeCombiner("loftShapes", considerCrawlSpace);
            ShapeCombiner bodyShapes = new ShapeCombiner("bodyShapes");
            ShapeCombiner baseShapes = new ShapeCombiner("baseShapes");

            // Dormers only exist on pitch, so dormers should only be drawn when pitch exists
            if (!DormersExist(dormerLengths, dormerNumbers))
            {
                // Dropping only the lengths is enough, because every later dormer step checks
                // dormerLengths for null.
                dormerLengths = null;
            }

            // roof style flat only uses gable type A and the pitch 0.0 deg -> also calculation
            if (roofStyle == RoofStyles.FlatRoof)
            {
                // A flat roof is forced to have no jamb wall, no pitch and no dormers, and it is
                // treated as gable type A, so the caller's values for these are ignored.
                jambWallHeight = 0;
                roofPitch = 0;
                gableType = GableTypes.GableTypeA;
                dormerLengths = null;
            }

            // calculation of the height of the jamb walls
            double firstFloorHeight = AbstractShape.DiffOrZero(floorHeight, jambWallHeight + AbstractShape.NettoValue);

            // jamb walls
            double[] wallDimensionsJW = wallDimensions;
            // The L outline is built from three cuboids over walls 2/1, 4/1 and 4/3; the loft and
            // body branches repeat the same three-part split, so changing it here alone would make
            // the loft and body footprints differ.
            ShapeCombiner jambWallShapes =
                new ShapeCombiner("jambWallShapes").add(new ShapeCuboid(new SideProperty(wallDimensionsJW[2], new SideAttr(2), new SideAttr(0)), new SideProperty(wallDimensionsJW[1], new SideAttr(1), new SideAttr(5, false)), jambWallHeight) { xT = 1 })
                .add(new ShapeCuboid(new SideProperty(wallDimensionsJW[4], new SideAttr(4, false), new SideAttr(0)), new SideProperty(wallDimensionsJW[1], new SideAttr(1, false), new SideAttr(5)), jambWallHeight) { xT = 1 })
                .add(new ShapeCuboid(new SideProperty(wallDimensionsJW[4], new SideAttr(4), new SideAttr(0, false)), new SideProperty(wallDimensionsJW[3], new SideAttr(3), new SideAttr(5)), jambWallHeight) { xT = 1 });

            // Variable definition for code after switch statement
            double[] dormerLengthsX;
            int[] dormerNumbersX;
            ShapeQuoin quoinA;
            double roofTiltedStyleRadAlphaA, roofTiltedStyleRadAlphaB;
            ShapeQuoin quoinB,quoinA2;
            ShapeTriboid triboidA;
            double pitchCtHelper;
            ShapeTriboid triboidB;
            double[] dormerLengthsZ;
            int[] dormerNumbersZ;
            double halfPyramidYA, halfPyramidYB;
            ShapeTriboid triboidD;
            double[] dormerLengthsA;
            int[] dormerNumbersA;
            ShapeQuoin quoinC;
            double[] dormerLengthsB;
            int[] dormerNumbersB;
            ShapeQuoin quoinC__;

            // choose and calculate the specified roof style
            switch (roofStyle)
            {
                // couple close roof with gables ...
                case RoofStyles.CoupleCloseRoof:
                    // .. and gable type A ...
                    if (gableType == GableTypes.GableTypeA)
                    {
                        if (dormerLengths != null)
                        {
                            dormerLengthsX = null;
                            dormerNumbersX = null;
                            // The dormers are first limited to walls 0 and 4, the pitched walls
                            // for this gable type; the other walls get no dormer entries.
                            CtHouseLayoutFormAbstract.CreateWallDependentDormers(dormerLengths, dormerNumbers, new int[] { 0, 4 }, GetWallsNum(), out dormerLengthsX, out dormerNumbersX);
                            dormerLengths = dormerLengthsX;
                            dormerNumbers = dormerNumbersX;
                        }

                        // .. create the first roof ...
                        quoinA = new ShapeQuoin(new SideProperty(wallDimensions[1] / 2.0 , new SideAttr(1) , new SideAttr(5)), new SideProperty(wallDimensions[0], new SideAttr(0, false) , new SideAttr(2, false)), roofPitch,
                                                           CreateDormerInfoList(dormerLengths, dormerNumbers, firstFloorHeight, roofPitch, new int[] { 5, 0, 1, -1 })) { xB = 1 };
                        // DeltaZ shifts the roof so that its base sits on the jamb wall; the roof
                        // height minus the floor height is added to the jamb wall height.
                        quoinA.DeltaZ = jambWallHeight + quoinA.Z - floorHeight;

                        // ... calculate second roof pitch in rad ...
                        roofTiltedStyleRadAlphaA = ShapeQuoin.getAlpha(wallDimensions[1] / 2 + wallDimensions[3], quoinA.Z);

                        // ...  combine jamb wall shapes and add first shape
                        ShapeCombiner shapeCombiner =
                            loftShapes.add(jambWallShapes).add(quoinA);

                        // ... create the opposite shape
                        quoinB = new ShapeQuoin(new SideProperty(wallDimensions[1] / 2.0, new SideAttr(5) , new SideAttr(1)), new SideProperty(wallDimensions[0], new SideAttr(2, false) , new SideAttr(0, false)), roofTiltedStyleRadAlphaA) { xB = 1 };
                        // The opposite roof half reuses quoinA's offset so both halves start at
                        // the same eaves level.
                        quoinB.DeltaZ = quoinA.DeltaZ;
                        // quoinA2 is the same object as quoinB, so the filler cuboid height,
                        // quoinA.Z - quoinA2.Z, is the ridge difference between the two roof
                        // halves.
                        quoinA2 = quoinB;

                        // .. add the remaining roof shapes ...
                        shapeCombiner = shapeCombiner.add(quoinB).add(new ShapeQuoin(new SideProperty(wallDimensions[3] , new SideAttr(5) , new SideAttr(3)), new SideProperty(wallDimensions[4] , new SideAttr(4, false) , new SideAttr(0, false)), roofTiltedStyleRadAlphaA, CreateDormerInfoList(dormerLengths, dormerNumbers, firstFloorHeight, roofTiltedStyleRadAlphaA, new int[] { 3, 4, -1, -1 })) { xB = 1 })
                               .add(new ShapeCuboid(new SideProperty(wallDimensions[4], new SideAttr(4, false) , new SideAttr(0, false)), new SideProperty(wallDimensions[1]/2, new SideAttr(1, false) , new SideAttr(5)), quoinA.Z - quoinA2.Z) { xT = 1, xB = 1 })
                               .add(new ShapeCuboid(new SideProperty(wallDimensions[2], new SideAttr(2) , new SideAttr(0, false)), new SideProperty(wallDimensions[1]/2, new SideAttr(1) , new SideAttr(5, false)), quoinA.Z - quoinA2.Z) { xT = 1, xB = 1 });

                        // ... in both cases add floors, sides and bottom to combiner get shapes
                        goto case RoofStyles.FlatRoof;
                    }

                    // .. and gable type B
                    if (gableType == GableTypes.GableTypeB)
                    {
                        if (dormerLengths != null)
                        {
                            dormerLengthsZ = null;
                            dormerNumbersZ = null;
                            CtHouseLayoutFormAbstract.CreateWallDependentDormers(dormerLengths, dormerNumbers, new int[] { 0, 5 }, GetWallsNum(), out dormerLengthsZ, out dormerNumbersZ);
                            dormerLengths = dormerLengthsZ;
                            dormerNumbers = dormerNumbersZ;
                        }

                        // ... create first roof
                        triboidA = new ShapeTriboid(new SideProperty(wallDimensions[1], new SideAttr(1) , new SideAttr(5, false)), new SideProperty(wallDimensions[2]  , new SideAttr(0, false) , new SideAttr(2, false)), roofPitch,
                                                    CreateDormerInfoList(dormerLengths, dormerNumbers, firstFloorHeight, roofPitch, new int[] { -1, 0, 1, 2 })) { xB = 1 };
                        triboidA.DeltaZ = jambWallHeight + triboidA.Z - floorHeight;

                        // ... calculate second roof pitch in rad ...
                        pitchCtHelper = ShapeQuoin.getAlpha(wallDimensions[4] / 2, triboidA.Z);

                        // ... combine jamb wall shapes and add first shape ...
                        ShapeCombiner shapeTriboidCombiner = loftShapes.add(jambWallShapes).add(triboidA);

                        // ... add second shape
                        triboidB = new ShapeTriboid(new SideProperty(wallDimensions[4], new SideAttr(4) , new SideAttr(0, false)), new SideProperty(wallDimensions[3]  , new SideAttr(3, false) , new SideAttr(5, false)), pitchCtHelper,
                                                    CreateDormerInfoList(dormerLengths, dormerNumbers, firstFloorHeight, pitchCtHelper, new int[] { -1, 3, 4, 5 })) { xB = 1 };
                        triboidB.DeltaZ = triboidA.DeltaZ;

                        shapeTriboidCombiner = shapeTriboidCombiner.add(triboidB)
                            .add(new ShapePyramidQuarter(new SideProperty(wallDimensions[1] / 2.0 , new SideAttr(1, false) , new SideAttr(5, false)), new SideProperty(wallDimensions[4] / 2.0, new SideAttr(4, false) , new SideAttr(0, false)), triboidA.Z) { xB = 1, DeltaZ = triboidA.DeltaZ })
                            .add(new ShapePyramidQuarterInvers(new SideProperty(wallDimensions[1] / 2.0 , new SideAttr(5, false) , new SideAttr(3, false)), new SideProperty(wallDimensions[4] / 2.0, new SideAttr(0, false) , new SideAttr(2, false)), triboidB.Z) { xB = 1, DeltaZ = triboidA.DeltaZ })
                            .add(new ShapeQuoin(new SideProperty(wallDimensions[1] / 2.0 , new SideAttr(1, false) , new SideAttr(5, false)), new SideProperty(wallDimensions[4] / 2.0, new SideAttr(0, false) , new SideAttr(4, false)), roofPitch) { xB = 1, DeltaZ = triboidA.DeltaZ })
                            .add(new ShapeQuoin(new SideProperty(wallDimensions[4] / 2.0, new SideAttr(0, false) , new SideAttr(4, false)), new SideProperty(wallDimensions[1] / 2.0, new SideAttr(5, false) , new SideAttr(1, false)), pitchCtHelper) { xB = 1, DeltaZ = triboidA.DeltaZ });

                        goto case RoofStyles.FlatRoof;
                    }

                    // Reached only when a couple close roof has a gable type other than A or B.
                    throw new ArgumentOutOfRangeException("Invalid gable type (" + gableType.ToString() + ")");

                // hip roof with gables
                case RoofStyles.HipRoof:
                    // .. and gable type B
                    if (gableType == GableTypes.GableTypeB)
                    {
                        if (dormerLengths != null)
                        {
                            dormerLengthsA = null;
                            dormerNumbersA = null;
                            // A hip roof permits dormers on walls 0, 5, 1 and 4; the hip ends draw
                            // theirs through the half pyramids on walls 4 and 1.
                            CtHouseLayoutFormAbstract.CreateWallDependentDormers(dormerLengths, dormerNumbers, new int[] { 0, 5, 1, 4 }, GetWallsNum(), out dormerLengthsA, out dormerNumbersA);
                            dormerLengths = dormerLengthsA;
                            dormerNumbers = dormerNumbersA;
                        }

                        // half pyramid geometrie calculations ...
                        halfPyramidYA = CalculateHalfPyramidYSize(wallDimensions[4], wallDimensions[3]);
                        halfPyramidYB = CalculateHalfPyramidYSize(wallDimensions[1], wallDimensions[2]);

                        // first roof
                        triboidA = new ShapeTriboid(new SideProperty(wallDimensions[1] , new SideAttr(1, false) , new SideAttr(5, false)), new SideProperty(wallDimensions[2] - halfPyramidYB  , new SideAttr(0, false) , new SideAttr(2, false)), roofPitch,
                                                    CreateDormerInfoList(dormerLengths, dormerNumbers, firstFloorHeight, roofPitch, new int[] { -1, 0, -1, 2 })) { xB = 1 };
                        triboidA.DeltaZ = jambWallHeight + triboidA.Z - floorHeight;

                        // further calculations ...
                        pitchCtHelper = ShapeQuoin.getAlpha(halfPyramidYA, triboidA.Z);
                        roofTiltedStyleRadAlphaB = ShapeQuoin.getAlpha(halfPyramidYB, triboidA.Z);
                        roofTiltedStyleRadAlphaA = ShapeQuoin.getAlpha(wallDimensions[4] / 2.0, triboidA.Z);

                        // ... combine jamb wall shapes and add first shape ...
                        ShapeCombiner shapeTriboidCombiner = loftShapes.add(jambWallShapes).add(triboidA);

                        // ... add second shape
                        triboidD = new ShapeTriboid(new SideProperty(wallDimensions[4], new SideAttr(4, false) , new SideAttr(0, false)), new SideProperty(wallDimensions[3] - halfPyramidYA  , new SideAttr(3, false) , new SideAttr(5, false)), roofTiltedStyleRadAlphaA,
                                                    CreateDormerInfoList(dormerLengths, dormerNumbers, firstFloorHeight, roofTiltedStyleRadAlphaA, new int[] { -1, 3, -1, 5 })) { xB = 1 };
                        triboidD.DeltaZ = triboidA.DeltaZ;

                        shapeTriboidCombiner = shapeTriboidCombiner.add(triboidD)
                            .add(new ShapePyramidQuarter(new SideProperty(wallDimensions[1] / 2.0 , new SideAttr(1, false) , new SideAttr(5, false)), new SideProperty(wallDimensions[4] / 2.0  , new SideAttr(4, false) , new SideAttr(0, false)), triboidA.Z) { xB = 1, DeltaZ = triboidA.DeltaZ });

                        shapeTriboidCombiner = shapeTriboidCombiner
                            .add(new ShapePyramidQuarterInvers(new SideProperty(wallDimensions[1] / 2.0 , new SideAttr(5, false) , new SideAttr(3, false)), new SideProperty(wallDimensions[4] / 2.0  , new SideAttr(0, false) , new SideAttr(2, false)), triboidD.Z) { xB = 1, DeltaZ = triboidA.DeltaZ })
                            .add(new ShapeQuoin(new SideProperty(wallDimensions[1] / 2.0 , new SideAttr(1, false) , new SideAttr(5, false)), new SideProperty(wallDimensions[4] / 2.0  , new SideAttr(0, false) , new SideAttr(4, false)), roofPitch) { xB = 1, DeltaZ = triboidA.DeltaZ })
                            .add(new ShapeQuoin(new SideProperty(wallDimensions[4] / 2.0   , new SideAttr(0, false) , new SideAttr(4, false)), new SideProperty(wallDimensions[1] / 2.0 , new SideAttr(5, false) , new SideAttr(1, false)), roofTiltedStyleRadAlphaA) { xB = 1, DeltaZ = triboidA.DeltaZ });

                        // shape pyramid halfes
                        shapeTriboidCombiner = shapeTriboidCombiner
                            .add(new ShapePyramidHalf(new SideProperty(wallDimensions[4], new SideAttr(0, false) , new SideAttr(4, false)), new SideProperty(halfPyramidYA, new SideAttr(3, false) , new SideAttr(5, false)), triboidD.Z, CreateDormerInfoList(dormerLengths, dormerNumbers, firstFloorHeight, pitchCtHelper, new int[] { -1, -1, 4, -1 })) { xB = 1, DeltaZ = triboidA.DeltaZ })
                            .add(new ShapePyramidHalf(new SideProperty(wallDimensions[1], new SideAttr(5, false) , new SideAttr(1, false)), new SideProperty(halfPyramidYB  , new SideAttr(0, false) , new SideAttr(2, false)), triboidA.Z, CreateDormerInfoList(dormerLengths, dormerNumbers, firstFloorHeight, roofTiltedStyleRadAlphaB, new int[] { -1, -1, 1, -1 })) { xB = 1, DeltaZ = triboidA.DeltaZ });

                        goto case RoofStyles.FlatRoof;
                    }

                    // Reached only when a hip roof has a gable type other than B.
                    throw new ArgumentOutOfRangeException("Invalid gable type (" + gableType.ToString() + ")");

                // flat roof tilted roof style gables
                case RoofStyles.FlatRoofTilted:
                    // .. and gable type A
                    if (gableType == GableTypes.GableTypeA)
                    {
                        if (dormerLengths != null)
                        {
                            dormerLengthsB = null;
                            dormerNumbersB = null;
                            // For a tilted flat roof with gable type A, dormers are kept only on
                            // wall 4.
                            CtHouseLayoutFormAbstract.CreateWallDependentDormers(dormerLengths, dormerNumbers, new int[] { 4 }, GetWallsNum(), out dormerLengthsB, out dormerNumbersB);
                            dormerLengths = dormerLengthsB;
                            dormerNumbers = dormerNumbersB;
                        }
                        
                        // The tilted flat roof uses the single pitch on both wings, unlike the
                        // couple close branches, which derive a second pitch.
                        quoinC = new ShapeQuoin(new SideProperty(wallDimensions[1], new SideAttr(5), new SideAttr(1)), new SideProperty(wallDimensions[0], new SideAttr(2, false), new SideAttr(0)), roofPitch) { xB = 1 };
                        quoinC.DeltaZ = jambWallHeight + quoinC.Z - floorHeight;
                        ShapeCombiner shapeFtCombiner = loftShapes.add(jambWallShapes).add(quoinC);
                        
                        ShapeQuoin quoinD = new ShapeQuoin(new SideProperty(wallDimensions[3], new SideAttr(5), new SideAttr(3)), new SideProperty(wallDimensions[4], new SideAttr(4, false), new SideAttr(0, false)), roofPitch, CreateDormerInfoList(dormerLengths, dormerNumbers, firstFloorHeight, roofPitch, new int[] { 3, 4, 5, -1 })) { xB = 1 };
                        quoinC__ = quoinD;
                        shapeFtCombiner = shapeFtCombiner.add(quoinD)
                                                         .add(new ShapeCuboid(new SideProperty(wallDimensions[4], new SideAttr(4, false), new SideAttr(0)), new SideProperty(wallDimensions[1], new SideAttr(1, false), new SideAttr(5)), quoinC__.Z) { xT = 1, xB = 1 })
                                                         .add(new ShapeCuboid(new SideProperty(wallDimensions[2], new SideAttr(2), new SideAttr(0)), new SideProperty(wallDimensions[1], new SideAttr(1), new SideAttr(5, false)), quoinC__.Z) { xT = 1, xB = 1 });

                        goto case RoofStyles.FlatRoof;
                    }

                    if (gableType == GableTypes.GableTypeC)
                    {
                        if (dormerLengths != null)
                        {
                            dormerLengthsA = null;
                            dormerNumbersA = null;
                            // Gable type C moves the slope to the other wing, so dormers are kept
                            // only on wall 1.
                            CtHouseLayoutFormAbstract.CreateWallDependentDormers(dormerLengths, dormerNumbers, new int[] { 1 }, GetWallsNum(), out dormerLengthsA, out dormerNumbersA);
                            dormerLengths = dormerLengthsA;
                            dormerNumbers = dormerNumbersA;
                        }

                        quoinC = new ShapeQuoin(new SideProperty(wallDimensions[4], new SideAttr(4) , new SideAttr(0)), new SideProperty(wallDimensions[5]  , new SideAttr(3, false) , new SideAttr(5)), roofPitch) { xB = 1 };
                        quoinC.DeltaZ = jambWallHeight + quoinC.Z - floorHeight;
                        ShapeCombiner shapeFtCombiner = loftShapes.add(jambWallShapes).add(quoinC);

                        ShapeQuoin quoinD = new ShapeQuoin(new SideProperty(wallDimensions[2], new SideAttr(2) , new SideAttr(0)), new SideProperty(wallDimensions[1], new SideAttr(1, false) , new SideAttr(5, false)), roofPitch, CreateDormerInfoList(dormerLengths, dormerNumbers, firstFloorHeight, roofPitch, new int[] { 0, 1, 2, -1 })) { xB = 1 };
                        quoinC__ = quoinD;
                        shapeFtCombiner = shapeFtCombiner.add(quoinD)
                                                         .add(new ShapeCuboid(new SideProperty(wallDimensions[4], new SideAttr(4, false) , new SideAttr(0)), new SideProperty(wallDimensions[1], new SideAttr(1, false) , new SideAttr(5)), quoinC__.Z) { xT = 1, xB = 1 })
                                                         .add(new ShapeCuboid(new SideProperty(wallDimensions[4] , new SideAttr(4) , new SideAttr(0, false)), new SideProperty(wallDimensions[3], new SideAttr(3) , new SideAttr(5)), quoinC__.Z) { xT = 1, xB = 1 });

                        goto case RoofStyles.FlatRoof;
                    }

                    // Reached only when a tilted flat roof has a gable type other than A or C.
                    throw new ArgumentOutOfRangeException("Invalid gable type (" + gableType.ToString() + ")");

                case RoofStyles.FlatRoof:
                    // The body always gets the three floor cuboids at floor height, whatever the
                    // roof; the loft shapes, if any, were added in the roof branch.
                    bodyShapes
                        // ... first floors for quadrangle and border shape
                        .add(new ShapeCuboid(new SideProperty(wallDimensions[2], new SideAttr(2), new SideAttr(0)), new SideProperty(wallDimensions[1], new SideAttr(1) , new SideAttr(5, false)), floorHeight))
                        .add(new ShapeCuboid(new SideProperty(wallDimensions[4], new SideAttr(4, false) , new SideAttr(0)), new SideProperty(wallDimensions[1], new SideAttr(1, false) , new SideAttr(5)), floorHeight))
                        .add(new ShapeCuboid(new SideProperty(wallDimensions[4], new SideAttr(4) , new SideAttr(0, false)), new SideProperty(wallDimensions[3], new SideAttr(3) , new SideAttr(5)), floorHeight));

                    // ... add complete shape to baseShape extended in bodyShape ...
                    baseShapes.add(bodyShapes);

                    // ... create and return geometry data
                    return new GeometryCalculator(baseShapes, bodyShapes, loftShapes, HouseLayoutTypes.FormL + " ," + roofStyle + ", " + gableType);

                // wrong or not implemented roof style
                default:
                    // Roof styles other than couple close, hip, tilted flat and flat, including
                    // None, throw here.
                    throw new ArgumentOutOfRangeException("Invalid roof style (" + roofStyle.ToString() + ")");
            }
        }
    }
}
