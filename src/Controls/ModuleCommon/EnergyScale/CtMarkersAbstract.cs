/*
 * Base user control for a marker scale whose markers are positioned by the widths of Border
 * elements. Subclasses override GetMarkerControls to return Border and CtMarker pairs, indexed by
 * the integer values of CtMarkersWorker.MarkerKind. SetMarker checks its input, takes the pair for
 * the requested kind and passes it to CtMarkersWorker.SetMarker. The size handler keeps the
 * Interval border spanning the gap between the Left and Right borders.
 */
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;


namespace Prideno.Source.Controls.ModuleCommon.EnergyScale
{
	public class CtMarkersAbstract : UserControl
	{
		#region Constructors and Destructors

		public CtMarkersAbstract()
		{
		}

		#endregion

		#region Methods

		/// <summary>
		/// Overrides must return the pairs ordered by MarkerKind value, with an entry at index 3
		/// for Interval, because the size handler reads that index.
		/// </summary>
		protected virtual MarkerControls[] GetMarkerControls()
		{
			return new MarkerControls[0];
		}

		/// <summary>
		/// Moves the Left, Middle and Right markers to value 0 at once, with no animation.
		/// </summary>
		public void Reset()
		{
			SetMarker(CtMarkersWorker.MarkerKind.Left, 0, CtMarkersWorker.AnimationTypes.None);
			SetMarker(CtMarkersWorker.MarkerKind.Middle, 0, CtMarkersWorker.AnimationTypes.None);
			SetMarker(CtMarkersWorker.MarkerKind.Right, 0, CtMarkersWorker.AnimationTypes.None);
		}

		#region Public methods

		public void SetMarker(CtMarkersWorker.MarkerKind markerKind, double value, CtMarkersWorker.AnimationTypes animationType)
		{
			// Interval (3) is out of range here, so only Left, Middle and Right can be set; a NaN
			// value is ignored without an error.
			if (((int)markerKind < 0) || ((int)markerKind > (int)CtMarkersWorker.MarkerKind.Right) || (double.IsNaN(value)))
				return;

			MarkerControls[] markerControls = GetMarkerControls();
			CtMarkersWorker.SetMarker(markerControls[(int)markerKind].Marker, markerControls[(int)markerKind].Border, value, animationType);
		}

		#endregion
		#region Public events (handlers)

		public void bdMarker_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			MarkerControls[] markerControls = GetMarkerControls();
            Border bdMarkerLeft = markerControls[(int)CtMarkersWorker.MarkerKind.Left].Border;
			Border bdMarkerRight = markerControls[(int)CtMarkersWorker.MarkerKind.Right].Border;
			Border bdMarkerInterval = markerControls[(int)CtMarkersWorker.MarkerKind.Interval].Border;			

			//Left resized
			if (e.Source == bdMarkerLeft)
			{
				// The interval starts where the left border ends and runs to the right border's
				// width; e.g. a new left width of 50 with a right width of 120 gives margin 50 and
				// width 70, and a negative width is clamped to 0.
				double width = bdMarkerRight.Width - e.NewSize.Width;
				CtMarkersWorker.SetInterval(bdMarkerInterval, e.NewSize.Width, width < 0 ? 0 : width);				
			}

			//Right resized
			if (e.Source == bdMarkerRight)
			{
				double width = e.NewSize.Width - bdMarkerLeft.Width;
				CtMarkersWorker.SetInterval(bdMarkerInterval, bdMarkerLeft.Width, width < 0 ? 0 : width);				
			}
		}

		#endregion
		#endregion
	}

	/// <summary>
	/// Pairs the Border whose width positions a marker with the CtMarker that is given the marker's
	/// value.
	/// </summary>
	public class MarkerControls
	{
		#region Public variables

		public Border Border;
		public CtMarker Marker;

		#endregion
		#region Constructors and Destructors

		public MarkerControls(Border border, CtMarker marker)
		{
			Border = border;
			Marker = marker;
		}

		#endregion
	}
}
