/*
 * Plain row of the heating overview: a device count, thermal-heat and hot-water percentages, and
 * two solar flags. It is compared by value, which CtQuestionHeatingDeviceCentral uses to detect a
 * changed row.
 */
namespace Prideno.Source.Controls.ModuleSurvey {
	public class QuestionHeatingOverviewRowData {
		public int count = 0;
		public double percentageThermalHeat = 0, percentageHotWater = 0;
		public bool isSolarSupportedThermalHeat = false, isSolarSupportedHotWater = false;

		public override bool Equals(object obj) {
			QuestionHeatingOverviewRowData rhs = obj as QuestionHeatingOverviewRowData;
			// Value equality over all five fields. A null or wrong-typed argument returns
			// false.
			return rhs != null && count == rhs.count &&
					percentageThermalHeat == rhs.percentageThermalHeat &&
					percentageHotWater == rhs.percentageHotWater &&
					isSolarSupportedThermalHeat == rhs.isSolarSupportedThermalHeat &&
					isSolarSupportedHotWater == rhs.isSolarSupportedHotWater;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}
	}
}
