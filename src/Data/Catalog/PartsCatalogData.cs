/*
 * Holds the parts list read from the catalog XML, where each entry is mapped to a
 * PartsCatalogItem, and renders all of its content as text for logging.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Data.Catalog
{
	public class PartsCatalogData
	{
		// -----------------------------------------------------------
		// Xml-Compatible
		// -----------------------------------------------------------

		private List<PartsCatalogItem> m_partsCatalogItems;

		public override string ToString()
		{
			return Prideno.Source.Utility.Misc.StringX.ToString( this );
		}
		#region Xml-Compatible for Serialization

		[XmlArrayItem( typeof( PartsCatalogItem ) )]
		public List<PartsCatalogItem> PartsCatalogItems
		{
			// The backing field has no initializer, so this is null until a value is assigned.
			get { return this.m_partsCatalogItems; }
			set { this.m_partsCatalogItems = value; }
		}

		#endregion
	}
}
