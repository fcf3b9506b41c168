/*
 * Sizes three ball visuals so that each ball's area is proportional to its reference, current or
 * optimized value. The current ball's diameter is scaled to the control's Height, and the other
 * two balls use the same scale factor.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleCommon.EnergyCharacteristics
{
    /// <summary>
    /// Interaktionslogik für CtCO2Comparision.xaml
    /// </summary>
    public partial class CtCO2Comparision : UserControl
    {
        public CtCO2Comparision()
        {
            InitializeComponent();
        }

        public void SetComparisionValues(double refValue, double curValue, double optValue)
        {
            // Pixels per unit of diameter. For example, with Height 100 and curValue π, the
            // diameter is 2, so unit is 50; a refValue of 4π then gives a diameter of 4, which
            // becomes a 200-pixel ball.
            double unit = this.Height / GetBallDiameterByArea(curValue);

            // A curValue of zero makes unit infinite, and an unset Height (NaN) or a negative
            // curValue makes it NaN; in these cases all three sizes keep their previous values.
            if (!double.IsInfinity(unit) && !double.IsNaN(unit))
            {
                ctRefCO2Vis.BallSize = GetBallDiameterByArea(refValue) * unit;
                ctCurCO2Vis.BallSize = GetBallDiameterByArea(curValue) * unit;
                ctOptCO2Vis.BallSize = GetBallDiameterByArea(optValue) * unit;
            }
        }

        /// <summary>
        /// Inverts the area formula A = πr², so d = 2·√(A/π).
        /// </summary>
        private double GetBallDiameterByArea(double area)
        {
            return Math.Sqrt(area / Math.PI) * 2;
        }
    }
}
