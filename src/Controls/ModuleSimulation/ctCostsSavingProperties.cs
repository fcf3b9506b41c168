/*
 * Shows the costs-saving properties box and the default advice text while the control is enabled,
 * and hides both while it is disabled.
 */
using System.Windows;
using System.Windows.Controls;

namespace Prideno.Source.Controls.ModuleSimulation
{
	/// <summary>
	/// Interaction logic for ctCostsSavingProperties.xaml
	/// </summary>
	public partial class CtCostsSavingProperties : UserControl
	{
        /// <summary>
        /// Constructor
        /// </summary>
		public CtCostsSavingProperties()
		{
            this.InitializeComponent();
        }

        /// <summary>
        /// Reads the new enabled state from e.NewValue, so the two elements follow IsEnabled.
        /// </summary>
        private void Control_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue == true)
            {
                this.cbCostsSavingProperties.Visibility = Visibility.Visible;
                this.tbDefaultAdvice.Visibility = Visibility.Visible;
            }
            else
            {
                // Hidden still reserves the elements' layout space, so neighbouring content does
                // not move when the control is disabled.
                this.cbCostsSavingProperties.Visibility = Visibility.Hidden;
                this.tbDefaultAdvice.Visibility = Visibility.Hidden;
            }
        }
    }
}
