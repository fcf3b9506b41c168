using Prideno.Source.Utility.CustomControls;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Prideno.Source.Controls.ModuleSurvey.HouseLayout
{
    public partial class CtWall : UserControl
    {
        // Size of Wall in px
        public static readonly DependencyProperty WallLengthProperty = DependencyProperty.Register("WallLength", typeof(double), typeof(CtWall), new FrameworkPropertyMetadata(100.0, new PropertyChangedCallback(OnWallLengthChanged)));
        // Orientation of Wall
        public static readonly DependencyProperty WallOrientationProperty = DependencyProperty.Register("WallOrientation", typeof(Orientation), typeof(CtWall), new FrameworkPropertyMetadata(Orientation.Horizontal, new PropertyChangedCallback(OnWallOrientationChanged)));
        // True if wall should glow
        public static readonly DependencyProperty WallIsGlowingProperty = DependencyProperty.Register("WallIsGlowing", typeof(bool), typeof(CtWall), new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnWallIsGlowingChanged)));
        
        // Thickness of Wall in px
        private static double WALLTHICKNESS = 3;

        // Constructor
        public CtWall()
        {
            InitializeComponent();
        }

        // Method to handle change in Wall length
        private static void OnWallLengthChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // WPF calls this only when WallLength actually changes, so bdWall keeps its XAML size
            // until WallLength or WallOrientation is set away from its default.
            if (source == null)
                return;

            CtWall wall = ((CtWall)source);

            // Adjust height and width
            if (wall.WallOrientation == Orientation.Horizontal)
            {
                // This reads the current WallOrientation, and OnWallOrientationChanged reads
                // WallLength, so setting the two in either order ends in the same size. For
                // example, length 250 and vertical gives bdWall 3 wide and 250 high.
                wall.bdWall.Width = (double)e.NewValue;
                wall.bdWall.Height = WALLTHICKNESS;
            }
            else
            {
                wall.bdWall.Height = (double)e.NewValue;
                wall.bdWall.Width = WALLTHICKNESS;
            }
        }

        // Method to fire on wall orientation change
        private static void OnWallOrientationChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source == null)
                return;

            CtWall wall = ((CtWall)source);

            // Set width or height depending on new orientation
            if ((Orientation)e.NewValue == Orientation.Horizontal)
            {
                wall.bdWall.Width = wall.WallLength;
                wall.bdWall.Height = WALLTHICKNESS;
            }
            else
            {
                wall.bdWall.Width = WALLTHICKNESS;
                wall.bdWall.Height = wall.WallLength;
            }
        }

        // Method to fire on glow state change
        private static void OnWallIsGlowingChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            // This runs only on an actual change, so a wall left at the false default keeps the
            // XAML border background.
            if (source == null)
                return;

            CtWall wall = ((CtWall)source);

            // Toggle glow effect on/off
            if ((bool)e.NewValue == true)
            {
                DropShadowEffect borderEffect = new DropShadowEffect();
                borderEffect.Color = CustomColors.InputFinished.Color;
                // Zero depth centres the shadow under the wall so it shows as a glow on every
                // side.
                borderEffect.ShadowDepth = 0;
                borderEffect.BlurRadius = 10;
                // The effect goes on the whole control, not bdWall, so clearing it below must
                // target the same object.
                wall.Effect = borderEffect;

                wall.bdWall.Background = CustomColors.InputFinished;
            }
            else
            {
                wall.Effect = null;

                wall.bdWall.Background = Brushes.Gray;
            }
        }

        // Read/write length of wall in pixels
        public double WallLength
        {
            get { return (double)GetValue(WallLengthProperty); }
            set { SetValue(WallLengthProperty, value); }
        }

        // Read/write wall orientation
        public Orientation WallOrientation
        {
            get { return (Orientation)GetValue(WallOrientationProperty); }
            set { SetValue(WallOrientationProperty, value); }
        }

        // Read/write wall glow state
        public bool WallIsGlowing
        {
            get { return (bool)GetValue(WallIsGlowingProperty); }
            set { SetValue(WallIsGlowingProperty, value); }
        }
    }
}
