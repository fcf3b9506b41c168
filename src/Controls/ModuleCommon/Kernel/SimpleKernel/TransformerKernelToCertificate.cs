/*
 * Converts a filled SimpleKernelData into a CertificateData by one-way field assignment. transform
 * creates the target, then copies general, current-building and reference-building values into
 * matching properties. It hands over the kernel's nested records themselves and builds no new ones
 * of its own.
 */
using Prideno.Source.Controls.ModuleCertificate;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Data.Catalog;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel
{
    class TransformerKernelToCertificate
    {
        /**
         * <summary>Überträgt die notwendigen Daten vom alten Kernel in die neue Datenstruktur</summary>
         */
        public CertificateData transform(SimpleKernelData kernelData)
        {
            // Each call returns a new CertificateData, and nothing is cached between calls.
            CertificateData data = new CertificateData();

            SimpleKernelData kernel = kernelData;
            // A null kernelData causes a NullReferenceException here. A null geometry fails when
            // areaTotalNettoEnEV is read.
            GeometryData gxGeometryData = kernel.geometry;

            data.EnergySources = kernel.energySourceData;
            data.IsAdaptionUsed = kernel.isAdaptionUsed;
            data.IsSimulationUsed = kernel.isSimulationUsed;

            data.DeclaredEnergyDemand = kernel.decConsumption;
            data.GeometryData = kernel.geometry;
            // The certificate's effective area comes from the EnEV net area, not from
            // areaTotalEffective.
            data.AreaEffectiveEnEV = gxGeometryData.areaTotalNettoEnEV;

            data.CurHeatingSystemData = kernel.curHeatingSystemData;

            data.CurThermalData = kernel.curThermalData;
            data.CurEnergyDemandTotal = kernel.curEnergyDemandTotal;
            data.CurEnergyDemandPrimary = kernel.curEnergyDemandPrimary;
            data.CurEnergySourceDemands = kernel.curEnergySourceDemands;
            data.CurHullThermal = kernel.curHullThermal;
            data.CurRequiredHeatingPower = kernel.curRequiredHeatingPower;
            data.CurCO2Emission = kernel.curCO2Emission;
            data.CurCollectorAreaOptimal = kernel.curCollectorAreaOptimal;
            data.CurEnergyCosts = kernel.curEnergyCosts;
            data.CurPaybackCosts = kernel.curPaybackCosts;

            data.CurEnergyBalanceData = kernel.curEnergyBalanceData;
            data.CurDewPointData = kernel.curDewPointData;

            // The basement value comes from tccCurSlabBottom. tccCurBottomPlate is not passed on.
            data.CurTccWallTotal = kernel.tccCurWall;
            data.CurTccRoofTotal = kernel.tccCurRoof;
            data.CurTccSlabTopTotal = kernel.tccCurSlabTop;
            data.CurTccBasementTotal = kernel.tccCurSlabBottom;
            data.CurTccWindowTotal = kernel.tccCurWindow;

            // The reference side gets no dew point, collector area or tcc values, and
            // refPaybackPeriod is not passed on.
            data.RefHeatingSystemData = kernel.refHeatingSystemData;
            data.RefThermalData = kernel.refThermalData;
            data.RefEnergyDemandTotal = kernel.refEnergyDemandTotal;
            data.RefEnergyDemandPrimary = kernel.refEnergyDemandPrimary;
            data.RefEnergySourceDemands = kernel.refEnergySourceDemands;
            data.RefHullThermal = kernel.refHullThermal;
            data.RefRequiredHeatingPower = kernel.refRequiredHeatingPower;
            data.RefCO2Emission = kernel.refCO2Emission;
            data.RefEnergyCosts = kernel.refEnergyCosts;
            data.RefPaybackCosts = kernel.refPaybackCosts;

            data.RefEnergyBalanceData = kernel.refEnergyBalanceData;

            return data;
        }
    }
}
