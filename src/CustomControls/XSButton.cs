/*
 * Defines a toggle button that has no drawing logic of its own and takes its whole look from a
 * style keyed on its own type. It only registers dependency properties that such a template can
 * bind to: corner rounding, an outer and an inner border, a glow brush and highlight settings. All
 * registration happens once, in the static constructor. The new properties are registered without
 * metadata, so they start at their type's default: a null brush, a zero thickness and a zero
 * brightness.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace Prideno.Source.Controls.CustomControls
{
    public class XSButton : ToggleButton
    {
        #region Components

        public static readonly DependencyProperty CornerRadiusProperty;
        public static readonly DependencyProperty OuterBorderBrushProperty;
        public static readonly DependencyProperty OuterBorderThicknessProperty;
        public static readonly DependencyProperty InnerBorderBrushProperty;
        public static readonly DependencyProperty InnerBorderThicknessProperty;
        public static readonly DependencyProperty GlowColorProperty;
        /// <summary>
        /// Registered with type ControlTemplate and exposed without a CLR wrapper, so code reaches
        /// it only through GetValue and SetValue with this field.
        /// </summary>
        public static readonly DependencyProperty HighlightAppearanceProperty;
        public static readonly DependencyProperty HighlightMarginProperty;
        public static readonly DependencyProperty HighlightBrightnessProperty;

        #endregion

        #region Properties

        public Brush GlowColor
        {
            get { return (SolidColorBrush)GetValue(GlowColorProperty); }
            set { SetValue(GlowColorProperty, value); }
        }

        public CornerRadius CornerRadius
        {
            get { return (CornerRadius)this.GetValue(CornerRadiusProperty); }
            set { this.SetValue(CornerRadiusProperty, value); }
        }

        public Brush OuterBorderBrush
        {
            get { return (Brush)this.GetValue(OuterBorderBrushProperty); }
            set { this.SetValue(OuterBorderBrushProperty, value); }
        }

        public Thickness OuterBorderThickness
        {
            get { return (Thickness)this.GetValue(OuterBorderThicknessProperty); }
            set { this.SetValue(OuterBorderThicknessProperty, value); }
        }

        public Brush InnerBorderBrush
        {
            get { return (Brush)this.GetValue(InnerBorderBrushProperty); }
            set { this.SetValue(InnerBorderBrushProperty, value); }
        }

        public Thickness InnerBorderThickness
        {
            get { return (Thickness)this.GetValue(InnerBorderThicknessProperty); }
            set { this.SetValue(InnerBorderThicknessProperty, value); }
        }

        public Thickness HighlightMargin
        {
            get { return (Thickness)GetValue(HighlightMarginProperty); }
            set { SetValue(HighlightMarginProperty, value); }
        }

        /// <summary>
        /// Stored as a byte, so it ranges from 0 to 255 and defaults to 0.
        /// </summary>
        public byte HighlightBrightness
        {
            get { return (byte)GetValue(HighlightBrightnessProperty); }
            set { SetValue(HighlightBrightnessProperty, value); }
        }

        #endregion
        #region Constructor

        static XSButton()
        {
            // AddOwner reuses Border's existing CornerRadius property, so its default and metadata
            // come from Border, and a template can hand the value straight to a Border element.
            CornerRadiusProperty = Border.CornerRadiusProperty.AddOwner(typeof(XSButton));
            OuterBorderBrushProperty = DependencyProperty.Register("OuterBorderBrush", typeof(Brush), typeof(XSButton));
            OuterBorderThicknessProperty = DependencyProperty.Register("OuterBorderThickness", typeof(Thickness), typeof(XSButton));
            InnerBorderBrushProperty = DependencyProperty.Register("InnerBorderBrush", typeof(Brush), typeof(XSButton));
            InnerBorderThicknessProperty = DependencyProperty.Register("InnerBorderThickness", typeof(Thickness), typeof(XSButton));
            GlowColorProperty = DependencyProperty.Register("GlowColor", typeof(SolidColorBrush), typeof(XSButton));

            HighlightAppearanceProperty = DependencyProperty.Register("HighlightAppearance", typeof(ControlTemplate), typeof(XSButton));
            HighlightMarginProperty = DependencyProperty.Register("HighlightMargin", typeof(Thickness), typeof(XSButton));
            HighlightBrightnessProperty = DependencyProperty.Register("HighlightBrightness", typeof(byte), typeof(XSButton));

            // Overriding DefaultStyleKey makes WPF look for the style keyed by typeof(XSButton)
            // instead of the ToggleButton style, so the button gets its template only if a
            // matching style exists in the theme resources.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(XSButton),
                new FrameworkPropertyMetadata(typeof(XSButton)));
        }

        #endregion

        #region Event Handling

        private static void OnHighlightStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            XSButton button = (XSButton)d;
        }
        #endregion
    }
}
