/*
 * Hosts a given user control in a popup window anchored at a screen point, usually the top-left of
 * another control. The popup is kept inside its owner window and the working area of the screen.
 * The position is computed when the window is built and again on every activation. An OkClick
 * event lets the caller react before the window closes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Forms
{
    public partial class FmPopup
    {
        #region private methods

        private static Point GetCoordinates(ContentControl control)
        {
            // Converts the control's own origin to screen coordinates; WPF throws if the control
            // is not part of a shown window.
            return control.PointToScreen(new Point(0, 0));
        }

        #endregion

        #region construction and initialization

        public FmPopup(ContentControl control, string header, UserControl ctContent)
            : this(FmPopup.GetCoordinates(control), header, ctContent)
        {
        }

        public FmPopup(Point point, string header, UserControl ctContent)
        {
            // The owner must be set before AdaptPosition runs, because it reads the owner's
            // bounds.
            Owner = App.Current.MainWindow;
            m_point = point;

            InitializeComponent();
            Title = " " + header;
            if (ctContent != null)
            {
                gdContent.Children.Add(ctContent);
            }
            // This first placement may use a size that is not yet measured; Window_Activated
            // repeats it.
            AdaptPosition();
        }

        #endregion

        #region event handler

        private void Window_Activated(object sender, EventArgs e)
        {
            AdaptPosition();
        }

        private void btOk(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Enter clicks this default button without moving the focus; taking the focus from the
            // text box here makes it hand its typed value to its binding, as a mouse click does.
            ((Button)sender).Focus();
            // Subscribers run before Close, while the popup and its content are still open.
            OnOkClick();
            Close();
        }

        #endregion

        #region eventing

        public event EventHandler OkClick;

        protected virtual void OnOkClick()
        {
            if (OkClick != null)
            {
                OkClick(this, new EventArgs());
            }
        }
        #endregion

        private void AdaptPosition()
        {
            double left = 0;
            double top = 0;
            double screenMargin = 20;
            // If the right edge would pass the owner's right edge, the popup is pulled in to end
            // 20 units inside it; for example owner at 0 with width 1000, popup width 300 and X
            // 800 give 800+300 > 1000, so left = 1000-300-20 = 680.
            left = m_point.X - this.Margin.Left + this.ActualWidth > Owner.Left + Owner.ActualWidth ? Owner.Left + Owner.ActualWidth - this.ActualWidth - screenMargin : m_point.X - this.Margin.Left;
            top = m_point.Y - this.Margin.Top + this.ActualHeight > Owner.Top + Owner.ActualHeight ? Owner.Top + Owner.ActualHeight - this.ActualHeight - screenMargin : m_point.Y - this.Margin.Top;
            // A second clamp uses the working area of the screen holding the anchor point, so the
            // popup stays on screen even when the owner extends past a screen edge.
            WpfScreen screen = WpfScreen.GetScreenFrom(m_point);
            Rect workspace = screen.WorkingArea;
 
            if (top +this.ActualHeight > workspace.Top + workspace.Height)
            {
                top = workspace.Top +workspace.Height - this.ActualHeight - screenMargin;
            }
            if (left + this.ActualWidth - this.Margin.Right > workspace.Left +workspace.Width)
            {
                left = workspace.Left +workspace.Width - this.ActualWidth - screenMargin;
            }
            Left = left;
            Top = top;
        }
 
        /// <summary>
        /// Anchor in screen coordinates; the constructor sets it before the first AdaptPosition.
        /// </summary>
        private Point m_point;
    }
}
