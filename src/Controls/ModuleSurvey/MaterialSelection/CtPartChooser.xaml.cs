using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using Prideno.Source.Data.Catalog;

namespace Prideno.Source.Controls.ModuleSurvey.MaterialSelection
{
    /// <summary>
    /// Interaction logic for CtPartChooser.xaml
    /// </summary>
    public partial class CtPartChooser : UserControl, INotifyPropertyChanged
    {
        private PartsCatalogItemCollection m_partsCatalogItemCollection = new PartsCatalogItemCollection();
        private PartsCatalogItem m_selectedItem = new PartsCatalogItem();
        private System.Windows.Controls.Primitives.Popup m_callingPopup = new System.Windows.Controls.Primitives.Popup();
        public event PropertyChangedEventHandler PropertyChanged;
        private bool m_isWorking;
        private int m_yearOfConstruction;
        private PartTypes m_partType;

        public CtPartChooser()
        {
            InitializeComponent();

            // These two empty items only fill the list until Initialize loads the catalogue and
            // replaces the collection.
            PartsCatalogItemCollection.Add(new PartsCatalogItem());
            PartsCatalogItemCollection.Add(new PartsCatalogItem());
            this.lbParts.ItemsSource = PartsCatalogItemCollection;
        }

        public void Initialize(System.Windows.Controls.Primitives.Popup callingPopup, int yearOfConstruction, 
            PartTypes partType, string tccHeaderLabel, bool isYearOfConstructionFilterEnabled)
        {
            m_yearOfConstruction = yearOfConstruction;
            m_callingPopup = callingPopup;
            m_partType = partType;

            // Must run before filtering, because filtering sets flags on the items of the current
            // collection.
            ReadPartCatalogItems();

            // check if year filter has to be activated
            if (isYearOfConstructionFilterEnabled)
            {
                // Stores the year for later checkbox clicks. While the box is unchecked, which is
                // its default, this marks every item as in range.
                FilterItemsByYear(yearOfConstruction);
                cbUseDateRange.IsEnabled = true;
            }
            else
            {
                cbUseDateRange.IsEnabled = false;
                cbUseDateRange.Visibility = System.Windows.Visibility.Collapsed;
            }

            Initialize();

            //set header label if needed
            if (!string.IsNullOrEmpty(tccHeaderLabel))
            {
                lbTccHeaderLabel.Content = tccHeaderLabel;
            }
        }

        public void Initialize()
        {
            this.lbParts.ItemsSource = this.PartsCatalogItemCollection;
        }

        /// <summary>
        /// filter in/out items whether they will be manufactured in a time span or not.
        /// Filtering means that the IsInDateRange flag is set true or false.
        /// </summary>
        public void FilterItemsByYear(int year)
        {
            //get year from caller, so that year selection update catalogue filtering
            m_yearOfConstruction = year;
            // An indeterminate (null) check state counts as unchecked.
            FilterItemsByYear(cbUseDateRange.IsChecked == true && cbUseDateRange.IsChecked.HasValue, m_yearOfConstruction);
        }

    

        /// <summary>
        /// Handles the selection of a new listboxitem
        /// </summary>
        private void lbParts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Becomes null when the selection is cleared, for example when ItemsSource is
            // replaced.
            m_selectedItem = (PartsCatalogItem)this.lbParts.SelectedItem;
            // A null property name tells listeners that every property may have changed.
            OnPropertyChanged(null);
        }

       

        /// <summary>
        /// Handles the Click of an item to close the popup
        /// </summary>
        private void ListBoxItem_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Before Initialize this is an unshown default popup, so a click closes nothing
            // visible.
            m_callingPopup.IsOpen = false;
        }

        /// <summary>
        /// Handles the Click of the checkbox which triggers the year filtering
        /// </summary>
        private void cbUseDateRange_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            //filtering of the selection for a specified year
            FilterItemsByYear(cbUseDateRange.IsChecked == true && cbUseDateRange.IsChecked.HasValue, m_yearOfConstruction);
        }

        public virtual void UnsubscribeEvents()
        {
            // Drops every subscriber, not only those added by this control.
            PropertyChanged = null;
        }

        public void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null && m_isWorking == false)
            {
                try
                {
                    // The flag blocks re-entry, so a handler that sets SelectedItem during
                    // notification raises no nested event; the finally block clears it even if a
                    // handler throws.
                    m_isWorking = true;
                    PropertyChanged(this, new PropertyChangedEventArgs(name));
                }
                finally
                {
                    m_isWorking = false;
                }
            }
        }

        /// <summary>
        /// Reads all component-profiles from data-catalog and adds them to this component
        /// </summary>
        private void ReadPartCatalogItems()
        {
            var catalog = PartsCatalog.GetInstance().GetByPartType(m_partType);

            // A new collection instance is built, so ItemsSource must be rebound below, or the
            // list would keep showing the old items.
            m_partsCatalogItemCollection = new PartsCatalogItemCollection();
            foreach (var item in catalog)
            {
                m_partsCatalogItemCollection.Add(item);
            }

            //sort items of catalog according to the field "sortingCriteria"
            m_partsCatalogItemCollection.Sort(x => x.SortingCriteria, ListSortDirection.Ascending);
            this.lbParts.ItemsSource = this.PartsCatalogItemCollection;
        }

        /// <summary>
        /// filter in/out items whether they will be manufactured in a time span or not.
        /// Filtering means that the IsInDateRange flag is set true or false.
        /// </summary>
        private void FilterItemsByYear(bool isYearFilterSet, int year)
        {
            foreach (PartsCatalogItem item in this.PartsCatalogItemCollection)
            {
                if (isYearFilterSet)
                {
                    item.IsInDateRange = PartsCatalog.IsYearInRangeOfItem(m_yearOfConstruction, item);
                }
                else
                {
                    item.IsInDateRange = true;
                }
            }
            // Flags are changed in place on the existing items, so the change is reported once
            // after the loop.
            PartsCatalogItemCollection.ItemChanged();
        }

        public PartsCatalogItemCollection PartsCatalogItemCollection
        {
            get
            {
                return this.m_partsCatalogItemCollection;
            }
            set
            {
                this.m_partsCatalogItemCollection = value;
            }
        }

        public PartsCatalogItem SelectedItem
        {
            get
            {
                return this.m_selectedItem;
            }
            set
            {
                // Setting lbParts.SelectedItem fires lbParts_SelectionChanged, which raises a
                // change with a null name before the named "SelectedItem" change below.
                this.m_selectedItem = value;

                lbParts.SelectedItem = this.m_selectedItem;

                //emit change event
                OnPropertyChanged("SelectedItem");
            }
        }
    }
}
