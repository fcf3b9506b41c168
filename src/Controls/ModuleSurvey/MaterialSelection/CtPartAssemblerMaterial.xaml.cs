/*
 * Shows one material layer of a part assembler. Each control sits in the assembler's spMaterials
 * panel and is paired with a PartAssemblerMaterialData entry at the same index of the assembler's
 * PartAssemblerMaterialList. AddMaterial inserts the control and its data together, and
 * RemoveMaterial takes them out. Picking a material in the chooser copies its id, description and
 * conductivity into the data. The width popup stores the typed width and animates the control to
 * it, and both paths report back to the assembler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Xml.Serialization;
using LogicNP.CryptoLicensing;
using Wpf = System.Windows.Controls;
using Prideno.Source.Data.Catalog;
using Prideno.Source.Utility.CustomControls;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleSurvey.MaterialSelection
{
	/// <summary>
	/// Interaction logic for CtPartAssemblerMaterial.xaml
	/// </summary>
	public partial class CtPartAssemblerMaterial : UserControl
	{
		/// <summary>
		/// Defaults to 0.0; every change runs OnAssemblerRotationChanged, which rebuilds the layout
		/// transforms of the rotated child elements.
		/// </summary>
		public static readonly DependencyProperty AssemblerRotationProperty =
			DependencyProperty.Register("AssemblerRotation", typeof(double), typeof(CtPartAssemblerMaterial),
			new FrameworkPropertyMetadata(0.0, new PropertyChangedCallback(OnAssemblerRotationChanged)));

		/// <summary>
		/// Owning assembler, set only by the two-argument constructor; the add, remove, width and
		/// chooser paths all call into it, so they need that constructor.
		/// </summary>
		private CtPartAssembler m_partAssembler;

		/// <summary>
		/// Part type and construction year are copied from the assembler and handed to the material
		/// chooser in Initialize, so they must be set before Initialize runs.
		/// </summary>
		private PartTypes m_partType;
		private PartAssemblerMaterialData m_partAssemblerMaterialData = new PartAssemblerMaterialData();
		private int m_yearOfConstruction;

		public static double BASEWIDTH = 20.0;

		public CtPartAssemblerMaterial()
		{
			InitializeComponent();
			Initialize();
		}

		public double AssemblerRotation
		{
			get { return (double)GetValue(AssemblerRotationProperty); }
			set { SetValue(AssemblerRotationProperty, value); }
		}

		public CtPartAssemblerMaterial(CtPartAssembler partAssembler, PartAssemblerMaterialData partAssemblerMaterialData)
		{
			InitializeComponent();
			AssemblerRotation = partAssembler.AssemblerRotation;
			m_partAssembler = partAssembler;
			m_partType = partAssembler.PartType;
			m_yearOfConstruction = partAssembler.YearOfConstruction;
			m_partAssemblerMaterialData = partAssemblerMaterialData;
			// Stamping the assembler's part type on the data lets MaterialPartId find the right
			// catalog entry.
			partAssemblerMaterialData.PartType = partAssembler.PartType;
			// Runs last because it needs the part type and year set above.
			Initialize();
		}
		public static CtPartAssemblerMaterial AddMaterial(bool onLeft, CtPartAssembler partAssembler, PartAssemblerMaterialData partAssemblerMaterialData)
		{
			return AddMaterial(onLeft, null, partAssembler, partAssemblerMaterialData);
		}

		/// <summary>
		/// Example: with three layers and currentMaterial at index 1, onLeft gives 1 and the right
		/// side gives 2, while a null currentMaterial appends at 3; the same index is used for
		/// panel and data list, so both must stay in step.
		/// </summary>
		public static CtPartAssemblerMaterial AddMaterial(bool onLeft, CtPartAssemblerMaterial currentMaterial, CtPartAssembler partAssembler, PartAssemblerMaterialData partAssemblerMaterialData)
		{
			// Find the index of the insert
			int index = currentMaterial == null? partAssembler.spMaterials.Children.Count: partAssembler.spMaterials.Children.IndexOf(currentMaterial)
				+ (onLeft ? 0 : 1);

			// Create a new CtPartAssemblerMaterial.
			// Insert CtPartAssemblerMaterial at its actual spot in the order in spMaterials and add the MaterialData at the same spot in the list.
			// Change the visibility of the add controls.
			CtPartAssemblerMaterial partAssemblerMaterial = new CtPartAssemblerMaterial(partAssembler, partAssemblerMaterialData == null? new PartAssemblerMaterialData(): partAssemblerMaterialData);
			partAssembler.spMaterials.Children.Insert(index, partAssemblerMaterial);
			// Runs after the insert so every layer, not only the new one, recomputes whether it is
			// the last.
			partAssemblerMaterial.ChangeAddControlVisibilities();
			// Only new, empty data is added to the list; supplied data is left where the caller
			// keeps it.
			if (partAssemblerMaterialData == null) { partAssembler.PartAssemblerData.PartAssemblerMaterialList.Insert(index, partAssemblerMaterial.PartAssemblerMaterialData); }
			partAssemblerMaterial.DataContext = partAssemblerMaterial;
			return partAssemblerMaterial;
		}
		/// <summary>
		/// With a single layer nothing is removed, so at least one material always remains; the add
		/// controls are recomputed either way.
		/// </summary>
		public void RemoveMaterial()
		{
			// If there are more than one CtPartAssemblerMaterial (in spMaterials), remove this CtPartAssemblerMaterial from spMaterials, 
			// remove this MaterialData from the list and change the add control visibilities.
			if (m_partAssembler.spMaterials.Children.Count > 1)
			{ 
				var materialList = m_partAssembler.PartAssemblerData.PartAssemblerMaterialList;
				// Looked up by reference, because Equals compares values and two layers with the
				// same material, width and description could match the wrong entry.
				int dataIndex = materialList.FindIndex(d => ReferenceEquals(d, PartAssemblerMaterialData));
				if (dataIndex >= 0) { materialList.RemoveAt(dataIndex); }
				m_partAssembler.spMaterials.Children.Remove(this);
			}

			// Change the visibility of the add controls.
			ChangeAddControlVisibilities();
		}
		#region Events CtPartAssemblerMaterial
		#region Add and Remove
		/// <summary>
		/// The add and remove buttons route through the assembler, passing this layer as the
		/// anchor.
		/// </summary>
		private void gdAddLeft_MouseDown(object sender, MouseButtonEventArgs e)
		{
			m_partAssembler.AddMaterial(true, this);
		}
		private void gdAddRight_MouseDown(object sender, MouseButtonEventArgs e)
		{
			m_partAssembler.AddMaterial(false, this);
		}
		private void gdRemove_MouseDown(object sender, MouseButtonEventArgs e)
		{ 
			m_partAssembler.RemoveMaterial(this);
		}
		private void elControl_MouseEnter(object sender, MouseEventArgs e)
		{
			(sender as Ellipse).Opacity = .5;
			(sender as Ellipse).Stroke = CustomColors.Enabled;
		}

		private void elControl_MouseLeave(object sender, MouseEventArgs e)
		{
			(sender as Ellipse).Opacity = .2;
			(sender as Ellipse).Stroke = Brushes.Black;
		}
		#endregion Add and Remove

		#region Width
		private void lbWidth_MouseEnter(object sender, MouseEventArgs e)
		{
			(sender as Label).BorderThickness = new Thickness(1.5, 1.5, 1.5, 1.5);
			(sender as Label).BorderBrush = Brushes.LightBlue;
			(sender as Label).Background = Brushes.AliceBlue;
		}
		private void lbWidth_MouseLeave(object sender, MouseEventArgs e)
		{
			(sender as Label).BorderThickness = new Thickness(0.0, 0.0, 0.0, 0.0);
			(sender as Label).BorderBrush = Brushes.Transparent;
			(sender as Label).Background = Brushes.White;
		}
		private void lbWidth_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// A click while the popup is open does nothing; otherwise it opens and moves focus
			// into the width text box.
			if (!poWidth.IsOpen)
			{
				poWidth.IsOpen = true;
				FocusX.Focus(tbMaterialWidth);
			}
		}
		private void tbMaterialWidth_KeyDown(object sender, KeyEventArgs e)
		{
			// Marked handled so Tab does not move focus; closing the popup fires poWidth_Closed,
			// so Escape also applies the typed value.
			if (e.Key == Key.Return || e.Key == Key.Return || e.Key == Key.Tab || e.Key == Key.Escape)
			{ 
				e.Handled = true;
				// close the popup on Return, Tab or Escape
				if (poWidth.IsOpen) { poWidth.IsOpen= false; }
			}
		}
		private void poWidth_Closed(object sender, EventArgs e)
		{
			AdaptWidth(tbMaterialWidth.Text);
		}
		#endregion Width

		#region ChoosedMaterial
		private void exChoosedMaterial_Opened(object sender, RoutedEventArgs e)
		{
			// Open the popup window with the PartChooser
			poChoosedMaterial.IsOpen = true;
		}
		/// <summary>
		/// Collapsing the expander keeps it in step with the closed popup, so expanding it again
		/// reopens the chooser.
		/// </summary>
		private void poChoosedMaterial_Closed(object sender, EventArgs e)
		{
			// Close the expander and the popup window
			exChoosedMaterial.IsExpanded = false;
			poChoosedMaterial.IsOpen = false;
		}
		#endregion ChoosedMaterial
		#endregion Events CtPartAssemblerMaterial

		#region Properties CtPartAssemblerMaterial
		public PartAssemblerMaterialData PartAssemblerMaterialData
		{
			get
			{
				return m_partAssemblerMaterialData;
			}

			set
			{
				m_partAssemblerMaterialData = value;
				m_partAssemblerMaterialData.PartType = m_partType;
			}
		}
		#endregion Properties CtPartAssemblerMaterial

		#region Methods CtPartAssemblerMaterial
		private static void OnAssemblerRotationChanged(DependencyObject source, DependencyPropertyChangedEventArgs e)
		{
			if (source != null)
			{
				CtPartAssemblerMaterial userControl = source as CtPartAssemblerMaterial;
				// Example: a rotation of 90 turns the remove label 90 degrees and the description
				// and expander -90 + 2·90 = 90 degrees; at 0 the remove label stays upright while
				// the others stand at -90.
				Point roptOrigin = new Point(.5, .5);
				RotateTransform rotateRemove = new RotateTransform((double)e.NewValue);
				RotateTransform rotateOtherAsLabel = new RotateTransform(-90 + 2 * (double)e.NewValue);

				userControl.lbRemove.RenderTransformOrigin = roptOrigin;
				userControl.lbRemove.LayoutTransform = rotateRemove;
				userControl.tbMaterialDescription.RenderTransformOrigin = roptOrigin;
				userControl.tbMaterialDescription.LayoutTransform = rotateOtherAsLabel;
				userControl.exChoosedMaterial.RenderTransformOrigin = roptOrigin;
				userControl.exChoosedMaterial.LayoutTransform = rotateOtherAsLabel;
			}
		}
		private void Initialize()
		{
			// Initialize the PartChooser
			pcMaterialChooser.Initialize(poChoosedMaterial, m_yearOfConstruction, m_partType, "W/(m·K)", false);
			this.DataContext = this;

			// Any property change on the chooser resyncs the whole layer from its selected item.
			pcMaterialChooser.PropertyChanged += (sender, e) =>
			{
				// An empty Key means no selection: id and conductivity fall back to 0 and the
				// description to an empty string.
				m_partAssemblerMaterialData.MaterialPartId = string.IsNullOrEmpty(pcMaterialChooser.SelectedItem.Key) ? 0 : pcMaterialChooser.SelectedItem.PartId;
				m_partAssemblerMaterialData.MaterialDescription = string.IsNullOrEmpty(pcMaterialChooser.SelectedItem.Key)? "": pcMaterialChooser.SelectedItem.Description;
				m_partAssemblerMaterialData.MaterialTcc = string.IsNullOrEmpty(pcMaterialChooser.SelectedItem.Key) ? 0 : pcMaterialChooser.SelectedItem.Tcc;
				tbMaterialTcc.Text = StringX.FormatTDF2(m_partAssemblerMaterialData.MaterialTcc);
				tbMaterialDescription.Text = m_partAssemblerMaterialData.MaterialDescription;
				// Reapplies the stored width, which refreshes label and animation and notifies the
				// assembler.
				AdaptWidth(m_partAssemblerMaterialData.MaterialWidth + "");
				m_partAssembler.OnPropertyChanged("MaterialTcc");
			};
		}
		private void ChangeAddControlVisibility()
		{
			// Only the last layer shows its right-add control; with three layers, indices 0 and 1
			// hide it. Hidden keeps the space reserved so widths do not shift.
			if (m_partAssembler.spMaterials.Children.IndexOf(this) < m_partAssembler.spMaterials.Children.Count - 1)
			{
				gdAddRight.Visibility = Visibility.Hidden;
			}
			else { gdAddRight.Visibility = Visibility.Visible; }
		}
		private void ChangeAddControlVisibilities()
		{
			// The cast in the loop requires spMaterials to hold only CtPartAssemblerMaterial
			// controls.
			foreach (CtPartAssemblerMaterial partAssemblerMaterial in m_partAssembler.spMaterials.Children)
			{ partAssemblerMaterial.ChangeAddControlVisibility(); }
		}
		private void AdaptWidth(string width)
		{
			// An empty string keeps the stored width; text TryParse cannot read becomes 0, and
			// 12.3456 is stored as 12.35.
			if (!string.IsNullOrEmpty(width))
			{ 
				try
				{
					double newWidth = 0.0;
					Double.TryParse(width, out newWidth);
					m_partAssemblerMaterialData.MaterialWidth = Math.Round(newWidth, 2);
				}
				catch { }
			}
			// The drawn width is five times the stored one: the default 20 animates to 100.
			AnimateWidthChange(CreateWidthChangeAnimation(m_partAssemblerMaterialData.MaterialWidth * 5));
			lbWidth.Content = m_partAssemblerMaterialData.MaterialWidth;
			m_partAssembler.OnWidthChanged();
		}
		private DoubleAnimation CreateWidthChangeAnimation(double to)
		{
			DoubleAnimation width = new DoubleAnimation();
			// An unset Width is NaN, so the first animation starts at its target and the control
			// appears at full width.
			width.From = !Double.IsNaN(this.Width) ? this.Width : to;
			width.To = to;
			width.Duration = new Duration(TimeSpan.FromSeconds(.3));

			return width;
		}
		private void AnimateWidthChange(DoubleAnimation widthAnimation)
		{
			this.BeginAnimation(WidthProperty, widthAnimation);
		}
		#endregion
	}
	#region PartAssemblerMaterialData
	/// <summary>
	/// Of its own properties, only Material (the catalog key), description, width and conductivity
	/// are serialized; the id is derived from the key through PartsCatalog.
	/// </summary>
	public class PartAssemblerMaterialData : AbstractQuestionData
	{
		[XmlIgnore]
		public PartTypes PartType { get { return m_partType; } set { m_partType = value; } }
		
		[XmlIgnore]
		public int MaterialPartId
		{
			// Empty key gives 0; otherwise the catalog resolves the key under PartType, so
			// PartType must be set first.
			get { return string.IsNullOrEmpty(m_material) ? 0 : PartsCatalog.GetInstance().GetByPartTypeAndPartIdOrKey(PartType, m_material).PartId; }
			set {
				// The id is stored as its catalog key, so the change is reported as Material.
				m_material = PartsCatalog.GetInstance().GetByPartTypeAndPartId(PartType, value).Key;
				OnPropertyChanged("Material");
			}
		}

		public string Material
		{
			set
			{
				m_material = value;
				OnPropertyChanged("Material");
			}
			get { return m_material; }
		}

		public string MaterialDescription { get { return m_materialDescription; } set { m_materialDescription = value; OnPropertyChanged("MaterialDescription"); } }

		public double MaterialWidth { get { return m_materialWidth; } set { m_materialWidth = value; OnPropertyChanged("MaterialWidth"); } }

		public double MaterialTcc { get { return m_materialTcc; } set { m_materialTcc = value; OnPropertyChanged("MaterialTcc"); } }

		private string m_material = "";
		private string m_materialDescription = "";
		private double m_materialWidth = CtPartAssemblerMaterial.BASEWIDTH;
		private PartTypes m_partType;
		private double m_materialTcc;

		public PartAssemblerMaterialData()
		{

		}

		/// <summary>
		/// PartType is not part of equality, and doubles must match exactly.
		/// </summary>
		public override bool Equals(Object obj)
		{
			PartAssemblerMaterialData o = obj as PartAssemblerMaterialData;
			if (o == null) { return false; }

			return this.MaterialPartId == o.MaterialPartId
				&& this.MaterialDescription == o.MaterialDescription
				&& this.MaterialWidth== o.MaterialWidth
				&& this.MaterialTcc == o.MaterialTcc;
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

	}
	#endregion PartAssemblerMaterialData
}
