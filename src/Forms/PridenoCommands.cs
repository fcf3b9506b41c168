/*
 * Defines three routed commands, for save-as, next and previous. Their keyboard shortcuts are
 * attached once, in the static constructor.
 */
using System.Windows;
using System.Windows.Input;

namespace Prideno.Source.Forms
{
    static class PridenoCommands
    {
        public static RoutedUICommand SaveAs = new RoutedUICommand("", "SaveAs", typeof(PridenoCommands));
        public static RoutedUICommand Next = new RoutedUICommand("", "Next", typeof(PridenoCommands));
        public static RoutedUICommand Previous = new RoutedUICommand("", "Previous", typeof(PridenoCommands));
        
        static PridenoCommands()
        {
            // Save As
            SaveAs.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Control | ModifierKeys.Shift));
            // Besides Ctrl+Shift+S, the standard Save As gestures are copied, so either set
            // triggers this command.
            SaveAs.InputGestures.AddRange(ApplicationCommands.SaveAs.InputGestures);
            // Next
            Next.InputGestures.Add(new KeyGesture(Key.Right, ModifierKeys.Alt));
            // Key.Next is Page Down and Key.Prior below is Page Up, so Alt with an arrow or a page
            // key, plus the standard page navigation gestures, drives these commands.
            Next.InputGestures.Add(new KeyGesture(Key.Next, ModifierKeys.Alt));
            Next.InputGestures.AddRange(NavigationCommands.NextPage.InputGestures);
            // Previous
            Previous.InputGestures.Add(new KeyGesture(Key.Left, ModifierKeys.Alt));
            Previous.InputGestures.Add(new KeyGesture(Key.Prior, ModifierKeys.Alt));
            Previous.InputGestures.AddRange(NavigationCommands.PreviousPage.InputGestures);
        }
    }
}
