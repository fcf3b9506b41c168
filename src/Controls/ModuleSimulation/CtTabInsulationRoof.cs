/*
 * Drives the roof insulation tab of the simulation. SetControllers asks the survey module whether
 * the flat roof, the pitched roof or the top floor slab is insulated. It records that choice and
 * picks the product filter, display name and the reference and optimum Tcc values for the total
 * controller. Flat and pitched roofs share one set of SimulationData roof fields, while the top
 * slab has its own set. The recorded choice decides which set is written and restored, and which
 * kernel value is the upper limit for a restored total.
 */
using Utility = Prideno.Source.Utility;
using Controls = Prideno.Source.Controls;
using Kernels = Prideno.Source.Controls.ModuleCommon.Kernel;
using ModSurvey = Prideno.Source.Controls.ModuleSurvey;

namespace Prideno.Source.Controls.ModuleSimulation
{
    class CtTabInsulationRoof:CtAbstractTabInsulation
    {
        /// <summary>
        /// Recorded by SetControllers and read by GetCurrTccTotalMax and every switch below, so
        /// SetControllers must run first. It stays None until then.
        /// </summary>
        private ModSurvey.RoofInsulationReferenceTypes m_insulationReference = ModSurvey.RoofInsulationReferenceTypes.None;

        #region Controller management
        protected override void SetControllers()
        {
            string productName = "";
            // Unlike the basement tab, each roof reference has its own product filter. PitchedRoof
            // is kept only for None.
            ProductInsulationTypes productFilter = ProductInsulationTypes.PitchedRoof;
            // The assignment inside the switch both stores the reference and selects the case.
            switch (this.m_insulationReference = this.CtModuleSimulation.FmMain.ctModuleSurvey.GetRoofInsulationReference())
            {
                case ModSurvey.RoofInsulationReferenceTypes.FlatRoof:
                    productFilter = ProductInsulationTypes.FlatRoof;
                    productName = this.rsInsulationFlatRoof.Text;
                    this.TccTotalControl = new CtControllerTccTotal(productName, Kernels.SimpleKernel.ReferenceConstants.tccOptRoofFlat, Kernels.SimpleKernel.ReferenceConstants.tccRefRoofFlat);
                    break;
                case ModSurvey.RoofInsulationReferenceTypes.PitchedRoof:
                    productFilter = ProductInsulationTypes.PitchedRoof;
                    productName = this.rsInsulationPitchedRoof.Text;
                    this.TccTotalControl = new CtControllerTccTotal(productName, Kernels.SimpleKernel.ReferenceConstants.tccOptRoofPitched, Kernels.SimpleKernel.ReferenceConstants.tccRefRoofPitched);
                    break;
                case ModSurvey.RoofInsulationReferenceTypes.FloorSlabTop:
                    productFilter = ProductInsulationTypes.FloorSlabTop;
                    productName = this.rsInsulationSlabTop.Text;
                    this.TccTotalControl = new CtControllerTccTotal(productName, Kernels.SimpleKernel.ReferenceConstants.tccOptSlabTop, Kernels.SimpleKernel.ReferenceConstants.tccRefSlabTop);
                    break;
                // Covers None: the product name stays "" and the pitched-roof constants are used.
                default:
                    this.TccTotalControl = new CtControllerTccTotal(productName, Kernels.SimpleKernel.ReferenceConstants.tccOptRoofPitched, Kernels.SimpleKernel.ReferenceConstants.tccRefRoofPitched);
                    break;
            }
            this.CreateControllers(productFilter);
            // specify the contexts where the simulation data added must be added - needed if more than one rendering module is available
            this.SetSimulationDataUseTypes(new SimulationDataUseTypes[]{
                SimulationDataUseTypes.RoofOnly, 
                SimulationDataUseTypes.AllInsulations,
                SimulationDataUseTypes.All});
        }
        /// <summary>
        /// The top slab uses the kernel's slab-top value. Flat roof, pitched roof and None all use
        /// the roof value.
        /// </summary>
        protected override double GetCurrTccTotalMax() 
        {
            switch (this.m_insulationReference)
            {
                case ModSurvey.RoofInsulationReferenceTypes.FloorSlabTop:
                    return this.GetKernelData().tccCurSlabTop;
                default:
                    return this.GetKernelData().tccCurRoof;
            } 
        }
        #endregion Controller overrides

        #region CtAbstractTabInsulation overrides
        /// <summary>
        /// Tells the base class that this tab's own simulation data belongs to the RoofOnly
        /// context.
        /// </summary>
        protected override SimulationDataUseTypes GetSimulationDataUse()
        {
            return SimulationDataUseTypes.RoofOnly;
        }
        /// <summary>
        /// Returns two labels. The first is the roof tab's tooltip alone. The second joins the
        /// roof, wall, basement and window tooltips with ", ". Each tab header must be a Border
        /// whose ToolTip is a string, or a cast throws.
        /// </summary>
        public override string[] GetSimulationViewLabels()
        {
            return new string[] { (string)((System.Windows.Controls.Border)this.CtModuleSimulation.tiTabInsulationRoof.Header).ToolTip, 
                (string)((System.Windows.Controls.Border)this.CtModuleSimulation.tiTabInsulationRoof.Header).ToolTip + ", " + (string)((System.Windows.Controls.Border)this.CtModuleSimulation.tiTabInsulationWall.Header).ToolTip + ", " + (string)((System.Windows.Controls.Border)this.CtModuleSimulation.tiTabInsulationBasement.Header).ToolTip + ", " + (string)((System.Windows.Controls.Border)this.CtModuleSimulation.tiTabWindow.Header).ToolTip};
        }
        /// <summary>
        /// Flat and pitched roofs write the same roof fields; with the reference None, no field is
        /// written.
        /// </summary>
        protected override void SetSimulationData(double tccTotal, double tccInsulation, double width, double costs, int selectedControlIndex)
        {
            switch (this.m_insulationReference)
            {
                case ModSurvey.RoofInsulationReferenceTypes.FloorSlabTop:
                    this.CtModuleSimulation.SimulationData.TccSlabTopTotal = tccTotal;
                    this.CtModuleSimulation.SimulationData.TccInsulationSlabTopOnly = tccInsulation;
                    this.CtModuleSimulation.SimulationData.CostsInsulationSlabTop = costs;
                    this.CtModuleSimulation.SimulationData.ThicknessInsulationSlabTop = width;
                    this.CtModuleSimulation.SimulationData.SelectedInsulationSlabTop = selectedControlIndex;
                    break;
                case ModSurvey.RoofInsulationReferenceTypes.PitchedRoof:
                case ModSurvey.RoofInsulationReferenceTypes.FlatRoof:
                    this.CtModuleSimulation.SimulationData.TccRoofTotal = tccTotal;
                    this.CtModuleSimulation.SimulationData.TccInsulationRoofOnly = tccInsulation;
                    this.CtModuleSimulation.SimulationData.CostsInsulationRoof = costs;
                    this.CtModuleSimulation.SimulationData.ThicknessInsulationRoof = width;
                    this.CtModuleSimulation.SimulationData.SelectedInsulationRoof = selectedControlIndex;
                    break;
            }
        }
        /// <summary>
        /// Both totals are set from GetCurrTccTotalMax, which depends on the active reference. For
        /// example, with FloorSlabTop active, TccRoofTotal also receives the kernel's slab-top
        /// value. Costs, thickness, the insulation-only Tcc and the selection go to 0.
        /// </summary>
        public override void ResetSimulationData()
        {
            this.GetKernelData();
            this.CtModuleSimulation.SimulationData.TccSlabTopTotal = this.GetCurrTccTotalMax();
            this.CtModuleSimulation.SimulationData.CostsInsulationSlabTop = 0;
            this.CtModuleSimulation.SimulationData.SelectedInsulationSlabTop = 0;
            this.CtModuleSimulation.SimulationData.TccInsulationSlabTopOnly = 0;
            this.CtModuleSimulation.SimulationData.ThicknessInsulationSlabTop = 0;
            this.CtModuleSimulation.SimulationData.TccRoofTotal = this.GetCurrTccTotalMax();
            this.CtModuleSimulation.SimulationData.CostsInsulationRoof = 0;
            this.CtModuleSimulation.SimulationData.SelectedInsulationRoof = 0;
            this.CtModuleSimulation.SimulationData.TccInsulationRoofOnly = 0;
            this.CtModuleSimulation.SimulationData.ThicknessInsulationRoof = 0;
        }
        /// <summary>
        /// Restores the stored selection for the active reference; with None nothing is restored.
        /// The stored index must be valid for InsulationControls.
        /// </summary>
        protected override void IntializeControlsFromSimulationData()
        {
            int selectedControlIndex;
            switch (this.m_insulationReference)
            {
                case ModSurvey.RoofInsulationReferenceTypes.FloorSlabTop:
                    selectedControlIndex = this.CtModuleSimulation.SimulationData.SelectedInsulationSlabTop;
                    // Zero, negative or over-maximum stored totals fall back to the current
                    // maximum. For example, a maximum of 1.1 turns a stored 0 into 1.1, while a
                    // stored 0.3 stays 0.3.
                    this.InsulationControls[selectedControlIndex].TccTotal = (this.CtModuleSimulation.SimulationData.TccSlabTopTotal <= 0 || this.CtModuleSimulation.SimulationData.TccSlabTopTotal > this.GetCurrTccTotalMax()) ? this.GetCurrTccTotalMax() : this.CtModuleSimulation.SimulationData.TccSlabTopTotal;
                    this.InsulationControls[selectedControlIndex].IsSelected = true;
                    this.InsulationControls[selectedControlIndex].IsExpanded = true;
                    break;
                case ModSurvey.RoofInsulationReferenceTypes.PitchedRoof:
                case ModSurvey.RoofInsulationReferenceTypes.FlatRoof:
                    selectedControlIndex = this.CtModuleSimulation.SimulationData.SelectedInsulationRoof;
                    // Flat and pitched roofs restore from the shared roof fields, and both are
                    // clamped to the kernel's roof value.
                    this.InsulationControls[selectedControlIndex].TccTotal = (this.CtModuleSimulation.SimulationData.TccRoofTotal <= 0 || this.CtModuleSimulation.SimulationData.TccRoofTotal > this.GetCurrTccTotalMax()) ? this.GetCurrTccTotalMax() : this.CtModuleSimulation.SimulationData.TccRoofTotal;
                    this.InsulationControls[selectedControlIndex].IsSelected = true;
                    this.InsulationControls[selectedControlIndex].IsExpanded = true;
                    break;
            }
        }
        #endregion CtAbstractTabInsulation overrides
    }
}
