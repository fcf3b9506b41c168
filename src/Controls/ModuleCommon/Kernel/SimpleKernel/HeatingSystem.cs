/*
 * Totals heating and hot-water energy for a building over its heating subsystems, using either its
 * current or its reference heating data. Calculate resets every total and estimates the solar
 * thermal output. It stores that output on the shared HeatingSystemData, where each
 * HeatingSubsystem reads it in its own Calculate. Subsystem results are summed and grouped by
 * energy source name. The summed auxiliary electricity is then added, valued with the electricity
 * source's factors. Solar output depends on collector orientation, buffer size, weather data and
 * sun duration, with the collector area clamped between bounds set by the demand.
 */
using System.Collections.Generic;
using System.Windows.Controls;

using Prideno.Source.Controls.ModuleCommon.Kernel;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Controls.ModuleSimulation;
using Prideno.Source.Utility.Misc;

using Prideno.Source.Data.Catalog;
using Prideno.Source.Data.Table;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel
{
	public class HeatingSystem
	{
		/// <summary>
		/// Totals over all subsystems, reset at the start of each Calculate.
		/// </summary>
		private double m_energyDemandTotal;
		private double m_energyLossTotal;
		private double m_energyDemandAuxElectricity;
		private double m_energyDemandSol;
		private double m_energyDemandPrimary;
		private double m_CO2Emission;
		private double m_energyCosts;

		/// <summary>
		/// Stays 0 when the solar step is skipped or yields no gain.
		/// </summary>
		private double m_collectorAreaOptimal;

		private SimpleKernelData m_kernelData;
		private ThermalData m_thermalData;
		private HeatingSystemData m_heatingSystemData;
		/// <summary>
		/// Built once in the constructor, one entry per subsystem data item; Calculate reuses these
		/// objects.
		/// </summary>
		private List<HeatingSubsystem> m_subsystems = new List<HeatingSubsystem>();
		/// <summary>
		/// Keyed by the energy source description and replaced on each Calculate, so a reference
		/// taken earlier keeps the old values.
		/// </summary>
		private SortedList<string, EnergySourceDemand> m_energySourceDemands = new SortedList<string, EnergySourceDemand>();

		/// <summary>
		/// Static and shared; each constructor call assigns them again.
		/// </summary>
		private static DataTableS1_2a   m_tabS1_2a;
		private static DataTableS1_2b   m_tabS1_2b;
		

		public enum CalculationType { CurrentBuilding, ReferenceBuilding };

		public HeatingSystem( SimpleKernelData kernelData, ThermalData thermalData, CalculationType calculationType )
		{
			m_kernelData = kernelData;
			m_thermalData = thermalData;

			m_heatingSystemData = calculationType == CalculationType.CurrentBuilding ? kernelData.curHeatingSystemData : kernelData.refHeatingSystemData;

			m_tabS1_2a = DataTableS1_2a.GetInstance();
			m_tabS1_2b = DataTableS1_2b.GetInstance();

			// All subsystems share the same kernel and system data objects, including the solar
			// outputs written by Calculate.
			foreach( HeatingSubsystemData item in m_heatingSystemData.subsystems )
			{
				Subsystems.Add( new HeatingSubsystem( kernelData, m_heatingSystemData, item ) );
			}
		}

		public void Calculate ( double energyDemandHeating, double energyDemandHotWater, bool isUsingSimluation, SimulationDataUseTypes simulationUseType )
		{
			SimpleKernelData kd = m_kernelData;
			HeatingSystemData hs = m_heatingSystemData;
			EnergySourceItem energySourceElec = kd.energySourceData.energySourceElectricity;

			EnergyDemandTotal = 0;
			EnergyDemandPrimary = 0;
			EnergyDemandAuxElectricity = 0;
			EnergyLossTotal = 0;
			CO2Emission = 0;
			EnergyCosts = 0;
			CollectorAreaOptimal = 0;
			EnergyDemandSol = 0;
			// Zeroed first so that subsystems receive no solar contribution when the solar step is
			// skipped.
			hs.solarEnergyOutputHeating = hs.solarEnergyOutputHotWater = 0;

			m_energySourceDemands = new SortedList<string, EnergySourceDemand>();

			// calculate solar heating
			if( !isUsingSimluation || simulationUseType != SimulationDataUseTypes.HeatingOnlyNoSolar )
			{
				EnergyDemandSol = CalculateSolarHeatingEnergyOutput( energyDemandHeating, energyDemandHotWater );
				CollectorAreaOptimal = hs.solarCollectorAreaOptimal;
			}

			foreach( HeatingSubsystem subsystem in Subsystems )
			{
				// Each subsystem receives the whole building's demand and solar output; its own
				// supply shares scale them down.
				subsystem.Calculate( energyDemandHeating, energyDemandHotWater, hs.solarEnergyOutputHeating, hs.solarEnergyOutputHotWater );

				EnergyDemandAuxElectricity += subsystem.EnergyDemandAuxElectricity;
				EnergyDemandTotal += subsystem.EnergyDemandTotal;
				EnergyLossTotal += subsystem.EnergyLossTotal;
				EnergyDemandPrimary += subsystem.EnergyDemandPrimary;
				CO2Emission += subsystem.CO2Emission;
				EnergyCosts += subsystem.EnergyCosts;

				AddEnergySourceDemands( subsystem );
			}

			// Auxiliary electricity counts toward total, loss, primary energy, cost and CO2,
			// valued with the electricity source's factors.
			EnergyDemandTotal += EnergyDemandAuxElectricity;
			EnergyDemandPrimary += EnergyDemandAuxElectricity * energySourceElec.PrimaryEnergyFactor;
			EnergyLossTotal += EnergyDemandAuxElectricity;
			// When the subsystems produced no CO2, auxiliary electricity adds none either.
			CO2Emission += CO2Emission > 0 ? EnergyDemandAuxElectricity * energySourceElec.CO2Equivalent / 1000 : 0;
			EnergyCosts += EnergyDemandAuxElectricity / energySourceElec.EnergyDensity * energySourceElec.CostsPerUnit * m_kernelData.geometry.areaTotalEffective;
		}

		/// <summary>
		/// The solar output is split between hot water and heating; the split is written to
		/// HeatingSystemData and the sum is returned.
		/// </summary>
		private double CalculateSolarHeatingEnergyOutput( double energyDemandHeating, double energyDemandHotWater )
		{
			SimpleKernelData kd = m_kernelData;
			HeatingSystemData hs = m_heatingSystemData;

			if( hs.solarIsUsedForHotWater && hs.solarIsUsedForThermalHeat )
			{
				double averageSolarHeatingEnergy = CalculateAverageSolarHeatingEnergy( energyDemandHeating, energyDemandHotWater, kd, hs );

				// Hot water takes at most 90% of its demand and heating gets the rest: average 30
				// with hot-water demand 20 gives 18 and 12.
				hs.solarEnergyOutputHotWater = averageSolarHeatingEnergy > energyDemandHotWater * 0.9 ? energyDemandHotWater * 0.9 : averageSolarHeatingEnergy;
				hs.solarEnergyOutputHeating = averageSolarHeatingEnergy - hs.solarEnergyOutputHotWater;
			}
			else if( hs.solarIsUsedForHotWater )
			{
				double averageSolarHeatingEnergy = CalculateAverageSolarHeatingEnergy( energyDemandHeating, energyDemandHotWater, kd, hs );
				// Without solar heating, hot water takes at most 60% of its demand.
				hs.solarEnergyOutputHotWater = averageSolarHeatingEnergy > energyDemandHotWater * 0.6 ? energyDemandHotWater * 0.6 : averageSolarHeatingEnergy;
				hs.solarEnergyOutputHeating = 0;
			}
			else
			{
				hs.solarEnergyOutputHeating = hs.solarEnergyOutputHotWater = 0;
			}

			// Each share is then capped at its own demand.
			hs.solarEnergyOutputHeating = hs.solarEnergyOutputHeating > energyDemandHeating ? energyDemandHeating : hs.solarEnergyOutputHeating;
			hs.solarEnergyOutputHotWater = hs.solarEnergyOutputHotWater > energyDemandHotWater ? energyDemandHotWater : hs.solarEnergyOutputHotWater;

			return hs.solarEnergyOutputHeating + hs.solarEnergyOutputHotWater;
		}

		private double CalculateAverageSolarHeatingEnergy( double energyDemandHeating, double energyDemandHotWater, SimpleKernelData k, HeatingSystemData hs )
		{
			Zip2WeatherData weatherData = MasterCatalog.GetInstance().MasterCatalogData.Zip2WeatherData;
			double globalRaditationApril = weatherData.GlobalRaditationApril;
			double globalRadiationJuly = weatherData.GlobalRaditationJuly;

			// Combined use takes the DT50K efficiency, hot water alone the DT30K one; both are
			// then corrected for orientation.
			double solarHeatingEfficiency = hs.solarIsUsedForHotWater && hs.solarIsUsedForThermalHeat ? hs.solarHeatingEfficiencyDT50K : hs.solarHeatingEfficiencyDT30K;
			solarHeatingEfficiency = solarHeatingEfficiency * CorrectSolarEfficiency( k, hs );

			// A zero orientation or buffer correction makes this 0 and leads to the no-gain
			// branch.
			double solarHeatingEfficiencyCorrected = solarHeatingEfficiency * CorrectSolarThermalBufferEfficiency( hs );
			// Annual radiation is the sun duration divided by the weather factor, and
			// solarOutput1m2 scales it by efficiency.
			double globalRad = k.sunDurationYear / weatherData.GlobalRadiation2SunDurationFactor;
			double solarOutput1m2 = globalRad * solarHeatingEfficiencyCorrected;
			double solarOutputAveragekWHperMonth = 0;

			if( solarHeatingEfficiencyCorrected <= 0 )
			{
				// no gain
				solarOutputAveragekWHperMonth = 0;
				hs.solarCollectorAreaOptimal = 0;
			}
			else if( hs.solarIsUsedForHotWater && hs.solarIsUsedForThermalHeat )
			{
				// Heating demand counts at 0.08 and hot water at one twelfth, both scaled to the
				// whole effective area.
				double solarEnergyDemandThermalHeat = energyDemandHeating * k.geometry.areaTotalEffective * 0.08;
				double solarEnergyDemandHotwater = energyDemandHotWater * k.geometry.areaTotalEffective / 12;
				// The collector area that covers these demands with April radiation.
				double areaForOptiumShareDemand = ( solarEnergyDemandThermalHeat + solarEnergyDemandHotwater ) / ( globalRaditationApril * solarHeatingEfficiencyCorrected );
				double solarOutputCoveringHotwaterDemand = energyDemandHotWater * k.geometry.areaTotalEffective / solarOutput1m2;
				double optimalPercentageThermalHeat = ( globalRadiationJuly * solarHeatingEfficiencyCorrected * areaForOptiumShareDemand - solarEnergyDemandHotwater ) * 3;
				// The actual area is capped at that value and raised to at least the area covering
				// hot-water demand.
				double areaForOptimumOutput = hs.solarCollectorArea > areaForOptiumShareDemand ? areaForOptiumShareDemand : hs.solarCollectorArea;
				areaForOptimumOutput = areaForOptimumOutput < solarOutputCoveringHotwaterDemand ? solarOutputCoveringHotwaterDemand : areaForOptimumOutput;
				double solarOffsetFactor = optimalPercentageThermalHeat / ( solarOutput1m2 * areaForOptiumShareDemand );
				
				// Dividing by the effective area brings the result back to the per-area basis of
				// the demands.
				solarOutputAveragekWHperMonth = solarOutput1m2 * ( 1 - solarOffsetFactor ) * areaForOptimumOutput / k.geometry.areaTotalEffective;
				// The optimal area uses the efficiency before the buffer correction.
				hs.solarCollectorAreaOptimal = ( solarEnergyDemandThermalHeat + solarEnergyDemandHotwater ) / ( globalRaditationApril * solarHeatingEfficiency );
			}
			else
			{
				// Hot-water-only case: the area covering one twelfth of hot-water demand with July
				// radiation; up to 1.3 times that area is counted.
				double areaCoveringHotWaterJuly = energyDemandHotWater / 12 * k.geometry.areaTotalEffective / ( globalRadiationJuly * solarHeatingEfficiencyCorrected );
				double areaForOptimumOutput = areaCoveringHotWaterJuly * 1.3;
				double areaForUseOutput = hs.solarCollectorArea > areaForOptimumOutput ? areaForOptimumOutput : hs.solarCollectorArea;
				areaForUseOutput = areaForUseOutput < areaCoveringHotWaterJuly ? areaCoveringHotWaterJuly : areaForUseOutput;
				solarOutputAveragekWHperMonth = solarOutput1m2 * 0.9 * areaForUseOutput / k.geometry.areaTotalEffective;
				hs.solarCollectorAreaOptimal = energyDemandHotWater / 12 * k.geometry.areaTotalEffective / ( globalRadiationJuly * solarHeatingEfficiency ) * 1.3;
			}

			return solarOutputAveragekWHperMonth;
		}

		private double CorrectSolarEfficiency( SimpleKernelData k, HeatingSystemData hs )
		{
			double roofPitch = k.geometry.roofPitch;
			// Weights each orientation's correction by its share of collector area. A zero total
			// collector area gives 0.
			if( hs.solarCollectorArea <= 0 ) return 0;
			// Example: 6 m² south and 2 m² east of 8 m² give 0.75 times the south factor plus 0.25
			// times the east factor.
			return hs.solarCollectorAreaSouth / hs.solarCollectorArea * HeatingSubsystem.GetSolarEfficiencyCorrectionFactor( roofPitch, RoofPointsOfCompass.South ) + hs.solarCollectorAreaWest / hs.solarCollectorArea * HeatingSubsystem.GetSolarEfficiencyCorrectionFactor( roofPitch, RoofPointsOfCompass.West ) + hs.solarCollectorAreaNorth / hs.solarCollectorArea * HeatingSubsystem.GetSolarEfficiencyCorrectionFactor( roofPitch, RoofPointsOfCompass.North ) + hs.solarCollectorAreaEast / hs.solarCollectorArea * HeatingSubsystem.GetSolarEfficiencyCorrectionFactor( roofPitch, RoofPointsOfCompass.East );
		}

		private double CorrectSolarThermalBufferEfficiency( HeatingSystemData hs )
		{
			// A missing table gives 0, which removes all solar gain.
			if( m_tabS1_2a == null || m_tabS1_2b == null ) return 0;

			// Buffer size per collector area, 0 without collectors; flat collectors use table
			// S1_2a, others S1_2b.
			double bufferSizePerCollectorArea =  hs.solarCollectorArea > 0 ? hs.solarThermalBufferSize / hs.solarCollectorArea : 0;
			return hs.solarCollectorIsFlatType ? m_tabS1_2a.GetValue( bufferSizePerCollectorArea ) : m_tabS1_2b.GetValue( bufferSizePerCollectorArea );
		}

		private void AddEnergySourceDemands( HeatingSubsystem subsystem )
		{
			// Subsystems with the same source description are merged into one entry.
			string energySourceName = subsystem.GetHeatingSubsystemData().energySource.Description;

			EnergySourceDemand data;
			if( EnergySourceDemands.ContainsKey( energySourceName ) )
			{
				data = EnergySourceDemands[energySourceName];
			}
			else
			{
				data = new EnergySourceDemand();
				data.EnergySourceName = energySourceName;
				data.EnergySourceType = subsystem.GetHeatingSubsystemData().energySource.EnergySourceType;
				EnergySourceDemands.Add( energySourceName, data );
			}

			data.EnergyDemandTotal += subsystem.EnergyDemandTotal;
			data.EnergyDemandHeating += subsystem.EnergyDemandHeating;
			data.EnergyDemandHotWater += subsystem.EnergyDemandHotWater;
			data.EnergyDemandAuxElectricity += subsystem.EnergyDemandAuxElectricity;
		}

		//---------------

		public double EnergyDemandTotal
		{
			get { return m_energyDemandTotal; }
			private set { m_energyDemandTotal = value; }
		}

		public double EnergyLossTotal
		{
			get { return m_energyLossTotal; }
			private set { m_energyLossTotal = value; }
		}

		public double EnergyDemandAuxElectricity
		{
			get { return m_energyDemandAuxElectricity; }
			private set { m_energyDemandAuxElectricity = value; }
		}

		public double EnergyDemandSol
		{
			get { return m_energyDemandSol; }
			private set { m_energyDemandSol = value; }
		}
		
		public double EnergyDemandPrimary
		{
			get { return m_energyDemandPrimary; }
			private set { m_energyDemandPrimary = value; }
		}

		public double CO2Emission
		{
			get { return m_CO2Emission; }
			private set { m_CO2Emission = value; }
		}

		public double EnergyCosts
		{
			get { return m_energyCosts; }
			private set { m_energyCosts = value; }
		}

		public List<HeatingSubsystem> Subsystems
		{
			// Returns the live list, so changes by callers affect later Calculate calls.
			get { return m_subsystems; }
		}

		public SortedList<string, EnergySourceDemand> EnergySourceDemands
		{
			get { return m_energySourceDemands; }
		}

		public double CollectorAreaOptimal
		{
			get { return m_collectorAreaOptimal; }
			// Publicly settable, but each Calculate overwrites it.
			set { m_collectorAreaOptimal = value; }
		}
	}
}
