/*
 * Draws a fixed-size, brush-filled rectangle in an element's adorner layer that the caller can
 * move by left and top offsets. The offsets are applied through GetDesiredTransform, and each
 * change asks the owning AdornerLayer to refresh so the new transform takes effect.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Shapes;

namespace Prideno.Source.Utility.DragAndDrop
{
    public class DragAdorner : Adorner
    {
        
        public DragAdorner(UIElement adornedElement, Size size, Brush brush)
            : base(adornedElement)
        {
            Rectangle rect = new Rectangle();
            rect.Fill = brush;
            rect.Width = size.Width;
            rect.Height = size.Height;
            // The rectangle is not hit-testable, so mouse and drop events pass through to whatever
            // lies beneath it.
            rect.IsHitTestVisible = false;
            m_child = rect; 
        }
        private Rectangle m_child = null;
        private double m_offsetLeft = 0;
        private double m_offsetTop = 0;
         
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup ();
            result.Children.Add(base.GetDesiredTransform(transform));
            // The translation follows the base transform, so offsets (10, 5) move the rectangle 10
            // right and 5 down from where it would otherwise be drawn.
            result.Children.Add(new TranslateTransform(m_offsetLeft, m_offsetTop));
            return result;
        }
        public double OffsetLeft
        {
            get { return m_offsetLeft; }
            set
            {
                m_offsetLeft = value;
                UpdateLocation();
            }
        }
        /// <summary>
        /// Sets both offsets with a single layer refresh instead of two.
        /// </summary>
        public void SetOffsets(double left, double top)
        {
            m_offsetLeft = left; m_offsetTop = top;
            UpdateLocation();
        }
        public double OffsetTop
        {
            get { return m_offsetTop; }
            set
            {
                m_offsetTop = value;
                UpdateLocation();
            }
        }

        protected override Size MeasureOverride(Size constraint)
        {
            m_child.Measure(constraint);
            // The rectangle's explicit Width and Height make its desired size equal to the size
            // passed to the constructor.
            return m_child.DesiredSize;
        }
        protected override Size ArrangeOverride(Size finalSize)
        {
            m_child.Arrange(new Rect(finalSize));   // Sets the size of the visual to finalSize
            return finalSize;
        }
        protected override Visual GetVisualChild(int index)
        {
            return m_child;
        }
        protected override int VisualChildrenCount
        {
            get { return 1; }
        }
        private void UpdateLocation()
        {
            // Before the adorner joins a layer, Parent is not an AdornerLayer, so the offsets are
            // only stored and take effect at the next layout.
            AdornerLayer adornerLayer = this.Parent as AdornerLayer;
            if (adornerLayer != null)
                adornerLayer.Update(AdornedElement);
        }

    }

}
