/*
 * Computes surfaces and volumes of a box whose footprint is given by two side properties and whose
 * height is a plain value. Every side list holds four entries, one per side index, with the two X
 * sides sharing the X length and the two Y sides the Y length, so lists from different shapes line
 * up by index.
 */
using System;
using System.Collections.Generic;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator
{
	internal class ShapeCuboid : AbstractShape
	{
		public ShapeCuboid(SideProperty propX, SideProperty propY, Double z)
		{
			m_sidePropertyX = propX;
			m_sidePropertyY = propY;
			m_z = z;
		}

		protected override Double CalculateVolumeGross()
		{
			return SidePropertyX.Length * SidePropertyY.Length * Z;
		}

		protected override Double CalculateVolumeNetto()
		{
			// The net floor area is multiplied by the height reduced through DiffOrZero by (1 -
			// xT) * NettoValue, so the reduction is the full NettoValue when xT is 0 and none when
			// xT is 1.
			return CalculateSurfaceBottomNettoBase() *	DiffOrZero(Z, (1 - xT) * NettoValue);
		}

		protected override List<SidePropertyInfo> CalculateSurfacesVerticalSides()
		{
			// Each side gets its length times the height, or 0 when its SideAttr turns vertical
			// calculation off; X 4, Y 3, Z 2.5 gives 10, 10, 7.5, 7.5.
			List<SidePropertyInfo> vertical = new List<SidePropertyInfo>()
			{
				new SidePropertyInfo( SidePropertyX.Index1.ConsiderVerticalCalc ? SidePropertyX.Length * Z : 0, SidePropertyX.Index1.Index )
				,new SidePropertyInfo( SidePropertyX.Index2.ConsiderVerticalCalc ? SidePropertyX.Length * Z : 0, SidePropertyX.Index2.Index )
				,new SidePropertyInfo( SidePropertyY.Index1.ConsiderVerticalCalc ? SidePropertyY.Length * Z : 0, SidePropertyY.Index1.Index )
				,new SidePropertyInfo( SidePropertyY.Index2.ConsiderVerticalCalc ? SidePropertyY.Length * Z : 0, SidePropertyY.Index2.Index )
			};

			return vertical;
		}

		protected override List<SidePropertyInfo> CalculateSurfacesSlantedSides()
		{
			// A box has no slanted faces, but the four zero entries keep each side index present
			// in the list.
			List<SidePropertyInfo> slanted = new List<SidePropertyInfo>()
			{
				new SidePropertyInfo( 0, SidePropertyX.Index1.Index )
				,new SidePropertyInfo( 0, SidePropertyX.Index2.Index )
				,new SidePropertyInfo( 0, SidePropertyY.Index1.Index )
				,new SidePropertyInfo( 0, SidePropertyY.Index2.Index )
			};

			return slanted;
		}

		protected override List<SidePropertyInfo> CalculateAnglesSlantedSides()
		{
			List<SidePropertyInfo> angles = new List<SidePropertyInfo>()
			{
				new SidePropertyInfo( 0, SidePropertyX.Index1.Index )
				,new SidePropertyInfo( 0, SidePropertyX.Index2.Index )
				,new SidePropertyInfo( 0, SidePropertyY.Index1.Index )
				,new SidePropertyInfo( 0, SidePropertyY.Index2.Index )
			};

			return angles;
		}

		protected override Double CalculateSurfaceTop()
		{
			if (xT != 0)
				return 0;

			return SidePropertyX.Length * SidePropertyY.Length;
		}

		protected override Double CalculateSurfaceBottomGross()
		{
			if (xB != 0)
				return 0;

			return SidePropertyX.Length * SidePropertyY.Length;
		}

		protected override Double CalculateSurfaceBottomNetto()
		{
			if (xB != 0)
				return 0;

			return CalculateSurfaceBottomNettoBase();
		}
	}
}
