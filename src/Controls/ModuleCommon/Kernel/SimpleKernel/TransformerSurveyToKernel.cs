/*
 * Converts a completed building survey plus optional adaption settings into one SimpleKernelData
 * object, filling its geometry, energy consumption, heating and insulation figures. The public
 * transform method looks up each answered question by type and fills the result in a fixed order:
 * geometry, then occupants, then consumption, then adaption values, derived effective area and
 * climate factors, then heating, windows, insulation and reference constants. Geometry is split
 * into basement, heated floors and loft parts, and each part is weighted by its heated share
 * before the totals are added. The heating section builds the current system from the survey and a
 * synthetic reference system from the effective area. Several later steps read fields written by
 * earlier ones, so the order of calls inside transform matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Prideno.Source.Controls.ModuleCertificate;
using Prideno.Source.Controls.ModuleCommon.Misc;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Controls.ModuleSurvey.Heating;
using Prideno.Source.Data.Catalog;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel
{
    /// <summary>
    /// Holds no state of its own; every method works on the SimpleKernelData passed in or created
    /// by transform.
    /// </summary>
    class TransformerSurveyToKernel
    {
        /// <summary>
        /// Reads every question by its type and casts it to the expected question class, so the
        /// survey must hold one answer of each listed type. The result is a new kernel object.
        /// Later steps depend on fields set by earlier ones, for example the effective area that
        /// both the hot water demand and the reference heating system use.
        /// </summary>
        public SimpleKernelData transform(SurveyData surveyData, AdaptionData adaptionData)
        {
            var partsCat = PartsCatalog.GetInstance();

            var q0 = (QuestionAddress) surveyData.FindQuestionDataByType(typeof (QuestionAddress));
            var q1 = (QuestionYearOfConstruction)  surveyData.FindQuestionDataByType(typeof(QuestionYearOfConstruction));
            var q2 = (QuestionHouseLayout)         surveyData.FindQuestionDataByType(typeof(QuestionHouseLayout));
            var q3 = (QuestionSurfacesWindow)      surveyData.FindQuestionDataByType(typeof(QuestionSurfacesWindow));
            var q4 = (QuestionSurfacesBasement)    surveyData.FindQuestionDataByType(typeof(QuestionSurfacesBasement));
            var q5 = (QuestionBasementArea)        surveyData.FindQuestionDataByType(typeof(QuestionBasementArea));
            var q6 = (QuestionWallDimensions)      surveyData.FindQuestionDataByType(typeof(QuestionWallDimensions));
            var q7 = (QuestionWallMaterial)        surveyData.FindQuestionDataByType(typeof(QuestionWallMaterial));
            var q8 = (QuestionRoofStyle)           surveyData.FindQuestionDataByType(typeof(QuestionRoofStyle));
            var q8A= (QuestionRoofPitchMaterial)   surveyData.FindQuestionDataByType(typeof(QuestionRoofPitchMaterial));
            var q8B= (QuestionRoofFlatMaterial)    surveyData.FindQuestionDataByType(typeof(QuestionRoofFlatMaterial));
            var q9 = (QuestionFloorSlabBasement)   surveyData.FindQuestionDataByType(typeof(QuestionFloorSlabBasement));
            var q10= (QuestionFloorSlabTop)        surveyData.FindQuestionDataByType(typeof(QuestionFloorSlabTop));
            var q11= (QuestionInhabitantsHabitations)surveyData.FindQuestionDataByType(typeof(QuestionInhabitantsHabitations));
            var q12= (QuestionFloors)              surveyData.FindQuestionDataByType(typeof(QuestionFloors));
            var q13= (QuestionFloorHeight)         surveyData.FindQuestionDataByType(typeof(QuestionFloorHeight));
            var q14= (QuestionDormerWindows)       surveyData.FindQuestionDataByType(typeof(QuestionDormerWindows));
            var q15= (QuestionRoofPitchJambWall)   surveyData.FindQuestionDataByType(typeof(QuestionRoofPitchJambWall));
            var q16= (QuestionLivingAreas)         surveyData.FindQuestionDataByType(typeof(QuestionLivingAreas));
            var q17= (QuestionConsumptionEnergy)   surveyData.FindQuestionDataByType(typeof(QuestionConsumptionEnergy));
            var q18= (QuestionConsumptionHotWaterIncluded) surveyData.FindQuestionDataByType(typeof(QuestionConsumptionHotWaterIncluded));

            var q20= (QuestionHeatingOverview)               surveyData.FindQuestionDataByType(typeof(QuestionHeatingOverview));
            var q21= (QuestionHeatingDeviceCentral)          surveyData.FindQuestionDataByType(typeof(QuestionHeatingDeviceCentral));
            var q22= (QuestionHeatingDeviceCoveringOneFloor) surveyData.FindQuestionDataByType(typeof(QuestionHeatingDeviceCoveringOneFloor));
            var q23= (QuestionHeatingDeviceSingleThermalHeat)surveyData.FindQuestionDataByType(typeof(QuestionHeatingDeviceSingleThermalHeat));
            var q24= (QuestionHeatingDeviceSingleHotWater)   surveyData.FindQuestionDataByType(typeof(QuestionHeatingDeviceSingleHotWater));
            var q25= (QuestionHeatingDeviceSolar)            surveyData.FindQuestionDataByType(typeof(QuestionHeatingDeviceSolar));

            // The additional insulation question is created here instead of being looked up in the
            // survey, so its width, conductivity and percentage values come from a new instance.
            var q26 = new QuestionInsulationAdditional();


            // The local g is a shortcut to the same geometry object that
            // transformSurveyGeometryData and the effective area lines below write to.
            var k = new SimpleKernelData();
            var g = k.geometry;

            k.isAdaptionUsed = adaptionData.IsUsed;

            ModuleSurvey.CtModuleSurvey.GetRoofInsulationReference(surveyData); // has to be excuted before transformSurveyGeometryData() !

            // Fills k.geometry. If the shape can't be calculated, the geometry is left as it was
            // and the derived areas below start from those values.
            transformSurveyGeometryData(k, q6, q7, q12, q13, q15, q8, q14, q2, q16, q3, q4, q5);

            // The year is stored before heating is transformed because CreateCurHeatingSystem uses
            // k.yearOfConstruction as the distribution year of each device.
            k.yearOfConstruction    = q1.Year;
            k.countPerson           = q11.InhabitantsCount;
            // Wall thickness is scaled down by 100, so an answer of 36 is stored as 0.36.
            k.thicknessWall         = q7.Thickness/100;


            // Fills the energy source catalog entries and the averaged consumption figures from
            // the consumption questions.
            transformEnergySourceData(k, q17, q18);

            // The adaption values are copied whether or not adaption is in use. The room
            // temperature scaling further down therefore reacts to adaptRoomTemperature even when
            // isAdaptionUsed is false.
            k.adaptExchangeAir = adaptionData.AirExchangeRate/10;
            k.adaptRoomTemperature = adaptionData.RoomTemperature;
            k.adaptHotWaterAmount = adaptionData.HotWaterAmount;
            k.adaptHotWaterTemperature = adaptionData.HotWaterTemperature;
            k.adaptAreaEffective = adaptionData.AreaEffective;
            k.adaptBuildingUsage = adaptionData.BuildingUsage;


            // A positive adapted area replaces the calculated area, and the net volume then goes
            // with it; otherwise both area and volume come from the EnEV estimates. This must run
            // before AdaptHotWaterEnergyDemand and CreateRefHeatingSystem, which both read
            // areaTotalEffective.
            g.areaTotalEffective = (k.adaptAreaEffective > 0) ? k.adaptAreaEffective : g.areaTotalNettoEnEV;
            g.volumeTotalEffective = (k.adaptAreaEffective > 0) ? g.volumeTotalNetto : g.volumeTotalNettoEnEV;
            // With adaption the hot water reference demand is calculated from persons, amount and
            // temperature; without adaption the fixed value 12.5 is used.
            k.refDemandHotWater = (adaptionData.IsUsed) ? AdaptHotWaterEnergyDemand(k) : 12.5;

            // The adapted figure is used only when adaption is on and the figure is positive;
            // otherwise the master catalog value applies. It is scaled again further down.
            k.dailyTempFigure = (adaptionData.IsUsed && adaptionData.DailyTempFigure > 0) ? adaptionData.DailyTempFigure :
                MasterCatalog.GetInstance().MasterCatalogData.DailyTempFigure;

            // The lower internal heat source value applies only when adaption is on and the EnEV
            // inner heat source option is off.
            k.internalHeatSource = (adaptionData.IsUsed && !adaptionData.IsInnerHeatSourceEnEV) ? 10.773 : 21.96;

            // Runs after areaTotalEffective is set, because the reference heating system sizes its
            // nominal power and collector area from that area.
            transformSurveyHeatingData(k, q20, q21, q22, q23, q24, q25);

            k.exchangeAirBase = 0.5;
            // The air exchange is the base 0.5 plus 0.2 plus the adapted share, so an adapted
            // share of 0.3 gives 1.0.
            k.exchangeAir = k.exchangeAirBase + 0.2 + k.adaptExchangeAir;
            // The factor is 1 - 0.077 * (19 - T). For T = 21 that is 1.154, and for T = 17 it is
            // 0.846. A room temperature of zero or less leaves the figure unchanged.
            k.dailyTempFigure = ((k.adaptRoomTemperature > 0) ? 1 - 0.077*(19 - k.adaptRoomTemperature) : 1) * k.dailyTempFigure;
            // The building usage factor multiplies the figure only when adaption is on, and it
            // applies on top of the temperature factor.
            k.dailyTempFigure = k.isAdaptionUsed ? k.dailyTempFigure * k.adaptBuildingUsage : k.dailyTempFigure;
            k.sunDurationYear = q0.SunDurationYear;
            k.isPressureTestPlanned = false;

            // Each orientation's window type id is looked up in the parts catalog. Tea comes from
            // this lookup, and the same ids are looked up again below for Tcc.
            k.teaCurWindowsSouth  = partsCat.GetByPartTypeAndPartId(PartTypes.WindowTypes, q3.SurfaceWindowSouthWindowTypeId).Tea;
            k.teaCurWindowsNorth = partsCat.GetByPartTypeAndPartId(PartTypes.WindowTypes, q3.SurfaceWindowNorthWindowTypeId).Tea;
            k.teaCurWindowsWest = partsCat.GetByPartTypeAndPartId(PartTypes.WindowTypes, q3.SurfaceWindowWestWindowTypeId).Tea;
            k.teaCurWindowsEast = partsCat.GetByPartTypeAndPartId(PartTypes.WindowTypes, q3.SurfaceWindowEastWindowTypeId).Tea;

            k.tccCurWindowsSouth = partsCat.GetByPartTypeAndPartId(PartTypes.WindowTypes, q3.SurfaceWindowSouthWindowTypeId).Tcc;
            k.tccCurWindowsNorth = partsCat.GetByPartTypeAndPartId(PartTypes.WindowTypes, q3.SurfaceWindowNorthWindowTypeId).Tcc;
            k.tccCurWindowsWest  = partsCat.GetByPartTypeAndPartId(PartTypes.WindowTypes, q3.SurfaceWindowWestWindowTypeId).Tcc;
            k.tccCurWindowsEast  = partsCat.GetByPartTypeAndPartId(PartTypes.WindowTypes, q3.SurfaceWindowEastWindowTypeId).Tcc;

            k.tccCurWall         = q7.MaterialTcc;
            k.tccCurSlabTop      = q10.MaterialTcc;
            k.tccCurSlabBottom   = q9.MaterialTcc;
            k.tccCurBottomPlate = k.tccCurSlabBottom;
            // A flat roof takes its conductivity from the flat roof material question, and any
            // other roof style takes it from the pitched roof material question.
            k.tccCurRoof = (q8.RoofStyle==RoofStyles.FlatRoof) ? q8B.MaterialTcc : q8A.MaterialTcc;

            // Each part's conductivity is combined with the extra insulation layer through
            // SetTccByWidthOfAdditionalInsulation. The roof uses the flat or pitched insulation
            // values to match the roof style.
            k.tccCurAddInsulationWall = SetTccByWidthOfAdditionalInsulation(k.tccCurWall, q26.TccWallOutside, q26.WidthWallOutside);
            k.tccCurAddInsulationSlabTop = SetTccByWidthOfAdditionalInsulation(k.tccCurSlabTop, q26.TccSlabTop, q26.WidthSlabTop);
            k.tccCurAddInsulationSlabBottom = SetTccByWidthOfAdditionalInsulation(k.tccCurSlabBottom, q26.TccSlabBasement, q26.WidthSlabBasement);
            k.tccCurAddInsulationRoof = (q8.RoofStyle == RoofStyles.FlatRoof)
                ? SetTccByWidthOfAdditionalInsulation(k.tccCurRoof, q26.TccRoofFlat, q26.WidthRoofFlat)
                : SetTccByWidthOfAdditionalInsulation(k.tccCurRoof, q26.TccRoofPitch, q26.WidthRoofPitch);

            // Shares are turned from percent into fractions, so 40 becomes 0.4. All four are zero
            // when no additional insulation is available, even though the combined conductivities
            // above are still calculated.
            k.perCurAddInsulationWall = (!q26.IsAdditionalInsulationAvailable) ? 0 : q26.PercentageWallOutside/100;
            k.perCurAddInsulationSlabTop = (!q26.IsAdditionalInsulationAvailable) ? 0 : q26.PercentageSlabTop/100;
            k.perCurAddInsulationSlabBottom = (!q26.IsAdditionalInsulationAvailable) ? 0 : q26.PercentageSlabBasement/100;
            k.perCurAddInsulationRoof = (!q26.IsAdditionalInsulationAvailable) ? 0 : ((q8.RoofStyle == RoofStyles.FlatRoof)
                ? q26.PercentageRoofFlat
                : q26.PercentageRoofPitch)/100;

            //     *** Variables ***                                                           ***/
            //     *** Warning: all insulation values are in [W/m²K], not [W/mK]               ***/
            k.paybackInterestRate            = ReferenceConstants.paybackInterestRate;
            // Payback and reference conductivity values are copied unchanged from
            // ReferenceConstants; only the roof picks between the flat and pitched reference.
            k.paybackYears                   = ReferenceConstants.paybackYears;
            k.paybackSimulationCosts         = ReferenceConstants.paybackSimulationCosts;

            k.tccRefSlabTop                  = ReferenceConstants.tccRefSlabTop;
            k.tccRefSlabBottom               = ReferenceConstants.tccRefSlabBase;
            k.tccRefBottomPlate              = ReferenceConstants.tccRefBottomPlate;
            k.tccRefRoof                     = (q8.RoofStyle==RoofStyles.FlatRoof) ? ReferenceConstants.tccRefRoofFlat : ReferenceConstants.tccRefRoofPitched;
            k.tccRefWall                     = ReferenceConstants.tccRefWall;
            k.teaRefWindow                   = ReferenceConstants.teaRefWindow;
            k.tccRefWindow                   = ReferenceConstants.tccRefWindow;


            return k;
        }

        /// <summary>
        /// Combines a building part and an insulation layer in series by adding their resistances:
        /// 1 / (1/U + width/100 / (tccInsulation/1000)).
        /// </summary>
        private static double SetTccByWidthOfAdditionalInsulation(double tccBuildingPart, double tccInsulation, double insulationWidth)
        {
            // A width or insulation conductivity of zero or less returns the part value unchanged,
            // which also avoids dividing by zero. Example: part 1.0, insulation 35, width 10 gives
            // 0.1/0.035 = 2.857, and 1/(1 + 2.857) = 0.259.
            return ((tccInsulation <= 0) || (insulationWidth <= 0)) ? tccBuildingPart : 1/(1/tccBuildingPart + insulationWidth/100/(tccInsulation/1000));
        }

        #region Geometry
        /// <summary>
        /// Turns adapted hot water amount and temperature into a yearly demand per square metre. It
        /// needs k.countPerson and geometry.areaTotalEffective to be set already. Since areaBase
        /// appears in both the numerator and the divisor, it cancels, and the result equals daily
        /// kWh * 365 * persons / area.
        /// </summary>
        private static double AdaptHotWaterEnergyDemand(SimpleKernelData k)
        {
            var g = k.geometry;
            const double heatCapacity = 4.17;

            const double litersPerPersonPerDay = 0.5111111111111111;
            // The volume grows linearly with the adapted amount. An amount of 1 gives 0.5111 * 1 *
            // 1000 = 511.1.
            double hotWaterVolumePerDay = litersPerPersonPerDay * k.adaptHotWaterAmount * 1e3;

            // The temperature is counted above 15, so 45 degrees gives a difference of 30. Worked:
            // 4.17 * 511.1 * 30 = 63,940.
            double heatDemandPerDay = heatCapacity*hotWaterVolumePerDay*(k.adaptHotWaterTemperature-15);    // J/K

            // Dividing by 1000 and 3600 gives 63,940 / 3,600,000 = 0.01776 for the example.
            double hotWaterDemand = heatDemandPerDay/1000.0/3600.0;     // kWh/d
            double usedDays = 365.0;
            double areaBase = 29.2; // Literatur ibil24UmrechnungFlaecheEinwohner


            double hotWaterDemandPerYear = hotWaterDemand*usedDays/areaBase;
            // Example with 120 m² and 4 persons: 0.01776 * 365 / 29.2 = 0.2220, divided by 120 /
            // 29.2 / 4 = 1.0274, gives about 0.216.
            return hotWaterDemandPerYear/ (g.areaTotalEffective / areaBase / k.countPerson);    // kWh/(m²a)
        }
        /// <summary>
        /// Loads the seven energy source catalog entries into k.energySourceData and stores the
        /// averaged consumption of each carrier in k.decConsumption.
        /// </summary>
        private static void transformEnergySourceData(SimpleKernelData k,QuestionConsumptionEnergy qConsumptionEnergy, QuestionConsumptionHotWaterIncluded qConsumptionHotWaterIncluded)
        {
            var energyCat = EnergySource.GetInstance();

            var sd = k.energySourceData;

            // Each carrier is fetched from the EnergySource catalog by its type; the other catalog
            // entries are not used here.
            sd.energySourceOil = energyCat.GetByEnergySourceType(EnergySourceTypes.Oil);
            sd.energySourceGas = energyCat.GetByEnergySourceType(EnergySourceTypes.Gas);
            sd.energySourceLiquidGas = energyCat.GetByEnergySourceType(EnergySourceTypes.LiquidGas);
            sd.energySourceWood = energyCat.GetByEnergySourceType(EnergySourceTypes.Wood);
            sd.energySourceBrownCoal = energyCat.GetByEnergySourceType(EnergySourceTypes.BrownCoal);
            sd.energySourceElectricity = energyCat.GetByEnergySourceType(EnergySourceTypes.Electricity);
            sd.energySourceFernwaerme = energyCat.GetByEnergySourceType(EnergySourceTypes.Fernwaerme);

            // Averages come from the consumption question, one call per carrier.
            k.decConsumption.unitOil = qConsumptionEnergy.GetAverageConsumptionOil();
            k.decConsumption.unitGas = qConsumptionEnergy.GetAverageConsumptionGas();
            k.decConsumption.unitLiquidGas = qConsumptionEnergy.GetAverageConsumptionLiquidGas();
            k.decConsumption.unitWood = qConsumptionEnergy.GetAverageConsumptionWood();
            k.decConsumption.unitBrownCoal = qConsumptionEnergy.GetAverageConsumptionBrownCoal();
            k.decConsumption.unitElectricity = qConsumptionEnergy.GetAverageConsumptionElectricity();
            k.decConsumption.unitFernwaerme = qConsumptionEnergy.GetAverageConsumptionFernwaerme();

            // Usage is derived here only for oil, gas, liquid gas and wood, from each unit figure
            // and the shared hot-water-included answer. Brown coal, electricity and the district
            // heating carrier keep the usage already on k.decConsumption.
            k.decConsumption.usageOil = ConsumptionUsageTypeHelper.SetUsage(k.decConsumption.unitOil, qConsumptionHotWaterIncluded.IsConsumptionHotWaterIncluded);
            k.decConsumption.usageGas = ConsumptionUsageTypeHelper.SetUsage(k.decConsumption.unitGas, qConsumptionHotWaterIncluded.IsConsumptionHotWaterIncluded);
            k.decConsumption.usageLiquidGas = ConsumptionUsageTypeHelper.SetUsage(k.decConsumption.unitLiquidGas, qConsumptionHotWaterIncluded.IsConsumptionHotWaterIncluded);
            k.decConsumption.usageWood = ConsumptionUsageTypeHelper.SetUsage(k.decConsumption.unitWood, qConsumptionHotWaterIncluded.IsConsumptionHotWaterIncluded);
        }

        /// <summary>
        /// Calculates the building shape and stores per-part and total areas, volumes and wall
        /// surfaces in k.geometry, then returns k. When the input can't be turned into a valid
        /// shape it returns early and leaves k.geometry unchanged.
        /// </summary>
        public static SimpleKernelData transformSurveyGeometryData(SimpleKernelData k,
                                                            QuestionWallDimensions      qWallDimensions,
                                                            QuestionWallMaterial        qWallMaterial,
                                                            QuestionFloors              qFloors,
                                                            QuestionFloorHeight         qFloorHeight,
                                                            QuestionRoofPitchJambWall   qRoofPitchJambWall,
                                                            QuestionRoofStyle           qRoofStyle,
                                                            QuestionDormerWindows       qDormerWindows,
                                                            QuestionHouseLayout         qHouseLayout,
                                                            QuestionLivingAreas         qLivingAreas,
                                                            QuestionSurfacesWindow      qSurfacesWindow,
                                                            QuestionSurfacesBasement    qSurfacesBasement,
                                                            QuestionBasementArea        qBasementArea)
        {
            var   isPitchRoof        = true;

            var walls              = qWallDimensions.GetWallDimensions();

            // A wall thickness of zero or less falls back to 30.0 before it is passed to the shape
            // calculation.
            var wallThickness      = (qWallMaterial.Thickness <= 0) ? 30.0 : qWallMaterial.Thickness;
            var floorCount         = qFloors.FloorCount;
            var floorHeight        = qFloorHeight.FloorHeight;
            // An extra 0.3 is added to the entered floor height. A 2.5 floor height gives 2.8 per
            // floor for all wall and volume figures below.
            var floorHeightTotal   = floorHeight + 0.3;

            var roofJambHeight     = qRoofPitchJambWall.HeightJambWall;
            var roofPitch          = qRoofPitchJambWall.PitchRoof;

            var roofStyle          = qRoofStyle.RoofStyle;

            var formR              = qHouseLayout.GableTypeR;
            var formL              = qHouseLayout.GableTypeL;
            var formU              = qHouseLayout.GableTypeU;


            var g                 = k.geometry;


            // Leaves when no roof style is set, or when a non-flat roof has no gable type for any
            // of the three layouts. After this check RoofStyles.None can't occur.
            if (roofStyle == RoofStyles.None || (roofStyle != RoofStyles.FlatRoof && formR == GableTypes.None && formL == GableTypes.None && formU == GableTypes.None))
            {
                return k;
            }
            var gc                = new ModuleCommon.Kernel.ShapeCalculator.GeometryCalculator();

            // Both arrays are ordered south, west, north, east, and each layout calculator
            // receives them in that order.
            double[] dormerLengths = { qDormerWindows.DormerWindowSouthLength, qDormerWindows.DormerWindowWestLength, qDormerWindows.DormerWindowNorthLength, qDormerWindows.DormerWindowEastLength };
            int[] dormerCounts = { qDormerWindows.DormerWindowSouthCount, qDormerWindows.DormerWindowWestCount, qDormerWindows.DormerWindowNorthCount, qDormerWindows.DormerWindowEastCount };

            // Each layout calculator gets only the gable type of its own layout. For any other
            // layout type gc stays the freshly created calculator.
            switch (qHouseLayout.HouseLayoutType)
            {
                case HouseLayoutTypes.FormR:
                    gc = ModuleSurvey.HouseLayout.CtHouseLayoutFormR.CalculateGeometryData(walls, wallThickness, floorCount, floorHeightTotal, roofJambHeight, isPitchRoof, roofPitch, roofStyle, qHouseLayout.GableTypeR, dormerLengths, dormerCounts);
                    break;
                case HouseLayoutTypes.FormL:
                    gc = ModuleSurvey.HouseLayout.CtHouseLayoutFormL.CalculateGeometryData(walls, wallThickness, floorCount, floorHeightTotal, roofJambHeight, isPitchRoof, roofPitch, roofStyle, qHouseLayout.GableTypeL, dormerLengths, dormerCounts);
                    break;
                case HouseLayoutTypes.FormU:
                    gc = ModuleSurvey.HouseLayout.CtHouseLayoutFormU.CalculateGeometryData(walls, wallThickness, floorCount, floorHeightTotal, roofJambHeight, isPitchRoof, roofPitch, roofStyle, qHouseLayout.GableTypeU, dormerLengths, dormerCounts);
                    break;
            }

            // An invalid calculation stops here, so no partial geometry is written.
            if (!gc.isValid)
            {
                return k;
            }

            if ( LogX.Config.Log_GeometryCalculator ) LogX.Log( gc.ToString() );
            // The per-wall loops below index the calculator's wall arrays by the position in the
            // used wall infos. Requiring equal counts keeps those indexes in range.
            if (gc.surfaceWallsFloor.Length != qWallDimensions.GetUsedWallDimensionInfos().Length)
            {
                return k;
            }

            // Since None was ruled out above, isRoof is true exactly for non-flat roofs.
            var isRoof                 = (qRoofStyle.RoofStyle != RoofStyles.FlatRoof) && (qRoofStyle.RoofStyle != RoofStyles.None);
            var isBody                 = floorHeightTotal > 0 && floorCount > 0;
            var isBase                 = floorHeightTotal > 0 && (qBasementArea.BasementAvailable == BasementAvailableTypes.BasementAvailable);

            // The roof and basement shares turn percent into fractions, so a 50 % heated roof
            // gives 0.5.
            var percentageRoofHeated   = (isRoof && qLivingAreas.AreaRoofHeatedPercentage > 0) ? qLivingAreas.AreaRoofHeatedPercentage/100 : 0;
            // The floor share is all or nothing: any positive percentage gives 1.
            var percentageFloorsHeated = (isBody && qLivingAreas.AreaFloorsHeatedPercentage > 0) ? 1 : 0;
            var percentageBaseHeated   = (isBase && qLivingAreas.AreaBasementHeatedPercentage > 0) ? qLivingAreas.AreaBasementHeatedPercentage/100 : 0;

            // The surface of the basement above ground counts only with a basement and only when
            // it is a positive number.
            var surfaceBasementToAir   = (isBase && qSurfacesBasement.BasementToAirSurfaces > 0 && !Double.IsNaN(qSurfacesBasement.BasementToAirSurfaces)) ? qSurfacesBasement.BasementToAirSurfaces : 0;

            // A basement is calculated as a single storey (isBody false, one floor). Without one,
            // zero-filled wall arrays keep the later sums working.
            if (isBase)
            {
                g.baseData = CalculateGeometryBaseBody(k, gc, qWallDimensions, false, 1, floorHeightTotal, surfaceBasementToAir, percentageBaseHeated);
            }
            else
            {
                g.baseData = CalculateEmptyGeometryBaseBody(qWallDimensions);
            }

            if (isBody)
            {
                g.bodyData                 = CalculateGeometryBaseBody(k, gc, qWallDimensions, true, floorCount, floorHeightTotal, 0, percentageFloorsHeated);
            }
            else
            {
                g.bodyData = CalculateEmptyGeometryBaseBody(qWallDimensions);
            }


            // A pitched roof gets a loft part and copies the per-face roof surfaces. A flat roof
            // gets no loft data here.
            if (isRoof)
            {
                g.loftData                 = CalculateGeometryLoft(k, gc, qWallDimensions, floorHeightTotal, percentageRoofHeated);

                g.surfaceRoofTotal = gc.roofage;
                g.surfaceRoof = new double[gc.surfaceSlantedWalls.Count()];
                for (var i = 0; i<g.surfaceRoof.Count(); i++)
                    g.surfaceRoof[i] = gc.surfaceSlantedWalls[i];

            }
            else
            {
                // For a flat roof each of the four entries is set to the whole gc.roofage value.
                g.surfaceRoofTotal = gc.roofage;
                g.surfaceRoof      = new double[4];

                for (var i = 0; i<g.surfaceRoof.Count(); i++)
                    g.surfaceRoof[i] = gc.roofage;
            }



            // The basement is inside the thermal hull only when part of it is heated; the loft is
            // inside when part of it is heated or the roof is flat.
            g.isInThermalHullBase      = percentageBaseHeated > 0;
            g.isInThermalHullLoft      = percentageRoofHeated > 0 || qRoofStyle.RoofStyle==RoofStyles.FlatRoof;

            g.floorCount               = floorCount;
            g.roofPitch                = roofPitch;

            // Basement and loft are weighted by their heated fractions and the floors are always
            // counted fully. Example: basement 200 at 0.5, floors 400 and loft 150 at 0 give 100 +
            // 400 + 0 = 500.
            g.volumeTotalGross         = (g.baseData.volumeTotalGross * percentageBaseHeated) + (g.bodyData.volumeTotalGross * 1) + (g.loftData.volumeTotalGross * percentageRoofHeated);
            g.volumeTotalNetto         = (g.baseData.volumeTotalNetto * percentageBaseHeated) + (g.bodyData.volumeTotalNetto * 1) + (g.loftData.volumeTotalNetto * percentageRoofHeated);
            // The EnEV net volume is estimated as 76 % of the heated gross volume.
            g.volumeTotalNettoEnEV     = (g.volumeTotalGross * 0.76);

            g.areaFloorGross           = gc.areaFloorGross;
            g.areaFloorNetto           = gc.areaFloorNetto;
            g.areaTotalGross           = (g.baseData.areaTotalGross * percentageBaseHeated) + (g.bodyData.areaTotalGross * 1) + (g.loftData.areaTotalGross * percentageRoofHeated);
            g.areaTotalNetto           = (g.baseData.areaTotalNetto * percentageBaseHeated) + (g.bodyData.areaTotalNetto * 1) + (g.loftData.areaTotalNetto * percentageRoofHeated);
            // Floor heights from 2.5 to 3 use the factor 0.32; heights outside that range use
            // 1/floorHeight - 0.04. Example: a gross volume of 500 at 2.75 gives 160, and at 2.4
            // gives 500 * 0.3767 = 188.3.
            g.areaTotalNettoEnEV       = (g.volumeTotalGross * ((floorHeight > 3 || floorHeight < 2.5) ? ((1/floorHeight) - 0.04) : 0.32));
            // -- EnEV 2007 Anex A Nr. 2.5
            // -- ::S. 83 Abs. 2
            // -- Bei Raumhoehen zwischen 2,50 m und 3,00 m ist alternativ das beheizte Gebaeudevolumen mit 76 % des beheizten Bruttovolumens
            // -- abzuschaetzen. //{floorHeight/floorHeight = 1}
            // -- Alternativ darf fuer das Gebaeudevolumen der 32fache Wert der gesamte Nutzflaeche (gesamte Grundflaeche aller beheizten Geschosse)
            // -- angesetzt werden. //{=>(1/floorHeight) - 0.04}


            g.surfaceWindowsSouth      = qSurfacesWindow.SurfaceWindowSouth;
            g.surfaceWindowsNorth      = qSurfacesWindow.SurfaceWindowNorth;
            g.surfaceWindowsWest       = qSurfacesWindow.SurfaceWindowWest;
            g.surfaceWindowsEast       = qSurfacesWindow.SurfaceWindowEast;
            // The window total is the sum of the four entered window surfaces and is subtracted
            // from the wall total below.
            g.surfaceWindowsTotal      = g.surfaceWindowsSouth + g.surfaceWindowsNorth + g.surfaceWindowsWest + g.surfaceWindowsEast;

            // Per-wall normal surfaces include the floors always, and the basement and loft only
            // when their heated share is positive.
            g.surfaceWallsNormal                         = SumWalls(g.baseData.surfaceWallsNormal, (percentageBaseHeated>0), g.bodyData.surfaceWallsNormal, true, g.loftData.surfaceWallsNormal, (percentageRoofHeated > 0));
            g.surfaceWallsLoftDormerWindows              = gc.surfaceLoftDormers;

            // Wall totals include a basement or loft in full as soon as any part is heated, unlike
            // volumes and areas, which use the fraction.
            g.surfaceWallsTotal                          = (g.baseData.surfaceWallsTotal * ((percentageBaseHeated > 0)?1:0) ) + (g.bodyData.surfaceWallsTotal * 1) + (g.loftData.surfaceWallsTotal * ((percentageRoofHeated > 0)?1:0));
            g.surfaceWallsTotalCommonHeated              = (g.baseData.surfaceWallsTotalCommonHeated * ((percentageBaseHeated>0)?1:0) ) + (g.bodyData.surfaceWallsTotalCommonHeated * 1) + (g.loftData.surfaceWallsTotalCommonHeated * ((percentageRoofHeated>0)?1:0));
            g.surfaceWallsTotalCommonUnheated            = (g.baseData.surfaceWallsTotalCommonUnheated * ((percentageBaseHeated>0)?1:0) ) + (g.bodyData.surfaceWallsTotalCommonUnheated * 1) + (g.loftData.surfaceWallsTotalCommonUnheated * ((percentageRoofHeated>0)?1:0));
            g.surfaceWallsTotalInGround                  = (g.baseData.surfaceWallsTotalInGround * ((percentageBaseHeated>0)?1:0));
            g.surfaceWallsTotalNormal                    = (g.baseData.surfaceWallsTotalNormal * ((percentageBaseHeated>0)?1:0) )   + (g.bodyData.surfaceWallsTotalNormal * 1)   + (g.loftData.surfaceWallsTotalNormal * ((percentageRoofHeated>0)?1:0)) + (g.surfaceWallsLoftDormerWindows * ((percentageRoofHeated>0)?1:0));
            // Dormer walls end up in this figure either way: if the loft is heated they are
            // already in surfaceWallsTotalNormal, and otherwise they are added back here.
            g.surfaceWallsTotalNormalNoWindows           = g.surfaceWallsTotalNormal - g.surfaceWindowsTotal + (g.surfaceWallsLoftDormerWindows * ((percentageRoofHeated>0)?0:1));

            return k;
        }

        /// <summary>
        /// Adds per-wall arrays element by element, skipping null arrays and arrays whose flag is
        /// false.
        /// </summary>
        private static double[] SumWalls(double[] baseDataSurfaceWallsNormal, bool useBase, double[] bodyDataSurfaceWallsNormal, bool useBody, double[] loftDataSurfaceWallsNormal, bool useLoft)
        {
            // find count of walls
            var counterWalls = 0;
            // The length comes from the first non-null array in the order body, base, loft. All
            // three null gives an empty result, and any other non-null array must be at least this
            // long.
            if (counterWalls == 0 && bodyDataSurfaceWallsNormal != null) counterWalls = bodyDataSurfaceWallsNormal.Length;
            if (counterWalls == 0 && baseDataSurfaceWallsNormal != null) counterWalls = baseDataSurfaceWallsNormal.Length;
            if (counterWalls == 0 && loftDataSurfaceWallsNormal != null) counterWalls = loftDataSurfaceWallsNormal.Length;

            var result = new double[counterWalls];
            for (var i = 0; i < counterWalls; i++)
            {
                if (baseDataSurfaceWallsNormal != null)  result[i] += useBase ? baseDataSurfaceWallsNormal[i] : 0;
                if (bodyDataSurfaceWallsNormal != null)  result[i] += useBody ? bodyDataSurfaceWallsNormal[i] : 0;
                if (loftDataSurfaceWallsNormal != null)  result[i] += useLoft ? loftDataSurfaceWallsNormal[i] : 0;
            }

            return result;
        }
        /// <summary>
        /// Builds an unheated placeholder part with one zero entry per wall, so the sums that
        /// follow can index it like a real part. Areas, volumes and totals are not set here.
        /// </summary>
        private static GeometryPartData CalculateEmptyGeometryBaseBody(QuestionWallDimensions qWallDimensions)
        {
            var result = new GeometryPartData();

            var countWalls = qWallDimensions.WallCount;

            result.surfaceWalls = new double[countWalls];
            result.surfaceWallsCommonHeated = new double[countWalls];
            result.surfaceWallsCommonUnheated = new double[countWalls];
            result.surfaceWallsInGround = new double[countWalls];
            result.surfaceWallsNormal = new double[countWalls];


            for (var i = 0; i < countWalls; i++)
            {
                result.surfaceWalls[i] = 0;
                result.surfaceWallsNormal[i] = 0;
                result.surfaceWallsInGround[i] = 0;
                result.surfaceWallsCommonHeated[i] = 0;
                result.surfaceWallsCommonUnheated[i] = 0;
            }

            return result;
        }
        /// <summary>
        /// Builds a basement (isBody false) or the stack of heated floors (isBody true). For each
        /// wall it splits the surface into common heated, common unheated and normal parts, and for
        /// a basement it also splits off the part in the ground.
        /// </summary>
        private static GeometryPartData CalculateGeometryBaseBody(SimpleKernelData k, ModuleCommon.Kernel.ShapeCalculator.GeometryCalculator gc, QuestionWallDimensions qWallDimensions, bool isBody, int floorCount, double floorHeightTotal, double surfaceBasementToAir, double percentageHeated)
        {
            var g = k.geometry;

            var result = new GeometryPartData();

            // A basement always counts as one storey, whatever floorCount is passed.
            floorCount = isBody ? floorCount : 1;

            // Areas and volumes are the calculator's per-floor values times the storey count.
            result.areaTotalGross = (gc.areaFloorGross * floorCount);
            result.areaTotalNetto = (gc.areaFloorNetto * floorCount);
            result.volumeTotalGross = (gc.volumeFloorGross * floorCount);
            result.volumeTotalNetto = (gc.volumeFloorNetto * floorCount);

            var countWalls = qWallDimensions.WallCount;

            result.surfaceWalls = new double[countWalls];
            result.surfaceWallsCommonHeated = new double[countWalls];
            result.surfaceWallsCommonUnheated = new double[countWalls];
            result.surfaceWallsInGround = new double[countWalls];
            result.surfaceWallsNormal = new double[countWalls];

            result.percentageHeated = percentageHeated;

            // Arrays are sized by WallCount but filled only for the used wall infos. Entries past
            // that count stay zero.
            var wallInfos = qWallDimensions.GetUsedWallDimensionInfos();
            var wallInfosCount = wallInfos.Length;
            for (var i = 0; i<wallInfosCount; i++)
            {
                QuestionWallDimensionInfoData wallInfo = wallInfos[i];

                // Example: a per-floor wall surface of 28 over 2 floors gives 56.
                result.surfaceWalls[i] = floorCount * (isBody? gc.surfaceWallsFloor[i] : gc.surfaceWallsBasement[i]);


                // A full-width common wall covers the whole surface when also full height. At a
                // partial height only floors count it: wall length times the height clamped to the
                // building height. Example: length 10, height 4, 2 floors of 2.8 gives 10 * 4 =
                // 40.
                if ( wallInfo.commonWallsHeatedWidthFull == true )
                {
                    if (wallInfo.commonWallsHeatedHeightFull == true)
                        result.surfaceWallsCommonHeated[i] = result.surfaceWalls[i];
                    else if (wallInfo.commonWallsHeatedHeight > 0)
                    {
                        if ( isBody )
                            result.surfaceWallsCommonHeated[i] = wallInfo.wallDimension * AdaptHeight(wallInfo.commonWallsHeatedHeight, floorHeightTotal, floorCount);  //Assumption: windows of commonWalls are considered
                        else // isBase
                            result.surfaceWallsCommonHeated[i] = 0;
                    }
                }
                else if ( wallInfo.commonWallsHeatedWidth > 0 )
                {
                    // A partial width at full height spans every storey: width * floorHeightTotal
                    // * floorCount. At a partial height floors use the clamped height and a
                    // basement gets zero.
                    if (wallInfo.commonWallsHeatedHeightFull == true)
                        result.surfaceWallsCommonHeated[i] = wallInfo.commonWallsHeatedWidth * floorHeightTotal * floorCount; //Assumption: windows are NOT considered
                    else if (wallInfo.commonWallsHeatedHeight > 0)
                    {
                        if (isBody)
                            result.surfaceWallsCommonHeated[i] = wallInfo.commonWallsHeatedWidth * AdaptHeight(wallInfo.commonWallsHeatedHeight, floorHeightTotal, floorCount); //Assumption: windows are NOT considered
                        else // isBase
                            result.surfaceWallsCommonHeated[i] = 0;
                    }
                }

                // Common walls toward unheated neighbours follow the same rules as the heated ones
                // above.
                if ( wallInfo.commonWallsUnheatedWidthFull == true)
                {
                    if (wallInfo.commonWallsUnheatedHeightFull == true)
                        result.surfaceWallsCommonUnheated[i] = result.surfaceWalls[i];
                    else if (wallInfo.commonWallsUnheatedHeight > 0)
                    {
                        if ( isBody )
                            result.surfaceWallsCommonUnheated[i] = wallInfo.wallDimension * AdaptHeight(wallInfo.commonWallsUnheatedHeight, floorHeightTotal, floorCount); //Assumption: windows of commonWalls are considered
                        else // isBase
                            result.surfaceWallsCommonUnheated[i] = 0;
                    }
                }
                else if ( wallInfo.commonWallsUnheatedWidth > 0 )
                {
                    if (wallInfo.commonWallsUnheatedHeightFull == true)
                        result.surfaceWallsCommonUnheated[i] = wallInfo.commonWallsUnheatedWidth * floorHeightTotal * floorCount; //Assumption: windows are NOT considered
                    else if (wallInfo.commonWallsUnheatedHeight > 0)
                    {
                        if (isBody)
                            result.surfaceWallsCommonUnheated[i] = wallInfo.commonWallsUnheatedWidth * AdaptHeight(wallInfo.commonWallsUnheatedHeight, floorHeightTotal, floorCount); //Assumption: windows are NOT considered
                        else // isBase
                            result.surfaceWallsCommonUnheated[i] = 0;
                    }
                }

                // Whatever is not a common wall counts as normal surface. With 56 total and 40
                // common heated that leaves 16.
                result.surfaceWallsNormal[i] = result.surfaceWalls[i] - result.surfaceWallsCommonHeated[i] - result.surfaceWallsCommonUnheated[i];

                result.surfaceWallsTotal += result.surfaceWalls[i];
                result.surfaceWallsTotalNormal += result.surfaceWallsNormal[i];
                result.surfaceWallsTotalCommonHeated += result.surfaceWallsCommonHeated[i];
                result.surfaceWallsTotalCommonUnheated += result.surfaceWallsCommonUnheated[i];
            }

            // For a basement, everything in the normal surface except the part above ground is
            // treated as in the ground, and that share is spread over the walls in proportion to
            // their normal surface.
            if (!isBody)
            {
                result.surfaceWallsTotalInGround = result.surfaceWallsTotalNormal - surfaceBasementToAir;
                for (var i = 0; i < wallInfosCount; i++)
                {
                    // Example: normals 30 and 10 (total 40) with 8 above ground give 32 in the
                    // ground. The walls get 24 and 8 in the ground and keep 6 and 2 as normal.
                    result.surfaceWallsInGround[i]    = result.surfaceWallsNormal[i] / result.surfaceWallsTotalNormal * result.surfaceWallsTotalInGround;
                    result.surfaceWallsNormal[i]   = result.surfaceWallsNormal[i] - result.surfaceWallsInGround[i];
                }

                result.surfaceWallsTotalNormal = result.surfaceWallsTotalNormal - result.surfaceWallsTotalInGround;
            }

            return result;
        }
        /// <summary>
        /// Builds the loft part from the roof volume and the loft wall surfaces. Common walls count
        /// here only when marked full height.
        /// </summary>
        private static GeometryPartData CalculateGeometryLoft(SimpleKernelData k, ModuleCommon.Kernel.ShapeCalculator.GeometryCalculator gc, QuestionWallDimensions qWallDimensions, double floorHeightTotal, double percentageHeated)
        {
            var g = k.geometry;

            var result = new GeometryPartData();

            // The loft area is one floor's area, and its volume comes from the roof volume, not a
            // floor volume.
            result.areaTotalGross = gc.areaFloorGross;
            result.areaTotalNetto = gc.areaFloorNetto;
            result.volumeTotalGross = gc.volumeRoofGross;
            result.volumeTotalNetto = gc.volumeRoofNetto;

            var countWalls = qWallDimensions.WallCount;

            result.surfaceWalls = new double[countWalls];
            result.surfaceWallsCommonHeated = new double[countWalls];
            result.surfaceWallsCommonUnheated = new double[countWalls];
            result.surfaceWallsInGround = new double[countWalls];
            result.surfaceWallsNormal = new double[countWalls];

            result.percentageHeated = percentageHeated;

            var wallInfos = qWallDimensions.GetUsedWallDimensionInfos();
            var wallInfosCount = wallInfos.Length;
            for (var i = 0; i<wallInfosCount; i++)
            {
                QuestionWallDimensionInfoData wallInfo = wallInfos[i];

                // Loft wall surfaces come straight from the calculator with no storey factor.
                result.surfaceWalls[i] = gc.surfaceWallsLoft[i];

                // Assumptions:
                // * roof itself is not included in CommonWall
                // * area only (no windows included), due to implicit windows of roof

                if (wallInfo.commonWallsHeatedWidthFull)
                {
                    // A partial-width common wall takes the same share of the loft surface as of
                    // the wall length. Example: width 4 on a 10 m wall with 15 m² of loft wall
                    // gives 6.
                    if (wallInfo.commonWallsHeatedHeightFull)
                        result.surfaceWallsCommonHeated[i] = result.surfaceWalls[i];
                }
                else if (wallInfo.commonWallsHeatedWidth > 0 && wallInfo.commonWallsHeatedHeightFull)
                    result.surfaceWallsCommonHeated[i] = wallInfo.commonWallsHeatedWidth * result.surfaceWalls[i]/wallInfo.wallDimension;


                // Unheated common walls use the same full-height rule and width share as the
                // heated ones.
                if (wallInfo.commonWallsUnheatedWidthFull)
                {
                    if (wallInfo.commonWallsUnheatedHeightFull)
                        result.surfaceWallsCommonUnheated[i] = result.surfaceWalls[i];
                }
                else if (wallInfo.commonWallsUnheatedWidth > 0 && wallInfo.commonWallsUnheatedHeightFull)
                    result.surfaceWallsCommonUnheated[i] = wallInfo.commonWallsUnheatedWidth * result.surfaceWalls[i]/wallInfo.wallDimension;

                // A loft has no surface in the ground, so the normal surface is the wall minus
                // both common parts.
                result.surfaceWallsInGround[i] = 0;
                result.surfaceWallsNormal[i] = result.surfaceWalls[i] - result.surfaceWallsCommonHeated[i] - result.surfaceWallsCommonUnheated[i] - result.surfaceWallsInGround[i];

                result.surfaceWallsTotal += result.surfaceWalls[i];
                result.surfaceWallsTotalNormal += result.surfaceWallsNormal[i];
                result.surfaceWallsTotalCommonHeated += result.surfaceWallsCommonHeated[i];
                result.surfaceWallsTotalCommonUnheated += result.surfaceWallsCommonUnheated[i];
                result.surfaceWallsTotalInGround += result.surfaceWallsInGround[i];
            }

            return result;
        }

        /// <summary>
        /// Caps a common wall height at the total height of the counted storeys. Example: 7 with 2
        /// floors of 2.8 becomes 5.6, while 4 stays 4.
        /// </summary>
        private static double AdaptHeight(double height, double floorHeightTotal, double floorCount)
        {
            return (height > floorHeightTotal * floorCount) ? floorHeightTotal * floorCount : height;   // assumption: wall height cannot be larger as floor height!
        }

        #endregion



        #region Heating
        /// <summary>
        /// Builds the current heating system from the survey answers, then the reference system.
        /// The reference reads geometry.areaTotalEffective, so that must be set before this runs.
        /// </summary>
        private static SimpleKernelData transformSurveyHeatingData(SimpleKernelData k, QuestionHeatingOverview qHeatingOverview, QuestionHeatingDeviceCentral qHeatingDeviceCentral, QuestionHeatingDeviceCoveringOneFloor qHeatingDeviceCoveringOneFloor, QuestionHeatingDeviceSingleThermalHeat qHeatingDeviceSingleThermalHeat, QuestionHeatingDeviceSingleHotWater qHeatingDeviceSingleHotWater, QuestionHeatingDeviceSolar qHeatingDeviceSolar)
        {
            var energyCat = EnergySource.GetInstance();

            CreateCurHeatingSystem(k, qHeatingOverview, qHeatingDeviceCentral, qHeatingDeviceCoveringOneFloor, qHeatingDeviceSingleThermalHeat, qHeatingDeviceSingleHotWater, qHeatingDeviceSolar);
            CreateRefHeatingSystem(k);

            return k;
        }

        /// <summary>
        /// Collects one subsystem for each valid device entry of the four device questions, in the
        /// order central, one-floor, single thermal, single hot water. Solar collectors are not a
        /// subsystem; they only fill the collector figures.
        /// </summary>
        public static void CreateCurHeatingSystem(SimpleKernelData k,
                                                  QuestionHeatingOverview qHeatingOverview,
                                                  QuestionHeatingDeviceCentral qHeatingDeviceCentral,
                                                  QuestionHeatingDeviceCoveringOneFloor qHeatingDeviceCoveringOneFloor,
                                                  QuestionHeatingDeviceSingleThermalHeat qHeatingDeviceSingleThermalHeat,
                                                  QuestionHeatingDeviceSingleHotWater qHeatingDeviceSingleHotWater,
                                                  QuestionHeatingDeviceSolar qHeatingDeviceSolar)
        {
            k.curHeatingSystemData = new HeatingSystemData();
            var subsystems = new List<HeatingSubsystemData>();

            // Each call adds to the same list. The device year of the building, set in transform,
            // becomes each subsystem's distribution year.
            CreateSubsystems(subsystems, HeatingTypes.DeviceCentral, qHeatingDeviceCentral.HeatingData, qHeatingOverview, k.yearOfConstruction);
            CreateSubsystems(subsystems, HeatingTypes.DeviceCoveringOneFloor, qHeatingDeviceCoveringOneFloor.HeatingData, qHeatingOverview, k.yearOfConstruction);
            CreateSubsystems(subsystems, HeatingTypes.DeviceSingleThermalHeat, qHeatingDeviceSingleThermalHeat.HeatingData, qHeatingOverview, k.yearOfConstruction);
            CreateSubsystems(subsystems, HeatingTypes.DeviceSingleHotWater, qHeatingDeviceSingleHotWater.HeatingData, qHeatingOverview, k.yearOfConstruction);

            k.curHeatingSystemData.subsystems = subsystems.ToArray();
            // The total collector area is the sum of the four orientations, which are also stored
            // one by one.
            k.curHeatingSystemData.solarCollectorArea = qHeatingDeviceSolar.CollectorAreaSouth + qHeatingDeviceSolar.CollectorAreaWest + qHeatingDeviceSolar.CollectorAreaNorth + qHeatingDeviceSolar.CollectorAreaEast;
            k.curHeatingSystemData.solarCollectorAreaSouth = qHeatingDeviceSolar.CollectorAreaSouth;
            k.curHeatingSystemData.solarCollectorAreaWest = qHeatingDeviceSolar.CollectorAreaWest;
            k.curHeatingSystemData.solarCollectorAreaNorth = qHeatingDeviceSolar.CollectorAreaNorth;
            k.curHeatingSystemData.solarCollectorAreaEast = qHeatingDeviceSolar.CollectorAreaEast;
            k.curHeatingSystemData.solarHeatingEfficiencyDT50K = GetSolarDeviceEfficiencyDeltaTeta50K(qHeatingDeviceSolar.HeatingDeviceType);
            k.curHeatingSystemData.solarHeatingEfficiencyDT30K = GetSolarDeviceEfficiencyDeltaTeta30K(qHeatingDeviceSolar.HeatingDeviceType);
            k.curHeatingSystemData.solarThermalBufferSize = qHeatingDeviceSolar.SolarThermalBufferSize;
            k.curHeatingSystemData.solarCollectorIsFlatType = (qHeatingDeviceSolar.HeatingDeviceType == HeatingDeviceTypes.SolarThermieKollectorFlach);
            // Solar use for heating or hot water is true when at least one overview row has the
            // matching solar flag set.
            k.curHeatingSystemData.solarIsUsedForThermalHeat = CountSolarSupportedFlags(0, qHeatingOverview) > 0;
            k.curHeatingSystemData.solarIsUsedForHotWater = CountSolarSupportedFlags(1, qHeatingOverview) > 0;
            k.curHeatingSystemData.hasPanelHeating = qHeatingOverview.IsPanelHeatingAvailable;
            k.curHeatingSystemData.hasInsulationHeatingPipe = qHeatingOverview.IsInsulationHeatingPipeAvailable;
        }

        /// <summary>
        /// Builds a reference heating system from synthetic questions instead of survey answers:
        /// one central gas device of this year with full heating and hot water share, panel
        /// heating, insulated pipes and solar support.
        /// </summary>
        public static void CreateRefHeatingSystem(SimpleKernelData k)
        {
            var g                = k.geometry;
            k.refHeatingSystemData = new HeatingSystemData();
            var qYoc             = new QuestionYearOfConstruction();
            var qOverview        = new QuestionHeatingOverview();
            var qCentral         = new QuestionHeatingDeviceCentral();
            var qCentralData     = new HeatingData();

            // The reference device and its distribution both take the current year from
            // DateTime.Today.
            qYoc.Year = DateTime.Today.Year;
            qOverview.HeatingTypeACount = 1;
            qOverview.HeatingTypeAIsSolarSupportedHotWater = true;
            qOverview.HeatingTypeAIsSolarSupportedThermalHeat = true;
            qOverview.HeatingTypeAPercentageHotWater = 100;
            qOverview.HeatingTypeAPercentageThermalHeat = 100;
            qOverview.IsPanelHeatingAvailable = true;
            qOverview.IsInsulationHeatingPipeAvailable = true;

            qCentralData.EnergySourceType = EnergySourceTypes.Gas;
            qCentralData.HeatingControlTypeA = HeatingControlTypes.ThermostaticValve;
            qCentralData.HeatingControlTypeB = HeatingControlTypes.AtmosphericConditionControlled;
            qCentralData.HeatingControlTypeC = HeatingControlTypes.NightSetback;
            qCentralData.HeatingDeviceType = HeatingDeviceTypes.KesselBrennwertVerbessert;
            qCentralData.IsCirculationHotWaterAvailable = CirculationHotWaterAvailableTypes.Available;
            // Power grows with the effective area as 0.42 * area^0.7. Example: 150 m² gives 0.42 *
            // 33.36 = 14.0.
            qCentralData.NominalPower = 0.42d * Math.Pow( g.areaTotalEffective, 0.7d );
            qCentralData.PercentageHotWater = 100;
            qCentralData.PercentageThermalHeat = 100;
            qCentralData.YearOfConstruction = qYoc.Year;

            qCentral.HeatingData.Add(qCentralData);


            var subsystems       = new List<HeatingSubsystemData>();

            CreateSubsystems(subsystems, HeatingTypes.DeviceCentral, qCentral.HeatingData, qOverview, qYoc.Year);

            k.refHeatingSystemData.subsystems = subsystems.ToArray();
            // The collector area is a tenth of the effective area, all facing south. With 150 m²
            // that is 15 m² and, at 150 per m², a buffer of 2250.
            k.refHeatingSystemData.solarCollectorArea = g.areaTotalEffective/10;
            k.refHeatingSystemData.solarCollectorAreaSouth = k.refHeatingSystemData.solarCollectorArea;
            k.refHeatingSystemData.solarCollectorAreaWest = 0;
            k.refHeatingSystemData.solarCollectorAreaNorth = 0;
            k.refHeatingSystemData.solarCollectorAreaEast = 0;
            k.refHeatingSystemData.solarHeatingEfficiencyDT50K = GetSolarDeviceEfficiencyDeltaTeta50K(HeatingDeviceTypes.SolarThermieKollectorRoehreSpiegel);
            k.refHeatingSystemData.solarHeatingEfficiencyDT30K = GetSolarDeviceEfficiencyDeltaTeta30K(HeatingDeviceTypes.SolarThermieKollectorRoehreSpiegel);
            k.refHeatingSystemData.solarIsUsedForThermalHeat = true;
            k.refHeatingSystemData.solarIsUsedForHotWater = true;
            k.refHeatingSystemData.solarCollectorIsFlatType = false;
            k.refHeatingSystemData.solarThermalBufferSize = k.refHeatingSystemData.solarCollectorArea * 150; //150l per m²
            k.refHeatingSystemData.hasPanelHeating = qOverview.IsPanelHeatingAvailable;
            k.refHeatingSystemData.hasInsulationHeatingPipe = qOverview.IsInsulationHeatingPipeAvailable;
        }

        /// <summary>
        /// Appends one subsystem for each valid device entry of the given heating type to the
        /// shared list. The number of entries read comes from the overview row count for that type,
        /// so heatingDataList must hold at least that many entries.
        /// </summary>
        private static void CreateSubsystems(List<HeatingSubsystemData> subsystems,
                                             HeatingTypes heatingType,
                                             List<HeatingData> heatingDataList,
                                             QuestionHeatingOverview qHeatingOverview,
                                             int yearOfConstruction)
        {
            var energyCat = EnergySource.GetInstance();
            // Solar flag counts are taken across all overview rows once, then shared by every
            // device of this type when splitting solar supply.
            var isSolarSupportedToThermalHeatCount = CountSolarSupportedFlags(0, qHeatingOverview);
            var isSolarSupportedToHotWaterCount = CountSolarSupportedFlags(1, qHeatingOverview);
            // The row index is the numeric value of the heating type, so the overview rows must be
            // laid out in the HeatingTypes order.
            for (var i = 0; i < qHeatingOverview.GetRowByIndex((int) heatingType).count; i++)
            {
                var heatingData  = heatingDataList[i];
                var overviewRowData = qHeatingOverview.GetRowByIndex((int) heatingType);

                // Invalid entries are skipped, so the list can end up with fewer subsystems than
                // the row count.
                if (!heatingData.IsValid()) continue;
                var s            = new HeatingSubsystemData();

                subsystems.Add(s);

                s.heatingType        = heatingType;
                s.energySourceType   = heatingData.EnergySourceType;
                // Night setback counts as present if any of the three control slots holds it.
                s.hasNightSetback    = (heatingData.HeatingControlTypeA == HeatingControlTypes.NightSetback) || (heatingData.HeatingControlTypeB == HeatingControlTypes.NightSetback) || (heatingData.HeatingControlTypeC == HeatingControlTypes.NightSetback);
                s.energySource       = energyCat.GetByEnergySourceType(s.energySourceType);

                s.thermalHeatData    = CreateThermalHeatData(heatingData, yearOfConstruction, overviewRowData, isSolarSupportedToThermalHeatCount);
                s.hotWaterData       = CreateHotWaterData(heatingData, yearOfConstruction, overviewRowData, isSolarSupportedToHotWaterCount);
                // A device that supplies both heating and hot water is marked as having implicit
                // hot water storage.
                s.hasImplicitHotWaterStorage = s.thermalHeatData.percentageSupply > 0 && s.hotWaterData.percentageSupply > 0;
            }
        }

        /// <summary>
        /// Returns the first catalog entry's CE1 value as a fraction, so 75 becomes 0.75, or 0 when
        /// the catalog has no entry for the device type.
        /// </summary>
        private static double GetSolarDeviceEfficiencyDeltaTeta50K(HeatingDeviceTypes heatingDeviceType)
        {
            var deviceCatItemList = HeatingDeviceSpecification.GetInstance().GetByHeatingDeviceType(heatingDeviceType);
            if (deviceCatItemList != null && deviceCatItemList.Count() > 0)
            {
                return deviceCatItemList[0].EfficiencyCE1/100.0;
            }
            return 0;
        }

        private static double GetSolarDeviceEfficiencyDeltaTeta30K(HeatingDeviceTypes heatingDeviceType)
        {
            var deviceCatItemList = HeatingDeviceSpecification.GetInstance().GetByHeatingDeviceType(heatingDeviceType);
            if (deviceCatItemList != null && deviceCatItemList.Count() > 0)
            {
                return deviceCatItemList[0].EfficiencyCE2/100.0;
            }
            return 0;
        }

        /// <summary>
        /// Counts the true values in one overview column; index 0 is the heating column and index 1
        /// the hot water column, as the callers use them.
        /// </summary>
        private static int CountSolarSupportedFlags(int index, QuestionHeatingOverview qHeatingOverview)
        {
            var count = 0;
            foreach (var isSolarSupported in qHeatingOverview.GetIsSolarSupportedColByIndex(index))
            {
                count += isSolarSupported ? 1 : 0;
            }

            return count;
        }

        /// <summary>
        /// Supply is the row share times the device share. Example: 60 % and 50 % give 0.3. Solar
        /// supply splits the row share over solar rows and devices: 100 % with 2 solar rows and 2
        /// devices gives 0.25. Heating devices never have circulation.
        /// </summary>
        private static HeatingDeviceData CreateThermalHeatData(HeatingData data, int yearOfConstructionBuilding, QuestionHeatingOverviewRowData overviewRowData, int isSolarSupportedCount)
        {
            return new HeatingDeviceData
            {
                deviceType = data.HeatingDeviceType,
                yocGeneration = data.YearOfConstruction,
                yocDistribution = yearOfConstructionBuilding,
                nominalPower = data.NominalPower,
                percentageSupply = (overviewRowData.percentageThermalHeat/100.0) * (data.PercentageThermalHeat / 100.0),
                PercentageSolarSupply = overviewRowData.isSolarSupportedThermalHeat ? (overviewRowData.percentageThermalHeat/100.0) / isSolarSupportedCount / overviewRowData.count : 0.0,
                hasCirculation = false
            };
        }

        /// <summary>
        /// Same share rules as the heating side, using the hot water percentages. Circulation is
        /// taken from the device's circulation answer.
        /// </summary>
        private static HeatingDeviceData CreateHotWaterData(HeatingData data, int yearOfConstructionBuilding, QuestionHeatingOverviewRowData overviewRowData, int isSolarSupportedCount)
        {
            return new HeatingDeviceData
            {
                deviceType = data.HeatingDeviceType,
                yocGeneration = data.YearOfConstruction,
                yocDistribution = yearOfConstructionBuilding,
                nominalPower = data.NominalPower,
                percentageSupply = (overviewRowData.percentageHotWater / 100.0) * (data.PercentageHotWater / 100.0),
                PercentageSolarSupply = overviewRowData.isSolarSupportedHotWater ? (overviewRowData.percentageHotWater / 100.0) / isSolarSupportedCount / overviewRowData.count : 0.0,
                hasCirculation = data.IsCirculationHotWaterAvailable == CirculationHotWaterAvailableTypes.Available
            };
        }


        #endregion

    }
}
