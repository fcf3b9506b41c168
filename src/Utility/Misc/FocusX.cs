/*
 * Moves logical and keyboard focus to a WPF element from a thread-pool work item that calls back
 * onto the element's dispatcher, so the caller returns before focus changes. FocusDelayed also
 * waits 100 ms on the pool thread before doing so.
 */
namespace Prideno.Source.Utility.Misc
{
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;
    using System.Threading;

    /// <summary>
    /// FocusX
    /// </summary>
    internal static class FocusX
    {
        private static bool m_isWorking = false;

        public static void FocusDelayed(UIElement element)
        {

            ThreadPool.QueueUserWorkItem((objectElem) =>
            {
                if (!m_isWorking)
                {
                    // The sleep blocks only the pool thread, so the UI thread keeps processing
                    // input and layout during the delay.
                    System.Threading.Thread.Sleep(100);
                    UIElement elem = (System.Windows.UIElement)objectElem;
                    // Focus and Keyboard.Focus must run on the thread that owns the element, hence
                    // Dispatcher.Invoke; the pool thread waits until that call finishes.
                    elem.Dispatcher.Invoke(DispatcherPriority.Normal,
                        (MethodInvoker)delegate()
                    {
                        elem.Focus();               // Set Logical Focus
                        Keyboard.Focus(elem);       // Set Keyboard Focus
                        m_isWorking = false;
                    }
                    );
                }
            }, element);
        }

        public static void Focus(UIElement element)
        {

            // Unlike FocusDelayed there is no wait, but the focus change still runs later as a
            // separate dispatcher operation, not within the caller's call.
            ThreadPool.QueueUserWorkItem((objectElem) =>
            {
                UIElement elem = (System.Windows.UIElement)objectElem;
                elem.Dispatcher.Invoke(DispatcherPriority.Normal,
                    (MethodInvoker)delegate()
                {
                    elem.Focus();               // Set Logical Focus
                    Keyboard.Focus(elem);       // Set Keyboard Focus
                }
                );
            }, element);
        }

        private delegate void MethodInvoker();

    }
}
