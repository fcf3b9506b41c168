/*
 * Specializes the insulation tab for the outer wall. It builds a TCC total control from the wall's
 * optimal and reference constants and creates controllers for the WallOuter catalog products. It
 * takes the current maximum from the kernel's tccCurWall, and its SetSimulationData writes the
 * wall fields of the shared SimulationData. ResetSimulationData puts those fields back to the
 * unimproved state. IntializeControlsFromSimulationData restores the stored selection and target
 * value, keeping the value within the valid range.
 */
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Data.Catalog;
using Prideno.Source.Controls.ModuleCertificate;
using Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel;

namespace Prideno.Source.Controls.ModuleSimulation
{
    public class CtTabInsulationWall : CtAbstractTabInsulation
    {
        /// <summary>
        /// The facade-insulation answer can disable the simulation only when this flag is set.
        /// </summary>
        private bool m_IsForbiddenInsulationDisablesOptimization;
        protected override void SetControllers()
        {
            // The survey must contain a QuestionFacadeInsulation entry, because it is read below
            // without a null check.
            QuestionFacadeInsulation questionFacadeInsulation = (QuestionFacadeInsulation)CtModuleSimulation.FmMain.ctModuleSurvey.SurveyData.FindQuestionDataByType(typeof(QuestionFacadeInsulation));
            TccTotalControl = new CtControllerTccTotal(rsInsulationWall.Text, Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel.ReferenceConstants.tccOptWall, Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel.ReferenceConstants.tccRefWall);

            CreateControllers(ProductInsulationTypes.WallOuter);

            // The wall tab's results count for the wall-only view, the all-insulations view and
            // the full view.
            SetSimulationDataUseTypes(new SimulationDataUseTypes[] { SimulationDataUseTypes.WallOnly, SimulationDataUseTypes.AllInsulations, SimulationDataUseTypes.All });

            // The simulation is disabled exactly when the survey says facade insulation is not
            // possible.
            if (m_IsForbiddenInsulationDisablesOptimization)
                IsSimulationDisabled = (questionFacadeInsulation.IsInsulationPossible == FacadeInsulationPossibleTypes.InsulationNotPossible);

            ctEnergyMeter.exDewPointCalculator.Visibility = Visibility.Visible;
        }

        protected override double GetCurrTccTotalMax()
        {
            return GetKernelData().tccCurWall;
        }

        protected override SimulationDataUseTypes GetSimulationDataUse()
        {
            return SimulationDataUseTypes.WallOnly;
        }

        public override string[] GetSimulationViewLabels()
        {
            return new string[] { 
                (string)((Border)CtModuleSimulation.tiTabInsulationWall.Header).ToolTip,
                (string)((Border)CtModuleSimulation.tiTabInsulationWall.Header).ToolTip + ", " +
                (string)((Border)CtModuleSimulation.tiTabInsulationRoof.Header).ToolTip + ", " +
                (string)((Border)CtModuleSimulation.tiTabInsulationBasement.Header).ToolTip + ", " +
                (string)((Border)CtModuleSimulation.tiTabWindow.Header).ToolTip
        };
        }

        protected override void SetSimulationData(double tccTotal, double tccInsulation, double width, double costs, int selectedControlIndex)
        {
            this.CtModuleSimulation.SimulationData.TccWallTotal = tccTotal;
            this.CtModuleSimulation.SimulationData.TccInsulationWallOnly = tccInsulation;
            this.CtModuleSimulation.SimulationData.CostsInsulationWall = costs;
            this.CtModuleSimulation.SimulationData.ThicknessInsulationWall = width;
            this.CtModuleSimulation.SimulationData.SelectedInsulationWall = selectedControlIndex;
        }

        public override void ResetSimulationData()
        {
            // The transformer is run on the survey and adaption data before the current wall
            // maximum is read back through GetKernelData.
            new TransformerSurveyToKernel().transform(
                this.CtModuleSimulation.FmMain.ctModuleSurvey.SurveyData,
                this.CtModuleSimulation.FmMain.ctModuleCertificate.AdaptionData);

            // The reset target is the current wall TCC, meaning no improvement. Costs, thickness,
            // insulation TCC and selection return to zero.
            this.CtModuleSimulation.SimulationData.TccWallTotal = GetCurrTccTotalMax();
            this.CtModuleSimulation.SimulationData.CostsInsulationWall = 0.0;
            this.CtModuleSimulation.SimulationData.ThicknessInsulationWall = 0.0;
            this.CtModuleSimulation.SimulationData.TccInsulationWallOnly = 0.0;
            this.CtModuleSimulation.SimulationData.SelectedInsulationWall = 0;
        }

        protected override void IntializeControlsFromSimulationData()
        {
            // The stored index must lie within InsulationControls, since it is used directly.
            int index = this.CtModuleSimulation.SimulationData.SelectedInsulationWall;

            // A stored value that is zero or below, or above the current maximum, is replaced by
            // the maximum. With a maximum of 0.6, a stored 0.0 or 0.9 gives 0.6, while 0.4 is
            // kept.
            InsulationControls[index].TccTotal = ((this.CtModuleSimulation.SimulationData.TccWallTotal <= 0.0) || (this.CtModuleSimulation.SimulationData.TccWallTotal > GetCurrTccTotalMax())) ? GetCurrTccTotalMax() : this.CtModuleSimulation.SimulationData.TccWallTotal;
            InsulationControls[index].IsSelected = true;
            InsulationControls[index].IsExpanded = true;
        }
    }
}
