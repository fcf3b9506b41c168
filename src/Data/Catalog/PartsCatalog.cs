using System;
using System.Collections.Generic;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Data.Catalog
{
	/// <summary>
	/// <code>PartsCatalog</code> is a singleton and provides
	/// access to the xml-deserialized parts of the master catalog
	/// </summary>
	// -------------------------------------------------------------------------
	//	class declaration
	// -------------------------------------------------------------------------
	public class PartsCatalog
	{
		// ---------------------------------------------------------------------
		//	static instance
		// ---------------------------------------------------------------------
		static PartsCatalog m_partsCatalog = null;

		/// <summary>
		/// Filled once from the master catalog in GetInstance and shared by every search; the
		/// searches read it but never copy or change it.
		/// </summary>
		private PartsCatalogData m_partsCatalogData;

		/// <summary>
		/// Lazy singleton without any locking, so two threads calling this first at the same moment
		/// can each build an instance. The last assignment wins.
		/// </summary>
		public static PartsCatalog GetInstance()
		{
			if ( m_partsCatalog == null )
			{
				m_partsCatalog = new PartsCatalog();
				// This shares the master catalog's item list rather than copying it, so changes
				// made there are visible through every search here.
				m_partsCatalog.m_partsCatalogData = MasterCatalog.GetInstance().MasterCatalogData.PartsCatalogData;

				// log catalog data
				if ( LogX.Config.Log_CatalogInfo )
				{
					// Reading Description on every item only matters when catalog logging is
					// switched on; the value itself is thrown away.
					foreach ( PartsCatalogItem item in m_partsCatalog.m_partsCatalogData.PartsCatalogItems )
					{
						String dummy = item.Description;
					}
					// The whole catalog is written to the log only when Log_CatalogInfo is set. On
					// a large catalog this runs once, on first access.
					LogX.Log( m_partsCatalog.m_partsCatalogData.ToString() );
				}

			}
			return m_partsCatalog;
		}

		//
		// search functions
		//


		/// <summary>
		/// Returns all PartsCatalogItems filtered by PartType. Deprecated items are ignored.
		/// </summary>
		/// <returns>array of PartsCatalogItems</returns>
		public PartsCatalogItem[] GetByPartType( PartTypes partType )
		{
			List<PartsCatalogItem> listParts = new List<PartsCatalogItem>();

			// Linear scan over the whole catalog, which keeps the catalog's own order. An empty
			// catalog gives an empty array, never null.
			foreach ( PartsCatalogItem partsCatalogItem in m_partsCatalogData.PartsCatalogItems )
			{
				// Deprecated items are always left out here. The lookups by id or key below still
				// return them.
				if ( !partsCatalogItem.IsDeprecated && partType == partsCatalogItem.PartType )
				{
					listParts.Add( partsCatalogItem );
				}
			}

			return listParts.ToArray();
		}

		/// <summary>
		/// Returns all PartsCatalogItems filtered by PartType and year-range
		///  - yearOfConstruction out of validFrom - validUntil shows all
		///  - yearOfConstruction in valid range show
		///  - yearOfConstruction not filled in show
		///  - validFrom and validUntil not filled in empty list possible
		/// </summary>
		/// <param name="partType"></param>
		/// <param name="yearOfConstruction"></param>
		/// <returns></returns>
		public PartsCatalogItem[] GetByPartTypeAndYear( PartTypes partType, int yearOfConstruction )
		{
			List<PartsCatalogItem> listParts = new List<PartsCatalogItem>();

			foreach ( PartsCatalogItem partsCatalogItem in m_partsCatalogData.PartsCatalogItems )
			{
				// The year test is delegated to MasterCatalog.IsYearInRangeOfItem, so any change
				// to the rule for an unset year or unset bounds belongs there.
				if ( !partsCatalogItem.IsDeprecated && partType == partsCatalogItem.PartType &&
					IsYearInRangeOfItem( yearOfConstruction, partsCatalogItem ))
				{
					listParts.Add( partsCatalogItem );
				}
			}

			return listParts.ToArray();
		}

		/// <summary>
		/// Returns the PartsCatalogItem filtered by PartType and PartId
		/// </summary>
		/// <returns>PartsCatalogItem or null</returns>
		public PartsCatalogItem GetByPartTypeAndPartId( PartTypes partType, int partId )
		{
			// Returns the first match and also returns deprecated items. Duplicate ids of the same
			// type are never reported.
			foreach ( PartsCatalogItem partsCatalogItem in m_partsCatalogData.PartsCatalogItems )
			{
				if ( partType == partsCatalogItem.PartType && partId == partsCatalogItem.PartId )
					return partsCatalogItem;
			}

			return null;
		}

					/// <summary>
					/// Returns the PartsCatalogItem filtered by PartType and Key
					/// </summary>
					/// <returns>PartsCatalogItem or null</returns>
					public PartsCatalogItem GetByPartTypeAndKey(PartTypes partType, String key)
					{
						foreach (PartsCatalogItem partsCatalogItem in m_partsCatalogData.PartsCatalogItems)
						{
							// This is a C# string == comparison, so it is ordinal and
							// case-sensitive. A null key matches only items whose Key is null.
							if (partType == partsCatalogItem.PartType && key == partsCatalogItem.Key)
								return partsCatalogItem;
						}

						return null;
					}

		/// <summary>
		/// Returns the PartsCatalogItem filtered by PartType and PartId or Key.
		/// The decision depends on the parameter partIdOrKey input string by
		/// trying to interpret as number and does a search for number with PartId 
		/// and for not number with Key.
		/// </summary>
		/// <returns>PartsCatalogItem or null</returns>
		public PartsCatalogItem GetByPartTypeAndPartIdOrKey(PartTypes partType, String partIdOrKey)
		{
			int partId = -1;
			String key = partIdOrKey;

			// A key made only of digits, such as "12", is always treated as a PartId and never as
			// a Key. Null or non-numeric input goes to the key search.
			if ( int.TryParse( partIdOrKey, out partId ) )
			{
				foreach ( PartsCatalogItem partsCatalogItem in m_partsCatalogData.PartsCatalogItems )
				{
					if ( partType == partsCatalogItem.PartType && partId == partsCatalogItem.PartId )
						return partsCatalogItem;
				}
			} else
			{
				foreach (PartsCatalogItem partsCatalogItem in m_partsCatalogData.PartsCatalogItems)
				{
					if (partType == partsCatalogItem.PartType && key == partsCatalogItem.Key)
						return partsCatalogItem;
				}
			}

			return null;
		}


		/// <summary>
		/// Returns the PartsCatalogItem filtered by PartType, Key and yearOfConstruction. 
		/// The decision depends if more than one hit is found
		/// </summary>
		/// <returns>first found PartsCatalogItem or default empty Item</returns>
		public PartsCatalogItem GetByPartTypeAndKeyAndYearUnique(
			PartTypes partType, String key, int yearOfConstruction )
		{
			// Unlike the type-only filters, deprecated items are not excluded here.
			PartsCatalogItem[] items = GetByPartTypeAndKeyAndYear( partType, key, yearOfConstruction );

			// When nothing matches, the caller gets a freshly built default item rather than null.
			// When several match, the first in catalog order wins.
			if ( items.Length < 1 )
				items = new PartsCatalogItem[] { new PartsCatalogItem() };
			// else ... simply backwards compatibility to return the firstfound

			return items[ 0 ];
		}

		/// <summary>
		/// Returns the PartsCatalogItems filtered by PartType, Key and yearOfConstruction
		/// Returns array of found PartsCatalogItem or empty array
		/// </summary>
		private PartsCatalogItem[] GetByPartTypeAndKeyAndYear(
			PartTypes partType, String key, int yearOfConstruction )
		{
			List<PartsCatalogItem> listParts = new List<PartsCatalogItem>();

			foreach ( PartsCatalogItem partsCatalogItem in m_partsCatalogData.PartsCatalogItems )
			{
				if ( partType == partsCatalogItem.PartType && key == partsCatalogItem.Key &&
					IsYearInRangeOfItem( yearOfConstruction, partsCatalogItem ) )
				{
					listParts.Add( partsCatalogItem );
				}
			}

			return listParts.ToArray();
		}


		// ---------------------------------------------------------------------
		//	local impl
		// ---------------------------------------------------------------------


		/// <summary>
		/// Check if year is in range of item
		///  - year out of validFrom - validUntil shows all
		///  - year in valid range
		///  - year not filled in
		///  - validFrom and validUntil not filled in show no hit
		/// </summary>
		public static bool IsYearInRangeOfItem( int year, PartsCatalogItem item )
		{
			// ValidFrom and ValidUntil are passed on as DateTimes; when they are unset they hold
			// DateTime.MinValue, and how that is treated is decided in MasterCatalog.
			return MasterCatalog.IsYearInRangeOfItem( year, item.ValidFrom, item.ValidUntil );
		}

	}
}
