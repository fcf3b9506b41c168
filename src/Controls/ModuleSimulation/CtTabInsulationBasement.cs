/*
 * Drives the basement insulation tab of the simulation. SetControllers asks the survey module
 * which basement surface is insulated: the slab under a basement, the bottom plate, or none. It
 * records that choice and picks the product filter, display name and the reference and optimum Tcc
 * values for the total controller. The other overrides switch on the recorded choice to write the
 * selection into the shared SimulationData fields for that surface, or to restore the controls
 * from them. The current Tcc from the kernel data serves as the upper limit for every restored
 * total.
 */
using Utility = Prideno.Source.Utility;
using Controls = Prideno.Source.Controls;
using Kernels = Prideno.Source.Controls.ModuleCommon.Kernel;
using ModSurvey = Prideno.Source.Controls.ModuleSurvey;

namespace Prideno.Source.Controls.ModuleSimulation
{
    class CtTabInsulationBasement:CtAbstractTabInsulation
    {
        /// <summary>
        /// Recorded by SetControllers and read by every switch below, so SetControllers must run
        /// before data is written or restored. It stays None until then.
        /// </summary>
        private ModSurvey.BasementInsulationReferenceTypes m_insulationReference = ModSurvey.BasementInsulationReferenceTypes.None;
        #region Controller overrides
        protected override void SetControllers()
        {
            string productName = "";
            // Both references filter products by FloorSlabBasement; only the name and the Tcc
            // constants differ. None also keeps this filter.
            ProductInsulationTypes productFilter = ProductInsulationTypes.FloorSlabBasement;
            // The assignment inside the switch both stores the reference for later methods and
            // selects the case.
            switch (this.m_insulationReference = this.CtModuleSimulation.FmMain.ctModuleSurvey.GetBasementInsulationReference())
            {
                case ModSurvey.BasementInsulationReferenceTypes.FloorSlabBasement:
                    productFilter = ProductInsulationTypes.FloorSlabBasement;
                    productName = this.rsInsulationSlabBasement.Text;
                    this.TccTotalControl = new CtControllerTccTotal(productName, Kernels.SimpleKernel.ReferenceConstants.tccOptSlabBase, Kernels.SimpleKernel.ReferenceConstants.tccRefSlabBase);
                    break;
                case ModSurvey.BasementInsulationReferenceTypes.FloorBottomPlate:
                    productFilter = ProductInsulationTypes.FloorSlabBasement;
                    productName = this.rsInsulationBottomPlate.Text;
                    this.TccTotalControl = new CtControllerTccTotal(productName, Kernels.SimpleKernel.ReferenceConstants.tccOptBottomPlate, Kernels.SimpleKernel.ReferenceConstants.tccRefBottomPlate);
                    break;
                // Covers None: the product name stays "" and the slab-basement constants are used.
                default:
                    this.TccTotalControl = new CtControllerTccTotal(productName, Kernels.SimpleKernel.ReferenceConstants.tccOptSlabBase, Kernels.SimpleKernel.ReferenceConstants.tccRefSlabBase);
                    break;
            }
            this.CreateControllers(productFilter);
            // specify the contexts where the simulation data added must be added - needed if more than one rendering module is available
            this.SetSimulationDataUseTypes(new SimulationDataUseTypes[]{
                SimulationDataUseTypes.BasementOnly, 
                SimulationDataUseTypes.AllInsulations,
                SimulationDataUseTypes.All});
            // disable the simulation view if no basement data are available
            this.IsSimulationDisabled = (this.m_insulationReference == ModSurvey.BasementInsulationReferenceTypes.None);
        }
        /// <summary>
        /// The same kernel value is the limit for both slab-basement and bottom-plate insulation.
        /// </summary>
        protected override double GetCurrTccTotalMax() 
        { 
            return this.GetKernelData().tccCurSlabBottom; 
        }
        #endregion Controller overrides

        #region CtAbstractTabInsulation overrides
        protected override SimulationDataUseTypes GetSimulationDataUse()
        {
            return SimulationDataUseTypes.BasementOnly;
        }
        /// <summary>
        /// Returns two labels. The first is the basement tab's tooltip alone. The second joins the
        /// basement, wall, roof and window tab tooltips with ", ", for example "Basement, Wall,
        /// Roof, Window". Each tab header must be a Border whose ToolTip is a string, or a cast
        /// throws.
        /// </summary>
        public override string[] GetSimulationViewLabels()
        {
            return new string[] { (string)((System.Windows.Controls.Border)this.CtModuleSimulation.tiTabInsulationBasement.Header).ToolTip, 
                (string)((System.Windows.Controls.Border)this.CtModuleSimulation.tiTabInsulationBasement.Header).ToolTip + ", " + (string)((System.Windows.Controls.Border)this.CtModuleSimulation.tiTabInsulationWall.Header).ToolTip + ", " + (string)((System.Windows.Controls.Border)this.CtModuleSimulation.tiTabInsulationRoof.Header).ToolTip + ", " + (string)((System.Windows.Controls.Border)this.CtModuleSimulation.tiTabWindow.Header).ToolTip};
        }
        /// <summary>
        /// With the reference None, no field is written.
        /// </summary>
        protected override void SetSimulationData(double tccTotal, double tccInsulation, double width, double costs, int selectedControlIndex)
        {
            switch (this.m_insulationReference)
            {
                case ModSurvey.BasementInsulationReferenceTypes.FloorSlabBasement:
                    this.CtModuleSimulation.SimulationData.TccBasementTotal = tccTotal;
                    this.CtModuleSimulation.SimulationData.TccInsulationBasementOnly = tccInsulation;
                    this.CtModuleSimulation.SimulationData.CostsInsulationBasement = costs;
                    this.CtModuleSimulation.SimulationData.ThicknessInsulationBasement = width;
                    this.CtModuleSimulation.SimulationData.SelectedInsulationBasement = selectedControlIndex;
                    break;
                case ModSurvey.BasementInsulationReferenceTypes.FloorBottomPlate:
                    this.CtModuleSimulation.SimulationData.TccBottomPlateTotal = tccTotal;
                    this.CtModuleSimulation.SimulationData.TccInsulationBottomPlateOnly = tccInsulation;
                    this.CtModuleSimulation.SimulationData.CostsInsulationBottomPlate = costs;
                    this.CtModuleSimulation.SimulationData.ThicknessInsulationBottomPlate = width;
                    this.CtModuleSimulation.SimulationData.SelectedInsulationBottomPlate = selectedControlIndex;
                    // Without a basement the floor is outside the thermal hull, where the kernel takes
                    // it from the basement fields.
                    this.CtModuleSimulation.SimulationData.TccBasementTotal = tccTotal;
                    this.CtModuleSimulation.SimulationData.CostsInsulationBasement = costs;
                    break;
            }
        }
        /// <summary>
        /// Resets both the slab-basement and the bottom-plate fields whatever the current
        /// reference. Each total goes back to the kernel's current Tcc, and costs, thickness, the
        /// insulation-only Tcc and the selection go back to 0.
        /// </summary>
        public override void ResetSimulationData()
        {
            this.CtModuleSimulation.SimulationData.TccBasementTotal = this.GetCurrTccTotalMax();
            this.CtModuleSimulation.SimulationData.TccInsulationBasementOnly = 0;
            this.CtModuleSimulation.SimulationData.CostsInsulationBasement = 0;
            this.CtModuleSimulation.SimulationData.ThicknessInsulationBasement = 0;
            this.CtModuleSimulation.SimulationData.SelectedInsulationBasement = 0;
            this.CtModuleSimulation.SimulationData.TccBottomPlateTotal = this.GetCurrTccTotalMax();
            this.CtModuleSimulation.SimulationData.TccInsulationBottomPlateOnly = 0;
            this.CtModuleSimulation.SimulationData.CostsInsulationBottomPlate = 0;
            this.CtModuleSimulation.SimulationData.ThicknessInsulationBottomPlate = 0;
            this.CtModuleSimulation.SimulationData.SelectedInsulationBottomPlate = 0;
        }
        /// <summary>
        /// Restores the stored selection and total for the active reference; with None nothing is
        /// restored. The stored selection must be a valid index into InsulationControls.
        /// </summary>
        protected override void IntializeControlsFromSimulationData()
        {
            int selectedControlIndex;
            switch (this.m_insulationReference)
            {
                case ModSurvey.BasementInsulationReferenceTypes.FloorSlabBasement:
                    selectedControlIndex = this.CtModuleSimulation.SimulationData.SelectedInsulationBasement;
                    // A stored total that is zero, negative or above the current maximum falls
                    // back to the maximum. For example, with a maximum of 0.8, a stored 0 or 1.2
                    // becomes 0.8, while 0.5 stays 0.5.
                    this.InsulationControls[selectedControlIndex].TccTotal =
                        (this.CtModuleSimulation.SimulationData.TccBasementTotal <= 0 || this.CtModuleSimulation.SimulationData.TccBasementTotal > this.GetCurrTccTotalMax()) ? this.GetCurrTccTotalMax() : this.CtModuleSimulation.SimulationData.TccBasementTotal;
                    this.InsulationControls[selectedControlIndex].IsSelected = true;
                    this.InsulationControls[selectedControlIndex].IsExpanded = true;
                    break;
                case ModSurvey.BasementInsulationReferenceTypes.FloorBottomPlate:
                    selectedControlIndex = this.CtModuleSimulation.SimulationData.SelectedInsulationBottomPlate;
                    this.InsulationControls[selectedControlIndex].TccTotal =
                        (this.CtModuleSimulation.SimulationData.TccBottomPlateTotal <= 0 || this.CtModuleSimulation.SimulationData.TccBottomPlateTotal > this.GetCurrTccTotalMax()) ? this.GetCurrTccTotalMax() : this.CtModuleSimulation.SimulationData.TccBottomPlateTotal;
                    this.InsulationControls[selectedControlIndex].IsSelected = true;
                    this.InsulationControls[selectedControlIndex].IsExpanded = true;
                    break;
            }
        }
        #endregion CtAbstractTabInsulation overrides
    }
}
