/*
 * Lays out the four certificate pages, one per call, by filling a page-specific user control with
 * survey and certificate values and adding it to the supplied FixedPage. Each call re-runs
 * Initialize so the inherited address strings reflect the current project. It then looks up the
 * survey questions and assembles the heating device list before branching on the page counter.
 * Counters 0 to 3 select the page controls in order, and only counter 3 returns true. Helper
 * methods turn heating entries, renewable sources and per-source demands into display text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

using Prideno.Source.Controls.ModuleCertificate.Print;
using SimpleKernel = Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel;
using Prideno.Source.Controls.ModuleCommon.Misc;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Controls.ModuleSurvey.Heating;
using Prideno.Source.Data.Catalog;
using Prideno.Source.Forms;
using Prideno.Source.Utility.Misc;
using Prideno.Source.Utility.License;
using Prideno.Source.Controls.ModuleCommon.EnergyDemand;

namespace Prideno.Source.Print
{
    class CertificatePrintFormatter : AbstractPrintFormatter
    {
        /// <summary>
        /// pageCounter is zero-based. Any value outside 0 to 3 adds nothing to the page and returns
        /// false.
        /// </summary>
        public bool Print(FixedPage page, int pageCounter, ProjectData projectData)
        {
            bool isLastPage = false;

            Initialize(page, projectData);

            int demoDays = LicenseCheck.GetRemainingTrialPeriod();

            UserControl uc = null; 
            // Each lookup result is cast directly to its question type, so a result of another
            // type throws InvalidCastException.
            QuestionAddress qAddress = (QuestionAddress)ProjectData.SurveyData.FindQuestionDataByType(typeof(QuestionAddress));
            QuestionYearOfConstruction qYearOfConstruction = (QuestionYearOfConstruction)ProjectData.SurveyData.FindQuestionDataByType(typeof(QuestionYearOfConstruction));
            QuestionHouseType qHouseType = (QuestionHouseType)ProjectData.SurveyData.FindQuestionDataByType(typeof(QuestionHouseType));
            QuestionBuildingType qBuildingType = (QuestionBuildingType)ProjectData.SurveyData.FindQuestionDataByType(typeof(QuestionBuildingType));
            QuestionInhabitantsHabitations qInhabitantsHabitations = (QuestionInhabitantsHabitations)ProjectData.SurveyData.FindQuestionDataByType(typeof(QuestionInhabitantsHabitations));
            QuestionHeatingOverview qHeatingOverview = (QuestionHeatingOverview)ProjectData.SurveyData.FindQuestionDataByType(typeof(QuestionHeatingOverview));
            QuestionHeatingDeviceCentral qHeatingDeviceCentral = (QuestionHeatingDeviceCentral)ProjectData.SurveyData.FindQuestionDataByType(typeof(QuestionHeatingDeviceCentral));
            QuestionHeatingDeviceCoveringOneFloor qHeatingDeviceCoveringOneFloor = (QuestionHeatingDeviceCoveringOneFloor)ProjectData.SurveyData.FindQuestionDataByType(typeof(QuestionHeatingDeviceCoveringOneFloor));
            QuestionHeatingDeviceSingleThermalHeat qHeatingDeviceSingleThermalHeat = (QuestionHeatingDeviceSingleThermalHeat)ProjectData.SurveyData.FindQuestionDataByType(typeof(QuestionHeatingDeviceSingleThermalHeat));
            QuestionHeatingDeviceSingleHotWater qHeatingDeviceSingleHotWater = (QuestionHeatingDeviceSingleHotWater)ProjectData.SurveyData.FindQuestionDataByType(typeof(QuestionHeatingDeviceSingleHotWater));
            string devices = "";

            // The four calls are chained through devices, so a single comma-separated string lists
            // DeviceCentral entries first, then DeviceCoveringOneFloor, DeviceSingleThermalHeat
            // and DeviceSingleHotWater entries.
            devices = GetHeatingDeviceList(qHeatingOverview.HeatingTypeACount, qHeatingDeviceCentral.HeatingData, HeatingTypes.DeviceCentral, devices);
            devices = GetHeatingDeviceList(qHeatingOverview.HeatingTypeBCount, qHeatingDeviceCoveringOneFloor.HeatingData, HeatingTypes.DeviceCoveringOneFloor, devices);
            devices = GetHeatingDeviceList(qHeatingOverview.HeatingTypeCCount, qHeatingDeviceSingleThermalHeat.HeatingData, HeatingTypes.DeviceSingleThermalHeat, devices);
            devices = GetHeatingDeviceList(qHeatingOverview.HeatingTypeDCount, qHeatingDeviceSingleHotWater.HeatingData, HeatingTypes.DeviceSingleHotWater, devices);

                        
            if (pageCounter == 0)
            {
                CtCertificatePage01 ct = new CtCertificatePage01();
                string buildingType = BuildingTypeHelper.AssembleBuildingType(qBuildingType.BuildingType, qHouseType.HouseType);

                // The validity date is the current local time plus ten years, shown with the short
                // date pattern of the current culture.
                DateTime validityPeriod = DateTime.Now;
                validityPeriod = validityPeriod.AddYears(10);

                ct.lblbValValidityPeriod.Content = string.Format("{0:d}", validityPeriod);
                ct.lbValBuildingType.Content = buildingType;
                ct.lbValBuildingAddress.Content = Address;
                ct.lbValBuildingPart.Content = BuildingPart;
                ct.lbValYearOfConstruction.Content = qYearOfConstruction.Year;
                ct.lbValHabitationsCount.Content = qInhabitantsHabitations.HabitationsCount;
                ct.lbValAreaEffective.Content = StringX.FormatTDF2(ProjectData.CertificateData.AreaEffectiveEnEV) + " m²"; 
                ct.tbValDevices.Text = devices;
                // The solar-thermal label is taken from the page control's own
                // rsEnergySourceSolarThermal element, so the listed name matches the text on that
                // control.
                ct.lbValRenewableEnergy.Content = GetRenewableEnergySourcesList(ProjectData.CertificateData.CurEnergySourceDemands, qHeatingOverview, ct.rsEnergySourceSolarThermal.Text);
                
                // Building image 
                ct.imgBuilding.Source = qAddress.BuildingImage;

                // Page 1
                uc = ct;
            }
            else if (pageCounter == 1)
            {  
                CtCertificatePage02 ct = new CtCertificatePage02();

                ct.lbValBuildingAddressAndPart.Content = AddressBuildingPart;

                ct.lbValEnergyDemandPrimaryCur.Content = StringX.FormatDF2(ProjectData.CertificateData.CurEnergyDemandPrimary);
                ct.lbValEnergyDemandPrimaryRef.Content = StringX.FormatDF2(ProjectData.CertificateData.RefEnergyDemandPrimary);
                
                ct.lbValHullThermalCur.Content = StringX.FormatDF2(ProjectData.CertificateData.CurHullThermal);
                ct.lbValHullThermalRef.Content = StringX.FormatDF2(ProjectData.CertificateData.RefHullThermal);

                ct.lbValCO2Emission.Content = StringX.FormatDF2(ProjectData.CertificateData.CurCO2Emission);

                ct.cbDINV4108.IsChecked = true;
                ct.cbDINV18599.IsChecked = false;
                ct.cbSimplification.IsChecked = true;

                ct.ctEnergyDemandCur.SetEnergyDemandLabels(ProjectData.CertificateData.CurEnergyDemandTotal, ProjectData.CertificateData.CurEnergyDemandPrimary, CtEfficiencyMarkerWorker.AnimationTypes.None);
                
                // Row r holds the source name, heating, hot-water, auxiliary-energy and total
                // labels for the r-th energy source, in display order A, B, C.
                Label[][] rows = new Label[][]
                {
                    new Label[] { ct.lbDemValEnergySourceA, ct.lbDemValHeatingA, ct.lbDemValHotWaterA, ct.lbDemValAuxEnergyA, ct.lbDemValTotalA },
                    new Label[] { ct.lbDemValEnergySourceB, ct.lbDemValHeatingB, ct.lbDemValHotWaterB, ct.lbDemValAuxEnergyB, ct.lbDemValTotalB },
                    new Label[] { ct.lbDemValEnergySourceC, ct.lbDemValHeatingC, ct.lbDemValHotWaterC, ct.lbDemValAuxEnergyC, ct.lbDemValTotalC }
                };

                // Rows are indexed by source position. More than three entries in
                // CurEnergySourceDemands throw IndexOutOfRangeException, while fewer leave the
                // remaining rows as the control defines them.
                for (int energySourceInd = 0; energySourceInd < ProjectData.CertificateData.CurEnergySourceDemands.Length; energySourceInd++)
                    FillEnergyDemandRow(ProjectData.CertificateData.CurEnergySourceDemands[energySourceInd], rows[energySourceInd]);

                // Page 2
                uc = ct;
            }
            else if (pageCounter == 2)
            {  
                CtCertificatePage03 ct = new CtCertificatePage03();

                ct.lbValBuildingAddressAndPart.Content = AddressBuildingPart;

                // Page 3 passes only DeclaredEnergyDemand.kwhaTotalSquareMeter to the consumption
                // display.
                ct.ctEnergyConsumptionCur.SetEnergyDemandLabels(ProjectData.CertificateData.DeclaredEnergyDemand.kwhaTotalSquareMeter);

                // Page 3
                uc = ct;
            }
            else if (pageCounter == 3)
            {  
                CtCertificatePage04 ct = new CtCertificatePage04();

                // Page 4
                uc = ct;

                // Page 4 has no data bound to it, and reaching it is what marks the last page.
                isLastPage = true;
            }

            // uc stays null only for counters outside 0 to 3.
            if (uc != null) 
                page.Children.Add(uc);

            return isLastPage;
        }
        
        /// <summary>
        /// Appends the first count entries of heatingDataList to devices as "year (description)",
        /// adding a comma only when devices already has text. For example, two entries from 1990
        /// and 2005 appended to an empty string give "1990 (d1), 2005 (d2)". count must not exceed
        /// the list's Count, or the List indexer throws ArgumentOutOfRangeException.
        /// </summary>
        private string GetHeatingDeviceList(int count, System.Collections.Generic.List<HeatingData> heatingDataList, HeatingTypes heatingType, string devices)            
        {
            HeatingDevice catHeatingDevice = HeatingDevice.GetInstance();
            
            for (int heatingDataInd = 0; heatingDataInd < count; heatingDataInd++)
            {
                HeatingData heatingData = heatingDataList[heatingDataInd];
                
                // The catalog item is looked up by heating type together with the entry's device
                // key. Description is read from the result directly, so each key is expected to
                // resolve to an item.
                HeatingDeviceItem heatingDeviceItem = catHeatingDevice.GetByHeatingTypeAndKey(heatingType, heatingData.HeatingDeviceType);
                
                devices += (devices.Length == 0 ? "" : ", ") + heatingData.YearOfConstruction + " (" + heatingDeviceItem.Description + ")";
            }

            return devices;
        }
        
        /// <summary>
        /// Builds the renewable-energy text. It first lists the name of every energy source whose
        /// type is Wood, in array order, then adds solarThermalLabel once if any flag returned for
        /// index 1 of the heating overview is true. An empty result means neither applies.
        /// </summary>
        private string GetRenewableEnergySourcesList(SimpleKernel.EnergySourceDemand[] energySourceDemands, QuestionHeatingOverview qHeatingOverview, string solarThermalLabel)
        {
            string renewableEnergySources = "";

            // Biomass
            foreach (SimpleKernel.EnergySourceDemand energySourceDemand in energySourceDemands)
                if (energySourceDemand.EnergySourceType == EnergySourceTypes.Wood)
                    renewableEnergySources += (renewableEnergySources.Length == 0 ? "" : ", ") + energySourceDemand.EnergySourceName;

            // Solar thermal
            bool[] isSolarSupportedRow = qHeatingOverview.GetIsSolarSupportedColByIndex(1);
            foreach (bool solarSupported in isSolarSupportedRow)
                if (solarSupported)
                {
                    renewableEnergySources += (renewableEnergySources.Length == 0 ? "" : ", ") + solarThermalLabel;
                    // break stops at the first true flag, so the solar label is added only once
                    // however many flags are set.
                    break;        
                }

            return renewableEnergySources;
        }
        
        /// <summary>
        /// labels must hold at least five entries in the order name, heating, hot water, auxiliary
        /// electricity and total.
        /// </summary>
        private void FillEnergyDemandRow(SimpleKernel.EnergySourceDemand energySourceDemand, Label[] labels)
        {
            labels[0].Content = energySourceDemand.EnergySourceName;
            labels[1].Content = StringX.FormatTDF2(energySourceDemand.EnergyDemandHeating);
            labels[2].Content = StringX.FormatTDF2(energySourceDemand.EnergyDemandHotWater);
            labels[3].Content = StringX.FormatTDF2(energySourceDemand.EnergyDemandAuxElectricity);
            // The printed total adds auxiliary electricity to EnergyDemandTotal, so a total of 100
            // with 5 auxiliary is formatted from 105. The auxiliary value therefore appears both
            // in its own column and inside the total.
            labels[4].Content = StringX.FormatTDF2(energySourceDemand.EnergyDemandTotal + energySourceDemand.EnergyDemandAuxElectricity);
        }
    }
}
