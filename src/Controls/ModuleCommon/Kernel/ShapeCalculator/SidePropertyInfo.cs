/*
 * Immutable pairing of a non-negative value with a non-negative index, checked when constructed.
 */
using System;
using System.Windows;

using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator
{
	public class SidePropertyInfo
	{
		#region Data

		private double m_value;
		private int m_index;

		#endregion
		#region Constructors and Destructors

		public SidePropertyInfo(double value, int index)
		{
			// Zero is accepted for both index and value; only negative numbers throw.
			if(index < 0)
			    throw new ArgumentOutOfRangeException("Invalid index ("+index+")");
			if(value < 0)
			    throw new ArgumentOutOfRangeException("Invalid value ("+value+")");

			m_value = value;
			m_index = index;
		}

		#endregion
		#region Public properties

		public double Value
		{
			get { return m_value; }
		}

		#endregion
		#region Public methods

		public override string ToString()
		{
			// The text form is built by StringX.ToString.
			return StringX.ToString(this);
		}
		public int Index
		{
			get { return m_index; }
		}

		#endregion
	}
}
