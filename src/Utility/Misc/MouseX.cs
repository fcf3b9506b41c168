using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;

namespace Prideno.Source.Utility.Misc
{
	///<summary> Extension for mouse related stuff.</summary>
	public class MouseX
	{
		/// <summary>
		/// Gets the current mouse position.
		/// </summary>
		/// <param name="relativeTo">Relative to this visual.</param>
		/// <returns>Position of mouse in relation of given visual.</returns>
		public static Point GetMousePosition(Visual relativeTo)
		{
			// GetCursorPos yields screen pixels; PointFromScreen converts them to the visual's
			// coordinates and throws if the visual has no PresentationSource.
			var mouse = new Win32Point();
			GetCursorPos(ref mouse);
			// Using PointFromScreen to convert the screen position
			return relativeTo.PointFromScreen(new Point(mouse.X, mouse.Y));
		}

		/// <summary>
		/// Field order X then Y matches the Win32 POINT layout that GetCursorPos fills.
		/// </summary>
		private struct Win32Point
		{
			public int X;
			public int Y;
		} ;
		[DllImport("user32.dll")]
		private static extern bool GetCursorPos(ref Win32Point pt);

		[DllImport("user32.dll")]
		private static extern bool ScreenToClient(System.IntPtr hwnd, ref Win32Point pt);
	}
}
