/*
 * Code-behind for the first certificate print page control, whose constructor only loads its XAML
 * layout.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using System.Windows.Media.Animation;

namespace Prideno.Source.Controls.ModuleCertificate.Print
{
	public partial class CtCertificatePage01 : UserControl
	{
		public CtCertificatePage01()
		{
			InitializeComponent();
		}
	}
}
