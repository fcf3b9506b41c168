/*
 * Draws a single ball (the ellipse elBall) through two dependency properties. Change callbacks
 * copy BallSize into the ellipse's width and height, and turn a solid BallForeground color into a
 * semi-transparent radial gradient fill.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Prideno.Source.Controls.ModuleCommon.EnergyCharacteristics
{
    /// <summary>
    /// Interaktionslogik für CtCO2Visualization.xaml
    /// </summary>
    public partial class CtCO2Visualization : UserControl
    {
        public CtCO2Visualization()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Registers both properties once, before any instance exists. The defaults are red and a
        /// size of 10. Change callbacks do not fire for defaults, so elBall keeps its XAML size and
        /// fill until a value is set.
        /// </summary>
        static CtCO2Visualization()
        {
            BallForegroundProperty = DependencyProperty.Register("BallForeground", typeof(Brush), typeof(CtCO2Visualization), new FrameworkPropertyMetadata(Brushes.Red, new PropertyChangedCallback(OnBallForegroundChanged)));
            BallSizeProperty = DependencyProperty.Register("BallSize", typeof(double), typeof(CtCO2Visualization), new FrameworkPropertyMetadata((double)10, new PropertyChangedCallback(OnBallSizeChanged)));
        }

        private static void OnBallSizeChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source != null)
            {
                CtCO2Visualization cur = source as CtCO2Visualization;

                // Setting width and height to the same value keeps the ellipse circular.
                cur.elBall.Width = (double)e.NewValue;
                cur.elBall.Height = (double)e.NewValue;
            }
        }

        private static void OnBallForegroundChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source != null)
            {
                CtCO2Visualization cur = source as CtCO2Visualization;

                RadialGradientBrush brush = new RadialGradientBrush();
                brush.GradientStops = new GradientStopCollection(2);
                // Only a SolidColorBrush value works here, because its Color is read through a
                // cast. The chosen color sits at the rim (offset 1) and fades to transparent at
                // the center (offset 0).
                brush.GradientStops.Add(new GradientStop(((SolidColorBrush)e.NewValue).Color, 1));
                brush.GradientStops.Add(new GradientStop(Colors.Transparent, 0));
                // Moving the gradient origin up to 0.2 shifts the transparent spot toward the top,
                // while the gradient ellipse stays centered.
                brush.GradientOrigin = new Point(0.5, 0.2);
                brush.Center = new Point(0.5, 0.5);
                // An opacity of 0.7 makes the whole ball partly see-through.
                brush.Opacity = 0.7;

                cur.elBall.Fill = brush;
            }
        }



        public double BallSize
        {
            get { return (double)GetValue(BallSizeProperty); }
            set { SetValue(BallSizeProperty, value); }
        }
        public static readonly DependencyProperty BallSizeProperty;



        public Brush BallForeground
        {
            get { return (Brush)GetValue(BallForegroundProperty); }
            set { SetValue(BallForegroundProperty, value); }
        }
        public static readonly DependencyProperty BallForegroundProperty;
    }
}
