/*
 * A WPF user control that draws a bar from two coloured regions and two text labels, set through
 * four dependency properties. The static constructor registers each property with a default value
 * and a change callback. Each callback copies the new value into a named element from the XAML:
 * gdBackground, gdSlack, lbBarDescription or lbTopDescription. Brushes are copied as fully opaque
 * solid colours. Defaults do not raise the callbacks, so the XAML's own look stays until a value
 * is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Prideno.Source.Controls.ModuleSimulation.Print
{
	///
	/// Interaction logic for CtAdvisorBarChart.xaml
	///
	public partial class CtAdvisorBarChart : UserControl
	{
		#region constructor

		public CtAdvisorBarChart()
		{
			InitializeComponent();
		}

		static CtAdvisorBarChart()
		{
			// Registering in the static constructor assigns the readonly fields before any
			// instance exists. The metadata defaults only affect GetValue; they are never pushed
			// into the XAML elements.
			BarPercentBackgroundProperty = DependencyProperty.Register("BarPercentBackground", typeof(Brush), typeof(CtAdvisorBarChart),
				new FrameworkPropertyMetadata(Brushes.White, OnBarPercentBackgroundChanged));
			BarSlackBackgroundProperty = DependencyProperty.Register("BarSlackBackground", typeof(Brush), typeof(CtAdvisorBarChart),
				new FrameworkPropertyMetadata(Brushes.Blue, OnBarSlackBackgroundChanged));
			BarDescriptionProperty = DependencyProperty.Register("BarDescription", typeof(string), typeof(CtAdvisorBarChart),
				new FrameworkPropertyMetadata("<empty>", OnBarDescriptionChanged));
			TopDescriptionProperty = DependencyProperty.Register("TopDescription", typeof(string), typeof(CtAdvisorBarChart),
				new FrameworkPropertyMetadata("<empty>", OnTopDescriptionChanged));
		}

		#endregion

		#region fields

		public static readonly DependencyProperty BarPercentBackgroundProperty;
		public static readonly DependencyProperty BarSlackBackgroundProperty;
		public static readonly DependencyProperty BarDescriptionProperty;
		public static readonly DependencyProperty TopDescriptionProperty;

		#endregion

		#region methods

		///
		/// Called when the bar percent background changes.
		///
		/// The source.
		/// The instance containing the event data.
		private static void OnBarPercentBackgroundChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			if (source != null)
			{
				// Only a SolidColorBrush fits this cast; any other Brush fails it, and a null
				// value fails when its Color is read.
				var color = ((SolidColorBrush) e.NewValue).Color;
				// Color is a struct, so this changes a local copy. A brush with alpha 128 is drawn
				// with alpha 255. Building a new brush leaves the incoming one untouched, which
				// matters because it may be frozen, as Brushes.White is.
				color.ScA = 1;
				((CtAdvisorBarChart) source).gdBackground.Background = new SolidColorBrush(color);
			}
		}

		///
		/// Called when the bar slack background changes.
		///
		/// The source.
		/// The instance containing the event data.
		private static void OnBarSlackBackgroundChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			if (source != null)
			{
				var color = ((SolidColorBrush) e.NewValue).Color;
				// Same opaque copy as for the percent background, applied to the slack region.
				color.ScA = 1;
				((CtAdvisorBarChart) source).gdSlack.Background = new SolidColorBrush(color);
			}
		}

		///
		/// Called when the bar description changes.
		///
		/// The source.
		/// The instance containing the event data.
		private static void OnBarDescriptionChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			// The string is shown unchanged as the label content.
			if (source != null)
				((CtAdvisorBarChart) source).lbBarDescription.Content = (string) e.NewValue;
		}

		///
		/// Called when the top description changes.
		///
		/// The source.
		/// The instance containing the event data.
		private static void OnTopDescriptionChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			if (source != null)
				((CtAdvisorBarChart) source).lbTopDescription.Content = (string) e.NewValue;
		}

		#endregion

		#region properties

		/// <summary>
		/// Bindings and XAML set the dependency property directly and skip these wrappers, so any
		/// reaction to a change belongs in the callbacks.
		/// </summary>
		public Brush BarPercentBackground
		{
			get { return (Brush) GetValue(BarPercentBackgroundProperty); }
			set { SetValue(BarPercentBackgroundProperty, value); }
		}

		public Brush BarSlackBackground
		{
			get { return (Brush) GetValue(BarSlackBackgroundProperty); }
			set { SetValue(BarSlackBackgroundProperty, value); }
		}

		public string BarDescription
		{
			get { return (string) GetValue(BarDescriptionProperty); }
			set { SetValue(BarDescriptionProperty, value); }
		}

		public string TopDescription
		{
			get { return (string) GetValue(TopDescriptionProperty); }
			set { SetValue(TopDescriptionProperty, value); }
		}

		#endregion
	}
}
