/*
 * Observable collection of heating device catalog items; ItemChanged raises a Reset, so bound
 * views re-read the whole list after an item changes in place.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;

using Prideno.Source.Data.Catalog;

namespace Prideno.Source.Controls.ModuleSurvey.DeviceSelection
{
    public class DevicesCatalogItemCollection : ObservableCollection<HeatingDeviceSpecificationItem>
    {
       
        public void ItemChanged()
        {
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
   
    }
}
