/*
 * Data model for the energy consumption question. It holds three years (A, B, C), a consumption
 * value per year for each of seven energy sources, and two building-usage flags. Every setter
 * raises OnPropertyChanged with its own property name. Each per-source average passes the three
 * yearly values to MathX.GetAverage and is forced to 0 when IsBuildingNotUsed is set.
 * GetUsedConsumptionEnergySources lists the sources whose average is above zero, and IsEqual
 * compares two instances only by that set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleSurvey {
	public class QuestionConsumptionEnergy : AbstractQuestionData {
		/// <summary>
		/// Year numbers exposed through YearA to YearC. The averages below never read them.
		/// </summary>
		private int m_yearA, m_yearB, m_yearC;
		private double m_yearAConsumptionOil, m_yearBConsumptionOil, m_yearCConsumptionOil;
		private double m_yearAConsumptionGas, m_yearBConsumptionGas, m_yearCConsumptionGas;
		private double m_yearAConsumptionLiquidGas, m_yearBConsumptionLiquidGas, m_yearCConsumptionLiquidGas;
		private double m_yearAConsumptionWood, m_yearBConsumptionWood, m_yearCConsumptionWood;
		private double m_yearAConsumptionBrownCoal, m_yearBConsumptionBrownCoal, m_yearCConsumptionBrownCoal;
		private double m_yearAConsumptionElectricity, m_yearBConsumptionElectricity, m_yearCConsumptionElectricity;
		private double m_yearAConsumptionFernwaerme, m_yearBConsumptionFernwaerme, m_yearCConsumptionFernwaerme;
		/// <summary>
		/// IsBuildingNotUsed zeroes every average, and through that empties the used-source list.
		/// </summary>
		private bool m_isBuildingPartiallyUsed, m_isBuildingNotUsed;

		/// <summary>
		/// Set comparison of used energy sources that ignores order, amounts, years and flags. Oil
		/// 100 and oil 200 compare as equal, while oil alone and oil plus gas do not. A null or
		/// wrong-typed argument throws inside the try and yields false.
		/// </summary>
		public bool IsEqual(object obj) {
			try {
				QuestionConsumptionEnergy questionCEData = obj as QuestionConsumptionEnergy;
				EnergySourceTypes[] localSources = GetUsedConsumptionEnergySources();
				EnergySourceTypes[] outerSources = questionCEData.GetUsedConsumptionEnergySources();

				// The first loop checks that every local source appears in the other instance, and
				// the second checks the reverse. Both are needed because a one-way check would
				// accept a superset.
				foreach(EnergySourceTypes localSource in localSources)
					if(!outerSources.Contains(localSource))
						return false;
				foreach(EnergySourceTypes outerSource in outerSources)
					if(!localSources.Contains(outerSource))
						return false;

				return true;
			}
			catch {
				return false;
			}
		}

		/// <summary>
		/// Copies year A into years B and C only when A is positive and both others are exactly
		/// zero. For example, A=1200, B=0, C=0 sets B and C to 1200 and returns true, while B=500
		/// leaves everything unchanged and returns false.
		/// </summary>
		public bool AutoFillConsumptionOil() {
			if(YearAConsumptionOil > 0 && YearBConsumptionOil == 0 && YearCConsumptionOil == 0) {
				// Writes the backing fields directly, so no change notification is raised for B or
				// C. The true result is the only sign that they changed.
				m_yearBConsumptionOil = m_yearCConsumptionOil = YearAConsumptionOil;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same rule and same missing notifications as AutoFillConsumptionOil, applied to gas; the
		/// methods below repeat it for the other sources.
		/// </summary>
		public bool AutoFillConsumptionGas() {
			if(YearAConsumptionGas > 0 && YearBConsumptionGas == 0 && YearCConsumptionGas == 0) {
				m_yearBConsumptionGas = m_yearCConsumptionGas = YearAConsumptionGas;
				return true;
			}
			return false;
		}

		public bool AutoFillConsumptionLiquidGas() {
			if(YearAConsumptionLiquidGas > 0 && YearBConsumptionLiquidGas == 0 && YearCConsumptionLiquidGas == 0) {
				m_yearBConsumptionLiquidGas = m_yearCConsumptionLiquidGas = YearAConsumptionLiquidGas;
				return true;
			}
			return false;
		}

		public bool AutoFillConsumptionWood() {
			if(YearAConsumptionWood > 0 && YearBConsumptionWood == 0 && YearCConsumptionWood == 0) {
				m_yearBConsumptionWood = m_yearCConsumptionWood = YearAConsumptionWood;
				return true;
			}
			return false;
		}

		public bool AutoFillConsumptionBrownCoal() {
			if(YearAConsumptionBrownCoal > 0 && YearBConsumptionBrownCoal == 0 && YearCConsumptionBrownCoal == 0) {
				m_yearBConsumptionBrownCoal = m_yearCConsumptionBrownCoal = YearAConsumptionBrownCoal;
				return true;
			}
			return false;
		}

		public bool AutoFillConsumptionElectricity() {
			if(YearAConsumptionElectricity > 0 && YearBConsumptionElectricity == 0 && YearCConsumptionElectricity == 0) {
				m_yearBConsumptionElectricity = m_yearCConsumptionElectricity = YearAConsumptionElectricity;
				return true;
			}
			return false;
		}

		public bool AutoFillConsumptionFernwaerme() {
			if(YearAConsumptionFernwaerme > 0 && YearBConsumptionFernwaerme == 0 && YearCConsumptionFernwaerme == 0) {
				m_yearBConsumptionFernwaerme = m_yearCConsumptionFernwaerme = YearAConsumptionFernwaerme;
				return true;
			}
			return false;
		}

		/// <summary>
		/// When the building is marked not used, the result is 0 whatever values were entered.
		/// Otherwise the three yearly values are passed unchanged to MathX.GetAverage.
		/// </summary>
		public double GetAverageConsumptionOil() {
			return IsBuildingNotUsed ? 0 : MathX.GetAverage(m_yearAConsumptionOil, m_yearBConsumptionOil, m_yearCConsumptionOil);
		}

		public double GetAverageConsumptionGas() {
			return IsBuildingNotUsed ? 0 : MathX.GetAverage(m_yearAConsumptionGas, m_yearBConsumptionGas, m_yearCConsumptionGas);
		}

		public double GetAverageConsumptionLiquidGas() {
			return IsBuildingNotUsed ? 0 : MathX.GetAverage(m_yearAConsumptionLiquidGas, m_yearBConsumptionLiquidGas, m_yearCConsumptionLiquidGas);
		}

		public double GetAverageConsumptionWood() {
			return IsBuildingNotUsed ? 0 : MathX.GetAverage(m_yearAConsumptionWood, m_yearBConsumptionWood, m_yearCConsumptionWood);
		}

		public double GetAverageConsumptionBrownCoal() {
			return IsBuildingNotUsed ? 0 : MathX.GetAverage(m_yearAConsumptionBrownCoal, m_yearBConsumptionBrownCoal, m_yearCConsumptionBrownCoal);
		}

		public double GetAverageConsumptionElectricity() {
			return IsBuildingNotUsed ? 0 : MathX.GetAverage(m_yearAConsumptionElectricity, m_yearBConsumptionElectricity, m_yearCConsumptionElectricity);
		}

		public double GetAverageConsumptionFernwaerme() {
			return IsBuildingNotUsed ? 0 : MathX.GetAverage(m_yearAConsumptionFernwaerme, m_yearBConsumptionFernwaerme, m_yearCConsumptionFernwaerme);
		}

		/// <summary>
		/// The result order is fixed: Oil, Gas, LiquidGas, Wood, BrownCoal, Electricity,
		/// Fernwaerme. Each source appears at most once, and only when its average is strictly
		/// above zero. The array is empty when nothing qualifies or the building is marked not
		/// used.
		/// </summary>
		public EnergySourceTypes[] GetUsedConsumptionEnergySources() {
			List<EnergySourceTypes> sources = new List<EnergySourceTypes> { };

			if(GetAverageConsumptionOil() > 0)
				sources.Add(EnergySourceTypes.Oil);
			if(GetAverageConsumptionGas() > 0)
				sources.Add(EnergySourceTypes.Gas);
			if(GetAverageConsumptionLiquidGas() > 0)
				sources.Add(EnergySourceTypes.LiquidGas);
			if(GetAverageConsumptionWood() > 0)
				sources.Add(EnergySourceTypes.Wood);
			if(GetAverageConsumptionBrownCoal() > 0)
				sources.Add(EnergySourceTypes.BrownCoal);
			if(GetAverageConsumptionElectricity() > 0)
				sources.Add(EnergySourceTypes.Electricity);
			if(GetAverageConsumptionFernwaerme() > 0)
				sources.Add(EnergySourceTypes.Fernwaerme);

			return sources.ToArray();
		}

		public int YearA {
			get { return m_yearA; }
			set {
				m_yearA = value;
				OnPropertyChanged("YearA"); }
		}

		public int YearB {
			get { return m_yearB; }
			set {
				m_yearB = value;
				OnPropertyChanged("YearB");
			}
		}

		public int YearC {
			get { return m_yearC; }
			set {
				m_yearC = value;
				OnPropertyChanged("YearC");
			}
		}

		/// <summary>
		/// The consumption properties store the value as given. The string passed to
		/// OnPropertyChanged must match the property name for change listeners to react.
		/// </summary>
		public double YearAConsumptionOil {
			get { return m_yearAConsumptionOil; }
			set {
				m_yearAConsumptionOil = value;
				OnPropertyChanged("YearAConsumptionOil");
			}
		}

		public double YearBConsumptionOil {
			get { return m_yearBConsumptionOil; }
			set {
				m_yearBConsumptionOil = value;
				OnPropertyChanged("YearBConsumptionOil");
			}
		}

		public double YearCConsumptionOil {
			get { return m_yearCConsumptionOil; }
			set {
				m_yearCConsumptionOil = value;
				OnPropertyChanged("YearCConsumptionOil");
			}
		}

		public double YearAConsumptionGas {
			get { return m_yearAConsumptionGas; }
			set {
				m_yearAConsumptionGas = value;
				OnPropertyChanged("YearAConsumptionGas");
			}
		}

		public double YearBConsumptionGas {
			get { return m_yearBConsumptionGas; }
			set {
				m_yearBConsumptionGas = value;
				OnPropertyChanged("YearBConsumptionGas");
			}
		}

		public double YearCConsumptionGas {
			get { return m_yearCConsumptionGas; }
			set {
				m_yearCConsumptionGas = value;
				OnPropertyChanged("YearCConsumptionGas");
			}
		}

		public double YearAConsumptionLiquidGas {
			get { return m_yearAConsumptionLiquidGas; }
			set {
				m_yearAConsumptionLiquidGas = value;
				OnPropertyChanged("YearAConsumptionLiquidGas");
			}
		}

		public double YearBConsumptionLiquidGas {
			get { return m_yearBConsumptionLiquidGas; }
			set {
				m_yearBConsumptionLiquidGas = value;
				OnPropertyChanged("YearBConsumptionLiquidGas");
			}
		}

		public double YearCConsumptionLiquidGas {
			get { return m_yearCConsumptionLiquidGas; }
			set {
				m_yearCConsumptionLiquidGas = value;
				OnPropertyChanged("YearCConsumptionLiquidGas");
			}
		}

		public double YearAConsumptionWood {
			get { return m_yearAConsumptionWood; }
			set {
				m_yearAConsumptionWood = value;
				OnPropertyChanged("YearAConsumptionWood");
			}
		}

		public double YearBConsumptionWood {
			get { return m_yearBConsumptionWood; }
			set {
				m_yearBConsumptionWood = value;
				OnPropertyChanged("YearBConsumptionWood");
			}
		}

		public double YearCConsumptionWood {
			get { return m_yearCConsumptionWood; }
			set {
				m_yearCConsumptionWood = value;
				OnPropertyChanged("YearCConsumptionWood");
			}
		}

		public double YearAConsumptionBrownCoal {
			get { return m_yearAConsumptionBrownCoal; }
			set {
				m_yearAConsumptionBrownCoal = value;
				OnPropertyChanged("YearAConsumptionBrownCoal");
			}
		}

		public double YearBConsumptionBrownCoal {
			get { return m_yearBConsumptionBrownCoal; }
			set {
				m_yearBConsumptionBrownCoal = value;
				OnPropertyChanged("YearBConsumptionBrownCoal");
			}
		}

		public double YearCConsumptionBrownCoal {
			get { return m_yearCConsumptionBrownCoal; }
			set {
				m_yearCConsumptionBrownCoal = value;
				OnPropertyChanged("YearCConsumptionBrownCoal");
			}
		}

		public double YearAConsumptionElectricity {
			get { return m_yearAConsumptionElectricity; }
			set {
				m_yearAConsumptionElectricity = value;
				OnPropertyChanged("YearAConsumptionElectricity");
			}
		}

		public double YearBConsumptionElectricity {
			get { return m_yearBConsumptionElectricity; }
			set {
				m_yearBConsumptionElectricity = value;
				OnPropertyChanged("YearBConsumptionElectricity");
			}
		}

		public double YearCConsumptionElectricity {
			get { return m_yearCConsumptionElectricity; }
			set {
				m_yearCConsumptionElectricity = value;
				OnPropertyChanged("YearCConsumptionElectricity");
			}
		}

		public double YearAConsumptionFernwaerme {
			get { return m_yearAConsumptionFernwaerme; }
			set {
				m_yearAConsumptionFernwaerme = value;
				OnPropertyChanged("YearAConsumptionFernwaerme");
			}
		}

		public double YearBConsumptionFernwaerme {
			get { return m_yearBConsumptionFernwaerme; }
			set {
				m_yearBConsumptionFernwaerme = value;
				OnPropertyChanged("YearBConsumptionFernwaerme");
			}
		}

		public double YearCConsumptionFernwaerme {
			get { return m_yearCConsumptionFernwaerme; }
			set {
				m_yearCConsumptionFernwaerme = value;
				OnPropertyChanged("YearCConsumptionFernwaerme");
			}
		}

		public bool IsBuildingPartiallyUsed {
			get { return m_isBuildingPartiallyUsed; }
			set {
				m_isBuildingPartiallyUsed = value;
				OnPropertyChanged("IsBuildingPartiallyUsed");
			}
		}

		/// <summary>
		/// Setting this flag changes every average and the used-source list, but only this
		/// property's own change notification is raised.
		/// </summary>
		public bool IsBuildingNotUsed {
			get { return m_isBuildingNotUsed; }
			set {
				m_isBuildingNotUsed = value;
				OnPropertyChanged("IsBuildingNotUsed");
			}
		}
	}
}
