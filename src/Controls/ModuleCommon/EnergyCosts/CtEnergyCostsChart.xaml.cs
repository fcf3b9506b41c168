/*
 * Renders a grouped bar chart of yearly costs, where each inner array is one series and each index
 * is one year. SetCosts clears the chart and rebuilds it. It creates one CtCostBarContainer per
 * year while walking the first series, then adds one CtCostBar per series to each year's
 * container. All bars share one scale that maps the largest cost to 150 pixels. The constructor
 * draws three fixed sample series of 26 years each.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Prideno.Source.Utility.Misc;
using Color = System.Windows.Media.Color;

namespace Prideno.Source.Controls.ModuleCommon.EnergyCosts
{
    /// <summary>
    /// 에너지 비용 chart.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class CtEnergyCostsChart : UserControl
    {
        public CtEnergyCostsChart()
        {
            InitializeComponent();
            Brush[] barBackgrounds = new Brush[] { Brushes.YellowGreen, Brushes.Khaki, Brushes.Crimson };
            double[][] costSets = { 
                        new double[] { 1000, 1100, 1200, 1300, 1400, 1500, 1600, 1700, 1800, 1900, 2000, 2100, 2200, 2300, 2400, 2500, 2600, 2700, 2800, 2900, 3000, 3100, 3200, 3300, 3400, 3500 },
                        new double[] { 2000, 2100, 2200, 2300, 2400, 2500, 2600, 2700, 2800, 2900, 3000, 3100, 3200, 3300, 3400, 3500, 3600, 3700, 3800, 3900, 4000, 4100, 4200, 4300, 4400, 4500 },
                        new double[] { 3000, 3100, 3200, 3300, 3400, 3500, 3600, 3700, 3800, 3900, 4000, 4100, 4200, 4300, 4400, 4500, 4600, 4700, 4800, 4900, 5000, 5100, 5200, 5300, 5400, 5500 }
                    }; 

            SetCosts(barBackgrounds, costSets );
        }

        /// <summary>
        /// 비용 설정
        /// </summary>
        /// <param name="barBackgrounds"></param>
        /// <param name="costSets"></param>
        public void SetCosts(Brush[] barBackgrounds, double[][] costSets)
        {
            spCostBars.Children.Clear();
            double actualWidth = bdChartWidth.ActualWidth;

            double maxCost = 0.0;
            foreach (double[] costs in costSets)
            {
                foreach (double cost in costs)
                {
                    maxCost = Math.Max(maxCost, cost);
                }
            }

            // In the sample data the maximum is 5500, so the scale is about 0.0273. If there are
            // no costs or all costs are 0, maxCost stays 0 and the scale becomes positive
            // infinity.
            double scale = 150.0 / maxCost;

            CtCostBarContainer bc;
            double containerMargins;
            CtCostBar cb;
            
            for (int k = 0; k < costSets.Length; k++)
            {
                double[] costs = costSets[k];
               
                for (int i = 0; i < costs.Length; i++)
                {
                    // Containers are created only for the first series; later series look up their
                    // container by year index, so no later series may be longer than the first.
                    if (k == 0)
                    {
                        bc = new CtCostBarContainer();
                        spCostBars.Children.Add(bc);
                        bc.Year = i;
                    }
                    else
                    {
                        bc = (CtCostBarContainer)spCostBars.Children[i];
                    }

                    containerMargins = (bc.Margin.Left + bc.Margin.Right);
                    // The initializer sets Scale and Year before Costs because the Costs setter
                    // uses both values.
                    cb = new CtCostBar() { Scale = scale, Year = i, Costs = costs[i], BarBackground = barBackgrounds[k] };
                    // Width divides 700 pixels, minus all container margins and 50 pixels, among
                    // the years and then among the series; with 26 years, 3 series and zero
                    // margins, each bar is 650/26/3 ≈ 8.33 pixels wide.
                    cb.Width = (700 - (costs.Length * containerMargins) - 50) / costs.Length / costSets.Count();
                    bc.spContainer.Children.Add(cb);                    
                }

            }


        }
    }
}
