/*
 * Heating tab of the simulation: once the survey is complete and no controller data exists, it
 * copies the survey's heating question data into SimulationData, keeping any copy already there.
 * It then builds one HeatingDeviceControllerData per device category, an overview controller, a
 * device controller for each category whose overview row count is positive, and a solar controller
 * when solar support is set. Every later InitializeTab with controllers present refreshes product
 * heating data and recalculates the certificate. Change events from the controllers copy the
 * overview's costs into SimulationData and recalculate, and overview changes also rebuild the
 * device controllers. ResetTab empties the controller data so the next initialization rebuilds,
 * and ResetSimulationData drops the copies so they are taken from the survey again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleSimulation;
using Prideno.Source.Controls.ModuleCertificate;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Controls.ModuleSurvey.Heating;
using Prideno.Source.Data.Catalog;
using Prideno.Source.Forms;
using Prideno.Source.Utility.CustomControls;

namespace Prideno.Source.Controls.ModuleSimulation
{
	class CtTabHeating : CtAbstractTab
	{
		#region Members

		/// <summary>
		/// Overview controller; its setter also places it in stEnhancementControls.
		/// </summary>
		CtControllerHeatingOverview m_heatingOverviewControl;

		/// <summary>
		/// Solar controller, created during a rebuild only when the overview reports solar support.
		/// </summary>
		CtControllerHeatingDeviceSolar m_heatingDeviceSolarControl;

        /// <summary>
        /// Device controllers for the categories with a positive count, so list positions need not
        /// match category indices.
        /// </summary>
        List<CtControllerHeatingDevice> m_heatingDeviceControls = new List<CtControllerHeatingDevice>();

        /// <summary>
        /// An empty array means "not built"; InitializeTab builds only in that state, and ResetTab
        /// restores it.
        /// </summary>
        HeatingDeviceControllerData[] m_controllerData = new HeatingDeviceControllerData[0];

		#endregion

		#region Constructor

		public CtTabHeating()
		    : base()
		{
		}

		#endregion

		#region Methods

        public override void InitializeTab(CtModuleSimulation moduleSimulation)
        {
			base.InitializeTab(moduleSimulation);

			// Builds the controllers only once per reset (while no controller data exists) and only when
			// the survey is complete, because the survey questions are the source of the cloned
			// data.
			if (m_controllerData.Length < 1 && CtModuleSimulation.FmMain.ctModuleSurvey.IsSurveyComplete)
			{
                CtModuleSurvey ctModuleSurvey = moduleSimulation.FmMain.ctModuleSurvey;
				SimulationData simulationData = moduleSimulation.SimulationData;

				CtQuestionHeatingOverview ctQuestionHeatingOverview = (CtQuestionHeatingOverview)ctModuleSurvey.FindQuestionByType(typeof(CtQuestionHeatingOverview));
				CtQuestionHeatingDeviceCentral ctQuestionHeatingDeviceCentral = (CtQuestionHeatingDeviceCentral)ctModuleSurvey.FindQuestionByType(typeof(CtQuestionHeatingDeviceCentral));
				CtQuestionHeatingDeviceCoveringOneFloor ctQuestionHeatingDeviceCoveringOneFloor = (CtQuestionHeatingDeviceCoveringOneFloor)ctModuleSurvey.FindQuestionByType(typeof(CtQuestionHeatingDeviceCoveringOneFloor));
				CtQuestionHeatingDeviceSingleThermalHeat ctQuestionHeatingDeviceSingleThermalHeat = (CtQuestionHeatingDeviceSingleThermalHeat)ctModuleSurvey.FindQuestionByType(typeof(CtQuestionHeatingDeviceSingleThermalHeat));
                CtQuestionHeatingDeviceSingleHotWater ctQuestionHeatingDeviceSingleHotWater = (CtQuestionHeatingDeviceSingleHotWater)ctModuleSurvey.FindQuestionByType(typeof(CtQuestionHeatingDeviceSingleHotWater));
				CtQuestionHeatingDeviceSolar ctQuestionHeatingDeviceSolar = (CtQuestionHeatingDeviceSolar)ctModuleSurvey.FindQuestionByType(typeof(CtQuestionHeatingDeviceSolar));

				// A copy is taken only when the slot is null, so values already in SimulationData
				// survive a ResetTab and are replaced only after ResetSimulationData.
				simulationData.HeatingDeviceCentral = (simulationData.HeatingDeviceCentral == null ? (QuestionHeatingDeviceCentral)ctQuestionHeatingDeviceCentral.QuestionData.Clone() : simulationData.HeatingDeviceCentral);
				simulationData.HeatingDeviceCoveringOneFloor = (simulationData.HeatingDeviceCoveringOneFloor == null ? (QuestionHeatingDeviceCoveringOneFloor)ctQuestionHeatingDeviceCoveringOneFloor.QuestionData.Clone() : simulationData.HeatingDeviceCoveringOneFloor);
				simulationData.HeatingDeviceSingleThermalHeat = (simulationData.HeatingDeviceSingleThermalHeat == null ? (QuestionHeatingDeviceSingleThermalHeat)ctQuestionHeatingDeviceSingleThermalHeat.QuestionData.Clone() : simulationData.HeatingDeviceSingleThermalHeat);
				simulationData.HeatingDeviceSingleHotWater = (simulationData.HeatingDeviceSingleHotWater == null ? (QuestionHeatingDeviceSingleHotWater)ctQuestionHeatingDeviceSingleHotWater.QuestionData.Clone() : simulationData.HeatingDeviceSingleHotWater);
				simulationData.HeatingDeviceSolar = (simulationData.HeatingDeviceSolar == null ? (QuestionHeatingDeviceSolar)ctQuestionHeatingDeviceSolar.QuestionData.Clone() : simulationData.HeatingDeviceSolar);
				simulationData.HeatingOverview = (simulationData.HeatingOverview == null ? (QuestionHeatingOverview)ctQuestionHeatingOverview.QuestionData.Clone() : simulationData.HeatingOverview);

				// Entry order must match the overview row indices 0 to 3 used by GetRowByIndex;
				// solar is not a category here and gets its own controller.
				m_controllerData = new HeatingDeviceControllerData[] {
					new HeatingDeviceControllerData(simulationData.HeatingDeviceCentral.HeatingData, HeatingTypes.DeviceCentral, ctQuestionHeatingDeviceCentral.quDevice.Text, ctQuestionHeatingDeviceCentral.quDevices.Text),
					new HeatingDeviceControllerData(simulationData.HeatingDeviceCoveringOneFloor.HeatingData, HeatingTypes.DeviceCoveringOneFloor, ctQuestionHeatingDeviceCoveringOneFloor.quDevice.Text, ctQuestionHeatingDeviceCoveringOneFloor.quDevices.Text),
					new HeatingDeviceControllerData(simulationData.HeatingDeviceSingleThermalHeat.HeatingData, HeatingTypes.DeviceSingleThermalHeat, ctQuestionHeatingDeviceSingleThermalHeat.quDevice.Text, ctQuestionHeatingDeviceSingleThermalHeat.quDevices.Text),
					new HeatingDeviceControllerData(simulationData.HeatingDeviceSingleHotWater.HeatingData, HeatingTypes.DeviceSingleHotWater, ctQuestionHeatingDeviceSingleHotWater.quDevice.Text, ctQuestionHeatingDeviceSingleHotWater.quDevices.Text)
				};

				// GetHeatingDataLists reads m_controllerData, so this must follow the array
				// assignment above.
				HeatingOverviewControl = new CtControllerHeatingOverview(simulationData.HeatingOverview, GetHeatingDataLists(), false);
				HeatingOverviewControl.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(HeatingOverviewControl_PropertyChanged);
                // Builds the device controllers right after the overview, so that the overview
                // stays first in the panel.
                CreateHeatingDeviceControllers();

				SetSimulationDataUseTypes(new SimulationDataUseTypes[] { SimulationDataUseTypes.HeatingOnlyAll, SimulationDataUseTypes.All });
			}

			// Runs on every initialization once controllers exist, not only right after building
			// them.
			if (m_controllerData.Length > 0 && CtModuleSimulation.FmMain.ctModuleSurvey.IsSurveyComplete)
			{
				CtModuleSimulation.SimulationData.ProductHeatingData = ProductHeating.SetClonedProductHeatingData(CtModuleSimulation.SimulationData.ProductHeatingData);

				CertificateData = Kernel.calculate(CtModuleSimulation.FmMain.ctModuleSurvey.SurveyData, CtModuleSimulation.FmMain.ctModuleCertificate.AdaptionData);

				CertificateData = Calculate();
			}
		}

        /// <summary>
        /// Clears the whole panel, including the overview and solar controls, and empties
        /// m_controllerData so the next InitializeTab rebuilds. SimulationData is left untouched.
        /// </summary>
        public override void ResetTab()
        {
            base.ResetTab();

            foreach (UserControl enhancement in HeatingDeviceControls)
            {
                stEnhancementControls.Children.Remove(enhancement);
            }

            stEnhancementControls.Children.Clear();
            HeatingDeviceControls.Clear();
            m_controllerData = new HeatingDeviceControllerData[0];
        }

        public override string[] GetSimulationViewLabels()
        {
			// Expects the tab header to be a Border whose ToolTip is a string; the cast throws
			// otherwise. The second label is null.
			return new string[] { (string)((Border)CtModuleSimulation.tiTabHeating.Header).ToolTip, null };
        }

		public override void ResetSimulationData()
		{
			// Nulling these makes the next build take fresh copies from the survey questions.
			CtModuleSimulation.SimulationData.HeatingDeviceCentral = null;
			CtModuleSimulation.SimulationData.HeatingDeviceCoveringOneFloor = null;
			CtModuleSimulation.SimulationData.HeatingDeviceSingleThermalHeat = null;
			CtModuleSimulation.SimulationData.HeatingDeviceSingleHotWater = null;
			CtModuleSimulation.SimulationData.HeatingDeviceSolar = null;
			CtModuleSimulation.SimulationData.HeatingOverview = null;
		}

		public override CertificateData Calculate()
		{
			// Recalculates from the survey, the certificate adaption data and the simulation data,
			// using this tab's HeatingOnlyAll use type.
			return Kernel.calculate(CtModuleSimulation.FmMain.ctModuleSurvey.SurveyData, CtModuleSimulation.FmMain.ctModuleCertificate.AdaptionData, 
				CtModuleSimulation.SimulationData, GetSimulationDataUseType(SimulationDataUseTypes.HeatingOnlyAll));
		}

		public void ExpandControllers(bool isExanded)
		{
			// The null checks allow calls before the controllers are built; the solar controller
			// exists only when solar is supported.
			if (HeatingOverviewControl != null)
			{
				HeatingOverviewControl.IsExpanded = isExanded;
			}

			if (HeatingDeviceSolarControl != null)
			{
				HeatingDeviceSolarControl.IsExpanded = isExanded;
			}

			foreach (CtControllerAbstractHeating device in HeatingDeviceControls)
			{
				if (device != null)
				{
					device.IsExpanded = isExanded;
				}
			}
		}

		public string GetHeatingDevices()
		{
			string heatingDevices = "";

			// Joins each device controller's own summary with ", ", e.g. "A, B" and "C" give "A,
			// B, C"; with no controllers it is "".
			foreach (CtControllerHeatingDevice device in HeatingDeviceControls)
			{
				heatingDevices += (String.IsNullOrEmpty(heatingDevices) ? "" : ", ") + device.GetDevicesOverviewList();
			}

			return heatingDevices;
		}

		public string GetSolarDevice()
		{
            // Requires SimulationData.HeatingOverview to be set, and the overview controller to
            // exist whenever either flag is true.
            bool isSolarSupportedThermalHeat = CtModuleSimulation.SimulationData.HeatingOverview.GetIsSolarSupportedThermalHeat();
            bool isSolarSupportedHotWater = CtModuleSimulation.SimulationData.HeatingOverview.GetIsSolarSupportedHotWater();
            string devices = ((HeatingDeviceSolarControl != null) ? HeatingDeviceSolarControl.GetDevicesOverviewList() : "");
            // The solar device summary, the hot water text and the thermal heat text are appended
            // in that order, with no separator.
            return devices + (isSolarSupportedHotWater ? HeatingOverviewControl.rsSolarSupportHotWater.Text : "")
                                 + (isSolarSupportedThermalHeat ? HeatingOverviewControl.rsSolarSupportThermalHeat.Text : "");
		}

		public override void SetTabSpecificLabels(CertificateData certificateData)
		{
			// The optimal collector area is shown only when a solar controller exists and the
			// certificate came from a simulation run.
			if (HeatingDeviceSolarControl != null && certificateData.IsSimulationUsed)
			{
				HeatingDeviceSolarControl.SetCollectorAreaOptimal(certificateData.CurCollectorAreaOptimal);
			}
		}

        private List<HeatingData>[] GetHeatingDataLists()
        {
            List<HeatingData>[] heatingData = new List<HeatingData>[m_controllerData.Length];

            for (int i = 0; i < m_controllerData.Length; i++)
            {
                // Index i matches m_controllerData, and each slot holds the category's own list
                // reference, not a copy.
                heatingData[i] = m_controllerData[i].heatingData;
            }

            return heatingData;
        }

        /// <summary>
        /// Rebuilds the device and solar controllers from the current overview row counts; also
        /// called on every overview change.
        /// </summary>
        private void CreateHeatingDeviceControllers()
        {
			SimulationData simulationData = CtModuleSimulation.SimulationData;
			CtModuleSimulation.SimulationData.ProductHeatingData = ProductHeating.SetClonedProductHeatingData(CtModuleSimulation.SimulationData.ProductHeatingData);

			// Clearing and re-adding the overview keeps it first, ahead of the device and solar
			// controllers added below.
			stEnhancementControls.Children.Clear();
			stEnhancementControls.Children.Add(HeatingOverviewControl);

            // The old controllers and their question data are unsubscribed before being dropped,
            // so they no longer raise changes.
            foreach (CtControllerHeatingDevice device in HeatingDeviceControls)
            {
				device.QuestionData.UnsubscribeEvents();
                device.UnsubscribeEvents();
            }

			HeatingDeviceControls.Clear();

            for (int i = 0; i < m_controllerData.Length; i++)
            {
				// Row i pairs with m_controllerData[i]; a category with count 0 gets no
				// controller.
				QuestionHeatingOverviewRowData heatingOverviewRowData = simulationData.HeatingOverview.GetRowByIndex(i);

				if (heatingOverviewRowData.count > 0)
				{
					CtControllerHeatingDevice controllerControl = new CtControllerHeatingDevice(heatingOverviewRowData, m_controllerData[i], false);
					controllerControl.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(controllerHeatingDevice_PropertyChanged);
					HeatingDeviceControls.Add(controllerControl);
					stEnhancementControls.Children.Add(controllerControl);
				}
			}
			
			if (simulationData.HeatingOverview.GetIsSolarSupported())
			{
				// The setter unsubscribes any previous solar control and appends the new one after
				// the device controllers.
				HeatingDeviceSolarControl = new CtControllerHeatingDeviceSolar(simulationData.HeatingDeviceSolar, false);
				HeatingDeviceSolarControl.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(controllerHeatingDevice_PropertyChanged);
			}
		}

		private void controllerHeatingDevice_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Costs are always taken from the overview controller, whichever controller raised the
			// change.
			CtModuleSimulation.SimulationData.CostsHeating = HeatingOverviewControl.CostsHeating;
			CtModuleSimulation.SimulationData.CostsSolar = HeatingOverviewControl.CostsSolar;
			CertificateData = Calculate();
		}

		void HeatingOverviewControl_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
            CtModuleSimulation.SimulationData.CostsHeating = HeatingOverviewControl.CostsHeating;
            CtModuleSimulation.SimulationData.CostsSolar = HeatingOverviewControl.CostsSolar;

			// Row counts may have changed which categories need controllers, so those are rebuilt
			// before recalculating.
			CreateHeatingDeviceControllers();
			CertificateData = Calculate();
		}

		#endregion

		#region Properties

        public CtControllerHeatingOverview HeatingOverviewControl
        {
			get
			{
				return m_heatingOverviewControl;
			}
			// Replacing the control unsubscribes the previous one's events, and the new value is
			// appended to stEnhancementControls.
			set
			{
				if (m_heatingOverviewControl != null)
				{
					m_heatingOverviewControl.UnsubscribeEvents();
				}
				
				m_heatingOverviewControl = value;
				stEnhancementControls.Children.Add(m_heatingOverviewControl);
			}
        }

		public CtControllerHeatingDeviceSolar HeatingDeviceSolarControl
		{
			get
			{
				return m_heatingDeviceSolarControl;
			}
			// Same pattern as the overview setter: unsubscribe the old solar control, then append
			// the new one to the panel.
			set
			{
				if (m_heatingDeviceSolarControl != null)
				{
					m_heatingDeviceSolarControl.UnsubscribeEvents();
				}

				m_heatingDeviceSolarControl = value;
				stEnhancementControls.Children.Add(m_heatingDeviceSolarControl);
			}
		}

		public List<CtControllerHeatingDevice> HeatingDeviceControls
		{
			get
			{
				return m_heatingDeviceControls;
			}
			set
			{
				m_heatingDeviceControls = value;
			}
		}

		#endregion
	}
	#region Heating controller data

    /// <summary>
    /// Bundles one category's heating data list, heating type, and singular and plural labels taken
    /// from its survey question texts.
    /// </summary>
    public class HeatingDeviceControllerData
    {
        public List<HeatingData> heatingData = new List<HeatingData>();
        public HeatingTypes heatingType = HeatingTypes.None;
        public string deviceDescription = "";
        public string devicesDescription = "";

        public HeatingDeviceControllerData(List<HeatingData> heatingData, HeatingTypes heatingType, string deviceDescription, string devicesDescription)
        {
            this.heatingData = heatingData;
            this.heatingType = heatingType;
            this.deviceDescription = deviceDescription;
            this.devicesDescription = devicesDescription;
        }
    }

	#endregion
}
