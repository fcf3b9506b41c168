/*
 * Shows an editable panel of heating devices for one heating type, built from that type's row of
 * the heating overview and from the energy sources in use according to the consumption question.
 * The control listens for changes in both of those questions. QuestionDataChanged compares the
 * device list, overview row and consumption data with cached values, rebuilds the panel through
 * CtHeatingHelper only if one of them changed, and then sets the percentage labels. Validation
 * relies on CtHeatingHelper with the same list and row.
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
    /// Single heating device (thermal heat).
    /// </summary>
    public partial class CtQuestionHeatingDeviceSingleThermalHeat : CtAbstractQuestion
    {
        #region privates

        /// <summary>
        /// Compared by reference in QuestionDataChanged; this initial list belongs to no question
        /// data, so the first call always rebuilds the panel.
        /// </summary>
        private List<HeatingData> m_heatingData = new List<HeatingData>();

        private QuestionHeatingOverviewRowData m_deviceOverview = new QuestionHeatingOverviewRowData();

        /// <summary>
        /// Stores a clone so that later edits to the shared consumption data are detected by
        /// IsEqual.
        /// </summary>
        private QuestionConsumptionEnergy m_consumptionEnergyData = new QuestionConsumptionEnergy();

        #endregion

        #region constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public CtQuestionHeatingDeviceSingleThermalHeat(CtModuleSurvey moduleSurvey, int questionNumber)
            : base(moduleSurvey, QuestionCategories.Heating, questionNumber, new QuestionHeatingDeviceSingleThermalHeat())
        {
            InitializeComponent();

            // react to relevant changes
            TriggerQuestionDataChangedByQuestions(new Type[] { typeof(CtQuestionHeatingOverview), typeof(CtQuestionConsumptionEnergy) });
        }

        #endregion

        #region methods

        public override void ResetQuestionData()
        {
            // The replacement data has a new device list, so the next QuestionDataChanged call
            // sees a different reference and rebuilds.
            QuestionData = new QuestionHeatingDeviceSingleThermalHeat();
        }

        public override CtAbstractQuestion Clone(CtModuleSurvey moduleSurvey)
        {
            return new CtQuestionHeatingDeviceSingleThermalHeat(moduleSurvey, QuestionNumber);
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

            // Rebuild when the device list reference changed, the overview row differs, or the
            // consumption data is no longer equal to the cached copy.
            if ((heatingData != m_heatingData) || (!deviceOverview.Equals(m_deviceOverview)) || (!consumptionEnergyData.IsEqual(m_consumptionEnergyData)))
            {
                CtHeatingHelper.ResetDeviceContainer(spDevices);
                m_deviceOverview = deviceOverview;
                m_heatingData = heatingData;
                m_consumptionEnergyData = (QuestionConsumptionEnergy)consumptionEnergyData.Clone();

                CtHeatingHelper.PopulateDeviceContainer(spDevices, new CtHeatingContainer(this, heatingData, deviceOverview, HeatingTypes.DeviceSingleThermalHeat, quDevice.Text, quDevices.Text, consumptionEnergyData.GetUsedConsumptionEnergySources()));
            }

            // Always runs, so the labels are refreshed even when the panel was kept.
            CtHeatingHelper.SetPercentageLabels(spDevices);
        }

        private QuestionHeatingOverviewRowData GetHeatingOverviewRowData()
        {
            QuestionHeatingOverview heatingOverview = (QuestionHeatingOverview)FindQuestionDataByType(typeof(CtQuestionHeatingOverview));

            return heatingOverview.GetRowByIndex((int)HeatingTypes.DeviceSingleThermalHeat);
        }

        private List<HeatingData> GetHeatingData()
        {
            return ((QuestionHeatingDeviceSingleThermalHeat)QuestionData).HeatingData;
        }

        private QuestionConsumptionEnergy GetConsumptionEnergyData()
        {
            return (QuestionConsumptionEnergy)FindQuestionDataByType(typeof(CtQuestionConsumptionEnergy));
        }

        #endregion
    }
}
