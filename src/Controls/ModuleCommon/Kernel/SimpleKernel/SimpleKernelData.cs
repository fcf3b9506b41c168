/*
 * Holds the inputs and results of the simple engineering model as plain public fields.
 * SimpleKernelData is the root object and contains the smaller records defined below. Most results
 * come in pairs: a cur set for the surveyed building and a ref set for the reference building,
 * each with its own thermal data, heating system, energy balance, per-source demands and payback
 * costs. Only GeometryData and EnergyBalanceData have logic beyond ToString: a validity check, and
 * loss and gain arrays with their sums. Each class's ToString passes the object itself to
 * StringX.ToString.
 */
using Prideno.Source.Utility.Misc;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Data;
using Prideno.Source.Data.Catalog;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel
{
    // Strukturen für Ein- und Ausgabe des neuen einfachen Ingenieurmodells in der Kernel-Klasse

    public class SimpleKernelData
    {
        /// <summary>
        /// Nested records are created together with this object, so callers can write into them at
        /// once without a null check.
        /// </summary>
        public DeclaredEnergyCosumptionData decConsumption = new DeclaredEnergyCosumptionData();
        public GeometryData geometry = new GeometryData();
        public ThermalData curThermalData = new ThermalData();
        public ThermalData refThermalData = new ThermalData();
        public HeatingSystemData curHeatingSystemData = new HeatingSystemData();
        public HeatingSystemData refHeatingSystemData = new HeatingSystemData();
        public EnergySourcesData energySourceData = new EnergySourcesData();
        public EnergyBalanceData curEnergyBalanceData = new EnergyBalanceData();
        /// <summary>
        /// Starts as an empty array rather than null, so a loop over demands run before the kernel
        /// fills them sees no entries.
        /// </summary>
        public EnergySourceDemand[] curEnergySourceDemands = new EnergySourceDemand[0];
        public PaybackCosts curPaybackCosts = new PaybackCosts();
        public DewPointData curDewPointData = new DewPointData();

        /// <summary>
        /// The reference-building results mirror the cur fields above, but there is no reference
        /// dew point record.
        /// </summary>
        public EnergyBalanceData refEnergyBalanceData = new EnergyBalanceData();
        public EnergySourceDemand[] refEnergySourceDemands = new EnergySourceDemand[0];
        public PaybackCosts refPaybackCosts = new PaybackCosts();

        // General
        public bool isAdaptionUsed;
        public bool isSimulationUsed;
        public double thicknessWall;
        public double thicknessFloor;
        public double dailyTempFigure;
        public double sunDurationYear;
        public double internalHeatSource;
        public double exchangeAirBase;
        public double exchangeAir;
        
        // Insulations
        public double tccCurSlabTop;
        public double tccCurSlabBottom;
        public double tccCurBottomPlate;
        public double tccCurRoof;
        public double tccCurWall;
        public double tccCurWallOnly;
        public double tccCurInsulationWallOnly;
        public double tccCurAddInsulationWall;
        public double tccCurAddInsulationRoof;
        public double tccCurAddInsulationSlabTop;
        public double tccCurAddInsulationSlabBottom;
        public double tccCurAddInsulationBottomPlate;
        /// <summary>
        /// The per* fields sit beside the tccCurAddInsulation* values for the same five building
        /// parts, and nothing in this class keeps the two groups in step.
        /// </summary>
        public double perCurAddInsulationWall;
        public double perCurAddInsulationRoof;
        public double perCurAddInsulationSlabTop;
        public double perCurAddInsulationSlabBottom;
        public double perCurAddInsulationBottomPlate;

        public double tccCurWindow;

        // Windows
        public double tccCurWindowsSouth;
        public double tccCurWindowsNorth;
        public double tccCurWindowsWest;
        public double tccCurWindowsEast;

        /// <summary>
        /// Each window orientation has a tea value next to its tcc value above, so each orientation
        /// carries two figures.
        /// </summary>
        public double teaCurWindowsSouth;
        public double teaCurWindowsNorth;
        public double teaCurWindowsWest;
        public double teaCurWindowsEast;

        // Refbuilding
        public double tccRefSlabTop;
        public double tccRefSlabBottom;
        public double tccRefBottomPlate;
        public double tccRefRoof;
        public double tccRefWall;
        public double tccRefWindow;
        public double teaRefWindow;
        public double refDemandHotWater;

        // Costs
        public int yearOfConstruction;
        public int countPerson;
        public double paybackCostsInsulationWall;
        public double paybackCostsInsulationRoof;
        public double paybackCostsInsulationSlabTop;
        public double paybackCostsInsulationBottom;
        public double paybackCostsInsulationBottomPlate;
        public double paybackCostsWindowsSouth;
        public double paybackCostsWindowsNorth;
        public double paybackCostsWindowsWest;
        public double paybackCostsWindowsEast;
        public double paybackCostsHeating;
        public double paybackCostsSolar;
        public double paybackInterestRate;
        public double paybackYears;
        public double paybackSimulationCosts;

        // etc.
        public bool isPressureTestPlanned;
        public double thicknessInsulationWall;
        public double tccInsulationWallOnly;
        /// <summary>
        /// The adapt* values are stored whatever isAdaptionUsed holds, and this class never checks
        /// the flag.
        /// </summary>
        public double adaptExchangeAir;
        public double adaptRoomTemperature;
        public double adaptHotWaterAmount;
        public double adaptHotWaterTemperature;
        public double adaptAreaEffective;
        public double adaptBuildingUsage;

        //CurrentData
        public double curEnergyDemandTotal;
        public double curEnergyDemandPrimary;
        public double curHullThermal;
        public double curRequiredHeatingPower;
        public double curCO2Emission;
        public double curEnergyCosts;
        public double curCollectorAreaOptimal;
        /// <summary>
        /// Unlike the demand arrays, this stays null until assigned, so readers must test it before
        /// iterating.
        /// </summary>
        public EnergyCosts[] curEnergyCostInfo;

        //ReferenceData
        public double refEnergyDemandTotal;
        public double refEnergyDemandPrimary;
        public double refHullThermal;
        public double refRequiredHeatingPower;
        public double refCO2Emission;
        public double refEnergyCosts;
        public double refPaybackPeriod;
        /// <summary>
        /// Also null by default, like curEnergyCostInfo.
        /// </summary>
        public EnergyCosts[] refEnergyCostInfo;

        public override string ToString()
        {
            return StringX.ToString(this);
        }
    }

    // Geometrie
    public class GeometryData
    {
        /// <summary>
        /// Loft, body and base each get their own part record. The aggregate fields below hold
        /// totals next to them, and nothing in this class recomputes those totals from the parts.
        /// </summary>
        public GeometryPartData loftData = new GeometryPartData();
        public GeometryPartData bodyData = new GeometryPartData();
        public GeometryPartData baseData = new GeometryPartData();

        public double roofPitch;
        public int floorCount;

        /// <summary>
        /// Flags that tell whether the loft and the base are inside the thermal hull, kept apart
        /// from the part records themselves.
        /// </summary>
        public bool isInThermalHullLoft;
        public bool isInThermalHullBase;

        public double surfaceWindowsSouth;
        public double surfaceWindowsNorth;
        public double surfaceWindowsWest;
        public double surfaceWindowsEast;
        public double surfaceWindowsTotal;

        public double surfaceWallsLoftDormerWindows;

        /// <summary>
        /// Null until the geometry has been calculated, which is what IsValid tests for.
        /// </summary>
        public double[] surfaceWallsNormal;
        public double surfaceWallsTotal;
        public double surfaceWallsTotalCommonHeated;
        public double surfaceWallsTotalCommonUnheated;
        public double surfaceWallsTotalInGround;
        public double surfaceWallsTotalNormal;
        public double surfaceWallsTotalNormalNoWindows;

        public double volumeTotalGross;
        public double volumeTotalNetto;
        public double volumeTotalNettoEnEV;
        public double volumeTotalEffective;

        public double areaTotalGross;
        public double areaTotalNetto;
        public double areaTotalNettoEnEV;
        public double areaTotalEffective;

        public double areaFloorGross;
        public double areaFloorNetto;
        /// <summary>
        /// Also null by default, but IsValid does not look at it.
        /// </summary>
        public double[] surfaceRoof;
        public double surfaceRoofTotal;

        public override string ToString()
        {
            return StringX.ToString(this);
        }

        /// <summary>
        /// Treats the geometry as usable once surfaceWallsNormal has been assigned. surfaceRoof and
        /// the arrays in the part records may still be null when this returns true.
        /// </summary>
        public bool IsValid()
        {
            return surfaceWallsNormal != null;
        }
    }

    public class GeometryPartData
    {
        public double[] surfaceWalls;
        public double[] surfaceWallsCommonHeated;
        public double[] surfaceWallsCommonUnheated;
        public double[] surfaceWallsInGround;
        public double[] surfaceWallsNormal;
        public double surfaceWallsTotal;
        public double surfaceWallsTotalCommonHeated;
        public double surfaceWallsTotalCommonUnheated;
        public double surfaceWallsTotalInGround;
        public double surfaceWallsTotalNormal;

        /// <summary>
        /// Starts at 1.0, while every other number in a new part record starts at 0.
        /// </summary>
        public double percentageHeated = 1.0;

        public double volumeTotalNetto;
        public double volumeTotalGross;
        public double areaTotalNetto;
        public double areaTotalGross;

        public override string ToString()
        {
            return StringX.ToString(this);
        }
    }

    // Gesamteneregiebilanz
    public class EnergyBalanceData
    {
        public double lossWall;
        public double lossRoof;
        public double lossBasement;
        public double lossWindow;
        public double lossAir;
        public double lossHeating;

        public double gainHeatingNormal;
        public double gainHeatingSol;
        public double gainSol;
        public double gainInternalHeat;
        public double gainAuxElectricity;

        /// <summary>
        /// Neither the totals nor the value arrays below read this flag.
        /// </summary>
        public bool isOptimized;

        public override string ToString()
        {
            return StringX.ToString(this);
        }

        /// <summary>
        /// Sums whatever GetLossValues returns, so a loss field counts toward the total only if it
        /// appears in that array. With all fields at their default the result is 0.
        /// </summary>
        public double GetTotalLoss()
        {
            double result = 0;
            foreach (double val in GetLossValues())
            {
                result += val;
            }
            return result;
        }

        /// <summary>
        /// Sums the four entries of GetGainValues, so gainAuxElectricity is included through the
        /// first entry.
        /// </summary>
        public double GetTotalGain()
        {
            double result = 0;
            foreach (double val in GetGainValues())
            {
                result += val;
            }
            return result;
        }

        /// <summary>
        /// Returns a new six-entry array on each call, with lossHeating placed before lossAir,
        /// which differs from the field order. Any caller that reads by position gets wall, roof,
        /// basement, window, heating, air.
        /// </summary>
        public double[] GetLossValues()
        {
            return new double[]
            {
                lossWall,
                lossRoof,
                lossBasement,
                lossWindow,
                lossHeating,
                lossAir
            };
        }

        /// <summary>
        /// The first entry merges two fields. For example, gainHeatingNormal 100,
        /// gainAuxElectricity 5, gainHeatingSol 20, gainSol 30 and gainInternalHeat 10 give [105,
        /// 20, 30, 10], and GetTotalGain returns 165.
        /// </summary>
        public double[] GetGainValues()
        {
            return new double[]
            {
                gainHeatingNormal + gainAuxElectricity,
                gainHeatingSol,
                gainSol,
                gainInternalHeat,
            };
        }
    }

    // Thermische Kennwerte
    public class ThermalData
    {
        public double qTotal;
        public double qHspecWall;
        public double qHspecRoof;
        public double qHspecBasement;
        public double qHspecWindow;
        public double qTransmission;
        public double qTrnmWall;
        public double qTrnmRoof;
        public double qTrnmBasement;
        public double qTrnmWindow;
        public double qAir;
        public double qSol;
        public double qInternalHeat;
        public double qHspec;

        public override string ToString()
        {
            return StringX.ToString(this);
        }
    }

    // Verfügbare Energieträger
    public class EnergySourcesData
    {
        /// <summary>
        /// Holds one item per energy carrier, each created with the object, so every carrier slot
        /// is filled even if it is unused.
        /// </summary>
        public EnergySourceItem energySourceElectricity = new EnergySourceItem();
        public EnergySourceItem energySourceOil = new EnergySourceItem();
        public EnergySourceItem energySourceGas = new EnergySourceItem();
        public EnergySourceItem energySourceLiquidGas = new EnergySourceItem();
        public EnergySourceItem energySourceWood = new EnergySourceItem();
        public EnergySourceItem energySourceBrownCoal = new EnergySourceItem();
        public EnergySourceItem energySourceFernwaerme = new EnergySourceItem();

        public override string ToString()
        {
            return StringX.ToString(this);
        }
    }

    // Annahmen für deklarierten Energieverbrauch 
    public class DeclaredEnergyCosumptionData
    {
        /// <summary>
        /// Each carrier appears in three groups: unit*, kwha* and usage*. The fields in each group
        /// are listed in the same carrier order.
        /// </summary>
        public double unitElectricity;
        public double unitOil;
        public double unitGas;
        public double unitLiquidGas;
        public double unitWood;
        public double unitBrownCoal;
        public double unitFernwaerme;

        public double kwhaElectricity;
        public double kwhaOil;
        public double kwhaGas;
        public double kwhaLiquidGas;
        public double kwhaWood;
        public double kwhaBrownCoal;
        public double kwhaFernwaerme;

        /// <summary>
        /// The totals are plain fields, and nothing here sums them from the per-carrier kwha
        /// values.
        /// </summary>
        public double kwhaTotalSquareMeter;
        public double kwhaTotal;

        /// <summary>
        /// usageElectricity starts at 8, while every other usage field starts at 0.
        /// </summary>
        public int usageElectricity = 8;
        public int usageOil;
        public int usageGas;
        public int usageLiquidGas;
        public int usageWood;
        public int usageBrownCoal;
        public int usageFernwaerme;

        public override string ToString()
        {
            return StringX.ToString(this);
        }
    }

    // Taupunktinformationen
    public class DewPointData
    {
        /// <summary>
        /// Stores the widths and tcc values for the wall alone, the insulation alone and the whole
        /// wall side by side, and nothing here derives one from another.
        /// </summary>
        public double widthWallOnly;
        public double widthInsulation;
        public double tccWallTotal;
        public double tccWallOnly;
        public double tccInsulationOnly;

        public override string ToString()
        {
            return StringX.ToString(this);
        }
    }

    // Heizungsanlage
    public class HeatingSystemData
    {
        public bool hasPanelHeating;
        public bool hasInsulationHeatingPipe;

        public double solarEnergyOutputHeating;
        public double solarEnergyOutputHotWater;
        public double solarCollectorArea;
        public double solarCollectorAreaSouth;
        public double solarCollectorAreaWest;
        public double solarCollectorAreaNorth;
        public double solarCollectorAreaEast;

        /// <summary>
        /// Stored apart from solarCollectorArea and its four orientation parts, and never compared
        /// with them here.
        /// </summary>
        public double solarCollectorAreaOptimal;

        public bool solarIsUsedForHotWater;
        public bool solarIsUsedForThermalHeat;

        public bool solarCollectorIsFlatType;
        public double solarHeatingEfficiencyDT50K;
        public double solarHeatingEfficiencyDT30K;
        public double solarThermalBufferSize;

        /// <summary>
        /// Starts as an empty array, so a system without subsystems can be iterated without a null
        /// check.
        /// </summary>
        public HeatingSubsystemData[] subsystems = new HeatingSubsystemData[0];

        public override string ToString()
        {
            return StringX.ToString(this);
        }
    }

    // Subheizsysteme   
    public class HeatingSubsystemData
    {
        public EnergySourceTypes energySourceType;
        /// <summary>
        /// Defaults to HeatingTypes.None, while energySourceType keeps the enum's default value.
        /// </summary>
        public HeatingTypes heatingType = HeatingTypes.None;
        /// <summary>
        /// Both device records and energySource are null until assigned, so a new subsystem has no
        /// device data.
        /// </summary>
        public HeatingDeviceData thermalHeatData;
        public HeatingDeviceData hotWaterData;
        public EnergySourceItem energySource;
        public bool hasImplicitHotWaterStorage;

        public bool hasNightSetback;

        public override string ToString()
        {
            return StringX.ToString(this);
        }
    }

    // Subheizsystem
    public class HeatingDeviceData
    {
        public HeatingDeviceTypes deviceType;
        public double percentageSupply;
        /// <summary>
        /// The two yoc values are kept separately for generation and distribution, as ints.
        /// </summary>
        public int yocGeneration;
        public int yocDistribution;
        public double nominalPower;
        public double PercentageSolarSupply;
        public bool hasCirculation;
        public double efficiencyGeneration;
        public double efficiencyDistribution;

        public override string ToString()
        {
            return StringX.ToString(this);
        }
    }
}
