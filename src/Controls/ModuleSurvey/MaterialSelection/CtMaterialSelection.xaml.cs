/*
 * A WPF user control that lets the user describe a building component's material in one of three
 * ways: choose it from a parts catalog (pcPartChooser), build it from assembled parts
 * (paPartAssembler), or enter the values directly. All results go into one MaterialSelectionData
 * object, which is also the DataContext. Callers run the four-argument Initialize first, because
 * it sets the part types and attaches the change handlers. QuestionDataChanged later restores the
 * catalog selection from the stored part id. The ShowSettings helpers show the panel for the
 * checked radio button and copy the catalog or assembler results into the data and into the shared
 * Tcc and description boxes, and Validate checks those fields.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Utility.Converter;
using Prideno.Source.Utility.Misc;
namespace Prideno.Source.Controls.ModuleSurvey.MaterialSelection
{
	/// <summary>
	/// Interaction logic for CtMaterialSelection.xaml
	/// </summary>
	public partial class CtMaterialSelection : System.Windows.Controls.UserControl
	{
		//==========================================================
		public bool IsChoosedComponentWidthAllowed
		{
			get { return m_isChoosedComponentWidthAllowed; }
			set { m_isChoosedComponentWidthAllowed = value; }
		}
		/// <summary>
		/// While this is false, the width grid stays collapsed and Validate ignores
		/// MaterialChoosedWidth.
		/// </summary>
		private bool m_isChoosedComponentWidthAllowed = false;

		//==========================================================
		public PartTypes PartTypeChoosed { get { return m_partTypeChoosed; } }
		private PartTypes m_partTypeChoosed;

		//==========================================================
		public PartTypes PartTypeAssembled { get { return m_partTypeAssembled; } }
		private PartTypes m_partTypeAssembled;
		/// <summary>
		/// This default instance is only used until one of the Initialize overloads replaces it
		/// with the caller's object.
		/// </summary>
		private MaterialSelectionData m_materialSelectionData = new MaterialSelectionData();

		//==========================================================
		public CtMaterialSelection()
		{
			InitializeComponent();
		}

		//==========================================================
		public void Initialize(int yearOfConstruction, PartTypes partTypeChoosed, PartTypes partTypeAssembled, MaterialSelectionData materialSelectionData)
		{
			// QuestionDataChanged needs this value later to look up the stored part id under the
			// right part type.
			m_partTypeChoosed = partTypeChoosed;
			m_partTypeAssembled = partTypeAssembled;

			pcPartChooser.Initialize(poChoosedComponent, yearOfConstruction, m_partTypeChoosed, "W/(m²·K)", true);
			paPartAssembler.Initialize(yearOfConstruction, m_partTypeAssembled);

			// This must come before ShowSettingsOfCurrentComponentSelection, so the display and
			// the handlers work on the caller's data and not on the default instance.
			Initialize(materialSelectionData);

			ShowSettingsOfCurrentComponentSelection();

			pcPartChooser.PropertyChanged += (sender,e) =>
			                                 	{
			                                 		// An item with an empty Key is stored as part id 0,
			                                 		// which Validate treats as no catalog choice.
			                                 		m_materialSelectionData.MaterialChoosed = string.IsNullOrEmpty(pcPartChooser.SelectedItem.Key) ? 0 : pcPartChooser.SelectedItem.PartId; 
			                                 		ShowSettingsChoosedComponent();
			                                 	 };

			paPartAssembler.PropertyChanged += (sender,e) =>
			                                   	{
			                                   		// Any change in the assembler copies its combined
			                                   		// description, Tcc and width into the data, if the
			                                   		// assembled option is checked.
			                                   		ShowSettingsAssembledComponent();
			                                   	};
		}

		//==========================================================
		public void Initialize(MaterialSelectionData materialSelectionData)
		{
			// The same object serves as the binding DataContext and as the field the code-behind
			// writes to, so both act on one instance.
			this.DataContext = m_materialSelectionData = materialSelectionData;
			paPartAssembler.Initialize(m_materialSelectionData.MaterialAssembledParts);
		}

		//==========================================================
		public void QuestionDataChanged()
		{
			this.DataContext = m_materialSelectionData;

			pcPartChooser.Initialize();
			// This restores the visible catalog selection from the saved id, after the chooser has
			// been reinitialized.
			pcPartChooser.SelectedItem = pcPartChooser.PartsCatalogItemCollection.GetItemByPartTypeAndId(m_partTypeChoosed, m_materialSelectionData.MaterialChoosed);

			paPartAssembler.QuestionDataChanged();
			ShowSettingsOfCurrentComponentSelection();
		}

		//==========================================================
		public void FilterItemsByYear(int yearOfConstruction)
		{
			pcPartChooser.FilterItemsByYear(yearOfConstruction);
			paPartAssembler.FilterItemsByYear(yearOfConstruction);
		}

		//==========================================================
		public bool Validate(bool hasValidationRuleError)
		{
			// This starts from the outer rule result, so the checks below can only turn a pass
			// into a fail. For example, a true hasValidationRuleError fails even when the material
			// is complete.
			bool isValidationOk = !hasValidationRuleError;

			MaterialSelectionData materialSelectionData = m_materialSelectionData;
			switch (materialSelectionData.ComponentSelectionType)
			{
				// No selection type was picked, so validation always fails.
				case ComponentSelectionType.None: isValidationOk = false; break;

				case ComponentSelectionType.Choosed:
					if (materialSelectionData.MaterialChoosed == 0)
					{
						isValidationOk = false;
					}
					// Width is checked only when the flag allows it. For example, part id 12 with
					// width 0 passes while the flag is false and fails while it is true.
					if ((materialSelectionData.MaterialChoosedWidth <= 0.0) &&
							(this.IsChoosedComponentWidthAllowed == true))
					{
						isValidationOk = false;
					}
					break;

				case ComponentSelectionType.DirectEntered:
					// Direct entry needs a non-empty description and a positive Tcc. For example,
					// "Brick" with Tcc 0.0 fails.
					if (string.IsNullOrEmpty(materialSelectionData.MaterialOtherDescription) ||
							(materialSelectionData.MaterialOtherTcc <= 0.0))
					{
						isValidationOk = false;
					}
					break;

				case ComponentSelectionType.Assembled:
					// These fields are filled by ShowSettingsAssembledComponent, so they are only
					// current after it has run with the assembled option checked.
					if (string.IsNullOrEmpty(materialSelectionData.MaterialAssembledDescription) ||
							(materialSelectionData.MaterialAssembledTcc <= 0.0))
					{
						isValidationOk = false;
					}
					break;

			}

			return isValidationOk;
		}

		//==========================================================
		protected void RadioButtonA_Click(object sender, RoutedEventArgs e)
		{
			string name = CtAbstractQuestion.GetRadioButtonEnumValue(sender);
			// An empty name or the converter's NONE value leaves the selection type as it is; any
			// other name must be a ComponentSelectionType member, or Enum.Parse throws.
			if (!string.IsNullOrEmpty(name) && (name != EnumBooleanConverter.NONE))
			{
				m_materialSelectionData.ComponentSelectionType = (ComponentSelectionType)Enum.Parse(typeof(ComponentSelectionType), name);
			}
		}

		//==========================================================
		private void rbSelectionKinds_Checked(object sender, RoutedEventArgs e)
		{
			// Checking one button unchecks another, so all three panels are refreshed and not just
			// the newly checked one.
			ShowSettingsOfCurrentComponentSelection();
		}

		//==========================================================
		private void exChoosedComponent_Opened(object sender, RoutedEventArgs e)
		{
			// Expanding the expander opens the popup, and closing the popup collapses the expander
			// again, so the two stay in step.
			this.poChoosedComponent.IsOpen = true;
		}

		//==========================================================
		private void exChoosedComponent_Closed(object sender, EventArgs e)
		{
			this.exChoosedComponent.IsExpanded = false;
			this.poChoosedComponent.IsOpen = false;
		}

		//==========================================================
		private void ShowSettingsOfCurrentComponentSelection()
		{
			// Each helper collapses its own panel unless its button is checked, so after all three
			// only one panel is visible and only that helper has written the shared text boxes.
			ShowSettingsChoosedComponent();
			ShowSettingsAssembledComponent();
			ShowSettingsDirectEnteredVals();
		}

		//==========================================================
		private void ShowSettingsChoosedComponent()
		{
			if (this.rbChoosedComponent.IsChecked == true)
			{
				this.exChoosedComponent.Visibility = System.Windows.Visibility.Visible;
				this.gdChoosedComponent.Visibility = ((this.IsChoosedComponentWidthAllowed == true)? System.Windows.Visibility.Visible: System.Windows.Visibility.Collapsed);

				// The catalog's description and Tcc reach the data only through this method;
				// Validate itself does not check them.
				m_materialSelectionData.MaterialChoosedDescription = pcPartChooser.SelectedItem.Description;
				m_materialSelectionData.MaterialChoosedTcc = pcPartChooser.SelectedItem.Tcc;

				// tbMaterialTcc and tbMaterialDescription are shared by all three modes, and the
				// ToolTip copy shows text that is too long for the box.
				tbMaterialTcc.Text = m_materialSelectionData.MaterialChoosedTcc.FormatTDF2();
				tbMaterialDescription.Text = m_materialSelectionData.MaterialChoosedDescription;
				tbMaterialDescription.ToolTip = tbMaterialDescription.Text;

			}
			else
			{
				this.exChoosedComponent.Visibility = System.Windows.Visibility.Collapsed;
				this.gdChoosedComponent.Visibility = System.Windows.Visibility.Collapsed;
			}
		}

		//==========================================================
		private void ShowSettingsAssembledComponent()
		{
			if (this.rbAssembledComponent.IsChecked == true)
			{
				this.gdAssembledComponent.Visibility = System.Windows.Visibility.Visible;

				// Validate's assembled-mode check reads these copied values, so the data only
				// matches the assembler after this runs.
				m_materialSelectionData.MaterialAssembledDescription = this.paPartAssembler.CombinedPartDescription; 
				m_materialSelectionData.MaterialAssembledTcc = this.paPartAssembler.CombinedPartTcc;
				m_materialSelectionData.MaterialAssembledWidth = this.paPartAssembler.CombinedPartWidth;

				tbMaterialTcc.Text = m_materialSelectionData.MaterialAssembledTcc.FormatTDF2();
				tbMaterialDescription.Text = m_materialSelectionData.MaterialAssembledDescription;
				tbMaterialDescription.ToolTip = tbMaterialDescription.Text;
			}
			else
			{
				this.gdAssembledComponent.Visibility = System.Windows.Visibility.Collapsed;
			}
		}

		//==========================================================
		private void ShowSettingsDirectEnteredVals()
		{
			if (this.rbDirectEnteredVals.IsChecked == true)
			{
				this.gdDirectEnteredVals.Visibility = System.Windows.Visibility.Visible;

				// In direct-entry mode the data is only read here for display, never written.
				tbMaterialTcc.Text = m_materialSelectionData.MaterialOtherTcc.FormatTDF2();
				tbMaterialDescription.Text = m_materialSelectionData.MaterialOtherDescription;
				tbMaterialDescription.ToolTip = tbMaterialDescription.Text;
			}
			else
			{
				this.gdDirectEnteredVals.Visibility = System.Windows.Visibility.Collapsed;
			}
		}
	}
}
