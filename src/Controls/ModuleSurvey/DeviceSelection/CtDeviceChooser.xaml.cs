using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Prideno.Source.Data.Catalog;

namespace Prideno.Source.Controls.ModuleSurvey.DeviceSelection
  {
  /// <summary>
  /// Interaction logic for CtDeviceChooser.xaml
  /// </summary>
  public partial class CtDeviceChooser : UserControl, System.ComponentModel.INotifyPropertyChanged
    {
    private DevicesCatalogItemCollection m_devicesCatalogItemCollection = new DevicesCatalogItemCollection();
    /// <summary>
    /// This default item keeps SelectedItem non-null before the user makes a first selection.
    /// </summary>
    private HeatingDeviceSpecificationItem m_selectedItem = new HeatingDeviceSpecificationItem();
    private Popup m_callingPopup = new Popup();

    /// <summary>
    /// Main constructor  which inits the control and assigns the items collection.
    /// </summary>
    public CtDeviceChooser()
      {
      InitializeComponent();
      // add items in constructor to prevent displaying nothing.
      DevicesCatalogItemCollection.Add(new HeatingDeviceSpecificationItem());
      DevicesCatalogItemCollection.Add(new HeatingDeviceSpecificationItem());
      lbDevices.ItemsSource = DevicesCatalogItemCollection;
      }

    public void Initialize(Popup callingPopup, int yearOfConstruction, HeatingDeviceTypes deviceType, string tccHeaderLabel)
      {
      m_yearOfConstruction = yearOfConstruction;
      m_callingPopup = callingPopup;
      m_deviceType = deviceType;
      // Order matters: filtering sets flags on whatever collection is current. Running it before
      // the read would flag the old items.
      ReadDevicesCatalogItems();
      FilterItemsByYear(yearOfConstruction);
      Initialize();

      // update the info header depending on the heating device type
      if (!string.IsNullOrEmpty(tccHeaderLabel))
        {
        lbInfoHeaderLabel.Content = tccHeaderLabel;
        }
      }

    /// <summary>
    /// Init funcion which assigns the items to the list.
    /// </summary>
    public void Initialize()
      {
      lbDevices.ItemsSource = DevicesCatalogItemCollection;
      }

    /// <summary>
    /// Filter the items by construction year. Alter the IsInDateRange flags of the items
    /// </summary>
    /// <param name="year"></param>
    public void FilterItemsByYear(int year)
      {
      m_yearOfConstruction = year;
      // The year is stored even while the checkbox is unchecked, so a later click on the checkbox
      // filters against it.
      FilterItemsByYear(cbUseDateRange.IsChecked == true, m_yearOfConstruction);
      }

    private void lbDevices_SelectionChanged(object sender, SelectionChangedEventArgs e)
      {
      // cast currently selected item as device
      m_selectedItem = (HeatingDeviceSpecificationItem)lbDevices.SelectedItem;
      // A null property name tells WPF bindings that all properties changed. SelectedItem becomes
      // null when the selection is cleared.
      OnPropertyChanged(null);
      }

    private void ListBoxItem_MouseDown(object sender, MouseButtonEventArgs e)
      {
      // close popup on selection
      m_callingPopup.IsOpen = false;
      }

    private void cbUseDateRange_Click(object sender, RoutedEventArgs e)
      {
      // filter items depending on clicking the CheckBox
      FilterItemsByYear(cbUseDateRange.IsChecked == true, m_yearOfConstruction);
      }

    private int m_yearOfConstruction;

    HeatingDeviceTypes m_deviceType;

    #region INotifyPropertyChanged Members

    [field: NonSerialized]
    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    private bool m_isWorking = false;

    public virtual void UnsubscribeEvents()
      {
      PropertyChanged = null;
      }

    /// <summary>
    /// Support function which conveys a change in a property.
    /// </summary>
    /// <param name="name"></param>
    public void OnPropertyChanged(string name)
      {
      System.ComponentModel.PropertyChangedEventHandler del = PropertyChanged;
      if (del != null && !m_isWorking)
        try
          {
          m_isWorking = true;
          del(this, new System.ComponentModel.PropertyChangedEventArgs(name));
          }
        finally
          {
          m_isWorking = false;
          }
      }

    #endregion


    /// <summary>
    /// Support function witch reads all items and assigns them to the list.
    /// </summary>
    private void ReadDevicesCatalogItems()
      {
      var items = HeatingDeviceSpecification.GetInstance().GetByHeatingDeviceType(m_deviceType); // get all items of the current heating device type
      // A new collection is created instead of clearing the old one, so ItemsSource has to be
      // reassigned below or the list keeps showing the previous items.
      DevicesCatalogItemCollection = new DevicesCatalogItemCollection();
      foreach (HeatingDeviceSpecificationItem i in items)
        {
        DevicesCatalogItemCollection.Add(i);
        }
      lbDevices.ItemsSource = DevicesCatalogItemCollection;
      }

    /// <summary>
    /// Support function to change the filtering state of all items.
    /// </summary>
    /// <param name="isYearFilterSet">whether filtering is on or not</param>
    /// <param name="year">construction year to filter items against</param>
    private void FilterItemsByYear(bool isYearFilterSet, int year)
      {
      foreach (var i in DevicesCatalogItemCollection)
        {
        if (isYearFilterSet) // if filtering is on
          {
          i.IsInDateRange = HeatingDeviceSpecification.IsYearInRangeOfItem(m_yearOfConstruction, i);
          }
        else
          {
          // With the filter off, every item counts as in range, regardless of its year data.
          i.IsInDateRange = true;
          }
        }
      // Notification happens once, after all flags are set, rather than once per item.
      DevicesCatalogItemCollection.ItemChanged();
      }

    #region Properties

    /// <summary>
    /// Exposes the items collection directly as property.
    /// </summary>
    public DevicesCatalogItemCollection DevicesCatalogItemCollection
      {
      get { return m_devicesCatalogItemCollection; }
      set { m_devicesCatalogItemCollection = value; }
      }

    /// <summary>
    /// Exposes the selected item directly as property.
    /// </summary>
    public HeatingDeviceSpecificationItem SelectedItem
      {
      get { return m_selectedItem; }
      set
        {
        m_selectedItem = value;
        // When this actually changes the selection, SelectionChanged fires and already notifies
        // with a null name, so subscribers may be notified twice.
        lbDevices.SelectedItem = m_selectedItem;
        OnPropertyChanged("SelectedItem");
        }
      }
    #endregion
    }

  }
