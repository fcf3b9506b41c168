/*
 * Sorts an observable collection in place: the order is computed with LINQ, then items are moved
 * one at a time, so bound views get Move notifications instead of a rebuilt list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;

namespace Prideno.Source.Utility.Misc
{
	public class SortableObservableCollectionX<T> : ObservableCollection<T>
	{
		public SortableObservableCollectionX() : base() { }

		public SortableObservableCollectionX(List<T> list)
			: base(list) { }

		public SortableObservableCollectionX(IEnumerable<T> collection)
			: base(collection) { }

		public void Sort<TKey>(Func<T, TKey> keySelector, ListSortDirection direction)
		{
			switch (direction)
			{
				case ListSortDirection.Ascending:
					{
						ApplySort(Items.OrderBy(keySelector));
						break;
					}
				case ListSortDirection.Descending:
					{
						ApplySort(Items.OrderByDescending(keySelector));
						break;
					}
			}
		}
		public void Sort<TKey>(Func<T, TKey> keySelector, IComparer<TKey> comparer)
		{
			ApplySort(Items.OrderBy(keySelector, comparer));
		}

		/// <summary>
		/// Example: [C, A, B] ascending sorts to [A, B, C]; at i=0 A is found at 1 and moved to 0,
		/// giving [A, C, B]; at i=1 B moves from 2 to 1, and i=2 is already in place.
		/// </summary>
		private void ApplySort(IEnumerable<T> sortedItems)
		{
			List<T> sortedItemsList = sortedItems.ToList();

			for (int i = 0; i < sortedItemsList.Count; i++)
			{
				// Search only the items not yet placed, so duplicate equal items each get their own index.
				int oldIndex = i;
				while (!EqualityComparer<T>.Default.Equals(Items[oldIndex], sortedItemsList[i]))
					oldIndex++;
				if (oldIndex != i)
					Move(oldIndex, i);
			}
		}
	}
}
