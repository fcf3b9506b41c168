/*
 * Code-behind for a collapsible header strip. Each of its three buttons marks its routed click as
 * handled, then raises a plain .NET event (InfoClick, ExpanderClick or SelectedClick) through a
 * protected virtual On* method. A mouse press on the background grid flips the expander instead.
 * IsExpanded keeps no state of its own, since exExpander holds it. GetInfoButtonPosition lets a
 * host place something beside the info button in screen coordinates.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prideno.Source.Controls.ModuleCommon.Controller
{
    public partial class CtAbstractControllerHeader : UserControl
    {
        /// <summary>
        /// Raised with an empty EventArgs, so subscribers learn only which header instance sent it.
        /// </summary>
        public event EventHandler InfoClick;
        public event EventHandler ExpanderClick;
        public event EventHandler SelectedClick;

        //#################################################################################################################################################
        //Ctor
        //#################################################################################################################################################
        public CtAbstractControllerHeader()
        {
            InitializeComponent();
        }

        //#################################################################################################################################################
        //Misc
        //#################################################################################################################################################
        public System.Windows.Point GetInfoButtonPosition()
        {
            // The point (ActualWidth, 0) in button space is the top-right corner, so a 20-wide
            // button gives (20, 0) before conversion. PointToScreen throws if the control is not
            // yet connected to a presentation source, so call this only once the header is shown.
            return btInfo.PointToScreen(new System.Windows.Point(btInfo.ActualWidth, 0));
        }

        //#################################################################################################################################################
        //Events
        //#################################################################################################################################################
        private void XSButtonInfo_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // Marking the click handled stops it bubbling further, so an ancestor listening for
            // Click does not react to this button as well.
            e.Handled = true;
            OnInfoClick();
        }
        /// <summary>
        /// Subclasses can override this to add work around raising the event, while the XAML-wired
        /// handler stays private.
        /// </summary>
        protected virtual void OnInfoClick()
        {
            if (InfoClick != null) InfoClick(this, new EventArgs());
        }

        private void XSButton_Expander(object sender, RoutedEventArgs e)
        {
            // Same pattern as the info button: the click stops here and only the ExpanderClick
            // event carries it on.
            e.Handled = true;
            OnExpanderClick();
        }

        protected virtual void OnExpanderClick()
        {
            if (ExpanderClick != null) ExpanderClick(this, new EventArgs());
        }

        private void XSButton_Selected(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            e.Handled = true;
            OnSelectedClick();
        }

        protected virtual void OnSelectedClick()
        {
            if (SelectedClick != null) SelectedClick(this, new EventArgs());
       }

        /// <summary>
        /// Any mouse button pressed on the background toggles the expander, not just the left one.
        /// </summary>
        private void gdHeaderBackground_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The toggle goes through the property, so exExpander stays the single holder of the
            // expanded state.
            IsExpanded = !IsExpanded;
        }

        //#################################################################################################################################################
        //Properties
        //#################################################################################################################################################
        public bool IsExpanded
        {
            get
            {
                return exExpander.IsExpanded;
            }
            set
            {
                exExpander.IsExpanded = value;
            }
        }
    }
}
