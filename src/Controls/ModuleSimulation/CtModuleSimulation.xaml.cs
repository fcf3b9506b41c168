/*
 * Hosts five enhancement tabs and keeps them in step with one another. InitializeModule stores the
 * main form and registers the tabs on its first call only. On that first call it also subscribes
 * to each tab's change event so that an edit in one tab makes every other tab recalculate, and the
 * control then raises "SimulationHasChanged". On every call it re-initializes each tab and shows
 * or collapses the matching TabItem according to the tab's IsDisabled flag. ResetModule and
 * ResetSimulationData do nothing until InitializeModule has stored the main form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using Prideno.Source.Forms;
using Prideno.Source.Utility;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleSimulation {
    public partial class CtModuleSimulation : UserControl {
        #region private fields
        /// <summary>
        /// Order matters: the k-th tab is paired by index with the k-th entry of the tabItems array
        /// in InitializeModule.
        /// </summary>
        private List<CtAbstractTab> m_enhancementTabs = new List<CtAbstractTab>();

        /// <summary>
        /// Starts true; both reset methods set it to false.
        /// </summary>
        private bool m_isSurveyChanged = true;
        private bool m_isSimulationComplete;
        private bool m_isSimulationInitialized;
        private SimulationData m_simulationData;
        private FmMain m_fmMain;
        #endregion
        #region constructor
        public CtModuleSimulation() {
            InitializeComponent();
        }
        #endregion
        #region methods
        /// <summary>
        /// Initialize the simulation module
        /// </summary>
        /// <param name="fmMain"></param>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void InitializeModule(FmMain fmMain) {
            LogX.LogBegAction("Initialize module: simluation");

            try {
                // Held false while tabs initialize; the finally block sets it back to true even if
                // a tab throws.
                IsSimulationInitialized = false;
                m_fmMain = fmMain;

                //init visibility of tabs before intialize all tabs
                TabItem[] tabItems = {tiTabInsulationWall,tiTabInsulationRoof,tiTabInsulationBasement,tiTabWindow,tiTabHeating};
                // Tabs are added and handlers subscribed only when the list is empty, so later
                // calls from ResetModule neither duplicate tabs nor stack extra handlers.
                if(EnhancementTabs.Count < 1) {
                    EnhancementTabs.Add(ctTabInsulationWall);
                    EnhancementTabs.Add(ctTabInsulationRoof);
                    EnhancementTabs.Add(ctTabInsulationBasement);
                    EnhancementTabs.Add(ctTabWindow);
                    EnhancementTabs.Add(ctTabHeating);
                    int enhancementTabCounter = 0;
                    foreach(var enhancementTab in EnhancementTabs) {
                        enhancementTab.InitializeTab(this);
                        // The counter runs from 0 to 4, pairing each of the five tabs with its
                        // TabItem.
                        tabItems[enhancementTabCounter++].Visibility = enhancementTab.IsDisabled
                                                                           ? System.Windows.Visibility.Collapsed
                                                                           : System.Windows.Visibility.Visible;
                        // When any tab changes, every other tab calls Calculate and stores the
                        // result through SetCertificateDataNoTrigger; the changed tab itself is
                        // skipped.
                        enhancementTab.PropertyChanged += (sender, e) => {
                            var changedTab = (CtAbstractTab)sender;
                            foreach(var enhancementTab1 in EnhancementTabs) {
                                if(enhancementTab1 != changedTab) {
                                    enhancementTab1.SetCertificateDataNoTrigger(enhancementTab1.Calculate());
                                }
                            }
                            OnPropertyChanged("SimulationHasChanged");
                        };
                    }
                }

                // Runs on every call, including the first, so a call after a reset re-initializes
                // the existing tabs and refreshes their visibility.
                var enhancementTabCounter2 = 0;
                foreach(var enhancementTab in EnhancementTabs) {
                    enhancementTab.InitializeTab(this);
                    tabItems[enhancementTabCounter2++].Visibility = enhancementTab.IsDisabled
                                                                        ? System.Windows.Visibility.Collapsed
                                                                        : System.Windows.Visibility.Visible;
                }
            } finally {
                IsSimulationInitialized = true;
                LogX.LogEndAction("Initialize module: simluation");
            }
        }
        /// <summary>
        /// complete module reset
        /// reset simulationdata and GUI and init again.
        /// </summary>
        public void ResetModule() {
            // Before the first InitializeModule there is no main form, so a reset is ignored.
            if(m_fmMain == null) {
                return;
            }
            IsSurveyChanged = false;
            foreach(var enhancementTab in EnhancementTabs) {
                enhancementTab.ResetTab();
            }
            // The tab list is already filled here, so this call only re-initializes the tabs and
            // updates their visibility.
            InitializeModule(m_fmMain);
        }
        /// <summary>
        /// only reset simulation data
        /// tabs have to be intialized again
        /// </summary>
        public void ResetSimulationData() {
            // Unlike ResetModule, this leaves the tabs uninitialized; the caller must initialize
            // them again.
            if(m_fmMain == null) {
                return;
            }
            IsSurveyChanged = false;
            foreach(var enhancementTab in EnhancementTabs) {
                enhancementTab.ResetSimulationData();
            }
        }
        #endregion
        #region events
        // Declare the event
        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged(string name) {
            // The handler is copied to a local first, so an unsubscribe between the null check and
            // the call cannot leave a null delegate.
            PropertyChangedEventHandler handler = PropertyChanged;
            if(handler != null) {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
        #region getter/setter

        public List<CtAbstractTab> EnhancementTabs {
            get { return m_enhancementTabs; }
            set { m_enhancementTabs = value; }
        }

        public bool IsSurveyChanged {
            get { return m_isSurveyChanged; }
            set { m_isSurveyChanged = value; }
        }
        public bool IsSimulationComplete {
            get {
                // True as soon as any one tab reports completion, false if none does or the list
                // is empty; the result is also cached in the field without raising the event.
                foreach(var enhancementTab in EnhancementTabs) {
                    if(enhancementTab.IsSimulationComplete) {
                        return m_isSimulationComplete = true;
                    }
                }
                return m_isSimulationComplete = false;
            }
            private set {
                m_isSimulationComplete = value;
                OnPropertyChanged("IsSimulationComplete");
            }
        }

        public bool IsSimulationInitialized {
            get { return m_isSimulationInitialized; }
            set { m_isSimulationInitialized = value; }
        }

        public SimulationData SimulationData {
            get {
                // Created on first read, so the getter never returns null unless null was assigned
                // and nothing has read it since.
                if(m_simulationData == null) {
                    m_simulationData = new SimulationData();
                }
                return m_simulationData;
            }
            set {
                m_simulationData = value;
                OnPropertyChanged("SimulationData");
            }
        }

        public FmMain FmMain {
            // Null until InitializeModule has been called.
            get { return m_fmMain; }
        }
        #endregion
    }
}
