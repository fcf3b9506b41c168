/*
 * Code-behind for the second certificate print page control; construction just loads the
 * XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Markup;
using System.Windows.Resources;

namespace Prideno.Source.Controls.ModuleCertificate.Print
{
	public partial class CtCertificatePage02 : UserControl
	{
		public CtCertificatePage02()
		{
			InitializeComponent();
		}
	}
}
