/*
 * Turns one subsystem's net heating and hot-water demand into final energy, auxiliary electricity,
 * primary energy, CO2 and cost. Calculate first removes the solar contribution and scales each
 * demand by the device's supply share. It then takes generation and distribution efficiencies from
 * the device specification catalog and the lookup tables, and divides the net demand by their
 * product. Those efficiencies are written back onto the subsystem's HeatingDeviceData objects. The
 * read-only properties hold the results of the latest Calculate call. The lookup tables are
 * static, so all instances and the static solar correction share them.
 */
using System;
using System.Windows.Controls;

using Prideno.Source.Controls.ModuleCommon.Kernel;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Controls.ModuleSimulation;
using Prideno.Source.Utility.Misc;

using Prideno.Source.Data.Catalog;
using Prideno.Source.Data.Table;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel
{
	public class HeatingSubsystem
	{
		/// <summary>
		/// Results of the latest Calculate call, each 0 until Calculate first runs; only Calculate
		/// writes them, through the private property setters.
		/// </summary>
		private double m_energyDemandTotal;
		private double m_energyLossTotal;
		private double m_energyDemandHeating;
		private double m_energyDemandHotWater;
		private double m_energyDemandAuxElectricity;
		private double m_energyDemandPrimary;
		private double m_CO2Emission;
		private double m_energyCosts;

		/// <summary>
		/// Held by reference: Calculate reads the kernel geometry and writes efficiencies into the
		/// device data reached through m_heatingSubsystemData.
		/// </summary>
		private SimpleKernelData m_kernelData;
		private HeatingSystemData m_heatingSystemData;
		private HeatingSubsystemData m_heatingSubsystemData;

		private HeatingDeviceSpecification m_devSpecs;

		/// <summary>
		/// Static and shared by every instance; each constructor call assigns them again, so
		/// m_tabS1_1a is set for the static solar correction only after at least one instance
		/// exists.
		/// </summary>
		private static DataTableC1_2a   m_tabC1_2a;
		private static DataTableC1_2b   m_tabC1_2b;
		private static DataTableC1_3a   m_tabC1_3a;
		private static DataTableC1_4b   m_tabC1_4b;
		private static DataTableC1_4c   m_tabC1_4c;
		private static DataTableC3_2a   m_tabC3_2a;
		private static DataTableC3_2c   m_tabC3_2c;
		private static DataTableS1_1a   m_tabS1_1a;

		
		public HeatingSubsystem ( SimpleKernelData kernelData, HeatingSystemData heatingSystemData, HeatingSubsystemData heatingSubsystemData )
		{
			m_kernelData = kernelData;
			m_heatingSystemData = heatingSystemData;
			m_heatingSubsystemData = heatingSubsystemData;

			// Only catalog and table instances are fetched here; nothing is computed before
			// Calculate.
			m_devSpecs = HeatingDeviceSpecification.GetInstance();

			m_tabC1_2a = DataTableC1_2a.GetInstance();
			m_tabC1_2b = DataTableC1_2b.GetInstance();
			m_tabC1_3a = DataTableC1_3a.GetInstance();
			m_tabC1_4b = DataTableC1_4b.GetInstance();
			m_tabC1_4c = DataTableC1_4c.GetInstance();
			m_tabC3_2a = DataTableC3_2a.GetInstance();
			m_tabC3_2c = DataTableC3_2c.GetInstance();
			m_tabS1_1a = DataTableS1_1a.GetInstance();
		}



		public void Calculate ( double energyDemandHeating, double energyDemandHotWater, double energyOutputSolarHeating, double energyOutputSolarHotWater )
		{
			HeatingSystemData hs = m_heatingSystemData;
			HeatingSubsystemData ss = m_heatingSubsystemData;

			HeatingDeviceData heatingData    = ss.thermalHeatData;
			HeatingDeviceData hotwaterData   = ss.hotWaterData;

			SimpleKernelData kd = m_kernelData;

			double areaTotalEffective = kd.geometry.areaTotalEffective;

			#region Parameter Initialisierung

			double energyDemandElectricityForHeating = 0;
			double energyDemandElectricityForHotwater = 0;
			double energyDemandElectricityForPumps = 0;

			double efficiencyHotwater = 1;
			double efficiencyHeating = 1;

			// Both single-device types count as isHotwaterElectric, and for them inner
			// distribution heat, pipe losses and all auxiliary electricity stay 0.
			// isElectricHeater also requires a hot-water-only device fed by electricity.
			bool   isHotwaterElectric = ss.heatingType == HeatingTypes.DeviceSingleThermalHeat || ss.heatingType == HeatingTypes.DeviceSingleHotWater;
			bool   isElectricHeater   = ss.heatingType == HeatingTypes.DeviceSingleHotWater && ( ss.energySourceType == EnergySourceTypes.Electricity );
			double dutyCycleFactor    = ss.hasNightSetback ? 0.95 : 1;

			// Example: heating demand 100 with night setback gives 95; solar 20 at solar share 0.5
			// removes 10, giving 85; supply share 0.6 leaves 51.
			energyDemandHeating = ( energyDemandHeating * dutyCycleFactor - energyOutputSolarHeating * heatingData.PercentageSolarSupply ) * heatingData.percentageSupply;
			energyDemandHotWater = ( energyDemandHotWater - energyOutputSolarHotWater * hotwaterData.PercentageSolarSupply ) * hotwaterData.percentageSupply;

			// A solar share larger than the demand would give a negative value, so each demand is
			// clamped to 0.
			energyDemandHeating = energyDemandHeating < 0 ? 0 : energyDemandHeating;
			energyDemandHotWater = energyDemandHotWater < 0 ? 0 : energyDemandHotWater;

			#endregion

			#region Calculation of thermal heat energy

			// Skipped for hot-water-only devices and for a zero supply share, leaving
			// efficiencyHeating at 1.
			if( ss.heatingType != HeatingTypes.DeviceSingleHotWater && heatingData.percentageSupply > 0 )
			{
				HeatDegree              degree = GetDegree( heatingData );
				HeatPump                pump = GetHeatPump( heatingData );
				HeatDistributionVertical heatDistributionVertical = GetHeatDistributionVertical( heatingData );
				HeatDistributionHorizontal heatDistributionHorizontal = GetHeatDistributionHorizontal( ss, heatingData ); ;

				// The catalog entry is chosen by device type, energy source and year of
				// generation. Its coefficients give an efficiency that varies with log10 of the
				// nominal power: power 10 gives log10 = 1, so (CE1 + CE2) / CE3.
				HeatingDeviceSpecificationItem specItem = m_devSpecs.GetByHeatingDeviceTypeAndEnergySourceAndYearUnique( heatingData.deviceType, ss.energySourceType, heatingData.yocGeneration );

				heatingData.efficiencyGeneration = ( specItem.EfficiencyCE1 + specItem.EfficiencyCE2 * Math.Log10 ( heatingData.nominalPower ) ) / specItem.EfficiencyCE3;

				// Distribution efficiency is net demand over demand plus the table C3_2a inner
				// heat: demand 80 and table value 20 give 0.8.
				double EnergyDemandInnerHeat = isHotwaterElectric ? 0 : m_tabC3_2a.GetValue( areaTotalEffective, heatDistributionHorizontal, heatDistributionVertical, degree );
				heatingData.efficiencyDistribution = energyDemandHeating / ( energyDemandHeating + EnergyDemandInnerHeat );

				// Newer or insulated pipes halve the loss, so 0.8 becomes 0.9. Before 1986 the
				// loss is doubled, 0.8 becoming 0.6, but only while the result stays positive;
				// otherwise, and for 1986 to 1994 without insulation, the value is kept.
				if( heatingData.yocDistribution > 1994 || hs.hasInsulationHeatingPipe )
				{
					heatingData.efficiencyDistribution = ( 1 + heatingData.efficiencyDistribution ) / 2;
				}
				else if( heatingData.yocDistribution < 1986 && ( -1 + 2 * heatingData.efficiencyDistribution ) > 0 )
				{
					heatingData.efficiencyDistribution = -1 + 2 * heatingData.efficiencyDistribution;
				}

				heatingData.efficiencyDistribution = heatingData.efficiencyDistribution < 0 ? 0 : heatingData.efficiencyDistribution;

				// Pump electricity comes from table C3_2c by area, pump control and temperature
				// degree.
				if( !isHotwaterElectric ) { energyDemandElectricityForHeating = m_tabC3_2c.GetValue( areaTotalEffective, pump, degree ); }
				// Example: 0.9 generation times 0.9 distribution gives 0.81.
				efficiencyHeating = heatingData.efficiencyGeneration * heatingData.efficiencyDistribution;
			}

			#endregion

			#region Calculation of hotwater energy

			// Skipped for single thermal-heat devices and for a zero supply share, leaving
			// efficiencyHotwater at 1.
			if( ss.heatingType != HeatingTypes.DeviceSingleThermalHeat && hotwaterData.percentageSupply > 0 )
			{
				HotWaterDistribution  distribution = GetHotWaterDistribution( ss, hotwaterData );
				HotWaterCirculation   circulation  = GetHotWaterCirculation( hotwaterData );
				HotWaterCirculationAux circAux     = GetHotWaterCirculationAux( hotwaterData );
				HotWaterLossCredit    hwLoss       = GetHotWaterLoss( hotwaterData );
				HotWaterLossCredit    hwCredit     = GetHotWaterCredit( hotwaterData );
				// For non-electric heaters an unmapped device type throws here and aborts
				// Calculate.
				DeviceHeater          heater       = GetDeviceHeater( hotwaterData, isElectricHeater );
				DeviceStorage         storage      = GetDeviceStorage( hotwaterData );

				// The reciprocal of the table value: 1.25 gives 0.8. An electric heater is taken
				// as 1.
				hotwaterData.efficiencyGeneration = isElectricHeater ? 1 : 1 / m_tabC1_4b.GetValue( areaTotalEffective, heater );

				double energyDemandPipe = isHotwaterElectric ? 0 : m_tabC1_2a.GetValue( areaTotalEffective, circulation, distribution, hwLoss );

				double EnergyDemandStorage;
				// No storage gives no loss. Implicit storage always uses the outer, indirectly
				// heated row. Otherwise the inner loss minus the inner credit for the device's own
				// storage kind is used.
				if( storage == DeviceStorage.None )
				{
					EnergyDemandStorage = 0;
				}
				else if( ss.hasImplicitHotWaterStorage )
				{
					EnergyDemandStorage = m_tabC1_3a.GetValue( areaTotalEffective, HeatStorage.Outer, DeviceStorage.SpeicherIndirektBeheizt, hwLoss );
				}
				else
				{
					EnergyDemandStorage = m_tabC1_3a.GetValue( areaTotalEffective, HeatStorage.Inner, storage, hwLoss ) - m_tabC1_3a.GetValue( areaTotalEffective, HeatStorage.Inner, storage, hwCredit );
				}

				// Example: demand 60, pipe loss 10 and storage loss 10 give 60 / 80 = 0.75.
				hotwaterData.efficiencyDistribution = energyDemandHotWater / ( energyDemandHotWater + energyDemandPipe + EnergyDemandStorage );
				hotwaterData.efficiencyDistribution = hotwaterData.efficiencyDistribution < 0 ? 0 : hotwaterData.efficiencyDistribution;

				if( !isHotwaterElectric )
				{
					energyDemandElectricityForHotwater = m_tabC1_2b.GetValue( areaTotalEffective, circAux );
					energyDemandElectricityForPumps = m_tabC1_4c.GetValue( areaTotalEffective, heater );

					// Only for these two heater kinds is the table value divided by the effective
					// area; all others are added as read.
					if( heater == DeviceHeater.HeizungWaermepumpeWasserWasser || heater == DeviceHeater.HeizungWaermepumpeErdreichWasser )
					{
						energyDemandElectricityForPumps /= areaTotalEffective;
					}
				}

				efficiencyHotwater = hotwaterData.efficiencyGeneration * hotwaterData.efficiencyDistribution;
			}

			#endregion

			// When a branch is skipped its efficiency stays 1, so that demand passes through
			// unchanged. No remaining demand gives 0, and a zero efficiency gives Infinity.
			double energyDemandHeatingResult = energyDemandHeating > 0 ? energyDemandHeating / efficiencyHeating : 0;
			double energyDemandHotWaterResult = energyDemandHotWater > 0 ? energyDemandHotWater / efficiencyHotwater : 0;

			// Each of the three parts is 0 when its branch was skipped or isHotwaterElectric
			// holds.
			EnergyDemandAuxElectricity = energyDemandElectricityForHeating + energyDemandElectricityForHotwater + energyDemandElectricityForPumps;

			EnergyDemandHeating = energyDemandHeatingResult;
			EnergyDemandHotWater = energyDemandHotWaterResult;
			EnergyDemandTotal = energyDemandHeatingResult + energyDemandHotWaterResult;
			// Loss is the result minus the net demand of each branch: 100 at efficiency 0.8 gives
			// 125, a loss of 25.
			EnergyLossTotal = energyDemandHeatingResult - energyDemandHeating + ( energyDemandHotWaterResult - energyDemandHotWater );
			// Both branches use the same source factor; the sum is divided by 1000.
			CO2Emission = ( energyDemandHeatingResult * ss.energySource.CO2Equivalent + energyDemandHotWaterResult * ss.energySource.CO2Equivalent ) / 1000;
			EnergyDemandPrimary = energyDemandHeatingResult * ss.energySource.PrimaryEnergyFactor + energyDemandHotWaterResult * ss.energySource.PrimaryEnergyFactor;
			// The total is divided by the source's energy density, then multiplied by the unit
			// cost and the effective area.
			EnergyCosts = EnergyDemandTotal / ss.energySource.EnergyDensity * ss.energySource.CostsPerUnit * areaTotalEffective;
		}

		/// <summary>
		/// Lets HeatingSystem reach the energy source when grouping results by source.
		/// </summary>
		public HeatingSubsystemData GetHeatingSubsystemData()
		{
			return m_heatingSubsystemData;
		}

		/// <summary>
		/// Returns 1 while m_tabS1_1a is unset. Otherwise the table value for pitch and orientation
		/// is divided by the cosine of the pitch, so a 60° pitch doubles it.
		/// </summary>
		public static double GetSolarEfficiencyCorrectionFactor( double roofPitch, RoofPointsOfCompass poc )
		{
			double retVal = 1;
			if( m_tabS1_1a != null )
			{
				retVal = m_tabS1_1a.GetValue( roofPitch, poc );

				// korrigieren:
				retVal = retVal / Math.Cos( MathX.Deg2Rad( roofPitch ) );
			}

			return retVal;
		}

		//---------------

		private HeatDegree GetDegree( HeatingDeviceData heatingData )
		{
			// Panel heating takes precedence over the year; otherwise generation before 1978 gives
			// D90_70, later years D70_55.
			if( m_heatingSystemData.hasPanelHeating ) { return HeatDegree.D35_28; }
			if( heatingData.yocGeneration < 1978 ) { return HeatDegree.D90_70; }
			if( heatingData.yocGeneration >= 1978 ) { return HeatDegree.D70_55; }
			return HeatDegree.D55_45;
		}

		private HeatPump GetHeatPump( HeatingDeviceData heatingData )
		{
			// Years after 1994 count as controlled; 1994 and earlier do not.
			if( heatingData.yocGeneration > 1994 ) { return HeatPump.Controlled; }
			return HeatPump.NotControlled;
		}

		private HeatDistributionVertical GetHeatDistributionVertical( HeatingDeviceData heatingData )
		{
			// Returns Inner whatever data is passed.
			return HeatDistributionVertical.Inner;
		}

		private HeatDistributionHorizontal GetHeatDistributionHorizontal( HeatingSubsystemData subsystemData, HeatingDeviceData heatingData )
		{
			// Only DeviceCoveringOneFloor gives Inner; every other heating type gives Outer.
			if( subsystemData.heatingType != HeatingTypes.DeviceCoveringOneFloor ) { return HeatDistributionHorizontal.Outer; }
			return HeatDistributionHorizontal.Inner;
		}

		private HotWaterCirculation GetHotWaterCirculation( HeatingDeviceData heatingData )
		{
			// Both this method and GetHotWaterCirculationAux follow hasCirculation alone.
			if( !heatingData.hasCirculation ) { return HotWaterCirculation.Without; }
			return HotWaterCirculation.With;
		}

		private HotWaterCirculationAux GetHotWaterCirculationAux( HeatingDeviceData heatingData )
		{
			if( !heatingData.hasCirculation ) { return HotWaterCirculationAux.Without; }
			return HotWaterCirculationAux.With;
		}

		private HotWaterDistribution GetHotWaterDistribution( HeatingSubsystemData subsystemData, HeatingDeviceData heatingData )
		{
			// Same rule as the horizontal heat distribution: only DeviceCoveringOneFloor gives
			// Inner.
			if( subsystemData.heatingType != HeatingTypes.DeviceCoveringOneFloor ) { return HotWaterDistribution.Outer; }
			return HotWaterDistribution.Inner;
		}

		private HotWaterLossCredit GetHotWaterLoss( HeatingDeviceData heatingData )
		{
			// Constant rows: Loss here and Credit below, subtracted from each other for the inner
			// storage loss.
			return HotWaterLossCredit.Loss;
		}

		private HotWaterLossCredit GetHotWaterCredit( HeatingDeviceData heatingData )
		{
			return HotWaterLossCredit.Credit;
		}

		private DeviceHeater GetDeviceHeater( HeatingDeviceData heatingData, bool isDeviceElectric )
		{
			// Electric heaters give None without looking at the device type, so they never throw.
			if( isDeviceElectric )
			{
				return DeviceHeater.None;
			}

			switch( heatingData.deviceType )
			{
				case HeatingDeviceTypes.KesselBrennwert:
					return DeviceHeater.KesselBrennwert;
				case HeatingDeviceTypes.KesselBrennwertVerbessert:
					return DeviceHeater.KesselBrennwertVerbessert;
				case HeatingDeviceTypes.KesselUmstellWechselbrand:
				case HeatingDeviceTypes.KesselFestbrennstoff:
				case HeatingDeviceTypes.KesselSpezialGas:
				case HeatingDeviceTypes.KesselSpezialGeblaeseOelGas:
				case HeatingDeviceTypes.ThermeWandGas:
					return DeviceHeater.KesselKonstantTemperatur;
				case HeatingDeviceTypes.KesselNiedertemperatur:
					return DeviceHeater.KesselNiedertemperatur;
				case HeatingDeviceTypes.ErwaermerSpeicherwasserGas:
					return DeviceHeater.ErwaermerSpeicherWasserGas;
				case HeatingDeviceTypes.KesselPellet:
				case HeatingDeviceTypes.KesselHolzvergaserHochwertigPufferspeicher:
					return DeviceHeater.KesselPellet;
				case HeatingDeviceTypes.Fernwaerme:
					return DeviceHeater.NahFernwaerme;
				default:
					throw new Exception( "DeviceType '" + heatingData.deviceType + "' could not be mapped" );
			}
		}

		private DeviceStorage GetDeviceStorage( HeatingDeviceData heatingData )
		{
			// Three device types map to None, which Calculate treats as no storage loss; unlisted
			// types throw, even for electric heaters.
			switch( heatingData.deviceType )
			{
				case HeatingDeviceTypes.KesselUmstellWechselbrand:
				case HeatingDeviceTypes.KesselFestbrennstoff:
				case HeatingDeviceTypes.KesselSpezialGas:
				case HeatingDeviceTypes.KesselSpezialGeblaeseOelGas:
				case HeatingDeviceTypes.KesselNiedertemperatur:
				case HeatingDeviceTypes.KesselBrennwert:
				case HeatingDeviceTypes.KesselBrennwertVerbessert:
				case HeatingDeviceTypes.KesselPellet:
				case HeatingDeviceTypes.KesselHolzvergaserHochwertigPufferspeicher:
					return DeviceStorage.SpeicherIndirektBeheizt;
				case HeatingDeviceTypes.ErwaermerSpeicherwasserGas:
					return DeviceStorage.SpeicherTrinkwasserGasBeheizt;
				case HeatingDeviceTypes.ElektroTagesspeicher:
				case HeatingDeviceTypes.ElektroDurchlauferhitzerSpeicher:
					return DeviceStorage.SpeicherElektroTag;
				case HeatingDeviceTypes.ElektroNachtspeicher:
					return DeviceStorage.SpeicherElektroNacht;
				case HeatingDeviceTypes.ElektroKleinspeicher10lPlus:
					return DeviceStorage.SpeicherElektroKlein80qm;
				case HeatingDeviceTypes.ThermeWandGas:
				case HeatingDeviceTypes.ElektroHeizstab:
				case HeatingDeviceTypes.Fernwaerme:
					return DeviceStorage.None;
				default:
					throw new Exception( "DeviceType '" + heatingData.deviceType + "' could not be mapped" );
			}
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

		public double EnergyDemandHeating
		{
			get { return m_energyDemandHeating; }
			private set { m_energyDemandHeating = value; }
		}

		public double EnergyDemandHotWater
		{
			get { return m_energyDemandHotWater; }
			private set { m_energyDemandHotWater = value; }
		}

		public double EnergyDemandAuxElectricity
		{
			get { return m_energyDemandAuxElectricity; }
			private set { m_energyDemandAuxElectricity = value; }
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

	}
}
