/*
 * Shows an editable panel of heating devices for one heating type. The panel is fed by that type's
 * overview row and by the energy sources picked in the consumption question. Changes to either
 * question, or a replaced device list, trigger QuestionDataChanged. That method checks the current
 * inputs against cached copies, clears and repopulates the panel through CtHeatingHelper only on a
 * difference, and always updates the percentage labels afterwards. Validate passes the same device
 * list and overview row to CtHeatingHelper.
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
    /// Single heating device (hot water).
    /// </summary>
    public partial class CtQuestionHeatingDeviceSingleHotWater : CtAbstractQuestion
    {
        #region privates

        /// <summary>
        /// Checked by reference; since no question data owns this initial list, the first
        /// QuestionDataChanged call always finds a difference and builds the panel.
        /// </summary>
        private List<HeatingData> m_heatingData = new List<HeatingData>();

        /// <summary>
        /// Compared with Equals against the freshly read row to decide whether a rebuild is needed.
        /// </summary>
        private QuestionHeatingOverviewRowData m_deviceOverview = new QuestionHeatingOverviewRowData();

        /// <summary>
        /// Kept as a clone so IsEqual compares against a frozen copy rather than the live, shared
        /// consumption object.
        /// </summary>
        private QuestionConsumptionEnergy m_consumptionEnergyData = new QuestionConsumptionEnergy();

        #endregion

        #region constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public CtQuestionHeatingDeviceSingleHotWater(CtModuleSurvey moduleSurvey, int questionNumber)
            : base(moduleSurvey, QuestionCategories.Heating, questionNumber, new QuestionHeatingDeviceSingleHotWater())
        {
            InitializeComponent();

            // react to relevant changes
            TriggerQuestionDataChangedByQuestions(new Type[] { typeof(CtQuestionHeatingOverview), typeof(CtQuestionConsumptionEnergy) });
        }

        #endregion

        #region methods

        public override void ResetQuestionData()
        {
            // A new instance brings a new list reference, which makes the next QuestionDataChanged
            // rebuild the panel.
            QuestionData = new QuestionHeatingDeviceSingleHotWater();
        }

        public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
        {
            return new CtQuestionHeatingDeviceSingleHotWater(moduleSurvey, QuestionNumber);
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

            // A rebuild happens if the device list was replaced, the overview row differs, or the
            // consumption data changed.
            if ((heatingData != m_heatingData) || (!deviceOverview.Equals(m_deviceOverview)) || (!consumptionEnergyData.IsEqual(m_consumptionEnergyData)))
            {
                CtHeatingHelper.ResetDeviceContainer(spDevices);
                m_deviceOverview = deviceOverview;
                m_heatingData = heatingData;
                m_consumptionEnergyData = (QuestionConsumptionEnergy)consumptionEnergyData.Clone();

                CtHeatingHelper.PopulateDeviceContainer(spDevices, new CtHeatingContainer(this, heatingData, deviceOverview, HeatingTypes.DeviceSingleHotWater, quDevice.Text, quDevices.Text, consumptionEnergyData.GetUsedConsumptionEnergySources()));
            }

            // Called outside the rebuild branch, so the labels update on every notification.
            CtHeatingHelper.SetPercentageLabels(spDevices);
        }

        private QuestionHeatingOverviewRowData GetHeatingOverviewRowData()
        {
            QuestionHeatingOverview heatingOverview = (QuestionHeatingOverview)FindQuestionDataByType(typeof(CtQuestionHeatingOverview));

            return heatingOverview.GetRowByIndex((int)HeatingTypes.DeviceSingleHotWater);
        }

        private List<HeatingData> GetHeatingData()
        {
            return ((QuestionHeatingDeviceSingleHotWater)QuestionData).HeatingData;
        }

        private QuestionConsumptionEnergy GetConsumptionEnergyData()
        {
            return (QuestionConsumptionEnergy)FindQuestionDataByType(typeof(CtQuestionConsumptionEnergy));
        }

        #endregion
    }
}
