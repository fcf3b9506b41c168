/*
 * Holds weather input read from XML: three radiation factors and two lists that map groups of zip
 * codes to a yearly sun duration or to a daily temperature figure. Each list item carries its zip
 * codes as one comma-separated string. ZipWeatherDataConverter expands these groups into a lookup
 * with one entry per zip.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Data.Catalog
{
	public class Zip2WeatherData
	{

		// -----------------------------------------------------------
		// Xml-Compatible
		// -----------------------------------------------------------

		/// <summary>
		/// Factor which decides between direct or diffuse incident solar radiation
		/// </summary>
		private double m_globalRadiation2SunDurationFactor;

		private double m_globalRaditationApril;

		private double m_globalRaditationJuly;

		/// <summary>
		/// Both lists start empty rather than null, so if the XML has no entries for them they stay
		/// empty and the converter's loops do nothing.
		/// </summary>
		private List<Zip2SunDurationItem> m_zip2SunDuration = new List<Zip2SunDurationItem>();

		private List<Zip2DailyTempFigItem> m_zip2DailyTempFig = new List<Zip2DailyTempFigItem>();

		#region Xml-Compatible for Serialization

		public double GlobalRadiation2SunDurationFactor
		{
			get { return this.m_globalRadiation2SunDurationFactor; }
			set { this.m_globalRadiation2SunDurationFactor = value; }
		}

		public double GlobalRaditationApril
		{
			get { return this.m_globalRaditationApril; }
			set { this.m_globalRaditationApril = value; }
		}

		public double GlobalRaditationJuly
		{
			get { return this.m_globalRaditationJuly; }
			set { this.m_globalRaditationJuly = value; }
		}

		[XmlArrayItem( typeof( Zip2SunDurationItem ) )]
		public List<Zip2SunDurationItem> Zip2SunDuration
		{
			get { return this.m_zip2SunDuration; }
			set { this.m_zip2SunDuration = value; }
		}

		[XmlArrayItem( typeof( Zip2DailyTempFigItem ) )]
		public List<Zip2DailyTempFigItem> Zip2DailyTempFig
		{
			get { return this.m_zip2DailyTempFig; }
			set { this.m_zip2DailyTempFig = value; }
		}

		public class Zip2SunDurationItem
		{
			/// <summary>
			/// Holds comma-separated zip codes. The converter parses each entry with int.Parse, so
			/// an entry that is not an integer, such as an empty one after a trailing comma, throws
			/// while the lookup is being built.
			/// </summary>
			private String m_zips = "";

			private float m_sunDuration;

			public String Zips
			{
				get { return this.m_zips; }
				set { this.m_zips = value; }
			}

			public float SunDuration
			{
				get { return this.m_sunDuration; }
				set { this.m_sunDuration = value; }
			}
		}

		public class Zip2DailyTempFigItem
		{
			private String m_zips = "";

			private int m_dailyTempFig;

			public String Zips
			{
				get { return this.m_zips; }
				set { this.m_zips = value; }
			}

			public int DailyTempFig
			{
				get { return this.m_dailyTempFig; }
				set { this.m_dailyTempFig = value; }
			}
		}

		#endregion
	}
}
