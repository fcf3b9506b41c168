/*
 * Static helpers that place markers by setting the Width of a Border, either at once or through a
 * 1.5 second animation. A value is clamped to 0..400 and mapped linearly onto a width, and an
 * interval border is placed by its left margin and width.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Controls;


namespace Prideno.Source.Controls.ModuleCommon.EnergyScale
{
	public class CtMarkersWorker
	{
		#region Enums

		public enum AnimationTypes
		{
			None			= 0,
			FromZero		= 1,
			FromLastPosition= 2
		}

		public enum MarkerKind
		{
			Left			= 0,
			Middle			= 1,
			Right			= 2,
			Interval		= 3
		}

		#endregion

		/// <summary>
		/// Sets the marker on given position.
		/// </summary>
		public static void SetMarker(CtMarker ctMarker, Border bdMarker, double value, AnimationTypes animationType)
		{
			ctMarker.SetValue(value);

			// The clamp runs after the unclamped value has been handed to the marker, so only the
			// position is clamped.
			value = (value < 0) ? 0 : (value > 400) ? 400 : value;

			// FromLastPosition starts from the current border width; FromZero starts at 13, the
			// width that value 0 maps to.
			double sourceMarkerPosition = (animationType == AnimationTypes.FromLastPosition) ? bdMarker.Width : 13;
			// Maps value to width: 0 gives 13, 100 gives 130, 400 gives 481.
			double dstMarkerPosition = value * 1.17 + 13; 
			
			if (animationType != AnimationTypes.None)
			{
				DoubleAnimation doubleAnimation = new DoubleAnimation();
				doubleAnimation.From = sourceMarkerPosition;
				doubleAnimation.To = dstMarkerPosition;
				doubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(1.5));
				doubleAnimation.AccelerationRatio = 0.33;
				doubleAnimation.DecelerationRatio = 0.2;

				bdMarker.BeginAnimation(FrameworkElement.WidthProperty, doubleAnimation);
			}
			else
			{
				// Clears any running Width animation first, since an active animation would
				// otherwise keep overriding the width set below.
				bdMarker.BeginAnimation(FrameworkElement.WidthProperty, null);
				MoveMarker(bdMarker, dstMarkerPosition);
			}
		}

		/// <summary>
		/// Sets the properties of the item - marker.
		/// </summary>
		public static void MoveMarker(Border bdMarker, double newPos)
		{
			bdMarker.Width = newPos;
		}

		/// <summary>
		/// Sets the interval position.
		/// </summary>
		public static void SetInterval(Border bdInterval, double left, double width)
		{
			// Only the left margin changes; top, right and bottom are kept.
			bdInterval.Margin = new Thickness(left, bdInterval.Margin.Top, bdInterval.Margin.Right, bdInterval.Margin.Bottom);
			bdInterval.Width = width;
		}
	}
}
