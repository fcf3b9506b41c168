// [LIC:DEMO+ START]
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

using Prideno.Source.Utility.License;


namespace Prideno.Source.Controls.CustomControls
{
	/// <summary>
	/// Interaction logic for CtDemoLabel.xaml
	/// </summary>
	public partial class CtDemoLabel : UserControl
	{
		//================================
		// Dependency properties
		//================================
		public static readonly DependencyProperty LabelForegroundProperty;
		/// <summary>
		/// Defaults are Silver text and "Demo". Each change callback writes straight into
		/// tbValLabel, alongside the XAML bindings that read the same properties through the
		/// DataContext.
		/// </summary>
		static CtDemoLabel()
		{
			// Set default control background brush
			FrameworkPropertyMetadata labelForegroundMD = new FrameworkPropertyMetadata(
				Brushes.Silver,
				new PropertyChangedCallback(OnLabelForegroundChanged));
			// Register control dependency properties
			LabelForegroundProperty = DependencyProperty.Register("LabelForeground", typeof(Brush), typeof(CtDemoLabel), labelForegroundMD);

			FrameworkPropertyMetadata labelContentMD = new FrameworkPropertyMetadata(
				"Demo",
				new PropertyChangedCallback(OnLabelContentChanged));
			// Register control dependency properties
			LabelContentProperty = DependencyProperty.Register("LabelContent", typeof(string), typeof(CtDemoLabel), labelContentMD);
		}
		//
		// Callback functions that are invoked when dependency property changes
		//
		private static void OnLabelForegroundChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			if (source != null && (source as CtDemoLabel)!=null)
			{
				(source as CtDemoLabel).tbValLabel.Foreground = (System.Windows.Media.Brush)e.NewValue;
			}
		}
		//================================
		// CLR properties
		//================================
		public Brush LabelForeground
		{
			get { return (Brush)GetValue(LabelForegroundProperty); }
			set { SetValue(LabelForegroundProperty, value); }
		}

		//
		// Content 
		//
		public static readonly DependencyProperty LabelContentProperty;
		//
		// Callback functions that are invoked when dependency property changes
		//
		private static void OnLabelContentChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			if (source != null && (source as CtDemoLabel)!=null)
			{
				(source as CtDemoLabel).tbValLabel.Text = (string)e.NewValue;
			}
		}
		//
		// CLR properties
		//
		public string LabelContent
		{
			get { return (string)GetValue(LabelContentProperty); }
			set { SetValue(LabelContentProperty, value); }
		}

		//
		// Demo version status check properties
		//
		public static Visibility DemoVersionVisibility
		{
			// Static and re-read on every access, so it reflects the license state at the moment
			// it is bound.
			get
			{
				return (LicenseCheck.IsDemoVersion() == false) ? Visibility.Collapsed : Visibility.Visible;
			}
		}


		//================================
		// Constructor
		//================================
		public CtDemoLabel()
		{
			InitializeComponent();

			// The XAML binds to this control's own properties, so the control is its own
			// DataContext. A DataContext assigned to this control from outside replaces it, and
			// the bindings then resolve elsewhere.
			this.DataContext = this;
		}
	}
}
// [LIC:DEMO+ END]
