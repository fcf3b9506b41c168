/*
 * Code-behind for the third certificate print page, loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;


namespace Prideno.Source.Controls.ModuleCertificate.Print
{
	public partial class CtCertificatePage03 : UserControl
	{
		public CtCertificatePage03()
		{
			InitializeComponent();
		}
	}
}
