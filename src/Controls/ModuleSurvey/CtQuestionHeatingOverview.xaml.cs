/*
 * Survey question control for the heating overview. It hands its QuestionHeatingOverview data and
 * the heating-entry lists of four device questions to the inner ctHeatingOverview control.
 * Validate refreshes those inputs, lets the inner control validate, and then enables or disables
 * each device question using the overview's per-type counts and its solar flag. An invalid
 * overview disables all five device questions. HeatingDataLists rebuilds the four-list array on
 * each read.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Prideno.Source.Controls.ModuleSurvey {
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Controls.Primitives;
	using System.Collections.Generic;
	using Prideno.Source.Controls.ModuleSurvey.Heating;

	public partial class CtQuestionHeatingOverview : CtAbstractQuestion {
		/// <summary>
		/// Holds the last array HeatingDataLists built successfully. It is empty until the first
		/// successful build.
		/// </summary>
		private List<HeatingData>[] m_heatingDataLists = new List<HeatingData>[] {};

		public CtQuestionHeatingOverview(CtModuleSurvey moduleSurvey, int questionNumber)
			: base(moduleSurvey, QuestionCategories.Heating, questionNumber, new QuestionHeatingOverview()) {
			InitializeComponent();
			ctHeatingOverview.HeatingOverviewData = (QuestionHeatingOverview)QuestionData;
			ctHeatingOverview.HeatingDataLists = HeatingDataLists;
		}

		//INTERFACE ICtAbstractQuestion
		public override void ResetQuestionData() {
			QuestionData = new QuestionHeatingOverview { };
		}

		public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey) {
			return new CtQuestionHeatingOverview(moduleSurvey, QuestionNumber);
		}

		public override bool Validate(bool hasValidationRuleError) {
			// The inputs are reassigned before validating because ResetQuestionData replaces
			// QuestionData with a new object, which the inner control would not otherwise see.
			ctHeatingOverview.HeatingOverviewData = (QuestionHeatingOverview)QuestionData;
			ctHeatingOverview.HeatingDataLists = HeatingDataLists;
			QuestionHeatingOverview heatingOverviewData = ctHeatingOverview.HeatingOverviewData;
			bool isOverviewValid = ctHeatingOverview.Validate(hasValidationRuleError);

			// A device question is disabled when its type count is zero or less, or when the
			// overview is invalid. For example, HeatingTypeACount 0 disables the central-heating
			// question even when the overview is valid.
			DisableQuestionByType(typeof(CtQuestionHeatingDeviceCentral), 			heatingOverviewData.HeatingTypeACount <= 0 || !isOverviewValid);
			DisableQuestionByType(typeof(CtQuestionHeatingDeviceCoveringOneFloor), 	heatingOverviewData.HeatingTypeBCount <= 0 || !isOverviewValid);
			DisableQuestionByType(typeof(CtQuestionHeatingDeviceSingleThermalHeat), heatingOverviewData.HeatingTypeCCount <= 0 || !isOverviewValid);
			DisableQuestionByType(typeof(CtQuestionHeatingDeviceSingleHotWater), 	heatingOverviewData.HeatingTypeDCount <= 0 || !isOverviewValid);
			// The solar question depends on the overview's solar flag rather than on a count.
			DisableQuestionByType(typeof(CtQuestionHeatingDeviceSolar), 			!heatingOverviewData.GetIsSolarSupported() || !isOverviewValid);
			
			return isOverviewValid;
		}

		//INTERFACE IQuestionDataChangedListener
		public override void QuestionDataChanged() {
			ctHeatingOverview.HeatingOverviewData = (QuestionHeatingOverview)QuestionData;
			ctHeatingOverview.HeatingDataLists = HeatingDataLists;
			ctHeatingOverview.QuestionDataChanged();
		}

		//NON-INTERFACE
		public List<HeatingData>[] HeatingDataLists {
			get {
				try {
					// The order is fixed: central, covering one floor, single thermal heat, single
					// hot water. If any lookup or cast throws, the catch below keeps the previous
					// array, so a stale or empty array can be returned.
					m_heatingDataLists = new[] { ((QuestionHeatingDeviceCentral)FindQuestionDataByType(typeof(CtQuestionHeatingDeviceCentral))).HeatingData,
										 ((QuestionHeatingDeviceCoveringOneFloor)FindQuestionDataByType(typeof(CtQuestionHeatingDeviceCoveringOneFloor))).HeatingData,
										 ((QuestionHeatingDeviceSingleThermalHeat)FindQuestionDataByType(typeof(CtQuestionHeatingDeviceSingleThermalHeat))).HeatingData,
										 ((QuestionHeatingDeviceSingleHotWater)FindQuestionDataByType(typeof(CtQuestionHeatingDeviceSingleHotWater))).HeatingData};
				}
				catch {}
				return m_heatingDataLists;
			}
			set {
				m_heatingDataLists = value;
			}
		}
	}
}
