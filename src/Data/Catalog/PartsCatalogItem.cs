/*
 * Describes one catalog part as read from XML: its id, type, key, description, flags, two numeric
 * values and a validity range stored as DateTime values. The properties marked XmlIgnore are not
 * read from XML; they turn the validity years into display text and a sort key. DateFrom,
 * DateUntil and DateDiv compute their text on the first read and keep it in private string fields.
 * SortingCriteria builds its key from those three strings.
 */
using System;
using System.Xml.Serialization;
using Prideno.Source.Controls.ModuleSurvey;
using Prideno.Source.Utility.Misc;

namespace Prideno.Source.Data.Catalog
{
	// -------------------------------------------------------------------------
	//	class declaration
	// -------------------------------------------------------------------------
	public class PartsCatalogItem
	{
		#region
		private String m_key = "";
		private String m_description = "";
		/// <summary>
		/// These three fields cache the derived strings. An empty value means "not computed yet",
		/// so each getter recomputes only while its field is still empty.
		/// </summary>
		private String m_dateFrom = "";
		private String m_dateUntil = "";
		private String m_dateDiv = "";
		/// <summary>
		/// Starts as true and changes only through the IsInDateRange setter. Nothing in this class
		/// derives it from ValidFrom or ValidUntil.
		/// </summary>
		private bool m_isInDateRange = true;
		#endregion

		#region toString
		public override string ToString()
		{
			return StringX.ToString(this);
		}
		#endregion

		#region Data

		// ---------------------------------------------------------------------
		//	Fachliche Felder
		// ---------------------------------------------------------------------

		#region PartId

		private int m_partId;

		public int PartId
		{
			get { return this.m_partId; }
			set { this.m_partId = value; }
		}
		#endregion

		#region PartType

		private PartTypes m_partType;

		public PartTypes PartType
		{
			get { return this.m_partType; }
			set { this.m_partType = value; }
		}
		#endregion

		#endregion

		#region ValidFrom

		private DateTime m_validFrom;

		public DateTime ValidFrom
		{
			get { return this.m_validFrom; }
			set { this.m_validFrom = value; }
		}
		#endregion

		#region ValidUntil

		private DateTime m_validUntil;

		public DateTime ValidUntil
		{
			get { return this.m_validUntil; }
			set { this.m_validUntil = value; }
		}
		#endregion

		#region Tcc U-value

		private double m_tcc;

		public double Tcc
		{
			get { return this.m_tcc; }
			set { this.m_tcc = value; }
		}
		#endregion

		#region Tea g-value

		private double m_tea;

		public double Tea
		{
			get { return this.m_tea; }
			set { this.m_tea = value; }
		}
		#endregion

		#region Key

		public String Key
		{
			get { return this.m_key; }
			set { this.m_key = value; }
		}
		#endregion

		#region Description

		public String Description
		{
			get { return this.m_description; }
			set { this.m_description = value; }
		}
		#endregion

		#region IsUsedBySimulation

		private bool m_isUsedBySimulation;

		public bool IsUsedBySimulation
		{
			get { return this.m_isUsedBySimulation; }
			set { this.m_isUsedBySimulation = value; }
		}
		#endregion

		#region IsDeprecated

		private bool m_isDeprecated;

		public bool IsDeprecated
		{
			get { return this.m_isDeprecated; }
			set { this.m_isDeprecated = value; }
		}
		#endregion

		#region Date_from/_until

		[XmlIgnore]
		public String DateFrom
		{
			get
			{
				if (String.IsNullOrEmpty(m_dateFrom))
				{
					// Year > 1 treats a DateTime left at its default (year 1) as "not filled in"
					// and gives "". For example, ValidFrom 1995-03-01 gives "1995". Once a year
					// string is cached, later changes to ValidFrom do not change it.
					m_dateFrom = m_validFrom.Year > 1 ? m_validFrom.Year + "" : "";
				}
				return this.m_dateFrom;
			}
		}

		[XmlIgnore]
		public String DateUntil
		{
			get
			{
				if (String.IsNullOrEmpty(m_dateUntil))
				{
					m_dateUntil = m_validUntil.Year > 1 ? m_validUntil.Year + "" : "";
				}
				return this.m_dateUntil;
			}
		}

		[XmlIgnore]
		public String DateDiv
		{
			get
			{
				if (String.IsNullOrEmpty(m_dateDiv))
				{
					// Gives "-" when at least one end of the range has a year, so a range open at
					// one end still shows the separator, for example "1995-".
					m_dateDiv = m_validFrom.Year > 1 || m_validUntil.Year > 1 ? "-" : "";
				}
				return this.m_dateDiv;
			}
		}
		#endregion

		#region IsInDateRange
		/// <summary>
		/// Uses year in construct to check validFrom and validUntil
		/// to be in a given range
		/// </summary>
		[XmlIgnore]
		public bool IsInDateRange
		{
			get
			{
				return this.m_isInDateRange;
			}
			set
			{
				this.m_isInDateRange = value;
			}
		}
		#endregion

		#region SortingCriteria
		[XmlIgnore]
		public String SortingCriteria
		{
			get
			{
				// Items with no validity years get a key of eight zeros followed by the
				// description. A dated item can never get that prefix, because a missing end is
				// padded as "0000" for the start and "9999" for the end.
				if (String.IsNullOrEmpty(DateFrom) && String.IsNullOrEmpty(DateUntil))
				{
					return "00000000" + Description;
				}
				else
				{
					// Pads each year to four characters and keeps the last four. A missing start
					// becomes "0000" and a missing end becomes "9999". For example, DateFrom
					// "1995" with DateUntil "" gives "19959999" followed by the description, and
					// year 850 gives "0850".
					return ("0000" + DateFrom).Substring(("0000" + DateFrom).Length - 4) +
						("9999" + DateUntil).Substring(("9999" + DateUntil).Length - 4) +
						Description;
				}
			}
		}
		#endregion
	}
}
