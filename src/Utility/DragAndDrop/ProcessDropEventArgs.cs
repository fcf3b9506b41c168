using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Prideno.Source.Utility.DragAndDrop
{
	///<summary>Provides information about an ProcessDrop event. </summary>
	public class ProcessDropEventArgs<ItemType> : EventArgs
		where ItemType: class
	{
		/// <summary>
		/// Set once in the constructor; afterwards only effects can change, through the Effects
		/// setter.
		/// </summary>
		private ObservableCollection<ItemType> itemsSource;
		private ItemType dataItem;
		private int oldIndex;
		private int newIndex;
		private DragDropEffects allowedEffects;
		private DragDropEffects effects;

		/// <summary>
		/// Internal, so only this assembly raises the event; effects starts as DragDropEffects.None
		/// until a handler sets it.
		/// </summary>
		internal ProcessDropEventArgs(ObservableCollection<ItemType> itemsSource, ItemType dataItem, int oldIndex, int newIndex, DragDropEffects allowedEffects)
		{
			this.itemsSource = itemsSource;
			this.dataItem = dataItem;
			this.oldIndex = oldIndex;
			this.newIndex = newIndex;
			this.allowedEffects = allowedEffects;
		}

		/// <summary>Gets the source for the item that was dropped.</summary>
		public ObservableCollection<ItemType> ItemsSource
		{
			get { return itemsSource; }
		}

		/// <summary>Gets the data item that was dropped.</summary>
		public ItemType DataItem
		{
			get { return dataItem; }
		}

		/// <summary>Gets the zero-based index where the dropped item was originally located in the ItemsControl.</summary>
		public int OldIndex
		{
			get { return oldIndex; }
		}

		/// <summary>Gets the zero-based index where the dragged item will be located in the ItemsControl.</summary>
		public int NewIndex
		{
			get { return newIndex; }
		}		

		/// <summary>Gets a value indicating the visual effects associated with the drag-and-drop operation.</summary>
		public DragDropEffects AllowedEffects
		{
			get { return allowedEffects; }
		}

		/// <summary>Gets/sets our results as to what should be done.</summary>
		public DragDropEffects Effects
		{
			// Handlers write their decision here, to be compared against AllowedEffects, which
			// stays as given.
			get { return effects; } set { effects = value; }
		}
	}
}
