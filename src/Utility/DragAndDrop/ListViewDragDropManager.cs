/*
 * Reorders ListView items by dragging. Pressing the left button records the point and the item
 * under it. Moving past the system drag distance starts a Move drag with an adorner painted from
 * the item's container. Dragging over shifts that adorner vertically, and dropping moves the item
 * in the bound ObservableCollection to the index under the mouse. The handlers share m_dragIndex,
 * which is -1 when no drag is pending, and m_dragAdorner, which exists only during DoDragDrop.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Prideno.Source.Utility.DragAndDrop
{
    /// <summary>
    /// Lets the user reorder the items of a ListView by drag and drop. The ListView's ItemsSource
    /// must be an ObservableCollection of ItemType; a translucent picture of the dragged item
    /// follows the mouse.
    /// </summary>
    public class ListViewDragDropManager<ItemType> where ItemType : class
    {
        private readonly ListView m_listView;
        private double m_dragAdornerOpacity = 0.7;
        private Point m_startPoint;
        private int m_dragIndex = -1;
        private DragAdorner m_dragAdorner;

        public ListViewDragDropManager(ListView listView)
        {
            m_listView = listView;
            // Without AllowDrop the list raises no DragOver or Drop, so items could not be dropped
            // back into it.
            m_listView.AllowDrop = true;
            m_listView.PreviewMouseLeftButtonDown += listView_PreviewMouseLeftButtonDown;
            m_listView.PreviewMouseMove += listView_PreviewMouseMove;
            m_listView.DragOver += listView_DragOver;
            m_listView.Drop += listView_Drop;
        }

        public double DragAdornerOpacity
        {
            get { return m_dragAdornerOpacity; }
            set { m_dragAdornerOpacity = value; }
        }

        private void listView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            m_startPoint = e.GetPosition(m_listView);
            m_dragIndex = GetIndexUnderPoint(m_startPoint);
        }

        private void listView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // A control inside an item that holds the mouse (slider, button) keeps it.
            if (e.LeftButton != MouseButtonState.Pressed || m_dragIndex < 0 || Mouse.Captured != null)
            {
                return;
            }
            // A drag starts only once the mouse has moved at least the system minimum drag
            // distance on one axis; smaller moves stay clicks.
            Vector moved = e.GetPosition(m_listView) - m_startPoint;
            if (System.Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance &&
                System.Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance)
            {
                return;
            }

            FrameworkElement container = m_listView.ItemContainerGenerator.ContainerFromIndex(m_dragIndex) as FrameworkElement;
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(m_listView);
            if (container != null && layer != null)
            {
                // The VisualBrush paints the live item container, dimmed by DragAdornerOpacity.
                VisualBrush brush = new VisualBrush(container) { Opacity = m_dragAdornerOpacity };
                m_dragAdorner = new DragAdorner(m_listView, container.RenderSize, brush);
                layer.Add(m_dragAdorner);
            }
            try
            {
                // DoDragDrop blocks until the drop ends or is cancelled, so listView_Drop runs
                // while m_dragIndex still holds the dragged item; the finally block then removes
                // the adorner and clears the index.
                DragDrop.DoDragDrop(m_listView, m_listView.Items[m_dragIndex], DragDropEffects.Move);
            }
            finally
            {
                if (m_dragAdorner != null)
                {
                    layer.Remove(m_dragAdorner);
                    m_dragAdorner = null;
                }
                m_dragIndex = -1;
            }
        }

        private void listView_DragOver(object sender, DragEventArgs e)
        {
            // Data dragged from elsewhere, with no pending index, gets no drop effect.
            e.Effects = m_dragIndex < 0 ? DragDropEffects.None : DragDropEffects.Move;
            if (m_dragAdorner != null)
            {
                // Only the vertical offset from the press point is passed, so the picture follows
                // the mouse up and down.
                m_dragAdorner.SetOffsets(0, e.GetPosition(m_listView).Y - m_startPoint.Y);
            }
        }

        private void listView_Drop(object sender, DragEventArgs e)
        {
            ObservableCollection<ItemType> items = m_listView.ItemsSource as ObservableCollection<ItemType>;
            if (items == null || m_dragIndex < 0)
            {
                e.Effects = DragDropEffects.None;
                return;
            }
            int newIndex = GetIndexUnderPoint(e.GetPosition(m_listView));
            if (newIndex < 0)
            {
                // A drop on a spot without an item moves the dragged item to the end. Example:
                // item 1 dropped on item 3 calls Move(1, 3), and it ends at index 3.
                newIndex = items.Count - 1;
            }
            if (newIndex != m_dragIndex)
            {
                items.Move(m_dragIndex, newIndex);
            }
            e.Effects = DragDropEffects.Move;
        }

        /// <summary>
        /// GetIndexUnderPoint: the index of the item under the point, -1 if there is none.
        /// </summary>
        private int GetIndexUnderPoint(Point point)
        {
            DependencyObject element = m_listView.InputHitTest(point) as DependencyObject;
            while (element != null && !(element is ListViewItem))
            {
                // A hit can land on a text element that is no Visual, so its parent comes from the
                // logical tree.
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            return element == null ? -1 : m_listView.ItemContainerGenerator.IndexFromContainer(element);
        }
    }
}
