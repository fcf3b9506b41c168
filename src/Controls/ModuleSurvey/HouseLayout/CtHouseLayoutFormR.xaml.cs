using System;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace Prideno.Source.Controls.ModuleSurvey.HouseLayout
{
    public partial class CtHouseLayoutFormR : CtHouseLayoutFormAbstract
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CtHouseLayoutFormR"/> class.
        /// </summary>
        public CtHouseLayoutFormR()
        {
            this.InitializeComponent();
        }

        public override Polyline[] GetGables()
        {
            return new Polyline[] { this.plGableA, this.plGableB };
        }

        public override HouseLayoutTypes GetHouseLayoutFormType()
        {
            return HouseLayoutTypes.FormR;
        }

        public static int GetWallsNum()
        {
            return 4;
        }

        public override CtWall[] GetWalls()
        {
            return new CtWall[] { this.wallId00, this.wallId03, this.wallId01, this.wallId02 };
        }

        public override CtWall[] GetWallsByNormalizedPointOfCompass(PointsOfCompass pointOfCompass)
        {
            switch (pointOfCompass)
            {
                case PointsOfCompass.North:
                    return new CtWall[] { this.wallId00 };
                case PointsOfCompass.South:
                    return new CtWall[] { this.wallId01 };
                case PointsOfCompass.West:
                    return new CtWall[] { this.wallId02 };
                case PointsOfCompass.East:
                    return new CtWall[] { this.wallId03 };
                default:
                    return new CtWall[] { };
            }
        }

        public override CtWall[] GetGableWalls(RoofStyles roofStyle)
        {
            switch (roofStyle)
            {
                case RoofStyles.None:
                case RoofStyles.FlatRoof:
                case RoofStyles.HipRoof:
                    return new CtWall[] { };
            }
            if (roofStyle == RoofStyles.FlatRoofTilted)
            {
                switch (this.GableType)
                {
                    case (int)GableTypes.GableTypeA:
                        return new CtWall[] { this.wallId00, this.wallId03, this.wallId02 };
                    case (int)GableTypes.GableTypeB:
                        return new CtWall[] { this.wallId00, this.wallId01, this.wallId02 };
                    default:
                        return new CtWall[] { };
                }
            }
            switch (this.GableType)
            {
                case (int)GableTypes.GableTypeA:
                    return new CtWall[] { this.wallId03, this.wallId02 };
                case (int)GableTypes.GableTypeB:
                    return new CtWall[] { this.wallId00, this.wallId01 };
                default:
                    return new CtWall[] { };
            }
        }

        public override double[] CalculateDependendWalls(int wallId, double[] wallDimensions)
        {
            double[] sides = (double[])wallDimensions.Clone();
            switch (wallId)
            {
                case 0:
                    CalculateDependendWall(sides, 2, new int[] { 0 }, "");
                    break;
                case 1:
                    CalculateDependendWall(sides, 3, new int[] { 1 }, "");
                    break;
                case 2:
                    CalculateDependendWall(sides, 0, new int[] { 2 }, "");
                    break;
                case 3:
                    CalculateDependendWall(sides, 1, new int[] { 3 }, "");
                    break;
            }
            return sides;
        }

        public override double CalculateLayoutArea(double[] wallDimensions, double wallThickness)
        {
            return (this.CalculateGeometry(wallDimensions, wallThickness, 1, 0, 0.0, false, 0.0, RoofStyles.FlatRoof, GableTypes.None, null, null).areaFloorNetto);
        }

        public override Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.GeometryCalculator CalculateGeometry(double[] wallDimensions, double wallThickness, int floorCount, double floorHeight, double jambWallHeight, bool considerCrawlSpace, double roofPitch, RoofStyles roofStyle, GableTypes gableType, double[] dormerLengths, int[] dormerNumbers)
        {
            if (!this.CheckCalculatorInputData(4, wallDimensions, wallThickness, floorCount, floorHeight, jambWallHeight, considerCrawlSpace, roofPitch, roofStyle, gableType, dormerLengths, dormerNumbers))
            {
                return new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.GeometryCalculator();
            }
            return CalculateGeometryData(wallDimensions, wallThickness, floorCount, floorHeight, jambWallHeight, considerCrawlSpace, roofPitch, roofStyle, gableType, dormerLengths, dormerNumbers);
        }

        public static Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.GeometryCalculator CalculateGeometryData(double[] wallDimensions, double wallThickness, int floorCount, double floorHeight, double jambWallHeight, bool considerCrawlSpace, double roofPitch, RoofStyles roofStyle, GableTypes gableType, double[] dormerLengths, int[] dormerNumbers)
        {
            Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.AbstractShape.NettoValue = wallThickness / 100.0;
            if ((wallDimensions == null) || (wallDimensions.Length < GetWallsNum()))
            {
                return new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.GeometryCalculator();
            }
            double[] sides = wallDimensions;
            Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.ShapeCombiner loftShapes = new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.ShapeCombiner("loftShapes", considerCrawlSpace);
            Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.ShapeCombiner bodyShapes = new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.ShapeCombiner("bodyShapes");
            Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.ShapeCombiner baseShapes = new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.ShapeCombiner("baseShapes");
            if (!DormersExist(dormerLengths, dormerNumbers))
            {
                dormerLengths = null;
            }
            if (roofStyle == RoofStyles.FlatRoof)
            {
                jambWallHeight = 0;
                roofPitch = 0;
                gableType = GableTypes.GableTypeA;
                dormerLengths = null;
            }
            double zDeltaOfFloor = Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.AbstractShape.DiffOrZero(floorHeight, jambWallHeight + Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.AbstractShape.NettoValue);
            var x_cuboidOfBase = new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.ShapeCuboid(new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideProperty(sides[0], new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(2), new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(0)),
                                                                              new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideProperty(sides[1], new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(1), new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(3)), jambWallHeight) { xT = 1 };
            double[] dormLengths = null;
            int[] dormNumbers = null;
            switch (roofStyle)
            {
                case RoofStyles.CoupleCloseRoof:
                    if (gableType != GableTypes.GableTypeA)
                    {
                        if (gableType != GableTypes.GableTypeB)
                        {
                            throw new ArgumentOutOfRangeException("Invalid gable type (" + gableType + ")");
                        }
                        if (dormerLengths != null)
                        {
                            CtHouseLayoutFormAbstract.CreateWallDependentDormers(dormerLengths, dormerNumbers, new int[] { 1, 3 }, GetWallsNum(), out dormLengths, out dormNumbers);
                            dormerLengths = dormLengths;
                            dormerNumbers = dormNumbers;
                        }
                        var x_cuboidTriangle4 = new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.ShapeTriboid(new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideProperty(sides[0], new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(2), new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(0)),
                                                                                              new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideProperty(sides[1], new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(1, false), new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(3, false)), roofPitch, CtHouseLayoutFormAbstract.CreateDormerInfoList(dormerLengths, dormerNumbers, zDeltaOfFloor, roofPitch, new int[] { 0, 1, 2, 3 })) { xB = 1 };
                        x_cuboidTriangle4.DeltaZ = jambWallHeight + x_cuboidTriangle4.Z - floorHeight;
                        loftShapes.add(x_cuboidOfBase).add(x_cuboidTriangle4);
                        goto case RoofStyles.FlatRoof;
                    }
                    else
                    {
                        if (dormerLengths != null)
                        {
                            CtHouseLayoutFormAbstract.CreateWallDependentDormers(dormerLengths, dormerNumbers, new int[] { 0, 2 }, GetWallsNum(), out dormLengths, out dormNumbers);
                            dormerLengths = dormLengths;
                            dormerNumbers = dormNumbers;
                        }
                        var x_cuboidTriangle3 = new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.ShapeTriboid(new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideProperty(sides[1], new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(1), new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(3)),
                                                                                              new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideProperty(sides[0], new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(0, false), new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(2, false)), roofPitch, CtHouseLayoutFormAbstract.CreateDormerInfoList(dormerLengths, dormerNumbers, zDeltaOfFloor, roofPitch, new int[] { 3, 0, 1, 2 })) { xB = 1 };
                        x_cuboidTriangle3.DeltaZ = jambWallHeight + x_cuboidTriangle3.Z - floorHeight;
                        loftShapes.add(x_cuboidOfBase).add(x_cuboidTriangle3);
                        goto case RoofStyles.FlatRoof;
                    }
                case RoofStyles.HipRoof:
                    {
                        if (gableType == GableTypes.GableTypeA)
                        {
                            if (dormerLengths != null)
                            {
                                CtHouseLayoutFormAbstract.CreateWallDependentDormers(dormerLengths, dormerNumbers, new int[] { 0, 1, 2, 3 }, GetWallsNum(), out dormLengths, out dormNumbers);
                                dormerLengths = dormLengths;
                                dormerNumbers = dormNumbers;
                            }
                            double xDelta = CtHouseLayoutFormAbstract.CalculateHalfPyramidYSize(sides[1], sides[0] / 2.0);
                            var x_cuboidHalfPyramid2 = new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.ShapeTriboid(new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideProperty(sides[1], new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(1, false), new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(3, false)),
                                                                                                  new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideProperty(sides[0] - xDelta, new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(0, false), new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(2, false)), roofPitch, CtHouseLayoutFormAbstract.CreateDormerInfoList(dormerLengths, dormerNumbers, zDeltaOfFloor, roofPitch, new int[] { -1, 0, -1, 2 })) { xB = 1 };
                            x_cuboidHalfPyramid2.DeltaZ = jambWallHeight + x_cuboidHalfPyramid2.Z - floorHeight;
                            double xAlpha = Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.ShapeQuoin.getAlpha(xDelta, x_cuboidHalfPyramid2.Z);
                            loftShapes.add(x_cuboidOfBase).add(x_cuboidHalfPyramid2).add(new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.ShapePyramidHalf(new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideProperty(sides[1], new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(3, false), new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(1, false)),
                                                                                                                                                                                                                                                                                                                                           new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideProperty(xDelta, new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(0, false), new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(2, false)), x_cuboidHalfPyramid2.Z, CtHouseLayoutFormAbstract.CreateDormerInfoList(dormerLengths, dormerNumbers, zDeltaOfFloor, xAlpha,
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                    new int[] { -1, -1, 1, -1 })) { xB = 1, DeltaZ = x_cuboidHalfPyramid2.DeltaZ }).add(new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.ShapePyramidHalf(new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideProperty(sides[1], new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(1, false), new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(3, false)),
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                             new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideProperty(xDelta, new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(2, false), new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(0, false)), x_cuboidHalfPyramid2.Z, CtHouseLayoutFormAbstract.CreateDormerInfoList(dormerLengths, dormerNumbers, zDeltaOfFloor, xAlpha,
                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                                            new int[] { -1, -1, 3, -1 })) { xB = 1, DeltaZ = x_cuboidHalfPyramid2.DeltaZ });
                            goto case RoofStyles.FlatRoof;
                        }
                        throw new ArgumentOutOfRangeException("Invalid gable type (" + gableType + ")");
                    }
                case RoofStyles.FlatRoofTilted:
                    switch (gableType)
                    {
                        case GableTypes.GableTypeA:
                            if (dormerLengths != null)
                            {
                                CtHouseLayoutFormAbstract.CreateWallDependentDormers(dormerLengths, dormerNumbers, new int[] { 2 }, GetWallsNum(), out dormLengths, out dormNumbers);
                                dormerLengths = dormLengths;
                                dormerNumbers = dormNumbers;
                            }
                            var x_cuboidFlatTilted_a = new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.ShapeQuoin(new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideProperty(sides[1], new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(1), new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(3)),
                                                                                                   new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideProperty(sides[0], new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(2, false), new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(0)), roofPitch, CtHouseLayoutFormAbstract.CreateDormerInfoList(dormerLengths, dormerNumbers, zDeltaOfFloor, roofPitch, new int[] { 1, 2, 3, 0 })) { xB = 1 };
                            x_cuboidFlatTilted_a.DeltaZ = jambWallHeight + x_cuboidFlatTilted_a.Z - floorHeight;
                            loftShapes.add(x_cuboidOfBase).add(x_cuboidFlatTilted_a);
                            goto case RoofStyles.FlatRoof;
                        case GableTypes.GableTypeB:
                            if (dormerLengths != null)
                            {
                                CtHouseLayoutFormAbstract.CreateWallDependentDormers(dormerLengths, dormerNumbers, new int[] { 1 }, GetWallsNum(), out dormLengths, out dormNumbers);
                                dormerLengths = dormLengths;
                                dormerNumbers = dormNumbers;
                            }
                            var x_cuboidFlatTilted_b = new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.ShapeQuoin(new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideProperty(sides[0], new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(2), new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(0)),
                                                                                                   new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideProperty(sides[1], new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(1, false), new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(3)), roofPitch, CtHouseLayoutFormAbstract.CreateDormerInfoList(dormerLengths, dormerNumbers, zDeltaOfFloor, roofPitch, new int[] { 0, 1, 2, 3 })) { xB = 1 };
                            x_cuboidFlatTilted_b.DeltaZ = jambWallHeight + x_cuboidFlatTilted_b.Z - floorHeight;
                            loftShapes.add(x_cuboidOfBase).add(x_cuboidFlatTilted_b);
                            goto case RoofStyles.FlatRoof;
                        default:
                            throw new ArgumentOutOfRangeException("Invalid gable type (" + gableType + ")");
                    }
                case RoofStyles.FlatRoof:
                    bodyShapes.add(new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.ShapeCuboid(new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideProperty(sides[0], new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(2), new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(0)),
                                                                                           new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideProperty(sides[1], new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(1), new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.SideAttr(3)), floorHeight));
                    baseShapes.add(bodyShapes);
                    return (new Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator.GeometryCalculator(baseShapes, bodyShapes, loftShapes, HouseLayoutTypes.FormR + " ," + roofStyle + ", " + gableType));
            }
            throw new ArgumentOutOfRangeException("Invalid roof style (" + roofStyle + ")");
        }
    }
}
