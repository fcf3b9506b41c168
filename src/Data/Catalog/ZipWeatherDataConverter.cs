/*
 * On the first GetInstance call, builds a static dictionary from each zip code to a WeatherData
 * entry. It does this by expanding the sun-duration groups and then the daily-temperature groups
 * from the master catalog. Every GetInstance call returns a new converter, but all converters
 * share this one dictionary. GetWeatherData returns null for an unknown zip, and CheckZipValidity
 * reports whether a zip has an entry.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace Prideno.Source.Data.Catalog
{
	/// <summary>
	/// Converts ZipWeatherData which are defined as Intervalls into concrete Values.
	/// </summary>
	public class ZipWeatherDataConverter
	{
		/// <summary>
		/// Shared by all instances and filled only once. GetWeatherData and CheckZipValidity depend
		/// on GetInstance having run first.
		/// </summary>
		private static Dictionary<int, WeatherData> m_dictZip2WeatherData;

		// ---------------------------------------------------------------------
		//	static instance
		// ---------------------------------------------------------------------
		public static ZipWeatherDataConverter GetInstance()
		{
			// illegal - but hack since lazy initialization does cache the info
			if ( m_dictZip2WeatherData == null )
			{
				m_dictZip2WeatherData = CreateZip2WeatherDataDict( MasterCatalog.GetInstance().MasterCatalogData.Zip2WeatherData );
			}
			return new ZipWeatherDataConverter();
		}

		public WeatherData GetWeatherData( int zip )
		{
			try
			{
				// A zip that is not in the dictionary throws KeyNotFoundException, which is caught
				// so the method returns null.
				return m_dictZip2WeatherData[ zip ];
			}
			catch { return null;  }
		}

		public bool CheckZipValidity( int zip )
		{
			return m_dictZip2WeatherData.ContainsKey( zip );
		}


		private static Dictionary<int, WeatherData> CreateZip2WeatherDataDict( Zip2WeatherData zipWeatherData)
		{
			Dictionary<int, WeatherData> dictZip2WeatherData = new Dictionary<int, WeatherData>();

			WeatherData weatherData;

			foreach ( Zip2WeatherData.Zip2SunDurationItem zipSunDuration in zipWeatherData.Zip2SunDuration )
			{
				String[] zips = zipSunDuration.Zips.Split( ',' );
				foreach ( String zip in zips )
				{
					int zipInt = int.Parse( zip );
					if ( dictZip2WeatherData.TryGetValue( zipInt, out weatherData ) )
					{
						// If a zip appears in more than one sun-duration group, the last group
						// read sets its value.
						weatherData.SunDurationYear = zipSunDuration.SunDuration;
					}
					else
					{
						dictZip2WeatherData.Add( zipInt, new WeatherData( zipSunDuration.SunDuration, 0 ) );
					}
				}
			}

			foreach ( Zip2WeatherData.Zip2DailyTempFigItem zipDailyTempFig in zipWeatherData.Zip2DailyTempFig )
			{
				String[] zips = zipDailyTempFig.Zips.Split( ',' );
				foreach ( String zip in zips )
				{
					int zipInt = int.Parse( zip );
					if ( dictZip2WeatherData.TryGetValue( zipInt, out weatherData ) )
					{
						weatherData.DailyTempFigure = zipDailyTempFig.DailyTempFig;
					}
					else
					{
						// A zip found only in the temperature list gets a sun duration of 0. A zip
						// found only in the sun list keeps a daily temperature figure of 0.
						dictZip2WeatherData.Add( zipInt, new WeatherData( 0, zipDailyTempFig.DailyTempFig ) );
					}
				}
			}

			return dictZip2WeatherData;
		}

	}

	public class WeatherData
	{
		private float m_sunDurationYear;

		private int m_dailyTempFigure;

		public WeatherData( float sunDurationYear, int dailyTempFigure )
		{
			this.m_sunDurationYear = sunDurationYear;
			this.m_dailyTempFigure = dailyTempFigure;
		}

		public float SunDurationYear
		{
			get { return this.m_sunDurationYear; }
			set { this.m_sunDurationYear = value; }
		}

		/// <summary>
		/// Normend Day, tranformed to the city Kassel
		/// http://de.wikipedia.org/wiki/Normtag
		/// </summary>
		public int DailyTempFigure
		{
			// The getter scales the stored value by 0.923 and truncates toward zero, for example
			// 200 gives 184.6 and then 184. The setter stores the value unscaled, so reading right
			// after a write does not return the same number.
			get { return ( int ) ( 0.923 * this.m_dailyTempFigure ); }
			set { this.m_dailyTempFigure = value; }
		}
	}
}
