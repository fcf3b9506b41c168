using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Prideno.Themes
{
    /// <summary>
    /// Code-behind of the application-wide resources. App.OnStartup registers these handlers as
    /// class handlers for every TextBox, so a box selects its whole text when it is entered.
    /// </summary>
    public partial class resGlobalStyles
    {
        public static void TextBox_GotFocusHandler(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }

        /// <summary>
        /// The first click into a box only focuses it, so the selection made on focus is kept
        /// instead of being replaced by the caret.
        /// </summary>
        public static void TextBox_SelectivelyIgnoreMouseButtonHandler(object sender, MouseButtonEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            if (!textBox.IsKeyboardFocusWithin)
            {
                textBox.Focus();
                e.Handled = true;
            }
        }

        public static void TextBox_SelectAllTextHandler(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
        }
    }
}
