/*
 * Builds the advisor report one page per call. Print takes a page index, creates the matching page
 * control, fills it, stamps its footer, adds it to the FixedPage and returns true for the last
 * index. Before any page is filled, Calculate runs the SimpleKernel once on the survey alone, kept
 * in m_base, and once for each measure and for all measures together, kept in m_opt. Every later
 * call reads those cached results. The fill methods only read m_base and m_opt, and SetBar,
 * SetComparison and GetSavingPercent turn base and measure values into percentages and savings.
 * The window and heating pages also read the simulation module's tabs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using Prideno.Source.Controls.ModuleCertificate;
using Prideno.Source.Controls.ModuleCommon.EnergyScale;
using Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel;
using Prideno.Source.Controls.ModuleCommon.Misc;
using Prideno.Source.Controls.ModuleSimulation;
using Prideno.Source.Controls.ModuleSimulation.Print;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Controls.ModuleSurvey.Heating;
using Prideno.Source.Data.Catalog;
using Prideno.Source.Forms;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Print
{
    /// <summary>
    /// Fills the pages of the advisor report, one page per pageCounter, from the survey, the
    /// simulation data and the simulation tabs. The kernel results of the measures are calculated
    /// once per print run, on the first page.
    /// </summary>
    class AdvisorPrintFormatter : AbstractPrintFormatter
    {
        /// <summary>
        /// Indexes 0 to 9 have their own pages and index 10 is the remarks page, so 11 pages in
        /// all. The footer shows this total, and Print returns true once pageCounter reaches 10.
        /// </summary>
        private const int PAGE_COUNT = 11;

        /// <summary>
        /// Returns true on the last page.
        /// </summary>
        public bool Print(FixedPage page, int pageCounter, ProjectData projectData, CtModuleSimulation moduleSimulation)
        {
            Initialize(page, projectData);

            // m_base doubles as the "already calculated" flag. Only the first call on this
            // instance runs the kernel, and every later page reuses m_base and m_opt. The results
            // therefore stay those of the first project printed with this instance.
            if (m_base == null)
            {
                Calculate();
            }

            UserControl uc;
            CtAdvisorPageFooter footer;

            // Every value outside 0 to 9, including 10, anything higher and any negative value,
            // falls to the default branch and prints the remarks page.
            switch (pageCounter)
            {
                case 0:
                    CtAdvisorPageSummaryA summary = new CtAdvisorPageSummaryA();
                    // Both charts compare the state without measures (m_base) with the state after
                    // all measures (the All entry of m_opt).
                    summary.SetEnergySavingsBarCharts(m_base.CurEnergyDemandTotal, m_opt[SimulationDataUseTypes.All].CurEnergyDemandTotal);
                    summary.SetCo2SavingsBarCharts(m_base.CurCO2Emission, m_opt[SimulationDataUseTypes.All].CurCO2Emission);
                    uc = summary; footer = summary.ctPageFooter;
                    break;
                case 1:
                    CtAdvisorPageBuildingA building = new CtAdvisorPageBuildingA();
                    FillBuilding(building);
                    uc = building; footer = building.ctPageFooter;
                    break;
                case 2:
                    CtAdvisorPageRatingA ratingA = new CtAdvisorPageRatingA();
                    // The scales get the reference, current and all-measures values with no
                    // animation, because a printed page cannot show one.
                    ratingA.ctEnergyScale.SetEnergyDemandTotal(m_base.RefEnergyDemandTotal, m_base.CurEnergyDemandTotal, m_opt[SimulationDataUseTypes.All].CurEnergyDemandTotal, CtMarkersWorker.AnimationTypes.None);
                    ratingA.ctEnergyScale.SetEnergyDemandPrimary(m_base.RefEnergyDemandPrimary, m_base.CurEnergyDemandPrimary, m_opt[SimulationDataUseTypes.All].CurEnergyDemandPrimary, CtMarkersWorker.AnimationTypes.None);
                    uc = ratingA; footer = ratingA.ctPageFooter;
                    break;
                case 3:
                    CtAdvisorPageRatingB ratingB = new CtAdvisorPageRatingB();
                    uc = ratingB; footer = ratingB.ctPageFooter;
                    break;
                case 4:
                    CtAdvisorPageEnergySavingsA savingsA = new CtAdvisorPageEnergySavingsA();
                    // Each insulation part passes no sub-header parameters, so SetPart hands
                    // SetValues an empty array.
                    SetPart(savingsA.ctPartWall, SimulationDataUseTypes.WallOnly, "AdvisorInsulationWall");
                    SetPart(savingsA.ctPartRoof, SimulationDataUseTypes.RoofOnly, "AdvisorInsulationRoof");
                    SetPart(savingsA.ctPartBasement, SimulationDataUseTypes.BasementOnly, "AdvisorInsulationBasement");
                    uc = savingsA; footer = savingsA.ctPageFooter;
                    break;
                case 5:
                    CtAdvisorPageEnergySavingsB savingsB = new CtAdvisorPageEnergySavingsB();
                    // First() throws InvalidOperationException if moduleSimulation has no tab of
                    // that type. The tabs supply the replacement and device objects used as
                    // sub-header parameters.
                    CtTabWindow tabWindow = moduleSimulation.EnhancementTabs.OfType<CtTabWindow>().First();
                    CtTabHeating tabHeating = moduleSimulation.EnhancementTabs.OfType<CtTabHeating>().First();
                    SetPart(savingsB.ctPartWindow, SimulationDataUseTypes.WindowOnly, "AdvisorWindow", tabWindow.GetWindowReplacements());
                    SetPart(savingsB.ctPartHeating, SimulationDataUseTypes.HeatingOnlyNoSolar, "AdvisorHeating", tabHeating.GetHeatingDevices());
                    SetPart(savingsB.ctPartSolar, SimulationDataUseTypes.HeatingOnlySolarOnly, "AdvisorSolar", tabHeating.GetSolarDevice());
                    uc = savingsB; footer = savingsB.ctPageFooter;
                    break;
                case 6:
                    CtAdvisorPageEnergySavingsC savingsC = new CtAdvisorPageEnergySavingsC();
                    FillSavings(savingsC);
                    uc = savingsC; footer = savingsC.ctPageFooter;
                    break;
                case 7:
                    CtAdvisorPageEnergySavingsD savingsD = new CtAdvisorPageEnergySavingsD();
                    FillCharacteristics(savingsD);
                    uc = savingsD; footer = savingsD.ctPageFooter;
                    break;
                case 8:
                    CtAdvisorPageTimingA timing = new CtAdvisorPageTimingA();
                    uc = timing; footer = timing.ctPageFooter;
                    break;
                case 9:
                    CtAdvisorPageNoticeA notice = new CtAdvisorPageNoticeA();
                    uc = notice; footer = notice.ctPageFooter;
                    break;
                default:
                    CtAdvisorPageRemarks remarks = new CtAdvisorPageRemarks();
                    uc = remarks; footer = remarks.ctPageFooter;
                    break;
            }

            // The date uses the current culture's short date format at the moment of printing. The
            // page number is 1-based: pageCounter 4 prints "5" over a total of "11".
            footer.tbDate.Text = string.Format("{0:d}", DateTime.Now);
            footer.tbAddress.Text = AddressBuildingPart;
            footer.tbPageCurrent.Text = (pageCounter + 1).ToString();
            footer.tbPageTotal.Text = PAGE_COUNT.ToString();

            page.Children.Add(uc);

            // For example, pageCounter 10 gives 10 >= 10, which is true and marks the last page.
            // Index 9 gives false.
            return pageCounter >= PAGE_COUNT - 1;
        }

        /// <summary>
        /// The survey's result without measures, and the result of each measure and of all of them.
        /// </summary>
        private void Calculate()
        {
            // m_base is calculated from the survey and adaption data only, with no simulation
            // data, so it is the building as it stands now. Each m_opt entry adds the simulation
            // data, limited to one use type.
            SimpleKernel kernel = new SimpleKernel();
            m_base = kernel.calculate(ProjectData.SurveyData, ProjectData.AdaptionData);
            // These seven keys cover every m_opt key the page fillers read. A page that reads any
            // other key makes the dictionary lookup throw KeyNotFoundException. Assigning through
            // the indexer overwrites existing entries, so a repeated run does not fail on
            // duplicate keys.
            foreach (SimulationDataUseTypes useType in new[] { SimulationDataUseTypes.WallOnly, SimulationDataUseTypes.RoofOnly,
                SimulationDataUseTypes.BasementOnly, SimulationDataUseTypes.WindowOnly, SimulationDataUseTypes.HeatingOnlyNoSolar,
                SimulationDataUseTypes.HeatingOnlySolarOnly, SimulationDataUseTypes.All })
            {
                m_opt[useType] = kernel.calculate(ProjectData.SurveyData, ProjectData.AdaptionData, ProjectData.SimulationData, useType);
            }
        }

        private void SetPart(CtAdvisorPageEnergySavingsPart part, SimulationDataUseTypes useType, string imageName, params object[] subHeaderParams)
        {
            // The measure's result is read from the cache filled by Calculate. The part receives
            // base and measure demand, the effective area, the measure's production costs, both
            // payback cost sets, the sub-header parameters and the image name.
            CertificateData opt = m_opt[useType];
            part.SetValues(m_base.CurEnergyDemandTotal, opt.CurEnergyDemandTotal, m_base.AreaEffectiveEnEV, opt.CurPaybackCosts.ProductionCosts,
                m_base.CurPaybackCosts, opt.CurPaybackCosts, subHeaderParams, imageName);
        }

        private void FillBuilding(CtAdvisorPageBuildingA ct)
        {
            SurveyData surveyData = ProjectData.SurveyData;
            // Each question is fetched by type and cast. A result of another type throws
            // InvalidCastException, and a null result passes the cast but fails at the first
            // member access below.
            QuestionAddress qAddress = (QuestionAddress)surveyData.FindQuestionDataByType(typeof(QuestionAddress));
            QuestionHouseType qHouseType = (QuestionHouseType)surveyData.FindQuestionDataByType(typeof(QuestionHouseType));
            QuestionBuildingType qBuildingType = (QuestionBuildingType)surveyData.FindQuestionDataByType(typeof(QuestionBuildingType));
            QuestionYearOfConstruction qYearOfConstruction = (QuestionYearOfConstruction)surveyData.FindQuestionDataByType(typeof(QuestionYearOfConstruction));
            QuestionHeatingOverview qHeatingOverview = (QuestionHeatingOverview)surveyData.FindQuestionDataByType(typeof(QuestionHeatingOverview));
            QuestionConsumptionEnergy qConsumption = (QuestionConsumptionEnergy)surveyData.FindQuestionDataByType(typeof(QuestionConsumptionEnergy));

            ct.imgBuilding.Source = qAddress.BuildingImage;
            // The description reads as the assembled building and house type text, a comma, then
            // the year of construction.
            ct.tbDescription.Text = BuildingTypeHelper.AssembleBuildingType(qBuildingType.BuildingType, qHouseType.HouseType) + ", " + qYearOfConstruction.Year;

            GeometryData geometry = m_base.GeometryData;
            ct.tbWallsArea.Text = StringX.FormatTDF2(geometry.surfaceWallsTotal) + " m²";
            ct.tbWallsTcc.Text = StringX.FormatDF2(m_base.CurTccWallTotal);
            ct.tbWindowsArea.Text = StringX.FormatTDF2(geometry.surfaceWindowsTotal) + " m²";
            ct.tbWindowsTcc.Text = StringX.FormatDF2(m_base.CurTccWindowTotal);
            // The basement row shows the gross floor area as its surface.
            ct.tbSlabBasementArea.Text = StringX.FormatTDF2(geometry.areaFloorGross) + " m²";
            ct.tbSlabBasementTcc.Text = StringX.FormatDF2(m_base.CurTccBasementTotal);
            ct.tbRoofArea.Text = StringX.FormatTDF2(geometry.surfaceRoofTotal) + " m²";
            ct.tbRoofTcc.Text = StringX.FormatDF2(m_base.CurTccRoofTotal);
            // The kernel's power is in watts: 12000 / 1000.0 = 12 kW.
            ct.rnCurRequiredHeating.Text = StringX.FormatTDF2(m_base.CurRequiredHeatingPower / 1000.0) + " kW";

            // One row per heating type, showing its first device.
            TextBlock[][] heatingRows = new TextBlock[][]
            {
                new TextBlock[] { ct.tbHeating1, ct.tbHeating1EnergySource, ct.tbHeating1Count, ct.tbHeating1YearOfConstruction, ct.tbHeating1Power, ct.tbHeating1Coverage, ct.tbHeating1HotWaterCoverage, ct.tbHeating1Efficency },
                new TextBlock[] { ct.tbHeating2, ct.tbHeating2EnergySource, ct.tbHeating2Count, ct.tbHeating2YearOfConstruction, ct.tbHeating2Power, ct.tbHeating2Coverage, ct.tbHeating2HotWaterCoverage, ct.tbHeating2Efficency },
                new TextBlock[] { ct.tbHeating3, ct.tbHeating3EnergySource, ct.tbHeating3Count, ct.tbHeating3YearOfConstruction, ct.tbHeating3Power, ct.tbHeating3Coverage, ct.tbHeating3HotWaterCoverage, ct.tbHeating3Efficency },
                new TextBlock[] { ct.tbHeating4, ct.tbHeating4EnergySource, ct.tbHeating4Count, ct.tbHeating4YearOfConstruction, ct.tbHeating4Power, ct.tbHeating4Coverage, ct.tbHeating4HotWaterCoverage, ct.tbHeating4Efficency }
            };
            // The array index doubles as the HeatingTypes value (DeviceCentral 0 to
            // DeviceSingleHotWater 3). The order of deviceQuestions, heatingRows and the overview
            // rows must stay aligned, because (HeatingTypes)row relies on it.
            Type[] deviceQuestions = { typeof(QuestionHeatingDeviceCentral), typeof(QuestionHeatingDeviceCoveringOneFloor),
                                       typeof(QuestionHeatingDeviceSingleThermalHeat), typeof(QuestionHeatingDeviceSingleHotWater) };
            for (int row = 0; row < heatingRows.Length; row++)
            {
                QuestionHeatingOverviewRowData rowData = qHeatingOverview.GetRowByIndex(row);
                List<HeatingData> heatingData = ((QuestionHeatingDeviceAbstract)surveyData.FindQuestionDataByType(deviceQuestions[row])).HeatingData;
                // A row with count 0 or no device data is skipped, so its text blocks keep the
                // text the page control starts with.
                if (rowData.count > 0 && heatingData.Count > 0)
                {
                    // Only the first device of a type is printed, even when the question holds
                    // several.
                    HeatingData device = heatingData[0];
                    TextBlock[] labels = heatingRows[row];
                    labels[0].Text = HeatingDevice.GetInstance().GetByHeatingTypeAndKey((HeatingTypes)row, device.HeatingDeviceType).Description;
                    labels[1].Text = EnergySource.GetInstance().GetByEnergySourceType(device.EnergySourceType).Description;
                    labels[2].Text = rowData.count.ToString();
                    labels[3].Text = device.YearOfConstruction.ToString();
                    labels[4].Text = StringX.FormatDF2(device.NominalPower) + " kW";
                    labels[5].Text = StringX.FormatDF0(rowData.percentageThermalHeat) + " %";
                    labels[6].Text = StringX.FormatDF0(rowData.percentageHotWater) + " %";
                    // The kernel's generation efficiency of this device, from its catalog
                    // specification: the heating side, or the hot water side of a device that
                    // heats only water.
                    HeatingSubsystemData subsystem = m_base.CurHeatingSystemData.subsystems.First(subsystemData => subsystemData.heatingType == (HeatingTypes)row);
                    // First() throws InvalidOperationException if the base result has no subsystem
                    // for this heating type, even when the survey row has devices.
                    double efficiency = subsystem.thermalHeatData.percentageSupply > 0 ? subsystem.thermalHeatData.efficiencyGeneration : subsystem.hotWaterData.efficiencyGeneration;
                    // The efficiency is a fraction: 0.92 * 100.0 = 92, printed as "92 %".
                    labels[7].Text = StringX.FormatDF0(efficiency * 100.0) + " %";
                }
            }

            // One row per energy source of the consumption question; its demand per m² as on the
            // certificate's table, zero where the kernel puts no demand on that source.
            TextBlock[][] consumptionRows = new TextBlock[][]
            {
                new TextBlock[] { ct.tbConsumption1EnergySource, ct.tbConsumption1Unit, ct.tbConsumption1Average, ct.tbConsumption1Heating, ct.tbConsumption1HotWater, ct.tbConsumption1Electricity, ct.tbConsumption1Total },
                new TextBlock[] { ct.tbConsumption2EnergySource, ct.tbConsumption2Unit, ct.tbConsumption2Average, ct.tbConsumption2Heating, ct.tbConsumption2HotWater, ct.tbConsumption2Electricity, ct.tbConsumption2Total },
                new TextBlock[] { ct.tbConsumption3EnergySource, ct.tbConsumption3Unit, ct.tbConsumption3Average, ct.tbConsumption3Heating, ct.tbConsumption3HotWater, ct.tbConsumption3Electricity, ct.tbConsumption3Total },
                new TextBlock[] { ct.tbConsumption4EnergySource, ct.tbConsumption4Unit, ct.tbConsumption4Average, ct.tbConsumption4Heating, ct.tbConsumption4HotWater, ct.tbConsumption4Electricity, ct.tbConsumption4Total }
            };
            EnergySourceTypes[] usedEnergySources = qConsumption.GetUsedConsumptionEnergySources();
            // At most four sources are printed. Extra sources are dropped, and fewer than four
            // leave the remaining rows unfilled.
            for (int row = 0; row < Math.Min(consumptionRows.Length, usedEnergySources.Length); row++)
            {
                EnergySourceItem energySource = EnergySource.GetInstance().GetByEnergySourceType(usedEnergySources[row]);
                consumptionRows[row][0].Text = energySource.Description;
                consumptionRows[row][1].Text = energySource.Unit;
                consumptionRows[row][2].Text = StringX.FormatTDF0(GetAverageConsumption(m_base.DeclaredEnergyDemand, usedEnergySources[row]));
                // FirstOrDefault returns null when no demand matches the source. The fresh
                // EnergySourceDemand avoids a null dereference in the four lines below.
                EnergySourceDemand demand = m_base.CurEnergySourceDemands.FirstOrDefault(sourceDemand => sourceDemand.EnergySourceType == usedEnergySources[row]) ?? new EnergySourceDemand();
                consumptionRows[row][3].Text = StringX.FormatTDF2(demand.EnergyDemandHeating);
                consumptionRows[row][4].Text = StringX.FormatTDF2(demand.EnergyDemandHotWater);
                consumptionRows[row][5].Text = StringX.FormatTDF2(demand.EnergyDemandAuxElectricity);
                // The total column adds auxiliary electricity to the source's total, for example
                // 120 + 3 = 123.
                consumptionRows[row][6].Text = StringX.FormatTDF2(demand.EnergyDemandTotal + demand.EnergyDemandAuxElectricity);
            }
            ct.tbConsumptionTotal.Text = StringX.FormatTDF2(m_base.DeclaredEnergyDemand.kwhaTotalSquareMeter) + " kWh/(m²a)";
        }

        /// <summary>
        /// Picks the declared per-unit figure that belongs to the source. NotSet, None and any
        /// value not listed fall through and return 0.
        /// </summary>
        private static double GetAverageConsumption(DeclaredEnergyCosumptionData declared, EnergySourceTypes energySourceType)
        {
            switch (energySourceType)
            {
                case EnergySourceTypes.Oil: return declared.unitOil;
                case EnergySourceTypes.Gas: return declared.unitGas;
                case EnergySourceTypes.LiquidGas: return declared.unitLiquidGas;
                case EnergySourceTypes.Wood: return declared.unitWood;
                case EnergySourceTypes.BrownCoal: return declared.unitBrownCoal;
                case EnergySourceTypes.Electricity: return declared.unitElectricity;
                case EnergySourceTypes.Fernwaerme: return declared.unitFernwaerme;
            }
            return 0;
        }

        private void FillSavings(CtAdvisorPageEnergySavingsC ct)
        {
            // The effective area turns per-area demand into yearly totals. For example, 150 * 120
            // m² = 18000 for the year.
            CertificateData all = m_opt[SimulationDataUseTypes.All];
            double area = m_base.AreaEffectiveEnEV;

            // The current bar is the base divided by itself, so it shows 100 % whenever base
            // demand is above 0, and 0 % otherwise.
            SetBar(ct.bcCurDemandPercent, m_base);
            SetBar(ct.bcOptDemandPercentHeating, m_opt[SimulationDataUseTypes.HeatingOnlyNoSolar]);
            SetBar(ct.bcOptDemandPercentRoof, m_opt[SimulationDataUseTypes.RoofOnly]);
            SetBar(ct.bcOptDemandPercentWalls, m_opt[SimulationDataUseTypes.WallOnly]);
            SetBar(ct.bcOptDemandPercentWindows, m_opt[SimulationDataUseTypes.WindowOnly]);
            SetBar(ct.bcOptDemandPercentBasement, m_opt[SimulationDataUseTypes.BasementOnly]);
            SetBar(ct.bcOptDemandPercentSolar, m_opt[SimulationDataUseTypes.HeatingOnlySolarOnly]);
            SetBar(ct.bcOptDemandPercent, all);

            SetComparison(ct.rnDemandCurHeatingPower, ct.rnDemandOptHeatingPower, ct.rnSavingAbsHeatingPower, ct.rnSavingPerHeatingPower,
                m_base.CurRequiredHeatingPower / 1000.0, all.CurRequiredHeatingPower / 1000.0);
            SetComparison(ct.rnDemandCurDemandPerYear, ct.rnDemandOptDemandPerYear, ct.rnSavingAbsDemandPerYear, ct.rnSavingPerDemandPerYear,
                m_base.CurEnergyDemandTotal * area, all.CurEnergyDemandTotal * area);
            SetComparison(ct.rnDemandCurCostsPerYear, ct.rnDemandOptCostsPerYear, ct.rnSavingAbsCostsPerYear, ct.rnSavingPerCostsPerYear,
                m_base.CurEnergyCosts, all.CurEnergyCosts);
            MasterCatalog.SetCurrency(ct.rnDemandCurCostsPerYearCurrency, ct.rnDemandOptCostsPerYearCurrency, ct.rnSavingAbsCostsPerYearCurrency, ct.rnTotalCostsCurrency);

            ct.rnTotalCosts.Text = StringX.FormatTDF0(all.CurPaybackCosts.ProductionCosts);
            // The payback years come from comparing the base payback costs with those after all
            // measures.
            ct.rnTotalPaybackTime.Text = StringX.FormatTDF0(new PaybackCalculator(m_base.CurPaybackCosts, all.CurPaybackCosts).CalculateNumberOfYears());

            ct.ctEnergyScale.SetEnergyDemandTotal(m_base.RefEnergyDemandTotal, m_base.CurEnergyDemandTotal, all.CurEnergyDemandTotal, CtMarkersWorker.AnimationTypes.None);
            ct.ctEnergyScale.SetEnergyDemandPrimary(m_base.RefEnergyDemandPrimary, m_base.CurEnergyDemandPrimary, all.CurEnergyDemandPrimary, CtMarkersWorker.AnimationTypes.None);

            ct.rnCurEnergyConsumptionAbs.Text = StringX.FormatTDF0(m_base.CurEnergyDemandTotal * area);
            ct.rnCurEnergyConsumption.Text = StringX.FormatTDF2(m_base.CurEnergyDemandTotal);
            ct.rnOptEnergyConsumptionAbs.Text = StringX.FormatTDF0(all.CurEnergyDemandTotal * area);
            ct.rnOptEnergyConsumption.Text = StringX.FormatTDF2(all.CurEnergyDemandTotal);
            ct.rnOptEnergyConsumptionPer.Text = StringX.FormatPercentDF0(GetSavingPercent(m_base.CurEnergyDemandTotal, all.CurEnergyDemandTotal));
        }

        /// <summary>
        /// SetBar: the bar's height is the demand in percent of the demand without measures.
        /// </summary>
        private void SetBar(CtAdvisorBarChart barChart, CertificateData certificateData)
        {
            // A base demand of 0 gives 0 % instead of dividing by zero. For example, 80 of a base
            // of 200 gives 80 / 200 * 100 = 40, so the bar is 40 units high. Max only clips
            // negative percentages, which come from negative demand.
            double percent = m_base.CurEnergyDemandTotal > 0 ? certificateData.CurEnergyDemandTotal / m_base.CurEnergyDemandTotal * 100.0 : 0;
            barChart.gdBackground.Height = Math.Max(0, percent);
            barChart.TopDescription = StringX.FormatPercentDF0(percent);
        }

        private static void SetComparison(Run cur, Run opt, Run savingAbs, Run savingPercent, double curValue, double optValue)
        {
            cur.Text = StringX.FormatTDF0(curValue);
            opt.Text = StringX.FormatTDF0(optValue);
            // The absolute saving turns negative when the measure value is above the current one.
            savingAbs.Text = StringX.FormatTDF0(curValue - optValue);
            savingPercent.Text = StringX.FormatPercentDF0(GetSavingPercent(curValue, optValue));
        }

        private static double GetSavingPercent(double curValue, double optValue)
        {
            // For example, current 200 and measure 150 give (1 - 0.75) * 100 = 25 %. A current
            // value of 0 or below returns 0 to avoid division by zero.
            return curValue > 0 ? (1.0 - optValue / curValue) * 100.0 : 0;
        }

        private void FillCharacteristics(CtAdvisorPageEnergySavingsD ct)
        {
            // Every characteristic shows reference, current and all-measures values. Remediation
            // costs and payback period have 0 in the first two slots, because only the measures
            // have costs.
            CertificateData all = m_opt[SimulationDataUseTypes.All];

            ct.ctEnergyBalance.SetEnergyBalance(m_base.RefEnergyBalanceData, m_base.CurEnergyBalanceData, all.CurEnergyBalanceData);
            ct.ctEnergyCharacteristics.SetEnergyDemandTotal(m_base.RefEnergyDemandTotal, m_base.CurEnergyDemandTotal, all.CurEnergyDemandTotal);
            ct.ctEnergyCharacteristics.SetEnergyDemandPrimary(m_base.RefEnergyDemandPrimary, m_base.CurEnergyDemandPrimary, all.CurEnergyDemandPrimary);
            ct.ctEnergyCharacteristics.SetHullThermal(m_base.RefHullThermal, m_base.CurHullThermal, all.CurHullThermal);
            ct.ctEnergyCharacteristics.SetRequiredHeatingPower(m_base.RefRequiredHeatingPower, m_base.CurRequiredHeatingPower, all.CurRequiredHeatingPower);
            ct.ctEnergyCharacteristics.SetCO2Emission(m_base.RefCO2Emission, m_base.CurCO2Emission, all.CurCO2Emission);
            ct.ctEnergyCharacteristics.SetRemediationCosts(0, 0, all.CurPaybackCosts.ProductionCosts);
            ct.ctEnergyCharacteristics.SetEnergyCosts(m_base.RefEnergyCosts, m_base.CurEnergyCosts, all.CurEnergyCosts);
            ct.ctEnergyCharacteristics.SetPaybackPeriod(0, 0, new PaybackCalculator(m_base.CurPaybackCosts, all.CurPaybackCosts).CalculateNumberOfYears());
        }

        /// <summary>
        /// This stays null until Calculate runs. Print uses it as the only check for whether the
        /// results exist.
        /// </summary>
        private CertificateData m_base;
        /// <summary>
        /// Holds one kernel result per use type. Calculate refills it by overwriting entries and
        /// nothing ever removes them.
        /// </summary>
        private readonly Dictionary<SimulationDataUseTypes, CertificateData> m_opt = new Dictionary<SimulationDataUseTypes, CertificateData>();
    }
}
