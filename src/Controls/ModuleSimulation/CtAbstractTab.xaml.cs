/*
 * Base WPF control for a simulation tab that keeps a baseline of current energy figures and shows
 * them on the embedded energy meter next to the reference and simulated values from a
 * CertificateData. A recompute is triggered when the meter raises PropertyChanged or when a
 * simulation-view border is clicked. It calls the virtual Calculate and assigns the result to
 * CertificateData. That assignment stores it, updates the completion flag, redraws the meter
 * through SetLabels and then raises this control's PropertyChanged. Derived tabs supply the
 * calculation, reset and label hooks, and InitializeTab must run before any recompute can happen.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Prideno.Source;
using Prideno.Source.Controls;
using Prideno.Source.Controls.ModuleCertificate;
using Prideno.Source.Controls.ModuleCommon.EnergyMeter;
using Prideno.Source.Controls.ModuleCommon.EnergyScale;
using Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel;
using Prideno.Source.Controls.ModuleSimulation;
using Prideno.Source.Forms;
using static Prideno.Source.Forms.MessageBoxText;

namespace Prideno.Source.Controls.ModuleSimulation
{
    /// <summary>
    /// Interaction logic for CtAbstractTab.xaml
    /// </summary>
    public abstract partial class CtAbstractTab: UserControl
    {
        #region --------------------------PublicProperties--------------------------

        /// <summary>
        /// Each tab owns its own kernel instance, exposed read-only through Kernel.
        /// </summary>
        private SimpleKernel m_kernel = new SimpleKernel();
        

        private CtModuleSimulation m_ctModuleSimulation;
        /// <summary>
        /// Assigned only in InitializeTab and null before it, which is why the reset and view
        /// handlers check it before acting.
        /// </summary>
        public CtModuleSimulation CtModuleSimulation
        {
            get { return m_ctModuleSimulation; }
        }
        
        private bool m_isSimulationDisabled;
        /// <summary>
        /// When true, DisableControls turns off every enhancement control of the tab.
        /// </summary>
        public bool IsSimulationDisabled
        {
            get { return m_isSimulationDisabled; }
            set { m_isSimulationDisabled = value; }
        }

        private bool m_isSimulationComplete;
        /// <summary>
        /// True when a simulation-based certificate's primary demand differs from the stored
        /// baseline primary demand. It is recomputed in SetCertificateDataNoTrigger and SetLabels.
        /// </summary>
        public bool IsSimulationComplete
        {
            get { return m_isSimulationComplete; }
            protected set { m_isSimulationComplete = value; }
        }

        private bool m_isDisabled;
        public bool IsDisabled
        {
            get { return m_isDisabled; }
            protected set { m_isDisabled = value; }
        }

        private CertificateData m_certificateData;
        /// <summary>
        /// The getter lazily creates an empty CertificateData, so readers never see null. The
        /// setter delegates to SetCertificateDataNoTrigger and then notifies listeners.
        /// </summary>
        public CertificateData CertificateData
        {
            get 
            {
                if (m_certificateData == null)
                {
                    m_certificateData = new CertificateData();
                }
                return m_certificateData;
            }
            set
            {
                SetCertificateDataNoTrigger(value);
                OnPropertyChanged("CertificateData");
            }
        }

        /// <summary>
        /// Same effect as the setter, but no PropertyChanged is raised. Example: baseline primary
        /// 120 and simulated certificate primary 95 gives IsSimulationComplete true, while 120
        /// against 120 gives false.
        /// </summary>
        public void SetCertificateDataNoTrigger(CertificateData certificateData)
        {
            m_certificateData = certificateData;
            if (m_certificateData != null && m_certificateData.IsSimulationUsed)
            {
                // This is an exact double comparison, so any tiny difference counts as a completed
                // simulation.
                m_isSimulationComplete = !(CurEnergyDemandPrimary == m_certificateData.CurEnergyDemandPrimary);
            }
            SetLabels();
        }

        private double m_curEnergyDemandTotal;
        /// <summary>
        /// The total energy demand.
        /// </summary>
        public double CurEnergyDemandTotal
        {
            get { return m_curEnergyDemandTotal; }
            set { m_curEnergyDemandTotal = value; }
        }

        private double m_curEnergyDemandPrimary;
        /// <summary>
        /// The primary energy demand.
        /// </summary>
        public double CurEnergyDemandPrimary
        {
            get { return m_curEnergyDemandPrimary; }
            set { m_curEnergyDemandPrimary = value; }
        }

        private double m_curHullThermal;
        /// <summary>
        /// The hull thermal energy demand.
        /// </summary>
        public double CurHullThermal
        {
            get { return m_curHullThermal; }
            set { m_curHullThermal = value; }
        }

        private double m_curRequiredHeatingPower;
        /// <summary>
        /// The required heating power.
        /// </summary>
        public double CurRequiredHeatingPower
        {
            get { return m_curRequiredHeatingPower; }
            set { m_curRequiredHeatingPower = value; }
        }

        private double m_curCO2Emission;
        /// <summary>
        /// The CO2 emission.
        /// </summary>
        public double CurCO2Emission
        {
            get { return m_curCO2Emission; }
            set { m_curCO2Emission = value; }
        }

        private double m_curEnergyCosts;
        /// <summary>
        /// The energy costs.
        /// </summary>
        public double CurEnergyCosts
        {
            get { return m_curEnergyCosts; }
            set { m_curEnergyCosts = value; }
        }

        private PaybackCosts m_curPaybackCosts = new PaybackCosts();
        /// <summary>
        /// The current payback costs.
        /// </summary>
        public PaybackCosts CurPaybackCosts
        {
            get { return m_curPaybackCosts; }
            // Incoming optimized cost data is discarded and the previous baseline is kept, so a
            // simulation result cannot replace the current-state payback costs.
            set { m_curPaybackCosts = value.IsOptimizedCostData() ? m_curPaybackCosts : value; }
        }

        private EnergyBalanceData m_curEnergyBalanceData = new EnergyBalanceData();
        /// <summary>
        /// The current energy balance data
        /// </summary>
        public EnergyBalanceData CurEnergyBalanceData
        {
            get { return m_curEnergyBalanceData; }
            // Same rule as CurPaybackCosts: optimized balance data leaves the stored baseline
            // unchanged.
            set { m_curEnergyBalanceData = value.isOptimized ? m_curEnergyBalanceData : value; }
        }

        private DewPointData m_curDewPointData = new DewPointData();
        /// <summary>
        /// The current dewpoint data
        /// </summary>
        public DewPointData CurDewPointData
        {
            get { return m_curDewPointData; }
            set { m_curDewPointData = value; }
        }
        #endregion

        #region --------------------------PublicMethodes--------------------------
        public SimpleKernel Kernel
        {
            get { return m_kernel; }
        }

        /// <summary>
        /// Any change reported by the meter triggers a recompute. Assigning the result through the
        /// CertificateData setter redraws the meter and re-raises this control's PropertyChanged.
        /// </summary>
        public CtAbstractTab()
        {
            InitializeComponent();
            
            ctEnergyMeter.PropertyChanged += (sender, e) =>
                                            {
                                                CertificateData = Calculate();
                                            };
        }

        /// <summary>
        /// Stores the owning module and hands its payback data to the meter's characteristics view.
        /// Overrides are expected to add tab-specific setup.
        /// </summary>
        public virtual void InitializeTab(CtModuleSimulation moduleSimulation)
        {
            m_ctModuleSimulation = moduleSimulation;
            ctEnergyMeter.ctEnergyCharacteristics.PaybackData = moduleSimulation.SimulationData.PaybackData;
        }

        /// <summary>
        /// Resets all control variables.
        /// </summary>
        public virtual void ResetTab()
        {
            // With m_isInitial set, SetLabels ignores simulation-based certificates until a
            // non-simulation certificate has seeded the baseline again.
            m_isInitial = true;
            m_curEnergyDemandTotal = 0;
            m_curEnergyDemandPrimary = 0;
            m_curHullThermal = 0;
            m_curCO2Emission = 0;
            m_curEnergyCosts = 0;
            m_curPaybackCosts = new PaybackCosts();
            m_curEnergyBalanceData = new EnergyBalanceData();
            m_curDewPointData = new DewPointData();
        }

        /// <summary>
        /// Resets the tab specific data section of the simulation data.
        /// </summary>
        public virtual void ResetSimulationData()
        {
        }
        
        /// <summary>
        /// Sets all labels to those values from the CertificateData.
        /// </summary>
        public virtual void SetLabels()
        {
            // Reads the field directly rather than the lazy getter, so the certificate most
            // recently stored is what gets displayed.
            CertificateData certificateData = m_certificateData;

            // While the baseline is unset, a simulation result causes no redraw at all, not even
            // of the tab-specific labels.
            if (m_isInitial && certificateData.IsSimulationUsed == true)
            {
                return;
            }
            else
            {
                // A non-simulation certificate represents the current building state: its values
                // become the baseline and the initial flag is cleared. The payback and balance
                // setters may still keep older values if the incoming data is marked optimized.
                if (certificateData.IsSimulationUsed == false)
                {
                    m_isInitial = false;
                    CurEnergyDemandTotal = certificateData.CurEnergyDemandTotal;
                    CurEnergyDemandPrimary = certificateData.CurEnergyDemandPrimary;
                    CurHullThermal = certificateData.CurHullThermal;
                    CurRequiredHeatingPower = certificateData.CurRequiredHeatingPower;
                    CurCO2Emission = certificateData.CurCO2Emission;
                    CurEnergyCosts = certificateData.CurEnergyCosts;
                    CurPaybackCosts = certificateData.CurPaybackCosts;
                    CurEnergyBalanceData = certificateData.CurEnergyBalanceData;
                    CurDewPointData = certificateData.CurDewPointData;
                }
                else
                {
                    // For a simulation result the baseline is left untouched and only the
                    // completion flag is refreshed.
                    m_isSimulationComplete = (CertificateData != null) && (CurEnergyDemandPrimary != certificateData.CurEnergyDemandPrimary);
                    
                }
            }

            // Each meter setter receives reference, baseline and certificate value. For a
            // non-simulation certificate the last two are equal, e.g. reference 200, baseline 150,
            // certificate 150 shows no simulated change.
            ctEnergyMeter.SetEnergyDemandTotal(
                certificateData.RefEnergyDemandTotal,
                m_curEnergyDemandTotal,
                certificateData.CurEnergyDemandTotal,
            CtMarkersWorker.AnimationTypes.FromLastPosition);

            ctEnergyMeter.SetEnergyDemandPrimary(
                certificateData.RefEnergyDemandPrimary,
                m_curEnergyDemandPrimary,
                certificateData.CurEnergyDemandPrimary,
            CtMarkersWorker.AnimationTypes.FromLastPosition);

            ctEnergyMeter.SetHullThermal(
                certificateData.RefHullThermal,
                m_curHullThermal, 
                certificateData.CurHullThermal);

            ctEnergyMeter.SetRequiredHeatingPower(
                certificateData.RefRequiredHeatingPower,
                m_curRequiredHeatingPower,
                certificateData.CurRequiredHeatingPower);

            ctEnergyMeter.SetEnergyBalance(
                certificateData.RefEnergyBalanceData,
                m_curEnergyBalanceData,
                certificateData.CurEnergyBalanceData);

            ctEnergyMeter.SetCO2Emission(
                certificateData.RefCO2Emission,
                m_curCO2Emission,
                certificateData.CurCO2Emission);

            // Simulation does not have a remediation cost
            double remediationCost = 0;

            // Calculate sanitation costs. -> All new inserted thermal
            ctEnergyMeter.SetRemediationCosts(
                remediationCost,
                remediationCost,
                certificateData.CurPaybackCosts.ProductionCosts);

            ctEnergyMeter.SetEnergyCosts(
                certificateData.RefEnergyCosts,
                m_curEnergyCosts,
                certificateData.CurEnergyCosts);

            // Payback years come from comparing baseline payback costs with the certificate's
            // payback costs. Reference and baseline slots are passed as zero.
            ctEnergyMeter.SetPaybackPeriod(0, 0, new PaybackCalculator(
                m_curPaybackCosts, 
                certificateData.CurPaybackCosts)
            .CalculateNumberOfYears());

            // Dewpoint
            ctEnergyMeter.SetDewPoint(
                null,
                m_curDewPointData,
                certificateData.CurDewPointData);


            // Call tab specific methods.
            SetTabSpecificLabels(certificateData);
        }

        #region -- SetTabSpecificLabels methods --

        /// <summary>
        /// Hook called last in SetLabels with the same certificate, after all shared meter values
        /// are set.
        /// </summary>
        public virtual void SetTabSpecificLabels(CertificateData certificateData)
        {
        }

        #endregion

        /// <summary>
        /// The default returns the stored certificate unchanged, so a recompute only redraws the
        /// meter and re-raises the event.
        /// </summary>
        public virtual CertificateData Calculate()
        {
            return CertificateData;
        }

        /// <summary>
        /// Element 0 is used as the tab name in the reset confirmation dialog. Overrides supply the
        /// real names in place of these placeholders.
        /// </summary>
        public virtual string[] GetSimulationViewLabels()
        {
            return new string[] { "<TabName>", "<TabName>, <TabName>, <TabName>" };
        }

        /// <summary>
        /// Disables all child controls of the enhancement stackpanel, if it exists.
        /// </summary>
        /// <returns></returns>
        protected bool DisableControls()
        {
            // Acts only when the enhancement panel exists and IsSimulationDisabled is set. Each
            // child is cast to UserControl, so every child of that panel must be one. Returns
            // whether the controls were disabled.
            bool isTabDisabled = false;
            if (stEnhancementControls != null && IsSimulationDisabled == true)
            {
                foreach (UserControl control in stEnhancementControls.Children)
                {
                    control.IsEnabled = false;
                }
                isTabDisabled = true;
            }
            return isTabDisabled;
        }

        protected SimpleKernelData GetKernelData()
        {
            // Builds kernel input from the main form's survey data and certificate adaption data.
            // It requires InitializeTab to have run, since CtModuleSimulation is null before that.
            return new TransformerSurveyToKernel().transform(CtModuleSimulation.FmMain.ctModuleSurvey.SurveyData,CtModuleSimulation.FmMain.ctModuleCertificate.AdaptionData);
        }

        protected SimulationDataUseTypes GetSimulationDataUseType(SimulationDataUseTypes tabSpecificDataUseType)
        {
            // Returns the use type stored by the last border selection, whatever argument is
            // passed.
            return m_simulationDataUseType;
        }

        protected void SetSimulationDataUseTypes(SimulationDataUseTypes[] useTypes)
        {
            // Set the first visible as default and mark as selected.
            bool isFirstsElementActive = false;
            // Borders whose Tag parses to one of useTypes are shown and the rest are collapsed.
            // The first visible border is selected by calling the click handler with null event
            // args, e.g. tags X, Y, Z with useTypes {Y, Z} selects Y. Every child must be a
            // Border.
            foreach (UIElement border in spSimulationView.Children)
            {
                (border as Border).Visibility = useTypes.Contains<SimulationDataUseTypes>(GetSimulationUseTypeFromTag(border)) ? Visibility.Visible : Visibility.Collapsed;
                if ((border as Border).Visibility == Visibility.Visible && !isFirstsElementActive)
                {
                    bdSimulationView_MouseDown(border, null);
                    isFirstsElementActive = true;
                }
            }
        }

        #endregion

        #region --------------------------PrivateProperties--------------------------
        /// <summary>
        /// Defaults to false, so before the first ResetTab simulation certificates are not held
        /// back.
        /// </summary>
        private bool m_isInitial; 
        /// <summary>
        /// Holds the enum's default value until a border is selected.
        /// </summary>
        private SimulationDataUseTypes m_simulationDataUseType;
        #endregion

        #region --------------------------PrivateMethodes--------------------------
        /// <summary>
        /// Order matters: confirmation first, then tab-specific data reset, then control reset,
        /// then reinitialization with the same module. Cancel leaves everything unchanged, and
        /// nothing happens before InitializeTab.
        /// </summary>
        private void bdResetSimulation_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (m_ctModuleSimulation != null)
            {
                // User cancel resetting. 
                if (FmMessageBox.Show(MessageBoxTexts.DialogResetSimulation, new string[] { GetSimulationViewLabels()[0] }) == MessageBoxText.MessageBoxResults.Cancel)
                {
                    return;
                }

                ResetSimulationData();
                ResetTab();
                InitializeTab(m_ctModuleSimulation);
            }
        }
        
        #endregion

        #region --------------------------PropertyChanged--------------------------
        /// <summary>
        /// Raised after CertificateData is assigned through its setter.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        // Create the OnPropertyChanged method to raise the event
        public void OnPropertyChanged(string name)
        {
            // The delegate is copied to a local first so that an unsubscribe between the null
            // check and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        #region --------------------------SimulationView event handlers--------------------------

        private void bdSimulationView_MouseEnter(object sender, MouseEventArgs e)
        {
            (sender as Border).BorderBrush = Brushes.LightSteelBlue;
        }

        private void bdSimulationView_MouseLeave(object sender, MouseEventArgs e)
        {
            // The selected border keeps its highlight when the mouse leaves it, and only other
            // borders revert to white.
            if (GetSimulationUseTypeFromTag(sender) != m_simulationDataUseType)
            {
                (sender as Border).BorderBrush = Brushes.White;
            }
        }

        private void bdSimulationView_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Exactly the clicked border is highlighted and all others are reset to white.
            foreach (UIElement border in spSimulationView.Children)
            {
                (border as Border).BorderBrush = (sender == border) ? Brushes.LightSteelBlue : Brushes.White;
            }

            m_simulationDataUseType = GetSimulationUseTypeFromTag(sender);

            if (m_ctModuleSimulation != null)
            {
                // Before InitializeTab only the selection is recorded, and no calculation runs.
                CertificateData = Calculate();
            }
        }

        private SimulationDataUseTypes GetSimulationUseTypeFromTag(object sender)
        {
            try
            {
                // The border's string Tag is parsed as a use type name. A non-Border sender, a
                // missing Tag or an unknown name all land in the catch and yield None.
                return (SimulationDataUseTypes) Enum.Parse(typeof(SimulationDataUseTypes), (sender as Border).Tag as String);
            }
            catch
            {
                return SimulationDataUseTypes.None;
            }
        }
        #endregion
    }
}
