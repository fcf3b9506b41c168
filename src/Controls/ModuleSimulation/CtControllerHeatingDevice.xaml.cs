/*
 * Shows one heating device category (one heating type) in the simulation, with its devices and a
 * comma-separated summary of their catalog descriptions. The parameterized constructor first runs
 * the default one, so the XAML parts and base setup exist before it stores the controller data and
 * overview row. It then builds the summary, hands everything to a CtHeatingContainer placed in
 * spDevices, and sets QuestionData to a QuestionHeatingDeviceAbstract carrying the same heating
 * data. QuestionDataChanged refreshes the summary and percentage labels, and Validate checks the
 * data against the overview row and recolors the status strip.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using Prideno.Source.Controls.ModuleCommon.Controller;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Controls.ModuleSurvey.Heating;
using Prideno.Source.Data.Catalog;
using Prideno.Source.Utility.CustomControls;

namespace Prideno.Source.Controls.ModuleSimulation
{
    public partial class CtControllerHeatingDevice : Controls.ModuleSimulation.CtControllerAbstractHeating
    {
        #region Members

        /// <summary>
        /// Category data (heating data list, heating type, singular and plural labels), assigned
        /// only by the parameterized constructor.
        /// </summary>
        HeatingDeviceControllerData m_controllerData;

        /// <summary>
        /// Overview row for this category; its count caps how many heating data entries the summary
        /// lists.
        /// </summary>
        QuestionHeatingOverviewRowData m_heatingOverviewRowData;
        
        /// <summary>
        /// Stays null when only the default constructor runs, which is why QuestionDataChanged and
        /// Validate test it before use.
        /// </summary>
        CtHeatingContainer m_ctHeatingContainer;

        #endregion

        #region Constructor

        public CtControllerHeatingDevice()
        {
            InitializeComponent();

            ControllerBorderBrush = CustomColors.Controller2Border;
            ControllerHeaderBackground = CustomColors.Controller2Header;

            InitializeBase();

            // Binding against the control itself lets the XAML resolve Header and the brush
            // properties set above.
            this.DataContext = this;
        }

        public CtControllerHeatingDevice(QuestionHeatingOverviewRowData heatingOverviewRowData, HeatingDeviceControllerData controllerData, bool isExpanded)
            : this()
        {
            m_controllerData = controllerData;
            m_heatingOverviewRowData = heatingOverviewRowData;

            Header = controllerData.deviceDescription;

            // Must come after both fields are assigned, since GetDevicesOverviewList reads them,
            // and before the container is built, which takes the summary as an argument.
            string deviceOverview = GetDevicesOverviewList();
            m_ctHeatingContainer = new CtHeatingContainer(this, controllerData.heatingData, heatingOverviewRowData, controllerData.heatingType, deviceOverview, controllerData.deviceDescription, controllerData.devicesDescription);
			CtHeatingHelper.PopulateDeviceContainer(spDevices, m_ctHeatingContainer);

			HandleExpansionNoAnimation(isExpanded);

            QuestionHeatingDeviceAbstract questionHeatingDeviceAbstract = new QuestionHeatingDeviceAbstract();
            questionHeatingDeviceAbstract.HeatingData = controllerData.heatingData;

            this.QuestionData = questionHeatingDeviceAbstract;
        }

        #endregion

        #region Methods

        public void ExpandDevice(int deviceIndex, bool isExpanded)
        {
            m_ctHeatingContainer.ExpandDevice(deviceIndex, isExpanded);
        }

        public string GetDevicesOverviewList()
        {
            string deviceOverview = "";

            // Stops at the smaller of the row count and the list length, so a count of 3 with 2
            // entries lists 2 items, and a count of 0 yields "".
            for (int i = 0; i < m_heatingOverviewRowData.count && i < m_controllerData.heatingData.Count; i++)
            {
                HeatingData curHeatingData = m_controllerData.heatingData[i];
                // Looks up the catalog entry by this category's heating type and the entry's
                // device type key; a missing entry shows as "?".
                HeatingDeviceItem heatingDeviceItem = HeatingDevice.GetInstance().GetByHeatingTypeAndKey(m_controllerData.heatingType, curHeatingData.HeatingDeviceType);
                // The separator is added only once the string is non-empty, so two found items and
                // one missing item give "A, B, ?".
                deviceOverview += (String.IsNullOrEmpty(deviceOverview) ? "" : ", ") + (heatingDeviceItem != null ? heatingDeviceItem.Description : "?");
            }

            return deviceOverview;
        }


        protected override Border GetControllerBorder()
        {
            return bdControllerBorder;
        }

        protected override CtAbstractControllerHeader GetControllerHeader()
        {
            return ctControllerHeader;
        }

        protected override Grid GetControllerContainerGrid()
        {
            return gdControllerContainer;
        }

        protected override Grid GetControllerContainerBackgroundGrid()
        {
            return gdControllerContainerBackground;
        }

        protected override void QuestionDataChanged()
        {
            if (m_ctHeatingContainer != null)
            {
                // Rebuilds the summary because device types or counts may have changed, then
                // refreshes the percentage labels of the device rows.
                m_ctHeatingContainer.Overview = GetDevicesOverviewList();
				CtHeatingHelper.SetPercentageLabels(spDevices);
            }
        }

        protected override bool Validate(bool hasValidationRuleError)
        {
            if (m_ctHeatingContainer != null)
            {
                // Validity is decided by the helper from the heating data, this category's
                // overview row and the rule error flag, and the status grid background gets the
                // finished or awaited color to match.
                bool isValid = CtHeatingHelper.Validate(m_controllerData.heatingData, m_heatingOverviewRowData, hasValidationRuleError);
                CustomColors.SetGradientLinearColor((isValid ? CustomColors.InputFinished : CustomColors.InputAwaited),
					gdControllerContainerStatus.Background, new int[] { 0, 1 });

                return isValid;
            }
            // Without a container there is nothing to check, so the controller reports itself
            // invalid.
            return false;
        }

        #endregion
    }
}
