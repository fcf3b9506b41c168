/*
 * Holds the application's palette as shared static SolidColorBrush fields, each built through
 * ColorFromRgb, and helpers that derive new brushes from a palette brush: a darkened copy, a copy
 * with opacity, and vertical or horizontal linear gradients. One helper instead recolours stops of
 * an existing gradient in place. The fields are public and not readonly, so all users share the
 * same brush instances.
 */
using System.Windows;
using System.Windows.Media;

namespace Prideno.Source.Utility.CustomControls
{
    /// <summary>
    /// CustomColors: the application's palette and helpers for brushes built from it.
    /// </summary>
    public static class CustomColors
    {
        /// <summary>
        /// InputFinished and InputOk use the same RGB values but are separate brush objects.
        /// </summary>
        public static SolidColorBrush InputFinished = ColorFromRgb(76, 160, 60);
        public static SolidColorBrush InputAwaited = ColorFromRgb(240, 150, 30);
        public static SolidColorBrush InputErroneus = ColorFromRgb(210, 40, 40);
        public static SolidColorBrush InputOk = ColorFromRgb(76, 160, 60);
        public static SolidColorBrush Disabled = ColorFromRgb(160, 160, 160);
        public static SolidColorBrush Enabled = ColorFromRgb(40, 40, 40);
        public static SolidColorBrush Link = ColorFromRgb(30, 90, 200);

        public static SolidColorBrush Controller1Border = ColorFromRgb(70, 110, 170);
        public static SolidColorBrush Controller1Header = ColorFromRgb(200, 215, 240);
        public static SolidColorBrush Controller2Border = ColorFromRgb(90, 140, 80);
        public static SolidColorBrush Controller2Header = ColorFromRgb(210, 235, 200);
        public static SolidColorBrush ControllerGradientBeg = ColorFromRgb(235, 240, 245);
        public static SolidColorBrush ControllerGradientEnd = ColorFromRgb(215, 222, 230);

        /// <summary>
        /// Gains: heating and auxiliary energy, solar heating, solar, internal.
        /// </summary>
        public static SolidColorBrush[] BarChartGainColors = new SolidColorBrush[]
        {
            ColorFromRgb(230, 120, 40), ColorFromRgb(250, 200, 40), ColorFromRgb(250, 230, 120), ColorFromRgb(150, 200, 90)
        };

        /// <summary>
        /// Losses: wall, roof, basement, window, heating, air.
        /// </summary>
        public static SolidColorBrush[] BarChartLossColors = new SolidColorBrush[]
        {
            ColorFromRgb(180, 80, 60), ColorFromRgb(200, 120, 90), ColorFromRgb(140, 110, 90),
            ColorFromRgb(90, 150, 210), ColorFromRgb(230, 150, 60), ColorFromRgb(160, 200, 230)
        };

        /// <summary>
        /// Each channel is cast to byte, so components are expected from 0 to 255.
        /// </summary>
        public static SolidColorBrush ColorFromRgb(int r, int g, int b)
        {
            return new SolidColorBrush(Color.FromRgb((byte)r, (byte)g, (byte)b));
        }

        /// <summary>
        /// DimDown: the colour darkened by the given percentage.
        /// </summary>
        public static SolidColorBrush DimDown(SolidColorBrush brush, double percent)
        {
            // Each channel is scaled by the same factor and truncated: 20 percent on (200, 100,
            // 50) gives factor 0.8 and (160, 80, 40). The result is a new opaque brush, because
            // Color.FromRgb sets full alpha.
            double factor = 1.0 - percent / 100.0;
            Color color = brush.Color;
            return ColorFromRgb((int)(color.R * factor), (int)(color.G * factor), (int)(color.B * factor));
        }

        public static Brush SetOpacityToColor(SolidColorBrush brush, double opacity)
        {
            // The input brush is left unchanged; opacity runs from 0 (transparent) to 1.
            return new SolidColorBrush(brush.Color) { Opacity = opacity };
        }

        /// <summary>
        /// SetGradientLinearColor: gives the stops with the given indices the colour.
        /// </summary>
        public static void SetGradientLinearColor(SolidColorBrush color, Brush gradientBrush, params int[] stopIndices)
        {
            // A brush that is not a GradientBrush, or null, is left as it is.
            GradientBrush brush = gradientBrush as GradientBrush;
            if (brush == null)
            {
                return;
            }
            foreach (int index in stopIndices)
            {
                // The stops change in place, so every element painted with this brush shows the
                // new colour; only the brush's Color is copied, not its Opacity.
                brush.GradientStops[index].Color = color.Color;
            }
        }

        public static Brush SetVerticalGradientLinearColor(GradientStop[] gradientStops)
        {
            // Start (0,0) and end (0,1) in relative coordinates run the stops from top to bottom.
            return new LinearGradientBrush(new GradientStopCollection(gradientStops), new Point(0, 0), new Point(0, 1));
        }

        public static Brush SetHorizontalGradientLinearColor(GradientStop[] gradientStops)
        {
            // End point (1,0) runs the stops from left to right.
            return new LinearGradientBrush(new GradientStopCollection(gradientStops), new Point(0, 0), new Point(1, 0));
        }
    }
}
