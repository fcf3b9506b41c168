/*
 * Builds a legend entry from its constructor arguments: rcRelation takes the border brush as its
 * stroke and the fill brush as its fill, and lbDescription shows the text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Prideno.Source.Controls.ModuleCommon.EnergyBalance
{
    /// <summary>
    /// Interaction logic for CtBarChartLegendItem.xaml
    /// </summary>
    public partial class CtBarChartLegendItem : UserControl
    {
        public CtBarChartLegendItem(SolidColorBrush borderColor, SolidColorBrush fillColor, String description)
        {
            InitializeComponent();

            rcRelation.Stroke = borderColor;
            rcRelation.Fill = fillColor;

            lbDescription.Content = description;
        }
    }
}
