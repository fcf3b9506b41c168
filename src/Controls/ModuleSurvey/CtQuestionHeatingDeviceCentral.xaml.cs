/*
 * Survey question control for central-heating devices. Its own heating entries live in a
 * QuestionHeatingDeviceCentral, and it builds device rows from three inputs: that list, the
 * central-heating row of the heating overview question and the energy sources used in the
 * consumption question. QuestionDataChanged compares these inputs with snapshots from the last
 * build, and clears and repopulates the device panel only when one of them differs. Percentage
 * labels are refreshed on every call. Validation goes to CtHeatingHelper with the same list and
 * overview row.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleSurvey.Heating;
using Prideno.Source.Utility;

namespace Prideno.Source.Controls.ModuleSurvey {
	public partial class CtQuestionHeatingDeviceCentral : CtAbstractQuestion {
		/// <summary>
		/// Snapshots of the inputs used for the last device-panel build. QuestionDataChanged
		/// compares against them to decide whether to rebuild.
		/// </summary>
		private List<HeatingData> m_heatingData = new List<HeatingData> { };
		private QuestionHeatingOverviewRowData m_deviceOverview = new QuestionHeatingOverviewRowData { };
		private QuestionConsumptionEnergy m_consumptionEnergyData = new QuestionConsumptionEnergy { };

		public CtQuestionHeatingDeviceCentral(CtModuleSurvey moduleSurvey, int questionNumber)
			: base(moduleSurvey, QuestionCategories.Heating, questionNumber, new QuestionHeatingDeviceCentral()) {
			InitializeComponent();
			// Lists the two question types whose data QuestionDataChanged reads.
			TriggerQuestionDataChangedByQuestions(new[] { typeof(CtQuestionHeatingOverview), typeof(CtQuestionConsumptionEnergy) });
		}

		//INTERFACE ICtAbstractQuestion
		public override void ResetQuestionData() {
			QuestionData = new QuestionHeatingDeviceCentral { };
		}

		public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey) {
			return new CtQuestionHeatingDeviceCentral(moduleSurvey, QuestionNumber);
		}

		public override bool Validate(bool hasValidationRuleError) {
			return CtHeatingHelper.Validate(GetHeatingData(), GetHeatingOverviewRowData(), hasValidationRuleError);
		}

		//INTERFACE IQuestionDataChangedListener
		public override void QuestionDataChanged() {
			List<HeatingData> heatingData = GetHeatingData();
			QuestionHeatingOverviewRowData deviceOverview = GetHeatingOverviewRowData();
			QuestionConsumptionEnergy consumptionEnergyData = GetConsumptionEnergyData();

			// The list is compared by reference, so replacing the list forces a rebuild but
			// editing its entries in place does not. The consumption data is compared only by its
			// set of used sources, so changing an amount without adding or removing a source
			// causes no rebuild.
			if(heatingData != m_heatingData || !deviceOverview.Equals(m_deviceOverview) || !consumptionEnergyData.IsEqual(m_consumptionEnergyData)) {
				CtHeatingHelper.ResetDeviceContainer(spDevices);
				m_deviceOverview = deviceOverview;
				m_heatingData = heatingData;
				// Stores a clone, not the live consumption object, so later edits to that object
				// cannot alter the snapshot the next comparison uses.
				m_consumptionEnergyData = (QuestionConsumptionEnergy)consumptionEnergyData.Clone();
				CtHeatingHelper.PopulateDeviceContainer(
					spDevices,
					new CtHeatingContainer(
						this, heatingData, deviceOverview, HeatingTypes.DeviceCentral, quDevice.Text, quDevices.Text, consumptionEnergyData.GetUsedConsumptionEnergySources()
					)
				);
			}
			// Runs even when nothing was rebuilt, so labels follow changes that the comparison
			// above ignores.
			CtHeatingHelper.SetPercentageLabels(spDevices);
		}

		//NON-INTERFACE
		private QuestionHeatingOverviewRowData GetHeatingOverviewRowData() {
			// Picks the overview row whose index equals the DeviceCentral value of HeatingTypes.
			return (FindQuestionDataByType(typeof(CtQuestionHeatingOverview)) as QuestionHeatingOverview).GetRowByIndex((int)HeatingTypes.DeviceCentral);
		}

		private List<HeatingData> GetHeatingData() {
			return ((QuestionHeatingDeviceCentral)QuestionData).HeatingData;
		}

		private QuestionConsumptionEnergy GetConsumptionEnergyData() {
			return (QuestionConsumptionEnergy)FindQuestionDataByType(typeof(CtQuestionConsumptionEnergy));
		}
	}
}
