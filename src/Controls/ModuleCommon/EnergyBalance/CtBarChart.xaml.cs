/*
 * Draws a single stacked horizontal bar in WPF: each entry of Values gets a CtBarChartValue
 * segment in spValues and a CtBarChartLegend in spLegend, sized in proportion to the value.
 * Setting Values rebuilds these child controls through CreateChart when the count changes and
 * otherwise only resizes them in AdaptChart; setting MaxValue also calls AdaptChart. Labels,
 * Colors, Unit and the two display flags are only stored and take effect at the next AdaptChart,
 * so they need to be set before Values or MaxValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Prideno.Source.Utility.CustomControls;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.EnergyBalance
{
    /// <summary>
    /// Interaction logic for CtBarChart.xaml
    /// </summary>
    public partial class CtBarChart : UserControl
    {
        public CtBarChart()
        {
            InitializeComponent();
        }

        
        /// <summary>
        /// Starts as an empty array rather than null because the Values setter compares its Length
        /// with the new array's.
        /// </summary>
        private double[] m_values = new double[]{ };
        /// <summary>
        /// Zero or less makes AdaptChart use the sum of the values as the full bar; AdaptChart also
        /// writes a widened maximum back here.
        /// </summary>
        private double m_maxValue;
        private string[] m_labels;
        private SolidColorBrush[] m_colors;
        private string m_unit;
        private bool m_hasTotalSumDisplayed;
        private bool m_hasFirstValueDisplayed;
        private CtBarChartValue[] m_barChartValues;
        private CtBarChartLegend[] m_barChartLegends;

        /// <summary>
        /// With an empty Values array AdaptChart returns at its first check, so no bar is drawn
        /// until real values arrive.
        /// </summary>
        private void CtBarChart_Initialized(object sender, EventArgs e)
        {
            this.ResetChart();

            this.Colors = CustomColors.BarChartGainColors;
            this.Unit = "";
            this.MaxValue = 100.0;
            this.Values = new double[] { };
        }

        /// <summary>
        /// Keeps m_barChartValues and m_barChartLegends the same length as m_values, since
        /// AdaptChart indexes all of them with the same idx.
        /// </summary>
        private void CreateChart()
        {
            this.ResetChart();

            if (m_values != null)
            {
                m_barChartValues = new CtBarChartValue[m_values.Length];
                m_barChartLegends = new CtBarChartLegend[m_values.Length];

                for (int idx = 0; idx < m_values.Length; idx++)
                {
                    spValues.Children.Add(m_barChartValues[idx] = new CtBarChartValue());
                    spLegend.Children.Add(m_barChartLegends[idx] = new CtBarChartLegend());
                }
            }

            this.AdaptChart();
        }

        private void AdaptChart() 
        {
            if (m_values == null || m_values.Length < 1) { return; }
            // Right alignment moves the total label to column 0 and makes the loop below walk the
            // data in reverse order.
            bool hasRightAlignment = (this.HorizontalAlignment == System.Windows.HorizontalAlignment.Right);

            // wenn Diagramm mehrere Balken mit zugeh. Werten hat, dann muss der Sum-Text (falls sichtbar) links oder rechts vom Diagramm platziert werden
            if (hasRightAlignment)
            {
                Grid.SetColumn(spLegend, 1);
                Grid.SetColumn(spValues, 1);
                Grid.SetColumn(lbTotal, 0);
            }
            else
            {
                Grid.SetColumn(spLegend, 0);
                Grid.SetColumn(spValues, 0);
                Grid.SetColumn(lbTotal, 1);
            }

            // Sum-Text nur anzeigen falls dies gewünscht ist
            lbTotal.Visibility = (!this.HasTotalSumDisplayed ? Visibility.Collapsed : Visibility.Visible);

            // gewünschte Breite des Sum-Textes ermitteln
            double lbTotalWidth = (!this.HasTotalSumDisplayed ? 0.0 : lbTotal.Width);

            // ggf. maxValue aus den tatsächlichen Gesamtsummen von allen Balken ermitteln
            if (m_maxValue <= 0)
            {
                m_maxValue = 0;
                foreach (double x in m_values) { m_maxValue += x; }
            }
            // Returning here leaves the previous widths in place when the values sum to zero or
            // less.
            if (m_maxValue <= 0) { return; }

            //--------------------------------------------------
            // fehlende Farben mit Default-Farbe füllen
            if (m_colors == null || m_colors.Length < m_values.Length)
            {
                int colorsCount = (m_colors == null ? 0 : m_colors.Length);
                List<SolidColorBrush> colors = new List<SolidColorBrush>();
                for (int idx = 0; idx < m_values.Length; idx++)
                {
                    colors.Add(idx < colorsCount ? m_colors[idx] : Brushes.Red);
                }
                m_colors = colors.ToArray();
            }

            // fehlende Labels mit leerem String füllen
            if (m_labels == null || m_labels.Length < m_values.Length)
            {
                int labelsCount = (m_labels == null ? 0 : m_labels.Length);
                List<string> labels = new List<string>();
                for (int idx = 0; idx < m_values.Length; idx++)
                {
                    labels.Add(idx < labelsCount ? m_labels[idx] : "");
                }
                m_labels = labels.ToArray();
            }

            //--------------------------------------------------
            // gesamten mit den Werten gewünschten Balkenwert ermitteln
            double totalValueSum = 0;
            foreach (double x in m_values) { totalValueSum += x; }

            // ggf. den gesamten, mit den Werten gewünschten Balkenwert an den aktuellen Wert angleichen
            m_maxValue = Math.Max(m_maxValue, totalValueSum);

            // gesamt für die Werte zur Verfügung stehende Balkenbreite ermitteln
            double totalChartWidth = (this.Width - lbTotalWidth) * totalValueSum / m_maxValue;

            //--------------------------------------------------
            for (int idx = 0; idx < m_values.Length; idx++)
            {
                // idx addresses the child controls, valueIndex the values, colours and labels;
                // with right alignment they run in opposite directions.
                int valueIndex = (hasRightAlignment ? (m_values.Length - idx - 1) : idx);
                double aktValue = m_values[valueIndex];
                double aktPerc = (totalValueSum > 0 ? (aktValue / totalValueSum) : 0.0);
                // A negative product, from a negative value or a total label wider than the
                // control, is clamped to zero width.
                double aktWidth = ((totalChartWidth * aktPerc) < 0 ? 0.0 : (totalChartWidth * aktPerc));
                m_barChartValues[idx].Width = aktWidth;
                m_barChartLegends[idx].Width = aktWidth;

                m_barChartValues[idx].bdBarChartValue.Background = m_colors[valueIndex];

                m_barChartValues[idx].ToolTip = m_labels[valueIndex] + ": " + StringX.FormatDF2(aktValue) + " " + this.Unit;
                m_barChartLegends[idx].SetText(StringX.FormatPercentDF0(aktPerc * 100.0), aktWidth);
                m_barChartValues[idx].SetHorizontalAlignment(this.HorizontalAlignment);
                m_barChartLegends[idx].SetHorizontalAlignment(this.HorizontalAlignment);

                // Only the segment holding the first data value can show its number, wherever the
                // alignment places it.
                m_barChartValues[idx].lbBarChartValue.Visibility = (this.HasFirstValueDisplayed && valueIndex == 0 ? Visibility.Visible : Visibility.Collapsed);
                m_barChartValues[idx].lbBarChartValue.Content = (this.HasFirstValueDisplayed && valueIndex == 0 ? StringX.FormatDF2(aktValue) : "");
            }

            lbTotal.Content = StringX.FormatDF0(totalValueSum) + " " + this.Unit;
        }



        /// <summary>
        /// AdaptChart must not run with values again before CreateChart refills these arrays.
        /// </summary>
        private void ResetChart() 
        {
            spValues.Children.Clear();
            spLegend.Children.Clear();

            m_barChartValues = null;
            m_barChartLegends = null;
        }

        #region Properties
        public double[] Values
        {
            get { return this.m_values; }
            set
            {
                // value must not be null, since its Length is read; only a change in count forces
                // the child controls to be rebuilt.
                bool isChartArrayCountChanged = (this.m_values.Length != value.Length);

                this.m_values = value;

                // evtl. ist die Reset-Routine erforderlich, wenn z.B. ein Balken mehr oder weniger gezeichnet werden muss
                if (isChartArrayCountChanged) { this.CreateChart(); }

                // sonst reicht ggf. eine Diagramm-Angleichung
                else { this.AdaptChart(); }
            }
        }

        public double MaxValue
        {
            get { return m_maxValue; }
            set { m_maxValue = value; this.AdaptChart(); }
        }

        public string[] Labels
        {
            get { return m_labels; }
            set { m_labels = value; }
        }

        public SolidColorBrush[] Colors
        {
            get { return m_colors; }
            set { m_colors = value; }
        }

        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }

        public bool HasTotalSumDisplayed
        {
            get { return m_hasTotalSumDisplayed; }
            set { m_hasTotalSumDisplayed = value; }
        }

        public bool HasFirstValueDisplayed
        {
            get { return m_hasFirstValueDisplayed; }
            set { m_hasFirstValueDisplayed = value; }
        }
        #endregion
    }
}
