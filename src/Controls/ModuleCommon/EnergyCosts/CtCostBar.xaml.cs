/*
 * Draws one vertical cost bar. Setting Costs writes the label text and sets the bar height to cost
 * times Scale. Setting BarBackground paints the bar. The Costs setter reads the current year and
 * scale, so Year and Scale must be assigned before Costs; changing them later does not redraw the
 * bar.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using Prideno.Source.Data.Catalog;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.EnergyCosts
{
    /// <summary>
    /// 에너지 비용 막대 사용자 컨트롤
    /// </summary>
    public partial class CtCostBar : UserControl
    {
        /// <summary>
        /// Scale
        /// </summary>
        private double m_scale = 1.00;

        /// <summary>
        /// 비용
        /// </summary>
        private double m_costs = 0.0;

        /// <summary>
        /// 바 배경
        /// </summary>
        public Brush m_barBackground = Brushes.Crimson;

        /// <summary>
        /// 초기화
        /// </summary>
        public CtCostBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 년도
        /// </summary>
        int m_year;
        public int Year
        {
            set { m_year = value; }
            get { return m_year; }
        }

        /// <summary>
        /// 비용
        /// </summary>
        public double Costs
        {
            set 
            { 
                m_costs = value;
                // Only years divisible by 5 get a visible label, for example years 0, 5, 10, 15,
                // 20 and 25; all other years show an empty string.
                lbCosts.Content = (m_year % 5 == 0) ? StringX.FormatTDF0(value) : "";
                // Height is cost times scale; with a scale of 150/5500 ≈ 0.0273, a cost of 5500
                // gives a 150-pixel bar.
                gdBar.Height = value * m_scale;
            }
            get { return m_costs; }
        }

        /// <summary>
        /// 스캐일
        /// </summary>
        public double Scale
        {
            set
            {
                // Changing the scale alone leaves the current height unchanged; it takes effect at
                // the next Costs assignment.
                m_scale = value;
            }
            get { return m_scale; }
        }

        /// <summary>
        /// 바 배경
        /// </summary>
        public Brush BarBackground
        {
            set 
            { 
                m_barBackground = value;
                // The brush is also kept in the field so that the getter returns it.
                gdBar.Background = value;
            }
            get { return m_barBackground; }
        }
    }
}
