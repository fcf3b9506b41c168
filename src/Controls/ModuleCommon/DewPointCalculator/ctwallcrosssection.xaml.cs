/*
 * Shows one wall layer as a tinted material area with a description and a width label, and uses
 * itself as data context so its XAML bindings resolve to its own properties. Background and
 * description are dependency properties whose change callbacks push values straight into named
 * child elements. Width and color are plain properties that raise PropertyChanged through a guard
 * that blocks nested notifications.
 */
namespace Prideno.Source.Controls.ModuleCommon.DewPointCalculator
{
	using System;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;
	using Prideno.Source.Utility.Misc;

	// ------------------------------------------------------------------
	// CtWallCrossSection

	public partial class CtWallCrossSection : System.Windows.Controls.UserControl, System.ComponentModel.INotifyPropertyChanged
	{
		#region Constructors

		// Constructor
		public CtWallCrossSection()
		{
			this.InitializeComponent();
			this.DataContext = this;
		}

		#endregion


		#region Dependency Properties

		public static readonly DependencyProperty WallCrossSectionBackgroundProperty
			= DependencyProperty.Register(
				"WallCrossSectionBackground",
				typeof(Brush),
				typeof(CtWallCrossSection),
				new FrameworkPropertyMetadata(Brushes.Khaki, new PropertyChangedCallback(OnWallCrossSectionBackgroundChanged)));


		public static readonly DependencyProperty WallCrossSectionDescriptionProperty
			= DependencyProperty.Register(
				"WallCrossSectionDescription",
				typeof(string),
				typeof(CtWallCrossSection),
				new FrameworkPropertyMetadata("", new PropertyChangedCallback(OnWallCrossSectionDescriptionChanged)));

		#endregion


		#region Event Handler For Dependency Properties

		private static void OnWallCrossSectionBackgroundChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			if (source != null) {
				// Rebuilds the new brush's scRGB channels with alpha 0.1, so the material grid
				// shows a faint tint of the chosen color; the default Khaki becomes a 10 percent
				// opaque khaki.
				var brush = (SolidColorBrush)e.NewValue;
				var color = new Color {
					ScR = brush.Color.ScR,
					ScG = brush.Color.ScG,
					ScB = brush.Color.ScB,
					ScA = 0.1f
				};
				(source as CtWallCrossSection).gdMaterial.Background = new SolidColorBrush(color);
			} //if
		} //method()


		private static void OnWallCrossSectionDescriptionChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			// Copies the new description straight into the text block; the callback does not check
			// the value before assigning it.
			if (source != null) {
				(source as CtWallCrossSection).tbDescription.Text = (string)e.NewValue;
			} //if
		} //method()

		#endregion


		#region Events

		public virtual void UnsubscribeEvents()
		{
			// Assigning null drops every subscriber at once.
			PropertyChanged = null;
		} //method()


		[field : NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;


		/// <summary>
		/// Is true while PropertyChanged handlers run; OnPropertyChanged raises nothing while it is
		/// set, so a handler that triggers another change notification does not re-enter.
		/// </summary>
		private bool m_isWorking = false;


		public void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null && m_isWorking == false) {
				try {
					m_isWorking = true;
					PropertyChanged(this, new PropertyChangedEventArgs(name));
				}
				finally {
					// Runs even if a handler throws; without it the flag would stay set and
					// silence every later notification.
					m_isWorking = false;
				}
			} //if
		} //method()

		#endregion


		#region Properties

		public System.Windows.Media.Brush WallCrossSectionBackground
		{
			get { return (Brush)GetValue(WallCrossSectionBackgroundProperty); }
			set { SetValue(WallCrossSectionBackgroundProperty, value); }
		} //method


		public string WallCrossSectionDescription
		{
			get { return (string)GetValue(WallCrossSectionDescriptionProperty); }
			set { SetValue(WallCrossSectionDescriptionProperty, value); }
		} //method


		private double m_crossSectionWidth;
		public double CrossSectionWidth
		{
			get
			{
				return m_crossSectionWidth;
			} //get
			set {
				// Stores the value, shows it in the label through StringX.FormatDF0, and scales
				// the control's width by 7.5, so 20 becomes 150 device-independent units.
				lbWidth.Content = StringX.FormatDF0(m_crossSectionWidth = value);
				Width = value * 7.5;
				OnPropertyChanged("CrossSectionWidth");
			} //set
		} //method


		private double m_crossSectionColor;
		public double CrossSectionColor
		{
			get
			{
				return m_crossSectionColor;
			} //get
			set {
				// Only stores and notifies; nothing in this control reads the value.
				m_crossSectionColor = value;
				OnPropertyChanged("CrossSectionColor");
			} //set
		} //method
		#endregion
	} //class
} //ns

/* ******************************************************************************************************** */
