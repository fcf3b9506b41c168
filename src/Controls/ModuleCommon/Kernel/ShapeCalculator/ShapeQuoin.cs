/*
 * Computes surfaces and volumes of a wedge whose height rises over the X length at angle Alpha and
 * which runs along the Y length. The constructor derives the height and the slope width B from
 * Alpha, and the overrides use them, optionally cutting off a small wedge of height DeltaZ at the
 * tip. The slope is reported on side Y.Index1, which gets its area and angle in the slanted lists
 * and no vertical surface.
 */
using System;
using System.Collections.Generic;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator
{
	internal class ShapeQuoin : AbstractShape
	{
		private static Int32[] m_allowedDormerSides = new Int32[] {1};

		private Double m_alpha;
		private Double m_b;

		public ShapeQuoin(SideProperty propX, SideProperty propY, Double alpha, List<DormerInfo> dormerInfos)
			: this(propX, propY, alpha)
		{
			m_dormerInfos = dormerInfos;
			// Dormers are checked against m_allowedDormerSides, which holds only side 1.
			CheckDormersValidity(m_dormerInfos, m_allowedDormerSides);
		}

		public ShapeQuoin(SideProperty propX, SideProperty propY, Double alpha)
		{
			m_sidePropertyX = propX;
			m_sidePropertyY = propY;

			// More than one outer side on Y throws, whatever X holds.
			if (!(m_sidePropertyY.OuterSides <= 1))
				throw new ArgumentOutOfRangeException("Invalid wall configuration (" + m_sidePropertyX.OuterSides + "/" + m_sidePropertyY.OuterSides + ")");

			m_alpha = alpha;
			// For an Alpha of 45 and an X length of 4, Z is 4 and B is about 5.657, the hypotenuse
			// of the cross-section.
			m_z = GetZ(m_alpha, m_sidePropertyX.Length);
			m_b = Math.Sqrt((m_sidePropertyX.Length * m_sidePropertyX.Length) + (m_z * m_z));
		}

		public static Double getAlpha(Double x, Double z)
		{
			// Inverse of GetZ in degrees; with x 0 and z positive the double division gives
			// infinity and the result is 90.
			return MathX.Rad2Deg(Math.Atan(z / x));
		}

		public static Double GetZ(Double alpha, Double x)
		{
			return Math.Tan(MathX.Deg2Rad(alpha)) * x;
		}

		public static Double CalculateDeltaQuoinVolume(Double x, Double y, Double z, Double dz)
		{
			// By similar triangles the tip wedge of height dz is deltaX wide; x 4, z 4, dz 1, y 3
			// gives deltaX 1 and a volume of 1.5.
			Double deltaX = x * dz / z;
			return deltaX * y * dz / 2;
		}

		protected override Double CalculateVolumeGross()
		{
			// Triangle area times length: X 4, Z 4, Y 3 gives 24, and 22.5 after a DeltaZ of 1.
			Double quoinVolume =
					(SidePropertyX.Length * Z / 2) * SidePropertyY.Length
				;

			// Deduct quoin for default with deltaZ
			return quoinVolume - (DeltaZ > 0 ? CalculateDeltaQuoinVolume(SidePropertyX.Length, SidePropertyY.Length, Z, DeltaZ) : 0);
		}

		protected override Double CalculateVolumeNetto()
		{
			// Each dimension is shrunk by NettoValue before the gross formula is reused: X once
			// more than Y has outer sides, Y once per X outer side.
			Double x = DiffOrZero(SidePropertyX.Length, SidePropertyY.OuterSides * NettoValue + NettoValue);
			Double y = DiffOrZero(SidePropertyY.Length, SidePropertyX.OuterSides * NettoValue);
			Double z = DiffOrZero(Z, NettoValue);
			Double dz = DiffOrZero(DeltaZ, NettoValue);

			Double quoinVolume = (x * z / 2) * y;

			// Deduct quoin for default with deltaZ
			return quoinVolume - (DeltaZ > 0 ? CalculateDeltaQuoinVolume(x, y, z, dz) : 0);
		}

		protected override List<SidePropertyInfo> CalculateSurfacesVerticalSides()
		{
			// Each gable side gets the triangle area minus its tip triangle of height DeltaZ,
			// while the Y.Index2 wall is only Z - DeltaZ high.
			Double x = (SidePropertyX.Length * Z / 2);

			if (DeltaZ > 0)
			{
				Double deltaX = SidePropertyX.Length * DeltaZ / Z;
				x -= (deltaX * DeltaZ / 2);
			}

			List<SidePropertyInfo> vertical = new List<SidePropertyInfo>()
			{
				new SidePropertyInfo( SidePropertyX.Index1.ConsiderVerticalCalc ?      x : 0, SidePropertyX.Index1.Index )
				,new SidePropertyInfo( SidePropertyX.Index2.ConsiderVerticalCalc ?      x : 0, SidePropertyX.Index2.Index )
				,new SidePropertyInfo( 0																			 , SidePropertyY.Index1.Index )
				,new SidePropertyInfo( SidePropertyY.Index2.ConsiderVerticalCalc ? SidePropertyY.Length * (Z - DeltaZ) : 0, SidePropertyY.Index2.Index )
			};

			return vertical;
		}

		protected override List<SidePropertyInfo> CalculateSurfacesSlantedSides()
		{
			return new List<SidePropertyInfo>()
			{
				new SidePropertyInfo( 0					 , SidePropertyX.Index1.Index )
				,new SidePropertyInfo( 0					 , SidePropertyX.Index2.Index )
				,new SidePropertyInfo( CalculateSurfaceTop(), SidePropertyY.Index1.Index )
				,new SidePropertyInfo( 0					 , SidePropertyY.Index2.Index )
			};
		}

		protected override List<SidePropertyInfo> CalculateAnglesSlantedSides()
		{
			return new List<SidePropertyInfo>()
			{
				new SidePropertyInfo( 0     , SidePropertyX.Index1.Index )
				,new SidePropertyInfo( 0     , SidePropertyX.Index2.Index )
				,new SidePropertyInfo( Alpha , SidePropertyY.Index1.Index )
				,new SidePropertyInfo( 0     , SidePropertyY.Index2.Index )
			};
		}

		protected override Double CalculateSurfaceTop()
		{
			if (xT != 0)
				return 0;

			return B * SidePropertyY.Length;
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

		protected override String PrintProperties()
		{
			return new PrintX()
				.concat("Alpha", Alpha)
				.concat("B", B)
				.ToString();
		}

		public Double Alpha
		{
			get { return m_alpha; }
		}

		public Double B
		{
			get { return m_b; }
		}
	}
}
