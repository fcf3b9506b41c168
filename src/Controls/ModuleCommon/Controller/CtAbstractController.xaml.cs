/*
 * A WPF base control for a panel with a header that can be selected, expanded and collapsed.
 * Subclasses supply the border, header and content grid by overriding the virtual getters, and
 * then call InitializeBase to wire events and paint backgrounds. The code relies on those getters
 * returning the same instance on every call: events are attached to one returned header and later
 * changes go to another returned one, and the base versions build a fresh object each time.
 * Expanding animates width and then height. Collapsing reverses that order. Deselecting dims the
 * header to Gainsboro and keeps the previous brush so it can be restored.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Prideno.Source.Utility.CustomControls;

// Use department prefixes for naming controls
// textbox -> tb
// label -> lb
// combobox -> cb
// datagrid -> dg

namespace Prideno.Source.Controls.ModuleCommon.Controller
{
    public class CtAbstractController : UserControl, INotifyPropertyChanged
    {
        #region attributes
        /// <summary>
        /// Registered in the static constructor with a Gray default; OnControllerBorderBrushChanged
        /// runs only when a different value is set, not for the default.
        /// </summary>
        public static readonly DependencyProperty ControllerBorderBrushProperty;
        /// <summary>
        /// Registered with a Gainsboro default; changes repaint the header gradient and refresh the
        /// header's radio button and expander state.
        /// </summary>
        public static readonly DependencyProperty ControllerHeaderBackgroundProperty;
        private string m_header = "";
        /// <summary>
        /// The header brush saved by the IsSelected setter on deselect, so reselecting can put it
        /// back; it stays null until the first deselect.
        /// </summary>
        private SolidColorBrush m_controllerHeaderBackgroundUndimmed;
        /// <summary>
        /// Starts true, so the first selection change that has any effect is a deselect.
        /// </summary>
        private bool m_isSelected = true;
        private bool m_isExpanded;
        private double m_unexpandedWidth;
        private double m_unexpandedHeight;
        /// <summary>
        /// Defaults to the same 350 that SetDimensions gives the unexpanded width, so expanding
        /// leaves the width unchanged unless ExpandedWidth is set.
        /// </summary>
        private double m_expandedWidth = 350;
        /// <summary>
        /// True only while SetIsSelectedNoTrigger is running; it is protected so derived code can
        /// tell user-driven selection from programmatic selection.
        /// </summary>
        protected bool m_supressTrigger;
        #endregion


        #region constructor
        /// <summary>
        /// Fixes the collapsed size at 126 high and, through SetDimensions, 350 wide before any
        /// subclass layout runs.
        /// </summary>
        public CtAbstractController()
        {
            Height = UnexpandedHeight = 126;
            SetDimensions();
        }
        #endregion


        #region attributes / events
        #region static
        static CtAbstractController()
        {
            ControllerBorderBrushProperty = DependencyProperty.Register("ControllerBorderBrush", typeof(Brush), typeof(CtAbstractController), new FrameworkPropertyMetadata(Brushes.Gray, new PropertyChangedCallback(OnControllerBorderBrushChanged)));
            ControllerHeaderBackgroundProperty = DependencyProperty.Register("ControllerHeaderBackground", typeof(Brush), typeof(CtAbstractController), new FrameworkPropertyMetadata(Brushes.Gainsboro, new PropertyChangedCallback(OnControllerHeaderBackgroundChanged)));
        }
        #endregion

        #region initialization
        /// <summary>
        /// Each call adds the event handlers again, so calling it twice makes every handler run
        /// twice; call it once, after the subclass's named parts exist.
        /// </summary>
        public void InitializeBase()
        {
            SetDimensions();
            HorizontalAlignment = HorizontalAlignment.Left;
            SetBorder(false);
            Grid grid = GetControllerContainerGrid();
            Grid bgGrid = GetControllerContainerBackgroundGrid();
            SizeChanged += CtAbstractController_SizeChanged;
            MouseEnter += CtAbstractController_MouseEnter;
            MouseLeave += CtAbstractController_MouseLeave;
            MouseDown += CtAbstractController_MouseDown;
            CtAbstractControllerHeader header = GetControllerHeader();
            header.ExpanderClick += header_ExpanderClick;
            header.SelectedClick += header_SelectedClick;
            if (grid != null)
            {
                AdaptContentWidth();
                // Vertical gradient running from the end colour at offset 0.1, through the begin
                // colour at 0.5, to white at the bottom.
                Brush bgLineUp = CustomColors.SetVerticalGradientLinearColor(new GradientStop[] { new GradientStop(Colors.White, 1), new GradientStop(CustomColors.ControllerGradientBeg.Color, 0.5), new GradientStop(CustomColors.ControllerGradientEnd.Color, 0.1) });
                // With a separate background grid the gradient goes behind the content and the
                // content grid stays white; otherwise the content grid takes the gradient itself.
                if (bgGrid != null)
                {
                    bgGrid.Background = bgLineUp;
                    grid.Background = Brushes.White;
                }
                else grid.Background = bgLineUp;
            }
            // Hidden, not Collapsed, so the button keeps its layout space when absent.
            header.btInfo.Visibility = HasInfoButton() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
        }
        #endregion


        #region INotify
        /// <summary>
        /// Copying the delegate to a local first avoids a race with a subscriber that unsubscribes
        /// between the null check and the call.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Drops every PropertyChanged subscriber at once; the mouse and header handlers added by
        /// InitializeBase stay attached.
        /// </summary>
        public void UnsubscribeEvents()
        {
            PropertyChanged = null;
        }
        #endregion
        #endregion


        #region methods
        #region overwrites
        protected virtual Border GetControllerBorder()
        {
            return new Border();
        }

        protected virtual CtAbstractControllerHeader GetControllerHeader()
        {
            return new CtAbstractControllerHeader();
        }

        protected virtual Grid GetControllerContainerGrid()
        {
            return new Grid();
        }

        /// <summary>
        /// Null tells InitializeBase that no separate background layer exists, so the gradient goes
        /// onto the content grid.
        /// </summary>
        protected virtual Grid GetControllerContainerBackgroundGrid()
        {
            return null;
        }

        protected virtual bool HasInfoButton()
        {
            return false;
        }
        
        protected virtual bool IsAcceptingMouseOver()
        {
            return false;
        }

        protected virtual bool IsSelectable()
        {
            return false;
        }

        protected virtual bool IsExpandable()
        {
            return false;
        }

        protected virtual void OnMouseDown()
        {
        }

        /// <summary>
        /// Runs every time IsExpanded is set, even to its current value; overrides that skip the
        /// base call lose the resize.
        /// </summary>
        protected virtual void OnExpanderChanged(bool isExpanded)
        {
            HandleExpansion(isExpanded);
        }
        #endregion



        /// <summary>
        /// The expanded height target is the current content grid height plus the header height, so
        /// the content must already be laid out when this runs.
        /// </summary>
        protected void HandleExpansion(bool setToExpanded)
        {
            if (setToExpanded)
            {
                DoubleAnimation widthAnimation = CreateAnimateExpansionWidth(m_expandedWidth);
                DoubleAnimation heightAnimation = CreateAnimateExpansionHeight(GetControllerContainerGrid().ActualHeight + GetControllerHeader().ActualHeight);
                AnimateExpansionOn(widthAnimation, heightAnimation);
            }
            if (!setToExpanded)
            {
                DoubleAnimation widthAnimation = CreateAnimateExpansionWidth(m_unexpandedWidth);
                DoubleAnimation heightAnimation = CreateAnimateExpansionHeight(UnexpandedHeight);
                AnimateExpansionOff(widthAnimation, heightAnimation);
            }
        }

        /// <summary>
        /// Height NaN means auto size, so the expanded control grows with its content; the
        /// collapsed state goes back to the fixed UnexpandedHeight.
        /// </summary>
        protected void HandleExpansionNoAnimation(bool setToExpanded)
        {
            if (setToExpanded)
            {
                Width = m_expandedWidth;
                Height = Double.NaN;
            }
            if (!setToExpanded)
            {
                Width = m_unexpandedWidth;
                Height = UnexpandedHeight;
            }
        }
        #endregion


        #region callbacks
        private static void OnControllerBorderBrushChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source != null)
            {
                // The cast accepts only a SolidColorBrush; any other Brush throws
                // InvalidCastException here.
                var borderColor = (SolidColorBrush)e.NewValue;
                var lightColor = new Color();
                lightColor.ScR = borderColor.Color.ScR;
                lightColor.ScG = borderColor.Color.ScG;
                lightColor.ScB = borderColor.Color.ScB;
                // Keeps the RGB channels and sets alpha to half, giving a lighter, translucent
                // version of the chosen border colour.
                lightColor.ScA = 0.5f;
                var c = source as CtAbstractController;
                c.GetControllerBorder().BorderBrush = new SolidColorBrush(lightColor);
                c.GetControllerBorder().Background = Brushes.WhiteSmoke;
            }
        }

        private static void OnControllerHeaderBackgroundChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            if (source != null)
            {
                var c = source as CtAbstractController;
                var header = c.GetControllerHeader();
                // The 1.2 offset lies past the end of the gradient, so at the right edge the
                // chosen colour is not yet fully reached.
                header.gdHeaderBackground.Background = CustomColors.SetHorizontalGradientLinearColor(new GradientStop[] { new GradientStop(((SolidColorBrush)e.NewValue).Color, 1.2), new GradientStop(Colors.White, 0.3) });
                header.rbSelected.Visibility = c.IsSelectable() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                header.rbSelected.IsChecked = c.m_isSelected;
                header.exExpander.Visibility = c.IsExpandable() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }
        #endregion


        #region event handlers
        private void CtAbstractController_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A negative left margin makes the control grow leftwards. For example, with an
            // unexpanded width of 350 and a width of 500, the margin becomes -150. Width reads the
            // animated value while an animation runs.
            this.Margin = new Thickness(m_unexpandedWidth - Width, this.Margin.Top, this.Margin.Right, this.Margin.Bottom);
            AdaptContentWidth();
        }

        private void CtAbstractController_MouseLeave(object sender, MouseEventArgs e)
        {
            SetBorder(false);
        }

        private void CtAbstractController_MouseEnter(object sender, MouseEventArgs e)
        {
            SetBorder(true);
        }

        /// <summary>
        /// Clicking anywhere on the control selects it, but only when IsSelectable allows it, and
        /// then runs the subclass hook.
        /// </summary>
        private void CtAbstractController_MouseDown(object sender, MouseButtonEventArgs e)
        {
            SetIsSelectedNoTrigger(true);
            OnMouseDown();
        }

        private void header_ExpanderClick(object sender, EventArgs e)
        {
            // Copies the header expander's state into IsExpanded, which starts the resize through
            // OnExpanderChanged.
            if (IsExpandable()) IsExpanded = GetControllerHeader().IsExpanded;
        }

        private void header_SelectedClick(object sender, EventArgs e)
        {
            SetIsSelectedNoTrigger(true);
            OnMouseDown();
        }
        #endregion


        #region helper methods
        private void SetBorder(bool isMouseOver)
        {
            Border border = GetControllerBorder();
            if (border != null)
            {
                // The hover style trades one pixel of padding for one pixel of border, so the
                // total inset stays at 2 and the content does not shift.
                if (isMouseOver && IsAcceptingMouseOver())
                {
                    border.BorderThickness = new Thickness(2);
                    border.Margin = new Thickness(8);
                    border.Padding = new Thickness(0);
                }
                else
                {
                    border.BorderThickness = new Thickness(1);
                    border.Margin = new Thickness(8);
                    border.Padding = new Thickness(1);
                }
            }
        }

        private void SetDimensions()
        {
            FontSize = 11;
            Width = UnexpandedWidth = 350;
            HorizontalAlignment = HorizontalAlignment.Left;
        }

        public void AdaptContentWidth()
        {
            // Leaves 18 pixels for the border margin, thickness and padding; for example, a width
            // of 350 gives the content 332. When Width is NaN the result is NaN, which means auto
            // width.
            GetControllerContainerGrid().Width = Width - 18;
        }

        private DoubleAnimation CreateAnimateExpansionWidth(double to)
        {
            // When Width is NaN (auto), the animation starts at its target so it never animates
            // from NaN; width changes over 0.3 seconds.
            return new DoubleAnimation() {
                From = Double.IsNaN(this.Width) ? to : this.Width,
                To = to,
                Duration = new Duration(TimeSpan.FromSeconds(0.3))
            };
        }

        private DoubleAnimation CreateAnimateExpansionHeight(double to)
        {
            // Same NaN fallback as the width animation, with a shorter 0.1 second run.
            return new DoubleAnimation() {
                From = Double.IsNaN(this.Height) ? to : this.Height,
                To = to,
                Duration = new Duration(TimeSpan.FromSeconds(0.1))
            };
        }

        /// <summary>
        /// Width grows first. When it finishes, the animation is removed and its end value stored
        /// as the local Width, because an animation that holds its end value would otherwise keep
        /// overriding later Width writes. Then height animates, and ends at NaN so the expanded
        /// control auto-sizes.
        /// </summary>
        private void AnimateExpansionOn(DoubleAnimation widthAnimation, DoubleAnimation heightAnimation)
        {
            widthAnimation.Completed += (dependecyObject, eventArgs) =>
            {
                if (heightAnimation != null)
                {
                    this.BeginAnimation(WidthProperty, null);
                    this.Width = (double)widthAnimation.To;
                    heightAnimation.Completed += (senderh, eh) =>
                    {
                        this.BeginAnimation(HeightProperty, null);
                        this.Height = Double.NaN;
                    };
                    this.BeginAnimation(HeightProperty, heightAnimation);

                }
            };
            this.BeginAnimation(WidthProperty, widthAnimation);
        }

        /// <summary>
        /// Collapsing shrinks height first and width only after the height animation completes;
        /// each animation is removed on completion and its end value written back as the local
        /// value.
        /// </summary>
        private void AnimateExpansionOff(DoubleAnimation widthAnimation, DoubleAnimation heightAnimation)
        {
            heightAnimation.Completed += (senderh, eh) =>
            {
                this.BeginAnimation(HeightProperty, null);
                this.Height = (double)heightAnimation.To;
                if (widthAnimation != null)
                {
                    widthAnimation.Completed += (senderw, ew) =>
                    {
                        this.BeginAnimation(WidthProperty, null);
                        this.Width = (double)widthAnimation.To;
                    };
                    this.BeginAnimation(WidthProperty, widthAnimation);
                }
            };
            this.BeginAnimation(HeightProperty, heightAnimation);
        }
        #endregion



        #region properties
        public Brush ControllerBorderBrush
        {
            get { return (Brush)GetValue(ControllerBorderBrushProperty); }
            set { SetValue(ControllerBorderBrushProperty, value); }
        }

        public Brush ControllerHeaderBackground
        {
            get { return (Brush)GetValue(ControllerHeaderBackgroundProperty); }
            set { SetValue(ControllerHeaderBackgroundProperty, value); }
        }

        public string Header
        {
            get { return m_header; }
            set
            {
                m_header = value;
                var header = GetControllerHeader();
                // The header label is updated on each set; the stored text is what the getter
                // returns.
                if (header != null) header.lbHeader.Content = m_header;
            }
        }

        public bool IsSelected
        {
            get { return m_isSelected; }
            set
            {
                // Setting the current value again does nothing, so the background is not saved or
                // dimmed twice.
                if (value != m_isSelected)
                {
                    m_isSelected = value;
                    if (m_isSelected)
                    {
                        // On reselect the saved brush comes back; if nothing was saved, the
                        // current brush is assigned to itself, which leaves the value unchanged.
                        ControllerHeaderBackground = m_controllerHeaderBackgroundUndimmed == null ? ControllerHeaderBackground : m_controllerHeaderBackgroundUndimmed;
                    }
                    else
                    {
                        // The current brush is saved before dimming; this cast fails if the header
                        // background is not a SolidColorBrush.
                        m_controllerHeaderBackgroundUndimmed = (SolidColorBrush)ControllerHeaderBackground;
                        ControllerHeaderBackground = Brushes.Gainsboro;
                    }
                    // The radio button is refreshed here as well as in the background callback,
                    // because that callback does not run when the background value stays the same.
                    var header = GetControllerHeader();
                    if (header != null)
                    {
                        header.rbSelected.Visibility = IsSelectable() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
                        header.rbSelected.IsChecked = m_isSelected;
                    }
                }
            }
        }

        public void SetIsSelectedNoTrigger(bool isSelected)
        {
            // On controls that are not selectable this does nothing, so clicks never change
            // IsSelected there.
            if (IsSelectable())
            {
                m_supressTrigger = true;
                if (IsSelected != isSelected) IsSelected = isSelected;
                m_supressTrigger = false;
            }
        }

        public bool IsExpanded
        {
            get { return m_isExpanded; }
            set
            {
                // Stores the state and syncs the header first, so OnExpanderChanged sees the new
                // value.
                SetIsExpandedNoTrigger(value);
                OnExpanderChanged(m_isExpanded);
            }
        }

        public void SetIsExpandedNoTrigger(bool isExpanded)
        {
            m_isExpanded = isExpanded;
            var header = GetControllerHeader();
            // The header is written only when its state differs, avoiding a redundant update when
            // the change came from the header itself.
            if (header != null && header.IsExpanded != m_isExpanded) header.IsExpanded = m_isExpanded;
        }

        public double UnexpandedWidth
        {
            get { return m_unexpandedWidth; }
            set { m_unexpandedWidth = value; }
        }

        public double UnexpandedHeight
        {
            get { return m_unexpandedHeight; }
            set { m_unexpandedHeight = value; }
        }

        public double ExpandedWidth
        {
            get { return m_expandedWidth; }
            set { m_expandedWidth = value; }
        }
        #endregion
    }
}
