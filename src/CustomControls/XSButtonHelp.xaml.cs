/*
 * Wraps an inner button and re-exposes its click as a bubbling routed Click event owned by
 * XSButtonHelp, so containers can handle Click on this control directly.
 */
using System.Windows;

namespace Prideno.Source.Controls.CustomControls
{
    /// <summary>
    /// Interaction logic for XSButtonHelp.xaml
    /// </summary>
    public partial class XSButtonHelp
    {
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent("Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(XSButtonHelp));
        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        private void XSButton_Click(object sender, RoutedEventArgs e)
        {
            // RaiseEvent marks this control as the event source, so listeners see XSButtonHelp
            // rather than the inner button.
            RaiseEvent(new RoutedEventArgs(XSButtonHelp.ClickEvent));
        }

        public XSButtonHelp()
        {
            this.InitializeComponent();
        }
    }
}
