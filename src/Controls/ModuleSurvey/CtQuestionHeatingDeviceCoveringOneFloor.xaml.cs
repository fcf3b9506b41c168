/*
 * Shows an editable panel of heating devices for one heating type. The panel is built from that
 * type's row in the heating overview question and from the energy sources used in the consumption
 * question. The constructor subscribes to changes in those two questions. On each
 * QuestionDataChanged call, the control compares the current device list, overview row and
 * consumption data with cached copies. It rebuilds the panel through CtHeatingHelper only when one
 * of them differs, and it refreshes the percentage labels every time. Validate hands the same list
 * and row to CtHeatingHelper.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using Prideno.Source.Controls.ModuleSurvey.Heating;

namespace Prideno.Source.Controls.ModuleSurvey
{
    /// <summary>
    /// Heating device covering one floor.
    /// </summary>
    public partial class CtQuestionHeatingDeviceCoveringOneFloor : CtAbstractQuestion
    {
        #region privates

        /// <summary>
        /// Compared by reference, not by content; this starting list is never the one held by
        /// QuestionData, so the first QuestionDataChanged call always rebuilds the panel.
        /// </summary>
        private List<HeatingData> m_heatingData = new List<HeatingData>();

        private QuestionHeatingOverviewRowData m_deviceOverview = new QuestionHeatingOverviewRowData();

        /// <summary>
        /// Holds a clone, so a later edit to the shared consumption data shows up as a difference
        /// in IsEqual instead of the object being compared with itself.
        /// </summary>
        private QuestionConsumptionEnergy m_consumptionEnergyData = new QuestionConsumptionEnergy();

        #endregion

        #region constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public CtQuestionHeatingDeviceCoveringOneFloor(CtModuleSurvey moduleSurvey, int questionNumber)
            : base(moduleSurvey, QuestionCategories.Heating, questionNumber, new QuestionHeatingDeviceCoveringOneFloor())
        {
            InitializeComponent();

            // react to relevant changes
            TriggerQuestionDataChangedByQuestions(new Type[] {typeof(CtQuestionHeatingOverview), typeof(CtQuestionConsumptionEnergy)});
        }

        #endregion

        #region methods

        public override void ResetQuestionData()
        {
            // The fresh instance carries a new device list, so the next QuestionDataChanged sees a
            // different reference and rebuilds the panel.
            QuestionData = new QuestionHeatingDeviceCoveringOneFloor();
        }

        public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
        {
            return new CtQuestionHeatingDeviceCoveringOneFloor(moduleSurvey, QuestionNumber);
        }

        public override bool Validate(bool hasValidationRuleError)
        {
            return CtHeatingHelper.Validate(GetHeatingData(), GetHeatingOverviewRowData(), hasValidationRuleError);
        }

        public override void QuestionDataChanged()
        {
            List<HeatingData> heatingData = GetHeatingData();
            QuestionHeatingOverviewRowData deviceOverview = GetHeatingOverviewRowData();
            QuestionConsumptionEnergy consumptionEnergyData = GetConsumptionEnergyData();

            // Any one of three changes forces a rebuild: a replaced device list, a different
            // overview row, or changed consumption data.
            if ((heatingData != m_heatingData) || (!deviceOverview.Equals(m_deviceOverview)) || (!consumptionEnergyData.IsEqual(m_consumptionEnergyData)))
            {
                CtHeatingHelper.ResetDeviceContainer(spDevices);
                m_deviceOverview = deviceOverview;
                m_heatingData = heatingData;
                m_consumptionEnergyData = (QuestionConsumptionEnergy)consumptionEnergyData.Clone();

                CtHeatingHelper.PopulateDeviceContainer(spDevices, new CtHeatingContainer(this, heatingData, deviceOverview, HeatingTypes.DeviceCoveringOneFloor, quDevice.Text, quDevices.Text, consumptionEnergyData.GetUsedConsumptionEnergySources()));
            }

            // Runs even when nothing was rebuilt, so the labels are refreshed on every change
            // notification.
            CtHeatingHelper.SetPercentageLabels(spDevices);
        }

        private QuestionHeatingOverviewRowData GetHeatingOverviewRowData()
        {
            QuestionHeatingOverview heatingOverview = (QuestionHeatingOverview)FindQuestionDataByType(typeof(CtQuestionHeatingOverview));

            return heatingOverview.GetRowByIndex((int)HeatingTypes.DeviceCoveringOneFloor);
        }

        private List<HeatingData> GetHeatingData()
        {
            return ((QuestionHeatingDeviceCoveringOneFloor)QuestionData).HeatingData;
        }

        private QuestionConsumptionEnergy GetConsumptionEnergyData()
        {
            return (QuestionConsumptionEnergy)FindQuestionDataByType(typeof(CtQuestionConsumptionEnergy));
        }

        #endregion
    }
}
