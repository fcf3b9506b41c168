/*
 * Holds a side index of -1 or more and a flag, true unless given, that the shapes read to decide
 * whether a side gets a vertical surface.
 */
using System;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator
{
	public class SideAttr
	{
		int m_index = -1;
		Boolean m_considerVerticalCalc;

		public SideAttr(Int32 index, Boolean considerVerticalCalc)
			: this(index)
		{
			m_considerVerticalCalc = considerVerticalCalc;
		}

		public SideAttr(Int32 index)
		{
			// Any index below -1 throws, so -1 is the lowest accepted value.
			if (index < -1)
				throw new ArgumentOutOfRangeException("Invalid value of index (" + index + ")");

			m_index = index;
			m_considerVerticalCalc = true;
		}

		public Int32 Index
		{
			get { return m_index; }
		}

		public Boolean ConsiderVerticalCalc
		{
			get { return m_considerVerticalCalc; }
		}

		public override String ToString()
		{
			return new PrintX().concat("SideAttr", new PrintX()
				.concat("Index", m_index)
				.concat("ConsiderVerticalCalc", m_considerVerticalCalc)
				.ToString()).ToString();
		}
	}
}
