/*
 * Sums the surfaces and volumes of several shapes, or of other combiners, into one running total
 * and keeps a text trace of what went in. Each add call reads a shape's values, multiplies them by
 * a repeat count and adds them to the fields, while the per-side lists grow by that shape's
 * entries once per repeat. Combiners can be nested, since adding a combiner copies its lists and
 * totals and wraps its trace. The add methods return the same instance, so calls can be chained.
 */
using System;
using System.Collections.Generic;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Controls.ModuleCommon.Kernel.ShapeCalculator
{
	public class ShapeCombiner
	{
		Double m_surfaceVerticalSide;
		List<SidePropertyInfo> m_surfacesVerticalSides = new List<SidePropertyInfo>();
		List<SidePropertyInfo> m_surfacesSlantedSides = new List<SidePropertyInfo>();
		List<SidePropertyInfo> m_anglesSlantedSides = new List<SidePropertyInfo>();
		Double m_surfaceTop;
		Double m_surfaceBottomGross;
		Double m_surfaceBottomNetto;
		Double m_surfaceDormers;
		Double m_volumeGross;
		Double m_volumeNetto;
		String m_debugInfo = "";
		/// <summary>
		/// When false, add forces each incoming shape's DeltaZ to zero.
		/// </summary>
		Boolean m_considerDeltaZ;

		public ShapeCombiner(String name, Boolean considerDeltaZ)
			: this(name)
		{
			m_considerDeltaZ = considerDeltaZ;
		}

		public ShapeCombiner(String name)
		{
			m_debugInfo += new PrintX().concat("description", "ShapeCombiner-" + name).ToString();
		}

		public ShapeCombiner add(AbstractShape shape)
		{
			this.add(shape, 1);
			return this;
		}

		/// <summary>
		/// A count of 3 with a SurfaceTop of 2.5 adds 7.5 to the top total and appends the shape's
		/// side lists three times; a count of zero changes nothing, and a negative count skips the
		/// loops but still subtracts from the totals.
		/// </summary>
		public ShapeCombiner add(AbstractShape shape, Int32 count)
		{
			// Writes into the caller's shape itself, before any of its values are read below, so
			// the effect outlives this call.
			if (!m_considerDeltaZ)
				shape.DeltaZ = 0;

			for (int i = 0; i < count; i++)
				m_debugInfo += shape.ToString();

			for (int i = 0; i < count; i++)
				m_surfacesVerticalSides.AddRange(shape.SurfacesVerticalSides);

			for (int i = 0; i < count; i++)
				m_surfacesSlantedSides.AddRange(shape.SurfacesSlantedSides);

			for (int i = 0; i < count; i++)
				m_anglesSlantedSides.AddRange(shape.AnglesSlantedSides);

			m_surfaceVerticalSide += shape.SurfaceVerticalSide * count;

			m_surfaceTop += shape.SurfaceTop * count;
			m_surfaceBottomGross += shape.SurfaceBottomGross * count;
			m_surfaceBottomNetto += shape.SurfaceBottomNetto * count;
			m_surfaceDormers += shape.SurfaceDormers * count;
			m_volumeGross += shape.VolumeGross * count;
			m_volumeNetto += shape.VolumeNetto * count;

			return this;
		}

		public ShapeCombiner add(ShapeCombiner combiner)
		{
			// The nested combiner's whole trace is stored under one entry rather than shape by
			// shape.
			m_debugInfo += new PrintX().concat("containedShape", combiner.ToString()).ToString();

			m_surfacesVerticalSides.AddRange(combiner.SurfacesVerticalSides);

			m_surfacesSlantedSides.AddRange(combiner.SurfacesSlantedSides);

			m_anglesSlantedSides.AddRange(combiner.AnglesSlantedSides);

			m_surfaceVerticalSide += combiner.SurfaceVerticalSide;

			m_surfaceTop += combiner.SurfaceTop;
			m_surfaceBottomGross += combiner.SurfaceBottomGross;
			m_surfaceBottomNetto += combiner.SurfaceBottomNetto;
			m_surfaceDormers += combiner.SurfaceDormers;
			m_volumeGross += combiner.VolumeGross;
			m_volumeNetto += combiner.VolumeNetto;

			return this;
		}

		public override String ToString()
		{
			return m_debugInfo;
		}

		public Double SurfaceVerticalSide
		{
			get { return m_surfaceVerticalSide; }
			set { m_surfaceVerticalSide = value; }
		}

		/// <summary>
		/// Returns the live list, so a caller's changes to it are copied by any later add of this
		/// combiner into another.
		/// </summary>
		public List<SidePropertyInfo> SurfacesVerticalSides
		{
			get { return m_surfacesVerticalSides; }
		}

		public List<SidePropertyInfo> SurfacesSlantedSides
		{
			get { return m_surfacesSlantedSides; }
		}

		public List<SidePropertyInfo> AnglesSlantedSides
		{
			get { return m_anglesSlantedSides; }
		}

		public Double SurfaceTop
		{
			get { return m_surfaceTop; }
			set { m_surfaceTop = value; }
		}

		public Double SurfaceBottomGross
		{
			get { return m_surfaceBottomGross; }
			set { m_surfaceBottomGross = value; }
		}

		public Double SurfaceBottomNetto
		{
			get { return m_surfaceBottomNetto; }
			set { m_surfaceBottomNetto = value; }
		}

		public Double SurfaceDormers
		{
			get { return m_surfaceDormers; }
			set { m_surfaceDormers = value; }
		}

		public Double VolumeGross
		{
			get { return m_volumeGross; }
			set { m_volumeGross = value; }
		}

		public Double VolumeNetto
		{
			get { return m_volumeNetto; }
			set { m_volumeNetto = value; }
		}
	}
}
