using System.Windows;
using System.Windows.Controls;
using Prideno.Source.Utility.CustomControls;

namespace Prideno.Source.Utility.Validator
{
    /// <summary>
    /// ValidationHelper: marks input fields that fail a question's own checks (beside the binding's
    /// input rules).
    /// </summary>
    public static class ValidationHelper
    {
        /// <summary>
        /// SetValidationErrorMarker: red border and the message as tool tip.
        /// </summary>
        public static void SetValidationErrorMarker(TextBox textBox, string message)
        {
            textBox.BorderBrush = CustomColors.InputErroneus;
            textBox.ToolTip = message;
        }

        /// <summary>
        /// ResetValidationErrorMarker: removes the markers; false if a field still breaks its
        /// input rule.
        /// </summary>
        public static bool ResetValidationErrorMarker(params TextBox[] textBoxes)
        {
            bool result = true;
            foreach (TextBox textBox in textBoxes)
            {
                if (textBox == null)
                {
                    continue;
                }
                textBox.ClearValue(Control.BorderBrushProperty);
                textBox.ClearValue(FrameworkElement.ToolTipProperty);
                if (Validation.GetHasError(textBox))
                {
                    result = false;
                }
            }
            return result;
        }
    }
}
