using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Prideno.Source.Utility.CustomControls;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleSurvey.FillLevel {
    /// <summary>
    /// Interaktionslogik für CtFillLevel.xaml
    /// </summary>
    public partial class CtFillLevel : UserControl {


        ///////////////////////////////////////////////////////////////////
        #region Constructors & Init function

        public CtFillLevel() {
            InitializeComponent();

            // Draws an eighth of the gauge (45 of 360 degrees) until Progress is first called.
            DrawPieSegment(45);
        } // CtFillLevel


        #endregion
        ///////////////////////////////////////////////////////////////////
        #region Public Functions
        
        public void Progress(int currValue, int maxValue) {
            // Maps currValue/maxValue onto 0..360 degrees, e.g. 3 of 12 gives 90. Integer inputs
            // are cast first so the division is not truncated to 0.
            DrawPieSegment((double)currValue / (double)maxValue * 360);

            // Setting the ToolTip to the Text from the RessourceFile and insert the
            // currentValue / maxValue in {0}/{1}".
            this.canvas.ToolTip = string.Format(this.rsTooltip.Text, currValue, maxValue);
        } // Progress

        #endregion
        ///////////////////////////////////////////////////////////////////
        #region Private Functions

        private void DrawPieSegment(double angle) {
            
            // Relies on the background ellipse being the first child declared in the XAML; every
            // redraw keeps it at index 0 so the next call finds it again.
            Ellipse backCircle = canvas.Children[0] as Ellipse; // always value 0 because of XAML

            // Remove children and re-add them
            canvas.Children.Clear();
            canvas.Children.Add(backCircle);

            // Exact comparison works for the ends because 0/max and max/max give exactly 0 and
            // 360. Both ends return before the rotation and the segment are built.
            if (angle == 0) {
                // when component progress is 0%
                backCircle.Fill = CustomColors.InputAwaited;
                return;
            } else if (angle == 360) {
                // when component progress is 100%
                backCircle.Fill = CustomColors.InputFinished;
                return;
            }




            RotateTransform rotateTransform1 = new RotateTransform();
            rotateTransform1.CenterX = canvas.Width / 2;
            rotateTransform1.CenterY = canvas.Width / 2;
            // Rotates the whole canvas by -90 degrees so the sweep, which starts on the positive x
            // axis, begins at 12 o'clock.
            rotateTransform1.Angle = -90;
            canvas.RenderTransform = rotateTransform1;


            // when component progress is partially fulfilled
            backCircle.Fill = CustomColors.InputAwaited;
            

            Path pieSegment = new Path();
            // The path origin is the canvas centre, so the arc is computed relative to (0,0).
            Canvas.SetLeft(pieSegment, canvas.Width / 2 + canvas.Width / 500);
            Canvas.SetTop(pieSegment, canvas.Height / 2 + canvas.Width / 500);
            pieSegment.Fill = CustomColors.InputFinished;
            pieSegment.Stroke = CustomColors.InputFinished;
            pieSegment.StrokeThickness = 1;
            
            PathGeometry geometry1 = new PathGeometry();
            PathFigure figure = new PathFigure();
            figure.StartPoint = new Point(0, 0);
            figure.IsClosed = true; // disable this to remove the ugly line that closes the figure


            // Keeps the arc 2.5 units inside the back circle's edge.
            double radius = canvas.Width / 2.0 - 2.5;
            LineSegment line = new LineSegment(new Point(radius, 0), true);

            ArcSegment arc = new ArcSegment();
            // Needed above 180 degrees, because two arcs join the same end points and the small
            // one would show the remaining share instead.
            arc.IsLargeArc = (angle >= 180);
            // Converts degrees to radians; 90 degrees ends at (0, radius), straight down in canvas
            // coordinates, which is 3 o'clock after the rotation.
            arc.Point = new Point(Math.Cos(angle * Math.PI / 180) * radius,
                                  Math.Sin(angle * Math.PI / 180) * radius);
            arc.Size = new Size(radius, radius);
            arc.SweepDirection = SweepDirection.Clockwise;


            // add the two figure segments
            figure.Segments.Add(line);
            figure.Segments.Add(arc);
            // add the figure to the geometry
            geometry1.Figures.Add(figure);
            // set the path data to the geometry
            pieSegment.Data = geometry1;

            pieSegment.Opacity = 0.5;
            // draw the pie segment
            canvas.Children.Add(pieSegment);
        } // DrawPieSegment
        
        #endregion
    } // class
} // namespace
