/*
 * Computes a building energy certificate from survey data, with simulated renovation values laid
 * over the survey values when they are given. Each public calculate call turns survey and adaption
 * data into a new SimpleKernelData, stores it in m_kernelData, applies any simulation overrides,
 * and hands over to the private calculate. That method runs the thermal, heating, balance, cost,
 * dew-point and declared-consumption steps in a fixed order and then converts the kernel data into
 * CertificateData. The steps pass nothing to each other directly: each reads what earlier steps
 * wrote into m_kernelData and into the current and reference HeatingSystem fields, so the order of
 * steps matters.
 */
namespace Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel
{
    using Prideno.Source.Controls.ModuleCertificate;
    using Prideno.Source.Controls.ModuleSimulation;
    using Prideno.Source.Controls.ModuleSurvey;
    using Prideno.Source.Data.Catalog;
    using Prideno.Source.Utility.Misc;

    using System;
    using System.Collections.Generic;


    /// <summary>
    /// Holds per-calculation state in fields, so each public calculate call replaces the previous
    /// result, and calls on one instance must not overlap.
    /// </summary>
    public class SimpleKernel
    {

        /// <summary>
        /// Replaced at the start of every public calculate; every private step reads and writes
        /// this same object, and the final transformer converts it.
        /// </summary>
        private SimpleKernelData m_kernelData;

        /// <summary>
        /// Set by CalculateHeatingCharacteristics and read afterwards by the balance step and the
        /// certificate assembly, so those steps must run after the heating step; both fields stay
        /// null until the first calculation.
        /// </summary>
        private HeatingSystem m_curHeatingSystem;
        private HeatingSystem m_refHeatingSystem;

        /// <summary>
        /// Calculates the certificate for the surveyed state alone, with no simulation overrides;
        /// adaptionData must not be null because IsUsed is read before anything else.
        /// </summary>
        public CertificateData calculate(SurveyData surveyData, AdaptionData adaptionData)
        {
            // The start time is taken before the try so the finally block can log the duration
            // even when the calculation throws.
            DateTime time = DateTime.Now;
            try
            {
                // Adaption data not marked as used is replaced by a default AdaptionData, so the
                // transformer never sees the caller's unused values.
                if (!adaptionData.IsUsed)
                {
                    adaptionData = new AdaptionData();
                }
                m_kernelData = new TransformerSurveyToKernel().transform(surveyData, adaptionData);
                // The assignment expression both clears isSimulationUsed on the kernel data and
                // passes false as the simulation flag, which keeps the two in step.
                return calculate(new SimulationData(), m_kernelData.isSimulationUsed = false, SimulationDataUseTypes.None);
            }
            finally
            {
                if (LogX.Config.Log_SimpleKernelDuration) LogX.LogDuration(time, "Kernel.calcuate (current)");
            }
        }

        /// <summary>
        /// Calculates the certificate after overwriting survey-derived kernel values with simulated
        /// ones; simulationDataUse picks which groups (wall, roof, basement, windows, heating) are
        /// overwritten, and a null simulationData gives the same result path as the survey-only
        /// overload.
        /// </summary>
        public CertificateData calculate(SurveyData surveyData, AdaptionData adaptionData, SimulationData simulationData, SimulationDataUseTypes simulationDataUse)
        {
            DateTime time = DateTime.Now;
            try
            {
                if (!adaptionData.IsUsed)
                {
                    adaptionData = new AdaptionData();
                }
                // The local and the field refer to the same object, so every override below is
                // seen by the private calculate through m_kernelData.
                SimpleKernelData kernelData = (m_kernelData = new TransformerSurveyToKernel().transform(surveyData, adaptionData));

                if (simulationData != null)
                {
                    // The non-short-circuit | evaluates all three comparisons, but the result is
                    // the same as with ||: the wall group applies for All, AllInsulations or
                    // WallOnly.
                    if (simulationDataUse == SimulationDataUseTypes.All |
                        simulationDataUse == SimulationDataUseTypes.AllInsulations |
                        simulationDataUse == SimulationDataUseTypes.WallOnly)
                    {
                        // A negative simulated wall total means there is no simulated wall value,
                        // and the surveyed wall values stay untouched.
                        if (simulationData.TccWallTotal >= 0)
                        {
                            // Computed before tccCurWall is overwritten; costs count only when the
                            // simulated value is below the current one, e.g. current 1.2 and
                            // simulated 0.3 keep the costs, while simulated 1.4 sets them to 0.
                            bool isAddInsulationWall = kernelData.tccCurWall > simulationData.TccWallTotal;
                            // Keeps the surveyed wall value so the dew-point step can still report
                            // the wall without its added insulation.
                            kernelData.tccCurWallOnly = kernelData.tccCurWall;
                            kernelData.tccCurWall = simulationData.TccWallTotal;
                            kernelData.tccCurInsulationWallOnly = simulationData.TccInsulationWallOnly;
                            // A zero share makes the thermal step weight tccCurWall fully and drop
                            // the additional-insulation term, because the simulated total already
                            // includes the insulation.
                            kernelData.perCurAddInsulationWall = 0;
                            kernelData.thicknessInsulationWall = simulationData.ThicknessInsulationWall;
                            kernelData.paybackCostsInsulationWall = isAddInsulationWall ? simulationData.CostsInsulationWall : 0;
                        }
                    }

                    if (simulationDataUse == SimulationDataUseTypes.All |
                        simulationDataUse == SimulationDataUseTypes.AllInsulations |
                        simulationDataUse == SimulationDataUseTypes.RoofOnly)
                    {
                        // Only the roof total is checked here, yet the slab-top values are
                        // overwritten as well whenever the roof total is non-negative.
                        if (simulationData.TccRoofTotal >= 0)
                        {
                            bool isAddInsulationRoof = kernelData.tccCurRoof > simulationData.TccRoofTotal;
                            bool isAddInsulationSlabTop = kernelData.tccCurSlabTop > simulationData.TccSlabTopTotal;
                            kernelData.tccCurRoof = simulationData.TccRoofTotal;
                            kernelData.tccCurSlabTop = simulationData.TccSlabTopTotal;
                            kernelData.perCurAddInsulationRoof = 0;
                            kernelData.perCurAddInsulationSlabTop = 0;
                            kernelData.paybackCostsInsulationSlabTop = isAddInsulationSlabTop ? simulationData.CostsInsulationSlabTop : 0;
                            kernelData.paybackCostsInsulationRoof = isAddInsulationRoof ? simulationData.CostsInsulationRoof : 0;
                        }
                    }

                    if (simulationDataUse == SimulationDataUseTypes.All |
                        simulationDataUse == SimulationDataUseTypes.AllInsulations |
                        simulationDataUse == SimulationDataUseTypes.BasementOnly)
                    {
                        // The block is entered when either total is non-negative, and then both
                        // fields are copied, including the other total even if that one is
                        // negative.
                        if (simulationData.TccBasementTotal >= 0 | simulationData.TccBottomPlateTotal >= 0)
                        {
                            // The slab-bottom value is compared with and replaced by the simulated
                            // basement total.
                            bool isAddInsulationSlabBottom = kernelData.tccCurSlabBottom > simulationData.TccBasementTotal;
                            bool isAddInsulationBottomPlate = kernelData.tccCurBottomPlate > simulationData.TccBottomPlateTotal;
                            kernelData.tccCurSlabBottom = simulationData.TccBasementTotal;
                            kernelData.tccCurBottomPlate = simulationData.TccBottomPlateTotal;
                            kernelData.perCurAddInsulationSlabBottom = 0;
                            kernelData.perCurAddInsulationBottomPlate = 0;
                            kernelData.paybackCostsInsulationBottom = isAddInsulationSlabBottom ? simulationData.CostsInsulationBasement : 0;
                            kernelData.paybackCostsInsulationBottomPlate = isAddInsulationBottomPlate ? simulationData.CostsInsulationBottomPlate : 0;                            
                        }
                    }

                    if (simulationDataUse == SimulationDataUseTypes.All |
                        simulationDataUse == SimulationDataUseTypes.AllInsulations |
                        simulationDataUse == SimulationDataUseTypes.WindowOnly)
                    {
                        // Window values replace the current ones only when strictly positive, so
                        // zero or a negative value keeps the surveyed side; the window costs below
                        // are copied without this check.
                        kernelData.tccCurWindowsSouth = simulationData.TccWindowSouth > 0 ? simulationData.TccWindowSouth : kernelData.tccCurWindowsSouth;
                        kernelData.tccCurWindowsNorth = simulationData.TccWindowNorth > 0 ? simulationData.TccWindowNorth : kernelData.tccCurWindowsNorth;
                        kernelData.tccCurWindowsWest = simulationData.TccWindowWest > 0 ? simulationData.TccWindowWest : kernelData.tccCurWindowsWest;
                        kernelData.tccCurWindowsEast = simulationData.TccWindowEast > 0 ? simulationData.TccWindowEast : kernelData.tccCurWindowsEast;
                        kernelData.teaCurWindowsSouth = simulationData.TeaWindowSouth > 0 ? simulationData.TeaWindowSouth : kernelData.teaCurWindowsSouth;
                        kernelData.teaCurWindowsNorth = simulationData.TeaWindowNorth > 0 ? simulationData.TeaWindowNorth : kernelData.teaCurWindowsNorth;
                        kernelData.teaCurWindowsWest = simulationData.TeaWindowWest > 0 ? simulationData.TeaWindowWest : kernelData.teaCurWindowsWest;
                        kernelData.teaCurWindowsEast = simulationData.TeaWindowEast > 0 ? simulationData.TeaWindowEast : kernelData.teaCurWindowsEast;
                        kernelData.paybackCostsWindowsSouth = simulationData.WindowCostsSouth;
                        kernelData.paybackCostsWindowsNorth = simulationData.WindowCostsNorth;
                        kernelData.paybackCostsWindowsWest = simulationData.WindowCostsWest;
                        kernelData.paybackCostsWindowsEast = simulationData.WindowCostsEast;

                        // Reduce air exchange through new windows.
                        double[] tccWindowsSides = new double[] {
                            simulationData.TccWindowSouth,  simulationData.TccWindowNorth,  simulationData.TccWindowWest, simulationData.TccWindowEast };
                        // Each side with a positive simulated value lowers exchangeAir by 0.025,
                        // and a planned pressure test takes off another 0.1, e.g. 0.6 with all
                        // four sides and a test becomes 0.6 − 0.1 − 0.1 = 0.4; the result has no
                        // lower bound.
                        foreach (double val in tccWindowsSides)
                        {
                            kernelData.exchangeAir -= val > 0 ? 0.025 : 0;
                        }
                        kernelData.isPressureTestPlanned = simulationData.IsPressureTestPlanned;
                        kernelData.exchangeAir -= kernelData.isPressureTestPlanned ? 0.1 : 0;                        
                    }

                    if (simulationDataUse == SimulationDataUseTypes.All |
                        simulationDataUse == SimulationDataUseTypes.HeatingOnlyAll |
                        simulationDataUse == SimulationDataUseTypes.HeatingOnlyNoSolar |
                        simulationDataUse == SimulationDataUseTypes.HeatingOnlySolarOnly)
                    {
                        // All six heating objects must be non-null (& evaluates every check); if
                        // any is null, the current heating and the heating and solar payback costs
                        // stay as the transformer produced them.
                        if (simulationData.HeatingOverview != null &
                            simulationData.HeatingDeviceCentral != null &
                            simulationData.HeatingDeviceCoveringOneFloor != null &
                            simulationData.HeatingDeviceSingleThermalHeat != null &
                            simulationData.HeatingDeviceSingleHotWater != null &
                            simulationData.HeatingDeviceSolar != null)
                        {
                            // The simulated overview and devices are handed, together with
                            // kernelData, to the same static builder on the transformer that the
                            // survey path uses.
                            TransformerSurveyToKernel.CreateCurHeatingSystem(kernelData,
                                simulationData.HeatingOverview,
                                simulationData.HeatingDeviceCentral,
                                simulationData.HeatingDeviceCoveringOneFloor,
                                simulationData.HeatingDeviceSingleThermalHeat,
                                simulationData.HeatingDeviceSingleHotWater,
                                simulationData.HeatingDeviceSolar);
                             
                            // Solar-only counts only solar costs, no-solar counts only heating
                            // costs, and the other heating modes count both. Solar costs count only
                            // when the simulated heating has solar support.
                            if (simulationDataUse == SimulationDataUseTypes.HeatingOnlySolarOnly)
                            {
                                kernelData.paybackCostsSolar = simulationData.HeatingOverview.GetIsSolarSupported() ? simulationData.CostsSolar : 0;
                                kernelData.paybackCostsHeating = 0;
                            }
                            else if (simulationDataUse == SimulationDataUseTypes.HeatingOnlyNoSolar)
                            {
                                kernelData.paybackCostsSolar = 0;
                                kernelData.paybackCostsHeating =  simulationData.CostsHeating;
                            }
                            else
                            {
                                // Reached for All and HeatingOnlyAll, which count both heating
                                // costs and, with solar support, solar costs.
                                kernelData.paybackCostsHeating = simulationData.CostsHeating;
                                kernelData.paybackCostsSolar = simulationData.HeatingOverview.GetIsSolarSupported() ? simulationData.CostsSolar : 0;
                            }
                        }
                    }

                    // The interest rate arrives as a percentage and is stored as a fraction, e.g.
                    // 4 becomes 0.04; PaybackData must be non-null because it is read for every
                    // use type.
                    kernelData.paybackInterestRate = simulationData.PaybackData.PaybackInterestRate / 100;
                    kernelData.paybackYears = simulationData.PaybackData.PaybackCreditPeriod;
                    // Marks the kernel data and the calculation as simulation-based, which
                    // switches the payback costs below to include the simulated investments.
                    return calculate(simulationData, kernelData.isSimulationUsed = true, simulationDataUse);
                }
                else
                {
                    // Passing the null simulationData on means the window total is not written
                    // back in the private calculate.
                    return calculate(simulationData, kernelData.isSimulationUsed = false, SimulationDataUseTypes.None);
                }
            }
            finally
            {
                // Logged in finally, so the duration is recorded on success and on exceptions
                // alike.
                if (LogX.Config.Log_SimpleKernelDuration) LogX.LogDuration(time, "Kernel.calcuate (optimized)");
            }
        }

        /// <summary>
        /// Runs the calculation steps in dependency order: thermal results feed the heating
        /// systems, the heating systems feed the balance, and the costs step must come before
        /// payback costs are built below. simulationUseType is used only by the heating step.
        /// </summary>
        private CertificateData calculate(SimulationData simulationData, bool isUsingSimluation, SimulationDataUseTypes simulationUseType)
        {
            // Initialize.                              
            SimpleKernelData kernelData = m_kernelData;
            // The local geometry reference is used only in the hull and payback formulas further
            // down.
            GeometryData geometryData = kernelData.geometry;

            // ============================ Thermal Calculation ============================
            CalculateThermalCharacteristics();

            // ============================ Heating Calculation ============================
            CalculateHeatingCharacteristics(isUsingSimluation, simulationUseType);            

            // ============================ Balance Calculation ============================
            CalculateBalanceCharacteristics();
            
            // ============================ Costs Calculation ============================
            CalculateCostsCharacteristics();

            // ============================ Dew Point Calculation ============================
            CalculateDewPointCharacteristics();

            // ============================ Declared Consumption Calculation ============================
            CalculateDeclaredConsumption();

            // ============================ Create Certificate Data =============================
            // Set current heating data.            
            bool isOptimized = isUsingSimluation;
            // Writes the area-weighted window value from the thermal step back into the caller's
            // simulation data as an output.
            if (simulationData != null) simulationData.TccWindowTotal = kernelData.tccCurWindow;
            // Repeats values already set by the heating step from the same source; EnergyCosts is
            // taken only here.
            kernelData.curEnergyDemandTotal = m_curHeatingSystem.EnergyDemandTotal;
            kernelData.curEnergyDemandPrimary = m_curHeatingSystem.EnergyDemandPrimary;
            kernelData.curCO2Emission = m_curHeatingSystem.CO2Emission;
            kernelData.curEnergyCosts = m_curHeatingSystem.EnergyCosts;
            // Divides the specific loss by a hull area of walls plus floor plus either roof (loft
            // inside the hull) or the floor once more, e.g. walls 200, floor 100, roof 130 gives
            // 430 and qHspec 215 gives 0.5.
            kernelData.curHullThermal = kernelData.curThermalData.qHspec
                / (geometryData.surfaceWallsTotal + geometryData.areaFloorNetto + (geometryData.isInThermalHullLoft ? geometryData.surfaceRoofTotal : geometryData.areaFloorNetto));
            kernelData.curCollectorAreaOptimal = m_curHeatingSystem.CollectorAreaOptimal;
            // Only a simulation-based calculation folds the simulated investment, interest rate
            // and term into the payback; otherwise zero investment, rate and years are used.
            kernelData.curPaybackCosts = isOptimized ? new PaybackCosts(
                kernelData.curEnergyCostInfo,
                kernelData.paybackSimulationCosts,
                kernelData.paybackInterestRate,
                kernelData.paybackYears) : new PaybackCosts(kernelData.curEnergyCostInfo, 0, 0, 0);
            // Uses the current building's specific loss, so simulated insulation changes the
            // required power.
            kernelData.curRequiredHeatingPower = CalculateRequiredHeatingPower(kernelData.curThermalData);

            // Set reference heating data.            
            kernelData.refEnergyDemandTotal = m_refHeatingSystem.EnergyDemandTotal;
            kernelData.refEnergyDemandPrimary = m_refHeatingSystem.EnergyDemandPrimary;
            kernelData.refCO2Emission = m_refHeatingSystem.CO2Emission;
            kernelData.refEnergyCosts = m_refHeatingSystem.EnergyCosts;
            kernelData.refHullThermal = kernelData.refThermalData.qHspec
                / (geometryData.surfaceWallsTotal + geometryData.areaFloorNetto + (geometryData.isInThermalHullLoft ? geometryData.surfaceRoofTotal : geometryData.areaFloorNetto));
            // The reference payback is charged the same simulated investment as the current one,
            // so the two can be compared on one cost basis.
            kernelData.refPaybackCosts = isOptimized ? new PaybackCosts(
                kernelData.refEnergyCostInfo,
                kernelData.paybackSimulationCosts,
                kernelData.paybackInterestRate,
                kernelData.paybackYears) : new PaybackCosts(kernelData.refEnergyCostInfo, 0, 0, 0);                     
            // Computed from the reference thermal data with the same factors and floor as the
            // current value.
            kernelData.refRequiredHeatingPower = CalculateRequiredHeatingPower(kernelData.refThermalData);

            // Transform kernel data to certificate data.            
            if (LogX.Config.Log_SimpleKernelData) LogX.Log("KernelData", kernelData);

            // The transformer reads m_kernelData, which is the same object that all the values
            // above were written to.
            TransformerKernelToCertificate transformer = new TransformerKernelToCertificate();
            return transformer.transform(m_kernelData);
        }


        /// <summary>
        /// Converts declared consumption per energy source from units into energy by multiplying by
        /// the source's EnergyDensity, sums the sources and divides by the effective area, e.g.
        /// 2000 oil units at density 10 give 20000 and, over 150 m², about 133.3 per m²; a zero
        /// area gives Infinity or NaN, not an exception.
        /// </summary>
        private void CalculateDeclaredConsumption()
        {
            SimpleKernelData kernelData = m_kernelData;
            kernelData.decConsumption.kwhaElectricity = kernelData.decConsumption.unitElectricity * kernelData.energySourceData.energySourceElectricity.EnergyDensity;
            kernelData.decConsumption.kwhaOil = kernelData.decConsumption.unitOil * kernelData.energySourceData.energySourceOil.EnergyDensity;
            kernelData.decConsumption.kwhaGas = kernelData.decConsumption.unitGas * kernelData.energySourceData.energySourceGas.EnergyDensity;
            kernelData.decConsumption.kwhaLiquidGas = kernelData.decConsumption.unitLiquidGas * kernelData.energySourceData.energySourceLiquidGas.EnergyDensity;
            kernelData.decConsumption.kwhaWood = kernelData.decConsumption.unitWood * kernelData.energySourceData.energySourceWood.EnergyDensity;
            kernelData.decConsumption.kwhaBrownCoal = kernelData.decConsumption.unitBrownCoal * kernelData.energySourceData.energySourceBrownCoal.EnergyDensity;
            kernelData.decConsumption.kwhaFernwaerme = kernelData.decConsumption.unitFernwaerme * kernelData.energySourceData.energySourceFernwaerme.EnergyDensity;
            kernelData.decConsumption.kwhaTotal = kernelData.decConsumption.kwhaElectricity + kernelData.decConsumption.kwhaOil + kernelData.decConsumption.kwhaGas + kernelData.decConsumption.kwhaLiquidGas +
                kernelData.decConsumption.kwhaWood + kernelData.decConsumption.kwhaBrownCoal + kernelData.decConsumption.kwhaFernwaerme;
            kernelData.decConsumption.kwhaTotalSquareMeter = kernelData.decConsumption.kwhaTotal / kernelData.geometry.areaTotalEffective;
        }

        /// <summary>
        /// Sums the simulated investment: per-area costs are multiplied by the surfaces they apply
        /// to, while heating and solar costs are added as totals. Roof costs apply only when the
        /// loft is inside the hull and slab-top costs only when it is not; likewise bottom-plate
        /// costs apply only when the base is in the hull and basement costs otherwise, e.g. wall 50
        /// × 200 m² plus roof 40 × 130 m² gives 15200.
        /// </summary>
        private void CalculateCostsCharacteristics()
        {
            SimpleKernelData kernelData = m_kernelData;
            GeometryData geometryData = kernelData.geometry;
            kernelData.paybackSimulationCosts =
                kernelData.paybackCostsInsulationWall * geometryData.surfaceWallsTotalNormalNoWindows +
                kernelData.paybackCostsInsulationRoof * (geometryData.isInThermalHullLoft ? geometryData.surfaceRoofTotal : 0) +
                kernelData.paybackCostsInsulationSlabTop * (!geometryData.isInThermalHullLoft ? geometryData.areaFloorNetto : 0) +
                kernelData.paybackCostsInsulationBottom * (!geometryData.isInThermalHullBase ? geometryData.areaFloorNetto : 0) +
                kernelData.paybackCostsInsulationBottomPlate * (geometryData.isInThermalHullBase ? geometryData.areaFloorNetto : 0) +
                kernelData.paybackCostsWindowsSouth * geometryData.surfaceWindowsSouth +
                kernelData.paybackCostsWindowsNorth * geometryData.surfaceWindowsNorth +
                kernelData.paybackCostsWindowsWest * geometryData.surfaceWindowsWest +
                kernelData.paybackCostsWindowsEast * geometryData.surfaceWindowsEast +
                kernelData.paybackCostsHeating +
                kernelData.paybackCostsSolar;
        }     

        /// <summary>
        /// Builds the current and reference ThermalData from the kernel's tcc and tea values and
        /// the geometry, and stores both on the kernel for the heating step. It first forms the
        /// window value as an area-weighted average of the four sides, which gives NaN when the
        /// total window area is zero. Each loss is then converted with dailyTempFigure and internal
        /// and solar gains are subtracted.
        /// </summary>
        private void CalculateThermalCharacteristics()
        {
            // Create objects.
            ThermalData curThermalData = new ThermalData();
            ThermalData refThermalData = new ThermalData();

            // Get current values.            
            SimpleKernelData kernelData = m_kernelData;
            GeometryData geometryData = kernelData.geometry;
            double curAddInsulationWall = kernelData.perCurAddInsulationWall;
            double curAddInsulationRoof = kernelData.perCurAddInsulationRoof;
            double curAddInsulationSlabTop = kernelData.perCurAddInsulationSlabTop;
            double curAddInsulationSlabBottom = kernelData.perCurAddInsulationSlabBottom;
            double curAddInsulationBottomPlate = kernelData.perCurAddInsulationBottomPlate;
            // Each weight is the share left without added insulation, e.g. a share of 0.3 means
            // 70% of the area uses the existing value and 30% the added-insulation value; the
            // simulation overrides set the share to 0, which gives a weight of 1.
            double curWallWeight = 1 - curAddInsulationWall;
            double curRoofWeight = 1 - curAddInsulationRoof;
            double curSlabTopWeight = 1 - curAddInsulationSlabTop;
            double curSlabBottomWeight = 1 - curAddInsulationSlabBottom;
            double curBottomPlateWeight = 1 - curAddInsulationBottomPlate;
            
            // Calculate thermal characteristics for current building situation.
            kernelData.tccCurWindow =
                kernelData.tccCurWindowsSouth * geometryData.surfaceWindowsSouth / geometryData.surfaceWindowsTotal +
                kernelData.tccCurWindowsNorth * geometryData.surfaceWindowsNorth / geometryData.surfaceWindowsTotal +
                kernelData.tccCurWindowsWest * geometryData.surfaceWindowsWest / geometryData.surfaceWindowsTotal +
                kernelData.tccCurWindowsEast * geometryData.surfaceWindowsEast / geometryData.surfaceWindowsTotal;

            // Normal walls count fully, walls to heated neighbours count 0, walls to unheated
            // neighbours 0.5 and walls in the ground 0.6; the added-insulation share applies only
            // to normal walls without windows.
            curThermalData.qHspecWall =
                kernelData.tccCurWall * 1 * geometryData.surfaceWallsTotalNormalNoWindows * curWallWeight +
                kernelData.tccCurAddInsulationWall * 1 * geometryData.surfaceWallsTotalNormalNoWindows * curAddInsulationWall +
                kernelData.tccCurWall * 0 * geometryData.surfaceWallsTotalCommonHeated +
                kernelData.tccCurWall * 0.5 * geometryData.surfaceWallsTotalCommonUnheated +
                kernelData.tccCurWall * 0.6 * geometryData.surfaceWallsTotalInGround;

            // Each window side contributes its own value times its own area, so sides changed by
            // the simulation are counted separately.
            curThermalData.qHspecWindow =
                kernelData.tccCurWindowsSouth * 1 * geometryData.surfaceWindowsSouth +
                kernelData.tccCurWindowsNorth * 1 * geometryData.surfaceWindowsNorth +
                kernelData.tccCurWindowsWest * 1 * geometryData.surfaceWindowsWest +
                kernelData.tccCurWindowsEast * 1 * geometryData.surfaceWindowsEast;

            // A loft inside the hull uses the roof surface at factor 1; otherwise the top slab
            // uses the net floor area at factor 0.8.
            curThermalData.qHspecRoof = geometryData.isInThermalHullLoft
                ? kernelData.tccCurRoof * 1 * geometryData.surfaceRoofTotal * curRoofWeight +
                kernelData.tccCurAddInsulationRoof * 1 * geometryData.surfaceRoofTotal * kernelData.perCurAddInsulationRoof
                : kernelData.tccCurSlabTop * 0.8 * geometryData.areaFloorNetto * curSlabTopWeight +
                kernelData.tccCurAddInsulationSlabTop * 0.8 * geometryData.areaFloorNetto * kernelData.perCurAddInsulationSlabTop;

            // Both basement variants use the net floor area at factor 0.6; only the tcc values and
            // the added-insulation share differ.
            curThermalData.qHspecBasement = geometryData.isInThermalHullBase
                ? kernelData.tccCurBottomPlate * 0.6 * geometryData.areaFloorNetto * curBottomPlateWeight +
                kernelData.tccCurAddInsulationBottomPlate * 0.6 * geometryData.areaFloorNetto * kernelData.perCurAddInsulationBottomPlate
                : kernelData.tccCurSlabBottom * 0.6 * geometryData.areaFloorNetto * curSlabBottomWeight +
                kernelData.tccCurAddInsulationSlabBottom * 0.6 * geometryData.areaFloorNetto * kernelData.perCurAddInsulationSlabBottom;

            curThermalData.qHspec =
                curThermalData.qHspecWall +
                curThermalData.qHspecWindow +
                curThermalData.qHspecRoof +
                curThermalData.qHspecBasement;

            // Each side's tea value and area are weighted by side (270 south, 155 east and west,
            // 100 north) and then scaled by 0.45 × 0.95, e.g. 10 m² south at tea 0.6 gives 1620 ×
            // 0.4275 = 692.55.
            curThermalData.qSol = (kernelData.teaCurWindowsEast * 155 * geometryData.surfaceWindowsEast +
                kernelData.teaCurWindowsSouth * 270 * geometryData.surfaceWindowsSouth +
                kernelData.teaCurWindowsWest * 155 * geometryData.surfaceWindowsWest +
                kernelData.teaCurWindowsNorth * 100 * geometryData.surfaceWindowsNorth) * 0.45 * 0.95;

            // e.g. dailyTempFigure 3500 gives 84 for the shared factor; with volume 400 and
            // exchangeAir 0.6 this is 84 × 0.36 × 400 × 0.6 = 7257.6.
            curThermalData.qAir = kernelData.dailyTempFigure * 24 / 1000 * 0.36 * geometryData.volumeTotalEffective * kernelData.exchangeAir;
            curThermalData.qTransmission = kernelData.dailyTempFigure * 24 / 1000 * curThermalData.qHspec;
            curThermalData.qTrnmWall = kernelData.dailyTempFigure * 24 / 1000 * curThermalData.qHspecWall;
            curThermalData.qTrnmWindow = kernelData.dailyTempFigure * 24 / 1000 * curThermalData.qHspecWindow;
            curThermalData.qTrnmRoof = kernelData.dailyTempFigure * 24 / 1000 * curThermalData.qHspecRoof;
            curThermalData.qTrnmBasement = kernelData.dailyTempFigure * 24 / 1000 * curThermalData.qHspecBasement;
            curThermalData.qInternalHeat = geometryData.areaTotalEffective * kernelData.internalHeatSource;
            // Net demand is losses minus solar and internal gains; it is raised to at least 1 so
            // that the per-area demand given to the heating system is never zero or negative, e.g.
            // −300 becomes 1.
            curThermalData.qTotal = curThermalData.qTransmission + curThermalData.qAir - curThermalData.qSol - curThermalData.qInternalHeat;
            curThermalData.qTotal = curThermalData.qTotal < 1 ? 1 : curThermalData.qTotal;

            // Calculate thermal characteristics for reference building.
            refThermalData.qHspecWall =
                kernelData.tccRefWall * 1 * geometryData.surfaceWallsTotalNormalNoWindows +
                kernelData.tccRefWall * 0 * geometryData.surfaceWallsTotalCommonHeated +
                kernelData.tccRefWall * 0.5 * geometryData.surfaceWallsTotalCommonUnheated +
                kernelData.tccRefWall * 0.6 * geometryData.surfaceWallsTotalInGround;

            // The reference building has no added-insulation shares and uses one window value over
            // the whole window area.
            refThermalData.qHspecWindow = kernelData.tccRefWindow * 1 * geometryData.surfaceWindowsTotal;

            refThermalData.qHspecRoof = geometryData.isInThermalHullLoft
                ? kernelData.tccRefRoof * 1 * geometryData.surfaceRoofTotal
                : kernelData.tccRefSlabTop * 0.8 * geometryData.areaFloorNetto;

            refThermalData.qHspecBasement = geometryData.isInThermalHullBase
                ? kernelData.tccRefBottomPlate * 0.6 * geometryData.areaFloorNetto
                : kernelData.tccRefSlabBottom * 0.6 * geometryData.areaFloorNetto;

            refThermalData.qHspec =
                refThermalData.qHspecWall +
                refThermalData.qHspecWindow +
                refThermalData.qHspecRoof +
                refThermalData.qHspecBasement;

            // Same side weights as the current building, with one reference tea value for every
            // side.
            refThermalData.qSol = (kernelData.teaRefWindow * 155 * geometryData.surfaceWindowsEast +
                kernelData.teaRefWindow * 270 * geometryData.surfaceWindowsSouth +
                kernelData.teaRefWindow * 155 * geometryData.surfaceWindowsWest +
                kernelData.teaRefWindow * 100 * geometryData.surfaceWindowsNorth) * 0.45 * 0.95;

            // Uses exchangeAirBase, so the reductions for new windows and a pressure test change
            // only the current building's air loss.
            refThermalData.qAir = kernelData.dailyTempFigure * 24 / 1000 * 0.36 * geometryData.volumeTotalEffective * kernelData.exchangeAirBase;
            refThermalData.qTransmission = kernelData.dailyTempFigure * 24 / 1000 * refThermalData.qHspec;
            refThermalData.qTrnmWall = kernelData.dailyTempFigure * 24 / 1000 * refThermalData.qHspecWall;
            refThermalData.qTrnmWindow = kernelData.dailyTempFigure * 24 / 1000 * refThermalData.qHspecWindow;
            refThermalData.qTrnmRoof = kernelData.dailyTempFigure * 24 / 1000 * refThermalData.qHspecRoof;
            refThermalData.qTrnmBasement = kernelData.dailyTempFigure * 24 / 1000 * refThermalData.qHspecBasement;
            // Internal gains depend only on the area, so the reference building reuses the current
            // value.
            refThermalData.qInternalHeat = curThermalData.qInternalHeat;
            refThermalData.qTotal = refThermalData.qTransmission + refThermalData.qAir - refThermalData.qSol - refThermalData.qInternalHeat;
            // The same floor of 1 as for the current building.
            refThermalData.qTotal = refThermalData.qTotal < 1 ? 1 : refThermalData.qTotal;

            // Set values.
            kernelData.curThermalData = curThermalData;
            // The heating step reads qTotal from these objects, so they must be stored before it
            // runs.
            kernelData.refThermalData = refThermalData;
        }

        /// <summary>
        /// Creates and calculates the current and reference heating systems from the per-area net
        /// demand, then copies demands, emissions and sorted per-source demands into the kernel and
        /// derives cost info for each.
        /// </summary>
        private void CalculateHeatingCharacteristics(bool isUsingSimluation, SimulationDataUseTypes simulationUseType)
        {
            // Prepare.                                    
            SimpleKernelData kernelData = m_kernelData;
            // areaTotalEffective divides qTotal into a per-area demand; since qTotal is at least
            // 1, that demand is positive whenever the area is positive.
            GeometryData geometryData = kernelData.geometry;

            // Create current.                              
            m_curHeatingSystem = new HeatingSystem(kernelData,
                kernelData.curThermalData, HeatingSystem.CalculationType.CurrentBuilding);

            // Calculate current, create and calculate reference.       
            m_curHeatingSystem.Calculate(kernelData.curThermalData.qTotal / geometryData.areaTotalEffective,
                kernelData.refDemandHotWater, isUsingSimluation, simulationUseType);
            // Both systems get the same hot-water demand and simulation flags; only the thermal
            // data and calculation type differ.
            m_refHeatingSystem = new HeatingSystem(kernelData,
                kernelData.refThermalData, HeatingSystem.CalculationType.ReferenceBuilding);
            m_refHeatingSystem.Calculate(kernelData.refThermalData.qTotal / geometryData.areaTotalEffective,
                kernelData.refDemandHotWater, isUsingSimluation, simulationUseType);

            // Set current heating data.            
            kernelData.curEnergyDemandTotal = m_curHeatingSystem.EnergyDemandTotal;
            kernelData.curEnergyDemandPrimary = m_curHeatingSystem.EnergyDemandPrimary;
            kernelData.curCO2Emission = m_curHeatingSystem.CO2Emission;
            // Copies the per-source demand dictionary into an array and sorts it by
            // EnergySourceDemand's own comparison; the cost info below keeps that order.
            kernelData.curEnergySourceDemands = new EnergySourceDemand[m_curHeatingSystem.EnergySourceDemands.Count];
            m_curHeatingSystem.EnergySourceDemands.Values.CopyTo(kernelData.curEnergySourceDemands, 0);
            Array.Sort(kernelData.curEnergySourceDemands);
            kernelData.curEnergyCostInfo = GetEnergyCostInfo(kernelData.curEnergySourceDemands, geometryData.areaTotalEffective);
            kernelData.curCollectorAreaOptimal = m_curHeatingSystem.CollectorAreaOptimal;
            

            // Set reference heating data.            
            kernelData.refEnergyDemandTotal = m_refHeatingSystem.EnergyDemandTotal;
            kernelData.refEnergyDemandPrimary = m_refHeatingSystem.EnergyDemandPrimary;
            kernelData.refCO2Emission = m_refHeatingSystem.CO2Emission;

            // Same copy and sort for the reference system; the reference energy costs are taken
            // only later, in the certificate assembly.
            kernelData.refEnergySourceDemands = new EnergySourceDemand[m_refHeatingSystem.EnergySourceDemands.Count];
            m_refHeatingSystem.EnergySourceDemands.Values.CopyTo(kernelData.refEnergySourceDemands, 0);
            Array.Sort(kernelData.refEnergySourceDemands);
            kernelData.refEnergyCostInfo = GetEnergyCostInfo(kernelData.refEnergySourceDemands, geometryData.areaTotalEffective);
        }

        /// <summary>
        /// Fills the dew-point inputs for the current wall: the wall thickness is multiplied by
        /// 100, while the insulation thickness is copied unscaled. The wall-only and
        /// insulation-only values are set by the wall override; without it they keep the
        /// transformer's values.
        /// </summary>
        private void CalculateDewPointCharacteristics()
        {
            SimpleKernelData kernelData = m_kernelData;
            kernelData.curDewPointData.widthWallOnly = kernelData.thicknessWall * 100;              
            kernelData.curDewPointData.widthInsulation = kernelData.thicknessInsulationWall;
            kernelData.curDewPointData.tccWallTotal = kernelData.tccCurWall;
            kernelData.curDewPointData.tccWallOnly = kernelData.tccCurWallOnly;
            kernelData.curDewPointData.tccInsulationOnly = kernelData.tccCurInsulationWallOnly; 
        }

        /// <summary>
        /// Thermal fields are converted before the heating ones, so whatever GetTotalGain and
        /// GetTotalLoss read is already set when lossHeating is derived.
        /// </summary>
        private void CalculateBalanceCharacteristics()
        {
            SimpleKernelData kernelData = m_kernelData;       
            // Only the current balance carries the simulation flag; the reference balance is never
            // marked as optimized here.
            kernelData.curEnergyBalanceData.isOptimized = kernelData.isSimulationUsed;
            ConvertThermalToBalance(kernelData.curThermalData, kernelData.curEnergyBalanceData);            
            ConvertThermalToBalance(kernelData.refThermalData, kernelData.refEnergyBalanceData);
            ConvertHeatingToBalance(m_curHeatingSystem, kernelData.curThermalData, kernelData.curEnergyBalanceData);
            ConvertHeatingToBalance(m_refHeatingSystem, kernelData.refThermalData, kernelData.refEnergyBalanceData);
        }

        /// <summary>
        /// Turns absolute thermal quantities into per-area balance values by dividing by the
        /// effective area.
        /// </summary>
        private void ConvertThermalToBalance(ThermalData thermalData, EnergyBalanceData energyBalanceData)
        {
            SimpleKernelData kernelData = m_kernelData;
            GeometryData geometryData = kernelData.geometry;
            energyBalanceData.lossWall = thermalData.qTrnmWall / geometryData.areaTotalEffective;
            energyBalanceData.lossRoof = thermalData.qTrnmRoof / geometryData.areaTotalEffective;
            energyBalanceData.lossBasement = thermalData.qTrnmBasement / geometryData.areaTotalEffective;
            energyBalanceData.lossWindow = thermalData.qTrnmWindow / geometryData.areaTotalEffective;
            energyBalanceData.lossAir = thermalData.qAir / geometryData.areaTotalEffective;
            energyBalanceData.gainSol = thermalData.qSol / geometryData.areaTotalEffective;
            energyBalanceData.gainInternalHeat = thermalData.qInternalHeat / geometryData.areaTotalEffective;            
        }

        private void ConvertHeatingToBalance(HeatingSystem heatingSystem, ThermalData thermalData, EnergyBalanceData energyBalanceData)
        {
            SimpleKernelData kernelData = m_kernelData;
            GeometryData geometryData = kernelData.geometry;

            // Set values.
            energyBalanceData.gainAuxElectricity = heatingSystem.EnergyDemandAuxElectricity;
            energyBalanceData.gainHeatingSol = heatingSystem.EnergyDemandSol;
            // Normal heating gain is the total demand minus auxiliary electricity, raised to zero
            // if negative.
            energyBalanceData.gainHeatingNormal = heatingSystem.EnergyDemandTotal - heatingSystem.EnergyDemandAuxElectricity;
            energyBalanceData.gainHeatingNormal = energyBalanceData.gainHeatingNormal < 0 ? 0 : energyBalanceData.gainHeatingNormal;
            // Heating loss is total gain minus total loss, raised to zero if negative, e.g. gains
            // 180 and losses 150 give 30, and gains 140 give 0.
            energyBalanceData.lossHeating = energyBalanceData.GetTotalGain() - energyBalanceData.GetTotalLoss();
            energyBalanceData.lossHeating = energyBalanceData.lossHeating < 0 ? 0 : energyBalanceData.lossHeating;
        }

        /// <summary>
        /// Multiplies the specific loss by 35 and 1.5 and enforces a minimum of 5000, e.g. qHspec
        /// 200 gives 10500 and qHspec 80 gives 4200, which is raised to 5000.
        /// </summary>
        private double CalculateRequiredHeatingPower(ThermalData thermalData)
        {
            // Calculate.
            double requiredHeatingPower = 0;
            requiredHeatingPower = thermalData.qHspec * 35 * 1.5;
            requiredHeatingPower = requiredHeatingPower < 5000 ? 5000 : requiredHeatingPower;
            return requiredHeatingPower;
        }

        /// <summary>
        /// Builds one cost entry per energy source, scaling per-area demand by the area, plus one
        /// extra final entry for electricity that collects the auxiliary electricity of all
        /// sources. An empty input still yields one electricity entry with zero demand, e.g. two
        /// sources with aux 2 and 3 over 100 m² give three entries, the last with 500.
        /// </summary>
        private EnergyCosts[] GetEnergyCostInfo(EnergySourceDemand[] energySourceDemands, double area)
        {
            // Create costs.            
            EnergyCosts[] energyCosts = new EnergyCosts[energySourceDemands.Length + 1];

            // Use array item, convert and store in energy cost object.               
            double electricityDemands = 0;
            int i = 0;
            foreach (EnergySourceDemand energySourceDemand in energySourceDemands)
            {
                // The energy source is looked up by type on the shared EnergySource instance for
                // each demand.
                var energySource = EnergySource.GetInstance().GetByEnergySourceType(energySourceDemand.EnergySourceType);
                energyCosts[i++] = new EnergyCosts(energySource, energySourceDemand.EnergyDemandTotal * area);
                electricityDemands += energySourceDemand.EnergyDemandAuxElectricity;
            }

            // Add electricity container.
            var electricitySource = EnergySource.GetInstance().GetByEnergySourceType(EnergySourceTypes.Electricity);
            // i equals the number of sources here, so the electricity entry fills the last slot.
            energyCosts[i] = new EnergyCosts(electricitySource, electricityDemands * area);

            return energyCosts;
        }

        /// <summary>
        /// Converts degrees to radians, e.g. 90 gives π/2.
        /// </summary>
        private double grad2rad(double grad)
        {
            return grad * Math.PI / 180;
        }
    }
}
