/*
 * Builds the window tab of the simulation module. It has one window controller for each of south,
 * west, north and east, each seeded with the window type from the survey, plus a pressure test
 * control. A change on a window controller writes that direction's TCC, TEA, window type and costs
 * into the shared SimulationData, and the certificate is then recalculated with the window-only
 * use type. A pressure test change stores its flag and recalculates. When the survey is complete,
 * the stored window types are restored into the controllers. GetWindowReplacements summarizes the
 * chosen replacements as text.
 */
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleSurvey;
using System.Collections.Generic;
using Prideno.Source.Data.Catalog;

namespace Prideno.Source.Controls.ModuleSimulation
{
    class CtTabWindow : CtAbstractTab
    {
        /// <summary>
        /// Control des Hausdrucks
        /// </summary>
        private CtControllerPressureTest m_pressurePlannedControl;

        /// <summary>
        /// Control (pro Himmelsrichtung)
        /// </summary>
        private List<CtControllerWindow> m_windowControls = new List<CtControllerWindow>();

        public override void InitializeTab(CtModuleSimulation moduleSimulation)
        {
            base.InitializeTab(moduleSimulation);

            // Controllers and handlers are created only while the list is empty, that is, on first
            // use or after ResetTab.
            if (WindowControls.Count < 1)
            {
                CreateControllers();
                PressurePlannedControl = new CtControllerPressureTest();

                foreach (CtControllerWindow ctControllerWindow in WindowControls)
                {
                    stEnhancementControls.Children.Add(ctControllerWindow);
                    // Each change writes only the sender's direction into the simulation data
                    // before recalculating.
                    ctControllerWindow.PropertyChanged += (sender, e) =>
                        {
                            SetSimulationData((CtControllerWindow)sender);
                            CertificateData = Calculate();
                        };
                }

                SetSimulationDataUseTypes(new SimulationDataUseTypes[] { SimulationDataUseTypes.WindowOnly, SimulationDataUseTypes.AllInsulations, SimulationDataUseTypes.All });

                PressurePlannedControl.PropertyChanged += (sender, e) =>
                    {
                        CtModuleSimulation.SimulationData.IsPressureTestPlanned = ((CtControllerPressureTest)sender).IsPressureTestPlanned;
                        CertificateData = Calculate();
                    };
            }
            // The state is restored only when controllers exist and the survey is complete.
            if (WindowControls.Count > 0 && CtModuleSimulation.FmMain.ctModuleSurvey.IsSurveyComplete)
            {

                // Demosntrator-Vorgabe
                IntializeControlsFromSimulationData();

                // Übernahme des vorherigen Zustands
                WindowControls[0].OptWindowType = WindowControls[0].OptWindowType;

                // Applies the stored pressure test flag to the control.
                PressurePlannedControl.IsPressureTestPlanned = CtModuleSimulation.SimulationData.IsPressureTestPlanned;
            }
        }

        protected void CreateControllers()
        {
            // The survey must contain QuestionSurfacesWindow, since its window type ids are read
            // without a null check.
            QuestionSurfacesWindow questionSurfaceWindow = (QuestionSurfacesWindow)CtModuleSimulation.FmMain.ctModuleSurvey.SurveyData.FindQuestionDataByType(typeof(QuestionSurfacesWindow));
            WindowControls.Add(new CtControllerWindow(PointsOfCompass.South, questionSurfaceWindow.SurfaceWindowSouthWindowTypeId));
            WindowControls.Add(new CtControllerWindow(PointsOfCompass.West, questionSurfaceWindow.SurfaceWindowWestWindowTypeId));
            WindowControls.Add(new CtControllerWindow(PointsOfCompass.North, questionSurfaceWindow.SurfaceWindowNorthWindowTypeId));
            WindowControls.Add(new CtControllerWindow(PointsOfCompass.East, questionSurfaceWindow.SurfaceWindowEastWindowTypeId));

        }

        public override void ResetTab()
        {
            base.ResetTab();

            // The window controllers are removed, and then the panel is cleared. This also removes
            // the pressure test control, and emptying the list makes the next InitializeTab
            // rebuild everything.
            foreach (UserControl control in WindowControls)
            {
                stEnhancementControls.Children.Remove(control);
            }

            stEnhancementControls.Children.Clear();
            WindowControls.Clear();
        }

        public override string[] GetSimulationViewLabels()
        {
            return new string[] { 
                (string)((Border)CtModuleSimulation.tiTabWindow.Header).ToolTip,
                 (string)((Border)CtModuleSimulation.tiTabWindow.Header).ToolTip + ", " +
                (string)((Border)CtModuleSimulation.tiTabInsulationWall.Header).ToolTip + ", " +
                (string)((Border)CtModuleSimulation.tiTabInsulationRoof.Header).ToolTip + ", " +
                (string)((Border)CtModuleSimulation.tiTabInsulationBasement.Header).ToolTip };
        }

        /// <summary>
        /// Only the fields of the controller's own direction are written. A PointsOfCompass value
        /// outside these four cases changes nothing.
        /// </summary>
        protected void SetSimulationData(CtControllerWindow controllerWindow)
        {
            switch (controllerWindow.PointOfCompass)
            {
                case PointsOfCompass.South:
                    CtModuleSimulation.SimulationData.TccWindowSouth = controllerWindow.TccTotal;
                    CtModuleSimulation.SimulationData.TeaWindowSouth = controllerWindow.TeaTotal;
                    CtModuleSimulation.SimulationData.WindowTypeSouthId = controllerWindow.OptWindowType;
                    CtModuleSimulation.SimulationData.WindowCostsSouth = controllerWindow.Costs;
                    break;
                case PointsOfCompass.North:
                    CtModuleSimulation.SimulationData.TccWindowNorth = controllerWindow.TccTotal;
                    CtModuleSimulation.SimulationData.TeaWindowNorth = controllerWindow.TeaTotal;
                    CtModuleSimulation.SimulationData.WindowTypeNorthId = controllerWindow.OptWindowType;
                    CtModuleSimulation.SimulationData.WindowCostsNorth = controllerWindow.Costs;
                    break;
                case PointsOfCompass.West:
                    CtModuleSimulation.SimulationData.TccWindowWest = controllerWindow.TccTotal;
                    CtModuleSimulation.SimulationData.TeaWindowWest = controllerWindow.TeaTotal;
                    CtModuleSimulation.SimulationData.WindowTypeWestId = controllerWindow.OptWindowType;
                    CtModuleSimulation.SimulationData.WindowCostsWest = controllerWindow.Costs;
                    break;
                case PointsOfCompass.East:
                    CtModuleSimulation.SimulationData.TccWindowEast = controllerWindow.TccTotal;
                    CtModuleSimulation.SimulationData.TeaWindowEast = controllerWindow.TeaTotal;
                    CtModuleSimulation.SimulationData.WindowTypeEastId = controllerWindow.OptWindowType;
                    CtModuleSimulation.SimulationData.WindowCostsEast = controllerWindow.Costs;
                    break;
            }
        }

        /// <summary>
        /// Zero TCC, TEA, costs and type id for all four directions, and no planned pressure test.
        /// </summary>
        public override void ResetSimulationData()
        {
            CtModuleSimulation.SimulationData.TccWindowSouth = 0.0;
            CtModuleSimulation.SimulationData.TccWindowSouth = 0.0;
            CtModuleSimulation.SimulationData.TeaWindowSouth = 0.0;
            CtModuleSimulation.SimulationData.WindowCostsSouth = 0.0;
            CtModuleSimulation.SimulationData.WindowTypeSouthId = 0;

            CtModuleSimulation.SimulationData.TccWindowNorth = 0.0;
            CtModuleSimulation.SimulationData.TeaWindowNorth = 0.0;
            CtModuleSimulation.SimulationData.WindowCostsNorth = 0.0;
            CtModuleSimulation.SimulationData.WindowTypeNorthId = 0;

            CtModuleSimulation.SimulationData.TccWindowWest = 0.0;
            CtModuleSimulation.SimulationData.TeaWindowWest = 0.0;
            CtModuleSimulation.SimulationData.WindowCostsWest = 0.0;
            CtModuleSimulation.SimulationData.WindowTypeWestId = 0;

            CtModuleSimulation.SimulationData.TccWindowEast = 0.0;
            CtModuleSimulation.SimulationData.TeaWindowEast = 0.0;
            CtModuleSimulation.SimulationData.WindowCostsEast = 0.0;
            CtModuleSimulation.SimulationData.WindowTypeEastId = 0;
            CtModuleSimulation.SimulationData.IsPressureTestPlanned = false;
        }

        protected void IntializeControlsFromSimulationData()
        {
            // A certificate from survey and adaption data alone, without simulation data, gives
            // the starting values before the stored choices are restored.
            CertificateData = Kernel.calculate(this.CtModuleSimulation.FmMain.ctModuleSurvey.SurveyData, this.CtModuleSimulation.FmMain.ctModuleCertificate.AdaptionData);

            SimulationData simulationData = this.CtModuleSimulation.SimulationData;

            // The simulation data gets window product data cloned from the catalog before the
            // stored types are applied.
            simulationData.ProductWindowData = ProductWindow.SetClonedProductWindowData(simulationData.ProductWindowData);

            foreach (CtControllerWindow controllerWindow in WindowControls)
            {
                switch (controllerWindow.PointOfCompass)
                {
                    case PointsOfCompass.South:
                        // The stored type ids are set through SetOptWindowTypeNoTrigger rather
                        // than the OptWindowType property.
                        controllerWindow.SetOptWindowTypeNoTrigger(simulationData.WindowTypeSouthId);
                        break;
                    case PointsOfCompass.North:
                        controllerWindow.SetOptWindowTypeNoTrigger(simulationData.WindowTypeNorthId);
                        break;
                    case PointsOfCompass.West:
                        controllerWindow.SetOptWindowTypeNoTrigger(simulationData.WindowTypeWestId);
                        break;
                    case PointsOfCompass.East:
                        controllerWindow.SetOptWindowTypeNoTrigger(simulationData.WindowTypeEastId);
                        break;
                }
            }
        }

        public override ModuleCertificate.CertificateData Calculate()
        {
            // The use type is always WindowOnly here, passed through the base mapping.
            return Kernel.calculate(this.CtModuleSimulation.FmMain.ctModuleSurvey.SurveyData,
                this.CtModuleSimulation.FmMain.ctModuleCertificate.AdaptionData,
                this.CtModuleSimulation.SimulationData, GetSimulationDataUseType(SimulationDataUseTypes.WindowOnly));
        }

        /// <summary>
        /// Berechnet und gibt die Fensterersetzungen im String-Format aus
        /// </summary>
        public string GetWindowReplacements()
        {
            string output = "";
            List<string> windowDirectionList = new List<string>(); // Welche Himmelsrichtungen
            List<string> optWindowDescriptionList = new List<string>(); // Welche Optimalen Fenster Beschreibungen
            foreach (CtControllerWindow controllerWindow in WindowControls)
            {
                // A window type of 0 counts as no replacement, so that direction is skipped.
                if (controllerWindow.OptWindowType != 0)
                {
                    string optWindowDescription = controllerWindow.GetOptWindowDescription();
                    bool wasFound = false;
                    // gibt es die Beschreibung? Wenn ja dann müssen beide Strings an der Position + ", " erweitert werden.
                    for (int i = 0; i < windowDirectionList.Count && !wasFound; i++)
                    {
                        if (optWindowDescriptionList[i] == optWindowDescription)
                        {
                            windowDirectionList[i] += (string.IsNullOrEmpty(windowDirectionList[i]) ? "" : ", ") + controllerWindow.GetWindowDirection();
                            wasFound = true;
                        }
                    }

                    if (!wasFound)
                    {
                        // wenn wir die Beschreibung nicht finden konnten hinzufügen
                        windowDirectionList.Add(controllerWindow.GetWindowDirection());
                        optWindowDescriptionList.Add(controllerWindow.GetOptWindowDescription());
                    }
                }
            }

            for (int i = 0; i < windowDirectionList.Count; i++)
            {
                // Entries are joined with ", ", which is the same separator used between
                // directions within an entry.
                output += (string.IsNullOrEmpty(output) ? "" : ", ") + windowDirectionList[i] + ": " + optWindowDescriptionList[i];
            }

            return output;
        }

        #region Getter und Setter

        public List<CtControllerWindow> WindowControls
        {
            get { return m_windowControls; }
            set { m_windowControls = value; }
        }

        protected CtControllerPressureTest PressurePlannedControl
        {
            get { return m_pressurePlannedControl; }
            set
            {
                m_pressurePlannedControl = value;
                // Each assignment also adds the control to the panel, so it is assigned once per
                // build.
                stEnhancementControls.Children.Add(m_pressurePlannedControl);
            }
        }
        #endregion //Getter und Setter
    }
}
