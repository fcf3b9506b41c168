/*
 * Holds catalog items in an observable, sortable list with linear lookups by key or by part type
 * and id, each returning the first match or null. ItemChanged raises a Reset so bound views
 * refresh after an item changes in place.
 */
using System.Collections.Specialized;
using Prideno.Source.Data.Catalog;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleSurvey.MaterialSelection
{
	public class PartsCatalogItemCollection : SortableObservableCollectionX<PartsCatalogItem>
	{
		public PartsCatalogItemCollection() : base() { }

		public void ItemChanged()
		{
			this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
		}

		public PartsCatalogItem GetItemByKey(string Key)
		{
			foreach (PartsCatalogItem partsCatalogItem in this)
			{
				if (partsCatalogItem.Key == Key) { return partsCatalogItem; }
			}

			return null;
		}

		public PartsCatalogItem GetItemByPartTypeAndId(PartTypes partType, int partId)
		{
			foreach (PartsCatalogItem partsCatalogItem in this)
			{
				if (partsCatalogItem.PartType == partType && partsCatalogItem.PartId == partId) { return partsCatalogItem; }
			}

			return null;
		}
	}
}
