/*
 * Holds fixed dimensions of a set of dormers and computes their front and side surface areas from
 * them. Direction is stored but used by neither calculation.
 */
using System;
using System.Windows;

using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator
{
	public class DormerInfo
	{
		#region Data

		private double m_totalWidth;
		private double m_height;
		private double m_shapeAlpha;
		private int m_number;
		private int m_direction;

		#endregion

		#region Constructors and Destructors

		public DormerInfo(double totalWidth, double height, double shapeAlpha, int number, int direction)
		{
			m_totalWidth = totalWidth;
			m_height = height;
			m_shapeAlpha = shapeAlpha;
			m_number = number;
			m_direction = direction;
		}

		#endregion
		#region Public methods

		public double CalculateTotalFrontSurface()
		{
			return this.TotalWidth*this.Height;
		}

		public double CalculateTotalSideSurface()
		{
			// Horizontal run from height and angle, with the angle converted by MathX.Deg2Rad
			// before the tangent; e.g. height 2 at 45 gives 2, so 3 dormers give a side surface of
			// 2*2*3 = 12. An angle of 0 makes the tangent 0 and the result infinite.
			double singleWidth = this.Height/Math.Tan(MathX.Deg2Rad(this.ShapeAlpha));
			return this.Height* singleWidth * this.Number;
		}

		#endregion
		#region Public properties

		public double TotalWidth
		{
			get { return m_totalWidth; }
		}

		public double Height
		{
			get { return m_height; }
		}

		public double ShapeAlpha
		{
			get { return m_shapeAlpha; }
		}

		public int Number
		{
			get { return m_number; }
		}

		public int Direction
		{
			get { return m_direction; }
		}

		#endregion
	}
}
