using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using System.Windows.Media.Animation;

namespace Prideno.Source.Controls.ModuleSurvey.MaterialSelection
{
	/// <summary>
	/// Interaction logic for CtPartAssembler.xaml
	/// </summary>
	public partial class CtPartAssembler : UserControl, INotifyPropertyChanged
	{
		#region private fields
		PartAssemblerData m_partAssemblerData = new PartAssemblerData();
		bool m_isWorking = false;

		// holds partType and year of construction
		PartTypes m_partType;
		int m_yearOfConstruction;
		#endregion


		#region public constructors
		/// <summary>
		/// Initializes a new instance of the CtPartAssembler class.
		/// </summary>
		public CtPartAssembler()
		{
			InitializeComponent();

			// Bindings inside the control resolve against this control's own properties.
			this.DataContext = this;
		}
		#endregion


		#region DependencyPropertis
		public static readonly DependencyProperty AssemblerRotationProperty = DependencyProperty.Register("AssemblerRotation", typeof(double), typeof(CtPartAssembler),
				new FrameworkPropertyMetadata(0.0, new PropertyChangedCallback(OnAssemblerRotationChanged)));

		/// <summary>
		/// Gets or sets the AssemblerRotation property.  This dependency property 
		/// indicates the rotation angle of the assembler.
		/// </summary>
		public double AssemblerRotation
		{
			get { return (double)GetValue(AssemblerRotationProperty); }
			set { SetValue(AssemblerRotationProperty, value); }
		}

		public static readonly DependencyProperty SwitchInnerOuterProperty = DependencyProperty.Register("SwitchInnerOuter", typeof(bool), typeof(CtPartAssembler),
				new FrameworkPropertyMetadata(false, new PropertyChangedCallback(OnSwitchInnerOuterChanged)));

		/// <summary>
		/// Gets or sets the SwitchInnerOuter property.  This dependency property 
		/// indicates whether the inner and outer sides are swapped.
		/// </summary>
		public bool SwitchInnerOuter
		{
			get { return (bool)GetValue(SwitchInnerOuterProperty); }
			set { SetValue(SwitchInnerOuterProperty, value); }
		}
		#endregion


		#region public properties
		#region PartAssemblerData
		public PartAssemblerData PartAssemblerData
		{
			get { return m_partAssemblerData; }
			set
			{
				// unsubscribe old events
				m_partAssemblerData.UnsubscribeEvents();

				// value must not be null, because its material list is read right after.
				m_partAssemblerData = value;

				// add added controls
				spMaterials.Children.Clear();
				foreach (PartAssemblerMaterialData partAssemblerMaterialData in m_partAssemblerData.PartAssemblerMaterialList)
				{
					// AddMaterialFromData always appends on the right, so the stored list order is
					// kept.
					AddMaterialFromData(partAssemblerMaterialData);
				}

				// add one if empty
				if (spMaterials.Children.Count < 1)
				{
					AddMaterial(false);
				}
			}
		}
		#endregion


		#region CombinedPartDescription
		/// <summary>
		/// combine all MaterialDescriptions
		/// </summary>
		public String CombinedPartDescription
		{
			get
			{
				String strPartDescription = "";
				foreach (CtPartAssemblerMaterial materialControl in this.spMaterials.Children)
				{
					// The separator depends on the text built so far, not on the index. "A", "",
					// "B" gives "A, , B", and a leading empty description adds no separator.
					strPartDescription += ((String.IsNullOrEmpty(strPartDescription) ? "" : ", ") + materialControl.PartAssemblerMaterialData.MaterialDescription);
				}
				// Raising here relies on the m_isWorking guard to stop a handler's re-read from
				// looping.
				OnPropertyChanged("CombinedPartDescription");
				return strPartDescription;
			}
		}
		#endregion


		#region CombinedPartTcc
		/// <summary>
		/// combines the TCC value of all CtPartAssemblerMaterial-controlls
		/// </summary>
		public double CombinedPartTcc
		{
			get
			{
				double dblRTotal = 0.0;
				double dblRsi = 0.05;
				double dblRse = 0.125;
				foreach (CtPartAssemblerMaterial materialControl in this.spMaterials.Children)
				{
					dblRTotal += (materialControl.PartAssemblerMaterialData.MaterialWidth / 100.0 / materialControl.PartAssemblerMaterialData.MaterialTcc);
				}
				OnPropertyChanged("CombinedPartTcc");
				// U = 1 / (Rsi + Σ(width / 100 / Tcc) + Rse). Width is divided by 100 before
				// dividing by Tcc. Example: one 24 layer with Tcc 0.8 gives 0.3, total 0.05 + 0.3
				// + 0.125 = 0.475, so U ≈ 2.105. With no layers U = 1 / 0.175 ≈ 5.714. A Tcc of 0
				// with a width above 0 makes the sum infinite and U 0.
				return 1 / (dblRsi + dblRTotal + dblRse);
			}
		}
		#endregion


		#region CombinedPartWidth
		/// <summary>
		/// combines the width values of all CtPartAssemblerMaterial-controlls
		/// </summary>
		public double CombinedPartWidth
		{
			get
			{
				double dblSum = 0.0;
				foreach (CtPartAssemblerMaterial materialControl in this.spMaterials.Children)
				{
					dblSum += materialControl.PartAssemblerMaterialData.MaterialWidth;
				}

				OnPropertyChanged("CombinedPartWidth");
				// Rounded to two decimals so float sums like 0.1 + 0.2 show as 0.3.
				return Math.Round(dblSum, 2);
			} /// ende get CombinedPartWidth
		}
		#endregion


		#region PartType
		/// <summary>
		/// partType 
		/// </summary>
		public PartTypes PartType
		{
			get
			{
				return m_partType;
			}
		}
		#endregion


		#region YearOfConstruction
		/// <summary>
		/// yearOfConstruction
		/// </summary>
		public int YearOfConstruction
		{
			get
			{
				return m_yearOfConstruction;
			}
		}
		#endregion
		#endregion


		#region public methods
		#region Initialize
		/// <param name="partAssemblerData"></param>
		public void Initialize(PartAssemblerData partAssemblerData)
		{
			// The controls are rebuilt unless this is the same instance and it also compares
			// equal.
			if (!Object.ReferenceEquals(partAssemblerData, m_partAssemblerData)
					 || !partAssemblerData.Equals(m_partAssemblerData))
			{
				PartAssemblerData = partAssemblerData;
			}

			this.DataContext = this;
		}
		#endregion


		#region Initialize
		/// <param name="yearOfConstruction"></param>
		/// <param name="partType"></param>
		public void Initialize(int yearOfConstruction, PartTypes partType)
		{
			// holds partType and year of construction
			m_yearOfConstruction = yearOfConstruction;
			m_partType = partType;
			
			// add first material
			AddMaterial(false);

			this.DataContext = this;
		}
		#endregion


		#region AddMaterial
		/// <summary>
		/// Adds a new material to the part assembler - if onLeft is true, the new material is added on left side
		/// </summary>
		/// <param name="onLeft"></param>
		public CtPartAssemblerMaterial AddMaterial(bool onLeft)
		{
			CtPartAssemblerMaterial partAssemblerMaterial = CtPartAssemblerMaterial.AddMaterial(onLeft, this, null);
			OnPropertyChanged("AddMaterial");
			// The layer count changed, so listeners of the total width are told too.
			OnPropertyChanged("CombinedPartWidth");

			return partAssemblerMaterial;
		}
		#endregion


		#region AddMaterial
		/// <summary>
		/// Adds a new material to the part assembler next to the corresponding currentMaterial - if onLeft is true, the new material is added on left side
		/// </summary>
		/// <param name="onLeft"></param>
		/// <param name="currentMaterial"></param>
		public CtPartAssemblerMaterial AddMaterial(bool onLeft, CtPartAssemblerMaterial currentMaterial)
		{
			CtPartAssemblerMaterial partAssemblerMaterial = CtPartAssemblerMaterial.AddMaterial(onLeft, currentMaterial, this, null);
			OnPropertyChanged("AddMaterial");
			OnPropertyChanged("CombinedPartWidth");

			return partAssemblerMaterial;
		}
		#endregion


		#region AddMaterialFromData
		/// <summary>
		/// Adds a new material to the part assembler - the material is added on right side
		/// </summary>
		/// <param name="partAssembleMaterialData"></param>
		public CtPartAssemblerMaterial AddMaterialFromData(PartAssemblerMaterialData partAssembleMaterialData)
		{
			// No notifications are raised here, so rebuilding from data does not fire once per
			// layer.
			return CtPartAssemblerMaterial.AddMaterial(false, this, partAssembleMaterialData);
		}
		#endregion


		#region RemoveMaterial
		/// <param name="materialToRemove"></param>
		public void RemoveMaterial(CtPartAssemblerMaterial materialToRemove)
		{
			materialToRemove.RemoveMaterial();

			OnPropertyChanged("RemoveMaterial");
			OnPropertyChanged("CombinedPartWidth");
		}
		#endregion


		#region QuestionDataChanged
		public void QuestionDataChanged()
		{
			// alle CtPartAssemblerMaterial-Objekte updaten
			foreach (CtPartAssemblerMaterial cPAM in spMaterials.Children)
			{
				// The chooser is re-initialised before its selection is set, then reselected by
				// part type and stored id.
				cPAM.pcMaterialChooser.Initialize();
				cPAM.pcMaterialChooser.SelectedItem = cPAM.pcMaterialChooser.PartsCatalogItemCollection.GetItemByPartTypeAndId(m_partType, cPAM.PartAssemblerMaterialData.MaterialPartId);
			}
		}
		#endregion


		#region FilterItemsByYear
		/// <param name="yearOfConstruction"></param>
		public void FilterItemsByYear(int yearOfConstruction)
		{
			m_yearOfConstruction = yearOfConstruction;

			foreach (CtPartAssemblerMaterial cPAM in spMaterials.Children)
			{
				// alle CtPartAssemblerMaterial-Objekte updaten
				cPAM.pcMaterialChooser.FilterItemsByYear(m_yearOfConstruction);
			}
		}
		#endregion


		#region OnWidthChanged
		public void OnWidthChanged()
		{
			OnPropertyChanged("CombinedPartWidth");
		}
		#endregion
		#endregion


		#region INotifyPropertyChanged

		public virtual void UnsubscribeEvents()
		{
			// Drops every subscriber at once, not just one.
			m_propertyChangedHandler = null;
		}


		/// <param name="name"></param>
		public void OnPropertyChanged(String name)
		{
			// Copy the handler to a local so a concurrent remove between the null check and the
			// call cannot clear it.
			PropertyChangedEventHandler ph = this.m_propertyChangedHandler;
			// The Combined* getters raise change notifications themselves. A handler that reads
			// them while a notification is running would recurse, so nested raises are dropped
			// while m_isWorking is set.
			if (ph != null && m_isWorking == false)
			{
				try
				{
					m_isWorking = true;
					ph(this, new PropertyChangedEventArgs(name));
				}
				finally
				{
					m_isWorking = false;
				}
			}
		}


		private PropertyChangedEventHandler m_propertyChangedHandler;
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				PropertyChangedEventHandler ph = this.m_propertyChangedHandler;
				PropertyChangedEventHandler ph2;
				do
				{
					ph2 = ph;
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(ph2, value);
					// Lock-free subscribe: retry when another thread swapped the handler between
					// the read and the write.
					ph = System.Threading.Interlocked.CompareExchange(ref this.m_propertyChangedHandler, value2, ph2);
				} while (ph != ph2);
			}

			remove
			{
				PropertyChangedEventHandler ph = this.m_propertyChangedHandler;
				PropertyChangedEventHandler ph2;
				do
				{
					ph2 = ph;
					// Same retry loop as add. Removing a handler that is not subscribed leaves the
					// list unchanged.
					PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(ph2, value);
					ph = System.Threading.Interlocked.CompareExchange(ref this.m_propertyChangedHandler, value2, ph2);
				} while (ph != ph2);
			}
		}
		#endregion

		#region private Methodcs
		#region OnAssemblerRotationChanged
		/// <summary>
		/// Is called when the AssemblerRotation property changes
		/// </summary>
		/// <param name="source">DependencyObject</param>
		/// <param name="e">DependencyPropertyChangedEventArgs</param>
		private static void OnAssemblerRotationChanged(DependencyObject source,
				DependencyPropertyChangedEventArgs e)
		{
			//handle property changed code here
			if (source != null)
			{
				CtPartAssembler thisInstance = source as CtPartAssembler;

				Point pntRotationCenter = new Point(0.5, 0.5);
				thisInstance.RenderTransformOrigin = pntRotationCenter;
				// LayoutTransform also rotates the measured size, so the surrounding layout
				// follows the rotation.
				thisInstance.LayoutTransform = new RotateTransform((double)e.NewValue);

				thisInstance.lbInner.RenderTransformOrigin = pntRotationCenter;
				// Counter-rotating by the same angle keeps the side labels upright whatever the
				// control's angle.
				thisInstance.lbInner.LayoutTransform = new RotateTransform(-(double)e.NewValue);
				thisInstance.lbOuter.RenderTransformOrigin = pntRotationCenter;
				thisInstance.lbOuter.LayoutTransform = new RotateTransform(-(double)e.NewValue);
			}
		}
		#endregion


		#region OnSwitchInnerOuterChanged
		/// <summary>
		/// Is called when the SwitchInnerOuter property changes
		/// </summary>
		/// <param name="source">DependencyObject</param>
		/// <param name="e">DependencyPropertyChangedEventArgs</param>
		private static void OnSwitchInnerOuterChanged(
			DependencyObject source,
			DependencyPropertyChangedEventArgs e)
		{
			//handle property changed code here
			if (source != null)
			{
				CtPartAssembler thisInstance = source as CtPartAssembler;

				if ((bool)e.NewValue)
				{
					// Only the two side labels trade columns 0 and 4. The layers in column 2 keep
					// their order.
					Grid.SetColumn(thisInstance.gdOuter, 0);
					Grid.SetColumn(thisInstance.gdInner, 4);
				}
				else
				{
					Grid.SetColumn(thisInstance.gdOuter, 4);
					Grid.SetColumn(thisInstance.gdInner, 0);
				}
			}
		}
		#endregion
		#endregion
	}
}
