/*
 * Finds the Windows Forms Screen that contains a point and returns its working area, the part not
 * taken by the taskbar, as a WPF Rect.
 */
using System.Windows;

namespace Prideno.Source.Utility.Misc
{
    /// <summary>
    /// WpfScreen: the screen that holds a point, in WPF units.
    /// </summary>
    public class WpfScreen
    {
        private readonly System.Windows.Forms.Screen m_screen;

        private WpfScreen(System.Windows.Forms.Screen screen)
        {
            m_screen = screen;
        }

        public static WpfScreen GetScreenFrom(Point point)
        {
            // The point is truncated to whole pixels.
            return new WpfScreen(System.Windows.Forms.Screen.FromPoint(new System.Drawing.Point((int)point.X, (int)point.Y)));
        }

        public Rect WorkingArea
        {
            get
            {
                System.Drawing.Rectangle area = m_screen.WorkingArea;
                return new Rect(area.X, area.Y, area.Width, area.Height);
            }
        }
    }
}
