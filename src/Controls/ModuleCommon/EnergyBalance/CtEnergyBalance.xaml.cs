/*
 * Draws an energy balance as six bar charts: one gain chart and one loss chart for each of a
 * reference, a current and an optimized data set. The constructor sets up colors, labels, unit and
 * legends, and SetEnergyBalance later fills in the values. Each trio of charts shares one maximum,
 * so all three data sets are drawn on the same scale.
 */
using System;
using System.Windows;

using SimpleKernel = Prideno.Source.Controls.ModuleCommon.Kernel.SimpleKernel;
using Prideno.Source.Utility.CustomControls;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.EnergyBalance {
  public partial class CtEnergyBalance {

    public CtEnergyBalance() {
      InitializeComponent();
      ctBarChartRefGain.Colors = ctBarChartCurGain.Colors = ctBarChartOptGain.Colors = CustomColors.BarChartGainColors;
      ctBarChartRefLoss.Colors = ctBarChartCurLoss.Colors = ctBarChartOptLoss.Colors = CustomColors.BarChartLossColors;
      // The first gain category joins two texts into one label, which gives four gain labels
      // against six loss labels.
      ctBarChartRefGain.Labels = new String[] { rsGainHeatingNormal.Text + ", " + rsGainAuxElectricity.Text, rsGainHeatingSol.Text, rsGainSol.Text, rsGainInternalHeat.Text };
      // The current and optimized charts reuse the reference label array, so the legends built
      // from it describe all three charts.
      ctBarChartCurGain.Labels = ctBarChartOptGain.Labels = ctBarChartRefGain.Labels;
      ctBarChartRefGain.Unit = ctBarChartCurGain.Unit = ctBarChartOptGain.Unit = rsUnit.Text;
      ctBarChartRefGain.HasFirstValueDisplayed = ctBarChartOptGain.HasFirstValueDisplayed = ctBarChartCurGain.HasFirstValueDisplayed = true;
      ctBarChartRefLoss.Labels = new String[] { rsLossWall.Text, rsLossRoof.Text, rsLossBasement.Text, rsLossWindow.Text, rsLossHeating.Text, rsLossAir.Text };
      ctBarChartCurLoss.Labels = ctBarChartOptLoss.Labels = ctBarChartRefLoss.Labels;
      ctBarChartRefLoss.Unit = ctBarChartCurLoss.Unit
        = ctBarChartOptLoss.Unit
        = rsUnit.Text;
      // The color array is indexed by label position, so it needs at least as many colors as there
      // are labels; each legend item gets the DimDown result and the plain color.
      for (Int32 i = 0; i < ctBarChartRefGain.Labels.Length; i++) {
        wpLegendEnergyGain.Children.Add(new CtBarChartLegendItem(CustomColors.DimDown(CustomColors.BarChartGainColors[i], 5d), CustomColors.BarChartGainColors[i], ctBarChartRefGain.Labels[i]));
      }
      for (Int32 i = 0; i < ctBarChartRefLoss.Labels.Length; i++) {
        wpLegendEnergyLoss.Children.Add(new CtBarChartLegendItem(CustomColors.DimDown(CustomColors.BarChartLossColors[i], 5d), CustomColors.BarChartLossColors[i], ctBarChartRefLoss.Labels[i]));
      }
    }


    public void SetEnergyBalance(SimpleKernel.EnergyBalanceData refEnergyBalanceData, SimpleKernel.EnergyBalanceData curEnergyBalanceData, SimpleKernel.EnergyBalanceData optEnergyBalanceData) {
      // While the control is collapsed the update is skipped, and the charts keep their old values
      // until it is called again.
      if (Visibility == Visibility.Collapsed) { return; }
      // Row 1 shows the reference data, row 2 the optimized data and row 3 the current data. A
      // null set hides its row and is replaced by an empty object, so the calls below need no null
      // checks.
      GridX.SetRowVisibility(gdEnergyBalance, 1, refEnergyBalanceData == null ? Visibility.Collapsed : Visibility.Visible);
      refEnergyBalanceData = refEnergyBalanceData == null ? new SimpleKernel.EnergyBalanceData() : refEnergyBalanceData;
      GridX.SetRowVisibility(gdEnergyBalance, 2, optEnergyBalanceData == null ? Visibility.Collapsed : Visibility.Visible);
      optEnergyBalanceData = optEnergyBalanceData == null ? new SimpleKernel.EnergyBalanceData() : optEnergyBalanceData;
      GridX.SetRowVisibility(gdEnergyBalance, 3, curEnergyBalanceData == null ? Visibility.Collapsed : Visibility.Visible);
      curEnergyBalanceData = curEnergyBalanceData == null ? new SimpleKernel.EnergyBalanceData() : curEnergyBalanceData;

      // For example, totals of 10, 20 and 15 give all three gain charts a MaxValue of 20.
      Double maxEnergyGain = Math.Max(Math.Max(refEnergyBalanceData.GetTotalGain(), optEnergyBalanceData.GetTotalGain()), curEnergyBalanceData.GetTotalGain());
      ctBarChartRefGain.MaxValue = ctBarChartCurGain.MaxValue = ctBarChartOptGain.MaxValue = maxEnergyGain;
      ctBarChartCurGain.Values = curEnergyBalanceData.GetGainValues();
      ctBarChartOptGain.Values = optEnergyBalanceData.GetGainValues();
      ctBarChartRefGain.Values = refEnergyBalanceData.GetGainValues();
      Double maxEnergyLoss = Math.Max(Math.Max(refEnergyBalanceData.GetTotalLoss(), optEnergyBalanceData.GetTotalLoss()), curEnergyBalanceData.GetTotalLoss());
      ctBarChartRefLoss.MaxValue = ctBarChartCurLoss.MaxValue = ctBarChartOptLoss.MaxValue = maxEnergyLoss;
      ctBarChartCurLoss.Values = curEnergyBalanceData.GetLossValues();
      ctBarChartOptLoss.Values = optEnergyBalanceData.GetLossValues();
      ctBarChartRefLoss.Values = refEnergyBalanceData.GetLossValues();

      // The legend panel takes the chart's width plus its side margins, so its items wrap within
      // the chart's span.
      wpLegendEnergyGain.Width = ctBarChartRefGain.Width + ctBarChartRefGain.Margin.Left + ctBarChartRefGain.Margin.Right;
      wpLegendEnergyLoss.Width = ctBarChartRefLoss.Width + ctBarChartRefLoss.Margin.Left + ctBarChartRefLoss.Margin.Right;
    }

  }
}
