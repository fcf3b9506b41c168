/*
 * Draws a wall's temperature profile and marks where the dew point falls inside it, on a canvas
 * that is cleared and rebuilt on every size change. The resize handler copies widths from the
 * assigned CtDewPointCalculator, then adds the dashed critical-distance line, the temperature
 * curve and the dew point marker, in that order. The curve and the marker each recompute the
 * inner, middle and outer wall temperatures. GetPoint maps a wall distance and a temperature to
 * canvas pixels using the shared width fields. Nothing is drawn until CtDewPointCalculator is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Utility.Misc;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Media.Effects;
using Prideno.Source.Utility.CustomControls;

namespace Prideno.Source.Controls.ModuleCommon.DewPointCalculator
{
    /// <summary>
    /// Interaction logic for CtDewPointGraph.xaml
    /// </summary>
    public partial class CtDewPointGraph : UserControl
    {
        public CtDewPointGraph()
        {
            InitializeComponent();

            // Lets bindings in the XAML resolve against this control's own properties.
            DataContext = this;
        }

        private CtDewPointCalculator m_ctDewPointCalculator;

        /// <summary>
        /// Temperatures at the inner face, at the wall/insulation boundary (distance
        /// m_widthWallOnly) and at the outer face, filled by CalculateThermalTransfer.
        /// </summary>
        private double m_tempInnerWall;
        private double m_tempOuterWall;
        private double m_tempInMidWall;

        private double m_tempDewPoint;
        /// <summary>
        /// Distance from the inner face at which the wall reaches the dew point temperature,
        /// clamped to the range 0 to m_widthTotal.
        /// </summary>
        private double m_distDewPoint;

        /// <summary>
        /// Set in cvGraph_SizeChanged before any drawing, because GetPoint scales x by
        /// m_widthTotal.
        /// </summary>
        private double m_widthTotal;
        private double m_widthWallOnly;
        private double m_widthInsulation;

        private Polyline m_plThermalCurve;
        private Ellipse m_elDewPoint;
        private Label m_lbDewPoint;
        private Polyline m_plCriticalDistance;
 
        /// <summary>
        /// Returns true when the dew point lies strictly closer to the inner face than
        /// CriticalDistance; also stores the temperature and distance for AddDewPointSymbol.
        /// </summary>
        private Boolean CalculateDewPoint()
        {
            CalculateThermalTransfer();

            m_tempDewPoint = DewPointCalculator.CalculateDewPoint(CtDewPointCalculator.TemperatureInner,
                                                                  CtDewPointCalculator.RelativeHumidity);

            // Picks the segment to interpolate on. Example: inner 18, mid 12, outer -5, wall 0.3,
            // total 0.4, dew point 15 gives (15-18)*(0.3/(12-18)) = 0.15; dew point 5 uses the
            // second branch, (5-12)*(0.1/(-5-12))+0.3 ≈ 0.341.
            if (m_tempDewPoint > m_tempInMidWall)
            {
                m_distDewPoint = (m_tempDewPoint - m_tempInnerWall) *
                    ((m_widthWallOnly - 0) / (m_tempInMidWall - m_tempInnerWall)) + 0;
            }
            else
            {
                m_distDewPoint = (m_tempDewPoint - m_tempInMidWall) *
                    ((m_widthTotal - m_widthWallOnly) / (m_tempOuterWall - m_tempInMidWall)) + m_widthWallOnly;
            }

            // A dew point above the inner-face temperature gives a negative distance, and one
            // below the outer-face temperature gives a distance past the wall, so both are pinned
            // to the edges.
            if (m_distDewPoint < 0) { m_distDewPoint = 0; }
            if (m_distDewPoint > m_widthTotal) { m_distDewPoint = m_widthTotal; }
            
            return m_distDewPoint < CtDewPointCalculator.CriticalDistance;
        }

        private void CalculateThermalTransfer()
        {
            m_tempInnerWall = ThermalTransferCalculator.CalculateInnerWallTemperature(
                CtDewPointCalculator.TemperatureInner, CtDewPointCalculator.TemperatureOuter,
                CtDewPointCalculator.DewPointData.tccWallTotal);

            m_tempOuterWall = ThermalTransferCalculator.CalculateOuterWallTemperature(
                CtDewPointCalculator.TemperatureInner, CtDewPointCalculator.TemperatureOuter,
                CtDewPointCalculator.DewPointData.tccWallTotal);

            m_tempInMidWall = ThermalTransferCalculator.CalculateMiddleWallTemperature(
                CtDewPointCalculator.TemperatureInner, CtDewPointCalculator.TemperatureOuter,
                CtDewPointCalculator.DewPointData.tccWallTotal,
                CtDewPointCalculator.DewPointData.tccWallOnly);
        }

        /// <summary>
        /// Draws one straight segment per layer: inner face to boundary, then boundary to outer
        /// face.
        /// </summary>
        private void AddTemperatureGraph()
        {
            CalculateThermalTransfer();

            m_plThermalCurve = new Polyline();
            m_plThermalCurve.Stroke = Brushes.Gainsboro;
            m_plThermalCurve.StrokeThickness = 4;

            m_plThermalCurve.Points.Add(GetPoint(0.0, m_tempInnerWall));
            m_plThermalCurve.Points.Add(GetPoint(m_widthWallOnly, m_tempInMidWall));
            m_plThermalCurve.Points.Add(GetPoint(m_widthTotal, m_tempOuterWall));

            cvGraph.Children.Add(m_plThermalCurve);
        }

        private void AddDewPointSymbol()
        {
            Boolean isCritical = CalculateDewPoint();

            // The ellipse, label and shadow are built once and reused; each resize clears the
            // canvas, and the same objects are added again below.
            if (m_elDewPoint == null)
            {
                m_elDewPoint = new Ellipse();
                m_elDewPoint.Width = m_elDewPoint.Height = 26;

                m_lbDewPoint = new Label();
                m_lbDewPoint.Width = m_lbDewPoint.Height = m_elDewPoint.Width;
                m_lbDewPoint.Padding = new Thickness(2, 2, 0, 0);
                m_lbDewPoint.FontSize = 11;

                m_lbDewPoint.HorizontalContentAlignment = HorizontalAlignment.Center;
                m_lbDewPoint.VerticalContentAlignment = VerticalAlignment.Center;

                DropShadowEffect dse = new DropShadowEffect();
                dse.BlurRadius = 8;
                dse.Direction = 320;
                dse.ShadowDepth = 4;
                dse.Color = CustomColors.ColorFromRgb(50, 50, 50).Color;
                dse.Opacity = 0.6;

                m_elDewPoint.Effect = dse;
            }

            m_lbDewPoint.Content = (StringX.FormatDF0(m_tempDewPoint) + "°");

            // Crimson marks a dew point inside the critical distance, and yellow-green marks one
            // beyond it.
            m_elDewPoint.Fill = (isCritical ? Brushes.Crimson : Brushes.YellowGreen);
            m_lbDewPoint.Foreground = (isCritical ? Brushes.White : Brushes.White);

            Point p = GetPoint(m_distDewPoint, m_tempDewPoint);
            // Subtracting half the 26-pixel width centres the circle on the point; the label gets
            // the same offset so its text sits over the circle.
            m_elDewPoint.SetValue(Canvas.LeftProperty, p.X - m_elDewPoint.Width / 2);
            m_elDewPoint.SetValue(Canvas.TopProperty, p.Y - m_elDewPoint.Width / 2);
            m_lbDewPoint.SetValue(Canvas.LeftProperty, p.X - m_elDewPoint.Width / 2);
            m_lbDewPoint.SetValue(Canvas.TopProperty, p.Y - m_elDewPoint.Width / 2);
            
            cvGraph.Children.Add(m_elDewPoint);
            cvGraph.Children.Add(m_lbDewPoint);
        }

        /// <summary>
        /// Dashed vertical line at CriticalDistance, running from temperature 0 to TemperatureInner
        /// minus TemperatureOuter in GetPoint's scale.
        /// </summary>
        private void AddCriticalDistance()
        {
            m_plCriticalDistance = new Polyline();
            m_plCriticalDistance.Stroke = Brushes.Gainsboro;
            m_plCriticalDistance.StrokeDashArray = new DoubleCollection(new double[]{2,4});
            m_plCriticalDistance.StrokeThickness = 1;

            m_plCriticalDistance.Points.Add(GetPoint(CtDewPointCalculator.CriticalDistance, 0));
            m_plCriticalDistance.Points.Add(GetPoint(CtDewPointCalculator.CriticalDistance, CtDewPointCalculator.TemperatureInner - CtDewPointCalculator.TemperatureOuter));

            cvGraph.Children.Add(m_plCriticalDistance);
        }
 
        /// <summary>
        /// x scales so m_widthTotal reaches width minus 2. TemperatureOuter maps to height minus 2,
        /// and each degree moves up (height-4)/dy. Example: height 204, inner 20, outer 0 gives 202
        /// - 10*20 = 2 for the inner temperature.
        /// </summary>
        private Point GetPoint(double x, double y)
        {
            Point p = new Point();

            double dy = Math.Abs(CtDewPointCalculator.TemperatureInner - CtDewPointCalculator.TemperatureOuter);
            double y0 = CtDewPointCalculator.TemperatureOuter;

            p.X = ((cvGraph.Width - 2) / m_widthTotal) * x;
            p.Y = (cvGraph.Height - 2) - ((cvGraph.Height - 4) / dy) * (y - y0);

            return p;
        }

        public void cvGraph_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            cvGraph.Width = gdGraph.ActualWidth;
            cvGraph.Height = gdGraph.ActualHeight;

            cvGraph.Children.Clear();
            // With no calculator the canvas stays empty after the clear.
            if (CtDewPointCalculator == null) { return; }

            m_widthTotal = CtDewPointCalculator.CombinedWallWidth;
            m_widthWallOnly = CtDewPointCalculator.DewPointData.widthWallOnly;
            m_widthInsulation = CtDewPointCalculator.DewPointData.widthInsulation;

            AddCriticalDistance();
            AddTemperatureGraph();

            AddDewPointSymbol();
        }

        public CtDewPointCalculator CtDewPointCalculator
        {
            get { return m_ctDewPointCalculator; }
            // Setting the calculator does not redraw; the graph appears on the next size change.
            set { m_ctDewPointCalculator = value; }
        }
    }
}
