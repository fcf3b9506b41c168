/*
 * Code-behind for a print page whose two methods size paired old and new bar charts for energy and
 * CO2 and set the matching savings labels.
 */
using Prideno.Source.Utility.Misc;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;

namespace Prideno.Source.Controls.ModuleSimulation.Print
{
  public partial class CtAdvisorPageSummaryA:UserControl
  {
    public CtAdvisorPageSummaryA()
    { InitializeComponent(); }

    public void SetEnergySavingsBarCharts(double oldValue,double newValue)
    {
      oldValue=oldValue<0d ? 0d : oldValue;
      newValue=newValue<0d ? 0d : newValue;
      ctEnergySavingsBarChartOld.gdBackground.Height=100d;
      // Old 200 and new 150 give ratio 0.75, a 75-unit new bar and 25 percent savings; a zero old
      // value gives ratio 1, meaning no change.
      double ratio=oldValue>0d ? newValue/oldValue : 1d;
      ctEnergySavingsBarChartNew.gdBackground.Height=ratio*ctEnergySavingsBarChartOld.gdBackground.Height;
      rnSavingsPercent.Text=StringX.FormatPercentDF0((1d-ratio)*100d);
    }

    public void SetCo2SavingsBarCharts(double oldValue,double newValue)
    {
      oldValue=oldValue<0d ? 0d : oldValue;
      newValue=newValue<0d ? 0d : newValue;
      ctCo2SavingsBarChartOld.gdBackground.Height=100d;
      double ratio=oldValue>0d ? newValue/oldValue : 1d;
      ctCo2SavingsBarChartNew.gdBackground.Height=ratio*ctCo2SavingsBarChartOld.gdBackground.Height;
      // The CO2 label shows the absolute difference, not a percent.
      rnSavingsCO2.Text=StringX.FormatTDF0(oldValue-newValue);
    }
  }
}
